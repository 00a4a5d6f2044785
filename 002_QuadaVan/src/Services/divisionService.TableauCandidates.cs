/*
 * Builds the ordered list of inscriptionBean entries that fill a tableau's slots. Entries come
 * from draw results, seeded inscriptions, poule classements or a stored tableau rank, and the
 * inscription whose id is Constant.INSC_ABSENT_ID pads unfilled slots.
 * SearchinscriptionBeanOftirageAuSort merges qualified draws and drawn seeds slot by slot, or,
 * when there are neither, places seeds and then poule-ranked players and pads up to the reference
 * player count. SearchinscriptionBeanOfOrgatableau lays inscriptions out by their stored rank, and
 * the last two methods forward to SearchinscriptionBean with fixed flags. Every result is wrapped
 * in WorkDone: OK with the list, or DAO_ERROR carrying the innermost exception's message.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        /// <summary>
        /// The slot count is tableau.tableau_ref.TABREF_NB_JOUEURS_REF. The presence of any
        /// qualified draw or drawn seed decides which of the two filling strategies below runs.
        /// </summary>
        public static WorkDone<IEnumerable<inscriptionBean>> SearchinscriptionBeanOftirageAuSort(miteroEntities bdd, tableau tableau)
        {
            // The shared list is replaced on every call, so afterwards it holds only the poule
            // labels found incomplete during this run.
            Global.GenerationTableau_PouleIncompletes = new List<string>();

            try
            {
                // Sorted ascending so that, with the seed list below, each slot compares only the
                // smallest remaining draw value and the smallest remaining seed position.
                List<tirage> listtirage = bdd.tirages.Where(tir => tir.TAB_ID == tableau.TAB_ID && tir.TIRAGE_BL_QUALIFIE == 1).OrderBy(tir => tir.TIRAGE_VALEUR).ToList();
                List<inscription> listinscriptions = tableau.inscriptions.Where(insc => insc.INSC_BL_TETE_SERIE == 1 && insc.INSC_BL_TIRAGE_TETE_SERIE == 1).OrderBy(insc => insc.INSC_TIRAGE_POS_TAB).ToList();

                // Ordering by POUL_CD fixes the mapping from a draw's column number to a poule:
                // column 1 is the first poule by code.
                IOrderedEnumerable<poule> lstPoules = tableau.poules.OrderBy(poul => poul.POUL_CD);

                // Only read in the fallback branch, when no poule classement supplies any player.
                IOrderedEnumerable<inscription> listinscrOrderBy = tableau.inscriptions.ToList().OrderBy(insc => insc.TOUR_ID);

                inscription oinscription = null;
                List<inscriptionBean> listinscriptionBeans = new List<inscriptionBean>();
                // A non-zero total selects the slot-by-slot merge; zero selects the
                // poule-classement strategy in the else branch.
                int nbtot = listtirage.Count() + listinscriptions.Count();
                if (nbtot > 0)
                {
                    // Slot i corresponds to position i + 1. A consumed draw or seed is removed
                    // from its list, so the minimums are recomputed on each pass.
                    for (int i = 0; i < tableau.tableau_ref.TABREF_NB_JOUEURS_REF; i++)
                    {
                        inscriptionBean oinscriptionBean = new inscriptionBean();
                        oinscription = null;

                        // 1) Atacher les têtes de séries issus du TIRAGE AU SORT
                        // 2) Atacher les têtes de séries issus de l'inscription
                        // 3) Pour chaque bassin, remonter les joueurs. On sélectionne la tête de série  en 1er passage
                        // 4) Quand plus de joueurs, on complète avec des places libres
                        int? tirageMin = listtirage.Min(tir => tir.TIRAGE_VALEUR);
                        int? teteSerieMin = listinscriptions.Min(insc => insc.INSC_TIRAGE_POS_TAB);
                        // The draw list owns the slot when its minimum is below the seed minimum
                        // or no seeds remain. Example with draws 1 and 3, seed 2 and three slots:
                        // slot 1 takes draw 1, slot 2 takes seed 2 (3 < 2 fails), and slot 3 takes
                        // draw 3 because the seed list is then empty.
                        if (tirageMin != null && (listinscriptions.Count() == 0 || tirageMin < teteSerieMin) && listtirage.Count() != 0)
                        {
                            if (tirageMin == (i + 1))
                            {
                                // Attacher les têtes de séries issus du TIRAGE AU SORT
                                tirage tirage = listtirage.Where(tir => tir.TIRAGE_VALEUR == tirageMin).FirstOrDefault();
                                // TIRAGE_NUM_COLONNE is 1-based, and a column beyond the poule
                                // count yields null, so no entry is added.
                                poule poule = lstPoules.ElementAtOrDefault(tirage.TIRAGE_NUM_COLONNE - 1);
                                if (poule != null)
                                {
                                    // TIRAGE_NUM_LIGNE selects the classement row whose rank
                                    // equals it.
                                    classement classmt = poule.classements.Where(clmt => clmt.CLST_NB_RANG == tirage.TIRAGE_NUM_LIGNE).FirstOrDefault();
                                    if (classmt != null)
                                    {
                                        // The player of a classement row is the poule's inscription of its licencié.
                                        oinscription = poule.inscriptions.Where(ok => classmt.CLST_NB_RANG != null && ok.joueur.LIC_ID == classmt.LIC_ID).FirstOrDefault();
                                        AddinscriptionToList(listinscriptionBeans, oinscription, tirage.TIRAGE_VALEUR);
                                    }
                                }
                                // The draw is removed even when no poule, row or player was found,
                                // so that slot then has no entry and the next pass moves on to the
                                // next draw value.
                                listtirage.Remove(tirage);
                            }
                            else
                            {
                                // The smallest draw belongs to a later slot, so this slot gets the
                                // absent inscription.
                                oinscription = bdd.inscriptions.Where(insc => insc.INSC_ID == Constant.INSC_ABSENT_ID).FirstOrDefault();
                                AddinscriptionToList(listinscriptionBeans, oinscription, i + 1);
                            }
                        }
                        else
                        {
                            // Attacher les têtes de séries issus de l'inscription
                            if (listinscriptions.Count() != 0 && teteSerieMin == (i + 1))
                            {
                                oinscription = listinscriptions.Where(ok => ok.INSC_TIRAGE_POS_TAB == teteSerieMin).FirstOrDefault();
                                // The seed's own INSC_TIRAGE_POS_TAB, which equals i + 1 here, is
                                // used as its position.
                                AddinscriptionToList(listinscriptionBeans, oinscription, oinscription.INSC_TIRAGE_POS_TAB);
                                listinscriptions.Remove(oinscription);
                            }
                            else
                            {
                                oinscription = bdd.inscriptions.Where(insc => insc.INSC_ID == Constant.INSC_ABSENT_ID).FirstOrDefault();
                                AddinscriptionToList(listinscriptionBeans, oinscription, i + 1);
                            }
                        }
                    }
                }
                else
                {
                    // Pour chaque bassin, remonter les joueurs. On sélectionne la tête de série  en 1er passage
                    int indice = 1;
                    int nbTotalJoueursRef = tableau.tableau_ref.TABREF_NB_JOUEURS_REF;

                    // Seeds come first, ordered by INSC_NB_RANG_TOUR, which is also used as their
                    // position.
                    List<inscription> listIsncriptionTDS = tableau.inscriptions.Where(insc => insc.INSC_BL_TETE_SERIE == 1).OrderBy(insc => insc.INSC_NB_RANG_TOUR).ToList();
                    // indice counts the entries added, and this loop stops once it passes the
                    // reference slot count.
                    while (listIsncriptionTDS.Count != 0 && (indice <= nbTotalJoueursRef))
                    {
                        oinscription = listIsncriptionTDS[0];
                        AddinscriptionToList(listinscriptionBeans, oinscription, oinscription.INSC_NB_RANG_TOUR);
                        indice++;
                        listIsncriptionTDS.Remove(oinscription);
                    }

                    Dictionary<int, List<inscription>> dico = new Dictionary<int, List<inscription>>();

                    foreach (poule pool in lstPoules)
                    {
                        foreach (classement clmt in pool.classements)
                        {
                            int there = 0;
                            // A null or non-positive rank is grouped under key 0, which later
                            // produces absent entries and marks the poule as incomplete.
                            if (clmt.CLST_NB_RANG != null && clmt.CLST_NB_RANG > 0)
                            {
                                there = (Int32)clmt.CLST_NB_RANG;
                            }
                            if (!dico.Keys.Contains(there))
                            {
                                dico[there] = new List<inscription>();
                            }
                            oinscription = null;
                            // A classement row whose licencié has no inscription in the poule adds
                            // nothing, although its key is still created.
                            oinscription = pool.inscriptions.Where(ok => ok.joueur.LIC_ID == clmt.LIC_ID).FirstOrDefault();
                            if (oinscription != null)
                            {
                                dico[there].Add(oinscription);
                            }
                        }
                    }

                    // traiter les autres inscrits pas encore sélectionnés
                    if (listinscrOrderBy.Count() != 0 && dico.Keys.Count() == 0)
                    {
                        foreach (inscription insc in listinscrOrderBy)
                        {
                            int number = 0;
                            // A null INSC_NM_CLASSEMENT ends up under key 1, since number goes
                            // from 0 to 1; a stored value of 0 goes under key 0.
                            if (insc.INSC_NM_CLASSEMENT == null)
                            {
                                number++;
                            }
                            else
                            {
                                number = insc.INSC_NM_CLASSEMENT.Value;
                            }
                            if (!dico.Keys.Contains(number))
                            {
                                dico[number] = new List<inscription>();
                            }
                            oinscription = insc;
                            if (oinscription != null)
                            {
                                dico[number].Add(oinscription);
                            }
                        }
                    }

                    // Key 0 is excluded by this filter, so unranked players only trigger absent
                    // entries below. The final sort at return time fixes the
                    // order, not the dictionary's.
                    IEnumerable<KeyValuePair<int, List<inscription>>> dicoResult = dico.Where(kv => kv.Key > 0);
                    foreach (KeyValuePair<int, List<inscription>> kv in dicoResult)
                    {
                        foreach (inscription inscr in kv.Value)
                        {
                            // Ranked players are positioned by INSC_NB_RANG_TOUR, while indice
                            // only counts entries, so that the absent positions below continue
                            // after them.
                            AddinscriptionToList(listinscriptionBeans, inscr, inscr.INSC_NB_RANG_TOUR);
                            indice++;
                        }
                    }

                    if (dico.Keys.Contains(0)) // traiter les joueurs pas affectés
                    {
                        foreach (inscription inscr in dico[0])
                        {
                            oinscription = bdd.inscriptions.Where(insc2 => insc2.INSC_ID == Constant.INSC_ABSENT_ID).FirstOrDefault();
                            // Each unranked player adds one absent entry at the next count, and
                            // its poule label is recorded once in the shared list.
                            AddinscriptionToList(listinscriptionBeans, oinscription, indice++);
                            if (!Global.GenerationTableau_PouleIncompletes.Contains(inscr.poule.POUL_LB)) Global.GenerationTableau_PouleIncompletes.Add(inscr.poule.POUL_LB);
                        }
                    }
                    // Pads with absent entries until the count reaches the reference total.
                    // Example: with 8 slots, 2 seeds and 4 ranked players, indice is 7, so absent
                    // entries go to positions 7 and 8.
                    while (indice <= nbTotalJoueursRef)
                    {
                        oinscription = bdd.inscriptions.Where(insc => insc.INSC_ID == Constant.INSC_ABSENT_ID).FirstOrDefault();
                        AddinscriptionToList(listinscriptionBeans, oinscription, indice++);
                    }
                }
                // Sorting by Positiontableau puts entries added in different phases into slot
                // order.
                return WorkDone<IEnumerable<inscriptionBean>>.BuildOk(listinscriptionBeans.OrderBy(i => i.Positiontableau).ToList());
            }
            catch (Exception e)
            {
                // Any failure, including a database error, becomes DAO_ERROR with the base
                // exception's message instead of propagating.
                return WorkDone<IEnumerable<inscriptionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }


        /// <summary>
        /// Walks the slots in order with a cursor over the inscriptions sorted by
        /// INSC_NM_RANG_TABLEAU, so the result is built in slot order and is not re-sorted.
        /// </summary>
        public static WorkDone<IEnumerable<inscriptionBean>> SearchinscriptionBeanOfOrgatableau(miteroEntities bdd, tableau tableau)
        {
            try
            {
                // A null or zero rank means the inscription is not placed in the tableau.
                List<inscription> lstInscr = tableau.inscriptions.Where(insc => insc.INSC_NM_RANG_TABLEAU != null && insc.INSC_NM_RANG_TABLEAU != 0).OrderBy(insc => insc.INSC_NM_RANG_TABLEAU).ToList();
                List<inscriptionBean> lstinscritBean = new List<inscriptionBean>();

                // With no ranked inscription or no tableau_ref, an OK result with an empty list is
                // returned.
                if (lstInscr.Count > 0 && tableau.tableau_ref != null)
                {
                    int nbrSeed = tableau.tableau_ref.TABREF_NB_JOUEURS_REF;
                    int ctr = 0;
                    for (int i = 0; i < nbrSeed; i++)
                    {
                        inscription inscr = null;
                        if (ctr < lstInscr.Count)
                        {
                            inscr = lstInscr[ctr];
                            // The cursor advances only on a match. Example with ranks 1 and 3 over
                            // 4 slots: slot 1 takes rank 1, slot 2 is absent, slot 3 takes rank 3
                            // and slot 4 is absent. A repeated rank never matches a later slot, so
                            // every slot after it is filled with absent entries.
                            if (inscr.INSC_NM_RANG_TABLEAU == (i + 1))
                            {
                                // la position est la même que l'inscrit dans la liste
                                AddinscriptionToList(lstinscritBean, inscr, null);
                                ctr++;
                            }
                            else
                            {
                                // la position est différente, compléter avec absent
                                inscr = bdd.inscriptions.Where(insc => insc.INSC_ID == Constant.INSC_ABSENT_ID).FirstOrDefault();
                                AddinscriptionToList(lstinscritBean, inscr, i + 1);
                            }

                        }
                        else
                        {
                            // Tout les inscrit ont été assigné, compléter avec absent
                            inscr = bdd.inscriptions.Where(insc => insc.INSC_ID == Constant.INSC_ABSENT_ID).FirstOrDefault();
                            AddinscriptionToList(lstinscritBean, inscr, i + 1);
                        }
                    }
                }

                return WorkDone<IEnumerable<inscriptionBean>>.BuildOk(lstinscritBean);
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<inscriptionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }


        public static WorkDone<IEnumerable<inscriptionBean>> SearchinscriptionBeanForclassement(miteroEntities bdd, tableau tableau)
        {
            // Forwards with the sixth argument false and the seventh true.
            return SearchinscriptionBean(bdd, tableau, null, false, null, false, true);
        }


        public static WorkDone<IEnumerable<inscriptionBean>> SearchTeteDeSerieinscriptionBean(miteroEntities bdd, tableau tableau)
        {
            // Same forwarding as SearchinscriptionBeanForclassement, except that the sixth
            // argument is true and the seventh is false.
            return SearchinscriptionBean(bdd, tableau, null, false, null, true, false);
        }
    }
}
