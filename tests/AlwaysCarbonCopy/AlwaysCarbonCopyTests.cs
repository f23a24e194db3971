/*
 * Tests the Always Carbon Copy add-in through the in-memory Outlook host. Each test wraps a fresh
 * Profile, builds a Host around a new AddinModule and opens the setup window by running the host's
 * "click Setup" command. Inside the window, controls are looked up by name and set directly. The
 * tests then check the tree and panels, the settings XML under the profile, or the CC and BCC that
 * sending leaves on mails. What one window saves is read by later windows and sends of the same
 * host, so the steps within a test depend on their order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlwaysCarbonCopy;
using OutlookHost;
using Xunit;
using static Tests.Ui;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests.AlwaysCarbonCopy
{
    public class AlwaysCarbonCopyTests
    {
        private const string Setup = "Always CC/BCC setup";

        private static void InSetup(Host host, Action<Form> act)
        {
            // The host picks the first button whose caption, tooltip text or tag is "Setup"; if
            // there is none, Run returns a "no button" line instead of throwing.
            With(Setup, act, () => host.Run("click Setup"));
        }

        private static Control Panel(Form f, string name) { return Get<UserControl>(f, name); }
        /// <summary>
        /// The default node and each contact address node show their rules in this one panel, and
        /// it is hidden while Common Settings is selected.
        /// </summary>
        private static Control Rules(Form f) { return Panel(f, "pnlCCBCCRules"); }

        /// <summary>
        /// Finds the node by Tag at any depth, and First throws when no tag matches, which fails
        /// the test. Tags are "default", "commonsetings" as spelled, or a lower-cased contact
        /// address.
        /// </summary>
        private static void Select(Form f, string tag)
        {
            var tree = Get<TreeView>(f, "trwMain");
            tree.SelectedNode = AllNodes(tree.Nodes).First(n => n.Tag as string == tag);
        }

        /// <summary>Fills one side (CC or BCC) of the rules panel; null texts leave a condition off.</summary>
        private static void Fill(Control p, string side, string name, bool insert, bool all,
            string to = null, string subject = null, string attachment = null)
        {
            Get<ComboBox>(p, "cmb" + side + "Rule").Text = name;
            Get<CheckBox>(p, "chk" + side + "Insert").Checked = insert;
            Get<RadioButton>(p, all ? "rdb" + side + "AllMail" : "rdb" + side + "Selected").Checked = true;
            // All three conditions are always written. For example, side "BCC" with subject
            // "report;invoice" ticks chkSubjectBCC and fills txtSubjectBCC, while the To and
            // Attachment boxes are unticked and emptied, so nothing from the rule shown before
            // carries over.
            foreach (var c in new[] { Tuple.Create("To", to), Tuple.Create("Subject", subject), Tuple.Create("Attachment", attachment) })
            {
                Get<CheckBox>(p, "chk" + c.Item1 + side).Checked = c.Item2 != null;
                Get<TextBox>(p, "txt" + c.Item1 + side).Text = c.Item2 ?? "";
            }
        }

        /// <summary>
        /// Each call opens its own setup window, sets the address that sending inserts and whether
        /// inserting is on, and confirms with OK.
        /// </summary>
        private static void Common(Host host, string sendTo, bool insert)
        {
            InSetup(host, f =>
            {
                Select(f, "commonsetings");
                Control p = Panel(f, "pnlCommonSettings");
                Get<TextBox>(p, "txtSendTo").Text = sendTo;
                Get<CheckBox>(p, "chkInsertAutomatically").Checked = insert;
                Click(p, "btnOK");
            });
        }

        private static Outlook.MailItem Send(Host host, string fields, string attachment = null)
        {
            // The mail command takes "folder|Name=value|..." and answers "added <EntryID>", so the
            // second word is the new ID. An Attach field makes the host read that file's bytes
            // into an attachment.
            string id = host.Run("mail Inbox|" + fields + (attachment == null ? "" : "|Attach=" + attachment)).Trim().Split(' ')[1];
            host.Run("open " + id);
            // Send raises ItemSend on the add-in's event components and moves the item. Any reply
            // other than "sent ...", such as no open item or "error: ...", fails here.
            Assert.StartsWith("sent", host.Run("send"));
            // The same ID still finds the mail after the move, because Move keeps the item object
            // and its EntryID.
            return (Outlook.MailItem)host.App.Session.GetItemFromID(id, null);
        }

        [Fact]
        public void SetupWindow_ListsDefaultTheContactsAddressesAndSubfolders()
        {
            using (new Profile())
            {
                var host = new Host(new AddinModule());
                host.Run("folder Contacts\\Team");
                host.Run("folder Contacts\\Team\\Inner");
                host.Run("contact Contacts|FullName=Ann Lee|Email1Address=Ann@X.org|Email3Address=ann.home@x.org");
                host.Run("contact Contacts|FullName=No Mail");
                host.Run("contact Contacts\\Team|FullName=Bob Ray|Email2Address=bob@y.org");
                InSetup(host, f =>
                {
                    var tree = Get<TreeView>(f, "trwMain");
                    Assert.Equal(new[] { "Contact Folder", "Common Settings" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    // Under "Contact Folder" come the Default node, the Contacts folder as
                    // "Default Contacts", then its subfolder Team. The list has exactly three
                    // entries, so Inner is not at this level.
                    Assert.Equal(new[] { "Default", "Default Contacts", "Team" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                    // Each filled address gives one node, so Ann's Email1 and Email3 give two,
                    // while her empty Email2 and the contact "No Mail" give none. The text keeps
                    // the address as typed, while the Tag is lower-cased.
                    Assert.Equal(new[] { "Ann Lee (Ann@X.org)", "Ann Lee (ann.home@x.org)" }, tree.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(new[] { "ann@x.org", "ann.home@x.org" }, tree.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Tag));
                    Assert.Equal(new[] { "Bob Ray (bob@y.org)" }, tree.Nodes[0].Nodes[2].Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Click(Rules(f), "btnCancel");
                });
            }
        }

        [Fact]
        public void Rules_AreMadeSavedPickedAndDeleted_AndTheCurrentOneIsRecorded()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                InSetup(host, f =>
                {
                    Select(f, "default");
                    Control p = Rules(f);
                    var names = Get<ComboBox>(p, "cmbCCRule");
                    Click(p, "btnCCNewRule");
                    // Saving with an empty name stores nothing.
                    Fill(p, "CC", "", true, true);
                    Click(p, "btnCCSaveRule");
                    Assert.Empty(names.Items);

                    // Names and condition texts are stored lower-cased, so "First" and "Report"
                    // come back as "first" and "report".
                    Fill(p, "CC", "First", true, false, subject: "Report");
                    Click(p, "btnCCSaveRule");
                    Click(p, "btnCCNewRule");
                    Assert.Equal("", names.Text);
                    Assert.True(Get<RadioButton>(p, "rdbCCAllMail").Checked);
                    Fill(p, "CC", "second", true, true);
                    Click(p, "btnCCSaveRule");
                    Assert.Equal(new[] { "first", "second" }, names.Items.Cast<string>());

                    names.SelectedIndex = 0;
                    Assert.True(Get<RadioButton>(p, "rdbCCSelected").Checked);
                    Assert.True(Get<CheckBox>(p, "chkSubjectCC").Checked);
                    Assert.Equal("report", Get<TextBox>(p, "txtSubjectCC").Text);

                    // Deleting selects the rule that remains and shows its settings, here the
                    // all-mail mode of "second".
                    Click(p, "btnCCDeleteRule");
                    Assert.Equal(new[] { "second" }, names.Items.Cast<string>());
                    Assert.Equal("second", names.Text);
                    Assert.True(Get<RadioButton>(p, "rdbCCAllMail").Checked);

                    // This BCC rule is never saved with its own button, yet OK keeps it, as the
                    // next window shows, along with the CC rule last picked.
                    Fill(p, "BCC", "hidden", false, true);
                    Click(p, "btnOK");
                });
                Assert.Null(Ui.Open(Setup));

                InSetup(host, f =>
                {
                    Select(f, "default");
                    Control p = Rules(f);
                    Assert.Equal("second", Get<ComboBox>(p, "cmbCCRule").Text);
                    Assert.Equal("hidden", Get<ComboBox>(p, "cmbBCCRule").Text);
                    Assert.False(Get<CheckBox>(p, "chkBCCInsert").Checked);
                    Click(p, "btnCCDeleteRule");
                    Assert.Equal("", Get<ComboBox>(p, "cmbCCRule").Text);
                    Assert.Empty(Get<ComboBox>(p, "cmbCCRule").Items);
                    Click(p, "btnCancel");
                });
                // The file is read after Cancel, and "second" is gone from it, so Delete writes at
                // once and Cancel does not bring the rule back.
                string file = File.ReadAllText(profile.PathOf("Application Data", "Always Carbon Copy", "Always Carbon Copy.xml"));
                Assert.DoesNotContain("Name=\"second\"", file);
                Assert.Contains("hidden", file);
            }
        }

        [Fact]
        public void SetupWindow_ShowsEveryControlOfBothPanels()
        {
            using (new Profile())
            {
                var host = new Host(new AddinModule());
                InSetup(host, f =>
                {
                    foreach (string tag in new[] { "commonsetings", "default" })
                    {
                        Select(f, tag);
                        Control p = Panel(f, tag == "default" ? "pnlCCBCCRules" : "pnlCommonSettings");
                        Assert.True(p.Visible);
                        // The panel is checked against the form, then every control at every depth
                        // against its own parent; any cut-off control fails the test with its name
                        // and both rectangles.
                        foreach (Control c in new[] { p }.Concat(Descendants(p)))
                            Assert.True(c.Parent.ClientRectangle.Contains(c.Bounds), c.Name + " is cut off: " + c.Bounds + " in " + c.Parent.ClientRectangle);
                    }
                    Click(Rules(f), "btnCancel");
                });
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c)) yield return d;
            }
        }

        [Fact]
        public void Rules_SavedAgainUnderTheSameName_AreStoredOnce_AndSendFollowsTheEdit()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                Common(host, "boss@corp.org", true);
                InSetup(host, f =>
                {
                    Select(f, "default");
                    Control p = Rules(f);
                    Fill(p, "CC", "Memo Rule", true, false, subject: "alpha");
                    Click(p, "btnCCSaveRule");
                    // Only the subject changes and the combo still reads "Memo Rule", so the
                    // second save replaces the rule instead of adding one.
                    Get<TextBox>(p, "txtSubjectCC").Text = "omega";
                    Click(p, "btnCCSaveRule");
                    Click(p, "btnOK");
                });
                string file = File.ReadAllText(profile.PathOf("Application Data", "Always Carbon Copy", "Always Carbon Copy.xml"));
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(file, "Name=\"memo rule\""));
                Assert.Equal("boss@corp.org", Send(host, "To=bob@y.org|Subject=omega report").CC);
                // The rule now asks for "omega" and covers selected mail only, so a mail about
                // "alpha" gets no CC at all.
                Assert.Equal("", Send(host, "To=bob@y.org|Subject=alpha report").CC);
            }
        }

        [Fact]
        public void CommonSettings_AreSavedByApply_AndShownAgain()
        {
            using (new Profile())
            {
                var host = new Host(new AddinModule());
                InSetup(host, f =>
                {
                    Select(f, "commonsetings");
                    Control p = Panel(f, "pnlCommonSettings");
                    Assert.True(p.Visible);
                    Assert.False(Rules(f).Visible);
                    Get<TextBox>(p, "txtSendTo").Text = "Boss@Corp.org";
                    Get<CheckBox>(p, "chkInsertAutomatically").Checked = true;
                    // Apply stores the settings while the window stays open. The later edit is
                    // dropped by Cancel, and the address comes back lower-cased.
                    Click(p, "btnApply");
                    Get<TextBox>(p, "txtSendTo").Text = "changed@corp.org";
                    Click(p, "btnCancel");
                });
                InSetup(host, f =>
                {
                    Select(f, "commonsetings");
                    Control p = Panel(f, "pnlCommonSettings");
                    Assert.Equal("boss@corp.org", Get<TextBox>(p, "txtSendTo").Text);
                    Assert.True(Get<CheckBox>(p, "chkInsertAutomatically").Checked);
                    Click(p, "btnCancel");
                });
            }
        }

        [Fact]
        public void Send_AddsSendToAsTheRecipientsOwnRuleOrDefaultsDecide()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                host.Run("contact Contacts|FullName=Ann|Email1Address=ann@x.org");
                Common(host, "boss@corp.org", true);
                InSetup(host, f =>
                {
                    Select(f, "default");
                    Fill(Rules(f), "CC", "always", true, true);
                    Fill(Rules(f), "BCC", "reports", true, false, subject: "report;invoice");
                    // Moving to another node saves the pending edits of the one left.
                    Get<TreeView>(f, "trwMain").SelectedNode = null;
                    // Ann's own rules, reached through her lower-cased address, take the place of
                    // the default ones for mail sent to her.
                    Select(f, "ann@x.org");
                    Fill(Rules(f), "CC", "never", false, true);
                    Fill(Rules(f), "BCC", "team pdfs", true, false, to: "team;", attachment: "pdf;xls");
                    Click(Rules(f), "btnOK");
                });
                string pdf = profile.PathOf("plan.pdf");
                File.WriteAllText(pdf, "%PDF");

                // Bob has no rule of his own, so the default rules decide. "always" adds the CC,
                // and "reports" adds the BCC because "Monthly Report" contains "report", one of
                // its semicolon-separated subjects, in a different case.
                var toBob = Send(host, "To=bob@y.org|Subject=Monthly Report");
                Assert.Equal("boss@corp.org", toBob.CC);
                Assert.Equal("boss@corp.org", toBob.BCC);
                Assert.Equal("", Send(host, "To=bob@y.org|Subject=hello").BCC);

                // Ann's "never" rule leaves CC empty. Her BCC rule names "team" for To, which this
                // mail lacks, so the pdf attachment alone brings no BCC.
                var toAnn = Send(host, "To=Ann@X.org|Subject=Monthly report", pdf);
                Assert.Equal("", toAnn.CC);
                Assert.Equal("", toAnn.BCC);

                var toAnnAndTeam = Send(host, "To=ann@x.org; team@x.org|CC=a@b.c|Subject=hi", pdf);
                Assert.Equal("a@b.c; boss@corp.org", toAnnAndTeam.CC);
                Assert.Equal("boss@corp.org", toAnnAndTeam.BCC);
            }
        }

        [Fact]
        public void Saving_IntoASettingsFileThatCannotBeRead_SaysSo()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                string file = profile.PathOf("Application Data", "Always Carbon Copy", "Always Carbon Copy.xml");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // The start tag is never closed, so the file is not well-formed XML.
                File.WriteAllText(file, "<AlwaysCarbonCopy SendTo=\"\"");
                InSetup(host, f =>
                {
                    Select(f, "commonsetings");
                    Control c = Panel(f, "pnlCommonSettings");
                    Get<TextBox>(c, "txtSendTo").Text = "boss@corp.org";
                    // Each save is wrapped in Expect with the title "Always Carbon Copy", the
                    // answer OK and the text "Can't save". The same window is used afterwards, so
                    // a failed save leaves it open.
                    Expect("Always Carbon Copy", DialogResult.OK, () => Click(c, "btnApply"), "Can't save");
                    Select(f, "default");
                    Control p = Rules(f);
                    Fill(p, "CC", "first", true, true);
                    Expect("Always Carbon Copy", DialogResult.OK, () => Click(p, "btnCCSaveRule"), "Can't save");
                    Fill(p, "BCC", "second", true, true);
                    Expect("Always Carbon Copy", DialogResult.OK, () => Click(p, "btnBCCSaveRule"), "Can't save");
                    Click(p, "btnCancel");
                });
            }
        }

        [Fact]
        public void Send_WithNoRuleStoredAddsBoth_ButNothingWhenInsertIsOffOrNoAddressIsSet()
        {
            using (new Profile())
            {
                var host = new Host(new AddinModule());
                // No rule was ever saved, yet with inserting on and an address set, the address
                // goes to both CC and BCC.
                Common(host, "boss@corp.org", true);
                var both = Send(host, "To=bob@y.org|Subject=s");
                Assert.Equal("boss@corp.org", both.CC);
                Assert.Equal("boss@corp.org", both.BCC);

                // Each change made through Common already governs the very next send of the same
                // host.
                Common(host, "boss@corp.org", false);
                var off = Send(host, "To=bob@y.org|Subject=s");
                Assert.Equal("", off.CC + off.BCC);

                Common(host, "", true);
                var none = Send(host, "To=bob@y.org|Subject=s");
                Assert.Equal("", none.CC + none.BCC);
            }
        }
    }
}
