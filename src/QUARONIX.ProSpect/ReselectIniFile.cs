using System;
using System.Drawing;
using System.Windows.Forms;
using QUARONIX.QuickConfig;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// Shown when a configuration could not be loaded: retry the same file, choose another file,
    /// generate a new one with the configuration wizard and use it, or view the log.
    /// </summary>
    public class ReselectIniFile : Form
    {
        public event EventHandler ViewLogFilePressed;

        private Label lblMessage;
        private TextBox txtIniFile;
        private string _iniFile;

        public ReselectIniFile()
        {
            Text = "Configuration Error";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 250);

            txtIniFile = new TextBox { ReadOnly = true, Location = new Point(12, 12), Size = new Size(496, 20) };
            lblMessage = new Label { Location = new Point(12, 42), Size = new Size(496, 150) };

            Button cmdRetry = AddButton("&Retry", 12, DialogResult.Retry);
            Button cmdSelect = AddButton("&Choose File...", 112, DialogResult.OK);
            Button cmdGenerate = AddButton("&Generate...", 212, DialogResult.None);
            Button cmdViewLog = AddButton("&View Log", 312, DialogResult.None);
            Button cmdExit = AddButton("E&xit", 412, DialogResult.Cancel);

            cmdSelect.Click += delegate { NeedToSelectNewConf = true; };
            cmdRetry.Click += delegate { GeneratedFile = _iniFile; };
            cmdGenerate.Click += cmdGenerate_Click;
            cmdViewLog.Click += delegate
            {
                if (ViewLogFilePressed != null)
                    ViewLogFilePressed(this, EventArgs.Empty);
            };

            Controls.Add(txtIniFile);
            Controls.Add(lblMessage);
            AcceptButton = cmdRetry;
            CancelButton = cmdExit;
        }

        private Button AddButton(string text, int left, DialogResult result)
        {
            Button b = new Button { Text = text, Location = new Point(left, 210), Size = new Size(96, 28), DialogResult = result };
            Controls.Add(b);
            return b;
        }

        /// <summary>
        /// True when the user chose to pick another configuration file.
        /// </summary>
        public bool NeedToSelectNewConf { get; private set; }

        /// <summary>
        /// The file to load next: the same file on retry, or the file the wizard generated.
        /// </summary>
        public string GeneratedFile { get; private set; }

        public DialogResult ShowDialog(IWin32Window owner, string iniFile, string message)
        {
            _iniFile = iniFile;
            NeedToSelectNewConf = false;
            GeneratedFile = string.Empty;
            txtIniFile.Text = iniFile;
            lblMessage.Text = message;

            return ShowDialog(owner);
        }

        private void cmdGenerate_Click(object sender, EventArgs e)
        {
            using (var d = new GenerateConfig())
            {
                if (d.ShowDialog(this) == DialogResult.OK && !string.IsNullOrEmpty(d.GeneratedFile))
                {
                    GeneratedFile = d.GeneratedFile;
                    DialogResult = DialogResult.OK;
                }
            }
        }
    }
}
