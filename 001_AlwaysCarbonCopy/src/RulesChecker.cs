/*
 * Decides whether a sent mail gets the automatic CC or BCC address, by reading the sender's
 * default rule from the XML configuration through XMLWorker and testing the mail against it.
 * CheckRules picks the rule, first the user's own default and else the one stored for the
 * "default" user, and reads its switches. Only a rule set to conditional insertion goes on to
 * CheckRulesWhenOnly, which matches the To line, subject and attachment names against the rule's
 * ';'-separated texts.
 */
using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AlwaysCarbonCopy
{
    class RulesChecker
    {
        private const char m_cSeparator = ';';

        public char Separator
        {
            get
            {
                return m_cSeparator;
            }
        }

        /// <summary>
        /// Returns true when the CC (isCC) or BCC address should be added. If no rule name is found
        /// even for "default", LoadRule fails and returns its fallback with bInsert and bAll set,
        /// so the result is true. Insert off, or Insert on with neither All nor Only, gives false.
        /// </summary>
        public bool CheckRules(string sUserName, bool isCC, Outlook.MailItem mailItem)
        {
            XMLWorker xMLWorker = new XMLWorker();
            XMLWorker.RuleValues ruleValues = new XMLWorker.RuleValues();
            string DefaultRule = xMLWorker.GetDefaultUserRuleName(sUserName, isCC);

            if (string.IsNullOrEmpty(DefaultRule))
            {
                DefaultRule = xMLWorker.GetDefaultUserRuleName("default", isCC);
                ruleValues = xMLWorker.LoadRule("default", DefaultRule, isCC);
            }
            else
                ruleValues = xMLWorker.LoadRule(sUserName, DefaultRule, isCC);

            try
            {
                if (ruleValues.bInsert)
                {
                    if (ruleValues.bAll)
                        return true;

                    if (ruleValues.bOnly)
                        return CheckRulesWhenOnly(ruleValues, mailItem);

                    return false;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        private bool CheckRulesWhenOnly(XMLWorker.RuleValues config, Outlook.MailItem mailItem)
        {
            char[] separator = { this.Separator };
            XMLWorker xMLWorker = new XMLWorker();
            xMLWorker.LoadDefConfig();

            bool rule1 = false, rule2 = false, rule3 = false;
            string[] strTable;

            // Empty entries, as in "a;;b" or a trailing ';', are dropped, so they match nothing.
            strTable = config.sIfTo.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (config.bIfTo && !string.IsNullOrEmpty(config.sIfTo))
                for (int i = 0; i < strTable.Length; i++)
                {
                    // Stored texts are lowercased on save, so only the mail field needs lowering.
                    if (mailItem.To.ToLower().Contains(strTable[i]))
                        rule1 = true;
                }
            else
                rule1 = true;

            strTable = config.sIfSubject.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (config.bIfSubject && !string.IsNullOrEmpty(config.sIfSubject))
                for (int i = 0; i < strTable.Length; i++)
                {
                    if (mailItem.Subject.ToLower().Contains(strTable[i]))
                        rule2 = true;
                }
            else
                rule2 = true;

            // "doc;" checks just "doc".
            strTable = config.sIfAttachment.Split(separator, StringSplitOptions.RemoveEmptyEntries);

            string strAttachments = ""; ;
            if (config.bIfAttachment && !string.IsNullOrEmpty(config.sIfAttachment))
            {
                // Outlook's Attachments collection is 1-based, so the loop runs from 1 to Count
                // inclusive. The names are joined into one string for the token search.
                for (int i = 1; i <= mailItem.Attachments.Count; i++)
                {
                    strAttachments += mailItem.Attachments[i].DisplayName + "  ";
                }

                for (int i = 0; i < strTable.Length; i++)
                {
                    if (strAttachments.ToLower().Contains(strTable[i]))
                        rule3 = true;
                }
            }
            else
                rule3 = true;

            if ((rule1 && rule2) && rule3)
                return true;
            else
                return false;
        }
    }
}
