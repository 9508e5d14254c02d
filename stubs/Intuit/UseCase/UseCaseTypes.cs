// Stand-in for the host's use-case layer shared types (not the real library).
using System;
using Intuit.Ctg.Wte.Service.TaxDataModel;

namespace Intuit.Ctg.Wte.UseCase
{
    /// <summary>Which main-window layout shows the return.</summary>
    public enum DisplayTaxReturnMode
    {
        NoTaxReturn = 0,
        TRM,
        InterviewMode,
        FormsMode,
        InterviewFormsMode,
        Online
    }

    /// <summary>"OpenTaxReturn" payload: no argument asks the user; else a file path or a recovery context.</summary>
    public class OpenTaxReturnEventArgs : EventArgs
    {
        public OpenTaxReturnEventArgs()
        {
        }

        public OpenTaxReturnEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public OpenTaxReturnEventArgs(RecoveredTaxReturnProjectContext recovery)
        {
            Recovery = recovery;
        }

        internal string FileName { get; private set; }

        internal RecoveredTaxReturnProjectContext Recovery { get; private set; }
    }
}
