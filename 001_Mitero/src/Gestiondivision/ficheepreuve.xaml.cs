/*
 * Drives a popup that creates or edits one epreuve record and passes the saved result back to a
 * parent division form. Opened picks the mode: it either loads the record by key or builds a new
 * one with local defaults, then binds it as the DataContext. Enregistrer_Click and OnClosing both
 * run IsValid before Save. Save writes through divisionService, then adds or updates the entry in
 * the parent's epreuve list and closes the popup. BeanKey.IsModified is the only pending-change
 * signal, and IsClosing stops Save from calling Close again when the save began inside OnClosing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mitero.UI.Interface;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Services;
using QuadaVan.Models.Bean;
using QuadaVan.Models;
using Mitero.Properties;
using Mitero.UI.Custom;
using System.Windows.Documents.DocumentStructures;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Interaction logic for ficheepreuve.xaml
    /// </summary>
    public partial class Ficheepreuve : GenericPopup, IFicheTemplateControl
    {
        /// <summary>
        /// Record being edited and the DataContext of the popup; it stays unset if loading fails in
        /// Opened.
        /// </summary>
        epreuve currentEpreuve { get; set; }
        /// <summary>
        /// Parent form that receives the saved record; it must be assigned before Save succeeds,
        /// since Save calls it unconditionally.
        /// </summary>
        public FichedivisionForm currentMiteroParent { get; set; }
        /// <summary>
        /// Chooses between AddItemsToCbepreuve and UpdateItemsToCbepreuve after a successful save.
        /// </summary>
        private bool IsCreating { get; set; }
        /// <summary>
        /// Set by OnClosing so that a Save reached from there skips its own Close call.
        /// </summary>
        private bool IsClosing { get; set; }
        public Ficheepreuve()
        {
            InitializeComponent();
        }
        #region Interface Implementation
        public void Opened(BeanKey beanKey)
        {
            DbContext = ContextManager.GetDbContext();
            this.BeanKey = beanKey;
            IsCreating = true;

            // A non-null key means edit mode, so the record is loaded by its ID; a null key means
            // creation.
            if (beanKey != null)
            {
                IsCreating = false;
                var res = divisionService.GetepreuveById(DbContext, beanKey.ID);
                if (res.IsOk)
                {
                    currentEpreuve = res.Data;
                }
                else
                {
                    App.Logger.Error(res.ErrorMessage);
                    MessageBox.Show(res.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    // On a failed load the popup is disabled and the method returns before
                    // binding, so no null record is ever bound.
                    this.IsEnabled = false;
                    return;
                }
            }
            else
            {
                IsCreating = true;
                currentEpreuve = new epreuve
                {
                    EPRV_CD = Constant.EPRV_CODE_LOCAL
                };
                Tborganisme.Text = Constant.EPRV_ORGA_LOCAL;
                // A fresh key is built for the new record so HasPendingChanges and Save have a
                // BeanKey to update.
                BeanKey = new BeanKey
                {
                    IsNew = true,
                    BeanType = EnumBeanType.epreuve
                };
            }
            FillComponents();
            ManageContent();

            this.DataContext = currentEpreuve;
            
            BindEventsEntity(currentEpreuve);
        }

        public string GetTitle()
        {
            // A non-zero ID gives the modification title with the record label appended; ID zero
            // gives the creation title.
            if (BeanKey.ID != 0)
            {
                return Mitero.Properties.MiteroRes.Modification_epreuve + " " + currentEpreuve?.EPRV_LB;
            }
            else
            {
                return Mitero.Properties.MiteroRes.Creation_epreuve;
            }
        }

        private void Enregistrer_Click(object sender, RoutedEventArgs e)
        {
            var res = IsValid();
            if (res.IsOk)
            {
                var result = Save();
                if (!result.IsOk)
                {
                    MessageBox.Show(result.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // The event is marked handled only when validation passed, whether or not the save
                // then succeeded.
                e.Handled = true;
            }
            else
            {
                MessageBox.Show(res.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public WorkDoneNoData IsValid()
        {
            // Despite its name, this flag means "no error found"; each failed check sets it to
            // false and appends one line to error.
            bool isNameFormEmpty = true;
            string error = "";
            // Only null is rejected here, so a non-null label of any length passes the first two
            // checks.
            if (currentEpreuve.EPRV_LB == null)
            {
                isNameFormEmpty = false;
                error += "\n" + Mitero.Properties.MiteroRes.Error_eprv_LB_Empty;
            }
            if (currentEpreuve.EPRV_LB_COURT == null)
            {
                isNameFormEmpty = false;
                error += "\n" + Mitero.Properties.MiteroRes.Error_eprv_LB_Court_Empty;
            }
            // Length is counted in characters: "ABCDE" passes, "ABCDEF" (6) fails; a null short
            // label gets only the empty-label message.
            if (currentEpreuve.EPRV_LB_COURT != null && currentEpreuve.EPRV_LB_COURT.Count() > 5)
            {
                isNameFormEmpty = false;
                error += "\n" + Mitero.Properties.MiteroRes.Error_eprv_LB_Court_Error;
            }
            if (isNameFormEmpty)
            {
                return WorkDoneNoData.OK;
            }
            else
            {
                // Each message starts with a newline, so two failures give "\nmsg1\nmsg2".
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, error);
            }
        }

        public WorkDoneNoData Save()
        {

            Application.Current.MainWindow.Cursor = Cursors.Wait;
            var result = divisionService.Saveepreuve(this.DbContext, currentEpreuve);
            WorkDoneNoData res;
            if (result.IsOk)
            {
                // IsCreating was fixed in Opened and tells the parent whether to add a new entry
                // or refresh an existing one.
                if (IsCreating)
                {
                    currentMiteroParent.AddItemsToCbepreuve(currentEpreuve);
                }
                else
                {
                    currentMiteroParent.UpdateItemsToCbepreuve(currentEpreuve);
                }

                // The modified flag is cleared only on success, so a failed save still counts as a
                // pending change.
                BeanKey.IsModified = false;

                if (!IsClosing)
                {
                    Close();
                }
                res = WorkDoneNoData.OK;
            }
            else
            {
                res = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, result.ErrorMessage);
                App.Logger.Error(result.ErrorMessage);
            }
            // The wait cursor set above is restored on both the success and failure paths.
            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            return res;
        }

        public bool OnClosing()
        {
            IsClosing = true;
            // With no pending changes, the popup closes at once without a prompt.
            if (HasPendingChanges())
            {
                var result = MessageBox.Show(Mitero.Properties.MiteroRes.Form_Modified, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                // Cancel keeps the popup open; No falls through to clear the flag and allow the
                // close; Yes validates and saves first.
                if (result != MessageBoxResult.Cancel)
                {
                    if (result == MessageBoxResult.Yes)
                    {
                        var res = IsValid();
                        if (res.IsOk)
                        {
                            var rescall = Save();
                            if (rescall.IsOk)
                            {
                                return true;
                            }
                            else
                            {
                                MessageBox.Show(rescall.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                return false;
                            }

                        }
                        else
                        {
                            MessageBox.Show(res.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                            // Invalid data blocks the close, so the user can correct it instead of
                            // losing the edits.
                            return false;
                        }

                    }
                }
                else
                {
                    return false;
                }
            }
            BeanKey.IsModified = false;
            return true;
        }
        #endregion
        public bool HasPendingChanges()
        {
            return BeanKey.IsModified;
        }

        /// <summary>
        /// These interface members do no work in this popup; Opened still calls the first two.
        /// </summary>
        public void FillComponents()
        {
        }

        public void ManageContent()
        {
        }

        public void Shown()
        {
        }

        public void Print()
        {
        }
    }
}
