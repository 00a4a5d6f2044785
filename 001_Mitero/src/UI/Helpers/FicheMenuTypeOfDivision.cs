namespace Mitero.UI.Helpers
{
    /// <summary>
    /// Views of the tableau workspace (GestiondivisionControl.SwitchdivisionControl), in the order of
    /// the ribbon's division group.
    /// </summary>
    public enum FicheMenuTypeOfDivision
    {
        /// <summary>
        /// Inscriptions
        /// </summary>
        Inscription = 0,

        /// <summary>
        /// Composition des poules
        /// </summary>
        Poule = 1,

        /// <summary>
        /// Résultats des poules
        /// </summary>
        Resultat = 2,

        /// <summary>
        /// Organisation du tableau final
        /// </summary>
        Organigramme = 3,

        /// <summary>
        /// Saisie du tableau final
        /// </summary>
        Saisieorg = 4,

        /// <summary>
        /// Classement final
        /// </summary>
        Classement = 5,

        /// <summary>
        /// Parties seules
        /// </summary>
        PartieSeule = 6
    }
}
