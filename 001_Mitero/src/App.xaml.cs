/*
 * Startup, error handling and shutdown for the WPF application. The constructor logs unhandled
 * AppDomain exceptions, registers UI helpers and sets the default font and text mode for every
 * Window. At startup it reads the install flag, shows a splash screen on its own STA thread, shows
 * the main window, closes the splash and then loads the main window's context and IDs. Dispatcher
 * exceptions are logged and shown to the user, who keeps working unless the error calls for
 * closing the application. On exit the session temp folder is deleted.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using log4net;
using Mitero.Properties;
using QuadaVan.Services;
using Syncfusion.Licensing;
using Fluent;
using Mitero.UI.Component;
using Mitero.UI.Theming;

namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static readonly ILog Logger = LogManager.GetLogger(MiteroRes.ApplicationName);

        /// <summary>
        /// Set on the splash thread and read on the main thread; stays null when the splash could
        /// not be created.
        /// </summary>
        public static Splashscreen _splashScreen { get; set; }
        public static String INSTALL_ARG = "installation";
        /// <summary>
        /// Three errors, each within five seconds of the one before, force the application to
        /// close.
        /// </summary>
        private const Int32 MaxRepeatedErrors = 3;
        private static readonly TimeSpan RepeatedErrorWindow = TimeSpan.FromSeconds (5);
        /// <summary>
        /// Set only once Application_Startup has finished, so any error raised before that closes
        /// the application.
        /// </summary>
        private Boolean _isStarted;
        /// <summary>
        /// Showing a MessageBox keeps messages flowing, so another exception can arrive while the
        /// dialog is open; these flags make such exceptions only get logged.
        /// </summary>
        private Boolean _isReportingError;
        private Boolean _isClosingAfterError;
        private Int32 _recentErrorCount;
        private DateTime _lastErrorTime;

        public static String CurrentSessionTempFolder { get; set; }
        public static Boolean IsInstallation { get; private set; }
        /// <summary>
        /// The flag is set before Shutdown, so it is already true while windows close.
        /// </summary>
        public static void ShutdownWithoutConfirmation () {
            CloseWithoutConfirmation = true;
            Application.Current.Shutdown ();
        }
        public static Boolean CloseWithoutConfirmation { get; set; }

        public App()
        {
            //Manage unhandled Exception
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => Logger.Error (MiteroRes.Error_UnhandledException, e.ExceptionObject as Exception);
            // Ending the Windows session sets the same flag as ShutdownWithoutConfirmation.
            SessionEnding += (sender, e) => CloseWithoutConfirmation = true;
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            AppearanceManager.RegisterHandlers ();
            SmoothScrolling.Register ();
            DataGridCellCopy.Register ();

            InitializeComponent();

            Fluent.RibbonLocalization.Current.LocalizationMap["fr"] = typeof(MiteroRibbonLocalization);
            Fluent.RibbonLocalization.Current.LocalizationMap["fr-FR"] = typeof(MiteroRibbonLocalization);
            Fluent.RibbonLocalization.Current.Localization = new MiteroRibbonLocalization();

            // Runs after InitializeComponent because FindResource needs the application resources
            // loaded.
            TextElement.FontFamilyProperty.OverrideMetadata (typeof (Window), new FrameworkPropertyMetadata (FindResource ("Mitero.FontFamily")));
            TextElement.FontSizeProperty.OverrideMetadata (typeof (Window), new FrameworkPropertyMetadata (FindResource ("Mitero.FontSize")));
            // Inherits makes child elements of each window take Display mode too.
            TextOptions.TextFormattingModeProperty.OverrideMetadata (
                typeof (Window),
                new FrameworkPropertyMetadata (TextFormattingMode.Display, FrameworkPropertyMetadataOptions.Inherits)
            );
        }

        private void Application_Startup (Object sender, StartupEventArgs e)
        {
            // Only the first argument is checked, and a substring match is enough, so an argument
            // such as "/installation" also sets the flag.
            if (e.Args?.Length > 0 && !String.IsNullOrEmpty (e.Args [0]) && e.Args [0].Contains (INSTALL_ARG)) IsInstallation = true;

            ShowSplashScreen ();

            var _mainWindows = new MainWindow ();
            _mainWindows.Show ();

            CloseSplashScreen ();

            _mainWindows.LoadContext ();

            IdentityService.InitializeIDs ();

            _isStarted = true;
        }

        private void ShowSplashScreen () {
            // Makes the main thread wait until the splash is shown or has failed, so _splashScreen
            // is settled before CloseSplashScreen reads it.
            var splashReady = new ManualResetEventSlim (false);
            var thread = new Thread (() => {
                try {
                    _splashScreen = new Splashscreen ();
                    _splashScreen.FillComponents ();
                    _splashScreen.Show ();
                    _splashScreen.Cursor = Cursors.Wait;
                    splashReady.Set ();
                    // Blocks while the splash thread's message loop runs, until InvokeShutdown in
                    // CloseSplashScreen; the main window is then activated through the application
                    // dispatcher.
                    System.Windows.Threading.Dispatcher.Run ();
                    Application.Current.Dispatcher.Invoke (() => Application.Current.MainWindow.Activate ());
                } catch (Exception exception) {
                    Logger.Error (exception);
                    // On failure the waiting thread is still released, so startup goes on without
                    // a splash.
                    _splashScreen = null;
                    splashReady.Set ();
                }
            });

            // Only the UI thread can own UI objects, everything else is asynchroneous
            thread.SetApartmentState (ApartmentState.STA);
            thread.Start ();
            splashReady.Wait ();
        }

        private void CloseSplashScreen () {
            if (_splashScreen != null) {
                // The splash window belongs to its own thread, so it can only be changed through
                // its Dispatcher.
                _splashScreen.Dispatcher.Invoke (() => _splashScreen.Cursor = Cursors.Arrow);
                _splashScreen.Dispatcher.Invoke (() => _splashScreen.Close ());
                //Closing the window does not terminate the pump
                _splashScreen.Dispatcher.InvokeShutdown ();
            }
        }

        private void Application_DispatcherUnhandledException (Object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
            Logger.Error (MiteroRes.Error_UnhandledException, e.Exception);
            // Marking the exception handled keeps the application alive; closing happens only
            // through the explicit shutdown below.
            e.Handled = true;

            if (_isReportingError || _isClosingAfterError) return;

            _isReportingError = true;
            try {
                // Clears any wait cursor left by the action that failed.
                Mouse.OverrideCursor = null;

                if (MustCloseAfter (e.Exception)) {
                    MessageBox.Show (e.Exception.Message + "\n" + MiteroRes.Error_Close,
                        MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    // Set before shutdown so exceptions raised while closing are only logged.
                    _isClosingAfterError = true;
                    ShutdownWithoutConfirmation ();
                    return;
                }

                MessageBox.Show (e.Exception.Message + "\n\nL'action n'a pas abouti, mais MITERO reste ouvert. Vérifiez le résultat avant de continuer.",
                    MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            } finally {
                _isReportingError = false;
            }
        }

        private Boolean MustCloseAfter (Exception exception)
        {
            DateTime now = DateTime.Now;
            // _lastErrorTime starts at its default, so the first error counts 1. Errors at 0 s, 3
            // s and 6 s count 1, 2 and 3, which closes the application; an error 7 s after the
            // previous one resets the count to 1.
            _recentErrorCount = now - _lastErrorTime < RepeatedErrorWindow ? _recentErrorCount + 1 : 1;
            _lastErrorTime = now;

            if (!_isStarted || _recentErrorCount >= MaxRepeatedErrors) return true;

            // Walks the InnerException chain, so a DbException wrapped in another exception still
            // forces closing.
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                if (current is OutOfMemoryException || current is DataException || current is DbException) return true;
            }

            return false;
        }

        private void Application_Exit (Object sender, ExitEventArgs e) {
            try {
                // The folder is deleted with all its contents; a failure is logged and does not
                // stop the exit.
                if (!String.IsNullOrEmpty (CurrentSessionTempFolder)) System.IO.Directory.Delete (CurrentSessionTempFolder, true);
            }
            catch (Exception exception) { Logger.Error (exception); }
        }
    }
}
