/*
 * Hosts the licencie search control in inscription mode for one tableau. Opened creates a database
 * context and hands it, the parent form and the tableau ID from the BeanKey to that control. The
 * window's Closing event disposes the same context.
 */
using System.Windows;

using QuadaVan;
using QuadaVan.Models;
using Mitero.UI;
using QuadaVan.Services;
using QuadaVan.Commons;
using System.Windows.Controls;
using Mitero.Gestionlicencie;
using System;
using Mitero.Properties;
using QuadaVan.Models.Bean;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour PopupAddinscription.xaml
    /// </summary>
    public partial class PopupAddinscription : Window
    {

        #region Variables
        public miteroEntities DbContext;
        public BeanKey BeanKey;
        public Object ParentForm;
        #endregion

        #region constructeur

        /// <summary>
        /// constructeur par defaut
        /// </summary>
        public PopupAddinscription()
        {
            InitializeComponent();
        }
        #endregion

        #region Metier
        public void Opened(BeanKey beanKey, Object parentForm)
        {
            BeanKey = beanKey;
            // This context belongs to this window and is shared with Searchlicencie. Opened must
            // run before the window closes, because the Closing handler disposes it.
            DbContext = ContextManager.GetDbContext();
            ParentForm = parentForm;
            Searchlicencie.DbContext = DbContext;
            Searchlicencie.windowMode = WindowMode.inscription;
            Searchlicencie.ParentForm = ParentForm;
            Searchlicencie.tableauId = beanKey.ID;
            // All of the control's properties are set before its Opened and Shown run, in that
            // order, so it starts in inscription mode against this context and tableau.
            Searchlicencie.Opened(null);
            Searchlicencie.Shown();
        }

      
        #endregion

        #region Event
        private void AddinscriptionWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DbContext.Dispose();
        }

        #endregion
    }
}
