/*
 * Result records for one imported line. Every import reports a status and a message, and
 * registration imports add the licence, bib, name, points, sex and category shown for the row.
 */
using QuadaVan.Commons;

namespace QuadaVan.Exchange.Models
{
    public class ExchangeResultDefault
    {
        public EnumImportStatus Status { get; set; }
        public string Message { get; set; }
    }
    public class ExchangeResultInscrit : ExchangeResultDefault
    {
        public string Licence { get; set; }
        /// <summary>
        /// Importinscription leaves this null on error rows where the bib cell was blank or not an
        /// integer.
        /// </summary>
        public int? Dossard { get; set; }
        public string Nom { get; set; }
        public decimal? NbPoints { get; set; }
        public string Sexe { get; set; }
        public string Categorie { get; set; }
    }
}
