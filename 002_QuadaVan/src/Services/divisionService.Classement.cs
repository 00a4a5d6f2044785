/*
 * Reads, creates, prunes and computes the ranking rows of a poule, as part of the static
 * divisionService class. GetclassementBeanOfpoule turns the classement entities of a poule into
 * classementBean objects ordered by position in the poule. GenerateclassementOfpoule and
 * CleanclassementOfpoule add missing rows and remove surplus ones in the miteroEntities context,
 * each saving once at the end, and both use HasRankingforpoule to test whether a licencie already
 * has a row for the poule's TAB_ID. CalculClassement works on beans only: it totals match points,
 * ranks by them, breaks ties and then recounts the poule totals, writing nothing to the database.
 * Database errors come back as a DAO_ERROR result carrying the innermost exception's message
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System.Runtime.Serialization.Json;
using System.Security.AccessControl;
using System.Xml.Serialization;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        #region paneClassement
        public static WorkDone<IEnumerable<classementBean>> GetclassementBeanOfpoule(poule poule)
        {
            WorkDone<IEnumerable<classementBean>> result = null;
            try
            {
                // CLST_BL_MANUAL maps 0 to false and any other value to true. Positionpoule is the
                // INSC_NB_RANG_POULE of the first inscription of the same poule whose player has
                // the same LIC_ID, or 0 when none matches. LbclubCorpo is filled only when both
                // the club and the corporate club exist. Each bean starts as Unchanged.
                var classementPoule = poule.classements
                    .Select(clst => new classementBean
                    {
                        ID = clst.CLST_ID,                       
                        classementManuel = clst.CLST_BL_MANUAL==0?false:true,
                        licencieID = clst.LIC_ID.Value,                        
                        Positionpoule = clst.poule.inscriptions.Where(insc => insc.joueur.LIC_ID == clst.LIC_ID).Select(insc => insc.INSC_NB_RANG_POULE).FirstOrDefault(),
                        classement= clst.CLST_NB_RANG,
                        NbmanchesLoose = clst.CLST_NB_PERDUES.GetValueOrDefault(),
                        NbmanchesWin = clst.CLST_NB_GAGNE.GetValueOrDefault(),
                        NbpartieWin = clst.CLST_NB_VICTOIRE.GetValueOrDefault(),
                        NbpartieLoose = clst.CLST_NB_DEFAITE.GetValueOrDefault(),
                        NbPointsWin = clst.CLST_NB_POINTS.GetValueOrDefault(),
                        NbPointsLoose = clst.CLST_NB_PENALITE.GetValueOrDefault(),                       
                        Forfait = clst.CLST_RANG_FORFAIT,
                        Nom = clst.licencie.PERS_LB_NOM,
                        Prenom = clst.licencie.PERS_LB_PRENOM,                        
                        Lbclub = clst.licencie.club != null ? clst.licencie.club.CLUB_LB_COURT : null,
                        LbclubCorpo = clst.licencie.club != null && clst.licencie.club_CORPO != null ? clst.licencie.club_CORPO.CLUB_LB_COURT : null,
						BeanState =BeanState.Unchanged
                    })
                    .OrderBy(bean => bean.Positionpoule);
                // BuildOk receives the unevaluated query. The projection, including LIC_ID.Value,
                // runs only when the caller enumerates the result.
                result = WorkDone<IEnumerable<classementBean>>.BuildOk(classementPoule);
            }
            catch (Exception e)
            {
                result = WorkDone<IEnumerable<classementBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            return result;
        }
        #endregion
        #region Other
        /// <summary>
        /// Adds a classement for each inscription whose licencie has none for the poule's TAB_ID.
        /// Each new row gets a fresh id from IdentityService and is linked both to the poule and to
        /// the context, and all new rows are written by one SaveChanges.
        /// </summary>
        public static WorkDoneNoData GenerateclassementOfpoule(miteroEntities bdd, poule poule)
        {
            WorkDoneNoData result = null;
            try
            {

                // A null poule returns OK with nothing done.
                if (poule != null)
                {

                    // ClientWins reloads the tracked classement entities from the store but keeps
                    // property changes made locally, which the next SaveChanges then sends.
                    bdd.Refresh(System.Data.Objects.RefreshMode.ClientWins, bdd.classements);

                    int licnbr = 1;
                    foreach (inscription ins in poule.inscriptions)
                    {

                        if (!HasRankingforpoule(poule, ins.joueur.licencie))
                        {
                            classement cl = new classement();
                            cl.CLST_ID = IdentityService.GetIdClassement();
                            cl.TAB_ID = poule.TAB_ID;
                            cl.LIC_ID = ins.joueur.LIC_ID;
                            poule.classements.Add(cl);                            
                            
                            bdd.classements.AddObject(cl);
                            licnbr++;                            
                        }
                    }

                    bdd.SaveChanges();
                }
                result = WorkDoneNoData.OK;
            }
            catch (Exception e)
            {
                result = WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            return result;
        }
        /// <summary>
        /// True when the licencie has at least one classement whose TAB_ID equals the poule's
        /// TAB_ID. The test compares TAB_ID only, not the poule itself.
        /// </summary>
        public static bool HasRankingforpoule(poule poule, licencie licencie)
        {
            bool result;
            result =
                licencie.classements
                    .Where(classe => classe.TAB_ID == poule.TAB_ID).Count() == 0 ? false : true;
            return result;

        }
        /// <summary>
        /// For each inscribed player that has one, keeps the first classement carrying the poule's
        /// TAB_ID. Every other classement of the poule is deleted through Deleteclassement before a
        /// single SaveChanges, so rows of players no longer inscribed are removed.
        /// </summary>
        public static WorkDoneNoData CleanclassementOfpoule(miteroEntities bdd, poule poule)
        {
            WorkDoneNoData result = null;
            try
            {

                List<classement> oldclassements = new List<classement>();
                foreach (inscription ins in poule.inscriptions)
                {
                    if (HasRankingforpoule(poule, ins.joueur.licencie))
                    {
                        oldclassements.Add(ins.joueur.licencie.classements.Where(cl => cl.TAB_ID == poule.TAB_ID).FirstOrDefault());
                    }

                }

                // Except yields the poule's rows that are not in the kept list, without
                // duplicates. ToList fixes that set before deleting, so the deletions cannot
                // change what the loop walks over.
                List<classement> todel = poule.classements.Except(oldclassements).ToList();


                foreach (classement c in todel)
                {
                    Deleteclassement(bdd, c, true);
                }

                bdd.SaveChanges();

                result = WorkDoneNoData.OK;
            }
            catch (Exception e)
            {
                result = WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            return result;
        }

        /// <summary>
        /// Ranks the beans of one poule from its parties, in place. With classementManuel every
        /// existing classement value is kept, while all counters are still recomputed. The steps
        /// depend on this order: normalise "-0" sets, reset counters, total match points, rank by
        /// total, break ties, then recount the poule totals.
        /// </summary>
        public static void CalculClassement(List<tableaupartieBean> partiesList, List<classementBean> classementsList, bool classementManuel)
        {
            for(int i = 0; i < partiesList.Count; i++)
            {
                // A set entered as "-0" is given the number -1, keeping a minus sign that a
                // numeric 0 cannot hold.
                if (partiesList[i].Strmanche1 == "-0")
                {
                    partiesList[i].manche1 = -1;
                }
                if (partiesList[i].Strmanche2 == "-0")
                {
                    partiesList[i].manche2 = -1;
                }
                if (partiesList[i].Strmanche3 == "-0")
                {
                    partiesList[i].manche3 = -1;
                }
                if (partiesList[i].Strmanche4 == "-0")
                {
                    partiesList[i].manche4 = -1;
                }
                if (partiesList[i].Strmanche5 == "-0")
                {
                    partiesList[i].manche5 = -1;
                }
                if (partiesList[i].Strmanche6 == "-0")
                {
                    partiesList[i].manche6 = -1;
                }
                if (partiesList[i].Strmanche7 == "-0")
                {
                    partiesList[i].manche7 = -1;
                }
            }
            // Counters start again from zero and, in automatic mode, every classement starts at 1.
            // Every bean is marked Modified whether or not a value changes.
            foreach (classementBean bean in classementsList)
            {
                bean.NbpartieLoose = 0;
                bean.NbmanchesWin = 0;
                bean.NbmanchesLoose = 0;
                bean.NbPointsWin = 0;
                bean.NbPointsLoose = 0;
                bean.NbPointTotal = 0;
                bean.NbPointTotalPartieEquality = 0;
                if (!classementManuel)
                {

                    bean.classement = 1;
                }
                bean.BeanState = BeanState.Modified;
            }
            foreach (tableaupartieBean item in partiesList)
            {
                // Parties with no winner yet add no points and are left out of countPlay below.
                if (!item.Isjoueur1Win && !item.Isjoueur2Win)
                {
                    continue;
                }
                try
                {
                    // The winner gets 2 points, the loser 1, or 0 when either side forfeited.
                    var classement1bean = classementsList.FirstOrDefault(b => b.licencieID == (item.Isjoueur1Win ? item.idjoueur1 : item.idjoueur2));
                    var classement2bean = classementsList.FirstOrDefault(b => b.licencieID == (item.Isjoueur1Win ? item.idjoueur2 : item.idjoueur1));
                    if (classement1bean != null && classement2bean != null)
                    {
                        classement1bean.NbPointTotal += 2;
                        classement2bean.NbPointTotal += ((item.IsForfait1 || item.IsForfait2) ? 0 : 1);
                    }
                }
                catch
                {
                    // Any error in the lookup is replaced by this generic exception without the
                    // original attached.
                    throw new Exception("erreur du calcul du nombre total de points");
                }
            }
            // Beans are grouped by match points, and the groups are visited from the highest total
            // down, with classement holding the next free rank. Example: totals 6, 4, 4, 2 give
            // rank 1, then 2 and 3 for the tied pair, then 4.
            var listResult = classementsList.GroupBy(obj => obj.NbPointTotal);
            // countPlay equals countTotalGame only when every party has a winner, and that
            // condition enables the head-to-head tie-break below.
            int countPlay = partiesList.Where(i => i.Isjoueur1Win || i.Isjoueur2Win).Count();
            int countTotalGame = partiesList.Count();
            int classement = 1;
            foreach (var g in listResult.OrderByDescending(obj => obj.Key))
            {
                if (g.Count()==1)
                {
                    if (!classementManuel)
                    {
                        g.FirstOrDefault().classement = classement;

                    }
                    classement++;
                }
                else if (g.Count() == 2)
                {
                    // Two tied players are separated by their direct party, the first one found
                    // between them in either order.
                    var classementDualId = g.Select(c=>c.licencieID).ToList();
                    var partieDual = partiesList.Where(item => (classementDualId.Contains(item.idjoueur1) && classementDualId.Contains(item.idjoueur2))).FirstOrDefault();
                    // When they never met, the rank counter is not advanced and both keep the
                    // classement they already had, which is 1 in automatic mode.
                    if (partieDual == null)
                        continue;//Si pas de partie entre les deux joueurs on dit que l'on ne joue pas
                    // The winner of the match between the two is ranked first.
                    long premierId = partieDual.Isjoueur2Win ? partieDual.idjoueur2 : partieDual.idjoueur1;
                    long secondId = partieDual.Isjoueur2Win ? partieDual.idjoueur1 : partieDual.idjoueur2;
                    // Both totals come from the same group. With equal non-zero totals, the
                    // head-to-head winner gets the current rank only when all parties are played;
                    // otherwise both get null. Example: both on 4 with everything played gives the
                    // winner 2 and the loser 3, while one unplayed party gives both null. A total
                    // of 0 gives null.
                    int nbrPointJoueur1 = classementsList.First(i => i.licencieID == premierId).NbPointTotal;
                    int nbrPointJoueur2 = classementsList.First(i => i.licencieID == secondId).NbPointTotal;
                    if (!classementManuel)
                    {
                        if (nbrPointJoueur1 != 0)
                        {
                            if (nbrPointJoueur1 != nbrPointJoueur2)
                            {
                                classementsList.First(i => i.licencieID == premierId).classement = classement;
                            }//Premier classé
                            else if (countPlay == countTotalGame) //désactivation du départage partie gagnée si toutes les parties ne sont pas joués
                            {
                                classementsList.First(i => i.licencieID == premierId).classement = classement;
                            }//Premier classé départage par partie gagnée
                            else
                            {
                                classementsList.First(i => i.licencieID == premierId).classement = null;
                            }
                            //Départage impossible
                        }
                        else
                        { classementsList.First(i => i.licencieID == premierId).classement = null; }//Joueur sans point
                    }
                    // The counter moves past both places even when a null was written, so the next
                    // group starts two places lower.
                    classement++;
                    if (!classementManuel)
                    {
                        if (nbrPointJoueur2 != 0)
                        {
                            if (nbrPointJoueur1 != nbrPointJoueur2)
                            {
                                classementsList.First(i => i.licencieID == secondId).classement = classement;
                            }//Second classé
                            else if (countPlay == countTotalGame) //désactivation du départage partie gagnée si toutes les parties ne sont pas joués
                            {
                                classementsList.First(i => i.licencieID == secondId).classement = classement;
                            }//Second classé départage par partie gagnée
                            else
                            {
                                classementsList.First(i => i.licencieID == secondId).classement = null;
                            }
                            //Départage impossible
                        }
                        else
                        {
                            classementsList.First(i => i.licencieID == secondId).classement = null;
                        }//Joueur sans point
                    }
                    classement++;
                }
                else
                {
                    // Three or more tied players share the group's first rank, and the counter
                    // jumps by the group size. Example: three players on 6 points placed at 2 all
                    // get 2, and the next group starts at 5.
                    if (!classementManuel)
                    {
                        g.ToList().ForEach(b => b.classement = classement);
                    }
                    classement += g.Count();
                }
            }
            // Each group of three or more is ranked again by CalculClassementWithPointPartie,
            // given only the parties played between its own members.
            var liste = listResult.Where(g => g.Count() > 2);           
            foreach (var g in liste)
            {
                var stepId = g.Select(obj => obj.licencieID);
                var partieslist = partiesList.Where(t => stepId.Contains(t.idjoueur1) && stepId.Contains(t.idjoueur2));               
                CalculClassementWithPointPartie(partieslist.ToList(), g.ToList(),classementManuel);

            }
            // The tie-breaks count over the matches among the tied players only, so the totals of
            // the poule are counted last: matches won and lost, sets and points, forfeited matches
            // left out as FillclassementOfpoule does.
            foreach (classementBean bean in classementsList)
            {
                bean.NbpartieWin = 0;
                bean.NbpartieLoose = 0;
                bean.NbmanchesWin = 0;
                bean.NbmanchesLoose = 0;
                bean.NbPointsWin = 0;
                bean.NbPointsLoose = 0;
            }
            // Forfeited parties are skipped entirely. Parties without a winner still pass through
            // the set and score counters but add no win or loss.
            foreach (tableaupartieBean item in partiesList.Where(t => !t.IsForfait1 && !t.IsForfait2))
            {
                foreach (classementBean bean in classementsList.Where(b => b.licencieID == item.idjoueur1 || b.licencieID == item.idjoueur2))
                {
                    if (item.Isjoueur1Win || item.Isjoueur2Win)
                    {
                        // gagne is true for the bean of the winning side and false for the other
                        // player of the party.
                        bool gagne = bean.licencieID == (item.Isjoueur1Win ? item.idjoueur1 : item.idjoueur2);
                        bean.NbpartieWin += gagne ? 1 : 0;
                        bean.NbpartieLoose += gagne ? 0 : 1;
                    }
                    CalculateMancheWinLoose(bean, item);
                    CalculateMancheScoreWinLoose(bean, item);
                }
            }
        }
        #endregion
    }
}
