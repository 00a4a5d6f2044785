/*
 * Manages the main window's document area. It opens each entity form as a docked tab and reuses
 * the existing tab when the same saved entity is requested again. It also keeps a list of user
 * tabs for tours. Tour tabs flow from LoadUserTabs or AddUserTabItem into OpenOrShowDocument,
 * which searches docked and then floating documents by BeanKey before building a new one through
 * CreateDocument. Each created document receives a database context that DocContent_Closing
 * disposes when the tab closes, and closing a tour marks its user tab as no longer opened.
 * DockManager must be set before a lookup reaches the floating windows.
 */
using AvalonDock;
using log4net;
using Mitero.Gestionclub;
using Mitero.Gestiondivision;
using Mitero.Gestionlicencie;
using Mitero.Gestionpot;
using Mitero.Properties;
using Mitero.UI.Interface;
using QuadaVan.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Mitero.UI.Custom
{
    public class DocumentManager : DocumentPane
    {
        public DockingManager DockManager { get; set; }

        /// <summary>
        /// This is null until LoadUserTabs runs, so the other tab methods depend on that call
        /// coming first.
        /// </summary>
        public ObservableCollection<user_tab> UserTabs { get; private set; }

        public void LoadUserTabs(IEnumerable<user_tab> pUserTabs)
        {
            // Each call starts a fresh collection, so tabs from an earlier load are dropped. Every
            // tab whose BL_OPENED is set opens its document as it is added.
            this.UserTabs = new ObservableCollection<user_tab>();

            foreach (var userTab in pUserTabs)
                AddUserTabItem(userTab);
        }

        internal void AddUserTabItem(long tabID, string tourAlias)
        {
            try
            {
                // A tab already in the list only brings its document forward. An unknown id
                // creates a new opened tab with NM_ORDRE 999.
                user_tab userTab = UserTabs.FirstOrDefault(tab => tab.TAB_ID.Value == tabID);

                if (userTab == null)
                {
                    userTab = new user_tab
                    {
                        TAB_ID = tabID,
                        TAB_ALIAS = tourAlias,
                        BL_OPENED = true,
                        BL_SHOWMENU = true,
                        FORM_TYPE = (short)FormType.tour_FICHE,
                        NM_ORDRE = 999
                    };

                    userTab.BL_SHOWMENU = true;
                    userTab.BL_OPENED = true;

                    // Because BL_OPENED is true, this call also opens the tour document.
                    this.AddUserTabItem(userTab);
                }
                else
                {
                    QuadaVan.Models.Bean.BeanKey key = new QuadaVan.Models.Bean.BeanKey
                    {
                        BeanType = QuadaVan.Commons.EnumBeanType.tour,
                        ID = tabID,
                        IsModified = false,
                        IsNew = false
                    };

                    this.OpenOrShowDocument(FormType.tour_FICHE, key);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void RemoveUserTabItem(long tourId)
        {
            try
            {
                user_tab userTab = this.UserTabs.FirstOrDefault(tab => tab.TAB_ID == tourId);

                if (userTab != null)
                {
                    // Only the tab entry is removed; a document already open for that tour stays
                    // open.
                    this.UserTabs.Remove(userTab);

                    // The deroulement group is hidden once no tab remains and is shown again by
                    // the next add.
                    if (this.UserTabs.Count == 0)
                        ((MainWindow)Application.Current.MainWindow).GroupDeroulement2.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddUserTabItem(user_tab userTab)
        {
            this.UserTabs.Add(userTab);

            if (this.UserTabs.Count > 0)
                ((MainWindow)Application.Current.MainWindow).GroupDeroulement2.Visibility = Visibility.Visible;

            // Only tabs flagged as opened get a document; the others stay listed without one.
            if (userTab.BL_OPENED)
            {
                QuadaVan.Models.Bean.BeanKey key = new QuadaVan.Models.Bean.BeanKey
                {
                    BeanType = QuadaVan.Commons.EnumBeanType.tour,
                    ID = userTab.TAB_ID.Value,
                    IsModified = false,
                    IsNew = false
                };

                OpenOrShowDocument(FormType.tour_FICHE, key);
            }
        }

        public void OpenOrShowDocument(FormType formType)
        {
            this.OpenOrShowDocument(formType, null);
        }

        public void OpenOrShowDocument(FormType formType, QuadaVan.Models.Bean.BeanKey key)
        {
            using (new OverrideCursor(Cursors.Wait))
            {
                IDocument doc = null;
                DocumentContent docContent = null;

                // Only a saved entity can match an existing tab, so a null key or a new entity
                // always creates another document.
                if (key != null && !key.IsNew)
                {
                    foreach (DocumentContent element in Items)
                    {
                        GenericDocument genDoc = element.Content as GenericDocument;
                        if (genDoc.BeanKey != null && !genDoc.BeanKey.IsNew && genDoc.BeanKey.Equals(key))
                        {
                            doc = genDoc as IDocument;
                            docContent = element;
                            break;
                        }
                    }

                    if (doc == null)
                        if (DockManager.FloatingWindows != null && DockManager.FloatingWindows.Length > 0)
                        {
                            // In a floating window only the selected document is compared, so a
                            // match that is not selected there is not found.
                            foreach (FloatingWindow window in DockManager.FloatingWindows)
                            {
                                GenericDocument genDoc = ((window.Content as AvalonDock.DocumentPane).SelectedItem as DocumentContent).Content as GenericDocument;
                                if (genDoc.BeanKey != null && !genDoc.BeanKey.IsNew && genDoc.BeanKey.Equals(key))
                                {
                                    doc = genDoc as IDocument;
                                    docContent = (window.Content as AvalonDock.DocumentPane).SelectedItem as DocumentContent;
                                    break;
                                }
                            }
                        }
                }

                if (doc == null)
                {
                    try
                    {
                        // A form type without a case in CreateDocument throws an
                        // ApplicationException. It is rethrown with the same message and the
                        // original exception as inner exception.
                        doc = this.CreateDocument(formType, key) as IDocument;

                        docContent = new DocumentContent
                        {
                            Title = doc.GetTitle(),
                            Tag = (doc as GenericDocument)?.TabColor,
                            Content = doc
                        };

                        // This handler lets the document veto closing and releases its context.
                        docContent.Closing += DocContent_Closing;

                        Items.Add(docContent);
                    }
                    catch (ApplicationException aex)
                    {
                        throw new ApplicationException(aex.Message, aex);
                    }
                }

                // This applies to reused and new documents alike, so no document shown through
                // this method can be made floating.
                docContent.IsFloatingAllowed = false;

                docContent.Activate();
                // Shown runs on every request, including when an existing tab is only brought
                // forward.
                doc.Shown();
            }
        }

        private GenericDocument CreateDocument(FormType formType, QuadaVan.Models.Bean.BeanKey key)
        {
            GenericDocument doc;

            switch (formType)
            {
                case FormType.licencie_SEARCH:
                    doc = new SearchlicencieForm();
                    break;
                case FormType.licencie_FICHE:
                    doc = new FichelicencieForm();
                    break;
                case FormType.club_SEARCH:
                    doc = new SearchclubForm();
                    break;
                case FormType.club_FICHE:
                    doc = new FicheclubForm();
                    break;
                case FormType.division_SEARCH:
                    doc = new SearchdivisionForm();
                    break;
                case FormType.division_GESTION:
                // division_GESTION and tour_FICHE fall through to the same case, so tours open in
                // GestiondivisionControl.
                case FormType.tour_FICHE:
                    doc = new GestiondivisionControl();
                    break;
                case FormType.pot_SEARCH:
                    doc = new SearchpotControl();
                    break;
                case FormType.pot_FICHE:
                    doc = new FichepotForm();
                    break;
                default:
                    throw new ApplicationException(MiteroRes.Error_Type_Document_Not_Implemented);
            }

            // The context is assigned before Opened, so it is already available while the document
            // loads its key. DocContent_Closing disposes it.
            doc.DbContext = QuadaVan.ContextManager.GetDbContext();

            (doc as IDocument).Opened(key);

            return doc;
        }

        private void DocContent_Closing(object sender, CancelEventArgs e)
        {
            DocumentContent docContent = sender as DocumentContent;
            if (docContent == null)
                return;
            IDocument doc = docContent.Content as IDocument;

            // If OnClosing returns false, the tab stays open and the cleanup below is skipped.
            e.Cancel = !doc.OnClosing();
            if (e.Cancel)
                return;

            GenericDocument genDoc = doc as GenericDocument;

            if (genDoc.BeanKey != null && !genDoc.BeanKey.IsNew && genDoc.BeanKey.BeanType == QuadaVan.Commons.EnumBeanType.tour)
            {
                // First throws when no tour tab matches the closing tour, and that ends the
                // handler before the context is disposed.
                user_tab userTab = UserTabs.First(tab => tab.FORM_TYPE == (short)FormType.tour_FICHE && tab.TAB_ID.Value == genDoc.BeanKey.ID);
                userTab.BL_OPENED = false;
            }

            genDoc.DbContext.Dispose();
        }
    }
}
