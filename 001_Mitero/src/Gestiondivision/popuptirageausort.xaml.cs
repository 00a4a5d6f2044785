/*
 * Edits the draw of one tableau: which entrant number goes to each seed (tête de série) and to
 * each ranking place in each pool. Opened stores the data context and the tableau, then
 * FillComponents loads the seeds and the saved draw cells through divisionService and builds one
 * grid line per ranking with one cell per pool; ManageContent must run after it because its
 * generated columns bind to those cells by index. Typed values are checked on LostFocus, and Excel
 * clipboard pastes are checked in full, against duplicates across both lists and against
 * TABREF_NB_JOUEURS_REF. Save sends only beans in the Modified state, and closing the window asks
 * what to do with pending changes.
 */
using Microsoft.Win32;
using Mitero.UI;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour PopuptirageAuSort.xaml
    /// </summary>
    public partial class PopuptirageAuSort : Window
    {
        /// <summary>
        /// Table being drawn: TAB_ID keys loading and saving, poules sets the number of pool
        /// columns, and tableau_ref gives the highest allowed position.
        /// </summary>
        public tableau tableau;
        /// <summary>
        /// Context handed to every divisionService call made by this window.
        /// </summary>
        public miteroEntities DbContext;
        /// <summary>
        /// Seeds bound to DataGridTeteSerie; their tiragePosition values share one number space
        /// with the pool cells when duplicates are looked for.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<inscriptionBean> listTeteSerie;
        /// <summary>
        /// One bean per ranking line; its tirages list is indexed by zero-based pool column, which
        /// the generated column bindings and the "textbox_j" names rely on.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<tiragepouleBean> listtirage;
        public Dictionary<int, string> listPosition;
        private System.Windows.Forms.Timer MyTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Private events used only as holders for handler delegates, which ManageContent
        /// subscribes once and then attaches to every generated TextBox through
        /// FrameworkElementFactory.AddHandler.
        /// </summary>
        private event RoutedEventHandler TextBoxLostFocus;
        private event RoutedEventHandler TextBoxSetFocus;
        private event KeyEventHandler TextBoxPreviewKeyDown;

        /// <summary>
        /// True from the moment a rejected value schedules focus back to its box until that refocus
        /// has happened; it makes TextBox_LostFocus skip the check once.
        /// </summary>
        private bool IsResetFocus;

        /// <summary>
        /// Only loads the XAML; nothing is usable until Opened has been called.
        /// </summary>
        public PopuptirageAuSort()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initialisation du l'objet.
        /// </summary>
        /// <param name="bdd"></param>
        /// <param name="tab"></param>
        public void Opened(miteroEntities bdd, tableau tab)
        {
            this.DbContext = bdd;
            this.tableau = tab;

            // Fresh collections are created here because FillComponents only adds to them.
            this.listTeteSerie = new System.Collections.ObjectModel.ObservableCollection<inscriptionBean>();
            this.listtirage = new System.Collections.ObjectModel.ObservableCollection<tiragepouleBean>();

            listPosition = new Dictionary<int, string>();

            // FillComponents must come first: ManageContent builds bindings to tirages[j] for each
            // pool, and those cells exist only once FillComponents has created them.
            this.FillComponents();
            this.ManageContent();
        }

        /// <summary>
        /// Sauvegarde des modifications en cours.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // The returned flag is true when saving failed, so the Closing handler can keep the
            // window open.
            bool isError = false;
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            // These queries are lazy and are only enumerated inside Savetirage; a line is sent as
            // a whole when its own BeanState is Modified.
            var listtiragemodified = listtirage.Where(tir => tir.BeanState == BeanState.Modified);
            var listtetesModified = listTeteSerie.Where(tete => tete.BeanState == BeanState.Modified);
            
            WorkDoneNoData result = divisionService.Savetirage(DbContext, tableau.TAB_ID, listtiragemodified, listtetesModified);
            // On failure the message is both shown and logged; the in-memory edits are kept.
            if (!result.IsOk)
            {
                MessageBox.Show(result.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(result.ErrorMessage);
                isError = true;
            }
            // The wait cursor is restored after a successful or failed save.
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            return isError;
        }

        /// <summary>
        /// Chargement des objets de la popup à partir de la base de données.
        /// </summary>
        public void FillComponents()
        {
            // Chargement des éléments des tete de serie
            WorkDone<IEnumerable<inscriptionBean>> resultTete = divisionService.SearchTeteDeSerieinscriptionBean(DbContext, tableau);
            // A failed seed search leaves the seed list empty, but the draw lines are still built
            // below.
            if (resultTete.IsOk)
            {
                foreach (inscriptionBean inscri in resultTete.Data)
                {
                    listTeteSerie.Add(inscri);
                }
            }
            else
            {
                MessageBox.Show(resultTete.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(resultTete.ErrorMessage);
            }

            // Chargement des éléments des tirages (existants dans la base)
            WorkDone<IEnumerable<tirageBean>> result = divisionService.SearchtirageBean(DbContext, tableau.TAB_ID);
            // Stays null when the search fails or returns no rows, so every cell below is then
            // created blank.
            IEnumerable<tirageBean> listtiragedanbase = null;
            if (result.IsOk)
            {
                if (result.Data.Count() > 0)
                {
                    listtiragedanbase = result.Data;
                }
            }
            else
            {
                MessageBox.Show(result.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(result.ErrorMessage);
            }

            // Initialisation des lignes de tirage sur base du nombre de poules
            if (tableau != null && tableau.poules != null)
            {
                // The number of lines is the largest team count among the pools. Example: pools of
                // 4, 5 and 4 teams give 5 lines of 3 cells each, so the 5th line also holds cells
                // for the 4-team pools.
                int maxClassement = tableau.poules.Count > 0 ? tableau.poules.Max(p => p.grille_rencontre.GRIL_NB_EQUIPE) : 0;

                for (int numLigne = 0; numLigne < maxClassement; numLigne++)
                {
                    tiragepouleBean tirPouleBean = new tiragepouleBean();
                    // ID and classement are both the 1-based ranking, which BtnExport_Click later
                    // uses to order the lines.
                    tirPouleBean.ID = numLigne + 1;
                    tirPouleBean.classement = numLigne + 1;
                    bool isLineQualified = false;
                    for (int numColonne = 0; numColonne < tableau.poules.Count; numColonne++)
                    {
                        tirageBean tirageFromBase = null;
                        if (listtiragedanbase != null)
                        {
                            // Saved cells are matched on 1-based line and column; only the first
                            // match is used.
                            tirageFromBase = listtiragedanbase.FirstOrDefault(tir => tir.NumLine == numLigne + 1 && tir.NumColumn == numColonne + 1);
                        }
                        // Creation a vide
                        if (tirageFromBase == null)
                        {
                            tirageFromBase = new tirageBean();
                            tirageFromBase.NumLine = numLigne + 1;
                            tirageFromBase.NumColumn = numColonne + 1;
                        }
                        // Si la derniere case de la ligne est noire
                        if (tirageFromBase.Qualified)
                        {
                            isLineQualified = true;
                        }

                        // Each cell keeps a back-reference to its line.
                        tirageFromBase.Parent = tirPouleBean;
                        tirPouleBean.tirages.Add(tirageFromBase);
                    }
                    tirPouleBean.Qualified = isLineQualified;
                    listtirage.Add(tirPouleBean);
                }
            }

            DataGridTeteSerie.ItemsSource = listTeteSerie;
            this.DataGridtirage.ItemsSource = this.listtirage;
            // The seed count is shown in the header.
            this.nombreTetesDeSerie.Header = this.listTeteSerie.Count;
        }


        /// <summary>
        /// Mise en page des objets grâce aux données chargées.
        /// </summary>
        public void ManageContent()
        {
            var columns = new List<DataGridTemplateColumn>();

            // Subscribing here adds the handlers once; the same delegate instances are then shared
            // by every column's template.
            this.TextBoxLostFocus += new RoutedEventHandler(this.TextBox_LostFocus);
            this.TextBoxSetFocus += new RoutedEventHandler(this.TextBox_SetFocus);
            this.TextBoxPreviewKeyDown += new KeyEventHandler(this.TextBox_PreviewKeyDown_1);
            // One template column per pool; j is the zero-based index into tirages and the header
            // shows j + 1.
            for (int j = 0; j < tableau.poules.Count; j++)
            {
                DataGridTemplateColumn gridCol = new DataGridTemplateColumn();
                gridCol.MinWidth = 30;
                gridCol.Header = j + 1;
                gridCol.CellStyle = (Style)FindResource("CellNoFocus");

                FrameworkElementFactory txtFactory = new FrameworkElementFactory(typeof(TextBox));
                // The source is only written when the box loses focus, the same event on which
                // TextBox_LostFocus checks the typed value.
                Binding bind = new Binding() { Path = new PropertyPath("tirages[" + j + "].StrValue"), NotifyOnSourceUpdated = true, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus };

                // This binding has no source set, so it resolves against the cell's DataContext,
                // the line's tiragepouleBean: a box can only be typed in while its line is
                // Qualified.
                Binding trigger = new Binding() { Path = new PropertyPath("Qualified"), NotifyOnSourceUpdated = true };

                txtFactory.SetValue(TextBox.IsEnabledProperty, trigger);
                txtFactory.SetValue(TextBox.TextProperty, bind);
                txtFactory.SetValue(TextBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                txtFactory.SetValue(TextBox.WidthProperty, 30d);
                // TextBox_LostFocus recovers the column by splitting this name on '_', so the
                // "textbox_" prefix and the index must stay in this form.
                txtFactory.SetValue(TextBox.NameProperty, "textbox_" + j.ToString());

                txtFactory.AddHandler(TextBox.LostFocusEvent, this.TextBoxLostFocus);
                txtFactory.AddHandler(TextBox.GotFocusEvent, this.TextBoxSetFocus);
                txtFactory.AddHandler(TextBox.PreviewKeyDownEvent, this.TextBoxPreviewKeyDown);

                DataTemplate newCellTemplate = new DataTemplate();
                newCellTemplate.VisualTree = txtFactory;
                gridCol.CellTemplate = newCellTemplate;

                columns.Add(gridCol);
                this.DataGridtirage.Columns.Add(gridCol);
            }
        }

        /// <summary>
        /// Indique si les données ont été modifiés après la mise en place des données.
        /// </summary>
        /// <returns></returns>
        public bool HasPendingChanges()
        {
            // Uses the same Modified filters as Save, so it is true exactly when Save would have
            // something to send.
            bool hasPendingChanged = false;
            // Changement à sauvegarder dans les tirages.
            var listtiragemodified = listtirage.Where(tir => tir.BeanState == BeanState.Modified);
            var listtetesModified = listTeteSerie.Where(tete => tete.BeanState == BeanState.Modified);

            if (listtiragemodified.Count() > 0 || listtetesModified.Count() > 0)
            {
                hasPendingChanged = true;
            }
            return hasPendingChanged;
        }

        /// <summary>
        /// Depth-first search returning the first descendant of type T; returns default when parent
        /// is null or nothing matches.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            if (parent == null)
            {
                return child;
            }
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Finds the row container, then its cell presenter; if the presenter is not generated yet,
        /// the row is scrolled into view and looked up again. The cell can still be null when it is
        /// virtualized, and null is returned when the row is not found.
        /// </summary>
        public DataGridCell GetCell(int row, int column)
        {
            DataGridRow rowContainer = GetRow(row) as DataGridRow;

            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer) as DataGridCellsPresenter;
                if (presenter == null)
                {
                    DataGridtirage.ScrollIntoView(rowContainer, DataGridtirage.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer) as DataGridCellsPresenter;
                }
                // try to get the cell but it may possibly be virtualized
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                return cell;
            }
            return null;
        }

        /// <summary>
        /// A virtualized row has no container; when the index is in range, layout is updated and
        /// the item scrolled into view before one retry. The result is null when the index is out
        /// of range.
        /// </summary>
        public DataGridRow GetRow(int index)
        {
            // get the parent DataGridRow of a certain cell, f.e. DataGridRow rowContainer = GetRow(cell.Row.GetIndex());
            DataGridRow rowContainer = (DataGridRow)(DataGridtirage.ItemContainerGenerator.ContainerFromIndex(index));
            if (rowContainer == null)
            // may be virtualized, bring into view and try again
            {
                if (DataGridtirage.Items.Count > index)
                {
                    DataGridtirage.UpdateLayout();
                    DataGridtirage.ScrollIntoView(DataGridtirage.Items[index]);
                    rowContainer = (DataGridRow)(DataGridtirage.ItemContainerGenerator.ContainerFromIndex(index));

                }
            }
            return rowContainer;
        }

        #region Methods d'evenements
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // The result of Save is not checked here; Close then raises Closing, which calls
            // HasPendingChanges again before the window goes.
            Save();
            this.MyTimer.Stop();
            this.Close();
            e.Handled = true;
        }

        /// <summary>
        /// Sélection automtique du texte dans une case du tirage au sort.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_SetFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// Checks a typed position once the box loses focus: it must not be in use elsewhere and
        /// must not exceed the table's player count.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // After a rejected value, focus is sent back to the box. A LostFocus raised while
            // focus is moved back is not checked, and the flag is cleared once the box has focus
            // again.
            if (!IsResetFocus)
            {
                TextBox tb = sender as TextBox;

                int value = 0;
                // Non-numeric text, including an empty box, ends the handler without any check or
                // message.
                if (!int.TryParse(tb.Text, out value))
                {
                    return;
                }
                // The DataContext tells which bean the box edits: a pool line (the cell is then
                // picked by column) or a seed.
                object objmanagement = tb.DataContext;
                object objectSource = null;
                if (objmanagement is tiragepouleBean)
                {
                    // Example: a box named "textbox_2" edits tirages[2], the third pool.
                    int numColumn = int.Parse(tb.Name.Split('_')[1]);
                    objectSource = (objmanagement as tiragepouleBean).tirages[numColumn];
                }
                else if (objmanagement is inscriptionBean)
                {
                    objectSource = objmanagement as inscriptionBean;
                }

                // The bean being edited is passed so that its own current value does not count as
                // a duplicate.
                KeyValuePair<bool, string> result = this.IsPositionDoublonExist(value, objectSource);
                if (result.Key)
                {
                    MessageBox.Show(string.Format(Properties.MiteroRes.Error_tirage_Position_Exist, result.Value), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Refocus is deferred at Input priority so it runs after the current focus
                    // change has finished; the flag is set right after scheduling, so the
                    // LostFocus raised by that refocus is skipped.
                    tb.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                        new System.Action(delegate ()
                        {
                            tb.Focus();
                            IsResetFocus = false;
                        }));

                    IsResetFocus = true;
                    return;
                }
                else
                {
                    // Only an upper bound is checked: with TABREF_NB_JOUEURS_REF = 16, 16 is
                    // accepted and 17 rejected.
                    if (value > this.tableau.tableau_ref.TABREF_NB_JOUEURS_REF)
                    {
                        MessageBox.Show(string.Format(Properties.MiteroRes.Error_tirage_Range, this.tableau.tableau_ref.TABREF_NB_JOUEURS_REF), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        tb.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                            new System.Action(delegate ()
                            {
                                tb.Focus();
                                this.IsResetFocus = false;
                            }));

                        this.IsResetFocus = true;
                        return;
                    }
                }
            }
            else
            {
                // Clears the flag for the LostFocus that happens while focus is sent back, so the
                // next real LostFocus is checked again.
                this.IsResetFocus = false;
            }
        }

        #region private function
        /// <summary>
        /// Returns (true, label) when value is already used by a pool cell or a seed other than
        /// objectSource; label is the resource naming the list where it was found. Pool cells are
        /// searched first, so a value used in both lists reports the pool label.
        /// </summary>
        private KeyValuePair<bool, string> IsPositionDoublonExist(int value, object objectSource)
        {
            bool result = false;
            string label = null;
            tirageBean tirageBean = null;
            inscriptionBean tetesBean = null;
            if (objectSource is tirageBean)
            {
                tirageBean = objectSource as tirageBean;
            }
            else if (objectSource is inscriptionBean)
            {
                tetesBean = objectSource as inscriptionBean;
            }

            foreach (tiragepouleBean parent in this.listtirage)
            {
                foreach (tirageBean tirbean in parent.tirages)
                {
                    // Reference comparison: only the very cell being edited is skipped, not other
                    // cells holding the same value.
                    if (tirbean != tirageBean)
                    {
                        // Cells whose Value is null never equal an int, so empty cells are
                        // ignored.
                        if (value == tirbean.Value)
                        {
                            result = true;
                            label = Properties.MiteroRes.tirage_poule;
                            break;
                        } 
                    }
                }
                if (result == true)
                {
                    break;
                }
            }
            // Seeds are scanned only when no pool cell matched.
            if (!result)
            {
                foreach (inscriptionBean myTetes in this.listTeteSerie)
                {
                    if (myTetes != tetesBean)
                    {
                        if (value == myTetes.tiragePosition)
                        {
                            result = true;
                            label = Properties.MiteroRes.Tete_Serie;
                            break;
                        }
                    }
                }
            }
            return new KeyValuePair<bool, string>(result, label);
        }

        /// <summary>
        /// Reacts to a tick being removed, from a pool line or a seed. If values are already set,
        /// the user chooses between clearing them and putting the tick back.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox control = sender as CheckBox;
            // Returns when the box is still checked.
            if (control.IsChecked.Value == true)
            {
                return;
            }
            if (control.DataContext is tiragepouleBean)
            {
                tiragepouleBean bean = control.DataContext as tiragepouleBean;
                // A line whose cells are all empty can be unticked with no question.
                if (bean.tirages.Count(tir => tir.Value != null) <= 0)
                {
                    // Si on ne trouve rien pour le classements, on ne fait rien pour la manipulation des classements
                    return;
                }
                MessageBoxResult result = MessageBox.Show(Properties.MiteroRes.Error_tirage_Init_classement, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        // Reinitialisation des valeurs
                        foreach (tirageBean tirage in bean.tirages)
                        {
                            // Yes leaves the line unqualified with all its cells emptied.
                            tirage.Value = null;
                        }
                        break;
                    case MessageBoxResult.No:
                        // No sets Qualified back to true, so the line stays qualified and its
                        // cells stay editable.
                        bean.Qualified = true;
                        break;
                    default:
                        break;
                }
            }
            else if (control.DataContext is inscriptionBean)
            {
                inscriptionBean bean = control.DataContext as inscriptionBean;
                // A seed with no position can be unticked with no question.
                if (bean.tiragePosition != null)
                {
                    MessageBoxResult allResult = MessageBox.Show(Properties.MiteroRes.Error_tirage_Init_Position, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    switch (allResult)
                    {
                        case MessageBoxResult.Yes:
                            bean.tiragePosition = null;
                            break;
                        case MessageBoxResult.No:
                            // On remet la case cochee si on ne veut pas vider la position de la tete de serie
                            bean.tirageQualified = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Yes saves and keeps the window open only when saving failed; No closes and drops the
        /// edits; Cancel keeps the window open.
        /// </summary>
        private void tirageSortWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool needBlockClosing = false;
            if (HasPendingChanges())
            {
                MessageBoxResult result = MessageBox.Show(Properties.MiteroRes.Form_Modified, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                switch (result)
                {
                    case MessageBoxResult.Yes:
                        needBlockClosing = Save();
                        break;
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Cancel:
                        needBlockClosing = true;
                        break;
                }
            }
            e.Cancel = needBlockClosing;
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            // One flag per line, at index classement - 1, holding that line's Qualified value.
            List<bool> listGrey = new List<bool>();

            PopupExportQualifies popup = new PopupExportQualifies();
            popup.Owner = Application.Current.MainWindow;
            // Nothing is exported when the dialog is cancelled or no template was chosen.
            if (popup.ShowDialog() == true && !String.IsNullOrWhiteSpace(popup.SelectedTemplate))
            {
                tableau table = this.tableau;

                // Recuperation des couleurs des lignes
                for (int numLigne = 0; numLigne < listtirage.Count; numLigne++)
                {
                    // Lines are looked up by classement so the flags come out in ranking order,
                    // whatever the order of listtirage.
                    tiragepouleBean line = listtirage.First(t => t.classement == numLigne + 1);
                    listGrey.Add(line.Qualified);
                }

                // If the query fails, nothing is written and no message is shown.
                WorkDone<IEnumerable<KeyValuePair<object[], inscriptionBean>>> result = divisionService.RecupjoueurQualifies(table, listGrey);
                if (result.IsOk)
                {
                    // The last argument is true only when the division's DIV_BL_CORPO equals 1.
                    UITools.UpdateExcelQualifies2(popup.SelectedTemplate, result.Data, (this.tableau.tour.division.DIV_BL_CORPO == 1) );
                }
            }
        }

        private void DataGridtirage_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        
        /// <summary>
        /// Depth-first search for a descendant of type T. With an empty name the first T found is
        /// returned; otherwise a T must also be a FrameworkElement with that Name. A T whose name
        /// does not match is not searched into.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            T foundChild = null;
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (!(child is T))
                {
                    foundChild = FindChild<T>(child, childName);
                    if (foundChild != null) break;
                }
                else
                if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }
            return foundChild;
        }

        /// <summary>
        /// Up and Down arrows move focus vertically between cells and Return moves to the next
        /// element; the key is not marked handled.
        /// </summary>
        private void TextBox_PreviewKeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                (sender as TextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
            }
            else if (e.Key == Key.Up)
            {
                (sender as TextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
            }
            else if (e.Key == Key.Return)
            {
                (sender as TextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

            }
        }

        /// <summary>
        /// Deselection de toutes les cases a cocher.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void UnselectAllCmd_Executed(object sender, RoutedEventArgs e)
        {
            // Counts the seeds that already hold a position.
            int? nbPlacesExistantes = this.listTeteSerie.Count(i => i.tiragePosition.HasValue);
            if (nbPlacesExistantes.HasValue && nbPlacesExistantes.Value > 0)
            {
                // Yes clears every position and unticks all seeds; No keeps the positions and
                // ticks every seed again.
                MessageBoxResult result = MessageBox.Show(Properties.MiteroRes.Error_tirage_Init_Position, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        foreach (inscriptionBean bean in this.listTeteSerie)
                        {
                            bean.tiragePosition = null;
                            bean.tirageQualified = false;
                        }
                        break;
                    case MessageBoxResult.No:

                        foreach (inscriptionBean bean in this.listTeteSerie)
                        {
                            bean.tirageQualified = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // With no positions set, every seed is simply unticked.
                foreach (inscriptionBean bean in this.listTeteSerie)
                {
                    bean.tirageQualified = false;
                }
            }
        }


        /// <summary>
        /// Selection de toutes les cases a cocher.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void SelecltAllCmd_Executed(object sender, RoutedEventArgs e)
        {
            // Ticks every seed without touching positions.
            foreach (inscriptionBean bean in this.listTeteSerie)
            {
                bean.tirageQualified = true;
            }
        }

        

        /// <summary>
        /// Pastes one column of Excel cells into the positions of the ticked seeds. Every cell is
        /// checked before any write, so a rejected paste changes nothing.
        /// </summary>
        private void BtnPasteTirageTeteSeries_Click(object sender, RoutedEventArgs e)
        {
            if (!Clipboard.ContainsData("XML Spreadsheet"))
            {
                MessageBox.Show("Le contenu du Press-Papier ne peut-être utlisé pour coller les données du tirage au sort.\r\nVeuillez copier une zone de cellules d'une feuille Excel compatible avec le nombre de poules et le nombre de qualifiés par poule.", Properties.MiteroRes.MessageBox_Title);
                return;
            }
            // The number of pasted rows must equal the number of ticked seeds.
            int nbQualifies = this.listTeteSerie.Count(i => i.tirageQualified);
            MemoryStream dataxml = Clipboard.GetData("XML Spreadsheet") as MemoryStream;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the clipboard XML are not fetched
            // while it loads.
            doc.XmlResolver = null;
            doc.Load(dataxml);

            // Rows are the Row elements of the first Table element; the column count comes from
            // the first row only.
            XmlElement root = doc.GetElementsByTagName("Table")[0] as XmlElement;
            XmlNodeList list = root.GetElementsByTagName("Row");
            int nbRows = list.Count;
            int nbColumn = list[0].ChildNodes.Count;

            if (nbRows != nbQualifies || nbColumn != 1)
            {
                MessageBox.Show("Attention: Le nombre de colonnes et/ou de lignes sélectionnées est différent du nombre de têtes de série sélectionnées.", Properties.MiteroRes.MessageBox_Title);
                return;
            }

            List<string> listvalue = new List<string>();
            foreach (XmlNode node in list)
            {
                foreach (XmlNode cell in node.ChildNodes)
                {
                    // "0" and an empty cell mean "no position" and are not checked.
                    if (cell.InnerText == "0" || cell.InnerText == "" )
                    {
                        continue;
                    }
                    int s = 0;
                    // Duplicates are looked for among the pasted cells themselves, compared as
                    // text, and among the pool positions, as when a position is typed.
                    if (!listvalue.Contains(cell.InnerText) && int.TryParse(cell.InnerText, out s))
                    {
                        // Example: pasting 7 while some pool cell holds 7 stops the whole paste.
                        if (this.listtirage.Any(t => t.tirages.Any(tir => tir.Value == s)))
                        {
                            MessageBox.Show(string.Format(Properties.MiteroRes.Error_tirage_Position_Exist, Properties.MiteroRes.tirage_poule), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        if (s > this.tableau.tableau_ref.TABREF_NB_JOUEURS_REF)
                        {
                            MessageBox.Show(string.Format(Properties.MiteroRes.Error_tirage_Range, this.tableau.tableau_ref.TABREF_NB_JOUEURS_REF), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        listvalue.Add(cell.InnerText);
                    }
                    else
                    {
                        MessageBox.Show("Attention: les données du presse-papier contiennent des doublons ou des données non numériques.", Properties.MiteroRes.MessageBox_Title);
                        return;
                    }
                }
            }

            // Initialisation du collage
            int numline = 0;
            // Ticked seeds in list order: the i-th pasted row goes to the i-th ticked seed.
            List<inscriptionBean> qualifiedTetes = this.listTeteSerie.Where(i => i.tirageQualified).ToList();
            // Pasted rows are written in order to the ticked seeds. Only the first cell of each
            // row is read.
            foreach (XmlNode node in list)
            {
                // Analyse des cellules
                foreach (XmlNode cell in node.ChildNodes)
                {

                    if (cell.InnerText == "0" || cell.InnerText == "")
                    {
                        // Both branches break, so only the first cell of a row is used.
                        qualifiedTetes[numline].StrtiragePosition = null;
                        break;
                    }
                    else
                    {
                        qualifiedTetes[numline].StrtiragePosition = cell.InnerText;
                        break;
                    }
                }
                // Marked Modified explicitly so Save and HasPendingChanges include the seed.
                qualifiedTetes[numline].BeanState = BeanState.Modified;
                numline++;
            }
        }

        /// <summary>
        /// Pastes a block of Excel cells into the qualified lines, one row per qualified line and
        /// one cell per pool column. Every cell is checked against the seed positions and the upper
        /// bound before any write.
        /// </summary>
        private void BtnPasteTirage_Click(object sender, RoutedEventArgs e)
        {
            if (!Clipboard.ContainsData("XML Spreadsheet"))
            {
                MessageBox.Show("Le contenu du Press-Papier ne peut-être utlisé pour coller les données du tirage au sort.\r\nVeuillez copier une zone de cellules d'une feuille Excel compatible avec le nombre de poules et le nombre de qualifiés par poule.", Properties.MiteroRes.MessageBox_Title);
                return;
            }
            // Expected width is the grid's column count minus two.
            int nbPirises = this.DataGridtirage.Columns.Count -2;
            int nbQualifies = this.listtirage.Count(t => t.Qualified);
            MemoryStream dataxml = Clipboard.GetData("XML Spreadsheet") as MemoryStream;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(dataxml);

            XmlElement root = doc.GetElementsByTagName("Table")[0] as XmlElement;
            XmlNodeList list = root.GetElementsByTagName("Row");
            int nbRows = list.Count;
            int nbColumn = list[0].ChildNodes.Count;

            if (nbRows != nbQualifies || nbColumn != nbPirises)
            {
                MessageBox.Show("Attention: Le nombre de colonnes et/ou de lignes sélectionnées est différent du nombre de poules et/ou le nombre de qualifiés par poule.", Properties.MiteroRes.MessageBox_Title);
                return;
            }

            List<string> listvalue = new List<string>();
            foreach (XmlNode node in list)
            {
                foreach (XmlNode cell in node.ChildNodes)
                {
                    if (cell.InnerText == "0" || cell.InnerText == "")
                    {
                        continue;
                    }
                    int s = 0;
                    // Pasted duplicates are found by comparing cell text, and non-numeric text is
                    // rejected in the same branch.
                    if (!listvalue.Contains(cell.InnerText) && int.TryParse(cell.InnerText, out s))
                    {
                        // Pasted values are only compared with seed positions here, not with the
                        // pool cells they may overwrite.
                        if (this.listTeteSerie.Any(t => t.tiragePosition == s))
                        {
                            MessageBox.Show(string.Format(Properties.MiteroRes.Error_tirage_Position_Exist, Properties.MiteroRes.Tete_Serie), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        if (s > this.tableau.tableau_ref.TABREF_NB_JOUEURS_REF)
                        {
                            MessageBox.Show(string.Format(Properties.MiteroRes.Error_tirage_Range, this.tableau.tableau_ref.TABREF_NB_JOUEURS_REF), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        listvalue.Add(cell.InnerText);
                    }
                    else
                    {
                        MessageBox.Show("Attention: les données du presse-papier contiennent des doublons ou des données non numériques.", Properties.MiteroRes.MessageBox_Title);
                        return;
                    }
                }
            }

            // Initialisation du collage
            int numline = 0;
            // Qualified lines in ranking order: the i-th pasted row goes to the i-th qualified
            // line.
            List<tiragepouleBean> qualifiedLines = this.listtirage.Where(t => t.Qualified).ToList();
            // Pasted rows are written in order to the qualified lines.
            foreach (XmlNode node in list)
            {
                // Column index inside the row; it starts at the first pool and moves by one after
                // each cell.
                int pos = 0;
                // Analyse des cellules
                foreach (XmlNode cell in node.ChildNodes)
                {
                    int tmp;
                    // A cell carrying ss:Index sets its 1-based column directly. Example: cells in
                    // columns 1 and 3 give the second cell ss:Index="3", so it is written to
                    // tirages[2].
                    if ((cell as XmlElement).HasAttribute("ss:Index") && int.TryParse((cell as XmlElement).GetAttribute("ss:Index"), out tmp))
                    {
                        pos = tmp - 1;
                    }

                    if (cell.InnerText == "0" || cell.InnerText == "")
                    {
                        qualifiedLines[numline].tirages[pos].Value = null;
                    }
                    else
                    {
                        // Parsing here relies on the check pass above, which has already accepted
                        // every non-empty, non-zero cell as an int.
                        qualifiedLines[numline].tirages[pos].Value = int.Parse(cell.InnerText);
                    }
                    pos++;
                }
                // Marked Modified so Save and HasPendingChanges include the line.
                qualifiedLines[numline].BeanState = BeanState.Modified;
                numline++;
            }
        }


        #endregion

        #endregion
    }
}
