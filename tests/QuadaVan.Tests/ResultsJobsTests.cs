/*
 * Runs the results and tableau services the way the screens call them and checks what they store.
 * Each test builds its own competition through TestData under its own prefix, so the tests share
 * the database but not their rows. Many tests open a second context to read back what the first
 * one saved. Poule tests score grid matches with TestData.Score, rank them with CalculClassement
 * and save them with SavePoule. Final-tableau tests play the poules and organise the tableau from
 * a template, then save niveau results with SaveSaisieniveau and check places, points and who
 * moves on. Ranks, Points and Counters line results up in comp.Licencies' order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Poule results, final tableau organisation, draw, final tableau results, final ranking and single
    /// matches, as ResultatForm, OrgatableauForm, PopupParamtableau, PopuptirageAuSort,
    /// SaisietableauForm, classementForm and partieSeuleForm call them.
    /// </summary>
    [Collection("Database")]
    public class ResultsJobsTests
    {
        /// <summary>
        /// The fixture parameter ties the class to the Database collection's shared fixture;
        /// nothing from it is kept.
        /// </summary>
        public ResultsJobsTests(DatabaseFixture db)
        {
        }

        private static classement Clst(poule p, licencie lic)
        {
            // Single fails if the poule has no row for the licencie, or more than one.
            return p.classements.Single(c => c.LIC_ID == lic.LIC_ID);
        }

        private static int?[] Ranks(IEnumerable<classementBean> list, TestData.Competition comp)
        {
            // One rank per licencie in comp.Licencies' order; a player not ranked yet gives null.
            return comp.Licencies.Select(l => list.Single(c => c.licencieID == l.LIC_ID).classement).ToArray();
        }

        private static int[] Points(IEnumerable<classementBean> list, TestData.Competition comp)
        {
            return comp.Licencies.Select(l => list.Single(c => c.licencieID == l.LIC_ID).NbPointTotal).ToArray();
        }

        /// <summary>Matches won and lost, sets won and lost, points won and lost.</summary>
        private static int?[] Counters(classement c)
        {
            // Read from the stored classement entity, not from a bean, so it shows what was saved.
            return new[] { c.CLST_NB_VICTOIRE, c.CLST_NB_DEFAITE, c.CLST_NB_GAGNE, c.CLST_NB_PERDUES, c.CLST_NB_POINTS, c.CLST_NB_PENALITE };
        }

        [Fact]
        public void Poule_results_with_scores_a_win_a_forfeit_and_a_retirement_are_saved_with_their_ranking()
        {
            long pouleId;
            TestData.Competition comp;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                comp = TestData.NewCompetition(ctx, "Rsa", 4, 1);
                poule p = comp.Poules[0];
                pouleId = p.POUL_ID;
                List<tableaupartieBean> beans = divisionService.GettableaupartieBeanOfpoule(ctx, p).Data.ToList();
                List<classementBean> classements = divisionService.GetclassementBeanOfpoule(p).Data.ToList();

                // 5 is 11-5 for player 1, -8 is 8-11 and 12 is 14-12, so player 1 wins 3-1.
                TestData.Score(TestData.Match(beans, 1, 2), "5", "-8", "9", "12");
                // Player 4 wins 3-0, and player 1 scores 3 + 4 + 5 points.
                TestData.Score(TestData.Match(beans, 1, 4), "-3", "-4", "-5");
                TestData.Score(TestData.Match(beans, 2, 3), "7", "7", "-7", "7");
                // Won with no sets typed.
                tableaupartieBean win = TestData.Match(beans, 3, 4);
                win.Isjoueur2Win = true;
                tableaupartieBean forfait = TestData.Match(beans, 1, 3);
                forfait.IsForfait1 = true;
                // The forfeited match also gets three "-0" sets.
                TestData.Score(forfait, "-0", "-0", "-0");
                tableaupartieBean abandon = TestData.Match(beans, 2, 4);
                // Player 4 retires, so player 2 takes the match.
                abandon.IsAbandon2 = true;

                divisionService.CalculClassement(beans, classements, false);
                // A win gives two points, a loss one and a forfeit none, and a retirement counts
                // as a loss. Player 1 has 2 (beat 2) + 1 (lost to 4) + 0 (forfeit to 3) = 3;
                // player 4 has 2 + 2 + 1 (retired) = 5.
                Assert.Equal(new[] { 3, 5, 4, 5 }, Points(classements, comp));
                TestData.SavePoule(ctx, comp.Tableau, p, beans, classements, false);
            }
            // A new context, so the checks read what was stored rather than the entities still
            // tracked.
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                poule p = divisionService.GetpouleById(ctx, pouleId).Data;
                List<tableaupartieBean> beans = divisionService.GettableaupartieBeanOfpoule(ctx, p).Data.ToList();
                tableaupartieBean first = TestData.Match(beans, 1, 2);
                // An unplayed fifth set comes back as an empty string.
                Assert.Equal(new[] { "5", "-8", "9", "12", "" }, new[] { first.Strmanche1, first.Strmanche2, first.Strmanche3, first.Strmanche4, first.Strmanche5 });
                tableau_partie firstSaved = ctx.tableau_partie.Single(t => t.TABPART_ID_TABLEAU == first.ID);
                manche fourth = firstSaved.manches.Single(m => m.MANCH_NB_RANG == 4);
                // The stored fourth set holds both scores, with 14 for player 1 derived from the
                // typed 12.
                Assert.Equal(new int?[] { 14, 12 }, new[] { fourth.MANCH_NB_SCORE1, fourth.MANCH_NB_SCORE2 });
                // The match keeps the points of its sets: 11+8+11+14 against 5+11+9+12.
                Assert.Equal(new int?[] { 44, 37 }, new[] { firstSaved.partie.PARTI_NB_POINT1, firstSaved.partie.PARTI_NB_POINT2 });
                Assert.True(first.Isjoueur1Win);
                Assert.True(TestData.Match(beans, 3, 4).Isjoueur2Win);
                tableaupartieBean forfait = TestData.Match(beans, 1, 3);
                // A forfeit gives the match to the other side and locks its scores.
                Assert.True(forfait.IsForfait1 && forfait.Isjoueur2Win && !forfait.IsScoreEnabled);
                tableaupartieBean abandon = TestData.Match(beans, 2, 4);
                Assert.True(abandon.IsAbandon2 && abandon.Isjoueur1Win);

                // Player 2 and player 4 tie on 5 points; player 2 won their match.
                Assert.Equal(new int?[] { 4, 1, 3, 2 }, comp.Licencies.Select(l => Clst(p, l).CLST_NB_RANG));
                // The forfeited match is left out of the counters, as FillclassementOfpoule does.
                Assert.Equal(new int?[] { 1, 1, 3, 4, 56, 70 }, Counters(Clst(p, comp.Licencies[0])));
                // Kept for comparison with the recount. Player 1's row above counts only the
                // matches against 2 and 4: sets 3 + 0 won and 1 + 3 lost, and points 44 + 12 = 56
                // won and 37 + 33 = 70 lost.
                int?[][] saved = comp.Licencies.Select(l => Counters(Clst(p, l))).ToArray();

                // pouleForm.Savepoule recounts the same totals from the stored matches, whichever side the player is on.
                List<inscriptionBean> players = divisionService.SearchinscriptionBean(ctx, p, comp.Tableau.TAB_ID).Data.ToList();
                // The recount overwrites the stored counters, so comparing them with saved catches
                // any difference.
                Assert.True(divisionService.FillclassementOfpoule(ctx, p, players).IsOk);
                Assert.Equal(saved, comp.Licencies.Select(l => Counters(Clst(p, l))).ToArray());
            }
        }

        [Fact]
        public void Ranking_gives_two_points_a_win_one_a_loss_none_a_forfeit_and_puts_the_winner_of_two_tied_players_first()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Rtw", 4, 1);
                List<tableaupartieBean> beans = divisionService.GettableaupartieBeanOfpoule(ctx, comp.Poules[0]).Data.ToList();
                List<classementBean> classements = divisionService.GetclassementBeanOfpoule(comp.Poules[0]).Data.ToList();
                // Player 2 wins every set 11-5.
                TestData.Score(TestData.Match(beans, 1, 2), "-5", "-5", "-5");
                TestData.Score(TestData.Match(beans, 1, 3), "5", "5", "5");
                TestData.Score(TestData.Match(beans, 1, 4), "5", "5", "5");
                TestData.Score(TestData.Match(beans, 2, 3), "-5", "-5", "-5");
                TestData.Score(TestData.Match(beans, 3, 4), "-5", "-5", "-5");
                // Player 4 forfeits to player 2, with no sets typed.
                TestData.Match(beans, 2, 4).IsForfait2 = true;

                divisionService.CalculClassement(beans, classements, false);

                // Player 1 lost to 2 (1) and beat 3 and 4 (2 + 2), for 5. Player 2 beat 1 (2),
                // lost to 3 (1) and won by forfeit (2), for 5. Player 4 beat 3 (2), lost to 1 (1)
                // and forfeited (0), for 3.
                Assert.Equal(new[] { 5, 5, 4, 3 }, Points(classements, comp));
                // Players 1 and 2 tie on 5, and player 2 won their match, so player 2 is first.
                Assert.Equal(new int?[] { 2, 1, 3, 4 }, Ranks(classements, comp));
            }
        }

        [Fact]
        public void Three_tied_players_are_split_by_their_own_matches_then_their_sets_and_ties_stay_unranked_while_the_poule_is_unfinished()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Rth", 4, 1);
                List<tableaupartieBean> beans = divisionService.GettableaupartieBeanOfpoule(ctx, comp.Poules[0]).Data.ToList();
                List<classementBean> classements = divisionService.GetclassementBeanOfpoule(comp.Poules[0]).Data.ToList();
                // Player 3 wins 3-2 after losing the first two sets.
                TestData.Score(TestData.Match(beans, 1, 3), "5", "5", "-5", "-5", "-5");
                TestData.Score(TestData.Match(beans, 2, 4), "5", "5", "5");
                divisionService.CalculClassement(beans, classements, false);
                // Only two of the six matches are played, so no one is ranked yet, not even a
                // leader.
                Assert.Equal(new int?[] { null, null, null, null }, Ranks(classements, comp));

                TestData.Score(TestData.Match(beans, 1, 2), "5", "5", "5");
                TestData.Score(TestData.Match(beans, 2, 3), "5", "-5", "5", "5");
                TestData.Score(TestData.Match(beans, 1, 4), "5", "5", "5");
                TestData.Score(TestData.Match(beans, 3, 4), "5", "5", "5");
                // Every player but 4 now has two wins: 1 beat 2 and 4, 2 beat 3 and 4, and 3 beat
                // 1 and 4, so each beat one of the other two.
                divisionService.CalculClassement(beans, classements, false);

                // Sets won/lost among the three: 5/3, 3/4 and 4/5.
                Assert.Equal(new int?[] { 1, 3, 2, 4 }, Ranks(classements, comp));
                // The three are level on wins and on their own matches, one win each. The sets
                // among them decide, putting them in the order 1, 3, 2.
                Assert.Equal(new[] { 2, 2, 2, 0 }, comp.Licencies.Select(l => classements.Single(c => c.licencieID == l.LIC_ID).NbpartieWin));

                // Player 4 first; 1, 2 and 3 tie on 4 points. Among them 1 and 3 have 3 points (2 forfeited
                // to 1), and 3 won their match.
                TestData.Match(beans, 1, 2).IsForfait2 = true;
                // With player 2's forfeit to 1 and these results, the totals are 2 + 1 + 1 for
                // player 1, 0 + 2 + 2 for player 2, 2 + 1 + 1 for player 3 and 2 + 1 + 2 for
                // player 4.
                TestData.Score(TestData.Match(beans, 1, 3), "-5", "-5", "-5");
                TestData.Score(TestData.Match(beans, 1, 4), "-5", "-5", "-5");
                TestData.Score(TestData.Match(beans, 2, 4), "5", "5", "5");
                TestData.Score(TestData.Match(beans, 3, 4), "-5", "-5", "-5");
                divisionService.CalculClassement(beans, classements, false);
                Assert.Equal(new int?[] { 3, 4, 2, 1 }, Ranks(classements, comp));
            }
        }

        [Fact]
        public void Manual_ranking_keeps_the_entered_ranks_and_is_stored_with_the_poule()
        {
            long pouleId;
            TestData.Competition comp;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                comp = TestData.NewCompetition(ctx, "Rma", 3, 1);
                poule p = comp.Poules[0];
                pouleId = p.POUL_ID;
                List<tableaupartieBean> beans = divisionService.GettableaupartieBeanOfpoule(ctx, p).Data.ToList();
                List<classementBean> classements = divisionService.GetclassementBeanOfpoule(p).Data.ToList();
                // Exactly three matches have no absent side, one for each pair of the three
                // players.
                Assert.Equal(3, beans.Count(b => b.HasNotAbsent));
                TestData.Score(TestData.Match(beans, 1, 2), "5", "5", "5");
                TestData.Score(TestData.Match(beans, 2, 3), "5", "5", "5");
                TestData.Score(TestData.Match(beans, 1, 3), "5", "5", "5");
                divisionService.CalculClassement(beans, classements, false);
                // Two wins, one win and none give ranks 1, 2 and 3.
                Assert.Equal(new int?[] { 1, 2, 3 }, Ranks(classements, comp));

                // SetIsclassementManuel(true), then ranks typed in.
                int?[] typed = { 2, 1, 3 };
                for (int i = 0; i < 3; i++)
                    classements.Single(c => c.licencieID == comp.Licencies[i].LIC_ID).classement = typed[i];
                // true stores the poule as manually ranked, which is read back below as
                // POUL_BL_MANUAL = 1.
                TestData.SavePoule(ctx, comp.Tableau, p, beans, classements, true);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                poule p = divisionService.GetpouleById(ctx, pouleId).Data;
                Assert.Equal(1, p.POUL_BL_MANUAL);
                List<tableaupartieBean> beans = divisionService.GettableaupartieBeanOfpoule(ctx, p).Data.ToList();
                List<classementBean> classements = divisionService.GetclassementBeanOfpoule(p).Data.ToList();
                Assert.All(classements, c => Assert.True(c.classementManuel));
                // With true, the typed ranks are kept while points are still worked out: 4, 3 and
                // 2 for two wins, one and none.
                divisionService.CalculClassement(beans, classements, true);
                Assert.Equal(new int?[] { 2, 1, 3 }, Ranks(classements, comp));
                Assert.Equal(new[] { 4, 3, 2 }, Points(classements, comp));
            }
        }

        [Fact]
        public void Final_tableau_is_generated_from_a_template_with_the_poule_players_and_saved()
        {
            long tabId;
            List<inscriptionBean> inTableau;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // Eight players in two poules; at first only poule 1 is played.
                TestData.Competition comp = TestData.NewCompetition(ctx, "Rto", 8, 2);
                tabId = comp.Tableau.TAB_ID;
                TestData.PlayPoule(ctx, comp, comp.Poules[0]);
                tableau_ref tref = TestData.NewTableauRef(ctx, "Rto");
                // The tableau is organised from this template, which is listed under the label
                // "Rto_4".
                Assert.Contains(divisionService.GetAlltableauRef(ctx).Data, t => t.TABREF_ID == tref.TABREF_ID && t.TABREF_LB == "Rto_4");

                // An unplayed poule is reported when the candidates are listed.
                comp.Tableau.TABREF_ID = tref.TABREF_ID;
                Assert.True(divisionService.Savetableau(ctx, comp.Tableau).IsOk);
                // Listing the candidates fills Global.GenerationTableau_PouleIncompletes with the
                // titles of the poules not yet played, so that list is read right after this call.
                WorkDone<IEnumerable<inscriptionBean>> candidates = divisionService.SearchinscriptionBeanOftirageAuSort(ctx, comp.Tableau);
                Assert.True(candidates.IsOk);
                Assert.Equal(new[] { "Poule 2" }, Global.GenerationTableau_PouleIncompletes);
                // Its unranked players are not candidates: each leaves an absent place instead.
                Assert.DoesNotContain(candidates.Data, b => comp.Poules[1].inscriptions.Any(i => i.INSC_ID == b.ID));
                // PopupExportQualifies: the unranked players of the unplayed poule are not qualified.
                var qualified = divisionService.RecupjoueurQualifies(comp.Tableau, new List<bool> { true }).Data;
                // Only rank 1 is marked qualified and poule 2 has no ranks, so the one qualified
                // player is poule 1's winner.
                Assert.Equal(comp.Poules[0].inscriptions.Single(i => i.INSC_NB_RANG_POULE == 1).INSC_ID, Assert.Single(qualified).Value.ID);

                TestData.PlayPoule(ctx, comp, comp.Poules[1]);
                inTableau = TestData.Organise(ctx, comp, tref);
                // Once poule 2 is played, the same global list comes back empty.
                Assert.Empty(Global.GenerationTableau_PouleIncompletes);
                Assert.Equal(new int?[] { 1, 2, 3, 4 }, inTableau.Select(b => b.Positiontableau));
                Assert.Equal(comp.Licencies.Take(4).Select(l => l.LIC_ID), inTableau.Select(b => b.licencieId));
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                tableau tab = divisionService.GettableauById(ctx, tabId).Data;
                // Ordering the niveaux by descending ID lists the semi-finals first, then the
                // final.
                Assert.Equal(new[] { "DEM", "FIN" }, tab.niveaux.OrderByDescending(n => n.NIV_ID).Select(n => n.niveau_ref.NIVREF_CD));
                List<tableau_partie> demis = tab.niveaux.Single(n => n.niveau_ref.NIVREF_CD == "DEM").tableau_parties.OrderBy(t => t.TABPART_NM_TABLEAU).ToList();
                Assert.Equal(new[] { "1/4", "2/3" }, demis.Select(t => t.TABPART_LB_PARTIE));
                // The semi-finals pair place 1 with place 4 and place 2 with place 3, as their
                // labels say.
                Assert.Equal(new long?[] { inTableau[0].ID, inTableau[3].ID, inTableau[1].ID, inTableau[2].ID }, demis.SelectMany(t => new[] { t.INSC_ID, t.INS_INSC_ID }));
                // The first semi-final's match record holds place 4's licencie as its second
                // player.
                Assert.Equal(inTableau[3].licencieId, demis[0].partie.LIC_LIC_ID);
                // Both sides of the final stay absent until the semi-finals are played.
                Assert.All(tab.niveaux.Single(n => n.niveau_ref.NIVREF_CD == "FIN").tableau_parties, t => Assert.Equal(new long?[] { Constant.INSC_ABSENT_ID, Constant.INSC_ABSENT_ID }, new[] { t.INSC_ID, t.INS_INSC_ID }));
                // Every match gets seven set rows.
                Assert.All(tab.niveaux.SelectMany(n => n.tableau_parties), t => Assert.Equal(7, t.manches.Count));
                // In tour rank order, the first four inscriptions have tableau places 1 to 4 and
                // the other four have none.
                Assert.Equal(new int?[] { 1, 2, 3, 4, null, null, null, null }, tab.inscriptions.OrderBy(i => i.INSC_NB_RANG_TOUR).Select(i => i.INSC_NM_RANG_TABLEAU));
            }
        }

        [Fact]
        public void Reset_empties_the_tableau_and_generating_again_refills_the_first_niveau()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Rre", 4, 1);
                TestData.PlayPoule(ctx, comp, comp.Poules[0]);
                List<inscriptionBean> inTableau = TestData.Organise(ctx, comp, TestData.NewTableauRef(ctx, "Rre"));
                tableau tab = comp.Tableau;
                // The highest niveau ID is the semi-final niveau, as in the previous test.
                niveau demi = tab.niveaux.OrderByDescending(n => n.NIV_ID).First();
                List<tableaupartieBean> demis = divisionService.GettableaupartieBeanOfniveauBean(ctx, divisionService.GetniveauBeanFromniveau(demi)).Data.ToList();
                TestData.Score(demis[0], "5", "5", "5");
                // A saved result gives the reset something to clear.
                Assert.True(divisionService.SaveSaisieniveau(ctx, tab, divisionService.GetniveauBeanFromniveau(demi), demis).IsOk);

                // OrgatableauForm.Resettableau
                foreach (tableau_partie t in tab.niveaux.SelectMany(n => n.tableau_parties).ToList())
                    Assert.True(divisionService.Resettableaupartie(ctx, t, true).IsOk);
                foreach (inscription insc in tab.inscriptions.ToList())
                    Assert.True(divisionService.Resetrangtableau(ctx, insc, true).IsOk);
                // After the reset, both sides of every match hold the same value and no match is
                // won.
                Assert.All(tab.niveaux.SelectMany(n => n.tableau_parties), t => Assert.Equal(new long?[] { -101, -101, 0 }, new long?[] { t.INSC_ID, t.INS_INSC_ID, t.partie.PARTI_BL_GAGNE1 }));
                Assert.All(tab.inscriptions, i => Assert.Null(i.INSC_NM_RANG_TABLEAU));

                // The organised list is applied to the tableau first; SaveGentableau then rebuilds
                // the first niveau from it.
                divisionService.UpdatetableauFromListinscriptionBean(ctx, tab, inTableau);
                Assert.True(divisionService.SaveGentableau(ctx, tab, true, new List<niveau>(), inTableau, new List<inscriptionBean>()).IsOk);
                Assert.Equal(new long?[] { inTableau[0].ID, inTableau[3].ID, inTableau[1].ID, inTableau[2].ID },
                    demi.tableau_parties.OrderBy(t => t.TABPART_NM_TABLEAU).SelectMany(t => new[] { t.INSC_ID, t.INS_INSC_ID }));
                // The rebuilt matches have no winner, since both win flags add up to 0.
                Assert.All(demi.tableau_parties, t => Assert.Equal(0, t.partie.PARTI_BL_GAGNE1 + t.partie.PARTI_BL_GAGNE2));
                // The other niveau, the final, stays absent.
                Assert.All(tab.niveaux.Single(n => n.NIV_ID != demi.NIV_ID).tableau_parties, t => Assert.Equal(Constant.INSC_ABSENT_ID, t.INSC_ID));
                Assert.Equal(new int?[] { 1, 2, 3, 4 }, inTableau.Select(b => tab.inscriptions.Single(i => i.INSC_ID == b.ID).INSC_NM_RANG_TABLEAU));
            }
        }

        [Fact]
        public void Draw_places_drawn_seeds_and_drawn_poule_ranks_and_lists_the_qualified_players()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Rdr", 8, 2);
                TestData.PlayPoule(ctx, comp, comp.Poules[0]);
                TestData.PlayPoule(ctx, comp, comp.Poules[1]);
                // inscriptionForm: a seeded entrant, kept out of the poules.
                licencie seedLic = TestData.NewPlayer(ctx, "Rdr09", "M", 2500, "RdrA");
                List<inscriptionBean> entrants = divisionService.SearchinscriptionBean(ctx, comp.Tableau).Data.ToList();
                inscriptionBean seedBean = divisionService.GetinscriptionBeanFrominscription(seedLic, 9);
                seedBean.Positiontour = 9;
                // Marked as a seed, which SearchTeteDeSerieinscriptionBean finds below.
                seedBean.IsTeteSerie = true;
                entrants.Add(seedBean);
                // The existing entrants are saved again with the seed appended; nothing is passed
                // in the second list.
                Assert.True(divisionService.SaveListinscription(ctx, comp.Tableau, entrants, new List<inscriptionBean>(), false).IsOk);
                comp.Tableau.TABREF_ID = TestData.NewTableauRef(ctx, "Rdr").TABREF_ID;
                Assert.True(divisionService.Savetableau(ctx, comp.Tableau).IsOk);

                // PopuptirageAuSort.FillComponents: one line a poule rank, one cell a poule.
                List<inscriptionBean> seeds = divisionService.SearchTeteDeSerieinscriptionBean(ctx, comp.Tableau).Data.ToList();
                Assert.Equal(seedBean.ID, Assert.Single(seeds).ID);
                Assert.Empty(divisionService.SearchtirageBean(ctx, comp.Tableau.TAB_ID).Data);
                // Four lines, one per poule rank, with ID and classement both equal to the rank.
                var lines = Enumerable.Range(1, 4).Select(rank => new tiragepouleBean { ID = rank, classement = rank }).ToList();
                foreach (tiragepouleBean line in lines)
                    for (int col = 1; col <= 2; col++)
                        line.tirages.Add(new tirageBean { NumLine = line.classement, NumColumn = col, Parent = line });
                lines[0].Qualified = true;
                // Poule 1's winner draws place 3 and poule 2's winner place 2, and the seed below
                // takes place 1.
                lines[0].tirages[0].StrValue = "3";
                lines[0].tirages[1].StrValue = "2";
                seeds[0].tirageQualified = true;
                seeds[0].StrtiragePosition = "1";
                // Save: the lines and seeds marked Modified; the new empty cells of the grid are stored too.
                var saved = divisionService.Savetirage(ctx, comp.Tableau.TAB_ID, lines.Where(l => l.BeanState == BeanState.Modified), seeds.Where(s => s.BeanState == BeanState.Modified));
                Assert.True(saved.IsOk, saved.ErrorMessage);
                List<tirageBean> drawn = divisionService.SearchtirageBean(ctx, comp.Tableau.TAB_ID).Data.Where(t => t.Qualified).OrderBy(t => t.NumColumn).ToList();
                // Only the two drawn cells come back as Qualified; in column order they read 3,
                // then 2.
                Assert.Equal(new int?[] { 3, 2 }, drawn.Select(t => t.Value));
                Assert.All(drawn, t => Assert.Equal(1, t.NumLine));

                // OrgatableauForm.GenerateList: the seed, then the winners of poule 2 and poule 1, then a free place.
                List<inscriptionBean> candidates = divisionService.SearchinscriptionBeanOftirageAuSort(ctx, comp.Tableau).Data.ToList();
                long winner1 = comp.Poules[0].inscriptions.Single(i => i.INSC_NB_RANG_POULE == 1).INSC_ID;
                long winner2 = comp.Poules[1].inscriptions.Single(i => i.INSC_NB_RANG_POULE == 1).INSC_ID;
                // The drawn places set the order: the seed on 1, poule 2's winner on 2 and poule
                // 1's on 3, while place 4, drawn by no one, stays absent.
                Assert.Equal(new[] { seedBean.ID, winner2, winner1, Constant.INSC_ABSENT_ID }, candidates.Select(b => b.ID));
                Assert.Equal(new int?[] { 1, 2, 3, 4 }, candidates.Select(b => b.Positiontableau));

                // PopupExportQualifies: the players of the qualified ranks, by rank then poule.
                var qualified = divisionService.RecupjoueurQualifies(comp.Tableau, new List<bool> { true, false, false, false }).Data.ToList();
                // Only rank 1 is qualified, so only the two poule winners are listed, poule 1's
                // first.
                Assert.Equal(new[] { winner1, winner2 }, qualified.Select(q => q.Value.ID));
                // The first key pairs the text "1" with the number 1.
                Assert.Equal(new object[] { "1", 1 }, qualified[0].Key);
            }
        }

        [Fact]
        public void Final_tableau_results_move_winners_and_losers_on_and_give_places_with_bareme_points()
        {
            long tabId;
            TestData.Competition comp;
            List<inscriptionBean> inTableau;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                comp = TestData.NewCompetition(ctx, "Rts", 4, 1);
                TestData.PlayPoule(ctx, comp, comp.Poules[0]);
                // A barème of 40, 30, 20 and 10 points.
                TestData.NewBareme(ctx, comp.Division, 40, 30, 20, 10);
                inTableau = TestData.Organise(ctx, comp, TestData.NewTableauRef(ctx, "Rts"));
                tableau tab = comp.Tableau;
                tabId = tab.TAB_ID;

                // SaisietableauForm.FillComponents and Changeniveau
                List<niveauBean> niveaux = tab.niveaux.OrderByDescending(n => n.NIV_ID).Select(divisionService.GetniveauBeanFromniveau).ToList();
                Assert.Equal(new[] { "1/2 finales", "Finales" }, niveaux.Select(n => n.Lbniveau));
                List<tableaupartieBean> demis = divisionService.GettableaupartieBeanOfniveauBean(ctx, niveaux[0]).Data.OrderBy(t => t.Ordrepartie).ToList();
                // The tableau passes the check before any result is saved.
                Assert.True(divisionService.Veriftableau(ctx, tab).IsOk);
                Assert.Equal(new[] { inTableau[0].ID, inTableau[3].ID }, new[] { demis[0].inscription1.ID, demis[0].inscription2.ID });
                TestData.Score(demis[0], "5", "5", "5");
                // Player 2 wins the second semi-final without scores, and the bean is marked
                // Modified by hand so the save includes it.
                demis[1].Isjoueur2Win = true;
                demis[1].BeanState = BeanState.Modified;
                var saved = divisionService.SaveSaisieniveau(ctx, tab, niveaux[0], demis);
                Assert.True(saved.IsOk, saved.ErrorMessage);

                List<tableaupartieBean> finales = divisionService.GettableaupartieBeanOfniveauBean(ctx, niveaux[1]).Data.OrderBy(t => t.Ordrepartie).ToList();
                // The winners meet in the first final and the losers in the second: places 1 and
                // 3, then places 4 and 2.
                Assert.Equal(new[] { inTableau[0].ID, inTableau[2].ID, inTableau[3].ID, inTableau[1].ID }, finales.SelectMany(t => new[] { t.inscription1.ID, t.inscription2.ID }));
                // Place 3 beats place 1 for first, and place 4 beats place 2 for third.
                TestData.Score(finales[0], "-5", "-5", "-5");
                TestData.Score(finales[1], "5", "5", "5");
                saved = divisionService.SaveSaisieniveau(ctx, tab, niveaux[1], finales);
                Assert.True(saved.IsOk, saved.ErrorMessage);
                Assert.True(divisionService.Veriftableau(ctx, tab).IsOk);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                tableau tab = divisionService.GettableauById(ctx, tabId).Data;
                inscription[] byPosition = inTableau.Select(b => tab.inscriptions.Single(i => i.INSC_ID == b.ID)).ToArray();
                // By tableau position: place 1 lost the final (2nd), place 2 lost both matches
                // (4th), place 3 won the final (1st) and place 4 won the losers' match (3rd).
                Assert.Equal(new int?[] { 2, 4, 1, 3 }, byPosition.Select(i => i.INSC_NM_CLASSEMENT));
                // Points follow the places through the barème: 30 for 2nd, 10 for 4th, 40 for 1st
                // and 20 for 3rd.
                Assert.Equal(new int?[] { 30, 10, 40, 20 }, byPosition.Select(i => i.INSC_NB_POINT_TOUR));
                Assert.All(byPosition, i => Assert.Equal("A", i.INSC_CD_LETTRE));
            }
        }

        [Fact]
        public void Bye_of_the_first_niveau_goes_to_the_present_player_and_he_moves_on()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // Three players for a four-place tableau, so place 4 is absent.
                TestData.Competition comp = TestData.NewCompetition(ctx, "Rby", 3, 1);
                TestData.PlayPoule(ctx, comp, comp.Poules[0]);
                List<inscriptionBean> inTableau = TestData.Organise(ctx, comp, TestData.NewTableauRef(ctx, "Rby"));
                Assert.Equal(Constant.INSC_ABSENT_ID, inTableau[3].ID);
                tableau tab = comp.Tableau;
                niveauBean demi = divisionService.GetniveauBeanFromniveau(tab.niveaux.OrderByDescending(n => n.NIV_ID).First());

                // SaisietableauForm.Changeniveau: on the first niveau an absent entry gives the match to the other side.
                var loaded = divisionService.GettableaupartieBeanOfniveauBean(ctx, demi);
                Assert.True(loaded.IsOk, loaded.ErrorMessage);
                // The absent side has no club, and the match does not count as having both sides
                // present.
                tableaupartieBean bye = loaded.Data.Single(t => t.inscription2.ID == Constant.INSC_ABSENT_ID);
                Assert.False(bye.HasNotAbsent);
                Assert.Null(bye.inscription2.club);
                // The present player is set as winner and the match is saved.
                bye.Isjoueur1Win = true;
                bye.BeanState = BeanState.Modified;
                Assert.True(divisionService.SaveSaisieniveau(ctx, tab, demi, loaded.Data).IsOk);
                Assert.True(divisionService.Veriftableau(ctx, tab).IsOk);

                // The final whose reference has RPARTI_FG_PARTIE_1 equal to Constant.FG_GAGNANT
                // gets the bye's winner. Its other side stays absent because the other semi-final
                // is not played.
                tableau_partie final = tab.niveaux.Single(n => n.NIV_ID != demi.ID).tableau_parties.Single(t => t.partie_ref.RPARTI_FG_PARTIE_1 == Constant.FG_GAGNANT);
                Assert.Equal(new long?[] { inTableau[0].ID, Constant.INSC_ABSENT_ID }, new[] { final.INSC_ID, final.INS_INSC_ID });
            }
        }

        [Fact]
        public void Final_ranking_keeps_the_entered_places_and_fills_the_points_from_the_bareme()
        {
            long tabId;
            TestData.Competition comp;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                comp = TestData.NewCompetition(ctx, "Rcl", 4, 1);
                TestData.NewBareme(ctx, comp.Division, 40, 30, 20, 10);
                tabId = comp.Tableau.TAB_ID;
                // classementForm: places typed in, saved, then RemplirPoint (barème points by place) and saved again.
                List<inscriptionBean> list = divisionService.SearchinscriptionBeanForclassement(ctx, comp.Tableau).Data.ToList();
                // Places for licencies 0 to 3, and every bean gets letter "B".
                int[] places = { 3, 1, 4, 2 };
                for (int i = 0; i < 4; i++)
                {
                    inscriptionBean bean = list.Single(b => b.licencieId == comp.Licencies[i].LIC_ID);
                    bean.classementtableau = places[i];
                    bean.Lettre = "B";
                }
                // Only modified beans are saved, and each one was changed above.
                Assert.True(divisionService.Saveclassementtableau(ctx, list.Where(b => b.BeanState == BeanState.Modified)).IsOk);

                // Reloaded so the beans carry the saved places before the barème points are looked
                // up.
                list = divisionService.SearchinscriptionBeanForclassement(ctx, comp.Tableau).Data.ToList();
                List<bareme_detail> bareme = comp.Tableau.tour.division.bareme.bareme_details.ToList();
                foreach (inscriptionBean bean in list)
                {
                    // Single fails if a place has no barème row, or more than one.
                    bean.Pointstableau = bareme.Single(d => d.DBAR_NB_PLACE == bean.classementtableau).DBAR_NB_POINT;
                    bean.BeanState = BeanState.Modified;
                }
                Assert.True(divisionService.Saveclassementtableau(ctx, list).IsOk);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                tableau tab = divisionService.GettableauById(ctx, tabId).Data;
                List<inscriptionBean> list = divisionService.SearchinscriptionBeanForclassement(ctx, tab).Data.ToList();
                // The list comes back ordered by place: licencies 1, 3, 0 and 2.
                Assert.Equal(new int?[] { 1, 2, 3, 4 }, list.Select(b => b.classementtableau));
                Assert.Equal(new[] { comp.Licencies[1], comp.Licencies[3], comp.Licencies[0], comp.Licencies[2] }.Select(l => l.LIC_ID), list.Select(b => b.licencieId));
                Assert.Equal(new int?[] { 40, 30, 20, 10 }, list.Select(b => b.Pointstableau));
                Assert.All(list, b => Assert.Equal("B", b.Lettre));
            }
        }

        [Fact]
        public void Single_matches_are_made_by_dossard_saved_listed_and_deleted()
        {
            long tabId;
            partieBean made;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Rps", 3, 1);
                tabId = comp.Tableau.TAB_ID;
                // Looking up a name by a dossard no entrant holds gives null.
                Assert.Equal("NOMRPS02 Prenom", divisionService.GetinscriptionNameByDossard(comp.Tableau, 2));
                Assert.Null(divisionService.GetinscriptionNameByDossard(comp.Tableau, 99));
                // An unknown dossard makes creation fail with the inscription-not-found message
                // rather than throw.
                var missing = divisionService.CreatepartieBean(comp.Tableau, 1, 99);
                Assert.False(missing.IsOk);
                Assert.Equal(Properties.Resources.Error_inscription_Not_Found, missing.ErrorMessage);

                made = divisionService.CreatepartieBean(comp.Tableau, 1, 3).Data;
                // A new match starts with player 1 as the winner.
                Assert.True(made.Isjoueur1Win);
                Assert.True(divisionService.SavepartieSeule(ctx, comp.Tableau, new[] { made }).IsOk);
                // Saving gives the match its ID.
                Assert.NotEqual(0, made.ID);
                // A click on player 2's name, then Save.
                made.Isjoueur2Win = true;
                // Giving player 2 the win marks this bean Modified, so it passes the filter.
                Assert.True(divisionService.SavepartieSeule(ctx, comp.Tableau, new[] { made }.Where(p => p.BeanState == BeanState.Modified)).IsOk);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                tableau tab = divisionService.GettableauById(ctx, tabId).Data;
                partieBean listed = Assert.Single(divisionService.SearchpartieSeule(tab).Data);
                // Setting player 2 as winner cleared player 1's flag, so the listed match shows
                // false, then true.
                Assert.Equal(new object[] { made.ID, 1, 3, "NOMRPS03 Prenom", false, true },
                    new object[] { listed.ID, listed.joueur1Dossard, listed.joueur2Dossard, listed.joueur2NomComplet, listed.Isjoueur1Win, listed.Isjoueur2Win });
                Assert.True(divisionService.DeletepartieById(ctx, made.ID, true).IsOk);
                Assert.Empty(divisionService.SearchpartieSeule(tab).Data);
                // Deleting the same ID a second time fails.
                Assert.False(divisionService.DeletepartieById(ctx, made.ID, true).IsOk);
            }
        }

        [Fact]
        public void Saves_of_rows_that_do_not_exist_fail_without_saving()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // Beans whose ID matches no row report failure when saved.
                Assert.False(divisionService.SavetableaupartieFromBean(ctx, new tableaupartieBean { ID = 424242 }, true).IsOk);
                Assert.False(divisionService.SaveclassementFromBean(ctx, new classementBean { ID = 424242 }).IsOk);
                // A null match gives a service error with the match-not-found message.
                var reset = divisionService.Resettableaupartie(ctx, null, true);
                Assert.Equal(WorkDoneStatus.SERVICE_ERROR, reset.Status);
                Assert.Equal(Properties.Resources.Error_tableau_partie_Not_Found, reset.ErrorMessage);
                var niveau = divisionService.GettableaupartieBeanOfniveauBean(ctx, new niveauBean { ID = 424242 });
                Assert.Equal(Properties.Resources.Error_niveau_Not_Found, niveau.ErrorMessage);
                // A null tableau gives a generic error, not a service error.
                Assert.Equal(WorkDoneStatus.GENERIC_ERROR, divisionService.RecupjoueurQualifies(null, new List<bool>()).Status);
                tableau tab = TestData.NewDivision(ctx, "Rer").tours.First().tableaux.First();
                // An empty niveau bean and a match of unknown ID, on a new division's tableau.
                var saisie = divisionService.SaveSaisieniveau(ctx, tab, new niveauBean(), new[] { new tableaupartieBean { ID = 424242 } });
                Assert.Equal(WorkDoneStatus.SERVICE_ERROR, saisie.Status);
            }
        }
    }
}
