/*
 * Settings dialog that edits a search-limit parameter stored in the database, the theme, the
 * display size and the order of game cards. Opened must be called after construction and before
 * the window closes, because it creates the DbContext that the Closing handler disposes and the
 * save button writes through. Saving checks that the limit is numeric, then persists the parameter
 * through ParameterService and the appearance through AppearanceManager.
 */
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Services;
using Mitero.UI.Theming;
using System.ComponentModel;
using System.Windows;

namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour popupparametre.xaml
    /// </summary>
    public partial class Popupparametre : Window
    {
        /// <summary>
        /// Owned by this window: created in Opened and disposed in parametreWindow_Closing.
        /// </summary>
        private miteroEntities DbContext;
        private parametre paramLimitSearch;

        public Popupparametre()
        {
            InitializeComponent();
        }

        public void Opened()
        {
            DbContext = ContextManager.GetDbContext();

            // On charge le paramètre LimitSearch                
            string errMsg = null;
            var resParamLimitSearch = ParameterService.GetParameterByCode(DbContext, Constant.parametre_LIMIT_SEARCH);
            if (resParamLimitSearch.IsOk)
            {
                // Kept for the UI binding and for the numeric check when saving.
                this.paramLimitSearch = resParamLimitSearch.Data;
            }
            else
            {
                // errMsg starts as null, so concatenation gives "\n" followed by the message.
                errMsg += "\n" + resParamLimitSearch.ErrorMessage;
                App.Logger.Error(resParamLimitSearch.ErrorMessage);
            }

            if (string.IsNullOrWhiteSpace(errMsg))
            {
                // Mise à dispo des data pour l'UI
                this.DataContext = new
                {
                    paramLimitSearch = this.paramLimitSearch,
                };
            }
            else
            {
                // On failure the DataContext is left unset, but the appearance combo boxes below
                // are still filled.
                MessageBox.Show(errMsg, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Thème
            CbTheme.SelectedValue = AppearanceManager.Theme;
            CbDisplaySize.SelectedValue = AppearanceManager.DisplaySize;

            // Ordre d'affichage des fiches de partie
            CbOrdreFichesPartie.SelectedValue = UI.UITools.IsOrdreFichesDecoupe ? "Decoupe" : "Lecture";

        }

        private void parametreWindow_Closing(object sender, CancelEventArgs e)
        {
            DbContext.Dispose();
        }

        private void BtnSaveparametre_Click(object sender, RoutedEventArgs e)
        {
            int parsedParam = 0;
            string errMsg = null;
            // If the parameter failed to load, it is null and the check is skipped. A value such
            // as "50" passes, while "abc" or "" is rejected.
            if (paramLimitSearch != null && !int.TryParse(paramLimitSearch.PARM_LB, out parsedParam))
            {
                errMsg += "\n" + Properties.MiteroRes.Error_Limit_Search_Not_Numeric;
            }

            if (string.IsNullOrWhiteSpace(errMsg))
            {
                // On sauvegarde
                ParameterService.Save(DbContext);
                // Falls back to the current theme when nothing is selected or the selection is not
                // a string.
                var newTheme = CbTheme.SelectedValue as string ?? AppearanceManager.Theme;
                var newDisplaySize = CbDisplaySize.SelectedValue as string ?? AppearanceManager.DisplaySize;
                // Ordre d'affichage des fiches de partie : persisté hors base (user setting)
                Properties.Settings.Default.OrdreFichesPartie =
                    (CbOrdreFichesPartie.SelectedValue as string) ?? Properties.Settings.Default.OrdreFichesPartie;
                AppearanceManager.Save(newTheme, newDisplaySize);
                // Only a change between dark and light triggers the notice. Two themes that
                // resolve to the same darkness show nothing.
                if (AppearanceManager.ResolveIsDark(newTheme) != AppearanceManager.IsDark)
                {
                    MessageBox.Show(this, "Le nouveau thème sera appliqué au prochain démarrage de MITERO.",
                        Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                Close();
            }
            else
            {
                // On a validation error the window stays open so the value can be corrected.
                MessageBox.Show(errMsg, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }


    }
}
