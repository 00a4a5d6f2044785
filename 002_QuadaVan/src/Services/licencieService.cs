/*
 * Reads, saves, deletes and searches licencie rows through a context passed in by the caller, and
 * reports every outcome as a WorkDone result instead of throwing. Savelicencie and Deletelicencie
 * sort exceptions by type: ApplicationException becomes SERVICE_ERROR, UpdateException becomes
 * DAO_ERROR and anything else becomes GENERIC_ERROR. The other methods report every exception as
 * DAO_ERROR. Savelicencie and ExistDoublon normalize names the same way, so duplicate checks
 * compare against the stored form. The LIC_BL_LOCAL flag and the PREFIX_LICENCE_NA number prefix
 * written on save are what GetTypelicencieFromlicencieId reads back to classify a licencie, and
 * Deletelicencie uses the same flag to decide whether a row is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;

namespace QuadaVan.Services
{
    public static class licencieService
    {
        #region Select
        public static WorkDone<licencie> GetlicencieByID(miteroEntities bdd, long id)
        {
            WorkDone<licencie> rq = null;

            try
            {
                // A missing ID gives an OK result with null Data, and Deletelicencie relies on
                // this to report its not-found error.
                licencie licencie = bdd.licencies.Where(lic => lic.LIC_ID == id).FirstOrDefault();

                return WorkDone<licencie>.BuildOk(licencie);
            }
            catch (Exception ex)
            {
                return WorkDone<licencie>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        public static WorkDone<licencie> GetlicencieByNum(miteroEntities bdd, string num)
        {
            WorkDone<licencie> rq = null;

            try
            {
                // The licence number must match exactly, and Data is null when no row has it.
                licencie licencie = bdd.licencies.Where(lic => lic.LIC_NB_LICENCE == num).FirstOrDefault();

                return WorkDone<licencie>.BuildOk(licencie);
            }
            catch (Exception ex)
            {
                return WorkDone<licencie>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }
        #endregion

        #region Save
        public static WorkDone<BeanKey> Savelicencie(miteroEntities bdd, licencie licencie, EnumTypelicencie typelicencie, BeanKey beankey)
        {
            WorkDone<BeanKey> rq = null;

            try
            {
                // The new-record setup runs only when the entity is untracked and the key says it
                // is new; an existing entity skips straight to the classement check.
                if (licencie.EntityKey == null && beankey.IsNew)
                {
                    // The ID is assigned first because the SANS_LICENCE number below is built from
                    // it.
                    licencie.LIC_ID = IdentityService.GetIdLicencie();

                    if (typelicencie == EnumTypelicencie.SANS_LICENCE)
                    {
                        // Math.Abs drops a minus sign, so an ID of -42 yields the prefix followed
                        // by 42.
                        licencie.LIC_NB_LICENCE = Constant.PREFIX_LICENCE_NA + Math.Abs(licencie.LIC_ID);
                    }

                    // LOCALE and SANS_LICENCE both get the local flag 1, while for FFTT the flag
                    // is left as the caller set it.
                    if (typelicencie != EnumTypelicencie.FFTT)
                    {
                        licencie.LIC_BL_LOCAL = 1;
                    }

                    // Suite à la suppression de la zone à l'écran
                    if (!licencie.LIC_NB_POINT.HasValue || licencie.LIC_NB_POINT < 500)
                    {
                        // Null or low point totals are raised to a floor of 500: 320 becomes 500,
                        // while 1200 stays 1200.
                        licencie.LIC_NB_POINT = 500;
                    }

                    licencie.PERS_LB_NOM = licencie.PERS_LB_NOM.ToUpper();
                    // A first name of 'jEAN' becomes 'Jean'. A null surname or first name, or an
                    // empty first name, makes these calls throw, and the method ends with
                    // GENERIC_ERROR.
                    licencie.PERS_LB_PRENOM = licencie.PERS_LB_PRENOM.Substring(0, 1).ToUpper() + licencie.PERS_LB_PRENOM.Substring(1).ToLower();

                    bdd.licencies.AddObject(licencie);
                }

                // This check applies to new and existing records alike, and a null type_classement
                // throws here and ends as GENERIC_ERROR.
                if (licencie.type_classement.TCLST_CD == Constant.classement_NUMEROTE_CODE)
                {
                    licencie.LIC_FG_ECHELON = Constant.classement_NUMEROTE_FG_ECHELON;
                }

                bdd.SaveChanges();

                // The returned key is marked as not new, so a later save with the same key takes
                // the existing-record path.
                BeanKey keyInfo = new BeanKey();
                keyInfo.IsNew = false;
                keyInfo.ID = licencie.LIC_ID;
                keyInfo.BeanType = EnumBeanType.licencie;

                return WorkDone<BeanKey>.BuildOk(keyInfo);
            }
            catch (ApplicationException ex)
            {
                // ApplicationException derives from Exception, so it has to be caught first to
                // keep its SERVICE_ERROR mapping.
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
        #endregion

        #region Delete
        public static WorkDoneNoData Deletelicencie(miteroEntities bdd, long id)
        {
            try
            {
                WorkDone<licencie> rqlicencie = GetlicencieByID(bdd, id);

                if (rqlicencie.IsOk)
                {
                    if (rqlicencie.Data != null)
                    {
                        // Only rows whose local flag is null or non-zero are deleted. A row
                        // flagged 0 is left in place, and the method still returns OK.
                        if (!rqlicencie.Data.LIC_BL_LOCAL.HasValue || rqlicencie.Data.LIC_BL_LOCAL != 0)
                        {
                            // A licencie still referenced by joueurs is refused with SERVICE_ERROR
                            // before any deletion is attempted.
                            if (rqlicencie.Data.joueurs.Count > 0)
                            {
                                throw new ApplicationException(Resources.Error_licencie_Has_joueur);
                            }

                            bdd.licencies.DeleteObject(rqlicencie.Data);
                            bdd.SaveChanges();
                        }

                        return WorkDoneNoData.OK;
                    }
                    else
                    {
                        // An unknown ID reports SERVICE_ERROR through the ApplicationException
                        // handler.
                        throw new ApplicationException(Resources.Error_licencie_Not_Found);
                    }
                }
                else
                {
                    // A failed lookup is rethrown as a plain Exception, so it reaches the last
                    // handler and reports GENERIC_ERROR with the lookup's message.
                    throw new Exception(rqlicencie.ErrorMessage);
                }

            }
            catch (ApplicationException ex)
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
        #endregion

        #region Search
        public static WorkDone<IEnumerable<licencieBean>> Searchlicencie(miteroEntities bdd, licencieSearchCriterion licencieCriterion)
        {
            WorkDone<IEnumerable<licencieBean>> rq = null;

            try
            {
                // Filters are stacked on one IQueryable and applied only for criteria that are
                // set, so an empty criterion returns all rows up to the limit. Nothing runs
                // against the database until the result is enumerated.
                IQueryable<licencie> liclist = bdd.licencies;

                string nom = licencieCriterion.Nom;
                if (!string.IsNullOrEmpty(nom))
                {
                    // Surname, first name, licence number and club name use prefix matching, so
                    // 'DU' finds 'DUPONT'.
                    liclist = liclist.Where(lic => lic.PERS_LB_NOM.StartsWith(nom));
                }

                string prenom = licencieCriterion.Prenom;
                if (!string.IsNullOrEmpty(prenom))
                {
                    liclist = liclist.Where(lic => lic.PERS_LB_PRENOM.StartsWith(prenom));
                }

                if (!licencieCriterion.Sexe.Equals(EnumSexe.All))
                {
                    // The name of the enum member is compared to the stored value, so EnumSexe.M
                    // filters on 'M'.
                    string sexe = licencieCriterion.Sexe.ToString();

                    liclist = licencieCriterion.Sexe.Equals(EnumSexe.M) ? liclist.Where(lic => lic.PERS_FG_SEXE.Equals(sexe)) : liclist.Where(lic => lic.PERS_FG_SEXE.Equals(sexe));
                }

                string nmlicencie = licencieCriterion.Nmlicencie;
                if (!string.IsNullOrEmpty(nmlicencie))
                {
                    liclist = liclist.Where(lic => lic.LIC_NB_LICENCE.StartsWith(nmlicencie));
                }

                string nmclub = licencieCriterion.Nmclub;
                if (!string.IsNullOrEmpty(nmclub))
                {
                    liclist = liclist.Where(lic => lic.club.CLUB_NM.StartsWith(nmclub));
                }

                long? categorieSportive = licencieCriterion.CategorieSportive;
                if (categorieSportive.HasValue)
                {
                    // The category and certificate filters are exact matches, not prefix matches.
                    liclist = liclist.Where(lic => lic.CAT_SPORT_ID == categorieSportive);
                }

                string certificat = licencieCriterion.Certificat;
                if (!string.IsNullOrEmpty(certificat))
                {
                    liclist = liclist.Where(lic => lic.LIC_FG_CERTIFICAT.Equals(certificat));
                }



                // Rows are sorted before the limit is applied, so the capped rows are the first
                // names alphabetically. A missing or non-numeric limit parameter makes
                // int.Parse throw, which gives DAO_ERROR.
                var lics = liclist
                                  .OrderBy(l => l.PERS_LB_NOM).ThenBy(l => l.PERS_LB_PRENOM)
                                  .Take(int.Parse(ContextManager.Parameters[Constant.parametre_LIMIT_SEARCH]))
                                  .Select(l =>
                                      new licencieBean
                                      {
                                          ID = l.LIC_ID,
                                          Nom = l.PERS_LB_NOM,
                                          Prenom = l.PERS_LB_PRENOM,
                                          Nmlicencie = l.LIC_NB_LICENCE,
                                          DtNaissance = l.PERS_DT_NAISSANCE,
                                          NbPoints = l.LIC_NB_POINT,
                                          Lbclassement = l.type_classement.TCLST_LB,
                                          Cdclassement = l.type_classement.TCLST_CD,
                                          FgEchelon = l.LIC_FG_ECHELON,
                                          Place = l.LIC_NB_PLACE,
                                          Sexe = l.PERS_FG_SEXE,
                                          Lbclub = l.club.CLUB_LB_COURT,
                                          Typelicencie = l.LIC_FG,
                                          IdCategorieSportive = l.CAT_SPORT_ID,
                                          IdCategorieAdministrative = l.CAT_ID,
                                          LbCategorieAdministrative = l.cat.CAT_LB,
                                          LbCategorieSportive = l.cat_sport.CAT_LB,
                                          DtValidation = l.LIC_DT_VALIDATION,
                                          Certificat = l.LIC_FG_CERTIFICAT,
                                          IsDouble = l.LIC_BL_DOUBLE

                                      }).OrderBy(bean => bean.Nom).ThenBy(bean => bean.Prenom);
                // The query is returned without running, so the caller's context must stay open
                // while the beans are read.
                return WorkDone<IEnumerable<licencieBean>>.BuildOk(lics);
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<licencieBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }
        #endregion

        #region Exist
        public static WorkDone<bool> ExistDoublon(miteroEntities bdd, licencie licencie)
        {
            WorkDone<bool> rq = null;

            try
            {
                var doublon = false;

                // This uses the same normalization as Savelicencie, so raw input such as 'dupont'
                // and 'jEAN' matches a stored 'DUPONT' and 'Jean'. An empty first name throws here
                // and gives DAO_ERROR.
                var nom = licencie.PERS_LB_NOM.ToUpper();
                var prenom = licencie.PERS_LB_PRENOM.Substring(0, 1).ToUpper() + licencie.PERS_LB_PRENOM.Substring(1).ToLower();

                // Excluding the licencie's own LIC_ID keeps an edited record from matching itself.
                var licencieDoublon = bdd.licencies.Where(lic => lic.PERS_LB_PRENOM.Equals(prenom))
                                                   .Where(lic => lic.PERS_LB_NOM.Equals(nom))
                                                   .Where(lic => lic.PERS_DT_NAISSANCE == licencie.PERS_DT_NAISSANCE)
                                                   .Where(lic => lic.LIC_ID != licencie.LIC_ID)
                                                   .FirstOrDefault();

                if (licencieDoublon != null)
                {
                    doublon = true;
                }

                return WorkDone<bool>.BuildOk(doublon);
            }
            catch (Exception ex)
            {
                return WorkDone<bool>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }


        }
        public static WorkDone<bool> ExistNumLicencie(miteroEntities bdd, string pNumLicencie, long pIdLicencie)
        {
            WorkDone<bool> rq = null;

            try
            {
                var doublon = false;

                // The result is true only when another licencie, by ID, already holds this number,
                // so re-saving a record with its own number is allowed.
                licencie licencieNum = bdd.licencies.Where(lic => lic.LIC_NB_LICENCE.Equals(pNumLicencie))
                                                    .Where(lic => lic.LIC_ID != pIdLicencie)
                                                    .FirstOrDefault();

                if (licencieNum != null)
                {
                    doublon = true;
                }

                return WorkDone<bool>.BuildOk(doublon);
            }
            catch (Exception ex)
            {
                return WorkDone<bool>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }


        }
        #endregion

        #region Other
        /// <summary>
        /// Retourne le Type de licencie en fonction du N° de licence (NA si pas de licence, Local si licence interne ou FFTT)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static WorkDone<EnumTypelicencie> GetTypelicencieFromlicencieId(miteroEntities bdd, long id)
        {
            WorkDone<EnumTypelicencie> rq = null;
            try
            {
                // Only the licence number and the local flag are fetched.
                var qRq = from lic in bdd.licencies

                               where (lic.LIC_ID == id)

                               select new { NmLic = lic.LIC_NB_LICENCE, isLocal = lic.LIC_BL_LOCAL };


                var wot = qRq.Select(lic => new { lic.NmLic, lic.isLocal }).FirstOrDefault();

                // A flag of 0 means FFTT whatever the number. Otherwise, a non-blank number whose
                // first character differs from PREFIX_LICENCE_NA is LOCALE, and a blank or
                // prefixed number is SANS_LICENCE. A null flag is not equal to 0, so it falls
                // through to the number test. An unknown ID leaves wot null, which throws and ends
                // as DAO_ERROR.
                var typeLicencie = (wot.isLocal == 0 ? EnumTypelicencie.FFTT : (!string.IsNullOrWhiteSpace(wot.NmLic) && !wot.NmLic.Substring(0, 1).Equals(Constant.PREFIX_LICENCE_NA) ? EnumTypelicencie.LOCALE : EnumTypelicencie.SANS_LICENCE));

                return WorkDone<EnumTypelicencie>.BuildOk(typeLicencie);
            }
            catch (Exception ex)
            {
                return WorkDone<EnumTypelicencie>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }
        #endregion
    }
}
