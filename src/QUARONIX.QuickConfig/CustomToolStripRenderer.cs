/*
 * Changes how Windows Forms tool strips are painted by overriding two hooks of the system
 * renderer. The strip border is left undrawn. Split buttons are drawn as two visual-style push
 * buttons that share one state, with a down arrow on top.
 */
using System.Windows.Forms;
using System.Drawing;

namespace QUARONIX.QuickConfig
{
    public class CustomToolStripRenderer : ToolStripSystemRenderer
    {

        /// <summary>
        /// Left empty so that no border is painted around the strip.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripSplitButton splitButton = (ToolStripSplitButton)e.Item;

            System.Windows.Forms.VisualStyles.PushButtonState state =
                System.Windows.Forms.VisualStyles.PushButtonState.Normal;

            // Pressed takes priority; the hot look applies only while selected and not pressed.
            if (splitButton.ButtonSelected && !splitButton.ButtonPressed)
            {
                state = System.Windows.Forms.VisualStyles.PushButtonState.Hot;
            }

            else if (splitButton.ButtonPressed)
            {
                state = System.Windows.Forms.VisualStyles.PushButtonState.Pressed;
            }

            Color textColour = splitButton.Enabled ? SystemColors.ControlText :
                            SystemColors.ControlDark;

            // Starts 2 pixels left of the drop-down bounds, is 3 pixels wider and spans the full
            // item height: X=50 with width 11 becomes X=48 with width 14.
            Rectangle dropDownRectangle = new Rectangle(splitButton.DropDownButtonBounds.Location.X - 2,
                            splitButton.DropDownButtonBounds.Location.Y,
                            splitButton.DropDownButtonWidth + 3, splitButton.Bounds.Height);

            ButtonRenderer.DrawButton(e.Graphics, dropDownRectangle, state);
            // Drawn after the drop-down part, so the main button paints over any overlap.
            ButtonRenderer.DrawButton(e.Graphics, splitButton.ButtonBounds, state);

            // The arrow takes textColour, which is dimmed when the button is disabled.
            DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, splitButton,
                        splitButton.DropDownButtonBounds, textColour, ArrowDirection.Down));
        }

    }
}
