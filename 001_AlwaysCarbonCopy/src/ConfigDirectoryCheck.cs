using System;
using System.IO;
using System.Xml;

namespace AlwaysCarbonCopy
{
    /// <summary>
    /// Builds the per-user settings file path from USERPROFILE and makes sure the file exists.
    /// </summary>
    class ConfigDirectoryCheck
    {
        #region Variables
            private string m_sConfigurationsPath = Environment.GetEnvironmentVariable("USERPROFILE") +
                "\\Application Data\\Always Carbon Copy\\";
            private const string m_sConfigFileName = "Always Carbon Copy.xml";
        #endregion Variables

        #region Properties
        public string ConfigFileName { get { return m_sConfigurationsPath + m_sConfigFileName; } }
        #endregion Properties

        #region File check function
        /// <summary>
        /// A missing file is created, folder included, in the layout XMLWorker reads: the settings
        /// element last in the document, holding SendTo and InsertAutomaticallyOnSent, with a first
        /// child for the User elements. Creation errors are ignored, and the result reflects only
        /// whether the file exists afterwards.
        /// </summary>
        public bool FileCheck()
        {
            try
            {
                if (!File.Exists(ConfigFileName))
                {
                    Directory.CreateDirectory(m_sConfigurationsPath);

                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    using (XmlWriter writer = XmlWriter.Create(ConfigFileName, settings))
                    {
                        writer.WriteStartDocument();
                        writer.WriteStartElement("AlwaysCarbonCopy");
                        writer.WriteAttributeString("SendTo", "");
                        writer.WriteAttributeString("InsertAutomaticallyOnSent", "false");
                        writer.WriteStartElement("Users");
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                }
            }
            catch { }

            return File.Exists(ConfigFileName);
        }
        #endregion File check function
    }
}
