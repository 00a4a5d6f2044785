/*
 * Defines an Entity Framework entity for the "club" type of miteroModel, with a key, a nullable
 * organisme id and four strings the model declares non-nullable. Setters notify the change tracker
 * around each write, and the string setters reject null. One navigation reaches the parent
 * organisme. Two collections hold licencie entities through two distinct associations. The factory
 * method takes every required value, so building a club through it succeeds only when none of the
 * four strings is null.
 */
namespace QuadaVan.Models
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="miteroModel", Name="club")]
    public class club : EntityObject
    {
        private long _CLUB_ID;

        private long? _ORGA_ID;

        private string _CLUB_NM;

        private string _CLUB_LB_LONG;

        private string _CLUB_LB_COURT;

        private string _CLUB_FG;

        #region Propriétés primitives

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long CLUB_ID
        {
            get
            {
                return _CLUB_ID;
            }
            set
            {
                // The equality check lets the current key be assigned again without notifications;
                // a real change of key on a tracked entity is refused by Entity Framework.
                if (_CLUB_ID != value)
                {
                    this.ReportPropertyChanging("CLUB_ID");
                    _CLUB_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CLUB_ID");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public long? ORGA_ID
        {
            get
            {
                return _ORGA_ID;
            }
            set
            {
                // No comparison here, so writing the same ORGA_ID still raises both notifications.
                this.ReportPropertyChanging("ORGA_ID");
                _ORGA_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ORGA_ID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CLUB_NM
        {
            get
            {
                return _CLUB_NM;
            }
            set
            {
                this.ReportPropertyChanging("CLUB_NM");
                // SetValidValue with false throws a ConstraintException when value is null, so a
                // null name never reaches the field; ReportPropertyChanging has already run by
                // then.
                _CLUB_NM = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CLUB_NM");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CLUB_LB_LONG
        {
            get
            {
                return _CLUB_LB_LONG;
            }
            set
            {
                this.ReportPropertyChanging("CLUB_LB_LONG");
                _CLUB_LB_LONG = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CLUB_LB_LONG");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CLUB_LB_COURT
        {
            get
            {
                return _CLUB_LB_COURT;
            }
            set
            {
                this.ReportPropertyChanging("CLUB_LB_COURT");
                _CLUB_LB_COURT = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CLUB_LB_COURT");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CLUB_FG
        {
            get
            {
                return _CLUB_FG;
            }
            set
            {
                this.ReportPropertyChanging("CLUB_FG");
                // Same null rule as CLUB_NM: all four string setters in this class pass false.
                _CLUB_FG = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CLUB_FG");
            }
        }

        #endregion


        #region Propriétés de navigation

        /// <summary>
        /// Reads the EntityReference for FK_CLUB_ORGANISME and returns null when no organisme has
        /// been loaded or attached; setting it relates or, with null, unrelates the parent.
        /// </summary>
        [DataMember()]
        [SoapIgnore()]
        [XmlIgnore()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CLUB_ORGANISME", "organisme")]
        public organisme organisme
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_CLUB_ORGANISME", "organisme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_CLUB_ORGANISME", "organisme").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<organisme> organismeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_CLUB_ORGANISME", "organisme");
            }
            set
            {
                // A null is ignored; a non-null reference is initialised into the relationship
                // manager, which is meant for restoring it after deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<organisme>("miteroModel.FK_CLUB_ORGANISME", "organisme", value);
                }
            }
        }

        /// <summary>
        /// Returns the live EntityCollection for FK_LICENCIE_CLUB, so adding or removing items
        /// relates or unrelates licencie entities directly instead of working on a copy.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_LICENCIE_CLUB", "licencie")]
        public EntityCollection<licencie> licencies
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<licencie>("miteroModel.FK_LICENCIE_CLUB", "licencie");
            }
            set
            {
                // A null collection is ignored; a non-null one is initialised into the
                // relationship manager, which is meant for restoring it after deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<licencie>("miteroModel.FK_LICENCIE_CLUB", "licencie", value);
                }
            }
        }

        /// <summary>
        /// A second collection of the same entity type over a different association; the two are
        /// kept separately, so adding a licencie to one does not add it to the other.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_LICENCIE_CLUB_CLUBID", "licencie")]
        public EntityCollection<licencie> LICENCIE_CORPOs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<licencie>("miteroModel.FK_LICENCIE_CLUB_CLUBID", "licencie");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<licencie>("miteroModel.FK_LICENCIE_CLUB_CLUBID", "licencie", value);
                }
            }
        }

        #endregion

        #region Méthodes de fabrique

        /// <summary>
        /// Every parameter maps to a required property. Example: Createclub(1, null, "a", "b", "c")
        /// sets CLUB_ID to 1, then throws at the CLUB_NM assignment, so no club is returned.
        /// </summary>
        public static club Createclub(long cLUB_ID, string cLUB_NM, string cLUB_LB_LONG, string cLUB_LB_COURT, string cLUB_FG)
        {
            club club = new club();
            club.CLUB_ID = cLUB_ID;
            club.CLUB_NM = cLUB_NM;
            club.CLUB_LB_LONG = cLUB_LB_LONG;
            club.CLUB_LB_COURT = cLUB_LB_COURT;
            club.CLUB_FG = cLUB_FG;
            return club;
        }

        #endregion
    }
}
