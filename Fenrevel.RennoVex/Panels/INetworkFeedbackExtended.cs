/*
 * Network feedback that adds a Cancel call to the members of INetworkFeedback.
 */
using Fenrevel.Panel.Database;

namespace Fenrevel.RennoVex.Panels
{
    public interface INetworkFeedbackExtended : INetworkFeedback
    {
        void Cancel();
    }
}
