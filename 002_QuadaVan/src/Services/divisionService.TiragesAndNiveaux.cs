using QuadaVan.Models;
using QuadaVan.Commons;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;

namespace QuadaVan.Services
{
    /// <summary>
    /// Provides services for managing competition divisions and related entities.
    /// </summary>
    public static partial class divisionService
        
    {

        #region tirage

        /// <summary>
        /// Gets all tirages associated with a specific table.
        /// </summary>
        /// <param name="bdd">The database context.</param>
        /// <param name="idtableau">The identifier of the table.</param>
        /// <returns>  All the tirages associated with a specified table.</returns>
        public static WorkDone<IEnumerable<tirage>> GetAlltirageOftableau(miteroEntities bdd, long idtableau)
        {
            WorkDone<IEnumerable<tirage>> tirages;

            try
            {
                // The query is deferred and runs when the caller enumerates Data, so database
                // errors raised at that point are not caught by this try.
                var result = bdd.tirages.Where(tir => tir.TAB_ID == idtableau);
                return WorkDone<IEnumerable<tirage>>.BuildOk(result);
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<tirage>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }

        }


        /// <summary>
        /// Deletes a specified tirage from the database.
        /// </summary>
        /// <param name="bdd">The database context.</param>
        /// <param name="tirage">The target tirage to delete from the context database.</param>
        /// <returns> Returns us a message of processing when ended. </returns>
        public static WorkDoneNoData Deletetirage(miteroEntities bdd, tirage tirage)
        {
            // ApplicationException maps to SERVICE_ERROR, UpdateException to DAO_ERROR, and any
            // other exception to GENERIC_ERROR. GetBaseException reports the innermost message.
            try
            {
                if (tirage != null && bdd.tirages != null)
                {
                    // A tirage no longer in the database is not an error: the method returns OK
                    // without deleting anything.
                    if (bdd.tirages.FirstOrDefault(t => t.TIRAGE_ID == tirage.TIRAGE_ID) != null)                  
                    {
                        // DeleteObject requires the tirage to be tracked by this context.
                        bdd.tirages.DeleteObject(tirage);                      
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;
                }
                else
                {
                    throw new ApplicationException(Resources.Error_manche_Not_Found);
                }
            }
            catch (ApplicationException ae)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);

            }
            catch (UpdateException ue)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ue.GetBaseException().Message);
            }

            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }


        /// <summary>
        /// Deletes all tirages of a specified table's identifier.
        /// </summary>
        /// <param name="bdd">The database context.</param>
        /// <param name="tabID">The table's Identificator whose tirages are to be deleted.</param>
        /// <returns>Returns us a message of processing when ended.</returns>
        public static WorkDoneNoData DeletetirageOfTableau(miteroEntities bdd, long tabID)
        {
            try
            {

                WorkDone<IEnumerable<tirage>> tirages = GetAlltirageOftableau(bdd, tabID);

                if (tirages.IsOk)
                {
                    // A list snapshot is taken so that deleting and saving do not happen while the
                    // query is being enumerated.
                    List<tirage> tirageList = tirages.Data.ToList();
                    foreach (var tirage in tirageList)
                    {
                        if (tirage != null)
                        {
                            // First throws when no row matches, which ends in GENERIC_ERROR.
                            // Tirages already deleted stay deleted, because each one is saved
                            // separately.
                            if (bdd.tirages.First(t => t.TIRAGE_ID == tirage.TIRAGE_ID) != null)
                            {
                                bdd.tirages.DeleteObject(tirage);
                                bdd.SaveChanges();
                            }
                        }
                        else
                        {
                            throw new ApplicationException(Resources.Error_manche_Not_Found);
                        }
                    }
                }

                return WorkDoneNoData.OK;
            }
            catch (ApplicationException ae)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);

            }
            catch (UpdateException ue)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ue.GetBaseException().Message);
            }

            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }

        #endregion

        #region niveau

 
        /// <summary>
        /// Deletes a specified niveau from the database.
        /// </summary>
        /// <param name="bdd">The database context.</param>
        /// <param name="niveau">The target niveau to be deleted.</param>
        /// <param name="saveChange">Indicates whether to save changes after deletion.</param>
        /// <returns>Returns us a message of processing when ended.</returns>
        public static WorkDoneNoData Deleteniveau(miteroEntities bdd, niveau niveau, bool saveChange)
        {

            try
            {

                if (niveau != null)
                {
                    // The children are copied to lists first, so the loops do not enumerate the
                    // navigation collections while entities are being deleted.
                    List<classement> _classementList = niveau.classements.ToList();
                    List<tableau_partie> _tableauparties = niveau.tableau_parties.ToList();

                  

                    // Rankings and matches are marked for deletion before the niveau itself, all
                    // without saving, so a single SaveChanges writes them together.
                    foreach (classement cl in _classementList)
                    {
                        Deleteclassement(bdd, cl, false);
                    }
                    foreach (tableau_partie tb_part in _tableauparties)
                    {
                        Deletetableaupartie(bdd, tb_part, false);
                    }
                    // First throws when the niveau is not in the database. This gives
                    // GENERIC_ERROR, with the children already marked for deletion in the context.
                    if (bdd.niveaux.First(n => n.NIV_ID == niveau.NIV_ID) != null)
                    {
                        bdd.niveaux.DeleteObject(niveau);
                    }
                    // With saveChange false, the caller must call SaveChanges, and the deletions
                    // stay pending in the context until then.
                    if (saveChange)
                    {
                        bdd.SaveChanges();
                    }

                    return WorkDoneNoData.OK;
                }
                else
                {
                    throw new ApplicationException(Resources.Error_niveau_Not_Found);
                }


            }
            catch (ApplicationException ae)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);

            }
            catch (UpdateException ue)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ue.GetBaseException().Message);
            }

            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }

   

        /// <summary>
        /// Retrieves a specific niveau by its unique identifier.
        /// </summary>
        /// <param name="bdd">The database context.</param>
        /// <param name="id">The unique identifier of the niveau.</param>
        /// <returns>The wished niveau.</returns>
        public static WorkDone<niveau> GetniveauById(miteroEntities bdd, long id)
        {
            WorkDone<niveau> niveaus;

            try
            {
                // When no niveau has this id, the result is OK with null Data.
                var result = bdd.niveaux.Where(niv => niv.NIV_ID == id).FirstOrDefault();
                return WorkDone<niveau>.BuildOk(result);
            }
            catch (Exception e)
            {
                return WorkDone<niveau>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }


        }

        /// <summary>
        /// Converts a niveau entity into a niveauBean that is usable in the UI.
        /// </summary>
        /// <param name="niveau">The niveau entity to convert.</param>
        /// <returns>Returns the new niveauBean.</returns>
        public static niveauBean GetniveauBeanFromniveau(niveau niveau)
        {

            // Both niveau and its niveau_ref must be non-null, or a NullReferenceException is
            // thrown.
            niveauBean nb = new niveauBean
            {
                ID = niveau.NIV_ID,
                niveauRefId = niveau.NIVREF_ID,
                Lbniveau = niveau.niveau_ref.NIVREF_LB,
                Date = niveau.NIV_DT_HEURE,
                Lieu = niveau.NIV_LB_LIEU
            };
            return nb;
        }

        #endregion

        #region tableau

        /// <summary>
        /// Veriftableau: marks the players who did not play a partie of niveau N as absent in the following niveaux.
        /// </summary>
        /// <param name="bdd">The database context.</param>
        /// <param name="tableau">The target table.</param>
        /// <returns>Returns us a message of processing when ended.</returns>
        public static WorkDoneNoData Veriftableau(miteroEntities bdd, tableau tableau)
        {
            try
            {

                bool IsAlreadyCleaned = false;  //if no loser has been found for the current niveau: we can stop 

                bool IsInscritAbsent = false;   //if we detect an INSC_ABSENT we can stop to search losers

                List<niveau> _niveauList = tableau.niveaux.ToList();

                IEnumerable< niveau > niveauList = tableau.niveaux.ToList();


                #region check niveauList order
                // Rounds are walked in NIVREF_ID order, so an absence found in one round only
                // marks rounds with a higher NIVREF_ID.
                niveauList = niveauList.OrderBy(n => n.NIVREF_ID);


                #endregion
                List<long> _inscritAbsentList = new List<long>();  //To save all the inscript absent.
                foreach (niveau niv in niveauList)
                {

                    // Once isNiveauLoser returns true, it is not called again for the remaining
                    // rounds.
                    if (!IsInscritAbsent)
                    {
                        IsInscritAbsent = isNiveauLoser(bdd, niv);

                    }

                    // The first round is never reset, since IsAlreadyCleaned starts false. Once
                    // IsInscritAbsent becomes true, no later round is reset.
                    if (IsAlreadyCleaned && !IsInscritAbsent)
                    {
                        foreach (tableau_partie item in niv.tableau_parties.Reverse())
                        {
                            ResetPartie(item);
                        }
                    }
                    else
                    {
                        foreach (tableau_partie item in niv.tableau_parties.Reverse())
                        {
                            // If inscritAbsentList contains the Winner of the niveau
                            if (item.INSC_ID.HasValue && _inscritAbsentList.Contains(item.INSC_ID.Value))
                            {
                                item.INSC_ID = Constant.INSC_ABSENT_ID;
                                item.partie.LIC_ID = Constant.INSC_ABSENT_ID;
                                // Both win flags are cleared so that neither side keeps a recorded
                                // win.
                                item.partie.PARTI_BL_GAGNE1 = 0;
                                item.partie.PARTI_BL_GAGNE2 = 0;
                            }
                            // If inscritAbsentList contains the Looser of the niveau
                            else if (item.INS_INSC_ID.HasValue && _inscritAbsentList.Contains(item.INS_INSC_ID.Value))
                            {
                                item.INS_INSC_ID = Constant.INSC_ABSENT_ID;
                                item.partie.LIC_LIC_ID = Constant.INSC_ABSENT_ID;
                                item.partie.PARTI_BL_GAGNE1 = 0;
                                item.partie.PARTI_BL_GAGNE2 = 0;
                            }

                            // Players added here are checked against later rounds and also against
                            // the matches of this round still to be visited. FGP rounds never add
                            // anyone.
                            if (Partienonjouee(item.partie) && niv.niveau_ref.NIVREF_CD != "FGP")
                            {
                                // The absent placeholder id is never added to the list, so absent
                                // slots are not carried forward as players.
                                if (item.INSC_ID.HasValue && item.INSC_ID.Value != Constant.INSC_ABSENT_ID)
                                    _inscritAbsentList.Add(item.INSC_ID.Value);
                                if (item.INS_INSC_ID.HasValue && item.INS_INSC_ID.Value != Constant.INSC_ABSENT_ID)
                                    _inscritAbsentList.Add(item.INS_INSC_ID.Value);
                            }

                        }

                    }
                    // The next iteration reads this value, so the rounds that follow one found
                    // empty by NiveauVide get their matches reset.
                    IsAlreadyCleaned = NiveauVide(bdd, niv);

                }
                _inscritAbsentList.Clear();

                // Save all the changes made to the database
                bdd.SaveChanges();
                return WorkDoneNoData.OK;
            }
            catch (ApplicationException ae)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ae.GetBaseException().Message);

            }
            catch (UpdateException ue)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ue.GetBaseException().Message);
            }

            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }

        #endregion
    }
}
