/*
 * Hosts the views for managing one tableau (registration, poules, results, table and referee
 * assignment, entry, ranking, single match) and swaps them in one content area. Opened loads the
 * tableau and shows the first view. SwitchdivisionControl asks the current view's OnClosing before
 * replacing it, then creates the target view once, gives it the shared tableau and DbContext, and
 * opens and shows it with the container's key. Shown, OnClosing, Print and Save are passed to the
 * current view. A 50 ms timer turns the save button red while that view has pending changes.
 */
using Mitero.Properties;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour GestiondivisionControl.xaml
    /// </summary>
    public partial class GestiondivisionControl : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Index of the displayed view, using the same values as the cases in
        /// SwitchdivisionControl; Refresh casts CurrentContent according to this value, so the two
        /// are always set together.
        /// </summary>
        public int CurrentIndex { get; set; }
        /// <summary>
        /// Tableau loaded in Opened and handed to every view; GetTitle reads its tour, division and
        /// epreuve.
        /// </summary>
        public tableau tableau { get; set; }
        /// <summary>
        /// View currently placed in GestiondivisionContent; the delegating document methods and the
        /// timer act on it.
        /// </summary>
        public GenericDocument CurrentContent { get; set; }

        #region variable

        /// <summary>
        /// Each view is created on first use and kept afterwards, so switching back reuses the same
        /// instance with its state.
        /// </summary>
        inscriptionForm inscriptionForm { get; set; }
        pouleForm pouleForm { get; set; }
        ResultatForm ResultatForm { get; set; }
        OrgatableauForm OrgatableauForm { get; set; }
        SaisietableauForm SaisietableauForm { get; set; }
        classementForm classementForm { get; set; }
        partieSeuleForm partieSeuleForm { get; set; }


        #endregion

        /// <summary>
        /// Windows Forms timer that ticks on the UI thread, so its handler can update WPF controls
        /// directly; created once on Loaded and stopped on Unloaded.
        /// </summary>
        private System.Windows.Forms.Timer MyTimer;

        public GestiondivisionControl()
        {
            InitializeComponent();
            this.Unloaded += GestiondivisionControl_Unloaded;
        }

        private void GestiondivisionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stopping on Unloaded keeps the timer from polling a view that is no longer shown;
            // Loaded starts the same timer again.
            if (this.MyTimer != null)
            {
                this.MyTimer.Stop();
            }
        }
        #region Document

        public string GetTitle()
        {
            
            // The division label is used when it is not blank, and otherwise the tableau alias.
            string desFiche=!string.IsNullOrWhiteSpace(tableau.tour.division.DIV_LB)? tableau.tour.division.DIV_LB: tableau.TAB_ALIAS;
            // For a criterium the tour and group numbers are appended: label "Open", TOUR_NM 2 and
            // TAB_NB_GROUPE 3 give "Open-T2-GR3", formatted into the group title instead of the
            // division title.
            if(tableau.tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM)
            {
                desFiche += String.Format("-T{0}-GR{1}", tableau.tour.TOUR_NM, tableau.TAB_NB_GROUPE);
            }
            string titre = String.Format(tableau.tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM ? Mitero.Properties.MiteroRes.Fiche_Groupe: Mitero.Properties.MiteroRes.Fiche_division, desFiche);
            return titre;
        }

        public void Opened(BeanKey beanKey)
        {
            if (beanKey != null)
            {
                this.BeanKey = beanKey;
                this.CurrentIndex = 0;
                // Tour
                WorkDone<tableau> wd = divisionService.GettableauById(this.DbContext, beanKey.ID);
                // If the load fails, an empty tableau is used after the error is shown, and the
                // first view still opens on it.
                if (wd.IsOk)
                {
                    this.tableau = wd.Data;
                }
                else
                {
                    MessageBox.Show(wd.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(wd.ErrorMessage);
                    this.tableau = new tableau();
                }
                // Index 0 opens the registration view first.
                this.SwitchdivisionControl(this.CurrentIndex);
            }
            else
            {
                this.tableau = new tableau();
            }

            this.ManageContent();
            this.DataContext = this.tableau;
        }

        /// <summary>
        /// Shown, OnClosing, Print and Save are passed to whichever view is current, so the result
        /// depends on that view.
        /// </summary>
        public void Shown()
        {
            IFicheTemplateControl fiche = this.CurrentContent as IFicheTemplateControl;
            fiche.Shown();
        }

        public bool OnClosing()
        {
            IFicheTemplateControl fiche = this.CurrentContent as IFicheTemplateControl;
            return fiche.OnClosing();
        }

        public bool HasPendingChanges()
        {
            // Always false; the pending state the timer shows comes from the current view's own
            // HasPendingChanges.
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
            IFicheTemplateControl fiche = this.CurrentContent as IFicheTemplateControl;
            fiche.Print();
        }

        public WorkDoneNoData Save()
        {
            IFicheTemplateControl fiche = this.CurrentContent as IFicheTemplateControl;
            WorkDoneNoData result = fiche.Save();

            return result;
        }

        #endregion
        /// <summary>
        /// change view
        /// </summary>
        /// <param name="index"></param>
        public bool SwitchdivisionControl(int index)
        {
            // Gestion si on change de view est-ce que les changements de la vue courante sont sauvés.
            // Tout doit être sauvé donc on demande la confirmation du close pour la vue encours qui gére les pré-requit. 
            bool canClose = true;
            if (this.CurrentContent != null)
            {
                // If the current view refuses to close (save failed, validation failed or the user
                // cancelled), nothing changes and false is returned.
                canClose = ((IDocument)this.CurrentContent).OnClosing();
            }
            if (canClose)
            {

                switch (index)
                {

                    case 0: // inscription

                        if (this.inscriptionForm == null)
                        {
                            this.inscriptionForm = new inscriptionForm();
                        }
                        // Each view is given the current tableau again on every switch, so a
                        // reused instance works on the tableau now loaded.
                        this.inscriptionForm.tableau = this.tableau;

                        this.CurrentContent = this.inscriptionForm;
                        this.NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case 1: // poule
                        if (this.pouleForm == null)
                        {
                            this.pouleForm = new pouleForm();
                        }
                        this.pouleForm.tableau = this.tableau;

                        this.CurrentContent = this.pouleForm;
                        this.NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case 2: // Résultat
                        if (this.ResultatForm == null)
                        {
                            // Only the results view receives NavBarpoule, and it is the only case
                            // that makes that bar visible.
                            this.ResultatForm = new ResultatForm(this.NavBarpoule);
                        }
                        this.ResultatForm.tableau = this.tableau;

                        this.CurrentContent = this.ResultatForm;
                        this.NavBarpoule.Visibility = Visibility.Visible;
                        break;
                    case 3: // Affectation table et arbitre
                        if (this.OrgatableauForm == null)
                        {
                            this.OrgatableauForm = new OrgatableauForm();
                        }
                        this.OrgatableauForm.tableau = this.tableau;

                        this.CurrentContent = this.OrgatableauForm;
                        this.NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case 4: // Saisie
                        if (this.SaisietableauForm == null)
                        {
                            this.SaisietableauForm = new SaisietableauForm();
                        }
                        this.SaisietableauForm.tableau = this.tableau;
                        this.CurrentContent = this.SaisietableauForm;
                        this.NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case 5: // classement
                        if (this.classementForm == null)
                        {
                            this.classementForm = new classementForm();
                        }
                        this.classementForm.tableau = this.tableau;

                        this.CurrentContent = this.classementForm;
                        this.NavBarpoule.Visibility = Visibility.Collapsed;
                        break;
                    case 6: // partieseule
                        if (this.partieSeuleForm == null)
                        {
                            this.partieSeuleForm = new partieSeuleForm();
                        }
                        this.partieSeuleForm.tableau = this.tableau;

                        this.CurrentContent = this.partieSeuleForm;
                        this.NavBarpoule.Visibility = Visibility.Collapsed;
                        break;

                }

                // The DbContext is shared with the view before Opened runs, so the view loads
                // through the container's context.
                this.CurrentContent.DbContext = this.DbContext;
                this.GestiondivisionContent.Content = this.CurrentContent;
                // CurrentIndex is updated only after a successful switch, so it keeps matching
                // CurrentContent.
                this.CurrentIndex = index;
                IFicheTemplateControl fiche = this.CurrentContent as IFicheTemplateControl;
                // Each switch reopens the view with the container's key and shows it, even when
                // the instance is being reused.
                fiche.Opened(this.BeanKey);
                fiche.Shown();
            }
            return canClose;
        }
        public WorkDoneNoData Enclose()
        {
            WorkDoneNoData result = null;
            // The tour is flagged closed (1) in memory before saving, and the saved tour carries
            // that flag.
            this.tableau.tour.TOUR_BL_CLOTURE = (Int16)1;
            WorkDoneNoData retourSave = divisionService.Savetour(this.DbContext, this.tableau.tour, true);

            if (retourSave.IsOk)
            {
                result = WorkDoneNoData.OK;
            }
            else
            {
                result = WorkDoneNoData.BuildError(WorkDoneStatus.Fail, retourSave.ErrorMessage);
                App.Logger.Error(retourSave.ErrorMessage);
            }
            return result;
        }


        #region navigation
        private void BtnSaveGestiondivision_Click(object sender, RoutedEventArgs e)
        {
            // Saves through the current view and reports a failure as an error; the event is
            // marked handled in both cases.
            WorkDoneNoData result = this.Save();
            if (!result.IsOk)
            {
                MessageBox.Show(result.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            e.Handled = true;
        }
        #endregion navigation

        #region Refresh
        public void Refresh()
        {
            // Only the registration (0), results (2) and entry (4) views have a Refresh; for any
            // other index nothing happens.
            if (this.CurrentIndex == 0) // erreur dans l'inscription
            {
                ((inscriptionForm)this.CurrentContent).Refresh();
            }
            else if (this.CurrentIndex == 2)
            {
                ((ResultatForm)this.CurrentContent).Refresh();
            }
            else if (this.CurrentIndex == 4)
            {
                ((SaisietableauForm)this.CurrentContent).Refresh();
            }
        }
        #endregion

        private void ControlGestiondivision_Loaded(object sender, RoutedEventArgs e)
        {
            // The timer is created and wired only once, so reloading the control restarts it
            // without adding a second Tick handler.
            if (this.MyTimer == null)
            {
                this.MyTimer = new System.Windows.Forms.Timer();
                this.MyTimer.Interval = 50;
                this.MyTimer.Tick += new EventHandler(MyTimer_Tick);
            }
            this.MyTimer.Start(); 
        }
        private void MyTimer_Tick(object sender, EventArgs e)
        {
            // The tableau's reference label is copied into TbkTableau on each tick, once the
            // tableau and its reference are available.
            if (this.tableau != null && this.tableau.tableau_ref != null)
            {
                this.TbkTableau.Text = this.tableau.tableau_ref.TABREF_LB;
            }
            IFicheTemplateControl fiche = this.CurrentContent as IFicheTemplateControl;
            // Every 50 ms the current view's pending state decides the save button colour.
            bool hasPendingChanges = fiche.HasPendingChanges();
            if (hasPendingChanges)
            {
                this.BtnSaveGestiondivision.Background = Brushes.Red;
            }
            else
            {
                // The original background is restored only when the button is red, so an unchanged
                // view does not reset the brush on every tick.
                if (this.BtnSaveGestiondivision.Background == Brushes.Red)
                {
                    // The restored brush is the value of the first setter of the application's
                    // implicit Button style, read as a LinearGradientBrush.
                    Style BtnSaveGestiondivisionStyle = Application.Current.TryFindResource(typeof(Button)) as Style;
                    LinearGradientBrush BtnSaveGestiondivisionColor = (BtnSaveGestiondivisionStyle.Setters[0] as Setter).Value as LinearGradientBrush;
                    this.BtnSaveGestiondivision.Background = BtnSaveGestiondivisionColor;
                }
            }
        }

        private void TbkTableau_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
