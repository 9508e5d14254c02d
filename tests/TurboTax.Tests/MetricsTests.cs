/*
 * Drives the program and then checks the metrics log (Logs/metrics.log in the app folder) and the
 * program log. The driving is done by menu clicks, interview buttons found by their text, events
 * published straight onto the shared mediators, and direct calls to the certificate validator and
 * the metrics aggregator. Most tests run inside RunWithReturn, which starts the program with a new
 * return, answers its alert prompts No and closes the window. They read the logs after Ui.Run
 * returns. Count counts lines containing a fragment, so the fragments are chosen to match one line
 * per recorded event. Shared static state changed by a test is reset in finally blocks.
 */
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
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.Bookmarks;
using Intuit.Ctg.Wte.Service.Bookmarks.Bookmarks.DataAccess;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.Service.Import.QuickBooks;
using Intuit.Ctg.Wte.Service.Reporter;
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
        /// <summary>
        /// An empty string when nothing was written, so Count and DoesNotContain still work on a
        /// run that recorded no metrics.
        /// </summary>
        private static string MetricsLog()
        {
            string path = Path.Combine(Ui.AppFolder, "Logs", "metrics.log");
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        /// <summary>
        /// Counts lines rather than occurrences: a line holding the fragment twice counts once.
        /// </summary>
        private static int Count(string text, string part)
        {
            return text.Split('\n').Count(line => line.Contains(part));
        }

        /// <summary>Starts the program with a new return; its prompts are answered No, so unsaved changes are not saved at the close.</summary>
        private static Main StartWithReturn()
        {
            Main main = Ui.Start();
            // Answers on the use-case command mediator, not the service one; subscribed before
            // File > New so prompts raised from there on also get No.
            UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", (sender, e) =>
            {
                ((AlertEventArgs)e).Result = DialogResult.No;
                return e;
            });
            Ui.Get<ToolStripMenuItem>(main, "newTaxReturnToolStripMenuItem").PerformClick();
            return main;
        }

        /// <summary>Runs the actions on a started program with a new return, and closes it even when they fail.</summary>
        private static void RunWithReturn(Action<Main> actions)
        {
            Ui.Run(() =>
            {
                Main main = StartWithReturn();
                try
                {
                    actions(main);
                }
                finally
                {
                    // Closed in finally so a failing action still closes the window.
                    main.Close();
                }
            });
        }

        /// <summary>View > Step-by-Step Topic > the topic.</summary>
        private static void JumpTo(Main main, string topic)
        {
            ToolStripMenuItem topics = Ui.Get<ToolStripMenuItem>(main, "jumpToInterviewTopicToolStripMenuItem");
            // The drop-down is shown and hidden before the search, so the search sees the items as
            // they are after an opening.
            topics.ShowDropDown();
            topics.HideDropDown();
            // Topics are matched on Tag, not on their text; First throws if no item has that tag.
            topics.DropDownItems.Cast<ToolStripItem>().First(item => (string)item.Tag == topic).PerformClick();
        }

        /// <summary>
        /// Depth-first walk over the whole control tree that clicks every Button whose text matches
        /// exactly; it keeps descending after a click, so each matching button is pressed.
        /// </summary>
        private static void Press(Control root, string text)
        {
            Button button = root as Button;
            if (button != null && button.Text == text)
            {
                button.PerformClick();
            }
            foreach (Control child in root.Controls)
            {
                Press(child, text);
            }
        }

        [Fact]
        public void CreatingAReturnRecordsItsMetricAndFormsetInfoAndTheProfileOnlyForTheFirst()
        {
            Ui.NewUser();
            // Publishes a second NewTaxReturn on top of the one StartWithReturn made, so two
            // returns are created in one session.
            RunWithReturn(main => UseCaseMeditor.CommandMediator.Publish(Commands.NewTaxReturn, main, new NewTaxReturnEventArgs()));
            string metrics = MetricsLog();
            // Both creations record TaxReturnCreated with the Federal1040 form set.
            Assert.Equal(2, Count(metrics, "TaxReturnCreated TaxReturnMode=New; FormSetID=Federal1040; Timestamp=20"));
            // The system profile is recorded once, and the preferences file keeps the flag showing
            // it was captured.
            Assert.Equal(1, Count(metrics, "SystemProfile OSVersion="));
            Assert.Contains("CaptureInstallProfileMetricsEvent\" value=\"true\"", File.ReadAllText(Ui.PreferencesFile));
            // Carriage returns are stripped so the expected "\n" matches whatever line ending the
            // log uses.
            Assert.Contains("[Formset Info] Event : TaxReturn created. Mode = New.\n", File.ReadAllText(Path.Combine(Ui.AppFolder, "Logs", "TurboTax.log")).Replace("\r", ""));
        }

        [Fact]
        public void JumpingToATopicNavigatesTheInterviewAndRecordsEachCategoryOnce()
        {
            Ui.NewUser();
            RunWithReturn(main =>
            {
                // Six presses of the interview's Next topic button; each category reached must
                // appear in exactly one line however often it is passed.
                for (int i = 0; i < 6; i++)
                {
                    Press(main, "Next topic");
                }
            });
            string metrics = MetricsLog();
            Assert.Equal(1, Count(metrics, " Income Product="));
            // The File topic's outline identifier maps it to the filter's category name.
            Assert.Equal(1, Count(metrics, " Finish and File Product="));
        }

        [Fact]
        public void StatesTypedInTheStateTaxesTopicAreAddedToTheReturnOnceEach()
        {
            Ui.NewUser();
            RunWithReturn(main =>
            {
                JumpTo(main, "State Taxes");
                // Searches all of Main's descendants for the answer box; indexing [0] throws if
                // none exists.
                TextBox answer = (TextBox)main.Controls.Find("interviewAnswer", true)[0];
                // Types "CA NY" one character at a time, so the text grows through each prefix and
                // each AppendText raises its own change.
                foreach (char key in "CA NY")
                {
                    answer.AppendText(key.ToString());
                }
            });
            string log = File.ReadAllText(Path.Combine(Ui.AppFolder, "Logs", "TurboTax.log")).Replace("\r", "");
            // Counts State Added entries whose list is exactly the argument followed by ". Count";
            // [^\[]* skips the lines between header and list without crossing into the next
            // bracketed entry.
            Func<string, int> added = states => Regex.Matches(log, @"State Added to Return\.\n[^\[]*part of the return : " + states + @"\. Count").Count;
            Assert.NotEqual(0, added("CA NY"));
            // Equal counts tie each CA-only addition to one CA NY addition, e.g. one entry of each
            // gives 1 and 1; a state added twice would raise one side.
            Assert.Equal(added("CA NY"), added("CA"));
        }

        [Fact]
        public void SplitViewAndTheInterviewsFormsButtonRecordTheFormShown()
        {
            Ui.NewUser();
            // Paid entitlement for this test only, reset in finally because the singleton is
            // shared.
            EntitlementService.Instance.IsPaid = true;
            try
            {
                RunWithReturn(main =>
                {
                    JumpTo(main, "State Taxes");
                    Ui.Get<ToolStripMenuItem>(main, "splitViewToolStripMenuItem").PerformClick();
                    // Split view and then the Forms button; the lines below cover the navigations
                    // with FieldIndex 5 and -1 and the entry into forms mode.
                    Press(main, "Forms");
                });
            }
            finally
            {
                EntitlementService.Instance.IsPaid = false;
            }
            string metrics = MetricsLog();
            Assert.Contains("SplitViewExpanded FormId=Form1040; ShortName=Form 1040; FormCopyAddress=; FieldIndex=5; ElementIndex=0; LastStepByStepLocation=EasyStepScreen : Topic = EP_STATE", metrics);
            Assert.Contains("TaxFormNavigated FormID=Form1040; FormCopyAddress=; ShortName=Form 1040; FieldIndex=5;", metrics);
            Assert.Contains("TaxFormNavigated FormID=Form1040; FormCopyAddress=; ShortName=Form 1040; FieldIndex=-1;", metrics);
            Assert.Contains("EnterFormsMode FormId=Form1040; ShortName=Form 1040; FormCopyAddress=; FieldIndex=-1;", metrics);
        }

        [Fact]
        public void AJumpToAUrlRecordsTheImprovedMetricWithItsModeAndUrl()
        {
            Ui.NewUser();
            // As the Help items do, without handing the URL to a browser.
            RunWithReturn(main => ServiceMediator.EventMediator.Publish("Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested", null,
                new JumpToUrlEventArgs("Help menu", "https://help.example/irs")));
            // SKU is the edition the program runs as, left unchanged by this test.
            Assert.Contains("ExternalHelp Mode=Help menu; URL=https://help.example/irs; SKU=Deluxe;", MetricsLog());
        }

        [Fact]
        public void AnHttpsRequestToASelfSignedServerIsRefusedAndRecordedUntilMainCloses()
        {
            Ui.NewUser();
            X509Certificate2 certificate = SelfSigned("127.0.0.1");
            string refused = null;
            string metrics = null;
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                try
                {
                    // The first request is made while Main is open; its URL is kept to match the
                    // recorded line.
                    refused = RequestRefused(certificate);
                }
                finally
                {
                    main.Close();
                }
                // Snapshot taken right after Close; the second request must leave the log
                // unchanged, as the final Equal checks.
                metrics = MetricsLog();
                RequestRefused(certificate);
            });
            // Mono refuses the certificate with or without the validator: what tells is what the validator records.
            Assert.Contains("ServerCertificateValidation Url=" + refused + "; Result=Failure; Reason=SSLError; SSLPolicyError=RemoteCertificateChainErrors", metrics);
            Assert.Equal(metrics, MetricsLog());
        }

        [Fact]
        public void NamedReturnsRecordOnlyTheirAmendOrExtendMetric()
        {
            Ui.NewUser();
            // A unique temp folder keeps the named return from colliding with other runs; it is
            // deleted recursively in finally.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "turbotax-returns-" + Guid.NewGuid().ToString("N"))).FullName;
            string file = Path.Combine(folder, "Doe.tax");
            // A minimal return naming only its form set; the amend line's FileName:Doe comes from
            // the file name.
            File.WriteAllText(file, "<TaxReturn formset=\"Federal1040\" />");
            try
            {
                Ui.Run(() =>
                {
                    // Opens the file at start instead of making a new return, so no
                    // TaxReturnCreated may be recorded.
                    Main main = Ui.Start(file);
                    try
                    {
                        // The host opens amended and extended returns; the program's aggregator is told of each.
                        TaxReturnProject opened = Ui.Get<TaxReturnUseCaseController>(main, "myTaxReturnController").ActiveTaxReturn;
                        foreach (TaxReturnMode mode in new[] { TaxReturnMode.AmendFromReadNewFile, TaxReturnMode.ExtendFromReadNewFile })
                        {
                            // A fresh aggregator reports each mode to the shared
                            // MetricsEventService; the extend line must appear exactly once.
                            new MetricsAggregator().CheckAmmendExtendMetrics(MetricsEventService.Instance, new TaxReturnCreatedEventArgs(opened, mode, DisplayTaxReturnMode.InterviewMode));
                        }
                    }
                    finally
                    {
                        main.Close();
                    }
                });
            }
            finally
            {
                Directory.Delete(folder, true);
            }
            string metrics = MetricsLog();
            Assert.Contains("AmendTaxReturn Action=AmendedReturnExisted; ItemName=Amend, FileName:Doe; FormSetID=Federal1040;", metrics);
            Assert.Equal(1, Count(metrics, "ExtendExistingReturn FormSetID=Federal1040;"));
            Assert.DoesNotContain("TaxReturnCreated", metrics);
        }

        [Fact]
        public void EasyStepTopicJumpsRecordTheirFilteredCategoryOnceAReturn()
        {
            Ui.NewUser();
            RunWithReturn(main =>
            {
                // State Taxes twice, then Income; the repeated jump within one return must add no
                // second line.
                foreach (string topic in new[] { "State Taxes", "State Taxes", "Income" })
                {
                    JumpTo(main, topic);
                }
                // A new return (File > New closes the open one, then makes one) records its last topic again.
                Ui.Get<ToolStripMenuItem>(main, "newTaxReturnToolStripMenuItem").PerformClick();
                Ui.Get<ToolStripMenuItem>(main, "newTaxReturnToolStripMenuItem").PerformClick();
                JumpTo(main, "State Taxes");
            });
            // Two lines, not three: one for each return, with nothing from the repeat.
            Assert.Equal(2, Count(MetricsLog(), " State Taxes Product="));
            // The jump to Income in this test records no line under that name.
            Assert.Equal(0, Count(MetricsLog(), " Income Product="));
        }

        [Fact]
        public void QuickBooksImportEventsRecordTheirDetailsNumberedFromOne()
        {
            Ui.NewUser();
            // Keys are the expected log fragments and values the events that should produce them;
            // lists are numbered from 1, e.g. Misc and Petty become UnassignedQBAccount[1] and
            // [2].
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
            RunWithReturn(main =>
            {
                foreach (QBImportMetricEventArgs args in cases.Values)
                {
                    // Published with no sender on the shared service event mediator.
                    ServiceMediator.EventMediator.Publish("Intuit.Ctg.Wte.Service.Import.QuickBooks.QBImportMetricEvent", null, args);
                }
            });
            string metrics = MetricsLog();
            Assert.All(cases.Keys, expected => Assert.Contains(expected, metrics));
        }

        [Fact]
        public void BookmarksAndTheAuditDefensePurchaseFlowRecordTheirDetails()
        {
            Ui.NewUser();
            // Two typed bookmark items and a plain string; the string must produce no FlagCreated
            // line.
            var bookmarks = new Dictionary<string, object>
            {
                ["interview"] = new InterviewBookmarkElement { TopicId = "EP_STATE", FormSetId = "CA" },
                ["step"] = new EZStepBookmarkElement { EntryPointId = "EP_INCOME", FormSetId = "Federal1040" },
                ["other"] = "other"
            };
            RunWithReturn(main =>
            {
                foreach (var bookmark in bookmarks)
                {
                    ServiceMediator.EventMediator.Publish(BookmarksEvents.UserCreatedBookmark, null,
                        new BookmarkAddedEventArgs { NewBookmark = new BookmarkElement { Title = "Check", Description = bookmark.Key, Item = bookmark.Value } });
                }
                // The audit defense purchase event records its visited pages and payment method as
                // given.
                ServiceMediator.EventMediator.Publish(Entitlement.AuditDefense.PurchaseFlowEvent, null,
                    new Entitlement.AuditDefensePurchaseFlowEventArgs { PurchasePagesVisited = "Offer,Payment", PaymentMethod = "Card" });
            });
            string metrics = MetricsLog();
            Assert.Contains("FlagCreated Title=Check; Description=interview; Type=Interview Bookmark; TopicId=EP_STATE; FormSetId=CA;", metrics);
            Assert.Contains("FlagCreated Title=Check; Description=step; Type=EZ Step Bookmark; EntryPoint=EP_INCOME; FormSetId=Federal1040;", metrics);
            Assert.DoesNotContain("Description=other", metrics);
            Assert.Contains("AuditDefenseFlow PurchaseScreensVisited=Offer,Payment; PaymentMethod=Card;", metrics);
        }

        [Fact]
        public void CertificateChecksReportATrustedChainAsSuccessAndAnUntrustedOrMissingOneAsFailure()
        {
            Ui.NewUser();
            // Rebuilt from RawData so the root store gets the certificate without its private key.
            X509Certificate2 trusted = new X509Certificate2(SelfSigned("trusted.test").RawData);
            // Added to the current user's root store for this test and removed in finally.
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(trusted);
            // The private static callback is invoked through reflection with SslPolicyErrors.None,
            // so the result depends only on the validator's own chain check.
            MethodInfo check = typeof(ServerCertificateValidator).GetMethod("CertificateValidationCallback", BindingFlags.Static | BindingFlags.NonPublic);
            Func<string, X509Certificate, bool> validate = (path, certificate) =>
                (bool)check.Invoke(null, new object[] { WebRequest.Create("https://127.0.0.1/" + path), certificate, null, SslPolicyErrors.None });
            bool[] results = null;
            try
            {
                // Three calls: the trusted certificate, a fresh untrusted self-signed one, and
                // null; they are expected to give true, false and false.
                RunWithReturn(main => results = new[] { validate("trusted", trusted), validate("untrusted", new X509Certificate2(SelfSigned("untrusted.test").RawData)), validate("none", null) });
            }
            finally
            {
                store.Remove(trusted);
                store.Close();
            }
            Assert.Equal(new[] { true, false, false }, results);
            string metrics = MetricsLog();
            Assert.Contains("Url=https://127.0.0.1/trusted; Result=Success;", metrics);
            Assert.Contains("Url=https://127.0.0.1/untrusted; Result=Failure; Reason=CertChainInvalid; SSLPolicyError=None; Exception=None;", metrics);
            // A null certificate fails with ExceptionValidatingCertChain rather than
            // CertChainInvalid.
            Assert.Contains("Url=https://127.0.0.1/none; Result=Failure; Reason=ExceptionValidatingCertChain;", metrics);
        }

        /// <summary>Requests a page from a local TLS server showing the certificate; answers its URL, or null when not refused.</summary>
        private static string RequestRefused(X509Certificate2 certificate)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the URL.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "https://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            // The server accepts one connection on a worker task and attempts the TLS handshake,
            // which fails when the client refuses.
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
            // Ten-second timeout so a stalled handshake cannot hang the test.
            request.Timeout = 10000;
            try
            {
                request.GetResponse().Dispose();
                // A response means the certificate was accepted, so null is returned.
                url = null;
            }
            catch (WebException)
            {
            }
            // Waits up to ten seconds for the server task before stopping the listener; a
            // timed-out wait is not checked.
            server.Wait(10000);
            listener.Stop();
            return url;
        }

        /// <summary>A self-signed certificate for the host name with its private key, made with Mono's own X.509 library.</summary>
        private static X509Certificate2 SelfSigned(string host)
        {
            // A 2048-bit RSA key serves as both subject key and signing key, which makes the
            // certificate self-signed.
            RSA key = new RSACryptoServiceProvider(2048);
            // Loads Mono.Security by its full strong name and drives its builder through
            // reflection.
            Assembly mono = Assembly.Load("Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            Type builderType = mono.GetType("Mono.Security.X509.X509CertificateBuilder");
            // Builder for a version 3 certificate.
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
            // Signs with the same key and returns the encoded certificate bytes.
            byte[] der = (byte[])builderType.GetMethod("Sign", new[] { typeof(AsymmetricAlgorithm) }).Invoke(builder, new object[] { key });
            Type pkcs12Type = mono.GetType("Mono.Security.X509.PKCS12");
            Type certificateType = mono.GetType("Mono.Security.X509.X509Certificate");
            object pkcs12 = Activator.CreateInstance(pkcs12Type);
            // The PKCS#12 blob gets a fixed password, which the X509Certificate2 constructor below
            // uses to read it back.
            pkcs12Type.GetProperty("Password").SetValue(pkcs12, "pw");
            pkcs12Type.GetMethod("AddCertificate", new[] { certificateType }).Invoke(pkcs12, new[] { Activator.CreateInstance(certificateType, der) });
            // The private key goes in as a shrouded key bag, so the returned certificate carries a
            // key and can authenticate as a server.
            pkcs12Type.GetMethod("AddPkcs8ShroudedKeyBag", new[] { typeof(AsymmetricAlgorithm) }).Invoke(pkcs12, new object[] { key });
            return new X509Certificate2((byte[])pkcs12Type.GetMethod("GetBytes", Type.EmptyTypes).Invoke(pkcs12, null), "pw");
        }
    }
}
