/*
 * Edits two parameter records, the search limit and the licensee-check URL. Opened creates a
 * context, loads both records through ParameterService and binds them as the DataContext. The save
 * button checks that the search limit is an integer, then saves through the same context. Closing
 * the window disposes that context, so Opened must run before saving or closing.
 */
using System.Windows;
using System.Windows.Controls;

using Mitero.Properties;

using QuadaVan;
using QuadaVan.Models;
using QuadaVan.Commons;
using QuadaVan.Services;
using QuadaVan.Repositories;


namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour Popupparametre.xaml
    /// </summary>
    public partial class Popupparametre : Window
    {
        /// <summary>
        /// Created in Opened and disposed in the Closing handler; this one context serves both
        /// loading and saving.
        /// </summary>
        private miteroEntities DbContext;

        private parametre paramLimitSearch;
        private parametre paramUrlChecklicencie;

        public Popupparametre()
        {
            InitializeComponent();
        }

        public void Opened()
        {
            // Retrieves the DB context 
            this.DbContext = ContextManager.GetDbContext();

            // Starts null; each failed load appends a newline and its error, so any text here
            // means at least one record could not be loaded.
            string result = null;

            // Gets the Limit Search parameter
            WorkDone<parametre> workDoneLimitSearch = ParameterService.GetParameterByCode(this.DbContext, Constant.parametre_LIMIT_SEARCH);
            if (workDoneLimitSearch.IsOk)
            {
                paramLimitSearch = workDoneLimitSearch.Data;
            }
            else
            {
                result += "\n" + workDoneLimitSearch.ErrorMessage;
                App.Logger.Error(workDoneLimitSearch.ErrorMessage);
            }

            // Gets the Url Check licencie parameter
            WorkDone<parametre> workDoneUrlChecklicencie = ParameterService.GetParameterByCode(this.DbContext, Constant.parametre_URL_CHECK_LICENCIE);
            if (workDoneUrlChecklicencie.IsOk)
            {
                paramUrlChecklicencie = workDoneUrlChecklicencie.Data;
            }
            else
            {
                result += "\n" + workDoneUrlChecklicencie.ErrorMessage;
                App.Logger.Error(workDoneUrlChecklicencie.ErrorMessage);
            }

            if (string.IsNullOrWhiteSpace(result))
            {
                // Set only when both loads succeed; otherwise the error box is shown and nothing
                // is bound.
                this.DataContext = new { paramLimitSearch, paramUrlChecklicencie };
            }
            else
            {
                MessageBox.Show(result, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void parametreWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.DbContext.Dispose();
        }

        private void BtnSaveparametre_Click(object sender, RoutedEventArgs e)
        {
            // Checks Data
            int limitsearchNumber = 0;
            string result = null;

            // A missing search-limit record skips this check; otherwise PARM_LB must parse as an
            // int: "50" or "-3" passes, "abc" fails and keeps the window open.
            if (paramLimitSearch != null && !int.TryParse(paramLimitSearch.PARM_LB, out limitsearchNumber))
            {
                result += "\n" + MiteroRes.Error_Limit_Search_Not_Numeric;
            }


          
            

            // Saves data
            if (string.IsNullOrWhiteSpace(result))
            {
                // Save receives the context the records were loaded from, not the records
                // themselves.
                ParameterService.Save(this.DbContext);

                this.Close();
            }
            else
            {
                MessageBox.Show(result, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
