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
            // Not transparent: Mono paints a transparent box's tool strip into it with the strip's items out of place.
            Control.BackColor = SystemColors.Control;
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
