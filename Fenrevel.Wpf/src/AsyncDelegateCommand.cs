using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Fenrevel.Wpf
{
    /// <summary>
    /// Starts an asynchronous operation; Execute returns at the operation's first await, and an
    /// exception from the operation is rethrown on the caller's context.
    /// </summary>
    public class AsyncDelegateCommand : CommandBase
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public AsyncDelegateCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        protected override bool CanExecute() => _canExecute?.Invoke() ?? true;

        protected override async void Execute() => await _execute();
    }

    /// <summary>
    /// Starts an asynchronous operation with the command parameter as a T; a null parameter is
    /// passed as default(T).
    /// </summary>
    public class AsyncDelegateCommand<T> : ICommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public AsyncDelegateCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter) => _canExecute?.Invoke((T)(parameter ?? default(T))) ?? true;

        public async void Execute(object parameter) => await _execute((T)(parameter ?? default(T)));
    }
}
