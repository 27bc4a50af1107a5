/*
 * A configuration dialog for choosing a USB or Ethernet connection and the OPOS options, and for
 * saving them through FormSetting. Every control-change handler funnels into OnUpdateUI, which
 * enables and disables controls. OnUpdateUI also builds a candidate setting with ToFormSetting and
 * compares it with the stored baseline in setting to decide whether Apply is enabled. While USB is
 * selected, a timer polls for the device and refreshes the status label. The Test button pings the
 * entered address, fetches its device-information JSON over HTTP and accepts it only for the
 * expected manufacturer and product names. The testing flag ties the asynchronous test to
 * OnUpdateUI.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net.Http;
using ObnoVex.Properties;

namespace ObnoVex
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// This is the baseline that OnUpdateUI compares the form against. It is loaded once at
        /// construction and reloaded only after a successful save in btnApply_Click.
        /// </summary>
        private FormSetting setting = FormSetting.Load();

        /// <summary>
        /// True while btnTest_Click waits for the printer, so OnUpdateUI leaves Test disabled.
        /// </summary>
        private bool testing = false;

        //--------------------------------------------------
        // FormMain
        //--------------------------------------------------
        public FormMain()
        {
            InitializeComponent();

            chkUseOposDriver.Text = Resources.chkUseOPOSDriverText;
            gpOPOSSetting.Text = Resources.gpOPOSSettingText;
            gpPrinterSetting.Text = Resources.gpPrinterSettingText;
            // Sets control enablement before OnLoad runs. Null arguments are fine because no
            // handler in this class reads sender or e.
            OnUpdateUI(null, null);
        }

        //--------------------------------------------------
        // cbComList_SelectedIndexChanged
        //--------------------------------------------------
        private void cbComList_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        private void cbPaperList_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        //--------------------------------------------------
        // cbComList_TextUpdate
        //--------------------------------------------------
        private void cbComList_TextUpdate(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        private void OnIPAddressChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        /// <summary>
        /// Returns the body whatever the HTTP status code is, since the status is never checked.
        /// Network failures surface as exceptions to the caller. A new HttpClient is created and
        /// disposed on each call.
        /// </summary>
        private async static Task<string> GetBodyAsync(string uri)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri);
                return response.Content.ReadAsStringAsync().Result;
            }
        }

        //--------------------------------------------------
        // btnTest_Click
        //--------------------------------------------------
        private async void btnTest_Click(object sender, EventArgs e)
        {
            // Each check throws on failure, and the catch block shows the exception message in
            // labelPingStatus. Success and failure both end by clearing testing and re-enabling
            // Test.
            try
            {
                // Set before the first await so that any OnUpdateUI run triggered during the test
                // keeps Test disabled.
                testing = true;
                btnTest.Enabled = false;

                var ipAdd = textIPAddress.Text;
                if (!Util.isValidIpAddress(ipAdd))
                {
                    throw new Exception("Invalid IP Address");
                }

                using (var ping = new Ping())
                {
                    var reply = ping.Send(ipAdd);
                    if (reply.Status != IPStatus.Success)
                    {
                        throw new Exception(Resources.msgPingTestFailed);
                    }
                }
                var deviceInfo = await GetBodyAsync("http://" + ipAdd + "/json/deviceinfo");
                var info = DeviceInfo.JsonToDeviceInfo(deviceInfo);
                if (info == null)
                {
                    throw new Exception(Resources.msgUnknownDevice);
                }
                // This is an exact, case-sensitive comparison, so any other spelling or casing of
                // the manufacturer is rejected.
                if (info.mfg != "CANON")
                {
                    throw new Exception(Resources.msgUnknownDevice);
                }
                // The pattern is unanchored, so any product name containing either substring is
                // accepted. A null productname makes Regex.IsMatch throw, which the catch block
                // reports.
                if (!Regex.IsMatch(info.productname, "(CR-150|CR-120)"))
                {
                    throw new Exception(Resources.msgUnknownDevice);
                }
                labelPingStatus.Text = Resources.msgPingTestSucceeded;
                testing = false;
                btnTest.Enabled = true;
            }
            catch (Exception ex)
            {
                labelPingStatus.Text = ex.Message;
                testing = false;
                btnTest.Enabled = true;
            }
        }

        //--------------------------------------------------
        // RegNameRootPorts
        //--------------------------------------------------
        static string RegNameRootPorts
        {
            get
            {
                return @"SYSTEM\CurrentControlSet\Enum\ROOT\PORTS";
            }
        }

        //--------------------------------------------------
        // OnLoad
        //--------------------------------------------------
        void OnLoad(object sender, EventArgs e)
        {
            this.Text = "Canon RP10 " + Resources.formConfigurationTitle;

            labelIPAddress.Text = Resources.textIPAddress;
            radioUSB.Text = Resources.textUSB;
            radioEthernet.Text = Resources.textEthernet;
            gpConnectionMethod.Text = Resources.gpConnectionMethodText;
            gpOPOSSetting.Text = Resources.gpOPOSSettingText;
            gpPrinterSetting.Text = Resources.gpPrinterSettingText;
            labelPaperType.Text = Resources.textPaperType;
            btnApply.Text = Resources.textApply;
            btnCancel.Text = Resources.textCancel;
            btnRunUtility.Text = Resources.textRunUtility;
            chkEnableLogging.Text = Resources.textEnableLogging;
            btnTest.Text = Resources.textTest;

            // An UNKNOWN setting defaults the dialog to USB. Setting the radio buttons raises
            // CheckedChanged and so re-runs OnUpdateUI.
            if (setting.cnct == CONNECTIONMETHOD.USB || setting.cnct == CONNECTIONMETHOD.UNKNOWN)
            {
                radioUSB.Checked = true;
            }
            else
            {
                radioUSB.Checked = false;
            }
            radioEthernet.Checked = (setting.cnct == CONNECTIONMETHOD.ETHERNET);

            textIPAddress.Text = setting.ipaddress;

            chkEnableLogging.Checked = setting.logging;
            chkUseOposDriver.Checked = setting.useopos;

            // Fills the list with the fixed names COM0 through COM9 instead of enumerating ports,
            // so the count check below always succeeds.
            for (int ii = 0; ii < 10; ii++)
            {
                var comName = string.Format("COM{0}", ii);
                cbComList.Items.Add(comName);
            }
            if (cbComList.Items.Count > 0)
            {
                cbComList.SelectedIndex = 0;
            }

            // If setting.papers is empty, the list stays empty, and ToFormSetting then builds its
            // PaperInfo from empty text.
            foreach (var p in setting.papers)
            {
                cbPaperList.Items.Add(p.Name);
            }
            if (cbPaperList.Items.Count > 0)
            {
                cbPaperList.SelectedIndex = 0;
            }
        }

        //--------------------------------------------------
        // ToFormSetting
        //--------------------------------------------------
        FormSetting ToFormSetting()
        {
            // Starts from a fresh FormSetting, so every field not assigned below keeps the
            // FormSetting default. This matters because the result is compared with the stored
            // setting by FormSetting.AreEqual.
            var ret = new FormSetting();

            if (radioUSB.Checked)
            {
                ret.cnct = CONNECTIONMETHOD.USB;
                // Only the first name returned is used. When none is found, port keeps its
                // default.
                var names = FormSetting.GetUsbPortName();
                if (names.Length > 0)
                {
                    ret.port = names[0];
                }
            }
            else if (radioEthernet.Checked)
            {
                ret.cnct = CONNECTIONMETHOD.ETHERNET;
                ret.ipaddress = textIPAddress.Text;
                var names = FormSetting.GetEthernetPortName();
                if (names.Length > 0)
                {
                    ret.port = names[0];
                }
            }
            else
            {
                // Reached only when neither radio button is checked.
                ret.cnct = CONNECTIONMETHOD.UNKNOWN;
            }

            // Paper and logging are captured only when OPOS is on. While it is off, changing them
            // does not alter the candidate setting and so cannot enable Apply.
            if (chkUseOposDriver.Checked)
            {
                ret.useopos = true;
                ret.paper = new PaperInfo(cbPaperList.Text, 0);
                ret.logging = chkEnableLogging.Checked;
            }
            else
            {
                ret.useopos = false;
            }
            return ret;
        }

        //--------------------------------------------------
        // OnClosing
        //--------------------------------------------------
        void OnClosing(object sender, FormClosingEventArgs e)
        {
        }

        //--------------------------------------------------
        // radioUSB_CheckedChanged
        //--------------------------------------------------
        private void radioUSB_CheckedChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        //--------------------------------------------------
        // radioEthernet_CheckedChanged
        //--------------------------------------------------
        private void radioEthernet_CheckedChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        //--------------------------------------------------
        // radioManual_CheckedChanged
        //--------------------------------------------------
        private void radioManual_CheckedChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        //--------------------------------------------------
        // chkUseOposDriver_CheckedChanged
        //--------------------------------------------------
        private void chkUseOposDriver_CheckedChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        //--------------------------------------------------
        // chkEnableLogging_CheckedChanged
        //--------------------------------------------------
        private void chkEnableLogging_CheckedChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        //--------------------------------------------------
        // cbPort_SelectedIndexChanged
        //--------------------------------------------------
        private void cbPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnUpdateUI(sender, e);
        }

        //--------------------------------------------------
        // OnUpdateUI
        //--------------------------------------------------
        private void OnUpdateUI(object sender, System.EventArgs e)
        {

            // The USB polling timer runs only while USB is selected. Leaving USB clears the status
            // text, so the first tick after returning to USB sees a change and re-runs OnUpdateUI.
            if (radioUSB.Checked)
            {
                tmUsbFinder.Enabled = true;
                labelUSBStatus.Enabled = true;
            }
            else
            {
                tmUsbFinder.Enabled = false;
                labelUSBStatus.Text = "";
                labelUSBStatus.Enabled = false;
            }

            if (radioEthernet.Checked)
            {
                labelIPAddress.Enabled = true;
                textIPAddress.Enabled = true;
                btnTest.Enabled = true;
                labelPingStatus.Enabled = true;
                // Test is usable only for a syntactically valid address and while no test runs.
                // This overrides the enable just above.
                if (Util.isValidIpAddress(textIPAddress.Text) && !testing)
                {
                    btnTest.Enabled = true;
                }
                else
                {
                    btnTest.Enabled = false;
                }
            }
            else
            {
                labelIPAddress.Enabled = false;
                textIPAddress.Enabled = false;
                btnTest.Enabled = false;
                labelPingStatus.Enabled = false;
            }

            // Exactly one of the two group boxes is enabled at a time, depending on the OPOS check
            // box.
            if (chkUseOposDriver.Checked)
            {
                gpOPOSSetting.Enabled = true;
                gpPrinterSetting.Enabled = false;
            }
            else
            {
                gpOPOSSetting.Enabled = false;
                gpPrinterSetting.Enabled = true;
            }

            // Apply is enabled only when the form differs from the stored baseline and the
            // candidate setting reports itself as enabled. ToFormSetting queries the port names
            // again on every UI update, so a port that appears or disappears can change this
            // result.
            var ts = ToFormSetting();
            if (FormSetting.AreEqual(ts, setting) || ts.Enabled() == false)
            {
                btnApply.Enabled = false;
            }
            else
            {
                btnApply.Enabled = true;
            }
        }

        //--------------------------------------------------
        // tmUsbFinder_Tick
        //--------------------------------------------------
        private void tmUsbFinder_Tick(object sender, EventArgs e)
        {
            // OnUpdateUI is called only when the status text changes, which happens when the
            // device appears or disappears. That rechecks Apply without running a full update on
            // every tick. The label is written afterwards, so the comparison uses the previous
            // text.
            var usbName = FormSetting.FindUsbDevice();
            var lastName = "";
            if (usbName != null)
            {
                lastName = "RP10 : " + usbName;
            }
            else
            {
                lastName = Resources.msgNotFoundRP10;
            }
            if (lastName != labelUSBStatus.Text)
            {
                OnUpdateUI(sender, e);
            }
            labelUSBStatus.Text = lastName;
        }

        //--------------------------------------------------
        // btnApply_Click
        //--------------------------------------------------
        private void btnApply_Click(object sender, EventArgs e)
        {
            // On a failed save the old baseline is kept. On success the baseline is reloaded from
            // storage rather than taken from ts, so the following OnUpdateUI compares against what
            // Load actually returns and normally disables Apply.
            FormSetting ts = ToFormSetting();
            if (ts.Save() == false)
            {
                MessageBox.Show("Failed.");
                return;
            }
            this.setting = FormSetting.Load();
            OnUpdateUI(sender, e);
        }

        //--------------------------------------------------
        // btnCancel_Click
        //--------------------------------------------------
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing with Cancel discards unsaved changes, because only btnApply_Click calls
            // Save.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        //--------------------------------------------------
        // btnRunUtility_Click
        //--------------------------------------------------
        private void btnRunUtility_Click(object sender, EventArgs e)
        {
            // On a 64-bit OS the path is based on the ProgramFiles(x86) environment variable,
            // otherwise on ProgramFiles, with a fixed relative path appended. If the variable is
            // missing, the concatenation treats null as empty and the path starts with a
            // backslash.
            string exeStr = string.Empty;
            if (Environment.Is64BitOperatingSystem == true)
            {
                exeStr = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }
            else
            {
                exeStr = Environment.GetEnvironmentVariable("ProgramFiles");
            }
            exeStr = exeStr + @"\Canon Electronics\OPOS\UtilityApplication.exe";
            try
            {
                // Any failure to start the program, such as a missing file, is shown in a message
                // box instead of propagating.
                Process.Start(exeStr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
