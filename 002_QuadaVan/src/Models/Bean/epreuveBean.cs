/*
 * Holds one row of the epreuve table as two text properties, a label and a type flag. Each setter
 * stores a new value and calls OnPropertyChanged only when the value differs from the current one,
 * so assigning the same string again raises nothing.
 */
using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean de la table epreuve
    /// </summary>
    public class epreuveBean : GenericEntityBean
    {
        private string _epreuveLibelle;
        private string _epreuveFlag;

        /// <summary>
        /// Libellé de l'épreuve
        /// </summary>
        public string epreuveLibelle
        {
            get
            {
                return _epreuveLibelle;
            }
            set
            {
                // String != compares contents, so an equal string held in another instance, or
                // null over null, is not treated as a change.
                if (_epreuveLibelle != value)
                {
                    _epreuveLibelle = value;
                    OnPropertyChanged(() => this.epreuveLibelle);
                }
            }
        }

        /// <summary>
        /// Type de l'épreuve (EPRV_FG)
        /// </summary>
        public string epreuveFlag
        {
            get
            {
                return _epreuveFlag;
            }
            set
            {
                if (_epreuveFlag != value)
                {
                    _epreuveFlag = value;
                    OnPropertyChanged(() => this.epreuveFlag);
                }
            }
        }
    }
}
