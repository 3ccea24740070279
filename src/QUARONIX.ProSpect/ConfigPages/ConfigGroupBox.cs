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
        /// follows its contents (not the panel docked in it). The panel is asked without bounds:
        /// Mono wraps a top-down panel into a column per input when offered no height.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size panel = _panel.GetPreferredSize(new Size(int.MaxValue, int.MaxValue));
            return new Size(panel.Width + Padding.Horizontal, panel.Height + DisplayRectangle.Top + Padding.Bottom);
        }
    }
}
