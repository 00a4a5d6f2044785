// Stands in for Fluent.Ribbon's ribbon controls (Fluent.RibbonWindow, Ribbon, RibbonTabItem,
// RibbonGroupBox, RibbonContextualTabGroup and the ribbon Button, ToggleButton, CheckBox and
// ComboBox): compile-only, on the WPF controls they derive from, with the properties a ribbon
// written in XAML sets. Nothing here draws a ribbon.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]
[assembly: XmlnsPrefix("urn:fluent-ribbon", "Fluent")]

namespace Fluent
{
    /// <summary>
    /// Window that hosts a ribbon in its title bar.
    /// </summary>
    public class RibbonWindow : Window
    {
    }

    /// <summary>
    /// The ribbon: its tabs, and the contextual groups that tabs can belong to.
    /// </summary>
    [ContentProperty(nameof(Tabs))]
    public class Ribbon : Control
    {
        public ObservableCollection<RibbonTabItem> Tabs { get; } = new ObservableCollection<RibbonTabItem>();

        public ObservableCollection<RibbonContextualTabGroup> ContextualGroups { get; } = new ObservableCollection<RibbonContextualTabGroup>();

        /// <summary>
        /// In this stub SelectedTabItem is only a stored value: setting it does not change
        /// IsSelected on any tab or show that tab's groups. In Fluent.Ribbon the selected tab and
        /// the tabs' IsSelected stay in step.
        /// </summary>
        public static readonly DependencyProperty SelectedTabItemProperty =
            DependencyProperty.Register(nameof(SelectedTabItem), typeof(RibbonTabItem), typeof(Ribbon), new PropertyMetadata(null));

        public RibbonTabItem SelectedTabItem
        {
            get { return (RibbonTabItem)GetValue(SelectedTabItemProperty); }
            set { SetValue(SelectedTabItemProperty, value); }
        }
    }

    /// <summary>
    /// A ribbon tab and its groups. Group names the contextual group it is shown with.
    /// </summary>
    [ContentProperty(nameof(Groups))]
    public class RibbonTabItem : Control
    {
        public ObservableCollection<RibbonGroupBox> Groups { get; } = new ObservableCollection<RibbonGroupBox>();

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(RibbonTabItem), new PropertyMetadata(null));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty GroupProperty =
            DependencyProperty.Register(nameof(Group), typeof(RibbonContextualTabGroup), typeof(RibbonTabItem), new PropertyMetadata(null));

        /// <summary>
        /// Nothing in this stub reads Group, so no tab is shown or hidden by its contextual group.
        /// In Fluent.Ribbon a tab that belongs to a contextual group is shown only while that group
        /// is visible.
        /// </summary>
        public RibbonContextualTabGroup Group
        {
            get { return (RibbonContextualTabGroup)GetValue(GroupProperty); }
            set { SetValue(GroupProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(RibbonTabItem), new PropertyMetadata(false));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
    }

    /// <summary>
    /// A named group of controls on a tab.
    /// </summary>
    public class RibbonGroupBox : HeaderedItemsControl
    {
    }

    /// <summary>
    /// Groups tabs that are shown only in a context (its Visibility).
    /// </summary>
    public class RibbonContextualTabGroup : Control
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(string), typeof(RibbonContextualTabGroup), new PropertyMetadata(null));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
    }

    /// <summary>
    /// Header, icons and size of a ribbon control, shared by the controls below.
    /// </summary>
    internal static class RibbonControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.RegisterAttached("Header", typeof(object), typeof(RibbonControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.RegisterAttached("Icon", typeof(object), typeof(RibbonControl), new PropertyMetadata(null));

        public static readonly DependencyProperty LargeIconProperty =
            DependencyProperty.RegisterAttached("LargeIcon", typeof(object), typeof(RibbonControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SizeDefinitionProperty =
            DependencyProperty.RegisterAttached("SizeDefinition", typeof(string), typeof(RibbonControl), new PropertyMetadata(null));
    }

    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty HeaderProperty = RibbonControl.HeaderProperty.AddOwner(typeof(Button));
        public static readonly DependencyProperty IconProperty = RibbonControl.IconProperty.AddOwner(typeof(Button));
        public static readonly DependencyProperty LargeIconProperty = RibbonControl.LargeIconProperty.AddOwner(typeof(Button));
        public static readonly DependencyProperty SizeDefinitionProperty = RibbonControl.SizeDefinitionProperty.AddOwner(typeof(Button));

        /// <summary>
        /// This Button keeps the plain WPF Button template, which shows Content, so Header, Icon
        /// and LargeIcon are stored but never drawn. Fluent.Ribbon's ribbon buttons show Header as
        /// their label, along with their icon.
        /// </summary>
        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }
        public object Icon { get { return GetValue(IconProperty); } set { SetValue(IconProperty, value); } }
        public object LargeIcon { get { return GetValue(LargeIconProperty); } set { SetValue(LargeIconProperty, value); } }
        public string SizeDefinition { get { return (string)GetValue(SizeDefinitionProperty); } set { SetValue(SizeDefinitionProperty, value); } }
    }

    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public static readonly DependencyProperty HeaderProperty = RibbonControl.HeaderProperty.AddOwner(typeof(ToggleButton));
        public static readonly DependencyProperty IconProperty = RibbonControl.IconProperty.AddOwner(typeof(ToggleButton));
        public static readonly DependencyProperty LargeIconProperty = RibbonControl.LargeIconProperty.AddOwner(typeof(ToggleButton));
        public static readonly DependencyProperty SizeDefinitionProperty = RibbonControl.SizeDefinitionProperty.AddOwner(typeof(ToggleButton));

        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }
        public object Icon { get { return GetValue(IconProperty); } set { SetValue(IconProperty, value); } }
        public object LargeIcon { get { return GetValue(LargeIconProperty); } set { SetValue(LargeIconProperty, value); } }
        public string SizeDefinition { get { return (string)GetValue(SizeDefinitionProperty); } set { SetValue(SizeDefinitionProperty, value); } }
    }

    public class CheckBox : System.Windows.Controls.CheckBox
    {
        public static readonly DependencyProperty HeaderProperty = RibbonControl.HeaderProperty.AddOwner(typeof(CheckBox));

        /// <summary>
        /// As with Button, Header is kept but not drawn here, because the WPF CheckBox template
        /// shows Content. Fluent.Ribbon's CheckBox shows Header as its label.
        /// </summary>
        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }
    }

    public class ComboBox : System.Windows.Controls.ComboBox
    {
        public static readonly DependencyProperty HeaderProperty = RibbonControl.HeaderProperty.AddOwner(typeof(ComboBox));
        public static readonly DependencyProperty IconProperty = RibbonControl.IconProperty.AddOwner(typeof(ComboBox));
        public static readonly DependencyProperty SizeDefinitionProperty = RibbonControl.SizeDefinitionProperty.AddOwner(typeof(ComboBox));

        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }
        public object Icon { get { return GetValue(IconProperty); } set { SetValue(IconProperty, value); } }
        public string SizeDefinition { get { return (string)GetValue(SizeDefinitionProperty); } set { SetValue(SizeDefinitionProperty, value); } }
    }
}
