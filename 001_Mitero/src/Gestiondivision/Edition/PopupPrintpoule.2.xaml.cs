using Mitero.Properties;
using Mitero.UI;
using QuadaVan.Commons;
using QuadaVan.Commons.Tools;
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mitero.Gestiondivision.Edition
{
    /// <summary>
    /// Logique d'interaction pour PopupPrintpoule.xaml
    /// </summary>
    public partial class PopupPrintpoule : Window
    {
        /// <summary>
        /// The listpoule check
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<pouleBean> listpouleCheck;

        /// <summary>
        /// The listpoule and inscriptions
        /// </summary>
        private IEnumerable<KeyValuePair<poule, List<inscriptionBean>>> listpouleInscrToPrint;

        /// <summary>
        /// Initializes a new instance of the <see cref="PopupPrintpoule"/> class.
        /// </summary>
        /// <param name="listpouleinscriptions">The poules with their inscriptions.</param>
        public PopupPrintpoule(IEnumerable<KeyValuePair<poule, List<inscriptionBean>>> listpouleinscriptions)
        {
            InitializeComponent();
            this.listpouleInscrToPrint = listpouleinscriptions;
            // The copies default to 1 so a preview works without typing anything.
            this.TxbNbCopie.Text = "1";

            listpouleCheck = new System.Collections.ObjectModel.ObservableCollection<pouleBean>();

            // on rajoute dans la liste des poules la paramètre (boolean) isCheck pour l'affichage des checkboxs dans le dataGrid
            foreach (var item in listpouleinscriptions)
            {
                // Every pool starts checked; the id is kept so checked rows can be matched back to
                // the pool and inscription pairs.
                pouleBean lis = new pouleBean { IsChecked = true, pouleId = item.Key.POUL_ID, pouleLib = item.Key.POUL_LB };

                listpouleCheck.Add(lis);
            }

            DataGridpoule.ItemsSource = listpouleCheck;
        }

        /// <summary>
        /// Handles the Click event of the BtnApercu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            int nbCopies = 0;

            // Text that is not a number, or a count of zero or less, is rejected before any pool
            // check.
            if (!int.TryParse(this.TxbNbCopie.Text, out nbCopies) || nbCopies <= 0)
            {
                MessageBox.Show(Mitero.Properties.MiteroRes.PDF_Nb_Copie_Invalide, Mitero.Properties.MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                // At least one pool has to be checked; otherwise the PDF would have no pages.
                if (listpouleCheck.Where(pch => pch.IsChecked).Count() < 1)
                {
                    MessageBox.Show(Mitero.Properties.MiteroRes.PDF_poule_Aucune_Selection, Mitero.Properties.MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    // pour obtenir les ids des poules cochés
                    var poulIdsChecked = listpouleCheck.Where(pch => pch.IsChecked).Select(pch => pch.pouleId);
                    // Filtered by POUL_ID and evaluated lazily, so it reflects the checkboxes as
                    // they are when the PDF reads it; duplicate ids would all be included.
                    var linqpoulecheck = listpouleInscrToPrint.Where(item => poulIdsChecked.Contains(item.Key.POUL_ID));

                    var pdf = new PDFRecapPoule(linqpoulecheck) { NbCopies = nbCopies };
                    Mitero.UI.UITools.ExportAndShow(pdf);
                }
            }
        }

        #region s/dé/selection

        /// <summary>
        /// Relies on pouleBean notifying property changes so that the checkboxes in the grid
        /// refresh.
        /// </summary>
        private void HlSelect_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in listpouleCheck)
            {
                item.IsChecked = true;
            }
        }

        private void HlDeselect_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in listpouleCheck)
            {
                item.IsChecked = false;
            }
        }

        #endregion
    }
}
