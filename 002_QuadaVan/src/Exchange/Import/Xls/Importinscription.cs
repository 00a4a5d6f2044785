/*
 * Reads registration rows from a spreadsheet into a tableau: column 0 holds the licence number and
 * column 1, when present, holds the bib number. Each row yields one ExchangeResultInscrit marked
 * OK, WARNING or ERROR. The method returns BuildOk even when rows fail, so per-row errors live in
 * the list rather than in the WorkDone status. Accepted registrations are appended to the list
 * given to the constructor, which is also the list checked for duplicates, so a licence registered
 * earlier or repeated in the same sheet is rejected. The tableau and its tour are fetched again
 * for each row to check the licensee against the tour rules.
 */
using QuadaVan.Commons;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace QuadaVan.Exchange.Import.Xls
{
    public class Importinscription : ImportXlsFile<ExchangeResultInscrit>
    {
        /// <summary>
        /// Identifies the tableau whose tour rules each licensee is checked against.
        /// </summary>
        private long tableauId;
        /// <summary>
        /// Shared with the caller and changed in place: accepted rows are added to it and it serves
        /// as the duplicate register.
        /// </summary>
        private List<inscriptionBean> listinscriptionBean;
        public Importinscription(miteroEntities pDbContext, long ptableauId, List<inscriptionBean> pListinscriptionBean) : base(pDbContext)
        {
            tableauId = ptableauId;
            listinscriptionBean = pListinscriptionBean;
        }
        protected override WorkDone<IEnumerable<ExchangeResultInscrit>> ImportDataSheet(DataTable dtInscrit)
        {
            List<ExchangeResultInscrit> listExchangeResult = new List<ExchangeResultInscrit>();
            // Counts DataTable rows from 1, blank ones included, and gives the line number shown
            // in messages.
            int importLine = 1;
            object numeroLicence = null;
            object numeroDossard = null;
            bool numLicIsNull = false;
            bool numDossardIsNull = false;
            int? intDossard = null;
            string nom = "";
            int? nbPts = null;
            string sexe = "";
            string categorie = "";

            foreach (DataRow dr in dtInscrit.Rows)
            {
                try
                {
                    numeroLicence = dr[0];
                    // A single-column sheet gives a null bib on every row, so any row that has a
                    // licence then fails the empty-bib check.
                    numeroDossard = dtInscrit.Columns.Count > 1 ? dr[1] : null;
                    numLicIsNull = numeroLicence == null || string.IsNullOrWhiteSpace(numeroLicence.ToString());
                    numDossardIsNull = numeroDossard == null || string.IsNullOrWhiteSpace(numeroDossard.ToString());
                    // A row with both cells blank is skipped and produces no result entry.
                    if (numLicIsNull && numDossardIsNull)
                    {
                        //Ignorer les lignes dont le numéro de licence est vide
                        importLine++;
                        continue;
                    }
                    //Tester si numero de licence vide
                    if (numLicIsNull)
                    {
                        throw new Exception(string.Format(Resources.Error_Licence_Empty, importLine));
                    }
                    //Tester si numero de dossard vide
                    if (numDossardIsNull)
                    {
                        throw new Exception(string.Format(Resources.Error_Dossard_Empty, importLine));
                    }
                    try
                    {
                        //Test si licencié existe
                        var worklicencie = Services.licencieService.GetlicencieByNum(DbContext, numeroLicence.ToString().Trim());
                        if (!worklicencie.IsOk || worklicencie.Data == null)
                        {
                            throw new Exception(string.Format("Ligne {0} : {1}", importLine, Resources.Error_licencie_unknown));
                        }
                        //Test si licencie a déjà été inscrit
                        var existInsc = listinscriptionBean.FirstOrDefault(insc => insc.NumLicence == numeroLicence.ToString().Trim());
                        if (existInsc != null)
                        {
                            throw new Exception(string.Format("Ligne {0} : {1}", importLine, string.Format(Resources.Error_inscription_Exist, existInsc.NomComplet)));
                        }
                        try
                        {
                            //Creer insctiption
                            var insc = divisionService.GetinscriptionBeanFrominscription(worklicencie.Data, int.Parse(numeroDossard.ToString()));
                            intDossard = insc.Dossard;
                            nom = insc.NomComplet;
                            nbPts = (int?)insc.NbPoint;
                            sexe = insc.Sexe;
                            categorie = insc.CategorieSportive;
                            var worktableau = divisionService.GettableauById(DbContext, tableauId);
                            // If the tableau cannot be loaded, the row adds neither a bean nor a
                            // result entry.
                            if (worktableau != null && worktableau.IsOk)
                            {
                                var _tour = worktableau.Data.tour;
                                //Test la compatibilité du licencié avec le tableau
                                var errorMsg = divisionService.ChecktourRules(worklicencie.Data, _tour);
                                if (errorMsg != null && !string.IsNullOrEmpty(errorMsg))
                                {
                                    listinscriptionBean.Add(insc);
                                    listExchangeResult.Add(new ExchangeResultInscrit()
                                    {
                                        Status = EnumImportStatus.WARNING,
                                        Licence = string.Format(Resources.Numero_Licence, numeroLicence),
                                        Dossard = intDossard.Value,
                                        Nom = nom,
                                        NbPoints = nbPts,
                                        Sexe = sexe,
                                        Categorie = categorie,
                                        Message = string.Format("Ligne {0} : {1}\n", importLine, errorMsg)
                                                  + string.Format(Resources.Result_Import_Licence, importLine)
                                    });
                                }
                                else
                                {
                                    listinscriptionBean.Add(insc);
                                    listExchangeResult.Add(new ExchangeResultInscrit()
                                    {
                                        Status = EnumImportStatus.OK,
                                        Licence = string.Format(Resources.Numero_Licence, numeroLicence),
                                        Dossard = intDossard.Value,
                                        Nom = nom,
                                        NbPoints = nbPts,
                                        Sexe = sexe,
                                        Categorie = categorie,
                                        Message = string.Format(Resources.Result_Import_Licence, importLine)
                                    });
                                }

                            }
                        }
                        catch (Exception e)
                        {
                            listExchangeResult.Add(new ExchangeResultInscrit()
                            {
                                Status = EnumImportStatus.ERROR,
                                Licence = string.Format(Resources.Numero_Licence, e.Message),
                                Dossard = intDossard,
                                Nom = nom,
                                NbPoints = nbPts,
                                Sexe = sexe,
                                Categorie = categorie,
                                Message = string.Format(Resources.Error_Import_Licence, importLine)
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches the unknown-licensee and duplicate exceptions, whose messages
                        // already carry the line number. The bib is filled in only when the cell
                        // parses as an integer.
                        listExchangeResult.Add(new ExchangeResultInscrit()
                        {
                            Status = EnumImportStatus.ERROR,
                            Licence = numLicIsNull ? string.Empty : numeroLicence.ToString(),
                            Dossard = numDossardIsNull || !int.TryParse(numeroDossard.ToString(), out int _intDossard) ? (int?)null : _intDossard,
                            Nom = string.Empty,
                            NbPoints = 0,
                            Sexe = string.Empty,
                            Categorie = string.Empty,
                            Message = ex.Message
                        });
                    }
                }
                catch (Exception e)
                {
                    // Catches the empty licence or bib exceptions thrown before the lookup and
                    // reports them with the same layout.
                    listExchangeResult.Add(new ExchangeResultInscrit()
                    {
                        Status = EnumImportStatus.ERROR,
                        Licence = numLicIsNull ? string.Empty : numeroLicence.ToString(),
                        Dossard = numDossardIsNull || !int.TryParse(numeroDossard.ToString(), out int _intDossard) ? (int?)null : _intDossard,
                        Nom = string.Empty,
                        NbPoints = 0,
                        Sexe = string.Empty,
                        Categorie = string.Empty,
                        Message = e.Message
                    });
                }
                // Runs after every processed row, and skipped blank rows increment before
                // continue, so the number always matches the DataTable row position.
                importLine++;
            }
            return WorkDone<IEnumerable<ExchangeResultInscrit>>.BuildOk(listExchangeResult);
        }
    }
}
