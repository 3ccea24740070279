using System.Windows.Forms;

namespace QUARONIX.UI
{
    /// <summary>
    /// A ListView painted through a buffer, so it does not flicker while it is redrawn.
    /// </summary>
    public class ListViewNF : ListView
    {
        public ListViewNF()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
