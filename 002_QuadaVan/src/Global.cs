/*
 * Static fields shared across the application without locking; any code may read or overwrite
 * them.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QuadaVan
{
    public static class Global
    {
        public static string typeImport;
        public static List<string> GenerationTableau_PouleIncompletes = new List<string>();
        public static string ExcelPath = "";
    }
}
