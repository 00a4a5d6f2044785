using System;
using QuadaVan;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using QuadaVan.Models;
using QuadaVan.Services;

namespace Mitero
{
    /// <summary>
    /// Interaction logic for Splashscreen.xaml
    /// </summary>
    public partial class Splashscreen : Window
    {

        /// <summary>
        /// Uses the dispatcher of App._splashScreen, so it can be called from a worker thread.
        /// Invoke blocks the caller until the box is closed.
        /// </summary>
        public void ShowMessageError(string message)
        {
            // Utilisation de Dispatcher.Invoke pour s'assurer que le message s'affiche dans le thread UI
            App._splashScreen.Dispatcher.Invoke(() =>
            {
                MessageBox.Show(message, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);
            });
        }

        public bool ShowAnswerMessage(string message)
        {
            // Written inside the dispatched delegate. Invoke is synchronous, so the answer is set
            // before the return.
            bool reponse = false;
            // Utilisation de Dispatcher.Invoke pour s'assurer que le message s'affiche dans le thread UI
            App._splashScreen.Dispatcher.Invoke(() =>
            {
                var result = MessageBox.Show(message, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                    reponse = true;
                else
                    reponse = false;
            });
            return reponse;
        }
        public void ShowMessage(string message)
        {
            // Utilisation de Dispatcher.Invoke pour s'assurer que le message s'affiche dans le thread UI
            App._splashScreen.Dispatcher.Invoke(() =>
            {
                MessageBox.Show(message, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            });
        }

        public Splashscreen()
        {
            InitializeComponent();
        }
        public void FillComponents()
        {
            // The Mitero_Version resource is used as a format string that receives the assembly
            // version.
            LbVersion.Content = string.Format(Properties.MiteroRes.Mitero_Version, Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

    }
}
