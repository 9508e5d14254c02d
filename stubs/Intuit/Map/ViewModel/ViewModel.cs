// Stand-in for the vendor framework's view-model helpers (not the real library).
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Intuit.Ctg.Map.ViewModel
{
    /// <summary>INotifyPropertyChanged base.</summary>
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
        }
    }

    /// <summary>Command running an action, enabled while the optional predicate answers true.</summary>
    public class RelayCommand : ICommand
    {
        private readonly Action myExecute;
        private readonly Func<bool> myCanExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            myExecute = execute;
            myCanExecute = canExecute;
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
    }

    /// <summary>Command running an action on its (typed) parameter.</summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> myExecute;
        private readonly Func<T, bool> myCanExecute;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            myExecute = execute;
            myCanExecute = canExecute;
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
    }
}
