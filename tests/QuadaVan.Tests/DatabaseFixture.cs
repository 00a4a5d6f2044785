using System;
using System.IO;
using MySql.Data.MySqlClient;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.MySqlEf;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// A fresh database made by the program's own scripts, then joined as the program joins it:
    /// SetEntityConnectionString, the parameters, then the identity counters. The server comes from
    /// MITERO_TEST_DB_HOST (default 127.0.0.1).
    /// </summary>
    public class DatabaseFixture
    {
        public ConnectStringInfo Info { get; private set; }

        public DatabaseFixture()
        {
            MySqlEfProviderFactory.Register();
            Info = NewInfo("mitero");
            using (var cnx = new MySqlConnection(NewInfo("mitero", "").ConnectString))
            {
                cnx.Open();
                new MySqlCommand("DROP DATABASE IF EXISTS mitero_test; CREATE DATABASE mitero_test CHARACTER SET utf8mb4", cnx).ExecuteNonQuery();
            }
            WorkDoneNoData install = ContextManager.ExecAllScript(Info, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts"));
            if (!install.IsOk)
                throw new InvalidOperationException(install.ErrorMessage);
            ContextManager.SetEntityConnectionString(Info);
            ContextManager.LoadDataContext();
            WorkDoneNoData ids = IdentityService.InitializeIDs();
            if (!ids.IsOk)
                throw new InvalidOperationException(ids.ErrorMessage);
        }

        public static ConnectStringInfo NewInfo(string password, string database = "mitero_test")
        {
            return new ConnectStringInfo
            {
                Name = Environment.GetEnvironmentVariable("MITERO_TEST_DB_HOST") ?? "127.0.0.1",
                Port = "3306",
                Database = database,
                Login = "mitero",
                Password = password
            };
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
