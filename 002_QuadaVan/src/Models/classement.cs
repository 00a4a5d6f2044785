/*
 * Defines an Entity Framework entity for the "classement" type of miteroModel. It holds a key,
 * nullable integer counters, nullable id fields, two nullable strings and one required short. Each
 * scalar setter wraps its write in ReportPropertyChanging and ReportPropertyChanged so the
 * EntityObject change tracker records the edit. Four navigation properties reach the related
 * licencie, niveau, poule and tableau entities through the RelationshipManager by association and
 * role name. Each one has a companion EntityReference property used to load or attach that
 * relation. The static factory builds an instance with only the required values set.
 */
namespace QuadaVan.Models
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Serializable plus DataContract with IsReference=true lets the entity be serialized with
    /// object identity kept, so an entity reached twice through relations is written once and
    /// referenced afterwards.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="miteroModel", Name="classement")]
    public class classement : EntityObject
    {
        /// <summary>
        /// Backing field for the entity key, the only scalar in this class marked
        /// EntityKeyProperty.
        /// </summary>
        private long _CLST_ID;

        /// <summary>
        /// The nullable fields map to properties declared IsNullable=true, so null is a valid value
        /// for each of them and a new instance starts with all of them null.
        /// </summary>
        private long? _POUL_ID;

        private int? _CLST_NB_RANG;

        private int? _CLST_NB_POINTS;

        private int? _CLST_NB_VICTOIRE;

        private int? _CLST_NB_DEFAITE;

        private int? _CLST_NB_EGALITE;

        private int? _CLST_NB_FORFAITS;

        private int? _CLST_NB_PENALITE;

        private int? _CLST_NB_GAGNE;

        private int? _CLST_NB_PERDUES;

        private long? _EQUIP_ID;

        private long? _LIC_ID;

        private long? _TAB_ID;

        private string _CLST_CD_LETTRE;

        private long? _NIV_ID;

        private string _CLST_RANG_FORFAIT;

        /// <summary>
        /// A non-nullable short, so a new instance holds 0 until set; the factory method takes it
        /// as a required argument.
        /// </summary>
        private short _CLST_BL_MANUAL;

        #region Propriétés primitives

        /// <summary>
        /// Unlike the other setters, this one compares before writing, so assigning the current key
        /// again raises no notifications; Entity Framework rejects a real change to the key of an
        /// entity it is tracking, so only a detached or new instance should get a different key.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long CLST_ID
        {
            get
            {
                return _CLST_ID;
            }
            set
            {
                if (_CLST_ID != value)
                {
                    // Changing is reported before the field is written and Changed after, so the
                    // tracker can take the old value first; skipping either call leaves the state
                    // manager without a record of the edit.
                    this.ReportPropertyChanging("CLST_ID");
                    // For a value type SetValidValue hands the value back as given; the call keeps
                    // the same shape as the string setters, where it also validates.
                    _CLST_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CLST_ID");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public long? POUL_ID
        {
            get
            {
                return _POUL_ID;
            }
            set
            {
                // The nullable setters do not compare old and new values, so assigning the same
                // value still raises both notifications.
                this.ReportPropertyChanging("POUL_ID");
                _POUL_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("POUL_ID");
            }
        }

        /// <summary>
        /// The counter properties all follow the same pattern: int? in the model, no range check,
        /// and any value including negatives or null is stored as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_RANG
        {
            get
            {
                return _CLST_NB_RANG;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_RANG");
                _CLST_NB_RANG = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_RANG");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_POINTS
        {
            get
            {
                return _CLST_NB_POINTS;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_POINTS");
                _CLST_NB_POINTS = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_POINTS");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_VICTOIRE
        {
            get
            {
                return _CLST_NB_VICTOIRE;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_VICTOIRE");
                _CLST_NB_VICTOIRE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_VICTOIRE");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_DEFAITE
        {
            get
            {
                return _CLST_NB_DEFAITE;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_DEFAITE");
                _CLST_NB_DEFAITE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_DEFAITE");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_EGALITE
        {
            get
            {
                return _CLST_NB_EGALITE;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_EGALITE");
                _CLST_NB_EGALITE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_EGALITE");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_FORFAITS
        {
            get
            {
                return _CLST_NB_FORFAITS;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_FORFAITS");
                _CLST_NB_FORFAITS = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_FORFAITS");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_PENALITE
        {
            get
            {
                return _CLST_NB_PENALITE;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_PENALITE");
                _CLST_NB_PENALITE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_PENALITE");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_GAGNE
        {
            get
            {
                return _CLST_NB_GAGNE;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_GAGNE");
                _CLST_NB_GAGNE = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_GAGNE");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public int? CLST_NB_PERDUES
        {
            get
            {
                return _CLST_NB_PERDUES;
            }
            set
            {
                this.ReportPropertyChanging("CLST_NB_PERDUES");
                _CLST_NB_PERDUES = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_NB_PERDUES");
            }
        }

        /// <summary>
        /// EQUIP_ID has no matching navigation property in this class, so a related row for it can
        /// only be found by the id itself.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public long? EQUIP_ID
        {
            get
            {
                return _EQUIP_ID;
            }
            set
            {
                this.ReportPropertyChanging("EQUIP_ID");
                _EQUIP_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EQUIP_ID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public long? LIC_ID
        {
            get
            {
                return _LIC_ID;
            }
            set
            {
                this.ReportPropertyChanging("LIC_ID");
                _LIC_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LIC_ID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public long? TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                this.ReportPropertyChanging("TAB_ID");
                _TAB_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TAB_ID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string CLST_CD_LETTRE
        {
            get
            {
                return _CLST_CD_LETTRE;
            }
            set
            {
                this.ReportPropertyChanging("CLST_CD_LETTRE");
                // SetValidValue with true accepts null, matching IsNullable=true on the mapping;
                // both string setters in this class pass true, so neither ever throws on null.
                _CLST_CD_LETTRE = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CLST_CD_LETTRE");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public long? NIV_ID
        {
            get
            {
                return _NIV_ID;
            }
            set
            {
                this.ReportPropertyChanging("NIV_ID");
                _NIV_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("NIV_ID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string CLST_RANG_FORFAIT
        {
            get
            {
                return _CLST_RANG_FORFAIT;
            }
            set
            {
                this.ReportPropertyChanging("CLST_RANG_FORFAIT");
                _CLST_RANG_FORFAIT = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CLST_RANG_FORFAIT");
            }
        }

        /// <summary>
        /// Declared non-nullable in the model, so the getter never returns null and an unset
        /// instance reads 0.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public short CLST_BL_MANUAL
        {
            get
            {
                return _CLST_BL_MANUAL;
            }
            set
            {
                this.ReportPropertyChanging("CLST_BL_MANUAL");
                _CLST_BL_MANUAL = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLST_BL_MANUAL");
            }
        }

        #endregion


        #region Propriétés de navigation

        /// <summary>
        /// The getter reads the Value of the EntityReference for FK_CLASSEMENT_LICENCIE and returns
        /// null when no related entity has been loaded or attached. XmlIgnore and SoapIgnore leave
        /// it out of XML and SOAP output, while DataMember keeps it in data contract serialization.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CLASSEMENT_LICENCIE", "licencie")]
        public licencie licencie
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_CLASSEMENT_LICENCIE", "licencie").Value;
            }
            // Assigning Value relates this entity to the given licencie in the relationship
            // manager; assigning null removes the relation.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_CLASSEMENT_LICENCIE", "licencie").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference itself so callers can call Load or check IsLoaded before
        /// reading licencie; BrowsableAttribute(false) hides it from designers.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<licencie> licencieReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<licencie>("miteroModel.FK_CLASSEMENT_LICENCIE", "licencie");
            }
            set
            {
                // A null is ignored rather than clearing the relation; a non-null reference goes
                // to InitializeRelatedReference, which is meant for restoring a reference after
                // deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<licencie>("miteroModel.FK_CLASSEMENT_LICENCIE", "licencie", value);
                }
            }
        }

        /// <summary>
        /// Same pattern as licencie over FK_CLASSEMENT_NIVEAU; the association and role strings
        /// must match the model exactly, since a mismatch only shows at runtime when the
        /// RelationshipManager looks them up.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CLASSEMENT_NIVEAU", "niveau")]
        public niveau niveau
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau>("miteroModel.FK_CLASSEMENT_NIVEAU", "niveau").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau>("miteroModel.FK_CLASSEMENT_NIVEAU", "niveau").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<niveau> niveauReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<niveau>("miteroModel.FK_CLASSEMENT_NIVEAU", "niveau");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<niveau>("miteroModel.FK_CLASSEMENT_NIVEAU", "niveau", value);
                }
            }
        }

        /// <summary>
        /// Reached through FK_CLASSEMENT_POULE; POUL_ID above is a separate scalar, and nothing in
        /// this class copies between that id and this navigation value.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CLASSEMENT_POULE", "poule")]
        public poule poule
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_CLASSEMENT_POULE", "poule").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_CLASSEMENT_POULE", "poule").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<poule> pouleReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<poule>("miteroModel.FK_CLASSEMENT_POULE", "poule");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<poule>("miteroModel.FK_CLASSEMENT_POULE", "poule", value);
                }
            }
        }

        /// <summary>
        /// Reached through FK_CLASSEMENT_TABLEAU, with TAB_ID kept as a separate scalar in the same
        /// way as POUL_ID and poule.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CLASSEMENT_TABLEAU", "tableau")]
        public tableau tableau
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_CLASSEMENT_TABLEAU", "tableau").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_CLASSEMENT_TABLEAU", "tableau").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tableau> tableauReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_CLASSEMENT_TABLEAU", "tableau");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau>("miteroModel.FK_CLASSEMENT_TABLEAU", "tableau", value);
                }
            }
        }

        #endregion

        #region Méthodes de fabrique

        /// <summary>
        /// Sets only the two values the model declares non-nullable; every other scalar stays null
        /// and every navigation stays empty until assigned. Example: Createclassement(5, 1) yields
        /// CLST_ID 5, CLST_BL_MANUAL 1 and CLST_NB_POINTS null.
        /// </summary>
        public static classement Createclassement(long cLST_ID, short cLST_BL_MANUAL)
        {
            classement classement = new classement();
            // Assigning through the properties rather than the fields raises change notifications,
            // while the new object is not attached to any context yet.
            classement.CLST_ID = cLST_ID;
            classement.CLST_BL_MANUAL = cLST_BL_MANUAL;
            return classement;
        }

        #endregion
    }
}
