using System;
using System.Collections.ObjectModel;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// Extension methods for collections.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Removes all items that match the predicate.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="match">The predicate.</param>
        public static void RemoveAll<T>(this Collection<T> collection, Predicate<T> match)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }
            // Walks backwards so RemoveAt does not shift items not yet visited.
            for (int index = collection.Count - 1; index >= 0; index--)
            {
                if (match(collection[index]))
                {
                    collection.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Applies the action to every item.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="action">The action.</param>
        public static void AssignAll<T>(this Collection<T> collection, Action<T> action)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            // Visits items last to first; actions that depend on order see them reversed.
            for (int index = collection.Count - 1; index >= 0; index--)
            {
                action(collection[index]);
            }
        }

        /// <summary>
        /// Removes the items that match the predicate.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="match">The predicate.</param>
        public static void RemoveItem<T>(this Collection<T> collection, Predicate<T> match)
        {
            // Same behaviour as RemoveAll: every matching item is removed, not just the first.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }
            for (int index = collection.Count - 1; index >= 0; index--)
            {
                if (match(collection[index]))
                {
                    collection.RemoveAt(index);
                }
            }
        }
    }
}
