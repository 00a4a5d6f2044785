/*
 * Maps one row of the miteroModel entity "poule" onto an Entity Framework EntityObject so an
 * ObjectContext can track, load and save it. Scalar properties keep their values in private
 * backing fields and wrap each write in ReportPropertyChanging and ReportPropertyChanged, so the
 * change tracker sees both the old and the new value. Navigation properties keep no fields of
 * their own; they read and write through the RelationshipManager under named foreign-key
 * relationships. Createpoule fills only the non-nullable columns and leaves the nullable ones null
 * until set. The serializer attributes decide which members travel when an instance is serialized.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;
namespace QuadaVan.Models
{
    /// <summary>
    /// DataContract with IsReference = true makes the data-contract serializer write each object
    /// once and refer back to it afterwards, so graphs with cycles between related entities
    /// serialize without looping. EdmEntityTypeAttribute binds the class to the entity type named
    /// poule in miteroModel, and that name must match the conceptual model for the context to
    /// materialize it.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="poule")]
    public class poule : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new poule object.
        /// </summary>
        /// <param name="pOUL_ID">Initial value of the POUL_ID property.</param>
        /// <param name="gRIL_ID_RENC">Initial value of the GRIL_ID_RENC property.</param>
        /// <param name="dIV_ID">Initial value of the DIV_ID property.</param>
        /// <param name="pOUL_CD">Initial value of the POUL_CD property.</param>
        /// <param name="pOUL_LB">Initial value of the POUL_LB property.</param>
        /// <param name="pOUL_BL_VIRTUEL">Initial value of the POUL_BL_VIRTUEL property.</param>
        /// <param name="pOUL_BL_MANUAL">Initial value of the POUL_BL_MANUAL property.</param>
        /// <param name="pOUL_LB_USER_MODIF">Initial value of the POUL_LB_USER_MODIF property.</param>
        /// <param name="pOUL_DT_CREATION">Initial value of the POUL_DT_CREATION property.</param>
        public static poule Createpoule(global::System.Int64 pOUL_ID, global::System.Int64 gRIL_ID_RENC, global::System.Int64 dIV_ID, global::System.String pOUL_CD, global::System.String pOUL_LB, global::System.Int16 pOUL_BL_VIRTUEL, global::System.Int16 pOUL_BL_MANUAL, global::System.String pOUL_LB_USER_MODIF, global::System.DateTime pOUL_DT_CREATION)
        {
            // Each value goes through the public setter rather than the field, so the setter
            // checks still run: passing null for pOUL_CD, pOUL_LB or pOUL_LB_USER_MODIF makes
            // SetValidValue throw, because those columns are declared non-nullable.
            // CALEN_ID_SPORTIF, FEUIL_ID_RENC, POUL_NM_GROUPE, POUL_DT, POUL_DT_VALIDATION,
            // POUL_LB_COMPETIT, POUL_DT_MODIFICATION, TAB_ID and POUL_NM_TABLEAU are not
            // parameters, so they stay null on the returned object.
            poule poule = new poule();
            poule.POUL_ID = pOUL_ID;
            poule.GRIL_ID_RENC = gRIL_ID_RENC;
            poule.DIV_ID = dIV_ID;
            poule.POUL_CD = pOUL_CD;
            poule.POUL_LB = pOUL_LB;
            poule.POUL_BL_VIRTUEL = pOUL_BL_VIRTUEL;
            poule.POUL_BL_MANUAL = pOUL_BL_MANUAL;
            poule.POUL_LB_USER_MODIF = pOUL_LB_USER_MODIF;
            poule.POUL_DT_CREATION = pOUL_DT_CREATION;
            return poule;
        }

        #endregion
        #region Primitive Properties
        /// <summary>
        /// Entity key of the type (EntityKeyProperty=true); it is non-nullable, so an unset
        /// instance carries 0 as its key.
        /// </summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int64 POUL_ID
        {
            get
            {
                return _POUL_ID;
            }
            set
            {
                // Only this key setter compares values first, so assigning the value it already
                // holds raises no change events. Every other scalar setter in the class reports a
                // change even when the new value equals the old one, which can mark the property
                // modified without a real difference.
                if (_POUL_ID != value)
                {
                    this.ReportPropertyChanging("POUL_ID");
                    _POUL_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("POUL_ID");
                }
            }
        }
        private global::System.Int64 _POUL_ID;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int64 GRIL_ID_RENC
        {
            get
            {
                return _GRIL_ID_RENC;
            }
            set
            {
                // The order matters: ReportPropertyChanging lets the state manager record the
                // original value before the field is overwritten, and ReportPropertyChanged
                // afterwards marks the property as modified. Swapping the calls or writing the
                // field directly would hide the change from the tracker.
                this.ReportPropertyChanging("GRIL_ID_RENC");
                _GRIL_ID_RENC = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("GRIL_ID_RENC");
            }
        }
        private global::System.Int64 _GRIL_ID_RENC;
        /// <summary>
        /// Nullable column: SetValidValue lets null through here, so assigning null clears the
        /// stored value instead of throwing.
        /// </summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int64> CALEN_ID_SPORTIF
        {
            get
            {
                return _CALEN_ID_SPORTIF;
            }
            set
            {
                this.ReportPropertyChanging("CALEN_ID_SPORTIF");
                _CALEN_ID_SPORTIF = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CALEN_ID_SPORTIF");
            }
        }
        private Nullable<global::System.Int64> _CALEN_ID_SPORTIF;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int64> FEUIL_ID_RENC
        {
            get
            {
                return _FEUIL_ID_RENC;
            }
            set
            {
                this.ReportPropertyChanging("FEUIL_ID_RENC");
                _FEUIL_ID_RENC = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("FEUIL_ID_RENC");
            }
        }
        private Nullable<global::System.Int64> _FEUIL_ID_RENC;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int64 DIV_ID
        {
            get
            {
                return _DIV_ID;
            }
            set
            {
                this.ReportPropertyChanging("DIV_ID");
                _DIV_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DIV_ID");
            }
        }
        private global::System.Int64 _DIV_ID;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String POUL_CD
        {
            get
            {
                return _POUL_CD;
            }
            set
            {
                this.ReportPropertyChanging("POUL_CD");
                // The false argument tells SetValidValue that the column is non-nullable, so
                // assigning null throws instead of storing it. The same rule applies to POUL_LB
                // and POUL_LB_USER_MODIF.
                _POUL_CD = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("POUL_CD");
            }
        }
        private global::System.String _POUL_CD;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String POUL_LB
        {
            get
            {
                return _POUL_LB;
            }
            set
            {
                this.ReportPropertyChanging("POUL_LB");
                _POUL_LB = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("POUL_LB");
            }
        }
        private global::System.String _POUL_LB;
        /// <summary>
        /// Nullable Int16, unlike POUL_NM_TABLEAU further down, which is a nullable Int32; values
        /// outside the Int16 range cannot be assigned here.
        /// </summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int16> POUL_NM_GROUPE
        {
            get
            {
                return _POUL_NM_GROUPE;
            }
            set
            {
                this.ReportPropertyChanging("POUL_NM_GROUPE");
                _POUL_NM_GROUPE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_NM_GROUPE");
            }
        }
        private Nullable<global::System.Int16> _POUL_NM_GROUPE;
        /// <summary>
        /// Stored as Int16 rather than bool; the setter does no range check, so any Int16 value is
        /// kept as given. POUL_BL_MANUAL below follows the same rule.
        /// </summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int16 POUL_BL_VIRTUEL
        {
            get
            {
                return _POUL_BL_VIRTUEL;
            }
            set
            {
                this.ReportPropertyChanging("POUL_BL_VIRTUEL");
                _POUL_BL_VIRTUEL = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_BL_VIRTUEL");
            }
        }
        private global::System.Int16 _POUL_BL_VIRTUEL;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int16 POUL_BL_MANUAL
        {
            get
            {
                return _POUL_BL_MANUAL;
            }
            set
            {
                this.ReportPropertyChanging("POUL_BL_MANUAL");
                _POUL_BL_MANUAL = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_BL_MANUAL");
            }
        }
        private global::System.Int16 _POUL_BL_MANUAL;
        /// <summary>
        /// Nullable DateTime; null is stored as is. POUL_DT_VALIDATION and POUL_DT_MODIFICATION
        /// behave the same way.
        /// </summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> POUL_DT
        {
            get
            {
                return _POUL_DT;
            }
            set
            {
                this.ReportPropertyChanging("POUL_DT");
                _POUL_DT = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_DT");
            }
        }
        private Nullable<global::System.DateTime> _POUL_DT;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> POUL_DT_VALIDATION
        {
            get
            {
                return _POUL_DT_VALIDATION;
            }
            set
            {
                this.ReportPropertyChanging("POUL_DT_VALIDATION");
                _POUL_DT_VALIDATION = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_DT_VALIDATION");
            }
        }
        private Nullable<global::System.DateTime> _POUL_DT_VALIDATION;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String POUL_LB_COMPETIT
        {
            get
            {
                return _POUL_LB_COMPETIT;
            }
            set
            {
                this.ReportPropertyChanging("POUL_LB_COMPETIT");
                // The true argument marks this string as nullable, so null is stored unchanged,
                // unlike the three non-nullable string properties.
                _POUL_LB_COMPETIT = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("POUL_LB_COMPETIT");
            }
        }
        private global::System.String _POUL_LB_COMPETIT;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String POUL_LB_USER_MODIF
        {
            get
            {
                return _POUL_LB_USER_MODIF;
            }
            set
            {
                this.ReportPropertyChanging("POUL_LB_USER_MODIF");
                _POUL_LB_USER_MODIF = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("POUL_LB_USER_MODIF");
            }
        }
        private global::System.String _POUL_LB_USER_MODIF;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> POUL_DT_MODIFICATION
        {
            get
            {
                return _POUL_DT_MODIFICATION;
            }
            set
            {
                this.ReportPropertyChanging("POUL_DT_MODIFICATION");
                _POUL_DT_MODIFICATION = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_DT_MODIFICATION");
            }
        }
        private Nullable<global::System.DateTime> _POUL_DT_MODIFICATION;
        /// <summary>
        /// Non-nullable DateTime: if it is never assigned, the field keeps default(DateTime). The
        /// factory method therefore requires it as an argument.
        /// </summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.DateTime POUL_DT_CREATION
        {
            get
            {
                return _POUL_DT_CREATION;
            }
            set
            {
                this.ReportPropertyChanging("POUL_DT_CREATION");
                _POUL_DT_CREATION = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_DT_CREATION");
            }
        }
        private global::System.DateTime _POUL_DT_CREATION;
        /// <summary>
        /// Nullable scalar kept separately from the tableau navigation property below. The setter
        /// does not touch the relationship, and the relationship setters do not touch this field.
        /// </summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int64> TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                this.ReportPropertyChanging("TAB_ID");
                _TAB_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TAB_ID");
            }
        }
        private Nullable<global::System.Int64> _TAB_ID;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> POUL_NM_TABLEAU
        {
            get
            {
                return _POUL_NM_TABLEAU;
            }
            set
            {
                this.ReportPropertyChanging("POUL_NM_TABLEAU");
                _POUL_NM_TABLEAU = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_NM_TABLEAU");
            }
        }
        private Nullable<global::System.Int32> _POUL_NM_TABLEAU;
    
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Not backed by a field: each get asks the RelationshipManager for the collection under
        /// FK_CLASSEMENT_POULE, so every caller receives the same managed EntityCollection, holding
        /// only what has been loaded or added. XmlIgnore and SoapIgnore keep it out of XML and SOAP
        /// output, while DataMember keeps it in data-contract output.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CLASSEMENT_POULE", "classement")]
        public EntityCollection<classement> classements
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<classement>("miteroModel.FK_CLASSEMENT_POULE", "classement");
            }
            set
            {
                // A null assignment is ignored and leaves the current collection in place; only a
                // non-null value is passed to InitializeRelatedCollection to become the related
                // collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<classement>("miteroModel.FK_CLASSEMENT_POULE", "classement", value);
                }
            }
        }
    
        /// <summary>
        /// Reads and writes the Value of the same EntityReference that divisionReference returns.
        /// Setting division to null clears the relationship, whereas a null assigned to
        /// divisionReference is ignored.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POULE_DIVISION", "division")]
        public division division
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<division>("miteroModel.FK_POULE_DIVISION", "division").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<division>("miteroModel.FK_POULE_DIVISION", "division").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference object itself, so callers can use members such as Load and
        /// IsLoaded before reading division. Browsable(false) hides it from designer property
        /// grids. Unlike division, it carries no XmlIgnore or SoapIgnore.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public EntityReference<division> divisionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<division>("miteroModel.FK_POULE_DIVISION", "division");
            }
            set
            {
                // Null is ignored here as well; a non-null reference replaces the managed one
                // through InitializeRelatedReference under FK_POULE_DIVISION.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<division>("miteroModel.FK_POULE_DIVISION", "division", value);
                }
            }
        }
    
        /// <summary>
        /// Same pattern as division, under FK_POULE_GRILLE_RENCONTRE; this setter writes only the
        /// relationship and leaves the GRIL_ID_RENC scalar as it is.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POULE_GRILLE_RENCONTRE", "grille_rencontre")]
        public grille_rencontre grille_rencontre
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_POULE_GRILLE_RENCONTRE", "grille_rencontre").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_POULE_GRILLE_RENCONTRE", "grille_rencontre").Value = value;
            }
        }
        /// <summary>
        /// Same role as divisionReference, for the grille_rencontre relationship.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public EntityReference<grille_rencontre> grille_rencontreReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_POULE_GRILLE_RENCONTRE", "grille_rencontre");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<grille_rencontre>("miteroModel.FK_POULE_GRILLE_RENCONTRE", "grille_rencontre", value);
                }
            }
        }

        /// <summary>
        /// Collection of inscription entities under FK_INSCRIPTION_POULE, obtained and replaced the
        /// same way as classements.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_POULE", "inscription")]
        public EntityCollection<inscription> inscriptions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_POULE", "inscription");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_POULE", "inscription", value);
                }
            }
        }
    
        /// <summary>
        /// Single related tableau under FK_POULE_TABLEAU. Assigning null removes the relationship,
        /// and TAB_ID is not updated by this code.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POULE_TABLEAU", "tableau")]
        public tableau tableau
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_POULE_TABLEAU", "tableau").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_POULE_TABLEAU", "tableau").Value = value;
            }
        }
        /// <summary>
        /// Raw EntityReference for the tableau relationship; a null assignment is ignored, as with
        /// the other reference properties.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public EntityReference<tableau> tableauReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_POULE_TABLEAU", "tableau");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau>("miteroModel.FK_POULE_TABLEAU", "tableau", value);
                }
            }
        }
    
        /// <summary>
        /// Collection of tableau_partie entities under FK_TABLEAU_PARTIE_POULE; a null setter value
        /// is ignored, as with classements and inscriptions.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_POULE", "tableau_partie")]
        public EntityCollection<tableau_partie> tableau_parties
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_POULE", "tableau_partie");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_POULE", "tableau_partie", value);
                }
            }
        }

        #endregion
    }
}
