/*
 * Holds the licencie search fields a form binds to, and checks that at least one is set before a
 * search runs. Each setter stores the value and raises PropertyChanged only when it differs from
 * the current one, so a bound control that writes back the same value starts no new round of
 * events. IsValid reads all seven criteria together and returns the list of messages that
 * WorkDoneNoData.Build turns into a result. Sexe starts at All, which IsValid treats as not filled
 * in.
 */
using QuadaVan.Commons;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuadaVan.Criterion
{
    /// <summary>
    /// Criteria of the licencie search (DataContext of the search form). Text criteria match the
    /// start of the stored value.
    /// </summary>
    public class licencieSearchCriterion : INotifyPropertyChanged
    {
        private string _nom;
        private string _prenom;
        private string _nmlicencie;
        private string _nmclub;
        private long? _categorieSportive;
        private string _certificat;
        /// <summary>
        /// Starting at All means a fresh criterion counts as empty; picking M or F alone is enough
        /// to let the search run.
        /// </summary>
        private EnumSexe _sexe = EnumSexe.All;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Nom
        {
            get { return _nom; }
            set
            {
                // Strings compare by value, so the same text raises nothing, but null and ""
                // differ: clearing a box that held null to "" still raises the event.
                if (_nom != value)
                {
                    _nom = value;
                    OnPropertyChanged(nameof(Nom));
                }
            }
        }

        public string Prenom
        {
            get { return _prenom; }
            set
            {
                if (_prenom != value)
                {
                    _prenom = value;
                    OnPropertyChanged(nameof(Prenom));
                }
            }
        }

        /// <summary>
        /// Licence number
        /// </summary>
        public string Nmlicencie
        {
            get { return _nmlicencie; }
            set
            {
                if (_nmlicencie != value)
                {
                    _nmlicencie = value;
                    OnPropertyChanged(nameof(Nmlicencie));
                }
            }
        }

        /// <summary>
        /// Club number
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
        /// CAT_SPORT_ID; null for every category
        /// </summary>
        public long? CategorieSportive
        {
            get { return _categorieSportive; }
            set
            {
                // Nullable comparison: null against null is equal, null against 5 is not, so only
                // real changes are announced.
                if (_categorieSportive != value)
                {
                    _categorieSportive = value;
                    OnPropertyChanged(nameof(CategorieSportive));
                }
            }
        }

        /// <summary>
        /// Certificate code (EnumTypeCertificat)
        /// </summary>
        public string Certificat
        {
            get { return _certificat; }
            set
            {
                if (_certificat != value)
                {
                    _certificat = value;
                    OnPropertyChanged(nameof(Certificat));
                }
            }
        }

        /// <summary>
        /// Sex; All for both
        /// </summary>
        public EnumSexe Sexe
        {
            get { return _sexe; }
            set
            {
                if (_sexe != value)
                {
                    _sexe = value;
                    OnPropertyChanged(nameof(Sexe));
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
            // Whitespace-only text counts as empty: with Nom = "  " and everything else unset, the
            // one message is added. Any single criterion set, including only a category or a
            // certificate, lets the search through.
            if (string.IsNullOrWhiteSpace(Nom) && string.IsNullOrWhiteSpace(Prenom)
                && string.IsNullOrWhiteSpace(Nmlicencie) && string.IsNullOrWhiteSpace(Nmclub)
                && !CategorieSportive.HasValue && string.IsNullOrWhiteSpace(Certificat)
                && Sexe == EnumSexe.All)
            {
                errors.Add("Aucun critère de recherche n'est renseigné.");
            }
            // An empty list, never null, means valid; Build then returns the shared OK result.
            return errors;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the null-conditional call raises nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
