// Stand-in for the vendor framework's progress notification (not the real library).
using System;

namespace Intuit.Ctg.Map.UI
{
    /// <summary>Status-bar progress: a prompt, and either increments or completion.</summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string id, string prompt)
        {
            Prompt = prompt;
        }

        public ProgressEventArgs(string id, string prompt, bool complete)
            : this(id, prompt)
        {
            Complete = complete;
        }

        public ProgressEventArgs(string id, string prompt, int currentIncrement, int totalIncrements)
            : this(id, prompt)
        {
            CurrentIncrement = currentIncrement;
            TotalIncrements = totalIncrements;
        }

        public string Prompt { get; }

        public bool Complete { get; set; }

        public int CurrentIncrement { get; }

        public int TotalIncrements { get; }
    }
}
