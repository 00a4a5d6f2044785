/*
 * Base class for importing a text file made of a header line followed by sections: each section is
 * a header line, with the entity name in characters 0-16 and the line count from character 20,
 * then that many data lines. ExecuteImport calls PatchFile, passes the first line to
 * ReadFirstLine, then feeds each non-blank data line to ImportLine inside one MySQL transaction,
 * commits, and calls AfterImport. EndJob runs at the end whether or not the import succeeded.
 * Subclasses update the three counters from ImportLine.
 */
using iTextSharp.text;
using MySql.Data.MySqlClient;
using QuadaVan.Commons;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Text;

namespace QuadaVan.Exchange.Import.Txt
{
    public abstract class ImportTextFile<T> : ExchangeAbstract, IFileImport<T> where T : ExchangeResultDefault
    {
        protected abstract WorkDoneNoData ReadFirstLine(string line);
        protected abstract T ImportLine(string entityName, int nmLine, string line, MySqlConnection connection, MySqlTransaction tran);
        protected abstract void AfterImport(MySqlConnection connection);

        protected abstract string PatchFile(string filename);
        public int ImportSucced { get; set; }
        public int ImportWarned { get; set; }
        public int ImportFailed { get; set; }
        public SqlConnection SqlConnection { get; set; }

        /// <summary>
        /// Subclasses reach their data through the context taken from ContextManager.GetDbContext
        /// when the importer is built.
        /// </summary>
        public ImportTextFile() : base(ContextManager.GetDbContext())
        {
        }
        /// <summary>
        /// Runs the import with no progress reporting.
        /// </summary>
        public WorkDone<IEnumerable<T>> ExecuteImport(string fileName)
        {
            WorkDone<IEnumerable<T>> wd = ExecuteImport(fileName, null);
            return wd;
        }

        public virtual void EndJob() { }

       

        /// <summary>
        /// Splits a section header: characters 0-16, trimmed, give the entity name, and everything
        /// from character 20 must parse as an integer count. Example: "PARTIE_REF" padded to 20
        /// characters and followed by "12" gives (PARTIE_REF, 12). A line shorter than 20
        /// characters, or a count that is not a number, yields an error result instead of throwing.
        /// </summary>
        protected WorkDone<KeyValuePair<string, int>> ParseEntityLine(string line)
        {
            try
            {
                string entityName = line.Substring(0, 17).Trim();
                string nmStr = line.Substring(20).Trim();

                int nm = Int32.Parse(nmStr);

                return WorkDone<KeyValuePair<string, int>>.BuildOk(new KeyValuePair<string, int>(entityName, nm));
            }
            catch (Exception ex)
            {
                return WorkDone<KeyValuePair<string, int>>.BuildError(WorkDoneStatus.GENERIC_ERROR, string.Format(Resources.Error_ImportTxt_Entity_NotFound, ex.GetBaseException().Message));
            }
        }


        /// <summary>
        /// Any exception, whether from patching, a bad header or the commit, is turned into an
        /// error result with the base exception's message. An exception thrown inside the loop
        /// rolls back every row written in the transaction.
        /// </summary>
        public WorkDone<IEnumerable<T>> ExecuteImport(string fileName, BackgroundWorker worker)
        {
            try
            {
                string fileNameChecked = PatchFile(fileName);

                List<T> results = new List<T>();

                using (var reader = new StreamReader(fileNameChecked, Encoding.Default))
                {
                    // On an empty file ReadLine returns null, and that null is passed on to
                    // ReadFirstLine.
                    var wd = ReadFirstLine(reader.ReadLine());

                    if (!wd.IsOk)
                    {
                        throw new Exception(string.Format(Resources.ImportText_FirstLine_Error, wd.ErrorMessage));
                    }

                    string line;
                    var nmLine = 1;

                    // The connection is opened only after the header check, so a rejected header
                    // never opens one.
                    var connection = MiteroDAL.OpenConnection();
                    try
                    {
                        using (var tran = connection.BeginTransaction())
                        {
                            try
                            {
                                while ((line = reader.ReadLine()) != null)
                                {
                                    nmLine++;

                                    if (string.IsNullOrWhiteSpace(line))
                                    {
                                        continue;
                                    }

                                    WorkDone<KeyValuePair<string, int>> wdKeyValue = ParseEntityLine(line);

                                    // A non-blank line here must be a section header; anything
                                    // else aborts the whole import and reports its line number.
                                    if (wdKeyValue.IsOk && wdKeyValue.HasData)
                                    {
                                        var kv = wdKeyValue.Data;

                                        double totalLine = kv.Value;
                                        int percent;
                                        int nbLine = 0;

                                        // Exactly kv.Value lines are read as data, blank ones
                                        // included, so the header's count must match the file;
                                        // nmLine keeps the physical line number for messages.
                                        for (int i = 0; i < kv.Value; i++)
                                        {
                                            nmLine++;

                                            line = reader.ReadLine();

                                            if (!string.IsNullOrWhiteSpace(line))
                                            {
                                                var importPorcent = ImportLine(kv.Key, nmLine, line, connection, tran);
                                                if (worker != null)
                                                {
                                                    percent = 100 - (int)(((totalLine - nbLine) / totalLine) * 100);
                                                    worker.ReportProgress(percent, Resources.Current_Import + " " + kv.Key);

                                                }
                                                results.Add(importPorcent);
                                            }

                                            nbLine++;
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception(string.Format(Resources.ImportText_EntityLine_Error, nmLine));
                                    }
                                }

                                // Reached only when every section header parsed; the rows commit
                                // together.
                                tran.Commit();
                            }
                            catch
                            {
                                tran?.Rollback();
                                throw;
                            }
                            finally
                            {
                                // Reports 99 after either the commit or the rollback.
                                worker?.ReportProgress(99, Resources.Refresh_Import);
                            }

                            // Runs after the commit, so its work is outside the transaction, and
                            // it is skipped when the transaction fails.
                            AfterImport(connection);
                            worker?.ReportProgress(100, Resources.Succes_Import);
                        }
                    }
                    finally
                    {
                        connection.Close();
                    }
                }

                // Deletes the temporary copy made by PatchFile; an unchanged name means the
                // original file was read, and it is kept.
                if (fileNameChecked != fileName)
                {
                    File.Delete(fileNameChecked);
                }
                
                return WorkDone<IEnumerable<T>>.BuildOk(results);
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<T>>.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);

            }
            finally
            {
                // Runs after success or failure, so a subclass can release what ReadFirstLine
                // acquired.
                EndJob();
            }
        }

        /// <summary>
        /// Runs the named stored procedure with a 600-second command timeout.
        /// </summary>
        private void modifyTableToMyISAM(MySqlConnection cnx)
        {
            using (var cmd = cnx.CreateCommand())
            {
                cmd.CommandText = "Set_MyISAM_Structure";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = 600;

                cmd.ExecuteNonQuery();
            }
        }
        private void modifyTableToInnoDB(MySqlConnection cnx)
        {
            using (var cmd = cnx.CreateCommand())
            {
                cmd.CommandText = "Set_InnoDB_Structure";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = 600;

                cmd.ExecuteNonQuery();
            }
        }
    }
}
