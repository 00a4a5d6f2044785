using QuadaVan.Models.Bean;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Classe bean définissant une partie d'une poule de competition
    /// </summary>
    public class partieBean : GenericEntityBean
    {
        /// <summary>
        /// The two win flags are never both true. Both false is allowed and means that neither
        /// player is marked as winner.
        /// </summary>
        private bool _isjoueur1Win;
        private bool _isjoueur2Win;

        /// <summary>
        /// Dossard du joueur equipe 1
        /// </summary>
        public int joueur1Dossard { get; set; }
        /// <summary>
        /// Id du joueur dans la table Licencie en base de données
        /// </summary>
        public long joueur1licencieId { get; set; }
        /// <summary>
        /// Nom du joueur 1
        /// </summary>
        public string joueur1Nom { get; set; }
        /// <summary>
        /// Prénom du joueur 1
        /// </summary>
        public string joueur1Prenom { get; set; }
        /// <summary>
        /// Nom complet du joueur 1
        /// </summary>
        public string joueur1NomComplet { get { return joueur1Nom + " " + joueur1Prenom; } }
        /// <summary>
        /// Booléen disant si c'est le joueur 1 qui a gagné la partie ou non
        /// </summary>
        public bool Isjoueur1Win 
        { 
            get 
            { 
                return _isjoueur1Win; 
            } 
            set 
            {
                if (_isjoueur1Win != value)
                {
                    _isjoueur1Win = value;
                    // Setting this flag to true clears the other one through its property, so the
                    // other flag's notification fires too. Setting it to false leaves the other
                    // flag as it is.
                    if(_isjoueur1Win)
                    {
                        Isjoueur2Win = false;
                    }
                    // Raised after the other flag has been cleared and has notified.
                    OnPropertyChanged(() => this.Isjoueur1Win);
                }
            } 
        }
        /// <summary>
        /// Booléen disant si c'est le joueur 2 qui a gagné la partie ou non
        /// </summary>
        public bool Isjoueur2Win 
        { 
            get 
            { 
                return _isjoueur2Win; 
            } 
            set 
            {
                if (_isjoueur2Win != value)
                {
                    _isjoueur2Win = value;
                    // Mirrors Isjoueur1Win. The call back cannot loop because clearing a flag
                    // never touches its partner.
                    if(_isjoueur2Win)
                    {
                        Isjoueur1Win = false;
                    }
                    OnPropertyChanged(() => this.Isjoueur2Win);
                }
            } 
        }

        /// <summary>
        /// Id du joueur dans la table Licencie en base de données
        /// </summary>
        public long joueur2licencieId { get; set; }
        /// <summary>
        /// Nom du joueur 2
        /// </summary>
        public string joueur2Nom { get; set; }
        /// <summary>
        /// Prénom du joueur 2
        /// </summary>
        public string joueur2Prenom { get; set; }
        /// <summary>
        /// Nom complet du joueur 2
        /// </summary>
        public string joueur2NomComplet { get { return joueur2Nom + " " + joueur2Prenom; } }
        /// <summary>
        /// Dossard du joueur equipe 2
        /// </summary>
        public int joueur2Dossard { get; set; }
    }
}
