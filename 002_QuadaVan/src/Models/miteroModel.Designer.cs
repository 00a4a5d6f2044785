namespace QuadaVan.Models
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="tableau_ref")]
    [global::System.Serializable()]
    public partial class tableau_ref : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Créer un nouvel objet tableau_ref.
        /// </summary>
        public static global::QuadaVan.Models.tableau_ref Createtableau_ref(global::System.Int64 tABREF_ID, global::System.String tABREF_CD, global::System.String tABREF_LB, global::System.String tABREF_FG, global::System.Int32 tABREF_NB_JOUEURS_REF, global::System.String tABREF_LB_USER_MODIF, global::System.DateTime tABREF_DT_CREATION)
        {
            global::QuadaVan.Models.tableau_ref tableau_ref = new global::QuadaVan.Models.tableau_ref();
            tableau_ref.TABREF_ID = tABREF_ID;
            tableau_ref.TABREF_CD = tABREF_CD;
            tableau_ref.TABREF_LB = tABREF_LB;
            tableau_ref.TABREF_FG = tABREF_FG;
            tableau_ref.TABREF_NB_JOUEURS_REF = tABREF_NB_JOUEURS_REF;
            tableau_ref.TABREF_LB_USER_MODIF = tABREF_LB_USER_MODIF;
            tableau_ref.TABREF_DT_CREATION = tABREF_DT_CREATION;
            return tableau_ref;
        }

        #endregion

        #region Propriétés primitives
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 TABREF_ID
        {
            get
            {
                return _TABREF_ID;
            }
            set
            {
                if (_TABREF_ID != value)
                {
                    this.OnTABREF_IDChanging(value);
                    this.ReportPropertyChanging("TABREF_ID");
                    _TABREF_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("TABREF_ID");
                    this.OnTABREF_IDChanged();
                }
            }
        }
        private global::System.Int64 _TABREF_ID;
        partial void OnTABREF_IDChanging(global::System.Int64 value);
        partial void OnTABREF_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TABREF_CD
        {
            get
            {
                return _TABREF_CD;
            }
            set
            {
                this.OnTABREF_CDChanging(value);
                this.ReportPropertyChanging("TABREF_CD");
                _TABREF_CD = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("TABREF_CD");
                this.OnTABREF_CDChanged();
            }
        }
        private global::System.String _TABREF_CD;
        partial void OnTABREF_CDChanging(global::System.String value);
        partial void OnTABREF_CDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TABREF_LB
        {
            get
            {
                return _TABREF_LB;
            }
            set
            {
                this.OnTABREF_LBChanging(value);
                this.ReportPropertyChanging("TABREF_LB");
                _TABREF_LB = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("TABREF_LB");
                this.OnTABREF_LBChanged();
            }
        }
        private global::System.String _TABREF_LB;
        partial void OnTABREF_LBChanging(global::System.String value);
        partial void OnTABREF_LBChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TABREF_FG
        {
            get
            {
                return _TABREF_FG;
            }
            set
            {
                this.OnTABREF_FGChanging(value);
                this.ReportPropertyChanging("TABREF_FG");
                _TABREF_FG = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("TABREF_FG");
                this.OnTABREF_FGChanged();
            }
        }
        private global::System.String _TABREF_FG;
        partial void OnTABREF_FGChanging(global::System.String value);
        partial void OnTABREF_FGChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 TABREF_NB_JOUEURS_REF
        {
            get
            {
                return _TABREF_NB_JOUEURS_REF;
            }
            set
            {
                this.OnTABREF_NB_JOUEURS_REFChanging(value);
                this.ReportPropertyChanging("TABREF_NB_JOUEURS_REF");
                _TABREF_NB_JOUEURS_REF = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TABREF_NB_JOUEURS_REF");
                this.OnTABREF_NB_JOUEURS_REFChanged();
            }
        }
        private global::System.Int32 _TABREF_NB_JOUEURS_REF;
        partial void OnTABREF_NB_JOUEURS_REFChanging(global::System.Int32 value);
        partial void OnTABREF_NB_JOUEURS_REFChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TABREF_CM
        {
            get
            {
                return _TABREF_CM;
            }
            set
            {
                this.OnTABREF_CMChanging(value);
                this.ReportPropertyChanging("TABREF_CM");
                _TABREF_CM = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("TABREF_CM");
                this.OnTABREF_CMChanged();
            }
        }
        private global::System.String _TABREF_CM;
        partial void OnTABREF_CMChanging(global::System.String value);
        partial void OnTABREF_CMChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TABREF_LB_USER_MODIF
        {
            get
            {
                return _TABREF_LB_USER_MODIF;
            }
            set
            {
                this.OnTABREF_LB_USER_MODIFChanging(value);
                this.ReportPropertyChanging("TABREF_LB_USER_MODIF");
                _TABREF_LB_USER_MODIF = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("TABREF_LB_USER_MODIF");
                this.OnTABREF_LB_USER_MODIFChanged();
            }
        }
        private global::System.String _TABREF_LB_USER_MODIF;
        partial void OnTABREF_LB_USER_MODIFChanging(global::System.String value);
        partial void OnTABREF_LB_USER_MODIFChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> TABREF_DT_MODIFICATION
        {
            get
            {
                return _TABREF_DT_MODIFICATION;
            }
            set
            {
                this.OnTABREF_DT_MODIFICATIONChanging(value);
                this.ReportPropertyChanging("TABREF_DT_MODIFICATION");
                _TABREF_DT_MODIFICATION = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TABREF_DT_MODIFICATION");
                this.OnTABREF_DT_MODIFICATIONChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _TABREF_DT_MODIFICATION;
        partial void OnTABREF_DT_MODIFICATIONChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnTABREF_DT_MODIFICATIONChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime TABREF_DT_CREATION
        {
            get
            {
                return _TABREF_DT_CREATION;
            }
            set
            {
                this.OnTABREF_DT_CREATIONChanging(value);
                this.ReportPropertyChanging("TABREF_DT_CREATION");
                _TABREF_DT_CREATION = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TABREF_DT_CREATION");
                this.OnTABREF_DT_CREATIONChanged();
            }
        }
        private global::System.DateTime _TABREF_DT_CREATION;
        partial void OnTABREF_DT_CREATIONChanging(global::System.DateTime value);
        partial void OnTABREF_DT_CREATIONChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TABREF_SAISIE_TYPE
        {
            get
            {
                return _TABREF_SAISIE_TYPE;
            }
            set
            {
                this.OnTABREF_SAISIE_TYPEChanging(value);
                this.ReportPropertyChanging("TABREF_SAISIE_TYPE");
                _TABREF_SAISIE_TYPE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("TABREF_SAISIE_TYPE");
                this.OnTABREF_SAISIE_TYPEChanged();
            }
        }
        private global::System.String _TABREF_SAISIE_TYPE;
        partial void OnTABREF_SAISIE_TYPEChanging(global::System.String value);
        partial void OnTABREF_SAISIE_TYPEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> BL_MAJ
        {
            get
            {
                return _BL_MAJ;
            }
            set
            {
                this.OnBL_MAJChanging(value);
                this.ReportPropertyChanging("BL_MAJ");
                _BL_MAJ = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("BL_MAJ");
                this.OnBL_MAJChanged();
            }
        }
        private global::System.Nullable<global::System.Int16> _BL_MAJ;
        partial void OnBL_MAJChanging(global::System.Nullable<global::System.Int16> value);
        partial void OnBL_MAJChanged();

        #endregion

    
        #region Propriétés de navigation
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_NIVEAU_REF_TABLEAU_REF", "niveau_ref")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::QuadaVan.Models.niveau_ref> niveau_refs
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::QuadaVan.Models.niveau_ref>("miteroModel.FK_NIVEAU_REF_TABLEAU_REF", "niveau_ref");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::QuadaVan.Models.niveau_ref>("miteroModel.FK_NIVEAU_REF_TABLEAU_REF", "niveau_ref", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_TABLEAU_REF", "tableau")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::QuadaVan.Models.tableau> tableaux
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::QuadaVan.Models.tableau>("miteroModel.FK_TABLEAU_TABLEAU_REF", "tableau");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::QuadaVan.Models.tableau>("miteroModel.FK_TABLEAU_TABLEAU_REF", "tableau", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="tirage")]
    [global::System.Serializable()]
    public partial class tirage : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Créer un nouvel objet tirage.
        /// </summary>
        public static global::QuadaVan.Models.tirage Createtirage(global::System.Int64 tIRAGE_ID, global::System.Int64 tAB_ID, global::System.Int32 tIRAGE_NUM_LIGNE, global::System.Int32 tIRAGE_NUM_COLONNE)
        {
            global::QuadaVan.Models.tirage tirage = new global::QuadaVan.Models.tirage();
            tirage.TIRAGE_ID = tIRAGE_ID;
            tirage.TAB_ID = tAB_ID;
            tirage.TIRAGE_NUM_LIGNE = tIRAGE_NUM_LIGNE;
            tirage.TIRAGE_NUM_COLONNE = tIRAGE_NUM_COLONNE;
            return tirage;
        }

        #endregion

        #region Propriétés primitives
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 TIRAGE_ID
        {
            get
            {
                return _TIRAGE_ID;
            }
            set
            {
                if (_TIRAGE_ID != value)
                {
                    this.OnTIRAGE_IDChanging(value);
                    this.ReportPropertyChanging("TIRAGE_ID");
                    _TIRAGE_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("TIRAGE_ID");
                    this.OnTIRAGE_IDChanged();
                }
            }
        }
        private global::System.Int64 _TIRAGE_ID;
        partial void OnTIRAGE_IDChanging(global::System.Int64 value);
        partial void OnTIRAGE_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                this.OnTAB_IDChanging(value);
                this.ReportPropertyChanging("TAB_ID");
                _TAB_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TAB_ID");
                this.OnTAB_IDChanged();
            }
        }
        private global::System.Int64 _TAB_ID;
        partial void OnTAB_IDChanging(global::System.Int64 value);
        partial void OnTAB_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 TIRAGE_NUM_LIGNE
        {
            get
            {
                return _TIRAGE_NUM_LIGNE;
            }
            set
            {
                this.OnTIRAGE_NUM_LIGNEChanging(value);
                this.ReportPropertyChanging("TIRAGE_NUM_LIGNE");
                _TIRAGE_NUM_LIGNE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TIRAGE_NUM_LIGNE");
                this.OnTIRAGE_NUM_LIGNEChanged();
            }
        }
        private global::System.Int32 _TIRAGE_NUM_LIGNE;
        partial void OnTIRAGE_NUM_LIGNEChanging(global::System.Int32 value);
        partial void OnTIRAGE_NUM_LIGNEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 TIRAGE_NUM_COLONNE
        {
            get
            {
                return _TIRAGE_NUM_COLONNE;
            }
            set
            {
                this.OnTIRAGE_NUM_COLONNEChanging(value);
                this.ReportPropertyChanging("TIRAGE_NUM_COLONNE");
                _TIRAGE_NUM_COLONNE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TIRAGE_NUM_COLONNE");
                this.OnTIRAGE_NUM_COLONNEChanged();
            }
        }
        private global::System.Int32 _TIRAGE_NUM_COLONNE;
        partial void OnTIRAGE_NUM_COLONNEChanging(global::System.Int32 value);
        partial void OnTIRAGE_NUM_COLONNEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> TIRAGE_VALEUR
        {
            get
            {
                return _TIRAGE_VALEUR;
            }
            set
            {
                this.OnTIRAGE_VALEURChanging(value);
                this.ReportPropertyChanging("TIRAGE_VALEUR");
                _TIRAGE_VALEUR = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TIRAGE_VALEUR");
                this.OnTIRAGE_VALEURChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _TIRAGE_VALEUR;
        partial void OnTIRAGE_VALEURChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnTIRAGE_VALEURChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int16> TIRAGE_BL_QUALIFIE
        {
            get
            {
                return _TIRAGE_BL_QUALIFIE;
            }
            set
            {
                this.OnTIRAGE_BL_QUALIFIEChanging(value);
                this.ReportPropertyChanging("TIRAGE_BL_QUALIFIE");
                _TIRAGE_BL_QUALIFIE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TIRAGE_BL_QUALIFIE");
                this.OnTIRAGE_BL_QUALIFIEChanged();
            }
        }
        private global::System.Nullable<global::System.Int16> _TIRAGE_BL_QUALIFIE;
        partial void OnTIRAGE_BL_QUALIFIEChanging(global::System.Nullable<global::System.Int16> value);
        partial void OnTIRAGE_BL_QUALIFIEChanged();

        #endregion

    }

    #endregion
}
