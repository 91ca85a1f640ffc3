/*
 * Lists the two operating modes a unit can take.
 */
namespace Fenrevel.RennoVex.Files
{
    public enum OperatingModeSetting
    {
        SupervisingStationReceivingUnit,

        ProtectedPremisesUnit
    }
}
