namespace QuadaVan.Commons
{
    /// <summary>
    /// Kind of record a BeanKey points to
    /// </summary>
    public enum EnumBeanType
    {
        club,
        licencie,
        division,
        epreuve,
        pot,
        tour
    }

    /// <summary>
    /// Outcome of an import or export step
    /// </summary>
    public enum EnumImportStatus
    {
        OK,
        WARNING,
        ERROR
    }

    /// <summary>
    /// Origin of a licencie: federal (FFTT) licence, local licence, or no licence
    /// </summary>
    public enum EnumTypelicencie
    {
        FFTT,
        LOCALE,
        SANS_LICENCE
    }

    /// <summary>
    /// Page format of the PDF documents
    /// </summary>
    public enum EnumPageFormat
    {
        A4,
        A5H,
        A6
    }

    /// <summary>
    /// Sex filter. The names M and F are the stored PERS_FG_SEXE codes.
    /// </summary>
    public enum EnumSexe
    {
        All,
        M,
        F
    }

    /// <summary>
    /// Medical certificate codes (LIC_FG_CERTIFICAT); the names are the stored codes
    /// </summary>
    public enum EnumTypeCertificat
    {
        C,
        P,
        A,
        U,
        N
    }

    /// <summary>
    /// Edit state of a bean
    /// </summary>
    public enum BeanState
    {
        Unchanged,
        Modified
    }

    /// <summary>
    /// Kind of category of a division
    /// </summary>
    public enum EnumTypeCategorie
    {
        Administrative,
        Sportive
    }

    /// <summary>
    /// Nationality codes (LIC_FG_NATIONALITE); the names are the stored codes
    /// </summary>
    public enum EnumNationalite
    {
        F,
        E,
        C
    }

    /// <summary>
    /// Licence type codes (LIC_FG): traditionnelle, promotionnelle
    /// </summary>
    public enum EnumTypeLicence
    {
        T,
        P
    }

    /// <summary>
    /// Club type codes (CLUB_FG)
    /// </summary>
    public enum EnumTypeclub
    {
        C,
        L
    }
}
