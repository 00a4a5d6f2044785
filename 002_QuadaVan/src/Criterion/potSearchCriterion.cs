using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuadaVan.Criterion
{
    /// <summary>
    /// Criteria of the pot search (DataContext of the search form)
    /// </summary>
    public class potSearchCriterion : INotifyPropertyChanged
    {
        private string _potLB;
        private DateTime? _potDT;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Start of the pot label
        /// </summary>
        public string potLB
        {
            get { return _potLB; }
            set
            {
                if (_potLB != value)
                {
                    _potLB = value;
                    OnPropertyChanged(nameof(potLB));
                }
            }
        }

        /// <summary>
        /// Date of the pot
        /// </summary>
        public DateTime? potDT
        {
            get { return _potDT; }
            set
            {
                if (_potDT != value)
                {
                    _potDT = value;
                    OnPropertyChanged(nameof(potDT));
                }
            }
        }

        /// <summary>
        /// Messages of what is wrong; empty when the search can run. A search with no criterion
        /// filled in is refused.
        /// </summary>
        public List<string> IsValid()
        {
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(potLB) && !potDT.HasValue)
            {
                errors.Add("Aucun critère de recherche n'est renseigné.");
            }
            return errors;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
