/*
 * Stores the add-in settings as one XML file in the per-user folder from ConfigDirectoryCheck and
 * reads them back. Config holds every setting as a public field. SaveConfigFile writes each field
 * as an attribute of a single Config element under an AutomaticOutlookPrint root, and
 * LoadConfigFile reads the same attributes back by name. Loading does not throw: any problem
 * yields a Config filled with defaults, which DoPrint then uses for filters, copy count and the
 * temp folder.
 */
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace AutomaticOutlookPrint
{
    class XMLWorker
    {
        #region Config class: description of config file
        /// <summary>
        /// Plain data holder. The subject, sender name, sender address, To and file-type text
        /// fields hold semicolon-separated lists that RulesChecker matches when the paired flag is
        /// on.
        /// </summary>
        public class Config
        {
            public bool bAllIncomingEmails;
            public bool bOnlyThoseEmails;
            public bool bSubjectLine;
            public string sSubjectLine;
            public bool bSenderName;
            public string sSenderName;
            public bool bSenderAddress;
            public string sSenderAddress;
            public bool bToAddress;
            public string sToAddress;
            public bool bPrintEmails;
            public bool bPrintWithFileType;
            public string sPrintWithFileType;
            public bool bResizeFitToPage;
            public bool bCenterImage;
            public bool bCollate;
            public int iNumberOfPrintCopy;
            public string sTempFolder;
            public bool bPrintAutomatically;

            /// <summary>
            /// Sets every field: print all incoming mail, one uncollated copy, no filters or image
            /// options, and attachments saved in the settings folder passed in.
            /// </summary>
            public void SetDefaultConfigValue(string ConfigurationsPath)
            {
                bAllIncomingEmails = true;
                bOnlyThoseEmails = false;
                bSubjectLine = false;
                sSubjectLine = "";
                bSenderName = false;
                sSenderName = "";
                bSenderAddress = false;
                sSenderAddress = "";
                bToAddress = false;
                sToAddress = "";
                bPrintEmails = false;
                bPrintWithFileType = false;
                sPrintWithFileType = "";
                bResizeFitToPage = false;
                bCenterImage = false;
                bCollate = false;
                iNumberOfPrintCopy = 1;
                sTempFolder = ConfigurationsPath;
                bPrintAutomatically = false;
            }
        }
        #endregion Config class: description of config file

        #region Variables
            /// <summary>
            /// Combined with ConfigurationsPath for both saving and loading, so both use the same
            /// file.
            /// </summary>
            private const string m_sConfigFileName = "Automatic Outlook Print.xml";
        #endregion Variables

        #region Properties
            public string ConfigFileName { get { return m_sConfigFileName; } }
        #endregion Properties

        #region Save Config File
        public void SaveConfigFile(Config config)
        {
            // Indentation only changes how the file looks; XmlDocument.Load ignores that
            // whitespace when reading.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            ConfigDirectoryCheck cDirCheck = new ConfigDirectoryCheck();

            try
            {
                // DirectoryCheck creates the folder if needed. False means the folder still does
                // not exist, and nothing is written.
                if (cDirCheck.DirectoryCheck())
                {
                    string configFile = Path.Combine(cDirCheck.ConfigurationsPath, m_sConfigFileName);

                    // XmlWriter.Create overwrites an existing file of that name.
                    XmlWriter writer = XmlWriter.Create(configFile, settings);
                    writer.WriteStartDocument();

                    writer.WriteStartElement("AutomaticOutlookPrint");

                    writer.WriteStartElement("Config");

                    // bool.ToString writes "True" or "False", which bool.Parse reads back. The
                    // attribute names are the file format: each must stay identical to the one
                    // LoadConfigFile reads, spelling included, or saved files stop loading.
                    writer.WriteAttributeString("AllIncomingEmails", config.bAllIncomingEmails.ToString());
                    writer.WriteAttributeString("OnlyThoseEmails", config.bOnlyThoseEmails.ToString());

                    writer.WriteAttributeString("SubjectLineCheck", config.bSubjectLine.ToString());
                    writer.WriteAttributeString("SubjectLineText", config.sSubjectLine.ToString());

                    writer.WriteAttributeString("SenderNameCheck", config.bSenderName.ToString());
                    writer.WriteAttributeString("SenderNameText", config.sSenderName);

                    writer.WriteAttributeString("SenderAddressCheck", config.bSenderAddress.ToString());
                    writer.WriteAttributeString("SenderAddressText", config.sSenderAddress);

                    writer.WriteAttributeString("ToAddressCheck", config.bToAddress.ToString());
                    writer.WriteAttributeString("ToAddressTest", config.sToAddress);

                    writer.WriteAttributeString("PrintEmails", config.bPrintEmails.ToString());
                    writer.WriteAttributeString("PrintWithFileTypeCheck", config.bPrintWithFileType.ToString());
                    writer.WriteAttributeString("PrintWithFileTypeText", config.sPrintWithFileType);
                    writer.WriteAttributeString("NumberOfPrinCopy", config.iNumberOfPrintCopy.ToString());

                    writer.WriteAttributeString("ResizeFitToPage", config.bResizeFitToPage.ToString());
                    writer.WriteAttributeString("CenterIamge", config.bCenterImage.ToString());
                    writer.WriteAttributeString("Collate", config.bCollate.ToString());

                    writer.WriteAttributeString("TempFolder", config.sTempFolder);
                    // The InsertAutomatically attribute carries bPrintAutomatically.
                    writer.WriteAttributeString("InsertAutomatically", config.bPrintAutomatically.ToString());

                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    writer.Flush();
                    writer.Close();
                }
                else
                {
                    MessageBox.Show("Can't save configuration file. Check your permission.", "Automatic Outlook Print",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                // An error while creating or writing the file shows this message instead of
                // reaching the caller.
                MessageBox.Show("Can't save config file", "Automatic Outlook Print",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion Save Config File

        #region Load Config File
        public Config LoadConfigFile()
        {
            Config cConfig = new Config();
            ConfigDirectoryCheck cDirCheck = new ConfigDirectoryCheck();

            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Only the path is built here. Unlike SaveConfigFile, the folder is not created,
                // and a missing file makes Load throw, which leads to defaults.
                string sConfigFile = Path.Combine(cDirCheck.ConfigurationsPath, m_sConfigFileName);

                XmlDocument myxml = new XmlDocument();
                // With no resolver, references to external documents inside the file are not
                // fetched.
                myxml.XmlResolver = null;
                myxml.Load(sConfigFile);

                // Only the first Config element is read. If there is none, elemList[0] is null and
                // the next line throws, giving defaults.
                XmlNodeList elemList = myxml.GetElementsByTagName("Config");

                // Each attribute must exist and parse. bool.Parse ignores case, so "true" also
                // works.
                cConfig.bAllIncomingEmails = bool.Parse(elemList[0].Attributes["AllIncomingEmails"].Value);
                cConfig.bOnlyThoseEmails = bool.Parse(elemList[0].Attributes["OnlyThoseEmails"].Value);

                cConfig.bSubjectLine = bool.Parse(elemList[0].Attributes["SubjectLineCheck"].Value);
                cConfig.sSubjectLine = elemList[0].Attributes["SubjectLineText"].Value;

                cConfig.bSenderName = bool.Parse(elemList[0].Attributes["SenderNameCheck"].Value);
                cConfig.sSenderName = elemList[0].Attributes["SenderNameText"].Value;

                cConfig.bSenderAddress = bool.Parse(elemList[0].Attributes["SenderAddressCheck"].Value);
                cConfig.sSenderAddress = elemList[0].Attributes["SenderAddressText"].Value;

                cConfig.bToAddress = bool.Parse(elemList[0].Attributes["ToAddressCheck"].Value);
                cConfig.sToAddress = elemList[0].Attributes["ToAddressTest"].Value;

                cConfig.bPrintEmails = bool.Parse(elemList[0].Attributes["PrintEmails"].Value);
                cConfig.bPrintWithFileType = bool.Parse(elemList[0].Attributes["PrintWithFileTypeCheck"].Value);
                cConfig.sPrintWithFileType = elemList[0].Attributes["PrintWithFileTypeText"].Value;
                // The copy count is taken as written, with no range check; PrintFiles prints
                // nothing for zero or a negative number.
                cConfig.iNumberOfPrintCopy = int.Parse(elemList[0].Attributes["NumberOfPrinCopy"].Value);

                cConfig.bResizeFitToPage = bool.Parse(elemList[0].Attributes["ResizeFitToPage"].Value);
                cConfig.bCenterImage = bool.Parse(elemList[0].Attributes["CenterIamge"].Value);
                cConfig.bCollate = bool.Parse(elemList[0].Attributes["Collate"].Value);

                cConfig.sTempFolder = elemList[0].Attributes["TempFolder"].Value;
                cConfig.bPrintAutomatically = bool.Parse(elemList[0].Attributes["InsertAutomatically"].Value);
            }
            catch
            {
                // Defaults replace every field, including ones already read before the failure, so
                // a single bad or missing attribute discards all values from the file.
                cConfig.SetDefaultConfigValue(cDirCheck.ConfigurationsPath);
            }
            
            return cConfig;
        }
        #endregion Load Config File
    }
}
