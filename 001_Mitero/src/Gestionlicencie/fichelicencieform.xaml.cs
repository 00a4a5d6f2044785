/*
 * Drives a WPF document for creating or editing one licensed player (a `licencie`) and saving it
 * through `licencieService`. `Opened` takes one of two paths: a null key starts a blank record,
 * and a key loads the stored record, its licence type and its clubs. Then `ManageContent` adapts
 * the controls to that type, and the record becomes the `DataContext`. `Shown` wires the control
 * events. Edits to the club numbers, the points, the birth date or the sex look up reference data
 * and write the matching IDs back onto the shared `licencie` field. `Save` runs `IsValid`,
 * persists the record and reopens the form with the returned key. Service failures are logged and
 * shown in message boxes.
 */
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Interface;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Mitero.UI.Custom;

namespace Mitero.Gestionlicencie
{
    public partial class FichelicencieForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Record being edited, shared by every handler and bound as `DataContext`.
        /// `OpenedCreation` replaces it with a new object, and `OpenedEdit` replaces it with the
        /// loaded record or a blank object when a load fails.
        /// </summary>
        private licencie licencie;
        /// <summary>
        /// Licence type of the record. It selects the layout in `ManageContent`, decides whether
        /// `IsValid` requires a licence number, cuts `FillComponents` short for stored FFTT
        /// records, and is passed to `Savelicencie`.
        /// </summary>
        private EnumTypelicencie typelicencie;
        /// <summary>
        /// Static counter shared by every instance of the form. Each `GetTitle` call on an unsaved
        /// record uses the current value and then increments it, so successive titles read 1, 2, 3
        /// and so on.
        /// </summary>
        private static int CptNew = 1;

        public FichelicencieForm()
        {
            // Only builds the XAML controls; the record is loaded later by `Opened`, and control
            // events are attached by `Shown`.
            InitializeComponent();
        }

        #region Métier

        // Permet de gérer les catégories sportives et admin
        private void ChangeCategorie(DateTime? date, string sexe)
        {
            // Without a birth date neither lookup runs, and the category labels and IDs keep their
            // previous values.
            if (!date.HasValue)
            {
                return;
            }

            // Stays null unless a lookup fails. Concatenating onto null yields "\n" plus the
            // error, so each failure gets its own line and the final message box appears only if
            // something failed.
            string erreurMsg = null;

            // Catégorie sportive
            WorkDone<cat_sport> workCatSport = ReferentielService.GetCategorieSportiveByDateAndSex(this.DbContext, date.Value, sexe);
            if (workCatSport.IsOk)
            {
                cat_sport catSport = workCatSport.Data;
                if (catSport != null)
                {
                    // The ID is written only when it differs, so an unchanged category leaves the
                    // entity untouched.
                    if (licencie.CAT_SPORT_ID != catSport.CAT_SPORT_ID)
                    {
                        licencie.CAT_SPORT_ID = catSport.CAT_SPORT_ID;
                    }

                    this.VisuCategorie.Text = catSport.CAT_LB;
                }
                else
                {
                    // No sport category matches this date and sex: the label is cleared, but
                    // `CAT_SPORT_ID` keeps its old value.
                    this.VisuCategorie.Text = null;
                }
            }
            else
            {
                erreurMsg += "\n" + workCatSport.ErrorMessage;
                // A failed sport lookup does not stop the administrative lookup below; both errors
                // end up in one message box.
                App.Logger.Error(workCatSport.ErrorMessage);
            }

            // Catégorie admin
            WorkDone<cat> workCatAdmin = ReferentielService.GetCategorieAdministrativeByDateAndSex(this.DbContext, date.Value, sexe);
            if (workCatAdmin.IsOk)
            {
                cat catAdmin = workCatAdmin.Data;
                if (catAdmin != null)
                {
                    if (licencie.CAT_ID != catAdmin.CAT_ID)
                    {
                        licencie.CAT_ID = catAdmin.CAT_ID;
                    }

                    this.VisuCategorieAdmin.Text = catAdmin.CAT_LB;
                }
                else
                {
                    this.VisuCategorieAdmin.Text = null;
                }
            }
            else
            {
                erreurMsg += "\n" + workCatAdmin.ErrorMessage;
                App.Logger.Error(workCatAdmin.ErrorMessage);
            }

            if (erreurMsg != null)
            {
                MessageBox.Show(erreurMsg, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // Vérif si une licence existe déjà
        private bool CheckDoublon()
        {
            // A true result means "go on saving": either no duplicate exists or the user answered
            // Yes. No, Cancel, a closed dialog and a failed service call all return false.
            bool retour = false;
            WorkDone<bool> workDone = licencieService.ExistDoublon(this.DbContext, licencie);
            if (workDone.IsOk)
            {
                if (workDone.Data)
                {
                    MessageBoxResult result = MessageBox.Show(MiteroRes.licencie_Doublon_Exist, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    switch (result)
                    {
                        case MessageBoxResult.Yes:
                            retour = true;
                            break;
                        case MessageBoxResult.No:
                        case MessageBoxResult.Cancel:
                            retour = false;
                            break;
                        default:
                            retour = false;
                            break;
                    }
                }
                else
                {
                    // No duplicate was found, so the save may proceed without asking.
                    retour = true;
                }
            }
            else
            {
                // `retour` stays false here, so `IsValid` reports the service error as a duplicate
                // refusal in addition to this message box.
                MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workDone.ErrorMessage);
            }

            return retour;
        }

        // Gere le classement en fonction du nb de points
        private void Setclassement(decimal point)
        {
            // Maps a point total to a ranking type, for example 500 points on a new record, and
            // stores its ID on the record.
            WorkDone<type_classement> workDone = ReferentielService.GetclassementByPoint(DbContext, point);
            if (workDone.IsOk)
            {
                if (workDone.Data != null)
                {
                    // The ID and the label are updated together, and only when the ranking
                    // actually changes.
                    if (licencie.TCLST_ID != workDone.Data.TCLST_ID)
                    {
                        licencie.TCLST_ID = workDone.Data.TCLST_ID;
                        this.Tbclassement.Text = workDone.Data.TCLST_LB;
                    }
                }
                else if (licencie.TCLST_ID != null)
                {
                    // No ranking covers this point total: an existing ranking is cleared; an
                    // already empty one is left as is.
                    licencie.TCLST_ID = null;
                    this.Tbclassement.Text = null;
                }
            }
            else
            {
                // `TbNbPoints_TextChanged` calls this on every parsable change, so a failing
                // service shows this box once per change.
                MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workDone.ErrorMessage);
            }
        }

        private void OpenedCreation()
        {
            // `BeanKey` and `typelicencie` must be set before `FillComponents`, which reads
            // `BeanKey.IsNew` and the type.
            BeanKey = new BeanKey { IsNew = true, BeanType = EnumBeanType.licencie };
            typelicencie = EnumTypelicencie.SANS_LICENCE;
            FillComponents();
            // The record must exist before `Setclassement`, which writes `TCLST_ID` onto it.
            licencie = new licencie();
            // A new record starts at 500 points, and its initial ranking is derived from that
            // value.
            licencie.LIC_NB_POINT = 500;
            Setclassement(licencie.LIC_NB_POINT.Value);
        }

        private void OpenedEdit(BeanKey pBeanKey)
        {
            BeanKey = pBeanKey;
            string erreurMsg = null;

            // Récupère le type de licencié
            WorkDone<EnumTypelicencie> workTypelicencie = licencieService.GetTypelicencieFromlicencieId(DbContext, BeanKey.ID);
            // The type is fetched before the combos are filled, because `FillComponents` skips
            // most lists for stored FFTT records.
            if (workTypelicencie.IsOk)
            {
                typelicencie = workTypelicencie.Data;

                // Combos are filled only on the first open. When `Save` reopens the form,
                // `licencie` is already set and the lists are kept.
                if (licencie == null)
                {
                    FillComponents();
                }

                // The creation-type choice is hidden because the type of a stored record comes
                // from the service.
                GbTypeCreation.Visibility = Visibility.Hidden;
                WorkDone<licencie> worklicencie = licencieService.GetlicencieByID(DbContext, BeanKey.ID);
                if (worklicencie.IsOk)
                {
                    // For any type other than FFTT, the main club and the corporate club are then
                    // resolved from their IDs to fill the number and short-name boxes.
                    licencie = worklicencie.Data;
                    // Récupération infos du club
                    if (typelicencie != EnumTypelicencie.FFTT)
                    {
                        // CLUB
                        if (licencie.CLUB_ID != null)
                        {
                            WorkDone<club> workClub = clubService.GetclubByID(DbContext, licencie.CLUB_ID.Value);
                            if (workClub.IsOk)
                            {
                                // Both number boxes get the same club number; they share one
                                // LostFocus handler.
                                this.TbNmclub.Text = workClub.Data.CLUB_NM;
                                this.TbNmclub2.Text = workClub.Data.CLUB_NM;
                                this.TbNomclub.Text = workClub.Data.CLUB_LB_COURT;
                            }
                            else
                            {
                                erreurMsg += "\n" + workClub.ErrorMessage;
                                App.Logger.Error(workClub.ErrorMessage);
                            }
                        }

                        // CLUB CORPO
                        if (licencie.CLU_CLUB_ID != null)
                        {
                            WorkDone<club> workClubCorpo = clubService.GetclubByID(DbContext, licencie.CLU_CLUB_ID.Value);
                            if (workClubCorpo.IsOk)
                            {
                                this.TbNmclubCorpo.Text = workClubCorpo.Data.CLUB_NM;
                                this.TbNomclubCorpo.Text = workClubCorpo.Data.CLUB_LB_COURT;
                            }
                            else
                            {
                                erreurMsg += "\n" + workClubCorpo.ErrorMessage;
                                App.Logger.Error(workClubCorpo.ErrorMessage);
                            }
                        }
                    }
                }
                else
                {
                    // A blank record is bound so the form still has an object, while `BeanKey`
                    // keeps the requested ID.
                    licencie = new licencie();
                    erreurMsg += "\n" + worklicencie.ErrorMessage;
                    App.Logger.Error(worklicencie.ErrorMessage);
                }
            }
            else
            {
                // If the type cannot be read, the form falls back to the no-licence layout with a
                // blank record.
                typelicencie = EnumTypelicencie.SANS_LICENCE;
                licencie = new licencie();
                erreurMsg += "\n" + workTypelicencie.ErrorMessage;
                App.Logger.Error(workTypelicencie.ErrorMessage);
            }

            if (erreurMsg != null)
            {
                MessageBox.Show(erreurMsg, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region Primary

        // Gestion des events
        private void BindEventsControl()
        {
            // Each pair of duplicated boxes (`TbNmclub` and `TbNmclub2`, `TbNbPoints` and
            // `TbNbPoints2`) shares one handler, so both copies trigger the same lookup.
            this.BtnSavelicencie.Click += Savelicencie_Click;
            this.TbNmclub.LostFocus += TbNmclub_LostFocus;
            this.TbNmclub2.LostFocus += TbNmclub_LostFocus;
            this.TbNmclubCorpo.LostFocus += TbNmclubCorpo_LostFocus;
            this.TbNbPoints.TextChanged += TbNbPoints_TextChanged;
            this.TbNbPoints2.TextChanged += TbNbPoints_TextChanged;
            this.RbLicenceNA.Checked += RbLicenceNA_Checked;
            this.RbLicenceLocal.Checked += RbLicenceLocal_Checked;
            this.DpDtNaissance.SelectedDateChanged += DpDtNaissance_SelectedDateChanged;
            this.CbSexe.SelectionChanged += CbSexe_SelectionChanged;
        }

        #endregion

        #region Contracts

        /// <summary>
        /// Save the current data into the data base
        /// </summary>
        public WorkDoneNoData Save()
        {
            // Wait cursor for the whole validate-and-save sequence; it is reset to the arrow
            // before returning.
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            WorkDoneNoData retour;
            // Validation can open the duplicate confirmation dialog through `CheckDoublon`.
            var checkisValid = this.IsValid();
            if (checkisValid.IsOk)
            {
                WorkDone<BeanKey> workBeanKey = licencieService.Savelicencie(this.DbContext, this.licencie, this.typelicencie, this.BeanKey);
                if (workBeanKey.IsOk)
                {
                    // Reopening with the returned key reloads the stored record as a non-new bean,
                    // so `RefreshTitle` then shows the player's name instead of a counter.
                    this.Opened(workBeanKey.Data);
                    this.RefreshTitle();

                    retour = WorkDoneNoData.OK;
                }
                else
                {
                    App.Logger.Error(workBeanKey.ErrorMessage);
                    retour = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, workBeanKey.ErrorMessage);
                }
            }
            else
            {
                App.Logger.Error(checkisValid.ErrorMessage);
                // The message starts with `Form_Invalid`, followed by the newline-separated list
                // built by `IsValid`.
                retour = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, MiteroRes.Form_Invalid + "\n" + checkisValid.ErrorMessage);
            }
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            return retour;
        }

        /// <summary>
        /// Gets the title of the current view
        /// </summary>
        /// <returns>A string that will be display as the name of the document</returns>
        public string GetTitle()
        {
            // Each call for an unsaved record uses a new counter value, even when made again for
            // the same form.
            if (this.BeanKey.IsNew)
            {
                return string.Format(MiteroRes.Fiche_licencie_New, CptNew++);
            }
            else
            {
                // The title shows the first name, then a space, then the last name.
                return string.Format(MiteroRes.Fiche_licencie, licencie.PERS_LB_PRENOM + " " + licencie.PERS_LB_NOM);
            }
        }

        /// <summary>
        /// Sent when the view is loaded and when the bean is changed.
        /// </summary>
        /// <param name="pBeanKey">The bean to work on</param>
        public void Opened(BeanKey pBeanKey)
        {
            // A null key means a new record; any other key loads an existing one.
            if (pBeanKey == null)
            {
                OpenedCreation();
            }
            else
            {
                OpenedEdit(pBeanKey);
            }

            // Layout and bindings come after loading, so they use the final record and type.
            // `DataContext` is set last, so the bindings see the object `BindEventsEntity`
            // received.
            ManageContent();
            BindEventsEntity(licencie);
            this.DataContext = licencie;
        }

        /// <summary>
        /// Sent when the view has completly loaded (can be used to manipulate the components directly here)
        /// </summary>
        public void Shown()
        {
            BindEventsControl();
        }

        /// <summary>
        /// Sent when the document is about to close
        /// </summary>
        /// <returns>True if the document can be closed, False otherwise</returns>
        public bool OnClosing()
        {
            // Yes closes only if the save succeeds, and a failed save keeps the document open with
            // the error shown. No discards the changes, and Cancel keeps the document open.
            if (HasPendingChanges())
            {
                var result = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        var save = this.Save();
                        if (save.IsOk)
                        {
                            return true;
                        }
                        MessageBox.Show(save.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Cancel:
                        return false;
                }
            }
            // Reached on No, on any other dialog result and when nothing was modified; the flag is
            // cleared before the form closes.
            this.BeanKey.IsModified = false;
            return true;
        }

        /// <summary>
        /// Checks if the bean has been modified
        /// </summary>
        /// <returns>True is the bean is modified, False otherwise</returns>
        public bool HasPendingChanges()
        {
            return this.BeanKey.IsModified;
        }

        /// <summary>
        /// Checks business rules to determine if the data can be saved.
        /// </summary>
        /// <returns>True if data can be saved, False otherwise</returns>
        public WorkDoneNoData IsValid()
        {
            // Every check runs, so the user gets all failing messages at once, joined by newlines.
            bool retour = true;
            bool errorNom = false;
            bool errorPrenom = false;
            bool errorDtNaissance = false;
            string erreurs = "";

            // Vérif Champs Obligatoires
            if (typelicencie != EnumTypelicencie.SANS_LICENCE)
            {
                // A licence number is required only for types other than `SANS_LICENCE`.
                if (string.IsNullOrWhiteSpace(this.licencie.LIC_NB_LICENCE))
                {
                    retour = false;
                    erreurs += "\n" + MiteroRes.Error_Nm_Licence_Empty;
                }

                // Uniqueness is checked even when the number is empty. A failed service call does
                // not block the save here; only a confirmed existing number does.
                WorkDone<bool> workCheckNumLicencie = licencieService.ExistNumLicencie(this.DbContext, licencie.LIC_NB_LICENCE, licencie.LIC_ID);
                if (workCheckNumLicencie.IsOk && workCheckNumLicencie.Data)
                {
                    retour = false;
                    erreurs += "\n" + MiteroRes.Error_NumLicencie_Exist;
                }
            }

            if (string.IsNullOrWhiteSpace(this.licencie.PERS_LB_NOM))
            {
                errorNom = true;
                retour = false;
                erreurs += "\n" + MiteroRes.Error_Nom_Empty;
            }

            if (string.IsNullOrWhiteSpace(this.licencie.PERS_LB_PRENOM))
            {
                errorPrenom = true;
                retour = false;
                erreurs += "\n" + MiteroRes.Error_Prenom_Empty;
            }

            if (this.licencie.PERS_DT_NAISSANCE == null)
            {
                errorDtNaissance = true;
                retour = false;
                erreurs += "\n" + MiteroRes.Error_Dt_Naissance_Empty;
            }

            if (string.IsNullOrWhiteSpace(this.licencie.PERS_FG_SEXE))
            {
                retour = false;
                erreurs += "\n" + MiteroRes.Error_Sexe_Empty;
            }

            if (this.licencie.CLUB_ID == null)
            {
                retour = false;
                erreurs += "\n" + MiteroRes.Error_Nm_club_Empty;
            }

            if (this.licencie.CAT_SPORT_ID == null)
            {
                retour = false;
                erreurs += "\n" + MiteroRes.Error_cat_sport_Empty;
            }

            // Check Doublon
            if (errorNom == false && errorPrenom == false && errorDtNaissance == false && CheckDoublon() == false)
            {
                // The duplicate check runs only when last name, first name and birth date are all
                // present. Because `&&` short-circuits, `CheckDoublon` and its dialog are skipped
                // otherwise. Declining the dialog, or a service error, adds `Error_Doublon_Exist`.
                retour = false;
                erreurs += "\n" + MiteroRes.Error_Doublon_Exist;
            }

            if (retour)
            {
                return WorkDoneNoData.OK;
            }
            else
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, erreurs);
            }
        }

        /// <summary>
        /// Empty the components and refill them wih the appropriate sources items
        /// </summary>
        public void FillComponents()
        {
            // The sex list is built on every call; its tags are `EnumSexe` values, which
            // `CbSexe_SelectionChanged` turns into "M" or "F".
            List<ComboBoxItem> ListTypeSexe = new List<ComboBoxItem>();
            ListTypeSexe.Add(new ComboBoxItem() { Content = MiteroRes.Form_Sexe_Masculin, Tag = EnumSexe.M });
            ListTypeSexe.Add(new ComboBoxItem() { Content = MiteroRes.Form_Sexe_Feminin, Tag = EnumSexe.F });
            CbSexe.ItemsSource = ListTypeSexe;

            // A stored FFTT record stops here, so its category, nationality, certificate and
            // licence combos stay unfilled.
            if (this.BeanKey.IsNew == false && typelicencie == EnumTypelicencie.FFTT)
            {
                return;
            }

            // Collects failures from both category lookups into a single message box, with one
            // line per error.
            string erreurMsg = null;

            // ComboBox Cat Sportive
            WorkDone<IEnumerable<cat_sport>> workCatSport = ReferentielService.GetAllCategorieSportives(this.DbContext);
            if (workCatSport.IsOk)
            {
                var listeCatSport = new List<ComboBoxItem>();
                // The leading blank item with an empty tag lets the combo show no category.
                listeCatSport.Add(new ComboBoxItem { Content = "", Tag = "" });
                // Only codes containing "-" or "+" are kept, newest start date first. The
                // administrative list below keeps the opposite set, so each code goes into at most
                // one of the two combos.
                listeCatSport.AddRange(from cat_sport cat
                                       in
                                           (from c in workCatSport.Data where c.CAT_CD.Contains("-") || c.CAT_CD.Contains("+") select c)
                                           .OrderByDescending(c => c.CAT_DT_DEB)
                                       select new ComboBoxItem { Tag = cat.CAT_SPORT_ID, Content = cat.CAT_LB });

                CbCategorieSportive.ItemsSource = listeCatSport;
            }
            else
            {
                erreurMsg += "\n" + workCatSport.ErrorMessage;
                App.Logger.Error(workCatSport.ErrorMessage);
            }

            // ComboBox Cat Admin
            WorkDone<IEnumerable<cat>> workCatAdmin = ReferentielService.GetAllCategorieAdministrative(this.DbContext);
            // A failed result is turned into an exception so it reaches the same catch as any
            // error raised while building the list.
            try
            {
                if (!workCatAdmin.IsOk)
                {
                    throw new Exception();
                }

                var listeCatAdmin = new List<ComboBoxItem>();
                listeCatAdmin.Add(new ComboBoxItem { Content = "", Tag = "" });
                listeCatAdmin.AddRange(from cat in
                                           (from c in workCatAdmin.Data where !c.CAT_CD.Contains("-") && !c.CAT_CD.Contains("+") select c)
                                           .OrderByDescending(c => c.CAT_DT_DEB)
                                       select new ComboBoxItem { Tag = cat.CAT_ID, Content = cat.CAT_LB });
                CbCategorieAdmin.ItemsSource = listeCatAdmin;

            }
            catch (Exception)
            {
                erreurMsg += "\n" + workCatAdmin.ErrorMessage;
                App.Logger.Error(workCatAdmin.ErrorMessage);
            }

            // The error box appears before the remaining combos are filled; those lists do not
            // depend on the category lookups.
            if (erreurMsg != null)
            {
                MessageBox.Show(erreurMsg, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // CbNationalite
            List<ComboBoxItem> ListTypeNatio = new List<ComboBoxItem>();
            // Nationality tags are enum names stored as strings, with an empty entry for "none".
            ListTypeNatio.Add(new ComboBoxItem() { Content = "", Tag = "" });
            ListTypeNatio.Add(new ComboBoxItem() { Content = MiteroRes.Form_Nationalite_E, Tag = EnumNationalite.E.ToString() });
            ListTypeNatio.Add(new ComboBoxItem() { Content = MiteroRes.Form_Nationalite_C, Tag = EnumNationalite.C.ToString() });
            ListTypeNatio.Add(new ComboBoxItem() { Content = MiteroRes.Form_Nationalite_F, Tag = EnumNationalite.F.ToString() });
            CbNationalite.ItemsSource = ListTypeNatio;

            // CbTypeCertificat
            CbTypeCertificat.ItemsSource = from o in ReferentielService.GetAllTypeCertificatForComboBox()
                                           select new ComboBoxItem
                                           {
                                               Content = o.Value,
                                               Tag = o.Key
                                           };

            // CbLicence
            List<ComboBoxItem> ListTypeLicence = new List<ComboBoxItem>();
            // Licence-type tags are also enum names as strings, preceded by an empty entry.
            ListTypeLicence.Add(new ComboBoxItem() { Content = "", Tag = "" });
            ListTypeLicence.Add(new ComboBoxItem() { Content = MiteroRes.Form_TypeLicence_T, Tag = EnumTypeLicence.T.ToString() });
            ListTypeLicence.Add(new ComboBoxItem() { Content = MiteroRes.Form_TypeLicence_P, Tag = EnumTypeLicence.P.ToString() });
            CbLicence.ItemsSource = ListTypeLicence;
        }

        /// <summary>
        /// Parametrize the components as the appropriate way depending on the current mode
        /// </summary>
        public void ManageContent()
        {
            // FFTT records swap the club, ranking and player-info edit groups for their read-only
            // counterparts. The other two branches show the edit groups and differ only in which
            // fields are enabled.
            if (typelicencie == EnumTypelicencie.FFTT)
            {
                UITools.ChangeImage(this.ImgTypelicencie, "../Images/licencieCentral.png");
                this.GbclubEdit.Visibility = Visibility.Hidden;
                this.GbclubVisu.Visibility = Visibility.Visible;
                this.GbclassementEdit.Visibility = Visibility.Hidden;
                this.GbclassementVisu.Visibility = Visibility.Visible;
                this.GbInfojoueurEdit.Visibility = Visibility.Hidden;
                this.GbInfojoueurVisu.Visibility = Visibility.Visible;
            }
            else if (typelicencie == EnumTypelicencie.SANS_LICENCE)
            {
                // Without a licence, only the points stay editable: the licence number, ranking
                // details, categories, licence type, validation date, certificate and nationality
                // are disabled.
                UITools.ChangeImage(this.ImgTypelicencie, "../Images/licencieSansLicence.png");
                this.TbNmLicence.IsEnabled = false;
                this.GbclassementEdit.Visibility = Visibility.Visible;
                this.GbclassementVisu.Visibility = Visibility.Hidden;
                this.TbNbPoints.IsEnabled = true;
                this.TbNbPoints2.IsEnabled = true;
                this.TbPlace.IsEnabled = false;
                this.TbNbPtsTrPrec.IsEnabled = false;
                this.TbNbPtsCFprec.IsEnabled = false;
                this.TbCumulPts.IsEnabled = false;
                this.GbInfojoueurEdit.Visibility = Visibility.Visible;
                this.GbInfojoueurVisu.Visibility = Visibility.Hidden;
                this.CbCategorieSportive.IsEnabled = false;
                this.CbCategorieAdmin.IsEnabled = false;
                this.CbLicence.IsEnabled = false;
                this.DpDtValidation.IsEnabled = false;
                this.CbTypeCertificat.IsEnabled = false;
                this.CbNationalite.IsEnabled = false;
            }
            else
            {
                // Any other type (a local licence, for example) enables every field that the
                // no-licence branch disables.
                UITools.ChangeImage(this.ImgTypelicencie, "../Images/licencieLocal.png");
                this.TbNmLicence.IsEnabled = true;
                this.GbclassementEdit.Visibility = Visibility.Visible;
                this.GbclassementVisu.Visibility = Visibility.Hidden;
                this.TbNbPoints.IsEnabled = true;
                this.TbNbPoints2.IsEnabled = true;
                this.TbPlace.IsEnabled = true;
                this.TbNbPtsTrPrec.IsEnabled = true;
                this.TbNbPtsCFprec.IsEnabled = true;
                this.TbCumulPts.IsEnabled = true;
                this.GbInfojoueurEdit.Visibility = Visibility.Visible;
                this.GbInfojoueurVisu.Visibility = Visibility.Hidden;
                this.CbCategorieSportive.IsEnabled = true;
                this.CbCategorieAdmin.IsEnabled = true;
                this.CbLicence.IsEnabled = true;
                this.DpDtValidation.IsEnabled = true;
                this.CbTypeCertificat.IsEnabled = true;
                this.CbNationalite.IsEnabled = true;
            }
        }

        public void Print()
        {
        }
        #endregion

        #region Event

        private void Savelicencie_Click(object sender, RoutedEventArgs e)
        {
            // Invalid input gets a warning box, while a failed save gets an error box. `e.Handled`
            // is set only on the valid path.
            WorkDoneNoData workisValid = this.IsValid();
            if (workisValid.IsOk)
            {
                // `Save` runs `IsValid` again, so the duplicate question can be asked a second
                // time.
                WorkDoneNoData retour = this.Save();
                if (!retour.IsOk)
                {
                    MessageBox.Show(retour.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                e.Handled = true;
            }
            else
            {
                MessageBox.Show(workisValid.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        // Changement du num de club
        private void TbNmclub_LostFocus(object sender, RoutedEventArgs e)
        {
            // Both club number boxes route here, and the lookup uses the text of whichever box
            // lost focus.
            var sourceTb = sender as TextBox;

            // Runs on every focus loss, even when the text is unchanged. An unknown number shows
            // MiteroRes.Unknow and clears CLUB_ID, which IsValid then reports as a missing club.
            WorkDone<club> work = clubService.GetclubByNumclub(DbContext, sourceTb.Text);
            if (work.IsOk)
            {
                club clubResult = work.Data;
                if (clubResult != null)
                {
                    this.TbNomclub.Text = clubResult.CLUB_LB_COURT;
                    this.VisuNomclub.Text = clubResult.CLUB_LB_COURT;

                    // On success, the short name is shown in both the edit and the display label,
                    // and the ID is written only if it changed.
                    if (clubResult.CLUB_ID != licencie.CLUB_ID)
                    {
                        licencie.CLUB_ID = clubResult.CLUB_ID;
                    }
                }
                else
                {
                    this.TbNomclub.Text = MiteroRes.Unknow;
                    this.VisuNomclub.Text = MiteroRes.Unknow;
                    MessageBox.Show(MiteroRes.Error_club_Not_Found, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    if (licencie.CLUB_ID != null)
                    {
                        licencie.CLUB_ID = null;
                    }
                }
            }
            else
            {
                // A failed lookup leaves `CLUB_ID` as it was.
                MessageBox.Show(work.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(work.ErrorMessage);
            }
        }

        // Changement du num de club corpo
        private void TbNmclubCorpo_LostFocus(object sender, RoutedEventArgs e)
        {
            var sourceTb = sender as TextBox;

            // Unlike the main club handler, this one updates only `TbNomclubCorpo` and writes
            // `CLU_CLUB_ID`.
            WorkDone<club> work = clubService.GetclubByNumclub(DbContext, sourceTb.Text);
            if (work.IsOk)
            {
                club clubResult = work.Data;
                if (clubResult != null)
                {
                    // A club whose `CLUB_FG` equals `EnumTypeclub.C` is rejected, which clears the
                    // name and the corporate club ID; any other flag is accepted.
                    if (clubResult.CLUB_FG != EnumTypeclub.C.ToString())
                    {
                        this.TbNomclubCorpo.Text = clubResult.CLUB_LB_COURT;

                        if (clubResult.CLUB_ID != licencie.CLU_CLUB_ID)
                        {
                            licencie.CLU_CLUB_ID = clubResult.CLUB_ID;
                        }
                    }
                    else
                    {
                        this.TbNomclubCorpo.Text = null;
                        MessageBox.Show(MiteroRes.Error_clubCorpo_Not_Valid, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                        if (licencie.CLU_CLUB_ID != null)
                        {
                            licencie.CLU_CLUB_ID = null;
                        }
                    }
                }
                else
                {
                    // An unknown number shows `Unknow` and clears the corporate club ID, which
                    // `IsValid` does not require.
                    this.TbNomclubCorpo.Text = MiteroRes.Unknow;
                    MessageBox.Show(MiteroRes.Error_club_Not_Found, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    if (licencie.CLU_CLUB_ID != null)
                    {
                        licencie.CLU_CLUB_ID = null;
                    }
                }
            }
            else
            {
                MessageBox.Show(work.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(work.ErrorMessage);
            }
        }

        // Événements sur la saisi du nombre de points
        private void TbNbPoints_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtBox = sender as TextBox;
            decimal nbPoint = 0;
            // Text that is not a number leaves the ranking unchanged, for example "12a" or an
            // empty box. "1250" calls `Setclassement(1250)`. Parsing uses the current culture.
            if (decimal.TryParse(txtBox.Text, out nbPoint))
            {
                Setclassement(nbPoint);
            }

            e.Handled = true; // Stop propagation
        }

        private void RbLicenceNA_Checked(object sender, RoutedEventArgs e)
        {
            // The licence number is cleared whenever the type changes, so a number typed for one
            // type does not carry over. The null check avoids a crash when no record is loaded.
            if (licencie != null)
            {
                licencie.LIC_NB_LICENCE = null;
            }
            typelicencie = EnumTypelicencie.SANS_LICENCE;
            ManageContent();

            e.Handled = true;
        }

        private void RbLicenceLocal_Checked(object sender, RoutedEventArgs e)
        {
            if (licencie != null)
            {
                licencie.LIC_NB_LICENCE = null;
            }
            // Switching to a local licence re-enables the licence-number and ranking fields
            // through `ManageContent`.
            typelicencie = EnumTypelicencie.LOCALE;
            ManageContent();
            e.Handled = true;
        }

        private void DpDtNaissance_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the date gives no added item, so null is passed and `ChangeCategorie`
            // returns without a lookup.
            DateTime? date = e.AddedItems.Count > 0 ? (DateTime?)e.AddedItems[0] : null;
            // The new date comes from the event, while the sex is read from the record.
            ChangeCategorie(date, this.licencie.PERS_FG_SEXE);
            e.Handled = true;
        }

        private void CbSexe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string sexe = null;
            // Expects one added item whose `Tag` is an `EnumSexe`, so `sexe` becomes "M" or "F".
            // The birth date is read from the record.
            ComboBoxItem cmb = e.AddedItems[0] as ComboBoxItem;
            sexe = cmb.Tag.ToString();
            ChangeCategorie(this.licencie.PERS_DT_NAISSANCE, sexe);
            e.Handled = true;
        }

        #endregion
    }
}
