/*
 * Pairs two registered players into one doubles registration for the current event. Opened creates
 * a fresh DoubleParameter as the data context and queues FillComponents, which loads the two
 * player lists. Each player can be picked in two ways: by typing a Dossard, which is looked up
 * when the box loses focus, or by checking a radio button in a grid. Either way PlayerOne or
 * PlayerTwo is set and the displayed pair name is rebuilt. The add button builds a combined
 * registration from the two players, passes it to ParentForm.AddDouble, then clears both Dossard
 * boxes for the next pair.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mitero.Gestiondivision
{
    public partial class PopupGestionDouble : GenericPopup, IDocument
    {
        /// <summary>
        /// Stands in for a player not chosen yet, so the pair name always has a part on each side
        /// of the slash.
        /// </summary>
        private const string EmptyPlayer = "##-######";
        /// <summary>
        /// Fills in Dossard, Nom and the first letter of Prenom: Dossard 12, Nom "ABC", Prenom
        /// "Def" gives "12-ABC.D".
        /// </summary>
        private const string PlayerNamePatern = "{0}-{1}.{2}";
        private const string DoubleNamePatern = "{0}/{1}";
        private const string DoubleClubPatern = "{0}/{1}";

        #region Properties -----------------------------------------------------

        /// <summary>
        /// Tableau en cours
        /// </summary>
        public tableau tableau { get; set; }

        /// <summary>
        /// Feuille d'inscription parente
        /// </summary>
        public inscriptionForm ParentForm { get; set; }

        /// <summary>
        /// Contenu de l'épreuve en cours
        /// </summary>
        public GenericDocument CurrentContent { get; set; }

        /// <summary>
        /// Paramètre du double
        /// </summary>
        private DoubleParameter DParameter { get; set; }

        /// <summary>
        /// Liste des inscriptions de la première date
        /// </summary>
        private ObservableCollection<inscriptionBean> FirstinscriptionList { get; set; }

        /// <summary>
        /// Liste des inscriptions de la deuxième date
        /// </summary>
        private ObservableCollection<inscriptionBean> SecondinscriptionList { get; set; }

        /// <summary>
        /// Premier joueur
        /// </summary>
        private inscriptionBean PlayerOne { get; set; }

        /// <summary>
        /// Deuxième joueur
        /// </summary>
        private inscriptionBean PlayerTwo { get; set; }

        /// <summary>
        /// Nom du double
        /// </summary>
        private string DoubleName { get; set; }

        #endregion Properties --------------------------------------------------

        #region Constructor ----------------------------------------------------
        public PopupGestionDouble()
        {
            this.InitializeComponent();
        }
        #endregion Constructor -------------------------------------------------

        #region Private --------------------------------------------------------
        /// <summary>
        /// Rebuilds DoubleName and TbkDoubleName from the current players. If both players are set
        /// and share an ID, it shows a warning and leaves the previous name and text unchanged.
        /// With only PlayerOne chosen as above, the result is "12-ABC.D/##-######". Prenom needs at
        /// least one character for Substring(0, 1).
        /// </summary>
        private void ChangeDoubleName()
        {
            bool bIdentical = false;

            if (PlayerOne != null && PlayerTwo != null && PlayerOne.ID == PlayerTwo.ID)
            {
                System.Windows.MessageBox.Show(MiteroRes.Error_Double_Player_Equal, MiteroRes.MessageBox_Title,
                                 MessageBoxButton.OK, MessageBoxImage.Warning);
                bIdentical = true;
            }

            if (!bIdentical)
            {
                string first = EmptyPlayer;
                string second = EmptyPlayer;
                if (PlayerOne != null)
                {
                    first = string.Format(PlayerNamePatern, PlayerOne.Dossard, PlayerOne.Nom, PlayerOne.Prenom.Substring(0, 1));
                }

                if (PlayerTwo != null)
                {
                    second = string.Format(PlayerNamePatern, PlayerTwo.Dossard, PlayerTwo.Nom, PlayerTwo.Prenom.Substring(0, 1));
                }

                // DoubleName is only assigned here, so AddDouble's non-null check means this
                // method has run at least once since the popup was created.
                this.DoubleName = first + "/" + second;
                this.TbkDoubleName.Text = DoubleName;
            }
        }

        /// <summary>
        /// Ajoute le double
        /// </summary>
        private void AddDouble()
        {
            // Vérification des joueurs
            if (this.DoubleName != null && this.PlayerOne != null && this.PlayerTwo != null && PlayerOne.ID != PlayerTwo.ID)
            {
                // Reached only when a name exists, both players are set and their IDs differ;
                // every other case falls through to the message at the end of the method.
                inscriptionBean DoubleBean = new inscriptionBean();

                // Nom du double
                DoubleBean.Nom = this.DoubleName;

                // Points du double
                DoubleBean.NbPoint = this.PlayerOne.NbPoint + this.PlayerTwo.NbPoint;

                // Club du double
                DoubleBean.Numclub = this.PlayerOne.Numclub;
                // PlayerOne's club number goes into Numclub and PlayerTwo's into NumDoubleclub, so
                // both clubs stay recorded separately.
                DoubleBean.NumDoubleclub = this.PlayerTwo.Numclub;
                // Both clubs non-empty gives "A/B"; only PlayerOne's gives "A"; otherwise
                // PlayerTwo's value is used as is, which may itself be empty or null.
                DoubleBean.club = ((!string.IsNullOrEmpty(this.PlayerOne.club)) && (!string.IsNullOrEmpty(this.PlayerTwo.club))) ? this.PlayerOne.club + "/" + this.PlayerTwo.club
                                : (!string.IsNullOrEmpty(this.PlayerOne.club)) ? this.PlayerOne.club : this.PlayerTwo.club;
                // The corporate club fields follow the same split and the same joining rules as
                // the regular club fields above.
                DoubleBean.NumclubCorpo = this.PlayerOne.NumclubCorpo;
                DoubleBean.NumDoubleclubCorpo = this.PlayerTwo.NumclubCorpo;
                DoubleBean.clubCorpo = ((!string.IsNullOrEmpty(this.PlayerOne.clubCorpo)) && (!string.IsNullOrEmpty(this.PlayerTwo.clubCorpo))) ? this.PlayerOne.clubCorpo + "/" + this.PlayerTwo.clubCorpo
                                : (!string.IsNullOrEmpty(this.PlayerOne.clubCorpo)) ? this.PlayerOne.clubCorpo : this.PlayerTwo.clubCorpo;

                // mettre des valeurs par défaut pour les éléments non remplis
                DoubleBean.DateNaissance = DateTime.Now;

                // With Global.useDefaultdossard, the pair gets the next number after
                // Global.maxNumDossard (57 gives 58); that maximum is not updated here. Otherwise
                // the Dossard is 0.
                if (Global.useDefaultdossard == true)
                {
                    DoubleBean.Dossard = Global.maxNumDossard + 1;
                }
                else
                {
                    DoubleBean.Dossard = 0;
                }

                // ParentForm must be set before adding. On failure its error message is shown and
                // nothing else happens; on success BtnAdd_Click goes on to clear the input boxes.
                WorkDoneNoData wdND = this.ParentForm.AddDouble(DoubleBean);
                if (!wdND.IsOk)
                {
                    System.Windows.MessageBox.Show(wdND.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            else
            {
                // Shown for every failed check in the condition above, including when one or both
                // players are missing.
                System.Windows.MessageBox.Show(MiteroRes.SecondJoueurDejaDansDouble, MiteroRes.MessageBox_Title,
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        #endregion Private -----------------------------------------------------

        #region IDocument Members

        /// <summary>
        /// Retourne le titre du document
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            return MiteroRes.Gestion_Double;
        }

        /// <summary>
        /// The popup is opened
        /// </summary>
        public void Opened(BeanKey beanKey = null)
        {
            // Each opening starts from a new parameter object with no players chosen, so leftover
            // Dossard values are not reused.
            this.DParameter = new DoubleParameter();
            this.PlayerOne = null;
            this.PlayerTwo = null;

            // Queued at Render priority, so FillComponents runs after the DataContext assignment
            // below. It needs tableau and its tour.division.epreuve chain to be set.
            this.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Render,
                new Action(() =>
                {
                    this.FillComponents();
                }));

            this.DataContext = this.DParameter;
        }

        /// <summary>
        /// The popup is shown
        /// </summary>
        public void Shown()
        {
        }

        /// <summary>
        /// The popup is closing
        /// </summary>
        /// <returns>true if it is possible to close</returns>
        public bool OnClosing()
        {
            return true;
        }

        /// <summary>
        /// There is pending changes.
        /// </summary>
        /// <returns></returns>
        public bool HasPendingChanges()
        {
            return false;
        }

        /// <summary>
        /// The document is valid
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData IsValid()
        {
            return WorkDoneNoData.OK;
        }

        /// <summary>
        /// FillComponents the popup with the bean
        /// </summary>
        /// <returns></returns>
        public void FillComponents()
        {
            // The wait cursor covers both queries and is reset to the arrow after the grids are
            // bound.
            this.Cursor = Cursors.Wait;
            // Both lists come from the same query on the event, giving two separate collections so
            // each grid has its own rows and selection.
            WorkDone<System.Collections.Generic.IEnumerable<inscriptionBean>> wdFLI = divisionService.SearchinscriptionBeanOfepreuve(this.DbContext, this.tableau.tour.division.epreuve);
            WorkDone<System.Collections.Generic.IEnumerable<inscriptionBean>> wdSLI = divisionService.SearchinscriptionBeanOfepreuve(this.DbContext, this.tableau.tour.division.epreuve);
            if (wdFLI.IsOk && wdSLI.IsOk)
            {
                // Entries whose NumLicence starts with "D" are left out of both lists. NumLicence
                // must be non-null for StartsWith.
                this.FirstinscriptionList = new ObservableCollection<inscriptionBean>(from i in wdFLI.Data where !i.NumLicence.StartsWith("D") select i);
                this.SecondinscriptionList = new ObservableCollection<inscriptionBean>(from i in wdSLI.Data where !i.NumLicence.StartsWith("D") select i);
            }
            else
            {
                // Shows the first query's error if it is not blank, otherwise the second's. It
                // then falls back to empty lists so the lookups and grids still work.
                System.Windows.MessageBox.Show(string.IsNullOrWhiteSpace(wdFLI.ErrorMessage) ? wdSLI.ErrorMessage : wdFLI.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                this.FirstinscriptionList = new ObservableCollection<inscriptionBean>();
                this.SecondinscriptionList = new ObservableCollection<inscriptionBean>();
            }

            this.DataGridFirstinscription.ItemsSource = this.FirstinscriptionList;
            this.DataGridSecondinscription.ItemsSource = this.SecondinscriptionList;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// ManageContent the popup
        /// </summary>
        /// <returns></returns>
        public void ManageContent()
        {
        }

        /// <summary>
        /// Permet d'imprimer en fonction de la feuille courante
        /// </summary>
        public void Print()
        {
        }
        #endregion IDocument Members

        #region Control : TbDossardPlayerOne -----------------------------------
        private void TbDossardPlayerOne_LostFocus(object sender, RoutedEventArgs e)
        {
            // Empty text leaves DossardPlayerOne null and clears PlayerOne. Otherwise PlayerOne
            // becomes the first entry in FirstinscriptionList with that Dossard. When none
            // matches, the warning is shown and PlayerOne stays null, so the name shows the
            // placeholder.
            if (this.DParameter.DossardPlayerOne != null)
            {
                this.PlayerOne = this.FirstinscriptionList.FirstOrDefault(insc => insc.Dossard == this.DParameter.DossardPlayerOne);
                if (this.PlayerOne == null)
                {
                    System.Windows.MessageBox.Show(MiteroRes.Error_Dossard_Not_Found,
                                    MiteroRes.MessageBox_Title,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                }
            }
            else
            {
                this.PlayerOne = null;
            }

            this.ChangeDoubleName();
        }
        #endregion Control : TbDossardPlayerOne --------------------------

        #region Control : TbDossardPlayerTwo -----------------------------------
        /// <summary>
        /// Same lookup as for player one, but against SecondinscriptionList and DossardPlayerTwo.
        /// </summary>
        private void TbDossardPlayerTwo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.DParameter.DossardPlayerTwo != null)
            {
                this.PlayerTwo = this.SecondinscriptionList.FirstOrDefault(insc => insc.Dossard == this.DParameter.DossardPlayerTwo);
                if (this.PlayerTwo == null)
                {
                    System.Windows.MessageBox.Show(MiteroRes.Error_Dossard_Not_Found,
                                    MiteroRes.MessageBox_Title,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                }
            }
            else
            {
                this.PlayerTwo = null;
            }

            this.ChangeDoubleName();
        }
        #endregion Control : TbDossardPlayerTwo --------------------------

        #region Control : DataGridSecondinscription ----------------------------
        /// <summary>
        /// The row's inscriptionBean supplies PlayerTwo when its IsSelected is true and clears it
        /// otherwise. A sender that isn't a RadioButton, or a row without a bean, is ignored.
        /// Marking the event handled stops it from bubbling further.
        /// </summary>
        private void DataGridSecondinscription_Checked(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb == null)
            {
                return;
            }

            var inscriptionBean = rb.DataContext as inscriptionBean;
            if (inscriptionBean == null)
            {
                return;
            }

            if (inscriptionBean.IsSelected)
            {
                this.PlayerTwo = inscriptionBean;
            }
            else
            {
                this.PlayerTwo = null;
            }

            this.ChangeDoubleName();

            e.Handled = true;
        }
        #endregion Control : DataGridSecond -----------------------------------
        #region Control : DataGridFirstinscription -----------------------------
        /// <summary>
        /// Mirrors the second grid's handler, driving PlayerOne from the first grid's rows.
        /// </summary>
        private void DataGridFirstinscription_Checked(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb == null)
            {
                return;
            }

            var inscriptionBean = rb.DataContext as inscriptionBean;
            if (inscriptionBean == null)
            {
                return;
            }

            if (inscriptionBean.IsSelected)
            {
                this.PlayerOne = inscriptionBean;
            }
            else
            {
                this.PlayerOne = null;
            }

            this.ChangeDoubleName();

            e.Handled = true;
        }
        #endregion Control : DataGridFirst -------------------------------------
        #region Control : BtnAdd -----------------------------------------------
        /// <summary>
        /// Runs whether or not the pair was added: it clears both Dossard boxes and puts focus back
        /// on the first box for the next entry.
        /// </summary>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            this.AddDouble();
            this.TbDossardPlayerOne.Text = "";
            this.TbDossardPlayerTwo.Text = "";
            this.TbDossardPlayerOne.Focus();

            e.Handled = true;
        }
        #endregion Control BtnAdd ---------------------------------------------

        /// <summary>
        /// Internal class uses to bind easily the field
        /// </summary>
        internal class DoubleParameter
        {
            #region Properties -----------------------------------------------------
            /// <summary>
            /// Numéro de joueur de la première liste
            /// </summary>
            public int? DossardPlayerOne { get; set; }

            /// <summary>
            /// Numéro du joueur de la deuxième liste
            /// </summary>
            public int? DossardPlayerTwo { get; set; }

            /// <summary>
            /// Gets or sets the Nb code of the player
            /// </summary>
            public string StrDossardPlayerOne
            {
                get
                {
                    // Returns null when there is no value, so the bound box shows empty rather
                    // than a number.
                    return this.DossardPlayerOne == null ? null : this.DossardPlayerOne.ToString();
                }

                set
                {
                    // Null or "" clears the value; any other text goes through int.Parse, so "42"
                    // gives 42, and text such as "4a" makes int.Parse throw a FormatException.
                    if (value == null || value == "")
                    {
                        this.DossardPlayerOne = null;
                    }
                    else
                    {
                        this.DossardPlayerOne = int.Parse(value);
                    }
                }
            }

            /// <summary>
            /// Gets or sets the Nb code of the player
            /// </summary>
            public string StrDossardPlayerTwo
            {
                get
                {
                    return this.DossardPlayerTwo == null ? null : this.DossardPlayerTwo.ToString();
                }

                // Same conversion as StrDossardPlayerOne, applied to DossardPlayerTwo.
                set
                {
                    if (value == null || value == "")
                    {
                        this.DossardPlayerTwo = null;
                    }
                    else
                    {
                        this.DossardPlayerTwo = int.Parse(value);
                    }
                }
            }
            #endregion Properties

            /// <summary>
            /// Default constructor
            /// </summary>
            public DoubleParameter()
            {
            }
        }
    }
}
