/*
 * Base window for popup forms, holding an entity context and a BeanKey. It marks the key modified
 * when a bound entity changes, sets the window title from the IDocument title once loaded, and
 * lets the IDocument OnClosing result cancel closing.
 */
using System.ComponentModel;
using System.Windows;
using QuadaVan.Models.Bean;
using Mitero.UI.Interface;
using QuadaVan.Models;
using System.Data.Objects.DataClasses;

namespace Mitero.UI.Custom
{
    public class GenericPopup : Window
    {
        #region Attibuts

        public miteroEntities DbContext { get; set; }

        #endregion
        #region Propriétés

        public BeanKey BeanKey { get; protected set; }

        #endregion

        /// <summary>
        /// Hooking both events in the constructor gives every subclass title setting and close
        /// vetoing; subclasses must implement IDocument, since both handlers cast this to it.
        /// </summary>
        public GenericPopup()
        {
            Loaded += new RoutedEventHandler(GenericPopup_Loaded);

            Closing += new CancelEventHandler(GenericPopup_Closing);
        }

        void GenericPopup_Loaded(object sender, RoutedEventArgs e)
        {
            SetTitle();
        }

        void GenericPopup_Closing(object sender, CancelEventArgs e)
        {
            IDocument doc = this as IDocument;
            // Closing is cancelled whenever the form's OnClosing returns false.
            e.Cancel = !doc.OnClosing();
        }

        public void BindEventsEntity(EntityObject entity)
        {
            entity.PropertyChanged += new PropertyChangedEventHandler(entity_PropertyChanged);
        }

        void entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // BeanKey must be set before a bound entity changes, or this throws.
            this.BeanKey.IsModified = true;
        }

        #region Méthodes
        protected void SetTitle()
        {
            IDocument doc = this as IDocument;
            Title = doc.GetTitle();
        }

        #endregion
    }
}
