/*
 * An observable collection that can reorder itself in place, ascending or descending, by one key
 * selector or by several chained keys, optionally with comparers. Each public Sort or SortDesc
 * overload only builds a LINQ ordering over the current Items and hands it to InternalSort.
 * InternalSort applies that order through Move calls, so bound views get move notifications and
 * the collection instance stays the same.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mitero.UI.Component
{
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        public SortableObservableCollection() : base() { }

        /// <summary>
        /// Adds the elements one by one in enumeration order, so each one raises its own Add
        /// notification.
        /// </summary>
        public SortableObservableCollection(IEnumerable<T> list) : base()
        {
            foreach (T elem in list)
            {
                Add(elem);
            }
        }

        #region tri ascendant

        public void Sort<TKey>(Func<T, TKey> orderBy)
        {
            this.InternalSort(this.Items.OrderBy(orderBy));
        }

        /// <summary>
        /// Ties on orderBy are broken by each thenBy selector in turn, in the order the list yields
        /// them. Every selector must return the same TKey type.
        /// </summary>
        public void Sort<TKey>(Func<T, TKey> orderBy, IEnumerable<Func<T, TKey>> thenByList)
        {
            var sortExpression = this.Items.OrderBy(orderBy);

            foreach (var thenBy in thenByList)
            {
                sortExpression = sortExpression.ThenBy(thenBy);
            }

            this.InternalSort(sortExpression);
        }

        public void Sort<TKey>(Func<T, TKey> orderBy, IComparer<TKey> comparer)
        {
            this.InternalSort(this.Items.OrderBy(orderBy, comparer));
        }

        /// <summary>
        /// Each pair holds a secondary key selector and the comparer used for that key. The primary
        /// key uses the default comparer.
        /// </summary>
        public void Sort<TKey>(Func<T, TKey> orderBy, IEnumerable<KeyValuePair<Func<T, TKey>, IComparer<TKey>>> thenByList)
        {
            var sortExpression = this.Items.OrderBy(orderBy);

            foreach (var thenBy in thenByList)
            {
                sortExpression = sortExpression.ThenBy(thenBy.Key, thenBy.Value);
            }

            this.InternalSort(sortExpression);
        }

        #endregion

        #region tri descendant

        public void SortDesc<TKey>(Func<T, TKey> orderBy)
        {
            this.InternalSort(this.Items.OrderByDescending(orderBy));
        }

        /// <summary>
        /// Every secondary key is also descending, because ThenByDescending is used for each one.
        /// </summary>
        public void SortDesc<TKey>(Func<T, TKey> orderBy, IEnumerable<Func<T, TKey>> thenByList)
        {
            var sortExpression = this.Items.OrderByDescending(orderBy);

            foreach (var thenBy in thenByList)
            {
                sortExpression = sortExpression.ThenByDescending(thenBy);
            }

            this.InternalSort(sortExpression);
        }

        public void SortDesc<TKey>(Func<T, TKey> orderBy, IComparer<TKey> comparer)
        {
            this.InternalSort(this.Items.OrderByDescending(orderBy, comparer));
        }

        public void SortDesc<TKey>(Func<T, TKey> orderBy, IEnumerable<KeyValuePair<Func<T, TKey>, IComparer<TKey>>> thenByList)
        {
            var sortExpression = this.Items.OrderByDescending(orderBy);

            foreach (var thenBy in thenByList)
            {
                sortExpression = sortExpression.ThenByDescending(thenBy.Key, thenBy.Value);
            }

            this.InternalSort(sortExpression);
        }

        #endregion

        /// <summary>
        /// The sorted sequence must contain exactly the items already in the collection, because
        /// the search loop below assumes it will find each one.
        /// </summary>
        private void InternalSort(IEnumerable<T> sortedItems)
        {
            // The LINQ ordering reads Items lazily, so it is materialised before any Move changes
            // the source it enumerates.
            var sortedItemsList = sortedItems.ToList();

            for (int i = 0; i < sortedItemsList.Count; i++)
            {
                // Each step moves one item to its final index, raising a Move notification instead
                // of a Reset. The search starts at the first unplaced index, so equal items keep
                // their sorted order. The many scans are quadratic.
                int oldIndex = i;
                // Trace for [C, A, B]: at i=0, A is found at index 1 and moved to 0, giving [A, C,
                // B]; at i=1, B is found at index 2 and moved to 1, giving [A, B, C]; at i=2, C
                // already sits at index 2.
                while (!EqualityComparer<T>.Default.Equals(this[oldIndex], sortedItemsList[i]))
                {
                    oldIndex++;
                }
                this.Move(oldIndex, i);
            }
        }
    }
}
