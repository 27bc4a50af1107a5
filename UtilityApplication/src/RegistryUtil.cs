using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace UtilityApplication {

    /// <summary>
    ///  Command :: RegistryUtil.cs :: <br/>
    ///  Writes Setting.ini lines to the registry through the same Utility.dll calls as Interface.
    /// </summary>
    class RegistryUtil {

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SaveDirectCommand(bool bEnabled, string lpCommandName, string cpCommand);

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetRegBinaryToString(string lpSubKey, string lpValueName,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder strValue);

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SetRegString(string lpSubKey, string lpValueName,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder strValue);

        private static readonly string[] cmdNames = {
            Constants.regEntryStartDoc, Constants.regEntryEndDoc, Constants.regEntryStartPage, Constants.regEntryEndPage
        };

        /// <summary>
        /// The direct commands as the registry held them when this was made; null for an absent one.
        /// </summary>
        private string[] regCmds;

        public RegistryUtil() {
            regCmds = ReadCmds();
        }

        private static string[] ReadCmds() {
            return cmdNames.Select(name => {
                StringBuilder sb = new StringBuilder(Constants.regCmdMaxSize);
                return GetRegBinaryToString(Constants.regSubkeyUserCmd, name, sb) ? sb.ToString() : null;
            }).ToArray();
        }

        /// <summary>
        /// Name=Value goes under Name (a direct command through SaveDirectCommand, removed when
        /// empty); a logo file's path goes under its path entry; any other line is not written.
        /// </summary>
        public void IniRegWrite(string line) {
            int eq = line.IndexOf('=');
            if (eq > 0) {
                string name = line.Substring(0, eq);
                string value = line.Substring(eq + 1);
                if (name.EndsWith("Cmd")) {
                    SaveDirectCommand(value.Length > 0, name, value);
                } else {
                    SetRegString(Constants.regSubkeyUserCmd, name, new StringBuilder(value));
                }
            } else if (Path.GetFileName(line) == Constants.logoFileName) {
                SetRegString(Constants.regSubkeyUserCmd, Constants.regEntryLogoPath, new StringBuilder(line));
            } else if (Path.GetFileName(line) == Constants.logoBottomFileName) {
                SetRegString(Constants.regSubkeyUserCmd, Constants.regEntryBottomLogoPath, new StringBuilder(line));
            }
        }

        /// <summary>
        /// True when any direct command now differs from what the registry held when this was made.
        /// </summary>
        public bool notEqualRegIni() {
            return !ReadCmds().SequenceEqual(regCmds);
        }
    }
}
