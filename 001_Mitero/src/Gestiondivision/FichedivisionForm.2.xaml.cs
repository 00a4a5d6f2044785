/*
 * Drives a popup that creates or edits a division together with its table and round. Opened either
 * loads an existing table by key and then its division, or builds a new division with defaults. It
 * then runs FillComponents to fill the event combo, category grid and administrative category
 * combo, and ManageContent to enable, hide or prefill controls for each pairing of creation or
 * modification with criterium or not. Selections in the category grid are what Save stores with
 * the division, and the grid lists either codes containing '-' or '+' or only the other codes.
 * Closing goes through IsValid and then Save, from the save button or from the prompt in
 * OnClosing, and HasPendingChanges decides whether that prompt appears.
 */
using Mitero.Properties;
using Mitero.UI.Interface;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mitero.UI.Custom;
using QuadaVan;
using Mitero.Model;
using System.Windows.Markup;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour FichedivisionForm.xaml
    /// </summary>
    public partial class FichedivisionForm : GenericPopup, IFicheTemplateControl
    {

        /// <summary>
        /// Object set as the window's DataContext in Opened, so the XAML bindings reach the
        /// division, its table and the category mode through one root.
        /// </summary>
        internal class FichedivisionFormDataContext
        {
            public division Division { get; set; }
            public tableau Tableau { get; set; }
            /// <summary>
            /// RoutierJeune when any of the division's categories has a code with '-' or '+',
            /// otherwise Normal; computed with the same rule that FillComponents uses.
            /// </summary>
            public EnumTypeCategorie TypeCategorie { get; set; }

        }

        /// <summary>
        /// Division being edited; Opened replaces it with a loaded entity when modifying, and Save
        /// persists it together with the selected categories.
        /// </summary>
        private division division { set; get; }
        /// <summary>
        /// Table loaded by the key's ID; its tour links to the division, and Save writes both the
        /// tour date and the table.
        /// </summary>
        private tableau tableau { set; get; }
        /// <summary>
        /// Rows bound to DataGridCategorie; FillComponents creates a new collection, and
        /// loadAllCategories clears and refills that instance in place.
        /// </summary>
        private ObservableCollection<CategorieBean> AllCategorie { set; get; }
        private ObservableCollection<ComboBoxItem> CbepreuveItemsSource { set; get; }
        private IEnumerable<bareme> Allbareme { set; get; }
        /// <summary>
        /// Administrative categories whose codes contain neither '-' nor '+', newest start date
        /// first.
        /// </summary>
        private IEnumerable<cat> AllCat { set; get; }
        private bool IsModification { set; get; }
        /// <summary>
        /// True when the division's event flag equals the criterium flag; it drives the event
        /// filter in FillComponents and the rules in ManageContent and IsValid.
        /// </summary>
        private bool IsCriterium { set; get; }
        /// <summary>
        /// Cache of the last result computed by HasPendingChanges.
        /// </summary>
        private bool hasChange { set; get; }
        /// <summary>
        /// Static, so it is shared by every instance of this form; Opened sets it to the loaded
        /// division's event and FillComponents sets it back to null after building the event list.
        /// </summary>
        public static epreuve epr { set; get; }

        public FichedivisionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null key means creation; otherwise the key's ID is a table ID, and the division is
        /// reached through the table's tour. FillComponents has to run before ManageContent,
        /// because ManageContent preselects the categories that FillComponents loads into
        /// AllCategorie.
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
                // The key identifies a table, not a division; the division ID is taken from the
                // loaded table's tour in the next lookup.
                var resultWork = divisionService.GettableauById(DbContext, beanKey.ID);
                if (!resultWork.IsOk)
                {
                    MessageBox.Show(MiteroRes.msgErreurOpenDiv, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    Close();
                    return;
                }
                else
                {
                    tableau = resultWork.Data;
                    // Pour les anciennes base sans l'alias rempli
                    if (tableau != null && tableau.tour != null && string.IsNullOrWhiteSpace(tableau.TAB_ALIAS))
                    {
                        tableau.TAB_ALIAS = tableau.tour.division.DIV_CD;
                    }
                }
                // Runs only after the table loaded successfully, since the division ID comes from
                // tableau.tour.division.
                var resultworkdiv = divisionService.GetdivisionById(DbContext, tableau.tour.division.DIV_ID);
                if (!resultworkdiv.IsOk || resultworkdiv.Data == null)
                {
                    MessageBox.Show(MiteroRes.msgErreurOpenDiv, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    Close();
                    return;
                }
                else
                {
                    division = resultworkdiv.Data;
                    epr = division.epreuve;
                    IsCriterium = division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM;
                    // The round date lives on the tour, so it is copied onto the division field
                    // the form edits; Save copies it back to the tour.
                    if (tableau != null && tableau.tour != null && tableau.tour.TOUR_DT != null)
                    {
                        division.DIV_DT_TOUR = tableau.tour.TOUR_DT;
                    }
                }
            }
            else
            {
                // Defaults for a new division: one round, both sexes, the traditional licence
                // type, 5 sets for pools and tables, and a maximum of 9999 points.
                IsModification = false;
                division.DIV_NB_TOUR = 1;
                division.DIV_FG_SEXE = Constant.FG_SEXE_LES_DEUX;
                division.DIV_FG_TYPE_LICENCE = Constant.TYPE_LICENCE_FG_TRADITIONNEL;
                division.DIV_NB_MANCHE_POULE = 5;
                division.DIV_NB_MANCHE_TAB = 5;
                division.DIV_NB_POINT_MAX = 9999;
                division.DIV_CD_LETTRE = "";
                division.epreuve = new epreuve() { EPRV_FG = "I" };

                // The key is marked as new; no ID is set here.
                BeanKey = new BeanKey() { IsNew = true, BeanType = EnumBeanType.BEAN_DIVISION };
            }
            FillComponents();
            ManageContent();
            FichedivisionFormDataContext dataContext = new FichedivisionFormDataContext();
            dataContext.Division = division;
            dataContext.Tableau = tableau;
            dataContext.TypeCategorie = division.categorie_epreuves.Any(c => c.cat_sport.CAT_CD.Contains("-") 
            || c.cat_sport.CAT_CD.Contains("+")) ? EnumTypeCategorie.RoutierJeune : EnumTypeCategorie.Normal;
            DataContext = dataContext;
            BindEventsEntity(division);
            
        }
        
        /// <summary>
        /// Wraps an event in a combo item tagged with its ID and selects it. Because every call
        /// selects the item it adds, the loop in FillComponents leaves the last added event as the
        /// selection.
        /// </summary>
        public void AddItemsToCbepreuve(epreuve epreuve)
        {
            ComboBoxItem it = new ComboBoxItem();
            it.Tag = epreuve.EPRV_ID;
            it.Content = epreuve.EPRV_LB;
            ComboBoxItem comboBoxItem = it;
            CbepreuveItemsSource.Add(comboBoxItem);
            cbepreuve.SelectedItem = comboBoxItem;
        }
        public void UpdateItemsToCbepreuve(epreuve epreuve)
        {
            // Matches on the Tag set by AddItemsToCbepreuve; when no entry carries the event's ID,
            // nothing changes.
            ComboBoxItem cbi = CbepreuveItemsSource.FirstOrDefault(item => (long)item.Tag == epreuve.EPRV_ID);
            if (cbi != null)
            {
                cbi.Content = epreuve.EPRV_LB;
            }
        }
        
        /// <summary>
        /// Builds a new event item list and a new category collection on every call, so calling it
        /// again after a type change discards the earlier items and grid rows.
        /// </summary>
        public void FillComponents()
        {
            CbepreuveItemsSource = new ObservableCollection<ComboBoxItem>();
            if (epr == null)
            {

                var resultWorkepreuve = divisionService.GetAllepreuve(DbContext);
                if (resultWorkepreuve.IsOk)
                {
                    var maxLineepreuve = resultWorkepreuve.Data.Count();
                    foreach (epreuve epreuve in resultWorkepreuve.Data)
                    {

                        // Keeps only criterium events in criterium mode and only non-criterium
                        // events otherwise.
                        if ((!IsCriterium && epreuve.EPRV_FG != Constant.FG_epreuve_CRITERIUM) || (IsCriterium && epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM))
                        {
                            AddItemsToCbepreuve(epreuve);
                        }
                    }
                    cbepreuve.ItemsSource = CbepreuveItemsSource;
                }
                else
                {
                    MessageBox.Show(MiteroRes.Erreur_Allepreuve_Vide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            else
            {
                if (epr != null)
                {
                    var resultWorkepreuve = divisionService.GetAllepreuve(DbContext);
                    if (resultWorkepreuve.IsOk)
                    {
                        var maxLineepreuve = resultWorkepreuve.Data.Count();
                        foreach (epreuve epreuve in resultWorkepreuve.Data)
                        {
                            if ((!IsCriterium && epreuve.EPRV_FG != Constant.FG_epreuve_CRITERIUM) || (IsCriterium && epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM))
                            {
                                AddItemsToCbepreuve(epreuve);
                            }
                        }
                        cbepreuve.ItemsSource = CbepreuveItemsSource;
                    }
                    else
                    {
                        MessageBox.Show(MiteroRes.Erreur_Allepreuve_Vide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                    // Clearing the shared event here means it is used by only one fill after
                    // Opened sets it.
                    epr = null;
                }

            }

                AllCategorie = new ObservableCollection<CategorieBean>();
            DataGridCategorie.ItemsSource = AllCategorie;
            var typeCategorie = EnumTypeCategorie.Normal;
            // The category mode follows the division's current categories: any code containing '-'
            // or '+' switches the grid to RoutierJeune, and a division without categories stays
            // Normal.
            if (division != null && division.categorie_epreuves.Count > 0)
            {

                // Si les categories contiennent "-" ou "+", on bascule sur les catégories autorisées jeunes routier
                if (division.categorie_epreuves.Any(c => c.cat_sport.CAT_CD.Contains("-") || c.cat_sport.CAT_CD.Contains("+")))
                {
                    typeCategorie = EnumTypeCategorie.RoutierJeune;
                }
            }
            loadAllCategories(typeCategorie);

            var resultWorkCats = divisionService.GetAllCat(DbContext);
            try
            {
                if (resultWorkCats.IsOk)
                {
                    // Categories whose codes contain '-' or '+' are left out of the administrative
                    // combo. Each item's Tag is the category group code and its Content is the
                    // label.
                    AllCat = resultWorkCats.Data.Where(c => !c.CAT_CD.Contains("-") && !c.CAT_CD.Contains("+")).OrderByDescending(c => c.CAT_DT_DEB);
                    List<ComboBoxItem> items = new List<ComboBoxItem>();
                    foreach (cat cat in AllCat)
                    {
                        items.Add(new ComboBoxItem() { Tag = cat.GCAT_CD, Content = cat.CAT_LB });
                    }
                    cbCategorieAdministrative.ItemsSource = items;
                    DataGridCategorie.ItemsSource = AllCategorie;
                }
                else
                {
                    // A failed lookup is turned into an exception so it reaches the same catch
                    // block, which shows the empty category list message.
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(MiteroRes.Erreur_AllCat_Vide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Stop);
            }
            
        }

        /// <summary>
        /// Refills AllCategorie in place, so the grid bound to it updates without being rebound. In
        /// RoutierJeune mode only codes containing '-' or '+' are kept, and in Normal mode only
        /// codes without them. For example, a code containing '+' is skipped in Normal mode. A kept
        /// row is flagged as selected when the division already has a category with that ID. On a
        /// service error the list is left empty.
        /// </summary>
        private WorkDoneNoData loadAllCategories(EnumTypeCategorie typeCategorie)
        {
            AllCategorie.Clear();
            var resultWorkcategorie = divisionService.GetAllCategorie(DbContext);
            if (resultWorkcategorie.IsOk)
            {
                var maxLinecategorie = resultWorkcategorie.Data.Count();

                for (int j = 0; j < maxLinecategorie; j++)
                {
                    var categorie = resultWorkcategorie.Data.ElementAt(j);
                    if (typeCategorie == EnumTypeCategorie.RoutierJeune && !categorie.CategorieCode.Contains("-") && !categorie.CategorieCode.Contains('+'))
                    {
                        continue;
                    }
                    else if (typeCategorie == EnumTypeCategorie.Normal && (categorie.CategorieCode.Contains("-") || categorie.CategorieCode.Contains('+')))
                    {
                        continue;
                    }
                    if (division != null && division.categorie_epreuves.FirstOrDefault(cat => cat.CAT_ID == categorie.ID) != null)
                    {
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
        /// The radio button's name picks the mode: radioCatAdmin loads Normal categories, and any
        /// other button loads RoutierJeune categories.
        /// </summary>
        private void radioCat_Checked(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb.Name == "radioCatAdmin")
            {
                loadAllCategories(EnumTypeCategorie.Normal);
            }
            else
            {
                loadAllCategories(EnumTypeCategorie.RoutierJeune);
            }
        }

        /// <summary>
        /// Marking the preview click as handled stops the radio button from being checked, so the
        /// category mode cannot be switched while any category is selected.
        /// </summary>
        private void radioCat_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (AllCategorie.Any(c => c.IsSelected))
            {
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Handles four independent cases on IsModification and IsCriterium. Each case only sets
        /// the controls it names, so controls changed by an earlier call keep their state unless a
        /// later case touches them.
        /// </summary>
        public void ManageContent()
        {
            // Editing a criterium: only the code, label, alias, comment and allowed category group
            // stay editable.
            if (IsModification && IsCriterium)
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
            if (IsModification && !IsCriterium)
            {
                Tbtour.IsEnabled = false;
                cbbareme.Visibility = Visibility.Collapsed;
                lbbareme.Visibility = Visibility.Collapsed;
                TbCodeLettre.IsEnabled = false;
            }
            // In creation mode the organisation and code show fixed texts, and every category is
            // preselected. Since cbepreuve_SelectionChanged also calls this method, each event
            // change selects all categories again.
            if (!IsModification && !IsCriterium)
            {
                Tborganisme.Text = MiteroRes.Local;
                TbCodedivision.Text = MiteroRes.automatique;
                Tbtour.IsEnabled = false;
                cbbareme.Visibility = Visibility.Collapsed;
                lbbareme.Visibility = Visibility.Collapsed;
                radioNbMancheTab5.IsChecked = true;
                radioNbManchePoule5.IsChecked = true;
                if (AllCategorie != null)
                {
                    foreach (var item in AllCategorie)
                    {
                        item.IsSelected = true;
                    }
                } 
            }
            if (!IsModification && IsCriterium)
            {
                Tborganisme.Text = MiteroRes.Local;
                TbCodedivision.Text = MiteroRes.automatique;
                Tbtour.IsEnabled = false;
                cbbareme.Visibility = Visibility.Collapsed;
                lbbareme.Visibility = Visibility.Collapsed;
                radioNbMancheTab5.IsChecked = true;
                radioNbManchePoule5.IsChecked = true;
                if (AllCategorie != null)
                {
                    foreach (var item in AllCategorie)
                    {
                        item.IsSelected = true;
                    }
                }

            }
            
        }
        /// <summary>
        /// Saves the division with its selected categories, then the tour date if a tour exists,
        /// then the table. Every step runs even when an earlier one fails, and each failure
        /// overwrites resultWork, so the message returned comes from the last failing step.
        /// IsModified is cleared and the division list is flagged for refresh whatever the outcome.
        /// </summary>
        public WorkDoneNoData Save()
        {
            WorkDoneNoData resultWork = WorkDoneNoData.OK;
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            var resultdiv = divisionService.Savedivision(DbContext, division, AllCategorie.Where(cat => cat.IsSelected));
            if (!resultdiv.IsOk)
            {
                resultWork = WorkDoneNoData.BuildError(WorkDoneStatus.Error, "Erreur sur l'enregistrement de la division : " + resultdiv.ErrorMessage);
                App.Logger.Error("Erreur sur l'enregistrement de la division : " + resultdiv.ErrorMessage);

            }
            if (tableau != null && tableau.tour != null)
            {
                tableau.tour.TOUR_DT = division.DIV_DT_TOUR;
                var resultTour = divisionService.Savetour(DbContext, tableau.tour, false);
                if (!resultTour.IsOk)
                {
                    resultWork = WorkDoneNoData.BuildError(WorkDoneStatus.Error, "Erreur sur l'enregistrement du tour : " + resultTour.ErrorMessage);
                    App.Logger.Error("Erreur sur l'enregistrement du tour : " + resultTour.ErrorMessage);
                }
            }

            var resultWorktab = divisionService.Savetableau(DbContext, tableau);
            if (!resultWorktab.IsOk)
            {
                resultWork = WorkDoneNoData.BuildError(WorkDoneStatus.Error, "Erreur sur l'enregistrement du tableau : " + resultWorktab.ErrorMessage);
                App.Logger.Error("Erreur sur l'enregistrement du tableau : " + resultWorktab.ErrorMessage);
            }
            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            BeanKey.IsModified = false;
            Global.mustRefreshListDivisions = true;
            return resultWork;

        }

        /// <summary>
        /// A non-zero key ID gives the modification title; otherwise the creation title is used.
        /// Both append the division label.
        /// </summary>
        public string GetTitle()
        {
            if (BeanKey.ID != 0)
            {
                return MiteroRes.Modification_division + division.DIV_LB;
            }
            else
            {
                return MiteroRes.Creation_division + division.DIV_LB;
            }
        }

        /// <summary>
        /// Null means HasPendingChanges checks the real state. False makes it report no changes
        /// after OnClosing has let the window close without saving.
        /// </summary>
        private bool? _forcePendingChange = null;
        public void Shown()
        {
            _forcePendingChange = null;
        }

        /// <summary>
        /// Returning true lets the window close. Yes validates and saves and blocks the close on
        /// any error, No lets it close without saving, and Cancel keeps it open. Any other prompt
        /// result falls through as No does.
        /// </summary>
        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                var result = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        var resultWork = IsValid();
                        if (resultWork.IsOk)
                        {
                            var resultWork2 = Save();
                            if (resultWork2.IsOk)
                            {
                                return true;
                            }
                            else
                            {
                                MessageBox.Show(resultWork2.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                                return false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(resultWork.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Cancel:
                        return false;

                }
            }
            _forcePendingChange = false;
            return true;
        }

        /// <summary>
        /// Reports a change when the key is marked modified or when any category row has BeanState
        /// Add. Once _forcePendingChange is set, that value is returned instead.
        /// </summary>
        public bool HasPendingChanges()
        {
            if (_forcePendingChange == null)
            {
                hasChange = BeanKey.IsModified;
                if (AllCategorie != null && AllCategorie.Count(cat => cat.BeanState == BeanState.Add) > 0)
                {
                    hasChange = !hasChange ? true : hasChange;
                };
                return hasChange;
            }
            else
            {
                return (bool)_forcePendingChange;
            }
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, and adds each message after a
        /// newline, so the user sees all problems at once.
        /// </summary>
        public WorkDoneNoData IsValid()
        {
            bool isValid = true;
            string msgErreur = "";
            if (cbepreuve.SelectedItem == null)
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Erreur_Allepreuve_Vide;

            }
            if (division.DIV_LB == null)
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Error_Div_LB_Empty;
            }
            if (division.DIV_FG_TYPE_LICENCE == null)
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Error_DIV_FG_TYPE_LICENCE_Empty;
            }
            if (division.DIV_FG_SEXE == null)
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Error_DIV_FG_SEXE_Empty;
            }
            // A letter code is required only for criterium divisions.
            if (string.IsNullOrWhiteSpace(division.DIV_CD_LETTRE) && IsCriterium)
            {
                
               isValid = false;
               msgErreur += "\n" + MiteroRes.Error_DIV_FG_CD_LETTRE_Empty;


            }
            // The pattern also accepts an empty text, so this check only rejects non-letter
            // characters. It reads the text box directly, not the division field.
            if (division.DIV_CD_LETTRE != null && !Regex.IsMatch(TbCodeLettre.Text, "^[a-zA-Z]*$"))
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.error_code_lettre;
            }
            // The comparison uses the bound values, while the numeric parse checks below read the
            // raw text of the boxes.
            if (division.DIV_NB_POINT_MAX < division.DIV_NB_POINT_MIN)
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Error_NB_POINT_Error;
            }
            decimal num;
            if (!decimal.TryParse(TbNbPtMin.Text, out num))
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Error_point_min_different_de_numerique;
            }
            if (!decimal.TryParse(TbNbPtMax.Text, out num))
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Error_point_max_different_de_numerique;
            }
            if (division.DIV_NB_POINT_MIN < 0)
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Error_point_min_inf_0;
            }
            if (division.DIV_NB_POINT_MAX < 0)
            {
                isValid = false;
                msgErreur += "\n" + MiteroRes.Error_point_max_inf_0;
            }
            if (isValid)
            {
                return WorkDoneNoData.OK;
            }
            else
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.Error, msgErreur);
            }

        }
        /// <summary>
        /// Closes the popup only when both validation and saving succeed; otherwise the matching
        /// message is shown and the form stays open.
        /// </summary>
        private void Enregistrer_Click(object sender, RoutedEventArgs e)
        {
            var resultWork = IsValid();
            if (resultWork.IsOk)
            {

                var resultWork2 = Save();
                if (resultWork2.IsOk)
                {
                    e.Handled = true;
                    Close();
                }
                else
                {
                    MessageBox.Show(resultWork2.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            else
            {
                MessageBox.Show(resultWork.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);

            }
        }

        public void Print()
        {
            
        }


        /// <summary>
        /// The sender's selected value is compared with the criterium flag after trimming and
        /// upper-casing both, and the event list and control states are then rebuilt for that mode.
        /// </summary>
        private void cbtypeepreuve_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var Type = sender as ComboBox;
            if(Type != null && Type.SelectedValue != null )
            {
                var iscriterium = (Type.SelectedValue.ToString().Trim().ToUpper().Equals(Constant.FG_epreuve_CRITERIUM.Trim().ToUpper())) ? true : false;
                IsCriterium = iscriterium;
                FillComponents();
                ManageContent();
            }
            e.Handled = true;
        }
        private void cbepreuve_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
            ManageContent();
        }
        private void addepreuve_Click(object sender, RoutedEventArgs e)
        {
            Ficheepreuve fdiv = new Ficheepreuve();
            fdiv.currentMiteroParent = this;
            // A null key opens the event form in creation mode; it calls back into
            // AddItemsToCbepreuve through currentMiteroParent.
            fdiv.Opened(null);
            fdiv.Owner = Application.Current.MainWindow;
            fdiv.ShowDialog();
        }

        /// <summary>
        /// The command parameter, when present, is parsed as the event ID. The event form gets this
        /// window as its parent so it can update the combo entry.
        /// </summary>
        private void UpdateepreuveCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BeanKey beanKeyepreuve = new BeanKey();
            beanKeyepreuve.IsNew = false;
            if (e.Parameter != null) beanKeyepreuve.ID = long.Parse(e.Parameter.ToString());
            beanKeyepreuve.BeanType = EnumBeanType.BEAN_EPREUVE;
            BeanKey beanKey = beanKeyepreuve;
            if (cbepreuve.SelectedItem == null)
            {
                MessageBox.Show(MiteroRes.Erreur_Allepreuve_Vide, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);

            }
            else
            {
                Ficheepreuve ficheepreuve = new Ficheepreuve();
                ficheepreuve.currentMiteroParent = this;
                ficheepreuve.Opened(beanKey);
                ficheepreuve.ShowDialog();
            }

            e.Handled = true;
        }
        /// <summary>
        /// The event fetched and deleted is the one given by division.EPRV_ID, while the combo
        /// entry removed on success is the current selection. When the lookup fails, nothing is
        /// shown.
        /// </summary>
        private void deleteepreuve_Click(object sender, RoutedEventArgs e)
        {
            if (cbepreuve.SelectedItem == null)
            {
                MessageBox.Show(MiteroRes.Erreur_Allepreuve_Vide, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {  

                MessageBoxResult result = MessageBox.Show(MiteroRes.Delete_epreuve, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        var resultWork = divisionService.GetepreuveById(DbContext, division.EPRV_ID);

                        if (resultWork.IsOk)
                        {
                            var resultDelete = divisionService.Deleteepreuve(DbContext, resultWork.Data, true);
                            if (resultDelete.IsOk)
                                CbepreuveItemsSource.Remove(cbepreuve.SelectedItem as ComboBoxItem);
                            else
                                MessageBox.Show(resultDelete.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                        }

                    }
                    catch(Exception err) 
                    {
                        MessageBox.Show(err.Message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    }

                }
            }
        }
        /// <summary>
        /// Sets every category row's flag, then refreshes the grid so the rows show the new values.
        /// </summary>
        private void SelectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (AllCategorie != null)
            {
                foreach (var item in AllCategorie)
                {
                    item.IsSelected = true;
                }
                DataGridCategorie.Items.Refresh();
            }
            e.Handled = true;
        }
        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (AllCategorie != null)
            {
                foreach (var item in AllCategorie)
                {
                    item.IsSelected = false;
                }
                DataGridCategorie.Items.Refresh();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Only warns, without changing the date. The check runs only while the window is active
        /// and the division is modified or detached, which skips date changes made while the form
        /// loads. A date that dateTourIsHorsSaison reports as out of season triggers the warning.
        /// </summary>
        private void TbDateDutour_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker dateDutourPicker = IsActive && division != null
                && (division.EntityState == EntityState.Modified || division.EntityState == EntityState.Detached)
                && sender is DatePicker ? sender as DatePicker : null;

            if (dateDutourPicker != null)
            {
                DateTime? dateTour = dateDutourPicker.SelectedDate;
                bool isDateHorsSaison = dateTour.HasValue && divisionService.dateTourIsHorsSaison(dateTour.Value);
                if (isDateHorsSaison)
                {
                    System.Windows.MessageBox.Show(MiteroRes.msgWarningDateTour, MiteroRes.MessageBox_Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                }
            }
        }

    }
}
