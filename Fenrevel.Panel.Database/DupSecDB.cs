/*
 * Parses a UTF-8, comma-separated text table into per-device records keyed by address. DSDB
 * decodes the bytes, drops the header line and hands each CRLF-separated line to DSEntry.Parse.
 * DSEntry.Parse splits the line once, reads the address from field 0, and passes the same field
 * array to the photo, heat and CO records, each of which reads its own fixed columns. Entries are
 * stored under plink * 256 + point, and Get looks them up with the same formula. Parse must run
 * before Get can find anything, and it consumes the text, so a second call does nothing.
 */
using System.Collections.Generic;

namespace Fenrevel.Panel.Database {
    public sealed class DSPhotoData {
        public string Current {
            get;
            set;
        }
        public string Peak {
            get;
            set;
        }
        public string DaySensitivity {
            get;
            set;
        }
        public string NightSensitivity {
            get;
            set;
        }
        public string Drift {
            get;
            set;
        }
        public string DriftLimit {
            get;
            set;
        }
        public string DriftAlert {
            get;
            set;
        }
        public string NFPACompliant {
            get;
            set;
        }
        /// <summary>
        /// Reads fixed columns 3 through 10 of the split line. DSEntry.Parse checks for at least 29
        /// fields before calling this, which keeps these indexes in range; a shorter array passed
        /// directly would throw.
        /// </summary>
        public bool Parse(string[] v) {
            Current = v[3];
            Peak = v[4];
            DaySensitivity = v[5];
            NightSensitivity = v[6];
            Drift = v[7];
            DriftLimit = v[8];
            DriftAlert = v[9];
            NFPACompliant = v[10];
            return true;
        }
    }
    public sealed class DSHeatData {
        public string Current {
            get;
            set;
        }
        public string Peak {
            get;
            set;
        }
        public string AlarmSetPoint {
            get;
            set;
        }
        public string LowSetPoint {
            get;
            set;
        }
        public string LowPeak {
            get;
            set;
        }
        public string RORPeak {
            get;
            set;
        }
        /// <summary>
        /// Reads columns 11 through 16, which follow the photo columns.
        /// </summary>
        public bool Parse(string[] v) {
            Current = v[11];
            Peak = v[12];
            AlarmSetPoint = v[13];
            LowSetPoint = v[14];
            LowPeak = v[15];
            RORPeak = v[16];
            return true;
        }
    }
    public sealed class DSCOData {
        public string Current {
            get;
            set;
        }
        public string Peak {
            get;
            set;
        }
        public string SeventyPPMTimer {
            get;
            set;
        }
        public string SeventyPPMPeak {
            get;
            set;
        }
        public string OneFiftyPPMTimer {
            get;
            set;
        }
        public string OneFiftyPPMPeak {
            get;
            set;
        }
        public string FourHundredPPMTimer {
            get;
            set;
        }
        public string FourHundredPPMPeak {
            get;
            set;
        }
        public string LifeRemaining {
            get;
            set;
        }
        /// <summary>
        /// Reads columns 17 through 25; DSEntry itself takes columns 26 and 27.
        /// </summary>
        public bool Parse(string[] v) {
            Current = v[17];
            Peak = v[18];
            SeventyPPMTimer = v[19];
            SeventyPPMPeak = v[20];
            OneFiftyPPMTimer = v[21];
            OneFiftyPPMPeak = v[22];
            FourHundredPPMTimer = v[23];
            FourHundredPPMPeak = v[24];
            LifeRemaining = v[25];
            return true;
        }
    }
    public sealed class DSEntry {
        public int Plink {
            get;
            set;
        }
        public int Point {
            get;
            set;
        }
        public string Type {
            get;
            set;
        }
        public DSPhotoData Photo {
            get;
            set;
        }
        public DSHeatData Heat {
            get;
            set;
        }
        public DSCOData CO {
            get;
            set;
        }
        public string RunTime {
            get;
            set;
        }
        public string Protocol {
            get;
            set;
        }
        /// <summary>
        /// Clear runs first so the sub-records start fresh, but it does not reset Type, Plink or
        /// Point.
        /// </summary>
        public bool Parse(string value) {
            Clear();
            var v = value.Split(",".ToCharArray());
            // With fewer than 29 fields this returns false and leaves the readings cleared; Plink,
            // Point and Type keep their earlier values, which are 0, 0 and null for a new entry.
            if(v.Length >= 29) {
                Plink = 0;
                Point = 0;
                // Field 0 holds "plink:point", so "3:12" gives Plink 3 and Point 12. Without
                // exactly one colon both stay 0, and a part that is not an integer becomes 0
                // because TryParse writes 0 on failure.
                var address = v[0].Split(":".ToCharArray());
                if(address.Length == 2) {
                    int number = 0;
                    int.TryParse(address[0], out number);
                    Plink = number;
                    int.TryParse(address[1], out number);
                    Point = number;
                }
                Type = v[1];
                Photo.Parse(v);
                Heat.Parse(v);
                CO.Parse(v);
                RunTime = v[26];
                Protocol = v[27];
                return true;
            }
            return false;
        }
        /// <summary>
        /// Replaces the sub-records with new objects rather than resetting them, so any reference
        /// taken earlier still holds the old values.
        /// </summary>
        public void Clear() {
            Photo = new DSPhotoData();
            Heat = new DSHeatData();
            CO = new DSCOData();
            RunTime = "";
            Protocol = "";
        }
    }
    public sealed class DSDB {
        /// <summary>
        /// Keyed by plink * 256 + point; a repeated address overwrites the earlier entry.
        /// </summary>
        Dictionary<int, DSEntry> _entries = new Dictionary<int, DSEntry>();
        /// <summary>
        /// Decoded text; Parse sets it to null when done, so later calls do nothing.
        /// </summary>
        string _str;
        public DSDB(byte[] data) {
            _str = System.Text.Encoding.UTF8.GetString(data);
        }
        public void Parse() {
            if(_str != null) {
                // Parse our first line from the input file...
                int index = _str.IndexOf("\r\n");
                // Keeps the text from the first CRLF onward, which drops the header line; if there
                // is no CRLF, nothing is left to parse.
                _str = index >= 0 ? _str.Substring(index) : "";
                // Strip any blank lines
                index = _str.IndexNotOf("\r\n", 0);
                if(index >= 0) {
                    _str = _str.Substring(index);
                    // Now start.  
                    index = _str.IndexOf("\r\n");
                    while(index >= 0) {
                        string line = _str.Substring(0, index);
                        DSEntry entry = new DSEntry();
                        // The result is ignored, so a line with too few fields is still stored
                        // with empty readings, under key 0 for a new entry. For example,
                        // "2:17,..." gives key 2 * 256 + 17 = 529.
                        entry.Parse(line);
                        // Key: value = plink * 256 + point path, entry for that point.
                        int key = entry.Plink * 256 + entry.Point;
                        _entries[key] = entry;
                        // Skip past the crlf...
                        index = _str.IndexNotOf("\r\n", index);
                        if(index >= 0) {
                            // We need to advance to the next entry, which is defined by the index returned...
                            _str = _str.Substring(index);
                        }
                        else {
                            _str = "";
                        }
                        index = _str.IndexOf("\r\n");
                    }
                    // Handles a last line that has no trailing CRLF, which the loop above would
                    // otherwise miss.
                    if(_str.Length != 0) {
                        DSEntry entry = new DSEntry();
                        entry.Parse(_str);
                        int key = entry.Plink * 256 + entry.Point;
                        _entries[key] = entry;
                    }
                }
                _str = null;
            }
        }
        /// <summary>
        /// Empties each entry's readings but keeps every key, so Get still returns the entries
        /// afterward.
        /// </summary>
        public void Clear() {
            foreach(var x in _entries) {
                x.Value.Clear();
            }
        }
        /// <summary>
        /// Must use the same key formula as Parse; returns null when no parsed line had this
        /// address.
        /// </summary>
        public DSEntry Get(int plinkAddr, int pointAddr) {
            int key = plinkAddr * 256 + pointAddr;
            if(_entries.ContainsKey(key)) {
                return _entries[key];
            }
            return null;
        }
    }
}
