namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean d'une tranche horaire d'un pot (une ligne du pot), cochée pour l'impression
    /// </summary>
    public class potTrancheBean : GenericEntityBean
    {
        private string _horaire;
        private bool _isChecked;

        /// <summary>
        /// Horaire de la tranche, libellé de la ligne du pot
        /// </summary>
        public string Horaire
        {
            get
            {
                return _horaire;
            }
            set
            {
                if (_horaire != value)
                {
                    _horaire = value;
                    OnPropertyChanged(() => this.Horaire);
                }
            }
        }

        /// <summary>
        /// Tranche retenue pour l'impression
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged(() => this.IsChecked);
                }
            }
        }
    }
}
