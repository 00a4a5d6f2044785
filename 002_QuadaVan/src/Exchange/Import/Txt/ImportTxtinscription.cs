using MySql.Data.MySqlClient;
using QuadaVan.Commons;
using QuadaVan.Exchange.Models;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;

namespace QuadaVan.Exchange.Import.Txt
{
    /// <summary>
    /// Imports a list of entrants (import type LISTE_INSCRIT): a header line, which is not read,
    /// then INSCRIPTION blocks whose lines have the layout the package export writes (see
    /// ImportService). Each line adds or updates one inscription through DbContext; the player,
    /// tour, group and tableau it names must exist already.
    /// </summary>
    public class ImportTxtinscription : ImportTextFile<ExchangeResultDefault>
    {
        protected override WorkDoneNoData ReadFirstLine(string line)
        {
            return WorkDoneNoData.OK;
        }

        protected override ExchangeResultDefault ImportLine(string entityName, int nmLine, string line, MySqlConnection connection, MySqlTransaction tran)
        {
            var result = new ExchangeResultDefault();

            try
            {
                switch (entityName)
                {
                    case "INSCRIPTION":
                        result = ImportService.ImportTxtinscription(DbContext, line, nmLine);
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

            if (result.Status == EnumImportStatus.OK)
            {
                ImportSucced++;
            }
            else if (result.Status == EnumImportStatus.WARNING)
            {
                ImportWarned++;
            }
            else
            {
                ImportFailed++;
            }

            return result;
        }

        protected override void AfterImport(MySqlConnection connection)
        {
        }

        protected override string PatchFile(string fileName)
        {
            return fileName;
        }
    }
}
