using System.Windows.Forms;

namespace QUARONIX.ProSpect.Helpers
{
	/// <summary>
	/// Shows a message and returns the button pressed; MessageBox.Show fits it, so tests and
	/// callers can pass another way to answer.
	/// </summary>
	public delegate DialogResult DShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
}
