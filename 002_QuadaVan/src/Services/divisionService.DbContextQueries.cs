/*
 * Read-only queries that turn division, tableau, inscription, classement and arbitre-poule rows
 * from the Entity Framework context into bean objects for the rest of the application. Every
 * method is static and takes the caller's miteroEntities context, so nothing is kept between calls
 * and the context's lifetime stays with the caller. Most methods fill a search criterion, hand it
 * to a repository built over that context and project the returned rows with Select. Others query
 * the context's sets directly, and one runs hand-written MySQL through Database.SqlQuery. Methods
 * returning one bean mostly end in FirstOrDefault, so an unknown id gives null there, while list
 * methods materialize with ToList before returning.
 */
using QuadaVan.Constants;
using QuadaVan.Criterion;
using QuadaVan.Models;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using MySql.Data.MySqlClient;
using QuadaVan.Models.Bean;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        /// <summary>
        /// Returns a divisionBean carrying only the ID and label of the division whose id equals
        /// the argument, read through the repository's GetBeanByCriteria; every other bean property
        /// keeps its default value. FirstOrDefault makes the result null when no division has that
        /// id, so callers must check before using it. GetMiniBeanById has the same shape through
        /// GetminiBeanByCriteria, and GetBeanWithTourById adds the tour id.
        /// </summary>
        public static Models.Bean.divisionBean GetBeanById(miteroEntities bdd, long id)
        {
            // The repository is built over the caller's context and is not disposed here, so the
            // query runs on that context, whose lifetime the caller manages.
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pDivisionCriterion = new divisionSearchCriterion();
            pDivisionCriterion.ID = id;
            return repo.GetBeanByCriteria(pDivisionCriterion).Select(d => new divisionBean()
            {
                ID = d.DIV_ID,
                Libelle = d.DIV_LB,

            }).FirstOrDefault();
        }


        /// <summary>
        /// Loads the division through the repository's GetBeanByCrit and copies its settings
        /// unchanged into Age, Anniversaire, NbJoueur, NbMani, NbJoueurMaxi, NbTete, NbQualifie,
        /// NbMontee, NbDescente and NbForfait, besides ID and label. FirstOrDefault gives null when
        /// the id matches no division.
        /// </summary>
        public static Models.Bean.divisionBean GetXbeanById(miteroEntities bdd, long Divid)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pDivisionCriteria = new divisionSearchCriterion();
            pDivisionCriteria.ID = Divid;
            return repo.GetBeanByCrit(pDivisionCriteria).Select(p => new divisionBean()
            {
                ID = p.DIV_ID,
                Age = p.DIV_NM_AGE,
                Anniversaire = p.DIV_DT_LIMITE_ANNIVERS,
                Libelle = p.DIV_LB,
                NbJoueur = p.DIV_NB_JOUEURS_PAR_POULE,
                NbMani = p.DIV_NB_MANCHE_POULE,
                NbJoueurMaxi = p.DIV_NB_MAX_JOUEURS,
                NbTete = p.DIV_NB_TETE_SERIE,
                NbQualifie = p.DIV_NB_QUALIFIES,
                NbMontee = p.DIV_NB_MONTEE,
                NbDescente = p.DIV_NB_DESCENTE,
                NbForfait = p.DIV_NB_MAX_FORFAITS,
            }).FirstOrDefault();
        }

        /// <summary>
        /// Builds one queryinscriptionBean per inscription row that repo.GetBeanByepIDs returns for
        /// the given id, flattening the licence (names, ranking label and code, sport category,
        /// place, points, birth date), the inscription's draw, rank and dossard fields and the club
        /// links into one flat row. Navigation properties are followed inside the projection, so
        /// the club and corporate club names are guarded with null checks and become null when the
        /// link is absent.
        /// </summary>
        public static List<Models.Bean.queryinscriptionBean> GetQueryBeanByepId(miteroEntities bdd, long id)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pDivisionCriterion = new divisionSearchCriterion();
            pDivisionCriterion.ID = id;

            // Flag columns are converted in two ways: PERS_FG_SEXE 0 becomes "M" and any other
            // value "F", and INSC_BL_TETE_SERIE, INSC_FG_QUALITE and INSC_FG_ABSENTBARRAGE become
            // true only when they hold 1. INSC_BL_TIRAGE_TETE_SERIE, INSC_FG_ABSENT and
            // INSC_FG_QUALIFICATION are passed on as stored values, and the raw club ids are
            // copied next to the club names.
            return repo.GetBeanByepIDs(id).Select(insc => new queryinscriptionBean()
            {
                idsinscription = insc.INSC_ID,
                idsdivision = insc.DIV_DIV_ID,
                idsjoueur = insc.JOUE_ID,
                Nom = insc.joueur.licencie.PERS_LB_NOM,
                Prenom = insc.joueur.licencie.PERS_LB_PRENOM,
                Sexe = insc.joueur.licencie.PERS_FG_SEXE == 0 ? "M" : "F",
                Cateclassement = insc.joueur.licencie.type_classement.TCLST_LB,
                Catecode = insc.joueur.licencie.type_classement.TCLST_CD,
                CatesportifCD = insc.joueur.licencie.cat_sport.CAT_CD,
                CatesportifLb = insc.joueur.licencie.cat_sport.CAT_LB,
                Numpartie = insc.joueur.licencie.LIC_NB_LICENCE,
                NumAdherent = insc.joueur.licencie.PERS_LB_LICENCE,
                Place = insc.joueur.licencie.LIC_NB_PLACE,
                placefactice = insc.joueur.licencie.LIC_NB_PLACE_FACTICE,
                Echelon = insc.joueur.licencie.LIC_FG_ECHELON,
                InscptionTeteSerie = insc.INSC_BL_TETE_SERIE == 1,
                InscTirageTeteSerie = insc.INSC_BL_TIRAGE_TETE_SERIE,
                InscPositionTirage = insc.INSC_TIRAGE_POS_TAB,
                InscRangPoule = insc.INSC_NB_RANG_POULE,
                DateNaissance = insc.joueur.licencie.PERS_DT_NAISSANCE,
                Dossard = insc.INSC_NB_DOSSARD,
                InscLettre = insc.INSC_CD_LETTRE,
                InscQualite = insc.INSC_FG_QUALITE == 1,
                InscForfait = insc.INSC_FG_ABSENT,
                InscMutequalifie = insc.INSC_FG_QUALIFICATION,
                Nbpoint = insc.joueur.licencie.LIC_NB_POINT,
                Classementtableau = insc.INSC_NM_CLASSEMENT,
                Pointtableau = insc.INSC_NB_POINT_TOUR,
                insAbsentEnBarrage = insc.INSC_FG_ABSENTBARRAGE == 1,
                numclub = insc.joueur.licencie.club != null ? insc.joueur.licencie.club.CLUB_NM : null,
                numclubcorpo = insc.joueur.licencie.club_CORPO != null ? insc.joueur.licencie.club_CORPO.CLUB_NM : null,
                numdoubleclub = insc.joueur.licencie.DOUBLE_CLUB_ID != null ? insc.joueur.licencie.club_CORPO.CLUB_NM : null,
                numdoubleclubcorpo = insc.joueur.licencie.DOUBLE_CLUB_CORPO_ID != null ? insc.joueur.licencie.club_CORPO.CLUB_NM : null,
                idclub = insc.joueur.licencie.CLUB_ID,
                idclubcorpo = insc.joueur.licencie.CLUB_CORPO_ID,
                iddoubleclub = insc.joueur.licencie.DOUBLE_CLUB_ID,
                iddoubleclubcorpo = insc.joueur.licencie.DOUBLE_CLUB_CORPO_ID,
                Division = insc.division != null ? insc.division.DIV_LB : null,
                licID = insc.joueur.licencie.LIC_ID,
                TourID = insc.division.tour.TOUR_ID

            }).ToList();
        }
        
        /// <summary>
        /// Same projection as GetBeanById, ID and label only, but the row comes from the
        /// repository's GetminiBeanByCriteria; the result is null when nothing matches.
        /// </summary>
        public static Models.Bean.divisionBean GetMiniBeanById(miteroEntities bdd, long id)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pDivisionCriterion = new divisionSearchCriterion();
            pDivisionCriterion.ID = id;
            return repo.GetminiBeanByCriteria(pDivisionCriterion).Select(d => new divisionBean()
            {
                ID = d.DIV_ID,
                Libelle = d.DIV_LB,

            }).FirstOrDefault();
        }
        /// <summary>
        /// Looks up a tableau by id together with a licence value through
        /// tableauRepository.GetBeanByCrit and returns its header: label, division id, the querry
        /// link and two derived numbers. lastmanche is the number of niveaux attached to the
        /// tableau; the descending sort before Count leaves the count unchanged, so a tableau with
        /// four niveaux gives 4. idQuerry is the linked querry's QUERRY_ID, or 0 when the tableau
        /// has none. The result is null when no tableau matches.
        /// </summary>
        public static tableauBean GetMiniVarbeanByTabid(miteroEntities bdd, long id, long idLicence)
        {
            Models.tableauRepository repo = new Models.tableauRepository(bdd);
            tableauSearchCriterion pTableauCriterion = new tableauSearchCriterion();
            pTableauCriterion.ID = id;
            // LicID narrows the repository lookup; the same idLicence value is then matched
            // against INSC_ID of the tableau's inscriptions to read nmLicence, the LIC_NB_PLACE of
            // that inscription's licence, and is echoed back in idLicence.
            pTableauCriterion.LicID = idLicence;
            return repo.GetBeanByCrit(pTableauCriterion).Select(t => new tableauBean()
            {
                ID = t.TAB_ID,
                Libelle = t.TAB_LB,
                DivID = t.DIV_DIV_ID,
                lastmanche = t.niveaux.OrderByDescending(tri => tri.NIV_ID_NIVEAU).Count(),
                nmLicence = t.INSCRIPTIONs.Where(w => w.INSC_ID == idLicence).FirstOrDefault().joueur.licencie.LIC_NB_PLACE,
                idLicence = idLicence,
                idTableau = id,
                idQuerry = t.querry != null ? t.querry.QUERRY_ID : 0

            }).FirstOrDefault();
        }
        /// <summary>
        /// Returns the division's ID and label plus IdTour, read through the division's tour
        /// navigation; the result is null when the id matches no division.
        /// </summary>
        public static Models.Bean.divisionBean GetBeanWithTourById(miteroEntities bdd, long id)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pDivisionCriterion = new divisionSearchCriterion();
            pDivisionCriterion.ID = id;
            return repo.GetBeanByCriteria(pDivisionCriterion).Select(div => new divisionBean()
            {
                ID = div.DIV_ID,
                Libelle = div.DIV_LB,
                IdTour = div.tour.TOUR_ID
            }).FirstOrDefault();
        }
        /// <summary>
        /// Fetches one player of a poule with hand-written MySQL, starting from licencie and
        /// joining joueur, inscription, poule, type_classement and cat_sport. Because these are
        /// inner joins, a licence with no ranking type or no sport category produces no row at all.
        /// The poule id and licence number reach the query as MySqlParameter values rather than
        /// being spliced into the text.
        /// </summary>
        public static resultatMatchBean GetJoueurByPouleClassForfaitPoule(miteroEntities bdd, long pouleId,int numLicence, bool isForfait)
        {
            string req = "";

                // Each column alias must equal a property name on resultatMatchBean, because
                // Database.SqlQuery fills the bean by matching result column names to property
                // names; renaming an alias or a property leaves that property at its default.
                req = $"select l.`LIC_NB_LICENCE` as numLicence, "
                +$"l.`LIC_ID` as licenceId, "
                +$"i.`INSC_ID` as idInscription, "
                +$"i.`INSC_NB_RANG_POULE` as numpartie, "
                +$"t.`TCLST_LB` as classementLb, "
                +$"t.`TCLST_CD` as classementCode, "
                +$"l.`PERS_FG_SEXE` as sexe,  "
                +$"l.`LIC_NB_PLACE` as classementTNL, "
                +$"c.`CAT_CD` as categorieSportive, "
                +$"i.`INSC_NB_DOSSARD` as dossard, "
                +$"l.`PERS_LB_PRENOM` as prenom, "
                +$"l.`PERS_LB_NOM` as nom, "
                +$"i.`INSC_FG_ABSENT` as forfait "
                +$"From `licencie` l  "
                +$"inner join `joueur` j on l.`LIC_ID` = j.`LIC_ID` "
                +$"inner join `inscription` i on j.`JOUE_ID` = i.`JOUE_ID` "
                +$"inner join `poule` p on i.`POUL_ID` = p.`POUL_ID` "
                +$"inner join `type_classement` t on t.`TCLST_ID` = l.`TCLST_ID` "
                +$"inner join `cat_sport` c on c.`CAT_ID` = l.`CAT_ID` "
                +$"where i.`POUL_ID` = @pouleId "
                +$"and l.`LIC_NB_LICENCE` = @numLicence "
                +$"and i.`INSC_FG_ABSENT` = '{0}'";

            // ToList executes the query at this point and gathers every matching row, so Single
            // below sees the real row count.
            ICollection<resultatMatchBean> result = bdd.Database.SqlQuery<resultatMatchBean>(req, new MySqlParameter("@pouleId", pouleId), new MySqlParameter("@numLicence", numLicence)).ToList();
            // Single throws InvalidOperationException when no row or more than one row matches,
            // for example when the licence number has no inscription in that poule or appears on
            // two of them there; this method never returns null.
            return result.Single();

        }
        /// <summary>
        /// Builds a classementBean for the first classement row the repository returns for a
        /// licence id, nesting the joueur, licence differences, arbitre details, club, league and
        /// an optional second club. arbitreCadre exists only when LIC_FG_AR is 1 and is null
        /// otherwise, while arbitreRegional is always created, with an empty ValiditeArbitre when
        /// its date is null. DoubleClub and LibelleDouble are null when DOUBLE_CLUB_ID is null, and
        /// ClubCorpo's ID falls back to 1 when the licence has no corporate club. Arbitre dates are
        /// written day/month/year with only the day padded, so day 5, month 3, year Y gives
        /// "05/3/Y".
        /// </summary>
        public static classementBean GetClassementWithJoueur(miteroEntities bdd, long id)
        {
            // The result is null when the repository finds no classement for the licence;
            // FirstOrDefault takes the first row in whatever order the repository returns them.
            Models.classementRepository repo = new Models.classementRepository(bdd);
            ClassementSearchCriterion pClassementSearchCriterion = new ClassementSearchCriterion();
            // The licence id goes into pLicID, not ID, so the criterion selects classements by
            // licence rather than by classement id.
            pClassementSearchCriterion.pLicID = id;
            // Differences compare current and previous licence figures: DifPoint is LIC_NB_POINT
            // minus LIC_NB_POINT_PREC, so 1520 and 1480 give 40, and DifPlace does the same for
            // places. DifPlaceRegional counts a null factice place as 0, so current 12 and
            // previous null give 12. DifPointTourPrecCF takes LIC_NB_POINT_TOUR_PREC_CF, or
            // LIC_NB_POINT_TOTAL_CF when that is null, and subtracts LIC_NB_POINT_CF_PREC with
            // null counted as 0; a null tour value, total 30 and previous 10 give 20.
            return repo.GetBeanByCrit(pClassementSearchCriterion).Select(clst => new classementBean()
            {
                ID = clst.CLST_ID,
                places = clst.CLST_NB_PLACES,
                classement = clst.CLST_NB_CLASSEMENT,
                genClassement = clst.CLST_LB_CLASSEMENT,
                genPlace = clst.CLST_NB_PLACES,
                ClubCorpo = new clubBean()
                {
                    ID = clst.licencie.CLUB_CORPO_ID == null ? 1 : (long)clst.licencie.CLUB_CORPO_ID,

                },
                gameNum = (int)clst.CLST_NB_PARTIE,
                joueur = new joueurBean()
                {
                    ID = clst.joueur.JOUE_ID,
                    FicheJoueurMitero = clst.joueur.licencie.LIC_FG_FICHE_JOUEUR == 1,
                    NumLicence = clst.licencie.LIC_NB_LICENCE,
                    licencieBean = new licencieBean()
                    {
                        Nom = clst.licencie.PERS_LB_NOM,
                        Prenom = clst.licencie.PERS_LB_PRENOM,
                        DifPoint = (int)(clst.licencie.LIC_NB_POINT - clst.licencie.LIC_NB_POINT_PREC),
                        DifPlace = (int)(clst.licencie.LIC_NB_PLACE - clst.licencie.LIC_NB_PLACE_PREC),
                        DifPlaceRegional = (int)((clst.licencie.LIC_NB_PLACE_FACTICE == null ? 0 : clst.licencie.LIC_NB_PLACE_FACTICE) - (clst.licencie.LIC_NB_PLACE_FACTICE_PREC == null ? 0 : clst.licencie.LIC_NB_PLACE_FACTICE_PREC)),
                        DifPointTotalCadre = (int)clst.licencie.LIC_NB_POINT_TOTAL_CF - (clst.licencie.LIC_NB_POINT_CF_PREC == null ? 0 : clst.licencie.LIC_NB_POINT_CF_PREC),
                        DifPointTourPrecCF = (int)(clst.licencie.LIC_NB_POINT_TOUR_PREC_CF == null ? clst.licencie.LIC_NB_POINT_TOTAL_CF : clst.licencie.LIC_NB_POINT_TOUR_PREC_CF) - (clst.licencie.LIC_NB_POINT_CF_PREC == null ? 0 : clst.licencie.LIC_NB_POINT_CF_PREC),
                        TotalPointCadre = (int)clst.licencie.LIC_NB_POINT_CF_PREC,
                        arbitreCadre = clst.licencie.LIC_FG_AR == 1 ? new ArbitreBean()
                        {
                            Categorietype = clst.licencie.LIC_AR_CAT,
                            ValiditeArbitre = clst.licencie.LIC_AR_DT_VALIDITE_ARBITRE == null ? "" : clst.licencie.LIC_AR_DT_VALIDITE_ARBITRE.Value.Day.ToString().Length == 1 ? "0" + clst.licencie.LIC_AR_DT_VALIDITE_ARBITRE.Value.Day.ToString() + "/" + clst.licencie.LIC_AR_DT_VALIDITE_ARBITRE.Value.Month.ToString() + "/" + clst.licencie.LIC_AR_DT_VALIDITE_ARBITRE.Value.Year.ToString() : clst.licencie.LIC_AR_DT_VALIDITE_ARBITRE.Value.Day.ToString() + "/" + clst.licencie.LIC_AR_DT_VALIDITE_ARBITRE.Value.Month.ToString() + "/" + clst.licencie.LIC_AR_DT_VALIDITE_ARBITRE.Value.Year.ToString(),
                        } : null,
                        arbitreRegional = new ArbitreBean()
                        {
                            Categorietype = clst.licencie.LIC_AR_REG_CAT,
                            ValiditeArbitre = clst.licencie.LIC_AR_REG_DT_VALIDITE == null ? "" : clst.licencie.LIC_AR_REG_DT_VALIDITE.Value.Day.ToString().Length == 1 ? "0" + clst.licencie.LIC_AR_REG_DT_VALIDITE.Value.Day.ToString() + "/" + clst.licencie.LIC_AR_REG_DT_VALIDITE.Value.Month.ToString() + "/" + clst.licencie.LIC_AR_REG_DT_VALIDITE.Value.Year.ToString() : clst.licencie.LIC_AR_REG_DT_VALIDITE.Value.Day.ToString() + "/" + clst.licencie.LIC_AR_REG_DT_VALIDITE.Value.Month.ToString() + "/" + clst.licencie.LIC_AR_REG_DT_VALIDITE.Value.Year.ToString(),
                        }

                    },
                    Club = new clubBean()
                    {
                        ID = clst.licencie.club.CLUB_ID,
                        Libelle = clst.licencie.club.CLUB_NM ?? " ",
                        LibelleDouble = clst.licencie.DOUBLE_CLUB_ID == null ? null : clst.licencie.club1.CLUB_NM ?? " ",
                        Libelledepartement = clst.licencie.club.CLUB_LB_DEPARTEMENT,
                    },
                    leagueBean = new leagueBean()
                    {
                        ID = clst.licencie.club.ligue.LIG_ID,
                        Libelle = clst.licencie.club.ligue.LIG_NM,
                    },
                    DoubleClub = clst.licencie.DOUBLE_CLUB_ID == null ? null : new clubBean()
                    {
                        ID = clst.licencie.club1.CLUB_ID,
                        Libelle = clst.licencie.club1.CLUB_NM,
                        Libelledepartement = clst.licencie.club1.CLUB_LB_DEPARTEMENT,

                        leagueBean = new leagueBean()
                        {
                            ID = clst.licencie.club1.ligue.LIG_ID,
                            Libelle = clst.licencie.club1.ligue.LIG_NM,
                        }

                    },
                },
                credit = (int)clst.licencie.LIC_DB_CREDIT
            }).FirstOrDefault();
        }


        /// <summary>
        /// Lists the inscriptions that inscriptionRepository returns for a division criterion as
        /// inscriptionBeans: ids, ranks in tour and poule, tête-de-série flag, dossard, joueur
        /// identity, ranking, sport category, CF points and draw results. Ranking label, ranking
        /// code and sport category become null when the licence has no linked type_classement or
        /// cat_sport.
        /// </summary>
        public static ICollection<Models.Bean.inscriptionBean> GetInscBeanByCrit(miteroEntities bdd, long id)
        {

            Models.inscriptionRepository repo = new Models.inscriptionRepository(bdd);
            divisionSearchCriterion pCriterion = new divisionSearchCriterion();
            // Only ID is set on the criterion, so the division id is the sole value the repository
            // receives.
            pCriterion.ID = id;
            // club joins the main club's short name with " / " and the short name of the double
            // club fetched through clubService.GetQuickclubByID, so short names "ABC" and "XYZ"
            // give "ABC / XYZ" and a licence without DOUBLE_CLUB_ID gives just "ABC"; clubCorpo
            // does the same from the corporate club and DOUBLE_CLU_CLUB_ID. PointCFPrec uses
            // LIC_NB_POINT_TOUR_PREC_CF when present and falls back to LIC_NB_POINT_CF_PREC.
            // tirageQualified is true only for a stored 1.
            return repo.GetBeanByCriteria(pCriterion).Select(i => new Models.Bean.inscriptionBean()
                {
                    ID = i.INSC_ID,
                    joueurId = i.JOUE_ID,
                    licencieId = i.joueur.LIC_ID,
                    pouleId = i.POUL_ID,
                    Positiontour = i.INSC_NB_RANG_TOUR,
                    Positionpoule = i.INSC_NB_RANG_POULE,
                    NumLicence = i.joueur.licencie.LIC_NB_LICENCE,
                    IsTeteSerie = i.INSC_BL_TETE_SERIE == 1,
                    Dossard = i.INSC_NB_DOSSARD,
                    Nom = i.joueur.licencie.PERS_LB_NOM,
                    Prenom = i.joueur.licencie.PERS_LB_PRENOM,
                    DateNaissance = i.joueur.licencie.PERS_DT_NAISSANCE,
                    Numclub = i.joueur.licencie.club != null ? i.joueur.licencie.club.CLUB_NM : null,
                    NumclubCorpo = i.joueur.licencie.club_CORPO != null ? i.joueur.licencie.club_CORPO.CLUB_NM : null,
                    club = (i.joueur.licencie.club != null ? i.joueur.licencie.club.CLUB_LB_COURT : null) + (i.joueur.licencie.DOUBLE_CLUB_ID != null ? " / " + clubService.GetQuickclubByID(bdd, i.joueur.licencie.DOUBLE_CLUB_ID).CLUB_LB_COURT : ""),
                    clubCorpo = (i.joueur.licencie.club_CORPO != null ? i.joueur.licencie.club_CORPO.CLUB_LB_COURT : null) + (i.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? " / " + clubService.GetQuickclubByID(bdd, i.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_LB_COURT : ""),
                    NbPoint = i.joueur.licencie.LIC_NB_POINT,
                    Lbclassement = i.joueur.licencie.type_classement != null ? i.joueur.licencie.type_classement.TCLST_LB : null,
                    Cdclassement = i.joueur.licencie.type_classement != null ? i.joueur.licencie.type_classement.TCLST_CD : null,
                    Place = i.joueur.licencie.LIC_NB_PLACE,
                    FgEchelon = i.joueur.licencie.LIC_FG_ECHELON,
                    Sexe = i.joueur.licencie.PERS_FG_SEXE,
                    CategorieSportive = i.joueur.licencie.cat_sport != null ? i.joueur.licencie.cat_sport.CAT_LB : null,
                    CategorieSportiveCode = i.joueur.licencie.cat_sport != null ? i.joueur.licencie.cat_sport.CAT_CD : null,
                    PointCFCumul = i.joueur.licencie.LIC_NB_POINT_TOTAL_CF,
                    PointCFPrec = i.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF != null ? i.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF : i.joueur.licencie.LIC_NB_POINT_CF_PREC,
                    tirageQualified = i.INSC_BL_TIRAGE_TETE_SERIE == 1,
                    tiragePosition = i.INSC_TIRAGE_POS_TAB,
                    classementtableau = i.INSC_NM_CLASSEMENT,
                    Pointstableau = i.INSC_NB_POINT_TOUR,
                    Lettre = i.INSC_CD_LETTRE,
                    NumDoubleclub = i.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, i.joueur.licencie.DOUBLE_CLUB_ID).CLUB_NM : null,
                    NumDoubleclubCorpo = i.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, i.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_NM : null,


                }).ToList();


        }

        /// <summary>
        /// Lists the arbitre-poule assignments of one division: the division is loaded through
        /// GetBeanByCrit, and its arbitrepoules collection is projected into rows with assignment,
        /// division, poule and licence ids, poule and division labels and the arbitre's name. The
        /// division must exist, since FirstOrDefault returns null for an unknown id and reading
        /// arbitrepoules on it then throws NullReferenceException. The Select on arbitrepoules runs
        /// on the loaded division object, not inside the database query that found it.
        /// </summary>
        public static List<ArbitrePouleDifferentieForList> GetListArbitrePouleDifferentieByDivisionListv2(miteroEntities bdd, long divId)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pCriterion = new divisionSearchCriterion();
            pCriterion.ID = divId;
            return repo.GetBeanByCrit(pCriterion).FirstOrDefault().arbitrepoules.Select(arbPoule => new ArbitrePouleDifferentieForList()
            {
                ArbitrePouleId = arbPoule.ARB_POUL_ID,
                DivID = arbPoule.DIV_DIV_ID,
                PouleID = arbPoule.POUL_ID,
                licenceId = arbPoule.LIC_ID,
                LibellePoule = arbPoule.poule.POUL_LB,
                LibelleDivision = arbPoule.division.DIV_LB,
                Nom = arbPoule.licencie.PERS_LB_NOM,
                Prenom = arbPoule.licencie.PERS_LB_PRENOM

            }).ToList();

        }
        /// <summary>
        /// Same row shape as the division version, filled from
        /// poule_arbitre_divisionRepository.GetListArbitrePouleByDivPoul for one poule id;
        /// licenceId is not set here and keeps its default value.
        /// </summary>
        public static List<ArbitrePouleDifferentieForList> GetListArbitrePouleDifferentieByDivisionPouleList(miteroEntities bdd, long pouleId)
        {
            Models.poule_arbitre_divisionRepository repo = new Models.poule_arbitre_divisionRepository(bdd);
            return repo.GetListArbitrePouleByDivPoul(pouleId).Select(arbPoule => new ArbitrePouleDifferentieForList()
            {
                ArbitrePouleId = arbPoule.ARB_POUL_ID,
                DivID = arbPoule.DIV_DIV_ID,
                PouleID = arbPoule.POUL_ID,
                LibellePoule = arbPoule.poule.POUL_LB,
                LibelleDivision = arbPoule.division.DIV_LB,
                Nom = arbPoule.licencie.PERS_LB_NOM,
                Prenom = arbPoule.licencie.PERS_LB_PRENOM

            }).ToList();
        }

        public static List<inscriptionBean> GetInscriptionListByDivision(miteroEntities bdd, long divId)
        {
            return null;
        }
        /// <summary>
        /// Returns the joueurs of one division whose inscription has INSC_FG_ABSENT equal to 0,
        /// with name, licence number, sex, certificate date and code, league, club and department.
        /// CodeValideCertif is 0 when the licence has no CER_MED_ID, otherwise the linked
        /// certificat_medical's type code. WO always ends up 0 in this list because only rows with
        /// that absence flag pass the filter. As with the arbitre list, an unknown division id
        /// makes FirstOrDefault return null and the following member access throw.
        /// </summary>
        public static List<JoueurForList> GetJoueurByDivision(miteroEntities bdd, long divId)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pCriterion = new divisionSearchCriterion();
            pCriterion.ID = divId;
            return repo.GetBeanByCrit(pCriterion).FirstOrDefault().inscriptions.Where(w => w.INSC_FG_ABSENT == 0).Select(insc => new JoueurForList()
            {

                JoueurID = insc.joueur.JOUE_ID,
                Nom = insc.joueur.licencie.PERS_LB_NOM,
                Prenom = insc.joueur.licencie.PERS_LB_PRENOM,
                NumLicence = insc.joueur.licencie.LIC_NB_LICENCE,
                Sexe = insc.joueur.licencie.PERS_FG_SEXE,
                DateCertificat = insc.joueur.licencie.LIC_DT_CMS_SURCLASS,
                CodeValideCertif = insc.joueur.licencie.CER_MED_ID == null ? 0 : insc.joueur.licencie.certificat_medical.CER_MED_TYPE_CD,
                LigueId = insc.joueur.licencie.club.ligue.LIG_ID,
                LibelleLigue = insc.joueur.licencie.club.ligue.LIG_NM,
                LibelleClub = insc.joueur.licencie.club.CLUB_NM,
                IdClub = insc.joueur.licencie.club.CLUB_NM,
                LibelleDepartement = insc.joueur.licencie.club.CLUB_LB_DEPARTEMENT,
                WO = insc.INSC_FG_ABSENT,

            }).ToList();

        }
        /// <summary>
        /// Flattens every inscription of the division matched by GetBeanByCriteria into a
        /// joueurForDivisionListBean through SelectMany, so when no division matches the list is
        /// empty. Classement concatenates the ranking code with the place, so code "AB" and place
        /// 12 give "AB12". forfait, Inscription_TeteSerie, Tirage_TeteSerie and FicheJoueurMitero
        /// are true only for a stored 1, and Point is LIC_NB_POINT cast to int.
        /// </summary>
        public static ICollection<joueurForDivisionListBean> GetInscriptionBeanByIdDivision(miteroEntities bdd, long id)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pCriterion = new divisionSearchCriterion();
            pCriterion.ID = id;
            return repo.GetBeanByCriteria(pCriterion).SelectMany(d => d.inscriptions.Select(i => new joueurForDivisionListBean()
            {
                ID = i.INSC_ID,
                LicenceId = i.joueur.licencie.LIC_ID,
                LicenceNumero = i.joueur.licencie.LIC_NB_LICENCE,
                forfait = i.INSC_FG_ABSENT == 1,
                Nom = i.joueur.licencie.PERS_LB_NOM,
                Prenom = i.joueur.licencie.PERS_LB_PRENOM,
                Sexe = i.joueur.licencie.PERS_FG_SEXE,
                Inscription_TeteSerie = i.INSC_BL_TETE_SERIE == 1,
                Tirage_TeteSerie = i.INSC_BL_TIRAGE_TETE_SERIE == 1,
                Club = i.joueur.licencie.club.CLUB_LB_COURT,
                LogoFileName = i.joueur.licencie.club.logos.LOG_FILE_NAME,
                Classement = i.joueur.licencie.type_classement.TCLST_CD + i.joueur.licencie.LIC_NB_PLACE.ToString(),
                Categorie = i.joueur.licencie.cat_sport.CAT_CD,
                Point = (int)i.joueur.licencie.LIC_NB_POINT,
                FicheJoueurMitero = i.joueur.licencie.LIC_FG_FICHE_JOUEUR == 1,
            })).ToList();

        }
        /// <summary>
        /// Decides whether a licence may be entered in a tour. It reads the licence twice through
        /// licencieRepository, with the same id but PERS_FG_SEXE set to 0 in one criterion and 1 in
        /// the other, then reads the tour by id. For tour types 2 and 5, a licence whose
        /// LIC_FG_FICHE_JOUEUR is 0 in the sex-0 lookup is refused at once. Otherwise the answer
        /// comes from counting this licence's rows in the inscription query built from the tour's
        /// TOUR_SEUIL_* values.
        /// </summary>
        public static bool IsInscriptionPossible(miteroEntities bdd, long pTourID, long idlicencie)
        {
            Models.inscriptionRepository inscrepo = new Models.inscriptionRepository(bdd);
            Models.tourRepository tourRepo = new Models.tourRepository(bdd);
            Models.licencieRepository licRepo = new Models.licencieRepository(bdd);
            tourSearchCriterion pCriterion = new tourSearchCriterion();
            pCriterion.ID = pTourID;
            licencieSearchCriterion pCriterionLicenceHomme = new licencieSearchCriterion();
            pCriterionLicenceHomme.ID = idlicencie;
            pCriterionLicenceHomme.PERS_FG_SEXE = 0;
            licencieSearchCriterion pCriterionLicenceFemme = new licencieSearchCriterion();
            pCriterionLicenceFemme.ID = idlicencie;
            pCriterionLicenceFemme.PERS_FG_SEXE = 1;

            // FirstOrDefault leaves each lookup null when no licence has both the id and that sex
            // value.
            var listLicenceHomme = licRepo.GetBeanByCrit(pCriterionLicenceHomme).FirstOrDefault();
            var listLicenceFemme = licRepo.GetBeanByCrit(pCriterionLicenceFemme).FirstOrDefault();
            // The tour must exist: tourSeuil is dereferenced without a null check, so an unknown
            // pTourID throws NullReferenceException on the next line.
            var tourSeuil = tourRepo.GetBeanByCrit(pCriterion).FirstOrDefault();
            // The && stops evaluation when the tour type is neither 2 nor 5, so
            // LIC_FG_FICHE_JOUEUR of the sex-0 lookup is read only for those two types.
            if ((tourSeuil.TOUR_CD_TYPE == 2 || tourSeuil.TOUR_CD_TYPE == 5) && listLicenceHomme.LIC_FG_FICHE_JOUEUR == 0)
            {
                return false;
            }

            var nblicence = 0;

            // The count query is picked from PERS_FG_SEXE of the sex-0 lookup; both queries take
            // the tour id with TOUR_SEUIL_CLASSEMENT, TOUR_SEUIL_CLASSEMENT_DOUBLE,
            // TOUR_SEUIL_POINTS and TOUR_SEUIL_POINTS_DOUBLE, and only rows whose LIC_ID equals
            // idlicencie are counted.
            if (listLicenceHomme.PERS_FG_SEXE == 0)
            {
                nblicence = inscrepo.GetInscriptionByLicenceHomme(tourSeuil.TOUR_ID, tourSeuil.TOUR_SEUIL_CLASSEMENT, tourSeuil.TOUR_SEUIL_CLASSEMENT_DOUBLE, tourSeuil.TOUR_SEUIL_POINTS, tourSeuil.TOUR_SEUIL_POINTS_DOUBLE).Where(il => il.LIC_ID == idlicencie).ToList().Count;
            }
            else
            {
                nblicence = inscrepo.GetInscriptionByLicenceFemme(tourSeuil.TOUR_ID, tourSeuil.TOUR_SEUIL_CLASSEMENT, tourSeuil.TOUR_SEUIL_CLASSEMENT_DOUBLE, tourSeuil.TOUR_SEUIL_POINTS, tourSeuil.TOUR_SEUIL_POINTS_DOUBLE).Where(il => il.LIC_ID == idlicencie).ToList().Count;
            }
            // Exactly one matching row means the licence can be entered; zero rows, or two or
            // more, return false.
            if (nblicence == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the select-list rows for a division: one playerSelectBean per inscription of the
        /// matching division, flattened with SelectMany, holding inscription and licence ids,
        /// names, dossard, licence number, club name, ranking, points and echelon flag. mute and
        /// absent are true only when INSC_FG_QUALIFICATION or INSC_FG_ABSENT is 1; inscDossardbl
        /// carries the raw INSC_BL_TIRAGE_TETE_SERIE value, and inscDossardId repeats INSC_ID.
        /// </summary>
        public static List<playerSelectBean> GetPlayerListForSelect(miteroEntities bdd, long id)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pCriterion = new divisionSearchCriterion();
            pCriterion.ID = id;

            return repo.GetBeanByCrit(pCriterion).SelectMany(div => div.inscriptions.Select(insc => new playerSelectBean()
            {
                idinscription = insc.INSC_ID,
                idlicence = insc.joueur.licencie.LIC_ID,
                nom = insc.joueur.licencie.PERS_LB_NOM,
                prenom = insc.joueur.licencie.PERS_LB_PRENOM,
                numeroDossard = insc.INSC_NB_DOSSARD,
                numLicence = insc.joueur.licencie.LIC_NB_LICENCE,
                clubnom = insc.joueur.licencie.club.CLUB_NM,
                type_classementLb = insc.joueur.licencie.type_classement.TCLST_LB,
                type_classementCode = insc.joueur.licencie.type_classement.TCLST_CD,
                LIC_NB_PLACE = insc.joueur.licencie.LIC_NB_PLACE,
                points = insc.joueur.licencie.LIC_NB_POINT,
                fgEchelon = insc.joueur.licencie.LIC_FG_ECHELON,
                inscDossardbl = insc.INSC_BL_TIRAGE_TETE_SERIE,
                inscDossardId = insc.INSC_ID,
                mute = insc.INSC_FG_QUALIFICATION == 1,
                absent = insc.INSC_FG_ABSENT == 1

            })).ToList();
        }
        /// <summary>
        /// Lists the coupes rows attached to the division, one cupBean each, with the licence id
        /// and number and the ranking and points numbers and labels stored on the row; a division
        /// with no coupes, or no matching division, gives an empty list.
        /// </summary>
        public static List<cupBean> GetListCupByDivision(miteroEntities bdd, long id)
        {
            Models.divisionRepository repo = new Models.divisionRepository(bdd);
            divisionSearchCriterion pCriterion = new divisionSearchCriterion();
            pCriterion.ID = id;
            return repo.GetBeanByCrit(pCriterion).SelectMany(div => div.coupes.Select(cup => new cupBean()
            {
                ID = cup.COUP_ID,
                JoueurID = cup.licencie.LIC_ID,
                NumLicence = cup.licencie.LIC_NB_LICENCE,
                NumClassement = cup.NB_CLAS,
                LibelleClassement = cup.LIB_CLAS,
                NumPoints = cup.NB_POINT,
                LibellePoints = cup.LIB_POINT,

            })).ToList();
        }
        /// <summary>
        /// Returns the first tableau of a division, matched on DIV_DIV_ID, with every niveau and,
        /// inside each, every partie with its results and both inscriptions fully described. licId
        /// is copied to licenceId and also drives VarFormat. inscription2 is built only when
        /// INS_INSC_ID is set and is null otherwise. The result is null when the division has no
        /// tableau.
        /// </summary>
        public static tableauBean GetBeanTableauByIdWithNiveaux(miteroEntities bdd, long id, long licId)
        {
            divisionSearchCriterion pDivisionCriteria = new divisionSearchCriterion();
            pDivisionCriteria.ID = id;
            var repository = new Models.divisionRepository(bdd);
            // A first query reads TOUR_ID_STYLE of the division's tour; when the division is
            // missing, FirstOrDefault yields that type's default value.
            var divisionFormatCD = repository.GetBeanByCrit(pDivisionCriteria).Select(d => d.tour.TOUR_ID_STYLE).FirstOrDefault();
            // VarFormat depends on that style: for style 2 it counts the tableau_partie rows of
            // this division's niveaux in which licId is on either side, so a licence in three
            // parties gives 3; for any other style it is the style value itself. Nbresultat is
            // null when a partie has no TR_RESULTATs, otherwise the first result's two borne
            // counts, with Insc_ID_Win 1 when its winner is the partie's INSC_ID. IsForfait1 is
            // set when PARTI_BL_FORFAIT and PARTI_BL_GAGNE2 are both 1, IsForfait2 when
            // PARTI_BL_FORFAIT and PARTI_BL_GAGNE1 are; Is5Manche is true when DIV_NB_MANCHE_TAB
            // is 5.
            return bdd.tableaux.Where(t => t.DIV_DIV_ID == id).Include(t => t.niveaux).Select(t => new tableauBean()
            {
                ID = t.TAB_ID,
                DivID = t.DIV_DIV_ID,
                Libelle = t.TAB_LB,
                licenceId = licId,
                NumTableau = t.TAB_NM,
                VarFormat = divisionFormatCD == 2 ? bdd.tableau_partie.Where(tp => tp.niveau.tableau.DIV_DIV_ID == id).Count(tp => tp.inscription1.joueur.licencie.LIC_ID == licId || tp.inscription2.joueur.licencie.LIC_ID == licId) : divisionFormatCD,
                niveaux = t.niveaux.Select(n => new niveauBean()
                {
                    ID = n.NIV_ID,
                    RefNiveauId = n.NIVREF_ID,
                    RefLb = n.niveau_ref.NIVREF_LB_COURT,
                    NumColoneBar = n.NIV_NM_COLONNE_BAR,
                    NumColonePar = n.NIV_NM_COLONNE_POULE,
                    NumColoneTab = n.NIV_NM_COLONNE_TAB,
                    NumManche = n.NIV_NB_MANCHE,
                    NumMancheBar = n.NIV_NB_MANCHE_BARRAGE,
                    parties = n.tableau_parties.Select(p => new tableaupartieBean()
                    {
                        ID = p.TABPART_ID_TABLEAU,
                        BlPartieNJ = p.partie.PARTI_BL_NONJOUEE == 1,
                        Nbresultat = p.partie.TR_RESULTATs.Count == 0 ? null : p.partie.TR_RESULTATs.Select(r => new tableethRGuyBean()
                        {
                            Victoire1 = r.TRRES_NB_BORNE1,
                            Victoire2 = r.TRRES_NB_BORNE2,
                            Insc_ID_Win = r.INSC_ID_WIN == p.INSC_ID ? 1 : 0
                        }).FirstOrDefault(),
                        LastNiveauTab = (int)n.NIV_ID_NIVEAU,
                        Lbpartie = p.TABPART_LB_PARTIE,
                        NumClassement = p.TABPART_NM_TABLEAU,
                        Is5Manche = t.DIV_DIV_ID == null ? n.tableau.division.DIV_NB_MANCHE_TAB == 5 : t.division.DIV_NB_MANCHE_TAB == 5,
                        NbManches = t.DIV_DIV_ID == null ? n.tableau.division.DIV_NB_MANCHE_TAB : t.division.DIV_NB_MANCHE_TAB,
                        Isjoueur1Win = p.partie.PARTI_BL_GAGNE1 == 1,
                        Isjoueur2Win = p.partie.PARTI_BL_GAGNE2 == 1,
                        IsForfait1 = p.partie.PARTI_BL_FORFAIT == 1 && p.partie.PARTI_BL_GAGNE2 == 1,
                        IsForfait2 = p.partie.PARTI_BL_FORFAIT == 1 && p.partie.PARTI_BL_GAGNE1 == 1,
                        NumPartie = p.TABPART_NM_TABLEAU,
                        ligneTableau = p.TABPART_ID_TAB_SRC,
                        TabPgui = p.partie.TR_RESULTATs.Select(rs => new tableaupointguiBean()
                        {
                            ID = rs.TRRES_ID,
                            NbBorne1 = rs.TRRES_NB_BORNE1,
                            NbBorne2 = rs.TRRES_NB_BORNE2
                        }).ToList(),

                        inscription1 = new inscriptionBean()
                        {
                            ID = (int)p.INSC_ID,
                            NumLicence = p.inscription1.joueur.licencie.LIC_NB_LICENCE,
                            licencieId = p.inscription1.joueur.licencie.LIC_ID,
                            Nom = p.inscription1.joueur.licencie.PERS_LB_NOM,
                            Prenom = p.inscription1.joueur.licencie.PERS_LB_PRENOM,
                            NbPoint = p.inscription1.joueur.licencie.LIC_NB_POINT,
                            Lbclassement = p.inscription1.joueur.licencie.type_classement.TCLST_LB,
                            Cdclassement = p.inscription1.joueur.licencie.type_classement.TCLST_CD,
                            Place = p.inscription1.joueur.licencie.LIC_NB_PLACE,
                            FgEchelon = p.inscription1.joueur.licencie.LIC_FG_ECHELON,
                            AbsentBarrage = p.inscription1.INSC_FG_ABSENTBARRAGE == 1,
                            qualifie = p.inscription1.INSC_FG_QUALIFICATION == 1,
                            Positionpoule = p.inscription1.INSC_NB_RANG_POULE,
                            Numclub = p.inscription1.joueur.licencie.club.CLUB_NM,
                            NumclubCorpo = p.inscription1.joueur.licencie.club_CORPO != null ? p.inscription1.joueur.licencie.club_CORPO.CLUB_NM : null,
                            NumDoubleclub = p.inscription1.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, p.inscription1.joueur.licencie.DOUBLE_CLUB_ID).CLUB_NM : null,
                            NumDoubleclubCorpo = p.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, p.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_NM : null,
                            PointCFCumul = p.inscription1.joueur.licencie.LIC_NB_POINT_TOTAL_CF,
                            PointCFPrec = p.inscription1.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF != null ? p.inscription1.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF : p.inscription1.joueur.licencie.LIC_NB_POINT_CF_PREC,
                            name = p.inscription1.joueur.licencie.PERS_LB_NOM + " " + p.inscription1.joueur.licencie.PERS_LB_PRENOM,
                        },
                        inscription2 = p.INS_INSC_ID == null ? null : new inscriptionBean()
                        {
                            ID = (int)p.INS_INSC_ID,
                            NumLicence = p.inscription2.joueur.licencie.LIC_NB_LICENCE,
                            licencieId = p.inscription2.joueur.licencie.LIC_ID,
                            Nom = p.inscription2.joueur.licencie.PERS_LB_NOM,
                            Prenom = p.inscription2.joueur.licencie.PERS_LB_PRENOM,
                            NbPoint = p.inscription2.joueur.licencie.LIC_NB_POINT,
                            Lbclassement = p.inscription2.joueur.licencie.type_classement.TCLST_LB,
                            Cdclassement = p.inscription2.joueur.licencie.type_classement.TCLST_CD,
                            Place = p.inscription2.joueur.licencie.LIC_NB_PLACE,
                            FgEchelon = p.inscription2.joueur.licencie.LIC_FG_ECHELON,
                            AbsentBarrage = p.inscription2.INSC_FG_ABSENTBARRAGE == 1,
                            qualifie = p.inscription2.INSC_FG_QUALIFICATION == 1,
                            Positionpoule = p.inscription2.INSC_NB_RANG_POULE,
                            Numclub = p.inscription2.joueur.licencie.club.CLUB_NM,
                            NumclubCorpo = p.inscription2.joueur.licencie.club_CORPO != null ? p.inscription2.joueur.licencie.club_CORPO.CLUB_NM : null,
                            NumDoubleclub = p.inscription2.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, p.inscription2.joueur.licencie.DOUBLE_CLUB_ID).CLUB_NM : null,
                            NumDoubleclubCorpo = p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_NM : null,
                            PointCFCumul = p.inscription2.joueur.licencie.LIC_NB_POINT_TOTAL_CF,
                            PointCFPrec = p.inscription2.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF != null ? p.inscription2.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF : p.inscription2.joueur.licencie.LIC_NB_POINT_CF_PREC,
                            name = p.inscription2.joueur.licencie.PERS_LB_NOM + " " + p.inscription2.joueur.licencie.PERS_LB_PRENOM,
                            club = p.inscription2.joueur.licencie.club.CLUB_LB_COURT + (p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID == null ? "" : " / " + clubService.GetQuickclubByID(bdd, p.inscription2.joueur.licencie.DOUBLE_CLUB_ID).CLUB_LB_COURT),
                            clubCorpo = p.inscription2.joueur.licencie.club_CORPO != null ? p.inscription2.joueur.licencie.club_CORPO.CLUB_LB_COURT : null + (p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID == null ? "" : " / " + clubService.GetQuickclubByID(bdd, p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_LB_COURT)
                        }

                    }).ToList()
                }).ToList()
            }).FirstOrDefault();
        }
        /// <summary>
        /// Fetches, for each division id in listId, the first tableau of that division with its
        /// niveaux, parties, results and both inscriptions. One database query runs per id, so a
        /// long list means as many round trips. The result has one entry per id in listId order,
        /// duplicates included, and the entry is null for a division with no tableau. ID in each
        /// entry is the division id, not the tableau id.
        /// </summary>
        public static ICollection<tableauxBean> GetBeanTableauByListId(miteroEntities bdd, List<long> listId)
        {
            // l keeps the entries in the same order as listId; nothing is deduplicated or skipped.
            var l = new List<tableauxBean>();
            // Ids are handled one at a time; an empty listId returns an empty list without running
            // any query.
            foreach (var item in listId)
            {
                // Lettretableau keeps the label "Tableau" as it is; any other label is rebuilt as
                // "Tableau " plus the label from index 8 on, 8 being the length of "Tableau ", so
                // "Tableau B" stays "Tableau B". divLeague is the first league link of the
                // division reference, with null league fields when the link has no ligue. Niveaux
                // are sorted by NIV_ID. For inscription1, Nom and Prenom come from the partie's
                // LIC_LIC_NOM and LIC_LIC_PRENOM when INSC_ID is null.
                l.Add(bdd.tableaux.Include(t => t.niveaux).Where(t => t.DIV_DIV_ID == item).Select(t => new tableauxBean()
                {
                    ID = t.DIV_DIV_ID,
                    Lettretableau = t.TAB_LB == "Tableau" ? "Tableau" : "Tableau " + t.TAB_LB.Substring(8),
                    divLeague = t.division.divisionreference.diviref_leagues.Select(dl => new divisionRefLeagueBean()
                    {
                        ID = dl.ligue == null ? null : dl.ligue.LIG_ID,
                        Nom = dl.ligue == null ? null : dl.ligue.LIG_NM,
                        ligId = dl.ligue == null ? null : dl.ligue.LIG_ID,
                        ZonedispliguId = dl.ZONE_ID,
                        zoneid = dl.ZONE_ID,
                    }).FirstOrDefault(),
                    Niveaux = t.niveaux.Where(n => n.DIV_DIV_ID == item).Select(n => new niveauBean()
                    {
                        NumManche = n.NIV_NB_MANCHE,
                        RefLb = n.niveau_ref.NIVREF_LB_COURT,
                        NumColoneTab = n.NIV_NM_COLONNE_TAB,
                        NumColoneBar = n.NIV_NM_COLONNE_BAR,
                        NumMancheBar = n.NIV_NB_MANCHE_BARRAGE,
                        NumColonePar = n.NIV_NM_COLONNE_POULE,
                        ID = n.NIV_ID,
                        Tableau_parties = n.tableau_parties.Select(p => new tableaupartieBean()
                        {
                            ID = p.tableau.TAB_ID,
                            BlPartieNJ = p.partie.PARTI_BL_NONJOUEE == 1,
                            Is5Manche = p.tableau.division.DIV_NB_MANCHE_TAB == 5,
                            NbManches = p.tableau.division.DIV_NB_MANCHE_TAB,
                            LastNiveauTab = (int)n.NIV_ID_NIVEAU,
                            Nbresultat = p.partie.TR_RESULTATs.Count == 0 ? null : p.partie.TR_RESULTATs.Select(r => new tableethRGuyBean()
                            {
                                Victoire1 = r.TRRES_NB_BORNE1,
                                Victoire2 = r.TRRES_NB_BORNE2
                            }).FirstOrDefault(),
                            Lbpartie = p.TABPART_LB_PARTIE,
                            NumClassement = p.TABPART_NM_TABLEAU,
                            IsForfait1 = p.partie.PARTI_BL_FORFAIT == 1 && p.partie.PARTI_BL_GAGNE2 == 1,
                            IsForfait2 = p.partie.PARTI_BL_FORFAIT == 1 && p.partie.PARTI_BL_GAGNE1 == 1,
                            NumPartie = p.TABPART_NM_TABLEAU,
                            ligneTableau = p.TABPART_ID_TAB_SRC,
                            inscription1 = new inscriptionBean()
                            {
                                ID = (int)p.INSC_ID,
                                NumLicence = p.inscription1.joueur.licencie.LIC_NB_LICENCE,
                                licencieId = p.inscription1.joueur.licencie.LIC_ID,
                                Nom = p.INSC_ID != null ? p.inscription1.joueur.licencie.PERS_LB_NOM : p.partie.LIC_LIC_NOM,
                                Prenom = p.INSC_ID != null ? p.inscription1.joueur.licencie.PERS_LB_PRENOM : p.partie.LIC_LIC_PRENOM,
                                NbPoint = p.inscription1.joueur.licencie.LIC_NB_POINT,
                                Lbclassement = p.inscription1.joueur.licencie.type_classement.TCLST_LB,
                                Cdclassement = p.inscription1.joueur.licencie.type_classement.TCLST_CD,
                                Place = p.inscription1.joueur.licencie.LIC_NB_PLACE,
                                FgEchelon = p.inscription1.joueur.licencie.LIC_FG_ECHELON,
                                AbsentBarrage = p.inscription1.INSC_FG_ABSENTBARRAGE == 1,
                                qualifie = p.inscription1.INSC_FG_QUALIFICATION == 1,
                                Positionpoule = p.inscription1.INSC_NB_RANG_POULE,
                                Numclub = p.inscription1.joueur.licencie.club.CLUB_NM,
                                NumclubCorpo = p.inscription1.joueur.licencie.club_CORPO != null ? p.inscription1.joueur.licencie.club_CORPO.CLUB_NM : null,
                                NumDoubleclub = p.inscription1.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, p.inscription1.joueur.licencie.DOUBLE_CLUB_ID).CLUB_NM : null,
                                NumDoubleclubCorpo = p.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, p.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_NM : null,
                                PointCFCumul = p.inscription1.joueur.licencie.LIC_NB_POINT_TOTAL_CF,
                                PointCFPrec = p.inscription1.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF != null ? p.inscription1.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF : p.inscription1.joueur.licencie.LIC_NB_POINT_CF_PREC,
                                club = p.inscription1.joueur.licencie.club.CLUB_LB_COURT + (p.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID == null ? "" : " / " + clubService.GetQuickclubByID(bdd, p.inscription1.joueur.licencie.DOUBLE_CLUB_ID).CLUB_LB_COURT),
                                clubCorpo = p.inscription1.joueur.licencie.club_CORPO != null ? p.inscription1.joueur.licencie.club_CORPO.CLUB_LB_COURT : null + (p.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID == null ? "" : " / " + clubService.GetQuickclubByID(bdd, p.inscription1.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_LB_COURT)
                            },
                            inscription2 = new inscriptionBean()
                            {
                                ID = (int)p.INS_INSC_ID,
                                NumLicence = p.inscription2.joueur.licencie.LIC_NB_LICENCE,
                                licencieId = p.inscription2.joueur.licencie.LIC_ID,
                                Nom = p.inscription2.joueur.licencie.PERS_LB_NOM,
                                Prenom = p.inscription2.joueur.licencie.PERS_LB_PRENOM,
                                NbPoint = p.inscription2.joueur.licencie.LIC_NB_POINT,
                                Lbclassement = p.inscription2.joueur.licencie.type_classement.TCLST_LB,
                                Cdclassement = p.inscription2.joueur.licencie.type_classement.TCLST_CD,
                                Place = p.inscription2.joueur.licencie.LIC_NB_PLACE,
                                FgEchelon = p.inscription2.joueur.licencie.LIC_FG_ECHELON,
                                AbsentBarrage = p.inscription2.INSC_FG_ABSENTBARRAGE == 1,
                                qualifie = p.inscription2.INSC_FG_QUALIFICATION == 1,
                                Positionpoule = p.inscription2.INSC_NB_RANG_POULE,
                                Numclub = p.inscription2.joueur.licencie.club.CLUB_NM,
                                NumclubCorpo = p.inscription2.joueur.licencie.club_CORPO != null ? p.inscription2.joueur.licencie.club_CORPO.CLUB_NM : null,
                                NumDoubleclub = p.inscription2.joueur.licencie.DOUBLE_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, p.inscription2.joueur.licencie.DOUBLE_CLUB_ID).CLUB_NM : null,
                                NumDoubleclubCorpo = p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID != null ? clubService.GetQuickclubByID(bdd, p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_NM : null,
                                PointCFCumul = p.inscription2.joueur.licencie.LIC_NB_POINT_TOTAL_CF,
                                PointCFPrec = p.inscription2.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF != null ? p.inscription2.joueur.licencie.LIC_NB_POINT_TOUR_PREC_CF : p.inscription2.joueur.licencie.LIC_NB_POINT_CF_PREC,
                                club = p.inscription2.joueur.licencie.club.CLUB_LB_COURT + (p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID == null ? "" : " / " + clubService.GetQuickclubByID(bdd, p.inscription2.joueur.licencie.DOUBLE_CLUB_ID).CLUB_LB_COURT),
                                clubCorpo = p.inscription2.joueur.licencie.club_CORPO != null ? p.inscription2.joueur.licencie.club_CORPO.CLUB_LB_COURT : null + (p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID == null ? "" : " / " + clubService.GetQuickclubByID(bdd, p.inscription2.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_LB_COURT)
                            },
                            TabPgui = p.partie.TR_RESULTATs.Select(rs => new tableaupointguiBean()
                            {
                                ID = rs.TRRES_ID,
                                NbBorne1 = rs.TRRES_NB_BORNE1,
                                NbBorne2 = rs.TRRES_NB_BORNE2
                            }).ToList()
                        }).ToList()
                    }).OrderBy(o => o.ID).ToList(),
                }).FirstOrDefault());
            }
            // The list itself is never null but may contain null entries for divisions without a
            // tableau.
            return l;
        }
        /// <summary>
        /// Returns the first tableau of a division with its niveaux belonging to that same
        /// division, each niveau listing its parties with win and PARTI_BL_FORFAIT flags, result
        /// scores and a short description of both inscriptions. For each result,
        /// IdInscriptionGagnant is INSC_ID_WIN cast to long; IdLicenceSouhaite is inscription2's
        /// licence when inscription1's JOUE_ID equals INSC_ID_WIN and inscription1's otherwise;
        /// IdInscriptionLoser is inscription2's INSC_ID when INSC_ID_WIN equals the partie's
        /// LIC_LIC_ID, otherwise inscription1's. inscription2 is null when the partie has no
        /// INS_INSC_ID.
        /// </summary>
        public static tableauBean GetNiveauByDivisionId(miteroEntities bdd, long divisionId)
        {
            // The niveau filter on DIV_DIV_ID keeps only niveaux recorded for the same division as
            // the tableau; the result is null when the division has no tableau.
            return bdd.tableaux.Include(t => t.niveaux).Where(t => t.DIV_DIV_ID == divisionId).Select(t => new tableauBean()
            {
                ID = t.DIV_DIV_ID,
                Lettretableau = t.TAB_LB,
                allNiveaux = t.niveaux.Where(n => n.DIV_DIV_ID == divisionId).Select(n => new niveauBean()
                {
                    NumManche = n.NIV_NB_MANCHE,
                    IdTableau = n.TAB_TAB_ID,
                    ID = n.NIV_ID,
                    ListeParties = n.tableau_parties.Select(p => new tableaupartieBean()
                    {
                        BlPartieNJ = p.partie.PARTI_BL_NONJOUEE == 1,
                        listePointGuy = p == null ? null : p.partie.TR_RESULTATs.Select(rs => new tableaupointguiBean()
                        {
                            ID = rs.TRRES_ID,
                            IdInscriptionGagnant = (long)rs.INSC_ID_WIN,
                            IdLIcence = rs.partie.tableau_partie.inscription1.JOUE_ID == (rs.partie.tableau_partie.niveau.NIV_ID_NIVEAU == null ? rs.partie.tableau_partie.inscription2.JOUE_ID : rs == null ? rs.partie.tableau_partie.inscription2.JOUE_ID : rs.INSC_ID_WIN) ? rs.partie.tableau_partie.inscription1.joueur.licencie.LIC_ID : rs.partie.tableau_partie.inscription2.joueur.licencie.LIC_ID,
                            IdLicenceSouhaite = rs.partie.tableau_partie.inscription1.JOUE_ID == rs.INSC_ID_WIN ? rs.partie.tableau_partie.inscription2.joueur.licencie.LIC_ID : rs.partie.tableau_partie.inscription1.joueur.licencie.LIC_ID,
                            IdInscriptionLoser = rs.INSC_ID_WIN == p.LIC_LIC_ID ? p.inscription2.INSC_ID : p.inscription1.INSC_ID,
                            NbBorne1 = rs.TRRES_NB_BORNE1,
                            NbBorne2 = rs.TRRES_NB_BORNE2
                        }).ToList(),
                        Isjoueur1Win = p.partie.PARTI_BL_GAGNE1 == 1,
                        Isjoueur2Win = p.partie.PARTI_BL_GAGNE2 == 1,
                        IsForfait1 = p.partie.PARTI_BL_FORFAIT == 1 && p.partie.PARTI_BL_GAGNE2 == 1,
                        IsForfait2 = p.partie.PARTI_BL_FORFAIT == 1 && p.partie.PARTI_BL_GAGNE1 == 1,
                        TabPgui = p.partie.TR_RESULTATs.Select(rs => new tableaupointguiBean()
                        {
                            NbBorne1 = rs.TRRES_NB_BORNE1,
                            NbBorne2 = rs.TRRES_NB_BORNE2
                        }).ToList(),
                        inscription1 = p == null ? null : new inscriptionBean()
                        {
                            licencieId = p.inscription1.licencie.LIC_ID,
                            Positionpoule = p.inscription1.INSC_NB_RANG_POULE,
                            Lettre = p.inscription1.INSC_CD_LETTRE,
                            tirageQualified = p.inscription1.INSC_BL_TIRAGE_TETE_SERIE == 1,
                            qualifie = p.inscription1.INSC_FG_QUALIFICATION == 1,
                            forfait = p.inscription1.INSC_FG_ABSENT == 1,
                            Place = p.inscription1.joueur.licencie.LIC_NB_PLACE,
                            FgEchelon = p.inscription1.joueur.licencie.LIC_FG_ECHELON
                        },
                        inscription2 = p.INS_INSC_ID == null ? null : new inscriptionBean()
                        {
                            licencieId = p.inscription2.licencie.LIC_ID,
                            Positionpoule = p.inscription2.INSC_NB_RANG_POULE,
                            Lettre = p.inscription2.INSC_CD_LETTRE,
                            tirageQualified = p.inscription2.INSC_BL_TIRAGE_TETE_SERIE == 1,
                            qualifie = p.inscription2.INSC_FG_QUALIFICATION == 1,
                            forfait = p.inscription2.INSC_FG_ABSENT == 1,
                            Place = p.inscription2.joueur.licencie.LIC_NB_PLACE,
                            FgEchelon = p.inscription2.joueur.licencie.LIC_FG_ECHELON
                        }
                    }).OrderBy(o => o.NumClassement).ToList()
                }).ToList()
            }).FirstOrDefault();
        }
        /// <summary>
        /// Returns the first tableau of a division with a league summary, a joueur id and, per
        /// niveau, the parties' results and tableau line. divLeague takes the first league link of
        /// the division reference, with ID 1 and null name and ligId when the link has no ligue.
        /// JoueurID is the JOUE_ID of the first inscription, in the division-reference's division,
        /// whose JOUE_ID equals the reference's JOUE_ID. ligneTableau is the first NB_LIGNE of the
        /// tableau's querry rows, or null when there is no querry; Is5Manche is true when
        /// DIV_NB_MANCHE_TAB is 5.
        /// </summary>
        public static tableauBean GetAllNiveauByDivisionId(miteroEntities bdd, long divisionId)
        {
            // IdLIcence of each result is inscription2's licence when inscription1's JOUE_ID
            // equals INSC_ID_WIN, otherwise inscription1's; the result is null when the division
            // has no tableau.
            return bdd.tableaux.Include(t => t.niveaux).Include(t => t.INSCRIPTIONs).Where(t => t.DIV_DIV_ID == divisionId).Select(t => new tableauBean()
            {
                ID = t.DIV_DIV_ID,
                Lettretableau = t.TAB_LB,
                divLeague = t.division.divisionreference.diviref_leagues.Select(dl => new divisionRefLeagueBean()
                {
                    ID = dl.ligue == null ? 1 : dl.ligue.LIG_ID,
                    Nom = dl.ligue == null ? null : dl.ligue.LIG_NM,
                    ligId = dl.ligue == null ? null : dl.ligue.LIG_ID,
                    ZonedispliguId = dl.ZONE_ID,
                }).FirstOrDefault(),
                JoueurID = t.divisionreference.division.inscriptions.Where(ins => ins.JOUE_ID == t.divisionreference.JOUE_ID).FirstOrDefault().JOUE_ID,
                allNiveaux = t.niveaux.Where(n => n.DIV_DIV_ID == divisionId).Select(n => new niveauBean()
                {
                    NumManche = n.NIV_NB_MANCHE,
                    ID = n.NIV_ID,
                    idTableau = n.TAB_TAB_ID,
                    ListeParties = n.tableau_parties.Select(p => new tableaupartieBean()
                    {
                        BlPartieNJ = p.partie.PARTI_BL_NONJOUEE == 1,
                        Is5Manche = p.tableau.division.DIV_NB_MANCHE_TAB == 5,
                        listePointGuy = p == null ? null : p.partie.TR_RESULTATs.Select(rs => new tableaupointguiBean()
                        {
                            ID = rs.TRRES_ID,
                            IdInscriptionGagnant = (long)rs.INSC_ID_WIN,
                            IdLIcence = p.inscription1.JOUE_ID == rs.INSC_ID_WIN ? p.inscription2.joueur.licencie.LIC_ID : p.inscription1.joueur.licencie.LIC_ID,
                            NbBorne1 = rs.TRRES_NB_BORNE1,
                            NbBorne2 = rs.TRRES_NB_BORNE2
                        }).ToList(),
                        ligneTableau = p.tableau.querry != null ? p.tableau.querry.Select(q => q.NB_LIGNE).FirstOrDefault() : null,
                    }).OrderBy(o => o.NumClassement).ToList()
                }).ToList()
            }).FirstOrDefault();
        }
        /// <summary>
        /// Returns the divisions a user may see, chosen by the user's authorization level, each
        /// with its tour, tour type, counts and setup checks. Divisions whose tour has TOUR_CD_TYPE
        /// 8, 9 or 1 are left out in every branch. SUPERADMIN and ADMIN see all remaining
        /// divisions, LIGUE only those whose tour's league matches the user's LIG_ID, ZONE only
        /// those whose tour's zone matches the user's ZONE_ID, and any other level gets an empty
        /// list.
        /// </summary>
        public static List<divisionBean> GetDivisionListWithTourByUserRole(miteroEntities bdd, long pUserRoleID)
        {
            // finalRes is filled by whichever branch runs and returned as a new List through
            // ToList.
            ICollection<Models.Bean.divisionBean> finalRes = new List<Models.Bean.divisionBean>();
            Models.utilisateurRepository pRepository;

            Models.utilisateur pUser;

            try
            {
                pRepository = new Models.utilisateurRepository(bdd);
                pUser = pRepository.Get(pUserRoleID);
            }
            catch (Exception myException)
            {
                // Any failure while building the repository or reading the user reaches the caller
                // as a plain Exception with no message and no inner exception.
                throw new Exception();
            }


            // The numeric UTIL_NB_AUTHORITHE is cast to enumAuthorization and the switch compares
            // its name; a value with no named member formats as its digits and therefore reaches
            // default.
            switch (((enumAuthorization)(pUser.UTIL_NB_AUTHORITHE)).ToString())
            {
                // SUPERADMIN and ADMIN share one branch with no league or zone filter.
                case "SUPERADMIN":
                case "ADMIN":

                    // Each bean carries setup counters: IntVerifResult counts the tour's
                    // feuille_matches with any of the four FEUIL_MATCH_LIC_*_START or _RESULT
                    // flags at 1; NbTableau counts tableaux; NbNiv1 counts tableaux having a
                    // niveau with NIV_ID_NIVEAU 1; querrycheck and queryInitialize count tableaux
                    // without a querry. querrycheckOk is true when at least one tableau has
                    // TAB_BL_ZONE_1_OK or TAB_BL_ZONE_2_OK null or 0, so three tableaux of which
                    // one has zone 2 at 0 give true.
                    foreach (var item in bdd.divisions.Where(d => d.tour.TOUR_CD_TYPE != 8 && d.tour.TOUR_CD_TYPE != 9 && d.tour.TOUR_CD_TYPE != 1).Select(d => new Models.Bean.divisionBean()
                    {
                        ID = d.DIV_ID,
                        Libelle = d.DIV_LB,
                        tourBean = new Models.Bean.tourBean()
                        {
                            ID = d.tour.TOUR_ID,
                            Valide = d.tour.TOUR_BL_VALIDE == 1,
                            Libelle = d.tour.TOUR_LB,
                            TourTypeBean = new Models.Bean.tour_typeBean()
                            {
                                ID = d.tour.tour_type.TOUR_CD,
                                Diverouge = d.tour.tour_type.TYPTOUR_FG_DIV_ROUGE,
                                TeteSerie = d.tour.tour_type.TYPTOUR_FG_TETE_SERIE,
                            },

                        },
                        tableau = new tableauBean()
                        {
                            IntVerifResult = d.tour.feuille_matches.Count(fm => fm.FEUIL_MATCH_LIC_1_START == 1 || fm.FEUIL_MATCH_LIC_2_START == 1 || fm.FEUIL_MATCH_LIC_2_RESULT == 1 || fm.FEUIL_MATCH_LIC_1_RESULT == 1),
                            NbTableau = d.tableaux.Count,
                            NbNiv1 = d.tableaux.Count(t => t.niveaux.Select(np => np.NIV_ID_NIVEAU).Contains(1)),
                            NbEpreuveTabInit = d.epreuves_tableaux_init.Count,
                            querrycheck = d.tableaux.Count(t => t.querry == null),
                            querrycheckOk = d.tableaux.Count(t => t.TAB_BL_ZONE_1_OK == null || t.TAB_BL_ZONE_1_OK == 0 || t.TAB_BL_ZONE_2_OK == 0 || t.TAB_BL_ZONE_2_OK == null) != 0
                        },
                        PouleBean = new Models.Bean.pouleBean()
                        {
                            Nbjoueurs = d.inscriptions.Count,
                            Nbjoueurpoule = d.DIV_NB_JOUEURS_PAR_POULE
                        },
                        queryInitialize = d.tableaux.Count(t => t.querry == null),
                        queryNotSet = d.tableaux.Count(t => t.querry.TAB_BL_ZONE_1_OK == 0 || t.querry.TAB_BL_ZONE_2_OK == 0)
                    }))
                    {
                        // The query runs as the foreach enumerates it, each projected bean being
                        // appended to finalRes.
                        finalRes.Add(item);
                    }

                    return finalRes.ToList();
                // LIGUE users see only divisions whose tour belongs to their own league; each bean
                // also carries that league's name under tourBean.ligue.
                case "LIGUE":
                    // Unlike the admin branch, querrycheck counts only tableaux labelled exactly
                    // "Tableau" that have no querry, while queryInitialize still counts every
                    // tableau without one; for two such tableaux, one labelled "Tableau" and one
                    // "Tableau B", querrycheck is 1 and queryInitialize 2.
                    foreach (var item in bdd.divisions.Where(d => d.tour.ligue.LIG_ID == pUser.LIG_ID && (d.tour.TOUR_CD_TYPE != 8 && d.tour.TOUR_CD_TYPE != 9 && d.tour.TOUR_CD_TYPE != 1)).Select(d => new Models.Bean.divisionBean()
                    {
                        ID = d.DIV_ID,
                        Libelle = d.DIV_LB,
                        tourBean = new Models.Bean.tourBean()
                        {
                            ID = d.tour.TOUR_ID,
                            Valide = d.tour.TOUR_BL_VALIDE == 1,
                            Libelle = d.tour.TOUR_LB,
                            TourTypeBean = new Models.Bean.tour_typeBean()
                            {
                                ID = d.tour.tour_type.TOUR_CD,
                                Diverouge = d.tour.tour_type.TYPTOUR_FG_DIV_ROUGE,
                                TeteSerie = d.tour.tour_type.TYPTOUR_FG_TETE_SERIE,
                            },
                            ligue = new Models.Bean.leagueBean()
                            {
                                Libelle = d.tour.ligue.LIG_NM
                            }

                        },
                        tableau = new tableauBean()
                        {
                            IntVerifResult = d.tour.feuille_matches.Count(fm => (fm.FEUIL_MATCH_LIC_1_START == 1 || fm.FEUIL_MATCH_LIC_2_START == 1 || fm.FEUIL_MATCH_LIC_2_RESULT == 1 || fm.FEUIL_MATCH_LIC_1_RESULT == 1)),
                            NbTableau = d.tableaux.Count,
                            NbNiv1 = d.tableaux.Count(t => t.niveaux.Select(np => np.NIV_ID_NIVEAU).Contains(1)),
                            NbEpreuveTabInit = d.epreuves_tableaux_init.Count,
                            querrycheck = d.tableaux.Where(t => t.TAB_LB == "Tableau").Count(t => t.querry == null),
                            querrycheckOk = d.tableaux.Count(t => t.TAB_BL_ZONE_1_OK == null || t.TAB_BL_ZONE_1_OK == 0 || t.TAB_BL_ZONE_2_OK == 0 || t.TAB_BL_ZONE_2_OK == null) != 0
                        },
                        PouleBean = new Models.Bean.pouleBean()
                        {
                            Nbjoueurs = d.inscriptions.Count,
                            Nbjoueurpoule = d.DIV_NB_JOUEURS_PAR_POULE
                        },
                        queryInitialize = d.tableaux.Count(t => t.querry == null),
                        queryNotSet = d.tableaux.Count(t => t.querry.TAB_BL_ZONE_1_OK == 0 || t.querry.TAB_BL_ZONE_2_OK == 0)
                    }))
                    {
                        finalRes.Add(item);
                    }

                    return finalRes.ToList();
                // ZONE users see divisions whose tour's zone id equals their ZONE_ID; the
                // projection matches the LIGUE branch, league name and "Tableau"-only querrycheck
                // included.
                case "ZONE":
                    foreach (var item in bdd.divisions.Where(d => d.tour.zone.ZONE_ID == pUser.ZONE_ID && (d.tour.TOUR_CD_TYPE != 8 && d.tour.TOUR_CD_TYPE != 9 && d.tour.TOUR_CD_TYPE != 1)).Select(d => new Models.Bean.divisionBean()
                    {
                        ID = d.DIV_ID,
                        Libelle = d.DIV_LB,
                        tourBean = new Models.Bean.tourBean()
                        {
                            ID = d.tour.TOUR_ID,
                            Valide = d.tour.TOUR_BL_VALIDE == 1,
                            Libelle = d.tour.TOUR_LB,
                            TourTypeBean = new Models.Bean.tour_typeBean()
                            {
                                ID = d.tour.tour_type.TOUR_CD,
                                Diverouge = d.tour.tour_type.TYPTOUR_FG_DIV_ROUGE,
                                TeteSerie = d.tour.tour_type.TYPTOUR_FG_TETE_SERIE,
                            },
                            ligue = new Models.Bean.leagueBean()
                            {
                                Libelle = d.tour.ligue.LIG_NM
                            }

                        },
                        tableau = new tableauBean()
                        {
                            IntVerifResult = d.tour.feuille_matches.Count(fm => fm.FEUIL_MATCH_LIC_1_START == 1 || fm.FEUIL_MATCH_LIC_2_START == 1 || fm.FEUIL_MATCH_LIC_2_RESULT == 1 || fm.FEUIL_MATCH_LIC_1_RESULT == 1),
                            NbTableau = d.tableaux.Count,
                            NbNiv1 = d.tableaux.Count(t => t.niveaux.Select(np => np.NIV_ID_NIVEAU).Contains(1)),
                            NbEpreuveTabInit = d.epreuves_tableaux_init.Count,
                            querrycheck = d.tableaux.Where(t => t.TAB_LB == "Tableau").Count(t => t.querry == null),
                            querrycheckOk = d.tableaux.Count(t => t.TAB_BL_ZONE_1_OK == null || t.TAB_BL_ZONE_1_OK == 0 || t.TAB_BL_ZONE_2_OK == 0 || t.TAB_BL_ZONE_2_OK == null) != 0
                        },
                        PouleBean = new Models.Bean.pouleBean()
                        {
                            Nbjoueurs = d.inscriptions.Count,
                            Nbjoueurpoule = d.DIV_NB_JOUEURS_PAR_POULE
                        },
                        queryInitialize = d.tableaux.Count(t => t.querry == null),
                        queryNotSet = d.tableaux.Count(t => t.querry.TAB_BL_ZONE_1_OK == 0 || t.querry.TAB_BL_ZONE_2_OK == 0)
                    }))
                    {
                        finalRes.Add(item);
                    }

                    return finalRes.ToList();
                // Any other authorization name, including the digits of a value with no enum
                // member, returns an empty list instead of throwing.
                default:
                    return new List<Models.Bean.divisionBean>();
            }
        }
        /// <summary>
        /// Passes the search bean and division id to
        /// inscriptionRepository.GetInscriptionFicheRencontreList and returns its rows as a new
        /// list.
        /// </summary>
        public static List<InscriptionForFicheRencontreListBean> GetPlayersByDivisionIDWithSearch(miteroEntities bdd, EquipeFicheRencontresSearchBean search, int idDiv)
        {
            Models.inscriptionRepository repo = new Models.inscriptionRepository(bdd);
            // ToList runs the repository query here, before the rows are copied into the returned
            // list.
            var result = repo.GetInscriptionFicheRencontreList(search, idDiv).ToList();

            return new List<InscriptionForFicheRencontreListBean>(result);
        }
        /// <summary>
        /// Returns the tableaux of a division that also have the given TAB_ID, each with label,
        /// number and the niveaux of that division holding their parties. Each partie carries its
        /// result scores with IdLIcence set to inscription2's licence when inscription1's JOUE_ID
        /// equals INSC_ID_WIN and to inscription1's otherwise, the first NB_LIGNE of the tableau's
        /// querry or null, and short descriptions of both inscriptions, inscription2 being null
        /// when INS_INSC_ID is null.
        /// </summary>
        public static List<tableauBean> GetTableauByDivisionIdandID(miteroEntities bdd, long divisionId, long idTab)
        {
            // Both the division id and the tableau id must agree, so a tableau id belonging to
            // another division gives an empty list rather than null.
            return bdd.tableaux.Include(t => t.niveaux).Where(t => t.DIV_DIV_ID == divisionId && t.TAB_ID == idTab).Select(t => new tableauBean()
            {
                LettretableauSeule = t.TAB_LB,
                ID = t.TAB_ID,
                NumTableau = t.TAB_NM,
                allNiveaux = t.niveaux.Where(n => n.DIV_DIV_ID == divisionId).Select(n => new niveauBean()
                {
                    NumManche = n.NIV_NB_MANCHE,
                    ID = n.NIV_ID,
                    ListeParties = n.tableau_parties.Select(p => new tableaupartieBean()
                    {
                        BlPartieNJ = p.partie.PARTI_BL_NONJOUEE == 1,
                        Is5Manche = p.partie.TR_RESULTATs.Count != 5,
                        listePointGuy = p == null ? null : p.partie.TR_RESULTATs.Select(rs => new tableaupointguiBean()
                        {
                            ID = rs.TRRES_ID,
                            IdInscriptionGagnant = (long)rs.INSC_ID_WIN,
                            IdLIcence = p.inscription1.JOUE_ID == rs.INSC_ID_WIN ? p.inscription2.joueur.licencie.LIC_ID : p.inscription1.joueur.licencie.LIC_ID,
                            NbBorne1 = rs.TRRES_NB_BORNE1,
                            NbBorne2 = rs.TRRES_NB_BORNE2
                        }).ToList(),
                        ligneTableau = p.tableau.querry != null ? p.tableau.querry.Select(q => q.NB_LIGNE).FirstOrDefault() : null,
                        inscription1 = p == null ? null : new inscriptionBean()
                        {
                            licencieId = p.inscription1.licencie.LIC_ID,
                            Positionpoule = p.inscription1.INSC_NB_RANG_POULE,
                            Lettre = p.inscription1.INSC_CD_LETTRE,
                            tirageQualified = p.inscription1.INSC_BL_TIRAGE_TETE_SERIE == 1,
                            qualifie = p.inscription1.INSC_FG_QUALIFICATION == 1,
                            forfait = p.inscription1.INSC_FG_ABSENT == 1,
                            Place = p.inscription1.joueur.licencie.LIC_NB_PLACE,
                            FgEchelon = p.inscription1.joueur.licencie.LIC_FG_ECHELON
                        },
                        inscription2 = p.INS_INSC_ID == null ? null : new inscriptionBean()
                        {
                            licencieId = p.inscription2.licencie.LIC_ID,
                            Positionpoule = p.inscription2.INSC_NB_RANG_POULE,
                            Lettre = p.inscription2.INSC_CD_LETTRE,
                            tirageQualified = p.inscription2.INSC_BL_TIRAGE_TETE_SERIE == 1,
                            qualifie = p.inscription2.INSC_FG_QUALIFICATION == 1,
                            forfait = p.inscription2.INSC_FG_ABSENT == 1,
                            Place = p.inscription2.joueur.licencie.LIC_NB_PLACE,
                            FgEchelon = p.inscription2.joueur.licencie.LIC_FG_ECHELON
                        }
                    }).ToList()
                }).ToList()
            }).ToList();
        }
    }
}
