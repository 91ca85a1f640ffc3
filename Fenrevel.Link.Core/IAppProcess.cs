/*
 * Minimal contract for asking the running application process to exit.
 */
namespace Fenrevel.Link.Core
{
    public interface IAppProcess
    {
        void Exit();
    }
}
