/*
 * Single zone style stored in one byte. Numbers 0–27 run without gaps, then four alert styles sit
 * at 250–253, leaving 28–249 unnamed.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum ZoneStyle : byte {
        Unused               =   0,
        Alarm                =   1,
        Supervisory          =   2,
        PositiveAlarmSequence=   3,
        Aux                  =   4,
        Releasing            =   5,
        Firedrill            =   6,
        SystemAlarm          =   7,
        SystemSupervisory    =   8,
        SystemTrouble        =   9,
        AlarmSignal          =  10,
        Alert                =  11,
        Waterflow            =  12,
        CoAlarm              =  13,
        CoSupervisory        =  14,
        SmokeControl         =  15,
        RemRst               =  16,
        Spurt                =  17,
        AgentRelease         =  18,
        FireCycle            =  19,
        Tamper               =  20,
        LowAirSupervisory    =  21,
        HighAirSupervisory   =  22,
        Abort                =  23,
        LinHeat              =  24,
        LowAirAlarm          =  25,
        ManualDump           =  26,
        ComboAlarmSupervisory=  27,
        /// <summary>
        /// These four are numbers separate from Alert at 11, so a check for Alert alone does not
        /// match them. A new style placed at 28 keeps both runs intact.
        /// </summary>
        AlertMedical         = 250,
        AlertTornado         = 251,
        AlertProcess         = 252,
        AlertSecurity        = 253,
    }
}
