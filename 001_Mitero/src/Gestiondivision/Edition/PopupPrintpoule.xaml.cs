/*
 * Lets the user choose which poules, each paired with its list of inscriptions, go into a printed
 * PDF recap, and how many copies to make. The constructor keeps the pairs it is given and builds
 * one checkable pouleBean per pair, all checked at first, as the grid's source. The select and
 * deselect links set every check box at once. The preview button checks the copy count and that at
 * least one poule is checked. It then keeps only the pairs whose poule ID is checked and sends
 * them to the PDF export.
 */
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using Mitero.UI;

namespace Mitero.Gestiondivision.Edition
{
    /// <summary>
    /// Logique d'interaction pour PopupPrintpoule.xaml
    /// </summary>
    public partial class PopupPrintpoule : Window
    {
        private ObservableCollection<pouleBean> listpouleCheck;
        /// <summary>
        /// Kept in full so the preview can filter it by the IDs of the checked rows; listpouleCheck
        /// holds only the check state and label of each pair.
        /// </summary>
        private IEnumerable<KeyValuePair<poule, List<inscriptionBean>>> listpouleInscrToPrint;
        public PopupPrintpoule(IEnumerable<KeyValuePair<poule, List<inscriptionBean>>> listpouleinscriptions)
        {
            this.InitializeComponent();
            this.listpouleInscrToPrint = listpouleinscriptions;
            this.TxbNbCopie.Text = "1";

            this.listpouleCheck = new ObservableCollection<pouleBean>();
            foreach (var poule in listpouleinscriptions)
            {
                pouleBean pbCheck = new pouleBean() { IsChecked = true, pouleId = poule.Key.POUL_ID, pouleLib = poule.Key.POUL_LB };
                this.listpouleCheck.Add(pbCheck);
            }

            this.DataGridpoule.ItemsSource = listpouleCheck;
        }

        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {

            int nbCopies;
            // Text such as "0", "-2" or "abc" is refused, so the export always gets at least one
            // copy.
            if (!int.TryParse(this.TxbNbCopie.Text, out nbCopies) || nbCopies <= 0)
            {
                MessageBox.Show(Properties.MiteroRes.PDF_Nb_Copie_Invalide, Properties.MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (this.listpouleCheck.Where(pch => pch.IsChecked).Count() < 1)
            {
                MessageBox.Show(Properties.MiteroRes.PDF_poule_Aucune_Selection, Properties.MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            IEnumerable<long> poulIdsChecked = this.listpouleCheck.Where(pch => pch.IsChecked).Select(pch => pch.pouleId);

            // Pairs are matched by POUL_ID, so two pairs with the same ID are kept or dropped
            // together, and the order of the pairs passed in is preserved.
            UITools.ExportAndShow(new PDFRecapPoule(this.listpouleInscrToPrint.Where(item => poulIdsChecked.Contains(item.Key.POUL_ID))) { NbCopies = nbCopies });
        }

        private void HlSelect_Click(object sender, RoutedEventArgs e)
        {
            foreach (var pb in this.listpouleCheck)
            {
                pb.IsChecked = true;
            }
        }

        private void HlDeselect_Click(object sender, RoutedEventArgs e)
        {
            foreach (var pb in this.listpouleCheck)
            {
                pb.IsChecked = false;
            }
        }
    }
}
