/*
 * Holds one row of a pot: its order, label, usage count, amount and the cells that make it up,
 * each setter notifying through OnPropertyChanged only on a real change. The amount has two faces:
 * Mont is the stored integer, and StrMont is a text view that parses input, accepts it only
 * between 0 and Montpot inclusive, and always reads back as Mont.ToString(). Cells is created
 * lazily so readers never get null.
 */
using System;
using System.Collections.Generic;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean d'une ligne de pot
    /// </summary>
    public class potLigneBean : GenericEntityBean
    {
        private long _potID;
        private int _nmOrdre;
        private string _ligneLb;
        private int _util;
        private int _mont;
        /// <summary>
        /// Last text written to StrMont, used only to tell whether new text counts as a change; the
        /// getter never returns it.
        /// </summary>
        private string _strMont;
        private int _montpot;
        private List<potCelluleBean> _cells;
        /// <summary>
        /// Id du pot parent
        /// </summary>
        public long potId 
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
                    OnPropertyChanged(() => this.potId);
                }
            }
        }
        /// <summary>
        /// Numéro d'ordre de la ligne dans le pot
        /// </summary>
        public int NmOrdre 
        { 
            get 
            { 
                return _nmOrdre; 
            } 
            set 
            {
                if (_nmOrdre != value)
                {
                    _nmOrdre = value;
                    OnPropertyChanged(() => this.NmOrdre);
                }
            }
        }
        /// <summary>
        /// Libelle de la ligne
        /// </summary>
        public string LigneLb 
        { 
            get 
            { 
                return _ligneLb; 
            } 
            set 
            {
                if (_ligneLb != value)
                {
                    _ligneLb = value;
                    OnPropertyChanged(() => this.LigneLb);
                }
            }
        }
        /// <summary>
        /// Utilisateur de la ligne c'est à dire le nombre de joueur ayant utilisés cette ligne dans le pot
        /// </summary>
        public int Util 
        { 
            get 
            { 
                return _util; 
            } 
            set 
            {
                if (_util != value)
                {
                    _util = value;
                    OnPropertyChanged(() => this.Util);
                }
            }
        }
        /// <summary>
        /// Montant de la ligne
        /// </summary>
        public int Mont 
        { 
            get 
            { 
                return _mont; 
            } 
            set 
            {
                if (_mont != value)
                {
                    _mont = value;
                    OnPropertyChanged(() => this.Mont);
                    // StrMont is computed from Mont, so it is announced too, keeping a bound text
                    // display in step when Mont is set directly.
                    OnPropertyChanged(() => this.StrMont);
                }
            }
        }

        /// <summary>
        /// Montant de la ligne en string
        /// </summary>
        public string StrMont 
        {
            get
            {
                return Mont.ToString();
            }
            set
            {
                if (_strMont != value)
                {
                    int newMont = 0;
                    // TryParse with default options accepts surrounding spaces and a leading sign,
                    // so " 5" gives 5 and "-3" gives -3 before the range check below.
                    var canWritePots = Int32.TryParse(value, out newMont);
                    if (canWritePots)
                    {
                        // Bounds are inclusive: with Montpot at 10, "10" sets Mont to 10 while
                        // "11" or "-1" is refused; with Montpot at 0 only "0" is accepted.
                        if (newMont <= Montpot && newMont >= 0)
                        {
                            Mont = newMont;
                            _strMont = value;
                        }
                        else
                        {
                            // On refusal Mont is untouched and the remembered text is reset to it,
                            // so typing the same bad value again still counts as a change.
                            _strMont = Mont.ToString();
                        }
                    }
                    else
                    {
                        _strMont = Mont.ToString();
                    }
                    // Raised in every branch, so a view bound to StrMont re-reads the getter:
                    // refused text is replaced by Mont, and accepted text such as "07" shows as
                    // "7".
                    OnPropertyChanged(() => this.StrMont);
                }
            }
        }
        /// <summary>
        /// Montant de la ligne pour un joueur qui joue dans le pot
        /// </summary>
        public int Montpot 
        { 
            get 
            { 
                return _montpot; 
            } 
            set 
            {
                if (_montpot != value)
                {
                    // Lowering Montpot does not re-check or clamp the current Mont; the limit
                    // applies only when StrMont is next written.
                    _montpot = value;
                    OnPropertyChanged(() => this.Montpot);
                }
            }
        }
        /// <summary>
        /// Les cellules de la ligne
        /// </summary>
        public List<potCelluleBean> Cells 
        { 
            get
            {
                // Even after Cells is set to null, the next read supplies a fresh empty list,
                // without a change notification.
                if (_cells == null)
                {
                    _cells = new List<potCelluleBean>();
                }
                return _cells;
            } 
            set 
            {
                if (_cells != value)
                {
                    if (_cells == null)
                    {
                        _cells = new List<potCelluleBean>();
                    }
                    _cells = value;
                    // Only replacing the whole list notifies; adding or removing cells in the
                    // List<potCelluleBean> raises no event.
                    OnPropertyChanged(() => this.Cells);
                }
            }
        }
    }
}
