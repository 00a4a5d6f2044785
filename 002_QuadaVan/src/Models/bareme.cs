namespace QuadaVan.Models
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// A points scale. Its rows are the bareme_details; a division may point at one scale through
    /// its optional BAR_ID. The row whose id is ID_VALEUR_BASE is the reserved base row and is
    /// never listed.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="miteroModel", Name="bareme")]
    public class bareme : EntityObject
    {
        private long _BAR_ID;

        private long _ORGA_ID;

        private string _BAR_LB;

        #region Propriétés primitives

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long BAR_ID
        {
            get
            {
                return _BAR_ID;
            }
            set
            {
                // Re-assigning the current id is a no-op; a real change on an attached scale is
                // refused by the state manager.
                if (_BAR_ID != value)
                {
                    this.ReportPropertyChanging("BAR_ID");
                    _BAR_ID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("BAR_ID");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long ORGA_ID
        {
            get
            {
                return _ORGA_ID;
            }
            set
            {
                // Not nullable: every scale belongs to an organisme.
                this.ReportPropertyChanging("ORGA_ID");
                _ORGA_ID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ORGA_ID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string BAR_LB
        {
            get
            {
                return _BAR_LB;
            }
            set
            {
                this.ReportPropertyChanging("BAR_LB");
                // Passing false makes SetValidValue throw ConstraintException on null.
                _BAR_LB = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("BAR_LB");
            }
        }

        #endregion


        #region Propriétés de navigation

        [DataMember()]
        [SoapIgnore()]
        [XmlIgnore()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_BAREME_ORGANISME", "organisme")]
        public organisme organisme
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_BAREME_ORGANISME", "organisme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<organisme>("miteroModel.FK_BAREME_ORGANISME", "organisme").Value = value;
            }
        }

        /// <summary>
        /// The rows of the scale: each gives the points of one place.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_BAREME_DETAIL_BAREME", "bareme_detail")]
        public EntityCollection<bareme_detail> bareme_details
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<bareme_detail>("miteroModel.FK_BAREME_DETAIL_BAREME", "bareme_detail");
            }
            set
            {
                // A null assignment is ignored, so the existing collection stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<bareme_detail>("miteroModel.FK_BAREME_DETAIL_BAREME", "bareme_detail", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("miteroModel", "FK_DIVISION_BAREME", "division")]
        public EntityCollection<division> divisions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<division>("miteroModel.FK_DIVISION_BAREME", "division");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<division>("miteroModel.FK_DIVISION_BAREME", "division", value);
                }
            }
        }

        #endregion
    }
}
