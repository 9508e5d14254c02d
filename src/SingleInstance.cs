using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Base.Config;
using Intuit.Ctg.Map.Win32;
using Intuit.Ctg.Map.Win32.NativeTypes;
using System;
using System.Diagnostics;
using System.IO;

namespace TurboTax
{
    /// <summary>
    /// SingleInstance class that can activate the first instance and clean up itself. 
    /// </summary>
    internal static class SingleInstance
    {
        public enum SingleInstanceStates
        {
            NotRunning,
            RunningAsSameUser,
            RunningAsDifferentUser
        }

        /// <summary>
        /// Attempts to find a first instance of a start-up app (i.e running the same process as itself).
        /// If a first instance was found, it will activate that first instance.
        /// </summary>
        /// <returns>Whether an original instance is running, and as which user.</returns>
        public static SingleInstanceStates ActivateOriginalInstance()
        {
            // Get a reference to our current process and various properties of it - we'll use it to compare to all other processes to see if we find a matching one.
            Process thisProc = Process.GetCurrentProcess();
            string thisProcName = thisProc.ProcessName;
            string thisProcPath = Path.GetDirectoryName(thisProc.MainModule.FileName);

            // Loop through all processes currently active and find one matching the current one (but has another process ID) 
            foreach (Process proc in Process.GetProcesses())
            {
                // Make sure its not our process (due to the same process name)
                if (proc.Id != thisProc.Id)
                {
                    // If the process names match, then we found a match
                    if (thisProcName == ProcessNameOf(proc))
                    {
                        // Since this is an interesting block, explain what's going one.
                        // 1. The two process paths must be the same - a process of the same name can be running on another folder which can be a different version (update).
                        // 2. If we could not access the remote process, its still possible that we are running under different user and the other application instance is also running using same user.
                        // Both are taken care of in a generic way, that is, if there is a process with a different path or can't access it, we'll assume its a different instance and allow startup.
                        string procPath;
                        try
                        {
                            procPath = Path.GetDirectoryName(proc.MainModule.FileName);
                        }
                        catch (System.ComponentModel.Win32Exception e)
                        {
                            Logger.Instance().Error(e);
                            Logger.Instance().Info("SingleInstance.ActivateOriginalInstance assuming that we are already running as another user");
                            return SingleInstanceStates.RunningAsDifferentUser;
                        }
                        catch (InvalidOperationException)
                        {
                            // The process has exited since it was listed, so it is no other instance.
                            continue;
                        }

                        if (thisProcPath == procPath)
                        {
                            // Originals process main window handle is used with SetForeGroundWindow and ShowWindow API functions to show application main window again.
                            if (proc.MainWindowHandle != IntPtr.Zero)
                            {
                                NativeMethods.SetForegroundWindow(proc.MainWindowHandle);
                                NativeMethods.ShowWindow(proc.MainWindowHandle, WindowShowStyle.Restore);
                            }

                            return SingleInstanceStates.RunningAsSameUser;
                        }
                    }
                }
            }

            return SingleInstanceStates.NotRunning;
        }

        /// <summary>
        /// The name a process runs under. Mono names another Mono process after the runtime, so the
        /// program it runs is read from its command line.
        /// </summary>
        private static string ProcessNameOf(Process proc)
        {
            try
            {
                string commandLine = "/proc/" + proc.Id + "/cmdline";
                if (proc.ProcessName.StartsWith("mono") && File.Exists(commandLine))
                {
                    foreach (string arg in File.ReadAllText(commandLine).Split('\0'))
                    {
                        if (arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                        {
                            return Path.GetFileNameWithoutExtension(arg);
                        }
                    }
                }
                return proc.ProcessName;
            }
            catch (Exception e) when (e is InvalidOperationException || e is IOException)
            {
                // The process has exited since it was listed, so it has no name to match.
                return string.Empty;
            }
        }
    }
}
