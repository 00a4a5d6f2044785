using System.Collections.Generic;
using System.ComponentModel;

namespace QuadaVan.Criterion
{
    /// <summary>
    /// Criteria of the club search (DataContext of the search form)
    /// </summary>
    public class clubSearchCriterion : INotifyPropertyChanged
    {
        private string _nmclub;
        private string _lbclub;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Start of the club number
        /// </summary>
        public string Nmclub
        {
            get { return _nmclub; }
            set
            {
                if (_nmclub != value)
                {
                    _nmclub = value;
                    OnPropertyChanged(nameof(Nmclub));
                }
            }
        }

        /// <summary>
        /// Part of the short or long label
        /// </summary>
        public string Lbclub
        {
            get { return _lbclub; }
            set
            {
                if (_lbclub != value)
                {
                    _lbclub = value;
                    OnPropertyChanged(nameof(Lbclub));
                }
            }
        }

        /// <summary>
        /// Messages of what is wrong; empty when the search can run. A search with no criterion
        /// filled in is refused.
        /// </summary>
        public List<string> IsValid()
        {
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(Nmclub) && string.IsNullOrWhiteSpace(Lbclub))
            {
                errors.Add("Aucun critère de recherche n'est renseigné.");
            }
            return errors;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
