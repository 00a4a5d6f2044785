/*
 * Manages tours and their inscriptions (entries) on a shared Entity Framework context,
 * `miteroEntities`: deleting a tour and everything hanging off it, reading tours, tableaux and pot
 * links, creating or updating single and double entries from `inscriptionBean` rows, and giving a
 * free dossard to a new row. Most methods change tracked entities and leave `SaveChanges` to a
 * flag or to `SaveListinscription`, so several changes can be committed together. Errors come back
 * in `WorkDone`/`WorkDoneNoData` results rather than as exceptions. `ApplicationException` maps to
 * SERVICE_ERROR, `UpdateException` to DAO_ERROR, and anything else to GENERIC_ERROR. The usual
 * save path fills in missing dossards, then calls `SaveListinscription`, which creates or updates
 * each row and then deletes the removed ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        /// <summary>
        /// Deletes a tour together with its dependants, and its division too if no tours remain in
        /// it. Pass saveChange false to keep everything pending so the caller can commit it with
        /// other changes.
        /// </summary>
        public static WorkDoneNoData Deletetour(miteroEntities bdd, tour tour, bool saveChange)
        {

            try
            {
                var currentTour = tour;
                if (currentTour != null)
                {
                    // The navigation collections are copied into lists first, because deleting or
                    // unlinking their members changes the collections while the loops run over
                    // them.
                    var listinscription = currentTour.inscriptions.ToList();
                    var listPrec = currentTour.inscription_PRECs.ToList();
                    var listtableau = currentTour.tableaux.ToList();

                    foreach (var insc in listinscription)
                    {
                        // Entries go first, before their tableaux and the tour itself. The false
                        // arguments stop Deleteinscription from saving on its own.
                        Deleteinscription(bdd, insc, false, false);
                    }

                    foreach (var insc in listPrec)
                    {
                        // Entries of other tours that point back at this one through TOUR_ID_PREC
                        // are only unlinked, not deleted.
                        insc.TOUR_ID_PREC = null;
                    }

                    foreach (var tableau in listtableau)
                    {
                        Deletetableau(bdd, tableau, false);
                    }

                    // The division is read before the tour is deleted, so it can still be reached
                    // afterwards to check whether it is now empty.
                    var div = currentTour.division;

                    if (bdd.tours.First(t => t.TOUR_ID == currentTour.TOUR_ID) != null)
                    {
                        bdd.tours.DeleteObject(currentTour);
                    }

                    // Once the tour is deleted, the division's tours collection no longer holds
                    // it. A count of zero therefore means this was the division's last tour, and
                    // the division is removed too.
                    if (div != null && div.tours != null && div.tours.Count == 0)
                    {
                        Deletedivision(bdd, div, false);
                    }

                    if (saveChange)
                        bdd.SaveChanges();

                    return WorkDoneNoData.OK;
                }

                // A null tour ends here, and the ApplicationException handler below turns it into
                // a SERVICE_ERROR result.
                throw new ApplicationException(Resources.Error_tour_Not_Found);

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
        /// Returns the id and name of each tour in a division, sorted by name and packed into
        /// divisionBean.
        /// </summary>
        public static WorkDone<IEnumerable<divisionBean>> GettoursByIddivision(miteroEntities bdd, long iddivision)
        {
            WorkDone<IEnumerable<divisionBean>> result = null;
            try
            {
                // The query is built here but not run. It runs when the caller enumerates Data, so
                // it needs the context to still be open then, and a database error at that point
                // is not caught by this try.
                var divisions = bdd.tours.Where(tour => tour.DIV_ID == iddivision)
                    .Select(tour => new divisionBean
                    {
                        Idtour = tour.TOUR_ID,
                        Nmtour = tour.TOUR_NM
                    })
                    .OrderBy(order => order.Nmtour);

                return WorkDone<IEnumerable<divisionBean>>.BuildOk(divisions);
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<divisionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Lists the tableaux of one tour, sorted by label. Each row also carries the epreuve,
        /// division and tour details reached through group.tour.division. The query is deferred,
        /// like the one in GettoursByIddivision.
        /// </summary>
        public static WorkDone<IEnumerable<divisionBean>> GetGroupesByIdtour(miteroEntities bdd, long idtour)
        {
            WorkDone<IEnumerable<divisionBean>> result = null;
            try
            {
                var divisions = bdd.tableaux.Where(group => group.TOUR_ID == idtour)
                    .Select(group => new divisionBean
                    {
                        IdTab = group.TAB_ID,
                        GroupeLibelle = group.TAB_LB,
                        GroupeCode = group.TAB_NB_GROUPE,
                        Typeepreuve = group.tour.division.epreuve.EPRV_FG,
                        divisionLibelle = group.tour.division.DIV_LB,
                        epreuveLibelle = group.tour.division.epreuve.EPRV_LB,
                        Datetour = group.tour.TOUR_DT
                    })
                    .OrderBy(order => order.GroupeLibelle);

                return WorkDone<IEnumerable<divisionBean>>.BuildOk(divisions);
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<divisionBean>>.BuildError(WorkDoneStatus.DAO_ERROR,
                    ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// A season runs from 1 July to 30 June, and the season in progress is worked out from the
        /// current clock. If today falls in March of year Y, the season is 1 July Y-1 to 30 June Y
        /// at 23:59:59. If today falls in September of year Y, it is 1 July Y to 30 June Y+1. The
        /// method returns true when dtTour falls outside that range.
        /// </summary>
        public static bool dateTourIsHorsSaison(DateTime dtTour)
        {
            var dtNow = DateTime.Now;
            DateTime dtDebut, dtFin;
            // Before 1 July, the current season began the previous July.
            if (dtNow < new DateTime(dtNow.Year, 7, 1)) // Si on est avant la date limite de saison en cours
            {
                dtDebut = new DateTime(dtNow.Year - 1, 7, 1);
                dtFin = new DateTime(dtNow.Year, 6, 30, 23, 59, 59);
            }
            else // On est après le 30 juin
            {
                dtDebut = new DateTime(dtNow.Year, 7, 1);
                dtFin = new DateTime(dtNow.Year + 1, 6, 30, 23, 59, 59);
            }

            // Both bounds belong to the season, so a tour dated exactly on 1 July at 00:00 counts
            // as in season.
            var result = dtTour < dtDebut || dtTour > dtFin ? true : false;

            return result;
        }




        /// <summary>
        /// retourne tous les pots_tableau par id tableau 
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static WorkDone<IEnumerable<pot_tableau>> GetAllpottableauOftableau(miteroEntities bdd, long id)
        {
            WorkDone<IEnumerable<pot_tableau>> result = null;

            try
            {
                // This is a deferred query over the pot links of one tableau.
                // DeletepottableauOftableau reuses it and runs it with ToList.
                var query = bdd.pot_tableau.Where(potTab => potTab.TAB_ID == id);
                return WorkDone<IEnumerable<pot_tableau>>.BuildOk(query);

            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<pot_tableau>>.BuildError(WorkDoneStatus.DAO_ERROR,
                    e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Supprime tous les pots_tableau  par id TABLEAU
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static WorkDoneNoData DeletepottableauOftableau(miteroEntities bdd, long id)
        {
            try
            {
                // A failed query result is rethrown as a plain Exception at the end of this
                // method, which maps it to GENERIC_ERROR.
                var res = GetAllpottableauOftableau(bdd, id);
                if (res.IsOk)
                {
                    var lst = res.Data.ToList();
                    if (lst != null)
                    {
                        foreach (var pot in lst)
                        {
                            bdd.pot_tableau.DeleteObject(pot);

                        }

                        // The save happens here whatever the caller wants, so other pending
                        // changes on the context are committed with it. When the tableau has no
                        // pot links, the loop does nothing and the result is still OK.
                        bdd.SaveChanges();

                        return WorkDoneNoData.OK;
                    }
                    throw new ApplicationException(Resources.Error_pot_tableau_Not_Found);


                }
                throw new Exception(res.ErrorMessage);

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
        /// Couleur du pot de chaque tableau rattaché à un pot : id tableau -> code couleur du
        /// pot_tableau. A tableau in several pots takes the link of the lowest POT_ID, the one
        /// tableau.pot_tableau.FirstOrDefault() gives the match sheets. The colour can be null.
        /// </summary>
        public static WorkDone<Dictionary<long, string>> GetPotColorsByTableau(miteroEntities bdd)
        {
            try
            {
                // The rows are sorted by POT_ID and pulled into memory before grouping, so each
                // group keeps that order and First picks the lowest pot. For example, a tableau 5
                // linked to pot 3 (colour red) and pot 1 (no colour) maps to 5 -> null.
                var query = bdd.pot_tableau.OrderBy(potTab => potTab.POT_ID).Select(potTab => new { potTab.TAB_ID, potTab.POTTAB_CODE_COULEUR }).ToList();
                return WorkDone<Dictionary<long, string>>.BuildOk(query.GroupBy(potTab => potTab.TAB_ID).ToDictionary(g => g.Key, g => g.First().POTTAB_CODE_COULEUR));
            }
            catch (Exception ex)
            {
                return WorkDone<Dictionary<long, string>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// For a new row (bean.ID is 0), this builds a new entry on the tableau for an existing
        /// licensee, using the ids the caller supplies. For an existing row, it loads the entry by
        /// id. In both cases it then copies the rank, dossard and seed flag from the bean. Nothing
        /// is saved here.
        /// </summary>
        public static void CreateOrUpdateinscriptionSingle(miteroEntities bdd, inscriptionBean bean, tableau tableau, long idinscription, long idjoueur)
        {
            inscription inscription = null;

            if (bean.ID == 0)
            {
                // The licensee is read by bean.licencieId. If that lookup fails, nothing is
                // created and inscription stays null.
                var workDone = licencieService.GetlicencieByID(bdd, bean.licencieId);
                if (workDone.IsOk)
                {
                    var licencie = workDone.Data;

                    // A licensee has at most one joueur per epreuve here. The existing one is
                    // reused, and a new one with idjoueur is created only when the licensee has
                    // none for the tableau's epreuve.
                    var joueur = licencie.joueurs.Where(j => j.epreuve.EPRV_ID == tableau.tour.division.epreuve.EPRV_ID).FirstOrDefault();
                    if (joueur == null)
                    {
                        joueur = new joueur();
                        joueur.JOUE_ID = idjoueur;
                        licencie.joueurs.Add(joueur); // EF 4.0 // OK pour 4.1,-5-6
                        tableau.tour.division.epreuve.joueurs.Add(joueur); // EF5.0
                    }

                    inscription = new inscription();
                    inscription.INSC_ID = idinscription;

                    inscription.INSC_NB_POINT_TOUR = 0;
                    // The new entry is linked to its tableau, its tour and its joueur, so the
                    // context tracks it and fills in all three foreign keys when saving.
                    tableau.inscriptions.Add(inscription); // EF4.0
                    tableau.tour.inscriptions.Add(inscription); // EF5.0
                    joueur.inscriptions.Add(inscription);

                    // The bean now carries the new id, so a second pass over the same bean updates
                    // the entry instead of creating another one.
                    bean.ID = inscription.INSC_ID;
                }
            }
            else
            {
                var workDone = GetinscriptionById(bdd, bean.ID);
                if (workDone.IsOk)
                {
                    inscription = workDone.Data;
                }
            }


            inscription.INSC_NB_RANG_TOUR = bean.Positiontour;
            // Dossard.Value needs a dossard to be present. SetDefaultDossardNum fills it in for
            // new rows before they are saved.
            inscription.INSC_NB_DOSSARD = bean.Dossard.Value;
            inscription.INSC_BL_TETE_SERIE = (short)(bean.IsTeteSerie ? 1 : 0);

            // A row that is not seeded loses any earlier seed-draw flag and draw position.
            if (!bean.IsTeteSerie)
            {
                inscription.INSC_BL_TIRAGE_TETE_SERIE = 0;
                inscription.INSC_TIRAGE_POS_TAB = null;
            }
        }

        /// <summary>
        /// Works like CreateOrUpdateinscriptionSingle, but for a double pair. A new row has no
        /// existing licensee, so a local licencie is created for the pair from the bean's details.
        /// That licencie gets a new joueur, and then a new entry, all using the ids the caller
        /// supplies.
        /// </summary>
        public static void CreateOrUpdateinscriptionDouble(miteroEntities bdd, inscriptionBean bean,
            tableau tableau, long idinscription, long idjoueur, long idlicencie)
        {
            inscription inscription = null;

            if (bean.ID == 0)
            {
                var licencie = new licencie();
                licencie.LIC_ID = idlicencie;
                // The pair's licence number is a fixed prefix followed by the absolute value of
                // its id. An id of -42 gives the prefix followed by "42". This number is copied
                // back to the bean.
                licencie.LIC_NB_LICENCE = Constant.PREFIX_LICENCE_DOUBLE + Math.Abs(licencie.LIC_ID).ToString();
                bean.NumLicence = licencie.LIC_NB_LICENCE;

                licencie.LIC_BL_LOCAL = 1;
                licencie.PERS_LB_NOM = bean.Nom;
                licencie.PERS_DT_NAISSANCE = bean.DateNaissance;

                // The ranking type and category take the base value defined in Constant.
                licencie.TCLST_ID = Constant.ID_VALEUR_BASE;
                licencie.CAT_ID = Constant.ID_VALEUR_BASE;

                // Each of the four club numbers is looked up only when it is filled in. If a
                // lookup finds nothing, the matching club field stays unset and no error is
                // raised.
                if (!string.IsNullOrWhiteSpace(bean.Numclub))
                {
                    var workDonelub = clubService.GetclubByNumclub(bdd, bean.Numclub);
                    if (workDonelub.IsOk)
                        licencie.CLUB_ID = workDonelub.Data.CLUB_ID;
                }

                if (!string.IsNullOrWhiteSpace(bean.NumDoubleclub))
                {
                    var workDonelub = clubService.GetclubByNumclub(bdd, bean.NumDoubleclub);
                    if (workDonelub.IsOk)
                        licencie.DOUBLE_CLUB_ID = workDonelub.Data.CLUB_ID;
                }

                if (!string.IsNullOrWhiteSpace(bean.NumclubCorpo))
                {
                    var workDonelub = clubService.GetclubByNumclub(bdd, bean.NumclubCorpo);
                    if (workDonelub.IsOk)
                        licencie.CLU_CLUB_ID = workDonelub.Data.CLUB_ID;
                }

                if (!string.IsNullOrWhiteSpace(bean.NumDoubleclubCorpo))
                {
                    var workDonelub = clubService.GetclubByNumclub(bdd, bean.NumDoubleclubCorpo);
                    if (workDonelub.IsOk)
                        licencie.DOUBLE_CLU_CLUB_ID = workDonelub.Data.CLUB_ID;
                }

                licencie.LIC_NB_POINT = bean.NbPoint;
                // Points are raised to a floor of 500. A missing value or a value of 350 both
                // become 500, and the bean shows the stored value.
                if (!licencie.LIC_NB_POINT.HasValue || licencie.LIC_NB_POINT < 500)
                {
                    licencie.LIC_NB_POINT = 500;
                    bean.NbPoint = licencie.LIC_NB_POINT;
                }

                // The licencie is added to the context explicitly. The joueur and the entry join
                // the context through the collections they are added to.
                bdd.licencies.AddObject(licencie);


                var joueur = new joueur();
                joueur.JOUE_ID = idjoueur;
                licencie.joueurs.Add(joueur);
                tableau.tour.division.epreuve.joueurs.Add(joueur); // EF5.0

                inscription = new inscription();
                inscription.INSC_ID = idinscription;

                inscription.INSC_NB_POINT_TOUR = 0;
                tableau.inscriptions.Add(inscription); // EF4.0 //OK pour EF 4.1 -5-6
                tableau.tour.inscriptions.Add(inscription); // EF5.0
                joueur.inscriptions.Add(inscription);

                bean.ID = inscription.INSC_ID;
            }
            else
            {
                var workDone = GetinscriptionById(bdd, bean.ID);
                if (workDone.IsOk)
                {
                    inscription = workDone.Data;
                }

            }

            inscription.INSC_NB_RANG_TOUR = bean.Positiontour;
            inscription.INSC_NB_DOSSARD = bean.Dossard.Value;
            inscription.INSC_BL_TETE_SERIE = (short)(bean.IsTeteSerie ? 1 : 0);

            if (!bean.IsTeteSerie)
            {
                inscription.INSC_BL_TIRAGE_TETE_SERIE = 0;
                inscription.INSC_TIRAGE_POS_TAB = null;
            }
        }




        /// <summary>
        /// Flattens an entry, its joueur and its licencie into a display bean and appends it to the
        /// list. A null entry or a null list adds nothing. The entry must have its joueur and
        /// licencie loaded, but its club, ranking and category links may be null.
        /// </summary>
        public static void AddinscriptionToList(List<inscriptionBean> list, inscription inscription, int? position = null)
        {
            if (inscription != null && list != null)
            {
                var bean = new inscriptionBean();
                bean.ID = inscription.INSC_ID;
                bean.joueurId = inscription.JOUE_ID;
                bean.licencieId = inscription.joueur.LIC_ID;
                bean.pouleId = inscription.POUL_ID;
                bean.Positiontour = inscription.INSC_NB_RANG_TOUR;
                bean.Positionpoule = inscription.INSC_NB_RANG_POULE;

                bean.NumLicence = inscription.joueur.licencie.LIC_NB_LICENCE;
                bean.IsTeteSerie = inscription.INSC_BL_TETE_SERIE == 1;
                bean.Dossard = inscription.INSC_NB_DOSSARD;
                bean.Nom = inscription.joueur.licencie.PERS_LB_NOM;
                bean.Prenom = inscription.joueur.licencie.PERS_LB_PRENOM;
                bean.DateNaissance = inscription.joueur.licencie.PERS_DT_NAISSANCE;


                // Numclub holds the club's CLUB_NM, while club holds its short label. The
                // corporate pair follows the same pattern.
                bean.Numclub = inscription.joueur.licencie.club != null ? inscription.joueur.licencie.club.CLUB_NM : null;
                bean.NumclubCorpo = inscription.joueur.licencie.club_CORPO != null ? inscription.joueur.licencie.club_CORPO.CLUB_NM : null;
                bean.club = inscription.joueur.licencie.club != null ? inscription.joueur.licencie.club.CLUB_LB_COURT : null;
                bean.clubCorpo = inscription.joueur.licencie.club_CORPO != null ? inscription.joueur.licencie.club_CORPO.CLUB_LB_COURT : null;
                bean.NbPoint = inscription.joueur.licencie.LIC_NB_POINT;
                bean.Lbclassement = inscription.joueur.licencie.type_classement != null ? inscription.joueur.licencie.type_classement.TCLST_LB : null;
                bean.Cdclassement = inscription.joueur.licencie.type_classement != null ? inscription.joueur.licencie.type_classement.TCLST_CD : null;
                bean.Place = inscription.joueur.licencie.LIC_NB_PLACE;

                bean.FgEchelon = inscription.joueur.licencie.LIC_FG_ECHELON;

                bean.Sexe = inscription.joueur.licencie.PERS_FG_SEXE;
                bean.CategorieSportive = inscription.joueur.licencie.cat_sport != null ? inscription.joueur.licencie.cat_sport.CAT_LB : null;
                bean.CategorieSportiveCode = inscription.joueur.licencie.cat_sport != null ? inscription.joueur.licencie.cat_sport.CAT_CD : null;

                bean.PointCFCumul = inscription.joueur.licencie.LIC_NB_POINT_TOTAL_CF;
                // The previous points come from LIC_NB_POINT_TOUR_PREC_CF, falling back to
                // LIC_NB_POINT_CF_PREC when that field is null.
                bean.PointCFPrec = inscription.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF != null ?
                    inscription.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF : inscription.joueur.licencie.LIC_NB_POINT_CF_PREC;
                bean.tirageQualified = inscription.INSC_BL_TIRAGE_TETE_SERIE == 1;
                bean.tiragePosition = inscription.INSC_TIRAGE_POS_TAB;
                // The final place, its points and letter, which the final ranking shows and saves back.
                bean.classementtableau = inscription.INSC_NM_CLASSEMENT;
                bean.Pointstableau = inscription.INSC_NB_POINT_TOUR;
                bean.Lettre = inscription.INSC_CD_LETTRE;
                // When the caller passes a position, it overrides the stored tableau rank.
                bean.Positiontableau = position == null ? inscription.INSC_NM_RANG_TABLEAU : position;

                // Rows for the absent-player entry id and for seeded players are shown in bold.
                if (bean.ID == Constant.INSC_ABSENT_ID || bean.IsTeteSerie)
                    bean.IsBold = true;

                list.Add(bean);
            }
        }

        /// <summary>
        /// Commits every pending change on the context, not just the given entry, and maps any
        /// failure to an error result.
        /// </summary>
        public static WorkDoneNoData Saveinscriptionpoule(miteroEntities bdd, inscription inscription)
        {
            try
            {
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
        /// Saves the grid of rows for a tableau in order. First each row is created or updated,
        /// then the tour's player count is set, then the removed rows are deleted, and finally
        /// everything is committed with a single SaveChanges.
        /// </summary>
        public static WorkDoneNoData SaveListinscription(miteroEntities bdd, tableau tableau,
            IEnumerable<inscriptionBean> list, List<inscriptionBean> listDeleted, bool isDouble)
        {
            WorkDoneNoData result = null;
            try
            {
                foreach (var bean in list)
                {
                    // New ids are drawn from IdentityService for every bean, but the create
                    // methods use them only for beans whose ID is 0.
                    if (isDouble)
                        CreateOrUpdateinscriptionDouble(bdd, bean, tableau,
                           IdentityService.GetIdInscription(),
                           IdentityService.GetIdJoueur(), IdentityService.GetIdLicencie());
                    else
                        CreateOrUpdateinscriptionSingle(bdd, bean, tableau,
                            IdentityService.GetIdInscription(),
                            IdentityService.GetIdJoueur());
                }

                // The tour's player count becomes the number of rows in the list. For example, 12
                // rows set TOUR_NB_JOUEUR to 12.
                var NbJoueur = list.Count();
                if (tableau.tour.TOUR_NB_JOUEUR != NbJoueur)
                {
                    tableau.tour.TOUR_NB_JOUEUR = NbJoueur;
                }

                foreach (var bean in listDeleted)
                {
                    // Rows that were never saved (ID 0) have nothing to delete. Each real deletion
                    // is left unsaved so that it goes into the same commit below.
                    if (bean.ID != 0)
                        DeleteinscriptionById(bdd, bean.ID, false, isDouble);
                }

                listDeleted.Clear();
                bdd.SaveChanges();

                // Beans are marked Unchanged only after SaveChanges has succeeded. On any error
                // they keep their state.
                foreach (var bean in list)
                {
                    bean.BeanState = BeanState.Unchanged;
                }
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
        /// Gives a dossard to one row that has none. A null or zero dossard counts as none, and
        /// when several rows lack one, the last of them is chosen. The player's dossard from
        /// another entry in the same epreuve is reused when there is one. Otherwise the row gets
        /// the smallest positive number not used in that epreuve or in the list.
        /// </summary>
        public static void SetDefaultDossardNum(miteroEntities DbContext, IEnumerable<inscriptionBean> list, tableau tableau)
        {
            var lignelist = list.ToList();
            if (lignelist.Count > 0)
            {
                inscriptionBean bean = null;
                //Selection de la ligne à ajouter le dossard si elle existe
                foreach (var line in list)
                {
                    if (line.Dossard.HasValue && line.Dossard != 0)
                    {
                        continue;
                    }

                    bean = line;
                }

                if (bean != null)
                {
                    //Recup du dossard du joueur si existe 
                    long currentEpreuve = GetCurrentEpreuve(DbContext, tableau);
                    var allinscriptions = DbContext.inscriptions.ToList();
                    for (int i = 0; i < (allinscriptions.Count); i++)
                    {
                        var idepreuveptr = allinscriptions[i].joueur.epreuve.EPRV_ID;
                        // Both ids are compared as strings, which matches when the two long values
                        // are equal. The licence number links the row to earlier entries of the
                        // same player, and if several match, the last one wins.
                        if (idepreuveptr.ToString() == currentEpreuve.ToString() &&
                            allinscriptions[i].joueur.licencie.LIC_NB_LICENCE == bean.NumLicence)
                        {
                            bean.Dossard = allinscriptions[i].INSC_NB_DOSSARD;
                        }
                    }

                    // A reused dossard of 0 still counts as missing, so a new number is chosen.
                    if (!bean.Dossard.HasValue || bean.Dossard == 0)
                    {
                        List<int> lstDossardInDB = allinscriptions.Where(i => i.joueur.epreuve.EPRV_ID == currentEpreuve)
                            .Select(i => i.INSC_NB_DOSSARD).ToList();
                        List<int> lstDossard = lignelist.Where(i => i.Dossard != null)
                            .Select(i => i.Dossard.Value).ToList();
                        // The numbers are tried upward from 1. If the epreuve already uses {1, 2,
                        // 4} and the list uses {3}, the row gets 5.
                        for (int i = 1; i < 10000000; i++)
                        {
                            if (!lstDossardInDB.Contains(i) && !lstDossard.Contains(i))
                            {
                                bean.Dossard = i;
                                break;
                            }
                        }
                    }

                }
            }
        }
    }
}
