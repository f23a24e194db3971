/*
 * Stores the add-in's settings as attributes of a single Config element in an XML file under the
 * user's profile, and reads them back. DateStampConfig carries those settings between the setup
 * form, FormatTemplateText and this class. Loading falls back to defaults on any failure. If
 * m_master is set and the user declines setup, loading also closes that form.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;


namespace DateTimeStampAddIn
{
    class XMLWorker
    {
        #region Classes

        /// <summary>
        /// Has no initializers, so its strings stay null until they are assigned.
        /// </summary>
        public class DateStampConfig
        {
            public bool bInsertAutomaticly;
            public string sTemplateText;
            public string sDateFormat; 
            public bool bInsertSubject;
            public bool bInsertBody;
            public string sDateFormatList;
        }

        #endregion

        #region Fields

        /// <summary>
        /// The path ends with a backslash, so the file name can be appended directly.
        /// </summary>
        private string m_sConfigurationsPath = Environment.GetEnvironmentVariable("USERPROFILE") + @"\Application Data\Date Time Stamp Add In\";
        private string m_sConfigFileName = "Date Stamp Config.xml";
        /// <summary>
        /// Only the setup form sets this field. For other callers it stays null, so a declined
        /// setup closes nothing.
        /// </summary>
        public DateStampAddIn.frmDateStampTemplate m_master;
        #endregion

        #region Public methods

        public void SaveXMLConfig(DateStampConfig dsc)
        {
            try
            {
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;
                string sPath = m_sConfigurationsPath + m_sConfigFileName;

                // CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(m_sConfigurationsPath))
                    Directory.CreateDirectory(m_sConfigurationsPath);

                // XmlWriter.Create overwrites any existing file. The writer escapes quotes, < and
                // & in attribute values.
                XmlWriter xw = XmlWriter.Create(sPath, xws);
                xw.WriteStartDocument();
                xw.WriteStartElement("DateStampConfig");
                xw.WriteStartElement("Config");
                xw.WriteAttributeString("TemplateText", dsc.sTemplateText);
                xw.WriteAttributeString("DateFormat", dsc.sDateFormat);
                xw.WriteAttributeString("InsertAutomaticly", dsc.bInsertAutomaticly.ToString());
                xw.WriteAttributeString("InsertSubject", dsc.bInsertSubject.ToString());
                // The attribute is named "InserBody", and LoadXMLConfig reads the same spelling,
                // so the two must change together.
                xw.WriteAttributeString("InserBody", dsc.bInsertBody.ToString());
                xw.WriteAttributeString("DateFormatList",dsc.sDateFormatList);
                xw.WriteEndElement();
                xw.WriteEndElement();
                xw.Close();
                xw.Flush();
            }
            catch
            {
                // The failure is only reported to the user, so the caller continues as if the save
                // had succeeded.
                MessageBox.Show("Can't save config file", "Date Time Stamp", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        public DateStampConfig LoadXMLConfig()
        {
            DateStampConfig dsc = new DateStampConfig();

            try
            {
                XmlReaderSettings xrs = new XmlReaderSettings();
                string sPath = m_sConfigurationsPath + m_sConfigFileName;
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, the document does not load external DTDs or entities.
                xmldoc.XmlResolver = null;
                string sR = File.ReadAllText(sPath);
                xmldoc.LoadXml(sR);
                XmlNodeList xnl = null;
                // Only the first Config element is read. A missing attribute makes .Value throw,
                // which sends control to the catch.
                xnl = xmldoc.GetElementsByTagName("Config");
                dsc.sTemplateText = xnl[0].Attributes["TemplateText"].Value;
                dsc.sDateFormat = xnl[0].Attributes["DateFormat"].Value;
                // bool.Parse accepts "True" and "False", which is what bool.ToString wrote in
                // SaveXMLConfig.
                dsc.bInsertAutomaticly = bool.Parse(xnl[0].Attributes["InsertAutomaticly"].Value);
                dsc.bInsertBody = bool.Parse(xnl[0].Attributes["InserBody"].Value);
                dsc.bInsertSubject = bool.Parse(xnl[0].Attributes["InsertSubject"].Value);
                dsc.sDateFormatList = xnl[0].Attributes["DateFormatList"].Value;
            }
            catch
            {
                // Answering Yes, or having no m_master, leaves the form open, and the defaults
                // below are returned.
                if(MessageBox.Show("Date Stamp Add-in have not been set up yet. Would you like to configure it now?", "Date Time Stamp", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No && m_master != null)
                    m_master.Close();
                // The default format comes from the culture's short date pattern, each day, month
                // and year field becoming dd, mm and yyyy. For example, "dd.MM.yy" becomes
                // "dd.mm.yyyy" and "M/d/yyyy" becomes "mm/dd/yyyy".
                string sDateFormat = System.Text.RegularExpressions.Regex.Replace(
                    System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, "d+|M+|y+",
                    m => m.Value[0] == 'd' ? "dd" : m.Value[0] == 'M' ? "mm" : "yyyy");
                // All six fields are reset, so values read before the exception do not mix with
                // the defaults. The empty list leaves only the designer's formats in the combo.
                dsc.sTemplateText = "";
                dsc.sDateFormat = sDateFormat;
                dsc.bInsertAutomaticly = false;
                dsc.bInsertBody = false;
                dsc.bInsertSubject = false;
                dsc.sDateFormatList = "";
            }

            return dsc;
        }

        #endregion
    }
}
