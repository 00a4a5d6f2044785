/*
 * Imports a text file whose lines each name a target entity. LICENCIE lines and CLUB lines go to
 * the matching ImportService routine, along with the connection and transaction supplied by the
 * ImportTextFile flow. Each line yields its own ExchangeResultDefault, and its status also
 * increments one of the success, warning or failure counters. The first-line, after-import and
 * file-name patch steps pass through unchanged here.
 */
using QuadaVan.Commons;
using QuadaVan.Exchange.Models;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using MySql.Data.MySqlClient;

namespace QuadaVan.Exchange.Import.Txt
{
    public class Importlicencieclub : ImportTextFile<ExchangeResultDefault>
    {
        protected override WorkDoneNoData ReadFirstLine(string line)
        {
            // The lines are written through the connection and transaction ExecuteImport passes to
            // ImportLine, so the file is committed as a whole.
            return WorkDoneNoData.OK;
        }

        /// <summary>
        /// Exceptions thrown by the service are caught here and turned into an ERROR result
        /// carrying the line number and the innermost exception message, so one bad line does not
        /// abort the calling loop.
        /// </summary>
        protected override ExchangeResultDefault ImportLine(string entityName, int nmLine, string line, MySqlConnection cnx, MySqlTransaction tran)
        {
            ExchangeResultDefault exchangeResult = new ExchangeResultDefault();
            try
            {
                switch (entityName)
                {
                    case "LICENCIE":
                        ImportService.ImportTxtlicencie(cnx, line, nmLine, exchangeResult, tran);
                        break;
                    case "CLUB":
                        ImportService.ImportTxtclub(cnx, line, nmLine, exchangeResult, tran);
                        break;
                    // An unknown entity name such as "MEMBRE" becomes an ERROR result without
                    // touching the database.
                    default:
                        exchangeResult.Status = EnumImportStatus.ERROR;
                        exchangeResult.Message = String.Format(Resources.Fail_Import, nmLine, "Incompatible avec le type d'import");
                        break;
                }
            }
            catch (Exception e)
            {
                exchangeResult.Status = EnumImportStatus.ERROR;
                exchangeResult.Message = String.Format(Resources.Fail_Import, nmLine, e.GetBaseException().Message);
            }
            // A status other than OK or WARNING counts as a failure, including the ERROR statuses
            // set above.
            if (exchangeResult.Status == EnumImportStatus.OK)
            {
                ImportSucced++;
            }
            else if (exchangeResult.Status == EnumImportStatus.WARNING)
            {
                ImportWarned++;
            }
            else
            {
                ImportFailed++;
            }
            return exchangeResult;
        }

        protected override void AfterImport(MySqlConnection connection)
        {
        }

        protected override string PatchFile(string fileName)
        {
            // The file name is returned unchanged.
            string output = fileName;
            return output;
        }
    }
}
