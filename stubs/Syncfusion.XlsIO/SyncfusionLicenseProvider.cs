// Stands in for Syncfusion.Licensing: there is no licence behind this replacement, so the key is
// only recorded and nothing depends on it.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        private static string licenseKey;

        public static void RegisterLicense(string licenseKey)
        {
            SyncfusionLicenseProvider.licenseKey = licenseKey;
        }
    }
}
