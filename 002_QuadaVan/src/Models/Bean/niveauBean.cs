using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe définissant un bean de la table niveau
    /// </summary>
    public class niveauBean : GenericEntityBean
    {
        /// <summary>
        /// Every setter below stores and notifies only when the value differs, so writing the
        /// current value again raises nothing.
        /// </summary>
        private long _niveauRefId;
        private string _lbniveau;
        private DateTime _date;
        private string _lieu;
        /// <summary>
        /// Réference Id du niveau
        /// </summary>
        public long niveauRefId
        {
            get
            {
                return _niveauRefId;
            }
            set
            {
                if (_niveauRefId != value)
                {
                    _niveauRefId = value;
                    OnPropertyChanged(() => this.niveauRefId);
                }
            }
        }

        /// <summary>
        /// Libelle du niveau
        /// </summary>
        public string Lbniveau { 
            get 
            { 
                return _lbniveau; 
            } 
            set 
            {
                // String comparison is by content, so a new instance with the same text counts as
                // unchanged.
                if (_lbniveau != value)
                {
                    _lbniveau = value;
                    OnPropertyChanged(() => this.Lbniveau);
                }
            }
        }

        /// <summary>
        /// Date du niveau, c'est à dire de la compétition à la quelle il fait reference
        /// </summary>
        public DateTime Date 
        { 
            get 
            { 
                return _date; 
            } 
            set 
            {
                // DateTime equality compares ticks only, so a value differing only in Kind is
                // neither stored nor notified.
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged(() => this.Date);
                }
            }
        }
        /// <summary>
        /// Lieu du niveau, Lieu de la compétition à la quelle il fait reference
        /// </summary>
        public string Lieu 
        { 
            get 
            { 
                return _lieu; 
            } 
            set 
            {
                if (_lieu != value)
                {
                    _lieu = value;
                    OnPropertyChanged(() => this.Lieu);
                }
            }
        }
    }
}
