using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using OTSvr;
using Xunit;
using static Tests.Ui;

namespace Tests.OTSvr
{
    public class OTSvrTests
    {
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string Ask(NetworkStream s, string line)
        {
            byte[] b = Encoding.Default.GetBytes(line + "\r\n");
            s.Write(b, 0, b.Length);
            var buf = new byte[65536];
            s.ReadTimeout = 5000;
            int n = s.Read(buf, 0, buf.Length);
            return Encoding.Default.GetString(buf, 0, n);
        }

        [Fact]
        public void Start_LogsTheServerAndEachUser_AndTheFirstLoginIsRoot()
        {
            string dir = Path.Combine(Path.GetTempPath(), "osm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            int saved = Connect.OSMPort;
            try
            {
                Environment.CurrentDirectory = dir;
                Connect.OSMPort = FreePort();
                var form = new SvrForm();
                form.Show();
                Pump(300);
                using (var client = new TcpClient("127.0.0.1", Connect.OSMPort))
                {
                    Assert.Equal("user \"alice\" 2 0 \"\" \"\" 1 \"\"\r\n", Ask(client.GetStream(), "login \"alice\""));
                    Pump(200);
                    Assert.Equal("1", SvrForm.UCount.Text);
                }
                Pump(500);
                Assert.Equal("0", SvrForm.UCount.Text);
                string[] log = SvrForm.log.Items.Cast<string>().ToArray();
                Assert.EndsWith(": Server started", log[0]);
                Assert.Contains(log, l => l.Contains(": User connected: 127.0.0.1:"));
                Assert.Contains(log, l => l.Contains(": User disconnected: 127.0.0.1:"));
                form.Close();
                Pump(300);
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", Connect.OSMPort));
            }
            finally
            {
                Connect.OSMPort = saved;
                Environment.CurrentDirectory = cwd;
                try { Directory.Delete(dir, true); } catch { }
            }
        }
    }
}
