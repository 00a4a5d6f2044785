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
    /// Référentiel rows, clubs and licenciés for the licencié jobs, made as the fiches make them.
    /// </summary>
    public static partial class TestData
    {
        /// <summary>
        /// Ids of the référentiel rows below. These tables are filled by the federal référentiel
        /// import with the file's own (positive) ids; no service saves them.
        /// </summary>
        public static class LicRef
        {
            public const long CatSportMoins11 = 7001, CatSportSeniorM = 7002, CatSportSeniorF = 7003;
            public const long CatBenjamin = 7101, CatSenior = 7102;
            public const long NonClasse = 7200, Classe5 = 7201, Classe10 = 7202, Numerote = 7203;
            public static readonly DateTime Senior = new DateTime(1985, 3, 1), Jeune = new DateTime(2015, 6, 1);
        }

        /// <summary>The categories and rankings the fiches look up, stored once.</summary>
        public static void LicencieReferentiel(miteroEntities ctx)
        {
            if (ctx.cat_sport.Where(c => c.CAT_SPORT_ID == LicRef.CatSportMoins11).FirstOrDefault() != null)
                return;
            DateTime seniorStart = new DateTime(1985, 1, 1), seniorEnd = new DateTime(1986, 12, 31);
            DateTime jeuneStart = new DateTime(2015, 1, 1), jeuneEnd = new DateTime(2016, 12, 31);
            ctx.cat_sport.AddObject(new cat_sport { CAT_SPORT_ID = LicRef.CatSportMoins11, CAT_CD = "-11", CAT_LB = "Moins de 11 ans", CAT_FG = Constant.FG_SEXE_ALL, CAT_DT_DEB = jeuneStart, CAT_DT_FIN = jeuneEnd });
            ctx.cat_sport.AddObject(new cat_sport { CAT_SPORT_ID = LicRef.CatSportSeniorM, CAT_CD = "+18M", CAT_LB = "Seniors messieurs", CAT_FG = "M", CAT_DT_DEB = seniorStart, CAT_DT_FIN = seniorEnd });
            ctx.cat_sport.AddObject(new cat_sport { CAT_SPORT_ID = LicRef.CatSportSeniorF, CAT_CD = "+18F", CAT_LB = "Seniors dames", CAT_FG = "F", CAT_DT_DEB = seniorStart, CAT_DT_FIN = seniorEnd });
            ctx.cats.AddObject(new cat { CAT_ID = LicRef.CatBenjamin, CAT_CD = "B2", CAT_LB = "Benjamin 2", CAT_FG = Constant.FG_SEXE_ALL, CAT_DT_DEB = jeuneStart, CAT_DT_FIN = jeuneEnd });
            ctx.cats.AddObject(new cat { CAT_ID = LicRef.CatSenior, CAT_CD = "SE", CAT_LB = "Senior", CAT_FG = Constant.FG_SEXE_ALL, CAT_DT_DEB = seniorStart, CAT_DT_FIN = seniorEnd });
            ctx.type_classement.AddObject(new type_classement { TCLST_ID = LicRef.NonClasse, TCLST_CD = "NC", TCLST_LB = "Non classé", TCLST_NB_POINT_MIN = 0 });
            ctx.type_classement.AddObject(new type_classement { TCLST_ID = LicRef.Classe5, TCLST_CD = "5", TCLST_LB = "Classé 5", TCLST_NB_POINT_MIN = 500 });
            ctx.type_classement.AddObject(new type_classement { TCLST_ID = LicRef.Classe10, TCLST_CD = "10", TCLST_LB = "Classé 10", TCLST_NB_POINT_MIN = 1000 });
            ctx.type_classement.AddObject(new type_classement { TCLST_ID = LicRef.Numerote, TCLST_CD = Constant.classement_NUMEROTE_CODE, TCLST_LB = "Numéroté", TCLST_NB_POINT_MIN = 3000 });
            ctx.SaveChanges();
        }

        public static club NewLicencieClub(miteroEntities ctx, string number, string label)
        {
            var clu = new club { CLUB_NM = number, CLUB_LB_COURT = label, CLUB_LB_LONG = label, CLUB_FG = "C" };
            Assert.True(clubService.Saveclub(ctx, clu).IsOk);
            return clu;
        }

        /// <summary>
        /// An unsaved licencié filled as the fiche fills it: ranking from the points, club from its
        /// number, categories from the birth date and sex.
        /// </summary>
        public static licencie FicheLicencie(miteroEntities ctx, string nom, string prenom, string sexe, DateTime naissance,
            string clubNumber, string number, decimal points = 500, string certificat = null)
        {
            var lic = new licencie { LIC_NB_POINT = points };
            lic.TCLST_ID = ReferentielService.GetclassementByPoint(ctx, points).Data.TCLST_ID;
            lic.LIC_NB_LICENCE = number;
            lic.PERS_LB_NOM = nom;
            lic.PERS_LB_PRENOM = prenom;
            lic.PERS_FG_SEXE = sexe;
            lic.PERS_DT_NAISSANCE = naissance;
            lic.LIC_FG_CERTIFICAT = certificat;
            lic.CLUB_ID = clubService.GetclubByNumclub(ctx, clubNumber).Data.CLUB_ID;
            lic.CAT_SPORT_ID = ReferentielService.GetCategorieSportiveByDateAndSex(ctx, naissance, sexe).Data.CAT_SPORT_ID;
            lic.CAT_ID = ReferentielService.GetCategorieAdministrativeByDateAndSex(ctx, naissance, sexe).Data.CAT_ID;
            return lic;
        }

        /// <summary>The fiche's save of a new licencié.</summary>
        public static long SaveFicheLicencie(miteroEntities ctx, licencie lic, EnumTypelicencie type)
        {
            WorkDone<BeanKey> key = licencieService.Savelicencie(ctx, lic, type, new BeanKey { IsNew = true, BeanType = EnumBeanType.licencie });
            Assert.True(key.IsOk, key.ErrorMessage);
            return key.Data.ID;
        }

        /// <summary>
        /// A saved licencié. A federal one is flagged LIC_BL_LOCAL 0, as the federal import stores
        /// it (the fiche itself creates only local and unlicensed ones).
        /// </summary>
        public static licencie NewLicencie(miteroEntities ctx, EnumTypelicencie type, string nom, string prenom, string sexe,
            DateTime naissance, string clubNumber, string number = null, decimal points = 500, string certificat = null)
        {
            licencie lic = FicheLicencie(ctx, nom, prenom, sexe, naissance, clubNumber, number, points, certificat);
            if (type == EnumTypelicencie.FFTT)
                lic.LIC_BL_LOCAL = 0;
            SaveFicheLicencie(ctx, lic, type);
            return lic;
        }

        /// <summary>A new division whose entry is limited to one sport category.</summary>
        public static division NewDivisionOfCategorie(miteroEntities ctx, string label, long catSportId)
        {
            division div = NewDivision(ctx, label);
            var saved = divisionService.Savedivision(ctx, div, new[] { new CategorieBean { ID = catSportId } });
            Assert.True(saved.IsOk, saved.ErrorMessage);
            return div;
        }

        /// <summary>Enters the licencié in the first tableau of the division, as the inscription form saves it.</summary>
        public static void EnterLicencie(miteroEntities ctx, division div, licencie lic)
        {
            tableau tab = div.tours.First().tableaux.First();
            var list = new List<inscriptionBean> { divisionService.GetinscriptionBeanFrominscription(lic, 1) };
            var saved = divisionService.SaveListinscription(ctx, tab, list, new List<inscriptionBean>(), false);
            Assert.True(saved.IsOk, saved.ErrorMessage);
        }
    }
}
