/*
 * Lets the user pick a match grid for a tour's pools, and a pool count when no existing pool is
 * given. Opened must run first: it stores the context, the tour and the optional pool, fills the
 * grid list and binds a Parampoule to the window. The save button runs IsValid and then Save. Save
 * either writes the grid onto the given pool or builds listpoule of new pools, then sets saveParam
 * and closes with DialogResult true, so the caller reads the result from these fields.
 */
using QuadaVan.Commons;
using QuadaVan.Commons.Enums;
using QuadaVan.Models;
using QuadaVan.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour PopupParampoule.xaml
    /// </summary>
    public partial class PopupParampoule : Window
    {
        #region Members
        public miteroEntities dbContext;
        public tour tour;
        public poule poule;
        /// <summary>
        /// Filled only by SaveParamAllpoule; the new pools in it are not added to dbContext here.
        /// </summary>
        public List<poule> listpoule;
        internal Parampoule parampoule;
        /// <summary>
        /// Set to true only by Save, after the values were applied.
        /// </summary>
        internal bool saveParam = false;
        #endregion

        #region Constructor
        public PopupParampoule()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Values bound to the form through DataContext: Nbpoule is the pool count and IdGrille the
        /// grid id, which IsValid requires to be non-null.
        /// </summary>
        internal class Parampoule
        {
            public int Nbpoule { get; set; }
            public long? IdGrille { get; set; }
        }
        #endregion
      

        #region Methods
        /// <summary>
        /// Méthode d'initialisation de la fenêtre
        /// </summary>
        public void Opened(miteroEntities bdd, tour partour, poule parpoule)
        {
            dbContext = bdd;
            tour = partour;
            poule = parpoule;
            parampoule = new Parampoule();
            parampoule.Nbpoule = 1;
            // FillList reads tour.division.epreuve, so tour must be non-null even when a single
            // pool is edited.
            FillList();
            // A given pool means only that pool's grid is edited, so the pool count is hidden and
            // the window is shorter.
            if (poule != null)
            {
                LblNbpoule.Visibility = Visibility.Hidden;
                TbNbpoule.Visibility = Visibility.Hidden;
                parampoule.IdGrille = poule.GRIL_ID_RENC;
                this.Width = 300;
                this.Height = 120;
            }
            else
            {
                LblNbpoule.Visibility = Visibility.Visible;
                TbNbpoule.Visibility = Visibility.Visible;
                // The count comes from the tour: null gives 1, 0 becomes 1 below, and 4 stays 4.
                // Negative values are left for IsValid to reject.
                parampoule.Nbpoule = tour.TOUR_NB_POULE == null ? 1 : tour.TOUR_NB_POULE.Value;
                if (parampoule.Nbpoule == 0)
                {
                    parampoule.Nbpoule = 1;
                }
                parampoule.IdGrille = tour.GRIL_ID_RENC;
             
                    this.Width = 300;
                    this.Height = 150;
            }
            this.DataContext = parampoule;
        }
        /// <summary>
        /// Save code
        /// </summary>
        public void Save()
        {
            // Save does not validate. Both branches read IdGrille.Value, so callers must run
            // IsValid first, as the save button does.
            if (poule != null)
            {
                SaveParampoule();

            }
            else
            {
                SaveParamAllpoule();
            }
           

            saveParam = true;
            this.DialogResult = true;
            this.Close();
        }
        /// <summary>
        /// Validate input
        /// </summary>
        public bool IsValid()
        {
            bool bOk = true;
            string sMessage = "";
            if (poule == null)
            {
                int nbPoule = 0;
                // The text must parse as an integer, and the range check then uses the bound
                // Nbpoule value.
                if (!(int.TryParse(TbNbpoule.Text, out nbPoule)))
                {
                    sMessage += "\n" + Properties.MiteroRes.Error_Nbpoule_Format;
                    bOk = false;
                }
                else if (string.IsNullOrWhiteSpace(TbNbpoule.Text))
                {
                    sMessage += "\n" + Properties.MiteroRes.Error_Nbpoule_Empty;
                    bOk = false;
                }
                else if (parampoule.Nbpoule < 1)
                {
                    sMessage += "\n" + Properties.MiteroRes.Error_Nbpoule_Range;
                    bOk = false;
                }
            }
           
            if (parampoule.IdGrille == null)
            {
                sMessage += "\n" + Properties.MiteroRes.Error_Grille_Empty;
                bOk = false;
            }
            // Errors are gathered first, each on its own line, so that a single warning lists all
            // of them.
            if (!string.IsNullOrWhiteSpace(sMessage))
            {
                MessageBox.Show(Properties.MiteroRes.Form_Invalid + "\n" + sMessage, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return bOk;
        }

        public void SaveParampoule()
        {
            // Changes the given pool entity in place; nothing is saved to the database here.
            poule.GRIL_ID_RENC = parampoule.IdGrille.Value;
           
        }
        public void SaveParamAllpoule()
        {
            // Builds a new list on each call with Nbpoule new pools, for example 3 pools when
            // Nbpoule is 3. All of them share the chosen grid and have POUL_BL_MANUAL set to 0.
            listpoule = new List<poule>();
            for (int i = 0; i < parampoule.Nbpoule; i++)
            {
                var poule = new poule() 
                {
                    POUL_BL_MANUAL = 0,
                    GRIL_ID_RENC = parampoule.IdGrille.Value
                };
                listpoule.Add(poule);
            }
        }
        /// <summary>
        /// Fill comboBox grille_rencontre
        /// </summary>
        public void FillList()
        {
            // Lists the grids of the tour's epreuve; each item keeps the grid id in Tag and shows
            // GRIL_LB_RENC.
            WorkDone<IEnumerable<grille_rencontre>> workGrille = divisionService.GetAllGrilleRencontreForepreuve(dbContext, tour.division.epreuve);
            if (workGrille.IsOk)
            {
                List<ComboBoxItem> listItems = new List<ComboBoxItem>();
                listItems.AddRange(workGrille.Data.Select(grille => new ComboBoxItem()
                {
                    Tag = grille.GRIL_ID_RENC,
                    Content = grille.GRIL_LB_RENC
                }));
                CblistGrille.ItemsSource = listItems;
            }
            else
            {
                // On failure the combo box is left without items, the error is shown and logged,
                // and Opened goes on.
                MessageBox.Show(workGrille.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workGrille.ErrorMessage);
            }
        }
        #endregion
        #region Controls event

        /// <summary>
        /// Validate and save the parameters
        /// </summary>
        private void BtnSaveGestiondivision_Click(object sender, RoutedEventArgs e)
        {


            // On failure IsValid has already shown its warning, and the window stays open.
            if (IsValid())
            {
                Save();
            }
            e.Handled = true;
        }

        private void AddinscriptionWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {


        }

        #endregion
    }
}
