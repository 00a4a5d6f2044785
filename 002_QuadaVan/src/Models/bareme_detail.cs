/*
 * An Entity Framework row of a points scale. Each scalar setter wraps its assignment between
 * ReportPropertyChanging and ReportPropertyChanged so the object context records the change, and
 * SetValidValue passes the value through. The link to the owning scale appears twice: as the
 * BAR_ID foreign key, and as the bareme reference that the RelationshipManager resolves through
 * FK_BAREME_DETAIL_BAREME. A place or a ranking is matched on DBAR_NB_PLACE or DBAR_NM_CLASSEMENT,
 * and DBAR_NB_POINT gives the points.
 */
namespace QuadaVan.Models
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// One row of a points scale: the points given for a place. The front end matches the place on
    /// DBAR_NB_PLACE, the result entry on DBAR_NM_CLASSEMENT; both columns are kept.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="miteroModel", Name="bareme_detail")]
    public class bareme_detail : EntityObject
    {
        private long _DBAR_ID;

        /// <summary>
        /// Foreign key of the owning scale. Setting it and setting the bareme reference describe
        /// the same link. Unlike DBAR_ID, the setter has no equality test, so assigning the current
        /// value still goes through the change reporting.
        /// </summary>
        private long _BAR_ID;

        private int _DBAR_NM_CLASSEMENT;

        private int _DBAR_NB_PLACE;

        /// <summary>
        /// Points given for the place or ranking this row stands for. The setter does not limit the
        /// range.
        /// </summary>
        private int _DBAR_NB_POINT;

        #region Propriétés primitives

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long DBAR_ID
        {
            get
            {
                return _DBAR_ID;
            }
            set
            {
                // Re-assigning the current id is a no-op; a real change on an attached row is
                // refused by the state manager.
                if (_DBAR_ID != value)
                {
                    // The Changing call must come before the assignment and the Changed call after
                    // it, both with the same property name, so the context can pair them.
                    this.ReportPropertyChanging("DBAR_ID");
                    _DBAR_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DBAR_ID");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long BAR_ID
        {
            get
            {
                return _BAR_ID;
            }
            set
            {
                this.ReportPropertyChanging("BAR_ID");
                _BAR_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("BAR_ID");
            }
        }

        /// <summary>
        /// Compared with inscription.INSC_NM_CLASSEMENT when the results of a game are saved.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DBAR_NM_CLASSEMENT
        {
            get
            {
                return _DBAR_NM_CLASSEMENT;
            }
            set
            {
                this.ReportPropertyChanging("DBAR_NM_CLASSEMENT");
                _DBAR_NM_CLASSEMENT = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DBAR_NM_CLASSEMENT");
            }
        }

        /// <summary>
        /// Compared with the place of a player in the ranking screen.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DBAR_NB_PLACE
        {
            get
            {
                return _DBAR_NB_PLACE;
            }
            set
            {
                this.ReportPropertyChanging("DBAR_NB_PLACE");
                _DBAR_NB_PLACE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DBAR_NB_PLACE");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DBAR_NB_POINT
        {
            get
            {
                return _DBAR_NB_POINT;
            }
            set
            {
                this.ReportPropertyChanging("DBAR_NB_POINT");
                _DBAR_NB_POINT = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DBAR_NB_POINT");
            }
        }

        #endregion


        #region Propriétés de navigation

        [DataMember()]
        [SoapIgnore()]
        [XmlIgnore()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_BAREME_DETAIL_BAREME", "bareme")]
        public bareme bareme
        {
            get
            {
                // Resolves the related scale by relationship name and target role, and these
                // strings must match the EdmRelationshipNavigationProperty attribute above. Value
                // is null when no scale is related or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<bareme>("miteroModel.FK_BAREME_DETAIL_BAREME", "bareme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<bareme>("miteroModel.FK_BAREME_DETAIL_BAREME", "bareme").Value = value;
            }
        }

        #endregion
    }
}
