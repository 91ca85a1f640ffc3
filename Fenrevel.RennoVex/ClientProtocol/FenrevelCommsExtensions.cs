/*
 * Classifies protocol object types and signal categories for display and command decisions, and
 * builds signal labels and copies of signal records. The group tests keep only the top byte of an
 * enum value and compare it with a fixed group code. The other tests switch on explicit members,
 * so a newly added enum member falls into the default branch of each switch.
 */
namespace Fenrevel.RennoVex.ClientProtocol
{
    using System;
    using Fenrevel.Network.Native;

    public static class FenrevelCommsExtensions
    {
        /// <summary>
        /// Keeps only the highest byte; unchecked is needed because 0xFF000000 exceeds int.MaxValue
        /// and so cannot be cast to int in a checked constant expression.
        /// </summary>
        private const int TypeGroupMask = unchecked((int)0xFF000000);

        private const int SystemTypeGroup = 0x01000000;

        private const int BacnetTypeGroup = 0x03000000;

        /// <summary>
        /// Holds the same code as SystemTypeGroup but is compared against SignalType values, not
        /// ObjectType values.
        /// </summary>
        private const int InternalSignalTypeGroup = 0x01000000;

        public static bool AllowsIcon(this ObjectType source)
        {
            return source != ObjectType.FenrevelComm;
        }

        public static bool AllowsSystemView(this ObjectType source)
        {
            switch (source)
            {
                case ObjectType.FenrevelComm:
                case ObjectType.Command:
                case ObjectType.None:
                case ObjectType.Panel:
                    return false;
            }

            return true;
        }

        public static bool IsKnown(this ObjectType source)
        {
            switch (source)
            {
                case ObjectType.None:
                case ObjectType.Panel:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// For example, a value of 0x03000012 masks to 0x03000000 and counts as BACnet, while
        /// 0x01000012 masks to 0x01000000 and does not.
        /// </summary>
        public static bool IsBacnet(this ObjectType source)
        {
            return ((int)source & TypeGroupMask) == BacnetTypeGroup;
        }

        public static bool IsSystem(this ObjectType source)
        {
            return ((int)source & TypeGroupMask) == SystemTypeGroup;
        }

        public static bool IsServer(this ObjectType source)
        {
            switch (source)
            {
                case ObjectType.SystemController:
                case ObjectType.VSSServerHandler:
                case ObjectType.ExtinguishingServerHandler:
                case ObjectType.BACnetServerHandler:
                case ObjectType.LiquidControlServerHandler:
                    return true;
            }

            return false;
        }

        public static bool IsPanel(this ObjectType source)
        {
            switch (source)
            {
                case ObjectType.Cpi:
                case ObjectType.PN2G:
                case ObjectType.NCP:
                case ObjectType.ExtinguishingController:
                case ObjectType.ACS:
                case ObjectType.MonitorControlModuleMonitor:
                case ObjectType.MonitorControlModuleRelay:
                case ObjectType.SupervisoryControlModule:
                case ObjectType.Switch:
                    return true;
            }

            return false;
        }

        public static bool IsInfo(this SignalCategory source)
        {
            return (source == SignalCategory.Ui) || (source == SignalCategory.Ie);
        }

        /// <summary>
        /// Returns false for Ide, Ui, Ie and Notification, and true for every other category,
        /// including any added later.
        /// </summary>
        public static bool CanAcknowledge(this SignalCategory source)
        {
            return !(source == SignalCategory.Ide)
                && !(source.IsInfo())
                && !(source == SignalCategory.Notification);
        }

        public static bool IsInternal(this SignalType source)
        {
            return ((int)source & TypeGroupMask) == InternalSignalTypeGroup;
        }

        public static bool IsInternal(this SignalTypeProperties source)
        {
            return source.Type.IsInternal();
        }

        /// <summary>
        /// Builds on the single-flag Name overload, adding a prefix and up to two suffixes in this
        /// chain order; with base text "Alarm" and all flags set, the result reads "Unreliable
        /// Alarm (A) - Removed from system".
        /// </summary>
        public static string Name(this SignalTypeProperties source, bool isOffNormal, bool isPanelAck, bool isRemoved, bool isUnreliable)
        {
            return source.Name(isOffNormal)
                         .PrependIf("Unreliable ", isUnreliable)
                         .AppendIf(" (A)", isPanelAck)
                         .AppendIf(" - Removed from system", isRemoved);
        }

        /// <summary>
        /// Assigns each listed property from the source into a new Signal, so any Signal property
        /// not named here keeps its default in the copy and must be added to this list to be
        /// carried over. Reference-typed values are shared with the source, not duplicated.
        /// </summary>
        public static Signal Clone(this Signal source)
        {
            return new Signal
            {
                Uri = source.Uri,
                ObjectName = source.ObjectName,
                SignalName = source.SignalName,
                ObjectTypeProperties = source.ObjectTypeProperties,
                SignalTypeProperties = source.SignalTypeProperties,
                SignalCategoryProperties = source.SignalCategoryProperties,
                ObjectType = source.ObjectType,
                SignalType = source.SignalType,
                SignalTime = source.SignalTime,
                LastUpdateTime = source.LastUpdateTime,
                OffNormal = source.OffNormal,
                PanelAck = source.PanelAck,
                LocalAck = source.LocalAck,
                Unreliable = source.Unreliable,
                SignalId = source.SignalId,
                Key = source.Key
            };
        }
    }
}
