/*
 * Drives FormMain against the test's own registry: each test clears the saved setting and the
 * printer list, adds printers by writing the keys FormSetting reads, opens the form and checks its
 * controls, the saved values and the processes it starts. Some literals are pulled out of
 * formmain.cs itself, so the tests follow that file's maker, model and utility path without
 * restating them. Waits pump the message loop while the form reacts to registry changes and
 * network answers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ObnoVex;
using ObnoVex.Properties;
using Xunit;

namespace Tests
{
    public class FormMainTests : IDisposable
    {
        const string Printers = @"SYSTEM\CurrentControlSet\Control\Print\Printers";
        const string Saved = @"SOFTWARE\ObnoVex";
        /// <summary>
        /// Env.Root is four folders above the test binaries, where the project sources are read
        /// from.
        /// </summary>
        static readonly string Source = File.ReadAllText(Path.Combine(Env.Root, "ObnoVex/src/formmain.cs"));
        FormMain form;

        public FormMainTests()
        {
            // Touching Env runs its static constructor, which points the registry and appdata at
            // this run's temp folder before the first registry access below.
            Env.Set();
            // The false argument makes deleting an absent key a no-op, so each test starts with no
            // saved setting and no printers.
            Registry.LocalMachine.DeleteSubKeyTree(Saved, false);
            Registry.LocalMachine.DeleteSubKeyTree(Printers, false);
        }

        public void Dispose()
        {
            form?.Dispose();
        }

        FormMain Start()
        {
            // The earlier form is disposed first, so each Start reads the registry afresh and
            // Dispose has only one form to close.
            form?.Dispose();
            return form = Ui.Show(new FormMain());
        }

        T Find<T>(string name) where T : Control
        {
            return Ui.Find<T>(form, name);
        }

        static void AddPrinter(string name, string port)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(Printers + @"\" + name))
            {
                key.SetValue("Port", port);
            }
        }

        [Fact]
        public void OpensWithTheSavedSetting()
        {
            // With no saved key the form shows USB and only the default paper.
            Start();
            Assert.True(Find<RadioButton>("radioUSB").Checked);
            Assert.Equal(new[] { PaperInfo.DEFAULT_PAPERNAME }, Find<ComboBox>("cbPaperList").Items.Cast<string>());

            using (var key = Registry.LocalMachine.CreateSubKey(Saved))
            {
                key.SetValue("Connection", (int)CONNECTIONMETHOD.ETHERNET);
                key.SetValue("IPAddress", "10.0.0.5");
                key.SetValue("UseOPOS", 1);
                key.SetValue("Logging", 1);
                key.SetValue("Papers", "A:1,,B,C:x:y");
            }
            Start();
            Assert.EndsWith(" " + Resources.formConfigurationTitle, form.Text);
            foreach (var pair in new[] {
                Tuple.Create("labelIPAddress", Resources.textIPAddress), Tuple.Create("radioUSB", Resources.textUSB),
                Tuple.Create("radioEthernet", Resources.textEthernet), Tuple.Create("gpConnectionMethod", Resources.gpConnectionMethodText),
                Tuple.Create("gpOPOSSetting", Resources.gpOPOSSettingText), Tuple.Create("gpPrinterSetting", Resources.gpPrinterSettingText),
                Tuple.Create("labelPaperType", Resources.textPaperType), Tuple.Create("btnApply", Resources.textApply),
                Tuple.Create("btnCancel", Resources.textCancel), Tuple.Create("btnRunUtility", Resources.textRunUtility),
                Tuple.Create("chkEnableLogging", Resources.textEnableLogging), Tuple.Create("btnTest", Resources.textTest),
                Tuple.Create("chkUseOposDriver", Resources.chkUseOPOSDriverText) })
            {
                Assert.Equal(pair.Item2, Find<Control>(pair.Item1).Text);
            }
            Assert.True(Find<RadioButton>("radioEthernet").Checked);
            Assert.False(Find<RadioButton>("radioUSB").Checked);
            Assert.Equal("10.0.0.5", Find<TextBox>("textIPAddress").Text);
            Assert.True(Find<CheckBox>("chkUseOposDriver").Checked);
            Assert.True(Find<CheckBox>("chkEnableLogging").Checked);
            // Empty names are skipped, a missing or bad type is defaulted, and the list keeps its order.
            Assert.Equal(new[] { "A", "B", "C" }, Find<ComboBox>("cbPaperList").Items.Cast<string>());
            // A keeps its type 1, while B has none and C's "x" is not a number, so both get
            // DEFAULT_PAPERTYPE.
            Assert.Equal(new[] { 1, PaperInfo.DEFAULT_PAPERTYPE, PaperInfo.DEFAULT_PAPERTYPE }, FormSetting.Load().papers.Select(p => p.PaperType));
        }

        [Fact]
        public void UsbLabelFollowsTheInstalledPrinters()
        {
            // A printer on an IP_ port alone does not count as a USB device.
            AddPrinter("network printer", "IP_10.0.0.5");
            Start();
            var label = Find<Label>("labelUSBStatus");
            // The label changes on its own while messages are pumped, so the check waits up to
            // five seconds instead of reading once.
            Assert.True(Ui.WaitFor(() => label.Text == Resources.msgNotFoundRP10), label.Text);
            AddPrinter("usb printer", "USB001");
            Assert.True(Ui.WaitFor(() => label.Text.EndsWith(" : usb printer")), label.Text);
            Assert.True(Find<Button>("btnApply").Enabled);
            // Removing the only USB printer turns the label back and leaves Apply disabled.
            Registry.LocalMachine.DeleteSubKeyTree(Printers + @"\usb printer");
            Assert.True(Ui.WaitFor(() => label.Text == Resources.msgNotFoundRP10), label.Text);
            Assert.False(Find<Button>("btnApply").Enabled);
        }

        [Fact]
        public void TestAsksTheDeviceAtTheAddress()
        {
            Start();
            Find<RadioButton>("radioEthernet").Checked = true;
            var address = Find<TextBox>("textIPAddress");
            var test = Find<Button>("btnTest");
            // Each fails the address check: "" and "127.0.0" have too few parts, "127.0.0.1.1" too
            // many, 256 is above 255, and "x" and "-1" are not digits.
            foreach (var bad in new[] { "", "127.0.0", "127.0.0.256", "127.0.0.1.1", "127.0.0.x", "127.0.0.-1" })
            {
                address.Text = bad;
                Assert.False(test.Enabled, bad);
            }
            address.Text = "127.0.0.1";
            Assert.True(test.Enabled);

            // The maker and model that btnTest_Click accepts, as formmain.cs names them.
            var maker = Regex.Match(Source, "info.mfg != \"(.*?)\"").Groups[1].Value;
            // The model is the text between a quoted opening parenthesis and the first bar after
            // it.
            var model = Regex.Match(Source, "\"\\((.*?)\\|").Groups[1].Value;
            // Extra text after the model still counts as a match.
            Assert.Equal(Resources.msgPingTestSucceeded, Test(maker, model + " printer"));
            Assert.Equal(Resources.msgUnknownDevice, Test("OTHER", model));
            Assert.Equal(Resources.msgUnknownDevice, Test(maker, "OTHER"));
            // With nothing listening the result is some other message, not the unknown-device one.
            Assert.NotEqual(Resources.msgUnknownDevice, Test(null, null));
            Assert.True(test.Enabled);
        }

        /// <summary>Clicks Test with the printer's web page stand-in answering, or none when maker is null.</summary>
        string Test(string maker, string model)
        {
            // Clearing the label first lets the wait below see this click's result rather than the
            // previous one.
            var status = Find<Label>("labelPingStatus");
            status.Text = "";
            var web = maker == null ? null : Process.Start("python3",
                string.Format("\"{0}\" \"{1}\" \"{2}\"", Path.Combine(Env.Root, "stubs/printer-web/deviceinfo.py"), maker, model));
            try
            {
                // Clicking before the server listens on port 80 would give a connection failure
                // instead of its answer.
                Assert.True(web == null || Ui.WaitFor(() => Answers(80)));
                Ui.Click(form, "btnTest");
                Assert.True(Ui.WaitFor(() => status.Text != ""));
                return status.Text;
            }
            finally
            {
                web?.Kill();
                web?.WaitForExit();
            }
        }

        static bool Answers(int port)
        {
            try
            {
                // Connecting succeeds only once something listens; a refused connection throws
                // SocketException, which counts as not yet.
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        [Fact]
        public void ApplySavesAndTheNextStartShowsIt()
        {
            AddPrinter("network printer", "IP_10.0.0.7");
            Start();
            var apply = Find<Button>("btnApply");
            // Only a network printer exists, and the default USB choice has no USB port, so there
            // is nothing to apply.
            Assert.False(apply.Enabled);
            Find<RadioButton>("radioEthernet").Checked = true;
            // Three parts fail the address check, so Apply stays off until the fourth part is
            // typed.
            Find<TextBox>("textIPAddress").Text = "10.0.0";
            Assert.False(apply.Enabled);
            Find<TextBox>("textIPAddress").Text = "10.0.0.7";
            Assert.True(apply.Enabled);
            apply.PerformClick();
            // Once saved, the form matches the stored setting and Apply turns off again.
            Assert.False(apply.Enabled);

            Start();
            Assert.True(Find<RadioButton>("radioEthernet").Checked);
            Assert.Equal("10.0.0.7", Find<TextBox>("textIPAddress").Text);
            Assert.False(Find<Button>("btnApply").Enabled);
        }

        [Fact]
        public void OposOptionsSwapTheGroupsAndJoinTheSetting()
        {
            AddPrinter("usb printer", "USB001");
            Start();
            var apply = Find<Button>("btnApply");
            var logging = Find<CheckBox>("chkEnableLogging");
            apply.PerformClick();
            Assert.False(Find<GroupBox>("gpOPOSSetting").Enabled);
            Assert.True(Find<GroupBox>("gpPrinterSetting").Enabled);
            // While the OPOS driver is off, ticking logging leaves Apply disabled.
            logging.Checked = true;
            Assert.False(apply.Enabled);

            // Turning the driver on swaps which group is enabled and counts as a change.
            Find<CheckBox>("chkUseOposDriver").Checked = true;
            Assert.True(Find<GroupBox>("gpOPOSSetting").Enabled);
            Assert.False(Find<GroupBox>("gpPrinterSetting").Enabled);
            Assert.True(apply.Enabled);
            apply.PerformClick();
            Assert.False(apply.Enabled);
            // With the driver on, logging does count, so unticking it after the save enables
            // Apply.
            logging.Checked = false;
            Assert.True(apply.Enabled);
        }

        [Fact]
        public void CancelClosesWithoutSaving()
        {
            AddPrinter("usb printer", "USB001");
            Start();
            Assert.True(Find<Button>("btnApply").Enabled);
            Ui.Click(form, "btnCancel");
            // The saved key, deleted in the constructor, is still absent, so Cancel wrote nothing.
            Assert.True(form.IsDisposed);
            Assert.Null(Registry.LocalMachine.OpenSubKey(Saved));
        }

        [Fact]
        public void RunUtilityStartsTheBuiltUtility()
        {
            // As the start does: the fixed path that btnRunUtility_Click appends leads, through a
            // link, to the built utility.
            var programs = Env.Clean("programs");
            // The regex takes the folder path between a leading backslash and
            // \UtilityApplication.exe in a verbatim string of formmain.cs and splits it into
            // folder names.
            var path = Regex.Match(Source, "@\"\\\\(.*)\\\\UtilityApplication.exe\"").Groups[1].Value.Split('\\');
            Directory.CreateDirectory(Path.Combine(programs, path[0]));
            // Only the first folder is created; the link at the full path points at the test
            // binaries folder.
            Process.Start("ln", string.Format("-s \"{0}\" \"{1}\"", Env.Bin, Path.Combine(programs, string.Join("/", path)))).WaitForExit();
            // Both variables point at the fake program folder, so the path resolves whichever one
            // the form reads.
            foreach (var name in new[] { "ProgramFiles(x86)", "ProgramFiles" })
            {
                Environment.SetEnvironmentVariable(name, programs);
            }
            // The started process looks up assemblies and native libraries in the test binaries
            // folder through these.
            Environment.SetEnvironmentVariable("MONO_PATH", Env.Bin);
            Environment.SetEnvironmentVariable("LD_LIBRARY_PATH", Env.Bin);

            Start();
            Ui.Click(form, "btnRunUtility");
            // The utility runs in its own process, so it gets three seconds to start.
            Thread.Sleep(3000);
            var running = Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(id => id.All(char.IsDigit)
                && File.Exists("/proc/" + id + "/cmdline") && File.ReadAllText("/proc/" + id + "/cmdline").Contains("UtilityApplication.exe")).ToList();
            Assert.NotEmpty(running);
            running.ForEach(id => Process.GetProcessById(int.Parse(id)).Kill());
        }
    }
}
