/*
 * Popup that edits a tableau's alias and the date of its tour through bindings on the tableau.
 * Opened loads the tableau with the caller's context, fills the date picker, and shows the group
 * and tour fields only for criterium events. Save copies the picked date into the tour, saves the
 * tour and then the tableau through divisionService, and closes with DialogResult true. Picking a
 * new date warns when divisionService reports it as out of season.
 */
using Mitero.Properties;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Edite l'alias du tableau et la date du tour
    /// </summary>
    public partial class PopupAliasEdit : Window
    {
        private miteroEntities DbContext;
        private tableau tableau;
        private tour tour;

        public PopupAliasEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cache ou montre les groupe et le tour  
        /// </summary>
        private void ManageControl()
        {
            // Uses null-conditional access, so a missing tour, division or epreuve compares null
            // against the criterium flag.
            if (object.Equals(tour?.division?.epreuve?.EPRV_FG, Constant.FG_epreuve_CRITERIUM))
            {
                LbGroup.Visibility = Visibility.Visible;
                TbkGroup.Visibility = Visibility.Visible;
                Lbtour.Visibility = Visibility.Visible;
                Tbktour.Visibility = Visibility.Visible;
            }
            else
            {
                LbGroup.Visibility = Visibility.Collapsed;
                TbkGroup.Visibility = Visibility.Collapsed;
                Lbtour.Visibility = Visibility.Collapsed;
                Tbktour.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The context belongs to the caller and is only stored here, not disposed.
        /// </summary>
        public void Opened(miteroEntities bdd, long id)
        {
            DbContext = bdd;
            var work = divisionService.GettableauById(DbContext, id);
            if (work.IsOk)
            {

                tableau = work.Data;
                tour = tableau.tour;
                DpDatetour.SelectedDate = tour.TOUR_DT;
                if (string.IsNullOrWhiteSpace(tableau.TAB_ALIAS))
                {
                    // A blank alias is prefilled with the division code, so the bound field never
                    // starts empty.
                    tableau.TAB_ALIAS = tour.division.DIV_CD;
                }
            }
            else
            {
                // On load failure, empty objects stand in so the bindings and Save have something
                // to work on after the error is shown.
                tableau = new tableau();
                tour = new tour();
                MessageBox.Show(work.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(work.ErrorMessage);
            }
            ManageControl();
            this.DataContext = tableau;
        }

        public WorkDoneNoData IsValid()
        {
            string resultString = "";
            int result = 1;
            if (result == 1)
                return WorkDoneNoData.OK;
            else
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, resultString);
        }

        public void Save()
        {
            // The date is read from the picker instead of a binding, so it is copied into the tour
            // here before saving.
            tour.TOUR_DT = DpDatetour.SelectedDate;
            var result = IsValid();

            if (result.IsOk)
            {
                // Saves the tour first and then the tableau, both with the same context. Their
                // results are not checked before the dialog closes.
                divisionService.Savetour(DbContext, tour, false);
                divisionService.Savetableau(DbContext, tableau);
                DialogResult = true;
                Close();
            }
            else
            {
                MessageBox.Show(MiteroRes.Form_Invalid + "\n" + result.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                App.Logger.Error(result.ErrorMessage);
            }
        }

        #region Button Click Event

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Save();
            e.Handled = true;
        }

        private void DpDatetour_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips changes that have no previous date, such as the first value set in Opened when
            // the picker was empty, so only a date that replaces another can trigger the warning.
            if (e.RemovedItems.Count > 0)
            {
                DatePicker dp = sender as DatePicker;
                DateTime? dt = dp?.SelectedDate;
                if (dt != null)
                {
                    if (divisionService.dateTourIsHorsSaison(dt.Value))
                    {
                        MessageBox.Show(MiteroRes.msgWarningDateTour, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }

        #endregion
    }
}
