/*
 * Builds a fixed-width text export of tournament data, either for a whole package or for the
 * parties of one tableau. Each record is turned into one padded line by a per-entity formatter,
 * which also increases a success or error counter passed by ref. ExportTxtpackage groups lines in
 * a dictionary keyed by section name, then writes each section as a header followed by its lines,
 * and ends with an empty MEMO section. ExportTxtpartieSeule writes a PARTIE section only. Both
 * begin with a timestamp line and return OK/ERROR messages built from the counters. PadRight pads
 * but never truncates, so an over-long value shifts every later column.
 */
using Newtonsoft.Json;
using QuadaVan.Commons;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;

namespace QuadaVan.Services
{
    public class ExportService
    {

        /// <summary>
        /// Writes one section: a header line followed by every line stored under entityName. The
        /// count in the header is taken from the list size, not from the count argument. padR sets
        /// the width of the name column in the header. The key must already exist in dic, otherwise
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        internal static void WriteDictionary(StreamWriter writer, string entityName, int count, Dictionary<string, List<string>> dic, int padR = 15)
        {
            writer.WriteLine(string.Format(Properties.Resources.Export_Txt_Entity_Header, entityName.PadRight(padR), dic[entityName].Count));
            foreach (var item in dic[entityName])
            {
                writer.WriteLine(item);
            }
        }

        /// <summary>
        /// Appends at most two messages, and a zero count adds nothing. For example, countSuccess 3
        /// and countError 0 add one OK entry with msgSucces formatted with 3. If both counts are 0,
        /// result is left unchanged. Each message template is expected to take the count as its
        /// only argument.
        /// </summary>
        internal static void FillExchangeResultList(List<ExchangeResultDefault> result, string msgSucces, string msgError, int countSuccess, int countError)
        {
            if (countSuccess > 0)
            {
                result.Add(new ExchangeResultDefault() { Status = EnumImportStatus.OK, Message = string.Format(msgSucces, countSuccess) });
            }
            if (countError > 0)
            {
                result.Add(new ExchangeResultDefault() { Status = EnumImportStatus.ERROR, Message = string.Format(msgError, countError) });
            }
        }

        /// <summary>
        /// These strings are used both as dictionary keys in ExportTxtpackage and as the section
        /// names written in the headers, so renaming one changes the exported file.
        /// </summary>
        private static string mEntityNameTour = "TOUR";
        private static string mEntityNamePoule = "POULE";
        private static string mEntityNameInscription = "INSCRIPTION";
        private static string mEntityNameNiveau = "NIVEAU";
        private static string mEntityNameClassement = "CLASSEMENT";
        private static string mEntityNamePartie = "PARTIE";
        private static string mEntityNameTableauPartie = "TABLEAU_PARTIE";
        /// <summary>
        /// MEMO is never a dictionary key; it is written as a final section with a count of 0 and
        /// no lines.
        /// </summary>
        private static string mMemo = "MEMO";
        /// <summary>
        /// Exports every tableau of the package pPackageId to pWriter. It fills the per-entity line
        /// lists, writes the sections, and returns one OK and/or ERROR message per entity type. If
        /// no package matches, only the timestamp line is written and the returned list is empty.
        /// Each counter pair is shared by ref across all tableaux, so the totals cover the whole
        /// package.
        /// </summary>
        internal static IEnumerable<ExchangeResultDefault> ExportTxtpackage(miteroEntities pBdd, long pPackageId, StreamWriter pWriter)
        {
            var result = new List<ExchangeResultDefault>();
            int countTourSuccess = 0;
            int countTourError = 0;
            int countpouleSuccess = 0;
            int countpouleError = 0;
            int countInscriptionSuccess = 0;
            int countInscriptionError = 0;
            int countniveauSuccess = 0;
            int countniveauError = 0;
            int countClassementSuccess = 0;
            int countClassementError = 0;
            int countpartieSuccess = 0;
            int countpartieError = 0;
            int countTabpartieSuccess = 0;
            int countTabpartieError = 0;
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
            string str = null;
            // The first line is the current local time, followed directly by the package id with
            // no separator.
            pWriter.WriteLine(string.Format("{0:dd/MM/yyyy-HH:mm:ss}{1}", DateTime.Now, pPackageId));

            package p = pBdd.packages.FirstOrDefault(pkg => pkg.PKG_ID == pPackageId);
            if (p != null)
            {
                // All seven lists must exist before the loop, because the formatters add through
                // dic[entityName] and the indexer throws on a missing key.
                dic.Add(mEntityNameTour, new List<string>());
                dic.Add(mEntityNamePoule, new List<string>());
                dic.Add(mEntityNameInscription, new List<string>());
                dic.Add(mEntityNameNiveau, new List<string>());
                dic.Add(mEntityNameClassement, new List<string>());
                dic.Add(mEntityNamePartie, new List<string>());
                dic.Add(mEntityNameTableauPartie, new List<string>());
                //Parcourir chaque tableau
                foreach (tableau tab in p.tableaux)
                {
                    // Each tableau contributes lines in a fixed order: tour, poules, inscriptions,
                    // niveaux, classements, the parties directly attached to the tableau, and then
                    // the parties reached through tableau_partie rows of its niveaux and poules.
                    ExportTxttour(tab.tour, mEntityNameTour, dic, ref countTourSuccess, ref countTourError);
                    ExportTxtpoule(tab.poules, mEntityNamePoule, dic, ref countpouleSuccess, ref countpouleError, ref countpartieSuccess, ref countpartieError, ref countTabpartieSuccess, ref countTabpartieError);
                    foreach (inscription joueur in tab.inscriptions)
                    {
                        // Unlike the tour, poule and niveau formatters, the inscription and
                        // classement formatters return a line even when they fail. In that case a
                        // partial line is still added to the section.
                        str = ExportTxtinscription(joueur, ref countInscriptionSuccess, ref countInscriptionError);
                        dic[ExportService.mEntityNameInscription].Add(str);
                    }
                    ExportTxtniveau(tab.niveaux, mEntityNameNiveau, dic, ref countniveauSuccess, ref countniveauError, ref countTabpartieSuccess, ref countTabpartieError, ref countpartieSuccess, ref countpartieError);
                    foreach (classement clst in tab.classements)
                    {
                        str = ExportTxtclassement(clst, ref countClassementSuccess, ref countClassementError);
                        dic[ExportService.mEntityNameClassement].Add(str);
                    }
                    foreach (partie pp in tab.parties)
                    {
                        // Parties attached directly to the tableau are formatted without a
                        // tableau_partie, so their licence fields are never replaced by the
                        // inscription's licence.
                        dic[ExportService.mEntityNamePartie].Add(ExportTxtpartie(pBdd, tab, pp, ref countpartieSuccess, ref countpartieError));
                    }
                    //Export Partie Réserve
                    if (tab.niveaux.Count > 0)
                    {
                        foreach (niveau niv in tab.niveaux)
                        {
                            // ToList loads the matching rows before the loop body runs, and the
                            // loop body reads more data through the same context. A row is
                            // exported only when both inscription ids are set and neither equals
                            // Constant.INSC_ABSENT_ID. Each kept row adds one PARTIE line and one
                            // TABLEAU_PARTIE line.
                            foreach (tableau_partie item in pBdd.tableau_partie.Where(tb => tb.NIV_ID == niv.NIV_ID).ToList())
                            {
                                if (item.INS_INSC_ID != null && item.INSC_ID != null && item.INS_INSC_ID != Constant.INSC_ABSENT_ID && item.INSC_ID != Constant.INSC_ABSENT_ID)
                                {
                                    // The tableau_partie overload is used here, so a partie
                                    // licence equal to Constant.INSC_ABSENT_ID can be replaced by
                                    // the licence of the matching inscription's player.
                                    dic[mEntityNamePartie].Add(ExportTxtpartie(pBdd, tab, item, ref countpartieSuccess, ref countpartieError));
                                    dic[mEntityNameTableauPartie].Add(ExportTxttableaupartie(item, ref countTabpartieSuccess, ref countTabpartieError));
                                }
                            }
                        }
                    }

                    foreach (var poule in tab.poules)
                    {
                        // This applies the same filter and the same pair of lines as the niveau
                        // loop above, but to the rows linked to each poule of the tableau.
                        foreach (tableau_partie item in pBdd.tableau_partie.Where(tb => tb.POUL_ID == poule.POUL_ID).ToList())
                        {
                            if (item.INS_INSC_ID != null && item.INSC_ID != null && item.INS_INSC_ID != Constant.INSC_ABSENT_ID && item.INSC_ID != Constant.INSC_ABSENT_ID)
                            {
                                dic[mEntityNamePartie].Add(ExportTxtpartie(pBdd, tab, item, ref countpartieSuccess, ref countpartieError));
                                dic[mEntityNameTableauPartie].Add(ExportTxttableaupartie(item, ref countTabpartieSuccess, ref countTabpartieError));
                            }
                        }
                    }
                }
                //cloture
                string entityName = ExportService.mEntityNameTour;
                // TOUR is written first with a 14-character name column. It is then removed so
                // that the loop over the remaining keys, which uses the default width of 15, does
                // not write it a second time.
                WriteDictionary(pWriter, entityName, dic[entityName].Count, dic, 14);
                dic.Remove(entityName);
                foreach (var v in dic.Keys)
                {
                    WriteDictionary(pWriter, v, dic[v].Count, dic);
                }

                // The MEMO section gets a header with count 0 and no lines. The blank line after
                // it ends the export.
                pWriter.WriteLine(string.Format(Properties.Resources.Export_Txt_Entity_Header, mMemo.PadRight(15), 0));
                pWriter.WriteLine(string.Empty);

                // One call per entity type, in the same order as the sections. Entity types with
                // zero successes and zero errors produce no message.
                FillExchangeResultList(result, Properties.Resources.Export_Txt_tour_Success, Properties.Resources.Export_Txt_tour_Error, countTourSuccess, countTourError);
                FillExchangeResultList(result, Properties.Resources.Export_Txt_poule_Success, Properties.Resources.Export_Txt_poule_Error, countpouleSuccess, countpouleError);
                FillExchangeResultList(result, Properties.Resources.Export_Txt_inscription_Success, Properties.Resources.Export_Txt_inscription_Error, countInscriptionSuccess, countInscriptionError);
                FillExchangeResultList(result, Properties.Resources.Export_Txt_niveau_Success, Properties.Resources.Export_Txt_niveau_Error, countniveauSuccess, countniveauError);
                FillExchangeResultList(result, Properties.Resources.Export_Txt_classement_Success, Properties.Resources.Export_Txt_classement_Error, countClassementSuccess, countClassementError);
                FillExchangeResultList(result, Properties.Resources.Export_Txt_partie_Success, Properties.Resources.Export_Txt_partie_Error, countpartieSuccess, countpartieError);
                FillExchangeResultList(result, Properties.Resources.Export_Txt_tableaupartie_Success, Properties.Resources.Export_Txt_tableaupartie_Error, countTabpartieSuccess, countTabpartieError);

            }
            return result;
        }

        /// <summary>
        /// Exports only the parties of a single tableau: those attached directly to it and those
        /// reached through the tableau_partie rows of its poules and niveaux. If tableauId matches
        /// no tableau, only the timestamp line is written and the result is empty. No
        /// de-duplication is done, so a partie reached through more than one path is written once
        /// per path.
        /// </summary>
        internal static IEnumerable<ExchangeResultDefault> ExportTxtpartieSeule(miteroEntities bdd, long tableauId, StreamWriter writer)
        {
            var result = new List<ExchangeResultDefault>();
            writer.WriteLine(string.Format("{0:dd/MM/yyyy-HH:mm:ss}{1}", DateTime.Now, tableauId));

            tableau tab = bdd.tableaux.FirstOrDefault(t => t.TAB_ID == tableauId);
            if (tab != null)
            {
                List<partie> lstPartie = new List<partie>();
                lstPartie.AddRange(tab.parties);

                foreach (poule poule in tab.poules)
                {
                    foreach (tableau_partie item in poule.tableau_parties)
                    {
                        // A row is skipped when it has no partie or when either inscription id
                        // equals -101. Rows whose inscription ids are null are kept, whereas the
                        // package export drops them.
                        if (item.partie == null)
                            continue;
                        if (item.INSC_ID == -101L && item.INSC_ID != null)
                            continue;
                        if (item.INS_INSC_ID == -101L && item.INS_INSC_ID != null)
                            continue;
                        lstPartie.Add(item.partie);
                    }
                }
                foreach (niveau niv in tab.niveaux)
                {
                    foreach (tableau_partie item in niv.tableau_parties)
                    {
                        if (item.partie == null)
                            continue;
                        if (item.INSC_ID == -101L && item.INSC_ID != null)
                            continue;
                        if (item.INS_INSC_ID == -101L && item.INS_INSC_ID != null)
                            continue;
                        lstPartie.Add(item.partie);
                    }
                }

                //cloture
                int count = lstPartie.Count();
                string entityName = ExportService.mEntityNamePartie;
                int countSCuccess = 0, countError = 0;String entityName2;
                entityName2 = entityName.PadRight(15);
                writer.WriteLine(string.Format(Properties.Resources.Export_Txt_Entity_Header, entityName2, count));

                // Lines are written in descending PARTI_ID order. Because the partie overload is
                // used, tableau_partie is null and the licence ids are always taken from the
                // partie itself.
                foreach (partie pp in lstPartie.OrderByDescending(part => part.PARTI_ID))
                {
                    string line = ExportTxtpartie(bdd, tab, pp, ref countSCuccess, ref countError);
                    writer.WriteLine(line);
                }
                writer.WriteLine(string.Empty);
                // This works like FillExchangeResultList with the partie messages: only non-zero
                // counters produce an entry.
                if (countSCuccess > 0)
                {
                    result.Add(new ExchangeResultDefault() { Status = EnumImportStatus.OK, Message = string.Format(Properties.Resources.Export_Txt_partie_Success, countSCuccess) });
                }
                if (countError > 0)
                {
                    result.Add(new ExchangeResultDefault() { Status = EnumImportStatus.ERROR, Message = string.Format(Properties.Resources.Export_Txt_partie_Error, countError) });
                }
            }
            return result;
        }

        /// <summary>
        /// Formats one classement. Ids use 15 characters, counters 8, CLST_CD_LETTRE 1,
        /// CLST_RANG_FORFAIT 2, and the licence number 8. Null nullable values become blanks of the
        /// same width, so the columns stay aligned. Any exception increases countError and returns
        /// whatever was appended so far.
        /// </summary>
        private static string ExportTxtclassement(classement classement, ref int countSuccess, ref int countError)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                builder.Append(classement.CLST_ID.ToString().PadRight(15));

                builder.Append(classement.POUL_ID.HasValue ? classement.POUL_ID.ToString().PadRight(15) : string.Empty.PadRight(15));

                builder.Append(classement.CLST_NB_RANG.HasValue ? classement.CLST_NB_RANG.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(classement.CLST_NB_POINTS.HasValue ? classement.CLST_NB_POINTS.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(classement.CLST_NB_VICTOIRE.HasValue ? classement.CLST_NB_VICTOIRE.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(classement.CLST_NB_DEFAITE.HasValue ? classement.CLST_NB_DEFAITE.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(classement.CLST_NB_EGALITE.HasValue ? classement.CLST_NB_EGALITE.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(classement.CLST_NB_FORFAITS.HasValue ? classement.CLST_NB_FORFAITS.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(classement.CLST_NB_PENALITE.HasValue ? classement.CLST_NB_PENALITE.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(classement.CLST_NB_GAGNE.HasValue ? classement.CLST_NB_GAGNE.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(classement.CLST_NB_PERDUES.HasValue ? classement.CLST_NB_PERDUES.ToString().PadRight(8) : string.Empty.PadRight(8));

                builder.Append(classement.EQUIP_ID.HasValue ? classement.EQUIP_ID.ToString().PadRight(15) : string.Empty.PadRight(15));

                builder.Append(classement.LIC_ID.HasValue ? classement.LIC_ID.ToString().PadRight(15) : string.Empty.PadRight(15));

                builder.Append(classement.TAB_ID.HasValue ? classement.TAB_ID.ToString().PadRight(15) : string.Empty.PadRight(15));

                builder.Append(classement.CLST_CD_LETTRE != null ? classement.CLST_CD_LETTRE.PadRight(1) : string.Empty.PadRight(1));

                builder.Append(classement.NIV_ID.HasValue ? classement.NIV_ID.ToString().PadRight(15) : string.Empty.PadRight(15));

                builder.Append(classement.CLST_RANG_FORFAIT != null ? classement.CLST_RANG_FORFAIT.PadRight(2) : string.Empty.PadRight(2));
                // Only the licence number is tested for null here. A missing licencie throws,
                // which lands in the catch and is counted as an error.
                builder.Append(classement.licencie.LIC_NB_LICENCE != null ? classement.licencie.LIC_NB_LICENCE.PadRight(8) : string.Empty.PadRight(8));
                countSuccess++;
                return builder.ToString();
            }
            catch {
                countError++;
                return builder.ToString();
            }
            finally
            {
                // The return value is computed before finally runs, so setting builder to null
                // does not affect the returned string.
                builder = null;
            }
        }

        /// <summary>
        /// Formats one inscription as a fixed-width line. Like the classement formatter, it returns
        /// the partial text built so far after an exception, and increases countError instead of
        /// countSuccess.
        /// </summary>
        private static string ExportTxtinscription(inscription inscription, ref int countSuccess, ref int countError)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                builder.Append(inscription.INSC_ID.ToString().PadRight(15));
                builder.Append(inscription.JOUE_ID.ToString().PadRight(15));
                builder.Append(inscription.TOUR_ID.ToString().PadRight(15));

                builder.Append(inscription.INSC_NB_DOSSARD.ToString().PadRight(8));
                builder.Append(inscription.INSC_NB_RANG_POULE.ToString().PadRight(8));
                builder.Append(inscription.INSC_NB_POINT_TOUR.HasValue ? inscription.INSC_NB_POINT_TOUR.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(inscription.INSC_BL_ABSENT.ToString().PadRight(1));
                builder.Append(inscription.POUL_ID.HasValue ? inscription.POUL_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(inscription.TOUR_ID_PREC.HasValue ? inscription.TOUR_ID_PREC.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(inscription.INSC_NB_RANG_TOUR.HasValue ? inscription.INSC_NB_RANG_TOUR.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(inscription.INSC_NM_RANG_TABLEAU.HasValue ? inscription.INSC_NM_RANG_TABLEAU.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(inscription.INSC_CD_LETTRE != null ? inscription.INSC_CD_LETTRE.PadRight(1) : string.Empty.PadRight(1));
                builder.Append(inscription.TAB_ID.HasValue ? inscription.TAB_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(inscription.INSC_BL_TETE_SERIE.HasValue ? inscription.INSC_BL_TETE_SERIE.ToString().PadRight(1) : string.Empty.PadRight(1));
                builder.Append(inscription.INSC_NM_CLASSEMENT.HasValue ? inscription.INSC_NM_CLASSEMENT.ToString().PadRight(3) : string.Empty.PadRight(3));
                // Five blank characters are written between INSC_NM_CLASSEMENT and the EPRV_ID
                // column.
                builder.Append(string.Empty.PadRight(5));

                // EPRV_ID is reached through tour.division, and LIC_ID through joueur. A null
                // along either path throws and is counted as an error. TAB_ID is then written a
                // second time in the same layout as the earlier column.
                builder.Append(inscription.tour.division.EPRV_ID.ToString().PadRight(15));
                builder.Append(inscription.joueur.LIC_ID.ToString().PadRight(15));
                builder.Append(inscription.TAB_ID.HasValue ? inscription.TAB_ID.ToString().PadRight(15) : string.Empty.PadRight(15));

                builder.Append(inscription.joueur.licencie.LIC_NB_LICENCE != null ? inscription.joueur.licencie.LIC_NB_LICENCE.PadRight(8) : string.Empty.PadRight(8));
                countSuccess++;
            }
            catch
            {
                countError++;
            }
            return builder.ToString();
        }


        /// <summary>
        /// Adds one line per niveau to dic[entityName]. A line is added only when every field is
        /// formatted, so a failing niveau increases countniveauError and contributes no line.
        /// NIV_DT_HEURE is written as day/month/year in the invariant culture, so the separators
        /// are slashes whatever the machine's culture.
        /// </summary>
        private static void ExportTxtniveau(IEnumerable<niveau> niveaux, string entityName, Dictionary<string, List<string>> dic,
                                            ref int countniveauSuccess, ref int countniveauError,
                                            ref int countTabpartieSuccess, ref int countTabpartieError,
                                            ref int countpartieSuccess, ref int countpartieError)
        {
            foreach (niveau niv in niveaux)
            {
                try
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append(niv.NIV_ID.ToString().PadRight(15));
                    builder.Append(niv.TAB_ID.ToString().PadRight(15));
                    builder.Append(niv.NIVREF_ID.ToString().PadRight(15));
                    builder.Append(niv.NIV_DT_HEURE.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture).PadRight(10));
                    builder.Append(niv.NIV_LB_LIEU != null ? niv.NIV_LB_LIEU.PadRight(32) : string.Empty.PadRight(32));
                    builder.Append(niv.NIV_CM != null ? niv.NIV_CM.PadRight(5) : string.Empty.PadRight(5));

                    dic[entityName].Add(builder.ToString());
                    countniveauSuccess++;
                }
                catch
                {
                    countniveauError++;
                }
            }



        }

        /// <summary>
        /// Formats the partie linked to a tableau_partie row and keeps the row, so an absent
        /// player's licence id and number can be taken from that row's inscriptions.
        /// </summary>
        internal static string ExportTxtpartie(miteroEntities context, tableau tableau, tableau_partie tableau_partie, ref int countSuccess, ref int countError)
        {
            string result = ExportTxtpartie(context, tableau, tableau_partie, tableau_partie.partie, ref countSuccess, ref countError);
            return result;
        }
        /// <summary>
        /// Formats a partie with no tableau_partie. The licence fields then come only from the
        /// partie and its licencie1/licencie2.
        /// </summary>
        internal static string ExportTxtpartie(miteroEntities context, tableau tableau, partie partie, ref int countSuccess, ref int countError)
        {
            string result = ExportTxtpartie(context, tableau, null, partie, ref countSuccess, ref countError);
            return result;
        }

        /// <summary>
        /// Decides whether the forfeiting player's forfeit in this partie counts as the first one.
        /// The licence is LIC_ID if PARTI_BL_FORFAIT_J1 is 1, otherwise LIC_LIC_ID if
        /// PARTI_BL_FORFAIT_J2 is 1, otherwise 0. The beans returned for that licence in the
        /// tableau are flattened into one list. The bean whose ID equals the TABPART_ID_TABLEAU of
        /// the partie's first tableau_partie is located, and its previous item is checked. The
        /// result is true when there is no previous item, or when the player appears in the
        /// previous item without a forfeit on their side. It is false otherwise, including when the
        /// lookup does not succeed.
        /// </summary>
        internal static bool IsFirstForfait(miteroEntities context, tableau tableau, partie partie)
        {
            long licenceId = 0;
            if (partie.PARTI_BL_FORFAIT_J1.GetValueOrDefault() == 1)
            {
                licenceId = partie.LIC_ID;
            }
            else if (partie.PARTI_BL_FORFAIT_J2.GetValueOrDefault() == 1)
            {
                licenceId = partie.LIC_LIC_ID;
            }

            WorkDone<Dictionary<string, IEnumerable<tableaupartieBean>>> resultat = divisionService.GettableaupartieBean(context, tableau.TAB_ID, null, licenceId);
            if (resultat.IsOk)
            {
                var lstTabPart = resultat.Data.Values.SelectMany(v => v).ToList();
                // First throws if the partie has no tableau_partie or if no bean matches. The
                // exception propagates to ExportTxtpartie, whose catch counts it as an error.
                var tPartieBean = lstTabPart.First(tp => tp.ID == partie.tableau_parties.First().TABPART_ID_TABLEAU);
                tableaupartieBean preTPartieBean = lstTabPart.GetPreviousItem(tPartieBean);
                if (preTPartieBean == null || (preTPartieBean.inscription1.licencieId == licenceId && !preTPartieBean.IsForfait1) || (preTPartieBean.inscription2.licencieId == licenceId && !preTPartieBean.IsForfait2))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Builds one PARTIE line from up to 18 padded fields. It takes the licence ids and numbers
        /// from the partie, except where the partie holds the absent marker or a null licence
        /// number and a tableau_partie with a player is available. An exception in any field except
        /// the epreuve increases countError and returns the partial line. A successful line
        /// increases countSuccess.
        /// </summary>
        internal static string ExportTxtpartie(miteroEntities context, tableau tableau, tableau_partie tableau_partie, partie partie, ref int countSuccess, ref int countError)
        {
            StringBuilder builder = new StringBuilder();
            try
            {

                builder.Append(partie.PARTI_ID.ToString().PadRight(15));
                // The partie's LIC_ID is kept unless it equals Constant.INSC_ABSENT_ID and
                // tableau_partie.inscription1.joueur exists, in which case that player's LIC_ID is
                // written. The next field does the same for LIC_LIC_ID with inscription2.
                builder.Append((partie.LIC_ID != Constant.INSC_ABSENT_ID || tableau_partie == null || tableau_partie.inscription1 == null || tableau_partie.inscription1.joueur == null
                                                    ? partie.LIC_ID : tableau_partie.inscription1.joueur.LIC_ID).ToString().PadRight(15));
                builder.Append((partie.LIC_LIC_ID != Constant.INSC_ABSENT_ID || tableau_partie == null || tableau_partie.inscription2 == null || tableau_partie.inscription2.joueur == null
                                                    ? partie.LIC_LIC_ID : tableau_partie.inscription2.joueur.LIC_ID).ToString().PadRight(15));
                builder.Append(partie.RENC_ID != null ? partie.RENC_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(partie.PARTI_NB_ORDRE.ToString().PadRight(8));
                builder.Append(partie.PARTI_BL_GAGNE1.ToString().PadRight(1));
                builder.Append(partie.PARTI_BL_GAGNE2.ToString().PadRight(1));

                // The forfeit column is a single character. It is "0" when PARTI_BL_FORFAIT is not
                // positive, "2" when IsFirstForfait returns true, and "1" otherwise. For example,
                // a forfeit whose previous match for the same player was played normally gives
                // "2".
                if (partie.PARTI_BL_FORFAIT > 0)
                {
                    bool isFirstForfait = IsFirstForfait(context, tableau, partie);
                    if (isFirstForfait)
                    {
                        builder.Append("2");
                    }
                    else
                    {
                        builder.Append("1");
                    }
                }
                else
                {
                    builder.Append("0");
                }
                // The epreuve id has its own try, so a broken tour/division/epreuve path yields 15
                // blanks and the line still counts as a success.
                try
                {
                    if (partie.EPRV_ID == null)
                    {
                        var x = partie.tableau.tour.division.epreuve.EPRV_ID;
                        builder.Append(partie.tableau.tour.division.epreuve.EPRV_ID.ToString().PadRight(15));
                    }
                    else
                    {
                        builder.Append(partie.EPRV_ID.ToString().PadRight(15));
                    }
                }
                catch (Exception)
                {
                    builder.Append(string.Empty.PadRight(15));
                }
                // A null PARTI_BL_SUPPRIMEE or PARTI_BL_DOUBLE is written as "0", keeping the
                // column one character wide.
                builder.Append(partie.PARTI_BL_SUPPRIMEE != null ? partie.PARTI_BL_SUPPRIMEE.ToString().PadRight(1) : "0");
                tableau_partie partieOk = partie.tableau_parties.FirstOrDefault();
                // The date comes from the tour of the partie's own tableau. Failing that, it comes
                // from the tableau of the first tableau_partie's niveau, else that row's poule. A
                // missing TOUR_DT, or a partie with neither a tableau nor a tableau_partie, throws
                // and is counted as an error.
                builder.Append((partie.tableau != null ? partie.tableau : partieOk.niveau != null ? partieOk.niveau.tableau : partieOk.poule.tableau).tour.TOUR_DT.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture).PadRight(10));
                builder.Append(partie.PARTI_NM_TOUR.HasValue ? partie.PARTI_NM_TOUR.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(partie.PARTI_BL_DOUBLE.HasValue ? partie.PARTI_BL_DOUBLE.ToString().PadRight(1) : "0");

                builder.Append(partie.TAB_ID.HasValue ? partie.TAB_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                // These two 8-character columns are always written blank.
                builder.Append(string.Empty.PadRight(8));
                builder.Append(string.Empty.PadRight(8));

                // The licence number is replaced from tableau_partie.inscription1.joueur.licencie
                // only when the partie's own licencie1 has no number and that whole path exists.
                // The same rule applies to no2 with inscription2.
                var no1 = partie.licencie1.LIC_NB_LICENCE != null || tableau_partie == null || tableau_partie.inscription1 == null || tableau_partie.inscription1.joueur == null
                                                    || tableau_partie.inscription1.joueur.licencie == null ? partie.licencie1.LIC_NB_LICENCE : tableau_partie.inscription1.joueur.licencie.LIC_NB_LICENCE;
                builder.Append(no1 != null ? no1.ToString().PadRight(8) : string.Empty.PadRight(8));

                var no2 = partie.licencie2.LIC_NB_LICENCE != null || tableau_partie == null || tableau_partie.inscription2 == null || tableau_partie.inscription2.joueur == null
                                                        || tableau_partie.inscription2.joueur.licencie == null ? partie.licencie2.LIC_NB_LICENCE : tableau_partie.inscription2.joueur.licencie.LIC_NB_LICENCE;
                builder.Append(no2 != null ? no2.ToString().PadRight(8) : string.Empty.PadRight(8));

                countSuccess++;
            }
            catch
            {
                countError++;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Adds one line per poule, sorted by POUL_LB. A poule that throws while being formatted,
        /// for example because POUL_LB or POUL_LB_USER_MODIF is null, increases countpouleError and
        /// adds no line. Dates use day/month/year in the invariant culture, and missing nullable
        /// dates become 10 blanks.
        /// </summary>
        private static void ExportTxtpoule(IEnumerable<poule> poules, string entityName, Dictionary<string, List<string>> dic,
                                           ref int countpouleSuccess, ref int countpouleError,
                                           ref int countpartieSuccess, ref int countpartieError,
                                           ref int countTabpartieSuccess, ref int countTabpartieError)
        {
            foreach (poule p in poules.OrderBy(pl => pl.POUL_LB))
            {

                try
                {

                    StringBuilder builder = new StringBuilder(p.POUL_ID.ToString().PadRight(15));
                    builder.Append(p.GRIL_ID_RENC.ToString().PadRight(15));
                    builder.Append(p.CALEN_ID_SPORTIF.HasValue ? p.CALEN_ID_SPORTIF.ToString().PadRight(15) : string.Empty.PadRight(15));
                    builder.Append(p.FEUIL_ID_RENC.HasValue ? p.FEUIL_ID_RENC.ToString().PadRight(15) : string.Empty.PadRight(15));
                    builder.Append(p.DIV_ID.ToString().PadRight(15));
                    builder.Append(p.POUL_CD.ToString().PadRight(5));
                    builder.Append(p.POUL_LB.ToString().PadRight(32));
                    builder.Append(p.POUL_NM_GROUPE.HasValue ? p.POUL_NM_GROUPE.ToString().PadRight(8) : string.Empty.PadRight(8));
                    builder.Append(p.POUL_BL_VIRTUEL.ToString().PadRight(1));
                    builder.Append(p.POUL_DT.HasValue ? p.POUL_DT.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture).PadRight(10) : string.Empty.PadRight(10));
                    builder.Append(p.POUL_DT_VALIDATION.HasValue ? p.POUL_DT_VALIDATION.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture).PadRight(10) : string.Empty.PadRight(10)); ;
                    builder.Append(p.POUL_LB_COMPETIT != null ? p.POUL_LB_COMPETIT.ToString().PadRight(32) : string.Empty.PadRight(32));
                    builder.Append(p.POUL_LB_USER_MODIF.ToString().PadRight(15));
                    builder.Append(p.POUL_DT_MODIFICATION.HasValue ? p.POUL_DT_MODIFICATION.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture).PadRight(10) : string.Empty.PadRight(10));
                    builder.Append(p.POUL_DT_CREATION.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture).PadRight(10));
                    builder.Append(p.TAB_ID.HasValue ? p.TAB_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                    builder.Append(p.POUL_NM_TABLEAU.HasValue ? p.POUL_NM_TABLEAU.ToString().PadRight(8) : string.Empty.PadRight(8));
                    dic[entityName].Add(builder.ToString());
                    countpouleSuccess++;
                }
                catch
                {
                    countpouleError++;
                }


            }
        }


        /// <summary>
        /// Formats one tableau_partie row, ending with its set scores. An exception increases
        /// countError and returns the partial line.
        /// </summary>
        private static string ExportTxttableaupartie(tableau_partie tabpartie, ref int countSuccess, ref int countError)
        {
            StringBuilder builder = new StringBuilder();
            try
            {

                // ToString on the value never returns null, so this column is always the padded
                // TABPART_ID_TABLEAU.
                builder.Append((tabpartie.TABPART_ID_TABLEAU.ToString() != null ? tabpartie.TABPART_ID_TABLEAU.ToString().PadRight(15) : string.Empty.PadRight(15)));
                builder.Append(tabpartie.POUL_ID.HasValue ? tabpartie.POUL_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(tabpartie.NIV_ID.HasValue ? tabpartie.NIV_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(tabpartie.INSC_ID.HasValue ? tabpartie.INSC_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(tabpartie.INS_INSC_ID.HasValue ? tabpartie.INS_INSC_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(tabpartie.PARTI_ID.HasValue ? tabpartie.PARTI_ID.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(tabpartie.TABPART_NM_ORDRE_NIVEAU.HasValue ? tabpartie.TABPART_NM_ORDRE_NIVEAU.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(tabpartie.TABPART_NM_TABLEAU.HasValue ? tabpartie.TABPART_NM_TABLEAU.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(tabpartie.TABPART_NM_VAINQUEUR.HasValue ? tabpartie.TABPART_NM_VAINQUEUR.ToString().PadRight(8) : string.Empty.PadRight(8));
                // The date is taken from the poule's tableau when the row belongs to a poule,
                // otherwise from the niveau's tableau.
                builder.Append(((tabpartie.poule != null ? tabpartie.poule.tableau : tabpartie.niveau.tableau)).tour.TOUR_DT.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture).PadRight(10));
                builder.Append(tabpartie.TABPART_NB_TABLE != null ? tabpartie.TABPART_NB_TABLE.PadRight(5) : string.Empty.PadRight(5));
                builder.Append(tabpartie.RPARTI_ID_PARTIE_REF.HasValue ? tabpartie.RPARTI_ID_PARTIE_REF.ToString().PadRight(15) : string.Empty.PadRight(15));
                builder.Append(tabpartie.TABPART_TYPE_PARTIE.HasValue ? tabpartie.TABPART_TYPE_PARTIE.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(tabpartie.TABPART_NM_PERDANT.HasValue ? tabpartie.TABPART_NM_PERDANT.ToString().PadRight(8) : string.Empty.PadRight(8));
                builder.Append(tabpartie.TABPART_LB_PARTIE != null ? tabpartie.TABPART_LB_PARTIE.PadRight(10) : string.Empty.PadRight(10));
                // Only manches with both scores set are included, ordered by MANCH_NB_RANG. A
                // manche is written as MANCH_NB_SCORE2 when MANCH_NB_SCORE1 is greater, otherwise
                // as "-" followed by MANCH_NB_SCORE1. For example, manches 11-7 and 9-11 give "7
                // -9", padded to 30 characters.
                var lstManches = tabpartie.manches.Where(m => m.MANCH_NB_SCORE1.HasValue && m.MANCH_NB_SCORE2.HasValue).OrderBy(m => m.MANCH_NB_RANG).ToList();
                var scoreOrdered = lstManches.Select(m => ((m.MANCH_NB_SCORE1 > m.MANCH_NB_SCORE2) ? m.MANCH_NB_SCORE2.ToString() : "-" + m.MANCH_NB_SCORE1)).ToList();
                builder.Append(string.Join(" ", scoreOrdered).PadRight(30));
                countSuccess++;

            }
            catch
            {
                countError++;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Adds one TOUR line (id, and date or 10 blanks) for the tableau's tour. This happens once
        /// per tableau, so tableaux sharing a tour produce repeated lines. A null tour throws,
        /// increases countError and adds no line.
        /// </summary>
        internal static void ExportTxttour(tour tour, string entityName, Dictionary<string, List<string>> dic, ref int countSuccess, ref int countError)
        {
            try
            {
                StringBuilder builder = new StringBuilder(tour.TOUR_ID.ToString().PadRight(15));
                builder.Append(tour.TOUR_DT.HasValue ? tour.TOUR_DT.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture).PadRight(10) : string.Empty.PadRight(10));
                dic[entityName].Add(builder.ToString());
                countSuccess++;

            }
            catch
            {
                countError++;
            }
        }
    }
}
