/*
 * Maps one row of the niveau entity type onto an Entity Framework EntityObject, with a key, the
 * ids of its tableau and niveau_ref, a required date and time, and two optional strings. It sits
 * between several related types: it owns collections of classement and tableau_partie and points
 * to one niveau_ref and one tableau. Scalar setters all pass through the same
 * hook-notify-write-notify-hook sequence, and all four navigation properties resolve their data
 * through the RelationshipManager under the named FK associations instead of storing it in fields.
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
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="niveau")]
    public partial class niveau : EntityObject
    {
        /// <summary>
        /// Create a new niveau object.
        /// </summary>
        /// <param name="NIV_ID">Initial value of the NIV_ID property.</param>
        /// <param name="TAB_ID">Initial value of the TAB_ID property.</param>
        /// <param name="NIVREF_ID">Initial value of the NIVREF_ID property.</param>
        /// <param name="NIV_DT_HEURE">Initial value of the NIV_DT_HEURE property.</param>
        public static niveau Createniveau(global::System.Int64 nIV_ID, global::System.Int64 tAB_ID, global::System.Int64 nIVREF_ID, global::System.DateTime nIV_DT_HEURE)
        {
            // All four non-nullable columns are set; Createniveau(7, 2, 4, d) gives NIV_ID 7,
            // TAB_ID 2, NIVREF_ID 4 and NIV_DT_HEURE d, with NIV_LB_LIEU and NIV_CM left null.
            niveau niveau = new niveau();
            niveau.NIV_ID = nIV_ID;
            niveau.TAB_ID = tAB_ID;
            niveau.NIVREF_ID = nIVREF_ID;
            niveau.NIV_DT_HEURE = nIV_DT_HEURE;
            return niveau;
        }
        #region Primitive Properties
    
        /// <summary>
        /// Entity key; the guard below keeps re-assignment of the same value silent, and Entity
        /// Framework rejects a real key change on a tracked entity.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int64 NIV_ID
        {
            get
            {
                return _NIV_ID;
            }
            set
            {
                // Skipping equal values avoids raising notifications for a key that has not
                // changed.
                if (_NIV_ID != value)
                {
                    OnNIV_IDChanging(value);
                    // Runs before the write so the change tracker captures the old value;
                    // ReportPropertyChanged afterwards records the property as modified.
                    ReportPropertyChanging("NIV_ID");
                    _NIV_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NIV_ID");
                    OnNIV_IDChanged();
                }
            }
        }
        private global::System.Int64 _NIV_ID;
        /// <summary>
        /// Partial hooks: optional extension points; with no implementation C# drops the calls from
        /// the setter.
        /// </summary>
        partial void OnNIV_IDChanging(global::System.Int64 value);
        partial void OnNIV_IDChanged();
    
        /// <summary>
        /// Scalar id stored alongside the tableau navigation property further down; this setter
        /// alone does not touch the RelationshipManager.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int64 TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                // No equality guard here, so assigning the current value still runs the hooks and
                // both notifications.
                OnTAB_IDChanging(value);
                ReportPropertyChanging("TAB_ID");
                _TAB_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_ID");
                OnTAB_IDChanged();
            }
        }
        private global::System.Int64 _TAB_ID;
        partial void OnTAB_IDChanging(global::System.Int64 value);
        partial void OnTAB_IDChanged();
    
        /// <summary>
        /// Scalar id kept next to the niveau_ref navigation property; like TAB_ID it is written
        /// only to its own field here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int64 NIVREF_ID
        {
            get
            {
                return _NIVREF_ID;
            }
            set
            {
                OnNIVREF_IDChanging(value);
                ReportPropertyChanging("NIVREF_ID");
                _NIVREF_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NIVREF_ID");
                OnNIVREF_IDChanged();
            }
        }
        private global::System.Int64 _NIVREF_ID;
        partial void OnNIVREF_IDChanging(global::System.Int64 value);
        partial void OnNIVREF_IDChanged();
    
        /// <summary>
        /// Non-nullable DateTime: a niveau made with new niveau() rather than Createniveau keeps
        /// DateTime.MinValue here until assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime NIV_DT_HEURE
        {
            get
            {
                return _NIV_DT_HEURE;
            }
            set
            {
                OnNIV_DT_HEUREChanging(value);
                ReportPropertyChanging("NIV_DT_HEURE");
                _NIV_DT_HEURE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NIV_DT_HEURE");
                OnNIV_DT_HEUREChanged();
            }
        }
        private global::System.DateTime _NIV_DT_HEURE;
        partial void OnNIV_DT_HEUREChanging(global::System.DateTime value);
        partial void OnNIV_DT_HEUREChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String NIV_LB_LIEU
        {
            get
            {
                return _NIV_LB_LIEU;
            }
            set
            {
                OnNIV_LB_LIEUChanging(value);
                ReportPropertyChanging("NIV_LB_LIEU");
                // The true argument allows null, which matches IsNullable=true on the attribute.
                _NIV_LB_LIEU = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("NIV_LB_LIEU");
                OnNIV_LB_LIEUChanged();
            }
        }
        private global::System.String _NIV_LB_LIEU;
        partial void OnNIV_LB_LIEUChanging(global::System.String value);
        partial void OnNIV_LB_LIEUChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String NIV_CM
        {
            get
            {
                return _NIV_CM;
            }
            set
            {
                OnNIV_CMChanging(value);
                ReportPropertyChanging("NIV_CM");
                // Same nullable-string handling as NIV_LB_LIEU: null is accepted and stored as is.
                _NIV_CM = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("NIV_CM");
                OnNIV_CMChanged();
            }
        }
        private global::System.String _NIV_CM;
        partial void OnNIV_CMChanging(global::System.String value);
        partial void OnNIV_CMChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// Classement rows related to this niveau through FK_CLASSEMENT_NIVEAU; the getter returns
        /// the RelationshipManager's collection, so adding to it relates the new item to this
        /// niveau.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMember()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CLASSEMENT_NIVEAU", "classement")]
        public EntityCollection<classement> classements
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<classement>("miteroModel.FK_CLASSEMENT_NIVEAU", "classement");
            }
            set
            {
                // Null is ignored rather than clearing the collection; a non-null value goes to
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<classement>("miteroModel.FK_CLASSEMENT_NIVEAU", "classement", value);
                }
            }
        }
    
        /// <summary>
        /// The niveau_ref this niveau points to through FK_NIVEAU_NIVEAU_REF; reading it returns
        /// null when nothing is attached or loaded.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMember()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_NIVEAU_NIVEAU_REF", "niveau_ref")]
        public niveau_ref niveau_ref
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_NIVEAU_NIVEAU_REF", "niveau_ref").Value;
            }
            // Assigning through Value sets or, with null, removes the relationship in the object
            // context.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_NIVEAU_NIVEAU_REF", "niveau_ref").Value = value;
            }
        }

        /// <summary>
        /// The EntityReference behind niveau_ref, for Load, IsLoaded or EntityKey access; hidden
        /// from designer property grids.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<niveau_ref> niveau_refReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_NIVEAU_NIVEAU_REF", "niveau_ref");
            }
            set
            {
                // Only a non-null EntityReference is passed to InitializeRelatedReference; null
                // leaves the current one in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<niveau_ref>("miteroModel.FK_NIVEAU_NIVEAU_REF", "niveau_ref", value);
                }
            }
        }
    
        /// <summary>
        /// The tableau linked through FK_NIVEAU_TABLEAU; like niveau_ref it returns null when no
        /// related entity is attached or loaded.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMember()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_NIVEAU_TABLEAU", "tableau")]
        public tableau tableau
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_NIVEAU_TABLEAU", "tableau").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_NIVEAU_TABLEAU", "tableau").Value = value;
            }
        }

        /// <summary>
        /// EntityReference form of tableau, resolved under the same association name, so both
        /// properties reflect the same relationship.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<tableau> tableauReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_NIVEAU_TABLEAU", "tableau");
            }
            set
            {
                // A null assignment is ignored here as well.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau>("miteroModel.FK_NIVEAU_TABLEAU", "tableau", value);
                }
            }
        }
    
        /// <summary>
        /// Tableau_partie rows related through FK_TABLEAU_PARTIE_NIVEAU; the getter returns the
        /// RelationshipManager's live collection rather than a copy held in a field.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMember()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_NIVEAU", "tableau_partie")]
        public EntityCollection<tableau_partie> tableau_parties
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_NIVEAU", "tableau_partie");
            }
            set
            {
                // A null collection is ignored; a non-null one is handed to
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_NIVEAU", "tableau_partie", value);
                }
            }
        }

        #endregion

    }
}
