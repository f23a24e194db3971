/*
 * Drives the automatic-print add-in through a Host built around its module, and checks both its
 * print setup window and what it prints for a new mail. Setup opens the setup window through the
 * host's "click Setup" command, lets a callback read or change its controls, then closes it with
 * OK or Cancel. The saved settings land in the XML file that ConfigFile locates inside the test
 * profile. The print tests save filter settings with PrintInvoices, create a mail with Mail, raise
 * "newmail" for its id, then inspect the PDF files that Printed collects, using Ink to measure
 * where the image landed on the page.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutomaticOutlookPrint;
using OutlookHost;
using Xunit;
using static Tests.Ui;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests.AutomaticOutlookPrint
{
    public class AutomaticOutlookPrintTests
    {
        /// <summary>
        /// Each call opens a fresh setup window, so a second call sees only what the first one
        /// saved. The button defaults to OK; passing btnCancel closes the window without saving, as
        /// the cancel test expects.
        /// </summary>
        private static void Setup(Host host, Action<Form> act, string button = "btnOK")
        {
            With("Print setup", f => { act(f); Click(f, button); }, () => host.Run("click Setup"));
        }

        private static void Check(Form f, string name, bool value) { Get<CheckBox>(f, name).Checked = value; }
        private static void Type(Form f, string name, string text) { Get<TextBox>(f, name).Text = text; }

        /// <summary>
        /// The tests compare this file's bytes to prove that a cancelled or rejected setup wrote
        /// nothing.
        /// </summary>
        private static string ConfigFile(Profile p)
        {
            return p.PathOf("Application Data", "Automatic Outlook Print", "Automatic Outlook Print.xml");
        }

        [Fact]
        public void PrintSetup_SavesEveryControl_AndShowsThemAtTheNextOpening()
        {
            // A new Profile per test keeps settings from leaking between tests, so the first
            // window here shows the add-in's defaults.
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                Setup(host, f =>
                {
                    Assert.True(Get<RadioButton>(f, "rdbAll").Checked);
                    Assert.Equal("1", Get<TextBox>(f, "txtNumberOfCopyToPrintAttachment").Text);
                    // The default temp folder is the settings folder with a trailing separator.
                    // PrintInvoices keeps this default.
                    Assert.Equal(profile.PathOf("Application Data", "Automatic Outlook Print") + Path.DirectorySeparatorChar, Get<TextBox>(f, "txtTempFolder").Text);
                    Get<RadioButton>(f, "rdbOnly").Checked = true;
                    Check(f, "chkSubject", true); Type(f, "txtSubject", "Report;Invoice");
                    Check(f, "chkToAddress", true); Type(f, "txtToAddress", "me@example.org");
                    Check(f, "chkPrintEmails", true);
                    Check(f, "chkPrintAttachments", true); Type(f, "txtPrintAttachments", ".png;.bmp");
                    Type(f, "txtNumberOfCopyToPrintAttachment", "3");
                    Check(f, "chkCollate", true);
                    Type(f, "txtTempFolder", "/tmp/x");
                    Check(f, "chkPrintAutomatically", true);
                });
                // OK writes the file at once, and the next opening reads it back.
                Assert.True(File.Exists(ConfigFile(profile)));

                Setup(host, f =>
                {
                    Assert.True(Get<RadioButton>(f, "rdbOnly").Checked);
                    Assert.True(Get<CheckBox>(f, "chkSubject").Checked);
                    // A checked filter box must also enable its text box when the settings are
                    // loaded, not only when it is clicked.
                    Assert.True(Get<TextBox>(f, "txtSubject").Enabled);
                    Assert.Equal("Report;Invoice", Get<TextBox>(f, "txtSubject").Text);
                    // Controls left untouched in the first window must come back at their
                    // defaults, here unchecked.
                    Assert.False(Get<CheckBox>(f, "chkSenderName").Checked);
                    Assert.Equal("me@example.org", Get<TextBox>(f, "txtToAddress").Text);
                    Assert.True(Get<CheckBox>(f, "chkPrintEmails").Checked);
                    Assert.Equal(".png;.bmp", Get<TextBox>(f, "txtPrintAttachments").Text);
                    Assert.Equal("3", Get<TextBox>(f, "txtNumberOfCopyToPrintAttachment").Text);
                    Assert.True(Get<CheckBox>(f, "chkCollate").Checked);
                    Assert.False(Get<CheckBox>(f, "chkCenterImage").Checked);
                    Assert.Equal("/tmp/x", Get<TextBox>(f, "txtTempFolder").Text);
                    Assert.True(Get<CheckBox>(f, "chkPrintAutomatically").Checked);
                }, "btnCancel");
            }
        }

        [Fact]
        public void PrintSetup_CancelOrCopiesThatAreNoNumber_LeaveTheFileAsItWas()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                Setup(host, f => Type(f, "txtSubject", "first"));
                // This snapshot is taken after one OK, and each later step must leave these exact
                // bytes.
                byte[] saved = File.ReadAllBytes(ConfigFile(profile));

                Setup(host, f => Type(f, "txtSubject", "second"), "btnCancel");
                Assert.Equal(saved, File.ReadAllBytes(ConfigFile(profile)));

                With("Print setup", f =>
                {
                    Type(f, "txtSubject", "third");
                    // Copies must parse as a whole number. With "two", OK shows a message that
                    // Expect answers with OK, and the window stays open so that Cancel can close
                    // it.
                    Type(f, "txtNumberOfCopyToPrintAttachment", "two");
                    Expect("Automatic Outlook Print", DialogResult.OK, () => Click(f, "btnOK"), "whole number");
                    Click(f, "btnCancel");
                }, () => host.Run("click Setup"));
                Assert.Equal(saved, File.ReadAllBytes(ConfigFile(profile)));
            }
        }

        /// <summary>
        /// Settings for printing mails to me@example.org whose subject is Report or Invoice, with
        /// their images fitted to the page, saved in the default temp folder (the settings folder).
        /// </summary>
        private static void PrintInvoices(Host host, Profile profile, bool on)
        {
            Setup(host, f =>
            {
                Get<RadioButton>(f, "rdbOnly").Checked = true;
                // The entry after the semicolon starts with a space, and the first print test
                // sends the subject in upper case. The tests therefore expect a match to ignore
                // the surrounding spaces and the case.
                Check(f, "chkSubject", true); Type(f, "txtSubject", "Report; Invoice");
                Check(f, "chkToAddress", true); Type(f, "txtToAddress", "me@example.org");
                Check(f, "chkPrintEmails", true);
                Check(f, "chkPrintAttachments", true); Type(f, "txtPrintAttachments", ".png;.bmp");
                // With two copies of each listed attachment plus the mail itself, the first print
                // test expects three PDFs.
                Type(f, "txtNumberOfCopyToPrintAttachment", "2");
                Check(f, "chkResizeImage", true);
                // on is the master switch. With it off, no mail prints even when every filter
                // passes.
                Check(f, "chkPrintAutomatically", on);
            });
        }

        private static string Mail(Host host, Profile profile, string subject)
        {
            // The PNG is 100 pixels wide and 400 tall, so fitting it to a page scales it by height
            // and leaves margins at the sides. The text file's extension is not in the .png;.bmp
            // list, so it must not print.
            string png = profile.PathOf("chart.png"), txt = profile.PathOf("notes.txt");
            using (var bmp = new Bitmap(100, 400))
            {
                // A solid black image makes every printed image pixel dark, which is what Ink
                // looks for.
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Black);
                bmp.Save(png, ImageFormat.Png);
            }
            File.WriteAllText(txt, "not listed");
            // The host answers with a line whose second space-separated word is the new item's id;
            // Trim drops the line ending first.
            return host.Run("mail Inbox|Subject=" + subject + "|SenderName=Ann|To=Bob; me@example.org|Body=Please pay\\nby Friday|Attach="
                + png + "|Attach=" + txt).Trim().Split(' ')[1];
        }

        [Fact]
        public void NewMail_ThatPassesTheRules_PrintsTheMailAndEachCopyOfItsListedAttachments()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                PrintInvoices(host, profile, true);
                string id = Mail(host, profile, "INVOICE");
                var printed = new Printed();
                // Raising newmail for the id is what sets off the add-in's automatic print.
                host.Run("newmail " + id);

                // The three files are the mail once and chart.png twice; notes.txt adds none.
                var pdfs = printed.WaitFiles(3);
                var pages = pdfs.Select(Printed.Text).ToList();
                Assert.Equal(3, pages.Count);
                Assert.Single(pages, t => t.Contains("Subject: INVOICE") && t.Contains("Please pay") && t.Contains("by Friday"));
                // The tall image is fitted inside the page and centred across it.
                Rectangle ink = Ink(pdfs[pages.FindIndex(t => !t.Contains("Subject"))], out Size page);
                // Ink strictly inside all four page edges shows that the image was scaled down
                // with a margin rather than cropped.
                Assert.True(ink.Top > 0 && ink.Bottom < page.Height && ink.Left > 0 && ink.Right < page.Width, ink + " on " + page);
                // Centred means the ink's middle column lies within 3 pixels of the page's middle,
                // which at 30 dpi is a tenth of an inch.
                Assert.InRange(ink.Left + ink.Width / 2, page.Width / 2 - 3, page.Width / 2 + 3);
                // The settings folder doubles as the temp folder here, and only the settings file
                // may remain in it, so the attachment files written for printing must be removed
                // afterwards.
                Assert.Equal(new[] { ConfigFile(profile) }, Directory.GetFiles(Path.GetDirectoryName(ConfigFile(profile))));
                // Printing must leave the mail unread.
                Assert.True(((Outlook.MailItem)host.App.Session.GetItemFromID(id, null)).UnRead);
            }
        }

        /// <summary>The bounds of the dark pixels of a printed page, rendered at 30 dpi.</summary>
        private static Rectangle Ink(string pdf, out Size page)
        {
            // This is a random file stem in the system temp folder; with -singlefile, pdftoppm
            // appends .png to it.
            string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // Renders the first page at 30 dpi and waits for the tool to exit before the image is
            // opened.
            Process.Start(new ProcessStartInfo("pdftoppm", "-r 30 -png -singlefile \"" + pdf + "\" " + png) { UseShellExecute = false }).WaitForExit();
            using (var bmp = new Bitmap(png + ".png"))
            {
                page = bmp.Size;
                // The bounds start inverted, with left and top at the far edge and right and
                // bottom at -1, so the first dark pixel sets all four.
                int left = bmp.Width, top = bmp.Height, right = -1, bottom = -1;
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5)
                        {
                            left = Math.Min(left, x); right = Math.Max(right, x);
                            top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                        }
                File.Delete(png + ".png");
                // FromLTRB treats right and bottom as exclusive, hence the +1. For example, dark
                // pixels in columns 10 to 19 give Left 10 and Width 10.
                return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
            }
        }

        [Fact]
        public void NewMail_ThatFailsAFilter_OrWithTheMasterSwitchOff_PrintsNothing()
        {
            using (var profile = new Profile())
            {
                var host = new Host(new AddinModule());
                PrintInvoices(host, profile, true);
                var printed = new Printed();
                // Invoices differs from the listed Invoice only by a plural, and no print is
                // expected, so a subject entry must not match as a mere substring.
                host.Run("newmail " + Mail(host, profile, "Invoices"));
                // Waits for one printed file and expects none to appear.
                Assert.Empty(printed.Wait(1, 6));

                // The filters are the same but the master switch is off, so the Report subject
                // passes every filter yet prints nothing.
                PrintInvoices(host, profile, false);
                host.Run("newmail " + Mail(host, profile, "Report"));
                Assert.Empty(printed.Wait(1, 6));
            }
        }
    }
}
