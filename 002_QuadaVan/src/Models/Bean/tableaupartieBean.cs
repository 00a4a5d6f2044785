/*
 * Models one match between two inscriptions as a bindable bean. It holds win, forfeit and abandon
 * flags for each side, up to seven set scores, and per-set validation through IDataErrorInfo. The
 * flag setters write each other's backing fields directly, so one change leaves a consistent
 * combination. Each then calls SetValueListNumjoueurWin to write points into ListNumjoueurWin and
 * raises notifications for every flag. Each set score is an int? with a string form whose "-0"
 * entry sets a per-set flag. CheckWinner reads those strings and values to count sets per side,
 * then assigns the win flags through their public setters.
 */
using QuadaVan.Commons;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Change notifications go through OnPropertyChanged with expression lambdas; the
    /// IDataErrorInfo contract is met by Error and the string indexer near the end of the class.
    /// </summary>
    public class tableaupartieBean : GenericEntityBean, IDataErrorInfo
    {
        public divisionBean divisionBean { get; set; }

        public int? Numpartie { get; set; }

        public int? Ordrepartie { get; set; }

        public string Lbpartie { get; set; }

        public int tableau { get; set; }
        public long? joueur1classementId { get; set; }

        public long? joueur2classementId { get; set; }

        /// <summary>
        /// SetValueListNumjoueurWin reads inscription1 and inscription2 Positionpoule as 1-based
        /// slots in ListNumjoueurWin. Both inscriptions therefore need a position whenever that
        /// array is set and HasNotAbsent is true.
        /// </summary>
        public inscriptionBean inscription1 { get; set; }

        public inscriptionBean inscription2 { get; set; }

        /// <summary>
        /// Licencié ids of the two sides, from inscription1 and inscription2; 0 without inscription.
        /// </summary>
        public long idjoueur1 => inscription1 != null ? inscription1.licencieId : 0;

        public long idjoueur2 => inscription2 != null ? inscription2.licencieId : 0;

        /// <summary>
        /// Holds Constant.MIN_DATETIME rather than null when no time is set; the Heure getter maps
        /// that value back to null.
        /// </summary>
        DateTime? _heure;
        public DateTime? Heure
        {
            get
            {
                if (_heure is null || _heure == Constant.MIN_DATETIME)
                    return null;
                return _heure;
            }
            set
            {
                // Null and any value at or before Constant.MIN_DATETIME collapse to the same
                // stored value, so reading Heure after setting such a value gives null.
                if (value is null || value <= Constant.MIN_DATETIME)
                    _heure = Constant.MIN_DATETIME;
                else
                    _heure = value;
            }
        }

        string _nbTable { get; set; }
        public string NbTable
        {
            get { return _nbTable; }
            set
            {
                if (_nbTable != value)
                {
                    _nbTable = value;
                    OnPropertyChanged(() => this.NbTable);
                }
            }
        }
        #region "Validation du score"
        //saisir les forfaits
        bool _isAbandon1 = false;
        /// <summary>
        /// An abandon by side 1 gives the match to side 2 and clears every other forfeit and
        /// abandon flag and IsNotForfait. Clearing it removes both win flags but does not set
        /// IsNotForfait back to true.
        /// </summary>
        public bool IsAbandon1
        {
            get { return _isAbandon1; }
            set
            {
                if (_isAbandon1 != value)
                {
                    _isAbandon1 = value;
                    if (_isAbandon1)
                    {
                        // Backing fields are written directly, not through the public setters, so
                        // the cascades in those setters do not run and overwrite this combination.
                        _isjoueur1Win = false;
                        _isjoueur2Win = true;
                        _isNotForfait = false;
                        _isForfait1 = false;
                        _isForfait2 = false;
                        _isAbandon2 = false;
                    }
                    else
                    {
                        _isjoueur1Win = false;
                        _isjoueur2Win = false;
                    }
                    // Called only after all fields hold their final values, so the points written
                    // match the new state; every flag is then notified because any of them may
                    // have changed.
                    SetValueListNumjoueurWin();
                    OnPropertyChanged(() => this.IsForfait1);
                    OnPropertyChanged(() => this.IsForfait2);
                    OnPropertyChanged(() => this.Isjoueur1Win);
                    OnPropertyChanged(() => this.Isjoueur2Win);
                    OnPropertyChanged(() => this.IsNotForfait);
                    OnPropertyChanged(() => this.IsAbandon1);
                    OnPropertyChanged(() => this.IsAbandon2);
                    OnPropertyChanged(() => this.IsScoreEnabled);
                }
            }
        }
        bool _isForfait1 = false;
        /// <summary>
        /// A forfeit by side 1 gives the match to side 2 and clears IsNotForfait, both abandons and
        /// any forfeit by side 2. Clearing it removes both win flags and sets IsNotForfait to true,
        /// but only when side 2 has no forfeit either.
        /// </summary>
        public bool IsForfait1
        {
            get { return _isForfait1; }
            set
            {
                // Returning early on an unchanged value skips the list write and the eight
                // notifications below.
                if (_isForfait1 == value)
                    return;

                _isForfait1 = value;

                if (_isForfait1)
                {
                    _isjoueur1Win = false;
                    _isjoueur2Win = true;
                    _isNotForfait = false;
                    _isAbandon1 = false;
                    _isAbandon2 = false;
                    // IsForfait2's getter only returns its field, so side 2's forfeit is cleared
                    // here without running its setter.
                    if (IsForfait2)
                        _isForfait2 = false;
                }
                else
                {
                    // If side 2 still has a forfeit, the existing win flags are left untouched.
                    if (!IsForfait2)
                    {
                        _isjoueur1Win = false;
                        _isjoueur2Win = false;
                        _isNotForfait = true;

                    }
                }
                SetValueListNumjoueurWin();
                OnPropertyChanged(() => this.IsForfait1);
                OnPropertyChanged(() => this.IsForfait2);
                OnPropertyChanged(() => this.Isjoueur1Win);
                OnPropertyChanged(() => this.Isjoueur2Win);
                OnPropertyChanged(() => this.IsNotForfait);
                OnPropertyChanged(() => this.IsAbandon1);
                OnPropertyChanged(() => this.IsAbandon2);
                OnPropertyChanged(() => this.IsScoreEnabled);
            }
        }
        bool _isjoueur1Win = false;
        /// <summary>
        /// When IsNotForfait reads false, setting a winner by hand clears all forfeit and abandon
        /// flags. IsNotForfait reads false, for example, on any match with BlPartieNJ set. The
        /// winner flags and ListNumjoueurWin are then rebuilt from the result alone.
        /// </summary>
        public bool Isjoueur1Win
        {
            get { return _isjoueur1Win; }
            set
            {
                if (_isjoueur1Win != value)
                {
                    _isjoueur1Win = value;
                    if (!IsNotForfait)
                    {
                        _isForfait1 = false;
                        _isForfait2 = false;
                        _isAbandon1 = false;
                        _isAbandon2 = false;
                    }
                    // Only a true value clears the other side's win flag; setting false leaves
                    // Isjoueur2Win as it was, so both can end false.
                    if (_isjoueur1Win)
                        _isjoueur2Win = false;
                    SetValueListNumjoueurWin();
                    OnPropertyChanged(() => this.IsForfait1);
                    OnPropertyChanged(() => this.IsForfait2);
                    OnPropertyChanged(() => this.IsAbandon1);
                    OnPropertyChanged(() => this.IsAbandon2);
                    OnPropertyChanged(() => this.Isjoueur1Win);
                    OnPropertyChanged(() => this.Isjoueur2Win);
                    OnPropertyChanged(() => this.IsNotForfait);
                    OnPropertyChanged(() => this.IsScoreEnabled);
                }
            }
        }
        bool _isAbandon2 = false;
        /// <summary>
        /// Mirror of IsAbandon1: side 1 wins and every other forfeit and abandon flag and
        /// IsNotForfait are cleared; clearing it removes both win flags.
        /// </summary>
        public bool IsAbandon2
        {
            get { return _isAbandon2; }
            set
            {
                if (_isAbandon2 != value)
                {
                    _isAbandon2 = value;
                    if (_isAbandon2)
                    {
                        _isjoueur1Win = true;
                        _isjoueur2Win = false;
                        _isNotForfait = false;
                        _isForfait1 = false;
                        _isForfait2 = false;
                        _isAbandon1 = false;
                    }
                    else
                    {
                        _isjoueur1Win = false;
                        _isjoueur2Win = false;
                    }
                    SetValueListNumjoueurWin();
                    OnPropertyChanged(() => this.IsForfait1);
                    OnPropertyChanged(() => this.IsForfait2);
                    OnPropertyChanged(() => this.Isjoueur1Win);
                    OnPropertyChanged(() => this.Isjoueur2Win);
                    OnPropertyChanged(() => this.IsNotForfait);
                    OnPropertyChanged(() => this.IsAbandon1);
                    OnPropertyChanged(() => this.IsAbandon2);
                    OnPropertyChanged(() => this.IsScoreEnabled);
                }
            }
        }
        bool _isForfait2 = false;
        /// <summary>
        /// A forfeit by side 2 normally gives the match to side 1. If side 1 was also marked
        /// forfeit, neither side is marked winner and only side 2's forfeit remains.
        /// </summary>
        public bool IsForfait2
        {
            get { return _isForfait2; }
            set
            {
                if (_isForfait2 == value)
                    return;

                _isForfait2 = value;

                if (_isForfait2)
                {
                    _isjoueur1Win = true;
                    _isjoueur2Win = false;
                    _isNotForfait = false;
                    _isAbandon1 = false;
                    _isAbandon2 = false;
                    // Example: with IsForfait1 true, setting IsForfait2 true ends with IsForfait2
                    // true, IsForfait1 false and both win flags false.
                    if (IsForfait1)
                    {
                        _isjoueur1Win = false;
                        _isjoueur2Win = false;
                        _isForfait1 = false;
                    }
                }
                else
                {
                    // Win flags are reset and IsNotForfait restored only when side 1 has no
                    // forfeit either.
                    if (!IsForfait1)
                    {
                        _isjoueur1Win = false;
                        _isjoueur2Win = false;
                        _isNotForfait = true;
                    }
                }
                SetValueListNumjoueurWin();
                OnPropertyChanged(() => this.IsForfait1);
                OnPropertyChanged(() => this.IsForfait2);
                OnPropertyChanged(() => this.Isjoueur1Win);
                OnPropertyChanged(() => this.Isjoueur2Win);
                OnPropertyChanged(() => this.IsNotForfait);
                OnPropertyChanged(() => this.IsAbandon1);
                OnPropertyChanged(() => this.IsAbandon2);
                OnPropertyChanged(() => this.IsScoreEnabled);
            }
        }
        bool _isjoueur2Win = false;
        /// <summary>
        /// Mirror of Isjoueur1Win for side 2, with the same clearing of forfeits and abandons when
        /// IsNotForfait reads false.
        /// </summary>
        public bool Isjoueur2Win
        {
            get { return _isjoueur2Win; }
            set
            {
                if (_isjoueur2Win != value)
                {
                    _isjoueur2Win = value;
                    if (!IsNotForfait)
                    {
                        _isForfait1 = false;
                        _isForfait2 = false;
                        _isAbandon1 = false;
                        _isAbandon2 = false;
                    }
                    if (_isjoueur2Win)
                        _isjoueur1Win = false;
                    SetValueListNumjoueurWin();
                    OnPropertyChanged(() => this.IsForfait1);
                    OnPropertyChanged(() => this.IsForfait2);
                    OnPropertyChanged(() => this.IsAbandon1);
                    OnPropertyChanged(() => this.IsAbandon2);
                    OnPropertyChanged(() => this.Isjoueur1Win);
                    OnPropertyChanged(() => this.Isjoueur2Win);
                    OnPropertyChanged(() => this.IsNotForfait);
                    OnPropertyChanged(() => this.IsScoreEnabled);
                }
            }
        }
        bool _isNotForfait = false;
        /// <summary>
        /// Reads false whenever BlPartieNJ is true, whatever the stored field holds; the setter
        /// only stores and notifies and changes no other flag.
        /// </summary>
        public bool IsNotForfait
        {
            get { return BlPartieNJ ? false : _isNotForfait; }
            set
            {
                if (_isNotForfait != value)
                {
                    _isNotForfait = value;
                    OnPropertyChanged(() => this.IsNotForfait);
                }
            }
        }
        bool _blPartieNJ = false;
        /// <summary>
        /// After storing the value, the setter copies it into BlPartieJ, whose getter inverts its
        /// field.
        /// </summary>
        public bool BlPartieNJ
        {
            get { return _blPartieNJ; }
            set
            {
                if (_blPartieNJ != value)
                {
                    _blPartieNJ = value;
                    OnPropertyChanged(() => this.BlPartieNJ);
                    // Example: setting BlPartieNJ to true stores true in _blPartieJ, so BlPartieJ
                    // then reads false.
                    BlPartieJ = BlPartieNJ;
                }
            }
        }
        /// <summary>
        /// Defaults to false, so BlPartieJ reads true until a value is stored.
        /// </summary>
        bool _blPartieJ;
        /// <summary>
        /// The setter compares and stores the raw value while the getter returns its negation, so
        /// assigning x makes this property read the opposite of x.
        /// </summary>
        public bool BlPartieJ
        {
            get { return !_blPartieJ; }
            set
            {
                if (_blPartieJ != value)
                {
                    _blPartieJ = value;
                    OnPropertyChanged(() => this.BlPartieJ);
                }
            }
        }
        /// <summary>
        /// True only when neither side has a forfeit or an abandon; every forfeit, abandon and win
        /// setter notifies it, because each can change this result.
        /// </summary>
        public bool IsScoreEnabled
        {
            get
            {
                return (!IsAbandon1 && !IsAbandon2 && !IsForfait1 && !IsForfait2);
            }
        }

        int? _manche1 { get; set; }
        /// <summary>
        /// Null means the set is not entered. In CheckWinner the sign decides the set: zero or more
        /// counts for side 1, a negative value for side 2.
        /// </summary>
        public int? manche1
        {
            get
            {
                return _manche1;
            }
            set
            {
                if (_manche1 != value)
                {
                    // Each real change is written to the Trace listeners with the new value.
                    Trace.WriteLine($"manche1: setting _manche1 to {value}");
                    _manche1 = value;
                    OnPropertyChanged(() => this.manche1);
                    OnPropertyChanged(() => this.Strmanche1);
                }
            }
        }
        /// <summary>
        /// Text form used for entry. It reads "-0" while IsManche1Negatif is set, because an int
        /// cannot hold a negative zero. Otherwise it reads the number, or an empty string when
        /// manche1 is null.
        /// </summary>
        public string Strmanche1
        {
            get
            {
                string chaine = "-0";
                if (!IsManche1Negatif)
                    chaine = manche1.ToString();
                return chaine;
            }
            set
            {
                int i = 0;
                // "-0" sets the flag, and since TryParse reads it as 0, stores 0; any other input
                // clears the flag. A lone "-" leaves manche1 unchanged so a sign can be typed
                // before digits; empty or non-numeric text sets null. Example: "-" then "-7" keeps
                // the old value, then stores -7 with the flag off.
                if (value == "-0")
                    IsManche1Negatif = true;
                else
                    IsManche1Negatif = false;
                if (Int32.TryParse(value, out i))
                    manche1 = i;
                else
                  if (value != "-")
                    manche1 = null;

            }
        }
        bool _isManche1Negatif = false;
        /// <summary>
        /// Separates a "-0" entry, which CheckWinner counts for side 2, from a plain 0, which
        /// counts for side 1.
        /// </summary>
        public bool IsManche1Negatif
        {
            get
            {
                return _isManche1Negatif;
            }
            set
            {
                if (_isManche1Negatif != value)
                {
                    _isManche1Negatif = value;
                    OnPropertyChanged(() => this.IsManche1Negatif);
                }
            }
        }
        int? _manche2 { get; set; }
        public int? manche2
        {
            get
            {
                return _manche2;
            }
            set
            {
                if (_manche2 != value)
                {
                    _manche2 = value;
                    // Strmanche1 is notified too because the indexer's message for set 1 depends
                    // on whether set 2 has a value. Each later set likewise notifies every earlier
                    // string form.
                    OnPropertyChanged(() => this.manche2);
                    OnPropertyChanged(() => this.Strmanche2);
                    OnPropertyChanged(() => this.Strmanche1);
                }
            }
        }
        /// <summary>
        /// Same parsing and "-0" handling as Strmanche1, applied to manche2 and IsManche2Negatif.
        /// </summary>
        public string Strmanche2
        {
            get
            {
                return IsManche2Negatif ? "-0" : manche2.ToString();
            }
            set
            {
                int i = 0;
                if (value == "-0")
                    IsManche2Negatif = true;
                else
                    IsManche2Negatif = false;
                if (Int32.TryParse(value, out i))
                    manche2 = i;
                else
                    if (value != "-")
                    manche2 = null;
            }
        }
        bool _isManche2Negatif = false;
        public bool IsManche2Negatif
        {
            get
            {
                return _isManche2Negatif;
            }
            set
            {
                if (_isManche2Negatif != value)
                {
                    _isManche2Negatif = value;
                    OnPropertyChanged(() => this.IsManche2Negatif);
                }
            }
        }
        int? _manche3 { get; set; }
        public int? manche3
        {
            get
            {
                return _manche3;
            }
            set
            {
                if (_manche3 != value)
                {
                    // Setting set 3 can create or clear the missing-score messages for sets 1 and
                    // 2, hence the notifications for their string forms.
                    _manche3 = value;
                    OnPropertyChanged(() => this.manche3);
                    OnPropertyChanged(() => this.Strmanche3);
                    OnPropertyChanged(() => this.Strmanche2);
                    OnPropertyChanged(() => this.Strmanche1);

                }
            }
        }
        public string Strmanche3
        {
            get
            {
                // Reads "-0" while the set 3 flag is on, otherwise the number or an empty string
                // for null.
                return IsManche3Negatif ? "-0" : manche3.ToString();
            }
            set
            {
                int i = 0;
                if (value == "-0")
                    IsManche3Negatif = true;
                else
                    IsManche3Negatif = false;
                if (Int32.TryParse(value, out i))
                    manche3 = i;
                else
                    if (value != "-")
                    manche3 = null;

            }
        }
        bool _isManche3Negatif = false;
        public bool IsManche3Negatif
        {
            get
            {
                return _isManche3Negatif;
            }
            set
            {
                if (_isManche3Negatif != value)
                {
                    _isManche3Negatif = value;
                    OnPropertyChanged(() => this.IsManche3Negatif);
                }
            }
        }
        int? _manche4 { get; set; }
        public int? manche4
        {
            get
            {
                return _manche4;
            }
            set
            {
                if (_manche4 != value)
                {
                    // Set 4 notifies its own string form and those of sets 1 to 3, whose
                    // validation depends on it.
                    _manche4 = value;
                    OnPropertyChanged(() => this.manche4);
                    OnPropertyChanged(() => this.Strmanche4);
                    OnPropertyChanged(() => this.Strmanche3);
                    OnPropertyChanged(() => this.Strmanche2);
                    OnPropertyChanged(() => this.Strmanche1);
                }
            }
        }
        public string Strmanche4
        {
            get
            {
                return IsManche4Negatif ? "-0" : manche4.ToString();
            }
            set
            {
                int i = 0;
                if (value == "-0")
                    IsManche4Negatif = true;
                else
                    IsManche4Negatif = false;
                if (Int32.TryParse(value, out i))
                    manche4 = i;
                else
                    if (value != "-")
                    manche4 = null;

            }
        }
        bool _isManche4Negatif = false;
        public bool IsManche4Negatif
        {
            get
            {
                return _isManche4Negatif;
            }
            set
            {
                if (_isManche4Negatif != value)
                {
                    _isManche4Negatif = value;
                    OnPropertyChanged(() => this.IsManche4Negatif);
                }
            }
        }
        int? _manche5 { get; set; }
        public int? manche5
        {
            get
            {
                return _manche5;
            }
            set
            {
                if (_manche5 != value)
                {
                    _manche5 = value;
                    OnPropertyChanged(() => this.manche5);
                    OnPropertyChanged(() => this.Strmanche5);
                    OnPropertyChanged(() => this.Strmanche4);
                    OnPropertyChanged(() => this.Strmanche3);
                    OnPropertyChanged(() => this.Strmanche2);
                    OnPropertyChanged(() => this.Strmanche1);
                }
            }
        }
        /// <summary>
        /// Strmanche5 to Strmanche7 parse like Strmanche1; a "-0" in any of them adds a set for
        /// side 2 in CheckWinner.
        /// </summary>
        public string Strmanche5
        {
            get
            {
                return IsManche5Negatif ? "-0" : manche5.ToString();
            }
            set
            {
                int i = 0;
                if (value == "-0")
                    IsManche5Negatif = true;
                else
                    IsManche5Negatif = false;
                if (Int32.TryParse(value, out i))
                    manche5 = i;
                else
                    if (value != "-")
                    manche5 = null;

            }
        }
        bool _isManche5Negatif = false;
        public bool IsManche5Negatif
        {
            get
            {
                return _isManche5Negatif;
            }
            set
            {
                if (_isManche5Negatif != value)
                {
                    _isManche5Negatif = value;
                    OnPropertyChanged(() => this.IsManche5Negatif);
                }
            }
        }
        int? _manche6 { get; set; }
        public int? manche6
        {
            get
            {
                return _manche6;
            }
            set
            {
                if (_manche6 != value)
                {
                    _manche6 = value;
                    OnPropertyChanged(() => this.manche6);
                    OnPropertyChanged(() => this.Strmanche6);
                    OnPropertyChanged(() => this.Strmanche5);
                    OnPropertyChanged(() => this.Strmanche4);
                    OnPropertyChanged(() => this.Strmanche3);
                    OnPropertyChanged(() => this.Strmanche2);
                    OnPropertyChanged(() => this.Strmanche1);

                }
            }
        }
        public string Strmanche6
        {
            get
            {
                return IsManche6Negatif ? "-0" : manche6.ToString();
            }
            set
            {
                int i = 0;
                if (value == "-0")
                    IsManche6Negatif = true;
                else
                    IsManche6Negatif = false;
                if (Int32.TryParse(value, out i))
                    manche6 = i;
                else
                    if (value != "-")
                    manche6 = null;

            }
        }
        bool _isManche6Negatif = false;
        public bool IsManche6Negatif
        {
            get
            {
                return _isManche6Negatif;
            }
            set
            {
                if (_isManche6Negatif != value)
                {
                    _isManche6Negatif = value;
                    OnPropertyChanged(() => this.IsManche6Negatif);
                }
            }
        }
        /// <summary>
        /// Set 7 notifies all seven string forms. The indexer has no rule for Strmanche7 itself, so
        /// it is never reported as missing.
        /// </summary>
        int? _manche7 { get; set; }
        public int? manche7
        {
            get
            {
                return _manche7;
            }
            set
            {
                if (_manche7 != value)
                {
                    _manche7 = value;
                    OnPropertyChanged(() => this.manche7);
                    OnPropertyChanged(() => this.Strmanche7);
                    OnPropertyChanged(() => this.Strmanche6);
                    OnPropertyChanged(() => this.Strmanche5);
                    OnPropertyChanged(() => this.Strmanche4);
                    OnPropertyChanged(() => this.Strmanche3);
                    OnPropertyChanged(() => this.Strmanche2);
                    OnPropertyChanged(() => this.Strmanche1);

                }
            }
        }
        /// <summary>
        /// Although set 7 has no validation message, CheckWinner still counts it like the other
        /// sets.
        /// </summary>
        public string Strmanche7
        {
            get
            {
                return IsManche7Negatif ? "-0" : manche7.ToString();
            }
            set
            {
                int i = 0;
                if (value == "-0")
                    IsManche7Negatif = true;
                else
                    IsManche7Negatif = false;
                if (Int32.TryParse(value, out i))
                    manche7 = i;
                else
                    if (value != "-")
                    manche7 = null;

            }
        }
        bool _isManche7Negatif = false;
        public bool IsManche7Negatif
        {
            get
            {
                return _isManche7Negatif;
            }
            set
            {
                if (_isManche7Negatif != value)
                {
                    _isManche7Negatif = value;
                    OnPropertyChanged(() => this.IsManche7Negatif);
                }
            }
        }

        #endregion

        string _numeroTable;
        public string NumeroTable
        {
            get { return _numeroTable; }
            set
            {
                if (_numeroTable != value)
                {
                    _numeroTable = value;
                    OnPropertyChanged(() => this.NumeroTable);
                }
            }
        }
        bool _hasNotAbsent;
        /// <summary>
        /// Gate for SetValueListNumjoueurWin: while false, flag changes write nothing into
        /// ListNumjoueurWin.
        /// </summary>
        public bool HasNotAbsent
        {
            get { return _hasNotAbsent; }
            set
            {
                if (_hasNotAbsent != value)
                {
                    _hasNotAbsent = value;
                    OnPropertyChanged(() => this.HasNotAbsent);
                }
            }
        }
        int _nbManches;
        public int NbManches
        {
            get { return _nbManches; }
            set
            {
                if (_nbManches != value)
                {
                    _nbManches = value;
                    OnPropertyChanged(() => this.NbManches);
                }
            }
        }
        bool _is5Manche = false;
        public bool Is5Manche
        {
            get { return _is5Manche; }
            set
            {
                if (_is5Manche != value)
                {
                    _is5Manche = value;
                    OnPropertyChanged(() => this.Is5Manche);
                }
            }
        }

        /// <summary>
        /// Indexed by each inscription's Positionpoule minus 1. SetValueListNumjoueurWin writes
        /// into the array in place, so any other holder of the same reference sees the values.
        /// Assigning the property itself raises no notification.
        /// </summary>
        public string[] ListNumjoueurWin { get; set; }

        /// <summary>
        /// Joins the indexer messages for sets 1 to 6. string.Join treats null entries as empty, so
        /// the result is an empty string when every set is consistent. Messages 2 to 6 start with a
        /// line break, so each appears on its own line.
        /// </summary>
        public string Error
        {
            get
            {
                return string.Join
                            (
                                "",
                                new string[] {
                                    this["Strmanche1"],
                                    this["Strmanche2"],
                                    this["Strmanche3"],
                                    this["Strmanche4"],
                                    this["Strmanche5"],
                                    this["Strmanche6"]
                                }
                            );
            }
        }

        /// <summary>
        /// A set is reported missing only when it is null while a later set has a value, so scores
        /// must be entered from set 1 without gaps; trailing empty sets pass. Example: manche1 =
        /// 11, manche2 null, manche3 = -9 gives a message only for Strmanche2. Unknown names and
        /// Strmanche7 return null.
        /// </summary>
        public string this[string property]
        {
            get
            {
                string message = null;
                switch (property)
                {
                    case "Strmanche1":
                        if (manche1 == null && (manche2 != null || manche3 != null || manche4 != null || manche5 != null || manche6 != null || manche7 != null))
                            message = " Veuillez saisir le score de la manche 1";
                        break;
                    case "Strmanche2":
                        if (manche2 == null && (manche3 != null || manche4 != null || manche5 != null || manche6 != null || manche7 != null))
                            message = " \n Veuillez saisir le score de la manche 2";
                        break;
                    case "Strmanche3":
                        if (manche3 == null && (manche4 != null || manche5 != null || manche6 != null || manche7 != null))
                            message = "\n Veuillez saisir le score de la manche 3";
                        break;
                    case "Strmanche4":
                        if (manche4 == null && (manche5 != null || manche6 != null || manche7 != null))
                            message = "\n Veuillez saisir le score de la manche 4";
                        break;
                    case "Strmanche5":
                        if (manche5 == null && (manche6 != null || manche7 != null))
                            message = "\n Veuillez saisir le score de la manche 5";
                        break;
                    case "Strmanche6":
                        if (manche6 == null && manche7 != null)
                            message = "\n Veuillez saisir le score de la manche 6";
                        break;
                }
                return message;
            }
        }

        /// <summary>
        /// Writes both sides' points into their Positionpoule slots: "2" for the winner, "1" for a
        /// loser who played, "0" for a loser who forfeited or abandoned. With no winner set, both
        /// slots get an empty string. Example: inscription1 at position 3 beats inscription2 at
        /// position 1 normally, so index 2 gets "2" and index 0 gets "1".
        /// </summary>
        public void SetValueListNumjoueurWin()
        {
            // Past this check, both inscriptions and their Positionpoule must be set, since .Value
            // on a null Positionpoule throws. Each position must also lie between 1 and the array
            // length.
            if (ListNumjoueurWin == null || !HasNotAbsent)
                return;
            if (Isjoueur1Win)
            {
                ListNumjoueurWin[inscription1.Positionpoule.Value - 1] = "2";
                if (!IsForfait2 && !IsAbandon2)
                    ListNumjoueurWin[inscription2.Positionpoule.Value - 1] = "1";
                else
                    ListNumjoueurWin[inscription2.Positionpoule.Value - 1] = "0";
            }
            else
                if (Isjoueur2Win)
            {
                ListNumjoueurWin[inscription2.Positionpoule.Value - 1] = "2";
                if (!IsForfait1 && !IsAbandon1)
                    ListNumjoueurWin[inscription1.Positionpoule.Value - 1] = "1";
                else

                    ListNumjoueurWin[inscription1.Positionpoule.Value - 1] = "0";
            }
            else
            {
                ListNumjoueurWin[inscription1.Positionpoule.Value - 1] = "";
                ListNumjoueurWin[inscription2.Positionpoule.Value - 1] = "";
            }
            // The array reference does not change when its contents do, so the notification is
            // raised explicitly for bindings to refresh.
            OnPropertyChanged(() => this.ListNumjoueurWin);
        }
        /// <summary>
        /// Decides the winner from forfeits first, otherwise from the set scores. The result goes
        /// through the public Isjoueur1Win and Isjoueur2Win setters, so on a real change their
        /// cascades also run. Those cascades clear forfeits and abandons when IsNotForfait is false
        /// and update ListNumjoueurWin.
        /// </summary>
        public void CheckWinner()
        {
            int joueur1 = 0;
            int joueur2 = 0;
            // Only forfeits short-circuit the count; abandons fall through to the set scores.
            if (IsForfait1)
            {
                Isjoueur1Win = false;
                Isjoueur2Win = true;
            }
            else
                if (IsForfait2)
            {
                Isjoueur1Win = true;
                Isjoueur2Win = false;
            }
            else
            {
                // A "-0" entry counts as a set for side 2 without looking at the value. Other sets
                // go to CheckjoueurmancheWinLoose, which skips null.
                if (Strmanche1.Equals("-0"))
                    joueur2 += 1;
                else
                    CheckjoueurmancheWinLoose(manche1, ref joueur1, ref joueur2);
                if (Strmanche2.Equals("-0"))
                    joueur2 += 1;
                else
                    CheckjoueurmancheWinLoose(manche2, ref joueur1, ref joueur2);
                if (Strmanche3.Equals("-0"))
                    joueur2 += 1;
                else
                    CheckjoueurmancheWinLoose(manche3, ref joueur1, ref joueur2);
                if (Strmanche4.Equals("-0"))
                    joueur2 += 1;
                else
                    CheckjoueurmancheWinLoose(manche4, ref joueur1, ref joueur2);
                if (Strmanche5.Equals("-0"))
                    joueur2 += 1;
                else
                    CheckjoueurmancheWinLoose(manche5, ref joueur1, ref joueur2);
                if (Strmanche6.Equals("-0"))
                    joueur2 += 1;
                else
                    CheckjoueurmancheWinLoose(manche6, ref joueur1, ref joueur2);
                if (Strmanche7.Equals("-0"))
                    joueur2 += 1;
                else
                    CheckjoueurmancheWinLoose(manche7, ref joueur1, ref joueur2);

                // Example: sets 11, -8, 5 and "-0" give 2 to 2, so both win flags are cleared; 11,
                // -8, 5, 7 give 3 to 1 for side 1.
                if (joueur1 > joueur2)
                {
                    Isjoueur1Win = true;
                    Isjoueur2Win = false;
                }
                else
                    if (joueur1 < joueur2)
                {
                    Isjoueur1Win = false;
                    Isjoueur2Win = true;
                }
                else
                    if (joueur1 == joueur2 && joueur2 != 0)
                {
                    Isjoueur1Win = false;
                    Isjoueur2Win = false;
                }
            }
        }
        /// <summary>
        /// Zero counts for side 1 like any non-negative score; only a negative value gives the set
        /// to side 2, and null adds nothing.
        /// </summary>
        void CheckjoueurmancheWinLoose(int? manche, ref int joueur1, ref int joueur2)
        {
            if (manche != null)
            {
                if (manche >= 0)
                    joueur1 += 1;
                else
                    joueur2 += 1;
            }
        }
    }
}
