/*
 * Hosts the application's forms as tabs in an AvalonDock document pane and keeps a list of user
 * tabs alongside them. LoadUserTabs must run before the other tab methods, since it creates
 * UserTabs. OpenOrShowDocument reuses an open form whose non-new BeanKey matches, searching docked
 * tabs and then floating windows; otherwise CreateDocument builds the form for the FormType, gives
 * it a fresh DbContext and calls Opened. When a tab closes, the form may veto it; otherwise its
 * user tab is marked not opened and its DbContext is disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Mitero.UI.Interface;
using AvalonDock;
using System.ComponentModel;
using QuadaVan;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using Mitero.Gestionlicencie;
using Mitero.Gestionclub;
using Mitero.Gestiondivision;
using Mitero.Gestionpot;


namespace Mitero.UI.Custom
{
    public class DocumentManager : DocumentPane
    {
        /// <summary>
        /// Read only when a keyed form is not found among the docked tabs, to search the floating
        /// windows.
        /// </summary>
        public DockingManager DockManager { get; set; }

        public ObservableCollection<user_tab> UserTabs { get; private set; }


        public void LoadUserTabs(IEnumerable<user_tab> pUserTabs)
        {
            // Creates a new list, then adds each tab through AddUserTabItem, so tabs flagged
            // opened get their form opened as they load.
            UserTabs = new ObservableCollection<user_tab>();

            foreach (user_tab tab in pUserTabs)
            {
                AddUserTabItem(tab);
            }
        }

        /// <summary>
        /// If no tab has this ID, an opened HOME tab with the given alias and order 999 is created
        /// and added, which also opens its form; if one exists, its form is opened or brought to
        /// the front.
        /// </summary>
        internal void AddUserTabItem(long tabID, string tourAlias)
        {
            try
            {
                user_tab tab = UserTabs.FirstOrDefault(t => t.TAB_ID.Value == tabID);

                if (tab == null)
                {
                    tab = new user_tab()
                    {
                        TAB_ID = tabID,
                        TAB_ALIAS = tourAlias,
                        BL_OPENED = true,
                        BL_SHOWMENU = true,
                        FORM_TYPE = (short)FormType.HOME,
                        NM_ORDRE = 999
                    };
                    tab.BL_SHOWMENU = true;
                    tab.BL_OPENED = true;
                    AddUserTabItem(tab);
                }
                else
                {
                    OpenOrShowDocument(FormType.HOME, new BeanKey()
                    {
                        BeanType = QuadaVan.Commons.EnumBeanType.TAB,
                        ID = tabID,
                        IsModified = false,
                        IsNew = false
                    }
                        );
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes the first tab with this ID and hides GroupDeroulement2 on the main window once
        /// no tabs remain; an unknown ID does nothing, and any open form for the tab stays open.
        /// </summary>
        internal void RemoveUserTabItem(long tourId)
        {
            try
            {
                user_tab tab = UserTabs.FirstOrDefault(t => t.TAB_ID == tourId);
                if (tab != null)
                {
                    UserTabs.Remove(tab);

                    if (UserTabs.Count == 0)
                    {
                        (System.Windows.Application.Current.MainWindow as MainWindow).GroupDeroulement2.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Appends without checking for duplicates and makes GroupDeroulement2 visible, since the
        /// list is never empty after Add. It opens the tab's HOME form only when BL_OPENED is set,
        /// and then TAB_ID must have a value.
        /// </summary>
        internal void AddUserTabItem(user_tab userTab)
        {
            UserTabs.Add(userTab);

            if (UserTabs.Count > 0)
            {
                (System.Windows.Application.Current.MainWindow as MainWindow).GroupDeroulement2.Visibility = System.Windows.Visibility.Visible;
            }

            if (userTab.BL_OPENED)
            {
                OpenOrShowDocument(FormType.HOME, new BeanKey()
                {
                    BeanType = QuadaVan.Commons.EnumBeanType.TAB,
                    ID = userTab.TAB_ID.Value,
                    IsModified = false,
                    IsNew = false
                }
          );
            }
        }

        /// <summary>
        /// Passing no key always creates a new document, since only keyed forms that are not new
        /// are searched for.
        /// </summary>
        public void OpenOrShowDocument(FormType formType)
        {
            OpenOrShowDocument(formType, null);
        }

        /// <summary>
        /// A wait cursor shows for the whole call. The chosen tab, found or new, is made
        /// non-floatable and activated, and its form's Shown is called on every open or re-show,
        /// not only the first.
        /// </summary>
        public void OpenOrShowDocument(FormType formType, BeanKey key)
        {
            using (new OverrideCursor(System.Windows.Input.Cursors.Wait))
            {
                IDocument doc = null;
                DocumentContent items = null;

                // Recherche si le document existe déjà s'il s'agit d'une fiche

                if (key != null && !key.IsNew)
                {
                    //Recherche dans la zone d'ancrage
                    foreach (DocumentContent item in base.Items)
                    {
                        // Every docked item is assumed to hold a GenericDocument; other content
                        // leaves gen null and the next line throws.
                        GenericDocument gen = item.Content as GenericDocument;
                        if (gen.BeanKey != null && !gen.BeanKey.IsNew && gen.BeanKey.Equals(key))
                        {
                            doc = gen as IDocument;
                            items = item;
                            break;
                        }
                    }

                    //recherche dans les fenetres flottantes
                    if (doc == null)
                    {
                        FloatingWindow[] windows = DockManager.FloatingWindows;
                        if (windows != null && windows.Length > 0)
                        {
                            foreach (FloatingWindow item in windows)
                            {
                                // Only the selected tab of each floating pane is compared, so a
                                // matching form in a non-selected floating tab is not found and a
                                // second copy gets created.
                                GenericDocument gen = ((item.Content as DocumentPane).SelectedItem as DocumentContent).Content as GenericDocument;
                                if (gen.BeanKey != null && !gen.BeanKey.IsNew && gen.BeanKey.Equals(key))
                                {
                                    doc = gen as IDocument;
                                    items = (item.Content as DocumentPane).SelectedItem as DocumentContent;
                                    break;
                                }
                            }
                        }
                    }
                }


                // Nouveau document
                if (doc == null)
                {
                    try
                    {
                        // CreateDocument throws ApplicationException for unsupported form types;
                        // it is rewrapped with the same message before any tab is added.
                        doc = CreateDocument(formType, key) as IDocument;
                        DocumentContent content = new DocumentContent();
                        content.Title = doc.GetTitle();
                        content.Content = doc;
                        items = content;
                        // Closing is hooked only on tabs created here, letting the form veto the
                        // close and releasing its context afterwards.
                        items.Closing += new EventHandler<CancelEventArgs>(DocContent_Closing);
                        base.Items.Add(items);
                    }
                    catch (System.ApplicationException ex)
                    {
                        throw new ApplicationException(ex.Message, ex);
                    }
                }

                items.IsFloatingAllowed = false;
                items.Activate();
                doc.Shown();
            }
        }

        /// <summary>
        /// Maps each FormType to a form class, and division_GESTION and HOME share
        /// GestiondivisionControl. The context is set before Opened(key) runs, so Opened can
        /// already use it; key may be null.
        /// </summary>
        private GenericDocument CreateDocument(FormType formType, BeanKey key)
        {
            GenericDocument document;

            switch (formType)
            {

                case FormType.licencie_SEARCH:
                    document = new SearchlicencieForm() ;
                    break;

                case FormType.licencie_FICHE:
                    document = new FichelicencieForm();
                    break;

                case FormType.club_SEARCH:
                    document = new SearchclubForm();
                    break;

                case FormType.club_FICHE:
                    document = new FicheclubForm();
                    break;


                case FormType.division_SEARCH:
                    document = new SearchdivisionForm();
                    break;

                case FormType.division_GESTION:
                case FormType.HOME:
                    document = new GestiondivisionControl();
                    break;


                case FormType.pot_SEARCH:
                    document = new SearchpotControl();
                    break;

                case FormType.pot_FICHE:
                    document = new FichepotForm();
                    break;

                default:
                    // Any FormType not listed ends here.
                    throw new ApplicationException(Properties.MiteroRes.Error_Type_Document_Not_Implemented);
            }

            document.DbContext = ContextManager.GetDbContext();
            // Each form class here must implement IDocument, or doc is null and the Opened call
            // throws.
            IDocument doc = document as IDocument;
            doc.Opened(key);

            return document;
        }

        /// <summary>
        /// Runs when a tab is about to close. If the form's OnClosing returns false, the close is
        /// cancelled and nothing else changes.
        /// </summary>
        private void DocContent_Closing(object sender, CancelEventArgs e)
        {
            DocumentContent content = sender as DocumentContent;
            if (content == null)
            {
                return;
            }

            IDocument doc = content.Content as IDocument;
            e.Cancel = !doc.OnClosing();

            if (e.Cancel)
            {
                return;
            }


            // Mise à jour Onglet ouvert
            GenericDocument genDoc = doc as GenericDocument;
            // Only forms keyed to a saved TAB bean update a user tab; First throws if no HOME tab
            // with that ID is in the list.
            if (genDoc.BeanKey != null && !genDoc.BeanKey.IsNew && genDoc.BeanKey.BeanType == QuadaVan.Commons.EnumBeanType.TAB)
            {
                // Obtention requête de l'onglet fermé
                UserTabs.First(tab => tab.FORM_TYPE == (short)FormType.HOME && tab.TAB_ID.Value == genDoc.BeanKey.ID).BL_OPENED = false;
            }
            // The context is disposed with the closed form; reopening the form builds a new one
            // through CreateDocument.
            genDoc.DbContext.Dispose();
        }
    }
}
