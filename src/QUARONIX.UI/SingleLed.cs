/*
 * SingleLed shows one LED as the background color of a label, keeping an on and an off shade for
 * red, green and yellow. The constructor fills both palettes and starts in the green off shade.
 * SwitchOn and SwitchOff pick a shade by the requested state, and SetToolTip attaches text to both
 * the control and its label.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QUARONIX.UI
{
    public partial class SingleLed : UserControl
    {
        /// <summary>
        /// Bright shades used when lit; _Off holds the darker shades of the same three colors.
        /// </summary>
        private LedColors _On;
        private LedColors _Off;

        public SingleLed()
        {
            InitializeComponent();
            // Populate the Colors for On and off state of Led
            _On.Red    = Color.Red;
            _On.Green  = Color.Lime;
            _On.Yellow = Color.Yellow;

            _Off.Red    = Color.DarkRed;
            _Off.Green  = Color.Green;
            _Off.Yellow = Color.Olive;

            // Init and Set the Off color for Green
            SwitchOff();
        }
        /// <summary>
        /// Switch on the Led in the specified color
        /// </summary>
        public void SwitchOn(LedDisplay.QuaronixLedState ledOn)
        {
            // A state other than green, red or yellow matches no case and leaves the current color
            // as it is.
            switch (ledOn)
            {
                case LedDisplay.QuaronixLedState.LedGreen:
                    lblLed.BackColor = _On.Green;
                    break;

                case LedDisplay.QuaronixLedState.LedRed:
                    lblLed.BackColor = _On.Red;
                    break;

                case LedDisplay.QuaronixLedState.LedYellow:
                    lblLed.BackColor = _On.Yellow;
                    break;
            }
        }

        /// <summary>
        /// Switch off the Led
        /// </summary>
        public void SwitchOff(LedDisplay.QuaronixLedState ledOff)
        {
            switch (ledOff)
            {
                case LedDisplay.QuaronixLedState.LedGreen:
                    lblLed.BackColor = _Off.Green;
                    break;

                case LedDisplay.QuaronixLedState.LedRed:
                    lblLed.BackColor = _Off.Red;
                    break;

                case LedDisplay.QuaronixLedState.LedYellow:
                    lblLed.BackColor = _Off.Yellow;
                    break;
            }
        }
        /// <summary>
        /// Switch off the Led
        /// </summary>
        public void SwitchOff()
        {
            // Always shows the green off shade, whatever color was shown before.
            SwitchOff(LedDisplay.QuaronixLedState.LedGreen);
        }

        public void SetToolTip(ToolTip toolTip, string text)
        {
            // The label covers most of the control and gets the mouse hover itself, so it needs
            // the same tooltip.
            toolTip.SetToolTip(this, text);
            toolTip.SetToolTip(lblLed, text);
        }
    }
}
