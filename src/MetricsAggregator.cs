/*
 * Bridges application events to a metrics reporting service. The constructors install static
 * callbacks that stamp product, version, package code, tax return ID, SKU, machine ID and a keyed
 * hash of the primary SSN onto outgoing events, and subscribe handlers to controller events and to
 * named events on the service and use-case mediators. Each handler checks that the reporter exists
 * and is enabled, turns the event arguments into a MetricsEventContext with string-keyed details,
 * and sends it. Interview and EZStep navigation are reduced to coarse area events and deduplicated
 * through static fields shared by every instance; the forms-mode and split-view events read those
 * fields to report where the user last was. Generic metrics events published on the mediators
 * reach this class only after SubscribeEventMediator is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security;
using System.Text;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Base.Config;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Wte.Service.Analytics;
using Intuit.Ctg.Wte.Service.Bookmarks;
using Intuit.Ctg.Wte.Service.Bookmarks.Bookmarks.DataAccess;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.Service.Forms;
using Intuit.Ctg.Wte.Service.Import.QuickBooks;
using Intuit.Ctg.Wte.Service.Interview;
using Intuit.Ctg.Wte.Service.Outline;
using Intuit.Ctg.Wte.Service.Print;
using Intuit.Ctg.Wte.Service.Reporter;
using Intuit.Ctg.Wte.Service.Activation;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using Intuit.Ctg.Wte.Service.EasyStep;

namespace TurboTax
{
    [Localizable(false)]
    public class MetricsAggregator
    {
        /// <summary>
        /// Text describing the last interview or EZStep screen, rewritten on each navigation by
        /// InterviewEventHandler and copied into the forms-mode and split-view events; it starts
        /// empty so those events always carry a value.
        /// </summary>
        private static string m_lastStepByStepLocation = string.Empty;
        /// <summary>
        /// Last interview category that was checked; null means none, so the next interview
        /// navigation is not suppressed as a repeat. Cleared when a return is created or an EZStep
        /// screen is shown.
        /// </summary>
        private static string m_lastInterviewCategory;
        /// <summary>
        /// Last EZStep topic ID that matched a filter key; a later navigation to the same topic,
        /// compared ignoring case, sends nothing. It is set only when a match occurs, so topics
        /// that match no key are never remembered.
        /// </summary>
        private static string m_lastEZStepTopicID;

        /// <summary>
        /// Maps substrings found in outline identifiers or EZStep topic IDs to the event names sent
        /// for them. Matching uses String.Contains, which is ordinal and case-sensitive, so a topic
        /// ID containing EFCHECKSTATUS yields an event named Check E-File Status.
        /// </summary>
        private static Dictionary<string,string> m_eventFilterDictionary =
            new Dictionary<string, string> {
            {"EP_STATE", "State Taxes"},
            {"EP_FILING.xml","Finish and File"},
            {"EFCHECKSTATUS","Check E-File Status" }
        };

        private const int MAX_ENTRY_SIZE = 1024;

        private const string PRODUCT_ATTRIBUTES_FILE = "prd.ini";
        private const string PRODUCT_ATTRIBUTES_SECTION = "Attributes";
        private const string AmendSKU = "Amend";
        private const string strPartner = "Partner";
        private const string strTTA = "TTA";
        /// <summary>
        /// Installs the default-detail callbacks on the shared reporter; because the callbacks are
        /// static methods, building several instances only reassigns the same delegates. The
        /// application-details callback is set only while it is still null, so an earlier
        /// assignment is kept.
        /// </summary>
        public MetricsAggregator()
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter != null)
            {
                reporter.DefaultEventDetailsHandler = new Action<MetricsEventContext>(PopulateDefaultMetricsEventContext);
                reporter.DefaultTaxReturnEventDetailsHandler = new Action<MetricsEventContext>(PopulateDefaultTaxReturnEventDetails);
                reporter.ImprovedMetricsEventHandler = new Action<ImprovedMetricsEventContext>(PopulateImprovedMetricsDefaultDetails);
            }

            if (AnalyticsEventService.GetApplicationDetailsHandler == null)
            {
                AnalyticsEventService.GetApplicationDetailsHandler = new System.Func<Dictionary<string, string>>(GetApplicationDetails);
            }
                
        }

        /// <summary>
        /// Used as DefaultEventDetailsHandler: writes this assembly's name and version and the
        /// PackageCode attribute of the Options item, with an empty string passed as the default.
        /// Indexer assignment overwrites any values already present under those keys.
        /// </summary>
        private static void PopulateDefaultMetricsEventContext(MetricsEventContext context)
        {
            Assembly assembly = Assembly.GetAssembly(typeof(MetricsAggregator));
            context.EventDetails["Product"] = assembly.GetName().Name;
            context.EventDetails["Version"] = assembly.GetName().Version.ToString();
            context.EventDetails["PackageCode"] = ConfigManager.GetStringUsingXPath("WntaConfiguration", ConfigManager.ConfigSettingsKey, "//Item[@Section='Options']/@PackageCode", "");
        }
        
        /// <summary>
        /// Adds the active return's ID only when the details dictionary exists and lacks the key,
        /// so a caller-supplied TaxReturnID is kept; with no active return an empty string is
        /// added.
        /// </summary>
        private static void PopulateDefaultTaxReturnEventDetails(MetricsEventContext context)
        {
            if (context.EventDetails != null && !context.EventDetails.ContainsKey("TaxReturnID"))
            {
                context.EventDetails.Add("TaxReturnID", GetTaxReturnID());
            }
        }

        /// <summary>
        /// Fills the common fields of an improved metrics event. context.EventType is cast to
        /// ApplicationMetrics, so any other type throws and is logged by the outer catch, leaving
        /// the event partly filled. Order matters: SKU is set from the product configuration before
        /// the Amend prefix is applied to it.
        /// </summary>
        private static void PopulateImprovedMetricsDefaultDetails(ImprovedMetricsEventContext context)
        {
            try
            {
                var isAmendSKU = false;
                // A failure reading the entitlement attributes is logged and leaves isAmendSKU
                // false, so the remaining fields are still filled.
                try
                {
                    IBaseConfiguration configuration = ConfigManager.GetConfiguration(ConfigConst.ProductEntitlementAttributes);
                    if (configuration != null)
                    {
                        isAmendSKU = configuration.GetBoolean("Attributes.Amend", false);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance().Error("MetricsAggregator::PopulateImporvedMetricsDefaultDetails() - Error while reading the isAmendSKU property for Metrics event", ex);
                }
                ApplicationMetrics applicationMetrics = (ApplicationMetrics)context.EventType;
                var productConfigurationservice = Ioc.TryResolve<Intuit.Ctg.Wte.Service.Activation.IProductConfigurationService>();
                if (productConfigurationservice != null)
                {     
                    var productEntitlementProperties = productConfigurationservice.GetProductConfigProperties();
                    applicationMetrics.SKU = productEntitlementProperties.productSKU;
                }
                else
                {
                    // Enum ToString yields the member name, so without the product configuration
                    // service the SKU is None.
                    applicationMetrics.SKU = (Intuit.Ctg.Wte.Service.Entitlement.VariantConst.EditionNames.None).ToString();
                }
                Assembly assembly = Assembly.GetAssembly(typeof(MetricsAggregator));
                applicationMetrics.ProductVersion = assembly.GetName().Version.ToString();
                if (isAmendSKU)
                {
                    // String plus char plus string, so a SKU X becomes Amend X with a single
                    // space.
                    applicationMetrics.SKU = MetricsAggregator.AmendSKU + ' ' + applicationMetrics.SKU;
                }
                string machineId = EasyStepActions.MachineId;
                applicationMetrics.MachineId = machineId;
                applicationMetrics.TaxReturnId = GetTaxReturnID();
                string primaryTaxPayerSSN = EasyStepActions.GetPrimaryTaxPayerSSN();
                // HashedSSN is assigned only for a non-empty SSN; otherwise this method leaves it
                // untouched.
                if (!String.IsNullOrEmpty(primaryTaxPayerSSN))
                {
                    applicationMetrics.HashedSSN = SHA256Hashing(primaryTaxPayerSSN);
                }
            }
            catch (Exception e)
            {
                Logger.Instance().Error("MetricsAggregator::PopulateImporvedMetricsDefaultDetails() - Error while reading the properties for Metrics event", e);
            }
        }

        /// <summary>
        /// Returns the HMAC-SHA256 of the input keyed by GetSSNHashKey, as uppercase hex with no
        /// separators: 32 bytes become 64 characters. Hyphens are stripped first, so the same
        /// digits with or without dashes hash alike, and ASCII encoding turns any non-ASCII
        /// character into a question mark.
        /// </summary>
        static string SHA256Hashing(string input)
        {
            byte[] inputBytes = Encoding.ASCII.GetBytes(input.Replace("-", string.Empty));
            HMACSHA256 sha256Hashing = new HMACSHA256(GetSSNHashKey());
            byte[] hash = sha256Hashing.ComputeHash(inputBytes);
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }

        /// <summary>
        /// A random key made once and kept in the preferences, so that the hash of an SSN cannot be
        /// found again by hashing every possible SSN.
        /// </summary>
        private static byte[] GetSSNHashKey()
        {
            // The key is read from the preferences on every call; when absent or empty, 32 bytes
            // from the cryptographic random generator are stored as Base64 and the preferences are
            // saved, so later calls reuse the same key and hashes stay comparable.
            IBaseConfiguration preferences = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
            string key = preferences.GetString("TurboTax.App.Metrics.SSNHashKey");
            if (string.IsNullOrEmpty(key))
            {
                byte[] keyBytes = new byte[32];
                RandomNumberGenerator.Create().GetBytes(keyBytes);
                key = Convert.ToBase64String(keyBytes);
                preferences.SetString("TurboTax.App.Metrics.SSNHashKey", key);
                ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, preferences);
            }
            // A stored value that is not valid Base64 makes this throw FormatException, which
            // PopulateImprovedMetricsDefaultDetails catches and logs.
            return Convert.FromBase64String(key);
        }

        /// <summary>
        /// Returns the active tax return project's ID, or an empty string when the data model
        /// service is not registered or no return is active.
        /// </summary>
        private static string GetTaxReturnID()
        {
            string taxReturnID = string.Empty;
            ITaxDataModelService taxSvc = Ioc.TryResolve<ITaxDataModelService>();
            if(taxSvc != null)
            {
                if (taxSvc.ActiveTaxReturnProject != null)
                {
                    taxReturnID = taxSvc.ActiveTaxReturnProject.Id;
                }
            }            
            return taxReturnID;
        }

        /// <summary>
        /// Supplies the same product, version and package code as
        /// PopulateDefaultMetricsEventContext, but as a new dictionary with lowercase keys for the
        /// analytics service.
        /// </summary>
        private static Dictionary<string, string> GetApplicationDetails()
        {
            Dictionary<string, string> applicationDetails = new Dictionary<string, string>();
            Assembly assembly = Assembly.GetAssembly(typeof(MetricsAggregator));
            applicationDetails.Add("product", assembly.GetName().Name);
            applicationDetails.Add("version", assembly.GetName().Version.ToString());
            applicationDetails.Add("packagecode", ConfigManager.GetStringUsingXPath("WntaConfiguration", ConfigManager.ConfigSettingsKey, "//Item[@Section='Options']/@PackageCode", ""));
            return applicationDetails;
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the callbacks are installed, then
        /// subscribes only if the reporter is enabled at this moment; a service enabled later gets
        /// no subscriptions from this instance. Each handler still rechecks the reporter when it
        /// fires.
        /// </summary>
        public MetricsAggregator(TaxReturnUseCaseController ctrllr) : this()
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter != null && reporter.EnableService)
            {
                ctrllr.TaxReturnCreated += new EventHandler<TaxReturnCreatedEventArgs>(TaxReturnCreatedHandler);
                UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Wte.UseCase.UseCaseEvents.UserEnteredFormsModeFromInterview", new EventHandler(PostShowFormsMetricsEvent));
                UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Wte.UseCase.UseCaseEvents.UserExpandedSplitView", new EventHandler(PostSplitViewExpandedMetricsEvent));
                UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Wte.UseCase.UseCaseEvents.TaxFormNavigatedEvent", new EventHandler(PostFormNavigatedMetricsEvent));
                ServiceMediator.EventMediator.Subscribe(BookmarksEvents.UserCreatedBookmark, new EventHandler(PostBookmarkCreatedMetricsEvent));
                ServiceMediator.EventMediator.Subscribe("Intuit.Ctg.Wte.Service.Print.FPSPrintMetricEvent", new EventHandler(FPSPrintMetricEvent));
                ServiceMediator.EventMediator.Subscribe("Intuit.Ctg.Wte.Service.Import.QuickBooks.QBImportMetricEvent", new EventHandler(PostQBImportMetricEvent));
                ServiceMediator.EventMediator.Subscribe(Intuit.Ctg.Wte.Service.Entitlement.Entitlement.AuditDefense.PurchaseFlowEvent, new EventHandler(OnAuditDefensePurchaseFlow));
            }
        }
      
        /// <summary>
        /// Converts MetricsAggregatorEventArgs from the mediators into a context, passing the
        /// caller's details dictionary itself along with the send flags; arguments of any other
        /// type are ignored.
        /// </summary>
        private void OnMetricsEvent(object sender, EventArgs args)
        {
            MetricsAggregatorEventArgs eventArgs = args as MetricsAggregatorEventArgs;
            if (eventArgs != null)
            {
                MetricsEventContext context = new MetricsEventContext(eventArgs.EventName);
                context.EventDetails = eventArgs.EventDetails;
                context.ForceSend = eventArgs.ForceSend;
                context.SendToSplunk = eventArgs.SendToSplunk;
                PostMetricEvent(context);
            }
        }
        /// <summary>
        /// A context whose event name is null or empty is dropped before the reporter is checked.
        /// Send failures are logged and swallowed: FileNotFoundException at Info level, argument
        /// and other exceptions as warnings.
        /// </summary>
        private void PostMetricEvent(MetricsEventContext eventContext)
        {
            if (eventContext != null && string.IsNullOrEmpty(eventContext.EventName))
                return;
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;

            try
            {
                reporter.SendMetricsEvent(eventContext);
            }
            catch (FileNotFoundException exc)
            {
                Logger.Instance().Info("MetricsAggregator::PostMetricEvent() - Metrix Event Service Disabled. This is not an error, hence we will proceed.",exc);
            }
            catch (ArgumentNullException exc)
            {
                Logger.Instance().Warn("MetricsAggregator::PostMetricEvent() - ArgumentNullException. This is a problem, but we will let the program to continue functioning because Metric is not a critical functionality.", exc);
            }
            catch (Exception exc) //we don't want to break the app if metric event logging fails.
            {
                Logger.Instance().Warn("MetricsAggregator::PostMetricEvent() - Exception. This is a problem, but we will let the program to continue functioning because Metric is not a critical functionality", exc);
            }
        }

        /// <summary>
        /// Like OnMetricsEvent, but the context is built from the event type alone; the common
        /// fields are left to the ImprovedMetricsEventHandler the constructor installed on the
        /// reporter.
        /// </summary>
        private void OnImprovedMetricsEvent(object sender, EventArgs args)
        {
            ImprovedMetricsAggregatorEventArgs eventArgs = args as ImprovedMetricsAggregatorEventArgs;
            if (eventArgs != null)
            {
                ImprovedMetricsEventContext context = new ImprovedMetricsEventContext(eventArgs.EventType);
                context.ForceSend = eventArgs.ForceSend;
                context.SendToSplunk = eventArgs.SendToSplunk;
                PostImprovedMetricEvent(context);
            }
        }
       
        /// <summary>
        /// Same enabled guard and exception logging as PostMetricEvent, without the event-name
        /// check.
        /// </summary>
        private void PostImprovedMetricEvent(ImprovedMetricsEventContext eventContext)
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;

            try
            {
                reporter.SendMetricsEvent(eventContext);
            }
            catch (FileNotFoundException exc)
            {
                Logger.Instance().Info("MetricsAggregator::PostImprovedMetricEvent() - Metrix Event Service Disabled. This is not an error, hence we will proceed.",exc);
            }
            catch (ArgumentNullException exc)
            {
                Logger.Instance().Warn("MetricsAggregator::PostImprovedMetricEvent() - ArgumentNullException. This is a problem, but we will let the program to continue functioning because Metric is not a critical functionality.",exc);
            }
            catch (Exception exc) //we don't want to break the app if metric event logging fails.
            {
                Logger.Instance().Warn("MetricsAggregator::PostImprovedMetricEvent() - Exception. This is a problem, but we will let the program to continue functioning because Metric is not a critical functionality", exc);
            }
        }

        /// <summary>
        /// Post a metrics event with installation date and installer version
        /// </summary>
        private void PostInstallationTimeMetricsEvent()
        {
            // Reads install data from a fixed subkey of HKEY_LOCAL_MACHINE opened read-only; a
            // missing key sends nothing. A value that is not a string becomes null through the as
            // cast and counts as absent, and the event is sent only if at least one of the two
            // values is non-empty. Exception types other than the three caught here reach the
            // caller.
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;
            RegistryKey key = null;
            try
            {
                string regPath = string.Format("SOFTWARE\\Intuit\\{0}", "TY23");
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regPath, false);
                if (key != null)
                {
                    MetricsEventContext context = new MetricsEventContext("ProductInstalled");
                    string installDate = key.GetValue("InstallDate", string.Empty) as string;
                    string installerVersion = key.GetValue("InstallerVersion", string.Empty) as string;
                    if (!string.IsNullOrEmpty(installDate))
                    {
                        context.EventDetails["InstallationDate"] = installDate;
                    }
                    if (!string.IsNullOrEmpty(installerVersion))
                    {
                        context.EventDetails["InstallerVersion"] = installerVersion;
                    }
                    if (!string.IsNullOrEmpty(installDate) || !string.IsNullOrEmpty(installerVersion))
                    {
                        reporter.SendMetricsEvent(context);
                    }
                }
            }
            catch (FileNotFoundException exc)
            {
                Logger.Instance().Error("Metrix Service Disabled");
                Logger.Instance().Error(exc);
            }
            catch (ArgumentException exc)
            {
                Logger.Instance().Error("Failed to generate installer metrics", exc);
            }
            catch (SecurityException exc)
            {
                Logger.Instance().Error("Failed to generate installer metrics", exc);
            }
            finally
            {
                // Closes the registry handle on every path, including the caught exceptions.
                if (key != null) key.Close();
            }
        }

        /// <summary>
        /// Posts Metric Event when the user enters forms mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void PostShowFormsMetricsEvent(object sender, EventArgs ea)
        {
            // Records where the user was before switching to forms: the form position from the
            // arguments, plus the last step-by-step location and, when known, the interview
            // category tracked by InterviewEventHandler.
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;
            FormsDisplayEventArgs args = ea as FormsDisplayEventArgs;
            if (args != null)
            {
                MetricsEventContext context = new MetricsEventContext("EnterFormsMode");
                context.EventDetails["FormId"] = args.FormID;
                context.EventDetails["ShortName"] = args.DisplayName;
                context.EventDetails["FormCopyAddress"] = args.FormCopyAddress;
                context.EventDetails["FieldIndex"] = args.FieldIndex.ToString();
                context.EventDetails["ElementIndex"] = args.ElementIndex.ToString();
                context.EventDetails["LastStepByStepLocation"] = m_lastStepByStepLocation;

                if (!string.IsNullOrEmpty(m_lastInterviewCategory))
                    context.EventDetails["LastInterviewCategory"] = m_lastInterviewCategory;

                reporter.SendMetricsEvent(context);
            }
        }

        /// <summary>
        /// Sends the form position on each form navigation, without the step-by-step context that
        /// the forms-mode event carries.
        /// </summary>
        private void PostFormNavigatedMetricsEvent(object sender, EventArgs ea)
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;

            FormsDisplayEventArgs args = ea as FormsDisplayEventArgs;
            if (args != null)
            {
                MetricsEventContext context = new MetricsEventContext("TaxFormNavigated");
                context.EventDetails["FormID"] = args.FormID;
                context.EventDetails["FormCopyAddress"] = args.FormCopyAddress;
                context.EventDetails["ShortName"] = args.DisplayName;
                context.EventDetails["FieldIndex"] = args.FieldIndex.ToString();
                context.EventDetails["ElementIndex"] = args.ElementIndex.ToString();

                reporter.SendMetricsEvent(context);
            }
        }

        /// <summary>
        /// Posts Metric Event when the split view is expanded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void PostSplitViewExpandedMetricsEvent(object sender, EventArgs ea)
        {
            // Carries the same details as the forms-mode event, under the SplitViewExpanded name.
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;

            FormsDisplayEventArgs args = ea as FormsDisplayEventArgs;
            if (args != null)
            {
                MetricsEventContext context = new MetricsEventContext("SplitViewExpanded");
                context.EventDetails["FormId"] = args.FormID;
                context.EventDetails["ShortName"] = args.DisplayName;
                context.EventDetails["FormCopyAddress"] = args.FormCopyAddress;
                context.EventDetails["FieldIndex"] = args.FieldIndex.ToString();
                context.EventDetails["ElementIndex"] = args.ElementIndex.ToString();
                context.EventDetails["LastStepByStepLocation"] = m_lastStepByStepLocation;

                if (!string.IsNullOrEmpty(m_lastInterviewCategory))
                    context.EventDetails["LastInterviewCategory"] = m_lastInterviewCategory;
                reporter.SendMetricsEvent(context);
            }
        }

        /// <summary>
        /// SendSystemProfileMetrics is reached through the concrete MetricsEventService; if the
        /// instance is another IMetricsEventService implementation nothing is sent. Only
        /// FileNotFoundException is caught here.
        /// </summary>
        private void PostSystemProfileMetricsEvent()
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;
            try
            {
                MetricsEventService mesv = MetricsEventService.Instance as MetricsEventService;
                if (mesv != null)
                    mesv.SendSystemProfileMetrics();
            }
            catch (FileNotFoundException e)
            {
                Logger.Instance().Error("Metrix Event Service Disabled");
                Logger.Instance().Error(e);
            }
        }

        /// <summary>
        /// Resets both navigation markers first so the first screen of the new return always
        /// produces an area event. A return with a non-empty name goes to CheckAmmendExtendMetrics
        /// instead of the TaxReturnCreated event, and the one-time install and system profile
        /// events are sent only on the TaxReturnCreated path.
        /// </summary>
        private void TaxReturnCreatedHandler(object sender, TaxReturnCreatedEventArgs args)
        {
            IMetricsEventService reportr = MetricsEventService.Instance;
            if (reportr == null || !reportr.EnableService)
                return;
            try
            {
                m_lastInterviewCategory = null;
                m_lastEZStepTopicID = null;
                if (args == null)  
                    return;

                if (args.NewTaxReturn == null)
                   return;

                if (!string.IsNullOrEmpty(args.NewTaxReturn.Name))
                {
                    CheckAmmendExtendMetrics(reportr, args);
                    return;
                }
                  

                MetricsEventContext context = new MetricsEventContext("TaxReturnCreated");
                context.EventDetails["TaxReturnMode"] = args.Mode.ToString();
                context.EventDetails["FormSetID"] = args.GroupTemplateId;
                // UTC time formatted with the invariant culture and literal T and Z, so the text
                // does not depend on the user's locale or calendar.
                string timestamp = System.DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'",
                                        CultureInfo.InvariantCulture);
                context.EventDetails["Timestamp"] = timestamp;
                reportr.SendMetricsEvent(context);

                // The flag lives in the preferences, so the install and system profile events go
                // out once for as long as the stored flag stays true, not once per instance.
                if (LogInstallProfileMetricsFlag == false)
                {
                    PostInstallationTimeMetricsEvent();
                    PostSystemProfileMetricsEvent();
                    LogInstallProfileMetricsFlag = true;
                }
            }
            catch (FileNotFoundException e)
            {
                Logger.Instance().Error("Metrix Event Service Disabled");
                Logger.Instance().Error(e);
            }
            catch (ArgumentNullException e)
            {
                Logger.Instance().Error(e);
            }
        }

        /// <summary>
        /// Only the two read-from-file modes produce anything. The amend case publishes an
        /// ImprovedMetricsEvent on the service mediator, which reaches OnImprovedMetricsEvent only
        /// after SubscribeEventMediator has run; the extend case sends ExtendExistingReturn
        /// straight to the given service. args and args.NewTaxReturn.Name must be non-null.
        /// </summary>
        public void CheckAmmendExtendMetrics(IMetricsEventService mes,  TaxReturnCreatedEventArgs args)
        {
            if (mes == null || !mes.EnableService)
                return;

            if (args.Mode.Equals(TaxReturnMode.AmendFromReadNewFile))
            {
                var amendReturn = new AmendTaxReturn
                {
                    Action = AmendReturnActions.AmendedReturnExisted.ToString(),
                    ItemName = "Amend, FileName:" + args.NewTaxReturn.Name.ToString(),
                    FormSetID = args.GroupTemplateId
                };
                ServiceMediator.EventMediator.Publish("Intuit.Ctg.Map.ImprovedMetricsEvent", null, new ImprovedMetricsAggregatorEventArgs(amendReturn));
            }

            if (args.Mode.Equals(TaxReturnMode.ExtendFromReadNewFile))
            {
                MetricsEventContext context = new MetricsEventContext("ExtendExistingReturn");
                context.EventDetails["FormSetID"] = args.GroupTemplateId;
                mes.SendMetricsEvent(context);
            }
        }

        /// <summary>
        /// Backed by a boolean preference that defaults to false; every get reads the preferences
        /// again and every set writes and stores them.
        /// </summary>
        public bool LogInstallProfileMetricsFlag
        {
            get
            {
                IBaseImmutableConfiguration configuration = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
                return configuration.GetBoolean("Intuit.Ctg.Wte.UseCase.TaxReturn.CaptureInstallProfileMetricsEvent", false);
            }
            set
            {
                var configuration = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
                configuration.SetBoolean("Intuit.Ctg.Wte.UseCase.TaxReturn.CaptureInstallProfileMetricsEvent", value);
                ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, configuration);
            }
        }

        /// <summary>
        /// Sends FlagCreated only for interview or EZStep bookmark items; for other item types the
        /// context is built but publish stays false. Title and description are sent for both types,
        /// followed by type-specific identifiers.
        /// </summary>
        private void PostBookmarkCreatedMetricsEvent(object sender, EventArgs args)
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;

            BookmarkAddedEventArgs eventArgs = args as BookmarkAddedEventArgs;
            if (eventArgs != null)
            {
                BookmarkElement newBookmark = eventArgs.NewBookmark;
                bool publish = false;
                if (newBookmark != null && newBookmark.Item != null)
                {
                    MetricsEventContext context = new MetricsEventContext("FlagCreated");
                    context.EventDetails["Title"] = newBookmark.Title;
                    context.EventDetails["Description"] = newBookmark.Description;
                    if (newBookmark.Item is InterviewBookmarkElement)
                    {
                        InterviewBookmarkElement interviewBookmarkElement = newBookmark.Item as InterviewBookmarkElement;
                        if (interviewBookmarkElement != null)
                        {
                            context.EventDetails["Type"] = "Interview Bookmark";
                            context.EventDetails["TopicId"] = interviewBookmarkElement.TopicId;
                            context.EventDetails["FormSetId"] = interviewBookmarkElement.FormSetId;
                            publish = true;
                        }
                    }
                    else if (newBookmark.Item is EZStepBookmarkElement)
                    {
                        EZStepBookmarkElement ezStepBookMarkElement = newBookmark.Item as EZStepBookmarkElement;
                        if (ezStepBookMarkElement != null)
                        {
                            context.EventDetails["Type"] = "EZ Step Bookmark";
                            context.EventDetails["EntryPoint"] = ezStepBookMarkElement.EntryPointId;
                            context.EventDetails["FormSetId"] = ezStepBookMarkElement.FormSetId;
                            publish = true;
                        }
                    }

                    if (publish)
                    {
                        reporter.SendMetricsEvent(context);
                    }
                }
            }
        }    

        /// <summary>
        /// Routes the generic MetricsEvent and ImprovedMetricsEvent names from both mediators into
        /// this instance. The constructors do not call it, so an owner must call it while the
        /// reporter is enabled or those events are not handled here.
        /// </summary>
        public void SubscribeEventMediator()
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter != null && reporter.EnableService)
            {
                ServiceMediator.EventMediator.Subscribe("Intuit.Ctg.Map.MetricsEvent", new EventHandler(this.OnMetricsEvent));
                UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Map.MetricsEvent", new EventHandler(this.OnMetricsEvent));
                ServiceMediator.EventMediator.Subscribe("Intuit.Ctg.Map.ImprovedMetricsEvent", new EventHandler(this.OnImprovedMetricsEvent));
                UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Map.ImprovedMetricsEvent", new EventHandler(this.OnImprovedMetricsEvent));
            }
        }

        /// <summary>
        /// Hooks interview navigation through the IInterview resolved from the container, only when
        /// the reporter is enabled; like the other constructor, it first runs the parameterless
        /// one.
        /// </summary>
        public MetricsAggregator(InterviewUseCaseController interviewController) : this()
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter!= null && reporter.EnableService)
            {
                IInterview iinter = Ioc.Resolve<IInterview>();
                iinter.Navigated += new EventHandler<NavigationChangeEventArgs>(InterviewEventHandler);
            }
        }

        /// <summary>
        /// Turns navigation into coarse area events. On interview screens the first outline item
        /// with a category name wins; failing that, the first item whose identifier contains a
        /// filter key is used, so an identifier containing EP_STATE gives State Taxes. On EZStep
        /// screens the topic ID is matched against the same keys. Repeats of the last category or
        /// topic, ignoring case, are suppressed.
        /// </summary>
        private void InterviewEventHandler(object sender, NavigationChangeEventArgs e)
        {
            var reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;

            try
            {
                MetricsEventContext metricEvent = null;
                if (e.IsInterview)
                {
                    ICollection<OutlineItem> outlineItemHierarchy = Ioc.Resolve<IOutline>().CurrentItemHierarchy;
                    string parentCategoryName = null;

                    m_lastEZStepTopicID = null;
                    // The location text is refreshed on every interview navigation, even one later
                    // suppressed as a repeat, so forms-mode events report the latest screen.
                    m_lastStepByStepLocation = string.Format("Interview Screen: LiveCommunityTags = {0}",e.LiveCommunityTags);

                    if (outlineItemHierarchy != null)
                    {
                        foreach (OutlineItem outlineItem in outlineItemHierarchy)
                        {
                            if (outlineItem.CategoryName != null)
                            {
                                parentCategoryName = outlineItem.CategoryName;
                                break;
                            }

                            if (outlineItem.Identifier != null)
                            {
                                string identifier = outlineItem.Identifier;
                                var currentEntryPoints = from key in m_eventFilterDictionary.Keys
                                                         where identifier.Contains(key)
                                                         select key;

                                // If an identifier contains several keys, the first key the query
                                // yields supplies the name.
                                if (currentEntryPoints.Count() > 0)
                                {
                                    parentCategoryName = m_eventFilterDictionary[currentEntryPoints.First()];
                                    break;
                                }
                            }
                        }

                        // Returning here skips the send, but the location text above has already
                        // been updated.
                        if (m_lastInterviewCategory != null && string.Compare(m_lastInterviewCategory, parentCategoryName, true) == 0)
                            return;

                        // A category named exactly File, compared case-sensitively, is tracked but
                        // not sent. A null category still gets a context here, and the name check
                        // before sending decides whether it goes out.
                        if (string.Compare(parentCategoryName, "File") != 0)
                            metricEvent = new MetricsEventContext(parentCategoryName);
                        // Stored even when no event was created, so a repeated File screen is also
                        // suppressed.
                        m_lastInterviewCategory = parentCategoryName;
                    }
                }
                else if (e is EZStepChangeEventArgs)
                {
                    EZStepChangeEventArgs ezArgs = e as EZStepChangeEventArgs;
                    string currentTopicID = string.Empty;
                    if (ezArgs != null)
                    {
                        currentTopicID = ezArgs.TopicId;
                        // Clearing the interview category means the next interview screen is sent
                        // even if its category matches the one last seen.
                        m_lastInterviewCategory = null;
                        m_lastStepByStepLocation = string.Format("EasyStepScreen : Topic = {0} , EntryPoint = {1} , DialogID = {2} ", ezArgs.TopicId,ezArgs.EntryPointId,ezArgs.DialogId);
                    }
                    if (m_lastEZStepTopicID != null && string.Compare(m_lastEZStepTopicID, currentTopicID, true) == 0)
                        return;

                    // There is no break: when a topic contains several keys, each match replaces
                    // metricEvent, so only one event is sent. The topic is remembered only when
                    // some key matched.
                    foreach (var keyValue in m_eventFilterDictionary)
                    {
                        if (currentTopicID.Contains(keyValue.Key))
                        {
                            metricEvent = new MetricsEventContext(keyValue.Value);
                            m_lastEZStepTopicID = currentTopicID;
                        }
                    }
                }

                // This also covers screens that are neither interview nor EZStep, which leave
                // metricEvent null.
                if (metricEvent != null && !string.IsNullOrEmpty(metricEvent.EventName))
                    reporter.SendMetricsEvent(metricEvent);
            }
            catch (FileNotFoundException exc)
            {
                Logger.Instance().Error("Can't send metrix event");
                Logger.Instance().Error(exc);
            }
            catch (NullReferenceException exc)
            {
                Logger.Instance().Error(exc);
            }
        }
        /// <summary>
        /// Runs on the main window's dispatcher. It adds the OS version and memory in megabytes,
        /// then a ver and a cid entry for each form template in the active return, keyed by
        /// template Id, so copies sharing a template write the same keys and the last one wins.
        /// Without the tax data model service it returns before sending or tracing; with no active
        /// return it still sends.
        /// </summary>
        private void CommonPrintMetricContext(MetricsEventContext context)
        {
            context.EventDetails["OSVersion"] = OSInfo.WindowsVersion;
            context.EventDetails["RAM"] = PhysicalMemory();
            context.EventDetails["FreeRAM"] = AvailableMemory();
            var taxModel = Ioc.TryResolve<ITaxDataModelService>();
            if(taxModel == null) 
                return;

            if (taxModel.ActiveTaxReturnProject != null)
            {
                EnumerateGroupCopiesContext copyContext = new EnumerateGroupCopiesContext(taxModel.ActiveTaxReturnProject);
                foreach (GroupCopy groupCopy in taxModel.EnumerateGroupCopies(copyContext))
                {
                    context.EventDetails["ver" + groupCopy.Template.Id] = groupCopy.Template.BuildID;
                    context.EventDetails["cid" + groupCopy.Template.Id] = groupCopy.Template.CidVersion;
                }
            }
                
            var reporter = MetricsEventService.Instance;
            if (reporter != null && reporter.EnableService)
            {
                reporter.SendMetricsEvent(context);
            }
            // The trace dump runs whether or not the reporter is enabled at this point.
            DumpMetricDetails(context);
        }

        /// <summary>
        /// Copies the print choice and any non-empty result, PDF size, data size and duration, then
        /// queues the rest of the work on the main window's dispatcher at Normal priority instead
        /// of finishing on the calling thread. This requires Application.Current and its MainWindow
        /// to exist.
        /// </summary>
        private void FPSPrintMetricEvent(object sender, EventArgs args)
        {
            var reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;

            FPSPrintMetricEventArgs eventArgs = args as FPSPrintMetricEventArgs;
            if (eventArgs == null)
            {
                return;
            }
            
            var context = new MetricsEventContext(eventArgs.EventType);
            context.EventDetails["Option"] = eventArgs.PrintChoice; 
            if (!string.IsNullOrEmpty(eventArgs.Result))
                context.EventDetails["Result"] = eventArgs.Result;
            if (!string.IsNullOrEmpty(eventArgs.PdfFileSize))
                context.EventDetails["PdfFileSize"] = eventArgs.PdfFileSize;
            if (!string.IsNullOrEmpty(eventArgs.DataSize))
                context.EventDetails["DataSize"] = eventArgs.DataSize;
            if (!string.IsNullOrEmpty(eventArgs.Duration))
                context.EventDetails["Duration"] = eventArgs.Duration;
            Application.Current.MainWindow.Dispatcher.BeginInvoke(new Action<MetricsEventContext>(CommonPrintMetricContext), DispatcherPriority.Normal, new object[] { context });
        }

        /// <summary>
        /// Converts the OSInfo value, read as bytes, to whole megabytes by integer division:
        /// 8589934592 gives 8192, and anything below 1048576 gives 0.
        /// </summary>
        private string PhysicalMemory()
        {
            ulong physicalMemory = OSInfo.PhysicalMemory;
            // 1MB = 1024*1024
            return ((physicalMemory / (1024 * 1024))).ToString();
        }

        /// <summary>
        /// Applies the same conversion to currently available memory, rounding down to whole
        /// megabytes.
        /// </summary>
        private string AvailableMemory()
        {
            ulong availableMemory = OSInfo.AvailableMemory;
            // 1MB = 1024*1024
            return ((availableMemory / (1024 * 1024))).ToString();
        }

        /// <summary>
        /// Print Metrics event details in the trace log
        /// </summary>
        /// <param name="context"></param>
        private void DumpMetricDetails(MetricsEventContext context)
        {
            // The string is built only when tracing is enabled: the event name first, then one
            // key=value line per detail in the dictionary's enumeration order.
            if (Logger.Instance().IsTraceEnabled())
            {
                StringBuilder strBuilder = new StringBuilder(context.EventName);
                foreach (string key in context.EventDetails.Keys)
                {
                    strBuilder.AppendLine();
                    strBuilder.AppendFormat("{0}={1}", key, context.EventDetails[key]);
                }
                Logger.Instance().Trace(strBuilder.ToString());
            }
        }

        /// <summary>
        /// Nothing is sent when the event type has no name mapping, because
        /// CreateQBImportMetricContext then returns null.
        /// </summary>
        private void PostQBImportMetricEvent(object sender, EventArgs args)
        {
            IMetricsEventService reporter = MetricsEventService.Instance;
            if (reporter == null || !reporter.EnableService)
                return;

            QBImportMetricEventArgs eventArgs = args as QBImportMetricEventArgs;
            if (eventArgs != null)
            {
                MetricsEventContext context = CreateQBImportMetricContext(eventArgs);
                if (context != null)
                {
                    reporter.SendMetricsEvent(context);
                    DumpMetricDetails(context);
                }
            }
        }

        /// <summary>
        /// Returns null for null arguments or for an event type missing from
        /// QBImportEventTypeNameMapping. Otherwise the context is named from that mapping and the
        /// switch adds details for five types; mapped types outside the switch get only the name.
        /// Lists become 1-based numbered keys: two unassigned accounts give UnassignedQBAccount[1]
        /// and UnassignedQBAccount[2].
        /// </summary>
        private static MetricsEventContext CreateQBImportMetricContext(QBImportMetricEventArgs metricEventArgs)
        {
            if (metricEventArgs == null)
                return null;

            if (!QBImportMetricEventArgs.QBImportEventTypeNameMapping.ContainsKey(metricEventArgs.ImportEventType))
                return null;

            var importEventType = metricEventArgs.ImportEventType;

            MetricsEventContext metricsEventContext = new MetricsEventContext(QBImportMetricEventArgs.QBImportEventTypeNameMapping[importEventType]);

            switch (importEventType)
            {
                case QBImportEventType.QBTLAScreenDisplayed:
                case QBImportEventType.QBBalanceScreenDisplayed:
                    metricsEventContext.EventDetails["QuickBooksConnectStatus"] = metricEventArgs.QBConnectStatus;
                    metricsEventContext.EventDetails["QuickBooksVersionInfo"] = metricEventArgs.QBVersionInfo;
                    break;
                case QBImportEventType.QBImportSkipped:
                    metricsEventContext.EventDetails["SkippedImport"] = metricEventArgs.SkippedImportFromTLAScreen ? "Yes" : "No";
                    break;
                case QBImportEventType.QBUnassignedAccountsScreenDisplayed:
                    if (metricEventArgs.QBUnassignedAccountNames != null)
                    {
                        var unassignedQBAccountCount = metricEventArgs.QBUnassignedAccountNames.Count;
                        for (var i = 0; i < unassignedQBAccountCount; i++)
                        {
                            metricsEventContext.EventDetails["UnassignedQBAccount[" + (i + 1) + "]"] = metricEventArgs.QBUnassignedAccountNames[i];
                        }
                    }
                    metricsEventContext.EventDetails["SkippedImport"] = metricEventArgs.SkippedImportFromTLAScreen ? "Yes" : "No";
                    break;
                case QBImportEventType.QBImportComplete:
                    metricsEventContext.EventDetails["ImportCompleteStatus"] = metricEventArgs.ImportCompleteStatus;
                    // Only an exact, case-sensitive match on ImportSuccess selects the success
                    // details; any other status, including null, reports the numbered errors
                    // instead.
                    if (metricEventArgs.ImportCompleteStatus == "ImportSuccess")
                    {
                        metricsEventContext.EventDetails["BalanceSheetImported"] = metricEventArgs.BalanceSheetImported ? "Yes" : "No";
                        // Account Info
                        var accountInfoListCount = metricEventArgs.ImportedAccountInfoList.Count;
                        for (var i = 0; i < accountInfoListCount; i++)
                        {
                            metricsEventContext.EventDetails["AccountInfo[" + (i + 1) + "]"] = metricEventArgs.ImportedAccountInfoList[i];
                        }
                    }
                    else
                    {
                        if (metricEventArgs.ImportErrors != null)
                        {
                            var errorCount = metricEventArgs.ImportErrors.Count;
                            for (var i = 0; i < errorCount; i++)
                            {
                                metricsEventContext.EventDetails["Error[" + (i + 1) + "]"] = metricEventArgs.ImportErrors[i];
                            }
                        }
                    }
                    break;
            }
            return metricsEventContext;
        }

        /// <summary>
        /// Goes through PostMetricEvent, so the enabled check and exception logging there also
        /// cover this event.
        /// </summary>
        private void OnAuditDefensePurchaseFlow(object sender, EventArgs args)
        {
            var eventArgs = args as Entitlement.AuditDefensePurchaseFlowEventArgs;
            if (eventArgs != null)
            {
                MetricsEventContext context = new MetricsEventContext("AuditDefenseFlow");
                context.EventDetails["PurchaseScreensVisited"] = eventArgs.PurchasePagesVisited;
                context.EventDetails["PaymentMethod"] = eventArgs.PaymentMethod;
                PostMetricEvent(context);
            }
        }
    }
}
