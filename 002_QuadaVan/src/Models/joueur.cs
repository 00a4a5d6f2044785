/*
 * Defines the joueur entity of the miteroModel Entity Framework model. It links to one epreuve and
 * one licencie and owns a collection of inscription rows through FK_INSCRIPTION_JOUEUR, the other
 * end of inscription.joueur. Scalar setters follow the same sequence as inscription (Changing
 * hook, ReportPropertyChanging, SetValidValue, ReportPropertyChanged, Changed hook), so an
 * attached context sees each write. Navigation properties keep no fields and go through the
 * RelationshipManager by association name and role.
 */
namespace QuadaVan.Models
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>Joueur inscrit à une épreuve</summary>
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="joueur")]
    public partial class joueur : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new joueur object.
        /// </summary>
        /// <param name="jOUE_ID">Initial value of the JOUE_ID property.</param>
        /// <param name="ePRV_ID">Initial value of the EPRV_ID property.</param>
        /// <param name="lIC_ID">Initial value of the LIC_ID property.</param>
        /// <param name="jOUE_BL_FORFAIT_GENE">Initial value of the JOUE_BL_FORFAIT_GENE property.</param>
        public static joueur Createjoueur(long jOUE_ID, long ePRV_ID, long lIC_ID, int jOUE_BL_FORFAIT_GENE)
        {
            // Sets the four IsNullable=false properties; the two string properties stay null. As
            // with Createinscription, the returned object is detached, and its setters have
            // already run their hooks and change reports.
            joueur joueur = new joueur
                {
                    JOUE_ID = jOUE_ID,
                    EPRV_ID = ePRV_ID,
                    LIC_ID = lIC_ID,
                    JOUE_BL_FORFAIT_GENE = jOUE_BL_FORFAIT_GENE,
                };
            return joueur;
        }
    
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public long JOUE_ID
        {
            get
            {
                return _JOUE_ID;
            }
            set
            {
                // Key property: the equality test makes assigning the current JOUE_ID, e.g. 12
                // over 12, skip both hooks and both reports. Every other setter in this class
                // reports each assignment.
                if (_JOUE_ID != value)
                {
                    OnJOUE_IDChanging(value);
                    ReportPropertyChanging("JOUE_ID");
                    // For a long, SetValidValue returns the value unchanged;
                    // ReportPropertyChanging before it and ReportPropertyChanged after it keep the
                    // tracker informed.
                    _JOUE_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("JOUE_ID");
                    OnJOUE_IDChanged();
                }
            }
        }
        private long _JOUE_ID;
        partial void OnJOUE_IDChanging(long value);
        partial void OnJOUE_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public long EPRV_ID
        {
            get
            {
                return _EPRV_ID;
            }
            set
            {
                // No equality check, so re-assigning the same id still raises both reports. The
                // epreuve navigation property reads from the relationship manager, not from this
                // field.
                OnEPRV_IDChanging(value);
                ReportPropertyChanging("EPRV_ID");
                _EPRV_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EPRV_ID");
                OnEPRV_IDChanged();
            }
        }
        private long _EPRV_ID;
        partial void OnEPRV_IDChanging(long value);
        partial void OnEPRV_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public long LIC_ID
        {
            get
            {
                return _LIC_ID;
            }
            set
            {
                // Required long that holds 0 on a new object until assigned; SetValidValue applies
                // no range check.
                OnLIC_IDChanging(value);
                ReportPropertyChanging("LIC_ID");
                _LIC_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LIC_ID");
                OnLIC_IDChanged();
            }
        }
        private long _LIC_ID;
        partial void OnLIC_IDChanging(long value);
        partial void OnLIC_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string JOUE_NB_POINT_TOTAL
        {
            get
            {
                return _JOUE_NB_POINT_TOTAL;
            }
            set
            {
                // A string, so numeric use needs parsing, and string ordering puts "10" before
                // "9". The true argument lets null through, matching IsNullable=true.
                OnJOUE_NB_POINT_TOTALChanging(value);
                ReportPropertyChanging("JOUE_NB_POINT_TOTAL");
                _JOUE_NB_POINT_TOTAL = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("JOUE_NB_POINT_TOTAL");
                OnJOUE_NB_POINT_TOTALChanged();
            }
        }
        private string _JOUE_NB_POINT_TOTAL;
        partial void OnJOUE_NB_POINT_TOTALChanging(string value);
        partial void OnJOUE_NB_POINT_TOTALChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int JOUE_BL_FORFAIT_GENE
        {
            get
            {
                return _JOUE_BL_FORFAIT_GENE;
            }
            set
            {
                // An int rather than a bool. SetValidValue keeps any Int32, so values other than 0
                // and 1 are stored exactly as assigned.
                OnJOUE_BL_FORFAIT_GENEChanging(value);
                ReportPropertyChanging("JOUE_BL_FORFAIT_GENE");
                _JOUE_BL_FORFAIT_GENE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("JOUE_BL_FORFAIT_GENE");
                OnJOUE_BL_FORFAIT_GENEChanged();
            }
        }
        private int _JOUE_BL_FORFAIT_GENE;
        partial void OnJOUE_BL_FORFAIT_GENEChanging(int value);
        partial void OnJOUE_BL_FORFAIT_GENEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string JOUE_LB_TRI_POINT
        {
            get
            {
                return _JOUE_LB_TRI_POINT;
            }
            set
            {
                // Nullable string with no length or format check; null and an empty string are
                // stored as different values.
                OnJOUE_LB_TRI_POINTChanging(value);
                ReportPropertyChanging("JOUE_LB_TRI_POINT");
                _JOUE_LB_TRI_POINT = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("JOUE_LB_TRI_POINT");
                OnJOUE_LB_TRI_POINTChanged();
            }
        }
        private string _JOUE_LB_TRI_POINT;
        partial void OnJOUE_LB_TRI_POINTChanging(string value);
        partial void OnJOUE_LB_TRI_POINTChanged();

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_JOUEUR_EPREUVE", "epreuve")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public epreuve epreuve
        {
            get
            {
                // Reads the Value of the FK_JOUEUR_EPREUVE reference; it is null when no epreuve
                // is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_JOUEUR_EPREUVE", "epreuve").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_JOUEUR_EPREUVE", "epreuve").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<epreuve> epreuveReference
        {
            get
            {
                // Reference handle sharing state with the epreuve property; use it for Load and
                // IsLoaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_JOUEUR_EPREUVE", "epreuve");
            }
            set
            {
                // A null assignment is ignored; only a non-null reference reaches
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<epreuve>("miteroModel.FK_JOUEUR_EPREUVE", "epreuve", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_JOUEUR", "inscription")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<inscription> inscriptions
        {
            get
            {
                // Returns the live collection for the many end of FK_INSCRIPTION_JOUEUR. Because
                // inscription.joueur names the same association, the relationship manager treats
                // both as two views of one set of links.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_JOUEUR", "inscription");
            }
            set
            {
                // Null is ignored; a non-null collection goes to InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_JOUEUR", "inscription", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_JOUEUR_LICENCIE", "licencie")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public licencie licencie
        {
            get
            {
                // Reads the Value of the FK_JOUEUR_LICENCIE reference; it is null when nothing is
                // attached or loaded, independent of the LIC_ID scalar.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_JOUEUR_LICENCIE", "licencie").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_JOUEUR_LICENCIE", "licencie").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<licencie> licencieReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_JOUEUR_LICENCIE", "licencie");
            }
            set
            {
                // Same null guard as the other reference setters; a null assignment leaves the
                // existing reference untouched.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<licencie>("miteroModel.FK_JOUEUR_LICENCIE", "licencie", value);
                }
            }
        }

        #endregion

    }
}
