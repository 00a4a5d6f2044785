/*
 * Maps a grille_rencontre entity of miteroModel onto an Entity Framework EntityObject with scalar
 * columns and four relationships: the grille_detail rows that point back to it, one organisme, and
 * collections of poule and tour. Scalar setters follow the hook, tracker, SetValidValue, tracker,
 * hook sequence. Only the key setter compares values first and skips everything when they match.
 * Navigation properties store nothing themselves and resolve each relationship by name through the
 * RelationshipManager on every access. Creategrille_rencontre returns an unattached instance with
 * the six non-nullable scalars set.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    [Serializable]
	[DataContract(IsReference = true)]
    [System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="grille_rencontre")]
    public partial class grille_rencontre : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitives properties
    
        /// <summary>
        /// Entity key, whose name and type grille_detail also uses for its GRIL_ID_RENC. Guarded so
        /// an unchanged value fires no hook or notification; with the default 0,
        /// Creategrille_rencontre(0, ...) skips the key setter's work entirely.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public long GRIL_ID_RENC
        {
            get
            {
                return _GRIL_ID_RENC;
            }
            set
            {
                if (_GRIL_ID_RENC != value)
                {
                    // OnGRIL_ID_RENCChanging runs before the tracker is told and still sees the
                    // old field; OnGRIL_ID_RENCChanged runs after the new value is stored.
                    OnGRIL_ID_RENCChanging(value);
                    ReportPropertyChanging("GRIL_ID_RENC");
                    _GRIL_ID_RENC = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GRIL_ID_RENC");
                    OnGRIL_ID_RENCChanged();
                }
            }
        }
        private long _GRIL_ID_RENC;
        partial void OnGRIL_ID_RENCChanging(long value);
        partial void OnGRIL_ID_RENCChanged();
    
        /// <summary>
        /// No equality guard: each assignment, even of the current value, runs both hooks and both
        /// tracker reports.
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
        /// Not nullable: SetValidValue(value, false) throws on null after ReportPropertyChanging
        /// has run, so ReportPropertyChanged and the Changed hook are skipped. GRIL_LB_RENC and
        /// GRIL_FG use the same rule.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string GRIL_CD_RENC
        {
            get
            {
                return _GRIL_CD_RENC;
            }
            set
            {
                OnGRIL_CD_RENCChanging(value);
                ReportPropertyChanging("GRIL_CD_RENC");
                _GRIL_CD_RENC = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("GRIL_CD_RENC");
                OnGRIL_CD_RENCChanged();
            }
        }
        private string _GRIL_CD_RENC;
        partial void OnGRIL_CD_RENCChanging(string value);
        partial void OnGRIL_CD_RENCChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string GRIL_LB_RENC
        {
            get
            {
                return _GRIL_LB_RENC;
            }
            set
            {
                OnGRIL_LB_RENCChanging(value);
                ReportPropertyChanging("GRIL_LB_RENC");
                _GRIL_LB_RENC = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("GRIL_LB_RENC");
                OnGRIL_LB_RENCChanged();
            }
        }
        private string _GRIL_LB_RENC;
        partial void OnGRIL_LB_RENCChanging(string value);
        partial void OnGRIL_LB_RENCChanged();
    
        /// <summary>
        /// An int stored as given: SetValidValue does no range check, so 0 or a negative value is
        /// accepted.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int GRIL_NB_EQUIPE
        {
            get
            {
                return _GRIL_NB_EQUIPE;
            }
            set
            {
                OnGRIL_NB_EQUIPEChanging(value);
                ReportPropertyChanging("GRIL_NB_EQUIPE");
                _GRIL_NB_EQUIPE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GRIL_NB_EQUIPE");
                OnGRIL_NB_EQUIPEChanged();
            }
        }
        private int _GRIL_NB_EQUIPE;
        partial void OnGRIL_NB_EQUIPEChanging(int value);
        partial void OnGRIL_NB_EQUIPEChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string GRIL_FG
        {
            get
            {
                return _GRIL_FG;
            }
            set
            {
                OnGRIL_FGChanging(value);
                ReportPropertyChanging("GRIL_FG");
                _GRIL_FG = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("GRIL_FG");
                OnGRIL_FGChanged();
            }
        }
        private string _GRIL_FG;
        partial void OnGRIL_FGChanging(string value);
        partial void OnGRIL_FGChanged();
    
        /// <summary>
        /// The only string here passed with true, so null is stored without an exception.
        /// Creategrille_rencontre leaves it null, unlike epreuve, whose EPRV_LB_USER_MODIF must be
        /// supplied.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string GRIL_LB_USER_MODIF
        {
            get
            {
                return _GRIL_LB_USER_MODIF;
            }
            set
            {
                OnGRIL_LB_USER_MODIFChanging(value);
                ReportPropertyChanging("GRIL_LB_USER_MODIF");
                _GRIL_LB_USER_MODIF = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("GRIL_LB_USER_MODIF");
                OnGRIL_LB_USER_MODIFChanged();
            }
        }
        private string _GRIL_LB_USER_MODIF;
        partial void OnGRIL_LB_USER_MODIFChanging(string value);
        partial void OnGRIL_LB_USER_MODIFChanged();
    
        /// <summary>
        /// Optional short, declared the same way as BL_MAJ on grille_detail; null passes through
        /// SetValidValue, and the factory leaves it null.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<short> BL_MAJ
        {
            get
            {
                return _BL_MAJ;
            }
            set
            {
                OnBL_MAJChanging(value);
                ReportPropertyChanging("BL_MAJ");
                _BL_MAJ = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BL_MAJ");
                OnBL_MAJChanged();
            }
        }
        private Nullable<short> _BL_MAJ;
        partial void OnBL_MAJChanging(Nullable<short> value);
        partial void OnBL_MAJChanged();
    
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// Collection end of FK_GRILLE_DETAIL_GRILLE_RENCONTRE, the relationship that grille_detail
        /// reaches through grille_rencontre and grille_rencontreReference. The relationship and
        /// role strings must match those used in that class. The getter asks the
        /// RelationshipManager on each read, and the setter ignores null.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_GRILLE_DETAIL_GRILLE_RENCONTRE", "grille_detail")]
        [XmlIgnore]
        [SoapIgnore]
        public global::System.Data.Objects.DataClasses.EntityCollection<grille_detail> grille_details
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<grille_detail>("miteroModel.FK_GRILLE_DETAIL_GRILLE_RENCONTRE", "grille_detail");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<grille_detail>("miteroModel.FK_GRILLE_DETAIL_GRILLE_RENCONTRE", "grille_detail", value);
                }
            }
        }
    
        /// <summary>
        /// Single-valued end of FK_GRILLE_RENCONTRE_ORGANISME. This relationship is distinct from
        /// epreuve's FK_EPREUVE_ORGANISME even though both use the role name organisme. The getter
        /// returns the reference's Value, which is null while none is related or loaded; assigning
        /// null removes the link.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_GRILLE_RENCONTRE_ORGANISME", "organisme")]
        [XmlIgnore]
        [SoapIgnore]
        public organisme organisme
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_GRILLE_RENCONTRE_ORGANISME", "organisme").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_GRILLE_RENCONTRE_ORGANISME", "organisme").Value = value;
            }
        }
        
        /// <summary>
        /// The EntityReference behind organisme, for Load or EntityKey access. Browsable(false)
        /// hides it from property grids, and assigning null is ignored rather than clearing the
        /// link.
        /// </summary>
        [DataMember]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<organisme> organismeReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_GRILLE_RENCONTRE_ORGANISME", "organisme");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<organisme>("miteroModel.FK_GRILLE_RENCONTRE_ORGANISME", "organisme", value);
                }
            }
        }
    
        /// <summary>
        /// Same rules as grille_details: the names must match miteroModel, and a null assignment is
        /// ignored.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POULE_GRILLE_RENCONTRE", "poule")]
        [XmlIgnore]
        [SoapIgnore]
        public global::System.Data.Objects.DataClasses.EntityCollection<poule> poules
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<poule>("miteroModel.FK_POULE_GRILLE_RENCONTRE", "poule");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<poule>("miteroModel.FK_POULE_GRILLE_RENCONTRE", "poule", value);
                }
            }
        }
    
        /// <summary>
        /// Same access pattern as poules, keyed by FK_TOUR_GRILLE_RENCONTRE and the role tour.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TOUR_GRILLE_RENCONTRE", "tour")]
        [XmlIgnore]
        [SoapIgnore]
        public global::System.Data.Objects.DataClasses.EntityCollection<tour> tours
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tour>("miteroModel.FK_TOUR_GRILLE_RENCONTRE", "tour");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tour>("miteroModel.FK_TOUR_GRILLE_RENCONTRE", "tour", value);
                }
            }
        }
    
        #endregion
    
    
        #region Factory Method
    
        /// <summary>
        /// Sets the six non-nullable scalars through their setters in key-first order. Example:
        /// Creategrille_rencontre(6, 2, "C", "L", 4, "F") notifies once per property and returns an
        /// instance with GRIL_LB_USER_MODIF and BL_MAJ null and every collection empty. A null
        /// code, label or GRIL_FG throws at that setter, and nothing is returned.
        /// </summary>
        public static grille_rencontre Creategrille_rencontre(long gRIL_ID_RENC, long oRGA_ID, string gRIL_CD_RENC, string gRIL_LB_RENC, int gRIL_NB_EQUIPE, string gRIL_FG)
        {
            grille_rencontre grille_rencontre = new grille_rencontre();
            grille_rencontre.GRIL_ID_RENC = gRIL_ID_RENC;
            grille_rencontre.ORGA_ID = oRGA_ID;
            grille_rencontre.GRIL_CD_RENC = gRIL_CD_RENC;
            grille_rencontre.GRIL_LB_RENC = gRIL_LB_RENC;
            grille_rencontre.GRIL_NB_EQUIPE = gRIL_NB_EQUIPE;
            grille_rencontre.GRIL_FG = gRIL_FG;
            return grille_rencontre;
        }

        #endregion
    }
}
