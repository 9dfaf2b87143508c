// Stand-in for the pendant's system settings (Tps.Settings): one XML file, an element a section
// and an attribute a key. The default file ships with the control panel beside its DLL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// The pendant's system settings.
    /// </summary>
    public class TpsFPSystemSettings
    {
        /// <summary>
        /// The name of the default settings file.
        /// </summary>
        public const string DefaultFileName = "FPSystemSettings.xml";

        private readonly string _file;
        private readonly XmlDocument _document = new XmlDocument();
        private readonly List<string[]> _changes = new List<string[]>();

        /// <summary>
        /// Reads the settings file; an empty name reads the default file.
        /// </summary>
        public TpsFPSystemSettings(string file)
        {
            _file = string.IsNullOrEmpty(file) ? DefaultFile : file;
            _document.Load(_file);
        }

        /// <summary>
        /// The default settings file, beside the pendant's assemblies.
        /// </summary>
        public static string DefaultFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultFileName); }
        }

        /// <summary>
        /// Gives the value of a key, or null where the section or key is absent.
        /// </summary>
        public string GetProperty(string section, string key)
        {
            XmlElement element = _document.DocumentElement[section];
            return element != null && element.HasAttribute(key) ? element.GetAttribute(key) : null;
        }

        /// <summary>
        /// Sets the value of a key, adding its section where absent.
        /// </summary>
        public void SetProperty(string section, string key, string value)
        {
            _set(_document, section, key, value);
            _changes.Add(new[] { section, key, value });
        }

        /// <summary>
        /// Writes the values set since the last store into the file, keeping what others stored meanwhile.
        /// </summary>
        public void StoreSettings()
        {
            XmlDocument stored = new XmlDocument();
            stored.Load(_file);
            foreach (string[] change in _changes)
            {
                _set(stored, change[0], change[1], change[2]);
            }
            stored.Save(_file);
            _changes.Clear();
        }

        private static void _set(XmlDocument document, string section, string key, string value)
        {
            XmlElement element = document.DocumentElement[section]
                ?? (XmlElement)document.DocumentElement.AppendChild(document.CreateElement(section));
            element.SetAttribute(key, value);
        }
    }
}
