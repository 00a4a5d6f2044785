/*
 * Window counterpart of GenericDocument for editing an entity in a dialog. It takes its title from
 * IDocument when loaded and asks IDocument.OnClosing whether it may close, so every subclass must
 * implement IDocument.
 */
using Fluent;
using Mitero.UI.Interface;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Windows;
using System.Windows.Controls;

namespace Mitero.UI.Custom
{
    public class GenericPopup : Window
    {
        public QuadaVan.Models.miteroEntities DbContext { get; set; }

        public QuadaVan.Models.Bean.BeanKey BeanKey { get; protected set; }

        public GenericPopup()
        {
            this.Loaded += GenericPopup_Loaded;
            this.Closing += GenericPopup_Closing;
        }

        private void GenericPopup_Loaded(object sender, RoutedEventArgs e)
        {
            this.SetTitle();
        }

        void GenericPopup_Closing(object sender, CancelEventArgs e)
        {
            IDocument doc = this as IDocument;

            // When OnClosing returns false, the close is cancelled and the window stays open.
            e.Cancel = !doc.OnClosing();
        }

        public void BindEventsEntity(EntityObject entity)
        {
            // Any later property change on the entity flags BeanKey as modified, so BeanKey must
            // be set before that.
            entity.PropertyChanged += entity_PropertyChanged;
        }

        private void entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.BeanKey.IsModified = true;
        }

        protected void SetTitle()
        {
            IDocument doc = this as IDocument;
            this.Title = doc.GetTitle();
        }
    }
}
