/*
 * Implements the add/edit form for a licence holder (`licencie`) as a tab document. `Opened`
 * decides between creating a new record and loading an existing one, then sets up the layout for
 * the licence type and makes the entity the binding `DataContext`. `Shown` attaches the control
 * handlers. Those handlers fill in derived values on the shared `licencie` field as the user
 * types: club ids, sport and administrative categories from birth date and sex, and ranking from
 * points. `Save` runs `IsValid`, persists the entity through `licencieService`, then calls
 * `Opened` again with the returned key so the form shows the stored record.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;

using QuadaVan.Models;
using QuadaVan.Extensions;
using QuadaVan.Services;
using QuadaVan.Models.Bean;
using QuadaVan.Commons;

using Mitero.UI;
using Mitero.UI.Interface;
using Mitero.Properties;
using Mitero.Helpers;

namespace Mitero.Gestionlicencie
{
    /// <summary>
    /// Logique d'interaction pour FichelicencieForm.xaml
    /// </summary>
    public partial class FichelicencieForm : UI.Custom.GenericDocument, IFicheTemplateControl
    {
        #region champs

        /// <summary>
        /// Counter shared by every instance of this form, because it is static. `GetTitle` uses it
        /// to number unsaved forms and advances it on each call made while the key is new.
        /// </summary>
        private static int CptNew = 1;

        #endregion

        #region proprietes

        /// <summary>
        /// Entity being edited and the form's `DataContext`. The event handlers and `IsValid` read
        /// it directly, so it must be set by `Opened` before any of them run.
        /// </summary>
        private licencie licencie;
        /// <summary>
        /// Licence type that drives which controls `ManageContent` shows or enables and which rules
        /// `IsValid` applies. It is set on opening and changed by the two radio-button handlers.
        /// </summary>
        private EnumTypelicencie typelicencie;

        #endregion

        #region Constructeurs

        public FichelicencieForm()
        {
            InitializeComponent();
        }

        #endregion

        #region methodes privées

        /// <summary>
        /// On change la catégorie en fonction de l'âge et du sexe
        /// </summary>
        /// <param name="date"></param>
        /// <param name="sexe"></param>
        void ChangeCategorie(DateTime? date, String sexe)
        {
            // A cleared date picker passes null. The method then returns without touching either
            // category, so the previous ids and labels stay in place.
            if (date == null)
                return;

            // Starts as null so that the check at the end can tell whether any lookup failed.
            // Concatenating onto null treats it as empty, so one failure gives "\n" followed by
            // the message.
            String error = null;

            //On remplir la catégorie en fonction de l'age
            WorkDone<cat_sport> wCatSport
                    = ReferentielService.GetCategorieSportiveByDateAndSex(
                                                                 DbContext, (DateTime)date, sexe);
            // The id is written only when it differs, which avoids a redundant property change on
            // the entity. The label is refreshed in either case.
            if (wCatSport.IsOk)
            {
                cat_sport catSport = wCatSport.Data;
                if (catSport != null)
                {
                    if (licencie.CAT_SPORT_ID != catSport.CAT_SPORT_ID)
                    {
                        licencie.CAT_SPORT_ID = catSport.CAT_SPORT_ID;
                    }
                    VisuCategorie.Text = catSport.CAT_LB;
                }
                else
                {
                    // A successful lookup that finds no category for this date and sex clears only
                    // the label. The previously stored `CAT_SPORT_ID` is left on the entity.
                    VisuCategorie.Text = null;
                }
            }
            else
            {
                error += "\n" + wCatSport.ErrorMessage;
                App.Logger.Error(wCatSport.ErrorMessage);
            }

            //On remplir la cat admin en fonction de l'age
            WorkDone<cat> wCatAdmin
                    = ReferentielService.GetCategorieAdministrativeByDateAndSex(
                                                                    DbContext, (DateTime)date, sexe);
            // Same steps as the sport category, applied to the administrative category. Both
            // lookups always run, so a failure in the first one does not stop the second.
            if (wCatAdmin.IsOk)
            {
                cat catAdmin = wCatAdmin.Data;
                if (catAdmin != null)
                {
                    if (licencie.CAT_ID != catAdmin.CAT_ID)
                    {
                        licencie.CAT_ID = catAdmin.CAT_ID;
                    }
                    VisuCategorieAdmin.Text = catAdmin.CAT_LB;
                }
                else
                {
                    VisuCategorieAdmin.Text = null;
                }

            }
            else
            {
                error += "\n" + wCatAdmin.ErrorMessage;
                App.Logger.Error(wCatAdmin.ErrorMessage);
            }

            // Both lookup failures are collected into one message box instead of two separate
            // dialogs.
            if (error != null)
                MessageBox.Show(error, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// On vérifie s'il y a des licences en doublons
        /// </summary>
        /// <returns></returns>
        Boolean CheckDoublon()
        {
            // Defaults to false, so a failed service call ends up reported as "not acceptable" to
            // `IsValid`.
            Boolean resultat = false;

            WorkDone<Boolean> wResult = licencieService.ExistDoublon(DbContext, licencie);
            if (wResult.IsOk)
            {
                // When a duplicate exists, the user confirms in a three-button box. Only Yes
                // returns true; No and Cancel both leave the result false.
                if (wResult.Data)
                {
                    MessageBoxResult res = MessageBox.Show(MiteroRes.licencie_Doublon_Exist, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    if (res == MessageBoxResult.Cancel)
                        resultat = false;
                    if (res == MessageBoxResult.Yes)
                        resultat = true;
                }
                else
                    resultat = true;
            }
            else
            {
                MessageBox.Show(wResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                App.Logger.Error(wResult.ErrorMessage);
            }

            return resultat;
        }

        /// <summary>
        /// On recupère le classement en fonction du point à chaque fois qu'il y a un changement du point
        /// </summary>
        /// <param name="point"></param>
        void Setclassement(Decimal point)
        {
            // Maps a point total to a ranking type and keeps `TCLST_ID` and the `Tbclassement`
            // label in step with it.
            WorkDone<type_classement> wResultat = ReferentielService.GetclassementByPoint(DbContext, point);
            if (wResultat.IsOk)
            {
                if (wResultat.Data != null)
                {
                    // The label is written only when the id changes. If the id already matches,
                    // whatever text is in `Tbclassement` stays.
                    if (licencie.TCLST_ID != wResultat.Data.TCLST_ID)
                    {
                        licencie.TCLST_ID = wResultat.Data.TCLST_ID;
                        Tbclassement.Text = wResultat.Data.TCLST_LB;
                    }

                }
                else
                {
                    // No ranking matches these points, so any existing ranking is removed from
                    // both the entity and the label.
                    if (licencie.TCLST_ID != null)
                    {
                        licencie.TCLST_ID = null;
                        Tbclassement.Text = null;
                    }
                }

            }
            else
            {
                MessageBox.Show(wResultat.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                App.Logger.Error(wResultat.ErrorMessage);
            }
        }

        /// <summary>
        /// Si c'est un creation
        /// </summary>
        void OpenedCreation()
        {
            // The key has to exist before `FillComponents`, which reads `BeanKey.IsNew` to decide
            // whether to load the reference lists.
            this.BeanKey = new BeanKey()
            {
                IsNew = true,
                BeanType = EnumBeanType.licencie,
            };
            // New records start as holders without a licence. This matches the layout
            // `ManageContent` applies before either radio button is checked.
            typelicencie = EnumTypelicencie.SANS_LICENCE;

            FillComponents();
            // The entity is created after `FillComponents` but before `Setclassement`, which
            // writes `TCLST_ID` on it.
            licencie = new licencie();
            // New holders start with 500 points. The ranking for that total is looked up straight
            // away so the label is filled in before any edit.
            licencie.LIC_NB_POINT = 500;
            Setclassement((Decimal)licencie.LIC_NB_POINT);
        }

        /// <summary>
        /// Si c'est une edition
        /// </summary>
        void OpenedEdit(BeanKey pBeanKey)
        {
            this.BeanKey = pBeanKey;
            String error = null;

            // The licence type is resolved first, because `FillComponents` skips the reference
            // lists for an existing central holder.
            WorkDone<EnumTypelicencie> wResult = licencieService.GetTypelicencieFromlicencieId(DbContext, BeanKey.ID);
            if (wResult.IsOk)
            {
                typelicencie = wResult.Data;
                // The combo lists are built only on the first load. When `Save` reopens the form,
                // the entity is already set and the lists are kept as they are.
                if (licencie == null)
                {
                    FillComponents();
                }
                // The type can only be chosen at creation, so the type selector is hidden for
                // existing records.
                GbTypeCreation.Visibility = Visibility.Collapsed;

                WorkDone<licencie> wResultlicencie = licencieService.GetlicencieByID(DbContext, BeanKey.ID);
                if (wResultlicencie.IsOk)
                {
                    licencie = wResultlicencie.Data;
                    //On charges les club 
                    if (typelicencie != EnumTypelicencie.CENTRAL)
                    {
                        if (licencie.CLUB_ID != null)
                        {
                            WorkDone<club> wResultclub = clubService.GetclubByID(DbContext, (long)licencie.CLUB_ID);
                            if (wResultclub.IsOk)
                            {
                                TbNmclub.Text = wResultclub.Data.CLUB_NM;
                                TbNmclub2.Text = wResultclub.Data.CLUB_NM;
                                TbNomclub.Text = wResultclub.Data.CLUB_LB_COURT;
                            }
                            else
                            {
                                error += "\n" + wResultclub.ErrorMessage;
                                App.Logger.Error(wResultclub.ErrorMessage);
                            }

                        }

                        if (licencie.CLU_CLUB_ID != null)
                        {
                            WorkDone<club> wResultclub = clubService.GetclubByID(DbContext, (long)licencie.CLU_CLUB_ID);
                            if (wResultclub.IsOk)
                            {
                                TbNmclubCorpo.Text = wResultclub.Data.CLUB_NM;
                                TbNomclubCorpo.Text = wResultclub.Data.CLUB_LB_COURT;
                            }
                            else
                            {
                                error += "\n" + wResultclub.ErrorMessage;
                                App.Logger.Error(wResultclub.ErrorMessage);
                            }
                        }
                    }
                }
                else
                {
                    // If the record cannot be loaded, an empty entity is used so that later
                    // binding and handlers still have an object to work on.
                    licencie = new licencie();
                    error += "\n" + wResultlicencie.ErrorMessage;
                    App.Logger.Error(wResultlicencie.ErrorMessage);
                }

            }
            else
            {
                // If even the type lookup fails, the form falls back to an empty holder without a
                // licence. `FillComponents` is not called on this path.
                typelicencie = EnumTypelicencie.SANS_LICENCE;
                licencie = new licencie();
                error += "\n" + wResult.ErrorMessage;
                App.Logger.Error(wResult.ErrorMessage);
            }

            if (error != null)
                MessageBox.Show(error, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// On bind tous les composants pour les évenement
        /// </summary>
        void BindEventsControl()
        {
            // Both club number boxes share one handler, and both point boxes share another. Each
            // `+=` adds a subscription, so this method is expected to run once per form through
            // `Shown`.
            BtnSavelicencie.Click += Savelicencie_Click;
            TbNmclub.LostFocus += TbNmclub_LostFocus;
            TbNmclub2.LostFocus += TbNmclub_LostFocus;
            TbNmclubCorpo.LostFocus += TbNmclubCorpo_LostFocus;
            TbNbPoints.TextChanged += TbNbPoints_TextChanged;
            TbNbPoints2.TextChanged += TbNbPoints_TextChanged;

            RbLicenceNA.Checked += RbLicenceNA_Checked;
            RbLicenceLocal.Checked += RbLicenceLocal_Checked;

            DpDtNaissance.SelectedDateChanged += DpDtNaissance_SelectedDateChanged;
            CbSexe.SelectionChanged += CbSexe_SelectionChanged;
        }

        #endregion

        #region methodes publiques

        /// <summary>
        /// On charge le contenu du combo box
        /// </summary>
        public void FillComponents()
        {
            // The sex list is built before the early return, so even read-only central records get
            // their `CbSexe` items. Tags are `EnumSexe` values, which `CbSexe_SelectionChanged`
            // converts back to their names.
            List<ComboBoxItem> CBitems = new List<ComboBoxItem>();
            CBitems.Add(new ComboBoxItem { Content = MiteroRes.Form_Sexe_Masculin, Tag = EnumSexe.M });
            CBitems.Add(new ComboBoxItem { Content = MiteroRes.Form_Sexe_Feminin, Tag = EnumSexe.F });

            CbSexe.ItemsSource = CBitems;

            //Si c'est un licencié central existant on charge pas
            if (!BeanKey.IsNew && typelicencie == EnumTypelicencie.CENTRAL)
                return;

            String error = null;

            //On charge les catégories sportives
            WorkDone<IEnumerable<cat_sport>> wResultCatSpor = ReferentielService.GetAllCategorieSportives(DbContext);
            if (wResultCatSpor.IsOk)
            {
                List<ComboBoxItem> CBitemCatSportives = new List<ComboBoxItem>();
                // Each list starts with a blank item tagged with an empty string, so no choice can
                // be shown.
                CBitemCatSportives.Add(new ComboBoxItem { Content = "", Tag = "" });
                // Sport categories are the ones whose code contains "-" or "+". The newest start
                // date comes first, and each item's tag is `CAT_SPORT_ID`.
                CBitemCatSportives.AddRange(wResultCatSpor.Data.Where(c => c.CAT_CD.Contains("-") || c.CAT_CD.Contains("+")).OrderByDescending(c => c.CAT_DT_DEB).Select(cat => new ComboBoxItem { Tag = cat.CAT_SPORT_ID, Content = cat.CAT_LB }));
                CbCategorieSportive.ItemsSource = CBitemCatSportives;
            }
            else
            {
                error += "\n" + wResultCatSpor.ErrorMessage;
                App.Logger.Error(wResultCatSpor.ErrorMessage);
            }

            //On charge les catégorie administratives
            WorkDone<IEnumerable<cat>> wResultCat = ReferentielService.GetAllCategorieAdministrative(DbContext);
            try
            {
                // Throwing here sends a failed lookup into the catch block. That block handles it
                // in the same way as an exception raised while building the list.
                if (!wResultCat.IsOk)
                    throw new Exception();

                List<ComboBoxItem> CBitemCat = new List<ComboBoxItem>();
                CBitemCat.Add(new ComboBoxItem { Content = "", Tag = "" });
                CBitemCat.AddRange(wResultCat.Data.Where(c => !c.CAT_CD.Contains("-") && !c.CAT_CD.Contains("+")).OrderByDescending(c => c.CAT_DT_DEB).Select(cat => new ComboBoxItem { Tag = cat.CAT_ID, Content = cat.CAT_LB }));
                CbCategorieAdmin.ItemsSource = CBitemCat;
            }
            catch (Exception)
            {
                error += "\n" + wResultCat.ErrorMessage;
                App.Logger.Error(wResultCat.ErrorMessage);
            }

            // Category load errors are reported here, before the static lists below are built.
            // Those lists are filled whatever the outcome.
            if (error != null)
                MessageBox.Show(error, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);

            //On charge la nationaliter
            List<ComboBoxItem> CBitemsNationalite = new List<ComboBoxItem>();
            CBitemsNationalite.Add(new ComboBoxItem { Content = "", Tag = "" });
            // Nationality and licence-type tags are enum names stored as strings, unlike the
            // category tags, which are numeric ids.
            CBitemsNationalite.Add(new ComboBoxItem { Content = MiteroRes.Form_Nationalite_E, Tag = EnumNationalite.E.ToString() });
            CBitemsNationalite.Add(new ComboBoxItem { Content = MiteroRes.Form_Nationalite_C, Tag = EnumNationalite.C.ToString() });
            CBitemsNationalite.Add(new ComboBoxItem { Content = MiteroRes.Form_Nationalite_F, Tag = EnumNationalite.F.ToString() });

            CbNationalite.ItemsSource = CBitemsNationalite;

            // Projections sur ComboBoxItem
            CbTypeCertificat.ItemsSource =
                ReferentielService.GetAllTypeCertificatForComboBox()
                    .Select(o => new ComboBoxItem
                    {
                        Content = o.Value,
                        Tag = o.Key
                    });

            //On charge le type de licence
            List<ComboBoxItem> CBitemslicence = new List<ComboBoxItem>();
            CBitemslicence.Add(new ComboBoxItem { Content = "", Tag = "" });
            CBitemslicence.Add(new ComboBoxItem { Content = MiteroRes.Form_TypeLicence_T, Tag = EnumTypeLicence.T.ToString() });
            CBitemslicence.Add(new ComboBoxItem { Content = MiteroRes.Form_TypeLicence_P, Tag = EnumTypeLicence.P.ToString() });

            CbLicence.ItemsSource = CBitemslicence;
        }

        /// <summary>
        /// On gère le contenu du formulaire
        /// </summary>
        public void ManageContent()
        {
            // `CENTRAL` only toggles group visibility and leaves each control's `IsEnabled` as a
            // previous call set it. The other two branches set the enabled state explicitly.
            switch (typelicencie)
            {
                case EnumTypelicencie.CENTRAL:
                    Mitero.UI.UITools.ChangeImage(ImgTypelicencie, "../Images/licencieCentral.png");
                    GbclubEdit.Visibility = Visibility.Collapsed;
                    GbclubVisu.Visibility = Visibility.Visible;

                    GbclassementEdit.Visibility = Visibility.Collapsed;
                    GbclassementVisu.Visibility = Visibility.Visible;

                    GbInfojoueurEdit.Visibility = Visibility.Collapsed;
                    GbInfojoueurVisu.Visibility = Visibility.Visible;
                    break;

                // Without a licence, only the points boxes are editable. The licence number, the
                // ranking history fields and the licence-related player data are disabled.
                case EnumTypelicencie.SANS_LICENCE:
                    Mitero.UI.UITools.ChangeImage(ImgTypelicencie, "../Images/licencieSansLicence.png");
                    TbNmLicence.IsEnabled = false;

                    GbclassementEdit.Visibility = Visibility.Visible;
                    GbclassementVisu.Visibility = Visibility.Collapsed;
                    TbNbPoints.IsEnabled = true;
                    TbNbPoints2.IsEnabled = true;
                    TbPlace.IsEnabled = false;
                    TbNbPtsTrPrec.IsEnabled = false;
                    TbNbPtsCFprec.IsEnabled = false;
                    TbCumulPts.IsEnabled = false;

                    GbInfojoueurEdit.Visibility = Visibility.Visible;
                    GbInfojoueurVisu.Visibility = Visibility.Collapsed;
                    CbCategorieSportive.IsEnabled = false;
                    CbCategorieAdmin.IsEnabled = false;
                    CbLicence.IsEnabled = false;
                    DpDtValidation.IsEnabled = false;
                    CbTypeCertificat.IsEnabled = false;
                    CbNationalite.IsEnabled = false;

                    break;

                // `LOCAL` and any other value enable every field, including the licence number
                // that `IsValid` requires for this type.
                case EnumTypelicencie.LOCAL:
                default:
                    Mitero.UI.UITools.ChangeImage(ImgTypelicencie, "../Images/licencieLocal.png");
                    TbNmLicence.IsEnabled = true;

                    GbclassementEdit.Visibility = Visibility.Visible;
                    GbclassementVisu.Visibility = Visibility.Collapsed;
                    TbNbPoints.IsEnabled = true;
                    TbNbPoints2.IsEnabled = true;
                    TbPlace.IsEnabled = true;
                    TbNbPtsTrPrec.IsEnabled = true;
                    TbNbPtsCFprec.IsEnabled = true;
                    TbCumulPts.IsEnabled = true;

                    GbInfojoueurEdit.Visibility = Visibility.Visible;
                    GbInfojoueurVisu.Visibility = Visibility.Collapsed;
                    CbCategorieSportive.IsEnabled = true;
                    CbCategorieAdmin.IsEnabled = true;
                    CbLicence.IsEnabled = true;
                    DpDtValidation.IsEnabled = true;
                    CbTypeCertificat.IsEnabled = true;
                    CbNationalite.IsEnabled = true;

                    break;
            }
        }

        /// <summary>
        /// On ouvre le formulaire en création ou en édition
        /// </summary>
        public void Opened(BeanKey pBeanKey)
        {
            // A null key means a new record. Any other key is loaded from the database by its
            // `ID`.
            if (pBeanKey == null)
            {
                OpenedCreation();
            }
            else
            {
                OpenedEdit(pBeanKey);
            }
            // The layout is applied after loading because it depends on `typelicencie`, which both
            // opening paths set. The entity is assigned as `DataContext` last, once it is final.
            ManageContent();
            BindEventsEntity(licencie);
            this.DataContext = licencie;
        }

        /// <summary>
        /// Quant le formulaire est visible
        /// </summary>
        public void Shown()
        {
            // Control handlers are attached only when the tab is shown. They rely on `licencie`
            // already having been set by `Opened`.
            BindEventsControl();
        }

        /// <summary>
        /// Methode quand on essaye de fermer le formulaire
        /// </summary>
        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                // Yes saves and closes only if saving succeeds. Cancel keeps the tab open. No
                // falls through, which drops the changes by clearing the modified flag.
                MessageBoxResult res = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (res == MessageBoxResult.Cancel)
                    return false;
                if (res == MessageBoxResult.Yes)
                {
                    WorkDoneNoData wResult = Save();
                    if (wResult.IsOk)
                    {
                        return true;
                    }
                    MessageBox.Show(wResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            // Reached when nothing was pending or the user chose No. Clearing the flag keeps
            // `HasPendingChanges` from reporting this tab again.
            this.BeanKey.IsModified = false;
            return true;
        }

        /// <summary>
        /// On verifie si on a des modification dans l'onglet
        /// </summary>
        /// <returns></returns>
        public Boolean HasPendingChanges()
        {
            // The pending-change state is just the `IsModified` flag on the key, so any change
            // tracking lives wherever that flag is set.
            return this.BeanKey.IsModified;
        }

        /// <summary>
        /// On verifie qu'il n'y a pas d'erreur dans les données
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData IsValid()
        {
            Boolean resulat = true;
            Boolean ErrorNom = false;
            Boolean ErrorPrenom = false;
            Boolean ErrorNaissance = false;
            String message = "";

            // The licence number is required only for types that have one. Uniqueness is checked
            // against other holders by passing this record's own `LIC_ID`.
            if (typelicencie != EnumTypelicencie.SANS_LICENCE)
            {
                if (String.IsNullOrWhiteSpace(licencie.LIC_NB_LICENCE))
                {
                    resulat = false;
                    message += "\n" + MiteroRes.Error_Nm_Licence_Empty;
                }

                WorkDone<Boolean> wResult = licencieService.ExistNumLicencie(DbContext, licencie.LIC_NB_LICENCE, licencie.LIC_ID);
                // Only a successful lookup that reports true adds the duplicate-number error. A
                // failed lookup adds no message.
                if (wResult.IsOk && wResult.Data)
                {
                    resulat = false;
                    message += "\n" + MiteroRes.Error_NumLicencie_Exist;
                }
            }

            if (String.IsNullOrWhiteSpace(licencie.PERS_LB_NOM))
            {
                ErrorNom = true;
                resulat = false;
                message += "\n" + MiteroRes.Error_Nom_Empty;
            }

            if (String.IsNullOrWhiteSpace(licencie.PERS_LB_PRENOM))
            {
                ErrorPrenom = true;
                resulat = false;
                message += "\n" + MiteroRes.Error_Prenom_Empty;
            }

            if (licencie.PERS_DT_NAISSANCE == null)
            {
                ErrorNaissance = true;
                resulat = false;
                message += "\n" + MiteroRes.Error_Dt_Naissance_Empty;
            }

            if (String.IsNullOrWhiteSpace(licencie.PERS_FG_SEXE))
            {
                resulat = false;
                message += "\n" + MiteroRes.Error_Sexe_Empty;
            }

            if (licencie.CLUB_ID == null)
            {
                resulat = false;
                message += "\n" + MiteroRes.Error_Nm_club_Empty;
            }

            if (licencie.CAT_SPORT_ID == null)
            {
                resulat = false;
                message += "\n" + MiteroRes.Error_cat_sport_Empty;
            }

            // The duplicate-person check runs only when last name, first name and birth date are
            // all filled in, since those are the fields it depends on. It may prompt the user
            // through `CheckDoublon`.
            if (!ErrorNom && !ErrorPrenom && !ErrorNaissance)
            {
                if (!CheckDoublon())
                {
                    resulat = false;
                    message += "\n" + MiteroRes.Error_Doublon_Exist;
                }
            }

            // All failed rules are reported together. For example, a missing last name and a
            // missing club give "\n" plus the last-name message, then "\n" plus the club message.
            if (resulat)
                return WorkDoneNoData.OK;

            return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, message);
        }

        /// <summary>
        /// Méthode pour sauvegarder le contenu de formulaire
        /// </summary>
        public WorkDoneNoData Save()
        {
            // The wait cursor is set on the main window and reset before every return, because
            // both outcomes go through the end of the method.
            Application.Current.MainWindow.Cursor = Cursors.Wait;

            WorkDoneNoData result = IsValid();
            if (result.IsOk)
            {
                WorkDone<BeanKey> wResult = licencieService.Savelicencie(DbContext, licencie, typelicencie, BeanKey);
                if (wResult.IsOk)
                {
                    // The form is reopened with the key the service returned. After a first save,
                    // that key turns a new form into an edit form and reloads the stored entity;
                    // `RefreshTitle` then picks up the holder's name.
                    Opened(wResult.Data);
                    RefreshTitle();
                    result = WorkDoneNoData.OK;
                }
                else
                {
                    result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, wResult.ErrorMessage);
                    App.Logger.Error(wResult.ErrorMessage);
                }
            }
            else
            {
                App.Logger.Error(result.ErrorMessage);
                // Validation failures are logged as they are, and returned with the generic
                // invalid-form text in front.
                result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, MiteroRes.Form_Invalid + "\n" + result.ErrorMessage);
            }

            Application.Current.MainWindow.Cursor = Cursors.Arrow;

            return result;
        }

        /// <summary>
        /// Méthode pour avoir le nom de l'onglet
        /// </summary>
        /// <returns></returns>
        public String GetTitle()
        {
            // Each call for a new record uses the shared counter and then advances it. For
            // example, the first call gives 1 and the next call on any new form gives 2.
            if (BeanKey.IsNew)
                return String.Format(MiteroRes.Fiche_licencie_New, CptNew++);

            // Existing records are titled with first name, a space, then last name.
            return String.Format(MiteroRes.Fiche_licencie, licencie.PERS_LB_PRENOM + " " + licencie.PERS_LB_NOM);
        }

        /// <summary>
        /// Methode pour imprimer le document
        /// </summary>
        public void Print()
        {

        }
        #endregion

        #region evenements

        void Savelicencie_Click(object sender, RoutedEventArgs e)
        {
            // Validation runs here first so that problems are shown as a warning. `Save` then
            // validates again before persisting, so a duplicate-person prompt can appear on both
            // passes.
            WorkDoneNoData result = IsValid();
            if (result.IsOk)
            {
                WorkDoneNoData wResult = Save();
                if (!wResult.IsOk)
                {
                    MessageBox.Show(wResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // The click is marked handled only on the valid path.
                e.Handled = true;
            }
            else
            {
                MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        void TbNmclub_LostFocus(object sender, RoutedEventArgs e)
        {
            // `TbNmclub` and `TbNmclub2` both use this handler. Whichever box lost focus supplies
            // the club number to look up.
            TextBox txtBox = (TextBox)sender;

            WorkDone<club> wResult = clubService.GetclubByNumclub(DbContext, txtBox.Text);
            if (wResult.IsOk)
            {
                club resultat = wResult.Data;
                if (resultat != null)
                {
                    TbNomclub.Text = resultat.CLUB_LB_COURT;
                    VisuNomclub.Text = resultat.CLUB_LB_COURT;

                    // A matching club number sets `CLUB_ID`. The short name is shown both in the
                    // edit box and in the read-only view.
                    if (resultat.CLUB_ID != licencie.CLUB_ID)
                        licencie.CLUB_ID = resultat.CLUB_ID;
                }
                else
                {
                    // An unknown number shows the unknown label, informs the user and clears
                    // `CLUB_ID`, so `IsValid` then reports the club as missing.
                    TbNomclub.Text = MiteroRes.Unknow;
                    VisuNomclub.Text = MiteroRes.Unknow;
                    MessageBox.Show(MiteroRes.Error_club_Not_Found, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    if (licencie.CLUB_ID != null)
                        licencie.CLUB_ID = null;
                }
            }
            else
            {
                MessageBox.Show(wResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                App.Logger.Error(wResult.ErrorMessage);
            }
        }

        void TbNmclubCorpo_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txtBox = (TextBox)sender;

            WorkDone<club> wResult = clubService.GetclubByNumclub(DbContext, txtBox.Text);
            if (wResult.IsOk)
            {
                club resultat = wResult.Data;
                if (resultat != null)
                {
                    // A club whose `CLUB_FG` equals the name of `EnumTypeclub.L` is refused as
                    // corporate club. Any other flag value is accepted.
                    if (resultat.CLUB_FG != EnumTypeclub.L.ToString())
                    {
                        TbNomclubCorpo.Text = resultat.CLUB_LB_COURT;
                        if (resultat.CLUB_ID != licencie.CLU_CLUB_ID)
                            licencie.CLU_CLUB_ID = resultat.CLUB_ID;
                    }
                    else
                    {
                        TbNomclubCorpo.Text = null;
                        MessageBox.Show(MiteroRes.Error_clubCorpo_Not_Valid, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        if (licencie.CLU_CLUB_ID != null)
                            licencie.CLU_CLUB_ID = null;
                    }

                }
                else
                {
                    // An unknown corporate number clears the link. A missing corporate club is not
                    // checked by `IsValid`.
                    TbNomclubCorpo.Text = MiteroRes.Unknow;
                    MessageBox.Show(MiteroRes.Error_club_Not_Found, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    if (licencie.CLU_CLUB_ID != null)
                        licencie.CLU_CLUB_ID = null;
                }
            }
            else
            {
                MessageBox.Show(wResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                App.Logger.Error(wResult.ErrorMessage);
            }
        }

        void TbNbPoints_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtBox = (TextBox)sender;
            decimal point;
            // Text that does not parse as a decimal in the current culture is ignored, so the
            // previous ranking stays. For example, "1250" looks up the ranking for 1250 points.
            if (Decimal.TryParse(txtBox.Text, out point))
            {
                Setclassement(point);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Switching type clears the licence number, so it cannot carry over between licence types.
        /// The layout is then reapplied for the new type.
        /// </summary>
        void RbLicenceNA_Checked(object sender, RoutedEventArgs e)
        {
            if (licencie != null)
                licencie.LIC_NB_LICENCE = null;
            this.typelicencie = EnumTypelicencie.SANS_LICENCE;
            ManageContent();
            e.Handled = true;
        }

        /// <summary>
        /// Same steps as the previous handler, but switching to `LOCAL`. This re-enables the
        /// licence number, which then becomes mandatory in `IsValid`.
        /// </summary>
        void RbLicenceLocal_Checked(object sender, RoutedEventArgs e)
        {
            if (licencie != null)
                licencie.LIC_NB_LICENCE = null;
            this.typelicencie = EnumTypelicencie.LOCAL;
            ManageContent();
            e.Handled = true;
        }

        void DpDtNaissance_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the date is cleared, `AddedItems` is empty, so null is passed and the
            // categories stay unchanged. Sex is read from the entity, so categories are recomputed
            // only if the date change has a sex to go with it.
            ChangeCategorie(e.AddedItems.Count > 0 ? (DateTime?)e.AddedItems[0] : null, licencie.PERS_FG_SEXE);
            e.Handled = true;
        }

        void CbSexe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combox = (ComboBox)sender;

            string sexe = null;

            // The item tag holds an `EnumSexe` value, so `ToString` gives its name, "M" or "F".
            // The birth date is read from the entity, and `ChangeCategorie` does nothing until a
            // date is set.
            sexe = ((ComboBoxItem)e.AddedItems[0]).Tag.ToString();

            ChangeCategorie(licencie.PERS_DT_NAISSANCE, sexe);
            e.Handled = true;
        }

        #endregion
    }
}
