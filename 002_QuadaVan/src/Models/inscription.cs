/*
 * Defines the inscription entity of the miteroModel Entity Framework model. It is an EntityObject
 * whose scalar properties hold column values and whose navigation properties reach joueur, poule,
 * tableau, two separate tour associations and two tableau_partie collections. Every scalar setter
 * runs the same sequence: partial Changing hook, ReportPropertyChanging, write through
 * StructuralObject.SetValidValue, ReportPropertyChanged, partial Changed hook. That sequence is
 * how an attached ObjectContext learns of each edit. Navigation properties keep no fields and read
 * and write through the RelationshipManager by association name and role.
 */
namespace QuadaVan.Models
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>Inscription d'un joueur à un tour</summary>
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="inscription")]
    public partial class inscription : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new inscription object.
        /// </summary>
        /// <param name="iNSC_ID">Initial value of the INSC_ID property.</param>
        /// <param name="jOUE_ID">Initial value of the JOUE_ID property.</param>
        /// <param name="tOUR_ID">Initial value of the TOUR_ID property.</param>
        /// <param name="iNSC_NB_DOSSARD">Initial value of the INSC_NB_DOSSARD property.</param>
        /// <param name="iNSC_NB_RANG_POULE">Initial value of the INSC_NB_RANG_POULE property.</param>
        /// <param name="iNSC_BL_ABSENT">Initial value of the INSC_BL_ABSENT property.</param>
        public static inscription Createinscription(long iNSC_ID, long jOUE_ID, long tOUR_ID, int iNSC_NB_DOSSARD, int iNSC_NB_RANG_POULE, short iNSC_BL_ABSENT)
        {
            // Sets exactly the six properties declared IsNullable=false; every nullable property
            // (INSC_NB_POINT_TOUR, POUL_ID, TAB_ID and the rest) stays null. The object
            // initializer goes through each public setter, so hooks and change reports fire even
            // though the new object belongs to no context yet. It has to be added to a context
            // before it can be saved.
            inscription inscription = new inscription
                {
                    INSC_ID = iNSC_ID,
                    JOUE_ID = jOUE_ID,
                    TOUR_ID = tOUR_ID,
                    INSC_NB_DOSSARD = iNSC_NB_DOSSARD,
                    INSC_NB_RANG_POULE = iNSC_NB_RANG_POULE,
                    INSC_BL_ABSENT = iNSC_BL_ABSENT,
                };
            // The returned object is detached; navigation properties such as joueur or tour are
            // empty until relationships are set or the entity is attached and loaded.
            return inscription;
        }
    
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public long INSC_ID
        {
            get
            {
                return _INSC_ID;
            }
            set
            {
                // Only the key property compares before writing. Assigning the value it already
                // holds, e.g. 5 over 5, skips both hooks and both reports, so the tracker never
                // hears of it. The non-key setters below have no such test and report even
                // identical values.
                if (_INSC_ID != value)
                {
                    // The Changing hook sees the incoming value before anything is recorded, and
                    // the Changed hook runs after the tracker has the new value. If no other part
                    // of this partial class implements them, both calls do nothing.
                    OnINSC_IDChanging(value);
                    // ReportPropertyChanging has to precede the field write and
                    // ReportPropertyChanged has to follow it. Writing _INSC_ID directly, or
                    // reversing the pair, bypasses the notifications the change tracker relies on.
                    ReportPropertyChanging("INSC_ID");
                    // For a long, SetValidValue hands the value back as is; only the string
                    // overload further down checks anything.
                    _INSC_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("INSC_ID");
                    OnINSC_IDChanged();
                }
            }
        }
        /// <summary>
        /// Backing field read by the getter; it holds 0 until a setter assigns it, including the
        /// one run by Createinscription.
        /// </summary>
        private long _INSC_ID;
        /// <summary>
        /// Bodyless partial declaration; an implementation elsewhere in this partial class receives
        /// the new key before it is stored and may throw to stop the assignment.
        /// </summary>
        partial void OnINSC_IDChanging(long value);
        partial void OnINSC_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public long JOUE_ID
        {
            get
            {
                return _JOUE_ID;
            }
            set
            {
                // Unlike INSC_ID, there is no equality test here: assigning the same id again
                // still raises both reports and both hooks.
                OnJOUE_IDChanging(value);
                ReportPropertyChanging("JOUE_ID");
                _JOUE_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("JOUE_ID");
                OnJOUE_IDChanged();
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
        public long TOUR_ID
        {
            get
            {
                return _TOUR_ID;
            }
            set
            {
                // Non-nullable long, so it always holds a number; a fresh object holds 0, unlike
                // the nullable TOUR_ID_PREC, which can be null.
                OnTOUR_IDChanging(value);
                ReportPropertyChanging("TOUR_ID");
                _TOUR_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_ID");
                OnTOUR_IDChanged();
            }
        }
        private long _TOUR_ID;
        partial void OnTOUR_IDChanging(long value);
        partial void OnTOUR_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int INSC_NB_DOSSARD
        {
            get
            {
                return _INSC_NB_DOSSARD;
            }
            set
            {
                // SetValidValue applies no range check to an int. A zero or negative value is
                // stored as given unless an OnINSC_NB_DOSSARDChanging implementation throws.
                OnINSC_NB_DOSSARDChanging(value);
                ReportPropertyChanging("INSC_NB_DOSSARD");
                _INSC_NB_DOSSARD = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_NB_DOSSARD");
                OnINSC_NB_DOSSARDChanged();
            }
        }
        private int _INSC_NB_DOSSARD;
        partial void OnINSC_NB_DOSSARDChanging(int value);
        partial void OnINSC_NB_DOSSARDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int INSC_NB_RANG_POULE
        {
            get
            {
                return _INSC_NB_RANG_POULE;
            }
            set
            {
                // The factory requires this value alongside the dossard number, so every
                // inscription built through Createinscription carries one even while POUL_ID is
                // still null.
                OnINSC_NB_RANG_POULEChanging(value);
                ReportPropertyChanging("INSC_NB_RANG_POULE");
                _INSC_NB_RANG_POULE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_NB_RANG_POULE");
                OnINSC_NB_RANG_POULEChanged();
            }
        }
        private int _INSC_NB_RANG_POULE;
        partial void OnINSC_NB_RANG_POULEChanging(int value);
        partial void OnINSC_NB_RANG_POULEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> INSC_NB_POINT_TOUR
        {
            get
            {
                return _INSC_NB_POINT_TOUR;
            }
            set
            {
                // Nullable int, so null and 0 are distinct states. With C# lifted arithmetic, 3 +
                // INSC_NB_POINT_TOUR yields null rather than 3 when this is null, so code that
                // sums these values has to decide how null is treated.
                OnINSC_NB_POINT_TOURChanging(value);
                ReportPropertyChanging("INSC_NB_POINT_TOUR");
                _INSC_NB_POINT_TOUR = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_NB_POINT_TOUR");
                OnINSC_NB_POINT_TOURChanged();
            }
        }
        private Nullable<int> _INSC_NB_POINT_TOUR;
        partial void OnINSC_NB_POINT_TOURChanging(Nullable<int> value);
        partial void OnINSC_NB_POINT_TOURChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public short INSC_BL_ABSENT
        {
            get
            {
                return _INSC_BL_ABSENT;
            }
            set
            {
                // Stored as a short, not a bool. SetValidValue accepts any Int16, so a value such
                // as 2 is kept exactly as assigned.
                OnINSC_BL_ABSENTChanging(value);
                ReportPropertyChanging("INSC_BL_ABSENT");
                _INSC_BL_ABSENT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_BL_ABSENT");
                OnINSC_BL_ABSENTChanged();
            }
        }
        private short _INSC_BL_ABSENT;
        partial void OnINSC_BL_ABSENTChanging(short value);
        partial void OnINSC_BL_ABSENTChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> POUL_ID
        {
            get
            {
                return _POUL_ID;
            }
            set
            {
                // Nullable long; null is a valid stored state and is what Createinscription
                // leaves, since the factory takes no value for it.
                OnPOUL_IDChanging(value);
                ReportPropertyChanging("POUL_ID");
                _POUL_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POUL_ID");
                OnPOUL_IDChanged();
            }
        }
        private Nullable<long> _POUL_ID;
        partial void OnPOUL_IDChanging(Nullable<long> value);
        partial void OnPOUL_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> TOUR_ID_PREC
        {
            get
            {
                return _TOUR_ID_PREC;
            }
            set
            {
                // A second tour id on the same row. Nothing in this setter compares it with
                // TOUR_ID or links the two, so they can hold any pair of values.
                OnTOUR_ID_PRECChanging(value);
                ReportPropertyChanging("TOUR_ID_PREC");
                _TOUR_ID_PREC = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_ID_PREC");
                OnTOUR_ID_PRECChanged();
            }
        }
        private Nullable<long> _TOUR_ID_PREC;
        partial void OnTOUR_ID_PRECChanging(Nullable<long> value);
        partial void OnTOUR_ID_PRECChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> INSC_NB_RANG_TOUR
        {
            get
            {
                return _INSC_NB_RANG_TOUR;
            }
            set
            {
                // Nullable int; a lifted comparison such as INSC_NB_RANG_TOUR < 3 is false when
                // the value is null, so unranked rows fail every such test.
                OnINSC_NB_RANG_TOURChanging(value);
                ReportPropertyChanging("INSC_NB_RANG_TOUR");
                _INSC_NB_RANG_TOUR = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_NB_RANG_TOUR");
                OnINSC_NB_RANG_TOURChanged();
            }
        }
        private Nullable<int> _INSC_NB_RANG_TOUR;
        partial void OnINSC_NB_RANG_TOURChanging(Nullable<int> value);
        partial void OnINSC_NB_RANG_TOURChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> INSC_NM_RANG_TABLEAU
        {
            get
            {
                return _INSC_NM_RANG_TABLEAU;
            }
            set
            {
                // Same nullable int shape as INSC_NB_RANG_TOUR: a null assignment stores null, and
                // no range check is applied.
                OnINSC_NM_RANG_TABLEAUChanging(value);
                ReportPropertyChanging("INSC_NM_RANG_TABLEAU");
                _INSC_NM_RANG_TABLEAU = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_NM_RANG_TABLEAU");
                OnINSC_NM_RANG_TABLEAUChanged();
            }
        }
        private Nullable<int> _INSC_NM_RANG_TABLEAU;
        partial void OnINSC_NM_RANG_TABLEAUChanging(Nullable<int> value);
        partial void OnINSC_NM_RANG_TABLEAUChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string INSC_CD_LETTRE
        {
            get
            {
                return _INSC_CD_LETTRE;
            }
            set
            {
                // The only string property here. The true argument to SetValidValue lets null
                // through, matching IsNullable=true. No length or content check runs, so an empty
                // string is stored as empty, distinct from null.
                OnINSC_CD_LETTREChanging(value);
                ReportPropertyChanging("INSC_CD_LETTRE");
                _INSC_CD_LETTRE = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("INSC_CD_LETTRE");
                OnINSC_CD_LETTREChanged();
            }
        }
        private string _INSC_CD_LETTRE;
        partial void OnINSC_CD_LETTREChanging(string value);
        partial void OnINSC_CD_LETTREChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<long> TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                // Nullable long left null by the factory. The tableau navigation property below
                // reads its target from the relationship manager, not from this field.
                OnTAB_IDChanging(value);
                ReportPropertyChanging("TAB_ID");
                _TAB_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_ID");
                OnTAB_IDChanged();
            }
        }
        private Nullable<long> _TAB_ID;
        partial void OnTAB_IDChanging(Nullable<long> value);
        partial void OnTAB_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<short> INSC_BL_TETE_SERIE
        {
            get
            {
                return _INSC_BL_TETE_SERIE;
            }
            set
            {
                // Nullable short with three kinds of state: null, 0 and any other Int16. A test
                // such as == 1 is false for null.
                OnINSC_BL_TETE_SERIEChanging(value);
                ReportPropertyChanging("INSC_BL_TETE_SERIE");
                _INSC_BL_TETE_SERIE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_BL_TETE_SERIE");
                OnINSC_BL_TETE_SERIEChanged();
            }
        }
        private Nullable<short> _INSC_BL_TETE_SERIE;
        partial void OnINSC_BL_TETE_SERIEChanging(Nullable<short> value);
        partial void OnINSC_BL_TETE_SERIEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> INSC_NM_CLASSEMENT
        {
            get
            {
                return _INSC_NM_CLASSEMENT;
            }
            set
            {
                // Nullable int with no range check; it stays null until assigned.
                OnINSC_NM_CLASSEMENTChanging(value);
                ReportPropertyChanging("INSC_NM_CLASSEMENT");
                _INSC_NM_CLASSEMENT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_NM_CLASSEMENT");
                OnINSC_NM_CLASSEMENTChanged();
            }
        }
        private Nullable<int> _INSC_NM_CLASSEMENT;
        partial void OnINSC_NM_CLASSEMENTChanging(Nullable<int> value);
        partial void OnINSC_NM_CLASSEMENTChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> INSC_TIRAGE_POS_TAB
        {
            get
            {
                return _INSC_TIRAGE_POS_TAB;
            }
            set
            {
                // Each assignment, even of the value already held, raises both change reports, so
                // repeated writes in a loop notify the tracker every time.
                OnINSC_TIRAGE_POS_TABChanging(value);
                ReportPropertyChanging("INSC_TIRAGE_POS_TAB");
                _INSC_TIRAGE_POS_TAB = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_TIRAGE_POS_TAB");
                OnINSC_TIRAGE_POS_TABChanged();
            }
        }
        private Nullable<int> _INSC_TIRAGE_POS_TAB;
        partial void OnINSC_TIRAGE_POS_TABChanging(Nullable<int> value);
        partial void OnINSC_TIRAGE_POS_TABChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<short> INSC_BL_TIRAGE_TETE_SERIE
        {
            get
            {
                return _INSC_BL_TIRAGE_TETE_SERIE;
            }
            set
            {
                // Same nullable short shape as INSC_BL_TETE_SERIE, but a separate column written
                // independently of it.
                OnINSC_BL_TIRAGE_TETE_SERIEChanging(value);
                ReportPropertyChanging("INSC_BL_TIRAGE_TETE_SERIE");
                _INSC_BL_TIRAGE_TETE_SERIE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_BL_TIRAGE_TETE_SERIE");
                OnINSC_BL_TIRAGE_TETE_SERIEChanged();
            }
        }
        private Nullable<short> _INSC_BL_TIRAGE_TETE_SERIE;
        partial void OnINSC_BL_TIRAGE_TETE_SERIEChanging(Nullable<short> value);
        partial void OnINSC_BL_TIRAGE_TETE_SERIEChanged();

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_JOUEUR", "joueur")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public joueur joueur
        {
            get
            {
                // Reads the Value of the EntityReference for FK_INSCRIPTION_JOUEUR, role joueur;
                // it is null when no joueur is attached or loaded for this inscription.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<joueur>("miteroModel.FK_INSCRIPTION_JOUEUR", "joueur").Value;
            }
            // Assigning sets the same reference's Value, which changes the relationship in the
            // relationship manager; assigning null removes it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<joueur>("miteroModel.FK_INSCRIPTION_JOUEUR", "joueur").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<joueur> joueurReference
        {
            get
            {
                // Returns the EntityReference itself, the handle for Load and IsLoaded. It shares
                // state with the joueur property because both resolve the same association name
                // and role.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<joueur>("miteroModel.FK_INSCRIPTION_JOUEUR", "joueur");
            }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. A
                // non-null one goes to InitializeRelatedReference, the path taken when a
                // deserializer sets this DataMember.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<joueur>("miteroModel.FK_INSCRIPTION_JOUEUR", "joueur", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_POULE", "poule")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public poule poule
        {
            get
            {
                // Same pattern as joueur, over association FK_INSCRIPTION_POULE with role poule.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_INSCRIPTION_POULE", "poule").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_INSCRIPTION_POULE", "poule").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<poule> pouleReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_INSCRIPTION_POULE", "poule");
            }
            set
            {
                // Null is ignored here too; only a non-null reference is initialized.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<poule>("miteroModel.FK_INSCRIPTION_POULE", "poule", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_TABLEAU", "tableau")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public tableau tableau
        {
            get
            {
                // Reads the tableau through FK_INSCRIPTION_TABLEAU; this comes from the
                // relationship manager and is separate from the TAB_ID scalar.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_INSCRIPTION_TABLEAU", "tableau").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_INSCRIPTION_TABLEAU", "tableau").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<tableau> tableauReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_INSCRIPTION_TABLEAU", "tableau");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau>("miteroModel.FK_INSCRIPTION_TABLEAU", "tableau", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_TOUR", "tour")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public tour tour
        {
            get
            {
                // Reads through FK_INSCRIPTION_TOUR. TOUR_PREC below targets the same tour type
                // with the same role name, so the association name string alone tells the two
                // apart.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_INSCRIPTION_TOUR", "tour").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_INSCRIPTION_TOUR", "tour").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<tour> tourReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_INSCRIPTION_TOUR", "tour");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tour>("miteroModel.FK_INSCRIPTION_TOUR", "tour", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_TOUR_PREC", "tour")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public tour TOUR_PREC
        {
            get
            {
                // Uses FK_INSCRIPTION_TOUR_PREC, not FK_INSCRIPTION_TOUR. Copying the tour
                // property while keeping the wrong association string would silently read and
                // write the other relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_INSCRIPTION_TOUR_PREC", "tour").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_INSCRIPTION_TOUR_PREC", "tour").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<tour> TOUR_PRECReference
        {
            get
            {
                // Reference handle for the TOUR_PREC association, sharing state with TOUR_PREC
                // above.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tour>("miteroModel.FK_INSCRIPTION_TOUR_PREC", "tour");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tour>("miteroModel.FK_INSCRIPTION_TOUR_PREC", "tour", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_INSCRIPTION", "tableau_partie")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<tableau_partie> tableau_parties1
        {
            get
            {
                // Returns the live EntityCollection for FK_TABLEAU_PARTIE_INSCRIPTION. Adding to
                // it or removing from it changes relationships in the relationship manager.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION", "tableau_partie");
            }
            set
            {
                // Null is ignored, as with the reference setters; a non-null collection goes to
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION", "tableau_partie", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_INSCRIPTION1", "tableau_partie")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<tableau_partie> tableau_parties2
        {
            get
            {
                // A separate collection over FK_TABLEAU_PARTIE_INSCRIPTION1. A tableau_partie
                // linked through this association appears only here, not in tableau_parties1, even
                // though both hold the same type.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION1", "tableau_partie");
            }
            set
            {
                // Same null guard as tableau_parties1; only the association name differs.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION1", "tableau_partie", value);
                }
            }
        }

        #endregion

    }
}
