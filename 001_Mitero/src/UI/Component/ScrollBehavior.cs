/*
 * Lets a nested element pass mouse-wheel scrolling to its container. In XAML, setting
 * BubbleMouseWheel to true subscribes the element's PreviewMouseWheel, and setting it to false
 * unsubscribes it. The handler marks the preview as handled, so the element itself does not
 * scroll. It then raises a new MouseWheel event on the element's visual parent, which bubbles on
 * from there.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Mitero.UI.Component
{
    /// <summary>
    /// Attachés XAML : <see cref="BubbleMouseWheelProperty"/> fait remonter la molette d'un
    /// ScrollViewer imbriqué vers un conteneur parent.
    /// </summary>
    public static class ScrollBehavior
    {
        public static readonly DependencyProperty BubbleMouseWheelProperty = DependencyProperty.RegisterAttached("BubbleMouseWheel", typeof(bool), typeof(ScrollBehavior), new PropertyMetadata(false, new PropertyChangedCallback(OnBubbleMouseWheelChanged)));

        public static bool GetBubbleMouseWheel(DependencyObject element)
        {
            return (bool)element.GetValue(BubbleMouseWheelProperty);
        }

        public static void SetBubbleMouseWheel(DependencyObject element, bool value)
        {
            element.SetValue(BubbleMouseWheelProperty, value);
        }

        private static void OnBubbleMouseWheelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if ((object) element == null)
            {
                return;
            }
            if ((bool) e.NewValue)
            {
                // The callback runs only when the value changes, so setting true twice does not
                // subscribe twice.
                element.PreviewMouseWheel += new MouseWheelEventHandler(Element_PreviewMouseWheel);
            }
            else
            {
                // Removal works with a new delegate because delegates to the same static method
                // compare equal.
                element.PreviewMouseWheel -= new MouseWheelEventHandler(Element_PreviewMouseWheel);
            }
        }

        /// <summary>
        /// Remonte la molette vers le parent visuel (pas le parent logique).
        /// </summary>
        private static void Element_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }
            UIElement parent = VisualTreeHelper.GetParent((DependencyObject) sender) as UIElement;
            if ((object) parent == null)
            {
                return;
            }
            // Handling the preview suppresses the inner element's own MouseWheel, including its
            // scrolling.
            e.Handled = true;
            // The original args are already marked handled, so a fresh MouseWheel instance with
            // the same device, time and delta is raised.
            MouseWheelEventArgs args = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            args.RoutedEvent = UIElement.MouseWheelEvent;
            args.Source = sender;
            parent.RaiseEvent(args);
        }
    }
}
