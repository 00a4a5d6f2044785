/*
 * Lets the user choose the reference table of a tableau, listing the references sorted by name or
 * by player count. Opened stores the context, the tableau and two inscription collections owned by
 * the caller. It then calls FillComponents, which loads the references and binds a
 * PopupParamtableauParameter holding the chosen reference id. Save compares that id with the
 * tableau's current one. On a change it may ask for confirmation, resets the tableau through the
 * service, empties both caller collections, stores the new id and saves the tableau before closing
 * with DialogResult true.
 */
using QuadaVan.Commons;
using QuadaVan.Commons.Enums;
using QuadaVan.Models;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadaVan.Models.Bean;
using System.Windows.Threading;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour PopupParamtableau.xaml
    /// </summary>
    public partial class PopupParamtableau : Window
    {
        #region members
        public tableau tableau;
        public miteroEntities DbContext;
        /// <summary>
        /// Both collections come from the caller, and InitDataGridtableau clears them, so the
        /// caller sees the change.
        /// </summary>
        public ObservableCollection<inscriptionBean> ListinscriptionBeanDispo;
        public ObservableCollection<inscriptionBean> ListinscriptionBeantableau;
        public ObservableCollection<TableauRefItem> ListTableauRef;
        /// <summary>
        /// Created in Opened and used as DataContext; CurrentTabRefID starts as the tableau's
        /// current reference id.
        /// </summary>
        public PopupParamtableauParameter Parameter { get; set; }

        public class PopupParamtableauParameter
        {
            public long? CurrentTabRefID { get; set; }
        }
        /// <summary>
        /// One entry of the reference combo box; NbJoueur is derived from the label and drives the
        /// player-count sort.
        /// </summary>
        public class TableauRefItem
        {
            public long ID { get; set; }
            public string Name { get; set; }
            public int NbJoueur { get; set; }
        }
        #endregion

        #region Constructor 
        public PopupParamtableau()
        {
            InitializeComponent();
        }

        #endregion
        #region Methods
        /// <summary>
        /// Initialisation de la popup
        /// </summary>
        public void Opened(miteroEntities bdd, tableau tab, ObservableCollection<inscriptionBean> listinscriptionBeanDispo, ObservableCollection<inscriptionBean> listinscriptionBeantableau)
        {
            Parameter = new PopupParamtableauParameter();
            ListinscriptionBeantableau = listinscriptionBeantableau;
            ListinscriptionBeanDispo = listinscriptionBeanDispo;
            DbContext = bdd;
            tableau = tab;
            FillComponents();
        }

        /// <summary>
        /// Enregistrement du tableau de référence
        /// </summary>
        public void Save()
        {

            // The wait cursor is set on the main window and put back to the arrow at the end of
            // Save.
            App.Current.MainWindow.Cursor = Cursors.Wait;


            MessageBoxResult res = MessageBoxResult.Yes;
            // Only a changed reference needs a reset; an unchanged one just closes the window
            // without setting DialogResult.
            if (tableau.TABREF_ID != Parameter.CurrentTabRefID)
            {
                // Confirmation is asked only when the tableau already has a reference; a first
                // assignment counts as Yes. Answering No leaves the window open.
                res = tableau.tableau_ref != null ? MessageBox.Show(Properties.MiteroRes.Paramtableau_NeedInit, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) : MessageBoxResult.Yes;
                if (res == MessageBoxResult.Yes)
                {
                    // The reset must succeed before the new id is stored; if it fails the window
                    // stays open and the tableau keeps its old reference.
                    if (!InitDataGridtableau())
                    {
                        res = MessageBoxResult.No;
                    }
                    else
                    {
                        // The new id is written only after a successful reset and is then
                        // persisted with Savetableau. A failed save shows and logs the error and
                        // leaves the window open.
                        tableau.TABREF_ID = Parameter.CurrentTabRefID;
                        WorkDoneNoData workdone = divisionService.Savetableau(DbContext, tableau);
                        if (workdone.IsOk)
                        {
                            this.DialogResult = true;
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show(workdone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                            App.Logger.Error(workdone.ErrorMessage);
                        }
                    }

                }
            }
            else if (tableau.TABREF_ID == Parameter.CurrentTabRefID)
            {
                this.Close();
            }




            App.Current.MainWindow.Cursor = Cursors.Arrow;

        }

        public bool InitDataGridtableau()
        {
            bool bOk = true;
            // On success both lists are emptied and each gets a single new inscriptionBean, and an
            // information message is shown.
            WorkDoneNoData workdone = divisionService.Inittableau(DbContext, tableau);
            if (workdone.IsOk)
            {
                ListinscriptionBeanDispo.Clear();

                ListinscriptionBeanDispo.Add(new inscriptionBean());

                ListinscriptionBeantableau.Clear();

                ListinscriptionBeantableau.Add(new inscriptionBean());

                MessageBox.Show(Properties.MiteroRes.Init_OK, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);


            }
            else
            {
                MessageBox.Show(workdone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workdone.ErrorMessage);
                bOk = false;
            }
            return bOk;
        }

        /// <summary>
        /// Returns the leading digits of input as an int: "16J" gives 16, while input that does not
        /// start with a digit gives 0 because TryParse fails.
        /// </summary>
        private int GetNumericPart(string input)
        {
            var match = System.Text.RegularExpressions.Regex.Match(input, @"^\d+");
            int.TryParse(match.Value, out int numericPart);
            return numericPart;
        }
        public void FillComponents()
        {

            rbSortByCode.IsChecked = true;
            rbSortByNbJoueur.IsChecked = false;

            // A tableau without a reference leaves CurrentTabRefID null, so any non-null choice
            // counts as a change in Save.
            if (tableau.TABREF_ID != null)
            {
                Parameter.CurrentTabRefID = tableau.TABREF_ID;
            }
            WorkDone<IEnumerable<tableau_ref>> workTableaurf = divisionService.GetAlltableauRef(DbContext);
            if (workTableaurf.IsOk)
            {
                // NbJoueur is read from the second '_' segment of the label: for "T_32J",
                // GetNumericPart("32J") gives 32.
                ListTableauRef = new ObservableCollection<TableauRefItem>(workTableaurf.Data.Select(tab_ref => new TableauRefItem()
                {
                    ID = tab_ref.TABREF_ID,
                    Name = tab_ref.TABREF_LB,
                    NbJoueur = GetNumericPart(tab_ref.TABREF_LB.Split('_')[1])
                   
                }));

                // Sorted by name by default, matching rbSortByCode being checked above.
                CblistTabRef.ItemsSource = ListTableauRef.OrderBy(item => item.Name);

            }
            else
            {
                MessageBox.Show(workTableaurf.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workTableaurf.ErrorMessage);
            }
            this.DataContext = Parameter;
        }
        #endregion

        #region Controls event



        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Save();
            e.Handled = true;

        }

        private void rbSortByCode_Checked(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked in FillComponents can raise these handlers before the list is
            // loaded, so the list is checked for null first.
            if (ListTableauRef != null)
            {
                CblistTabRef.ItemsSource = ListTableauRef.OrderBy(item => item.Name);
            }
        }

        private void rbSortByNbJoueur_Checked(object sender, RoutedEventArgs e)
        {
            if (ListTableauRef != null)
            {
                // LINQ's OrderBy is stable, so references with the same NbJoueur keep their loaded
                // order.
                CblistTabRef.ItemsSource = ListTableauRef.OrderBy(item => item.NbJoueur);
            }
        }
        #endregion
    }
}
