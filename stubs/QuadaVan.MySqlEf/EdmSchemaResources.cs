// Stands in for the EDM schema (XSD) resources of System.Data.Entity.dll, which Mono's build of
// that assembly lacks: EF validates every CSDL/SSDL/MSL and provider manifest against them.
using System;
using System.Reflection;

namespace QuadaVan.MySqlEf
{
    /// <summary>Answers AppDomain.ResourceResolve for the "System.Data.Resources.*.xsd" streams that EF asks of its own assembly.</summary>
    internal static class EdmSchemaResources
    {
        private static readonly object sync = new object();
        private static bool registered;

        internal static void Register()
        {
            lock (sync)
            {
                if (registered)
                {
                    return;
                }
                AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
                registered = true;
            }
        }

        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            Assembly self = typeof(EdmSchemaResources).Assembly;
            if (args.Name != null
                && args.Name.StartsWith("System.Data.Resources.", StringComparison.Ordinal)
                && self.GetManifestResourceInfo(args.Name) != null)
            {
                return self;
            }
            return null;
        }
    }
}
