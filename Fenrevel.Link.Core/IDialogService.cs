/*
 * Shows link configuration, which returns a boolean, and a cancellation prompt.
 */
namespace Fenrevel.Link.Core
{
    public interface IDialogService
    {
        bool ConfigureLink();

        void PromptCancellation();
    }
}
