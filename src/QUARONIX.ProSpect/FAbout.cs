/*
 * Builds a fixed dialog with a read-only text box listing the program, the board and the version
 * strings it is given. Callers can add more lines with AppendInfo before showing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUARONIX.Components;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// Help › About: the program, the board and the versions of the board library and firmware.
    /// </summary>
    public class FAbout : Form
    {
        private TextBox txtInfo;

        public FAbout(string productName, string handelVersion, string firmwareVersion)
        {
            // The caption uses the assembly's product name; productName is the board and appears
            // only in the text.
            Text = "About " + AssemblyHelpers.Product;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 260);

            txtInfo = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(12, 12),
                Size = new Size(396, 196),
                Font = new Font("Arial", 8.25F)
            };
            // The tabs line up the three label columns under each other.
            txtInfo.Text = string.Format("{0} v{1}\r\n{2}\r\n{3}\r\n\r\nBoard:\t\t\t{4}\r\nHandel Version:\t\t{5}\r\nFirmware Version:\t\t{6}\r\n",
                AssemblyHelpers.Product, AssemblyHelpers.Version, SysUtilities.AppCopyRight,
                AssemblyHelpers.SupportWebsite, productName, handelVersion, firmwareVersion);

            Button cmdOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 222) };
            Controls.Add(txtInfo);
            Controls.Add(cmdOK);
            // Both Enter and Escape close the dialog through the single OK button.
            AcceptButton = CancelButton = cmdOK;
        }

        /// <summary>
        /// Adds lines to the version information shown.
        /// </summary>
        public void AppendInfo(string info)
        {
            // The text is added after what is already there, with no line break added, so callers
            // supply their own.
            txtInfo.AppendText(info);
        }
    }
}
