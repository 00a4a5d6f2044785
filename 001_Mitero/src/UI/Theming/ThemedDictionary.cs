/*
 * Resource dictionary that loads its Source from LightSource or DarkSource according to
 * AppearanceManager.IsDark, in whichever order the two are set.
 */
using System;
using System.Windows;

namespace Mitero.UI.Theming
{
    public class ThemedDictionary : ResourceDictionary
    {
        private Uri _lightSource;
        private Uri _darkSource;

        public Uri LightSource
        {
            get { return _lightSource; }
            set
            {
                _lightSource = value;
                // In dark mode, a light source set after the dark one is ignored; with no dark
                // source, light serves as fallback.
                if (!AppearanceManager.IsDark || _darkSource == null)
                    Source = value;
            }
        }

        public Uri DarkSource
        {
            get { return _darkSource; }
            set
            {
                _darkSource = value;
                if (AppearanceManager.IsDark)
                    Source = value;
            }
        }
    }
}
