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
    /// Results as the result screens make them, on a <see cref="Competition"/>.
    /// <para><c>Match(beans, a, b)</c>: the poule match of the players at poule positions a and b.
    /// <c>Score(bean, sets…)</c>: set scores typed as ResultatForm takes them (a positive number is a set
    /// won by player 1 and gives player 2's points, a negative one a set won by player 2, "-0" 0-11), then
    /// CheckWinner as the score boxes do on leaving. <c>SavePoule</c>: ResultatForm.Save (matches and
    /// classements marked Modified, then the poule). <c>PlayPoule</c>: every match of a poule won 3-0 by
    /// the lower poule position, ranked by CalculClassement and saved, so the ranks follow the positions.</para>
    /// <para><c>NewTableauRef</c>: a 4-player template (no service makes templates; the référentiel
    /// brings them): niveau "DEM" with the semi-finals 1/4 and 2/3, niveau "FIN" with the final (winners,
    /// places 1 and 2) and the 3rd-place match (losers, places 3 and 4). <c>NewBareme</c>: a barème of
    /// the division, place i giving points[i - 1]. <c>Organise</c>: OrgatableauForm with that template
    /// (PopupParamtableau.Save, GenerateList, the first four candidates moved in, Generatetableau, Save).</para>
    /// </summary>
    public static partial class TestData
    {
        public static tableaupartieBean Match(IEnumerable<tableaupartieBean> beans, int a, int b)
        {
            return beans.Single(m => m.Lbpartie == a + "/" + b || m.Lbpartie == b + "/" + a);
        }

        public static void Score(tableaupartieBean bean, params string[] sets)
        {
            bean.Strmanche1 = sets.ElementAtOrDefault(0);
            bean.Strmanche2 = sets.ElementAtOrDefault(1);
            bean.Strmanche3 = sets.ElementAtOrDefault(2);
            bean.Strmanche4 = sets.ElementAtOrDefault(3);
            bean.Strmanche5 = sets.ElementAtOrDefault(4);
            bean.CheckWinner();
        }

        public static void SavePoule(miteroEntities ctx, tableau tableau, poule poule, IEnumerable<tableaupartieBean> beans, IEnumerable<classementBean> classements, bool manuel)
        {
            foreach (tableaupartieBean tab in beans.Where(t => t.BeanState == BeanState.Modified))
            {
                var saved = divisionService.SavetableaupartieFromBean(ctx, tab, true);
                Assert.True(saved.IsOk, saved.ErrorMessage);
            }
            foreach (classementBean clsmt in classements.Where(c => c.BeanState == BeanState.Modified))
            {
                clsmt.classementManuel = manuel;
                var saved = divisionService.SaveclassementFromBean(ctx, clsmt);
                Assert.True(saved.IsOk, saved.ErrorMessage);
            }
            poule.POUL_BL_MANUAL = (short)(manuel ? 1 : 0);
            Assert.True(divisionService.SaveAllpoule(ctx, new List<poule> { poule }, tableau).IsOk);
            ctx.SaveChanges();
        }

        public static void PlayPoule(miteroEntities ctx, Competition comp, poule poule)
        {
            List<tableaupartieBean> beans = divisionService.GettableaupartieBeanOfpoule(ctx, poule).Data.ToList();
            List<classementBean> classements = divisionService.GetclassementBeanOfpoule(poule).Data.ToList();
            foreach (tableaupartieBean m in beans.Where(m => m.HasNotAbsent))
                Score(m, m.inscription1.Positionpoule < m.inscription2.Positionpoule ? new[] { "5", "5", "5" } : new[] { "-5", "-5", "-5" });
            divisionService.CalculClassement(beans, classements, false);
            SavePoule(ctx, comp.Tableau, poule, beans, classements, false);
        }

        public static tableau_ref NewTableauRef(miteroEntities ctx, string label)
        {
            long id = ctx.tableau_ref.Select(t => t.TABREF_ID).DefaultIfEmpty(0).Max() + 1;
            long nivId = ctx.niveau_ref.Select(n => n.NIVREF_ID).DefaultIfEmpty(0).Max();
            long partId = ctx.partie_ref.Select(p => p.RPARTI_ID_PARTIE_REF).DefaultIfEmpty(0).Max();
            var tref = new tableau_ref { TABREF_ID = id, TABREF_CD = label, TABREF_LB = label + "_4", TABREF_FG = "S", TABREF_NB_JOUEURS_REF = 4,
                TABREF_LB_USER_MODIF = Constant.LB_USER, TABREF_DT_CREATION = DateTime.Now };
            var demi = new niveau_ref { NIVREF_ID = ++nivId, NIVREF_CD = "DEM", NIVREF_LB = "1/2 finales", NIVREF_NB = 2, NIVREF_BL_DEPART = 1 };
            var fin = new niveau_ref { NIVREF_ID = ++nivId, NIVREF_CD = "FIN", NIVREF_LB = "Finales", NIVREF_NB = 2, NIVREF_BL_DEPART = 0 };
            var demi1 = new partie_ref { RPARTI_ID_PARTIE_REF = ++partId, RPARTI_NM_POSITION1 = 1, RPARTI_NM_POSITION2 = 4, RPARTI_NM_PARTIE_REF = 1, RPARTI_NM_ORDRE_REF = 1 };
            var demi2 = new partie_ref { RPARTI_ID_PARTIE_REF = ++partId, RPARTI_NM_POSITION1 = 2, RPARTI_NM_POSITION2 = 3, RPARTI_NM_PARTIE_REF = 2, RPARTI_NM_ORDRE_REF = 2 };
            demi.partie_refs.Add(demi1);
            demi.partie_refs.Add(demi2);
            fin.partie_refs.Add(new partie_ref { RPARTI_ID_PARTIE_REF = ++partId, PAR_RPARTI_ID_PARTIE_REF = demi1.RPARTI_ID_PARTIE_REF, PAR2_RPARTI_ID_PARTIE_REF = demi2.RPARTI_ID_PARTIE_REF,
                RPARTI_FG_PARTIE_1 = Constant.FG_GAGNANT, RPARTI_FG_PARTIE_2 = Constant.FG_GAGNANT, RPARTI_NM_CLST_VAINQUEUR = 1, RPARTI_NM_CLST_PERDANT = 2, RPARTI_NM_PARTIE_REF = 3, RPARTI_NM_ORDRE_REF = 1 });
            fin.partie_refs.Add(new partie_ref { RPARTI_ID_PARTIE_REF = ++partId, PAR_RPARTI_ID_PARTIE_REF = demi1.RPARTI_ID_PARTIE_REF, PAR2_RPARTI_ID_PARTIE_REF = demi2.RPARTI_ID_PARTIE_REF,
                RPARTI_FG_PARTIE_1 = Constant.FG_PERDANT, RPARTI_FG_PARTIE_2 = Constant.FG_PERDANT, RPARTI_NM_CLST_VAINQUEUR = 3, RPARTI_NM_CLST_PERDANT = 4, RPARTI_NM_PARTIE_REF = 4, RPARTI_NM_ORDRE_REF = 2 });
            tref.niveau_refs.Add(demi);
            tref.niveau_refs.Add(fin);
            ctx.tableau_ref.AddObject(tref);
            ctx.SaveChanges();
            return tref;
        }

        public static bareme NewBareme(miteroEntities ctx, division div, params int[] points)
        {
            long detailId = ctx.bareme_detail.Select(d => d.DBAR_ID).DefaultIfEmpty(0).Max();
            var bar = new bareme { BAR_ID = ctx.baremes.Max(b => b.BAR_ID) + 1, ORGA_ID = Constant.ID_VALEUR_BASE, BAR_LB = "Barème " + div.DIV_LB };
            for (int place = 1; place <= points.Length; place++)
                bar.bareme_details.Add(new bareme_detail { DBAR_ID = ++detailId, DBAR_NM_CLASSEMENT = place, DBAR_NB_PLACE = place, DBAR_NB_POINT = points[place - 1] });
            ctx.baremes.AddObject(bar);
            ctx.SaveChanges();
            div.BAR_ID = bar.BAR_ID;
            Assert.True(divisionService.Savedivision(ctx, div, Enumerable.Empty<CategorieBean>()).IsOk);
            return bar;
        }

        /// <summary>OrgatableauForm: template chosen, candidates listed, the first four moved in, generated and saved; returns the tableau list.</summary>
        public static List<inscriptionBean> Organise(miteroEntities ctx, Competition comp, tableau_ref tref)
        {
            tableau tab = comp.Tableau;
            Assert.True(divisionService.Inittableau(ctx, tab).IsOk);
            tab.TABREF_ID = tref.TABREF_ID;
            Assert.True(divisionService.Savetableau(ctx, tab).IsOk);

            List<inscriptionBean> dispo = divisionService.SearchinscriptionBeanOftirageAuSort(ctx, tab).Data.ToList();
            List<inscriptionBean> inTableau = dispo.Take(tab.tableau_ref.TABREF_NB_JOUEURS_REF).OrderBy(b => b.Positiontableau).ToList();
            dispo = dispo.Skip(inTableau.Count).ToList();
            divisionService.GeneratetableauFromListinscriptionBean(ctx, tab, inTableau);
            var saved = divisionService.SaveGentableau(ctx, tab, true, new List<niveau>(), inTableau, dispo);
            Assert.True(saved.IsOk, saved.ErrorMessage);
            return inTableau;
        }
    }
}
