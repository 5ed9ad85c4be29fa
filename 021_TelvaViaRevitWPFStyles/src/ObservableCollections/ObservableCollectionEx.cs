/*
 * Forwards the PropertyChanged events of INotifyPropertyChanged items as ItemPropertyChanged,
 * subscribing as items enter and unsubscribing as they leave. Adds, removes, replaces and moves
 * pass through OnCollectionChanged, and Clear passes through ClearItems, because a Reset event
 * lists no old items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TelvaVia.Revit.WPFStyles.ObservableCollections
{
    /// <summary>
    /// An observable collection that also tells when a property of one of its items changes.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public ObservableCollectionEx() { }

        /// <summary>
        /// The base constructor copies the items without raising CollectionChanged, so they must be
        /// hooked here.
        /// </summary>
        public ObservableCollectionEx(IEnumerable<T> items) : base(items)
        {
            foreach (T item in this)
                Watch(item, true);
        }

        /// <summary>Raised with the item as sender when one of its properties changes.</summary>
        public event PropertyChangedEventHandler ItemPropertyChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (T item in e.OldItems)
                    Watch(item, false);
            if (e.NewItems != null)
                foreach (T item in e.NewItems)
                    Watch(item, true);
            // Subscriptions are updated before listeners hear of the change.
            base.OnCollectionChanged(e);
        }

        protected override void ClearItems()
        {
            // Unhooks while the items are still in the list; after base.ClearItems they are gone
            // and the Reset event names none.
            foreach (T item in this)
                Watch(item, false);
            base.ClearItems();
        }

        private void Watch(T item, bool on)
        {
            if (item is INotifyPropertyChanged notifying)
            {
                // Removing first means one item gets one handler even when it is hooked twice, as
                // happens with a move, which lists the item as both old and new.
                notifying.PropertyChanged -= OnItemPropertyChanged;
                if (on)
                    notifying.PropertyChanged += OnItemPropertyChanged;
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender stays the item, not the collection.
            ItemPropertyChanged?.Invoke(sender, e);
        }
    }
}
