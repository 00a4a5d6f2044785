/*
 * Wraps reads and writes of parameter rows and per-user tab rows in WorkDone results, turning
 * exceptions raised inside each method into an error status that carries the innermost exception's
 * message. The read methods use a context passed in by the caller and return queries that have not
 * yet run, so the caller must enumerate them before disposing that context. Save commits the
 * caller's pending changes and then reloads shared data through ContextManager. SaveUserTabs opens
 * and disposes its own context instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using QuadaVan.Commons;
using QuadaVan.Models;

namespace QuadaVan.Services
{
    public static class ParameterService
    {
        #region Select

        /// <summary>
        /// Get All parameters
        /// </summary>
        /// <returns></returns>
        public static WorkDone<IEnumerable<parametre>> GetAllParameters(miteroEntities bdd)
        {
            WorkDone<IEnumerable<parametre>> rq = null;

            try
            {
                // The set is returned without being enumerated, so a database failure appears when
                // the caller iterates it, outside this try block.
                var parameters = bdd.parametres;

                return WorkDone<IEnumerable<parametre>>.BuildOk(parameters);
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<parametre>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Get a parameter by its code
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static WorkDone<parametre> GetParameterByCode(miteroEntities bdd, string code)
        {
            WorkDone<parametre> rq = null;

            try
            {
                // When no row has the code, FirstOrDefault yields null and the result is still OK,
                // so callers must check Data for null.
                var parameter = bdd.parametres.Where(param => param.PARM_CD.Equals(code)).FirstOrDefault();

                return WorkDone<parametre>.BuildOk(parameter);
            }
            catch (Exception ex)
            {
                return WorkDone<parametre>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }
        #endregion

        #region Save

        /// <summary>
        /// Save Action
        /// </summary>
        /// <returns></returns>
        public static WorkDoneNoData Save(miteroEntities bdd)
        {
            try
            {
                // Changes are committed before the reload, so a failed reload reports
                // GENERIC_ERROR even though the rows are already saved.
                bdd.SaveChanges();

                var reloadData = ContextManager.LoadDataContext();

                if (reloadData.IsOk)
                {
                    return WorkDoneNoData.OK;
                }
                else
                {
                    return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, reloadData.ErrorMessage);
                }
            }
            catch (System.Data.UpdateException ex)
            {
                // UpdateException is caught before the general handler so that a rejected save
                // maps to DAO_ERROR rather than GENERIC_ERROR.
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }
        #endregion

        internal static WorkDone<IEnumerable<user_tab>> GetUserTabs(miteroEntities bdd)
        {
            try
            {
                // Tabs come back sorted by NM_ORDRE, and the query only runs when the caller
                // enumerates it.
                var rq = from t in bdd.user_tab
                         orderby t.NM_ORDRE
                         select t;
                return WorkDone<IEnumerable<user_tab>>.BuildOk(rq);
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<user_tab>>.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }

        public static WorkDoneNoData SaveUserTabs(IEnumerable<user_tab> pUserTabsToSave)
        {
            try
            {
                // The method uses its own context rather than one from a caller, so the rewrite is
                // committed and disposed here.
                using (var bdd = ContextManager.GetDbContext())
                {

                    var xx = bdd.user_tab;
                    // Every existing tab row is marked for deletion, so the table is replaced
                    // wholesale, and an empty input leaves it with no rows.
                    foreach (var item in xx)
                    {
                        bdd.user_tab.DeleteObject(item);
                    }
                    // Incoming tabs are renumbered from 1 in their NM_ORDRE order, which closes
                    // gaps: input orders 5, 2, 9 are saved as 2→1, 5→2, 9→3.
                    short nOrdre = 1;
                    foreach (var item in pUserTabsToSave.OrderBy(t => t.NM_ORDRE))
                    {
                        // Only the listed fields are copied into new entities, so the incoming
                        // objects themselves are never attached to this context.
                        var newTab = new user_tab()
                        {
                            NM_ORDRE = nOrdre++,
                            BL_OPENED = item.BL_OPENED,
                            BL_SHOWMENU = item.BL_SHOWMENU,
                            FORM_TYPE = item.FORM_TYPE,
                            TAB_ALIAS = item.TAB_ALIAS,
                            TAB_ID = item.TAB_ID
                        };
                        bdd.user_tab.AddObject(newTab);
                    }
                    // One SaveChanges call submits the deletions and insertions together.
                    bdd.SaveChanges();
                }
                return WorkDoneNoData.OK;
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }
    }


}
