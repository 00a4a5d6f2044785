/*
 * Builds tableaupartieBean display objects from the tableau_parties rows of one or more levels.
 * GettableaupartieBeanOfniveauBean reloads a single level through GetniveauById, walks its parts
 * in ID order and, for each part with both inscriptions set, copies division data, both players'
 * licence and club data, result flags and seven per-set scores into a bean.
 * GetAlltableaupartieBeanOfAllniveauBean runs that method for each given level, merges the
 * successful results and sorts them by Numpartie. Both methods report through WorkDone: exceptions
 * are caught and returned as DAO_ERROR results instead of being thrown, and a level that fails is
 * left out of the merged list without stopping the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Commons;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using QuadaVan.Properties;

/// <summary>
/// Description résumée de divisionService
/// </summary>
namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        /*
         * Obtention de la partie d'un tableau à partir d'un niveau de tableau
         */
        public static WorkDone<IEnumerable<tableaupartieBean>> GettableaupartieBeanOfniveauBean(miteroEntities bdd, niveauBean niveauBean)
        {
            WorkDone<IEnumerable<tableaupartieBean>> result = null;
            try
            {
                niveau niveau = null;
                // Reloads the level from bdd by the bean's ID; a null niveauBean throws here and
                // ends in the catch below as a DAO_ERROR result.
                var workin = GetniveauById(bdd, niveauBean.ID);

                // A failed lookup leaves niveau null, so the caller receives the not-found
                // resource message instead of the lookup's own error text.
                if (workin.IsOk)
                {
                    niveau = workin.Data;
                }

                if (niveau != null)
                {
                    List<tableaupartieBean> xListTableaupartieBean = new List<tableaupartieBean>();

                    division division = niveau.tableau.tour.division;
                    // is5Manche is true only when DIV_NB_MANCHE_TAB equals 5; it and the raw count
                    // are copied onto every bean, while all seven set slots below are read
                    // whatever the count is.
                    bool is5Manche= division.DIV_NB_MANCHE_TAB == 5;

                    // Parts are handled in ascending TABPART_ID_TABLEAU order, which is also their
                    // order in the returned list.
                    var listTablePar = niveau.tableau_parties.OrderBy(tabPart => tabPart.TABPART_ID_TABLEAU);

                    foreach (var tabpart in listTablePar)
                    {

                        // Sets are sorted by MANCH_NB_RANG so that index 0 is the lowest rank; the
                        // fixed indexes 0 to 6 used further down rely on this order.
                        var listmanche = tabpart.manches.OrderBy(manche => manche.MANCH_NB_RANG).ToList();

                        // ignorer tableau_partie sans 2 inscrits ni de bye
                        tableaupartieBean xTableaupartieBean = new tableaupartieBean();

                        // Only parts with both inscription IDs set produce a bean; otherwise the
                        // bean created just above is dropped, and the casts to long in the two
                        // player blocks depend on this check.
                        if (tabpart.INSC_ID != null && tabpart.INS_INSC_ID != null)
                        {
                            xTableaupartieBean.Is5Manche = is5Manche;
                            xTableaupartieBean.NbManches = division.DIV_NB_MANCHE_TAB;

                            // tableau with id
                            xTableaupartieBean.ID = tabpart.TABPART_ID_TABLEAU;

                            // Partie
                            xTableaupartieBean.Numpartie = tabpart.partie_ref.RPARTI_NM_PARTIE_REF;
                            xTableaupartieBean.Ordrepartie = tabpart.partie_ref.RPARTI_NM_ORDRE_REF;
                            // Heure is assigned only when present and NbTable only when not blank,
                            // so otherwise both keep the bean's default values.
                            if (tabpart.TABPART_DT_HEURE != null)
                                xTableaupartieBean.Heure = tabpart.TABPART_DT_HEURE;
                            if (!string.IsNullOrWhiteSpace(tabpart.TABPART_NB_TABLE))
                                xTableaupartieBean.NbTable = tabpart.TABPART_NB_TABLE;
                            xTableaupartieBean.Lbpartie = tabpart.TABPART_LB_PARTIE;

                            // divisionBean
                            xTableaupartieBean.divisionBean = new divisionBean()
                            {
                                ID = tabpart.niveau.tableau.tour.DIV_ID,
                                epreuveLibelle = tabpart.niveau.tableau.tour.division.epreuve.EPRV_LB,
                                divisionLibelle = tabpart.niveau.tableau.tour.division.DIV_LB,
                                Typeepreuve = tabpart.niveau.tableau.tour.division.epreuve.EPRV_FG,
                                Nmtour = tabpart.niveau.tableau.tour.TOUR_NM,
                                GroupeCode = tabpart.niveau.tableau.TAB_NB_GROUPE,
                                IsCorpo = tabpart.niveau.tableau.tour.division.DIV_BL_CORPO==1
                            };



                            // joueur1
                            xTableaupartieBean.inscription1 = new inscriptionBean()
                            {
                                ID = (long)tabpart.INSC_ID,
                                Numclub = tabpart.inscription1.joueur.licencie.club != null ? tabpart.inscription1.joueur.licencie.club.CLUB_NM : null,
                                club = tabpart.inscription1.joueur.licencie.club != null ? tabpart.inscription1.joueur.licencie.club.CLUB_LB_LONG : null,
                                NumclubCorpo = tabpart.inscription1.joueur.licencie.club_CORPO != null ? tabpart.inscription1.joueur.licencie.club_CORPO.CLUB_NM : null,
                                clubCorpo = tabpart.inscription1.joueur.licencie.club_CORPO != null ? tabpart.inscription1.joueur.licencie.club_CORPO.CLUB_LB_COURT : null,

                                NumDoubleclub = tabpart.inscription1.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, (long)tabpart.inscription1.joueur.licencie.DOUBLE_CLUB_ID).CLUB_NM : null,
                                clubDouble = tabpart.inscription1.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, (long)tabpart.inscription1.joueur.licencie.DOUBLE_CLUB_ID).CLUB_LB_LONG : null,
                                NumDoubleclubCorpo = tabpart.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, (long)tabpart.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_NM : null,
                                clubDoubleCorpo = tabpart.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, (long)tabpart.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_LB_LONG : null,

                                NbPoint = tabpart.inscription1.joueur.licencie.LIC_NB_POINT,
                                Dossard = tabpart.inscription1.INSC_NB_DOSSARD,
                                Lbclassement = tabpart.inscription1.joueur.licencie.type_classement != null ? tabpart.inscription1.joueur.licencie.type_classement.TCLST_LB : null,
                                Cdclassement = tabpart.inscription1.joueur.licencie.type_classement != null ? tabpart.inscription1.joueur.licencie.type_classement.TCLST_CD : null,
                                Place = tabpart.inscription1.joueur.licencie.LIC_NB_PLACE,
                                FgEchelon = tabpart.inscription1.joueur.licencie.LIC_FG_ECHELON,
                                NumLicence = tabpart.inscription1.joueur.licencie.LIC_NB_LICENCE,
                                Nom = tabpart.inscription1.joueur.licencie.PERS_LB_NOM,
                                Prenom = tabpart.inscription1.joueur.licencie.PERS_LB_PRENOM,
                                Positiontableau = tabpart.inscription1.INSC_NM_RANG_TABLEAU != null ? (int)tabpart.inscription1.INSC_NM_RANG_TABLEAU : 0
                            };

                            // Both classement IDs are cleared; the classement label and code are
                            // instead carried on each inscriptionBean, and are null when the
                            // licensee has no type_classement.
                            xTableaupartieBean.joueur1classementId = null;
                            // The inscription2 block that follows mirrors inscription1: club and
                            // corpo fields are null when the licensee has none, each double-club
                            // field does its own clubService.GetQuickclubByID lookup (up to four
                            // per player), and a null INSC_NM_RANG_TABLEAU becomes position 0.
                            xTableaupartieBean.joueur2classementId = null;

                            // joueur2
                            xTableaupartieBean.inscription2 = new inscriptionBean()
                            {
                                ID = (long)tabpart.INS_INSC_ID,
                                Numclub = tabpart.inscription2.joueur.licencie.club != null ? tabpart.inscription2.joueur.licencie.club.CLUB_NM : null,
                                club = tabpart.inscription2.joueur.licencie.club != null ? tabpart.inscription2.joueur.licencie.club.CLUB_LB_LONG : null,
                                NumclubCorpo = tabpart.inscription2.joueur.licencie.club_CORPO != null ? tabpart.inscription2.joueur.licencie.club_CORPO.CLUB_NM : null,
                                clubCorpo = tabpart.inscription2.joueur.licencie.club_CORPO != null ? tabpart.inscription2.joueur.licencie.club_CORPO.CLUB_LB_COURT : null,

                                NumDoubleclub = tabpart.inscription2.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, (long)tabpart.inscription2.joueur.licencie.DOUBLE_CLUB_ID).CLUB_NM : null,
                                clubDouble = tabpart.inscription2.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, (long)tabpart.inscription2.joueur.licencie.DOUBLE_CLUB_ID).CLUB_LB_LONG : null,
                                NumDoubleclubCorpo = tabpart.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, (long)tabpart.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_NM : null,
                                clubDoubleCorpo = tabpart.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, (long)tabpart.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_LB_LONG : null,

                                NbPoint = tabpart.inscription2.joueur.licencie.LIC_NB_POINT,
                                Dossard = tabpart.inscription2.INSC_NB_DOSSARD,
                                Lbclassement = tabpart.inscription2.joueur.licencie.type_classement != null ? tabpart.inscription2.joueur.licencie.type_classement.TCLST_LB : null,
                                Cdclassement = tabpart.inscription2.joueur.licencie.type_classement != null ? tabpart.inscription2.joueur.licencie.type_classement.TCLST_CD : null,
                                Place = tabpart.inscription2.joueur.licencie.LIC_NB_PLACE,
                                FgEchelon = tabpart.inscription2.joueur.licencie.LIC_FG_ECHELON,
                                NumLicence = tabpart.inscription2.joueur.licencie.LIC_NB_LICENCE,
                                Nom = tabpart.inscription2.joueur.licencie.PERS_LB_NOM,
                                Prenom = tabpart.inscription2.joueur.licencie.PERS_LB_PRENOM,
                                Positiontableau = tabpart.inscription2.INSC_NM_RANG_TABLEAU != null ? (int)tabpart.inscription2.INSC_NM_RANG_TABLEAU : 0
                            };

                            // partie
                            xTableaupartieBean.Isjoueur1Win = (tabpart.partie.PARTI_BL_GAGNE1 == 1);
                            // Win flags are true only when the stored value is exactly 1; any
                            // other value, including 0, gives false.
                            xTableaupartieBean.Isjoueur2Win = (tabpart.partie.PARTI_BL_GAGNE2 == 1);
                            // Casting to int? lets a null forfait flag compare as false instead of
                            // throwing.
                            xTableaupartieBean.IsForfait1 = (((int?)tabpart.partie.PARTI_BL_FORFAIT_J1)) == 1;
                            xTableaupartieBean.IsForfait2 = (((int?)tabpart.partie.PARTI_BL_FORFAIT_J2)) == 1;
                            // BlPartieNJ follows the same null-as-false rule; the two flags after
                            // it are derived, with HasNotAbsent true only when neither inscription
                            // ID equals Constant.INSC_ABSENT_ID and IsNotForfait true only when
                            // neither forfait flag is set.
                            xTableaupartieBean.BlPartieNJ = (((int?)tabpart.partie.PARTI_BL_NONJOUEE)) == 1;

                            // inscriptio2 Exist
                            xTableaupartieBean.HasNotAbsent = ((tabpart.INSC_ID != Constant.INSC_ABSENT_ID) && (tabpart.INS_INSC_ID != Constant.INSC_ABSENT_ID)) ? true : false;

                            // joueur not forfait
                            xTableaupartieBean.IsNotForfait = (xTableaupartieBean.IsForfait1 || xTableaupartieBean.IsForfait2) ? false : true;

                            // manchs
                            xTableaupartieBean.manche1 = ((listmanche[0].MANCH_NB_SCORE1 > listmanche[0].MANCH_NB_SCORE2) && (listmanche[0].MANCH_NB_SCORE1 != null && listmanche[0].MANCH_NB_SCORE2 != null)) ? listmanche[0].MANCH_NB_SCORE2 : -listmanche[0].MANCH_NB_SCORE1;
                            // Each manche value, manche1 on the line above included, stores the
                            // lower score with a sign for the winner: if score 1 is higher it
                            // stores score 2 as positive (11-7 gives 7), otherwise it stores minus
                            // score 1 (5-11 gives -5, 0-0 gives 0). A null score 1 gives null, and
                            // a null score 2 beside a set score 1 gives minus score 1, because a
                            // lifted comparison with null is false.
                            xTableaupartieBean.manche2 = ((listmanche[1].MANCH_NB_SCORE1 > listmanche[1].MANCH_NB_SCORE2) && (listmanche[1].MANCH_NB_SCORE1 != null && listmanche[1].MANCH_NB_SCORE2 != null)) ? listmanche[1].MANCH_NB_SCORE2 : -listmanche[1].MANCH_NB_SCORE1;
                            xTableaupartieBean.manche3 = ((listmanche[2].MANCH_NB_SCORE1 > listmanche[2].MANCH_NB_SCORE2) && (listmanche[2].MANCH_NB_SCORE1 != null && listmanche[2].MANCH_NB_SCORE2 != null)) ? listmanche[2].MANCH_NB_SCORE2 : -listmanche[2].MANCH_NB_SCORE1;
                            xTableaupartieBean.manche4 = ((listmanche[3].MANCH_NB_SCORE1 > listmanche[3].MANCH_NB_SCORE2) && (listmanche[3].MANCH_NB_SCORE1 != null && listmanche[3].MANCH_NB_SCORE2 != null)) ? listmanche[3].MANCH_NB_SCORE2 : -listmanche[3].MANCH_NB_SCORE1;
                            xTableaupartieBean.manche5 = ((listmanche[4].MANCH_NB_SCORE1 > listmanche[4].MANCH_NB_SCORE2) && (listmanche[4].MANCH_NB_SCORE1 != null && listmanche[4].MANCH_NB_SCORE2 != null)) ? listmanche[4].MANCH_NB_SCORE2 : -listmanche[4].MANCH_NB_SCORE1;
                            xTableaupartieBean.manche6 = ((listmanche[5].MANCH_NB_SCORE1 > listmanche[5].MANCH_NB_SCORE2) && (listmanche[5].MANCH_NB_SCORE1 != null && listmanche[5].MANCH_NB_SCORE2 != null)) ? listmanche[5].MANCH_NB_SCORE2 : -listmanche[5].MANCH_NB_SCORE1;
                            xTableaupartieBean.manche7 = ((listmanche[6].MANCH_NB_SCORE1 > listmanche[6].MANCH_NB_SCORE2) && (listmanche[6].MANCH_NB_SCORE1 != null && listmanche[6].MANCH_NB_SCORE2 != null)) ? listmanche[6].MANCH_NB_SCORE2 : -listmanche[6].MANCH_NB_SCORE1;

                            // A null isNegatif counts as false for every set.
                            xTableaupartieBean.IsManche1Negatif = listmanche[0].isNegatif.GetValueOrDefault();
                            xTableaupartieBean.IsManche2Negatif = listmanche[1].isNegatif.GetValueOrDefault();
                            xTableaupartieBean.IsManche3Negatif = listmanche[2].isNegatif.GetValueOrDefault();
                            xTableaupartieBean.IsManche4Negatif = listmanche[3].isNegatif.GetValueOrDefault();
                            xTableaupartieBean.IsManche5Negatif = listmanche[4].isNegatif.GetValueOrDefault();
                            xTableaupartieBean.IsManche6Negatif = listmanche[5].isNegatif.GetValueOrDefault();
                            xTableaupartieBean.IsManche7Negatif = listmanche[6].isNegatif.GetValueOrDefault();

                            // set XTableaupartieBean
                            xTableaupartieBean.BeanState = BeanState.Unchanged;

                            xListTableaupartieBean.Add(xTableaupartieBean);
                        }
                    }

                    // Succeeds with an empty list when no part of the level has both inscriptions
                    // set.
                    return WorkDone<IEnumerable<tableaupartieBean>>.BuildOk(xListTableaupartieBean);
                }
                else
                    return WorkDone<IEnumerable<tableaupartieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, Resources.Error_niveau_Not_Found);
            }
            catch (Exception ex)
            {

                // Any exception discards the partial list for the whole level, such as a match
                // with fewer than seven sets.
                return WorkDone<IEnumerable<tableaupartieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Obtention de la liste des tables à jouer pour tous les niveau de Tableau donné 
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="ListniveauBean"></param>
        /// <returns></returns>
        public static WorkDone<IEnumerable<tableaupartieBean>> GetAlltableaupartieBeanOfAllniveauBean(miteroEntities bdd, IEnumerable<niveauBean> ListniveauBean)
        {
            WorkDone<IEnumerable<tableaupartieBean>> result = null;
            // Collects the beans of all levels in the order the levels are given, each level
            // keeping its own part order.
            List<tableaupartieBean> ListtableaupartieBean = new List<tableaupartieBean>();
            try
            {
                // A null ListniveauBean throws here and is returned as a DAO_ERROR; a null element
                // only makes that level's own call fail.
                foreach (niveauBean niveau in ListniveauBean)
                {
                    // Each level is reloaded from bdd separately by the single-level method, which
                    // catches its own exceptions and returns them as a failed WorkDone.
                    WorkDone<IEnumerable<tableaupartieBean>> worki = GettableaupartieBeanOfniveauBean(bdd, niveau);

                    // Levels whose call failed are skipped silently, so the merged list can lack
                    // whole levels while the overall result still reports success.
                    if (worki.IsOk)
                    {
                        ListtableaupartieBean.AddRange(worki.Data);
                    }
                }
                IEnumerable<tableaupartieBean> ListPartieTableStandby = ListtableaupartieBean.ToList();
                // OrderBy is a stable sort, so parts with equal Numpartie keep level order and
                // then TABPART_ID_TABLEAU order; it is also deferred, so the sort runs when the
                // caller enumerates the result, outside this try block.
                IOrderedEnumerable<tableaupartieBean> SortListPartieTableByNopartie = ListtableaupartieBean.OrderBy(partie => partie.Numpartie);

                return WorkDone<IEnumerable<tableaupartieBean>>.BuildOk(SortListPartieTableByNopartie);
            }
            catch (Exception ex)
            {
                // Only errors raised while iterating the level list reach here, since each level's
                // own failures are already turned into failed results.
                return WorkDone<IEnumerable<tableaupartieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);

            }
        }


    }
}
