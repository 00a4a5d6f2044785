namespace Mitero.Gestiondivision.Edition
{
    /// <summary>
    /// Enumeration des editions epreuve
    /// </summary>
    enum EnumEditionpouleResults
    {
        /// <summary>
        /// Resultat des pouleS S/F 1 set/févilles
        /// </summary>
        EDITION_ED322_RESULTAT_poule_1PARFEUILLE,
        /// <summary>
        /// Resultat des pouleS S/F 2 set/févilles
        /// </summary>
        EDITION_ED322_RESULTAT_poule_2PARFEUILLE,
        /// <summary>
        /// poulerésultat des pouleS S/F 3 set/févilles
        /// </summary>
        EDITION_ED322_RESULTAT_poule_3PARFEUILLE,

        /// <summary>
        /// Fiches des parties
        /// </summary>
        EDITION_ED313_FICHES_partieS,
        /// <summary>
        /// Chambre d'appel
        /// </summary>
        EDITION_FICHES_CHAMBRE_APPEL,
        /// <summary>
        /// Classement des pouleS
        /// </summary>
        EDITION_ED304BIS_classement_pouleS
    }
}
