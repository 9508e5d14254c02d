// Stand-in for the vendor framework's UI-automation script runner (not the real library).
using System.Collections.Generic;
using System.IO;

namespace Intuit.Ctg.Map
{
    /// <summary>Loads an automation script: one command per line, blank lines and '#' comments skipped.</summary>
    public class AutomationDriver
    {
        private readonly List<string> myCommands = new List<string>();

        /// <summary>True when the loaded script holds at least one command.</summary>
        public bool HasCommand
        {
            get { return myCommands.Count > 0; }
        }

        /// <summary>Reads the script; an empty name or a missing file loads nothing.</summary>
        public void LoadScriptFromFile(string path)
        {
            myCommands.Clear();
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (!File.Exists(path))
            {
                Logger.Instance().Error("Automation script not found: " + path);
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string command = line.Trim();
                if (command.Length > 0 && !command.StartsWith("#"))
                {
                    myCommands.Add(command);
                }
            }
            Logger.Instance().Info("Automation script " + path + " loaded, " + myCommands.Count + " commands");
        }
    }
}
