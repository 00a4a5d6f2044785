/*
 * Code-behind for an export popup: the user picks an export kind (package or "parties seules"),
 * picks one element of that kind from a list filled from the database, chooses a target text file,
 * and runs the matching text exporter, whose result rows appear in a grid. Opened must run first.
 * It fetches the database context, queues FillComponents, and hooks the type combo so that each
 * change reloads the element list. FillComponents builds the shared ExportParameter and the three
 * observable collections and binds them to the controls. BtnExport_Click reads Type, Path and
 * ExportId from the ExportParameter set as DataContext, and nothing in this file assigns them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.Win32;
using QuadaVan;
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.Txt;
using QuadaVan.Exchange.Models;
using QuadaVan.Services;

namespace Mitero.Exchange.Export
{
    /// <summary>
    /// Logique d'interaction pour PopupExportCentral.xaml
    /// </summary>
    public partial class PopupExportCentral
    {
        /// <summary>
        /// Set in Opened and passed to both list queries in ChangeElementItemsSource.
        /// </summary>
        private QuadaVan.Models.miteroEntities DbContext { get; set; }

        /// <summary>
        /// Created in FillComponents and made the window's DataContext; holds the user's current
        /// export choices.
        /// </summary>
        private ExportParameter EParameter { get; set; }

        /// <summary>
        /// Two fixed entries whose Tag is the EnumTypeExport value they stand for.
        /// </summary>
        private ObservableCollection<ComboBoxItem> TypeExportItemsSource { get; set; }

        /// <summary>
        /// Each entry carries the element's id in Tag and its label in Content; refilled whenever
        /// the export type changes.
        /// </summary>
        private ObservableCollection<ComboBoxItem> ElementItemsSource { get; set; }

        /// <summary>
        /// Rows shown in DataGridExport; cleared at the start of each export.
        /// </summary>
        private ObservableCollection<ExchangeResultDefault> LogItemsSource { get; set; }

        public PopupExportCentral()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the element list for the current EParameter.Type: package ids and labels for
        /// package, tableau ids and full labels for partieS_SEULES, and an empty list when Type is
        /// null. When a service call reports failure, its message is shown and the list stays
        /// empty.
        /// </summary>
        private void ChangeElementItemsSource()
        {
            // Cleared first so that entries of the previous type never remain next to the new
            // ones.
            this.ElementItemsSource.Clear();

            if (this.EParameter.Type == EnumTypeExport.package)
            {
                QuadaVan.Commons.WorkDone<IEnumerable<QuadaVan.Models.package>> result = QuadaVan.Services.divisionService.GetAllpackage(this.DbContext);
                if (result.IsOk)
                {
                    foreach (QuadaVan.Models.package packageEntity in result.Data)
                    {
                        this.ElementItemsSource.Add(new ComboBoxItem() { Tag = packageEntity.PKG_ID, Content = packageEntity.PKG_LB });
                    }
                }
                else
                {
                    MessageBox.Show(result.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            else if (this.EParameter.Type == EnumTypeExport.partieS_SEULES)
            {
                QuadaVan.Commons.WorkDone<IEnumerable<QuadaVan.Models.Bean.divisionBean>> result = QuadaVan.Services.divisionService.GetAlltableau(this.DbContext);
                if (result.IsOk)
                {
                    foreach (QuadaVan.Models.Bean.divisionBean tableauEntity in result.Data)
                    {
                        this.ElementItemsSource.Add(new ComboBoxItem() { Tag = tableauEntity.IdTab, Content = tableauEntity.FulltableauLibelle });
                    }
                }
                else
                {
                    MessageBox.Show(result.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
        }

        public void BindEventToControl()
        {
            this.ComboTypeExport.SelectionChanged += this.ComboTypeExport_SelectionChanged;
        }

        public void Opened()
        {
            this.DbContext = QuadaVan.ContextManager.GetDbContext();

            // Queued at Render priority, so the collections and DataContext are built after the
            // current dispatcher work rather than inside Opened itself.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                this.FillComponents();
            }));

            // Hooked right after queuing; until the queued FillComponents has run,
            // ElementItemsSource and EParameter are still null.
            this.BindEventToControl();
        }

        /// <summary>
        /// Replaces every collection and the parameter object, so calling it again drops all
        /// selections and log rows.
        /// </summary>
        public void FillComponents()
        {
            this.EParameter = new ExportParameter();
            this.TypeExportItemsSource = new ObservableCollection<ComboBoxItem>();
            this.ElementItemsSource = new ObservableCollection<ComboBoxItem>();
            this.LogItemsSource = new ObservableCollection<ExchangeResultDefault>();

            this.TypeExportItemsSource.Add(new ComboBoxItem() { Tag = EnumTypeExport.package, Content = Mitero.Properties.MiteroRes.package });
            this.TypeExportItemsSource.Add(new ComboBoxItem() { Tag = EnumTypeExport.partieS_SEULES, Content = Mitero.Properties.MiteroRes.parties_Seules });

            this.ComboTypeExport.ItemsSource = this.TypeExportItemsSource;
            this.ComboElement.ItemsSource = this.ElementItemsSource;
            this.DataGridExport.ItemsSource = this.LogItemsSource;

            this.DataContext = this.EParameter;
        }

        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = Mitero.Properties.MiteroRes.Txt_Filter;
            dlg.AddExtension = true;

            // The suggested file name comes from the selected element's text with spaces turned
            // into underscores, e.g. "Hall A" becomes "Hall_A" inside the resource format.
            dlg.FileName = string.Format(Mitero.Properties.MiteroRes.Export_Txt_FileName
                                                                , this.ComboElement.Text.Replace(' ', '_'));

            // ShowDialog returns a nullable bool; only an explicit OK updates the path, and
            // cancelling leaves the old text.
            if (dlg.ShowDialog() == true)
            {
                this.TxtFileUpload.Text = dlg.FileName;
            }
        }

        private void ComboTypeExport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deferred rather than run inline, so the reload reads EParameter.Type after the
            // current selection change has been handled.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                this.ChangeElementItemsSource();
            }));
        }

        /// <summary>
        /// Runs the exporter chosen by EParameter.Type for the element in ExportId and writes its
        /// result rows to the log grid. A missing ExportId or Type only shows a warning, and an
        /// exporter failure shows its error message; in each of these cases the grid stays empty.
        /// </summary>
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            this.LogItemsSource.Clear();
            IEnumerable<ExchangeResultDefault> exchangeResultDefaultEntities = null;

            if (this.EParameter.ExportId != null)
            {
                if (this.EParameter.Type == EnumTypeExport.package)
                {
                    // The cast holds because ExportId was checked for null just above.
                    ExportTxtpackage exportTxtpackage = new ExportTxtpackage(this.EParameter.Path, (long)this.EParameter.ExportId);
                    QuadaVan.Commons.WorkDone<IEnumerable<ExchangeResultDefault>> result = exportTxtpackage.ExecuteExport();

                    if (result.IsOk)
                    {
                        exchangeResultDefaultEntities = result.Data;
                    }
                    else
                    {
                        MessageBox.Show(result.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                }
                else if (this.EParameter.Type == EnumTypeExport.partieS_SEULES)
                {
                    ExportTxtpartieSeule exportTxtpartieSeule = new ExportTxtpartieSeule(this.EParameter.Path, (long)this.EParameter.ExportId);
                    QuadaVan.Commons.WorkDone<IEnumerable<ExchangeResultDefault>> result = exportTxtpartieSeule.ExecuteExport();

                    if (result.IsOk)
                    {
                        exchangeResultDefaultEntities = result.Data;
                    }
                    else
                    {
                        MessageBox.Show(result.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                }
                else
                {
                    if (this.EParameter.Type == null)
                    {
                        MessageBox.Show(Mitero.Properties.MiteroRes.Error_Export_Type_Empty, Mitero.Properties.MiteroRes.MessageBox_Title
                                                                            , MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            else
            {
                MessageBox.Show(Mitero.Properties.MiteroRes.Error_Export_ExportId_Empty, Mitero.Properties.MiteroRes.MessageBox_Title
                                                                    , MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // Still null when any check or the export failed, so the grid is only filled on
            // success.
            if (exchangeResultDefaultEntities != null)
            {
                foreach (ExchangeResultDefault exchangeResultDefaultEntity in exchangeResultDefaultEntities)
                {
                    this.LogItemsSource.Add(exchangeResultDefaultEntity);
                }
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Nullable members let the form represent "nothing chosen yet"; BtnExport_Click tests
        /// ExportId and Type for null before exporting.
        /// </summary>
        internal class ExportParameter
        {
            public EnumTypeExport? Type { get; set; }

            public string Path { get; set; }

            public long? ExportId { get; set; }
        }

        /// <summary>
        /// Used both as the Tag values of the type combo and as the switch in
        /// ChangeElementItemsSource and BtnExport_Click.
        /// </summary>
        internal enum EnumTypeExport
        {
            package,
            partieS_SEULES
        }
    }
}
