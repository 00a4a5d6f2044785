using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean de la table pot en base de données
    /// </summary>
    public class potBean : GenericEntityBean
    {
        private string _potLB;
        /// <summary>
        /// Both fields start null, as does a new pot.
        /// </summary>
        private Nullable<System.DateTime> _potDT;
        /// <summary>
        /// Libelle du pot
        /// </summary>
        public string potLB 
        { 
            get 
            { 
                return _potLB; 
            } 
            set 
            {
                if (_potLB != value)
                { 
                    _potLB = value;
                    OnPropertyChanged(() => this.potLB);
                }
            }
        }
        /// <summary>
        /// Date du pot
        /// </summary>
        public Nullable<System.DateTime> potDT
        { 
            get 
            { 
                return _potDT; 
            } 
            set 
            {
                // Nullable comparison treats null as equal to null and unequal to any date, so
                // clearing the date raises a notification.
                if (_potDT != value)
                {
                    _potDT = value;
                    OnPropertyChanged(() => this.potDT);
                }
            }
        }
    }
}
