/*
 * Tests licencié search and fiche, the référentiel lookups they rely on, club number checks and
 * the search limit. Each test loads the référentiel through TestData.LicencieReferentiel. It then
 * creates clubs and licenciés with their own club numbers and name prefixes, so its searches in
 * the shared database only match its own rows. Tests that save in one context open a new one to
 * read back what was stored. The limit test changes a stored parameter and puts "500" back in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using Xunit;
using LicRef = QuadaVan.Tests.TestData.LicRef;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Licencié search and fiche, the référentiel lists they fill, club numbers and the search limit,
    /// as searchlicencieform, fichelicencieform, FicheclubForm and Popupparametre call them.
    /// </summary>
    [Collection("Database")]
    public class LicencieJobsTests
    {
        private static string Found(miteroEntities ctx, licencieSearchCriterion criterion)
        {
            // First names of the results in the order the search returns them, joined by commas,
            // so an assertion also checks order. Names stored in lower case come back capitalised:
            // "marc" → "Marc".
            return string.Join(",", licencieService.Searchlicencie(ctx, criterion).Data.Select(bean => bean.Prenom));
        }

        [Fact]
        public void Search_finds_licencies_by_each_criterion()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.LicencieReferentiel(ctx);
                TestData.NewLicencieClub(ctx, "0780001", "VERSAILLES");
                TestData.NewLicencieClub(ctx, "0780002", "POISSY");
                TestData.NewLicencie(ctx, EnumTypelicencie.LOCALE, "srchalpha", "marc", "M", LicRef.Senior, "0780001", "L780001", certificat: "C");
                TestData.NewLicencie(ctx, EnumTypelicencie.LOCALE, "srchbeta", "marie", "F", LicRef.Senior, "0780001", "L780002", certificat: "A");
                TestData.NewLicencie(ctx, EnumTypelicencie.SANS_LICENCE, "srchbeta", "luc", "M", LicRef.Jeune, "0780002");

                // "L78000" is a prefix of both local numbers. Luc has none, so he is not found.
                Assert.Equal("Marc,Marie", Found(ctx, new licencieSearchCriterion { Nmlicencie = "L78000" }));
                // Upper-case "SRCHB" finds both "srchbeta" licenciés.
                Assert.Equal("Luc,Marie", Found(ctx, new licencieSearchCriterion { Nom = "SRCHB" }));
                // The criteria combine: "Ma" on the first name leaves out Luc.
                Assert.Equal("Marc,Marie", Found(ctx, new licencieSearchCriterion { Nom = "SRCH", Prenom = "Ma" }));
                Assert.Equal("Luc", Found(ctx, new licencieSearchCriterion { Nmclub = "0780002" }));
                Assert.Equal("Marie", Found(ctx, new licencieSearchCriterion { Nom = "SRCH", Sexe = EnumSexe.F }));
                // Only Luc, created with the younger birth date, falls in this sporting category.
                Assert.Equal("Luc", Found(ctx, new licencieSearchCriterion { Nom = "SRCH", CategorieSportive = LicRef.CatSportMoins11 }));
                // Only Marie holds certificate "A".
                Assert.Equal("Marie", Found(ctx, new licencieSearchCriterion { Nom = "SRCH", Certificat = "A" }));
            }
        }

        [Fact]
        public void Inscription_search_checks_the_found_licencies_against_the_tableau_rules()
        {
            long tabId;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.LicencieReferentiel(ctx);
                TestData.NewLicencieClub(ctx, "0790001", "CERGY");
                TestData.NewLicencie(ctx, EnumTypelicencie.LOCALE, "inscalpha", "paul", "M", LicRef.Senior, "0790001", "L790001");
                TestData.NewLicencie(ctx, EnumTypelicencie.LOCALE, "inscbeta", "zoe", "F", LicRef.Senior, "0790001", "L790002");
                // A tableau whose division is set to the men's senior sporting category.
                tabId = TestData.NewDivisionOfCategorie(ctx, "Insc7", LicRef.CatSportSeniorM).tours.First().tableaux.First().TAB_ID;
            }

            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                tour tour = divisionService.GettableauById(ctx, tabId).Data.tour;
                List<licencieBean> found = licencieService.Searchlicencie(ctx, new licencieSearchCriterion { Nom = "INSC" }).Data.ToList();

                Assert.Equal(new[] { "Paul", "Zoe" }, found.Select(bean => bean.Prenom));
                Assert.Equal(found[0].ID, licencieService.GetlicencieByID(ctx, found[0].ID).Data.LIC_ID);
                // An empty string means no rule is broken. Zoe's message names the women's
                // category she falls in.
                Assert.Equal("", divisionService.ChecktourRules(found[0], tour));
                Assert.Contains("Seniors dames", divisionService.ChecktourRules(found[1], tour));
            }
        }

        [Fact]
        public void Fiche_creates_a_local_licencie_then_edits_it()
        {
            long id;
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.LicencieReferentiel(ctx);
                TestData.NewLicencieClub(ctx, "0910001", "EVRY");
                licencie lic = TestData.FicheLicencie(ctx, "durand", "aNNE", "F", LicRef.Senior, "0910001", "L910001");
                // The unsaved fiche's own id is passed as the id to leave out of the check.
                Assert.False(licencieService.ExistNumLicencie(ctx, lic.LIC_NB_LICENCE, lic.LIC_ID).Data);
                Assert.False(licencieService.ExistDoublon(ctx, lic).Data);
                id = TestData.SaveFicheLicencie(ctx, lic, EnumTypelicencie.LOCALE);
            }

            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                Assert.Equal(EnumTypelicencie.LOCALE, licencieService.GetTypelicencieFromlicencieId(ctx, id).Data);
                licencie lic = licencieService.GetlicencieByID(ctx, id).Data;
                Assert.Equal("0910001", clubService.GetclubByID(ctx, lic.CLUB_ID.Value).Data.CLUB_NM);
                lic.LIC_NB_POINT = 1250;
                // The classement is recomputed from the new points, as the fiche does.
                lic.TCLST_ID = ReferentielService.GetclassementByPoint(ctx, 1250).Data.TCLST_ID;
                Assert.False(licencieService.ExistNumLicencie(ctx, lic.LIC_NB_LICENCE, lic.LIC_ID).Data);
                Assert.False(licencieService.ExistDoublon(ctx, lic).Data);
                // IsNew false with the licencié's id makes this save an update.
                var saved = licencieService.Savelicencie(ctx, lic, EnumTypelicencie.LOCALE, new BeanKey { IsNew = false, ID = id, BeanType = EnumBeanType.licencie });
                Assert.True(saved.IsOk, saved.ErrorMessage);
            }

            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                licencie lic = licencieService.GetlicencieByID(ctx, id).Data;
                // The surname is stored in capitals and the first name capitalised ("aNNE" →
                // "Anne"), with points 1250.
                Assert.Equal("DURAND Anne L910001 1250", lic.PERS_LB_NOM + " " + lic.PERS_LB_PRENOM + " " + lic.LIC_NB_LICENCE + " " + (int)lic.LIC_NB_POINT);
                // 1250 points gives Classe10, the same class the référentiel test gets from 1000.
                // Both categories follow from the female senior birth date.
                Assert.Equal(new long?[] { LicRef.Classe10, LicRef.CatSportSeniorF, LicRef.CatSenior }, new[] { lic.TCLST_ID, lic.CAT_SPORT_ID, lic.CAT_ID });
                Assert.Equal((short?)1, lic.LIC_BL_LOCAL);
            }
        }

        [Fact]
        public void Unlicensed_and_federal_licencies_get_their_numbers_and_read_back_their_type()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.LicencieReferentiel(ctx);
                TestData.NewLicencieClub(ctx, "0920001", "MASSY");

                // Unlicensed: the number is PREFIX_LICENCE_NA followed by the id without its sign,
                // so id -42 gives the prefix plus "42". The 320 points passed in are stored as
                // 500.
                licencie none = TestData.NewLicencie(ctx, EnumTypelicencie.SANS_LICENCE, "sans", "licence", "M", LicRef.Senior, "0920001", points: 320);
                Assert.Equal(Constant.PREFIX_LICENCE_NA + Math.Abs(none.LIC_ID), none.LIC_NB_LICENCE);
                Assert.Equal(500m, none.LIC_NB_POINT);
                Assert.Equal(EnumTypelicencie.SANS_LICENCE, licencieService.GetTypelicencieFromlicencieId(ctx, none.LIC_ID).Data);

                // An FFTT licencié with 3200 points gets the numbered classement and its échelon
                // flag.
                licencie federal = TestData.NewLicencie(ctx, EnumTypelicencie.FFTT, "federal", "numero", "M", LicRef.Senior, "0920001", "921234", 3200);
                Assert.Equal(EnumTypelicencie.FFTT, licencieService.GetTypelicencieFromlicencieId(ctx, federal.LIC_ID).Data);
                Assert.Equal(LicRef.Numerote, federal.TCLST_ID);
                Assert.Equal(Constant.classement_NUMEROTE_FG_ECHELON, federal.LIC_FG_ECHELON);
            }
        }

        [Fact]
        public void Duplicates_and_taken_numbers_are_found_except_on_the_licencie_itself()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.LicencieReferentiel(ctx);
                TestData.NewLicencieClub(ctx, "0930001", "PALAISEAU");
                licencie stored = TestData.NewLicencie(ctx, EnumTypelicencie.LOCALE, "dupont", "jean", "M", LicRef.Senior, "0930001", "L930001");

                // Same names in a different case and the same birth date count as a duplicate.
                var twin = new licencie { PERS_LB_NOM = "Dupont", PERS_LB_PRENOM = "JEAN", PERS_DT_NAISSANCE = LicRef.Senior };
                Assert.True(licencieService.ExistDoublon(ctx, twin).Data);
                // A stored licencié is not a duplicate of itself.
                Assert.False(licencieService.ExistDoublon(ctx, stored).Data);
                // One day later on the birth date and the duplicate is gone.
                twin.PERS_DT_NAISSANCE = LicRef.Senior.AddDays(1);
                Assert.False(licencieService.ExistDoublon(ctx, twin).Data);

                // Id 0 leaves out no one, so the stored number is taken. Passing the owner's own
                // id makes it free.
                Assert.True(licencieService.ExistNumLicencie(ctx, "L930001", 0).Data);
                Assert.False(licencieService.ExistNumLicencie(ctx, "L930001", stored.LIC_ID).Data);
                Assert.Equal(stored.LIC_ID, licencieService.GetlicencieByNum(ctx, "L930001").Data.LIC_ID);
                Assert.Null(licencieService.GetlicencieByNum(ctx, "L939999").Data);
            }
        }

        [Fact]
        public void Delete_removes_a_local_licencie_but_not_one_who_plays_nor_a_federal_one()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.LicencieReferentiel(ctx);
                TestData.NewLicencieClub(ctx, "0940001", "ORSAY");
                licencie free = TestData.NewLicencie(ctx, EnumTypelicencie.SANS_LICENCE, "libre", "ana", "F", LicRef.Senior, "0940001");
                licencie player = TestData.NewLicencie(ctx, EnumTypelicencie.SANS_LICENCE, "joueur", "eva", "F", LicRef.Senior, "0940001");
                licencie federal = TestData.NewLicencie(ctx, EnumTypelicencie.FFTT, "federal", "ida", "F", LicRef.Senior, "0940001", "941234");
                // Entering her in a division's tableau gives her a joueur row, which blocks the
                // delete.
                TestData.EnterLicencie(ctx, TestData.NewDivision(ctx, "Del7"), player);

                Assert.True(licencieService.Deletelicencie(ctx, free.LIC_ID).IsOk);
                Assert.Null(licencieService.GetlicencieByID(ctx, free.LIC_ID).Data);

                WorkDoneNoData refused = licencieService.Deletelicencie(ctx, player.LIC_ID);
                Assert.Equal(WorkDoneStatus.SERVICE_ERROR, refused.Status);
                Assert.Equal(Resources.Error_licencie_Has_joueur, refused.ErrorMessage);

                // The delete of an FFTT licencié reports success, yet the row is still there.
                Assert.True(licencieService.Deletelicencie(ctx, federal.LIC_ID).IsOk);
                Assert.NotNull(licencieService.GetlicencieByID(ctx, federal.LIC_ID).Data);

                // An id with no licencié gives the not-found message.
                Assert.Equal(Resources.Error_licencie_Not_Found, licencieService.Deletelicencie(ctx, 7654321).ErrorMessage);
            }
        }

        [Fact]
        public void Referentiel_gives_categories_by_date_and_sex_rankings_by_points_and_the_lists()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.LicencieReferentiel(ctx);

                Assert.Equal(LicRef.CatSportSeniorM, ReferentielService.GetCategorieSportiveByDateAndSex(ctx, LicRef.Senior, "M").Data.CAT_SPORT_ID);
                Assert.Equal(LicRef.CatSportSeniorF, ReferentielService.GetCategorieSportiveByDateAndSex(ctx, LicRef.Senior, "F").Data.CAT_SPORT_ID);
                Assert.Equal(LicRef.CatSportMoins11, ReferentielService.GetCategorieSportiveByDateAndSex(ctx, new DateTime(2016, 12, 31), "F").Data.CAT_SPORT_ID);
                Assert.Equal(LicRef.CatSenior, ReferentielService.GetCategorieAdministrativeByDateAndSex(ctx, new DateTime(1985, 1, 1), "M").Data.CAT_ID);

                // The thresholds around 1000 points: 320 → NonClasse, 999 → Classe5, 1000 →
                // Classe10.
                Assert.Equal(LicRef.NonClasse, ReferentielService.GetclassementByPoint(ctx, 320).Data.TCLST_ID);
                Assert.Equal(LicRef.Classe5, ReferentielService.GetclassementByPoint(ctx, 999).Data.TCLST_ID);
                Assert.Equal(LicRef.Classe10, ReferentielService.GetclassementByPoint(ctx, 1000).Data.TCLST_ID);

                List<long> sport = ReferentielService.GetAllCategorieSportives(ctx).Data.Select(c => c.CAT_SPORT_ID).ToList();
                Assert.Contains(LicRef.CatSportSeniorM, sport);
                // The base value row is not offered in the lists.
                Assert.DoesNotContain(Constant.ID_VALEUR_BASE, sport);
                List<long> admin = ReferentielService.GetAllCategorieAdministrative(ctx).Data.Select(c => c.CAT_ID).ToList();
                Assert.Contains(LicRef.CatSenior, admin);
                Assert.DoesNotContain(Constant.ID_VALEUR_BASE, admin);

                // The certificate combo starts with an empty key, followed by the types in this
                // fixed order.
                Assert.Equal(new[] { "", "C", "P", "A", "U", "N" }, ReferentielService.GetAllTypeCertificatForComboBox().Select(pair => pair.Key));
            }
        }

        [Fact]
        public void Club_numbers_are_checked_and_found()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                club one = TestData.NewLicencieClub(ctx, "0950001", "SACLAY");
                club two = TestData.NewLicencieClub(ctx, "0950002", "GIF");

                // Id 0 excludes nothing, and club two's id excludes only club two, so the number
                // is still taken. Excluding club one, its owner, makes it free.
                Assert.True(clubService.IsNumclubExist(ctx, "0950001", 0).Data);
                Assert.True(clubService.IsNumclubExist(ctx, "0950001", two.CLUB_ID).Data);
                Assert.False(clubService.IsNumclubExist(ctx, "0950001", one.CLUB_ID).Data);
                Assert.Equal(two.CLUB_ID, clubService.GetclubByNumclub(ctx, "0950002").Data.CLUB_ID);
                Assert.Null(clubService.GetclubByNumclub(ctx, "0959999").Data);
                Assert.Equal("0950001", clubService.GetNumclubByID(ctx, one.CLUB_ID).Data);
            }
        }

        [Fact]
        public void Search_limit_is_read_saved_and_caps_the_search()
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                TestData.LicencieReferentiel(ctx);
                TestData.NewLicencieClub(ctx, "0960001", "ETAMPES");
                // Made in name order, so the newest ids, which the server reads first, are the last names.
                foreach (string prenom in new[] { "dos", "tres", "una" })
                    TestData.NewLicencie(ctx, EnumTypelicencie.SANS_LICENCE, "capped", prenom, "M", LicRef.Senior, "0960001");
            }

            try
            {
                // SaveLimitSearch returns the value it replaced, "500" at this point.
                Assert.Equal("500", SaveLimitSearch("2"));
                // The cached parameters already show the new limit after the save.
                Assert.Equal("2", ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH]);
                using (miteroEntities ctx = ContextManager.GetDbContext())
                {
                    // The cap keeps the first licenciés by name and first name.
                    Assert.Equal(new[] { "dos", "tres" }, licencieService.Searchlicencie(ctx, new licencieSearchCriterion { Nom = "CAPPED" }).Data.Select(l => l.Prenom.ToLower()));
                }
            }
            finally
            {
                // Restored in finally, so a failure leaves the limit at 500 for the other tests.
                SaveLimitSearch("500");
            }
        }

        /// <summary>Popupparametre: reads the limit, saves the new one; returns the old one.</summary>
        private static string SaveLimitSearch(string limit)
        {
            using (miteroEntities ctx = ContextManager.GetDbContext())
            {
                // Loaded and saved in the same context, so Save writes the changed PARM_LB.
                parametre param = ParameterService.GetParameterByCode(ctx, Constant.parametre_LIMIT_SEARCH).Data;
                string old = param.PARM_LB;
                param.PARM_LB = limit;
                WorkDoneNoData saved = ParameterService.Save(ctx);
                Assert.True(saved.IsOk, saved.ErrorMessage);
                return old;
            }
        }
    }
}
