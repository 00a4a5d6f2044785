/*
 * Maps one row of the tableau_partie table as an Entity Framework ObjectContext entity, so that a
 * context can track it, save it and serialize it. Each scalar property's setter runs in a fixed
 * order: an optional partial Changing hook, then ReportPropertyChanging, then storing through
 * StructuralObject.SetValidValue, then ReportPropertyChanged, then the partial Changed hook. The
 * base class uses the two reports to track changes and raise change notifications. Navigation
 * properties have no fields of their own: each one reads and writes the entity's
 * RelationshipManager under a named miteroModel relationship, so its state lives in that
 * relationship tracking. Createtableau_partie fills the two columns declared non-nullable.
 */
namespace QuadaVan.Models
{
    /// <summary>
    /// Représente une entrée de la table <c>tableau_partie</c>.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "miteroModel", Name = "tableau_partie")]
    public partial class tableau_partie : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Méthodes de création d'objet
        /// <summary>
        /// Créer un nouvel objet 'tableau_partie'.
        /// </summary>
        /// <param name="tABPART_ID_TABLEAU">Valeur initiale de la propriété 'TABPART_ID_TABLEAU'.</param>
        /// <param name="tABPART_DT_HEURE">Valeur initiale de la propriété 'TABPART_DT_HEURE'.</param>
        public static tableau_partie Createtableau_partie(long tABPART_ID_TABLEAU, global::System.DateTime tABPART_DT_HEURE)
        {
            // Builds a detached entity and does not attach it to any context; every other column
            // stays null until it is set.
            global::QuadaVan.Models.tableau_partie tableau_partie = new global::QuadaVan.Models.tableau_partie();
            // Goes through the property setter rather than the field, so the change reports fire.
            // With an argument of 0, the key setter's equality guard skips everything, because the
            // field already holds 0.
            tableau_partie.TABPART_ID_TABLEAU = tABPART_ID_TABLEAU;
            // This setter has no equality guard, unlike the key's, so the reports fire even when
            // the value matches the field's default.
            tableau_partie.TABPART_DT_HEURE = tABPART_DT_HEURE;
            return tableau_partie;
        }
        #endregion

        #region Propriétés primitives
        /// <summary>
        /// Entity key column (EntityKeyProperty = true, IsNullable = false); Entity Framework uses
        /// it to identify the row, so it must be unique and cannot be null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        public long TABPART_ID_TABLEAU
        {
            get
            {
                return _TABPART_ID_TABLEAU;
            }
            set
            {
                // Only this setter compares before writing. Assigning the current key again does
                // nothing, while ReportPropertyChanging on a key property of an entity that a
                // context already tracks throws. Example: on a tracked entity with key 7, setting
                // 7 again passes silently, but setting 8 fails in ReportPropertyChanging.
                if (_TABPART_ID_TABLEAU != value)
                {
                    // The Changing hook sees the incoming value while the field still holds the
                    // old one, so a partial implementation can compare it, or reject it by
                    // throwing, before anything is reported.
                    OnTABPART_ID_TABLEAUChanging(value);
                    ReportPropertyChanging("TABPART_ID_TABLEAU");
                    // For a long, SetValidValue returns the value unchanged; the call keeps the
                    // same shape as the nullable and string setters.
                    _TABPART_ID_TABLEAU = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    // Reported after the store, so PropertyChanged listeners that read the
                    // property get the new value.
                    ReportPropertyChanged("TABPART_ID_TABLEAU");
                    // Runs last, after the field and both reports are updated.
                    OnTABPART_ID_TABLEAUChanged();
                }
            }
        }
        /// <summary>
        /// Writing this field directly skips the change reports, so the context would not see the
        /// edit and SaveChanges would not write it.
        /// </summary>
        private long _TABPART_ID_TABLEAU;
        /// <summary>
        /// A partial method with no implementation in another part of the class is removed by the
        /// compiler along with its calls, so these hooks cost nothing until they are defined.
        /// </summary>
        partial void OnTABPART_ID_TABLEAUChanging(long value);
        partial void OnTABPART_ID_TABLEAUChanged();

        /// <summary>
        /// Nullable column, where null clears the value. The setter has no equality check, so
        /// assigning the same value still raises both reports.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<long> POUL_ID
        {
            get
            {
                return _POUL_ID;
            }
            set
            {
                // Same order as the key setter, without the guard: hook, report, store, report,
                // hook.
                OnPOUL_IDChanging(value);
                ReportPropertyChanging("POUL_ID");
                // SetValidValue passes null through for a Nullable<long>, matching the IsNullable
                // = true declaration.
                _POUL_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POUL_ID");
                OnPOUL_IDChanged();
            }
        }
        private global::System.Nullable<long> _POUL_ID;
        partial void OnPOUL_IDChanging(global::System.Nullable<long> value);
        partial void OnPOUL_IDChanged();

        /// <summary>
        /// Nullable long column set with the same unguarded sequence; nothing in this class keeps
        /// it in step with the niveau navigation property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<long> NIV_ID
        {
            get
            {
                return _NIV_ID;
            }
            set
            {
                OnNIV_IDChanging(value);
                ReportPropertyChanging("NIV_ID");
                _NIV_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NIV_ID");
                OnNIV_IDChanged();
            }
        }
        private global::System.Nullable<long> _NIV_ID;
        partial void OnNIV_IDChanging(global::System.Nullable<long> value);
        partial void OnNIV_IDChanged();

        /// <summary>
        /// Nullable long column; the setter does no range or existence check, so any value,
        /// including 0 or a negative number, is stored and reported.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<long> INSC_ID
        {
            get
            {
                return _INSC_ID;
            }
            set
            {
                OnINSC_IDChanging(value);
                ReportPropertyChanging("INSC_ID");
                _INSC_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INSC_ID");
                OnINSC_IDChanged();
            }
        }
        private global::System.Nullable<long> _INSC_ID;
        partial void OnINSC_IDChanging(global::System.Nullable<long> value);
        partial void OnINSC_IDChanged();

        /// <summary>
        /// Nullable long column with the same setter pattern; nothing in this class links it to
        /// either inscription navigation property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<long> INS_INSC_ID
        {
            get
            {
                return _INS_INSC_ID;
            }
            set
            {
                OnINS_INSC_IDChanging(value);
                ReportPropertyChanging("INS_INSC_ID");
                _INS_INSC_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("INS_INSC_ID");
                OnINS_INSC_IDChanged();
            }
        }
        private global::System.Nullable<long> _INS_INSC_ID;
        partial void OnINS_INSC_IDChanging(global::System.Nullable<long> value);
        partial void OnINS_INSC_IDChanged();

        /// <summary>
        /// Nullable long column; the setter touches only its own field, so changing it does not
        /// update the partie reference held in memory.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<long> PARTI_ID
        {
            get
            {
                return _PARTI_ID;
            }
            set
            {
                OnPARTI_IDChanging(value);
                ReportPropertyChanging("PARTI_ID");
                _PARTI_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PARTI_ID");
                OnPARTI_IDChanged();
            }
        }
        private global::System.Nullable<long> _PARTI_ID;
        partial void OnPARTI_IDChanging(global::System.Nullable<long> value);
        partial void OnPARTI_IDChanged();

        /// <summary>
        /// Nullable int column; SetValidValue checks only nullability here, so any int is accepted.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<int> TABPART_NM_ORDRE_NIVEAU
        {
            get
            {
                return _TABPART_NM_ORDRE_NIVEAU;
            }
            set
            {
                OnTABPART_NM_ORDRE_NIVEAUChanging(value);
                ReportPropertyChanging("TABPART_NM_ORDRE_NIVEAU");
                _TABPART_NM_ORDRE_NIVEAU = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_NM_ORDRE_NIVEAU");
                OnTABPART_NM_ORDRE_NIVEAUChanged();
            }
        }
        private global::System.Nullable<int> _TABPART_NM_ORDRE_NIVEAU;
        partial void OnTABPART_NM_ORDRE_NIVEAUChanging(global::System.Nullable<int> value);
        partial void OnTABPART_NM_ORDRE_NIVEAUChanged();

        /// <summary>
        /// Nullable int column stored as given; null and 0 stay distinct values.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<int> TABPART_NM_TABLEAU
        {
            get
            {
                return _TABPART_NM_TABLEAU;
            }
            set
            {
                OnTABPART_NM_TABLEAUChanging(value);
                ReportPropertyChanging("TABPART_NM_TABLEAU");
                _TABPART_NM_TABLEAU = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_NM_TABLEAU");
                OnTABPART_NM_TABLEAUChanged();
            }
        }
        private global::System.Nullable<int> _TABPART_NM_TABLEAU;
        partial void OnTABPART_NM_TABLEAUChanging(global::System.Nullable<int> value);
        partial void OnTABPART_NM_TABLEAUChanged();

        /// <summary>
        /// Nullable int column; the setter does not compare it with TABPART_NM_PERDANT or with any
        /// other field.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<int> TABPART_NM_VAINQUEUR
        {
            get
            {
                return _TABPART_NM_VAINQUEUR;
            }
            set
            {
                OnTABPART_NM_VAINQUEURChanging(value);
                ReportPropertyChanging("TABPART_NM_VAINQUEUR");
                _TABPART_NM_VAINQUEUR = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_NM_VAINQUEUR");
                OnTABPART_NM_VAINQUEURChanged();
            }
        }
        private global::System.Nullable<int> _TABPART_NM_VAINQUEUR;
        partial void OnTABPART_NM_VAINQUEURChanging(global::System.Nullable<int> value);
        partial void OnTABPART_NM_VAINQUEURChanged();

        /// <summary>
        /// Required column (IsNullable = false). As a non-nullable DateTime it cannot be null, and
        /// until set it holds DateTime.MinValue, which the factory avoids by taking it as an
        /// argument.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.DateTime TABPART_DT_HEURE
        {
            get
            {
                return _TABPART_DT_HEURE;
            }
            set
            {
                // Validation by SetValidValue cannot reject this value, because a DateTime is
                // never null.
                OnTABPART_DT_HEUREChanging(value);
                ReportPropertyChanging("TABPART_DT_HEURE");
                _TABPART_DT_HEURE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_DT_HEURE");
                OnTABPART_DT_HEUREChanged();
            }
        }
        private global::System.DateTime _TABPART_DT_HEURE;
        partial void OnTABPART_DT_HEUREChanging(global::System.DateTime value);
        partial void OnTABPART_DT_HEUREChanged();

        /// <summary>
        /// Nullable text column; the setter makes no length check.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public string TABPART_NB_TABLE
        {
            get
            {
                return _TABPART_NB_TABLE;
            }
            set
            {
                OnTABPART_NB_TABLEChanging(value);
                ReportPropertyChanging("TABPART_NB_TABLE");
                // The second argument declares the property nullable, so null is stored. With
                // false, SetValidValue would throw a ConstraintException on null.
                _TABPART_NB_TABLE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TABPART_NB_TABLE");
                OnTABPART_NB_TABLEChanged();
            }
        }
        private string _TABPART_NB_TABLE;
        partial void OnTABPART_NB_TABLEChanging(string value);
        partial void OnTABPART_NB_TABLEChanged();

        /// <summary>
        /// Nullable long column; nothing here keeps it in step with the partie_ref navigation
        /// property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<long> RPARTI_ID_PARTIE_REF
        {
            get
            {
                return _RPARTI_ID_PARTIE_REF;
            }
            set
            {
                OnRPARTI_ID_PARTIE_REFChanging(value);
                ReportPropertyChanging("RPARTI_ID_PARTIE_REF");
                _RPARTI_ID_PARTIE_REF = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_ID_PARTIE_REF");
                OnRPARTI_ID_PARTIE_REFChanged();
            }
        }
        private global::System.Nullable<long> _RPARTI_ID_PARTIE_REF;
        partial void OnRPARTI_ID_PARTIE_REFChanging(global::System.Nullable<long> value);
        partial void OnRPARTI_ID_PARTIE_REFChanged();

        /// <summary>
        /// Nullable short column; the setter accepts any short value.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<short> TABPART_TYPE_PARTIE
        {
            get
            {
                return _TABPART_TYPE_PARTIE;
            }
            set
            {
                OnTABPART_TYPE_PARTIEChanging(value);
                ReportPropertyChanging("TABPART_TYPE_PARTIE");
                _TABPART_TYPE_PARTIE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_TYPE_PARTIE");
                OnTABPART_TYPE_PARTIEChanged();
            }
        }
        private global::System.Nullable<short> _TABPART_TYPE_PARTIE;
        partial void OnTABPART_TYPE_PARTIEChanging(global::System.Nullable<short> value);
        partial void OnTABPART_TYPE_PARTIEChanged();

        /// <summary>
        /// Nullable int column with the same unguarded setter; it is not checked against
        /// TABPART_NM_VAINQUEUR.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<int> TABPART_NM_PERDANT
        {
            get
            {
                return _TABPART_NM_PERDANT;
            }
            set
            {
                OnTABPART_NM_PERDANTChanging(value);
                ReportPropertyChanging("TABPART_NM_PERDANT");
                _TABPART_NM_PERDANT = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_NM_PERDANT");
                OnTABPART_NM_PERDANTChanged();
            }
        }
        private global::System.Nullable<int> _TABPART_NM_PERDANT;
        partial void OnTABPART_NM_PERDANTChanging(global::System.Nullable<int> value);
        partial void OnTABPART_NM_PERDANTChanged();

        /// <summary>
        /// Nullable text column that takes null through SetValidValue(value, true), as
        /// TABPART_NB_TABLE does.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public string TABPART_LB_PARTIE
        {
            get
            {
                return _TABPART_LB_PARTIE;
            }
            set
            {
                OnTABPART_LB_PARTIEChanging(value);
                ReportPropertyChanging("TABPART_LB_PARTIE");
                _TABPART_LB_PARTIE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TABPART_LB_PARTIE");
                OnTABPART_LB_PARTIEChanged();
            }
        }
        private string _TABPART_LB_PARTIE;
        partial void OnTABPART_LB_PARTIEChanging(string value);
        partial void OnTABPART_LB_PARTIEChanged();

        /// <summary>
        /// Nullable short column; the setter validates nullability only, so any short value is
        /// stored.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<short> TABPART_BL_CLST
        {
            get
            {
                return _TABPART_BL_CLST;
            }
            set
            {
                OnTABPART_BL_CLSTChanging(value);
                ReportPropertyChanging("TABPART_BL_CLST");
                _TABPART_BL_CLST = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_BL_CLST");
                OnTABPART_BL_CLSTChanged();
            }
        }
        private global::System.Nullable<short> _TABPART_BL_CLST;
        partial void OnTABPART_BL_CLSTChanging(global::System.Nullable<short> value);
        partial void OnTABPART_BL_CLSTChanged();
        #endregion

        #region Propriétés de navigation
        /// <summary>
        /// Many side of FK_CELLULE_POT_TABLEAU_PARTIE. The getter asks the RelationshipManager for
        /// the collection on each call, so the instance is the one used by relationship tracking.
        /// It stays empty until related rows are loaded, for example with Load or an Include in the
        /// query, or added.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CELLULE_POT_TABLEAU_PARTIE", "cellule_pot")]
        public global::System.Data.Objects.DataClasses.EntityCollection<cellule_pot> cellule_pots
        {
            get
            {
                // The cast is needed because EntityObject exposes RelationshipManager only through
                // the IEntityWithRelationships interface.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<cellule_pot>("miteroModel.FK_CELLULE_POT_TABLEAU_PARTIE", "cellule_pot");
            }
            set
            {
                // Assigning null is ignored rather than clearing the collection;
                // InitializeRelatedCollection installs a supplied collection, which serializers
                // use when they rebuild the object graph.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<cellule_pot>("miteroModel.FK_CELLULE_POT_TABLEAU_PARTIE", "cellule_pot", value);
                }
            }
        }

        /// <summary>
        /// Single-valued side of FK_TABLEAU_PARTIE_INSCRIPTION. The property reads and writes Value
        /// on the shared EntityReference: setting it to null removes the relationship, and reading
        /// returns null when no related inscription is loaded.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_INSCRIPTION", "inscription")]
        public inscription inscription1
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<inscription>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION", "inscription").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<inscription>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION", "inscription").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference itself, for Load, IsLoaded or EntityKey. Browsable(false)
        /// hides it from designer property grids, while DataMember keeps it in data-contract
        /// serialization.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<inscription> inscription1Reference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<inscription>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION", "inscription");
            }
            set
            {
                // Only a non-null reference is installed; assigning null leaves the current one in
                // place.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<inscription>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION", "inscription", value);
                }
            }
        }

        /// <summary>
        /// Points at the same inscription type as inscription1, but through the distinct
        /// relationship FK_TABLEAU_PARTIE_INSCRIPTION1, so the two can hold different rows. The
        /// relationship name, not the property name, decides which one is read or written.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_INSCRIPTION1", "inscription")]
        public inscription inscription2
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<inscription>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION1", "inscription").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<inscription>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION1", "inscription").Value = value;
            }
        }

        /// <summary>
        /// Reference object for FK_TABLEAU_PARTIE_INSCRIPTION1; it must use the same relationship
        /// and role strings as inscription2, or the two properties would address different ends.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<inscription> inscription2Reference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<inscription>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION1", "inscription");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<inscription>("miteroModel.FK_TABLEAU_PARTIE_INSCRIPTION1", "inscription", value);
                }
            }
        }

        /// <summary>
        /// Many side of FK_MANCHE_TABLEAU_PARTIE. XmlIgnore and SoapIgnore keep the collection out
        /// of XML and SOAP serialization, while DataMember keeps it in data-contract serialization.
        /// In that format, IsReference on the class writes each cycle back to this entity only
        /// once.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_MANCHE_TABLEAU_PARTIE", "manche")]
        public global::System.Data.Objects.DataClasses.EntityCollection<manche> manches
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<manche>("miteroModel.FK_MANCHE_TABLEAU_PARTIE", "manche");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<manche>("miteroModel.FK_MANCHE_TABLEAU_PARTIE", "manche", value);
                }
            }
        }

        /// <summary>
        /// Single reference over FK_TABLEAU_PARTIE_NIVEAU; this property and niveauReference read
        /// the same EntityReference, so a change made through either one is seen by the other.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_NIVEAU", "niveau")]
        public niveau niveau
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau>("miteroModel.FK_TABLEAU_PARTIE_NIVEAU", "niveau").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau>("miteroModel.FK_TABLEAU_PARTIE_NIVEAU", "niveau").Value = value;
            }
        }

        /// <summary>
        /// Use niveauReference.Load() when the niveau was not brought in by the query, after which
        /// niveau returns it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<niveau> niveauReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau>("miteroModel.FK_TABLEAU_PARTIE_NIVEAU", "niveau");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<niveau>("miteroModel.FK_TABLEAU_PARTIE_NIVEAU", "niveau", value);
                }
            }
        }

        /// <summary>
        /// Reference over FK_TABLEAU_PARTIE_PARTIE. The relationship and role strings must match
        /// the model exactly, because RelationshipManager looks them up by name, and a mismatch
        /// fails only at run time.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_PARTIE", "partie")]
        public partie partie
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie>("miteroModel.FK_TABLEAU_PARTIE_PARTIE", "partie").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie>("miteroModel.FK_TABLEAU_PARTIE_PARTIE", "partie").Value = value;
            }
        }

        /// <summary>
        /// Gives access to IsLoaded, so callers can tell whether a null partie means no related row
        /// or one not yet loaded.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<partie> partieReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie>("miteroModel.FK_TABLEAU_PARTIE_PARTIE", "partie");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<partie>("miteroModel.FK_TABLEAU_PARTIE_PARTIE", "partie", value);
                }
            }
        }

        /// <summary>
        /// Reference over FK_TABLEAU_PARTIE_PARTIE_REF; the property shares its name with its type,
        /// which C# allows for a member of this kind.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_PARTIE_REF", "partie_ref")]
        public partie_ref partie_ref
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_TABLEAU_PARTIE_PARTIE_REF", "partie_ref").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_TABLEAU_PARTIE_PARTIE_REF", "partie_ref").Value = value;
            }
        }

        /// <summary>
        /// Like the other reference wrappers, its getter returns the same object the partie_ref
        /// property reads through.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<partie_ref> partie_refReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_TABLEAU_PARTIE_PARTIE_REF", "partie_ref");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<partie_ref>("miteroModel.FK_TABLEAU_PARTIE_PARTIE_REF", "partie_ref", value);
                }
            }
        }

        /// <summary>
        /// Reference over FK_TABLEAU_PARTIE_POULE. Reading Value returns null both when no poule is
        /// related and when it has not been loaded, so the property alone cannot tell these cases
        /// apart.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_POULE", "poule")]
        public poule poule
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_TABLEAU_PARTIE_POULE", "poule").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_TABLEAU_PARTIE_POULE", "poule").Value = value;
            }
        }

        /// <summary>
        /// pouleReference.IsLoaded separates those two cases, and Load fetches the related poule
        /// from the store for an attached entity.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<poule> pouleReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_TABLEAU_PARTIE_POULE", "poule");
            }
            set
            {
                // As in the other reference setters, null is ignored; only a non-null reference
                // replaces the tracked one through InitializeRelatedReference.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<poule>("miteroModel.FK_TABLEAU_PARTIE_POULE", "poule", value);
                }
            }
        }
        #endregion

    }
}
