/*
 * Maps a cellule_pot row of miteroModel to an Entity Framework EntityObject that links to one
 * ligne_pot and optionally to one tableau_partie. Scalar setters notify the change tracker around
 * each write. The LIGNE_POT_ID and TABPART_ID_TABLEAU columns sit beside single-valued navigation
 * properties whose data lives in the inherited RelationshipManager. Each navigation is exposed
 * both as the related object and as its EntityReference. Createcellule_pot sets only the key and
 * the required ligne_pot id.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;

namespace QuadaVan.Models
{
    /// <summary>
    /// IsReference = true keeps object identity when this entity and its related objects are
    /// serialized together.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "miteroModel", Name = "cellule_pot")]
    public class cellule_pot : EntityObject
    {
        private long _CELLULE_ID;
        private long _LIGNE_POT_ID;
        /// <summary>
        /// The field and the model attribute are both nullable, so a cell can be saved with no
        /// value here.
        /// </summary>
        private global::System.Nullable<long> _TABPART_ID_TABLEAU;
        private global::System.Nullable<int> _CELL_NM_TABLE;
        private string _CELL_LB_PARTIE;
        private string _CELL_CODE_COULEUR;

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long CELLULE_ID
        {
            get
            {
                return _CELLULE_ID;
            }
            set
            {
                // Only the key setter skips equal values, so assigning the current CELLULE_ID
                // again raises no notifications.
                if (_CELLULE_ID != value)
                {
                    ReportPropertyChanging("CELLULE_ID");
                    _CELLULE_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CELLULE_ID");
                }
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long LIGNE_POT_ID
        {
            get
            {
                return _LIGNE_POT_ID;
            }
            set
            {
                // There is no equality guard, so assigning the same id still reports a change. The
                // value is written to the scalar only, and this setter does not touch the
                // ligne_pot navigation.
                ReportPropertyChanging("LIGNE_POT_ID");
                _LIGNE_POT_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LIGNE_POT_ID");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<long> TABPART_ID_TABLEAU
        {
            get
            {
                return _TABPART_ID_TABLEAU;
            }
            set
            {
                ReportPropertyChanging("TABPART_ID_TABLEAU");
                _TABPART_ID_TABLEAU = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TABPART_ID_TABLEAU");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CELL_NM_TABLE
        {
            get
            {
                return _CELL_NM_TABLE;
            }
            set
            {
                ReportPropertyChanging("CELL_NM_TABLE");
                _CELL_NM_TABLE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CELL_NM_TABLE");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string CELL_LB_PARTIE
        {
            get
            {
                return _CELL_LB_PARTIE;
            }
            set
            {
                ReportPropertyChanging("CELL_LB_PARTIE");
                // Passing true to SetValidValue accepts null, in line with IsNullable=true above,
                // so this label and CELL_CODE_COULEUR can both be cleared.
                _CELL_LB_PARTIE = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CELL_LB_PARTIE");
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string CELL_CODE_COULEUR
        {
            get
            {
                return _CELL_CODE_COULEUR;
            }
            set
            {
                ReportPropertyChanging("CELL_CODE_COULEUR");
                _CELL_CODE_COULEUR = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CELL_CODE_COULEUR");
            }
        }

        #endregion


        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CELLULE_POT_LIGNE_POT", "ligne_pot")]
        public ligne_pot ligne_pot
        {
            get
            {
                // Reads the Value of the EntityReference, which is null when no ligne_pot is
                // attached or loaded for this cell.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ligne_pot>("miteroModel.FK_CELLULE_POT_LIGNE_POT", "ligne_pot").Value;
            }
            // Assigning Value changes the relationship through the manager, and assigning null
            // removes the current ligne_pot. The reference and collection setters elsewhere in
            // these entities ignore null instead.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ligne_pot>("miteroModel.FK_CELLULE_POT_LIGNE_POT", "ligne_pot").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) hides this EntityReference from designer property grids. Use it to call
        /// Load or to check IsLoaded instead of going through ligne_pot.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ligne_pot> ligne_potReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ligne_pot>("miteroModel.FK_CELLULE_POT_LIGNE_POT", "ligne_pot");
            }
            set
            {
                // Null is ignored. A non-null reference is installed with
                // InitializeRelatedReference for the same relationship and role that ligne_pot
                // reads.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ligne_pot>("miteroModel.FK_CELLULE_POT_LIGNE_POT", "ligne_pot", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_CELLULE_POT_TABLEAU_PARTIE", "tableau_partie")]
        public tableau_partie tableau_partie
        {
            get
            {
                // Follows the same pattern as ligne_pot under FK_CELLULE_POT_TABLEAU_PARTIE. A
                // null result can mean either that no tableau_partie is linked or that the linked
                // one is not yet loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_partie>("miteroModel.FK_CELLULE_POT_TABLEAU_PARTIE", "tableau_partie").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_partie>("miteroModel.FK_CELLULE_POT_TABLEAU_PARTIE", "tableau_partie").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tableau_partie> tableau_partieReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tableau_partie>("miteroModel.FK_CELLULE_POT_TABLEAU_PARTIE", "tableau_partie");
            }
            set
            {
                // As with ligne_potReference, a null assignment leaves the existing reference in
                // place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tableau_partie>("miteroModel.FK_CELLULE_POT_TABLEAU_PARTIE", "tableau_partie", value);
                }
            }
        }

        #endregion

    
        #region Factory Method
    
        /// <summary>
        /// Only CELLULE_ID and LIGNE_POT_ID are required. TABPART_ID_TABLEAU, CELL_NM_TABLE and the
        /// two strings stay null, and neither navigation is assigned. For example,
        /// Createcellule_pot(10, 3) yields a cell with key 10 and LIGNE_POT_ID 3, and this method
        /// does not set its ligne_pot property.
        /// </summary>
        public static cellule_pot Createcellule_pot(long cELLULE_ID, long lIGNE_POT_ID)
        {
            cellule_pot cellule_pot = new cellule_pot();
            cellule_pot.CELLULE_ID = cELLULE_ID;
            cellule_pot.LIGNE_POT_ID = lIGNE_POT_ID;
            return cellule_pot;
        }

        #endregion

    }
}
