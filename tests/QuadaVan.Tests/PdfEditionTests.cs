/*
 * Builds one shared competition, prints it through each PDF edition's export and checks the text
 * read back from the file. The constructor runs before every test but fills the static tableauId
 * and played only once, so every test reads the same saved tableau and the same six scored matches
 * of poule 1. Each test loads what it needs in its own context and calls Pages, which runs
 * ExecuteExport, reads each page's text through PdfText and deletes the file. It then looks for
 * Row strings: texts that each end in a newline, one per text position on the page. Sheets turns
 * regex matches over that text into the same Row form, so whole sequences can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using QuadaVan.Commons;
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// The PDF editions of the print popups, each built as its popup builds it (PopupPrintpoule from
    /// pouleForm, PopupPrintpouleResults from ResultatForm, Popupprintdivision,
    /// PopupPrintclassementtableauFinal from classementForm), run by ExecuteExport as
    /// UITools.ExportAndShow runs it, and read back. One competition for the class: two poules of
    /// four, poule 1 played through the results screen's calls, poule 2 not played.
    /// </summary>
    [Collection("Database")]
    public class PdfEditionTests
    {
        // Sets of poule 1's matches in grid order (1/4, 2/3, 2/4, 1/3, 3/4, 1/2): the lower place
        // wins each, so places 1 to 4 end ranked 1 to 4.
        private static readonly string[][] Scores =
        {
            new[] { "5", "7", "9" }, new[] { "8", "-6", "4", "12" }, new[] { "1", "2", "3" },
            new[] { "10", "-9", "-7", "11", "6" }, new[] { "-2", "4", "5", "6" }, new[] { "3", "3", "3" }
        };
        /// <summary>
        /// Zero until the first constructor run has saved the competition. xUnit makes a new
        /// instance for each test, so this static field is what stops later instances from building
        /// a second competition.
        /// </summary>
        private static long tableauId;
        /// <summary>
        /// The matches of poule 1 as scored and saved, in grid order, so Scores[k] holds the set
        /// values of played[k].
        /// </summary>
        private static List<tableaupartieBean> played;

        public PdfEditionTests(DatabaseFixture db)
        {
            if (tableauId != 0)
                return;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // ResultatForm: the poule's matches and classements, the sets typed, the ranking
                // worked out, then saved.
                TestData.Competition comp = TestData.NewCompetition(ctx, "Pdf", 8, 2);
                played = divisionService.GettableaupartieBeanOfpoule(ctx, comp.Poules[0]).Data.ToList();
                List<classementBean> classements = divisionService.GetclassementBeanOfpoule(comp.Poules[0]).Data.ToList();
                // Four players meet in six matches, so each match of the grid gets its sets.
                for (int k = 0; k < Scores.Length; k++)
                    TestData.Score(played[k], Scores[k]);
                // false, as in the automatic ranking tests, has the ranks worked out from the
                // results rather than kept as typed; SavePoule then stores the ranks found here.
                divisionService.CalculClassement(played, classements, false);
                TestData.SavePoule(ctx, comp.Tableau, comp.Poules[0], played, classements, false);
                // Set last, so an exception earlier leaves it at zero and the next test instance
                // builds the competition again.
                tableauId = comp.Tableau.TAB_ID;
            }
        }

        [Fact]
        public void Poule_recap_lists_the_players_of_each_poule_in_their_places()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // pouleForm.Print: each poule with its grid's rows, a blank row first.
                tableau tab = divisionService.GettableauById(ctx, tableauId).Data;
                // Each poule's list starts with a blank inscriptionBean for the blank first row;
                // its ID is 0, which the check below filters out.
                var rows = divisionService.SearchpouleBean(ctx, tab).Data.Select(p => new KeyValuePair<poule, List<inscriptionBean>>(p,
                    new[] { new inscriptionBean() }.Concat(divisionService.SearchinscriptionBean(ctx, p, tab.TAB_ID).Data).ToList())).ToList();

                // The recap of both poules must fit one page; Single fails if the export spreads
                // it over two.
                string text = Pages(new PDFRecapPoule(rows) { NbCopies = 1 }).Single();

                // Each player's row under his poule's title, before the next poule.
                for (int i = 0; i < rows.Count; i++)
                {
                    // start is where the poule's title row begins, and end is where the next
                    // poule's title begins, or the end of the text for the last poule.
                    int start = text.IndexOf(Row(rows[i].Key.POUL_LB)), end = i + 1 < rows.Count ? text.IndexOf(Row(rows[i + 1].Key.POUL_LB)) : text.Length;
                    foreach (inscriptionBean b in rows[i].Value.Where(b => b.ID != 0))
                        Assert.InRange(text.IndexOf(Row(b.Positionpoule, b.NomComplet, b.Dossard, b.NumLicence, b.NbPoint.Value.ToString("F0"))), start + 1, end);
                }
            }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void Poule_results_show_the_set_scores_and_ranks_one_or_two_poules_a_page(int poulesParFeuille)
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                List<poule> poules = divisionService.SearchpouleBean(ctx, divisionService.GettableauById(ctx, tableauId).Data).Data.ToList();

                string[] pages = Pages(new PDFDetailPoule(ctx, poules) { NbCopies = 1, NbpoulesParFeuille = poulesParFeuille });

                // Two poules at one per page make two pages; at two per page they make one.
                Assert.Equal(poulesParFeuille == 1 ? 2 : 1, pages.Length);
                Assert.Contains("/ Poule 1\n", pages[0]);
                // With one poule per page, poule 2 must not share page 0.
                Assert.Equal(poulesParFeuille == 2, pages[0].Contains("/ Poule 2\n"));
                // pages.Last() is page 1 with one poule per page, and page 0 itself with two.
                Assert.Contains("/ Poule 2\n", pages.Last());
                for (int k = 0; k < Scores.Length; k++)
                    Assert.Contains(Row(played[k].Lbpartie, played[k].inscription1.NomComplet, played[k].inscription2.NomComplet) + Row(Scores[k]), pages[0]);
                // Ranking: places 1 to 4 ranked 1 to 4.
                string ranking = pages[0].Substring(pages[0].IndexOf(Row(Resources.PDF_Player, Resources.PDF_poule_Rang, Resources.PDF_Forfait)));
                // Pairing each name with its place works because the scores leave place equal to
                // rank; the rows must appear back to back in this order.
                Assert.Contains(string.Concat(divisionService.SearchinscriptionBean(ctx, poules[0], tableauId).Data.OrderBy(b => b.Positionpoule).Select(b => Row(b.NomComplet, b.Positionpoule))), ranking);
            }
        }

        [Fact]
        public void Poule_rankings_list_each_player_with_his_rank()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                List<poule> poules = divisionService.SearchpouleBean(ctx, divisionService.GettableauById(ctx, tableauId).Data).Data.ToList();

                string text = Pages(new PDFClassementPoule(ctx, poules) { NbCopies = 1 }).Single();

                // Rank labels as printed. Place p reads ranks[p - 1], since place equals rank in
                // poule 1.
                string[] ranks = { "1er", "2nd", "3ème", "4ème" };
                foreach (inscriptionBean b in divisionService.SearchinscriptionBean(ctx, poules[0], tableauId).Data)
                    Assert.Contains(Row(ranks[b.Positionpoule.Value - 1], b.NomComplet, b.Dossard, b.NumLicence), text);
                // Poule 2 is unplayed, so its rows have no rank label, only name, dossard and
                // licence. Each must lie after the "Poule 2" title; a row that is missing gives -1
                // and fails.
                int poule2 = text.IndexOf(Row("Poule 2"));
                Assert.All(divisionService.SearchinscriptionBean(ctx, poules[1], tableauId).Data, b => Assert.True(text.IndexOf(Row(b.NomComplet, b.Dossard, b.NumLicence)) > poule2));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Match_sheets_come_four_a_page_in_reading_or_cutting_order_with_the_scores(bool ordreDecoupe)
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                List<poule> poules = divisionService.SearchpouleBean(ctx, divisionService.GettableauById(ctx, tableauId).Data).Data.ToList();
                Dictionary<string, IEnumerable<tableaupartieBean>> parties = Parties(ctx, poules);

                string[] pages = Pages(new PDFFichePartie(ctx, parties, poules.First().tableau, poules.First().division.DIV_NB_MANCHE_POULE, true)
                    { NbCopies = 1, OrdreDecoupe = ordreDecoupe, PdfPageSize = EnumPageFormat.A4 });

                // 12 sheets on 3 pages: place s of page p holds sheet 4p + s, or 3s + p when cut.
                List<string> sheets = parties.SelectMany(kv => kv.Value.Select(m => Row(kv.Key, m.Lbpartie, m.inscription1.NomComplet, m.inscription2.NomComplet))).ToList();
                // Two poules of six matches give 12 sheets, four on a page.
                Assert.Equal(3, pages.Length);
                for (int p = 0; p < 3; p++)
                    Assert.Equal(Enumerable.Range(0, 4).Select(s => sheets[ordreDecoupe ? 3 * s + p : 4 * p + s]),
                        Sheets(pages[p], @"(Poule \d)\nArbitre :\n(?:.*\n)*?Partie (\S+)\n\d+\n(.*)\n(?:.*\n)*?------ contre ------\n\d+\n(.*)\n"));
                // Each set as player 1 and player 2 scored it: 11-5, 11-7, 11-9; 11-8, 6-11, 11-4, 14-12.
                string text = string.Concat(pages);
                // A positive value v is an 11-v set won by player 1, and a negative one is an 11-v
                // set won by player 2; "-6" prints 6 for player 1 and 11 for player 2, and 12
                // prints 14-12. Player 1's column comes first, then "T" and "M", then player 2's
                // column.
                Assert.Contains(Row("11", "11", "11", "T", "M", "5", "7", "9"), text);
                Assert.Contains(Row("11", "6", "11", "14", "T", "M", "8", "11", "4", "12"), text);
            }
        }

        [Fact]
        public void Call_room_sheets_come_one_per_match_with_both_players()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                List<poule> poules = divisionService.SearchpouleBean(ctx, divisionService.GettableauById(ctx, tableauId).Data).Data.ToList();
                Dictionary<string, IEnumerable<tableaupartieBean>> parties = Parties(ctx, poules);

                // The pages are joined so a sheet can be matched wherever it falls; the printed
                // order must follow the dictionary's order of poules and of matches within each
                // poule.
                string text = string.Concat(Pages(new PDFFichePartieChambreAppel(ctx, parties, poules.First().tableau) { NbCopies = 1 }));

                // Each sheet holds the poule title with an optional trailing space, the match
                // label after a leading space on the next line, then each player's dossard and
                // name under their headings.
                Assert.Equal(parties.SelectMany(kv => kv.Value.Select(m => Row(kv.Key, m.Lbpartie, m.inscription1.Dossard, m.inscription1.NomComplet, m.inscription2.Dossard, m.inscription2.NomComplet))),
                    Sheets(text, @"Partie\n(Poule \d) ?\n (\S+)\n(?:.*\n)*?N° Dossard\(s\)\n(\d+)\nNoms\(s\), Prénom\(s\)\n(.*)\n(?:.*\n)*?N° Dossard\(s\)\n(\d+)\nNoms\(s\), Prénom\(s\)\n(.*)\n"));
            }
        }

        [Fact]
        public void A_players_matches_list_his_own_matches_with_their_result_and_opponent()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // played[1] is the 2/3 match, so player is the one at place 2 of poule 1.
                inscriptionBean player = played[1].inscription1;
                // The export takes the division row and the licence number, in that order, in an
                // object array.
                string text = Pages(new PDFListePartiesJoueur(ctx, new object[] { DivisionBean(ctx), player.NumLicence }) { NbCopies = 1 }).Single();

                // Each expected line gives the result from the player's own side (Isjoueur1Win
                // when he is player 1, Isjoueur2Win otherwise) and names the other side as the
                // opponent.
                var expected = played.Where(m => m.inscription1.ID == player.ID || m.inscription2.ID == player.ID).Select(m => m.inscription1.ID == player.ID
                    ? string.Format("Poule 1 - {0} : {1} {2} (", m.Lbpartie, m.Isjoueur1Win ? Resources.PDF_partie_Gagne : Resources.PDF_partie_Perd, m.inscription2.NomComplet)
                    : string.Format("Poule 1 - {0} : {1} {2} (", m.Lbpartie, m.Isjoueur2Win ? Resources.PDF_partie_Gagne : Resources.PDF_partie_Perd, m.inscription1.NomComplet));
                Assert.Contains(Row(player.NomComplet), text);
                // Lines are cut just after "(" and both lists are sorted. The order of matches on
                // the page is not checked, but a line that is missing or listed twice fails.
                Assert.Equal(expected.OrderBy(l => l), text.Split('\n').Where(l => l.StartsWith("Poule 1 - ")).Select(l => l.Substring(0, l.IndexOf('(') + 1)).OrderBy(l => l));
            }
        }

        [Fact]
        public void Final_tableau_ranking_lists_the_entrants_by_their_saved_rank()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // classementForm: ranks typed in the grid and saved (Save's call), then the list printed.
                tableau tab = divisionService.GettableauById(ctx, tableauId).Data;
                List<inscriptionBean> entrants = divisionService.SearchinscriptionBeanForclassement(ctx, tab).Data.ToList();
                foreach (inscriptionBean b in entrants)
                    b.classementtableau = 9 - b.Dossard;
                Assert.True(divisionService.Saveclassementtableau(ctx, entrants).IsOk);
                // Reloaded so the printed list carries the ranks as saved rather than the values
                // held in memory.
                List<inscriptionBean> listed = divisionService.SearchinscriptionBeanForclassement(ctx, tab).Data.ToList();
                // An entrant with no points, as a player without a licence has, prints a blank.
                listed.Last().NbPoint = null;
                string text = Pages(new PDFClassementTableau(ctx, listed, tab) { NbCopies = 1 }).Single();

                // The position of each entrant's row in the text, in rank order. No -1 and rising
                // positions together show that the PDF lists every entrant by rank.
                List<int> at = entrants.OrderBy(b => b.classementtableau).Select(b => text.IndexOf(Row(b.classementtableau, b.Dossard, b.NumLicence, b.NomComplet, b.club))).ToList();
                Assert.DoesNotContain(-1, at);
                Assert.Equal(at.OrderBy(i => i), at);
            }
        }

        [Fact]
        public void A_players_matches_of_an_unknown_licence_end_in_error()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // start is set a second back so that a file stamped within the same second still
                // matches.
                DateTime start = DateTime.Now.AddSeconds(-1);

                WorkDone<string> done = new PDFListePartiesJoueur(ctx, new object[] { DivisionBean(ctx), "Pdf99" }) { NbCopies = 1 }.ExecuteExport();

                Assert.False(done.IsOk);
                Assert.Contains(Resources.Error_licencie_Not_Found, done.ErrorMessage);
                // Files matching the export's name pattern and written since start are deleted;
                // older files are left alone.
                foreach (string file in Directory.GetFiles(Path.GetTempPath(), Resources.PDF_partie_licencie + "_*.pdf").Where(f => File.GetLastWriteTime(f) >= start))
                    File.Delete(file);
            }
        }

        /// <summary>Popupprintdivision, épreuve not a criterium: the division row of the épreuve's divisions.</summary>
        private static divisionBean DivisionBean(miteroEntities ctx)
        {
            tableau tab = divisionService.GettableauById(ctx, tableauId).Data;
            // Single fails if the épreuve, or its division row for this tableau, is missing or
            // found more than once.
            epreuveBean epreuve = divisionService.GetAllepreuveBean(ctx).Data.Single(e => e.ID == tab.tour.division.EPRV_ID);
            return divisionService.SearchdivisionBean(ctx, epreuve).Data.Single(d => d.IdTab == tableauId);
        }

        /// <summary>PopupPrintpouleResults: the matches of each poule, by poule label.</summary>
        private static Dictionary<string, IEnumerable<tableaupartieBean>> Parties(miteroEntities ctx, List<poule> poules)
        {
            // ToDictionary throws on two poules with the same label. The key is also the poule
            // title that the sheet tests expect in each sheet.
            return poules.ToDictionary(p => p.POUL_LB, p => divisionService.GettableaupartieBeanOfpoule(ctx, p).Data);
        }

        /// <summary>ExecuteExport as UITools.ExportAndShow calls it: the text of each page of the file made, which is then deleted.</summary>
        private static string[] Pages(IFileExport export)
        {
            // When IsOk, Data holds the path of the file made.
            WorkDone<string> done = export.ExecuteExport();
            // The error message becomes the assertion message, so a failed export shows its
            // reason.
            Assert.True(done.IsOk, done.ErrorMessage);
            try
            {
                // PdfText ends every page with a form feed. Trimming the trailing ones before
                // splitting avoids an empty last page.
                return PdfText.Read(done.Data).TrimEnd('\f').Split('\f');
            }
            finally
            {
                // The file is deleted even when reading throws.
                File.Delete(done.Data);
            }
        }

        /// <summary>Texts shown one after the other, one line each.</summary>
        private static string Row(params object[] texts)
        {
            // Each text ends in "\n", as PdfText ends a line at each new text position; Row("1",
            // 5) is "1\n5\n", and a null text gives an empty line.
            return string.Concat(texts.Select(t => t + "\n"));
        }

        /// <summary>The groups of each match of the pattern, as a Row.</summary>
        private static IEnumerable<string> Sheets(string text, string pattern)
        {
            // Group 0 is the whole match and is skipped. The list is built at once, so
            // Assert.Equal compares fixed values.
            return Regex.Matches(text, pattern).Cast<Match>().Select(m => Row(m.Groups.Cast<Group>().Skip(1).Select(g => (object)g.Value).ToArray())).ToList();
        }
    }
}
