/*
 * Holds a paper's name and numeric type, builds a list of them from a comma-separated "name:type"
 * string, and compares them by name alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObnoVex {
    public class PaperInfo {
        public const string DEFAULT_PAPERNAME = "PD150R";
        public const int DEFAULT_PAPERTYPE = 3;
        public static PaperInfo DefaultPaperInfo = new PaperInfo(DEFAULT_PAPERNAME, DEFAULT_PAPERTYPE);

        public string Name { get; set; }
        public int PaperType { get; set; }

        public PaperInfo(string name, int ptype) {
            Name = name;
            PaperType = ptype;
        }

        public static PaperInfo[] ToPaperInfos(string s) {//comma separated
            List<PaperInfo> list = new List<PaperInfo>();
            foreach(var v in s.Split(',')) {
                string[] d = v.Split(':');
                string name = d[0];
                // With no colon the type is the default 3, so "A4" gives type 3; a text after the
                // colon goes through Util.SafeToInt with that same default.
                int pt = d.Length > 1 ? Util.SafeToInt(d[1], DEFAULT_PAPERTYPE) : DEFAULT_PAPERTYPE;
                // Entries with an empty name are dropped, such as the middle entry of "A,,B" or
                // ":5".
                if (name.Length > 0) {
                    list.Add(new PaperInfo(name, pt));
                }
            }
            return list.ToArray();
        }
        public bool Equals(PaperInfo a) {
            if (a == null) {
                return false;
            }
            // The type is ignored, so "A4:1" equals "A4:2".
            if (a.Name!=Name) {
                return false;
            }
            return true;
        }
        public override bool Equals(object obj) {
            return Equals(obj as PaperInfo);
        }
        public override int GetHashCode() {
            return(Name.GetHashCode());
        }
    }
}
