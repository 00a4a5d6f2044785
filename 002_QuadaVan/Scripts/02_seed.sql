-- Rows the program needs in a new database. Re-running it leaves existing rows as they are.
--
-- parametre: BASE holds the schema version (ContextManager.GetDataBaseVersion), LIMIT_SEARCH
-- (Constant.parametre_LIMIT_SEARCH) the row cap of every search.
--
-- Reserved rows with id -1 (Constant.ID_VALEUR_BASE, also Constant.INSC_ABSENT_ID):
-- * organisme, type_classement and cat: the base rows new divisions, epreuves and doubles
--   licencies point to;
-- * epreuve, division, cat_sport, bareme and cat: base rows the lists leave out;
-- * licencie, joueur, tour and inscription: the "absent" entry put in empty draw slots and in the
--   matches of a bye, with the epreuve/division chain its foreign keys need.
-- Their codes and flags are empty so that no search or date/sex lookup picks them up.
--
-- Reserved rows with id -101 (licencie, joueur, inscription): the empty entry that
-- divisionService.Resettableaupartie puts in the matches of emptied poules and tableaux, and that
-- ExportService.ExportTxtpartieSeule skips.

INSERT INTO `parametre` (`PARM_CD`, `PARM_LB`, `PARM_DT_CREA`) VALUES ('BASE', '1.0.0.0', NOW())
  ON DUPLICATE KEY UPDATE `PARM_CD` = `PARM_CD`;
INSERT INTO `parametre` (`PARM_CD`, `PARM_LB`, `PARM_DT_CREA`) VALUES ('LIMIT_SEARCH', '500', NOW())
  ON DUPLICATE KEY UPDATE `PARM_CD` = `PARM_CD`;

INSERT INTO `organisme` (`ORGA_ID`, `ORG_ORGA_ID`, `ORGA_LB`, `ORGA_CD`, `ORGA_FG`, `ORGA_BL_MODULE`, `BL_MAJ`)
  VALUES (-1, NULL, 'LOCAL', 'LOCAL', 'L', 0, NULL)
  ON DUPLICATE KEY UPDATE `ORGA_ID` = `ORGA_ID`;

INSERT INTO `type_classement` (`TCLST_ID`, `TCLST_LB`, `TCLST_CD`, `TCLST_NB_POINT_MIN`, `BL_MAJ`)
  VALUES (-1, '', NULL, 0, NULL)
  ON DUPLICATE KEY UPDATE `TCLST_ID` = `TCLST_ID`;

INSERT INTO `cat` (`CAT_ID`, `GCAT_CD`, `CAT_CD`, `CAT_LB`, `CAT_DT_DEB`, `CAT_DT_FIN`, `CAT_FG`)
  VALUES (-1, NULL, '', '', '1900-01-01 00:00:00', '1900-01-01 00:00:00', '')
  ON DUPLICATE KEY UPDATE `CAT_ID` = `CAT_ID`;

INSERT INTO `cat_sport` (`CAT_SPORT_ID`, `CAT_LB`, `CAT_CD`, `CAT_DT_DEB`, `CAT_DT_FIN`, `CAT_FG`, `BL_MAJ`)
  VALUES (-1, '', '', '1900-01-01 00:00:00', '1900-01-01 00:00:00', '', NULL)
  ON DUPLICATE KEY UPDATE `CAT_SPORT_ID` = `CAT_SPORT_ID`;

INSERT INTO `bareme` (`BAR_ID`, `ORGA_ID`, `BAR_LB`)
  VALUES (-1, -1, '')
  ON DUPLICATE KEY UPDATE `BAR_ID` = `BAR_ID`;

INSERT INTO `epreuve` (`EPRV_ID`, `ORGA_ID`, `EPR_EPRV_ID`, `EPRV_CD`, `EPRV_LB_COURT`, `EPRV_LB`, `EPRV_FG`, `EPRV_CM`, `EPRV_LB_USER_MODIF`)
  VALUES (-1, -1, NULL, '', '', '', '', NULL, 'MITERO')
  ON DUPLICATE KEY UPDATE `EPRV_ID` = `EPRV_ID`;

INSERT INTO `division` (`DIV_ID`, `ORGA_ID`, `EPRV_ID`, `DIV_CD`, `DIV_LB`, `DIV_NB_POULE`, `DIV_FG_SEXE`, `DIV_FG_TYPE_LICENCE`,
    `DIV_BL_CORPO`, `DIV_CD_LETTRE`, `DIV_LB_USER_MODIF`, `DIV_NB_POINT_MANCHE`, `DIV_NB_MANCHE_POULE`, `DIV_NB_MANCHE_TAB`,
    `DIV_NB_POINT_MIN`, `DIV_NB_POINT_MAX`)
  VALUES (-1, -1, -1, '', '', 0, '', '', 0, '', 'MITERO', 0, 0, 0, 0, 0)
  ON DUPLICATE KEY UPDATE `DIV_ID` = `DIV_ID`;

INSERT INTO `tour` (`TOUR_ID`, `DIV_ID`)
  VALUES (-1, -1)
  ON DUPLICATE KEY UPDATE `TOUR_ID` = `TOUR_ID`;

INSERT INTO `licencie` (`LIC_ID`)
  VALUES (-1)
  ON DUPLICATE KEY UPDATE `LIC_ID` = `LIC_ID`;

INSERT INTO `joueur` (`JOUE_ID`, `EPRV_ID`, `LIC_ID`, `JOUE_BL_FORFAIT_GENE`)
  VALUES (-1, -1, -1, 0)
  ON DUPLICATE KEY UPDATE `JOUE_ID` = `JOUE_ID`;

INSERT INTO `inscription` (`INSC_ID`, `JOUE_ID`, `TOUR_ID`, `INSC_NB_DOSSARD`, `INSC_NB_RANG_POULE`, `INSC_BL_ABSENT`)
  VALUES (-1, -1, -1, 0, 0, 1)
  ON DUPLICATE KEY UPDATE `INSC_ID` = `INSC_ID`;

INSERT INTO `licencie` (`LIC_ID`)
  VALUES (-101)
  ON DUPLICATE KEY UPDATE `LIC_ID` = `LIC_ID`;

INSERT INTO `joueur` (`JOUE_ID`, `EPRV_ID`, `LIC_ID`, `JOUE_BL_FORFAIT_GENE`)
  VALUES (-101, -1, -101, 0)
  ON DUPLICATE KEY UPDATE `JOUE_ID` = `JOUE_ID`;

INSERT INTO `inscription` (`INSC_ID`, `JOUE_ID`, `TOUR_ID`, `INSC_NB_DOSSARD`, `INSC_NB_RANG_POULE`, `INSC_BL_ABSENT`)
  VALUES (-101, -101, -1, 0, 0, 1)
  ON DUPLICATE KEY UPDATE `INSC_ID` = `INSC_ID`;
