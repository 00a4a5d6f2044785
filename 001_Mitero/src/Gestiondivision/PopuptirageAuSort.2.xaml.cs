using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Component;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

namespace Mitero.Gestiondivision
{

    /// <summary>
    /// Logique d'interaction pour PopuptirageAuSort.xaml
    /// </summary>
    public partial class PopuptirageAuSort : Window,IComponentConnector, IStyleConnector
    {
        public tableau tableau;

        private event RoutedEventHandler TextBoxLostFocus;
        private event RoutedEventHandler TextBoxSetFocus;
        private event KeyEventHandler TextBoxPreviewKeyDown;

        public miteroEntities DbContext;
        
        public ObservableCollection<inscriptionBean> listTeteSerie;
        public ObservableCollection<tiragepouleBean> listtirage;
        public Dictionary<int, string> listPosition;
        bool IsResetFocus =false;

        System.Windows.Forms.Timer MyTimer = new System.Windows.Forms.Timer();

        public PopuptirageAuSort()
        {
            InitializeComponent();
        }

        public void Opened(miteroEntities bdd, tableau tab)
        {
            DbContext = bdd;
            tableau = tab;
            listTeteSerie = new ObservableCollection<inscriptionBean>();
            listtirage = new ObservableCollection<tiragepouleBean>();
            listPosition = new Dictionary<int, string>();
            FillComponents();
            ManageContent();
        }

        public bool Save()
        {
            bool isHasError = false;
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            IEnumerable<tiragepouleBean> listFieldBean = listtirage.Where(tir => tir.BeanState == BeanState.Modified);
            IEnumerable<inscriptionBean> listinscrptionBean = listTeteSerie.Where(tete => tete.BeanState == BeanState.Modified);
            WorkDoneNoData saved = divisionService.Savetirage(DbContext, tableau.TAB_ID, listFieldBean, listinscrptionBean);
            if (!saved.IsOk)
            {
                MessageBox.Show(saved.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(saved.ErrorMessage);
                isHasError = true;
            }
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            return isHasError ;
        }
       

        public void FillComponents()
        {
            WorkDone<IEnumerable<inscriptionBean>> result = divisionService.SearchTeteDeSerieinscriptionBean(DbContext, tableau);
            if (result.IsOk)
            {
                foreach (inscriptionBean teteS in result.Data)
                {
                    listTeteSerie.Add(teteS);
                }
            }
            else
            {
                MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(result.ErrorMessage);
            }
            // Recuperer les tirages 
            WorkDone<IEnumerable<tirageBean>> resultTirage = divisionService.SearchtirageBean(DbContext, tableau.TAB_ID);
            IEnumerable<tirageBean> listtirageDB = null;
            {
                if (resultTirage.IsOk)
                {
                    if (resultTirage.Data.Count() > 0)
                    {
                        listtirageDB = resultTirage.Data;
                    }
                }
                else
                {
                    MessageBox.Show(resultTirage.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(resultTirage.ErrorMessage);
                }
            }
			if (
                        tableau != null && tableau.poules != null)
            {
            int countPoule = tableau.poules.Count> 0 ? tableau.poules.Max(p => p.grille_rencontre.GRIL_NB_EQUIPE) : 0;
            for (int i = 0; i < countPoule; i++)
            {
                tiragepouleBean tirageQualication = new tiragepouleBean();
                tirageQualication.ID = i + 1;
                tirageQualication.classement = i + 1;
                bool isQualificationChecked = false;
                for (int y = 0; y < tableau.poules.Count; y++)
                {

                    tirageBean tiragebean = null;
                    if (listtirageDB != null)
                    {
                        tiragebean = listtirageDB.FirstOrDefault(tir => tir.NumLine == i + 1 && tir.NumColumn == y + 1 );
                    }
                    if (tiragebean == null)
                    {
                        tiragebean = new tirageBean();
                        tiragebean.NumLine = i + 1;
                        tiragebean.NumColumn = y + 1;
                    };
                    if (tiragebean.Qualified)
                    {
                        isQualificationChecked = true;
                    }
                    tiragebean.Parent = tirageQualication;
                    tirageQualication.tirages.Add(tiragebean);
                }
                tirageQualication.Qualified = isQualificationChecked;
                listtirage.Add(tirageQualication);
                }
            }
            DataGridTeteSerie.ItemsSource = listTeteSerie;
            DataGridtirage.ItemsSource = listtirage;
            nombreTetesDeSerie.Header = this.listTeteSerie.Count;
        }

        public void ManageContent()
        {

            List<DataGridTemplateColumn> listColumn = new List<DataGridTemplateColumn>();
            TextBoxLostFocus += TextBox_LostFocus;
            TextBoxSetFocus += TextBox_SetFocus;
            TextBoxPreviewKeyDown += TextBox_PreviewKeyDown_1;
            for (int j = 0; j < tableau.poules.Count; j++)
            {
                DataGridTemplateColumn column = new DataGridTemplateColumn();
                column.MinWidth = 30;
                column.Header = j + 1;
                column.CellStyle = (Style)this.FindResource("CellNoFocus");
                FrameworkElementFactory textbox = new FrameworkElementFactory(typeof(TextBox));
    
                Binding binding1 = new Binding();
                binding1.Path = new PropertyPath("tirages[" + j.ToString() + "].StrValue");
                binding1.NotifyOnSourceUpdated = true;
                binding1.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;

                Binding binding2 = new Binding();
                binding2.Path = new PropertyPath("Qualified");
                binding2.NotifyOnSourceUpdated = true;
                textbox.SetValue(TextBox.IsEnabledProperty, binding2);
                textbox.SetValue(TextBox.TextProperty, binding1);
                textbox.SetValue(TextBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                textbox.SetValue(TextBox.WidthProperty, 30.0);
                textbox.SetValue(TextBox.NameProperty, "textbox_" + j.ToString());
                textbox.AddHandler(TextBox.LostFocusEvent, TextBoxLostFocus);
                textbox.AddHandler(TextBox.GotFocusEvent, TextBoxSetFocus);
                textbox.AddHandler(TextBox.PreviewKeyDownEvent, TextBoxPreviewKeyDown);
                DataTemplate dataTemplate = new DataTemplate();
                dataTemplate.VisualTree = textbox;
                column.CellTemplate = dataTemplate;
                listColumn.Add(column);
                this.DataGridtirage.Columns.Add(column);
            }
        }

        public bool HasPendingChanges()
        {
            bool resultat = false;
            IEnumerable<tiragepouleBean> listtirageModified = listtirage.Where(tir => tir.BeanState == BeanState.Modified);
            IEnumerable<inscriptionBean> tetede_serielBeanModified = listTeteSerie.Where(tete => tete.BeanState == BeanState.Modified);
            if (listtirageModified.Count() > 0 || tetede_serielBeanModified.Count() > 0)
            {
                resultat = true;      
            }
            return resultat;
        }
       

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
                Visual visual = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = visual as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(visual);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }



        public DataGridCell GetCell(int row, int column)
        {
            DataGridRow rowContainer = GetRow(row);

            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild< DataGridCellsPresenter>(rowContainer);

                // try to get the cell but it may possibly be virtualized
                if (presenter == null)
                {
                    // now try to bring into view and retreive the cell
                    DataGridtirage.ScrollIntoView(rowContainer, DataGridtirage.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }
                return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            }

            return null;
        }

        //Pick the DataGrid row

        public DataGridRow GetRow(int index)
        {
            DataGridRow row = (DataGridRow)this.DataGridtirage.ItemContainerGenerator.ContainerFromIndex(index);

            if ((row == null) && (DataGridtirage.Items.Count > index))
            {
                DataGridtirage.UpdateLayout();
                DataGridtirage.ScrollIntoView(DataGridtirage.Items[index]);
                row = (DataGridRow)DataGridtirage.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

       

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Save();            
            MyTimer.Stop();
            Close();
            e.Handled = true;
        }

        private void TextBox_SetFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tb.SelectAll();
        }


        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!IsResetFocus)
            {
                TextBox tb = sender as TextBox;
                int value = 0;
                if (int.TryParse(tb.Text, out value))
                {
                    object dataContext = tb.DataContext;
                    object TirageOrP=null;
                    if (dataContext is tiragepouleBean)
                    {
                        int positionRelatifPoule = int.Parse(tb.Name.Split('_')[1]);
                        TirageOrP = (dataContext as tiragepouleBean).tirages[positionRelatifPoule];
                    }
                    else if (dataContext is inscriptionBean)
                    {
                        TirageOrP = (dataContext as inscriptionBean);
                    }
                    KeyValuePair<bool, string> result = IsPositionDoublonExist(value, TirageOrP);
                    if (result.Key)
                    {
                        MessageBox.Show(string.Format(MiteroRes.Error_tirage_Position_Exist, result.Value), MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        tb.Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Input,new Action(delegate ()
                        {
                            tb.Focus();  // This will trigger Got Focus 
                            IsResetFocus = false;
                        }));
                        IsResetFocus = true;
                    }
                    else if (value > tableau.tableau_ref.TABREF_NB_JOUEURS_REF)
                    {
                        MessageBox.Show(string.Format(MiteroRes.Error_tirage_Range, result.Value), MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        tb.Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Input, new Action(delegate ()
                        {
                            tb.Focus();  // This will trigger Got Focus 
                            IsResetFocus = false;
                        }));
                        IsResetFocus = true;
                    }
                }
            }
            else
            {
                IsResetFocus = false;
            }
        }

        private KeyValuePair<bool,string> IsPositionDoublonExist(int value, object objectSource)
        {
            bool resultat = false;
            string strSource = null;
            tirageBean TirageFrom = null;
            inscriptionBean tetedeserielFrom = null;

            if (objectSource is tirageBean)
            {
                // c'est un tirage
                TirageFrom = objectSource as tirageBean;
            } else
            {
                // c'est une tete de serie
                if (objectSource is inscriptionBean)
                {
                    tetedeserielFrom = objectSource as inscriptionBean;
                }
            }
            foreach (tiragepouleBean poule in listtirage)
            {
                foreach (tirageBean tirage in poule.tirages)
                {
                    if (tirage != TirageFrom && value == tirage.Value)
                    {
                        resultat = true;
                        strSource = MiteroRes.tirage_poule;
                        break;
                    }
                }
                if (resultat)
                {
                    break;
                }
            }
            if (!resultat)
            {
                foreach (inscriptionBean tetedeseriel in listTeteSerie)
                {
                    if (tetedeseriel != tetedeserielFrom && value == tetedeseriel.tiragePosition)
                    {
                        resultat = true;
                        strSource = MiteroRes.Tete_Serie;
                        break;
                    }
                }
            }
            return new KeyValuePair<bool, string>(resultat, strSource);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            
            CheckBox cb = sender as CheckBox;
            bool checkedField = cb.IsChecked.Value;
            if (!checkedField)
            {
                if (cb.DataContext is tiragepouleBean  )
                {
                    tiragepouleBean tiragePoule = cb.DataContext as tiragepouleBean;
                    if (tiragePoule.tirages.Count(tir => tir.Value != null) > 0)
                    {
                        MessageBoxResult resultMessage = MessageBox.Show(MiteroRes.Error_tirage_Init_classement , MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        switch (resultMessage)
                        {
                            case MessageBoxResult.Yes:
                                foreach (tirageBean tir in tiragePoule.tirages)
                                {
                                    tir.Value = null;
                                }
                                break;
                            case MessageBoxResult.No:
                                tiragePoule.Qualified = true;
                                break;
                        }
                    }
                }
                else if (cb.DataContext is inscriptionBean )
                {
                    // Que la tete de serie pour maintenant

                    inscriptionBean tete = (cb.DataContext as inscriptionBean);
                    if (tete.tiragePosition != null)
                    {
                        MessageBoxResult resultMessage = MessageBox.Show(MiteroRes.Error_tirage_Init_Position, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        switch (resultMessage)
                        {
                            case MessageBoxResult.Yes:
                                tete.tiragePosition = null;
                                break;
                            case MessageBoxResult.No:
                                tete.tirageQualified = true;
                                break;
                        }
                    }

                }
            }
           
        }

        private void tirageSortWindow_Closing(object sender, CancelEventArgs e)
        {
            bool calceled = false;
            if (HasPendingChanges())
            {
                MessageBoxResult resultMessage= MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (resultMessage)
                {
                    case MessageBoxResult.Yes:
                        calceled= Save();
                        break;
                    case MessageBoxResult.Cancel:
                        calceled = true;
                        break;
                }
            }
            e.Cancel = calceled;
        }

      
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            List<bool> lstBool = new List<bool>(); 
            PopupExportQualifies popupExport = new PopupExportQualifies();
            popupExport.Owner = Application.Current.MainWindow;
            bool? isOk = popupExport.ShowDialog();
            if(isOk == true && !string.IsNullOrWhiteSpace(popupExport.SelectedTemplate))
            {
                tableau tab =  tableau;
                for (int i = 0; i < listtirage.Count; i++)
                {
                    tiragepouleBean poule = listtirage.First(t => t.classement == i+1);
                    lstBool.Add(poule.Qualified);
                }
                WorkDone<IEnumerable<KeyValuePair<object[],inscriptionBean>>> result=divisionService.RecupjoueurQualifies(tab, lstBool);
                if (result.IsOk )
                {
                    UITools.UpdateExcelQualifies2(popupExport.SelectedTemplate, result.Data, tableau.tour.division.DIV_BL_CORPO == 1);
                }
               
            }
        }

        private void DataGridtirage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            // Confirm parent is valid.
            if (parent == null) return default(T);

            T foundChild = default(T);

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                if (!(child is T))
                {
                    foundChild = FindChild<T>(child, childName);
                    if (foundChild != null) break;
                }
                else
                {
                    if (!string.IsNullOrEmpty(childName))
                    {
                        var frameworkElement = child as FrameworkElement;
                        if (frameworkElement != null && frameworkElement.Name ==childName)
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
            }

            return foundChild;
        }


        private void TextBox_PreviewKeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                TextBox tb = sender as TextBox;
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
            }
            else if (e.Key == Key.Up)
            {
                TextBox tb = sender as TextBox;
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
            }
            else if (e.Key == Key.Return)
            {
                TextBox tb = sender as TextBox;
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private void UnselectAllCmd_Executed(object sender, RoutedEventArgs e)
        {
            int? countAlreadyPositionnee = listTeteSerie.Count(i => i.tiragePosition != null);
            if (countAlreadyPositionnee != null && countAlreadyPositionnee > 0)
            {
                MessageBoxResult resultMessage = MessageBox.Show(MiteroRes.Error_tirage_Init_Position, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                switch (resultMessage)
                {
                    case MessageBoxResult.Yes:
                        foreach (inscriptionBean i in listTeteSerie)
                        {
                            i.tiragePosition = null;
                            i.tirageQualified = false;
                        }
                        break;
                    case MessageBoxResult.No:
                        foreach (inscriptionBean i in listTeteSerie)
                        {
                            i.tirageQualified = true;
                        }
                        break;
                }
            }
            else
            {
                foreach (inscriptionBean i in listTeteSerie)
                {
                    i.tirageQualified = false;
                }
            }
        }
        private void SelecltAllCmd_Executed(object sender, RoutedEventArgs e)
        {
            foreach (inscriptionBean i in listTeteSerie)
            {
                i.tirageQualified = true;
            }
        }
        
        private void BtnPasteTirageTeteSeries_Click(object sender, RoutedEventArgs e)
        {
            
            if (!Clipboard.ContainsData("XML Spreadsheet"))
            {
                MessageBox.Show("Le contenu du Press-Papier ne peut-être utlisé pour coller les données du tirage au sort.\r\nVeuillez copier une zone de cellules d'une feuille Excel compatible avec le nombre de poules et le nombre de qualifiés par poule.", MiteroRes.MessageBox_Title);
                return;
            }
            else
            {
                int NbTotalSelected = listTeteSerie.Count(i => i.tirageQualified);
                object obj = Clipboard.GetData("XML Spreadsheet");
                MemoryStream memoryStream = (obj as MemoryStream);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(memoryStream);
                XmlNodeList tables = xmlDocument.GetElementsByTagName("Table");
#if DEBUG
                Debug.WriteLine( tables[0].InnerXml);
#endif
                XmlNodeList rows = (tables[0] as XmlElement).GetElementsByTagName("Row");
                int nbrow = rows.Count;
                int nbcolumn = rows[0].ChildNodes.Count;
                if (nbrow != NbTotalSelected || nbcolumn != 1)
                {
                    MessageBox.Show("Attention: Le nombre de colonnes et/ou de lignes sélectionnées est différent du nombre de têtes de série sélectionnées.", MiteroRes.MessageBox_Title);
                }
                else
                {

                    List<string> lstTampon = new List<string>();
                    //verifier si pas de doublon ou caractere non numeric
                    foreach (XmlNode node in rows)
                    {
                        foreach (XmlNode nodeCell in node.ChildNodes)
                        {
                            if (nodeCell.InnerText == "0" || nodeCell.InnerText == "")
                            {
                                // Valeur Nulle
                            }
                            else
                            {
                                int value;
                                if (!lstTampon.Contains(nodeCell.InnerText) && int.TryParse(nodeCell.InnerText, out value))
                                {
                                    if (listtirage.Any(t => t.tirages.Any(tir => tir.Value == value)))
                                    {
                                        MessageBox.Show(string.Format(MiteroRes.Error_tirage_Position_Exist, MiteroRes.tirage_poule), MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                                        return;
                                    }
                                    if (value > tableau.tableau_ref.TABREF_NB_JOUEURS_REF)
                                    {
                                        MessageBox.Show(string.Format(MiteroRes.Error_tirage_Range, tableau.tableau_ref.TABREF_NB_JOUEURS_REF), MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                                        return;
                                    }
                                    lstTampon.Add(nodeCell.InnerText);
                                }
                                else
                                {
                                    MessageBox.Show("Attention: les données du presse-papier contiennent des doublons ou des données non numériques.", MiteroRes.MessageBox_Title);
                                    return;
                                }
                            }
                        }

                    }
                    // les datas sont OK
                    int i = 0;
                    foreach (XmlNode node in rows)
                    {
                        while (!listTeteSerie[i].tirageQualified) i++;
                        foreach (XmlNode nodeCell in node.ChildNodes)
                        {
                            if (nodeCell.InnerText == "0" || nodeCell.InnerText == "")
                            {
                                listTeteSerie[i].StrtiragePosition = null;
                            }
                            else
                            {
                                listTeteSerie[i].StrtiragePosition = nodeCell.InnerText;
                            }
                            break;
                        }
                        listTeteSerie[i].BeanState = BeanState.Modified;
                        i++;
                    }
                }
            }
        }

        // Coller a partir du press Papier
        private void BtnPasteTirage_Click(object sender, RoutedEventArgs e)
        {
            if (!Clipboard.ContainsData("XML Spreadsheet"))
            {
                MessageBox.Show("Le contenu du Press-Papier ne peut-être utlisé pour coller les données du tirage au sort.\r\nVeuillez copier une zone de cellules d'une feuille Excel compatible avec le nombre de poules et le nombre de qualifiés par poule.", MiteroRes.MessageBox_Title);
                return;
            }
            else  
            {
                int maxColumn = DataGridtirage.Columns.Count -2;
                int NbTotalSelected = listtirage.Count(t => t.Qualified);

                object obj = Clipboard.GetData("XML Spreadsheet");
                MemoryStream memoryStream = (obj as MemoryStream);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(memoryStream);
                XmlNodeList tables = xmlDocument.GetElementsByTagName("Table");
#if DEBUG
                Debug.WriteLine( tables[0].InnerXml);
#endif

                XmlNodeList rows = (tables[0] as XmlElement).GetElementsByTagName("Row");
                int nbrow = rows.Count;
                int nbcolumn = rows[0].ChildNodes.Count;
                if (nbrow != NbTotalSelected || nbcolumn != maxColumn)
                {
                    MessageBox.Show("Attention: Le nombre de colonnes et/ou de lignes sélectionnées est différent du nombre de poules et/ou le nombre de qualifiés par poule.", MiteroRes.MessageBox_Title);
                }
                else
                {

                    List<string> lstTampon = new List<string>();
                    //verifier si pas de doublon ou caractere non numeric
                    foreach (XmlNode node in rows)
                    {
                        foreach (XmlNode nodeCell in node.ChildNodes)
                        {
                            if (nodeCell.InnerText == "0" || nodeCell.InnerText == "")
                            {
                                // Valeur Nulle
                            }
                            else
                            {
                                int value;
                                if (!lstTampon.Contains (nodeCell.InnerText) && int.TryParse(nodeCell.InnerText, out value))
                                {
                                    if (listTeteSerie.Any(t => t.tiragePosition == value))
                                    {
                                        MessageBox.Show(string.Format(MiteroRes.Error_tirage_Position_Exist, MiteroRes.Tete_Serie), MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                                        return;
                                    }
                                    if (value > tableau.tableau_ref.TABREF_NB_JOUEURS_REF)
                                    {
                                        MessageBox.Show(string.Format(MiteroRes.Error_tirage_Range, tableau.tableau_ref.TABREF_NB_JOUEURS_REF), MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                                        return;
                                    }
                                    lstTampon.Add (nodeCell.InnerText);
                                }
                                else
                                {
                                    MessageBox.Show("Attention: les données du presse-papier contiennent des doublons ou des données non numériques.", MiteroRes.MessageBox_Title);
                                    return;
                                }
                            }
                        }
                        
                    }
                    // les datas sont OK
                    int i = 0;
                    foreach (XmlNode node in rows)
                    {
                        while (!listtirage[i].Qualified) i++;
                        int j = 0; 
                        foreach (XmlNode nodeCell in node.ChildNodes)
                        {
                            //Attentioon le cd se fonde sur <Cell ss:Index="10">11</Cell>
                            if ((nodeCell as XmlElement).HasAttribute("ss:Index"))
                            {
                                string strValue = (nodeCell as XmlElement).GetAttribute("ss:Index");
                                int output;
                                if (int.TryParse( strValue, out output))
                                {
                                    j = output -1;
                                }                            
                            }
                            if (nodeCell.InnerText == "0" || nodeCell.InnerText == "")
                            {
                                listtirage[i].tirages[j].Value = null;
                            }
                            else
                            {
                                listtirage[i].tirages[j].Value = int.Parse(nodeCell.InnerText); ;
                            }
                            j++;
                        }
                        listtirage[i].BeanState = BeanState.Modified;
                        i++;
                    }
                }
            }
        }
    }
}
