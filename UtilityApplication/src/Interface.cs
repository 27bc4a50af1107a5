/*
 * Builds a fixed-size dialog that manages one printer's settings through native functions in
 * Utility.dll. It can open the driver's property dialog and run a test print, import or export
 * settings as a zip, register or delete a centre and a bottom monochrome bitmap logo, and edit
 * four direct-print command strings. The constructor loads the command controls from the registry,
 * then asks the native side for the printer name, which every printer-specific call receives. Each
 * logo is copied into Constants.logoFilePath under a fixed file name, and its path is written to
 * the registry or removed together with the file. Import and export share the temporary folder
 * Constants.tempFilePath and the archive entry names Setting.ini, Logo.bmp and BottomLogo.bmp.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using UtilityApplication.Properties;

namespace UtilityApplication
{
    /// <summary>
    /// 印刷設定ユーティリティダイアログ
    /// </summary>
    public class Interface : System.Windows.Forms.Form
    {
        /// <summary>
        /// Printer name filled in by the native GetPrinterName call in the constructor and passed
        /// to the property dialog, import, export and test print calls. It stays null if that
        /// lookup returns false.
        /// </summary>
        private string strPrinterName;

        #region 変数

        /// <summary>
        /// Designer component container that Dispose releases. All controls below are created, laid
        /// out and wired to their handlers in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button SettingButton;
        private System.Windows.Forms.Label SettingLabel;
        private System.Windows.Forms.Button RegisterLogoButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button TestPrintButton;
        private System.Windows.Forms.Button ExportButton;
        private System.Windows.Forms.Button ImportButton;
        private System.Windows.Forms.Label LogoLabel;
        private System.Windows.Forms.CheckBox checkBoxStartDoc;
        private System.Windows.Forms.CheckBox checkBoxEndDoc;
        private System.Windows.Forms.TextBox textBoxStartDoc;
        private System.Windows.Forms.TextBox textBoxEndDoc;
        private System.Windows.Forms.TextBox textBoxStartPage;
        private System.Windows.Forms.CheckBox checkBoxStartPage;
        private System.Windows.Forms.TextBox textBoxEndPage;
        private System.Windows.Forms.CheckBox checkBoxEndPage;
        private System.Windows.Forms.GroupBox DirectCommandGroup;
        private System.Windows.Forms.Button ApplyButton;
        private GroupBox ConfigurationGroup;
        private Button DeleteLogoButton;
        private Label label1;
        private Button RegisterBottomLogoButton;
        private Button DeleteBottomLogoButton;
        #endregion

        #region DLL

        /// <summary>
        /// Every native entry point uses cdecl and returns a Win32 BOOL marshaled to bool. Plain
        /// string arguments use the default ANSI marshaling, and StringBuilder arguments are passed
        /// as LPStr buffers that the native code reads from or writes into.
        /// </summary>
        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool OpenPropertyDialog(string strPrinterName);

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SetPrinterSetting(string importFileName, string strPrinterName);

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ExportFile(string exportFileName, string lpPrinterName);

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SaveDirectCommand(bool bEnabled, string lpCommandName, string cpCommand);

        /// <summary>
        /// Writes the named registry value as text into strValue. The caller sets the buffer's
        /// capacity and uses only the returned flag to decide whether that command is configured.
        /// </summary>
        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetRegBinaryToString(string lpSubKey, string lpValueName,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder strValue);

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SetRegString(string lpSubKey, string lpValueName, 
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder strValue);

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool DeleteRegEntry(string lpSubKey, string lpValueName);

        /// <summary>
        /// Writes the printer name into the caller's buffer. The constructor gives that buffer a
        /// capacity of 256 characters.
        /// </summary>
        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetPrinterName( [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpPrinterName);

        [DllImport("Utility.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool TestPrint(string lpPrinterName);

        #endregion

        #region ボタンイベント

        /// <summary>
        /// プリンタドライバのプロパティダイアログを起動する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void settingButton_Click(object sender, System.EventArgs e)
        {
            if (!OpenPropertyDialog(strPrinterName))
            {
                MessageBox.Show(Resource.msgPropertyErr);
            }
        }

        /// <summary>
        /// ロゴ登録ボタン(下部ロゴ)
        /// レジストリに下部ロゴファイルパスを保存する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RegisterBottomLogoButton_Click(object sender, EventArgs e)
        {
            // Follows the same steps as logoButton_Click and differs only in the target file name
            // BottomLogo.bmp and the registry value BottomLogoFilePath. It picks a file, validates
            // it with CheckLogo, copies it into the logo folder and records the copy's path.
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = Resource.logoDialogTitle;
            // The appended pattern "*bmp" has no dot, so it matches any file name that ends in
            // bmp.
            openFileDialog.Filter = Resource.logoDialogFilter + "|*bmp";
            openFileDialog.FilterIndex = 1;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (CheckLogo(openFileDialog.FileName))
                {
                    // The logo folder is created on first use, because File.Copy throws when the
                    // destination folder does not exist.
                    if (!Directory.Exists(Constants.logoFilePath))
                    {
                        Directory.CreateDirectory(Constants.logoFilePath);
                    }

                    // Overwrite is true, so a newly chosen logo replaces the one registered
                    // before. The registry then points at this copy rather than at the user's
                    // original, so later moving or deleting the original has no effect.
                    File.Copy(openFileDialog.FileName, Constants.logoFilePath + "BottomLogo.bmp", true);
                    StringBuilder logoFilePath = new StringBuilder(Constants.logoFilePath + "BottomLogo.bmp");

                    SetRegString("Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000", "BottomLogoFilePath", logoFilePath);
                }
                else
                {
                    MessageBox.Show(Resource.msgLogoError);
                }
            }
            return;
        }

        /// <summary>
        /// ロゴ登録ボタン(中央ロゴ)
        /// レジストリにロゴファイルパスを保存する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void logoButton_Click(object sender, System.EventArgs e)
        {
            // Registers the centre logo. It copies the chosen file to Logo.bmp in the logo folder
            // and stores that full path under LogoFilePath. An invalid image only shows
            // msgLogoError and changes nothing.
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = Resource.logoDialogTitle;
            openFileDialog.Filter = Resource.logoDialogFilter + "|*bmp";
            openFileDialog.FilterIndex = 1;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (CheckLogo(openFileDialog.FileName))
                {
                    if (!Directory.Exists(Constants.logoFilePath))
                    {
                        Directory.CreateDirectory(Constants.logoFilePath);
                    }

                    // A previous Logo.bmp is overwritten in place, so only one centre logo exists
                    // at a time.
                    File.Copy(openFileDialog.FileName, Constants.logoFilePath + "Logo.bmp", true);
                    StringBuilder logoFilePath = new StringBuilder(Constants.logoFilePath + "Logo.bmp");
                    
                    SetRegString("Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000", "LogoFilePath", logoFilePath);
                }
                else
                {
                    MessageBox.Show(Resource.msgLogoError);
                }
            }
            return;
        }

        /// <summary>
        /// ロゴファイルチェック
        /// </summary>
        /// <param name="logoFileName">ロゴファイルパス</param>
        /// <returns>true:OK false:NG</returns>
        private bool CheckLogo(string logoFileName)
        {
            // Used both for files the user picks and for logos extracted during import. True means
            // the image may be copied into the logo folder.
            bool result = false;

            Bitmap bitmap;
            try
            {
                // Image.FromFile returns a Metafile for vector images, so the Bitmap cast can
                // throw InvalidCastException. The catch below treats that the same as an
                // unreadable file.
                bitmap = (Bitmap)Image.FromFile(logoFileName, true);
            }
            catch (Exception)
            {
                // A file that cannot be read as a bitmap is not a logo.
                return false;
            }

            // Accepts only 1-bit indexed images no larger than the limits in either dimension. For
            // example, a 24-bit BMP is rejected whatever its size, and a 1-bit image one pixel
            // wider than logoWidthMax is rejected even if its height is within logoHeightMax.
            if ((bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed) &&
                bitmap.Width <= Constants.logoWidthMax && bitmap.Height <= Constants.logoHeightMax)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            // Image.FromFile keeps the file locked until the image is disposed. Disposing here
            // lets callers copy the file afterwards, and lets import delete the temporary folder.
            bitmap.Dispose();
            return result;
        }

        /// <summary>
        /// 下部ロゴ削除ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteBottomLogoButton_Click(object sender, EventArgs e)
        {
            // Deletion is offered only when the copied file exists. The registry value is removed
            // together with the file, so BottomLogoFilePath is never left pointing at a deleted
            // copy through this path.
            if (File.Exists(Constants.logoFilePath + "BottomLogo.bmp"))
            {
                if (MessageBox.Show(Resource.msgDeleteLogo, Resource.captionDeleteLogo, MessageBoxButtons.OKCancel)
                    == DialogResult.OK)
                {
                    File.Delete(Constants.logoFilePath + "BottomLogo.bmp");
                    DeleteRegEntry("Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000", "BottomLogoFilePath");
                }
                else
                {
                    //なにもしない
                }
            }
            else
            {
                MessageBox.Show(Resource.msgNoLogo);
            }
            return;
        }

        /// <summary>
        /// ロゴファイル削除ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteLogoButton_Click(object sender, EventArgs e)
        {
            // Same check-confirm-delete sequence as for the bottom logo, applied to Logo.bmp and
            // LogoFilePath. Cancelling leaves both untouched.
            if (File.Exists(Constants.logoFilePath + "Logo.bmp"))
            {
                if (MessageBox.Show(Resource.msgDeleteLogo, Resource.captionDeleteLogo, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    File.Delete(Constants.logoFilePath + "Logo.bmp");
                    DeleteRegEntry("Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000", "LogoFilePath");
                }
                else
                {
                    //なにもしない
                }
            }
            else
            {
                MessageBox.Show(Resource.msgNoLogo);
            }
            return;
        }

        /// <summary>
        /// インポートボタン
        /// </summary>
        /// <remarks>
        /// インポートファイルを解凍する
        /// Setting.ini内容で印刷設定を更新する
        /// Logo.bmpが同梱されていた場合ロゴファイル登録、削除
        /// BottomLogo.bmpが同梱されていた場合下部ロゴファイル登録、削除
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importButton_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = Resource.importDialogTitle;
            // The pattern "*.zip*" also matches names with text after .zip.
            openFileDialog.Filter = Resource.importDialogFilter + "|*.zip*";
            openFileDialog.FilterIndex = 1;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                //テンポラリディレクトリ存在チェック
                if (Directory.Exists(Constants.tempFilePath))
                {
                    // ZipFile.ExtractToDirectory throws when a file it extracts already exists.
                    // Files left over from an earlier run are therefore cleared by deleting and
                    // recreating the folder.
                    Directory.Delete(Constants.tempFilePath, true);
                    Directory.CreateDirectory(Constants.tempFilePath);
                }
                else
                {
                    Directory.CreateDirectory(Constants.tempFilePath);
                }

                try
                {
                    // Only InvalidDataException is handled here. It covers files that are not zip
                    // archives or are corrupt, and it ends the import with a message before any
                    // printer setting or logo changes.
                    ZipFile.ExtractToDirectory(openFileDialog.FileName, Constants.tempFilePath);
                }
                catch (InvalidDataException)
                {
                    MessageBox.Show(Resource.msgZipInvalidErr);
                    return;
                }

                // Setting.ini is mandatory. If it is missing or the native call fails, the import
                // stops here, so logos change only after the printer settings have been applied.
                if (File.Exists(Constants.tempFilePath + "Setting.ini"))
                {
                    if (!SetPrinterSetting(Constants.tempFilePath + "Setting.ini", strPrinterName))
                    {
                        MessageBox.Show(Resource.msgImportErr);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(Resource.msgImportErr);
                    return;
                }

                //ロゴファイルチェック
                if (File.Exists(Constants.tempFilePath + "Logo.bmp"))
                {
                    //テンポラリエリアにロゴファイルあり
                    if (CheckLogo(Constants.tempFilePath + "Logo.bmp"))
                    {
                        if (!Directory.Exists(Constants.logoFilePath))
                        {
                            Directory.CreateDirectory(Constants.logoFilePath);
                        }
                        File.Copy(Constants.tempFilePath + "Logo.bmp", Constants.logoFilePath + "Logo.bmp", true);
                        StringBuilder logoFilePath = new StringBuilder(Constants.logoFilePath + "Logo.bmp");
                        SetRegString("Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000", "LogoFilePath", logoFilePath);
                    }
                    else
                    {
                        // The import continues after this message: the bottom logo is still
                        // processed and msgImport is still shown at the end.
                        MessageBox.Show(Resource.msgLogoError);
                    }
                }
                else
                {
                    // An archive without Logo.bmp deletes the installed centre logo and its
                    // registry value, so the installed logos mirror the imported archive. An
                    // archive with an invalid Logo.bmp shows msgLogoError and keeps the existing
                    // logo.
                    if (File.Exists(Constants.logoFilePath + "Logo.bmp"))
                    {
                        File.Delete(Constants.logoFilePath + "Logo.bmp");
                        DeleteRegEntry("Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000", "LogoFilePath");
                    }
                }

                //下部ロゴファイルチェック
                if (File.Exists(Constants.tempFilePath + "BottomLogo.bmp"))
                {
                    //テンポラリエリアにロゴファイルあり
                    if (CheckLogo(Constants.tempFilePath + "BottomLogo.bmp"))
                    {
                        // The logo folder may not exist yet if no logo was ever registered by
                        // hand.
                        if (!Directory.Exists(Constants.logoFilePath))
                        {
                            Directory.CreateDirectory(Constants.logoFilePath);
                        }
                        File.Copy(Constants.tempFilePath + "BottomLogo.bmp", Constants.logoFilePath + "BottomLogo.bmp", true);
                        StringBuilder logoFilePath = new StringBuilder(Constants.logoFilePath + "BottomLogo.bmp");
                        SetRegString("Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000", "BottomLogoFilePath", logoFilePath);
                    }
                    else
                    {
                        MessageBox.Show(Resource.msgLogoError);
                    }
                }
                else
                {
                    // Same mirroring rule for the bottom logo: its absence from the archive
                    // removes the installed BottomLogo.bmp and BottomLogoFilePath.
                    if (File.Exists(Constants.logoFilePath + "BottomLogo.bmp"))
                    {
                        File.Delete(Constants.logoFilePath + "BottomLogo.bmp");
                        DeleteRegEntry("Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000", "BottomLogoFilePath");
                    }
                }

                // The temporary folder is removed here only when the import reaches the end of the
                // success path.
                Directory.Delete(Constants.tempFilePath, true);

                MessageBox.Show(Resource.msgImport);
            }

        }

        /// <summary>
        /// エクスポート
        /// </summary>
        /// <remarks>
        /// Setting.iniに印刷設定を保存
        /// エクスポートファイルを圧縮する
        /// Settingファイルと同じファイル名でzip
        /// Logo.bmpがあった場合zipに同梱
        /// BottomLogo.bmpがあった場合zipに同梱
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportButton_Click(object sender, System.EventArgs e)
        {
            // Writes the current printer settings to Setting.ini through the native ExportFile
            // call, then zips it together with any installed logos. The entry names are the ones
            // importButton_Click expects.
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Title = Resource.exportDialogTitle;
            saveFileDialog.Filter = Resource.importDialogFilter + "|*.zip";
            saveFileDialog.FilterIndex = 1;

            // Suggested default name for the archive. The user can change it in the dialog.
            saveFileDialog.FileName = "CEIP-63GUSL000Setting.zip";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                //テンポラリエリアのフォルダ作成
                if (!Directory.Exists(Constants.tempFilePath))
                {
                    // The folder is created only if missing, without clearing it. Only Setting.ini
                    // is read back from it, and ExportFile writes that file.
                    Directory.CreateDirectory(Constants.tempFilePath);
                }

                //印刷設定ファイル(ini)作成
                if (!ExportFile(Constants.tempFilePath + "Setting.ini", strPrinterName))
                {
                    // Export stops before any archive is created or replaced when the native side
                    // cannot write Setting.ini.
                    MessageBox.Show(Resource.msgExportErr);
                    return;
                }

                // ZipFile.Open in Update mode opens an existing archive and keeps its entries.
                // Deleting the old file first makes the archive hold only this export's entries,
                // with no duplicate names.
                if (File.Exists(saveFileDialog.FileName))
                {
                    File.Delete(saveFileDialog.FileName);
                }

                // Entries are stored under bare names with no folder. A logo that is not installed
                // is simply left out, and importing that archive then deletes the matching logo on
                // the target side.
                using (ZipArchive zip = ZipFile.Open(saveFileDialog.FileName, ZipArchiveMode.Update))
                {
                    //印刷設定ファイル(.ini)圧縮
                    zip.CreateEntryFromFile(Constants.tempFilePath + "Setting.ini", "Setting.ini", CompressionLevel.Optimal);

                    //ロゴファイル(.bmp)圧縮
                    if (File.Exists(Constants.logoFilePath + "Logo.bmp"))
                    {
                        zip.CreateEntryFromFile(Constants.logoFilePath + "Logo.bmp", "Logo.bmp", CompressionLevel.Optimal);
                    }

                    //下部ロゴファイル(.bmp)圧縮
                    if (File.Exists(Constants.logoFilePath + "BottomLogo.bmp"))
                    {
                        zip.CreateEntryFromFile(Constants.logoFilePath + "BottomLogo.bmp", "BottomLogo.bmp", CompressionLevel.Optimal);
                    }
                }

                //作業ディレクトリ削除
                Directory.Delete(Constants.tempFilePath, true);

                // Reached only after the archive is closed by the using block and the temporary
                // folder is removed.
                MessageBox.Show(Resource.msgExport);
            }
        }

        /// <summary>
        /// ダイレクト印字コマンド初期値表示
        /// </summary>
        private void DirectCommandInitialize()
        {
            // A single buffer with capacity Constants.regCmdMaxSize is reused for all four
            // registry reads. Its Length is reset to 0 before each read so text from the previous
            // value does not carry over.
            StringBuilder sb = new StringBuilder(Constants.regCmdMaxSize);

            sb.Length = 0;
            string subKey = "Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000";
            //スタートドキュメント
            bool bRet = GetRegBinaryToString(subKey, "StartDocCmd", sb);
            // When the read succeeds, the checkbox is checked and the text box is enabled with the
            // stored text. When it fails, the checkbox is cleared and the text box is emptied and
            // disabled.
            if (bRet)
            {
                checkBoxStartDoc.Checked = true;
                textBoxStartDoc.Enabled = true;
                textBoxStartDoc.Text = sb.ToString();
            }
            else
            {
                checkBoxStartDoc.Checked = false;
                textBoxStartDoc.Enabled = false;
                textBoxStartDoc.Text = "";
            }

            //エンドドキュメント
            sb.Length = 0;
            bRet = GetRegBinaryToString(subKey, "EndDocCmd", sb);
            if (bRet)
            {
                checkBoxEndDoc.Checked = true;
                textBoxEndDoc.Enabled = true;
                textBoxEndDoc.Text = sb.ToString();
            }
            else
            {
                checkBoxEndDoc.Checked = false;
                textBoxEndDoc.Enabled = false;
                textBoxEndDoc.Text = "";
            }

            //スタートページ
            sb.Length = 0;
            bRet = GetRegBinaryToString(subKey, "StartPageCmd", sb);
            if (bRet)
            {
                checkBoxStartPage.Checked = true;
                textBoxStartPage.Enabled = true;
                textBoxStartPage.Text = sb.ToString();
            }
            else
            {
                checkBoxStartPage.Checked = false;
                textBoxStartPage.Enabled = false;
                textBoxStartPage.Text = "";
            }

            //エンドページ
            sb.Length = 0;
            bRet = GetRegBinaryToString(subKey, "EndPageCmd", sb);
            if (bRet)
            {
                checkBoxEndPage.Checked = true;
                textBoxEndPage.Enabled = true;
                textBoxEndPage.Text = sb.ToString();
            }
            else
            {
                checkBoxEndPage.Checked = false;
                textBoxEndPage.Enabled = false;
                textBoxEndPage.Text = "";
            }

            // Setting Checked and Text above fires the CheckedChanged and TextChanged handlers,
            // which enable Apply. It is disabled again here so that, right after loading, nothing
            // shows as pending.
            ApplyButton.Enabled = false;
            return;
        }

        /// <summary>
        /// Keeps the text box enabled only while its command is checked. Any toggle marks the
        /// commands as changed by enabling Apply; the other three checkbox handlers do the same for
        /// their own command.
        /// </summary>
        private void checkBoxStartDoc_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxStartDoc.Checked)
            {
                textBoxStartDoc.Enabled = true;
            }
            else
            {
                textBoxStartDoc.Enabled = false;
            }
            ApplyButton.Enabled = true;
        }

        private void checkBoxEndDoc_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxEndDoc.Checked)
            {
                textBoxEndDoc.Enabled = true;
            }
            else
            {
                textBoxEndDoc.Enabled = false;
            }
            ApplyButton.Enabled = true;
        }

        private void checkBoxStartPage_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxStartPage.Checked)
            {
                textBoxStartPage.Enabled = true;
            }
            else
            {
                textBoxStartPage.Enabled = false;
            }
            ApplyButton.Enabled = true;
        }

        private void checkBoxEndPage_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxEndPage.Checked)
            {
                textBoxEndPage.Enabled = true;
            }
            else
            {
                textBoxEndPage.Enabled = false;
            }
            ApplyButton.Enabled = true;
        }

        /// <summary>
        /// Any edit to a command text enables Apply, including the edits DirectCommandInitialize
        /// makes while loading.
        /// </summary>
        private void textBoxStartDoc_TextChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;
        }

        private void textBoxEndDoc_TextChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;
        }

        private void textBoxStartPage_TextChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;
        }

        private void textBoxEndPage_TextChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;
        }

        /// <summary>
        /// ダイレクト印字コマンドレジストリ設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplyButton_Click(object sender, EventArgs e)
        {

            // Each command is saved in its own statement, so all four are attempted even when an
            // earlier one fails. An unchecked command is still passed with bEnabled false and its
            // current text.
            bool bPortStartDoc = SaveDirectCommand(checkBoxStartDoc.Checked, "StartDocCmd", textBoxStartDoc.Text);
            bool bPortEndDoc = SaveDirectCommand(checkBoxEndDoc.Checked, "EndDocCmd", textBoxEndDoc.Text);
            bool bPortStartPage = SaveDirectCommand(checkBoxStartPage.Checked, "StartPageCmd", textBoxStartPage.Text);
            bool bPortEndPage = SaveDirectCommand(checkBoxEndPage.Checked, "EndPageCmd", textBoxEndPage.Text);

            // Apply is disabled only when all four saves succeed. Otherwise it stays enabled after
            // the error message so the user can retry.
            if (bPortStartDoc && bPortEndDoc && bPortStartPage && bPortEndPage)
            {
                ApplyButton.Enabled = false;
            }

            else
            {
                //エラーメッセージ
                MessageBox.Show(Resource.msgCommError);
                return;
            }

            return;
        }

        /// <summary>
        /// テストプリントボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void testPrintButton_Click(object sender, EventArgs e)
        {
            // The result depends on strPrinterName, which may be null if the printer lookup in the
            // constructor failed.
            if (!TestPrint(strPrinterName))
            {
                MessageBox.Show(Resource.msgTestPrintErr);
            }
        }

        /// <summary>
        /// Loads test.bmp, resolved against the current working directory, and stretches it over
        /// the page's margin bounds as the only page. It then disposes the image to release the
        /// file lock.
        /// </summary>
        private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Image imgObj = Image.FromFile("test.bmp");
            e.Graphics.DrawImage(imgObj, e.MarginBounds);
            e.HasMorePages = false;
            imgObj.Dispose();
        }

        /// <summary>
        /// 終了ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeButton_Click(object sender, System.EventArgs e)
        {
            // Closing the form leads to Dispose, which releases the designer components.
            Close();
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Interface()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            // Runs after InitializeComponent, so the controls exist and their change handlers are
            // already attached. This is why DirectCommandInitialize ends by disabling Apply.
            DirectCommandInitialize();

            // Buffer of 256 characters for the native printer name. If the call returns false,
            // strPrinterName keeps its default null and no message is shown.
            StringBuilder sb = new StringBuilder(256);
            if (GetPrinterName(sb))
            {
                strPrinterName = sb.ToString();
            }

        }

        /// <summary>
        /// 使用されているリソースに後始末をします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization. The base Form then disposes itself and its child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Interface));
            this.SettingButton = new System.Windows.Forms.Button();
            this.SettingLabel = new System.Windows.Forms.Label();
            this.RegisterLogoButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.TestPrintButton = new System.Windows.Forms.Button();
            this.ExportButton = new System.Windows.Forms.Button();
            this.ImportButton = new System.Windows.Forms.Button();
            this.LogoLabel = new System.Windows.Forms.Label();
            this.checkBoxStartDoc = new System.Windows.Forms.CheckBox();
            this.checkBoxEndDoc = new System.Windows.Forms.CheckBox();
            this.textBoxStartDoc = new System.Windows.Forms.TextBox();
            this.textBoxEndDoc = new System.Windows.Forms.TextBox();
            this.textBoxStartPage = new System.Windows.Forms.TextBox();
            this.checkBoxStartPage = new System.Windows.Forms.CheckBox();
            this.textBoxEndPage = new System.Windows.Forms.TextBox();
            this.checkBoxEndPage = new System.Windows.Forms.CheckBox();
            this.DirectCommandGroup = new System.Windows.Forms.GroupBox();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.ConfigurationGroup = new System.Windows.Forms.GroupBox();
            this.DeleteLogoButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.RegisterBottomLogoButton = new System.Windows.Forms.Button();
            this.DeleteBottomLogoButton = new System.Windows.Forms.Button();
            this.DirectCommandGroup.SuspendLayout();
            this.ConfigurationGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // SettingButton
            // 
            resources.ApplyResources(this.SettingButton, "SettingButton");
            this.SettingButton.Name = "SettingButton";
            this.SettingButton.UseVisualStyleBackColor = true;
            this.SettingButton.Click += new System.EventHandler(this.settingButton_Click);
            // 
            // SettingLabel
            // 
            resources.ApplyResources(this.SettingLabel, "SettingLabel");
            this.SettingLabel.Name = "SettingLabel";
            // 
            // RegisterLogoButton
            // 
            resources.ApplyResources(this.RegisterLogoButton, "RegisterLogoButton");
            this.RegisterLogoButton.Name = "RegisterLogoButton";
            this.RegisterLogoButton.UseVisualStyleBackColor = true;
            this.RegisterLogoButton.Click += new System.EventHandler(this.logoButton_Click);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // TestPrintButton
            // 
            resources.ApplyResources(this.TestPrintButton, "TestPrintButton");
            this.TestPrintButton.Name = "TestPrintButton";
            this.TestPrintButton.UseVisualStyleBackColor = true;
            this.TestPrintButton.Click += new System.EventHandler(this.testPrintButton_Click);
            // 
            // ExportButton
            // 
            resources.ApplyResources(this.ExportButton, "ExportButton");
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // ImportButton
            // 
            resources.ApplyResources(this.ImportButton, "ImportButton");
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // LogoLabel
            // 
            resources.ApplyResources(this.LogoLabel, "LogoLabel");
            this.LogoLabel.Name = "LogoLabel";
            // 
            // checkBoxStartDoc
            // 
            resources.ApplyResources(this.checkBoxStartDoc, "checkBoxStartDoc");
            this.checkBoxStartDoc.Name = "checkBoxStartDoc";
            this.checkBoxStartDoc.UseVisualStyleBackColor = true;
            this.checkBoxStartDoc.CheckedChanged += new System.EventHandler(this.checkBoxStartDoc_CheckedChanged);
            // 
            // checkBoxEndDoc
            // 
            resources.ApplyResources(this.checkBoxEndDoc, "checkBoxEndDoc");
            this.checkBoxEndDoc.Name = "checkBoxEndDoc";
            this.checkBoxEndDoc.UseVisualStyleBackColor = true;
            this.checkBoxEndDoc.CheckedChanged += new System.EventHandler(this.checkBoxEndDoc_CheckedChanged);
            // 
            // textBoxStartDoc
            // 
            resources.ApplyResources(this.textBoxStartDoc, "textBoxStartDoc");
            this.textBoxStartDoc.Name = "textBoxStartDoc";
            this.textBoxStartDoc.TextChanged += new System.EventHandler(this.textBoxStartDoc_TextChanged);
            // 
            // textBoxEndDoc
            // 
            resources.ApplyResources(this.textBoxEndDoc, "textBoxEndDoc");
            this.textBoxEndDoc.Name = "textBoxEndDoc";
            this.textBoxEndDoc.TextChanged += new System.EventHandler(this.textBoxEndDoc_TextChanged);
            // 
            // textBoxStartPage
            // 
            resources.ApplyResources(this.textBoxStartPage, "textBoxStartPage");
            this.textBoxStartPage.Name = "textBoxStartPage";
            this.textBoxStartPage.TextChanged += new System.EventHandler(this.textBoxStartPage_TextChanged);
            // 
            // checkBoxStartPage
            // 
            resources.ApplyResources(this.checkBoxStartPage, "checkBoxStartPage");
            this.checkBoxStartPage.Name = "checkBoxStartPage";
            this.checkBoxStartPage.UseVisualStyleBackColor = true;
            this.checkBoxStartPage.CheckedChanged += new System.EventHandler(this.checkBoxStartPage_CheckedChanged);
            // 
            // textBoxEndPage
            // 
            resources.ApplyResources(this.textBoxEndPage, "textBoxEndPage");
            this.textBoxEndPage.Name = "textBoxEndPage";
            this.textBoxEndPage.TextChanged += new System.EventHandler(this.textBoxEndPage_TextChanged);
            // 
            // checkBoxEndPage
            // 
            resources.ApplyResources(this.checkBoxEndPage, "checkBoxEndPage");
            this.checkBoxEndPage.Name = "checkBoxEndPage";
            this.checkBoxEndPage.UseVisualStyleBackColor = true;
            this.checkBoxEndPage.CheckedChanged += new System.EventHandler(this.checkBoxEndPage_CheckedChanged);
            // 
            // DirectCommandGroup
            // 
            resources.ApplyResources(this.DirectCommandGroup, "DirectCommandGroup");
            this.DirectCommandGroup.BackColor = System.Drawing.SystemColors.Control;
            this.DirectCommandGroup.Controls.Add(this.ApplyButton);
            this.DirectCommandGroup.Controls.Add(this.checkBoxStartDoc);
            this.DirectCommandGroup.Controls.Add(this.textBoxEndPage);
            this.DirectCommandGroup.Controls.Add(this.checkBoxEndDoc);
            this.DirectCommandGroup.Controls.Add(this.checkBoxEndPage);
            this.DirectCommandGroup.Controls.Add(this.textBoxStartDoc);
            this.DirectCommandGroup.Controls.Add(this.textBoxStartPage);
            this.DirectCommandGroup.Controls.Add(this.textBoxEndDoc);
            this.DirectCommandGroup.Controls.Add(this.checkBoxStartPage);
            this.DirectCommandGroup.Name = "DirectCommandGroup";
            this.DirectCommandGroup.TabStop = false;
            // 
            // ApplyButton
            // 
            resources.ApplyResources(this.ApplyButton, "ApplyButton");
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ConfigurationGroup
            // 
            resources.ApplyResources(this.ConfigurationGroup, "ConfigurationGroup");
            this.ConfigurationGroup.BackColor = System.Drawing.SystemColors.Control;
            this.ConfigurationGroup.Controls.Add(this.ImportButton);
            this.ConfigurationGroup.Controls.Add(this.ExportButton);
            this.ConfigurationGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ConfigurationGroup.Name = "ConfigurationGroup";
            this.ConfigurationGroup.TabStop = false;
            // 
            // DeleteLogoButton
            // 
            resources.ApplyResources(this.DeleteLogoButton, "DeleteLogoButton");
            this.DeleteLogoButton.Name = "DeleteLogoButton";
            this.DeleteLogoButton.UseVisualStyleBackColor = true;
            this.DeleteLogoButton.Click += new System.EventHandler(this.DeleteLogoButton_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // RegisterBottomLogoButton
            // 
            resources.ApplyResources(this.RegisterBottomLogoButton, "RegisterBottomLogoButton");
            this.RegisterBottomLogoButton.Name = "RegisterBottomLogoButton";
            this.RegisterBottomLogoButton.UseVisualStyleBackColor = true;
            this.RegisterBottomLogoButton.Click += new System.EventHandler(this.RegisterBottomLogoButton_Click);
            // 
            // DeleteBottomLogoButton
            // 
            resources.ApplyResources(this.DeleteBottomLogoButton, "DeleteBottomLogoButton");
            this.DeleteBottomLogoButton.Name = "DeleteBottomLogoButton";
            this.DeleteBottomLogoButton.UseVisualStyleBackColor = true;
            this.DeleteBottomLogoButton.Click += new System.EventHandler(this.DeleteBottomLogoButton_Click);
            // 
            // Interface
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.DeleteBottomLogoButton);
            this.Controls.Add(this.RegisterBottomLogoButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DeleteLogoButton);
            this.Controls.Add(this.ConfigurationGroup);
            this.Controls.Add(this.DirectCommandGroup);
            this.Controls.Add(this.LogoLabel);
            this.Controls.Add(this.TestPrintButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.RegisterLogoButton);
            this.Controls.Add(this.SettingLabel);
            this.Controls.Add(this.SettingButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Interface";
            this.ShowIcon = false;
            this.DirectCommandGroup.ResumeLayout(false);
            this.DirectCommandGroup.PerformLayout();
            this.ConfigurationGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
