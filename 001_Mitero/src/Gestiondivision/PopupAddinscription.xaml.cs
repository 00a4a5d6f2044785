/*
 * Hosts the Searchlicencie control in a window to register licence holders on a tableau. Opened
 * creates a database context that the window owns and shares with the control, and the context is
 * disposed when the window closes.
 */
using Mitero.UI;
using QuadaVan;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System.ComponentModel;
using System.Windows;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour PopupAddinscription.xaml
    /// </summary>
    public partial class PopupAddinscription : Window
    {
        public miteroEntities DbContext;
        public BeanKey BeanKey;
        public object ParentForm;

        public PopupAddinscription()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Initialise la recherche de licenciés pour l'inscription au tableau
        /// </summary>
        /// <param name="beanKey"></param>
        /// <param name="parentForm"></param>
        public void Opened(BeanKey beanKey, object parentForm)
        {
            BeanKey = beanKey;
            // The context comes from ContextManager. It is handed to Searchlicencie, and the
            // Closing handler disposes it, so it must not be used once the window has closed.
            DbContext = ContextManager.GetDbContext();
            ParentForm = parentForm;


            Searchlicencie.DbContext = DbContext;
            Searchlicencie.windowMode = WindowMode.inscription;
            Searchlicencie.ParentForm = ParentForm;
            // The control receives the tableau id from BeanKey and starts with Opened(null) then
            // Shown, the same call order a hosting form uses.
            Searchlicencie.tableauId = BeanKey.ID;
            Searchlicencie.Opened(null);
            Searchlicencie.Shown();
        }

        private void AddinscriptionWindow_Closing(object sender, CancelEventArgs e)
        {
            DbContext.Dispose();
        }

    }
}
