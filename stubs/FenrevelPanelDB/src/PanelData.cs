// Stand-in for the maker's native panel-database library (FenrevelPanelDB): what the panel
// diagnostics read from a downloaded panel database, the PC Connect user codes.
using System;
using System.Collections.Generic;
using System.Linq;
using Fenrevel.Panels.Configuration;
using Fenrevel.Panels.Configuration.PanelFlash;

namespace FenrevelPanelDB
{
    public enum AccessMode
    {
        /// <summary>PC Connect Unsupervised Multi User.</summary>
        Unsupervised,
        /// <summary>PC Connect Supervised Single User.</summary>
        Supervised
    }

    public sealed class UserConnectCode
    {
        public UserConnectCode(string code, AccessMode accessMode)
        {
            Code = code;
            AccessMode = accessMode;
        }

        public string Code { get; }

        public AccessMode AccessMode { get; }
    }

    public sealed class PanelData
    {
        /// <summary>
        /// The panel's users allowed on it that may connect a PC; a missing database has none.
        /// </summary>
        public PanelData(PanelConfiguration panel)
        {
            UserConnectCodes = (panel?.AllowedUsers ?? Array.Empty<UserProfile>())
                .Where(u => (u.AccessFlags & (UserProfileAccessFlags.PcConnect | UserProfileAccessFlags.PcConnectSupervised)) != 0)
                .Select(u => new UserConnectCode(u.UserCode, u.AccessFlags.HasFlag(UserProfileAccessFlags.PcConnectSupervised) ? AccessMode.Supervised : AccessMode.Unsupervised))
                .ToArray();
        }

        public IEnumerable<UserConnectCode> UserConnectCodes { get; }
    }
}
