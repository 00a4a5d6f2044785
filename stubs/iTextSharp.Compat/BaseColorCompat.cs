// Bridges the iTextSharp 5 spellings onto iTextSharp.LGPLv2.Core: the upper-case colour names
// BaseColor.BLACK, GRAY, ... are the port's BaseColor.Black, Gray, ...
namespace iTextSharp.text
{
    public static class BaseColorCompat
    {
        extension(BaseColor)
        {
            public static BaseColor BLACK => BaseColor.Black;
            public static BaseColor GRAY => BaseColor.Gray;
            public static BaseColor LIGHT_GRAY => BaseColor.LightGray;
            public static BaseColor RED => BaseColor.Red;
            public static BaseColor BLUE => BaseColor.Blue;
            public static BaseColor PINK => BaseColor.Pink;
            public static BaseColor WHITE => BaseColor.White;
        }
    }
}
