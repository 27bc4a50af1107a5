/*
 * Deletes the top logo, the bottom logo and the settings file from the logo folder, skipping any
 * that are absent, and shows a translated error message if a deletion throws.
 */
using System;
using System.IO;
using System.Windows.Forms;
using UtilityApplication.resource.lang;

namespace UtilityApplication {

    /// <summary>
    ///  Command :: Format.cs :: <br/>
    /// </summary>
    class Format {

        public Format() {
        }

        public void Execute() {
            try {
                string[] fileNames = new string[] {
                    Constants.logoFilePath + Constants.logoFileName,
                    Constants.logoFilePath + Constants.logoBottomFileName,
                    Constants.logoFilePath + Constants.settingFileName,
                };
                foreach (var removeFileName in fileNames) {
                    // The existence check lets a missing file pass silently, so only a failed
                    // delete reaches the catch.
                    if (File.Exists(removeFileName)) {
                        File.Delete(removeFileName);
                    }
                }

            } catch (Exception) {
                // An exception ends the loop, so files after the failing one are left in place.
                MessageBox.Show("RemoveLogoButton.cs -> " + Translate.TranslationMessage["Failed to delete the file."]);
            }
        }
    }
}
