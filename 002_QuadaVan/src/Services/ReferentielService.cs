/*
 * Static lookups over reference tables, run through a miteroEntities context that the caller
 * passes in and that is neither created nor disposed here. Each database method wraps its result
 * in WorkDone: BuildOk on success, even when the result is null, or BuildError with DAO_ERROR and
 * the innermost exception message when the code inside the try throws. The list methods hand back
 * deferred queries, while the single-row lookups run at once through FirstOrDefault. The
 * certificate-type list comes from the enum and resources, not from the database.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadaVan.Services
{
    public static class ReferentielService
    {
        public static WorkDone<IEnumerable<cat_sport>> GetAllCategorieSportives(miteroEntities bdd)
        {
            WorkDone<IEnumerable<cat_sport>> retour = null;

            try
            {
                // This returns the unexecuted query, so it runs only when the caller
                // enumerates it. bdd must still be open then, and errors raised at that point are
                // not turned into DAO_ERROR here. The base-value row is left out, as in the other
                // lists.
                var lstCategorieSportives = bdd.cat_sport.Where(cat => cat.CAT_SPORT_ID != Constant.ID_VALEUR_BASE);
                return WorkDone<IEnumerable<cat_sport>>.BuildOk(lstCategorieSportives);
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<cat_sport>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        public static WorkDone<cat_sport> GetCategorieSportiveByDateAndSex(miteroEntities bdd, System.DateTime date, string sexe)
        {
           WorkDone<cat_sport> retour = null;

            try
            {
                // FirstOrDefault runs the query here, so database errors are caught and become
                // DAO_ERROR. A row matches when date falls in its range, both ends inclusive, and
                // its flag equals sexe or FG_SEXE_ALL. There is no ordering, so when several rows
                // match, the database decides which one is returned. When nothing matches, null is
                // still wrapped with BuildOk.
                var lstCategorieSportives = bdd.cat_sport.Where(cat => date >= cat.CAT_DT_DEB && date <= cat.CAT_DT_FIN && (cat.CAT_FG.Equals(sexe) || cat.CAT_FG.Equals(Constant.FG_SEXE_ALL))).FirstOrDefault();
                return WorkDone<cat_sport>.BuildOk(lstCategorieSportives);
            }
            catch (Exception e)
            {
                return WorkDone<cat_sport>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        public static WorkDone<IEnumerable<cat>> GetAllCategorieAdministrative(miteroEntities bdd)
        {
            WorkDone<IEnumerable<cat>> retour = null;

            try
            {
                // As with the sport list, only errors raised while building the query are caught
                // here, not errors raised during enumeration.
                var lstCategorieAdministrative = bdd.cats.Where(cat => cat.CAT_ID != Constant.ID_VALEUR_BASE);
                return WorkDone<IEnumerable<cat>>.BuildOk(lstCategorieAdministrative);
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<cat>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        public static WorkDone<cat> GetCategorieAdministrativeByDateAndSex(miteroEntities bdd, System.DateTime date, string sexe)
        {
            WorkDone<cat> retour = null;

            try
            {
                // Uses the same inclusive date and sex-flag match as the sport lookup, with the
                // same unordered pick and the same Ok-with-null result when nothing matches.
                var lstCategorieSportives = bdd.cats.Where(cat => date >= cat.CAT_DT_DEB && date <= cat.CAT_DT_FIN && (cat.CAT_FG.Equals(sexe) || cat.CAT_FG.Equals(Constant.FG_SEXE_ALL))).FirstOrDefault();
                return WorkDone<cat>.BuildOk(lstCategorieSportives);
            }
            catch (Exception e)
            {
                return WorkDone<cat>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        public static IEnumerable<KeyValuePair<string, string>> GetAllTypeCertificatForComboBox() 
        {
            List<KeyValuePair<string, string>> retour = new List<KeyValuePair<string, string>>();
            // The first entry has empty strings for key and text, so the combo box shows a blank
            // choice first.
            retour.Add(new KeyValuePair<string, string>("", ""));
            // The key is the enum name and the text is the name, " - ", then the resource label;
            // for example, the key "C" is shown as "C - " followed by TypeCertificat_C.
            retour.Add(new KeyValuePair<string, string>(EnumTypeCertificat.C.ToString(), EnumTypeCertificat.C.ToString() + " - " + Properties.Resources.TypeCertificat_C));
            retour.Add(new KeyValuePair<string, string>(EnumTypeCertificat.P.ToString(), EnumTypeCertificat.P.ToString() + " - " + Properties.Resources.TypeCertificat_P));
            retour.Add(new KeyValuePair<string, string>(EnumTypeCertificat.A.ToString(), EnumTypeCertificat.A.ToString() + " - " + Properties.Resources.TypeCertificat_A));
            retour.Add(new KeyValuePair<string, string>(EnumTypeCertificat.U.ToString(), EnumTypeCertificat.U.ToString() + " - " + Properties.Resources.TypeCertificat_U));
            retour.Add(new KeyValuePair<string, string>(EnumTypeCertificat.N.ToString(), EnumTypeCertificat.N.ToString() + " - " + Properties.Resources.TypeCertificat_N));
            return retour.AsEnumerable();
        }

        public static WorkDone<type_classement> GetclassementByPoint(miteroEntities bdd, decimal point)
        {
            WorkDone<type_classement> retour = null;

            try
            {
                // Keeps rows with a code whose minimum is at most point, then takes the highest
                // TCLST_ID. This relies on ids rising with the thresholds. Example: ids 1, 2 and 3
                // with minimums 0, 50 and 100, and point 75, leave ids 1 and 2, so id 2 is
                // returned. If point is below every minimum, the result is null, still wrapped
                // with BuildOk.
                var classement = bdd.type_classement.Where(tyc => tyc.TCLST_NB_POINT_MIN <= point && tyc.TCLST_CD != null).OrderByDescending(tyc => tyc.TCLST_ID).FirstOrDefault();
                return WorkDone<type_classement>.BuildOk(classement);
            }
            catch (Exception e)
            {
                return WorkDone<type_classement>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }
    }
}
