namespace QuadaVan.Models
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Links a division to one of the sports categories it is open to. The key is the pair
    /// (DIV_ID, CAT_ID): a new row gets no id of its own. CAT_ID holds a cat_sport id.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="miteroModel", Name="categorie_epreuve")]
    public class categorie_epreuve : EntityObject
    {
        private long _DIV_ID;

        private long _CAT_ID;

        #region Propriétés primitives

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long DIV_ID
        {
            get
            {
                return _DIV_ID;
            }
            set
            {
                // Part of the key: re-assigning the current value is a no-op, a real change on an
                // attached row is refused by the state manager.
                if (_DIV_ID != value)
                {
                    this.ReportPropertyChanging("DIV_ID");
                    _DIV_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DIV_ID");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long CAT_ID
        {
            get
            {
                return _CAT_ID;
            }
            set
            {
                // The same key rule as DIV_ID.
                if (_CAT_ID != value)
                {
                    this.ReportPropertyChanging("CAT_ID");
                    _CAT_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CAT_ID");
                }
            }
        }

        #endregion


        #region Propriétés de navigation

        [DataMember()]
        [SoapIgnore()]
        [XmlIgnore()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CATEGORIE_EPREUVE_DIVISION", "division")]
        public division division
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<division>("miteroModel.FK_CATEGORIE_EPREUVE_DIVISION", "division").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<division>("miteroModel.FK_CATEGORIE_EPREUVE_DIVISION", "division").Value = value;
            }
        }

        /// <summary>
        /// The sports category, through CAT_ID.
        /// </summary>
        [DataMember()]
        [SoapIgnore()]
        [XmlIgnore()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_CATEGORIE_EPREUVE_CAT1", "cat_sport")]
        public cat_sport cat_sport
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_sport>("miteroModel.FK_CATEGORIE_EPREUVE_CAT1", "cat_sport").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<cat_sport>("miteroModel.FK_CATEGORIE_EPREUVE_CAT1", "cat_sport").Value = value;
            }
        }

        #endregion
    }
}
