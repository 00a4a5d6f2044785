/*
 * Maps one row of the manche entity type onto an Entity Framework EntityObject: a key, the id of
 * its tableau_partie, two optional scores, a required rank and an optional flag, plus a single
 * navigation reference to tableau_partie. Every scalar setter follows the same order: partial
 * Changing hook, ReportPropertyChanging, SetValidValue write, ReportPropertyChanged, partial
 * Changed hook. The tableau_partie and tableau_partieReference properties both resolve the same
 * EntityReference through the RelationshipManager under FK_MANCHE_TABLEAU_PARTIE, so a change made
 * through one is seen through the other.
 */
namespace QuadaVan.Models
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable()]
    [DataContract(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="manche")]
    public partial class manche : EntityObject
    {
        /// <summary>
        /// Create a new manche object.
        /// </summary>
        /// <param name="MANCH_ID">Initial value of the MANCH_ID property.</param>
        /// <param name="TABPART_ID_TABLEAU">Initial value of the TABPART_ID_TABLEAU property.</param>
        /// <param name="MANCH_NB_RANG">Initial value of the MANCH_NB_RANG property.</param>
        public static manche Createmanche(global::System.Int64 mANCH_ID, global::System.Int64 tABPART_ID_TABLEAU, global::System.Int32 mANCH_NB_RANG)
        {
            // Sets the three columns declared non-nullable; Createmanche(10, 3, 1) gives MANCH_ID
            // 10, TABPART_ID_TABLEAU 3 and MANCH_NB_RANG 1, while both scores and isNegatif stay
            // null.
            manche manche = new manche();
            manche.MANCH_ID = mANCH_ID;
            manche.TABPART_ID_TABLEAU = tABPART_ID_TABLEAU;
            manche.MANCH_NB_RANG = mANCH_NB_RANG;
            return manche;
        }
        #region Primitive Properties
    
        /// <summary>
        /// Entity key; Entity Framework identifies tracked manche instances by it and rejects
        /// changing it once the entity is attached.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int64 MANCH_ID
        {
            get
            {
                return _MANCH_ID;
            }
            set
            {
                // The equality guard makes re-assigning the current key a no-op, so no
                // Changing/Changed notifications are raised for it.
                if (_MANCH_ID != value)
                {
                    OnMANCH_IDChanging(value);
                    // Called before the write so the change tracker can keep the original value
                    // for the update it later builds.
                    ReportPropertyChanging("MANCH_ID");
                    _MANCH_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MANCH_ID");
                    OnMANCH_IDChanged();
                }
            }
        }
        private global::System.Int64 _MANCH_ID;
        /// <summary>
        /// Partial hooks that other parts of this partial class may implement to react to or
        /// validate the new value; if none do, the calls vanish from the setter.
        /// </summary>
        partial void OnMANCH_IDChanging(global::System.Int64 value);
        partial void OnMANCH_IDChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int64 TABPART_ID_TABLEAU
        {
            get
            {
                return _TABPART_ID_TABLEAU;
            }
            set
            {
                // No equality guard on non-key setters: the same value assigned twice still fires
                // both hooks and both notifications.
                OnTABPART_ID_TABLEAUChanging(value);
                ReportPropertyChanging("TABPART_ID_TABLEAU");
                _TABPART_ID_TABLEAU = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_ID_TABLEAU");
                OnTABPART_ID_TABLEAUChanged();
            }
        }
        private global::System.Int64 _TABPART_ID_TABLEAU;
        partial void OnTABPART_ID_TABLEAUChanging(global::System.Int64 value);
        partial void OnTABPART_ID_TABLEAUChanged();
    
        /// <summary>
        /// Nullable score: null means no value has been recorded, which is distinct from a score of
        /// 0.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int32> MANCH_NB_SCORE1
        {
            get
            {
                return _MANCH_NB_SCORE1;
            }
            set
            {
                OnMANCH_NB_SCORE1Changing(value);
                ReportPropertyChanging("MANCH_NB_SCORE1");
                _MANCH_NB_SCORE1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MANCH_NB_SCORE1");
                OnMANCH_NB_SCORE1Changed();
            }
        }
        private Nullable<global::System.Int32> _MANCH_NB_SCORE1;
        partial void OnMANCH_NB_SCORE1Changing(Nullable<global::System.Int32> value);
        partial void OnMANCH_NB_SCORE1Changed();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int32> MANCH_NB_SCORE2
        {
            get
            {
                return _MANCH_NB_SCORE2;
            }
            set
            {
                OnMANCH_NB_SCORE2Changing(value);
                ReportPropertyChanging("MANCH_NB_SCORE2");
                _MANCH_NB_SCORE2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MANCH_NB_SCORE2");
                OnMANCH_NB_SCORE2Changed();
            }
        }
        private Nullable<global::System.Int32> _MANCH_NB_SCORE2;
        partial void OnMANCH_NB_SCORE2Changing(Nullable<global::System.Int32> value);
        partial void OnMANCH_NB_SCORE2Changed();
    
        /// <summary>
        /// Declared non-nullable, so a manche built without Createmanche keeps 0 here until
        /// assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 MANCH_NB_RANG
        {
            get
            {
                return _MANCH_NB_RANG;
            }
            set
            {
                OnMANCH_NB_RANGChanging(value);
                ReportPropertyChanging("MANCH_NB_RANG");
                _MANCH_NB_RANG = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MANCH_NB_RANG");
                OnMANCH_NB_RANGChanged();
            }
        }
        private global::System.Int32 _MANCH_NB_RANG;
        partial void OnMANCH_NB_RANGChanging(global::System.Int32 value);
        partial void OnMANCH_NB_RANGChanged();
    
        /// <summary>
        /// Nullable bool with three states: null, true and false; code reading it must handle null
        /// separately rather than treat it as false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Boolean> isNegatif
        {
            get
            {
                return _isNegatif;
            }
            set
            {
                OnisNegatifChanging(value);
                ReportPropertyChanging("isNegatif");
                _isNegatif = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("isNegatif");
                OnisNegatifChanged();
            }
        }
        private Nullable<global::System.Boolean> _isNegatif;
        partial void OnisNegatifChanging(Nullable<global::System.Boolean> value);
        partial void OnisNegatifChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// The tableau_partie this manche belongs to through FK_MANCHE_TABLEAU_PARTIE; it is
        /// excluded from XML and SOAP serialization but included in data-contract serialization.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMember()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_MANCHE_TABLEAU_PARTIE", "tableau_partie")]
        public tableau_partie tableau_partie
        {
            get
            {
                // Yields null when no related tableau_partie is attached to the context or the
                // reference has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_partie>("miteroModel.FK_MANCHE_TABLEAU_PARTIE", "tableau_partie").Value;
            }
            // Setting Value relates this manche to the given tableau_partie; assigning null
            // removes the relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_partie>("miteroModel.FK_MANCHE_TABLEAU_PARTIE", "tableau_partie").Value = value;
            }
        }

        /// <summary>
        /// The EntityReference itself, used for Load, IsLoaded or setting EntityKey without
        /// fetching the related object; hidden from designer property grids.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<tableau_partie> tableau_partieReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_partie>("miteroModel.FK_MANCHE_TABLEAU_PARTIE", "tableau_partie");
            }
            set
            {
                // A null EntityReference is ignored; only a non-null one is passed to
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau_partie>("miteroModel.FK_MANCHE_TABLEAU_PARTIE", "tableau_partie", value);
                }
            }
        }

        #endregion

    }
}
