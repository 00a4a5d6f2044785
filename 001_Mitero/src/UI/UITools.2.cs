/*
 * Static WPF helpers that show query results in grids, swap images, save the connection string,
 * pad version strings, walk the visual tree and produce Excel files. The Excel exports share one
 * path: a template workbook is copied under a timestamped name into the session's temp folder,
 * EPPlus opens the copy, a band of columns on the target sheet is cleared, a header goes in row 1
 * and one row per item from row 2, then the copy is saved and opened with Process.Start.
 * ExportAndShow does the same for any IFileExport and manages the wait cursor around the export.
 * FillDataGrid and SaveConnectionString return failures as WorkDone results instead of throwing
 * them.
 */
using log4net;
using Microsoft.Win32;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Mitero.Properties;
using QuadaVan.Commons;
using QuadaVan.Exchange.Export;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static QuadaVan.Utilities.Constants;

namespace Mitero.UI
{
    /// <summary>
    /// Has only static members and keeps no state of its own. The UI state it touches is
    /// Mouse.OverrideCursor, and it reads Global.mustRefreshListDivisions.
    /// </summary>
    public static class UITools
    {
        #region FillDataGrid
        /// <summary>
        /// Shortcut that turns on the empty-result message box. The four-argument overload does the
        /// work.
        /// </summary>
        public static WorkDone<List<E>> FillDataGrid<E>(DataGrid parDataGrid, IEnumerable<E> parDataSource)
        {
            var result = FillDataGrid(parDataGrid, parDataSource, true, true);
            return result;
        }

        /// <summary>
        /// Same as the shortcut above, but the caller can turn off the empty-result message box.
        /// </summary>
        public static WorkDone<List<E>> FillDataGrid<E>(DataGrid parDataGrid, IEnumerable<E> parDataSource, bool isShowMsgNoResult)
        {
            var result = FillDataGrid(parDataGrid, parDataSource, isShowMsgNoResult, true);
            return result;
        }

        /// <summary>
        /// Turns the source into a list once, makes the grid visible when the list has rows, and
        /// returns the list in a WorkDone for the caller to use. The grid's items are not set here.
        /// An empty source leaves the grid's visibility as it was and shows an information box
        /// unless that is turned off.
        /// </summary>
        public static WorkDone<List<E>> FillDataGrid<E>(DataGrid parDataGrid, IEnumerable<E> parDataSource, bool isShowMsgNoResult, bool isChangeCursor)
        {
            WorkDone<List<E>> resultFill = null;

            List<E> resultList = null;

            try
            {
                // ToList enumerates the source at this point. A deferred query therefore runs
                // here, and any exception it throws is caught below, including the one for a null
                // source.
                resultList = parDataSource.ToList();

                if (resultList.Count > 0)
                {
                    parDataGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    // No message appears while Global.mustRefreshListDivisions is set, so an empty
                    // result during a refresh pass opens no dialog.
                    if (isShowMsgNoResult && !Global.mustRefreshListDivisions)
                    {
                        MessageBox.Show(MiteroRes.DataGrid_No_Results, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }

                resultFill = WorkDone<List<E>>.BuildOk(resultList);
            }
            catch (Exception ex)
            {
                // On failure the exception is attached to a Trouble result and also logged. The
                // caller gets a non-null result from both branches.
                resultFill = WorkDone<List<E>>.BuildError(WorkDoneStatus.Trouble, ex);
                App.Logger.Error(MiteroRes.ApplicationName, ex);
            }

            return resultFill;
        }

        #endregion

        /// <summary>
        /// Loads a bitmap from a path or URI string and assigns it to the image. The Uri
        /// constructor throws on a malformed string, and nothing here catches that. EndInit
        /// performs the load.
        /// </summary>
        public static void ChangeImage(Image img, string newImg)
        {
            BitmapImage bmp = new BitmapImage();

            bmp.BeginInit();
            bmp.UriSource = new Uri(newImg, UriKind.RelativeOrAbsolute);

            bmp.EndInit();

            img.Source = bmp;
        }

        #region Save Connection String
        public static WorkDoneNoData SaveConnectionString(ConnectStringInfo pConnectionStringInfo)
        {
            try
            {
                // Upgrade copies user settings saved by a previous application version into the
                // current ones, so those values carry over. The connection string is then
                // overwritten, and Save persists everything.
                Properties.Settings.Default.Upgrade();
                // The stored text is whatever ConnectStringInfo.ToString produces, so that method
                // decides the saved format.
                Properties.Settings.Default.ConnectString = pConnectionStringInfo.ToString();

                Properties.Settings.Default.Save();

                return WorkDoneNoData.OK;
            }
            catch (Exception ex)
            {
                // A failure in Upgrade, in the setter or in Save becomes an Error result. Its
                // message is the localized save-error text, then " : ", then the exception
                // message.
                return WorkDoneNoData.BuildError(WorkDoneStatus.Error, MiteroRes.Save_Error + " : " + ex.Message);
            }
        }
        #endregion


        /// <summary>
        /// Builds a zero-padded string from a dotted version. Each of the first four parts is
        /// left-padded to three characters, and a missing part becomes "000". For example, "1.2.15"
        /// gives "001002015000". Parts after the fourth are dropped, and a part longer than three
        /// characters is kept whole, which makes the result longer. Null or empty input returns
        /// null.
        /// </summary>
        public static String FormatVersion(String version)
        {
            if (String.IsNullOrEmpty(version))
            {
                return null;
            }

            String result = "";

            String[] tableauVersion = version.Split('.');

            for (int i = 0; i < 4; i++)
            {
                String versionPart = tableauVersion.Length <= i ? "000" : tableauVersion[i].PadLeft(3, '0');
                result += versionPart;
            }

            return result;
        }

        /// <summary>
        /// This method finds the first parent of the desired type in the visual tree of this control.
        /// </summary>
        public static T FindVisualParent<T>(UIElement target) where T : UIElement
        {
            // GetParent would throw on null, so this check also ends the recursion once the walk
            // passes the root.
            if (target == null)
            {
                return default(T);
            }

            var parent = VisualTreeHelper.GetParent(target);
            var result = parent as T;

            if (result != null)
            {
                return result;
            }

            // A parent that is not a UIElement arrives here as null, so the search stops and
            // returns null rather than climbing past it.
            return FindVisualParent<T>(parent as UIElement);
        }

        /// <summary>
        /// Runs an export and opens the produced file on success. On failure it shows the error
        /// message and logs it. The wait cursor stays on while the export runs. A null exporter or
        /// a null result does nothing except reset the cursor.
        /// </summary>
        public static void ExportAndShow(IFileExport exportFile)
        {
            if (exportFile != null)
            {
                Mouse.OverrideCursor = Cursors.Wait;

                WorkDone<String> wd = exportFile.ExecuteExport();

                if (wd != null)
                {
                    if (wd.IsOk)
                    {
                        String fullname = wd.Data;

                        // A successful result whose file name is empty, or whose file is not on
                        // disk, is ignored without a message.
                        if (!String.IsNullOrEmpty(fullname) &&
                            File.Exists(fullname))
                        {
                            Process.Start(fullname);
                        }
                    }
                    else
                    {
                        // The cursor is reset before the modal box, so no wait cursor shows while
                        // the error is being read.
                        Mouse.OverrideCursor = Cursors.Arrow;
                        MessageBox.Show(wd.ErrorMessage, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);                    
                        App.Logger.Error(wd.ErrorMessage);
                    }
                }
            }

            // This reset covers the success path, the null-result path and the null-exporter path.
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Writes one row per pair in joueurQualifies into a timestamped copy of the template and
        /// opens it. The first two columns come from elements 0 and 1 of each key array, so every
        /// key needs at least two elements or an IndexOutOfRangeException is thrown. The bean fills
        /// the other columns, and isCorpo chooses between clubCorpo and club.
        /// </summary>
        public static void UpdateExcelQualifies2(String exportFile, IEnumerable<KeyValuePair<Object[], inscriptionBean>> joueurQualifies, Boolean isCorpo)
        {
            // EPPlus requires the license context to be set before a package is created. It is a
            // static setting, and each export sets it again.
            ExcelPackage.LicenseContext = LicenseContext.Commercial;
            // The copy keeps the extension of the template file passed in.
            String filename = String.Format("ed309_{0:yyyyMMdd-hhmmss}{1}", DateTime.Now, Path.GetExtension(exportFile));

            String fullname = Path.Combine(App.CurrentSessionTempFolder, filename);
            // The copy overwrites any file with the same name instead of failing.
            File.Copy(exportFile, fullname, true);

            using (ExcelPackage pkg = new ExcelPackage(new FileInfo(fullname)))
            {
                int line = 2;
                var worksheet = pkg.Workbook.Worksheets[0];

                // Columns A to G of the first sheet are cleared completely, so template content
                // there is removed and columns from H onward are kept.
                worksheet.Cells["A:G"].EntireColumn.Range.Clear();

                worksheet.Cells[1, 1].Value = "Poule";
                worksheet.Cells[1, 2].Value = "Place";
                worksheet.Cells[1, 3].Value = "Dossard";
                worksheet.Cells[1, 4].Value = "Nom";
                worksheet.Cells[1, 5].Value = "Prenom";
                worksheet.Cells[1, 6].Value = "Nb Point";
                worksheet.Cells[1, 7].Value = "Club";

                // Rows are written in the order of the sequence, starting at row 2 under the
                // header.
                List<KeyValuePair<Object[], inscriptionBean>> listValeurs = joueurQualifies.ToList();
                foreach (KeyValuePair<Object[], inscriptionBean> group in listValeurs.ToList())
                {
                    worksheet.Cells[line, 1].Value = group.Key[0];
                    worksheet.Cells[line, 2].Value = group.Key[1];
                    worksheet.Cells[line, 3].Value = group.Value.Dossard;
                    worksheet.Cells[line, 4].Value = group.Value.Nom;
                    worksheet.Cells[line, 5].Value = group.Value.Prenom;
                    worksheet.Cells[line, 6].Value = group.Value.NbPoint;
                    worksheet.Cells[line, 7].Value = isCorpo ? group.Value.clubCorpo : group.Value.club; ;

                    line++;
                }

                // Save writes to the copied file. This method only reads the template, through
                // File.Copy.
                pkg.Save();
            }

            // Process.Start opens the saved copy with the application associated with its
            // extension.
            Process.Start(fullname);
        }

        /// <summary>
        /// Writes registrations into a timestamped copy of the template at path and opens it.
        /// typeExport chooses both the file name and the layout: "ed300", "ed309" or "ed321". Any
        /// other value produces a copy named dummy.xlsx that is saved with the template's content
        /// unchanged. tour is only read, for its division code, when building the ed300 and ed321
        /// names.
        /// </summary>
        public static void ExportExcel2(IEnumerable<inscriptionBean> tableau, String path, tour tour, String typeExport, Boolean isCriterium, Boolean isCorpo, Dictionary<long, bool> isCorpoInscrit = null)
        {
              ExcelPackage.LicenseContext = LicenseContext.Commercial;

            String filename = "dummy.xlsx";
            switch(typeExport)
            {
                case "ed300": 
                    // The name holds the tour's division code and a timestamp. Here the extension
                    // is always .xlsx, whatever the template's extension is.
                    filename = String.Format("clt_{0}_{1:yyyyMMdd-hhmmss}.xlsx", tour.division.DIV_CD, DateTime.Now); 
                    break;
                case "ed309": 
                    filename = String.Format("ed309_{0:yyyyMMdd-hhmmss}.xlsx", DateTime.Now); 
                    break;
                case "ed321":
                    filename = String.Format("inscrits_{0}_{1:yyyyMMdd-hhmmss}.xlsx", tour.division.DIV_CD, DateTime.Now);
                    break;
            }
            

            String fullname = Path.Combine(App.CurrentSessionTempFolder, filename);
            File.Copy(path, fullname, true);

            using (ExcelPackage pkg = new ExcelPackage(new FileInfo(fullname)))
            {
                int line = 2;
                var worksheet = pkg.Workbook.Worksheets[0];

                // Ranking layout with seven fixed columns. When isCriterium is set, three more
                // columns follow (Points, Lettre, Clst); otherwise a single Clst column follows.
                if (typeExport == "ed300") 
                {
                    worksheet.Cells["A:J"].EntireColumn.Range.Clear();

                    worksheet.Cells[1, 1].Value = "Rang";
                    worksheet.Cells[1, 2].Value = "Dossard";
                    worksheet.Cells[1, 3].Value = "Numéro de Licence";
                    worksheet.Cells[1, 4].Value = "Nom";
                    worksheet.Cells[1, 5].Value = "Libellé Club";
                    worksheet.Cells[1, 6].Value = "Catégorie";
                    worksheet.Cells[1, 7].Value = "Points Clst";

                    if (isCriterium)
                    {
                        worksheet.Cells[1, 8].Value = "Points";
                        worksheet.Cells[1, 9].Value = "Lettre";
                        worksheet.Cells[1, 10].Value = "Clst";
                    }
                    else
                    {
                        worksheet.Cells[1, 8].Value = "Clst";
                    }


                    // Registrations without a classementtableau sort last because they count as
                    // 9999999, and their rank cell is written as null. For example, ranks 3, null,
                    // 1 come out as 1, 3, then the empty one. OrderBy is stable, so ties keep the
                    // input order.
                    var joueurQualifies = tableau.OrderBy(c => c.classementtableau.GetValueOrDefault(9999999));
                    List<inscriptionBean> listValeurs = joueurQualifies.ToList();
                    foreach (inscriptionBean inscription in listValeurs.ToList())
                    {
                        worksheet.Cells[line, 1].Value = inscription.classementtableau;
                        worksheet.Cells[line, 2].Value = inscription.Dossard;
                        worksheet.Cells[line, 3].Value = inscription.NumLicence;
                        worksheet.Cells[line, 4].Value = inscription.NomComplet;
                        worksheet.Cells[line, 5].Value = isCorpo ? inscription.clubCorpo : inscription.club;
                        worksheet.Cells[line, 6].Value = inscription.CategorieSportiveCode;
                        worksheet.Cells[line, 7].Value = inscription.NbPoint;
                        if (isCriterium)
                        {
                            worksheet.Cells[line, 8].Value = inscription.Pointstableau;
                            worksheet.Cells[line, 9].Value = inscription.Lettre;
                            worksheet.Cells[line, 10].Value = inscription.classement;
                        }
                        else
                        {
                            worksheet.Cells[line, 8].Value = inscription.classement;
                        }

                        line++;
                    } 
                }
                else if (typeExport == "ed309")
                {
                    // Layout of 19 columns in input order. The club column follows each row's own
                    // divisionBean.IsCorpo instead of the isCorpo argument. The event, division
                    // and round labels also come from each row.
                    worksheet.Cells["A:T"].EntireColumn.Range.Clear();

                    worksheet.Cells[1, 1].Value = "Epreuve";
                    worksheet.Cells[1, 2].Value = "Division";
                    worksheet.Cells[1, 3].Value = "Tour";

                    worksheet.Cells[1, 4].Value = "Nom";
                    worksheet.Cells[1, 5].Value = "Prénom";
                    worksheet.Cells[1, 6].Value = "Dossard";
                    worksheet.Cells[1, 7].Value = "Position";
                    worksheet.Cells[1, 8].Value = "Tête Série";
                    worksheet.Cells[1, 9].Value = "Clst Tab";
                    worksheet.Cells[1, 10].Value = "Libellé Club";

                    worksheet.Cells[1, 11].Value = "Date Naissance";
                    worksheet.Cells[1, 12].Value = "Numéro de Licence";
                    worksheet.Cells[1, 13].Value = "Nb Points";

                    worksheet.Cells[1, 14].Value = "Points CF Prec";
                    worksheet.Cells[1, 15].Value = "Points CF Cumul";
                    worksheet.Cells[1, 16].Value = "Points CF Tour Prec";

                    worksheet.Cells[1, 17].Value = "Série";
                    worksheet.Cells[1, 18].Value = "Catégorie";
                    worksheet.Cells[1, 19].Value = "Clst";

                    foreach (inscriptionBean inscription in tableau.ToList())
                    {
                        worksheet.Cells[line, 1].Value = inscription.divisionBean.epreuveLibelle;
                        worksheet.Cells[line, 2].Value = inscription.divisionBean.divisionLibelle;
                        // The round number becomes text, so an Nmtour of 3 is written as "Tour 3".
                        worksheet.Cells[line, 3].Value = "Tour " + inscription.divisionBean.Nmtour.ToString();

                        worksheet.Cells[line, 4].Value = inscription.Nom;
                        worksheet.Cells[line, 5].Value = inscription.Prenom;
                        worksheet.Cells[line, 6].Value = inscription.Dossard;
                        worksheet.Cells[line, 7].Value = inscription.Positiontour;
                        worksheet.Cells[line, 8].Value = inscription.IsTeteSerie;
                        worksheet.Cells[line, 9].Value = inscription.classementtableau;
                        worksheet.Cells[line, 10].Value = inscription.divisionBean.IsCorpo ? inscription.clubCorpo : inscription.club;

                        worksheet.Cells[line, 11].Value = inscription.DateNaissance;
                        worksheet.Cells[line, 12].Value = inscription.NumLicence;
                        worksheet.Cells[line, 13].Value = inscription.NbPoint;

                        worksheet.Cells[line, 14].Value = inscription.PointCFPrec;
                        worksheet.Cells[line, 15].Value = inscription.PointCFCumul;
                        worksheet.Cells[line, 16].Value = inscription.PointCFCourant;

                        worksheet.Cells[line, 17].Value = inscription.Sexe;
                        worksheet.Cells[line, 18].Value = inscription.CategorieSportive;
                        worksheet.Cells[line, 19].Value = inscription.classement;

                        line++;
                    }

                }
                else if (typeExport == "ed321") 
                { 
                    // Eleven fixed columns, plus three CF point columns only when isCriterium is
                    // set. These run current, cumulative, previous, which is the reverse of the
                    // ed309 order. Rows keep the input order.
                    worksheet.Cells["A:N"].EntireColumn.Range.Clear();

                    worksheet.Cells[1, 1].Value = "Position";
                    worksheet.Cells[1, 2].Value = "Tête Série";
                    worksheet.Cells[1, 3].Value = "Numéro de Licence";
                    worksheet.Cells[1, 4].Value = "Dossard";
                    worksheet.Cells[1, 5].Value = "Nom";
                    worksheet.Cells[1, 6].Value = "Date Naissance";
                    worksheet.Cells[1, 7].Value = "Club";
                    worksheet.Cells[1, 8].Value = "Nb Points";
                    worksheet.Cells[1, 9].Value = "Clst";
                    worksheet.Cells[1,10].Value = "Sexe";
                    worksheet.Cells[1,11].Value = "Catégorie";
                    if(isCriterium)
                    { 
                        worksheet.Cells[1,12].Value = "Points CF Courant";
                        worksheet.Cells[1,13].Value = "Points CF Cumul";
                        worksheet.Cells[1,14].Value = "Points CF Prec";
                    }

                    foreach (inscriptionBean inscription in tableau.ToList())
                    {
                        worksheet.Cells[line, 1].Value = inscription.Positiontour;
                        worksheet.Cells[line, 2].Value = inscription.IsTeteSerie;   
                        worksheet.Cells[line, 3].Value = inscription.NumLicence;
                        worksheet.Cells[line, 4].Value = inscription.Dossard;
                        worksheet.Cells[line, 5].Value = inscription.NomComplet;                      
                        worksheet.Cells[line, 6].Value = inscription.DateNaissance;
                        worksheet.Cells[line, 7].Value = isCorpo ? inscription.clubCorpo : inscription.club;                        
                        worksheet.Cells[line, 8].Value = inscription.NbPoint;
                        worksheet.Cells[line, 9].Value = inscription.classement;
                        worksheet.Cells[line, 10].Value = inscription.Sexe;
                        worksheet.Cells[line, 11].Value = inscription.CategorieSportive;
                        if(isCriterium)
                        { 
                            worksheet.Cells[line, 12].Value = inscription.PointCFCourant;
                            worksheet.Cells[line, 13].Value = inscription.PointCFCumul;
                            worksheet.Cells[line, 14].Value = inscription.PointCFPrec;
                        }
                        line++;
                    } 
                }

                // Save and open run for every typeExport, including values that match no layout.
                pkg.Save();
            }

            Process.Start(fullname);
        }
        /// <summary>
        /// Writes the games list into the sheet named "Liste des parties" of a timestamped copy of
        /// the template, sets the workbook name "Date" from the tour, and opens the result. If that
        /// sheet is missing, a message is shown and the method returns, leaving the unsaved copy in
        /// the temp folder and opening nothing. Rows are written only when typeExport equals
        /// Global.ed308. For other values only the Date name and the calculation mode change.
        /// </summary>
        public static void ExportExcel2(IEnumerable<tableaupartieBean> listOfParties, String path, tour tour, String typeExport, Boolean isCriterium, Boolean isCorpo)
        {
            ExcelPackage.LicenseContext = LicenseContext.Commercial;

            String extension = Path.GetExtension(path);

            // The copy keeps the template's extension and includes the division code, so
            // tour.division must be set even when typeExport is not ed308.
            String filename = String.Format("tableau_{0}_{1:yyyyMMdd-hhmmss}{2}", tour.division.DIV_CD, DateTime.Now, extension);


            String fullname = Path.Combine(App.CurrentSessionTempFolder, filename);
            File.Copy(path, fullname, true);

            using (ExcelPackage pkg = new ExcelPackage(new FileInfo(fullname)))
            {
                int line = 2;
                // The sheet is found by its name, not its position, so the template may put its
                // sheets in any order.
                var worksheet = pkg.Workbook.Worksheets.FirstOrDefault(wks => wks.Name == "Liste des parties");
                if (worksheet==null)
                {
                    MessageBox.Show("Le modèle de tableau sélectionné n'est pas valide. Celui-ci doit contenir une feuille nommée 'Liste des parties'");
                    return;
                }

                if (typeExport == Global.ed308)
                {
                    // A to AM covers the 39 columns written below. Header cells 34 to 37 are set
                    // to empty strings.
                    worksheet.Cells["A:AM"].EntireColumn.Range.Clear();

                    worksheet.Cells[1, 1].Value = "Num Partie";
                    worksheet.Cells[1, 2].Value = "Forfait";

                    worksheet.Cells[1, 3].Value = "Licence1";
                    worksheet.Cells[1, 4].Value = "Dossard1";
                    worksheet.Cells[1, 5].Value = "Nom1";
                    worksheet.Cells[1, 6].Value = "Prenom1";
                    worksheet.Cells[1, 7].Value = "Place1";
                    worksheet.Cells[1, 8].Value = "Nb Point1";
                    worksheet.Cells[1, 9].Value = "Echelon1";
                    worksheet.Cells[1, 10].Value = "N°Club1";
                    worksheet.Cells[1, 11].Value = "Club 1";
                    worksheet.Cells[1, 12].Value = "Gagne1";

                    worksheet.Cells[1, 13].Value = "Licence2";
                    worksheet.Cells[1, 14].Value = "Dossard2";
                    worksheet.Cells[1, 15].Value = "Nom2";
                    worksheet.Cells[1, 16].Value = "Prenom2";
                    worksheet.Cells[1, 17].Value = "Place2";
                    worksheet.Cells[1, 18].Value = "Nb Point2";
                    worksheet.Cells[1, 19].Value = "Echelon2";
                    worksheet.Cells[1, 20].Value = "N°Club2";
                    worksheet.Cells[1, 21].Value = "Club 2";
                    worksheet.Cells[1, 22].Value = "Gagne2";
                    worksheet.Cells[1, 23].Value = "M1";
                    worksheet.Cells[1, 24].Value = "M2";
                    worksheet.Cells[1, 25].Value = "M3";
                    worksheet.Cells[1, 26].Value = "M4";
                    worksheet.Cells[1, 27].Value = "M5";
                    worksheet.Cells[1, 28].Value = "M6";
                    worksheet.Cells[1, 29].Value = "M7";
                    worksheet.Cells[1, 30].Value = "Epreuve";
                    worksheet.Cells[1, 31].Value = "Division";
                    worksheet.Cells[1, 32].Value = "N° Table";
                    worksheet.Cells[1, 33].Value = "Horaire";
                    worksheet.Cells[1, 34].Value = "";
                    worksheet.Cells[1, 35].Value = "";
                    worksheet.Cells[1, 36].Value = "";
                    worksheet.Cells[1, 37].Value = "";

                    worksheet.Cells[1, 38].Value = "Double Club Id1";
                    worksheet.Cells[1, 39].Value = "Double Club Id2";

                    foreach (tableaupartieBean partie in listOfParties.ToList())
                    {
                        worksheet.Cells[line, 1].Value = partie.Numpartie;
                        // One forfeit flag for the game: 1 if either player forfeited, otherwise
                        // 0.
                        worksheet.Cells[line, 2].Value = Convert.ToInt32(partie.IsForfait1 || partie.IsForfait2);

                        worksheet.Cells[line, 3].Value = partie.inscription1.NumLicence;
                        // A missing bib, place or point count is written as 0 rather than as an
                        // empty cell, for both players.
                        worksheet.Cells[line, 4].Value = partie.inscription1.Dossard.HasValue ? partie.inscription1.Dossard : 0;
                        worksheet.Cells[line, 5].Value = partie.inscription1.Nom;
                        worksheet.Cells[line, 6].Value = partie.inscription1.Prenom;
                        worksheet.Cells[line, 7].Value = partie.inscription1.Place.HasValue ? partie.inscription1.Place : 0;
                        worksheet.Cells[line, 8].Value = partie.inscription1.NbPoint.HasValue ? partie.inscription1.NbPoint : 0; 
                        worksheet.Cells[line, 9].Value = partie.inscription1.FgEchelon;
                        // isCorpo chooses the corporate club number and name for both players
                        // together.
                        worksheet.Cells[line, 10].Value = isCorpo ? partie.inscription1.NumclubCorpo : partie.inscription1.Numclub;
                        worksheet.Cells[line, 11].Value = isCorpo ? partie.inscription1.clubCorpo : partie.inscription1.club;
                        // Convert.ToInt32 turns the win flag into 1 or 0.
                        worksheet.Cells[line, 12].Value = Convert.ToInt32(partie.Isjoueur1Win);

                        worksheet.Cells[line, 13].Value = partie.inscription2.NumLicence;
                        worksheet.Cells[line, 14].Value = partie.inscription2.Dossard.HasValue ? partie.inscription2.Dossard : 0;
                        worksheet.Cells[line, 15].Value = partie.inscription2.Nom;
                        worksheet.Cells[line, 16].Value = partie.inscription2.Prenom;
                        worksheet.Cells[line, 17].Value = partie.inscription2.Place.HasValue ? partie.inscription2.Place : 0;
                        worksheet.Cells[line, 18].Value = partie.inscription2.NbPoint.HasValue ? partie.inscription2.NbPoint : 0;
                        worksheet.Cells[line, 19].Value = partie.inscription2.FgEchelon;
                        worksheet.Cells[line, 20].Value = isCorpo ? partie.inscription2.NumclubCorpo : partie.inscription2.Numclub;
                        worksheet.Cells[line, 21].Value = isCorpo ? partie.inscription2.clubCorpo : partie.inscription2.club;
                        worksheet.Cells[line, 22].Value = Convert.ToInt32(partie.Isjoueur2Win);

                        // Set scores are written as text, so a manche1 of 11 becomes "11". A
                        // missing set gives an empty string.
                        worksheet.Cells[line, 23].Value = partie.manche1.HasValue ? partie.manche1.ToString() : "";
                        worksheet.Cells[line, 24].Value = partie.manche2.HasValue ? partie.manche2.ToString() : "";
                        worksheet.Cells[line, 25].Value = partie.manche3.HasValue ? partie.manche3.ToString() : "";
                        worksheet.Cells[line, 26].Value = partie.manche4.HasValue ? partie.manche4.ToString() : "";
                        worksheet.Cells[line, 27].Value = partie.manche5.HasValue ? partie.manche5.ToString() : "";
                        worksheet.Cells[line, 28].Value = partie.manche6.HasValue ? partie.manche6.ToString() : "";
                        worksheet.Cells[line, 29].Value = partie.manche7.HasValue ? partie.manche7.ToString() : "";
                        worksheet.Cells[line, 30].Value = partie.divisionBean.epreuveLibelle;
                        worksheet.Cells[line, 31].Value = partie.divisionBean.LibGroupedivision;
                        worksheet.Cells[line, 32].Value = partie.NbTable;
                        // The time is stored as a string with a leading apostrophe, so 14:30
                        // becomes "'14:30". Without a time the cell gets null.
                        worksheet.Cells[line, 33].Value = partie.Heure.HasValue ? String.Format("'{0:HH:mm}", partie.Heure).ToString() : null;

                        if (partie.Heure.HasValue)
                        {
                            // Column 34 gets only the date part as a DateTime, with midnight as
                            // its time. Without a time the cell stays as the clear left it.
                            worksheet.Cells[line, 34].Value = partie.Heure.Value.Date;
                        }
                        // Columns 35 to 39 are set to empty strings on every row.
                        worksheet.Cells[line, 35].Value = "";
                        worksheet.Cells[line, 36].Value = "";
                        worksheet.Cells[line, 37].Value = "";
                        worksheet.Cells[line, 38].Value = "";
                        worksheet.Cells[line, 39].Value = "";

                        line++;
                    }
                }

                // This step runs for every typeExport once the sheet has been found.
                DateTime? tourDate = tour.TOUR_DT;
                var o = pkg.Workbook.Names["Date"];
                if (o != null && tourDate.HasValue)
                {
                    // Setting the workbook name "Date" feeds the template's formulas. If the
                    // tour has no date, the name keeps its template value.
                    o.Value = tourDate.Value;
                }

                // The automatic calculation mode is stored in the workbook, so Excel recalculates
                // formulas on its own instead of waiting for a manual recalculation.
                pkg.Workbook.CalcMode = ExcelCalcMode.Automatic;

                pkg.Save();
            }

            // The file is opened only after it is saved. The early return for a missing sheet
            // skips both steps.
            Process.Start(fullname);
        }
    }

}
