using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Fenrevel.Wpf
{
    /// <summary>
    /// An observable collection that is also a view model: it can hold bindable properties of its
    /// own and swap its whole content with one notification.
    /// </summary>
    public class ItemObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Stores the value and raises PropertyChanged; an equal value changes nothing and gives
        /// false.
        /// </summary>
        protected bool SetProperty<TValue>(ref TValue storage, TValue value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }

        /// <summary>
        /// Replaces every item with the given ones and raises a single Reset, so bound views
        /// rebuild once instead of once per item.
        /// </summary>
        protected void Reinitialize(IEnumerable<T> items)
        {
            CheckReentrancy();
            Items.Clear();
            foreach (var item in items)
            {
                Items.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
