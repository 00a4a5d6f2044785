using QuadaVan.Models.Bean;
using System;
using System.Collections.Generic;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean feuille de match d'un pot
    /// </summary>
    public class pottableauBean : divisionBean
    {
        private long _potID;
        private string _codeCouleurpottableau;
        /// <summary>
        /// Unlike potLigneBean.Cells, this list is not created on demand.
        /// </summary>
        private List<pottableaupartieBean> _tabpartieList;
        /// <summary>
        /// Id du pot
        /// </summary>
        public long potID 
        { 
            get 
            { 
                return _potID; 
            } 
            set 
            {
                if (_potID != value)
                {
                    _potID = value;
                    OnPropertyChanged(() => this.potID);
                }
            }
        }
        /// <summary>
        /// String codant la couleur de fond du tableau ou est joué le pot
        /// </summary>
        public string CodeCouleurpottableau 
        { 
            get 
            { 
                return _codeCouleurpottableau; 
            } 
            set 
            {
                if (_codeCouleurpottableau != value)
                {
                    _codeCouleurpottableau = value;
                    OnPropertyChanged(() => this.CodeCouleurpottableau);
                }
            }
        }
        /// <summary>
        /// Liste d' objet pottableaupartieBean qui componsent la feuille de match
        /// </summary>
        public List<pottableaupartieBean> TabpartieList
        {
            // Returns null until a list has been assigned, so callers must check for it.
            get
            {
                if (_tabpartieList != null)
                {
                    return _tabpartieList;
                }
                return null;
            }
            // Replacing the list raises no notification, so a binding keeps showing the earlier
            // list.
            set
            { 
                _tabpartieList = value; 
            }
        }
    }
}
