using System.Collections.Generic;

using Outlook = Microsoft.Office.Interop.Outlook;
using System.IO;

using System.Windows.Forms;

namespace AutomaticOutlookPrint
{
    class DoPrint
    {
        public void PrintEmail(Outlook.MailItem mailItem)
        {
            try
            {
                mailItem.PrintOut();

                // The mail is set back to unread after printing.
                mailItem.UnRead = true;
            }
            catch { }
        }

        /// <summary>
        /// Saves the matching attachments into the temp folder of the settings (by default the
        /// config folder), prints them and then deletes them.
        /// </summary>
        public void PrintAttachments(Outlook.MailItem mailItem)
        {
            try
            {
                ConfigDirectoryCheck cDirCheck = new ConfigDirectoryCheck();
                cDirCheck.DirectoryCheck();

                XMLWorker.Config config = new XMLWorker.Config();
                XMLWorker xmlFileWorker = new XMLWorker();
                config = xmlFileWorker.LoadConfigFile();

                RulesChecker rChecker = new RulesChecker();

                List<string> files = new List<string>();

                for (int i = 1; i <= mailItem.Attachments.Count; i ++)
                {
                    // Only the file-name part of the display name is kept, and "." and ".." are
                    // skipped, so the saved path cannot leave the temp folder.
                    string sName = Path.GetFileName(mailItem.Attachments.Item(i).DisplayName);
                    if (string.IsNullOrEmpty(sName) || sName == "." || sName == "..")
                        continue;

                    string file = Path.Combine(config.sTempFolder, sName);

                    // The extension includes its dot, so file-type entries must be written as
                    // ".pdf" to match. A second attachment of the same name gets its number in
                    // front, and one that cannot be saved is left out.
                    if (files.Contains(file))
                        file = Path.Combine(config.sTempFolder, i + " " + sName);
                    if (rChecker.RuleCheck(config.sPrintWithFileType, Path.GetExtension(file)))
                    {
                        try
                        {
                            mailItem.Attachments.Item(i).SaveAsFile(file);
                            files.Add(file);
                        }
                        catch { }
                    }
                }

                Print pPrint = new Print();
                pPrint.PrintFiles(files, config.iNumberOfPrintCopy, config.bCollate, 
                    config.bResizeFitToPage, config.bCenterImage, true);

                mailItem.UnRead = true;
            }
            catch { }
        }
    }
}
