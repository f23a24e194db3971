/*
 * Exercises the PrintAttachments add-in inside the OutlookHost test host. Most tests select a mail
 * with an image and a zip of two images, click a button through host.Run, and wait on PrintThread.
 * They then check the pages that Printed reports, the mail folders and the disk. The settings test
 * drives the Settings form through the Ui helpers and resets the add-in's static footer and
 * printer fields in finally. The last test runs the host as a separate mono process and clicks
 * with xdotool, so it needs an X display.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using OutlookHost;
using PrintAttachments;
using Xunit;
using static Tests.Ui;

namespace Tests.PrintAttachments
{
    public class PrintAttachmentsTests
    {
        /// <summary>
        /// The settings window's title, used to find it through With and through xdotool's name
        /// search.
        /// </summary>
        private const string Settings = "Print Attachments Settings";

        /// <summary>A mail with an image and a zip of two images, selected in the explorer.</summary>
        private static Host Selected(Profile profile, out string id)
        {
            string dir = profile.PathOf("files");
            Directory.CreateDirectory(dir);
            foreach (string name in new[] { "photo.png", "b.png", "c.png" })
                using (var bmp = new Bitmap(30, 30)) bmp.Save(Path.Combine(dir, name), ImageFormat.Png);
            using (ZipFile zip = ZipFile.Create(Path.Combine(dir, "pics.zip")))
            {
                zip.BeginUpdate();
                zip.Add(Path.Combine(dir, "b.png"), "b.png");
                zip.Add(Path.Combine(dir, "c.png"), "c.png");
                zip.CommitUpdate();
            }
            var host = new Host(new AddinModule());
            id = host.Run("mail Inbox|Subject=Photos|SenderName=Ann|Body=See attached|Attach=" + Path.Combine(dir, "photo.png")
                + "|Attach=" + Path.Combine(dir, "pics.zip")).Trim().Split(' ')[1];
            host.Run("select " + id);
            return host;
        }

        /// <summary>
        /// Printing runs on PrintThread, so joining it makes the test wait for the job before
        /// checking results.
        /// </summary>
        private static void Run(Host host, string command)
        {
            host.Run(command);
            AddinModule.PrintThread.Join();
        }

        [Fact]
        public void PrintEmailsOnly_PrintsTheMailWithTheFooter_AndLeavesNoCopyBehind()
        {
            using (var profile = new Profile())
            {
                var host = Selected(profile, out string id);
                // A contact in Deleted Items, and selected ahead of the mail.
                string contact = host.Run("contact Deleted Items|FirstName=Old").Split(' ')[1].Trim();
                host.Run("select " + contact + " " + id);
                var printed = new Printed();
                Run(host, "click Print eMails Only");
                string page = Assert.Single(printed.Wait(1, 10));
                Assert.Contains("See attached", page);
                string footer = page.Substring(page.IndexOf("Attached files:"));
                // Each footer line after the heading is trimmed of indentation and of a leading
                // minus sign or hyphen, and blank lines are dropped, leaving the file names in
                // order.
                var names = footer.Split('\n').Skip(1).Select(l => l.Trim().TrimStart('\u2212', '-').Trim()).Where(l => l != "").ToList();
                Assert.Equal(new[] { "photo.png", "pics.zip which contains:" }, names.Take(2));
                // The zip's entries follow its own line, compared sorted.
                Assert.Equal(new[] { "b.png", "c.png" }, names.Skip(2).OrderBy(n => n));
                // The Inbox still shows exactly one line, the original mail, so no copy made for
                // printing is left; Deleted Items holds only the contact.
                Assert.Equal(1, host.Run("show Inbox").Count(c => c == '\n'));
                Assert.Contains(id, host.Run("show Inbox"));
                Assert.Equal(contact + " | FirstName=Old\n", host.Run("show Deleted Items"));
            }
        }

        [Fact]
        public void PrintWithNothingSelected_AsksForASelection()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                // Expect answers the info box with OK and checks its text.
                Expect("Print Attachments Info", DialogResult.OK, () => host.Run("click Print eMails Only"), "Please, select e-mails first");
                AddinModule.PrintThread.Join();
            }
        }

        [Fact]
        public void PrintAttachmentsOnly_PrintsEachImage_IncludingThoseInTheZip_ThenRemovesTheFolder()
        {
            using (var profile = new Profile())
            {
                var host = Selected(profile, out _);
                var printed = new Printed();
                Run(host, "click Print Attachments Only");
                // Three pages: photo.png and the two images inside the zip.
                Assert.Equal(3, printed.Wait(3).Count);
                // The working folder under the profile is gone once printing ends.
                Assert.False(Directory.Exists(profile.PathOf("Print Attachments")));
            }
        }

        [Fact]
        public void PrintEmailsWithAttachments_PrintsBoth()
        {
            using (var profile = new Profile())
            {
                var host = Selected(profile, out _);
                var printed = new Printed();
                Run(host, "click Print eMails with Attachments");
                // One mail page plus three image pages; only one page carries the zip's footer
                // line.
                var pages = printed.Wait(4);
                Assert.Equal(4, pages.Count);
                Assert.Single(pages, p => p.Contains("pics.zip which contains:"));
            }
        }

        private static void Shortcut(Form f, string action, string modifier, string key)
        {
            // Picks an action and the two parts of its key, then presses Apply, as a user does in
            // the settings form.
            Get<ComboBox>(f, "cmbActions").SelectedItem = action;
            Get<ComboBox>(f, "cmbShortcutKey1").SelectedItem = modifier;
            Get<ComboBox>(f, "cmbShortcutKey2").SelectedItem = key;
            Click(f, "btnApply");
        }

        [Fact]
        public void Settings_KeepFooterAndPrinterOnOK_DropThemOnCancel_AndGuardShortcuts()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                var module = (AddinModule)host.Module;
                try
                {
                    With(Settings, f =>
                    {
                        Assert.True(Get<CheckBox>(f, "chkFooter").Checked);
                        var printers = Get<ComboBox>(f, "cmbPrinters");
                        // The printer list starts on the system's default printer.
                        Assert.Equal(new System.Drawing.Printing.PrinterSettings().PrinterName, printers.Text);
                        Get<CheckBox>(f, "chkFooter").Checked = false;
                        Get<TextBox>(f, "txtFooter").Text = "Files:";
                        Click(f, "btnCancel");
                    }, () => host.Run("click Settings"));
                    // After Cancel the statics keep their defaults.
                    Assert.True(AddinModule.m_bAddFooter);
                    Assert.Equal("Attached files:", AddinModule.m_sFooter);

                    With(Settings, f =>
                    {
                        Get<CheckBox>(f, "chkFooter").Checked = false;
                        Get<TextBox>(f, "txtFooter").Text = "Files:";
                        Shortcut(f, "Print e-mails only", "Ctrl", "A");
                        // Held by another action: declining keeps it where it is.
                        Expect("Print Attachments Warning", DialogResult.No,
                            () => Shortcut(f, "Print attachments only", "Ctrl", "A"), "\"Print eMails Only\"");
                        // Declining the warning empties the boxes and leaves the attachments
                        // action without a shortcut.
                        Assert.Equal("", Get<ComboBox>(f, "cmbShortcutKey1").Text);
                        Assert.Equal("", module.m_sAttsShortCut);
                        // Accepting moves it.
                        Expect("Print Attachments Warning", DialogResult.Yes,
                            () => Shortcut(f, "Print attachments only", "Ctrl", "A"));
                        // Both boxes blank clears a shortcut.
                        Shortcut(f, "Print e-mails with attachments", "Shift", "B");
                        Shortcut(f, "Print e-mails with attachments", "", "");
                        Assert.Equal("", module.m_sAllShortCut);
                        // Only one of the two boxes: both are reset and nothing changes.
                        Shortcut(f, "Printing settings", "Shift", "");
                        Assert.Equal("", Get<ComboBox>(f, "cmbShortcutKey1").Text);
                        Click(f, "btnOK");
                    }, () => host.Run("click Settings"));
                    Assert.False(AddinModule.m_bAddFooter);
                    Assert.Equal("Files:", AddinModule.m_sFooter);
                    // After OK, Ctrl+A has moved from e-mails only to attachments only, both in
                    // the stored strings and in the shortcut text the module shows. The
                    // half-filled attempt left the settings shortcut empty.
                    Assert.Equal("", module.m_sEMailsShortCut);
                    Assert.Equal("", module.btnMails.ShortcutText);
                    Assert.Equal("Ctrl+A", module.m_sAttsShortCut);
                    Assert.Equal("Ctrl+A", module.adxSCAtts.ShortcutText);
                    Assert.Equal("", module.m_sSettingsShortCut);
                }
                finally
                {
                    // These statics outlive the host, so they are reset even when an assertion
                    // fails, and later tests start from the defaults.
                    AddinModule.m_bAddFooter = true;
                    AddinModule.m_sFooter = "Attached files:";
                    AddinModule.m_sSelectedPrinter = "";
                }
            }
        }

        /// <summary>Runs xdotool (the user's mouse under Xvfb) and returns what it prints.</summary>
        private static string XDo(string args)
        {
            var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Waits at most 30 s and then kills xdotool; its output is read after it has exited.
            if (!p.WaitForExit(30000)) p.Kill();
            return p.StandardOutput.ReadToEnd();
        }

        [Fact]
        public void Shortcut_SetInASessionThatPrinted_IsSavedAtQuitForTheNextStart()
        {
            using (var profile = new Profile())
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                // Runs the host as its own mono process with the profile folder as working
                // directory. That way it can be quit and a new host started afterwards, and the
                // settings form is a real window xdotool can find.
                var host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "OutlookHost.exe") + "\" \"" + Path.Combine(bin, "PrintAttachments.dll") + "\"")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = profile.Dir });
                host.StandardInput.WriteLine("mail Inbox|Subject=Photos|Body=See attached");
                // The mail id is the second word of the host's first output line.
                string id = host.StandardOutput.ReadLine().Split(' ')[1];
                host.StandardInput.WriteLine("click Settings");
                // Ctrl + A for the first action (Print e-mails only), Apply, OK, with the mouse.
                var at = XDo("search --sync --name \"^" + Settings + "$\" getwindowgeometry --shell").Split('\n')
                    .Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0], l => int.Parse(l.Split('=')[1]));
                // getwindowgeometry --shell prints KEY=value lines, so at holds the settings
                // window's X and Y. Each pair below is an offset from that corner, clicked in
                // order with a half-second pause.
                foreach (var xy in new[] { new[] { 71, 237 }, new[] { 36, 272 }, new[] { 188, 237 }, new[] { 160, 272 }, new[] { 293, 237 }, new[] { 125, 295 } })
                {
                    XDo("mousemove " + (at["X"] + xy[0]) + " " + (at["Y"] + xy[1]) + " click 1");
                    System.Threading.Thread.Sleep(500);
                }
                var printed = new Printed();
                host.StandardInput.WriteLine("select " + id);
                // Ctrl+A is the shortcut just set for printing e-mails only, so one page with the
                // body is expected.
                host.StandardInput.WriteLine("key Ctrl+A");
                Assert.Contains("See attached", Assert.Single(printed.Wait(1, 15)));
                // Quitting ends the process. The new in-process host that follows starts with
                // Ctrl+A already on the e-mails button.
                host.StandardInput.WriteLine("quit");
                Assert.True(host.WaitForExit(15000));

                var next = new Host(new AddinModule());
                Assert.Equal("Ctrl+A", ((AddinModule)next.Module).btnMails.ShortcutText);
            }
        }
    }
}
