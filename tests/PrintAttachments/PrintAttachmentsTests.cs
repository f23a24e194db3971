using System;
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
                var printed = new Printed();
                Run(host, "click Print eMails Only");
                string page = Assert.Single(printed.Wait(1, 10));
                Assert.Contains("See attached", page);
                string footer = page.Substring(page.IndexOf("Attached files:"));
                var names = footer.Split('\n').Skip(1).Select(l => l.Trim().TrimStart('\u2212', '-').Trim()).Where(l => l != "").ToList();
                Assert.Equal(new[] { "photo.png", "pics.zip which contains:" }, names.Take(2));
                Assert.Equal(new[] { "b.png", "c.png" }, names.Skip(2).OrderBy(n => n));
                Assert.Equal(1, host.Run("show Inbox").Count(c => c == '\n'));
                Assert.Contains(id, host.Run("show Inbox"));
                Assert.Equal("", host.Run("show Deleted Items"));
            }
        }

        [Fact]
        public void PrintWithNothingSelected_AsksForASelection()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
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
                Assert.Equal(3, printed.Wait(3).Count);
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
                var pages = printed.Wait(4);
                Assert.Equal(4, pages.Count);
                Assert.Single(pages, p => p.Contains("pics.zip which contains:"));
            }
        }

        private static void Shortcut(Form f, string action, string modifier, string key)
        {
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
                        Assert.Equal(new System.Drawing.Printing.PrinterSettings().PrinterName, printers.Text);
                        Get<CheckBox>(f, "chkFooter").Checked = false;
                        Get<TextBox>(f, "txtFooter").Text = "Files:";
                        Click(f, "btnCancel");
                    }, () => host.Run("click Settings"));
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
                        Assert.Equal("", Get<ComboBox>(f, "cmbShortcutKey1").Text);
                        Assert.Equal("", module.m_sAttsShortCut);
                        // Accepting moves it.
                        Expect("Print Attachments Warning", DialogResult.Yes,
                            () => Shortcut(f, "Print attachments only", "Ctrl", "A"));
                        // Only one of the two boxes: both are reset and nothing changes.
                        Shortcut(f, "Printing settings", "Shift", "");
                        Assert.Equal("", Get<ComboBox>(f, "cmbShortcutKey1").Text);
                        Click(f, "btnOK");
                    }, () => host.Run("click Settings"));
                    Assert.False(AddinModule.m_bAddFooter);
                    Assert.Equal("Files:", AddinModule.m_sFooter);
                    Assert.Equal("", module.m_sEMailsShortCut);
                    Assert.Equal("", module.btnMails.ShortcutText);
                    Assert.Equal("Ctrl+A", module.m_sAttsShortCut);
                    Assert.Equal("Ctrl+A", module.adxSCAtts.ShortcutText);
                    Assert.Equal("", module.m_sSettingsShortCut);
                }
                finally
                {
                    AddinModule.m_bAddFooter = true;
                    AddinModule.m_sFooter = "Attached files:";
                    AddinModule.m_sSelectedPrinter = "";
                }
            }
        }

        [Fact]
        public void Shortcuts_RunTheirAction_AndAreSavedAtShutdownForTheNextStart()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                With(Settings, f =>
                {
                    Shortcut(f, "Printing settings", "Ctrl + Shift", "S");
                    Click(f, "btnOK");
                }, () => host.Run("click Settings"));
                With(Settings, f => Click(f, "btnCancel"), () => host.Run("key Ctrl + Shift+S"));

                AddinModule.PrintThread = null; // no print ran in this session
                host.Run("quit");
                Assert.True(File.Exists(profile.PathOf("Application Data", "Print attachments", "config.xml")));

                var next = Selected(profile, out _);
                Assert.Equal("Ctrl + Shift+S", ((AddinModule)next.Module).btnSettings.ShortcutText);
                With(Settings, f => Click(f, "btnCancel"), () => next.Run("key Ctrl + Shift+S"));
            }
        }
    }
}
