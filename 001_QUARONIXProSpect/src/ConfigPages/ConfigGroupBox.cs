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
    }
}
