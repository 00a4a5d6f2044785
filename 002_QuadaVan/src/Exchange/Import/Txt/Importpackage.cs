/*
 * Imports a competition package text file through the base class's section loop, sending each data
 * line to the ImportService method for its entity. PACKAGE lines are also given the date read from
 * the header line. Ids of TABLEAU rows imported with status OK are collected, and after the commit
 * AfterImport generates parties and classements for those tableaux' pools that have inscriptions
 * but no parties yet. The file is imported as given, without patching.
 */
using MySql.Data.MySqlClient;
using QuadaVan.Commons;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace QuadaVan.Exchange.Import.Txt
{
    public class Importpackage : ImportTextFile<ExchangeResultDefault>
    {
        /// <summary>
        /// Set by ReadFirstLine from the header and passed to every PACKAGE import.
        /// </summary>
        DateTime FirstLineDate { get; set; }
        public string ConnectionString { get; set; }

        /// <summary>
        /// Ids of tableaux imported with status OK in the current run; reset in ReadFirstLine and
        /// read by AfterImport.
        /// </summary>
        List<long> _tableauToCheck;


        /// <summary>
        /// Clears the tableau list first, so each run checks only its own tableaux. A null header,
        /// one shorter than 10 characters, or a date that does not match the format gives an error
        /// result; ExecuteImport then fails the import before connecting.
        /// </summary>
        protected override WorkDoneNoData ReadFirstLine(string line)
        {
            WorkDoneNoData wdn = null;

            _tableauToCheck = new List<long>();

            try
            {
                // The first 10 characters of the header hold the file date, which is passed to
                // every PACKAGE line. ExportService writes it as dd/MM/yyyy.
                FirstLineDate = DateTime.ParseExact(line.Substring(0, 10), "dd/MM/yyyy", CultureInfo.InvariantCulture);

                return WorkDoneNoData.OK;
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }


        /// <summary>
        /// Each service builds and returns its own result, which replaces the default one; every
        /// call works through DbContext. An unknown entity or an exception becomes an ERROR result
        /// carrying the line number.
        /// </summary>
        protected override ExchangeResultDefault ImportLine(string entityName, int nmLine, string line, MySqlConnection connection, MySqlTransaction tran)
        {
            var result = new ExchangeResultDefault();

            try
            {
                switch (entityName)
                {
                    case "PACKAGE":
                        result = ImportService.ImportTxtpackage(DbContext, line, nmLine, FirstLineDate);
                        break;
                    case "EPREUVE":
                        result = ImportService.ImportTxtepreuve(DbContext, line, nmLine);
                        break;
                    case "DIVISION":
                        result = ImportService.ImportTxtdivision(DbContext, line, nmLine);
                        break;
                    case "CATEGORIE_EPREUVE":
                        result = ImportService.ImportTxtCategorieepreuve(DbContext, line, nmLine);
                        break;
                    case "TOUR":
                        result = ImportService.ImportTxttour(DbContext, line, nmLine);
                        break;
                    case "TABLEAU":
                        result = ImportService.ImportTxttableau(DbContext, line, nmLine);
                        if (result.Status == EnumImportStatus.OK)
                        {
                            // The id comes from the first 15 characters of the line. Only tableaux
                            // with status OK are recorded, so AfterImport skips those that failed
                            // or raised a warning.
                            long tableauId = ExchangeTools.ImportLong(line.Substring(0, 15).TrimEnd());

                            _tableauToCheck.Add(tableauId);
                        }
                        break;
                    case "PACKAGE_TABLEAU":
                        result = ImportService.ImportTxtpackagetableau(DbContext, line, nmLine);
                        break;
                    case "JOUEUR":
                        result = ImportService.ImportTxtjoueur(DbContext, line, nmLine);
                        break;
                    case "POULE":
                        result = ImportService.ImportTxtpoule(DbContext, line, nmLine);
                        break;
                    case "INSCRIPTION":
                        result = ImportService.ImportTxtinscription(DbContext, line, nmLine);
                        break;
                    // NIVEAU lines call no service: the new ExchangeResultDefault is returned, and
                    // its default Status decides which counter it adds to.
                    case "NIVEAU":
                        break;
                    case "PARTIE":
                        result = ImportService.ImportTxtpartie(DbContext, line, nmLine);
                        break;
                    case "TABLEAU_PARTIE":
                        result = ImportService.ImportTxttableaupartie(DbContext, line, nmLine);
                        break;
                    case "CLASSEMENT":
                        result = ImportService.ImportTxtclassement(DbContext, line, nmLine);
                        break;
                    default:
                        result.Status = EnumImportStatus.ERROR;
                        result.Message = string.Format(Resources.Fail_Import, nmLine, "Incompatible avec le type d'import");
                        break;
                }
            }
            catch (Exception ex)
            {
                result.Status = EnumImportStatus.ERROR;
                result.Message = string.Format(Resources.Fail_Import, nmLine, ex.GetBaseException().Message);
            }

            // Anything other than OK or WARNING counts as failed.
            if(result.Status == EnumImportStatus.OK)
            {
                ImportSucced++;
            }
            else if(result.Status == EnumImportStatus.WARNING)
            {
                ImportWarned++;
            }
            else
            {
                ImportFailed++;
            }


            return result;
        }

        /// <summary>
        /// Reloads each recorded tableau and picks its pools that have at least one inscription and
        /// no tableau_parties. Each such pool goes through these steps: generate its parties, load
        /// its inscription beans, place them into the parties, generate the classement, then fill
        /// it. A pool with no beans, or one whose step fails, stops there and the next pool goes
        /// on. A tableau that cannot be loaded is skipped.
        /// </summary>
        protected override void AfterImport(MySqlConnection connection)
        {
            foreach(var tabId in _tableauToCheck)
            {
                var wd = divisionService.GettableauById(DbContext, tabId);

                if (!wd.IsOk || wd.Data == null)
                {
                    continue;
                }

                List<poule> poulesOK = (from p in wd.Data.poules where p.tableau_parties.Count == 0 && p.inscriptions.Count > 0 select p).ToList();

                foreach (var poule in poulesOK)
                {
                    divisionService.GeneratepartieOfpoule(DbContext, poule, wd.Data);

                    WorkDone<IEnumerable<inscriptionBean>> wdInsc = divisionService.SearchinscriptionBean(DbContext, poule, wd.Data.TAB_ID);

                    if (!wdInsc.IsOk || wdInsc.Data == null || wdInsc.Data.Count() <= 0)
                    {
                        continue;
                    }

                    WorkDoneNoData wdnd = divisionService.ReplaceinscriptionInpartieOfpoule(DbContext, poule, wdInsc.Data.ToList());

                    if(wdnd.IsOk)
                    {
                        wdnd = divisionService.GenerateclassementOfpoule(DbContext, poule);

                        if(wdnd.IsOk)
                        {
                            divisionService.FillclassementOfpoule(DbContext, poule, wdInsc.Data.ToList());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The file needs no reordering, so the original path is returned, and ExecuteImport does
        /// not delete it.
        /// </summary>
        protected override string PatchFile(string fileName)
        {
            string result = fileName;

            return result;
        }
    }
}
