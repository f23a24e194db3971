/*
 * These tests drive the Remove Duplicates window through a host that runs text commands against a
 * mail store. Each test sets a fresh Profile, builds the host, opens the window, picks folders
 * through the Choose Folder dialog and clicks Remove Now. Remove waits for the result message box
 * and then joins the static frmMain.thDelete worker thread before it checks that the window is
 * idle again. Folder contents are checked by counting the newlines in what the host's show command
 * prints.
 */
using System.Linq;
using System.Windows.Forms;
using OutlookHost;
using RemoveDuplicates;
using Xunit;
using static Tests.Ui;

namespace Tests.RemoveDuplicates
{
    public class RemoveDuplicatesTests
    {
        /// <summary>
        /// Forms are found by their visible text, so these are the exact titles Ui.Open and Expect
        /// look for.
        /// </summary>
        private const string Title = "Remove Duplicates", Browser = "Choose Folder", Result = "Remove Duplicates Result";

        private static Host Started()
        {
            var host = new Host(new AddinModule());
            // Choose asserts a tree with Archive after Sent Items, Deleted Items and Contacts, so
            // these two commands shape that expected order.
            host.Run("folder Inbox\\Old");
            host.Run("folder Archive");
            return host;
        }

        private static Form Open(Host host)
        {
            // Ui.Open takes the last visible form with a title, so any window left from an earlier
            // step is closed first and cannot be matched by mistake.
            foreach (Form old in Application.OpenForms.Cast<Form>().ToList()) old.Close();
            host.Run("click Remove Duplicates");
            // Gives the click's window time to appear before it is looked up.
            Pump(200);
            Form f = Ui.Open(Title);
            Assert.NotNull(f);
            // The window must be modeless, or the test thread would block inside it and could not
            // drive its controls.
            Assert.False(f.Modal);
            return f;
        }

        private static void Choose(Form f, string button, params string[] paths)
        {
            // With arms a timer before the trigger clicks button on f, so the browser is handled
            // even while its modal loop is running.
            With(Browser, b =>
            {
                var tree = Get<TreeView>(b, "treeFolders");
                // Checks the whole tree, in depth-first order, before anything is picked.
                Assert.Equal(new[] { "Personal Folders", "Personal Folders\\Inbox", "Personal Folders\\Inbox\\Old",
                    "Personal Folders\\Sent Items", "Personal Folders\\Deleted Items", "Personal Folders\\Contacts",
                    "Personal Folders\\Archive" }, AllNodes(tree.Nodes).Select(n => n.FullPath));
                foreach (string p in paths)
                {
                    TreeNode node = AllNodes(tree.Nodes).Single(n => n.FullPath == p);
                    // The multi-folder button's dialog uses checkboxes, while the single-folder
                    // one uses the selected node.
                    if (button == "btnChooseMultiFldrs") node.Checked = true;
                    else tree.SelectedNode = node;
                }
                Click(b, "btnOK");
            }, () => Click(f, button));
        }

        /// <summary>Clicks Remove Now and, pumping the window meanwhile, answers the result, which must say that.</summary>
        private static void Remove(Form f, string result)
        {
            // Allows up to 120 seconds, because runs over thousands of mails take a while before
            // the result box appears.
            Expect(Result, DialogResult.OK, () => Click(f, "btnRemove"), result, 120);
            // Waits for the background delete thread to end so that no counts are read while it
            // still works.
            frmMain.thDelete.Join();
            // Lets the worker's pending updates to the window run before the idle state is
            // checked.
            Pump(100);
            Assert.Equal("Remove Now...", Get<Button>(f, "btnRemove").Text);
            Assert.Equal(Title, f.Text);
        }

        private static int Count(Host host, string folder)
        {
            // The count is the number of newline characters in the show output for that folder.
            return host.Run("show " + folder).Count(c => c == '\n');
        }

        [Fact]
        public void ChooseFolders_ListsTheChosenOnes_AndTheFieldsComeBackAsLastUsed()
        {
            using (new Profile())
            {
                var host = Started();
                Form f = Open(host);
                // Fresh profile defaults: subject and body are compared, sender is not.
                Assert.True(Get<CheckBox>(f, "chkSubject").Checked && Get<CheckBox>(f, "chkBody").Checked);
                Assert.False(Get<CheckBox>(f, "chkFrom").Checked);

                Choose(f, "btnChooseFldr", "Personal Folders\\Inbox\\Old");
                Assert.Equal(new[] { "Personal Folders\\Inbox\\Old" }, Get<ListBox>(f, "lstFolders").Items.Cast<string>());
                Choose(f, "btnChooseMultiFldrs", "Personal Folders\\Inbox", "Personal Folders\\Archive");
                Assert.Equal(new[] { "Personal Folders\\Inbox", "Personal Folders\\Archive" }, Get<ListBox>(f, "lstFolders").Items.Cast<string>());

                Get<CheckBox>(f, "chkBody").Checked = false;
                Get<CheckBox>(f, "chkFrom").Checked = true;
                // The folders are empty, so the run only serves to save the chosen fields.
                Remove(f, "No duplicates found.");
                f.Close();

                // The reopened window must show the field choices from the run before it.
                Form again = Open(host);
                Assert.False(Get<CheckBox>(again, "chkBody").Checked);
                Assert.True(Get<CheckBox>(again, "chkFrom").Checked);
                again.Close();
            }
        }

        [Fact]
        public void RemoveNow_DeletesAllButTheFirstOfEachGroup_OrMovesThem()
        {
            using (new Profile())
            {
                var host = Started();
                // With Subject, Body and From compared, only the first mail and the Inbox\Old one
                // (Hi, same, Ann) match; To is not compared.
                host.Run("mail Inbox|Subject=Hi|Body=same|SenderName=Ann|To=me");
                host.Run("mail Inbox|Subject=Hi|Body=same|SenderName=Bob|To=me");
                host.Run("mail Inbox|Subject=Hi|Body=other|SenderName=Ann|To=me");
                host.Run("mail Inbox\\Old|Subject=Hi|Body=same|SenderName=Ann|To=you");
                Form f = Open(host);
                Choose(f, "btnChooseMultiFldrs", "Personal Folders\\Inbox", "Personal Folders\\Inbox\\Old");
                Get<CheckBox>(f, "chkFrom").Checked = true;
                Remove(f, "1 duplicate removed.");
                Assert.Equal(3, Count(host, "Inbox"));
                // The later copy, in Inbox\Old, is deleted, so Inbox keeps all 3 mails.
                Assert.Equal(0, Count(host, "Inbox\\Old"));

                // Without From, the first mail and Bob's (Hi, same) now match, so Bob's is moved
                // to Archive and Inbox drops to 2.
                Get<CheckBox>(f, "chkFrom").Checked = false;
                With(Browser, b =>
                {
                    var tree = Get<TreeView>(b, "treeFolders");
                    tree.SelectedNode = AllNodes(tree.Nodes).Single(n => n.FullPath == "Personal Folders\\Archive");
                    Click(b, "btnOK");
                }, () => Click(f, "btnChooseMoveToFldr"));
                // Picking a move-to folder also switches the window to moving.
                Assert.True(Get<RadioButton>(f, "rdMove").Checked);
                Assert.Equal("Personal Folders\\Archive", Get<TextBox>(f, "txtMoveTo").Text);
                Remove(f, "1 duplicate removed.");
                Assert.Equal(2, Count(host, "Inbox"));
                Assert.Contains("SenderName=Bob", host.Run("show Archive"));
                f.Close();
            }
        }

        [Fact]
        public void RemoveNow_IntoAScannedFolder_AsksFirst()
        {
            using (new Profile())
            {
                var host = Started();
                host.Run("mail Archive|Subject=Hi|Body=same");
                host.Run("mail Archive|Subject=Hi|Body=same");
                Form f = Open(host);
                Choose(f, "btnChooseFldr", "Personal Folders\\Archive");
                Get<RadioButton>(f, "rdMove").Checked = true;
                Get<TextBox>(f, "txtMoveTo").Text = "Personal Folders\\Archive";
                // Moving into a folder being scanned raises a warning, and answering No must
                // cancel the run without a result box.
                Expect("Remove Duplicates Warning", DialogResult.No, () => Click(f, "btnRemove"), "Continue?");
                Pump(300);
                Assert.Null(Ui.Open(Result));

                Click(f, "btnRemove"); // Stop
                // The warning comes up inside Remove's click, so this Expect wraps the whole
                // Remove call and answers Yes first.
                Expect("Remove Duplicates Warning", DialogResult.Yes, () => Remove(f, "1 duplicate removed."));
                // The duplicate is moved into Archive itself, so the folder still holds both
                // mails.
                Assert.Equal(2, Count(host, "Archive"));
                f.Close();
            }
        }

        [Fact]
        public void RemoveNow_OverManyDuplicates_RunsToItsResultWithTheWindowShown()
        {
            using (new Profile())
            {
                var host = Started();
                for (int i = 0; i < 1500; i++) host.Run("mail Archive|Subject=Hi|Body=same");
                Form f = Open(host);
                Choose(f, "btnChooseFldr", "Personal Folders\\Archive");
                // 1500 identical mails form one group: the first is kept and 1499 are removed.
                Remove(f, "1499 duplicates removed.");
                Assert.Equal(1, Count(host, "Archive"));
                f.Close();
            }
        }

        [Fact]
        public void RemoveNow_ComparingAttachments_KeepsAMailWhoseAttachmentsDiffer()
        {
            using (var profile = new Profile())
            {
                string file = profile.PathOf("a.txt");
                // A real file is written in the profile folder so the host can attach it.
                System.IO.File.WriteAllText(file, "a");
                var host = Started();
                host.Run("mail Archive|Subject=Hi|Body=same");
                host.Run("mail Archive|Subject=Hi|Body=same|Attach=" + file);
                Form f = Open(host);
                Choose(f, "btnChooseFldr", "Personal Folders\\Archive");
                Get<CheckBox>(f, "chkAttachments").Checked = true;
                // One mail has the attachment and the other does not, so the two differ.
                Remove(f, "No duplicates found.");
                host.Run("mail Archive|Subject=Hi|Body=same|Attach=" + file);
                // The new mail matches the earlier attached one, so it is removed and the plain
                // mail and one attached mail remain.
                Remove(f, "1 duplicate removed.");
                Assert.Equal(2, Count(host, "Archive"));
                f.Close();
            }
        }

        [Fact]
        public void Stop_WhileRunning_EndsTheRun()
        {
            using (new Profile())
            {
                var host = Started();
                for (int i = 0; i < 5000; i++) host.Run("mail Archive|Subject=Hi|Body=same");
                Form f = Open(host);
                Choose(f, "btnChooseFldr", "Personal Folders\\Archive");
                Click(f, "btnRemove");
                while (Get<ProgressBar>(f, "progressBar").Value == 0) Pump(1);
                // While the run is in progress the same button reads Stop.
                Assert.Equal("Stop", Get<Button>(f, "btnRemove").Text);
                Click(f, "btnRemove");
                frmMain.thDelete.Join();
                Pump(100);
                Assert.Equal("Remove Now...", Get<Button>(f, "btnRemove").Text);
                Assert.Equal(Title, f.Text);
                Assert.Equal(0, Get<ProgressBar>(f, "progressBar").Value);
                // Stopping partway leaves some duplicates, and the progress bar is reset with no
                // result box shown.
                Assert.True(Count(host, "Archive") > 1);
                Assert.Null(Ui.Open(Result));
                f.Close();
            }
        }
    }
}
