using QuadaVan.Commons;
using System;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe définissant un bean de la table licencie
    /// </summary>
    public class licencieBean : GenericEntityBean
    {
        /// <summary>
        /// Booléen qui désigne si la licencie a été selectionné ou non dans une page AjouterXXXXX
        /// </summary>
        public Boolean IsSelected { get; set; }
        /// <summary>
        /// These properties, and IsSelected, raise no change notification, so a binding shows only
        /// the value present when it reads them.
        /// </summary>
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public string Nmlicencie { get; set; }
        public Nullable<System.DateTime> DtNaissance { get; set; }
        public Nullable<decimal> NbPoints { get; set; }
        public string Lbclassement { get; set; }
        public string Cdclassement { get; set; }
        public string Sexe { get; set; }
        public string Lbclub { get; set; }
        public Nullable<long> IdCategorieSportive { get; set; }
        public string LbCategorieSportive { get; set; }
        public Nullable<long> IdCategorieAdministrative { get; set; }
        public string LbCategorieAdministrative { get; set; }
        public string Typelicencie { get; set; }
        public string Certificat { get; set; }
        public Nullable<System.DateTime> DtValidation { get; set; }
        public Nullable<int> Place { get; set; }
        public string FgEchelon { get; set; }
        public Nullable<short> IsDouble { get; set; }

        /// <summary>
        /// Propriété spéciale permettant de retourner le libelle voulu dans le datagrid selon si le classement est numérote ou non
        /// </summary>
        public string classementLibelle {
            // Read-only and recomputed on each read. It raises no notification when the ranking
            // fields it reads change.
            get
            {
                string retour = null;
                // With no ranking code the result is null, even if Lbclassement is filled.
                if (Cdclassement != null)
                {
                    // A numbered ranking joins FgEchelon and Place, e.g. "F" and 12 give "F12". A
                    // null Place adds nothing, and a null FgEchelon adds nothing.
                    retour = Cdclassement.Equals(Constant.classement_NUMEROTE_CODE) ? this.FgEchelon + this.Place.ToString() : this.Lbclassement;
                }
                return retour;
            }
        }
    }
}
