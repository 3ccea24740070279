using System.Drawing;
using System.Windows.Forms;

namespace QUARONIX.UI
{
    /// <summary>
    /// The colors a SingleLed shows for each of its states, in one of its two looks (on or off).
    /// </summary>
    public struct LedColors
    {
        public Color Red;
        public Color Green;
        public Color Yellow;
    }

    /// <summary>
    /// Three leds side by side, red, yellow and green; one of them is lit at a time.
    /// </summary>
    public class LedDisplay : UserControl
    {
        /// <summary>
        /// The XLED states name the program's states and light the led of the same value.
        /// </summary>
        public enum QuaronixLedState
        {
            LedRed,
            LedYellow,
            LedGreen,
            XLED_WARN = LedRed,
            XLED_BUSY = LedYellow,
            XLED_GOOD = LedGreen
        }

        private SingleLed[] _Leds = new SingleLed[3];

        public LedDisplay()
        {
            for (int i = _Leds.Length - 1; i >= 0; i--)
            {
                _Leds[i] = new SingleLed();
                _Leds[i].Width = 22;
                _Leds[i].Dock = DockStyle.Left;
                Controls.Add(_Leds[i]);
            }
            SwitchOn(QuaronixLedState.LedGreen);
        }

        /// <summary>
        /// Lights the led of the state and switches the other two off.
        /// </summary>
        public void SwitchOn(QuaronixLedState state)
        {
            for (int i = 0; i < _Leds.Length; i++)
            {
                if ((QuaronixLedState)i == state)
                    _Leds[i].SwitchOn((QuaronixLedState)i);
                else
                    _Leds[i].SwitchOff((QuaronixLedState)i);
            }
        }
    }
}
