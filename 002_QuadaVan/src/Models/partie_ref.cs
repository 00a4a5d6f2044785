/*
 * Maps one row of the partie_ref entity type of the miteroModel conceptual model onto an Entity
 * Framework EntityObject, so an object context can track, save and serialize it. Scalar columns
 * live in private fields that the matching properties read and write. Each setter wraps its write
 * in ReportPropertyChanging and ReportPropertyChanged, so the tracker sees the old value before it
 * is replaced. The navigation properties hold no state of their own: they ask the
 * RelationshipManager for a niveau_ref reference, two self-referencing parent/child associations
 * and a tableau_partie collection. Createpartie_ref builds a detached instance with only the two
 * non-nullable columns set.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    /// <summary>
    /// DataContract with IsReference = true makes the serializer write each instance once and refer
    /// back to it after that. This lets a graph holding the parent and child links of this type
    /// round-trip without looping on its cycles. The Edm attribute binds the class by name to the
    /// partie_ref type of miteroModel, so renaming either side breaks the mapping.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="partie_ref")]
    public class partie_ref : EntityObject
    {
        #region Fields (22) 

        /// <summary>
        /// Backing fields for the scalar properties. Only the first two are non-nullable value
        /// types, matching the IsNullable = false columns. A newly constructed object therefore
        /// holds 0 in both and null in all the others until a setter runs.
        /// </summary>
        private long _RPARTI_ID_PARTIE_REF;
        private long _NIVREF_ID;
        private long? _PAR_RPARTI_ID_PARTIE_REF;
        private long? _PAR2_RPARTI_ID_PARTIE_REF;
        private int? _RPARTI_NM_RANG1;
        private int? _RPARTI_NM_RANG2;
        private int? _RPARTI_NM_ORDRE_REF;
        private int? _RPARTI_NM_PARTIE_REF;
        private string _RPARTI_FG_PARTIE_1;
        private int? _RPARTI_NM_CLST_VAINQUEUR;
        private int? _RPARTI_NM_POULE1;
        private int? _RPARTI_NM_CLASSEMENT1;
        private int? _RPARTI_NM_POULE2;
        private int? _RPARTI_NM_CLASSEMENT2;
        private int? _RPARTI_NM_POSITION1;
        private int? _RPARTI_NM_POSITION2;
        private string _RPARTI_FG_PARTIE_2;
        private int? _RPARTI_NM_CLST_PERDANT;
        private string _RPARTI_FG_PARTIE_REF;
        private string _RPARTI_NM_CLST_REF;
        private short? _BL_MAJ;
        private short? _RPARTI_BL_CLST_NONJOUEE;

        #endregion Fields 

        #region Properties (22) 

        /// <summary>
        /// Entity key of the row. Unlike every other setter here, this one raises change
        /// notifications only when the value actually differs, so assigning the current key again
        /// does nothing. The framework rejects a change to a key member once the entity is tracked,
        /// and the check lets a caller write back an identical key without reaching that rejection.
        /// Example: on a new object the field is 0; setting 7 fires both events and stores 7, and
        /// setting 7 again does nothing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long RPARTI_ID_PARTIE_REF
        {
            get
            {
                return _RPARTI_ID_PARTIE_REF;
            }
            set
            {
                if (_RPARTI_ID_PARTIE_REF != value)
                {
                    ReportPropertyChanging("RPARTI_ID_PARTIE_REF");
                    _RPARTI_ID_PARTIE_REF = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RPARTI_ID_PARTIE_REF");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long NIVREF_ID
        {
            get
            {
                return _NIVREF_ID;
            }
            set
            {
                // Setters other than the key's report the change unconditionally, so assigning the
                // value already held still goes through the tracker and can mark the property
                // modified. Changing is raised before the write so the original value is still
                // readable; Changed is raised after it.
                ReportPropertyChanging("NIVREF_ID");
                _NIVREF_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NIVREF_ID");
            }
        }

        /// <summary>
        /// Nullable, so null is a legal stored value. StructuralObject.SetValidValue hands nullable
        /// values back unchanged, null included.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PAR_RPARTI_ID_PARTIE_REF
        {
            get
            {
                return _PAR_RPARTI_ID_PARTIE_REF;
            }
            set
            {
                ReportPropertyChanging("PAR_RPARTI_ID_PARTIE_REF");
                _PAR_RPARTI_ID_PARTIE_REF = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PAR_RPARTI_ID_PARTIE_REF");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PAR2_RPARTI_ID_PARTIE_REF
        {
            get
            {
                return _PAR2_RPARTI_ID_PARTIE_REF;
            }
            set
            {
                ReportPropertyChanging("PAR2_RPARTI_ID_PARTIE_REF");
                _PAR2_RPARTI_ID_PARTIE_REF = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PAR2_RPARTI_ID_PARTIE_REF");
            }
        }

        /// <summary>
        /// The int? properties from here on follow the same nullable pattern. None applies a range
        /// check, so any int or null is stored exactly as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_RANG1
        {
            get
            {
                return _RPARTI_NM_RANG1;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_RANG1");
                _RPARTI_NM_RANG1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_RANG1");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_RANG2
        {
            get
            {
                return _RPARTI_NM_RANG2;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_RANG2");
                _RPARTI_NM_RANG2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_RANG2");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_ORDRE_REF
        {
            get
            {
                return _RPARTI_NM_ORDRE_REF;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_ORDRE_REF");
                _RPARTI_NM_ORDRE_REF = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_ORDRE_REF");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_PARTIE_REF
        {
            get
            {
                return _RPARTI_NM_PARTIE_REF;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_PARTIE_REF");
                _RPARTI_NM_PARTIE_REF = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_PARTIE_REF");
            }
        }

        /// <summary>
        /// For strings, the second argument of SetValidValue states that the column accepts null.
        /// With true, a null assignment is stored instead of being rejected, and no length check
        /// happens at this point.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string RPARTI_FG_PARTIE_1
        {
            get
            {
                return _RPARTI_FG_PARTIE_1;
            }
            set
            {
                ReportPropertyChanging("RPARTI_FG_PARTIE_1");
                _RPARTI_FG_PARTIE_1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RPARTI_FG_PARTIE_1");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_CLST_VAINQUEUR
        {
            get
            {
                return _RPARTI_NM_CLST_VAINQUEUR;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_CLST_VAINQUEUR");
                _RPARTI_NM_CLST_VAINQUEUR = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_CLST_VAINQUEUR");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_POULE1
        {
            get
            {
                return _RPARTI_NM_POULE1;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_POULE1");
                _RPARTI_NM_POULE1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_POULE1");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_CLASSEMENT1
        {
            get
            {
                return _RPARTI_NM_CLASSEMENT1;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_CLASSEMENT1");
                _RPARTI_NM_CLASSEMENT1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_CLASSEMENT1");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_POULE2
        {
            get
            {
                return _RPARTI_NM_POULE2;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_POULE2");
                _RPARTI_NM_POULE2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_POULE2");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_CLASSEMENT2
        {
            get
            {
                return _RPARTI_NM_CLASSEMENT2;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_CLASSEMENT2");
                _RPARTI_NM_CLASSEMENT2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_CLASSEMENT2");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_POSITION1
        {
            get
            {
                return _RPARTI_NM_POSITION1;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_POSITION1");
                _RPARTI_NM_POSITION1 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_POSITION1");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_POSITION2
        {
            get
            {
                return _RPARTI_NM_POSITION2;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_POSITION2");
                _RPARTI_NM_POSITION2 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_POSITION2");
            }
        }

        /// <summary>
        /// Same nullable-string handling as RPARTI_FG_PARTIE_1, with its own backing field and its
        /// own change notifications.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string RPARTI_FG_PARTIE_2
        {
            get
            {
                return _RPARTI_FG_PARTIE_2;
            }
            set
            {
                ReportPropertyChanging("RPARTI_FG_PARTIE_2");
                _RPARTI_FG_PARTIE_2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RPARTI_FG_PARTIE_2");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? RPARTI_NM_CLST_PERDANT
        {
            get
            {
                return _RPARTI_NM_CLST_PERDANT;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_CLST_PERDANT");
                _RPARTI_NM_CLST_PERDANT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_NM_CLST_PERDANT");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string RPARTI_FG_PARTIE_REF
        {
            get
            {
                return _RPARTI_FG_PARTIE_REF;
            }
            set
            {
                ReportPropertyChanging("RPARTI_FG_PARTIE_REF");
                _RPARTI_FG_PARTIE_REF = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RPARTI_FG_PARTIE_REF");
            }
        }

        /// <summary>
        /// Although it shares the NM prefix with the int? properties, this property is a string and
        /// goes through the nullable string overload of SetValidValue.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string RPARTI_NM_CLST_REF
        {
            get
            {
                return _RPARTI_NM_CLST_REF;
            }
            set
            {
                ReportPropertyChanging("RPARTI_NM_CLST_REF");
                _RPARTI_NM_CLST_REF = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RPARTI_NM_CLST_REF");
            }
        }

        /// <summary>
        /// Nullable 16-bit column stored as given. Nothing in this class limits it to particular
        /// values.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public short? BL_MAJ
        {
            get
            {
                return _BL_MAJ;
            }
            set
            {
                ReportPropertyChanging("BL_MAJ");
                _BL_MAJ = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BL_MAJ");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public short? RPARTI_BL_CLST_NONJOUEE
        {
            get
            {
                return _RPARTI_BL_CLST_NONJOUEE;
            }
            set
            {
                ReportPropertyChanging("RPARTI_BL_CLST_NONJOUEE");
                _RPARTI_BL_CLST_NONJOUEE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RPARTI_BL_CLST_NONJOUEE");
            }
        }

        #endregion Properties 

        #region Navigation Properties

        /// <summary>
        /// Reads and writes the single related niveau_ref through the FK_PARTIE_REF_NIVEAU_REF
        /// association instead of a field. The getter returns null when no related object is loaded
        /// or attached, and a set goes through the relationship manager, which updates both ends.
        /// XmlIgnore and SoapIgnore keep the XML and SOAP serializers from walking into the related
        /// entity, while DataMember keeps it in DataContract serialization.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_REF_NIVEAU_REF", "niveau_ref")]
        public niveau_ref niveau_ref
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_PARTIE_REF_NIVEAU_REF", "niveau_ref").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_PARTIE_REF_NIVEAU_REF", "niveau_ref").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference itself, which offers Load and carries the related key even
        /// when the object is not loaded. The setter ignores null and otherwise passes the
        /// reference to InitializeRelatedReference, which joins a deserialized reference to this
        /// object's relationship manager. Browsable(false) hides it from property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<niveau_ref> niveau_refReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau_ref>("miteroModel.FK_PARTIE_REF_NIVEAU_REF", "niveau_ref");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<niveau_ref>("miteroModel.FK_PARTIE_REF_NIVEAU_REF", "niveau_ref", value);
                }
            }
        }

        /// <summary>
        /// Both ends of the self-referencing FK_PARTIE_REF_PARTIE_REF1 association are on this
        /// class: this collection is the partie_ref1 role and PARTIE_REF_PARENT1 below is the
        /// partie_ref role. Adding an object here and setting that object's PARTIE_REF_PARENT1 to
        /// this one describe the same link, and the relationship manager keeps the two in step. A
        /// null assignment is ignored.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_REF_PARTIE_REF1", "partie_ref1")]
        public EntityCollection<partie_ref> PARTIE_REF_CHILDS1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF1", "partie_ref1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF1", "partie_ref1", value);
                }
            }
        }

        /// <summary>
        /// Example: a.PARTIE_REF_PARENT1 = b puts a into b.PARTIE_REF_CHILDS1, and the getter
        /// returns b from then on. Assigning null removes a from b's collection.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_REF_PARTIE_REF1", "partie_ref")]
        public partie_ref PARTIE_REF_PARENT1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF1", "partie_ref").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF1", "partie_ref").Value = value;
            }
        }

        /// <summary>
        /// Same null-ignoring setter as niveau_refReference, applied to the first parent link.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<partie_ref> PARTIE_REF_PARENT1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF1", "partie_ref");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF1", "partie_ref", value);
                }
            }
        }

        /// <summary>
        /// A second self-association, FK_PARTIE_REF_PARTIE_REF2, which uses the same role names as
        /// the first but is independent of it. An object can have a different parent through each
        /// association, and membership in PARTIE_REF_CHILDS1 says nothing about PARTIE_REF_CHILDS2.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_REF_PARTIE_REF2", "partie_ref1")]
        public EntityCollection<partie_ref> PARTIE_REF_CHILDS2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF2", "partie_ref1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF2", "partie_ref1", value);
                }
            }
        }

        /// <summary>
        /// Behaves like PARTIE_REF_PARENT1 but over FK_PARTIE_REF_PARTIE_REF2. The association name
        /// string must match the model exactly. If it is copied from the other parent property
        /// without being changed, the link silently goes through the wrong association.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_PARTIE_REF_PARTIE_REF2", "partie_ref")]
        public partie_ref PARTIE_REF_PARENT2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF2", "partie_ref").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF2", "partie_ref").Value = value;
            }
        }

        /// <summary>
        /// Same null-ignoring setter as PARTIE_REF_PARENT1Reference, applied to the second parent
        /// link.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<partie_ref> PARTIE_REF_PARENT2Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF2", "partie_ref");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<partie_ref>("miteroModel.FK_PARTIE_REF_PARTIE_REF2", "partie_ref", value);
                }
            }
        }

        /// <summary>
        /// Collection of tableau_partie objects on the many side of FK_TABLEAU_PARTIE_PARTIE_REF.
        /// Enumerating it shows only the related objects already in the context; rows not yet
        /// loaded appear after Load is called on the collection. A null assignment is ignored.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_TABLEAU_PARTIE_PARTIE_REF", "tableau_partie")]
        public EntityCollection<tableau_partie> tableau_parties
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_PARTIE_REF", "tableau_partie");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tableau_partie>("miteroModel.FK_TABLEAU_PARTIE_PARTIE_REF", "tableau_partie", value);
                }
            }
        }

        #endregion Navigation Properties

        #region Factory Method

        /// <summary>
        /// Create a new partie_ref object.
        /// </summary>
        /// <param name="rPARTI_ID_PARTIE_REF">Initial value of the RPARTI_ID_PARTIE_REF property.</param>
        /// <param name="nIVREF_ID">Initial value of the NIVREF_ID property.</param>
        public static partie_ref Createpartie_ref(long rPARTI_ID_PARTIE_REF, long nIVREF_ID)
        {
            // Only the two non-nullable columns are set. Every other scalar stays null and no
            // navigation link is made. Example: Createpartie_ref(5, 2) gives key 5 and NIVREF_ID
            // 2. Passing 0 as the key makes the key setter's equality check find no change, so no
            // notification fires and the field keeps its default 0. The new object is detached and
            // must be added to a context before it can be saved.
            partie_ref partie_ref = new partie_ref();
            partie_ref.RPARTI_ID_PARTIE_REF = rPARTI_ID_PARTIE_REF;
            partie_ref.NIVREF_ID = nIVREF_ID;
            return partie_ref;
        }

        #endregion Factory Method
    }
}
