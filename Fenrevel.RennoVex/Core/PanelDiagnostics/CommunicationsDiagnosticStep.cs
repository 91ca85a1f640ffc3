/*
 * Diagnostic step that probes the panel with the user code and port, then turns the ProbeMode into
 * a result. Unsupervised returns success at once. Version, Key, Error and Supervised each fill in
 * a message, a cause and recommended actions, which are bundled into details after the switch.
 * Supervised becomes a Warning and every other path becomes a Failure.
 */
using Fenrevel.Native;
using Fenrevel.RennoVex.Core.Diagnostics;
using System;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.PanelDiagnostics
{
    internal sealed class CommunicationsDiagnosticStep : DiagnosticStep
    {
        private readonly string _ipAddress;
        private readonly string _userCode;
        private readonly int _portNumber;

        public CommunicationsDiagnosticStep(string ipAddress, string userCode, int portNumber)
            : base("Panel communications in progress...")
        {
            _ipAddress = ipAddress;
            _userCode = userCode;
            _portNumber = portNumber;
        }

        public override async Task<DiagnosticStepResult> RunAsync()
        {
            // Cause text that only the Supervised case uses.
            const string connectionInUse = "The user code is incorrect or connection is in use.";
            // PanelDiagnostics runs the probe on a pool thread with its 15000 timeout; only the
            // returned ProbeMode decides the result.
            var result = await PanelDiagnostics.CommunicateAsync(_ipAddress, _userCode, _portNumber);
            // A ProbeMode with no case leaves all three fields null and still ends in Fail.
            string message = null;
            string possibleCause = null;
            string recommendedActions = null;

            switch (result)
            {
                // Connection made not from supervised single user
                case ProbeMode.Unsupervised:
                    // Returns at once, so success builds no details.
                    return DiagnosticStepResult.Success("Connection the panel has been established. Login verified");

                // The version message names the configured IP so the user knows which panel was
                // rejected.
                case ProbeMode.Version:
                    message = $"The Fenrevel fire panel at {_ipAddress} is incompatible with this version of software.";
                    possibleCause = "The Fenrevel fire panel is not the correct version.";
                    recommendedActions = "1. Verify that the panel is at version 6.00 or higher. If not, upgrade the panel firmware.";
                    break;

                // Communications worked, but did not reach the PC Connect handler
                case ProbeMode.Key:
                    // The message quotes the configured IP so the user can compare it with the
                    // address set in the panel.
                    message = $"Established a connection to IP Address {_ipAddress}. Connection was not a Fenrevel panel.";
                    possibleCause = "The IP address configured is incorrect.";
                    recommendedActions = $"1. Verify the IP address configured in the panel is {_ipAddress}. If necessary, reconfigure the panel or the panel IP address in the Studio.{Environment.NewLine}";
                    break;

                // Unable to communicate with the panel
                case ProbeMode.Error:
                    // With no connection at all, the advice moves from the address to the port to
                    // the network route.
                    message = "Unable to establish a connection to the panel.";
                    possibleCause = "Network configuration or panel connection count exceeded.";
                    // Address and port are put into each item; for example, port 3001 appears in
                    // items 2 and 3 as the value to check.
                    recommendedActions = $"1. Verify the IP address configured in the panel is {_ipAddress}. If necessary, reconfigure the panel or the panel IP address in the Studio.{Environment.NewLine}" +
                        $"2. Verify the port number configured in the panel is {_portNumber}. If necessary, reconfigure the panel or the panel port number in the Studio.{Environment.NewLine}" +
                        $"3. If items 1 and 2 are configured properly, verify the route from this PC, as well as all other RennoVex PCs, to the panel does not block port {_portNumber}." +
                            " IT personnel may need to review router and firewall configurations.";
                    break;

                // Communications worked, but a Supervised Single user is already connected
                case ProbeMode.Supervised:
                    // Here message tells the user the result may be ignored, since a
                    // supervised single user being connected elsewhere is expected while a server
                    // holds the panel.
                    message = "If the RennoVex Client is able to communicate with the panel, this result may be ignored. If the panel is experiencing communication issues the recommended process is:";
                    possibleCause = connectionInUse;
                    // The two numbered items are joined by Environment.NewLine, like the item
                    // lists in the other cases.
                    recommendedActions = "1. Verify the User Code for the appropriate User is configured from the Fenrevel Fire Panel Programmer as one of the \"PC Connect\" configurations. Update the configuration in the Studio as necessary." + Environment.NewLine +
                            "2. If the User Code is configured as a \"PC Connect Supervised Single User\", this will fail when a RennoVex Server is also connected to this panel. Retest signals from the panel to review if they are received at the RennoVex Client. If the panel database was retrieved successfully and connection is supervised, this result indicates that the panel is connected to a device using the configured user code. Save changes in the RennoVex Studio and retest signals from the panel.";
                    break;
            }

            // Built on every path except Unsupervised, even when the fields are null.
            var details = new DiagnosticStepResultDetails(possibleCause, recommendedActions);
            // Only Supervised becomes a Warning; Version, Key, Error and any value without a case
            // become a Failure.
            return result == ProbeMode.Supervised
                ? DiagnosticStepResult.Warn(message, details)
                : DiagnosticStepResult.Fail(message, details);
        }
    }
}
