/*
 * Lets the user set pool parameters for a tour: with a given poule it edits only that pool's match
 * grid, and with none it prepares a new list of pools all sharing one grid. Opened must run first;
 * it stores the context, tour and poule, fills the grid combo and binds a Parampoule as
 * DataContext. The save button runs IsValid, then Save, which either writes the grid id to the
 * poule or rebuilds listpoule, sets saveParam and closes with DialogResult true. Save only changes
 * objects in memory, so callers read poule or listpoule afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Mitero.Properties;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Services;
using QuadaVan.Models.Bean;


namespace Mitero.Gestiondivision
{
	/// <summary>
	/// Logique d'interaction pour popupParampoule.xaml
	/// </summary>
	public partial class PopupParampoule : Window
	{
		/// <summary>
		/// Set by Opened; FillList uses it to query the grids.
		/// </summary>
		public miteroEntities dbContext;
		public tour tour;
		public poule poule;
        public List<poule> listpoule;
        /// <summary>
        /// Holds the pool count and chosen grid id the window binds to; it is created fresh in each
        /// Opened call.
        /// </summary>
        internal PopupParampoule.Parampoule parampoule;
        /// <summary>
        /// Becomes true only once Save has run.
        /// </summary>
        internal bool saveParam;
        public PopupParampoule()
		{
			this.InitializeComponent();
		}

        internal class Parampoule
        {
            public int Nbpoule { get; set; }
            public long? IdGrille { get; set; }
        }

        /// <summary>
        /// Must run before IsValid or Save, which read parampoule; FillList needs
        /// tour.division.epreuve even when a poule is given.
        /// </summary>
        public void Opened(miteroEntities bdd, tour partour, poule parpoule)
        {
			this.dbContext = bdd;
			this.tour = partour;
			this.poule = parpoule;
            parampoule = new Parampoule();
            parampoule.Nbpoule = 1;

            FillList();
			// When editing one pool only the grid can change, so the count field is hidden and
			// IsValid skips the count checks.
			if (this.poule != null)
            {
                LblNbpoule.Visibility = Visibility.Hidden;
                TbNbpoule.Visibility = Visibility.Hidden;
				parampoule.IdGrille = this.poule.GRIL_ID_RENC;
			}
			else
            {
                LblNbpoule.Visibility = Visibility.Visible;
                TbNbpoule.Visibility = Visibility.Visible;
				// A null or zero TOUR_NB_POULE falls back to 1; for example, 4 gives Nbpoule 4 and
				// 0 gives 1.
				parampoule.Nbpoule =this.tour.TOUR_NB_POULE.HasValue ? this.tour.TOUR_NB_POULE.Value : 1;
                if (parampoule.Nbpoule == 0)
                {
                    parampoule.Nbpoule = 1;
                }
                parampoule.IdGrille = this.tour.GRIL_ID_RENC;
			}
            // Assigned after the values are set, so the bindings first read the final count and
            // grid.
            this.DataContext = this.parampoule;
		}

        /// <summary>
        /// IsValid must have passed first, because both save paths read IdGrille.Value, which
        /// throws when the grid id is null.
        /// </summary>
        public void Save()
        {
            if (poule != null)
            {
                SaveParampoule();
            }
            else
            {
                SaveParamAllpoule();
            }
            this.saveParam = true;

            this.DialogResult = true;
            this.Close();
            
        }

        /// <summary>
        /// Collects every error in msgError, each on its own line, and shows them all in one
        /// warning box; the count is checked only when creating pools.
        /// </summary>
        public bool IsValid()
        {
            bool blnIsValid = true;
            StringBuilder msgError = new StringBuilder("");
            if (poule ==null)
            {
                int i=0;
                if (!int.TryParse(TbNbpoule.Text, out i))
                {
                    msgError.Append("\n" + MiteroRes.Error_Nbpoule_Format);
                    blnIsValid = false;
                }
                else if (string.IsNullOrWhiteSpace(TbNbpoule.Text))
                {
                    msgError.Append("\n" + MiteroRes.Error_Nbpoule_Empty);

                    blnIsValid = false;
                }
                else if (parampoule.Nbpoule < 1)
                {
                    msgError.Append("\n" + MiteroRes.Error_Nbpoule_Range);
                    blnIsValid = false;
                }
            }
            if (!parampoule.IdGrille.HasValue)
            {
                msgError.Append("\n" + MiteroRes.Error_Grille_Empty);
                blnIsValid = false;
            }

            // The box appears only if at least one error was appended.
            if (! string.IsNullOrWhiteSpace(msgError.ToString()))
            {
               MessageBox.Show(MiteroRes.Form_Invalid + '\n'+ msgError.ToString(), MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return blnIsValid;
        }


        public void SaveParampoule()
        {
			this.poule.GRIL_ID_RENC = parampoule.IdGrille.Value;
        }

        /// <summary>
        /// Replaces listpoule on each call; for example, Nbpoule 3 yields three new poule objects
        /// with POUL_BL_MANUAL 0 and the same grid id, none added to dbContext here.
        /// </summary>
        public void SaveParamAllpoule()
        {
			listpoule = new List<poule>();
			for (var i = 0; i < this.parampoule.Nbpoule; i++)
			{
				poule poul = new poule();
				poul.POUL_BL_MANUAL = 0;
				poul.GRIL_ID_RENC = parampoule.IdGrille.Value;
				listpoule.Add(poul);
			}

        }
        public void FillList()
        {
			// Only the grids of the tour's division's epreuve are offered.
			WorkDone<IEnumerable<grille_rencontre>> presult = divisionService.GetAllGrilleRencontreForepreuve(dbContext, tour.division.epreuve);
            if (presult.IsOk)
            {
                List<ComboBoxItem> lbItem = new List<ComboBoxItem>();
                // Each item's Tag holds the grid id and its Content the grid label.
                lbItem.AddRange(presult.Data.Select(grille => new ComboBoxItem() { Tag = grille.GRIL_ID_RENC, Content = grille.GRIL_LB_RENC }));

				this.CblistGrille.ItemsSource = lbItem;
			}
            else
            {
                // On failure the combo stays empty; the error is shown and logged.
                MessageBox.Show(presult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(presult.ErrorMessage);
            }
        }

        private void BtnSaveGestiondivision_Click(object sender, RoutedEventArgs e)
        {
            // When invalid, the dialog stays open with the warning shown.
            if (IsValid())
            { 
                Save();
            }
            e.Handled = true;
        }

        private void AddinscriptionWindow_Closing(object sender, CancelEventArgs e)
        {

        }
    }
}
