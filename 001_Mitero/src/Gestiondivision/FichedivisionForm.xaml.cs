/*
 * Drives a popup that creates or edits a division together with its tour, its tableau and the
 * categories allowed for it. Opened either loads the tableau by the key's ID and then its
 * division, or seeds a new division with defaults. FillComponents then fills the epreuve list and
 * the category lists, and ManageContent enables or hides controls for the mode. The division, the
 * tableau and the category type are bound through a small data context object. Save writes
 * division, tour and tableau in that order, and the closing logic prompts, validates and saves
 * when changes are pending.
 */
using Mitero.Properties;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Interaction logic for FichedivisionForm.xaml
    /// </summary>
    public partial class FichedivisionForm : GenericPopup, IFicheTemplateControl
    {
        /// <summary>
        /// Replaced on every Opened call: on edit it is the entity reloaded through
        /// divisionService, on creation a new object carrying the form defaults.
        /// </summary>
        private division division { get; set; } = new division();
        /// <summary>
        /// On edit, the tableau whose ID is in the bean key; on creation, an empty placeholder
        /// whose TAB_ALIAS is edited and then copied onto the saved tableau.
        /// </summary>
        private tableau tableau { get; set; } = new tableau();
        /// <summary>
        /// Rows of DataGridCategorie; the entries with IsSelected set are the categories passed to
        /// Savedivision.
        /// </summary>
        private ObservableCollection<CategorieBean> AllCategorie { get; set; }
        /// <summary>
        /// Entries of cbepreuve, each with the epreuve ID as Tag and its label as Content.
        /// </summary>
        private ObservableCollection<ComboBoxItem> CbepreuveItemsSource { get; set; }
        IEnumerable<bareme> Allbareme { get; set; }
        /// <summary>
        /// Holds administrative categories only, newest CAT_DT_DEB first.
        /// </summary>
        IEnumerable<cat> AllCat { get; set; }
        private bool IsModification { get; set; }
        /// <summary>
        /// True when the epreuve flag equals FG_epreuve_CRITERIUM; it picks which epreuves are
        /// listed, which controls ManageContent enables and whether the letter code is required.
        /// </summary>
        private bool IsCriterium { get; set; }
        /// <summary>
        /// Recomputed on each HasPendingChanges call that is not overridden.
        /// </summary>
        private bool hasChange { get; set; }

        public FichedivisionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets both entities, the context and the change flag before loading, so the same form
        /// instance can be reopened with another key; a null key means creation.
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            division = new division();
            tableau = new tableau();
            DbContext = ContextManager.GetDbContext();
            BeanKey = beanKey;
            hasChange = false;

            if (BeanKey != null)
            {
                IsModification = true;
                // The key's ID identifies a tableau; the division is reached through that
                // tableau's tour.
                WorkDone<tableau> wdtableau = divisionService.GettableauById(DbContext, beanKey.ID);
                if (!wdtableau.IsOk)
                {
                    MessageBox.Show(MiteroRes.msgErreurOpenDiv, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    this.Close();
                    return;
                }
                tableau = wdtableau.Data;
                // A blank alias falls back to the division code, e.g. an empty TAB_ALIAS with
                // DIV_CD "A1" is shown as "A1".
                if (tableau != null && tableau.tour != null && string.IsNullOrWhiteSpace(tableau.TAB_ALIAS))
                {
                    tableau.TAB_ALIAS = tableau.tour.division.DIV_CD;
                }
                WorkDone<division> wddiv = divisionService.GetdivisionById(DbContext, tableau.tour.division.DIV_ID);
                // A failed lookup or a missing division both close the form after the error box,
                // so the steps below always have a division.
                if (!wddiv.IsOk || wddiv.Data == null)
                {
                    MessageBox.Show(MiteroRes.msgErreurOpenDiv, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    this.Close();
                    return;
                }

                division = wddiv.Data;
                // Setting the static epr makes FillComponents take its second branch, which clears
                // epr again after filling the list.
                epr = division.epreuve;
                IsCriterium = division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM;

                if (tableau != null && tableau.tour != null)
                {
                    if (tableau.tour.TOUR_DT != null)
                    {
                        // The tour date is edited through division.DIV_DT_TOUR, and Save copies it
                        // back into tour.TOUR_DT; a tour without a date leaves DIV_DT_TOUR as
                        // loaded.
                        division.DIV_DT_TOUR = tableau.tour.TOUR_DT;
                    }
                }
            }
            else
            {
                IsModification = false;
                // Creation defaults: one tour, both sexes, traditional licence, 5 sets in pools
                // and in tables, and a 9999 maximum of points.
                division.DIV_NB_TOUR = 1;
                division.DIV_FG_SEXE = Constant.FG_SEXE_LES_DEUX;
                division.DIV_FG_TYPE_LICENCE = Constant.TYPE_LICENCE_FG_TRADITIONNEL;
                division.DIV_NB_MANCHE_POULE = 5;
                division.DIV_NB_MANCHE_TAB = 5;
                division.DIV_NB_POINT_MAX = 9999;
                division.DIV_CD_LETTRE = "";
                division.epreuve = new epreuve { EPRV_FG = "I" };
                // ID is left unset here, and GetTitle reads an ID of 0 as creation.
                BeanKey = new BeanKey() { IsNew = true, BeanType = EnumBeanType.division };
            }

            // FillComponents must come first: it builds AllCategorie, which ManageContent then
            // marks as all selected in creation mode.
            FillComponents();

            ManageContent();

            var ctx = new FichedivisionFormDataContext();
            ctx.Division = division;
            ctx.Tableau = tableau;
            // Sportive when any linked category code contains "-" or "+", the same test
            // FillComponents uses to pick the list loaded into the grid; a division without linked
            // categories gets Administrative.
            ctx.TypeCategorie = division.categorie_epreuves.Any(c => c.cat_sport.CAT_CD.Contains("-") || c.cat_sport.CAT_CD.Contains("+")) ? EnumTypeCategorie.Sportive : EnumTypeCategorie.Administrative;
            this.DataContext = ctx;

            BindEventsEntity(division);
        }

        /// <summary>
        /// Appends an entry and selects it at once, so after a series of calls the last appended
        /// epreuve is the selected one.
        /// </summary>
        public void AddItemsToCbepreuve(epreuve epreuve)
        {
            var newitem = new ComboBoxItem { Tag = epreuve.EPRV_ID, Content = epreuve.EPRV_LB };
            CbepreuveItemsSource.Add(newitem);
            cbepreuve.SelectedItem = newitem;
        }

        /// <summary>
        /// Matches on the Tag that holds the epreuve ID and only relabels the entry; no match
        /// leaves the list untouched.
        /// </summary>
        public void UpdateItemsToCbepreuve(epreuve epreuve)
        {
            var itemToChange = CbepreuveItemsSource.FirstOrDefault(cbi => (long)cbi.Tag == epreuve.EPRV_ID);
            if (itemToChange != null)
            {
                itemToChange.Content = epreuve.EPRV_LB;
            }
        }

        /// <summary>
        /// Builds fresh collections on each call, so calling it again, as the type combo handler
        /// does, drops earlier entries and rebuilds the grid's selection from the division's saved
        /// links.
        /// </summary>
        public void FillComponents()
        {
            // La liste d'epreuve
            CbepreuveItemsSource = new ObservableCollection<ComboBoxItem>();
            if (epr == null)
            {
                WorkDone<IEnumerable<epreuve>> wdepreuve = divisionService.GetAllepreuve(DbContext);
                if (wdepreuve.IsOk)
                {
                    int count = wdepreuve.Data.Count();
                    foreach (epreuve epreuve in wdepreuve.Data)
                    {
                        // Criterium forms list only criterium epreuves and other forms list every
                        // other epreuve, e.g. with IsCriterium false a criterium-flagged epreuve
                        // is skipped.
                        if ((!this.IsCriterium && epreuve.EPRV_FG != Constant.FG_epreuve_CRITERIUM) || (this.IsCriterium && epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM))
                            AddItemsToCbepreuve(epreuve);
                    }
                    cbepreuve.ItemsSource = CbepreuveItemsSource;
                }
                else
                {
                    // On failure the newly built list is not attached to cbepreuve.
                    MessageBox.Show(MiteroRes.Erreur_Allepreuve_Vide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else if (epr != null)
            {
                WorkDone<IEnumerable<epreuve>> wdepreuve = divisionService.GetAllepreuve(DbContext);
                if (wdepreuve.IsOk)
                {
                    int count = wdepreuve.Data.Count();
                    foreach (epreuve epreuve in wdepreuve.Data)
                    {
                        if ((!this.IsCriterium && epreuve.EPRV_FG != Constant.FG_epreuve_CRITERIUM) || (this.IsCriterium && epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM))
                            AddItemsToCbepreuve(epreuve);
                    }
                    cbepreuve.ItemsSource = CbepreuveItemsSource;
                }
                else
                {
                    MessageBox.Show(MiteroRes.Erreur_Allepreuve_Vide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // epr is static, so clearing it here makes later calls on any instance take the
                // first branch until Opened sets it again.
                epr = null;
            }

            // Liste des catégories possibles
            AllCategorie = new ObservableCollection<CategorieBean>();
            DataGridCategorie.ItemsSource = AllCategorie;
            EnumTypeCategorie type = EnumTypeCategorie.Administrative;
            // The grid shows sportive categories when any saved link has a code containing "-" or
            // "+", and administrative ones otherwise.
            if (this.division != null && this.division.categorie_epreuves.Count > 0)
            {

                if (this.division.categorie_epreuves.Any(c => c.cat_sport.CAT_CD.Contains("-") || c.cat_sport.CAT_CD.Contains("+")))
                {
                    type = EnumTypeCategorie.Sportive;
                }
            }
            loadAllCategories(type);

            // Liste des categories admininstratives
            WorkDone<IEnumerable<cat>> wdallcat = divisionService.GetAllCat(DbContext);
            try
            {
                if (wdallcat.IsOk)
                {
                    // Charger toutes les catégories administratives
                    AllCat = wdallcat.Data.Where(c => !c.CAT_CD.Contains("-") && !c.CAT_CD.Contains("+")).OrderByDescending(c => c.CAT_DT_DEB);
                    List<ComboBoxItem> tmp = new List<ComboBoxItem>();
                    foreach (var item in AllCat)
                    {
                        // The Tag is the GCAT_CD group code, not the category ID.
                        tmp.Add(new ComboBoxItem { Tag = item.GCAT_CD, Content = item.CAT_LB });
                    }
                    cbCategorieAdministrative.ItemsSource = tmp;
                    DataGridCategorie.ItemsSource = AllCategorie;
                }
                else
                {
                    // Routes a failed query into the catch below, so it shows the same message as
                    // any exception thrown while filling the combo.
                    throw new Exception();
                }
            }
            catch
            {
                MessageBox.Show(MiteroRes.Erreur_AllCat_Vide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Clears and refills the collection the grid is bound to, keeping only codes of the
        /// requested type and preselecting those already linked to the division by CAT_ID. On a
        /// failed query the grid stays empty and ERROR is returned.
        /// </summary>
        private WorkDoneNoData loadAllCategories(EnumTypeCategorie typeCategorie)
        {
            AllCategorie.Clear();

            WorkDone<IEnumerable<CategorieBean>> wdcategorie = divisionService.GetAllCategorie(DbContext);
            if (wdcategorie.IsOk)
            {
                int count = wdcategorie.Data.Count();
                for (int i = 0; i < count; i++)
                {
                    CategorieBean categorie = wdcategorie.Data.ElementAt(i);
                    // With Sportive requested, a code containing neither "-" nor "+" is skipped;
                    // with Administrative requested, a code containing either one is skipped.
                    if (typeCategorie == EnumTypeCategorie.Sportive && (!categorie.CategorieCode.Contains("-") && !categorie.CategorieCode.Contains('+'))) continue;
                    if (typeCategorie == EnumTypeCategorie.Administrative && (categorie.CategorieCode.Contains("-") || categorie.CategorieCode.Contains('+'))) continue;
                    if (division != null && division.categorie_epreuves.FirstOrDefault(cat => cat.CAT_ID == categorie.ID) != null)
                    {
                        // Only sets the flag; categories without a link keep whatever IsSelected
                        // the service returned.
                        categorie.IsSelected = true;
                    }
                    AllCategorie.Add(categorie);
                }
                return WorkDoneNoData.OK;
            }
            else
            {
                return WorkDoneNoData.ERROR;
            }
        }

        /// <summary>
        /// Reloads the grid for the type of the checked radio button, found by its name; any name
        /// other than radioCatAdmin loads sportive categories.
        /// </summary>
        private void radioCat_Checked(object sender, RoutedEventArgs e)
        {
            if ((sender as RadioButton).Name == "radioCatAdmin")
            {
                loadAllCategories(EnumTypeCategorie.Administrative);
            }
            else
                loadAllCategories(EnumTypeCategorie.Sportive);
        }

        /// <summary>
        /// Handling the preview event swallows the click before the radio button changes, so the
        /// type cannot be switched while a category is selected; unselecting all first lets the
        /// click through.
        /// </summary>
        private void radioCat_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (AllCategorie.Any(c => c.IsSelected))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Static, so one value is shared by every instance of the form; Opened sets it on edit and
        /// FillComponents resets it to null.
        /// </summary>
        public static epreuve epr { get; set; }

        /// <summary>
        /// Sets control states for the four combinations of edit or creation with criterium or not;
        /// each branch tests both flags, so exactly one branch runs per call.
        /// </summary>
        public void ManageContent()
        {
            // Modification d'une epreuve
            if (this.IsModification && this.IsCriterium)
            {
                TbCodedivision.IsEnabled = true;
                TbLibelle.IsEnabled = true;
                Tbtour.IsEnabled = false;
                Tborganisme.IsEnabled = false;
                cbbareme.IsEnabled = false;
                TbNbPtMin.IsEnabled = false;
                cbepreuve.IsEnabled = false;
                addepreuve.IsEnabled = false;
                updateepreuve.IsEnabled = false;
                deleteepreuve.IsEnabled = false;
                radioDouble.IsEnabled = false;
                radioSimple.IsEnabled = false;
                radioCorpoNon.IsEnabled = false;
                radioCorpoOui.IsEnabled = false;
                TbAlias.IsEnabled = true;
                TbCodeLettre.IsEnabled = false;
                RadioPromotionelle.IsEnabled = false;
                RadioTraditionnelle.IsEnabled = false;
                RadioSexeFeminin.IsEnabled = false;
                RadioSexeMasculin.IsEnabled = false;
                RadioSexeLesDeux.IsEnabled = false;
                cbCategorieAdministrative.IsEnabled = false;
                TbNbPtMax.IsEnabled = false;
                TbCommentaire.IsEnabled = true;
                GBCatAutorise.IsEnabled = true;
            }
            if (this.IsModification && !this.IsCriterium)
            {
                Tbtour.IsEnabled = false;
                cbbareme.Visibility = Visibility.Hidden;
                lbbareme.Visibility = Visibility.Hidden;
                TbCodeLettre.IsEnabled = false;
            }
            // Création d'une epreuve
            if (!this.IsModification && !this.IsCriterium)
            {
                // New divisions show placeholder texts for organisme and code instead of bound
                // values.
                Tborganisme.Text = MiteroRes.Local;
                TbCodedivision.Text = MiteroRes.automatique;
                Tbtour.IsEnabled = false;
                cbbareme.Visibility = Visibility.Hidden;
                lbbareme.Visibility = Visibility.Hidden;
                // Bound to DIV_NB_MANCHE_TAB / DIV_NB_MANCHE_POULE: checking the 5s writes the
                // Opened defaults back, so a change of epreuve resets both set counts to 5.
                radioNbMancheTab5.IsChecked = true;
                radioNbManchePoule5.IsChecked = true;
                if (this.AllCategorie != null)
                {
                    foreach (CategorieBean item in AllCategorie)
                    {
                        // In creation mode every category row is selected on each call, replacing
                        // any earlier choice, e.g. after a change of epreuve type.
                        item.IsSelected = true;
                    }
                }
            }
            if (!this.IsModification && this.IsCriterium)
            {
                Tborganisme.Text = MiteroRes.Local;
                TbCodedivision.Text = MiteroRes.automatique;
                Tbtour.IsEnabled = false;
                cbbareme.Visibility = Visibility.Hidden;
                lbbareme.Visibility = Visibility.Hidden;
                radioNbMancheTab5.IsChecked = true;
                radioNbManchePoule5.IsChecked = true;
                if (this.AllCategorie != null)
                {
                    foreach (CategorieBean item in AllCategorie)
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }

        //Save
        public WorkDoneNoData Save()
        {
            // Each failing step below replaces wdFinal, so the result carries only the last
            // failure's message, while every failure is logged; later steps still run after an
            // earlier one fails.
            WorkDoneNoData wdFinal = WorkDoneNoData.OK;
            App.Current.MainWindow.Cursor = Cursors.Wait;

            // Division
            WorkDoneNoData wddiv = divisionService.Savedivision(this.DbContext, this.division, this.AllCategorie.Where(cat => cat.IsSelected));
            if (!wddiv.IsOk)
            {
                wdFinal = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, "Erreur sur l'enregistrement de la division : " + wddiv.ErrorMessage);
                App.Logger.Error("Erreur sur l'enregistrement de la division : " + wddiv.ErrorMessage);
            }

            // Tour
            if (this.tableau != null && this.tableau.tour != null)
            {
                // Writes the date edited on the division back to the tour before saving it.
                this.tableau.tour.TOUR_DT = this.division.DIV_DT_TOUR;

                WorkDoneNoData wdtour = divisionService.Savetour(this.DbContext, this.tableau.tour, false);
                if (!wdtour.IsOk)
                {
                    wdFinal = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, "Erreur sur l'enregistrement du tour : " + wdtour.ErrorMessage);
                    App.Logger.Error("Erreur sur l'enregistrement du tour : " + wdtour.ErrorMessage);
                }
            }

            // Tableau. On creation TbAlias edits the placeholder made in Opened; the alias goes to
            // the tableau Savedivision made, and the SaveChanges of Savetableau writes it.
            if (!this.IsModification && wddiv.IsOk)
            {
                this.division.tours.First().tableaux.First().TAB_ALIAS = this.tableau.TAB_ALIAS;
            }
            // Runs in both modes; on edit this saves the tableau loaded in Opened.
            var wdtab = divisionService.Savetableau(this.DbContext, this.tableau);
            if (!wdtab.IsOk)
            {
                wdFinal = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, "Erreur sur l'enregistrement du tableau : " + wdtab.ErrorMessage);
                App.Logger.Error("Erreur sur l'enregistrement du tableau : " + wdtab.ErrorMessage);
            }


            App.Current.MainWindow.Cursor = Cursors.Arrow;
            // Clears the key's modified flag whatever wdFinal holds, then sets the global flag
            // that asks for the division list to be refreshed.
            this.BeanKey.IsModified = false;

            Global.mustRefreshListDivisions = true;
            return wdFinal;
        }

        #region IFicheTemplateControl Implementation
        /// <summary>
        /// A non-zero key ID means an existing record; the division label is appended to the
        /// prefix, so a null label gives the bare prefix.
        /// </summary>
        public string GetTitle()
        {
            if (BeanKey.ID != 0)
            {
                return MiteroRes.Modification_division + this.division.DIV_LB;
            }
            else
            {
                return MiteroRes.Creation_division + this.division.DIV_LB;
            }
        }
        public void Shown()
        {
            // Clears the override left by OnClosing, so HasPendingChanges computes the state
            // again.
            _forcePendingChange = null;
        }
        /// <summary>
        /// Returns whether the form may close. Cancel keeps it open; Yes validates and saves,
        /// keeping the form open if either step fails; No, or no pending change, allows closing.
        /// </summary>
        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                MessageBoxResult res = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (res == MessageBoxResult.Cancel)
                    return false;
                else if (res == MessageBoxResult.Yes)
                {
                    WorkDoneNoData wdValid = IsValid();
                    if (wdValid.IsOk)
                    {
                        WorkDoneNoData wd = this.Save();
                        if (wd.IsOk)
                        {
                            return true;
                        }
                        else
                        {
                            MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                            return false;
                        }
                    }
                    else
                    {
                        MessageBox.Show(wdValid.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                }
            }

            // Reached on No or with nothing pending; forcing false makes later HasPendingChanges
            // calls report no change until Shown clears it.
            _forcePendingChange = false;
            return true;
        }

        private bool? _forcePendingChange;
        /// <summary>
        /// An override set by OnClosing wins; otherwise a change means the key's modified flag or
        /// any category row whose BeanState is Modified.
        /// </summary>
        public bool HasPendingChanges()
        {
            if (_forcePendingChange.HasValue)
            {
                return _forcePendingChange.Value;
            }
            hasChange = BeanKey.IsModified;
            // Catégories
            if (AllCategorie != null)
            {
                if (AllCategorie.Count(cat => cat.BeanState == BeanState.Modified) > 0)
                {
                    if (!hasChange)
                    {
                        hasChange = true;
                    }
                }
            }

            return hasChange;
        }

        /// <summary>
        /// Runs every check instead of stopping at the first and prefixes each message with a
        /// newline, e.g. a null label and a negative minimum give two lines in one message.
        /// </summary>
        public WorkDoneNoData IsValid()
        {
            bool isOk = true;
            string msg = "";
            if (cbepreuve.SelectedItem == null)
            {
                isOk = false;
                msg += "\n" + MiteroRes.Erreur_Allepreuve_Vide;
            }
            if (division.DIV_LB == null)
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_Div_LB_Empty;
            }
            if (division.DIV_FG_TYPE_LICENCE == null)
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_DIV_FG_TYPE_LICENCE_Empty;
            }
            if (division.DIV_FG_SEXE == null)
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_DIV_FG_SEXE_Empty;
            }

            // The letter code is required only for criteriums.
            if (String.IsNullOrWhiteSpace(division.DIV_CD_LETTRE) && IsCriterium)
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_DIV_FG_CD_LETTRE_Empty;
            }
            if (division.DIV_CD_LETTRE != null)
            {
                // Tests the text box rather than the bound property; the pattern accepts only
                // ASCII letters and also accepts empty text.
                if (!Regex.IsMatch(TbCodeLettre.Text, @"^[a-zA-Z]*$"))
                {
                    isOk = false;
                    msg += "\n" + MiteroRes.error_code_lettre;
                }
            }
            // Compares the division's bound numbers, while the two parse checks below read the
            // text boxes directly.
            if (division.DIV_NB_POINT_MAX < division.DIV_NB_POINT_MIN)
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_NB_POINT_Error;
            }
            decimal nb;
            if (!decimal.TryParse(TbNbPtMin.Text, out nb))
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_point_min_different_de_numerique;
            }
            if (!decimal.TryParse(TbNbPtMax.Text, out nb))
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_point_max_different_de_numerique;
            }
            if (division.DIV_NB_POINT_MIN < 0)
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_point_min_inf_0;
            }
            if (division.DIV_NB_POINT_MAX < 0)
            {
                isOk = false;
                msg += "\n" + MiteroRes.Error_point_max_inf_0;
            }
            return isOk ? WorkDoneNoData.OK : WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, msg);
         }

        #region Events
        /// <summary>
        /// Validation errors show as a warning and keep the form open; only a successful save
        /// closes it.
        /// </summary>
        private void Enregistrer_Click(object sender, RoutedEventArgs e)
        {
            WorkDoneNoData wdvalid = IsValid();
            if (wdvalid.IsOk)
            {
                WorkDoneNoData wd = Save();
                if (wd.IsOk)
                {
                    e.Handled = true;
                    this.Close();
                }
                else
                {
                    MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(wdvalid.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }


        }


        /// <summary>
        /// Part of IFicheTemplateControl; the body is empty.
        /// </summary>
        public void Print()
        {

        }
        #endregion

        private void cbtypeepreuve_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = (sender as ComboBox);
            if (cb != null)
            {
                if (cb.SelectedValue != null)
                {
                    // Compares trimmed, upper-cased strings, so a selected value that differs from
                    // the criterium flag only in case or surrounding spaces still counts.
                    bool IsChecked = cb.SelectedValue.ToString().Trim().ToUpper() == Constant.FG_epreuve_CRITERIUM.Trim().ToUpper() ? true : false;
                    this.IsCriterium = IsChecked;
                    // Rebuilds the lists for the new type before ManageContent sets the control
                    // states for it.
                    FillComponents();
                    ManageContent();

                }
            }
            e.Handled = true;
        }

        private void cbepreuve_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageContent();
        }

        private void addepreuve_Click(object sender, RoutedEventArgs e)
        {

            // Opens the epreuve form in creation mode as a modal dialog owned by the main window,
            // with this form as its currentMiteroParent.
            Ficheepreuve f = new Ficheepreuve();
            f.currentMiteroParent = this;
            f.Opened(null);
            f.Owner = App.Current.MainWindow;
            f.ShowDialog();
        }

        private void UpdateepreuveCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BeanKey beanKey = new BeanKey()
            {
                IsNew = false,
                ID = e.Parameter == null ? 0 : long.Parse(e.Parameter.ToString()),
                BeanType = EnumBeanType.epreuve
            };
            // Opens the edit form only when an epreuve is selected, yet the edited ID comes from
            // the command parameter, not from the selection.
            if (cbepreuve.SelectedItem == null)
            {
                MessageBox.Show(MiteroRes.Erreur_Allepreuve_Vide, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                Ficheepreuve f = new Ficheepreuve();
                f.currentMiteroParent = this;
                f.Opened(beanKey);
                f.ShowDialog();
            }
            e.Handled = true;
        }

        private void deleteepreuve_Click(object sender, RoutedEventArgs e)
        {
            if (cbepreuve.SelectedItem == null)
            {
                MessageBox.Show(MiteroRes.Erreur_Allepreuve_Vide, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                if (MessageBox.Show(MiteroRes.Delete_epreuve, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    try
                    {
                        // The epreuve looked up and deleted is the one referenced by the
                        // division's EPRV_ID; a failed lookup ends the handler without a message.
                        WorkDone<epreuve> wc = divisionService.GetepreuveById(DbContext, division.EPRV_ID);
                        if (wc.IsOk)
                        {
                            WorkDoneNoData wd = divisionService.Deleteepreuve(DbContext, wc.Data, true);
                            // The entry leaves the list only after a successful lookup and delete.
                            if (wd.IsOk)
                                CbepreuveItemsSource.Remove(cbepreuve.SelectedItem as ComboBoxItem);
                            else
                                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    }

                }
            }
        }

        /// <summary>
        /// Sets every row's flag, then Items.Refresh regenerates the grid's rows from the
        /// collection; UnselectAllCmd_Executed mirrors this with false.
        /// </summary>
        private void SelectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (AllCategorie != null)
            {
                foreach (var cat in AllCategorie)
                {
                    cat.IsSelected = true;
                }

                DataGridCategorie.Items.Refresh();
            }
            e.Handled = true;
        }

        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (AllCategorie != null)
            {
                foreach (var cat in AllCategorie)
                {
                    cat.IsSelected = false;
                }
                DataGridCategorie.Items.Refresh();
            }
            e.Handled = true;
        }


        /// <summary>
        /// Only warns, and the out-of-season date stays selected. The check is skipped unless the
        /// window is active and the division is Modified or Detached.
        /// </summary>
        private void TbDateDutour_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsActive && this.division != null)
            {
                if (this.division.EntityState == EntityState.Modified || this.division.EntityState == EntityState.Detached)
                {
                    var dtp = sender as DatePicker;
                    if (dtp != null)
                    {
                        var dateTour = dtp.SelectedDate;
                        if (dateTour != null)
                        {
                            if (divisionService.dateTourIsHorsSaison(dateTour.Value))
                            {
                                MessageBox.Show(MiteroRes.msgWarningDateTour, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Binding root set as the form's DataContext; TypeCategorie is computed once in Opened
        /// from the division's saved categories.
        /// </summary>
        internal class FichedivisionFormDataContext
        {
            public division Division { get; set; }
            public tableau Tableau { get; set; }
            public EnumTypeCategorie TypeCategorie { get; set; }
        }
    }
}
