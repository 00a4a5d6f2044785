namespace Mitero.UI
{
    /// <summary>
    /// Liste des forms can be created
    /// </summary>
    public enum FormType : short
    {
        /// <summary>
        /// Find a licencie
        /// </summary>
        licencie_SEARCH = 1,

        /// <summary>
        /// Fiche licencie
        /// </summary>
        licencie_FICHE = 2,

        /// <summary>
        /// Find a club
        /// </summary>
        club_SEARCH = 3,

        /// <summary>
        /// Fiche club
        /// </summary>
        club_FICHE = 4,

        /// <summary>
        /// Find division 
        /// </summary>
        division_SEARCH = 5,

        /// <summary>
        /// fiche division
        /// </summary>
        division_GESTION = 6,

        /// <summary>
        /// Find pot info
        /// </summary>
        pot_SEARCH = 7,

        /// <summary>
        /// Fiche pot
        /// </summary>
        pot_FICHE = 8,

        /// <summary>
        /// Tableau of a user tab (user_tab.FORM_TYPE), opened in GestiondivisionControl
        /// </summary>
        tour_FICHE = 9
    }
}
