// Stand-in for the vendor framework's file security helpers (not the real library; no decoder, no key).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace Intuit.Ctg.Map.Security
{
    /// <summary>A file failed its integrity check.</summary>
    public class InvalidSignatureException : Exception
    {
        public InvalidSignatureException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Checks a configuration file: it must exist and be well-formed XML, and when a sibling
    /// "&lt;file&gt;.sig" exists it must hold the file's SHA-256 as hex.
    /// </summary>
    public class FileSignatureHandler
    {
        /// <exception cref="InvalidSignatureException">The file is missing, malformed or does not match its .sig.</exception>
        public void VerifySignature(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw Fail("The configuration file is missing: " + path);
            }
            try
            {
                new XmlDocument().Load(path);
            }
            catch (XmlException ex)
            {
                throw Fail("The configuration file is damaged: " + path + " (" + ex.Message + ")");
            }
            string signaturePath = path + ".sig";
            if (File.Exists(signaturePath))
            {
                string expected = File.ReadAllText(signaturePath).Trim();
                string actual;
                using (SHA256 sha = SHA256.Create())
                {
                    actual = BitConverter.ToString(sha.ComputeHash(File.ReadAllBytes(path))).Replace("-", string.Empty);
                }
                if (!string.Equals(expected, actual, StringComparison.OrdinalIgnoreCase))
                {
                    throw Fail("The configuration file has been changed: " + path);
                }
            }
            Logger.Instance().Info("Configuration file verified: " + path);
        }

        private static InvalidSignatureException Fail(string message)
        {
            Logger.Instance().Error(message);
            return new InvalidSignatureException(message);
        }
    }

    /// <summary>Tells whether an XML document is encrypted; this stand-in encrypts nothing.</summary>
    public static class Encoder
    {
        /// <summary>Name of the default key (no key material).</summary>
        public static string DefaultKey
        {
            get { return "Default"; }
        }

        /// <summary>True when the document is an XML-Encryption &lt;EncryptedData&gt; element.</summary>
        public static bool IsEncrypted(XmlDocument document)
        {
            return document != null && document.DocumentElement != null && document.DocumentElement.LocalName == "EncryptedData";
        }
    }

    /// <summary>Decryption is not provided by this stand-in.</summary>
    public class Decoder
    {
        private readonly string myKeyName;

        public Decoder(string keyName)
        {
            myKeyName = keyName;
        }

        /// <exception cref="NotSupportedException">Always: the stand-in has no decoder.</exception>
        public XmlDocument DecryptToXmlDocument(XmlDocument document)
        {
            throw new NotSupportedException("Encrypted documents are not supported (key " + myKeyName + ").");
        }
    }
}
