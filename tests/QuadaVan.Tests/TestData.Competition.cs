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
    /// A competition ready for results, made through the services in the screens' order.
    /// <para><c>NewCompetition(ctx, label, players, poules)</c>: an épreuve and division
    /// (<see cref="NewDivision"/>) and its first tableau; <c>players</c> licenciés (<see cref="NewPlayer"/>,
    /// licence numbers label + "01", "02"…, sex M, points 2000, 1990… alternately in the clubs label + "A"
    /// and label + "B") entered in that tableau in that order with dossards 1..N (inscriptionForm:
    /// SaveListinscription); a federation match grid for ceil(players / poules) players
    /// (<see cref="NewGrille"/>); <c>poules</c> poules "1".."P" on that grid (PopupParampoule +
    /// SaveAllpoule, which makes each grid match: tableau_partie + partie + 7 manches), filled in snake
    /// order of the entrants (1, 2… P, P… 1, …) and saved as pouleForm.Savepoule does (Saveinscriptionpoule,
    /// ReplaceinscriptionInpartieOfpoule, GenerateclassementOfpoule, FillclassementOfpoule), so every
    /// entrant has his poule rank, his matches and an empty classement row of his poule. <c>label</c>
    /// must be new for each call (it names the épreuve, clubs and licences) and not start with "D"
    /// (the prefix of doubles pairs' licences).</para>
    /// <para>The result holds entities of <c>ctx</c>: Division, Tableau, Licencies (entrant order),
    /// Grille, Poules (by POUL_CD). <c>NewPlayer</c>, <c>NewGrille</c>, <c>NewCategorie</c>,
    /// <c>NewDivision(ctx, epreuveId, label, isDouble)</c> (one more division of an épreuve) and
    /// <c>SavePoule</c> (pouleForm.Savepoule for one poule) can be used alone.</para>
    /// </summary>
    public static partial class TestData
    {
        public class Competition
        {
            public division Division;
            public tableau Tableau;
            public List<licencie> Licencies = new List<licencie>();
            public grille_rencontre Grille;
            public List<poule> Poules;
        }

        public static Competition NewCompetition(miteroEntities ctx, string label, int players, int poules)
        {
            var comp = new Competition { Division = NewDivision(ctx, label) };
            comp.Tableau = comp.Division.tours.First().tableaux.First();
            var beans = new List<inscriptionBean>();
            for (int i = 0; i < players; i++)
            {
                licencie lic = NewPlayer(ctx, label + (i + 1).ToString("00"), "M", 2000 - 10 * i, label + (i % 2 == 0 ? "A" : "B"));
                comp.Licencies.Add(lic);
                inscriptionBean bean = divisionService.GetinscriptionBeanFrominscription(lic, i + 1);
                bean.Positiontour = i + 1;
                beans.Add(bean);
            }
            var saved = divisionService.SaveListinscription(ctx, comp.Tableau, beans, new List<inscriptionBean>(), false);
            Assert.True(saved.IsOk, saved.ErrorMessage);

            int size = (players + poules - 1) / poules;
            comp.Grille = NewGrille(ctx, size);
            var list = new List<poule>();
            for (int p = 1; p <= poules; p++)
                list.Add(new poule { POUL_BL_MANUAL = 0, GRIL_ID_RENC = comp.Grille.GRIL_ID_RENC, DIV_ID = comp.Division.DIV_ID, TAB_ID = comp.Tableau.TAB_ID,
                    POUL_CD = p.ToString(), POUL_LB = "Poule " + p, POUL_NM_GROUPE = (short)p });
            var made = divisionService.SaveAllpoule(ctx, list, comp.Tableau);
            Assert.True(made.IsOk, made.ErrorMessage);
            comp.Tableau.tour.TOUR_NB_POULE = poules;
            comp.Tableau.tour.GRIL_ID_RENC = comp.Grille.GRIL_ID_RENC;
            Assert.True(divisionService.Savetour(ctx, comp.Tableau.tour, true).IsOk);
            comp.Poules = list;

            // Snake order over the entrants that the poules take (unplaced, not seeded, by rank).
            var placed = list.ToDictionary(p => p, p => new List<inscriptionBean>());
            List<inscriptionBean> candidates = divisionService.SearchDispopouleinscriptionBean(ctx, comp.Tableau).Data.ToList();
            for (int k = 0; k < candidates.Count; k++)
            {
                int pos = k % poules;
                poule target = list[(k / poules) % 2 == 0 ? pos : poules - 1 - pos];
                candidates[k].Positionpoule = placed[target].Count + 1;
                placed[target].Add(candidates[k]);
            }
            foreach (poule p in list)
                SavePoule(ctx, p, placed[p]);
            foreach (poule p in list)
                Assert.True(divisionService.CleanclassementOfpoule(ctx, p).IsOk);
            return comp;
        }

        /// <summary>Another division of an épreuve (division fiche), singles or doubles, open to all.</summary>
        public static division NewDivision(miteroEntities ctx, long epreuveId, string label, bool isDouble = false)
        {
            var div = new division
            {
                EPRV_ID = epreuveId, DIV_LB = label, DIV_NB_TOUR = 1, DIV_DT_TOUR = new DateTime(2026, 12, 1), DIV_FG_SEXE = Constant.FG_SEXE_LES_DEUX,
                DIV_FG_TYPE_LICENCE = Constant.TYPE_LICENCE_FG_TOUT, DIV_CD_LETTRE = "A", DIV_NB_POINT_MANCHE = 11, DIV_NB_MANCHE_POULE = 5,
                DIV_NB_MANCHE_TAB = 5, DIV_NB_POINT_MAX = 4000, DIV_BL_DOUBLE = (short)(isDouble ? 1 : 0)
            };
            var result = divisionService.Savedivision(ctx, div, Enumerable.Empty<CategorieBean>());
            Assert.True(result.IsOk, result.ErrorMessage);
            return div;
        }

        /// <summary>pouleForm.Savepoule: places the beans (their Positionpoule) in the poule, then its matches and classements.</summary>
        public static void SavePoule(miteroEntities ctx, poule poule, List<inscriptionBean> beans)
        {
            foreach (inscriptionBean bean in beans)
            {
                inscription insc = divisionService.GetinscriptionById(ctx, bean.ID).Data;
                insc.poule = poule;
                insc.INSC_NB_RANG_POULE = bean.Positionpoule ?? 0;
                Assert.True(divisionService.Saveinscriptionpoule(ctx, insc).IsOk);
            }
            var replaced = divisionService.ReplaceinscriptionInpartieOfpoule(ctx, poule, beans);
            Assert.True(replaced.IsOk, replaced.ErrorMessage);
            var generated = divisionService.GenerateclassementOfpoule(ctx, poule);
            Assert.True(generated.IsOk, generated.ErrorMessage);
            var filled = divisionService.FillclassementOfpoule(ctx, poule, beans);
            Assert.True(filled.IsOk, filled.ErrorMessage);
        }

        /// <summary>A licencié with a FFTT licence number (licencié fiche), in a club made on first use.</summary>
        public static licencie NewPlayer(miteroEntities ctx, string licence, string sexe, decimal points, string clubNumber)
        {
            club clu = ctx.clubs.FirstOrDefault(c => c.CLUB_NM == clubNumber);
            if (clu == null)
            {
                clu = new club { CLUB_NM = clubNumber, CLUB_LB_COURT = "CLUB " + clubNumber, CLUB_LB_LONG = "Club " + clubNumber, CLUB_FG = Constant.FG_club_MIXTE };
                Assert.True(clubService.Saveclub(ctx, clu).IsOk);
            }
            var lic = new licencie
            {
                LIC_NB_LICENCE = licence, PERS_LB_NOM = "nom" + licence, PERS_LB_PRENOM = "prenom", PERS_FG_SEXE = sexe,
                LIC_FG = Constant.TYPE_LICENCE_FG_TRADITIONNEL, LIC_NB_POINT = points, CLUB_ID = clu.CLUB_ID, TCLST_ID = Constant.ID_VALEUR_BASE
            };
            var saved = licencieService.Savelicencie(ctx, lic, EnumTypelicencie.FFTT, new BeanKey { IsNew = true });
            Assert.True(saved.IsOk, saved.ErrorMessage);
            return lic;
        }

        /// <summary>A cat_sport row (référentiel data; codes with '-' or '+' are sport categories, others administrative).</summary>
        public static cat_sport NewCategorie(miteroEntities ctx, string code)
        {
            long id = ctx.cat_sport.Select(c => c.CAT_SPORT_ID).DefaultIfEmpty(0).Max() + 1;
            var cat = new cat_sport { CAT_SPORT_ID = id, CAT_CD = code, CAT_LB = "Cat " + code, CAT_FG = Constant.FG_SEXE_ALL, CAT_DT_DEB = new DateTime(2025, 7, 1), CAT_DT_FIN = new DateTime(2026, 6, 30) };
            ctx.cat_sport.AddObject(cat);
            ctx.SaveChanges();
            return cat;
        }

        /// <summary>
        /// A round-robin match grid for <paramref name="teams"/> players of a federation organisme (as the
        /// référentiel import brings them; no service makes grids). An odd count gets bye rows (-1).
        /// </summary>
        public static grille_rencontre NewGrille(miteroEntities ctx, int teams)
        {
            organisme federation = ctx.organismes.FirstOrDefault(o => o.ORGA_FG == "F");
            if (federation == null)
            {
                federation = new organisme { ORGA_ID = 9001, ORGA_CD = "FFTT", ORGA_LB = "FFTT", ORGA_FG = "F", ORGA_BL_MODULE = 0 };
                ctx.organismes.AddObject(federation);
            }
            long id = ctx.grille_rencontre.Select(g => g.GRIL_ID_RENC).DefaultIfEmpty(0).Max() + 1;
            long detailId = ctx.grille_detail.Select(d => d.DGRIL_ID_DETAIL).DefaultIfEmpty(0).Max();
            var grille = new grille_rencontre { GRIL_ID_RENC = id, organisme = federation, GRIL_CD_RENC = "P" + teams + "-" + id, GRIL_LB_RENC = "Poule de " + teams, GRIL_NB_EQUIPE = teams, GRIL_FG = "P" };
            // Circle method: seat n stays, the others turn one place each round.
            int n = teams % 2 == 0 ? teams : teams + 1;
            for (int round = 0; round < n - 1; round++)
                for (int i = 0; i < n / 2; i++)
                {
                    int a = i == 0 ? n : (round + i) % (n - 1) + 1;
                    int b = (round + n - 1 - i) % (n - 1) + 1;
                    grille.grille_details.Add(new grille_detail { DGRIL_ID_DETAIL = ++detailId, DGRIL_NB_JOURNEE = round + 1,
                        DGRIL_NB_EQUIPE1 = a > teams ? -1 : Math.Min(a, b), DGRIL_NB_EQUIPE2 = a > teams ? b : Math.Max(a, b) });
                }
            ctx.grille_rencontre.AddObject(grille);
            ctx.SaveChanges();
            return grille;
        }
    }
}
