// Stand-in for the native tax engine's interop layer (not the real library); it computes no taxes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Kernel.Config;

namespace IntuitTaxInterop
{
    public delegate void AppClosedHandler();

    public delegate bool AppClosingHandler();

    public delegate bool CloseTaxReturnHandler();

    public delegate bool CmdMsgHandler(int id, int code);

    public delegate bool NewTaxReturnHandler(string formSetTemplate);

    public delegate bool OpenTaxReturnHandler(string fileName);

    public delegate void ProgressHandler(string prompt, int currentIncrement, int totalIncrement);

    public delegate bool SaveTaxReturnHandler(bool saveAs);

    /// <summary>The engine's own command messages to the host (WM_APP + n), delivered through OnCmdMsg.</summary>
    public enum AppCodes
    {
        APP_CMD_MSG_EXIT = 0x8001,
        APP_CMD_MSG_SESSION_DATA_RECEIVED = 0x8002
    }

    /// <summary>Windows message ids.</summary>
    public enum MessageIDs
    {
        WM_COMMAND = 0x0111
    }

    /// <summary>
    /// The engine bridge: logs and records every call and posted command id. Posted commands are
    /// handled on the next DoIdle, as a posted message would be: the host gets each first through
    /// OnCmdMsg; the engine then runs its own (reporting progress), or calls back for its file
    /// commands. The tax debug window shows the record and offers the engine's own file commands.
    /// </summary>
    public class AppManager
    {
        private const int FileNew = 0xE100;
        private const int FileOpen = 0xE101;
        private const int FileClose = 0xE102;
        private const int FileSave = 0xE103;
        private const int FileSaveAs = 0xE104;
        private const int CrashInBackground = 12254;

        private static readonly AppManager myInstance = new AppManager();

        private static readonly Dictionary<int, string> myCommandNames = new Dictionary<int, string>
        {
            { 10020, "Tax Summary" }, { 10021, "Final Review" }, { 10024, "Tax History" }, { 10035, "Print Test Page" },
            { 10055, "Import from TurboTax Estimated Taxes" }, { 11400, "Internet Connection Setup" },
            { 12081, "File Electronically" }, { 12082, "Check Electronic Filing Status" }, { 12088, "Print Electronic Filing Forms" },
            { 12089, "Print Electronic Filing Postmark" }, { 12090, "Electronic Filing Customer Service Messages" },
            { 12091, "Electronic Filing Status History" }, { 12092, "Alternate Electronic Filing Status" },
            { CrashInBackground, "Crash in Background" }, { 20032, "Save to PDF" }, { 22300, "Import" },
            { 22526, "Import from Accounting Software" }, { 22527, "Import from Financial Partner" },
            { 22528, "Import from ItsDeductible Online" },
            { FileNew, "New Tax Return" }, { FileOpen, "Open Tax Return" }, { FileClose, "Close Tax Return" },
            { FileSave, "Save Tax Return" }, { FileSaveAs, "Save Tax Return As" },
            { (int)AppCodes.APP_CMD_MSG_EXIT, "Exit" }, { (int)AppCodes.APP_CMD_MSG_SESSION_DATA_RECEIVED, "Session Data Received" }
        };

        private readonly Queue<int> myPosted = new Queue<int>();
        private readonly List<string> myRecord = new List<string>();
        private Form myMainWindow;
        private Form myDebugWindow;
        private ListBox myDebugList;
        private bool myDebugWindowEnabled = true;
        private bool myHandling;

        private AppManager()
        {
        }

        public event CmdMsgHandler OnCmdMsg;

        public event ProgressHandler OnProgress;

        public event AppClosingHandler OnAppClosing;

        public event AppClosedHandler OnAppClosed;

        public event SaveTaxReturnHandler OnSaveTaxReturnHandler;

        public event NewTaxReturnHandler OnNewTaxReturnHandler;

        public event OpenTaxReturnHandler OnOpenTaxReturnHandler;

        public event CloseTaxReturnHandler OnCloseTaxReturnHandler;

        public static AppManager Instance()
        {
            return myInstance;
        }

        public void SetMainWindow(Form mainWindow)
        {
            myMainWindow = mainWindow;
            Record("SetMainWindow " + (mainWindow == null ? "null" : mainWindow.GetType().Name));
        }

        /// <summary>Queues a command id; it is handled on the next DoIdle.</summary>
        public void PostCommandMessage(uint commandId)
        {
            Record("PostCommandMessage " + commandId + " (" + NameOf((int)commandId) + ")");
            myPosted.Enqueue((int)commandId);
        }

        /// <summary>Handles the posted commands (called whenever the host's message loop is idle).</summary>
        public void DoIdle()
        {
            if (myHandling)
            {
                return;
            }
            myHandling = true;
            try
            {
                while (myPosted.Count > 0)
                {
                    Handle(myPosted.Dequeue());
                }
            }
            finally
            {
                myHandling = false;
            }
        }

        /// <summary>Legacy App: restarts the engine's application part.</summary>
        public void StartApp()
        {
            Record("StartApp");
            Progress("Starting the tax engine");
        }

        public void UpdateCurrentProductVariant()
        {
            string edition = ConfigManager.GetString(ConfigConst.ProductAttributes, "Edition", string.Empty);
            string product = ConfigManager.GetString(ConfigConst.ProductAttributes, "Product", string.Empty);
            Record("UpdateCurrentProductVariant: " + edition + " " + product);
        }

        public void EnableTaxDebugWindow(bool enable)
        {
            Record("EnableTaxDebugWindow " + enable);
            myDebugWindowEnabled = enable;
            if (!enable && myDebugWindow != null)
            {
                myDebugWindow.Close();
            }
        }

        /// <summary>Shows the engine's debug window (the call record and the engine's own file commands) when enabled.</summary>
        public void ShowTaxDebugWindow()
        {
            Record("ShowTaxDebugWindow" + (myDebugWindowEnabled ? string.Empty : " (disabled)"));
            if (!myDebugWindowEnabled)
            {
                return;
            }
            if (myDebugWindow == null || myDebugWindow.IsDisposed)
            {
                myDebugWindow = CreateDebugWindow();
            }
            myDebugWindow.Show(myMainWindow);
            myDebugWindow.Activate();
        }

        /// <summary>The engine fails as an unmanaged fault would surface: an SEHException on the calling thread.</summary>
        public void CrashUnmanagedApplication()
        {
            Record("CrashUnmanagedApplication");
            throw new SEHException("The tax engine crashed (requested from the Debug menu).");
        }

        /// <summary>Asks the host (OnAppClosing) and, when it agrees, closes the engine and tells it (OnAppClosed).</summary>
        public void CloseApp()
        {
            Record("CloseApp");
            bool mayClose = OnAppClosing == null || OnAppClosing.GetInvocationList().Cast<AppClosingHandler>().All(h => h());
            Record("CloseApp: host " + (mayClose ? "agrees" : "refuses"));
            if (mayClose)
            {
                OnAppClosed?.Invoke();
            }
        }

        /// <summary>Shuts the engine down: drops queued commands and the host's callbacks, closes the debug window.</summary>
        public void Dispose()
        {
            Record("Dispose");
            myPosted.Clear();
            OnCmdMsg = null;
            OnProgress = null;
            OnAppClosing = null;
            OnAppClosed = null;
            OnSaveTaxReturnHandler = null;
            OnNewTaxReturnHandler = null;
            OnOpenTaxReturnHandler = null;
            OnCloseTaxReturnHandler = null;
            if (myDebugWindow != null && !myDebugWindow.IsDisposed)
            {
                myDebugWindow.Close();
            }
            myMainWindow = null;
        }

        private void Handle(int id)
        {
            bool handled = OnCmdMsg != null && OnCmdMsg(id, 0);
            Record("Command " + id + " (" + NameOf(id) + ") " + (handled ? "handled by the host" : "handled by the engine"));
            if (handled || Enum.IsDefined(typeof(AppCodes), id))
            {
                return;
            }
            switch (id)
            {
                case FileNew:
                    Record("OnNewTaxReturnHandler: " + (OnNewTaxReturnHandler != null && OnNewTaxReturnHandler(string.Empty)));
                    break;
                case FileOpen:
                    Record("OnOpenTaxReturnHandler: " + (OnOpenTaxReturnHandler != null && OnOpenTaxReturnHandler(null)));
                    break;
                case FileClose:
                    Record("OnCloseTaxReturnHandler: " + (OnCloseTaxReturnHandler != null && OnCloseTaxReturnHandler()));
                    break;
                case FileSave:
                case FileSaveAs:
                    Record("OnSaveTaxReturnHandler: " + (OnSaveTaxReturnHandler != null && OnSaveTaxReturnHandler(id == FileSaveAs)));
                    break;
                case CrashInBackground:
                    new Thread(() => { throw new SEHException("The tax engine crashed on a background thread (requested from the Debug menu)."); }) { IsBackground = true }.Start();
                    break;
                default:
                    Progress(NameOf(id));
                    break;
            }
        }

        /// <summary>Reports a short run of the engine through OnProgress, ending with an empty prompt.</summary>
        private void Progress(string task)
        {
            for (int step = 1; step <= 3; step++)
            {
                OnProgress?.Invoke(task + "...", step, 3);
            }
            OnProgress?.Invoke(string.Empty, 0, 0);
            Record(task + ": done (the stand-in engine has no window for it)");
        }

        private static string NameOf(int id)
        {
            string name;
            return myCommandNames.TryGetValue(id, out name) ? name : "unknown command";
        }

        private void Record(string entry)
        {
            Logger.Instance().Info("TaxEngine: " + entry);
            myRecord.Add(DateTime.Now.ToString("HH:mm:ss ") + entry);
            if (myDebugList != null && !myDebugList.IsDisposed)
            {
                myDebugList.Items.Add(myRecord[myRecord.Count - 1]);
                myDebugList.TopIndex = myDebugList.Items.Count - 1;
            }
        }

        private Form CreateDebugWindow()
        {
            Form window = new Form { Text = "Tax Debug Window", Width = 520, Height = 380, ShowInTaskbar = false };
            myDebugList = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            myDebugList.Items.AddRange(myRecord.Cast<object>().ToArray());
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 72 };
            foreach (int id in new[] { FileNew, FileOpen, FileSave, FileSaveAs, FileClose, (int)AppCodes.APP_CMD_MSG_SESSION_DATA_RECEIVED, (int)AppCodes.APP_CMD_MSG_EXIT })
            {
                int command = id;
                Button button = new Button { Text = NameOf(id), AutoSize = true };
                button.Click += delegate { PostCommandMessage((uint)command); };
                buttons.Controls.Add(button);
            }
            window.Controls.Add(myDebugList);
            window.Controls.Add(buttons);
            window.FormClosed += delegate { myDebugList = null; };
            return window;
        }
    }
}
