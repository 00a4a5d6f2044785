/*
 * Builds, refreshes, clears and saves the niveau/tableau_partie/partie/manche structure of a
 * tableau, and stages its tirage cells and inscription draw fields, all through one Entity
 * Framework ObjectContext passed in by the caller. Generation walks the tableau_ref template level
 * by level and places inscription beans by their Positiontableau. SaveGentableau deletes the
 * requested levels, writes entry positions and assigns identities from IdentityService before an
 * optional save. Savetirage stages tirage and inscription changes through the helper savers, then
 * saves once. Most methods turn exceptions into WorkDone error results that carry the innermost
 * exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using System.Data.Entity;
using System.Data;
using QuadaVan.Models.Bean;
using MySql.Data.MySqlClient;
using System.Collections;
using System.Data.Common;
using System.Data.Objects;
using System.Data.Objects.SqlClient;

namespace QuadaVan.Services
{
    public static partial class divisionService
    {
        /// <summary>
        /// Deletes the levels in listniveauToDelete together with their dependants, writes or
        /// clears INSC_NM_RANG_TABLEAU, and gives every new niveau, tableau_partie, partie and
        /// manche an id. When saveChange is false, all of this stays staged in bdd and the caller
        /// must call SaveChanges.
        /// </summary>
        public static WorkDoneNoData SaveGentableau(miteroEntities bdd, tableau tableau, bool saveChange,
            List<niveau> listniveauToDelete, List<inscriptionBean> listInscription, List<inscriptionBean> listInscriptToClean)
        {
            WorkDoneNoData work = null;
            try
            {
                //DELETE
                foreach (niveau niv in listniveauToDelete)
                {
                    // Manches and cellule_pots are deleted before their tableau_partie, and
                    // tableau_parties before their niveau, so no row is removed while dependants
                    // still point to it. Each collection is copied with ToList first, because
                    // DeleteObject detaches entities from the collection being walked.
                    foreach (tableau_partie tabp in niv.tableau_parties)
                    {
                        tabp.manches.ToList().ForEach(bdd.manches.DeleteObject);
                        tabp.cellule_pots.ToList().ForEach(bdd.cellule_pot.DeleteObject);
                    }
                    //delete parties
                    niv.tableau_parties.Select(p => p.partie).ToList().ForEach(bdd.parties.DeleteObject);
                    niv.tableau_parties.ToList().ForEach(bdd.tableau_partie.DeleteObject);
                }
                listniveauToDelete.ToList().ForEach(bdd.niveaux.DeleteObject);
                // Beans whose ID matches no inscription are skipped silently; otherwise the bean's
                // Positiontableau becomes the stored rank.
                foreach (inscriptionBean insc2 in listInscription)
                {
                    //inscription;
                    if (bdd.inscriptions.FirstOrDefault(i => i.INSC_ID == insc2.ID) != null)
                    {
                        bdd.inscriptions.First(i => i.INSC_ID == insc2.ID).INSC_NM_RANG_TABLEAU =
                            insc2.Positiontableau;
                    }
                }
                // Entries that have been taken out of the tableau get their rank set to null, not
                // zero.
                foreach (inscriptionBean insc2 in listInscriptToClean)
                {
                    //inscription;
                    if (bdd.inscriptions.FirstOrDefault(i => i.INSC_ID == insc2.ID) != null)
                    {
                        bdd.inscriptions.First(i => i.INSC_ID == insc2.ID).INSC_NM_RANG_TABLEAU = null;
                    }
                }

                //High Priority to get the IDentity Setup before the SaveChanges
                IdentityService.InitializeIDs();
                // Levels are visited in niveau_ref id order, so new ids are handed out following
                // the template order. Rows that already have a non-zero id and are not Added keep
                // it.
                foreach (niveau niveau in tableau.niveaux.OrderBy(niv => niv.niveau_ref.NIVREF_ID))
                {
                    if (niveau.EntityState == EntityState.Added || niveau.NIV_ID == 0)
                        niveau.NIV_ID = IdentityService.GetNiveauID();
                    foreach (tableau_partie tableau_partie in niveau.tableau_parties)
                    {
                        if (tableau_partie.EntityState == EntityState.Added || tableau_partie.TABPART_ID_TABLEAU == 0)
                            tableau_partie.TABPART_ID_TABLEAU = IdentityService.GetTableauPartieID();
                        if (tableau_partie.partie.EntityState == EntityState.Added || tableau_partie.partie.PARTI_ID == 0)
                            tableau_partie.partie.PARTI_ID = IdentityService.GetPartieID();

                        foreach (manche itm in tableau_partie.manches)
                        {
                            if (itm.EntityState == EntityState.Added || itm.MANCH_ID == 0)
                                itm.MANCH_ID = IdentityService.GetMancheID();
                        }
                    }
                }
                // Without this save, the deletions, rank changes and ids above exist only in the
                // context.
                if (saveChange) bdd.SaveChanges();
                return WorkDoneNoData.OK;
            }
            catch (ApplicationException ex)
            {
                // ApplicationException maps to SERVICE_ERROR; UpdateException and any other
                // exception map to DAO_ERROR.
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, ex.GetBaseException().Message);
            }
            catch (UpdateException ux)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ux.GetBaseException().Message);
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// For each niveau_ref in id order, this creates a niveau. For each partie_ref, it creates
        /// a partie, a tableau_partie and seven manches, all attached to the graph but not saved.
        /// The partie is reached through tableau.tour.division.epreuve, so that chain must be
        /// non-null.
        /// </summary>
        public static void GeneratetableauFromListinscriptionBean(miteroEntities bdd, tableau tableau,
            IEnumerable<inscriptionBean> list)
        {
            foreach (niveau_ref niveauRef in tableau.tableau_ref.niveau_refs.OrderBy(niv => niv.NIVREF_ID))
            {
                //niveau
                niveau niv = new niveau();
                tableau.niveaux.Add(niv);
                niveauRef.niveaux.Add(niv);
                niv.NIV_DT_HEURE = DateTime.Now;
                // partie_refs are sorted by PAR_RPARTI_ID_PARTIE_REF; in this in-memory ordering,
                // templates where it is null come first.
                foreach (partie_ref partRef in niveauRef.partie_refs.OrderBy(part => part.PAR_RPARTI_ID_PARTIE_REF))
                {
                    inscriptionBean insc1 = null;
                    inscriptionBean insc2 = null;
                    // A slot is filled from the list only when its PAR_ link is null, and the
                    // first bean whose Positiontableau matches wins. An unfilled slot gets
                    // Constant.INSC_ABSENT_ID at 118 and 141.
                    if (partRef.PAR_RPARTI_ID_PARTIE_REF == null)
                        insc1 = list.FirstOrDefault(i => i.Positiontableau == partRef.RPARTI_NM_POSITION1);
                    if (partRef.PAR2_RPARTI_ID_PARTIE_REF == null)
                        insc2 = list.FirstOrDefault(i => i.Positiontableau == partRef.RPARTI_NM_POSITION2);

                    // partie
                    partie partie = new partie();
                    if (insc1 != null)
                        partie.LIC_ID = insc1.licencieId;
                    else
                        partie.LIC_ID = Constant.INSC_ABSENT_ID;
                    if (insc2 != null)
                        partie.LIC_LIC_ID = insc2.licencieId;
                    else
                        partie.LIC_LIC_ID = Constant.INSC_ABSENT_ID;
                    // A null RPARTI_NM_PARTIE_REF gives order 1.
                    partie.PARTI_NB_ORDRE = partRef.RPARTI_NM_PARTIE_REF ?? 1;
                    partie.PARTI_BL_GAGNE1 = 0;
                    partie.PARTI_BL_GAGNE2 = 0;
                    partie.PARTI_BL_FORFAIT = 0;
                    // Constant.MIN_DATETIME is a placeholder date; it is copied to
                    // TABPART_DT_HEURE at 142.
                    partie.PARTI_DT = Constant.MIN_DATETIME;
                    partie.PARTI_BL_CLST = 0;
                    partie.PARTI_BL_SUPPRIMEE = 0;
                    tableau.tour.division.epreuve.parties.Add(partie);

                    // TABLEAU_PARTIE
                    tableau_partie tableaupartie = new tableau_partie();
                    if (insc1 != null)
                        tableaupartie.INSC_ID = insc1.ID;
                    else
                        tableaupartie.INSC_ID = Constant.INSC_ABSENT_ID;
                    if (insc2 != null)
                        tableaupartie.INS_INSC_ID = insc2.ID;
                    else
                        tableaupartie.INS_INSC_ID = Constant.INSC_ABSENT_ID;
                    tableaupartie.TABPART_DT_HEURE = partie.PARTI_DT;
                    // The label joins the two template positions with a slash, e.g. positions 3
                    // and 6 give "3/6". UpdatetableauFromListinscriptionBean splits this label to
                    // find the slots again.
                    tableaupartie.TABPART_LB_PARTIE = partRef.RPARTI_NM_POSITION1 + "/"
                        + partRef.RPARTI_NM_POSITION2;
                    tableaupartie.TABPART_NM_ORDRE_NIVEAU = partRef.RPARTI_NM_ORDRE_REF;
                    tableaupartie.TABPART_NM_TABLEAU = partRef.RPARTI_NM_PARTIE_REF;
                    tableaupartie.TABPART_BL_CLST = 0;
                    // The tableau_partie is linked to its level, its partie and its template, so
                    // each navigation collection sees it.
                    niv.tableau_parties.Add(tableaupartie);
                    partie.tableau_parties.Add(tableaupartie);
                    partRef.tableau_parties.Add(tableaupartie);

                    // MANCHE
                    for (int i = 1; i < 8; i++)
                    {
                        // The loop runs i = 1 to 7, giving seven manches ranked 1 through 7.
                        manche mch = new manche();
                        mch.MANCH_NB_RANG = i;
                        tableaupartie.manches.Add(mch);
                    }
                }
            }
            Veriftableau(bdd, tableau);
        }

        /// <summary>
        /// Reassigns entries to the existing tableau_parties from the beans' positions, level by
        /// level, saving after each level. It then re-saves each level's captured parties through
        /// SaveSaisieniveau.
        /// </summary>
        public static void UpdatetableauFromListinscriptionBean(miteroEntities bdd, tableau tableau, IEnumerable<inscriptionBean> list)
        {
            IEnumerable<niveau> catalog = tableau.niveaux;
            // Only the first and last NIV_ID are compared. For ids 10, 11, 12 the order becomes
            // 12, 11, 10. An empty niveaux collection makes First throw.
            if (catalog.First().NIV_ID < catalog.Last().NIV_ID)
                catalog = catalog.Reverse();
            foreach (niveau niveau in catalog)
            {
                niveauBean niveauBean = GetniveauBeanFromniveau(niveau);
                WorkDone<IEnumerable<tableaupartieBean>> work = GettableaupartieBeanOfniveauBean(bdd, niveauBean);
                IEnumerable<tableaupartieBean> listpartie;
                // A level whose parties lookup fails or returns nothing is skipped whole, with no
                // reset and no save.
                if (!work.IsOk) continue;
                listpartie = work.Data;
                if (listpartie.Count() <= 0) continue;
                foreach (tableau_partie tableaupatie in niveau.tableau_parties)
                {
                    // The slots are reset before reassignment, so a position with no matching bean
                    // keeps whatever ResetPartie leaves.
                    ResetPartie(tableaupatie);
                    string position1 = tableaupatie.TABPART_LB_PARTIE.Split('/')[0];
                    string position2 = tableaupatie.TABPART_LB_PARTIE.Split('/')[1];
                    foreach (inscriptionBean inscriptionBean in list)
                    {
                        // The comparison is on strings: Positiontableau 3 matches the label part
                        // "3". If several beans match, the last one in the list wins.
                        if (inscriptionBean.Positiontableau.ToString() == position1)
                        {
                            tableaupatie.INSC_ID = inscriptionBean.ID;
                            tableaupatie.partie.LIC_ID = inscriptionBean.licencieId;
                        }
                        if (inscriptionBean.Positiontableau.ToString() == position2)
                        {
                            tableaupatie.INS_INSC_ID = inscriptionBean.ID;
                            tableaupatie.partie.LIC_LIC_ID = inscriptionBean.licencieId;
                        }
                    }
                }
                // Saving here comes before SaveSaisieniveau, which receives listpartie as it was
                // read before the reset.
                bdd.SaveChanges();
                SaveSaisieniveau(bdd, tableau, niveauBean, listpartie);
            }
            Veriftableau(bdd, tableau);

        }
        /// <summary>
        /// Clears a tableau back to no structure: every level goes through Deleteniveau with false,
        /// positive ranks are nulled, tableau_ref is detached, and all of it is committed with a
        /// single SaveChanges.
        /// </summary>
        public static WorkDoneNoData Inittableau(miteroEntities bdd, tableau tableau)
        {
            WorkDoneNoData work = null;
            try
            {
                // The levels are copied to a list because deleting them changes tableau.niveaux
                // while it is being walked.
                var listniv = tableau.niveaux.ToList();
                foreach (niveau niv in listniv)
                {
                    Deleteniveau(bdd, niv, false);
                }
                foreach (var inscription in tableau.inscriptions.Where(insc => insc.INSC_NM_RANG_TABLEAU > 0))
                {
                    inscription.INSC_NM_RANG_TABLEAU = null;
                }
                tableau.tableau_ref = null;
                bdd.SaveChanges();
                return WorkDoneNoData.OK;
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message);
            }
        }
        /// <summary>
        /// The query is deferred. It runs only when the caller enumerates the result, outside this
        /// try block, so bdd must still be alive at that point.
        /// </summary>
        public static WorkDone<IEnumerable<tirageBean>> SearchtirageBean(miteroEntities bdd, long idtableau)
        {

            WorkDone<IEnumerable<tirageBean>> work = null;
            try
            {
                var reqtirage = from tir in bdd.tirages
                                where tir.TAB_ID == idtableau
                                select new tirageBean()
                                {
                                    ID = tir.TIRAGE_ID,
                                    Idtableau = tir.TAB_ID,
                                    NumLine = tir.TIRAGE_NUM_LIGNE,
                                    NumColumn = tir.TIRAGE_NUM_COLONNE,
                                    Value = tir.TIRAGE_VALEUR,
                                    Qualified = tir.TIRAGE_BL_QUALIFIE == 1 ? true : false
                                };
                return WorkDone<IEnumerable<tirageBean>>.BuildOk(reqtirage);
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<tirageBean>>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message); ;
            }
        }

        /// <summary>
        /// Only tirage beans marked Modified are collected from each poule. The tirages are staged
        /// first, then the inscription draw fields. If either stage reports an error, its message
        /// is returned before SaveChanges runs.
        /// </summary>
        public static WorkDoneNoData Savetirage(miteroEntities bdd, long idtableau,
            IEnumerable<tiragepouleBean> listtiragepoule,
            IEnumerable<inscriptionBean> listinscription)
        {
            WorkDoneNoData work = null;
            try
            {
                // tirages
                List<tirageBean> listtirage = new List<tirageBean>();
                foreach (tiragepouleBean poule in listtiragepoule)
                {
                    foreach (tirageBean tirage in poule.tirages.Where(tir =>
                                                                    tir.BeanState == BeanState.Modified))
                        listtirage.Add(tirage);
                }
                //sauvgarde effective des données
                var resulttirage = SaveListtirageBean(bdd, idtableau, listtirage);
                if (resulttirage.IsOk)
                {
                    var resultinscription = SaveListinscriptionBean(bdd, listinscription);
                    if (resultinscription.IsOk)
                    {
                        // Bdd_SavingChanges is subscribed on every call, before the single save.
                        bdd.SavingChanges += Bdd_SavingChanges;
                        bdd.SaveChanges();
                        // Bean states are reset to Unchanged only after SaveChanges has returned
                        // without throwing.
                        foreach (tiragepouleBean poule in listtiragepoule)
                            poule.BeanState = BeanState.Unchanged;
                        foreach (tirageBean trg in listtirage)
                            trg.BeanState = BeanState.Unchanged;
                        foreach (inscriptionBean insc in listinscription)
                            insc.BeanState = BeanState.Unchanged;
                        return WorkDoneNoData.OK;
                    }
                    else
                    {
                        return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, resultinscription.ErrorMessage);
                    }
                }
                else
                {
                    return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, resulttirage.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message); ;
            }
        }

        /// <summary>
        /// Reads the Added and Modified state entries of the context that raised the event. A
        /// sender that is not an ObjectContext returns at once.
        /// </summary>
        private static void Bdd_SavingChanges(object sender, EventArgs e)
        {
            var ctx = sender as ObjectContext;
            if (ctx == null)
                return;
            IEnumerable<ObjectStateEntry> stateEntries =
                ctx.ObjectStateManager.GetObjectStateEntries(EntityState.Added |
                                                                  EntityState.Modified);
        }



        /// <summary>
        /// Copies each bean's draw choice onto its inscription, staged without saving. Lookup
        /// errors are gathered as newline-separated messages, and any non-blank text turns the
        /// result into an error.
        /// </summary>
        public static WorkDoneNoData SaveListinscriptionBean(miteroEntities bdd, IEnumerable<inscriptionBean> list)
        {
            WorkDoneNoData work = null;
            string errormessage = "";
            foreach (inscriptionBean insc in list)
            {
                inscription inscription = null;
                var resultinscription = GetinscriptionById(bdd, insc.ID);
                if (resultinscription.IsOk)
                {
                    inscription = resultinscription.Data;
                    // A qualified bean is stored as 1 and any other as 2, unlike tirage, where not
                    // qualified is 0.
                    inscription.INSC_BL_TIRAGE_TETE_SERIE = insc.tirageQualified ? (short)1 : (short)2;
                    inscription.INSC_TIRAGE_POS_TAB = insc.tiragePosition;
                }
                else
                {
                    errormessage += resultinscription.ErrorMessage + "\n";
                }
            }
            return string.IsNullOrWhiteSpace(errormessage) ? WorkDoneNoData.OK
                                : WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, errormessage);
        }

        /// <summary>
        /// Turns each tirage bean into a tracked tirage entity, staged without saving. ID 0 builds
        /// a new row with the tableau id and cell coordinates; any other ID loads the existing row.
        /// Failures are gathered as in SaveListinscriptionBean.
        /// </summary>
        public static WorkDoneNoData SaveListtirageBean(miteroEntities bdd, long idtableau, IEnumerable<tirageBean> list)
        {
            WorkDoneNoData work = null;
            string errormessage = "";
            foreach (tirageBean tirag in list)
            {
                tirage tirage = null;
                if (tirag.ID == 0)
                {
                    //creation
                    tirage = new tirage();
                    tirage.TAB_ID = idtableau;
                    tirage.TIRAGE_NUM_COLONNE = tirag.NumColumn;
                    tirage.TIRAGE_NUM_LIGNE = tirag.NumLine;
                }
                else
                {
                    //MAJ
                    var resulttirage = GettirageById(bdd, tirag.ID);
                    if (resulttirage.IsOk)
                    {
                        tirage = resulttirage.Data;
                    }
                }
                // Qualified maps to 1, otherwise to 0; TIRAGE_VALEUR is copied unchanged.
                tirage.TIRAGE_BL_QUALIFIE = tirag.Qualified ? (short)1 : (short)0;
                tirage.TIRAGE_VALEUR = tirag.Value;
                var result = SavetirageBean(bdd, tirage);
                if (!result.IsOk)
                {
                    errormessage += result.ErrorMessage + "\n";
                }
            }
            return string.IsNullOrWhiteSpace(errormessage) ? WorkDoneNoData.OK
                                : WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, errormessage);
        }

        /// <summary>
        /// Only a tirage with TIRAGE_ID 0 gets an id from IdentityService and is added to the
        /// context. Existing rows are already tracked, so their edited fields reach the database on
        /// the next SaveChanges.
        /// </summary>
        public static WorkDoneNoData SavetirageBean(miteroEntities bdd, tirage tirage)
        {
            WorkDoneNoData work = null;
            try
            {
                if (tirage.TIRAGE_ID == 0)
                {
                    //creation
                    tirage.TIRAGE_ID = IdentityService.GetIdTirage();
                    bdd.tirages.AddObject(tirage);
                }
                return WorkDoneNoData.OK;
            }
            catch (Exception ex)
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message); ;
            }
        }

        public static WorkDone<tirage> GettirageById(miteroEntities bdd, long id)
        {
            WorkDone<tirage> work = null;
            try
            {
                // When no row has this id, the result is Ok with null Data, not an error.
                tirage tirage = bdd.tirages.Where(tir => tir.TIRAGE_ID == id).FirstOrDefault();
                return WorkDone<tirage>.BuildOk(tirage);
            }
            catch (Exception ex)
            {
                return WorkDone<tirage>.BuildError(WorkDoneStatus.DAO_ERROR, ex.GetBaseException().Message); ;
            }
        }
    }
}
