/*
 * Carries one club row as a bindable bean: number, short and long labels, and the club type flag.
 * Each setter stores a value only when it differs from the current one, then raises
 * PropertyChanged through the base OnPropertyChanged, which marks an Unchanged bean Modified; no
 * property here depends on another.
 */
using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean de la table club
    /// </summary>
    public class clubBean : GenericEntityBean
    {
        private string _nmclub;
        private string _lbclubCourt;
        private string _lbclubLong;
        private string _fgTypeclub;

        /// <summary>
        /// Numéro du club
        /// </summary>
        public string Nmclub
        {
            get
            {
                return _nmclub;
            }
            set
            {
                // Strings are compared by value; setting the same text again, or null over null,
                // raises nothing and leaves the edit state unchanged.
                if (_nmclub != value)
                {
                    _nmclub = value;
                    OnPropertyChanged(() => this.Nmclub);
                }
            }
        }

        /// <summary>
        /// Libellé court du club
        /// </summary>
        public string LbclubCourt
        {
            get
            {
                return _lbclubCourt;
            }
            set
            {
                if (_lbclubCourt != value)
                {
                    _lbclubCourt = value;
                    OnPropertyChanged(() => this.LbclubCourt);
                }
            }
        }

        /// <summary>
        /// Libellé long du club
        /// </summary>
        public string LbclubLong
        {
            get
            {
                return _lbclubLong;
            }
            set
            {
                if (_lbclubLong != value)
                {
                    _lbclubLong = value;
                    OnPropertyChanged(() => this.LbclubLong);
                }
            }
        }

        /// <summary>
        /// Type du club (CLUB_FG)
        /// </summary>
        public string FgTypeclub
        {
            get
            {
                return _fgTypeclub;
            }
            set
            {
                // The type flag is stored as given; no check against known types happens here.
                if (_fgTypeclub != value)
                {
                    _fgTypeclub = value;
                    OnPropertyChanged(() => this.FgTypeclub);
                }
            }
        }
    }
}
