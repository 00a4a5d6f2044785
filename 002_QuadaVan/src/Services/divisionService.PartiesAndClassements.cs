/*
 * Reads, creates, updates and deletes matches (partie), a player's match lists and ranking rows
 * (classement) through an Entity Framework ObjectContext passed in by the caller. Each method
 * catches its own exceptions and returns a WorkDone or WorkDoneNoData result whose status depends
 * on the exception type. Lookups by id report success even when no row matches, so callers must
 * test Data for null. Deletes can hold back SaveChanges so the caller can commit several changes
 * at once, while the save methods commit at once. GettableaupartieBean returns lazy sequences that
 * read navigation properties of the same context after the method returns.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System.Data;
using System.Data.Objects;
using System.Collections;
using System.Data.Objects.SqlClient;
using QuadaVan.Properties;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        /// <summary>
        /// Get tableaupartieBean
        /// </summary>
        /// <param name="bdd">Entity</param>
        /// <param name="idtableau">id</param>
        public static WorkDone<Dictionary<string, IEnumerable<tableaupartieBean>>> GettableaupartieBean(miteroEntities bdd, long idtableau, string nmLicence, long idLicence = 0)
        {
            WorkDone<Dictionary<string, IEnumerable<tableaupartieBean>>> tdo = null;
            try
            {
                inscription inscrit = null;

                if (!string.IsNullOrWhiteSpace(nmLicence))
                {
                    // A licence number takes precedence over idLicence. With a blank number and
                    // idLicence of 0, no lookup runs and the not-found error is returned.
                    inscrit = bdd.inscriptions.FirstOrDefault(insc => insc.tableau.TAB_ID == idtableau && string.Equals(insc.joueur.licencie.LIC_NB_LICENCE, nmLicence));
                }
                else if (idLicence != 0)
                {
                    // Same lookup as above, by licence id instead of licence number, limited to
                    // inscriptions of the given tableau; FirstOrDefault keeps the first match if
                    // several exist.
                    inscrit = bdd.inscriptions.FirstOrDefault(insc => insc.tableau.TAB_ID == idtableau && insc.joueur.licencie.LIC_ID == idLicence);

                }

                if (inscrit == null)
                {
                    return WorkDone<Dictionary<string, IEnumerable<tableaupartieBean>>>.BuildError(WorkDoneStatus.DAO_ERROR, Resources.Error_tableau_partie_Not_Found);
                }
                Dictionary<string, IEnumerable<tableaupartieBean>> Dico = new Dictionary<string, IEnumerable<tableaupartieBean>>();

                // One match as a bean. div gives the number of sets: the group's division for
                // the group's matches, the tableau's division for the level matches.
                Func<tableau_partie, division, tableaupartieBean> toBean = (tabPart, div) => new tableaupartieBean()
                                 {
                                     ID = tabPart.TABPART_ID_TABLEAU,
                                     Lbpartie = tabPart.TABPART_LB_PARTIE,
                                     inscription1 = new inscriptionBean()
                                     {
                                         ID = (long)tabPart.INSC_ID,
                                         NumLicence = tabPart.inscription1.joueur.licencie.LIC_NB_LICENCE,
                                         licencieId = tabPart.inscription1.joueur.licencie.LIC_ID,
                                         Nom = tabPart.inscription1.joueur.licencie.PERS_LB_NOM,
                                         Prenom = tabPart.inscription1.joueur.licencie.PERS_LB_PRENOM,
                                         NbPoint = tabPart.inscription1.joueur.licencie.LIC_NB_POINT,
                                         Lbclassement = tabPart.inscription1.joueur.licencie.type_classement.TCLST_LB,
                                         Cdclassement = tabPart.inscription1.joueur.licencie.type_classement.TCLST_CD,
                                         Place = tabPart.inscription1.joueur.licencie.LIC_NB_PLACE,
                                         FgEchelon = tabPart.inscription1.joueur.licencie.LIC_FG_ECHELON,
                                     },
                                     Isjoueur1Win = tabPart.partie.PARTI_BL_GAGNE1 == 1,
                                     Isjoueur2Win = tabPart.partie.PARTI_BL_GAGNE2 == 1,
                                     IsForfait1 = tabPart.partie.PARTI_BL_FORFAIT == 1 && tabPart.partie.PARTI_BL_GAGNE2 == 1,
                                     IsForfait2 = tabPart.partie.PARTI_BL_FORFAIT == 1 && tabPart.partie.PARTI_BL_GAGNE1 == 1,
                                     inscription2 = new inscriptionBean()
                                     {
                                         ID = (long)tabPart.INS_INSC_ID,
                                         NumLicence = tabPart.inscription2.joueur.licencie.LIC_NB_LICENCE,
                                         licencieId = tabPart.inscription2.joueur.licencie.LIC_ID,
                                         Nom = tabPart.inscription2.joueur.licencie.PERS_LB_NOM,
                                         Prenom = tabPart.inscription2.joueur.licencie.PERS_LB_PRENOM,
                                         NbPoint = tabPart.inscription2.joueur.licencie.LIC_NB_POINT,
                                         Lbclassement = tabPart.inscription2.joueur.licencie.type_classement.TCLST_LB,
                                         Cdclassement = tabPart.inscription2.joueur.licencie.type_classement.TCLST_CD,
                                         Place = tabPart.inscription2.joueur.licencie.LIC_NB_PLACE,
                                         FgEchelon = tabPart.inscription2.joueur.licencie.LIC_FG_ECHELON,
                                     },
                                     BlPartieNJ = (tabPart.partie.PARTI_BL_NONJOUEE == 1 ? true : false),
                                     Is5Manche = div.DIV_NB_MANCHE_TAB == 5,
                                     NbManches = div.DIV_NB_MANCHE_TAB,
                                     Numpartie = tabPart.TABPART_NM_TABLEAU

                                 };
                // The query is deferred. It runs only when the caller walks the dictionary values,
                // so the context must still be open then, and errors raised during that walk
                // bypass the catch below. Rows with no TABPART_NM_TABLEAU are dropped, and, as for
                // the levels, only the player's own matches are kept.
                IEnumerable<tableaupartieBean> l_tableaupartie = inscrit.poule.tableau_parties

                                 .Where(tabPart => tabPart.TABPART_NM_TABLEAU != null && (tabPart.INSC_ID == inscrit.INSC_ID || tabPart.INS_INSC_ID == inscrit.INSC_ID)).OrderBy(tabPart => tabPart.TABPART_NM_TABLEAU)
                                 .Select(tabPart => toBean(tabPart, tabPart.poule.division));


                // The group's label is the first key. Dictionary.Add throws on a duplicate key, so
                // if a level label below matches this label, the catch turns it into a DAO_ERROR.
                Dico.Add(inscrit.poule.POUL_LB, l_tableaupartie.OrderBy(p => p.Numpartie));



                // On récupére les autres niveaux

                IEnumerable<KeyValuePair<string, IEnumerable<tableaupartieBean>>> l_tableaupartieInf = inscrit.tableau.niveaux.
                    OrderBy(niv => niv.NIVREF_ID)
                    .Select(niv => new KeyValuePair<string, IEnumerable<tableaupartieBean>>(niv.niveau_ref.NIVREF_LB,
                        niv.tableau_parties.Where(tabPart => tabPart.INSC_ID == inscrit.INSC_ID || tabPart.INS_INSC_ID == inscrit.INSC_ID)
                        .Select(tabPart => toBean(tabPart, niv.tableau.tour.division))));
                // Walking this sequence runs the outer level query and adds one entry per level,
                // in NIVREF_ID order. Each value stays a deferred filter over that level's
                // matches, and a level where the player has no match still gets a key with an
                // empty sequence.
                foreach (KeyValuePair<string, IEnumerable<tableaupartieBean>> kvp in l_tableaupartieInf)
                {
                    Dico.Add(kvp.Key, kvp.Value);
                }

                // The result holds lazy values; the bdd context must outlive the caller's use of
                // them.
                return WorkDone<Dictionary<string, IEnumerable<tableaupartieBean>>>.BuildOk(Dico);

            }
            catch (Exception ex)
            {
                // GetBaseException gives the innermost exception, so the message is the root cause
                // rather than a wrapper's text.
                return WorkDone<Dictionary<string, IEnumerable<tableaupartieBean>>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>Get partie by id</summary>
        /// <param name="bdd">entity</param>
        /// <param name="id">Identifier for the part</param>
        public static WorkDone<partie> GetpartieById(miteroEntities bdd, long id)
        {
            WorkDone<partie> tdo = null;
            try
            {
                // With no matching row this yields null, which is still returned as success below.
                partie found = bdd.parties.Where(part => part.PARTI_ID == id).FirstOrDefault();
                return WorkDone<partie>.BuildOk(found);
            }
            catch (Exception ex)
            {
                return WorkDone<partie>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>Delete partie.</summary>
        public static WorkDoneNoData Deletepartie(miteroEntities bdd, partie partie, bool saveChange)
        {
            try
            {

                if (partie != null)
                {
                    // ToList takes a snapshot, so the loop can change the link rows without
                    // enumerating the collection those changes may alter.
                    List<tableau_partie> l_tabpart = partie.tableau_parties.ToList();
                    foreach (tableau_partie tabpart in l_tabpart)
                    {
                        // Clearing the key keeps each tableau_partie row but unlinks it from the
                        // match about to be deleted.
                        tabpart.PARTI_ID = null;
                    }
                    // First throws when no row has this id, and that exception ends in the generic
                    // catch as GENERIC_ERROR.
                    if (bdd.parties.First(p => p.PARTI_ID == partie.PARTI_ID) != null)
                    {
                        bdd.parties.DeleteObject(partie);
                    }

                    // With saveChange false the delete only stays pending in the context, so
                    // several deletes can be committed by the caller's own SaveChanges.
                    if (saveChange)
                    {
                        bdd.SaveChanges();
                    }

                    return WorkDoneNoData.OK;
                }
                // A null match is reported as SERVICE_ERROR through the ApplicationException
                // catch.
                throw new ApplicationException(Resources.Error_partie_Not_Found);
            }
            catch (ApplicationException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (UpdateException ex)
            {
                // UpdateException comes from SaveChanges when the store rejects the delete, and is
                // mapped to DAO_ERROR.
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>Delete partie by id.</summary>
        public static WorkDoneNoData DeletepartieById(QuadaVan.Models.miteroEntities bdd, long id, bool saveChange)
        {
            // For an unknown id the lookup still succeeds with null Data. Deletepartie then
            // returns SERVICE_ERROR with the not-found message, which this method passes on as
            // GENERIC_ERROR. For example, id 42 with no row gives GENERIC_ERROR and
            // Error_partie_Not_Found.
            WorkDone<partie> workdone = GetpartieById(bdd, id);
            if (workdone.IsOk)
            {
                partie partie = workdone.Data;
                WorkDoneNoData wdone = Deletepartie(bdd, partie, saveChange);
                if (wdone.IsOk)
                {
                    return WorkDoneNoData.OK;
                }
                // Every failure from either step is passed on as GENERIC_ERROR and keeps only its
                // message.
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, wdone.ErrorMessage);
            }
            return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, workdone.ErrorMessage);
        }

        /// <summary>Create partieBean using particpant number</summary>
        /// <returns>partieBean</returns>
        public static WorkDone<partieBean> CreatepartieBean(tableau tableau, int joueur1Dossard, int joueur2Dossard)
        {
            WorkDone<partieBean> tdo = null;
            try
            {
                // Players are found by bib number among the tableau's inscriptions only, with no
                // database query; with a repeated bib the first inscription wins.
                inscription inscrit1 = tableau.inscriptions.FirstOrDefault(i => i.INSC_NB_DOSSARD == joueur1Dossard);
                inscription inscrit2 = tableau.inscriptions.FirstOrDefault(i => i.INSC_NB_DOSSARD == joueur2Dossard);
                if (inscrit1 != null && inscrit2 != null)
                {
                    partieBean bean = new partieBean();

                    bean.joueur1licencieId = inscrit1.joueur.LIC_ID;
                    bean.joueur1Dossard = inscrit1.INSC_NB_DOSSARD;
                    bean.joueur1Nom = inscrit1.joueur.licencie.PERS_LB_NOM;
                    bean.joueur1Prenom = inscrit1.joueur.licencie.PERS_LB_PRENOM;
                    // Player 1 starts as the winner by default; the bean is marked Modified so it
                    // counts as a pending change.
                    bean.Isjoueur1Win = true;
                    bean.joueur2licencieId = inscrit2.joueur.LIC_ID;
                    bean.joueur2Dossard = inscrit2.INSC_NB_DOSSARD;
                    bean.joueur2Nom = inscrit2.joueur.licencie.PERS_LB_NOM;
                    bean.joueur2Prenom = inscrit2.joueur.licencie.PERS_LB_PRENOM;
                    bean.BeanState = BeanState.Modified;

                    return WorkDone<partieBean>.BuildOk(bean);
                }
                // Returned when either bib number has no inscription in this tableau.
                return WorkDone<partieBean>.BuildError(WorkDoneStatus.DAO_ERROR, Resources.Error_inscription_Not_Found);
            }
            catch (Exception ex)
            {
                return WorkDone<partieBean>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }


        /// <summary>
        /// Sauvegarde les partie d'un tableau sans tableau correspondant
        /// </summary>
        public static WorkDoneNoData SavepartieSeule(miteroEntities bdd, tableau tableau, IEnumerable<partieBean> list)
        {
            WorkDoneNoData tdo = null;
            try
            {
                // All beans are saved in one pass and committed by the single SaveChanges after
                // the loop.
                foreach (partieBean bean in list)
                {
                    partie partie = null;

                    // Nouveau 
                    if (bean.ID == 0)
                    {
                        partie = new partie();
                        // The id comes from IdentityService and not from the database. Copying it
                        // into the bean means a later save of the same bean updates the row
                        // instead of inserting another one.
                        partie.PARTI_ID = IdentityService.GetPartieID();
                        bean.ID = partie.PARTI_ID;
                        partie.PARTI_DT = DateTime.Now;
                        // New standalone matches always get order number 1 and the current local
                        // time.
                        partie.PARTI_NB_ORDRE = 1;
                        partie.LIC_ID = bean.joueur1licencieId;
                        partie.LIC_LIC_ID = bean.joueur2licencieId;
                        // The new match reaches the context only through the tableau's collection;
                        // nothing is added to bdd.parties directly.
                        tableau.parties.Add(partie);
                    }
                    else
                    {
                        // For an id with no row the lookup succeeds with null Data, so the
                        // assignment below throws and ends in the generic catch. Only a failed
                        // lookup is raised here as SERVICE_ERROR.
                        WorkDone<partie> wfpartie = GetpartieById(bdd, bean.ID);
                        if (!wfpartie.IsOk)
                        {
                            throw new ApplicationException(wfpartie.ErrorMessage);
                        }

                        partie = wfpartie.Data;
                    }
                    // Win flags are stored as 0/1 shorts, each taken from its own bean flag, so
                    // both or neither can be set.
                    partie.PARTI_BL_GAGNE1 = (short)(bean.Isjoueur1Win ? 1 : 0);
                    partie.PARTI_BL_GAGNE2 = (short)(bean.Isjoueur2Win ? 1 : 0);

                    // The bean is marked Unchanged before the commit; if SaveChanges fails, beans
                    // keep this state and new ones keep their assigned IDs.
                    bean.BeanState = BeanState.Unchanged;

                }

                // One SaveChanges commits every insert and update from the list together.
                bdd.SaveChanges();


                return WorkDoneNoData.OK;
            }
            catch (ApplicationException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (UpdateException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Recherche les partie d'un tableau sans tableau correspondant
        /// </summary>
        public static WorkDone<IEnumerable<partieBean>> SearchpartieSeule(tableau tableau)
        {
            WorkDone<IEnumerable<partieBean>> tdo = null;
            try
            {
                // Matches are listed with the highest PARTI_ID first.
                var bdd_part = tableau.parties.OrderByDescending(part => part.PARTI_ID);
                List<partieBean> l_partieBean = new List<partieBean>();
                foreach (partie part in bdd_part)
                {
                    partieBean bean = new partieBean();

                    bean.ID = part.PARTI_ID;

                    bean.joueur1licencieId = part.LIC_ID;
                    // The bib is found by licence id among the tableau's inscriptions; a player
                    // with no inscription there gets 0.
                    bean.joueur1Dossard = tableau.inscriptions.FirstOrDefault(i => i.joueur.LIC_ID == part.LIC_ID)?.INSC_NB_DOSSARD ?? 0;
                    bean.joueur1Nom = part.licencie1.PERS_LB_NOM;
                    bean.joueur1Prenom = part.licencie1.PERS_LB_PRENOM;
                    bean.Isjoueur1Win = part.PARTI_BL_GAGNE1 == 1;
                    bean.Isjoueur2Win = part.PARTI_BL_GAGNE2 == 1;
                    bean.joueur2licencieId = part.LIC_LIC_ID;
                    bean.joueur2Dossard = tableau.inscriptions.FirstOrDefault(i => i.joueur.LIC_ID == part.LIC_LIC_ID)?.INSC_NB_DOSSARD ?? 0;
                    bean.joueur2Nom = part.licencie2.PERS_LB_NOM;
                    bean.joueur2Prenom = part.licencie2.PERS_LB_PRENOM;

                    // The list is fully built here, so unlike GettableaupartieBean no query runs
                    // after the method returns.
                    l_partieBean.Add(bean);
                }


                return WorkDone<IEnumerable<partieBean>>.BuildOk(l_partieBean);

            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<partieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>Save classement from bean</summary>
        public static WorkDoneNoData SaveclassementFromBean(miteroEntities bdd, classementBean bean)
        {
            try
            {
                // An unknown id gives success with null Data, so the first assignment throws and
                // the generic catch returns GENERIC_ERROR; the not-found branch below runs only
                // when the lookup itself failed.
                WorkDone<classement> workdone = GetclassementById(bdd, bean.ID);
                if (workdone.IsOk)
                {
                    classement classement = workdone.Data;
                    // Bean and column names differ: NbPointsWin goes to CLST_NB_POINTS,
                    // NbPointsLoose to CLST_NB_PENALITE, set counts to GAGNE/PERDUES and match
                    // counts to VICTOIRE/DEFAITE.
                    classement.CLST_NB_RANG = bean.classement;
                    classement.CLST_NB_POINTS = bean.NbPointsWin;
                    classement.CLST_NB_PENALITE = bean.NbPointsLoose;
                    classement.CLST_NB_GAGNE = bean.NbmanchesWin;
                    classement.CLST_NB_PERDUES = bean.NbmanchesLoose;
                    classement.CLST_NB_VICTOIRE = bean.NbpartieWin;
                    classement.CLST_NB_DEFAITE = bean.NbpartieLoose;
                    classement.CLST_RANG_FORFAIT = bean.Forfait;
                    // The manual ranking flag is stored as 0 or 1.
                    classement.CLST_BL_MANUAL = (short)(bean.classementManuel ? 1 : 0);
                    // Unlike the delete methods, this always commits at once, together with
                    // anything else already pending in the context.
                    bdd.SaveChanges();
                    return WorkDoneNoData.OK;
                }
                throw new ApplicationException(Resources.Error_classement_Not_Found);
            }
            catch (ApplicationException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (UpdateException ex)
            {
                // This branch hands BuildError the exception itself, where the other catches pass
                // only the base message.
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex);
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>Get classement by identifier</summary>
        public static WorkDone<classement> GetclassementById(miteroEntities bdd, long id)
        {
            WorkDone<classement> tdo = null;
            try
            {
                // With no matching row this yields null, which is still returned as success.
                classement classement = bdd.classements.Where(clsmt => clsmt.CLST_ID == id).FirstOrDefault();
                return WorkDone<classement>.BuildOk(classement);
            }
            catch (Exception ex)
            {
                return WorkDone<classement>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>Delete classement</summary>
        public static WorkDoneNoData Deleteclassement(miteroEntities bdd, classement classement, bool saveChange)
        {
            try
            {
                if (classement != null)
                {
                    // First throws when no row has this id, and the generic catch returns
                    // GENERIC_ERROR.
                    if (bdd.classements.First(c => c.CLST_ID == classement.CLST_ID) != null)
                    {
                        bdd.classements.DeleteObject(classement);
                    }
                    // With saveChange false the delete stays pending until the caller commits the
                    // context.
                    if (saveChange)
                    {
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;
                }
                // A null classement is reported as SERVICE_ERROR.
                throw new ApplicationException(Resources.Error_classement_Not_Found);
            }
            catch (ApplicationException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (UpdateException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }
    }
}
