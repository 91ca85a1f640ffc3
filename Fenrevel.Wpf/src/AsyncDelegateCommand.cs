using System;
using System.Threading.Tasks;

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
    public class AsyncDelegateCommand<T> : DelegateCommand<T>
    {
        public AsyncDelegateCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
            : base(async parameter => await execute(parameter), canExecute)
        {
        }
    }
}
