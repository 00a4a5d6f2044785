using MySql.Data.MySqlClient;
using QuadaVan.Commons;
using QuadaVan.Exchange;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using QuadaVan.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace QuadaVan.Services
{
    // Layout of the data lines of the text imports (Importpackage, ImportReferentiel,
    // Importlicencieclub, ImportTxtinscription).
    //
    // A file is one header line, then blocks: an entity line (name in columns 0-16, line count from
    // column 20, as ImportTextFile.ParseEntityLine reads it) followed by that many data lines. In a
    // data line each field starts where the previous one ends. Below, "NAME start(width)" gives
    // the entity property the field fills (the table column of the same name), its first column
    // (from 0) and its width. Values are written left-aligned and padded with spaces, as
    // ExportService writes them:
    // - ids 15 characters, numbers 8 (decimals with '.' or ','), BL flags 1 ("1" or "0"),
    //   FG codes 1, CD codes 15, labels and comments (LB, CM) 32, user names 15, club and
    //   licence numbers 8;
    // - dates dd/MM/yyyy (10 characters); TAB_DT_HEURE dd/MM/yyyy HH:mm (16).
    // A blank field gives NULL, or "" for a text column that takes no NULL (a blank number or date
    // there is an error). A line may stop early: on a row that exists, the fields past its end
    // keep their value; on a new row they take 0, "", NULL or 01/01/1900.
    // [new row only]: the field is set on a new row only, because the exporter writes the tour's
    // date there and not the column's own value.
    // [read past]: written by the exporter for the receiving side, not stored.
    //
    // TOUR, POULE, INSCRIPTION, PARTIE, TABLEAU_PARTIE and CLASSEMENT keep the offsets that
    // ExportService writes; the entity's properties that it does not write follow. The other blocks
    // have no other source: one field per entity property, in property order. They keep the
    // offsets their callers read: TABLEAU id 0 (Importpackage), ORGANISME id 0 and parent 15,
    // PARTIE_REF id 0 and parents 30 and 45 (ImportReferentiel).
    // PARTIE: PARTI_BL_FORFAIT holds the exporter's forfeit code (0, 1 or 2); any code but 0 is
    // stored as 1.
    // TABLEAU_PARTIE: "manches" holds the scores of the played sets as the exporter writes them
    // ("7 -9 5": the loser's points when player 1 won the set, else "-" and player 1's points).
    // They are stored back through divisionService.SetmancheScore into the slot's sets, in order.
    // PACKAGE: a blank PKG_DATE_DESC takes the date of the file's header line.
    // There is no NIVEAU layout: Importpackage reads no NIVEAU line (the exporter's is NIV_ID 0(15),
    // TAB_ID 15(15), NIVREF_ID 30(15), NIV_DT_HEURE 45(10), NIV_LB_LIEU 55(32), NIV_CM 87(5)).
    //
    // PACKAGE -> package, 132 characters:
    //     PKG_ID 0(15), UTIL_LB_LOGIN 15(15), PKG_LB 30(32), PKG_ETAT 62(15), PKG_LB_USER_MODIF 77(15),
    //     PKG_DT_MODIFICATION 92(10), PKG_DT_CREATION 102(10), PKG_DATE_DESC 112(10),
    //     PKG_DATE_MONTE 122(10)
    // EPREUVE -> epreuve, 172 characters:
    //     EPRV_ID 0(15), ORGA_ID 15(15), EPR_EPRV_ID 30(15), EPRV_CD 45(15), EPRV_LB_COURT 60(32),
    //     EPRV_LB 92(32), EPRV_FG 124(1), EPRV_CM 125(32), EPRV_LB_USER_MODIF 157(15)
    // DIVISION -> division, 271 characters:
    //     DIV_ID 0(15), ORGA_ID 15(15), EPRV_ID 30(15), DIV_CD 45(15), DIV_LB 60(32), DIV_NB_POULE 92(8),
    //     DIV_FG_SEXE 100(1), DIV_FG_TYPE_LICENCE 101(1), DIV_BL_CORPO 102(1), DIV_NB_TOUR 103(8),
    //     DIV_CD_LETTRE 111(1), DIV_CM 112(32), DIV_LB_USER_MODIF 144(15), BAR_ID 159(15),
    //     GCAT_CD 174(15), DIV_DIV_ID 189(15), DIV_BL_DOUBLE 204(1), DIV_NB_POINT_MANCHE 205(8),
    //     DIV_NB_MANCHE_POULE 213(8), DIV_NB_MANCHE_TAB 221(8), DIV_NB_POINT_MIN 229(8),
    //     DIV_NB_POINT_MAX 237(8), DIV_DT_TOUR 245(10), DIV_CODE_COULEUR 255(15),
    //     DIV_BL_SAISIE_MANCHE 270(1)
    // CATEGORIE_EPREUVE -> categorie_epreuve, 30 characters:
    //     DIV_ID 0(15), CAT_ID 15(15)
    // TOUR -> tour, 235 characters:
    //     TOUR_ID 0(15), TOUR_DT 15(10), DIV_ID 25(15), TOUR_LB 40(32), TOUR_NB_GROUPE 72(8),
    //     TOUR_NB_POULE 80(8), TOUR_NB_JOUEUR 88(8), TOUR_NB_JOUEUR_DESC 96(8),
    //     TOUR_NB_JOUEUR_MONT 104(8), TOUR_LB_USER_MODIF 112(15), TOUR_DT_MODIFICATION 127(10),
    //     TOUR_DT_CREATION 137(10), GRIL_ID_RENC 147(15), TOUR_BL_CLOTURE 162(1), TOUR_NM 163(8),
    //     DIV_DIV_LB 171(32), DIV2_DIV_LB 203(32)
    // TABLEAU -> tableau, 312 characters:
    //     TAB_ID 0(15), TABREF_ID 15(15), TOUR_ID 30(15), TAB_NB_GROUPE 45(8), TAB_CD_TABLEAU 53(15),
    //     TAB_LB 68(32), TAB_DT_HEURE 100(16), TAB_LB_LIEU 116(32), TAB_CM_TABLEAU 148(32),
    //     TAB_CM_TABLE_JUGE 180(32), TAB_LB_RAPPORT 212(32), TAB_LB_USER_MODIF 244(15),
    //     TAB_DT_MODIFICATION 259(10), TAB_DT_CREATION 269(10), TAB_ALIAS 279(32),
    //     TAB_BL_REGROUPEMENT 311(1)
    // PACKAGE_TABLEAU -> package_tableau, 30 characters:
    //     PKG_ID 0(15), TAB_ID 15(15)
    // JOUEUR -> joueur, 86 characters:
    //     JOUE_ID 0(15), EPRV_ID 15(15), LIC_ID 30(15), JOUE_NB_POINT_TOTAL 45(8),
    //     JOUE_BL_FORFAIT_GENE 53(1), JOUE_LB_TRI_POINT 54(32)
    // POULE -> poule, 232 characters:
    //     POUL_ID 0(15), GRIL_ID_RENC 15(15), CALEN_ID_SPORTIF 30(15), FEUIL_ID_RENC 45(15),
    //     DIV_ID 60(15), POUL_CD 75(5), POUL_LB 80(32), POUL_NM_GROUPE 112(8), POUL_BL_VIRTUEL 120(1),
    //     POUL_DT 121(10), POUL_DT_VALIDATION 131(10), POUL_LB_COMPETIT 141(32),
    //     POUL_LB_USER_MODIF 173(15), POUL_DT_MODIFICATION 188(10), POUL_DT_CREATION 198(10),
    //     TAB_ID 208(15), POUL_NM_TABLEAU 223(8), POUL_BL_MANUAL 231(1)
    // INSCRIPTION -> inscription, 203 characters:
    //     INSC_ID 0(15), JOUE_ID 15(15), TOUR_ID 30(15), INSC_NB_DOSSARD 45(8), INSC_NB_RANG_POULE 53(8),
    //     INSC_NB_POINT_TOUR 61(8), INSC_BL_ABSENT 69(1), POUL_ID 70(15), TOUR_ID_PREC 85(15),
    //     INSC_NB_RANG_TOUR 100(8), INSC_NM_RANG_TABLEAU 108(8), INSC_CD_LETTRE 116(1), TAB_ID 117(15),
    //     INSC_BL_TETE_SERIE 132(1), INSC_NM_CLASSEMENT 133(3), (blank) 136(5) [read past],
    //     tour.division.EPRV_ID 141(15) [read past], joueur.LIC_ID 156(15) [read past],
    //     TAB_ID (bis) 171(15) [read past], joueur.licencie.LIC_NB_LICENCE 186(8) [read past],
    //     INSC_TIRAGE_POS_TAB 194(8), INSC_BL_TIRAGE_TETE_SERIE 202(1)
    // PARTIE -> partie, 175 characters:
    //     PARTI_ID 0(15), LIC_ID 15(15), LIC_LIC_ID 30(15), RENC_ID 45(15), PARTI_NB_ORDRE 60(8),
    //     PARTI_BL_GAGNE1 68(1), PARTI_BL_GAGNE2 69(1), PARTI_BL_FORFAIT 70(1), EPRV_ID 71(15),
    //     PARTI_BL_SUPPRIMEE 86(1), PARTI_DT 87(10) [new row only], PARTI_NM_TOUR 97(8),
    //     PARTI_BL_DOUBLE 105(1), TAB_ID 106(15), (blank 1) 121(8) [read past],
    //     (blank 2) 129(8) [read past], licencie1.LIC_NB_LICENCE 137(8) [read past],
    //     licencie2.LIC_NB_LICENCE 145(8) [read past], PARTI_NB_POINT1 153(8),
    //     PARTI_NB_POINT2 161(8), PARTI_BL_CLST 169(1), PARTI_BL_NONJOUEE 170(1),
    //     PARTI_BL_FORFAIT_J1 171(1), PARTI_BL_FORFAIT_J2 172(1), PARTI_BL_ABANDON_J1 173(1),
    //     PARTI_BL_ABANDON_J2 174(1)
    // TABLEAU_PARTIE -> tableau_partie, 201 characters:
    //     TABPART_ID_TABLEAU 0(15), POUL_ID 15(15), NIV_ID 30(15), INSC_ID 45(15), INS_INSC_ID 60(15),
    //     PARTI_ID 75(15), TABPART_NM_ORDRE_NIVEAU 90(8), TABPART_NM_TABLEAU 98(8),
    //     TABPART_NM_VAINQUEUR 106(8), TABPART_DT_HEURE 114(10) [new row only], TABPART_NB_TABLE 124(5),
    //     RPARTI_ID_PARTIE_REF 129(15), TABPART_TYPE_PARTIE 144(8), TABPART_NM_PERDANT 152(8),
    //     TABPART_LB_PARTIE 160(10), manches 170(30) [the sets, see above], TABPART_BL_CLST 200(1)
    // CLASSEMENT -> classement, 174 characters:
    //     CLST_ID 0(15), POUL_ID 15(15), CLST_NB_RANG 30(8), CLST_NB_POINTS 38(8), CLST_NB_VICTOIRE 46(8),
    //     CLST_NB_DEFAITE 54(8), CLST_NB_EGALITE 62(8), CLST_NB_FORFAITS 70(8), CLST_NB_PENALITE 78(8),
    //     CLST_NB_GAGNE 86(8), CLST_NB_PERDUES 94(8), EQUIP_ID 102(15), LIC_ID 117(15), TAB_ID 132(15),
    //     CLST_CD_LETTRE 147(1), NIV_ID 148(15), CLST_RANG_FORFAIT 163(2),
    //     licencie.LIC_NB_LICENCE 165(8) [read past], CLST_BL_MANUAL 173(1)
    // ORGANISME -> organisme, 80 characters:
    //     ORGA_ID 0(15), ORG_ORGA_ID 15(15), ORGA_LB 30(32), ORGA_CD 62(15), ORGA_FG 77(1),
    //     ORGA_BL_MODULE 78(1), BL_MAJ 79(1)
    // BAREME -> bareme, 62 characters:
    //     BAR_ID 0(15), ORGA_ID 15(15), BAR_LB 30(32)
    // CAT_AGE_GROUP -> cat_age_group, 80 characters:
    //     GCAT_CD 0(15), GCAT_LB_COURT 15(32), GCAT_LB 47(32), BL_MAJ 79(1)
    // CAT -> cat, 98 characters:
    //     CAT_ID 0(15), GCAT_CD 15(15), CAT_CD 30(15), CAT_LB 45(32), CAT_DT_DEB 77(10),
    //     CAT_DT_FIN 87(10), CAT_FG 97(1)
    // CAT_SPORTIVE -> cat_sport, 84 characters:
    //     CAT_SPORT_ID 0(15), CAT_LB 15(32), CAT_CD 47(15), CAT_DT_DEB 62(10), CAT_DT_FIN 72(10),
    //     CAT_FG 82(1), BL_MAJ 83(1)
    // BAREME_DETAIL -> bareme_detail, 54 characters:
    //     DBAR_ID 0(15), BAR_ID 15(15), DBAR_NM_CLASSEMENT 30(8), DBAR_NB_PLACE 38(8), DBAR_NB_POINT 46(8)
    // GRILLE_RENCONTRE -> grille_rencontre, 102 characters:
    //     GRIL_ID_RENC 0(15), ORGA_ID 15(15), GRIL_CD_RENC 30(15), GRIL_LB_RENC 45(32),
    //     GRIL_NB_EQUIPE 77(8), GRIL_FG 85(1), GRIL_LB_USER_MODIF 86(15), BL_MAJ 101(1)
    // GRILLE_DETAIL -> grille_detail, 55 characters:
    //     DGRIL_ID_DETAIL 0(15), GRIL_ID_RENC 15(15), DGRIL_NB_JOURNEE 30(8), DGRIL_NB_EQUIPE1 38(8),
    //     DGRIL_NB_EQUIPE2 46(8), BL_MAJ 54(1)
    // TABLEAU_REF -> tableau_ref, 154 characters:
    //     TABREF_ID 0(15), TABREF_CD 15(15), TABREF_LB 30(32), TABREF_FG 62(1),
    //     TABREF_NB_JOUEURS_REF 63(8), TABREF_CM 71(32), TABREF_LB_USER_MODIF 103(15),
    //     TABREF_DT_MODIFICATION 118(10), TABREF_DT_CREATION 128(10), TABREF_SAISIE_TYPE 138(15),
    //     BL_MAJ 153(1)
    // NIVEAU_REF -> niveau_ref, 102 characters:
    //     NIVREF_ID 0(15), TABREF_ID 15(15), NIVREF_CD 30(15), NIVREF_LB 45(32), NIVREF_NB 77(8),
    //     NIVREF_BL_DEPART 85(1), NIVREF_NIVREF_ID 86(15), BL_MAJ 101(1)
    // PARTIE_REF -> partie_ref, 169 characters:
    //     RPARTI_ID_PARTIE_REF 0(15), NIVREF_ID 15(15), PAR_RPARTI_ID_PARTIE_REF 30(15),
    //     PAR2_RPARTI_ID_PARTIE_REF 45(15), RPARTI_NM_RANG1 60(8), RPARTI_NM_RANG2 68(8),
    //     RPARTI_NM_ORDRE_REF 76(8), RPARTI_NM_PARTIE_REF 84(8), RPARTI_FG_PARTIE_1 92(1),
    //     RPARTI_NM_CLST_VAINQUEUR 93(8), RPARTI_NM_POULE1 101(8), RPARTI_NM_CLASSEMENT1 109(8),
    //     RPARTI_NM_POULE2 117(8), RPARTI_NM_CLASSEMENT2 125(8), RPARTI_NM_POSITION1 133(8),
    //     RPARTI_NM_POSITION2 141(8), RPARTI_FG_PARTIE_2 149(1), RPARTI_NM_CLST_PERDANT 150(8),
    //     RPARTI_FG_PARTIE_REF 158(1), RPARTI_NM_CLST_REF 159(8), BL_MAJ 167(1),
    //     RPARTI_BL_CLST_NONJOUEE 168(1)
    // TYPE_CLASSEMENT -> type_classement, 71 characters:
    //     TCLST_ID 0(15), TCLST_LB 15(32), TCLST_CD 47(15), TCLST_NB_POINT_MIN 62(8), BL_MAJ 70(1)
    // CLUB -> club, 103 characters:
    //     CLUB_ID 0(15), ORGA_ID 15(15), CLUB_NM 30(8), CLUB_LB_LONG 38(32), CLUB_LB_COURT 70(32),
    //     CLUB_FG 102(1)
    // LICENCIE -> licencie, 319 characters:
    //     LIC_ID 0(15), CAT_ID 15(15), CLUB_ID 30(15), CLU_CLUB_ID 45(15), TCLST_ID 60(15),
    //     PERS_LB_NOM 75(32), PERS_LB_PRENOM 107(32), PERS_FG_SEXE 139(1), PERS_DT_NAISSANCE 140(10),
    //     LIC_NB_LICENCE 150(8), LIC_FG_NATIONALITE 158(1), LIC_FG 159(1), LIC_FG_MODULE 160(1),
    //     LIC_FG_CERTIFICAT 161(1), LIC_DT_CERTIFICAT 162(10), LIC_DT_VALIDATION 172(10),
    //     LIC_NB_PLACE 182(8), LIC_NB_POINT 190(8), LIC_FG_ECHELON 198(1), LIC_NB_POINT_CF_PREC 199(8),
    //     LIC_NB_POINT_TOTAL_CF 207(8), LIC_NB_TRI_POINT_CF 215(8), LIC_BL_LOCAL 223(1),
    //     LIC_BL_DOUBLE 224(1), LIC_NB_TOTAL_POINT_DOUBLE 225(8), LIC_NB_POINT_TOUR_PREC_CF 233(8),
    //     EPRV_ID 241(15), DOUBLE_CLUB_ID 256(15), DOUBLE_CLU_CLUB_ID 271(15), CAT_SPORT_ID 286(15),
    //     LIC_NB_POINT_MENSUEL 301(8), LIC_DT_SANCTION_TOURNOI 309(10)
    public static class ImportService
    {
        #region Layouts

        /// <summary>
        /// One field of a data line: the entity property it fills (or, for a field that is read
        /// past, what the exporter writes there) and its width.
        /// </summary>
        private class TxtField
        {
            public string Name { get; set; }
            public int Width { get; set; }
            public bool IsProperty { get; set; }
            public bool IsNewRowOnly { get; set; }
        }

        private static TxtField F(string name, int width)
        {
            return new TxtField() { Name = name, Width = width, IsProperty = true };
        }

        private static TxtField I(string name, int width)
        {
            return new TxtField() { Name = name, Width = width, IsProperty = true, IsNewRowOnly = true };
        }

        private static TxtField X(string name, int width)
        {
            return new TxtField() { Name = name, Width = width };
        }

        private static readonly TxtField[] LayoutPackage =
        {
            F("PKG_ID", 15), F("UTIL_LB_LOGIN", 15), F("PKG_LB", 32), F("PKG_ETAT", 15),
            F("PKG_LB_USER_MODIF", 15), F("PKG_DT_MODIFICATION", 10), F("PKG_DT_CREATION", 10),
            F("PKG_DATE_DESC", 10), F("PKG_DATE_MONTE", 10)
        };

        private static readonly TxtField[] LayoutEpreuve =
        {
            F("EPRV_ID", 15), F("ORGA_ID", 15), F("EPR_EPRV_ID", 15), F("EPRV_CD", 15), F("EPRV_LB_COURT", 32),
            F("EPRV_LB", 32), F("EPRV_FG", 1), F("EPRV_CM", 32), F("EPRV_LB_USER_MODIF", 15)
        };

        private static readonly TxtField[] LayoutDivision =
        {
            F("DIV_ID", 15), F("ORGA_ID", 15), F("EPRV_ID", 15), F("DIV_CD", 15), F("DIV_LB", 32),
            F("DIV_NB_POULE", 8), F("DIV_FG_SEXE", 1), F("DIV_FG_TYPE_LICENCE", 1), F("DIV_BL_CORPO", 1),
            F("DIV_NB_TOUR", 8), F("DIV_CD_LETTRE", 1), F("DIV_CM", 32), F("DIV_LB_USER_MODIF", 15),
            F("BAR_ID", 15), F("GCAT_CD", 15), F("DIV_DIV_ID", 15), F("DIV_BL_DOUBLE", 1),
            F("DIV_NB_POINT_MANCHE", 8), F("DIV_NB_MANCHE_POULE", 8), F("DIV_NB_MANCHE_TAB", 8),
            F("DIV_NB_POINT_MIN", 8), F("DIV_NB_POINT_MAX", 8), F("DIV_DT_TOUR", 10), F("DIV_CODE_COULEUR", 15),
            F("DIV_BL_SAISIE_MANCHE", 1)
        };

        private static readonly TxtField[] LayoutCategorieEpreuve =
        {
            F("DIV_ID", 15), F("CAT_ID", 15)
        };

        private static readonly TxtField[] LayoutTour =
        {
            F("TOUR_ID", 15), F("TOUR_DT", 10), F("DIV_ID", 15), F("TOUR_LB", 32), F("TOUR_NB_GROUPE", 8),
            F("TOUR_NB_POULE", 8), F("TOUR_NB_JOUEUR", 8), F("TOUR_NB_JOUEUR_DESC", 8),
            F("TOUR_NB_JOUEUR_MONT", 8), F("TOUR_LB_USER_MODIF", 15), F("TOUR_DT_MODIFICATION", 10),
            F("TOUR_DT_CREATION", 10), F("GRIL_ID_RENC", 15), F("TOUR_BL_CLOTURE", 1), F("TOUR_NM", 8),
            F("DIV_DIV_LB", 32), F("DIV2_DIV_LB", 32)
        };

        private static readonly TxtField[] LayoutTableau =
        {
            F("TAB_ID", 15), F("TABREF_ID", 15), F("TOUR_ID", 15), F("TAB_NB_GROUPE", 8),
            F("TAB_CD_TABLEAU", 15), F("TAB_LB", 32), F("TAB_DT_HEURE", 16), F("TAB_LB_LIEU", 32),
            F("TAB_CM_TABLEAU", 32), F("TAB_CM_TABLE_JUGE", 32), F("TAB_LB_RAPPORT", 32),
            F("TAB_LB_USER_MODIF", 15), F("TAB_DT_MODIFICATION", 10), F("TAB_DT_CREATION", 10),
            F("TAB_ALIAS", 32), F("TAB_BL_REGROUPEMENT", 1)
        };

        private static readonly TxtField[] LayoutPackageTableau =
        {
            F("PKG_ID", 15), F("TAB_ID", 15)
        };

        private static readonly TxtField[] LayoutJoueur =
        {
            F("JOUE_ID", 15), F("EPRV_ID", 15), F("LIC_ID", 15), F("JOUE_NB_POINT_TOTAL", 8),
            F("JOUE_BL_FORFAIT_GENE", 1), F("JOUE_LB_TRI_POINT", 32)
        };

        private static readonly TxtField[] LayoutPoule =
        {
            F("POUL_ID", 15), F("GRIL_ID_RENC", 15), F("CALEN_ID_SPORTIF", 15), F("FEUIL_ID_RENC", 15),
            F("DIV_ID", 15), F("POUL_CD", 5), F("POUL_LB", 32), F("POUL_NM_GROUPE", 8), F("POUL_BL_VIRTUEL", 1),
            F("POUL_DT", 10), F("POUL_DT_VALIDATION", 10), F("POUL_LB_COMPETIT", 32),
            F("POUL_LB_USER_MODIF", 15), F("POUL_DT_MODIFICATION", 10), F("POUL_DT_CREATION", 10),
            F("TAB_ID", 15), F("POUL_NM_TABLEAU", 8), F("POUL_BL_MANUAL", 1)
        };

        private static readonly TxtField[] LayoutInscription =
        {
            F("INSC_ID", 15), F("JOUE_ID", 15), F("TOUR_ID", 15), F("INSC_NB_DOSSARD", 8),
            F("INSC_NB_RANG_POULE", 8), F("INSC_NB_POINT_TOUR", 8), F("INSC_BL_ABSENT", 1), F("POUL_ID", 15),
            F("TOUR_ID_PREC", 15), F("INSC_NB_RANG_TOUR", 8), F("INSC_NM_RANG_TABLEAU", 8),
            F("INSC_CD_LETTRE", 1), F("TAB_ID", 15), F("INSC_BL_TETE_SERIE", 1), F("INSC_NM_CLASSEMENT", 3),
            X("(blank)", 5), X("tour.division.EPRV_ID", 15), X("joueur.LIC_ID", 15), X("TAB_ID (bis)", 15),
            X("joueur.licencie.LIC_NB_LICENCE", 8), F("INSC_TIRAGE_POS_TAB", 8),
            F("INSC_BL_TIRAGE_TETE_SERIE", 1)
        };

        private static readonly TxtField[] LayoutPartie =
        {
            F("PARTI_ID", 15), F("LIC_ID", 15), F("LIC_LIC_ID", 15), F("RENC_ID", 15), F("PARTI_NB_ORDRE", 8),
            F("PARTI_BL_GAGNE1", 1), F("PARTI_BL_GAGNE2", 1), F("PARTI_BL_FORFAIT", 1), F("EPRV_ID", 15),
            F("PARTI_BL_SUPPRIMEE", 1), I("PARTI_DT", 10), F("PARTI_NM_TOUR", 8), F("PARTI_BL_DOUBLE", 1),
            F("TAB_ID", 15), X("(blank 1)", 8), X("(blank 2)", 8), X("licencie1.LIC_NB_LICENCE", 8),
            X("licencie2.LIC_NB_LICENCE", 8), F("PARTI_NB_POINT1", 8), F("PARTI_NB_POINT2", 8),
            F("PARTI_BL_CLST", 1), F("PARTI_BL_NONJOUEE", 1), F("PARTI_BL_FORFAIT_J1", 1),
            F("PARTI_BL_FORFAIT_J2", 1), F("PARTI_BL_ABANDON_J1", 1), F("PARTI_BL_ABANDON_J2", 1)
        };

        private static readonly TxtField[] LayoutTableauPartie =
        {
            F("TABPART_ID_TABLEAU", 15), F("POUL_ID", 15), F("NIV_ID", 15), F("INSC_ID", 15),
            F("INS_INSC_ID", 15), F("PARTI_ID", 15), F("TABPART_NM_ORDRE_NIVEAU", 8),
            F("TABPART_NM_TABLEAU", 8), F("TABPART_NM_VAINQUEUR", 8), I("TABPART_DT_HEURE", 10),
            F("TABPART_NB_TABLE", 5), F("RPARTI_ID_PARTIE_REF", 15), F("TABPART_TYPE_PARTIE", 8),
            F("TABPART_NM_PERDANT", 8), F("TABPART_LB_PARTIE", 10), X("manches", 30), F("TABPART_BL_CLST", 1)
        };

        private static readonly TxtField[] LayoutClassement =
        {
            F("CLST_ID", 15), F("POUL_ID", 15), F("CLST_NB_RANG", 8), F("CLST_NB_POINTS", 8),
            F("CLST_NB_VICTOIRE", 8), F("CLST_NB_DEFAITE", 8), F("CLST_NB_EGALITE", 8),
            F("CLST_NB_FORFAITS", 8), F("CLST_NB_PENALITE", 8), F("CLST_NB_GAGNE", 8), F("CLST_NB_PERDUES", 8),
            F("EQUIP_ID", 15), F("LIC_ID", 15), F("TAB_ID", 15), F("CLST_CD_LETTRE", 1), F("NIV_ID", 15),
            F("CLST_RANG_FORFAIT", 2), X("licencie.LIC_NB_LICENCE", 8), F("CLST_BL_MANUAL", 1)
        };

        private static readonly TxtField[] LayoutOrganisme =
        {
            F("ORGA_ID", 15), F("ORG_ORGA_ID", 15), F("ORGA_LB", 32), F("ORGA_CD", 15), F("ORGA_FG", 1),
            F("ORGA_BL_MODULE", 1), F("BL_MAJ", 1)
        };

        private static readonly TxtField[] LayoutBareme =
        {
            F("BAR_ID", 15), F("ORGA_ID", 15), F("BAR_LB", 32)
        };

        private static readonly TxtField[] LayoutCatAgeGroup =
        {
            F("GCAT_CD", 15), F("GCAT_LB_COURT", 32), F("GCAT_LB", 32), F("BL_MAJ", 1)
        };

        private static readonly TxtField[] LayoutCat =
        {
            F("CAT_ID", 15), F("GCAT_CD", 15), F("CAT_CD", 15), F("CAT_LB", 32), F("CAT_DT_DEB", 10),
            F("CAT_DT_FIN", 10), F("CAT_FG", 1)
        };

        private static readonly TxtField[] LayoutCatSport =
        {
            F("CAT_SPORT_ID", 15), F("CAT_LB", 32), F("CAT_CD", 15), F("CAT_DT_DEB", 10), F("CAT_DT_FIN", 10),
            F("CAT_FG", 1), F("BL_MAJ", 1)
        };

        private static readonly TxtField[] LayoutBaremeDetail =
        {
            F("DBAR_ID", 15), F("BAR_ID", 15), F("DBAR_NM_CLASSEMENT", 8), F("DBAR_NB_PLACE", 8),
            F("DBAR_NB_POINT", 8)
        };

        private static readonly TxtField[] LayoutGrilleRencontre =
        {
            F("GRIL_ID_RENC", 15), F("ORGA_ID", 15), F("GRIL_CD_RENC", 15), F("GRIL_LB_RENC", 32),
            F("GRIL_NB_EQUIPE", 8), F("GRIL_FG", 1), F("GRIL_LB_USER_MODIF", 15), F("BL_MAJ", 1)
        };

        private static readonly TxtField[] LayoutGrilleDetail =
        {
            F("DGRIL_ID_DETAIL", 15), F("GRIL_ID_RENC", 15), F("DGRIL_NB_JOURNEE", 8), F("DGRIL_NB_EQUIPE1", 8),
            F("DGRIL_NB_EQUIPE2", 8), F("BL_MAJ", 1)
        };

        private static readonly TxtField[] LayoutTableauRef =
        {
            F("TABREF_ID", 15), F("TABREF_CD", 15), F("TABREF_LB", 32), F("TABREF_FG", 1),
            F("TABREF_NB_JOUEURS_REF", 8), F("TABREF_CM", 32), F("TABREF_LB_USER_MODIF", 15),
            F("TABREF_DT_MODIFICATION", 10), F("TABREF_DT_CREATION", 10), F("TABREF_SAISIE_TYPE", 15),
            F("BL_MAJ", 1)
        };

        private static readonly TxtField[] LayoutNiveauRef =
        {
            F("NIVREF_ID", 15), F("TABREF_ID", 15), F("NIVREF_CD", 15), F("NIVREF_LB", 32), F("NIVREF_NB", 8),
            F("NIVREF_BL_DEPART", 1), F("NIVREF_NIVREF_ID", 15), F("BL_MAJ", 1)
        };

        private static readonly TxtField[] LayoutPartieRef =
        {
            F("RPARTI_ID_PARTIE_REF", 15), F("NIVREF_ID", 15), F("PAR_RPARTI_ID_PARTIE_REF", 15),
            F("PAR2_RPARTI_ID_PARTIE_REF", 15), F("RPARTI_NM_RANG1", 8), F("RPARTI_NM_RANG2", 8),
            F("RPARTI_NM_ORDRE_REF", 8), F("RPARTI_NM_PARTIE_REF", 8), F("RPARTI_FG_PARTIE_1", 1),
            F("RPARTI_NM_CLST_VAINQUEUR", 8), F("RPARTI_NM_POULE1", 8), F("RPARTI_NM_CLASSEMENT1", 8),
            F("RPARTI_NM_POULE2", 8), F("RPARTI_NM_CLASSEMENT2", 8), F("RPARTI_NM_POSITION1", 8),
            F("RPARTI_NM_POSITION2", 8), F("RPARTI_FG_PARTIE_2", 1), F("RPARTI_NM_CLST_PERDANT", 8),
            F("RPARTI_FG_PARTIE_REF", 1), F("RPARTI_NM_CLST_REF", 8), F("BL_MAJ", 1),
            F("RPARTI_BL_CLST_NONJOUEE", 1)
        };

        private static readonly TxtField[] LayoutTypeClassement =
        {
            F("TCLST_ID", 15), F("TCLST_LB", 32), F("TCLST_CD", 15), F("TCLST_NB_POINT_MIN", 8), F("BL_MAJ", 1)
        };

        private static readonly TxtField[] LayoutClub =
        {
            F("CLUB_ID", 15), F("ORGA_ID", 15), F("CLUB_NM", 8), F("CLUB_LB_LONG", 32), F("CLUB_LB_COURT", 32),
            F("CLUB_FG", 1)
        };

        private static readonly TxtField[] LayoutLicencie =
        {
            F("LIC_ID", 15), F("CAT_ID", 15), F("CLUB_ID", 15), F("CLU_CLUB_ID", 15), F("TCLST_ID", 15),
            F("PERS_LB_NOM", 32), F("PERS_LB_PRENOM", 32), F("PERS_FG_SEXE", 1), F("PERS_DT_NAISSANCE", 10),
            F("LIC_NB_LICENCE", 8), F("LIC_FG_NATIONALITE", 1), F("LIC_FG", 1), F("LIC_FG_MODULE", 1),
            F("LIC_FG_CERTIFICAT", 1), F("LIC_DT_CERTIFICAT", 10), F("LIC_DT_VALIDATION", 10),
            F("LIC_NB_PLACE", 8), F("LIC_NB_POINT", 8), F("LIC_FG_ECHELON", 1), F("LIC_NB_POINT_CF_PREC", 8),
            F("LIC_NB_POINT_TOTAL_CF", 8), F("LIC_NB_TRI_POINT_CF", 8), F("LIC_BL_LOCAL", 1),
            F("LIC_BL_DOUBLE", 1), F("LIC_NB_TOTAL_POINT_DOUBLE", 8), F("LIC_NB_POINT_TOUR_PREC_CF", 8),
            F("EPRV_ID", 15), F("DOUBLE_CLUB_ID", 15), F("DOUBLE_CLU_CLUB_ID", 15), F("CAT_SPORT_ID", 15),
            F("LIC_NB_POINT_MENSUEL", 8), F("LIC_DT_SANCTION_TOURNOI", 10)
        };

        /// <summary>
        /// Name of the TABLEAU_PARTIE field that holds the scores of the sets.
        /// </summary>
        private const string FieldManches = "manches";

        #endregion

        #region Package (Importpackage, ImportTxtinscription): through the context

        public static ExchangeResultDefault ImportTxtpackage(miteroEntities bdd, string line, int nmLine, DateTime firstLineDate)
        {
            var fields = ReadFields(line, LayoutPackage);
            long id = ReadId(fields, "PKG_ID");
            return ImportEntity(bdd, bdd.packages, bdd.packages.FirstOrDefault(p => p.PKG_ID == id), LayoutPackage, fields, nmLine, "package", id.ToString(),
                (pkg, touched) =>
                {
                    string dateDesc;
                    if (!fields.TryGetValue("PKG_DATE_DESC", out dateDesc) || string.IsNullOrWhiteSpace(dateDesc))
                    {
                        pkg.PKG_DATE_DESC = firstLineDate;
                    }
                });
        }

        public static ExchangeResultDefault ImportTxtepreuve(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutEpreuve);
            long id = ReadId(fields, "EPRV_ID");
            return ImportEntity(bdd, bdd.epreuves, bdd.epreuves.FirstOrDefault(e => e.EPRV_ID == id), LayoutEpreuve, fields, nmLine, "épreuve", id.ToString());
        }

        public static ExchangeResultDefault ImportTxtdivision(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutDivision);
            long id = ReadId(fields, "DIV_ID");
            return ImportEntity(bdd, bdd.divisions, bdd.divisions.FirstOrDefault(d => d.DIV_ID == id), LayoutDivision, fields, nmLine, "division", id.ToString());
        }

        public static ExchangeResultDefault ImportTxtCategorieepreuve(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutCategorieEpreuve);
            long divId = ReadId(fields, "DIV_ID");
            long catId = ReadId(fields, "CAT_ID");
            return ImportEntity(bdd, bdd.categorie_epreuve, bdd.categorie_epreuve.FirstOrDefault(c => c.DIV_ID == divId && c.CAT_ID == catId), LayoutCategorieEpreuve, fields, nmLine,
                "catégorie de l'épreuve", divId + "/" + catId);
        }

        public static ExchangeResultDefault ImportTxttour(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutTour);
            long id = ReadId(fields, "TOUR_ID");
            return ImportEntity(bdd, bdd.tours, bdd.tours.FirstOrDefault(t => t.TOUR_ID == id), LayoutTour, fields, nmLine, "tour", id.ToString());
        }

        public static ExchangeResultDefault ImportTxttableau(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutTableau);
            long id = ReadId(fields, "TAB_ID");
            return ImportEntity(bdd, bdd.tableaux, bdd.tableaux.FirstOrDefault(t => t.TAB_ID == id), LayoutTableau, fields, nmLine, "tableau", id.ToString());
        }

        /// <summary>
        /// Links a package to a tableau (the package_tableau table, which has no entity of its
        /// own). Both must exist already.
        /// </summary>
        public static ExchangeResultDefault ImportTxtpackagetableau(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutPackageTableau);
            long pkgId = ReadId(fields, "PKG_ID");
            long tabId = ReadId(fields, "TAB_ID");

            package pkg = bdd.packages.FirstOrDefault(p => p.PKG_ID == pkgId);
            if (pkg == null)
            {
                throw new ApplicationException(Resources.Error_package_Not_Found);
            }
            tableau tab = bdd.tableaux.FirstOrDefault(t => t.TAB_ID == tabId);
            if (tab == null)
            {
                throw new ApplicationException(Resources.Error_tableau_Not_Found);
            }

            if (!pkg.tableaux.Contains(tab))
            {
                pkg.tableaux.Add(tab);
                try
                {
                    bdd.SaveChanges();
                }
                catch
                {
                    pkg.tableaux.Remove(tab);
                    throw;
                }
            }
            return BuildResult(nmLine, "tableau du package", pkgId + "/" + tabId);
        }

        public static ExchangeResultDefault ImportTxtjoueur(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutJoueur);
            long id = ReadId(fields, "JOUE_ID");
            return ImportEntity(bdd, bdd.joueurs, bdd.joueurs.FirstOrDefault(j => j.JOUE_ID == id), LayoutJoueur, fields, nmLine, "joueur", id.ToString());
        }

        public static ExchangeResultDefault ImportTxtpoule(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutPoule);
            long id = ReadId(fields, "POUL_ID");
            return ImportEntity(bdd, bdd.poules, bdd.poules.FirstOrDefault(p => p.POUL_ID == id), LayoutPoule, fields, nmLine, "poule", id.ToString());
        }

        public static ExchangeResultDefault ImportTxtinscription(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutInscription);
            long id = ReadId(fields, "INSC_ID");
            return ImportEntity(bdd, bdd.inscriptions, bdd.inscriptions.FirstOrDefault(i => i.INSC_ID == id), LayoutInscription, fields, nmLine, "inscription", id.ToString());
        }

        public static ExchangeResultDefault ImportTxtpartie(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutPartie);
            long id = ReadId(fields, "PARTI_ID");
            return ImportEntity(bdd, bdd.parties, bdd.parties.FirstOrDefault(p => p.PARTI_ID == id), LayoutPartie, fields, nmLine, "partie", id.ToString(),
                (partie, touched) =>
                {
                    // The exporter writes 2 instead of 1 when the forfeit is the player's first.
                    if (partie.PARTI_BL_FORFAIT > 1)
                    {
                        partie.PARTI_BL_FORFAIT = 1;
                    }
                });
        }

        public static ExchangeResultDefault ImportTxttableaupartie(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutTableauPartie);
            long id = ReadId(fields, "TABPART_ID_TABLEAU");
            return ImportEntity(bdd, bdd.tableau_partie, bdd.tableau_partie.FirstOrDefault(tp => tp.TABPART_ID_TABLEAU == id), LayoutTableauPartie, fields, nmLine, "partie de tableau", id.ToString(),
                (tabpartie, touched) =>
                {
                    string scores;
                    if (fields.TryGetValue(FieldManches, out scores))
                    {
                        ImportManches(tabpartie, scores, touched);
                    }
                });
        }

        public static ExchangeResultDefault ImportTxtclassement(miteroEntities bdd, string line, int nmLine)
        {
            var fields = ReadFields(line, LayoutClassement);
            long id = ReadId(fields, "CLST_ID");
            return ImportEntity(bdd, bdd.classements, bdd.classements.FirstOrDefault(c => c.CLST_ID == id), LayoutClassement, fields, nmLine, "classement", id.ToString());
        }

        /// <summary>
        /// Gives the played sets of a slot the scores of the line, in MANCH_NB_RANG order: the
        /// first score goes to the first set, and so on. Sets are added when the line has more
        /// scores than the slot has sets; scored sets past the last score are cleared.
        /// </summary>
        private static void ImportManches(tableau_partie tabpartie, string scores, List<EntityObject> touched)
        {
            string[] values = scores.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            List<manche> manches = tabpartie.manches.OrderBy(m => m.MANCH_NB_RANG).ToList();
            int nbPoint1 = 0;
            int nbPoint2 = 0;

            for (int i = 0; i < Math.Max(values.Length, manches.Count); i++)
            {
                manche manche;
                if (i < manches.Count)
                {
                    manche = manches[i];
                }
                else
                {
                    manche = new manche() { MANCH_ID = IdentityService.GetMancheID(), MANCH_NB_RANG = i + 1 };
                    tabpartie.manches.Add(manche);
                }
                touched.Add(manche);

                if (i < values.Length)
                {
                    // "-0" is a set player 2 won 11-0: the sign is kept apart from the number.
                    divisionService.SetmancheScore(manche, ExchangeTools.ImportInt(values[i]), ref nbPoint1, ref nbPoint2, values[i].StartsWith("-"));
                }
                else if (manche.MANCH_NB_SCORE1.HasValue && manche.MANCH_NB_SCORE2.HasValue)
                {
                    divisionService.SetmancheScore(manche, null, ref nbPoint1, ref nbPoint2, false);
                }
            }
        }

        #endregion

        #region Reference data (ImportReferentiel) and licencies (Importlicencieclub): through SQL

        public static void ImportTxtorganisme(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(organisme), LayoutOrganisme, line, nmLine, result, "organisme");
        }

        public static void ImportTxtbareme(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(bareme), LayoutBareme, line, nmLine, result, "barème");
        }

        public static void ImportTxtCatAgeGroup(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(cat_age_group), LayoutCatAgeGroup, line, nmLine, result, "groupe de catégories");
        }

        public static void ImportTxtCat(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(cat), LayoutCat, line, nmLine, result, "catégorie");
        }

        public static void ImportTxtCatSport(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(cat_sport), LayoutCatSport, line, nmLine, result, "catégorie sportive");
        }

        public static void ImportTxtbaremeDetail(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(bareme_detail), LayoutBaremeDetail, line, nmLine, result, "détail du barème");
        }

        public static void ImportTxtGrilleRencontre(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(grille_rencontre), LayoutGrilleRencontre, line, nmLine, result, "grille de rencontre");
        }

        public static void ImportTxtGrilleDetail(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(grille_detail), LayoutGrilleDetail, line, nmLine, result, "détail de la grille");
        }

        public static void ImportTxttableauRef(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(tableau_ref), LayoutTableauRef, line, nmLine, result, "tableau de référence");
        }

        public static void ImportTxtniveauRef(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(niveau_ref), LayoutNiveauRef, line, nmLine, result, "niveau de référence");
        }

        public static void ImportTxtpartieRef(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(partie_ref), LayoutPartieRef, line, nmLine, result, "partie de référence");
        }

        public static void ImportTxtTypeclassement(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result)
        {
            ImportRow(cnx, null, typeof(type_classement), LayoutTypeClassement, line, nmLine, result, "type de classement");
        }

        public static void ImportTxtlicencie(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result, MySqlTransaction tran)
        {
            ImportRow(cnx, tran, typeof(licencie), LayoutLicencie, line, nmLine, result, "licencié");
        }

        public static void ImportTxtclub(MySqlConnection cnx, string line, int nmLine, ExchangeResultDefault result, MySqlTransaction tran)
        {
            ImportRow(cnx, tran, typeof(club), LayoutClub, line, nmLine, result, "club");
        }

        #endregion

        #region Reading and saving

        /// <summary>
        /// Cuts a line into its fields, by name, with the trailing blanks removed. A field that
        /// starts past the end of the line is left out.
        /// </summary>
        private static Dictionary<string, string> ReadFields(string line, TxtField[] layout)
        {
            var fields = new Dictionary<string, string>();
            int start = 0;
            foreach (TxtField field in layout)
            {
                if (start >= line.Length)
                {
                    break;
                }
                fields[field.Name] = line.Substring(start, Math.Min(field.Width, line.Length - start)).TrimEnd();
                start += field.Width;
            }
            return fields;
        }

        private static long ReadId(Dictionary<string, string> fields, string name)
        {
            string text;
            fields.TryGetValue(name, out text);
            try
            {
                return ExchangeTools.ImportLong(text);
            }
            catch (ApplicationException)
            {
                throw new ApplicationException(string.Format("{0} ({1})", Resources.Fail_Import_Format, name));
            }
        }

        private static bool IsNullable(PropertyInfo property)
        {
            if (property.PropertyType.IsValueType)
            {
                return Nullable.GetUnderlyingType(property.PropertyType) != null;
            }
            var attribute = (EdmScalarPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(EdmScalarPropertyAttribute));
            return attribute == null || attribute.IsNullable;
        }

        private static bool IsKey(PropertyInfo property)
        {
            var attribute = (EdmScalarPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(EdmScalarPropertyAttribute));
            return attribute != null && attribute.EntityKeyProperty;
        }

        /// <summary>
        /// Value of a property on a new row whose line stops before the field.
        /// </summary>
        private static object GetDefaultValue(PropertyInfo property)
        {
            Type type = property.PropertyType;
            if (IsNullable(property))
            {
                return null;
            }
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type == typeof(DateTime))
            {
                return Constant.MIN_DATETIME;
            }
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Converts the text of a field to the type of its property (see the layout notes above).
        /// </summary>
        private static object GetValue(PropertyInfo property, string text)
        {
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            try
            {
                if (string.IsNullOrWhiteSpace(text))
                {
                    if (IsNullable(property))
                    {
                        return null;
                    }
                    if (type == typeof(string))
                    {
                        return string.Empty;
                    }
                    throw new ApplicationException(Resources.Fail_Import_Format);
                }
                if (type == typeof(string))
                {
                    return text;
                }
                text = text.Trim();
                if (type == typeof(long))
                {
                    return ExchangeTools.ImportLong(text);
                }
                if (type == typeof(int))
                {
                    return ExchangeTools.ImportInt(text);
                }
                if (type == typeof(short))
                {
                    return ExchangeTools.ImportShort(text);
                }
                if (type == typeof(bool))
                {
                    bool? value = ExchangeTools.ImportNullableBool(text);
                    if (!value.HasValue)
                    {
                        throw new ApplicationException(Resources.Fail_Import_Format);
                    }
                    return value.Value;
                }
                if (type == typeof(decimal))
                {
                    decimal value;
                    if (!decimal.TryParse(text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                    {
                        throw new ApplicationException(Resources.Fail_Import_Format);
                    }
                    return value;
                }
                if (type == typeof(DateTime))
                {
                    DateTime value;
                    if (!DateTime.TryParseExact(text, new string[] { "dd/MM/yyyy", "dd/MM/yyyy HH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                    {
                        throw new ApplicationException(Resources.Fail_Import_Format);
                    }
                    return value;
                }
                throw new ApplicationException(Resources.Fail_Import_Format);
            }
            catch (ApplicationException)
            {
                // The message names the field, e.g. "Format de donnée incorrect. (TOUR_DT)".
                throw new ApplicationException(string.Format("{0} ({1})", Resources.Fail_Import_Format, property.Name));
            }
        }

        /// <summary>
        /// Copies the fields of a line into an entity. On an existing row, the key, the fields
        /// past the end of the line and the new-row-only fields are left as they are.
        /// </summary>
        private static void FillEntity(EntityObject entity, TxtField[] layout, Dictionary<string, string> fields, bool isNew)
        {
            foreach (TxtField field in layout.Where(f => f.IsProperty))
            {
                PropertyInfo property = entity.GetType().GetProperty(field.Name);
                string text;
                if (fields.TryGetValue(field.Name, out text))
                {
                    if (isNew || (!field.IsNewRowOnly && !IsKey(property)))
                    {
                        property.SetValue(entity, GetValue(property, text), null);
                    }
                }
                else if (isNew)
                {
                    property.SetValue(entity, GetDefaultValue(property), null);
                }
            }
        }

        /// <summary>
        /// Adds the entity when it is new (entity null), or updates it, then saves the context.
        /// On failure the changes of this line are taken back from the context, so that the next
        /// lines do not try to save them again, and the exception goes to the caller.
        /// </summary>
        private static ExchangeResultDefault ImportEntity<T>(miteroEntities bdd, ObjectSet<T> set, T entity, TxtField[] layout, Dictionary<string, string> fields, int nmLine, string label, string id,
            Action<T, List<EntityObject>> complete = null) where T : EntityObject, new()
        {
            bool isNew = entity == null;
            if (isNew)
            {
                entity = new T();
            }
            var touched = new List<EntityObject>() { entity };

            try
            {
                FillEntity(entity, layout, fields, isNew);
                complete?.Invoke(entity, touched);
                if (isNew)
                {
                    set.AddObject(entity);
                }
                bdd.SaveChanges();
            }
            catch
            {
                foreach (EntityObject item in touched)
                {
                    ObjectStateEntry entry;
                    if (!bdd.ObjectStateManager.TryGetObjectStateEntry(item, out entry))
                    {
                        continue;
                    }
                    if (entry.State == EntityState.Added)
                    {
                        bdd.Detach(item);
                    }
                    else if (entry.State == EntityState.Modified)
                    {
                        bdd.Refresh(RefreshMode.StoreWins, item);
                    }
                }
                throw;
            }

            return BuildResult(nmLine, label, id);
        }

        /// <summary>
        /// Inserts the row of a line, or updates the row with the same key: the update only sets
        /// the fields the line holds. The table and its columns are named after the entity and its
        /// properties.
        /// </summary>
        private static void ImportRow(MySqlConnection cnx, MySqlTransaction tran, Type entityType, TxtField[] layout, string line, int nmLine, ExchangeResultDefault result, string label)
        {
            var fields = ReadFields(line, layout);
            var columns = new List<string>();
            var updates = new List<string>();

            using (MySqlCommand cmd = cnx.CreateCommand())
            {
                cmd.Transaction = tran;
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = (int)ConnectStringInfo.CheckTimeOut;

                foreach (TxtField field in layout.Where(f => f.IsProperty))
                {
                    PropertyInfo property = entityType.GetProperty(field.Name);
                    string text;
                    object value;
                    if (fields.TryGetValue(field.Name, out text))
                    {
                        value = GetValue(property, text);
                        updates.Add(string.Format("`{0}` = VALUES(`{0}`)", field.Name));
                    }
                    else
                    {
                        value = GetDefaultValue(property);
                    }
                    columns.Add(field.Name);
                    cmd.Parameters.AddWithValue("@" + field.Name, value ?? DBNull.Value);
                }

                cmd.CommandText = string.Format("INSERT INTO `{0}` ({1}) VALUES ({2}) ON DUPLICATE KEY UPDATE {3}",
                    entityType.Name,
                    string.Join(", ", columns.Select(c => "`" + c + "`")),
                    string.Join(", ", columns.Select(c => "@" + c)),
                    string.Join(", ", updates));
                cmd.ExecuteNonQuery();
            }

            var ok = BuildResult(nmLine, label, fields[layout[0].Name]);
            result.Status = ok.Status;
            result.Message = ok.Message;
        }

        private static ExchangeResultDefault BuildResult(int nmLine, string label, string id)
        {
            return new ExchangeResultDefault() { Status = EnumImportStatus.OK, Message = string.Format(Resources.Result_Import_Line, nmLine, label, id) };
        }

        #endregion
    }
}
