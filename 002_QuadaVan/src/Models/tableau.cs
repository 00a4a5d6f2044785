/*
 * Defines an Entity Framework entity for the "tableau" type of miteroModel: scalar properties for
 * its stored values and navigation properties to related entities. Every scalar setter runs the
 * same sequence: a partial Changing hook, ReportPropertyChanging, storing the value checked by
 * StructuralObject.SetValidValue, ReportPropertyChanged, then a partial Changed hook. That
 * sequence lets the change tracker and any PropertyChanging/PropertyChanged listeners see the
 * assignment. Navigation properties hold no state of their own; they read and write through the
 * entity's RelationshipManager, keyed by association name and target role. Createtableau builds an
 * instance with every non-nullable scalar filled and leaves the nullable ones null.
 */
namespace QuadaVan.Models
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="tableau")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tableau : EntityObject
    {
        #region Nouvelle méthode d'objet
        /// <summary>
        /// Créer un nouvel objet tableau.
        /// </summary>
        /// <param name="tAB_ID">Valeur initiale de la propriété TAB_ID.</param>
        /// <param name="tOUR_ID">Valeur initiale de la propriété TOUR_ID.</param>
        /// <param name="tAB_NB_GROUPE">Valeur initiale de la propriété TAB_NB_GROUPE.</param>
        /// <param name="tAB_LB">Valeur initiale de la propriété TAB_LB.</param>
        /// <param name="tAB_DT_HEURE">Valeur initiale de la propriété TAB_DT_HEURE.</param>
        /// <param name="tAB_LB_USER_MODIF">Valeur initiale de la propriété TAB_LB_USER_MODIF.</param>
        /// <param name="tAB_DT_CREATION">Valeur initiale de la propriété TAB_DT_CREATION.</param>
        /// <param name="tAB_BL_REGROUPEMENT">Valeur initiale de la propriété TAB_BL_REGROUPEMENT.</param>
        public static tableau Createtableau(global::System.Int64 tAB_ID, global::System.Int64 tOUR_ID, global::System.Int32 tAB_NB_GROUPE, global::System.String tAB_LB, global::System.DateTime tAB_DT_HEURE, global::System.String tAB_LB_USER_MODIF, global::System.DateTime tAB_DT_CREATION, global::System.Boolean tAB_BL_REGROUPEMENT)
        {
            // The factory fills exactly the properties declared non-nullable in the model.
            // TABREF_ID, TAB_CD_TABLEAU, TAB_LB_LIEU, TAB_CM_TABLEAU, TAB_CM_TABLE_JUGE,
            // TAB_LB_RAPPORT, TAB_DT_MODIFICATION and TAB_ALIAS keep their default of null, and no
            // related entity is attached.
            tableau tableau = new tableau();
            // Each assignment goes through the public setter, so hooks and change notifications
            // fire even on this new object. Because _TAB_ID starts at 0, passing tAB_ID = 0 fails
            // the setter's inequality test and raises no notification, while tAB_ID = 5 raises
            // both.
            tableau.TAB_ID = tAB_ID;
            tableau.TOUR_ID = tOUR_ID;
            tableau.TAB_NB_GROUPE = tAB_NB_GROUPE;
            // TAB_LB is validated as non-nullable, so a null tAB_LB makes the factory throw here
            // and no tableau is returned.
            tableau.TAB_LB = tAB_LB;
            tableau.TAB_DT_HEURE = tAB_DT_HEURE;
            // Like TAB_LB, a null tAB_LB_USER_MODIF is rejected by SetValidValue with nullable set
            // to false.
            tableau.TAB_LB_USER_MODIF = tAB_LB_USER_MODIF;
            tableau.TAB_DT_CREATION = tAB_DT_CREATION;
            tableau.TAB_BL_REGROUPEMENT = tAB_BL_REGROUPEMENT;
            // The returned object is not attached to any context; it must be added to one before
            // it is saved or change tracking applies.
            return tableau;
        }
        #endregion
        #region Propriétés primitives
    
        /// <summary>
        /// TAB_ID is the entity key (EntityKeyProperty=true). The context identifies the tracked
        /// object by this value, so code that changes it on an attached entity changes the object's
        /// identity.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                // This is the only setter in the class that compares before assigning. Writing the
                // current key again raises no hooks or notifications, so redundant assignments
                // leave the tracker untouched.
                if (_TAB_ID != value)
                {
                    // The Changing hook runs before anything is stored, so a partial
                    // implementation sees the old value in _TAB_ID and the new one in value.
                    OnTAB_IDChanging(value);
                    ReportPropertyChanging("TAB_ID");
                    // For a value type such as Int64 there is no null to reject, so the value is
                    // stored as given.
                    _TAB_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TAB_ID");
                    // The Changed hook runs last, after the field holds the new value and
                    // listeners have been told.
                    OnTAB_IDChanged();
                }
            }
        }
        private global::System.Int64 _TAB_ID;
        /// <summary>
        /// Partial method declarations: if no other part of this partial class implements them,
        /// their calls do nothing.
        /// </summary>
        partial void OnTAB_IDChanged();
        partial void OnTAB_IDChanging(global::System.Int64 value);
    
        /// <summary>
        /// Nullable key value for a related row. A null here means no value is stored, which the
        /// model allows (IsNullable=true).
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> TABREF_ID
        {
            get
            {
                return _TABREF_ID;
            }
            set
            {
                // Unlike TAB_ID, this setter has no equality test, so assigning the same value
                // still calls the hooks and reports a change. The same holds for every scalar
                // setter below.
                OnTABREF_IDChanging(value);
                ReportPropertyChanging("TABREF_ID");
                _TABREF_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABREF_ID");
                OnTABREF_IDChanged();
            }
        }
        private Nullable<global::System.Int64> _TABREF_ID;
        partial void OnTABREF_IDChanging(Nullable<global::System.Int64> value);
        partial void OnTABREF_IDChanged();
    
        /// <summary>
        /// Non-nullable Int64 that the factory always sets from tOUR_ID.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 TOUR_ID
        {
            get
            {
                return _TOUR_ID;
            }
            set
            {
                // Each setter calls ReportPropertyChanging before writing the field and
                // ReportPropertyChanged after it. The pair must bracket the write, because the
                // tracker reads the original value in between.
                OnTOUR_IDChanging(value);
                ReportPropertyChanging("TOUR_ID");
                _TOUR_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_ID");
                OnTOUR_IDChanged();
            }
        }
        private global::System.Int64 _TOUR_ID;
        partial void OnTOUR_IDChanging(global::System.Int64 value);
        partial void OnTOUR_IDChanged();
    
        /// <summary>
        /// Non-nullable Int32. SetValidValue applies no range check, so any value, including 0 or a
        /// negative number, is stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TAB_NB_GROUPE
        {
            get
            {
                return _TAB_NB_GROUPE;
            }
            set
            {
                OnTAB_NB_GROUPEChanging(value);
                ReportPropertyChanging("TAB_NB_GROUPE");
                _TAB_NB_GROUPE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_NB_GROUPE");
                OnTAB_NB_GROUPEChanged();
            }
        }
        private global::System.Int32 _TAB_NB_GROUPE;
        partial void OnTAB_NB_GROUPEChanging(global::System.Int32 value);
        partial void OnTAB_NB_GROUPEChanged();
    
        /// <summary>
        /// Optional string property; nullable in the model.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TAB_CD_TABLEAU
        {
            get
            {
                return _TAB_CD_TABLEAU;
            }
            set
            {
                OnTAB_CD_TABLEAUChanging(value);
                ReportPropertyChanging("TAB_CD_TABLEAU");
                // The second argument true lets a null string through, so null clears the value
                // instead of throwing.
                _TAB_CD_TABLEAU = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TAB_CD_TABLEAU");
                OnTAB_CD_TABLEAUChanged();
            }
        }
        private global::System.String _TAB_CD_TABLEAU;
        partial void OnTAB_CD_TABLEAUChanging(global::System.String value);
        partial void OnTAB_CD_TABLEAUChanged();
    
        /// <summary>
        /// Required string property that the factory always sets.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String TAB_LB
        {
            get
            {
                return _TAB_LB;
            }
            set
            {
                OnTAB_LBChanging(value);
                ReportPropertyChanging("TAB_LB");
                // The second argument false makes SetValidValue throw a ConstraintException on
                // null. The exception comes after the Changing hook and ReportPropertyChanging but
                // before the field is written, so the old value stays. An empty string is
                // accepted.
                _TAB_LB = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TAB_LB");
                OnTAB_LBChanged();
            }
        }
        private global::System.String _TAB_LB;
        partial void OnTAB_LBChanging(global::System.String value);
        partial void OnTAB_LBChanged();
    
        /// <summary>
        /// Non-nullable DateTime. An instance built without the factory holds DateTime's default
        /// value until it is set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime TAB_DT_HEURE
        {
            get
            {
                return _TAB_DT_HEURE;
            }
            set
            {
                OnTAB_DT_HEUREChanging(value);
                ReportPropertyChanging("TAB_DT_HEURE");
                // For a DateTime, SetValidValue has nothing to reject, so the value is stored as
                // given.
                _TAB_DT_HEURE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_DT_HEURE");
                OnTAB_DT_HEUREChanged();
            }
        }
        private global::System.DateTime _TAB_DT_HEURE;
        partial void OnTAB_DT_HEUREChanging(global::System.DateTime value);
        partial void OnTAB_DT_HEUREChanged();
    
        /// <summary>
        /// Optional string; null is accepted because SetValidValue is called with true.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TAB_LB_LIEU
        {
            get
            {
                return _TAB_LB_LIEU;
            }
            set
            {
                OnTAB_LB_LIEUChanging(value);
                ReportPropertyChanging("TAB_LB_LIEU");
                // Passing true for nullability means a null from a caller or from deserialization
                // is stored without error.
                _TAB_LB_LIEU = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TAB_LB_LIEU");
                OnTAB_LB_LIEUChanged();
            }
        }
        private global::System.String _TAB_LB_LIEU;
        partial void OnTAB_LB_LIEUChanging(global::System.String value);
        partial void OnTAB_LB_LIEUChanged();
    
        /// <summary>
        /// Optional string with the same nullable validation as TAB_LB_LIEU.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TAB_CM_TABLEAU
        {
            get
            {
                return _TAB_CM_TABLEAU;
            }
            set
            {
                OnTAB_CM_TABLEAUChanging(value);
                ReportPropertyChanging("TAB_CM_TABLEAU");
                // Null is accepted here; only TAB_LB and TAB_LB_USER_MODIF among the string
                // properties reject it.
                _TAB_CM_TABLEAU = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TAB_CM_TABLEAU");
                OnTAB_CM_TABLEAUChanged();
            }
        }
        private global::System.String _TAB_CM_TABLEAU;
        partial void OnTAB_CM_TABLEAUChanging(global::System.String value);
        partial void OnTAB_CM_TABLEAUChanged();
    
        /// <summary>
        /// Optional string, validated as nullable like the other optional text properties.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TAB_CM_TABLE_JUGE
        {
            get
            {
                return _TAB_CM_TABLE_JUGE;
            }
            set
            {
                OnTAB_CM_TABLE_JUGEChanging(value);
                ReportPropertyChanging("TAB_CM_TABLE_JUGE");
                _TAB_CM_TABLE_JUGE = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TAB_CM_TABLE_JUGE");
                OnTAB_CM_TABLE_JUGEChanged();
            }
        }
        private global::System.String _TAB_CM_TABLE_JUGE;
        partial void OnTAB_CM_TABLE_JUGEChanging(global::System.String value);
        partial void OnTAB_CM_TABLE_JUGEChanged();
    
        /// <summary>
        /// Optional string; the same nullable validation applies.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TAB_LB_RAPPORT
        {
            get
            {
                return _TAB_LB_RAPPORT;
            }
            set
            {
                OnTAB_LB_RAPPORTChanging(value);
                ReportPropertyChanging("TAB_LB_RAPPORT");
                _TAB_LB_RAPPORT = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TAB_LB_RAPPORT");
                OnTAB_LB_RAPPORTChanged();
            }
        }
        private global::System.String _TAB_LB_RAPPORT;
        partial void OnTAB_LB_RAPPORTChanging(global::System.String value);
        partial void OnTAB_LB_RAPPORTChanged();
    
        /// <summary>
        /// Required string set by the factory from tAB_LB_USER_MODIF.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String TAB_LB_USER_MODIF
        {
            get
            {
                return _TAB_LB_USER_MODIF;
            }
            set
            {
                OnTAB_LB_USER_MODIFChanging(value);
                ReportPropertyChanging("TAB_LB_USER_MODIF");
                // Nullable is false, so null throws, just as for TAB_LB. Code that updates this
                // value on an existing entity must supply a non-null string.
                _TAB_LB_USER_MODIF = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TAB_LB_USER_MODIF");
                OnTAB_LB_USER_MODIFChanged();
            }
        }
        private global::System.String _TAB_LB_USER_MODIF;
        partial void OnTAB_LB_USER_MODIFChanging(global::System.String value);
        partial void OnTAB_LB_USER_MODIFChanged();
    
        /// <summary>
        /// Nullable DateTime: HasValue is false until a value is assigned. The factory leaves it
        /// unset, unlike TAB_DT_CREATION.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> TAB_DT_MODIFICATION
        {
            get
            {
                return _TAB_DT_MODIFICATION;
            }
            set
            {
                OnTAB_DT_MODIFICATIONChanging(value);
                ReportPropertyChanging("TAB_DT_MODIFICATION");
                // SetValidValue on a Nullable<DateTime> keeps null as null and stores any value as
                // given.
                _TAB_DT_MODIFICATION = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_DT_MODIFICATION");
                OnTAB_DT_MODIFICATIONChanged();
            }
        }
        private Nullable<global::System.DateTime> _TAB_DT_MODIFICATION;
        partial void OnTAB_DT_MODIFICATIONChanging(Nullable<global::System.DateTime> value);
        partial void OnTAB_DT_MODIFICATIONChanged();
    
        /// <summary>
        /// Non-nullable DateTime that the factory always sets from tAB_DT_CREATION.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime TAB_DT_CREATION
        {
            get
            {
                return _TAB_DT_CREATION;
            }
            set
            {
                OnTAB_DT_CREATIONChanging(value);
                ReportPropertyChanging("TAB_DT_CREATION");
                _TAB_DT_CREATION = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_DT_CREATION");
                OnTAB_DT_CREATIONChanged();
            }
        }
        private global::System.DateTime _TAB_DT_CREATION;
        partial void OnTAB_DT_CREATIONChanging(global::System.DateTime value);
        partial void OnTAB_DT_CREATIONChanged();
    
        /// <summary>
        /// Optional string; a null assignment is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TAB_ALIAS
        {
            get
            {
                return _TAB_ALIAS;
            }
            set
            {
                OnTAB_ALIASChanging(value);
                ReportPropertyChanging("TAB_ALIAS");
                _TAB_ALIAS = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TAB_ALIAS");
                OnTAB_ALIASChanged();
            }
        }
        private global::System.String _TAB_ALIAS;
        partial void OnTAB_ALIASChanging(global::System.String value);
        partial void OnTAB_ALIASChanged();
    
        /// <summary>
        /// Non-nullable Boolean. An instance built without the factory starts as false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean TAB_BL_REGROUPEMENT
        {
            get
            {
                return _TAB_BL_REGROUPEMENT;
            }
            set
            {
                OnTAB_BL_REGROUPEMENTChanging(value);
                ReportPropertyChanging("TAB_BL_REGROUPEMENT");
                // A Boolean has no invalid values, so SetValidValue stores it as given.
                _TAB_BL_REGROUPEMENT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_BL_REGROUPEMENT");
                OnTAB_BL_REGROUPEMENTChanged();
            }
        }
        private global::System.Boolean _TAB_BL_REGROUPEMENT;
        partial void OnTAB_BL_REGROUPEMENTChanging(global::System.Boolean value);
        partial void OnTAB_BL_REGROUPEMENTChanged();

        #endregion

        #region Propriétés de navigation

        /// <summary>
        /// XmlIgnore and SoapIgnore leave this collection out of XML and SOAP serialization, while
        /// DataMember keeps it in DataContract serialization. With IsReference=true on the class,
        /// shared or cyclic references survive that serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CLASSEMENT_TABLEAU", "classement")]
        public EntityCollection<classement> classements
        {
            get
            {
                // The association name must match the one in miteroModel, or the lookup fails.
                // GetRelatedCollection returns the same live collection for this entity each time,
                // so adding or removing items through it changes the relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<classement>("miteroModel.FK_CLASSEMENT_TABLEAU", "classement");
            }
            set
            {
                // A null assignment is ignored; only a non-null collection is handed to
                // InitializeRelatedCollection, which lets serialization restore the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<classement>("miteroModel.FK_CLASSEMENT_TABLEAU", "classement", value);
                }
            }
        }

        /// <summary>
        /// Collection of related inscription entities, reached through the FK_INSCRIPTION_TABLEAU
        /// association.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_TABLEAU", "inscription")]
        public EntityCollection<inscription> inscriptions
        {
            get
            {
                // The collection holds only what has been loaded or added. Nothing here loads
                // related rows, so it may be empty until the caller loads it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_TABLEAU", "inscription");
            }
            set
            {
                // As with the other collection setters, null is skipped and the current collection
                // is left as is.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_TABLEAU", "inscription", value);
                }
            }
        }

        /// <summary>
        /// Collection of related niveau entities for the FK_NIVEAU_TABLEAU association.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_NIVEAU_TABLEAU", "niveau")]
        public EntityCollection<niveau> niveaux
        {
            get
            {
                // The association and role strings must match the model exactly; a typo here shows
                // up only at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<niveau>("miteroModel.FK_NIVEAU_TABLEAU", "niveau");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<niveau>("miteroModel.FK_NIVEAU_TABLEAU", "niveau", value);
                }
            }
        }

        /// <summary>
        /// Collection of related partie entities through FK_PARTIE_TABLEAU.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_TABLEAU", "partie")]
        public EntityCollection<partie> parties
        {
            get
            {
                // Returns the live relationship collection, so changes made through it are tracked
                // by the context once this entity is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<partie>("miteroModel.FK_PARTIE_TABLEAU", "partie");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<partie>("miteroModel.FK_PARTIE_TABLEAU", "partie", value);
                }
            }
        }

        /// <summary>
        /// The property shares its name with its element type pot_tableau. Inside this class, the
        /// bare name refers to the property.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POT_TABLEAU_TABLEAU", "pot_tableau")]
        public EntityCollection<pot_tableau> pot_tableau
        {
            get
            {
                // The role name "pot_tableau" is the target end of FK_POT_TABLEAU_TABLEAU and must
                // match the model.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<pot_tableau>("miteroModel.FK_POT_TABLEAU_TABLEAU", "pot_tableau");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<pot_tableau>("miteroModel.FK_POT_TABLEAU_TABLEAU", "pot_tableau", value);
                }
            }
        }

        /// <summary>
        /// Collection of related poule entities through FK_POULE_TABLEAU.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POULE_TABLEAU", "poule")]
        public EntityCollection<poule> poules
        {
            get
            {
                // Only entities loaded or added so far are in the returned collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<poule>("miteroModel.FK_POULE_TABLEAU", "poule");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<poule>("miteroModel.FK_POULE_TABLEAU", "poule", value);
                }
            }
        }

        /// <summary>
        /// Single-valued navigation to the related tableau_ref entity. This property and
        /// tableau_refReference go through the same EntityReference, so a change through one shows
        /// in the other.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_TABLEAU_REF", "tableau_ref")]
        public tableau_ref tableau_ref
        {
            get
            {
                // Returns the referenced entity, or null when none is loaded or attached. The
                // getter does no loading itself.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_ref>("miteroModel.FK_TABLEAU_TABLEAU_REF", "tableau_ref").Value;
            }
            // Assigning Value, including null, replaces or clears the relationship through the
            // same EntityReference; there is no null guard here.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_ref>("miteroModel.FK_TABLEAU_TABLEAU_REF", "tableau_ref").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference object itself, which gives access to loading and the related
        /// key. BrowsableAttribute(false) hides it from designers and property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tableau_ref> tableau_refReference
        {
            get
            {
                // Fetches the same reference object that the tableau_ref property reads Value
                // from.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_ref>("miteroModel.FK_TABLEAU_TABLEAU_REF", "tableau_ref");
            }
            set
            {
                // A null EntityReference is ignored; a non-null one goes to
                // InitializeRelatedReference, as during deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau_ref>("miteroModel.FK_TABLEAU_TABLEAU_REF", "tableau_ref", value);
                }
            }
        }

        /// <summary>
        /// Single-valued navigation to the related tour entity through FK_TABLEAU_TOUR, kept out of
        /// XML and SOAP serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_TOUR", "tour")]
        public tour tour
        {
            get
            {
                // Returns null when the tour reference has not been loaded or set, so callers must
                // handle null even though TOUR_ID is non-nullable.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_TABLEAU_TOUR", "tour").Value;
            }
            // Writing Value sets or clears the related tour. Null is passed on as is, unlike the
            // setters of the collection and reference-object properties.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_TABLEAU_TOUR", "tour").Value = value;
            }
        }

        /// <summary>
        /// Raw EntityReference for the tour relationship, hidden from property grids; shares its
        /// state with the tour property.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tour> tourReference
        {
            get
            {
                // Fetches the EntityReference whose Value backs the tour property.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_TABLEAU_TOUR", "tour");
            }
            set
            {
                // Null is skipped, so assigning null here leaves the existing reference in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tour>("miteroModel.FK_TABLEAU_TOUR", "tour", value);
                }
            }
        }

        /// <summary>
        /// Collection of related package entities. Its association name "package_tableau" does not
        /// follow the FK_ prefix used by the others, so the exact string must be kept as is.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "package_tableau", "package")]
        public EntityCollection<package> packages
        {
            get
            {
                // Returns the live collection for the package_tableau association; as with the
                // other collections, it holds only loaded or added entities.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<package>("miteroModel.package_tableau", "package");
            }
            set
            {
                // A null collection is ignored; only a non-null one initializes the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<package>("miteroModel.package_tableau", "package", value);
                }
            }
        }

        #endregion
    }
}
