using System;
using System.Windows.Input;

namespace Fenrevel.Wpf
{
    /// <summary>
    /// Runs an action; without a canExecute function it can always run.
    /// </summary>
    public class DelegateCommand : CommandBase
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        protected override bool CanExecute() => _canExecute?.Invoke() ?? true;

        protected override void Execute() => _execute();
    }

    /// <summary>
    /// Runs an action with the command parameter as a T; a null parameter is passed as default(T).
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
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

        public void Execute(object parameter) => _execute((T)(parameter ?? default(T)));
    }
}
