using System;
using System.Collections.Generic;
using Fenrevel.Wpf;
using Fenrevel.Wpf.ViewModels;

namespace Fenrevel.RennoVex.Wpf.ViewModels
{
    /// <summary>
    /// One edited field. Value is what the user edits; CommittedValue is the value last committed,
    /// at first the value it was created with. The field converts to its current value, so it can
    /// be passed where a T is expected.
    /// </summary>
    public abstract class PropertyViewModel<T> : BindableBase, IPropertyViewModel
    {
        private readonly Action _changed;
        private T _value;
        private string _error;

        /// <summary>
        /// changed runs after each change of Value, not for the initial value.
        /// </summary>
        protected PropertyViewModel(T value, Action changed)
        {
            _value = value;
            CommittedValue = value;
            _changed = changed;
        }

        public T Value
        {
            get => _value;
            set
            {
                if (SetProperty(ref _value, value))
                {
                    RaisePropertyChanged(nameof(CurrentValue));
                    RaisePropertyChanged(nameof(HasChanges));
                    _changed?.Invoke();
                }
            }
        }

        /// <summary>
        /// The value as edited now, committed or not.
        /// </summary>
        public T CurrentValue => _value;

        public T CommittedValue { get; private set; }

        public bool HasChanges => !EqualityComparer<T>.Default.Equals(_value, CommittedValue);

        /// <summary>
        /// The message of the last failed validation; null while the field is valid.
        /// </summary>
        public string Error
        {
            get => _error;
            private set
            {
                if (SetProperty(ref _error, value))
                {
                    RaisePropertyChanged(nameof(IsValid));
                }
            }
        }

        public bool IsValid => _error == null;

        public bool Validate()
        {
            Error = GetError(_value);
            return IsValid;
        }

        /// <summary>
        /// Clears the error shown without checking the value.
        /// </summary>
        public void ResetValidation() => Error = null;

        public void Commit()
        {
            CommittedValue = _value;
            RaisePropertyChanged(nameof(CommittedValue));
            RaisePropertyChanged(nameof(HasChanges));
        }

        /// <summary>
        /// Commits a valid value; an invalid one is replaced by the last committed value, so the
        /// field keeps that value.
        /// </summary>
        public void CommitValid()
        {
            if (Validate())
            {
                Commit();
            }
            else
            {
                Value = CommittedValue;
                ResetValidation();
            }
        }

        /// <summary>
        /// The message to show for an invalid value; null for a valid one.
        /// </summary>
        protected abstract string GetError(T value);

        public static implicit operator T(PropertyViewModel<T> property) => property.CurrentValue;
    }
}
