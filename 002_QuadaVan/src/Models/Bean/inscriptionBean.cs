/*
 * Carries one registration as shown on screen and in exports: identity, club, ranking, pool and
 * draw data, each kept in a private field behind a property. Every stored property's setter
 * compares the new value with the field and calls OnPropertyChanged only on a real change.
 * Read-only properties such as NomComplet, classement and the Str variants hold no state of their
 * own. They are computed from stored fields on every read, so the setters of those fields announce
 * them as well. StrtiragePosition is the one derived property with a setter: it parses text and
 * writes the result into tiragePosition. Because derived values are computed when read, the order
 * in which fields are filled does not matter.
 */
using QuadaVan.Commons;
using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean d'une inscription (joueur inscrit dans un tour, une poule, un tableau), telle
    /// qu'affichée et exportée
    /// </summary>
    public class inscriptionBean : GenericEntityBean
    {
        /// <summary>
        /// Each field backs the property of the same name below. Nullable ones stay null until set,
        /// while _numPlaceDansPoule and the bool flags start at 0 and false.
        /// </summary>
        private long _joueurId;
        private long _licencieId;
        private long? _pouleId;
        private divisionBean _divisionBean;
        private int? _dossard;
        private string _numLicence;
        private string _nom;
        private string _prenom;
        private DateTime? _dateNaissance;
        private string _sexe;
        private string _categorieSportive;
        private string _categorieSportiveCode;
        private string _numclub;
        private string _club;
        private string _numclubCorpo;
        private string _clubCorpo;
        private string _numDoubleclub;
        private string _clubDouble;
        private string _numDoubleclubCorpo;
        private string _clubDoubleCorpo;
        private decimal? _nbPoint;
        private string _lbclassement;
        private string _cdclassement;
        private string _fgEchelon;
        private int? _place;
        private string _pointCFCumul;
        private string _pointCFPrec;
        private string _pointCFCourant;
        private int? _positiontour;
        private int? _positionpoule;
        private int? _positiontableau;
        private string _numPoule;
        private int _numPlaceDansPoule;
        private bool _isTeteSerie;
        private bool _isBold;
        private bool _isSelected;
        private bool _tirageQualified;
        private int? _tiragePosition;
        private int? _classementtableau;
        private int? _pointstableau;
        private string _lettre;

        /// <summary>
        /// Id du joueur
        /// </summary>
        public long joueurId
        {
            get
            {
                return _joueurId;
            }
            set
            {
                // A long id compares by value, so assigning the same id again sends no notice.
                // Until an id is set it reads 0.
                if (_joueurId != value)
                {
                    _joueurId = value;
                    OnPropertyChanged(() => this.joueurId);
                }
            }
        }

        /// <summary>
        /// Id du licencié
        /// </summary>
        public long licencieId
        {
            get
            {
                return _licencieId;
            }
            set
            {
                if (_licencieId != value)
                {
                    _licencieId = value;
                    OnPropertyChanged(() => this.licencieId);
                }
            }
        }

        /// <summary>
        /// Id de la poule
        /// </summary>
        public long? pouleId
        {
            get
            {
                return _pouleId;
            }
            set
            {
                // The comparison is lifted over long?: null to null is no change, while null to 5
                // or 5 to null is a change and is announced.
                if (_pouleId != value)
                {
                    _pouleId = value;
                    OnPropertyChanged(() => this.pouleId);
                }
            }
        }

        /// <summary>
        /// Division (tableau, tour) de l'inscription
        /// </summary>
        public divisionBean divisionBean
        {
            get
            {
                return _divisionBean;
            }
            set
            {
                // The test uses != on divisionBean. Whether another instance describing the same
                // division counts as a change depends on that type's own equality operator.
                if (_divisionBean != value)
                {
                    _divisionBean = value;
                    OnPropertyChanged(() => this.divisionBean);
                }
            }
        }

        /// <summary>
        /// Numéro de dossard
        /// </summary>
        public int? Dossard
        {
            get
            {
                return _dossard;
            }
            set
            {
                if (_dossard != value)
                {
                    _dossard = value;
                    OnPropertyChanged(() => this.Dossard);
                }
            }
        }

        /// <summary>
        /// Numéro de licence
        /// </summary>
        public string NumLicence
        {
            get
            {
                return _numLicence;
            }
            set
            {
                if (_numLicence != value)
                {
                    _numLicence = value;
                    OnPropertyChanged(() => this.NumLicence);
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
                if (_nom != value)
                {
                    _nom = value;
                    OnPropertyChanged(() => this.Nom);
                    // NomComplet has no setter and is rebuilt from Nom and Prenom on every read,
                    // so this setter must announce it too. Otherwise anything listening for
                    // NomComplet would not learn that the name changed.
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
                    // Same reason as in Nom: a new first name also changes NomComplet.
                    OnPropertyChanged(() => this.NomComplet);
                }
            }
        }

        /// <summary>
        /// Date de naissance
        /// </summary>
        public DateTime? DateNaissance
        {
            get
            {
                return _dateNaissance;
            }
            set
            {
                // Nullable DateTime equality compares tick values and ignores the DateTimeKind, so
                // the same date and time assigned with another Kind counts as unchanged and is not
                // stored.
                if (_dateNaissance != value)
                {
                    _dateNaissance = value;
                    OnPropertyChanged(() => this.DateNaissance);
                }
            }
        }

        /// <summary>
        /// Sexe (PERS_FG_SEXE)
        /// </summary>
        public string Sexe
        {
            get
            {
                return _sexe;
            }
            set
            {
                if (_sexe != value)
                {
                    _sexe = value;
                    OnPropertyChanged(() => this.Sexe);
                }
            }
        }

        /// <summary>
        /// Libellé de la catégorie sportive
        /// </summary>
        public string CategorieSportive
        {
            get
            {
                return _categorieSportive;
            }
            set
            {
                if (_categorieSportive != value)
                {
                    _categorieSportive = value;
                    OnPropertyChanged(() => this.CategorieSportive);
                }
            }
        }

        /// <summary>
        /// Code de la catégorie sportive
        /// </summary>
        public string CategorieSportiveCode
        {
            get
            {
                return _categorieSportiveCode;
            }
            set
            {
                if (_categorieSportiveCode != value)
                {
                    _categorieSportiveCode = value;
                    OnPropertyChanged(() => this.CategorieSportiveCode);
                }
            }
        }

        /// <summary>
        /// Numéro du club
        /// </summary>
        public string Numclub
        {
            get
            {
                return _numclub;
            }
            set
            {
                if (_numclub != value)
                {
                    _numclub = value;
                    OnPropertyChanged(() => this.Numclub);
                }
            }
        }

        /// <summary>
        /// Libellé court du club
        /// </summary>
        public string club
        {
            get
            {
                return _club;
            }
            set
            {
                if (_club != value)
                {
                    _club = value;
                    OnPropertyChanged(() => this.club);
                }
            }
        }

        /// <summary>
        /// Numéro du club corpo
        /// </summary>
        public string NumclubCorpo
        {
            get
            {
                return _numclubCorpo;
            }
            set
            {
                if (_numclubCorpo != value)
                {
                    _numclubCorpo = value;
                    OnPropertyChanged(() => this.NumclubCorpo);
                }
            }
        }

        /// <summary>
        /// Libellé court du club corpo
        /// </summary>
        public string clubCorpo
        {
            get
            {
                return _clubCorpo;
            }
            set
            {
                if (_clubCorpo != value)
                {
                    _clubCorpo = value;
                    OnPropertyChanged(() => this.clubCorpo);
                }
            }
        }

        /// <summary>
        /// Numéro du club du partenaire de double
        /// </summary>
        public string NumDoubleclub
        {
            get
            {
                return _numDoubleclub;
            }
            set
            {
                if (_numDoubleclub != value)
                {
                    _numDoubleclub = value;
                    OnPropertyChanged(() => this.NumDoubleclub);
                }
            }
        }

        /// <summary>
        /// Libellé court du club du partenaire de double
        /// </summary>
        public string clubDouble
        {
            get
            {
                return _clubDouble;
            }
            set
            {
                if (_clubDouble != value)
                {
                    _clubDouble = value;
                    OnPropertyChanged(() => this.clubDouble);
                }
            }
        }

        /// <summary>
        /// Numéro du club corpo du partenaire de double
        /// </summary>
        public string NumDoubleclubCorpo
        {
            get
            {
                return _numDoubleclubCorpo;
            }
            set
            {
                if (_numDoubleclubCorpo != value)
                {
                    _numDoubleclubCorpo = value;
                    OnPropertyChanged(() => this.NumDoubleclubCorpo);
                }
            }
        }

        /// <summary>
        /// Libellé court du club corpo du partenaire de double
        /// </summary>
        public string clubDoubleCorpo
        {
            get
            {
                return _clubDoubleCorpo;
            }
            set
            {
                if (_clubDoubleCorpo != value)
                {
                    _clubDoubleCorpo = value;
                    OnPropertyChanged(() => this.clubDoubleCorpo);
                }
            }
        }

        /// <summary>
        /// Points du licencié
        /// </summary>
        public decimal? NbPoint
        {
            get
            {
                return _nbPoint;
            }
            set
            {
                // Decimal comparison is numeric: replacing 10.0 with 10.00 counts as unchanged.
                // The setter is skipped, so the stored value keeps the scale of the first one.
                if (_nbPoint != value)
                {
                    _nbPoint = value;
                    OnPropertyChanged(() => this.NbPoint);
                }
            }
        }

        /// <summary>
        /// Libellé du classement
        /// </summary>
        public string Lbclassement
        {
            get
            {
                return _lbclassement;
            }
            set
            {
                if (_lbclassement != value)
                {
                    _lbclassement = value;
                    OnPropertyChanged(() => this.Lbclassement);
                    // classement is computed from Cdclassement, Lbclassement, FgEchelon and Place,
                    // so each of these four setters also announces it.
                    OnPropertyChanged(() => this.classement);
                }
            }
        }

        /// <summary>
        /// Code du classement (TCLST_CD)
        /// </summary>
        public string Cdclassement
        {
            get
            {
                return _cdclassement;
            }
            set
            {
                if (_cdclassement != value)
                {
                    _cdclassement = value;
                    OnPropertyChanged(() => this.Cdclassement);
                    // A new code can switch classement between the echelon-plus-place form and the
                    // plain label, so classement is announced even when the other fields are
                    // untouched.
                    OnPropertyChanged(() => this.classement);
                }
            }
        }

        /// <summary>
        /// Echelon du classement numéroté
        /// </summary>
        public string FgEchelon
        {
            get
            {
                return _fgEchelon;
            }
            set
            {
                if (_fgEchelon != value)
                {
                    _fgEchelon = value;
                    OnPropertyChanged(() => this.FgEchelon);
                    // FgEchelon, like Place, only shows in classement under the numbered code, yet
                    // classement is announced on every change whatever the code.
                    OnPropertyChanged(() => this.classement);
                }
            }
        }

        /// <summary>
        /// Place du classement numéroté
        /// </summary>
        public int? Place
        {
            get
            {
                return _place;
            }
            set
            {
                if (_place != value)
                {
                    _place = value;
                    OnPropertyChanged(() => this.Place);
                    OnPropertyChanged(() => this.classement);
                }
            }
        }

        /// <summary>
        /// Points cumulés du critérium fédéral
        /// </summary>
        public string PointCFCumul
        {
            get
            {
                return _pointCFCumul;
            }
            set
            {
                if (_pointCFCumul != value)
                {
                    // Critérium points are kept as text and compared as strings, so "12" and
                    // "12.0" count as different values and both trigger a notice.
                    _pointCFCumul = value;
                    OnPropertyChanged(() => this.PointCFCumul);
                }
            }
        }

        /// <summary>
        /// Points du critérium fédéral au tour précédent
        /// </summary>
        public string PointCFPrec
        {
            get
            {
                return _pointCFPrec;
            }
            set
            {
                if (_pointCFPrec != value)
                {
                    _pointCFPrec = value;
                    OnPropertyChanged(() => this.PointCFPrec);
                }
            }
        }

        /// <summary>
        /// Points du critérium fédéral au tour courant
        /// </summary>
        public string PointCFCourant
        {
            get
            {
                return _pointCFCourant;
            }
            set
            {
                if (_pointCFCourant != value)
                {
                    _pointCFCourant = value;
                    OnPropertyChanged(() => this.PointCFCourant);
                }
            }
        }

        /// <summary>
        /// Rang dans le tour
        /// </summary>
        public int? Positiontour
        {
            get
            {
                return _positiontour;
            }
            set
            {
                if (_positiontour != value)
                {
                    _positiontour = value;
                    OnPropertyChanged(() => this.Positiontour);
                }
            }
        }

        /// <summary>
        /// Position dans la poule (à partir de 1)
        /// </summary>
        public int? Positionpoule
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
        /// Rang dans le tableau
        /// </summary>
        public int? Positiontableau
        {
            get
            {
                return _positiontableau;
            }
            set
            {
                if (_positiontableau != value)
                {
                    _positiontableau = value;
                    OnPropertyChanged(() => this.Positiontableau);
                }
            }
        }

        /// <summary>
        /// Code de la poule
        /// </summary>
        public string NumPoule
        {
            get
            {
                return _numPoule;
            }
            set
            {
                if (_numPoule != value)
                {
                    // NumPoule and NumPlaceDansPoule are stored separately. Setting NumPoule does
                    // not update NumPlaceDansPoule, which stays at 0 until it is set itself.
                    _numPoule = value;
                    OnPropertyChanged(() => this.NumPoule);
                }
            }
        }

        /// <summary>
        /// Numéro de la poule, tiré de son code
        /// </summary>
        public int NumPlaceDansPoule
        {
            get
            {
                return _numPlaceDansPoule;
            }
            set
            {
                if (_numPlaceDansPoule != value)
                {
                    _numPlaceDansPoule = value;
                    OnPropertyChanged(() => this.NumPlaceDansPoule);
                }
            }
        }

        /// <summary>
        /// Tête de série
        /// </summary>
        public bool IsTeteSerie
        {
            get
            {
                return _isTeteSerie;
            }
            set
            {
                if (_isTeteSerie != value)
                {
                    // IsTeteSerie and IsBold are independent stored flags. Setting IsTeteSerie
                    // leaves IsBold as it was, so code that marks a seed must also set IsBold if
                    // the row should appear bold.
                    _isTeteSerie = value;
                    OnPropertyChanged(() => this.IsTeteSerie);
                }
            }
        }

        /// <summary>
        /// Affiché en gras (absent ou tête de série)
        /// </summary>
        public bool IsBold
        {
            get
            {
                return _isBold;
            }
            set
            {
                if (_isBold != value)
                {
                    _isBold = value;
                    OnPropertyChanged(() => this.IsBold);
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
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => this.IsSelected);
                }
            }
        }

        /// <summary>
        /// Qualifié pour le tirage au sort
        /// </summary>
        public bool tirageQualified
        {
            get
            {
                return _tirageQualified;
            }
            set
            {
                if (_tirageQualified != value)
                {
                    // tirageQualified and tiragePosition are separate: clearing the qualification
                    // does not reset a position already stored.
                    _tirageQualified = value;
                    OnPropertyChanged(() => this.tirageQualified);
                }
            }
        }

        /// <summary>
        /// Position donnée par le tirage au sort
        /// </summary>
        public int? tiragePosition
        {
            get
            {
                return _tiragePosition;
            }
            set
            {
                if (_tiragePosition != value)
                {
                    _tiragePosition = value;
                    OnPropertyChanged(() => this.tiragePosition);
                    // StrtiragePosition is derived from tiragePosition, so it is announced here.
                    // Its own setter writes only through tiragePosition and depends on this notice
                    // to signal that the text changed.
                    OnPropertyChanged(() => this.StrtiragePosition);
                }
            }
        }

        /// <summary>
        /// Place au classement final du tableau
        /// </summary>
        public int? classementtableau
        {
            get
            {
                return _classementtableau;
            }
            set
            {
                if (_classementtableau != value)
                {
                    _classementtableau = value;
                    OnPropertyChanged(() => this.classementtableau);
                    // Strclassementtableau reads classementtableau, so it is announced together
                    // with it.
                    OnPropertyChanged(() => this.Strclassementtableau);
                }
            }
        }

        /// <summary>
        /// Points gagnés dans le tableau
        /// </summary>
        public int? Pointstableau
        {
            get
            {
                return _pointstableau;
            }
            set
            {
                if (_pointstableau != value)
                {
                    _pointstableau = value;
                    OnPropertyChanged(() => this.Pointstableau);
                    // Same pairing as classementtableau with Strclassementtableau:
                    // StrPointstableau reads this value on each access.
                    OnPropertyChanged(() => this.StrPointstableau);
                }
            }
        }

        /// <summary>
        /// Lettre du classement final du tableau
        /// </summary>
        public string Lettre
        {
            get
            {
                return _lettre;
            }
            set
            {
                if (_lettre != value)
                {
                    _lettre = value;
                    OnPropertyChanged(() => this.Lettre);
                }
            }
        }

        /// <summary>
        /// Nom suivi du prénom
        /// </summary>
        public string NomComplet
        {
            // Read-only; never null. A pair of doubles has no first name, so the name alone is
            // returned.
            get
            {
                // String concatenation treats null as empty. Nom "DURAND" with Prenom null gives
                // "DURAND " and Trim leaves "DURAND". With both null the result is the empty
                // string.
                return (this.Nom + " " + this.Prenom).Trim();
            }
        }

        /// <summary>
        /// Libellé du classement : un classement numéroté donne l'échelon suivi de la place (par
        /// exemple "N12"), les autres leur libellé
        /// </summary>
        public string classement
        {
            get
            {
                // Stays null whenever Cdclassement is null, even when Lbclassement, or FgEchelon
                // and Place, hold values.
                string retour = null;
                if (Cdclassement != null)
                {
                    // Equals is an ordinal, case-sensitive match against the numbered code. On
                    // that branch a null Place becomes an empty string, so FgEchelon "N" with no
                    // Place gives "N", and a null FgEchelon with Place 12 gives "12". Any other
                    // code returns Lbclassement, which may itself be null.
                    retour = Cdclassement.Equals(Constant.classement_NUMEROTE_CODE) ? this.FgEchelon + this.Place.ToString() : this.Lbclassement;
                }
                return retour;
            }
        }

        /// <summary>
        /// classementtableau en texte ; vide sans valeur
        /// </summary>
        public string Strclassementtableau
        {
            get
            {
                // Unlike StrtiragePosition, a missing value gives the empty string rather than
                // null; a value of 3 gives "3".
                return this.classementtableau.HasValue ? this.classementtableau.Value.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Pointstableau en texte ; vide sans valeur
        /// </summary>
        public string StrPointstableau
        {
            get
            {
                return this.Pointstableau.HasValue ? this.Pointstableau.Value.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// tiragePosition en texte. Un texte qui n'est pas un entier, vide ou null compris, met
        /// tiragePosition à null.
        /// </summary>
        public string StrtiragePosition
        {
            get
            {
                // Returns null, not the empty string, when there is no position. Writing back the
                // value just read therefore leaves tiragePosition null and sends nothing.
                return this.tiragePosition.HasValue ? this.tiragePosition.Value.ToString() : null;
            }
            set
            {
                int position;
                // TryParse accepts surrounding whitespace and a leading sign, so " 7 " gives 7 and
                // "-2" gives -2. Text such as "7b", "", or a number beyond int range like
                // "3000000000" fails and clears the position.
                if (int.TryParse(value, out position))
                {
                    // Assigning through tiragePosition rather than the field keeps the change
                    // check and the notices for both properties. Parsing "05" stores 5, so when
                    // the number is unchanged nothing is announced.
                    this.tiragePosition = position;
                }
                else
                {
                    // Any text that does not parse wipes a position already stored rather than
                    // keeping it.
                    this.tiragePosition = null;
                }
            }
        }
    }
}
