using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean de la classe poule
    /// </summary>
    public class pouleBean : GenericEntityBean 
    {
        /// <summary>
        /// Only IsChecked notifies. Changes to pouleId and pouleLib are not reported to bindings.
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Reference Id de la poule
        /// </summary>
        public Int64 pouleId { get; set; }
        /// <summary>
        /// Libelle de la poule
        /// </summary>
        public string pouleLib { get; set; }
        /// <summary>
        /// Booléen disant si la la poule est validé dans une page ou non
        /// </summary>
        public Boolean IsChecked 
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
