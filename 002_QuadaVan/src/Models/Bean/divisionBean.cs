/*
 * Describes one tableau, flattened with its tour, division and event fields, as the searches list
 * it, in a bindable bean. Each setter stores a value only when it differs and raises
 * PropertyChanged through the base OnPropertyChanged, which marks an Unchanged bean Modified.
 * Three read-only labels, tour, LibGroupedivision and FulltableauLibelle, are built on every read
 * from other fields, so the setters of those fields raise the labels' names as well. IsSelected is
 * the one property whose change leaves BeanState as it is, because the base method skips that
 * name.
 */
using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean d'un tableau (groupe) avec son tour, sa division et son épreuve, tel que listé
    /// par les recherches
    /// </summary>
    public class divisionBean : GenericEntityBean
    {
        /// <summary>
        /// Backing fields are written only through the setters below, so every change goes through
        /// the equality check and the notification.
        /// </summary>
        private long _idTab;
        private long _idtour;
        private int? _nmtour;
        private DateTime? _datetour;
        private string _codedivision;
        private string _divisionLibelle;
        private string _codeepreuve;
        private string _epreuveLibelle;
        private string _typeepreuve;
        private string _organisme;
        private bool _isCorpo;
        private int _groupeCode;
        private string _groupeLibelle;
        private string _alias;
        private string _tourLibelle;
        private string _tableauLibelle;
        private string _codeCouleurPot;
        private bool _isSelected;

        /// <summary>
        /// Id du tableau (groupe)
        /// </summary>
        public long IdTab
        {
            get
            {
                return _idTab;
            }
            set
            {
                // IdTab is separate from the inherited ID; both are plain long values and neither
                // setter touches the other.
                if (_idTab != value)
                {
                    _idTab = value;
                    OnPropertyChanged(() => this.IdTab);
                }
            }
        }

        /// <summary>
        /// Id du tour
        /// </summary>
        public long Idtour
        {
            get
            {
                return _idtour;
            }
            set
            {
                if (_idtour != value)
                {
                    _idtour = value;
                    OnPropertyChanged(() => this.Idtour);
                    OnPropertyChanged(() => this.tour);
                }
            }
        }

        /// <summary>
        /// Numéro du tour
        /// </summary>
        public int? Nmtour
        {
            get
            {
                return _nmtour;
            }
            set
            {
                // The comparison on int? is lifted: null to 1 is a change, null to null is not.
                if (_nmtour != value)
                {
                    _nmtour = value;
                    OnPropertyChanged(() => this.Nmtour);
                    // tour reads Nmtour, so its name is raised after each change of the number.
                    OnPropertyChanged(() => this.tour);
                }
            }
        }

        /// <summary>
        /// Date du tour
        /// </summary>
        public DateTime? Datetour
        {
            get
            {
                return _datetour;
            }
            set
            {
                // DateTime? equality compares date and time of day together, so a change of only
                // the hour still counts as a change.
                if (_datetour != value)
                {
                    _datetour = value;
                    OnPropertyChanged(() => this.Datetour);
                }
            }
        }

        /// <summary>
        /// Code de la division
        /// </summary>
        public string Codedivision
        {
            get
            {
                return _codedivision;
            }
            set
            {
                if (_codedivision != value)
                {
                    _codedivision = value;
                    OnPropertyChanged(() => this.Codedivision);
                }
            }
        }

        /// <summary>
        /// Libellé de la division
        /// </summary>
        public string divisionLibelle
        {
            get
            {
                return _divisionLibelle;
            }
            set
            {
                if (_divisionLibelle != value)
                {
                    _divisionLibelle = value;
                    OnPropertyChanged(() => this.divisionLibelle);
                    // divisionLibelle feeds both LibGroupedivision and FulltableauLibelle, so both
                    // names are raised after its own.
                    OnPropertyChanged(() => this.LibGroupedivision);
                    OnPropertyChanged(() => this.FulltableauLibelle);
                }
            }
        }

        /// <summary>
        /// Code de l'épreuve
        /// </summary>
        public string Codeepreuve
        {
            get
            {
                return _codeepreuve;
            }
            set
            {
                if (_codeepreuve != value)
                {
                    _codeepreuve = value;
                    OnPropertyChanged(() => this.Codeepreuve);
                }
            }
        }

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
        public string Typeepreuve
        {
            get
            {
                return _typeepreuve;
            }
            set
            {
                if (_typeepreuve != value)
                {
                    // The EPRV_FG value is stored as given, with no mapping or check here.
                    _typeepreuve = value;
                    OnPropertyChanged(() => this.Typeepreuve);
                }
            }
        }

        /// <summary>
        /// Libellé de l'organisme
        /// </summary>
        public string organisme
        {
            get
            {
                return _organisme;
            }
            set
            {
                if (_organisme != value)
                {
                    _organisme = value;
                    OnPropertyChanged(() => this.organisme);
                }
            }
        }

        /// <summary>
        /// Division corpo
        /// </summary>
        public bool IsCorpo
        {
            get
            {
                return _isCorpo;
            }
            set
            {
                if (_isCorpo != value)
                {
                    // A plain flag; unlike IsSelected, changing it marks an Unchanged bean
                    // Modified.
                    _isCorpo = value;
                    OnPropertyChanged(() => this.IsCorpo);
                }
            }
        }

        /// <summary>
        /// Numéro du groupe (TAB_NB_GROUPE)
        /// </summary>
        public int GroupeCode
        {
            get
            {
                return _groupeCode;
            }
            set
            {
                if (_groupeCode != value)
                {
                    _groupeCode = value;
                    OnPropertyChanged(() => this.GroupeCode);
                    // GroupeCode feeds only LibGroupedivision; FulltableauLibelle uses
                    // tableauLibelle instead, so it is not raised here.
                    OnPropertyChanged(() => this.LibGroupedivision);
                }
            }
        }

        /// <summary>
        /// Libellé du groupe (TAB_LB)
        /// </summary>
        public string GroupeLibelle
        {
            get
            {
                return _groupeLibelle;
            }
            set
            {
                if (_groupeLibelle != value)
                {
                    // GroupeLibelle is not part of LibGroupedivision, which prints GroupeCode
                    // instead, so only its own name is raised.
                    _groupeLibelle = value;
                    OnPropertyChanged(() => this.GroupeLibelle);
                }
            }
        }

        /// <summary>
        /// Alias du tableau, à défaut le code de la division
        /// </summary>
        public string Alias
        {
            get
            {
                return _alias;
            }
            set
            {
                // The fallback to the division code is not applied here; the setter stores exactly
                // what it is given, null included.
                if (_alias != value)
                {
                    _alias = value;
                    OnPropertyChanged(() => this.Alias);
                }
            }
        }

        /// <summary>
        /// Libellé du tour
        /// </summary>
        public string tourLibelle
        {
            get
            {
                return _tourLibelle;
            }
            set
            {
                if (_tourLibelle != value)
                {
                    _tourLibelle = value;
                    // tourLibelle is a stored label independent of Nmtour; only FulltableauLibelle
                    // depends on it.
                    OnPropertyChanged(() => this.tourLibelle);
                    OnPropertyChanged(() => this.FulltableauLibelle);
                }
            }
        }

        /// <summary>
        /// Libellé du tableau
        /// </summary>
        public string tableauLibelle
        {
            get
            {
                return _tableauLibelle;
            }
            set
            {
                if (_tableauLibelle != value)
                {
                    _tableauLibelle = value;
                    OnPropertyChanged(() => this.tableauLibelle);
                    OnPropertyChanged(() => this.FulltableauLibelle);
                }
            }
        }

        /// <summary>
        /// Couleur du tableau dans les pots
        /// </summary>
        public string CodeCouleurPot
        {
            get
            {
                return _codeCouleurPot;
            }
            set
            {
                if (_codeCouleurPot != value)
                {
                    _codeCouleurPot = value;
                    // The colour code is stored as given; nothing here parses or checks it.
                    OnPropertyChanged(() => this.CodeCouleurPot);
                }
            }
        }

        /// <summary>
        /// Sélectionné dans une liste
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Changing the selection raises PropertyChanged but does not mark the bean
                // Modified: the base OnPropertyChanged skips the name IsSelected, so ticking rows
                // in a list does not make them count as edited.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => this.IsSelected);
                }
            }
        }

        /// <summary>
        /// Libellé du tour, par exemple "Tour 2"
        /// </summary>
        public string tour
        {
            get
            {
                // Built on every read from the tour resource and Nmtour; a null Nmtour
                // concatenates as empty text, leaving the resource followed by a single trailing
                // space.
                return Properties.Resources.tour + " " + this.Nmtour;
            }
        }

        /// <summary>
        /// Libellé du groupe suivi de celui de la division, par exemple "Groupe 1 - Seniors"
        /// </summary>
        public string LibGroupedivision
        {
            get
            {
                // GroupeCode is an int, so a number is always printed, 0 when it was never set; a
                // null divisionLibelle leaves the text ending in " - ".
                return Properties.Resources.Groupe + " " + this.GroupeCode + " - " + this.divisionLibelle;
            }
        }

        /// <summary>
        /// Division, tour et tableau, par exemple "Seniors - Tour 1 - Groupe 1"
        /// </summary>
        public string FulltableauLibelle
        {
            get
            {
                // Nothing is trimmed or skipped: with divisionLibelle "Seniors", a null
                // tourLibelle and tableauLibelle "Groupe 1", the result is "Seniors -  - Groupe
                // 1".
                return this.divisionLibelle + " - " + this.tourLibelle + " - " + this.tableauLibelle;
            }
        }
    }
}
