using System;
using System.Linq;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Data that the tests make through the services, as the fiches do.
    /// </summary>
    public static partial class TestData
    {
        public static epreuve NewEpreuve(miteroEntities ctx, string label)
        {
            var ep = new epreuve { EPRV_CD = label, EPRV_LB = label, EPRV_LB_COURT = label };
            Assert.True(divisionService.Saveepreuve(ctx, ep).IsOk);
            return ep;
        }

        /// <summary>A division of a new épreuve, with the first tour and tableau that Savedivision makes.</summary>
        public static division NewDivision(miteroEntities ctx, string label)
        {
            epreuve ep = NewEpreuve(ctx, label);
            var div = new division
            {
                EPRV_ID = ep.EPRV_ID, DIV_LB = label, DIV_NB_TOUR = 1, DIV_DT_TOUR = new DateTime(2026, 12, 1),
                DIV_FG_SEXE = QuadaVan.Commons.Constant.FG_SEXE_LES_DEUX,
                DIV_FG_TYPE_LICENCE = QuadaVan.Commons.Constant.TYPE_LICENCE_FG_TOUT,
                DIV_CD_LETTRE = "A", DIV_NB_POINT_MANCHE = 11, DIV_NB_MANCHE_POULE = 5, DIV_NB_MANCHE_TAB = 5,
                DIV_NB_POINT_MIN = 0, DIV_NB_POINT_MAX = 4000
            };
            var result = divisionService.Savedivision(ctx, div, Enumerable.Empty<CategorieBean>());
            Assert.True(result.IsOk, result.ErrorMessage);
            return div;
        }
    }
}
