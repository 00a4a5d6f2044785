/*
 * Maps one row of the ligne_pot entity type in the miteroModel conceptual model onto an Entity
 * Framework EntityObject, with five scalar columns, a collection of cellule_pot and a reference to
 * one pot. Each scalar setter runs the same steps in order: the partial Changing hook,
 * ReportPropertyChanging, the field write through SetValidValue, ReportPropertyChanged, then the
 * partial Changed hook. The navigation properties keep no fields of their own; every read and
 * write goes through the RelationshipManager under the FK_CELLULE_POT_LIGNE_POT and
 * FK_LIGNE_POT_POT association names.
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
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="ligne_pot")]
    public partial class ligne_pot : EntityObject
    {
        /// <summary>
        /// Create a new ligne_pot object.
        /// </summary>
        /// <param name="LIGNE_POT_ID">Initial value of the LIGNE_POT_ID property.</param>
        /// <param name="POT_ID">Initial value of the POT_ID property.</param>
        /// <param name="LIGNE_POT_NM_ORDRE">Initial value of the LIGNE_POT_NM_ORDRE property.</param>
        public static ligne_pot Createligne_pot(global::System.Int64 lIGNE_POT_ID, global::System.Int64 pOT_ID, global::System.Int32 lIGNE_POT_NM_ORDRE)
        {
            // Only the three non-nullable columns are set here, so Createligne_pot(5, 2, 1) yields
            // LIGNE_POT_ID 5, POT_ID 2 and LIGNE_POT_NM_ORDRE 1, with LIGNE_POT_LB and
            // LIGNE_POT_NB_TABLE left null until assigned.
            ligne_pot ligne_pot = new ligne_pot();
            ligne_pot.LIGNE_POT_ID = lIGNE_POT_ID;
            ligne_pot.POT_ID = pOT_ID;
            ligne_pot.LIGNE_POT_NM_ORDRE = lIGNE_POT_NM_ORDRE;
            return ligne_pot;
        }
        #region Primitive Properties
    
        /// <summary>
        /// Entity key of ligne_pot; the object context identifies a tracked instance by this value,
        /// and Entity Framework refuses a key change on an entity it already tracks.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int64 LIGNE_POT_ID
        {
            get
            {
                return _LIGNE_POT_ID;
            }
            set
            {
                // Assigning the value already held does nothing, so re-setting the same key raises
                // no change notification and never reaches the key-change check in
                // ReportPropertyChanging.
                if (_LIGNE_POT_ID != value)
                {
                    OnLIGNE_POT_IDChanging(value);
                    // Must run before the field changes so the change tracker can record the
                    // original value; ReportPropertyChanged afterwards marks the property modified
                    // and raises PropertyChanged.
                    ReportPropertyChanging("LIGNE_POT_ID");
                    _LIGNE_POT_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LIGNE_POT_ID");
                    OnLIGNE_POT_IDChanged();
                }
            }
        }
        private global::System.Int64 _LIGNE_POT_ID;
        /// <summary>
        /// Partial hooks: if no other part of the class implements them, C# removes both the
        /// declarations and their calls in the setter.
        /// </summary>
        partial void OnLIGNE_POT_IDChanging(global::System.Int64 value);
        partial void OnLIGNE_POT_IDChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int64 POT_ID
        {
            get
            {
                return _POT_ID;
            }
            set
            {
                // Unlike the key setter there is no equality guard, so assigning the current value
                // still runs both hooks and both notifications.
                OnPOT_IDChanging(value);
                ReportPropertyChanging("POT_ID");
                _POT_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_ID");
                OnPOT_IDChanged();
            }
        }
        private global::System.Int64 _POT_ID;
        partial void OnPOT_IDChanging(global::System.Int64 value);
        partial void OnPOT_IDChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 LIGNE_POT_NM_ORDRE
        {
            get
            {
                return _LIGNE_POT_NM_ORDRE;
            }
            set
            {
                OnLIGNE_POT_NM_ORDREChanging(value);
                ReportPropertyChanging("LIGNE_POT_NM_ORDRE");
                _LIGNE_POT_NM_ORDRE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LIGNE_POT_NM_ORDRE");
                OnLIGNE_POT_NM_ORDREChanged();
            }
        }
        private global::System.Int32 _LIGNE_POT_NM_ORDRE;
        partial void OnLIGNE_POT_NM_ORDREChanging(global::System.Int32 value);
        partial void OnLIGNE_POT_NM_ORDREChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String LIGNE_POT_LB
        {
            get
            {
                return _LIGNE_POT_LB;
            }
            set
            {
                OnLIGNE_POT_LBChanging(value);
                ReportPropertyChanging("LIGNE_POT_LB");
                // The second argument true lets null through; without it SetValidValue would
                // reject a null string.
                _LIGNE_POT_LB = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LIGNE_POT_LB");
                OnLIGNE_POT_LBChanged();
            }
        }
        private global::System.String _LIGNE_POT_LB;
        partial void OnLIGNE_POT_LBChanging(global::System.String value);
        partial void OnLIGNE_POT_LBChanged();
    
        /// <summary>
        /// Nullable column: HasValue is false until a value is assigned, since Createligne_pot does
        /// not set it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int32> LIGNE_POT_NB_TABLE
        {
            get
            {
                return _LIGNE_POT_NB_TABLE;
            }
            set
            {
                OnLIGNE_POT_NB_TABLEChanging(value);
                ReportPropertyChanging("LIGNE_POT_NB_TABLE");
                _LIGNE_POT_NB_TABLE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LIGNE_POT_NB_TABLE");
                OnLIGNE_POT_NB_TABLEChanged();
            }
        }
        private Nullable<global::System.Int32> _LIGNE_POT_NB_TABLE;
        partial void OnLIGNE_POT_NB_TABLEChanging(Nullable<global::System.Int32> value);
        partial void OnLIGNE_POT_NB_TABLEChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// Cellule_pot rows linked to this line through FK_CELLULE_POT_LIGNE_POT; the getter
        /// returns the collection the RelationshipManager holds rather than a stored field.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMember()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CELLULE_POT_LIGNE_POT", "cellule_pot")]
        public EntityCollection<cellule_pot> cellule_pots
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<cellule_pot>("miteroModel.FK_CELLULE_POT_LIGNE_POT", "cellule_pot");
            }
            set
            {
                // A null assignment is silently ignored, leaving the existing collection in place;
                // a non-null one is handed to InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<cellule_pot>("miteroModel.FK_CELLULE_POT_LIGNE_POT", "cellule_pot", value);
                }
            }
        }
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep this back-reference out of XML and SOAP serialization,
        /// while DataMember with IsReference on the class lets data-contract serialization handle
        /// the cycle.
        /// </summary>
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [DataMember()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LIGNE_POT_POT", "pot")]
        public pot pot
        {
            get
            {
                // Returns the Value of the EntityReference, which is null when no pot is attached
                // or the reference has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<pot>("miteroModel.FK_LIGNE_POT_POT", "pot").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<pot>("miteroModel.FK_LIGNE_POT_POT", "pot").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference itself, for callers that need Load, IsLoaded or EntityKey
        /// rather than the pot object; Browsable(false) hides it from designer property grids.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<pot> potReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<pot>("miteroModel.FK_LIGNE_POT_POT", "pot");
            }
            set
            {
                // As with the collection setter, null is ignored instead of clearing the
                // relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<pot>("miteroModel.FK_LIGNE_POT_POT", "pot", value);
                }
            }
        }

        #endregion

    }
}
