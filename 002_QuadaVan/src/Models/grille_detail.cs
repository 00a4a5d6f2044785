/*
 * Maps a grille_detail entity of miteroModel onto an Entity Framework EntityObject: a key, three
 * counts, an optional BL_MAJ value, and a single-valued link to one grille_rencontre. That
 * grille_rencontre's grille_details collection is the other end of the same relationship. Scalar
 * setters follow the hook, tracker, SetValidValue, tracker, hook sequence, and only the key setter
 * skips it when nothing changes. Creategrille_detail returns an unattached instance with every
 * non-nullable scalar set.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    [Serializable]
	[DataContract(IsReference = true)]
    [System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="grille_detail")]
    public partial class grille_detail : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitives properties
    
        /// <summary>
        /// Entity key, guarded by an equality check: assigning 12 to an instance that already holds
        /// 12 raises nothing. Because the default is 0, Creategrille_detail(0, ...) leaves the key
        /// silent too.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public long DGRIL_ID_DETAIL
        {
            get
            {
                return _DGRIL_ID_DETAIL;
            }
            set
            {
                if (_DGRIL_ID_DETAIL != value)
                {
                    OnDGRIL_ID_DETAILChanging(value);
                    ReportPropertyChanging("DGRIL_ID_DETAIL");
                    _DGRIL_ID_DETAIL = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DGRIL_ID_DETAIL");
                    OnDGRIL_ID_DETAILChanged();
                }
            }
        }
        private long _DGRIL_ID_DETAIL;
        partial void OnDGRIL_ID_DETAILChanging(long value);
        partial void OnDGRIL_ID_DETAILChanged();
    
        /// <summary>
        /// Same name and type as the key of grille_rencontre. Like the other non-key setters it has
        /// no equality guard, so reassigning the current number still notifies.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public long GRIL_ID_RENC
        {
            get
            {
                return _GRIL_ID_RENC;
            }
            set
            {
                OnGRIL_ID_RENCChanging(value);
                ReportPropertyChanging("GRIL_ID_RENC");
                _GRIL_ID_RENC = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GRIL_ID_RENC");
                OnGRIL_ID_RENCChanged();
            }
        }
        private long _GRIL_ID_RENC;
        partial void OnGRIL_ID_RENCChanging(long value);
        partial void OnGRIL_ID_RENCChanged();
    
        /// <summary>
        /// For an int, SetValidValue returns the value unchanged and enforces no range, so 0 or a
        /// negative count is stored as given. DGRIL_NB_EQUIPE1 and DGRIL_NB_EQUIPE2 behave the
        /// same.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int DGRIL_NB_JOURNEE
        {
            get
            {
                return _DGRIL_NB_JOURNEE;
            }
            set
            {
                OnDGRIL_NB_JOURNEEChanging(value);
                ReportPropertyChanging("DGRIL_NB_JOURNEE");
                _DGRIL_NB_JOURNEE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DGRIL_NB_JOURNEE");
                OnDGRIL_NB_JOURNEEChanged();
            }
        }
        private int _DGRIL_NB_JOURNEE;
        partial void OnDGRIL_NB_JOURNEEChanging(int value);
        partial void OnDGRIL_NB_JOURNEEChanged();
    
        /// <summary>
        /// These accessors do not compare DGRIL_NB_EQUIPE1 with DGRIL_NB_EQUIPE2 or with
        /// grille_rencontre.GRIL_NB_EQUIPE; each count is stored independently.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int DGRIL_NB_EQUIPE1
        {
            get
            {
                return _DGRIL_NB_EQUIPE1;
            }
            set
            {
                OnDGRIL_NB_EQUIPE1Changing(value);
                ReportPropertyChanging("DGRIL_NB_EQUIPE1");
                _DGRIL_NB_EQUIPE1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DGRIL_NB_EQUIPE1");
                OnDGRIL_NB_EQUIPE1Changed();
            }
        }
        private int _DGRIL_NB_EQUIPE1;
        partial void OnDGRIL_NB_EQUIPE1Changing(int value);
        partial void OnDGRIL_NB_EQUIPE1Changed();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int DGRIL_NB_EQUIPE2
        {
            get
            {
                return _DGRIL_NB_EQUIPE2;
            }
            set
            {
                OnDGRIL_NB_EQUIPE2Changing(value);
                ReportPropertyChanging("DGRIL_NB_EQUIPE2");
                _DGRIL_NB_EQUIPE2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DGRIL_NB_EQUIPE2");
                OnDGRIL_NB_EQUIPE2Changed();
            }
        }
        private int _DGRIL_NB_EQUIPE2;
        partial void OnDGRIL_NB_EQUIPE2Changing(int value);
        partial void OnDGRIL_NB_EQUIPE2Changed();
    
        /// <summary>
        /// Optional short, left null by Creategrille_detail; the Nullable&lt;short&gt; overload of
        /// SetValidValue stores null without an exception.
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
        /// Relationship and role names must match those in the RelationshipManager calls and in
        /// miteroModel. A mismatch surfaces only at run time.
        /// </summary>
        [DataMember]
    	[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_GRILLE_DETAIL_GRILLE_RENCONTRE", "grille_rencontre")]
        [XmlIgnore]
        [SoapIgnore]
        public grille_rencontre grille_rencontre
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_GRILLE_DETAIL_GRILLE_RENCONTRE", "grille_rencontre").Value;
            }
            // Writing Value replaces any earlier grille_rencontre, since this end holds one
            // entity, and assigning null removes the link rather than being ignored.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_GRILLE_DETAIL_GRILLE_RENCONTRE", "grille_rencontre").Value = value;
            }
        }

        
        /// <summary>
        /// Exposes the same EntityReference whose Value the grille_rencontre property reads, for
        /// Load or EntityKey work. Browsable(false) hides it from property grids, and a null
        /// assignment is ignored.
        /// </summary>
        [DataMember]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<grille_rencontre> grille_rencontreReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_GRILLE_DETAIL_GRILLE_RENCONTRE", "grille_rencontre");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<grille_rencontre>("miteroModel.FK_GRILLE_DETAIL_GRILLE_RENCONTRE", "grille_rencontre", value);
                }
            }
        }
    
        #endregion

        #region Factory Method
    
        /// <summary>
        /// Sets the five non-nullable scalars through their setters, key first. Example:
        /// Creategrille_detail(3, 9, 1, 2, 2) notifies once per property. BL_MAJ stays null and no
        /// grille_rencontre is linked, because the reference is not touched here.
        /// </summary>
        public static grille_detail Creategrille_detail(long dGRIL_ID_DETAIL, long gRIL_ID_RENC, int dGRIL_NB_JOURNEE, int dGRIL_NB_EQUIPE1, int dGRIL_NB_EQUIPE2)
        {
            grille_detail grille_detail = new grille_detail();
            grille_detail.DGRIL_ID_DETAIL = dGRIL_ID_DETAIL;
            grille_detail.GRIL_ID_RENC = gRIL_ID_RENC;
            grille_detail.DGRIL_NB_JOURNEE = dGRIL_NB_JOURNEE;
            grille_detail.DGRIL_NB_EQUIPE1 = dGRIL_NB_EQUIPE1;
            grille_detail.DGRIL_NB_EQUIPE2 = dGRIL_NB_EQUIPE2;
            return grille_detail;
        }

        #endregion
    }
}
