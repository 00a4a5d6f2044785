/*
 * Shows the running program's version in a label and offers two links that open web pages through
 * the shell. If a page cannot be launched, the exception message appears in an error box and the
 * window stays open.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Mitero.Properties;

namespace Mitero
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because LbVersion only exists once the XAML has
            // been loaded.
            FillComponents();
        }

        public void FillComponents()
        {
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
                MessageBox.Show(ex.Message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void HlMentionsLegales_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This address is fixed in code, unlike the made-by link, which is read from
                // MiteroRes.
                Process.Start("https://www.federation.example/mentions-legales/");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
