/*
 * Search screen for club records, hosted as a document in the main window's panel. Opened creates
 * a clubSearchCriterion and makes it the DataContext, so the bound fields fill it in. Shown then
 * wires the search button; both the button and the Return key validate the criterion and call
 * Search. Search asks clubService for matches using the document's DbContext and shows them in
 * DataGridResults. Row commands open a club form or delete the club, using the id passed as the
 * command parameter.
 */
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Services;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using QuadaVan.Models.Entities;
using Mitero.UI.Interface;
using Mitero.UI;
using Mitero.UI.Custom;
using QuadaVan.Models.Bean;
using QuadaVan.Constants;
using System.Windows.Input;
using Mitero.Properties;

namespace Mitero.Gestionclub
{
    /// <summary>
    /// Logique d'interaction pour SearchclubForm.xaml
    /// </summary>
    public partial class SearchclubForm : GenericDocument, ISearchTemplateControl
    {
        /// <summary>
        /// Static, so every instance of this form shares one counter used to number the titles.
        /// </summary>
        private static int CptNew = 1;

        #region Attributs

        /// <summary>
        /// Stays null until Opened runs, and IsValid reads it, so Opened must come before any
        /// search.
        /// </summary>
        private clubSearchCriterion clubCriterion = null;
        /// <summary>
        /// Rows currently shown in the grid; the delete command removes entries from this same
        /// list.
        /// </summary>
        List<clubBean> listItemsSource = null;


        #endregion

        #region Constructeur

        public SearchclubForm()
        {
            InitializeComponent();

        }

        #endregion

        #region Methodes

        private void BindEventsControl()
        {

            this.BtnSearchclub.Click += this.BtnSearchclub_Click;
        }

        public WorkDoneNoData IsValid()
        {
            // Validity comes only from the criterion's own IsValid, wrapped in a WorkDoneNoData.
            WorkDoneNoData data = WorkDoneNoData.Build(clubCriterion.IsValid());
            return data;
        }

        public void Search()
        {

            // Search does no validation of its own; both callers run IsValid first.
            var workdone = QuadaVan.Services.clubService.Searchclub(this.DbContext, clubCriterion);

            if (workdone.IsOk)
            {
                // The grid is filled through UITools, and the list it returns is kept as the
                // grid's source.
                var result = UITools.FillDataGrid(this.DataGridResults, workdone.Data);
                if (result.IsOk)
                {
                    // An empty result also replaces the previous search's rows in the grid and
                    // listItemsSource.
                    if (result.Data != null)
                    {
                        this.listItemsSource = result.Data;
                        this.DataGridResults.ItemsSource = listItemsSource;
                    }
                }
                else
                {
                    MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(result.ErrorMessage);
                }
            }
            else
            {
                // Service failures are shown to the user and also logged.
                MessageBox.Show(workdone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workdone.ErrorMessage);
            }
        }



        public string GetTitle()
        {
            string title = MiteroRes.Search_club;
            // Worked example: the first call returns the resource title alone and raises CptNew to
            // 2; the next call returns the title followed by " - 2".
            if (CptNew > 1)
            {
                title += " " + "-" + " " + CptNew;
            }

            CptNew++;

            return title;
        }

        public void Opened(BeanKey key)
        {
            // Each opening starts from a new, empty criterion; the key argument is not used.
            clubCriterion = new clubSearchCriterion();
            this.DataContext = clubCriterion;
        }

        public void Shown()
        {
            BindEventsControl();
        }

        public bool OnClosing()
        {
            // Closing is never blocked.
            bool result = true;

            return result;
        }

        public bool HasPendingChanges()
        {
            // A search form keeps no edits, so it always reports no pending changes.
            bool result = false;

            return result;
        }

        public void FillComponents()
        {

        }

        public void ManageContent()
        {

        }

        public void Print()
        {
        }
        #endregion

        #region Events

        private void BtnSearchclub_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as the Return key handler: an invalid criterion only shows the Form_Empty
            // message and logs the error.
            WorkDoneNoData data = this.IsValid();
            if (data.IsOk)
            {
                this.Search();
            }
            else
            {
                MessageBox.Show(MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                App.Logger.Error(data.ErrorMessage);
            }
        }

        #endregion

        #region Commands 



        private void FicheclubCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BeanKey key = new BeanKey();
            key.IsNew = false;
            // The parameter's text must be a number; long.Parse throws otherwise.
            key.ID = long.Parse(e.Parameter.ToString());
            key.BeanType = QuadaVan.Commons.EnumBeanType.club;

            (Application.Current.MainWindow as MainWindow).MyDocPanel.OpenOrShowDocument(FormType.FormclubForm, key);
            e.Handled = true;
        }

        private void DeleteclubCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            long id = long.Parse(e.Parameter.ToString());
            // Answering No leaves the grid as it is, but the command is still marked handled.
            MessageBoxResult result = MessageBox.Show(MiteroRes.Msg_Delete_club, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                WorkDoneNoData data = QuadaVan.Services.clubService.Deleteclub(this.DbContext, id);
                if (data.IsOk)
                {
                    // Removes the row the command came from, or the selected row when the source
                    // carries no row. List<T> raises no change notice, so Items.Refresh
                    // is what updates the grid.
                    clubBean deleted = (e.OriginalSource as FrameworkElement)?.DataContext as clubBean ?? this.DataGridResults.SelectedItem as clubBean;
                    this.listItemsSource.Remove(deleted);
                    this.DataGridResults.Items.Refresh();
                }
                else
                {
                    // A constraint error is shown as a warning and any other failure as an error;
                    // both are logged and the row stays in the grid.
                    if (data.Status == WorkDoneStatus.ConstraintError)
                    {
                        MessageBox.Show(data.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        MessageBox.Show(data.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    App.Logger.Error(data.ErrorMessage);
                }
            }

            e.Handled = true;
        }




        #region KeyDowns


        private void FormSearchclub_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return starts a search; other keys pass through untouched.
            if (e.Key == Key.Return)
            {
                WorkDoneNoData data = this.IsValid();
                if (data.IsOk)
                {
                    this.Search();
                }
                else
                {
                    MessageBox.Show(MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    App.Logger.Error(data.ErrorMessage);
                }
            }
        }
        #endregion


        #endregion



    }
}
