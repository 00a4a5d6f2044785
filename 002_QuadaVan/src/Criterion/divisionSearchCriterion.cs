using System.ComponentModel;

namespace QuadaVan.Criterion
{
    /// <summary>
    /// Criteria of the division search (DataContext of the search form)
    /// </summary>
    public class divisionSearchCriterion : INotifyPropertyChanged
    {
        private long? _idEpreuve;
        private bool _isCriterium;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Epreuve of the divisions; null for every epreuve
        /// </summary>
        public long? IdEpreuve
        {
            get { return _idEpreuve; }
            set
            {
                if (_idEpreuve != value)
                {
                    _idEpreuve = value;
                    OnPropertyChanged(nameof(IdEpreuve));
                }
            }
        }

        /// <summary>
        /// True for the criterium epreuves, false for the others
        /// </summary>
        public bool IsCriterium
        {
            get { return _isCriterium; }
            set
            {
                if (_isCriterium != value)
                {
                    _isCriterium = value;
                    OnPropertyChanged(nameof(IsCriterium));
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
