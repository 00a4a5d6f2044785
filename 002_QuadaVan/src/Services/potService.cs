/*
 * Reads and writes pots: grids whose rows (ligne_pot) are time slots and whose columns are
 * numbered tables, each cell (cellule_pot) placing one tableau_partie match at a table and time,
 * plus the pot_tableau links that say which tableaux feed a pot. Every method is static and works
 * on the miteroEntities context it is given, and most catch exceptions and return them as a
 * WorkDone or WorkDoneNoData status. Loading runs SearchtableaupartieOfpottableau to build match
 * beans, then SearchAllCellpot to build row beans cross-linked to them. Savepot writes the edited
 * rows back and syncs links through Savepottableau, which splits the work between
 * Detachepottableau, Updatepottableau and Attachepottableau. Deletepot cascades to
 * Detachepottableau, Deletepottableau, DeleteLignepot and DeleteCellulepot, and helpers usually
 * get saveChange false so the outer call issues a single SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Globalization;
using System.Linq;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Properties;
using System.Linq.Expressions;

namespace QuadaVan.Services
{
    /// <summary>
    /// Holds no fields: all state lives in the passed context, so one method sees another's changes
    /// only when both get the same miteroEntities instance. Nothing reaches the database until
    /// someone calls SaveChanges on that context.
    /// </summary>
    public static class potService
    {
        /// <summary>
        /// Builds one composable query. With a criterion, a non-empty label keeps pots whose label
        /// starts with it, and a date keeps pots on exactly that date; given both, both must hold.
        /// A null criterion leaves every pot in, up to the LIMIT_SEARCH cap, and so does an empty
        /// label with no date.
        /// </summary>
        public static WorkDone<IEnumerable<potBean>> Searchpot(miteroEntities bdd, potSearchCriterion potCriterion)
        {
            WorkDone<IEnumerable<potBean>> workDone = null;
            try
            {
                // Kept as IQueryable so each Where adds to the SQL sent later instead of filtering
                // in memory.
                IQueryable<pot> listpot = bdd.pots;
                if (potCriterion != null)
                {
                    // Copied into locals so the lambdas below capture these values, which LINQ to
                    // Entities sends as query parameters.
                    var POT_LB = potCriterion.potLB;
                    var POT_DT = potCriterion.potDT;
                    // The three branches cover label only, date only, and both. For example label
                    // "Ab" with no date keeps pots labelled "Abc" or "Abd" of any date. An empty
                    // label with no date matches no branch and leaves the query unfiltered.
                    if (!string.IsNullOrEmpty(POT_LB) && POT_DT == null)
                    {
                        listpot = listpot.Where(pot => pot.POT_LB.StartsWith(POT_LB));
                    }
                    else if (string.IsNullOrEmpty(POT_LB) && POT_DT.HasValue)
                    {
                        // Equality on the full DateTime value, so a stored date that carries a
                        // time of day matches only a criterion with that same time.
                        listpot = listpot.Where(pot => pot.POT_DT == POT_DT);
                    }
                    else if (!string.IsNullOrEmpty(POT_LB) && POT_DT.HasValue)
                    {
                        listpot = listpot.Where(pot => pot.POT_LB.StartsWith(POT_LB) && pot.POT_DT == POT_DT);
                    }
                }
                // The LIMIT_SEARCH cap keeps the newest pots, and the returned sequence is
                // ordered by date, newest first. A missing or non-numeric LIMIT_SEARCH throws,
                // returned as DAO_ERROR. The query is deferred and runs when the caller enumerates
                // it, so database errors at that point surface outside this method.
                var listpotBean = listpot.OrderByDescending(pot => pot.POT_DT).ThenBy(pot => pot.POT_LB).Take(int.Parse(ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH])).Select(pot => new potBean() { ID = pot.POT_ID, potLB = pot.POT_LB, potDT = pot.POT_DT }).OrderBy(bean => bean.potLB);
                // Wrapped as OK even when nothing matches: an empty sequence is a success, not an
                // error.
                return WorkDone<IEnumerable<potBean>>.BuildOk(listpotBean.OrderByDescending(date => date.potDT));
            }

            catch (Exception e)
            {
                // GetBaseException walks InnerException down to the innermost exception, so the
                // message returned is the root cause rather than any wrapping exception; the
                // methods below report errors the same way.
                return WorkDone<IEnumerable<potBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }
        /// <summary>
        /// Lists every cell of every row of the pot, joined through the row's POT_ID; an unknown id
        /// gives an empty list. There is no try here, so a database error reaches the caller as an
        /// exception rather than as a DAO_ERROR status.
        /// </summary>
        public static WorkDone<List<QuadaVan.Models.cellule_pot>> SearchUsedCells(miteroEntities bdd, long POT_ID)
        {
            WorkDone<List<QuadaVan.Models.cellule_pot>> workDone = null;
            List<QuadaVan.Models.cellule_pot> cell_pot = new List<Models.cellule_pot>();
            var listCell = bdd.cellule_pot.Where(cell => cell.ligne_pot.POT_ID == POT_ID);
            // ToList runs the query now, so the list returned is already filled.
            cell_pot = listCell.ToList();
            WorkDone<List<QuadaVan.Models.cellule_pot>> workDone1 = WorkDone<List<Models.cellule_pot>>.BuildOk(cell_pot);
            return workDone1;
        }
        /// <summary>
        /// A missing id still returns OK, with Data null; callers such as DeletepotById test Data
        /// for null themselves.
        /// </summary>
        public static WorkDone<pot> GetpotById(miteroEntities bdd, long id)
        {
            WorkDone<pot> workDone = null;
            try
            {
                var potFound = bdd.pots.Where(pot => pot.POT_ID == id).FirstOrDefault();
                return WorkDone<QuadaVan.Models.pot>.BuildOk(potFound);
            }
            catch (Exception e)
            {
                return WorkDone<QuadaVan.Models.pot>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// OK with null Data when no cell has the id; Savepot then keeps the fresh cell it made
        /// instead.
        /// </summary>
        public static WorkDone<cellule_pot> GetCellById(miteroEntities bdd, long id)
        {
            WorkDone<cellule_pot> workDone = null;
            try
            {
                var pot = bdd.cellule_pot.Where(cell => cell.CELLULE_ID == id).FirstOrDefault();
                return WorkDone<cellule_pot>.BuildOk(pot);
            }

            catch (Exception e)
            {
                return WorkDone<cellule_pot>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Returns the first cell that places the given match, or OK with null Data. There is no
        /// ordering, so when a match sits in several cells, which one comes back is up to the
        /// database.
        /// </summary>
        public static WorkDone<cellule_pot> GetCellBytableauId(miteroEntities bdd, long id)
        {
            WorkDone<cellule_pot> workDone = null;
            try
            {
                var pot = bdd.cellule_pot.Where(cell => cell.TABPART_ID_TABLEAU == id).FirstOrDefault();
                return WorkDone<cellule_pot>.BuildOk(pot);
            }

            catch (Exception e)
            {
                return WorkDone<cellule_pot>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// The filter is on TAB_ID, the tableau id. When a tableau is linked to several pots this
        /// returns one of those links, not the link of a given pot.
        /// </summary>
        public static WorkDone<pot_tableau> GetpottableauById(miteroEntities bdd, long id)
        {
            WorkDone<pot_tableau> workDone = null;
            try
            {
                var pottableau = bdd.pot_tableau.Where(p => p.TAB_ID == id).FirstOrDefault();
                return WorkDone<Models.pot_tableau>.BuildOk(pottableau);
            }
            catch (Exception e)
            {
                return WorkDone<Models.pot_tableau>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }
        /// <summary>
        /// OK with null Data when the row is gone; both of Savepot's uses handle that outcome.
        /// </summary>
        public static WorkDone<ligne_pot> GetLigneById(miteroEntities bdd, long id)
        {
            WorkDone<ligne_pot> workDone = null;
            try
            {
                var ligne = bdd.ligne_pot.Where(l => l.LIGNE_POT_ID == id).FirstOrDefault();
                return WorkDone<QuadaVan.Models.ligne_pot>.BuildOk(ligne);
            }
            catch (Exception e)
            {
                return WorkDone<QuadaVan.Models.ligne_pot>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Runs the same query as GetCellBytableauId: the first cell that places the match with
        /// this id.
        /// </summary>
        public static WorkDone<cellule_pot> GetCellByTabId(miteroEntities bdd, long id)
        {
            WorkDone<cellule_pot> workDone = null;
            try
            {
                var pot = bdd.cellule_pot.Where(cell => cell.TABPART_ID_TABLEAU == id).FirstOrDefault();
                return WorkDone<cellule_pot>.BuildOk(pot);
            }
            catch (Exception e)
            {
                return WorkDone<cellule_pot>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }
        /// <summary>
        /// This deletes nothing. It only clears the table number and time on every match placed in
        /// the pot's grid; cells with no match are passed over. Nothing is saved here. An id with
        /// no pot gives Error_pot_Not_Found, as Deletepot does.
        /// </summary>
        public static WorkDoneNoData DeletepotById(miteroEntities bdd, long id)
        {
            // Reuses GetpotById, whose null Data for an unknown id becomes the not-found error
            // below.
            var workdone = GetpotById(bdd, id);
            if (workdone.IsOk)
            {
                QuadaVan.Models.pot pot = new QuadaVan.Models.pot();
                pot = workdone.Data;
                if (pot == null)
                {
                    return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, Resources.Error_pot_Not_Found);
                }
                // Every cell of every row is visited. The cleared fields belong to the placed
                // match (tableau_partie), not to the cell, so rows and cells themselves stay in
                // place.
                foreach (var ligne in pot.ligne_pots)
                {
                    foreach (var cell in ligne.cellule_pots)
                    {
                        if (cell.TABPART_ID_TABLEAU != null)
                        {
                            // The match keeps its row in the database; only its table number
                            // becomes null and its time DateTime.MinValue.
                            cell.tableau_partie.TABPART_NB_TABLE = null;
                            cell.tableau_partie.TABPART_DT_HEURE = DateTime.MinValue;
                        }
                    }
                }
            }

            return WorkDoneNoData.OK;
        }
        /// <summary>
        /// Removes a pot and everything hanging from it in a fixed order. First all its tableau
        /// links go through Detachepottableau, which also clears the table and time of matches from
        /// those tableaux. Then every row goes through DeleteLignepot, and last the pot itself.
        /// Nested calls run with saveChange false and their status is not read, so the single
        /// SaveChanges at the end writes the whole removal; with saveChange false that is left to
        /// the caller.
        /// </summary>
        public static WorkDoneNoData Deletepot(miteroEntities bdd, QuadaVan.Models.pot pot, bool saveChange)
        {
            try
            {
                if (pot != null)
                {
                    // Copied to lists first, because DeleteObject removes an entity from the
                    // related navigation collections, and enumerating a collection while it
                    // shrinks would throw.
                    List<QuadaVan.Models.pot_tableau> lisTab = pot.pot_tableaus.ToList();
                    List<QuadaVan.Models.ligne_pot> lisligne = pot.ligne_pots.ToList();

                    // Every linked tableau id is collected so Detachepottableau unlinks them all;
                    // links to tableaux 4 and 9, for example, give the list {4, 9}.
                    List<long> listIdtableaux = new List<long>();
                    foreach (QuadaVan.Models.pot_tableau tab in lisTab)
                    {
                        listIdtableaux.Add(tab.TAB_ID);
                    }
                    // désassocie les pottableau
                    Detachepottableau(bdd, pot, listIdtableaux, false);
                    foreach (QuadaVan.Models.ligne_pot ligne in lisligne)
                    {
                        DeleteLignepot(bdd, ligne, false);
                    }
                    // Marks the pot deleted in the context; its row leaves the database only when
                    // SaveChanges runs.
                    bdd.pots.DeleteObject(pot);

                    if (saveChange)
                    {
                        //sauvegarde
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;
                }
                // client pas trouvé : la personne a déjà supprimé ce client avant  
                    throw new ApplicationException(Resources.Error_pot_Not_Found);

            }
            catch (ApplicationException e)
            {
                // The catches go from specific to general. ApplicationException, the not-found
                // case thrown above for a null pot, gives SERVICE_ERROR. UpdateException, raised
                // by SaveChanges, gives DAO_ERROR. Anything else gives GENERIC_ERROR. The delete
                // methods below map errors the same way.
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }
        /// <summary>
        /// Deletes every cell of the row through DeleteCellulepot, which clears the table and time
        /// of each placed match, then marks the row deleted. A null row throws ApplicationException
        /// with Error_potLigne_Not_Found, returned as SERVICE_ERROR.
        /// </summary>
        public static WorkDoneNoData DeleteLignepot(miteroEntities bdd, QuadaVan.Models.ligne_pot lignepot, bool saveChange)
        {
            try
            {
                if (lignepot != null)
                {
                    // Copied for the same reason as in Deletepot: deleting a cell removes it from
                    // cellule_pots while the loop runs.
                    List<cellule_pot> lisCell = lignepot.cellule_pots.ToList();
                    foreach (var cell in lisCell)
                    {
                        DeleteCellulepot(bdd, cell, false);
                    }
                    // Cells are marked deleted before their row, so one SaveChanges carries both.
                    bdd.ligne_pot.DeleteObject(lignepot);
                    if (saveChange)
                    {
                        //sauvegarde
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;
                }
                // client pas trouvé : la personne a déjà supprimé ce client avant  
                throw new ApplicationException(Resources.Error_potLigne_Not_Found);

            }
            catch (ApplicationException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }
        /// <summary>
        /// Unlinks every tableau from the pot through Detachepottableau, clearing the placements of
        /// their matches, and saves when asked. A pot with no links returns OK with nothing done. A
        /// null pot throws NullReferenceException, returned as GENERIC_ERROR.
        /// </summary>
        public static WorkDoneNoData DeleteAllpottableau(miteroEntities bdd, QuadaVan.Models.pot pot, bool saveChange)
        {
            try
            {

                List<pot_tableau> lispottab = pot.pot_tableaus.ToList();
                int nbrelispottab = lispottab.Count;
                if (nbrelispottab > 0)
                {
                    List<long> listIdtableaux = new List<long>();
                    foreach (QuadaVan.Models.pot_tableau tab in lispottab)
                    {
                        listIdtableaux.Add(tab.TAB_ID);
                    }
                    // désassocie les pottableau

                    Detachepottableau(bdd, pot, listIdtableaux, false);
                    if (saveChange)
                    {
                        //sauvegarde
                        bdd.SaveChanges();
                    }
                }

                // OK both when links were removed and when there were none.
                return WorkDoneNoData.OK;

            }
            catch (ApplicationException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }
        /// <summary>
        /// Marks deleted the links between this pot and each listed tableau id. The matches are not
        /// touched here, because Detachepottableau clears them before calling this. Nothing is
        /// saved here; the caller's SaveChanges writes the deletions.
        /// </summary>
        public static WorkDoneNoData Deletepottableau(miteroEntities bdd, QuadaVan.Models.pot pot, List<long> IdtableauToRemove, bool saveChange)
        {
            try
            {

                // An empty list raises ApplicationException and returns SERVICE_ERROR, not OK;
                // Detachepottableau does not read this result. Each id is looked up by TAB_ID
                // among this pot's links, since the same tableau can be linked to other pots.
                if (IdtableauToRemove.Count() > 0)
                {
                    foreach (long id in IdtableauToRemove)
                    {
                        // For example, ids {4, 9} with only tableau 4 linked delete one link; 9
                        // finds nothing and is skipped without error.
                        QuadaVan.Models.pot_tableau pottableaup = pot.pot_tableaus.FirstOrDefault(p => p.TAB_ID == id);
                        if (pottableaup != null)
                        {
                            bdd.pot_tableau.DeleteObject(pottableaup);
                        }
                    }
                    return WorkDoneNoData.OK;
                }
                throw new ApplicationException(Resources.Error_pottableau_Not_Found);

            }
            catch (ApplicationException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Clears the table number (null) and time (Constant.MIN_DATETIME) of the match placed in
        /// the cell, then marks the cell deleted. The match itself stays; only the cell goes. A
        /// null cell returns SERVICE_ERROR with Error_potCellule_Not_Found.
        /// </summary>
        public static WorkDoneNoData DeleteCellulepot(miteroEntities bdd, QuadaVan.Models.cellule_pot potCell, bool saveChange)
        {
            try
            {
                if (potCell != null)
                {
                    // A cell without a match id has no tableau_partie to clear, so this step is
                    // passed over.
                    if (potCell.TABPART_ID_TABLEAU != null)
                    {
                        potCell.tableau_partie.TABPART_NB_TABLE = null;
                        potCell.tableau_partie.TABPART_DT_HEURE = Constant.MIN_DATETIME; //DATE D'AFFECTATION
                    }
                    bdd.cellule_pot.DeleteObject(potCell);
                    if (saveChange)
                    {
                        //sauvegarde
                        bdd.SaveChanges();
                    }
                    return WorkDoneNoData.OK;
                }
                // client pas trouvé : la personne a déjà supprimé ce client avant 
                throw new ApplicationException(Resources.Error_potCellule_Not_Found);

            }
            catch (ApplicationException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }
        /// <summary>
        /// Writes a pot and its edited grid in one pass, in a fixed order. Store values are
        /// reloaded and pending state is accepted. A new pot first loses any rows listed in
        /// listIdLigne, and an untracked pot gets an id and is added. Links are synced and matches
        /// taken off the grid are reset. Rows and Modified cells are inserted or updated while
        /// placed matches get their table and slot time, deleted rows are removed, and a final
        /// SaveChanges writes everything. Nested results are not read, so a failing helper does not
        /// stop the save.
        /// </summary>
        public static WorkDoneNoData Savepot(miteroEntities bdd, pot pot, IEnumerable<potLigneBean> listpotLigneBean, IEnumerable<potLigneBean> deletedpotLigneBean, IEnumerable<pottableaupartieBean> listnopotLigneBean, List<long> listIdCell, List<long> listIdLigne, bool isNewpot,List<pottableauBean> selectedtableaux)
        {
            WorkDoneNoData workDone = null;
            try
            {                
                //indispensable pour remettre le numero des tables des tableaux parties au bon niveau dans bdd
                bdd.Refresh(RefreshMode.StoreWins, bdd.tableau_partie);
                // The same is done for all cells, so a cell loaded by GetCellById below carries
                // its stored values.
                bdd.Refresh(RefreshMode.StoreWins, bdd.cellule_pot);
                // AcceptAllChanges then marks every tracked entity as saved. Adds, edits or
                // deletes made in this context before the call are therefore left out of the
                // coming SaveChanges and never written, except the edits of the pot itself,
                // which is marked modified again.
                bool potModifie = pot.EntityState == System.Data.EntityState.Modified;
                bdd.AcceptAllChanges();
                if (potModifie)
                {
                    bdd.ObjectStateManager.ChangeObjectState(pot, System.Data.EntityState.Modified);
                }
                // For a new pot, rows listed in listIdLigne that are already on it are deleted and
                // saved before the new rows are added. DeleteAllLignepot saves after each row, and
                // SaveChanges runs once more here.
                if (isNewpot)
                {
                    //il faut supprimer les lignes du pot si existantes
                    if (pot.ligne_pots.Count() > 0)
                    {
                        DeleteAllLignepot(bdd, pot, listIdLigne, true);
                        bdd.SaveChanges();
                    }
                    isNewpot = false;//remet a zero variable pour ajouter les lignes une fois que le pot a un id.
                }

                // A pot the context does not track is taken as new: it gets a fresh id from
                // IdentityService and is added, so the links and rows below can carry that POT_ID.
                if (pot.EntityState == System.Data.EntityState.Detached)
                {
                    pot.POT_ID = IdentityService.GetIdPot();
                    bdd.pots.AddObject(pot);
                }
                //Gestion des Tableaux des pots
                Savepottableau(bdd, pot, selectedtableaux);

                // Each bean here is a match no longer on the grid. Its table number becomes an
                // empty string (the delete paths use null) and its time DateTime.MinValue. An id
                // with no match is skipped, and the bean is marked unchanged either way.
                foreach (pottableaupartieBean bean in listnopotLigneBean)
                {
                    //permet de remettre les champs heures et tables a 0 quand declassement du tableau partie
                    QuadaVan.Models.tableau_partie tabpart = bdd.tableau_partie.Where(tab => tab.TABPART_ID_TABLEAU == bean.ID).FirstOrDefault();

                    if (tabpart != null)
                    {
                        tabpart.TABPART_NB_TABLE = "";
                        tabpart.TABPART_DT_HEURE = DateTime.MinValue;
                    }
                    bean.BeanState = BeanState.Unchanged;
                }

                if (listpotLigneBean.Count() != 0)
                {
                    //on boucle sur les lignes du pot sur les lignes donc il faut faire un update
                    foreach (var lignebean in listpotLigneBean)
                    {
                        QuadaVan.Models.ligne_pot ligne = new QuadaVan.Models.ligne_pot();
                        // ID 0 marks a row never saved. The row gets an id from IdentityService,
                        // which is written back to the bean so a second save updates instead of
                        // inserting again. It is then added to pot.ligne_pots, which puts it in
                        // the context as new. For example, a bean with ID 0 and LigneLb "09:30"
                        // becomes a new row with that label and the bean's order number.
                        if (lignebean.ID == 0)
                        {
                            ligne.LIGNE_POT_ID = IdentityService.GetIdLigne();
                            lignebean.ID = ligne.LIGNE_POT_ID;
                            ligne.LIGNE_POT_LB = lignebean.LigneLb;
                            ligne.LIGNE_POT_NB_TABLE = lignebean.Mont;
                            ligne.LIGNE_POT_NM_ORDRE = lignebean.NmOrdre;
                            pot.ligne_pots.Add(ligne);
                        }
                        else
                        {
                            //si la ligne existe alors il faut juste la mettre a jour
                            //recupere la ligne pot dans bdd 
                            WorkDone<QuadaVan.Models.ligne_pot> workdone2 = GetLigneById(bdd, lignebean.ID);
                            if (workdone2.IsOk)
                            {
                                ligne = workdone2.Data;
                            }
                            //et on met a jour les propriétés
                            ligne.LIGNE_POT_NB_TABLE = lignebean.Mont;
                            ligne.LIGNE_POT_LB = lignebean.LigneLb;
                        }
                        lignebean.BeanState = BeanState.Unchanged;
                        // Only cells the grid marked Modified are written; the others keep their
                        // stored values.
                        foreach (potCelluleBean cell in lignebean.Cells.Where(c => c.BeanState == BeanState.Modified))
                        {
                            //recupere la cellule modifiée dans bdd 
                            cellule_pot potcell = new Models.cellule_pot();
                            // Same id scheme as rows: ID 0 means a new cell, whose fresh id is
                            // copied back to the bean.
                            if (cell.ID == 0)
                            {
                                potcell.CELLULE_ID = IdentityService.GetIdCellulePot();
                                cell.ID = potcell.CELLULE_ID;
                            }
                            else
                            {
                                WorkDone<cellule_pot> workdone1 = GetCellById(bdd, cell.ID);
                                if (workdone1.IsOk)
                                {
                                    if (workdone1.Data != null)
                                    {
                                        potcell = workdone1.Data;
                                    }
                                }
                            }

                            // The match is looked up by the cell's match id. A cell with no match
                            // id, or with an id not found, goes to the else branch: the cell is
                            // kept, but its match fields are cleared.
                            QuadaVan.Models.tableau_partie tabpart = bdd.tableau_partie.Where(tab => tab.TABPART_ID_TABLEAU == cell.Idtableaupartie).FirstOrDefault();
                            if (tabpart != null)
                            {
                                potcell.TABPART_ID_TABLEAU = cell.Idtableaupartie;
                                potcell.CELL_NM_TABLE = cell.NmTable;
                                potcell.CELL_LB_PARTIE = cell.Lbpartie;
                                potcell.CELL_CODE_COULEUR = cell.CodeCellCouleur;

                                // The table number is stored as text on the match; table 3, for
                                // example, becomes "3".
                                tabpart.TABPART_NB_TABLE = cell.NmTable.ToString();
                                DateTime heure;
                                DateTime Datetab;
                                // The slot start is the pot's date as dd/MM/yyyy, then the row
                                // label, then ":00". For example, a row label "09:30" gives
                                // "dd/MM/yyyy 09:30:00", whatever the current culture.
                                string datedebut = pot.POT_DT.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + lignebean.LigneLb + ":00";
                                DateTime extractdatedebut;
                                // A four-digit year is tried first, then a two-digit one. If
                                // neither parses, for example when the row label is not hours and
                                // minutes, the slot start falls back to DateTime.MinValue.
                                if (!DateTime.TryParseExact(datedebut, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out extractdatedebut) &&
                                !DateTime.TryParseExact(datedebut, "dd/MM/yy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out extractdatedebut))
                                {
                                    extractdatedebut = DateTime.MinValue;
                                }
                                // Formatting then parsing with one fixed pattern keeps the date
                                // and time to the second and drops any fraction. ParseExact with
                                // no styles gives a value of Kind Unspecified.
                                heure = DateTime.ParseExact(extractdatedebut.ToString("yyyy-MM-dd HH:mm:ss"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                tabpart.TABPART_DT_HEURE = heure;
                                Datetab = heure;
                                // The match's partie takes the slot start as its date too. A match
                                // with no partie throws NullReferenceException here, so the save
                                // returns GENERIC_ERROR before SaveChanges runs.
                                tabpart.partie.PARTI_DT = Datetab;

                                // A cell is added to the row only when it is enabled and its label
                                // is not blank. A new cell failing that test is never put in the
                                // context and is not saved. A cell loaded from the database keeps
                                // its row and its updated fields.
                                if (cell.IsEnabled && (!string.IsNullOrWhiteSpace(cell.Lbpartie)))
                                {
                                    ligne.cellule_pots.Add(potcell);
                                }

                            }
                            else
                            {
                                // No match found: the cell keeps its row but loses its match id,
                                // table, label and colour.
                                potcell.TABPART_ID_TABLEAU = null;
                                potcell.CELL_NM_TABLE = null;
                                potcell.CELL_LB_PARTIE = null;
                                potcell.CELL_CODE_COULEUR = null;
                            }
                        }
                    }


                }
                //suppression des lignes du pot
                foreach (var bean in deletedpotLigneBean)
                {
                    // For each deleted row bean, the matches of its cells get an empty table
                    // number and DateTime.MinValue. DeleteLignepot then deletes the row and its
                    // cells, setting those table numbers to null. A row bean never saved (ID 0)
                    // finds no row, and DeleteLignepot's error for the null row is not read.
                    foreach (var cell in bean.Cells.Where(c => c.Idtableaupartie != null))
                    {
                        QuadaVan.Models.tableau_partie tabpart = bdd.tableau_partie.Where(tab => tab.TABPART_ID_TABLEAU == cell.Idtableaupartie).FirstOrDefault();
                        if (tabpart != null)
                        {
                            tabpart.TABPART_NB_TABLE = "";
                            tabpart.TABPART_DT_HEURE = DateTime.MinValue;
                        }
                    }
                    WorkDone<QuadaVan.Models.ligne_pot> lignepotworkdone = GetLigneById(bdd, bean.ID);
                    if (lignepotworkdone.IsOk)
                    {
                        DeleteLignepot(bdd, lignepotworkdone.Data, false);
                    }

                }

                // One SaveChanges writes the pot, links, rows, cells and match changes; an
                // UpdateException becomes DAO_ERROR. Rows deleted earlier for a new pot were
                // already saved and stay deleted.
                bdd.SaveChanges();
                return WorkDoneNoData.OK;
            }
            catch (ApplicationException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }

        /// <summary>
        /// Copies the pot's links into a new list, so the caller can iterate it while links are
        /// added to or removed from pot.pot_tableaus.
        /// </summary>
        public static WorkDone<IEnumerable<pot_tableau>> GetAllpottableaubypot(miteroEntities bdd, pot pot)
        {
            WorkDone<IEnumerable<pot_tableau>> workDone = null;
            List<QuadaVan.Models.pot_tableau> lispottab = new List<QuadaVan.Models.pot_tableau>();

            try
            {
                foreach (pot_tableau pottab in pot.pot_tableaus)
                {
                    lispottab.Add(pottab);
                }
                return WorkDone<IEnumerable<pot_tableau>>.BuildOk(lispottab);
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<pot_tableau>>.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }
        #region Recherche de tous les tableaux

        /// <summary>
        /// Recherche tous les tableaux de toutes les divisions sur toutes les épreuves pour la requete POINT DE PASSAGE
        /// La liste de tableaux est ordonnée par date d'épreuve puis division
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="isCriterium"></param>
        /// <returns></returns>
        public static WorkDone<IEnumerable<pottableauBean>> SearchAllpottableau(miteroEntities bdd, bool isCriterium)
        {
            // Both branches build the same bean shape: ID holds the division id and IdTab the
            // tableau id. The query is deferred and runs only when the caller enumerates the
            // result, outside this try.
            WorkDone<IEnumerable<pottableauBean>> workDone = null;
            try
            {
                IEnumerable<pottableauBean> listTabBean = null;
                // The branches split on the épreuve flag: every tableau whose épreuve is not
                // CRITERIUM, or only those whose épreuve is.
                if (!isCriterium)//cas tableaux de compétition et mixtes
                {
                    // The LIMIT_SEARCH cap keeps the newest tableaux, and the alias falls back to
                    // the division code. Criterium entries also carry the tour number and group
                    // label.
                    listTabBean = bdd.tableaux.Where(tab => !tab.tour.division.epreuve.EPRV_FG.Equals(Constant.FG_epreuve_CRITERIUM)).OrderByDescending(tab => tab.tour.TOUR_DT).ThenBy(tab => tab.tour.division.DIV_LB).Take(int.Parse(ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH])).Select(tab => new pottableauBean() { ID = tab.tour.division.DIV_ID, IdTab = tab.TAB_ID, Idtour = tab.tour.TOUR_ID, Typeepreuve = tab.tour.division.epreuve.EPRV_FG, Codeepreuve = tab.tour.division.epreuve.EPRV_CD, epreuveLibelle = tab.tour.division.epreuve.EPRV_LB, divisionLibelle = tab.tour.division.DIV_LB, organisme = tab.tour.division.organisme.ORGA_LB, Codedivision = tab.tour.division.DIV_CD, Nmtour = null, Datetour = tab.tour.TOUR_DT, GroupeLibelle = null, GroupeCode = tab.TAB_NB_GROUPE, Alias = tab.TAB_ALIAS == null ? tab.tour.division.DIV_CD : tab.TAB_ALIAS }).OrderByDescending(bean => bean.Datetour).ThenBy(bean => bean.divisionLibelle);

                }
                else//cas des tablaeux de criterium
                {
                    listTabBean = bdd.tableaux.Where(tab => tab.tour.division.epreuve.EPRV_FG.Equals(Constant.FG_epreuve_CRITERIUM)).OrderByDescending(tab => tab.tour.TOUR_DT).ThenBy(tab => tab.tour.division.DIV_LB).Take(int.Parse(ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH])).Select(tab => new pottableauBean() { ID = tab.tour.division.DIV_ID, IdTab = tab.TAB_ID, Idtour = tab.tour.TOUR_ID, Typeepreuve = tab.tour.division.epreuve.EPRV_FG, Codeepreuve = tab.tour.division.epreuve.EPRV_CD, epreuveLibelle = tab.tour.division.epreuve.EPRV_LB, divisionLibelle = tab.tour.division.DIV_LB, organisme = tab.tour.division.organisme.ORGA_LB, Codedivision = tab.tour.division.DIV_CD, Nmtour = tab.tour.TOUR_NM, Datetour = tab.tour.TOUR_DT, GroupeLibelle = tab.TAB_LB, GroupeCode = tab.TAB_NB_GROUPE, Alias = tab.TAB_ALIAS == null ? tab.tour.division.DIV_CD : tab.TAB_ALIAS }).OrderByDescending(bean => bean.Datetour).ThenBy(bean => bean.divisionLibelle);

                }
                //on recupere d'abord les éléments dont la date est null et ensuite on concatène les éléments avec une date avec la liste précédemment créée
                IEnumerable<pottableauBean> newlist = listTabBean.Where(bean => bean.Datetour == null);
                listTabBean = listTabBean.Where(bean => bean.Datetour != null);
                // Final order: beans with no tour date first, then dates newest first, with ties
                // broken by division label. For example, undated beans come before one dated
                // later, which comes before two beans on the same earlier date, ordered by label.
                listTabBean = newlist.Concat(listTabBean)
                    .OrderBy(bean => bean.Datetour == null ? 0 : 1).ThenByDescending(bean => bean.Datetour).ThenBy(bean => bean.divisionLibelle);

                return WorkDone<IEnumerable<pottableauBean>>.BuildOk(listTabBean);
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<pottableauBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }
        #endregion
        /// <summary>
        /// Brings the pot's links in line with the selection. For example, stored tableaux {1, 2,
        /// 3} and selected {2, 4} detach 1 and 3, clearing their matches' placements, update the
        /// colour of 2 and attach 4. Beans with ID 0 are ignored, and nothing is saved here.
        /// </summary>
        public static WorkDoneNoData Savepottableau(miteroEntities bdd, pot pot, IEnumerable<pottableauBean> selectedtableaux)
        {
            WorkDoneNoData workDone = null;
            try
            {
                var SelectedIdtableaux = new List<long>();
                foreach (pottableauBean bean in selectedtableaux)
                {
                    if (bean.ID != 0)
                    {
                        SelectedIdtableaux.Add(bean.ID);
                    }                    

                }
                // The ids come from the loaded links, and the bean ids are compared with them as
                // tableau ids.
                List<long> IdtableauEnBase = pot.pot_tableaus.Select(tab => tab.TAB_ID).ToList();
                var IdtableauDesassocier = IdtableauEnBase.Where(id => !SelectedIdtableaux.Contains(id)).ToList();//les tableaux à désassocier
                var IdtableauToMaj = IdtableauEnBase.Intersect(SelectedIdtableaux).ToList(); //les tableaux à mettre à jour
                var IdtableauToAssocier = SelectedIdtableaux.Except(IdtableauEnBase).ToList();// les tableaux à ajouter
                //on desassocie
                Detachepottableau(bdd, pot, IdtableauDesassocier, false);
                //on met à jour
                Updatepottableau(bdd, pot, IdtableauToMaj, selectedtableaux, false);
                //on associe
                Attachepottableau(bdd, pot, IdtableauToAssocier, selectedtableaux, false);

                return WorkDoneNoData.OK;

            }
            catch (ApplicationException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }
        /// <summary>
        /// Met à jour le bdd avec les pot_tableau supprimés
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="ppot"></param>
        /// <param name="listpottableau"></param>
        /// <param name="saveChange"></param>
        /// <returns></returns>
        public static WorkDoneNoData Detachepottableau(miteroEntities bdd, pot ppot, List<long> listpottableau, bool saveChange)
        {
            try
            {
                List<cellule_pot> listcell = new List<cellule_pot>();
                // With no rows or no ids, no match is cleared, but the listed links are still
                // passed to Deletepottableau.
                if (ppot.ligne_pots.Count() > 0 && listpottableau.Count() > 0)
                {
                    foreach (var ligne in ppot.ligne_pots)
                    {
                        if (ligne.cellule_pots.Count() <= 0)//permet de ne pas gerer le cas des lignes vides
                        {
                            continue;
                        }
                        List<cellule_pot> lisCell = ligne.cellule_pots.ToList();
                        foreach (var cell in lisCell)
                        {
                            // Only cells holding a match of a detached tableau; the matches of the
                            // other tableaux keep their table and time.
                            if ((cell.TABPART_ID_TABLEAU != null || cell.TABPART_ID_TABLEAU == 0) && listpottableau.Contains((cell.tableau_partie.poule != null ? cell.tableau_partie.poule.TAB_ID : cell.tableau_partie.niveau?.TAB_ID) ?? 0))
                            {
                                listcell.Add(cell);
                            }
                        }
                    }
                    // Cells are gathered first and cleared afterwards. The cells stay; only their
                    // matches lose table and time.
                    if (listcell.Count() > 0)
                    {
                        foreach (var cell in listcell)
                        {
                            cell.tableau_partie.TABPART_NB_TABLE = null;
                            cell.tableau_partie.TABPART_DT_HEURE = Constant.MIN_DATETIME;
                        }
                    }
                }
                // Runs even when nothing was cleared; its status is not read.
                Deletepottableau(bdd, ppot, listpottableau, false);
                return WorkDoneNoData.OK;
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }
        /// <summary>
        /// Associe au pot le pottableau
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="ppot"></param>
        /// <param name="listpottableau"></param>
        /// <param name="saveChange"></param>
        /// <returns></returns>
        public static WorkDoneNoData Attachepottableau(miteroEntities bdd, pot ppot, List<long> listpottableau,IEnumerable<divisionBean> listDivBean,bool saveChange)
        {
            try
            {
                if (listpottableau.Count() > 0)
                {
                    foreach (pottableauBean beanDiv in listDivBean)
                    {
                        foreach (long id in listpottableau)
                        {
                           
                            if (id == beanDiv.IdTab)
                            {
                                QuadaVan.Models.pot_tableau pottableau = new QuadaVan.Models.pot_tableau();
                                pottableau.POT_ID = ppot.POT_ID;
                                pottableau.TAB_ID = id; //on renseigne l'id du tableau
                                pottableau.POTTAB_CODE_COULEUR = beanDiv.CodeCouleurpottableau;
                                ppot.pot_tableaus.Add(pottableau);
                            }
                        }
                    }
                    
                }
                return WorkDoneNoData.OK;
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }

        /// <summary>
        /// Works in two passes. First, links whose tableau is in the list take the colour of the
        /// bean with the same IdTab, the last one when several match. Then each link's pot, when it
        /// has ppot's POT_ID, gets ppot's label, date, table counts, hour and minute fields and the
        /// other listed fields copied in. Nothing is saved here.
        /// </summary>
        public static WorkDoneNoData Updatepottableau(miteroEntities bdd, pot ppot, List<long> listpottableau,IEnumerable<divisionBean> listDivBean, bool saveChange)
        {
            try
            {
                //pour les tableaux dont il faut mettre à jour juste certaines propriétés
                if (listpottableau.Count() > 0)
                {

                    // ToList gives a snapshot, so the loop does not enumerate the live collection.
                    foreach (pot_tableau pottab in ppot.pot_tableaus.ToList())
                    {
                        foreach (long id in listpottableau)
                        {
                            if (pottab.TAB_ID != id)
                            {
                                continue;
                            }
                            else
                            {
                                foreach (pottableauBean beanDiv in listDivBean)
                                {
                                    if (pottab.TAB_ID == beanDiv.IdTab)
                                    {
                                        pottab.POTTAB_CODE_COULEUR = beanDiv.CodeCouleurpottableau;
                                    }
                                }
                            }
                        }
                    }

                    foreach (pot_tableau pot_tab in ppot.pot_tableaus.ToList())
                    {
                        pot ppotMA = pot_tab.pot;
                        if (ppotMA.POT_ID == ppot.POT_ID)
                        {
                            ppotMA.POT_LB = ppot.POT_LB;
                            ppotMA.POT_DT = ppot.POT_DT;
                            ppotMA.POT_NB_TABLE = ppot.POT_NB_TABLE;
                            ppotMA.POT_NB_TRANCHE = ppot.POT_NB_TRANCHE;
                            ppotMA.POT_HEURE = ppot.POT_HEURE;
                            ppotMA.POT_MINUTE = ppot.POT_MINUTE;
                            ppotMA.POT_NB_INTERVALLE = ppot.POT_NB_INTERVALLE;
                            ppotMA.POT_NB_TABLE_MAX = ppot.POT_NB_TABLE_MAX;
                            ppotMA.POT_POT_ID = ppot.POT_POT_ID;
                            ppotMA.POT_EPRV_FG = ppot.POT_EPRV_FG;

                        }

                    }
                }

                return WorkDoneNoData.OK;

            }
            catch (ApplicationException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }
        /// <summary>
        /// Retourne la liste des tableaux parties selon la liste tableaux
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="listtableau"></param>
        /// <returns></returns>
        public static WorkDone<IEnumerable<pottableaupartieBean>> SearchtableaupartieOfpottableau(miteroEntities bdd, List<pottableauBean> listtableau, pot pot, List<pottableauBean> selectedtableaux, IEnumerable<potLigneBean> DataGridpotItemsSource)
        {
            WorkDone<IEnumerable<pottableaupartieBean>> workDone = null;
            List<pottableaupartieBean> listtableaupartieBean = new List<pottableaupartieBean>();
            var LbpartiePattern = "{0}\n{1}";
            var LbpartiePatternComplet = "{0}\n{1}\n{2}";
            var codeCouleurtableau = "";
            // This copy is made before the try, so a null selectedtableaux throws to the caller
            // instead of returning an error.
            if (listtableau == null)
            {
                listtableau = new List<pottableauBean>();
                foreach (pottableauBean pot_Tab in selectedtableaux)
                {
                    listtableau.Add(pot_Tab);
                }
            }
            try
            {
                if (listtableau != null)
                {
                    foreach (pottableauBean potTabBean in listtableau)
                    {
                        // The colour comes from the selected bean with the same ID; when several
                        // match, the last wins.
                        foreach (var pot_Tab in selectedtableaux)
                        {
                            if (pot_Tab.ID == potTabBean.ID)
                            {
                                codeCouleurtableau = pot_Tab.CodeCouleurpottableau;
                            }
                        }
                        // The list is cached on the bean. Once built, later calls reuse it and
                        // only Table and Creneau are recomputed.
                        if (potTabBean.TabpartieList == null)
                        {
                            potTabBean.TabpartieList = new List<pottableaupartieBean>();
                            // Both queries use the bean ID as the tableau id. Their ordering below
                            // runs in memory, because the variables are typed IEnumerable.
                            IEnumerable<poule> poules = bdd.poules.Where(poule => poule.TAB_ID == potTabBean.ID);
                            IEnumerable<niveau> niveaux = bdd.niveaux.Where(niveau => niveau.TAB_ID == potTabBean.ID);
                            // Group codes are converted to numbers so they sort numerically: codes
                            // "1", "10", "2" come out as 1, 2, 10. A non-numeric code throws
                            // FormatException, returned as GENERIC_ERROR.
                            foreach (var poule in poules.OrderBy(poule => Convert.ToInt32(poule.POUL_CD)))
                            {
                                // Matches within a group follow PARTI_NB_ORDRE, and labels are
                                // joined with newlines. With division code "D1", group label "A"
                                // and match label "1-2", Lbpartietableau is "A\n1-2" and
                                // LbpartieComplet is "D1\nA\n1-2".
                                potTabBean.TabpartieList.AddRange(poule.tableau_parties.OrderBy(tab => tab.partie.PARTI_NB_ORDRE).Select(tabPart => new pottableaupartieBean { Lbpartie = tabPart.TABPART_LB_PARTIE, LbTypepartie = tabPart.poule.POUL_LB, LbpartieComplet = string.Format(LbpartiePatternComplet, poule.division.DIV_CD, tabPart.poule.POUL_LB, tabPart.TABPART_LB_PARTIE), Lbpartietableau = string.Format(LbpartiePattern, tabPart.poule.POUL_LB, tabPart.TABPART_LB_PARTIE), Heure = tabPart.TABPART_DT_HEURE, NumeroTable = tabPart.TABPART_NB_TABLE, ID = tabPart.TABPART_ID_TABLEAU, CodeCouleur = codeCouleurtableau, divisionBean = new divisionBean() { divisionLibelle = poule.division.DIV_CD } }));
                            }
                            // Levels follow NIVREF_NB and their matches follow
                            // TABPART_NM_ORDRE_NIVEAU. They are labelled like groups, but with the
                            // level's reference label.
                            foreach (var niveau in niveaux.OrderBy(n => n.niveau_ref.NIVREF_NB))
                            {
                                potTabBean.TabpartieList.AddRange(niveau.tableau_parties.OrderBy(tab => tab.TABPART_NM_ORDRE_NIVEAU).Select(tabPart => new pottableaupartieBean { Lbpartie = tabPart.TABPART_LB_PARTIE, LbTypepartie = tabPart.niveau.niveau_ref.NIVREF_LB, LbpartieComplet = string.Format(LbpartiePatternComplet, niveau.tableau.tour.division.DIV_CD, tabPart.niveau.niveau_ref.NIVREF_LB, tabPart.TABPART_LB_PARTIE), Lbpartietableau = string.Format(LbpartiePattern, tabPart.niveau.niveau_ref.NIVREF_LB, tabPart.TABPART_LB_PARTIE), Heure = tabPart.TABPART_DT_HEURE, NumeroTable = tabPart.TABPART_NB_TABLE, ID = tabPart.TABPART_ID_TABLEAU, CodeCouleur = codeCouleurtableau, divisionBean = new divisionBean() { divisionLibelle = niveau.tableau.tour.division.DIV_CD } }));
                            }
                            // The beans mirror stored data, so they start unchanged.
                            foreach (var bean in potTabBean.TabpartieList)
                                bean.BeanState = BeanState.Unchanged;
                        }
                        // Every grid row is scanned for the cell holding this match, and when
                        // several rows hold it the last one wins. A cell with neither label nor
                        // colour gives Table 0 and Creneau 0. Otherwise Table is the cell's table
                        // and Creneau the row's order number: a match in row 3 at table 5 gets
                        // Table 5, Creneau 3. A match in no cell keeps its earlier values.
                        foreach (var bean in potTabBean.TabpartieList)
                        {
                            foreach (var potCell in DataGridpotItemsSource)
                            {
                                var cell = potCell.Cells.FirstOrDefault(c => c.Idtableaupartie == bean.ID);
                                if (cell != null)
                                {
                                    if (cell.Lbpartie == null && cell.CodeCellCouleur == null)
                                    {
                                        bean.Table = 0;
                                        bean.Creneau = 0;
                                    }
                                    else
                                    {
                                        bean.Table = cell.NmTable;
                                        bean.Creneau = potCell.NmOrdre;//permet d'avoir le numero de l'intervalle pour ensuite récupérer le numéro du créneau dans la liste des intervalles
                                    }
                                }
                            }
                        }
                        // A tableau listed twice contributes its matches twice.
                        listtableaupartieBean.AddRange(potTabBean.TabpartieList);
                    }

                }

                return WorkDone<IEnumerable<pottableaupartieBean>>.BuildOk(listtableaupartieBean);

            }
            catch (ApplicationException e)
            {
                return WorkDone<IEnumerable<pottableaupartieBean>>.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDone<IEnumerable<pottableaupartieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<pottableaupartieBean>>.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }
        /// <summary>
        /// Deletes each listed row found on the pot through DeleteLignepot, which also deletes its
        /// cells and clears their matches. Ids not on the pot are skipped, and a null list does
        /// nothing. With saveChange true each row is saved on its own, so a failure part way keeps
        /// the rows already saved.
        /// </summary>
        public static WorkDoneNoData DeleteAllLignepot(miteroEntities bdd, pot pot, List<long> listIdLigne, bool saveChange)
        {
            try
            {
                if (listIdLigne != null)
                {
                    foreach (long idligne in listIdLigne)
                    {
                        ligne_pot ligne = pot.ligne_pots.FirstOrDefault(l => l.LIGNE_POT_ID == idligne);
                        if (ligne != null)
                        {
                            DeleteLignepot(bdd, ligne, false);
                            if (saveChange)
                            {
                                bdd.SaveChanges();
                            }
                        }
                    }
                }
                return WorkDoneNoData.OK;

            }
            catch (ApplicationException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Builds an unsaved row bean for the grid: pNbTable enabled empty cells, ID 0 so Savepot
        /// gives it an id, and state Modified. For example, pNbTable 5 with pDateDebut "10:00"
        /// gives five cells, Montpot and Mont of 5 and the label "10:00". Nothing touches the
        /// database.
        /// </summary>
        public static WorkDone<potLigneBean> CreateLigne(miteroEntities bdd, long ppotId, int pOrdre, string pDateDebut, int pNbTable, int pNbTableMax)
        {
            WorkDone<potLigneBean> workDone = null;
            try
            {
                potLigneBean ligneBean = new potLigneBean();

                ligneBean.BeanState = BeanState.Modified;

                long idligne = 0;
                ligneBean.Cells = new List<potCelluleBean>();
                potCelluleBean cell = new Models.Bean.potCelluleBean();
                for (int i = 0; i < pNbTable; i++)
                {
                    cell = new Models.Bean.potCelluleBean();
                    cell.IsEnabled = true;
                    ligneBean.Cells.Add(cell);
                }
                ligneBean.Montpot = pNbTable;

                ligneBean.potId = ppotId;

                ligneBean.ID = idligne;

                ligneBean.NmOrdre = pOrdre;

                ligneBean.LigneLb = pDateDebut;
                ligneBean.Mont = pNbTable;


                return WorkDone<potLigneBean>.BuildOk(ligneBean);
            }
            catch (ApplicationException e)
            {
                return WorkDone<potLigneBean>.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDone<potLigneBean>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDone<potLigneBean>.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }
        /// <summary>
        /// Lors de la recherche des cellules, celle si sont dans un ordre à peu pret correct car d'abord rangées à partir de 0, 
        /// donc pour 1 créneau et 5 tables , il y a d'abord le créneau 0 table0 puis le creneau 0 table 1 puis le créneau 0 table 2, etc
        /// ensuite le creneau 1 table 0 puis le creneau 1 table 1, puis le creneau1 table2.
        /// Il faut donc aiguiller la récupération des cellules à partir de la propriété CELL_NM_TABLE qui permet justement sa mise en correspondance
        /// avec les colonnes.
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="pot"></param>
        /// <param name="listtableaupartieBean"></param>
        /// <returns></returns>
        public static WorkDone<IEnumerable<potLigneBean>> SearchAllCellpot(miteroEntities bdd, pot pot, IEnumerable<pottableaupartieBean> listtableaupartieBean)
        {
            WorkDone<IEnumerable<potLigneBean>> workDone = null;
            try
            {
                // Rows are read in order number, so the grid's slots follow their stored order.
                IEnumerable<ligne_pot> listligne = pot.ligne_pots.OrderBy(li => li.LIGNE_POT_NM_ORDRE);
                List<potLigneBean> listLigneBean = new List<potLigneBean>();
                foreach (var minligne in listligne)
                {
                    potLigneBean ligneBean = new potLigneBean();
                    ligneBean.ID = minligne.LIGNE_POT_ID;
                    ligneBean.LigneLb = minligne.LIGNE_POT_LB;
                    ligneBean.NmOrdre = minligne.LIGNE_POT_NM_ORDRE;

                    ligneBean.potId = minligne.POT_ID;
                    ligneBean.Cells = new List<potCelluleBean>();
                    ligneBean.Montpot = (int)pot.POT_NB_TABLE_MAX;
                    // Column i takes the cell whose CELL_NM_TABLE is i + 1, so tables count from
                    // 1. With POT_NB_TABLE_MAX 4 the columns look for tables 1 to 4, and a missing
                    // table leaves an empty bean with ID 0.
                    for (int i = 0; i < pot.POT_NB_TABLE_MAX; i++)
                    {
                        potCelluleBean cellBean = new potCelluleBean();
                        cellule_pot cellpot = minligne.cellule_pots.FirstOrDefault(cell => cell.CELL_NM_TABLE == i + 1);

                        // A stored cell with no match also yields an empty bean, so its id is not
                        // carried and Savepot treats an edit to it as a new cell.
                        if (cellpot != null && cellpot.TABPART_ID_TABLEAU != null)
                        {
                            cellBean.ID = cellpot.CELLULE_ID;
                            cellBean.Lbpartie = cellpot.CELL_LB_PARTIE;
                            cellBean.Idtableaupartie = cellpot.TABPART_ID_TABLEAU;

                            cellBean.IdLigne = ligneBean.ID;
                            cellBean.CodeCellCouleur = cellpot.CELL_CODE_COULEUR;
                            cellBean.NmTable = (int)cellpot.CELL_NM_TABLE;

                            // Links the cell and the match bean both ways, so the grid and the
                            // match list share state; a match not in the given list stays
                            // unlinked.
                            pottableaupartieBean tabPartieBean = listtableaupartieBean.FirstOrDefault(beantableaupartie => beantableaupartie.ID == (long)cellpot.TABPART_ID_TABLEAU);

                            if (tabPartieBean != null)
                            {
                                cellBean.potTabpartieBean = tabPartieBean;
                                tabPartieBean.potCelluleBean = cellBean;

                            }
                        }
                        ligneBean.Cells.Add(cellBean);
                    }
                    ligneBean.Mont = (int)minligne.LIGNE_POT_NB_TABLE;
                    // A row is left out of the result when the pot has no table columns.
                    if (ligneBean.Montpot != 0 && ligneBean.Cells.Count > 0)
                    {
                        // For example, Mont 3 and Montpot 5 enable columns 0 to 2, dropping a
                        // stored disable colour, and the loop below disables columns 3 and 4.
                        for (int i = 0; i < ligneBean.Mont && i < ligneBean.Montpot; i++)
                        {
                            if (ligneBean.Cells[i].CodeCellCouleur == Constant.GRID_DISABLE_COLOR)
                            {
                                ligneBean.Cells[i].CodeCellCouleur = null;
                            }
                            ligneBean.Cells[i].IsEnabled = true;
                        }
                        // Columns past the row's own count are disabled and greyed, and they lose
                        // their match link, label and match id. Callers such as
                        // GetFichesPartiesParHoraire therefore see them as empty.
                        for (int i = ligneBean.Mont; i < ligneBean.Montpot; i++)
                        {
                            ligneBean.Cells[i].IsEnabled = false;
                            ligneBean.Cells[i].CodeCellCouleur = Constant.GRID_DISABLE_COLOR;
                            ligneBean.Cells[i].potTabpartieBean = null;
                            ligneBean.Cells[i].Lbpartie = null;
                            ligneBean.Cells[i].Idtableaupartie = null;
                        }
                        // The row and its cells mirror stored data, so they start unchanged.
                        foreach (potCelluleBean cellBean in ligneBean.Cells)
                            cellBean.BeanState = BeanState.Unchanged;
                        ligneBean.BeanState = BeanState.Unchanged;
                        listLigneBean.Add(ligneBean);
                    }
                }

                return WorkDone<IEnumerable<potLigneBean>>.BuildOk(listLigneBean);

            }
            catch (ApplicationException e)
            {
                return WorkDone<IEnumerable<potLigneBean>>.BuildError(WorkDoneStatus.SERVICE_ERROR, e.GetBaseException().Message);
            }
            catch (UpdateException e)
            {
                return WorkDone<IEnumerable<potLigneBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<potLigneBean>>.BuildError(WorkDoneStatus.GENERIC_ERROR, e.GetBaseException().Message);
            }

        }

        /// <summary>
        /// Tranches horaires d'un pot à cocher pour l'impression : une par ligne du pot, dans
        /// l'ordre des lignes, libellée par l'horaire de la ligne. An unknown pot gives an empty
        /// list.
        /// </summary>
        public static WorkDone<List<potTrancheBean>> GetTranchesHoraires(miteroEntities bdd, long potId)
        {
            try
            {
                // One query, filtered, ordered and projected on the database side, and read at
                // once with ToList.
                List<potTrancheBean> listTranche = bdd.ligne_pot.Where(ligne => ligne.POT_ID == potId).OrderBy(ligne => ligne.LIGNE_POT_NM_ORDRE).Select(ligne => new potTrancheBean() { ID = ligne.LIGNE_POT_ID, Horaire = ligne.LIGNE_POT_LB }).ToList();
                return WorkDone<List<potTrancheBean>>.BuildOk(listTranche);
            }
            catch (Exception e)
            {
                return WorkDone<List<potTrancheBean>>.BuildError(WorkDoneStatus.DAO_ERROR, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Fiches des parties placées sur les tranches horaires choisies d'un pot, par tranche puis
        /// par table, comme la grille du pot (SearchAllCellpot). Each match comes as the bean of
        /// its group (GettableaupartieBeanOfpoule) or level (GettableaupartieBeanOfniveauBean),
        /// with its tableau and the group or level label.
        /// nbOmises counts the placed matches left out: a side absent (bye) or a match marked not
        /// played, and for the sheets (detailTour false) a match whose two players are not known
        /// yet or whose bean cannot be read. The detail of a tour keeps those last ones, with
        /// blank names. Empty cells are not matches and are not counted.
        /// </summary>
        public static WorkDone<List<PDFFichePartie.FicheOrdonnee>> GetFichesPartiesParHoraire(miteroEntities bdd, long potId, List<long> trancheIds, out int nbOmises, bool detailTour)
        {
            // Set before the try because an out parameter must be assigned on every return path,
            // the error paths included.
            nbOmises = 0;
            try
            {
                pot pot = bdd.pots.FirstOrDefault(p => p.POT_ID == potId);
                if (pot == null)
                {
                    return WorkDone<List<PDFFichePartie.FicheOrdonnee>>.BuildError(WorkDoneStatus.SERVICE_ERROR, Resources.Error_pot_Not_Found);
                }
                // An empty match list is passed, since only cell positions and match ids are
                // needed. Columns disabled by SearchAllCellpot have no match id, so matches placed
                // there are neither listed nor counted.
                WorkDone<IEnumerable<potLigneBean>> workLignes = SearchAllCellpot(bdd, pot, new List<pottableaupartieBean>());
                if (!workLignes.IsOk)
                {
                    return WorkDone<List<PDFFichePartie.FicheOrdonnee>>.BuildError(workLignes.Status, workLignes.ErrorMessage);
                }

                List<PDFFichePartie.FicheOrdonnee> fiches = new List<PDFFichePartie.FicheOrdonnee>();
                // The beans of each group or level are read once, keyed "P" + group id or "N" +
                // level id.
                Dictionary<string, List<tableaupartieBean>> partiesLues = new Dictionary<string, List<tableaupartieBean>>();
                // Only the chosen slots are read, in row order and then table order, so the sheets
                // follow the grid.
                foreach (potLigneBean ligne in workLignes.Data.Where(l => trancheIds.Contains(l.ID)))
                {
                    foreach (potCelluleBean cell in ligne.Cells.Where(c => c.Idtableaupartie != null))
                    {
                        tableau_partie tabpart = divisionService.GettableaupartieById(bdd, (long)cell.Idtableaupartie).Data;
                        bool joueursConnus = tabpart.INSC_ID != null && tabpart.INS_INSC_ID != null;
                        // A match that belongs to neither a group nor a level is also counted and
                        // skipped, in both modes, since neither its tableau nor its label could be
                        // found.
                        if (tabpart.INSC_ID == Constant.INSC_ABSENT_ID || tabpart.INS_INSC_ID == Constant.INSC_ABSENT_ID || tabpart.partie?.PARTI_BL_NONJOUEE == 1
                            || (!joueursConnus && !detailTour) || (tabpart.poule == null && tabpart.niveau == null))
                        {
                            nbOmises++;
                            continue;
                        }

                        // For example, a match in group 12 uses the key "P12" and one in level 5
                        // uses "N5", so group and level ids never collide.
                        string cle = tabpart.poule != null ? "P" + tabpart.POUL_ID : "N" + tabpart.NIV_ID;
                        // Beans are read only for matches whose two players are known; the rest
                        // get the blank fallback below.
                        if (joueursConnus && !partiesLues.ContainsKey(cle))
                        {
                            // A group or level whose beans cannot be read gives no bean.
                            WorkDone<IEnumerable<tableaupartieBean>> workParties = tabpart.poule != null ? divisionService.GettableaupartieBeanOfpoule(bdd, tabpart.poule) : divisionService.GettableaupartieBeanOfniveauBean(bdd, divisionService.GetniveauBeanFromniveau(tabpart.niveau));
                            // A failed read is stored as an empty list, so the group or level is
                            // not read again and its matches then find no bean.
                            partiesLues.Add(cle, workParties.IsOk ? workParties.Data.ToList() : new List<tableaupartieBean>());
                        }
                        // The match is found by TABPART_ID_TABLEAU among its group's or level's
                        // beans.
                        tableaupartieBean partie = joueursConnus ? partiesLues[cle].FirstOrDefault(p => p.ID == tabpart.TABPART_ID_TABLEAU) : null;
                        if (partie == null)
                        {
                            if (!detailTour)
                            {
                                nbOmises++;
                                continue;
                            }
                            // The fallback carries only the id, label, time and table number;
                            // NbManches keeps the bean's default value.
                            partie = new tableaupartieBean() { ID = tabpart.TABPART_ID_TABLEAU, Lbpartie = tabpart.TABPART_LB_PARTIE, Heure = tabpart.TABPART_DT_HEURE, NbTable = tabpart.TABPART_NB_TABLE };
                        }

                        // The tableau and the label come from the group when there is one, and
                        // otherwise from the level.
                        fiches.Add(new PDFFichePartie.FicheOrdonnee()
                        {
                            Tableau = tabpart.poule != null ? tabpart.poule.tableau : tabpart.niveau.tableau,
                            Libelle = tabpart.poule != null ? tabpart.poule.POUL_LB : tabpart.niveau.niveau_ref.NIVREF_LB,
                            NbManches = partie.NbManches,
                            Partie = partie
                        });
                    }
                }
                return WorkDone<List<PDFFichePartie.FicheOrdonnee>>.BuildOk(fiches);
            }
            catch (Exception ex)
            {
                // Any failure, including one inside the divisionService calls, returns DAO_ERROR;
                // nbOmises then holds the count reached so far.
                return WorkDone<List<PDFFichePartie.FicheOrdonnee>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }
    }
}
