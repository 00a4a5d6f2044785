// Bridges the iTextSharp 5 spellings onto iTextSharp.LGPLv2.Core: Image.GetInstance(Bitmap, ImageFormat)
// is the port's Image.GetInstance(byte[]) over the bitmap saved in that format.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace iTextSharp.text
{
    public static class ImageCompat
    {
        extension(Image)
        {
            public static Image GetInstance(Bitmap bitmap, ImageFormat format)
            {
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, format);
                    return Image.GetInstance(stream.ToArray());
                }
            }
        }
    }
}
