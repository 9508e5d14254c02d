/*
 * Backs the unsupported-OS view. Title reads the edition title from EntitlementPresenter.
 * ActionCommand is created on first access; it logs every string parameter and, only for
 * "LearnMore", opens the URL configured under a fixed key through JumpToURLCommand.
 */
using System;
using System.Windows.Input;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Commands;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Map.ViewModel;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.Entitlement;
using ResourceTTW = TurboTax.Properties.Resources;

namespace TurboTax.ViewModel
{
    public class UnsupportedOSViewModel : ViewModelBase
    {
        private RelayCommand<string> myActionCommand;

        public string Title
        {
            get
            {
                return EntitlementPresenter.EditionTitle;
            }
        }

        public UnsupportedOSViewModel()
        {
        }

        public ICommand ActionCommand
        {
            get
            {
                if (myActionCommand == null)
                {
                    myActionCommand = new RelayCommand<string>((o) =>
                    {
                        this.ExecuteAction(o);
                    });
                }

                return myActionCommand;
            }
        }

        private void ExecuteAction(string param)
        {
            Logger.Instance().Info("Execute Action: " + param);

            // The ordinal comparison is case sensitive, so "learnmore" or a null parameter is only
            // logged.
            if (String.Equals(param, "LearnMore", StringComparison.Ordinal))
            {
                new JumpToURLCommand().Execute("OnLine.VistaSunSetMessage");
            }
        }
    }
}
