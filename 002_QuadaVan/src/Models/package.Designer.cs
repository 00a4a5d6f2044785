namespace QuadaVan.Models
{
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="package")]
    [global::System.Serializable()]
    public class package : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitive Properties
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    	public long PKG_ID {
    		get { return _PKG_ID; }
    		set {
    			if (_PKG_ID != value)
    			{
    				ReportPropertyChanging("PKG_ID");
    				_PKG_ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
    				ReportPropertyChanged("PKG_ID");
    			}
    		}
    	}
    	private long _PKG_ID;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public string UTIL_LB_LOGIN {
    		get { return _UTIL_LB_LOGIN; }
    		set {
    			ReportPropertyChanging("UTIL_LB_LOGIN");
    			_UTIL_LB_LOGIN = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
    			ReportPropertyChanged("UTIL_LB_LOGIN");
    		}
    	}
    	private string _UTIL_LB_LOGIN;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public string PKG_LB {
    		get { return _PKG_LB; }
    		set {
    			ReportPropertyChanging("PKG_LB");
    			_PKG_LB = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
    			ReportPropertyChanged("PKG_LB");
    		}
    	}
    	private string _PKG_LB;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public string PKG_ETAT {
    		get { return _PKG_ETAT; }
    		set {
    			ReportPropertyChanging("PKG_ETAT");
    			_PKG_ETAT = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
    			ReportPropertyChanged("PKG_ETAT");
    		}
    	}
    	private string _PKG_ETAT;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public string PKG_LB_USER_MODIF {
    		get { return _PKG_LB_USER_MODIF; }
    		set {
    			ReportPropertyChanging("PKG_LB_USER_MODIF");
    			_PKG_LB_USER_MODIF = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
    			ReportPropertyChanged("PKG_LB_USER_MODIF");
    		}
    	}
    	private string _PKG_LB_USER_MODIF;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Nullable<global::System.DateTime> PKG_DT_MODIFICATION {
    		get { return _PKG_DT_MODIFICATION; }
    		set {
    			ReportPropertyChanging("PKG_DT_MODIFICATION");
    			_PKG_DT_MODIFICATION = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
    			ReportPropertyChanged("PKG_DT_MODIFICATION");
    		}
    	}
    	private global::System.Nullable<global::System.DateTime> _PKG_DT_MODIFICATION;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Nullable<global::System.DateTime> PKG_DT_CREATION {
    		get { return _PKG_DT_CREATION; }
    		set {
    			ReportPropertyChanging("PKG_DT_CREATION");
    			_PKG_DT_CREATION = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
    			ReportPropertyChanged("PKG_DT_CREATION");
    		}
    	}
    	private global::System.Nullable<global::System.DateTime> _PKG_DT_CREATION;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Nullable<global::System.DateTime> PKG_DATE_DESC {
    		get { return _PKG_DATE_DESC; }
    		set {
    			ReportPropertyChanging("PKG_DATE_DESC");
    			_PKG_DATE_DESC = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
    			ReportPropertyChanged("PKG_DATE_DESC");
    		}
    	}
    	private global::System.Nullable<global::System.DateTime> _PKG_DATE_DESC;
    	
    	[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[global::System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Nullable<global::System.DateTime> PKG_DATE_MONTE {
    		get { return _PKG_DATE_MONTE; }
    		set {
    			ReportPropertyChanging("PKG_DATE_MONTE");
    			_PKG_DATE_MONTE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
    			ReportPropertyChanged("PKG_DATE_MONTE");
    		}
    	}
    	private global::System.Nullable<global::System.DateTime> _PKG_DATE_MONTE;

        #endregion

        #region Navigation Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("miteroModel", "package_tableau", "tableau")]
        public global::System.Data.Objects.DataClasses.EntityCollection<tableau> tableaux
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tableau>("miteroModel.package_tableau", "tableau");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tableau>("miteroModel.package_tableau", "tableau", value);
                }
            }
        }

        #endregion
        #region Factory Method
    
        /// <summary>
        /// Create a new package object.
        /// </summary>
        /// <param name="pKG_ID">Initial value of the PKG_ID property.</param>
        /// <param name="uTIL_LB_LOGIN">Initial value of the UTIL_LB_LOGIN property.</param>
        public static package Createpackage(long pKG_ID, global::System.String uTIL_LB_LOGIN)
        {
            package package = new package();
            package.PKG_ID = pKG_ID;
            package.UTIL_LB_LOGIN = uTIL_LB_LOGIN;
            return package;
        }

        #endregion

    }
}
