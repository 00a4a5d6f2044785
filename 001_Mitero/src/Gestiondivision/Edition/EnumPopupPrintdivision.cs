namespace Mitero.Gestiondivision.Edition
{
    /// <summary>
    /// Enumeration pour les editions d'une division
    /// </summary>
    internal enum EnumPopupPrintdivision
    {
        /// <summary>
        /// Liste des inscrits à une epreuve
        /// </summary>
        ED_309_LISTES_DES_INSCRITS_D_UNE_epreuve,
        /// <summary>
        /// Liste des partieS d'un licencies
        /// </summary>
        ED_116_LISTES_DES_partieS_D_UN_licencie,
    }
}
