/*
 * Maps one cat_age_group row of the miteroModel conceptual model onto an Entity Framework
 * EntityObject, so an ObjectContext can track, save and serialize it. Each scalar setter wraps its
 * write between ReportPropertyChanging and ReportPropertyChanged, which lets the change tracker
 * record the old and new value. The navigation properties keep no state of their own and delegate
 * to the inherited RelationshipManager. Createcat_age_group fills the three non-nullable columns
 * and leaves BL_MAJ null.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    /// <summary>
    /// IsReference = true makes DataContract serialization keep object identity, so an entity
    /// reached twice through the cats or divisions collections is written as a reference instead of
    /// a second copy.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "miteroModel", Name = "cat_age_group")]
    public class cat_age_group : EntityObject
    {
        /// <summary>
        /// The properties below write these backing fields, so each change is reported to the
        /// change tracker.
        /// </summary>
        private string _GCAT_CD;
        private string _GCAT_LB_COURT;
        private string _GCAT_LB;
        private global::System.Nullable<short> _BL_MAJ;

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string GCAT_CD
        {
            get
            {
                return _GCAT_CD;
            }
            set
            {
                // Only the key setter checks for an unchanged value, so assigning the same code
                // again raises no notifications. The other setters report on every assignment,
                // even when the new value is equal to the old one.
                if (_GCAT_CD != value)
                {
                    ReportPropertyChanging("GCAT_CD");
                    // With isNullable false, SetValidValue throws a ConstraintException for a null
                    // string, so the key can never be stored as null.
                    _GCAT_CD = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("GCAT_CD");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string GCAT_LB_COURT
        {
            get
            {
                return _GCAT_LB_COURT;
            }
            set
            {
                ReportPropertyChanging("GCAT_LB_COURT");
                _GCAT_LB_COURT = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("GCAT_LB_COURT");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string GCAT_LB
        {
            get
            {
                return _GCAT_LB;
            }
            set
            {
                ReportPropertyChanging("GCAT_LB");
                _GCAT_LB = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("GCAT_LB");
            }
        }
    
        /// <summary>
        /// Declared as a nullable short, so reads must handle null, which is also its value after
        /// Createcat_age_group.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> BL_MAJ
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
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CAT_CAT_AGE_GROUP", "cat")]
        public EntityCollection<cat> cats
        {
            get
            {
                // The relationship is looked up by its full model-qualified name and by the role
                // at the other end, and the manager hands back the collection it holds for this
                // entity.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<cat>("miteroModel.FK_CAT_CAT_AGE_GROUP", "cat");
            }
            set
            {
                // A null assignment is ignored and leaves the existing collection in place. A
                // non-null one is passed whole to InitializeRelatedCollection rather than copied
                // item by item.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<cat>("miteroModel.FK_CAT_CAT_AGE_GROUP", "cat", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_DIVISION_CAT_AGE_GROUP", "division")]
        public EntityCollection<division> divisions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<division>("miteroModel.FK_DIVISION_CAT_AGE_GROUP", "division");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<division>("miteroModel.FK_DIVISION_CAT_AGE_GROUP", "division", value);
                }
            }
        }

        #endregion

    
        #region Factory Method
    
        /// <summary>
        /// Each value goes through its property setter, so a null code or label throws
        /// ConstraintException at that assignment. For example, Createcat_age_group("X", null, "Y")
        /// fails on the second assignment.
        /// </summary>
        public static cat_age_group Createcat_age_group(string gCAT_CD, string gCAT_LB_COURT, string gCAT_LB)
        {
            cat_age_group cat_age_group = new cat_age_group();
            cat_age_group.GCAT_CD = gCAT_CD;
            cat_age_group.GCAT_LB_COURT = gCAT_LB_COURT;
            cat_age_group.GCAT_LB = gCAT_LB;
            return cat_age_group;
        }

        #endregion

    }
}
