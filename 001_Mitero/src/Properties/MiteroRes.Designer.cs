namespace Mitero.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou regénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MiteroRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MiteroRes() {
        }
        
        /// <summary>
        ///   Retourne l'instance System.Resources.ResourceManager, mise en cache par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mitero.Mitero.Properties.MiteroRes", typeof(MiteroRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mitero 2.4.
        /// </summary>
        public static string A_Propos {
            get {
                return ResourceManager.GetString("A_Propos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Forfait.
        /// </summary>
        public static string Abandon_Short {
            get {
                return ResourceManager.GetString("Abandon_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajout d&apos;un club.
        /// </summary>
        public static string Add_club {
            get {
                return ResourceManager.GetString("Add_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Création d&apos;une Division.
        /// </summary>
        public static string Add_division {
            get {
                return ResourceManager.GetString("Add_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajout d&apos;une Inscription.
        /// </summary>
        public static string Add_inscription {
            get {
                return ResourceManager.GetString("Add_inscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Création d&apos;un licencié.
        /// </summary>
        public static string Add_licencie {
            get {
                return ResourceManager.GetString("Add_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajout d&apos;un pot.
        /// </summary>
        public static string Add_pot {
            get {
                return ResourceManager.GetString("Add_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement de l&apos;épreuve réalisé.
        ///        Vous pouvez constituer les poules ou saisir directement les résultats du tableau d&apos;élimination..
        /// </summary>
        public static string AddInscrit_Success {
            get {
                return ResourceManager.GetString("AddInscrit_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajout à l&apos;épreuve.
        /// </summary>
        public static string AddPopup_Title {
            get {
                return ResourceManager.GetString("AddPopup_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher toutes les épreuves.
        /// </summary>
        public static string Afficher_toutes_les_parties {
            get {
                return ResourceManager.GetString("Afficher_toutes_les_parties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alias.
        /// </summary>
        public static string Alias {
            get {
                return ResourceManager.GetString("Alias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur dans l&apos;utilisation de Mitero.
        /// </summary>
        public static string Application_ErrorUnhandled {
            get {
                return ResourceManager.GetString("Application_ErrorUnhandled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mitero.
        /// </summary>
        public static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Après.
        /// </summary>
        public static string Apres {
            get {
                return ResourceManager.GetString("Apres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Après&gt;.
        /// </summary>
        public static string Apres_Export {
            get {
                return ResourceManager.GetString("Apres_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de Selection.
        /// </summary>
        public static string Aucune_selection {
            get {
                return ResourceManager.GetString("Aucune_selection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Automatique.
        /// </summary>
        public static string automatique {
            get {
                return ResourceManager.GetString("automatique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Autre.
        /// </summary>
        public static string Autre {
            get {
                return ResourceManager.GetString("Autre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sauvegarde / Restauration.
        /// </summary>
        public static string BackupRestore {
            get {
                return ResourceManager.GetString("BackupRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Baréme.
        /// </summary>
        public static string bareme {
            get {
                return ResourceManager.GetString("bareme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher.
        /// </summary>
        public static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouveau POT.
        /// </summary>
        public static string btn_generer_pot {
            get {
                return ResourceManager.GetString("btn_generer_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Critérium.
        /// </summary>
        public static string Categorie {
            get {
                return ResourceManager.GetString("Categorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement d&apos;entrée.
        /// </summary>
        public static string Categorie_Administrative {
            get {
                return ResourceManager.GetString("Categorie_Administrative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement de sortie.
        /// </summary>
        public static string Categorie_Sportive {
            get {
                return ResourceManager.GetString("Categorie_Sportive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tours Autorisés.
        /// </summary>
        public static string Categories_Autorisees {
            get {
                return ResourceManager.GetString("Categories_Autorisees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coller.
        /// </summary>
        public static string Cell_pot {
            get {
                return ResourceManager.GetString("Cell_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Certificat médical.
        /// </summary>
        public static string Certificat {
            get {
                return ResourceManager.GetString("Certificat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valider.
        /// </summary>
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez choisir un template pour l&apos;affichage.
        /// </summary>
        public static string Choisir_Template {
            get {
                return ResourceManager.GetString("Choisir_Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Niveau Admin.
        /// </summary>
        public static string classement {
            get {
                return ResourceManager.GetString("classement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fermer.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Club.
        /// </summary>
        public static string club {
            get {
                return ResourceManager.GetString("club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code.
        /// </summary>
        public static string Code_division {
            get {
                return ResourceManager.GetString("Code_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code d&apos;épreuve.
        /// </summary>
        public static string Code_epreuve {
            get {
                return ResourceManager.GetString("Code_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code Lettre.
        /// </summary>
        public static string Code_Lettre {
            get {
                return ResourceManager.GetString("Code_Lettre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur.
        /// </summary>
        public static string Color_tableaupot {
            get {
                return ResourceManager.GetString("Color_tableaupot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Commentaire.
        /// </summary>
        public static string Commentaire {
            get {
                return ResourceManager.GetString("Commentaire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage.
        /// </summary>
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Action.
        /// </summary>
        public static string ContextGroupAction {
            get {
                return ResourceManager.GetString("ContextGroupAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement.
        /// </summary>
        public static string ContextGroupC {
            get {
                return ResourceManager.GetString("ContextGroupC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Récupérer les places disponibles.
        /// </summary>
        public static string ContextGroupC_Remplir {
            get {
                return ResourceManager.GetString("ContextGroupC_Remplir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retrier le classement manuel.
        /// </summary>
        public static string ContextGroupC_Retrier {
            get {
                return ResourceManager.GetString("ContextGroupC_Retrier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Double.
        /// </summary>
        public static string ContextGroupD {
            get {
                return ResourceManager.GetString("ContextGroupD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inscrit.
        /// </summary>
        public static string ContextGroupI {
            get {
                return ResourceManager.GetString("ContextGroupI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génerer les dossards.
        /// </summary>
        public static string ContextGroupI__Dossard {
            get {
                return ResourceManager.GetString("ContextGroupI__Dossard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajout.
        /// </summary>
        public static string ContextGroupI_Add {
            get {
                return ResourceManager.GetString("ContextGroupI_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Doublon.
        /// </summary>
        public static string ContextGroupI_Double {
            get {
                return ResourceManager.GetString("ContextGroupI_Double", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licenciés sans Club Rattaché.
        /// </summary>
        public static string ContextGroupI_Empty {
            get {
                return ResourceManager.GetString("ContextGroupI_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer.
        /// </summary>
        public static string ContextGroupI_Import {
            get {
                return ResourceManager.GetString("ContextGroupI_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recalcule.
        /// </summary>
        public static string ContextGroupI_Recalcul {
            get {
                return ResourceManager.GetString("ContextGroupI_Recalcul", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recalcule le classement, le classement Entrée et de Sortie.
        /// </summary>
        public static string ContextGroupI_Recalcul_ToolTip {
            get {
                return ResourceManager.GetString("ContextGroupI_Recalcul_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pot Des Inscrits.
        /// </summary>
        public static string ContextGroupot {
            get {
                return ResourceManager.GetString("ContextGroupot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Groupe.
        /// </summary>
        public static string ContextGroupot__Group {
            get {
                return ResourceManager.GetString("ContextGroupot__Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génerer Le fichier
        ///d&apos;Import.
        /// </summary>
        public static string ContextGroupot_GenList {
            get {
                return ResourceManager.GetString("ContextGroupot_GenList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génerer Le Tableau
        ///Excel.
        /// </summary>
        public static string ContextGroupot_GenTab {
            get {
                return ResourceManager.GetString("ContextGroupot_GenTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Option.
        /// </summary>
        public static string ContextGroupot_Param {
            get {
                return ResourceManager.GetString("ContextGroupot_Param", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tirage Au Sort.
        /// </summary>
        public static string ContextGroupot_tirageSort {
            get {
                return ResourceManager.GetString("ContextGroupot_tirageSort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Poule.
        /// </summary>
        public static string ContextGroupP {
            get {
                return ResourceManager.GetString("ContextGroupP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vider.
        /// </summary>
        public static string ContextGroupP_Empty {
            get {
                return ResourceManager.GetString("ContextGroupP_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Charger.
        /// </summary>
        public static string ContextGroupP_Fill {
            get {
                return ResourceManager.GetString("ContextGroupP_Fill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage.
        /// </summary>
        public static string ContextGroupP_Param {
            get {
                return ResourceManager.GetString("ContextGroupP_Param", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parties Seules.
        /// </summary>
        public static string ContextGroupPS {
            get {
                return ResourceManager.GetString("ContextGroupPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultats.
        /// </summary>
        public static string ContextGroupR {
            get {
                return ResourceManager.GetString("ContextGroupR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copier / Coller.
        /// </summary>
        public static string ContextGroupR_CB {
            get {
                return ResourceManager.GetString("ContextGroupR_CB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tableau Final.
        /// </summary>
        public static string ContextGroupST {
            get {
                return ResourceManager.GetString("ContextGroupST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tête de Série.
        /// </summary>
        public static string ContextGroupTeteSerie {
            get {
                return ResourceManager.GetString("ContextGroupTeteSerie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copies.
        /// </summary>
        public static string CopyNumber {
            get {
                return ResourceManager.GetString("CopyNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Corpo.
        /// </summary>
        public static string Corpo {
            get {
                return ResourceManager.GetString("Corpo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur.
        /// </summary>
        public static string Couleur {
            get {
                return ResourceManager.GetString("Couleur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Creation.
        /// </summary>
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Creéation d&apos;une épreuve.
        /// </summary>
        public static string Create_partie {
            get {
                return ResourceManager.GetString("Create_partie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Création d&apos;une épreuve.
        /// </summary>
        public static string Creation_division {
            get {
                return ResourceManager.GetString("Creation_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Création d&apos;une partie.
        /// </summary>
        public static string Creation_epreuve {
            get {
                return ResourceManager.GetString("Creation_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajout d&apos;un POT.
        /// </summary>
        public static string Creation_pot {
            get {
                return ResourceManager.GetString("Creation_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Creer.
        /// </summary>
        public static string Creer {
            get {
                return ResourceManager.GetString("Creer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Création d&apos;une épreuve.
        /// </summary>
        public static string Creer_epreuve {
            get {
                return ResourceManager.GetString("Creer_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Horaire.
        /// </summary>
        public static string Creneau {
            get {
                return ResourceManager.GetString("Creneau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Criterium.
        /// </summary>
        public static string Criterium {
            get {
                return ResourceManager.GetString("Criterium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Critérium.
        /// </summary>
        public static string Critérium {
            get {
                return ResourceManager.GetString("Critérium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Flux de données.
        /// </summary>
        public static string Database_Connection {
            get {
                return ResourceManager.GetString("Database_Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème de configuration de la base MITERO, veuillez vérifier.
        /// </summary>
        public static string DatabaseConnexion_Configuration_Error {
            get {
                return ResourceManager.GetString("DatabaseConnexion_Configuration_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème de configuration OK.
        /// </summary>
        public static string DatabaseConnexion_Configuration_OK {
            get {
                return ResourceManager.GetString("DatabaseConnexion_Configuration_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de resultat trouvé.
        /// </summary>
        public static string DataGrid_No_Results {
            get {
                return ResourceManager.GetString("DataGrid_No_Results", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à viellle disponible.
        /// </summary>
        public static string DataGrid_Orgatableau_Dispo_Title {
            get {
                return ResourceManager.GetString("DataGrid_Orgatableau_Dispo_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à viellle utilisées.
        /// </summary>
        public static string DataGrid_Orgatableau_tableau_Title {
            get {
                return ResourceManager.GetString("DataGrid_Orgatableau_tableau_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date.
        /// </summary>
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mettre la date.
        /// </summary>
        public static string Date_tour_empty {
            get {
                return ResourceManager.GetString("Date_tour_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune date trouvée dans le déroulement.
        /// </summary>
        public static string Date_tour_Empty_list {
            get {
                return ResourceManager.GetString("Date_tour_Empty_list", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppréssion d&apos;un club.
        /// </summary>
        public static string Delete_club {
            get {
                return ResourceManager.GetString("Delete_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppréssion d&apos;une division.
        /// </summary>
        public static string Delete_division {
            get {
                return ResourceManager.GetString("Delete_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppréssion d&apos;une épreuve.
        /// </summary>
        public static string Delete_epreuve {
            get {
                return ResourceManager.GetString("Delete_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppréssion d&apos;une inscription.
        /// </summary>
        public static string Delete_inscription {
            get {
                return ResourceManager.GetString("Delete_inscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppréssion d&apos;un inscrit.
        /// </summary>
        public static string Delete_Inscrit {
            get {
                return ResourceManager.GetString("Delete_Inscrit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppréssion d&apos;un licencié.
        /// </summary>
        public static string Delete_licencie {
            get {
                return ResourceManager.GetString("Delete_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppréssion d&apos;un pot.
        /// </summary>
        public static string Delete_pot {
            get {
                return ResourceManager.GetString("Delete_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppréssion d&apos;une place d&apos;un pot dans un tableau.
        /// </summary>
        public static string Delete_tableaupot {
            get {
                return ResourceManager.GetString("Delete_tableaupot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Déroulement.
        /// </summary>
        public static string Deroulement {
            get {
                return ResourceManager.GetString("Deroulement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Division.
        /// </summary>
        public static string division {
            get {
                return ResourceManager.GetString("division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aperçu.
        /// </summary>
        public static string DocumentViewer_Title {
            get {
                return ResourceManager.GetString("DocumentViewer_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dosard.
        /// </summary>
        public static string Dossard {
            get {
                return ResourceManager.GetString("Dossard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aucun inscrit ne possede ce dossard.
        /// </summary>
        public static string dossard_Not_Found {
            get {
                return ResourceManager.GetString("dossard_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Doublon.
        /// </summary>
        public static string Double {
            get {
                return ResourceManager.GetString("Double", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Naissance.
        /// </summary>
        public static string Dt_Naissance {
            get {
                return ResourceManager.GetString("Dt_Naissance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dates du tour.
        /// </summary>
        public static string Dt_tour {
            get {
                return ResourceManager.GetString("Dt_tour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validation.
        /// </summary>
        public static string Dt_Validation {
            get {
                return ResourceManager.GetString("Dt_Validation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edition d&apos;un pot et ses tableaux.
        /// </summary>
        public static string ed311_pot {
            get {
                return ResourceManager.GetString("ed311_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Editer les alias.
        /// </summary>
        public static string Edit_Alias {
            get {
                return ResourceManager.GetString("Edit_Alias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-116 - Feuille de partie par joueur.
        /// </summary>
        public static string Edition_ED_116_Listes_Des_parties_D_Un_Licencié {
            get {
                return ResourceManager.GetString("Edition_ED_116_Listes_Des_parties_D_Un_Licencié", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-309 - Listes Des Inscrits dans l&apos;épreuve.
        /// </summary>
        public static string Edition_ED_309_Listes_Des_Inscrits_D_Une_epreuve {
            get {
                return ResourceManager.GetString("Edition_ED_309_Listes_Des_Inscrits_D_Une_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-300 - Exporter vers Excel.
        /// </summary>
        public static string Edition_ed300_Exporter_Vers_Excel {
            get {
                return ResourceManager.GetString("Edition_ed300_Exporter_Vers_Excel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-300 - PDF.
        /// </summary>
        public static string Edition_ed300_PDF {
            get {
                return ResourceManager.GetString("Edition_ed300_PDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-304 BIS - Feuille de classement des poules.
        /// </summary>
        public static string Edition_ED304BIS_classement_poules {
            get {
                return ResourceManager.GetString("Edition_ED304BIS_classement_poules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-308 - Feuille de Tableau Final.
        /// </summary>
        public static string Edition_ED308_tableau_Final {
            get {
                return ResourceManager.GetString("Edition_ED308_tableau_Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-313 - Fiches de parties.
        /// </summary>
        public static string Edition_ED313_Fiches_parties {
            get {
                return ResourceManager.GetString("Edition_ED313_Fiches_parties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-313 - Fiches de parties - Chambre d&apos;appel.
        /// </summary>
        public static string Edition_ED313_Fiches_parties_chambre_appel {
            get {
                return ResourceManager.GetString("Edition_ED313_Fiches_parties_chambre_appel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-314 - Fiches de parties par tour /niveau.
        /// </summary>
        public static string Edition_ED314_Fiches_parties_niveau {
            get {
                return ResourceManager.GetString("Edition_ED314_Fiches_parties_niveau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-322 - Résultat des poules Premier.
        /// </summary>
        public static string Edition_ED322_Resultat_poule_1 {
            get {
                return ResourceManager.GetString("Edition_ED322_Resultat_poule_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-322 - Résultat des poules Second.
        /// </summary>
        public static string Edition_ED322_Resultat_poule_2 {
            get {
                return ResourceManager.GetString("Edition_ED322_Resultat_poule_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ED-322 - Résultat des poules Troisime.
        /// </summary>
        public static string Edition_ED322_Resultat_poule_3 {
            get {
                return ResourceManager.GetString("Edition_ED322_Resultat_poule_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edition.
        /// </summary>
        public static string EditPopup_Title {
            get {
                return ResourceManager.GetString("EditPopup_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Elément.
        /// </summary>
        public static string Element_Export {
            get {
                return ResourceManager.GetString("Element_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aucun inscrit.
        /// </summary>
        public static string Empty_Inscription {
            get {
                return ResourceManager.GetString("Empty_Inscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vide.
        /// </summary>
        public static string Empty_poule {
            get {
                return ResourceManager.GetString("Empty_poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Englober.
        /// </summary>
        public static string Enclose {
            get {
                return ResourceManager.GetString("Enclose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Créer.
        /// </summary>
        public static string Enregistrer {
            get {
                return ResourceManager.GetString("Enregistrer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Epreuve.
        /// </summary>
        public static string epreuve {
            get {
                return ResourceManager.GetString("epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune division avec ce code n&apos;a un baréme.
        /// </summary>
        public static string Erreur_Allbareme_Vide {
            get {
                return ResourceManager.GetString("Erreur_Allbareme_Vide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune division avec ce code n&apos;a de catégorie.
        /// </summary>
        public static string Erreur_AllCat_Vide {
            get {
                return ResourceManager.GetString("Erreur_AllCat_Vide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune division avec ce code n&apos;a ce type d&apos;épreuve.
        /// </summary>
        public static string Erreur_Allepreuve_Vide {
            get {
                return ResourceManager.GetString("Erreur_Allepreuve_Vide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à la catégorie sportive n&apos;est pas renseignée.
        /// </summary>
        public static string Error_cat_sport_Empty {
            get {
                return ResourceManager.GetString("Error_cat_sport_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification en cours.
        ///Vous devez valider ou effacer la dernière modification.
        /// </summary>
        public static string Error_cell_active {
            get {
                return ResourceManager.GetString("Error_cell_active", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le champ doit contenir des valeurs..
        /// </summary>
        public static string Error_champ_empty {
            get {
                return ResourceManager.GetString("Error_champ_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de fermeture.
        /// </summary>
        public static string Error_Close {
            get {
                return ResourceManager.GetString("Error_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La génération du tableau impose de définir un tableau.
        ///Allez dans Paramétrage pour définir le tableau.
        /// </summary>
        public static string Error_club_Central {
            get {
                return ResourceManager.GetString("Error_club_Central", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce club est relié à un ou plusieurs licenciés..
        /// </summary>
        public static string Error_club_Has_licencie {
            get {
                return ResourceManager.GetString("Error_club_Has_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Club inconnu vous devez le créer.
        /// </summary>
        public static string Error_club_Not_Found {
            get {
                return ResourceManager.GetString("Error_club_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Si le type est Corporatif vous devez gérer un club factice..
        /// </summary>
        public static string Error_clubCorpo_Not_Valid {
            get {
                return ResourceManager.GetString("Error_clubCorpo_Not_Valid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à le code lettre doit être renseigné.
        /// </summary>
        public static string error_code_lettre {
            get {
                return ResourceManager.GetString("error_code_lettre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une date est obligatoire.
        /// </summary>
        public static string Error_Date_tour_Empty {
            get {
                return ResourceManager.GetString("Error_Date_tour_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La date est obligatoire..
        /// </summary>
        public static string Error_Date_tour_Empty_Search {
            get {
                return ResourceManager.GetString("Error_Date_tour_Empty_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le pot doit avoir une date de début.
        /// </summary>
        public static string Error_debut_pot {
            get {
                return ResourceManager.GetString("Error_debut_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un code de divison doit être défini..
        /// </summary>
        public static string Error_Div_CD_Empty {
            get {
                return ResourceManager.GetString("Error_Div_CD_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le déroulement n&apos;as pas de date de tour associé à ce tableau.
        /// </summary>
        public static string Error_DIV_DT_tour_Empty {
            get {
                return ResourceManager.GetString("Error_DIV_DT_tour_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le code lettre doit être une valeur numérique.
        /// </summary>
        public static string Error_DIV_FG_CD_LETTRE_Empty {
            get {
                return ResourceManager.GetString("Error_DIV_FG_CD_LETTRE_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une valeur de catégorie doit être définie..
        /// </summary>
        public static string Error_DIV_FG_SEXE_Empty {
            get {
                return ResourceManager.GetString("Error_DIV_FG_SEXE_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une valeur de tlicences doit être définie..
        /// </summary>
        public static string Error_DIV_FG_TYPE_LICENCE_Empty {
            get {
                return ResourceManager.GetString("Error_DIV_FG_TYPE_LICENCE_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La définition d&apos;un libelle est obligatoire.
        /// </summary>
        public static string Error_Div_LB_Empty {
            get {
                return ResourceManager.GetString("Error_Div_LB_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une valeur de points maximun doit être défini correctement.
        ///Elle doit être supérieur à 0..
        /// </summary>
        public static string Error_DIV_NB_POINT_MAX_Empty {
            get {
                return ResourceManager.GetString("Error_DIV_NB_POINT_MAX_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une valeur de points minimun doit être défini.
        ///Elle doit être supérieur à 0.
        /// </summary>
        public static string Error_DIV_NB_POINT_MIN_Empty {
            get {
                return ResourceManager.GetString("Error_DIV_NB_POINT_MIN_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à cette épreuve (catégorie, type d&apos;épreuve ou age)
        ///n&apos;est pas autorisés pour les licenciés du club..
        /// </summary>
        public static string Error_DIV_NB_tour_Empty {
            get {
                return ResourceManager.GetString("Error_DIV_NB_tour_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aucun inscrit ne possédent ce dossard.
        /// </summary>
        public static string Error_Dossard_Not_Found {
            get {
                return ResourceManager.GetString("Error_Dossard_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La création d&apos;un double nécessite 2 joueurs différents.
        /// </summary>
        public static string Error_Double_Player_Equal {
            get {
                return ResourceManager.GetString("Error_Double_Player_Equal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Doublon correspond à 2 inscrits sur la même épreuve
        ///avec les mêmes licences, le même nom du premier joueur et le meme nom du deuxième joueur.
        /// </summary>
        public static string Error_Doublon_Exist {
            get {
                return ResourceManager.GetString("Error_Doublon_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une date de Naissance est obligatoire.
        /// </summary>
        public static string Error_Dt_Naissance_Empty {
            get {
                return ResourceManager.GetString("Error_Dt_Naissance_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le code est obligatoire.
        /// </summary>
        public static string Error_eprv_CD_Empty {
            get {
                return ResourceManager.GetString("Error_eprv_CD_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ce code n&apos;existe pas encore .
        /// </summary>
        public static string Error_eprv_CD_Error {
            get {
                return ResourceManager.GetString("Error_eprv_CD_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le sexe est obligatoire.
        /// </summary>
        public static string Error_eprv_FG_Empty {
            get {
                return ResourceManager.GetString("Error_eprv_FG_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le libelle court est obligatoire.
        /// </summary>
        public static string Error_eprv_LB_Court_Empty {
            get {
                return ResourceManager.GetString("Error_eprv_LB_Court_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce libelle court exite déjà.
        ///Changer de libelle .
        /// </summary>
        public static string Error_eprv_LB_Court_Error {
            get {
                return ResourceManager.GetString("Error_eprv_LB_Court_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le libelle est obligatoire.
        /// </summary>
        public static string Error_eprv_LB_Empty {
            get {
                return ResourceManager.GetString("Error_eprv_LB_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une exportation.id doit être sélectionnée.
        /// </summary>
        public static string Error_Export_ExportId_Empty {
            get {
                return ResourceManager.GetString("Error_Export_ExportId_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un type d&apos;exportation doit être sélectionné.
        /// </summary>
        public static string Error_Export_Type_Empty {
            get {
                return ResourceManager.GetString("Error_Export_Type_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier existe et est utilisé.
        /// </summary>
        public static string Error_File_Exits {
            get {
                return ResourceManager.GetString("Error_File_Exits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous devez selectionner un fichier pour l&apos;import.
        /// </summary>
        public static string error_file_path {
            get {
                return ResourceManager.GetString("error_file_path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer la partie : un attribte est manquant (date, heure, joueurs, ...) .
        /// </summary>
        public static string Error_Form_Create_partie_Empty {
            get {
                return ResourceManager.GetString("Error_Form_Create_partie_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer la partie : deux joueurs différents doivent être sélectionnés..
        /// </summary>
        public static string Error_Form_Create_partie_Equal {
            get {
                return ResourceManager.GetString("Error_Form_Create_partie_Equal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer la partie : la partie existe déjà .
        /// </summary>
        public static string Error_Form_Create_partie_Exist {
            get {
                return ResourceManager.GetString("Error_Form_Create_partie_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La partie s&apos;est créer avec succés ..
        /// </summary>
        public static string Error_Form_Create_partie_OK {
            get {
                return ResourceManager.GetString("Error_Form_Create_partie_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer le tableau : un attribut est manquant (date d&apos;ouverture) .
        /// </summary>
        public static string Error_Grille_Empty {
            get {
                return ResourceManager.GetString("Error_Grille_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun groupe sélectionné.
        /// </summary>
        public static string Error_Group_Selected {
            get {
                return ResourceManager.GetString("Error_Group_Selected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à l&apos;heure est obligatoire.
        /// </summary>
        public static string Error_Heure_Empty {
            get {
                return ResourceManager.GetString("Error_Heure_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à horaire incomplet.
        ///Valeur auto à mettre à jour manuellement .
        /// </summary>
        public static string Error_horraire {
            get {
                return ResourceManager.GetString("Error_horraire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à l&apos;horaire est obligatoire.
        /// </summary>
        public static string Error_horraire_empty {
            get {
                return ResourceManager.GetString("Error_horraire_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le chemin du fichier doit être définie.
        /// </summary>
        public static string Error_ImportPath_Empty {
            get {
                return ResourceManager.GetString("Error_ImportPath_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;inscrit existe déjà.
        /// </summary>
        public static string Error_inscription_Exist {
            get {
                return ResourceManager.GetString("Error_inscription_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de charger le tableau : pas d&apos;inscrits.
        /// </summary>
        public static string Error_inscriptiontableau_Empty {
            get {
                return ResourceManager.GetString("Error_inscriptiontableau_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de constituer les poules : pas de tranche définie.
        /// </summary>
        public static string Error_Interval_Empty {
            get {
                return ResourceManager.GetString("Error_Interval_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Position invalide : première tranche = 0.
        ///Chaque tranche est longue de 2.
        ///Positions valides : 0,2,4,6,...etc .
        /// </summary>
        public static string Error_intervalle {
            get {
                return ResourceManager.GetString("Error_intervalle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à le libelle est obligatoire.
        /// </summary>
        public static string Error_Lb_Court_Empty {
            get {
                return ResourceManager.GetString("Error_Lb_Court_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ce libelle est trop long.
        /// </summary>
        public static string Error_Lb_Court_Length {
            get {
                return ResourceManager.GetString("Error_Lb_Court_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à le libelle long est obligatoire.
        /// </summary>
        public static string Error_Lb_Long_Empty {
            get {
                return ResourceManager.GetString("Error_Lb_Long_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ce libelle long est trop long.
        /// </summary>
        public static string Error_Lb_Long_Length {
            get {
                return ResourceManager.GetString("Error_Lb_Long_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licencié inconnu vous devez le créer.
        /// </summary>
        public static string Error_licencie_Not_Found {
            get {
                return ResourceManager.GetString("Error_licencie_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à l&apos;option Limite de recherche doit être numérique.
        /// </summary>
        public static string Error_Limit_Search_Not_Numeric {
            get {
                return ResourceManager.GetString("Error_Limit_Search_Not_Numeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors de la recherche :.
        /// </summary>
        public static string Error_List {
            get {
                return ResourceManager.GetString("Error_List", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de constituer les poules : pas de poules.
        /// </summary>
        public static string Error_Listpoule_Empty {
            get {
                return ResourceManager.GetString("Error_Listpoule_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mauvais drop, impossible de déplacer un joueur vers un tour inacessible!.
        /// </summary>
        public static string error_mauvais_drop {
            get {
                return ResourceManager.GetString("error_mauvais_drop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toutes les poules sont pleines : nombre de poules incompatible .
        /// </summary>
        public static string Error_Max_joueur_poule {
            get {
                return ResourceManager.GetString("Error_Max_joueur_poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le champ minute est obligatoire.
        /// </summary>
        public static string Error_Minute_Empty {
            get {
                return ResourceManager.GetString("Error_Minute_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mauvais drop, impossible de déplacer un joueur en dessous du tour!.
        /// </summary>
        public static string error_mont {
            get {
                return ResourceManager.GetString("error_mont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nombre de points doit être un numérique et supérieur à 0.
        /// </summary>
        public static string Error_NB_POINT_Error {
            get {
                return ResourceManager.GetString("Error_NB_POINT_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce nombre dépasse le nombre de places disponible.
        ///Une saisie valide doit être de format numérique et supérieur à 0.
        /// </summary>
        public static string Error_nb_table_affiche {
            get {
                return ResourceManager.GetString("Error_nb_table_affiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour atteindre le prochain tour, il faut monter ce nombre de joueurs..
        /// </summary>
        public static string Error_Nb_Table_Max_Empty {
            get {
                return ResourceManager.GetString("Error_Nb_Table_Max_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce nombre dépasse le nombre de joueurs inscrits dans le tableau.
        ///Une saisie valide doit être de format numérique et supérieur à 0.
        ///De plus, la somme du nbre de joeurs à monter et du nbre de joueurs déjà dans le tour suivant
        ///doit être inférbe ou égale à nbre de places disponibles dans ce tour suivant..
        /// </summary>
        public static string Error_nb_table_mont {
            get {
                return ResourceManager.GetString("Error_nb_table_mont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à le nombre de poules totale de l&apos;épreuve est obligatoire.
        /// </summary>
        public static string Error_Nbpoule_Empty {
            get {
                return ResourceManager.GetString("Error_Nbpoule_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pas la bonne valeur pour définir le nombre de poules.
        /// </summary>
        public static string Error_Nbpoule_Format {
            get {
                return ResourceManager.GetString("Error_Nbpoule_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nombre de poules doit être un numérique inférieur.
        /// </summary>
        public static string Error_Nbpoule_Range {
            get {
                return ResourceManager.GetString("Error_Nbpoule_Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un nombre de table doit être défini..
        /// </summary>
        public static string Error_nbtable_empty {
            get {
                return ResourceManager.GetString("Error_nbtable_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nombre de table doit être numérique.
        /// </summary>
        public static string Error_nbtable_non_numeric {
            get {
                return ResourceManager.GetString("Error_nbtable_non_numeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom du club est obligatoire.
        /// </summary>
        public static string Error_Nm_club_Empty {
            get {
                return ResourceManager.GetString("Error_Nm_club_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce nom de club est déjà référencé.
        /// </summary>
        public static string Error_Nm_club_Exist {
            get {
                return ResourceManager.GetString("Error_Nm_club_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom du club doit être supérieur à un caractère.
        /// </summary>
        public static string Error_Nm_club_Length {
            get {
                return ResourceManager.GetString("Error_Nm_club_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le numéro de licence est obligatoire.
        /// </summary>
        public static string Error_Nm_Licence_Empty {
            get {
                return ResourceManager.GetString("Error_Nm_Licence_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le numéro de licence doit être égal à 8 caractères.
        /// </summary>
        public static string Error_Nm_Licence_Length {
            get {
                return ResourceManager.GetString("Error_Nm_Licence_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Division non sélectionnée.
        /// </summary>
        public static string Error_No_division_Selected {
            get {
                return ResourceManager.GetString("Error_No_division_Selected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom du licencié est obligatoire.
        /// </summary>
        public static string Error_Nom_Empty {
            get {
                return ResourceManager.GetString("Error_Nom_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom licencié doit être supérieur à deux caractères.
        /// </summary>
        public static string Error_Nom_Length {
            get {
                return ResourceManager.GetString("Error_Nom_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à la valeur saisie doit être numérique.
        /// </summary>
        public static string error_not_numeric {
            get {
                return ResourceManager.GetString("error_not_numeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à fichier non valide.
        /// </summary>
        public static string error_not_valide {
            get {
                return ResourceManager.GetString("error_not_valide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un licencié avec ce numéro de licence existe déjà.
        ///Sélectionner le dans l&apos;arbre déroulant à coté pour le reprendre.
        ///Sinon Créer un autre licencié.
        /// </summary>
        public static string Error_NumLicencie_Exist {
            get {
                return ResourceManager.GetString("Error_NumLicencie_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cette valeur doit être inférieur ou égal à :
        ///{0} poule(s) pour le tour de poule.
        ///Valeur incompatible.
        /// </summary>
        public static string Error_Numpoule_Range {
            get {
                return ResourceManager.GetString("Error_Numpoule_Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La valeur des points doit être entière et supérieur ou égal à 0.
        /// </summary>
        public static string Error_Point {
            get {
                return ResourceManager.GetString("Error_Point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez saisir un chiffre dans &apos;Points max discordance&apos; (Discordance nulle dans ce cas).
        /// </summary>
        public static string Error_point_max_different_de_numerique {
            get {
                return ResourceManager.GetString("Error_point_max_different_de_numerique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez saisir une valeur positive ou nulle dans &apos;Points max discordance&apos;.
        /// </summary>
        public static string Error_point_max_inf_0 {
            get {
                return ResourceManager.GetString("Error_point_max_inf_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez saisir un chiffre dans &apos;Points min discordance&apos; (Discordance nulle dans ce cas).
        /// </summary>
        public static string Error_point_min_different_de_numerique {
            get {
                return ResourceManager.GetString("Error_point_min_different_de_numerique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez saisir une valeur positive ou nulle dans &apos;Points min discordance&apos;.
        /// </summary>
        public static string Error_point_min_inf_0 {
            get {
                return ResourceManager.GetString("Error_point_min_inf_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le pot doit avoir une date de début.
        /// </summary>
        public static string Error_pot_Date_Empty {
            get {
                return ResourceManager.GetString("Error_pot_Date_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le libellé du pot figure déjà dans la table.
        /// </summary>
        public static string Error_pot_Lb {
            get {
                return ResourceManager.GetString("Error_pot_Lb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le libellé du pot est obligatoire.
        /// </summary>
        public static string Error_pot_Lb_Empty {
            get {
                return ResourceManager.GetString("Error_pot_Lb_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le prénom du licencié est obligatoire.
        /// </summary>
        public static string Error_Prenom_Empty {
            get {
                return ResourceManager.GetString("Error_Prenom_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le prénom licencié doit être supérieur à deux caractères.
        /// </summary>
        public static string Error_Prenom_Length {
            get {
                return ResourceManager.GetString("Error_Prenom_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous devez selectionner une valeur de sexe..
        /// </summary>
        public static string Error_Sexe_Empty {
            get {
                return ResourceManager.GetString("Error_Sexe_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nombre de table est obligatoire.
        /// </summary>
        public static string Error_Table_Affiche_Empty {
            get {
                return ResourceManager.GetString("Error_Table_Affiche_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nombre de tables doit être un numérique supérieur à 0.
        /// </summary>
        public static string Error_Table_Affiche_nombre {
            get {
                return ResourceManager.GetString("Error_Table_Affiche_nombre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Plus de place libre dans le tableau placez le joueur manuellement!.
        /// </summary>
        public static string Error_Table_full {
            get {
                return ResourceManager.GetString("Error_Table_full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à tableau de l&apos;épreuve non défini.
        /// </summary>
        public static string Error_tableau_NotSet {
            get {
                return ResourceManager.GetString("Error_tableau_NotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de charger le tableau : tableau non associé à l&apos;épreuve.
        /// </summary>
        public static string Error_tableau_partie_Not_Found {
            get {
                return ResourceManager.GetString("Error_tableau_partie_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de tableau rattaché à cette épreuve.
        ///Vous devez le rattacher pour le visualiser.
        /// </summary>
        public static string Error_tabSelect_Empty {
            get {
                return ResourceManager.GetString("Error_tabSelect_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le tirage au sort ne peut être effectué sur un classement égal à 0..
        /// </summary>
        public static string Error_tirage_Init_classement {
            get {
                return ResourceManager.GetString("Error_tirage_Init_classement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le tirage au sort ne peut être effectué sur la position 0..
        /// </summary>
        public static string Error_tirage_Init_Position {
            get {
                return ResourceManager.GetString("Error_tirage_Init_Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La position est déjà réservée sur le tableau ({0}).
        ///Il n&apos;est pas possible de positionner un joueur sur une place occupée..
        /// </summary>
        public static string Error_tirage_Position_Exist {
            get {
                return ResourceManager.GetString("Error_tirage_Position_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le faire à l&apos;intérieur d&apos;un tour : la position doit être inférieure ou égale à {0}..
        /// </summary>
        public static string Error_tirage_Range {
            get {
                return ResourceManager.GetString("Error_tirage_Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de calculer les tranches des leaders.
        ///Pas d&apos;inscrits dans ce tableau..
        /// </summary>
        public static string Error_tranche_empty {
            get {
                return ResourceManager.GetString("Error_tranche_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à éditeur non implémenté.
        /// </summary>
        public static string Error_Type_Document_Not_Implemented {
            get {
                return ResourceManager.GetString("Error_Type_Document_Not_Implemented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ce type d&apos;api n&apos;est pas implémenté.
        /// </summary>
        public static string Error_type_epreuve {
            get {
                return ResourceManager.GetString("Error_type_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à le type d&apos;épreuve doit être défini.
        /// </summary>
        public static string Error_type_epreuve_Empty {
            get {
                return ResourceManager.GetString("Error_type_epreuve_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à vous devez sélectionner un import.
        /// </summary>
        public static string Error_Type_Import {
            get {
                return ResourceManager.GetString("Error_Type_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un type d&apos;importation doit être sélectionné.
        /// </summary>
        public static string Error_TypeImport_Empty {
            get {
                return ResourceManager.GetString("Error_TypeImport_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Argh, une erreure s&apos;est produite sur l&apos;application !.
        /// </summary>
        public static string Error_UnhandledException {
            get {
                return ResourceManager.GetString("Error_UnhandledException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap semblable à (Icône).
        /// </summary>
        public static System.Drawing.Bitmap Error16 {
            get {
                object obj = ResourceManager.GetObject("Error16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Excel 97-2003 (*.xls)|*.xls.
        /// </summary>
        public static string Excel_Filter {
            get {
                return ResourceManager.GetString("Excel_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter.
        /// </summary>
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter vers Excel.
        /// </summary>
        public static string Export_Label {
            get {
                return ResourceManager.GetString("Export_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Générer les tableaux pour QueVa.
        /// </summary>
        public static string Export_pot {
            get {
                return ResourceManager.GetString("Export_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter le tirage au sort.
        /// </summary>
        public static string Export_tirage {
            get {
                return ResourceManager.GetString("Export_tirage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Texte (*.txt)|*.txt.
        /// </summary>
        public static string Export_Txt_FileName {
            get {
                return ResourceManager.GetString("Export_Txt_FileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export.
        /// </summary>
        public static string Exporter {
            get {
                return ResourceManager.GetString("Exporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Féminin.
        /// </summary>
        public static string Feminin {
            get {
                return ResourceManager.GetString("Feminin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiche du club {0}.
        /// </summary>
        public static string Fiche_club {
            get {
                return ResourceManager.GetString("Fiche_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouveau club {0}.
        /// </summary>
        public static string Fiche_club_New {
            get {
                return ResourceManager.GetString("Fiche_club_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiche d&apos;une division.
        /// </summary>
        public static string Fiche_division {
            get {
                return ResourceManager.GetString("Fiche_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouvelle division.
        /// </summary>
        public static string Fiche_division_New {
            get {
                return ResourceManager.GetString("Fiche_division_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiche d&apos;un pot.
        /// </summary>
        public static string Fiche_dun_pot {
            get {
                return ResourceManager.GetString("Fiche_dun_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiche d&apos;une division.
        /// </summary>
        public static string Fiche_dune_division {
            get {
                return ResourceManager.GetString("Fiche_dune_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiche d&apos;une épreuve.
        /// </summary>
        public static string Fiche_dune_epreuve {
            get {
                return ResourceManager.GetString("Fiche_dune_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiche d&apos;un groupe.
        /// </summary>
        public static string Fiche_Groupe {
            get {
                return ResourceManager.GetString("Fiche_Groupe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiche du licencié {0}.
        /// </summary>
        public static string Fiche_licencie {
            get {
                return ResourceManager.GetString("Fiche_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouveau licencié {0}.
        /// </summary>
        public static string Fiche_licencie_New {
            get {
                return ResourceManager.GetString("Fiche_licencie_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiche d&apos;un pot.
        /// </summary>
        public static string Fiche_pot {
            get {
                return ResourceManager.GetString("Fiche_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier.
        /// </summary>
        public static string Filename {
            get {
                return ResourceManager.GetString("Filename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Charger.
        /// </summary>
        public static string Fill_poule {
            get {
                return ResourceManager.GetString("Fill_poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Forfait.
        /// </summary>
        public static string Forfait {
            get {
                return ResourceManager.GetString("Forfait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Forfait.
        /// </summary>
        public static string Forfait_Short {
            get {
                return ResourceManager.GetString("Forfait_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alias.
        /// </summary>
        public static string Form_Alias {
            get {
                return ResourceManager.GetString("Form_Alias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administrative.
        /// </summary>
        public static string Form_Cat_Administrative {
            get {
                return ResourceManager.GetString("Form_Cat_Administrative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sportive.
        /// </summary>
        public static string Form_cat_sportive {
            get {
                return ResourceManager.GetString("Form_cat_sportive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement Fédéral.
        /// </summary>
        public static string Form_classement {
            get {
                return ResourceManager.GetString("Form_classement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cla. Fede.
        /// </summary>
        public static string Form_classement_Court {
            get {
                return ResourceManager.GetString("Form_classement_Court", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code.
        /// </summary>
        public static string Form_Code {
            get {
                return ResourceManager.GetString("Form_Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code Epreuve.
        /// </summary>
        public static string Form_Code_division {
            get {
                return ResourceManager.GetString("Form_Code_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Organisme.
        /// </summary>
        public static string Form_Code_organisme {
            get {
                return ResourceManager.GetString("Form_Code_organisme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cumul Pts.
        /// </summary>
        public static string Form_Cumul_Points {
            get {
                return ResourceManager.GetString("Form_Cumul_Points", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date.
        /// </summary>
        public static string Form_Date {
            get {
                return ResourceManager.GetString("Form_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Naiss.
        /// </summary>
        public static string Form_date_naissance_court {
            get {
                return ResourceManager.GetString("Form_date_naissance_court", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date du Tour.
        /// </summary>
        public static string Form_Date_tour {
            get {
                return ResourceManager.GetString("Form_Date_tour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date.Déb..
        /// </summary>
        public static string Form_Debut {
            get {
                return ResourceManager.GetString("Form_Debut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Division.
        /// </summary>
        public static string Form_division {
            get {
                return ResourceManager.GetString("Form_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dos.
        /// </summary>
        public static string Form_Dossard {
            get {
                return ResourceManager.GetString("Form_Dossard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dos. Perdant.
        /// </summary>
        public static string Form_Dossard_Loose {
            get {
                return ResourceManager.GetString("Form_Dossard_Loose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dos. J1.
        /// </summary>
        public static string Form_Dossard_Player_One {
            get {
                return ResourceManager.GetString("Form_Dossard_Player_One", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dos. J2.
        /// </summary>
        public static string Form_Dossard_Player_Two {
            get {
                return ResourceManager.GetString("Form_Dossard_Player_Two", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dos. Gagnant.
        /// </summary>
        public static string Form_Dossard_Win {
            get {
                return ResourceManager.GetString("Form_Dossard_Win", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à J1/J2.
        /// </summary>
        public static string Form_Double_Name {
            get {
                return ResourceManager.GetString("Form_Double_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Naissance.
        /// </summary>
        public static string Form_Dt_Naissance {
            get {
                return ResourceManager.GetString("Form_Dt_Naissance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validation.
        /// </summary>
        public static string Form_Dt_Validation {
            get {
                return ResourceManager.GetString("Form_Dt_Validation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non défini.
        /// </summary>
        public static string Form_Empty {
            get {
                return ResourceManager.GetString("Form_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Épreuve.
        /// </summary>
        public static string Form_epreuve {
            get {
                return ResourceManager.GetString("Form_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tableau.
        /// </summary>
        public static string Form_Grille {
            get {
                return ResourceManager.GetString("Form_Grille", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Groupe.
        /// </summary>
        public static string Form_Group {
            get {
                return ResourceManager.GetString("Form_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Groupe.
        /// </summary>
        public static string Form_Groupe {
            get {
                return ResourceManager.GetString("Form_Groupe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tranche.
        /// </summary>
        public static string Form_Intervalle {
            get {
                return ResourceManager.GetString("Form_Intervalle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à !!
        ///Donnée non valide, ne peut pas inscrire cet inscrit !!.
        /// </summary>
        public static string Form_Invalid {
            get {
                return ResourceManager.GetString("Form_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Libellé.
        /// </summary>
        public static string Form_Lib_club {
            get {
                return ResourceManager.GetString("Form_Lib_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lib. Court.
        /// </summary>
        public static string Form_Lib_Court {
            get {
                return ResourceManager.GetString("Form_Lib_Court", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lib. Long.
        /// </summary>
        public static string Form_Lib_Long {
            get {
                return ResourceManager.GetString("Form_Lib_Long", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Libellé du pot.
        /// </summary>
        public static string Form_Lib_pot {
            get {
                return ResourceManager.GetString("Form_Lib_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Libellé.
        /// </summary>
        public static string Form_Libelle {
            get {
                return ResourceManager.GetString("Form_Libelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licencié.
        /// </summary>
        public static string Form_licencie {
            get {
                return ResourceManager.GetString("Form_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifié.
        /// </summary>
        public static string Form_Modified {
            get {
                return ResourceManager.GetString("Form_Modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nat.
        /// </summary>
        public static string Form_Nationalite {
            get {
                return ResourceManager.GetString("Form_Nationalite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Centre.
        /// </summary>
        public static string Form_Nationalite_C {
            get {
                return ResourceManager.GetString("Form_Nationalite_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etranger.
        /// </summary>
        public static string Form_Nationalite_E {
            get {
                return ResourceManager.GetString("Form_Nationalite_E", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Français.
        /// </summary>
        public static string Form_Nationalite_F {
            get {
                return ResourceManager.GetString("Form_Nationalite_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nbre Horaire.
        /// </summary>
        public static string Form_Nb_Horaire {
            get {
                return ResourceManager.GetString("Form_Nb_Horaire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nb. Poule.
        /// </summary>
        public static string Form_Nb_poule {
            get {
                return ResourceManager.GetString("Form_Nb_poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nb. Pts.
        /// </summary>
        public static string Form_Nb_Pts {
            get {
                return ResourceManager.GetString("Form_Nb_Pts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nb. Pts CF.
        /// </summary>
        public static string Form_Nb_Pts_Cf_Prec {
            get {
                return ResourceManager.GetString("Form_Nb_Pts_Cf_Prec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nb. Pts Class.
        /// </summary>
        public static string Form_Nb_Pts_Tr_Prec {
            get {
                return ResourceManager.GetString("Form_Nb_Pts_Tr_Prec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nbre de Monté.
        /// </summary>
        public static string Form_Nb_Table_Monte {
            get {
                return ResourceManager.GetString("Form_Nb_Table_Monte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom.
        /// </summary>
        public static string Form_Nom {
            get {
                return ResourceManager.GetString("Form_Nom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Club.
        /// </summary>
        public static string Form_Nom_club {
            get {
                return ResourceManager.GetString("Form_Nom_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Club.
        /// </summary>
        public static string Form_Nom_club_Corpo {
            get {
                return ResourceManager.GetString("Form_Nom_club_Corpo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No Club.
        /// </summary>
        public static string Form_Num_club {
            get {
                return ResourceManager.GetString("Form_Num_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Club.
        /// </summary>
        public static string Form_Num_club_Corpo {
            get {
                return ResourceManager.GetString("Form_Num_club_Corpo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licence.
        /// </summary>
        public static string Form_Num_Licence {
            get {
                return ResourceManager.GetString("Form_Num_Licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à place.
        /// </summary>
        public static string Form_Place {
            get {
                return ResourceManager.GetString("Form_Place", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur 1.
        /// </summary>
        public static string Form_Player_One {
            get {
                return ResourceManager.GetString("Form_Player_One", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur 2.
        /// </summary>
        public static string Form_Player_Two {
            get {
                return ResourceManager.GetString("Form_Player_Two", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Poule.
        /// </summary>
        public static string Form_poule {
            get {
                return ResourceManager.GetString("Form_poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prenom.
        /// </summary>
        public static string Form_Prenom {
            get {
                return ResourceManager.GetString("Form_Prenom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sexe.
        /// </summary>
        public static string Form_Sexe {
            get {
                return ResourceManager.GetString("Form_Sexe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tous.
        /// </summary>
        public static string Form_Sexe_All {
            get {
                return ResourceManager.GetString("Form_Sexe_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à F.
        /// </summary>
        public static string Form_Sexe_F {
            get {
                return ResourceManager.GetString("Form_Sexe_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Féminin.
        /// </summary>
        public static string Form_Sexe_Feminin {
            get {
                return ResourceManager.GetString("Form_Sexe_Feminin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à M.
        /// </summary>
        public static string Form_Sexe_M {
            get {
                return ResourceManager.GetString("Form_Sexe_M", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masculin.
        /// </summary>
        public static string Form_Sexe_Masculin {
            get {
                return ResourceManager.GetString("Form_Sexe_Masculin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Table.
        /// </summary>
        public static string Form_Table_Affiche {
            get {
                return ResourceManager.GetString("Form_Table_Affiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tableau.
        /// </summary>
        public static string Form_tableau {
            get {
                return ResourceManager.GetString("Form_tableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tête.
        /// </summary>
        public static string Form_tete_serie_court {
            get {
                return ResourceManager.GetString("Form_tete_serie_court", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tour.
        /// </summary>
        public static string Form_tour {
            get {
                return ResourceManager.GetString("Form_tour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        public static string Form_Type {
            get {
                return ResourceManager.GetString("Form_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type Certif.
        /// </summary>
        public static string Form_Type_Certificat {
            get {
                return ResourceManager.GetString("Form_Type_Certificat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type Epreuve.
        /// </summary>
        public static string Form_Type_epreuve {
            get {
                return ResourceManager.GetString("Form_Type_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licence.
        /// </summary>
        public static string Form_Type_Licence {
            get {
                return ResourceManager.GetString("Form_Type_Licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licence Locale.
        /// </summary>
        public static string Form_Type_Licence_Local {
            get {
                return ResourceManager.GetString("Form_Type_Licence_Local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licence NA.
        /// </summary>
        public static string Form_Type_Licence_NA {
            get {
                return ResourceManager.GetString("Form_Type_Licence_NA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Apte.
        /// </summary>
        public static string Form_TypeCertificat_A {
            get {
                return ResourceManager.GetString("Form_TypeCertificat_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compétition.
        /// </summary>
        public static string Form_TypeCertificat_C {
            get {
                return ResourceManager.GetString("Form_TypeCertificat_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        public static string Form_TypeCertificat_N {
            get {
                return ResourceManager.GetString("Form_TypeCertificat_N", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Porté.
        /// </summary>
        public static string Form_TypeCertificat_P {
            get {
                return ResourceManager.GetString("Form_TypeCertificat_P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Université.
        /// </summary>
        public static string Form_TypeCertificat_U {
            get {
                return ResourceManager.GetString("Form_TypeCertificat_U", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clubs.
        /// </summary>
        public static string Form_Typeclub_C {
            get {
                return ResourceManager.GetString("Form_Typeclub_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligue.
        /// </summary>
        public static string Form_Typeclub_L {
            get {
                return ResourceManager.GetString("Form_Typeclub_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masters.
        /// </summary>
        public static string Form_Typeclub_M {
            get {
                return ResourceManager.GetString("Form_Typeclub_M", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type Epreuve.
        /// </summary>
        public static string Form_typeepreuve {
            get {
                return ResourceManager.GetString("Form_typeepreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Promotionnelle.
        /// </summary>
        public static string Form_TypeLicence_P {
            get {
                return ResourceManager.GetString("Form_TypeLicence_P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Traditionnelle.
        /// </summary>
        public static string Form_TypeLicence_T {
            get {
                return ResourceManager.GetString("Form_TypeLicence_T", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur.
        /// </summary>
        public static string GB_Joueur {
            get {
                return ResourceManager.GetString("GB_Joueur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Niveau.
        /// </summary>
        public static string GB_Niveau {
            get {
                return ResourceManager.GetString("GB_Niveau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Générer.
        /// </summary>
        public static string Gen_List {
            get {
                return ResourceManager.GetString("Gen_List", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génerer POT.
        /// </summary>
        public static string Generer_pot {
            get {
                return ResourceManager.GetString("Generer_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les canevas des tableaux ne sont pas définies.
        ///Allez dans Paramétrage pour définir le tableau.
        /// </summary>
        public static string Generetableau_NeedInit {
            get {
                return ResourceManager.GetString("Generetableau_NeedInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à le tableau est maintenant calculer.
        ///Vous pouvez le visualiser : menu Epreuve, sous menù Saisi Tableau.
        /// </summary>
        public static string GenTab_OK {
            get {
                return ResourceManager.GetString("GenTab_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Génerer Tableau.
        /// </summary>
        public static string Gentableau {
            get {
                return ResourceManager.GetString("Gentableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement.
        /// </summary>
        public static string Gestion_classement {
            get {
                return ResourceManager.GetString("Gestion_classement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remplir les places disponibles.
        /// </summary>
        public static string Gestion_classement_Remplir {
            get {
                return ResourceManager.GetString("Gestion_classement_Remplir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retrier le classement.
        /// </summary>
        public static string Gestion_classement_Retrier {
            get {
                return ResourceManager.GetString("Gestion_classement_Retrier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gérer les doublons.
        /// </summary>
        public static string Gestion_Double {
            get {
                return ResourceManager.GetString("Gestion_Double", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liste des doublons potentiels.
        /// </summary>
        public static string Gestion_Double_Liste {
            get {
                return ResourceManager.GetString("Gestion_Double_Liste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Numéro du dossard du doublon sélectionné.
        /// </summary>
        public static string Gestion_Double_Select_inscription_Dos {
            get {
                return ResourceManager.GetString("Gestion_Double_Select_inscription_Dos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Numéro du doublon sélectionné.
        /// </summary>
        public static string Gestion_Double_Select_inscription_Num {
            get {
                return ResourceManager.GetString("Gestion_Double_Select_inscription_Num", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valider.
        /// </summary>
        public static string Gestion_Double_Validation {
            get {
                return ResourceManager.GetString("Gestion_Double_Validation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Organisation du tableau.
        /// </summary>
        public static string Gestion_Orgatableau {
            get {
                return ResourceManager.GetString("Gestion_Orgatableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parties Seules.
        /// </summary>
        public static string Gestion_partieSeule {
            get {
                return ResourceManager.GetString("Gestion_partieSeule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saisie Poules.
        /// </summary>
        public static string Gestion_poule {
            get {
                return ResourceManager.GetString("Gestion_poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultats.
        /// </summary>
        public static string Gestion_Resultat {
            get {
                return ResourceManager.GetString("Gestion_Resultat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saisie Tableau.
        /// </summary>
        public static string Gestion_Saisietableau {
            get {
                return ResourceManager.GetString("Gestion_Saisietableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Division.
        /// </summary>
        public static string Gestiondivision {
            get {
                return ResourceManager.GetString("Gestiondivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélection du pot.
        /// </summary>
        public static string Gestiondivision_Header {
            get {
                return ResourceManager.GetString("Gestiondivision_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pot Des Inscrits.
        /// </summary>
        public static string Gestionpot {
            get {
                return ResourceManager.GetString("Gestionpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélection du pot.
        /// </summary>
        public static string Gestionpot_Header {
            get {
                return ResourceManager.GetString("Gestionpot_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Go.
        /// </summary>
        public static string Go {
            get {
                return ResourceManager.GetString("Go", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement du licencié.
        /// </summary>
        public static string GroupBox_classement {
            get {
                return ResourceManager.GetString("GroupBox_classement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Club du licencié.
        /// </summary>
        public static string GroupBox_club {
            get {
                return ResourceManager.GetString("GroupBox_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations.
        /// </summary>
        public static string GroupBox_Info_joueur {
            get {
                return ResourceManager.GetString("GroupBox_Info_joueur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licencié.
        /// </summary>
        public static string GroupBox_joueur {
            get {
                return ResourceManager.GetString("GroupBox_joueur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de création.
        /// </summary>
        public static string GroupBox_Type_Creation {
            get {
                return ResourceManager.GetString("GroupBox_Type_Creation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Club.
        /// </summary>
        public static string Groupclub {
            get {
                return ResourceManager.GetString("Groupclub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouveau Club.
        /// </summary>
        public static string Groupclub_Addclub {
            get {
                return ResourceManager.GetString("Groupclub_Addclub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher un Club.
        /// </summary>
        public static string Groupclub_Searchclub {
            get {
                return ResourceManager.GetString("Groupclub_Searchclub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Déroulement.
        /// </summary>
        public static string GroupDeroulement {
            get {
                return ResourceManager.GetString("GroupDeroulement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dérouler.
        /// </summary>
        public static string GroupDeroulement_Open {
            get {
                return ResourceManager.GetString("GroupDeroulement_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ouvre une nouvelle fenêtre afin de visualiser le déroulement.
        /// </summary>
        public static string GroupDeroulement_Open_ToolTip {
            get {
                return ResourceManager.GetString("GroupDeroulement_Open_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Post&amp;Tableau.
        /// </summary>
        public static string GroupDeroulement2 {
            get {
                return ResourceManager.GetString("GroupDeroulement2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Division.
        /// </summary>
        public static string Groupdivision {
            get {
                return ResourceManager.GetString("Groupdivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouvelle Épreuve.
        /// </summary>
        public static string Groupdivision_Adddivision {
            get {
                return ResourceManager.GetString("Groupdivision_Adddivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher une division.
        /// </summary>
        public static string Groupdivision_Searchdivision {
            get {
                return ResourceManager.GetString("Groupdivision_Searchdivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Groupe.
        /// </summary>
        public static string Groupe {
            get {
                return ResourceManager.GetString("Groupe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Division.
        /// </summary>
        public static string GroupGestiondivision {
            get {
                return ResourceManager.GetString("GroupGestiondivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Englober.
        /// </summary>
        public static string GroupGestiondivision_Enclose {
            get {
                return ResourceManager.GetString("GroupGestiondivision_Enclose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impression.
        /// </summary>
        public static string GroupGestiondivision_Print {
            get {
                return ResourceManager.GetString("GroupGestiondivision_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement.
        /// </summary>
        public static string GroupGestiondivision_Showclassement {
            get {
                return ResourceManager.GetString("GroupGestiondivision_Showclassement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à inscriptions.
        /// </summary>
        public static string GroupGestiondivision_ShowInscrits {
            get {
                return ResourceManager.GetString("GroupGestiondivision_ShowInscrits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Organisation du tableau.
        /// </summary>
        public static string GroupGestiondivision_ShowOrgatableau {
            get {
                return ResourceManager.GetString("GroupGestiondivision_ShowOrgatableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parties Seules.
        /// </summary>
        public static string GroupGestiondivision_ShowPartSeule {
            get {
                return ResourceManager.GetString("GroupGestiondivision_ShowPartSeule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Poules.
        /// </summary>
        public static string GroupGestiondivision_Showpoules {
            get {
                return ResourceManager.GetString("GroupGestiondivision_Showpoules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultats poules.
        /// </summary>
        public static string GroupGestiondivision_ShowResultats {
            get {
                return ResourceManager.GetString("GroupGestiondivision_ShowResultats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saisie tableau.
        /// </summary>
        public static string GroupGestiondivision_ShowSaisietableau {
            get {
                return ResourceManager.GetString("GroupGestiondivision_ShowSaisietableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestion Pot.
        /// </summary>
        public static string GroupGestionpot {
            get {
                return ResourceManager.GetString("GroupGestionpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher Un Pot / tableaux.
        /// </summary>
        public static string GroupGestionpot_Recherche_pot_tableaux {
            get {
                return ResourceManager.GetString("GroupGestionpot_Recherche_pot_tableaux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licencies.
        /// </summary>
        public static string Grouplicencie {
            get {
                return ResourceManager.GetString("Grouplicencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouveau Licencié.
        /// </summary>
        public static string Grouplicencie_Addlicencie {
            get {
                return ResourceManager.GetString("Grouplicencie_Addlicencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher un Licencié.
        /// </summary>
        public static string Grouplicencie_Searchlicencie {
            get {
                return ResourceManager.GetString("Grouplicencie_Searchlicencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pot et Tableaux.
        /// </summary>
        public static string Grouppot {
            get {
                return ResourceManager.GetString("Grouppot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestion des divisions / tableaux.
        /// </summary>
        public static string Grouppot_Gestionpot {
            get {
                return ResourceManager.GetString("Grouppot_Gestionpot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heure.
        /// </summary>
        public static string Heure {
            get {
                return ResourceManager.GetString("Heure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Horaire.
        /// </summary>
        public static string Horaire {
            get {
                return ResourceManager.GetString("Horaire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer.
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une Erreur s&apos;est produite.
        /// </summary>
        public static string Import_Error {
            get {
                return ResourceManager.GetString("Import_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export terminé.
        /// </summary>
        public static string Import_OK {
            get {
                return ResourceManager.GetString("Import_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mitero.
        /// </summary>
        public static string Import_MITERO {
            get {
                return ResourceManager.GetString("Import_MITERO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Récupérer laliste des inscrits.
        /// </summary>
        public static string ImportListRegistered {
            get {
                return ResourceManager.GetString("ImportListRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impression.
        /// </summary>
        public static string Impression {
            get {
                return ResourceManager.GetString("Impression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à par Niveaux.
        /// </summary>
        public static string Impression_Par_niveau {
            get {
                return ResourceManager.GetString("Impression_Par_niveau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations.
        /// </summary>
        public static string Informations_generales {
            get {
                return ResourceManager.GetString("Informations_generales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Initialisation d&apos;une nouvelle base de données OK.
        ///Si mitero ne démarre pas correctement, veuillez l&apos;arreter.
        ///Et exécutez mitero à nouveau..
        /// </summary>
        public static string Init_OK {
            get {
                return ResourceManager.GetString("Init_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;association n&apos;est pas autorisé. Le pot ? déjà été attribué dans le tableau ?.
        /// </summary>
        public static string Init_pot_tableau_ok {
            get {
                return ResourceManager.GetString("Init_pot_tableau_ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        public static string IsFalse {
            get {
                return ResourceManager.GetString("IsFalse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui.
        /// </summary>
        public static string IsTrue {
            get {
                return ResourceManager.GetString("IsTrue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les deux.
        /// </summary>
        public static string Les_Deux {
            get {
                return ResourceManager.GetString("Les_Deux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lettre.
        /// </summary>
        public static string Lettre {
            get {
                return ResourceManager.GetString("Lettre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code.
        /// </summary>
        public static string Lib_Code {
            get {
                return ResourceManager.GetString("Lib_Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lib.Court.
        /// </summary>
        public static string Lib_Court {
            get {
                return ResourceManager.GetString("Lib_Court", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Libellé.
        /// </summary>
        public static string Lib_epreuve {
            get {
                return ResourceManager.GetString("Lib_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Epreuve.
        /// </summary>
        public static string Lib_Group_Div {
            get {
                return ResourceManager.GetString("Lib_Group_Div", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lib. Long.
        /// </summary>
        public static string Lib_Long {
            get {
                return ResourceManager.GetString("Lib_Long", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Libelle.
        /// </summary>
        public static string Libelle {
            get {
                return ResourceManager.GetString("Libelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Libellé.
        /// </summary>
        public static string Libelle_division {
            get {
                return ResourceManager.GetString("Libelle_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Libellé du pot.
        /// </summary>
        public static string Libelle_pot {
            get {
                return ResourceManager.GetString("Libelle_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Affilié à.
        /// </summary>
        public static string licencie_club {
            get {
                return ResourceManager.GetString("licencie_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un doublon correspond à 2 licenciés avec les mêmes numéros de licence..
        /// </summary>
        public static string licencie_Doublon_Exist {
            get {
                return ResourceManager.GetString("licencie_Doublon_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lier un pot.
        /// </summary>
        public static string Lier_pot {
            get {
                return ResourceManager.GetString("Lier_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dérouler la recherche.
        /// </summary>
        public static string List_inscription {
            get {
                return ResourceManager.GetString("List_inscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liste des inscrit de l&apos;épreuve.
        /// </summary>
        public static string Liste_Inscrit {
            get {
                return ResourceManager.GetString("Liste_Inscrit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Charger.
        /// </summary>
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Locale.
        /// </summary>
        public static string Local {
            get {
                return ResourceManager.GetString("Local", resourceCulture);
            }
        }
        
        public static string MadeBy {
            get {
                return ResourceManager.GetString("MadeBy", resourceCulture);
            }
        }
        
        public static string MadeByUrl {
            get {
                return ResourceManager.GetString("MadeByUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mitero.exe.
        /// </summary>
        public static string MainWindow {
            get {
                return ResourceManager.GetString("MainWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nbmanche GP.
        /// </summary>
        public static string manche_GP {
            get {
                return ResourceManager.GetString("manche_GP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manche 3.
        /// </summary>
        public static string Manche3 {
            get {
                return ResourceManager.GetString("Manche3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manche 5.
        /// </summary>
        public static string Manche5 {
            get {
                return ResourceManager.GetString("Manche5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manche 7.
        /// </summary>
        public static string Manche7 {
            get {
                return ResourceManager.GetString("Manche7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masculin.
        /// </summary>
        public static string Masculin {
            get {
                return ResourceManager.GetString("Masculin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mitero.
        /// </summary>
        public static string MessageBox_Title {
            get {
                return ResourceManager.GetString("MessageBox_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur Mitero.
        /// </summary>
        public static string MessageBox_Title_Error {
            get {
                return ResourceManager.GetString("MessageBox_Title_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification d&apos;une division.
        /// </summary>
        public static string Modification_division {
            get {
                return ResourceManager.GetString("Modification_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification d&apos;une épreuve.
        /// </summary>
        public static string Modification_epreuve {
            get {
                return ResourceManager.GetString("Modification_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification d&apos;un POT.
        /// </summary>
        public static string Modification_pot {
            get {
                return ResourceManager.GetString("Modification_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier.
        /// </summary>
        public static string Modifier {
            get {
                return ResourceManager.GetString("Modifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Menu Contextuel.
        /// </summary>
        public static string MonMenuContextuel {
            get {
                return ResourceManager.GetString("MonMenuContextuel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Monté.
        /// </summary>
        public static string Mont {
            get {
                return ResourceManager.GetString("Mont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Plus de partie pour ces poules.
        ///Vous ne pouvez plus effectuer de changement de poules.
        /// </summary>
        public static string Msg_All_poule_Has_partie_Played {
            get {
                return ResourceManager.GetString("Msg_All_poule_Has_partie_Played", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous réellement supprimer ce club ?.
        /// </summary>
        public static string Msg_Delete_club {
            get {
                return ResourceManager.GetString("Msg_Delete_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous réellement supprimer cette division ?.
        /// </summary>
        public static string Msg_Delete_division {
            get {
                return ResourceManager.GetString("Msg_Delete_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous réellement supprimer cette inscription ?.
        /// </summary>
        public static string Msg_Delete_inscription {
            get {
                return ResourceManager.GetString("Msg_Delete_inscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous réellement supprimer ce licencié ?.
        /// </summary>
        public static string Msg_Delete_licencie {
            get {
                return ResourceManager.GetString("Msg_Delete_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous réellement supprimer ces parties ?.
        /// </summary>
        public static string Msg_Delete_partieSeule {
            get {
                return ResourceManager.GetString("Msg_Delete_partieSeule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous réellement supprimer ce pot ?.
        /// </summary>
        public static string Msg_Delete_pot {
            get {
                return ResourceManager.GetString("Msg_Delete_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez vraiment supprimer tous les inscrits ?.
        /// </summary>
        public static string Msg_Empty_All_Inscrits {
            get {
                return ResourceManager.GetString("Msg_Empty_All_Inscrits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez vraiment supprimer toutes les poules ?.
        /// </summary>
        public static string Msg_Empty_All_poules {
            get {
                return ResourceManager.GetString("Msg_Empty_All_poules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce joueur est forfait et devra jouer un challenge..
        /// </summary>
        public static string Msg_Forfait_classement {
            get {
                return ResourceManager.GetString("Msg_Forfait_classement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Certaines parties sont jouées, vous ne pouvez plus changer les joueurs de poule..
        /// </summary>
        public static string Msg_poule_Has_partie_Played {
            get {
                return ResourceManager.GetString("Msg_poule_Has_partie_Played", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Certaines parties de ce joueur sont jouées, vous ne pouvez plus le supprimer..
        /// </summary>
        public static string Msg_poule_Has_partie_Played_joueur {
            get {
                return ResourceManager.GetString("Msg_poule_Has_partie_Played_joueur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez vous effacer toutes les poules ?.
        /// </summary>
        public static string Msg_Reset_All_poules {
            get {
                return ResourceManager.GetString("Msg_Reset_All_poules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toutes les inscriptions à cette épreuve ont des licenciés catégorie, type d&apos;épreuve ou age
        ///incompatibles avec le type d&apos;épreuve de l&apos;épreuve,
        ///la saisie des résultats de l&apos;épreuve ne sera pas possible !!
        ///Vous pouvez les inscrire dans une autre épreuve. .
        /// </summary>
        public static string msgErreurOpenDiv {
            get {
                return ResourceManager.GetString("msgErreurOpenDiv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de catégorie.
        /// </summary>
        public static string MsgError_tourCategorieRules {
            get {
                return ResourceManager.GetString("MsgError_tourCategorieRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de points supérieurs au maximum.
        /// </summary>
        public static string MsgError_tourPtsMaxRules {
            get {
                return ResourceManager.GetString("MsgError_tourPtsMaxRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de points inférieurs au minimum.
        /// </summary>
        public static string MsgError_tourPtsMinRules {
            get {
                return ResourceManager.GetString("MsgError_tourPtsMinRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de sexe.
        /// </summary>
        public static string MsgError_tourSexeRules {
            get {
                return ResourceManager.GetString("MsgError_tourSexeRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de type de licence.
        /// </summary>
        public static string MsgError_tourTypeLicenceRules {
            get {
                return ResourceManager.GetString("MsgError_tourTypeLicenceRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à sont en cours de saisie, validez ou quitter le groupe afin de valider vos modifications.
        /// </summary>
        public static string MsgWarning_SaisieManches {
            get {
                return ResourceManager.GetString("MsgWarning_SaisieManches", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à date différente de la date en cours.
        ///Vous êtes sûr de cette date.
        /// </summary>
        public static string msgWarningDateTour {
            get {
                return ResourceManager.GetString("msgWarningDateTour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Naviguer.
        /// </summary>
        public static string Navigation {
            get {
                return ResourceManager.GetString("Navigation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max.
        /// </summary>
        public static string Nb_Max {
            get {
                return ResourceManager.GetString("Nb_Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mini.
        /// </summary>
        public static string Nb_Min {
            get {
                return ResourceManager.GetString("Nb_Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à nb. Pts.
        /// </summary>
        public static string Nb_Points {
            get {
                return ResourceManager.GetString("Nb_Points", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nb. Points.
        /// </summary>
        public static string Nb_Points_Partie {
            get {
                return ResourceManager.GetString("Nb_Points_Partie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nb. Gagné.
        /// </summary>
        public static string Nb_Win {
            get {
                return ResourceManager.GetString("Nb_Win", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manche.
        /// </summary>
        public static string NbManchePoule {
            get {
                return ResourceManager.GetString("NbManchePoule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nbre Manche.
        /// </summary>
        public static string NbMancheTab {
            get {
                return ResourceManager.GetString("NbMancheTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suiv.
        /// </summary>
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélection de niveau.
        /// </summary>
        public static string niveau_Result {
            get {
                return ResourceManager.GetString("niveau_Result", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune sélection pour l&apos;édition des niveaux.
        /// </summary>
        public static string niveau_Result_Aucune_Selection_Edition {
            get {
                return ResourceManager.GetString("niveau_Result_Aucune_Selection_Edition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Niveaux.
        /// </summary>
        public static string niveaux {
            get {
                return ResourceManager.GetString("niveaux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nm. Club.
        /// </summary>
        public static string Nm_club {
            get {
                return ResourceManager.GetString("Nm_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nm. Licence.
        /// </summary>
        public static string Nm_Licence {
            get {
                return ResourceManager.GetString("Nm_Licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom.
        /// </summary>
        public static string Nom {
            get {
                return ResourceManager.GetString("Nom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom du club.
        /// </summary>
        public static string Nom_club {
            get {
                return ResourceManager.GetString("Nom_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        public static string Non {
            get {
                return ResourceManager.GetString("Non", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun inscrit enregistrer pour l&apos;épreuve &apos;{0}&apos;.
        /// </summary>
        public static string NoResult_Inscrit {
            get {
                return ResourceManager.GetString("NoResult_Inscrit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Num.Joueur.
        /// </summary>
        public static string Num_joueur {
            get {
                return ResourceManager.GetString("Num_joueur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Num. Horaire.
        /// </summary>
        public static string Numero_Creneau {
            get {
                return ResourceManager.GetString("Numero_Creneau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No. Table.
        /// </summary>
        public static string Numero_Table {
            get {
                return ResourceManager.GetString("Numero_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap semblable à (Icône).
        /// </summary>
        public static System.Drawing.Bitmap OK16 {
            get {
                object obj = ResourceManager.GetObject("OK16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Options.
        /// </summary>
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Organisme y figurant.
        /// </summary>
        public static string organisme {
            get {
                return ResourceManager.GetString("organisme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui.
        /// </summary>
        public static string Oui {
            get {
                return ResourceManager.GetString("Oui", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Package.
        /// </summary>
        public static string package {
            get {
                return ResourceManager.GetString("package", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage des poules.
        /// </summary>
        public static string Param_poule {
            get {
                return ResourceManager.GetString("Param_poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage du tableau des règles.
        /// </summary>
        public static string Param_tableau {
            get {
                return ResourceManager.GetString("Param_tableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage des prérequis.
        /// </summary>
        public static string Param_tableau_Title {
            get {
                return ResourceManager.GetString("Param_tableau_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage.
        /// </summary>
        public static string Parametrage {
            get {
                return ResourceManager.GetString("Parametrage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètre.
        /// </summary>
        public static string parametre {
            get {
                return ResourceManager.GetString("parametre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Limite de recherche.
        /// </summary>
        public static string parametre_Limit_Search {
            get {
                return ResourceManager.GetString("parametre_Limit_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres.
        /// </summary>
        public static string parametre_Title {
            get {
                return ResourceManager.GetString("parametre_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage du tableau des prérequis.
        /// </summary>
        public static string Paramtableau_NeedInit {
            get {
                return ResourceManager.GetString("Paramtableau_NeedInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parcourir.
        /// </summary>
        public static string Parcourir {
            get {
                return ResourceManager.GetString("Parcourir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manches à jouer.
        /// </summary>
        public static string partie_GP {
            get {
                return ResourceManager.GetString("partie_GP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parties.
        /// </summary>
        public static string parties_Seules {
            get {
                return ResourceManager.GetString("parties_Seules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de niveau affecté.
        /// </summary>
        public static string Pas_de_niveau {
            get {
                return ResourceManager.GetString("Pas_de_niveau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coller.
        /// </summary>
        public static string Paste_tirage {
            get {
                return ResourceManager.GetString("Paste_tirage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coller en copiant le tête de série.
        /// </summary>
        public static string Paste_tirage_teteserie {
            get {
                return ResourceManager.GetString("Paste_tirage_teteserie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nbre de Copies Incorrecte.
        /// </summary>
        public static string PDF_Nb_Copie_Invalide {
            get {
                return ResourceManager.GetString("PDF_Nb_Copie_Invalide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune sélection pour l&apos;édition des poules.
        /// </summary>
        public static string PDF_poule_Aucune_Selection {
            get {
                return ResourceManager.GetString("PDF_poule_Aucune_Selection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Plan d&apos;occupation des tables.
        /// </summary>
        public static string Plan_occupation_table {
            get {
                return ResourceManager.GetString("Plan_occupation_table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur.
        /// </summary>
        public static string Player {
            get {
                return ResourceManager.GetString("Player", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur 1.
        /// </summary>
        public static string Player_One {
            get {
                return ResourceManager.GetString("Player_One", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur 2.
        /// </summary>
        public static string Player_Two {
            get {
                return ResourceManager.GetString("Player_Two", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Points GP.
        /// </summary>
        public static string Point_GP {
            get {
                return ResourceManager.GetString("Point_GP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Points par partie.
        /// </summary>
        public static string Point_Partie {
            get {
                return ResourceManager.GetString("Point_Partie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Points.
        /// </summary>
        public static string Points {
            get {
                return ResourceManager.GetString("Points", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PDF.
        /// </summary>
        public static string Popup_PDFclassementtableauFinal_Title {
            get {
                return ResourceManager.GetString("Popup_PDFclassementtableauFinal_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PDF.
        /// </summary>
        public static string Popup_PDFpartielicencie_Title {
            get {
                return ResourceManager.GetString("Popup_PDFpartielicencie_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PDF.
        /// </summary>
        public static string Popup_PDFpoule_Results_Title {
            get {
                return ResourceManager.GetString("Popup_PDFpoule_Results_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PDF.
        /// </summary>
        public static string Popup_PDFpoule_Title {
            get {
                return ResourceManager.GetString("Popup_PDFpoule_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PDF.
        /// </summary>
        public static string Popup_PDFSaisieResults_Title {
            get {
                return ResourceManager.GetString("Popup_PDFSaisieResults_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Feuille de match.
        /// </summary>
        public static string Popup_Print_division {
            get {
                return ResourceManager.GetString("Popup_Print_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exportation.
        /// </summary>
        public static string PopupExport_Title {
            get {
                return ResourceManager.GetString("PopupExport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importation.
        /// </summary>
        public static string PopupImport_Title {
            get {
                return ResourceManager.GetString("PopupImport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer inscrits.
        /// </summary>
        public static string PopupImportInscrit_Title {
            get {
                return ResourceManager.GetString("PopupImportInscrit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aperçu.
        /// </summary>
        public static string PopupViewer_Title {
            get {
                return ResourceManager.GetString("PopupViewer_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Position.
        /// </summary>
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pos. Tableau.
        /// </summary>
        public static string Position_tableau {
            get {
                return ResourceManager.GetString("Position_tableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à POT.
        /// </summary>
        public static string pot {
            get {
                return ResourceManager.GetString("pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à mise à jour de l&apos;épreuve permettra de le changer.
        /// </summary>
        public static string pot_Change_epreuve {
            get {
                return ResourceManager.GetString("pot_Change_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Poule.
        /// </summary>
        public static string poule {
            get {
                return ResourceManager.GetString("poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement Poule.
        /// </summary>
        public static string poule_Ranking {
            get {
                return ResourceManager.GetString("poule_Ranking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultat des poules.
        /// </summary>
        public static string poule_Result {
            get {
                return ResourceManager.GetString("poule_Result", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune sélection pour l&apos;édition des résultats.
        /// </summary>
        public static string poule_Result_Aucune_Selection_Edition {
            get {
                return ResourceManager.GetString("poule_Result_Aucune_Selection_Edition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prenom.
        /// </summary>
        public static string Prenom {
            get {
                return ResourceManager.GetString("Prenom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Preparation des divisions.
        /// </summary>
        public static string Preparation {
            get {
                return ResourceManager.GetString("Preparation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Créer les épreuves pour une division.
        /// </summary>
        public static string Preparation_Createdivision {
            get {
                return ResourceManager.GetString("Preparation_Createdivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importation des données.
        /// </summary>
        public static string Preparation_Import {
            get {
                return ResourceManager.GetString("Preparation_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Préc.
        /// </summary>
        public static string Previous {
            get {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Imprimer.
        /// </summary>
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Promotionelle.
        /// </summary>
        public static string Promotionelle {
            get {
                return ResourceManager.GetString("Promotionelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pts CF Cour..
        /// </summary>
        public static string Pts_CF_Courant {
            get {
                return ResourceManager.GetString("Pts_CF_Courant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pts CF Cumu..
        /// </summary>
        public static string Pts_CF_Cumul {
            get {
                return ResourceManager.GetString("Pts_CF_Cumul", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pts CF. Fed. Préc.
        /// </summary>
        public static string Pts_CF_Prec {
            get {
                return ResourceManager.GetString("Pts_CF_Prec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Qualifié.
        /// </summary>
        public static string Qualified {
            get {
                return ResourceManager.GetString("Qualified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rang.
        /// </summary>
        public static string Rank {
            get {
                return ResourceManager.GetString("Rank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rattacher un pot aux tableaux.
        /// </summary>
        public static string Rattacher_pot_tableaux {
            get {
                return ResourceManager.GetString("Rattacher_pot_tableaux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recalculer les classements.
        /// </summary>
        public static string Recalculate_inscription {
            get {
                return ResourceManager.GetString("Recalculate_inscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chercher.
        /// </summary>
        public static string Recherche {
            get {
                return ResourceManager.GetString("Recherche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement Fédéral.
        /// </summary>
        public static string Referentiel {
            get {
                return ResourceManager.GetString("Referentiel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rejouer.
        /// </summary>
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultat Export.
        /// </summary>
        public static string Result_Export {
            get {
                return ResourceManager.GetString("Result_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultat Import.
        /// </summary>
        public static string Result_Import {
            get {
                return ResourceManager.GetString("Result_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ruban.
        /// </summary>
        public static string RibbonName {
            get {
                return ResourceManager.GetString("RibbonName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sauver.
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les contraintes suivantes ont été détectés dans votre saisie :.
        /// </summary>
        public static string Save_Error {
            get {
                return ResourceManager.GetString("Save_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification sauvegardée.
        /// </summary>
        public static string Save_OK {
            get {
                return ResourceManager.GetString("Save_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher.
        /// </summary>
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher un club.
        /// </summary>
        public static string Search_club {
            get {
                return ResourceManager.GetString("Search_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choix de critéres pour la recherche.
        /// </summary>
        public static string Search_Criterium {
            get {
                return ResourceManager.GetString("Search_Criterium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher une division dans la base des épreuves.
        /// </summary>
        public static string Search_division {
            get {
                return ResourceManager.GetString("Search_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher un licencié.
        /// </summary>
        public static string Search_licencie {
            get {
                return ResourceManager.GetString("Search_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher.
        /// </summary>
        public static string Search_pot {
            get {
                return ResourceManager.GetString("Search_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher division.
        /// </summary>
        public static string Searchdivision {
            get {
                return ResourceManager.GetString("Searchdivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Division.
        /// </summary>
        public static string Searchdivision_AddRibbon {
            get {
                return ResourceManager.GetString("Searchdivision_AddRibbon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recherche d&apos;une division.
        /// </summary>
        public static string Searchdivision_Header {
            get {
                return ResourceManager.GetString("Searchdivision_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher des tableaux.
        /// </summary>
        public static string Searchpottableau {
            get {
                return ResourceManager.GetString("Searchpottableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le deuxième joueur d&apos;un double doit être différent du premier.
        /// </summary>
        public static string SecondJoueurDejaDansDouble {
            get {
                return ResourceManager.GetString("SecondJoueurDejaDansDouble", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valider.
        /// </summary>
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selection Épreuve.
        /// </summary>
        public static string Select_division {
            get {
                return ResourceManager.GetString("Select_division", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selection du document.
        /// </summary>
        public static string Select_Edition {
            get {
                return ResourceManager.GetString("Select_Edition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selection Épreuve.
        /// </summary>
        public static string Select_epreuve {
            get {
                return ResourceManager.GetString("Select_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélection du fichier d&apos;exportation.
        /// </summary>
        public static string Select_Filename_Export {
            get {
                return ResourceManager.GetString("Select_Filename_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélection du fichier d&apos;importation.
        /// </summary>
        public static string Select_Filename_Import {
            get {
                return ResourceManager.GetString("Select_Filename_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélection Groupe.
        /// </summary>
        public static string Select_Group {
            get {
                return ResourceManager.GetString("Select_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélection du tour.
        /// </summary>
        public static string Select_tour {
            get {
                return ResourceManager.GetString("Select_tour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélection du type d&apos;épreuve.
        /// </summary>
        public static string Select_Type_epreuve {
            get {
                return ResourceManager.GetString("Select_Type_epreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tout Sélectionner.
        /// </summary>
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selection.
        /// </summary>
        public static string Selection {
            get {
                return ResourceManager.GetString("Selection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouveau POT.
        /// </summary>
        public static string Selection_pot_tableau_Nouveau_pot {
            get {
                return ResourceManager.GetString("Selection_pot_tableau_Nouveau_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pot. Seules les places sans POT rattaché après sélection sont autorisées sur un tableau ..
        /// </summary>
        public static string Selection_pot_tableau_pot {
            get {
                return ResourceManager.GetString("Selection_pot_tableau_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sexe.
        /// </summary>
        public static string Sexe {
            get {
                return ResourceManager.GetString("Sexe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Simple.
        /// </summary>
        public static string Simple {
            get {
                return ResourceManager.GetString("Simple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Version {0}.
        /// </summary>
        public static string Mitero_Version {
            get {
                return ResourceManager.GetString("Mitero_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Base Admin.
        /// </summary>
        public static string MiteroBaseAdmin {
            get {
                return ResourceManager.GetString("MiteroBaseAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La connexion à la base de données a échouer, vérifier le paramétrage de votre base MITERO..
        /// </summary>
        public static string MiteroBaseConnectionFailed {
            get {
                return ResourceManager.GetString("MiteroBaseConnectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La création de la base de données a échouer, veuillez vérifier.
        /// </summary>
        public static string MiteroBaseInit_Failed {
            get {
                return ResourceManager.GetString("MiteroBaseInit_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Base de données (Mitero) non trouvée.
        /// </summary>
        public static string MiteroBaseNotFound {
            get {
                return ResourceManager.GetString("MiteroBaseNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La mise à jour de la base a échouée, veuillez vérifiez que le fichier script existe..
        /// </summary>
        public static string MiteroBaseUpdate_Failed {
            get {
                return ResourceManager.GetString("MiteroBaseUpdate_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La mise à jour OK.
        /// </summary>
        public static string MiteroBaseUpdate_Success {
            get {
                return ResourceManager.GetString("MiteroBaseUpdate_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Version de la base de données.
        /// </summary>
        public static string MiteroBaseVersion {
            get {
                return ResourceManager.GetString("MiteroBaseVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La chaine de connexion n&apos;est pas renseignée correctement.
        ///Conctactez l&apos;administrateur système !.
        /// </summary>
        public static string MiteroConnectionStringIsNotCorrecttlyFilled {
            get {
                return ResourceManager.GetString("MiteroConnectionStringIsNotCorrecttlyFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La base de données (Mitero) est déjà renseignée comme utilisée pour la configuration.
        ///Sélectionner une autre base de données ou déplacer la base de données utilisée..
        /// </summary>
        public static string MiteroDatabase_AlreadyInUse {
            get {
                return ResourceManager.GetString("MiteroDatabase_AlreadyInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrer le serveur MySQL.
        /// </summary>
        public static string MiteroDataBase_RunMySQL {
            get {
                return ResourceManager.GetString("MiteroDataBase_RunMySQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de base de données Mitero. Veuillez vérifier que les scripts SQL existent.
        /// </summary>
        public static string MiteroDataBase_MiteroNotFound {
            get {
                return ResourceManager.GetString("MiteroDataBase_MiteroNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration MITERO incorrecte. Veuillez relancer l&apos;application..
        /// </summary>
        public static string MiteroDataBaseConfigurationNOTOK_MiteroRestart {
            get {
                return ResourceManager.GetString("MiteroDataBaseConfigurationNOTOK_MiteroRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage terminé. Veuillez relancer l&apos;application..
        /// </summary>
        public static string MiteroDataBaseConfigurationOK_MiteroRestart {
            get {
                return ResourceManager.GetString("MiteroDataBaseConfigurationOK_MiteroRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Création de la base Mitero ..
        /// </summary>
        public static string MiteroDataBaseCreation {
            get {
                return ResourceManager.GetString("MiteroDataBaseCreation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;association n&apos;est pas autorisé.
        ///La base de données Mitero existe et ne repond pas en l&apos;état de paramétrage.
        ///Voulez-vous conserver cette base et corriger les paramètres de la base ?.
        /// </summary>
        public static string MiteroDataBaseExists_Overwrite {
            get {
                return ResourceManager.GetString("MiteroDataBaseExists_Overwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Écran de démarrage.
        /// </summary>
        public static string Splashscreen {
            get {
                return ResourceManager.GetString("Splashscreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrage.
        /// </summary>
        public static string Splashscreen_Title {
            get {
                return ResourceManager.GetString("Splashscreen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dossier d&apos;origine des scripts SQL de création de la base de données introuvable..
        /// </summary>
        public static string SqlCreateMiteroPath_NotFound {
            get {
                return ResourceManager.GetString("SqlCreateMiteroPath_NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le serveur de base de données est introuvable..
        /// </summary>
        public static string SqlServer_NotFound {
            get {
                return ResourceManager.GetString("SqlServer_NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Supprimer.
        /// </summary>
        public static string Supprimer {
            get {
                return ResourceManager.GetString("Supprimer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Table.
        /// </summary>
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tableau.
        /// </summary>
        public static string tableau {
            get {
                return ResourceManager.GetString("tableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tab..
        /// </summary>
        public static string tableau_Short {
            get {
                return ResourceManager.GetString("tableau_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Effacer les tableaux.
        /// </summary>
        public static string tableaupartie {
            get {
                return ResourceManager.GetString("tableaupartie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TS.
        /// </summary>
        public static string Tete_Serie {
            get {
                return ResourceManager.GetString("Tete_Serie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manuel.
        /// </summary>
        public static string tirage_Manuel {
            get {
                return ResourceManager.GetString("tirage_Manuel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tirage des poules.
        /// </summary>
        public static string tirage_poule {
            get {
                return ResourceManager.GetString("tirage_poule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tirage Au Sort.
        /// </summary>
        public static string tirage_Sort {
            get {
                return ResourceManager.GetString("tirage_Sort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tirage Au Sort.
        /// </summary>
        public static string tirage_Sort_Title {
            get {
                return ResourceManager.GetString("tirage_Sort_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tirage Classement.
        /// </summary>
        public static string tirage_Tete_Serie {
            get {
                return ResourceManager.GetString("tirage_Tete_Serie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tour.
        /// </summary>
        public static string tour {
            get {
                return ResourceManager.GetString("tour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tableau Final.
        /// </summary>
        public static string Traditionelle {
            get {
                return ResourceManager.GetString("Traditionelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier text (*.txt)|*.txt.
        /// </summary>
        public static string Txt_Filter {
            get {
                return ResourceManager.GetString("Txt_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de club.
        /// </summary>
        public static string Type_club {
            get {
                return ResourceManager.GetString("Type_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de Licence.
        /// </summary>
        public static string Type_De_Licence {
            get {
                return ResourceManager.GetString("Type_De_Licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type Export.
        /// </summary>
        public static string Type_Export {
            get {
                return ResourceManager.GetString("Type_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type Import.
        /// </summary>
        public static string Type_Import {
            get {
                return ResourceManager.GetString("Type_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de Licencié.
        /// </summary>
        public static string Type_licencie {
            get {
                return ResourceManager.GetString("Type_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inconnu.
        /// </summary>
        public static string Unknow {
            get {
                return ResourceManager.GetString("Unknow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tout déselectionner.
        /// </summary>
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mettre à jour les épreuves.
        /// </summary>
        public static string Updateepreuve {
            get {
                return ResourceManager.GetString("Updateepreuve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utilitaire.
        /// </summary>
        public static string Util {
            get {
                return ResourceManager.GetString("Util", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utilitaires.
        /// </summary>
        public static string Utilitaires {
            get {
                return ResourceManager.GetString("Utilitaires", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valider.
        /// </summary>
        public static string Valider {
            get {
                return ResourceManager.GetString("Valider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher.
        /// </summary>
        public static string ViewDocument {
            get {
                return ResourceManager.GetString("ViewDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap semblable à (Icône).
        /// </summary>
        public static System.Drawing.Bitmap Warning16 {
            get {
                object obj = ResourceManager.GetObject("Warning16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gagné.
        /// </summary>
        public static string Win {
            get {
                return ResourceManager.GetString("Win", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gagné / manche 1.
        /// </summary>
        public static string Win_One {
            get {
                return ResourceManager.GetString("Win_One", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gagné / manche 2.
        /// </summary>
        public static string Win_Two {
            get {
                return ResourceManager.GetString("Win_Two", resourceCulture);
            }
        }
    }
}
