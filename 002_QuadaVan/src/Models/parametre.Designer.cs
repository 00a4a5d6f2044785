namespace QuadaVan.Models
{
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="parametre")]
    [global::System.Serializable()]
    public class parametre : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitive Properties
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    	public string PARM_CD {
    		get { return _PARM_CD; }
    		set {
    			if (_PARM_CD != value)
    			{
    				ReportPropertyChanging("PARM_CD");
    				_PARM_CD = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
    				ReportPropertyChanged("PARM_CD");
    			}
    		}
    	}
    	private string _PARM_CD;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public string PARM_LB {
    		get { return _PARM_LB; }
    		set {
    			ReportPropertyChanging("PARM_LB");
    			_PARM_LB = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
    			ReportPropertyChanged("PARM_LB");
    		}
    	}
    	private string _PARM_LB;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public global::System.DateTime PARM_DT_CREA {
    		get { return _PARM_DT_CREA; }
    		set {
    			ReportPropertyChanging("PARM_DT_CREA");
    			_PARM_DT_CREA = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
    			ReportPropertyChanged("PARM_DT_CREA");
    		}
    	}
    	private global::System.DateTime _PARM_DT_CREA;

        #endregion

        #region Factory Method
    
        /// <summary>
        /// Create a new parametre object.
        /// </summary>
        /// <param name="pARM_CD">Initial value of the PARM_CD property.</param>
        /// <param name="pARM_LB">Initial value of the PARM_LB property.</param>
        /// <param name="pARM_DT_CREA">Initial value of the PARM_DT_CREA property.</param>
        public static parametre Createparametre(global::System.String pARM_CD, global::System.String pARM_LB, global::System.DateTime pARM_DT_CREA)
        {
            parametre parametre = new parametre();
            parametre.PARM_CD = pARM_CD;
            parametre.PARM_LB = pARM_LB;
            parametre.PARM_DT_CREA = pARM_DT_CREA;
            return parametre;
        }

        #endregion

    }
}
