/*
 * Decides whether an incoming mail should be printed by matching its subject, sender name, sender
 * address and recipients against semicolon-separated lists from the settings. CheckRule calls
 * SmallCheck for each criterion, which skips disabled ones. RuleCheck does the case-insensitive,
 * trimmed, whole-value comparison, and DoPrint also uses it for attachment extensions.
 */
using System;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace AutomaticOutlookPrint
{
    class RulesChecker
    {
        private const string m_sSeparator = ";";
        public string Separator { get { return m_sSeparator; } }

        public bool RuleCheck(string configValue, string incomingMailValue)
        {
            bool bIsColentences = false;

            // Both sides are upper-cased and trimmed, so only the letters must match. The setting
            // "pdf; .PDF" splits into "PDF" and " .PDF", and ".pdf" matches the second entry. A
            // null argument throws here. An empty setting yields no entries, so the result is
            // false.
            configValue = configValue.ToUpper();
            incomingMailValue = incomingMailValue.ToUpper();

            string[] sRuleToCheck = { m_sSeparator };
            string[] sConfigArray = configValue.Split(sRuleToCheck, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < sConfigArray.Length; i ++)
            {
                if (incomingMailValue.Trim() == sConfigArray[i].Trim())
                    bIsColentences = true;
            }
            
            return bIsColentences;
        }

        /// <summary>
        /// A criterion that is turned off counts as matched, so it never blocks printing.
        /// </summary>
        private bool SmallCheck(bool doConfigCheck, string configValue, string incomingMailValue)
        {
            if (doConfigCheck)
                return RuleCheck(configValue, incomingMailValue);
            else
                return true;
        }

        #region Rule check function
        public bool CheckRule(XMLWorker.Config config, Outlook.MailItem mailItem)
        {
            bool doPrint = false;
            bool isSubjectColentences = false;
            bool isSenderNameColentences = false;
            bool isSenderAddressColentences = false;
            bool isToColentences = false;

            // Printing every mail skips all other checks.
            if (config.bAllIncomingEmails)
                doPrint = true;
            else
            {
                isSubjectColentences = SmallCheck(config.bSubjectLine, config.sSubjectLine,
                    mailItem.Subject);

                isSenderNameColentences = SmallCheck(config.bSenderName,
                    config.sSenderName, mailItem.SenderName);

                // The sender address is read even when its check is off, because the argument is
                // evaluated before SmallCheck looks at the flag.
                GetSenderAddress gAddress = new GetSenderAddress();
                isSenderAddressColentences = SmallCheck(config.bSenderAddress,
                    config.sSenderAddress, gAddress.GetSendersEmailAdress(mailItem));

                isToColentences = SmallCheck(config.bToAddress, config.sToAddress,
                    mailItem.To);                
                // To joins the recipients with the separator, so each one is checked on its own.
                if (config.bToAddress)
                    foreach (string sTo in mailItem.To.Split(m_sSeparator.ToCharArray()))
                        isToColentences |= RuleCheck(config.sToAddress, sTo);
                
                // Every enabled criterion must match. For To "Ann; Bob" and the setting "bob", the
                // whole string fails, but the part " Bob" matches, so the To check passes.
                doPrint = (isSubjectColentences && isSenderNameColentences &&
                    isSenderAddressColentences && isToColentences) ? true : false;
            }      
      
            return doPrint;
        }
        #endregion
    }
}
