/*
 * Lets the user pick a reference table (tableau_ref) for a tableau and apply it. Opened keeps the
 * context, the tableau and two inscription collections owned by the caller, then FillComponents
 * loads every tableau_ref as a TableauRefItem, deriving NbJoueur from its label, and binds
 * Parameter. Two radio buttons re-sort the combo by name or by player count. Save compares the
 * chosen id with the tableau's TABREF_ID: on a change, after confirmation if a reference already
 * exists, it initialises the tableau through the service, resets both collections, stores the new
 * id and saves; with no change it just closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mitero.Properties;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Services;
using QuadaVan.Models.Bean;
using System.Collections.ObjectModel;

namespace Mitero.Gestiondivision
{
	/// <summary>
	/// Logique d'interaction pour popupParamtableau.xaml
	/// </summary>
	public partial class PopupParamtableau : Window
	{
        public tableau tableau;
        public miteroEntities DbContext;
        /// <summary>
        /// Bound as DataContext; CurrentTabRefID starts at the tableau's TABREF_ID and then holds
        /// the user's choice.
        /// </summary>
        public PopupParamtableauParameter Parameter { get; set; }

        /// <summary>
        /// Both collections belong to the caller and are changed in place by InitDataGridtableau,
        /// so the caller sees the reset.
        /// </summary>
        public ObservableCollection<inscriptionBean> ListinscriptionBeanDispo;
        public ObservableCollection<inscriptionBean> ListinscriptionBeantableau;
        public ObservableCollection<TableauRefItem> ListTableauRef;

        public class PopupParamtableauParameter
        {

            public long? CurrentTabRefID{ get; set; }
            public PopupParamtableauParameter()
            {
            }
        }
        public class TableauRefItem
        {
            public long ID { get; set; }
            public string Name { get; set; }
            public int NbJoueur { get; set; }
        }

        public PopupParamtableau()
		{
			this.InitializeComponent();
        }

        /// <summary>
        /// The collections are stored by reference, not copied.
        /// </summary>
        public void Opened(miteroEntities bdd, tableau tab,
            ObservableCollection<inscriptionBean> listinscriptionBeanDispo, ObservableCollection<inscriptionBean> listinscriptionBeantableau)
        {
            this.Parameter = new PopupParamtableauParameter();
            this.ListinscriptionBeantableau = listinscriptionBeantableau;
            this.ListinscriptionBeanDispo = listinscriptionBeanDispo;

            this.DbContext = bdd;
            this.tableau = tab;
            
            this.FillComponents();
        }

   
        /// <summary>
        /// The main window shows a wait cursor; each path that returns resets it to Arrow.
        /// </summary>
        public void Save()
        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            if (this.tableau.TABREF_ID != this.Parameter.CurrentTabRefID)
            {
                // Confirmation is asked only when the tableau already has a reference; with
                // tableau_ref null the short-circuit skips the question.
                if (this.tableau.tableau_ref == null || MessageBox.Show(MiteroRes.Paramtableau_NeedInit, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Initialisation runs before TABREF_ID is changed, so a failure returns with
                    // the tableau's reference untouched and the dialog open.
                    if (!this.InitDataGridtableau())
                    {
                        Application.Current.MainWindow.Cursor = Cursors.Arrow;
                        return;
                    }
                    tableau.TABREF_ID = this.Parameter.CurrentTabRefID;

                    //enregistrement en base     
                    WorkDoneNoData presult = divisionService.Savetableau(this.DbContext, this.tableau);
                    // Closes with DialogResult true only after a successful save; on failure the
                    // dialog stays open while the tableau already holds the new TABREF_ID in
                    // memory.
                    if (presult.IsOk)
                    {
                        this.DialogResult = true;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show(presult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        App.Logger.Error(presult.ErrorMessage);
                    }

                }
            }
            else if ((tableau.TABREF_ID == null && this.Parameter.CurrentTabRefID == null) ||
                (tableau.TABREF_ID != null && this.Parameter.CurrentTabRefID != null && tableau.TABREF_ID == this.Parameter.CurrentTabRefID))
            {
                // An unchanged choice closes without saving and without setting DialogResult.
                this.Close();
            }
            Application.Current.MainWindow.Cursor = Cursors.Arrow;

        }

        /// <summary>
        /// Returns false on service failure so Save aborts; on success each shared collection is
        /// cleared and left with one blank inscriptionBean.
        /// </summary>
        public bool InitDataGridtableau()
        {
	        bool blnResult = true;
			WorkDoneNoData presult = divisionService.Inittableau(this.DbContext, this.tableau);
			if (presult.IsOk)
			{
				this.ListinscriptionBeanDispo.Clear();
				this.ListinscriptionBeanDispo.Add(new inscriptionBean());
				this.ListinscriptionBeantableau.Clear();
				this.ListinscriptionBeantableau.Add(new inscriptionBean());
				MessageBox.Show(MiteroRes.Init_OK, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
			}
			else
			{
				MessageBox.Show(presult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
				App.Logger.Error(presult.ErrorMessage);
			    blnResult = false;
            }
			return blnResult;
		}

		

  

        /// <summary>
        /// Reads the leading digits only: "16J" gives 16, and input with no leading digit gives an
        /// empty match, a failed parse and 0.
        /// </summary>
        private int GetNumericPart(string input)
        {
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(input, @"^\d+");
            int.TryParse(match.Value, out int result);
            return result;
        }
        public void FillComponents()
        {
            // Setting IsChecked can raise the Checked handlers before ListTableauRef is loaded,
            // which their null checks cover.
            rbSortByCode.IsChecked = true;
            rbSortByNbJoueur.IsChecked= false;

            if (tableau.TABREF_ID.HasValue)
            {
                this.Parameter.CurrentTabRefID = tableau.TABREF_ID;
            }

            WorkDone<IEnumerable<tableau_ref>> presult = divisionService.GetAlltableauRef(DbContext);
            if (presult.IsOk)
            {
                // NbJoueur comes from the label part after the first underscore, e.g. "T_32x"
                // gives "32x" and then 32.
                ListTableauRef =
                     new ObservableCollection<TableauRefItem>(
                        presult.Data.Select(tab_ref => new
                        TableauRefItem
                        {
                            ID = tab_ref.TABREF_ID,
                            Name = tab_ref.TABREF_LB,
                            NbJoueur = GetNumericPart(tab_ref.TABREF_LB.Split('_')[1])
                        }));

                // Starts sorted by name, matching the radio button checked above.
                this.CblistTabRef.ItemsSource = ListTableauRef.OrderBy(item => item.Name);

            }
            else
            {
                MessageBox.Show(presult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(presult.ErrorMessage);
            }

            // Bound last, once CurrentTabRefID reflects the tableau and the combo is filled.
            this.DataContext = this.Parameter;
        }    

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            this.Save();
            e.Handled = true;
        }

        /// <summary>
        /// Each sort assigns a new ordered sequence as the combo's source.
        /// </summary>
        private void rbSortByCode_Checked(object sender, RoutedEventArgs e)
        {
            if(ListTableauRef!=null)
               this.CblistTabRef.ItemsSource = ListTableauRef.OrderBy(item => item.Name);
        }

        private void rbSortByNbJoueur_Checked(object sender, RoutedEventArgs e)
        {
            if (ListTableauRef != null)
                this.CblistTabRef.ItemsSource = ListTableauRef.OrderBy(item => item.NbJoueur);
        }
    }
}
