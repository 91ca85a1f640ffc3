/*
 * Holds the programmable Eol resistor record: a header, ten built-in resistor values, 31 EolPoints
 * groups and 32 reserved ushort values. Serialize and Deserialize process these parts in order,
 * and each EolPoints group handles its own eight values. Init prepares the fields and then creates
 * the ten-value array and the 31-group array.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class ProgrammableEolValues : IFlashRecord {
        // Fields ====================
        private const int MaximumBuiltInPowerSupplyEols = 10;              
        /// <summary>
        /// Number of EolPoints groups; at eight values per group this adds 31 times 8 = 248 ushort
        /// resistor values to the ten built-in ones, 258 in all.
        /// </summary>
        private const int Psn1000Max = 31;                                 
        private const int ReservedSize = 32;                               

        private FlashHeader _header;                                       
        private ushort[] _eolResistorValues;                               
        private EolPoints[] _psn1000EolPoints;                             
        private ushort[] _reservedBytes;                                   
        public ProgrammableEolValues() { }

        // Properties ================

        public FlashHeader Header {
            get { return _header; }
            set { _header = value; }
        }

        public ushort[] EolResistorValues {
            get { return _eolResistorValues; }
            set { _eolResistorValues = value; }
        }

        public EolPoints[] Psn1000EolPoints {
            get { return _psn1000EolPoints; }
            set { _psn1000EolPoints = value; }
        }

        public ushort[] ReservedBytes {
            get { return _reservedBytes; }
            set { _reservedBytes = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _header.Serialize(stream);

            Structure.SerializeIntArray(stream, _eolResistorValues, MaximumBuiltInPowerSupplyEols, typeof(ushort));

            Structure.SerializeArray(stream, _psn1000EolPoints, Psn1000Max);

            // The reserved block comes last, so a field added before it would move where the block
            // is read from.
            Structure.SerializeIntArray(stream, _reservedBytes, ReservedSize, typeof(ushort));
        }

        public void Deserialize(Stream stream) {
            // A fresh header object is created on each read, as in the other records here.
            _header = new FlashHeader();
            _header.Deserialize(stream);

            _eolResistorValues = Structure.DeserializeIntArray<ushort>(stream, MaximumBuiltInPowerSupplyEols, typeof(ushort));

            _psn1000EolPoints = Structure.DeserializeArray<EolPoints>(stream, Psn1000Max);

            _reservedBytes = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
        }

        public void Init() {
            Structure.InitFields(this);

            EolResistorValues = new ushort[MaximumBuiltInPowerSupplyEols];

            Psn1000EolPoints = Structure.NewArray<EolPoints>(Psn1000Max);
        }
    }
}
