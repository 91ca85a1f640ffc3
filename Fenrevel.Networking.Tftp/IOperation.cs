/*
 * Public handle for one TFTP transfer: a caller either calls Service until Complete is true, or
 * runs it to the end with Execute.
 */
using System.Threading;

namespace Fenrevel.Networking.Tftp
{
    public interface IOperation
    {
        bool Complete { get; }

        bool Success { get; }

        int BytesTransferred { get; }

        byte[] Content { get; }

        string ErrorMessage { get; }

        int DiagnosticsRetriesUsed { get; }

        string[] DiagnosticsLog { get; }

        bool Execute(CancellationToken? cancellationToken = null);

        void Service();
    }
}
