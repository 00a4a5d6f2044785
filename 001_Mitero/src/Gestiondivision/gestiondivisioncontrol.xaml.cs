/*
 * Hosts one division tableau and shows one of several sub-forms at a time in
 * GestiondivisionContent, chosen by an index from FicheMenuTypeOfDivision. Opened loads the
 * tableau by key and shows index 0. SwitchdivisionControl asks the current sub-form to close, then
 * reuses a cached form or creates one, and hands it the shared tableau, DbContext and BeanKey
 * before calling Opened and Shown. Shown, OnClosing, Print and Save are forwarded to the current
 * sub-form. A 50 ms timer that runs while the control is loaded keeps the tableau label current
 * and turns the save button red while the sub-form has pending changes.
 */
using Mitero.Properties;
using Mitero.UI.Component;
using Mitero.UI.Converter;
using Mitero.UI.Custom;
using Mitero.UI.Helpers;
using Mitero.UI.Interface;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;


namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Interaction logic for gestiondivisioncontrol.xaml
    /// </summary>
    public partial class GestiondivisionControl : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Index of the sub-form now shown; Refresh compares it with FicheMenuTypeOfDivision
        /// values.
        /// </summary>
        public int CurrentIndex { get; set; }
        /// <summary>
        /// Tableau shared by every sub-form; SwitchdivisionControl assigns it to the chosen form
        /// each time.
        /// </summary>
        public tableau tableau { get; set; }
        public GenericDocument CurrentContent { get; set; }
        /// <summary>
        /// Each sub-form is created on first use and cached, so switching back to it reuses the
        /// same instance.
        /// </summary>
        private inscriptionForm inscriptionForm { get; set; }
        private pouleForm pouleForm { get; set; }
        private ResultatForm ResultatForm { get; set; }
        private OrgatableauForm OrgatableauForm { get; set; }
        private SaisietableauForm SaisietableauForm { get; set; }
        private classementForm classementForm { get; set; }
        private partieSeuleForm partieSeuleForm { get; set; }
        /// <summary>
        /// A Windows Forms timer raises Tick through the UI message loop, which lets MyTimer_Tick
        /// touch WPF controls directly.
        /// </summary>
        private System.Windows.Forms.Timer myTimer;
        public GestiondivisionControl()
        {
            InitializeComponent();
            this.Unloaded += ControlGestiondivision_Unloaded;
        }

        private void ControlGestiondivision_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stopping the timer on unload halts the polling; Loaded restarts the same instance.
            myTimer?.Stop();
        }

        public override Brush TabColor
        {
            get
            {
                // The colour code comes from the first pot_tableau entry; a missing tableau, list
                // or entry yields a null code for the converter.
                var code = tableau?.pot_tableau?.FirstOrDefault()?.POTTAB_CODE_COULEUR;
                var converter = new StringToBrushConverter();
                return converter.Convert(code, typeof(Brush), null, System.Globalization.CultureInfo.InvariantCulture) as Brush;
            }
        }

        #region Interface Implementation
        public string GetTitle()
        {
            // A blank division label falls back to the tableau alias, and the code expects tour,
            // division and epreuve to be loaded.
            var titlePrefix = !string.IsNullOrWhiteSpace(tableau.tour.division.DIV_LB) ? tableau.tour.division.DIV_LB : tableau.TAB_ALIAS;
            if (tableau.tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM)
            {
                // For a criterium, alias "A" with tour 2 and group 3 becomes "A-T2-GR3".
                titlePrefix += string.Format("-T{0}-GR{1}", tableau.tour.TOUR_NM, tableau.TAB_NB_GROUPE);
            }
            return string.Format(tableau.tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM ? Mitero.Properties.MiteroRes.Fiche_Groupe : Mitero.Properties.MiteroRes.Fiche_division, titlePrefix);
        }

        public void Opened(BeanKey beanKey)
        {
            if (beanKey != null)
            {
                this.BeanKey = beanKey;
                CurrentIndex = 0;
                // Loading uses the DbContext already on this control, so it must be set before
                // Opened is called.
                var res = divisionService.GettableauById(this.DbContext, beanKey.ID);
                if (res.IsOk)
                {
                    this.tableau = res.Data;
                }
                else
                {
                    MessageBox.Show(res.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(res.ErrorMessage);
                    // After a failed load an empty tableau stands in, so the sub-forms still
                    // receive a non-null tableau.
                    this.tableau = new tableau();
                }

                // The first sub-form (index 0) is opened with the same key as this control.
                SwitchdivisionControl(CurrentIndex);
            }
            else
            {
                this.tableau = new tableau();
            }
            ManageContent();
            this.DataContext = tableau;
        }

        public void Shown()
        {
            (this.CurrentContent as IFicheTemplateControl).Shown();
        }

        public bool OnClosing()
        {
            return (this.CurrentContent as IFicheTemplateControl).OnClosing();
        }

        public bool HasPendingChanges()
        {
            // Pending state belongs to the sub-forms; the timer asks CurrentContent instead of
            // this method.
            return false;
        }

        public WorkDoneNoData IsValid()
        {
            return WorkDoneNoData.OK;
        }

        public void FillComponents()
        {
        }

        public void ManageContent()
        {
        }

        public void Print()
        {
            (this.CurrentContent as IFicheTemplateControl).Print();
        }

        public WorkDoneNoData Save()
        {
            return (this.CurrentContent as IFicheTemplateControl).Save();
        }

        #endregion

        public bool SwitchdivisionControl(int index)
        {
            bool OnClosingContent = true;
            // The current sub-form may refuse to close, for example when the user cancels an
            // unsaved-changes prompt; the switch is then abandoned and false returned.
            if (this.CurrentContent != null)
            {
                OnClosingContent = (this.CurrentContent as IDocument).OnClosing();
            }
            if (OnClosingContent)
            {

                switch (index)
                {
                    case (int)FicheMenuTypeOfDivision.Inscription:
                        if (this.inscriptionForm == null)
                        {
                            this.inscriptionForm = new inscriptionForm();
                        }
                        this.inscriptionForm.tableau = this.tableau;
                        this.CurrentContent = this.inscriptionForm;
                        NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case (int)FicheMenuTypeOfDivision.Poule:
                        if (this.pouleForm == null)
                        {
                            this.pouleForm = new pouleForm();
                        }
                        this.pouleForm.tableau = this.tableau;
                        this.CurrentContent = this.pouleForm;
                        NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case (int)FicheMenuTypeOfDivision.Resultat:
                        if (this.ResultatForm == null)
                        {
                            // The result form receives the pool navigation bar at creation, and
                            // only this case makes that bar visible.
                            this.ResultatForm = new ResultatForm(this.NavBarpoule);
                        }
                        this.ResultatForm.tableau = this.tableau;
                        this.CurrentContent = this.ResultatForm;
                        NavBarpoule.Visibility = Visibility.Visible;
                        break;
                    case (int)FicheMenuTypeOfDivision.Organigramme:
                        if (this.OrgatableauForm == null)
                        {
                            this.OrgatableauForm = new OrgatableauForm();
                        }
                        this.OrgatableauForm.tableau = this.tableau;
                        this.CurrentContent = this.OrgatableauForm;
                        NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case (int)FicheMenuTypeOfDivision.Saisieorg:
                        if (this.SaisietableauForm == null)
                        {
                            this.SaisietableauForm = new SaisietableauForm();
                        }
                        this.SaisietableauForm.tableau = this.tableau;
                        this.CurrentContent = this.SaisietableauForm;
                        NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case (int)FicheMenuTypeOfDivision.Classement:
                        if (this.classementForm == null)
                        {
                            this.classementForm = new classementForm();
                        }
                        this.classementForm.tableau = this.tableau;
                        this.CurrentContent = this.classementForm;
                        NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case (int)FicheMenuTypeOfDivision.PartieSeule:
                        if (this.partieSeuleForm == null)
                        {
                            this.partieSeuleForm = new partieSeuleForm();
                        }
                        this.partieSeuleForm.tableau = this.tableau;
                        this.CurrentContent = this.partieSeuleForm;
                        NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                }
                // An index with no matching case leaves the previous sub-form in CurrentContent,
                // and it is reopened below under the new index.
                this.CurrentContent.DbContext = this.DbContext;
                GestiondivisionContent.Content = this.CurrentContent;
                CurrentIndex = index;
                var control = this.CurrentContent as IFicheTemplateControl as IDocument;
                // Each sub-form is reopened on every switch with this control's key, so it reloads
                // its data against the shared tableau.
                control.Opened(this.BeanKey);
                control.Shown();
            }
            return OnClosingContent;
        }

        /// <summary>
        /// Closes the tour of the division
        /// </summary>
        public WorkDoneNoData Enclose()
        {
            WorkDoneNoData res = null;
            // The closure flag is set on the loaded tour before saving, and it stays set in memory
            // even when Savetour fails.
            tableau.tour.TOUR_BL_CLOTURE = (short)1;
            var result = divisionService.Savetour(this.DbContext, tableau.tour, true);
            if (result.IsOk)
            {
                res = WorkDoneNoData.OK;
            }
            else
            {
                res = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, result.ErrorMessage);
                App.Logger.Error(result.ErrorMessage);
            }
            return res;
        }

        private void BtnSaveGestiondivision_Click(object sender, RoutedEventArgs e)
        {
            var res = Save();
            if (!res.IsOk)
            {
                MessageBox.Show(res.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The click is marked handled whether or not the save succeeded.
            e.Handled = true;
        }

        public void Refresh()
        {
            // Only the inscription, result and organigram-entry sub-forms have a refresh; other
            // indices do nothing.
            if (this.CurrentIndex == (int)FicheMenuTypeOfDivision.Inscription)
            {
                (this.CurrentContent as inscriptionForm).Refresh();
            }
            else if (this.CurrentIndex == (int)FicheMenuTypeOfDivision.Resultat)
            {
                (this.CurrentContent as ResultatForm).Refresh();
            }
            else if (this.CurrentIndex == (int)FicheMenuTypeOfDivision.Saisieorg)
            {
                (this.CurrentContent as SaisietableauForm).Refresh();
            }
        }

        private void ControlGestiondivision_Loaded(object sender, RoutedEventArgs e)
        {
            // The timer is created once and reused across later Loaded events, so the Tick handler
            // is attached only once.
            if (myTimer == null)
            {
                myTimer = new System.Windows.Forms.Timer();
                myTimer.Tick += new EventHandler(MyTimer_Tick);
                myTimer.Interval = 50;
            }
            myTimer.Start();
        }

        private void MyTimer_Tick(object sender, EventArgs e)
        {
            if (tableau != null && tableau.tableau_ref != null)
            {
                // The tableau_ref label is polled every tick so that changes made by sub-forms
                // show up without an explicit notification.
                TbkTableau.Text = tableau.tableau_ref.TABREF_LB;
            }

            // The null-conditional makes a missing sub-form compare as false, so no red state
            // appears before the first switch.
            if ((this.CurrentContent as IFicheTemplateControl)?.HasPendingChanges() == true)
            {
                BtnSaveGestiondivision.Background = Brushes.Red;
            }
            else if (BtnSaveGestiondivision.Background == Brushes.Red)
            {
                // The default background is taken from the first setter of the application's
                // implicit Button style, which must hold a LinearGradientBrush for this cast to
                // yield a brush.
                var resourceDictionary = Application.Current.TryFindResource(typeof(Button)) as Style;
                var setter = resourceDictionary.Setters[0] as Setter;
                var rect = setter.Value as LinearGradientBrush;
                BtnSaveGestiondivision.Background = rect;
            }
        }

        private void TbkTableau_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
