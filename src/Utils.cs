/*
 * Shared helpers: a system DPI read once and cached, pixel scaling by it, the per-user application
 * data path with folders created on demand, and registry readers that fall back to a default.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace CalneZa
{
    class Utils
    {
        /// <summary>
        /// Zero means not yet read; the first DPI access fills it.
        /// </summary>
        private static int dpi = 0;
        public static int DPI
        {
            get
            {
                if (dpi == 0)
                {
                    dpi = WinAPI.GetSystemDpi();
                }
                return dpi;
            }
        }
        internal static int GetDPISize(int source)
        {
            if (DPI == 96) return source;

            // Scales by DPI/96; at 120 DPI a size of 16 becomes 20, and at 144 DPI 10 becomes 15.
            return (int)Math.Round((source * (DPI / 96.0F)));
        }
        /// <summary>
        /// Joins subFolders under the application data folder, creates the path if missing and
        /// returns it with a trailing separator, e.g. ("A", "Logs") gives "...\A\Logs\".
        /// </summary>
        internal static string GetUserDataLocation(params string[] subFolders)
        {
            string s = Path.DirectorySeparatorChar.ToString();
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (subFolders != null && subFolders.Length > 0)
            {
                dir = dir + s + string.Join(s, subFolders);
            }

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir + s;
        }

        internal static bool RegGetValue(RegistryKey key, string valueName, bool defValue)
        {
            bool result = defValue;
            object value = key.GetValue(valueName);
            // Only integer values count: positive is true, zero or negative false; a missing or
            // non-integer value returns defValue.
            if (value is int)
            {
                result = (int)value > 0;
            }
            return result;
        }
        internal static int RegGetValue(RegistryKey key, string valueName, int defValue)
        {
            int result = defValue;
            object value = key.GetValue(valueName);
            if (value is int)
            {
                result = (int)value;
            }
            return result;
        }
        internal static string RegGetValue(RegistryKey key, string valueName, string defValue)
        {
            object value = key.GetValue(valueName);
            if (value == null) return defValue;

            string result = Convert.ToString(value);
            // Any value type is converted to text, and an empty result also falls back to
            // defValue.
            if (result.Length == 0) result = defValue;
            return result;
        }
    }
}
