// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which cannot be had
// here. Only the members the add-ins call, done for real on an in-memory store: one root folder,
// "Personal Folders", holding Inbox, Sent Items, Deleted Items and Contacts. Numbers are 1-based
// as in Outlook. There is no MAPI session, so MAPIOBJECT is null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: InternalsVisibleTo("OutlookHost")]

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderInbox = 6, olFolderContacts = 10 }
    public enum OlItemType { olMailItem = 0 }
    public enum OlBodyFormat { olFormatPlain = 1, olFormatHTML = 2 }

    public interface _Application
    {
        NameSpace Session { get; }
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
    }

    public class Application : _Application
    {
        private readonly Explorer m_explorer;
        public Application()
        {
            Session = new NameSpace();
            m_explorer = new Explorer(Session);
        }
        public NameSpace Session { get; }
        /// <summary>
        /// This always returns the same single explorer, whereas Outlook returns null when no
        /// explorer window is open.
        /// </summary>
        public Explorer ActiveExplorer() { return m_explorer; }
        /// <summary>The window of the item opened last; null when none is open.</summary>
        public Inspector ActiveInspector() { return OpenInspector; }
        public Inspector OpenInspector { get; set; }
    }

    public class NameSpace
    {
        private int m_nextId;
        public NameSpace()
        {
            Folders = new Folders(this, null);
            MAPIFolder root = Folders.Add("Personal Folders");
            foreach (string name in new[] { "Inbox", "Sent Items", "Deleted Items", "Contacts" })
                root.Folders.Add(name);
        }
        public Folders Folders { get; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            // Any value other than Inbox or Contacts gives Deleted Items here, where Outlook
            // returns the folder that the value names.
            string name = folder == OlDefaultFolders.olFolderInbox ? "Inbox"
                : folder == OlDefaultFolders.olFolderContacts ? "Contacts" : "Deleted Items";
            return Folders[1].Folders[name];
        }

        /// <summary>
        /// The store argument is ignored, since there is only one store.
        /// </summary>
        public object GetItemFromID(string entryID, object entryIDStore)
        {
            OutlookItem found = AllFolders(Folders).SelectMany(f => f.Items.List)
                .FirstOrDefault(i => i.EntryID == entryID);
            if (found == null) throw new COMException("The item could not be found: " + entryID);
            return found;
        }

        internal static IEnumerable<MAPIFolder> AllFolders(Folders folders)
        {
            foreach (MAPIFolder f in folders.List)
            {
                yield return f;
                foreach (MAPIFolder sub in AllFolders(f.Folders)) yield return sub;
            }
        }

        internal string NewEntryID()
        {
            lock (this) return "00000000" + (++m_nextId).ToString("X8");
        }
    }

    public class MAPIFolder
    {
        internal MAPIFolder(NameSpace session, string name, MAPIFolder parent)
        {
            Session = session;
            Name = name;
            Parent = parent;
            Folders = new Folders(session, this);
            Items = new Items(this);
        }
        internal NameSpace Session { get; }
        internal MAPIFolder Parent { get; }
        public string Name { get; set; }
        public Folders Folders { get; }
        public Items Items { get; }
        public int UnReadItemCount { get { return Items.List.OfType<MailItem>().Count(m => m.UnRead); } }
        internal bool IsDeletedItems { get { return Parent != null && Parent.Parent == null && Name == "Deleted Items"; } }
    }

    public class Folders
    {
        private readonly NameSpace m_session;
        private readonly MAPIFolder m_parent;
        internal readonly List<MAPIFolder> List = new List<MAPIFolder>();
        internal Folders(NameSpace session, MAPIFolder parent) { m_session = session; m_parent = parent; }

        public int Count { get { return List.Count; } }
        [IndexerName("_Default")]
        public MAPIFolder this[object index] { get { return Item(index); } }

        /// <summary>By 1-based number or by name; a missing folder throws, as in Outlook.</summary>
        public MAPIFolder Item(object index)
        {
            MAPIFolder f = index is int i ? (i >= 1 && i <= List.Count ? List[i - 1] : null)
                : List.FirstOrDefault(x => string.Equals(x.Name, index as string, StringComparison.OrdinalIgnoreCase));
            if (f == null) throw new COMException("The folder does not exist: " + index);
            return f;
        }

        /// <summary>
        /// Outlook fails when the parent already holds a folder of that name, but here the
        /// duplicate is added and lookups by name find the first one.
        /// </summary>
        public MAPIFolder Add(string name)
        {
            MAPIFolder f = new MAPIFolder(m_session, name, m_parent);
            List.Add(f);
            return f;
        }
    }

    public class Items : IEnumerable
    {
        private readonly MAPIFolder m_folder;
        internal readonly List<OutlookItem> List = new List<OutlookItem>();
        internal Items(MAPIFolder folder) { m_folder = folder; }

        public int Count { get { lock (List) return List.Count; } }
        [IndexerName("_Default")]
        public object this[object index] { get { return Item(index); } }

        public object Item(object index)
        {
            int i = Convert.ToInt32(index);
            lock (List)
            {
                if (i < 1 || i > List.Count) throw new COMException("Array index out of bounds.");
                return List[i - 1];
            }
        }

        /// <summary>Deletes the item at that 1-based number for good.</summary>
        public void Remove(int index)
        {
            lock (List)
            {
                List[index - 1].Folder = null;
                List.RemoveAt(index - 1);
            }
        }

        /// <summary>A new item that joins this folder when it is saved.</summary>
        public object Add(object type)
        {
            // The type argument is ignored and a MailItem is always made, where Outlook makes an
            // item of the requested type.
            return new MailItem { PendingFolder = m_folder };
        }

        internal void Put(OutlookItem item)
        {
            lock (List) List.Add(item);
            item.Folder = m_folder;
            item.PendingFolder = null;
            if (item.EntryID == null) item.EntryID = m_folder.Session.NewEntryID();
        }

        internal void Take(OutlookItem item)
        {
            lock (List) List.Remove(item);
            item.Folder = null;
        }

        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
    }

    /// <summary>What mail and contact items share: identity, folder, save, copy, move, delete.</summary>
    public abstract class OutlookItem
    {
        public string EntryID { get; internal set; }
        public virtual string Body { get; set; } = "";
        public DateTime CreationTime { get; set; } = DateTime.Now;
        internal MAPIFolder Folder { get; set; }
        internal MAPIFolder PendingFolder { get; set; }

        public void Save()
        {
            if (Folder == null && PendingFolder != null) PendingFolder.Items.Put(this);
        }

        /// <summary>A copy, saved in the same folder, with an EntryID of its own.</summary>
        public object Copy()
        {
            OutlookItem copy = (OutlookItem)MemberwiseClone();
            copy.EntryID = null;
            copy.CopyParts();
            if (Folder != null) Folder.Items.Put(copy);
            return copy;
        }

        protected virtual void CopyParts() { }

        public object Move(MAPIFolder destination)
        {
            Folder?.Items.Take(this);
            destination.Items.Put(this);
            return this;
        }

        /// <summary>To Deleted Items; from Deleted Items, gone.</summary>
        public void Delete()
        {
            if (Folder == null) return;
            if (Folder.IsDeletedItems)
                Folder.Items.Take(this);
            else
                Move(Folder.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems));
        }
    }

    public class MailItem : OutlookItem
    {
        public string To { get; set; } = "";
        public string CC { get; set; } = "";
        public string BCC { get; set; } = "";
        public string Subject { get; set; } = "";
        public string SenderName { get; set; } = "";
        public bool UnRead { get; set; } = true;
        public Attachments Attachments { get; private set; } = new Attachments();
        public DateTime SentOn { get; set; }
        public OlBodyFormat BodyFormat { get; private set; } = OlBodyFormat.olFormatPlain;
        private string m_html;

        /// <summary>Setting it makes the mail an HTML mail.</summary>
        public string HTMLBody
        {
            get { return m_html; }
            set { m_html = value; BodyFormat = OlBodyFormat.olFormatHTML; }
        }

        /// <summary>
        /// One body, as in Outlook: on an HTML mail this is its text, and setting it replaces the
        /// HTML with that plain text, so the formatting is gone.
        /// </summary>
        public override string Body
        {
            get { return BodyFormat == OlBodyFormat.olFormatHTML ? System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(m_html, "<[^>]*>", "")) : base.Body; }
            set
            {
                base.Body = value;
                if (BodyFormat == OlBodyFormat.olFormatHTML)
                    m_html = "<html><body>" + System.Net.WebUtility.HtmlEncode(value) + "</body></html>";
            }
        }
        /// <summary>There is no MAPI session here.</summary>
        public object MAPIOBJECT { get { return null; } }

        protected override void CopyParts() { Attachments = Attachments.Clone(); }

        /// <summary>
        /// Prints the item's header and body on the default printer. Outlook prints apart from
        /// the add-in's process, so this hands a PostScript page set to the print spooler (lp).
        /// </summary>
        public void PrintOut()
        {
            string text = "From: " + SenderName + "\nTo: " + To + (CC != "" ? "\nCc: " + CC : "")
                + "\nSubject: " + Subject + "\n\n" + Body;
            var ps = new System.Text.StringBuilder("%!PS\n/Helvetica findfont dup length dict begin {def} forall "
                + "/Encoding ISOLatin1Encoding def currentdict end /F exch definefont pop\n");
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i % 60 == 0) ps.Append(i == 0 ? "" : "showpage\n").Append("/F findfont 11 scalefont setfont\n");
                ps.Append("72 ").Append(740 - (i % 60) * 12).Append(" moveto (");
                foreach (char c in lines[i])
                    ps.Append(c == '(' || c == ')' || c == '\\' ? "\\" + c
                        : c < 32 || c > 126 ? "\\" + Convert.ToString(c > 255 ? '?' : (int)c, 8) : c.ToString());
                ps.Append(") show\n");
            }
            ps.Append("showpage\n");
            string file = Path.GetTempFileName();
            File.WriteAllText(file, ps.ToString(), System.Text.Encoding.ASCII);
            try
            {
                var lp = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("lp", "-s \"" + file + "\"")
                    { UseShellExecute = false });
                lp.WaitForExit();
            }
            finally { File.Delete(file); }
        }
    }

    public class ContactItem : OutlookItem
    {
        public string FullName { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string CompanyName { get; set; } = "";
        public string BusinessAddress { get; set; } = "";
        public string HomeAddress { get; set; } = "";
        public string HomeTelephoneNumber { get; set; } = "";
        public string Email1Address { get; set; } = "";
        public string Email2Address { get; set; } = "";
        public string Email3Address { get; set; } = "";
        public string MobileTelephoneNumber { get; set; } = "";
        public string FileAs { get; set; } = "";
        public string BusinessTelephoneNumber { get; set; } = "";
        public string BusinessFaxNumber { get; set; } = "";
    }

    public class Attachments
    {
        internal readonly List<Attachment> List = new List<Attachment>();
        public int Count { get { return List.Count; } }
        [IndexerName("_Default")]
        public Attachment this[object index] { get { return Item(index); } }
        /// <summary>
        /// A number out of range throws ArgumentOutOfRangeException here, not the COM error that
        /// Outlook raises.
        /// </summary>
        public Attachment Item(object index) { return List[Convert.ToInt32(index) - 1]; }

        /// <summary>Attaches a file's bytes under its file name.</summary>
        public Attachment Add(string path)
        {
            Attachment a = new Attachment(Path.GetFileName(path), File.ReadAllBytes(path));
            List.Add(a);
            return a;
        }

        internal Attachments Clone()
        {
            Attachments c = new Attachments();
            c.List.AddRange(List);
            return c;
        }
    }

    public class Attachment
    {
        private readonly byte[] m_data;
        internal Attachment(string fileName, byte[] data) { FileName = DisplayName = fileName; m_data = data; }
        public string DisplayName { get; }
        public string FileName { get; }
        public void SaveAsFile(string path) { File.WriteAllBytes(path, m_data); }
    }

    public interface _Explorer
    {
        Selection Selection { get; }
    }

    public class Explorer : _Explorer
    {
        internal Explorer(NameSpace session) { Session = session; }
        public Selection Selection { get; } = new Selection();
        public NameSpace Session { get; }
    }

    public class Selection
    {
        internal readonly List<object> List = new List<object>();
        public int Count { get { return List.Count; } }
        /// <summary>
        /// As with Attachments.Item, a number out of range throws ArgumentOutOfRangeException
        /// rather than a COM error.
        /// </summary>
        public object Item(object index) { return List[Convert.ToInt32(index) - 1]; }
        public void Set(IEnumerable<object> items) { List.Clear(); List.AddRange(items); }
    }

    public interface _Inspector
    {
        object CurrentItem { get; }
    }

    public class Inspector : _Inspector
    {
        public Inspector(object item) { CurrentItem = item; }
        public object CurrentItem { get; }
    }
}
