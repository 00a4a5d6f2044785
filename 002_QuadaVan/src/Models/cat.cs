/*
 * An Entity Framework category row. Each scalar setter brackets its assignment with
 * ReportPropertyChanging and ReportPropertyChanged so the object context tracks it. SetValidValue
 * with false rejects a null for the required strings CAT_CD, CAT_LB and CAT_FG, while GCAT_CD
 * alone accepts null. Two navigation properties go through the RelationshipManager: the optional
 * cat_age_group reference over FK_CAT_CAT_AGE_GROUP and the licencies collection over
 * FK_LICENCIE_CAT. The two DateTime columns bound the birth dates the category covers.
 */
namespace QuadaVan.Models
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// An administrative category: the same shape as cat_sport (code, label, validity dates, sex
    /// flag), plus the optional age group. The row whose id is ID_VALEUR_BASE is the reserved base
    /// row and is never listed.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="miteroModel", Name="cat")]
    public class cat : EntityObject
    {
        private long _CAT_ID;

        /// <summary>
        /// Code of the age group, and the only nullable scalar of the category.
        /// </summary>
        private string _GCAT_CD;

        private string _CAT_CD;

        private string _CAT_LB;

        private DateTime _CAT_DT_DEB;

        /// <summary>
        /// Upper bound of the birth-date range, included. Both bounds are non-nullable value types,
        /// so a category always carries a full range.
        /// </summary>
        private DateTime _CAT_DT_FIN;

        private string _CAT_FG;

        #region Propriétés primitives

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long CAT_ID
        {
            get
            {
                return _CAT_ID;
            }
            set
            {
                // Re-assigning the current id is a no-op; a real change on an attached category is
                // refused by the state manager.
                if (_CAT_ID != value)
                {
                    this.ReportPropertyChanging("CAT_ID");
                    _CAT_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CAT_ID");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string GCAT_CD
        {
            get
            {
                return _GCAT_CD;
            }
            set
            {
                // Nullable, so a category may have no age group.
                this.ReportPropertyChanging("GCAT_CD");
                // With true, a null passes through and clears the age group code.
                _GCAT_CD = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("GCAT_CD");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CAT_CD
        {
            get
            {
                return _CAT_CD;
            }
            set
            {
                this.ReportPropertyChanging("CAT_CD");
                // Passing false makes SetValidValue throw ConstraintException on null.
                _CAT_CD = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CAT_CD");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CAT_LB
        {
            get
            {
                return _CAT_LB;
            }
            set
            {
                this.ReportPropertyChanging("CAT_LB");
                // As for CAT_CD, a null throws from SetValidValue after ReportPropertyChanging has
                // run. The field keeps its old value and ReportPropertyChanged is not reached.
                _CAT_LB = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CAT_LB");
            }
        }

        /// <summary>
        /// With CAT_DT_FIN, the inclusive range of birth dates the category covers.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public DateTime CAT_DT_DEB
        {
            get
            {
                return _CAT_DT_DEB;
            }
            set
            {
                this.ReportPropertyChanging("CAT_DT_DEB");
                // DateTime is a value type, so SetValidValue has no null to reject and returns the
                // value as given.
                _CAT_DT_DEB = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CAT_DT_DEB");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public DateTime CAT_DT_FIN
        {
            get
            {
                return _CAT_DT_FIN;
            }
            set
            {
                this.ReportPropertyChanging("CAT_DT_FIN");
                _CAT_DT_FIN = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CAT_DT_FIN");
            }
        }

        /// <summary>
        /// The sex the category is for, or Constant.FG_SEXE_ALL for both.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CAT_FG
        {
            get
            {
                return _CAT_FG;
            }
            set
            {
                this.ReportPropertyChanging("CAT_FG");
                // Required like the other codes: a null sex flag throws instead of standing for
                // both sexes.
                _CAT_FG = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CAT_FG");
            }
        }

        #endregion


        #region Propriétés de navigation

        [DataMember()]
        [SoapIgnore()]
        [XmlIgnore()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CAT_CAT_AGE_GROUP", "cat_age_group")]
        public cat_age_group cat_age_group
        {
            get
            {
                // Null when the category has no age group. Assigning null through the setter
                // removes the link to the group.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_age_group>("miteroModel.FK_CAT_CAT_AGE_GROUP", "cat_age_group").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_age_group>("miteroModel.FK_CAT_CAT_AGE_GROUP", "cat_age_group").Value = value;
            }
        }

        /// <summary>
        /// The relationship and role strings in both accessors must match this attribute and the
        /// model.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_LICENCIE_CAT", "licencie")]
        public EntityCollection<licencie> licencies
        {
            get
            {
                // Every licencie related to this category through FK_LICENCIE_CAT, as far as the
                // context has them loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<licencie>("miteroModel.FK_LICENCIE_CAT", "licencie");
            }
            set
            {
                // A null assignment is ignored, so the existing collection stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<licencie>("miteroModel.FK_LICENCIE_CAT", "licencie", value);
                }
            }
        }

        #endregion
    }
}
