/*
 * Holds one player's standing in a pool as a bindable bean: identity fields, the tallies of games,
 * sets and points, the rank and the forfeit mark. Each setter stores its value only when it
 * differs from the current one. It then raises PropertyChanged through the base OnPropertyChanged,
 * which also turns an Unchanged bean Modified. The setters of fields that feed a computed property
 * (Nom and Prenom for NomComplet, Forfait for BoolForfait) raise that property's name too, so
 * bound views re-read it. The list of pool games sits outside this scheme: filling it raises
 * nothing and leaves the edit state as it is.
 */
using QuadaVan.Commons;
using System;
using System.Collections.Generic;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean de la table classement : le classement d'un joueur dans une poule
    /// </summary>
    public class classementBean : GenericEntityBean
    {
        /// <summary>
        /// Parties du joueur dans la poule, remplies par l'écran des résultats
        /// </summary>
        private List<tableaupartieBean> _listTableauPartie = new List<tableaupartieBean>();
        /// <summary>
        /// Backing fields are read by their properties and written only through the setters, so
        /// every change passes the equality check and the notification.
        /// </summary>
        private long _licencieID;
        private int _positionpoule;
        private string _nom;
        private string _prenom;
        private string _lbclub;
        private string _lbclubCorpo;
        private int? _classement;
        private bool _classementManuel;
        private string _forfait;
        /// <summary>
        /// The win and loss counters are plain integers with no link to each other or to
        /// ListTableauPartie; nothing here recomputes them, so whatever fills them must keep them
        /// consistent.
        /// </summary>
        private int _nbpartieWin;
        private int _nbpartieLoose;
        private int _nbmanchesWin;
        private int _nbmanchesLoose;
        private int _nbPointsWin;
        private int _nbPointsLoose;
        private int _nbPointTotal;
        private int _nbPointTotalPartieEquality;

        /// <summary>
        /// Id du licencié
        /// </summary>
        public long licencieID
        {
            get
            {
                return _licencieID;
            }
            set
            {
                // The guard stops a reassignment of the same value from raising PropertyChanged
                // and from marking an Unchanged bean Modified; every setter below repeats it for
                // the same reason.
                if (_licencieID != value)
                {
                    _licencieID = value;
                    OnPropertyChanged(() => this.licencieID);
                }
            }
        }

        /// <summary>
        /// Position du joueur dans la poule
        /// </summary>
        public int Positionpoule
        {
            get
            {
                return _positionpoule;
            }
            set
            {
                if (_positionpoule != value)
                {
                    _positionpoule = value;
                    OnPropertyChanged(() => this.Positionpoule);
                }
            }
        }

        /// <summary>
        /// Nom du joueur
        /// </summary>
        public string Nom
        {
            get
            {
                return _nom;
            }
            set
            {
                // Strings are compared by value, so assigning equal text held in a different
                // string instance is not a change.
                if (_nom != value)
                {
                    _nom = value;
                    OnPropertyChanged(() => this.Nom);
                    // NomComplet has no field of its own; raising its name here lets bound views
                    // re-read the joined name whenever Nom changes, and the Prenom setter does the
                    // same.
                    OnPropertyChanged(() => this.NomComplet);
                }
            }
        }

        /// <summary>
        /// Prénom du joueur
        /// </summary>
        public string Prenom
        {
            get
            {
                return _prenom;
            }
            set
            {
                if (_prenom != value)
                {
                    _prenom = value;
                    OnPropertyChanged(() => this.Prenom);
                    OnPropertyChanged(() => this.NomComplet);
                }
            }
        }

        /// <summary>
        /// Libellé court du club
        /// </summary>
        public string Lbclub
        {
            get
            {
                return _lbclub;
            }
            set
            {
                if (_lbclub != value)
                {
                    _lbclub = value;
                    OnPropertyChanged(() => this.Lbclub);
                }
            }
        }

        /// <summary>
        /// Libellé court du club corpo
        /// </summary>
        public string LbclubCorpo
        {
            get
            {
                return _lbclubCorpo;
            }
            set
            {
                if (_lbclubCorpo != value)
                {
                    _lbclubCorpo = value;
                    OnPropertyChanged(() => this.LbclubCorpo);
                }
            }
        }

        /// <summary>
        /// Rang dans la poule
        /// </summary>
        public int? classement
        {
            get
            {
                return _classement;
            }
            set
            {
                // The comparison on int? is lifted: null equals only null, so going from null to
                // 0, or back, raises the change, while 3 to 3 does not.
                if (_classement != value)
                {
                    _classement = value;
                    OnPropertyChanged(() => this.classement);
                }
            }
        }

        /// <summary>
        /// Rang saisi à la main
        /// </summary>
        public bool classementManuel
        {
            get
            {
                return _classementManuel;
            }
            set
            {
                if (_classementManuel != value)
                {
                    _classementManuel = value;
                    OnPropertyChanged(() => this.classementManuel);
                }
            }
        }

        /// <summary>
        /// Forfait (CLST_RANG_FORFAIT) ; Constant.FG_FORFAIT pour un joueur forfait
        /// </summary>
        public string Forfait
        {
            get
            {
                return _forfait;
            }
            set
            {
                if (_forfait != value)
                {
                    _forfait = value;
                    OnPropertyChanged(() => this.Forfait);
                    // BoolForfait is derived from Forfait, so its name is raised right after, and
                    // a checkbox bound to it follows every change of the code.
                    OnPropertyChanged(() => this.BoolForfait);
                }
            }
        }

        /// <summary>
        /// Parties gagnées
        /// </summary>
        public int NbpartieWin
        {
            get
            {
                return _nbpartieWin;
            }
            set
            {
                if (_nbpartieWin != value)
                {
                    _nbpartieWin = value;
                    OnPropertyChanged(() => this.NbpartieWin);
                }
            }
        }

        /// <summary>
        /// Parties perdues
        /// </summary>
        public int NbpartieLoose
        {
            get
            {
                return _nbpartieLoose;
            }
            set
            {
                if (_nbpartieLoose != value)
                {
                    _nbpartieLoose = value;
                    OnPropertyChanged(() => this.NbpartieLoose);
                }
            }
        }

        /// <summary>
        /// Manches gagnées
        /// </summary>
        public int NbmanchesWin
        {
            get
            {
                return _nbmanchesWin;
            }
            set
            {
                if (_nbmanchesWin != value)
                {
                    _nbmanchesWin = value;
                    OnPropertyChanged(() => this.NbmanchesWin);
                }
            }
        }

        /// <summary>
        /// Manches perdues
        /// </summary>
        public int NbmanchesLoose
        {
            get
            {
                return _nbmanchesLoose;
            }
            set
            {
                if (_nbmanchesLoose != value)
                {
                    _nbmanchesLoose = value;
                    OnPropertyChanged(() => this.NbmanchesLoose);
                }
            }
        }

        /// <summary>
        /// Points marqués
        /// </summary>
        public int NbPointsWin
        {
            get
            {
                return _nbPointsWin;
            }
            set
            {
                if (_nbPointsWin != value)
                {
                    _nbPointsWin = value;
                    OnPropertyChanged(() => this.NbPointsWin);
                }
            }
        }

        /// <summary>
        /// Points encaissés
        /// </summary>
        public int NbPointsLoose
        {
            get
            {
                return _nbPointsLoose;
            }
            set
            {
                if (_nbPointsLoose != value)
                {
                    _nbPointsLoose = value;
                    OnPropertyChanged(() => this.NbPointsLoose);
                }
            }
        }

        /// <summary>
        /// Points de classement
        /// </summary>
        public int NbPointTotal
        {
            get
            {
                return _nbPointTotal;
            }
            set
            {
                if (_nbPointTotal != value)
                {
                    _nbPointTotal = value;
                    OnPropertyChanged(() => this.NbPointTotal);
                }
            }
        }

        /// <summary>
        /// Points des parties entre joueurs à égalité
        /// </summary>
        public int NbPointTotalPartieEquality
        {
            get
            {
                return _nbPointTotalPartieEquality;
            }
            set
            {
                if (_nbPointTotalPartieEquality != value)
                {
                    _nbPointTotalPartieEquality = value;
                    OnPropertyChanged(() => this.NbPointTotalPartieEquality);
                }
            }
        }

        /// <summary>
        /// Nom suivi du prénom
        /// </summary>
        public string NomComplet
        {
            get
            {
                // Null parts join as empty text and Trim drops the spare space: a Nom with a null
                // Prenom gives the Nom alone, and both null give an empty string.
                return (this.Nom + " " + this.Prenom).Trim();
            }
        }

        /// <summary>
        /// Joueur forfait : vrai quand Forfait est renseigné. Le cocher met Forfait à
        /// Constant.FG_FORFAIT, le décocher le vide.
        /// </summary>
        public bool BoolForfait
        {
            get
            {
                // Any non-empty Forfait counts, not only Constant.FG_FORFAIT; null and an empty
                // string both read as false.
                return !string.IsNullOrEmpty(this.Forfait);
            }
            set
            {
                // Comparing with the current derived value means that checking a player who
                // already has a Forfait code keeps that code instead of overwriting it with
                // Constant.FG_FORFAIT.
                if (this.BoolForfait != value)
                {
                    // Unchecking stores null, not an empty string; the Forfait setter then raises
                    // both Forfait and BoolForfait and marks the bean Modified if it was
                    // Unchanged.
                    this.Forfait = value ? Constant.FG_FORFAIT : null;
                }
            }
        }

        /// <summary>
        /// Parties du joueur dans la poule ; jamais null
        /// </summary>
        public List<tableaupartieBean> ListTableauPartie
        {
            get
            {
                // The same list instance is returned on every read, so callers fill it in place;
                // adding or removing games raises no PropertyChanged and leaves BeanState
                // untouched.
                return _listTableauPartie;
            }
        }
    }
}
