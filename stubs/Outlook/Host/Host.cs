// OutlookHost: a stand-in that does Outlook's part for one add-in, and no more, since Outlook
// cannot run here. It creates the in-memory Outlook, creates the add-in's module, hands it the
// application, raises AddinStartupComplete, then runs one command a line from standard input on
// the Windows Forms thread (see README.md).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public class Host
    {
        public Outlook.Application App { get; } = new Outlook.Application();
        public ADXAddinModule Module { get; }

        public Host(ADXAddinModule module)
        {
            Module = module;
            module.HostApplication = App;
            module.RaiseStartupComplete();
        }

        public static Host Load(string assemblyPath)
        {
            // The add-in's own references (and what it names by type name) come from its folder.
            string dir = Path.GetDirectoryName(Path.GetFullPath(assemblyPath));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Type type = Assembly.LoadFrom(assemblyPath).GetTypes()
                .First(t => typeof(ADXAddinModule).IsAssignableFrom(t) && !t.IsAbstract);
            return new Host((ADXAddinModule)Activator.CreateInstance(type));
        }

        private IEnumerable<T> Parts<T>()
        {
            IContainer c = Module.GetContainer();
            return c == null ? Enumerable.Empty<T>() : c.Components.OfType<T>();
        }

        /// <summary>The folder at a path from the root down; the root's name may be left out.</summary>
        public Outlook.MAPIFolder Folder(string path, bool create = false)
        {
            Outlook.MAPIFolder root = App.Session.Folders[1];
            string[] parts = path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            int first = parts.Length > 0 && parts[0] == root.Name ? 1 : 0;
            Outlook.MAPIFolder f = root;
            for (int i = first; i < parts.Length; i++)
                f = f.Folders.List.FirstOrDefault(x => x.Name == parts[i]) != null || !create
                    ? f.Folders[parts[i]] : f.Folders.Add(parts[i]);
            return f;
        }

        /// <summary>Runs one command line and returns what it prints.</summary>
        public string Run(string line)
        {
            string cmd = line.Trim(), rest = "";
            int sp = cmd.IndexOf(' ');
            if (sp > 0) { rest = cmd.Substring(sp + 1).Trim(); cmd = cmd.Substring(0, sp); }
            try
            {
                switch (cmd)
                {
                    case "folder": Folder(rest, true); return "";
                    case "mail": return Add(new Outlook.MailItem(), rest);
                    case "contact": return Add(new Outlook.ContactItem(), rest);
                    case "select":
                        App.ActiveExplorer().Selection.Set(rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(id => App.Session.GetItemFromID(id, null)));
                        return "";
                    // Only one inspector is kept, so opening an item replaces the one open before;
                    // Outlook can have several open at once.
                    case "open": App.OpenInspector = new Outlook.Inspector(App.Session.GetItemFromID(rest, null)); return "";
                    case "newmail":
                        // Unlike Outlook, no mail arrives: NewMailEx is raised with the rest of
                        // the line exactly as given, so any item it names must already have been
                        // added with the mail command.
                        foreach (ADXOutlookAppEvents ev in Parts<ADXOutlookAppEvents>()) ev.RaiseNewMailEx(rest);
                        return "";
                    case "send": return Send();
                    case "click":
                        ADXCommandBarButton b = Parts<ADXCommandBarButton>().FirstOrDefault(x =>
                            x.Caption == rest || x.TooltipText == rest || x.ControlTag == rest);
                        if (b == null) return "no button " + rest + "\n";
                        b.RaiseClick();
                        return "";
                    case "key":
                        ADXKeyboardShortcut k = Parts<ADXKeyboardShortcut>().FirstOrDefault(x => x.ShortcutText == rest);
                        if (k == null) return "no shortcut " + rest + "\n";
                        k.RaiseAction();
                        return "";
                    case "show": return Show(Folder(rest));
                    case "quit":
                        foreach (ADXOutlookAppEvents ev in Parts<ADXOutlookAppEvents>()) ev.RaiseExplorerClose(App.ActiveExplorer());
                        Module.RaiseBeginShutdown();
                        return "";
                    case "": return "";
                    default: return "unknown command " + cmd + "\n";
                }
            }
            catch (Exception e)
            {
                return "error: " + e.Message + "\n";
            }
        }

        private string Add(Outlook.OutlookItem item, string rest)
        {
            string[] fields = rest.Split('|');
            Outlook.MAPIFolder folder = Folder(fields[0]);
            foreach (string field in fields.Skip(1))
            {
                int eq = field.IndexOf('=');
                string name = field.Substring(0, eq), value = field.Substring(eq + 1).Replace("\\n", "\n");
                if (name == "Attach")
                    ((Outlook.MailItem)item).Attachments.Add(value);
                else
                {
                    PropertyInfo p = item.GetType().GetProperty(name);
                    p.SetValue(item, Convert.ChangeType(value, p.PropertyType), null);
                }
            }
            folder.Items.Put(item);
            return "added " + item.EntryID + "\n";
        }

        private string Send()
        {
            Outlook.Inspector inspector = App.ActiveInspector();
            if (inspector == null) return "no item is open\n";
            // Unlike Outlook, nothing is transmitted: after ItemSend is raised, the open item is
            // moved as it stands to Sent Items, its SentOn stays unset and the inspector is
            // closed.
            ADXOlItemSendEventArgs e = new ADXOlItemSendEventArgs(inspector.CurrentItem);
            foreach (ADXOutlookAppEvents ev in Parts<ADXOutlookAppEvents>()) ev.RaiseItemSend(e);
            Outlook.OutlookItem item = (Outlook.OutlookItem)inspector.CurrentItem;
            item.Move(Folder("Sent Items"));
            App.OpenInspector = null;
            return "sent " + item.EntryID + "\n";
        }

        private static string Show(Outlook.MAPIFolder folder)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Outlook.OutlookItem item in folder.Items)
            {
                sb.Append(item.EntryID);
                foreach (PropertyInfo p in item.GetType().GetProperties().OrderBy(p => p.MetadataToken))
                {
                    object v = p.GetValue(item, null);
                    if (p.Name == "EntryID" || p.Name == "CreationTime" || p.Name == "SentOn" || v == null || v as string == "") continue;
                    if (v is Outlook.Attachments a)
                        v = a.Count == 0 ? null : string.Join(",", a.List.Select(x => x.FileName));
                    if (v != null) sb.Append(" | ").Append(p.Name).Append('=').Append(v.ToString().Replace("\r", "").Replace("\n", "\\n"));
                }
                sb.Append('\n');
            }
            return sb.ToString();
        }
    }

    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: OutlookHost <path of the add-in assembly>");
                return 2;
            }
            Application.EnableVisualStyles();
            Host host = Host.Load(Path.GetFullPath(args[0]));
            Control ui = new Control();
            ui.CreateControl();
            IntPtr unused = ui.Handle;
            // Lines run in the order they came: each callback takes the next one from the queue,
            // whatever order the callbacks run in; null is the end of the input.
            var lines = new System.Collections.Concurrent.ConcurrentQueue<string>();
            Action next = () =>
            {
                lines.TryDequeue(out string l);
                if (l == null) Environment.Exit(0);
                Console.Write(host.Run(l));
                Console.Out.Flush();
                if (l.Trim() == "quit") Environment.Exit(0);
            };
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    lines.Enqueue(line);
                    ui.BeginInvoke(next);
                    if (line.Trim() == "quit") return;
                }
                lines.Enqueue(null);
                ui.BeginInvoke(next);
            }) { IsBackground = true };
            reader.Start();
            Application.Run();
            return 0;
        }
    }
}
