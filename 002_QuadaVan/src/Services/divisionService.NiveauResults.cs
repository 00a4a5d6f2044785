/*
 * Records the results entered for the games of one level and carries each result into the games
 * that take its winner or loser. SaveSaisieniveau saves each entered game through
 * SavetableaupartieFromBean. It then sets the ranking, barème points and division letter on both
 * registrations. Next it rewrites the slots of the linked games on every level of the same
 * tableau, and it makes a single SaveChanges call at the end. ResetPartie, NiveauVide,
 * isNiveauLoser and Partienonjouee are smaller helpers that clear one game or test a level or a
 * game, and none of them calls SaveChanges.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        #region méthode

        /// <summary>
        /// save the results entered for the games of a level and update the linked games
        /// </summary>
        public static WorkDoneNoData SaveSaisieniveau(miteroEntities bdd, tableau tableau, Models.Bean.niveauBean niveauBean, IEnumerable<tableaupartieBean> listTabpartieBean)
        {
            // Every catch below sets wOut, so no exception leaves the method and each failure is
            // reported through the returned WorkDoneNoData.
            WorkDoneNoData wOut;
            try
            {
                // Collects the error text of a failed save. A non-blank value after the loop is
                // thrown as an ApplicationException, so it ends as a SERVICE_ERROR and SaveChanges
                // is never reached.
                String msgerror = "";
                // The points of the places come from the division's barème.
                IEnumerable<bareme_detail> listbareme = tableau.tour.division.bareme != null ? tableau.tour.division.bareme.bareme_details : null;

                //On saisie les résultats des parties dans les
                foreach (tableaupartieBean tabpartBean in listTabpartieBean)
                {
                    //on récupère le tableau partie à sauvegarder
                    WorkDone<tableau_partie> workPart = SavetableaupartieFromBean(bdd, tabpartBean, false);
                    // The first failing game stops the loop, so later beans are not processed.
                    // Nothing from this call is saved, because the throw after the loop skips
                    // SaveChanges.
                    if (!workPart.IsOk) {
                        msgerror += workPart.ErrorMessage;
                        break;
                    }
                    // tabpart is the saved game entity, and its partie holds the win and forfeit
                    // flags that the rest of the loop reads.
                    var tabpart = workPart.Data;
                    //on récupère ensuite les parties précédentes avec les gagnants/perdants à mettre à jour
                    var listNiveaux = tableau.niveaux.Reverse();
                    // When player 1 wins, inscription1 gets RPARTI_NM_CLST_VAINQUEUR and
                    // inscription2 gets RPARTI_NM_CLST_PERDANT. The else-if below swaps the two,
                    // and when neither flag is set both rankings are cleared.
                    if (tabpart.partie.PARTI_BL_GAGNE1 == 1)
                    {
                        //mise à jour des inscriptions
                        if (tabpart.INSC_ID != Constant.INSC_ABSENT_ID)
                        {
                            // A slot holding Constant.INSC_ABSENT_ID has no registration to
                            // update, so it is skipped here and in each branch below.
                            tabpart.inscription1.INSC_NM_CLASSEMENT = tabpart.partie_ref.RPARTI_NM_CLST_VAINQUEUR;
                            // Points are looked up by the ranking just set: the first barème line
                            // whose DBAR_NM_CLASSEMENT equals it gives DBAR_NB_POINT. With no
                            // barème the points are null. With no matching line, FirstOrDefault
                            // returns the default of that column's type.
                            tabpart.inscription1.INSC_NB_POINT_TOUR = (listbareme == null ? (int?)null : listbareme.Where(bard => bard.DBAR_NM_CLASSEMENT == tabpart.inscription1.INSC_NM_CLASSEMENT).Select(bard => bard.DBAR_NB_POINT).FirstOrDefault());
                            // The registration takes the letter code of the division that owns
                            // this tableau's tour.
                            tabpart.inscription1.INSC_CD_LETTRE = tableau.tour.division.DIV_CD_LETTRE;
                        }
                        if (tabpart.INS_INSC_ID != Constant.INSC_ABSENT_ID)
                        {
                            tabpart.inscription2.INSC_NM_CLASSEMENT = tabpart.partie_ref.RPARTI_NM_CLST_PERDANT;
                            tabpart.inscription2.INSC_NB_POINT_TOUR = (listbareme == null ? (int?)null : listbareme.Where(bard => bard.DBAR_NM_CLASSEMENT == tabpart.inscription2.INSC_NM_CLASSEMENT).Select(bard => bard.DBAR_NB_POINT).FirstOrDefault());
                            tabpart.inscription2.INSC_CD_LETTRE = tableau.tour.division.DIV_CD_LETTRE;
                        }
                    }
                    else if (tabpart.partie.PARTI_BL_GAGNE2 == 1)
                    {
                        if (tabpart.INSC_ID != Constant.INSC_ABSENT_ID)
                        {
                            tabpart.inscription1.INSC_NM_CLASSEMENT = tabpart.partie_ref.RPARTI_NM_CLST_PERDANT;
                            tabpart.inscription1.INSC_NB_POINT_TOUR = (listbareme == null ? (int?)null : listbareme.Where(bard => bard.DBAR_NM_CLASSEMENT == tabpart.inscription1.INSC_NM_CLASSEMENT).Select(bard => bard.DBAR_NB_POINT).FirstOrDefault());
                            tabpart.inscription1.INSC_CD_LETTRE = tableau.tour.division.DIV_CD_LETTRE;
                        }
                        if (tabpart.INS_INSC_ID != Constant.INSC_ABSENT_ID)
                        {
                            tabpart.inscription2.INSC_NM_CLASSEMENT = tabpart.partie_ref.RPARTI_NM_CLST_VAINQUEUR;
                            tabpart.inscription2.INSC_NB_POINT_TOUR = (listbareme == null ? (int?)null : listbareme.Where(bard => bard.DBAR_NM_CLASSEMENT == tabpart.inscription2.INSC_NM_CLASSEMENT).Select(bard => bard.DBAR_NB_POINT).FirstOrDefault());
                            tabpart.inscription2.INSC_CD_LETTRE = tableau.tour.division.DIV_CD_LETTRE;
                        }
                    }
                    else
                    {
                        // Neither player is marked as winner, so the ranking, points and letter of
                        // both registrations are cleared. Removing a result therefore also removes
                        // what that result had set.
                        if (tabpart.INSC_ID != Constant.INSC_ABSENT_ID)
                        {
                            tabpart.inscription1.INSC_NM_CLASSEMENT = null;
                            tabpart.inscription1.INSC_NB_POINT_TOUR = null;
                            tabpart.inscription1.INSC_CD_LETTRE = null;
                        }
                        if (tabpart.INS_INSC_ID != Constant.INSC_ABSENT_ID)
                        {
                            tabpart.inscription2.INSC_NM_CLASSEMENT = null;
                            tabpart.inscription2.INSC_NB_POINT_TOUR = null;
                            tabpart.inscription2.INSC_CD_LETTRE = null;
                        }
                    }

                    //Récupération des tableau_parties concernées par la mise à jour de la partie !!ATTENTION partpeure ET partpsuivante sont ou peuvent être le même tableau_partie!
                    foreach (niveau niv in listNiveaux)
                    {
                        // A game is kept when its slot 1 takes the winner or the loser of this game
                        // (PAR_RPARTI_ID_PARTIE_REF of its template). The next line does the same
                        // for slot 2 (PAR2_). As warned above, one tableau_partie can be in both
                        // lists, so it can take slot 1 here and slot 2 in the second loop.
                        var listpartpePrec = niv.tableau_parties.Where(l => (l.partie_ref.RPARTI_FG_PARTIE_1 == Constant.FG_GAGNANT || l.partie_ref.RPARTI_FG_PARTIE_1 == Constant.FG_PERDANT) && l.partie_ref.PAR_RPARTI_ID_PARTIE_REF == tabpart.partie_ref.RPARTI_ID_PARTIE_REF);
                        var listpartpsuivPrec = niv.tableau_parties.Where(l => (l.partie_ref.RPARTI_FG_PARTIE_2 == Constant.FG_GAGNANT || l.partie_ref.RPARTI_FG_PARTIE_2 == Constant.FG_PERDANT) && l.partie_ref.PAR2_RPARTI_ID_PARTIE_REF == tabpart.partie_ref.RPARTI_ID_PARTIE_REF);
                        // Slot 1 of each linked game is filled here. A loser slot takes the player
                        // who lost this game, a winner slot takes the player who won, and with no
                        // winner entered the slot is emptied.
                        foreach (tableau_partie partpeure in listpartpePrec)
                        {
                            // In a loser slot the loser's registration and licence are copied with
                            // no equality check, so they are rewritten on every save and the
                            // linked game's win flags are left untouched.
                            if (partpeure.partie_ref.RPARTI_FG_PARTIE_1 == Constant.FG_PERDANT)
                            {
                                // Player 1 won, so player 2 (INS_INSC_ID, LIC_LIC_ID) is the loser
                                // and moves into slot 1. If that player forfeited, the linked game
                                // gets PARTI_BL_FORFAIT and PARTI_BL_FORFAIT_J1 set to 1.
                                // Otherwise only PARTI_BL_FORFAIT_J1 goes back to 0, and
                                // PARTI_BL_FORFAIT keeps its value.
                                if (tabpart.partie.PARTI_BL_GAGNE1 == 1)
                                {
                                    partpeure.INSC_ID = tabpart.INS_INSC_ID;
                                    partpeure.partie.LIC_ID = tabpart.partie.LIC_LIC_ID;
                                    if (tabpart.partie.PARTI_BL_FORFAIT_J2 == 1)
                                    {
                                        partpeure.partie.PARTI_BL_FORFAIT = 1;
                                        partpeure.partie.PARTI_BL_FORFAIT_J1 = 1;
                                    }
                                    else
                                    {
                                        partpeure.partie.PARTI_BL_FORFAIT_J1 = 0;
                                    }
                                }
                                else if (tabpart.partie.PARTI_BL_GAGNE2 != 1)
                                {
                                    // No winner has been entered, so slot 1 is set to absent and
                                    // the linked game's two win flags are cleared.
                                    partpeure.INSC_ID = Constant.INSC_ABSENT_ID;
                                    partpeure.partie.LIC_ID = Constant.INSC_ABSENT_ID;
                                    partpeure.partie.PARTI_BL_GAGNE1 = 0;
                                    partpeure.partie.PARTI_BL_GAGNE2 = 0;
                                }
                                else
                                {
                                    // Player 2 won, so player 1 is the loser. That player's J1
                                    // forfeit is carried into slot 1 in the same way.
                                    partpeure.INSC_ID = tabpart.INSC_ID;
                                    partpeure.partie.LIC_ID = tabpart.partie.LIC_ID;
                                    if (tabpart.partie.PARTI_BL_FORFAIT_J1 == 1)
                                    {
                                        partpeure.partie.PARTI_BL_FORFAIT = 1;
                                        partpeure.partie.PARTI_BL_FORFAIT_J1 = 1;
                                    }
                                    else
                                    {
                                        partpeure.partie.PARTI_BL_FORFAIT_J1 = 0;
                                    }
                                }
                            }
                            else if (partpeure.partie_ref.RPARTI_FG_PARTIE_1 == Constant.FG_GAGNANT)
                            {
                                if (tabpart.partie.PARTI_BL_GAGNE1 == 1)
                                {
                                    // If the winner slot already holds the same registration and
                                    // licence, the linked game is left as it is, which keeps any
                                    // result already entered for it. For example, re-saving a game
                                    // with an unchanged winner keeps the next game's score.
                                    if (partpeure.INSC_ID == tabpart.INSC_ID && partpeure.partie.LIC_ID == tabpart.partie.LIC_ID)
                                    {
                                        continue;
                                    }
                                    // A different winner moves in, so both win flags of the linked
                                    // game are reset to 0 because its earlier result no longer
                                    // applies. Only games fed directly by this one change; games
                                    // further along keep their slots and flags.
                                    partpeure.INSC_ID = tabpart.INSC_ID;
                                    partpeure.partie.LIC_ID = tabpart.partie.LIC_ID;
                                    partpeure.partie.PARTI_BL_GAGNE1 = 0;
                                    partpeure.partie.PARTI_BL_GAGNE2 = 0;
                                }
                                else if (tabpart.partie.PARTI_BL_GAGNE2 != 1)
                                {
                                    // No winner has been entered, so the winner slot is emptied
                                    // and its game's result flags are cleared.
                                    partpeure.INSC_ID = Constant.INSC_ABSENT_ID;
                                    partpeure.partie.LIC_ID = Constant.INSC_ABSENT_ID;
                                    partpeure.partie.PARTI_BL_GAGNE1 = 0;
                                    partpeure.partie.PARTI_BL_GAGNE2 = 0;
                                }
                                else
                                {
                                    // Player 2 won, so the same skip-or-reset is done with
                                    // INS_INSC_ID and LIC_LIC_ID.
                                    if (partpeure.INSC_ID == tabpart.INS_INSC_ID && partpeure.partie.LIC_ID == tabpart.partie.LIC_LIC_ID)
                                    {
                                        continue;
                                    }
                                    partpeure.INSC_ID = tabpart.INS_INSC_ID;
                                    partpeure.partie.LIC_ID = tabpart.partie.LIC_LIC_ID;
                                    partpeure.partie.PARTI_BL_GAGNE1 = 0;
                                    partpeure.partie.PARTI_BL_GAGNE2 = 0;
                                }
                            }
                        }
                        // Slot 2 mirrors slot 1 but writes INS_INSC_ID, LIC_LIC_ID and the J2
                        // forfeit flag of the linked game. The same tableau_partie may already
                        // have had its slot 1 set by the loop above.
                        foreach (tableau_partie partpsuiv in listpartpsuivPrec)
                        {
                            if (partpsuiv.partie_ref.RPARTI_FG_PARTIE_2 == Constant.FG_PERDANT)
                            {
                                if (tabpart.partie.PARTI_BL_GAGNE1 == 1)
                                {
                                    // Player 2 lost, so that player goes into slot 2, and a J2
                                    // forfeit in this game becomes PARTI_BL_FORFAIT_J2 of the
                                    // linked game.
                                    partpsuiv.INS_INSC_ID = tabpart.INS_INSC_ID;
                                    partpsuiv.partie.LIC_LIC_ID = tabpart.partie.LIC_LIC_ID;
                                    if (tabpart.partie.PARTI_BL_FORFAIT_J2 == 1)
                                    {
                                        partpsuiv.partie.PARTI_BL_FORFAIT = 1;
                                        partpsuiv.partie.PARTI_BL_FORFAIT_J2 = 1;
                                    }
                                    else
                                    {
                                        partpsuiv.partie.PARTI_BL_FORFAIT_J2 = 0;
                                    }
                                }
                                else if (tabpart.partie.PARTI_BL_GAGNE2 != 1)
                                {
                                    partpsuiv.INS_INSC_ID = Constant.INSC_ABSENT_ID;
                                    partpsuiv.partie.LIC_LIC_ID = Constant.INSC_ABSENT_ID;
                                    partpsuiv.partie.PARTI_BL_GAGNE1 = 0;
                                    partpsuiv.partie.PARTI_BL_GAGNE2 = 0;
                                }
                                else
                                {
                                    // Player 1 lost, so a J1 forfeit in this game becomes the J2
                                    // forfeit of the linked game, because the player now sits in
                                    // slot 2 there.
                                    partpsuiv.INS_INSC_ID = tabpart.INSC_ID;
                                    partpsuiv.partie.LIC_LIC_ID = tabpart.partie.LIC_ID;
                                    if (tabpart.partie.PARTI_BL_FORFAIT_J1 == 1)
                                    {
                                        partpsuiv.partie.PARTI_BL_FORFAIT = 1;
                                        partpsuiv.partie.PARTI_BL_FORFAIT_J2 = 1;
                                    }
                                    else
                                    {
                                        partpsuiv.partie.PARTI_BL_FORFAIT_J2 = 0;
                                    }
                                }
                            }
                            else if (partpsuiv.partie_ref.RPARTI_FG_PARTIE_2 == Constant.FG_GAGNANT)
                            {
                                if (tabpart.partie.PARTI_BL_GAGNE1 == 1)
                                {
                                    // If the winner slot 2 already holds the same registration and
                                    // licence, it is skipped so the linked game keeps its result.
                                    if (partpsuiv.INS_INSC_ID == tabpart.INSC_ID && partpsuiv.partie.LIC_LIC_ID == tabpart.partie.LIC_ID)
                                    {
                                        continue;
                                    }
                                    partpsuiv.INS_INSC_ID = tabpart.INSC_ID;
                                    partpsuiv.partie.LIC_LIC_ID = tabpart.partie.LIC_ID;
                                    partpsuiv.partie.PARTI_BL_GAGNE1 = 0;
                                    partpsuiv.partie.PARTI_BL_GAGNE2 = 0;
                                }
                                else if (tabpart.partie.PARTI_BL_GAGNE2 != 1)
                                {
                                    // No winner has been entered, so slot 2 is set to absent and
                                    // the linked game's win flags are cleared.
                                    partpsuiv.INS_INSC_ID = Constant.INSC_ABSENT_ID;
                                    partpsuiv.partie.LIC_LIC_ID = Constant.INSC_ABSENT_ID;
                                    partpsuiv.partie.PARTI_BL_GAGNE1 = 0;
                                    partpsuiv.partie.PARTI_BL_GAGNE2 = 0;
                                }
                                else
                                {
                                    if (partpsuiv.INS_INSC_ID == tabpart.INS_INSC_ID && partpsuiv.partie.LIC_LIC_ID == tabpart.partie.LIC_LIC_ID)
                                    {
                                        continue;
                                    }
                                    partpsuiv.INS_INSC_ID = tabpart.INS_INSC_ID;
                                    partpsuiv.partie.LIC_LIC_ID = tabpart.partie.LIC_LIC_ID;
                                    partpsuiv.partie.PARTI_BL_GAGNE1 = 0;
                                    partpsuiv.partie.PARTI_BL_GAGNE2 = 0;
                                }
                            }
                        }
                    }
                }
                // Only a failed SavetableaupartieFromBean fills msgerror. Throwing here routes it
                // to the ApplicationException catch.
                if (!String.IsNullOrWhiteSpace(msgerror))
                {
                    throw new ApplicationException(msgerror);
                }
                // One SaveChanges commits the saved games, the registration updates and the
                // linked-game changes together.
                bdd.SaveChanges();
                wOut = WorkDoneNoData.OK;
            }
            catch (ApplicationException ex)
            {
                // GetBaseException returns the innermost exception, so the reported message is
                // that of the root cause.
                wOut = WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (UpdateException ex)
            {
                // UpdateException and the general catch both report DAO_ERROR. Exception has to
                // stay last, because C# rejects a catch placed after one for a base type.
                wOut = WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                wOut = WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            return wOut;

        }

        /// <summary>
        /// Empties a game: both slots on the tableau_partie and its partie become
        /// Constant.INSC_ABSENT_ID, all win and forfeit flags become 0, scores become null and
        /// PARTI_BL_NONJOUEE becomes 0. It only changes the entities, and saving is left to the
        /// caller.
        /// </summary>
        public static void ResetPartie(tableau_partie tabpart)
        {
            tabpart.INSC_ID = Constant.INSC_ABSENT_ID;
            tabpart.INS_INSC_ID = Constant.INSC_ABSENT_ID;
            tabpart.partie.LIC_ID = Constant.INSC_ABSENT_ID;
            tabpart.partie.LIC_LIC_ID = Constant.INSC_ABSENT_ID;
            tabpart.partie.PARTI_BL_GAGNE1 = 0;
            tabpart.partie.PARTI_BL_GAGNE2 = 0;
            tabpart.partie.PARTI_BL_FORFAIT = 0;
            tabpart.partie.PARTI_BL_FORFAIT_J1 = 0;
            tabpart.partie.PARTI_BL_FORFAIT_J2 = 0;
            tabpart.partie.PARTI_NB_POINT1 = null;
            tabpart.partie.PARTI_NB_POINT2 = null; 
            tabpart.partie.PARTI_BL_NONJOUEE = 0;
        }

        /*Vérification que les 2 tableau_parties sont vides pour un niveau*/
        public static Boolean NiveauVide(miteroEntities bdd, niveau niveau)
        {
            // Returns false at the first game that has either slot occupied. A level with no games
            // counts as empty, and the reversed order does not change the result.
            foreach (tableau_partie tabpart in niveau.tableau_parties.Reverse())
            {
                if (tabpart.INSC_ID != Constant.INSC_ABSENT_ID || tabpart.INS_INSC_ID != Constant.INSC_ABSENT_ID)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true as soon as one game of the level has slot 1 or slot 2 flagged with the
        /// literal "P". A level with no games returns false.
        /// </summary>
        private static Boolean isNiveauLoser(miteroEntities bdd, niveau niveau)
        {
            foreach (tableau_partie tabpart in niveau.tableau_parties)
            {
                if (tabpart.partie_ref.RPARTI_FG_PARTIE_1 == "P" || tabpart.partie_ref.RPARTI_FG_PARTIE_2 == "P")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when the win flags, the forfeit flag and both per-player forfeit flags add
        /// up to 0. Only the two per-player flags are null-checked, with null counted as 0, while
        /// the other three are cast directly. For example, 0, 0, 0, null, 1 sums to 1, so the game
        /// counts as played.
        /// </summary>
        private static Boolean Partienonjouee(partie part)
        {
            int gagne1 = (int)part.PARTI_BL_GAGNE1;
            int gagne2 = (int)part.PARTI_BL_GAGNE2;
            int forfait = (int)part.PARTI_BL_FORFAIT;
            int forfaitJ1 = 0;
            if (part.PARTI_BL_FORFAIT_J1 != null)
            {
                forfaitJ1 = (int)part.PARTI_BL_FORFAIT_J1;
            }
            int forfaitJ2 = 0;
            if (part.PARTI_BL_FORFAIT_J2 != null)
            {
                forfaitJ2 = (int)part.PARTI_BL_FORFAIT_J2;
            }
            if ((gagne1 + gagne2 + forfait + forfaitJ1 + forfaitJ2) == 0)
            {
                return true;
            }
            return false;

        }
        #endregion méthode 

    }
}
