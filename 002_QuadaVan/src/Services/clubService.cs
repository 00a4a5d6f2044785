using QuadaVan.Commons;
using QuadaVan.Models.Bean;
using QuadaVan.Criterion;
using QuadaVan.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Constant = QuadaVan.Commons.Constant;

namespace QuadaVan.Services
{
    public static class clubService
    {
        /// <summary>
        /// Returns host club by Id
        /// </summary>
        /// <param name="bdd">database context</param>
        /// <param name="id">Id of the host club to return</param>
        /// <returns>The host club if found, else null; on failure, a WorkDone containing an error description</returns>
        public static WorkDone<club> GetclubByID(miteroEntities bdd, long id)
        {
            try
            {
                var clu = (from c in bdd.clubs
                           where c.CLUB_ID == id
                           select c).FirstOrDefault();

                // A missing club is still an OK result, with Data set to null.
                return WorkDone<club>.BuildOk(clu);
            }
            catch (Exception ex)
            {
                // GetBaseException gives the innermost message, typically the provider's own error
                // rather than the Entity Framework wrapper.
                return WorkDone<club>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Return the host club with the primary key
        /// This host club will not have referenced objects istantiate
        /// </summary>
        /// <param name="bdd">database context</param>
        /// <param name="id">host club Id</param>
        /// <returns>a host club</returns>
        public static club GetQuickclubByID(miteroEntities bdd, long? id)
        {
            // Any failure is swallowed, so null means either no such club or a database error.
            try
            {
                return (from c in bdd.clubs
                        where c.CLUB_ID == id
                        select c).FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves or updates a host club
        /// </summary>
        /// <param name="bdd">database context</param>
        /// <param name="club">host club to save</param>
        /// <returns>The saved BeanKey</returns>
        public static WorkDone<BeanKey> Saveclub(miteroEntities bdd, club club)
        {
            try
            {
                // A null EntityKey marks a club not yet tracked by the context. It gets a new id
                // before AddObject. A tracked club is only updated by SaveChanges.
                if (club.EntityKey == null)
                {
                    club.CLUB_ID = IdentityService.GetIdClub();
                    bdd.clubs.AddObject(club);
                }
                bdd.SaveChanges();

                BeanKey beanKey = new BeanKey
                {
                    IsNew = false,
                    ID = club.CLUB_ID,
                    BeanType = EnumBeanType.club
                };

                return WorkDone<BeanKey>.BuildOk(beanKey);
            }
            catch (System.ApplicationException ex)
            {
                return WorkDone<BeanKey>.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (System.Data.UpdateException ex)
            {
                return WorkDone<BeanKey>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                return WorkDone<BeanKey>.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }


        /// <summary>
        /// Deletes an host club by it's id
        /// Only clubs with a negative id are removed, and only when they have no licencies
        /// </summary>
        /// <param name="bdd">database context</param>
        /// <param name="id">Host club Id</param>
        public static WorkDoneNoData Deleteclub(miteroEntities bdd, long id)
        {
            try
            {
                WorkDone<club> wdClub = GetclubByID(bdd, id);

                if (wdClub.IsOk)
                {
                    club clu = wdClub.Data;
                    if (clu != null)
                    {
                        // Only clubs with a negative id are ever deleted. A club with id zero or
                        // above is left in place and the method still returns OK, so callers
                        // cannot tell the two cases apart.
                        if (clu.CLUB_ID < 0)
                        {
                            // Both member collections must be empty. The ApplicationException
                            // thrown here is reported as SERVICE_ERROR and no delete is attempted.
                            if (clu.licencies.Count != 0 || clu.LICENCIE_CORPOs.Count != 0)
                            {
                                throw new ApplicationException(Properties.Resources.Error_club_Has_licencie);
                            }
                            bdd.clubs.DeleteObject(clu);
                            bdd.SaveChanges();
                        }

                        return WorkDoneNoData.OK;
                    }
                    else
                    {
                        // An unknown id is reported as SERVICE_ERROR through the first catch.
                        throw new ApplicationException(Properties.Resources.Error_club_Not_Found);
                    }
                }
                else
                {
                    // A failed lookup is rethrown as a plain Exception, so a database error during
                    // lookup comes back as GENERIC_ERROR, not DAO_ERROR.
                    throw new Exception(wdClub.ErrorMessage);
                }
            }
            catch (System.ApplicationException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (System.Data.UpdateException ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }
        }


        /// <summary>
        /// Searches for host clubs with the specified entries in database
        /// </summary>
        /// <param name="bdd">database context</param>
        /// <param name="clubCriterion">Host Clubs to be found contain this criterion </param>
        /// <returns>IEnumeration containing the corresponding Beans host clubs  </returns>
        public static WorkDone<IEnumerable<clubBean>> Searchclub(miteroEntities bdd, clubSearchCriterion clubCriterion)
        {
            try
            {
                var clubs = bdd.clubs.AsQueryable();

                // A null or empty criterion skips its filter. With both empty, every club is
                // returned, up to the limit.
                if (!string.IsNullOrEmpty(clubCriterion.Nmclub))
                {
                    clubs = clubs.Where(c => c.CLUB_NM.StartsWith(clubCriterion.Nmclub));
                }

                if (!string.IsNullOrEmpty(clubCriterion.Lbclub))
                {
                    // The label matches if it appears in either the short or the long label. This
                    // filter is combined with the number filter.
                    clubs = clubs.Where(c => c.CLUB_LB_COURT.Contains(clubCriterion.Lbclub) ||
                                              c.CLUB_LB_LONG.Contains(clubCriterion.Lbclub));
                }
                
                #region This part manage a limited search and the filters
                // The query is deferred. OrderBy runs before Take, so the limit keeps the first N
                // clubs by long label. For example, a limit of 50 keeps labels ranked 1 to 50. A
                // missing or non-numeric limit parameter makes int.Parse throw, and that is
                // reported as DAO_ERROR.
                var result = clubs.OrderBy(clu => clu.CLUB_LB_LONG).Take(int.Parse(ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH])).Select(c => new clubBean
                {
                    ID = c.CLUB_ID,
                    Nmclub = c.CLUB_NM,
                    LbclubCourt = c.CLUB_LB_COURT,
                    LbclubLong = c.CLUB_LB_LONG,
                    FgTypeclub = c.CLUB_FG,
                });

                // The returned sequence has not run yet. It executes when enumerated, after this
                // try block, so database errors at that point are not turned into a status and the
                // context must still be open.
                return WorkDone<IEnumerable<clubBean>>.BuildOk(result);
                #endregion
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<clubBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }


        /// <summary>
        /// Returns true if the numclub exist otherwise, returns false
        /// </summary>
        /// <param name="bdd">Instance of database Model</param>
        /// <param name="numclub">numclub checked in database</param>
        /// <param name="id">id of host club checked</param>
        /// <returns>true if the numclub exist otherwise, returns false</returns>
        public static WorkDone<bool> IsNumclubExist(miteroEntities bdd, string numclub, long id)
        {
            try
            {
                // The club's own id is excluded, so re-saving a club under its unchanged number
                // does not count as a clash. For example, club 5 numbered "A1", checked with "A1"
                // and id 5, gives false.
                var clu = (from c in bdd.clubs
                           where c.CLUB_NM.Equals(numclub) && c.CLUB_ID != id
                           select c).FirstOrDefault();

                return WorkDone<bool>.BuildOk(clu != null);
            }
            catch (Exception ex)
            {
                return WorkDone<bool>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Returns host club which has the numclub specified
        /// </summary>
        /// <param name="bdd">database context</param>
        /// <param name="numclub">Numclub of host club to return</param>
        /// <returns>The host club if found, else null; on failure, a WorkDone containing an error description</returns>
        public static WorkDone<club> GetclubByNumclub(miteroEntities bdd, string numclub)
        {
            try
            {
                var clu = (from c in bdd.clubs
                           where c.CLUB_NM.Equals(numclub)
                           select c).FirstOrDefault();

                return WorkDone<club>.BuildOk(clu);
            }
            catch (Exception ex)
            {
                return WorkDone<club>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Return the numclub with ID
        /// </summary>
        /// <param name="bdd">database context</param>
        /// <param name="ID">host club Id</param>
        /// <returns>a numclub</returns>
        public static WorkDone<string> GetNumclubByID(miteroEntities bdd, long? ID)
        {
            try
            {
                var clu = (from c in bdd.clubs
                           where c.CLUB_ID == ID
                           select c.CLUB_NM).FirstOrDefault();

                // Data is null when no club has this id.
                return WorkDone<string>.BuildOk(clu);
            }
            catch (Exception ex)
            {
                return WorkDone<string>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }
    }
}
