/*
 * Writes one row per final-table partie into the template sheet, at the row index the base class
 * supplies, across 35 columns. Columns 1-2 hold the partie number and a forfeit flag. Columns 3-12
 * hold the first player's registration data and win flag, and columns 13-22 hold the second
 * player's in the same layout. Columns 23-29 hold up to seven manche scores, 30-32 the division
 * labels and table count, and 33-35 the time, the date and an empty cell. The isCorpo flag passed
 * to the constructor decides which club fields are written for both players.
 */
namespace QuadaVan.Exchange.Export.Xls
{
    using QuadaVan.Models;
    using QuadaVan.Models.Bean;
    using QuadaVan.Properties;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;

    public class ExportXlstableauFinal : ExportXlsTemplate<tableaupartieBean>
    {
        /// <summary>
        /// Fixed for the whole export by the constructor, so every row uses the same choice of club
        /// columns.
        /// </summary>
        bool isCorpo;
        public ExportXlstableauFinal(string pTemplateFilePath, IEnumerable<tableaupartieBean> ListtableaupartieBean, bool isCorpo)
            : base(pTemplateFilePath, Resources.Edition_308d_tableau_Final, ListtableaupartieBean)
        {
            this.isCorpo = isCorpo;
        }

        protected override void WriteItem(int rowIndex, tableaupartieBean itemToWrite)
        {
            SetCellValue(CurrentWorksheet.Range[rowIndex, 1], itemToWrite.Numpartie);
            // Convert.ToInt32 on a bool gives 1 or 0. A forfeit by either player writes 1, and
            // only a partie with no forfeit writes 0.
            SetCellValue(CurrentWorksheet.Range[rowIndex, 2], Convert.ToInt32(itemToWrite.IsForfait1 || itemToWrite.IsForfait2));
            SetCellValue(CurrentWorksheet.Range[rowIndex, 3], itemToWrite.inscription1.NumLicence);
            // A missing dossard, place or point count is written as 0 (0.0 for points) rather than
            // left blank, unlike the manche columns further on.
            SetCellValue(CurrentWorksheet.Range[rowIndex, 4], itemToWrite.inscription1.Dossard.HasValue ? itemToWrite.inscription1.Dossard : 0);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 5], itemToWrite.inscription1.Nom);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 6], itemToWrite.inscription1.Prenom);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 7], itemToWrite.inscription1.Place.HasValue ? itemToWrite.inscription1.Place : 0);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 8], itemToWrite.inscription1.NbPoint.HasValue ? itemToWrite.inscription1.NbPoint : 0.0M);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 9], itemToWrite.inscription1.FgEchelon);
            // isCorpo switches only columns 10-11 and 20-21 to the corporate club number and name.
            if (isCorpo)
            {
                SetCellValue(CurrentWorksheet.Range[rowIndex, 10], itemToWrite.inscription1.NumclubCorpo);
                SetCellValue(CurrentWorksheet.Range[rowIndex, 11], itemToWrite.inscription1.clubCorpo);
            }
            else
            {
                SetCellValue(CurrentWorksheet.Range[rowIndex, 10], itemToWrite.inscription1.Numclub);
                SetCellValue(CurrentWorksheet.Range[rowIndex, 11], itemToWrite.inscription1.club);
            }
            // Each player's win flag is also written as 1 or 0, so a row with neither flag set
            // shows 0 in both columns 12 and 22.
            SetCellValue(CurrentWorksheet.Range[rowIndex, 12], Convert.ToInt32(itemToWrite.Isjoueur1Win));

            // The second player's block repeats columns 3-12 ten columns further right, so a
            // layout change must be made in both blocks.
            SetCellValue(CurrentWorksheet.Range[rowIndex, 13], itemToWrite.inscription2.NumLicence);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 14], itemToWrite.inscription2.Dossard.HasValue ? itemToWrite.inscription2.Dossard : 0);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 15], itemToWrite.inscription2.Nom);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 16], itemToWrite.inscription2.Prenom);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 17], itemToWrite.inscription2.Place.HasValue ? itemToWrite.inscription2.Place : 0);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 18], itemToWrite.inscription2.NbPoint.HasValue ? itemToWrite.inscription2.NbPoint : 0.0M);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 19], itemToWrite.inscription2.FgEchelon);
            if (isCorpo)
            {
                SetCellValue(CurrentWorksheet.Range[rowIndex, 20], itemToWrite.inscription2.NumclubCorpo);
                SetCellValue(CurrentWorksheet.Range[rowIndex, 21], itemToWrite.inscription2.clubCorpo);
            }
            else
            {
                SetCellValue(CurrentWorksheet.Range[rowIndex, 20], itemToWrite.inscription2.Numclub);
                SetCellValue(CurrentWorksheet.Range[rowIndex, 21], itemToWrite.inscription2.club);
            }
            
            SetCellValue(CurrentWorksheet.Range[rowIndex, 22], Convert.ToInt32(itemToWrite.Isjoueur2Win));

            // A manche without a value becomes an empty string, so that column stays blank. A
            // value of 11 is passed as the string "11".
            SetCellValue(CurrentWorksheet.Range[rowIndex, 23], itemToWrite.manche1.HasValue ? itemToWrite.manche1.ToString() : "");
            SetCellValue(CurrentWorksheet.Range[rowIndex, 24], itemToWrite.manche2.HasValue ? itemToWrite.manche2.ToString() : "");
            SetCellValue(CurrentWorksheet.Range[rowIndex, 25], itemToWrite.manche3.HasValue ? itemToWrite.manche3.ToString() : "");
            SetCellValue(CurrentWorksheet.Range[rowIndex, 26], itemToWrite.manche4.HasValue ? itemToWrite.manche4.ToString() : "");
            SetCellValue(CurrentWorksheet.Range[rowIndex, 27], itemToWrite.manche5.HasValue ? itemToWrite.manche5.ToString() : "");
            SetCellValue(CurrentWorksheet.Range[rowIndex, 28], itemToWrite.manche6.HasValue ? itemToWrite.manche6.ToString() : "");
            SetCellValue(CurrentWorksheet.Range[rowIndex, 29], itemToWrite.manche7.HasValue ? itemToWrite.manche7.ToString() : "");
            // Columns 30 and 31 take the event and group labels from the partie's division.
            SetCellValue(CurrentWorksheet.Range[rowIndex, 30], itemToWrite.divisionBean.epreuveLibelle);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 31], itemToWrite.divisionBean.LibGroupedivision);
            SetCellValue(CurrentWorksheet.Range[rowIndex, 32], itemToWrite.NbTable);

            { 
                // Without an hour, both the time and date cells get null. With one, column 33 gets
                // the apostrophe-prefixed HH:mm text, such as 14:30, and column 34 the day as
                // dd/MM/yyyy.
                SetCellValue(CurrentWorksheet.Range[rowIndex, 33], itemToWrite.Heure.HasValue ? string.Format("'{0:HH:mm}", itemToWrite.Heure).ToString() : null);
                SetCellValue(CurrentWorksheet.Range[rowIndex, 34], itemToWrite.Heure.HasValue ? string.Format("{0:dd/MM/yyyy}", itemToWrite.Heure.Value.Date) : null);
                // Column 35 is written as an empty string, which replaces any template content in
                // that cell.
                SetCellValue(CurrentWorksheet.Range[rowIndex, 35], "");
            }

        }

    }
}
