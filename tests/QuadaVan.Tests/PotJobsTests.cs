/*
 * Drives the pot services against the shared test database. Pots are table and time-slot plans,
 * and the tests cover search, grid generation, placing matches in cells, saving, reopening,
 * linking, colouring, printing by slot and deletion. Each test uses its own label prefix, so label
 * searches on the shared database only see that test's pots. Most tests split their steps over
 * several contexts from ContextManager.GetDbContext, so the checks read what was committed rather
 * than entities still tracked by the context that wrote them. TestData helpers carry out the
 * forms' steps, and the assertions check pot rows, cells and the matches' table numbers and times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Pots (table and time-slot plans) as SearchpotControl, FichepotForm, PopupSelectpottableau,
    /// PopupLierPot, SearchdivisionForm (pot colours) and PopupPrintpotHoraire call them.
    /// </summary>
    [Collection("Database")]
    public class PotJobsTests
    {
        /// <summary>
        /// The fixed day used as every pot's date. The expected times are this day plus the slot
        /// time: the first slot, 09:30, becomes Day.AddHours(9.5) on the match.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 12, 1);

        /// <summary>
        /// Taking the fixture makes xUnit build the database before the first test. The instance is
        /// not kept, because the tests reach the database through the static ContextManager.
        /// </summary>
        public PotJobsTests(DatabaseFixture db)
        {
        }

        /// <summary>
        /// Returns the labels of the pots that Searchpot finds, in the service's order, and fails
        /// the test if the search reports an error. The tests below expect a null or empty label,
        /// or a null date, to leave that criterion out.
        /// </summary>
        private static List<string> Labels(miteroEntities ctx, string label, DateTime? date)
        {
            WorkDone<IEnumerable<potBean>> found = potService.Searchpot(ctx, new potSearchCriterion { potLB = label, potDT = date });
            Assert.True(found.IsOk, found.ErrorMessage);
            return found.Data.Select(p => p.potLB).ToList();
        }

        [Fact]
        public void Pot_search_by_label_and_date_then_delete_a_pot_frees_its_matches()
        {
            long deletedId;
            List<long> placed;
            long tabId;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // The tests count six matches for a competition made with these arguments, all in
                // one poule.
                TestData.Competition comp = TestData.NewCompetition(ctx, "Pse", 4, 1);
                tabId = comp.Tableau.TAB_ID;
                // The tests treat NewSavedPot's last argument as the number of matches placed in
                // the grid. Here the first two matches are placed, and the delete below should
                // free them.
                TestData.PotFiche matin = TestData.NewSavedPot(ctx, "PseMatin", Day, comp.Tableau, 2);
                // A pot with no tableau, given rows by Generate and then saved. Its date is one
                // day later, so the date criterion can tell the two pots apart.
                TestData.PotFiche soir = TestData.NewPot("PseSoir", Day.AddDays(1), 3, 2, 3);
                TestData.Generate(ctx, soir);
                Assert.True(TestData.Save(ctx, soir).IsOk);
                deletedId = matin.Pot.POT_ID;
                placed = matin.Parties.Take(2).Select(p => p.ID).ToList();

                // Both labels match the prefix, and the expected order puts PseSoir first. "PseM"
                // keeps only PseMatin, so the label is matched on part of its text, not the whole.
                Assert.Equal(new[] { "PseSoir", "PseMatin" }, Labels(ctx, "Pse", null));
                Assert.Equal(new[] { "PseMatin" }, Labels(ctx, "PseM", null));
                // Label and date together keep only the pot of that day.
                Assert.Equal(new[] { "PseSoir" }, Labels(ctx, "Pse", Day.AddDays(1)));
                Assert.Contains("PseMatin", Labels(ctx, null, Day));
                // An empty label behaves like null, so only the date filters, and PseSoir is on
                // the next day.
                Assert.DoesNotContain("PseSoir", Labels(ctx, "", Day));
            }
            // The delete runs in its own context and loads the pot by id first, because Deletepot
            // takes the entity.
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                WorkDone<pot> pot = potService.GetpotById(ctx, deletedId);
                WorkDoneNoData deleted = potService.Deletepot(ctx, pot.Data, true);
                Assert.True(deleted.IsOk, deleted.ErrorMessage);
            }
            // A third context sees the committed delete. The pot, its rows and its tableau link
            // are gone, and the two matches it placed have their table number cleared to null.
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                Assert.Equal(new[] { "PseSoir" }, Labels(ctx, "Pse", null));
                Assert.Null(potService.GetpotById(ctx, deletedId).Data);
                Assert.False(ctx.ligne_pot.Any(l => l.POT_ID == deletedId));
                Assert.False(ctx.pot_tableau.Any(l => l.TAB_ID == tabId));
                Assert.All(placed, id => Assert.Null(divisionService.GettableaupartieById(ctx, id).Data.TABPART_NB_TABLE));
            }
        }

        [Fact]
        public void Pot_fiche_generates_the_grid_places_matches_saves_and_reopens()
        {
            long potId;
            List<pottableaupartieBean> parties;
            string divCode;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Pfi", 4, 1);
                divCode = comp.Division.DIV_CD;
                TestData.PotFiche fiche = TestData.NewPot("PfiPot", Day, 3, 3, 4);
                TestData.SelectTableaux(ctx, fiche, null, comp.Tableau);
                parties = fiche.Parties;
                // Selecting the tableau lists its six matches. Each has the default colour #FF6600
                // and table and slot 0, meaning not placed yet.
                Assert.Equal(6, parties.Count);
                Assert.All(parties, p => Assert.Equal(new object[] { "#FF6600", 0, 0 }, new object[] { p.CodeCouleur, p.Table, p.Creneau }));
                // The full label joins the division code, the poule label and the match label with
                // newlines. Used cells and the linked-pot filter compare matches by this text.
                Assert.Equal(divCode + "\nPoule 1\n" + parties[0].Lbpartie, parties[0].LbpartieComplet);

                TestData.Generate(ctx, fiche);
                // Three slots starting at 09:30, 20 minutes apart, with orders 1 to 3. Each slot
                // has three enabled cells, one per table in use.
                Assert.Equal(new[] { "09:30", "09:50", "10:10" }, fiche.Lignes.Select(l => l.LigneLb));
                Assert.Equal(new[] { 1, 2, 3 }, fiche.Lignes.Select(l => l.NmOrdre));
                Assert.All(fiche.Lignes, l => Assert.Equal(3, l.Cells.Count(c => c.IsEnabled)));
                // Place takes the slot, then the table, both counted from 1. After reopening, (1,
                // 1) shows in row 0, column 0, and (2, 3) shows in row 1, column 2.
                TestData.Place(fiche, parties[0], 1, 1);
                TestData.Place(fiche, parties[1], 2, 3);
                WorkDoneNoData saved = TestData.Save(ctx, fiche);
                Assert.True(saved.IsOk, saved.ErrorMessage);
                potId = fiche.Pot.POT_ID;
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // A reopened row has four cells. Only the first three are enabled, and the fourth
                // is painted GRID_DISABLE_COLOR; the extra cell comes from the last NewPot
                // argument, 4.
                TestData.PotFiche fiche = TestData.Open(ctx, potId);
                Assert.Equal(new[] { "09:30", "09:50", "10:10" }, fiche.Lignes.Select(l => l.LigneLb));
                Assert.All(fiche.Lignes, l => Assert.Equal(new[] { true, true, true, false }, l.Cells.Select(c => c.IsEnabled)));
                Assert.Equal(Constant.GRID_DISABLE_COLOR, fiche.Lignes[0].Cells[3].CodeCellCouleur);
                Assert.Equal(parties[0].ID, fiche.Lignes[0].Cells[0].Idtableaupartie);
                Assert.Equal(parties[1].LbpartieComplet, fiche.Lignes[1].Cells[2].Lbpartie);
                Assert.Equal(new[] { 1, 3, 0 }, fiche.Parties.Take(3).Select(p => p.Table));
                Assert.Equal(new[] { 1, 2, 0 }, fiche.Parties.Take(3).Select(p => p.Creneau));

                tableau_partie first = divisionService.GettableaupartieById(ctx, parties[0].ID).Data;
                tableau_partie second = divisionService.GettableaupartieById(ctx, parties[1].ID).Data;
                // Saving writes the table number as text and copies the slot time to both the
                // tableau match and the match date. Slot 1 gives 09:30 and slot 2 gives 09:50.
                Assert.Equal(new object[] { "1", Day.AddHours(9.5), Day.AddHours(9.5) }, new object[] { first.TABPART_NB_TABLE, first.TABPART_DT_HEURE, first.partie.PARTI_DT });
                Assert.Equal(new object[] { "3", Day.AddHours(9).AddMinutes(50) }, new object[] { second.TABPART_NB_TABLE, second.TABPART_DT_HEURE });
                List<cellule_pot> used = potService.SearchUsedCells(ctx, potId).Data;
                // Only the two placed matches fill cells. Both sides are sorted, so the order the
                // cells come back in doesn't matter.
                Assert.Equal(new[] { parties[0].LbpartieComplet, parties[1].LbpartieComplet }.OrderBy(x => x), used.Select(c => c.CELL_LB_PARTIE).OrderBy(x => x));
            }
        }

        [Fact]
        public void Linked_pot_leaves_out_the_matches_placed_in_the_other_pot()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Pli", 4, 1);
                TestData.NewSavedPot(ctx, "PliPere", Day, comp.Tableau, 2);
                TestData.PotFiche fils = TestData.NewSavedPot(ctx, "PliFils", Day, comp.Tableau, 0);

                // PopupLierPot lists every other pot; FillDataGridtableaupartie finds the linked pot by
                // label and drops the matches its cells hold, compared by full label.
                Assert.Contains("PliPere", Labels(ctx, null, null));
                // The label prefix is unique to this test, so the first hit is the parent pot.
                long pere = potService.Searchpot(ctx, new potSearchCriterion { potLB = "PliPere" }).Data.ToList()[0].ID;
                List<string> used = potService.SearchUsedCells(ctx, pere).Data.Select(c => c.CELL_LB_PARTIE).ToList();
                // The child pot lists the same tableau's matches. Exactly the first two, the ones
                // the parent placed, have a full label among the parent's used cells, so those are
                // the ones left out.
                List<pottableaupartieBean> parties = TestData.Matches(ctx, fils);
                Assert.Equal(parties.Take(2).Select(p => p.ID), parties.Where(p => used.Contains(p.LbpartieComplet)).Select(p => p.ID));
            }
        }

        [Fact]
        public void Tableaux_attached_with_a_colour_then_changed_and_the_division_search_shows_the_pot_colour()
        {
            long potId;
            List<long> placed;
            TestData.Competition first, second;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                first = TestData.NewCompetition(ctx, "Ptc", 4, 1);
                second = TestData.NewCompetition(ctx, "Ptd", 3, 1);
                // In a pottableauBean row, ID holds the division id, next to the division label,
                // code and round date. Passing true drops this tableau from the list.
                pottableauBean row = potService.SearchAllpottableau(ctx, false).Data.Single(r => r.IdTab == first.Tableau.TAB_ID);
                Assert.Equal(new object[] { first.Division.DIV_ID, "Ptc", first.Division.DIV_CD, (DateTime?)Day }, new object[] { row.ID, row.divisionLibelle, row.Codedivision, row.Datetour });
                Assert.DoesNotContain(potService.SearchAllpottableau(ctx, true).Data, r => r.IdTab == first.Tableau.TAB_ID);
                // Saving the pot with #112233 makes that colour the tableau's pot colour in the
                // division search.
                TestData.PotFiche created = TestData.NewSavedPot(ctx, "PtcPot", Day, first.Tableau, 2, "#112233");
                potId = created.Pot.POT_ID;
                placed = created.Parties.Take(2).Select(p => p.ID).ToList();
                Assert.Equal("#112233", divisionService.GetPotColorsByTableau(ctx).Data[first.Tableau.TAB_ID]);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.PotFiche fiche = TestData.Open(ctx, potId);
                // Reselecting the same tableau with another colour and saving repaints both the
                // link and every used cell.
                TestData.SelectTableaux(ctx, fiche, "#445566", ctx.tableaux.Single(t => t.TAB_ID == first.Tableau.TAB_ID));
                Assert.True(TestData.Save(ctx, fiche).IsOk);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                Assert.Equal("#445566", divisionService.GetPotColorsByTableau(ctx).Data[first.Tableau.TAB_ID]);
                Assert.All(potService.SearchUsedCells(ctx, potId).Data, c => Assert.Equal("#445566", c.CELL_CODE_COULEUR));
                TestData.PotFiche fiche = TestData.Open(ctx, potId);
                // Selecting only the second tableau detaches the first. The first loses its colour
                // entry, the second gets the default #FF6600, and the matches placed from the
                // first lose their table.
                TestData.SelectTableaux(ctx, fiche, null, ctx.tableaux.Single(t => t.TAB_ID == second.Tableau.TAB_ID));
                WorkDoneNoData saved = TestData.Save(ctx, fiche);
                Assert.True(saved.IsOk, saved.ErrorMessage);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                Dictionary<long, string> colours = divisionService.GetPotColorsByTableau(ctx).Data;
                Assert.False(colours.ContainsKey(first.Tableau.TAB_ID));
                Assert.Equal("#FF6600", colours[second.Tableau.TAB_ID]);
                Assert.Equal(new[] { second.Tableau.TAB_ID }, potService.GetpotById(ctx, potId).Data.pot_tableaus.Select(l => l.TAB_ID));
                // This check accepts null and an empty table number alike.
                Assert.All(placed, id => Assert.True(string.IsNullOrEmpty(divisionService.GettableaupartieById(ctx, id).Data.TABPART_NB_TABLE)));
            }
        }

        [Fact]
        public void Print_by_time_slot_lists_the_slots_and_the_match_sheets_of_the_chosen_slots()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Pho", 4, 1);
                TestData.PotFiche fiche = TestData.NewSavedPot(ctx, "PhoPot", Day, comp.Tableau, 5);

                // The pot's slots come back in row order, carry the row ids and are all unchecked.
                List<potTrancheBean> tranches = potService.GetTranchesHoraires(ctx, fiche.Pot.POT_ID).Data;
                Assert.Equal(new[] { "09:30", "09:50", "10:10" }, tranches.Select(t => t.Horaire));
                Assert.Equal(fiche.Lignes.Select(l => l.ID), tranches.Select(t => t.ID));
                Assert.All(tranches, t => Assert.False(t.IsChecked));

                // Five matches are placed over three tables. Slot 1 holds matches 0 to 2 and slot
                // 2 holds matches 3 and 4, so asking for the first two slots returns all five in
                // slot-then-table order, with none omitted.
                WorkDone<List<PDFFichePartie.FicheOrdonnee>> fiches = potService.GetFichesPartiesParHoraire(ctx, fiche.Pot.POT_ID, tranches.Take(2).Select(t => t.ID).ToList(), out int omises, false);
                Assert.True(fiches.IsOk, fiches.ErrorMessage);
                Assert.Equal(0, omises);
                Assert.Equal(fiche.Parties.Take(5).Select(p => p.ID), fiches.Data.Select(f => f.Partie.ID));
                // Each sheet carries the match's tableau, the poule label and the expected number
                // of sets.
                Assert.All(fiches.Data, f => Assert.Equal(new object[] { comp.Tableau.TAB_ID, "Poule 1", 5 }, new object[] { f.Tableau.TAB_ID, f.Libelle, f.NbManches }));
                Assert.Equal(new[] { "1", "2", "3", "1", "2" }, fiches.Data.Select(f => f.Partie.NbTable));
                // The first player is loaded with the match, so the sheet can print the name.
                Assert.NotNull(fiches.Data[0].Partie.inscription1.Nom);

                // Asking only for slot 2 returns matches 3 and 4, the two placed on tables 1 and 2
                // of that slot.
                Assert.Equal(fiche.Parties.Skip(3).Take(2).Select(p => p.ID),
                    potService.GetFichesPartiesParHoraire(ctx, fiche.Pot.POT_ID, new List<long> { tranches[1].ID }, out omises, false).Data.Select(f => f.Partie.ID));
            }
        }

        [Fact]
        public void Print_leaves_out_byes_and_unplayed_matches_and_only_the_tour_detail_keeps_unknown_players()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Ppr", 5, 2);
                // Poule 1: three matches, the first not played; poule 2: two byes and one match whose
                // players are not known yet (as a final's later rounds are).
                TestData.PotFiche fiche = TestData.NewSavedPot(ctx, "PprPot", Day, comp.Tableau, 6);
                // Marks match 0 as not played through the bean save, the path the division form
                // uses.
                tableaupartieBean nonJouee = divisionService.GettableaupartieBeanOfpoule(ctx, comp.Poules[0]).Data.Single(b => b.ID == fiche.Parties[0].ID);
                nonJouee.BlPartieNJ = true;
                Assert.True(divisionService.SavetableaupartieFromBean(ctx, nonJouee).IsOk);
                // Clears both players of match 5 straight on the entity, then commits.
                tableau_partie inconnue = divisionService.GettableaupartieById(ctx, fiche.Parties[5].ID).Data;
                inconnue.INSC_ID = null;
                inconnue.INS_INSC_ID = null;
                ctx.SaveChanges();
                List<long> all = potService.GetTranchesHoraires(ctx, fiche.Pot.POT_ID).Data.Select(t => t.ID).ToList();

                // Without the tour detail flag, only matches 1 and 2 remain. Match 0 is not
                // played, matches 3 and 4 are byes, and match 5 has no players, so four are
                // omitted.
                var sheets = potService.GetFichesPartiesParHoraire(ctx, fiche.Pot.POT_ID, all, out int omises, false);
                Assert.Equal(new[] { 1, 2 }.Select(i => fiche.Parties[i].ID), sheets.Data.Select(f => f.Partie.ID));
                Assert.Equal(4, omises);

                // With the tour detail flag, the match without players is kept, with a null first
                // player and table 3, so only three are omitted.
                var detail = potService.GetFichesPartiesParHoraire(ctx, fiche.Pot.POT_ID, all, out omises, true);
                Assert.Equal(new[] { 1, 2, 5 }.Select(i => fiche.Parties[i].ID), detail.Data.Select(f => f.Partie.ID));
                Assert.Equal(3, omises);
                Assert.Equal(new object[] { "Poule 2", null, "3" }, new object[] { detail.Data[2].Libelle, detail.Data[2].Partie.inscription1, detail.Data[2].Partie.NbTable });

                // An unknown pot makes the sheet query a service error, while the slot list for
                // the same id is just empty.
                var unknown = potService.GetFichesPartiesParHoraire(ctx, -999999, all, out omises, false);
                Assert.Equal(WorkDoneStatus.SERVICE_ERROR, unknown.Status);
                Assert.Empty(potService.GetTranchesHoraires(ctx, -999999).Data);
            }
        }

        [Fact]
        public void Fiche_edits_unplace_a_match_remove_and_add_a_slot_mount_fewer_tables_and_rename_are_saved()
        {
            long potId;
            List<pottableaupartieBean> parties;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Ped", 4, 1);
                TestData.PotFiche fiche = TestData.NewSavedPot(ctx, "PedPot", Day, comp.Tableau, 6);
                potId = fiche.Pot.POT_ID;
                parties = fiche.Parties;
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.PotFiche fiche = TestData.Open(ctx, potId);
                // Frees slot 1, table 1, which held match 0.
                TestData.Unplace(fiche, 1, 1);
                // RemoveDataGridpot (slot 2 and its three matches), AddDataGridpot, a row's Mont.
                potLigneBean slot2 = fiche.Lignes[1];
                // Marked Modified and moved from Lignes to Deleted so Save can remove it.
                // POT_NB_TRANCHE is kept in step with the row count.
                slot2.BeanState = BeanState.Modified;
                fiche.Deleted.Add(slot2);
                fiche.Lignes.Remove(slot2);
                fiche.Pot.POT_NB_TRANCHE--;
                // Adds a row with order 4 and label 10:30. The reopened pot shows orders 1, 3 and
                // 4, so removing slot 2 does not renumber the others.
                fiche.Lignes.Add(potService.CreateLigne(ctx, potId, 4, "10:30", 3, 4).Data);
                fiche.Pot.POT_NB_TRANCHE++;
                // After reopening, the first row has two enabled cells out of four, so this leaves
                // two tables in use on slot 1.
                TestData.Mount(fiche, 1, 2);
                fiche.Pot.POT_LB = "PedPot bis";
                WorkDoneNoData saved = TestData.Save(ctx, fiche);
                Assert.True(saved.IsOk, saved.ErrorMessage);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.PotFiche fiche = TestData.Open(ctx, potId);
                Assert.Equal(new object[] { "PedPot bis", 3 }, new object[] { fiche.Pot.POT_LB, fiche.Pot.POT_NB_TRANCHE });
                Assert.Equal(new[] { "09:30", "10:10", "10:30" }, fiche.Lignes.Select(l => l.LigneLb));
                Assert.Equal(new[] { 1, 3, 4 }, fiche.Lignes.Select(l => l.NmOrdre));
                Assert.Equal(new[] { true, true, false, false }, fiche.Lignes[0].Cells.Select(c => c.IsEnabled));
                Assert.Equal(new long?[] { null, parties[1].ID, null, null }, fiche.Lignes[0].Cells.Select(c => c.Idtableaupartie));
                // Of the six placed matches, match 0 was unplaced, match 2 sat on table 3 (no
                // longer in use), and matches 3 to 5 were in the removed slot. Only match 1 keeps
                // a table, table 2.
                Assert.Equal(new[] { 0, 2, 0, 0, 0, 0 }, fiche.Parties.Select(p => p.Table));
                Assert.All(new[] { 0, 2, 3, 4, 5 }, i => Assert.True(string.IsNullOrEmpty(divisionService.GettableaupartieById(ctx, parties[i].ID).Data.TABPART_NB_TABLE)));
                // Match 1's cell is the only one still pointing to a match.
                Assert.Equal(new long?[] { parties[1].ID }, potService.SearchUsedCells(ctx, potId).Data.Where(c => c.TABPART_ID_TABLEAU != null).Select(c => c.TABPART_ID_TABLEAU));

                // DeletepotById clears the placed matches and passes over the emptied cells; an
                // unknown pot is an error.
                WorkDoneNoData cleared = potService.DeletepotById(ctx, potId);
                Assert.True(cleared.IsOk, cleared.ErrorMessage);
                Assert.Null(divisionService.GettableaupartieById(ctx, parties[1].ID).Data.TABPART_NB_TABLE);
                Assert.Equal(WorkDoneStatus.SERVICE_ERROR, potService.DeletepotById(ctx, -999999).Status);
            }
        }

        [Fact]
        public void Regenerating_a_saved_pot_replaces_its_rows_and_frees_its_matches()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Pre", 4, 1);
                long potId = TestData.NewSavedPot(ctx, "PrePot", Day, comp.Tableau, 4).Pot.POT_ID;
                TestData.PotFiche fiche = TestData.Open(ctx, potId);
                List<long> oldRows = fiche.Lignes.Select(l => l.ID).ToList();
                fiche.Pot.POT_NB_TRANCHE = 2;
                fiche.Pot.POT_HEURE = 14;
                // Generating again with two slots from hour 14 builds new rows. IdLigne then holds
                // the old row ids, and Save deletes them.
                TestData.Generate(ctx, fiche);
                Assert.Equal(oldRows, fiche.IdLigne);
                WorkDoneNoData saved = TestData.Save(ctx, fiche);
                Assert.True(saved.IsOk, saved.ErrorMessage);

                List<ligne_pot> rows = ctx.ligne_pot.Where(l => l.POT_ID == potId).OrderBy(l => l.LIGNE_POT_NM_ORDRE).ToList();
                // Hour 14 gives 14:30 and 14:50, the same half-hour offset and 20-minute step as
                // 09:30 and 09:50 in the other tests.
                Assert.Equal(new[] { "14:30", "14:50" }, rows.Select(l => l.LIGNE_POT_LB));
                Assert.DoesNotContain(rows, l => oldRows.Contains(l.LIGNE_POT_ID));
                // The new rows hold no placed match.
                Assert.Empty(potService.SearchUsedCells(ctx, potId).Data);
                // Generate's reset marks the four placed matches, so Save takes them off the grid (""); the others are not sent.
                Assert.Equal(new[] { "", "", "", "", null, null }, fiche.Parties.Select(p => divisionService.GettableaupartieById(ctx, p.ID).Data.TABPART_NB_TABLE));
            }
        }

        [Fact]
        public void A_tableau_in_two_pots_shows_the_newest_pot_colour_and_deleting_the_older_pot_keeps_the_newer_link()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Pdu", 4, 1);
                TestData.PotFiche older = TestData.NewSavedPot(ctx, "PduA", Day, comp.Tableau, 2, "#AAAAAA");
                TestData.PotFiche newer = TestData.NewSavedPot(ctx, "PduB", Day, comp.Tableau, 0, "#BBBBBB");
                // With two pots on one tableau, the division search shows the colour of the pot
                // saved last.
                Assert.Equal("#BBBBBB", divisionService.GetPotColorsByTableau(ctx).Data[comp.Tableau.TAB_ID]);

                WorkDoneNoData deleted = potService.Deletepot(ctx, older.Pot, true);
                Assert.True(deleted.IsOk, deleted.ErrorMessage);
                // Deleting the older pot removes only its own link, so the newer pot still holds
                // the tableau.
                Assert.Equal(new[] { newer.Pot.POT_ID }, ctx.pot_tableau.Where(l => l.TAB_ID == comp.Tableau.TAB_ID).Select(l => l.POT_ID));
                Assert.Equal("#BBBBBB", divisionService.GetPotColorsByTableau(ctx).Data[comp.Tableau.TAB_ID]);

                // A null pot comes back as a service error instead of an exception.
                WorkDoneNoData none = potService.Deletepot(ctx, null, true);
                Assert.Equal(WorkDoneStatus.SERVICE_ERROR, none.Status);
            }
        }

        [Fact]
        public void Detaching_one_of_two_tableaux_frees_only_its_matches()
        {
            long potId;
            long kept, freed;
            TestData.Competition x, y;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                x = TestData.NewCompetition(ctx, "Pdx", 4, 1);
                y = TestData.NewCompetition(ctx, "Pdy", 4, 1);
                TestData.PotFiche fiche = TestData.NewPot("PdxPot", Day, 3, 2, 3);
                TestData.SelectTableaux(ctx, fiche, null, x.Tableau, y.Tableau);
                TestData.Generate(ctx, fiche);
                // Takes the first match of each competition's single poule. The two are placed on
                // tables 1 and 2 of slot 1.
                freed = x.Tableau.poules.Single().tableau_parties.First().TABPART_ID_TABLEAU;
                kept = y.Tableau.poules.Single().tableau_parties.First().TABPART_ID_TABLEAU;
                TestData.Place(fiche, fiche.Parties.Single(p => p.ID == freed), 1, 1);
                TestData.Place(fiche, fiche.Parties.Single(p => p.ID == kept), 1, 2);
                Assert.True(TestData.Save(ctx, fiche).IsOk);
                potId = fiche.Pot.POT_ID;
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.PotFiche fiche = TestData.Open(ctx, potId);
                // Keeping only y's tableau detaches x's.
                TestData.SelectTableaux(ctx, fiche, null, ctx.tableaux.Single(t => t.TAB_ID == y.Tableau.TAB_ID));
                WorkDoneNoData saved = TestData.Save(ctx, fiche);
                Assert.True(saved.IsOk, saved.ErrorMessage);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // Only the detached tableau's match loses its table; y's match keeps table "2".
                Assert.Null(divisionService.GettableaupartieById(ctx, freed).Data.TABPART_NB_TABLE);
                Assert.Equal("2", divisionService.GettableaupartieById(ctx, kept).Data.TABPART_NB_TABLE);
            }
        }

        [Fact]
        public void Pot_fields_edited_in_the_fiche_are_saved_for_a_pot_with_no_tableau()
        {
            long potId;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // A pot with no tableau links. The edits below check that Save still writes the
                // pot's own fields in that case.
                TestData.PotFiche fiche = TestData.NewPot("PnoPot", Day, 3, 2, 3);
                TestData.Generate(ctx, fiche);
                Assert.True(TestData.Save(ctx, fiche).IsOk);
                potId = fiche.Pot.POT_ID;
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.PotFiche fiche = TestData.Open(ctx, potId);
                fiche.Pot.POT_LB = "PnoPot bis";
                // Raises the maximum number of tables, which is read back after saving.
                fiche.Pot.POT_NB_TABLE_MAX = 4;
                Assert.True(TestData.Save(ctx, fiche).IsOk);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                pot saved = potService.GetpotById(ctx, potId).Data;
                Assert.Equal(new object[] { "PnoPot bis", 4 }, new object[] { saved.POT_LB, saved.POT_NB_TABLE_MAX });
            }
        }
    }
}
