// Stand-in for the host's interview, outline, forms, print and QuickBooks-import service types (not the real library).
using System;
using System.Collections.Generic;

namespace Intuit.Ctg.Wte.Service.Interview
{
    /// <summary>Interview navigation: whether the new screen is the interview, and its Live Community tags.</summary>
    public class NavigationChangeEventArgs : EventArgs
    {
        public bool IsInterview { get; set; }

        public string LiveCommunityTags { get; set; }
    }

    /// <summary>Navigation inside the EasyStep interview.</summary>
    public class EZStepChangeEventArgs : NavigationChangeEventArgs
    {
        public string TopicId { get; set; }

        public string EntryPointId { get; set; }

        public string DialogId { get; set; }
    }

    /// <summary>Interview engine; raises Navigated on every screen change.</summary>
    public interface IInterview
    {
        event EventHandler<NavigationChangeEventArgs> Navigated;
    }

    /// <summary>Node of the interview outline: a category, or an item with an identifier such as "EP_STATE".</summary>
    public class OutlineItem
    {
        public string CategoryName { get; set; }

        public string Identifier { get; set; }
    }
}

namespace Intuit.Ctg.Wte.Service.Outline
{
    /// <summary>Current position in the interview outline, innermost first.</summary>
    public interface IOutline
    {
        ICollection<Intuit.Ctg.Wte.Service.Interview.OutlineItem> CurrentItemHierarchy { get; }
    }
}

namespace Intuit.Ctg.Wte.Service.Forms
{
    /// <summary>Which form and field is shown.</summary>
    public class FormsDisplayEventArgs : EventArgs
    {
        public string FormID { get; set; }

        public string DisplayName { get; set; }

        public string FormCopyAddress { get; set; }

        public int FieldIndex { get; set; }

        public int ElementIndex { get; set; }
    }
}

namespace Intuit.Ctg.Wte.Service.Print
{
    /// <summary>Print-service metric; EventType is the metric name.</summary>
    public class FPSPrintMetricEventArgs : EventArgs
    {
        public string EventType { get; set; }

        public string PrintChoice { get; set; }

        public string Result { get; set; }

        public string PdfFileSize { get; set; }

        public string DataSize { get; set; }

        public string Duration { get; set; }
    }

    /// <summary>PDF print service; K1AttribValidationResult reads "formset:result~formset:result".</summary>
    public interface IPdfPrintService
    {
        string K1AttribValidationResult { get; }
    }
}

namespace Intuit.Ctg.Wte.Service.Import.QuickBooks
{
    public enum QBImportEventType
    {
        QBTLAScreenDisplayed = 0,
        QBBalanceScreenDisplayed = 1,
        QBImportSkipped = 2,
        QBUnassignedAccountsScreenDisplayed = 3,
        QBImportComplete = 4
    }

    /// <summary>QuickBooks-import metric payload.</summary>
    public class QBImportMetricEventArgs : EventArgs
    {
        private static readonly Dictionary<QBImportEventType, string> myNames = new Dictionary<QBImportEventType, string>
        {
            { QBImportEventType.QBTLAScreenDisplayed, "QBImport.TLAScreenDisplayed" },
            { QBImportEventType.QBBalanceScreenDisplayed, "QBImport.BalanceScreenDisplayed" },
            { QBImportEventType.QBImportSkipped, "QBImport.Skipped" },
            { QBImportEventType.QBUnassignedAccountsScreenDisplayed, "QBImport.UnassignedAccountsScreenDisplayed" },
            { QBImportEventType.QBImportComplete, "QBImport.Complete" }
        };

        /// <summary>Metric name of each event type.</summary>
        public static Dictionary<QBImportEventType, string> QBImportEventTypeNameMapping
        {
            get { return myNames; }
        }

        public QBImportEventType ImportEventType { get; set; }

        public string QBConnectStatus { get; set; }

        public string QBVersionInfo { get; set; }

        public bool SkippedImportFromTLAScreen { get; set; }

        public List<string> QBUnassignedAccountNames { get; set; }

        public string ImportCompleteStatus { get; set; }

        public bool BalanceSheetImported { get; set; }

        public List<string> ImportedAccountInfoList { get; set; }

        public List<string> ImportErrors { get; set; }
    }
}
