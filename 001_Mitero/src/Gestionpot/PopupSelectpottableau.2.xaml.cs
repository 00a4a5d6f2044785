/*
 * Shows the table entries for a pot in a data grid, lets the user tick them and pick a colour for
 * each, then either stores the ticked rows through potService or returns them in
 * Selectedpottableaux. Opened records the BeanKey, derives IsCriterium from pot.POT_EPRV_FG and
 * then calls FillComponents, which loads rows filtered by IsCriterium and marks those already in
 * Selectedpottableaux. Both pot and Selectedpottableaux must be set before Opened, since both are
 * read there without null checks. listItemsSource is the shared state that every handler and Save
 * work on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;

namespace Mitero.Gestionpot {
	/// <summary>
	/// Logique d'interaction pour PopupSelectpottableau.xaml
	/// </summary>
	public partial class PopupSelectpottableau : GenericPopup, IFicheTemplateControl {
		/// <summary>
		/// Grid rows built by FillComponents; it stays null until then, which is why the select-all
		/// and unselect-all handlers test for null.
		/// </summary>
		private ObservableCollection<pottableauBean> listItemsSource { get; set; }

		#region properties
		public pot pot {
			get;
			set;
		}
		public List<pot_tableau> listpottableau {
			get;
			set;
		}
		public bool IsCriterium { get; set; }
		public List<pottableauBean> Selectedpottableaux { get; set; }
		#endregion

		/// <summary>
		/// Constructeur
		/// </summary>
		public PopupSelectpottableau() {
			InitializeComponent();

		}



		/// <summary>
		/// save
		/// </summary>
		/// <returns></returns>
		public WorkDoneNoData Save() {

			System.Windows.Application.Current.MainWindow.Cursor = Cursors.Wait;
			// The query is deferred, so the Count() call and the service call each read the
			// IsSelected flags as they are at that moment.
			var selected = listItemsSource.Where(nb => nb.IsSelected);
			WorkDoneNoData worddone;
			if (selected.Count() > 0) {
				// Reached only when at least one row is ticked; DialogResult is set only on
				// success, and a failure is both returned and logged.
				var workdone = potService.Savepottableau(this.DbContext, pot, selected);
				if (workdone.IsOk) {
					DialogResult = true;
					worddone = WorkDoneNoData.OK;
				} else {
					worddone = WorkDoneNoData.BuildError(WorkDoneStatus.ERROR, workdone.ErrorMessage);

					App.Logger.Error(workdone.ErrorMessage);
				}
			} else {
				// With nothing ticked, the service is never called and the error is returned.
				worddone = WorkDoneNoData.BuildError(WorkDoneStatus.ERROR, MiteroRes.Error_tabSelect_Empty);
			}
			System.Windows.Application.Current.MainWindow.Cursor = Cursors.Arrow;
			return worddone;

		}

		/// <summary>
		/// getTitletealdown
		/// </summary>
		/// <returns></returns>
		public string GetTitle() {

			// When BeanKey.IsNew is true, pot.POT_LB is appended to the label; otherwise the other
			// label is used alone.
			return BeanKey.IsNew ? MiteroRes.Selection_pot_tableau_pot + pot.POT_LB : MiteroRes.Selection_pot_tableau_Nouveau_pot;
		}

		/// <summary>
		///  appelé à l'ouverture de la fiche
		/// </summary>
		/// <param name="beanKey"></param>
		public void Opened(BeanKey beanKey) {
			this.BeanKey = beanKey;

			// IsCriterium has to be set before FillComponents, because the search below filters on
			// it.
			if (pot.POT_EPRV_FG == Constant.FG_epreuve_CRITERIUM) {
				this.IsCriterium = true;
			} else {
				this.IsCriterium = false;
			}

			//on remplit la liste
			this.FillComponents();

		}

		/// <summary>
		/// appelé lorsque la feuille a fini de s'afficher
		/// </summary>
		public void Shown() {

		}

		/// <summary>
		/// Appelé avant de fermer la fiche
		/// </summary>
		/// <returns></returns>
		public bool OnClosing() {
			bool TryClosing = true;

			return TryClosing;
		}

		/// <summary>
		/// Savoir si une modification est en cours
		/// </summary>
		/// <returns></returns>
		public bool HasPendingChanges() {

			return false;
		}

		/// <summary>
		/// is Valid
		/// </summary>
		/// <returns></returns>
		public WorkDoneNoData IsValid() {
			bool IsValidGriidoData = true;
			string myMessage = "";

			return (IsValidGriidoData) ? WorkDoneNoData.OK : WorkDoneNoData.BuildError(WorkDoneStatus.ERROR, myMessage);

		}


		/// <summary>
		/// remplir les champs
		/// </summary>
		/// <returns></returns>
		public void FillComponents() {

			listItemsSource = new ObservableCollection<pottableauBean>();

			var workdone = potService.SearchAllpottableau(this.DbContext, IsCriterium);
			if (workdone.IsOk) {

				var workdone2 = UITools.FillDataGrid<pottableauBean>(DataGridResults, workdone.Data);
				if (workdone2.IsOk) {

					// With zero rows, the grid is not rebound and the select control, save button
					// and column keep their current visibility.
					if (workdone2.Data.Count > 0) {
						listItemsSource.Clear();

						foreach (var bean in workdone2.Data) {

							// A row becomes ticked when a previous selection has an ID equal to
							// its IdTab; it then takes that entry's colour if non-null, and potID
							// is set to pot.POT_ID. Example: with a previous selection of ID 7 and
							// colour "#00FF00", the row with IdTab 7 is ticked and shows that
							// colour, while the row with IdTab 8 gets "#FF6600".
							if (Selectedpottableaux.Count() > 0) {
								foreach (var selBean in Selectedpottableaux) {
									if (selBean.ID == bean.IdTab) {
										bean.IsSelected = true;
										if (selBean.CodeCouleurpottableau != null) {
											bean.CodeCouleurpottableau = selBean.CodeCouleurpottableau;
										}
										bean.ID = selBean.ID;
										bean.potID = pot.POT_ID;

									}
								}
							} else {
								bean.CodeCouleurpottableau = "#FF6600";
							}
							// Every row left unticked is reset to the default code, whatever
							// colour it was loaded with.
							if (!bean.IsSelected) {
								bean.CodeCouleurpottableau = "#FF6600";
							}
							listItemsSource.Add(bean);

						}

						DataGridResults.ItemsSource = listItemsSource;

						SelectControl.Visibility = Visibility.Visible;
						BtnSaveRibbon.Visibility = Visibility.Visible;
						LibGroupDivColumn.Visibility = Visibility.Visible;
					}

				} else {
					MessageBox.Show(workdone2.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
					App.Logger.Error(workdone2.ErrorMessage);
				}
			} else {
				MessageBox.Show(workdone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
				App.Logger.Error(workdone.ErrorMessage);
			}
		}


		/// <summary>
		/// manage content
		/// </summary>
		public void ManageContent() {

		}

		/// <summary>
		/// Impression
		/// </summary>
		public void Print() {


		}



		/// <summary>
		/// UnselectAllCmd_Executed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
			if (listItemsSource != null) {
				foreach (var bean in listItemsSource) {
					bean.IsSelected = false;
				}
			}
			e.Handled = true;
		}

		/// <summary>
		/// SelecltAllCmd_Executed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelecltAllCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
			if (listItemsSource != null) {
				string messageError = "";

				// Only rows that have a Datetour are ticked; the others keep their state. Example:
				// with 5 rows, 2 of them undated, 3 are ticked and the message lists the 2
				// divisionLibelle values followed by Date_tour_Empty_list.
				var selected = listItemsSource.Where(bean => bean.Datetour.HasValue);
				foreach (var bean in selected) {
					bean.IsSelected = true;

				}
				if (selected.Count() < listItemsSource.Count()) {
					var notSelected = listItemsSource.Where(bean => !bean.Datetour.HasValue);
					foreach (var selectBean in notSelected) {

						messageError += "\n" + selectBean.divisionLibelle;
					}
					messageError += "\n" + MiteroRes.Date_tour_Empty_list;
				}
				if (!string.IsNullOrWhiteSpace(messageError)) {

					MessageBox.Show(messageError, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
				}
			}
			e.Handled = true;

		}

		/// <summary>
		/// BtnSaveRibbon_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnSaveRibbon_Click(object sender, RoutedEventArgs e) {
			WorkDoneNoData workDone = IsValid();
			if (workDone.IsOk) {
				// The list is cleared and refilled in place, so a caller holding the same
				// reference sees the new selection. ID is copied from IdTab so that a later
				// FillComponents can match the row through selBean.ID == bean.IdTab.
				this.Selectedpottableaux.Clear();
				foreach (var bean in this.listItemsSource) {
					if (bean.IsSelected) {
						bean.ID = bean.IdTab;
						Selectedpottableaux.Add(bean);
					}
				}

				// With an empty selection, only a message is shown and DialogResult stays unset.
				if (Selectedpottableaux.Count() > 0) {
					e.Handled = true;
					this.DialogResult = true;
				} else {
					MessageBox.Show(MiteroRes.Error_tabSelect_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				}

			} else {
				//Throw Error Validator
				MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);

			}

		}

		/// <summary>
		/// BtnColorColumn_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnColorColumn_Click(object sender, RoutedEventArgs e) {
			Button button = sender as Button;
			pottableauBean myTableaubean = button.DataContext as pottableauBean;
			// The Windows Forms colour dialog is used here, so its Color is a
			// System.Drawing.Color.
			System.Windows.Forms.ColorDialog MyDialog = new System.Windows.Forms.ColorDialog();
			System.Windows.Forms.DialogResult UserSelected = MyDialog.ShowDialog();
			if (UserSelected == System.Windows.Forms.DialogResult.OK) {
				// A named colour is stored by its name, such as "Red". For any other colour,
				// Color.Name is the ARGB hex without a leading '#', so the prefix turns "ff336699"
				// into "#ff336699".
				if (MyDialog.Color.IsNamedColor) {
					myTableaubean.CodeCouleurpottableau = MyDialog.Color.Name;
				} else {
					myTableaubean.CodeCouleurpottableau = "#" + MyDialog.Color.Name;
				}

			}
			e.Handled = true;
		}
	}
}
