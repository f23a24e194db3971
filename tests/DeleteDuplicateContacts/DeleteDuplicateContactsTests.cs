/*
 * Tests the duplicate-contacts window, which scans the chosen contact folders and deletes or moves
 * each contact that matches an earlier one on the checked fields. Started adds two subfolders
 * under Contacts. Open closes any open form, clicks the command and returns the modeless window,
 * and Choose picks folders in the browser window. Remove starts a run, answers its result message
 * and joins the static worker thread frmDDC.thDelete before checking that the window is idle
 * again. Count reads a folder back through the host's show command.
 */
using System.Linq;
using System.Windows.Forms;
using Delete_Duplicate_Contacts;
using DeleteDuplicateContacts;
using OutlookHost;
using Xunit;
using static Tests.Ui;

namespace Tests.DeleteDuplicateContacts
{
    public class DeleteDuplicateContactsTests
    {
        /// <summary>
        /// These are the titles of the main window, the folder browser and the result message.
        /// </summary>
        private const string Title = "Delete Duplicate Contacts", Browser = "Choose Contacts Folder",
            Result = "Delete Duplicate Contacts Result";

        private static Host Started()
        {
            var host = new Host(new AddinModule());
            host.Run("folder Contacts\\Friends");
            host.Run("folder Contacts\\Work");
            return host;
        }

        private static Form Open(Host host)
        {
            // Closing leftovers from earlier tests makes sure the lookup by title below finds this
            // run's window.
            foreach (Form old in Application.OpenForms.Cast<Form>().ToList()) old.Close();
            host.Run("click Delete Dublicate Contacts");
            // Pumping lets the modeless window appear before it is looked up.
            Pump(200);
            Form f = Ui.Open(Title);
            Assert.NotNull(f);
            Assert.False(f.Modal);
            return f;
        }

        private static TreeNode Node(Form browser, string path)
        {
            var tree = Get<TreeView>(browser, "treeContacts");
            // FullPath joins node names with backslashes, matching paths such as Contacts\Friends;
            // Single fails when no node or more than one node matches.
            return AllNodes(tree.Nodes).Single(n => n.FullPath == path);
        }

        private static void Choose(Form f, string button, params string[] paths)
        {
            With(Browser, b =>
            {
                // The browser must list exactly the root and the two folders Started made, in this
                // order.
                Assert.Equal(new[] { "Contacts", "Contacts\\Friends", "Contacts\\Work" },
                    AllNodes(Get<TreeView>(b, "treeContacts").Nodes).Select(n => n.FullPath));
                // The multi-folder button picks folders by checkbox, and the single-folder button
                // by selection, which uses only the first path.
                if (button == "btnChooseMultiFldrs")
                    foreach (string p in paths) Node(b, p).Checked = true;
                else
                    Get<TreeView>(b, "treeContacts").SelectedNode = Node(b, paths[0]);
                Click(b, "btnOK");
            }, () => Click(f, button));
        }

        private static string[] Listed(Form f)
        {
            return Get<ListBox>(f, "lstFolders").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>Clicks Remove Now and, pumping the window meanwhile, answers the result, which must say that.</summary>
        private static void Remove(Form f, string result)
        {
            Expect(Result, DialogResult.OK, () => Click(f, "btnRemove"), result, 120);
            // Joining the worker ensures the run has ended, and the pump then lets its last
            // updates to the window run before the checks.
            frmDDC.thDelete.Join();
            Pump(100);
            // After a run, the button label and the window title return to their idle values.
            Assert.Equal("Remove Now...", Get<Button>(f, "btnRemove").Text);
            Assert.Equal(Title, f.Text);
        }

        private static int Count(Host host, string folder)
        {
            // The listing has one line per item, so counting newlines counts items of any kind.
            return host.Run("show " + folder).Count(c => c == '\n');
        }

        [Fact]
        public void ChooseFolders_ListsTheChosenOnes_AndTheFieldsComeBackAsLastUsed()
        {
            using (new Profile())
            {
                var host = Started();
                Form f = Open(host);
                // By default first name, last name and e-mail are compared, and company is not.
                Assert.True(Get<CheckBox>(f, "chkFName").Checked && Get<CheckBox>(f, "chkLName").Checked && Get<CheckBox>(f, "chkEmail").Checked);
                Assert.False(Get<CheckBox>(f, "chkCompany").Checked);

                Choose(f, "btnChooseFldr", "Contacts\\Friends");
                Assert.Equal(new[] { "Contacts\\Friends" }, Listed(f));
                // Choosing again replaces the listed folders rather than adding to them.
                Choose(f, "btnChooseMultiFldrs", "Contacts", "Contacts\\Work");
                Assert.Equal(new[] { "Contacts", "Contacts\\Work" }, Listed(f));

                Get<CheckBox>(f, "chkEmail").Checked = false;
                Get<CheckBox>(f, "chkCompany").Checked = true;
                // The fields in effect when Remove Now runs are saved, so a new window shows them
                // again.
                Remove(f, "No duplicates found.");
                f.Close();

                Form again = Open(host);
                Assert.False(Get<CheckBox>(again, "chkEmail").Checked);
                Assert.True(Get<CheckBox>(again, "chkCompany").Checked);
                again.Close();
            }
        }

        [Fact]
        public void RemoveNow_DeletesAllButTheFirstOfEachGroup_OrMovesThem()
        {
            using (new Profile())
            {
                var host = Started();
                host.Run("contact Contacts|FirstName=Ann|LastName=Lee|Email1Address=ann@x.org");
                host.Run("contact Contacts|FirstName=Ann|LastName=Lee|Email1Address=ann@x.org|CompanyName=Acme");
                host.Run("contact Contacts|FirstName=Bob|LastName=Lee|Email1Address=ann@x.org");
                // An item that is no contact (a distribution list in Outlook) before the duplicates.
                host.Run("mail Contacts\\Friends|Subject=Team");
                host.Run("contact Contacts\\Friends|FirstName=Ann|LastName=Lee|Email1Address=ann@x.org");
                host.Run("contact Contacts\\Friends|FirstName=Bob|LastName=Lee|Email1Address=ann@x.org");
                Form f = Open(host);
                Choose(f, "btnChooseMultiFldrs", "Contacts", "Contacts\\Friends");
                // First name, last name and e-mail are compared, and company is not. Three
                // contacts share one name and address (two in Contacts, one in Friends), so the
                // first stays and two go; the other name has one contact in each folder, and the
                // Friends one goes, which makes 3. Contacts keeps 2, and Friends keeps only the
                // mail.
                Remove(f, "3 duplicates removed.");
                Assert.Equal(2, Count(host, "Contacts"));
                Assert.Equal(1, Count(host, "Contacts\\Friends"));
                // The deleted contacts do not show up in Deleted Items.
                Assert.Equal(0, Count(host, "Deleted Items"));

                // Body is not a compared field, so this contact duplicates the first one in
                // Contacts.
                host.Run("contact Contacts|FirstName=Ann|LastName=Lee|Email1Address=ann@x.org|Body=again");
                Get<RadioButton>(f, "rdMove").Checked = true;
                With(Browser, b =>
                {
                    Get<TreeView>(b, "treeContacts").SelectedNode = Node(b, "Contacts\\Work");
                    Click(b, "btnOK");
                }, () => Click(f, "btnChooseMoveToFldr"));
                // The browser writes the chosen path into the move-to box.
                Assert.Equal("Contacts\\Work", Get<TextBox>(f, "txtMoveTo").Text);
                Remove(f, "1 duplicate removed.");
                // The duplicate leaves Contacts, which keeps its two originals, and shows up in
                // Work.
                Assert.Equal(2, Count(host, "Contacts"));
                Assert.Contains("Body=again", host.Run("show Contacts\\Work"));
                f.Close();
            }
        }

        [Fact]
        public void RemoveNow_IntoAScannedFolderAsksFirst_AndWithNoMoveFolderDoesNothing()
        {
            using (new Profile())
            {
                var host = Started();
                host.Run("contact Contacts\\Work|FirstName=Ann");
                host.Run("contact Contacts\\Work|FirstName=Ann");
                Form f = Open(host);
                Choose(f, "btnChooseFldr", "Contacts\\Work");
                Get<RadioButton>(f, "rdMove").Checked = true;
                // Move is chosen but the move-to folder is empty, so Remove Now neither deletes
                // nor moves anything.
                Click(f, "btnRemove");
                Assert.Equal(2, Count(host, "Contacts\\Work"));

                Get<TextBox>(f, "txtMoveTo").Text = "Contacts\\Work";
                Click(f, "btnRemove"); // Stop
                // Moving into a folder that is also being scanned asks first, and No leaves both
                // contacts.
                Expect("Delete Duplicate Contacts Warning", DialogResult.No, () => Click(f, "btnRemove"), "Continue?");
                Assert.Equal(2, Count(host, "Contacts\\Work"));

                Click(f, "btnRemove"); // Stop
                // Yes moves the one duplicate into the folder it came from, so Work still holds
                // two contacts.
                Expect("Delete Duplicate Contacts Warning", DialogResult.Yes, () => Remove(f, "1 duplicate removed."));
                Assert.Equal(2, Count(host, "Contacts\\Work"));
                f.Close();
            }
        }

        [Fact]
        public void RemoveNow_OverManyDuplicates_RunsToItsResultWithTheWindowShown()
        {
            using (new Profile())
            {
                var host = Started();
                // 1500 identical contacts form one group: the first stays and 1499 go.
                for (int i = 0; i < 1500; i++) host.Run("contact Contacts\\Friends|FirstName=Ann|LastName=Lee");
                Form f = Open(host);
                Choose(f, "btnChooseFldr", "Contacts\\Friends");
                Remove(f, "1499 duplicates removed.");
                Assert.Equal(1, Count(host, "Contacts\\Friends"));
                f.Close();
            }
        }

        [Fact]
        public void Stop_WhileRunning_EndsTheRun()
        {
            using (new Profile())
            {
                var host = Started();
                // There are enough contacts that the run is still going when the progress bar
                // first moves.
                for (int i = 0; i < 5000; i++) host.Run("contact Contacts\\Friends|FirstName=Ann|LastName=Lee");
                Form f = Open(host);
                Choose(f, "btnChooseFldr", "Contacts\\Friends");
                // The run works in the background, and pumping until the bar moves shows that it
                // has begun and relabelled the button Stop.
                Click(f, "btnRemove");
                while (Get<ProgressBar>(f, "progressBar").Value == 0) Pump(1);
                Assert.Equal("Stop", Get<Button>(f, "btnRemove").Text);
                // A second click during the run stops it.
                Click(f, "btnRemove");
                frmDDC.thDelete.Join();
                Pump(100);
                Assert.Equal("Remove Now...", Get<Button>(f, "btnRemove").Text);
                Assert.Equal(Title, f.Text);
                // A stopped run resets the bar, leaves some duplicates behind and shows no result
                // message.
                Assert.Equal(0, Get<ProgressBar>(f, "progressBar").Value);
                Assert.True(Count(host, "Contacts\\Friends") > 1);
                Assert.Null(Ui.Open(Result));
                f.Close();
            }
        }
    }
}
