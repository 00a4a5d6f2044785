using System;
using System.ComponentModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    #region Entités
    
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="partie")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class partie : EntityObject
    {
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long PARTI_ID
        {
            get
            {
                return _PARTI_ID;
            }
            set
            {
                if (_PARTI_ID != value)
                {
                    ReportPropertyChanging("PARTI_ID");
                    _PARTI_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PARTI_ID");
                }
            }
        }
        private long _PARTI_ID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long LIC_ID
        {
            get
            {
                return _LIC_ID;
            }
            set
            {
                ReportPropertyChanging("LIC_ID");
                _LIC_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LIC_ID");
            }
        }
        private long _LIC_ID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long LIC_LIC_ID
        {
            get
            {
                return _LIC_LIC_ID;
            }
            set
            {
                ReportPropertyChanging("LIC_LIC_ID");
                _LIC_LIC_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LIC_LIC_ID");
            }
        }
        private long _LIC_LIC_ID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<long> RENC_ID
        {
            get
            {
                return _RENC_ID;
            }
            set
            {
                ReportPropertyChanging("RENC_ID");
                _RENC_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RENC_ID");
            }
        }
        private global::System.Nullable<long> _RENC_ID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int PARTI_NB_ORDRE
        {
            get
            {
                return _PARTI_NB_ORDRE;
            }
            set
            {
                ReportPropertyChanging("PARTI_NB_ORDRE");
                _PARTI_NB_ORDRE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_NB_ORDRE");
            }
        }
        private int _PARTI_NB_ORDRE;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short PARTI_BL_GAGNE1
        {
            get
            {
                return _PARTI_BL_GAGNE1;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_GAGNE1");
                _PARTI_BL_GAGNE1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_GAGNE1");
            }
        }
        private short _PARTI_BL_GAGNE1;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short PARTI_BL_GAGNE2
        {
            get
            {
                return _PARTI_BL_GAGNE2;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_GAGNE2");
                _PARTI_BL_GAGNE2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_GAGNE2");
            }
        }
        private short _PARTI_BL_GAGNE2;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short PARTI_BL_FORFAIT
        {
            get
            {
                return _PARTI_BL_FORFAIT;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_FORFAIT");
                _PARTI_BL_FORFAIT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_FORFAIT");
            }
        }
        private short _PARTI_BL_FORFAIT;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<long> EPRV_ID
        {
            get
            {
                return _EPRV_ID;
            }
            set
            {
                ReportPropertyChanging("EPRV_ID");
                _EPRV_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EPRV_ID");
            }
        }
        private global::System.Nullable<long> _EPRV_ID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> PARTI_BL_SUPPRIMEE
        {
            get
            {
                return _PARTI_BL_SUPPRIMEE;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_SUPPRIMEE");
                _PARTI_BL_SUPPRIMEE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_SUPPRIMEE");
            }
        }
        private global::System.Nullable<short> _PARTI_BL_SUPPRIMEE;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime PARTI_DT
        {
            get
            {
                return _PARTI_DT;
            }
            set
            {
                ReportPropertyChanging("PARTI_DT");
                _PARTI_DT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_DT");
            }
        }
        private global::System.DateTime _PARTI_DT;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> PARTI_NM_TOUR
        {
            get
            {
                return _PARTI_NM_TOUR;
            }
            set
            {
                ReportPropertyChanging("PARTI_NM_TOUR");
                _PARTI_NM_TOUR = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_NM_TOUR");
            }
        }
        private global::System.Nullable<int> _PARTI_NM_TOUR;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> PARTI_BL_DOUBLE
        {
            get
            {
                return _PARTI_BL_DOUBLE;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_DOUBLE");
                _PARTI_BL_DOUBLE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_DOUBLE");
            }
        }
        private global::System.Nullable<short> _PARTI_BL_DOUBLE;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<long> TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                ReportPropertyChanging("TAB_ID");
                _TAB_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_ID");
            }
        }
        private global::System.Nullable<long> _TAB_ID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> PARTI_NB_POINT1
        {
            get
            {
                return _PARTI_NB_POINT1;
            }
            set
            {
                ReportPropertyChanging("PARTI_NB_POINT1");
                _PARTI_NB_POINT1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_NB_POINT1");
            }
        }
        private global::System.Nullable<int> _PARTI_NB_POINT1;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> PARTI_NB_POINT2
        {
            get
            {
                return _PARTI_NB_POINT2;
            }
            set
            {
                ReportPropertyChanging("PARTI_NB_POINT2");
                _PARTI_NB_POINT2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_NB_POINT2");
            }
        }
        private global::System.Nullable<int> _PARTI_NB_POINT2;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> PARTI_BL_CLST
        {
            get
            {
                return _PARTI_BL_CLST;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_CLST");
                _PARTI_BL_CLST = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_CLST");
            }
        }
        private global::System.Nullable<short> _PARTI_BL_CLST;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> PARTI_BL_NONJOUEE
        {
            get
            {
                return _PARTI_BL_NONJOUEE;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_NONJOUEE");
                _PARTI_BL_NONJOUEE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_NONJOUEE");
            }
        }
        private global::System.Nullable<short> _PARTI_BL_NONJOUEE;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> PARTI_BL_FORFAIT_J1
        {
            get
            {
                return _PARTI_BL_FORFAIT_J1;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_FORFAIT_J1");
                _PARTI_BL_FORFAIT_J1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_FORFAIT_J1");
            }
        }
        private global::System.Nullable<short> _PARTI_BL_FORFAIT_J1;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> PARTI_BL_FORFAIT_J2
        {
            get
            {
                return _PARTI_BL_FORFAIT_J2;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_FORFAIT_J2");
                _PARTI_BL_FORFAIT_J2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_FORFAIT_J2");
            }
        }
        private global::System.Nullable<short> _PARTI_BL_FORFAIT_J2;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> PARTI_BL_ABANDON_J1
        {
            get
            {
                return _PARTI_BL_ABANDON_J1;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_ABANDON_J1");
                _PARTI_BL_ABANDON_J1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_ABANDON_J1");
            }
        }
        private global::System.Nullable<short> _PARTI_BL_ABANDON_J1;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<short> PARTI_BL_ABANDON_J2
        {
            get
            {
                return _PARTI_BL_ABANDON_J2;
            }
            set
            {
                ReportPropertyChanging("PARTI_BL_ABANDON_J2");
                _PARTI_BL_ABANDON_J2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_BL_ABANDON_J2");
            }
        }
        private global::System.Nullable<short> _PARTI_BL_ABANDON_J2;

        #endregion
        #region Navigation Properties
        
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_EPREUVE", "epreuve")]
        public epreuve epreuve
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_PARTIE_EPREUVE", "epreuve").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_PARTIE_EPREUVE", "epreuve").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<epreuve> epreuveReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_PARTIE_EPREUVE", "epreuve");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<epreuve>("miteroModel.FK_PARTIE_EPREUVE", "epreuve", value);
                }
            }
        }
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_LICENCIE1", "licencie")]
        public licencie licencie1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_PARTIE_LICENCIE1", "licencie").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_PARTIE_LICENCIE1", "licencie").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<licencie> licencie1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_PARTIE_LICENCIE1", "licencie");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<licencie>("miteroModel.FK_PARTIE_LICENCIE1", "licencie", value);
                }
            }
        }
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_LICENCIE2", "licencie")]
        public licencie licencie2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_PARTIE_LICENCIE2", "licencie").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_PARTIE_LICENCIE2", "licencie").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<licencie> licencie2Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_PARTIE_LICENCIE2", "licencie");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<licencie>("miteroModel.FK_PARTIE_LICENCIE2", "licencie", value);
                }
            }
        }
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_TABLEAU", "tableau")]
        public tableau tableau
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_PARTIE_TABLEAU", "tableau").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_PARTIE_TABLEAU", "tableau").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tableau> tableauReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_PARTIE_TABLEAU", "tableau");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau>("miteroModel.FK_PARTIE_TABLEAU", "tableau", value);
                }
            }
        }
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_PARTIE", "tableau_partie")]
        public EntityCollection<tableau_partie> tableau_parties
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_PARTIE", "tableau_partie");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_PARTIE", "tableau_partie", value);
                }
            }
        }

        #endregion
        #region Factory Method
        
        /// <summary>
        /// Créer un objet partie
        /// </summary>
        /// <param name="pARTI_ID">Valeur initiale de la propriété PARTI_ID</param>
        /// <param name="lIC_ID">Valeur initiale de la propriété LIC_ID</param>
        /// <param name="lIC_LIC_ID">Valeur initiale de la propriété LIC_LIC_ID</param>
        /// <param name="pARTI_NB_ORDRE">Valeur initiale de la propriété PARTI_NB_ORDRE</param>
        /// <param name="pARTI_BL_GAGNE1">Valeur initiale de la propriété PARTI_BL_GAGNE1</param>
        /// <param name="pARTI_BL_GAGNE2">Valeur initiale de la propriété PARTI_BL_GAGNE2</param>
        /// <param name="pARTI_BL_FORFAIT">Valeur initiale de la propriété PARTI_BL_FORFAIT</param>
        /// <param name="pARTI_DT">Valeur initiale de la propriété PARTI_DT</param>
        public static partie Createpartie(global::System.Int64 pARTI_ID, global::System.Int64 lIC_ID, global::System.Int64 lIC_LIC_ID, global::System.Int32 pARTI_NB_ORDRE, global::System.Int16 pARTI_BL_GAGNE1, global::System.Int16 pARTI_BL_GAGNE2, global::System.Int16 pARTI_BL_FORFAIT, global::System.DateTime pARTI_DT)
        {
            partie partie = new partie();
            partie.PARTI_ID = pARTI_ID;
            partie.LIC_ID = lIC_ID;
            partie.LIC_LIC_ID = lIC_LIC_ID;
            partie.PARTI_NB_ORDRE = pARTI_NB_ORDRE;
            partie.PARTI_BL_GAGNE1 = pARTI_BL_GAGNE1;
            partie.PARTI_BL_GAGNE2 = pARTI_BL_GAGNE2;
            partie.PARTI_BL_FORFAIT = pARTI_BL_FORFAIT;
            partie.PARTI_DT = pARTI_DT;
            return partie;
        }
        #endregion
    }

    #endregion
}
