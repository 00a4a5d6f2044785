/*
 * Runs raw MySQL work beside Entity Framework: script files from a folder, stored procedures
 * inside transactions, and single scalar queries. OpenConnection reads the string stored by
 * SetConnectionString, so that must run first, while ExecAllScript and ExecMySqlRequest take
 * connection info as an argument. CallProcStocks opens and closes its own connection when none is
 * given, otherwise it uses the caller's, and both paths reach a CreateTransaction overload. The
 * overload without a transaction commits or rolls back itself and rethrows failures with a French
 * hint built from the message; the overload taking a transaction leaves commit and rollback to the
 * caller.
 */
using MySql.Data.MySqlClient;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;


namespace QuadaVan
{
    public static class MiteroDAL
    {
        /// <summary>
        /// Plain MySQL string, unlike the entity-wrapped one ContextManager keeps; null until
        /// SetConnectionString runs.
        /// </summary>
        private static String ConnectionString { get; set; }

        /// <summary>
        /// Creates the connection string for the DAL connection
        /// </summary>
        /// <param name="pConnectionStringInfo"></param>
        public static void SetConnectionString(ConnectStringInfo pConnectionStringInfo)
        {
            MiteroDAL.ConnectionString = pConnectionStringInfo.ConnectString;
        }

        /// <summary>
        /// Opencnx
        /// </summary>
        public static MySqlConnection OpenConnection()
        {
            // The caller owns the opened connection and hands it back to CloseConnection when
            // done.
            var cnx = new MySqlConnection(MiteroDAL.ConnectionString);
            cnx.Open();
            return cnx;
        }

        /// <summary>
        /// Close
        /// </summary>
        public static void CloseConnection(MySqlConnection cnx)
        {
            cnx.Close();
            cnx.Dispose();
        }


        #region Fonctions d'import pour le module d'import des tables via script SQL

        /// <summary>
        /// Executes all the sql scripts of a folder, sorted by name
        /// </summary>
        /// <param name="connectStringInfo"></param>
        internal static WorkDoneNoData ExecAllScript(ConnectStringInfo connectStringInfo, string sqlFolderPath)
        {
            // Stays null when the folder holds no .sql file; the final result comes from the flag,
            // not from this.
            WorkDoneNoData returnData = null;
            bool IsException = false;
            string errorMsg = null;

            #region table
            // A missing folder is not an error: nothing runs and OK is returned.
            if (Directory.Exists(sqlFolderPath))
            {
                // Only files matching *.sql directly in the folder are taken, not subfolders.
                // Names compare as text without extension, so 01_base runs before 02_data, but
                // 10_a sorts before 2_a.
                string[] files = Directory.GetFiles(sqlFolderPath, "*.sql");

                // sorted the files by name
                foreach (string file in files.OrderBy(s => Path.GetFileNameWithoutExtension(s)))
                {
                    returnData = ExecMySqlScript(connectStringInfo, file);
                    
                    if (!returnData.IsOk)
                    {
                        IsException = true;
                        errorMsg = returnData.ErrorMessage;
                        // Stopping here leaves earlier scripts applied, since no transaction spans
                        // the files.
                        break;
                    }
                }
            }

            // The error keeps the failing script's message but not its file name.
            return IsException ? WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, errorMsg) : WorkDoneNoData.OK;
            #endregion
        }

        /// <summary>
        /// Executes a sql script file
        /// </summary>
        private static WorkDoneNoData ExecMySqlScript(ConnectStringInfo connectStringInfo, string filePath)
        {
            WorkDoneNoData workDoneNoData = null;
            try
            {
                // connection to the bdd
                using (MySqlConnection connection = new MySqlConnection(@connectStringInfo.ConnectString))
                {
                    connection.Open();

                    // MySqlScript splits the text into statements on its delimiter and runs them
                    // in order. Reading the file sits inside the try, so an unreadable file also
                    // becomes a DAO_ERROR.
                    var script = new MySqlScript(connection, File.ReadAllText(filePath));

                    script.Execute();

                    return WorkDoneNoData.OK;
                }
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.Message);
            }
        }

        /// <summary>
        /// traitement d'insertion et retourner un id
        /// </summary>
        /// <param name="cnx"></param>
        /// <param name="psName"></param>
        /// <param name="listParameter"></param>
        internal static object CreateTransaction(MySqlConnection cnx, string psName, IEnumerable<MySqlParameter> listParameter)
        {
            object retdata = null;
            // This overload owns the transaction: the procedure runs inside it and is committed on
            // success or rolled back on any exception.
            using (MySqlTransaction tran = cnx.BeginTransaction())
            {
                try
                {
                    using (MySqlCommand c = cnx.CreateCommand())
                    {
                        c.Transaction = tran;
                        c.CommandType = CommandType.StoredProcedure;
                        c.CommandTimeout = (int)ConnectStringInfo.CheckTimeOut;

                        c.CommandText = psName;

                        //on ajoute les parametres nécessaires aux procédures stockées
                        int i = 0;
                        // Only the first parameter's value is passed, as var_line, plus the second
                        // as var_tableau_id for Import_inscription; names, types and further
                        // parameters are ignored. For Import_inscription with values "a;b" and 7,
                        // the procedure receives var_line="a;b" and var_tableau_id=7.
                        foreach (MySqlParameter p in listParameter)
                        {
                            i++;
                            if (i == 1)
                                c.Parameters.AddWithValue("var_line", p.Value);
                            if (i == 2 && psName == "Import_inscription")
                                c.Parameters.AddWithValue("var_tableau_id", p.Value);
                        }

                        // ExecuteScalar returns the first column of the first row the procedure
                        // yields, or null when there is none.
                        retdata = c.ExecuteScalar();
                        if (psName.Equals("Import_licencie"))
                        {
                            // Import_licencie always reports 0, whatever the procedure returned.
                            retdata = 0;
                        }
                    }

                    tran.Commit();

                    return retdata;
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    List<string> errors = new List<string>();
                    // Picks a French hint by looking for id column names in the database message.
                    // Checks run in order, so for Import_inscription a message naming both JOUE_ID
                    // and TAB_ID yields only the player hint; an unlisted procedure gets no hint.
                    switch (psName)
                    {
                        case "Import_inscription":
                            if (ex.Message.Contains("JOUE_ID"))
                            {
                                errors.Add("Le joueur n'existe pas");
                                break;
                            }
                            else
                            {
                                if (ex.Message.Contains("TOUR_ID"))
                                    errors.Add("Le tour n'existe pas");
                                else if (ex.Message.Contains("POUL_ID"))
                                    errors.Add("La poule n'existe pas");
                                else if (ex.Message.Contains("TAB_ID"))
                                    errors.Add("Le tableau n'existe pas");
                                break;
                            }
                        case "Import_licencie":
                            if (ex.Message.Contains("EPRV_ID"))
                            {
                                errors.Add("L'épreuve n'existe pas");
                                break;
                            }
                            else
                            {
                                if (ex.Message.Contains("LIC_ID"))
                                    errors.Add("Le licencié n'existe pas");
                                break;
                            }
                        case "Import_joueur":
                            if (ex.Message.Contains("LIC_ID"))
                            {
                                errors.Add("Le licencié n'existe pas");
                                break;
                            }
                            else
                            {
                                if (ex.Message.Contains("EPRV_ID"))
                                    errors.Add("L'épreuve n'existe pas");
                                break;
                            }
                    }

                    StringBuilder sb = new StringBuilder();
                    // At most one hint is ever added, so the builder holds that hint or stays
                    // empty.
                    if (errors != null && errors.Count() > 0)
                    {
                        foreach (var error in errors)
                        {
                            sb.Append(error);
                        }
                    }
                    // Callers receive a plain Exception, not the MySqlException; a TOUR_ID failure
                    // reads "Le tour n'existe pas - " followed by the original message, and with
                    // no hint the text starts with " - ".
                    throw new Exception(sb.ToString() + " - " + ex.Message);
                }
            }
        }

        /// <summary>
        /// traitement d'insertion et retourner un id
        /// </summary>
        /// <param name="cnx"></param>
        /// <param name="psName"></param>
        /// <param name="listParameter"></param>
        internal static object CreateTransaction(MySqlConnection cnx, string psName, IEnumerable<MySqlParameter> listParameter, MySqlTransaction tran)
        {
            object retdata = null;
            // Runs on the caller's transaction and never commits or rolls back, so a failure
            // propagates unchanged and the caller decides the transaction's fate.
            using (MySqlCommand c = cnx.CreateCommand())
            {
                c.Transaction = tran;
                c.CommandType = CommandType.StoredProcedure;
                c.CommandTimeout = (int)ConnectStringInfo.CheckTimeOut;

                c.CommandText = psName;

                //on ajoute les parametres nécessaires aux procédures stockées
                int i = 0;
                // Same parameter mapping as the overload above: first value as var_line, second as
                // var_tableau_id only for Import_inscription.
                foreach (MySqlParameter p in listParameter)
                {
                    i++;
                    if (i == 1)
                        c.Parameters.AddWithValue("var_line", p.Value);
                    if (i == 2 && psName == "Import_inscription")
                        c.Parameters.AddWithValue("var_tableau_id", p.Value);
                }

                retdata = c.ExecuteScalar();
                if (psName.Equals("Import_licencie"))
                {
                    // Import_licencie returns 0 regardless of the procedure's result, as in the
                    // other overload.
                    return 0;
                }

                return retdata;
            }
        }

        #endregion


        /// <summary>
        /// traitement de procedures stockées
        /// </summary>
        /// <param name="psName"></param>
        /// <param name="listParameter"></param>
        public static object CallProcStocks(string psName, IEnumerable<MySqlParameter> listParameter, MySqlConnection connection = null)
        {
            // Both branches overwrite this with CreateTransaction's result, which may be null.
            object retdata = 0;

            // Without a connection, one is opened from the stored string and closed in finally
            // even when the procedure throws; a connection passed in stays open for the caller.
            if (connection == null)
            {
                connection = MiteroDAL.OpenConnection();
                try
                {
                    retdata = CreateTransaction(connection, psName, listParameter);
                }
                finally
                {
                    MiteroDAL.CloseConnection(connection);
                }
            }
            else
                retdata = CreateTransaction(connection, psName, listParameter);

            return retdata;
        }

        /// <summary>
        /// traitement de procedures stockées dans une transaction existante
        /// </summary>
        /// <param name="psName"></param>
        /// <param name="listParameter"></param>
        public static object CallProcStocks(string psName, IEnumerable<MySqlParameter> listParameter, MySqlConnection connection, MySqlTransaction tran)
        {
            // The transaction must belong to connection; this path adds no error hints and no
            // commit.
            object retData = CreateTransaction(connection, psName, listParameter, tran);

            return retData;
        }

        /// <summary>
        /// execute a sql query and return scalar
        /// </summary>
        /// <param name="connectStringInfo"></param>
        public static WorkDone<object> ExecMySqlRequest(ConnectStringInfo connectStringInfo, string sqlRequest)
        {
            MySqlConnection connection = null;
            try
            {
                object retData = null;
                // Connects with the info passed in, not the stored DAL string.
                connection = new MySqlConnection(@connectStringInfo.ConnectString);
                connection.Open();
                using (MySqlCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = (int)ConnectStringInfo.CheckTimeOut;
                    cmd.CommandText = sqlRequest;
                    // ExecuteScalar gives the first column of the first row or null; for an UPDATE
                    // the data is null, so callers rely on IsOk.
                    retData = cmd.ExecuteScalar();
                }
                return WorkDone<object>.BuildOk(retData);
            }
            catch (Exception ex)
            {
                // The whole exception goes into the error result, not only its message.
                return WorkDone<object>.BuildError(WorkDoneStatus.DAO_ERROR, ex);
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                    // ClearPool drops the pooled connections for this string, so the next open
                    // builds a new physical connection instead of reusing one.
                    MySqlConnection.ClearPool(connection);
                }
            }
        }
    }
}
