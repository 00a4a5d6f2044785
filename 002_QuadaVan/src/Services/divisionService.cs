/*
 * Manages divisions and their tours against an entity context that the caller passes in and owns.
 * Savedivision creates or updates a division, giving a new one a default first tour with one group
 * table and rewriting its category links. The lookup and search methods project tables, tours and
 * divisions into flat divisionBean rows. Deletedivision removes a division's dependents before the
 * division itself. Every method catches exceptions and returns a WorkDone or WorkDoneNoData status
 * instead of throwing, but the search results are deferred queries that only run when the caller
 * enumerates them, so the context must still be open then.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;

namespace QuadaVan.Services
{
	public static partial class divisionService
	{
		/// <summary>
		/// sauvegarde/mis a jour en base de la division
		/// </summary>
		/// <param name="pBdd"></param>
		/// <returns></returns>
		public static WorkDoneNoData Savedivision(miteroEntities pBdd, division pDivision, IEnumerable<CategorieBean> pCategories)
		{
			List<tour> lListeTours = new List<tour>();
			List<tableau> lListeTableaux = new List<tableau>();
			try
			{
				// When this lookup is not OK, no epreuve is attached and a new division gets no
				// DIV_CD, but the save still goes ahead.
				WorkDone<epreuve> lepreuve = GetepreuveById(pBdd, pDivision.EPRV_ID);
				if (lepreuve.IsOk)
				{
					pDivision.epreuve = lepreuve.Data;
				}

				// création de la division
				if (pDivision.EntityState == EntityState.Detached ||
					 pDivision.EntityState == EntityState.Added)
				{
					// Detached or Added means a new division, so it gets a fresh identifier from
					// IdentityService before any child row refers to it.
					pDivision.DIV_ID = IdentityService.GetIdDivision();
					if (lepreuve.IsOk)
					{
						// The code is the epreuve flag followed by the absolute value of the id,
						// so a flag of F and an id of -42 give F42.
						pDivision.DIV_CD = lepreuve.Data.EPRV_FG +
							Math.Abs(pDivision.DIV_ID).ToString();
					}
					// A new division is always tied to the base organisation value, whatever
					// ORGA_ID it arrived with.
					pDivision.ORGA_ID = QuadaVan.Commons.Constant.ID_VALEUR_BASE;

					//Création du premier tour par default
					tour ltour = new tour();
					ltour.TOUR_ID = IdentityService.GetIdTour();
					ltour.TOUR_LB = Resources.tour + " " + pDivision.DIV_NB_TOUR;
					ltour.TOUR_NB_GROUPE = 1;
					ltour.TOUR_LB_USER_MODIF = Commons.Constant.LB_USER;
					ltour.TOUR_DT = pDivision.DIV_DT_TOUR;
					ltour.TOUR_DT_CREATION = DateTime.Now;
					ltour.TOUR_NM = pDivision.DIV_NB_TOUR;


					//Création du premier tableau par default
					tableau ltableau = new tableau();
					ltableau.TAB_ID = IdentityService.GetTableauID();
					ltableau.TAB_NB_GROUPE = 1;
					// The group label reuses the group number just set, so the default table is
					// labelled as group 1.
					ltableau.TAB_LB = Resources.Groupe + " " + ltableau.TAB_NB_GROUPE.ToString();
					ltableau.TAB_DT_CREATION = DateTime.Now;
					// The table time falls back to the current time when the tour has no date.
					ltableau.TAB_DT_HEURE = (DateTime)(ltour.TOUR_DT == null ? DateTime.Now : ltour.TOUR_DT);
					ltableau.TAB_LB_USER_MODIF = Commons.Constant.LB_USER;
					ltour.tableaux.Add(ltableau);

					pDivision.tours.Add(ltour);

					pBdd.divisions.AddObject(pDivision);

				}
				else
				{
					// For an existing division, its tours are reloaded in TOUR_NM order and added
					// back into the navigation collections along with their tables.
					lListeTours = pBdd.tours.Where(x => x.DIV_ID == pDivision.DIV_ID).OrderBy(x => x.TOUR_NM).ToList();

					foreach (tour tr in lListeTours)
					{
						lListeTableaux = pBdd.tableaux.Where(x => x.TOUR_ID == tr.TOUR_ID).ToList();
						foreach (tableau tab in lListeTableaux)
						{
							// A table without an alias takes the division code, so later searches
							// find an alias on every table of this division.
							if (string.IsNullOrEmpty(tab.TAB_ALIAS))
							{
								tab.TAB_ALIAS = pDivision.DIV_CD;
							}
							tr.tableaux.Add(tab);
						}
						pDivision.tours.Add(tr);
					}

				}

				//On supprime d'abord les anciennes catégories affectées
				foreach (categorie_epreuve lCategorieEpreuve in pDivision.categorie_epreuves.ToList())
				{
					// Iterating over a ToList copy is needed because deleting a link also changes
					// the categorie_epreuves collection being looped over.
					pBdd.categorie_epreuve.DeleteObject(lCategorieEpreuve);
				}

				// on ajoute les nouvelles categorie
				foreach (CategorieBean lcategorie in pCategories)
				{
					// One link row is built per category passed in, so the division ends up with
					// exactly the categories in pCategories; an empty sequence leaves it with
					// none.
					categorie_epreuve lCategorieEpreuve = new categorie_epreuve();
					lCategorieEpreuve.DIV_ID = pDivision.DIV_ID;
					lCategorieEpreuve.CAT_ID = lcategorie.ID;
					pDivision.categorie_epreuves.Add(lCategorieEpreuve);
				}

				pDivision.DIV_LB_USER_MODIF = QuadaVan.Commons.Constant.LB_USER;

				// With no division date, the date of the tour with the highest TOUR_NM is copied
				// up; for a new division that is the default tour's date.
				if (!pDivision.DIV_DT_TOUR.HasValue)
				{
					pDivision.DIV_DT_TOUR = pDivision.tours.OrderByDescending(t => t.TOUR_NM).FirstOrDefault().TOUR_DT;
				}

				// A single SaveChanges commits the insert or update together with the category
				// deletions and additions.
				pBdd.SaveChanges();
				return WorkDoneNoData.OK;
			}
			catch (ApplicationException exc)
			{
				return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, exc.GetBaseException().Message);
			}
			catch (UpdateException exc)
			{
				return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, exc.GetBaseException().Message);
			}
			catch (Exception exc)
			{
				return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, exc.GetBaseException().Message);
			}
			finally
			{
				lListeTours = null;
				lListeTableaux = null;
			}
		}

		/// <summary>
		/// Permet de récupérer un objet division en fonction de son id 
		/// </summary>
		/// <param name="bdd">connection base de donnée</param>
		/// <param name="id">identifiant de la division</param>
		/// <returns> l'objet division dépendant de l'id </returns>
		public static WorkDone<division> GetdivisionById(miteroEntities bdd, Int64 id)
		{
			WorkDone<division> wdRes = null;
			try
			{
				// FirstOrDefault gives null when no division has this id, and that null is still
				// wrapped as OK, so callers must check Data as well as IsOk.
				division ldivFound = bdd.divisions.Where(div => div.DIV_ID == id).FirstOrDefault();
				return WorkDone<division>.BuildOk(ldivFound);
			}
			catch (Exception ex)
			{
				return WorkDone<division>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
			}
		}

		/// <summary>
		/// Récupère la liste de toutes les divisions
		/// </summary>
		/// <param name="bdd">connection base de donnée</param>
		/// <returns> liste des divisions </returns>
		public static WorkDone<IEnumerable<divisionBean>> GetAlldivision(miteroEntities bdd)
		{
			WorkDone<IEnumerable<divisionBean>> wdRes = null;
			try
			{
				// Starting from tables means only divisions with at least one tour holding at
				// least one table are listed. Distinct folds the one-row-per-table projection into
				// one row per division, and rows are sorted by label in descending order.
				var query = bdd.tableaux.Select(tab => new divisionBean()
				{
					ID = tab.tour.division.DIV_ID,
					divisionLibelle = tab.tour.division.DIV_LB,
					Codedivision = tab.tour.division.DIV_CD,
					IsCorpo = tab.tour.division.DIV_BL_CORPO == 1
				}).Distinct()
				.OrderByDescending(bean => bean.divisionLibelle);

				// The query is returned unexecuted, so database errors surface when the caller
				// enumerates it, outside this catch.
				return WorkDone<IEnumerable<divisionBean>>.BuildOk(query);
			}
			catch (Exception exc)
			{
				return WorkDone<IEnumerable<divisionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, exc.GetBaseException().Message);
			}
		}

		/// <summary>
		/// Permet de faire des recherches sur les épreuves en fonction de plusieurs critères
		/// </summary>
		/// <param name="pBdd">connection base de donnée</param>
		/// <param name="pDivisionCriterion">critères d'une division</param>
		/// <returns>La liste des épreuves correspondant aux critères</returns>
		public static WorkDone<IEnumerable<divisionBean>> SearchdivisionBean(miteroEntities pBdd, divisionSearchCriterion pDivisionCriterion)
		{
			IEnumerable<divisionBean> wlsToursBeans = null;
			try
			{
				if (pDivisionCriterion.IsCriterium) // Mode critérium
				{
					// Tables are ordered newest tour first before Take, so the row limit from the
					// LIMIT_SEARCH parameter keeps the most recent tables. int.Parse runs when
					// Take is called, so a non-numeric parameter is caught here as DAO_ERROR.
					wlsToursBeans = pBdd.tableaux
					.Where(tab => tab.tour.division.epreuve.EPRV_FG.Equals(Constant.FG_epreuve_CRITERIUM) &&
							  (pDivisionCriterion.IdEpreuve == null || tab.tour.division.epreuve.EPRV_ID == pDivisionCriterion.IdEpreuve))
					.OrderByDescending(tab => tab.tour.TOUR_DT).ThenBy(tab => tab.tour.division.DIV_LB)
					.Take(int.Parse(ContextManager.Parameters[Commons.Constant.parametre_LIMIT_SEARCH]))
					.Select(tab => new divisionBean()
					{
						ID = tab.tour.division.DIV_ID,
						IdTab = tab.TAB_ID,
						Idtour = tab.tour.TOUR_ID,
						IsCorpo = tab.tour.division.DIV_BL_CORPO == 1,
						Typeepreuve = tab.tour.division.epreuve.EPRV_FG,
						Codeepreuve = tab.tour.division.epreuve.EPRV_CD,
						epreuveLibelle = tab.tour.division.epreuve.EPRV_LB,
						divisionLibelle = tab.tour.division.DIV_LB,
						organisme = tab.tour.division.organisme.ORGA_LB,
						Codedivision = tab.tour.division.DIV_CD,
						Nmtour = tab.tour.TOUR_NM,
						Datetour = tab.tour.TOUR_DT,
						GroupeLibelle = tab.TAB_LB,
						GroupeCode = tab.TAB_NB_GROUPE,
						Alias = (tab.TAB_ALIAS == null) ? tab.tour.division.DIV_CD : tab.TAB_ALIAS
					}).OrderByDescending(bean => bean.Datetour).ThenBy(bean => bean.divisionLibelle);
				}
				else
				{
					wlsToursBeans = pBdd.tableaux
					 .Where(tab => !tab.tour.division.epreuve.EPRV_FG.Equals(Constant.FG_epreuve_CRITERIUM) &&
									(pDivisionCriterion.IdEpreuve == null || tab.tour.division.epreuve.EPRV_ID == pDivisionCriterion.IdEpreuve))
					.OrderByDescending(tab => tab.tour.TOUR_DT).ThenBy(tab => tab.tour.division.DIV_LB)
					.Take(int.Parse(ContextManager.Parameters[Commons.Constant.parametre_LIMIT_SEARCH]))
					.Select(tab => new divisionBean()
					{
						ID = tab.tour.division.DIV_ID,
						IdTab = tab.TAB_ID,
						Idtour = tab.tour.TOUR_ID,
						IsCorpo = tab.tour.division.DIV_BL_CORPO == 1,
						Typeepreuve = tab.tour.division.epreuve.EPRV_FG,
						Codeepreuve = tab.tour.division.epreuve.EPRV_CD,
						epreuveLibelle = tab.tour.division.epreuve.EPRV_LB,
						divisionLibelle = tab.tour.division.DIV_LB,
						organisme = tab.tour.division.organisme.ORGA_LB,
						Codedivision = tab.tour.division.DIV_CD,
						Nmtour = tab.tour.TOUR_NM,
						Datetour = tab.tour.TOUR_DT,
						GroupeLibelle = tab.TAB_LB,
						GroupeCode = tab.TAB_NB_GROUPE,
						Alias = (tab.TAB_ALIAS == null) ? tab.tour.division.DIV_CD : tab.TAB_ALIAS
					}).OrderByDescending(bean => bean.Datetour).ThenBy(bean => bean.divisionLibelle);
				}

				// Rows are split on the tour date and joined again with the undated ones first.
				// The final sort keys null dates as 0 and dated rows as 1, so a row with no date
				// comes before any dated row, and dated rows then run newest first and by label.
				var lsDatetourNull = wlsToursBeans.Where(bean => bean.Datetour == null) ;
				wlsToursBeans = wlsToursBeans.Where(bean => bean.Datetour != null);
				wlsToursBeans = lsDatetourNull.Concat(wlsToursBeans)
					.OrderBy(bean => bean.Datetour == null ? 0 : 1).ThenByDescending(bean => bean.Datetour).ThenBy(bean => bean.divisionLibelle);
				return WorkDone<IEnumerable<divisionBean>>.BuildOk(wlsToursBeans);
			}
			catch (Exception exc)
			{
				return WorkDone<IEnumerable<divisionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, exc.GetBaseException().Message);
			}
			finally
			{
				// Clearing the local has no effect on the query already wrapped in the returned
				// result.
				wlsToursBeans = null;
			}
		}

		/// <summary>
		/// Permet de faire des recherches sur les épreuves en fonction de plusieurs critères
		/// </summary>
		/// <param name="pBdd">connection base de donnée</param>
		/// <param name="pEpreuveBean">épreuve dont on recherche les divisions</param>
		/// <returns>La liste des épreuves correspondant aux critères</returns>
		public static WorkDone<IEnumerable<divisionBean>> SearchdivisionBean(miteroEntities pBdd, epreuveBean pEpreuveBean)
		{
			IEnumerable<divisionBean> lTourByTableau = null;
			try
			{
				if (pEpreuveBean.epreuveFlag != Constant.FG_epreuve_CRITERIUM)
				{ // contexte tableaux
					// Tours of the base-value division are excluded, and the limit is applied
					// after sorting by tour date, newest first.
					lTourByTableau = pBdd.tableaux
								.Where(tab => tab.tour.division.epreuve.EPRV_ID == pEpreuveBean.ID &&
									tab.tour.DIV_ID != Constant.ID_VALEUR_BASE)
								.OrderByDescending(tab => tab.tour.TOUR_DT).ThenBy(tab => tab.tour.division.DIV_LB)
								.Take(int.Parse(ContextManager.Parameters[Commons.Constant.parametre_LIMIT_SEARCH]))
								.Select(tab => new divisionBean()
								{
									ID = tab.tour.division.DIV_ID,
									IdTab = tab.TAB_ID,
									Idtour = tab.tour.TOUR_ID,
									IsCorpo = tab.tour.division.DIV_BL_CORPO == 1,
									Typeepreuve = tab.tour.division.epreuve.EPRV_FG,
									Codeepreuve = tab.tour.division.epreuve.EPRV_CD,
									epreuveLibelle = tab.tour.division.epreuve.EPRV_LB,
									divisionLibelle = tab.tour.division.DIV_LB,
									organisme = tab.tour.division.organisme.ORGA_LB,
									Codedivision = tab.tour.division.DIV_CD,
									Nmtour = null,
									Datetour = tab.tour.TOUR_DT,
									GroupeLibelle = null,
									GroupeCode = tab.TAB_NB_GROUPE,
									Alias = (tab.TAB_ALIAS == null) ? tab.tour.division.DIV_CD : tab.TAB_ALIAS
								}).OrderByDescending(bean => bean.Datetour).ThenBy(bean => bean.divisionLibelle);
				}
				else
				{ // contexte div pour épreuve criterium
					// Here the limit is applied after sorting by label, so the first N divisions
					// in alphabetical order are returned.
					lTourByTableau = pBdd.divisions.Where(div => div.epreuve.EPRV_ID == pEpreuveBean.ID &&
								div.DIV_ID != Constant.ID_VALEUR_BASE)
							.OrderBy(div => div.DIV_LB)
							.Take(int.Parse(ContextManager.Parameters[Commons.Constant.parametre_LIMIT_SEARCH]))
							.Select(div => new divisionBean()
							{
								ID = div.DIV_ID,
								divisionLibelle = div.DIV_LB,
								Codedivision = div.DIV_CD,
								IsCorpo = div.DIV_BL_CORPO == 1
							}).OrderBy(bean => bean.divisionLibelle);
				}
				return WorkDone<IEnumerable<divisionBean>>.BuildOk(lTourByTableau);
			}
			catch (Exception exc)
			{
				return WorkDone<IEnumerable<divisionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, exc.GetBaseException().Message);
			}
			finally
			{
				lTourByTableau = null;
			}
		}
		
		/// <summary>
		/// Supprimme la division
		/// </summary>
		/// <param name="division"> Objet division que l'on souhaite supprimer</param>
		/// <returns></returns>
		public static WorkDoneNoData Deletedivision(miteroEntities bdd, division division, Boolean saveChange)
		{
			try
			{
				if (division != null)
				{
					// The dependent collections are copied to lists first because each delete call
					// changes the collections they come from.
					List<poule> lPoules = division.poules.ToList();
					List<categorie_epreuve> lCategorieEpreuves = division.categorie_epreuves.ToList();
					List<tour> lTours = division.tours.ToList();
					foreach (poule p in lPoules)
					{
						Deletepoule(bdd, p, false);
					}

					foreach (categorie_epreuve c in lCategorieEpreuves)
					{
						DeleteCategoriepreuve(bdd, c, false);
					}

					foreach (tour t in lTours)
					{
						Deletetour(bdd, t, false);
					}
					
					// The epreuve is read before the division is deleted, because the navigation
					// property can no longer be used to reach it afterwards.
					epreuve lEpreuveFromDivision = division.epreuve; // récupéré avant pour éventuellemement supprimé l'épreuve
					// First throws when no division with this id exists in the store, and that
					// exception ends in the GENERIC_ERROR branch.
					if (bdd.divisions.First(d => d.DIV_ID == division.DIV_ID) != null)
					{
						bdd.divisions.DeleteObject(division);
					}
					// The parent epreuve is deleted too once no division refers to it any more.
					if (lEpreuveFromDivision != null && lEpreuveFromDivision.divisions != null && lEpreuveFromDivision.divisions.Count == 0)
					{
						Deleteepreuve(bdd, lEpreuveFromDivision, false);
					}
					if (saveChange)
					{
						bdd.SaveChanges();
					}
					return WorkDoneNoData.OK;
				}

				// A null division is reported as SERVICE_ERROR with the not-found message.
				throw new ApplicationException(Resources.Error_division_Not_Found);
			}
			catch (ApplicationException exc)
			{
				return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, exc.GetBaseException().Message);
			}
			catch (UpdateException exc)
			{
				return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, exc.GetBaseException().Message);
			}
			catch (Exception exc)
			{
				return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, exc.GetBaseException().Message);
			}
		}

		/// <summary>
		/// Permet de récupérer un objet tour en fonction de son id 
		/// </summary>
		/// <param name="bdd">connection base de donnée</param>
		/// <param name="id">identifiant du tour</param>
		/// <returns> l'objet tour dépendant de l'id </returns>
		public static WorkDone<tour> GettourById(miteroEntities bdd, Int64 id)
		{
			WorkDone<tour> wdRes = null;
			try
			{
				// As with divisions, a missing tour is returned as OK with null Data.
				tour ltourFound = bdd.tours.Where(tour => tour.TOUR_ID == id).FirstOrDefault();
				return WorkDone<tour>.BuildOk(ltourFound);
			}
			catch (Exception exc)
			{
				return WorkDone<tour>.BuildError(WorkDoneStatus.DAO_ERROR, exc.GetBaseException().Message);
			}
		}

		/// <summary>
		/// sauvegarde/mis a jour en base de la classe tour
		/// </summary>
		/// <param name="bdd"></param>
		/// <param name="tour"></param>
		/// <param name="saveChange"></param>
		/// <returns></returns>
		public static WorkDoneNoData Savetour(miteroEntities bdd, tour tour, Boolean saveChange = true)
		{
			try
			{
				// Only the modification time is set here; any other changes to the tour must
				// already be tracked by the context for SaveChanges to write them.
				tour.TOUR_DT_MODIFICATION = DateTime.Now;
				if (saveChange)
				{
					bdd.SaveChanges();
				}
				return WorkDoneNoData.OK;
			}
			catch (UpdateException exc)
			{
				// Unlike the other methods, an UpdateException is passed whole to BuildError
				// rather than as its innermost message.
				return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, exc);
			}
			catch (Exception exc)
			{
				return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, exc.GetBaseException().Message);
			}
		}
	}
}
