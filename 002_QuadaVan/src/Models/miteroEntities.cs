namespace QuadaVan.Models
{
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    /// <summary>
    /// One unit of work over the whole model. It tracks every entity it loads or is given, and
    /// changes reach the database only when SaveChanges is called on this instance. An
    /// ObjectContext is built for use by one thread at a time, so keep one instance per operation
    /// rather than sharing it.
    /// </summary>
    public class miteroEntities : ObjectContext
    {
        /// <summary>
        /// These fields stay null until the matching property is first read. No code resets them
        /// afterwards.
        /// </summary>
        private ObjectSet<bareme> _baremes;
        private ObjectSet<bareme_detail> _bareme_detail;
        private ObjectSet<cat> _cats;
        private ObjectSet<cat_age_group> _cat_age_group;
        private ObjectSet<cat_sport> _cat_sport;
        private ObjectSet<categorie_epreuve> _categorie_epreuve;
        private ObjectSet<cellule_pot> _cellule_pot;
        private ObjectSet<classement> _classements;
        private ObjectSet<club> _clubs;
        private ObjectSet<division> _divisions;
        private ObjectSet<epreuve> _epreuves;
        private ObjectSet<grille_detail> _grille_detail;
        private ObjectSet<grille_rencontre> _grille_rencontre;
        private ObjectSet<inscription> _inscriptions;
        private ObjectSet<joueur> _joueurs;
        private ObjectSet<licencie> _licencies;
        private ObjectSet<ligne_pot> _ligne_pot;
        private ObjectSet<manche> _manches;
        private ObjectSet<niveau> _niveaux;
        private ObjectSet<niveau_ref> _niveau_ref;
        private ObjectSet<organisme> _organismes;
        private ObjectSet<package> _packages;
        private ObjectSet<parametre> _parametres;
        private ObjectSet<partie> _parties;
        private ObjectSet<partie_ref> _partie_ref;
        private ObjectSet<pot> _pots;
        private ObjectSet<pot_tableau> _pot_tableau;
        private ObjectSet<poule> _poules;
        private ObjectSet<securite> _securites;
        private ObjectSet<tableau> _tableaux;
        private ObjectSet<tableau_partie> _tableau_partie;
        private ObjectSet<tableau_ref> _tableau_ref;
        private ObjectSet<tirage> _tirages;
        private ObjectSet<tour> _tours;
        private ObjectSet<type_classement> _type_classement;
        private ObjectSet<user_tab> _user_tab;
    
        #region Constructeurs
        /// <summary>
        /// Initialise a new miteroEntities object using the connection string found in the 'miteroEntities' section of the application configuration file.
        /// </summary>
        public miteroEntities() : base("name=miteroEntities", "miteroEntities")
        {
            // Lazy loading makes navigation properties run a query the first time they are read.
            // The context must still be undisposed at that point. Touching a navigation property
            // for each item of a list costs one query per item.
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialise a new miteroEntities object.
        /// </summary>
        public miteroEntities(string connectionString) : base(connectionString, "miteroEntities")
        {
            // The string may be a "name=..." reference into the configuration file or a full
            // EntityClient connection string with metadata, provider and provider connection
            // string. Lazy loading is set again here, so a new constructor must also set it to
            // behave like the others.
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialise a new miteroEntities object.
        /// </summary>
        public miteroEntities(EntityConnection connection) : base(connection, "miteroEntities")
        {
            // The caller supplies and keeps ownership of this connection, so disposing the context
            // leaves it to the caller to close. Its metadata must describe the "miteroEntities"
            // container named as the second argument.
            ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion
        #region ObjectSet Properties

        /// <summary>
        /// Collection EntitySet<bareme>
        /// </summary>
        public ObjectSet<bareme> baremes
        {
            get
            {
                // Each set is created on first read and then reused for the life of this context.
                // Creating it does not touch the database. The check and assignment take no lock,
                // which relies on single-thread use of the context.
                if ((_baremes == null))
                {
                    // The string is the entity set name inside the "miteroEntities" container, not
                    // the property name. A mismatch compiles but fails at runtime when the set is
                    // created.
                    _baremes = base.CreateObjectSet<bareme>("baremes");
                }
                // The returned set is an IQueryable, and nothing is read until it is enumerated.
                // With the default merge option, rows matching entities already tracked by this
                // context do not overwrite their in-memory values. A second query can therefore
                // return stale data for entities loaded earlier.
                return _baremes;
            }
        }

        /// <summary>
        /// Collection EntitySet<bareme_detail>
        /// </summary>
        public ObjectSet<bareme_detail> bareme_detail
        {
            get
            {
                if ((_bareme_detail == null))
                {
                    // The set name equals the singular type name. Keep it identical to the string
                    // passed to AddObject in AddTobareme_detail.
                    _bareme_detail = base.CreateObjectSet<bareme_detail>("bareme_detail");
                }
                return _bareme_detail;
            }
        }

        /// <summary>
        /// Collection EntitySet<cat>
        /// </summary>
        public ObjectSet<cat> cats
        {
            get
            {
                if ((_cats == null))
                {
                    // The set name is plural here, unlike several sets below whose name equals the
                    // type name.
                    _cats = base.CreateObjectSet<cat>("cats");
                }
                return _cats;
            }
        }

        /// <summary>
        /// Collection EntitySet<cat_age_group>
        /// </summary>
        public ObjectSet<cat_age_group> cat_age_group
        {
            get
            {
                if ((_cat_age_group == null))
                {
                    _cat_age_group = base.CreateObjectSet<cat_age_group>("cat_age_group");
                }
                return _cat_age_group;
            }
        }

        /// <summary>
        /// Collection EntitySet<cat_sport>
        /// </summary>
        public ObjectSet<cat_sport> cat_sport
        {
            get
            {
                if ((_cat_sport == null))
                {
                    _cat_sport = base.CreateObjectSet<cat_sport>("cat_sport");
                }
                return _cat_sport;
            }
        }

        /// <summary>
        /// Collection EntitySet<categorie_epreuve>
        /// </summary>
        public ObjectSet<categorie_epreuve> categorie_epreuve
        {
            get
            {
                if ((_categorie_epreuve == null))
                {
                    // The set name equals the type name. AddTocategorie_epreuve must use the same
                    // string.
                    _categorie_epreuve = base.CreateObjectSet<categorie_epreuve>("categorie_epreuve");
                }
                return _categorie_epreuve;
            }
        }

        /// <summary>
        /// Collection EntitySet<cellule_pot>
        /// </summary>
        public ObjectSet<cellule_pot> cellule_pot
        {
            get
            {
                if ((_cellule_pot == null))
                {
                    _cellule_pot = base.CreateObjectSet<cellule_pot>("cellule_pot");
                }
                return _cellule_pot;
            }
        }

        /// <summary>
        /// Collection EntitySet<classement>
        /// </summary>
        public ObjectSet<classement> classements
        {
            get
            {
                if ((_classements == null))
                {
                    _classements = base.CreateObjectSet<classement>("classements");
                }
                return _classements;
            }
        }

        /// <summary>
        /// Collection EntitySet<club>
        /// </summary>
        public ObjectSet<club> clubs
        {
            get
            {
                if ((_clubs == null))
                {
                    _clubs = base.CreateObjectSet<club>("clubs");
                }
                return _clubs;
            }
        }

        /// <summary>
        /// Collection EntitySet<division>
        /// </summary>
        public ObjectSet<division> divisions
        {
            get
            {
                if ((_divisions == null))
                {
                    _divisions = base.CreateObjectSet<division>("divisions");
                }
                return _divisions;
            }
        }

        /// <summary>
        /// Collection EntitySet<epreuve>
        /// </summary>
        public ObjectSet<epreuve> epreuves
        {
            get
            {
                if ((_epreuves == null))
                {
                    _epreuves = base.CreateObjectSet<epreuve>("epreuves");
                }
                return _epreuves;
            }
        }

        /// <summary>
        /// Collection EntitySet<grille_detail>
        /// </summary>
        public ObjectSet<grille_detail> grille_detail
        {
            get
            {
                if ((_grille_detail == null))
                {
                    _grille_detail = base.CreateObjectSet<grille_detail>("grille_detail");
                }
                return _grille_detail;
            }
        }

        /// <summary>
        /// Collection EntitySet<grille_rencontre>
        /// </summary>
        public ObjectSet<grille_rencontre> grille_rencontre
        {
            get
            {
                if ((_grille_rencontre == null))
                {
                    _grille_rencontre = base.CreateObjectSet<grille_rencontre>("grille_rencontre");
                }
                return _grille_rencontre;
            }
        }

        /// <summary>
        /// Collection EntitySet<inscription>
        /// </summary>
        public ObjectSet<inscription> inscriptions
        {
            get
            {
                if ((_inscriptions == null))
                {
                    // Queries on this set return entities tracked by this context, so edits to
                    // them are saved by the next SaveChanges on the same instance.
                    _inscriptions = base.CreateObjectSet<inscription>("inscriptions");
                }
                return _inscriptions;
            }
        }

        /// <summary>
        /// Collection EntitySet<joueur>
        /// </summary>
        public ObjectSet<joueur> joueurs
        {
            get
            {
                if ((_joueurs == null))
                {
                    // Entities read from this set stay attached to this context. Their lazy
                    // navigation properties query through its connection until it is disposed.
                    _joueurs = base.CreateObjectSet<joueur>("joueurs");
                }
                return _joueurs;
            }
        }

        /// <summary>
        /// Collection EntitySet<licencie>
        /// </summary>
        public ObjectSet<licencie> licencies
        {
            get
            {
                if ((_licencies == null))
                {
                    _licencies = base.CreateObjectSet<licencie>("licencies");
                }
                return _licencies;
            }
        }

        /// <summary>
        /// Collection EntitySet<ligne_pot>
        /// </summary>
        public ObjectSet<ligne_pot> ligne_pot
        {
            get
            {
                if ((_ligne_pot == null))
                {
                    _ligne_pot = base.CreateObjectSet<ligne_pot>("ligne_pot");
                }
                return _ligne_pot;
            }
        }

        /// <summary>
        /// Collection EntitySet<manche>
        /// </summary>
        public ObjectSet<manche> manches
        {
            get
            {
                if ((_manches == null))
                {
                    _manches = base.CreateObjectSet<manche>("manches");
                }
                return _manches;
            }
        }

        /// <summary>
        /// Collection EntitySet<niveau>
        /// </summary>
        public ObjectSet<niveau> niveaux
        {
            get
            {
                if ((_niveaux == null))
                {
                    // The set name uses the irregular plural "niveaux", so it cannot be derived
                    // from the type name by adding an s.
                    _niveaux = base.CreateObjectSet<niveau>("niveaux");
                }
                return _niveaux;
            }
        }

        /// <summary>
        /// Collection EntitySet<niveau_ref>
        /// </summary>
        public ObjectSet<niveau_ref> niveau_ref
        {
            get
            {
                if ((_niveau_ref == null))
                {
                    _niveau_ref = base.CreateObjectSet<niveau_ref>("niveau_ref");
                }
                return _niveau_ref;
            }
        }

        /// <summary>
        /// Collection EntitySet<organisme>
        /// </summary>
        public ObjectSet<organisme> organismes
        {
            get
            {
                if ((_organismes == null))
                {
                    _organismes = base.CreateObjectSet<organisme>("organismes");
                }
                return _organismes;
            }
        }

        /// <summary>
        /// Collection EntitySet<package>
        /// </summary>
        public ObjectSet<package> packages
        {
            get
            {
                if ((_packages == null))
                {
                    _packages = base.CreateObjectSet<package>("packages");
                }
                return _packages;
            }
        }

        /// <summary>
        /// Collection EntitySet<parametre>
        /// </summary>
        public ObjectSet<parametre> parametres
        {
            get
            {
                if ((_parametres == null))
                {
                    // Results read from this set are cached in the context after the first query.
                    // Values changed in the database by others are not picked up by a later query
                    // under the default merge option.
                    _parametres = base.CreateObjectSet<parametre>("parametres");
                }
                return _parametres;
            }
        }

        /// <summary>
        /// Collection EntitySet<partie>
        /// </summary>
        public ObjectSet<partie> parties
        {
            get
            {
                if ((_parties == null))
                {
                    _parties = base.CreateObjectSet<partie>("parties");
                }
                return _parties;
            }
        }

        /// <summary>
        /// Collection EntitySet<partie_ref>
        /// </summary>
        public ObjectSet<partie_ref> partie_ref
        {
            get
            {
                if ((_partie_ref == null))
                {
                    _partie_ref = base.CreateObjectSet<partie_ref>("partie_ref");
                }
                return _partie_ref;
            }
        }

        /// <summary>
        /// Collection EntitySet<pot>
        /// </summary>
        public ObjectSet<pot> pots
        {
            get
            {
                if ((_pots == null))
                {
                    _pots = base.CreateObjectSet<pot>("pots");
                }
                return _pots;
            }
        }

        /// <summary>
        /// Collection EntitySet<pot_tableau>
        /// </summary>
        public ObjectSet<pot_tableau> pot_tableau
        {
            get
            {
                if ((_pot_tableau == null))
                {
                    _pot_tableau = base.CreateObjectSet<pot_tableau>("pot_tableau");
                }
                return _pot_tableau;
            }
        }

        /// <summary>
        /// Collection EntitySet<poule>
        /// </summary>
        public ObjectSet<poule> poules
        {
            get
            {
                if ((_poules == null))
                {
                    _poules = base.CreateObjectSet<poule>("poules");
                }
                return _poules;
            }
        }

        /// <summary>
        /// Collection EntitySet<securite>
        /// </summary>
        public ObjectSet<securite> securites
        {
            get
            {
                if ((_securites == null))
                {
                    // As with every set here, the entity set name must exist in the
                    // "miteroEntities" container of the model metadata.
                    _securites = base.CreateObjectSet<securite>("securites");
                }
                return _securites;
            }
        }

        /// <summary>
        /// Collection EntitySet<tableau>
        /// </summary>
        public ObjectSet<tableau> tableaux
        {
            get
            {
                if ((_tableaux == null))
                {
                    // The set name is the irregular plural "tableaux", while tableau_partie and
                    // tableau_ref keep the singular form.
                    _tableaux = base.CreateObjectSet<tableau>("tableaux");
                }
                return _tableaux;
            }
        }

        /// <summary>
        /// Collection EntitySet<tableau_partie>
        /// </summary>
        public ObjectSet<tableau_partie> tableau_partie
        {
            get
            {
                if ((_tableau_partie == null))
                {
                    _tableau_partie = base.CreateObjectSet<tableau_partie>("tableau_partie");
                }
                return _tableau_partie;
            }
        }

        /// <summary>
        /// Collection EntitySet<tableau_ref>
        /// </summary>
        public ObjectSet<tableau_ref> tableau_ref
        {
            get
            {
                if ((_tableau_ref == null))
                {
                    _tableau_ref = base.CreateObjectSet<tableau_ref>("tableau_ref");
                }
                return _tableau_ref;
            }
        }

        /// <summary>
        /// Collection EntitySet<tirage>
        /// </summary>
        public ObjectSet<tirage> tirages
        {
            get
            {
                if ((_tirages == null))
                {
                    // The set object is created once per context. A new context builds its own set
                    // and tracks its own entities independently.
                    _tirages = base.CreateObjectSet<tirage>("tirages");
                }
                return _tirages;
            }
        }

        /// <summary>
        /// Collection EntitySet<tour>
        /// </summary>
        public ObjectSet<tour> tours
        {
            get
            {
                if ((_tours == null))
                {
                    _tours = base.CreateObjectSet<tour>("tours");
                }
                return _tours;
            }
        }

        /// <summary>
        /// Collection EntitySet<type_classement>
        /// </summary>
        public ObjectSet<type_classement> type_classement
        {
            get
            {
                if ((_type_classement == null))
                {
                    // The set name stays singular although classements, for the classement type,
                    // is plural.
                    _type_classement = base.CreateObjectSet<type_classement>("type_classement");
                }
                return _type_classement;
            }
        }

        /// <summary>
        /// Collection EntitySet<user_tab>
        /// </summary>
        public ObjectSet<user_tab> user_tab
        {
            get
            {
                if ((_user_tab == null))
                {
                    // The set name equals the type name. AddTouser_tab must pass the same string.
                    _user_tab = base.CreateObjectSet<user_tab>("user_tab");
                }
                return _user_tab;
            }
        }

        #endregion
        #region AddTo Method

        /// <summary>
        /// Deprecated Method for adding a new object to the baremes EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTobaremes(bareme bareme)
        {
            // AddObject puts the entity in the Added state under the "baremes" set, and the INSERT
            // only happens at SaveChanges. Related entities reachable through its navigation
            // properties that this context does not yet track are added with it. The effect
            // matches calling AddObject on the baremes property.
            base.AddObject("baremes", bareme);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the bareme_detail EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTobareme_detail(bareme_detail bareme_detail)
        {
            base.AddObject("bareme_detail", bareme_detail);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the cats EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTocats(cat cat)
        {
            // The set name is "cats" while the entity type is cat, and it must stay equal to the
            // string used by the cats property.
            base.AddObject("cats", cat);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the cat_age_group EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTocat_age_group(cat_age_group cat_age_group)
        {
            base.AddObject("cat_age_group", cat_age_group);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the cat_sport EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTocat_sport(cat_sport cat_sport)
        {
            base.AddObject("cat_sport", cat_sport);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the categorie_epreuve EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTocategorie_epreuve(categorie_epreuve categorie_epreuve)
        {
            base.AddObject("categorie_epreuve", categorie_epreuve);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the cellule_pot EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTocellule_pot(cellule_pot cellule_pot)
        {
            base.AddObject("cellule_pot", cellule_pot);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the classements EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToclassements(classement classement)
        {
            base.AddObject("classements", classement);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the clubs EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToclubs(club club)
        {
            base.AddObject("clubs", club);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the divisions EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTodivisions(division division)
        {
            base.AddObject("divisions", division);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the epreuves EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToepreuves(epreuve epreuve)
        {
            base.AddObject("epreuves", epreuve);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the grille_detail EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTogrille_detail(grille_detail grille_detail)
        {
            base.AddObject("grille_detail", grille_detail);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the grille_rencontre EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTogrille_rencontre(grille_rencontre grille_rencontre)
        {
            base.AddObject("grille_rencontre", grille_rencontre);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the inscriptions EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToinscriptions(inscription inscription)
        {
            // The entity is only queued as Added, and the INSERT happens at SaveChanges. Related
            // objects reachable through its navigation properties that this context does not track
            // yet are queued too.
            base.AddObject("inscriptions", inscription);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the joueurs EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTojoueurs(joueur joueur)
        {
            // The entity is added under "joueurs", which must match the set used by the joueurs
            // property, or the insert targets no known set.
            base.AddObject("joueurs", joueur);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the licencies EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTolicencies(licencie licencie)
        {
            // The string must stay equal to the one in the licencies property, since both refer to
            // the same entity set.
            base.AddObject("licencies", licencie);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the ligne_pot EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToligne_pot(ligne_pot ligne_pot)
        {
            base.AddObject("ligne_pot", ligne_pot);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the manches EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTomanches(manche manche)
        {
            base.AddObject("manches", manche);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the niveaux EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToniveaux(niveau niveau)
        {
            // "niveaux" must match the irregular plural used by the niveaux property.
            base.AddObject("niveaux", niveau);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the niveau_ref EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToniveau_ref(niveau_ref niveau_ref)
        {
            base.AddObject("niveau_ref", niveau_ref);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the organismes EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToorganismes(organisme organisme)
        {
            base.AddObject("organismes", organisme);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the packages EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTopackages(package package)
        {
            base.AddObject("packages", package);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the parametres EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToparametres(parametre parametre)
        {
            base.AddObject("parametres", parametre);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the parties EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddToparties(partie partie)
        {
            // The entity is added under "parties". A related tableau_partie or partie_ref
            // reachable from it and not yet tracked is added in the same call.
            base.AddObject("parties", partie);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the partie_ref EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTopartie_ref(partie_ref partie_ref)
        {
            base.AddObject("partie_ref", partie_ref);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the pots EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTopots(pot pot)
        {
            base.AddObject("pots", pot);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the pot_tableau EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTopot_tableau(pot_tableau pot_tableau)
        {
            // The string must stay equal to the one in the pot_tableau property.
            base.AddObject("pot_tableau", pot_tableau);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the poules EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTopoules(poule poule)
        {
            base.AddObject("poules", poule);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the securites EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTosecurites(securite securite)
        {
            base.AddObject("securites", securite);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the tableaux EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTotableaux(tableau tableau)
        {
            // "tableaux" must match the irregular plural used by the tableaux property.
            base.AddObject("tableaux", tableau);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the tableau_partie EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTotableau_partie(tableau_partie tableau_partie)
        {
            // The string must stay equal to the one in the tableau_partie property.
            base.AddObject("tableau_partie", tableau_partie);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the tableau_ref EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTotableau_ref(tableau_ref tableau_ref)
        {
            base.AddObject("tableau_ref", tableau_ref);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the tirages EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTotirages(tirage tirage)
        {
            base.AddObject("tirages", tirage);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the tours EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTotours(tour tour)
        {
            base.AddObject("tours", tour);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the type_classement EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTotype_classement(type_classement type_classement)
        {
            // The set name is singular here, as in the type_classement property.
            base.AddObject("type_classement", type_classement);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the user_tab EntitySet. Consider using the .Add method of the associated ObjectSet<T> property instead.
        /// </summary>
        public void AddTouser_tab(user_tab user_tab)
        {
            // The entity becomes Added only in this context's state manager. Nothing is written
            // until SaveChanges, and discarding the context drops it.
            base.AddObject("user_tab", user_tab);
        }

        #endregion
    }
}
