/*
 * Holds a category's code, label and selection state as a bindable bean. Each setter stores a
 * changed value and then calls the inherited OnPropertyChanged with a lambda naming the property,
 * so the name comes from code rather than from a string literal.
 */
using QuadaVan.Commons;
using System.Linq.Expressions;

namespace QuadaVan.Models.Bean
{
    public class CategorieBean : GenericEntityBean
    {
        private string _categoryCode;
        private string _categorieLibelle;
        private bool _isSelected;

        public string CategorieCode
        {
            get { return _categoryCode; }
            set
            {
                // Comparing first means that rewriting the same value, as a binding often does,
                // sends no notification.
                if (_categoryCode != value)
                {
                    _categoryCode = value;
                    OnPropertyChanged(() => CategorieCode);
                }
            }
        }

        public string CategorieLibelle
        {
            get { return _categorieLibelle; }
            set
            {
                if (_categorieLibelle != value)
                {
                    _categorieLibelle = value;
                    OnPropertyChanged(() => CategorieLibelle);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }
    }
}
