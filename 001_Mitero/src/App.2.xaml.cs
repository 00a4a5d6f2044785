/*
 * Starts the WPF application. On startup it sets installation mode from the first argument, shows
 * a splash window on its own UI thread, then builds and shows the main window, closes the splash,
 * and loads the main window's context and identifiers. The splash thread and the main thread share
 * the static _splashScreen. Unhandled dispatcher exceptions are logged and end the application,
 * and on exit the session temp folder is removed.
 */
using log4net;
using QuadaVan.Services;
using Syncfusion.Licensing;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using Mitero.Properties;

namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static Splashscreen _splashScreen { get; set; }
        public static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MiteroRes.ApplicationName);
        public static string CurrentSessionTempFolder { get; set; }

        public static string INSTALL_ARG = "installation";
        public static bool IsInstallation { get; private set; } 

        public App() : base()
        {
            SyncfusionLicenseProvider.RegisterLicense("SYNCFUSION_LICENSE_KEY");
            InitializeComponent();
        }


        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // A first argument that contains the install word anywhere turns installation mode on,
            // not only an exact match; later arguments are ignored.
            if (e.Args != null && e.Args.Length != 0 && !string.IsNullOrEmpty(e.Args[0]) &&  e.Args[0].Contains(INSTALL_ARG))
            {
                IsInstallation = true;
            }
            ShowSplashScreen();

            var mainWindow = new MainWindow();

            mainWindow.Show();
            CloseSplashScreen();
            mainWindow.LoadContext();
            IdentityService.InitializeIDs();
        }

        private void ShowSplashScreen()
        {
            var splashReady = new ManualResetEvent(false);
            // The splash gets its own STA thread and dispatcher loop, so it keeps painting while
            // the main thread builds the main window.
            var thread = new Thread(() =>
            {
                _splashScreen = new Splashscreen();
                _splashScreen.FillComponents();
                _splashScreen.Show();
                splashReady.Set();
                _splashScreen.Cursor = Cursors.Wait;
                // This blocks until CloseSplashScreen shuts the splash dispatcher down; only then
                // does the next line ask the application's dispatcher to bring the main window to
                // the front.
                Dispatcher.Run();

                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => System.Windows.Application.Current.MainWindow.Activate()));
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Waits for the signal set right after Show, so _splashScreen is assigned before
            // CloseSplashScreen can read it.
            splashReady.WaitOne();
        }

        private void CloseSplashScreen()
        {
            
            if (_splashScreen != null)
            {
                // The calls go through the splash dispatcher because the window belongs to the
                // splash thread; InvokeShutdown then ends that loop so the thread can finish.
                _splashScreen.Dispatcher.Invoke(new Action(() => _splashScreen.Cursor = Cursors.Arrow));
                _splashScreen.Dispatcher.Invoke(new Action(() => _splashScreen.Close()));
                _splashScreen.Dispatcher.InvokeShutdown();
            }
        }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Error(MiteroRes.Error_UnhandledException, e.Exception);
            MessageBox.Show(e.Exception.Message + "\n" + MiteroRes.Error_Close, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            Application.Current.Shutdown();
            // Marking the exception handled keeps WPF from also treating it as fatal, so the
            // shutdown requested above runs instead.
            e.Handled = true;
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(CurrentSessionTempFolder))
                {
                    // The folder is deleted recursively; any failure is only logged, so exit is
                    // not interrupted.
                    Directory.Delete(CurrentSessionTempFolder, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
