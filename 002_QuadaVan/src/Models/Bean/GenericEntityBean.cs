using QuadaVan.Commons;
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace QuadaVan.Models.Bean
{
    /// <summary>
    /// Base of the beans: the id of the row, its edit state and the change notification.
    /// </summary>
    public abstract class GenericEntityBean : INotifyPropertyChanged
    {
        private long _id;
        private BeanState _beanState;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Id of the row the bean stands for
        /// </summary>
        public long ID
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged(() => this.ID);
                }
            }
        }

        /// <summary>
        /// Edit state of the bean; Unchanged when new, Modified once a value changes
        /// </summary>
        public BeanState BeanState
        {
            get
            {
                return _beanState;
            }
            set
            {
                if (_beanState != value)
                {
                    _beanState = value;
                    OnPropertyChanged(() => this.BeanState);
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the name of the member the expression reads, for example
        /// OnPropertyChanged(() => this.ID) raises "ID". A change of a value marks an Unchanged
        /// bean Modified, so that the screens save it; the services set Unchanged once a bean is
        /// built. The edit state itself and the selection mark nothing.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            MemberExpression member = (MemberExpression)property.Body;
            string name = member.Member.Name;
            if (_beanState == BeanState.Unchanged && name != "BeanState" && name != "IsSelected")
                BeanState = BeanState.Modified;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
