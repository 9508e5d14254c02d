// Stand-in for the vendor framework's operating-system facts (not the real library).
using System;
using System.Runtime.InteropServices;

namespace Intuit.Ctg.Map
{
    /// <summary>Operating-system version and memory sizes (bytes).</summary>
    public static class OSInfo
    {
        /// <summary>True on Windows Vista (NT 6.0).</summary>
        public static bool IsVista
        {
            get
            {
                Version version = Environment.OSVersion.Version;
                return Environment.OSVersion.Platform == PlatformID.Win32NT && version.Major == 6 && version.Minor == 0;
            }
        }

        public static string WindowsVersion
        {
            get { return Environment.OSVersion.VersionString; }
        }

        /// <summary>Installed memory in bytes (0 when unknown).</summary>
        public static ulong PhysicalMemory
        {
            get { return Query().ullTotalPhys; }
        }

        /// <summary>Free memory in bytes (0 when unknown).</summary>
        public static ulong AvailableMemory
        {
            get { return Query().ullAvailPhys; }
        }

        private static MemoryStatusEx Query()
        {
            MemoryStatusEx status = new MemoryStatusEx();
            status.dwLength = (uint)Marshal.SizeOf(typeof(MemoryStatusEx));
            try
            {
                if (!GlobalMemoryStatusEx(ref status))
                {
                    return new MemoryStatusEx();
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return new MemoryStatusEx();
            }
            return status;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GlobalMemoryStatusEx(ref MemoryStatusEx buffer);

        [StructLayout(LayoutKind.Sequential)]
        private struct MemoryStatusEx
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }
    }
}
