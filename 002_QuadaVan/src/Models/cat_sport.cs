/*
 * Represents one cat_sport row of miteroModel as an Entity Framework EntityObject. Each row has a
 * long key, a label, a code, two required dates, a flag string and an optional BL_MAJ boolean.
 * Every write goes through a setter that notifies the ObjectContext change tracker before and
 * after storing the value. Two collections reach related licencie and categorie_epreuve rows
 * through the inherited RelationshipManager. Createcat_sport sets every non-nullable column in one
 * call.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    /// <summary>
    /// Reference-preserving DataContract serialization lets this entity appear in object graphs
    /// where related rows refer back to it.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "miteroModel", Name = "cat_sport")]
    public class cat_sport : EntityObject
    {
        /// <summary>
        /// An instance built with new rather than Createcat_sport carries the long default of 0 as
        /// its key until one is assigned.
        /// </summary>
        private long _CAT_SPORT_ID;
        private string _CAT_LB;
        private string _CAT_CD;
        /// <summary>
        /// Both DateTime fields hold DateTime.MinValue until they are assigned, because the
        /// non-nullable type has no null state.
        /// </summary>
        private global::System.DateTime _CAT_DT_DEB;
        private global::System.DateTime _CAT_DT_FIN;
        private string _CAT_FG;
        private global::System.Nullable<bool> _BL_MAJ;

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long CAT_SPORT_ID
        {
            get
            {
                return _CAT_SPORT_ID;
            }
            set
            {
                // Because of the equality guard, assigning the current key again does nothing. Any
                // other value goes through the full changing and changed notification.
                if (_CAT_SPORT_ID != value)
                {
                    ReportPropertyChanging("CAT_SPORT_ID");
                    _CAT_SPORT_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CAT_SPORT_ID");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string CAT_LB
        {
            get
            {
                return _CAT_LB;
            }
            set
            {
                ReportPropertyChanging("CAT_LB");
                // With isNullable false, SetValidValue rejects null with a ConstraintException, in
                // line with IsNullable=false on the attribute.
                _CAT_LB = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CAT_LB");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string CAT_CD
        {
            get
            {
                return _CAT_CD;
            }
            set
            {
                ReportPropertyChanging("CAT_CD");
                _CAT_CD = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CAT_CD");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CAT_DT_DEB
        {
            get
            {
                return _CAT_DT_DEB;
            }
            set
            {
                // Value types pass through SetValidValue unchanged, so any DateTime is stored as
                // given, with no comparison against CAT_DT_FIN.
                ReportPropertyChanging("CAT_DT_DEB");
                _CAT_DT_DEB = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CAT_DT_DEB");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CAT_DT_FIN
        {
            get
            {
                return _CAT_DT_FIN;
            }
            set
            {
                ReportPropertyChanging("CAT_DT_FIN");
                _CAT_DT_FIN = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CAT_DT_FIN");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string CAT_FG
        {
            get
            {
                return _CAT_FG;
            }
            set
            {
                ReportPropertyChanging("CAT_FG");
                // The same null rule as the other strings applies: a null flag throws, so callers
                // must always supply a value.
                _CAT_FG = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CAT_FG");
            }
        }
    
        /// <summary>
        /// Typed bool? in this entity. It is null after Createcat_sport, because the factory does
        /// not take this column.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<bool> BL_MAJ
        {
            get
            {
                return _BL_MAJ;
            }
            set
            {
                ReportPropertyChanging("BL_MAJ");
                _BL_MAJ = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BL_MAJ");
            }
        }

        #endregion


        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LICENCIE_CAT_SPORT", "licencie")]
        public EntityCollection<licencie> licencies
        {
            get
            {
                // Returns the manager's collection for the FK_LICENCIE_CAT_SPORT relationship,
                // with licencie as the target role.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<licencie>("miteroModel.FK_LICENCIE_CAT_SPORT", "licencie");
            }
            set
            {
                // Null is ignored, so a setter call without a collection keeps the one already
                // tracked.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<licencie>("miteroModel.FK_LICENCIE_CAT_SPORT", "licencie", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CATEGORIE_EPREUVE_CAT1", "categorie_epreuve")]
        public EntityCollection<categorie_epreuve> categorie_epreuve
        {
            get
            {
                // The relationship name ends in CAT1 while the role is categorie_epreuve, and both
                // strings must match the model's association for the lookup to resolve.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<categorie_epreuve>("miteroModel.FK_CATEGORIE_EPREUVE_CAT1", "categorie_epreuve");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<categorie_epreuve>("miteroModel.FK_CATEGORIE_EPREUVE_CAT1", "categorie_epreuve", value);
                }
            }
        }

        #endregion

    
        #region Factory Method
    
        /// <summary>
        /// The arguments are applied in order through the property setters, so a null label, code
        /// or flag throws at that assignment and no entity is returned. For example,
        /// Createcat_sport(5, "A", "B", d1, d2, null) fails at the CAT_FG assignment.
        /// </summary>
        public static cat_sport Createcat_sport(long cAT_SPORT_ID, string cAT_LB, string cAT_CD, global::System.DateTime cAT_DT_DEB, global::System.DateTime cAT_DT_FIN, string cAT_FG)
        {
            cat_sport cat_sport = new cat_sport();
            cat_sport.CAT_SPORT_ID = cAT_SPORT_ID;
            cat_sport.CAT_LB = cAT_LB;
            cat_sport.CAT_CD = cAT_CD;
            cat_sport.CAT_DT_DEB = cAT_DT_DEB;
            cat_sport.CAT_DT_FIN = cAT_DT_FIN;
            cat_sport.CAT_FG = cAT_FG;
            return cat_sport;
        }

        #endregion

    }
}
