/*
 * Hands out new primary-key values for nineteen entity tables by counting downward from the
 * smallest key already stored in each table. InitializeIDs reads the minimum of each table's ID
 * column into its own nullable counter. Each Get method then decrements its counter under one
 * shared lock and returns the new value, so every value it returns lies below the minimum the
 * counter was seeded from. A counter that is still null makes its getter call InitializeIDs first,
 * so callers can use the getters without seeding them explicitly. Calling InitializeIDs again
 * reseeds all counters from the database as it stands at that moment.
 */
using System;
using System.Linq;
using QuadaVan.Commons;

namespace QuadaVan.Services
{
    public static class IdentityService
    {
        /// <summary>
        /// One lock is shared by all getters, so issuing any ID waits on the issuing of every
        /// other. C# lock is reentrant on the same thread, so a getter can call InitializeIDs and
        /// then itself while still holding the lock.
        /// </summary>
        static readonly object lockID = new object();
        /// <summary>
        /// Each counter holds the last value handed out, or the seeded minimum before the first
        /// call. Null means not yet seeded, which is the state when the type is loaded.
        /// </summary>
        static Nullable<long> IdNiveau;
        static Nullable<long> IdPartie;
        static Nullable<long> IdManche;
        static Nullable<long> IdTableauPartie;
        static Nullable<long> IdTableau;
        static Nullable<long> IdTour;
        static Nullable<long> IdLicencie;
        static Nullable<long> IdInscription;
        static Nullable<long> IdJoueur;
        static Nullable<long> IdPoule;
        static Nullable<long> IdClassement;
        static Nullable<long> IdDivision;
        static Nullable<long> IdTirage;
        static Nullable<long> IdEpreuve;
        static Nullable<long> IdCategorie;
        static Nullable<long> IdClub;
        static Nullable<long> IdPot;
        static Nullable<long> IdLigne;
        static Nullable<long> IdCellulePot;

        /// <summary>
        /// Seeds every counter in one pass, each from its own table. It returns WorkDoneNoData.OK
        /// on success, or a DAO_ERROR result carrying the innermost exception's message, so
        /// failures come back through the return value and are not thrown.
        /// </summary>
        public static WorkDoneNoData InitializeIDs()
        {
            var ctx = ContextManager.GetDbContext();
            try
            {
                // DefaultIfEmpty supplies Constant.ID_VALEUR_BASE when the table has no rows, so
                // Min always has at least one element. For example, rows with IDs -2, 7 and 10
                // seed -2, and the first GetNiveauID call then returns -3.
                IdNiveau        = ctx.niveaux.Select(niv => niv.NIV_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdPartie        = ctx.parties.Select(p => p.PARTI_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdManche        = ctx.manches.Select(m => m.MANCH_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                // This counter is seeded from the TABPART_ID_TABLEAU column of tableau_partie.
                IdTableauPartie = ctx.tableau_partie.Select(t => t.TABPART_ID_TABLEAU).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdTableau       = ctx.tableaux.Select(tab => tab.TAB_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdTour          = ctx.tours.Select(tour => tour.TOUR_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdLicencie      = ctx.licencies.Select(lic => lic.LIC_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdInscription   = ctx.inscriptions.Select(insc => insc.INSC_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdJoueur        = ctx.joueurs.Select(jou => jou.JOUE_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdPoule         = ctx.poules.Select(poule => poule.POUL_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdClassement    = ctx.classements.Select(clst => clst.CLST_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdDivision      = ctx.divisions.Select(div => div.DIV_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdTirage        = ctx.tirages.Select(tir => tir.TIRAGE_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdEpreuve       = ctx.epreuves.Select(eprv => eprv.EPRV_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdCategorie     = ctx.cats.Select(cat => cat.CAT_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdClub          = ctx.clubs.Select(clu => clu.CLUB_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdPot           = ctx.pots.Select(pot => pot.POT_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdLigne         = ctx.ligne_pot.Select(ligne => ligne.LIGNE_POT_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                IdCellulePot    = ctx.cellule_pot.Select(cell => cell.CELLULE_ID).DefaultIfEmpty(Constant.ID_VALEUR_BASE).Min();
                // Reached only if all nineteen queries complete without throwing.
                return WorkDoneNoData.OK;
            }
            catch (Exception e)
            {
                // If a query throws part-way through, the counters assigned earlier in the try
                // already hold their new values, and the rest keep whatever they held before.
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Returns the next niveau ID by decrementing IdNiveau and returning it, seeding first when
        /// the counter is null. The other eighteen getters repeat this pattern, each for its own
        /// counter.
        /// </summary>
        public static long GetNiveauID()
        {
            lock (lockID)
            {
                // A null counter means InitializeIDs has not yet given it a value.
                if (IdNiveau.HasValue)
                {
                    // The HasValue check above keeps this lifted nullable subtraction from
                    // producing null.
                    IdNiveau = IdNiveau - 1;
                    return IdNiveau.Value;
                }
                // Seeding assigns all nineteen counters, not only IdNiveau, and its returned
                // status is not read here. It runs inside lockID, so no other getter can run while
                // the counters are being reassigned.
                InitializeIDs();
                // The recursive call re-enters the lock already held and takes the decrement
                // branch once IdNiveau has been set.
                return GetNiveauID();
            }
        }

        /// <summary>
        /// For example, if the smallest PARTI_ID is 1, successive calls return 0, -1, -2 and so on
        /// until the counters are reseeded.
        /// </summary>
        public static long GetPartieID()
        {
            lock (lockID)
            {
                if (IdPartie.HasValue)
                {
                    IdPartie = IdPartie - 1;
                    return IdPartie.Value;
                }
                InitializeIDs();
                return GetPartieID();
            }
        }

        public static long GetMancheID()
        {
            lock (lockID)
            {
                if (IdManche.HasValue)
                {
                    IdManche = IdManche - 1;
                    return IdManche.Value;
                }
                InitializeIDs();
                return GetMancheID();
            }
        }

        /// <summary>
        /// Hands out IDs that count down from the seeded TABPART_ID_TABLEAU minimum, independently
        /// of the tableaux counter in GetTableauID.
        /// </summary>
        public static long GetTableauPartieID()
        {
            lock (lockID)
            {
                if (IdTableauPartie.HasValue)
                {
                    IdTableauPartie = IdTableauPartie - 1;
                    return IdTableauPartie.Value;
                }
                InitializeIDs();
                return GetTableauPartieID();
            }
        }

        public static long GetTableauID()
        {
            lock (lockID)
            {
                if (IdTableau.HasValue)
                {
                    IdTableau = IdTableau - 1;
                    return IdTableau.Value;
                }
                InitializeIDs();
                return GetTableauID();
            }
        }

        /// <summary>
        /// From here the getter names use the GetId form, but they behave exactly like the getters
        /// above.
        /// </summary>
        public static long GetIdTour()
        {
            lock (lockID)
            {
                if (IdTour.HasValue)
                {
                    IdTour = IdTour - 1;
                    return IdTour.Value;
                }
                InitializeIDs();
                return GetIdTour();
            }
        }
        
        /// <summary>
        /// Two threads asking for licencie IDs at once get distinct values, because the read,
        /// decrement and write all happen under lockID.
        /// </summary>
        public static long GetIdLicencie()
        {
            lock (lockID)
            {
                if (IdLicencie.HasValue)
                {
                    IdLicencie = IdLicencie - 1;
                    return IdLicencie.Value;
                }
                InitializeIDs();
                return GetIdLicencie();
            }
        }     
        
        public static long GetIdInscription()
        {
            lock (lockID)
            {
                if (IdInscription.HasValue)
                {
                    IdInscription = IdInscription - 1;
                    return IdInscription.Value;
                }
                InitializeIDs();
                return GetIdInscription();
            }
        }

        /// <summary>
        /// Rows inserted with keys that did not come from this counter affect it only at the next
        /// seeding.
        /// </summary>
        public static long GetIdJoueur()
        {
            lock (lockID)
            {
                if (IdJoueur.HasValue)
                {
                    IdJoueur = IdJoueur - 1;
                    return IdJoueur.Value;
                }
                InitializeIDs();
                return GetIdJoueur();
            }
        }

        public static long GetIdPoule()
        {
            lock (lockID)
            {
                if (IdPoule.HasValue)
                {
                    IdPoule = IdPoule - 1;
                    return IdPoule.Value;
                }
                InitializeIDs();
                return GetIdPoule();
            }
        }

        /// <summary>
        /// Same decrement-then-return pattern, so the first call after seeding already returns one
        /// below the table minimum.
        /// </summary>
        public static long GetIdClassement()
        {
            lock (lockID)
            {
                if (IdClassement.HasValue)
                {
                    IdClassement = IdClassement - 1;
                    return IdClassement.Value;
                }
                InitializeIDs();
                return GetIdClassement();
            }
        }

        public static long GetIdDivision()
        {
            lock (lockID)
            {
                if (IdDivision.HasValue)
                {
                    IdDivision = IdDivision - 1;
                    return IdDivision.Value;
                }
                InitializeIDs();
                return GetIdDivision();
            }
        }

        /// <summary>
        /// Counters are independent: drawing a tirage ID leaves every other counter unchanged.
        /// </summary>
        public static long GetIdTirage()
        {
            lock (lockID)
            {
                if (IdTirage.HasValue)
                {
                    IdTirage = IdTirage - 1;
                    return IdTirage.Value;
                }
                InitializeIDs();
                return GetIdTirage();
            }
        }

        public static long GetIdEpreuve()
        {
            lock (lockID)
            {
                if (IdEpreuve.HasValue)
                {
                    IdEpreuve = IdEpreuve - 1;
                    return IdEpreuve.Value;
                }
                InitializeIDs();
                return GetIdEpreuve();
            }
        }

        /// <summary>
        /// The seed comes from CAT_ID of the cats table, or from Constant.ID_VALEUR_BASE when that
        /// table is empty.
        /// </summary>
        public static long GetIdCategorie()
        {
            lock (lockID)
            {
                if (IdCategorie.HasValue)
                {
                    IdCategorie = IdCategorie - 1;
                    return IdCategorie.Value;
                }
                InitializeIDs();
                return GetIdCategorie();
            }
        }

        public static long GetIdClub()
        {
            lock (lockID)
            {
                if (IdClub.HasValue)
                {
                    IdClub = IdClub - 1;
                    return IdClub.Value;
                }
                InitializeIDs();
                return GetIdClub();
            }
        }

        /// <summary>
        /// Draws from its own counter, which is separate from the ligne_pot and cellule_pot
        /// counters used by the two getters below.
        /// </summary>
        public static long GetIdPot()
        {
            lock (lockID)
            {
                if (IdPot.HasValue)
                {
                    IdPot = IdPot - 1;
                    return IdPot.Value;
                }
                InitializeIDs();
                return GetIdPot();
            }
        }

        public static long GetIdLigne()
        {
            lock (lockID)
            {
                if (IdLigne.HasValue)
                {
                    IdLigne = IdLigne - 1;
                    return IdLigne.Value;
                }
                InitializeIDs();
                return GetIdLigne();
            }
        }

        /// <summary>
        /// This is the last counter; like the others, it is seeded by the same single InitializeIDs
        /// pass.
        /// </summary>
        public static long GetIdCellulePot()
        {
            lock (lockID)
            {
                if (IdCellulePot.HasValue)
                {
                    // C# long arithmetic is unchecked by default, so decrementing long.MinValue
                    // here would wrap to long.MaxValue rather than throw.
                    IdCellulePot = IdCellulePot - 1;
                    return IdCellulePot.Value;
                }
                // Any getter's first call reseeds all counters, including ones that other getters
                // have already been decrementing.
                InitializeIDs();
                return GetIdCellulePot();
            }
        }
    }
}
