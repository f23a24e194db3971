/*
 * Runs a TCP command server. An accept thread hands each client socket to its own worker thread.
 * The worker reads bytes, rebuilds input that ends in CR LF and passes commands to ProcessCommands
 * along with that connection's LocalVars session. The commands manage users and groups in the
 * shared OSMStorage, list and serve files from group template folders, pull a group's template
 * folder from an admin's client in checksummed chunks, and read or write .tpt template files in
 * the working directory. State changes are written to the Windows event log, saved through
 * Store.Save and broadcast to the sockets in Cons. Most commands act only after a login has set
 * v.User, and many also require a role other than User.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Collections;
using System.IO;
using System.Collections.Generic;

namespace OTSvr
{
    /// <summary>
    /// One instance owns the listening socket, the accept thread, the list of live connections and
    /// the user storage. Every worker thread shares it, so Cons is a synchronized list and usrs
    /// changes only through Interlocked.
    /// </summary>
    public class Connect
    {
        public static int OSMPort = 1000;
        /// <summary>
        /// Shared by every worker thread. The command handlers read and change its users and groups
        /// directly, then persist them with Save.
        /// </summary>
        public OSMStorage Store = new OSMStorage();
        /// <summary>
        /// Set by CreateServer and set to null when the accept loop ends. Closing it makes the
        /// blocking Accept throw, which ends AcceptionThread.
        /// </summary>
        public Socket listener;
        public Thread AcceptThread;
        /// <summary>
        /// Holds one PoolEnt per live connection. The constructor wraps it with
        /// ArrayList.Synchronized, and every loop over it works on a Clone snapshot so that workers
        /// can remove themselves while a broadcast is running.
        /// </summary>
        public ArrayList Cons;
        /// <summary>
        /// Live connection count shown by SvrForm.ShowCount. It goes up after each accept and down
        /// when a worker exits.
        /// </summary>
        public int usrs;
        /// <summary>
        /// Packs the server and the connection's pool entry into the single object argument that
        /// ParameterizedThreadStart allows.
        /// </summary>
        public struct ConEnt
        {
            public Connect Server;
            public PoolEnt Entry;
        }
        /// <summary>
        /// Per-connection session state. ConnectionThread creates it and passes it by ref to each
        /// ProcessCommands call for that socket: the logged-in user, the socket, any unfinished
        /// input, and the queue of files being pulled from the client.
        /// </summary>
        public class LocalVars
        {
            public OSMUser User;
            public Socket ClientSocket;
            /// <summary>
            /// Bytes received so far that did not end in CR LF. It is null when no partial input is
            /// waiting.
            /// </summary>
            public byte[] FFragment;
            
            /// <summary>
            /// nowDownload indexes the file being pulled and nDownloads the next free slot. Both
            /// are bytes, so they wrap from 255 to 0 and always stay inside the 256-entry Downloads
            /// ring. The queue is empty when the two are equal.
            /// </summary>
            public byte nowDownload;
            public byte nDownloads;
            public string[] Downloads = new string[256];
            /// <summary>
            /// True while a chunk exchange is running. u_file sends a first chunk request only when
            /// this is false.
            /// </summary>
            public bool Downloading;
            /// <summary>
            /// Requests a chunk of fname from the client by sending u_data with the offset, the
            /// requested length, and the byte count and checksum of what the local copy holds in
            /// that range. This is the same count-and-checksum pair the data handler compares
            /// before choosing to send an empty payload.
            /// </summary>
            public void Download(string fname, int offs, int len)
            {
                string fn = LocalPath(fname);
                int crc = 0;
                int bts = 0;
                int totLen = 0;
                System.IO.FileStream f;
                // The buffer has the requested length, but only the first bts bytes are read and
                // checksummed.
                byte[] arr = new byte[len];
                if (System.IO.File.Exists(fn))
                {
                    f = System.IO.File.OpenRead(fn);
                    totLen = (int)f.Length;
                    // An offset equal to the file length is allowed. It reads 0 bytes, so bts is 0
                    // and crc is MakeCRC of nothing, which is 22. A missing file or an offset past
                    // the end leaves both at 0.
                    if (offs <= totLen)
                    {
                        f.Position = offs;
                        bts = f.Read(arr, 0, len);
                        f.Close();
                        crc = Connect.MakeCRC(arr, bts);
                    }
                    else
                        f.Close();
                }
                // Only the name is quoted. The numbers follow as space-separated decimals, and the
                // line ends in CR LF like every text reply.
                this.ClientSocket.Send(Encoding.Default.GetBytes("u_data \"" + fname + "\" " + offs + " " + len + " " + bts.ToString() + " " + crc.ToString() + "\r\n"));
            }
        }
        public bool UploadLocked=false;
        /// <summary>
        /// Reports through good whether both binding and starting the accept thread succeeded. If
        /// binding fails, the thread is never started.
        /// </summary>
        public Connect(int port, out bool good)
        {
            // The synchronized wrapper lets the accept thread add entries while worker threads
            // remove theirs at the same time.
            Cons = ArrayList.Synchronized(new ArrayList());
            good = CreateServer(port);
            if (good)
            {
                good = StartServer();
            }
        }

        /// <summary>
        /// Event-log source name and log name, used by every WriteEntry call below. ProcessCommands
        /// tries to register this source before each command.
        /// </summary>
        private string sSource = "Nice Tool.NET";
        private string sLog = "Application";
        /// <summary>
        /// Binds an IPv4 stream socket on all local addresses at the given port and allows 10
        /// pending connections. On any failure, such as the port already being in use, it closes a
        /// partly created socket and returns false.
        /// </summary>
        public bool CreateServer(int port)
        {
            try
            {
                IPEndPoint localEnd = new IPEndPoint(IPAddress.Any, port); 
                listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                listener.Bind(localEnd);
                listener.Listen(10);
                return true;
            }
            catch
            {
                if (listener != null)
                    listener.Close();
                return false;
            }
        }
        /// <summary>
        /// Aborts the accept thread, if one was started, when this object is finalized.
        /// </summary>
        ~Connect()
        {
            if (AcceptThread != null)
                AcceptThread.Abort();
        }
        /// <summary>
        /// Starts AcceptionThread with this instance as its argument. Returns false only if
        /// creating or starting the thread throws.
        /// </summary>
        public bool StartServer()
        {
            try
            {
                AcceptThread = new Thread(new ParameterizedThreadStart(AcceptionThread));
                AcceptThread.Start(this);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Loops on the blocking Accept as long as the listener works. Any exception ends the loop
        /// silently, including the one raised when the listener is closed. The finally block then
        /// disconnects and aborts every connection and closes the listener.
        /// </summary>
        private static void AcceptionThread(object obj)
        {
            Connect c = (Connect)obj;
            SvrForm.Log(DateTime.Now.ToString() + ": Server started");
            try
            {
                while (true)
                {
                    Socket s = c.listener.Accept();
                    SvrForm.Log(DateTime.Now.ToString() + ": User connected: " + s.RemoteEndPoint.ToString());
                    
                    PoolEnt i = new PoolEnt();
                    
                    // The entry joins Cons before its socket is assigned. The count and the form
                    // display are then updated before the worker starts.
                    c.Cons.Add(i);
                    // Interlocked is needed because workers decrement this field from their own
                    // threads.
                    Interlocked.Increment(ref c.usrs);
                    SvrForm.ShowCount(c);
                    Thread t = new Thread(new ParameterizedThreadStart(ConnectionThread));
                    i.WorkerThread = t;
                    i.Sock = s;
                    // ConEnt is a struct, so ce is boxed when passed to Start. The worker unboxes
                    // its own copy, which holds the same two references.
                    ConEnt ce;
                    ce.Server = c;
                    ce.Entry = i;
                    t.Start(ce);
                }
            }
            catch
            {
            }
            finally
            {
                // Works on a copy because each worker removes its own entry from Cons in its
                // finally block while this loop runs.
                ArrayList a = (ArrayList)c.Cons.Clone();
                foreach (PoolEnt i in a)
                {
                    // Disconnect(true) ends the connection but allows the socket to be reused. The
                    // worker thread is aborted next.
                    i.Sock.Disconnect(true);
                    i.WorkerThread.Abort();
                }
                if (c.listener != null)
                {
                    c.listener.Close();
                }
                c.listener = null;
                // A failure while logging the stop is ignored, so no exception leaves the thread.
                try
                {
                
                    SvrForm.Log(DateTime.Now.ToString() + ": Server stopped");
                }
                catch 
                { 
                }
            }

        }
        /// <summary>
        /// Sends the same bytes to each connection in a snapshot of Cons, including the one that
        /// caused the change. A failed send to one socket is ignored and does not stop the rest.
        /// </summary>
        public void Broadcast(byte[] data)
        {
            foreach (PoolEnt i in (ArrayList)Cons.Clone())
            {
                try
                {
                    i.Sock.Send(data);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Works like Broadcast but skips socket s, so the client that changed a template does not
        /// get its own notice back.
        /// </summary>
        public void ExclusiveBroadcast(Socket s, byte[] data)
        {
            foreach (PoolEnt i in (ArrayList)Cons.Clone())
            {
                if (i.Sock != s)
                {
                    try
                    {
                        i.Sock.Send(data);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Worker loop for one client. Each Receive returns up to 64 KiB, which is copied into an
        /// exact-size array so ProcessCommands can test its last two bytes for CR LF. The loop ends
        /// when Receive returns 0 or throws. The finally block then closes the socket, removes the
        /// entry from Cons, logs and lowers the count.
        /// </summary>
        public static void ConnectionThread(object obj)
        {
            ConEnt ce = (ConEnt)obj;
            PoolEnt i = ce.Entry;
            Connect c = ce.Server;
            Socket s = i.Sock;
            // Declared outside the try so the disconnect log line can still name the peer after
            // the socket has failed.
            string endp = "";
            try
            {
                endp = s.RemoteEndPoint.ToString();
                Connect.LocalVars v = new LocalVars();
                v.User = null;
                v.ClientSocket = s;
                byte[] arr = new byte[65536];
                int l;
                do
                {
                    // Receive returns 0 when the peer has shut down its side of the connection,
                    // which ends the do loop.
                    l = s.Receive(arr, 65536, System.Net.Sockets.SocketFlags.None);
                    if (l != 0)
                    {
                        byte[] a = new byte[l];
                        System.Array.Copy(arr, 0, a, 0, l);
                        c.ProcessCommands(a, ref v);
                    }
                } while (l != 0);
            }
            catch
            {
            }
            finally
            {
                // The socket is closed before its entry leaves Cons, so a broadcast running at
                // that moment may still try it. That send fails and is ignored.
                s.Close();
                c.Cons.Remove(i);
                try
                {
                    SvrForm.Log(DateTime.Now.ToString() + ": User disconnected: " + endp);
                    Interlocked.Decrement(ref c.usrs);
                    SvrForm.ShowCount(c);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Treats arr as complete only when it ends in CR LF. Otherwise arr is appended to
        /// v.FFragment and nothing runs. When it is complete, the waiting fragment is put in front
        /// of it, and commands are parsed from position p one after another until
        /// OSMProtocol.NextCmd reports no more. For example, a first chunk without CR LF is only
        /// stored; a second chunk ending in CR LF is joined to it and parsed as a whole.
        /// </summary>
        public void ProcessCommands(byte[] arr, ref LocalVars v)
        {
            if ((arr.Length >= 2) && (arr[arr.Length - 2] == 13) && (arr[arr.Length - 1] == 10))
            {
                if (v.FFragment != null)
                {
                    byte[] whole = new byte[v.FFragment.Length + arr.Length];
                    System.Array.Copy(v.FFragment, 0, whole, 0, v.FFragment.Length);
                    System.Array.Copy(arr, 0, whole, v.FFragment.Length, arr.Length);
                    arr = whole;
                }
                // Cleared for every complete buffer, so the same fragment is never joined twice.
                v.FFragment = null;
                int p = 0;
                do
                {
                    // Declared outside the inner try so the error log line can name the command
                    // that failed.
                    string cmd = "";
                    try
                    {
                        // ToLower makes command names match whatever their case. The parameters
                        // read afterwards keep their case.
                        cmd = OSMProtocol.GetStrPar(arr, ref p).ToLower();
                        try
                        {
                            // Registration is tried before every command. Any failure here is
                            // swallowed so the command still runs, and each WriteEntry below has
                            // its own empty catch.
                            if (!System.Diagnostics.EventLog.SourceExists(sSource))
                            {
                                System.Diagnostics.EventLog.CreateEventSource(sSource, sLog);
                            }
                        }
                        catch
                        {
                        }
                        // A name that matches no case is skipped without a reply, and parsing
                        // moves on to the next command.
                        switch (cmd)
                        {
                            // Looks the name up. An unknown name creates an account whose kind
                            // depends on the store: the first account of an empty store becomes an
                            // unbanned Root in Avail. With no default group, a new account is
                            // created banned in Avail, so this same login is rejected. Otherwise
                            // the new account goes unbanned into DefGroup. Only an unbanned user
                            // gets its user string back.
                            case "login":
                                {
                                    string name = OSMProtocol.GetStrPar(arr, ref p);
                                    v.User = Store.FindUser(name);
                                    if (v.User == null)
                                    {
                                        // A count of 0 means no account exists at all, so this
                                        // first caller becomes Root.
                                        if (Store.Users.Count == 0)
                                        {
                                            try
                                            {
                                                System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] User login \"" + name + "\" from " + v.ClientSocket.RemoteEndPoint.ToString() + " Created root-role account (policy for 1st user of service).", System.Diagnostics.EventLogEntryType.Information, 10001);
                                            }
                                            catch
                                            {
                                            }
                                            OSMUser u = new OSMUser();
                                            u.Assigner = "";
                                            u.Banned = false;
                                            u.Group = Store.Avail;
                                            u.Name = name;
                                            u.UserRole = OSMUser.Role.Root;
                                            Store.Users.Add(u);
                                            Store.Avail.Users.Add(u);
                                            v.User = u;
                                        }
                                        else
                                            if (Store.DefGroup == null)
                                            {
                                                try
                                                {
                                                    System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] User login \"" + name + "\" from " + v.ClientSocket.RemoteEndPoint.ToString() + " Created user-role account.", System.Diagnostics.EventLogEntryType.Information, 10002);
                                                }
                                                catch
                                                {
                                                }
                                                OSMUser u = new OSMUser();
                                                u.Assigner = "";
                                                // Created banned, so the check below rejects this
                                                // login.
                                                u.Banned = true;
                                                u.Group = Store.Avail;
                                                u.Name = name;
                                                u.UserRole = OSMUser.Role.User;
                                                Store.Users.Add(u);
                                                Store.Avail.Users.Add(u);
                                                v.User = u;
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] User login \"" + name + "\" from " + v.ClientSocket.RemoteEndPoint.ToString() + " Created user-role account was moved to default group \"" + Store.DefGroup + "\"", System.Diagnostics.EventLogEntryType.Information, 10003);
                                                }
                                                catch
                                                {
                                                }
                                                OSMUser u = new OSMUser();
                                                u.Assigner = "";
                                                u.Banned = false;
                                                u.Group = Store.DefGroup;
                                                u.Name = name;
                                                u.UserRole = OSMUser.Role.User;
                                                Store.Users.Add(u);
                                                Store.DefGroup.Users.Add(u);
                                                v.User = u;
                                            }
                                    }

                                    // Reached for existing and new accounts alike. A banned
                                    // account leaves the session logged out and produces only a
                                    // warning entry, with no reply to the client.
                                    if ((v.User != null) && (v.User.Banned == false))
                                    {
                                        v.ClientSocket.Send(Encoding.Default.GetBytes(Store.MakeUserString(v.User, true, true)));
                                    }
                                    else
                                    {
                                        // Clearing v.User also logs out a session that was logged
                                        // in under another name before this attempt, because
                                        // v.User was overwritten by the lookup above.
                                        v.User = null;
                                        try
                                        {
                                            System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] User login \"" + name + "\" from " + v.ClientSocket.RemoteEndPoint.ToString() + " was rejected", System.Diagnostics.EventLogEntryType.Warning, 10004);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                break;
                            // Needs a role other than User. The target must exist and differ from
                            // the caller, and an Admin may delete only users in Avail or in the
                            // admin's own group. Any failed check ends the command silently. On
                            // success, the user is removed from the store and from its group,
                            // every client is told, and the store is saved.
                            case "deluser":
                                {
                                    if ((v.User == null)||(v.User.UserRole == OSMUser.Role.User))
                                    {
                                        break;
                                    }
                                    bool good = true;
                                    string name = OSMProtocol.GetStrPar(arr, ref p);
                                    OSMUser u = null;
                                    u = Store.FindUser(name);
                                    // For example, an Admin of group G asking to delete a member
                                    // of group H stops here, while a Root passes whatever group
                                    // the target is in.
                                    if ((u == null) || (u == v.User)||((v.User.UserRole == OSMUser.Role.Admin)&&(u.Group != Store.Avail)&&(u.Group != v.User.Group)))
                                    {
                                            break;
                                    }
                                    try
                                    {
                                        System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] User deleted \"" + name + "\" by admin \"" + v.User.Name + "\"", System.Diagnostics.EventLogEntryType.Information, 10005);
                                    }
                                    catch
                                    {
                                    }
                                    // The user is held both in Store.Users and in its group's
                                    // Users, so both lists are updated.
                                    Store.Users.Remove(u);
                                    u.Group.Users.Remove(u);
                                    Broadcast(Encoding.Default.GetBytes("deluser \"" + name + "\"\r\n"));
                                    Store.Save();
                                }
                                break;
                            // Creates or edits an account. The parameters are name, role as an
                            // integer, banned flag and group name. An Admin may only name its own
                            // group or none, and may only assign roles not above User. The group
                            // must resolve through FindGroup, and a missing user is first created
                            // in Avail. Editing is refused when the target's role is higher than
                            // the caller's, and when the caller tries to change its own role or
                            // ban flag.
                            case "user":
                                {
                                    if ((v.User == null) || (v.User.UserRole == OSMUser.Role.User))
                                    {
                                        break;
                                    }
                                    bool good = true;
                                    string name = OSMProtocol.GetStrPar(arr, ref p);
                                    OSMUser.Role role = (OSMUser.Role)OSMProtocol.GetIntPar(arr, ref p);
                                    bool banned = OSMProtocol.GetBoolPar(arr, ref p);
                                    string groupName = OSMProtocol.GetStrPar(arr, ref p);
                                    // Text for the event entry only. For example, role Admin, an
                                    // empty group name and banned true give ": [Role: Group admin,
                                    // Unassigned, Banned]". Any role other than Admin or User is
                                    // labelled Root admin.
                                    string descrip = ": [Role: " +
                                        (role == OSMUser.Role.Admin ? "Group admin" : ((role == OSMUser.Role.User ? "User" : "Root admin"))) +
                                        (groupName == "" ? ", Unassigned" : (", Group: " + groupName)) +
                                        ", " + (banned ? "Banned]" : "Not banned]");
                                    if (v.User.UserRole == OSMUser.Role.Admin)
                                    {
                                        // An empty group name passes this test. The FindGroup
                                        // lookup below then decides whether that name resolves.
                                        if ((groupName != "") && (groupName != v.User.Group.Name))
                                            good = false;
                                        if (role > OSMUser.Role.User)
                                            good = false;
                                    }
                                    OSMGroup g = Store.FindGroup(groupName);
                                    // A null group makes good false, and u is then never looked
                                    // up.
                                    good &= g != null;
                                    OSMUser u = null;
                                    // Counts the changes actually made, including the creation of
                                    // a new account. Nothing is broadcast or saved while it stays
                                    // 0.
                                    int done = 0;
                                    if (good)
                                    {
                                        u = Store.FindUser(name);
                                        if (u == null)
                                        {
                                            try
                                            {
                                                System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] User created \"" + name + "\" by admin \"" + v.User.Name + "\"", System.Diagnostics.EventLogEntryType.Information, 10006);
                                            }
                                            catch
                                            {
                                            }
                                            u = new OSMUser();
                                            u.Name = name;
                                            u.Group = Store.Avail;
                                            Store.Users.Add(u);
                                            Store.Avail.Users.Add(u);
                                            ++done;
                                        }
                                        // Checked after creation, so a user just created in Avail
                                        // always passes. An Admin cannot reach users of another
                                        // group.
                                        if ((v.User.UserRole == OSMUser.Role.Admin) && (u.Group != Store.Avail) && (u.Group != v.User.Group))
                                            good = false;
                                    }
                                    // good is tested first, so u is never dereferenced while it is
                                    // null. For example, a Root editing itself with an unchanged
                                    // role and ban flag passes and may still move itself to
                                    // another group.
                                    if ((good == false) || (u.UserRole > v.User.UserRole) || ((u == v.User) && ((u.UserRole != role) || (u.Banned != banned))))
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] User properties changed for \"" + name + "\" by admin \"" + v.User.Name + "\" with" + descrip, System.Diagnostics.EventLogEntryType.Information, 10007);
                                    }
                                    catch
                                    {
                                    }
                                    // Set even when no field changes, but it is saved only if done
                                    // ends above 0.
                                    u.Assigner = v.User.Name;
                                    if (u.Banned != banned)
                                    {
                                        if (u == v.User)
                                        {
                                            break;
                                        }
                                        u.Banned = banned;
                                        ++done;
                                    }
                                    // The user is taken out of the old group's list and added to
                                    // the new one as its reference changes, keeping both lists in
                                    // step.
                                    if (u.Group != g)
                                    {
                                        u.Group.Users.Remove(u);
                                        u.Group = g;
                                        g.Users.Add(u);
                                        ++done;
                                    }
                                    if (u.UserRole != role)
                                    {
                                        if (u == v.User)
                                        {
                                            break;
                                        }
                                        u.UserRole = role;
                                        ++done;
                                    }
                                    if (done > 0)
                                    {
                                        // Every client, including the caller, gets the updated
                                        // user string before the store is saved.
                                        Broadcast(Encoding.Default.GetBytes(Store.MakeUserString(u, true, false)));
                                        Store.Save();
                                    }
                                }
                                break;
                            // Root only. Both names must be non-empty, and the old name must
                            // resolve to a group other than Avail. Only the name changes; the
                            // template folder stays the same. Clients get the old and new names.
                            case "rengroup":
                                {
                                    if ((v.User == null) || (v.User.UserRole != OSMUser.Role.Root))
                                    {
                                        break;
                                    }
                                    bool good = true;
                                    string oldName = OSMProtocol.GetStrPar(arr, ref p);
                                    string name = OSMProtocol.GetStrPar(arr, ref p);
                                    if ((oldName == "") || (name == ""))
                                    {
                                        break;
                                    }
                                    OSMGroup g = Store.FindGroup(oldName);
                                    if (g == Store.Avail)
                                    {
                                        good = false;
                                    }
                                    if ((good == false) || (g == null))
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] Group renamed \"" + oldName + "\" by admin \"" + v.User.Name + "\" with new name \"" + name + "\".", System.Diagnostics.EventLogEntryType.Information, 10008);
                                    }
                                    catch
                                    {
                                    }
                                    g.Name = name;
                                    Broadcast(Encoding.Default.GetBytes("rengroup \"" + oldName + "\" \"" + name + "\"\r\n"));
                                    Store.Save();
                                }
                                break;
                            // Root only, and Avail cannot be deleted. Each member is moved to
                            // Avail and broadcast again, and the default marker is dropped if this
                            // group held it. Then the group is removed, its template folder is
                            // deleted with all its contents, and clients are told.
                            case "delgroup":
                                {
                                    if ((v.User == null) || (v.User.UserRole != OSMUser.Role.Root))
                                    {
                                        break;
                                    }
                                    bool good = true;
                                    string name = OSMProtocol.GetStrPar(arr, ref p);
                                    OSMGroup g = Store.FindGroup(name);
                                    if (g == Store.Avail)
                                    {
                                        good = false;
                                    }
                                    if ((good == false) || (g == null))
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] Group deleted \"" + name + "\" by admin \"" + v.User.Name + "\".", System.Diagnostics.EventLogEntryType.Information, 10009);
                                    }
                                    catch
                                    {
                                    }
                                    foreach (OSMUser m in g.Users)
                                    {
                                        m.Group = Store.Avail;
                                        Store.Avail.Users.Add(m);
                                        Broadcast(Encoding.Default.GetBytes(Store.MakeUserString(m, true, false)));
                                    }
                                    if (g.Default == true)
                                    {
                                        Store.DefGroup = null;
                                    }
                                    Store.Groups.Remove(g);
                                    // If the folder is missing this throws, so the outer handler
                                    // logs an error and the broadcast and save below do not run.
                                    Directory.Delete(g.Template, true);
                                    Broadcast(Encoding.Default.GetBytes("delgroup \"" + name + "\"\r\n"));
                                    Store.Save();
                                }
                                break;
                            // Creates a group or changes its default flag. An Admin may only
                            // target Avail or its own group. A name that matches no group leaves g
                            // null, which differs from both, so an Admin never reaches the
                            // creation branch. A new group gets a fresh numbered template folder
                            // holding a business-card page.
                            case "group":
                                {
                                    if ((v.User == null) || (v.User.UserRole == OSMUser.Role.User))
                                    {
                                        break;
                                    }
                                    bool good = true;
                                    string name = OSMProtocol.GetStrPar(arr, ref p);
                                    bool def = OSMProtocol.GetBoolPar(arr, ref p);
                                    OSMGroup g = Store.FindGroup(name);
                                    if ((v.User.UserRole == OSMUser.Role.Admin) && (g != Store.Avail)&&(g!=v.User.Group)
                                        )
                                    {
                                        good = false;
                                    }
                                    if (good == false)
                                    {
                                        break;
                                    }
                                    if (g == null)
                                    {
                                        try
                                        {
                                            System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] Group created \"" + name + "\" by admin \"" + v.User.Name + "\".", System.Diagnostics.EventLogEntryType.Information, 10011);
                                        }
                                        catch
                                        {
                                        }
                                        g = new OSMGroup();
                                        g.Name = name;
                                        Store.Groups.Add(g);
                                        // Picks the smallest non-negative number that has no
                                        // directory of that name in the working directory. For
                                        // example, if 0 and 1 exist, the folder is 2.
                                        int d=0;
                                        while (Directory.Exists(d.ToString()))
                                            ++d;
                                        string dirName = d.ToString();
                                        Directory.CreateDirectory(dirName);
                                        string bc="";
                                        try
                                        {
                                            // The page is copied from a file in the working
                                            // directory if that file can be read. Otherwise a
                                            // minimal page with two placeholders is written.
                                            bc = System.IO.File.ReadAllText("Default OSM BizCard.htm");
                                        }
                                        catch
                                        {
                                            bc = "<html><head></head><body>(first-name) (last-name)</body></html>";
                                        }
                                        // The path is joined with a literal backslash, which is
                                        // the separator on Windows.
                                        System.IO.File.WriteAllText(dirName + "\\OSM BizCard.htm",bc);
                                        g.Template = dirName;
                                    }
                                    // Keeps at most one default group. The previous default is
                                    // cleared, and clients are told through a short group line,
                                    // before the new one is set.
                                    if (def == true)
                                    {
                                        if (Store.DefGroup != null)
                                        {
                                            // This line has no template field, unlike the full
                                            // group line sent below.
                                            Broadcast(Encoding.Default.GetBytes("group \"" + Store.DefGroup.Name + "\" 0\r\n"));
                                            Store.DefGroup.Default = false;
                                        }
                                        Store.DefGroup = g;
                                        g.Default = true;
                                    }
                                    else
                                        if (g == Store.DefGroup)
                                        {
                                            Store.DefGroup = null;
                                            g.Default = false;
                                        }
                                    try
                                    {
                                        System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] Group properties changed for \"" + name + "\" by admin \"" + v.User.Name + "\" with: [" + (def ? "" : "not ") + "default]", System.Diagnostics.EventLogEntryType.Information, 10012);
                                    }
                                    catch
                                    {
                                    }
                                    // Sent even when nothing changed, so clients always receive
                                    // the group's current default flag and template folder.
                                    Broadcast(Encoding.Default.GetBytes("group \"" + name + "\" " + (def ? "1" : "0") + " \"" + g.Template + "\"\r\n"));
                                    Store.Save();
                                }
                                break;
                            // Sends a caller whose role is not User the users of Avail. A Root
                            // then gets every group followed by its members; an Admin gets only
                            // its own group and its members. Each group line comes before the user
                            // lines of that group.
                            case "fill":
                                {
                                    if ((v.User == null) || (v.User.UserRole == OSMUser.Role.User))
                                    {
                                        break;
                                    }
                                    
                                    try
                                    {
                                        System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] User \"" + v.User.Name + "\" requested list of groups", System.Diagnostics.EventLogEntryType.Information, 10013);
                                    }
                                    catch
                                    {
                                    }

                                    foreach (OSMUser u in Store.Avail.Users)
                                    {
                                        v.ClientSocket.Send(Encoding.Default.GetBytes(Store.MakeUserString(u, true, false)));
                                    }
                                    if (v.User.UserRole == OSMUser.Role.Root)
                                    {
                                        foreach (OSMGroup g in Store.Groups)
                                        {
                                            v.ClientSocket.Send(Encoding.Default.GetBytes("group \"" + g.Name + "\" " + (g.Default ? "1" : "0") + " \"" + g.Template + "\"\r\n"));
                                            foreach (OSMUser u in g.Users)
                                            {
                                                v.ClientSocket.Send(Encoding.Default.GetBytes(Store.MakeUserString(u, true, false)));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        v.ClientSocket.Send(Encoding.Default.GetBytes("group \"" + v.User.Group.Name + "\" " + (v.User.Group.Default ? "1" : "0") + " \"" + v.User.Group.Template + "\"\r\n"));
                                        foreach (OSMUser u in v.User.Group.Users)
                                        {
                                            v.ClientSocket.Send(Encoding.Default.GetBytes(Store.MakeUserString(u, true, false)));
                                        }
                                    }
                                }
                                break;
                            // Needs no login. Lists the named group's template folder recursively
                            // as one ls line. An existing group whose folder is missing gets a
                            // bare ls. An empty name, an unknown group or an empty Template gets
                            // no reply.
                            case "lsgroup":
                                {
                                    string gn = OSMProtocol.GetStrPar(arr, ref p);
                                    if (gn == "")
                                    {
                                        break;
                                    }
                                    OSMGroup g = Store.FindGroup(gn);
                                    if (g == null)
                                    {
                                        break;
                                    }
                                    string fld = g.Template;
                                    if (fld == "")
                                    {
                                        break;
                                    }
                                    string ap = fld;
                                    if (System.IO.Directory.Exists(ap))
                                    {
                                        StringBuilder sb = new StringBuilder("ls");
                                        GetFiles(ap, sb);
                                        GetDirs(ap, sb);
                                        v.ClientSocket.Send(Encoding.Default.GetBytes(sb.ToString() + "\r\n"));
                                    }
                                    else
                                    {
                                        v.ClientSocket.Send(Encoding.Default.GetBytes("ls\r\n"));
                                    }
                                }
                                break;
                            // Lists a folder named by the client, which must resolve strictly
                            // inside the working directory. Checking fld against itself makes sure
                            // the folder is a proper subfolder.
                            case "ls":
                                {
                                    string fld = OSMProtocol.GetStrPar(arr, ref p);
                                    if (fld == "")
                                    {
                                        break;
                                    }
                                    // For example, 3 passes, while . and ..\x fail because their
                                    // full paths are not deeper than the working directory.
                                    if (!IsWithinFolder(fld, fld))
                                    {
                                        break;
                                    }
                                    string ap = LocalPath(fld);
                                    if (System.IO.Directory.Exists(ap))
                                    {
                                        StringBuilder sb = new StringBuilder("ls");
                                        GetFiles(ap, sb);
                                        GetDirs(ap, sb);
                                        v.ClientSocket.Send(Encoding.Default.GetBytes(sb.ToString() + "\r\n"));
                                    }
                                    else
                                    {
                                        v.ClientSocket.Send(Encoding.Default.GetBytes("ls\r\n"));
                                    }
                                }
                                break;
                            // Reports one file's name, last write time, size and checksum. The
                            // first backslash-separated segment must be an existing folder, and
                            // the whole path must stay inside it. A missing file gets no reply.
                            case "file":
                                {
                                    string fn = OSMProtocol.GetStrPar(arr, ref p);
                                    string fld = "";
                                    string[] ss = fn.Split('\\');
                                    // An empty name yields one empty segment. Directory.Exists of
                                    // an empty string is false, so such a name ends the command at
                                    // the next check.
                                    if (ss.Length <= 0)
                                    {
                                        break;
                                    }
                                    fld = ss[0];
                                    string affld = fld;
                                    if (System.IO.Directory.Exists(affld) == false)
                                    {
                                        break;
                                    }
                                    string ab = LocalPath(fn);
                                    if (!IsWithinFolder(affld, ab))
                                    {
                                        break;
                                    }
                                    string date;
                                    string sz;
                                    string crc;
                                    if (System.IO.File.Exists(ab))
                                    {
                                        DateTime dd = System.IO.File.GetLastWriteTime(ab);
                                        date = dd.ToString();
                                        System.IO.FileStream f = System.IO.File.OpenRead(ab);
                                        sz = f.Length.ToString();
                                        f.Close();
                                        // The file is read whole to compute the checksum, so
                                        // memory use grows with the file's size.
                                        byte[] arr1 = System.IO.File.ReadAllBytes(ab);
                                        int qq = MakeCRC(arr1);
                                        crc = qq.ToString();
                                        string f1 = "file \"" + fn + "\" \"" + date + "\" " + sz + " " + crc + "\r\n";
                                        v.ClientSocket.Send(Encoding.Default.GetBytes(f1));
                                    }
                                }
                                break;
                            // Serves one chunk. The parameters are name, offset, length, and the
                            // byte count and checksum of what the client already holds in that
                            // range. The length is clipped to the end of the file. If the client's
                            // count and checksum match this chunk, the payload is sent empty and
                            // only the header travels.
                            case "data":
                                {
                                    string fn = OSMProtocol.GetStrPar(arr, ref p);
                                    string fld = "";
                                    string[] ss = fn.Split('\\');
                                    if (ss.Length <= 0)
                                    {
                                        break;
                                    }
                                    fld = ss[0];
                                    string affld = fld;
                                    if (System.IO.Directory.Exists(affld) == false)
                                    {
                                        break;
                                    }
                                    string ab = LocalPath(fn);
                                    if (!IsWithinFolder(affld, ab))
                                    {
                                        break;
                                    }
                                    if (System.IO.File.Exists(ab) == false)
                                    {
                                        break;
                                    }
                                    int offs = OSMProtocol.GetIntPar(arr, ref p);
                                    if (offs < 0)
                                    {
                                        break;
                                    }
                                    int len = OSMProtocol.GetIntPar(arr, ref p);
                                    int bts = OSMProtocol.GetIntPar(arr, ref p);
                                    int crc = OSMProtocol.GetIntPar(arr, ref p);
                                    System.IO.FileStream f = System.IO.File.OpenRead(ab);
                                    int totLen = (int)f.Length;
                                    // For example, a 1000-byte file with offs 900 and len 500 is
                                    // clipped to 100 bytes. offs 1200 gives -200 and ends the
                                    // command below.
                                    if (offs + len > totLen)
                                    {
                                        len = totLen - offs;
                                    }
                                    if (len < 0)
                                    {
                                        f.Close();
                                        break;
                                    }
                                    byte[] arr1 = new byte[len];
                                    f.Position = offs;
                                    len = f.Read(arr1, 0, len);
                                    f.Close();
                                    // len now holds the number of bytes actually read, so bts is
                                    // compared with that real count.
                                    if ((bts == len)&&(crc == MakeCRC(arr1)))
                                        arr1 = new byte[0];
                                    // Reply frame: a text header ending in the 0x1F byte, then a
                                    // 2-byte length in BitConverter's byte order for the machine,
                                    // then the payload, then CR LF. The array is 4 bytes longer
                                    // than header plus payload, to hold the length and the line
                                    // end. For example, a 100-byte payload makes arr2 the header
                                    // length plus 104.
                                    byte[] strHeader = Encoding.Default.GetBytes("data \"" + fn + "\" " + offs.ToString() + " " + len.ToString() + " " + totLen.ToString() + " \x1F");
                                    byte[] arr2 = new byte[(strHeader.Length + arr1.Length + 4)];
                                    System.Array.Copy(strHeader,arr2,strHeader.Length);
                                    // Holds the payload size cast to ushort, which is 0 when the
                                    // checksum matched.
                                    System.Array.Copy(BitConverter.GetBytes((ushort)(arr1.Length)), 0, arr2, strHeader.Length, 2);
                                    System.Array.Copy(arr1, 0, arr2, strHeader.Length + 2, arr1.Length);
                                    arr2[arr2.Length - 2] = 13;
                                    arr2[arr2.Length - 1] = 10;
                                    v.ClientSocket.Send(arr2); 
                                }
                                break;
                            // Starts a template upload from an admin's client. The caller must
                            // have a role other than User and must name its own group. The reply
                            // u_ls names the group's template folder, and the client's answer
                            // comes back as the u_ls command handled below.
                            case "upload":
                                {
                                    string group=OSMProtocol.GetStrPar(arr,ref p);
                                    if ((v.User == null) || (v.User.UserRole == OSMUser.Role.User) || (group != v.User.Group.Name))
                                    {
                                        break;
                                    }
                                    string dir = v.User.Group.Template;
                                    try
                                    {
                                        System.Diagnostics.EventLog.WriteEntry(this.sSource, "[OSM] Admin \"" + v.User.Name + "\" has modified the template for group \"" + group + "\"", System.Diagnostics.EventLogEntryType.Information, 10014);
                                    }
                                    catch
                                    {
                                    }
                                    v.ClientSocket.Send(Encoding.Default.GetBytes("u_ls \"" + dir + "\"\r\n"));
                                }
                                break;
                            // Receives the client's list of paths under one template folder. The
                            // first path's first segment must equal the caller's group template,
                            // and the caller must not be a plain User; otherwise the loop stops
                            // and nothing is wiped. Each accepted path is recorded. Folders, which
                            // end in a backslash, are created at once, and each file gets a u_file
                            // request. Afterwards, anything on disk that is not in the list is
                            // deleted.
                            case "u_ls":
                                {
                                    bool gotParent = false;
                                    string parent = "";
                                    Hashtable newFiles = new Hashtable(256,0.5f);
                                    string p1;
                                    while ((p1 = OSMProtocol.GetStrPar(arr, ref p)) != "")
                                    {
                                        if (gotParent == false)
                                        {
                                            string[] a = p1.Split('\\');
                                            if (a.Length > 0)
                                            {
                                                parent = a[0];
                                            }
                                            if ((v.User == null) || (v.User.UserRole == OSMUser.Role.User) || (v.User.Group.Template != parent))
                                            {
                                                // This break leaves the while loop, not the switch.
                                                // gotParent stays false, so WipeOldFiles is skipped.
                                                break;
                                            }
                                            if ((parent != "")&&(System.IO.Directory.Exists(parent)==false))
                                            {
                                                System.IO.Directory.CreateDirectory(parent);
                                            }
                                            gotParent = true;
                                        }
                                        if ((parent != "")&&(p1.Length>0)&&IsWithinFolder(parent, p1))
                                        {
                                            // Hashtable.Add throws on a repeated path. The outer
                                            // handler then logs an error, and the remaining paths
                                            // and the wipe are skipped.
                                            newFiles.Add(p1, 0);
                                            if (p1[p1.Length - 1] == '\\')
                                            {
                                                if (System.IO.Directory.Exists(LocalPath(p1)) == false)
                                                {
                                                    System.IO.Directory.CreateDirectory(LocalPath(p1));
                                                }
                                            }
                                            else
                                                v.ClientSocket.Send(Encoding.Default.GetBytes("u_file \"" + p1 + "\"\r\n"));
                                        }
                                    }
                                    // The wipe needs a non-empty parent and an accepted first
                                    // path, so an empty list leaves the folder untouched.
                                    if (parent != "")
                                        if (gotParent == true)
                                        {
                                            WipeOldFiles(parent, newFiles);
                                        }
                                }
                                break;
                            // The client's answer to a u_file request: name, date, size and
                            // checksum. A folder entry is created. A file whose local copy has the
                            // same size and checksum is skipped. Any other file is created empty
                            // if missing and queued, and a first chunk request goes out only when
                            // no transfer is running.
                            case "u_file":
                                {
                                    string fname = OSMProtocol.GetStrPar(arr, ref p);
                                    bool isDir = false;
                                    if ((fname.Length > 0)&&(fname[fname.Length - 1] == '\\'))
                                        isDir = true;
                                    string date = OSMProtocol.GetStrPar(arr, ref p);
                                    int sz = OSMProtocol.GetIntPar(arr, ref p);
                                    int crc = OSMProtocol.GetIntPar(arr, ref p);
                                    string fn = LocalPath(fname);
                                    string[] ss = fname.Split('\\');
                                    if (ss.Length == 0)
                                    {
                                        break;
                                    }
                                    if ((v.User == null) || (v.User.UserRole == OSMUser.Role.User) || (ss[0] != v.User.Group.Template))
                                    {
                                        break;
                                    }
                                    if (!IsWithinFolder(ss[0], fn))
                                    {
                                        break;
                                    }
                                    if (isDir == true)
                                    {
                                        if (System.IO.Directory.Exists(fn) == false)
                                        {
                                            System.IO.Directory.CreateDirectory(fn);
                                        }
                                    }
                                    else
                                    {
                                        System.IO.FileStream f=null;
                                        if (System.IO.File.Exists(fn))
                                        {
                                            f = System.IO.File.OpenRead(fn);
                                            if (f.Length == sz)
                                            {
                                                f.Close();
                                                if (crc == MakeCRC(System.IO.File.ReadAllBytes(fn)))
                                                    break;
                                            }
                                            else
                                                f.Close();
                                        }
                                        else
                                        {
                                            System.IO.File.Create(fn).Close();
                                        }
                                        // Equal indices mean every queued file has finished, so
                                        // the flag is reset before this file is queued.
                                        if (v.nowDownload == v.nDownloads)
                                            v.Downloading = false;
                                        // nDownloads is a byte and wraps after 255, so the
                                        // 256-slot array is used as a ring.
                                        v.Downloads[v.nDownloads++] = fname;
                                        if (v.Downloading == false)
                                        {
                                            v.Downloading = true;
                                            SvrForm.Log(DateTime.Now + ": Upload started");
                                            // The first request covers offset 0 and 32768 bytes.
                                            // Later requests are made from u_data.
                                            v.Download(fname, 0, 32768);
                                        }
                                    }
                                }
                                break;
                            // Receives one chunk: name, offset, byte count, full file length and
                            // the raw payload. The file is resized to fullLen and the bytes are
                            // written at offs. Then either the next chunk of the same file is
                            // requested, or at the end the queue moves on. When the queue empties,
                            // every client gets update with the folder name. For example, with
                            // fullLen 70000 and 32768-byte chunks, writes land at 0 and 32768; if
                            // the client then sends 4464 bytes at 65536, offs reaches 70000 and
                            // the file is done.
                            case "u_data":
                                {
                                    string fn = OSMProtocol.GetStrPar(arr, ref p);
                                    int offs = OSMProtocol.GetIntPar(arr, ref p);
                                    int bts = OSMProtocol.GetIntPar(arr, ref p);
                                    int fullLen = OSMProtocol.GetIntPar(arr, ref p);
                                    byte[] _out = OSMProtocol.GetPar(arr, ref p);
                                    string fname = fn; 
                                    // A chunk reaching past the declared length is only logged.
                                    // The checks and the write below still happen.
                                    if ((offs + bts) > fullLen)
                                    {
                                        SvrForm.Log(DateTime.Now + ": Upload data past the end of \"" + fn + "\": " + fullLen.ToString());
                                    }
                                    string fn1 = LocalPath(fname);
                                    string[] ss = fname.Split('\\');
                                    if (ss.Length == 0)
                                    {
                                        break;
                                    }
                                    string fld = ss[0];
                                    string affld = fld;
                                    if ((v.User == null) || (v.User.UserRole == OSMUser.Role.User) || (ss[0] != v.User.Group.Template))
                                    {
                                        break;
                                    }
                                    if (!IsWithinFolder(affld, fn1))
                                    {
                                        break;
                                    }
                                    // An empty payload skips the write, but offs still advances by
                                    // bts below.
                                    if (_out.Length != 0)
                                    {
                                        System.IO.FileStream f2 = System.IO.File.OpenWrite(fn1);
                                        try
                                        {
                                            // SetLength also shortens a local file that is longer
                                            // than the client's copy.
                                            if (f2.Length != fullLen)
                                            {
                                                f2.SetLength(fullLen);
                                            }
                                            // Write errors fall into the empty catch. The chunk is
                                            // still counted as received below.
                                            if (bts > 0)
                                            {
                                                f2.Position = offs;
                                                f2.Write(_out, 0, bts);
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        finally
                                        {
                                            f2.Close();
                                        }
                                    }

                                    // The next request for the same file uses bts as its length,
                                    // so the chunk size follows what the client last sent.
                                    offs += bts;
                                    byte n = v.nowDownload;
                                    if (offs >= fullLen)
                                    {
                                        // Advances the queue and sets Downloading to whether
                                        // another file is waiting.
                                        if ((v.Downloading = ((++v.nowDownload) != v.nDownloads)) == true)
                                        {
                                            // Clears the slot of the finished file, index n.
                                            v.Downloads[n] = "";
                                            v.Download(v.Downloads[v.nowDownload], 0, 32768);
                                        }
                                        else
                                        {
                                            SvrForm.Log(DateTime.Now + ": Upload complete");
                                            // fld is the first path segment, which is the group's
                                            // template folder.
                                            this.Broadcast(Encoding.Default.GetBytes("update \"" + fld + "\"\r\n"));
                                        }
                                    }
                                    else
                                        v.Download(fn, offs, bts);
                                }
                                break;
                            // Needs no login. Replies with the stored template in the same frame
                            // layout as data: a header with name and hotkey, 0x1F, a 2-byte
                            // length, the content, then CR LF.
                            case "ot_get":
                                {
                                    string ContName = OSMProtocol.GetStrPar(arr, ref p);

                                    char HotKey = '\0';
                                    // The hotkey is the first byte of the template file. A name
                                    // with no file returns null content.
                                    byte[] Content = this.GetTemplateContents(ContName, out HotKey);
                                    byte[] strHeader = Encoding.Default.GetBytes("ot_get \"" + ContName + "\" \"" + HotKey.ToString() + "\" \x1F");
                                    byte[] arr2 = new byte[(strHeader.Length + Content.Length + 4)];
                                    System.Array.Copy(strHeader, arr2, strHeader.Length);
                                    System.Array.Copy(BitConverter.GetBytes((ushort)(Content.Length)), 0, arr2, strHeader.Length, 2);
                                    System.Array.Copy(Content, 0, arr2, strHeader.Length + 2, Content.Length);
                                    arr2[arr2.Length - 2] = 13;
                                    arr2[arr2.Length - 1] = 10;
                                    v.ClientSocket.Send(arr2);
                                } break;
                            // Sends every template found in the working directory as an ot_get
                            // frame, then ot_enum_end to mark the end of the list.
                            case "ot_enum":
                                {
                                    string[] name = GetTemplateNames();

                                    foreach (string nm in name)
                                    {
                                        char HotKey = '\0';
                                        byte[] Content = GetTemplateContents(nm, out HotKey);
                                        byte[] strHeader = Encoding.Default.GetBytes("ot_get \"" + nm + "\" \"" + HotKey.ToString() + "\" \x1F");
                                        byte[] arr2 = new byte[(strHeader.Length + Content.Length + 4)];
                                        System.Array.Copy(strHeader, arr2, strHeader.Length);
                                        System.Array.Copy(BitConverter.GetBytes((ushort)(Content.Length)), 0, arr2, strHeader.Length, 2);
                                        System.Array.Copy(Content, 0, arr2, strHeader.Length + 2, Content.Length);
                                        arr2[arr2.Length - 2] = 13;
                                        arr2[arr2.Length - 1] = 10;
                                        v.ClientSocket.Send(arr2);
                                    }
                                    v.ClientSocket.Send(Encoding.Default.GetBytes("ot_enum_end\r\n"));
                                } break;
                            // Any logged-in user may delete a template. Every other connected
                            // client gets an ot_del notice.
                            case "ot_del":
                                {
                                    if (v.User == null)
                                    {
                                        break;
                                    }
                                    string ContName = OSMProtocol.GetStrPar(arr, ref p);
                                    this.DeleteTemplate(ContName);
                                    this.ExclusiveBroadcast(v.ClientSocket, Encoding.Default.GetBytes("ot_del \"" + ContName + "\"\r\n"));
                                } break;
                            // Any logged-in user may rename a template. Every other client is sent
                            // the old and new names.
                            case "ot_ren":
                                {
                                    if (v.User == null)
                                    {
                                        break;
                                    }
                                    string OldName = OSMProtocol.GetStrPar(arr, ref p);
                                    string NewName = OSMProtocol.GetStrPar(arr, ref p);
                                    this.RenameTemplate(OldName, NewName);
                                    this.ExclusiveBroadcast(v.ClientSocket, Encoding.Default.GetBytes("ot_ren \"" + OldName + "\" \"" + NewName + "\"\r\n"));
                                } break;
                            // Stores a template for any logged-in user and forwards the same
                            // ot_get frame to all other clients.
                            case "ot_set":
                                {
                                    if (v.User == null)
                                    {
                                        break;
                                    }
                                    string ContName = OSMProtocol.GetStrPar(arr, ref p);
                                    // The hotkey is the first character of this parameter, so an
                                    // empty string throws. The outer handler then logs the error
                                    // and nothing is stored.
                                    char Hot = OSMProtocol.GetStrPar(arr, ref p)[0];
                                    byte[] Content = OSMProtocol.GetPar(arr, ref p);

                                    this.SetTemplateContents(ContName, Content, Hot);

                                    byte[] strHeader = Encoding.Default.GetBytes("ot_get \"" + ContName + "\" \"" + Hot.ToString() + "\" \x1F");
                                    byte[] arr2 = new byte[(strHeader.Length + Content.Length + 4)];
                                    System.Array.Copy(strHeader, arr2, strHeader.Length);
                                    System.Array.Copy(BitConverter.GetBytes((ushort)(Content.Length)), 0, arr2, strHeader.Length, 2);
                                    System.Array.Copy(Content, 0, arr2, strHeader.Length + 2, Content.Length);
                                    arr2[arr2.Length - 2] = 13;
                                    arr2[arr2.Length - 1] = 10;
                                    this.ExclusiveBroadcast(v.ClientSocket, arr2);
                                } break;
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Any exception inside one command is logged with the command name and the
                        // peer's endpoint. Parsing then continues with the next command in the
                        // buffer.
                        SvrForm.Log(DateTime.Now + ": ERROR: " + e.Message + "(Command: " + cmd + "; User: " + v.ClientSocket.RemoteEndPoint.ToString() + ")");
                    }
                } while (OSMProtocol.NextCmd(arr, ref p));
            }
            else
            {
                // Input is incomplete: start or extend the waiting fragment. Nothing is parsed
                // until a later chunk ends in CR LF.
                if (v.FFragment == null)
                {
                    v.FFragment = arr;
                }
                else
                {
                    byte[] a = v.FFragment;
                    v.FFragment = new byte[a.Length + arr.Length];
                    System.Array.Copy(a, 0, v.FFragment, 0, a.Length);
                    System.Array.Copy(arr, 0, v.FFragment, a.Length, arr.Length);
                }
            }
        }
        /// <summary>
        /// Reverses EncodeTemplateName. It drops the last four characters, the extension, reads the
        /// rest as pairs of hex digits, and turns the bytes back into text with the default
        /// encoding. For example, 4162.tpt gives l = 2, the bytes 0x41 and 0x62, and the name Ab.
        /// </summary>
        public string DecodeTemplateName(string fn)
        {
            // Upper-casing lets lowercase hex digits decode correctly. The extension becomes .TPT
            // but is never read.
            fn = fn.ToUpper();
            int l = (fn.Length - 4) >> 1;
            byte[] str = new byte[l];
            int i = 0;
            int j = 0;
            while (i < l)
            {
                // Characters at or above 'A' map to 10 through 15 by subtracting 55; the others
                // map to 0 through 9 by subtracting 48.
                int k1 = (fn[j] >= 'A' ? fn[j] - 55 : fn[j] - 48);
                int k2 = (fn[j + 1] >= 'A' ? fn[j + 1] - 55 : fn[j + 1] - 48);
                str[i] = (byte)(k1 * 16 + k2);
                ++i;
                ++j;
                ++j;
            }
            return System.Text.Encoding.Default.GetString(str);
        }
        /// <summary>
        /// Turns a template name into a file name made only of upper-case hex digits plus .tpt, so
        /// any characters in the name can be stored. Each byte of the default-encoded name becomes
        /// two digits. For example, Ab gives bytes 0x41 and 0x62, and so 4162.tpt.
        /// </summary>
        public string EncodeTemplateName(string nm)
        {
            byte[] nb = System.Text.Encoding.Default.GetBytes(nm);
            int l = nb.Length;
            // Two characters per byte plus four for the extension, which is copied to the end
            // first.
            byte[] str = new byte[(l << 1) + 4];
            System.Array.Copy(System.Text.Encoding.Default.GetBytes(".tpt"), 0, str, (l << 1), 4);
            int i = 0;
            int j = 0;
            while (i < l)
            {
                byte bb = nb[i];
                int k1 = bb / 16;
                int k2 = bb % 16;
                str[j] = (byte)(k1 >= 10 ? k1 + 55 : k1 + 48);
                str[j + 1] = (byte)(k2 >= 10 ? k2 + 55 : k2 + 48);
                ++i;
                ++j;
                ++j;
            }
            return System.Text.Encoding.Default.GetString(str);
        }
        /// <summary>
        /// Decodes every .tpt file name in the working directory. The order is whatever GetFiles
        /// returns.
        /// </summary>
        public string[] GetTemplateNames()
        {
           System.IO.FileInfo[] fif = new System.IO.DirectoryInfo(".").GetFiles("*.tpt");
           string[] res = new string[fif.Length];
           int i = 0;
           foreach (System.IO.FileInfo fi in fif)
           {
                res[i++] = DecodeTemplateName(fi.Name);
           }
           return res;
        }
        /// <summary>
        /// Template file layout: one hotkey byte followed by the content. For example, a 10-byte
        /// file yields the hotkey and a 9-byte array. Returns null and a zero hotkey when no file
        /// exists.
        /// </summary>
        public byte[] GetTemplateContents(string Name, out char HotKey)
        {
            string fn = this.EncodeTemplateName(Name);
            if (System.IO.File.Exists(fn))
            {
                System.IO.FileStream fs = System.IO.File.OpenRead(fn);
                HotKey = (char)fs.ReadByte();
                byte[] Contents = new byte[fs.Length - 1];
                fs.Read(Contents, 0, (int)fs.Length - 1);
                fs.Close();
                return Contents;
            }
            HotKey = '\0';
            return null;
        }
        /// <summary>
        /// Creates or overwrites the file with the hotkey byte first. The cast to byte keeps only
        /// the low 8 bits of the character.
        /// </summary>
        public void SetTemplateContents(string Name, byte[] Contents, char HotKey)
        {
            string fn = this.EncodeTemplateName(Name);
            System.IO.FileStream fs = System.IO.File.Create(fn);
            fs.WriteByte((byte)HotKey);
            fs.Write(Contents, 0, Contents.Length);
            fs.Flush();
            fs.Close();
        }
        public void DeleteTemplate(string Name)
        {
            string fn = this.EncodeTemplateName(Name);
            if (System.IO.File.Exists(fn))
                System.IO.File.Delete(fn);
        }
        /// <summary>
        /// An existing file under the new name is deleted first, because File.Move does not
        /// overwrite. This happens even when no file exists under the old name.
        /// </summary>
        public void RenameTemplate(string Name, string NewName)
        {
            string fn = this.EncodeTemplateName(Name);
            string NewFN = this.EncodeTemplateName(NewName);
            if (System.IO.File.Exists(NewFN))
                System.IO.File.Delete(NewFN);
            if (System.IO.File.Exists(fn))
                System.IO.File.Move(fn, NewFN);
        }
        /// <summary>
        /// Recursively deletes everything under dir that the client's list ht does not name. Keys
        /// use backslashes: files as dir\name, folders as dir\name\ with a trailing backslash.
        /// Subfolders are wiped first, then removed whole if they are not listed. For example, with
        /// ht holding only 3\a.htm, the file 3\b.htm is deleted and the folder 3\sub is emptied and
        /// removed.
        /// </summary>
        public void WipeOldFiles(string dir, Hashtable ht)
        {
            System.IO.DirectoryInfo di=new System.IO.DirectoryInfo(LocalPath(dir));
            System.IO.FileInfo[] fil = di.GetFiles();
            foreach(
            System.IO.FileInfo fi in fil)
            {
                if (ht.ContainsKey(dir+"\\"+fi.Name) == false)
                {
                    System.IO.File.Delete(LocalPath(dir+"\\"+fi.Name));
                }
            }
            {
                System.IO.DirectoryInfo[] dil = di.GetDirectories();
                foreach (System.IO.DirectoryInfo de in dil)
                {
                    string fld=dir+"\\"+de.Name;
                    WipeOldFiles(fld, ht);
                    if (ht.ContainsKey(fld + "\\") == false)
                    {
                        System.IO.Directory.Delete(LocalPath(fld), true);
                    }
                }
            }
        }
        /// <summary>
        /// Appends each file in fld as a quoted path with separators turned into backslashes. The
        /// paths keep the fld prefix, so a relative fld gives relative names.
        /// </summary>
        private static void GetFiles(string fld, StringBuilder sb)
        {
            string[] files = System.IO.Directory.GetFiles(fld + System.IO.Path.DirectorySeparatorChar);
            foreach (string fi in files)
            {
                sb.Append(" \"" + fi.Replace(System.IO.Path.DirectorySeparatorChar, '\\') + "\"");
            }
        }
        /// <summary>
        /// Depth first: each subfolder is appended with a trailing backslash, then its files, then
        /// its own subfolders. For example, template 3 holding a.htm and sub\b.txt lists "3\a.htm"
        /// "3\sub\" "3\sub\b.txt".
        /// </summary>
        private static void GetDirs(string fld, StringBuilder sb)
        {
            string[] fils = System.IO.Directory.GetDirectories(fld);
            foreach (string fi in fils)
            {
                sb.Append(" \"" + fi.Replace(System.IO.Path.DirectorySeparatorChar, '\\') + "\\\"");
                GetFiles(fi, sb);
                GetDirs(fi, sb);
            }
        }
        // The protocol's paths use backslashes; the file system gets the local separator.
        private static string LocalPath(string path)
        {
            // On Windows the separator is already a backslash, so the path comes back unchanged.
            return path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// True only if fld is a relative path that resolves strictly below the working directory,
        /// and path resolves to fld itself or to something under it. Trailing separators are added
        /// before comparing, so a folder named 30 does not count as inside 3, and case is ignored.
        /// For example, fld 3 with path 3\..\x fails because the full path leaves 3; fld . fails
        /// because it is not deeper than the working directory.
        /// </summary>
        private static bool IsWithinFolder(string fld, string path)
        {
            if (System.IO.Path.IsPathRooted(fld))
                return false;
            char sep = System.IO.Path.DirectorySeparatorChar;
            string cwd = System.IO.Path.GetFullPath(".").TrimEnd(sep) + sep;
            string root = System.IO.Path.GetFullPath(LocalPath(fld)).TrimEnd(sep) + sep;
            string full = System.IO.Path.GetFullPath(LocalPath(path)).TrimEnd(sep) + sep;
            return root.Length > cwd.Length
                && root.StartsWith(cwd, StringComparison.OrdinalIgnoreCase)
                && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Checksum over the whole array.
        /// </summary>
        private static int MakeCRC(byte[] arr)
        {
            return MakeCRC(arr, arr.Length);
        }
        /// <summary>
        /// Mixes each of the first len bytes into two running ints and returns their difference.
        /// data and u_file compare the result with a number sent by the client, so matching depends
        /// on the client computing the same function. For example, no bytes give 27 - 5 = 22; a
        /// single 0 byte gives c = -29, d = -45 and a result of -16.
        /// </summary>
        private static int MakeCRC(byte[] arr, int len)
        {
            int c = 5;
            int d = 27;
            for (int i = 0; i < len; ++i)
            {
                // Shifts, subtractions and the left shift by 16 can exceed int range. In the
                // default unchecked context the values wrap instead of throwing.
                c = (c >> 2) ^ (arr[i] - (c ^ d));
                d = d ^ (c - d) ^ (arr[i] << 16);
            }
            return d - c;
        }
    }
}
