/*
 * Represents a user_tab row as an Entity Framework EntityObject with an Int16 key NM_ORDRE, a form
 * type, an optional TAB_ID and two boolean flags. Each is written through the same tracked setter
 * sequence of hooks and change reports used by the other entities. It declares no relationships.
 * TAB_ALIAS is a plain auto-property outside the model and outside change tracking, so its value
 * lives only in memory.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.EntityClient;
using System.Runtime.Serialization;

namespace QuadaVan.Models
{
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="user_tab")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class user_tab : EntityObject
    {
        /// <summary>
        /// NM_ORDRE is the entity key, an Int16. Because of the equality guard, assigning its
        /// current value raises nothing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 NM_ORDRE
        {
            get
            {
                return _NM_ORDRE;
            }
            set
            {
                if (_NM_ORDRE != value)
                {
                    OnNM_ORDREChanging(value);
                    ReportPropertyChanging("NM_ORDRE");
                    _NM_ORDRE = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NM_ORDRE");
                    OnNM_ORDREChanged();
                }
            }
        }
        private global::System.Int16 _NM_ORDRE;
        partial void OnNM_ORDREChanging(global::System.Int16 value);
        partial void OnNM_ORDREChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 FORM_TYPE
        {
            get
            {
                return _FORM_TYPE;
            }
            set
            {
                // FORM_TYPE has no guard, so even writing its current value runs both hooks and
                // both change reports.
                OnFORM_TYPEChanging(value);
                ReportPropertyChanging("FORM_TYPE");
                _FORM_TYPE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FORM_TYPE");
                OnFORM_TYPEChanged();
            }
        }
        private global::System.Int16 _FORM_TYPE;
        partial void OnFORM_TYPEChanging(global::System.Int16 value);
        partial void OnFORM_TYPEChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> TAB_ID
        {
            get
            {
                return _TAB_ID;
            }
            set
            {
                OnTAB_IDChanging(value);
                ReportPropertyChanging("TAB_ID");
                // TAB_ID is the only nullable scalar here; null passes through the Nullable
                // overload of SetValidValue.
                _TAB_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TAB_ID");
                OnTAB_IDChanged();
            }
        }
        private Nullable<global::System.Int64> _TAB_ID;
        partial void OnTAB_IDChanging(Nullable<global::System.Int64> value);
        partial void OnTAB_IDChanged();

        /// <summary>
        /// A required bool with no null state; it reads false until assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean BL_SHOWMENU
        {
            get
            {
                return _BL_SHOWMENU;
            }
            set
            {
                OnBL_SHOWMENUChanging(value);
                ReportPropertyChanging("BL_SHOWMENU");
                _BL_SHOWMENU = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BL_SHOWMENU");
                OnBL_SHOWMENUChanged();
            }
        }
        private global::System.Boolean _BL_SHOWMENU;
        partial void OnBL_SHOWMENUChanging(global::System.Boolean value);
        partial void OnBL_SHOWMENUChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean BL_OPENED
        {
            get
            {
                return _BL_OPENED;
            }
            set
            {
                OnBL_OPENEDChanging(value);
                ReportPropertyChanging("BL_OPENED");
                _BL_OPENED = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BL_OPENED");
                OnBL_OPENEDChanged();
            }
        }
        private global::System.Boolean _BL_OPENED;
        partial void OnBL_OPENEDChanging(global::System.Boolean value);
        partial void OnBL_OPENEDChanged();

        /// <summary>
        /// TAB_ALIAS has no EdmScalarProperty or DataMember attribute. Entity Framework neither
        /// loads nor saves it, the data contract serializer skips it under the class's
        /// DataContract, and setting it raises no change report.
        /// </summary>
        public string TAB_ALIAS { get; set; }

        #region Factory Method
    
        /// <summary>
        /// Create a new user_tab object.
        /// </summary>
        /// <param name="nM_ORDRE">Initial value of the NM_ORDRE property.</param>
        /// <param name="fORM_TYPE">Initial value of the FORM_TYPE property.</param>
        /// <param name="bL_SHOWMENU">Initial value of the BL_SHOWMENU property.</param>
        /// <param name="bL_OPENED">Initial value of the BL_OPENED property.</param>
        public static user_tab Createuser_tab(global::System.Int16 nM_ORDRE, global::System.Int16 fORM_TYPE, global::System.Boolean bL_SHOWMENU, global::System.Boolean bL_OPENED)
        {
            // All four parameters are required values. Createuser_tab(0, 0, false, false) shows
            // the difference in setters: the guarded NM_ORDRE setter sees its default 0 and does
            // nothing, while FORM_TYPE, BL_SHOWMENU and BL_OPENED each report a change; TAB_ID
            // stays null.
            user_tab user_tab = new user_tab();
            user_tab.NM_ORDRE = nM_ORDRE;
            user_tab.FORM_TYPE = fORM_TYPE;
            user_tab.BL_SHOWMENU = bL_SHOWMENU;
            user_tab.BL_OPENED = bL_OPENED;
            return user_tab;
        }

        #endregion
    }
}
