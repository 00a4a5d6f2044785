/*
 * Maps one row of the tour entity in the miteroModel conceptual model onto an Entity Framework
 * EntityObject, so an ObjectContext can track, load and save it. Each scalar property follows the
 * same setter sequence: a partial Changing hook, then ReportPropertyChanging, then validation and
 * storage through StructuralObject.SetValidValue, then ReportPropertyChanged, then a partial
 * Changed hook. That sequence keeps the change tracker and any listeners in step with the backing
 * field. Relationships to division, grille_rencontre, inscription and tableau are not stored in
 * fields. Each access resolves them through the RelationshipManager, keyed by relationship and
 * role names that must match the model.
 */
using System;
using System.ComponentModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.EntityClient;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="tour")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tour : EntityObject
    {
        /// <summary>
        /// TOUR_ID is the entity key. EntityKeyProperty=true makes it the value the object services
        /// use to build this tour's EntityKey, and IsNullable=false gives it no null state, so an
        /// unset key reads as 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 TOUR_ID
        {
            get
            {
                return _TOUR_ID;
            }
            set
            {
                // Only the key setter compares before writing, so assigning the value it already
                // holds raises nothing. Entity Framework refuses a real change to the key of an
                // entity attached to a context, but a same-value assignment passes harmlessly
                // through this guard. For example, Createtour(0, …) leaves the default 0 in place
                // with no notification.
                if (_TOUR_ID != value)
                {
                    // The Changing hook runs first, while the field still holds the old value, so
                    // an implementation can inspect or reject the incoming value before the
                    // tracker hears of it.
                    OnTOUR_IDChanging(value);
                    // ReportPropertyChanging must come before the write and ReportPropertyChanged
                    // after it. The first lets the change tracker capture the original value; the
                    // second records the property as modified and raises PropertyChanged.
                    // Reordering them would record the wrong original.
                    ReportPropertyChanging("TOUR_ID");
                    // For a non-nullable value type, SetValidValue returns the value unchanged, so
                    // this step cannot fail.
                    _TOUR_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TOUR_ID");
                    // The Changed hook runs last, after the new value is stored and reported, so
                    // it sees the final state.
                    OnTOUR_IDChanged();
                }
            }
        }
        /// <summary>
        /// Writing this field directly skips both reports, so the context would neither see the
        /// edit nor save it; members here always go through the property.
        /// </summary>
        private global::System.Int64 _TOUR_ID;
        /// <summary>
        /// This partial method has no body here. If no part of the class implements it, the call in
        /// the setter and the evaluation of its argument are removed.
        /// </summary>
        partial void OnTOUR_IDChanging(global::System.Int64 value);
        partial void OnTOUR_IDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DIV_ID
        {
            get
            {
                return _DIV_ID;
            }
            set
            {
                // DIV_ID and every other non-key scalar in this class lack the equality guard, so
                // assigning the same value still runs both hooks and both change reports.
                OnDIV_IDChanging(value);
                ReportPropertyChanging("DIV_ID");
                _DIV_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DIV_ID");
                OnDIV_IDChanged();
            }
        }
        private global::System.Int64 _DIV_ID;
        partial void OnDIV_IDChanging(global::System.Int64 value);
        partial void OnDIV_IDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TOUR_LB
        {
            get
            {
                return _TOUR_LB;
            }
            set
            {
                OnTOUR_LBChanging(value);
                ReportPropertyChanging("TOUR_LB");
                // Passing true as the second argument tells SetValidValue that null is allowed,
                // matching IsNullable=true in the attribute; with false, as for TCLST_LB in
                // type_classement, a null would throw.
                _TOUR_LB = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TOUR_LB");
                OnTOUR_LBChanged();
            }
        }
        private global::System.String _TOUR_LB;
        partial void OnTOUR_LBChanging(global::System.String value);
        partial void OnTOUR_LBChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> TOUR_NB_GROUPE
        {
            get
            {
                return _TOUR_NB_GROUPE;
            }
            set
            {
                OnTOUR_NB_GROUPEChanging(value);
                ReportPropertyChanging("TOUR_NB_GROUPE");
                // Nullable value types go through the Nullable overload of SetValidValue, which
                // accepts null, so a count can be cleared as well as set.
                _TOUR_NB_GROUPE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_NB_GROUPE");
                OnTOUR_NB_GROUPEChanged();
            }
        }
        private Nullable<global::System.Int32> _TOUR_NB_GROUPE;
        partial void OnTOUR_NB_GROUPEChanging(Nullable<global::System.Int32> value);
        partial void OnTOUR_NB_GROUPEChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> TOUR_NB_POULE
        {
            get
            {
                return _TOUR_NB_POULE;
            }
            set
            {
                OnTOUR_NB_POULEChanging(value);
                ReportPropertyChanging("TOUR_NB_POULE");
                _TOUR_NB_POULE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_NB_POULE");
                OnTOUR_NB_POULEChanged();
            }
        }
        private Nullable<global::System.Int32> _TOUR_NB_POULE;
        partial void OnTOUR_NB_POULEChanging(Nullable<global::System.Int32> value);
        partial void OnTOUR_NB_POULEChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> TOUR_NB_JOUEUR
        {
            get
            {
                return _TOUR_NB_JOUEUR;
            }
            set
            {
                OnTOUR_NB_JOUEURChanging(value);
                ReportPropertyChanging("TOUR_NB_JOUEUR");
                _TOUR_NB_JOUEUR = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_NB_JOUEUR");
                OnTOUR_NB_JOUEURChanged();
            }
        }
        private Nullable<global::System.Int32> _TOUR_NB_JOUEUR;
        partial void OnTOUR_NB_JOUEURChanging(Nullable<global::System.Int32> value);
        partial void OnTOUR_NB_JOUEURChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> TOUR_NB_JOUEUR_DESC
        {
            get
            {
                return _TOUR_NB_JOUEUR_DESC;
            }
            set
            {
                OnTOUR_NB_JOUEUR_DESCChanging(value);
                ReportPropertyChanging("TOUR_NB_JOUEUR_DESC");
                _TOUR_NB_JOUEUR_DESC = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_NB_JOUEUR_DESC");
                OnTOUR_NB_JOUEUR_DESCChanged();
            }
        }
        private Nullable<global::System.Int32> _TOUR_NB_JOUEUR_DESC;
        partial void OnTOUR_NB_JOUEUR_DESCChanging(Nullable<global::System.Int32> value);
        partial void OnTOUR_NB_JOUEUR_DESCChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> TOUR_NB_JOUEUR_MONT
        {
            get
            {
                return _TOUR_NB_JOUEUR_MONT;
            }
            set
            {
                OnTOUR_NB_JOUEUR_MONTChanging(value);
                ReportPropertyChanging("TOUR_NB_JOUEUR_MONT");
                _TOUR_NB_JOUEUR_MONT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_NB_JOUEUR_MONT");
                OnTOUR_NB_JOUEUR_MONTChanged();
            }
        }
        private Nullable<global::System.Int32> _TOUR_NB_JOUEUR_MONT;
        partial void OnTOUR_NB_JOUEUR_MONTChanging(Nullable<global::System.Int32> value);
        partial void OnTOUR_NB_JOUEUR_MONTChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> TOUR_DT
        {
            get
            {
                return _TOUR_DT;
            }
            set
            {
                OnTOUR_DTChanging(value);
                ReportPropertyChanging("TOUR_DT");
                _TOUR_DT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_DT");
                OnTOUR_DTChanged();
            }
        }
        private Nullable<global::System.DateTime> _TOUR_DT;
        partial void OnTOUR_DTChanging(Nullable<global::System.DateTime> value);
        partial void OnTOUR_DTChanged();

        /// <summary>
        /// Nothing in this class fills the modifying user or the creation and modification dates;
        /// they change only when a caller assigns them.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TOUR_LB_USER_MODIF
        {
            get
            {
                return _TOUR_LB_USER_MODIF;
            }
            set
            {
                OnTOUR_LB_USER_MODIFChanging(value);
                ReportPropertyChanging("TOUR_LB_USER_MODIF");
                _TOUR_LB_USER_MODIF = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TOUR_LB_USER_MODIF");
                OnTOUR_LB_USER_MODIFChanged();
            }
        }
        private global::System.String _TOUR_LB_USER_MODIF;
        partial void OnTOUR_LB_USER_MODIFChanging(global::System.String value);
        partial void OnTOUR_LB_USER_MODIFChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> TOUR_DT_MODIFICATION
        {
            get
            {
                return _TOUR_DT_MODIFICATION;
            }
            set
            {
                OnTOUR_DT_MODIFICATIONChanging(value);
                ReportPropertyChanging("TOUR_DT_MODIFICATION");
                _TOUR_DT_MODIFICATION = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_DT_MODIFICATION");
                OnTOUR_DT_MODIFICATIONChanged();
            }
        }
        private Nullable<global::System.DateTime> _TOUR_DT_MODIFICATION;
        partial void OnTOUR_DT_MODIFICATIONChanging(Nullable<global::System.DateTime> value);
        partial void OnTOUR_DT_MODIFICATIONChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> TOUR_DT_CREATION
        {
            get
            {
                return _TOUR_DT_CREATION;
            }
            set
            {
                OnTOUR_DT_CREATIONChanging(value);
                ReportPropertyChanging("TOUR_DT_CREATION");
                _TOUR_DT_CREATION = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_DT_CREATION");
                OnTOUR_DT_CREATIONChanged();
            }
        }
        private Nullable<global::System.DateTime> _TOUR_DT_CREATION;
        partial void OnTOUR_DT_CREATIONChanging(Nullable<global::System.DateTime> value);
        partial void OnTOUR_DT_CREATIONChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> GRIL_ID_RENC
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
        private Nullable<global::System.Int64> _GRIL_ID_RENC;
        partial void OnGRIL_ID_RENCChanging(Nullable<global::System.Int64> value);
        partial void OnGRIL_ID_RENCChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> TOUR_BL_CLOTURE
        {
            get
            {
                return _TOUR_BL_CLOTURE;
            }
            set
            {
                OnTOUR_BL_CLOTUREChanging(value);
                ReportPropertyChanging("TOUR_BL_CLOTURE");
                _TOUR_BL_CLOTURE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_BL_CLOTURE");
                OnTOUR_BL_CLOTUREChanged();
            }
        }
        private Nullable<global::System.Int16> _TOUR_BL_CLOTURE;
        partial void OnTOUR_BL_CLOTUREChanging(Nullable<global::System.Int16> value);
        partial void OnTOUR_BL_CLOTUREChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> TOUR_NM
        {
            get
            {
                return _TOUR_NM;
            }
            set
            {
                OnTOUR_NMChanging(value);
                ReportPropertyChanging("TOUR_NM");
                _TOUR_NM = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TOUR_NM");
                OnTOUR_NMChanged();
            }
        }
        private Nullable<global::System.Int32> _TOUR_NM;
        partial void OnTOUR_NMChanging(Nullable<global::System.Int32> value);
        partial void OnTOUR_NMChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DIV_DIV_LB
        {
            get
            {
                return _DIV_DIV_LB;
            }
            set
            {
                OnDIV_DIV_LBChanging(value);
                ReportPropertyChanging("DIV_DIV_LB");
                _DIV_DIV_LB = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DIV_DIV_LB");
                OnDIV_DIV_LBChanged();
            }
        }
        private global::System.String _DIV_DIV_LB;
        partial void OnDIV_DIV_LBChanging(global::System.String value);
        partial void OnDIV_DIV_LBChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DIV2_DIV_LB
        {
            get
            {
                return _DIV2_DIV_LB;
            }
            set
            {
                OnDIV2_DIV_LBChanging(value);
                ReportPropertyChanging("DIV2_DIV_LB");
                _DIV2_DIV_LB = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DIV2_DIV_LB");
                OnDIV2_DIV_LBChanged();
            }
        }
        private global::System.String _DIV2_DIV_LB;
        partial void OnDIV2_DIV_LBChanging(global::System.String value);
        partial void OnDIV2_DIV_LBChanged();

        #region Navigation Properties
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the XML and SOAP serializers from walking into related
        /// entities. DataMember keeps the link in data contract serialization, where
        /// IsReference=true on the class writes each entity once and refers back to it, so cycles
        /// in the object graph do not recurse.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TOUR_DIVISION", "division")]
        public division division
        {
            get
            {
                // The division is not cached in a field. Each read asks the RelationshipManager
                // for the EntityReference by relationship and role name and returns its Value,
                // which is null when no related division is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<division>("miteroModel.FK_TOUR_DIVISION", "division").Value;
            }
            // Assigning through Value changes the relationship itself, and assigning null removes
            // the link to the current division.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<division>("miteroModel.FK_TOUR_DIVISION", "division").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, so callers can Load it, test IsLoaded or read its
        /// EntityKey; Browsable(false) hides it from property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<division> divisionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<division>("miteroModel.FK_TOUR_DIVISION", "division");
            }
            set
            {
                // A null assignment is ignored, leaving the existing reference in place. A
                // non-null one is attached through InitializeRelatedReference, which lets a
                // deserialized EntityReference be restored into this entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<division>("miteroModel.FK_TOUR_DIVISION", "division", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TOUR_GRILLE_RENCONTRE", "grille_rencontre")]
        public grille_rencontre grille_rencontre
        {
            get
            {
                // Same lookup as division, over the FK_TOUR_GRILLE_RENCONTRE relationship; the
                // relationship and role name strings must match the model exactly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_TOUR_GRILLE_RENCONTRE", "grille_rencontre").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_TOUR_GRILLE_RENCONTRE", "grille_rencontre").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<grille_rencontre> grille_rencontreReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<grille_rencontre>("miteroModel.FK_TOUR_GRILLE_RENCONTRE", "grille_rencontre");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<grille_rencontre>("miteroModel.FK_TOUR_GRILLE_RENCONTRE", "grille_rencontre", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_TOUR", "inscription")]
        public EntityCollection<inscription> inscriptions
        {
            get
            {
                // GetRelatedCollection returns the tracked collection for this relationship,
                // creating it when needed, so it is not null but may be empty until loaded. Adding
                // or removing items here changes relationships that the context will save.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_TOUR", "inscription");
            }
            set
            {
                // As with the references, null is ignored and a non-null collection is attached
                // through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_TOUR", "inscription", value);
                }
            }
        }
        /// <summary>
        /// A second collection of the same inscription type, reached through the separate
        /// FK_INSCRIPTION_TOUR_PREC relationship. It is tracked apart from inscriptions, so editing
        /// one leaves the other unchanged.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_INSCRIPTION_TOUR_PREC", "inscription")]
        public EntityCollection<inscription> inscription_PRECs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_TOUR_PREC", "inscription");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<inscription>("miteroModel.FK_INSCRIPTION_TOUR_PREC", "inscription", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_TOUR", "tableau")]
        public EntityCollection<tableau> tableaux
        {
            get
            {
                // Tableaux linked by FK_TABLEAU_TOUR, with the same lookup and loading behaviour
                // as the inscription collections.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tableau>("miteroModel.FK_TABLEAU_TOUR", "tableau");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tableau>("miteroModel.FK_TABLEAU_TOUR", "tableau", value);
                }
            }
        }

        #endregion
        #region Factory Method
    
        /// <summary>
        /// Create a new tour object.
        /// </summary>
        /// <param name="tOUR_ID">Initial value of the TOUR_ID property.</param>
        /// <param name="dIV_ID">Initial value of the DIV_ID property.</param>
        public static tour Createtour(global::System.Int64 tOUR_ID, global::System.Int64 dIV_ID)
        {
            // Sets only the two non-nullable scalars through their properties, so every nullable
            // scalar stays null and no relationship is set. Because of the key guard,
            // Createtour(0, 7) raises no TOUR_ID notification, while DIV_ID, which has no guard,
            // reports its change whatever value it gets.
            tour tour = new tour();
            tour.TOUR_ID = tOUR_ID;
            tour.DIV_ID = dIV_ID;
            return tour;
        }

        #endregion
    }
}
