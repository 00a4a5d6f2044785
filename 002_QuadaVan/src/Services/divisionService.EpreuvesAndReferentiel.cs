/*
 * Read, save and delete helpers for competitions (epreuves), their inscriptions, packages,
 * category links, reference grids, match grids, sport categories, scales and cats, all working on
 * an Entity Framework context the caller supplies and keeps alive. Each method catches exceptions
 * and returns a WorkDone or WorkDoneNoData that carries either the data or a status code plus the
 * innermost exception message. Most list methods hand back queries that have not run yet. They
 * execute only when the caller enumerates them, outside these try blocks. The delete methods take
 * a saveChange flag so that Deleteepreuve can queue child deletions and commit them all with one
 * SaveChanges.
 */
using MySql.Data.MySqlClient;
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
        /// <summary>
        /// Lists every inscription whose player belongs to competition epreuveId, flattened with
        /// licence data and a nested divisionBean built from the inscription's tableau, tour and
        /// division. Rows are sorted by competition label, division label, tour number, then
        /// surname. All rows share the same competition, so the first sort key never separates them
        /// in practice.
        /// </summary>
        public static WorkDone<IEnumerable<inscriptionBean>> GetAllinscriptionOfepreuve(miteroEntities bdd, long epreuveId)
        {
            WorkDone<IEnumerable<inscriptionBean>> result = null;
            try
            {
                // Building the query runs no SQL. The catch below only sees errors raised while
                // composing it, and database errors appear when the caller enumerates the result.
                // The null tests on club, club_CORPO, cat_sport and type_classement become
                // conditional expressions in the query, so a missing link yields a null label
                // instead of dropping the row. INSC_BL_TETE_SERIE equal to 1 maps to true, and any
                // other value maps to false.
                var data = bdd.inscriptions.Where(insc => insc.joueur.EPRV_ID == epreuveId).Select(insc => new inscriptionBean
                {
                    ID = insc.INSC_ID,
                    Nom = insc.joueur.licencie.PERS_LB_NOM,
                    Prenom = insc.joueur.licencie.PERS_LB_PRENOM,
                    Dossard = insc.INSC_NB_DOSSARD,
                    Positiontour = insc.INSC_NB_RANG_TOUR,
                    IsTeteSerie = insc.INSC_BL_TETE_SERIE == 1 ? true : false,
                    club = insc.joueur.licencie.club != null ? insc.joueur.licencie.club.CLUB_LB_COURT : null,
                    clubCorpo = insc.joueur.licencie.club_CORPO != null ? insc.joueur.licencie.club_CORPO.CLUB_LB_COURT : null,
                    DateNaissance = insc.joueur.licencie.PERS_DT_NAISSANCE,
                    NumLicence = insc.joueur.licencie.LIC_NB_LICENCE,
                    NbPoint = insc.joueur.licencie.LIC_NB_POINT,
                    PointCFPrec = insc.joueur.licencie.LIC_NB_POINT_CF_PREC,
                    PointCFCumul = insc.joueur.licencie.LIC_NB_POINT_TOTAL_CF,

                    Sexe = insc.joueur.licencie.PERS_FG_SEXE,
                    CategorieSportive = insc.joueur.licencie.cat_sport != null ? insc.joueur.licencie.cat_sport.CAT_LB : null,
                    Lbclassement = insc.joueur.licencie.type_classement != null ? insc.joueur.licencie.type_classement.TCLST_LB : null,
                    Cdclassement = insc.joueur.licencie.type_classement != null ? insc.joueur.licencie.type_classement.TCLST_CD : null,
                    Place = insc.joueur.licencie.LIC_NB_PLACE,
                    FgEchelon = insc.joueur.licencie.LIC_FG_ECHELON,
                    classementtableau = insc.INSC_NM_CLASSEMENT,
                    divisionBean = new divisionBean
                    {
                        ID = insc.tableau.tour.DIV_ID,
                        epreuveLibelle = insc.joueur.epreuve.EPRV_LB,
                        divisionLibelle = insc.tableau.tour.division.DIV_LB,
                        Nmtour = insc.tableau.tour.TOUR_NM,
                        GroupeCode = insc.tableau.TAB_NB_GROUPE,
                        IsCorpo = insc.tableau.tour.division.DIV_BL_CORPO == 1
                    }
                }).OrderBy(item => item.divisionBean.epreuveLibelle)
                  .ThenBy(item => item.divisionBean.divisionLibelle)
                  .ThenBy(item => item.divisionBean.Nmtour)
                  .ThenBy(item => item.Nom);
                return WorkDone<IEnumerable<inscriptionBean>>.BuildOk(data);
            }
            catch (Exception err)
            {
                // GetBaseException returns the innermost exception, so the reported message is the
                // root cause rather than the outer wrapper's text.
                return WorkDone<IEnumerable<inscriptionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }
        /// <summary>
        /// Returns light epreuveBean projections, skipping the ID_VALEUR_BASE row, capped by the
        /// LIMIT_SEARCH parameter.
        /// </summary>
        public static WorkDone<IEnumerable<epreuveBean>> GetAllepreuveBean(miteroEntities bdd)
        {
            WorkDone<IEnumerable<epreuveBean>> result = null;
            try
            {

                // The sort comes before Take, so the cut keeps the alphabetically first
                // competitions. With a limit of 50, the first 50 labels are kept and later ones
                // never appear. The limit string is parsed while the query is built, inside the
                // try, so a non-numeric parameter ends as a DAO_ERROR result.
                var data = bdd.epreuves.Where(eprv => eprv.EPRV_ID != Constant.ID_VALEUR_BASE).OrderBy(eprv => eprv.EPRV_LB).Take(int.Parse(ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH])).Select(eprv => new epreuveBean
                {
                    ID = eprv.EPRV_ID,
                    epreuveFlag = eprv.EPRV_FG,
                    epreuveLibelle = eprv.EPRV_LB,
                }).OrderBy(bean => bean.epreuveLibelle);
                return WorkDone<IEnumerable<epreuveBean>>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<IEnumerable<epreuveBean>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Same filter, limit and order as GetAllepreuveBean, but it returns the tracked entities
        /// themselves, so callers such as GetCurrentEpreuve can follow their navigation properties.
        /// </summary>
        public static WorkDone<IEnumerable<epreuve>> GetAllepreuve(miteroEntities bdd)
        {
            WorkDone<IEnumerable<epreuve>> result = null;
            try
            {

                var data = bdd.epreuves.Where(eprv => eprv.EPRV_ID != Constant.ID_VALEUR_BASE).OrderBy(eprv => eprv.EPRV_LB).Take(int.Parse(ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH])).OrderBy(eprv => eprv.EPRV_LB);
                return WorkDone<IEnumerable<epreuve>>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<IEnumerable<epreuve>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// FirstOrDefault runs the query immediately. An unknown id still returns BuildOk, with
        /// null data, so callers must test the data rather than the status.
        /// </summary>
        public static WorkDone<epreuve> GetepreuveById(miteroEntities bdd, long id)
        {
            WorkDone<epreuve> result = null;
            try
            {
                var data = bdd.epreuves.Where(eprv => eprv.EPRV_ID == id).FirstOrDefault();
                return WorkDone<epreuve>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<epreuve>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// A detached competition is treated as new. It receives the base organism, a fresh id from
        /// IdentityService, the non-criterium flag and the user label, then it is added to the
        /// context. An already tracked competition is just persisted by SaveChanges. That call
        /// commits every pending change in the context, not only this entity.
        /// </summary>
        public static WorkDoneNoData Saveepreuve(miteroEntities bdd, epreuve epreuve)
        {
            WorkDoneNoData result = null;
            try
            {
                // Detached means the context is not tracking the object, as with one created with
                // new. Any ORGA_ID or flag the caller set is overwritten here.
                if (epreuve.EntityState == System.Data.EntityState.Detached)
                {
                    epreuve.ORGA_ID = Constant.ID_VALEUR_BASE;
                    epreuve.EPRV_ID = IdentityService.GetIdEpreuve();
                    epreuve.EPRV_FG = Constant.FG_epreuve_NON_CRITERIUM;
                    epreuve.EPRV_LB_USER_MODIF = Constant.LB_USER;
                    bdd.epreuves.AddObject(epreuve);
                }

                bdd.SaveChanges();
                return WorkDoneNoData.OK;
            }
            catch (ApplicationException err)
            {
                // Catch clauses run from most to least specific. ApplicationException maps to
                // SERVICE_ERROR, UpdateException from SaveChanges maps to DAO_ERROR, and anything
                // else maps to GENERIC_ERROR.
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, err.GetBaseException().Message);
            }
            catch (UpdateException err)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
            catch (Exception err)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Deletes a competition after its parties, players and divisions, in that order, passing
        /// false to each child delete so that nothing is committed until the end. A null
        /// competition raises ApplicationException and returns SERVICE_ERROR. The existence check
        /// uses First, which throws when no row matches, so a competition missing from the database
        /// ends as GENERIC_ERROR.
        /// </summary>
        public static WorkDoneNoData Deleteepreuve(miteroEntities bdd, epreuve epreuve, bool saveChange)
        {
            try
            {
                if (epreuve != null)
                {

                    //Liste des objets enfants
                    var parties = epreuve.parties.ToList();
                    // Each child collection is copied to a list first because deleting an entity
                    // removes it from these navigation collections, and changing a collection
                    // while iterating it would throw.
                    var joueurs = epreuve.joueurs.ToList();
                    var divisions = epreuve.divisions.ToList();

                    //suppression des enfants
                    foreach (var partie in parties)
                    {
                        Deletepartie(bdd, partie, false);
                    }
                    foreach (var joueur in joueurs)
                    {
                        Deletejoueur(bdd, joueur, false);
                    }
                    foreach (var division in divisions)
                    {
                        Deletedivision(bdd, division, false);
                    }

                    //suppression du parent
                    if (bdd.epreuves.First(e => e.EPRV_ID == epreuve.EPRV_ID) != null)
                        bdd.epreuves.DeleteObject(epreuve);

                    // With saveChange false, the deletions stay pending in the context and the
                    // caller must call SaveChanges to persist them.
                    if (saveChange)
                        bdd.SaveChanges();

                    return WorkDoneNoData.OK;
                }
                else
                {
                    // Thrown only to reach the ApplicationException handler just below, which
                    // turns it into a SERVICE_ERROR result.
                    throw new ApplicationException(Resources.Error_epreuve_Not_Found);
                }

            }
            catch (ApplicationException err)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, err.GetBaseException().Message);
            }
            catch (UpdateException err)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
            catch (Exception err)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Unlike the other list methods, no ID_VALEUR_BASE row is excluded here. Every package is
        /// returned, sorted by label.
        /// </summary>
        public static WorkDone<IEnumerable<package>> GetAllpackage(miteroEntities bdd)
        {
            WorkDone<IEnumerable<package>> result = null;
            try
            {
                var data = bdd.packages.OrderBy(pkg => pkg.PKG_LB);
                return WorkDone<IEnumerable<package>>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<IEnumerable<package>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Same lookup pattern as GetepreuveById: an unknown id returns OK with null data.
        /// </summary>
        public static WorkDone<package> GetpackageById(miteroEntities bdd, long id)
        {
            WorkDone<package> result = null;
            try
            {
                var data = bdd.packages.Where(pkg => pkg.PKG_ID == id).FirstOrDefault();
                return WorkDone<package>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<package>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// A categorie_epreuve row is keyed by the pair of division id and category id, so both are
        /// needed. Null data means no such pair exists.
        /// </summary>
        public static WorkDone<categorie_epreuve> GetCategorieepreuveById(miteroEntities bdd, long divId, long catId)
        {
            WorkDone<categorie_epreuve> result = null;
            try
            {
                var data = bdd.categorie_epreuve.Where(cat => cat.DIV_ID == divId && cat.CAT_ID == catId).FirstOrDefault();
                return WorkDone<categorie_epreuve>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<categorie_epreuve>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Marks the category link for deletion, committing only when saveChange is true. A null
        /// argument gives SERVICE_ERROR. If the pair is missing from the database, First throws and
        /// the result is GENERIC_ERROR.
        /// </summary>
        public static WorkDoneNoData DeleteCategoriepreuve(miteroEntities bdd, categorie_epreuve catEpreuv, bool saveChange)
        {
            try
            {
                if (catEpreuv != null)
                {
                    if (bdd.categorie_epreuve.First(c => c.CAT_ID == catEpreuv.CAT_ID && c.DIV_ID == catEpreuv.DIV_ID) != null)
                        bdd.categorie_epreuve.DeleteObject(catEpreuv);
                    if (saveChange)
                        bdd.SaveChanges();
                    return WorkDoneNoData.OK;
                }
                else
                {
                    throw new ApplicationException(Resources.Error_categorie_epreuve_Not_Found);
                }
            }
            catch (ApplicationException err)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, err.GetBaseException().Message);
            }
            catch (UpdateException err)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
            catch (Exception err)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Reference tables are sorted by their reference player count, then by code. Two tables
        /// that both hold 8 players are ordered by their codes.
        /// </summary>
        public static WorkDone<IEnumerable<tableau_ref>> GetAlltableauRef(miteroEntities bdd)
        {
            WorkDone<IEnumerable<tableau_ref>> result = null;
            try
            {
                var data = bdd.tableau_ref.OrderBy(tab => tab.TABREF_NB_JOUEURS_REF).ThenBy(tab => tab.TABREF_CD);
                return WorkDone<IEnumerable<tableau_ref>>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<IEnumerable<tableau_ref>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Grids owned by organisms flagged "F" are returned for every competition, with the grids of
        /// the competition's own organism, sorted by team count. The competition's organism is read
        /// through its navigation property, so the entity must still be attached to a live context.
        /// </summary>
        public static WorkDone<IEnumerable<grille_rencontre>> GetAllGrilleRencontreForepreuve(miteroEntities bdd, epreuve epreuve)
        {
            WorkDone<IEnumerable<grille_rencontre>> result = null;
            try
            {
                // A competition without an organism makes the ORGA_FG read below throw, and the
                // result is DAO_ERROR. When the organism itself is flagged F, its grids are
                // already in the reference query, and skipping Concat keeps them from appearing
                // twice.
                var organismeEpreuve = epreuve.organisme;
                // Grilles de référence
                IEnumerable<grille_rencontre> grillRencontre = bdd.grille_rencontre.Where(grille => (grille.organisme.ORGA_FG == "F"));

                // Grilles propres à l'organisme
                if (organismeEpreuve.ORGA_FG != "F")
                    grillRencontre = grillRencontre.Concat(organismeEpreuve.grille_rencontres);

                // grillRencontre is typed IEnumerable, so Concat and this sort run in memory. They
                // happen when the caller enumerates, after the reference query executes and the
                // organism's grid collection loads.
                return WorkDone<IEnumerable<grille_rencontre>>.BuildOk(grillRencontre.OrderBy(grille => grille.GRIL_NB_EQUIPE));
            }
            catch (Exception err)
            {
                return WorkDone<IEnumerable<grille_rencontre>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        #region CurrentContexte

        /// <summary>
        /// Finds the competition owning the division of tab's tour by scanning the competitions
        /// from GetAllepreuve and each of their divisions. If tab.tour.DIV_ID is 12 and competition
        /// 5 owns division 12, the method returns 5. It returns 0 when no competition matches,
        /// including when the owner lies outside the LIMIT_SEARCH cap. If several competitions
        /// matched, the last one scanned would win.
        /// </summary>
        public static int GetCurrentEpreuve(miteroEntities DbContext, tableau tab)
        {
            var epreuves = divisionService.GetAllepreuve(DbContext);
            int epreuveID = 0;
            foreach (epreuve ep in epreuves.Data.ToList())
            {
                foreach (division div in ep.divisions)
                {
                    if (div.DIV_ID == tab.tour.DIV_ID)
                    {
                        // The long id goes through ToString and int.Parse, which throws
                        // OverflowException for ids beyond the int range. This method has no
                        // catch, so that exception reaches the caller.
                        epreuveID = int.Parse(ep.EPRV_ID.ToString());
                    }
                }
            }
            return epreuveID;
        }

        #endregion CurrentContexte

        /// <summary>
        /// Sport categories, excluding the base row, ordered with the most recent start date first
        /// and projected to CategorieBean.
        /// </summary>
        public static WorkDone<IEnumerable<CategorieBean>> GetAllCategorie(miteroEntities bdd)
        {
            WorkDone<IEnumerable<CategorieBean>> result = null;
            try
            {
                var data = bdd.cat_sport.Where(cat => cat.CAT_SPORT_ID != Constant.ID_VALEUR_BASE).OrderByDescending(cat => cat.CAT_DT_DEB).Select(cat => new CategorieBean
                {
                    ID = cat.CAT_SPORT_ID,
                    CategorieLibelle = cat.CAT_LB,
                    CategorieCode = cat.CAT_CD
                });
                return WorkDone<IEnumerable<CategorieBean>>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<IEnumerable<CategorieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// All scales except the base row, ordered by label.
        /// </summary>
        public static WorkDone<IEnumerable<bareme>> GetAllbareme(miteroEntities bdd)
        {
            WorkDone<IEnumerable<bareme>> result = null;
            try
            {
                var data = bdd.baremes.Where(bar => bar.BAR_ID != Constant.ID_VALEUR_BASE).OrderBy(bar => bar.BAR_LB);
                return WorkDone<IEnumerable<bareme>>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<IEnumerable<bareme>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }

        /// <summary>
        /// All cats except the base row, ordered by their GCAT_CD code rather than by label.
        /// </summary>
        public static WorkDone<IEnumerable<cat>> GetAllCat(miteroEntities bdd)
        {
            WorkDone<IEnumerable<cat>> result = null;
            try
            {
                var data = bdd.cats.Where(cat => cat.CAT_ID != Constant.ID_VALEUR_BASE).OrderBy(cat => cat.GCAT_CD);
                return WorkDone<IEnumerable<cat>>.BuildOk(data);
            }
            catch (Exception err)
            {
                return WorkDone<IEnumerable<cat>>.BuildError(WorkDoneStatus.DAO_ERROR, err.GetBaseException().Message);
            }
        }
    }
}
