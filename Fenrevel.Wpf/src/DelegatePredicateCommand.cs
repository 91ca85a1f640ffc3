using System;
using System.Windows.Input;

namespace Fenrevel.Wpf
{
    /// <summary>
    /// Runs a function whose result says whether the command succeeded; it can always run.
    /// </summary>
    public sealed class DelegatePredicateCommand : IPredicateCommand
    {
        private readonly Func<bool> _execute;

        public DelegatePredicateCommand(Func<bool> execute)
        {
            _execute = execute;
        }

        event EventHandler ICommand.CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool Execute() => _execute();

        bool ICommand.CanExecute(object parameter) => true;

        void ICommand.Execute(object parameter) => Execute();
    }
}
