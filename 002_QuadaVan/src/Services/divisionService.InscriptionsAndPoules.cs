/*
 * Static service methods that load, check, delete and save tournament entries (inscriptions),
 * players (joueurs) and groups (poules) through one shared Entity Framework context passed in by
 * the caller. The search methods refresh entries from the database, choose a filtered and ordered
 * set from a tableau or a poule, and turn each entity into an inscriptionBean. ChecktourRules
 * compares a licence holder with a division's rules and returns every violation as one text. The
 * delete methods first detach a group entry from its matches, classement row and group ranks, then
 * remove it. Results and failures come back as WorkDone or WorkDoneNoData status objects instead
 * of exceptions, and a saveChange flag lets callers combine several changes into one SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Commons;
using System.Data;
using System.Data.Objects;
using System.Windows;
using QuadaVan.Properties;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        #region public methodes


         #region inscription
        /// <summary>
        /// With every filter off, the call reaches the last branch: all entries of the tableau,
        /// ordered by round rank, with unranked entries last.
        /// </summary>
        public static WorkDone<IEnumerable<inscriptionBean>> SearchinscriptionBean(miteroEntities bdd, tableau tableau)
        {
            return SearchinscriptionBean(bdd, tableau, null, false, null, false, false);
        }

        /// <summary>
        /// Returns the entries of the tableau that are not yet in a group and are not seeded, for
        /// use when groups are filled.
        /// </summary>
        public static WorkDone<IEnumerable<inscriptionBean>> SearchDispopouleinscriptionBean(miteroEntities bdd, tableau tableau)
        {
            return SearchinscriptionBean(bdd, tableau, null, true, null, false, false);
        }

        /// <summary>
        /// Returns the entries of one group, ordered by round rank.
        /// </summary>
        public static WorkDone<IEnumerable<inscriptionBean>> SearchinscriptionBean(miteroEntities bdd, poule poule, long? idtableau)
        {
            return SearchinscriptionBean(bdd, null, poule, false, idtableau, false, false);
        }

        /// <summary>
        /// The tableau is tested before the poule, and among the flags ispoule comes before
        /// isTeteDeSerie, which comes before isclassement. If both tableau and poule are null,
        /// listinscription stays null, the foreach throws, and the catch returns a DAO_ERROR
        /// result.
        /// </summary>
        public static WorkDone<IEnumerable<inscriptionBean>> SearchinscriptionBean(miteroEntities bdd, tableau tableau, poule poule, bool ispoule, long? idtableau, bool isTeteDeSerie, bool isclassement)
        {
            IEnumerable<inscription> listinscription = null;
            try
            {
                // The StoreWins refresh reloads inscription entities from the database over any
                // local values, so the filters below work on stored data.
                bdd.Refresh(RefreshMode.StoreWins, bdd.inscriptions);
                if (tableau != null)
                {
                    if (ispoule)
                    {
                        // An entry can go into a group only if it has no group id and its seed
                        // flag is not 1.
                        listinscription = tableau.inscriptions.Where(insc => !insc.POUL_ID.HasValue && insc.INSC_BL_TETE_SERIE != 1).OrderBy(insc => insc.INSC_NB_RANG_TOUR).AsEnumerable();
                    }
                    else if (isTeteDeSerie)
                    {
                        listinscription = tableau.inscriptions.Where(insc => insc.INSC_BL_TETE_SERIE == 1).OrderBy(insc => insc.INSC_NB_RANG_TOUR).AsEnumerable();
                    }
                    else if (isclassement)
                    {
                        // Entries with a classement come first, ordered by classement and then by
                        // tableau rank, and entries without one follow, ordered by tableau rank.
                        // For example, classements 2, null, 1 come out as 1, 2, null.
                        listinscription = tableau.inscriptions.Where(insc => insc.INSC_NM_CLASSEMENT != null).OrderBy(insc => insc.INSC_NM_CLASSEMENT).ThenBy(insc => insc.INSC_NM_RANG_TABLEAU);
                        listinscription = listinscription.Concat(tableau.inscriptions.Where(insc => insc.INSC_NM_CLASSEMENT == null).OrderBy(insc => insc.INSC_NM_RANG_TABLEAU));
                    }
                    else
                    {
                        // A missing round rank is mapped to int.MaxValue so it sorts after every
                        // real rank: ranks 3, null, 1 give 1, 3, null.
                        listinscription = tableau.inscriptions.OrderBy(insc => insc.INSC_NB_RANG_TOUR == null ? int.MaxValue : insc.INSC_NB_RANG_TOUR).AsEnumerable();
                    }
                }
                else if(poule!=null)
                {
                    // Every group entry is returned, with or without a draw id: the callers (group
                    // composition, group prints, package import) all show or place the whole group.
                    listinscription = poule.inscriptions.OrderBy(insc => insc.INSC_NB_RANG_TOUR).AsEnumerable();
                }
              

                // The entities are copied into a List of beans by AddinscriptionToList, so the
                // caller gets a finished list and not a deferred query.
                var data = new List<inscriptionBean>();
                foreach (inscription insc in listinscription)
                    AddinscriptionToList(data, insc);

                return WorkDone < IEnumerable<inscriptionBean>>.BuildOk(data);
            }
            catch (Exception e)
            {
                // Every failure, the null-list case included, is reported as DAO_ERROR with the
                // message of the innermost exception.
                return WorkDone<IEnumerable<inscriptionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            finally
            {
                listinscription = null;
            }
        }

        /// <summary>
        /// Copies the licence holder's fields onto a bean, so entities and beans go through the
        /// same rule check. The category label stays null when the sport category reference has no
        /// value.
        /// </summary>
        public static string ChecktourRules(licencie pLicencie, tour pTour)
        {
            licencieBean licencieBean = new licencieBean();
            licencieBean.ID = pLicencie.LIC_ID;
            licencieBean.Sexe = pLicencie.PERS_FG_SEXE;
            licencieBean.Typelicencie = pLicencie.LIC_FG;
            licencieBean.IdCategorieAdministrative = pLicencie.CAT_ID;
            licencieBean.IdCategorieSportive = pLicencie.CAT_SPORT_ID;
            licencieBean.LbCategorieSportive = pLicencie.cat_sportReference.Value != null ? pLicencie.cat_sportReference.Value.CAT_LB : null;
            licencieBean.NbPoints = pLicencie.LIC_NB_POINT;
            licencieBean.Certificat = pLicencie.LIC_FG_CERTIFICAT;

            return ChecktourRules(licencieBean, pTour);
        }

        /// <summary>
        /// Each broken rule adds a newline and then its message, so an empty string means the
        /// licence holder may enter. A holder of the wrong sex who is also under the minimum points
        /// gets "\n" + sex message + "\n" + minimum message.
        /// </summary>
        public static string ChecktourRules(licencieBean pLicencieBean, tour pTour)
        {
            var erreur = "";
            bool erreurcategorie = true;

            // Sex is checked only when the division is not open to both sexes.
            if (pTour.division.DIV_FG_SEXE != Constant.FG_SEXE_LES_DEUX && pLicencieBean.Sexe != pTour.division.DIV_FG_SEXE)
            {
                erreur += "\n" + string.Format(Properties.Resources.MsgError_tourSexeRules, pTour.division.DIV_FG_SEXE);
            }

            // Only two licence type combinations are refused: a dirigeant or traditionnel licence
            // in a promotionnelle-only division, and a promotionnelle licence in a
            // traditionnel-only division. Every other combination passes.
            if (pTour.division.DIV_FG_TYPE_LICENCE != Constant.TYPE_LICENCE_FG_TOUT
               && (((pLicencieBean.Typelicencie == Constant.TYPE_LICENCE_FG_DIRIGEANT || pLicencieBean.Typelicencie == Constant.TYPE_LICENCE_FG_TRADITIONNEL) && pTour.division.DIV_FG_TYPE_LICENCE == Constant.TYPE_LICENCE_FG_PROMOTIONNELLE)
                  || (pLicencieBean.Typelicencie == Constant.TYPE_LICENCE_FG_PROMOTIONNELLE && pTour.division.DIV_FG_TYPE_LICENCE == Constant.TYPE_LICENCE_FG_TRADITIONNEL)) )
            {
                erreur += "\n" + string.Format(Properties.Resources.MsgError_tourTypeLicenceRules, pTour.division.DIV_FG_TYPE_LICENCE);
            }

            // Categories restrict entry only when the division lists at least one. The holder
            // passes if the sport or the administrative category id matches any listed category.
            if (pTour.division.categorie_epreuves.Count > 0)
            {
                foreach (var item in pTour.division.categorie_epreuves)
                {
                    if ((pLicencieBean.IdCategorieSportive == item.CAT_ID) || (pLicencieBean.IdCategorieAdministrative == item.CAT_ID))
                    {
                        erreurcategorie = false;
                        break;
                    }

                }

                if (erreurcategorie)
                {
                    // When the holder has no sport category label, a fixed French message takes
                    // the place of the formatted one.
                    erreur += "\n" + (!string.IsNullOrWhiteSpace(pLicencieBean.LbCategorieSportive) ? string.Format(Properties.Resources.Fail_Import_joueur_Categorie, pLicencieBean.LbCategorieSportive) : "La catégorie sportive du licencié est inconnue !");
                }
            }

            // When either side is null, the lifted comparison is false and no message is added. A
            // null on the holder side is also excluded explicitly.
            if ((pLicencieBean.NbPoints < pTour.division.DIV_NB_POINT_MIN) && pLicencieBean.NbPoints != null)
            {
                erreur += "\n" + string.Format(Properties.Resources.MsgError_tourPtsMinRules, pTour.division.DIV_NB_POINT_MIN);
            }
            if ((pLicencieBean.NbPoints > pTour.division.DIV_NB_POINT_MAX) && pLicencieBean.NbPoints != null)
            {
                erreur += "\n" + string.Format(Properties.Resources.MsgError_tourPtsMaxRules, pTour.division.DIV_NB_POINT_MAX);
            }

            // A holder flagged as having no certificate for sport practice gets the certificate
            // message.
            if (pLicencieBean.Certificat == Constant.FG_SANS_PRATIQUE_SPORTIVE)
            {
                erreur += "\n" + Properties.Resources.MsgError_NoCertificate;
            }

            return erreur;
        }

        /// <summary>
        /// If the lookup fails or finds nothing, a null entry goes to Deleteinscription, which
        /// returns SERVICE_ERROR with the not-found message.
        /// </summary>
        public static WorkDoneNoData DeleteinscriptionById(miteroEntities bdd, long id, bool saveChange, bool isDouble)
        {
            var taskGetCompte = GetinscriptionById(bdd, id);
            
            inscription inscription = null;
            if (taskGetCompte.IsOk)
            {
                inscription = taskGetCompte.Data;
            }
            return Deleteinscription(bdd, inscription, saveChange, isDouble);
        }

        /// <summary>
        /// Nothing is written to the database unless saveChange is true. With false, the caller
        /// saves later, together with other changes.
        /// </summary>
        public static WorkDoneNoData Deleteinscription(miteroEntities bdd, inscription inscription, bool saveChange, bool isDouble=false)
        {
            try
            {
                if (inscription != null)
                {
                    // Only an entry placed in a group has matches, a classement and a group rank
                    // that must be undone.
                    if (inscription.POUL_ID != null)
                    {
                        // The navigation collections are copied first, because changing the entry
                        // ids below can change those collections while the loop runs.
                        List<tableau_partie> tpl1 = inscription.tableau_parties1.ToList();
                        List<tableau_partie> tpl2 = inscription.tableau_parties2.ToList();
                        foreach (var tp in tpl1)
                        {
                            if (tp != null)
                            {
                                // The match stays in place, and the removed player's first side,
                                // in both the tableau link and the match, is set to the absent
                                // placeholder id.
                                tp.INSC_ID = Constant.INSC_ABSENT_ID;
                                if (tp.partie != null)
                                {
                                    tp.partie.LIC_ID = Constant.INSC_ABSENT_ID;

                                }
                            }
                         
                        }

                        foreach (var tp in tpl2)
                        {
                            if (tp != null)
                            {
                                // The second side is reset the same way, through the second set of
                                // id columns.
                                tp.INS_INSC_ID = Constant.INSC_ABSENT_ID;
                                if (tp.partie != null)
                                {
                                    tp.partie.LIC_LIC_ID = Constant.INSC_ABSENT_ID;
                                }
                            }

                        }


                        // The player's classement row in this group, if it exists, is removed
                        // without saving.
                        var classementposssible= inscription.poule.classements.Where(c => c.LIC_ID == inscription.joueur.LIC_ID).FirstOrDefault();
                        if (classementposssible != null) Deleteclassement(bdd, classementposssible, false);
                        
                        // Entries ranked after the removed one move up by one. With group ranks 1
                        // to 4, deleting rank 2 renumbers 3 and 4 to 2 and 3. The count still
                        // includes the entry being deleted.
                        if (inscription.INSC_NB_RANG_POULE < inscription.poule.inscriptions.Count)
                        {
                            List<inscription> listinscriptionafter = inscription.poule.inscriptions.Where(insc => insc.INSC_ID != inscription.INSC_ID && insc.INSC_NB_RANG_POULE > inscription.INSC_NB_RANG_POULE).OrderBy(insc => insc.INSC_NB_RANG_POULE).ToList();
                            foreach (var insc in listinscriptionafter)
                            {
                                insc.INSC_NB_RANG_POULE--;
                            }
                        }

                    }
                    // The player is read first: deleting an entity clears its navigation properties.
                    joueur joueur = inscription.joueur;
                    // First throws when the database has no row with this id, and that failure
                    // comes back as GENERIC_ERROR.
                    if ( bdd.inscriptions.Where(i=> i.INSC_ID== inscription.INSC_ID).First() !=null) bdd.inscriptions.DeleteObject(inscription);

                    // For a double, the player and its licence record are deleted too. The licence
                    // is read from the player before the player is deleted.
                    if (isDouble)
                    {
                        licencie licencie = joueur.licencie;
                        bdd.joueurs.DeleteObject(joueur);
                        bdd.licencies.DeleteObject(licencie);
                    }

                    if (saveChange)
                    {
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;

                }

                // A null entry is reported through ApplicationException, which the first catch
                // turns into SERVICE_ERROR.
                throw new ApplicationException(Properties.Resources.Error_inscription_Not_Found);
            }
            catch (ApplicationException emptyEx)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, emptyEx.GetBaseException().Message);
            }
            catch (UpdateException upEx)
            {
                // UpdateException is raised by SaveChanges and becomes DAO_ERROR. Any other
                // exception becomes GENERIC_ERROR.
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, upEx.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }


        #endregion
        
        #region joueur


        /// <summary>
        /// When no player has the id, the result is still OK, with null data.
        /// </summary>
        public static WorkDone<joueur> GetjoueurById(miteroEntities bdd, long id)
        {
            joueur joueur = null;
            try
            {
                joueur = bdd.joueurs.Where(joue => joue.JOUE_ID == id).FirstOrDefault();
                return WorkDone<joueur>.BuildOk(joueur);
            }
            catch (Exception e)
            {
                return WorkDone<joueur>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }


        }

        /// <summary>
        /// Each of the player's entries is deleted without saving, and then the player, so that one
        /// optional SaveChanges writes the whole removal. The entries are copied to a list first
        /// because deleting them changes the collection.
        /// </summary>
        public static WorkDoneNoData Deletejoueur(miteroEntities bdd, joueur joueur, bool saveChange)
        {
            try
            {
                if (joueur != null)
                {

                    List<inscription> listinscription = joueur.inscriptions.ToList();
                    foreach (var insc in listinscription)
                    {
                        Deleteinscription(bdd, insc, false);
                    }

                    if (bdd.joueurs.Where(j => j.JOUE_ID == joueur.JOUE_ID).First() != null) bdd.joueurs.DeleteObject(joueur);

                    if (saveChange)
                    {
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;
                }

                throw new ApplicationException(Properties.Resources.Error_joueur_Not_Found);
            }
            catch (ApplicationException emptyEx)
            {
                // Unlike the entry methods, these error results get the exception object itself,
                // not its message.
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, emptyEx);
            }
            catch (UpdateException upEx)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, upEx);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e);
            }
        }


        /// <summary>
        /// A null EntityKey marks a player that is not attached to the context yet: it gets a new
        /// id from IdentityService and is added. An attached player is only saved.
        /// </summary>
        public static WorkDone<joueur> Savejoueur(miteroEntities bdd, joueur joueur, bool saveChange)
        {
            try
            {
                if (joueur.EntityKey == null)
                {
                    joueur.JOUE_ID = IdentityService.GetIdJoueur();
                    bdd.joueurs.AddObject(joueur);
                }

                if (saveChange)
                {
                    bdd.SaveChanges();
                }
                return WorkDone<joueur>.BuildOk(joueur);
            }
            catch (ApplicationException emptyEx)
            {
                return WorkDone<joueur>.BuildError(WorkDoneStatus.SERVICE_ERROR, emptyEx);
            }
            catch (UpdateException upEx)
            {
                return WorkDone<joueur>.BuildError(WorkDoneStatus.DAO_ERROR, upEx);
            }
            catch (Exception e)
            {
                return WorkDone<joueur>.BuildError(WorkDoneStatus.GENERIC_ERROR, e);
            }
        }


        #endregion

        #region poule

        /// <summary>
        /// SaveChanges runs once per group, so groups stored before a failing one stay in the
        /// database. A group is new when its state is Added or its id is 0, and only new groups get
        /// an id, creation data and generated matches.
        /// </summary>
        public static WorkDoneNoData SaveAllpoule(miteroEntities bdd, List<poule> listpoule, tableau tableau)
        {
            try
            {
                var i = 1;
                foreach (var poule in listpoule)
                {
                    bool bPouleSave = poule.EntityState == EntityState.Added || poule.POUL_ID == 0;
                    if (bPouleSave)
                    {
                        poule.POUL_ID = IdentityService.GetIdPoule();
                        poule.POUL_BL_VIRTUEL = 0;
                        poule.POUL_DT_CREATION = DateTime.Now;
                        bdd.poules.AddObject(poule);
                    }
                    poule.POUL_LB_USER_MODIF = Constant.LB_USER;
                  
                    // The group is stored before GeneratepartieOfpoule creates its matches.
                    bdd.SaveChanges();
                    if (bPouleSave)
                    {
                        GeneratepartieOfpoule(bdd, poule, tableau);
                    }
                    i++;
                }
                return WorkDoneNoData.OK;
            }
            catch (ApplicationException emptyEx)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, emptyEx.GetBaseException().Message);
            }
            catch (UpdateException upEx)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, upEx.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }




        /// <summary>
        /// When no group has the id, the result is still OK, with null data.
        /// </summary>
        public static WorkDone<poule> GetpouleById(miteroEntities bdd, long id)
        {
            poule poule = null;
            try
            {
                poule = bdd.poules.Where(p => p.POUL_ID == id).FirstOrDefault();
                return WorkDone<poule>.BuildOk(poule);
            }
            catch (Exception e)
            {
                return WorkDone<poule>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }


        }

   

        /// <summary>
        /// The Where runs against the database, but the OrderBy is in-memory and deferred: POUL_CD
        /// is converted when the caller enumerates, outside this try. Because the codes are sorted
        /// as numbers, "10" comes after "9".
        /// </summary>
        public static WorkDone<IEnumerable<poule>> SearchpouleBean(miteroEntities bdd, tableau tableau)
        {
            try
            {
                bdd.Refresh(RefreshMode.StoreWins, bdd.poules);
                IEnumerable<poule> data = bdd.poules.Where(p => p.TAB_ID == tableau.TAB_ID);

                return WorkDone<IEnumerable<poule>>.BuildOk(data.OrderBy(poule => Convert.ToInt32(poule.POUL_CD)));

            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<poule>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }


        /// <summary>
        /// A group counts as played as soon as one of its matches has a win flag of 1 on either
        /// side.
        /// </summary>
        public static bool HaspartiePlayedInpoule(poule poule)
        {
            bool ispartieplayed = false;
            List<tableau_partie> tableau_parties = poule.tableau_parties.ToList();
            foreach (var tableau_partie in tableau_parties)
            {
                if ((tableau_partie.partie.PARTI_BL_GAGNE1 == 1 || tableau_partie.partie.PARTI_BL_GAGNE2 == 1))
                {
                    ispartieplayed = true;
                    break;
                }
            }
            return ispartieplayed;
        }

        /// <summary>
        /// Returns true if at least one group in the list has a played match. An empty list gives
        /// false.
        /// </summary>
        public static bool HaspartiePlayedInListpoule(List<poule> listpoule )
        {
            bool ispartieplayed = false;
            foreach (var poule in listpoule)
            {
                bool istrue = HaspartiePlayedInpoule(poule);
                if (istrue)
                {
                    ispartieplayed = true;
                }
            }
            return ispartieplayed;
        }

        #endregion

        #endregion
    }
}
