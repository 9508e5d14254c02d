/*
 * Hooks a process-wide certificate check into ServicePointManager and reports each outcome as a
 * metrics event. Register and Unregister add or remove the callback once, guarded by a static
 * flag. For each TLS handshake, the callback rejects any connection that the runtime already
 * flagged with policy errors. Otherwise it builds a fresh chain with online revocation checking
 * over the entire chain, except for the configured metrics URL, which is accepted without that
 * build. Every path ends in ReportCertValidationResult, which logs failures and publishes a
 * property dictionary through the use-case mediator.
 */
namespace TurboTax
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using Intuit.Ctg.Map;
    using Intuit.Ctg.Wte.Kernel.Config;
    using Intuit.Ctg.Wte.UseCase;

    /// <summary>
    /// Validates Certificate received from Server
    /// </summary>
    [Localizable(false)]
    public static class ServerCertificateValidator
    {
        #region DataMembers
        /// <summary>
        /// Tracks whether the callback is attached, so repeated Register calls don't add the same
        /// delegate twice and Unregister only removes what was added.
        /// </summary>
        private static bool myRegistered = false;
        /// <summary>
        /// Lower-cased metrics URL; empty means it has not yet been read from configuration.
        /// </summary>
        private static string myMetricsEndPoint = string.Empty;
        #endregion DataMembers

        /// <summary>
        /// Register CertificateValidationCallback
        /// </summary>
        public static void Register()
        {
            if (!myRegistered)
            {
                ServicePointManager.ServerCertificateValidationCallback += CertificateValidationCallback;
                myRegistered = true;
            }
        }

        /// <summary>
        /// Un-register CertificateValidationCallback
        /// </summary>
        public static void Unregister()
        {
            if (myRegistered)
            {
                ServicePointManager.ServerCertificateValidationCallback -= CertificateValidationCallback;
                myRegistered = false;
            }
        }
        #region Private
        /// <summary>
        /// URL for TrinityMetrics
        /// </summary>
        private static string MetricsEndPoint
        {
            get
            {
                // When the configuration has no entry the default is empty, so the value stays
                // empty and configuration is read again on the next access.
                if (String.IsNullOrEmpty(myMetricsEndPoint))
                {
                    myMetricsEndPoint = ConfigManager.GetString(
                        ConfigConst.ProductUrlConfiguration,
                        "TrinityMetrics.Topic",
                        String.Empty).ToLower(); ;
                }

                return myMetricsEndPoint;
            }
        }

        /// <summary>
        /// Certificate should not be validated for Trinity metrics URL
        /// </summary>
        /// <param name="url"></param>
        /// <returns>true or false</returns>
        private static bool ShouldValidateCert(string url)
        {
            // Both sides are lower-cased, so the match ignores case, but it must equal the whole
            // absolute URI: the metrics URL with an added query string is still validated.
            return (MetricsEndPoint != url.ToLower());
        }

        /// <summary>
        /// Certificate validation callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns>returns</returns>
        private static bool CertificateValidationCallback(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            bool result = false;
            WebRequest request = sender as WebRequest;
            // When the sender is not a WebRequest or has no URI, the literal "Empty" is used as
            // the URL for both the comparison and the report.
            string url = (request != null && request.RequestUri != null) ? request.RequestUri.AbsoluteUri : "Empty";

            // If there is no SSL Policy error, proceed to validate the Certificate chain
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                try
                {
                    // A new chain is built instead of reusing the chain argument, so this policy
                    // applies: every certificate in the chain is checked online, and fetching
                    // revocation data may wait up to one minute.
                    X509Chain x509Chain = new X509Chain();
                    x509Chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                    x509Chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                    x509Chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                    x509Chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                    // For the metrics URL the build is skipped and result is true; otherwise the
                    // certificate is cast to X509Certificate2, and a failed cast throws into the
                    // catch below, leaving result false.
                    result = ShouldValidateCert(url) ? x509Chain.Build((X509Certificate2)certificate) : true;

                    if (!result)
                    {
                        // The chain reported here is the one the runtime passed in, not x509Chain,
                        // so its element subjects appear in the failure properties.
                        ReportCertValidationResult(false, url, "CertChainInvalid", sslPolicyErrors, null, chain);
                    }
                    else
                    {
                        ReportCertValidationResult(true, url);
                    }
                }
                catch (Exception ex)
                {
                    ReportCertValidationResult(false, url, "ExceptionValidatingCertChain", sslPolicyErrors, ex);
                }
            }
            else
            {
                // Any SslPolicyErrors value other than None, such as a name mismatch, rejects the
                // connection without building a chain.
                ReportCertValidationResult(false, url, "SSLError", sslPolicyErrors);
            }

            // False makes the runtime refuse the TLS connection.
            return result;
        }

        /// <summary>
        /// Report Certificate validation result for metrics
        /// </summary>
        /// <param name="bSuccess"></param>
        /// <param name="url"></param>
        /// <param name="failureReason"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <param name="ex"></param>
        /// <param name="chain"></param>
        private static void ReportCertValidationResult(
            bool bSuccess,
            string url,
            string failureReason = "",
            SslPolicyErrors sslPolicyErrors = SslPolicyErrors.None,
            Exception ex = null,
            X509Chain chain = null)
        {
            // Failures are written to the error log line by line before the same data is collected
            // for metrics; successes are only published.
            if (!bSuccess)
            {
                Logger.Instance().Error("Certificate Validation Failed.\nUrl : " + url);
                Logger.Instance().Error("Reason : " + failureReason);
                Logger.Instance().Error("SSLPolicyError : " + sslPolicyErrors.ToString());
                if (ex != null)
                {
                    Logger.Instance().Error("Exception : ", ex);
                }
            }

            Dictionary<string, string> properties = new Dictionary<string, string>();
            properties["Url"] = url;
            properties["Result"] = bSuccess ? "Success" : "Failure";

            if (!bSuccess)
            {
                properties["Reason"] = failureReason;
                properties["SSLPolicyError"] = sslPolicyErrors.ToString();
                properties["Exception"] = (ex != null) ? ex.Message : "None";

                // Chain details are added only in the CertChainInvalid case, the one call site
                // that passes a chain.
                if (chain != null && chain.ChainElements != null)
                {
                    string chainLength = chain.ChainElements.Count.ToString();
                    properties["ChainLength"] = chainLength;
                    Logger.Instance().Error("CertChainLength :" + chainLength);

                    for (int i = 0; i < chain.ChainElements.Count; ++i)
                    {
                        X509ChainElement element = chain.ChainElements[i];

                        if (element != null && element.Certificate != null)
                        {
                            // D2 pads the index to two digits: a three-element chain yields
                            // ChainElement-00, ChainElement-01 and ChainElement-02 next to
                            // ChainLength "3".
                            string key = "ChainElement-" + i.ToString("D2");
                            string value = element.Certificate.SubjectName.Name;
                            if (!properties.ContainsKey(key))
                            {
                                properties[key] = value;
                            }

                            Logger.Instance().Error(key + " : " + value);
                        }
                    }
                }
            }

            // Published for both outcomes, so metrics see every checked URL with Result set to
            // Success or Failure.
            UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Map.MetricsEvent", null, new MetricsAggregatorEventArgs("ServerCertificateValidation", properties));
        }
        #endregion
    }
}
