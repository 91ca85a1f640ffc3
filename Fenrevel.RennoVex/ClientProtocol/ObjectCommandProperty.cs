/*
 * Describes one object command: an immutable id, label and two flags, plus ObjectTypes and
 * DisplayOrder, which ObjectCommandProperties assigns during its static construction. The To...
 * methods translate the id into each protocol family's command enum and return null when the id
 * belongs to another family.
 */
namespace Fenrevel.RennoVex.ClientProtocol
{
    using System.Collections.Generic;
    using Fenrevel.Network.Native;

    public sealed class ObjectCommandProperty
    {
        public ObjectCommandProperty(ObjectCommandId id
                                   , string name
                                   , bool isOffNormal
                                   , bool hasConfirmation)
        {
            Id = id;
            Name = name;
            IsOffNormal = isOffNormal;
            HasConfirmation = hasConfirmation;
        }

        public ObjectCommandId Id { get; }

        public string Name { get; }

        public bool IsOffNormal { get; }

        public bool HasConfirmation { get; }

        /// <summary>
        /// Stays null on instances built outside ObjectCommandProperties until something assigns
        /// it.
        /// </summary>
        public IReadOnlyCollection<ObjectType> ObjectTypes { get; internal set; }

        public int DisplayOrder { get; internal set; }

        /// <summary>
        /// Disable and Enable both map to PointCommandEnum.Disable, so this result alone does not
        /// tell them apart.
        /// </summary>
        public PointCommandEnum? ToPointCommandEnum()
        {
            switch (Id)
            {
                case ObjectCommandId.Disable:
                case ObjectCommandId.Enable:
                    return PointCommandEnum.Disable;
                default:
                    return null;
            }
        }

        public CommandEnum? ToCommandEnum()
        {
            switch (Id)
            {
                case ObjectCommandId.Drill:
                    return CommandEnum.Drill;
                case ObjectCommandId.Reset:
                    return CommandEnum.Reset;
                case ObjectCommandId.Silence:
                    return CommandEnum.Silence;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Covers exactly the five ids for which ToObjectCommandType returns null.
        /// </summary>
        public BACnetCommandEnum? ToBacnetCommandEnum()
        {
            switch (Id)
            {
                case ObjectCommandId.AddNotify:
                    return BACnetCommandEnum.AddNotify;
                case ObjectCommandId.Clear:
                    return BACnetCommandEnum.Clear;
                case ObjectCommandId.DiscoverDevices:
                    return BACnetCommandEnum.DiscoverDevices;
                case ObjectCommandId.DiscoverObjects:
                    return BACnetCommandEnum.DiscoverObjects;
                case ObjectCommandId.RemoveNotify:
                    return BACnetCommandEnum.RemoveNotify;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A non-null result makes ObjectCommandProperties select object types by SupportedCommands
        /// flags; null sends the command to its fixed mapping instead.
        /// </summary>
        public ObjectCommandType? ToObjectCommandType()
        {
            switch (Id)
            {
                case ObjectCommandId.Silence:
                    return ObjectCommandType.SILENCE;
                case ObjectCommandId.Reset:
                    return ObjectCommandType.RESET;
                case ObjectCommandId.Drill:
                    return ObjectCommandType.DRILL;
                case ObjectCommandId.Disable:
                    return ObjectCommandType.DISABLE;
                case ObjectCommandId.Enable:
                    return ObjectCommandType.ENABLE;
                default:
                    return null;
            }
        }
    }
}
