/*
 * Builds one test database with the program's install scripts and joins the program's static
 * context to it, so every class in the "Database" collection shares it. NewDatabase drops and
 * recreates the schema over a server-level connection, then runs the scripts. The constructor then
 * registers the provider, sets the entity connection string, loads the data context and sets up
 * the identity counters, in that order. A failed script run or identity set-up throws, so a broken
 * database stops the tests before any of them starts.
 */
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
            Info = NewDatabase("mitero_test");
            ContextManager.SetEntityConnectionString(Info);
            ContextManager.LoadDataContext();
            WorkDoneNoData ids = IdentityService.InitializeIDs();
            if (!ids.IsOk)
                throw new InvalidOperationException(ids.ErrorMessage);
        }

        /// <summary>An empty database of that name, made by the program's scripts.</summary>
        public static ConnectStringInfo NewDatabase(string name)
        {
            ConnectStringInfo info = NewInfo("mitero", name);
            // Connects with an empty database name, because the target database may not exist yet
            // and is about to be dropped.
            using (var cnx = new MySqlConnection(NewInfo("mitero", "").ConnectString))
            {
                cnx.Open();
                // The name is put into the SQL text inside backquotes. DDL takes no parameters for
                // identifiers. Dropping first gives each run an empty database.
                new MySqlCommand("DROP DATABASE IF EXISTS `" + name + "`; CREATE DATABASE `" + name + "` CHARACTER SET utf8mb4", cnx).ExecuteNonQuery();
            }
            // The scripts are read from a Scripts folder beside the test assembly.
            WorkDoneNoData install = ContextManager.ExecAllScript(info, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts"));
            if (!install.IsOk)
                throw new InvalidOperationException(install.ErrorMessage);
            return info;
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

    /// <summary>
    /// xUnit builds one DatabaseFixture for every class marked [Collection("Database")] and runs
    /// those classes one after another, so they never touch the shared database at the same time.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
