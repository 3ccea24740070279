using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUARONIX.Components;

namespace QUARONIX.UI
{
    /// <summary>
    /// A labelled input for one acquisition value: the name on the left, the input at
    /// AcquisitionInputLeft (text box, numeric up/down, combo box, check box or label, as
    /// AcquisitionInputUI says) and the unit on its right.
    /// 
    /// AcquisitionValue is the value applied; the input shows it divided by AcquisitionScaleFactor
    /// in AcquisitionFormatString. NewValue is what the input holds now, scaled back. Values set
    /// from code raise no event; changes made by the user raise AcqInputUpdated.
    /// </summary>
    public class AcquisitionInput : UserControl
    {
        #region Public Enums

        public enum QuaronixInputUI
        {
            TextBox,
            TextboxReadOnly,
            NumBox,
            NumericEditBox,
            Analog,
            NumericUpDown,
            UpDown,
            NumBoxAndUDSB,
            ComboBox,
            CheckBox,
            Label,
            Static
        }

        /// <summary>
        /// The description is the text shown after the input; members without one show their name.
        /// </summary>
        public enum QuaronixUnit
        {
            [Description("")]
            None,
            [Description("keV")]
            KeV,
            eV,
            [Description("%")]
            PercentRule,
            [Description("µs")]
            MicroSeconds,
            ns,
            ms,
            [Description("s")]
            Seconds,
            [Description("cps")]
            CountsPerSecond,
            count,
            Samples,
            [Description("mV/keV")]
            DifferentialGain,
            [Description("A")]
            Current
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised when the user changes the value in the input.
        /// </summary>
        public event EventHandler AcqInputUpdated;

        /// <summary>
        /// Raised when the user presses Enter in the input.
        /// </summary>
        public event EventHandler AcqInputPressedEnter;

        /// <summary>
        /// Raised when the user picks another item of the combo box.
        /// </summary>
        public event EventHandler AcqInputComboboxIndexUpdated;

        #endregion

        #region Private members

        private Label lblName;
        private Label lblUnit;
        private Control _Input;

        private QuaronixInputUI _InputUI = QuaronixInputUI.TextBox;
        private QuaronixUnit _Unit = QuaronixUnit.None;
        private string _FormatString = "{0:g}";
        private double _Value;
        private double _ScaleFactor = 1;
        private decimal _UdMin = decimal.MinValue;
        private decimal _UdMax = decimal.MaxValue;
        private decimal _UdInc = 1;
        private string[] _ComboBoxItems = new string[0];
        private bool _ComboBoxUseIndex;
        private bool _ComboBoxDisableInsert;
        private bool _ReadOnly;
        private HorizontalAlignment _TextAlign = HorizontalAlignment.Left;
        private int _InputLeft = 100;
        private int _InputWidth = 60;

        /// <summary>
        /// True while the input is filled from code, so its change events are not taken as the user's.
        /// </summary>
        private bool _Updating;

        #endregion

        #region Constructor

        public AcquisitionInput()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            lblName = new Label();
            lblName.TextAlign = ContentAlignment.MiddleLeft;
            lblUnit = new Label();
            lblUnit.AutoSize = true;
            // No margins: Mono adds them to an auto-sized input, which the designers size to its controls.
            lblName.Margin = lblUnit.Margin = Padding.Empty;
            Controls.Add(lblName);
            Controls.Add(lblUnit);
            CreateInput();
        }

        #endregion

        #region Public Properties

        public QuaronixInputUI AcquisitionInputUI
        {
            get { return _InputUI; }
            set
            {
                _InputUI = value;
                CreateInput();
            }
        }

        public QuaronixUnit AcquisitionUnit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                ShowUnit();
            }
        }

        /// <summary>
        /// Name shown on the left (on the check box itself for a check box).
        /// </summary>
        public string AcquisitionName
        {
            get { return lblName.Text; }
            set
            {
                lblName.Text = value;
                if (_Input is CheckBox) _Input.Text = value;
            }
        }

        /// <summary>
        /// Name of the acquisition value on the board; empty for values kept only in the program.
        /// </summary>
        public string AcquisitionTag { get; set; } = String.Empty;

        /// <summary>
        /// False when the board did not report the value.
        /// </summary>
        public bool Found { get; set; } = true;

        public string AcquisitionFormatString
        {
            get { return _FormatString; }
            set
            {
                _FormatString = value;
                ShowValue();
            }
        }

        /// <summary>
        /// The input shows AcquisitionValue divided by this factor; NewValue multiplies by it.
        /// </summary>
        public double AcquisitionScaleFactor
        {
            get { return _ScaleFactor; }
            set
            {
                _ScaleFactor = value;
                ShowUnit();
                ShowValue();
            }
        }

        /// <summary>
        /// The applied value. Setting it shows it in the input and drops what the user typed.
        /// </summary>
        public double AcquisitionValue
        {
            get { return _Value; }
            set
            {
                _Value = value;
                ShowValue();
            }
        }

        /// <summary>
        /// The value the input holds now: the item index for a combo box whose items are not all
        /// numbers (or with ComboBoxUseIndex), 1 or 0 for a check box, else the number shown times
        /// the scale factor. Text that is no number gives AcquisitionValue.
        /// </summary>
        public double NewValue
        {
            get
            {
                ComboBox comboBox = _Input as ComboBox;
                if (comboBox != null && ComboBoxIndexed)
                    return comboBox.SelectedIndex < 0 ? _Value : comboBox.SelectedIndex;
                if (_Input is CheckBox)
                    return ((CheckBox)_Input).Checked ? 1 : 0;
                if (_Input is NumericUpDown)
                    return (double)((NumericUpDown)_Input).Value * _ScaleFactor;
                double value;
                if (!Double.TryParse(_Input.Text, out value)) return _Value;
                return value * _ScaleFactor;
            }
        }

        public string[] AcquisitionComboBoxItems
        {
            get { return _ComboBoxItems; }
            set
            {
                _ComboBoxItems = value;
                FillComboBox();
            }
        }

        /// <summary>
        /// The combo box value is the index of its item even where the items are numbers.
        /// </summary>
        public bool ComboBoxUseIndex
        {
            get { return _ComboBoxUseIndex; }
            set
            {
                _ComboBoxUseIndex = value;
                FillComboBox();
            }
        }

        /// <summary>
        /// The user can only pick one of the items, not type a value of his own.
        /// </summary>
        public bool ComboBoxDisableInsert
        {
            get { return _ComboBoxDisableInsert; }
            set
            {
                _ComboBoxDisableInsert = value;
                FillComboBox();
            }
        }

        public decimal AcquisitionUdMin
        {
            get { return _UdMin; }
            set
            {
                _UdMin = value;
                SetUpDownRange();
            }
        }

        public decimal AcquisitionUdMax
        {
            get { return _UdMax; }
            set
            {
                _UdMax = value;
                SetUpDownRange();
            }
        }

        public decimal AcquisitionUdInc
        {
            get { return _UdInc; }
            set
            {
                _UdInc = value;
                SetUpDownRange();
            }
        }

        public bool AcquisitionReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                SetReadOnly();
            }
        }

        public HorizontalAlignment TextAlign
        {
            get { return _TextAlign; }
            set
            {
                _TextAlign = value;
                SetTextAlign();
            }
        }

        /// <summary>
        /// Left edge of the input; the name fills the space before it.
        /// </summary>
        public int AcquisitionInputLeft
        {
            get { return _InputLeft; }
            set
            {
                _InputLeft = value;
                LayoutInput();
            }
        }

        public int AcquisitionInputWidth
        {
            get { return _InputWidth; }
            set
            {
                _InputWidth = value;
                LayoutInput();
            }
        }

        /// <summary>
        /// Back color of the input alone (yellow marks a change not yet applied).
        /// </summary>
        public Color AcquistionUIBackColor
        {
            get { return _Input.BackColor; }
            set { _Input.BackColor = value; }
        }

        /// <summary>
        /// The text of the input. Setting it raises no event.
        /// </summary>
        public override string Text
        {
            get { return _Input == null ? base.Text : _Input.Text; }
            set
            {
                if (_Input == null)
                {
                    base.Text = value;
                    return;
                }
                _Updating = true;
                try
                {
                    _Input.Text = value;
                }
                finally
                {
                    _Updating = false;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// "name = text", the line written for the value into data file headers; a check box
        /// writes its state (its text is its name). A caption's colon is left out, and an input
        /// without a caption goes by its tag.
        /// </summary>
        public override string ToString()
        {
            string name = AcquisitionName.Length > 0 ? AcquisitionName.TrimEnd(':') : AcquisitionTag;
            return name + " = " + (_Input is CheckBox ? ((CheckBox)_Input).Checked.ToString() : Text);
        }

        #endregion

        #region Private Methods

        private bool ComboBoxIndexed
        {
            get
            {
                double number;
                return _ComboBoxUseIndex || !_ComboBoxItems.All(item => Double.TryParse(item, out number));
            }
        }

        /// <summary>
        /// Replaces the input with a new control of the kind AcquisitionInputUI names.
        /// </summary>
        private void CreateInput()
        {
            if (_Input != null)
            {
                Controls.Remove(_Input);
                _Input.Dispose();
            }

            switch (_InputUI)
            {
                case QuaronixInputUI.ComboBox:
                    ComboBox comboBox = new ComboBox();
                    comboBox.TextChanged += Input_Changed;
                    comboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
                    _Input = comboBox;
                    break;
                case QuaronixInputUI.CheckBox:
                    CheckBox checkBox = new CheckBox();
                    checkBox.Text = AcquisitionName;
                    checkBox.CheckedChanged += Input_Changed;
                    _Input = checkBox;
                    break;
                case QuaronixInputUI.NumericUpDown:
                case QuaronixInputUI.UpDown:
                case QuaronixInputUI.NumBoxAndUDSB:
                    NumericUpDown upDown = new NumericUpDown();
                    upDown.ValueChanged += Input_Changed;
                    _Input = upDown;
                    break;
                case QuaronixInputUI.Label:
                case QuaronixInputUI.Static:
                    Label label = new Label();
                    // One text line high, as the statistics rows are laid out.
                    label.Height = label.PreferredHeight;
                    _Input = label;
                    break;
                default:
                    TextBox textBox = new TextBox();
                    textBox.TextChanged += Input_Changed;
                    _Input = textBox;
                    break;
            }
            _Input.KeyDown += Input_KeyDown;
            _Input.Margin = Padding.Empty;
            Controls.Add(_Input);

            SetTextAlign();
            SetReadOnly();
            SetUpDownRange();
            LayoutInput();
            FillComboBox();
        }

        private void LayoutInput()
        {
            lblName.Visible = _InputLeft > 0 && !(_Input is CheckBox);
            lblName.SetBounds(0, 0, Math.Max(_InputLeft - 2, 0), _Input.Height);
            _Input.SetBounds(_InputLeft, 0, _InputWidth, _Input.Height);
            lblUnit.Location = new Point(_InputLeft + _InputWidth + 2, (_Input.Height - lblUnit.Height) / 2);
        }

        private void SetTextAlign()
        {
            if (_Input is TextBox) ((TextBox)_Input).TextAlign = _TextAlign;
            if (_Input is NumericUpDown) ((NumericUpDown)_Input).TextAlign = _TextAlign;
            if (_Input is Label)
                ((Label)_Input).TextAlign = _TextAlign == HorizontalAlignment.Left ? ContentAlignment.MiddleLeft :
                    _TextAlign == HorizontalAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleRight;
        }

        private void SetReadOnly()
        {
            if (_Input is TextBox)
                ((TextBox)_Input).ReadOnly = _ReadOnly || _InputUI == QuaronixInputUI.TextboxReadOnly;
            else if (!(_Input is Label))
                _Input.Enabled = !_ReadOnly;
        }

        private void SetUpDownRange()
        {
            NumericUpDown upDown = _Input as NumericUpDown;
            if (upDown == null) return;
            upDown.Minimum = _UdMin;
            upDown.Maximum = _UdMax;
            upDown.Increment = _UdInc;
            // As many decimals as the increment has, e.g. 3 for 0.001.
            upDown.DecimalPlaces = (Decimal.GetBits(_UdInc)[3] >> 16) & 0xFF;
            ShowValue();
        }

        private void FillComboBox()
        {
            ComboBox comboBox = _Input as ComboBox;
            if (comboBox == null) return;
            _Updating = true;
            try
            {
                comboBox.Items.Clear();
                comboBox.Items.AddRange(_ComboBoxItems);
                comboBox.DropDownStyle = _ComboBoxDisableInsert || ComboBoxIndexed ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
            finally
            {
                _Updating = false;
            }
            ShowValue();
        }

        /// <summary>
        /// Count rates shown in thousands read kcps.
        /// </summary>
        private void ShowUnit()
        {
            lblUnit.Text = (_Unit == QuaronixUnit.CountsPerSecond && _ScaleFactor == 1000 ? "k" : "") + _Unit.ToName();
        }

        /// <summary>
        /// Shows AcquisitionValue in the input.
        /// </summary>
        private void ShowValue()
        {
            if (_Input == null) return;
            double shown = _Value / _ScaleFactor;
            _Updating = true;
            try
            {
                ComboBox comboBox = _Input as ComboBox;
                if (comboBox != null && ComboBoxIndexed)
                {
                    comboBox.SelectedIndex = _Value >= 0 && _Value < comboBox.Items.Count ? (int)_Value : -1;
                }
                else if (comboBox != null)
                {
                    // The item of that number, else the number as text (no item is then selected).
                    double number;
                    string item = _ComboBoxItems.FirstOrDefault(i => Double.TryParse(i, out number) && number == shown);
                    comboBox.Text = item ?? String.Format(_FormatString, shown);
                }
                else if (_Input is CheckBox)
                {
                    ((CheckBox)_Input).Checked = _Value != 0;
                }
                else if (_Input is NumericUpDown)
                {
                    NumericUpDown upDown = (NumericUpDown)_Input;
                    upDown.Value = Math.Min(Math.Max((decimal)shown, upDown.Minimum), upDown.Maximum);
                }
                else
                {
                    _Input.Text = String.Format(_FormatString, shown);
                }
            }
            finally
            {
                _Updating = false;
            }
        }

        private void Input_Changed(object sender, EventArgs e)
        {
            if (_Updating) return;
            // A pick from a drop-down list is reported by its index change (Mono raises no
            // TextChanged for it).
            if (sender is ComboBox && ((ComboBox)sender).DropDownStyle == ComboBoxStyle.DropDownList) return;
            if (AcqInputUpdated != null)
                AcqInputUpdated(this, EventArgs.Empty);
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Updating) return;
            if (((ComboBox)sender).DropDownStyle == ComboBoxStyle.DropDownList && AcqInputUpdated != null)
                AcqInputUpdated(this, EventArgs.Empty);
            if (AcqInputComboboxIndexUpdated != null)
                AcqInputComboboxIndexUpdated(this, EventArgs.Empty);
        }

        private void Input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Reading the value takes the typed text into a numeric up/down first, which reports
            // the change before the Enter.
            if (_Input is NumericUpDown) _ = ((NumericUpDown)_Input).Value;
            if (AcqInputPressedEnter != null)
                AcqInputPressedEnter(this, EventArgs.Empty);
        }

        #endregion
    }
}
