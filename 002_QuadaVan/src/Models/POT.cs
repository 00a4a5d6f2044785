/*
 * Defines the pot entity for the Entity Framework model miteroModel. Its scalar properties keep
 * their values in private fields and report each assignment to change tracking through
 * ReportPropertyChanging and ReportPropertyChanged, with partial hooks called before and after.
 * Three nullable integer columns also get string properties. These accept text, keep only
 * non-negative integers, and raise a separate MyPropertyChanged event. The navigation collections
 * ligne_pots and pot_tableaus are read from and initialized through the RelationshipManager.
 * pot_tableaus is the opposite end of the same association that pot_tableau.pot and
 * pot_tableau.potReference use.
 */
namespace QuadaVan.Models
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Objects.DataClasses;
    using System.Linq.Expressions;
    using System.Data.Objects;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="miteroModel", Name="pot")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class pot : EntityObject, INotifyPropertyChanged
    {

        /// <summary>
        /// Each of these three fields holds the last text accepted or restored by the matching Str
        /// setter. They are used only to tell whether new text differs, because the getters format
        /// the entity column instead of returning the field.
        /// </summary>
        private string _strpot_NB_TABLE;
        private string _strpot_NB_TABLE_MAX;
        private string _strpot_NB_TRANCHE;

        /// <summary>
        /// Text form of POT_NB_TABLE. The getter always formats the entity value, so text the
        /// setter refused is never shown back.
        /// </summary>
        public string Strpot_NB_TABLE
        {
            get
            {
                return POT_NB_TABLE.ToString();
            }
            set
            {
                // Nothing happens, not even the notification, when the text equals the remembered
                // text. The field starts as null, so the first non-null assignment always goes
                // through.
                if (_strpot_NB_TABLE != value)
                {
                    // TryParse also fails for text beyond Int32 range, such as "3000000000", which
                    // then takes the refusal path below.
                    if (Int32.TryParse(value, out int num))
                    {
                        // Only non-negative numbers reach the entity. For example, with
                        // POT_NB_TABLE at 4, setting "7" stores 7 and remembers "7", while "-3"
                        // parses but is refused.
                        if (num >= 0)
                        {
                            POT_NB_TABLE = num;
                            _strpot_NB_TABLE = value;
                        }
                        else
                        {
                            // Refused input is forgotten: the field takes the current entity value
                            // as text, "4" in the example above. Setting "-3" again later is
                            // therefore still seen as a change and refused again.
                            _strpot_NB_TABLE = POT_NB_TABLE.ToString();
                        }
                    }
                    else
                    {
                        // Text that is not an Int32, such as "abc", is handled the same way as a
                        // negative number.
                        _strpot_NB_TABLE = POT_NB_TABLE.ToString();
                    }
                    // Raised on both the accepted and the refused path. A listener re-reading the
                    // getter sees the entity value, which replaces refused text.
                    OnPropertyChanged(() => Strpot_NB_TABLE);
                }
            }
        }

        /// <summary>
        /// Same parse-and-refuse rules as Strpot_NB_TABLE, applied to POT_NB_TABLE_MAX with its own
        /// remembered text in _strpot_NB_TABLE_MAX.
        /// </summary>
        public string Strpot_NB_TABLE_MAX
        {
            get
            {
                return POT_NB_TABLE_MAX.ToString();
            }
            set
            {
                if (_strpot_NB_TABLE_MAX != value)
                {
                    if (Int32.TryParse(value, out int num))
                    {
                        if (num >= 0)
                        {
                            // Assigning the column runs its own setter, which reports
                            // POT_NB_TABLE_MAX to the entity's change tracking. That is separate
                            // from the MyPropertyChanged notification raised below under the Str
                            // name.
                            POT_NB_TABLE_MAX = num;
                            _strpot_NB_TABLE_MAX = value;
                        }
                        else
                        {
                            _strpot_NB_TABLE_MAX = POT_NB_TABLE_MAX.ToString();
                        }
                    }
                    else
                    {
                        _strpot_NB_TABLE_MAX = POT_NB_TABLE_MAX.ToString();
                    }
                    OnPropertyChanged(() => Strpot_NB_TABLE_MAX);
                }
            }
        }

        /// <summary>
        /// Same rules for POT_NB_TRANCHE: only non-negative Int32 text is stored. Anything else
        /// resets the remembered text to the current column value.
        /// </summary>
        public string Strpot_NB_TRANCHE
        {
            get
            {
                return POT_NB_TRANCHE.ToString();
            }
            set
            {
                if (_strpot_NB_TRANCHE != value)
                {
                    if (Int32.TryParse(value, out int num))
                    {
                        if (num >= 0)
                        {
                            // With POT_NB_TRANCHE at 2, setting "5" stores 5 and remembers "5";
                            // setting "x" leaves 2 and remembers "2".
                            POT_NB_TRANCHE = num;
                            _strpot_NB_TRANCHE = value;
                        }
                        else
                        {
                            _strpot_NB_TRANCHE = POT_NB_TRANCHE.ToString();
                        }
                    }
                    else
                    {
                        _strpot_NB_TRANCHE = POT_NB_TRANCHE.ToString();
                    }
                    OnPropertyChanged(() => Strpot_NB_TRANCHE);
                }
            }
        }

        #region Events

        /// <summary>
        /// Separate from the PropertyChanged event that EntityObject already provides. The three
        /// Str setters raise it, each with its own property name.
        /// </summary>
        public event PropertyChangedEventHandler MyPropertyChanged;

        /// <summary>
        /// Gets the property name from a lambda such as () =&gt; Strpot_NB_TABLE by reading the
        /// member that the lambda body accesses, giving "Strpot_NB_TABLE".
        /// </summary>
        protected void OnPropertyChanged<T>(
            System.Linq.Expressions.Expression<Func<T>> propAccess)
        {
            // When no handler is subscribed, the expression is not inspected and no event
            // arguments are built.
            if (MyPropertyChanged != null)
            {
                MemberExpression memberExpression = propAccess.Body as MemberExpression;
                // A lambda whose body is not a member access, such as a method call, raises no
                // event at all.
                if (memberExpression != null)
                    MyPropertyChanged(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
            }

        }

        #endregion

        #region Factory Method
    
        /// <summary>
        /// Crée un nouvel objet pot.
        /// </summary>
        /// <param name="pOT_ID">Valeur initiale de la propriété POT_ID.</param>
        /// <param name="pOT_LB">Valeur initiale de la propriété POT_LB.</param>
        /// <param name="pOT_DT">Valeur initiale de la propriété POT_DT.</param>
        /// <param name="pOT_EPRV_FG">Valeur initiale de la propriété POT_EPRV_FG.</param>
        public static pot Createpot(global::System.Int64 pOT_ID, global::System.String pOT_LB, global::System.DateTime pOT_DT, global::System.String pOT_EPRV_FG)
        {
            // Sets only the key and the three non-nullable scalar properties. The nullable integer
            // properties stay null, and nothing here attaches the object to a context.
            pot pot = new pot();
            pot.POT_ID = pOT_ID;
            // POT_LB and POT_EPRV_FG go through setters that pass false to SetValidValue, so a
            // null argument throws here instead of creating the object.
            pot.POT_LB = pOT_LB;
            pot.POT_DT = pOT_DT;
            pot.POT_EPRV_FG = pOT_EPRV_FG;
            return pot;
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
                // Only the key setter compares first, so assigning the current key reports
                // nothing. The other setters report even an unchanged value.
                if (_POT_ID != value)
                {
                    // The Changing hook and the Changed hook do nothing unless another part of
                    // this partial class implements them.
                    OnPOT_IDChanging(value);
                    // Changing is reported before the field is written and Changed after, so
                    // change tracking sees the old value before the new one.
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String POT_LB
        {
            get
            {
                return _POT_LB;
            }
            set
            {
                OnPOT_LBChanging(value);
                ReportPropertyChanging("POT_LB");
                // The false argument marks the string as non-nullable, matching IsNullable=false
                // on the attribute. A null value throws instead of being stored.
                _POT_LB = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("POT_LB");
                OnPOT_LBChanged();
            }
        }
        private global::System.String _POT_LB;
        partial void OnPOT_LBChanging(global::System.String value);
        partial void OnPOT_LBChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime POT_DT
        {
            get
            {
                return _POT_DT;
            }
            set
            {
                OnPOT_DTChanging(value);
                ReportPropertyChanging("POT_DT");
                // DateTime is a value type, so POT_DT can never be null; its default is
                // DateTime.MinValue until a value is assigned.
                _POT_DT = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_DT");
                OnPOT_DTChanged();
            }
        }
        private global::System.DateTime _POT_DT;
        partial void OnPOT_DTChanging(global::System.DateTime value);
        partial void OnPOT_DTChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> POT_NB_TABLE
        {
            get
            {
                return _POT_NB_TABLE;
            }
            set
            {
                OnPOT_NB_TABLEChanging(value);
                ReportPropertyChanging("POT_NB_TABLE");
                // The nullable overload of SetValidValue accepts null, so the column can be
                // cleared. Strpot_NB_TABLE's setter never assigns null, only parsed numbers.
                _POT_NB_TABLE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_NB_TABLE");
                OnPOT_NB_TABLEChanged();
            }
        }
        private Nullable<global::System.Int32> _POT_NB_TABLE;
        partial void OnPOT_NB_TABLEChanging(Nullable<global::System.Int32> value);
        partial void OnPOT_NB_TABLEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> POT_NB_TRANCHE
        {
            get
            {
                return _POT_NB_TRANCHE;
            }
            set
            {
                OnPOT_NB_TRANCHEChanging(value);
                ReportPropertyChanging("POT_NB_TRANCHE");
                _POT_NB_TRANCHE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_NB_TRANCHE");
                OnPOT_NB_TRANCHEChanged();
            }
        }
        private Nullable<global::System.Int32> _POT_NB_TRANCHE;
        partial void OnPOT_NB_TRANCHEChanging(Nullable<global::System.Int32> value);
        partial void OnPOT_NB_TRANCHEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> POT_HEURE
        {
            get
            {
                return _POT_HEURE;
            }
            set
            {
                OnPOT_HEUREChanging(value);
                ReportPropertyChanging("POT_HEURE");
                // POT_HEURE, POT_MINUTE and POT_NB_INTERVALLE have no Str counterpart, so any
                // Int32 value, including a negative one, is stored as given.
                _POT_HEURE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_HEURE");
                OnPOT_HEUREChanged();
            }
        }
        private Nullable<global::System.Int32> _POT_HEURE;
        partial void OnPOT_HEUREChanging(Nullable<global::System.Int32> value);
        partial void OnPOT_HEUREChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> POT_MINUTE
        {
            get
            {
                return _POT_MINUTE;
            }
            set
            {
                OnPOT_MINUTEChanging(value);
                ReportPropertyChanging("POT_MINUTE");
                _POT_MINUTE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_MINUTE");
                OnPOT_MINUTEChanged();
            }
        }
        private Nullable<global::System.Int32> _POT_MINUTE;
        partial void OnPOT_MINUTEChanging(Nullable<global::System.Int32> value);
        partial void OnPOT_MINUTEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> POT_NB_INTERVALLE
        {
            get
            {
                return _POT_NB_INTERVALLE;
            }
            set
            {
                OnPOT_NB_INTERVALLEChanging(value);
                ReportPropertyChanging("POT_NB_INTERVALLE");
                _POT_NB_INTERVALLE = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_NB_INTERVALLE");
                OnPOT_NB_INTERVALLEChanged();
            }
        }
        private Nullable<global::System.Int32> _POT_NB_INTERVALLE;
        partial void OnPOT_NB_INTERVALLEChanging(Nullable<global::System.Int32> value);
        partial void OnPOT_NB_INTERVALLEChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> POT_NB_TABLE_MAX
        {
            get
            {
                return _POT_NB_TABLE_MAX;
            }
            set
            {
                OnPOT_NB_TABLE_MAXChanging(value);
                ReportPropertyChanging("POT_NB_TABLE_MAX");
                _POT_NB_TABLE_MAX = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_NB_TABLE_MAX");
                OnPOT_NB_TABLE_MAXChanged();
            }
        }
        private Nullable<global::System.Int32> _POT_NB_TABLE_MAX;
        partial void OnPOT_NB_TABLE_MAXChanging(Nullable<global::System.Int32> value);
        partial void OnPOT_NB_TABLE_MAXChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> POT_POT_ID
        {
            get
            {
                return _POT_POT_ID;
            }
            set
            {
                OnPOT_POT_IDChanging(value);
                ReportPropertyChanging("POT_POT_ID");
                // Nullable Int64 stored as a plain scalar. This class declares no navigation
                // property for it.
                _POT_POT_ID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("POT_POT_ID");
                OnPOT_POT_IDChanged();
            }
        }
        private Nullable<global::System.Int64> _POT_POT_ID;
        partial void OnPOT_POT_IDChanging(Nullable<global::System.Int64> value);
        partial void OnPOT_POT_IDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String POT_EPRV_FG
        {
            get
            {
                return _POT_EPRV_FG;
            }
            set
            {
                OnPOT_EPRV_FGChanging(value);
                ReportPropertyChanging("POT_EPRV_FG");
                // Same non-null rule as POT_LB, and Createpot supplies this value as well.
                _POT_EPRV_FG = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("POT_EPRV_FG");
                OnPOT_EPRV_FGChanged();
            }
        }
        private global::System.String _POT_EPRV_FG;
        partial void OnPOT_EPRV_FGChanging(global::System.String value);
        partial void OnPOT_EPRV_FGChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_LIGNE_POT_POT", "ligne_pot")]
        public EntityCollection<ligne_pot> ligne_pots
        {
            get
            {
                // The collection comes from the RelationshipManager by relationship name and
                // far-end role. Every read returns the collection the manager holds, and no field
                // of this class stores it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ligne_pot>("miteroModel.FK_LIGNE_POT_POT", "ligne_pot");
            }
            set
            {
                // A null assignment is ignored and the current collection stays. A non-null
                // collection is handed to InitializeRelatedCollection under the same names the
                // getter uses.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ligne_pot>("miteroModel.FK_LIGNE_POT_POT", "ligne_pot", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("miteroModel", "FK_POT_TABLEAU_POT", "pot_tableau")]
        public EntityCollection<pot_tableau> pot_tableaus
        {
            get
            {
                // Uses the same relationship name as pot_tableau.pot but with the pot_tableau
                // role. This end lists the pot_tableau entities tied to this pot.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<pot_tableau>("miteroModel.FK_POT_TABLEAU_POT", "pot_tableau");
            }
            set
            {
                // Null is ignored here too, as in ligne_pots.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<pot_tableau>("miteroModel.FK_POT_TABLEAU_POT", "pot_tableau", value);
                }
            }
        }

        #endregion

    }
}
