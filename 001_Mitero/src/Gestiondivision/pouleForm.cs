/*
 * Lets the user spread the inscriptions of one tableau over its poules, each shown by a
 * pouleControl in ListBoxpoules, while the inscriptions not yet placed stay in
 * DataGridinscription. Opened queues FillComponents, which loads the poules and the free
 * inscriptions through divisionService, and then queues ManageContent. Beans move between grids by
 * drag and drop, the Delete key, a dossard typed into a poule, or the automatic FillAllpoule. Each
 * move renumbers Positionpoule and is recorded in ListinscriptionToSave and ListpouleToSave. Save,
 * also called by OnClosing, Print and Emptypoule, writes those records, while the poule setup
 * actions rebuild, add or delete poules directly in the database.
 */
namespace Mitero.Gestiondivision
{
	using global::Mitero.Gestiondivision.Edition;
	using global::Mitero.Properties;
	using global::Mitero.UI.Component;
	using global::Mitero.UI.Custom;
	using global::Mitero.UI.Interface;
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Data.Objects;
	using global::System.Diagnostics;
	using global::System.Drawing;
	using global::System.Linq;
	using global::System.Windows;
	using global::System.Windows.Controls;
	using global::System.Windows.Input;
	using global::System.Windows.Media;
	using global::System.Windows.Threading;
	using global::QuadaVan.Commons;
	using global::QuadaVan.Models;
	using global::QuadaVan.Models.Bean;
	using global::QuadaVan.Services;
	using System.CodeDom.Compiler;
	using System.Windows.Markup;
	using MC = System.Windows.Controls;
	using MI = System.Windows.Input;
	using System.Collections.ObjectModel;

	public partial class pouleForm : GenericDocument, IFicheTemplateControl, IDocument
	{
		/// <summary>
		/// Must be set before the queued FillComponents and ManageContent run: both loads query by
		/// it, and ManageContent dereferences tableau.tour.division.
		/// </summary>
		public tableau tableau { get; set; }

		/// <summary>
		/// One pouleControl per poule, and its Values collection is bound to ListBoxpoules. A
		/// Dictionary raises no change notifications, so code that edits it calls
		/// ListBoxpoules.Items.Refresh. FillAllpoule and Supprimerpoule address controls by their
		/// position in its enumeration.
		/// </summary>
		public Dictionary<poule, pouleControl> ListpouleControl { get; set; }

		/// <summary>
		/// Inscriptions that are in no poule, bound to DataGridinscription. When it would be empty
		/// it holds one blank inscriptionBean with ID 0, which counting, dragging, saving and
		/// FillAllpoule all skip.
		/// </summary>
		public SortableObservableCollection<inscriptionBean> Listinscriptions { get; set; }

		/// <summary>
		/// Pending writes keyed by inscription ID, each holding the poule the inscription should
		/// belong to (null for none) and its Positionpoule rank. A later tag for the same ID
		/// replaces the earlier one, and Saveinscription removes an entry only once it has been
		/// written.
		/// </summary>
		public Dictionary<Int64, KeyValuePair<poule, int?>> ListinscriptionToSave { get; set; }

		/// <summary>
		/// Poules with pending changes, each held at most once; a null entry stands for
		/// DataGridinscription. HasPendingChanges reads only this list.
		/// </summary>
		public List<poule> ListpouleToSave { get; set; }


		/// <summary>
		/// Poules whose grille changed in Parampoule. Savepoule generates their parties once and
		/// then drops them from this list.
		/// </summary>
		public List<poule> ListpouleGeneratepartie { get; set; }

		public string GetTitle()
		{
            return null;
		}

		/// <summary>
		/// The grid where the current drag or Delete started. DeleteRowFromGrid uses its Name to
		/// pick the collection to remove from, and uses its DataContext, when that is a poule, to
		/// tag the rows that move up.
		/// </summary>
		public DataGrid DragFrom { get; set; }

		public pouleForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Both calls are queued at the same Render priority, so they run later and in the order
		/// queued.
		/// </summary>
		public void Opened(BeanKey beanKey)
		{
			this.BeanKey = beanKey;

			this.Dispatcher.BeginInvoke(DispatcherPriority.Render,
			                            (Action) (() => FillComponents(
			                                                          )));

			this.Dispatcher.BeginInvoke(DispatcherPriority.Render,
			                            (Action) (() => ManageContent()));
		}

		//Eventually to compose form size.
		public void Shown()
		{
		}

		//Called when the form is closing, could be productive to check if the data
		//must be saved either the form is full.
		public bool OnClosing()
		{
			// Yes closes only if Save succeeds, otherwise the error is shown and the form stays
			// open. Cancel keeps the form open. No leaves the switch and falls through to the
			// discard below.
			if (HasPendingChanges())
			{
				MessageBoxResult messageBoxResult =
					System.Windows.MessageBox.Show(MiteroRes.Form_Modified,
					                               MiteroRes.MessageBox_Title,
					                               MessageBoxButton.YesNoCancel,
					                               MessageBoxImage.Question);

				switch (messageBoxResult)
				{
					case MessageBoxResult.Yes:
						WorkDoneNoData workDoneNoData = Save();
						if (workDoneNoData.IsOk)
						{
							return true;
						}
						System.Windows.MessageBox.Show(workDoneNoData.ErrorMessage,
						                               MiteroRes.MessageBox_Title_Error,
						                               MessageBoxButton.OK,
						                               MessageBoxImage.Hand);
						return false;

					case MessageBoxResult.Cancel:
						// Do not close.
						return false;
				}
			}

			// Reached with no pending changes or after No. Emptying the list makes
			// HasPendingChanges false without writing anything, while ListinscriptionToSave keeps
			// its entries.
			this.ListpouleToSave.Clear();

			return true;
		}

		/// <summary>
		/// Inscription moves count too, because TaginscriptionForSave always tags their poule (or
		/// null) in this list as well.
		/// </summary>
		public bool HasPendingChanges()
		{
			var ret = false;

			if (this.ListpouleToSave.Count > 0)
			{
				ret = true;
			}

			return ret;
		}

		public WorkDoneNoData IsValid()
		{
			return null;
		}

		/// <summary>
		/// Recreates every tracking collection before loading, so any pending change is dropped;
		/// Supprimerpoule calls it to reload after its own writes. Errors from both loads are
		/// logged and joined, one per line, into a single message box.
		/// </summary>
		public void FillComponents()
		{
			var errorMessage = "";

			this.ListpouleControl = new Dictionary<poule, pouleControl>();

			this.Listinscriptions = new SortableObservableCollection<inscriptionBean>();

			this.ListinscriptionToSave = new Dictionary<Int64, KeyValuePair<poule, int?>>();

			this.ListpouleGeneratepartie = new List<poule>();
			this.ListpouleToSave = new List<poule>();

			// Load the all Poules.
			WorkDoneNoData resultPoule = FillListpoule();
			if (!resultPoule.IsOk)
			{
				errorMessage = errorMessage + "\n" + resultPoule.ErrorMessage;
				App.Logger.Error(resultPoule.ErrorMessage);
			}

			// Load the all inscriptions.
			WorkDoneNoData resultListinscription = FillListinscription();
			if (!resultListinscription.IsOk)
			{
				errorMessage = errorMessage + "\n" + resultListinscription.ErrorMessage;
				App.Logger.Error(resultListinscription.ErrorMessage);
			}

			if (!string.IsNullOrWhiteSpace(errorMessage))
			{
				MessageBox.Show(errorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// A DIV_BL_CORPO of 1 shows clubCorpoColumn instead of clubColumn; any other value shows
		/// clubColumn.
		/// </summary>
		public void ManageContent()
		{
			if (tableau.tour.division.DIV_BL_CORPO == 1)
			{
				clubCorpoColumn.Visibility = Visibility.Visible;
				clubColumn.Visibility = Visibility.Hidden;
			}
			else
			{
				clubCorpoColumn.Visibility = Visibility.Hidden;
				clubColumn.Visibility = Visibility.Visible;
			}
		}

		#region Print

		/// <summary>
		/// Pending changes are saved first, and printing stops if that fails. The query is
		/// deferred, so each poule's list is copied from its control's listItemSource when the
		/// query is enumerated, not on this line.
		/// </summary>
		public void Print()
		{
			if (HasPendingChanges())
			{
				WorkDoneNoData workDone = Save();
				if (!workDone.IsOk)
				{
					MessageBox.Show(workDone.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}
			}

			var listpouleBean = from item in this.ListpouleControl
			                    select new KeyValuePair<poule, List<inscriptionBean>>(item.Key, item.Value.listItemSource.ToList());

			PopupPrintpoule popup = new PopupPrintpoule(listpouleBean);
			popup.Owner = Application.Current.MainWindow;
			popup.ShowDialog();
		}

		#endregion

		#region Save

		/// <summary>
		/// Makes two passes over ListpouleToSave. The first writes inscriptions; the second calls
		/// CleanclassementOfpoule for each non-null poule, only after the inscriptions of every
		/// poule are written. Errors are joined into one WorkDoneNoData. The list is cleared even
		/// when some writes failed, while failed inscriptions stay in ListinscriptionToSave.
		/// </summary>
		public WorkDoneNoData Save()
		{
			var errorMessage = "";
			Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

			// Save all change on changed poules
			foreach (poule poule in ListpouleToSave)
			{
				// The null entry stands for DataGridinscription, whose beans are written with no
				// poule.
				if (poule == null)
				{
					var listBean = DataGridinscription.ItemsSource as IEnumerable<inscriptionBean>;

					List<inscriptionBean> list = listBean.ToList();

					// A first item with ID 0 is the blank bean, so there is nothing to write.
					if (list.Count > 0 && list[0].ID != 0)
					{
						errorMessage = errorMessage + SaveListinscription(list);
					}
				}
				else
				{
					// Save all change on poule inscriptions
					errorMessage = errorMessage + Savepoule(poule);
				}
			}

			foreach (poule poule in ListpouleToSave)
			{
				if (poule != null)
				{
					WorkDoneNoData workDone = divisionService.CleanclassementOfpoule(this.DbContext, poule);
					if (!workDone.IsOk)
					{
						errorMessage = errorMessage + "\n" + workDone.ErrorMessage;
						App.Logger.Error(workDone.ErrorMessage);
					}
				}
			}

			ListpouleToSave.Clear();

			WorkDoneNoData ret = !string.IsNullOrWhiteSpace(errorMessage) ? WorkDoneNoData.BuildError(WorkDoneStatus.Error, errorMessage) : WorkDoneNoData.OK;

			Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
			return ret;
		}

		/// <summary>
		/// Sets IsBold on each bean that shares its Numclub with at least one other bean of the
		/// list. For clubs A, B, A, the first and third beans are bold and the second is not. Every
		/// pair is compared, so the cost grows with the square of the list size.
		/// </summary>
		public void CheckinscriptionSameclub(ObservableCollection<inscriptionBean> list)
		{
			foreach (inscriptionBean beanFirst in list)
			{
				bool isBold = false;
				foreach (inscriptionBean bean in list.Where(bean => bean != beanFirst))
				{
					if (beanFirst.Numclub == bean.Numclub)
					{
						isBold = true;
					}
				}
				beanFirst.IsBold = isBold;
			}
		}

		#endregion

		#region Utils

		public WorkDoneNoData FillListpoule()
		{
			WorkDone<IEnumerable<poule>> workDone = divisionService.SearchpouleBean(this.DbContext, tableau);
			if (workDone.IsOk)
			{
				if (ListpouleControl == null)
				{
					ListpouleControl = new Dictionary<poule, pouleControl>();
				}

				// Poules are sorted by POUL_CD read as an integer, so "10" comes after "2". A code
				// that is not a whole number makes int.Parse throw.
				foreach (poule poule in workDone.Data.ToList().OrderBy(poule => int.Parse(poule.POUL_CD)))
				{
					// Every control gets the same handlers as the one Ajouterpoule creates, so
					// drag, drop, Delete, the parameter button and dossard entry all route back to
					// this form.
					pouleControl pouleControleControl = new pouleControl();
					pouleControleControl.Initialize(this.DbContext, poule, tableau.TAB_ID);

					pouleControleControl.DataGridpoule.MouseMove += DataGridResults_MouseMove;
					pouleControleControl.DataGridpoule.Drop += DataGridResults_DragDrop;
					pouleControleControl.parampoule.Click += parampoule_Click;
					pouleControleControl.TbAjoutDossard.KeyDown += TbAjoutDossard_KeyDown;
					pouleControleControl.DataGridpoule.PreviewKeyDown += PouleControlGrid_PreviewKeyDown;

					// A poule already present keeps its key but gets the new control, so reloading
					// does not add a second entry for it.
					if (ListpouleControl.ContainsKey(poule))
					{
						ListpouleControl[poule] = pouleControleControl;
					}
					else
					{
						ListpouleControl.Add(poule, pouleControleControl);
					}
				}
				ListBoxpoules.ItemsSource = ListpouleControl.Values;
				return WorkDoneNoData.OK;
			}
			else
			{
				App.Logger.Error(workDone.ErrorMessage);
				return WorkDoneNoData.BuildError(WorkDoneStatus.Error, workDone.ErrorMessage);
			}
		}

		/// <summary>
		/// Loads beans through divisionService.SearchDispopouleinscriptionBean and lets
		/// UI.UITools.FillDataGrid turn them into a list. It then rebinds DataGridinscription to
		/// Listinscriptions instead of the source that FillDataGrid set.
		/// </summary>
		public WorkDoneNoData FillListinscription()
		{
			string errorMessage = "";
			WorkDone<IEnumerable<inscriptionBean>> workDone = divisionService.SearchDispopouleinscriptionBean(this.DbContext, tableau);

			if (workDone.IsOk)
			{
				WorkDone<List<inscriptionBean>> workDoneGrid = UI.UITools.FillDataGrid(DataGridinscription, workDone.Data, false, false);

				if (workDoneGrid.IsOk)
				{
					// An empty result leaves one blank bean with ID 0, which the rest of the form
					// treats as an empty row.
					if (workDoneGrid.Data.Count == 0)
					{
						Listinscriptions.Add(new inscriptionBean());
					}
					else
					{
						foreach (var bean in workDoneGrid.Data)
						{
							this.Listinscriptions.Add(bean);
						}
					}
					this.Listinscriptions.Sort(insc => insc.Positiontour);
					DataGridinscription.ItemsSource = Listinscriptions;
				}
				else
				{
					errorMessage += workDoneGrid.ErrorMessage;
					App.Logger.Error(workDoneGrid.ErrorMessage);
				}
			}
			else
			{
				errorMessage += workDone.ErrorMessage;
				App.Logger.Error(workDone.ErrorMessage);
			}

			return string.IsNullOrWhiteSpace(errorMessage) ? WorkDoneNoData.OK : WorkDoneNoData.BuildError(WorkDoneStatus.Error, errorMessage);
		}

		/// <summary>
		/// Removing first makes the last call for an ID win. Tagging inscription 42 for poule P
		/// with rank 3, and then for null, null, leaves only the null entry. The poule is tagged as
		/// well, so HasPendingChanges sees the change.
		/// </summary>
		public void TaginscriptionForSave(long idinscription, poule poule, int? rang)
		{
			if (ListinscriptionToSave.ContainsKey(idinscription))
			{
				ListinscriptionToSave.Remove(idinscription);
			}

			ListinscriptionToSave.Add(idinscription, new KeyValuePair<poule, int?>(poule, rang));

			TagpouleForSave(poule);
		}

		/// <summary>
		/// Remove then add keeps one entry per poule and moves it to the end, so Save handles the
		/// most recently tagged poule last. Null is a valid entry meaning DataGridinscription.
		/// </summary>
		public void TagpouleForSave(poule poule)
		{
			if (ListpouleToSave.Contains(poule))
			{
				ListpouleToSave.Remove(poule);
			}

			ListpouleToSave.Add(poule);
		}

		/// <summary>
		/// Moves a bean back to the free list. Its Positionpoule is cleared, it is inserted, and
		/// the list is reordered by Positiontour, with beans lacking one placed last. The bean is
		/// tagged with no poule, and only then does DeleteRowFromGrid remove it from the grid named
		/// by DragFrom, using the rank saved beforehand to close the gap it left there.
		/// </summary>
		private void DropDataGridinscription(inscriptionBean dragItem)
		{
			int? oldRang = dragItem.Positionpoule;

			dragItem.Positionpoule = null;
			Listinscriptions.Insert(0, dragItem);

			this.Listinscriptions.Sort(insc => !insc.Positiontour.HasValue ? int.MaxValue : insc.Positiontour);

			TaginscriptionForSave(dragItem.ID, null, null);
			DeleteRowFromGrid(dragItem, oldRang);
		}

		/// <summary>
		/// Places dragItem in pControlDrop at the rank of the row it was dropped on, shifting the
		/// Positionpoule of later beans and tagging each change. Any exception, such as a null drop
		/// row or a row whose ID is not in the list, ends the method without a message.
		/// </summary>
		private void DropDataGridpoule(inscriptionBean dragItem, pouleControl pControlDrop, bool isSameGrid, DataGridRow dropRow)
		{
			try
			{
				poule poule = pControlDrop.poule;
				SortableObservableCollection<inscriptionBean> items = pControlDrop.listItemSource;

				// Only a bean from another grid adds a row. The drop is refused when the list
				// already holds more items than GRIL_NB_EQUIPE, for example 5 items with
				// GRIL_NB_EQUIPE 4.
				if (!isSameGrid && items.Count > poule.grille_rencontre.GRIL_NB_EQUIPE)
				{
					MessageBox.Show(MiteroRes.Error_Max_joueur_poule, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
					return;
				}

				var dropRowItem = dropRow.DataContext as inscriptionBean;
				inscriptionBean bean = items.First(insc => insc.ID == dropRowItem.ID);
				// The target rank is that of the row dropped on. The blank row has no rank, so
				// dropping on it uses the item count, which puts the bean last.
				int rang = bean.Positionpoule.HasValue ? bean.Positionpoule.Value : items.Count;
				int? oldRang = dragItem.Positionpoule;
				// From another grid, beans at or after the target rank get one higher rank. With
				// ranks 1, 2, 3 and a drop on rank 2, the old 2 and 3 become 3 and 4 and the new
				// bean takes 2. DeleteRowFromGrid then removes the bean from its source.
				if (!isSameGrid)
				{
					foreach (inscriptionBean ins in items.Where(ins => ins.Positionpoule >= rang))
					{
						inscriptionBean insc = ins;
						insc.Positionpoule = insc.Positionpoule + 1;
						TaginscriptionForSave(ins.ID, poule, ins.Positionpoule);
					}

					dragItem.Positionpoule = rang;
					items.Add(dragItem);
					DeleteRowFromGrid(dragItem, oldRang);
				}
				else
				{
					// In the same grid, the gap at oldRang is closed first and a gap is then
					// opened at rang. Dropping D (4) on B (2) in A1 B2 C3 D4 finds nothing above 4
					// to close. B, C and D then become 3, 4 and 5, and D is set to 2 below, giving
					// A1 D2 B3 C4.
					foreach (inscriptionBean ins in items.Where(ins => ins.Positionpoule > oldRang))
					{
						inscriptionBean insc = ins;
						insc.Positionpoule = insc.Positionpoule - 1;
						TaginscriptionForSave(ins.ID, poule, ins.Positionpoule);
					}

					foreach (inscriptionBean ins in items.Where(ins => ins.Positionpoule >= rang))
					{
						inscriptionBean insc = ins;
						insc.Positionpoule = insc.Positionpoule + 1;
						TaginscriptionForSave(ins.ID, poule, ins.Positionpoule);
					}

					// A rang equal to the item count means the drop was at the end, and after the
					// gap closes that position is one lower. Dropping A (1) on C (3) in A1 B2 C3
					// D4 makes B, C and D become 1, 2 and 3. D is then raised to 4 and A takes 3,
					// giving B1 C2 A3 D4.
					dragItem.Positionpoule = rang == items.Count() ? rang - 1 : rang;
				}

				// Beans without a rank, such as the blank row, sort last.
				items.Sort(insc => insc.Positionpoule.GetValueOrDefault(Int32.MaxValue));

				// Bold marks depend on the whole list, so they are recomputed after every
				// placement.
				CheckinscriptionSameclub(items);

				// This final tag overrides any shifted rank the loops recorded for dragItem
				// itself.
				TaginscriptionForSave(dragItem.ID, poule, dragItem.Positionpoule);
				pControlDrop.DataGridpoule.UnselectAll();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Removes bean from the collection behind DragFrom: Listinscriptions for the free grid, or
		/// the listItemSource of the pouleControl that contains a poule grid. Beans ranked after
		/// oldRang move up one and are tagged, so ranks 1, 2, 3 losing 2 leave 1 and 2. With a null
		/// oldRang the lifted comparison is false and nothing shifts. The source poule, or null for
		/// the free grid, is tagged last.
		/// </summary>
		public void DeleteRowFromGrid(inscriptionBean bean, int? oldRang)
		{
			SortableObservableCollection<inscriptionBean> items = null;
			// Delete from datagridInscription
			if (DragFrom.Name.Equals("DataGridinscription"))
			{
				items = Listinscriptions;
			}
			else if (DragFrom.Name.Equals("DataGridpoule"))
			{
				pouleControl pControl = UI.UITools.FindVisualParent<pouleControl>(DragFrom);
				items = pControl.listItemSource;
			}

			items.Remove(bean);

			foreach (inscriptionBean ins in items.Where(i => i.Positionpoule > oldRang))
			{
				inscriptionBean insc = ins;
				insc.Positionpoule = insc.Positionpoule - 1;
				TaginscriptionForSave(ins.ID, DragFrom.DataContext as poule, ins.Positionpoule);
			}

			CheckinscriptionSameclub(items);

			if (DragFrom.DataContext is poule)
			{
				TagpouleForSave(DragFrom.DataContext as poule);
			}
			else
			{
				TagpouleForSave(null);
			}
		}

		/// <summary>
		/// Returns every real bean of the control to the free list with no rank and no poule, and
		/// leaves the control one blank row. It rebinds and refreshes the control's grid so the
		/// change shows, then reorders the free list with beans lacking Positiontour last.
		/// </summary>
		public void RemoveAllinscriptionOfpoule(pouleControl control)
		{
			foreach (var bean in control.listItemSource)
			{
				if (bean.ID != 0)
				{
					bean.Positionpoule = null;
					Listinscriptions.Add(bean);
					TaginscriptionForSave(bean.ID, null, null);
				}
			}

			control.listItemSource.Clear();
			control.listItemSource.Add(new inscriptionBean());
			control.DataGridpoule.ItemsSource = control.listItemSource;
			control.DataGridpoule.Items.Refresh();

			this.Listinscriptions.Sort(insc => !insc.Positiontour.HasValue ? int.MaxValue : insc.Positiontour);
		}

		/// <summary>
		/// Does the same for every poule but leaves the grids bound as they are. The blank row left
		/// in each listItemSource is what FillAllpoule's capacity test allows for.
		/// </summary>
		public void RemoveAllinscriptionOfAllpoule()
		{
			foreach (pouleControl control in ListpouleControl.Values)
			{
				foreach (var bean in control.listItemSource)
				{
					if (bean.ID != 0)
					{
						bean.Positionpoule = null;
						Listinscriptions.Add(bean);
						TaginscriptionForSave(bean.ID, null, null);
					}
				}

				control.listItemSource.Clear();
				control.listItemSource.Add(new inscriptionBean());
			}
			this.Listinscriptions.Sort(insc => !insc.Positiontour.HasValue ? int.MaxValue : insc.Positiontour);
		}

		/// <summary>
		/// Deals the free inscriptions, in their current order, across the poules in a snake
		/// pattern; with 3 poules the targets run 0, 1, 2, 2, 1, 0, 0, 1, 2. A full poule passes
		/// the bean to the next poule in the current direction, wrapping round, and a search that
		/// gets back to its start ends. Placed beans are tagged and removed from the free list
		/// afterwards.
		/// </summary>
		public void FillAllpoule()
		{
			// nb Group
			int nbPoule = this.ListpouleControl.Count;

			// group numero
			int groupNumber = 0;
			int garant = 0;

			int directionSwitch = 1;
			int countitem = 0;
			List<inscriptionBean> itemnotoadd = new List<inscriptionBean>();
			int nbInscription = this.Listinscriptions.Where(i => i.ID != 0).Count();
			// Callers must ensure there is at least one poule, since this remainder divides by
			// ListpouleControl.Count outside the try block.
			int resteofdivide = nbInscription % this.ListpouleControl.Count;

			try
			{
				foreach (var item in this.Listinscriptions)
				{
					if (item.ID == 0)
					{
						continue;
					}

					// In the last, partial round the snake is overridden so the leftover beans go
					// to the highest-index poules. For example, 7 beans over 3 poules leave 1, and
					// the seventh bean goes to poule 2 (3 - (7 - 6)) instead of 0.
					if (resteofdivide > 0 && countitem >= (nbInscription - resteofdivide))
					{
						groupNumber = directionSwitch > 0 ? this.ListpouleControl.Count - (nbInscription - countitem) : this.ListpouleControl.Count - countitem % this.ListpouleControl.Count - 1;
					}

					bool isOk = false;

					// garant records the first poule tried, to detect a full circle.
					garant = groupNumber;

					while (true)
					{
						KeyValuePair<poule, pouleControl> kpair = this.ListpouleControl.ElementAt(groupNumber);
						pouleControl pCtrl = kpair.Value;
						poule poule = pCtrl.poule;
						DataGrid grp = pCtrl.DataGridpoule;
						SortableObservableCollection<inscriptionBean> items = pCtrl.listItemSource;
						// GRIL_NB_EQUIPE + 1 leaves room for the blank row that
						// RemoveAllinscriptionOfAllpoule puts in each poule; with that row
						// present, the first bean gets rank 1.
						if ((items.Count < poule.grille_rencontre.GRIL_NB_EQUIPE + 1))
						{
							itemnotoadd.Add(item);
							int rang = items.Count;
							item.Positionpoule = rang;
							items.Add(item);
							items.Sort(insc => insc.Positionpoule.GetValueOrDefault(Int32.MaxValue));
							TaginscriptionForSave(item.ID, poule, item.Positionpoule);
							break;
						}

						// Steps in the current direction and wraps past either end: going up from
						// the last poule leads to 0, and going down from 0 leads to the last.
						int isupdow = groupNumber + directionSwitch;
						groupNumber = isupdow < nbPoule ? ((isupdow < 0) ? nbPoule - 1 : isupdow) : 0;


						// Back at the starting poule, the loop ends unless that poule holds fewer
						// items than GRIL_NB_EQUIPE.
						if (groupNumber == garant)
						{
							kpair = this.ListpouleControl.ElementAt(garant);
							pCtrl = kpair.Value;
							poule poule2 = pCtrl.poule;
							SortableObservableCollection<inscriptionBean> items2 = pCtrl.listItemSource;
							if ((items2.Count < poule2.grille_rencontre.GRIL_NB_EQUIPE))
							{
								isOk = true;
							}
						}

						if (!isOk && groupNumber == garant)
						{
							break;
						}
					}

					// Advances for the next bean and bounces at the ends, reversing direction;
					// this is what repeats the end poules in the snake.
					groupNumber += directionSwitch;

					if (groupNumber < 0)
					{
						groupNumber = 0;
						directionSwitch = 1;
					}
					else if (groupNumber >= nbPoule)
					{
						groupNumber = nbPoule - 1;
						directionSwitch = -1;
					}

					countitem++;
				}

				foreach (pouleControl pCtrl in this.ListpouleControl.Values)
				{
					pCtrl.CheckinscriptionSameclub();
				}

				// Removal waits until after the loop because changing Listinscriptions while it is
				// being enumerated would throw.
				foreach (var item in itemnotoadd)
				{
					this.Listinscriptions.Remove(item);
				}

				if (this.Listinscriptions.Count == 0)
				{
					this.Listinscriptions.Add(new inscriptionBean());
				}
			}
			catch
			{
				// Any failure during placement, for instance a poule without grille_rencontre,
				// shows a warning message box.
				MessageBox.Show("Veuillez vérifier le paramétrage des poules", "Attention", MessageBoxButton.OK, MessageBoxImage.Warning);
			}
		}

		#endregion

		#region Action

		/// <summary>
		/// After confirmation, and a second confirmation if any party has been played, sends every
		/// inscription back to the free list and writes that. It then resets each poule's
		/// tableau_parties, calls CleanclassementOfpoule, and runs Save and DbContext.SaveChanges.
		/// The pending lists are cleared first, so only the changes made here are written.
		/// </summary>
		public void Emptypoule()
		{
			string errorMessage = "";

			MessageBoxResult res = MessageBoxResult.Yes;

			if (this.ListpouleControl.Count > 0)
			{
				// The first question is asked only when there are poules; with none, the work
				// below is skipped.
				res = MessageBox.Show(MiteroRes.Msg_Empty_All_poules, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
			}

			if (res != MessageBoxResult.Yes)
			{
				return;
			}

			MessageBoxResult result = MessageBoxResult.Yes;

			if (QuadaVan.Services.divisionService.HaspartiePlayedInListpoule(new List<poule>(this.ListpouleControl.Keys)))
			{
				result = MessageBox.Show(MiteroRes.Msg_All_poule_Has_partie_Played, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
			}

			if (result != MessageBoxResult.Yes)
			{
				return;
			}

			Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
			// Remove all inscrition from all poules
			if (this.ListpouleControl.Count > 0)
			{
				this.ListinscriptionToSave.Clear();
				this.ListpouleToSave.Clear();
				this.ListpouleGeneratepartie.Clear();
				RemoveAllinscriptionOfAllpoule();

				string errorMessage = SaveListinscription(new List<inscriptionBean>(Listinscriptions));

				foreach (poule poule in this.ListpouleControl.Keys)
				{
					foreach (var tab in poule.tableau_parties)
					{
						WorkDoneNoData workDoneReset = QuadaVan.Services.divisionService.Resettableaupartie(this.DbContext, tab, false);
						if (!workDoneReset.IsOk)
							errorMessage += "\n" + workDoneReset.ErrorMessage;
					}

					WorkDoneNoData workDoneClean = QuadaVan.Services.divisionService.CleanclassementOfpoule(this.DbContext, poule);
					if (!workDoneClean.IsOk)
						errorMessage += "\n" + workDoneClean.ErrorMessage;
				}
				// At this point ListpouleToSave holds only the null entry tagged by
				// RemoveAllinscriptionOfAllpoule, so Save retries just the free-list inscriptions
				// not yet written.
				WorkDoneNoData workDoneSave = Save();
				if (!workDoneSave.IsOk)
					errorMessage += "\n" + workDoneSave.ErrorMessage;

				this.DbContext.SaveChanges();
				if (!string.IsNullOrWhiteSpace(errorMessage))
				{
					App.Logger.Error(errorMessage);
					MessageBox.Show(errorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
			Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
		}

		/// <summary>
		/// Empties every poule into the free list and deals the inscriptions out again with
		/// FillAllpoule. Nothing is written; the moves stay pending until Save. Pending inscription
		/// entries are cleared first because both steps re-tag each bean they move, and the Count
		/// check keeps FillAllpoule from dividing by zero.
		/// </summary>
		public void Fillpoule()
		{
			Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
			// Remove all inscrition from all poules
			if (this.ListpouleControl.Count > 0)
			{
				this.ListinscriptionToSave.Clear();
				RemoveAllinscriptionOfAllpoule();
				FillAllpoule();
			}
			Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
		}

		/// <summary>
		/// Null asks for the setup of all poules.
		/// </summary>
		public void Parampoule()
		{
			Parampoule(null);
		}

		/// <summary>
		/// With a control, edits that poule's grille. If the change is accepted, the poule is
		/// tagged for saving and for party generation. If it now holds more named players than
		/// GRIL_NB_EQUIPE, its parties are deleted and its players freed. Without a control,
		/// replaces every poule through ParamAllpoule and saves the tour's poule count and grille.
		/// Global.isSaveNewPoule records whether the popup was accepted, and Ajouterpoule reads it
		/// after this call.
		/// </summary>
		public void Parampoule(pouleControl control)
		{
			string errorMessage = "";
			PopupParampoule paramPopup = new PopupParampoule();

			poule poule = control != null ? control.poule : null;
			// Kept so the poule's grille id can be put back if the user declines the played-party
			// warning.
			long gridId = poule?.GRIL_ID_RENC ?? 0;

			paramPopup.Opened(this.DbContext, this.tableau.tour, poule);
			paramPopup.Owner = Application.Current.MainWindow;

			// Cancelling the popup ends here with the flag set to false.
			if (paramPopup.ShowDialog().Value == false)
			{
				Global.isSaveNewPoule = false;
				return;
			}

			Global.isSaveNewPoule = true;

			if (control != null)
			{
				MessageBoxResult result = MessageBoxResult.Yes;
				if (QuadaVan.Services.divisionService.HaspartiePlayedInpoule(poule))
				{
					result = MessageBox.Show(string.Format(MiteroRes.Msg_poule_Has_partie_Played, poule.POUL_CD), MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
				}

				if (result == MessageBoxResult.Yes)
				{
					// Only beans whose Nom is set are counted against this number.
					int nbjoueur = poule.grille_rencontre.GRIL_NB_EQUIPE;

					Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

					int nbjoueurincontrol = 0;

					foreach (inscriptionBean bean in control.listItemSource)
					{
						if (bean.Nom != null)
						{
							nbjoueurincontrol++;
						}
					}
					// When there are too many players for nbjoueur, every party of the poule is
					// deleted and all its inscriptions return to the free list.
					if (nbjoueurincontrol > nbjoueur)
					{
						List<tableau_partie> listpartie = poule.tableau_parties.ToList();

						foreach (tableau_partie p in listpartie)
						{
							divisionService.Deletetableaupartie(this.DbContext, p, true);
						}

						RemoveAllinscriptionOfpoule(control);
					}

					control.ChangeGrille(paramPopup.poule.GRIL_ID_RENC);

					// The Contains guards keep each poule at most once in both lists.
					if (!ListpouleToSave.Contains(poule))
					{
						ListpouleToSave.Add(poule);
					}

					if (!ListpouleGeneratepartie.Contains(poule))
					{
						ListpouleGeneratepartie.Add(poule);
					}
					Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
				}
				else
				{
					// When the user declines, the grille id captured before the popup is restored
					// on the poule.
					poule.GRIL_ID_RENC = gridId;
				}
			}
			else
			{
				MessageBoxResult result = MessageBoxResult.Yes;
				if (this.ListpouleControl.Count > 0)
				{
					result = MessageBox.Show(MiteroRes.Msg_Reset_All_poules, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
				}

				if (result != MessageBoxResult.Yes)
				{
					return;
				}

				// Counts the parties of all poules that have a cellule_pot row, using one query
				// per party, to decide whether to show the Cell_pot warning.
				var count = 0;

				foreach (poule p in this.ListpouleControl.Keys)
				{
					foreach (tableau_partie tab in p.tableau_parties)
					{
						var cell = this.DbContext.cellule_pot.FirstOrDefault(cel => cel.TABPART_ID_TABLEAU == tab.TABPART_ID_TABLEAU);
						if (cell != null)
						{
							count++;
						}
					}
				}

				if (count > 0)
				{
					result = MessageBox.Show(MiteroRes.Cell_pot, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
					if (result != MessageBoxResult.Yes)
					{
						return;
					}
				}

				result = MessageBoxResult.Yes;

				if (QuadaVan.Services.divisionService.HaspartiePlayedInListpoule(new List<poule>(this.ListpouleControl.Keys)))
				{
					result = MessageBox.Show(MiteroRes.Msg_All_poule_Has_partie_Played, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
				}

				if (result == MessageBoxResult.Yes)
				{
					Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

					List<poule> list = paramPopup.listpoule;
					errorMessage += ParamAllpoule(list);

					// The tour takes the poule count and grille chosen in the popup, and Savetour
					// writes them.
					this.tableau.tour.TOUR_NB_POULE = paramPopup.parampoule.Nbpoule;
					this.tableau.tour.GRIL_ID_RENC = paramPopup.parampoule.IdGrille;

					WorkDoneNoData result_save = divisionService.Savetour(DbContext, this.tableau.tour, true);

					if (!result_save.IsOk)
					{
						errorMessage = errorMessage + "\n" + result_save.ErrorMessage;
					}

					if (!string.IsNullOrWhiteSpace(errorMessage))
					{
						MessageBox.Show(errorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
				}
			}
		}

		/// <summary>
		/// Replaces all poules of the tableau. It frees and writes every inscription, deletes each
		/// existing poule and every tirage of the tableau, and numbers the popup's poules from 1:
		/// three poules get POUL_CD "1", "2" and "3", POUL_LB made of MiteroRes.poule plus that
		/// number, and the same POUL_NM_GROUPE. It then saves them and rebuilds the controls,
		/// returning the collected error text.
		/// </summary>
		public string ParamAllpoule(List<poule> list)
		{
			string errorMessage = "";
			this.ListpouleToSave.Clear();
			this.ListpouleGeneratepartie.Clear();
			RemoveAllinscriptionOfAllpoule();

			errorMessage = SaveListinscription(new List<inscriptionBean>(Listinscriptions));

			foreach (pouleControl pouleCtrl in this.ListpouleControl.Values)
			{
				WorkDoneNoData result = divisionService.Deletepoule(this.DbContext, pouleCtrl.poule, true);
				if (!result.IsOk)
				{
					errorMessage = errorMessage + "\n" + result.ErrorMessage;
					App.Logger.Error(result.ErrorMessage);
				}
			}

			WorkDone<IEnumerable<tirage>> workDoneList = divisionService.GetAlltirageOftableau(this.DbContext, this.tableau.TAB_ID);
			if (workDoneList.IsOk)
			{
				var tirageToUpdate = workDoneList.Data.ToList();
				foreach (tirage tirage in tirageToUpdate)
				{
					divisionService.Deletetirage(this.DbContext, tirage);
				}
			}
			else
			{
				errorMessage = errorMessage + "\n" + workDoneList.ErrorMessage;
				App.Logger.Error(workDoneList.ErrorMessage);
			}

			// The old controls are dropped before FillListpoule adds one per saved poule.
			this.ListpouleControl.Clear();

			int notableaucd = 1;
			foreach (poule pou in list)
			{
				pou.DIV_ID = this.tableau.tour.DIV_ID;
				pou.TAB_ID = this.tableau.TAB_ID;
				pou.POUL_CD = notableaucd.ToString();
				pou.POUL_LB = MiteroRes.poule + notableaucd.ToString();
				pou.POUL_NM_GROUPE = (short) notableaucd;
				notableaucd++;
			}

			WorkDoneNoData workDone = divisionService.SaveAllpoule(this.DbContext, list, this.tableau);
			if (workDone.IsOk)
			{
				WorkDoneNoData workDoneFill = FillListpoule();
				if (workDoneFill.IsOk)
				{
					ListBoxpoules.Items.Refresh();
				}
				else
				{
					errorMessage = errorMessage + "\n" + workDoneFill.ErrorMessage;
					App.Logger.Error(workDoneFill.ErrorMessage);
				}
			}
			else
			{
				errorMessage = errorMessage + "\n" + workDone.ErrorMessage;
				App.Logger.Error(workDone.ErrorMessage);
			}

			return errorMessage;
		}

		/// <summary>
		/// Creates one poule after the highest group number, saves it and reloads the controls,
		/// then opens its parameter popup. If the popup was accepted, it generates the poule's
		/// parties and saves the tour and the poule again. The pending poule lists are cleared at
		/// the start.
		/// </summary>
		public void Ajouterpoule()
		{
			// Uses one more than the highest existing group number, or 1 when there is no pool or
			// none has a number.
			short newPoulecode = (short) ((this.tableau.poules.Max(p => p.POUL_NM_GROUPE) ?? 0) + 1);

			this.ListpouleToSave.Clear();
			this.ListpouleGeneratepartie.Clear();
			List<poule> list = new List<poule>();
			poule pou = new poule();


			pou.DIV_ID = this.tableau.tour.DIV_ID;
			pou.division = this.tableau.tour.division;
			pou.TAB_ID = this.tableau.TAB_ID;
			pou.POUL_CD = newPoulecode.ToString();

			// The label counts controls, not group numbers, so with groups 1 and 3 the new poule
			// gets code 4 but label number 3.
			pou.POUL_LB = MiteroRes.poule + (this.ListpouleControl.Count + 1).ToString();
			pou.POUL_NM_GROUPE = newPoulecode;
			pou.POUL_NM_TABLEAU = newPoulecode;

			pou.POUL_BL_MANUAL = 0;
			pou.POUL_ID = IdentityService.GetIdPoule();
			pou.POUL_BL_VIRTUEL = 0;
			pou.POUL_LB_USER_MODIF = Constant.LB_USER;

			pou.POUL_DT_CREATION = DateTime.Now;

			list.Add(pou);

			WorkDoneNoData result = divisionService.SaveAllpoule(this.DbContext, list, this.tableau);

			if (result.IsOk)
			{
				WorkDoneNoData workDone = FillListpoule();

				if (workDone.IsOk)
				{
					ListBoxpoules.Items.Refresh();
				}
				else
				{
					App.Logger.Error(workDone.ErrorMessage);
				}
			}
			else
			{
				App.Logger.Error(result.ErrorMessage);
			}

			// This new control for pou replaces, through the indexer, any entry FillListpoule made
			// for the same key, and gets the same handlers.
			pouleControl control = new pouleControl();
			control.Initialize(this.DbContext, pou, this.tableau.TAB_ID);

			control.DataGridpoule.MouseMove += DataGridResults_MouseMove;
			control.DataGridpoule.Drop += DataGridResults_DragDrop;
			control.parampoule.Click += parampoule_Click;
			control.TbAjoutDossard.KeyDown += TbAjoutDossard_KeyDown;
			control.DataGridpoule.PreviewKeyDown += PouleControlGrid_PreviewKeyDown;

			ListpouleControl[pou] = control;
			ListBoxpoules.ItemsSource = ListpouleControl.Values;
			ListBoxpoules.Items.Refresh();

			// The tour's poule count follows the control count; Savetour below writes it only when
			// the popup is accepted.
			this.tableau.tour.TOUR_NB_POULE = ListpouleControl.Count;

			// Parampoule sets Global.isSaveNewPoule, which decides the step below. It can also
			// reset the cursor to Arrow, so Wait is set again after it.
			Parampoule(control);

			Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
			if (Global.isSaveNewPoule)
			{
				QuadaVan.Services.divisionService.GeneratepartieOfpoule(this.DbContext, pou, this.tableau);

				QuadaVan.Services.divisionService.Savetour(this.DbContext, this.tableau.tour, true);

				QuadaVan.Services.divisionService.SaveAllpoule(this.DbContext, list, this.tableau);
			}

			ListBoxpoules.Items.Refresh();
			Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
		}

		/// <summary>
		/// After confirmation, deletes the last poule in ListpouleControl's enumeration. Its
		/// inscriptions go back to the free list, the poule is deleted, the free list is written
		/// and the tour is saved, then FillComponents reloads everything. Nothing happens when
		/// there is no poule.
		/// </summary>
		public void Supprimerpoule()
		{
			int pouleNumber = -1;
			pouleNumber = this.ListpouleControl.Count - 1;
			if (pouleNumber != -1)
			{
				pouleControl pControl = this.ListpouleControl.ToList()[pouleNumber].Value;

				MessageBoxResult res = MessageBoxResult.Yes;

				res = MessageBox.Show("Êtes-vous sur de vouloir supprimer : " + pControl.poule.POUL_LB, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

				if (res != MessageBoxResult.Yes)
				{
					return;
				}

				Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
				this.ListpouleToSave.Clear();
				this.ListpouleGeneratepartie.Clear();

				foreach (var bean in pControl.listItemSource)
				{
					if (bean.ID != 0)
					{
						bean.Positionpoule = null;
						Listinscriptions.Add(bean);
						TaginscriptionForSave(bean.ID, null, null);
					}
				}

				pControl.listItemSource.Clear();

				WorkDoneNoData workDoneDelete = QuadaVan.Services.divisionService.Deletepoule(this.DbContext, pControl.poule, true);
				string errorMessage = workDoneDelete.IsOk ? "" : "\n" + workDoneDelete.ErrorMessage;

				Listinscriptions.Sort(insc => !insc.Positiontour.HasValue ? int.MaxValue : insc.Positiontour);
				errorMessage += SaveListinscription(new List<inscriptionBean>(Listinscriptions));
				QuadaVan.Services.divisionService.Savetour(this.DbContext, this.tableau.tour, true);
				// FillComponents recreates all collections and reloads them from the database, so
				// the free list and the controls reflect the writes above.
				FillComponents();
				Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
				if (!string.IsNullOrWhiteSpace(errorMessage))
				{
					App.Logger.Error(errorMessage);
					MessageBox.Show(errorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
		}

		/// <summary>
		/// Writes one poule. If a party was played and the user says No, nothing is written and an
		/// empty string comes back, so Save counts the poule as done. Otherwise its inscriptions
		/// are written with this poule, and its parties are generated if Parampoule flagged it.
		/// ReplaceinscriptionInpartieOfpoule, GenerateclassementOfpoule and FillclassementOfpoule
		/// then run in turn, each only if the one before succeeded.
		/// </summary>
		public string Savepoule(poule poule)
		{
			string errorMessage = "";
			MessageBoxResult res = MessageBoxResult.Yes;
			if (QuadaVan.Services.divisionService.HaspartiePlayedInpoule(poule))
			{
				res = MessageBox.Show(string.Format(MiteroRes.Msg_poule_Has_partie_Played_joueur, poule.POUL_CD), MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
			}

			if (res == MessageBoxResult.Yes)
			{
				// A first bean with ID 0 is the blank row, which means the poule has no
				// inscription to write.
				List<inscriptionBean> listBean = (ListpouleControl[poule].DataGridpoule.ItemsSource as IEnumerable<inscriptionBean>).ToList();

				if (listBean.Count > 0 && listBean[0].ID != 0)
				{
					errorMessage = errorMessage + SaveListinscription(listBean, poule);
				}

				if (ListpouleGeneratepartie.Contains(poule))
				{
					divisionService.GeneratepartieOfpoule(this.DbContext, poule, this.tableau);
					ListpouleGeneratepartie.Remove(poule);
				}

				WorkDoneNoData workDone = divisionService.ReplaceinscriptionInpartieOfpoule(this.DbContext, poule, listBean);

				if (workDone.IsOk)
				{
					WorkDoneNoData workDoneclassement = divisionService.GenerateclassementOfpoule(this.DbContext, poule);

					if (workDoneclassement.IsOk)
					{
						WorkDoneNoData workClassFill = divisionService.FillclassementOfpoule(this.DbContext, poule, listBean);
						if (!workClassFill.IsOk)
						{
							errorMessage = errorMessage + "\n" + workClassFill.ErrorMessage;
							App.Logger.Error(workClassFill.ErrorMessage);
						}
					}
					else
					{
						errorMessage = errorMessage + "\n" + workDoneclassement.ErrorMessage;
						App.Logger.Error(workDoneclassement.ErrorMessage);
					}
				}
				else
				{
					errorMessage = errorMessage + "\n" + workDone.ErrorMessage;
					App.Logger.Error(workDone.ErrorMessage);
				}
			}

			return errorMessage;
		}

		/// <summary>
		/// Writes the given beans with no poule.
		/// </summary>
		public string SaveListinscription(List<inscriptionBean> listBean)
		{
			string errorMessage = SaveListinscription(listBean, null);

			return errorMessage;
		}

		/// <summary>
		/// Writes only beans that have a pending entry. The poule written comes from the argument,
		/// not from the entry, while the rank comes from the entry. Error texts are concatenated.
		/// </summary>
		public string SaveListinscription(List<inscriptionBean> listBean, poule poule)
		{
			string errorMessage = "";
			foreach (inscriptionBean bean in listBean)
			{
				if (this.ListinscriptionToSave.ContainsKey(bean.ID))
				{
					errorMessage = errorMessage + Saveinscription(bean, poule);
				}
			}

			return errorMessage;
		}

		/// <summary>
		/// Loads the inscription entity, sets its poule and INSC_NB_RANG_POULE (a null rank becomes
		/// 0), and saves it. The pending entry is removed only on success, so a failed write is
		/// tried again at the next save that reaches this bean.
		/// </summary>
		public string Saveinscription(inscriptionBean bean, poule poule)
		{
			string errorMessage = "";
			WorkDone<inscription> workDone = divisionService.GetinscriptionById(this.DbContext, bean.ID);

			inscription ins = null;
			if (workDone.IsOk)
			{
				ins = workDone.Data;
				KeyValuePair<poule, int?> pair = ListinscriptionToSave[bean.ID];
				ins.poule = poule;
				ins.INSC_NB_RANG_POULE = (int) (pair.Value.HasValue ? pair.Value.Value : 0);
				WorkDoneNoData resultMajInscr = divisionService.Saveinscriptionpoule(this.DbContext, ins);
				if (!resultMajInscr.IsOk)
				{
					errorMessage = resultMajInscr.ErrorMessage;
				}
				else
				{
					ListinscriptionToSave.Remove(bean.ID);
				}
			}
			else
			{
				errorMessage = "\n" + workDone.ErrorMessage;
				App.Logger.Error(workDone.ErrorMessage);
			}

			return errorMessage;
		}

		#endregion

		/// <summary>
		/// ContainerFromIndex returns null when the row has no generated container, for instance
		/// when it is virtualized out of view.
		/// </summary>
		public DataGridRow GetRow(int index, DataGrid dt)
		{

			DataGridRow row = (DataGridRow) dt.ItemContainerGenerator.ContainerFromIndex(index);

			return row;
		}

		#region EventHandler
		/// <summary>
		/// A Windows Forms timer ticks on the thread that created it, so the handler can touch WPF
		/// elements directly.
		/// </summary>
		private System.Windows.Forms.Timer inscritsTimer;

		/// <summary>
		/// Creates the 50 ms timer and subscribes to Unloaded only on the first load. Every load
		/// starts the timer and Unloaded stops it.
		/// </summary>
		private void Border_Loaded_1(object sender, RoutedEventArgs e)
		{
			if (inscritsTimer == null)
			{
				inscritsTimer = new System.Windows.Forms.Timer();
				inscritsTimer.Interval = (50);
				inscritsTimer.Tick += MyTimer_Tick;
				((FrameworkElement) sender).Unloaded += Border_Unloaded_1;
			}
			inscritsTimer.Start();
		}

		private void Border_Unloaded_1(object sender, RoutedEventArgs e)
		{
			if (inscritsTimer != null)
			{
				inscritsTimer.Stop();
			}
		}

		private void MyTimer_Tick(object sender, EventArgs e)
		{
			// Counts only real inscriptions, leaving the blank row out.
			this.nombreInscrits.Header = this.Listinscriptions.Where(i => i.ID != 0).Count();
		}

		/// <summary>
		/// Ignores anything but the Drop event, and drags of the blank row. The target grid's Name
		/// picks the action. The free grid takes the bean back. A poule grid places it at the rank
		/// of the row under the pointer, as a reorder when the bean came from that same grid.
		/// </summary>
		void DataGridResults_DragDrop(object sender, DragEventArgs e)
		{
			DataGrid dataGrid = sender as DataGrid;
			inscriptionBean dragItem = e.Data.GetData(typeof (inscriptionBean)) as inscriptionBean;

			if (e.RoutedEvent.Name != "Drop" || dragItem.ID == 0)
			{
				return;
			}

			string name = dataGrid.Name;

			if (name.Equals("DataGridinscription")) 
			{
				DropDataGridinscription(dragItem);
			}
			else if (name.Equals("DataGridpoule"))
			{
				pouleControl pCtrl = UI.UITools.FindVisualParent<pouleControl>(e.OriginalSource as UIElement);

				bool isSameGrid = false;
				if (dataGrid == this.DragFrom)
				{
					isSameGrid = true;
				}

				var dropRow = UI.UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);

				DropDataGridpoule(dragItem, pCtrl, isSameGrid, dropRow);
			}
			// Keeps the blank row when the drop emptied the free list.
			if (this.Listinscriptions.Count == 0)
			{
				this.Listinscriptions.Add(new inscriptionBean());
			}
		}

		/// <summary>
		/// Starts a move drag of the selected row while the left button is held. DragFrom is set
		/// first because DoDragDrop does not return until the drop ends, and the drop handlers read
		/// DragFrom.
		/// </summary>
		private void DataGridResults_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton != MouseButtonState.Pressed)
				return;

			DataGrid list = sender as DataGrid;

			object data = list.SelectedItem;
 
			if (data != null)
			{
				DataGridRow draggedItem = (DataGridRow) list.ItemContainerGenerator.ContainerFromItem(data);

				if (draggedItem != null)
				{
					this.DragFrom = list;

					DragDrop.DoDragDrop(draggedItem, data, DragDropEffects.Move);
				}
			}
		}

		void parampoule_Click(object sender, RoutedEventArgs e)
		{
			pouleControl pCtrl = UI.UITools.FindVisualParent<pouleControl>(e.OriginalSource as UIElement);
			Parampoule(pCtrl);
			// Marked handled so the click does not bubble further up the tree.
			e.Handled = true;
		}

		/// <summary>
		/// Delete on a real row sends it back to the free list, with this grid as DragFrom so the
		/// bean is taken out of this poule. Every key is marked handled, so the grid runs none of
		/// its own key handling.
		/// </summary>
		private void PouleControlGrid_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Delete)
			{
				pouleControl pCtrl = UI.UITools.FindVisualParent<pouleControl>(e.OriginalSource as UIElement);
				inscriptionBean rowItem = pCtrl.DataGridpoule.SelectedItem as inscriptionBean;

				if (rowItem != null && rowItem.ID != 0)
				{
					DragFrom = sender as DataGrid;

					DropDataGridinscription(rowItem);
				}
			}
			e.Handled = true;
		}

		private void DataGridResults_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Marks every key as handled, so the grid this handler is attached to gets no keyboard
			// input of its own.
			e.Handled = true;
		}

		/// <summary>
		/// On Enter, moves the free inscription whose Dossard matches the typed number into this
		/// poule, then clears the box. Non-numeric text is rejected with a warning, the box is
		/// emptied and focus is given back once pending input is processed. Only the free list is
		/// searched, so a dossard already in a poule is reported as not found.
		/// </summary>
		private void TbAjoutDossard_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Return)
			{
				return;
			}

			bool isGood = true;


			TextBox txtBox = sender as TextBox;

			if (!string.IsNullOrWhiteSpace(txtBox.Text))
			{
				int result = 0;
				
				if (!int.TryParse(txtBox.Text, out result))
				{
					System.Windows.MessageBox.Show(MiteroRes.error_not_numeric, MiteroRes.MessageBox_Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
					isGood = false;
					txtBox.Text = "";
					txtBox.Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() => txtBox.Focus()));
				}
			}

			if (isGood)
			{
				inscriptionBean result = Listinscriptions.FirstOrDefault(i => i.Dossard.ToString() == txtBox.Text);

				if (result != null)
				{
					pouleControl pCtrl = UI.UITools.FindVisualParent<pouleControl>(txtBox);
					var ItemsSource = pCtrl.DataGridpoule.ItemsSource as IEnumerable<inscriptionBean>;
					List<inscriptionBean> listBean = ItemsSource.ToList();

					if (listBean.Count == 1 && listBean[0].ID == 0)
					{
						listBean.RemoveAt(0);
					}

					// Targets the poule's last row. When that is the blank row, which has no rank,
					// DropDataGridpoule uses the item count, so a poule holding only that row
					// gives the new bean rank 1.
					DataGridRow row = GetRow(pCtrl.listItemSource.Count - 1, pCtrl.DataGridpoule);

					// Set so DeleteRowFromGrid takes the bean out of the free list.
					DragFrom = this.DataGridinscription;

					DropDataGridpoule(result, pCtrl, false, row);
				}
				else
				{
					System.Windows.MessageBox.Show(MiteroRes.dossard_Not_Found, MiteroRes.MessageBox_Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
				}
			}

			// The box is emptied after every Enter, whether or not a dossard was found.
			txtBox.Text = "";
		}
		#endregion
	}
}
