/*
 * Replays the competition set-up flows of divisionService and licencieService against the shared
 * database and checks what they store. Each test opens a context from ContextManager, builds its
 * épreuve, division, tour, tableau, players or poules through TestData, then calls the services in
 * the same order as the forms named in the summary. Several tests keep only ids and reopen fresh
 * contexts, so their checks read what was persisted rather than entities the first context already
 * tracks. SaveEntrants and AddEntrant replay the entry form's add and save steps for the entrant
 * tests. Membership in the "Database" collection keeps these tests from running in parallel with
 * the other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Competition set-up as Ficheepreuve, FichedivisionForm, SearchdivisionForm, PopupAliasEdit,
    /// inscriptionForm, PopupGestionDouble, pouleForm, pouleControl and PopupParampoule call it.
    /// </summary>
    [Collection("Database")]
    public class CompetitionSetupTests
    {
        /// <summary>
        /// The fixture is taken only so that xUnit builds it before any test of the collection
        /// runs; nothing is stored from it.
        /// </summary>
        public CompetitionSetupTests(DatabaseFixture db)
        {
        }

        /// <summary>
        /// Checks a generated competition end to end: two poules coded "1" and "2", no entrant left
        /// unplaced, gap-free positions, one classement per player, a full round robin of real
        /// matches and seven manches per match, then match numbers that stay unique after one
        /// poule's matches are generated again.
        /// </summary>
        [Fact]
        public void Poules_made_filled_and_saved_get_their_matches_and_classements()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Bld", 7, 2);

                Assert.Equal(new[] { "1", "2" }, divisionService.SearchpouleBean(ctx, comp.Tableau).Data.Select(p => p.POUL_CD));
                Assert.Empty(divisionService.SearchDispopouleinscriptionBean(ctx, comp.Tableau).Data);
                foreach (poule p in comp.Poules)
                {
                    List<inscriptionBean> players = divisionService.SearchinscriptionBean(ctx, p, comp.Tableau.TAB_ID).Data.ToList();
                    // Positions must run 1..n in the order the service returns them; a gap or a
                    // repeated position fails here.
                    Assert.Equal(Enumerable.Range(1, players.Count), players.Select(b => b.Positionpoule.Value));
                    Assert.All(players, b => Assert.Equal(p.POUL_ID, b.pouleId));
                    // Both sides are sorted before comparing, so only the set of licences matters
                    // and not the order of the classement rows.
                    Assert.Equal(players.Select(b => b.licencieId).OrderBy(x => x), p.classements.Select(c => c.LIC_ID.Value).OrderBy(x => x));
                    List<tableaupartieBean> matches = divisionService.GettableaupartieBeanOfpoule(ctx, p).Data.ToList();
                    // Round-robin count over real matches only: a poule of 4 players needs 4 × 3 /
                    // 2 = 6 matches, a poule of 3 needs 3. Matches with an absent side are left
                    // out of the count.
                    Assert.Equal(players.Count * (players.Count - 1) / 2, matches.Count(m => m.HasNotAbsent));
                    // Every real match must already carry the first player's classement id, so the
                    // classements have to exist before the matches are linked to them.
                    Assert.All(matches.Where(m => m.HasNotAbsent), m => Assert.NotNull(m.joueur1classementId));
                    Assert.All(p.tableau_parties, tp => Assert.Equal(7, tp.manches.Count));
                }

                // PopupParampoule makes the first poule's matches again: they take numbers that the
                // second poule's matches do not have.
                Assert.True(divisionService.GeneratepartieOfpoule(ctx, comp.Poules[0], comp.Tableau).IsOk);
                // Numbers are gathered across both poules; a duplicate makes the Distinct count
                // smaller than the full count. Two null numbers would count as a duplicate too.
                List<int?> numbers = comp.Poules.SelectMany(p => p.tableau_parties).Select(tp => tp.TABPART_NM_TABLEAU).ToList();
                Assert.Equal(numbers.Count, numbers.Distinct().Count());
            }
        }

        /// <summary>
        /// Saves an épreuve twice so the second save has to update its label, saves a division on
        /// two sport categories, then checks the generated code, the first tour and its "Groupe 1"
        /// tableau. It then edits the division from that tableau and checks that only the
        /// administrative category is left.
        /// </summary>
        [Fact]
        public void Epreuve_fiche_saves_and_division_fiche_makes_first_tour_and_tableau_then_edits_categories()
        {
            // Ids are kept outside the using blocks so that the later contexts reload the rows
            // from the database.
            long divId;
            List<long> admin;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                var ep = new epreuve { EPRV_CD = Constant.EPRV_CODE_LOCAL, EPRV_LB = "Open", EPRV_LB_COURT = "OPEN" };
                Assert.True(divisionService.Saveepreuve(ctx, ep).IsOk);
                ep.EPRV_LB = "Open d'hiver";
                Assert.True(divisionService.Saveepreuve(ctx, ep).IsOk);
                var sport = new[] { TestData.NewCategorie(ctx, "-11"), TestData.NewCategorie(ctx, "V+40") };
                admin = new List<long> { TestData.NewCategorie(ctx, "SEN").CAT_SPORT_ID };
                // The barème id is set by hand as one more than the highest existing id, with the
                // base organisme as owner.
                var bar = new bareme { BAR_ID = ctx.baremes.Max(b => b.BAR_ID) + 1, ORGA_ID = Constant.ID_VALEUR_BASE, BAR_LB = "Barème A" };
                ctx.baremes.AddObject(bar);
                ctx.SaveChanges();

                var div = new division
                {
                    EPRV_ID = ep.EPRV_ID, DIV_LB = "Seniors", DIV_NB_TOUR = 1, DIV_DT_TOUR = new DateTime(2026, 1, 10), DIV_FG_SEXE = Constant.FG_SEXE_LES_DEUX,
                    DIV_FG_TYPE_LICENCE = Constant.TYPE_LICENCE_FG_TRADITIONNEL, DIV_CD_LETTRE = "", DIV_NB_POINT_MANCHE = 11, DIV_NB_MANCHE_POULE = 3,
                    DIV_NB_MANCHE_TAB = 7, DIV_NB_POINT_MIN = 500, DIV_NB_POINT_MAX = 1500, BAR_ID = bar.BAR_ID
                };
                List<CategorieBean> all = divisionService.GetAllCategorie(ctx).Data.ToList();
                // Savedivision receives category beans, so the two new sport categories are picked
                // out of GetAllCategorie by id.
                Assert.True(divisionService.Savedivision(ctx, div, all.Where(c => sport.Any(x => x.CAT_SPORT_ID == c.ID))).IsOk);
                divId = div.DIV_ID;
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                division div = divisionService.GetdivisionById(ctx, divId).Data;
                // The division code is "I" followed by the absolute value of the id: an id of 42
                // or of -42 both give "I42". The épreuve flag is expected to default to
                // non-criterium.
                Assert.Equal(new[] { "I" + Math.Abs(divId), "Open d'hiver", Constant.FG_epreuve_NON_CRITERIUM, "Barème A" }, new[] { div.DIV_CD, div.epreuve.EPRV_LB, div.epreuve.EPRV_FG, div.bareme.BAR_LB });
                Assert.Equal(new[] { 3, 7, 500, 1500 }, new[] { div.DIV_NB_MANCHE_POULE, div.DIV_NB_MANCHE_TAB, div.DIV_NB_POINT_MIN, div.DIV_NB_POINT_MAX });
                // A division with one tour gets exactly one tour, labelled "Tour 1", numbered 1
                // and dated with the division's tour date.
                tour tr = Assert.Single(div.tours);
                Assert.Equal(new object[] { "Tour 1", 1, new DateTime(2026, 1, 10) }, new object[] { tr.TOUR_LB, tr.TOUR_NM, tr.TOUR_DT });
                tableau tab = Assert.Single(tr.tableaux, t => t.TAB_LB == "Groupe 1");
                // After replacing "+" with "-", both "-11" and "V+40" contain a minus and "SEN"
                // does not, so this checks that only the two sport categories were attached.
                Assert.All(div.categorie_epreuves, c => Assert.Contains("-", c.cat_sport.CAT_CD.Replace("+", "-")));

                // Edit as the fiche does from a tableau: the sport categories are unticked, an
                // administrative one ticked, then division, tour and tableau are saved.
                tableau edited = divisionService.GettableauById(ctx, tab.TAB_ID).Data;
                // The division is reached through tableau, tour and division, the same way the
                // fiche reaches it when it is opened from a tableau.
                division same = divisionService.GetdivisionById(ctx, edited.tour.division.DIV_ID).Data;
                same.DIV_NB_MANCHE_POULE = 5;
                same.DIV_DT_TOUR = new DateTime(2026, 2, 1);
                // Only the administrative category is passed, so the two sport categories have to
                // be removed by this save.
                Assert.True(divisionService.Savedivision(ctx, same, divisionService.GetAllCategorie(ctx).Data.Where(c => admin.Contains(c.ID))).IsOk);
                // The tour does not take the new date by itself; it is copied here from the
                // division before the tour is saved.
                edited.tour.TOUR_DT = same.DIV_DT_TOUR;
                Assert.True(divisionService.Savetour(ctx, edited.tour, false).IsOk);
                Assert.True(divisionService.Savetableau(ctx, edited).IsOk);
                // Saving again with the same category ticked deletes and re-adds its row.
                Assert.True(divisionService.Savedivision(ctx, same, divisionService.GetAllCategorie(ctx).Data.Where(c => admin.Contains(c.ID))).IsOk);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                division div = divisionService.GetdivisionById(ctx, divId).Data;
                // After a reload exactly the administrative category remains, which shows that the
                // untick and the repeated save together leave a single row.
                Assert.Equal(admin, div.categorie_epreuves.Select(c => c.CAT_ID));
                // The new manche count comes from the division save, and the tour date comes from
                // the copy made before Savetour.
                Assert.Equal(new object[] { 5, new DateTime(2026, 2, 1) }, new object[] { div.DIV_NB_MANCHE_POULE, div.tours.Single().TOUR_DT });
            }
        }

        /// <summary>
        /// The season runs from 1 July to the end of June. Before July the current season began in
        /// the previous year: in March of year Y, start is 1 July of Y-1 and the season ends one
        /// second before 1 July of Y.
        /// </summary>
        [Fact]
        public void Tour_date_is_out_of_season_outside_july_to_june()
        {
            DateTime now = DateTime.Now;
            var start = new DateTime(now.Month >= 7 ? now.Year : now.Year - 1, 7, 1);
            // The current instant always falls inside the current season, so it is never out of
            // season.
            Assert.False(divisionService.dateTourIsHorsSaison(now));
            // Both edges are inclusive: the first instant of the season and the last second before
            // the next one are both in season.
            Assert.False(divisionService.dateTourIsHorsSaison(start));
            Assert.False(divisionService.dateTourIsHorsSaison(start.AddYears(1).AddSeconds(-1)));
            // One second before the start and exactly one year after it are the nearest
            // out-of-season instants on each side.
            Assert.True(divisionService.dateTourIsHorsSaison(start.AddSeconds(-1)));
            Assert.True(divisionService.dateTourIsHorsSaison(start.AddYears(1)));
        }

        /// <summary>
        /// Deletes a whole épreuve built with four players and one poule, then checks in a new
        /// context that no tableau, joueur, poule, partie or classement row still points to it.
        /// </summary>
        [Fact]
        public void Deleting_an_epreuve_removes_its_divisions_entrants_poules_and_matches()
        {
            long epId, tabId;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Del", 4, 1);
                epId = comp.Division.EPRV_ID;
                tabId = comp.Tableau.TAB_ID;
                var deleted = divisionService.Deleteepreuve(ctx, divisionService.GetepreuveById(ctx, epId).Data, true);
                // ErrorMessage is passed as the assertion message, so a failed delete shows the
                // service's own error.
                Assert.True(deleted.IsOk, deleted.ErrorMessage);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                Assert.Null(divisionService.GetepreuveById(ctx, epId).Data);
                // One Assert.False over an OR of five Any queries: a leftover row in any of these
                // tables fails the test.
                Assert.False(ctx.tableaux.Any(t => t.TAB_ID == tabId) || ctx.joueurs.Any(j => j.EPRV_ID == epId) || ctx.poules.Any(p => p.TAB_ID == tabId)
                    || ctx.parties.Any(p => p.EPRV_ID == epId) || ctx.classements.Any(c => c.TAB_ID == tabId));
            }
        }

        /// <summary>
        /// Checks the épreuve list and the division search: the base épreuve is kept out of the
        /// list, a criterium flag splits the search, and an undated division comes before a dated
        /// one of the same épreuve.
        /// </summary>
        [Fact]
        public void Division_search_lists_the_tableaux_by_epreuve_and_criterium_undated_first()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                division first = TestData.NewDivision(ctx, "Srch");
                // This division has no tour date, which is what makes it sort first in the search.
                var undated = new division
                {
                    EPRV_ID = first.EPRV_ID, DIV_LB = "Srch2", DIV_NB_TOUR = 1, DIV_FG_SEXE = Constant.FG_SEXE_LES_DEUX, DIV_FG_TYPE_LICENCE = Constant.TYPE_LICENCE_FG_TOUT,
                    DIV_CD_LETTRE = "", DIV_NB_POINT_MANCHE = 11, DIV_NB_MANCHE_POULE = 5, DIV_NB_MANCHE_TAB = 5, DIV_NB_POINT_MAX = 4000
                };
                Assert.True(divisionService.Savedivision(ctx, undated, Enumerable.Empty<CategorieBean>()).IsOk);
                division crit = TestData.NewDivision(ctx, "SrchC");
                // The criterium flag is set on the entity and stored with ctx.SaveChanges, without
                // going through Saveepreuve.
                crit.epreuve.EPRV_FG = Constant.FG_epreuve_CRITERIUM;
                ctx.SaveChanges();

                Assert.Contains(divisionService.GetAllepreuveBean(ctx).Data, e => e.ID == crit.EPRV_ID && e.epreuveFlag == Constant.FG_epreuve_CRITERIUM);
                // The épreuve holding the base value is never listed, even though it exists in the
                // database.
                Assert.DoesNotContain(divisionService.GetAllepreuveBean(ctx).Data, e => e.ID == Constant.ID_VALEUR_BASE);
                var criterion = new divisionSearchCriterion { IsCriterium = false, IdEpreuve = first.EPRV_ID };
                List<divisionBean> rows = divisionService.SearchdivisionBean(ctx, criterion).Data.ToList();
                // Undated first, then the dated division; each row carries its first tableau's id
                // and the division code as its alias.
                Assert.Equal(new[] { undated.DIV_ID, first.DIV_ID }, rows.Select(r => r.ID));
                Assert.Equal(first.tours.First().tableaux.First().TAB_ID, rows[1].IdTab);
                Assert.Equal(first.DIV_CD, rows[1].Alias);
                // A criterium search on a non-criterium épreuve is empty, while the criterium
                // épreuve returns only its own division.
                Assert.Empty(divisionService.SearchdivisionBean(ctx, new divisionSearchCriterion { IsCriterium = true, IdEpreuve = first.EPRV_ID }).Data);
                Assert.Equal(crit.DIV_ID, Assert.Single(divisionService.SearchdivisionBean(ctx, new divisionSearchCriterion { IsCriterium = true, IdEpreuve = crit.EPRV_ID }).Data).ID);
            }
        }

        /// <summary>
        /// Replays the alias popup: the tableau's alias and label and its tour's date are saved,
        /// then read back through the division search in a new context.
        /// </summary>
        [Fact]
        public void Alias_popup_saves_label_alias_and_tour_date()
        {
            long tabId;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                tabId = TestData.NewDivision(ctx, "Alias").tours.First().tableaux.First().TAB_ID;
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                tableau tab = divisionService.GettableauById(ctx, tabId).Data;
                tab.TAB_ALIAS = "Elite";
                tab.TAB_LB = "Groupe A";
                tab.tour.TOUR_DT = new DateTime(2026, 3, 8);
                // The tour is saved before the tableau, as the popup does, and each save has to
                // succeed on its own.
                Assert.True(divisionService.Savetour(ctx, tab.tour, false).IsOk);
                Assert.True(divisionService.Savetableau(ctx, tab).IsOk);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // The search is filtered by épreuve only; Single also checks that this épreuve
                // gives exactly one row.
                divisionBean row = divisionService.SearchdivisionBean(ctx, new divisionSearchCriterion { IdEpreuve = divisionService.GettableauById(ctx, tabId).Data.tour.division.EPRV_ID }).Data.Single();
                Assert.Equal(new object[] { "Elite", "Groupe A", new DateTime(2026, 3, 8) }, new object[] { row.Alias, row.GroupeLibelle, row.Datetour });
            }
        }

        /// <summary>
        /// Deletes a tableau holding four entrants in one poule and checks that its inscriptions,
        /// its poules and the division's tours are all gone.
        /// </summary>
        [Fact]
        public void Deleting_a_tableau_removes_its_entrants_poules_and_its_tour()
        {
            long tabId, divId;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "DelT", 4, 1);
                tabId = comp.Tableau.TAB_ID;
                divId = comp.Division.DIV_ID;
                var deleted = divisionService.DeletetableauById(ctx, tabId, true);
                Assert.True(deleted.IsOk, deleted.ErrorMessage);
            }
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                Assert.Null(divisionService.GettableauById(ctx, tabId).Data);
                // The tour check covers the whole division, so after this delete the division is
                // expected to have no tour at all.
                Assert.False(ctx.inscriptions.Any(i => i.TAB_ID == tabId) || ctx.poules.Any(p => p.TAB_ID == tabId) || ctx.tours.Any(t => t.DIV_ID == divId));
            }
        }

        /// <summary>inscriptionForm.Save: dossards numbered, then UpdateDossardNum and SaveListinscription.</summary>
        private static void SaveEntrants(miteroEntities ctx, tableau tab, List<inscriptionBean> list, List<inscriptionBean> deleted = null, bool isDouble = false)
        {
            divisionService.UpdateDossardNum(ctx, list, tab);
            // A null deleted list is replaced by an empty one, so the service always receives a
            // list.
            var saved = divisionService.SaveListinscription(ctx, tab, list, deleted ?? new List<inscriptionBean>(), isDouble);
            Assert.True(saved.IsOk, saved.ErrorMessage);
        }

        /// <summary>inscriptionForm.AddinscriptionBean with automatic dossards (and its Recalculate timer): the rules' message.</summary>
        private static string AddEntrant(miteroEntities ctx, tableau tab, List<inscriptionBean> list, licencie lic)
        {
            // The rules message is computed but does not stop the add: the entrant is added
            // whatever it says, and the caller asserts on the message.
            string rules = divisionService.ChecktourRules(lic, tab.tour);
            inscriptionBean bean = divisionService.GetinscriptionBeanFrominscription(lic, 0);
            list.Add(bean);
            // The new row's tour position is its 1-based place, which is the list length just
            // after the add.
            bean.Positiontour = list.Count;
            int ep = divisionService.GetCurrentEpreuve(ctx, tab);
            // Every inscription is loaded before filtering, so the match on épreuve and licence
            // number runs in memory. A licence already entered in this épreuve keeps its dossard.
            inscription stored = ctx.inscriptions.ToList().FirstOrDefault(i => i.joueur.epreuve.EPRV_ID == ep && i.joueur.licencie.LIC_NB_LICENCE == bean.NumLicence);
            if (stored != null)
                bean.Dossard = stored.INSC_NB_DOSSARD;
            // Rows that still have no dossard are then numbered by SetDefaultDossardNum; the
            // dossard test shows the rule it follows.
            divisionService.SetDefaultDossardNum(ctx, list, tab);
            return rules;
        }

        /// <summary>
        /// Adds three entrants, one of them found through the licencié search, then adds a fourth
        /// entry in another division of the same épreuve for the player who holds dossard 2.
        /// </summary>
        [Fact]
        public void Entrants_are_added_by_licence_number_from_the_search_and_by_dossard()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                division div = TestData.NewDivision(ctx, "Ins");
                tableau tab = div.tours.First().tableaux.First();
                TestData.NewPlayer(ctx, "Ins01", "M", 900, "InsC");
                TestData.NewPlayer(ctx, "Ins02", "F", 800, "InsC");
                TestData.NewPlayer(ctx, "Ins03", "F", 700, "InsS");
                var list = new List<inscriptionBean>();
                // An empty string means that every tour rule passed.
                Assert.Equal("", AddEntrant(ctx, tab, list, licencieService.GetlicencieByNum(ctx, "Ins01").Data));
                Assert.Equal("", AddEntrant(ctx, tab, list, licencieService.GetlicencieByNum(ctx, "Ins02").Data));
                // PopupAddinscription: the licencié search, its rules check, then the same add.
                licencieBean found = Assert.Single(licencieService.Searchlicencie(ctx, new licencieSearchCriterion { Nmclub = "InsS" }).Data);
                Assert.Equal("", divisionService.ChecktourRules(found, tab.tour));
                AddEntrant(ctx, tab, list, licencieService.GetlicencieByID(ctx, found.ID).Data);
                SaveEntrants(ctx, tab, list);

                Assert.Equal(new[] { "Ins01", "Ins02", "Ins03" }, divisionService.SearchinscriptionBean(ctx, tab).Data.Select(b => b.NumLicence));
                // Dossards follow the add order, 1, 2 and 3, because no licence was entered in the
                // épreuve before.
                Assert.Equal(new int?[] { 1, 2, 3 }, list.Select(b => b.Dossard));
                // The tour's player count is updated by the save to the three entrants.
                Assert.Equal(3, tab.tour.TOUR_NB_JOUEUR);

                // By dossard in another division of the épreuve: the player with dossard 2 there.
                tableau other = TestData.NewDivision(ctx, div.EPRV_ID, "Ins bis").tours.First().tableaux.First();
                int ep = divisionService.GetCurrentEpreuve(ctx, other);
                // The inscription dossard is compared as text; a null dossard gives an empty
                // string and never matches "2". Last picks one licencié if several joueurs match.
                licencie byDossard = ctx.joueurs.ToList().Where(j => j.EPRV_ID == ep && j.inscriptions.Any(i => i.INSC_NB_DOSSARD.ToString() == "2")).Select(j => j.licencie).Last();
                var list2 = new List<inscriptionBean>();
                AddEntrant(ctx, other, list2, byDossard);
                SaveEntrants(ctx, other, list2);
                inscriptionBean entrant = Assert.Single(divisionService.SearchinscriptionBean(ctx, other).Data);
                // The entrant in the second tableau keeps dossard 2, taken over through the lookup
                // in AddEntrant.
                Assert.Equal(new object[] { "Ins02", 2 }, new object[] { entrant.NumLicence, entrant.Dossard });
            }
        }

        /// <summary>
        /// Checks each tour rule by changing one field of a passing licencié at a time: sex,
        /// licence type, category, lower and upper points, certificate. It ends with the licencié
        /// overload, which collects several messages.
        /// </summary>
        [Fact]
        public void Tour_rules_refuse_sex_licence_type_category_points_and_certificate()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                division div = TestData.NewDivision(ctx, "Rul");
                cat_sport allowed = TestData.NewCategorie(ctx, "-15");
                div.DIV_FG_SEXE = "F";
                div.DIV_FG_TYPE_LICENCE = Constant.TYPE_LICENCE_FG_PROMOTIONNELLE;
                div.DIV_NB_POINT_MIN = 500;
                div.DIV_NB_POINT_MAX = 1000;
                // The division is restricted to sex F, promotional licences, 500 to 1000 points
                // and the one "-15" sport category.
                Assert.True(divisionService.Savedivision(ctx, div, divisionService.GetAllCategorie(ctx).Data.Where(c => c.ID == allowed.CAT_SPORT_ID)).IsOk);
                tour tr = div.tours.First();
                // A factory rather than one shared bean, so that each case starts from a fresh
                // passing licencié and changes one field only.
                Func<licencieBean> ok = () => new licencieBean { Sexe = "F", Typelicencie = Constant.TYPE_LICENCE_FG_PROMOTIONNELLE, IdCategorieSportive = allowed.CAT_SPORT_ID, NbPoints = 700, Certificat = "C" };

                Assert.Equal("", divisionService.ChecktourRules(ok(), tr));
                var bean = ok(); bean.NbPoints = null;
                // A null points value passes, so the points bounds are checked only when points
                // are known.
                Assert.Equal("", divisionService.ChecktourRules(bean, tr));
                bean = ok(); bean.Sexe = "M";
                // Each failure message begins with a newline and is formatted with the division's
                // value, here "F".
                Assert.Equal("\n" + string.Format(QuadaVan.Properties.Resources.MsgError_tourSexeRules, "F"), divisionService.ChecktourRules(bean, tr));
                foreach (string type in new[] { Constant.TYPE_LICENCE_FG_TRADITIONNEL, Constant.TYPE_LICENCE_FG_DIRIGEANT })
                {
                    bean = ok(); bean.Typelicencie = type;
                    // Both traditional and dirigeant licences are refused by a promotional
                    // division, and the message names "P".
                    Assert.Equal("\n" + string.Format(QuadaVan.Properties.Resources.MsgError_tourTypeLicenceRules, "P"), divisionService.ChecktourRules(bean, tr));
                }
                bean = ok(); bean.IdCategorieSportive = null; bean.LbCategorieSportive = "Vétéran";
                // An unknown sport category id is reported by its label.
                Assert.Equal("\n" + string.Format(QuadaVan.Properties.Resources.Fail_Import_joueur_Categorie, "Vétéran"), divisionService.ChecktourRules(bean, tr));
                bean.LbCategorieSportive = null; bean.IdCategorieAdministrative = allowed.CAT_SPORT_ID;
                // With no sport category, the administrative category id is used instead, and it
                // is the allowed one, so the check passes.
                Assert.Equal("", divisionService.ChecktourRules(bean, tr));
                bean = ok(); bean.NbPoints = 499;
                // 499 is one below the minimum of 500, and 1001 one above the maximum of 1000; 700
                // in the passing bean lies between them.
                Assert.Equal("\n" + string.Format(QuadaVan.Properties.Resources.MsgError_tourPtsMinRules, 500), divisionService.ChecktourRules(bean, tr));
                bean = ok(); bean.NbPoints = 1001;
                Assert.Equal("\n" + string.Format(QuadaVan.Properties.Resources.MsgError_tourPtsMaxRules, 1000), divisionService.ChecktourRules(bean, tr));
                bean = ok(); bean.Certificat = Constant.FG_SANS_PRATIQUE_SPORTIVE;
                Assert.Equal("\n" + QuadaVan.Properties.Resources.MsgError_NoCertificate, divisionService.ChecktourRules(bean, tr));

                // A traditional licence is refused by a promotional division, a promotional one by a traditional division.
                div.DIV_FG_TYPE_LICENCE = Constant.TYPE_LICENCE_FG_TRADITIONNEL;
                Assert.Contains(string.Format(QuadaVan.Properties.Resources.MsgError_tourTypeLicenceRules, "T"), divisionService.ChecktourRules(ok(), tr));
                // The licencié overload reads the same fields: a man without category, at 2000 points.
                string all = divisionService.ChecktourRules(TestData.NewPlayer(ctx, "Rul01", "M", 2000, "RulC"), tr);
                // RemoveEmptyEntries drops the empty piece before the leading newline, so
                // "\nA\nB\nC" counts 3. The three expected here are sex, unknown category and
                // points above 1000.
                Assert.Equal(3, all.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
                Assert.Contains("La catégorie sportive du licencié est inconnue !", all);
            }
        }

        /// <summary>
        /// Marks one entrant as a seed, checks that it is listed as such and kept out of the
        /// unplaced list once the poule is deleted, then unmarks it and checks that the seed draw
        /// fields are cleared as well.
        /// </summary>
        [Fact]
        public void Seeds_are_saved_and_left_out_of_the_poules()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Tds", 3, 1);
                List<inscriptionBean> list = divisionService.SearchinscriptionBean(ctx, comp.Tableau).Data.ToList();
                list[0].IsTeteSerie = true;
                SaveEntrants(ctx, comp.Tableau, list);
                Assert.Equal(list[0].ID, Assert.Single(divisionService.SearchTeteDeSerieinscriptionBean(ctx, comp.Tableau).Data).ID);

                // With the only poule deleted, every entrant but the seed is listed as available,
                // in the original order.
                divisionService.Deletepoule(ctx, comp.Poules[0], true);
                Assert.Equal(list.Skip(1).Select(b => b.ID), divisionService.SearchDispopouleinscriptionBean(ctx, comp.Tableau).Data.Select(b => b.ID));

                inscription seeded = divisionService.GetinscriptionById(ctx, list[0].ID).Data;
                // The seed draw fields are set directly on the stored inscription, as if a draw
                // had already run.
                seeded.INSC_BL_TIRAGE_TETE_SERIE = 1;
                seeded.INSC_TIRAGE_POS_TAB = 4;
                ctx.SaveChanges();
                foreach (inscriptionBean b in list) b.IsTeteSerie = false;
                SaveEntrants(ctx, comp.Tableau, list);
                // Read from the same tracked entity after the save. The object[] items are
                // compared with Equals, so the zeros have to be shorts to match.
                Assert.Equal(new object[] { (short)0, (short)0, null }, new object[] { seeded.INSC_BL_TETE_SERIE, seeded.INSC_BL_TIRAGE_TETE_SERIE, seeded.INSC_TIRAGE_POS_TAB });
                Assert.Empty(divisionService.SearchTeteDeSerieinscriptionBean(ctx, comp.Tableau).Data);
            }
        }

        /// <summary>
        /// Checks how SetDefaultDossardNum picks numbers: the smallest number not taken in the
        /// épreuve or in the list, and a licence already entered keeping its dossard. A changed
        /// dossard then has to reach the licence's other tableau.
        /// </summary>
        [Fact]
        public void Dossards_take_the_first_free_number_of_the_epreuve_and_follow_the_licence()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Dos", 3, 1);
                List<inscriptionBean> stored = divisionService.SearchinscriptionBean(ctx, comp.Tableau).Data.ToList();
                // The third stored entrant is given dossard 5, so the épreuve now holds 1, 2 and
                // 5.
                stored[2].Dossard = 5;
                SaveEntrants(ctx, comp.Tableau, stored);

                // Dossards 1, 2 and 5 are taken in the épreuve, 3 in the list: only the last
                // row without a dossard gets one, the smallest free one.
                tableau other = TestData.NewDivision(ctx, comp.Division.EPRV_ID, "Dos bis").tours.First().tableaux.First();
                // The first row is given dossard 3 explicitly; the other two start without one.
                var list = new List<inscriptionBean>
                {
                    divisionService.GetinscriptionBeanFrominscription(TestData.NewPlayer(ctx, "Dos10", "M", 900, "DosA"), 3),
                    divisionService.GetinscriptionBeanFrominscription(TestData.NewPlayer(ctx, "Dos11", "M", 900, "DosA")),
                    divisionService.GetinscriptionBeanFrominscription(TestData.NewPlayer(ctx, "Dos12", "M", 900, "DosA"))
                };
                divisionService.SetDefaultDossardNum(ctx, list, other);
                Assert.Equal(new int?[] { 3, 0, 4 }, list.Select(b => b.Dossard));
                // On a second call, 1 to 5 are taken (1, 2 and 5 in the épreuve, 3 and 4 in the
                // list), so the row still at 0 gets 6.
                divisionService.SetDefaultDossardNum(ctx, list, other);
                Assert.Equal(new int?[] { 3, 6, 4 }, list.Select(b => b.Dossard));

                // An entrant already in the épreuve takes his dossard again.
                list.Add(divisionService.GetinscriptionBeanFrominscription(comp.Licencies[2]));
                divisionService.SetDefaultDossardNum(ctx, list, other);
                Assert.Equal(5, list[3].Dossard);
                SaveEntrants(ctx, other, list);

                // A new dossard given in one tableau follows the licence to its other tableaux.
                list[3].Dossard = 9;
                SaveEntrants(ctx, other, list);
                Assert.Equal(9, divisionService.SearchinscriptionBean(ctx, comp.Tableau).Data.Single(b => b.NumLicence == "Dos03").Dossard);
            }
        }

        /// <summary>
        /// Builds a doubles pair from two entrants of the épreuve, checks the licence made for it,
        /// then deletes the pair's entry and checks that this licence is removed with it.
        /// </summary>
        [Fact]
        public void Doubles_pairs_are_made_from_the_epreuve_entrants_and_deleted_with_their_licence()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Pair", 2, 1);
                tableau doubles = TestData.NewDivision(ctx, comp.Division.EPRV_ID, "Pair double", true).tours.First().tableaux.First();

                // PopupGestionDouble: both players picked by dossard among the épreuve's entrants.
                List<inscriptionBean> entrants = divisionService.SearchinscriptionBeanOfepreuve(ctx, doubles.tour.division.epreuve).Data.Where(i => !i.NumLicence.StartsWith("D")).ToList();
                inscriptionBean one = entrants.Single(b => b.Dossard == 1), two = entrants.Single(b => b.Dossard == 2);
                // The pair's name joins dossard and surname for each player: dossards 1 and 2 with
                // surnames A and B give "1-A/2-B". Points are summed and the second player's club
                // becomes the doubles club.
                var pair = new inscriptionBean
                {
                    Nom = one.Dossard + "-" + one.Nom + "/" + two.Dossard + "-" + two.Nom, NbPoint = one.NbPoint + two.NbPoint, Numclub = one.Numclub,
                    NumDoubleclub = two.Numclub, club = one.club + "/" + two.club, DateNaissance = DateTime.Now, Dossard = 3
                };
                var list = new List<inscriptionBean> { pair };
                SaveEntrants(ctx, doubles, list, isDouble: true);

                inscriptionBean saved = Assert.Single(divisionService.SearchinscriptionBean(ctx, doubles).Data);
                // Saving in doubles mode creates a licence for the pair, and its number starts
                // with the doubles prefix.
                Assert.StartsWith(Constant.PREFIX_LICENCE_DOUBLE, saved.NumLicence);
                licencie pairLic = licencieService.GetlicencieByID(ctx, saved.licencieId).Data;
                // The pair's licence holds the first player's club as CLUB_ID and the second
                // player's club as DOUBLE_CLUB_ID.
                Assert.Equal(new object[] { 3990m, comp.Licencies[0].CLUB_ID, comp.Licencies[1].CLUB_ID }, new object[] { saved.NbPoint, pairLic.CLUB_ID, pairLic.DOUBLE_CLUB_ID });
                // The pair is also listed among the épreuve's entrants.
                Assert.Contains(divisionService.SearchinscriptionBeanOfepreuve(ctx, comp.Division.epreuve).Data, b => b.NumLicence == saved.NumLicence);

                long licId = saved.licencieId;
                // The pair is passed only in the deleted list, in doubles mode, which has to
                // remove its licence too.
                SaveEntrants(ctx, doubles, new List<inscriptionBean>(), new List<inscriptionBean> { saved }, true);
                Assert.Empty(divisionService.SearchinscriptionBean(ctx, doubles).Data);
                Assert.Null(licencieService.GetlicencieByID(ctx, licId).Data);
            }
        }

        /// <summary>
        /// Deletes a placed entrant and renumbers the rest in reversed order, then checks that the
        /// poule closes up behind him and that his matches are left with an absent side.
        /// </summary>
        [Fact]
        public void Entrants_are_deleted_and_renumbered_and_a_placed_one_leaves_his_poule()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Sup", 4, 1);
                poule p = comp.Poules[0];
                List<inscriptionBean> list = divisionService.SearchinscriptionBean(ctx, comp.Tableau).Data.ToList();
                // The player at poule position 2 is removed, so the ranks left behind (1, 3, 4)
                // must close up to 1, 2, 3.
                inscriptionBean gone = list.Single(b => b.Positionpoule == 2);
                long goneLic = gone.licencieId;
                list.Remove(gone);
                // inscriptionForm.Recalculate: positions follow the grid order, here reversed.
                list.Reverse();
                for (int i = 0; i < list.Count; i++) list[i].Positiontour = i + 1;
                SaveEntrants(ctx, comp.Tableau, list, new List<inscriptionBean> { gone });

                // The search returns the entrants in the new position order.
                Assert.Equal(list.Select(b => b.ID), divisionService.SearchinscriptionBean(ctx, comp.Tableau).Data.Select(b => b.ID));
                Assert.Equal(3, comp.Tableau.tour.TOUR_NB_JOUEUR);
                Assert.Equal(new[] { 1, 2, 3 }, p.inscriptions.Select(i => i.INSC_NB_RANG_POULE).OrderBy(r => r));
                Assert.DoesNotContain(p.classements, c => c.LIC_ID == goneLic);
                // In a poule of 4 each player has 3 matches; all 3 must now show an absent side at
                // both the tableau_partie and the partie level.
                Assert.Equal(3, p.tableau_parties.Count(tp => tp.INSC_ID == Constant.INSC_ABSENT_ID || tp.INS_INSC_ID == Constant.INSC_ABSENT_ID));
                Assert.Equal(3, p.tableau_parties.Count(tp => tp.partie.LIC_ID == Constant.INSC_ABSENT_ID || tp.partie.LIC_LIC_ID == Constant.INSC_ABSENT_ID));
            }
        }

        /// <summary>
        /// Adds a second poule on a chosen grid and generates its empty matches, then deletes the
        /// first poule, sends its players back to the unplaced list and checks that its classements
        /// and matches are gone.
        /// </summary>
        [Fact]
        public void A_poule_is_added_on_a_chosen_grid_and_deleted_with_its_players_sent_back()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Add", 3, 1);
                tableau tab = comp.Tableau;
                grille_rencontre local = TestData.NewGrille(ctx, 5);
                // The new grid is owned by the base organisme so that it appears among the grids
                // offered for this épreuve.
                local.organisme = ctx.organismes.First(o => o.ORGA_ID == Constant.ID_VALEUR_BASE);
                ctx.SaveChanges();

                // PopupParampoule: the federation grids and the épreuve organisme's own, by size.
                List<grille_rencontre> grids = divisionService.GetAllGrilleRencontreForepreuve(ctx, tab.tour.division.epreuve).Data.ToList();
                Assert.Contains(comp.Grille, grids);
                Assert.Contains(local, grids);
                // The grids come sorted by team count, ascending.
                Assert.Equal(grids.Select(g => g.GRIL_NB_EQUIPE).OrderBy(n => n), grids.Select(g => g.GRIL_NB_EQUIPE));

                // pouleForm.Ajouterpoule (code = one more than the highest group, as the form sets it): saved, grid chosen, matches made.
                short maxGroupe = (short)(tab.poules.Max(p => p.POUL_NM_GROUPE).GetValueOrDefault(0) + 1);
                var added = new poule
                {
                    DIV_ID = tab.tour.DIV_ID, division = tab.tour.division, TAB_ID = tab.TAB_ID, POUL_CD = maxGroupe.ToString(), POUL_LB = "Poule 2",
                    POUL_NM_GROUPE = maxGroupe, POUL_NM_TABLEAU = maxGroupe, POUL_BL_MANUAL = 0, POUL_ID = IdentityService.GetIdPoule(), POUL_BL_VIRTUEL = 0,
                    POUL_LB_USER_MODIF = Constant.LB_USER, POUL_DT_CREATION = DateTime.Now
                };
                var list = new List<poule> { added };
                // The form only logs this first save, which the grid's foreign key refuses until
                // PopupParampoule has set the grid; the saves below store the poule.
                divisionService.SaveAllpoule(ctx, list, tab);
                tab.tour.TOUR_NB_POULE = 2;
                added.GRIL_ID_RENC = comp.Grille.GRIL_ID_RENC;
                // Setting only the grid's id is enough for the grid navigation to resolve to the
                // chosen grid.
                Assert.Equal(comp.Grille.GRIL_LB_RENC, added.grille_rencontre.GRIL_LB_RENC);
                Assert.True(divisionService.GeneratepartieOfpoule(ctx, added, tab).IsOk);
                Assert.True(divisionService.Savetour(ctx, tab.tour, true).IsOk);
                Assert.True(divisionService.SaveAllpoule(ctx, list, tab).IsOk);
                Assert.Equal(2, divisionService.SearchpouleBean(ctx, tab).Data.Count());
                // Matches are made from the grid even with nobody placed; the test expects three
                // of them, each with both sides absent.
                Assert.Equal(3, added.tableau_parties.Count(tp => tp.INSC_ID == Constant.INSC_ABSENT_ID && tp.INS_INSC_ID == Constant.INSC_ABSENT_ID));

                // pouleForm.Supprimerpoule on the first poule: its players go back to the unplaced list.
                poule first = comp.Poules[0];
                List<long> players = first.inscriptions.Select(i => i.INSC_ID).ToList();
                Assert.True(divisionService.Deletepoule(ctx, first, true).IsOk);
                // Each former player is detached from the poule with rank 0 and saved one by one,
                // as the form does.
                foreach (long id in players)
                {
                    inscription insc = divisionService.GetinscriptionById(ctx, id).Data;
                    insc.poule = null;
                    insc.INSC_NB_RANG_POULE = 0;
                    Assert.True(divisionService.Saveinscriptionpoule(ctx, insc).IsOk);
                }
                Assert.True(divisionService.Savetour(ctx, tab.tour, true).IsOk);
                Assert.Equal(added.POUL_ID, divisionService.SearchpouleBean(ctx, tab).Data.Single().POUL_ID);
                Assert.Equal(players.OrderBy(i => i), divisionService.SearchDispopouleinscriptionBean(ctx, tab).Data.Select(b => b.ID).OrderBy(i => i));
                // Deletepoule must also have removed the poule's classements and tableau_partie
                // rows.
                Assert.False(ctx.classements.Any(c => c.POUL_ID == first.POUL_ID) || ctx.tableau_partie.Any(tp => tp.POUL_ID == first.POUL_ID));
            }
        }

        /// <summary>
        /// Moves the first-ranked player of poule 1 (three players) to the end of poule 2 (two
        /// players), then checks ranks, classements and the moved player's new matches.
        /// </summary>
        [Fact]
        public void A_player_moved_to_another_poule_plays_and_is_ranked_there()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Mov", 5, 2);
                poule from = comp.Poules[0], to = comp.Poules[1];
                List<inscriptionBean> fromBeans = divisionService.SearchinscriptionBean(ctx, from, comp.Tableau.TAB_ID).Data.ToList();
                List<inscriptionBean> toBeans = divisionService.SearchinscriptionBean(ctx, to, comp.Tableau.TAB_ID).Data.ToList();
                // pouleForm.DropDataGridpoule: rank 1 of the first poule dropped at the end of the second.
                inscriptionBean moved = fromBeans[0];
                fromBeans.Remove(moved);
                // The players who stay move up one place, so their positions remain 1..n.
                foreach (inscriptionBean b in fromBeans) b.Positionpoule--;
                moved.Positionpoule = toBeans.Count + 1;
                toBeans.Add(moved);

                // pouleForm.Save: each changed poule, then their classements cleaned.
                TestData.SavePoule(ctx, from, fromBeans);
                TestData.SavePoule(ctx, to, toBeans);
                Assert.True(divisionService.CleanclassementOfpoule(ctx, from).IsOk);
                Assert.True(divisionService.CleanclassementOfpoule(ctx, to).IsOk);

                // Poule 1 is left with ranks 1 and 2, poule 2 with three players.
                Assert.Equal(new[] { 1, 2 }, from.inscriptions.Select(i => i.INSC_NB_RANG_POULE).OrderBy(r => r));
                Assert.Equal(toBeans.Select(b => b.licencieId).OrderBy(x => x), to.classements.Select(c => c.LIC_ID.Value).OrderBy(x => x));
                Assert.Equal(fromBeans.Select(b => b.licencieId).OrderBy(x => x), from.classements.Select(c => c.LIC_ID.Value).OrderBy(x => x));
                List<tableaupartieBean> matches = divisionService.GettableaupartieBeanOfpoule(ctx, to).Data.Where(m => m.inscription1.ID == moved.ID || m.inscription2.ID == moved.ID).ToList();
                // In a poule of three, the moved player has 2 matches, each linked to his
                // classement on his own side.
                Assert.Equal(2, matches.Count);
                Assert.All(matches, m => Assert.NotNull(m.inscription1.ID == moved.ID ? m.joueur1classementId : m.joueur2classementId));
                // Only the first side of the old poule's matches is checked; a null side is
                // compared as 0.
                Assert.All(from.tableau_parties, tp => Assert.NotEqual(moved.ID, tp.INSC_ID ?? 0));
            }
        }

        /// <summary>
        /// Empties both poules, resets their matches and removes their classements, then refills
        /// one poule and checks that its existing match takes the two players in position order.
        /// </summary>
        [Fact]
        public void Emptying_the_poules_sends_every_player_back_and_resets_matches_and_classements()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Vid", 4, 2);
                // No match has been played yet, so the poules may be emptied.
                Assert.False(divisionService.HaspartiePlayedInListpoule(comp.Poules));
                // pouleForm.Emptypoule
                foreach (poule p in comp.Poules)
                    foreach (inscription insc in p.inscriptions.ToList())
                    {
                        insc.poule = null;
                        insc.INSC_NB_RANG_POULE = 0;
                        Assert.True(divisionService.Saveinscriptionpoule(ctx, insc).IsOk);
                    }
                foreach (poule p in comp.Poules)
                {
                    foreach (tableau_partie tp in p.tableau_parties)
                        Assert.True(divisionService.Resettableaupartie(ctx, tp, false).IsOk);
                    var cleaned = divisionService.CleanclassementOfpoule(ctx, p);
                    Assert.True(cleaned.IsOk, cleaned.ErrorMessage);
                }
                // The resets and the classement cleaning are then flushed in one SaveChanges.
                ctx.SaveChanges();

                // All four entrants are back in the unplaced list.
                Assert.Equal(4, divisionService.SearchDispopouleinscriptionBean(ctx, comp.Tableau).Data.Count());
                Assert.All(comp.Poules, p => Assert.Empty(p.classements));
                Assert.All(comp.Poules.SelectMany(p => p.tableau_parties), tp => Assert.Equal(new long?[] { -101, -101 }, new[] { tp.INSC_ID, tp.INS_INSC_ID }));

                // Filled again, the poules take their players back into the same matches.
                List<inscriptionBean> again = divisionService.SearchDispopouleinscriptionBean(ctx, comp.Tableau).Data.Take(2).ToList();
                again[0].Positionpoule = 1;
                again[1].Positionpoule = 2;
                TestData.SavePoule(ctx, comp.Poules[0], again);
                // With two players per poule there is a single match, and it must hold them as
                // first and second side in position order.
                Assert.Equal(again.Select(b => (long?)b.ID), new[] { comp.Poules[0].tableau_parties.Single().INSC_ID, comp.Poules[0].tableau_parties.Single().INS_INSC_ID });
            }
        }

        /// <summary>
        /// Adds a final-tableau match between two poule players and checks that the poule listing
        /// still returns every player of the poule.
        /// </summary>
        [Fact]
        public void Poule_lists_keep_every_player_once_the_final_tableau_has_matches()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Fin", 4, 1);
                List<inscription> players = comp.Poules[0].inscriptions.ToList();
                // A final-tableau match of the same tableau with two poule players.
                var tref = new tableau_ref { TABREF_ID = ctx.tableau_ref.Select(t => t.TABREF_ID).DefaultIfEmpty(0).Max() + 1, TABREF_CD = "T4", TABREF_LB = "T4", TABREF_FG = "T", TABREF_NB_JOUEURS_REF = 4, TABREF_LB_USER_MODIF = Constant.LB_USER, TABREF_DT_CREATION = DateTime.Now };
                var nref = new niveau_ref { NIVREF_ID = ctx.niveau_ref.Select(n => n.NIVREF_ID).DefaultIfEmpty(0).Max() + 1, TABREF_ID = tref.TABREF_ID, NIVREF_CD = "1/2", NIVREF_LB = "1/2", NIVREF_NB = 2 };
                ctx.tableau_ref.AddObject(tref);
                ctx.niveau_ref.AddObject(nref);
                var niv = new niveau { NIV_ID = IdentityService.GetNiveauID(), TAB_ID = comp.Tableau.TAB_ID, NIVREF_ID = nref.NIVREF_ID, NIV_DT_HEURE = DateTime.Now };
                // The match is attached to a level of the same tableau and holds the first two
                // poule players.
                niv.tableau_parties.Add(new tableau_partie { TABPART_ID_TABLEAU = IdentityService.GetPartieID(), INSC_ID = players[0].INSC_ID, INS_INSC_ID = players[1].INSC_ID, TABPART_DT_HEURE = DateTime.Now });
                ctx.niveaux.AddObject(niv);
                ctx.SaveChanges();

                // Both sides are sorted, so only the set of players is compared.
                Assert.Equal(players.Select(i => i.INSC_ID).OrderBy(i => i), divisionService.SearchinscriptionBean(ctx, comp.Poules[0], comp.Tableau.TAB_ID).Data.Select(b => b.ID).OrderBy(i => i));
            }
        }

        /// <summary>
        /// Sets poule ranks by hand, then checks that the qualified players come back with poule
        /// code, place, dossard, surname and club.
        /// </summary>
        [Fact]
        public void Qualified_players_of_the_poules_come_with_their_poule_place_and_names()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.Competition comp = TestData.NewCompetition(ctx, "Qua", 4, 2);
                // Ranks as the results entry leaves them: the second entrant of each poule first.
                foreach (poule p in comp.Poules)
                    foreach (inscription insc in p.inscriptions)
                        p.classements.Single(c => c.LIC_ID == insc.joueur.LIC_ID).CLST_NB_RANG = 3 - insc.INSC_NB_RANG_POULE;
                ctx.SaveChanges();

                // The test expects one row per poule, keyed by the poule code and place 1.
                var qualified = divisionService.RecupjoueurQualifies(comp.Tableau, new List<bool> { true, false });
                Assert.True(qualified.IsOk, qualified.ErrorMessage);
                List<KeyValuePair<object[], inscriptionBean>> rows = qualified.Data.ToList();
                Assert.Equal(new[] { "1", "2" }, rows.Select(r => (string)r.Key[0]));
                Assert.All(rows, r => Assert.Equal(1, r.Key[1]));
                // The qualified player of poule 1 is the entrant at position 2, who was given rank
                // 1 above.
                inscription first = comp.Poules[0].inscriptions.Single(i => i.INSC_NB_RANG_POULE == 2);
                Assert.Equal(new object[] { first.INSC_NB_DOSSARD, first.joueur.licencie.PERS_LB_NOM, first.joueur.licencie.club.CLUB_LB_COURT, "1", 1 },
                    new object[] { rows[0].Value.Dossard, rows[0].Value.Nom, rows[0].Value.club, rows[0].Value.NumPoule, rows[0].Value.NumPlaceDansPoule });
            }
        }
    }
}
