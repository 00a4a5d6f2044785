/*
 * Maps the miteroModel entity securite onto an Entity Framework EntityObject; the entity is keyed
 * by the string PROFIL_CD and has two more required string columns. Createsecurite assigns all
 * three through their setters. Each setter reports the change to the tracker around the field
 * write, and the key setter does so only when the value differs.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
namespace QuadaVan.Models
{
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="securite")]
    public class securite : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new securite object.
        /// </summary>
        /// <param name="pROFIL_CD">Initial value of the PROFIL_CD property.</param>
        /// <param name="pROFIL_LB">Initial value of the PROFIL_LB property.</param>
        /// <param name="pROFIL_PWD">Initial value of the PROFIL_PWD property.</param>
        public static securite Createsecurite(global::System.String pROFIL_CD, global::System.String pROFIL_LB, global::System.String pROFIL_PWD)
        {
            securite securite = new securite();
            securite.PROFIL_CD = pROFIL_CD;
            securite.PROFIL_LB = pROFIL_LB;
            securite.PROFIL_PWD = pROFIL_PWD;
            return securite;
        }

        #endregion
        #region Primitive Properties
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.String PROFIL_CD
        {
            get
            {
                return _PROFIL_CD;
            }
            set
            {
                // String != compares by ordinal value, so any different character sequence,
                // including a change of letter case, counts as a change and raises events.
                if (_PROFIL_CD != value)
                {
                    this.ReportPropertyChanging("PROFIL_CD");
                    // The false argument makes SetValidValue reject null, so a null key is never
                    // stored through this setter.
                    _PROFIL_CD = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("PROFIL_CD");
                }
            }
        }
        private global::System.String _PROFIL_CD;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String PROFIL_LB
        {
            get
            {
                return _PROFIL_LB;
            }
            set
            {
                this.ReportPropertyChanging("PROFIL_LB");
                _PROFIL_LB = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("PROFIL_LB");
            }
        }
        private global::System.String _PROFIL_LB;
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String PROFIL_PWD
        {
            get
            {
                return _PROFIL_PWD;
            }
            set
            {
                // The value is stored and serialized exactly as assigned; DataMember includes it
                // in data-contract output, and the setter applies no transformation beyond the
                // null check.
                this.ReportPropertyChanging("PROFIL_PWD");
                _PROFIL_PWD = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("PROFIL_PWD");
            }
        }
        private global::System.String _PROFIL_PWD;

        #endregion
    }
}
