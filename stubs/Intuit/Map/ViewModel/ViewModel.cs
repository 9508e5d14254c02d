// Stand-in for the vendor framework's view-model helpers (not the real library).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;

namespace Intuit.Ctg.Map.ViewModel
{
    /// <summary>INotifyPropertyChanged base; any property change asks every RelayCommand to re-query CanExecute.</summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private static readonly bool myDesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>True only inside a designer; false at run time.</summary>
        public bool IsInDesignMode
        {
            get { return myDesignMode; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            CommandRequery.RaiseAll();
        }
    }

    /// <summary>Command running an action, enabled while the optional predicate answers true.</summary>
    public class RelayCommand : ICommand, IRequery
    {
        private readonly Action myExecute;
        private readonly Func<bool> myCanExecute;
        private readonly SynchronizationContext myContext = SynchronizationContext.Current;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            myExecute = execute;
            myCanExecute = canExecute;
            CommandRequery.Register(this);
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return myCanExecute == null || myCanExecute();
        }

        public void Execute(object parameter)
        {
            myExecute();
        }

        void IRequery.Requery()
        {
            CommandRequery.Raise(this, CanExecuteChanged, myContext);
        }
    }

    /// <summary>Command running an action on its (typed) parameter.</summary>
    public class RelayCommand<T> : ICommand, IRequery
    {
        private readonly Action<T> myExecute;
        private readonly Func<T, bool> myCanExecute;
        private readonly SynchronizationContext myContext = SynchronizationContext.Current;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            myExecute = execute;
            myCanExecute = canExecute;
            CommandRequery.Register(this);
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return myCanExecute == null || myCanExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            myExecute((T)parameter);
        }

        void IRequery.Requery()
        {
            CommandRequery.Raise(this, CanExecuteChanged, myContext);
        }
    }

    /// <summary>A command that can be asked to raise CanExecuteChanged.</summary>
    internal interface IRequery
    {
        void Requery();
    }

    /// <summary>Weak list of the live commands, so a property change can re-query them all.</summary>
    internal static class CommandRequery
    {
        private static readonly List<WeakReference> myCommands = new List<WeakReference>();

        internal static void Register(IRequery command)
        {
            lock (myCommands)
            {
                myCommands.Add(new WeakReference(command));
            }
        }

        internal static void RaiseAll()
        {
            List<IRequery> alive = new List<IRequery>();
            lock (myCommands)
            {
                myCommands.RemoveAll(reference => !reference.IsAlive);
                foreach (WeakReference reference in myCommands)
                {
                    IRequery command = reference.Target as IRequery;
                    if (command != null)
                    {
                        alive.Add(command);
                    }
                }
            }
            foreach (IRequery command in alive)
            {
                command.Requery();
            }
        }

        /// <summary>Raises the handler on the command's creating thread (posted) or directly when it had none.</summary>
        internal static void Raise(object sender, EventHandler handler, SynchronizationContext context)
        {
            if (handler == null)
            {
                return;
            }
            if (context != null)
            {
                context.Post(delegate { handler(sender, EventArgs.Empty); }, null);
            }
            else
            {
                handler(sender, EventArgs.Empty);
            }
        }
    }
}
