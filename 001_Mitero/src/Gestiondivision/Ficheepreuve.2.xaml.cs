/*
 * Shows a popup that creates or edits one epreuve record, then pushes the saved record back into
 * the parent division form's epreuve list. Opened loads the record by key, or builds a new one
 * with local defaults, then binds it as the DataContext. The save button and OnClosing both run
 * IsValid before Save. Save persists through divisionService, updates the parent's list, clears
 * the key's modified flag and closes the popup. IsClosing and BeanKey.IsModified are the state
 * these steps share.
 */
using Mitero.UI.Interface;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadaVan;
using QuadaVan.Models;
using QuadaVan.Commons;
using QuadaVan.Services;
using QuadaVan.Models.Bean;
using Mitero.UI.Custom;
using Mitero.Properties;

namespace Mitero.Gestiondivision
{
    public partial class Ficheepreuve : GenericPopup, IFicheTemplateControl, IDocument
    {
        /// <summary>
        /// Entity being edited; once Opened binds it as the DataContext, form edits write into it
        /// directly and Save persists this same object.
        /// </summary>
        private epreuve currentEpreuve { get; set; }

        /// <summary>
        /// Parent form whose epreuve list is updated after a successful save, so it must be set
        /// before Save runs.
        /// </summary>
        public FichedivisionForm currentMiteroParent { get; set; }

        /// <summary>
        /// Set in Opened and read by Save to choose between adding the epreuve to the parent's list
        /// and updating the existing entry.
        /// </summary>
        private bool IsCreating { get; set; }
        /// <summary>
        /// Set by OnClosing so that Save, called during closing, does not call Close again on a
        /// popup that is already closing.
        /// </summary>
        private bool IsClosing { get; set; }

        public Ficheepreuve()
        {
            InitializeComponent();
        }

        public void Opened(BeanKey beanKey)
        {
            this.DbContext = ContextManager.GetDbContext();
            this.BeanKey = beanKey;

            // Starts as a creation; a non-null key switches to editing an existing record.
            this.IsCreating = true;
            if (this.BeanKey != null)
            {
                this.IsCreating = false;
                WorkDone<epreuve> wd = divisionService.GetepreuveById(this.DbContext, this.BeanKey.ID);
                if (wd.IsOk)
                {
                    this.currentEpreuve = wd.Data;
                }
                else
                {
                    // On load failure the popup is disabled and the method returns before
                    // FillComponents and binding, so no DataContext or events are set.
                    App.Logger.Error(wd.ErrorMessage);
                    MessageBox.Show(wd.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    this.IsEnabled = false;
                    return;
                }
            }
            else
            {
                this.IsCreating = true;
                this.currentEpreuve = new epreuve();
                // A new epreuve defaults to the local code and the local organisation text.
                this.currentEpreuve.EPRV_CD = Constant.EPRV_CODE_LOCAL; // par defaut c'est local
                this.Tborganisme.Text = Constant.EPRV_ORGA_LOCAL; // par defaut c'est local
                // A new key flagged IsNew gives HasPendingChanges, GetTitle and Save a non-null
                // BeanKey to work with.
                this.BeanKey = new BeanKey() { IsNew = true, BeanType = EnumBeanType.epreuve };
            }
            // Components are filled and content managed before the DataContext is set, and events
            // are connected last, on the same entity that was bound.
            FillComponents();
            // Binds
            this.ManageContent();
            this.DataContext = this.currentEpreuve;
            // Connect Events
            this.BindEventsEntity(this.currentEpreuve);
        }

        public string GetTitle()
        {
            // A non-zero key ID gives the modification title followed by the epreuve label; any
            // other ID gives the creation title.
            string titre = this.BeanKey.ID != 0 ? Mitero.Properties.MiteroRes.Modification_epreuve + " " + this.currentEpreuve?.EPRV_LB : Mitero.Properties.MiteroRes.Creation_epreuve;
            return titre;
        }

        #region Action

        private void Enregistrer_Click(object sender, RoutedEventArgs e)
        {
            // Validation failures are shown as information and leave the popup open; only a valid
            // form goes on to Save, which closes the popup itself on success.
            WorkDoneNoData isvalid = this.IsValid();
            if (isvalid.IsOk)
            {
                WorkDoneNoData result = this.Save();
                if (!result.IsOk)
                {
                    MessageBox.Show(result.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                e.Handled = true;
            }
            else
            {

                MessageBox.Show(isvalid.ErrorMessage, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Collects every failure, each on its own line, rather than stopping at the first. Only
        /// null counts as missing, so an empty label passes. The short label must be at most 5
        /// characters: "ABCDE" passes, while "ABCDEF" (6) fails.
        /// </summary>
        public WorkDoneNoData IsValid()
        {
            bool isValid = true;
            string message = "";
            if (this.currentEpreuve.EPRV_LB == null)
            {
                isValid = false;
                message += "\n" + Mitero.Properties.MiteroRes.Error_eprv_LB_Empty;
            }
            if (this.currentEpreuve.EPRV_LB_COURT == null)
            {
                isValid = false;
                message += "\n" + Mitero.Properties.MiteroRes.Error_eprv_LB_Court_Empty;
            }

            if (this.currentEpreuve.EPRV_LB_COURT != null && this.currentEpreuve.EPRV_LB_COURT.Count() > 5)
            {
                isValid = false;
                message += "\n" + Mitero.Properties.MiteroRes.Error_eprv_LB_Court_Error;
            }

            return isValid ? WorkDoneNoData.OK : WorkDoneNoData.BuildError(WorkDoneStatus.Fail, message);
        }

        public WorkDoneNoData Save()
        {

            // The main window shows a wait cursor during the save and is set back to the arrow on
            // both the success and failure paths.
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            WorkDoneNoData saveResult = divisionService.Saveepreuve(this.DbContext, this.currentEpreuve);
            WorkDoneNoData result;
            if (saveResult.IsOk)
            {
                // IsCreating picks add or update on the parent's list, so a new epreuve is not
                // updated before it exists there.
                if (this.IsCreating)
                {
                    this.currentMiteroParent.AddItemsToCbepreuve(this.currentEpreuve);
                }
                else
                {
                    this.currentMiteroParent.UpdateItemsToCbepreuve(this.currentEpreuve);
                }
                // Clearing the flag makes HasPendingChanges false, so closing after a save does
                // not prompt again.
                this.BeanKey.IsModified = false;
                if (!this.IsClosing)
                {
                    Close();
                }
                result = WorkDoneNoData.OK;
            }
            else
            {
                result = WorkDoneNoData.BuildError(WorkDoneStatus.Fail, saveResult.ErrorMessage);
                App.Logger.Error(saveResult.ErrorMessage);
            }
            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            return result;
        }

        #endregion Action

        #region IFicheTemplateControl

        /// <summary>
        /// Returns true when the popup may close. IsClosing is set first so a save made from here
        /// does not close the popup a second time.
        /// </summary>
        public bool OnClosing()
        {
            this.IsClosing = true;
            if (this.HasPendingChanges())
            {
                MessageBoxResult result = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (result)
                {
                    // Yes validates and saves; closing goes ahead only if both succeed, and
                    // otherwise the error is shown and the popup stays open.
                    case MessageBoxResult.Yes:
                        WorkDoneNoData isvalid = this.IsValid();
                        if (isvalid.IsOk)
                        {
                            WorkDoneNoData saveresult = this.Save();
                            if (saveresult.IsOk)
                            {
                                return true;
                            }
                            else
                            {

                                MessageBox.Show(saveresult.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                return false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(isvalid.ErrorMessage, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                    // Cancel keeps the popup open. No matches no case and falls through to the
                    // lines below, which drop the changes and allow the close.
                    case MessageBoxResult.Cancel:
                        return false;
                }
            }
            this.BeanKey.IsModified = false;
            return true;
        }

        public bool HasPendingChanges()
        {
            // Pending changes are tracked only through the key's IsModified flag; nothing here
            // compares field values.
            return this.BeanKey.IsModified;
        }

        public void FillComponents()
        {
        }

        public void ManageContent()
        {
        }

        public void Shown()
        {

        }

        #endregion IFicheTemplateControl

        #region Impression

        public void Print()
        {
        }

        #endregion Impression
    }
}
