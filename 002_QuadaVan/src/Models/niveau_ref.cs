/*
 * Maps one entity of the miteroModel conceptual model onto a change-tracked Entity Framework
 * object. Scalar properties hold column values, and navigation properties reach related rows
 * through the RelationshipManager inherited from EntityObject. Every scalar setter follows the
 * same order: a partial Changing hook, ReportPropertyChanging, a validated store into the backing
 * field, ReportPropertyChanged, then a partial Changed hook, so the change tracker sees the old
 * value before it is replaced. The FK_NIVEAU_REF_NIVEAU_REF relationship links instances of this
 * class to one another, with one collection end and one single-reference end. Createniveau_ref
 * builds a new instance with every non-nullable scalar filled in.
 */
namespace QuadaVan.Models
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="niveau_ref")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class niveau_ref : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long NIVREF_ID
        {
            // Entity key: the attribute sets EntityKeyProperty=true, so the state manager
            // identifies the row by this value. The getter only returns the backing field.
            get
            {
                return _NIVREF_ID;
            }
            set
            {
                // This equality guard turns an assignment of the current value into a no-op, with
                // no hooks and no notifications. A new instance starts with 0 here, so
                // Createniveau_ref(0, ...) leaves the key at 0 and reports nothing, while
                // Createniveau_ref(5, ...) runs the whole sequence once. Entity Framework rejects
                // a real key change on an attached entity when ReportPropertyChanging is called,
                // so the guard lets same-value writes through without touching it.
                if (_NIVREF_ID != value)
                {
                    // If no other part of this partial class implements the hook, the language
                    // drops this call, including evaluation of its argument. An implementation
                    // still sees the old value in _NIVREF_ID and can compare it with the incoming
                    // one.
                    OnNIVREF_IDChanging(value);
                    // Must come before the field is written, because the tracker records the
                    // current value here. It must also be paired with the ReportPropertyChanged
                    // call below.
                    ReportPropertyChanging("NIVREF_ID");
                    // For a non-nullable value type, SetValidValue returns its argument as is, so
                    // no check happens for longs.
                    _NIVREF_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NIVREF_ID");
                    // Runs only after the change has been reported, so an implementation reads the
                    // new value.
                    OnNIVREF_IDChanged();
                }
            }
        }
        /// <summary>
        /// Only the property setter reports changes; a direct write to this field stays invisible
        /// to the change tracker.
        /// </summary>
        private long _NIVREF_ID;
        /// <summary>
        /// Optional extension points for the key; if they are left unimplemented, the setter
        /// behaves as if they were absent.
        /// </summary>
        partial void OnNIVREF_IDChanging(long value);
        partial void OnNIVREF_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long TABREF_ID
        {
            // Non-key, non-nullable column. Unlike the key setter, this one has no equality guard,
            // so assigning the same value still fires both hooks and both notifications.
            get
            {
                return _TABREF_ID;
            }
            set
            {
                // The field still holds the previous value during this hook.
                OnTABREF_IDChanging(value);
                ReportPropertyChanging("TABREF_ID");
                _TABREF_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABREF_ID");
                OnTABREF_IDChanged();
            }
        }
        private long _TABREF_ID;
        partial void OnTABREF_IDChanging(long value);
        partial void OnTABREF_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string NIVREF_CD
        {
            // Non-nullable string column, enforced by the setter rather than by the type.
            get
            {
                return _NIVREF_CD;
            }
            set
            {
                OnNIVREF_CDChanging(value);
                ReportPropertyChanging("NIVREF_CD");
                // The false argument declares the property non-nullable, so a null makes
                // SetValidValue throw ConstraintException. At that point ReportPropertyChanging
                // has already run, but the field and ReportPropertyChanged have not, so the old
                // value survives.
                _NIVREF_CD = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("NIVREF_CD");
                OnNIVREF_CDChanged();
            }
        }
        private string _NIVREF_CD;
        partial void OnNIVREF_CDChanging(string value);
        partial void OnNIVREF_CDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string NIVREF_LB
        {
            // Same non-null rule as NIVREF_CD, applied in its own setter.
            get
            {
                return _NIVREF_LB;
            }
            set
            {
                OnNIVREF_LBChanging(value);
                ReportPropertyChanging("NIVREF_LB");
                // A null label throws here before the field changes.
                _NIVREF_LB = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("NIVREF_LB");
                OnNIVREF_LBChanged();
            }
        }
        private string _NIVREF_LB;
        partial void OnNIVREF_LBChanging(string value);
        partial void OnNIVREF_LBChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int NIVREF_NB
        {
            // Non-nullable int, so every instance has a value; a new one starts at 0 until set.
            get
            {
                return _NIVREF_NB;
            }
            set
            {
                OnNIVREF_NBChanging(value);
                ReportPropertyChanging("NIVREF_NB");
                _NIVREF_NB = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NIVREF_NB");
                OnNIVREF_NBChanged();
            }
        }
        private int _NIVREF_NB;
        partial void OnNIVREF_NBChanging(int value);
        partial void OnNIVREF_NBChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<short> NIVREF_BL_DEPART
        {
            // Nullable column (IsNullable=true), so null is a legal value and is stored as given.
            // The factory never sets it, so new instances hold null.
            get
            {
                return _NIVREF_BL_DEPART;
            }
            set
            {
                OnNIVREF_BL_DEPARTChanging(value);
                ReportPropertyChanging("NIVREF_BL_DEPART");
                // The Nullable<short> overload of SetValidValue accepts null, unlike the string
                // overload called with false.
                _NIVREF_BL_DEPART = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NIVREF_BL_DEPART");
                OnNIVREF_BL_DEPARTChanged();
            }
        }
        private global::System.Nullable<short> _NIVREF_BL_DEPART;
        partial void OnNIVREF_BL_DEPARTChanging(global::System.Nullable<short> value);
        partial void OnNIVREF_BL_DEPARTChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> NIVREF_NIVREF_ID
        {
            // Held as a plain nullable scalar. No code in this class writes it when niveau_ref2
            // changes or reads it to find niveau_ref2, so here the two are set separately.
            get
            {
                return _NIVREF_NIVREF_ID;
            }
            set
            {
                OnNIVREF_NIVREF_IDChanging(value);
                ReportPropertyChanging("NIVREF_NIVREF_ID");
                _NIVREF_NIVREF_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NIVREF_NIVREF_ID");
                OnNIVREF_NIVREF_IDChanged();
            }
        }
        private global::System.Nullable<long> _NIVREF_NIVREF_ID;
        partial void OnNIVREF_NIVREF_IDChanging(global::System.Nullable<long> value);
        partial void OnNIVREF_NIVREF_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<short> BL_MAJ
        {
            // Another nullable short with the same unguarded setter pattern; null is allowed and
            // is the initial value.
            get
            {
                return _BL_MAJ;
            }
            set
            {
                OnBL_MAJChanging(value);
                ReportPropertyChanging("BL_MAJ");
                _BL_MAJ = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BL_MAJ");
                OnBL_MAJChanged();
            }
        }
        private global::System.Nullable<short> _BL_MAJ;
        partial void OnBL_MAJChanging(global::System.Nullable<short> value);
        partial void OnBL_MAJChanged();

        #endregion

    
        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_NIVEAU_NIVEAU_REF", "niveau")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<niveau> niveaux
        {
            // Resolves the collection by the relationship name and end role passed as strings.
            // These must match the navigation attribute above and the model metadata, and a
            // mismatch fails only when the getter runs.
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<niveau>("miteroModel.FK_NIVEAU_NIVEAU_REF", "niveau");
            }
            set
            {
                // A null assignment is ignored and leaves the current collection in place. A
                // non-null one goes to InitializeRelatedCollection, which gives the DataContract
                // serializer a way to supply this DataMember when deserializing.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<niveau>("miteroModel.FK_NIVEAU_NIVEAU_REF", "niveau", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_NIVEAU_REF_NIVEAU_REF", "niveau_ref1")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<niveau_ref> niveau_ref1
        {
            get
            {
                // Collection end of the self-referencing FK_NIVEAU_REF_NIVEAU_REF relationship. Y
                // is in X.niveau_ref1 exactly when Y.niveau_ref2 is X, so one instance can appear
                // here and also hold its own niveau_ref2.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<niveau_ref>("miteroModel.FK_NIVEAU_REF_NIVEAU_REF", "niveau_ref1");
            }
            set
            {
                // Same null-ignoring initialization as niveaux, on the niveau_ref1 role.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<niveau_ref>("miteroModel.FK_NIVEAU_REF_NIVEAU_REF", "niveau_ref1", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<niveau_ref> niveau_ref2Reference
        {
            get
            {
                // Returns the EntityReference wrapper for the single-valued niveau_ref role.
                // Callers use it for Load or EntityKey, which the plain niveau_ref2 property does
                // not offer. Browsable(false) keeps it out of designers and property grids.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_NIVEAU_REF_NIVEAU_REF", "niveau_ref");
            }
            set
            {
                // A null assignment is ignored; otherwise the given reference object is installed
                // for the niveau_ref role.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<niveau_ref>("miteroModel.FK_NIVEAU_REF_NIVEAU_REF", "niveau_ref", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_NIVEAU_REF_NIVEAU_REF", "niveau_ref")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public niveau_ref niveau_ref2
        {
            get
            {
                // Reads Value from the same EntityReference that niveau_ref2Reference returns, so
                // both properties describe one relationship end.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_NIVEAU_REF_NIVEAU_REF", "niveau_ref").Value;
            }
            // Assigning links this instance to another through the relationship manager, which
            // also updates the opposite niveau_ref1 collection. Assigning null removes the link.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_NIVEAU_REF_NIVEAU_REF", "niveau_ref").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<tableau_ref> tableau_refReference
        {
            get
            {
                // Same wrapper pattern as niveau_ref2Reference, for the FK_NIVEAU_REF_TABLEAU_REF
                // relationship.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_ref>("miteroModel.FK_NIVEAU_REF_TABLEAU_REF", "tableau_ref");
            }
            set
            {
                // A null assignment is skipped, as in the other navigation setters.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau_ref>("miteroModel.FK_NIVEAU_REF_TABLEAU_REF", "tableau_ref", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_NIVEAU_REF_TABLEAU_REF", "tableau_ref")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public tableau_ref tableau_ref
        {
            get
            {
                // Read through the relationship manager, not from TABREF_ID. This class contains
                // no code that keeps the scalar and this reference in step.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_ref>("miteroModel.FK_NIVEAU_REF_TABLEAU_REF", "tableau_ref").Value;
            }
            // Writing Value changes the relationship; the TABREF_ID setter is not called from
            // here.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_ref>("miteroModel.FK_NIVEAU_REF_TABLEAU_REF", "tableau_ref").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute()]
            [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_REF_NIVEAU_REF", "partie_ref")]
            [global::System.Xml.Serialization.XmlIgnoreAttribute()]
            [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<partie_ref> partie_refs
        {
            get
            {
                // Collection of partie_ref rows on the partie_ref end of FK_PARTIE_REF_NIVEAU_REF,
                // found by string names like the other navigation properties.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<partie_ref>("miteroModel.FK_PARTIE_REF_NIVEAU_REF", "partie_ref");
            }
            set
            {
                // Null is ignored, so this setter cannot clear the collection.
                if((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<partie_ref>("miteroModel.FK_PARTIE_REF_NIVEAU_REF", "partie_ref", value);
                }
            }
        }

        #endregion

    
        #region Factory Method
    
        /// <summary>
        /// Create a new niveau_ref object.
        /// </summary>
        /// <param name="nIVREF_ID">Initial value of the NIVREF_ID property.</param>
        /// <param name="tABREF_ID">Initial value of the TABREF_ID property.</param>
        /// <param name="nIVREF_CD">Initial value of the NIVREF_CD property.</param>
        /// <param name="nIVREF_LB">Initial value of the NIVREF_LB property.</param>
        /// <param name="nIVREF_NB">Initial value of the NIVREF_NB property.</param>
        public static niveau_ref Createniveau_ref(long nIVREF_ID, long tABREF_ID, string nIVREF_CD, string nIVREF_LB, int nIVREF_NB)
        {
            // Fills the new instance through the property setters rather than the fields, so each
            // value passes through validation and the hooks. The instance is not attached to any
            // context here.
            niveau_ref niveau_ref = new niveau_ref();
            // A key of 0 equals the field's default, so the guarded setter does nothing in that
            // case.
            niveau_ref.NIVREF_ID = nIVREF_ID;
            niveau_ref.TABREF_ID = tABREF_ID;
            // A null code throws ConstraintException here, and the partly filled object is never
            // returned. For example, Createniveau_ref(1, 2, null, "x", 3) fails at this line after
            // NIVREF_ID and TABREF_ID were already set.
            niveau_ref.NIVREF_CD = nIVREF_CD;
            niveau_ref.NIVREF_LB = nIVREF_LB;
            // The last required scalar; nullable columns and navigation properties are not set by
            // this method.
            niveau_ref.NIVREF_NB = nIVREF_NB;
            return niveau_ref;
        }

        #endregion
    }

    #endregion

}
