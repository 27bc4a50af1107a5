using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UtilityApplication;
using UtilityApplication.Properties;
using Xunit;

namespace Tests
{
    public class UtilityTests : IDisposable
    {
        Interface ui;

        public UtilityTests()
        {
            Env.Clean("appdata");
            Env.Clean("stub");
            Environment.SetEnvironmentVariable("UTILITY_PRINTER", "Test printer");
        }

        public void Dispose()
        {
            ui?.Dispose();
        }

        Interface Start()
        {
            ui?.Dispose();
            return ui = Ui.Show(new Interface());
        }

        T Find<T>(string name) where T : Control
        {
            return Ui.Find<T>(ui, name);
        }

        System.Collections.Generic.List<string> Click(string button, params string[] files)
        {
            // Every message box is answered OK, and the files feed the file dialogs in order.
            return Ui.Answer(() => Ui.Click(ui, button), DialogResult.OK, files);
        }

        static void Main(string command)
        {
            // Calls the non-public Program.Main by reflection with one argument, the way a switch
            // arrives from the command line.
            typeof(Interface).Assembly.GetType("UtilityApplication.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { command } });
        }

        /// <summary>The value as the Utility.dll stand-in keeps it, or null when absent.</summary>
        static string RegValue(string name)
        {
            var file = Path.Combine(Env.Dir, "stub/registry", Constants.regSubkeyUserCmd.Replace('\\', '/'), name);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        static string Bmp(int width, int height, PixelFormat format)
        {
            // The name comes from size and format, so a repeated request reuses one file.
            var file = Path.Combine(Env.Dir, string.Format("{0}x{1}-{2}.bmp", width, height, format));
            using (var bitmap = new Bitmap(width, height, format))
            {
                bitmap.Save(file, ImageFormat.Bmp);
            }
            return file;
        }

        static string Zip(params string[] entries)
        {
            var file = Path.Combine(Env.Dir, Path.GetRandomFileName() + ".zip");
            using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    // Entries ending in .ini get a Setting.ini holding "Density=3", and the rest
                    // get a 576 by 200 one-bit logo.
                    zip.CreateEntryFromFile(entry.EndsWith(".ini") ? Ini("Density=3") : Bmp(576, 200, PixelFormat.Format1bppIndexed), entry);
                }
            }
            return file;
        }

        static string Ini(params string[] lines)
        {
            var file = Path.Combine(Env.Dir, "Setting.ini");
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void SettingOpensThePrinterProperties()
        {
            Start();
            // No message means the properties opened; without a printer the dialog reports
            // msgPropertyErr.
            Assert.Empty(Click("SettingButton"));
            Environment.SetEnvironmentVariable("UTILITY_PRINTER", null);
            Start();
            Assert.Equal(new[] { Resource.msgPropertyErr }, Click("SettingButton"));
        }

        [Theory]
        [InlineData("RegisterLogoButton", Constants.logoFileName, Constants.regEntryLogoPath)]
        [InlineData("RegisterBottomLogoButton", Constants.logoBottomFileName, Constants.regEntryBottomLogoPath)]
        public void RegistersOnlyA1BitLogoWithinTheLimits(string button, string file, string entry)
        {
            Start();
            var corrupt = Path.Combine(Env.Dir, "corrupt.bmp");
            File.WriteAllText(corrupt, "not a bitmap");
            // Each is refused: 577 is one pixel too wide, 10001 is one row too tall, 24-bit is not
            // one-bit, and the last is not a bitmap.
            foreach (var bad in new[] { Bmp(577, 200, PixelFormat.Format1bppIndexed), Bmp(576, 10001, PixelFormat.Format1bppIndexed),
                Bmp(576, 200, PixelFormat.Format24bppRgb), corrupt })
            {
                Assert.Equal(new[] { Resource.msgLogoError }, Click(button, bad));
                // A refused file is never copied into the logo folder.
                Assert.False(File.Exists(Constants.logoFilePath + file));
            }
            // 576 by 10000 sits exactly on both limits and is accepted, copied and registered by
            // its path.
            Assert.Empty(Click(button, Bmp(576, 10000, PixelFormat.Format1bppIndexed)));
            Assert.True(File.Exists(Constants.logoFilePath + file));
            Assert.Equal(Constants.logoFilePath + file, RegValue(entry));
        }

        [Theory]
        [InlineData("RegisterLogoButton", "DeleteLogoButton", Constants.logoFileName, Constants.regEntryLogoPath)]
        [InlineData("RegisterBottomLogoButton", "DeleteBottomLogoButton", Constants.logoBottomFileName, Constants.regEntryBottomLogoPath)]
        public void DeletesALogoAfterAsking(string register, string delete, string file, string entry)
        {
            Start();
            Click(register, Bmp(576, 200, PixelFormat.Format1bppIndexed));
            // Answering the confirmation with Cancel keeps the file.
            Assert.Equal(new[] { Resource.msgDeleteLogo }, Ui.Answer(() => Ui.Click(ui, delete), DialogResult.Cancel));
            Assert.True(File.Exists(Constants.logoFilePath + file));
            // Answered OK, the same question removes both the file and the registry entry.
            Assert.Equal(new[] { Resource.msgDeleteLogo }, Click(delete));
            Assert.False(File.Exists(Constants.logoFilePath + file));
            Assert.Null(RegValue(entry));
            // A third delete finds nothing and says so instead of asking.
            Assert.Equal(new[] { Resource.msgNoLogo }, Click(delete));
        }

        [Fact]
        public void ImportSetsThePrinterAndTheLogosInTheZip()
        {
            Start();
            // A bottom logo registered beforehand shows what import does to a logo the zip lacks.
            Click("RegisterBottomLogoButton", Bmp(576, 200, PixelFormat.Format1bppIndexed));
            Assert.Equal(new[] { Resource.msgImport }, Click("ImportButton", Zip("Setting.ini", "Logo.bmp")));
            Assert.Equal("Density=3", File.ReadAllText(Path.Combine(Env.Dir, "stub/printers/Test printer.ini")).Trim());
            Assert.Equal(Constants.logoFilePath + Constants.logoFileName, RegValue(Constants.regEntryLogoPath));
            // The zip has no bottom logo, so the one registered earlier is removed along with its
            // entry.
            Assert.False(File.Exists(Constants.logoFilePath + Constants.logoBottomFileName));
            Assert.Null(RegValue(Constants.regEntryBottomLogoPath));
        }

        [Fact]
        public void ImportRefusesAFileThatIsNotASettingsZip()
        {
            Start();
            var text = Path.Combine(Env.Dir, "text.zip");
            File.WriteAllText(text, "not a zip");
            // A file that is not a zip fails at opening; a zip without Setting.ini fails as an
            // import; neither registers a logo.
            Assert.Equal(new[] { Resource.msgZipInvalidErr }, Click("ImportButton", text));
            Assert.Equal(new[] { Resource.msgImportErr }, Click("ImportButton", Zip("Logo.bmp")));
            Assert.Null(RegValue(Constants.regEntryLogoPath));
        }

        [Fact]
        public void ExportZipsThePrinterSettingsAndTheLogos()
        {
            Start();
            Click("ImportButton", Zip("Setting.ini", "Logo.bmp", "BottomLogo.bmp"));
            var file = Path.Combine(Env.Dir, "export.zip");
            Assert.Equal(new[] { Resource.msgExport }, Click("ExportButton", file));
            // Deleting the logos after the export lets the re-import below show that the zip
            // restores them.
            Click("DeleteLogoButton");
            Click("DeleteBottomLogoButton");
            using (var zip = ZipFile.OpenRead(file))
            {
                // Sorting keeps the check independent of the order in which export wrote the
                // entries.
                Assert.Equal(new[] { "BottomLogo.bmp", "Logo.bmp", "Setting.ini" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
            }
            Assert.Equal(new[] { Resource.msgImport }, Click("ImportButton", file));
            Assert.True(File.Exists(Constants.logoFilePath + Constants.logoFileName));
            Assert.True(File.Exists(Constants.logoFilePath + Constants.logoBottomFileName));

            // With no printer, export stops at its error: the file at the chosen name stays as it was.
            Environment.SetEnvironmentVariable("UTILITY_PRINTER", null);
            Start();
            File.WriteAllText(file, "earlier");
            // The first message is the file dialog's own question whether to replace the file.
            Assert.Equal(new[] { Resource.msgExportErr }, Click("ExportButton", file).Skip(1));
            Assert.Equal("earlier", File.ReadAllText(file));
        }

        [Fact]
        public void DirectCommandsAreSavedAndShownAtTheNextStart()
        {
            Start();
            Find<CheckBox>("checkBoxStartDoc").Checked = true;
            // Lowercase, unspaced hex is accepted and shown back as uppercase byte pairs, so
            // "1b40" becomes "1B 40".
            Find<TextBox>("textBoxStartDoc").Text = "1b40";
            Find<CheckBox>("checkBoxEndPage").Checked = true;
            Find<TextBox>("textBoxEndPage").Text = "0A 0d";
            Assert.Empty(Click("ApplyButton"));
            // After a successful apply nothing differs, so Apply turns off.
            Assert.False(Find<Button>("ApplyButton").Enabled);

            Start();
            Assert.Equal("1B 40", Find<TextBox>("textBoxStartDoc").Text);
            Assert.Equal("0A 0D", Find<TextBox>("textBoxEndPage").Text);
            Assert.False(Find<CheckBox>("checkBoxEndDoc").Checked);
            Assert.False(Find<Button>("ApplyButton").Enabled);
            Find<CheckBox>("checkBoxStartDoc").Checked = false;
            Find<CheckBox>("checkBoxEndDoc").Checked = true;
            Find<TextBox>("textBoxEndDoc").Text = "zz";
            // "zz" is not hex, so the apply reports msgCommError and Apply stays on.
            Assert.Equal(new[] { Resource.msgCommError }, Click("ApplyButton"));
            Assert.True(Find<Button>("ApplyButton").Enabled);

            // The next start shows StartDoc cleared, so its untick was stored despite the EndDoc
            // error.
            Start();
            Assert.False(Find<CheckBox>("checkBoxStartDoc").Checked);
            Assert.Equal("", Find<TextBox>("textBoxStartDoc").Text);
        }

        [Fact]
        public void TestPrintReachesThePrinter()
        {
            Start();
            Assert.Empty(Click("TestPrintButton"));
            Assert.Contains("Test printer", File.ReadAllText(Path.Combine(Env.Dir, "stub/printed.txt")));
            Environment.SetEnvironmentVariable("UTILITY_PRINTER", null);
            Start();
            Assert.Equal(new[] { Resource.msgTestPrintErr }, Click("TestPrintButton"));
        }

        [Fact]
        public void CloseClosesTheDialog()
        {
            Start();
            Ui.Click(ui, "CloseButton");
            Assert.True(ui.IsDisposed);
        }

        [Fact]
        public void FormatSwitchRemovesLogosAndSettings()
        {
            Directory.CreateDirectory(Constants.logoFilePath);
            // Other.bmp is not a name that format removes, so it is the only file left.
            foreach (var file in new[] { Constants.logoFileName, Constants.logoBottomFileName, Constants.settingFileName, "Other.bmp" })
            {
                File.WriteAllText(Constants.logoFilePath + file, "");
            }
            Main("/format");
            // The second run finds the files already gone and must still finish without throwing.
            Main("/format");
            Assert.Equal(new[] { Constants.logoFilePath + "Other.bmp" }, Directory.GetFiles(Constants.logoFilePath));
        }

        [Fact]
        public void InstallSwitchWritesTheSpooledSettings()
        {
            Start();
            Click("RegisterLogoButton", Bmp(576, 200, PixelFormat.Format1bppIndexed));
            Click("RegisterBottomLogoButton", Bmp(576, 200, PixelFormat.Format1bppIndexed));
            // Install reads its Setting.ini from the temp folder, and the kept backup lands in the
            // zip folder.
            var spooled = Constants.tempFilePath + Constants.settingFileName;
            var backup = Constants.zipFilePath + "bkup.zip";
            Directory.CreateDirectory(Constants.tempFilePath);
            // The temp folder's bkup.zip carries the text that a kept backup should show.
            File.WriteAllText(Constants.tempFilePath + "bkup.zip", "backup");
            // The lines cover each kind RegistryUtil handles: a section header it skips, the two
            // logo paths, a direct command and two Name=Value options.
            string[] ini = { "[Setting]", Constants.logoFilePath + Constants.logoFileName, Constants.logoFilePath + Constants.logoBottomFileName,
                "StartDocCmd=1B 40", "LogoWidthMax=576", "Density=3" };

            // Changed commands keep the backup, over one left by an earlier install; unchanged ones drop it.
            File.WriteAllText(backup, "earlier");
            File.WriteAllLines(spooled, ini);
            // No message box opens, and the backup now holds the temp folder's text in place of
            // the earlier one.
            Assert.Empty(Ui.Answer(() => Main("/install"), DialogResult.OK));
            Assert.Equal("backup", File.ReadAllText(backup));
            // The spooled file is consumed, Density is stored, and LogoWidthMax is not.
            Assert.False(File.Exists(spooled));
            Assert.Equal("3", RegValue("Density"));
            Assert.Null(RegValue("LogoWidthMax"));
            File.WriteAllLines(spooled, ini);
            // The same lines again leave the commands as they were, so the backup is removed.
            Main("/install");
            Assert.False(File.Exists(backup));
            Start();
            Assert.Equal("1B 40", Find<TextBox>("textBoxStartDoc").Text);

            // With only the header and one logo path, install reports one message that starts with
            // a source name and the option error.
            File.WriteAllLines(spooled, ini.Take(2));
            var said = Ui.Answer(() => Main("/install"), DialogResult.OK);
            Assert.StartsWith("InstallButton.cs -> Failed to set the option.\n", said.Single());
        }

        [Fact]
        public void ChangeoverFlipsEachPairOfButtons()
        {
            Button a = new Button(), b = new Button { Enabled = false }, c = new Button();
            // Each row holds a pair; a and b swap their states, while the row starting with a
            // Label leaves c enabled.
            new Changeover(new object[,] { { a, b }, { new Label(), c } }).Execute();
            Assert.False(a.Enabled);
            Assert.True(b.Enabled);
            Assert.True(c.Enabled);
        }
    }
}
