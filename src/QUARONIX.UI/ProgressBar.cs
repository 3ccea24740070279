/*
 * Draws a filled bar on a label. Each setter of Caption, FixedCaption, FormatString, Unit or Value
 * rebuilds Text in ShowCaption and invalidates the control, while Maximum only invalidates because
 * it does not appear in the text. OnPaint fills the share Value/Maximum of the width in ForeColor
 * and draws Text centred on one line over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QUARONIX.UI
{
    /// <summary>
    /// A progress bar drawn in ForeColor up to Value of Maximum, with a caption on it: the Caption
    /// alone when FixedCaption, else the Caption followed by Value in FormatString and the Unit.
    /// </summary>
    public class ProgressBar : Label
    {
        private string _Caption = String.Empty;
        private bool _FixedCaption;
        private string _FormatString = "{0}";
        private string _Unit = String.Empty;
        private double _Value;
        private double _Maximum = 100;

        public ProgressBar()
        {
            TextAlign = ContentAlignment.MiddleCenter;
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; ShowCaption(); }
        }

        public bool FixedCaption
        {
            get { return _FixedCaption; }
            set { _FixedCaption = value; ShowCaption(); }
        }

        public string FormatString
        {
            get { return _FormatString; }
            set { _FormatString = value; ShowCaption(); }
        }

        public string Unit
        {
            get { return _Unit; }
            set { _Unit = value; ShowCaption(); }
        }

        public double Value
        {
            get { return _Value; }
            set { _Value = value; ShowCaption(); }
        }

        public double Maximum
        {
            get { return _Maximum; }
            set { _Maximum = value; Invalidate(); }
        }

        private void ShowCaption()
        {
            // With Caption "Rate ", FormatString "{0}", Value 40 and Unit "%", the text reads
            // "Rate 40%".
            Text = _FixedCaption ? _Caption : _Caption + String.Format(_FormatString, _Value) + _Unit;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The share is clamped to 0..1 and is 0 when Maximum is zero or negative; e.g. Value
            // 30 of Maximum 120 fills a quarter of the width, and Value 150 fills all of it.
            double part = _Maximum > 0 ? Math.Min(Math.Max(_Value / _Maximum, 0), 1) : 0;
            using (Brush bar = new SolidBrush(ForeColor))
                e.Graphics.FillRectangle(bar, 0, 0, (float)(ClientSize.Width * part), ClientSize.Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
