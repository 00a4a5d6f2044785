// Written by hand in the shape StronglyTypedResourceBuilder generates. The strings come from
// Resources.resx, embedded as "QuadaVan.Properties.Resources.resources". The images are not in
// the .resx: a .resx holding non-string resources needs preserialized resources and
// System.Resources.Extensions when built with the dotnet SDK for net48. So the files under
// Properties/Images/ are embedded as plain resources named "QuadaVan.Properties.Images.<file>",
// and the Bitmap properties load them from the manifest resource stream.
namespace QuadaVan.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance System.Resources.ResourceManager, mise en cache par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadaVan.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Charge une image incorporée sous Properties/Images. Chaque appel retourne une nouvelle instance.
        /// </summary>
        private static global::System.Drawing.Bitmap GetBitmap(string fileName) {
            global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream();
            using (global::System.IO.Stream s = typeof(Resources).Assembly.GetManifestResourceStream("QuadaVan.Properties.Images." + fileName)) {
                s.CopyTo(ms);
            }
            ms.Position = 0;
            // GDI+ reads from the stream for as long as the Bitmap lives, so it is not disposed here.
            return new global::System.Drawing.Bitmap(ms);
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap CheckBoxFalse32 {
            get {
                return GetBitmap("CheckBoxFalse32.png");
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap CheckBoxTrue32 {
            get {
                return GetBitmap("CheckBoxTrue32.png");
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
        ///   Recherche une chaîne localisée semblable à Erreur lors du chargement des paramètres de l&apos;application..
        /// </summary>
        public static string ContextLoading_Error {
            get {
                return ResourceManager.GetString("ContextLoading_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import en cours :.
        /// </summary>
        public static string Current_Import {
            get {
                return ResourceManager.GetString("Current_Import", resourceCulture);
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
        ///   Recherche une chaîne localisée semblable à Edition du classement final d&apos;un tableau.
        /// </summary>
        public static string Edition_308d_tableau_Final {
            get {
                return ResourceManager.GetString("Edition_308d_tableau_Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catégorie de l&apos;épreuve introuvable..
        /// </summary>
        public static string Error_categorie_epreuve_Not_Found {
            get {
                return ResourceManager.GetString("Error_categorie_epreuve_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement introuvable..
        /// </summary>
        public static string Error_classement_Not_Found {
            get {
                return ResourceManager.GetString("Error_classement_Not_Found", resourceCulture);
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
        ///   Recherche une chaîne localisée semblable à Division introuvable..
        /// </summary>
        public static string Error_division_Not_Found {
            get {
                return ResourceManager.GetString("Error_division_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne {0} : le dossard n&apos;est pas renseigné..
        /// </summary>
        public static string Error_Dossard_Empty {
            get {
                return ResourceManager.GetString("Error_Dossard_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Épreuve introuvable..
        /// </summary>
        public static string Error_epreuve_Not_Found {
            get {
                return ResourceManager.GetString("Error_epreuve_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne {0} : l&apos;inscription du licencié a échoué..
        /// </summary>
        public static string Error_Import_Licence {
            get {
                return ResourceManager.GetString("Error_Import_Licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne d&apos;entité illisible : {0}.
        /// </summary>
        public static string Error_ImportTxt_Entity_NotFound {
            get {
                return ResourceManager.GetString("Error_ImportTxt_Entity_NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;inscrit existe déjà ({0}).
        /// </summary>
        public static string Error_inscription_Exist {
            get {
                return ResourceManager.GetString("Error_inscription_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inscription introuvable..
        /// </summary>
        public static string Error_inscription_Not_Found {
            get {
                return ResourceManager.GetString("Error_inscription_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur introuvable..
        /// </summary>
        public static string Error_joueur_Not_Found {
            get {
                return ResourceManager.GetString("Error_joueur_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne {0} : le numéro de licence n&apos;est pas renseigné..
        /// </summary>
        public static string Error_Licence_Empty {
            get {
                return ResourceManager.GetString("Error_Licence_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce licencié est relié à un ou plusieurs joueurs..
        /// </summary>
        public static string Error_licencie_Has_joueur {
            get {
                return ResourceManager.GetString("Error_licencie_Has_joueur", resourceCulture);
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
        ///   Recherche une chaîne localisée semblable à licencié inconnu..
        /// </summary>
        public static string Error_licencie_unknown {
            get {
                return ResourceManager.GetString("Error_licencie_unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manche introuvable..
        /// </summary>
        public static string Error_manche_Not_Found {
            get {
                return ResourceManager.GetString("Error_manche_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Niveau introuvable..
        /// </summary>
        public static string Error_niveau_Not_Found {
            get {
                return ResourceManager.GetString("Error_niveau_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Package introuvable..
        /// </summary>
        public static string Error_package_Not_Found {
            get {
                return ResourceManager.GetString("Error_package_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partie introuvable..
        /// </summary>
        public static string Error_partie_Not_Found {
            get {
                return ResourceManager.GetString("Error_partie_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pot introuvable..
        /// </summary>
        public static string Error_pot_Not_Found {
            get {
                return ResourceManager.GetString("Error_pot_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tableau du pot introuvable..
        /// </summary>
        public static string Error_pot_tableau_Not_Found {
            get {
                return ResourceManager.GetString("Error_pot_tableau_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cellule du pot introuvable..
        /// </summary>
        public static string Error_potCellule_Not_Found {
            get {
                return ResourceManager.GetString("Error_potCellule_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne du pot introuvable..
        /// </summary>
        public static string Error_potLigne_Not_Found {
            get {
                return ResourceManager.GetString("Error_potLigne_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tableau du pot introuvable..
        /// </summary>
        public static string Error_pottableau_Not_Found {
            get {
                return ResourceManager.GetString("Error_pottableau_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Poule introuvable..
        /// </summary>
        public static string Error_poule_Not_Found {
            get {
                return ResourceManager.GetString("Error_poule_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tableau introuvable..
        /// </summary>
        public static string Error_tableau_Not_Found {
            get {
                return ResourceManager.GetString("Error_tableau_Not_Found", resourceCulture);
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
        ///   Recherche une chaîne localisée semblable à Tour introuvable..
        /// </summary>
        public static string Error_tour_Not_Found {
            get {
                return ResourceManager.GetString("Error_tour_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des classements : {0} ligne(s) en erreur..
        /// </summary>
        public static string Export_Txt_classement_Error {
            get {
                return ResourceManager.GetString("Export_Txt_classement_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des classements : {0} ligne(s) écrite(s)..
        /// </summary>
        public static string Export_Txt_classement_Success {
            get {
                return ResourceManager.GetString("Export_Txt_classement_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0}     {1,8}.
        /// </summary>
        public static string Export_Txt_Entity_Header {
            get {
                return ResourceManager.GetString("Export_Txt_Entity_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des inscriptions : {0} ligne(s) en erreur..
        /// </summary>
        public static string Export_Txt_inscription_Error {
            get {
                return ResourceManager.GetString("Export_Txt_inscription_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des inscriptions : {0} ligne(s) écrite(s)..
        /// </summary>
        public static string Export_Txt_inscription_Success {
            get {
                return ResourceManager.GetString("Export_Txt_inscription_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des niveaux : {0} ligne(s) en erreur..
        /// </summary>
        public static string Export_Txt_niveau_Error {
            get {
                return ResourceManager.GetString("Export_Txt_niveau_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des niveaux : {0} ligne(s) écrite(s)..
        /// </summary>
        public static string Export_Txt_niveau_Success {
            get {
                return ResourceManager.GetString("Export_Txt_niveau_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des parties : {0} ligne(s) en erreur..
        /// </summary>
        public static string Export_Txt_partie_Error {
            get {
                return ResourceManager.GetString("Export_Txt_partie_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des parties : {0} ligne(s) écrite(s)..
        /// </summary>
        public static string Export_Txt_partie_Success {
            get {
                return ResourceManager.GetString("Export_Txt_partie_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des poules : {0} ligne(s) en erreur..
        /// </summary>
        public static string Export_Txt_poule_Error {
            get {
                return ResourceManager.GetString("Export_Txt_poule_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des poules : {0} ligne(s) écrite(s)..
        /// </summary>
        public static string Export_Txt_poule_Success {
            get {
                return ResourceManager.GetString("Export_Txt_poule_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des parties de tableau : {0} ligne(s) en erreur..
        /// </summary>
        public static string Export_Txt_tableaupartie_Error {
            get {
                return ResourceManager.GetString("Export_Txt_tableaupartie_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des parties de tableau : {0} ligne(s) écrite(s)..
        /// </summary>
        public static string Export_Txt_tableaupartie_Success {
            get {
                return ResourceManager.GetString("Export_Txt_tableaupartie_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des tours : {0} ligne(s) en erreur..
        /// </summary>
        public static string Export_Txt_tour_Error {
            get {
                return ResourceManager.GetString("Export_Txt_tour_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export des tours : {0} ligne(s) écrite(s)..
        /// </summary>
        public static string Export_Txt_tour_Success {
            get {
                return ResourceManager.GetString("Export_Txt_tour_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne {0} : échec de l&apos;import ({1}).
        /// </summary>
        public static string Fail_Import {
            get {
                return ResourceManager.GetString("Fail_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format de donnée incorrect..
        /// </summary>
        public static string Fail_Import_Format {
            get {
                return ResourceManager.GetString("Fail_Import_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La catégorie du licencié ({0}) n&apos;est pas admise dans ce tour..
        /// </summary>
        public static string Fail_Import_joueur_Categorie {
            get {
                return ResourceManager.GetString("Fail_Import_joueur_Categorie", resourceCulture);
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
        ///   Recherche une chaîne localisée semblable à Ligne {0} : ligne d&apos;entité attendue..
        /// </summary>
        public static string ImportText_EntityLine_Error {
            get {
                return ResourceManager.GetString("ImportText_EntityLine_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Première ligne du fichier incorrecte : {0}.
        /// </summary>
        public static string ImportText_FirstLine_Error {
            get {
                return ResourceManager.GetString("ImportText_FirstLine_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Féminin.
        /// </summary>
        public static string LB_FEMALE_WORD {
            get {
                return ResourceManager.GetString("LB_FEMALE_WORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masculin.
        /// </summary>
        public static string LB_MALE_WORD {
            get {
                return ResourceManager.GetString("LB_MALE_WORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap LogoIXTAVIO3 {
            get {
                return GetBitmap("LogoIXTAVIO3.jpg");
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le certificat du licencié ne permet pas la pratique sportive..
        /// </summary>
        public static string MsgError_NoCertificate {
            get {
                return ResourceManager.GetString("MsgError_NoCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de points supérieurs au maximum ({0}).
        /// </summary>
        public static string MsgError_tourPtsMaxRules {
            get {
                return ResourceManager.GetString("MsgError_tourPtsMaxRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de points inférieurs au minimum ({0}).
        /// </summary>
        public static string MsgError_tourPtsMinRules {
            get {
                return ResourceManager.GetString("MsgError_tourPtsMinRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de sexe ({0}).
        /// </summary>
        public static string MsgError_tourSexeRules {
            get {
                return ResourceManager.GetString("MsgError_tourSexeRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à de type de licence ({0}).
        /// </summary>
        public static string MsgError_tourTypeLicenceRules {
            get {
                return ResourceManager.GetString("MsgError_tourTypeLicenceRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Licence {0}.
        /// </summary>
        public static string Numero_Licence {
            get {
                return ResourceManager.GetString("Numero_Licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Arbitre :.
        /// </summary>
        public static string PDF_Arbitre {
            get {
                return ResourceManager.GetString("PDF_Arbitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bilan du joueur.
        /// </summary>
        public static string PDF_Bilan_joueur {
            get {
                return ResourceManager.GetString("PDF_Bilan_joueur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cartons.
        /// </summary>
        public static string PDF_Cartons {
            get {
                return ResourceManager.GetString("PDF_Cartons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement final du tableau.
        /// </summary>
        public static string PDF_classement_tableau_Final_Footer {
            get {
                return ResourceManager.GetString("PDF_classement_tableau_Final_Footer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à contre.
        /// </summary>
        public static string PDF_Contre {
            get {
                return ResourceManager.GetString("PDF_Contre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date :.
        /// </summary>
        public static string PDF_Date {
            get {
                return ResourceManager.GetString("PDF_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur lors de la création du PDF : {0}.
        /// </summary>
        public static string PDF_Export_Error {
            get {
                return ResourceManager.GetString("PDF_Export_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiches de parties.
        /// </summary>
        public static string PDF_Fiche_parties {
            get {
                return ResourceManager.GetString("PDF_Fiche_parties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Forfait.
        /// </summary>
        public static string PDF_Forfait {
            get {
                return ResourceManager.GetString("PDF_Forfait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à F.
        /// </summary>
        public static string PDF_Forfait_Short {
            get {
                return ResourceManager.GetString("PDF_Forfait_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heure :.
        /// </summary>
        public static string PDF_Heure {
            get {
                return ResourceManager.GetString("PDF_Heure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à inconnu.
        /// </summary>
        public static string PDF_Inconnu {
            get {
                return ResourceManager.GetString("PDF_Inconnu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à J.
        /// </summary>
        public static string PDF_J {
            get {
                return ResourceManager.GetString("PDF_J", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce joueur n&apos;a aucune partie..
        /// </summary>
        public static string PDF_joueur_Sans_partie {
            get {
                return ResourceManager.GetString("PDF_joueur_Sans_partie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à JR1.
        /// </summary>
        public static string PDF_JR1 {
            get {
                return ResourceManager.GetString("PDF_JR1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à JR2.
        /// </summary>
        public static string PDF_JR2 {
            get {
                return ResourceManager.GetString("PDF_JR2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à M.
        /// </summary>
        public static string PDF_M {
            get {
                return ResourceManager.GetString("PDF_M", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manches.
        /// </summary>
        public static string PDF_manche {
            get {
                return ResourceManager.GetString("PDF_manche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partie.
        /// </summary>
        public static string PDF_partie {
            get {
                return ResourceManager.GetString("PDF_partie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à gagnée contre.
        /// </summary>
        public static string PDF_partie_Gagne {
            get {
                return ResourceManager.GetString("PDF_partie_Gagne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parties du licencié.
        /// </summary>
        public static string PDF_partie_licencie {
            get {
                return ResourceManager.GetString("PDF_partie_licencie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les parties non jouées ne comptent pas dans le bilan..
        /// </summary>
        public static string PDF_partie_Non_Joue {
            get {
                return ResourceManager.GetString("PDF_partie_Non_Joue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à non jouée contre.
        /// </summary>
        public static string PDF_partie_Pas_Joue {
            get {
                return ResourceManager.GetString("PDF_partie_Pas_Joue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à perdue contre.
        /// </summary>
        public static string PDF_partie_Perd {
            get {
                return ResourceManager.GetString("PDF_partie_Perd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à N° de licence :.
        /// </summary>
        public static string PDF_partieLicence_NoLicence {
            get {
                return ResourceManager.GetString("PDF_partieLicence_NoLicence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement :.
        /// </summary>
        public static string PDF_partieLicence_Place {
            get {
                return ResourceManager.GetString("PDF_partieLicence_Place", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Points :.
        /// </summary>
        public static string PDF_partieLicence_Points {
            get {
                return ResourceManager.GetString("PDF_partieLicence_Points", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partie terminée.
        /// </summary>
        public static string PDF_PartiTerminee {
            get {
                return ResourceManager.GetString("PDF_PartiTerminee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur.
        /// </summary>
        public static string PDF_Player {
            get {
                return ResourceManager.GetString("PDF_Player", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur 1.
        /// </summary>
        public static string PDF_Player_One {
            get {
                return ResourceManager.GetString("PDF_Player_One", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joueur 2.
        /// </summary>
        public static string PDF_Player_Two {
            get {
                return ResourceManager.GetString("PDF_Player_Two", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cat..
        /// </summary>
        public static string PDF_poule_Cat {
            get {
                return ResourceManager.GetString("PDF_poule_Cat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catégorie.
        /// </summary>
        public static string PDF_poule_Categorie {
            get {
                return ResourceManager.GetString("PDF_poule_Categorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clst.
        /// </summary>
        public static string PDF_poule_Clst {
            get {
                return ResourceManager.GetString("PDF_poule_Clst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Club.
        /// </summary>
        public static string PDF_poule_club {
            get {
                return ResourceManager.GetString("PDF_poule_club", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dossard.
        /// </summary>
        public static string PDF_poule_Dossard {
            get {
                return ResourceManager.GetString("PDF_poule_Dossard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Composition des poules.
        /// </summary>
        public static string PDF_poule_Footer {
            get {
                return ResourceManager.GetString("PDF_poule_Footer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Groupe.
        /// </summary>
        public static string PDF_poule_Groupe {
            get {
                return ResourceManager.GetString("PDF_poule_Groupe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heure.
        /// </summary>
        public static string PDF_poule_Heure {
            get {
                return ResourceManager.GetString("PDF_poule_Heure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lettre.
        /// </summary>
        public static string PDF_poule_Lettre {
            get {
                return ResourceManager.GetString("PDF_poule_Lettre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à N° club.
        /// </summary>
        public static string PDF_poule_Noclub {
            get {
                return ResourceManager.GetString("PDF_poule_Noclub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à N° licence.
        /// </summary>
        public static string PDF_poule_NoLicence {
            get {
                return ResourceManager.GetString("PDF_poule_NoLicence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom.
        /// </summary>
        public static string PDF_poule_Nom {
            get {
                return ResourceManager.GetString("PDF_poule_Nom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Points.
        /// </summary>
        public static string PDF_poule_Points {
            get {
                return ResourceManager.GetString("PDF_poule_Points", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Points tableau.
        /// </summary>
        public static string PDF_poule_Points_tableau {
            get {
                return ResourceManager.GetString("PDF_poule_Points_tableau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rang.
        /// </summary>
        public static string PDF_poule_Rang {
            get {
                return ResourceManager.GetString("PDF_poule_Rang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Place.
        /// </summary>
        public static string PDF_poule_Result_classement {
            get {
                return ResourceManager.GetString("PDF_poule_Result_classement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classement des poules.
        /// </summary>
        public static string PDF_poule_Result_classement_Footer {
            get {
                return ResourceManager.GetString("PDF_poule_Result_classement_Footer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultats des poules.
        /// </summary>
        public static string PDF_poule_Results_Footer {
            get {
                return ResourceManager.GetString("PDF_poule_Results_Footer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Table.
        /// </summary>
        public static string PDF_poule_Table {
            get {
                return ResourceManager.GetString("PDF_poule_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1er service G / D.
        /// </summary>
        public static string PDF_Premier_service_gauche_droite {
            get {
                return ResourceManager.GetString("PDF_Premier_service_gauche_droite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Imprimé le .
        /// </summary>
        public static string PDF_Print {
            get {
                return ResourceManager.GetString("PDF_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Classements de la poule introuvables..
        /// </summary>
        public static string PDF_Results_classementNotFound_Error {
            get {
                return ResourceManager.GetString("PDF_Results_classementNotFound_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nombre total de joueurs : {0}.
        /// </summary>
        public static string PDF_Results_Fichespartie_Nbjoueurs {
            get {
                return ResourceManager.GetString("PDF_Results_Fichespartie_Nbjoueurs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inscrits de la poule introuvables..
        /// </summary>
        public static string PDF_Results_inscriptionNotFound_Error {
            get {
                return ResourceManager.GetString("PDF_Results_inscriptionNotFound_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parties du tableau introuvables..
        /// </summary>
        public static string PDF_Results_tableaupartieNotFound_Error {
            get {
                return ResourceManager.GetString("PDF_Results_tableaupartieNotFound_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Signature.
        /// </summary>
        public static string PDF_Signature {
            get {
                return ResourceManager.GetString("PDF_Signature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Table :.
        /// </summary>
        public static string PDF_Table {
            get {
                return ResourceManager.GetString("PDF_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Total des points.
        /// </summary>
        public static string PDF_TotalPoints {
            get {
                return ResourceManager.GetString("PDF_TotalPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap RadioBoxFalse32 {
            get {
                return GetBitmap("RadioBoxFalse32.png");
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap RadioBoxTrue32 {
            get {
                return GetBitmap("RadioBoxTrue32.png");
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise à jour des données....
        /// </summary>
        public static string Refresh_Import {
            get {
                return ResourceManager.GetString("Refresh_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne {0} : licencié inscrit..
        /// </summary>
        public static string Result_Import_Licence {
            get {
                return ResourceManager.GetString("Result_Import_Licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ligne {0} : {1} {2} importé(e)..
        /// </summary>
        public static string Result_Import_Line {
            get {
                return ResourceManager.GetString("Result_Import_Line", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import terminé avec succès..
        /// </summary>
        public static string Succes_Import {
            get {
                return ResourceManager.GetString("Succes_Import", resourceCulture);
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
        ///   Recherche une chaîne localisée semblable à er.
        /// </summary>
        public static string tirage_poule_1er {
            get {
                return ResourceManager.GetString("tirage_poule_1er", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ème.
        /// </summary>
        public static string tirage_poule_Xeme {
            get {
                return ResourceManager.GetString("tirage_poule_Xeme", resourceCulture);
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
        ///   Recherche une chaîne localisée semblable à Apte.
        /// </summary>
        public static string TypeCertificat_A {
            get {
                return ResourceManager.GetString("TypeCertificat_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compétition.
        /// </summary>
        public static string TypeCertificat_C {
            get {
                return ResourceManager.GetString("TypeCertificat_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        public static string TypeCertificat_N {
            get {
                return ResourceManager.GetString("TypeCertificat_N", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Porté.
        /// </summary>
        public static string TypeCertificat_P {
            get {
                return ResourceManager.GetString("TypeCertificat_P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Université.
        /// </summary>
        public static string TypeCertificat_U {
            get {
                return ResourceManager.GetString("TypeCertificat_U", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La feuille Excel ne contient aucune donnée..
        /// </summary>
        public static string XLS_ExportDataTable_Empty {
            get {
                return ResourceManager.GetString("XLS_ExportDataTable_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier Excel ne contient aucune feuille..
        /// </summary>
        public static string XLS_Sheet_NotFound {
            get {
                return ResourceManager.GetString("XLS_Sheet_NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Feuille « {0} » introuvable dans le modèle..
        /// </summary>
        public static string XLS_SheetName_NotFound {
            get {
                return ResourceManager.GetString("XLS_SheetName_NotFound", resourceCulture);
            }
        }
    }
}
