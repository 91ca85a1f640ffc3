/*
 * Receives audit calls, one overload for each command enum, pairing the command with an object uri
 * or a Signal.
 */
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public interface IClientAuditor
    {
        void Audit(ObjectUri uri, ClientObjectCommandId command);
        void Audit(Signal signal, ClientSignalCommandId command);
        void Audit(ObjectUri uri, ObjectCommandId command);
    }
}
