/*
 * Models one cell of a pot row as a change-notifying object: each setter stores a new value only
 * when it differs from the current one and then calls OnPropertyChanged for that property, so
 * assigning the same value again raises nothing. A cell links up to its row through Parent and
 * across to a pottableaupartieBean through potTabpartieBean, while pottableaupartieBean keeps its
 * own potCelluleBean link back; no setter here updates the other end of either link, so code
 * building these objects has to assign both sides itself.
 */
using QuadaVan.Models.Bean;
using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean d'une cellule d'un pot
    /// </summary>
    public class potCelluleBean : GenericEntityBean
    {
        /// <summary>
        /// Back-reference to the owning row, held apart from _idLigne; neither field is derived
        /// from the other.
        /// </summary>
        private potLigneBean _parent;
        private pottableaupartieBean _potTabpartieBean;
        private bool _isEnabled;
        private string _lbpartie;
        private string _CodeCellCouleur;
        private int _nmTable;
        /// <summary>
        /// Nullable because a cell may have no linked part; the lifted != means null to null raises
        /// nothing, while null to a number, or the reverse, does notify.
        /// </summary>
        private Nullable<System.Int64> _idtableaupartie;
        private long _idLigne;
        /// <summary>
        /// Objet parent de la ligne
        /// </summary>
        public potLigneBean Parent 
        { 
            get 
            { 
                return _parent; 
            } 
            set 
            {
                if (_parent != value)
                {
                    _parent = value;
                    OnPropertyChanged(() => this.Parent);
                }
            }
        }
        /// <summary>
        /// Objet pottableaupartieBean
        /// </summary>
        public pottableaupartieBean potTabpartieBean 
        {
            get
            {
                return _potTabpartieBean;
            }
            set
            {
                if (_potTabpartieBean != value)
                {
                    _potTabpartieBean = value;
                    OnPropertyChanged(() => this.potTabpartieBean);
                }
            }
        }
        /// <summary>
        /// Booléen permettant de dire si ma cellule est desactivé ou non
        /// </summary>
        public Boolean IsEnabled {
            get
            {
                return _isEnabled;
            }
            set
            {
                // A bool defaults to false, so a newly created cell stays disabled until a caller
                // sets IsEnabled to true.
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged(() => this.IsEnabled);
                }
            }
        }
        /// <summary>
        /// Libelle de la cellule
        /// </summary>
        public string Lbpartie
        {
            get
            {
                return _lbpartie;
            }
            set
            {
                if (_lbpartie != value)
                {
                    _lbpartie = value;
                    OnPropertyChanged(() => this.Lbpartie);
                }
            }
        }
        /// <summary>
        /// Code couleur de la cellule
        /// </summary>
        public string CodeCellCouleur
        {
            get
            {
                return _CodeCellCouleur;
            }
            set
            {
                // Stored as given with no format check; it is separate from CodeCouleur on
                // pottableaupartieBean and nothing here copies one into the other.
                if (_CodeCellCouleur != value)
                {
                    _CodeCellCouleur = value;
                    OnPropertyChanged(() => this.CodeCellCouleur);
                }
            }
        }
        /// <summary>
        /// Nm Table theorique de la cellule 
        /// </summary>
        public int NmTable
        {
            get
            {
                // A plain int with no range check, unlike the StrTable text on
                // pottableaupartieBean which refuses negatives; zero or negative values are stored
                // as they come.
                return _nmTable;
            }
            set
            {
                if (_nmTable != value)
                {
                    _nmTable = value;
                    OnPropertyChanged(() => this.NmTable);
                }
            }
        }
        /// <summary>
        /// Id du tableaupartie rattaché à la cellule
        /// </summary>
        public Nullable<System.Int64> Idtableaupartie
        {
            get
            {
                return _idtableaupartie;
            }
            set
            {
                if (_idtableaupartie != value)
                {
                    _idtableaupartie = value;
                    OnPropertyChanged(() => this.Idtableaupartie);
                }
            }
        }
        /// <summary>
        /// Id du parent potLigneBean
        /// </summary>
        public long IdLigne 
        { 
            get 
            { 
                return _idLigne; 
            } 
            set 
            {
                if (_idLigne != value)
                {
                    // Changing the row id does not move the cell: Parent and the row's Cells list
                    // are left as they are.
                    _idLigne = value;
                    OnPropertyChanged(() => this.IdLigne);
                }
            }
        }
    }
}
