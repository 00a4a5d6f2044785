using System.Collections.Generic;

namespace QuadaVan.Services
{
    public static class ListExtensions
    {
        /// <summary>
        /// The item just before the given one, or the default value when it is the first or absent.
        /// </summary>
        public static T GetPreviousItem<T>(this IList<T> list, T item)
        {
            int index = list.IndexOf(item);
            return index > 0 ? list[index - 1] : default(T);
        }
    }
}
