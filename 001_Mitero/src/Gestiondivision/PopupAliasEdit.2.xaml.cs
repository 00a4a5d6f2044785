/*
 * Edits the alias and round date of one tableau in a dialog. Opened loads the tableau with the
 * caller's context, takes its tour and fills an empty alias with the division code. It then
 * adjusts the layout and binds the tableau as DataContext. Save copies the picked date onto the
 * tour, saves the tour and then the tableau through divisionService, and closes with DialogResult
 * true. The context comes from the caller and is not disposed here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Mitero.UI;
using QuadaVan.Models;
using QuadaVan.Services;
using QuadaVan.Models.Bean;
using QuadaVan.Commons;
using Mitero.Properties;

using static QuadaVan.Models.EnumLib;
using QuadaVan.Commons.Enum;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour PopupAliasEdit.xaml
    /// </summary>
    public partial class PopupAliasEdit : Window
    {

        #region Variables

        /// <summary>
        /// Supplied by the caller in Opened, then used again by Save.
        /// </summary>
        miteroEntities DbContext;
        /// <summary>
        /// Set by Opened, from the loaded tableau or, when loading fails, to new empty objects, so
        /// later code finds them non-null.
        /// </summary>
        tableau tableau;
        tour tour;
        #endregion

        #region constructeur

        /// <summary>
        /// constructeur par defaut
        /// </summary>
        public PopupAliasEdit()
        {
            InitializeComponent();
        }


        #endregion



        #region Metier
        private void ManageControl()
        {
            // The group and round rows show only for a criterium epreuve. A tour with no division,
            // as after a failed load, takes the collapsed branch. The window height changes with
            // the number of visible rows.
            if (tour.division != null && tour.division.epreuve.EPRV_FG.Equals(QuadaVan.Commons.Constant.FG_epreuve_CRITERIUM))
            {
                LbGroup.Visibility = Visibility.Visible;
                TbkGroup.Visibility = Visibility.Visible;
                Lbtour.Visibility = Visibility.Visible;
                Tbktour.Visibility = Visibility.Visible;
                Height = 172;

            }
            else
            {
                LbGroup.Visibility = Visibility.Collapsed;
                TbkGroup.Visibility = Visibility.Collapsed;
                Lbtour.Visibility = Visibility.Collapsed;
                Tbktour.Visibility = Visibility.Collapsed; 
                Height = 145;
            }
        }
        public void Opened(miteroEntities bdd, long id)
        {
            DbContext = bdd;

            WorkDone<tableau> reply = divisionService.GettableauById(DbContext, id);

            if (reply.IsOk)
            {
                tableau = reply.Data;
                tour = tableau.tour;
                // Setting the date here raises SelectedDateChanged. The handler below ignores the
                // change when there was no previous date.
                DpDatetour.SelectedDate = tour.TOUR_DT;

                // An empty or whitespace alias is prefilled with the division code before binding,
                // so the bound field shows it. The entity keeps this value only if Save runs.
                if (string.IsNullOrWhiteSpace(tableau.TAB_ALIAS))
                {
                    tableau.TAB_ALIAS = tour.division.DIV_CD;
                }
            }
            else
            {
                tableau = new tableau();
                tour = new tour();
                MessageBox.Show(reply.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(reply.ErrorMessage);
            }

            // Runs after either branch so the layout matches the tour. DataContext is set last,
            // once tableau holds its final object.
            ManageControl();
            
            DataContext = tableau;

        }
        public WorkDoneNoData IsValid()
        {
            bool ret = true;
            string messErr = "";
            if(ret)
                return WorkDoneNoData.OK;
            else
                return WorkDoneNoData.BuildError(WorkDoneStatus.AddBrakingError, messErr);
        }
        public void Save()
        {
            // The date is not bound, so it reaches the tour only here, before the check and the
            // saves.
            tour.TOUR_DT = DpDatetour.SelectedDate;
            
            WorkDoneNoData reply = IsValid();

            if (reply.IsOk)
            {
                // The tour is saved first and then the tableau. After that the dialog closes with
                // DialogResult true.
                divisionService.Savetour(DbContext, tour, false);
                divisionService.Savetableau(DbContext, tableau);
                DialogResult = true;
                Close();
            }
            else
            {
                MessageBox.Show(MiteroRes.Form_Invalid + "\n" + reply.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                App.Logger.Error(reply.ErrorMessage);
            }

        }

        #endregion

        #region Event
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Save();
            // Marks the click as handled after Save, which may already have closed the window.
            e.Handled = true;
        }

        #endregion

        private void DpDatetour_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker dp;
            // RemovedItems is empty when the picker had no date before, so only a change from an
            // existing date reaches the off-season check.
            if (e.RemovedItems.Count > 0 && (dp = sender as DatePicker) != null)
            {
                // A cleared date gets no warning. A date that divisionService reports as
                // off-season shows a warning but is still kept.
                if (dp.SelectedDate != null && divisionService.dateTourIsHorsSaison((DateTime)dp.SelectedDate))
                    MessageBox.Show(MiteroRes.msgWarningDateTour, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
