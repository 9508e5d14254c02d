// Stand-in for the host's tax return contents (not the real library).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Intuit.Ctg.Wte.UseCase.TaxReturn
{
    /// <summary>
    /// What the open return holds: named text fields (interview answers, flags, forms list), kept
    /// as a small XML file: &lt;TaxReturn formset=".."&gt;&lt;Field name=".."&gt;value&lt;/Field&gt;...&lt;/TaxReturn&gt;.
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

        internal string ToXml()
        {
            return new XElement("TaxReturn", new XAttribute("formset", FormsetId ?? string.Empty),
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
            TaxReturnData data = new TaxReturnData((string)root.Attribute("formset"));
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
    }
}
