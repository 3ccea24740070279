using System.Drawing;
using System.Windows.Forms;

namespace QUARONIX.ProSpect.ConfigPages
{
    /// <summary>
    /// A group box whose contents sit in a flow layout panel, so the box grows and shrinks with
    /// the inputs shown in it.
    /// </summary>
    public class ConfigGroupBox : GroupBox
    {
        private FlowLayoutPanel _panel = new FlowLayoutPanel();

        public ConfigGroupBox()
        {
            Controls.Add(_panel);
        }

        public FlowLayoutPanel Panel
        {
            get { return _panel; }
        }

        /// <summary>
        /// The panel's own size with the caption and padding around it, so an auto-sized box
        /// follows its contents (not the panel docked in it).
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size panel = _panel.GetPreferredSize(proposedSize);
            return new Size(panel.Width + Padding.Horizontal, panel.Height + DisplayRectangle.Top + Padding.Bottom);
        }
    }
}
