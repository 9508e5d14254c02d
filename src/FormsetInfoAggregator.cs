using System;
using System.ComponentModel;
using System.Text;

using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.TaxDataModel;

namespace TurboTax
{
    /// <summary>
    /// Logs the formset information when a tax return is created or states change.
    /// </summary>
    public class FormsetInfoAggregator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FormsetInfoAggregator(TaxReturnUseCaseController ctrllr)
        {
            ctrllr.TaxReturnCreated += TaxReturnCreatedHandler;

            //Also observe the installation of state projects and their addition to the return.
            ServiceMediator.EventMediator.Subscribe(TaxReturnStatesConsts.StateInstalled, OnStateInstalled);
            ServiceMediator.EventMediator.Subscribe(TaxReturnStatesConsts.StateAddedToReturn, OnStateAdded);
        }

        private void TaxReturnCreatedHandler(object sender, TaxReturnCreatedEventArgs args)
        {
            LogFormSetInfo(string.Format("TaxReturn created. Mode = {0}.\n", args.Mode));
        }

        private void OnStateInstalled(object sender, EventArgs args)
        {
            LogFormSetInfo("State Installed.\n");
        }

        private void OnStateAdded(object sender, EventArgs args)
        {
            LogFormSetInfo("State Added to Return.\n");
        }

        /// <summary>
        /// Logs the formset information for the given event.
        /// </summary>
        /// <param name="eventName">Description of the event</param>
        [Localizable(false)]
        private void LogFormSetInfo(string eventName)
        {
            StringBuilder s = new StringBuilder("[Formset Info] Event : ");
            s.Append(eventName);

            ITaxDataModelService dataModelService = Ioc.Resolve<ITaxDataModelService>();

            if (dataModelService != null)
            {
                // Gather up the formset data that we want to log.
                s.Append(String.Format("Current Active formset = {0}, Federal formset = {1}.",
                    dataModelService.ActiveFormsetId == null ? "none" : dataModelService.ActiveFormsetId,
                    dataModelService.FederalFormsetId == null ? "none" : dataModelService.FederalFormsetId));

                TaxReturnContext tri = dataModelService.ActiveTaxReturnContext;

                if (tri != null && tri.ActiveGroupTemplate != null)
                {
                    s.Append(String.Format("\nActive Formset Version = {0}, Build = {1}",
                        tri.ActiveGroupTemplate.Version,
                        tri.ActiveGroupTemplate.BuildID));
                }

                ITaxReturnStates tr = dataModelService.States;

                if (tr != null)
                {
                    LogStatesList(s, tr.InstalledStates, "installed");
                    LogStatesList(s, tr.PartOfReturnStates, "part of the return");
                }

                // Log Formset info
                Logger.Instance().Info(s.ToString());
            }
        }

        /// <summary>
        /// Appends a list of state formsets to the log message.
        /// </summary>
        /// <param name="logString">Log message</param>
        /// <param name="states">State formsets</param>
        /// <param name="listName">Name of the list</param>
        [Localizable(false)]
        private void LogStatesList(StringBuilder logString, System.Collections.Generic.List<IState> states, string listName)
        {
            logString.AppendFormat("\nState formsets that are {0} :", listName);

            if (states != null)
            {
                foreach (IState state in states)
                {
                    logString.Append(" ");
                    logString.Append(state.MctCode);
                }

                logString.AppendFormat(". Count = {0}.", states.Count);
            }
            else
            {
                logString.Append(" None.");
            }
        }
    }
}
