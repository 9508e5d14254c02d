// Stand-in for the vendor framework's Win32 wrappers (not the real library).
using System;
using System.IO;
using System.Runtime.InteropServices;
using Intuit.Ctg.Map.Win32.NativeTypes;

namespace Intuit.Ctg.Map.Win32
{
    public static class NativeMethods
    {
        /// <summary>
        /// Managed INI reader with the Win32 contract: copies the value of [section] key (or the
        /// default) into the caller's buffer string, at most size - 1 characters followed by a
        /// NUL when there is room, and returns the number of characters copied.
        /// </summary>
        public static unsafe int GetPrivateProfileString(string section, string key, string defaultValue, string returnedString, int size, string fileName)
        {
            string value = ReadIni(section, key, fileName) ?? defaultValue ?? string.Empty;
            int room = Math.Min(size, returnedString == null ? 0 : returnedString.Length);
            if (room <= 0)
            {
                return 0;
            }
            int count = Math.Min(value.Length, room - 1);
            fixed (char* buffer = returnedString)
            {
                for (int i = 0; i < count; i++)
                {
                    buffer[i] = value[i];
                }
                buffer[count] = '\0';
            }
            return count;
        }

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);

        private static string ReadIni(string section, string key, string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return null;
            }
            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (inSection && equals > 0 && !line.StartsWith(";")
                    && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    string value = line.Substring(equals + 1).Trim();
                    if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    return value;
                }
            }
            return null;
        }
    }
}

namespace Intuit.Ctg.Map.Win32.NativeTypes
{
    /// <summary>ShowWindow nCmdShow values.</summary>
    public enum WindowShowStyle
    {
        Restore = 9
    }
}
