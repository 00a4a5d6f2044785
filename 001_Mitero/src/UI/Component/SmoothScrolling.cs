/*
 * Replaces the default wheel scrolling of plain ScrollViewers with eased scrolling. A wheel notch
 * picks the nearest managed viewer, itself or an ancestor, that can still move in that direction,
 * and adds the notch distance to that viewer's animation target. While any animation exists, a
 * CompositionTarget.Rendering handler moves each one a fraction of its remaining distance per
 * frame and writes the rounded offset. An animation ends when it reaches its target, when its
 * viewer unloads, or when the offset has moved away from the value last written. The shared
 * Animations list decides whether the Rendering handler is subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Mitero.UI.Theming;

namespace Mitero.UI.Component
{
    /// <summary>
    /// Molette fluide partout : chaque cran déclenche une inertie (amortissement exponentiel de la
    /// distance restante) appliquée dans la synchronisation du rendu, à la cadence de
    /// l'affichage. Un défilement manuel réalisé entre-temps par le composant (flèches, poignée,
    /// piste) est respecté : l'animation s'arrête au lieu de ramener la vue en arrière.
    /// </summary>
    public static class SmoothScrolling
    {
        /// <summary>
        /// Holds one animation per viewer and axis. Current is the fractional eased position.
        /// Target sums the pending notches, and LastApplied is the rounded offset last written to
        /// the viewer.
        /// </summary>
        private class ScrollAnimation
        {
            public ScrollViewer Viewer;

            public bool Horizontal;

            public double Current;

            public double Target;

            public double LastApplied;
        }

        /// <summary>
        /// Pixels scrolled per wheel line at display scale 1; GetNotchDistance divides by the
        /// current scale.
        /// </summary>
        private const double PixelsPerLine = 33.333333333333336;

        /// <summary>
        /// The wheel delta of one notch; a Delta of 240 counts as two notches.
        /// </summary>
        private const double WheelNotch = 120.0;

        /// <summary>
        /// Seconds for the remaining distance to shrink by a factor of e.
        /// </summary>
        private const double TimeConstant = 0.045;

        /// <summary>
        /// Offset drift, in pixels, beyond which a change made elsewhere is assumed and the
        /// animation stops.
        /// </summary>
        private const double InterruptionThreshold = 2.0;

        /// <summary>
        /// Upper bound, in seconds, for one frame's step, so a stalled frame does not jump the
        /// view.
        /// </summary>
        private const double MaxFrameDuration = 0.05;

        /// <summary>
        /// Shared by all viewers. Rendering is subscribed only while this list is non-empty.
        /// </summary>
        private static readonly List<ScrollAnimation> Animations = new List<ScrollAnimation>();

        /// <summary>
        /// TimeSpan.Zero means no frame has been seen since the last subscription.
        /// </summary>
        private static TimeSpan _lastFrameTime;

        private static bool _renderingSubscribed;

        public static void Register()
        {
            EventManager.RegisterClassHandler(typeof(ScrollViewer), FrameworkElement.LoadedEvent, new RoutedEventHandler(ScrollViewer_Loaded));
            EventManager.RegisterClassHandler(typeof(ScrollViewer), UIElement.MouseWheelEvent, new MouseWheelEventHandler(ScrollViewer_MouseWheel));
        }

        private static void ScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer viewer = sender as ScrollViewer;
            if ((object)viewer == null || e.OriginalSource != viewer)
            {
                return;
            }
            // Items controls are switched to pixel scrolling so that IsManaged accepts their
            // virtualized lists.
            ItemsControl host = viewer.TemplatedParent as ItemsControl;
            if ((object)host != null && VirtualizingPanel.GetScrollUnit(host) != ScrollUnit.Pixel)
            {
                VirtualizingPanel.SetScrollUnit(host, ScrollUnit.Pixel);
            }
        }

        private static void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer viewer = sender as ScrollViewer;
            // Ctrl+wheel is left to other handlers.
            if (e.Handled || e.Delta == 0 || !IsManaged(viewer) || (Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                return;
            }
            // The event is marked handled even if no viewer in the chain can move, so the wheel
            // never falls back to line scrolling.
            e.Handled = true;
            bool horizontal = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            // Walks from this viewer through its visual ancestors. A viewer at its limit passes
            // the notch to the next managed ancestor.
            for (DependencyObject element = viewer; element != null; element = VisualTreeHelper.GetParent(element))
            {
                ScrollViewer scroller = element as ScrollViewer;
                if ((object)scroller != null && IsManaged(scroller))
                {
                    // With 3 lines at scale 1, one notch of +120 (wheel up) gives −100 px, which
                    // scrolls up.
                    double distance = (double) (-e.Delta) / 120.0 * GetNotchDistance(scroller, horizontal);
                    if (CanScroll(scroller, horizontal, distance))
                    {
                        Scroll(scroller, horizontal, distance);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// ScrollViewer de type exact (les types dérivés sont exclus) ; une liste non virtualisée
        /// garde son défilement usuel.
        /// </summary>
        private static bool IsManaged(ScrollViewer viewer)
        {
            // Exact type equality excludes derived viewers. Physical scrolling (CanContentScroll
            // false) is managed. Item scrolling is managed only for a virtualizing items host in
            // pixel units.
            if ((object)viewer == null || !viewer.GetType().Equals(typeof(ScrollViewer)))
            {
                return false;
            }
            if (!viewer.CanContentScroll)
            {
                return true;
            }
            ItemsControl host = viewer.TemplatedParent as ItemsControl;
            return (object)host != null && VirtualizingPanel.GetScrollUnit(host) == ScrollUnit.Pixel && (object)FindItemsHost(viewer) is VirtualizingPanel;
        }

        /// <summary>
        /// Depth-first; returns the first panel marked as items host, or null.
        /// </summary>
        private static Panel FindItemsHost(DependencyObject parent)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                Panel panel = child as Panel;
                if ((object)panel != null && panel.IsItemsHost)
                {
                    return panel;
                }
                Panel host = FindItemsHost(child);
                if ((object)host != null)
                {
                    return host;
                }
            }
            return null;
        }

        private static double GetNotchDistance(ScrollViewer viewer, bool horizontal)
        {
            int lines = SystemParameters.WheelScrollLines;
            if (lines < 0)
            {
                // A negative system setting means one screen per notch, so the viewport size is
                // used.
                return horizontal ? viewer.ViewportWidth : viewer.ViewportHeight;
            }
            return (double) lines * PixelsPerLine / AppearanceManager.DisplayScale;
        }

        private static bool CanScroll(ScrollViewer viewer, bool horizontal, double distance)
        {
            // A hidden or collapsed scroll bar, including an Auto bar with nothing to scroll,
            // makes the axis non-scrollable.
            if ((horizontal ? viewer.ComputedHorizontalScrollBarVisibility : viewer.ComputedVerticalScrollBarVisibility) != Visibility.Visible)
            {
                return false;
            }
            // The pending target is used when one exists, so fast notches are limited by where the
            // animation is heading rather than by the current offset. The 0.5 px margin absorbs
            // rounding.
            double target = FindAnimation(viewer, horizontal)?.Target ?? GetOffset(viewer, horizontal);
            return distance >= 0.0 ? target < GetMaximum(viewer, horizontal) - 0.5 : target > 0.5;
        }

        private static void Scroll(ScrollViewer viewer, bool horizontal, double distance)
        {
            ScrollAnimation animation = FindAnimation(viewer, horizontal);
            if (animation == null)
            {
                double current = GetOffset(viewer, horizontal);
                animation = new ScrollAnimation
                {
                    Viewer = viewer,
                    Horizontal = horizontal,
                    Current = current,
                    Target = current,
                    LastApplied = current
                };
                Animations.Add(animation);
            }
            // Notches accumulate on the target, which is clamped to [0, ScrollableHeight or
            // Width].
            animation.Target = Math.Max(0.0, Math.Min(GetMaximum(viewer, horizontal), animation.Target + distance));
            if (!_renderingSubscribed)
            {
                _renderingSubscribed = true;
                _lastFrameTime = TimeSpan.Zero;
                // The frame time is reset so the first frame after a pause uses the default 1/60 s
                // step.
                CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
            }
        }

        private static void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            TimeSpan time = ((RenderingEventArgs)e).RenderingTime;
            // Rendering can be raised more than once for the same frame; repeated times are
            // skipped.
            if (time == _lastFrameTime)
            {
                return;
            }
            // The first frame assumes 1/60 s. Later gaps are capped at 0.05 s, so a 200 ms stall
            // counts as 50 ms.
            double elapsed = _lastFrameTime == TimeSpan.Zero ? 0.016666666666666666 : Math.Min((time - _lastFrameTime).TotalSeconds, 0.05);
            _lastFrameTime = time;
            // Iterating backwards lets finished entries be removed in place.
            for (int i = Animations.Count - 1; i >= 0; i--)
            {
                if (!Advance(Animations[i], elapsed))
                {
                    Animations.RemoveAt(i);
                }
            }
            if (Animations.Count == 0)
            {
                _renderingSubscribed = false;
                // Unsubscribing when idle stops per-frame work; the next Scroll subscribes again.
                CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
            }
        }

        private static bool Advance(ScrollAnimation animation, double elapsed)
        {
            ScrollViewer viewer = animation.Viewer;
            // If the offset differs from LastApplied by more than 2 px, the arrows, thumb or track
            // moved it; the animation is dropped instead of pulling the view back.
            if (!viewer.IsLoaded || Math.Abs(GetOffset(viewer, animation.Horizontal) - animation.LastApplied) > 2.0)
            {
                return false;
            }
            // At 1/60 s, the factor is 1 − e^(−0.37) ≈ 0.31, so 100 px remaining moves about 31 px
            // this frame.
            animation.Current += (animation.Target - animation.Current) * (1.0 - Math.Exp(-elapsed / 0.045));
            // Within half a pixel, the position snaps to the target and the animation finishes.
            bool done = Math.Abs(animation.Target - animation.Current) < 0.5;
            if (done)
            {
                animation.Current = animation.Target;
            }
            // Offsets are written in whole pixels, and the drift test above compares against this
            // rounded value.
            animation.LastApplied = Math.Round(animation.Current);
            if (animation.Horizontal)
            {
                viewer.ScrollToHorizontalOffset(animation.LastApplied);
            }
            else
            {
                viewer.ScrollToVerticalOffset(animation.LastApplied);
            }
            // False removes the animation in CompositionTarget_Rendering.
            return !done;
        }

        private static ScrollAnimation FindAnimation(ScrollViewer viewer, bool horizontal)
        {
            foreach (ScrollAnimation animation in Animations)
            {
                if (animation.Viewer == viewer && animation.Horizontal == horizontal)
                {
                    return animation;
                }
            }
            return null;
        }

        private static double GetOffset(ScrollViewer viewer, bool horizontal)
        {
            return horizontal ? viewer.HorizontalOffset : viewer.VerticalOffset;
        }

        private static double GetMaximum(ScrollViewer viewer, bool horizontal)
        {
            return horizontal ? viewer.ScrollableWidth : viewer.ScrollableHeight;
        }
    }
}
