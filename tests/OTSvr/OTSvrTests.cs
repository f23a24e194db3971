/*
 * Drives the OTSvr server end to end. Each test opens its window in a throwaway data folder on a
 * free loopback port, then connects raw TCP clients that speak the line protocol. It checks the
 * replies, the files left on disk, and the window's log list and user count. The Server helper
 * changes the process's current directory and the static Connect.OSMPort, and restores both on
 * Dispose, so two tests using it at once would clash. Replies are read by waiting for silence, so
 * an empty string means the server answered nothing within the wait; several tests rely on that to
 * show a request was refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using OTSvr;
using Xunit;

namespace Tests.OTSvr
{
    public class OTSvrTests
    {
        /// <summary>
        /// Asks the OS for an unused port by binding port 0 on loopback, reads the port it picked
        /// and releases it at once, so the server can bind it next.
        /// </summary>
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// OTSvr's window opened in a fresh data folder, on a free port. The server's threads hand
        /// their log lines and user count to the window's thread, so the tests pump it while they
        /// wait, as a user's screen does.
        /// </summary>
        private sealed class Server : IDisposable
        {
            /// <summary>
            /// A GUID-named folder under the temp directory, so each Server starts with no users,
            /// groups or templates from an earlier run.
            /// </summary>
            public readonly string Dir = Path.Combine(Path.GetTempPath(), "osm-" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// Captured before the constructor changes it, so Dispose can put back the directory
            /// the test runner started in.
            /// </summary>
            private readonly string m_cwd = Environment.CurrentDirectory;
            /// <summary>
            /// Saved so Dispose can restore the static port that Start overwrites.
            /// </summary>
            private readonly int m_port = Connect.OSMPort;
            public SvrForm Form;

            /// <summary>
            /// The data folder becomes the current directory before prepare runs and before the
            /// server starts, so files prepare writes (a users file, a default template) are
            /// already there at startup; a null prepare skips that step.
            /// </summary>
            public Server(Action<string> prepare = null)
            {
                Directory.CreateDirectory(Dir);
                Environment.CurrentDirectory = Dir;
                prepare?.Invoke(Dir);
                Start();
            }

            /// <summary>
            /// Port 0 means pick a free one. The static is set before the form is created, and
            /// Client reads the same static to find the server, so clients made after a restart
            /// follow the new port.
            /// </summary>
            public void Start(int port = 0)
            {
                Connect.OSMPort = port == 0 ? FreePort() : port;
                Form = new SvrForm();
                Form.Show();
                // The window handles its messages only while this thread pumps them, so the pause
                // lets it finish showing before the caller connects clients.
                Ui.Pump(300);
            }

            public void Stop()
            {
                // Pumping before and after Close lets queued log lines and count updates from the
                // server's threads land in the window, and lets the close complete, before a test
                // reads the log.
                Ui.Pump(300);
                Form.Close();
                Ui.Pump(300);
            }

            /// <summary>
            /// Joins the parts under Dir; for example PathOf("0", "img", "a.txt") gives
            /// Dir/0/img/a.txt.
            /// </summary>
            public string PathOf(params string[] parts) { return Path.Combine(new[] { Dir }.Concat(parts).ToArray()); }

            public void Dispose()
            {
                // A test may already have stopped the server, leaving the window hidden, so Stop
                // runs only if it is still shown.
                if (Form.Visible) Stop();
                Connect.OSMPort = m_port;
                Environment.CurrentDirectory = m_cwd;
                // Failure to delete the folder is ignored, so a file still held open does not fail
                // the test.
                try { Directory.Delete(Dir, true); } catch { }
            }
        }

        /// <summary>A client on 127.0.0.1 that sends lines ending in CR LF.</summary>
        private sealed class Client : IDisposable
        {
            /// <summary>
            /// The socket connects in the field initialiser, so it exists before the constructor
            /// sends the login line.
            /// </summary>
            private readonly TcpClient m_tcp = new TcpClient("127.0.0.1", Connect.OSMPort);
            public readonly string Login;

            public Client(string name, int wait = 3000)
            {
                // Login holds whatever came back within wait ms. A short wait is passed where no
                // reply is expected, and Login is then the empty string.
                Login = Ask("login \"" + name + "\"", wait: wait);
            }

            /// <summary>
            /// Builds one protocol line in the default encoding. With data, it appends the 0x1F
            /// marker, the length as two bytes in the machine's byte order (low byte first on x86)
            /// and the raw bytes, all before CR LF. For example, data "text" adds 1F 04 00 't' 'e'
            /// 'x' 't'.
            /// </summary>
            public void Send(string line, byte[] data = null)
            {
                var b = Encoding.Default.GetBytes(line).ToList();
                if (data != null)
                {
                    b.Add(0x1F);
                    b.AddRange(BitConverter.GetBytes((ushort)data.Length));
                    b.AddRange(data);
                }
                b.AddRange(new byte[] { 13, 10 });
                m_tcp.GetStream().Write(b.ToArray(), 0, b.Count);
            }

            /// <summary>What arrives within wait ms, until the server has been quiet for 300 ms.</summary>
            public string Read(int wait = 3000)
            {
                var sb = new StringBuilder();
                var buf = new byte[65536];
                Socket s = m_tcp.Client;
                // Poll takes microseconds, hence the times 1000. It waits up to wait ms for the
                // first bytes, then only 300 ms for each later chunk, so a reply split across
                // packets is joined and the loop ends once the server falls quiet.
                while (s.Poll((sb.Length == 0 ? wait : 300) * 1000, SelectMode.SelectRead))
                {
                    int n = s.Receive(buf);
                    // Zero bytes means the server closed the connection, so the loop stops instead
                    // of polling a finished socket again.
                    if (n == 0) break;
                    sb.Append(Encoding.Default.GetString(buf, 0, n));
                }
                return sb.ToString();
            }

            public string Ask(string line, byte[] data = null, int wait = 3000)
            {
                Send(line, data);
                return Read(wait);
            }

            /// <summary>Drops the connection at once, unread lines and all, as a client that is killed does.</summary>
            public void Reset()
            {
                // Close(0) sets a zero linger time, so the socket is reset rather than shut down
                // in order, letting a test check how the server copes with an abrupt drop.
                m_tcp.Client.Close(0);
            }

            /// <summary>Whether the server closes the connection within wait ms, sending nothing more.</summary>
            public bool Closed(int wait = 3000)
            {
                try
                {
                    // A readable socket that then yields zero bytes is an orderly close. If the
                    // poll times out, or a byte of data arrives instead, the result is false.
                    return m_tcp.Client.Poll(wait * 1000, SelectMode.SelectRead) && m_tcp.Client.Receive(new byte[1]) == 0;
                }
                catch (SocketException)
                {
                    // A reset from the server surfaces as a SocketException and also counts as
                    // closed.
                    return true;
                }
            }

            public void Dispose() { m_tcp.Close(); }
        }

        /// <summary>
        /// Builds, as a string, the same framing Send writes for data: 0x1F, the length as one char
        /// followed by a zero char, then the text. It matches the two-byte length only for texts
        /// under 256 chars. For example, "ell" gives \x1F \x03 \0 ell.
        /// </summary>
        private static string Blob(string text)
        {
            return "\x1F" + (char)text.Length + "\0" + text;
        }

        [Fact]
        public void Start_LogsTheServerAndEachUser_AndClosingStopsIt()
        {
            using (var server = new Server())
            using (var client = new Client("alice"))
            {
                // Lets the window take the connect update before the count is read.
                Ui.Pump(200);
                Assert.Equal("1", SvrForm.UCount.Text);
                var bob = new Client("bob");
                client.Ask("group \"Sales\" 0");
                // Bob is dropped abruptly, never logged out, and the count still returns to one,
                // so an abrupt drop counts as a leave.
                bob.Reset();
                Ui.Pump(500);
                Assert.Equal("1", SvrForm.UCount.Text);
                server.Stop();
                // Closing the window ends the remaining client's connection and stops listening,
                // so a new connect is refused.
                Assert.True(client.Closed());
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", Connect.OSMPort));
                string[] log = SvrForm.log.Items.Cast<string>().ToArray();
                // Only the ending of each entry is checked, since entries carry a prefix before ":
                // ". Two connects are logged (alice and bob) and at least one disconnect.
                Assert.EndsWith(": Server started", log[0]);
                Assert.Equal(2, log.Count(l => l.Contains(": User connected: 127.0.0.1:")));
                Assert.Contains(log, l => l.Contains(": User disconnected: 127.0.0.1:"));
            }
        }

        [Fact]
        public void ClientsConnectingAndLeavingDuringBroadcasts_AreAllLoggedAndCounted()
        {
            // 25 rounds of 8 short-lived connections, 200 in all, made while the writer keeps the
            // server busy with template sets.
            const int rounds = 25, clients = 8;
            using (new Server())
            using (var writer = new Client("writer"))
            {
                var burst = new Thread(() =>
                {
                    for (int r = 0; r < rounds; r++)
                    {
                        // A fresh barrier each round. All eight threads connect at the same
                        // moment, and each waits inside the using until all eight are connected,
                        // so connects and disconnects both arrive in bursts.
                        var together = new Barrier(clients);
                        var threads = Enumerable.Range(0, clients).Select(k => new Thread(() =>
                        {
                            together.SignalAndWait();
                            using (new TcpClient("127.0.0.1", Connect.OSMPort)) together.SignalAndWait();
                        })).ToList();
                        threads.ForEach(t => t.Start());
                        threads.ForEach(t => t.Join());
                    }
                });
                burst.Start();
                // The main thread keeps sending template sets and pumping the window while the
                // burst runs, so the server handles these requests and logs while clients join and
                // leave.
                while (burst.IsAlive)
                {
                    for (int n = 0; n < 20; n++)
                        writer.Send("ot_set \"T\" \"t\" ", Encoding.ASCII.GetBytes("text"));
                    Ui.Pump(5);
                }
                // A final second of pumping drains the log lines still queued before counting.
                Ui.Pump(1000);
                string[] log = SvrForm.log.Items.Cast<string>().ToArray();
                // Connects come to 25 × 8 = 200 burst clients plus the writer, 201. Disconnects
                // are only the 200, since the writer is still open, and the count ends at 1.
                Assert.Equal(rounds * clients + 1, log.Count(l => l.Contains(": User connected: ")));
                Assert.Equal(rounds * clients, log.Count(l => l.Contains(": User disconnected: ")));
                Assert.DoesNotContain(log, l => l.Contains(": ERROR: "));
                Assert.Equal("1", SvrForm.UCount.Text);
            }
        }

        [Fact]
        public void Login_FirstUserIsRoot_LaterOnesAreBannedOrJoinTheDefaultGroup()
        {
            using (new Server())
            using (var root = new Client("root"))
            {
                // Against an empty data folder the first login is made root; the whole reply line
                // is compared.
                Assert.Equal("user \"root\" 2 0 \"\" \"\" 1 \"\"\r\n", root.Login);
                // With a user now known, an unknown name gets no reply within 500 ms.
                using (var ann = new Client("ann", 500))
                    Assert.Equal("", ann.Login);
                // Creating Sales with a last field of 1 lets the next unknown name log in, as
                // bob's reply shows: he joins Sales, and his line ends with the "0" that names the
                // group's folder in the template tests.
                root.Ask("group \"Sales\" 1");
                using (var bob = new Client("bob"))
                    Assert.Equal("user \"bob\" 0 0 \"Sales\" \"\" 1 \"0\"\r\n", bob.Login);
                root.Ask("user \"adm\" 1 1 \"Sales\"");
                // A user created with a second number of 1 logs in to silence and is not answered
                // even for fill.
                using (var adm = new Client("adm", 500))
                    Assert.Equal("", adm.Ask("fill", wait: 500));
                // Root can log in again while the first root session is still open, and gets the
                // same reply.
                using (var root2 = new Client("root"))
                    Assert.Equal("user \"root\" 2 0 \"\" \"\" 1 \"\"\r\n", root2.Login);
            }
        }

        [Fact]
        public void Users_AreCreatedChangedAndDeleted_SavedAndLoadedAtTheNextStart()
        {
            using (var server = new Server())
            {
                using (var root = new Client("root"))
                using (var other = new Client("ann", 500))
                {
                    root.Ask("group \"Sales\" 0");
                    // Drains the group line ann received, so the later Read sees only the user
                    // line.
                    other.Read();
                    Assert.Equal("user \"carl\" 1 0 \"Sales\" \"root\" 0 \"0\"\r\n", root.Ask("user \"carl\" 1 0 \"Sales\""));
                    // The same user line the creator got is also sent to the other session.
                    Assert.Equal("user \"carl\" 1 0 \"Sales\" \"root\" 0 \"0\"\r\n", other.Read());
                    Assert.Equal("deluser \"ann\"\r\n", root.Ask("deluser \"ann\""));
                }
                // The saved line holds the "0" but not the group name, yet after the restart
                // carl's login names Sales again.
                Assert.Contains("user \"carl\" 1 0 \"root\" 0 \"0\"", File.ReadAllText(server.PathOf("OSM Users.dat")));
                server.Stop();
                // Restarts on the same data folder; Start picks a new free port, which the next
                // Client reads from the static.
                server.Start();
                using (var carl = new Client("carl"))
                    Assert.Equal("user \"carl\" 1 0 \"Sales\" \"root\" 1 \"0\"\r\n", carl.Login);
                // Ann's deletion survived the restart: her login gets no reply.
                using (var ann = new Client("ann", 500))
                    Assert.Equal("", ann.Login);
            }
        }

        [Fact]
        public void Users_KeepTheRoleRules()
        {
            using (new Server())
            using (var root = new Client("root"))
            {
                root.Ask("group \"Sales\" 0");
                root.Ask("group \"Staff\" 0");
                root.Ask("user \"adm\" 1 0 \"Sales\"");
                root.Ask("user \"out\" 0 0 \"Staff\"");
                root.Ask("user \"plain\" 0 0 \"\"");
                // Each refused request below gets no reply within 500 ms.
                using (var plain = new Client("plain"))
                using (var adm = new Client("adm"))
                {
                    // A plain user may neither create nor delete users.
                    Assert.Equal("", plain.Ask("user \"x\" 0 0 \"\"", wait: 500));
                    Assert.Equal("", plain.Ask("deluser \"adm\"", wait: 500));
                    // adm, whose first number is 1, may not create another user with a 1 or put
                    // one outside Sales. It also may not change or delete out of Staff, change
                    // root, or change its own record. Root in turn may not lower its own number.
                    Assert.Equal("", adm.Ask("user \"x\" 1 0 \"Sales\"", wait: 500));
                    Assert.Equal("", adm.Ask("user \"x\" 0 0 \"Staff\"", wait: 500));
                    Assert.Equal("", adm.Ask("user \"out\" 0 1 \"Sales\"", wait: 500));
                    Assert.Equal("", adm.Ask("deluser \"out\"", wait: 500));
                    Assert.Equal("", adm.Ask("user \"root\" 0 0 \"Sales\"", wait: 500));
                    Assert.Equal("", adm.Ask("user \"adm\" 1 1 \"Sales\"", wait: 500));
                    Assert.Equal("", root.Ask("user \"root\" 1 0 \"\"", wait: 500));
                    Assert.Equal("", adm.Ask("user \"adm\" 0 0 \"\"", wait: 500));
                    // fill shows adm's record unchanged after its refused self-edits.
                    Assert.Contains("user \"adm\" 1 0 \"Sales\"", root.Ask("fill"));
                    // adm may move an ungrouped user into its own group and then delete it. The
                    // field that holds root for users root created holds adm here.
                    Assert.Equal("user \"plain\" 0 0 \"Sales\" \"adm\" 0 \"0\"\r\n", adm.Ask("user \"plain\" 0 0 \"Sales\""));
                    Assert.Equal("deluser \"plain\"\r\n", adm.Ask("deluser \"plain\""));
                }
            }
        }

        [Fact]
        public void Groups_AreCreatedWithTheirTemplate_RenamedDeletedAndListed()
        {
            // prepare writes the default template before start, so creating a group copies it into
            // the group's folder.
            using (var server = new Server(dir => File.WriteAllText(Path.Combine(dir, "Default OSM BizCard.htm"), "<p>card</p>")))
            using (var root = new Client("root"))
            {
                // The first group gets folder "0", and the default template lands there.
                Assert.Equal("group \"Sales\" 1 \"0\"\r\n", root.Ask("group \"Sales\" 1"));
                Assert.Equal("<p>card</p>", File.ReadAllText(server.PathOf("0", "OSM BizCard.htm")));
                // Creating Staff with a final 1 is answered first with a line setting Sales to 0,
                // then with Staff's own line and folder "1".
                Assert.Equal("group \"Sales\" 0\r\ngroup \"Staff\" 1 \"1\"\r\n", root.Ask("group \"Staff\" 1"));
                root.Ask("user \"adm\" 1 0 \"Sales\"");
                using (var adm = new Client("adm"))
                {
                    // adm may not rename groups, and its fill lists exactly root, its own group
                    // and itself, with no Staff.
                    Assert.Equal("", adm.Ask("rengroup \"Sales\" \"X\"", wait: 500));
                    Assert.Equal("user \"root\" 2 0 \"\" \"\" 0 \"\"\r\ngroup \"Sales\" 0 \"0\"\r\nuser \"adm\" 1 0 \"Sales\" \"root\" 0 \"0\"\r\n",
                        adm.Ask("fill"));
                    Assert.Equal("rengroup \"Sales\" \"Sellers\"\r\n", root.Ask("rengroup \"Sales\" \"Sellers\""));
                    // Deleting the group first sends adm's record with the group and folder fields
                    // emptied, then the delete line; the folder is removed from disk.
                    Assert.Equal("user \"adm\" 1 0 \"\" \"root\" 0 \"\"\r\ndelgroup \"Sellers\"\r\n", root.Ask("delgroup \"Sellers\""));
                }
                Assert.False(Directory.Exists(server.PathOf("0")));
                // Staff keeps its "1" folder after Sales is gone.
                Assert.Equal("user \"root\" 2 0 \"\" \"\" 0 \"\"\r\nuser \"adm\" 1 0 \"\" \"root\" 0 \"\"\r\ngroup \"Staff\" 1 \"1\"\r\n",
                    root.Ask("fill"));
            }
        }

        [Fact]
        public void TemplateDownload_ListsAndSendsTheGroupsFiles_AndNothingOutside()
        {
            using (var server = new Server(dir => File.WriteAllText(Path.Combine(dir, "Default OSM BizCard.htm"), "<p>card</p>")))
            using (var root = new Client("root"))
            {
                root.Ask("group \"Sales\" 1");
                Directory.CreateDirectory(server.PathOf("0", "img"));
                File.WriteAllText(server.PathOf("0", "img", "a.txt"), "hello");
                // lsgroup lists the group's folder recursively, with folders marked by a trailing
                // backslash; ls on a subfolder lists the files under it.
                Assert.Equal("ls \"0\\OSM BizCard.htm\" \"0\\img\\\" \"0\\img\\a.txt\"\r\n", root.Ask("lsgroup \"Sales\""));
                Assert.Equal("ls \"0\\img\\a.txt\"\r\n", root.Ask("ls \"0\\img\""));
                string file = root.Ask("file \"0\\img\\a.txt\"");
                Assert.StartsWith("file \"0\\img\\a.txt\" \"", file);
                string[] f = file.TrimEnd().Split(' ');
                // The next-to-last field of the file reply is the size, 5 for "hello". The last
                // field is passed back unchanged in the later data request.
                Assert.Equal("5", f[f.Length - 2]);
                // Offset 1, length 3 returns "ell" as a framed blob, with the total size 5 before
                // it.
                Assert.Equal("data \"0\\img\\a.txt\" 1 3 5 " + Blob("ell") + "\r\n", root.Ask("data \"0\\img\\a.txt\" 1 3 0 0"));
                // Asking for 100 bytes at offset 0, passing back the size and last field from the
                // file reply, returns the range 0 5 with an empty blob.
                Assert.Equal("data \"0\\img\\a.txt\" 0 5 5 " + Blob("") + "\r\n", root.Ask("data \"0\\img\\a.txt\" 0 100 5 " + f[f.Length - 1]));
                // In each case tried, a path that climbs out with .. or is absolute gets no reply,
                // so the users file is not read through these requests.
                Assert.Equal("", root.Ask("ls \"0\\..\"", wait: 500));
                Assert.Equal("", root.Ask("file \"0\\..\\OSM Users.dat\"", wait: 500));
                Assert.Equal("", root.Ask("data \"0\\..\\OSM Users.dat\" 0 100 0 0", wait: 500));
                Assert.Equal("", root.Ask("file \"" + server.PathOf("OSM Users.dat") + "\"", wait: 500));
            }
        }

        [Fact]
        public void TemplateUpload_CopiesTheAdminsFiles_RemovesOldOnes_AndBroadcastsUpdate()
        {
            using (var server = new Server())
            using (var root = new Client("root"))
            {
                root.Ask("group \"Sales\" 0");
                root.Ask("user \"adm\" 1 0 \"Sales\"");
                root.Ask("user \"plain\" 0 0 \"Sales\"");
                File.WriteAllText(server.PathOf("0", "old.txt"), "old");
                using (var plain = new Client("plain"))
                {
                    // A plain user's upload, u_ls and u_file requests get no reply and change no
                    // files.
                    Assert.Equal("", plain.Ask("upload \"Sales\"", wait: 500));
                    Assert.Equal("", plain.Ask("u_ls \"0\\a.txt\"", wait: 500));
                    Assert.Equal("", plain.Ask("u_file \"0\\new.txt\" \"1/1/2026\" 5 1", wait: 500));
                    Assert.True(File.Exists(server.PathOf("0", "old.txt")));
                    Assert.False(File.Exists(server.PathOf("0", "new.txt")));
                }
                // Set up before adm logs in: an extra folder, and an a.txt whose content differs
                // from what will be uploaded.
                Directory.CreateDirectory(server.PathOf("0", "olddir"));
                File.WriteAllText(server.PathOf("0", "a.txt"), "hellx");
                using (var adm = new Client("adm"))
                {
                    // adm is refused for a group that is not its own; for Sales it is told which
                    // folder to list.
                    Assert.Equal("", adm.Ask("upload \"Staff\"", wait: 500));
                    Assert.Equal("u_ls \"0\"\r\n", adm.Ask("upload \"Sales\""));
                    // From the client's list, the server asks for each file, a.txt included though
                    // it exists. old.txt, missing from the list, is deleted.
                    Assert.Equal("u_file \"0\\a.txt\"\r\nu_file \"0\\sub\\b.txt\"\r\n",
                        adm.Ask("u_ls \"0\\a.txt\" \"0\\sub\\\" \"0\\sub\\b.txt\""));
                    Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(server.PathOf("0")).Select(Path.GetFileName));
                    // u_file for a.txt with size 5 is answered with a request for up to 32768
                    // bytes.
                    Assert.StartsWith("u_data \"0\\a.txt\" 0 32768 5 ", adm.Ask("u_file \"0\\a.txt\" \"1/1/2026\" 5 1"));
                    // A second u_file while a.txt is still pending gets no reply at once; b.txt is
                    // asked for only after a.txt's data arrives.
                    Assert.Equal("", adm.Ask("u_file \"0\\sub\\b.txt\" \"1/1/2026\" 3 1", wait: 500));
                    Assert.Equal("u_data \"0\\sub\\b.txt\" 0 32768 0 22\r\n", adm.Ask("u_data \"0\\a.txt\" 0 5 5 ", Encoding.ASCII.GetBytes("hello")));
                    // The last file's data ends the upload: both the uploader and root are sent
                    // update for the folder.
                    Assert.Equal("update \"0\"\r\n", adm.Ask("u_data \"0\\sub\\b.txt\" 0 3 3 ", Encoding.ASCII.GetBytes("bye")));
                    Assert.Equal("update \"0\"\r\n", root.Read());
                }
                using (var adm = new Client("adm"))
                {
                    // A new session uploads a single file; with 5 bytes sent where the field after
                    // the length says 4, the upload still ends with update.
                    adm.Ask("u_file \"0\\c.txt\" \"1/1/2026\" 5 1");
                    Assert.Equal("update \"0\"\r\n", adm.Ask("u_data \"0\\c.txt\" 0 5 4 ", Encoding.ASCII.GetBytes("hello")));
                }
                Assert.Equal("hello", File.ReadAllText(server.PathOf("0", "a.txt")));
                Assert.Equal("bye", File.ReadAllText(server.PathOf("0", "sub", "b.txt")));
                Assert.False(Directory.Exists(server.PathOf("0", "olddir")));
                // Pumps so the log line from the server's thread reaches the window.
                Ui.Pump(100);
                Assert.Contains(SvrForm.log.Items.Cast<string>(), l => l.EndsWith(": Upload complete"));
            }
        }

        [Fact]
        public void TextTemplates_AreStoredSentEnumeratedRenamedAndDeleted()
        {
            // The users file written before start makes ann and bob known; carl is not, and gets
            // no reply.
            using (new Server(dir => File.WriteAllText(Path.Combine(dir, "OSM Users.dat"), "user \"ann\" 0 0 \"\"\r\nuser \"bob\" 0 0 \"\"\r\n")))
            using (var ann = new Client("ann"))
            using (var bob = new Client("bob"))
            using (var carl = new Client("carl", 500))
            {
                // The sender gets nothing back, while the other logged-in user receives the text
                // as an ot_get line with blob framing.
                Assert.Equal("", ann.Ask("ot_set \"Hi\" \"h\" ", Encoding.ASCII.GetBytes("Hello"), 500));
                Assert.Equal("ot_get \"Hi\" \"h\" " + Blob("Hello") + "\r\n", bob.Read());
                bob.Send("ot_set \"Bye\" \"b\" ", Encoding.ASCII.GetBytes("See you"));
                Assert.Equal("ot_get \"Bye\" \"b\" " + Blob("See you") + "\r\n", ann.Read());
                Assert.Equal("ot_get \"Hi\" \"h\" " + Blob("Hello") + "\r\n", bob.Ask("ot_get \"Hi\""));
                Assert.Equal("", ann.Ask("ot_ren \"Hi\" \"Hey\"", wait: 500));
                Assert.Equal("ot_ren \"Hi\" \"Hey\"\r\n", bob.Read());
                Assert.Equal("", ann.Ask("ot_del \"Bye\"", wait: 500));
                Assert.Equal("ot_del \"Bye\"\r\n", bob.Read());
                // carl, not logged in, sends a delete that reaches no one and, as the enum below
                // shows, does not remove Hey.
                carl.Send("ot_del \"Hey\"");
                Assert.Equal("", bob.Read(500));
                // ot_enum sends each stored template as an ot_get line and ends with ot_enum_end;
                // after the rename and the delete only Hey remains.
                Assert.Equal("ot_get \"Hey\" \"h\" " + Blob("Hello") + "\r\not_enum_end\r\n", bob.Ask("ot_enum"));
            }
        }

        [Fact]
        public void TextTemplates_WithAccentedNames_AreEnumerated()
        {
            using (new Server())
            using (var ann = new Client("ann"))
            {
                // Names with non-ASCII characters pass through Encoding.Default on both ends. The
                // order of the list is not checked.
                ann.Ask("ot_set \"Café\" \"c\" ", Encoding.ASCII.GetBytes("Hi"), 500);
                ann.Ask("ot_set \"Grüße\" \"g\" ", Encoding.ASCII.GetBytes("Bye"), 500);
                ann.Ask("ot_set \"Привет\" \"p\" ", Encoding.ASCII.GetBytes("Yo"), 500);
                string list = ann.Ask("ot_enum");
                Assert.Contains("ot_get \"Привет\" \"p\" " + Blob("Yo") + "\r\n", list);
                Assert.Contains("ot_get \"Café\" \"c\" " + Blob("Hi") + "\r\n", list);
                Assert.Contains("ot_get \"Grüße\" \"g\" " + Blob("Bye") + "\r\n", list);
                Assert.EndsWith("ot_enum_end\r\n", list);
            }
        }

        [Fact]
        public void NextCmd_StopsAtABinaryMarkerThatEndsTheData()
        {
            // The buffer ends on the 0x1F marker with no length after it, and NextCmd must report
            // no complete command rather than read past the end.
            int pos = 0;
            Assert.False(OSMProtocol.NextCmd(new byte[] { (byte)'a', 32, 0x1F }, ref pos));
        }
    }
}
