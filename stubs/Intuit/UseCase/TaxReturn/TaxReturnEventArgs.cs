// Stand-in for the host's tax-return use-case payloads (not the real library).
using System;
using Intuit.Ctg.Wte.Service.TaxDataModel;

namespace Intuit.Ctg.Wte.UseCase.TaxReturn
{
    /// <summary>How a return came to be created or opened.</summary>
    public enum TaxReturnMode
    {
        New = 0,
        Open,
        AmendFromReadNewFile,
        ExtendFromReadNewFile
    }

    /// <summary>"NewTaxReturn" payload; optional formset template named by the engine.</summary>
    public class NewTaxReturnEventArgs : EventArgs
    {
        public NewTaxReturnEventArgs()
        {
        }

        public NewTaxReturnEventArgs(string formSetTemplate)
        {
            FormSetTemplate = formSetTemplate;
        }

        internal string FormSetTemplate { get; private set; }
    }

    /// <summary>"PrintTaxReturn" payload.</summary>
    public class PrintTaxReturnEventArgs : EventArgs
    {
    }

    /// <summary>"SaveTaxReturn" payload: Save, or Save As (always asks for a file).</summary>
    public class SaveTaxReturnEventArgs : EventArgs
    {
        public bool SaveAs { get; set; }
    }

    /// <summary>"CloseTaxReturn" payload; a null command result means the close may go ahead.</summary>
    public class TaxReturnClosingEventArgs : EventArgs
    {
    }

    /// <summary>"TaxReturnClosed" payload and argument of the controller's TaxReturnClosed event.</summary>
    public class TaxReturnClosedEventArgs : EventArgs
    {
        /// <summary>True when the return was closed because the program exits.</summary>
        public bool IsExitingApplication { get; internal set; }
    }

    /// <summary>A return was created or opened.</summary>
    public class TaxReturnCreatedEventArgs : EventArgs
    {
        internal TaxReturnCreatedEventArgs(TaxReturnProject project, TaxReturnMode mode, DisplayTaxReturnMode displayMode)
        {
            NewTaxReturn = project;
            Mode = mode;
            DisplayMode = displayMode;
        }

        public DisplayTaxReturnMode DisplayMode { get; private set; }

        public TaxReturnMode Mode { get; private set; }

        public TaxReturnProject NewTaxReturn { get; private set; }

        /// <summary>The formset (group template) the return uses.</summary>
        public string GroupTemplateId
        {
            get { return NewTaxReturn == null ? null : NewTaxReturn.FormsetId; }
        }
    }

    /// <summary>A return was saved.</summary>
    public class TaxReturnSavedEventArgs : EventArgs
    {
        public TaxReturnSavedEventArgs(TaxReturnProject taxReturn)
        {
            TaxReturn = taxReturn;
        }

        public TaxReturnProject TaxReturn { get; private set; }
    }

    /// <summary>A prior-year return was transferred into the active one.</summary>
    public class TaxReturnTransferEventArgs : EventArgs
    {
        internal TaxReturnTransferEventArgs(DisplayTaxReturnMode displayMode)
        {
            DisplayMode = displayMode;
        }

        public DisplayTaxReturnMode DisplayMode { get; private set; }
    }

    /// <summary>"TransferTaxReturn" payload.</summary>
    public class TransferTaxReturnEventArgs : EventArgs
    {
    }
}
