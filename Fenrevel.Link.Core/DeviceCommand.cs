/*
 * Base command that attaches a name and a DeviceCommandType to CommandBase. Both are fixed at
 * construction.
 */
using System;
using Fenrevel.Wpf;

namespace Fenrevel.Link.Core
{
    public abstract class DeviceCommand : CommandBase
    {
        protected DeviceCommand(String name, DeviceCommandType commandType)
        {
            Name = name;
            CommandType = commandType;
        }

        public String Name { get; }
        public DeviceCommandType CommandType { get; }
    }
}
