/*
 * Reads the theme and display size from the application settings and applies them across WPF.
 * Class-level Loaded handlers scale each window's content and size, scale popup content, and
 * darken the title bar when the dark theme is in effect. RegisterHandlers must run before windows
 * load for this to happen automatically. Save stores new choices and rescales windows that are
 * already open. Dark mode is resolved once and cached, so a theme change only takes effect in a
 * new process.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Win32;
using MiteroProps = Mitero.Properties.Settings;

namespace Mitero.UI.Theming
{
    public static class AppearanceManager
    {
        public const string ThemeLight = "Light";
        public const string ThemeDark = "Dark";
        public const string ThemeSystem = "System";

        public const string SizeSmall = "Small";
        public const string SizeMedium = "Medium";
        public const string SizeLarge = "Large";

        private static bool? _isDark;

        /// <summary>
        /// Unknown or empty settings fall back to the first allowed option, so an unreadable theme
        /// becomes System and an unreadable size becomes Medium.
        /// </summary>
        public static string Theme => Normalize(MiteroProps.Default.Theme, ThemeSystem, ThemeLight, ThemeDark);
        public static string DisplaySize => Normalize(MiteroProps.Default.DisplaySize, SizeMedium, SizeSmall, SizeLarge);

        public static bool IsDark
        {
            get
            {
                // This is computed on first read only; later Save calls do not change it.
                if (!_isDark.HasValue)
                    _isDark = ResolveIsDark(Theme);
                return _isDark.Value;
            }
        }

        public static bool ResolveIsDark(string theme)
        {
            // Matching here is case-sensitive, unlike Normalize, and any value other than Dark or
            // System counts as light.
            return theme == ThemeDark || (theme == ThemeSystem && IsWindowsDark());
        }

        public static double DisplayScale
        {
            get
            {
                // Unrecognized sizes already become Medium in DisplaySize, so the default branch
                // is reached for Small and gives 1.0.
                switch (DisplaySize)
                {
                    case SizeMedium: return 1.125;
                    case SizeLarge: return 1.25;
                    default: return 1.0;
                }
            }
        }

        public static void Save(string theme, string displaySize)
        {
            MiteroProps.Default.Theme = theme;
            MiteroProps.Default.DisplaySize = displaySize;
            MiteroProps.Default.Save();
            ApplyDisplayScaleToOpenWindows();
        }

        /// <summary>
        /// Stores each window's unscaled size the first time it is scaled, so later scaling starts
        /// from that size instead of compounding.
        /// </summary>
        private static readonly DependencyProperty BaseSizeProperty =
            DependencyProperty.RegisterAttached("BaseSize", typeof(Size?), typeof(AppearanceManager),
                new PropertyMetadata(null));

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attribute, ref int value, int size);

        private static bool _handlersRegistered;

        /// <summary>
        /// Enregistre les gestionnaires de resolution et de theme a l'echelle de l'application.
        /// </summary>
        public static void RegisterHandlers()
        {
            // The flag keeps repeated calls from adding the class handlers twice, which would run
            // each handler twice per load.
            if (_handlersRegistered)
                return;
            _handlersRegistered = true;

            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent,
                new RoutedEventHandler(Window_Loaded));
            // Registered on FrameworkElement, this handler sees every element's Loaded event,
            // windows included, and filters for popup children itself.
            EventManager.RegisterClassHandler(typeof(FrameworkElement), FrameworkElement.LoadedEvent,
                new RoutedEventHandler(PopupContent_Loaded));
        }

        private static void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window == null || !ReferenceEquals(e.OriginalSource, window))
                return;

            ApplyDisplayScale(window);
            if (IsDark)
                UseDarkTitleBar(window);
        }

        /// <summary>
        /// Les popups (menus, listes deroulantes, info-bulles) sont hors de l'arbre logique de la
        /// fenetre et ne sont donc pas redimensionnes. Chaque element hote d'un popup, quel qu'il
        /// soit, recoit un LayoutTransform d'echelle lorsque son contenu est charge.
        /// </summary>
        private static void PopupContent_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null || !ReferenceEquals(e.OriginalSource, element))
                return;
            // Only the root element placed directly inside a Popup is scaled.
            if (!(element.Parent is System.Windows.Controls.Primitives.Popup))
                return;

            double scale = DisplayScale;
            element.LayoutTransform = scale == 1.0 ? Transform.Identity : new ScaleTransform(scale, scale);
        }

        /// <summary>
        /// Applique la resolution a chaque fenetre ouverte. Le contenu recoit un LayoutTransform.
        /// </summary>
        private static void ApplyDisplayScaleToOpenWindows()
        {
            if (Application.Current == null)
                return;

            foreach (Window window in Application.Current.Windows)
                ApplyDisplayScale(window);
        }

        private static void ApplyDisplayScale(Window window)
        {
            FrameworkElement content = window.Content as FrameworkElement;
            if (content == null)
                return;

            double scale = DisplayScale;
            content.LayoutTransform = scale == 1.0 ? Transform.Identity : new ScaleTransform(scale, scale);

            // Maximized or minimized windows get only the content transform; their size is left
            // alone and no base size is recorded.
            if (window.WindowState != WindowState.Normal)
                return;

            Size? baseSize = (Size?)window.GetValue(BaseSizeProperty);
            if (baseSize == null)
            {
                // Example: a window first scaled at 800 wide records 800. Choosing Large then sets
                // 1000, and switching to Medium sets 900, not 1125.
                baseSize = new Size(window.Width, window.Height);
                window.SetValue(BaseSizeProperty, baseSize);
            }

            Size size = baseSize.Value;

            // Resizing is deferred to Loaded priority on the window's dispatcher; the scale and
            // base size are captured before that.
            window.Dispatcher.BeginInvoke(new Action(() =>
            {
                bool sizeToContentOnWidth = window.SizeToContent == SizeToContent.Width ||
                                            window.SizeToContent == SizeToContent.WidthAndHeight;
                bool sizeToContentOnHeight = window.SizeToContent == SizeToContent.Height ||
                                             window.SizeToContent == SizeToContent.WidthAndHeight;

                // Dimensions sized to content, or left at NaN (Auto), are not assigned, so WPF
                // keeps computing them.
                if (!sizeToContentOnWidth && !double.IsNaN(size.Width))
                    window.Width = size.Width * scale;
                if (!sizeToContentOnHeight && !double.IsNaN(size.Height))
                    window.Height = size.Height * scale;
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        private static string Normalize(string value, params string[] allowed)
        {
            foreach (string option in allowed)
            {
                if (string.Equals(value, option, StringComparison.OrdinalIgnoreCase))
                    return option;
            }
            return allowed[0];
        }

        private static bool IsWindowsDark()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(
                    @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize"))
                {
                    object value = key == null ? null : key.GetValue("AppsUseLightTheme");
                    // A missing key or value, or any registry error, counts as light; only
                    // AppsUseLightTheme equal to 0 means dark.
                    return value is int && (int)value == 0;
                }
            }
            catch
            {
                return false;
            }
        }

        private static void UseDarkTitleBar(Window window)
        {
            try
            {
                IntPtr hwnd = new WindowInteropHelper(window).Handle;
                // A window that has no native handle yet is skipped.
                if (hwnd == IntPtr.Zero)
                    return;

                int dark = 1;
                // Attribute 20 is tried first, and when it returns a nonzero HRESULT the same
                // request is retried with 19.
                if (DwmSetWindowAttribute(hwnd, 20, ref dark, sizeof(int)) != 0)
                    DwmSetWindowAttribute(hwnd, 19, ref dark, sizeof(int));
            }
            catch
            {
                // Le theme reste valide meme si le DWM refuse la barre de titre sombre.
            }
        }
    }
}
