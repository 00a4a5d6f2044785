/*
 * Bindable model for one cell of a tiragepouleBean, placed by NumLine and NumColumn within tableau
 * Idtableau and holding a numeric Value plus its text form for editing. Every setter ignores
 * assignments equal to the current value and otherwise raises a change notification through
 * GenericEntityBean. A change to Value also marks the owning tiragepouleBean as modified, and the
 * owner sets Qualified on its cells when its own flag changes.
 */
using QuadaVan.Commons;

namespace QuadaVan.Models.Bean
{
    public class tirageBean : GenericEntityBean
    {
        private tiragepouleBean _parent;
        private long _idtableau;
        private int _numLine;
        private int _numColumn;
        private int? _value;
        private string _strValue;
        private bool _qualified;

        public tiragepouleBean Parent
        {
            get => _parent;
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                    OnPropertyChanged(() => Parent);
                }
            }
        }
        public long Idtableau
        {
            get => _idtableau;
            set
            {
                if (_idtableau != value)
                {
                    _idtableau = value;
                    OnPropertyChanged(() => Idtableau);
                }
            }
        }

        public int NumLine
        {
            get => _numLine;
            set
            {
                if (_numLine != value)
                {
                    _numLine = value;
                    OnPropertyChanged(() => NumLine);
                }
            }
        }
        public int NumColumn
        {
            get => _numColumn;
            set
            {
                if (_numColumn != value)
                {
                    _numColumn = value;
                    OnPropertyChanged(() => NumColumn);
                }
            }
        }

        public int? Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    _value = value;
                    // Marking Parent as Modified records an edit to a single cell in the owner's
                    // BeanState; a cell without a Parent only raises notifications.
                    if (Parent != null)
                    {
                        Parent.BeanState = BeanState.Modified;
                    }
                    OnPropertyChanged(() => Value);
                    // StrValue is derived from Value, so its notification is raised as well to
                    // refresh text bound to it.
                    OnPropertyChanged(() => StrValue);
                }
            }
        }
        public string StrValue
        {
            // Derived from Value, so a null Value reads as an empty string and 7 reads as "7".
            get => Value.ToString();
            set
            {
                // Text that parses, such as "12", sets Value to 12; anything else, such as "" or
                // "x", clears Value to null. _strValue only keeps the last text for this equality
                // check.
                if (_strValue != value)
                {
                    int _intValue;
                    if (int.TryParse(value, out _intValue))
                    {
                        Value = _intValue;
                        _strValue = value;
                    }
                    else
                    {
                        Value = null;
                        _strValue = null;
                    }
                    OnPropertyChanged(() => StrValue);
                }
            }
        }
        public bool Qualified
        {
            get => _qualified;
            set
            {
                if (_qualified != value)
                {
                    _qualified = value;
                    OnPropertyChanged(() => Qualified);
                }
            }
        }
    }
}
