/*
 * Diagnostic step that pings the target and succeeds only when PingAsync returns exactly Retries.
 * Any lower count gives a Warning rather than a Failure, with a possible cause and three
 * recommended actions worded for a panel or an audio device.
 */
using System;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.Diagnostics
{
    internal sealed class Ping : DiagnosticStep
    {
        private readonly string _ipAddress;
        private readonly string _device;

        public Ping(string ipAddress, DiagnosticTarget target)
            : base("Ping in progress...")
        {
            _ipAddress = ipAddress;
            // Every target other than Panel is worded as an audio device.
            _device = target == DiagnosticTarget.Panel ? "panel" : "audio device";
        }

        public override async Task<DiagnosticStepResult> RunAsync()
        {
            // With Retries at 4, a result of 3 is not equal to Retries, so the step falls through
            // to the warning.
            if (await Diagnostics.PingAsync(_ipAddress) == Diagnostics.Retries)
                return DiagnosticStepResult.Success("Ping successful");

            // The three numbered actions are joined by Environment.NewLine so each one shows on
            // its own line.
            var recommendedActions = $"1. Verify the {_device} is connected to the network via Ethernet.{Environment.NewLine}" +
                $"2. Verify the {_device} has the correct IP address.{Environment.NewLine}" +
                $"3. Verify the network does not block the PING operation.";

            return DiagnosticStepResult.Warn(
                message: $"The {_device} at IP address {_ipAddress} failed to respond to pings",
                details: new DiagnosticStepResultDetails(
                    possibleCause: $"The {_device} is not connected to the network, the {_device} IP address is incorrect, or PING is blocked on the network.",
                    recommendedActions: recommendedActions));
        }
    }
}
