/*
 * Lets the user edit, test and save a database connection description in a WPF window. Load clones
 * the given info, or a new one, and sets the copy as DataContext. The radio-button handlers
 * replace that copy with a local default or an empty remote one, and ShowHideField shows or hides
 * the credential, port and instance fields to match. Testing and saving both go through
 * ValidateConnection, which checks that the info is filled in and then tries the connection. A
 * successful save writes the settings, starts a new process of the application and shuts the
 * current one down, and closing the window always ends with another validation.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Mitero.UI.Tools
{
    /// <summary>
    /// Logique d'interaction pour ConnectStringInputWindow.xaml
    /// </summary>
    public partial class ConnectStringInputWindow : Window
    {
        /// <summary>
        /// Working copy that the form is bound to; every handler reads or replaces this one
        /// instance, and Load must run before any of them since they use it without a null check.
        /// </summary>
        private QuadaVan.Commons.ConnectStringInfo connectStringInfo;

        public ConnectStringInputWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Init the data to use
        /// </summary>
        public void Load(QuadaVan.Commons.ConnectStringInfo pConnectStringInfo)
        {
            if (pConnectStringInfo == null)
            {
                pConnectStringInfo = new QuadaVan.Commons.ConnectStringInfo();
            }
            // Cloning leaves the caller's object untouched while the user edits, and resetting
            // IsModified makes the copy start as unmodified so the closing prompt reflects only
            // later edits.
            connectStringInfo = (QuadaVan.Commons.ConnectStringInfo)pConnectStringInfo.Clone();
            connectStringInfo.IsModified = false;
            DataContext = connectStringInfo;
            // Brings the radio buttons and visible fields in line with the loaded LocalServer
            // flag.
            ShowHideField(connectStringInfo.LocalServer);
        }

        /// <summary>
        /// Check connection
        /// </summary>
        private QuadaVan.Commons.WorkDoneNoData ValidateConnection()
        {
            // Incomplete input fails at once with the info's own Error text, without contacting
            // the database.
            if (!connectStringInfo.IsCorrectlyFilled)
            {
                return QuadaVan.Commons.WorkDoneNoData.BuildError(QuadaVan.Commons.WorkDoneStatus.CheckError, connectStringInfo.Error);
            }

            Cursor = Cursors.Wait;
            var lCheckRes = QuadaVan.ContextManager.CheckMITERODatabaseConnection(connectStringInfo);
            Cursor = Cursors.Arrow;

            if (lCheckRes.IsOk)
            {
                return QuadaVan.Commons.WorkDoneNoData.OK;
            }
            else
            {
                // Any failed database check is reported with a fixed resource message, not with
                // the detail carried by lCheckRes.
                return QuadaVan.Commons.WorkDoneNoData.BuildError(QuadaVan.Commons.WorkDoneStatus.CheckError, Mitero.Properties.MiteroRes.DatabaseConnexion_Configuration_Error);
            }
        }

        /// <summary>
        /// Test connection
        /// </summary>
        private bool TestConnection()
        {
            // Shows a message in both cases and returns whether the connection worked, so the
            // Closing handler can decide whether to go on to saving.
            var lCheckRes = ValidateConnection();
            if (lCheckRes.IsOk)
            {
                _ = MessageBox.Show(Mitero.Properties.MiteroRes.DatabaseConnexion_Configuration_OK, Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return true;
            }

            _ = MessageBox.Show(lCheckRes.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }

        /// <summary>
        /// Save connection in Configuration file.
        /// </summary>
        private bool SaveConnection()
        {
            // Writing is delegated to UITools.SaveConnectionString and no connection check happens
            // here, so callers validate before calling.
            var lCheckRes = UITools.SaveConnectionString(connectStringInfo);
            if (lCheckRes.IsOk)
            {
                _ = MessageBox.Show(Mitero.Properties.MiteroRes.MiteroDataBaseConfigurationOK_MiteroRestart, Title, MessageBoxButton.OK, MessageBoxImage.Information);

                //we restart mitero
                _ = Process.Start(Application.ResourceAssembly.Location);
                // After a new instance is started from the entry assembly location, the current
                // one shuts down, so a true result is followed by application exit rather than
                // further use of this window.
                Application.Current.Shutdown();
                return true;
            }

            // On failure the error is both shown and logged, and false lets the caller keep the
            // window open.
            _ = MessageBox.Show(lCheckRes.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            App.Logger.Error(lCheckRes.ErrorMessage);
            return false;
        }

        /// <summary>
        /// HAndle buttonTest click
        /// </summary>
        private void BtnTestConnexion_Click(object sender, RoutedEventArgs e)
        {
            _ = TestConnection();
        }

        /// <summary>
        /// Handle button save click
        /// </summary>
        private void BtnSaveConnexion_Click(object sender, RoutedEventArgs e)
        {
            // Validating first means a configuration that cannot connect is never written; such
            // failures are shown and logged here because SaveConnection is not reached.
            var lCheckRes = ValidateConnection();

            if (lCheckRes.IsOk)
            {
                if (SaveConnection())
                {
                    // Clearing IsModified before Close keeps the Closing handler from asking about
                    // saving again.
                    connectStringInfo.IsModified = false;
                    Close();
                }
            }
            else
            {
                _ = MessageBox.Show(lCheckRes.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(lCheckRes.ErrorMessage);
            }
        }

        /// <summary>
        /// Clsoing event
        /// </summary>
        private void ConnectstringConfigurationWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only unsaved edits trigger the Yes/No/Cancel prompt.
            if (connectStringInfo.IsModified)
            {
                var lRes = MessageBox.Show(Mitero.Properties.MiteroRes.Form_Modified, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (lRes)
                {
                    case MessageBoxResult.Yes:
                        // Yes tests and then saves; if either step fails, e.Cancel keeps the
                        // window open so the user can correct the input.
                        if (TestConnection())
                        {
                            if (!SaveConnection())
                            {
                                //we stop closing the windows
                                e.Cancel = true;
                            }
                        }
                        else
                        {
                            //we stop closing the windows
                            e.Cancel = true;
                        }
                        break;

                    case MessageBoxResult.Cancel:
                        e.Cancel = true;
                        return;

                    default:
                        // Any answer other than Yes or Cancel discards the edits by reparsing the
                        // connection string stored in the application settings.
                        connectStringInfo = QuadaVan.Commons.ConnectStringInfo.Parse(Mitero.Properties.Settings.Default.ConnectString);
                        break;
                }
            }

            // Reached after Yes, after discarding or when nothing was modified, since only Cancel
            // returns early; if the resulting connection fails validation, the application shuts
            // down after an error message.
            var lCheckRes = ValidateConnection();

            if (!lCheckRes.IsOk)
            {
                _ = MessageBox.Show(Mitero.Properties.MiteroRes.MiteroDataBaseConfigurationNOTOK_MiteroRestart, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Manage the local connexion choice
        /// </summary>
        private void RbLocal_Clicked(object sender, RoutedEventArgs e)
        {
            // Replaces the working copy with the local default, dropping values typed earlier;
            // assigning DataContext again makes the form show the new object.
            connectStringInfo = QuadaVan.Commons.ConnectStringInfo.GetLocalDefaultConnectStringInfo();
            connectStringInfo.Name = "Connexion locale";
            DataContext = connectStringInfo;
            ShowHideField(connectStringInfo.LocalServer);
        }

        /// <summary>
        /// Handle the disstant connexion choice
        /// </summary>
        private void RbDistant_Clicked(object sender, RoutedEventArgs e)
        {
            // Starts from an empty info with LocalServer forced to false, then rebinds so the
            // remote fields appear empty.
            connectStringInfo = new QuadaVan.Commons.ConnectStringInfo();
            connectStringInfo.Name = "Connexion distante";
            connectStringInfo.LocalServer = false;
            DataContext = connectStringInfo;
            ShowHideField(connectStringInfo.LocalServer);
        }

        /// <summary>
        /// Show or Hide specific control depending to the connextion type 
        /// </summary>
        private void ShowHideField(bool pLocalConnexion)
        {
            // Local connections hide login, password, port and instance; setting IsChecked also
            // keeps the radio buttons consistent when this is called from Load.
            if (pLocalConnexion)
            {
                RbLocal.IsChecked = true;
                LabelLogin.Visibility = Visibility.Collapsed;
                TxtLogin.Visibility = Visibility.Collapsed;
                LabelPassword.Visibility = Visibility.Collapsed;
                TxtPassword.Visibility = Visibility.Collapsed;
                LabelPort.Visibility = Visibility.Collapsed;
                TxtPortDeConnexion.Visibility = Visibility.Collapsed;
                LabelInstance.Visibility = Visibility.Collapsed;
                TxtInstance.Visibility = Visibility.Collapsed;
            }
            else
            {
                RbDistant.IsChecked = true;
                LabelLogin.Visibility = Visibility.Visible;
                TxtLogin.Visibility = Visibility.Visible;
                LabelPassword.Visibility = Visibility.Visible;
                TxtPassword.Visibility = Visibility.Visible;
                LabelPort.Visibility = Visibility.Visible;
                TxtPortDeConnexion.Visibility = Visibility.Visible;
                LabelInstance.Visibility = Visibility.Visible;
                TxtInstance.Visibility = Visibility.Visible;
            }
        }
    }
}
