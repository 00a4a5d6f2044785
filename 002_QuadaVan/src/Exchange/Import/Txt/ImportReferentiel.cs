/*
 * Imports a reference-data text file made of a header line followed by sections, each a header
 * line giving an entity name and a line count, then that many data lines. PatchFile first copies
 * the file to a temporary file and reorders the ORGANISME and PARTIE_REF sections so parents are
 * written before the rows that name them; other sections are copied unchanged. The base class then
 * reads the patched file, calling ReadFirstLine, then ImportLine for each data line, then EndJob.
 * ReadFirstLine opens the Connection that the ImportService calls in ImportLine use, and EndJob
 * closes it.
 */
using MySql.Data.MySqlClient;
using QuadaVan.Commons;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace QuadaVan.Exchange.Import.Txt
{
    public class ImportReferentiel : ImportTextFile<ExchangeResultDefault>
    {
        /// <summary>
        /// Every row of the ORGANISME section read by PatchFile, in file order;
        /// ProceedChildsOrganes scans it for children by ParentId.
        /// </summary>
        private List<OrgaStructure> orgaStructures = new List<OrgaStructure>();
        /// <summary>
        /// Organisations written first in the ORGANISME section: those with no parent, plus, once
        /// the section is read, those whose parent id is not in the section.
        /// </summary>
        private List<OrgaStructure> rootStructures = new List<OrgaStructure>();
        /// <summary>
        /// Every row of the PARTIE_REF section, in file order; ProceedParentPartieRef looks parents
        /// up here by PartieRefId.
        /// </summary>
        private List<PartieRef> partieRefs = new List<PartieRef>();
        private List<PartieRef> rootPartieRefs = new List<PartieRef>();

        /// <summary>
        /// Ids already written for PARTIE_REF, so a row reached both as a parent and in the main
        /// loop is written only once.
        /// </summary>
        private List<long> writtenPartieRefId = new List<long>();

        /// <summary>
        /// Opened in ReadFirstLine and closed in EndJob; ImportLine passes it to each ImportService
        /// call.
        /// </summary>
        MySqlConnection Connection { get; set;}


        /// <summary>
        /// The header's content is not checked here; the method only opens Connection. The base
        /// class calls it before starting its own transaction, so Connection is open for every
        /// later ImportLine call.
        /// </summary>
        protected override WorkDoneNoData ReadFirstLine(string line)
        {
            Connection = MiteroDAL.OpenConnection();
            WorkDoneNoData wdnd = WorkDoneNoData.OK;
            return wdnd;
        }

        public override void EndJob()
        {
            MiteroDAL.CloseConnection(Connection);
        }


        /// <summary>
        /// Sends one data line to the ImportService method for its section's entity name, which
        /// fills result in place. An unknown entity name or any exception becomes an ERROR result
        /// carrying the line number, so a bad line does not stop the import. Each outcome adds to
        /// exactly one of ImportSucced, ImportWarned or ImportFailed.
        /// </summary>
        protected override ExchangeResultDefault ImportLine(string entityName, int nmLine, string line, MySqlConnection connection, MySqlTransaction tran)
        {
            var result = new ExchangeResultDefault();

            try
            {
                switch (entityName)
                {
                    case "ORGANISME":
                        ImportService.ImportTxtorganisme(Connection, line, nmLine, result);
                        break;
                    case "BAREME":
                        ImportService.ImportTxtbareme(Connection, line, nmLine, result);
                        break;
                    case "CAT_AGE_GROUP":
                        ImportService.ImportTxtCatAgeGroup(Connection, line, nmLine, result);
                        break;
                    case "CAT":
                        ImportService.ImportTxtCat(Connection, line, nmLine, result);
                        break;
                    case "CAT_SPORTIVE":
                        ImportService.ImportTxtCatSport(Connection, line, nmLine, result);
                        break;
                    case "BAREME_DETAIL":
                        ImportService.ImportTxtbaremeDetail(Connection, line, nmLine, result);
                        break;
                    case "GRILLE_RENCONTRE":
                        ImportService.ImportTxtGrilleRencontre(Connection, line, nmLine, result);
                        break;
                    case "GRILLE_DETAIL":
                        ImportService.ImportTxtGrilleDetail(Connection, line, nmLine, result);
                        break;
                    case "TABLEAU_REF":
                        ImportService.ImportTxttableauRef(Connection, line, nmLine, result);
                        break;
                    case "NIVEAU_REF":
                        ImportService.ImportTxtniveauRef(Connection, line, nmLine, result);
                        break;
                    case "PARTIE_REF":
                        ImportService.ImportTxtpartieRef(Connection, line, nmLine, result);
                        break;
                    case "TYPE_CLASSEMENT":
                        ImportService.ImportTxtTypeclassement(Connection, line, nmLine, result);
                        break;
                    default:
                        result.Status = EnumImportStatus.ERROR;
                        result.Message = string.Format(Resources.Fail_Import, nmLine, "Incompatible avec le type d'import");
                        break;
                }
            }
            catch (Exception ex)
            {
                result.Status = EnumImportStatus.ERROR;
                result.Message = string.Format(Resources.Fail_Import, nmLine, ex.GetBaseException().Message);
            }

            // Any status other than OK or WARNING, ERROR included, counts as failed.
            if (result.Status == EnumImportStatus.OK)
            {
                ImportSucced++;
            }
            else if (result.Status == EnumImportStatus.WARNING)
            {
                ImportWarned++;
            }
            else
            {
                ImportFailed++;
            }


            return result;
        }

        /// <summary>
        /// Reference rows need no follow-up work after the commit.
        /// </summary>
        protected override void AfterImport(MySqlConnection connection)
        {

        }

        /// <summary>
        /// Writes each child's line, then, depth first, all of its descendants, found by scanning
        /// orgaStructures for rows whose ParentId equals that child's OrgaId. Example: children
        /// B(2) and D(4) of a root, with E(5) under B, are written B, E, D.
        /// </summary>
        private void ProceedChildsOrganes(StreamWriter writer, List<OrgaStructure> childs)
        {
            foreach (var orgaStructure in childs)
            {
                writer.WriteLine(orgaStructure.Line);

                if (orgaStructures.Any(o => o.ParentId == orgaStructure.OrgaId))
                {
                    ProceedChildsOrganes(writer, (from o in orgaStructures where o.ParentId == orgaStructure.OrgaId select o).ToList());
                }
            }
        }

        /// <summary>
        /// Writes the PARTIE_REF row with the given id after first writing, recursively, each of
        /// its parents not yet written, then records the id in writtenPartieRefId. An id with no
        /// row in the section writes nothing. Callers check writtenPartieRefId first, so a row is
        /// not written twice.
        /// </summary>
        private void ProceedParentPartieRef(StreamWriter writer, long? parentPartieRefId)
        {
            var pRef = partieRefs.FirstOrDefault(p => p.PartieRefId == parentPartieRefId);

            if(pRef != null)
            {
                if (pRef.ParentId1.HasValue && !writtenPartieRefId.Contains(pRef.ParentId1.Value))
                {
                    ProceedParentPartieRef(writer, pRef.ParentId1);
                }
                if (pRef.ParentId2.HasValue && !writtenPartieRefId.Contains(pRef.ParentId2.Value))
                {
                    ProceedParentPartieRef(writer, pRef.ParentId2);
                }

                writer.WriteLine(pRef.Line);
                writtenPartieRefId.Add(pRef.PartieRefId);
            }
        }

        /// <summary>
        /// Copies fileName into a new temporary file with the same layout: the section headers and
        /// counts are kept, blank lines are dropped, and the data lines of ORGANISME and PARTIE_REF
        /// are reordered. Returns the temporary path, which ExecuteImport reads and then deletes
        /// because it differs from fileName.
        /// </summary>
        protected override string PatchFile(string fileName)
        {
            string resultPath = Path.GetTempFileName();

            try
            {
                using (var reader = new StreamReader(fileName, Encoding.Default))
                {
                    using (var writer = new StreamWriter(resultPath, false, Encoding.Default))
                    {
                        // The file header is copied unchanged, because ReadFirstLine reads it from
                        // the patched file.
                        writer.WriteLine(reader.ReadLine());

                        int nmLine = 1;

                        string line;

                        while ((line = reader.ReadLine()) != null)
                        {
                            nmLine++;

                            if (string.IsNullOrWhiteSpace(line))
                            {
                                continue;
                            }

                            // The section header goes out before its data, so the patched file
                            // keeps the header-and-count structure that ExecuteImport parses.
                            writer.WriteLine(line);

                            // A line that fails to parse as a header is only copied here;
                            // ExecuteImport raises the error when it reaches that line.
                            var wdKeyValue = ParseEntityLine(line);

                            if (wdKeyValue.IsOk && wdKeyValue.HasData)
                            {
                                var kv = wdKeyValue.Data;

                                if (kv.Key == "ORGANISME")
                                {
                                    for (int i = 0; i < kv.Value; i++)
                                    {
                                        nmLine++;

                                        line = reader.ReadLine();

                                        if (!string.IsNullOrWhiteSpace(line))
                                        {
                                            // Columns 0-14 hold the organisation id and columns
                                            // 15-29 the parent id; a row is a root when
                                            // ImportNullableLong yields null. A line shorter than
                                            // 30 characters throws, and the exception leaves
                                            // PatchFile, so ExecuteImport returns an error before
                                            // anything is imported.
                                            long orgaId = ExchangeTools.ImportLong(line.Substring(0, 15).TrimEnd());
                                            long? parentId = ExchangeTools.ImportNullableLong(line.Substring(15, 15).TrimEnd());

                                            OrgaStructure o = new OrgaStructure()
                                            {
                                                OrgaId = orgaId,
                                                ParentId = parentId,
                                                Line = line
                                            };

                                            orgaStructures.Add(o);

                                            if (!parentId.HasValue)
                                            {
                                                rootStructures.Add(o);
                                            }
                                        }
                                    }

                                    // Roots, and organisations whose parent is not in the block,
                                    // are written first, each followed by all its descendants.
                                    rootStructures.AddRange(orgaStructures.Where(o => o.ParentId.HasValue && !orgaStructures.Any(p => p.OrgaId == o.ParentId.Value) && !rootStructures.Contains(o)).ToList());

                                    // Example: rows A(1, no parent), B(2, parent 1) and C(3,
                                    // parent 9, absent from the section) give the roots A then C,
                                    // and the output order A, B, C.
                                    foreach (var rootStructure in rootStructures)
                                    {
                                        writer.WriteLine(rootStructure.Line);

                                        ProceedChildsOrganes(writer, (from o in orgaStructures where o.ParentId == rootStructure.OrgaId select o).ToList());
                                    }
                                }
                                else if (kv.Key == "PARTIE_REF")
                                {
                                    for (int i = 0; i < kv.Value; i++)
                                    {
                                        nmLine++;

                                        line = reader.ReadLine();

                                        if (!string.IsNullOrWhiteSpace(line))
                                        {
                                            // Column 0-14 holds the id, and columns 30-44 and
                                            // 45-59 hold the two parent ids; columns 15-29 are not
                                            // read but stay in the copied line. A line shorter
                                            // than 60 characters throws.
                                            long partieRefId = ExchangeTools.ImportLong(line.Substring(0, 15).TrimEnd());
                                            long? parent1Id = ExchangeTools.ImportNullableLong(line.Substring(30, 15).TrimEnd());
                                            long? parent2Id = ExchangeTools.ImportNullableLong(line.Substring(45, 15).TrimEnd());

                                            PartieRef o = new PartieRef()
                                            {
                                                PartieRefId = partieRefId,
                                                ParentId1 = parent1Id,
                                                ParentId2 = parent2Id,
                                                Line = line
                                            };

                                            partieRefs.Add(o);

                                            if (!parent1Id.HasValue && !parent2Id.HasValue)
                                            {
                                                rootPartieRefs.Add(o);
                                            }
                                        }
                                    }

                                    // Walks the rows in file order and writes each row's unwritten
                                    // parents before it. Example: P5 with parent 7, listed before
                                    // P7 with no parents, calls ProceedParentPartieRef(7), which
                                    // writes P7; then P5 is written, and P7 is skipped when the
                                    // loop reaches it. The output is P7, P5.
                                    foreach (var pRef in partieRefs)
                                    {
                                        if (writtenPartieRefId.Contains(pRef.PartieRefId))
                                        {
                                            continue;
                                        }

                                        if (pRef.ParentId1.HasValue && !writtenPartieRefId.Contains(pRef.ParentId1.Value))
                                        {
                                            ProceedParentPartieRef(writer, pRef.ParentId1);
                                        }
                                        if (pRef.ParentId2.HasValue && !writtenPartieRefId.Contains(pRef.ParentId2.Value))
                                        {
                                            ProceedParentPartieRef(writer, pRef.ParentId2);
                                        }

                                        writer.WriteLine(pRef.Line);
                                        writtenPartieRefId.Add(pRef.PartieRefId);
                                    }
                                }
                                else
                                {
                                    // Other sections keep their file order, with blank lines
                                    // removed.
                                    for (int i = 0; i < kv.Value; i++)
                                    {
                                        nmLine++;

                                        line = reader.ReadLine();

                                        if (!string.IsNullOrWhiteSpace(line))
                                            writer.WriteLine(line);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return resultPath;
        }


        /// <summary>
        /// One ORGANISME data line with the ids PatchFile parsed from it; Line keeps the full text
        /// so it can be written back unchanged.
        /// </summary>
        public class OrgaStructure
        {
            public long OrgaId { get; set; }
            public long? ParentId { get; set; }

            public string Line { get; set; }
        }

        /// <summary>
        /// One PARTIE_REF data line with its id and up to two parent ids; Line is written back
        /// unchanged.
        /// </summary>
        public class PartieRef
        {
            public long PartieRefId { get; set; }
            public long? ParentId1 { get; set; }
            public long? ParentId2 { get; set; }

            public string Line { get; set; }
        }
    }
}
