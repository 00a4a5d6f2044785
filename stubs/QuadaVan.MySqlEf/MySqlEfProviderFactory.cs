// Stands in for the ADO.NET provider factory of a MySQL store provider for Entity Framework 4
// (System.Data.Entity): it hands out MySql.Data's objects and answers for the EF provider services.
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace QuadaVan.MySqlEf
{
    /// <summary>
    /// DbProviderFactory registered under the invariant name <see cref="InvariantName"/>: connections,
    /// commands and parameters are MySql.Data's; <see cref="GetService"/> gives EF the DbProviderServices.
    /// </summary>
    public sealed class MySqlEfProviderFactory : DbProviderFactory, IServiceProvider
    {
        public const string InvariantName = "QuadaVan.MySqlEf";

        /// <summary>Read by DbProviderFactories.GetFactory.</summary>
        public static readonly MySqlEfProviderFactory Instance = new MySqlEfProviderFactory();

        private static readonly object sync = new object();

        static MySqlEfProviderFactory()
        {
            EdmSchemaResources.Register();
        }

        private MySqlEfProviderFactory()
        {
        }

        /// <summary>
        /// Installs the EDM schema resource handler and adds this factory to DbProviderFactories
        /// (as a &lt;system.data&gt;&lt;DbProviderFactories&gt; entry would), so that no config entry is needed.
        /// Safe to call more than once.
        /// </summary>
        public static void Register()
        {
            EdmSchemaResources.Register();
            lock (sync)
            {
                // Forces DbProviderFactories to read machine.config and app.config into its table.
                DbProviderFactories.GetFactoryClasses();
                FieldInfo field = typeof(DbProviderFactories).GetField("_providerTable", BindingFlags.NonPublic | BindingFlags.Static);
                DataTable table = field == null ? null : field.GetValue(null) as DataTable;
                if (table == null)
                {
                    throw new InvalidOperationException("DbProviderFactories has no provider table to register " + InvariantName + " in.");
                }
                foreach (DataRow row in table.Rows)
                {
                    if (string.Equals(row["InvariantName"] as string, InvariantName, StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                }
                table.Rows.Add("QuadaVan MySQL EF4 provider", "EF4 store provider for MySQL over MySql.Data",
                    InvariantName, typeof(MySqlEfProviderFactory).AssemblyQualifiedName);
            }
        }

        public override bool CanCreateDataSourceEnumerator
        {
            get { return MySqlClientFactory.Instance.CanCreateDataSourceEnumerator; }
        }

        public override DbCommand CreateCommand()
        {
            return MySqlClientFactory.Instance.CreateCommand();
        }

        public override DbCommandBuilder CreateCommandBuilder()
        {
            return MySqlClientFactory.Instance.CreateCommandBuilder();
        }

        public override DbConnection CreateConnection()
        {
            return MySqlClientFactory.Instance.CreateConnection();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return MySqlClientFactory.Instance.CreateConnectionStringBuilder();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return MySqlClientFactory.Instance.CreateDataAdapter();
        }

        public override DbDataSourceEnumerator CreateDataSourceEnumerator()
        {
            return MySqlClientFactory.Instance.CreateDataSourceEnumerator();
        }

        public override DbParameter CreateParameter()
        {
            return MySqlClientFactory.Instance.CreateParameter();
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(DbProviderServices) ? MySqlEfProviderServices.Instance : null;
        }
    }
}
