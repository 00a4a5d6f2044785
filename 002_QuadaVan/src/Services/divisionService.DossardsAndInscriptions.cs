/*
 * Reads and writes player entries (inscription rows) of a competition and projects them into
 * inscriptionBean objects. UpdateDossardNum and Saveclassementtableau change tracked entities in
 * the miteroEntities context, but only Saveclassementtableau calls SaveChanges, so bib changes
 * persist only when the caller saves the context. Saveclassementtableau finds each row through
 * GetinscriptionById, while RecupjoueurQualifies and SearchinscriptionBeanOfepreuve build beans
 * through AddinscriptionToList. Results and errors are returned in WorkDone wrappers tagged with a
 * WorkDoneStatus, except in UpdateDossardNum, GetinscriptionNameByDossard and the bean builder,
 * which return plain values.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;


namespace QuadaVan.Services
{
    public static partial class divisionService
    {

       /// <summary>
       /// Copies each bean's bib onto the stored entries with the same licence number in the
       /// current event; it only changes tracked entities and does not save them.
       /// </summary>
       public static void UpdateDossardNum(miteroEntities DbContext, IEnumerable<inscriptionBean> list, tableau tableau)
        {
            // An empty list returns before the current event is looked up or any row is loaded.
            if (list.ToList().Count <= 0) return;
            var currentEpreuve = GetCurrentEpreuve(DbContext, tableau);
            // All inscription rows are loaded once and filtered in memory for each bean, instead
            // of being queried once per bean.
            var all_ins=DbContext.inscriptions.ToList();
            foreach (var inscriptionBean in list)
            {
                // Beans without a bib are skipped. The licence's inscriptions in the current event
                // take the bean's bib, so a player keeps one bib across the event's tableaux.
                if (!inscriptionBean.Dossard.HasValue) continue;
                var insl = all_ins.Where(a=>a.joueur.epreuve.EPRV_ID==currentEpreuve && a.joueur.licencie.LIC_NB_LICENCE==inscriptionBean.NumLicence).ToList();
                foreach (inscription ins in insl)
                {
                    ins.INSC_NB_DOSSARD = inscriptionBean.Dossard.Value;
                }
            }
        }
        /// <summary>
        /// Writes each bean's table ranking, round points and letter onto its stored entry and
        /// saves once at the end. SaveChanges runs only when every lookup succeeded; after a failed
        /// lookup nothing is saved here, though entries already changed stay modified in the
        /// context.
        /// </summary>
        public static WorkDoneNoData Saveclassementtableau(miteroEntities bdd, IEnumerable<inscriptionBean> list)
        {
            WorkDoneNoData result = null;
            try
            {
                string errorMessage = "";
                inscription insc = null;
                foreach (var item in list)
                {
                    var wdInscriptionByID = GetinscriptionById(bdd, item.ID);
                    if (wdInscriptionByID.IsOk)
                    {
                        insc = wdInscriptionByID.Data;
                        insc.INSC_NM_CLASSEMENT = item.classementtableau;
                        insc.INSC_NB_POINT_TOUR = item.Pointstableau;
                        insc.INSC_CD_LETTRE = item.Lettre;

                        // The bean is marked Unchanged as soon as its values are copied, before
                        // the save runs.
                        item.BeanState = BeanState.Unchanged;
                    }
                    else
                    {
                        // The first failed lookup stops the loop, and its message becomes the
                        // error.
                        errorMessage += wdInscriptionByID.ErrorMessage;
                        break;
                    }
                }
                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    bdd.SaveChanges();
                    return WorkDoneNoData.OK;
                }
                else
                {
                    // Thrown so that the ApplicationException handler below turns it into
                    // SERVICE_ERROR.
                    throw new ApplicationException(errorMessage);

                }
            }
            catch (ApplicationException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (UpdateException ex)
            {
                // Save failures raised as UpdateException map to DAO_ERROR and anything else to
                // GENERIC_ERROR, each carrying the innermost exception's message.
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }
        /// <summary>
        /// Looks up one entry by id. An id with no row still returns OK with null Data; only a
        /// query exception gives DAO_ERROR.
        /// </summary>
        public static WorkDone<inscription> GetinscriptionById(miteroEntities bdd, long id)
        {
            WorkDone<inscription> result = null;
            try
            {
                var inscription = bdd.inscriptions.Where(insc => insc.INSC_ID == id).FirstOrDefault();
                return WorkDone<inscription>.BuildOk(inscription);
            }
            catch (Exception e)
            {
                return WorkDone<inscription>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Searches only this tableau's entries for the first one with the bib and returns "last
        /// name first name" joined by a space, or null when no entry has that bib.
        /// </summary>
        public static string GetinscriptionNameByDossard(tableau tableau, int dossard)
        {
            string joueurName = null;
            inscription insc = tableau.inscriptions.FirstOrDefault(a => a.INSC_NB_DOSSARD == dossard);
            if (insc != null)
            {
                joueurName = insc.joueur.licencie.PERS_LB_NOM + " " + insc.joueur.licencie.PERS_LB_PRENOM;
            }
            return joueurName;
        }

        /// <summary>
        /// Builds a new bean from a licencie with ids 0, null pool and placement fields, false draw
        /// flag, and numDossard as the bib (0 by default). A null licencie yields null.
        /// </summary>
        public static inscriptionBean GetinscriptionBeanFrominscription(licencie licencie, int numDossard = 0)
        {
            inscriptionBean inscription = null;
            if (licencie != null)
            {
                inscription = new inscriptionBean();
                inscription.ID = 0;
                inscription.joueurId = 0;
                inscription.licencieId = licencie.LIC_ID;

                inscription.pouleId = null;

                inscription.Positiontour = null;

                inscription.Positionpoule = null;

                inscription.NumLicence = licencie.LIC_NB_LICENCE;

                inscription.IsTeteSerie = false;

                inscription.Dossard = numDossard;

                inscription.Nom = licencie.PERS_LB_NOM;

                inscription.Prenom = licencie.PERS_LB_PRENOM;

                inscription.DateNaissance = licencie.PERS_DT_NAISSANCE;

                // Club, corporate club, ranking type and sport category are optional relations; a
                // missing one leaves its bean fields null.
                inscription.Numclub = licencie.club?.CLUB_NM;

                inscription.NumclubCorpo = licencie.club_CORPO?.CLUB_NM;

                inscription.club = licencie.club?.CLUB_LB_COURT;

                inscription.clubCorpo = licencie.club_CORPO?.CLUB_LB_COURT;

                inscription.NbPoint = licencie.LIC_NB_POINT;

                inscription.Lbclassement = licencie.type_classement?.TCLST_LB;

                inscription.Cdclassement = licencie.type_classement?.TCLST_CD;

                inscription.Place = licencie.LIC_NB_PLACE;

                inscription.FgEchelon = licencie.LIC_FG_ECHELON;

                inscription.Sexe = licencie.PERS_FG_SEXE;

                inscription.CategorieSportive = licencie.cat_sport?.CAT_LB;

                inscription.CategorieSportiveCode = licencie.cat_sport?.CAT_CD;

                inscription.PointCFCumul = licencie.LIC_NB_POINT_TOTAL_CF;

                // The previous-round CF points prefer LIC_NB_POINT_TOUR_PREC_CF and fall back to
                // LIC_NB_POINT_CF_PREC when it is null.
                inscription.PointCFPrec = licencie.LIC_NB_POINT_TOUR_PREC_CF != null ? licencie.LIC_NB_POINT_TOUR_PREC_CF : licencie.LIC_NB_POINT_CF_PREC;

                inscription.tirageQualified = false;

                inscription.tiragePosition = null;

                inscription.Positiontableau = null;


            }
            return inscription;
        }
        /// <summary>
        /// Lists a tableau's pool entrants whose pool place is flagged in Qualified. Each entry is
        /// keyed by an array holding its pool code and place.
        /// </summary>
        public static WorkDone<IEnumerable<KeyValuePair<object[], inscriptionBean>>> RecupjoueurQualifies(tableau tableau, List<bool> Qualified)
        {
            WorkDone<IEnumerable<KeyValuePair<object[], inscriptionBean>>> result = null;
            if (tableau != null)
            {
                try
                {
                    var myList = new List<KeyValuePair<object[], inscriptionBean>>();
                    // The number of an entry is its place in the pool: the rank of the player's
                    // classement row of that pool (0 while unranked). The bean is projected like
                    // the entrant lists, with the pool code and the place.
                    var query = tableau.poules.Select((poule) => new KeyValuePair<string, IEnumerable<KeyValuePair<int, inscriptionBean>>>(poule.POUL_CD, poule.inscriptions.Select((insc) =>
                    {
                        // The ?? 0 covers both a player with no classement row and a row whose
                        // rank is null.
                        int place = poule.classements.Where(c => c.LIC_ID == insc.joueur.LIC_ID).Select(c => c.CLST_NB_RANG).FirstOrDefault() ?? 0;
                        var beans = new List<inscriptionBean>();
                        // A fresh list is used so that beans[0] is the bean AddinscriptionToList
                        // builds for this entry.
                        AddinscriptionToList(beans, insc);
                        beans[0].NumPoule = poule.POUL_CD;
                        beans[0].NumPlaceDansPoule = place;
                        return new KeyValuePair<int, inscriptionBean>(place, beans[0]);
                    })));

                    // ToList runs the lazy projection, and the entries of all pools are flattened
                    // into one list keyed by {pool code, place}.
                    query.ToList().ForEach(pouleItem => myList.AddRange(pouleItem.Value.Select(inscItem => new KeyValuePair<object[], inscriptionBean>(new object[] { pouleItem.Key, inscItem.Key }, inscItem.Value))));

                    for (int i = 0; i < myList.Count; i++)
                    {
                        var item = myList[i];
                        // The place is read back from the second slot of the key array.
                        int numPoule = int.Parse(item.Key[1].ToString());
                        // Qualified is read 1-based: number n maps to Qualified[n - 1]. An unranked
                        // entry (0) or a number above Qualified.Count drops the entry, and so does a
                        // false flag.
                        bool qualifier = !(numPoule < 1 || Qualified.Count < numPoule || !Qualified[numPoule - 1]);

                        if (!qualifier)
                        {
                            myList.RemoveAt(i);
                            // After RemoveAt the next entry shifts into slot i, so i is stepped
                            // back to test it too. Example: with Qualified = {true, true, false},
                            // places 1 and 2 stay and places 0, 3 and 4 are removed.
                            i--;
                        }
                    }


                    // Keys are compared as objects, place first and then pool code, so pools A and
                    // B give A1, B1, A2, B2. The ordering is deferred and runs when the caller
                    // enumerates the result.
                    var orderByQualifie = myList.OrderBy((item) => item.Key[1]).ThenBy((item) => item.Key[0]);

                    result = WorkDone<IEnumerable<KeyValuePair<object[], inscriptionBean>>>.BuildOk(orderByQualifie);
                }

                catch (Exception e)
                {
                    // Any exception while building or filtering becomes DAO_ERROR; a null tableau
                    // gives GENERIC_ERROR with a fixed text instead.
                    result = WorkDone<IEnumerable<KeyValuePair<object[], inscriptionBean>>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
                }
            }
            else
                result = WorkDone<IEnumerable<KeyValuePair<object[], inscriptionBean>>>.BuildError(WorkDoneStatus.GENERIC_ERROR, "message");
            return result;
        }
        /// <summary>
        /// Projects the entrants of an event: only each joueur's first inscription becomes a bean,
        /// and joueurs with no inscription are left out.
        /// </summary>
        public static WorkDone<IEnumerable<inscriptionBean>> SearchinscriptionBeanOfepreuve(miteroEntities bdd, epreuve epreuve)
        {
            WorkDone<IEnumerable<inscriptionBean>> result = null;
            try
            {
                var joueurs = epreuve.joueurs;
                var list = new List<inscriptionBean>();
                foreach (var joueur in joueurs)
                {

                    var inscription = joueur.inscriptions.FirstOrDefault();
                    if (inscription != null)
                    {
                        AddinscriptionToList(list, inscription);
                    }

                }
                return WorkDone<IEnumerable<inscriptionBean>>.BuildOk(list);
            }
            catch (Exception e)
            {
                // Errors are returned as DAO_ERROR with the innermost exception's message.
                return WorkDone<IEnumerable<inscriptionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }


    }

}
