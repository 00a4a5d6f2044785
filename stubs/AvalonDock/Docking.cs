// Stands in for AvalonDock 1.x: the DockingManager that hosts the panes, the DocumentPane that
// holds documents as its items, the DocumentContent of each document and the FloatingWindow of a
// pane dragged out. Compile-only, on the WPF classes they derive from: nothing here docks.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AvalonDock
{
    /// <summary>
    /// Content of a pane: a title, and a Closing event that can cancel the close.
    /// </summary>
    public class ManagedContent : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(ManagedContent), new PropertyMetadata(null));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public event EventHandler<CancelEventArgs> Closing;

        public event EventHandler Closed;

        public Pane ContainerPane => ItemsControl.ItemsControlFromItemContainer(this) as Pane ?? Parent as Pane;

        /// <summary>
        /// Makes this content the selected item of its pane.
        /// </summary>
        public void Activate()
        {
            Pane pane = ContainerPane;
            if (pane != null)
                pane.SelectedItem = this;
            Focus();
        }

        /// <summary>
        /// Removes this content from its pane unless a Closing handler cancels.
        /// </summary>
        public bool Close()
        {
            CancelEventArgs e = new CancelEventArgs();
            Closing?.Invoke(this, e);
            if (e.Cancel)
                return false;

            ContainerPane?.Items.Remove(this);
            Closed?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }

    /// <summary>
    /// A document of a DocumentPane.
    /// </summary>
    public class DocumentContent : ManagedContent
    {
        public static readonly DependencyProperty IsFloatingAllowedProperty =
            DependencyProperty.Register(nameof(IsFloatingAllowed), typeof(bool), typeof(DocumentContent), new PropertyMetadata(true));

        public bool IsFloatingAllowed
        {
            get { return (bool)GetValue(IsFloatingAllowedProperty); }
            set { SetValue(IsFloatingAllowedProperty, value); }
        }
    }

    /// <summary>
    /// A pane: its contents are its items, one of them selected.
    /// </summary>
    public abstract class Pane : Selector
    {
    }

    /// <summary>
    /// The pane of documents.
    /// </summary>
    public class DocumentPane : Pane
    {
        public IEnumerable<DocumentContent> Documents => Items.OfType<DocumentContent>();
    }

    /// <summary>
    /// Window that holds a pane taken out of the DockingManager; its Content is that pane.
    /// </summary>
    public class FloatingWindow : Window
    {
    }

    /// <summary>
    /// Root of the docking layout: its content holds the panes.
    /// </summary>
    public class DockingManager : ContentControl
    {
        private readonly List<FloatingWindow> floatingWindows = new List<FloatingWindow>();

        public FloatingWindow[] FloatingWindows => floatingWindows.ToArray();

        /// <summary>
        /// The documents of every DocumentPane under this manager, then of the floating windows.
        /// </summary>
        public ReadOnlyCollection<DocumentContent> Documents
        {
            get
            {
                List<DocumentContent> documents = new List<DocumentContent>();
                CollectDocuments(Content as DependencyObject, documents);
                foreach (FloatingWindow window in floatingWindows)
                    CollectDocuments(window.Content as DependencyObject, documents);
                return documents.AsReadOnly();
            }
        }

        private static void CollectDocuments(DependencyObject element, List<DocumentContent> documents)
        {
            if (element == null)
                return;

            DocumentPane pane = element as DocumentPane;
            if (pane != null)
            {
                documents.AddRange(pane.Documents);
                return;
            }

            foreach (object child in LogicalTreeHelper.GetChildren(element))
                CollectDocuments(child as DependencyObject, documents);
        }
    }
}
