namespace Mitero.Gestiondivision
{
    using Mitero.UI.Custom;
    using Mitero.UI.Interface;
    using QuadaVan.Commons;
    using QuadaVan.Models;
    using QuadaVan.Models.Bean;
    using QuadaVan.Services;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using MiteroRes = Mitero.Properties.MiteroRes;

    /// <summary>
    /// popup de gestion des double
    /// </summary>
    public partial class PopupGestionDouble : GenericPopup, IDocument
    {
        /// <summary>
        /// joueur vide
        /// </summary>
        private const string EmptyPlayer = "##-######";

        /// <summary>
        /// patten du nom d'un joueur
        /// </summary>
        private const string PlayerNamePatern = "{0}-{1}.{2}";

        /// <summary>
        /// pattern du nom du double
        /// </summary>
        private const string DoubleNamePatern = "{0}/{1}";

        /// <summary>
        /// pattern du nom du club pour un double
        /// </summary>
        private const string DoubleClubPatern = "{0}/{1}";

        /// <summary>
        /// Initializes a new instance of the PopupGestionDouble class.
        /// </summary>
        public PopupGestionDouble()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the current tableau.
        /// </summary>
        public tableau tableau { get; set; }

        /// <summary>
        /// Gets or sets the parent form.
        /// </summary>
        public inscriptionForm ParentForm { get; set; }

        /// <summary>
        /// Gets or sets the current content screen
        /// </summary>
        public GenericDocument CurrentContent { get; set; }

        /// <summary>
        /// Gets or sets the double param
        /// </summary>
        private DoubleParameter DParameter { get; set; }

        /// <summary>
        /// Gets or sets le premier liste des joueurs
        /// </summary>
        private ObservableCollection<inscriptionBean> FirstinscriptionList { get; set; }

        /// <summary>
        /// Gets or sets le deuxieme liste des joueurs
        /// </summary>
        private ObservableCollection<inscriptionBean> SecondinscriptionList { get; set; }

        /// <summary>
        /// Gets or sets the first player
        /// </summary>
        private inscriptionBean PlayerOne { get; set; }

        /// <summary>
        /// Gets or sets the second player
        /// </summary>
        private inscriptionBean PlayerTwo { get; set; }

        /// <summary>
        /// Gets or sets the double name
        /// </summary>
        private string DoubleName { get; set; }

        /// <summary>
        /// change le nom du double et verifie le nom du double
        /// </summary>
        private void ChangeDoubleName()
        {
            bool error = false;

            // An ID match means both sides point at the same registration. The warning leaves
            // DoubleName and the displayed text as they were, which is why AddDouble checks the
            // IDs again.
            if (this.PlayerOne != null && this.PlayerTwo != null && this.PlayerOne.ID == this.PlayerTwo.ID)
            {
                MessageBox.Show(MiteroRes.Error_Double_Player_Equal, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                error = true;
            }

            if (!error)
            {
                // A side with no player shows this placeholder, so the label can display a
                // half-built pair.
                string firstPlayerStr = EmptyPlayer;
                string SecondePlayerStr = EmptyPlayer;

                if (this.PlayerOne != null)
                {
                    // Prenom must not be empty, since Substring(0, 1) throws on an empty string.
                    // For example, Dossard 12, Nom DUPONT, Prenom Jean gives "12-DUPONT.J".
                    firstPlayerStr = string.Format(PlayerNamePatern, this.PlayerOne.Dossard, this.PlayerOne.Nom, this.PlayerOne.Prenom.Substring(0, 1));
                }

                if (this.PlayerTwo != null)
                {
                    SecondePlayerStr = string.Format(PlayerNamePatern, this.PlayerTwo.Dossard, this.PlayerTwo.Nom, this.PlayerTwo.Prenom.Substring(0, 1));
                }

                // With the second player 34, MARTIN, Paul this gives "12-DUPONT.J/34-MARTIN.P". It
                // gives "12-DUPONT.J/##-######" while the second side is empty.
                this.DoubleName = firstPlayerStr + "/" + SecondePlayerStr;
                this.TbkDoubleName.Text = this.DoubleName;
            }
        }

        /// <summary>
        /// ajoute le double
        /// </summary>
        private void AddDouble()
        {
            // Any failed condition (a side missing, same ID, no name built yet) ends in the same
            // information message.
            if (this.DoubleName != null && this.PlayerOne != null && this.PlayerTwo != null && this.PlayerOne.ID != this.PlayerTwo.ID)
            {
                // Points are summed, for example 500 + 620 = 1120. Player one's club numbers go in
                // Numclub/NumclubCorpo and player two's in the NumDouble fields. When both clubs
                // are filled they are joined as "A/B". Otherwise the one that is filled is used,
                // and if neither is filled, player two's value is used.
                inscriptionBean bean = new inscriptionBean
                {
                    Nom = this.DoubleName,
                    NbPoint = this.PlayerOne.NbPoint + this.PlayerTwo.NbPoint,
                    Numclub = this.PlayerOne.Numclub,
                    NumDoubleclub = this.PlayerTwo.Numclub,
                    club = !string.IsNullOrEmpty(this.PlayerOne.club) && !string.IsNullOrEmpty(this.PlayerTwo.club) ? this.PlayerOne.club + "/" + this.PlayerTwo.club : (!string.IsNullOrEmpty(this.PlayerOne.club) ? this.PlayerOne.club : this.PlayerTwo.club),
                    NumclubCorpo = this.PlayerOne.NumclubCorpo,
                    NumDoubleclubCorpo = this.PlayerTwo.NumclubCorpo,
                    clubCorpo = !string.IsNullOrEmpty(this.PlayerOne.clubCorpo) && !string.IsNullOrEmpty(this.PlayerTwo.clubCorpo) ? this.PlayerOne.clubCorpo + "/" + this.PlayerTwo.clubCorpo : (!string.IsNullOrEmpty(this.PlayerOne.clubCorpo) ? this.PlayerOne.clubCorpo : this.PlayerTwo.clubCorpo),
                    DateNaissance = System.DateTime.Now,
                    Dossard = Global.useDefaultdossard == true ? Global.maxNumDossard + 1 : 0,
                };

                // ParentForm must be set before the button is used. A refused pair only shows a
                // warning, so the popup stays open for another attempt.
                WorkDoneNoData workDone = this.ParentForm.AddDouble(bean);
                if (!workDone.IsOk)
                {
                    MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show(MiteroRes.SecondJoueurDejaDansDouble, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Returns title
        /// </summary>
        /// <returns>return string</returns>
        public string GetTitle()
        {
            string result = MiteroRes.Gestion_Double;

            return result;
        }

        /// <summary>
        /// On screen opening
        /// </summary>
        /// <param name="beanKey">bean Key parameter</param>
        public void Opened(BeanKey beanKey = null)
        {
            // A fresh DParameter is created and assigned as DataContext, so the dossard boxes bind
            // to empty values on each opening.
            this.DParameter = new DoubleParameter();
            this.PlayerOne = null;
            this.PlayerTwo = null;
            // The lists are filled through the dispatcher at Render priority, so this runs after
            // Opened returns and after DataContext is set.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new System.Action(() =>
            {
                this.FillComponents();
            }));

            this.DataContext = this.DParameter;
        }

        /// <summary>
        /// On screen shown
        /// </summary>
        public void Shown()
        {
        }

        /// <summary>
        /// On screen closing
        /// </summary>
        /// <returns>return if closing is ok or not</returns>
        public bool OnClosing()
        {
            bool result = true;

            return result;
        }

        /// <summary>
        /// Test if there are pending changes
        /// </summary>
        /// <returns>return if there is some pending changes</returns>
        public bool HasPendingChanges()
        {
            bool result = false;

            return result;
        }

        /// <summary>
        /// Test if the Form is valid
        /// </summary>
        /// <returns>return if the content is valid or not</returns>
        public WorkDoneNoData IsValid()
        {
            WorkDoneNoData result = WorkDoneNoData.OK;

            return result;
        }

        /// <summary>
        /// Rempli le composant
        /// </summary>
        public void FillComponents()
        {
            this.Cursor = Cursors.Wait;

            // Each grid gets the result of its own call. IsSelected is bound in both grids, so one
            // shared set of beans would tie the radio buttons of the two lists together.
            WorkDone<IEnumerable<inscriptionBean>> workDone = divisionService.SearchinscriptionBeanOfepreuve(this.DbContext, this.tableau.tour.division.epreuve);
            WorkDone<IEnumerable<inscriptionBean>> workDone1 = divisionService.SearchinscriptionBeanOfepreuve(this.DbContext, this.tableau.tour.division.epreuve);

            if (workDone.IsOk && workDone1.IsOk)
            {
                // Rows whose NumLicence starts with "D" are left out of both lists. NumLicence
                // must not be null here.
                this.FirstinscriptionList = new ObservableCollection<inscriptionBean>(workDone.Data.Where(i => !i.NumLicence.StartsWith("D")));
                this.SecondinscriptionList = new ObservableCollection<inscriptionBean>(workDone1.Data.Where(i => !i.NumLicence.StartsWith("D")));
            }
            else
            {
                // The first non-blank error message is shown. Both lists are then emptied so the
                // grids and dossard lookups work on empty collections.
                MessageBox.Show(string.IsNullOrWhiteSpace(workDone.ErrorMessage) ? workDone1.ErrorMessage : workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                this.FirstinscriptionList = new ObservableCollection<inscriptionBean>();
                this.SecondinscriptionList = new ObservableCollection<inscriptionBean>();
            }

            this.DataGridFirstinscription.ItemsSource = this.FirstinscriptionList;
            this.DataGridSecondinscription.ItemsSource = this.SecondinscriptionList;

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Manage content visibility
        /// </summary>
        public void ManageContent()
        {
        }

        /// <summary>
        /// Print the current content
        /// </summary>
        public void Print()
        {
        }

        /// <summary>
        /// Event lors changement de dossard joueur un
        /// </summary>
        /// <param name="sender">The Source of the event</param>
        /// <param name="e">The routed Event Args</param>
        private void TbDossardPlayerOne_LostFocus(object sender, RoutedEventArgs e)
        {
            // Changement de nom des doubles
            if (this.DParameter.DossardPlayerOne.HasValue)
            {
                // The dossard is searched only in the first list, and the first match wins. An
                // unknown dossard warns and leaves PlayerOne null, so the label shows the
                // placeholder for this side.
                this.PlayerOne = this.FirstinscriptionList.FirstOrDefault(insc => insc.Dossard == this.DParameter.DossardPlayerOne);

                if (this.PlayerOne == null)
                {
                    MessageBox.Show(MiteroRes.Error_Dossard_Not_Found, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                // An emptied box removes player one from the pair.
                this.PlayerOne = null;
            }

            this.ChangeDoubleName();
        }

        /// <summary>
        /// Event lors de changement de dossard joueur deux
        /// </summary>
        /// <param name="sender">The Source of the event</param>
        /// <param name="e">The routed Event Args</param>
        private void TbDossardPlayerTwo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Changement de nom des doubles
            if (this.DParameter.DossardPlayerTwo.HasValue)
            {
                // Same rule as for player one, searched in the second list.
                this.PlayerTwo = this.SecondinscriptionList.FirstOrDefault(insc => insc.Dossard == this.DParameter.DossardPlayerTwo);

                if (this.PlayerTwo == null)
                {
                    MessageBox.Show(MiteroRes.Error_Dossard_Not_Found, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                this.PlayerTwo = null;
            }

            this.ChangeDoubleName();
        }

        /// <summary>
        /// Event lors du check du radiobutton listant les joueurs 2
        /// </summary>
        /// <param name="sender">The Source of the event</param>
        /// <param name="e">The routed Event Args</param>
        private void DataGridSecondinscription_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null)
            {
                return;
            }

            // Both Checked and Unchecked land in this handler; IsSelected decides whether the row
            // is taken or dropped.
            inscriptionBean drow = rb.DataContext as inscriptionBean;
            if (drow == null)
            {
                return;
            }

            // Si le radiobutton est coché, le joueur deux est sélectionné, sinon il est retiré
            if (drow != null && drow.IsSelected)
            {
                // The dossard box is not updated here. A later LostFocus on that box replaces this
                // choice with whatever the box holds.
                this.PlayerTwo = drow;

            }
            else
            {
                this.PlayerTwo = null;
            }

            this.ChangeDoubleName();

            // Marking the event handled stops it from bubbling up to the DataGrid.
            e.Handled = true;
        }

        /// <summary>
        /// Event lors du check du radiobutton listant les joueurs 1
        /// </summary>
        /// <param name="sender">The Source of the event</param>
        /// <param name="e">The routed Event Args</param>
        private void DataGridFirstinscription_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null)
            {
                return;
            }

            inscriptionBean drow = rb.DataContext as inscriptionBean;
            if (drow == null)
            {
                return;
            }

            // Si le radiobutton est coché, le joueur un est sélectionné, sinon il est retiré
            if (drow != null && drow.IsSelected)
            {
                this.PlayerOne = drow;
            }
            else
            {
                this.PlayerOne = null;
            }

            this.ChangeDoubleName();

            e.Handled = true;
        }

        /// <summary>
        /// Event lors du click du bouton d'ajout de double
        /// </summary>
        /// <param name="sender">The Source of the event</param>
        /// <param name="e">The routed Event Args</param>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Action du bouton d'ajout de double
            this.AddDouble();

            // On réinitialise les valeurs des dossards de double
            this.TbDossardPlayerOne.Text = string.Empty;
            // Clearing the boxes resets the dossards through the binding. PlayerOne, PlayerTwo and
            // the displayed name stay until each box loses focus and resolves its empty value to
            // null.
            this.TbDossardPlayerTwo.Text = string.Empty;
            this.TbDossardPlayerOne.Focus();

            e.Handled = true;
        }


        /// <summary>
        /// Represents the double parameter
        /// </summary>
        
       internal class DoubleParameter
        {
            /// <summary>
            ///Gets or sets DossardPlayerOne
            /// </summary>
            public int? DossardPlayerOne { get; set; }

            /// <summary>
            /// Gets or sets StrDossardPlayerOne
            /// </summary>
            public string StrDossardPlayerOne
            {
                // DoubleParameter raises no change notification, so changing DossardPlayerOne in
                // code does not refresh the bound box.
                get
                {
                    string result = this.DossardPlayerOne == null ? null : this.DossardPlayerOne.ToString();
                    return result;
                }

                set
                {
                    // Null or "" means no dossard. A blank string such as " " is not caught here
                    // and goes on to int.Parse.
                    if (value == null || value == string.Empty)
                    {
                        this.DossardPlayerOne = null;
                    }
                    else
                    {
                        // int.Parse accepts only integer text; anything else throws before the
                        // assignment, leaving the previous dossard in place. "007" is stored as 7
                        // and read back as "7".
                        this.DossardPlayerOne = int.Parse(value);
                    }
                }
            }

            /// <summary>
            /// Gets or sets DossardPlayerTwo
            /// </summary>
            public int? DossardPlayerTwo { get; set; }

            /// <summary>
            /// Gets or sets StrDossardPlayerTwo
            /// </summary>
            public string StrDossardPlayerTwo
            {
                get
                {
                    string result = this.DossardPlayerTwo == null ? null : this.DossardPlayerTwo.ToString();
                    return result;
                }

                set
                {
                    // Same rules as StrDossardPlayerOne.
                    if (value == null || value == string.Empty)
                    {
                        this.DossardPlayerTwo = null;
                    }
                    else
                    {
                        this.DossardPlayerTwo = int.Parse(value);
                    }
                }
            }
        }
    }
}
