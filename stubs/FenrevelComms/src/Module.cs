// Stands in for the native comms library's global functions (operator delete[] and the
// Fenrevel::Network type tables with their lookups). Fenrevel.Comms's module class Fenrevel.Lib
// derives from this one, so its calls such as Fenrevel.Lib.Network.ObjectTypeGetProperties reach
// these functions. The tables live on the native heap for the life of the process.
using System;
using System.Runtime.InteropServices;
using Fenrevel.Network;

namespace FenrevelComms
{
    internal unsafe class Module
    {
        protected Module()
        {
        }

        /// <summary>
        /// operator delete[]; a null pointer is ignored.
        /// </summary>
        internal static void delete_array(sbyte* p)
        {
            // The memory is released with Marshal.FreeHGlobal, so in this stub the pointer must
            // come from Marshal.AllocHGlobal, unlike C++ operator delete[], which releases memory
            // that operator new[] obtained.
            Marshal.FreeHGlobal((IntPtr)p);
        }

        internal static class Network
        {
            private static readonly Table<SignalCategoryProperties> categories = new Table<SignalCategoryProperties>(
                Category(SignalCategory.Normal, "Normal", 0xFF008000),
                Category(SignalCategory.Alarm, "Alarm", 0xFFFF0000),
                Category(SignalCategory.Supervisory, "Supervisory", 0xFFFFFF00),
                Category(SignalCategory.Trouble, "Trouble", 0xFFFFA500),
                Category(SignalCategory.Ide, "Ide", 0xFF800080),
                Category(SignalCategory.Ui, "Ui", 0xFF0000FF),
                Category(SignalCategory.Ie, "Ie", 0xFF0000FF),
                Category(SignalCategory.Notification, "Notification", 0xFF808080));

            private static readonly Table<SignalTypeProperties> signalTypes = new Table<SignalTypeProperties>(
                Signal(global::Fenrevel.Network.SignalType.Fire, SignalCategory.Alarm, "Fire", "Fire Restored"),
                Signal(global::Fenrevel.Network.SignalType.Supervisory, SignalCategory.Supervisory, "Supervisory", "Supervisory Restored"),
                Signal(global::Fenrevel.Network.SignalType.Trouble, SignalCategory.Trouble, "Trouble", "Trouble Restored"),
                Signal(global::Fenrevel.Network.SignalType.ClientTrouble, SignalCategory.Trouble, "Client Trouble", "Client Trouble Restored"));

            private const ObjectCommandType PanelCommands = ObjectCommandType.SILENCE | ObjectCommandType.RESET | ObjectCommandType.DRILL;

            private const ObjectCommandType DeviceCommands = ObjectCommandType.DISABLE | ObjectCommandType.ENABLE;

            private static readonly Table<ObjectTypeProperties> objectTypes = new Table<ObjectTypeProperties>(
                Type(ObjectType.None, "None", 0),
                Type(ObjectType.Unspecified, "Unspecified", 0),
                Type(ObjectType.Root, "Root", 0),
                Type(ObjectType.App, "Application", 0),
                Type(ObjectType.Command, "Command", 0),
                Type(ObjectType.FenrevelComm, "Fenrevel Comm", 0),
                Type(ObjectType.SystemController, "System Controller", 0),
                Type(ObjectType.VSSServerHandler, "VSS Server Handler", 0),
                Type(ObjectType.ExtinguishingServerHandler, "Extinguishing Server Handler", 0),
                Type(ObjectType.BACnetServerHandler, "BACnet Server Handler", 0),
                Type(ObjectType.LiquidControlServerHandler, "Liquid Control Server Handler", 0),
                Type(ObjectType.Panel, "Panel", PanelCommands),
                Type(ObjectType.Cpi, "CPI", PanelCommands),
                Type(ObjectType.PN2G, "PN2G", PanelCommands),
                Type(ObjectType.NCP, "NCP", PanelCommands),
                Type(ObjectType.ExtinguishingController, "Extinguishing Controller", PanelCommands),
                Type(ObjectType.ACS, "ACS", PanelCommands),
                Type(ObjectType.MonitorControlModuleMonitor, "Monitor Control Module (Monitor)", DeviceCommands),
                Type(ObjectType.MonitorControlModuleRelay, "Monitor Control Module (Relay)", DeviceCommands),
                Type(ObjectType.SupervisoryControlModule, "Supervisory Control Module", DeviceCommands),
                Type(ObjectType.Switch, "Switch", DeviceCommands),
                Type(ObjectType.BacnetWhoIs, "BACnet Who-Is Device", 0),
                Type(ObjectType.BacnetNotificationClass, "BACnet Notification Class", 0),
                Type(ObjectType.BACnetDevice, "BACnet Device", 0),
                Type(ObjectType.MstpNetwork, "MS/TP Network", 0));

            internal static SignalCategoryProperties* SignalCategoryGetProperties(SignalCategory value)
            {
                return categories.Find(p => p->category == value);
            }

            internal static SignalTypeProperties* SignalTypeGetProperties(global::Fenrevel.Network.SignalType value)
            {
                return signalTypes.Find(p => p->type == value);
            }

            internal static ObjectTypeProperties* ObjectTypeGetProperties(ObjectType value)
            {
                return objectTypes.Find(p => p->type == value);
            }

            internal static class SignalType
            {
                internal static ulong getCategoryPropertiesTableSize()
                {
                    return categories.Size;
                }

                internal static SignalCategoryProperties* categoryPropertiesTableAt(ulong index)
                {
                    return categories.At(index);
                }

                internal static ulong getTypePropertiesTableSize()
                {
                    return signalTypes.Size;
                }

                internal static SignalTypeProperties* typePropertiesTableAt(ulong index)
                {
                    return signalTypes.At(index);
                }
            }

            internal static class Object
            {
                internal static ulong getTypePropertiesTableSize()
                {
                    return objectTypes.Size;
                }

                internal static ObjectTypeProperties* typePropertiesTableAt(ulong index)
                {
                    return objectTypes.At(index);
                }
            }

            private static SignalCategoryProperties Category(SignalCategory category, string name, uint color)
            {
                return new SignalCategoryProperties { category = category, name = std.basic_string.From(name), defaultColor = color };
            }

            private static SignalTypeProperties Signal(global::Fenrevel.Network.SignalType type, SignalCategory category, string offNormalName, string normalName)
            {
                return new SignalTypeProperties { type = type, category = category, offNormalName = std.basic_string.From(offNormalName), normalName = std.basic_string.From(normalName) };
            }

            private static ObjectTypeProperties Type(ObjectType type, string name, ObjectCommandType supportedCommands)
            {
                return new ObjectTypeProperties { type = type, name = std.basic_string.From(name), supportedCommands = supportedCommands };
            }
        }

        /// <summary>
        /// A fixed array of records on the native heap.
        /// </summary>
        private sealed class Table<T> where T : unmanaged
        {
            private readonly T* _first;

            internal Table(params T[] records)
            {
                _first = (T*)Marshal.AllocHGlobal(sizeof(T) * records.Length);
                Size = (ulong)records.Length;
                for (var i = 0; i < records.Length; i++)
                {
                    _first[i] = records[i];
                }
            }

            internal ulong Size { get; }

            /// <summary>
            /// Like std::vector::at, an index past the end throws.
            /// </summary>
            internal T* At(ulong index)
            {
                if (index >= Size)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                return _first + index;
            }

            internal delegate bool Match(T* record);

            /// <summary>
            /// The first matching record, or null.
            /// </summary>
            internal T* Find(Match match)
            {
                for (ulong i = 0; i < Size; i++)
                {
                    if (match(_first + i))
                    {
                        return _first + i;
                    }
                }
                return null;
            }
        }
    }
}
