using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms and the process environment (USERPROFILE) are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Finds, drives and closes the parts' windows as a user would.</summary>
    public static class Ui
    {
        /// <summary>
        /// Runs trigger (which may show a modal window) and, once a window with that title is
        /// open, act on it; fails when none appears within that many seconds.
        /// </summary>
        public static void With(string title, Action<Form> act, Action trigger, int seconds = 2)
        {
            Exception failure = null;
            bool seen = false;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form f = Open(title);
                if (f == null) return;
                timer.Stop();
                seen = true;
                try { act(f); }
                catch (Exception ex) { failure = ex; if (f.Visible) f.Close(); }
            };
            timer.Start();
            trigger();
            for (int i = 0; i < seconds * 50 && !seen; i++) { Application.DoEvents(); Thread.Sleep(20); }
            timer.Stop();
            timer.Dispose();
            if (failure != null) throw new Exception("in window " + title + ": " + failure.Message, failure);
            Assert.True(seen, "no window " + title);
        }

        public static Form Open(string title)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == title && f.Visible);
        }

        public static T Get<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Answers a message box (or any modal window) as if that button was pressed.</summary>
        public static void Answer(Form box, DialogResult result)
        {
            box.DialogResult = result;
        }

        /// <summary>Runs trigger and answers the message box with that caption, which must appear.</summary>
        public static void Expect(string caption, DialogResult result, Action trigger, string text = null, int seconds = 2)
        {
            With(caption, box =>
            {
                if (text != null) Assert.Contains(text, MessageOf(box));
                Answer(box, result);
            }, trigger, seconds);
        }

        public static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in AllNodes(n.Nodes)) yield return c;
            }
        }

        /// <summary>What a message box says.</summary>
        public static string MessageOf(Form box)
        {
            // Mono's message box draws its text itself and keeps it in a field.
            var field = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field == null ? "" : field.GetValue(box) as string;
        }

        public static void Click(Control parent, string name)
        {
            Get<Button>(parent, name).PerformClick();
        }

        /// <summary>Lets queued window messages and timers run for a while.</summary>
        public static void Pump(int ms)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
        }
    }

    /// <summary>A fresh USERPROFILE for one test, removed afterwards.</summary>
    public sealed class Profile : IDisposable
    {
        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid().ToString("N"));
        public Profile()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("USERPROFILE", Dir);
        }
        public string PathOf(params string[] parts) { return Path.Combine(new[] { Dir }.Concat(parts).ToArray()); }
        public void Dispose() { try { Directory.Delete(Dir, true); } catch { } }
    }

    /// <summary>Pages printed on the default printer (CUPS PDF): new PDFs in ~/PDF, read as text.</summary>
    public sealed class Printed
    {
        private static readonly string Dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
        private readonly HashSet<string> m_before;
        public Printed() { m_before = new HashSet<string>(Files()); }

        private static IEnumerable<string> Files()
        {
            return Directory.Exists(Dir) ? Directory.GetFiles(Dir, "*.pdf") : new string[0];
        }

        /// <summary>Waits until count new PDFs are complete (or the time is up) and returns their text.</summary>
        public List<string> Wait(int count, int seconds = 30)
        {
            return WaitFiles(count, seconds).Select(Text).ToList();
        }

        /// <summary>Waits as Wait does and returns the new PDFs' paths.</summary>
        public List<string> WaitFiles(int count, int seconds = 30)
        {
            var sw = Stopwatch.StartNew();
            List<string> fresh;
            while (true)
            {
                fresh = Files().Where(f => !m_before.Contains(f)).OrderBy(File.GetLastWriteTimeUtc).ToList();
                if (fresh.Count >= count || sw.Elapsed.TotalSeconds > seconds) break;
                Ui.Pump(200);
            }
            Ui.Pump(1500); // cups-pdf writes a file in steps
            return Files().Where(f => !m_before.Contains(f)).OrderBy(File.GetLastWriteTimeUtc).ToList();
        }

        public static string Text(string pdf)
        {
            var p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -")
            { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }
    }
}
