/*
 * Maps an epreuve entity of miteroModel onto an Entity Framework EntityObject, so an object
 * context can track its scalar columns and follow its links to division, organisme, joueur and
 * partie. Every scalar setter runs the same sequence: the partial Changing hook with the incoming
 * value, then ReportPropertyChanging, then storage through StructuralObject.SetValidValue, then
 * ReportPropertyChanged, then the partial Changed hook. The tracker and any listeners therefore
 * see each change bracketed in that order. Navigation properties hold no fields; each access looks
 * the relationship up in the RelationshipManager by relationship and role name. Createepreuve
 * returns a new, unattached instance with every non-nullable scalar set through those same
 * setters.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    [Serializable]
	[DataContract(IsReference = true)]
    [System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="epreuve")]
    public partial class epreuve : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitives properties
    
        /// <summary>
        /// Entity key, and the only setter in this class that compares first: when the value equals
        /// the stored one, no hook or tracker call runs. A new instance holds 0, so
        /// Createepreuve(0, ...) leaves the key untouched and raises nothing, while
        /// Createepreuve(7, ...) runs the full sequence once.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public long EPRV_ID
        {
            get
            {
                return _EPRV_ID;
            }
            set
            {
                if (_EPRV_ID != value)
                {
                    // OnEPRV_IDChanging sees the incoming value while the field still holds the
                    // old one, and OnEPRV_IDChanged runs after the tracker has been told of the
                    // new one; moving either hook would change what an implementation of it
                    // observes.
                    OnEPRV_IDChanging(value);
                    ReportPropertyChanging("EPRV_ID");
                    // For a long, SetValidValue hands the value back unchanged with no range
                    // check, so a negative key is stored as given.
                    _EPRV_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EPRV_ID");
                    OnEPRV_IDChanged();
                }
            }
        }
        private long _EPRV_ID;
        /// <summary>
        /// Partial hook declarations: if no other part of this class supplies a body, the compiler
        /// removes the declaration and every call to it, so the setter calls cost nothing until a
        /// body exists. A body must return void and receives the value by copy, so it cannot alter
        /// what gets stored.
        /// </summary>
        partial void OnEPRV_IDChanging(long value);
        partial void OnEPRV_IDChanged();
    
        /// <summary>
        /// No equality guard here or on any other non-key scalar: assigning the current value still
        /// raises both hooks and both tracker reports.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public long ORGA_ID
        {
            get
            {
                return _ORGA_ID;
            }
            set
            {
                OnORGA_IDChanging(value);
                ReportPropertyChanging("ORGA_ID");
                _ORGA_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ORGA_ID");
                OnORGA_IDChanged();
            }
        }
        private long _ORGA_ID;
        partial void OnORGA_IDChanging(long value);
        partial void OnORGA_IDChanged();
    
        /// <summary>
        /// Optional column, left null by Createepreuve; the Nullable&lt;long&gt; overload of
        /// SetValidValue stores null as is.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<long> EPR_EPRV_ID
        {
            get
            {
                return _EPR_EPRV_ID;
            }
            set
            {
                OnEPR_EPRV_IDChanging(value);
                ReportPropertyChanging("EPR_EPRV_ID");
                _EPR_EPRV_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EPR_EPRV_ID");
                OnEPR_EPRV_IDChanged();
            }
        }
        private Nullable<long> _EPR_EPRV_ID;
        partial void OnEPR_EPRV_IDChanging(Nullable<long> value);
        partial void OnEPR_EPRV_IDChanged();
    
        /// <summary>
        /// The false argument marks the column as not nullable, so assigning null makes
        /// SetValidValue throw before the field changes. By then OnEPRV_CDChanging and
        /// ReportPropertyChanging have already run, and the Changed report and hook are skipped.
        /// EPRV_LB_COURT, EPRV_LB, EPRV_FG and EPRV_LB_USER_MODIF follow the same rule.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string EPRV_CD
        {
            get
            {
                return _EPRV_CD;
            }
            set
            {
                OnEPRV_CDChanging(value);
                ReportPropertyChanging("EPRV_CD");
                _EPRV_CD = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EPRV_CD");
                OnEPRV_CDChanged();
            }
        }
        private string _EPRV_CD;
        partial void OnEPRV_CDChanging(string value);
        partial void OnEPRV_CDChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string EPRV_LB_COURT
        {
            get
            {
                return _EPRV_LB_COURT;
            }
            set
            {
                OnEPRV_LB_COURTChanging(value);
                ReportPropertyChanging("EPRV_LB_COURT");
                _EPRV_LB_COURT = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EPRV_LB_COURT");
                OnEPRV_LB_COURTChanged();
            }
        }
        private string _EPRV_LB_COURT;
        partial void OnEPRV_LB_COURTChanging(string value);
        partial void OnEPRV_LB_COURTChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string EPRV_LB
        {
            get
            {
                return _EPRV_LB;
            }
            set
            {
                OnEPRV_LBChanging(value);
                ReportPropertyChanging("EPRV_LB");
                _EPRV_LB = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EPRV_LB");
                OnEPRV_LBChanged();
            }
        }
        private string _EPRV_LB;
        partial void OnEPRV_LBChanging(string value);
        partial void OnEPRV_LBChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string EPRV_FG
        {
            get
            {
                return _EPRV_FG;
            }
            set
            {
                OnEPRV_FGChanging(value);
                ReportPropertyChanging("EPRV_FG");
                _EPRV_FG = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EPRV_FG");
                OnEPRV_FGChanged();
            }
        }
        private string _EPRV_FG;
        partial void OnEPRV_FGChanging(string value);
        partial void OnEPRV_FGChanged();
    
        /// <summary>
        /// The only string in this class passed to SetValidValue with true, so null is stored here
        /// without an exception; Createepreuve leaves it null.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string EPRV_CM
        {
            get
            {
                return _EPRV_CM;
            }
            set
            {
                OnEPRV_CMChanging(value);
                ReportPropertyChanging("EPRV_CM");
                _EPRV_CM = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EPRV_CM");
                OnEPRV_CMChanged();
            }
        }
        private string _EPRV_CM;
        partial void OnEPRV_CMChanging(string value);
        partial void OnEPRV_CMChanged();
    
        /// <summary>
        /// Non-nullable here and therefore a required Createepreuve argument, whereas the similarly
        /// named GRIL_LB_USER_MODIF on grille_rencontre accepts null.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string EPRV_LB_USER_MODIF
        {
            get
            {
                return _EPRV_LB_USER_MODIF;
            }
            set
            {
                OnEPRV_LB_USER_MODIFChanging(value);
                ReportPropertyChanging("EPRV_LB_USER_MODIF");
                _EPRV_LB_USER_MODIF = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EPRV_LB_USER_MODIF");
                OnEPRV_LB_USER_MODIFChanged();
            }
        }
        private string _EPRV_LB_USER_MODIF;
        partial void OnEPRV_LB_USER_MODIFChanging(string value);
        partial void OnEPRV_LB_USER_MODIFChanged();
    
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// The model namespace, relationship name and role name here must match those passed to the
        /// RelationshipManager calls below and those in miteroModel. A mismatch fails only at run
        /// time. XmlIgnore and SoapIgnore keep XML and SOAP serializers off the navigation graph.
        /// DataContract serialization still includes it, and IsReference=true on the class lets
        /// shared or cyclic references be written once.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_DIVISION_EPREUVE", "division")]
        [XmlIgnore]
        [SoapIgnore]
        public global::System.Data.Objects.DataClasses.EntityCollection<division> divisions
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<division>("miteroModel.FK_DIVISION_EPREUVE", "division");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<division>("miteroModel.FK_DIVISION_EPREUVE", "division", value);
                }
            }
        }
    
        /// <summary>
        /// Single-valued end of FK_EPREUVE_ORGANISME. Both accessors go through the EntityReference
        /// that organismeReference exposes. The getter returns its Value, which is null while no
        /// organisme is related or loaded. The setter writes Value, so assigning null removes the
        /// link instead of being ignored as the collection setters do.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_EPREUVE_ORGANISME", "organisme")]
        [XmlIgnore]
        [SoapIgnore]
        public organisme organisme
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_EPREUVE_ORGANISME", "organisme").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_EPREUVE_ORGANISME", "organisme").Value = value;
            }
        }
        
        /// <summary>
        /// Exposes the EntityReference itself, for operations such as Load or reading its
        /// EntityKey; Browsable(false) keeps it out of property grids. The setter initializes the
        /// reference only for a non-null argument, so assigning null leaves the current one in
        /// place.
        /// </summary>
        [DataMember]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<organisme> organismeReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_EPREUVE_ORGANISME", "organisme");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<organisme>("miteroModel.FK_EPREUVE_ORGANISME", "organisme", value);
                }
            }
        }
    
        /// <summary>
        /// Collection end of FK_JOUEUR_EPREUVE. The getter keeps no cache and asks the
        /// RelationshipManager on every read. The setter hands a non-null collection to
        /// InitializeRelatedCollection and ignores null, as divisions and parties do.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_JOUEUR_EPREUVE", "joueur")]
        [XmlIgnore]
        [SoapIgnore]
        public global::System.Data.Objects.DataClasses.EntityCollection<joueur> joueurs
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<joueur>("miteroModel.FK_JOUEUR_EPREUVE", "joueur");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<joueur>("miteroModel.FK_JOUEUR_EPREUVE", "joueur", value);
                }
            }
        }
    
        /// <summary>
        /// Collection end of FK_PARTIE_EPREUVE, with the same getter and setter rules as joueurs.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_EPREUVE", "partie")]
        [XmlIgnore]
        [SoapIgnore]
        public global::System.Data.Objects.DataClasses.EntityCollection<partie> parties
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<partie>("miteroModel.FK_PARTIE_EPREUVE", "partie");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<partie>("miteroModel.FK_PARTIE_EPREUVE", "partie", value);
                }
            }
        }
    
        #endregion
    
    
        #region Factory Method
    
        /// <summary>
        /// Assigns through the public setters, key first, so each value gets the same hooks,
        /// notifications and null checks as an ordinary assignment. Example: Createepreuve(4, 2,
        /// "X", "Y", "Z", "W", "V") runs each setter once. With null in place of "Y", the call
        /// throws at EPRV_LB_COURT after EPRV_CD is already set, and no instance is returned.
        /// EPR_EPRV_ID and EPRV_CM keep their default null.
        /// </summary>
        public static epreuve Createepreuve(long ePRV_ID, long oRGA_ID, string ePRV_CD, string ePRV_LB_COURT, string ePRV_LB, string ePRV_FG, string ePRV_LB_USER_MODIF)
        {
            epreuve epreuve = new epreuve();
            epreuve.EPRV_ID = ePRV_ID;
            epreuve.ORGA_ID = oRGA_ID;
            epreuve.EPRV_CD = ePRV_CD;
            epreuve.EPRV_LB_COURT = ePRV_LB_COURT;
            epreuve.EPRV_LB = ePRV_LB;
            epreuve.EPRV_FG = ePRV_FG;
            epreuve.EPRV_LB_USER_MODIF = ePRV_LB_USER_MODIF;
            return epreuve;
        }

        #endregion
    }
}
