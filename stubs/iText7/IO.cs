// Stands in for iText 7's layout API (io part): the standard font names and the image data that
// PDF2 hands to iText.Layout.Element.Image; the bytes are decoded by iTextSharp.LGPLv2.Core.
namespace iText.IO.Font.Constants
{
    /// <summary>Names of the standard 14 fonts used by PDF2.</summary>
    public static class StandardFonts
    {
        public const string HELVETICA_BOLD = "Helvetica-Bold";
        public const string HELVETICA_OBLIQUE = "Helvetica-Oblique";
    }
}

namespace iText.IO.Image
{
    /// <summary>Encoded image bytes; decoded once into an iTextSharp image.</summary>
    public class ImageData
    {
        private readonly byte[] bytes;
        private iTextSharp.text.Image image;

        internal ImageData(byte[] bytes)
        {
            this.bytes = bytes;
        }

        internal iTextSharp.text.Image GetSharpImage()
        {
            if (image == null)
                image = iTextSharp.text.Image.GetInstance(bytes);
            return image;
        }
    }

    public static class ImageDataFactory
    {
        public static ImageData CreateJpeg(byte[] bytes)
        {
            return new ImageData(bytes);
        }
    }
}
