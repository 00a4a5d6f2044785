/*
 * Holds file extension names and null-or-empty checks for a DataTable; the two checks are exact
 * opposites, one calling the other.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;

namespace QuadaVan
{
    public class MiteroTools
    {

        /// <summary>
        /// Extensions carry no leading dot and are public static fields that any code may reassign.
        /// </summary>
        public static string XLS_EXTENSION = "xls";
        public static string PDF_EXTENSION = "pdf";
        public static string TXT_EXTENSION = "txt";

        public static bool DataTableIsNullOrEmpty(System.Data.DataTable pDtToCheck)
        {
            return (pDtToCheck == null || pDtToCheck.Rows.Count == 0);
        }

        public static bool DataTableIsNotNullAndNotEmpty(System.Data.DataTable pDtToCheck)
        {
            return (MiteroTools.DataTableIsNullOrEmpty(pDtToCheck) == false);
        }
    }
}
