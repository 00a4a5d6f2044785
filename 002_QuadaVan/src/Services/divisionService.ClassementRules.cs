/*
 * Ranks the players of a division by shifting each classementBean's classement through a cascade
 * of tie-breakers. CalculClassementWithPointPartie scores match wins and then orders the score
 * groups. A tie of two is settled by the players' direct match. A tie of three or more first gets
 * the group's top place and is then re-ranked using only the matches among its members. That
 * re-ranking recurses into the same method when the group splits further, or, when all are tied,
 * goes on to the ratio of sets won to lost and then to the ratio of points won to lost. classement
 * only ever has offsets added to it, so each level adds a position inside the place given above
 * it; when classementManuel is true the counters are still computed but classement is left
 * unchanged.
 */
using Newtonsoft.Json;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        /// <summary>
        /// Example: totals 6, 4, 4, 4, 2 give the groups {6}, {4,4,4} and {2}. The 6 gets +0 and
        /// each 4 gets +1, which leaves incClassement at 4, so the 2 gets +4. The recursive call
        /// then adds 0, 1 or 2 to the three-way group on top of its +1.
        /// </summary>
        private static void CalculClassementWithPointPartie(List<tableaupartieBean> partiesList, List<classementBean> classementsList, bool classementManuel)
        {
            foreach (classementBean cl in classementsList)
            {
                // Only NbPointTotalPartieEquality is recomputed in this method. NbPointsWin and
                // NbPointsLoose are not zeroed in CalculClassementWithRatioPoint, so this is where
                // they are reset before that method passes them to CalculateMancheScoreWinLoose.
                cl.NbPointTotalPartieEquality = 0;
                cl.NbpartieWin = 0;
                cl.NbpartieLoose = 0;
                cl.NbmanchesWin = 0;
                cl.NbmanchesLoose = 0;
                cl.NbPointsWin = 0;
                cl.NbPointsLoose = 0;
            }
            foreach (var item in partiesList)
            {
                // A partie with neither win flag set gives no points to either player.
                if (item.Isjoueur1Win || item.Isjoueur2Win)
                {
                    // The winner gets 2 points. The loser gets 1, or 0 when either side forfeited. A
                    // played match gives 2 and 1; a forfeit gives 2 and 0.
                    classementsList.First(c => c.ID == (item.Isjoueur1Win ? item.joueur1classementId : item.joueur2classementId)).NbPointTotalPartieEquality += 2;
                    // cl2 is the loser, found by taking the opposite side of the same win flag.
                    classementBean cl2 = classementsList.First(c => c.ID == (item.Isjoueur1Win ? item.joueur2classementId : item.joueur1classementId));
                    cl2.NbPointTotalPartieEquality += item.IsForfait1 || item.IsForfait2 ? 0 : 1;
                }
            }
            // Players with equal totals share a group. Groups are walked from the highest total
            // down, and incClassement counts the places already handed out.
            var classementGrouper = classementsList.GroupBy(obj => obj.NbPointTotalPartieEquality);
            int incClassement = 0;
            foreach (var classementsEquality in classementGrouper.OrderByDescending(obj => obj.Key))
            {
                // GroupBy never yields an empty group, so this branch means exactly one player,
                // who takes the next place.
                if (classementsEquality.Count() <= 1)
                {
                    if (!classementManuel)
                        classementsEquality.FirstOrDefault().classement = classementsEquality.FirstOrDefault().classement + incClassement;
                    // incClassement is advanced even when classementManuel is true, so places are
                    // counted the same way in both modes.
                    incClassement++;
                }
                else
                {
                    // The two tied players must have a match against each other. Without one,
                    // partieDual is null and the lines below throw. The winner of that match is
                    // placed first.
                    if (classementsEquality.Count() == 2)
                    {
                        var classementDualId = classementsEquality.Select(c => c.ID).ToList();
                        var partieDual = partiesList.Where(item => classementDualId.Contains((long)(item.joueur1classementId)) && classementDualId.Contains((long)(item.joueur2classementId))).FirstOrDefault();
                        // When joueur2 did not win, joueur1 is placed first, including a partie
                        // where neither win flag is set.
                        long? premierId = partieDual.Isjoueur2Win ? partieDual.joueur2classementId : partieDual.joueur1classementId;
                        long? secondId = partieDual.Isjoueur2Win ? partieDual.joueur1classementId : partieDual.joueur2classementId;
                        if (!classementManuel)
                            classementsList.First(c => c.ID == premierId).classement = classementsList.First(c => c.ID == premierId).classement + incClassement;
                        incClassement++;
                        if (!classementManuel)
                            classementsList.First(c => c.ID == secondId).classement = classementsList.First(c => c.ID == secondId).classement + incClassement;
                        incClassement++;
                    }
                    else
                    {
                        // Every member gets the first place of the group here; the loop below
                        // orders them among themselves from that place.
                        if (!classementManuel)
                            classementsEquality.ToList().ForEach(c => c.classement = c.classement + incClassement);
                        incClassement += classementsEquality.Count();
                    }
                }
            }
            // Groups of three or more are re-ranked using only the matches whose two players both
            // belong to the group. If the totals split into several groups, the same scoring is
            // rerun on the smaller group. If everyone tied as one group, the set ratio is used
            // instead, so the recursion never repeats on the same input.
            foreach (var group in classementGrouper.Where(g => g.ToList().Count() > 2))
            {
                var stepId = group.Select(obj => obj.ID);
                var partiesSubList = partiesList.Where(item => stepId.Contains((long)(item.joueur1classementId)) && stepId.Contains((long)(item.joueur2classementId)));
                if (classementGrouper.Count() > 1)
                    CalculClassementWithPointPartie(partiesSubList.ToList(), group.ToList(), classementManuel);
                else
                    CalculClassementWithRatioManche(partiesSubList.ToList(), group.ToList(), classementManuel);
            }
        }

        /// <summary>
        /// Second tie-breaker: ranks by the ratio of sets won to sets lost over the given matches,
        /// with the same placement rules as the match-point ranking.
        /// </summary>
        private static void CalculClassementWithRatioManche(List<tableaupartieBean> partiesList, List<classementBean> classementsList, bool classementManuel)
        {
            foreach (classementBean cl in classementsList)
            {
                cl.NbmanchesWin = 0;
                cl.NbmanchesLoose = 0;
            }
            // Each match is counted once for each of its two players, from that player's side.
            foreach (classementBean item in classementsList)
            {
                foreach (tableaupartieBean tpb in partiesList.Where(tp => tp.joueur1classementId == item.ID || tp.joueur2classementId == item.ID))
                {
                    CalculateMancheWinLoose(item, tpb);
                }
            }
            // When no set was lost the divisor is 1, so the key is the raw number of sets won. For
            // example, 6 won and 3 lost give 2.0, and 4 won and 0 lost give 4.0. Players share a
            // group only when their keys are exactly equal.
            var classementGrouper = classementsList.GroupBy(obj => obj.NbmanchesWin / (obj.NbmanchesLoose == 0 ? 1d : obj.NbmanchesLoose));
            int incClassement = 0;
            foreach (var classementsEquality in classementGrouper.OrderByDescending(obj => obj.Key))
            {
                if (classementsEquality.Count() <= 1)
                {
                    if (!classementManuel)
                        classementsEquality.FirstOrDefault().classement = classementsEquality.FirstOrDefault().classement + incClassement;
                    incClassement++;
                }
                else
                {
                    if (classementsEquality.Count() == 2)
                    {
                        var classementDualId = classementsEquality.Select(c => c.ID).ToList();
                        // The head-to-head pick works as in the match-point ranking: joueur1 is
                        // first unless joueur2 won.
                        var partieDual = partiesList.Where(item => classementDualId.Contains((long)(item.joueur1classementId)) && classementDualId.Contains((long)(item.joueur2classementId))).FirstOrDefault();
                        long? premierId = partieDual.Isjoueur2Win ? partieDual.joueur2classementId : partieDual.joueur1classementId;
                        long? secondId = partieDual.Isjoueur2Win ? partieDual.joueur1classementId : partieDual.joueur2classementId;
                        if (!classementManuel)
                            classementsList.First(c => c.ID == premierId).classement = classementsList.First(c => c.ID == premierId).classement + incClassement;
                        incClassement++;
                        if (!classementManuel)
                            classementsList.First(c => c.ID == secondId).classement = classementsList.First(c => c.ID == secondId).classement + incClassement;
                        incClassement++;
                    }
                    else
                    {
                        if(!classementManuel)
                            classementsEquality.ToList().ForEach(c => c.classement = c.classement + incClassement);
                        incClassement += classementsEquality.Count();
                    }
                }
            }
            foreach (var group in classementGrouper.Where(g => g.ToList().Count() > 2))
            {
                var stepId = group.Select(obj => obj.ID);
                var partiesSubList = partiesList.Where(item => stepId.Contains((long)(item.joueur1classementId)) && stepId.Contains((long)(item.joueur2classementId)));
                // A split sends the smaller group back to the match-point ranking; a full tie
                // moves on to the ratio of points.
                if (classementGrouper.Count() > 1)
                    CalculClassementWithPointPartie(partiesSubList.ToList(), group.ToList(), classementManuel);
                else
                    CalculClassementWithRatioPoint(partiesSubList.ToList(), group.ToList(), classementManuel);
            }
        }

        /// <summary>
        /// Last tie-breaker, by the ratio of points won to points lost. Unlike the other two it
        /// does not zero its counters first.
        /// </summary>
        private static void CalculClassementWithRatioPoint(List<tableaupartieBean> partiesList, List<classementBean> classementsList, bool classementManuel)
        {
            foreach (classementBean item in classementsList)
            {
                foreach (tableaupartieBean tpb in partiesList.Where(tp => tp.joueur1classementId == item.ID || tp.joueur2classementId == item.ID))
                {
                    CalculateMancheScoreWinLoose(item, tpb);
                }
            }
            // The key has the same shape as the set ratio: zero points lost is treated as a
            // divisor of 1.
            var classementGrouper = classementsList.GroupBy(obj => obj.NbPointsWin / (obj.NbPointsLoose == 0 ? 1d : obj.NbPointsLoose));
            int incClassement = 0;
            foreach (var classementsEquality in classementGrouper.OrderByDescending(obj => obj.Key))
            {
                if (classementsEquality.Count() <= 1)
                {
                    if (!classementManuel)
                        classementsEquality.FirstOrDefault().classement = classementsEquality.FirstOrDefault().classement + incClassement;
                    incClassement++;
                }
                else
                {
                    if (classementsEquality.Count() == 2)
                    {
                        var classementDualId = classementsEquality.Select(c => c.ID).ToList();
                        var partieDual = partiesList.Where(item => classementDualId.Contains((long)(item.joueur1classementId)) && classementDualId.Contains((long)(item.joueur2classementId))).FirstOrDefault();
                        long? premierId = partieDual.Isjoueur2Win ? partieDual.joueur2classementId : partieDual.joueur1classementId;
                        long? secondId = partieDual.Isjoueur2Win ? partieDual.joueur1classementId : partieDual.joueur2classementId;
                        if (!classementManuel)
                            classementsList.First(c => c.ID == premierId).classement = classementsList.First(c => c.ID == premierId).classement + incClassement;
                        incClassement++;
                        if (!classementManuel)
                            classementsList.First(c => c.ID == secondId).classement = classementsList.First(c => c.ID == secondId).classement + incClassement;
                        incClassement++;
                    }
                    else
                    {
                        if(!classementManuel)
                        {
                            // With no tie-breaker left, a group of three or more players who are
                            // still equal is given no place. When classementManuel is true,
                            // incClassement is not advanced here; classement is never changed in
                            // that mode, so this has no effect.
                            classementsEquality.ToList().ForEach(c => c.classement = null);
                            incClassement += classementsEquality.Count();
                        }
                    }
                }
            }
            // Only a split recurses, back to the match-point ranking; a full tie ends the cascade
            // here.
            foreach (var group in classementGrouper.Where(g => g.ToList().Count() > 2))
            {
                var stepId = group.Select(obj => obj.ID);
                var partiesSubList = partiesList.Where(item => stepId.Contains((long)(item.joueur1classementId)) && stepId.Contains((long)(item.joueur2classementId)));
                if (classementGrouper.Count() > 1)
                    CalculClassementWithPointPartie(partiesSubList.ToList(), group.ToList(), classementManuel);
            }
        }

        /// <summary>
        /// Adds the sets of one match to one player's set counters. The else branch serves joueur2,
        /// since the caller only passes matches in which the player is on one side or the other.
        /// </summary>
        private static void CalculateMancheWinLoose(classementBean cltb, tableaupartieBean tpb)
        {
            if (tpb.joueur1classementId == cltb.ID)
            {
                MancheWinOrLoose(tpb.manche1, cltb, true, tpb.IsManche1Negatif);
                MancheWinOrLoose(tpb.manche2, cltb, true, tpb.IsManche2Negatif);
                MancheWinOrLoose(tpb.manche3, cltb, true, tpb.IsManche3Negatif);
                // Sets 1 to 3 are always read, 4 and 5 only when NbManches is above 3, and 6 and 7
                // only when it is above 5. A five-set match therefore reads five fields, and a
                // seven-set match reads all seven.
                if (tpb.NbManches > 3)
                {
                    MancheWinOrLoose(tpb.manche4, cltb, true, tpb.IsManche4Negatif);
                    MancheWinOrLoose(tpb.manche5, cltb, true, tpb.IsManche5Negatif);
                    if (tpb.NbManches > 5)
                    {
                        MancheWinOrLoose(tpb.manche6, cltb, true, tpb.IsManche6Negatif);
                        MancheWinOrLoose(tpb.manche7, cltb, true, tpb.IsManche7Negatif);
                    }
                }
            }
            else
            {
                // The same reading with false, for the joueur2 side of the match.
                MancheWinOrLoose(tpb.manche1, cltb, false, tpb.IsManche1Negatif);
                MancheWinOrLoose(tpb.manche2, cltb, false, tpb.IsManche2Negatif);
                MancheWinOrLoose(tpb.manche3, cltb, false, tpb.IsManche3Negatif);
                if (tpb.NbManches > 3)
                {
                    MancheWinOrLoose(tpb.manche4, cltb, false, tpb.IsManche4Negatif);
                    MancheWinOrLoose(tpb.manche5, cltb, false, tpb.IsManche5Negatif);
                    if (tpb.NbManches > 5)
                    {
                        MancheWinOrLoose(tpb.manche6, cltb, false, tpb.IsManche6Negatif);
                        MancheWinOrLoose(tpb.manche7, cltb, false, tpb.IsManche7Negatif);
                    }
                }
            }

        }
    }
}
