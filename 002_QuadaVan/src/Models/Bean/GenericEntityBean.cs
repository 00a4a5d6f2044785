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
        /// Edit state of the bean; Unchanged when new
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
        /// OnPropertyChanged(() => this.ID) raises "ID".
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                MemberExpression member = (MemberExpression)property.Body;
                handler(this, new PropertyChangedEventArgs(member.Member.Name));
            }
        }
    }
}
