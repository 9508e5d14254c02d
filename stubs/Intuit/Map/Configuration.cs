// Stand-in for the vendor framework's configuration object (not the real library).
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Intuit.Ctg.Map.Base.Config;

namespace Intuit.Ctg.Map
{
    /// <summary>
    /// One configuration file in memory: &lt;Configuration&gt; with &lt;Setting key value/&gt; and
    /// &lt;Section name&gt; children, or Url.Config's &lt;Root&gt;&lt;ProductUrl&gt;&lt;entry key value/&gt;.
    /// </summary>
    internal sealed class Configuration : IBaseConfiguration
    {
        private static readonly object myFileLock = new object();
        private readonly XmlDocument myDocument;

        private Configuration(XmlDocument document)
        {
            myDocument = document;
        }

        /// <summary>Reads the file; a missing or malformed file gives an empty configuration.</summary>
        public static Configuration Load(string path)
        {
            XmlDocument document = new XmlDocument();
            lock (myFileLock)
            {
                try
                {
                    if (File.Exists(path))
                    {
                        document.Load(path);
                    }
                    else
                    {
                        Logger.Instance().Info("Configuration file not found, defaults apply: " + path);
                    }
                }
                catch (XmlException ex)
                {
                    Logger.Instance().Error("Configuration file is not well-formed XML, defaults apply: " + path + " (" + ex.Message + ")");
                    document = new XmlDocument();
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    Logger.Instance().Error("Configuration file cannot be read, defaults apply: " + path + " (" + ex.Message + ")");
                    document = new XmlDocument();
                }
            }
            if (document.DocumentElement == null)
            {
                document.AppendChild(document.CreateElement("Configuration"));
            }
            return new Configuration(document);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            string text = GetString(key);
            bool value;
            if (text == null)
            {
                return defaultValue;
            }
            if (!bool.TryParse(text.Trim(), out value))
            {
                throw new ConfigInvalidException("Setting '" + key + "' is not a boolean: " + text);
            }
            return value;
        }

        public int GetInteger(string key, int defaultValue)
        {
            string text = GetString(key);
            int value;
            if (text == null)
            {
                return defaultValue;
            }
            if (!int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                throw new ConfigInvalidException("Setting '" + key + "' is not an integer: " + text);
            }
            return value;
        }

        public string GetString(string key)
        {
            XmlElement setting = Find(key);
            return setting == null ? null : setting.GetAttribute("value");
        }

        public string GetString(string key, string defaultValue)
        {
            return GetString(key) ?? defaultValue;
        }

        public void SetBoolean(string key, bool value)
        {
            Set(key, value ? "true" : "false");
        }

        public void SetInteger(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void SetString(string key, string value)
        {
            Set(key, value);
        }

        /// <summary>Copies the named section's children into a fresh document and runs the XPath there.</summary>
        public string GetSectionValue(string sectionName, string xpath, string defaultValue)
        {
            foreach (XmlNode node in myDocument.DocumentElement.SelectNodes("Section"))
            {
                XmlElement section = (XmlElement)node;
                if (section.GetAttribute("name") != sectionName)
                {
                    continue;
                }
                XmlDocument fresh = new XmlDocument();
                XmlElement root = fresh.CreateElement("Section");
                fresh.AppendChild(root);
                foreach (XmlNode child in section.ChildNodes)
                {
                    root.AppendChild(fresh.ImportNode(child, true));
                }
                try
                {
                    XmlNode match = fresh.SelectSingleNode(xpath);
                    if (match != null)
                    {
                        return match is XmlElement ? match.InnerText : match.Value;
                    }
                }
                catch (System.Xml.XPath.XPathException ex)
                {
                    Logger.Instance().Error("Bad XPath '" + xpath + "' for section " + sectionName, ex);
                }
                return defaultValue;
            }
            return defaultValue;
        }

        /// <summary>Writes the configuration to the file.</summary>
        public void Save(string path)
        {
            lock (myFileLock)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    myDocument.Save(path);
                }
                catch (IOException ex)
                {
                    throw new ProviderUpdateException("Cannot write configuration " + path + ": " + ex.Message, ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new ProviderUpdateException("Cannot write configuration " + path + ": " + ex.Message, ex);
                }
            }
            Logger.Instance().Info("Stored configuration " + path);
        }

        private XmlElement Find(string key)
        {
            foreach (XmlNode node in myDocument.DocumentElement.SelectNodes("Setting | ProductUrl/entry"))
            {
                XmlElement setting = (XmlElement)node;
                if (setting.GetAttribute("key") == key)
                {
                    return setting;
                }
            }
            return null;
        }

        /// <summary>Sets a string value in memory (for other stand-ins in this assembly).</summary>
        internal void Set(string key, string value)
        {
            XmlElement setting = Find(key);
            if (setting == null)
            {
                setting = myDocument.CreateElement("Setting");
                setting.SetAttribute("key", key);
                myDocument.DocumentElement.AppendChild(setting);
            }
            setting.SetAttribute("value", value);
        }
    }
}
