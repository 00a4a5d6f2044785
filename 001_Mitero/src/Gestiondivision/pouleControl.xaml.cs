/*
 * Displays the registrations of one pool in a grid and records which row the user last selected.
 * Initialize stores the database context, the pool and an optional table id. It then calls Search,
 * which needs dbContext and poule already set, then ManageControl, and finally binds the pool as
 * DataContext. Search fetches beans from the division service and passes them through
 * UITools.FillDataGrid. It rebuilds the bound collection with a blank first row, marks rows
 * sharing a club number as bold, and sorts by pool position. Selecting a row copies its licence
 * number and the pool id into Global.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Component;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour pouleControl.xaml
    /// </summary>
    public partial class pouleControl : UserControl
    {
        #region ' Variable '
        public miteroEntities dbContext;
        public poule poule;
        /// <summary>
        /// Only replaced when Initialize receives a non-null value, so an earlier table id survives
        /// a later call that passes null.
        /// </summary>
        public long? idtableau;
        public SortableObservableCollection<inscriptionBean> listItemSource;
        public Dictionary<long, int> listinscriptionToSave;
        #endregion

        #region ' Constructor '

        public pouleControl()
        {
            InitializeComponent();
        }

        #endregion

        #region ' Methods '


        public void ManageControl()
        {
            // The value 1 shows the corporate club columns and hides the regular ones; any other
            // value does the reverse.
            if (poule.division.DIV_BL_CORPO == 1)
            {
                clubColumn.Visibility = Visibility.Collapsed;
                clubNumColumn.Visibility = Visibility.Collapsed;

                clubCorpoColumn.Visibility = Visibility.Visible;
                clubCorpoNumColumn.Visibility = Visibility.Visible;
            }
            else
            {
                clubColumn.Visibility = Visibility.Visible;
                clubNumColumn.Visibility = Visibility.Visible;

                clubCorpoColumn.Visibility = Visibility.Collapsed;
                clubCorpoNumColumn.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Initialize all component
        /// </summary>
        /// <param name="bdd">bdd to intialize</param>
        /// <param name="parpoule">poule to manage</param>
        /// <param name="parIdtableau">idtableau to manage</param>
        public void Initialize(miteroEntities bdd, poule parpoule, long? parIdtableau)
        {
            this.dbContext = bdd;
            if (parIdtableau != null)
                idtableau = parIdtableau;

            listinscriptionToSave = new Dictionary<long, int>();
            this.poule = parpoule;
            Search();
            ManageControl();
            DataContext = this.poule;
        }

        /// <summary>
        /// Permet la recherche dea joueurs de la poule
        /// </summary>
        public void Search()
        {
            // Created once and then only cleared and refilled, so the grid keeps the same
            // collection instance across searches.
            if (listItemSource == null)
            {
                listItemSource = new SortableObservableCollection<inscriptionBean>();
            }

            WorkDone<IEnumerable<inscriptionBean>> wdsearch = QuadaVan.Services.divisionService.SearchinscriptionBean(dbContext, poule, this.idtableau);
            if (wdsearch.IsOk)
            {
                WorkDone<List<inscriptionBean>> result = UITools.FillDataGrid <inscriptionBean>(DataGridpoule, wdsearch.Data, false, false);
                if (result.IsOk)
                {
                    listItemSource.Clear();
                    // An empty bean is always added before the results, so the collection is never
                    // empty even when the search returns no rows.
                    listItemSource.Add(new inscriptionBean());

                    if (result.Data.Count > 0)
                    {
                        foreach (inscriptionBean insc in result.Data)
                        {
                            listItemSource.Add(insc);
                        }
                    }

                    // Runs before sorting and includes the blank bean, so its club number takes
                    // part in the comparison like any other row.
                    CheckinscriptionSameclub();

                    // Rows without a position sort as Int32.MaxValue, placing them after every
                    // positioned row; positions 2, none, 1 end up as 1, 2, none.
                    listItemSource.Sort(insc => insc.Positionpoule ?? Int32.MaxValue);
                    DataGridpoule.ItemsSource = listItemSource;
                }
                else
                {
                    MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(result.ErrorMessage);
                }
            }
            else
            {
                MessageBox.Show(wdsearch.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(wdsearch.ErrorMessage);
            }
        }

        public void CheckinscriptionSameclub()
        {
            foreach (inscriptionBean beanFirst in listItemSource)
            {
                bool isDuplicate = false;
                // Compares each row against every other row, so with club numbers A, A, B the
                // first two become bold and the third does not.
                foreach (inscriptionBean bean in listItemSource.Where(bean => bean != beanFirst))//on crée notre liste en enlevant la ligne en cours
                {
                    if (beanFirst.Numclub == bean.Numclub)
                        isDuplicate = true;
                }
                beanFirst.IsBold = isDuplicate;
            }
        }

        public void ChangeGrille(long idGrille)
        {
            poule.GRIL_ID_RENC = idGrille;
            // The label is read through the pool's grille_rencontre navigation right after the id
            // is changed.
            TbkGrilleLB.Text = poule.grille_rencontre.GRIL_LB_RENC;
        }

        #endregion


        #region ' Event '

        private void DataGridpoule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            // The owning control is found by walking up the visual tree from the element that
            // raised the event.
            pouleControl control = UITools.FindVisualParent<pouleControl>(e.OriginalSource as UIElement);

            if (dataGrid.CurrentItem != null)
            {
                inscriptionBean selected = (inscriptionBean)dataGrid.CurrentItem;
                // A row without a licence number, such as the blank row, leaves the previous
                // licence in Global but still updates the selected pool.
                if (selected != null && selected.NumLicence != null)
                {
                    Global.LastNumLicenceSelected = selected.NumLicence;
                }
                Global.LastPouleSelected = control.poule.POUL_ID;
            }
        }
        #endregion                  
    }
}
