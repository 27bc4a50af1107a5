/*
 * Applies a temporary settings file. If the path on its second line exists, every line without
 * "Max" is written to the registry through RegistryUtil. If the path on its third line also
 * exists, the temp backup zip is copied out when notEqualRegIni returns true, and otherwise the
 * stored backup is deleted. The temp settings file is deleted last, and any failure shows a
 * translated message with the exception text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using UtilityApplication.resource.lang;

namespace UtilityApplication {

    /// <summary>
    ///  Command :: Install.cs :: <br/>
    /// </summary>
    class Install {

        public Install() {
        }

        public void Execute() {
            try {
                // With fewer than two lines, ini[1] throws before any registry write. With fewer
                // than three, ini[2] throws after the writes.
                string[] ini = File.ReadAllLines(Constants.tempFilePath + Constants.settingFileName);

                if (File.Exists(ini[1])) {
                    RegistryUtil regUtil = new RegistryUtil();

                    // レジストリ書き込み
                    // [StartDocCmd] ~ [BottomLogoFilePath]のうち
                    // [LogoWidthMax]・[LogoHeightMax]以外レジストリ書き込み
                    for (int i = 0; i < ini.Length; i++) {
                        // Lines containing "Max" anywhere are skipped, and the match is
                        // case-sensitive.
                        if (!ini[i].Contains("Max")) {
                            regUtil.IniRegWrite(ini[i]);
                        }
                    }

                    if (File.Exists(ini[2])) {
                        // レジストリからCmd読み出し、差分を見る
                        // 差分があれば上書き、なければバックアップファイル削除、関数終了
                        if (regUtil.notEqualRegIni()) {
                            if (File.Exists(Constants.zipFilePath + Constants.defaultZipFileName) == true) {
                                File.Delete(Constants.zipFilePath + Constants.defaultZipFileName);
                            }

                            // A backup left by an earlier install is overwritten.
                            File.Copy(Constants.tempFilePath + "bkup.zip", Constants.zipFilePath + "bkup.zip", true);
                        } else {
                            // 差分がなかったらバックアップファイルを削除
                            File.Delete(Constants.zipFilePath + "bkup.zip");
                        }
                    } else {
                        // backup用ファイル削除
                        File.Delete(Constants.zipFilePath + "bkup.zip");
                    }
                }

                // スプール設定ファイル削除
                File.Delete(Constants.tempFilePath + Constants.settingFileName);

            } catch (Exception ex) {
                // The temp settings file is deleted inside the try, so any earlier exception
                // leaves it in place.
                MessageBox.Show("InstallButton.cs -> " + Translate.TranslationMessage["Failed to set the option."]
                                + "\n" + ex.Message);
            }
        }
    }
}
