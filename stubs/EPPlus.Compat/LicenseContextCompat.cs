// Bridges EPPlus 5's licence setting onto EPPlus 4.5.3.3, which has none: the enum
// OfficeOpenXml.LicenseContext and the static property ExcelPackage.LicenseContext, which only
// records its value. EPPlus 4.5 is LGPL and needs no licence.
// The extension block is in the global namespace because the callers name the type fully
// (OfficeOpenXml.ExcelPackage.LicenseContext) without a using of OfficeOpenXml.
using OfficeOpenXml;

namespace OfficeOpenXml
{
    public enum LicenseContext
    {
        Commercial,
        NonCommercial
    }
}

public static class ExcelPackageLicenseCompat
{
    private static LicenseContext? licenseContext;

    extension(ExcelPackage)
    {
        public static LicenseContext? LicenseContext
        {
            get { return licenseContext; }
            set { licenseContext = value; }
        }
    }
}
