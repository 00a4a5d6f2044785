/*
 * Base control for docked forms, holding the entity context and the BeanKey of the record shown.
 * BindEventsEntity makes any entity property change mark the key modified, and RefreshTitle copies
 * the form's IDocument title onto its hosting tab.
 */
using System.Windows.Controls;
using System.Data.Objects.DataClasses;
using System.ComponentModel;
using QuadaVan.Models.Bean;
using Mitero.UI.Interface;
using QuadaVan.Models;

namespace Mitero.UI.Custom
{
    public class GenericDocument : UserControl
    {
        #region Attibuts

        public miteroEntities DbContext { get; set; }

        #endregion
        #region Propriétés

        public BeanKey BeanKey { get; protected set; }
        #endregion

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
        protected void RefreshTitle()
        {
            // Needs the form to implement IDocument and sit directly in an AvalonDock
            // DocumentContent; does nothing while BeanKey is null.
            if (BeanKey != null)
            {
                (this.Parent as AvalonDock.DocumentContent).Title = (this as IDocument).GetTitle();
            }
        }

        #endregion
    }
}
