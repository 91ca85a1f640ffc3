/*
 * Baud choice stored as codes 1–7 rather than the rate itself, so 0x03 means 9600, which Default
 * shares.
 */
namespace Fenrevel.Panels.Configuration.PanelFlash {
    public enum SpgRs232BaudRate : byte {
        Baud1200   = 0x01,
        Baud2400   = 0x02,
        Baud9600   = 0x03,
        Baud19200  = 0x04,
        Baud38400  = 0x05,
        Baud57600  = 0x06,
        Baud115200 = 0x07,
        Default    = Baud9600,
    }
}
