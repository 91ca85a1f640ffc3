/*
 * Names the three link services; IntelliViewLink's value is its own field name, "IntelliViewLink".
 */
namespace Fenrevel.RennoVex.Core
{
    public static class ServiceNames
    {
        public static readonly string IntelliViewLink = nameof(IntelliViewLink);

        public static readonly string BacnetLink = "BACnetLink";

        public static readonly string ModbusLink = "ModbusLink";
    }
}
