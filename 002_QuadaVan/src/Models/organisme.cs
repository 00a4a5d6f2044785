/*
 * Represents one miteroModel entity as an Entity Framework EntityObject, with change-tracked
 * scalar columns and navigation properties resolved through the inherited RelationshipManager.
 * Each scalar setter calls its partial Changing hook, reports the change, validates and stores the
 * value, reports completion, then calls its partial Changed hook. The FK_ORGANISME_ORGANISME
 * relationship joins instances of this class to each other through ORGANISME_PARENT on one end and
 * ORGANISME_CHILDS on the other. DataContract with IsReference=true writes each instance once and
 * refers back to it, so these mutual links serialize without endless recursion. Createorganisme
 * sets all non-nullable scalars on a new instance.
 */
namespace QuadaVan.Models
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="organisme")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class organisme : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ORGA_ID
        {
            // Entity key column (EntityKeyProperty=true); the state manager identifies this row by
            // it.
            get
            {
                return _ORGA_ID;
            }
            set
            {
                // Only a different value goes through the tracking sequence, so re-assigning the
                // same key raises nothing. A fresh instance holds 0, so Createorganisme(0, ...)
                // makes no notifications for the key, while Createorganisme(7, ...) runs the
                // sequence once. Entity Framework rejects an actual key change on an attached
                // entity at ReportPropertyChanging, which same-value writes avoid because of this
                // check.
                if (_ORGA_ID != value)
                {
                    // Without an implementation elsewhere in the partial class, this call is
                    // dropped by the language. With one, it sees the old value still in _ORGA_ID.
                    OnORGA_IDChanging(value);
                    // Must come before the write so the tracker can capture the previous key. It
                    // must also be paired with the ReportPropertyChanged call after the write.
                    ReportPropertyChanging("ORGA_ID");
                    // SetValidValue returns a long unchanged; nothing is checked here.
                    _ORGA_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ORGA_ID");
                    // Sees the stored value, since it runs last.
                    OnORGA_IDChanged();
                }
            }
        }
        /// <summary>
        /// Writing the field directly would skip hooks and change reporting.
        /// </summary>
        private long _ORGA_ID;
        partial void OnORGA_IDChanging(long value);
        partial void OnORGA_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> ORG_ORGA_ID
        {
            // Nullable scalar, stored exactly as given, null included. It is not tied to
            // ORGANISME_PARENT by any code in this class, so setting one leaves the other as it
            // was.
            get
            {
                return _ORG_ORGA_ID;
            }
            set
            {
                // No equality guard: the same value still triggers both notifications.
                OnORG_ORGA_IDChanging(value);
                ReportPropertyChanging("ORG_ORGA_ID");
                // The Nullable<long> overload accepts null without throwing.
                _ORG_ORGA_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ORG_ORGA_ID");
                OnORG_ORGA_IDChanged();
            }
        }
        private global::System.Nullable<long> _ORG_ORGA_ID;
        partial void OnORG_ORGA_IDChanging(global::System.Nullable<long> value);
        partial void OnORG_ORGA_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ORGA_LB
        {
            // Required string: the setter rejects null, although the CLR type allows it.
            get
            {
                return _ORGA_LB;
            }
            set
            {
                OnORGA_LBChanging(value);
                ReportPropertyChanging("ORGA_LB");
                // Passing false marks the property non-nullable, so a null value makes
                // SetValidValue throw ConstraintException. That happens after
                // ReportPropertyChanging and before the field changes, so the old value is kept.
                _ORGA_LB = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ORGA_LB");
                OnORGA_LBChanged();
            }
        }
        private string _ORGA_LB;
        partial void OnORGA_LBChanging(string value);
        partial void OnORGA_LBChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ORGA_CD
        {
            // Required string with the same non-null check as ORGA_LB.
            get
            {
                return _ORGA_CD;
            }
            set
            {
                OnORGA_CDChanging(value);
                ReportPropertyChanging("ORGA_CD");
                // A null code throws here, and _ORGA_CD keeps its previous value.
                _ORGA_CD = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ORGA_CD");
                OnORGA_CDChanged();
            }
        }
        private string _ORGA_CD;
        partial void OnORGA_CDChanging(string value);
        partial void OnORGA_CDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ORGA_FG
        {
            // Required string with the same non-null enforcement.
            get
            {
                return _ORGA_FG;
            }
            set
            {
                OnORGA_FGChanging(value);
                ReportPropertyChanging("ORGA_FG");
                // Null rejected; any non-null string is stored as given.
                _ORGA_FG = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ORGA_FG");
                OnORGA_FGChanged();
            }
        }
        private string _ORGA_FG;
        partial void OnORGA_FGChanging(string value);
        partial void OnORGA_FGChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public short ORGA_BL_MODULE
        {
            // Non-nullable short (IsNullable=false), so unlike BL_MAJ it can never be null. A new
            // instance holds 0 until the factory or a caller sets it.
            get
            {
                return _ORGA_BL_MODULE;
            }
            set
            {
                OnORGA_BL_MODULEChanging(value);
                ReportPropertyChanging("ORGA_BL_MODULE");
                // The value-type overload performs no validation and returns the short unchanged.
                _ORGA_BL_MODULE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ORGA_BL_MODULE");
                OnORGA_BL_MODULEChanged();
            }
        }
        private short _ORGA_BL_MODULE;
        partial void OnORGA_BL_MODULEChanging(short value);
        partial void OnORGA_BL_MODULEChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<short> BL_MAJ
        {
            // Nullable short; null is allowed and is the starting value, since the factory never
            // assigns it.
            get
            {
                return _BL_MAJ;
            }
            set
            {
                OnBL_MAJChanging(value);
                ReportPropertyChanging("BL_MAJ");
                // The nullable overload passes null through.
                _BL_MAJ = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BL_MAJ");
                OnBL_MAJChanged();
            }
        }
        private global::System.Nullable<short> _BL_MAJ;
        partial void OnBL_MAJChanging(global::System.Nullable<short> value);
        partial void OnBL_MAJChanged();

        #endregion

        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_BAREME_ORGANISME", "bareme")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<bareme> baremes
        {
            // Resolves bareme rows on the FK_BAREME_ORGANISME relationship by string names. These
            // must match the navigation attribute and the model metadata, and a mismatch shows up
            // only when the getter runs.
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<bareme>("miteroModel.FK_BAREME_ORGANISME", "bareme");
            }
            set
            {
                // Null is ignored, so the current collection stays. A non-null value is installed
                // with InitializeRelatedCollection, which the DataContract serializer uses for
                // this DataMember.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<bareme>("miteroModel.FK_BAREME_ORGANISME", "bareme", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CLUB_ORGANISME", "club")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<club> clubs
        {
            get
            {
                // club rows related through FK_CLUB_ORGANISME, reached the same way as baremes.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<club>("miteroModel.FK_CLUB_ORGANISME", "club");
            }
            set
            {
                // Same null-ignoring initialization, on the club role.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<club>("miteroModel.FK_CLUB_ORGANISME", "club", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_DIVISION_ORGANISME", "division")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<division> divisions
        {
            get
            {
                // division rows on FK_DIVISION_ORGANISME.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<division>("miteroModel.FK_DIVISION_ORGANISME", "division");
            }
            set
            {
                // Null skipped; otherwise the collection is initialized for the division role.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<division>("miteroModel.FK_DIVISION_ORGANISME", "division", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_EPREUVE_ORGANISME", "epreuve")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<epreuve> epreuves
        {
            get
            {
                // epreuve rows on FK_EPREUVE_ORGANISME.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<epreuve>("miteroModel.FK_EPREUVE_ORGANISME", "epreuve");
            }
            set
            {
                // Null skipped, as in the other collection setters.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<epreuve>("miteroModel.FK_EPREUVE_ORGANISME", "epreuve", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_GRILLE_RENCONTRE_ORGANISME", "grille_rencontre")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<grille_rencontre> grille_rencontres
        {
            get
            {
                // grille_rencontre rows on FK_GRILLE_RENCONTRE_ORGANISME.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<grille_rencontre>("miteroModel.FK_GRILLE_RENCONTRE_ORGANISME", "grille_rencontre");
            }
            set
            {
                // Null skipped; a non-null collection is installed for the grille_rencontre role.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<grille_rencontre>("miteroModel.FK_GRILLE_RENCONTRE_ORGANISME", "grille_rencontre", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_ORGANISME_ORGANISME", "organisme1")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<organisme> ORGANISME_CHILDS
        {
            get
            {
                // Collection end ("organisme1") of the self-referencing FK_ORGANISME_ORGANISME
                // relationship. Y belongs to X.ORGANISME_CHILDS exactly when Y.ORGANISME_PARENT is
                // X, so each instance can sit on both ends of this relationship.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<organisme>("miteroModel.FK_ORGANISME_ORGANISME", "organisme1");
            }
            set
            {
                // A null assignment is ignored, so this setter cannot empty the collection.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<organisme>("miteroModel.FK_ORGANISME_ORGANISME", "organisme1", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<organisme> ORGANISME_PARENTReference
        {
            get
            {
                // EntityReference wrapper for the single-valued "organisme" role, giving access to
                // Load and EntityKey. Browsable(false) hides it from designers and property grids.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_ORGANISME_ORGANISME", "organisme");
            }
            set
            {
                // Null is ignored; otherwise the reference object is installed for the "organisme"
                // role.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<organisme>("miteroModel.FK_ORGANISME_ORGANISME", "organisme", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_ORGANISME_ORGANISME", "organisme")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public organisme ORGANISME_PARENT
        {
            get
            {
                // Reads Value of the same EntityReference returned by ORGANISME_PARENTReference,
                // so the two properties always agree.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_ORGANISME_ORGANISME", "organisme").Value;
            }
            // Assigning X here links this instance into X.ORGANISME_CHILDS through the
            // relationship manager. Assigning null removes the link. ORG_ORGA_ID is not written by
            // this setter.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_ORGANISME_ORGANISME", "organisme").Value = value;
            }
        }

        #endregion

        #region Factory Method
    
        /// <summary>
        /// Create a new organisme object.
        /// </summary>
        /// <param name="oRGA_ID">Initial value of the ORGA_ID property.</param>
        /// <param name="oRGA_LB">Initial value of the ORGA_LB property.</param>
        /// <param name="oRGA_CD">Initial value of the ORGA_CD property.</param>
        /// <param name="oRGA_FG">Initial value of the ORGA_FG property.</param>
        /// <param name="oRGA_BL_MODULE">Initial value of the ORGA_BL_MODULE property.</param>
        public static organisme Createorganisme(long oRGA_ID, string oRGA_LB, string oRGA_CD, string oRGA_FG, short oRGA_BL_MODULE)
        {
            // Uses the property setters, so each value goes through validation, hooks and change
            // reporting. The new object is not attached to any context here.
            organisme organisme = new organisme();
            // A key of 0 matches the default, so the guarded setter skips it entirely.
            organisme.ORGA_ID = oRGA_ID;
            // A null label, code or flag throws ConstraintException at its own line, and no object
            // is returned. For example, Createorganisme(1, "a", null, "b", 0) stops at ORGA_CD
            // after ORGA_ID and ORGA_LB were already set.
            organisme.ORGA_LB = oRGA_LB;
            organisme.ORGA_CD = oRGA_CD;
            organisme.ORGA_FG = oRGA_FG;
            // The last required scalar. ORG_ORGA_ID, BL_MAJ and every navigation property are left
            // unset.
            organisme.ORGA_BL_MODULE = oRGA_BL_MODULE;
            return organisme;
        }
        #endregion
    }

    #endregion

}
