using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Mitero.UI.Component
{
    /// <summary>
    /// Jeton d'affichage d'un indicateur de progression : un badge "X/Y", marqué complet
    /// lorsque tout est fait.
    /// </summary>
    public class ProgressBadge : INotifyPropertyChanged
    {
        private string _badge;

        private bool _isComplete;

        /// <summary>
        /// "X/Y" lorsqu'il y a au moins une tâche, <c>null</c> sinon.
        /// </summary>
        public string Badge
        {
            get
            {
                return _badge;
            }
            set
            {
                // No equality check is made, so every assignment raises Badge and HasBadge.
                _badge = value;
                OnPropertyChanged("Badge");
                OnPropertyChanged("HasBadge");
            }
        }

        /// <summary>
        /// Faux si la ligne ne comporte aucune tâche : on cache alors le badge du tout.
        /// </summary>
        public bool HasBadge
        {
            get
            {
                return !string.IsNullOrEmpty(_badge);
            }
        }

        public bool IsComplete
        {
            get
            {
                return _isComplete;
            }
            set
            {
                _isComplete = value;
                OnPropertyChanged("IsComplete");
            }
        }

        public void Set(int done, int total)
        {
            // Set(3,5) gives "3/5" and not complete. Set(6,5) gives "6/5" and complete. A total of
            // 0 or less gives null, which hides the badge.
            Badge = ((total > 0) ? (done + "/" + total) : null);
            IsComplete = total > 0 && done >= total;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Convertisseur de liaison : identifiant vers le jeton d'affichage de son indicateur,
    /// créé à la première demande.
    /// </summary>
    public class ProgressBadgeLookupConverter : IValueConverter
    {
        /// <summary>
        /// One badge per id is kept for the converter's lifetime and entries are never removed. The
        /// same instance is always returned, so a later Set updates every binding.
        /// </summary>
        private readonly Dictionary<long, ProgressBadge> _badges = new Dictionary<long, ProgressBadge>();

        public ProgressBadge Get(long id)
        {
            if (!_badges.TryGetValue(id, out var value))
            {
                value = (_badges[id] = new ProgressBadge());
            }
            return value;
        }

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // A non-numeric value throws, while null yields null.
            return Get(System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Binding must be one-way.
            throw new System.NotSupportedException();
        }
    }
}
