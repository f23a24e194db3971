/*
 * Tests the date-stamp add-in, which appends an expanded template to a mail's subject and body,
 * either from a Manually Insert button or automatically on send. Started builds a host and saves
 * an empty template through the setup window, answering Yes to the question raised by the first
 * setup click, so the settings file exists before Configure rewrites it. The tests create, open
 * and send mails with text commands to the host, then read the results back through the Outlook
 * object model. Stamp builds the date text expected for the "dd mmmm yyyy" format. The last test
 * runs the host as a separate mono process so that a TZ variable can set its time zone.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using DateTimeStampAddIn;
using OutlookHost;
using Xunit;
using static Tests.Ui;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests.DateTimeStampAddIn
{
    public class DateTimeStampAddInTests
    {
        /// <summary>
        /// Setup is the title of the setup window, and Caption is the title of the add-in's message
        /// boxes.
        /// </summary>
        private const string Setup = "Date stamp add-in setup", Caption = "Date Time Stamp";

        private static void Tag(Form f, string item)
        {
            // A tag is inserted by clicking the text box's context-menu item named after the tag
            // plus ToolStripMenuItem; the "delete" item removes the current selection.
            Get<TextBox>(f, "txtTemplateText").ContextMenuStrip.Items[item + "ToolStripMenuItem"].PerformClick();
        }

        /// <summary>Saves a template through the setup window (the settings file already exists).</summary>
        private static void Configure(Host host, string template, string format, bool auto, bool subject, bool body)
        {
            With(Setup, f =>
            {
                Get<TextBox>(f, "txtTemplateText").Text = template;
                Get<ComboBox>(f, "cmbDateFormat").Text = format;
                Get<CheckBox>(f, "chkInsertAutomatically").Checked = auto;
                Get<CheckBox>(f, "chkInserSubject").Checked = subject;
                Get<CheckBox>(f, "chkInsertBody").Checked = body;
                Click(f, "btnOk");
            }, () => host.Run("click Setup"));
        }

        private static Host Started(Profile profile)
        {
            var host = new Host(new AddinModule());
            // The first setup click asks whether to configure now. Yes lets the window open, and
            // OK then saves an empty template so that later steps start from an existing file.
            Expect(Caption, DialogResult.Yes, () => Configure(host, "", "dd.mm.yyyy", false, false, false));
            return host;
        }

        private static string Stamp(DateTime now)
        {
            // The tests expect the add-in's "dd mmmm yyyy" to produce the same text as .NET's "dd
            // MMMM yyyy": a two-digit day, the full month name in the current culture and a
            // four-digit year.
            return now.ToString("dd") + " " + now.ToString("MMMM") + " " + now.ToString("yyyy");
        }

        [Fact]
        public void Setup_AsksFirst_SavesTemplateWithTagsAndFormat_AndShowsThemAgain()
        {
            // The thread culture is swapped for one whose short date pattern is dd/MM/yy, because
            // the first default format is derived from that pattern; the finally block puts the
            // original culture back.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            var shortYear = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            shortYear.DateTimeFormat.ShortDatePattern = "dd/MM/yy";
            Thread.CurrentThread.CurrentCulture = shortYear;
            using (var profile = new Profile())
            try
            {
                var host = new Host(new AddinModule());
                Expect(Caption, DialogResult.Yes, () => With(Setup, f =>
                {
                    // The first default comes from the culture's short date pattern.
                    Assert.Equal("dd/mm/yyyy", Get<ComboBox>(f, "cmbDateFormat").Text);
                    var text = Get<TextBox>(f, "txtTemplateText");
                    // Each tag is inserted at the caret, so six clicks in a row build the template
                    // in click order.
                    Tag(f, "insertTimeStamp"); Tag(f, "insertDateStamp"); Tag(f, "insertTimeZone");
                    Tag(f, "userName"); Tag(f, "fullName"); Tag(f, "displayName");
                    Assert.Equal("<TimeStamp><DateStamp><TZ><UserName><FullName><DisplayName>", text.Text);
                    // Selecting exactly the first tag's text lets the delete item remove that tag
                    // whole.
                    text.Select(0, "<TimeStamp>".Length);
                    Tag(f, "delete");
                    Assert.Equal("<DateStamp><TZ><UserName><FullName><DisplayName>", text.Text);
                    // A format typed outside the list is kept as typed, upper case included, and
                    // added to the list when saved, as the second opening checks.
                    Get<ComboBox>(f, "cmbDateFormat").Text = "YYYY-MMM-dd";
                    Get<CheckBox>(f, "chkInsertAutomatically").Checked = true;
                    Get<CheckBox>(f, "chkInsertBody").Checked = true;
                    Click(f, "btnOk");
                }, () => host.Run("click Setup")), "Would you like to configure it now?");

                // OK creates the settings file under the profile's Application Data folder.
                Assert.True(File.Exists(profile.PathOf("Application Data", "Date Time Stamp Add In", "Date Stamp Config.xml")));
                With(Setup, f =>
                {
                    Assert.Equal("<DateStamp><TZ><UserName><FullName><DisplayName>", Get<TextBox>(f, "txtTemplateText").Text);
                    var format = Get<ComboBox>(f, "cmbDateFormat");
                    Assert.Equal("YYYY-MMM-dd", format.Text);
                    // The custom format now appears among the combo box items, not only as its
                    // text.
                    Assert.Contains("YYYY-MMM-dd", format.Items.Cast<object>());
                    Assert.True(Get<CheckBox>(f, "chkInsertAutomatically").Checked);
                    Assert.False(Get<CheckBox>(f, "chkInserSubject").Checked);
                    Assert.True(Get<CheckBox>(f, "chkInsertBody").Checked);
                    Click(f, "btnCancel");
                }, () => host.Run("click Setup"));
            }
            finally
            {
                // Restored even when an assertion fails, so later tests run under the usual
                // culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Setup_WithoutDayMonthAndYearInTheFormat_WarnsAndSavesNothing()
        {
            using (var profile = new Profile())
            {
                var host = Started(profile);
                string file = profile.PathOf("Application Data", "Date Time Stamp Add In", "Date Stamp Config.xml");
                // This snapshot holds the bytes Started wrote, and the rejected OK must leave them
                // untouched.
                byte[] saved = File.ReadAllBytes(file);
                With(Setup, f =>
                {
                    Get<TextBox>(f, "txtTemplateText").Text = "changed";
                    // mm/yyyy has a month and a year but no day, so OK shows a warning instead of
                    // saving, and Cancel then closes the window.
                    Get<ComboBox>(f, "cmbDateFormat").Text = "mm/yyyy";
                    Expect(Caption, DialogResult.OK, () => Click(f, "btnOk"), "Enter the date format");
                    Click(f, "btnCancel");
                }, () => host.Run("click Setup"));
                Assert.Equal(saved, File.ReadAllBytes(file));
            }
        }

        [Fact]
        public void ManualInsert_AppendsTheExpandedTemplateToBodyAndSubject()
        {
            using (var profile = new Profile())
            {
                var host = Started(profile);
                // The template starts with a space and ends with a full stop after <UserName>.
                // Subject and body are both checked, and automatic insert is off.
                Configure(host, " Sent <DateStamp> <TimeStamp> <TZ> by <UserName>.", "dd mmmm yyyy", false, true, true);
                string id = host.Run("mail Inbox|Subject=Plan|Body=See you").Split(' ')[1].Trim();
                host.Run("open " + id);
                // The time is taken before the click so that Stamp yields the same date the add-in
                // uses.
                DateTime now = DateTime.Now;
                host.Run("click Manually Insert");

                var mail = (Outlook.MailItem)host.App.Session.GetItemFromID(id, null);
                // The pattern is the expanded template: the date from Stamp, a time with an
                // optional AM or PM, a whole-hour offset followed by GMT, and an empty user name
                // before the full stop.
                string expected = "^ Sent " + Stamp(now) + @" \S+( [AP]M)? [+-]\d\d:00 GMT by \.$";
                // Substring(1) drops the leading ^ so that each field's own text can go in front.
                // The body is joined straight to the template, while the subject expects one space
                // between Plan and the template's own leading space.
                Assert.Matches("^See you" + expected.Substring(1), mail.Body);
                Assert.Matches("^Plan " + expected.Substring(1), mail.Subject);
            }
        }

        [Fact]
        public void ManualInsert_WithNoMailOpen_Warns()
        {
            using (var profile = new Profile())
            {
                var host = Started(profile);
                Configure(host, "<DateStamp>", "dd.mm.yyyy", false, false, true);
                // With no mail window open, the button shows a warning instead of inserting
                // anything.
                Expect(Caption, DialogResult.OK, () => host.Run("click Manually Insert"), "Can't insert template manually");
            }
        }

        [Fact]
        public void Send_StampsTheMailOnce_NotAfterAManualInsert_NorWhenOff()
        {
            using (var profile = new Profile())
            {
                var host = Started(profile);
                // Automatic insert is on for the body only, so Send compares bodies.
                Configure(host, " [<DateStamp>]", "dd mmmm yyyy", true, false, true);
                // Send creates and opens a mail, optionally inserts the template by hand, sends
                // the mail, checks that it reached Sent Items and returns its body.
                string Send(bool manual)
                {
                    string id = host.Run("mail Inbox|Subject=s|Body=b").Split(' ')[1].Trim();
                    host.Run("open " + id);
                    if (manual) host.Run("click Manually Insert");
                    host.Run("send");
                    Assert.Contains(id, host.Run("show Sent Items"));
                    return ((Outlook.MailItem)host.App.Session.GetItemFromID(id, null)).Body;
                }
                string stamp = " [" + Stamp(DateTime.Now) + "]";
                Assert.Equal("b" + stamp, Send(false));
                // After a manual insert, sending must not add a second stamp, so the body matches
                // the plain send.
                Assert.Equal("b" + stamp, Send(true));
                Assert.Equal("b" + stamp, Send(false));

                // An HTML mail keeps its formatting.
                string html = host.Run("mail Inbox|Subject=h|HTMLBody=<html><body><b>b</b></body></html>").Split(' ')[1].Trim();
                host.Run("open " + html);
                host.Run("send");
                // In an HTML body the stamp goes just before the closing body tag, and the markup
                // stays intact.
                Assert.Equal("<html><body><b>b</b>" + stamp + "</body></html>", ((Outlook.MailItem)host.App.Session.GetItemFromID(html, null)).HTMLBody);

                // Sent from the reading pane while another mail is open: the mail sent gets the stamp.
                string open = host.Run("mail Inbox|Subject=o|Body=o").Split(' ')[1].Trim();
                var sent = (Outlook.MailItem)host.App.Session.GetItemFromID(host.Run("mail Inbox|Subject=s|Body=b").Split(' ')[1].Trim(), null);
                host.Run("open " + open);
                // ItemSend is raised directly on each app-events component with a mail other than
                // the open one, and the stamp must go into the mail passed with the event.
                foreach (ADXOutlookAppEvents events in host.Module.GetContainer().Components.OfType<ADXOutlookAppEvents>())
                    events.RaiseItemSend(new ADXOlItemSendEventArgs(sent));
                Assert.Equal("b" + stamp, sent.Body);
                // The open mail's body stays as it was.
                Assert.Equal("o", ((Outlook.MailItem)host.App.Session.GetItemFromID(open, null)).Body);

                // With automatic insert off, sending adds nothing.
                Configure(host, " [<DateStamp>]", "dd mmmm yyyy", false, false, true);
                Assert.Equal("b", Send(false));
            }
        }

        [Fact]
        public void TimeZoneTag_ShowsTheOffsetInEffect_DaylightSavingIncluded()
        {
            // A zone that keeps daylight saving time today: the north's in its summer, else the south's.
            string zone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin").IsDaylightSavingTime(DateTime.UtcNow) ? "Europe/Berlin" : "Australia/Sydney";
            // The offset is read for the current instant, so it includes the daylight saving hour.
            // Both zones lie east of GMT, hence the + in the final check.
            TimeSpan offset = TimeZoneInfo.FindSystemTimeZoneById(zone).GetUtcOffset(DateTime.UtcNow);
            using (var profile = new Profile())
            {
                string dir = profile.PathOf("Application Data", "Date Time Stamp Add In");
                Directory.CreateDirectory(dir);
                // The settings file is written directly, holding the escaped template " <TZ>"
                // under the attribute names the test expects the add-in to read, so the child
                // process needs no setup window.
                File.WriteAllText(Path.Combine(dir, "Date Stamp Config.xml"), "<DateStampConfig><Config TemplateText=\" &lt;TZ&gt;\" DateFormat=\"dd.mm.yyyy\" "
                    + "InsertAutomaticly=\"False\" InsertSubject=\"False\" InserBody=\"True\" DateFormatList=\"\" /></DateStampConfig>");
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                // The host runs as its own mono process with the add-in's assembly as its
                // argument, so the TZ variable set below governs its clock from the start.
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "OutlookHost.exe") + "\" \"" + Path.Combine(bin, "DateTimeStampAddIn.dll") + "\"")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = profile.Dir };
                start.EnvironmentVariables["TZ"] = zone;
                var host = Process.Start(start);
                host.StandardInput.WriteLine("mail Inbox|Subject=s|Body=b");
                // The first output line answers the mail command, and its second word is the id.
                string id = host.StandardOutput.ReadLine().Split(' ')[1];
                host.StandardInput.WriteLine("open " + id);
                host.StandardInput.WriteLine("click Manually Insert");
                host.StandardInput.WriteLine("show Inbox");
                // quit ends the process, so ReadToEnd returns every remaining output line,
                // including the Inbox listing.
                host.StandardInput.WriteLine("quit");
                string shown = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                // Only whole hours are compared, written with two digits and followed by :00 GMT.
                Assert.Contains("Body=b +" + offset.Hours.ToString("00") + ":00 GMT", shown);
            }
        }
    }
}
