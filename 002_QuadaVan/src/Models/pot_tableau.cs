/*
 * Defines the pot_tableau entity, keyed by the pair POT_ID and TAB_ID, which ties one pot to one
 * tableau and carries an optional POTTAB_CODE_COULEUR string. Its scalar setters follow the same
 * sequence as pot: a partial hook, ReportPropertyChanging, SetValidValue into the field,
 * ReportPropertyChanged, then another hook. Each related entity is reachable through two
 * properties: one exposes the entity and a Reference property exposes the EntityReference. Both
 * properties read the same reference from the RelationshipManager. The pot end uses the
 * association FK_POT_TABLEAU_POT, whose other end is pot.pot_tableaus.
 */
namespace QuadaVan.Models
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="pot_tableau")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class pot_tableau : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Crée un nouvel objet pot_tableau.
        /// </summary>
        /// <param name="pOT_ID">Valeur initiale de la propriété POT_ID.</param>
        /// <param name="tAB_ID">Valeur initiale de la propriété TAB_ID.</param>
        public static pot_tableau Createpot_tableau(global::System.Int64 pOT_ID, global::System.Int64 tAB_ID)
        {
            // Sets both halves of the composite key. The color code stays null, and the pot and
            // tableau references stay empty.
            pot_tableau pot_tableau = new pot_tableau();
            pot_tableau.POT_ID = pOT_ID;
            pot_tableau.TAB_ID = tAB_ID;
            return pot_tableau;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 POT_ID
        {
            get
            {
                return _POT_ID;
            }
            set
            {
                // Both key setters skip an assignment equal to the current value, so setting the
                // same key again reports nothing to change tracking.
                if (_POT_ID != value)
                {
                    OnPOT_IDChanging(value);
                    ReportPropertyChanging("POT_ID");
                    _POT_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("POT_ID");
                    OnPOT_IDChanged();
                }
            }
        }
        private global::System.Int64 _POT_ID;
        partial void OnPOT_IDChanging(global::System.Int64 value);
        partial void OnPOT_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                if (_TAB_ID != value)
                {
                    // Same sequence as POT_ID: the Changing hook, then the report, the write, the
                    // Changed report and the Changed hook, in that order.
                    OnTAB_IDChanging(value);
                    ReportPropertyChanging("TAB_ID");
                    _TAB_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TAB_ID");
                    OnTAB_IDChanged();
                }
            }
        }
        private global::System.Int64 _TAB_ID;
        partial void OnTAB_IDChanging(global::System.Int64 value);
        partial void OnTAB_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String POTTAB_CODE_COULEUR
        {
            get
            {
                return _POTTAB_CODE_COULEUR;
            }
            set
            {
                OnPOTTAB_CODE_COULEURChanging(value);
                ReportPropertyChanging("POTTAB_CODE_COULEUR");
                // The true argument lets null through, matching IsNullable=true, unlike the
                // non-nullable strings in pot.
                _POTTAB_CODE_COULEUR = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("POTTAB_CODE_COULEUR");
                OnPOTTAB_CODE_COULEURChanged();
            }
        }
        private global::System.String _POTTAB_CODE_COULEUR;
        partial void OnPOTTAB_CODE_COULEURChanging(global::System.String value);
        partial void OnPOTTAB_CODE_COULEURChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POT_TABLEAU_POT", "pot")]
        public pot pot
        {
            get
            {
                // Reads Value from the shared EntityReference. The result is null when no pot is
                // attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<pot>("miteroModel.FK_POT_TABLEAU_POT", "pot").Value;
            }
            // Writing Value on the EntityReference changes the relationship itself, so assigning
            // null here removes the pot. potReference's setter, by contrast, ignores null.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<pot>("miteroModel.FK_POT_TABLEAU_POT", "pot").Value = value;
            }
        }
        /// <summary>
        /// [Browsable(false)] Propriété reflétant les informations de relations pour l'extrémité avec 
        /// le nom du rôle &quot;pot&quot; de l'association &quot;FK_POT_TABLEAU_POT&quot;.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<pot> potReference
        {
            get
            {
                // Returns the same reference object the pot property reads from, which gives
                // access to EntityReference members such as Load.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<pot>("miteroModel.FK_POT_TABLEAU_POT", "pot");
            }
            set
            {
                // Null is ignored. A non-null reference is passed to InitializeRelatedReference
                // under the same relationship and role names as the getter.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<pot>("miteroModel.FK_POT_TABLEAU_POT", "pot", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POT_TABLEAU_TABLEAU", "tableau")]
        public tableau tableau
        {
            get
            {
                // Same pattern as pot, using the association FK_POT_TABLEAU_TABLEAU and the
                // tableau role. The result is null when no tableau is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_POT_TABLEAU_TABLEAU", "tableau").Value;
            }
            // Assigning null here clears the tableau link, whereas tableauReference's setter
            // ignores null.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_POT_TABLEAU_TABLEAU", "tableau").Value = value;
            }
        }
        /// <summary>
        /// [Browsable(false)] Propriété reflétant les informations de relations pour l'extrémité avec 
        /// le nom du rôle &quot;tableau&quot; de l'association &quot;FK_POT_TABLEAU_TABLEAU&quot;.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tableau> tableauReference
        {
            get
            {
                // Returns the same EntityReference that the tableau property reads and writes
                // through.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau>("miteroModel.FK_POT_TABLEAU_TABLEAU", "tableau");
            }
            set
            {
                // Null is ignored, and a non-null reference is initialized under the
                // FK_POT_TABLEAU_TABLEAU names.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau>("miteroModel.FK_POT_TABLEAU_TABLEAU", "tableau", value);
                }
            }
        }

        #endregion

    }
}
