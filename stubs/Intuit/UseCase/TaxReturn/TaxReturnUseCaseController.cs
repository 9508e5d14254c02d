// Stand-in for the host's tax-return use-case controller (not the real library).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Map.UI.WinForm;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Spc.Foundations.Primary.Config;

namespace Intuit.Ctg.Wte.UseCase.TaxReturn
{
    /// <summary>
    /// Owns the active return: answers New/Open/Save/Close/Exit/Transfer/Print on the use-case command
    /// bus, keeps an autosave (&lt;ApplicationData&gt;/TurboTax/Autosave/autosave.txt: first line the
    /// return's file, empty when never saved, then the return) while a return is open, and keeps the
    /// recent-files list in the preferences.
    /// </summary>
    public class TaxReturnUseCaseController
    {
        private const string RecentFilesKey = "TurboTax.App.RecentFiles";
        private const int MaxRecentFiles = 4;
        private const string DefaultFormset = "Federal1040";
        private const string PriorYearField = "PriorYear";
        private const string ImportedField = "Imported";

        /// <summary>Shows a file dialog; tests may replace it.</summary>
        internal static Func<FileDialog, DialogResult> ShowFileDialog = d => d.ShowDialog();

        public TaxReturnUseCaseController()
        {
            Current = this;
            TaxReturnData.Active = null;
            UseCaseMeditor.CommandMediator.Subscribe(Commands.NewTaxReturn, (s, e) => New(e as NewTaxReturnEventArgs));
            UseCaseMeditor.CommandMediator.Subscribe(Commands.OpenTaxReturn, (s, e) => Open(e as OpenTaxReturnEventArgs));
            UseCaseMeditor.CommandMediator.Subscribe(Commands.SaveTaxReturn, (s, e) => Save(e is SaveTaxReturnEventArgs && ((SaveTaxReturnEventArgs)e).SaveAs));
            UseCaseMeditor.CommandMediator.Subscribe(Commands.CloseTaxReturn, (s, e) => Closing("close"));
            UseCaseMeditor.CommandMediator.Subscribe(Commands.TaxReturnClosed, (s, e) => CloseActive(false));
            UseCaseMeditor.CommandMediator.Subscribe(Commands.RequestExit, (s, e) => Closing("exit") ?? CloseActive(true));
            UseCaseMeditor.CommandMediator.Subscribe(Commands.TransferTaxReturn, (s, e) => Transfer());
            UseCaseMeditor.CommandMediator.Subscribe(Commands.PrintTaxReturn, (s, e) => Print());
            Logger.Instance().Info("TaxReturn: controller created");
        }

        public event EventHandler<TaxReturnCreatedEventArgs> TaxReturnCreated;

        public event EventHandler<TaxReturnTransferEventArgs> TaxReturnTransferred;

        public event EventHandler<TaxReturnSavedEventArgs> TaxReturnSaved;

        public event EventHandler<TaxReturnClosedEventArgs> TaxReturnClosed;

        /// <summary>The open return (Name: its file name without extension, empty until saved), or null.</summary>
        public TaxReturnProject ActiveTaxReturn { get; private set; }

        /// <summary>The controller the program created last.</summary>
        internal static TaxReturnUseCaseController Current { get; private set; }

        internal static string AutosavePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TurboTax", "Autosave", "autosave.txt"); }
        }

        /// <summary>The recent-files list from the preferences, most recent first.</summary>
        internal static List<string> RecentFiles
        {
            get
            {
                string value = ConfigManager.GetString(ConfigConst.WntaPreferences, RecentFilesKey, string.Empty);
                return value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        /// <summary>Fills the Recent File(s) item with the returns last opened or saved, each opening its return.</summary>
        public void UpdateRecentFilesMenuItem(IMenuItem menuItem, bool returnOpen)
        {
            List<string> files = RecentFiles;
            ToolStripMenuItemProxy proxy = menuItem as ToolStripMenuItemProxy;
            ToolStripMenuItem item = proxy == null ? null : proxy.Item as ToolStripMenuItem;
            if (item != null)
            {
                item.DropDownItems.Clear();
                for (int i = 0; i < files.Count; i++)
                {
                    string file = files[i];
                    item.DropDownItems.Add("&" + (i + 1) + " " + file).Click += delegate { OpenRecentFile(file); };
                }
            }
            menuItem.Visible = files.Count > 0;
            menuItem.Enabled = files.Count > 0;
            Logger.Instance().Info("TaxReturn: recent files listed: " + files.Count + (returnOpen ? " (a return is open)" : string.Empty));
        }

        /// <summary>Opens a return from the recent list (closing the open one first).</summary>
        internal void OpenRecentFile(string file)
        {
            Logger.Instance().Info("TaxReturn: recent file chosen: " + file);
            if (!File.Exists(file))
            {
                StoreRecentFiles(RecentFiles.Where(f => !SamePath(f, file)).ToList());
                UseCaseUi.Alert("The tax return " + file + " no longer exists and was removed from the recent files.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (Closing("open " + file) == null)
            {
                OpenFile(file);
            }
        }

        /// <summary>Enables Remove State/City Return when the open return names a state.</summary>
        public void CanRemoveGroupCopy(IMenuItem menuItem)
        {
            menuItem.Enabled = ActiveTaxReturn != null && States().Count > 0;
            Logger.Instance().Info("TaxReturn: remove state/city return " + (menuItem.Enabled ? "enabled" : "disabled"));
        }

        /// <summary>Removes a state (chosen when there are several) from the open return.</summary>
        public void DoRemoveGroupCopyHandler()
        {
            List<string> states = States();
            string state = states.Count > 1 ? UseCaseUi.Choose("Remove State Return", states) : states.FirstOrDefault();
            if (state == null)
            {
                Logger.Instance().Info("TaxReturn: no state return removed");
                return;
            }
            states.Remove(state);
            TaxReturnData.Active.Set(InterviewUseCaseController.StateTopic, string.Join(" ", states));
            Logger.Instance().Info("TaxReturn: state return " + state + " removed from " + Describe());
        }

        /// <summary>Password: asks for the new one twice (again after a mismatch) and keeps its salted hash with the return; an empty one removes it, Cancel changes nothing.</summary>
        public void ModifyCredentials()
        {
            Logger.Instance().Info("TaxReturn: password change asked for " + Describe());
            while (ActiveTaxReturn != null)
            {
                string password = UseCaseUi.AskPassword("New password for " + Describe() + " (empty for none):");
                string again = password == null ? null : UseCaseUi.AskPassword("Type the new password again:");
                if (again == null)
                {
                    Logger.Instance().Info("TaxReturn: password change cancelled");
                    return;
                }
                if (again == password)
                {
                    TaxReturnData.Active.SetPassword(password);
                    Logger.Instance().Info("TaxReturn: password " + (password.Length == 0 ? "removed from " : "set for ") + Describe());
                    return;
                }
                UseCaseUi.Alert("The two passwords differ; type the new password again.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>Removes the data transferred from a prior-year return, after asking.</summary>
        public void ShowRemoveImportDataView()
        {
            TaxReturnData data = TaxReturnData.Active;
            string source = data == null ? string.Empty : data.Get(PriorYearField);
            Logger.Instance().Info("TaxReturn: remove imported data asked for " + Describe() + (source.Length == 0 ? " (none)" : " (from " + source + ")"));
            if (data == null)
            {
                return;
            }
            if (source.Length == 0)
            {
                UseCaseUi.Alert("This tax return has no imported data.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (UseCaseUi.Alert("Remove the data imported from " + source + "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (string name in data.Get(ImportedField).Split('|'))
                {
                    data.Set(name, string.Empty);
                }
                data.Set(ImportedField, string.Empty);
                data.Set(PriorYearField, string.Empty);
                Logger.Instance().Info("TaxReturn: imported data from " + source + " removed");
            }
        }

        private object New(NewTaxReturnEventArgs args)
        {
            string formset = args != null && !string.IsNullOrEmpty(args.FormSetTemplate) ? args.FormSetTemplate : DefaultFormset;
            Logger.Instance().Info("TaxReturn: new return, formset " + formset);
            CloseActive(false);
            Activate(new TaxReturnData(formset), TaxReturnMode.New);
            return null;
        }

        private object Open(OpenTaxReturnEventArgs args)
        {
            if (args != null && args.Recovery != null)
            {
                Recover(args.Recovery);
                return null;
            }
            string file = args == null ? null : args.FileName;
            Logger.Instance().Info("TaxReturn: open asked" + (string.IsNullOrEmpty(file) ? " without a file" : ": " + file));
            if (string.IsNullOrEmpty(file))
            {
                file = AskForFile(true, null);
            }
            if (file != null)
            {
                OpenFile(file);
            }
            return null;
        }

        private void OpenFile(string file)
        {
            TaxReturnData data;
            try
            {
                data = TaxReturnData.FromXml(File.ReadAllText(file));
                data.FileName = Path.GetFullPath(file);
            }
            catch (Exception ex) when (IsFileError(ex))
            {
                Logger.Instance().Error("TaxReturn: cannot open " + file, ex);
                UseCaseUi.Alert("The tax return " + file + " cannot be opened: " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!Unlocked(data, file))
            {
                return;
            }
            CloseActive(false);
            data.Dirty = false;
            AddRecentFile(data.FileName);
            Logger.Instance().Info("TaxReturn: opened " + data.FileName);
            Activate(data, TaxReturnMode.Open);
        }

        /// <summary>Opens the autosaved return; it keeps its original file and counts as unsaved.</summary>
        private void Recover(RecoveredTaxReturnProjectContext recovery)
        {
            Logger.Instance().Info("TaxReturn: recovering " + recovery.RecoveryFileName + " (original: " + recovery.OriginalFileName + ")");
            TaxReturnData data;
            try
            {
                string[] lines = File.ReadAllLines(recovery.RecoveryFileName);
                data = TaxReturnData.FromXml(string.Join(Environment.NewLine, lines.Skip(1)));
            }
            catch (Exception ex) when (IsFileError(ex))
            {
                Logger.Instance().Error("TaxReturn: cannot recover " + recovery.RecoveryFileName, ex);
                UseCaseUi.Alert("The autosaved tax return cannot be recovered: " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!Unlocked(data, "the autosaved tax return"))
            {
                return;
            }
            CloseActive(false);
            data.FileName = string.IsNullOrEmpty(recovery.OriginalFileName) ? null : recovery.OriginalFileName;
            data.Dirty = true;
            Activate(data, TaxReturnMode.Open);
        }

        /// <summary>True when the return has no password or the one asked for is right; else the user is told that it stays closed.</summary>
        private static bool Unlocked(TaxReturnData data, string name)
        {
            if (data.Password == null || data.IsPassword(UseCaseUi.AskPassword("Password for " + name + ":")))
            {
                return true;
            }
            Logger.Instance().Info("TaxReturn: " + name + " stays closed: password cancelled or wrong");
            UseCaseUi.Alert("The password was cancelled or wrong: " + name + " stays closed.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private void Activate(TaxReturnData data, TaxReturnMode mode)
        {
            TaxReturnData.Active = data;
            data.Changed += delegate
            {
                if (TaxReturnData.Active == data)
                {
                    WriteAutosave();
                    if (TaxDataModelService.Instance.SetPartOfReturnStates(States()))
                    {
                        ServiceMediator.EventMediator.Publish(TaxReturnStatesConsts.StateAddedToReturn, this, EventArgs.Empty);
                    }
                }
            };
            TaxDataModelService.Instance.SetPartOfReturnStates(States());
            ActiveTaxReturn = new TaxReturnProject
            {
                Name = data.FileName == null ? string.Empty : Path.GetFileNameWithoutExtension(data.FileName),
                Id = Guid.NewGuid().ToString("N"),
                FormsetId = data.FormsetId
            };
            TaxDataModelService.Instance.ActiveTaxReturnProject = ActiveTaxReturn;
            WriteAutosave();
            Logger.Instance().Info("TaxReturn: created " + Describe() + " (" + mode + "), autosave " + AutosavePath);
            TaxReturnCreated?.Invoke(this, new TaxReturnCreatedEventArgs(ActiveTaxReturn, mode, DisplayTaxReturnMode.InterviewMode));
        }

        /// <summary>Writes the return to its file (asking for one on Save As or when never saved); answers a boxed bool.</summary>
        private object Save(bool saveAs)
        {
            TaxReturnData data = TaxReturnData.Active;
            if (ActiveTaxReturn == null || data == null)
            {
                Logger.Instance().Info("TaxReturn: save asked with no return open");
                return false;
            }
            string file = saveAs || data.FileName == null ? AskForFile(false, data.FileName) : data.FileName;
            if (file == null)
            {
                Logger.Instance().Info("TaxReturn: save cancelled");
                return false;
            }
            try
            {
                file = Path.GetFullPath(file);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, data.ToXml());
            }
            catch (Exception ex) when (IsFileError(ex))
            {
                Logger.Instance().Error("TaxReturn: cannot save " + file, ex);
                UseCaseUi.Alert("The tax return cannot be saved to " + file + ": " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            data.FileName = file;
            data.Dirty = false;
            ActiveTaxReturn.Name = Path.GetFileNameWithoutExtension(file);
            AddRecentFile(file);
            WriteAutosave();
            Logger.Instance().Info("TaxReturn: saved " + file);
            TaxReturnSaved?.Invoke(this, new TaxReturnSavedEventArgs(ActiveTaxReturn));
            return true;
        }

        /// <summary>
        /// Before a close: unsaved changes are offered for saving. Null lets the close go ahead;
        /// Cancel (or a cancelled save) answers false.
        /// </summary>
        private object Closing(string reason)
        {
            TaxReturnData data = TaxReturnData.Active;
            Logger.Instance().Info("TaxReturn: " + reason + " asked" + (ActiveTaxReturn == null ? " (no return open)" : " with " + Describe() + (data != null && data.Dirty ? " (unsaved changes)" : string.Empty)));
            if (ActiveTaxReturn == null || data == null || !data.Dirty)
            {
                return null;
            }
            DialogResult answer = UseCaseUi.Alert("Do you want to save the changes to " + Describe() + "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Cancel || (answer == DialogResult.Yes && !(bool)Save(false)))
            {
                Logger.Instance().Info("TaxReturn: " + reason + " cancelled");
                return false;
            }
            return null;
        }

        /// <summary>Closes the open return (removing its autosave) and raises TaxReturnClosed; always answers null.</summary>
        private object CloseActive(bool exiting)
        {
            if (ActiveTaxReturn == null)
            {
                return null;
            }
            Logger.Instance().Info("TaxReturn: closed " + Describe() + (exiting ? " (program exiting)" : string.Empty));
            ActiveTaxReturn = null;
            TaxReturnData.Active = null;
            TaxDataModelService.Instance.ActiveTaxReturnProject = null;
            TaxDataModelService.Instance.SetPartOfReturnStates(States());
            try
            {
                File.Delete(AutosavePath);
            }
            catch (Exception ex) when (IsFileError(ex))
            {
                Logger.Instance().Error("TaxReturn: cannot delete the autosave", ex);
            }
            TaxReturnClosed?.Invoke(this, new TaxReturnClosedEventArgs { IsExitingApplication = exiting });
            return null;
        }

        /// <summary>Copies into the open return the fields of a prior-year return that it does not have yet.</summary>
        private object Transfer()
        {
            TaxReturnData data = TaxReturnData.Active;
            Logger.Instance().Info("TaxReturn: transfer asked for " + Describe());
            string file = data == null ? null : AskForFile(true, null);
            if (file == null)
            {
                return null;
            }
            TaxReturnData prior;
            try
            {
                prior = TaxReturnData.FromXml(File.ReadAllText(file));
            }
            catch (Exception ex) when (IsFileError(ex))
            {
                Logger.Instance().Error("TaxReturn: cannot transfer from " + file, ex);
                UseCaseUi.Alert("The tax return " + file + " cannot be transferred: " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            if (!Unlocked(prior, file))
            {
                return null;
            }
            List<string> copied = prior.Names.Where(n => n != PriorYearField && n != ImportedField && data.Get(n).Length == 0).ToList();
            foreach (string name in copied)
            {
                data.Set(name, prior.Get(name));
            }
            data.Set(ImportedField, string.Join("|", copied));
            data.Set(PriorYearField, Path.GetFileNameWithoutExtension(file));
            Logger.Instance().Info("TaxReturn: transferred " + copied.Count + " fields from " + file);
            TaxReturnTransferred?.Invoke(this, new TaxReturnTransferEventArgs(DisplayTaxReturnMode.FormsMode));
            return null;
        }

        private object Print()
        {
            TaxReturnData data = TaxReturnData.Active;
            Logger.Instance().Info("TaxReturn: print asked for " + Describe() + (data == null ? string.Empty : ": " + data.Names.Count() + " fields"));
            return null;
        }

        /// <summary>The two-letter state codes the open return names.</summary>
        private List<string> States()
        {
            TaxReturnData data = TaxReturnData.Active;
            return data == null ? new List<string>() : data.Get(InterviewUseCaseController.StateTopic).ToUpperInvariant()
                .Split(new[] { ' ', ',', ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Length == 2 && s.All(char.IsLetter)).ToList();
        }

        private string AskForFile(bool open, string current)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "TurboTax");
            FileDialog dialog = open ? new OpenFileDialog { CheckFileExists = true } : (FileDialog)new SaveFileDialog { OverwritePrompt = true };
            using (dialog)
            {
                Directory.CreateDirectory(folder);
                dialog.Title = open ? "Open Tax Return" : "Save Tax Return As";
                dialog.Filter = "Tax returns (*.tax)|*.tax|All files (*.*)|*.*";
                dialog.DefaultExt = "tax";
                dialog.AddExtension = true;
                dialog.AutoUpgradeEnabled = !CommonDialogPromptProxy.UseInternalDialog;
                dialog.InitialDirectory = current == null ? folder : Path.GetDirectoryName(current);
                dialog.FileName = current == null ? (open ? string.Empty : "My Tax Return") : Path.GetFileName(current);
                string file = ShowFileDialog(dialog) == DialogResult.OK ? dialog.FileName : null;
                Logger.Instance().Info("TaxReturn: " + dialog.Title + " dialog: " + (file ?? "cancelled"));
                return file;
            }
        }

        private static void WriteAutosave()
        {
            TaxReturnData data = TaxReturnData.Active;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(AutosavePath));
                File.WriteAllText(AutosavePath, (data.FileName ?? string.Empty) + Environment.NewLine + data.ToXml());
            }
            catch (Exception ex) when (IsFileError(ex))
            {
                Logger.Instance().Error("TaxReturn: cannot write the autosave " + AutosavePath, ex);
            }
        }

        private static void AddRecentFile(string file)
        {
            List<string> files = RecentFiles.Where(f => !SamePath(f, file)).ToList();
            files.Insert(0, file);
            StoreRecentFiles(files.Take(MaxRecentFiles).ToList());
        }

        private static void StoreRecentFiles(List<string> files)
        {
            try
            {
                ISpcfConfiguration preferences = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
                ((Configuration)preferences).Set(RecentFilesKey, string.Join("|", files));
                ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, preferences);
            }
            catch (Exception ex)
            {
                Logger.Instance().Error("TaxReturn: cannot store the recent files", ex);
            }
        }

        private string Describe()
        {
            if (ActiveTaxReturn == null)
            {
                return "no return";
            }
            return string.IsNullOrEmpty(ActiveTaxReturn.Name) ? "the new tax return" : "\"" + ActiveTaxReturn.Name + "\"";
        }

        private static bool SamePath(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsFileError(Exception ex)
        {
            return ex is IOException || ex is UnauthorizedAccessException || ex is InvalidDataException
                || ex is ArgumentException || ex is NotSupportedException || ex is System.Security.SecurityException;
        }
    }
}
