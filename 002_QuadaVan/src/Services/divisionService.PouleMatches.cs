/*
 * Manages the matches of a poule, stored as tableau_partie rows that each own one partie and seven
 * manches. GeneratepartieOfpoule deletes a poule's existing matches, then calls Createpartie once
 * per usable grid detail, and Createpartie adds the seven manches through
 * CreatemancheOftableaupartie. SavetableaupartieFromBean writes a bean's result flags onto a match
 * and turns each signed manche score into two scores with SetmancheScore, summing the points.
 * ReplaceinscriptionInpartieOfpoule reads the "n/m" label set at creation to put the poule's
 * current inscriptions into each match. Every method works on the miteroEntities context passed
 * in, and the saveChange flag lets callers batch several changes before one SaveChanges.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {

        #region "poule"

        /// <summary>
        /// Delete the poule.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="poule">The poule.</param>
        /// <param name="saveChange">if set to <c>true</c> [save change].</param>
        /// <returns></returns>

        public static WorkDoneNoData Deletepoule(miteroEntities bdd, poule poule, bool saveChange)
        {
            // Exceptions become WorkDoneNoData errors: ApplicationException gives SERVICE_ERROR,
            // UpdateException gives DAO_ERROR, and anything else gives GENERIC_ERROR, so callers
            // check a result instead of catching.
            try
            {
                if (poule != null)
                {
                    // The three collections are copied to lists first, because the deletions and
                    // foreign key changes below alter these navigation collections while the loops
                    // run.
                    var ListOfclassement = poule.classements.ToList();
                    var ListOfinscription = poule.inscriptions.ToList();
                    var Listoftableau_parties = poule.tableau_parties.ToList();
                    foreach (var classement in ListOfclassement)
                    {
                        // Children are deleted with saveChange false, so nothing is committed
                        // until the single SaveChanges at the end.
                        Deleteclassement(bdd, classement, false);
                    }
                    foreach (var inscription in ListOfinscription)
                    {
                        // Inscriptions are only unlinked from the poule by clearing POUL_ID, so
                        // the registrations remain after the poule is deleted.
                        inscription.POUL_ID = null;
                    }
                    foreach (var tableau_parties in Listoftableau_parties)
                    {
                        // Each match goes through Deletetableaupartie, which also deletes its
                        // manches and unlinks its cellule_pots.
                        Deletetableaupartie(bdd, tableau_parties, false);
                    }
                    if (bdd.poules.First(p => p.POUL_ID == poule.POUL_ID) != null)
                    {
                        bdd.poules.DeleteObject(poule);
                    }
                    // With saveChange false, every deletion stays pending in bdd and the caller
                    // must call SaveChanges.
                    if (saveChange)
                    {
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;
                }
                else
                {
                    // A null poule is reported through the ApplicationException handler as
                    // SERVICE_ERROR with the resource message.
                    throw new ApplicationException(Resources.Error_poule_Not_Found);
                }
            }
            catch (ApplicationException ae)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);
            }
            catch (UpdateException de)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, de.GetBaseException().Message);
            }
            catch (Exception ge)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ge.GetBaseException().Message);
            }
        }
        #endregion

        #region "tableau des parties"

        /// <summary>
        /// Save the table of matchs from bean.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="bean">The bean.</param>
        /// <param name="saveChange">if set to <c>true</c> [save change].</param>
        /// <returns></returns>

        public static WorkDone<tableau_partie> SavetableaupartieFromBean(miteroEntities bdd, tableaupartieBean bean, bool saveChange = true)
        {
            // Copies the result entered in the bean onto the matching tableau_partie and its
            // partie, then rewrites all seven manches.
            try
            {
                // bean.ID is matched against TABPART_ID_TABLEAU, which Createpartie sets to the
                // partie's PARTI_ID.
                var workdonetableaupartie = GettableaupartieById(bdd, bean.ID);
                if (workdonetableaupartie.IsOk)
                {
                    // These two totals are passed by ref to each SetmancheScore call and collect
                    // the points of side 1 and side 2 across the manches.
                    int NBpoint1 = 0;
                    int NBpoint2 = 0;

                    var tablpartie = workdonetableaupartie.Data;

                    // Sorting by MANCH_NB_RANG makes listmanche[0] rank 1 through listmanche[6]
                    // rank 7, matching bean.manche1 to manche7; the indexing below needs all seven
                    // manches that CreatemancheOftableaupartie creates.
                    var listmanche = tablpartie.manches.OrderBy(man => man.MANCH_NB_RANG).ToList();
                    // CheckWinner runs before any of the bean's win or forfait flags is read
                    // below.
                    bean.CheckWinner();

                    // The overall forfait flag is 1 when either side is forfait; each per-side
                    // forfait and abandon flag is stored as a short 1 or 0.
                    tablpartie.partie.PARTI_BL_FORFAIT = (short)((bean.IsForfait1 || bean.IsForfait2) ? 1 : 0);

                    tablpartie.partie.PARTI_BL_FORFAIT_J1 = (short)(bean.IsForfait1 ? 1 : 0);
                    tablpartie.partie.PARTI_BL_FORFAIT_J2 = (short)(bean.IsForfait2 ? 1 : 0);
                    tablpartie.partie.PARTI_BL_ABANDON_J1 = (short)(bean.IsAbandon1 ? 1 : 0);
                    tablpartie.partie.PARTI_BL_ABANDON_J2 = (short)(bean.IsAbandon2 ? 1 : 0);

                    // A winner also records both sides' Positionpoule as TABPART_NM_VAINQUEUR and
                    // TABPART_NM_PERDANT; with no winner these two fields keep their earlier
                    // values.
                    if (bean.Isjoueur1Win)
                    {
                        tablpartie.partie.PARTI_BL_GAGNE1 = 1;
                        tablpartie.partie.PARTI_BL_GAGNE2 = 0;
                        tablpartie.TABPART_NM_VAINQUEUR = bean.inscription1.Positionpoule;
                        tablpartie.TABPART_NM_PERDANT = bean.inscription2.Positionpoule;
                        tablpartie.partie.PARTI_BL_NONJOUEE = 1;
                    }
                    else if (bean.Isjoueur2Win)
                    {
                        tablpartie.partie.PARTI_BL_GAGNE1 = 0;
                        tablpartie.partie.PARTI_BL_GAGNE2 = 1;
                        tablpartie.TABPART_NM_VAINQUEUR = bean.inscription2.Positionpoule;
                        tablpartie.TABPART_NM_PERDANT = bean.inscription1.Positionpoule;
                        tablpartie.partie.PARTI_BL_NONJOUEE = 1;
                    }
                    else
                    {
                        tablpartie.partie.PARTI_BL_GAGNE1 = 0;
                        tablpartie.partie.PARTI_BL_GAGNE2 = 0;
                        tablpartie.partie.PARTI_BL_NONJOUEE = 0;
                    }
                    // The two win flags and the not-played flag are set again here straight from
                    // the bean, so their stored values come from these lines and not from the
                    // branch above.
                    tablpartie.partie.PARTI_BL_GAGNE1 = (short)(bean.Isjoueur1Win ? 1 : 0);
                    tablpartie.partie.PARTI_BL_GAGNE2 = (short)(bean.Isjoueur2Win ? 1 : 0);
                    tablpartie.partie.PARTI_BL_NONJOUEE = (short)(bean.BlPartieNJ ? 1 : 0);

                    // Each call fills one manche from a signed score and adds both scores to the
                    // totals. For example, manche1 = 5 gives 11–5 and manche2 = -12 gives 12–14,
                    // so the totals become 23 and 19.
                    SetmancheScore(listmanche[0], bean.manche1, ref NBpoint1, ref NBpoint2, bean.IsManche1Negatif);
                    SetmancheScore(listmanche[1], bean.manche2, ref NBpoint1, ref NBpoint2, bean.IsManche2Negatif);
                    SetmancheScore(listmanche[2], bean.manche3, ref NBpoint1, ref NBpoint2, bean.IsManche3Negatif);
                    SetmancheScore(listmanche[3], bean.manche4, ref NBpoint1, ref NBpoint2, bean.IsManche4Negatif);
                    SetmancheScore(listmanche[4], bean.manche5, ref NBpoint1, ref NBpoint2, bean.IsManche5Negatif);
                    SetmancheScore(listmanche[5], bean.manche6, ref NBpoint1, ref NBpoint2, bean.IsManche6Negatif);
                    SetmancheScore(listmanche[6], bean.manche7, ref NBpoint1, ref NBpoint2, bean.IsManche7Negatif);
                    // Only manches with a score count toward the totals; a null manche is cleared
                    // and adds nothing.
                    tablpartie.partie.PARTI_NB_POINT1 = NBpoint1;
                    tablpartie.partie.PARTI_NB_POINT2 = NBpoint2;

                    // The bean is marked Unchanged before SaveChanges, even when saveChange is
                    // false and nothing has been committed yet.
                    bean.BeanState = BeanState.Unchanged;

                    if (saveChange)
                    {
                        bdd.SaveChanges();
                    }
                    return WorkDone<tableau_partie>.BuildOk(tablpartie);
                }
                else
                {
                    throw new ApplicationException(Resources.Error_tableau_partie_Not_Found);
                }

            }
            catch (ApplicationException ae)
            {
                return WorkDone<tableau_partie>.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);
            }
            catch (UpdateException de)
            {
                // Unlike the other handlers, this one passes the exception itself to BuildError
                // and not only its base message.
                return WorkDone<tableau_partie>.BuildError(WorkDoneStatus.DAO_ERROR, de);
            }
            catch (Exception ge)
            {
                return WorkDone<tableau_partie>.BuildError(WorkDoneStatus.GENERIC_ERROR, ge.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Returns a match to its unplayed state by emptying the manche scores and resetting both
        /// players and the result fields. Unlike Deletetableaupartie, it keeps the row and its
        /// manches.
        /// </summary>
        public static WorkDoneNoData Resettableaupartie(miteroEntities bdd, tableau_partie tableaupartie, bool saveChange)
        {
            try
            {
                if (tableaupartie == null)
                {
                    throw new ApplicationException(Resources.Error_tableau_partie_Not_Found);
                }
                // Both scores become null, the same state SetmancheScore gives a manche whose
                // score is null.
                var listmanche = tableaupartie.manches.ToList();
                foreach (manche manche in listmanche)
                {
                    manche.MANCH_NB_SCORE1 = null;
                    manche.MANCH_NB_SCORE2 = null;
                }
                var partie = tableaupartie.partie;
                // Both player slots on the partie and on the tableau_partie get -101. GAGNE and
                // FORFAIT go back to 0, while the per-side forfait flags, the point totals and
                // NONJOUEE go back to null.
                partie.LIC_ID = -101;
                partie.LIC_LIC_ID = -101;
                partie.PARTI_BL_GAGNE1 = 0;
                partie.PARTI_BL_GAGNE2 = 0;
                partie.PARTI_BL_FORFAIT = 0;
                partie.PARTI_BL_FORFAIT_J1 = null;
                partie.PARTI_BL_FORFAIT_J2 = null;
                partie.PARTI_NB_POINT1 = null;
                partie.PARTI_NB_POINT2 = null;
                partie.PARTI_BL_NONJOUEE = null;
                tableaupartie.INSC_ID = -101;
                tableaupartie.INS_INSC_ID = -101;
                if (saveChange)
                {
                    bdd.SaveChanges();
                }
                return WorkDoneNoData.OK;
            }
            catch (ApplicationException ae)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);
            }
            catch (UpdateException de)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, de.GetBaseException().Message);
            }
            catch (Exception ge)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ge.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Reset the classement determining the order of the joueur inscription en the final tableau.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="insc">The insc.</param>
        /// <param name="saveChange">if set to <c>true</c> [save change].</param>
        /// <returns></returns>
        public static WorkDoneNoData Resetrangtableau(miteroEntities bdd, inscription insc, bool saveChange)
        {
            try
            {
                // Only INSC_NM_RANG_TABLEAU is cleared. A null insc raises a
                // NullReferenceException, which the last handler reports as GENERIC_ERROR.
                insc.INSC_NM_RANG_TABLEAU = null;

                if (saveChange)
                {
                    bdd.SaveChanges();
                }
                return WorkDoneNoData.OK;
            }
            catch (ApplicationException ae)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);
            }
            catch (UpdateException de)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, de.GetBaseException().Message);
            }
            catch (Exception ge)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ge.GetBaseException().Message);
            }
        }
        /// <summary>
        /// Sets the manche score from no number, a negatif or a positif number; a zero counts as negatif when the manche is signaled as negatif.
        /// </summary>
        /// <param name="manche">The manche.</param>
        /// <param name="score">The score.</param>
        /// <param name="nbPoint1">The nb point1.</param>
        /// <param name="nbPoint2">The nb point2.</param>
        /// <param name="isNegatif">if set to <c>true</c> [is negatif].</param>
        public static void SetmancheScore(manche manche, int? score, ref int nbPoint1, ref int nbPoint2, bool isNegatif)
        {
            // isNegatif is stored on the manche before the score is checked, so it is kept even
            // when the score is null.
            manche.isNegatif = isNegatif;
            // The score is the losing side's points, and its sign tells which side won: positive
            // or plain zero means side 1 won, negative means side 2 won. The winner's score is
            // derived from it.
            if (score != null)
            {
                // A zero alone can't tell 11–0 from 0–11, so isNegatif decides. With score 0 and
                // isNegatif false the result is 11–0; with isNegatif true the code takes the else
                // branch and gives 0–11.
                if (score > 0 || (score == 0 && !isNegatif))
                {
                    // Below 10 the winner scores 11. From 10 up, the winner is two points ahead: 7
                    // gives 11–7, 10 gives 12–10 and 15 gives 17–15.
                    if (score < 10)
                    {
                        manche.MANCH_NB_SCORE1 = 11;
                    }
                    else
                    {
                        manche.MANCH_NB_SCORE1 = score + 2;
                    }
                    manche.MANCH_NB_SCORE2 = score;
                }
                else
                {
                    // This mirrors the case above for side 2: -7 gives 7–11, -10 gives 10–12 and
                    // -13 gives 13–15.
                    if (score > -10)
                    {
                        manche.MANCH_NB_SCORE2 = 11;
                    }
                    else
                    {
                        manche.MANCH_NB_SCORE2 = Math.Abs((int)score) + 2;
                    }
                    manche.MANCH_NB_SCORE1 = Math.Abs((int)score);
                }

                // Both scores were just assigned in one of the branches, so the casts from int?
                // always find a value here.
                nbPoint1 += (int)manche.MANCH_NB_SCORE1;
                nbPoint2 += (int)manche.MANCH_NB_SCORE2;
            }
            else
            {
                // A null score clears the manche and leaves both totals unchanged.
                manche.MANCH_NB_SCORE1 = null;
                manche.MANCH_NB_SCORE2 = null;
            }
        }

        /// <summary>
        /// Get the partie by it's id.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="id">the id.</param>
        /// <returns></returns>
        public static WorkDone<tableau_partie> GettableaupartieById(miteroEntities bdd, long id)
        {
            tableau_partie tableaupartie = null;
            try
            {
                // FirstOrDefault yields null when no row has this TABPART_ID_TABLEAU, and that
                // null is still returned through BuildOk.
                tableaupartie = bdd.tableau_partie.Where(tab => tab.TABPART_ID_TABLEAU == id).FirstOrDefault();
                return WorkDone<tableau_partie>.BuildOk(tableaupartie);
            }
            catch (Exception e)
            {
                // Any failure of the query, whatever its exception type, is reported as DAO_ERROR.
                return WorkDone<tableau_partie>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Delete the tableau of partie.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="tableaupartie">The tableau of partie.</param>
        /// <param name="saveChange">if set to <c>true</c> [save change].</param>
        /// <returns></returns>
        public static WorkDoneNoData Deletetableaupartie(miteroEntities bdd, tableau_partie tableaupartie, bool saveChange)
        {
            try
            {
                if (tableaupartie != null)
                {
                    // The manches and cellule_pots are copied to lists so the loops don't run over
                    // collections that Deletemanche and the cleared keys change.
                    var ListOfmanche = tableaupartie.manches.ToList();
                    var ListOfcellulepot = tableaupartie.cellule_pots.ToList();
                    foreach (var manche in ListOfmanche)
                    {
                        // Manches are deleted with saveChange false, so the single SaveChanges
                        // below commits them together with the match.
                        Deletemanche(bdd, manche, false);
                    }
                    foreach (var cellulepot in ListOfcellulepot)
                    {
                        // Cellule_pots are kept and only unlinked from this match by setting
                        // TABPART_ID_TABLEAU to null.
                        cellulepot.TABPART_ID_TABLEAU = null;
                    }
                    if (bdd.tableau_partie.First(p => p.TABPART_ID_TABLEAU == tableaupartie.TABPART_ID_TABLEAU) != null)
                    {
                        bdd.tableau_partie.DeleteObject(tableaupartie);
                    }
                    // With saveChange false, the caller, for example Deletepoule, commits these
                    // deletions later.
                    if (saveChange)
                    {
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;
                }
                else
                {
                    throw new ApplicationException(Resources.Error_tableau_partie_Not_Found);
                }
            }
            catch (ApplicationException ae)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);
            }
            catch (UpdateException de)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, de.GetBaseException().Message);
            }
            catch (Exception ge)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ge.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Generates the partie of a poule according to the grid characteristics.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="poule">The poule.</param>
        /// <param name="tableau">The tableau.</param>
        /// <returns></returns>

        public static WorkDoneNoData GeneratepartieOfpoule(miteroEntities bdd, poule poule, tableau tableau)
        {
            // Collects the error messages of every failed Createpartie call; the final result
            // depends only on whether any message was added.
            string error = "";
            var listtableaupartie = poule.tableau_parties.ToList();
            foreach (var tabpart in listtableaupartie)
            {
                // Each old match is deleted with saveChange true, so every deletion is committed
                // on its own before the cache refresh and the creation of the new matches.
                Deletetableaupartie(bdd, tabpart, true);
            }
            //clean cache
            bdd.Refresh(System.Data.Objects.RefreshMode.StoreWins, bdd.tableau_partie);

            //add new party
            var nbEquipe = poule.grille_rencontre.GRIL_NB_EQUIPE;
            // ordpartie numbers the created matches from 1 and advances only on success. If the
            // second creation fails, the next created match reuses order 2.
            int ordpartie = 1;
            var griddetail = poule.grille_rencontre.grille_details;
            foreach (var grd in griddetail)
            {
                // Grid details with -1 in either team slot are skipped and use no order number.
                if (grd.DGRIL_NB_EQUIPE1 != -1 && grd.DGRIL_NB_EQUIPE2 != -1)
                {
                    // The two team numbers are poule positions. Createpartie stores them as the
                    // label "n/m", which ReplaceinscriptionInpartieOfpoule later parses to place
                    // the players.
                    var res = Createpartie(bdd, tableau, poule, ordpartie, (int)grd.DGRIL_NB_EQUIPE1, (int)grd.DGRIL_NB_EQUIPE2);
                    if (res.IsOk)
                    {
                        ordpartie++;
                    }
                    else
                    {
                        error += res.ErrorMessage;
                    }
                }
            }
            // Returns OK when no message was collected; otherwise it returns one GENERIC_ERROR
            // carrying all collected messages joined together.
            return string.IsNullOrWhiteSpace(error) ? WorkDoneNoData.OK : WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, error);
        }

        /// <summary>
        /// Create the partie.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="tableau">The tableau.</param>
        /// <param name="poule">The poule.</param>
        /// <param name="numpartie">The numpartie.</param>
        /// <param name="nbjoueurOne">The nbjoueur one.</param>
        /// <param name="nbjoueurTwo">The nbjoueur two.</param>
        /// <returns></returns>
        public static WorkDoneNoData Createpartie(miteroEntities bdd, tableau tableau, poule poule, int numpartie, int nbjoueurOne, int nbjoueurTwo)
        {
            try
            {
                // The new partie belongs to the epreuve reached through tableau.tour.division.
                // Both players start as Constant.INSC_ABSENT_ID, and the flags start at 0.
                partie partie = new partie();
                partie.epreuve = tableau.tour.division.epreuve;
                partie.LIC_ID = Constant.INSC_ABSENT_ID;
                partie.LIC_LIC_ID = Constant.INSC_ABSENT_ID;
                partie.PARTI_NB_ORDRE = numpartie;
                partie.PARTI_BL_GAGNE1 = 0;
                partie.PARTI_BL_GAGNE2 = 0;
                partie.PARTI_BL_FORFAIT = 0;
                partie.PARTI_DT = Constant.MIN_DATETIME;
                partie.PARTI_BL_CLST = 0;
                partie.PARTI_BL_SUPPRIMEE = 0;
                // PARTI_ID comes from IdentityService and is reused below as TABPART_ID_TABLEAU,
                // so a match's key equals its partie's id; GettableaupartieById looks matches up
                // by that key.
                partie.PARTI_ID = IdentityService.GetPartieID();
                tableau_partie tabpartie = new tableau_partie();
                tabpartie.INSC_ID = Constant.INSC_ABSENT_ID;
                tabpartie.INS_INSC_ID = Constant.INSC_ABSENT_ID;

                tabpartie.poule = poule;
                tabpartie.partie = partie;
                tabpartie.TABPART_DT_HEURE = partie.PARTI_DT;
                // With positions 3 and 5, for example, the label is "3/5".
                tabpartie.TABPART_LB_PARTIE = nbjoueurOne.ToString() + "/" + nbjoueurTwo.ToString();
                // Takes the highest number over every row of tableau_partie, not only this poule's.
                // With 40 as the highest the new one gets 41. The SaveChanges below commits each row
                // so that the next call sees it.
                var maxTableau = bdd.tableau_partie.Max(t => (int?)t.TABPART_NM_TABLEAU);
                tabpartie.TABPART_NM_TABLEAU = (maxTableau ?? 0) + 1;
                tabpartie.TABPART_BL_CLST = 0;
                tabpartie.TABPART_ID_TABLEAU = partie.PARTI_ID;
                // The seven manches are attached through tabpartie.manches before the match is
                // added to the context.
                CreatemancheOftableaupartie(bdd, tabpartie);

                bdd.tableau_partie.AddObject(tabpartie);
                // Each match is committed here, whatever the caller does, so the next call's
                // maximum already includes it.
                bdd.SaveChanges();
                return WorkDoneNoData.OK;
            }
            catch (UpdateException de)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, de.GetBaseException().Message);
            }
            catch (Exception ge)
            {
                // Exceptions other than UpdateException are also reported as DAO_ERROR here.
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ge.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Create the manches of tableau partie.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="tabpartie">The tabpartie.</param>
        public static void CreatemancheOftableaupartie(miteroEntities bdd, tableau_partie tabpartie)
        {
            // The loop covers ranks 1 through 7, giving exactly the seven manches that
            // SavetableaupartieFromBean reads as listmanche[0] to listmanche[6].
            for (int nmanche = 1; nmanche < 8; nmanche++)
            {
                manche man = new manche();
                // Manche ids come from IdentityService; the manches reach the context only through
                // the tabpartie.manches collection.
                man.MANCH_ID = IdentityService.GetMancheID();
                man.MANCH_NB_RANG = nmanche;
                tabpartie.manches.Add(man);
            }
        }



        /// <summary>
        /// Replaces the inscription in partie of poule when the player inscription has change.
        /// </summary>
        /// <param name="bdd">The BDD.</param>
        /// <param name="poule">The poule.</param>
        /// <param name="listNewinscription">The list new inscription.</param>
        /// <returns></returns>
        public static WorkDoneNoData ReplaceinscriptionInpartieOfpoule(miteroEntities bdd, poule poule, List<inscriptionBean> listNewinscription)
        {
            WorkDoneNoData worknodata = null;
            try
            {
                // For each match, the label gives two poule positions. Each side gets the
                // inscription bean at that position, or is set absent when no bean has that
                // position.
                var listtableaupartie = poule.tableau_parties.ToList();
                foreach (var tabpart in listtableaupartie)
                {
                    //search player and set
                    var playerposition = tabpart.TABPART_LB_PARTIE.Split('/');
                    // A label that isn't two integers joined by "/" makes int.Parse throw, and the
                    // catch below reports it as DAO_ERROR.
                    int numPlayerOne = int.Parse(playerposition[0]);
                    int numPlayerTwo = int.Parse(playerposition[1]);
                    // hadAbsent records whether either slot was absent before the replacement; it
                    // is used below to clear a result only when a formerly absent side now has a
                    // player.
                    bool hadAbsent = tabpart.INSC_ID == Constant.INSC_ABSENT_ID || tabpart.INS_INSC_ID == Constant.INSC_ABSENT_ID;
                    // replace inscription 
                    inscriptionBean found1 = listNewinscription.Where(insc => insc.Positionpoule == numPlayerOne).FirstOrDefault();
                    if (found1 == null)
                    {
                        tabpart.INSC_ID = Constant.INSC_ABSENT_ID;
                        tabpart.partie.LIC_ID = Constant.INSC_ABSENT_ID;
                    }
                    else
                    {
                        // The inscription is reloaded only when the id differs, so an unchanged
                        // slot keeps its partie licence as it is.
                        if (tabpart.INSC_ID != found1.ID)
                        {
                            var worknodata1 = GetinscriptionById(bdd, found1.ID);
                            inscription found1Insc = null;
                            if (worknodata1.IsOk)
                            {
                                found1Insc = worknodata1.Data;
                            }
                            // The match's inscription id and the partie's licence (joueur.LIC_ID)
                            // are updated together, keeping the two records in step.
                            tabpart.INSC_ID = found1Insc.INSC_ID;
                            tabpart.partie.LIC_ID = found1Insc.joueur.LIC_ID;
                        }
                    }
                    inscriptionBean found2 = listNewinscription.Where(insc => insc.Positionpoule == numPlayerTwo).FirstOrDefault();
                    if (found2 == null)
                    {
                        tabpart.INS_INSC_ID = Constant.INSC_ABSENT_ID;
                        tabpart.partie.LIC_LIC_ID = Constant.INSC_ABSENT_ID;
                    }
                    else
                    {
                        if (tabpart.INS_INSC_ID != found2.ID)
                        {
                            var worknodata2 = GetinscriptionById(bdd, found2.ID);
                            inscription found2Insc = null;
                            if (worknodata2.IsOk)
                            {
                                found2Insc = worknodata2.Data;
                            }
                            tabpart.INS_INSC_ID = found2Insc.INSC_ID;
                            tabpart.partie.LIC_LIC_ID = found2Insc.joueur.LIC_ID;
                        }
                    }
                    //update win
                    if ((tabpart.INSC_ID != Constant.INSC_ABSENT_ID && tabpart.INS_INSC_ID == Constant.INSC_ABSENT_ID))
                    {
                        tabpart.partie.PARTI_BL_GAGNE1 = 1;
                        tabpart.partie.PARTI_BL_GAGNE2 = 0;
                    }
                    else if ((tabpart.INSC_ID == Constant.INSC_ABSENT_ID && tabpart.INS_INSC_ID != Constant.INSC_ABSENT_ID))
                    {
                        tabpart.partie.PARTI_BL_GAGNE1 = 0;
                        tabpart.partie.PARTI_BL_GAGNE2 = 1;
                    }
                    else if (hadAbsent && tabpart.INSC_ID != Constant.INSC_ABSENT_ID && tabpart.INS_INSC_ID != Constant.INSC_ABSENT_ID)
                    {
                        tabpart.partie.PARTI_BL_GAGNE1 = 0;
                        tabpart.partie.PARTI_BL_GAGNE2 = 0;
                    }
                }
                // All matches of the poule are committed in this one SaveChanges, and any
                // exception from the loop or the commit is reported as DAO_ERROR.
                bdd.SaveChanges();
                return WorkDoneNoData.OK;
            }
            catch (Exception ge)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ge.GetBaseException().Message);
            }

        }


        #endregion
    }
}
