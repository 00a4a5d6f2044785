using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models.Bean;
using QuadaVan.Services;

namespace Mitero.Gestionclub
{
    /// <summary>
    /// Logique d'interaction pour SearchclubForm.xaml
    /// </summary>
    public partial class SearchclubForm : GenericDocument, ISearchTemplateControl, IDocument
    {
        /// <summary>
        /// Static, so the count is shared by every search window in the process and never goes back
        /// down when one closes.
        /// </summary>
        private static int CptNew = 1;

        private clubSearchCriterion clubCriterion;

        /// <summary>
        /// Clubs shown in the results grid.
        /// </summary>
        private List<clubBean> listItemsSource;

        public SearchclubForm()
        {
            InitializeComponent();
        }

        #region Implementation de AbstractSearchControl
        /// <summary>
        /// Bind event to component
        /// </summary>
        private void BindEventsControl()
        {
            this.BtnSearchclub.Click += new System.Windows.RoutedEventHandler(this.BtnSearchclub_Click);
        }

        #endregion

        #region Implements ISearchTemplateControl

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData IsValid()
        {
            return WorkDoneNoData.Build(clubCriterion.IsValid());
        }

        /// <summary>
        /// Searches the clubs.
        /// </summary>
        public void Search()
        {
            // Filtrer les resultats
            var resultClubs = clubService.Searchclub(DbContext, clubCriterion);
            if (resultClubs.IsOk)
            {
                var resultList = UITools.FillDataGrid(DataGridResults, resultClubs.Data);
                if (resultList.IsOk)
                {
                    // With zero rows the empty result still replaces listItemsSource and ItemsSource.
                    listItemsSource = resultList.Data;

                    // Resultats
                    DataGridResults.ItemsSource = listItemsSource;
                }
                else
                {
                    MessageBox.Show(resultList.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(resultList.ErrorMessage);
                }
            }
            else
            {
                MessageBox.Show(resultClubs.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(resultClubs.ErrorMessage);
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            var title = MiteroRes.Search_club;

            // Each call uses up a number: the first window gets the plain title, the second "... -
            // 2", the third "... - 3". Calling GetTitle twice for one window skips a number.
            if (CptNew > 1)
            {
                title += " - " + CptNew.ToString();
            }

            CptNew++;

            return title;
        }

        /// <summary>
        /// Opens the document with a new search criterion.
        /// </summary>
        /// <param name="key">The bean key.</param>
        public void Opened(BeanKey key)
        {
            // A fresh criterion per open. Binding it as DataContext lets the form fields write
            // into it. IsValid and Search dereference clubCriterion, so this must run before
            // either.
            this.clubCriterion = new clubSearchCriterion();
            this.DataContext = this.clubCriterion;
        }

        /// <summary>
        /// Used to bind event for the control
        /// </summary>
        public void Shown()
        {
            // Each call adds another Click handler, so Shown must run once per instance or one
            // click searches several times.
            this.BindEventsControl();
        }

        /// <summary>
        /// Called when [closing]. Is call when user click on close document
        /// </summary>
        /// <returns></returns>
        public bool OnClosing()
        {
            // The search form holds nothing unsaved, so closing is never blocked.
            return true;
        }

        /// <summary>
        /// Determines whether this instance has pending changes.
        /// </summary>
        /// <returns></returns>
        public bool HasPendingChanges()
        {
            return false;
        }

        /// <summary>
        /// Fills the components.
        /// </summary>
        public void FillComponents()
        {
        }

        /// <summary>
        /// Manages the content.
        /// </summary>
        public void ManageContent()
        {
        }

        /// <summary>
        /// Print document
        /// </summary>
        public void Print()
        {
        }

        #endregion

        #region Evenements Form

        /// <summary>
        /// Handles the Click event of the BtnSearchclub control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void BtnSearchclub_Click(object sender, RoutedEventArgs e)
        {
            var resultNotes = IsValid();

            if (resultNotes.IsOk)
            {
                Search();
            }
            else
            {
                MessageBox.Show(MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                App.Logger.Error(resultNotes.ErrorMessage);
            }
        }

        #endregion


        private void FicheclubCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be the text of a whole number, or long.Parse throws.
            // IsNew false opens the existing record rather than a blank one.
            var keyBean = new BeanKey() { IsNew = false, ID = long.Parse(e.Parameter.ToString()), BeanType = EnumBeanType.club };
            (Application.Current.MainWindow as MainWindow).MyDocPanel.OpenOrShowDocument(Mitero.UI.FormType.club_FICHE, keyBean);
            e.Handled = true;
        }

        private void DeleteclubCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var id = long.Parse(e.Parameter.ToString());

            var msgResult = MessageBox.Show(MiteroRes.Msg_Delete_club, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (msgResult == MessageBoxResult.Yes)
            {
                var result = clubService.Deleteclub(DbContext, id);

                if (result.IsOk)
                {
                    // The cached list is edited instead of searching again. List<T> raises no
                    // change notifications, so the grid needs Items.Refresh to drop the row.
                    listItemsSource.Remove(listItemsSource.FirstOrDefault(c => c.ID == id));
                    DataGridResults.Items.Refresh();
                }
                else
                {
                    // A service-level refusal is shown as a warning and any other failure as an
                    // error. Both are logged.
                    if (result.Status == WorkDoneStatus.SERVICE_ERROR)
                    {
                        MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    App.Logger.Error(result.ErrorMessage);
                }
            }
            // Marked handled whether or not the user confirmed.
            e.Handled = true;
        }

        private void FormSearchclub_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same validate-then-search path as the search button.
            if (e.Key == Key.Enter)
            {
                var resultNotes = IsValid();

                if (resultNotes.IsOk)
                {
                    Search();
                }
                else
                {
                    MessageBox.Show(MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    App.Logger.Error(resultNotes.ErrorMessage);
                }
            }
        }
    }
}
