/*
 * Reads and writes the add-in's XML configuration file. Its last top-level node holds the global
 * SendTo and InsertAutomaticallyOnSent attributes, and that node's first child holds the User
 * elements. Each User has To, DefaultCC and DefaultBCC attributes and a Rules element with CC and
 * BCC lists of Rule elements, one attribute per RuleValues field. Every public method loads the
 * file afresh, finds nodes by XPath built with XPathLiteral, edits them and saves the whole file,
 * so no document is kept between calls. A User must be added by SaveUserConfig before SaveCCRule
 * or SaveBCCRule can find a list to write into.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;


namespace AlwaysCarbonCopy
{
    class XMLWorker
    {
        /// <summary>
        /// Resolved once per instance. Every load and save below uses this path.
        /// </summary>
        string m_sFileName = new ConfigDirectoryCheck().ConfigFileName;

        /// <summary>
        /// Global send address. It changes only through the property, LoadDefConfig or
        /// SaveDefConfig.
        /// </summary>
        private string m_sSendTo;
        public string SendTo
        {
            get
            {
                return m_sSendTo;
            }
            set
            {
                m_sSendTo = value;
            }
        }

        private bool m_bInsertAutomatically;
        public bool InsertAutomatically
        {
            get
            {
                return m_bInsertAutomatically;
            }
            set
            {
                m_bInsertAutomatically = value;
            }
        }

        /// <summary>
        /// Quotes a value as an XPath string literal so that names containing quotes still select
        /// correctly. O'Brien has no double quote and becomes "O'Brien". The value a'b"c has both
        /// kinds, so it is split at each apostrophe into concat('a',"'",'b"c'). Null gives the
        /// empty literal ''.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null)
                return "''";
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Any failure, such as a missing file, a missing attribute or text other than true or
        /// false, is swallowed and leaves both fields as they were.
        /// </summary>
        public void LoadDefConfig()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_sFileName);
                XmlNode configNode = doc.LastChild;
                this.m_sSendTo = configNode.Attributes["SendTo"].Value;
                this.m_bInsertAutomatically = bool.Parse(configNode.Attributes["InsertAutomaticallyOnSent"].Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes both global values as lowercase attributes of the root node. SetNamedItem
        /// replaces an attribute of the same name, so repeated saves add no duplicates. Nothing is
        /// written when FileCheck returns false.
        /// </summary>
        public void SaveDefConfig()
        {
            try
            {
                if (new ConfigDirectoryCheck().FileCheck())
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(m_sFileName);

                    XmlNode nAtt;
                    XmlNode root = doc.LastChild;

                    nAtt = doc.CreateNode(XmlNodeType.Attribute, "InsertAutomaticallyOnSent", null);
                    // bool.Parse ignores case, so LoadDefConfig reads this lowercase text back.
                    nAtt.Value = m_bInsertAutomatically.ToString().ToLower();
                    root.Attributes.SetNamedItem(nAtt);

                    nAtt = doc.CreateNode(XmlNodeType.Attribute, "SendTo", null);
                    // A SendTo that was never set is saved empty.
                    nAtt.Value = (m_sSendTo ?? "").ToLower();
                    root.Attributes.SetNamedItem(nAtt);

                    doc.Save(m_sFileName);
                }
            }
            catch
            {
                MessageBox.Show("Can't save config file", "Always Carbon Copy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rewrites the User whose To matches, or adds a new one. Stored To values are lowercase
        /// and the XPath comparison is exact, so a mixed-case sUserTo finds no match and takes the
        /// add path.
        /// </summary>
        public void SaveUserConfig(string sUserTo, string sDefaultCC, string sDefaultBCC)
        {
            ConfigDirectoryCheck configDirectoryCheck = new ConfigDirectoryCheck();

            if (configDirectoryCheck.FileCheck())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                XmlDocument doc = new XmlDocument();
                doc.Load(m_sFileName);

                // Users sit under the root node's first child, the same base that every lookup in
                // this class uses.
                XmlNode root = doc.LastChild.FirstChild;
                XmlNodeList userList = root.SelectNodes("descendant::User[@To=" + XPathLiteral(sUserTo) + "]");
                if (userList.Count != 0)        // User just exist, we have to update
                {
                    this.UpDateUser(doc, userList[0], sUserTo, sDefaultCC, sDefaultBCC);
                }
                else  // first time when user will be add to config file
                {
                    this.SaveUser(doc, sUserTo, sDefaultCC, sDefaultBCC);
                }
            }
            else
            {
                MessageBox.Show("Can't save configuration file. Check your permission.", "Always Carbon Copy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Appends a User with empty Rules/CC and Rules/BCC children, which give SaveCCRule and
        /// SaveBCCRule a list to write into. An empty or null sTo saves nothing and shows no
        /// message. A null default name throws inside the try and shows the error box.
        /// </summary>
        private void SaveUser(XmlDocument doc, string sTo, string sDefaultCC, string sDefaultBCC)
        {
            try
            {
                if (!string.IsNullOrEmpty(sTo))
                {
                    XmlNode node;
                    XmlNode root = doc.LastChild;

                    root = doc.LastChild.FirstChild;

                    XmlNode newUserNode = doc.CreateNode(XmlNodeType.Element, "User", null);
                    node = doc.CreateNode(XmlNodeType.Attribute, "To", null);
                    node.Value = sTo.ToLower();
                    newUserNode.Attributes.SetNamedItem(node);

                    node = doc.CreateNode(XmlNodeType.Attribute, "DefaultCC", null);
                    node.Value = sDefaultCC.ToLower();
                    newUserNode.Attributes.SetNamedItem(node);

                    node = doc.CreateNode(XmlNodeType.Attribute, "DefaultBCC", null);
                    node.Value = sDefaultBCC.ToLower();
                    newUserNode.Attributes.SetNamedItem(node);

                    XmlNode n1 = doc.CreateNode(XmlNodeType.Element, "Rules", null);
                    XmlNode n2 = doc.CreateNode(XmlNodeType.Element, "CC", null);
                    XmlNode n3 = doc.CreateNode(XmlNodeType.Element, "BCC", null);

                    root.AppendChild(newUserNode);
                    newUserNode.AppendChild(n1);
                    n1.AppendChild(n2);
                    n1.AppendChild(n3);

                    doc.Save(m_sFileName);
                }
            }
            catch
            {
                MessageBox.Show("Can't save config file", "Always Carbon Copy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// SetNamedItem replaces the three attributes in place, so the user's Rules subtree stays
        /// as it was.
        /// </summary>
        private void UpDateUser(XmlDocument doc, XmlNode parentNode, string sTo, string sDefaultCC, string sDefaultBCC)
        {
            XmlNode node;
            XmlNode root = doc.LastChild;
            node = doc.CreateNode(XmlNodeType.Attribute, "To", null);
            node.Value = sTo.ToLower();
            parentNode.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "DefaultCC", null);
            node.Value = sDefaultCC.ToLower();
            parentNode.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "DefaultBCC", null);
            node.Value = sDefaultBCC.ToLower();
            parentNode.Attributes.SetNamedItem(node);

            doc.Save(m_sFileName);
        }

        public void SaveCCRule(string sUserTo, string sRuleName, RuleValues config)
        {
            try
            {
                if (new ConfigDirectoryCheck().FileCheck())
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    XmlDocument doc = new XmlDocument();
                    doc.Load(m_sFileName);

                    XmlNode root = doc.LastChild.FirstChild;
                    XmlNodeList userList = root.SelectNodes("descendant::User[@To=" + XPathLiteral(sUserTo) + "]/Rules/CC");

                    // When the user has no CC element, userList[0] is null, AddModifyRule throws,
                    // and the catch here tells the user that nothing was saved.
                    this.AddModifyRule(doc, userList[0], sRuleName, "", config);
                }
            }
            catch
            {
                MessageBox.Show("Can't save config file", "Always Carbon Copy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Works like SaveCCRule on the BCC list, but without a try block. A missing file or user
        /// reaches the caller as an exception.
        /// </summary>
        public void SaveBCCRule(string sUserTo, string sRuleName, RuleValues config)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            XmlDocument doc = new XmlDocument();
            doc.Load(m_sFileName);

            XmlNode root = doc.LastChild.FirstChild;
            XmlNodeList userList = root.SelectNodes("descendant::User[@To=" + XPathLiteral(sUserTo) + "]/Rules/BCC");

            this.AddModifyRule(doc, userList[0], sRuleName, sUserTo, config);
        }

        /// <summary>
        /// Finds an existing Rule under parentNode by the lowercased ccRuleName and overwrites its
        /// attributes, or else fills a new Rule. The Name written comes from config.sRuleName, so
        /// passing the old name as ccRuleName and a new one in config renames the rule in place.
        /// Booleans are written as "True" or "False", which LoadRule's bool.Parse accepts.
        /// </summary>
        private void AddModifyRule(XmlDocument doc, XmlNode parentNode, string ccRuleName, string userName, RuleValues config)
        {
            XmlNode node;
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Rule", null);
            XmlNodeList userList = null;
            try
            {
                userList = parentNode.SelectNodes("descendant::Rule[@Name=" + XPathLiteral(ccRuleName.ToLower()) + "]");
            }
            catch
            {
            }
            if (userList.Count != 0)
                root = userList[0];

            node = doc.CreateNode(XmlNodeType.Attribute, "Name", null);
            node.Value = config.sRuleName.ToLower();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "All", null);
            node.Value = config.bAll.ToString();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "Only", null);
            node.Value = config.bOnly.ToString();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "IfTo", null);
            node.Value = config.bIfTo.ToString();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "TextTo", null);
            node.Value = config.sIfTo.ToLower();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "IfSubject", null);
            node.Value = config.bIfSubject.ToString();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "TextSubject", null);
            node.Value = config.sIfSubject.ToLower();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "IfAttachment", null);
            node.Value = config.bIfAttachment.ToString();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "TextAttachment", null);
            node.Value = config.sIfAttachment.ToLower();
            root.Attributes.SetNamedItem(node);

            node = doc.CreateNode(XmlNodeType.Attribute, "Insert", null);
            node.Value = config.bInsert.ToString();
            root.Attributes.SetNamedItem(node);

            // Only a newly built element is appended, because a found one is already in the tree.
            if (userList.Count == 0)
                parentNode.AppendChild(root);

            doc.Save(m_sFileName);
        }
        /// <summary>
        /// Appends to the given lists without clearing them. If reading fails partway, the names
        /// added before the failure remain. A user with no rules adds nothing.
        /// </summary>
        public void LoadRulesNameByUserTo(string sUserName, ref List<string> CCRules, ref List<string> BCCRules)
        {
            ConfigDirectoryCheck configDirectoryCheck = new ConfigDirectoryCheck();

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_sFileName);

                XmlNode root = doc.LastChild.FirstChild;
                XmlNodeList userList = root.SelectNodes("descendant::User[@To=" + XPathLiteral(sUserName) + "]/Rules/CC/Rule");
                foreach (XmlNode node in userList)
                    CCRules.Add(node.Attributes["Name"].Value);

                userList = root.SelectNodes("descendant::User[@To=" + XPathLiteral(sUserName) + "]/Rules/BCC/Rule");
                foreach (XmlNode node in userList)
                    BCCRules.Add(node.Attributes["Name"].Value);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Returns "" when the file can't be read, when no User has this To (userList[0] is null
        /// and the access throws) or when the attribute is missing. CheckRules takes "" as the sign
        /// to fall back to the "default" user.
        /// </summary>
        public string GetDefaultUserRuleName(string sUserName, bool isCC)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_sFileName);

                XmlNode root = doc.LastChild.FirstChild;
                XmlNodeList userList = root.SelectNodes("descendant::User[@To=" + XPathLiteral(sUserName) + "]");

                if (isCC)
                    return userList[0].Attributes["DefaultCC"].Value;
                else
                    return userList[0].Attributes["DefaultBCC"].Value;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the first Rule with this name from the user's CC or BCC list. The name is matched
        /// as given, while saved names are lowercase. Any failure, such as no matching rule or a
        /// flag that won't parse, returns a rule with Insert and All true and empty texts, which
        /// CheckRules treats as inserting always.
        /// </summary>
        public RuleValues LoadRule(string sUserName, string sRuleName, bool isCC)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_sFileName);

                XmlNode root = doc.LastChild.FirstChild;
                XmlNodeList userList = root.SelectNodes("descendant::User[@To=" + XPathLiteral(sUserName) + "]/Rules/" + (isCC ? "CC" : "BCC") + "/Rule[@Name=" + XPathLiteral(sRuleName) + "]");
                XmlNode ruleNode = userList[0];
                RuleValues configValues = new RuleValues();
                configValues.bInsert = bool.Parse(ruleNode.Attributes["Insert"].Value);
                configValues.sRuleName = ruleNode.Attributes["Name"].Value;
                configValues.bAll = bool.Parse(ruleNode.Attributes["All"].Value);
                configValues.bOnly = bool.Parse(ruleNode.Attributes["Only"].Value);
                configValues.bIfTo = bool.Parse(ruleNode.Attributes["IfTo"].Value);
                configValues.sIfTo = ruleNode.Attributes["TextTo"].Value;
                configValues.bIfSubject = bool.Parse(ruleNode.Attributes["IfSubject"].Value);
                configValues.sIfSubject = ruleNode.Attributes["TextSubject"].Value;
                configValues.bIfAttachment = bool.Parse(ruleNode.Attributes["IfAttachment"].Value);
                configValues.sIfAttachment = ruleNode.Attributes["TextAttachment"].Value;

                return configValues;
            }
            catch
            {
                RuleValues configValues = new RuleValues();
                configValues.bInsert = true;
                configValues.sRuleName = "";
                configValues.bAll = true;
                configValues.bOnly = false;
                configValues.bIfTo = false;
                configValues.sIfTo = "";
                configValues.bIfSubject = false;
                configValues.sIfSubject = "";
                configValues.bIfAttachment = false;
                configValues.sIfAttachment = "";
                return configValues;
            }
        }

        /// <summary>
        /// Removes the first matching Rule and saves the file. When none matches, the null access
        /// throws, the exception is swallowed and the file is left untouched.
        /// </summary>
        public void DeleteRule(string sUserName, string sRuleName, bool isCC)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_sFileName);
                XmlNode root = doc.LastChild.FirstChild;

                XmlNodeList userList = root.SelectNodes("descendant::User[@To=" + XPathLiteral(sUserName) + "]/Rules/" + (isCC ? "CC" : "BCC") + "/Rule[@Name=" + XPathLiteral(sRuleName) + "]");
                XmlNode ruleNode = userList[0];

                XmlNode ruleParent = ruleNode.ParentNode;
                ruleParent.RemoveChild(ruleNode);

                doc.Save(m_sFileName);

            }
            catch
            {
            }
        }


        /// <summary>
        /// Values of one Rule element. bInsert turns the rule on, bAll inserts on every mail, and
        /// bOnly hands the decision to the three If flags, each paired with a ';'-separated text of
        /// tokens.
        /// </summary>
        public class RuleValues
        {
            public bool bInsert;
            public string sRuleName;
            public bool bAll;
            public bool bOnly;
            public bool bIfTo;
            public string sIfTo;
            public bool bIfSubject;
            public string sIfSubject;
            public bool bIfAttachment;
            public string sIfAttachment;
        }
    }
}
