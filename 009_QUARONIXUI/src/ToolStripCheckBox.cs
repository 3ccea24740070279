using System;
using System.Drawing;
using System.Windows.Forms;

namespace QUARONIX.UI
{
    /// <summary>
    /// A check box on a tool strip.
    /// </summary>
    public class ToolStripCheckBox : ToolStripControlHost
    {
        public event EventHandler CheckChanged;

        public ToolStripCheckBox()
            : base(new CheckBox())
        {
            Control.BackColor = Color.Transparent;
            ((CheckBox)Control).CheckedChanged += CheckBox_CheckedChanged;
        }

        public bool Checked
        {
            get { return ((CheckBox)Control).Checked; }
            set { ((CheckBox)Control).Checked = value; }
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckChanged != null)
                CheckChanged(this, e);
        }
    }
}
