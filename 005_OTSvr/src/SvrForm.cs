using System;
using System.Windows.Forms;

namespace OTSvr
{
    /// <summary>
    /// The server's main window: the log of what the server does and the number of users
    /// connected. Opening it loads the users file and starts the server; closing it stops the
    /// server.
    /// </summary>
    public class SvrForm : Form
    {
        public static ListBox log;
        public static Label UCount;
        private Label lblUsers;
        private Connect server;

        public SvrForm()
        {
            InitializeComponent();
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new SvrForm());
        }

        private void SvrForm_Load(object sender, EventArgs e)
        {
            bool good;
            server = new Connect(Connect.OSMPort, out good);
            if (good)
                server.Store.Load();
        }

        /// <summary>Adds a line to the log on the window's thread; the server's threads call it.</summary>
        public static void Log(string line)
        {
            log.BeginInvoke(new MethodInvoker(() => log.Items.Add(line)));
        }

        /// <summary>Shows the number of users connected, on the window's thread.</summary>
        public static void ShowCount(Connect c)
        {
            UCount.BeginInvoke(new MethodInvoker(() => UCount.Text = c.usrs.ToString()));
        }

        private void SvrForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the listener ends AcceptionThread, which disconnects everyone.
            if (server != null && server.listener != null)
                server.listener.Close();
        }

        private void InitializeComponent()
        {
            log = new ListBox();
            UCount = new Label();
            this.lblUsers = new Label();
            this.SuspendLayout();
            // 
            // lblUsers
            // 
            this.lblUsers.AutoSize = true;
            this.lblUsers.Location = new System.Drawing.Point(12, 9);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Text = "Users connected:";
            // 
            // UCount
            // 
            UCount.AutoSize = true;
            UCount.Location = new System.Drawing.Point(110, 9);
            UCount.Name = "UCount";
            UCount.Text = "0";
            // 
            // log
            // 
            log.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            log.Location = new System.Drawing.Point(12, 30);
            log.Name = "log";
            log.Size = new System.Drawing.Size(560, 320);
            // 
            // SvrForm
            // 
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(log);
            this.Controls.Add(UCount);
            this.Controls.Add(this.lblUsers);
            this.Name = "SvrForm";
            this.Text = "OTSvr";
            this.Load += new EventHandler(this.SvrForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.SvrForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
