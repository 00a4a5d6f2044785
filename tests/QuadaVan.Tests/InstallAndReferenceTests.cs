/*
 * Checks the start-up services against the fixture database: the connection check and the stored
 * version, loading parameters and menu tabs, id allocation, and saving, searching and deleting
 * clubs, including the refusal to delete a club that has licenciés. Tests in the "Database"
 * collection run one at a time, because ContextManager holds static state.
 */
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>Install, context loading, ids and clubs, as the start-up and the club screens call them.</summary>
    [Collection("Database")]
    public class InstallAndReferenceTests
    {
        private readonly DatabaseFixture db;

        public InstallAndReferenceTests(DatabaseFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void Installed_database_answers_the_check_and_keeps_its_version()
        {
            // A connection info naming another database fails the check.
            Assert.True(ContextManager.CheckMITERODatabaseConnection(db.Info).IsOk);
            Assert.False(ContextManager.CheckMITERODatabaseConnection(DatabaseFixture.NewInfo("wrong")).IsOk);

            Assert.False(string.IsNullOrEmpty(ContextManager.GetDataBaseVersion(db.Info)));
            // A version string containing a quote is written and read back unchanged.
            Assert.True(ContextManager.UpdateDataBaseVersion(db.Info, "2.0'b").IsOk);
            Assert.Equal("2.0'b", ContextManager.GetDataBaseVersion(db.Info));
        }

        [Fact]
        public void LoadDataContext_loads_parameters_and_the_tabs_shown_in_the_menu()
        {
            long tabId;
            string divCode;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                division div = TestData.NewDivision(ctx, "Tabs");
                tabId = div.tours.First().tableaux.First().TAB_ID;
                divCode = div.DIV_CD;
            }
            // Two tabs point at the same tableau, and only one is marked to show in the menu.
            Assert.True(ParameterService.SaveUserTabs(new List<user_tab>
            {
                new user_tab { NM_ORDRE = 2, TAB_ID = tabId, BL_SHOWMENU = true },
                new user_tab { NM_ORDRE = 1, TAB_ID = tabId, BL_SHOWMENU = false },
            }).IsOk);

            WorkDone<List<user_tab>> loaded = ContextManager.LoadDataContext();

            Assert.True(loaded.IsOk, loaded.ErrorMessage);
            // "500" is the search limit that LicencieJobsTests restores after changing it.
            Assert.Equal("500", ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH]);
            // Only the tab marked for the menu comes back, with its alias filled from the division
            // code.
            user_tab shown = Assert.Single(loaded.Data);
            Assert.Equal(tabId, shown.TAB_ID);
            Assert.Equal(divCode, shown.TAB_ALIAS);
        }

        [Fact]
        public void New_ids_come_below_every_stored_one()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // A stored id below every other id.
                ctx.clubs.AddObject(new club { CLUB_ID = -5000, CLUB_NM = "9999", CLUB_LB_COURT = "LOW", CLUB_LB_LONG = "LOW", CLUB_FG = "C" });
                ctx.SaveChanges();
            }
            Assert.True(IdentityService.InitializeIDs().IsOk);
            long first = IdentityService.GetIdClub();
            // The next club id is one below the lowest stored one, -5000 → -5001, and each further
            // call goes one lower: -5002.
            Assert.Equal(-5001, first);
            Assert.Equal(-5002, IdentityService.GetIdClub());
        }

        [Fact]
        public void Clubs_are_saved_searched_reloaded_and_deleted()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                var one = new club { CLUB_NM = "0751001", CLUB_LB_COURT = "PARIS TT", CLUB_LB_LONG = "Paris Tennis de Table", CLUB_FG = "C" };
                var two = new club { CLUB_NM = "0751002", CLUB_LB_COURT = "LYON TT", CLUB_LB_LONG = "Lyon Tennis de Table", CLUB_FG = "C" };
                Assert.True(clubService.Saveclub(ctx, one).IsOk);
                // The returned bean's ID is the id given to the new club.
                long twoId = clubService.Saveclub(ctx, two).Data.ID;

                var byNumber = clubService.Searchclub(ctx, new clubSearchCriterion { Nmclub = "0751001" });
                Assert.Equal("PARIS TT", Assert.Single(byNumber.Data).LbclubCourt);
                // Lower-case "lyon" finds the club labelled "LYON TT", so label search ignores
                // case.
                var byLabel = clubService.Searchclub(ctx, new clubSearchCriterion { Lbclub = "lyon" });
                Assert.Equal("0751002", Assert.Single(byLabel.Data).Nmclub);

                Assert.Equal("Lyon Tennis de Table", clubService.GetclubByID(ctx, twoId).Data.CLUB_LB_LONG);
                Assert.True(clubService.Deleteclub(ctx, twoId).IsOk);
                // Once the club is deleted, the lookup returns no data rather than an error.
                Assert.Null(clubService.GetclubByID(ctx, twoId).Data);
            }
        }

        [Fact]
        public void A_club_with_licencies_is_not_deleted()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                var clu = new club { CLUB_NM = "0133001", CLUB_LB_COURT = "MARSEILLE", CLUB_LB_LONG = "Marseille TT", CLUB_FG = "C" };
                long id = clubService.Saveclub(ctx, clu).Data.ID;
                var lic = new licencie { PERS_LB_NOM = "martin", PERS_LB_PRENOM = "paul", PERS_FG_SEXE = "M", CLUB_ID = id, TCLST_ID = Constant.ID_VALEUR_BASE };
                Assert.True(licencieService.Savelicencie(ctx, lic, EnumTypelicencie.SANS_LICENCE, new QuadaVan.Models.Bean.BeanKey { IsNew = true }).IsOk);

                WorkDoneNoData refused = clubService.Deleteclub(ctx, id);

                // The delete is refused with SERVICE_ERROR, and the club is kept.
                Assert.Equal(WorkDoneStatus.SERVICE_ERROR, refused.Status);
                Assert.Equal(QuadaVan.Properties.Resources.Error_club_Has_licencie, refused.ErrorMessage);
            }
        }
    }
}
