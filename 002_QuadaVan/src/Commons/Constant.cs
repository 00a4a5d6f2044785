using System;

namespace QuadaVan.Commons
{
    /// <summary>
    /// Codes and values shared by the services and the screens. The codes are compared with stored
    /// column values.
    /// </summary>
    public static class Constant
    {
        #region Ids
        /// <summary>
        /// Id of the reserved base rows (never listed) and seed of the local ids, which
        /// IdentityService hands out downward from the lowest stored id. Chosen value.
        /// </summary>
        public const long ID_VALEUR_BASE = -1;

        /// <summary>
        /// Id of the placeholder "absent" inscription, also used as the licencie id of an absent
        /// player. Chosen value: the base rows serve as the absent rows.
        /// </summary>
        public const long INSC_ABSENT_ID = -1;
        #endregion

        #region epreuve
        /// <summary>
        /// EPRV_FG of a criterium epreuve
        /// </summary>
        public const string FG_epreuve_CRITERIUM = "C";

        /// <summary>
        /// EPRV_FG of any other (individual) epreuve
        /// </summary>
        public const string FG_epreuve_NON_CRITERIUM = "I";

        /// <summary>
        /// Default EPRV_CD of a new epreuve. Chosen value.
        /// </summary>
        public const string EPRV_CODE_LOCAL = "LOCAL";

        /// <summary>
        /// Label shown as the organisme of a new epreuve (the base organisme). Chosen value.
        /// </summary>
        public const string EPRV_ORGA_LOCAL = "LOCAL";
        #endregion

        #region partie
        /// <summary>
        /// partie_ref.RPARTI_FG_PARTIE_1/2: the player comes from the winner of the source match
        /// </summary>
        public const string FG_GAGNANT = "G";

        /// <summary>
        /// partie_ref.RPARTI_FG_PARTIE_1/2: the player comes from the loser of the source match
        /// </summary>
        public const string FG_PERDANT = "P";

        /// <summary>
        /// classement.CLST_RANG_FORFAIT of a forfeited player, also printed as his rank. Chosen value.
        /// </summary>
        public const string FG_FORFAIT = "F";
        #endregion

        #region Sexe
        /// <summary>
        /// cat / cat_sport CAT_FG for both sexes. Chosen value.
        /// </summary>
        public const string FG_SEXE_ALL = "X";

        /// <summary>
        /// division.DIV_FG_SEXE for both sexes. Chosen value.
        /// </summary>
        public const string FG_SEXE_LES_DEUX = "X";
        #endregion

        #region Licence
        /// <summary>
        /// LIC_FG / DIV_FG_TYPE_LICENCE codes
        /// </summary>
        public const string TYPE_LICENCE_FG_TRADITIONNEL = "T";
        public const string TYPE_LICENCE_FG_PROMOTIONNELLE = "P";
        /// <summary>
        /// Chosen value.
        /// </summary>
        public const string TYPE_LICENCE_FG_DIRIGEANT = "D";
        /// <summary>
        /// DIV_FG_TYPE_LICENCE of a division open to every type of licence. Chosen value.
        /// </summary>
        public const string TYPE_LICENCE_FG_TOUT = "X";

        /// <summary>
        /// First character of the numbers given to players without licence (one character)
        /// </summary>
        public const string PREFIX_LICENCE_NA = "N";

        /// <summary>
        /// Prefix of the numbers given to a doubles pair
        /// </summary>
        public const string PREFIX_LICENCE_DOUBLE = "D";

        /// <summary>
        /// LIC_FG_CERTIFICAT of a certificate without sports practice (EnumTypeCertificat.N)
        /// </summary>
        public const string FG_SANS_PRATIQUE_SPORTIVE = "N";
        #endregion

        #region classement
        /// <summary>
        /// type_classement.TCLST_CD of the numbered ranking. Chosen value.
        /// </summary>
        public const string classement_NUMEROTE_CODE = "N";

        /// <summary>
        /// LIC_FG_ECHELON of a numbered player. Chosen value.
        /// </summary>
        public const string classement_NUMEROTE_FG_ECHELON = "N";
        #endregion

        #region club
        /// <summary>
        /// CLUB_FG of a new club. Chosen value.
        /// </summary>
        public const string FG_club_MIXTE = "M";
        #endregion

        #region Divers
        /// <summary>
        /// Value written to the *_LB_USER_MODIF columns
        /// </summary>
        public const string LB_USER = "MITERO";

        /// <summary>
        /// Colour of a disabled pot cell: a colour name known to System.Drawing and WPF
        /// </summary>
        public const string GRID_DISABLE_COLOR = "LightGray";

        /// <summary>
        /// "No date" floor: earlier dates count as not set. Chosen value.
        /// </summary>
        public static readonly DateTime MIN_DATETIME = new DateTime(1900, 1, 1);

        /// <summary>
        /// parametre.PARM_CD of the maximum number of rows a search returns
        /// </summary>
        public const string parametre_LIMIT_SEARCH = "LIMIT_SEARCH";
        #endregion
    }
}
