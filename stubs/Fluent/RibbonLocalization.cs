// Stands in for Fluent.Ribbon's localisation API (Fluent.RibbonLocalization, Fluent.Localization.*):
// the current localisation, the culture-to-type map, and the French labels that
// Mitero.UI.Component.MiteroRibbonLocalization overrides.
using System;
using System.Collections.Generic;
using Fluent.Localization;
using Fluent.Localization.Languages;

namespace Fluent
{
    /// <summary>
    /// Holds the localisation the ribbon shows, and the localisation type of each culture name.
    /// </summary>
    public class RibbonLocalization
    {
        private static readonly RibbonLocalization current = new RibbonLocalization();

        public static RibbonLocalization Current => current;

        public Dictionary<string, Type> LocalizationMap { get; } = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public RibbonLocalizationBase Localization { get; set; } = new French();
    }
}

namespace Fluent.Localization
{
    /// <summary>
    /// Names a localisation class: its display name and its culture.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class RibbonLocalizationAttribute : Attribute
    {
        public RibbonLocalizationAttribute(string displayName, string cultureName)
        {
            DisplayName = displayName;
            CultureName = cultureName;
        }

        public string DisplayName { get; }

        public string CultureName { get; }
    }

    /// <summary>
    /// The ribbon's labels; a language overrides them.
    /// </summary>
    public abstract class RibbonLocalizationBase
    {
        public virtual string ShowRibbon => "Show Ribbon";

        public virtual string ExpandRibbon => "Expand the Ribbon";

        public virtual string MinimizeRibbon => "Minimize the Ribbon";

        public virtual string RibbonLayout => "Ribbon Layout";

        public virtual string DisplayOptionsButtonScreenTipTitle => "Ribbon Display Options";

        public virtual string DisplayOptionsButtonScreenTipText => "Configure Ribbon display options.";

        public virtual string BackstageBackButtonUid => "Close Backstage";

        public virtual string ScreenTipF1LabelHeader => "Press F1 for help";
    }
}

namespace Fluent.Localization.Languages
{
    [RibbonLocalization("French", "fr")]
    public class French : RibbonLocalizationBase
    {
        public override string ShowRibbon => "Afficher le ruban";

        public override string ExpandRibbon => "Développer le ruban";

        public override string MinimizeRibbon => "Réduire le ruban";

        public override string RibbonLayout => "Disposition du ruban";

        public override string DisplayOptionsButtonScreenTipTitle => "Options d'affichage du ruban";

        public override string DisplayOptionsButtonScreenTipText => "Configurer les options d'affichage du ruban.";

        public override string BackstageBackButtonUid => "Fermer le Backstage";

        public override string ScreenTipF1LabelHeader => "Appuyez sur F1 pour obtenir de l'aide";
    }
}
