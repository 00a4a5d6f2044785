/*
 * Pulls the shown text out of a PDF file. Each page's content stream is parsed operator by
 * operator, and strings drawn by the text operators are decoded from Windows-1252 bytes. A newline
 * is added at each text positioning and at the end of a text block, and a form feed closes each
 * page.
 */
using System.Collections.Generic;
using System.Text;
using iTextSharp.text.pdf;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Text of a PDF written with the standard fonts (WinAnsi): the strings shown by Tj, TJ, ' and "
    /// in each page's content stream, one line per text positioning.
    /// </summary>
    static class PdfText
    {
        public static string Read(string path)
        {
            var text = new StringBuilder();
            var reader = new PdfReader(path);
            try
            {
                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    var parser = new PdfContentParser(new PrTokeniser(reader.GetPageContent(page)));
                    var operands = new List<PdfObject>();
                    // Parse fills operands with the operands, followed by the operator; an empty
                    // list marks the end of the stream.
                    while (parser.Parse(operands).Count > 0)
                    {
                        string op = operands[operands.Count - 1].ToString();
                        // For Tj, ' and " the string is the operand just before the operator.
                        if (op == "Tj" || op == "'" || op == "\"")
                            Append(text, operands[operands.Count - 2]);
                        else if (op == "TJ")
                            foreach (PdfObject item in ((PdfArray)operands[0]).ArrayList)
                                Append(text, item);
                        else if ((op == "Td" || op == "TD" || op == "Tm" || op == "T*" || op == "ET") && text.Length > 0 && text[text.Length - 1] != '\n')
                            text.Append('\n');
                    }
                    text.Append('\f');
                }
            }
            finally
            {
                reader.Close();
            }
            return text.ToString();
        }

        private static void Append(StringBuilder text, PdfObject value)
        {
            var s = value as PdfString;
            if (s != null)
                text.Append(PdfEncodings.ConvertToString(s.GetBytes(), "Cp1252"));
        }
    }
}
