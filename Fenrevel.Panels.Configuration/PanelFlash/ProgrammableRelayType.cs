/*
 * Relay-control bits in one byte that combine by OR: alarm with trouble gives 0x05, and zero names
 * no control.
 */
using System;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    [System.Flags]
    public enum ProgrammableRelayType : byte {
        AlarmRelayControl         = 0x01,
        SupervisoryRelayControl   = 0x02,
        TroubleRelayControl       = 0x04,
        LowAcRelayControl         = 0x08,
        WaterFlowRelayControl     = 0x10,
    }
}
