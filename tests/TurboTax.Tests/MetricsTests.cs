using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.Import.QuickBooks;
using Intuit.Ctg.Wte.Service.Interview;
using Intuit.Ctg.Wte.Service.Outline;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using Xunit;

namespace TurboTax.Tests
{
    // Each Main a test creates joins its own aggregators to the shared mediators, so an event published on them
    // may be recorded more than once: those checks look for the line, counts are kept to one controller's events.
    public class MetricsTests
    {
        private static string MetricsLog()
        {
            string path = Path.Combine(Ui.AppFolder, "Logs", "metrics.log");
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        private static int Count(string text, string part)
        {
            return text.Split('\n').Count(line => line.Contains(part));
        }

        private static Main StartWithReturn()
        {
            Main main = Ui.Start();
            Ui.Get<ToolStripMenuItem>(main, "newTaxReturnToolStripMenuItem").PerformClick();
            return main;
        }

        [Fact]
        public void CreatingAReturnRecordsItsMetricAndFormsetInfoAndTheProfileOnlyForTheFirst()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = StartWithReturn();
                UseCaseMeditor.CommandMediator.Publish(Commands.NewTaxReturn, main, new NewTaxReturnEventArgs());
                main.Close();
            });
            string metrics = MetricsLog();
            Assert.Equal(2, Count(metrics, "TaxReturnCreated TaxReturnMode=New; FormSetID=Federal1040; Timestamp=20"));
            Assert.Equal(1, Count(metrics, "SystemProfile OSVersion="));
            Assert.Contains("CaptureInstallProfileMetricsEvent\" value=\"true\"", File.ReadAllText(Ui.PreferencesFile));
            Assert.Contains("[Formset Info] Event : TaxReturn created. Mode = New.\n", File.ReadAllText(Path.Combine(Ui.AppFolder, "Logs", "TurboTax.log")).Replace("\r", ""));
        }

        [Fact]
        public void JumpingToATopicNavigatesTheInterviewAndRecordsEachCategoryOnce()
        {
            Ui.NewUser();
            string shownCategory = null;
            Ui.Run(() =>
            {
                Main main = StartWithReturn();
                ToolStripMenuItem topics = Ui.Get<ToolStripMenuItem>(main, "jumpToInterviewTopicToolStripMenuItem");
                foreach (string category in new[] { "Income", "Income", "File" })
                {
                    Ui.Call(main, "viewMenuOpening", topics, EventArgs.Empty);
                    topics.DropDownItems.Cast<ToolStripItem>().First(item => (string)item.Tag == category).PerformClick();
                }
                shownCategory = Ioc.Resolve<IOutline>().CurrentItemHierarchy.Last().CategoryName;
                main.Close();
            });
            Assert.Equal("File", shownCategory);
            string metrics = MetricsLog();
            Assert.Equal(1, Count(metrics, " Income Product="));
            // The File topic's outline identifier maps it to the filter's category name.
            Assert.Equal(1, Count(metrics, " Finish and File Product="));
        }

        [Fact]
        public void AJumpToAUrlRecordsTheImprovedMetricWithItsModeAndUrl()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                // As the Help items do, without handing the URL to a browser.
                ServiceMediator.EventMediator.Publish("Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested", null,
                    new JumpToUrlEventArgs("Help menu", "https://help.example/irs"));
                main.Close();
            });
            Assert.Contains("ExternalHelp Mode=Help menu; URL=https://help.example/irs; SKU=Deluxe;", MetricsLog());
        }

        [Fact]
        public void AnHttpsRequestToASelfSignedServerIsRefusedAndRecordedUntilMainCloses()
        {
            Ui.NewUser();
            X509Certificate2 certificate = SelfSigned("127.0.0.1");
            string[] refused = new string[2];
            string metrics = null;
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                refused[0] = RequestRefused(certificate);
                main.Close();
                metrics = MetricsLog();
                refused[1] = RequestRefused(certificate);
            });
            Assert.Contains("ServerCertificateValidation Url=" + refused[0] + "; Result=Failure; Reason=SSLError; SSLPolicyError=RemoteCertificateChainErrors", metrics);
            Assert.NotNull(refused[1]);
            Assert.Equal(metrics, MetricsLog());
        }

        [Fact]
        public void NamedReturnsRecordOnlyTheirAmendOrExtendMetric()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                MetricsAggregator aggregator = new MetricsAggregator();
                foreach (TaxReturnMode mode in new[] { TaxReturnMode.AmendFromReadNewFile, TaxReturnMode.ExtendFromReadNewFile, TaxReturnMode.Open })
                {
                    TaxReturnProject project = new TaxReturnProject { Name = "Doe", FormsetId = "Federal1040" };
                    Ui.Call(aggregator, "TaxReturnCreatedHandler", main, new TaxReturnCreatedEventArgs(project, mode, DisplayTaxReturnMode.InterviewMode));
                }
                main.Close();
            });
            string metrics = MetricsLog();
            Assert.Contains("AmendTaxReturn Action=AmendedReturnExisted; ItemName=Amend, FileName:Doe; FormSetID=Federal1040;", metrics);
            Assert.Equal(1, Count(metrics, "ExtendExistingReturn FormSetID=Federal1040;"));
            Assert.DoesNotContain("TaxReturnCreated", metrics);
        }

        [Fact]
        public void EasyStepTopicsRecordTheirFilteredCategoryOnce()
        {
            Ui.NewUser();
            MetricsAggregator aggregator = new MetricsAggregator();
            foreach (string topic in new[] { "EFCHECKSTATUS_1", "EFCHECKSTATUS_1", "OTHER" })
            {
                Ui.Call(aggregator, "InterviewEventHandler", null, new EZStepChangeEventArgs { TopicId = topic });
            }
            Assert.Equal(1, Count(MetricsLog(), " Check E-File Status Product="));
            Assert.Equal(1, MetricsLog().Split('\n').Count(line => line.Length > 0));
        }

        [Fact]
        public void QuickBooksImportEventsRecordTheirDetailsNumberedFromOne()
        {
            Ui.NewUser();
            var cases = new Dictionary<string, QBImportMetricEventArgs>
            {
                ["QBImport.TLAScreenDisplayed QuickBooksConnectStatus=Connected; QuickBooksVersionInfo=2023;"] = new QBImportMetricEventArgs
                    { ImportEventType = QBImportEventType.QBTLAScreenDisplayed, QBConnectStatus = "Connected", QBVersionInfo = "2023" },
                ["QBImport.Skipped SkippedImport=Yes;"] = new QBImportMetricEventArgs { ImportEventType = QBImportEventType.QBImportSkipped, SkippedImportFromTLAScreen = true },
                ["QBImport.UnassignedAccountsScreenDisplayed UnassignedQBAccount[1]=Misc; UnassignedQBAccount[2]=Petty; SkippedImport=No;"] = new QBImportMetricEventArgs
                    { ImportEventType = QBImportEventType.QBUnassignedAccountsScreenDisplayed, QBUnassignedAccountNames = new List<string> { "Misc", "Petty" } },
                ["QBImport.Complete ImportCompleteStatus=ImportSuccess; BalanceSheetImported=Yes; AccountInfo[1]=Cash;"] = new QBImportMetricEventArgs
                    { ImportEventType = QBImportEventType.QBImportComplete, ImportCompleteStatus = "ImportSuccess", BalanceSheetImported = true, ImportedAccountInfoList = new List<string> { "Cash" } },
                ["QBImport.Complete ImportCompleteStatus=ImportFailed; Error[1]=Locked; Error[2]=Closed;"] = new QBImportMetricEventArgs
                    { ImportEventType = QBImportEventType.QBImportComplete, ImportCompleteStatus = "ImportFailed", ImportErrors = new List<string> { "Locked", "Closed" } }
            };
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                foreach (QBImportMetricEventArgs args in cases.Values)
                {
                    ServiceMediator.EventMediator.Publish("Intuit.Ctg.Wte.Service.Import.QuickBooks.QBImportMetricEvent", null, args);
                }
                main.Close();
            });
            string metrics = MetricsLog();
            Assert.All(cases.Keys, expected => Assert.Contains(expected, metrics));
        }

        [Fact]
        public void CertificateChecksReportATrustedChainAsSuccessAndAnUntrustedOrMissingOneAsFailure()
        {
            Ui.NewUser();
            X509Certificate2 trusted = new X509Certificate2(SelfSigned("trusted.test").RawData);
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(trusted);
            MethodInfo check = typeof(ServerCertificateValidator).GetMethod("CertificateValidationCallback", BindingFlags.Static | BindingFlags.NonPublic);
            Func<string, X509Certificate, bool> validate = (path, certificate) =>
                (bool)check.Invoke(null, new object[] { WebRequest.Create("https://127.0.0.1/" + path), certificate, null, SslPolicyErrors.None });
            bool[] results = null;
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                results = new[] { validate("trusted", trusted), validate("untrusted", new X509Certificate2(SelfSigned("untrusted.test").RawData)), validate("none", null) };
                main.Close();
            });
            store.Remove(trusted);
            store.Close();
            Assert.Equal(new[] { true, false, false }, results);
            string metrics = MetricsLog();
            Assert.Contains("Url=https://127.0.0.1/trusted; Result=Success;", metrics);
            Assert.Contains("Url=https://127.0.0.1/untrusted; Result=Failure; Reason=CertChainInvalid; SSLPolicyError=None; Exception=None;", metrics);
            Assert.Contains("Url=https://127.0.0.1/none; Result=Failure; Reason=ExceptionValidatingCertChain;", metrics);
        }

        /// <summary>Requests a page from a local TLS server showing the certificate; answers its URL, or null when not refused.</summary>
        private static string RequestRefused(X509Certificate2 certificate)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "https://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            Task server = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (SslStream ssl = new SslStream(client.GetStream()))
                {
                    try
                    {
                        ssl.AuthenticateAsServer(certificate);
                    }
                    catch (Exception)
                    {
                        // The client refuses the certificate.
                    }
                }
            });
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = 10000;
            try
            {
                request.GetResponse().Dispose();
                url = null;
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.TrustFailure)
            {
            }
            server.Wait(10000);
            listener.Stop();
            return url;
        }

        /// <summary>A self-signed certificate for the host name with its private key, made with Mono's own X.509 library.</summary>
        private static X509Certificate2 SelfSigned(string host)
        {
            RSA key = new RSACryptoServiceProvider(2048);
            Assembly mono = Assembly.Load("Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            Type builderType = mono.GetType("Mono.Security.X509.X509CertificateBuilder");
            object builder = Activator.CreateInstance(builderType, (byte)3);
            var fields = new Dictionary<string, object>
            {
                ["SerialNumber"] = new byte[] { 1 }, ["IssuerName"] = "CN=" + host, ["SubjectName"] = "CN=" + host, ["SubjectPublicKey"] = key,
                ["NotBefore"] = DateTime.Now.AddDays(-1), ["NotAfter"] = DateTime.Now.AddDays(1), ["Hash"] = "SHA256"
            };
            foreach (var field in fields)
            {
                builderType.GetProperty(field.Key).SetValue(builder, field.Value);
            }
            byte[] der = (byte[])builderType.GetMethod("Sign", new[] { typeof(AsymmetricAlgorithm) }).Invoke(builder, new object[] { key });
            Type pkcs12Type = mono.GetType("Mono.Security.X509.PKCS12");
            Type certificateType = mono.GetType("Mono.Security.X509.X509Certificate");
            object pkcs12 = Activator.CreateInstance(pkcs12Type);
            pkcs12Type.GetProperty("Password").SetValue(pkcs12, "pw");
            pkcs12Type.GetMethod("AddCertificate", new[] { certificateType }).Invoke(pkcs12, new[] { Activator.CreateInstance(certificateType, der) });
            pkcs12Type.GetMethod("AddPkcs8ShroudedKeyBag", new[] { typeof(AsymmetricAlgorithm) }).Invoke(pkcs12, new object[] { key });
            return new X509Certificate2((byte[])pkcs12Type.GetMethod("GetBytes", Type.EmptyTypes).Invoke(pkcs12, null), "pw");
        }
    }
}
