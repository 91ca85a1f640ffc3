using System.Windows.Input;

namespace Fenrevel.Wpf
{
    /// <summary>
    /// A command whose run tells whether it succeeded, e.g. a save after which a window may close.
    /// </summary>
    public interface IPredicateCommand : ICommand
    {
        bool Execute();
    }
}
