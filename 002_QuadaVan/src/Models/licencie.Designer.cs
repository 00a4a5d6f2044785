namespace QuadaVan.Models {
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;


    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="licencie")]
    public class licencie : EntityObject {

        private long _LIC_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public long LIC_ID {
            get {
                return _LIC_ID;
            }
            set {
                if (_LIC_ID != value) {
                    this.ReportPropertyChanging("LIC_ID");
                    _LIC_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("LIC_ID");
                }
            }
        }

        private Nullable<long> _CAT_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> CAT_ID {
            get {
                return _CAT_ID;
            }
            set {
                this.ReportPropertyChanging("CAT_ID");
                _CAT_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CAT_ID");
            }
        }

        private Nullable<long> _CLUB_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> CLUB_ID {
            get {
                return _CLUB_ID;
            }
            set {
                this.ReportPropertyChanging("CLUB_ID");
                _CLUB_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLUB_ID");
            }
        }

        private Nullable<long> _CLU_CLUB_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> CLU_CLUB_ID {
            get {
                return _CLU_CLUB_ID;
            }
            set {
                this.ReportPropertyChanging("CLU_CLUB_ID");
                _CLU_CLUB_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLU_CLUB_ID");
            }
        }

        private Nullable<long> _TCLST_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> TCLST_ID {
            get {
                return _TCLST_ID;
            }
            set {
                this.ReportPropertyChanging("TCLST_ID");
                _TCLST_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TCLST_ID");
            }
        }

        private string _PERS_LB_NOM;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string PERS_LB_NOM {
            get {
                return _PERS_LB_NOM;
            }
            set {
                this.ReportPropertyChanging("PERS_LB_NOM");
                _PERS_LB_NOM = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PERS_LB_NOM");
            }
        }

        private string _PERS_LB_PRENOM;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string PERS_LB_PRENOM {
            get {
                return _PERS_LB_PRENOM;
            }
            set {
                this.ReportPropertyChanging("PERS_LB_PRENOM");
                _PERS_LB_PRENOM = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PERS_LB_PRENOM");
            }
        }

        private string _PERS_FG_SEXE;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string PERS_FG_SEXE {
            get {
                return _PERS_FG_SEXE;
            }
            set {
                this.ReportPropertyChanging("PERS_FG_SEXE");
                _PERS_FG_SEXE = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PERS_FG_SEXE");
            }
        }

        private Nullable<System.DateTime> _PERS_DT_NAISSANCE;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<System.DateTime> PERS_DT_NAISSANCE {
            get {
                return _PERS_DT_NAISSANCE;
            }
            set {
                this.ReportPropertyChanging("PERS_DT_NAISSANCE");
                _PERS_DT_NAISSANCE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PERS_DT_NAISSANCE");
            }
        }

        private string _LIC_NB_LICENCE;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_NB_LICENCE {
            get {
                return _LIC_NB_LICENCE;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_LICENCE");
                _LIC_NB_LICENCE = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_NB_LICENCE");
            }
        }

        private string _LIC_FG_NATIONALITE;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_FG_NATIONALITE {
            get {
                return _LIC_FG_NATIONALITE;
            }
            set {
                this.ReportPropertyChanging("LIC_FG_NATIONALITE");
                _LIC_FG_NATIONALITE = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_FG_NATIONALITE");
            }
        }

        private string _LIC_FG;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_FG {
            get {
                return _LIC_FG;
            }
            set {
                this.ReportPropertyChanging("LIC_FG");
                _LIC_FG = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_FG");
            }
        }

        private string _LIC_FG_MODULE;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_FG_MODULE {
            get {
                return _LIC_FG_MODULE;
            }
            set {
                this.ReportPropertyChanging("LIC_FG_MODULE");
                _LIC_FG_MODULE = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_FG_MODULE");
            }
        }

        private string _LIC_FG_CERTIFICAT;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_FG_CERTIFICAT {
            get {
                return _LIC_FG_CERTIFICAT;
            }
            set {
                this.ReportPropertyChanging("LIC_FG_CERTIFICAT");
                _LIC_FG_CERTIFICAT = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_FG_CERTIFICAT");
            }
        }

        private Nullable<System.DateTime> _LIC_DT_CERTIFICAT;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<System.DateTime> LIC_DT_CERTIFICAT {
            get {
                return _LIC_DT_CERTIFICAT;
            }
            set {
                this.ReportPropertyChanging("LIC_DT_CERTIFICAT");
                _LIC_DT_CERTIFICAT = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_DT_CERTIFICAT");
            }
        }

        private Nullable<System.DateTime> _LIC_DT_VALIDATION;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<System.DateTime> LIC_DT_VALIDATION {
            get {
                return _LIC_DT_VALIDATION;
            }
            set {
                this.ReportPropertyChanging("LIC_DT_VALIDATION");
                _LIC_DT_VALIDATION = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_DT_VALIDATION");
            }
        }

        private Nullable<int> _LIC_NB_PLACE;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> LIC_NB_PLACE {
            get {
                return _LIC_NB_PLACE;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_PLACE");
                _LIC_NB_PLACE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_NB_PLACE");
            }
        }

        private Nullable<decimal> _LIC_NB_POINT;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<decimal> LIC_NB_POINT {
            get {
                return _LIC_NB_POINT;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_POINT");
                _LIC_NB_POINT = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_NB_POINT");
            }
        }

        private string _LIC_FG_ECHELON;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_FG_ECHELON {
            get {
                return _LIC_FG_ECHELON;
            }
            set {
                this.ReportPropertyChanging("LIC_FG_ECHELON");
                _LIC_FG_ECHELON = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_FG_ECHELON");
            }
        }

        private string _LIC_NB_POINT_CF_PREC;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_NB_POINT_CF_PREC {
            get {
                return _LIC_NB_POINT_CF_PREC;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_POINT_CF_PREC");
                _LIC_NB_POINT_CF_PREC = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_NB_POINT_CF_PREC");
            }
        }

        private string _LIC_NB_POINT_TOTAL_CF;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_NB_POINT_TOTAL_CF {
            get {
                return _LIC_NB_POINT_TOTAL_CF;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_POINT_TOTAL_CF");
                _LIC_NB_POINT_TOTAL_CF = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_NB_POINT_TOTAL_CF");
            }
        }

        private string _LIC_NB_TRI_POINT_CF;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_NB_TRI_POINT_CF {
            get {
                return _LIC_NB_TRI_POINT_CF;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_TRI_POINT_CF");
                _LIC_NB_TRI_POINT_CF = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_NB_TRI_POINT_CF");
            }
        }

        private Nullable<short> _LIC_BL_LOCAL;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<short> LIC_BL_LOCAL {
            get {
                return _LIC_BL_LOCAL;
            }
            set {
                this.ReportPropertyChanging("LIC_BL_LOCAL");
                _LIC_BL_LOCAL = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_BL_LOCAL");
            }
        }

        private Nullable<short> _LIC_BL_DOUBLE;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<short> LIC_BL_DOUBLE {
            get {
                return _LIC_BL_DOUBLE;
            }
            set {
                this.ReportPropertyChanging("LIC_BL_DOUBLE");
                _LIC_BL_DOUBLE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_BL_DOUBLE");
            }
        }

        private Nullable<decimal> _LIC_NB_TOTAL_POINT_DOUBLE;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<decimal> LIC_NB_TOTAL_POINT_DOUBLE {
            get {
                return _LIC_NB_TOTAL_POINT_DOUBLE;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_TOTAL_POINT_DOUBLE");
                _LIC_NB_TOTAL_POINT_DOUBLE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_NB_TOTAL_POINT_DOUBLE");
            }
        }

        private string _LIC_NB_POINT_TOUR_PREC_CF;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string LIC_NB_POINT_TOUR_PREC_CF {
            get {
                return _LIC_NB_POINT_TOUR_PREC_CF;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_POINT_TOUR_PREC_CF");
                _LIC_NB_POINT_TOUR_PREC_CF = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("LIC_NB_POINT_TOUR_PREC_CF");
            }
        }

        private Nullable<long> _EPRV_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> EPRV_ID {
            get {
                return _EPRV_ID;
            }
            set {
                this.ReportPropertyChanging("EPRV_ID");
                _EPRV_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EPRV_ID");
            }
        }

        private Nullable<long> _DOUBLE_CLUB_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> DOUBLE_CLUB_ID {
            get {
                return _DOUBLE_CLUB_ID;
            }
            set {
                this.ReportPropertyChanging("DOUBLE_CLUB_ID");
                _DOUBLE_CLUB_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DOUBLE_CLUB_ID");
            }
        }

        private Nullable<long> _DOUBLE_CLU_CLUB_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> DOUBLE_CLU_CLUB_ID {
            get {
                return _DOUBLE_CLU_CLUB_ID;
            }
            set {
                this.ReportPropertyChanging("DOUBLE_CLU_CLUB_ID");
                _DOUBLE_CLU_CLUB_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DOUBLE_CLU_CLUB_ID");
            }
        }

        private Nullable<long> _CAT_SPORT_ID;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> CAT_SPORT_ID {
            get {
                return _CAT_SPORT_ID;
            }
            set {
                this.ReportPropertyChanging("CAT_SPORT_ID");
                _CAT_SPORT_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CAT_SPORT_ID");
            }
        }

        private Nullable<decimal> _LIC_NB_POINT_MENSUEL;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<decimal> LIC_NB_POINT_MENSUEL {
            get {
                return _LIC_NB_POINT_MENSUEL;
            }
            set {
                this.ReportPropertyChanging("LIC_NB_POINT_MENSUEL");
                _LIC_NB_POINT_MENSUEL = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_NB_POINT_MENSUEL");
            }
        }

        private Nullable<System.DateTime> _LIC_DT_SANCTION_TOURNOI;

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<System.DateTime> LIC_DT_SANCTION_TOURNOI {
            get {
                return _LIC_DT_SANCTION_TOURNOI;
            }
            set {
                this.ReportPropertyChanging("LIC_DT_SANCTION_TOURNOI");
                _LIC_DT_SANCTION_TOURNOI = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_DT_SANCTION_TOURNOI");
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LICENCIE_CAT", "cat")]
        public cat cat {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat>("miteroModel.FK_LICENCIE_CAT", "cat").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat>("miteroModel.FK_LICENCIE_CAT", "cat").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<cat> catReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat>("miteroModel.FK_LICENCIE_CAT", "cat");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<cat>("miteroModel.FK_LICENCIE_CAT", "cat", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LICENCIE_CAT_SPORT", "cat_sport")]
        public cat_sport cat_sport {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_sport>("miteroModel.FK_LICENCIE_CAT_SPORT", "cat_sport").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_sport>("miteroModel.FK_LICENCIE_CAT_SPORT", "cat_sport").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<cat_sport> cat_sportReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_sport>("miteroModel.FK_LICENCIE_CAT_SPORT", "cat_sport");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<cat_sport>("miteroModel.FK_LICENCIE_CAT_SPORT", "cat_sport", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CLASSEMENT_LICENCIE", "classement")]
        public EntityCollection<classement> classements {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<classement>("miteroModel.FK_CLASSEMENT_LICENCIE", "classement");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<classement>("miteroModel.FK_CLASSEMENT_LICENCIE", "classement", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LICENCIE_CLUB", "club")]
        public club club {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<club>("miteroModel.FK_LICENCIE_CLUB", "club").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<club>("miteroModel.FK_LICENCIE_CLUB", "club").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<club> clubReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<club>("miteroModel.FK_LICENCIE_CLUB", "club");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<club>("miteroModel.FK_LICENCIE_CLUB", "club", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LICENCIE_CLUB_CLUBID", "club")]
        public club club_CORPO {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<club>("miteroModel.FK_LICENCIE_CLUB_CLUBID", "club").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<club>("miteroModel.FK_LICENCIE_CLUB_CLUBID", "club").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<club> club_CORPOReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<club>("miteroModel.FK_LICENCIE_CLUB_CLUBID", "club");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<club>("miteroModel.FK_LICENCIE_CLUB_CLUBID", "club", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_JOUEUR_LICENCIE", "joueur")]
        public EntityCollection<joueur> joueurs {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<joueur>("miteroModel.FK_JOUEUR_LICENCIE", "joueur");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<joueur>("miteroModel.FK_JOUEUR_LICENCIE", "joueur", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LICENCIE_TYPE_CLASSEMENT", "type_classement")]
        public type_classement type_classement {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<type_classement>("miteroModel.FK_LICENCIE_TYPE_CLASSEMENT", "type_classement").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<type_classement>("miteroModel.FK_LICENCIE_TYPE_CLASSEMENT", "type_classement").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<type_classement> type_classementReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<type_classement>("miteroModel.FK_LICENCIE_TYPE_CLASSEMENT", "type_classement");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<type_classement>("miteroModel.FK_LICENCIE_TYPE_CLASSEMENT", "type_classement", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_LICENCIE1", "partie")]
        public EntityCollection<partie> PARTIEs1 {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<partie>("miteroModel.FK_PARTIE_LICENCIE1", "partie");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<partie>("miteroModel.FK_PARTIE_LICENCIE1", "partie", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_LICENCIE2", "partie")]
        public EntityCollection<partie> PARTIEs2 {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<partie>("miteroModel.FK_PARTIE_LICENCIE2", "partie");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<partie>("miteroModel.FK_PARTIE_LICENCIE2", "partie", value);
                }
            }
        }

        public static licencie Createlicencie(long lIC_ID) {
            licencie licencie = new licencie();
            licencie.LIC_ID = lIC_ID;
            return licencie;
        }
    }
}
