using System;

namespace UtilityApplication {
    static class Constants {

        /// <summary>
        /// LogoFileName
        /// </summary>
        public const string logoFileName = "Logo.bmp";
        public const string logoBottomFileName = "BottomLogo.bmp";

        /// <summary>
        /// 画像サイズ規定値(横576固定)
        /// </summary>
        public const int logoWidthMax = 576;
        public const int logoHeightMax = 10000;

        /// <summary>
        /// Reads %APPDATA%; if it is unset the paths below start with a bare directory separator.
        /// </summary>
        private static string dataPath = Environment.GetEnvironmentVariable("appdata");
        /// <summary>
        /// Folder paths end in a directory separator (a backslash on Windows) because callers
        /// append file names by plain concatenation.
        /// </summary>
        public static string logoFilePath = dataPath + @"\QualeNix\CEIP-63GUSL000\Logo\".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        public static string zipFilePath = dataPath + @"\QualeNix\CEIP-63GUSL000\".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        public static string tempFilePath = dataPath + @"\QualeNix\CEIP-63GUSL000\temp\".Replace('\\', System.IO.Path.DirectorySeparatorChar);

        /// <summary>
        /// Ini
        /// </summary>
        public const string settingFileName = "Setting.ini";

        /// <summary>
        /// Zip
        /// </summary>
        public const string defaultZipFileName = "CEIP-63GUSL000Setting.zip";

        /// <summary>
        /// レジストリ
        /// </summary>
        public const string regSubkeyUserCmd = @"Software\OLEforRetail\ServiceOPOS\POSPrinter\CEIP-63GUSL000";
        public const string regEntryStartDoc = "StartDocCmd";
        public const string regEntryEndDoc = "EndDocCmd";
        public const string regEntryStartPage = "StartPageCmd";
        public const string regEntryEndPage = "EndPageCmd";
        public const string regEntryLogoPath = "LogoFilePath";
        public const string regEntryBottomLogoPath = "BottomLogoFilePath";

        /// <summary>
        /// Maximum size of a command registry value.
        /// </summary>
        public const int regCmdMaxSize = 1024;
    }
}
