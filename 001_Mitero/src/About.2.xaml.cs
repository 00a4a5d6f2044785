/*
 * Shows the About window with the running assembly's version and a link whose target comes from
 * the resources; opening that link is guarded so a failure only shows a message.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Diagnostics;
using Mitero.Properties;

namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour About.xaml
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            FillComponents();
        }

        public void FillComponents()
        {
            // The executing assembly's Version.ToString() fills the placeholder of the
            // Mitero_Version resource format string.
            LbVersion.Content = string.Format(MiteroRes.Mitero_Version, Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        private void HlMadeBy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(MiteroRes.MadeByUrl);
            }
            catch (Exception ex)
            {
                // Any exception from starting the link is shown in an error box instead of
                // propagating out of the click handler.
                MessageBox.Show(ex.Message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
