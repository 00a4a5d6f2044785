/*
 * Writes pot lines into the template's parties sheet, one row for each cell of a line rather than
 * one row per item. RowToWrite is a running counter kept across WriteItem calls, so the rows of
 * successive items stack without gaps, and it replaces the row index the base class passes in.
 * Each row repeats line-level values such as the time label, amounts, order number, pot date and
 * total item count. Beside them it writes the cell's table number, division, colour as separate R,
 * G, B values and partie labels. FinalizeExport sets landscape orientation after the base step.
 */
namespace QuadaVan.Exchange.Export.Xls
{
    using QuadaVan.Models;
    using QuadaVan.Models.Bean;
    using QuadaVan.Properties;
    using Syncfusion.XlsIO;
    using System.Collections.Generic;
    using System.Linq;

    using System.Drawing;

    public class ExportXlspot : ExportXlsTemplate<potLigneBean>
    {
        private pot pt;
        /// <summary>
        /// Last row written so far; it starts at 1, so the first row written is row 2.
        /// </summary>
        private int RowToWrite { get; set; }

        private int CurrentTable { get; set; }

        /// <summary>
        /// Item count taken once in the constructor and repeated in column 8 of every row.
        /// </summary>
        private int NbElement { get; set; }

        public ExportXlspot(string pTemplateFilePath, IEnumerable<potLigneBean> datapotList, pot pt)
            : base(pTemplateFilePath, Resources.ed311_pot, datapotList)
		{
            RowToWrite = 1;
            CurrentTable = 1;
            NbElement = datapotList.Count();
            this.pt = pt;
        }

        protected override void FinalizeExport(IWorkbook workBook)
        {
            base.FinalizeExport(workBook);

            // Applies to the sheet selected in PrepareWorkSheet.
            CurrentWorksheet.PageSetup.Orientation = ExcelPageOrientation.Landscape;
        }

        protected override void WriteItem(int rowIndex, potLigneBean itemToWrite)
        {
            // Ignores the passed row index. With RowToWrite at 1 the first item starts at row 2,
            // and if it has three cells the next item starts at row 5.
            rowIndex = RowToWrite + 1;
            // The table number restarts at 1 for each item and goes up once per cell, so a
            // three-cell item writes 1, 2 and 3 in column 2.
            CurrentTable = 1;

            foreach (var c in itemToWrite.Cells)
            {
                {
                    // A leading apostrophe is Excel's text prefix, placed before the HH:mm value.
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 1], string.Format("'{0:HH:mm}", itemToWrite.LigneLb).ToString());
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 2], CurrentTable);
                    // A cell without a partie gets empty text in columns 3, 14 and 15.
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 3], c.potTabpartieBean != null ? c.potTabpartieBean.divisionBean.divisionLibelle : "");

                    // A known colour name is split into its channels, so Red gives 255, 0, 0. Any
                    // other code is parsed as an HTML colour, so #00FF00 gives 0, 255, 0.
                    if (c.CodeCellCouleur != null)
                    {
                        var couleur = Color.FromName(c.CodeCellCouleur);
                        if (couleur.IsKnownColor)
                        {
                            
                            SetCellValue(CurrentWorksheet.Range[rowIndex, 4], couleur.R.ToString());
                            SetCellValue(CurrentWorksheet.Range[rowIndex, 5], couleur.G.ToString());
                            SetCellValue(CurrentWorksheet.Range[rowIndex, 6], couleur.B.ToString());
                        }
                        else // Hexa
                        {
                            var couleurConverti = ColorTranslator.FromHtml(c.CodeCellCouleur);
                            SetCellValue(CurrentWorksheet.Range[rowIndex, 4], couleurConverti.R.ToString());
                            SetCellValue(CurrentWorksheet.Range[rowIndex, 5], couleurConverti.G.ToString());
                            SetCellValue(CurrentWorksheet.Range[rowIndex, 6], couleurConverti.B.ToString());
                        }
                    }
                    else
                    {
                        // A cell with no colour code is written as white, 255 in each channel.
                        SetCellValue(CurrentWorksheet.Range[rowIndex, 4], 255);
                        SetCellValue(CurrentWorksheet.Range[rowIndex, 5], 255);
                        SetCellValue(CurrentWorksheet.Range[rowIndex, 6], 255);
                    }


                    SetCellValue(CurrentWorksheet.Range[rowIndex, 7], itemToWrite.Montpot);
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 8], NbElement);
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 9], itemToWrite.Mont);
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 10], itemToWrite.Util);
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 11], itemToWrite.NmOrdre);
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 12], pt.POT_DT);
                    SetCellValue(CurrentWorksheet.Range[rowIndex, 13], c.Idtableaupartie);

                    {
                        SetCellValue(CurrentWorksheet.Range[rowIndex, 14], c.potTabpartieBean != null ? c.potTabpartieBean.LbTypepartie : "");
                        // The partie label gets the same apostrophe text prefix as the time in
                        // column 1.
                        SetCellValue(CurrentWorksheet.Range[rowIndex, 15], c.potTabpartieBean != null ? "'" + c.potTabpartieBean.Lbpartie : "");
                    }

                    // All three counters advance once per cell. Because RowToWrite persists
                    // between calls, the next item starts below these rows instead of writing over
                    // them.
                    RowToWrite++;
                    rowIndex++;
                    CurrentTable++;
                }
            }
        }
    }
}
