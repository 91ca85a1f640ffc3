/*
 * Holds a registry of the ten object commands, built once in the static constructor. Each
 * registration sets a 1-based DisplayOrder from the registry size. Every command then gets the set
 * of object types it applies to: commands with an ObjectCommandType take the types whose
 * SupportedCommands flags include it, and the rest take a fixed mapping.
 */
namespace Fenrevel.RennoVex.ClientProtocol
{
    using System.Collections.Generic;
    using System.Linq;
    using Fenrevel.Network.Native;

    public static class ObjectCommandProperties
    {
        private static readonly Dictionary<ObjectCommandId, ObjectCommandProperty> _collection;

        static ObjectCommandProperties()
        {
            _collection = new Dictionary<ObjectCommandId, ObjectCommandProperty>();

            // The order of these calls sets DisplayOrder, from Silence at 1 through Clear at 10.
            Add(new ObjectCommandProperty(ObjectCommandId.Silence, "Silence", false, false));
            Add(new ObjectCommandProperty(ObjectCommandId.Reset, "Reset", false, false));
            Add(new ObjectCommandProperty(ObjectCommandId.Drill, "Drill", false, true));
            Add(new ObjectCommandProperty(ObjectCommandId.Disable, "Disable", true, false));
            Add(new ObjectCommandProperty(ObjectCommandId.Enable, "Enable", false, false));
            Add(new ObjectCommandProperty(ObjectCommandId.AddNotify, "Add Notify", false, false));
            Add(new ObjectCommandProperty(ObjectCommandId.RemoveNotify, "Remove Notify", false, false));
            Add(new ObjectCommandProperty(ObjectCommandId.DiscoverDevices, "Discover Devices", false, false));
            Add(new ObjectCommandProperty(ObjectCommandId.DiscoverObjects, "Discover Objects", false, false));
            Add(new ObjectCommandProperty(ObjectCommandId.Clear, "Clear", false, false));

            // Materialized once so the object type table is not enumerated again for each command.
            var types = new ObjectTypePropertiesTableEnumerator().Enumerate().ToList();

            foreach (var commandProperty in All)
            {
                var commandType = commandProperty.ToObjectCommandType();

                var objectTypes = new HashSet<ObjectType>();
                // The empty set is attached before it is filled; because the same instance is
                // filled below, the property sees every type added.
                commandProperty.ObjectTypes = objectTypes;

                if (commandType != null)
                {
                    objectTypes.AddRange(
                        from objectTypeProperties in types
                        where objectTypeProperties.SupportedCommands.HasFlag(commandType.Value)
                        select objectTypeProperties.Type);
                }
                else
                {
                    // Each of the five commands without an ObjectCommandType has a case here; a
                    // command added later without a case would keep an empty set.
                    switch (commandProperty.Id)
                    {
                        case ObjectCommandId.DiscoverDevices:
                        case ObjectCommandId.Clear:
                            objectTypes.Add(ObjectType.BACnetServerHandler);
                            break;
                        case ObjectCommandId.AddNotify:
                        case ObjectCommandId.RemoveNotify:
                            objectTypes.Add(ObjectType.BACnetDevice);
                            break;
                        case ObjectCommandId.DiscoverObjects:
                            objectTypes.Add(ObjectType.MstpNetwork);
                            break;
                    }
                }
            }
        }

        public static IEnumerable<ObjectCommandProperty> All => _collection.Values;

        public static ObjectCommandProperty Get(ObjectCommandId id)
        {
            // Returns null for an id that was never registered.
            return _collection.GetValueOrDefault(id);
        }

        private static void Add(ObjectCommandProperty property)
        {
            // Dictionary.Add throws on a duplicate id, which inside the static constructor
            // surfaces as a TypeInitializationException on first use of this class.
            _collection.Add(property.Id, property);
            property.DisplayOrder = _collection.Count;
        }
    }
}
