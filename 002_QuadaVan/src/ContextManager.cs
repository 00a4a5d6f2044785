/*
 * Holds the process-wide database settings and the checks run around them.
 * SetEntityConnectionString must run before GetDbContext, since it stores the Entity Framework
 * string that every new context is built from, and it passes the same info to MiteroDAL. The check
 * and version methods open their own MySQL connections from a ConnectStringInfo given to them, and
 * turn any exception into an error result rather than throwing. LoadDataContext fills the shared
 * Parameters dictionary from the parametre table and returns the user tabs to display; when the
 * parameter load fails or anything throws, it resets Parameters to null.
 */
using MySql.Data.MySqlClient;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace QuadaVan
{
    public static class ContextManager
    {
        /// <summary>
        /// Stays null until SetEntityConnectionString runs; GetDbContext passes it unchanged to the
        /// miteroEntities constructor.
        /// </summary>
        private static String EntityConnectionString { get; set; }

        /// <summary>
        /// Maps each PARM_CD to its PARM_LB. LoadDataContext replaces it as a whole and sets it to
        /// null whenever the load fails, so readers must expect null before the first successful
        /// load.
        /// </summary>
        public static Dictionary<String, String> Parameters { get; private set; }

        /// <summary>
        /// Creates the connection string for the DbContext
        /// </summary>
        /// <param name="pConnectionStringInfo"></param>
        public static void SetEntityConnectionString(ConnectStringInfo pConnectionStringInfo)
        {
            // The entity string wraps the raw MySQL string through the format. The same info goes
            // to MiteroDAL, so Entity Framework and the direct ADO.NET calls reach one database.
            ContextManager.EntityConnectionString = String.Format(ConnectStringInfo.EntityConnectionStringFormat, pConnectionStringInfo.ConnectString);
            MiteroDAL.SetConnectionString(pConnectionStringInfo);
        }

        /// <summary>
        /// RefreshContext
        /// </summary>
        /// <param name="context"></param>
        public static void RefreshContext(miteroEntities context)
        {
            // Added entries are left out by the state filter, and the key check drops entries that
            // carry no EntityKey, such as relationship entries, so only real entities are
            // reloaded.
            var refreshableObjects = (from entry in context.ObjectStateManager.GetObjectStateEntries(EntityState.Unchanged | EntityState.Deleted | EntityState.Modified)
                                      where entry.EntityKey != null
                    select entry.Entity);

            // StoreWins overwrites the in-memory values with the database values, including
            // pending modifications, so unsaved edits on these entities are lost.
            context.Refresh(RefreshMode.StoreWins, refreshableObjects);
        }


        /// <summary>
        /// Check the connection to BDD to see if the connection string and credentials are ok
        /// </summary>
        public static WorkDoneNoData CheckMITERODatabaseConnection(ConnectStringInfo connectStringInfo)
        {
            try
            {                
                MySqlConnection cnx = new MySqlConnection(connectStringInfo.ConnectString);
                cnx.Open();
                using (MySqlCommand c = cnx.CreateCommand())
                {
                    c.CommandType = CommandType.Text;
                    c.CommandTimeout = (int)ConnectStringInfo.CheckTimeOut;

                    // Reading the organisme table checks both that the login works and that the
                    // application schema is reachable; a missing table or denied access throws and
                    // yields ERROR.
                    c.CommandText = "SELECT * FROM organisme";
                    // ExecuteNonQuery runs the SELECT without reading any rows; only whether it
                    // throws matters here.
                    c.ExecuteNonQuery();
                }
                return WorkDoneNoData.OK;
            }
            catch
            {
                // Every failure, from a bad connection string to a timeout, becomes ERROR with no
                // detail.
                return WorkDoneNoData.ERROR; ;
            }
        }


        /// <summary>
        /// A faire toutes les 5 mins, pour renouveler la connexion avec la base, qui peut se degrader si pas de requetage depuis longtemps
        /// </summary>
        /// <param name="connectStringInfo"></param>
        public static WorkDoneNoData CheckMySqlConnection(ConnectStringInfo connectStringInfo)
        {
            try
            {
                // The using block closes the connection on both success and exception, so each
                // periodic call leaves no connection open.
                using (MySqlConnection cnx = new MySqlConnection(connectStringInfo.ConnectString))
                {
                    cnx.Open();
                    using (MySqlCommand c = cnx.CreateCommand())
                    {
                        c.CommandType = CommandType.Text;
                        c.CommandTimeout = (int)ConnectStringInfo.CheckTimeOut;

                        // CURDATE needs no table, so this only checks that the server answers a
                        // query.
                        c.CommandText = "SELECT CURDATE()";
                        c.ExecuteNonQuery();
                    }
                }
                return WorkDoneNoData.OK;
            }
            catch
            {
                return WorkDoneNoData.ERROR; ;
            }
        }

        /// <summary>
        /// get DataBase Version
        /// </summary>
        /// <param name="connectStringInfo"></param>
        public static string GetDataBaseVersion(ConnectStringInfo connectStringInfo)
        {
            string ret;

            try
            {
                MySqlConnection cnx = new MySqlConnection(connectStringInfo.ConnectString);
                cnx.Open();
                using (MySqlCommand c = cnx.CreateCommand())
                {
                    // The version is the PARM_LB of the parametre row whose code is BASE, the same
                    // row UpdateDataBaseVersion writes.
                    string sqlQuery = "SELECT PARM_LB FROM parametre WHERE PARM_CD = 'BASE'";

                    MySqlDataAdapter myDataAdapter = new MySqlDataAdapter();
                    myDataAdapter.SelectCommand = new MySqlCommand(sqlQuery, cnx);
                    DataSet myDataSet = new DataSet();
                    myDataAdapter.Fill(myDataSet);
                    // Takes the first column of the first row; if no BASE row exists, Rows[0]
                    // throws and the catch returns an empty string.
                    ret = myDataSet.Tables[0].Rows[0].ItemArray[0].ToString();
                }
            }
            catch (Exception ex)
            {
                // Any failure gives an empty string, so an empty result cannot be told apart from
                // a stored empty value.
                ret = "";
            }

            return ret;
        }

        /// <summary>
        /// update the database with new version
        /// exemple : UPDATE parametre SET PARM_LB = '1.8' WHERE PARM_CD = 'BASE'
        /// </summary>
        /// <param name="version"></param>
        public static WorkDoneNoData UpdateDataBaseVersion(ConnectStringInfo connectStringInfo, string version)
        {
            // Escaping keeps a quote inside version from ending the SQL literal, since the value
            // is pasted into the text. A null version is formatted as nothing, so the row would be
            // set to ''.
            string safeVersion = version == null ? null : MySqlHelper.EscapeString(version);
            string p = string.Format("UPDATE parametre SET PARM_LB = '{0}' WHERE PARM_CD = '{1}'", safeVersion, "BASE");
            // Uses the connection info passed in, not the stored one, so it works even before
            // SetEntityConnectionString is called.
            WorkDoneNoData returnData = MiteroDAL.ExecMySqlRequest(connectStringInfo, p);
            return returnData;
        }

        /// <summary>
        /// ObtainsNewcontext
        /// </summary>
        public static miteroEntities GetDbContext()
        {
            try
            {
                return new miteroEntities(ContextManager.EntityConnectionString);
            }
            catch
            {
                // Callers get null instead of an exception when the context cannot be built and
                // must check for it.
                return null;
            }
        }

        /// <summary>
        /// reloads all the parameters from the database
        /// </summary>
        public static WorkDone<List<user_tab>> LoadDataContext()
        {
            try
            {
                // The context is disposed when this block ends, so every service call that uses it
                // runs inside the block.
                using (miteroEntities ctx = ContextManager.GetDbContext())
                {
                    //On recharge les parametres
                    WorkDone<IEnumerable<parametre>> workDoneParemters = ParameterService.GetAllParameters(ctx);
                    if (workDoneParemters.IsOk)
                    {
                        //on stocke les parametres dans un dictionnaire
                        Parameters = new Dictionary<string, string>();
                        // Dictionary.Add throws on a duplicate PARM_CD, which the outer catch
                        // turns into an error and a null Parameters.
                        workDoneParemters.Data.ToList().ForEach(par => Parameters.Add(par.PARM_CD, par.PARM_LB));

                        //On recharge les onglets
                        WorkDone<IEnumerable<user_tab>> workDoneUserTabs = ParameterService.GetUserTabs(ctx);
                        if (workDoneUserTabs.IsOk)
                        {
                            List<user_tab> result = new List<user_tab>();

                            // Only tabs flagged BL_SHOWMENU and linked to a tableau go on; the
                            // alias rule below may drop more.
                            foreach (user_tab userTab in workDoneUserTabs.Data.Where(userTab => userTab.BL_SHOWMENU))
                            {
                                if (!userTab.TAB_ID.HasValue)
                                    continue;
                                WorkDone<tableau> workDoneTab = divisionService.GettableauById(ctx, userTab.TAB_ID.Value);
                                if (workDoneTab.IsOk && workDoneTab.HasData)
                                {
                                    tableau tab = workDoneTab.Data;
                                    // The tab takes the tableau alias, or the division code of its
                                    // tour when that alias is empty; for example a null alias with
                                    // DIV_CD 'SM' gives 'SM'.
                                    userTab.TAB_ALIAS = String.IsNullOrEmpty(tab.TAB_ALIAS) ? tab.tour.division.DIV_CD : tab.TAB_ALIAS;
                                    // A tab whose alias and division code are both empty is
                                    // skipped, as is one whose tableau lookup fails.
                                    if (!String.IsNullOrEmpty(userTab.TAB_ALIAS))
                                        result.Add(userTab);
                                }
                            }
                            return WorkDone<List<user_tab>>.BuildOk(result);
                        }
                        else
                        {
                            // Parameters keep the values just loaded even though the tab load
                            // failed.
                            return WorkDone<List<user_tab>>.BuildError(WorkDoneStatus.GENERIC_ERROR, "");
                        }
                    }
                    else
                    {
                        // Clearing Parameters tells readers that no valid parameter set is loaded.
                        ContextManager.Parameters = null;
                        return WorkDone<List<user_tab>>.BuildError(WorkDoneStatus.GENERIC_ERROR, Resources.ContextLoading_Error);
                    }
                }
            }
            catch (Exception ex)
            {
                ContextManager.Parameters = null;
                return WorkDone<List<user_tab>>.BuildError(WorkDoneStatus.GENERIC_ERROR, Resources.ContextLoading_Error);
            }
        }


        /// <summary>
        /// Executes all the sql scripts of a folder
        /// </summary>
        /// <param name="connectStringInfo"></param>
        public static WorkDoneNoData ExecAllScript(ConnectStringInfo connectStringInfo, string sqlScriptPath)
        {
            #region Execution des requetes
            // MiteroDAL runs the folder's .sql files in name order and stops at the first failure.
            WorkDoneNoData returnData = MiteroDAL.ExecAllScript(connectStringInfo, sqlScriptPath);

            return returnData;
            #endregion
        }

    }
}
