/*
 * Runs the text and Excel import and export jobs against the fixture database and checks what they
 * store or write. Each test builds its input through TestData: either a text file made of a header
 * line and blocks, each block being a heading line followed by entity lines, or an xlsx sheet. It
 * then runs one Import or Export job and opens a new context to read the rows back. AllOk is the
 * shared check for jobs that return one result per line. The package round trip points
 * ContextManager at a second database and points it back in a finally block. Tests in the
 * "Database" collection run one at a time, so they can share that static connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using OfficeOpenXml;
using QuadaVan.Commons;
using QuadaVan.Exchange.Export.Txt;
using QuadaVan.Exchange.Export.Xls;
using QuadaVan.Exchange.Import.Txt;
using QuadaVan.Exchange.Import.Xls;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Text and Excel exchange as PopupImport, PopupExportCentral, PopupImportInscrit (with
    /// inscriptionForm's save) and PopupPrintpot call it.
    /// </summary>
    [Collection("Database")]
    public class ExchangeJobsTests
    {
        /// <summary>
        /// Shared fixture. Its Info names the test database, which the package round trip copies
        /// rows from and restores the connection to.
        /// </summary>
        private readonly DatabaseFixture db;

        public ExchangeJobsTests(DatabaseFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Fails unless the job as a whole succeeded and every per-line result is OK. Each
        /// assertion carries the job's error message or the failing line's message, so a failure
        /// shows which line broke.
        /// </summary>
        private static void AllOk<T>(WorkDone<IEnumerable<T>> result) where T : ExchangeResultDefault
        {
            Assert.True(result.IsOk, result.ErrorMessage);
            Assert.All(result.Data, r => Assert.True(r.Status == EnumImportStatus.OK, r.Message));
        }

        [Fact]
        public void Referentiel_import_stores_its_rows_parents_first_and_updates_them_on_a_new_import()
        {
            // Validity period for the CAT and CAT_SPORTIVE lines. The lookups further down use a
            // date that falls inside it.
            DateTime start = new DateTime(1950, 1, 1), end = new DateTime(1951, 12, 31);
            // The header word REFERENTIEL picks the import type. A null field leaves a reference
            // empty, as for the federation row, which has no parent organisme.
            string path = TestData.WriteFile("referentiel.txt", "REFERENTIEL",
                // A child before its parent: PatchFile writes the parent first.
                TestData.Block("ORGANISME", TestData.Line("15 15 32 15 1 1", 7700002, 7700001, "Ligue X", "LX", "R", 0), TestData.Line("15 15 32 15 1 1", 7700001, null, "Fédération X", "FX", "R", 0)),
                TestData.Block("CAT_AGE_GROUP", TestData.Line("15 32 32", "XV", "Vét.", "Vétérans X")),
                TestData.Block("CAT", TestData.Line("15 15 15 32 10 10 1", 7700001, "XV", "XV1", "Vétéran X1", start, end, "M")),
                TestData.Block("CAT_SPORTIVE", TestData.Line("15 32 15 10 10 1", 7700001, "Vétérans X", "V+70X", start, end, "M")),
                TestData.Block("BAREME", TestData.Line("15 15 32", 7700001, 7700001, "Barème X")),
                TestData.Block("BAREME_DETAIL", TestData.Line("15 15 8 8 8", 7700001, 7700001, 1, 1, 100), TestData.Line("15 15 8 8 8", 7700002, 7700001, 2, 1, 60)),
                TestData.Block("GRILLE_RENCONTRE", TestData.Line("15 15 15 32 8 1", 7700001, 7700001, "PX3", "Poule de 3 X", 3, "P")),
                TestData.Block("GRILLE_DETAIL", TestData.Line("15 15 8 8 8", 7700001, 7700001, 1, 1, 3), TestData.Line("15 15 8 8 8", 7700002, 7700001, 2, 2, 3), TestData.Line("15 15 8 8 8", 7700003, 7700001, 3, 1, 2)),
                TestData.Block("TABLEAU_REF", TestData.Line("15 15 32 1 8", 7700001, "TX4", "Tableau de 4 X", "S", 4)),
                TestData.Block("NIVEAU_REF", TestData.Line("15 15 15 32 8 1 15", 7700001, 7700001, "1/2", "Demi-finales", 2, 1, null), TestData.Line("15 15 15 32 8 1 15", 7700002, 7700001, "F", "Finale", 1, 0, 7700001)),
                // The final before the two semi-finals it comes from: PatchFile writes them first.
                TestData.Block("PARTIE_REF", TestData.Line("15 15 15 15", 7700003, 7700002, 7700001, 7700002), TestData.Line("15 15 15 15", 7700001, 7700001, null, null), TestData.Line("15 15 15 15", 7700002, 7700001, null, null)),
                TestData.Block("TYPE_CLASSEMENT", TestData.Line("15 32 15 8", 7700001, "Classé X", "X90", 9000)));

            // Kept in a variable so its success and failure counters can be read after the run.
            var import = new ImportReferentiel();
            AllOk(import.ExecuteImport(path));
            // 19 is the number of entity lines, not blocks: 2 ORGANISME + 1 + 1 + 1 + 1 + 2
            // BAREME_DETAIL + 1 + 3 GRILLE_DETAIL + 1 + 2 NIVEAU_REF + 3 PARTIE_REF + 1 = 19.
            Assert.Equal(new[] { 19, 0 }, new[] { import.ImportSucced, import.ImportFailed });

            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // The league row points at the federation even though the league came first in the
                // file.
                Assert.Equal(7700001, ctx.organismes.Single(o => o.ORGA_ID == 7700002).ORG_ORGA_ID);
                // This lookup by date and sex "M" must resolve to the one sporting category
                // imported above.
                Assert.Equal(7700001, ReferentielService.GetCategorieSportiveByDateAndSex(ctx, new DateTime(1950, 6, 1), "M").Data.CAT_SPORT_ID);
                Assert.Equal("Vétérans X", ReferentielService.GetCategorieAdministrativeByDateAndSex(ctx, new DateTime(1950, 6, 1), "M").Data.cat_age_group.GCAT_LB);
                bareme bar = divisionService.GetAllbareme(ctx).Data.Single(b => b.BAR_ID == 7700001);
                // Ordered by classement rank, the two detail lines give 100 points, then 60.
                Assert.Equal(new[] { 100, 60 }, bar.bareme_details.OrderBy(d => d.DBAR_NM_CLASSEMENT).Select(d => (int)d.DBAR_NB_POINT));
                // All three GRILLE_DETAIL lines hang off the one grille.
                Assert.Equal(3, ctx.grille_rencontre.Single(g => g.GRIL_ID_RENC == 7700001).grille_details.Count);
                tableau_ref tabRef = divisionService.GetAlltableauRef(ctx).Data.Single(t => t.TABREF_CD == "TX4");
                // Ordered by id, the niveaux come back as "1/2" and then "F", as in the file.
                Assert.Equal(new[] { "1/2", "F" }, tabRef.niveau_refs.OrderBy(n => n.NIVREF_ID).Select(n => n.NIVREF_CD));
                partie_ref final = ctx.partie_ref.Single(p => p.RPARTI_ID_PARTIE_REF == 7700003);
                // The final's two parent references are the two semi-finals, although the final
                // was listed before them.
                Assert.Equal(new long?[] { 7700001, 7700002 }, new[] { final.PAR_RPARTI_ID_PARTIE_REF, final.PAR2_RPARTI_ID_PARTIE_REF });
                // A value of 9500 points resolves to the classement type imported on the last
                // line.
                Assert.Equal(7700001, ReferentielService.GetclassementByPoint(ctx, 9500).Data.TCLST_ID);
            }

            // The next season's file: the same key updates the row, and a league under the stored
            // federation is added.
            path = TestData.WriteFile("referentiel2.txt", "REFERENTIEL",
                TestData.Block("ORGANISME", TestData.Line("15 15 32 15 1 1", 7700003, 7700001, "Ligue Y", "LY", "R", 0)),
                TestData.Block("BAREME", TestData.Line("15 15 32", 7700001, 7700001, "Barème Y")));
            // Only the per-line statuses are checked on this second run. A new ImportReferentiel
            // instance starts from zeroed counters.
            AllOk(new ImportReferentiel().ExecuteImport(path));
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // Single would throw if the re-import had added a second row. The label changing
                // from "Barème X" to "Barème Y" shows the existing row was updated.
                Assert.Equal("Barème Y", ctx.baremes.Single(b => b.BAR_ID == 7700001).BAR_LB);
                // The new league's parent exists only because of the first import.
                Assert.Equal(7700001, ctx.organismes.Single(o => o.ORGA_ID == 7700003).ORG_ORGA_ID);
            }
        }

        [Fact]
        public void Licencie_and_club_import_stores_them_and_reports_an_unknown_block_without_stopping()
        {
            // One column layout shared by both LICENCIE lines.
            const string lic = "15 15 15 15 15 32 32 1 10 8 1 1 1 1 10 10 8 8";
            // The EQUIPE block does not belong in a LICENCIES file. The test expects it to be
            // rejected while the other blocks still load.
            string path = TestData.WriteFile("licencies.txt", "LICENCIES",
                TestData.Block("CLUB", TestData.Line("15 15 8 32 32 1", 7700101, null, "0770001", "Tennis de table de Xville", "TT XVILLE", "C")),
                TestData.Block("EQUIPE", TestData.Line("15", 1)),
                TestData.Block("LICENCIE",
                    TestData.Line(lic, 7700101, -1, 7700101, null, -1, "XAVIER", "Anne", "F", new DateTime(1990, 5, 4), "7700101", "F", "T", null, "C", null, null, 120, 1234.5m),
                    TestData.Line(lic, 7700102, -1, 7700101, null, -1, "XAVIER", "Paul", "M", new DateTime(1992, 1, 2), "7700102", "F", "T", null, "C", null, null, 300, 890)));

            // Kept in a variable to read its counters.
            var import = new Importlicencieclub();
            WorkDone<IEnumerable<ExchangeResultDefault>> result = import.ExecuteImport(path);

            // A rejected line still leaves IsOk true; the failure shows only in the per-line
            // results and the counters.
            Assert.True(result.IsOk, result.ErrorMessage);
            // 3 successes = 1 club + 2 licenciés; 1 failure = the EQUIPE line.
            Assert.Equal(new[] { 3, 1 }, new[] { import.ImportSucced, import.ImportFailed });
            Assert.Equal(string.Format(Resources.Fail_Import, 5, "Incompatible avec le type d'import"), Assert.Single(result.Data, r => r.Status == EnumImportStatus.ERROR).Message);
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                licencie anne = licencieService.GetlicencieByNum(ctx, "7700101").Data;
                // The decimal points value 1234.5 survives, and the licencié is linked to the club
                // through the club number given on the CLUB line.
                Assert.Equal(new object[] { "Anne", "F", new DateTime(1990, 5, 4), 1234.5m, "0770001" }, new object[] { anne.PERS_LB_PRENOM, anne.PERS_FG_SEXE, anne.PERS_DT_NAISSANCE, anne.LIC_NB_POINT, anne.club.CLUB_NM });
                // A search by club number returns both licenciés, Anne before Paul.
                Assert.Equal(new[] { "Anne", "Paul" }, licencieService.Searchlicencie(ctx, new QuadaVan.Criterion.licencieSearchCriterion { Nmclub = "0770001" }).Data.Select(b => b.Prenom));
                Assert.Equal("TT XVILLE", clubService.GetclubByNumclub(ctx, "0770001").Data.CLUB_LB_COURT);
            }
        }

        [Fact]
        public void Text_import_stops_on_a_bad_first_line_and_rolls_back_on_a_bad_entity_line()
        {
            // "PACKAGE 12" is not an accepted first line, so the whole job fails.
            string badHeader = TestData.WriteFile("badheader.txt", "PACKAGE 12", TestData.Block("PACKAGE", TestData.Line("15 15 32", 7700201, "CENTRAL", "Pkg")));
            WorkDone<IEnumerable<ExchangeResultDefault>> result = new Importpackage().ExecuteImport(badHeader);
            Assert.False(result.IsOk);
            // Formatting with an empty argument leaves only the message's fixed text. This
            // compares that text whatever the job puts into the placeholder.
            Assert.StartsWith(string.Format(Resources.ImportText_FirstLine_Error, ""), result.ErrorMessage);

            string badEntity = TestData.WriteFile("badentity.txt", "LICENCIES",
                TestData.Block("CLUB", TestData.Line("15 15 8 32 32 1", 7700202, null, "0770002", "Club Y", "CLUB Y", "C")), "CLUB           x");
            result = new Importlicencieclub().ExecuteImport(badEntity);
            Assert.False(result.IsOk);
            // Unlike an unknown block, an unreadable entity line makes the whole job fail and
            // reports its line number.
            Assert.Equal(string.Format(Resources.ImportText_EntityLine_Error, 4), result.ErrorMessage);
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                Assert.Null(clubService.GetclubByNumclub(ctx, "0770002").Data);
            }
        }

        /// <summary>
        /// A tableau's poules, entrants, matches with their sets and classements, as rows of text to compare.
        /// </summary>
        private static List<string> Snapshot(miteroEntities ctx, long tabId)
        {
            // Each row is tagged P, I, M or C and the list is sorted, so the comparison ignores
            // the order the database returns rows in. Ids are part of each row, so a round trip
            // must keep them. Sets with no first score are left out; the rest are taken in rank
            // order as "score1-score2".
            tableau tab = ctx.tableaux.Single(t => t.TAB_ID == tabId);
            return tab.poules.Select(p => string.Join(" ", "P", p.POUL_ID, p.POUL_CD, p.POUL_LB, p.GRIL_ID_RENC, p.DIV_ID))
                .Concat(tab.inscriptions.Select(i => string.Join(" ", "I", i.INSC_ID, i.JOUE_ID, i.TOUR_ID, i.INSC_NB_DOSSARD, i.POUL_ID, i.INSC_NB_RANG_POULE)))
                .Concat(tab.poules.SelectMany(p => p.tableau_parties).Select(tp => string.Join(" ", "M", tp.TABPART_ID_TABLEAU, tp.POUL_ID, tp.INSC_ID, tp.INS_INSC_ID, tp.PARTI_ID,
                    tp.partie.LIC_ID, tp.partie.LIC_LIC_ID, tp.partie.PARTI_BL_GAGNE1, tp.partie.PARTI_BL_GAGNE2, tp.partie.PARTI_BL_FORFAIT, tp.TABPART_NM_VAINQUEUR,
                    string.Join(",", tp.manches.Where(m => m.MANCH_NB_SCORE1.HasValue).OrderBy(m => m.MANCH_NB_RANG).Select(m => m.MANCH_NB_SCORE1 + "-" + m.MANCH_NB_SCORE2)))))
                .Concat(tab.classements.Select(c => string.Join(" ", "C", c.CLST_ID, c.POUL_ID, c.LIC_ID, c.CLST_NB_RANG)))
                .OrderBy(s => s).ToList();
        }

        [Fact]
        public void Package_exported_then_imported_into_an_empty_database_gives_the_same_poules_entrants_and_matches()
        {
            // Used in the header, the PACKAGE and PACKAGE_TABLEAU lines, the export and the final
            // lookup.
            const long pkgId = 7700301;
            long tabId;
            List<string> source;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // A competition with one tableau and one poule. Results are then entered on the
                // first three of its matches, so the snapshot holds sets, winners and classements
                // to carry over.
                tabId = TestData.NewCompetition(ctx, "Pkg", 4, 1).Tableau.TAB_ID;
                List<tableaupartieBean> matches = divisionService.GettableaupartieBeanOfpoule(ctx, ctx.poules.Single(p => p.TAB_ID == tabId)).Data.ToList();
                TestData.Play(ctx, matches[0], false, "7", "-9", "5", "3");
                TestData.Play(ctx, matches[1], false, "-0", "-4", "-12");
                TestData.Play(ctx, matches[2], true);
            }
            // The central's package arrives first (PopupImport, type PACKAGE): its date is the header's.
            string central = TestData.WriteFile("central.txt", "01/12/2026-09:00:00" + pkgId,
                TestData.Block("PACKAGE", TestData.Line("15 15 32", pkgId, "CENTRAL", "Package Pkg")), TestData.Block("PACKAGE_TABLEAU", TestData.Line("15 15", pkgId, tabId)));
            AllOk(new Importpackage().ExecuteImport(central));
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                package pkg = divisionService.GetAllpackage(ctx).Data.Single(p => p.PKG_ID == pkgId);
                // Only the day at the start of the header shows in this date. The time and the
                // package id that follow it in the header do not.
                Assert.Equal(new DateTime(2026, 12, 1), pkg.PKG_DATE_DESC);
                Assert.Equal(tabId, Assert.Single(pkg.tableaux).TAB_ID);
                // Taken after the package import, so it is the state the export has to reproduce.
                source = Snapshot(ctx, tabId);
            }

            // PopupExportCentral, type package.
            string path = TestData.TempFile("package.txt");
            // Writes the package as a text file for the central.
            AllOk(new ExportTxtpackage(path, pkgId).ExecuteExport());

            // The receiving database holds what the central sent (the export carries results only:
            // a TOUR line is its id and date): every row but the results, copied as they are.
            ConnectStringInfo target = DatabaseFixture.NewDatabase(db.Info.Database + "_import");
            using (var cnx = new MySqlConnection(target.ConnectString))
            {
                cnx.Open();
                // SET without GLOBAL turns foreign key checks off for this connection only, so the
                // tables can be filled in any order. INSERT IGNORE skips rows that already exist.
                // No poule, inscription, partie, manche or classement table is copied; they must
                // come from the file.
                string copy = "SET FOREIGN_KEY_CHECKS = 0;" + string.Concat(new[] { "organisme", "grille_rencontre", "club", "licencie", "epreuve", "division", "tour", "tableau", "joueur", "package", "package_tableau" }
                    .Select(t => string.Format("INSERT IGNORE INTO `{0}` SELECT * FROM `{1}`.`{0}`;", t, db.Info.Database)));
                new MySqlCommand(copy, cnx).ExecuteNonQuery();
            }
            try
            {
                // From here on, every GetDbContext call opens the target database.
                ContextManager.SetEntityConnectionString(target);
                AllOk(new Importpackage().ExecuteImport(path));
                using (miteroEntities ctx = ContextManager.GetDbContext())
                {
                    // Equal snapshots mean the import recreated the same ids, entrants, scores and
                    // classements from the exported file alone.
                    Assert.Equal(source, Snapshot(ctx, tabId));
                }
            }
            finally
            {
                // Restored in finally, so a failed assertion does not leave later tests on the
                // target database.
                ContextManager.SetEntityConnectionString(db.Info);
            }
        }

        [Fact]
        public void Single_matches_export_writes_one_line_per_match_of_the_tableau_and_imports_back()
        {
            long tabId;
            List<partie> parties;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Seul", 3, 1);
                tabId = comp.Tableau.TAB_ID;
                // Only a match with no absent player is played.
                TestData.Play(ctx, divisionService.GettableaupartieBeanOfpoule(ctx, comp.Poules[0]).Data.First(m => m.HasNotAbsent), false, "8", "8", "8");
                // Absent entrants have no real match. The remaining parties are ordered by
                // descending id, the order the exported lines are compared in.
                parties = comp.Poules[0].tableau_parties.Where(tp => tp.INSC_ID != Constant.INSC_ABSENT_ID && tp.INS_INSC_ID != Constant.INSC_ABSENT_ID)
                    .Select(tp => tp.partie).OrderByDescending(p => p.PARTI_ID).ToList();
            }

            string path = TestData.TempFile("parties.txt");
            AllOk(new ExportTxtpartieSeule(path, tabId).ExecuteExport());

            string[] lines = File.ReadAllLines(path);
            // lines[0] is the file header. lines[1] is the entity heading: "PARTIE" padded to 15
            // characters, then the line count.
            Assert.Equal(string.Format(Resources.Export_Txt_Entity_Header, "PARTIE".PadRight(15), parties.Count), lines[1]);
            // Each match line is read by fixed position: the match id from the first 15
            // characters, and the two licence numbers from 8 characters each at offsets 137 and
            // 145.
            Assert.Equal(parties.Select(p => p.PARTI_ID + "|" + p.licencie1.LIC_NB_LICENCE + "|" + p.licencie2.LIC_NB_LICENCE),
                lines.Skip(2).Take(parties.Count).Select(l => l.Substring(0, 15).Trim() + "|" + l.Substring(137, 8).Trim() + "|" + l.Substring(145, 8).Trim()));

            // The central reads the file as a package: the matches it holds are updated.
            AllOk(new Importpackage().ExecuteImport(path));
        }

        [Fact]
        public void Entrants_import_from_an_xlsx_file_enters_known_licencies_and_reports_bad_rows()
        {
            long tabId;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                division div = TestData.NewDivision(ctx, "Xls");
                // Xls02 differs from Xls01 only by its 2000 points, above this cap of 1995. It is
                // the row that comes back as WARNING.
                div.DIV_NB_POINT_MAX = 1995;
                ctx.SaveChanges();
                tabId = div.tours.First().tableaux.First().TAB_ID;
                TestData.NewPlayer(ctx, "Xls01", "M", 1500, "XlsA");
                TestData.NewPlayer(ctx, "Xls02", "M", 2000, "XlsA");
            }
            string path = TestData.TempFile("inscrits.xlsx");
            // Removed first so that EPPlus creates a new workbook. Otherwise it would open the
            // file left by an earlier run, where a sheet named "Inscrits" already exists.
            File.Delete(path);
            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Inscrits");
                // Column 1 is the licence number and column 2 the dossard. Row 3 is blank, row 4
                // has no licence, row 5 an unknown licence, and row 6 repeats row 1.
                object[][] rows = { new object[] { "Xls01", 11 }, new object[] { "Xls02", 12 }, new object[] { null, null }, new object[] { null, 14 },
                    new object[] { "Xls99", 15 }, new object[] { "Xls01", 16 } };
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < 2; c++)
                        sheet.Cells[r + 1, c + 1].Value = rows[r][c];
                package.Save();
            }

            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // PopupImportInscrit, then inscriptionForm.Importinscription's save.
                var list = new List<inscriptionBean>();
                // The job adds accepted rows to list. Nothing is written to the tableau until
                // SaveListinscription is called.
                WorkDone<IEnumerable<ExchangeResultInscrit>> result = new Importinscription(ctx, tabId, list).ExecuteImport(path);

                Assert.True(result.IsOk, result.ErrorMessage);
                // Six rows give five results: the blank row 3 produces none.
                Assert.Equal("OK WARNING ERROR ERROR ERROR", string.Join(" ", result.Data.Select(r => r.Status)));
                Assert.Equal(string.Format(Resources.Error_Licence_Empty, 4), result.Data.ElementAt(2).Message);
                Assert.Equal("Ligne 5 : " + Resources.Error_licencie_unknown, result.Data.ElementAt(3).Message);
                // The duplicate message names list[0], the licencié entered from row 1.
                Assert.Equal("Ligne 6 : " + string.Format(Resources.Error_inscription_Exist, list[0].NomComplet), result.Data.ElementAt(4).Message);
                tableau tab = divisionService.GettableauById(ctx, tabId).Data;
                // Saves the accepted entrants, with an empty list of entrants to remove.
                Assert.True(divisionService.SaveListinscription(ctx, tab, list, new List<inscriptionBean>(), false).IsOk);
                // Both the OK row and the WARNING row end up entered, with dossards 11 and 12.
                Assert.Equal(new[] { "Xls01 11", "Xls02 12" }, divisionService.SearchinscriptionBean(ctx, tab).Data.Select(b => b.NumLicence + " " + b.Dossard).OrderBy(s => s));
            }
        }

        [Fact]
        public void Pot_printed_into_its_template_fills_one_row_per_table_of_each_slot()
        {
            string template = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until it finds one holding the "001_Mitero"
            // directory, where the template lives.
            while (!Directory.Exists(Path.Combine(template, "001_Mitero")))
                template = Path.GetDirectoryName(template.TrimEnd(Path.DirectorySeparatorChar));
            template = Path.Combine(template, "001_Mitero", "Modèles", "Edition 311 - POT.xlsx");
            WorkDone<string> printed;
            pottableaupartieBean placed;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // FichepotForm: the tableau chosen with its colour, the grid generated, a match dropped on table 2 of 09:30.
                TestData.Competition comp = TestData.NewCompetition(ctx, "Prt", 4, 1);
                // Two tables and two time slots. This pot is never saved; it is only passed to the
                // search and the export.
                var pt = new pot { POT_LB = "Prt", POT_DT = new DateTime(2026, 12, 1), POT_NB_TABLE = 2, POT_NB_TABLE_MAX = 3, POT_NB_TRANCHE = 2 };
                pottableauBean chosen = potService.SearchAllpottableau(ctx, false).Data.Single(r => r.IdTab == comp.Tableau.TAB_ID);
                chosen.IsSelected = true;
                chosen.CodeCouleurpottableau = "#FF8000";
                // The bean's ID is set to the tableau id.
                chosen.ID = chosen.IdTab;
                var lignes = new[] { "09:30", "09:50" }.Select((h, i) => potService.CreateLigne(ctx, 0, i + 1, h, 2, 3).Data).ToList();
                placed = potService.SearchtableaupartieOfpottableau(ctx, null, pt, new List<pottableauBean> { chosen }, lignes).Data.First();
                // Cells[1] is the second table of the first slot, i.e. 09:30 on table 2.
                potCelluleBean cell = lignes[0].Cells[1];
                cell.potTabpartieBean = placed;
                cell.CodeCellCouleur = placed.CodeCouleur;
                cell.Idtableaupartie = placed.ID;
                // Colours table 1 of the 09:50 slot. Row 4 below reads it as 255|0|0.
                lignes[1].Cells[0].CodeCellCouleur = "Red";

                // PopupPrintpot.
                printed = new ExportXlspot(template, lignes, pt).ExecuteExport();
            }

            Assert.True(printed.IsOk, printed.ErrorMessage);
            using (var package = new ExcelPackage(new FileInfo(printed.Data)))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets["Liste des parties"];
                Func<int, string> row = r => string.Join("|", Enumerable.Range(1, 15).Select(c => sheet.Cells[r, c].Text));
                // Row 2 is 09:30, table 1: no division and a white background as 255|255|255.
                // Column 12's text is taken from the sheet itself, so it is not fixed here.
                Assert.Equal("09:30|1||255|255|255|2|2|2|0|1|" + sheet.Cells[2, 12].Text + "|||", row(2));
                // The colour "#FF8000" is written as its RGB parts: FF = 255, 80 = 128, 00 = 0.
                Assert.Equal("09:30|2|" + placed.divisionBean.divisionLibelle + "|255|128|0|2|2|2|0|1|" + sheet.Cells[3, 12].Text + "|" + placed.ID + "|" + placed.LbTypepartie + "|" + placed.Lbpartie, row(3));
                // Only the first 11 columns are compared for this empty cell.
                Assert.Equal("09:50|1||255|0|0|2|2|2|0|2", string.Join("|", row(4).Split('|').Take(11)));
                // Two slots times two tables fill rows 2 to 5, and row 5 also carries the pot date
                // in column 12.
                Assert.Equal(new DateTime(2026, 12, 1), sheet.Cells[5, 12].GetValue<DateTime>());
                // Row 6 is empty, so there is one row per table and slot and no row for the third
                // table allowed by POT_NB_TABLE_MAX.
                Assert.Equal("", sheet.Cells[6, 1].Text);
                Assert.Equal(eOrientation.Landscape, sheet.PrinterSettings.Orientation);
            }
        }
    }
}
