/*
 * Diagnostic step that asks the panel for its networked database status. Only when the status is
 * OK does it fetch the full database, to report whether the configured user code connects
 * supervised or unsupervised. Timeout, Auth and Version each set their own failure text, and every
 * outcome other than OK ends in Fail, never in Warn.
 */
using Fenrevel.RennoVex.Core.Diagnostics;
using FenrevelPanelDB;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.PanelDiagnostics
{
    internal sealed class TftpDiagnosticStep : DiagnosticStep
    {
        private readonly string _ipAddress;
        private readonly string _userCode;

        public TftpDiagnosticStep(string ipAddress, string userCode)
            : base("Attempting to retrieve panel database...")
        {
            _ipAddress = ipAddress;
            _userCode = userCode;
        }

        public override async Task<DiagnosticStepResult> RunAsync()
        {
            // The status check controls the fetch: a second DBFetcher is created only when the
            // status is OK.
            var result = await PanelDiagnostics.TftpStatusAsync(_ipAddress, _userCode);
            // A DBMode with no case leaves these fields null and still returns Fail.
            string message = null;
            string possibleCause = null;
            string recommendedActions = null;

            switch (result)
            {
                case DBMode.OK:
                    // A second round trip with a new DBFetcher; the PanelData it returns lists the
                    // user connect codes.
                    var panelData = await PanelDiagnostics.TftpAsync(_ipAddress, _userCode);
                    // Looks for an exact match of the configured code; with no match, ucode is
                    // null.
                    var ucode = panelData.UserConnectCodes.FirstOrDefault(uc => uc.Code == _userCode);
                    // A null ucode or any access mode other than Supervised reports unsupervised;
                    // for example, a code missing from the panel's list still reads "Connection is
                    // unsupervised".
                    var connection = ucode?.AccessMode == AccessMode.Supervised ? "supervised" : "unsupervised";
                    // The connection text goes in the possible-cause slot, and recommended actions
                    // stay null.
                    return DiagnosticStepResult.Success("Panel database retrieved successfully", new DiagnosticStepResultDetails($"Connection is {connection}", null));

                // communication timeout
                case DBMode.Timeout:
                    message = "Unable to establish a connection with the panel at IP address " + _ipAddress;
                    possibleCause = "The panel IP address is incorrect or UDP port 69 is blocked by the network.";
                    // The advice points to UDP port 69 only after the IP address check, in line
                    // with the message's two possible causes.
                    recommendedActions = $"1. Verify the panel has the correct IP address.{Environment.NewLine}" +
                        $"2. If the Ping test was successful and the panel IP address is verified as correct, contact your network administrator to verify that the route between this PC and the panel allows UDP port 69.";
                    break;

                // invalid user code / key
                case DBMode.Auth:
                    message = "The IP address or user code used was incorrect.";
                    possibleCause = "The panel IP address or user code is incorrect";
                    // The three numbered items are joined by Environment.NewLine so each shows on
                    // its own line.
                    recommendedActions = $"1. Verify the panel has the correct IP address.{Environment.NewLine}" +
                        $"2. Verify the user code has been configured for 'PC Connect Supervised Single User' or 'PC Connect Unsupervised Multi User'.{Environment.NewLine}" +
                        $"3. If the Ping test was successful and the panel IP address and user code is verified as correct, contact your network administrator to verify that the route between this PC and the panel allows UDP port 69.";
                    break;

                case DBMode.Version:
                    message = "There was an error when attempting to read the panel database.";
                    possibleCause = "The panel version is incompatible.";
                    recommendedActions = "Verify that the panel firmware is up-to-date.";
                    break;
            }

            // Reached by Timeout, Auth, Version and any other non-OK mode; failures here are Fail,
            // unlike Ping's Warn.
            return DiagnosticStepResult.Fail(message, new DiagnosticStepResultDetails(possibleCause, recommendedActions));
        }
    }
}
