// Stands in for the EDM schema (XSD) resources of System.Data.Entity.dll, which Mono's build of
// that assembly lacks: EF validates every CSDL/SSDL/MSL and provider manifest against them. They are
// read from the reference System.Data.Entity.dll that the build copies to EdmSchema/ beside this assembly
// (its CodeBase, which stays where it was built when a test runner shadow-copies it).
using System;
using System.IO;
using System.Reflection;

namespace QuadaVan.MySqlEf
{
    /// <summary>Answers AppDomain.ResourceResolve for the "System.Data.Resources.*.xsd" streams that EF asks of its own assembly.</summary>
    internal static class EdmSchemaResources
    {
        private static readonly object sync = new object();
        private static bool registered;
        private static Assembly schemas;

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
            if (args.Name == null || !args.Name.StartsWith("System.Data.Resources.", StringComparison.Ordinal))
            {
                return null;
            }
            lock (sync)
            {
                if (schemas == null)
                {
                    string file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(EdmSchemaResources).Assembly.CodeBase).LocalPath), "EdmSchema", "System.Data.Entity.dll");
                    if (!File.Exists(file))
                    {
                        return null;
                    }
                    schemas = Assembly.ReflectionOnlyLoadFrom(file);
                }
            }
            return schemas.GetManifestResourceInfo(args.Name) != null ? schemas : null;
        }
    }
}
