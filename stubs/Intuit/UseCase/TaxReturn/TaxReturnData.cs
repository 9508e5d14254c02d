// Stand-in for the host's tax return contents (not the real library).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace Intuit.Ctg.Wte.UseCase.TaxReturn
{
    /// <summary>
    /// What the open return holds: named text fields (interview answers, flags, forms list), kept
    /// as a small XML file: &lt;TaxReturn formset=".." password=".."&gt;&lt;Field name=".."&gt;value&lt;/Field&gt;...&lt;/TaxReturn&gt;.
    /// </summary>
    internal sealed class TaxReturnData
    {
        private readonly Dictionary<string, string> myFields = new Dictionary<string, string>();

        internal TaxReturnData(string formsetId)
        {
            FormsetId = formsetId;
        }

        /// <summary>The open return's contents; null when none is open.</summary>
        internal static TaxReturnData Active { get; set; }

        internal string FormsetId { get; private set; }

        /// <summary>The return's file; null until it is first saved.</summary>
        internal string FileName { get; set; }

        /// <summary>True when a field changed since the last save.</summary>
        internal bool Dirty { get; set; }

        /// <summary>The salted hash of the return's password ("salt:hash", base 64); null when it has none.</summary>
        internal string Password { get; private set; }

        internal IEnumerable<string> Names
        {
            get { return myFields.Keys.OrderBy(k => k, StringComparer.Ordinal).ToList(); }
        }

        /// <summary>Raised after a field changes.</summary>
        internal event EventHandler Changed;

        internal string Get(string name)
        {
            string value;
            return myFields.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>Sets a field; an empty value removes it.</summary>
        internal void Set(string name, string value)
        {
            value = value ?? string.Empty;
            if (Get(name) == value)
            {
                return;
            }
            if (value.Length == 0)
            {
                myFields.Remove(name);
            }
            else
            {
                myFields[name] = value;
            }
            Dirty = true;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Keeps a salted hash of the password (an empty one removes it); a change like a field's.</summary>
        internal void SetPassword(string password)
        {
            Password = password.Length == 0 ? null : Hash(password, null);
            Dirty = true;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>True when this is the return's password.</summary>
        internal bool IsPassword(string password)
        {
            return password != null && Hash(password, Convert.FromBase64String(Password.Split(':')[0])) == Password;
        }

        internal string ToXml()
        {
            return new XElement("TaxReturn", new XAttribute("formset", FormsetId ?? string.Empty), Password == null ? null : new XAttribute("password", Password),
                Names.Select(n => new XElement("Field", new XAttribute("name", n), myFields[n]))).ToString();
        }

        /// <summary>Reads a return written by ToXml; throws InvalidDataException for anything else.</summary>
        internal static TaxReturnData FromXml(string xml)
        {
            XElement root;
            try
            {
                root = XElement.Parse(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                throw new InvalidDataException("not a tax return file (" + ex.Message + ")", ex);
            }
            if (root.Name != "TaxReturn")
            {
                throw new InvalidDataException("not a tax return file (root element " + root.Name + ")");
            }
            TaxReturnData data = new TaxReturnData((string)root.Attribute("formset")) { Password = (string)root.Attribute("password") };
            foreach (XElement field in root.Elements("Field"))
            {
                string name = (string)field.Attribute("name");
                if (!string.IsNullOrEmpty(name) && field.Value.Length > 0)
                {
                    data.myFields[name] = field.Value;
                }
            }
            return data;
        }

        /// <summary>"salt:hash" of the password by PBKDF2; a new random salt when none is given.</summary>
        private static string Hash(string password, byte[] salt)
        {
            using (Rfc2898DeriveBytes pbkdf2 = salt == null ? new Rfc2898DeriveBytes(password, 16, 10000) : new Rfc2898DeriveBytes(password, salt, 10000))
            {
                return Convert.ToBase64String(pbkdf2.Salt) + ":" + Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }
    }
}
