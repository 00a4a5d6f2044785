/*
 * Builds the display beans for the played matches of one poule, one bean per grille detail that
 * has a matching tableau-partie row. The grille details set the order. Each detail is matched to a
 * partie by its "a/b" label, read either way round. The partie's two inscriptions, its manches and
 * its result flags are then copied into a tableaupartieBean that holds two inscriptionBeans. Apart
 * from the loaded entity graph, the only database calls go through clubService for the double-club
 * names. A null poule or division, or any exception during the walk, comes back as a DAO_ERROR
 * WorkDone instead of being thrown.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        #region Récupère Beans du tableau de parties
        /// <summary>
        /// The bdd context is used only for the double-club lookups; every other value is read
        /// through the navigation properties of poule.
        /// </summary>
        public static WorkDone<IEnumerable<tableaupartieBean>> GettableaupartieBeanOfpoule(miteroEntities bdd, poule poule)
        {
            // Both must be present because division is read right away for the manche count; if
            // either is missing, the call fails before any grille is touched.
            if (poule == null || poule.division == null)
                return WorkDone<IEnumerable<tableaupartieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, "La récupération de la division a échoué !");

            // is5manche is true only when the division sets exactly five manches; NbManches below
            // keeps the raw count.
            var is5manche = poule.division.DIV_NB_MANCHE_POULE == 5;
            try
            {
                var tablparts = new List<tableaupartieBean>();
                var parties = poule.tableau_parties;
                var grilles = poule.grille_rencontre.grille_details;
                // A grille detail without a matching partie is skipped, so the result can be
                // shorter than the detail list.
                foreach (var grille in grilles)
                {
                    // Both orientations are built because a partie label may list the two grid
                    // positions either way, e.g. positions 1 and 3 match "1/3" or "3/1".
                    var labelpartie1 = grille.DGRIL_NB_EQUIPE1 + "/" + grille.DGRIL_NB_EQUIPE2;
                    var labelpartie2 = grille.DGRIL_NB_EQUIPE2 + "/" + grille.DGRIL_NB_EQUIPE1;

                    // If several parties carry the same label, only the first one found is used.
                    var tablpart = parties.FirstOrDefault(element => element.TABPART_LB_PARTIE == labelpartie1 || element.TABPART_LB_PARTIE == labelpartie2);
                    if (tablpart != null)
                    {
                        // Sorting by MANCH_NB_RANG makes manches[0] the first manche. The code
                        // below reads positions 0 to 6, so a partie with fewer than seven manche
                        // rows throws and ends in the catch.
                        var manches = tablpart.manches.OrderBy(manche => manche.MANCH_NB_RANG).ToList();
                        var inscj1 = tablpart.inscription1;
                        var inscj2 = tablpart.inscription2;
                        // This is null when the licencie has no classement for this poule, and the
                        // null-conditional reads below carry that through as a null id.
                        var classementj1 = inscj1.joueur.licencie.classements.FirstOrDefault(clst => clst.POUL_ID == poule.POUL_ID);
                        var classementj2 = inscj2.joueur.licencie.classements.FirstOrDefault(clst => clst.POUL_ID == poule.POUL_ID);


                        var beantablepoule = new tableaupartieBean();
                        beantablepoule.Is5Manche = is5manche;
                        beantablepoule.NbManches = poule.division.DIV_NB_MANCHE_POULE;
                        beantablepoule.ID = tablpart.TABPART_ID_TABLEAU;
                        beantablepoule.Heure = tablpart.TABPART_DT_HEURE;
                        if (!String.IsNullOrWhiteSpace(tablpart.TABPART_NB_TABLE))
                            beantablepoule.NbTable = tablpart.TABPART_NB_TABLE;
                        beantablepoule.Lbpartie = tablpart.TABPART_LB_PARTIE;

                        // ID comes from the partie's INSC_ID cast to long. Each double-club name
                        // costs one GetQuickclubByID call, made only when its id has a value.
                        beantablepoule.inscription1 = new inscriptionBean
                        {
                            ID = (long)tablpart.INSC_ID,
                            NumLicence = inscj1.joueur.licencie.LIC_NB_LICENCE,
                            licencieId = inscj1.joueur.LIC_ID,
                            Nom = inscj1.joueur.licencie.PERS_LB_NOM,
                            Prenom = inscj1.joueur.licencie.PERS_LB_PRENOM,
                            club = inscj1.joueur.licencie.club != null ? tablpart.inscription1.joueur.licencie.club.CLUB_LB_COURT : null,
                            clubCorpo = inscj1.joueur.licencie.club_CORPO != null ? tablpart.inscription1.joueur.licencie.club_CORPO.CLUB_LB_COURT : null,
                            clubDouble = inscj1.joueur.licencie.DOUBLE_CLUB_ID.HasValue ? clubService.GetQuickclubByID(bdd, inscj1.joueur.licencie.DOUBLE_CLUB_ID).CLUB_LB_COURT : null,
                            clubDoubleCorpo = inscj1.joueur.licencie.DOUBLE_CLU_CLUB_ID.HasValue ? clubService.GetQuickclubByID(bdd, inscj1.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_LB_COURT : null,
                            Dossard = inscj1.INSC_NB_DOSSARD,
                            Positionpoule = inscj1.INSC_NB_RANG_POULE,
                            Lbclassement = inscj1.joueur.licencie.type_classement != null ? inscj1.joueur.licencie.type_classement.TCLST_LB : null,
                            Cdclassement = inscj1.joueur.licencie.type_classement != null ? inscj1.joueur.licencie.type_classement.TCLST_CD : null,
                            NbPoint = inscj1.joueur.licencie.LIC_NB_POINT,
                            Place = inscj1.joueur.licencie.LIC_NB_PLACE,
                            FgEchelon = inscj1.joueur.licencie.LIC_FG_ECHELON
                        };
                        beantablepoule.joueur1classementId = classementj1?.CLST_ID;
                        beantablepoule.joueur2classementId = classementj2?.CLST_ID;
                        // This mirrors the first inscription, but takes its ID from INS_INSC_ID
                        // and its data from inscription2.
                        beantablepoule.inscription2 = new inscriptionBean
                        {
                            ID = (long)tablpart.INS_INSC_ID,
                            NumLicence = inscj2.joueur.licencie.LIC_NB_LICENCE,
                            licencieId = inscj2.joueur.LIC_ID,
                            Nom = inscj2.joueur.licencie.PERS_LB_NOM,
                            Prenom = inscj2.joueur.licencie.PERS_LB_PRENOM,
                            club = inscj2.joueur.licencie.club != null ? tablpart.inscription2.joueur.licencie.club.CLUB_LB_COURT : null,
                            clubCorpo = inscj2.joueur.licencie.club_CORPO != null ? tablpart.inscription2.joueur.licencie.club_CORPO.CLUB_LB_COURT : null,
                            clubDouble = inscj2.joueur.licencie.DOUBLE_CLUB_ID.HasValue ? clubService.GetQuickclubByID(bdd, inscj2.joueur.licencie.DOUBLE_CLUB_ID).CLUB_LB_COURT : null,
                            clubDoubleCorpo = inscj2.joueur.licencie.DOUBLE_CLU_CLUB_ID.HasValue ? clubService.GetQuickclubByID(bdd, inscj2.joueur.licencie.DOUBLE_CLU_CLUB_ID).CLUB_LB_COURT : null,
                            Dossard = inscj2.INSC_NB_DOSSARD,
                            Positionpoule = inscj2.INSC_NB_RANG_POULE,
                            Lbclassement = inscj2.joueur.licencie.type_classement != null ? inscj2.joueur.licencie.type_classement.TCLST_LB : null,
                            Cdclassement = inscj2.joueur.licencie.type_classement != null ? inscj2.joueur.licencie.type_classement.TCLST_CD : null,
                            NbPoint = inscj2.joueur.licencie.LIC_NB_POINT,
                            Place = inscj2.joueur.licencie.LIC_NB_PLACE,
                            FgEchelon = inscj2.joueur.licencie.LIC_FG_ECHELON
                        };
                        // The stored flags are numbers, and only the value 1 counts as true.
                        beantablepoule.Isjoueur1Win = tablpart.partie.PARTI_BL_GAGNE1 == 1 ? true : false;
                        beantablepoule.Isjoueur2Win = tablpart.partie.PARTI_BL_GAGNE2 == 1 ? true : false;
                        // The forfait flag alone does not say who forfeited, so the loser is taken
                        // as the forfeiting side: IsForfait1 is set only when player 2 won, and
                        // IsForfait2 only when player 1 won.
                        beantablepoule.IsForfait1 = tablpart.partie.PARTI_BL_FORFAIT == 1 && beantablepoule.Isjoueur2Win ? true : false;
                        beantablepoule.IsForfait2 = tablpart.partie.PARTI_BL_FORFAIT == 1 && beantablepoule.Isjoueur1Win ? true : false;
                        beantablepoule.IsAbandon1 = tablpart.partie.PARTI_BL_ABANDON_J1 == 1 ? true : false;
                        beantablepoule.IsAbandon2 = tablpart.partie.PARTI_BL_ABANDON_J2 == 1 ? true : false;
                        beantablepoule.BlPartieNJ = tablpart.partie.PARTI_BL_NONJOUEE == 1 ? true : false;
                        // This is true only when neither side is the absent placeholder
                        // inscription.
                        beantablepoule.HasNotAbsent = tablpart.INSC_ID != Constant.INSC_ABSENT_ID && tablpart.INS_INSC_ID != Constant.INSC_ABSENT_ID ? true : false;
                        // IsNotForfait depends on the two forfait flags above, so it must be set
                        // after them.
                        beantablepoule.IsNotForfait = beantablepoule.IsForfait1 || beantablepoule.IsForfait2 ? false : true;
                        // Each manche becomes one signed number. If player 1 scored more and both
                        // scores exist, the value is player 2's points, as a positive number.
                        // Otherwise it is player 1's points negated, or null when player 1 has no
                        // score. E.g. 11–7 gives 7, 5–11 gives -5, 10–10 gives -10, and 11 with a
                        // missing second score gives -11, because the lifted comparison with null
                        // is false.
                        beantablepoule.manche1 = (manches[0].MANCH_NB_SCORE1 > manches[0].MANCH_NB_SCORE2) && (manches[0].MANCH_NB_SCORE1 != null && manches[0].MANCH_NB_SCORE2 != null) ? manches[0].MANCH_NB_SCORE2 : (manches[0].MANCH_NB_SCORE1 != null ? -manches[0].MANCH_NB_SCORE1 : null);
                        beantablepoule.manche2 = (manches[1].MANCH_NB_SCORE1 > manches[1].MANCH_NB_SCORE2) && (manches[1].MANCH_NB_SCORE1 != null && manches[1].MANCH_NB_SCORE2 != null) ? manches[1].MANCH_NB_SCORE2 : (manches[1].MANCH_NB_SCORE1 != null ? -manches[1].MANCH_NB_SCORE1 : null);
                        beantablepoule.manche3 = (manches[2].MANCH_NB_SCORE1 > manches[2].MANCH_NB_SCORE2) && (manches[2].MANCH_NB_SCORE1 != null && manches[2].MANCH_NB_SCORE2 != null) ? manches[2].MANCH_NB_SCORE2 : (manches[2].MANCH_NB_SCORE1 != null ? -manches[2].MANCH_NB_SCORE1 : null);
                        beantablepoule.manche4 = (manches[3].MANCH_NB_SCORE1 > manches[3].MANCH_NB_SCORE2) && (manches[3].MANCH_NB_SCORE1 != null && manches[3].MANCH_NB_SCORE2 != null) ? manches[3].MANCH_NB_SCORE2 : (manches[3].MANCH_NB_SCORE1 != null ? -manches[3].MANCH_NB_SCORE1 : null);
                        beantablepoule.manche5 = (manches[4].MANCH_NB_SCORE1 > manches[4].MANCH_NB_SCORE2) && (manches[4].MANCH_NB_SCORE1 != null && manches[4].MANCH_NB_SCORE2 != null) ? manches[4].MANCH_NB_SCORE2 : (manches[4].MANCH_NB_SCORE1 != null ? -manches[4].MANCH_NB_SCORE1 : null);
                        beantablepoule.manche6 = (manches[5].MANCH_NB_SCORE1 > manches[5].MANCH_NB_SCORE2) && (manches[5].MANCH_NB_SCORE1 != null && manches[5].MANCH_NB_SCORE2 != null) ? manches[5].MANCH_NB_SCORE2 : (manches[5].MANCH_NB_SCORE1 != null ? -manches[5].MANCH_NB_SCORE1 : null);
                        beantablepoule.manche7 = (manches[6].MANCH_NB_SCORE1 > manches[6].MANCH_NB_SCORE2) && (manches[6].MANCH_NB_SCORE1 != null && manches[6].MANCH_NB_SCORE2 != null) ? manches[6].MANCH_NB_SCORE2 : (manches[6].MANCH_NB_SCORE1 != null ? -manches[6].MANCH_NB_SCORE1 : null);
                        // A null isNegatif is read as false.
                        beantablepoule.IsManche1Negatif = manches[0].isNegatif ?? false;
                        beantablepoule.IsManche2Negatif = manches[1].isNegatif ?? false;
                        beantablepoule.IsManche3Negatif = manches[2].isNegatif ?? false;
                        beantablepoule.IsManche4Negatif = manches[3].isNegatif ?? false;
                        beantablepoule.IsManche5Negatif = manches[4].isNegatif ?? false;
                        beantablepoule.IsManche6Negatif = manches[5].isNegatif ?? false;
                        beantablepoule.IsManche7Negatif = manches[6].isNegatif ?? false;
                        // The array gets one slot per team in the grille before
                        // SetValueListNumjoueurWin is called, so that call sees an array of that
                        // length alongside the result flags already set.
                        beantablepoule.ListNumjoueurWin = new string[poule.grille_rencontre.GRIL_NB_EQUIPE];
                        beantablepoule.SetValueListNumjoueurWin();
                        beantablepoule.BeanState = BeanState.Unchanged;
                        tablparts.Add(beantablepoule);
                    }
                }

                // This also runs when the grille has no details or no label matches, and it then
                // returns an empty list.
                return WorkDone<IEnumerable<tableaupartieBean>>.BuildOk(tablparts);
            }
            catch (Exception ex)
            {
                // GetBaseException gives the innermost exception's message. An out-of-range manche
                // index or a missing related entity is therefore reported under the same DAO_ERROR
                // status as a database failure.
                return WorkDone<IEnumerable<tableaupartieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);

            }
        }
        #endregion

    }
}
