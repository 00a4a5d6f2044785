/*
 * Extends tableaupartieBean with what a part needs on a pot match sheet: the pot cell it belongs
 * to, several labels, a time slot, a table number and a background colour. Each setter stores a
 * new value and calls OnPropertyChanged only when it differs from the current one. Creneau and
 * Table are each paired with a text property, StrCreneau and StrTable, that parses input, refuses
 * anything that is not a non-negative integer, and always reads back as the integer's string, so
 * bound text fields snap back to the last accepted number.
 */
using QuadaVan.Models.Bean;
using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Bean property d'une partie sur une feuille de match pottableauBean
    /// </summary>
    public class pottableaupartieBean : tableaupartieBean
    {
        /// <summary>
        /// Link to the pot cell this part fills; this setter does not update the cell's own
        /// potTabpartieBean link, so both must be assigned for navigation to work in either
        /// direction.
        /// </summary>
        private potCelluleBean _potCelluleBean;
        private string _lbpartietableau;
        private string _lbpartieComplet;
        private string _lbTypepartie;
        private int _creneau;
        /// <summary>
        /// Last text given to StrCreneau, kept only to detect a change; readers always get
        /// Creneau.ToString().
        /// </summary>
        private string _strCreneau;
        private int _table;
        private string _strTable;
        /// <summary>
        /// This part's own background colour, independent of the cell's CodeCellCouleur; nothing
        /// here copies one into the other.
        /// </summary>
        private string _codeCouleur;
        /// <summary>
        /// Objet potCelluleBean associé à la ligne et a la colonne du tableaupartieBean
        /// </summary>
        public potCelluleBean potCelluleBean 
        {
            get
            {
                return _potCelluleBean;
            }
            set
            {
                if (_potCelluleBean != value)
                { 
                    _potCelluleBean = value;
                    OnPropertyChanged(() => this.potCelluleBean);
                }
            }
        }
        /// <summary>
        /// Libelle de la partie du tableau
        /// </summary>
        public string Lbpartietableau
        {
            get
            {
                return _lbpartietableau;
            }
            set
            {
                if (_lbpartietableau != value)
                {
                    _lbpartietableau = value;
                    OnPropertyChanged(() => this.Lbpartietableau);
                }
            }
        }
        /// <summary>
        /// Libelle definissant au mieux la partie 
        /// </summary>
        public string LbpartieComplet 
        {
            get
            {
                return _lbpartieComplet;
            }
            set
            {
                if (_lbpartieComplet != value)
                {
                    _lbpartieComplet = value;
                    OnPropertyChanged(() => this.LbpartieComplet);
                }
            }
        }
        /// <summary>
        /// Libelle de la partie 
        /// </summary>
        public string LbTypepartie
        {
            get
            {
                return _lbTypepartie;
            }
            set
            {
                if (_lbTypepartie != value)
                {
                    _lbTypepartie = value;
                    OnPropertyChanged(() => this.LbTypepartie);
                }
            }
        }
        /// <summary>
        /// Creneau horaire de la partie
        /// </summary>
        public int Creneau 
        {
            get
            {
                return _creneau;
            }
            set
            {
                if (_creneau != value)
                {
                    _creneau = value;
                    OnPropertyChanged(() => this.Creneau);
                    // StrCreneau is derived from Creneau, so its change is announced too whenever
                    // the slot number is set directly.
                    OnPropertyChanged(() => this.StrCreneau);
                }
            }
        }
        /// <summary>
        /// Creneau horaire de la partie en string
        /// </summary>
        public string StrCreneau 
        {
            get
            {
                return Creneau.ToString();
            }
            set
            {
                if (_strCreneau != value)
                {
                    int newCreneau = 0;
                    var canWriteCreneau = Int32.TryParse(value, out newCreneau);
                    if (canWriteCreneau)
                    {
                        // Only a lower bound applies: "0" and "12" are accepted, while "-2" is
                        // refused and Creneau keeps its value; there is no upper limit, unlike
                        // StrMont on potLigneBean.
                        if (newCreneau >= 0)
                        {
                            Creneau = newCreneau;
                            _strCreneau = value;
                        }
                        else
                        {
                            _strCreneau = Creneau.ToString();
                        }
                    }
                    else
                    {
                        // Text that is not a number, such as "abc", or a number beyond the int
                        // range fails TryParse and also leaves Creneau unchanged.
                        _strCreneau = Creneau.ToString();
                    }
                    // Raised in all branches so the view reloads the getter: refused text is
                    // replaced by the current Creneau, and accepted text like "007" is shown as
                    // "7".
                    OnPropertyChanged(() => this.StrCreneau);
                }
            }
        }
        /// <summary>
        /// Numero de table de la partie
        /// </summary>
        public int Table 
        { 
            get
            {
                return _table;
            }
            set
            {
                if (_table != value)
                {
                    _table = value;
                    OnPropertyChanged(() => this.Table);
                    // Announces StrTable as well, since its getter reads Table.
                    OnPropertyChanged(() => this.StrTable);
                }
            }
        }
        /// <summary>
        /// Numero de table de la partie en string
        /// </summary>
        public string StrTable 
        {
            get
            {
                return Table.ToString();
            }
            set
            {
                if (_strTable != value)
                {
                    int newTable = 0;
                    var canWriteTable = Int32.TryParse(value, out newTable);
                    if (canWriteTable)
                    {
                        // Same rule as StrCreneau: negative numbers are refused and zero or
                        // positive ones stored, so "4" sets Table to 4.
                        if (newTable >= 0)
                        {
                            Table = newTable;
                            _strTable = value;
                        }
                        else
                        {
                            _strTable = Table.ToString();
                        }
                    }
                    else
                    {
                        _strTable = Table.ToString();
                    }
                    // Raised even on refusal, so a field bound to StrTable goes back to showing
                    // the current Table.
                    OnPropertyChanged(() => this.StrTable);
                }
            }
        }
        /// <summary>
        /// Couleur de fond de la partie
        /// </summary>
        public string CodeCouleur 
        {
            get
            {
                return _codeCouleur;
            }
            set
            {
                if (_codeCouleur != value)
                {
                    _codeCouleur = value;
                    OnPropertyChanged(() => this.CodeCouleur);
                }
            }
        }
    }
}
