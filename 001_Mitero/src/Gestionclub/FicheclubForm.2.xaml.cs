/*
 * Edits or displays a single club record inside a document form. Opened loads the club by key, or
 * creates a new one when no key is given, then sets the central flag, switches panels and makes
 * the club the DataContext. Shown then wires the save button. Save runs IsValid, persists the club
 * through clubService and calls Opened again with the returned key, so the form reloads from the
 * database. OnClosing and HasPendingChanges rely on BeanKey.IsModified, so Opened must run before
 * any other member because it sets both club and BeanKey.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.Properties;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mitero.Gestionclub
{
    /// <summary>
    /// Interaction logic for FicheclubForm.xaml
    /// </summary>
    public partial class FicheclubForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Static, so one counter is shared by every instance. GetTitle increments it on each call
        /// for a new record: the first call gives 1 and a second call on the same form gives 2.
        /// </summary>
        private static int CptNew = 1;

        private club club;
        /// <summary>
        /// Set by Opened to true only when the loaded club has CLUB_ID &gt; 0; ManageContent reads
        /// it to choose the read-only layout.
        /// </summary>
        private bool isCentral;


        public FicheclubForm()
        {
            InitializeComponent();
        }

        #region private functions

        private void BindEventsControl()
        {
            this.BtnSaveclub.Click += new RoutedEventHandler(this.BtnSaveclub_Click);
        }

        #endregion

        #region Implementation de l'interface

        public WorkDoneNoData Save()
        {
            App.Current.MainWindow.Cursor = Cursors.Wait;

            // Validation comes before any database write; on failure the combined message is
            // logged and returned, and nothing is saved.
            var wnd = IsValid();

            WorkDoneNoData wdnd;
            if (wnd.IsOk)
            {
                var wd = clubService.Saveclub(DbContext, this.club);
                if (wd.IsOk)
                {
                    wdnd = WorkDoneNoData.OK;
                    // Reloading through Opened re-reads the club, recomputes isCentral and the
                    // panel layout, and rebinds the DataContext. A saved club with CLUB_ID > 0
                    // therefore switches to the read-only view before the title is refreshed from
                    // the new key.
                    Opened(wd.Data);

                    RefreshTitle();
                }
                else
                {
                    wdnd = WorkDoneNoData.BuildError(WorkDoneStatus.INTERNAL, wd.ErrorMessage);
                }
            }
            else
            {
                wdnd = WorkDoneNoData.BuildError(WorkDoneStatus.INTERNAL, wnd.ErrorMessage);
                App.Logger.Error(wnd.ErrorMessage);
            }
            // Reached on the success path and on both error paths, so the wait cursor is cleared
            // either way.
            App.Current.MainWindow.Cursor = Cursors.Arrow;
            return wdnd;
        }

        public string GetTitle()
        {
            string name;

            if (this.BeanKey.IsNew)
            {
                name = String.Format(MiteroRes.Fiche_club_New, CptNew++);
            }
            else
            {
                name = String.Format(MiteroRes.Fiche_club, this.club.CLUB_LB_COURT);
            }
            return name;
        }

        public void Opened(BeanKey pBeanKey)
        {
            // A null key means a new record: the flag defaults to mixed and the form stays
            // editable.
            if (pBeanKey == null)
            {
                this.isCentral = false;

                this.BeanKey = new BeanKey()
                {
                    IsNew = true,
                    BeanType = EnumBeanType.club
                };

                this.club = new club();
                this.club.CLUB_FG = Constant.FG_club_MIXTE;
            }
            else
            {
                this.BeanKey = pBeanKey;

                WorkDone<club> wdclub = clubService.GetclubByID(DbContext, this.BeanKey.ID);
                if (wdclub.IsOk)
                {
                    //récupère la fiche
                    this.club = wdclub.Data;


                    if (this.club.CLUB_ID > 0)
                    {
                        this.isCentral = true;
                    }
                    else
                    {
                        this.isCentral = false;
                    }
                }
                else
                {
                    // On a failed load an empty club is still created, so ManageContent, event
                    // binding and the DataContext always receive an object; BeanKey keeps the key
                    // that was passed in.
                    this.club = new club();
                    MessageBox.Show(wdclub.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(wdclub.ErrorMessage);
                }
            }

            // Must run after isCentral is set, because it picks the visible panels from that flag.
            ManageContent();

            this.BindEventsEntity(this.club);

            this.DataContext = this.club;
        }

        public void Shown()
        {
            this.BindEventsControl();
        }

        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                var result = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                // Yes closes only if the save succeeds, and Cancel keeps the form open. No falls
                // through so that the modified flag is cleared before closing.
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        {
                            WorkDoneNoData wdnd = this.Save();
                            if (!wdnd.IsOk)
                            {
                                MessageBox.Show(wdnd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                return false;
                            }
                            else
                            {
                                return true;
                            }

                        }
                    case MessageBoxResult.Cancel: return false;
                }
            }

            this.BeanKey.IsModified = false;
            return true;
        }

        public bool HasPendingChanges()
        {
            return this.BeanKey.IsModified;
        }

        public WorkDoneNoData IsValid()
        {
            bool isValid = true;
            string msg = "";

            // Each failed check appends its own line to msg, so the user sees every problem at
            // once.
            if (string.IsNullOrWhiteSpace(this.club.CLUB_NM))
            {
                isValid = false;
                msg += "\n" + MiteroRes.Error_Nm_club_Empty;
            }
            else
            {
                // A failed lookup shows an error box but adds nothing to msg, so that alone does
                // not make validation fail.
                var wdtest = clubService.IsNumclubExist(this.DbContext, this.club.CLUB_NM, this.club.CLUB_ID);
                if (wdtest.IsOk)
                {
                    if (wdtest.Data)
                    {
                        msg += "\n" + MiteroRes.Error_Nm_club_Exist;
                    }
                }
                else
                {
                    MessageBox.Show(wdtest.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(wdtest.ErrorMessage);
                }
            }

            if (string.IsNullOrWhiteSpace(this.club.CLUB_LB_LONG))
            {
                isValid = false;
                msg += "\n" + MiteroRes.Error_Lb_Long_Empty;
            }

            if (string.IsNullOrWhiteSpace(this.club.CLUB_LB_COURT))
            {
                isValid = false;
                msg += "\n" + MiteroRes.Error_Lb_Court_Empty;
            }

            // The result depends only on whether msg is empty, so the duplicate-name message also
            // produces an error.
            if (String.IsNullOrEmpty(msg))
            {
                return WorkDoneNoData.OK;
            }
            else
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.INTERNAL, msg);
            }
        }

        public void FillComponents()
        {
        }

        public void ManageContent()
        {
            // Central clubs show only the SpVisu panel and hide the edit panel and the action
            // group, so they cannot be saved from this form.
            if (this.isCentral)
            {
                this.SpEdit.Visibility = Visibility.Collapsed;
                this.SpVisu.Visibility = Visibility.Visible;

                this.GbAction.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.SpEdit.Visibility = Visibility.Visible;
                this.SpVisu.Visibility = Visibility.Collapsed;

                this.GbAction.Visibility = Visibility.Visible;
            }
        }

        public void Print()
        {
        }

        #endregion

        #region evenement des controles

        private void BtnSaveclub_Click(object sender, RoutedEventArgs e)
        {
            // Save reports its own errors through its return value; this handler shows them, and
            // Handled stops the click from bubbling further.
            WorkDoneNoData wdnd = Save();
            if (!wdnd.IsOk)
            {
                MessageBox.Show(wdnd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            e.Handled = true;
        }

        #endregion
    }

}
