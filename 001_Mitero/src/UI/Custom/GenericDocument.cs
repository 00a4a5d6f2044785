/*
 * Base control for documents hosted in DocumentManager tabs. It carries the database context
 * assigned by the manager and the BeanKey that identifies the shown entity. Subclasses must also
 * implement IDocument, which supplies the title and the close logic.
 */
using AvalonDock;
using Fluent;
using Mitero.UI.Interface;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mitero.UI.Custom
{
    public class GenericDocument : UserControl
    {
        public QuadaVan.Models.miteroEntities DbContext { get; set; }

        public QuadaVan.Models.Bean.BeanKey BeanKey { get; protected set; }

        public virtual Brush TabColor => null;

        public void BindEventsEntity(EntityObject entity)
        {
            // After binding, any property change on the entity flags BeanKey as modified, so
            // BeanKey must already be set.
            entity.PropertyChanged += entity_PropertyChanged;
        }

        private void entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.BeanKey.IsModified = true;
        }

        protected void RefreshTitle()
        {
            if (BeanKey != null)
            {
                DocumentContent docContent = this.Parent as DocumentContent;

                docContent.Title = (this as IDocument).GetTitle();
            }
        }
    }
}
