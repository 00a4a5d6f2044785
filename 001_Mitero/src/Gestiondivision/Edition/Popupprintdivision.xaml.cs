/*
 * Shows a print dialog for two division reports: ED 309, an Excel list of the inscriptions of an
 * epreuve, and ED 116, a PDF of the parties of one licence holder. The caller passes a database
 * context and must call Opened, which creates the Parameter object, fills the report and epreuve
 * lists, hides the dependent fields and sets Parameter as DataContext. The selection handlers read
 * the user's choices from Parameter rather than from the combo boxes. Each choice reveals the next
 * fields and reloads the list that depends on it, in the chain report, epreuve, division, tour,
 * group. The preview button then reads Parameter to build the chosen export.
 */
using QuadaVan.Models;
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.Xls;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using QuadaVan.Commons;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using System;
using Mitero.UI;
using Mitero.Properties;

namespace  Mitero.Gestiondivision.Edition
{
    /// <summary>
    /// Logique d'interaction pour PopupPrintdivision.xaml
    /// </summary>
    public partial class PopupPrintdivision : Window
    {
       
        /// <summary>
        /// Supplied by the caller and used for every service query made here; the window never
        /// creates it.
        /// </summary>
        private miteroEntities dbContext;
        #region private class
        /// <summary>
        /// Holds the user's choices. TypeEdition is null until a report is picked, and tourId
        /// receives the Tag of a tour item, which is the tour ID rather than a bean.
        /// </summary>
        internal class PopupPrintdivisionParameter
        {
            public EnumPopupPrintdivision? TypeEdition { get; set; }

            public epreuveBean epreuve { get; set; }

            public divisionBean division { get; set; }
            public long? tourId { get; set; }

            public divisionBean Group { get; set; }

            public string NumLicence { get; set; }

            public PopupPrintdivisionParameter() { }
        }
        #endregion
        /// <summary>
        /// Null until Opened runs, and every handler dereferences it, so Opened must be called
        /// before the window is used.
        /// </summary>
        private PopupPrintdivisionParameter Parameter { get; set; }
          public PopupPrintdivision(miteroEntities pDbContext)
        {
          
            this.InitializeComponent();
            this.dbContext = pDbContext;
                
        }

          public void Opened()
          {
              // Parameter must exist before FillComponent sets the combo sources, because setting
              // a source can raise a selection handler that reads Parameter.
              this.Parameter = new  PopupPrintdivisionParameter();
              this.FillComponent();

              this.ManageContent();

              //Manage le DataContext
              this.DataContext = Parameter ;
          }

          /// <summary>
          /// Leaves only the report selector visible as the starting state; the file path controls
          /// stay hidden until Changeepreuve shows them.
          /// </summary>
          public void ManageContent()
          {
              this.CbSelectepreuve.Visibility = Visibility.Hidden;
              this.LblSelectepreuve.Visibility = Visibility.Hidden;
              this.CbSelectdivision.Visibility = Visibility.Hidden;
              this.LblSelectdivision.Visibility = Visibility.Hidden;
              this.CbSelecttour.Visibility = Visibility.Hidden;
              this.LblSelecttour.Visibility = Visibility.Hidden;
              this.CbSelectGroup.Visibility = Visibility.Hidden;
              this.LblSelectGroup.Visibility = Visibility.Hidden;
              this.TxbNmLicence.Visibility = Visibility.Hidden;
              this.LblNmLicence.Visibility = Visibility.Hidden;
              this.LblParcourir.Visibility = Visibility.Hidden;
              this.TxtParcourir.Visibility = Visibility.Hidden;
              this.BtnParcourir.Visibility = Visibility.Hidden;
          }


          public void FillComponent()
          {
              List<ComboBoxItem> listEnumPrint = new List<ComboBoxItem>();

              // Each item's Tag carries the enum value and its Content carries the localized
              // label.
              listEnumPrint.Add(new ComboBoxItem() { Tag = EnumPopupPrintdivision.ED_309_LISTES_DES_INSCRITS_D_UNE_epreuve, Content = Properties.MiteroRes.Edition_ED_309_Listes_Des_Inscrits_D_Une_epreuve }); 
              listEnumPrint.Add(new ComboBoxItem() { Tag = EnumPopupPrintdivision.ED_116_LISTES_DES_partieS_D_UN_licencie, Content = Properties.MiteroRes.Edition_ED_116_Listes_Des_parties_D_Un_Licencié }); 
              
              CbSelectEdition.ItemsSource = listEnumPrint;


              WorkDone<IEnumerable<QuadaVan.Models.Bean.epreuveBean>> workEpreuve = QuadaVan.Services.divisionService.GetAllepreuveBean(this.dbContext );
              // If the query fails, the epreuve list stays empty and no message is shown.
              if (workEpreuve.IsOk)
              {
                  List<ComboBoxItem> cbbItems = new List<ComboBoxItem>();
                  cbbItems.AddRange(workEpreuve.Data.Select(epreuve  => new ComboBoxItem() { Tag = epreuve, Content = epreuve.epreuveLibelle }));

                  CbSelectepreuve.ItemsSource = cbbItems;
              }
          }

          /// <summary>
          /// Shows the epreuve selector and hides the division, tour, group and licence fields. If
          /// an epreuve is already chosen, Changeepreuve runs again so the layout matches the newly
          /// chosen report.
          /// </summary>
          private void CbSelectEdition_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
                  this.CbSelectepreuve.Visibility = Visibility.Visible;
                  this.LblSelectepreuve.Visibility = Visibility.Visible;
                  this.CbSelectdivision.Visibility = Visibility.Hidden;
                  this.LblSelectdivision.Visibility = Visibility.Hidden;
                  this.CbSelecttour.Visibility = Visibility.Hidden;
                  this.LblSelecttour.Visibility = Visibility.Hidden;
                  this.CbSelectGroup.Visibility = Visibility.Hidden;
                  this.LblSelectGroup.Visibility = Visibility.Hidden;
                  this.TxbNmLicence.Visibility = Visibility.Hidden;
                  this.LblNmLicence.Visibility = Visibility.Hidden;

               if (this.Parameter.epreuve != default(epreuveBean))
                  this.Changeepreuve();
          }

          /// <summary>
          /// For ED 116, a criterium epreuve shows division, tour, group and licence fields, and
          /// any other epreuve shows only division and licence. For any other report, including
          /// none, only the file path controls are shown. For example, ED 309 with any epreuve
          /// shows the path controls and leaves the division fields hidden.
          /// </summary>
          private void Changeepreuve()
          {
              if (this.Parameter.TypeEdition == EnumPopupPrintdivision.ED_116_LISTES_DES_partieS_D_UN_licencie)
              {
                  if (this.Parameter.epreuve.epreuveFlag == QuadaVan.Commons.Constant.FG_epreuve_CRITERIUM)
                  {
                      this.CbSelectdivision.Visibility = Visibility.Visible;
                      this.LblSelectdivision.Visibility = Visibility.Visible;
                      this.CbSelecttour.Visibility = Visibility.Visible;
                      this.LblSelecttour.Visibility = Visibility.Visible;
                      this.CbSelectGroup.Visibility = Visibility.Visible;
                      this.LblSelectGroup.Visibility = Visibility.Visible;
                      this.TxbNmLicence.Visibility = Visibility.Visible;
                      this.LblNmLicence.Visibility = Visibility.Visible;
                  }
                  else
                  {
                      this.CbSelectdivision.Visibility = Visibility.Visible;
                      this.LblSelectdivision.Visibility = Visibility.Visible;
                      this.CbSelecttour.Visibility = Visibility.Hidden;
                      this.LblSelecttour.Visibility = Visibility.Hidden;
                      this.CbSelectGroup.Visibility = Visibility.Hidden;
                      this.LblSelectGroup.Visibility = Visibility.Hidden;
                      this.TxbNmLicence.Visibility = Visibility.Visible;
                      this.LblNmLicence.Visibility = Visibility.Visible;
                  }

                  // The division list is reloaded only for ED 116, from the currently chosen
                  // epreuve.
                  WorkDone<IEnumerable<divisionBean>> workLstdivision = QuadaVan.Services.divisionService.SearchdivisionBean(this.dbContext, this.Parameter.epreuve );
                  if (workLstdivision.IsOk)
                  {
                      List<ComboBoxItem> cbbItems = new List<ComboBoxItem>();
                      cbbItems.AddRange(workLstdivision.Data.Select(div => new ComboBoxItem() { Tag = div, Content = div.divisionLibelle }));

                      CbSelectdivision.ItemsSource = cbbItems;
                  }

                  LblParcourir.Visibility = Visibility.Hidden;
                  TxtParcourir.Visibility = Visibility.Hidden;
                  BtnParcourir.Visibility = Visibility.Hidden;
              }
              else
              {
                  LblParcourir.Visibility = Visibility.Visible;
                  TxtParcourir.Visibility = Visibility.Visible;
                  BtnParcourir.Visibility = Visibility.Visible;
              }

          }

          private void CbSelectepreuve_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              this.Changeepreuve();
          }

          /// <summary>
          /// Rebuilds the tour list on every division change. When no division is chosen or the
          /// query fails, the list becomes empty, which clears tours left from an earlier division.
          /// </summary>
          private void CbSelectdivision_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              List<ComboBoxItem> tourItems = new List<ComboBoxItem>();
              if (this.Parameter.division != default(divisionBean))
              {
                  WorkDone<IEnumerable<divisionBean>> worktours = QuadaVan.Services.divisionService.GettoursByIddivision(this.dbContext, this.Parameter.division.ID);
                  if (worktours.IsOk)
                  {
                      // The Tag holds Idtour, so the bound tourId receives the numeric ID.
                      tourItems.AddRange(worktours.Data.Select(tour => new ComboBoxItem() { Tag = tour.Idtour, Content = tour.tour }));
                  }
              }
              CbSelecttour.ItemsSource = tourItems;
          }

          /// <summary>
          /// Rebuilds the group list in the same way from the chosen tour ID, and empties it when
          /// no tour is chosen or the query fails.
          /// </summary>
          private void CbSelecttour_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              List<ComboBoxItem> groupItems = new List<ComboBoxItem>();
              if (this.Parameter.tourId.HasValue)
              {
                  WorkDone<IEnumerable<divisionBean>> workGroupe = QuadaVan.Services.divisionService.GetGroupesByIdtour(this.dbContext, this.Parameter.tourId.Value);
                  if (workGroupe.IsOk)
                  {
                      groupItems.AddRange(workGroupe.Data.Select(group => new ComboBoxItem() { Tag = group, Content = group.LibGroupedivision }));
                  }
              }
              CbSelectGroup.ItemsSource = groupItems;
          }

          private void BtnApercu_Click(object sender, RoutedEventArgs e)
          {
              IFileExport export = null;
              // Without a file path, only ED 116 goes on, because it shows a PDF instead of
              // writing a file; ED 309 or no report returns silently.
              if (this.TxtParcourir.Text == "" || this.TxtParcourir == null)
              {
                  if (this.Parameter.TypeEdition != EnumPopupPrintdivision.ED_116_LISTES_DES_partieS_D_UN_licencie)
                  {
                      return;
                  }
              }
              switch (this.Parameter.TypeEdition)
              {
                  case EnumPopupPrintdivision.ED_116_LISTES_DES_partieS_D_UN_licencie:

                      //check Param
                      if (string.IsNullOrEmpty(this.Parameter.NumLicence))
                      {
                          MessageBox.Show(Mitero.Properties.MiteroRes.Error_Nm_Licence_Empty, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                          return;
                      }

                      // A group is required only for a criterium epreuve, since other epreuves use
                      // the division itself.
                      if (this.CbSelectGroup.SelectedItem == null && this.Parameter.epreuve.epreuveFlag == QuadaVan.Commons.Constant.FG_epreuve_CRITERIUM)
                      {
                          MessageBox.Show(Mitero.Properties.MiteroRes.Error_Group_Selected, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                          return;
                      }


                      // Example: for a criterium the chosen group bean is reported on; for any
                      // other epreuve the chosen division bean is used.
                      divisionBean div = this.Parameter.epreuve.epreuveFlag == QuadaVan.Commons.Constant.FG_epreuve_CRITERIUM ? this.Parameter.Group : this.Parameter.division;

                      // The export receives its arguments as an object array, division bean first
                      // and licence number second, and always prints one copy.
                      export = new PDFListePartiesJoueur(this.dbContext, new object[] { div, this.Parameter.NumLicence }) { NbCopies = 1 };

                      if (export != null)
                      {
                          UITools.ExportAndShow(export);
                      }

                      break;
                  case EnumPopupPrintdivision.ED_309_LISTES_DES_INSCRITS_D_UNE_epreuve:
                      // Then each inscription is fetched again by its ID to reach its tour's
                      // division and read the DIV_BL_CORPO flag, which costs one service call per
                      // inscription.
                      WorkDone<IEnumerable<QuadaVan.Models.Bean.inscriptionBean>> workListInscrits = QuadaVan.Services.divisionService.GetAllinscriptionOfepreuve(this.dbContext, this.Parameter.epreuve.ID);
                      Dictionary<long, bool> dictionaryIsCorpo = new Dictionary<long, bool>();
                      foreach (var item in workListInscrits.Data.ToList())
                      {
                          long idInscr = item.ID;
                          bool isCorpo = Convert.ToBoolean(QuadaVan.Services.divisionService.GetinscriptionById(this.dbContext, idInscr).Data.tour.division.DIV_BL_CORPO);
                          if (isCorpo)
                          {
                              // Dictionary.Add throws if the same inscription ID appears twice in
                              // the list.
                              dictionaryIsCorpo.Add(idInscr, true);
                          }
                          else
                          {
                              dictionaryIsCorpo.Add(idInscr, false);
                          }
                      }


                      if (this.TxtParcourir.Text != "" && this.TxtParcourir.Text != null)
                      {
                          // Writes the workbook to the path chosen with BtnParcourir under the
                          // "ed309" name, passing the per-inscription corpo map.
                          UITools.ExportExcel2(workListInscrits.Data, TxtParcourir.Text, null, "ed309", false,false,dictionaryIsCorpo);
                      }

                      break;
                  default:
                      break;
              }
          }
          private void BtnParcourir_Click(object sender, RoutedEventArgs e) {
              // Uses the Windows Forms dialog and compares the string form of its DialogResult
              // with "OK". Cancelling leaves the previous path unchanged.
              var dlg = new System.Windows.Forms.OpenFileDialog();
              dlg.Filter = "Tous les fichiers Excel (*.xlsx) |*.xlsx";
              dlg.AddExtension = true;
              if (dlg.ShowDialog().ToString().Equals("OK")) {
                  this.TxtParcourir.Text = dlg.FileName;
              }
          }
    }
}
