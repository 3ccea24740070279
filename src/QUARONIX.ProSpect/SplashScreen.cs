/*
 * Keeps at most one startup window in a static field: ShowForm creates, shows and paints it, and
 * CloseForm closes, disposes and clears it, so the two calls pair up and a second ShowForm before
 * CloseForm does nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// The window shown while the program starts and connects to the board.
    /// </summary>
    public class SplashScreen : Form
    {
        private static SplashScreen _form;

        private SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 120);
            Text = AssemblyHelpers.Product;

            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Arial", 12F, FontStyle.Bold),
                Text = string.Format("{0} v{1}\r\n\r\nStarting...", AssemblyHelpers.Product, AssemblyHelpers.Version)
            });
        }

        /// <summary>
        /// Shows the splash screen, unless it is already shown.
        /// </summary>
        public static void ShowForm(Icon icon)
        {
            if (_form != null)
                return;

            _form = new SplashScreen();
            _form.Icon = icon;
            _form.Show();
            // Refresh paints the window at once, so its text appears before the message loop runs
            // again.
            _form.Refresh();
        }

        public static void CloseForm()
        {
            if (_form == null)
                return;

            _form.Close();
            _form.Dispose();
            // Cleared so that a later ShowForm creates a new window instead of returning early.
            _form = null;
        }
    }
}
