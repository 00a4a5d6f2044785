/*
 * Dialog for editing the database connection. Load binds a working copy of the connection info,
 * the radio buttons swap in local or remote defaults, and the buttons test or save it. Saving
 * writes the connection string and restarts the application. Closing asks whether to save, revert
 * or keep the edits, and any close that goes ahead rechecks the connection and shuts the
 * application down if it is still invalid. Load must run before the window closes, since the
 * closing handler reads the connection info.
 */
using Mitero.Properties;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mitero.UI.Tools
{
    /// <summary>
    /// Interaction logic for ConnectStringInputWindow.xaml
    /// </summary>
    public partial class ConnectStringInputWindow : Window
    {
        /// <summary>
        /// This is the working copy bound as DataContext. Load and each radio handler rebind
        /// DataContext when they replace it.
        /// </summary>
        private ConnectStringInfo connectStringInfo;

        public ConnectStringInputWindow()
        {
            InitializeComponent();
        }

        public void Load(ConnectStringInfo pConnectStringInfo)
        {
            if(pConnectStringInfo == null)
            {
                pConnectStringInfo = new ConnectStringInfo();
            }
            // Editing a clone leaves the caller's object unchanged. IsModified is cleared so an
            // untouched form closes without a prompt.
            connectStringInfo = (ConnectStringInfo)pConnectStringInfo.Clone();
            connectStringInfo.IsModified = false;

            DataContext = connectStringInfo;

            ShowHideField(connectStringInfo.LocalServer);
        }

        private WorkDoneNoData ValidateConnection()
        {
            // Incomplete input fails before any connection attempt and reports the info's own
            // error text.
            if (!connectStringInfo.IsCorrectlyFilled)
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, connectStringInfo.Error);

            Cursor = Cursors.Wait;
            WorkDoneNoData wd = ContextManager.CheckMITERODatabaseConnection(connectStringInfo);
            Cursor = Cursors.Arrow;

            // Any failure of the check is reported with one generic configuration message, not the
            // underlying error.
            if (wd.IsOk)
                return WorkDoneNoData.OK;
            else
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, MiteroRes.DatabaseConnexion_Configuration_Error);
        }

        private bool TestConnection()
        {
            WorkDoneNoData wd = ValidateConnection();

            if (wd.IsOk)
            {
                MessageBox.Show(MiteroRes.DatabaseConnexion_Configuration_OK, Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return true;
            }
            else
            {
                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        private bool SaveConnection()
        {
            WorkDoneNoData wd = UITools.SaveConnectionString(connectStringInfo);

            if (wd.IsOk)
            {
                MessageBox.Show(MiteroRes.MiteroDataBaseConfigurationOK_MiteroRestart, Title, MessageBoxButton.OK, MessageBoxImage.Information);
                // A saved connection relaunches the application's own executable and then shuts
                // this instance down without confirmation.
                System.Diagnostics.Process.Start(Application.ResourceAssembly.Location);
                App.ShutdownWithoutConfirmation();
                return true;
            }
            else
            {
                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(wd.ErrorMessage);
                return false;
            }

        }

        private void BtnTestConnexion_Click(object sender, RoutedEventArgs e)
        {
            TestConnection();
        }

        private void BtnSaveConnexion_Click(object sender, RoutedEventArgs e)
        {
            // The save button validates first, so this path never saves an unreachable or
            // incomplete connection.
            WorkDoneNoData wd = ValidateConnection();

            if (wd.IsOk)
            {
                if (SaveConnection())
                {
                    // The flag is cleared before Close so the closing handler does not ask about
                    // unsaved changes; it still validates the connection.
                    connectStringInfo.IsModified = false;
                    Close();
                }
            }
            else
            {
                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(wd.ErrorMessage);
            }
        }

        private void ConnectstringConfigurationWindow_Closing(object sender, CancelEventArgs e)
        {
            if (connectStringInfo.IsModified)
            {
                // Yes tests and then saves, and a failure at either step keeps the window open.
                // Cancel keeps it open. No reverts to the connection string stored in the
                // settings.
                MessageBoxResult result = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                switch (result)
                {
                    case MessageBoxResult.Cancel:
                        e.Cancel = true;
                        return;
                    case MessageBoxResult.Yes:
                        if (TestConnection())
                        {
                            if (!SaveConnection())
                                e.Cancel = true;
                        }
                        else
                            e.Cancel = true;
                        break;
                    default:
                        // The reverted info is not rebound as DataContext; it is what the check
                        // below validates.
                        connectStringInfo = ConnectStringInfo.Parse(Mitero.Properties.Settings.Default.ConnectString);
                        break;
                }
            }

            // Reached on every close not cancelled above. An invalid connection here shuts the
            // application down.
            if (e.Cancel)
                return;

            if (!ValidateConnection().IsOk)
            {
                MessageBox.Show(MiteroRes.MiteroDataBaseConfigurationNOTOK_MiteroRestart, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.ShutdownWithoutConfirmation();
            }
        }

        private void RbLocal_Clicked(object sender, RoutedEventArgs e)
        {
            // Choosing local discards the current entries and uses the local defaults.
            connectStringInfo = ConnectStringInfo.GetLocalDefaultConnectStringInfo();
            connectStringInfo.Name = "Connexion locale";

            DataContext = connectStringInfo;

            ShowHideField(connectStringInfo.LocalServer);
        }

        private void RbDistant_Clicked(object sender, RoutedEventArgs e)
        {
            // Choosing remote starts from an empty connection info with only its name and
            // LocalServer set.
            connectStringInfo = new ConnectStringInfo();
            connectStringInfo.Name = "Connexion distante";
            connectStringInfo.LocalServer = false;

            DataContext = connectStringInfo;

            ShowHideField(connectStringInfo.LocalServer);
        }

        private void ShowHideField(bool pLocalConnexion)
        {
            // Local connections hide login, password, port and instance. The matching radio button
            // is also checked, so Load shows the right choice.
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
