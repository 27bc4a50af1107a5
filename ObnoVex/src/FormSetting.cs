/*
 * Keeps the printer connection settings and moves them between its fields and values under
 * HKEY_LOCAL_MACHINE. Load starts from the field defaults and overwrites only what the key holds,
 * while Save writes the fields back. AreEqual and Enabled let a caller tell whether an edit
 * differs from the saved setting and whether it is complete. The static helpers pick ports from
 * the installed-printer list by their name prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace ObnoVex
{
    /// <summary>
    /// UNKNOWN is 0, the value Load uses when Connection is absent, and Enabled rejects it.
    /// </summary>
    public enum CONNECTIONMETHOD
    {
        UNKNOWN,
        USB,
        ETHERNET,
    }

    /// <summary>
    /// The saved configuration, kept in HKEY_LOCAL_MACHINE under RegKey.
    /// </summary>
    public class FormSetting
    {
        const string RegKey = @"SOFTWARE\ObnoVex";
        const string RegPrinters = @"SYSTEM\CurrentControlSet\Control\Print\Printers";

        /// <summary>
        /// These starting values are what Load returns for anything the key lacks, or for
        /// everything when the key is missing.
        /// </summary>
        public CONNECTIONMETHOD cnct = CONNECTIONMETHOD.UNKNOWN;
        public string port = "";
        public string ipaddress = "";
        public bool useopos = false;
        public bool logging = false;
        public PaperInfo paper = PaperInfo.DefaultPaperInfo;
        public PaperInfo[] papers = new PaperInfo[] { PaperInfo.DefaultPaperInfo };

        //--------------------------------------------------
        // Load
        //--------------------------------------------------
        public static FormSetting Load()
        {
            var ret = new FormSetting();
            using (var key = Registry.LocalMachine.OpenSubKey(RegKey))
            {
                if (key == null)
                {
                    return ret;
                }
                ret.cnct = (CONNECTIONMETHOD)(int)key.GetValue("Connection", 0);
                ret.port = (string)key.GetValue("Port", ret.port);
                ret.ipaddress = (string)key.GetValue("IPAddress", ret.ipaddress);
                // Flags are stored as DWords 1 or 0, and any nonzero value reads as true.
                ret.useopos = (int)key.GetValue("UseOPOS", 0) != 0;
                ret.logging = (int)key.GetValue("Logging", 0) != 0;
                // Save does not write Papers, so this list is only whatever string the key already
                // holds.
                var papers = key.GetValue("Papers") as string;
                if (papers != null)
                {
                    ret.papers = PaperInfo.ToPaperInfos(papers);
                }
                // The type of the saved paper comes from the paper list.
                var name = (string)key.GetValue("Paper", ret.paper.Name);
                // Example: Papers "A:1,,B" with Paper "A" gives A with type 1 from the list; a
                // Paper name not in the list still loads, paired with DEFAULT_PAPERTYPE.
                ret.paper = ret.papers.FirstOrDefault(p => p.Name == name) ?? new PaperInfo(name, PaperInfo.DEFAULT_PAPERTYPE);
            }
            return ret;
        }

        //--------------------------------------------------
        // Save
        //--------------------------------------------------
        public bool Save()
        {
            // Any exception while creating or writing the key becomes a false return.
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(RegKey))
                {
                    key.SetValue("Connection", (int)cnct, RegistryValueKind.DWord);
                    key.SetValue("Port", port);
                    key.SetValue("IPAddress", ipaddress);
                    key.SetValue("UseOPOS", useopos ? 1 : 0, RegistryValueKind.DWord);
                    key.SetValue("Logging", logging ? 1 : 0, RegistryValueKind.DWord);
                    // Only the paper's name is stored; Load recovers its type by looking the name
                    // up in the papers list.
                    key.SetValue("Paper", paper.Name);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //--------------------------------------------------
        // AreEqual
        //--------------------------------------------------
        public static bool AreEqual(FormSetting a, FormSetting b)
        {
            // The papers list is not compared, so two settings that differ only in their paper
            // lists count as equal.
            return a.cnct == b.cnct && a.port == b.port && a.ipaddress == b.ipaddress
                && a.useopos == b.useopos && a.paper.Equals(b.paper) && a.logging == b.logging;
        }

        //--------------------------------------------------
        // Enabled
        //--------------------------------------------------
        public bool Enabled()
        {
            if (cnct == CONNECTIONMETHOD.UNKNOWN || string.IsNullOrEmpty(port))
            {
                return false;
            }
            return cnct != CONNECTIONMETHOD.ETHERNET || Util.isValidIpAddress(ipaddress);
        }

        //--------------------------------------------------
        // Installed printers: name and port, as Windows lists them
        //--------------------------------------------------
        static IEnumerable<KeyValuePair<string, string>> Printers()
        {
            // The iterator is lazy: the key opens when enumeration starts and closes when it ends,
            // and an absent Printers key gives an empty sequence.
            using (var printers = Registry.LocalMachine.OpenSubKey(RegPrinters))
            {
                if (printers == null)
                {
                    yield break;
                }
                foreach (var name in printers.GetSubKeyNames())
                {
                    using (var printer = printers.OpenSubKey(name))
                    {
                        // A printer without a Port value yields an empty string, which neither
                        // prefix filter matches.
                        yield return new KeyValuePair<string, string>(name, (string)printer.GetValue("Port", ""));
                    }
                }
            }
        }

        public static string[] GetUsbPortName()
        {
            return Printers().Select(p => p.Value).Where(p => p.StartsWith("USB")).ToArray();
        }

        public static string[] GetEthernetPortName()
        {
            return Printers().Select(p => p.Value).Where(p => p.StartsWith("IP_")).ToArray();
        }

        public static string FindUsbDevice()
        {
            // Returns the printer's name, not its port, for the first printer on a USB port, or
            // null when there is none.
            return Printers().Where(p => p.Value.StartsWith("USB")).Select(p => p.Key).FirstOrDefault();
        }
    }
}
