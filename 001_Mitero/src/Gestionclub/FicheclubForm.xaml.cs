using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using System;
using System.Windows;
using System.Windows.Input;

namespace Mitero.Gestionclub
{
    /// <summary>
    /// Logique d'interaction pour FicheclubForm.xaml
    /// </summary>
    public partial class FicheclubForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Static, so numbering is shared by every new-club form for the whole session. Each
        /// GetTitle call on a new club takes a number, so two calls for the same form give two
        /// numbers.
        /// </summary>
        private static int CptNew = 1;

        private club club;

        /// <summary>
        /// True when the loaded club has CLUB_ID &gt; 0. The form then shows the read-only panel
        /// and hides the save action.
        /// </summary>
        private bool isCentral;

        public FicheclubForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Abonnement aux événements propres aux controls graphiques
        /// </summary>
        private void BindEventsControl()
        {
            // Each call adds another subscription, so calling it twice would save twice per click.
            this.BtnSaveclub.Click += BtnSaveclub_Click;
        }

        #region methods IFicheTemplateControl

        /// <summary>
        /// Validates, saves, then reopens the form with the key returned by the save. Reopening
        /// reloads the club, reapplies the central or editable layout and rebinds before the tab
        /// title is refreshed.
        /// </summary>
        public WorkDoneNoData Save()
        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;

            WorkDoneNoData isValidWork = this.IsValid();

            WorkDoneNoData workDone;
            if (isValidWork.IsOk)
            {
                WorkDone<BeanKey> isSaveWork = clubService.Saveclub(this.DbContext, this.club);
                if (isSaveWork.IsOk)
                {
                    workDone = WorkDoneNoData.OK;

                    //Notifie la sauvegardeclub par l'appel de la méthode Opened
                    this.Opened(isSaveWork.Data);

                    //MAJ libéllé ongle
                    RefreshTitle();
                }
                else
                {
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, isSaveWork.ErrorMessage);
                }
            }
            else
            {
                workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, isValidWork.ErrorMessage);
                App.Logger.Error(isValidWork.ErrorMessage);
            }
            Application.Current.MainWindow.Cursor = Cursors.Arrow;

            return workDone;
        }

        /// <summary>
        /// Récupère le nom de l'onglet dns l'application
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            //Si nouveau
            if (this.BeanKey.IsNew)
            {
                // Post-increment, so the first new form is titled with 1.
                return string.Format(MiteroRes.Fiche_club_New, CptNew++);

            }
            else
            {
                return string.Format(MiteroRes.Fiche_club, this.club.CLUB_LB_COURT);
            }
        }

        /// <summary>
        /// Méthode exécutée avant insertion de la Vue dans l'onglet parent
        /// Permet de valoriser les composants de la vue
        /// </summary>
        /// <param name="pBeanKey">si null -> new bean</param>
        public void Opened(BeanKey pBeanKey)
        {
            // A new club is always editable and starts with the mixed flag.
            if (pBeanKey == null)
            {
                this.isCentral = false;
                this.BeanKey = new BeanKey { IsNew = true, BeanType = EnumBeanType.licencie };
                this.club = new club();
                this.club.CLUB_FG = Constant.FG_club_MIXTE;
            }
            else
            {
                this.BeanKey = pBeanKey;
                WorkDone<club> workReadOnly = clubService.GetclubByID(this.DbContext, this.BeanKey.ID);

                if (workReadOnly.IsOk)
                {
                    this.club = workReadOnly.Data;

                    // Zero or negative ids stay editable.
                    if (this.club.CLUB_ID > 0)
                        this.isCentral = true;
                    else this.isCentral = false;
                }
                else
                {
                    // An empty club is bound after a failed load. isCentral keeps its previous
                    // value.
                    this.club = new club();
                    MessageBox.Show(workReadOnly.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(workReadOnly.ErrorMessage);
                }
            }

            // Layout is chosen before the club is bound, using isCentral as just set.
            this.ManageContent();

            // Records property changes
            this.BindEventsEntity(this.club);

            this.DataContext = this.club;
        }

        /// <summary>
        /// Méthode exécutée après que la Vue soit insérée dans l'onglet parent
        /// Utilisé pour associer des événements sur les composants graphiques
        /// </summary>
        public void Shown()
        {
            //Should not be in Open() because Checkboxes would be set with IsModifier = true !
            this.BindEventsControl();
        }

        /// <summary>
        /// Méthode exécutée juste avant de fermer l'onglet
        /// </summary>
        /// <returns></returns>
        public bool OnClosing()
        {
            // On demande confirmation que l'on peut fermer sans perdre les infos
            if (this.HasPendingChanges())
            {
                // Cancel keeps the tab open. Yes closes only if the save succeeds. No falls
                // through, drops the changes and closes.
                MessageBoxResult resultDialog = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                if (resultDialog == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else if (resultDialog == MessageBoxResult.Yes)
                {
                    //Enregistrer = sauvegarde sur le serveur (retour de l'id)
                    WorkDoneNoData saveWork = this.Save();

                    if (saveWork.IsOk == true)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(saveWork.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }

            // Reached with no pending changes or after No. Cleared so the changes are not reported
            // again.
            this.BeanKey.IsModified = false;
            return true;
        }

        public bool HasPendingChanges()
        {
            return this.BeanKey.IsModified;
        }

        /// <summary>
        /// Check IHM's datas
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData IsValid()
        {
            // Every check runs and each error adds a line starting with a newline, so all problems
            // are reported together.
            string erreurs = "";

            //Test champ vide
            if (string.IsNullOrWhiteSpace(this.club.CLUB_NM))
            {
                erreurs += "\n" + MiteroRes.Error_Nm_club_Empty;
            }
            else
            {
                // The uniqueness lookup runs only when a number is entered. If the lookup itself
                // fails, its message is shown but nothing is added to the errors, so validation
                // can still pass.
                WorkDone<bool> workDone = clubService.IsNumclubExist(this.DbContext, this.club.CLUB_NM, this.club.CLUB_ID);
                if (workDone.IsOk)
                {
                    if (workDone.Data == true)
                    {
                        erreurs += "\n" + MiteroRes.Error_Nm_club_Exist;
                    }
                }
                else
                {
                    MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }

            //Test champ vide
            if (string.IsNullOrWhiteSpace(this.club.CLUB_LB_LONG))
            {
                erreurs += "\n" + MiteroRes.Error_Lb_Long_Empty;
            }

            //Test champ vide
            if (string.IsNullOrWhiteSpace(this.club.CLUB_LB_COURT))
            {
                erreurs += "\n" + MiteroRes.Error_Lb_Court_Empty;
            }

            // Empty only when no check added a message.
            if (String.IsNullOrEmpty(erreurs))
            {
                return WorkDoneNoData.OK;
            }
            else
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, erreurs);
            }
        }

        public void FillComponents()
        {
            //nothing to do there
        }

        /// <summary>
        /// Central clubs get the read-only panel and no save action. All other clubs get the edit
        /// panel and the save button.
        /// </summary>
        public void ManageContent()
        {
            if (this.isCentral == true)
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
            //nothing to do there
        }

        #endregion

        #region events GUI

        /// <summary>
        /// Save entity on server then back send new or update id
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSaveclub_Click(object sender, RoutedEventArgs e)
        {
            WorkDoneNoData saveWork = this.Save();

            if (!saveWork.IsOk)
            {
                MessageBox.Show(saveWork.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            e.Handled = true;

            e.Handled = true;
        }

        #endregion
    }
}
