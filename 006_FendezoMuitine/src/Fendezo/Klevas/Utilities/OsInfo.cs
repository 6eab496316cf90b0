using System;

namespace Fendezo.Klevas.Utilities
{
    /// <summary>
    /// The operating system the program runs on.
    /// </summary>
    public static class OsInfo
    {
        /// <summary>
        /// A short name of the Windows version ("XP", "Vista", "W7", "W8", "W8.1", "W10"); on other
        /// systems the platform's name.
        /// </summary>
        public static string ShortName
        {
            get
            {
                var os = Environment.OSVersion;
                if (os.Platform != PlatformID.Win32NT) return os.Platform.ToString();

                var version = os.Version;
                if (version.Major == 5) return "XP";
                if (version.Major == 6)
                {
                    switch (version.Minor)
                    {
                        case 0: return "Vista";
                        case 1: return "W7";
                        case 2: return "W8";
                        default: return "W8.1";
                    }
                }
                return "W" + version.Major;
            }
        }
    }
}
