/*
 * Helpers for turning results into bindable collections and for giving up on an awaited task
 * early.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ObleNor.Models;

namespace ObleNor.Extensions
{
    public static class CollectionExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }

        /// <summary>
        /// Numbers the items from 1, so odd items take the left column and even ones the right.
        /// </summary>
        public static ObservableCollection<Indexed<T>> ToObservableIndexedCollection<T>(this IEnumerable<T> source)
        {
            // A null source gives a null collection rather than an empty one, unlike
            // ToObservableCollection, whose ObservableCollection constructor throws on null.
            if (source == null)
                return null;
            return new ObservableCollection<Indexed<T>>(source.Select((item, i) => new Indexed<T> { Index = i + 1, Item = item }));
        }

        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }

        /// <summary>
        /// Whichever task finishes first wins. If the token fires first, awaiting the cancelled
        /// task throws TaskCanceledException, while the original task keeps running unobserved.
        /// </summary>
        public static async Task<T> CancelAfter<T>(this Task<T> task, CancellationToken token)
        {
            var cancelled = new TaskCompletionSource<T>();
            // Disposing the registration when the method returns keeps a later cancel from
            // reaching the finished completion source.
            using (token.Register(() => cancelled.TrySetCanceled()))
                return await await Task.WhenAny(task, cancelled.Task);
        }
    }
}
