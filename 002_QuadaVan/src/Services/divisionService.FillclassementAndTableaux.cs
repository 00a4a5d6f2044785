/*
 * Builds poule standings from match and set scores, and fetches, saves and cascade-deletes
 * tableaux and their children through an Entity Framework context passed in by the caller.
 * FillclassementOfpoule finds each entrant's classement row, picks that entrant's non-forfeited
 * matches and hands them to Fillclassement, which overwrites the six counters. A single
 * SaveChanges follows the whole loop. The delete methods take a saveChange flag, so Deletetableau
 * can call the child deletes with false and save once at the end. Most public methods catch
 * exceptions and return a WorkDone or WorkDoneNoData status carrying the base exception's message
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;

namespace QuadaVan.Services
{
	public static partial class divisionService
	{
		/// <summary>
		/// Adds one set won or lost to cltb from a signed set score. A negative score, or zero when
		/// isNegatif is set, is a set for player 2; anything else is a set for player 1. Example:
		/// score -4 with isPlayer1 true adds 1 to NbmanchesLoose, and with isPlayer1 false it adds
		/// 1 to NbmanchesWin. A null score changes nothing.
		/// </summary>
		private static void MancheWinOrLoose(int? score, classementBean cltb, bool isPlayer1, bool isNegatif)
		{
			bool flag = !score.HasValue;
			if (!flag)
			{
				int? num = score;
				int num2 = 0;
				bool flag2 = !(num.GetValueOrDefault() > num2 & num != null);
				int? num3 = score;
				// True when score < 0, or when score == 0 and isNegatif is set. The flag is the
				// only way a zero can mean a set taken by the second side, since an int has no
				// negative zero.
				bool flag3 = flag2 && ((num3.GetValueOrDefault() != 0 || num3 == null) | isNegatif);
				if (flag3)
				{
					classementBean classementBean = cltb;
					int nbmanchesWin = cltb.NbmanchesWin;
					int num4;
					if (!isPlayer1)
					{
						num4 = 1;
					}
					else
					{
						num4 = 0;
					}
					classementBean.NbmanchesWin = nbmanchesWin + num4;
					cltb.NbmanchesLoose += (isPlayer1 ? 1 : 0);
				}
				else
				{
					cltb.NbmanchesWin += (isPlayer1 ? 1 : 0);
					classementBean classementBean2 = cltb;
					int nbmanchesLoose = cltb.NbmanchesLoose;
					int num5;
					if (!isPlayer1)
					{
						num5 = 1;
					}
					else
					{
						num5 = 0;
					}
					classementBean2.NbmanchesLoose = nbmanchesLoose + num5;
				}
			}
		}

		/// <summary>
		/// Adds this match's set points to cltb, on player 1's side when joueur1classementId equals
		/// cltb.ID and on player 2's side otherwise. Sets 1 to 3 are always read. Sets 4 and 5 are
		/// read only when NbManches is above 3, and sets 6 and 7 only when it is above 5, so
		/// NbManches 4 or 5 both read five sets.
		/// </summary>
		private static void CalculateMancheScoreWinLoose(classementBean cltb, tableaupartieBean tpb)
		{
			bool flag = tpb.joueur1classementId == cltb.ID;
			if (flag)
			{
				divisionService.ScoreWinOrLoose(tpb.manche1, cltb, true, tpb.IsManche1Negatif);
				divisionService.ScoreWinOrLoose(tpb.manche2, cltb, true, tpb.IsManche2Negatif);
				divisionService.ScoreWinOrLoose(tpb.manche3, cltb, true, tpb.IsManche3Negatif);
				bool flag2 = tpb.NbManches > 3;
				if (flag2)
				{
					divisionService.ScoreWinOrLoose(tpb.manche4, cltb, true, tpb.IsManche4Negatif);
					divisionService.ScoreWinOrLoose(tpb.manche5, cltb, true, tpb.IsManche5Negatif);
					bool flag3 = tpb.NbManches > 5;
					if (flag3)
					{
						divisionService.ScoreWinOrLoose(tpb.manche6, cltb, true, tpb.IsManche6Negatif);
						divisionService.ScoreWinOrLoose(tpb.manche7, cltb, true, tpb.IsManche7Negatif);
					}
				}
			}
			else
			{
				divisionService.ScoreWinOrLoose(tpb.manche1, cltb, false, tpb.IsManche1Negatif);
				divisionService.ScoreWinOrLoose(tpb.manche2, cltb, false, tpb.IsManche2Negatif);
				divisionService.ScoreWinOrLoose(tpb.manche3, cltb, false, tpb.IsManche3Negatif);
				bool flag4 = tpb.NbManches > 3;
				if (flag4)
				{
					divisionService.ScoreWinOrLoose(tpb.manche4, cltb, false, tpb.IsManche4Negatif);
					divisionService.ScoreWinOrLoose(tpb.manche5, cltb, false, tpb.IsManche5Negatif);
					bool flag5 = tpb.NbManches > 5;
					if (flag5)
					{
						divisionService.ScoreWinOrLoose(tpb.manche6, cltb, false, tpb.IsManche6Negatif);
						divisionService.ScoreWinOrLoose(tpb.manche7, cltb, false, tpb.IsManche7Negatif);
					}
				}
			}
		}

		/// <summary>
		/// Adds one set's points to cltb.NbPointsWin and NbPointsLoose from a signed score. The
		/// sign picks the side that took the set, by the same rule as MancheWinOrLoose, and the
		/// magnitude is the loser's points. The winner gets 11, or the loser's points plus 2 once
		/// the loser has 10 or more. Example: score -7 for player 1 adds 7 to NbPointsWin and 11 to
		/// NbPointsLoose; score 12 for player 1 adds 14 to NbPointsWin and 12 to NbPointsLoose.
		/// </summary>
		private static void ScoreWinOrLoose(int? score, classementBean cltb, bool isPlayer1, bool isNegatif)
		{
			bool flag = !score.HasValue;
			if (!flag)
			{
				int? num = score;
				int num2 = 0;
				bool flag2 = !(num.GetValueOrDefault() > num2 & num != null);
				int? num3 = score;
				bool flag3 = flag2 && ((num3.GetValueOrDefault() != 0 || num3 == null) | isNegatif);
				if (flag3)
				{
					bool flag4 = isPlayer1;
					if (flag4)
					{
						num = score;
						num2 = -10;
						// Above -10 means the loser stayed under 10, so the winner gets 11. At -10
						// or below the winner gets the magnitude plus 2, e.g. -10 gives 12.
						bool flag5 = num.GetValueOrDefault() > num2 & num != null;
						if (flag5)
						{
							cltb.NbPointsLoose += 11;
						}
						else
						{
							cltb.NbPointsLoose += Math.Abs(score.Value) + 2;
						}
						cltb.NbPointsWin += Math.Abs(score.Value);
					}
					else
					{
						num = score;
						num2 = -10;
						bool flag6 = num.GetValueOrDefault() > num2 & num != null;
						if (flag6)
						{
							cltb.NbPointsWin += 11;
						}
						else
						{
							cltb.NbPointsWin += Math.Abs(score.Value) + 2;
						}
						cltb.NbPointsLoose += Math.Abs(score.Value);
					}
				}
				else
				{
					bool flag7 = isPlayer1;
					if (flag7)
					{
						num = score;
						num2 = 10;
						// Zero also lands here: score 0 without isNegatif credits player 1 with 11
						// points won and 0 lost.
						bool flag8 = num.GetValueOrDefault() < num2 & num != null;
						if (flag8)
						{
							cltb.NbPointsWin += 11;
						}
						else
						{
							cltb.NbPointsWin += score.Value + 2;
						}
						cltb.NbPointsLoose += score.Value;
					}
					else
					{
						num = score;
						num2 = 10;
						bool flag9 = num.GetValueOrDefault() < num2 & num != null;
						if (flag9)
						{
							cltb.NbPointsLoose += 11;
						}
						else
						{
							cltb.NbPointsLoose += score.Value + 2;
						}
						cltb.NbPointsWin += score.Value;
					}
				}
			}
		}

		/// <summary>
		/// Recomputes the classement of every listed entrant of the poule and saves once at the
		/// end. An entrant whose lookup fails or returns no data is skipped silently. An entrant
		/// with no classement for the poule's TAB_ID makes First throw, which ends the loop before
		/// SaveChanges and returns DAO_ERROR.
		/// </summary>
		public static WorkDoneNoData FillclassementOfpoule(miteroEntities bdd, poule poule, List<inscriptionBean> listinscriptionBeanOfpoule)
		{
			WorkDoneNoData result;
			try
			{
				List<classement> list = new List<classement>();
				foreach (inscriptionBean inscriptionBean in listinscriptionBeanOfpoule)
				{
					WorkDone<inscription> work = divisionService.GetinscriptionById(bdd, inscriptionBean.ID);
					bool flag = work.IsOk && work.Data != null;
					if (flag)
					{
						inscription insc = work.Data;
						classement classement = insc.joueur.licencie.classements.First((classement c) => c.TAB_ID == poule.TAB_ID);
						// A player moved from another poule of the draw brings his classement along.
						classement.poule = poule;
						// Forfeited matches are left out. The entrant's matches on either side are
						// passed on.
						List<tableau_partie> listTabParti = (from t in poule.tableau_parties
						where t.partie.PARTI_BL_FORFAIT != 1 && (t.INSC_ID == insc.INSC_ID || t.INS_INSC_ID == insc.INSC_ID)
						select t).ToList<tableau_partie>();
						// Fillclassement overwrites the counters in memory only; they reach the
						// database through the SaveChanges after the loop.
						divisionService.Fillclassement(insc, classement, listTabParti);
						list.Add(classement);
					}
				}
				bdd.SaveChanges();
				result = WorkDoneNoData.OK;
			}
			catch (Exception ex)
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
			}
			return result;
		}

		/// <summary>
		/// Overwrites the six standing counters of classement from listTabParti, which the caller
		/// has already limited to this entrant's matches. Match wins and defeats come from
		/// comparing TABPART_NM_VAINQUEUR and TABPART_NM_PERDANT with the entrant's
		/// INSC_NB_RANG_POULE, not its INSC_ID. A match where neither equals it adds no win or
		/// defeat, but its sets and points still count. An empty list sets all six to 0.
		/// </summary>
		public static void Fillclassement(inscription inscription, classement classement, List<tableau_partie> listTabParti)
		{
			// Counters in order: match wins, match defeats, sets won, sets lost, own points,
			// opponent points. They are written to VICTOIRE, DEFAITE, GAGNE, PERDUES, POINTS and
			// PENALITE.
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int num6 = 0;
			foreach (tableau_partie tableau_partie in listTabParti)
			{
				List<manche> list = (from man in tableau_partie.manches
				orderby man.MANCH_NB_RANG
				select man).ToList<manche>();
				int? num7 = tableau_partie.TABPART_NM_VAINQUEUR;
				int iNSC_NB_RANG_POULE = inscription.INSC_NB_RANG_POULE;
				bool flag = num7.GetValueOrDefault() == iNSC_NB_RANG_POULE & num7 != null;
				if (flag)
				{
					num++;
				}
				else
				{
					num7 = tableau_partie.TABPART_NM_PERDANT;
					iNSC_NB_RANG_POULE = inscription.INSC_NB_RANG_POULE;
					bool flag2 = num7.GetValueOrDefault() == iNSC_NB_RANG_POULE & num7 != null;
					if (flag2)
					{
						num2++;
					}
				}
				// INSC_ID is the first side, so SCORE1 is this entrant's own score there.
				// Otherwise the entrant is on the INS_INSC_ID side and the two scores swap roles.
				// Example on the second side with sets 11-7, 5-11 and 9-11: own points 29,
				// opponent points 25, sets won 2, sets lost 1.
				bool flag3 = tableau_partie.INSC_ID == inscription.INSC_ID;
				if (flag3)
				{
					foreach (manche manche in list)
					{
						// A null score adds 0 to the points, and a set with a null or tied score
						// counts as neither won nor lost.
						num5 += ((manche.MANCH_NB_SCORE1 == null) ? 0 : manche.MANCH_NB_SCORE1.Value);
						num6 += ((manche.MANCH_NB_SCORE2 == null) ? 0 : manche.MANCH_NB_SCORE2.Value);
						num7 = manche.MANCH_NB_SCORE1;
						int? manch_NB_SCORE = manche.MANCH_NB_SCORE2;
						bool flag4 = num7.GetValueOrDefault() > manch_NB_SCORE.GetValueOrDefault() & (num7 != null & manch_NB_SCORE != null);
						if (flag4)
						{
							num3++;
						}
						else
						{
							manch_NB_SCORE = manche.MANCH_NB_SCORE1;
							num7 = manche.MANCH_NB_SCORE2;
							bool flag5 = manch_NB_SCORE.GetValueOrDefault() < num7.GetValueOrDefault() & (manch_NB_SCORE != null & num7 != null);
							if (flag5)
							{
								num4++;
							}
						}
					}
				}
				else
				{
					foreach (manche manche2 in list)
					{
						num6 += ((manche2.MANCH_NB_SCORE1 == null) ? 0 : manche2.MANCH_NB_SCORE1.Value);
						num5 += ((manche2.MANCH_NB_SCORE2 == null) ? 0 : manche2.MANCH_NB_SCORE2.Value);
						num7 = manche2.MANCH_NB_SCORE1;
						int? manch_NB_SCORE = manche2.MANCH_NB_SCORE2;
						bool flag6 = num7.GetValueOrDefault() > manch_NB_SCORE.GetValueOrDefault() & (num7 != null & manch_NB_SCORE != null);
						if (flag6)
						{
							num4++;
						}
						else
						{
							manch_NB_SCORE = manche2.MANCH_NB_SCORE1;
							num7 = manche2.MANCH_NB_SCORE2;
							bool flag7 = manch_NB_SCORE.GetValueOrDefault() < num7.GetValueOrDefault() & (manch_NB_SCORE != null & num7 != null);
							if (flag7)
							{
								num3++;
							}
						}
					}
				}
			}
			classement.CLST_NB_VICTOIRE = new int?(num);
			classement.CLST_NB_DEFAITE = new int?(num2);
			classement.CLST_NB_GAGNE = new int?(num3);
			classement.CLST_NB_PERDUES = new int?(num4);
			classement.CLST_NB_POINTS = new int?(num5);
			classement.CLST_NB_PENALITE = new int?(num6);
		}

		/// <summary>
		/// Marks manche for deletion and saves only when saveChange is true, so a caller deleting
		/// several rows can pass false and save once. A null manche returns SERVICE_ERROR. If no
		/// row matches its MANCH_ID, First throws and the result is GENERIC_ERROR.
		/// ApplicationException maps to SERVICE_ERROR and UpdateException to DAO_ERROR; both
		/// catches must stay ahead of the Exception catch.
		/// </summary>
		public static WorkDoneNoData Deletemanche(miteroEntities bdd, manche manche, bool saveChange)
		{
			WorkDoneNoData result;
			try
			{
				bool flag = manche != null;
				if (flag)
				{
					bool flag2 = bdd.manches.First((manche m) => m.MANCH_ID == manche.MANCH_ID) != null;
					if (flag2)
					{
						bdd.manches.DeleteObject(manche);
					}
					bool flag3 = saveChange;
					if (flag3)
					{
						bdd.SaveChanges();
					}
					result = WorkDoneNoData.OK;
				}
				else
				{
					result = WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, Properties.Resources.Error_manche_Not_Found);
				}
			}
			catch (ApplicationException ex)
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
			}
			catch (UpdateException ex2)
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex2.GetBaseException().Message);
			}
			catch (Exception ex3)
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex3.GetBaseException().Message);
			}
			return result;
		}

		/// <summary>
		/// Lists each tableau with its tour and division labels, removes duplicate beans with
		/// Distinct and orders the result by division label descending. The query is returned
		/// unexecuted and runs only when the caller enumerates it. At that point bdd must still be
		/// open, and errors raised then do not pass through the catch below.
		/// </summary>
		public static WorkDone<IEnumerable<divisionBean>> GetAlltableau(miteroEntities bdd)
		{
			WorkDone<IEnumerable<divisionBean>> result;
			try
			{
				IOrderedQueryable<divisionBean> obj = 
				(from tab in bdd.tableaux.OrderBy((tableau tab) => tab.tour.division.DIV_LB).ThenBy((tableau tab) => tab.tour.TOUR_LB).ThenBy((tableau tab) => tab.TAB_LB)
				select new divisionBean
				{
					ID = tab.tour.division.DIV_ID,
					IdTab = tab.TAB_ID,
					divisionLibelle = tab.tour.division.DIV_LB,
					tableauLibelle = tab.TAB_LB,
					tourLibelle = tab.tour.TOUR_LB,
					Typeepreuve = tab.tour.division.epreuve.EPRV_FG,
					IsCorpo = (tab.tour.division.DIV_BL_CORPO == 1)
				}).Distinct<divisionBean>().OrderByDescending((divisionBean bean) => bean.divisionLibelle);
				result = WorkDone<IEnumerable<divisionBean>>.BuildOk(obj);
			}
			catch (Exception ex)
			{
				result = WorkDone<IEnumerable<divisionBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
			}
			return result;
		}

		/// <summary>
		/// An id with no row gives OK with null data from GettableauById, which Deletetableau then
		/// turns into its not-found error. Every failure from either step comes back as
		/// GENERIC_ERROR carrying the inner message.
		/// </summary>
		public static WorkDoneNoData DeletetableauById(miteroEntities bdd, long id, bool saveChange)
		{
			WorkDone<tableau> workDone = divisionService.GettableauById(bdd, id);
			bool isOk = workDone.IsOk;
			WorkDoneNoData result;
			if (isOk)
			{
				tableau tableau = workDone.Data;
				WorkDoneNoData work = divisionService.Deletetableau(bdd, tableau, saveChange);
				bool isOk2 = work.IsOk;
				if (isOk2)
				{
					result = WorkDoneNoData.OK;
				}
				else
				{
					result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, work.ErrorMessage);
				}
			}
			else
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, workDone.ErrorMessage);
			}
			return result;
		}

		/// <summary>
		/// Removes a tableau with its classements, inscriptions, niveaux, parties and poules, and
		/// drops it from its packages. Each child delete is called with false, so one SaveChanges,
		/// here or in the caller, writes the whole cascade. A null tableau returns SERVICE_ERROR,
		/// and exceptions map the same way as in Deletemanche.
		/// </summary>
		public static WorkDoneNoData Deletetableau(miteroEntities bdd, tableau tableau, bool saveChange)
		{
			WorkDoneNoData result;
			try
			{
				bool flag = tableau != null;
				if (flag)
				{
					// The child collections are copied to lists first, because the deletes below
					// change these navigation collections while they are walked.
					List<classement> list = tableau.classements.ToList<classement>();
					List<inscription> list2 = tableau.inscriptions.ToList<inscription>();
					List<niveau> list3 = tableau.niveaux.ToList<niveau>();
					List<partie> list4 = tableau.parties.ToList<partie>();
					List<poule> list5 = tableau.poules.ToList<poule>();
					List<package> list6 = tableau.packages.ToList<package>();
					foreach (classement classement in list)
					{
						divisionService.Deleteclassement(bdd, classement, false);
					}
					foreach (inscription inscription in list2)
					{
						divisionService.Deleteinscription(bdd, inscription, false, false);
					}
					foreach (niveau niveau in list3)
					{
						divisionService.Deleteniveau(bdd, niveau, false);
					}
					foreach (partie partie in list4)
					{
						divisionService.Deletepartie(bdd, partie, false);
					}
					foreach (poule poule in list5)
					{
						divisionService.Deletepoule(bdd, poule, false);
					}
					foreach (package package in list6)
					{
						package.tableaux.Remove(tableau);
					}
					// Pot and draw rows are removed by TAB_ID rather than through navigation
					// properties.
					divisionService.DeletepottableauOftableau(bdd, tableau.TAB_ID);
					divisionService.DeletetirageOfTableau(bdd, tableau.TAB_ID);
					// The tour is read before DeleteObject. The check after it relies on the
					// deleted tableau having left tour.tableaux, so a tour left with no tableau is
					// deleted as well.
					tour tour = tableau.tour;
					bool flag2 = bdd.tableaux.First((tableau t) => t.TAB_ID == tableau.TAB_ID) != null;
					if (flag2)
					{
						bdd.tableaux.DeleteObject(tableau);
					}
					bool flag3 = tour != null && tour.tableaux != null && tour.tableaux.Count == 0;
					if (flag3)
					{
						divisionService.Deletetour(bdd, tour, false);
					}
					// Packages emptied by the Remove above, whose only tableau was this one, are
					// deleted too.
					foreach (package package2 in list6)
					{
						bool flag4 = package2.tableaux == null || package2.tableaux.Count == 0;
						if (flag4)
						{
							bdd.packages.DeleteObject(package2);
						}
					}
					bool flag5 = saveChange;
					if (flag5)
					{
						bdd.SaveChanges();
					}
					result = WorkDoneNoData.OK;
				}
				else
				{
					result = WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, Properties.Resources.Error_tableau_Not_Found);
				}
			}
			catch (ApplicationException ex)
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
			}
			catch (UpdateException ex2)
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex2.GetBaseException().Message);
			}
			catch (Exception ex3)
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, ex3.GetBaseException().Message);
			}
			return result;
		}

		/// <summary>
		/// Returns OK with null data when no tableau has this id; only a failing query gives
		/// DAO_ERROR.
		/// </summary>
		public static WorkDone<tableau> GettableauById(miteroEntities bdd, long id)
		{
			WorkDone<tableau> result;
			try
			{
				tableau data = (from tab in bdd.tableaux
				where tab.TAB_ID == id
				select tab).FirstOrDefault<tableau>();
				result = WorkDone<tableau>.BuildOk(data);
			}
			catch (Exception ex)
			{
				result = WorkDone<tableau>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
			}
			return result;
		}

		/// <summary>
		/// Stamps the modifying user and the local time on tableau. SaveChanges then writes every
		/// pending change in bdd, not only this tableau.
		/// </summary>
		public static WorkDoneNoData Savetableau(miteroEntities bdd, tableau tableau)
		{
			WorkDoneNoData result;
			try
			{
				tableau.TAB_LB_USER_MODIF = Constant.LB_USER;
				tableau.TAB_DT_MODIFICATION = new DateTime?(DateTime.Now);
				bdd.SaveChanges();
				result = WorkDoneNoData.OK;
			}
			catch (Exception ex)
			{
				result = WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
			}
			return result;
		}

		/// <summary>
		/// Drops generated niveaux from the context without deleting anything in the database.
		/// Manches are detached first, then each partie and tableau_partie, then the niveau, which
		/// is also taken out of tableau.niveaux. Nothing is saved here. listniveau must not be
		/// tableau.niveaux itself, because that collection changes inside the loop.
		/// </summary>
		public static void ClearTempGentableau(miteroEntities bdd, tableau tableau, IEnumerable<niveau> listniveau)
		{
			foreach (niveau niveau in listniveau)
			{
				// Copied to lists because detaching changes the navigation collections being
				// iterated.
				List<tableau_partie> list = niveau.tableau_parties.ToList<tableau_partie>();
				foreach (tableau_partie tableau_partie in list)
				{
					List<manche> list2 = tableau_partie.manches.ToList<manche>();
					foreach (manche entity in list2)
					{
						bdd.manches.Detach(entity);
					}
					bdd.parties.Detach(tableau_partie.partie);
					bdd.tableau_partie.Detach(tableau_partie);
				}
				bdd.niveaux.Detach(niveau);
				tableau.niveaux.Remove(niveau);
			}
		}
	}
}
