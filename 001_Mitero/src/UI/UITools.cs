/*
 * Static helpers for the WPF screens: filling a DataGrid from a query, swapping an image source,
 * saving the connection setting, padding version strings, walking up the visual tree, and writing
 * Excel exports. Each Excel export copies a template workbook into App.CurrentSessionTempFolder
 * under a new name, clears the target columns of one worksheet, writes a header in row 1 and one
 * record per row from row 2, saves the copy and hands it to OpenFile. OpenFile and ExportAndShow
 * share the global Mouse.OverrideCursor: the wait cursor set during an export is reset to the
 * arrow before any message box and again at the end. The template file itself is only read, never
 * written.
 */
using log4net.Appender;
using Microsoft.Win32;
using Mitero.Properties;
using QuadaVan.Commons;
using QuadaVan.Exchange.Export;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Path = System.IO.Path;

namespace Mitero.UI
{
    /// <summary>
    /// Stateless; every member is static and the only state touched is application settings, Global
    /// flags, the mouse cursor and files in the session temp folder.
    /// </summary>
    public static class UITools
    {
        /// <summary>
        /// True for any OrdreFichesPartie setting other than "Lecture", including an empty or null
        /// value.
        /// </summary>
        public static bool IsOrdreFichesDecoupe
        {
            get { return Properties.Settings.Default.OrdreFichesPartie != "Lecture"; }
        }

        /// <summary>
        /// Remplit une datagrid depuis un Linq
        /// Si resultat vide, message d'information
        /// Si toutefois resultat non vide, datagrid est rendue visible et l'on retourne l'Enumerable issu du linq caste en List
        /// </summary>
        public static WorkDone<List<E>> FillDataGrid<E>(DataGrid parDataGrid, IEnumerable<E> parDataSource)
        {
            // Shows the no-result message by default.
            return FillDataGrid(parDataGrid, parDataSource, true);
        }

        /// <summary>
        /// Keeps the default of the four-argument overload for the last flag.
        /// </summary>
        public static WorkDone<List<E>> FillDataGrid<E>(DataGrid parDataGrid, IEnumerable<E> parDataSource, bool isShowMsgNoResult)
        {
            return FillDataGrid(parDataGrid, parDataSource, isShowMsgNoResult, true);
        }

        /// <summary>
        /// Runs the query, reveals the grid when it has rows, and wraps the materialised list in a
        /// WorkDone so callers can bind it or read the error; the grid's ItemsSource is not set
        /// here.
        /// </summary>
        public static WorkDone<List<E>> FillDataGrid<E>(DataGrid parDataGrid, IEnumerable<E> parDataSource, bool isShowMsgNoResult,
            bool isChangeCursor)
        {
            WorkDone<List<E>> wkRes = null;

            try
            {
                // Enumerating here runs any deferred query, so a database failure is raised inside
                // this try and reported as DAO_ERROR rather than escaping to the caller.
                List<E> adRes = parDataSource.ToList();

                // An empty result leaves the grid's current Visibility unchanged; it is not
                // hidden.
                if (adRes.Count > 0)
                    parDataGrid.Visibility = Visibility.Visible;
                else
                {
                    // The message is suppressed while Global.mustRefreshListDivisions is set, so a
                    // refresh of the division list can come back empty without a popup.
                    if (isShowMsgNoResult && !Global.mustRefreshListDivisions)
                        MessageBox.Show(Properties.MiteroRes.DataGrid_No_Results, Properties.MiteroRes.MessageBox_Title,
                            MessageBoxButton.OK, MessageBoxImage.Information);
                }

                // An empty list is still a success result, not an error.
                wkRes = WorkDone<List<E>>.BuildOk(adRes);
            }
            catch (Exception ex)
            {
                wkRes = WorkDone<List<E>>.BuildError(WorkDoneStatus.DAO_ERROR, ex);
                // The exception is logged as well as returned, so the caller does not need to log
                // it again.
                App.Logger.Error(Properties.MiteroRes.ApplicationName, ex);
            }

            return wkRes;
        }

        /// <summary>
        /// Replaces the Image source with a bitmap loaded from newImg, which may be an absolute URI
        /// or a relative path.
        /// </summary>
        public static void ChangeImage(Image img, string newImg)
        {
            var newBmpImg = new BitmapImage();

            // UriSource of a BitmapImage can only be set between BeginInit and EndInit; setting it
            // outside that pair throws.
            newBmpImg.BeginInit();
            newBmpImg.UriSource = new Uri(newImg, UriKind.RelativeOrAbsolute);
            newBmpImg.EndInit();

            img.Source = newBmpImg;
        }

        /// <summary>
        /// Sauvegarde les paramètres de connexion dans settings par défaut
        /// </summary>
        public static WorkDoneNoData SaveConnectionString(ConnectStringInfo pConnectionStringInfo)
        {
            // Failures are returned as a GENERIC_ERROR result carrying the exception message, not
            // rethrown and not logged here.
            try
            {
                // Pulls in settings saved by a previous installation, while this version has not
                // stored a connection string yet, before it is overwritten, so Save keeps them.
                _ = Settings.Default.ConnectString;
                if (Settings.Default.PropertyValues["ConnectString"].UsingDefaultValue)
                    Settings.Default.Upgrade();
                // The stored value is whatever ConnectStringInfo.ToString produces, so that format
                // must stay readable by the code that parses the setting back.
                Settings.Default.ConnectString = pConnectionStringInfo.ToString();
                Settings.Default.Save();

                return WorkDoneNoData.OK;
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR,
                    $"{Properties.MiteroRes.Save_Error} : {ex.Message}");
            }
        }

        /// <summary>
        /// Builds a fixed-width string from a dotted version so versions compare as plain strings:
        /// each of the first four parts is left-padded to three digits and missing parts become
        /// "000". For "1.2.10" the parts give "001", "002", "010" and a padded "000", so the result
        /// is "001002010000". A fifth part is ignored, and a part longer than three characters is
        /// kept whole because PadLeft never truncates, which lengthens the result.
        /// </summary>
        public static string FormatVersion(string version)
        {
            // Null or empty input returns null, not an all-zero string.
            if (string.IsNullOrEmpty(version))
                return null;

            var complement = "";
            var parties = version.Split('.');

            for (var i = 0; i < 4; i++)
            {
                var partie = parties.Length > i ? parties[i].PadLeft(3, '0') : "000";
                complement += partie;
            }

            return complement;
        }

        /// <summary>
        /// Recursively climbs the visual tree from target and returns the first ancestor of type T,
        /// or null when the root is reached; target itself is never returned.
        /// </summary>
        public static T FindVisualParent<T>(UIElement target) where T : UIElement
        {
            if (target == null)
                return null;

            var parentObject = VisualTreeHelper.GetParent(target);
            if (parentObject is T parent)
                return parent;
            // A parent that is a visual but not a UIElement becomes null here, which ends the
            // search with null.
            return FindVisualParent<T>(parentObject as UIElement);
        }

        /// <summary>
        /// Ouvre le fichier avec l'application associée
        /// </summary>
        public static void OpenFile(string filePath)
        {
            try
            {
                // Passing a file path lets the shell open it with the program associated with its
                // extension.
                Process.Start(filePath);
            }
            catch (Win32Exception w32Exception)
            {
                App.Logger.Error(w32Exception);

                // Callers may have set the wait cursor; it is reset so the warning is not shown
                // under an hourglass.
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show(
                    "Le fichier a bien été créé, mais il n'a pas pu être ouvert :\n" +
                    filePath +
                    "\n\n" + w32Exception.Message,
                    Properties.MiteroRes.Export_Label,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Runs an export and opens the produced file when it exists, or shows and logs the
        /// export's error message. A null exporter or a null result does nothing visible beyond
        /// restoring the cursor.
        /// </summary>
        public static void ExportAndShow(IFileExport exportFile)
        {
            if (exportFile != null)
            {
                // Set before ExecuteExport so the wait cursor covers the whole export, and cleared
                // at the end of the method on every path that does not throw.
                Mouse.OverrideCursor = Cursors.Wait;

                var wkExportRes = exportFile.ExecuteExport();
                if (wkExportRes != null)
                {
                    if (wkExportRes.IsOk)
                    {
                        var filePath = wkExportRes.Data;
                        // The file is opened only when the returned path is non-empty and the file
                        // exists on disk; otherwise a success ends silently.
                        if (!(string.IsNullOrEmpty(filePath) || !File.Exists(filePath)))
                            OpenFile(filePath);
                    }
                    else
                    {
                        // Reset before the message box so the user is not left with a wait cursor
                        // while reading the error.
                        Mouse.OverrideCursor = Cursors.Arrow;
                        MessageBox.Show(wkExportRes.ErrorMessage, Properties.MiteroRes.Export_Label, MessageBoxButton.OK,
                            MessageBoxImage.Error);
                        App.Logger.Error(wkExportRes.ErrorMessage);
                    }
                }
            }

            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Writes the qualified players into a timestamped copy of the workbook exportFile, one row
        /// per pair, and opens the copy. Each key array supplies the pool in element 0 and the
        /// place in element 1, and the bean supplies the player fields; isCorpo picks clubCorpo
        /// over club.
        /// </summary>
        public static void UpdateExcelQualifies2(string exportFile, IEnumerable<KeyValuePair<object[], inscriptionBean>> joueurQualifies, bool isCorpo)
        {
            // EPPlus requires a license context before an ExcelPackage is created; this sets the
            // non-commercial one for the process.
            OfficeOpenXml.ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.NonCommercial;
            // The copy keeps the template's extension; the timestamp only has second resolution,
            // so two exports in the same second share a name and the later copy replaces the
            // earlier one.
            var tempFile = $"ed309_{DateTime.Now:yyyyMMdd-hhmmss}{Path.GetExtension(exportFile)}";
            var tempFileFull = Path.Combine(App.CurrentSessionTempFolder, tempFile);

            // Overwrite is allowed, so an existing file with the same name in the temp folder is
            // replaced.
            File.Copy(exportFile, tempFileFull, true);

            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new FileInfo(tempFileFull)))
            {
                var rowIndex = 2;
                var workSheet = package.Workbook.Worksheets[0];  //first worksheet.
                // Clears the seven columns used below so values left in the template are not mixed
                // with the export.
                workSheet.Cells["A:G"].EntireColumn.Range.Clear();
                workSheet.Cells[1, 1].Value = "Poule";
                workSheet.Cells[1, 2].Value = "Place";
                workSheet.Cells[1, 3].Value = "Dossard";
                workSheet.Cells[1, 4].Value = "Nom";
                workSheet.Cells[1, 5].Value = "Prenom";
                workSheet.Cells[1, 6].Value = "Nb Point";
                workSheet.Cells[1, 7].Value = "Club";

                // Each pair fills one row starting at row 2; an empty sequence leaves only the
                // header row.
                foreach (var item in joueurQualifies.ToList().ToList())
                {
                    workSheet.Cells[rowIndex, 1].Value = item.Key[0];
                    workSheet.Cells[rowIndex, 2].Value = item.Key[1];
                    workSheet.Cells[rowIndex, 3].Value = item.Value.Dossard;
                    workSheet.Cells[rowIndex, 4].Value = item.Value.Nom;
                    workSheet.Cells[rowIndex, 5].Value = item.Value.Prenom;
                    workSheet.Cells[rowIndex, 6].Value = item.Value.NbPoint;
                    workSheet.Cells[rowIndex, 7].Value = isCorpo ? item.Value.clubCorpo : item.Value.club;

                    rowIndex++;
                }

                package.Save(); //Save the workbook.
            }

            OpenFile(tempFileFull);
        }

        /// <summary>
        /// Fills a copy of the template at path with inscriptions laid out according to typeExport,
        /// one of "ed300", "ed309" or "ed321", then opens it. The type decides both the copy's file
        /// name and the columns; any other value keeps the name "dummy.xlsx" and saves the copy
        /// with its content untouched. tour is only read for the "ed300" and "ed321" file names,
        /// and isCorpo picks the club column except in "ed309", where each row's own divisionBean
        /// decides.
        /// </summary>
        public static void ExportExcel2(IEnumerable<inscriptionBean> tableau, string path, tour tour, string typeExport, bool isCriterium, bool isCorpo, Dictionary<long, bool> isCorpoInscrit = null)
        {
            OfficeOpenXml.ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.NonCommercial;
            var tempFile = "dummy.xlsx";

            switch (typeExport)
            {
                case "ed300":
                    tempFile = $"clt_{tour.division.DIV_CD}_{DateTime.Now:yyyyMMdd-hhmmss}.xlsx";
                    break;
                case "ed309":
                    tempFile = $"ed309_{DateTime.Now:yyyyMMdd-hhmmss}.xlsx";
                    break;
                case "ed321":
                    tempFile = $"inscrits_{tour.division.DIV_CD}_{DateTime.Now:yyyyMMdd-hhmmss}.xlsx";
                    break;
            }

            // The copy, not the template, is what gets edited, saved and opened.
            var tempFileFull = Path.Combine(App.CurrentSessionTempFolder, tempFile);

            File.Copy(path, tempFileFull, true);

            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new FileInfo(tempFileFull)))
            {
                var rowIndex = 2;
                var workSheet = package.Workbook.Worksheets[0];  //first worksheet.

                if (typeExport == "ed300")
                {
                    // Columns A to J match the at most ten columns written for this layout.
                    workSheet.Cells["A:J"].EntireColumn.Range.Clear();
                    workSheet.Cells[1, 1].Value = "Rang";
                    workSheet.Cells[1, 2].Value = "Dossard";
                    workSheet.Cells[1, 3].Value = "Numéro de Licence";
                    workSheet.Cells[1, 4].Value = "Nom";
                    workSheet.Cells[1, 5].Value = "Libellé Club";
                    workSheet.Cells[1, 6].Value = "Catégorie";
                    workSheet.Cells[1, 7].Value = "Points Clst";

                    // Criterium adds the points and letter columns, which moves the ranking from
                    // column 8 to column 10.
                    if (isCriterium)
                    {
                        workSheet.Cells[1, 8].Value = "Points";
                        workSheet.Cells[1, 9].Value = "Lettre";
                        workSheet.Cells[1, 10].Value = "Clst";
                    }
                    else
                    {
                        workSheet.Cells[1, 8].Value = "Clst";
                    }

                    // Rows are sorted by table ranking; a missing ranking is replaced by 9999999,
                    // so unranked players sort after all ranked ones.
                    tableau = tableau.OrderBy(c => c.classementtableau.GetValueOrDefault(9999999));

                    foreach (var item in tableau.ToList().ToList())
                    {
                        workSheet.Cells[rowIndex, 1].Value = item.classementtableau;
                        workSheet.Cells[rowIndex, 2].Value = item.Dossard;
                        workSheet.Cells[rowIndex, 3].Value = item.NumLicence;
                        workSheet.Cells[rowIndex, 4].Value = item.NomComplet;
                        workSheet.Cells[rowIndex, 5].Value = isCorpo ? item.clubCorpo : item.club;
                        workSheet.Cells[rowIndex, 6].Value = item.CategorieSportiveCode;
                        workSheet.Cells[rowIndex, 7].Value = item.NbPoint;

                        if (isCriterium)
                        {
                            workSheet.Cells[rowIndex, 8].Value = item.Pointstableau;
                            workSheet.Cells[rowIndex, 9].Value = item.Lettre;
                            workSheet.Cells[rowIndex, 10].Value = item.classement;
                        }
                        else
                        {
                            workSheet.Cells[rowIndex, 8].Value = item.classement;
                        }

                        rowIndex++;
                    }
                }

                if (typeExport == "ed309")
                {
                    // Clears A to T although only nineteen columns are filled, so column T also
                    // loses any template content.
                    workSheet.Cells["A:T"].EntireColumn.Range.Clear();
                    workSheet.Cells[1, 1].Value = "Epreuve";
                    workSheet.Cells[1, 2].Value = "Division";
                    workSheet.Cells[1, 3].Value = "Tour";
                    workSheet.Cells[1, 4].Value = "Nom";
                    workSheet.Cells[1, 5].Value = "Prénom";
                    workSheet.Cells[1, 6].Value = "Dossard";
                    workSheet.Cells[1, 7].Value = "Position";
                    workSheet.Cells[1, 8].Value = "Tête Série";
                    workSheet.Cells[1, 9].Value = "Clst Tab";
                    workSheet.Cells[1, 10].Value = "Libellé Club";
                    workSheet.Cells[1, 11].Value = "Date Naissance";
                    workSheet.Cells[1, 12].Value = "Numéro de Licence";
                    workSheet.Cells[1, 13].Value = "Nb Points";
                    workSheet.Cells[1, 14].Value = "Points CF Prec";
                    workSheet.Cells[1, 15].Value = "Points CF Cumul";
                    workSheet.Cells[1, 16].Value = "Points CF Tour Prec";
                    workSheet.Cells[1, 17].Value = "Série";
                    workSheet.Cells[1, 18].Value = "Catégorie";
                    workSheet.Cells[1, 19].Value = "Clst";

                    foreach (var item in tableau.ToList().ToList())
                    {
                        workSheet.Cells[rowIndex, 1].Value = item.divisionBean.epreuveLibelle;
                        workSheet.Cells[rowIndex, 2].Value = item.divisionBean.divisionLibelle;
                        workSheet.Cells[rowIndex, 3].Value = "Tour " + item.divisionBean.Nmtour;
                        workSheet.Cells[rowIndex, 4].Value = item.Nom;
                        workSheet.Cells[rowIndex, 5].Value = item.Prenom;
                        workSheet.Cells[rowIndex, 6].Value = item.Dossard;
                        workSheet.Cells[rowIndex, 7].Value = item.Positiontour;
                        workSheet.Cells[rowIndex, 8].Value = item.IsTeteSerie;
                        workSheet.Cells[rowIndex, 9].Value = item.classementtableau;
                        // Uses the corpo flag of each row's own division rather than the isCorpo
                        // argument.
                        workSheet.Cells[rowIndex, 10].Value = item.divisionBean.IsCorpo ? item.clubCorpo : item.club;
                        workSheet.Cells[rowIndex, 11].Value = item.DateNaissance;
                        workSheet.Cells[rowIndex, 12].Value = item.NumLicence;
                        workSheet.Cells[rowIndex, 13].Value = item.NbPoint;
                        workSheet.Cells[rowIndex, 14].Value = item.PointCFPrec;
                        workSheet.Cells[rowIndex, 15].Value = item.PointCFCumul;
                        workSheet.Cells[rowIndex, 16].Value = item.PointCFCourant;
                        workSheet.Cells[rowIndex, 17].Value = item.Sexe;
                        workSheet.Cells[rowIndex, 18].Value = item.CategorieSportive;
                        workSheet.Cells[rowIndex, 19].Value = item.classement;

                        rowIndex++;
                    }
                }

                if (typeExport == "ed321")
                {
                    // Columns A to N cover the fourteen columns written when isCriterium is set.
                    workSheet.Cells["A:N"].EntireColumn.Range.Clear();
                    workSheet.Cells[1, 1].Value = "Position";
                    workSheet.Cells[1, 2].Value = "Tête Série";
                    workSheet.Cells[1, 3].Value = "Numéro de Licence";
                    workSheet.Cells[1, 4].Value = "Dossard";
                    workSheet.Cells[1, 5].Value = "Nom";
                    workSheet.Cells[1, 6].Value = "Date Naissance";
                    workSheet.Cells[1, 7].Value = "Club";
                    workSheet.Cells[1, 8].Value = "Nb Points";
                    workSheet.Cells[1, 9].Value = "Clst";
                    workSheet.Cells[1, 10].Value = "Sexe";
                    workSheet.Cells[1, 11].Value = "Catégorie";
                    // Without criterium only the first eleven columns get a header and values.
                    if (isCriterium)
                    {
                        workSheet.Cells[1, 12].Value = "Points CF Courant";
                        workSheet.Cells[1, 13].Value = "Points CF Cumul";
                        workSheet.Cells[1, 14].Value = "Points CF Prec";
                    }

                    foreach (var item in tableau.ToList().ToList())
                    {
                        workSheet.Cells[rowIndex, 1].Value = item.Positiontour;
                        workSheet.Cells[rowIndex, 2].Value = item.IsTeteSerie;
                        workSheet.Cells[rowIndex, 3].Value = item.NumLicence;
                        workSheet.Cells[rowIndex, 4].Value = item.Dossard;
                        workSheet.Cells[rowIndex, 5].Value = item.NomComplet;
                        workSheet.Cells[rowIndex, 6].Value = item.DateNaissance;
                        workSheet.Cells[rowIndex, 7].Value = isCorpo ? item.clubCorpo : item.club;
                        workSheet.Cells[rowIndex, 8].Value = item.NbPoint;
                        workSheet.Cells[rowIndex, 9].Value = item.classement;
                        workSheet.Cells[rowIndex, 10].Value = item.Sexe;
                        workSheet.Cells[rowIndex, 11].Value = item.CategorieSportive;
                        if (isCriterium)
                        {
                            workSheet.Cells[rowIndex, 12].Value = item.PointCFCourant;
                            workSheet.Cells[rowIndex, 13].Value = item.PointCFCumul;
                            workSheet.Cells[rowIndex, 14].Value = item.PointCFPrec;
                        }

                        rowIndex++;
                    }
                }

                package.Save(); //Save the workbook.
            }

            OpenFile(tempFileFull);
        }

        /// <summary>
        /// Writes matches into the worksheet named "Liste des parties" of a copy of the template at
        /// path and opens the copy. Rows are written only when typeExport equals Global.ed308,
        /// while the "Date" name and the calculation mode are set for every type. A template
        /// without that worksheet shows a message and returns before anything is saved or opened,
        /// leaving the unmodified copy in the temp folder.
        /// </summary>
        public static void ExportExcel2(IEnumerable<tableaupartieBean> listOfParties, string path, tour tour, string typeExport, bool isCriterium, bool isCorpo)
        {
            OfficeOpenXml.ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.NonCommercial;
            // The copy keeps the template's extension and is named after the division code and the
            // current time.
            var extension = Path.GetExtension(path);
            var tempFileFull = Path.Combine(App.CurrentSessionTempFolder,
                $"tableau_{tour.division.DIV_CD}_{DateTime.Now:yyyyMMdd-hhmmss}{extension}");

            File.Copy(path, tempFileFull, true);

            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new FileInfo(tempFileFull)))
            {
                var rowIndex = 2;
                // The worksheet is found by exact name, so renaming it in the template makes the
                // export stop at the message below.
                var workSheet = package.Workbook.Worksheets.FirstOrDefault(wks => wks.Name == "Liste des parties");
                if (workSheet == null)
                {
                    MessageBox.Show("Le modèle de tableau sélectionné n'est pas valide. Celui-ci doit contenir une feuille nommée 'Liste des parties'");
                    return;
                }

                if (typeExport == Global.ed308)
                {
                    // A to AM is exactly the thirty-nine columns given a header below.
                    workSheet.Cells["A:AM"].EntireColumn.Range.Clear();
                    workSheet.Cells[1, 1].Value = "Num Partie";
                    workSheet.Cells[1, 2].Value = "Forfait";

                    workSheet.Cells[1, 3].Value = "Licence1";
                    workSheet.Cells[1, 4].Value = "Dossard1";
                    workSheet.Cells[1, 5].Value = "Nom1";
                    workSheet.Cells[1, 6].Value = "Prenom1";
                    workSheet.Cells[1, 7].Value = "Place1";
                    workSheet.Cells[1, 8].Value = "Nb Point1";
                    workSheet.Cells[1, 9].Value = "Echelon1";
                    workSheet.Cells[1, 10].Value = "N°Club1";
                    workSheet.Cells[1, 11].Value = "Club 1";
                    workSheet.Cells[1, 12].Value = "Gagne1";

                    workSheet.Cells[1, 13].Value = "Licence2";
                    workSheet.Cells[1, 14].Value = "Dossard2";
                    workSheet.Cells[1, 15].Value = "Nom2";
                    workSheet.Cells[1, 16].Value = "Prenom2";
                    workSheet.Cells[1, 17].Value = "Place2";
                    workSheet.Cells[1, 18].Value = "Nb Point2";
                    workSheet.Cells[1, 19].Value = "Echelon2";
                    workSheet.Cells[1, 20].Value = "N°Club2";
                    workSheet.Cells[1, 21].Value = "Club 2";
                    workSheet.Cells[1, 22].Value = "Gagne2";

                    workSheet.Cells[1, 23].Value = "M1";
                    workSheet.Cells[1, 24].Value = "M2";
                    workSheet.Cells[1, 25].Value = "M3";
                    workSheet.Cells[1, 26].Value = "M4";
                    workSheet.Cells[1, 27].Value = "M5";
                    workSheet.Cells[1, 28].Value = "M6";
                    workSheet.Cells[1, 29].Value = "M7";

                    workSheet.Cells[1, 30].Value = "Epreuve";
                    workSheet.Cells[1, 31].Value = "Division";
                    workSheet.Cells[1, 32].Value = "N° Table";
                    workSheet.Cells[1, 33].Value = "Horaire";
                    // Columns 34 to 37 get empty headers; column 34 still receives the match date
                    // in data rows.
                    workSheet.Cells[1, 34].Value = "";
                    workSheet.Cells[1, 35].Value = "";
                    workSheet.Cells[1, 36].Value = "";
                    workSheet.Cells[1, 37].Value = "";
                    workSheet.Cells[1, 38].Value = "Double Club Id1";
                    workSheet.Cells[1, 39].Value = "Double Club Id2";

                    foreach (var item in listOfParties.ToList().ToList())
                    {
                        workSheet.Cells[rowIndex, 1].Value = item.Numpartie;
                        // The forfeit column holds 1 when either player forfeited and 0 otherwise;
                        // the two win flags below are written as 1 or 0 the same way.
                        workSheet.Cells[rowIndex, 2].Value = Convert.ToInt32(item.IsForfait1 || item.IsForfait2);

                        workSheet.Cells[rowIndex, 3].Value = item.inscription1.NumLicence;
                        // Missing dossard, place and point values are written as 0 rather than
                        // left blank.
                        workSheet.Cells[rowIndex, 4].Value = item.inscription1.Dossard ?? 0;
                        workSheet.Cells[rowIndex, 5].Value = item.inscription1.Nom;
                        workSheet.Cells[rowIndex, 6].Value = item.inscription1.Prenom;
                        workSheet.Cells[rowIndex, 7].Value = item.inscription1.Place ?? 0;
                        workSheet.Cells[rowIndex, 8].Value = item.inscription1.NbPoint ?? 0;
                        workSheet.Cells[rowIndex, 9].Value = item.inscription1.FgEchelon;
                        // isCorpo selects the corpo club number and name for both players, keeping
                        // the two sides consistent.
                        workSheet.Cells[rowIndex, 10].Value = isCorpo ? item.inscription1.NumclubCorpo : item.inscription1.Numclub;
                        workSheet.Cells[rowIndex, 11].Value = isCorpo ? item.inscription1.clubCorpo : item.inscription1.club;
                        workSheet.Cells[rowIndex, 12].Value = Convert.ToInt32(item.Isjoueur1Win);

                        workSheet.Cells[rowIndex, 13].Value = item.inscription2.NumLicence;
                        workSheet.Cells[rowIndex, 14].Value = item.inscription2.Dossard ?? 0;
                        workSheet.Cells[rowIndex, 15].Value = item.inscription2.Nom;
                        workSheet.Cells[rowIndex, 16].Value = item.inscription2.Prenom;
                        workSheet.Cells[rowIndex, 17].Value = item.inscription2.Place ?? 0;
                        workSheet.Cells[rowIndex, 18].Value = item.inscription2.NbPoint ?? 0;
                        workSheet.Cells[rowIndex, 19].Value = item.inscription2.FgEchelon;
                        workSheet.Cells[rowIndex, 20].Value = isCorpo ? item.inscription2.NumclubCorpo : item.inscription2.Numclub;
                        workSheet.Cells[rowIndex, 21].Value = isCorpo ? item.inscription2.clubCorpo : item.inscription2.club;
                        workSheet.Cells[rowIndex, 22].Value = Convert.ToInt32(item.Isjoueur2Win);

                        // Each set score is written as text and an absent set as an empty string,
                        // never as zero.
                        workSheet.Cells[rowIndex, 23].Value = item.manche1.HasValue ? item.manche1.ToString() : "";
                        workSheet.Cells[rowIndex, 24].Value = item.manche2.HasValue ? item.manche2.ToString() : "";
                        workSheet.Cells[rowIndex, 25].Value = item.manche3.HasValue ? item.manche3.ToString() : "";
                        workSheet.Cells[rowIndex, 26].Value = item.manche4.HasValue ? item.manche4.ToString() : "";
                        workSheet.Cells[rowIndex, 27].Value = item.manche5.HasValue ? item.manche5.ToString() : "";
                        workSheet.Cells[rowIndex, 28].Value = item.manche6.HasValue ? item.manche6.ToString() : "";
                        workSheet.Cells[rowIndex, 29].Value = item.manche7.HasValue ? item.manche7.ToString() : "";

                        workSheet.Cells[rowIndex, 30].Value = item.divisionBean.epreuveLibelle;
                        workSheet.Cells[rowIndex, 31].Value = item.divisionBean.LibGroupedivision;
                        workSheet.Cells[rowIndex, 32].Value = item.NbTable;
                        // When a time is set, column 33 gets the time as a string beginning with
                        // an apostrophe followed by the HH:mm time, and column 34 gets the date
                        // part alone; without a time, column 34 keeps the value left by the clear
                        // above.
                        if (item.Heure.HasValue)
                        {
                            workSheet.Cells[rowIndex, 33].Value = $"'{item.Heure:HH:mm}";
                            workSheet.Cells[rowIndex, 34].Value = item.Heure.Value.Date;
                        }
                        else
                        {
                            workSheet.Cells[rowIndex, 33].Value = null;
                        }
                        // Columns 35 to 39 are written as empty strings on every row.
                        workSheet.Cells[rowIndex, 35].Value = "";
                        workSheet.Cells[rowIndex, 36].Value = "";
                        workSheet.Cells[rowIndex, 37].Value = "";
                        workSheet.Cells[rowIndex, 38].Value = "";
                        workSheet.Cells[rowIndex, 39].Value = "";

                        rowIndex++;
                    }

                }

                // The tour date is written to the workbook-level name "Date" only when the
                // template defines it; templates without that name are not an error.
                var dateTour = tour.TOUR_DT;

                var namedRangeDate = package.Workbook.Names.ContainsKey("Date") ? package.Workbook.Names["Date"] : null;
                if (namedRangeDate != null)
                {
                    namedRangeDate.Value = dateTour;
                }

                //force Excel to update the data calculation on load
                package.Workbook.CalcMode = OfficeOpenXml.ExcelCalcMode.Automatic;
                package.Save(); //Save the workbook.
            }

            OpenFile(tempFileFull);
        }
    }
}
