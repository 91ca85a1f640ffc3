using System;
using System.Windows.Input;

namespace Fenrevel.Wpf
{
    /// <summary>
    /// Base for commands that take no parameter; the command parameter is ignored.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Tells bound controls to query CanExecute again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter) => CanExecute();

        public void Execute(object parameter) => Execute();

        protected virtual bool CanExecute() => true;

        protected abstract void Execute();
    }
}
