/*
 * Maps the type_classement entity of miteroModel onto an Entity Framework EntityObject with an
 * Int64 key TCLST_ID, a required label, an optional code, a required minimum point count and an
 * optional Int16 flag. Each is written through the tracked sequence of Changing hook,
 * ReportPropertyChanging, SetValidValue, ReportPropertyChanged and Changed hook. The only
 * relationship is a collection of licencie entities resolved through the RelationshipManager. The
 * factory method fills exactly the three non-nullable properties.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.EntityClient;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadaVan.Models
{
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="type_classement")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class type_classement : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 TCLST_ID
        {
            get
            {
                return _TCLST_ID;
            }
            set
            {
                // Only the key is compared first, so reassigning the current TCLST_ID raises
                // nothing and does not touch a tracked key.
                if (_TCLST_ID != value)
                {
                    OnTCLST_IDChanging(value);
                    ReportPropertyChanging("TCLST_ID");
                    _TCLST_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TCLST_ID");
                    OnTCLST_IDChanged();
                }
            }
        }
        private global::System.Int64 _TCLST_ID;
        partial void OnTCLST_IDChanging(global::System.Int64 value);
        partial void OnTCLST_IDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String TCLST_LB
        {
            get
            {
                return _TCLST_LB;
            }
            set
            {
                OnTCLST_LBChanging(value);
                ReportPropertyChanging("TCLST_LB");
                // Passing false makes SetValidValue throw when value is null, matching
                // IsNullable=false. By then the Changing hook and ReportPropertyChanging have
                // already run, but the field keeps its old value and ReportPropertyChanged is
                // never reached.
                _TCLST_LB = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TCLST_LB");
                OnTCLST_LBChanged();
            }
        }
        private global::System.String _TCLST_LB;
        partial void OnTCLST_LBChanging(global::System.String value);
        partial void OnTCLST_LBChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TCLST_CD
        {
            get
            {
                return _TCLST_CD;
            }
            set
            {
                OnTCLST_CDChanging(value);
                ReportPropertyChanging("TCLST_CD");
                // Passing true here lets the code be cleared to null, unlike the label above.
                _TCLST_CD = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TCLST_CD");
                OnTCLST_CDChanged();
            }
        }
        private global::System.String _TCLST_CD;
        partial void OnTCLST_CDChanging(global::System.String value);
        partial void OnTCLST_CDChanged();

        /// <summary>
        /// An Int32 with IsNullable=false has no null state: it reads as 0 until assigned, and
        /// SetValidValue accepts any Int32.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TCLST_NB_POINT_MIN
        {
            get
            {
                return _TCLST_NB_POINT_MIN;
            }
            set
            {
                OnTCLST_NB_POINT_MINChanging(value);
                ReportPropertyChanging("TCLST_NB_POINT_MIN");
                _TCLST_NB_POINT_MIN = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TCLST_NB_POINT_MIN");
                OnTCLST_NB_POINT_MINChanged();
            }
        }
        private global::System.Int32 _TCLST_NB_POINT_MIN;
        partial void OnTCLST_NB_POINT_MINChanging(global::System.Int32 value);
        partial void OnTCLST_NB_POINT_MINChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> BL_MAJ
        {
            get
            {
                return _BL_MAJ;
            }
            set
            {
                OnBL_MAJChanging(value);
                ReportPropertyChanging("BL_MAJ");
                // BL_MAJ uses the Nullable overload, so null is a valid value distinct from 0.
                _BL_MAJ = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BL_MAJ");
                OnBL_MAJChanged();
            }
        }
        private Nullable<global::System.Int16> _BL_MAJ;
        partial void OnBL_MAJChanging(Nullable<global::System.Int16> value);
        partial void OnBL_MAJChanged();

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LICENCIE_TYPE_CLASSEMENT", "licencie")]
        public EntityCollection<licencie> licencies
        {
            get
            {
                // Each read fetches the tracked licencie collection for
                // FK_LICENCIE_TYPE_CLASSEMENT from the RelationshipManager. It may be empty until
                // loaded, and changes to it alter relationships rather than any scalar here.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<licencie>("miteroModel.FK_LICENCIE_TYPE_CLASSEMENT", "licencie");
            }
            set
            {
                // Null is ignored; a non-null collection, such as a deserialized one, is attached
                // with InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<licencie>("miteroModel.FK_LICENCIE_TYPE_CLASSEMENT", "licencie", value);
                }
            }
        }

        #endregion
        #region Factory Method
    
        /// <summary>
        /// Create a new type_classement object.
        /// </summary>
        /// <param name="tCLST_ID">Initial value of the TCLST_ID property.</param>
        /// <param name="tCLST_LB">Initial value of the TCLST_LB property.</param>
        /// <param name="tCLST_NB_POINT_MIN">Initial value of the TCLST_NB_POINT_MIN property.</param>
        public static type_classement Createtype_classement(global::System.Int64 tCLST_ID, global::System.String tCLST_LB, global::System.Int32 tCLST_NB_POINT_MIN)
        {
            // A null tCLST_LB makes the TCLST_LB setter throw before the object is returned, so
            // every instance from this factory has a label; TCLST_CD and BL_MAJ stay null.
            type_classement type_classement = new type_classement();
            type_classement.TCLST_ID = tCLST_ID;
            type_classement.TCLST_LB = tCLST_LB;
            type_classement.TCLST_NB_POINT_MIN = tCLST_NB_POINT_MIN;
            return type_classement;
        }

        #endregion
    }
}
