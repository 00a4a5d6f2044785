// Bridges the iTextSharp 5 spellings onto iTextSharp.LGPLv2.Core: PdfContentByte.SetRGBColorFill
// is the port's SetRgbColorFill.
namespace iTextSharp.text.pdf
{
    public static class PdfContentByteCompat
    {
        extension(PdfContentByte content)
        {
            public void SetRGBColorFill(int red, int green, int blue) => content.SetRgbColorFill(red, green, blue);
        }
    }
}
