/*
 * Shows the registrations of one poule in a data grid and records which player and poule the user
 * last selected. Initialize stores the database context, the poule and an optional tableau id,
 * then calls Search, ManageControl and sets the poule as DataContext. Search loads registrations
 * through divisionService, fills the grid, puts a blank bean first, marks players who share a club
 * number as bold and sorts the rows by pool position. Row selection writes the licence number and
 * poule id into Global.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Mitero.Gestiondivision;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Component;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;


namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour pouleControl.xaml
    /// </summary>
    public partial class pouleControl : UserControl
    {
        #region Members

        

        public miteroEntities dbContext;
        public poule poule;
        public long? idtableau;
        
        /// <summary>
        /// Created on the first Search and then reused, so each later search clears and refills
        /// this same collection.
        /// </summary>
        public SortableObservableCollection<inscriptionBean> listItemSource;
        /// <summary>
        /// Replaced by an empty dictionary on every Initialize call.
        /// </summary>
        public Dictionary<long,int> listinscriptionToSave;
        #endregion

        #region Constructors

        /// <summary>
        /// Initialize composant
        /// </summary>
        public pouleControl()
        {
            this.InitializeComponent();
        }
        #endregion
        /// <summary>
        /// Manage column visibility
        /// </summary>
        public void ManageControl()
        {
            //If division is Corpo, all column with Corpo/clubcode are visible
            if (poule.division.DIV_BL_CORPO == 1)
            {
                this.clubColumn.Visibility = Visibility.Hidden;
                this.clubNumColumn.Visibility = Visibility.Hidden;
                this.clubCorpoColumn.Visibility = Visibility.Visible;
                this.clubCorpoNumColumn.Visibility = Visibility.Visible;
            }
            else
            {
                // Any DIV_BL_CORPO value other than 1 shows the normal club columns and hides the
                // corpo ones.
                this.clubColumn.Visibility = Visibility.Visible;
                this.clubNumColumn.Visibility = Visibility.Visible;
                this.clubCorpoColumn.Visibility = Visibility.Hidden;
                this.clubCorpoNumColumn.Visibility =  Visibility.Hidden;
            }
        }

        /// <summary>
        /// Refresh data
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="parpoule"></param>
        /// <param name="parIdtableau"></param>
        public void Initialize(miteroEntities bdd, poule parpoule, long? parIdtableau)
        {
            dbContext = bdd;
            // A null argument does not clear idtableau, so a value from an earlier Initialize call
            // is still passed to the search.
            if (parIdtableau != null)
            {
                idtableau = parIdtableau;
            }
           
            listinscriptionToSave = new Dictionary<long, int>();
            this.poule = parpoule;
            //Search all inscription
            this.Search();
            
            // ManageControl reads poule.division, so it must run after poule has been assigned.
            ManageControl();
            this.DataContext = poule;
           
        }

        /// <summary>
        /// Search all inscription
        /// </summary>
        public void Search()
        {
                if (listItemSource == null)
                    listItemSource =
                        new SortableObservableCollection<inscriptionBean>();

                // 1 recherche des inscriptions
                WorkDone<IEnumerable<inscriptionBean>> itemsInscription =
                    divisionService.SearchinscriptionBean(dbContext, poule, this.idtableau);

                // 2 traitement du résultat
                if (itemsInscription.IsOk)
                {
                    WorkDone<List<inscriptionBean>> listItems =
                        UITools.FillDataGrid<inscriptionBean>(this.DataGridpoule, itemsInscription.Data, false, false);
                    // 3 si tout se passe bien
                    if (listItems.IsOk)
                    {
                        listItemSource.Clear();
                        // A blank inscriptionBean is added before the results on every successful
                        // search, and it also goes through the same-club check and the sort.
                        listItemSource.Add(new inscriptionBean());

                        // si le résultat est différent de null
                        if (listItems.Data.Count != 0)
                        {
                            // on va ajouter au fur et a mesure
                            foreach (inscriptionBean inscriptionBean in listItems.Data)
                            {
                                listItemSource.Add(inscriptionBean);
                            }
                        }

                        // Sets IsBold on every row, blank row included, before the rows are
                        // reordered.
                        CheckinscriptionSameclub();
                       
                        // Rows with no position get Int32.MaxValue and go to the end; positions 2,
                        // null, 1 are sorted to 1, 2, null.
                        listItemSource.Sort(insc => insc.Positionpoule ?? Int32.MaxValue);

                        this.DataGridpoule.ItemsSource = listItemSource;
                    }
                    // 4 si un pb
                    else
                    {
                        // On failure the grid and listItemSource keep their previous contents, and
                        // the error is shown and logged.
                        System.Windows.MessageBox.Show(listItems.ErrorMessage, MiteroRes.MessageBox_Title_Error,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        App.Logger.Error(listItems.ErrorMessage);
                    }
                }

                // 3 si une pb
                else
                {
                    System.Windows.MessageBox.Show(itemsInscription.ErrorMessage, MiteroRes.MessageBox_Title_Error,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    App.Logger.Error(itemsInscription.ErrorMessage);
                }
        }

        /// <summary>
        /// Compares each bean's Numclub with every other bean in the collection, so the work grows
        /// with the square of the row count. IsBold is true when at least one other row has the
        /// same club number; clubs A, A, B give true, true, false.
        /// </summary>
        public void CheckinscriptionSameclub()
        {
            foreach (inscriptionBean beanFirst in listItemSource)
            {
                bool isInSameClub = false;
                foreach (inscriptionBean bean in listItemSource.Where(bean => bean!= beanFirst))
                {
                    if (beanFirst.Numclub == bean.Numclub)
                    {
                        isInSameClub = true;
                    }
                }

                beanFirst.IsBold = isInSameClub;
            }
        }
        /// <summary>
        /// Update grille in poule
        /// </summary>
        /// <param name="idGrille"></param>
        public void ChangeGrille(long idGrille)
        {
            // Only the id in memory changes here and nothing is saved; the text block then shows
            // the label from poule.grille_rencontre.
            this.poule.GRIL_ID_RENC = idGrille;

            this.TbkGrilleLB.Text = this.poule.grille_rencontre.GRIL_LB_RENC;
        }

        /// <summary>
        /// Select the row where there is selected player and keep it in memory to find it in player tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridpoule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid data = sender as DataGrid;
            pouleControl poulecontrol = UITools.FindVisualParent<pouleControl>(e.OriginalSource as UIElement);

            if (data.CurrentItem != null)
            {
                inscriptionBean selectedItem = (inscriptionBean)data.CurrentItem;
                if (selectedItem != null && selectedItem.NumLicence != null)
                  
                {
                    Global.LastNumLicenceSelected = selectedItem.NumLicence;
                }

                Global.LastPouleSelected = poulecontrol.poule.POUL_ID;
            }
        }
    }
}
