/*
 * French ribbon labels for the Fluent ribbon, registered through the attribute under the name
 * "Français" and culture fr-FR. The class overrides eight strings of the library's French
 * localization and inherits every other label from it unchanged.
 */
using Fluent.Localization;
using Fluent.Localization.Languages;

namespace Mitero.UI.Component
{
    /// <summary>
    /// Libellés français du ruban, ajustés pour l'outil.
    /// </summary>
    [RibbonLocalization("Français", "fr-FR")]
    public class MiteroRibbonLocalization : French
    {
        /// <summary>
        /// This and the next two properties label the ribbon display modes offered by the display
        /// options button.
        /// </summary>
        public override string ShowRibbon
        {
            get
            {
                return "Afficher le ruban";
            }
        }

        public override string ExpandRibbon
        {
            get
            {
                return "Toujours afficher le ruban";
            }
        }

        public override string MinimizeRibbon
        {
            get
            {
                return "Afficher uniquement les onglets";
            }
        }

        public override string RibbonLayout
        {
            get
            {
                return "Disposition du ruban";
            }
        }

        public override string DisplayOptionsButtonScreenTipTitle
        {
            get
            {
                return "Options d'affichage du ruban";
            }
        }

        public override string DisplayOptionsButtonScreenTipText
        {
            get
            {
                return "Configurer l'affichage du ruban.";
            }
        }

        public override string BackstageBackButtonUid
        {
            get
            {
                return "Fermer";
            }
        }

        public override string ScreenTipF1LabelHeader
        {
            get
            {
                return "Appuyez sur F1 pour obtenir de l'aide";
            }
        }
    }
}
