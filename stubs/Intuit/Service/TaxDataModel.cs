// Stand-in for the host's tax data model service (not the real library).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Intuit.Ctg.Map;

namespace Intuit.Ctg.Wte.Service.TaxDataModel
{
    /// <summary>Event keys of the states service.</summary>
    public static class TaxReturnStatesConsts
    {
        public const string StateInstalled = "Intuit.Ctg.Wte.Service.TaxDataModel.TaxReturnStatesConsts.StateInstalled";
        public const string StateAddedToReturn = "Intuit.Ctg.Wte.Service.TaxDataModel.TaxReturnStatesConsts.StateAddedToReturn";
    }

    /// <summary>An open tax return (file).</summary>
    public class TaxReturnProject
    {
        /// <summary>File name without extension; empty for a return never saved.</summary>
        public string Name { get; set; }

        public string Id { get; set; }

        /// <summary>The federal formset (group template) the return was made from.</summary>
        public string FormsetId { get; set; }
    }

    /// <summary>A formset (group template).</summary>
    public class GroupTemplate
    {
        public string Id { get; internal set; }

        public string Version { get; internal set; }

        public string BuildID { get; internal set; }

        public string CidVersion { get; internal set; }
    }

    /// <summary>One copy of a form group in a return.</summary>
    public class GroupCopy
    {
        public GroupTemplate Template { get; internal set; }
    }

    /// <summary>Query for the group copies of a return.</summary>
    public class EnumerateGroupCopiesContext
    {
        public EnumerateGroupCopiesContext(TaxReturnProject project)
        {
            Project = project;
        }

        internal TaxReturnProject Project { get; private set; }
    }

    /// <summary>Context of the active return.</summary>
    public class TaxReturnContext
    {
        public GroupTemplate ActiveGroupTemplate { get; internal set; }
    }

    /// <summary>A state formset.</summary>
    public interface IState
    {
        string MctCode { get; }
    }

    /// <summary>Installed states and states that are part of the return.</summary>
    public interface ITaxReturnStates
    {
        List<IState> InstalledStates { get; }

        List<IState> PartOfReturnStates { get; }
    }

    /// <summary>Result of the auto-save recovery probe.</summary>
    public class RecoveredTaxReturnProjectContext
    {
        public bool HasRecovery { get; internal set; }

        public string RecoveryFileName { get; internal set; }

        /// <summary>Original file of the recovered return; empty for a return never saved.</summary>
        public string OriginalFileName { get; internal set; }
    }

    /// <summary>The tax data model.</summary>
    public interface ITaxDataModelService
    {
        string ActiveFormsetId { get; }

        string FederalFormsetId { get; }

        TaxReturnContext ActiveTaxReturnContext { get; }

        TaxReturnProject ActiveTaxReturnProject { get; }

        ITaxReturnStates States { get; }

        IEnumerable<GroupCopy> EnumerateGroupCopies(EnumerateGroupCopiesContext context);

        RecoveredTaxReturnProjectContext GetRecoveryTaxReturnProjectContext();
    }

    /// <summary>
    /// Tax data model: the active return and the states that are part of it (set by the tax-return controller), its
    /// formset, the states recorded as installed by the delivery service, and the autosave kept in
    /// &lt;ApplicationData&gt;/TurboTax/Autosave/autosave.txt.
    /// Registers itself with Ioc as ITaxDataModelService.
    /// </summary>
    public class TaxDataModelService : ITaxDataModelService
    {
        private static readonly TaxDataModelService myInstance = new TaxDataModelService();
        private readonly StateList myStates = new StateList();

        private TaxDataModelService()
        {
            Intuit.Ctg.Map.Factory.Ioc.Register<ITaxDataModelService>(this);
        }

        public static TaxDataModelService Instance
        {
            get { return myInstance; }
        }

        /// <summary>The open return, or null; the tax-return controller sets it.</summary>
        public TaxReturnProject ActiveTaxReturnProject { get; set; }

        public string ActiveFormsetId
        {
            get { return ActiveTaxReturnProject == null ? null : ActiveTaxReturnProject.FormsetId; }
        }

        public string FederalFormsetId
        {
            get { return ActiveFormsetId; }
        }

        public TaxReturnContext ActiveTaxReturnContext
        {
            get { return ActiveFormsetId == null ? null : new TaxReturnContext { ActiveGroupTemplate = Template(ActiveFormsetId) }; }
        }

        public ITaxReturnStates States
        {
            get { return myStates; }
        }

        /// <summary>The federal formset and each state that is part of the return.</summary>
        public IEnumerable<GroupCopy> EnumerateGroupCopies(EnumerateGroupCopiesContext context)
        {
            List<GroupCopy> copies = new List<GroupCopy>();
            if (context != null && context.Project != null && context.Project.FormsetId != null)
            {
                copies.Add(new GroupCopy { Template = Template(context.Project.FormsetId) });
                foreach (IState state in myStates.PartOfReturnStates)
                {
                    copies.Add(new GroupCopy { Template = Template(state.MctCode) });
                }
            }
            return copies;
        }

        public RecoveredTaxReturnProjectContext GetRecoveryTaxReturnProjectContext()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TurboTax", "Autosave", "autosave.txt");
            RecoveredTaxReturnProjectContext context = new RecoveredTaxReturnProjectContext { RecoveryFileName = path, OriginalFileName = string.Empty };
            if (File.Exists(path))
            {
                context.HasRecovery = true;
                using (StreamReader reader = new StreamReader(path))
                {
                    context.OriginalFileName = reader.ReadLine() ?? string.Empty;
                }
            }
            Logger.Instance().Info("Recovery probe: HasRecovery=" + context.HasRecovery + " OriginalFileName=" + context.OriginalFileName);
            return context;
        }

        /// <summary>Records a state as installed (once); true when it was new.</summary>
        internal bool AddInstalledState(string mctCode)
        {
            if (myStates.InstalledStates.Exists(s => s.MctCode == mctCode))
            {
                return false;
            }
            myStates.InstalledStates.Add(new State { MctCode = mctCode });
            return true;
        }

        /// <summary>Makes the states the ones that are part of the open return; true when one of them is new.</summary>
        internal bool SetPartOfReturnStates(List<string> mctCodes)
        {
            bool added = mctCodes.Any(c => !myStates.PartOfReturnStates.Exists(s => s.MctCode == c));
            myStates.PartOfReturnStates.Clear();
            myStates.PartOfReturnStates.AddRange(mctCodes.Select(c => new State { MctCode = c }));
            return added;
        }

        private static GroupTemplate Template(string id)
        {
            return new GroupTemplate { Id = id, Version = "stand-in", BuildID = "stand-in", CidVersion = "stand-in" };
        }

        private class State : IState
        {
            public string MctCode { get; set; }
        }

        private class StateList : ITaxReturnStates
        {
            private readonly List<IState> myInstalled = new List<IState>();
            private readonly List<IState> myPartOfReturn = new List<IState>();

            public List<IState> InstalledStates
            {
                get { return myInstalled; }
            }

            public List<IState> PartOfReturnStates
            {
                get { return myPartOfReturn; }
            }
        }
    }

    /// <summary>Reports when the per-user data folder cannot be written.</summary>
    public interface ITaxReturnService
    {
        string DirectoryPermissionError { get; }
    }

    /// <summary>Checks that &lt;ApplicationData&gt;/TurboTax can be written.</summary>
    public class TaxReturnService : ITaxReturnService
    {
        private static readonly TaxReturnService myInstance = new TaxReturnService();

        public static ITaxReturnService Instance
        {
            get { return myInstance; }
        }

        /// <summary>Empty when the folder is writable, else a message naming it.</summary>
        public string DirectoryPermissionError
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TurboTax");
                try
                {
                    Directory.CreateDirectory(folder);
                    string probe = Path.Combine(folder, "write-check.tmp");
                    File.WriteAllText(probe, string.Empty);
                    File.Delete(probe);
                    return string.Empty;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    Logger.Instance().Error("Data folder not writable: " + folder, ex);
                    return "The program cannot save files in " + folder + ". Check the folder's permissions.";
                }
            }
        }
    }
}
