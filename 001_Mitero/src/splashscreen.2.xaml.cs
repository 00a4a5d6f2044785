/*
 * Splash window that shows the program version and offers message-box helpers; each helper runs
 * its dialog through the dispatcher of the window held in App._splashScreen, so code on any thread
 * can report errors or ask yes/no questions and wait for the answer.
 */
using Mitero.Properties;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour Splashscreen.xaml
    /// </summary>
    public partial class Splashscreen : Window
    {
        public void ShowMessageError(String message)
        {
            App._splashScreen.Dispatcher.Invoke(() =>
            {
                MessageBox.Show(message, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error); ;
            });
        }

        public bool ShowAnswerMessage(String message)
        {
            bool reponse = false;
            // Invoke is synchronous, so reponse, set inside the lambda on the UI thread, is
            // already assigned when it is returned.
            App._splashScreen.Dispatcher.Invoke(() =>
            {
                if (MessageBox.Show(message, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    reponse = true;
                }
                else
                {
                    reponse = false;
                }
            });
            return reponse;
        }

        public void ShowMessage(String message)
        {
            App._splashScreen.Dispatcher.Invoke(() =>
            {
                MessageBox.Show(message, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information); ;
            });
        }
        public Splashscreen()
        {
            InitializeComponent();
        }

        public void FillComponents()
        {
            // Needs InitializeComponent to have run so that LbVersion exists.
            LbVersion.Content = String.Format(MiteroRes.Mitero_Version, Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

    }
}
