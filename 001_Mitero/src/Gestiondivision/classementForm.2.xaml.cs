/*
 * Shows the ranking of the registrations in one tableau in a WPF grid, lets it be edited, and
 * fills in points from the division's scale. On open, the rows are loaded through divisionService,
 * the club columns are set, points are added where missing, and the result is saved. All methods
 * share ListItemsSource, which is bound to DataGridclassement. Pending changes are worked out from
 * rows marked Modified unless _forcePendingChange overrides that. Print saves first and then hands
 * the rows to a PDF export shown in a print popup.
 */
using Mitero.UI.Interface;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System.Collections.ObjectModel;
using QuadaVan.Exchange.Export.PDF2;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using QuadaVan.Resources.Fr;
using QuadaVan.Modele;
using Mitero.UI.Component;
using Mitero.Gestiondivision.Edition;
using System.Windows.Controls;

namespace Mitero.Gestiondivision {
    /// <summary>
    /// Logique d'interaction pour classementForm.xaml
    /// </summary>
    public partial class classementForm : Mitero.UI.Custom.GenericDocument, IFicheTemplateControl {
        /// <summary>
        /// Must be set before Opened runs, since FillComponents, ManageContent, RemplirPoint and
        /// Print all read tableau.tour.division.
        /// </summary>
        public tableau tableau { get; set; }

        /// <summary>
        /// FillComponents and RemplirPoint each replace this collection and rebind the grid to it,
        /// so any reference taken earlier no longer reflects the grid.
        /// </summary>
        public ObservableCollection<inscriptionBean> ListItemsSource { get; set; }

        /// <summary>
        /// Print sets this to true for a criterium event and passes it to the print popup.
        /// </summary>
        private bool isCriterium;

        private System.Windows.Controls.DataGrid DragFrom { get; set; }

        /// <summary>
        /// Tri-state override: null means HasPendingChanges looks at the rows; false, set by
        /// OnClosing, reports no changes; Shown puts it back to null.
        /// </summary>
        private bool? _forcePendingChange = null;

           public classementForm() {
            InitializeComponent();
        }

        public void Retrier() {
            FillComponents();
        }

        /// <summary>
        /// Reloads the rows and gives each one the points of the scale detail whose DBAR_NB_PLACE
        /// equals its rank; with bForce false, only rows without points are filled. Example: a row
        /// ranked 3 and a detail with place 3 and 10 points gets Pointstableau 10, unless it
        /// already has a value and bForce is false. If the division has no scale, the list is left
        /// untouched.
        /// </summary>
        public void RemplirPoint(bool bForce = true) {
            if (tableau.tour.division.bareme == null)
                return;

            var barems = new List<bareme_detail>();
            barems = tableau.tour.division.bareme.bareme_details.ToList();

            ListItemsSource = new ObservableCollection<inscriptionBean>();
            DataGridclassement.ItemsSource = ListItemsSource;

            var monres = divisionService.SearchinscriptionBeanForclassement(DbContext, tableau);
            if (monres.IsOk) {
                foreach (var item in monres.Data) {
                    // When several details share a place, bForce true keeps the last match, while
                    // bForce false keeps the first, because later matches then see HasValue.
                    for (int i = 0; i <= barems.Count - 1; i++) {
                        if (item.classementtableau == barems[i].DBAR_NB_PLACE) {
                            if (bForce || !item.Pointstableau.HasValue) {
                                item.Pointstableau = barems[i].DBAR_NB_POINT;
                            }
                        }
                    }

                    ListItemsSource.Add(item);
                    // Every loaded row is marked Modified, even if its points did not change, so
                    // the next Save writes all of them.
                    item.BeanState = BeanState.Modified;
                }
                TrierSurRang();
            } else {
                MessageBox.Show(monres.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(monres.ErrorMessage);
            }
        }



        /// <summary>
        /// Ranked rows come first, by rank and then by NomComplet, followed by unranked rows by
        /// name; ranks 2, null, 1 give the order 1, 2, null.
        /// </summary>
        public void TrierSurRang() {
            var query = ListItemsSource.Where(insc => insc.classementtableau != null).OrderBy(insc => insc.classementtableau).ThenBy(insc => insc.NomComplet).ToList();
            var query2 = ListItemsSource.Where(insc => insc.classementtableau == null).OrderBy(insc => insc.NomComplet).ToList();

            query.AddRange(query2);

            // The collection is refilled in place rather than replaced, so the grid's binding to
            // it stays valid.
            ListItemsSource.Clear();
            foreach (var item in query) {
                ListItemsSource.Add(item);
            }
        }

        
        #region IFicheTemplateControl Members

        public string GetTitle() {
            string ret = null;
            return ret;
        }

        public void Opened(BeanKey beanKey) {
            BeanKey = beanKey;

            // Deferred to render priority, then run in order: load and hide columns, set club
            // columns, fill missing points (which reloads the list), then persist.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (System.Windows.Threading.DispatcherOperationCallback)delegate {
                FillComponents();
                ManageContent();
                RemplirPoint(false);
                Save();
                return null;
            }, null);
        }

        public void Shown() {
            _forcePendingChange = null;
        }

        /// <summary>
        /// Returns true to let the form close: Yes saves and closes only if the save worked, No
        /// falls through and closes, Cancel keeps the form open.
        /// </summary>
        public bool OnClosing() {
            if (this.HasPendingChanges()) {
                var monres = MessageBox.Show(Mitero.Properties.MiteroRes.Form_Modified,
                    Mitero.Properties.MiteroRes.MessageBox_Title,
                    MessageBoxButton.YesNoCancel,
                    MessageBoxImage.Question);
                switch (monres) {
                    case MessageBoxResult.Yes:
                        var ret = Save();
                        if (ret.IsOk) {
                            return true;
                        }
                        else {
                            MessageBox.Show(ret.ErrorMessage,
                                Mitero.Properties.MiteroRes.MessageBox_Title_Error,
                                MessageBoxButton.OK,
                                MessageBoxImage.Error);
                            return false;
                        }

                    case MessageBoxResult.Cancel:
                        return false;
                }
            }

            // Reached on No or when nothing changed; from here on HasPendingChanges reports false
            // until Shown resets it.
            _forcePendingChange = false;

            return true;
        }

        public bool HasPendingChanges() {
            if (_forcePendingChange == null) {
                if (ListItemsSource.Where(insc => insc.BeanState == BeanState.Modified).Count() > 0) {
                    return true;
                }
                else {
                    return false;
                }
            }
            else
                return _forcePendingChange.Value;
        }

        /// <summary>
        /// Performs no checks and returns OK.
        /// </summary>
        public WorkDoneNoData IsValid() {
            WorkDoneNoData ret = WorkDoneNoData.OK;

            return ret;
        }

        #endregion

        #region IDocument Members

        public void FillComponents() {
            ListItemsSource = new ObservableCollection<inscriptionBean>();
            DataGridclassement.ItemsSource = ListItemsSource;
            // Columns 6 and 7 are hidden for non-criterium events; these indexes follow the column
            // order declared in the XAML.
            if (tableau.tour.division.epreuve.EPRV_FG != Constant.FG_epreuve_CRITERIUM) {
                DataGridclassement.Columns[6].Visibility = Visibility.Collapsed;
                DataGridclassement.Columns[7].Visibility = Visibility.Collapsed;
            }

            var monres = divisionService.SearchinscriptionBeanForclassement(DbContext, tableau);
            if (monres.IsOk) {
                foreach (var item in monres.Data) {
                    ListItemsSource.Add(item);
                }
                TrierSurRang();
            } else {
                MessageBox.Show(monres.ErrorMessage,
                    Mitero.Properties.MiteroRes.MessageBox_Title_Error,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                App.Logger.Error(monres.ErrorMessage);
            }

        }

        public void ManageContent() {
            // A DIV_BL_CORPO value of 1 swaps the club column for the corporate club column; any
            // other value shows the plain club column.
            if (tableau.tour.division.DIV_BL_CORPO == 1) {
                clubColumn.Visibility = Visibility.Collapsed;
                clubCorpoColumn.Visibility = Visibility.Visible;
            } else {
                clubColumn.Visibility = Visibility.Visible;
                clubCorpoColumn.Visibility = Visibility.Collapsed;
            }
        }


        public void Print() {
            if (this.HasPendingChanges()) {
                this.Save();
            }


            // The popup gets this fresh service result, while the PDF export uses the in-memory
            // ListItemsSource.
            var monres = divisionService.SearchinscriptionBeanForclassement(DbContext, tableau);
            if (ListItemsSource == null || ListItemsSource.Count > 0) {
                var pdf = new QuadaVan.Exchange.Export.PDF2.PDFClassementTableau(DbContext, ListItemsSource, tableau);

                if (tableau.tour.division.epreuve.EPRV_FG == QuadaVan.Commons.Constant.FG_epreuve_CRITERIUM) {
                    this.isCriterium = true;
                }

                var popupPrint = new PopupPrintclassementtableauFinal(DbContext, tableau, monres.Data, isCriterium);
                popupPrint.Opened();

                popupPrint.SetExportFile(pdf);
                popupPrint.Owner = System.Windows.Application.Current.MainWindow;
                popupPrint.ShowDialog();
            } else {
                MessageBox.Show(Mitero.Properties.MiteroRes.Error_List,
                Mitero.Properties.MiteroRes.MessageBox_Title_Error,
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sends only rows marked Modified, shows a wait cursor during the call, and turns the
        /// service result into a WorkDoneNoData, logging the message on failure.
        /// </summary>
        public WorkDoneNoData Save() {
            Application.Current.MainWindow.Cursor = Cursors.Wait;

            var ret = divisionService.Saveclassementtableau(DbContext,
                ListItemsSource.Where(insc => insc.BeanState == BeanState.Modified));

            WorkDoneNoData ret2;

            if (ret.IsOk) {
                ret2 = WorkDoneNoData.OK;
            } else {
                ret2 = WorkDoneNoData.BuildError(WorkDoneStatus.Ko, ret.ErrorMessage);
                App.Logger.Error(ret.ErrorMessage);
            }

            Application.Current.MainWindow.Cursor = Cursors.Arrow;

            return ret2;
        }


        #endregion

        /// <summary>
        /// Up and Down move keyboard focus to the neighbouring element instead of moving the caret.
        /// Select all is called on the sending box, and the key is marked handled so it is not
        /// routed further.
        /// </summary>
        private void TextBox_PreviewKeyDown_1(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == System.Windows.Input.Key.Down) {
                var txt = sender as TextBox;
                txt.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down));
                txt.SelectAll();
                e.Handled = true;
            } else if (e.Key == System.Windows.Input.Key.Up) {
                var txt = sender as TextBox;
                txt.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Up));
                txt.SelectAll();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same behaviour as TextBox_PreviewKeyDown_1, attached to another text box.
        /// </summary>
        private void TextBox_PreviewKeyDown_2(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == System.Windows.Input.Key.Down) {
                var txt = sender as TextBox;
                txt.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down));
                txt.SelectAll();
                e.Handled = true;
            } else if (e.Key == System.Windows.Input.Key.Up) {
                var txt = sender as TextBox;
                txt.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Up));
                txt.SelectAll();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same behaviour as TextBox_PreviewKeyDown_1, attached to a third text box.
        /// </summary>
        private void TextBox_PreviewKeyDown_3(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == System.Windows.Input.Key.Down) {
                var txt = sender as TextBox;
                txt.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down));
                txt.SelectAll();
                e.Handled = true;
            } else if (e.Key == System.Windows.Input.Key.Up) {
                var txt = sender as TextBox;
                txt.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Up));
                txt.SelectAll();
                e.Handled = true;
            }
        }
    }
}
