/*
 * Stores eight ushort resistor values for one group and round-trips them with ushort as the wire
 * type. Init replaces the array with eight zeros. ProgrammableEolValues keeps 31 of these groups
 * in a row.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class EolPoints : IFlashSerializable {
        // Fields ====================
        private const int MaximumPsn1000Eols = 8;                          

        private ushort[] _eolResistorValues;                               
        public EolPoints() { }

        // Properties ================

        public ushort[] EolResistorValues {
            get { return _eolResistorValues; }
            set { _eolResistorValues = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            Structure.SerializeIntArray(stream, _eolResistorValues, MaximumPsn1000Eols, typeof(ushort));
        }

        public void Deserialize(Stream stream) {
            _eolResistorValues = Structure.DeserializeIntArray<ushort>(stream, MaximumPsn1000Eols, typeof(ushort));
        }

        /// <summary>
        /// InitFields runs first, so the array assigned after it is the one that remains.
        /// </summary>
        public void Init() {
            Structure.InitFields(this);

            EolResistorValues = new ushort[MaximumPsn1000Eols];
        }
    }
}
