using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    [EdmEntityType(NamespaceName="miteroModel", Name="division")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public class division : EntityObject
    {
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long DIV_ID
        {
            get
            {
                return _DIV_ID;
            }
            set
            {
                if (_DIV_ID != value)
                {
                    ReportPropertyChanging("DIV_ID");
                    _DIV_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DIV_ID");
                }
            }
        }
        private long _DIV_ID;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long ORGA_ID
        {
            get
            {
                return _ORGA_ID;
            }
            set
            {
                ReportPropertyChanging("ORGA_ID");
                _ORGA_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ORGA_ID");
            }
        }
        private long _ORGA_ID;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long EPRV_ID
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
        private long _EPRV_ID;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string DIV_CD
        {
            get
            {
                return _DIV_CD;
            }
            set
            {
                ReportPropertyChanging("DIV_CD");
                _DIV_CD = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DIV_CD");
            }
        }
        private string _DIV_CD;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string DIV_LB
        {
            get
            {
                return _DIV_LB;
            }
            set
            {
                ReportPropertyChanging("DIV_LB");
                _DIV_LB = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DIV_LB");
            }
        }
        private string _DIV_LB;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DIV_NB_POULE
        {
            get
            {
                return _DIV_NB_POULE;
            }
            set
            {
                ReportPropertyChanging("DIV_NB_POULE");
                _DIV_NB_POULE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_NB_POULE");
            }
        }
        private int _DIV_NB_POULE;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string DIV_FG_SEXE
        {
            get
            {
                return _DIV_FG_SEXE;
            }
            set
            {
                ReportPropertyChanging("DIV_FG_SEXE");
                if (value != null)
                {
                    _DIV_FG_SEXE = StructuralObject.SetValidValue(value, false);
                }
                ReportPropertyChanged("DIV_FG_SEXE");
            }
        }
        private string _DIV_FG_SEXE;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string DIV_FG_TYPE_LICENCE
        {
            get
            {
                return _DIV_FG_TYPE_LICENCE;
            }
            set
            {
                ReportPropertyChanging("DIV_FG_TYPE_LICENCE");
                if (value != null)
                {
                    _DIV_FG_TYPE_LICENCE = StructuralObject.SetValidValue(value, false);
                }
                ReportPropertyChanged("DIV_FG_TYPE_LICENCE");
            }
        }
        private string _DIV_FG_TYPE_LICENCE;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public short DIV_BL_CORPO
        {
            get
            {
                return _DIV_BL_CORPO;
            }
            set
            {
                ReportPropertyChanging("DIV_BL_CORPO");
                _DIV_BL_CORPO = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_BL_CORPO");
            }
        }
        private short _DIV_BL_CORPO;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<short> DIV_NB_TOUR
        {
            get
            {
                return _DIV_NB_TOUR;
            }
            set
            {
                ReportPropertyChanging("DIV_NB_TOUR");
                _DIV_NB_TOUR = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_NB_TOUR");
            }
        }
        private Nullable<short> _DIV_NB_TOUR;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string DIV_CD_LETTRE
        {
            get
            {
                return _DIV_CD_LETTRE;
            }
            set
            {
                ReportPropertyChanging("DIV_CD_LETTRE");
                _DIV_CD_LETTRE = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DIV_CD_LETTRE");
            }
        }
        private string _DIV_CD_LETTRE;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string DIV_CM
        {
            get
            {
                return _DIV_CM;
            }
            set
            {
                ReportPropertyChanging("DIV_CM");
                _DIV_CM = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DIV_CM");
            }
        }
        private string _DIV_CM;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string DIV_LB_USER_MODIF
        {
            get
            {
                return _DIV_LB_USER_MODIF;
            }
            set
            {
                ReportPropertyChanging("DIV_LB_USER_MODIF");
                _DIV_LB_USER_MODIF = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DIV_LB_USER_MODIF");
            }
        }
        private string _DIV_LB_USER_MODIF;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<long> BAR_ID
        {
            get
            {
                return _BAR_ID;
            }
            set
            {
                ReportPropertyChanging("BAR_ID");
                _BAR_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BAR_ID");
            }
        }
        private Nullable<long> _BAR_ID;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string GCAT_CD
        {
            get
            {
                return _GCAT_CD;
            }
            set
            {
                ReportPropertyChanging("GCAT_CD");
                _GCAT_CD = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("GCAT_CD");
            }
        }
        private string _GCAT_CD;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<long> DIV_DIV_ID
        {
            get
            {
                return _DIV_DIV_ID;
            }
            set
            {
                ReportPropertyChanging("DIV_DIV_ID");
                _DIV_DIV_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_DIV_ID");
            }
        }
        private Nullable<long> _DIV_DIV_ID;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<short> DIV_BL_DOUBLE
        {
            get
            {
                return _DIV_BL_DOUBLE;
            }
            set
            {
                ReportPropertyChanging("DIV_BL_DOUBLE");
                _DIV_BL_DOUBLE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_BL_DOUBLE");
            }
        }
        private Nullable<short> _DIV_BL_DOUBLE;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DIV_NB_POINT_MANCHE
        {
            get
            {
                return _DIV_NB_POINT_MANCHE;
            }
            set
            {
                ReportPropertyChanging("DIV_NB_POINT_MANCHE");
                _DIV_NB_POINT_MANCHE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_NB_POINT_MANCHE");
            }
        }
        private int _DIV_NB_POINT_MANCHE;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DIV_NB_MANCHE_POULE
        {
            get
            {
                return _DIV_NB_MANCHE_POULE;
            }
            set
            {
                ReportPropertyChanging("DIV_NB_MANCHE_POULE");
                _DIV_NB_MANCHE_POULE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_NB_MANCHE_POULE");
            }
        }
        private int _DIV_NB_MANCHE_POULE;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DIV_NB_MANCHE_TAB
        {
            get
            {
                return _DIV_NB_MANCHE_TAB;
            }
            set
            {
                ReportPropertyChanging("DIV_NB_MANCHE_TAB");
                _DIV_NB_MANCHE_TAB = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_NB_MANCHE_TAB");
            }
        }
        private int _DIV_NB_MANCHE_TAB;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DIV_NB_POINT_MIN
        {
            get
            {
                return _DIV_NB_POINT_MIN;
            }
            set
            {
                ReportPropertyChanging("DIV_NB_POINT_MIN");
                _DIV_NB_POINT_MIN = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_NB_POINT_MIN");
            }
        }
        private int _DIV_NB_POINT_MIN;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int DIV_NB_POINT_MAX
        {
            get
            {
                return _DIV_NB_POINT_MAX;
            }
            set
            {
                ReportPropertyChanging("DIV_NB_POINT_MAX");
                _DIV_NB_POINT_MAX = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_NB_POINT_MAX");
            }
        }
        private int _DIV_NB_POINT_MAX;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> DIV_DT_TOUR
        {
            get
            {
                return _DIV_DT_TOUR;
            }
            set
            {
                ReportPropertyChanging("DIV_DT_TOUR");
                _DIV_DT_TOUR = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_DT_TOUR");
            }
        }
        private Nullable<System.DateTime> _DIV_DT_TOUR;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string DIV_CODE_COULEUR
        {
            get
            {
                return _DIV_CODE_COULEUR;
            }
            set
            {
                ReportPropertyChanging("DIV_CODE_COULEUR");
                _DIV_CODE_COULEUR = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DIV_CODE_COULEUR");
            }
        }
        private string _DIV_CODE_COULEUR;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<short> DIV_BL_SAISIE_MANCHE
        {
            get
            {
                return _DIV_BL_SAISIE_MANCHE;
            }
            set
            {
                ReportPropertyChanging("DIV_BL_SAISIE_MANCHE");
                _DIV_BL_SAISIE_MANCHE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_BL_SAISIE_MANCHE");
            }
        }
        private Nullable<short> _DIV_BL_SAISIE_MANCHE;
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_DIVISION_BAREME", "bareme")]
        public bareme bareme
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<bareme>("miteroModel.FK_DIVISION_BAREME", "bareme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<bareme>("miteroModel.FK_DIVISION_BAREME", "bareme").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<bareme> baremeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<bareme>("miteroModel.FK_DIVISION_BAREME", "bareme");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<bareme>("miteroModel.FK_DIVISION_BAREME", "bareme", value);
                }
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_DIVISION_CAT_AGE_GROUP", "cat_age_group")]
        public cat_age_group cat_age_group
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_age_group>("miteroModel.FK_DIVISION_CAT_AGE_GROUP", "cat_age_group").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_age_group>("miteroModel.FK_DIVISION_CAT_AGE_GROUP", "cat_age_group").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<cat_age_group> cat_age_groupReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_age_group>("miteroModel.FK_DIVISION_CAT_AGE_GROUP", "cat_age_group");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<cat_age_group>("miteroModel.FK_DIVISION_CAT_AGE_GROUP", "cat_age_group", value);
                }
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CATEGORIE_EPREUVE_DIVISION", "categorie_epreuve")]
        public EntityCollection<categorie_epreuve> categorie_epreuves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<categorie_epreuve>("miteroModel.FK_CATEGORIE_EPREUVE_DIVISION", "categorie_epreuve");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<categorie_epreuve>("miteroModel.FK_CATEGORIE_EPREUVE_DIVISION", "categorie_epreuve", value);
                }
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_DIVISION_EPREUVE", "epreuve")]
        public epreuve epreuve
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_DIVISION_EPREUVE", "epreuve").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_DIVISION_EPREUVE", "epreuve").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<epreuve> epreuveReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<epreuve>("miteroModel.FK_DIVISION_EPREUVE", "epreuve");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<epreuve>("miteroModel.FK_DIVISION_EPREUVE", "epreuve", value);
                }
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_DIVISION_ORGANISME", "organisme")]
        public organisme organisme
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_DIVISION_ORGANISME", "organisme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_DIVISION_ORGANISME", "organisme").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<organisme> organismeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_DIVISION_ORGANISME", "organisme");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<organisme>("miteroModel.FK_DIVISION_ORGANISME", "organisme", value);
                }
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_POULE_DIVISION", "poule")]
        public EntityCollection<poule> poules
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<poule>("miteroModel.FK_POULE_DIVISION", "poule");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<poule>("miteroModel.FK_POULE_DIVISION", "poule", value);
                }
            }
        }
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_TOUR_DIVISION", "tour")]
        public EntityCollection<tour> tours
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tour>("miteroModel.FK_TOUR_DIVISION", "tour");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tour>("miteroModel.FK_TOUR_DIVISION", "tour", value);
                }
            }
        }
        public static division Createdivision(long dIV_ID, long oRGA_ID, long ePRV_ID, string dIV_CD, string dIV_LB, int dIV_NB_POULE, string dIV_FG_SEXE, string dIV_FG_TYPE_LICENCE, short dIV_BL_CORPO, string dIV_CD_LETTRE, string dIV_LB_USER_MODIF, int dIV_NB_POINT_MANCHE, int dIV_NB_MANCHE_POULE, int dIV_NB_MANCHE_TAB, int dIV_NB_POINT_MIN, int dIV_NB_POINT_MAX)
        {
            division division = new division();
            division.DIV_ID = dIV_ID;
            division.ORGA_ID = oRGA_ID;
            division.EPRV_ID = ePRV_ID;
            division.DIV_CD = dIV_CD;
            division.DIV_LB = dIV_LB;
            division.DIV_NB_POULE = dIV_NB_POULE;
            division.DIV_FG_SEXE = dIV_FG_SEXE;
            division.DIV_FG_TYPE_LICENCE = dIV_FG_TYPE_LICENCE;
            division.DIV_BL_CORPO = dIV_BL_CORPO;
            division.DIV_CD_LETTRE = dIV_CD_LETTRE;
            division.DIV_LB_USER_MODIF = dIV_LB_USER_MODIF;
            division.DIV_NB_POINT_MANCHE = dIV_NB_POINT_MANCHE;
            division.DIV_NB_MANCHE_POULE = dIV_NB_MANCHE_POULE;
            division.DIV_NB_MANCHE_TAB = dIV_NB_MANCHE_TAB;
            division.DIV_NB_POINT_MIN = dIV_NB_POINT_MIN;
            division.DIV_NB_POINT_MAX = dIV_NB_POINT_MAX;
            return division;
        }
    }
}

#pragma warning restore 1591
