/*
 * A Windows Forms page that captures a single-channel oscilloscope trace from the connected board
 * and plots it in scope mode. GetData runs two steps in order. DoTraceRun starts the capture,
 * either by sampling interval or by sample count depending on the board, and sets the X-axis step.
 * GetTraceData then reads the raw samples, converts them to the board's preferred units and passes
 * them to the spectrum control. Each step returns at once if the Get Trace button is disabled or
 * the handle is not ready. The trace type, wait and count inputs are saved and restored through
 * OptionsSave and OptionsGet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect.GraphPages;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.GraphPages
{
    public class PageADC : GraphPage
    {
        private static readonly ILog log = Log.GetLogger(typeof (PageADC));

        /// <summary>
        /// Index of the trace type last fetched; starts at 0. cboTraceType_SelectedIndexChanged
        /// compares against it so that reselecting the same type does not trigger a reload.
        /// </summary>
        private int _TraceType;
        private IContainer components;
        private GroupBox groupBoxTraceWait;
        protected Button cmdGetTrace;
        private UISpectrum spcADC;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label lblTraceType;
        private ComboBox cboTraceType;
        private AcquisitionInput txtTraceWait;
        private AcquisitionInput acqTraceCount;

        /// <summary>
        /// InitializeComponent must run first, because the next two calls configure acqTraceCount
        /// and spcADC, which it creates.
        /// </summary>
        public PageADC(HandelWrap handelWrapRef) : base(handelWrapRef)
        {
            InitializeComponent();

            InitAcquisitionControls();
            InitSpectrum();
        }

        /// <summary>
        /// Points the base class's shared spectrum reference at spcADC and switches it to scope
        /// display.
        /// </summary>
        protected override void InitSpectrum()
        {
            _UISpectrum = spcADC;
            spcADC.ScopeMode = true;
            _SpectrumType = QuaronixSpectrumType.Scope;
        }

        private void InitAcquisitionControls()
        {
            acqTraceCount.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.ComboBox;
            acqTraceCount.AcquisitionScaleFactor = 1024;
            // SetTraceCount treats the first and last of these items as the lower and upper
            // bounds, so the list must stay in ascending order.
            acqTraceCount.AcquisitionComboBoxItems = "8,16,32,64,128,256,512".Split(',');

            acqTraceCount.AcqInputComboboxIndexUpdated += AcqTraceCount_AcqInputUpdated;
        }

        /// <summary>
        /// Refetches only while the page is visible, so a hidden page does not start a hardware
        /// run.
        /// </summary>
        private void AcqTraceCount_AcqInputUpdated(object sender, EventArgs e)
        {
            if (Visible)
                GetData();
        }

        /// <summary>
        /// The Get Trace button is in both lists, so it is disabled while disconnected and while a
        /// run is in progress.
        /// </summary>
        protected override void InitControlDisableList()
        {
            _ControlsDisableOnDisconnect.Add(cmdGetTrace);
            _ControlsDisableOnDisconnect.Add(txtTraceWait);
            _ControlsDisableOnDisconnect.Add(acqTraceCount);

            _ControlsDisableOnRunning.Add(cmdGetTrace);
        }

        private void cmdGetTrace_Click(object sender, EventArgs e)
        {
            GetData();
        }

        private void cboTraceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Visible)
                return;

            // The caption is built from the selected text, for example "ADC" gives "ADC (Arb.
            // Units)". _TraceType is updated only after GetData has been called.
            if (cboTraceType.SelectedIndex != _TraceType)
            {
                spcADC.YCaption = cboTraceType.Text + " (Arb. Units)";
                GetData();
                _TraceType = cboTraceType.SelectedIndex;
            }
        }

        private void txtTraceWait_AcqInputPressedEnter(object sender, EventArgs e)
        {
            GetData();
        }

        private void txtTraceCount_AcqInputPressedEnter(object sender, EventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// "ADC" becomes "ADC_Trace". Any other name has its spaces replaced with underscores, so
        /// "A B" becomes "A_B".
        /// </summary>
        private string GetTraceType()
        {
            // change "ADC" to the "ADC_Trace" type
            string type = cboTraceType.Text;
            if (type == "ADC") type = "ADC_Trace";
            type = type.Replace(' ', '_');
            return type;
        }

        private void SetTraceTypeVisible(bool value)
        {
            cboTraceType.Visible = lblTraceType.Visible = value;
        }

        /// <summary>
        /// An out-of-range count falls back to the minimum, not to the nearest bound. With items
        /// 8..512, a count of 1024 becomes 8. A count of 100 is kept even though it is not one of
        /// the listed items.
        /// </summary>
        private void SetTraceCount(int counts)
        {
            int minString = int.Parse(acqTraceCount.AcquisitionComboBoxItems.First());
            int maxString = int.Parse(acqTraceCount.AcquisitionComboBoxItems.Last());
            if (counts < minString || counts > maxString)
                counts = minString;
            acqTraceCount.Text = counts.ToString();
        }

        /// <summary>
        /// Runs whenever the board changes. It rebuilds the trace type list from the board's
        /// supported types and shows the inputs that fit the board.
        /// </summary>
        protected override void InitHandelDependentUI()
        {
            // Populate the trace type combo box depending on what board was
            // selected. A different list of trace types is supported for each board.
            cboTraceType.Items.Clear();
            cboTraceType.Items.AddRange(_Handel.Board.SupportedTraceTypes);

            // cboTraceType is only shown if the board supports multiple trace types
            SetTraceTypeVisible(HandelUdxp.SupportsMultiTraceTypes(_Handel));

            // Select the first trace type when multiple trace types are supported
            if (HandelUdxp.SupportsMultiTraceTypes(_Handel)) cboTraceType.SelectedIndex = 0;

            // Update the display of trace type in UI to the user
            if (!_Handel.Board.SupportedTraceTypes.Contains(cboTraceType.Text))
            {
                // Assumes the board lists at least one supported trace type. With an empty list,
                // selecting index 0 throws.
                cboTraceType.SelectedIndex = 0;
                cboTraceType.Text = cboTraceType.SelectedItem.ToString();
            }

            // Show the right trace count acq input depending on what board is used
            txtTraceWait.Visible = _Handel.Board.SupportsTraceWait;
            // Exactly one of the two inputs is visible: the sampling interval for boards that
            // support trace wait, and the sample count for all others.
            acqTraceCount.Visible = !_Handel.Board.SupportsTraceWait;
        }

        protected override void GetData()
        {
            DoTraceRun();
            GetTraceData();
        }

        protected void DoTraceRun()
        {
            if (!cmdGetTrace.Enabled || !_Handel.Ready)
                return;

            string tempStr = cmdGetTrace.Text;
            cmdGetTrace.Enabled = false;
            cmdGetTrace.Text = "Running...";

            // If the wait text is not numeric, value stays 0, and 0 is passed as the requested
            // interval.
            double value = 0;

            try
            {
                if (_Handel.Board.SupportsTraceWait)
                {
                    // Get the value of the trace wait (sampling interval) and run the trace
                    if (SysUtilities.IsNumeric(txtTraceWait.Text))
                        value = Convert.ToDouble(txtTraceWait.Text);
                    // value is passed by reference and carries back the interval the board
                    // actually used. That value is shown in the input and used as the X step.
                    _Handel.DoTraceWaitRun(GetTraceType(), ref value);

                    // Display the sampling interval as obtained from TraceWait
                    txtTraceWait.Text = value.ToString();
                    spcADC.XAxisInc = value;
                }
                else
                {
                    // Get the requested number of trace samples
                    value = acqTraceCount.NewValue;
                    // Also passed by reference. The count the board actually used is written back
                    // to the input.
                    _Handel.DoTraceCountRun(GetTraceType(), ref value);

                    // Update the UI to display how many samples were taken to the user
                    acqTraceCount.AcquisitionValue = value;

                    double decimation = 1;
                    if (_Handel.Board.SupportsScopeDecimation)
                        decimation = _Handel.GetAcquisitionValue("adc_trace_decimation");

                    // The X step is the period of the effective sample rate. For example,
                    // clock_speed 100 with decimation 4 gives 25, so XAxisInc is 0.04.
                    double clockSpeed = _Handel.GetAcquisitionValue("clock_speed") / decimation;

                    spcADC.XAxisInc = 1 / clockSpeed;
                }

                // Sets the Y-axis label format to match the units NormalizeSpectrum will produce
                // for this board.
                UpdateYAxisInc();
            }
            catch (HandelException ex)
            {
                // Only HandelException is handled here; other exceptions propagate to the caller.
                // In both cases the finally block restores the button text.
                OnHandelException(ex);
            }
            finally
            {
                cmdGetTrace.Text = tempStr;
            }
        }

        private enum TraceUnits
        {
            ADC,        // Values are expressed in raw ADC counts
            Normalized, // Values are scaled to a floating point range
        };

        /// <summary>
        /// falconxn is the only board that plots normalized values; every other board plots raw
        /// counts.
        /// </summary>
        private static TraceUnits PreferredTraceUnits(BoardType type)
        {
            // Only falconxn plots normalized values. Every other board plots raw counts.
            if (type == BoardType.falconxn)
                return TraceUnits.Normalized;

            // Default to raw counts
            return TraceUnits.ADC;
        }

        /// <summary>
        /// In ADC units the counts are copied into doubles unchanged. In normalized units each
        /// count i maps to i/32768 - 1, so 0 gives -1, 32768 gives 0 and 49152 gives 0.5.
        /// </summary>
        private double[] NormalizeSpectrum(uint[] data)
        {
            TraceUnits units = PreferredTraceUnits(_Handel.Board.Type);

            switch (units)
            {
                case TraceUnits.ADC:
                    {
                        double[] renormalized = new double[data.Length];
                        data.CopyTo(renormalized, 0);

                        return renormalized;
                    }
                case TraceUnits.Normalized:
                    {
                        return data.Select(i => (i / 32768.0) - 1).ToArray();
                    }
                default:
                    throw new NotImplementedException("Unexpected units type: " + units);
            }
            
        }

        private void UpdateYAxisInc()
        {
            TraceUnits units = PreferredTraceUnits(_Handel.Board.Type);

            switch (units)
            {
                case TraceUnits.ADC:
                    // F0 shows whole numbers, matching raw counts. g5 shows up to five significant
                    // digits, matching the fractional normalized values.
                    this.spcADC.YAxisLabelFormat = "F0";
                    break;
                case TraceUnits.Normalized:
                    this.spcADC.YAxisLabelFormat = "g5";
                    break;
                default:
                    throw new NotImplementedException("Unexpected units type: " + units);
            }
        }

        protected void GetTraceData()
        {
            if (!cmdGetTrace.Enabled || !_Handel.Ready)
                return;

            string tempStr = cmdGetTrace.Text;
            cmdGetTrace.Enabled = false;
            cmdGetTrace.Text = "Reading...";

            try
            {
                uint[] data = _Handel.GetTraceData();
                // A null result leaves the current plot unchanged.
                if (data == null)
                    return;

                double[] normalized = NormalizeSpectrum(data);
                spcADC.SetSpectrum(normalized);
            }
            catch (HandelException ex)
            {
                if (ex.ErrorCode == HandelError.QUARONIX_TIMEOUT)
                {
                    // A timeout is logged as a warning with the requested count, and no error
                    // dialog is shown. The finally block still restores the button text.
                    log.Warnf("Timed out reading {0} oscilloscope points", acqTraceCount.Text);
                    return;
                }

                // if there is another error, do the error dialog steps.
                OnHandelException(ex);
            }
            finally
            {
                cmdGetTrace.Text = tempStr;
            }
        }

        protected override void _Handel_ChannelUpdated(object sender, EventArgs e)
        {
            // Skips the refresh when the handle is not ready or the parent container is hidden.
            if (!_Handel.Ready || !Parent.Visible)
                return;

            GetData();
        }

        public override void OptionsSave(string formName)
        {
            SysUtilities.RegStrWrite(formName, "txtTraceWait.Text", txtTraceWait.Text);
            // The count is stored under the key name txtTraceCount.Text, which OptionsGet reads
            // back, so the two key names must change together.
            SysUtilities.RegStrWrite(formName, "txtTraceCount.Text", acqTraceCount.Text); // save acq input value
            SysUtilities.RegStrWrite(formName, "cboTraceType.Text", cboTraceType.Text); // save selected trace type based on board
        }

        public override void OptionsGet(string formName)
        {
            string result = String.Empty;

            // get last used trace wait value
            result = SysUtilities.RegStrRead(formName, "txtTraceWait.Text");
            if (result.Length != 0)
                txtTraceWait.Text = result;

            // get last used trace count value and apply it to the acq input
            result = SysUtilities.RegStrRead(formName, "txtTraceCount.Text");
            // Goes through SetTraceCount, so a stored value outside the list range is replaced by
            // the minimum count.
            if (result.Length != 0 && SysUtilities.IsNumeric(result))
                SetTraceCount(Int32.Parse(result));

            // get last used trace type based on what board was last used
            result = SysUtilities.RegStrRead(formName, "cboTraceType.Text");
            // A restored trace type is applied only if the board supports multiple types and still
            // lists that type.
            if (result.Length != 0 && _Handel.Board.SupportsMultiTracetypes)
                if (_Handel.Board.SupportedTraceTypes.Contains(result))
                    cboTraceType.Text = result;
        }

        public override UISpectrum Spectrum
        {
            get { return spcADC; }
        }

        public override string FileSuffix
        {
            get { return "adc"; }
        }

        public override string FileDescription
        {
            get { return "Trace"; }
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container when disposing explicitly, then lets the base class
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It also wires the combo box, Enter-key and button click handlers, so
        /// they are live as soon as the constructor returns. The initial Y caption and F0 format
        /// match raw ADC counts until the first run updates them.
        /// </summary>
        private void InitializeComponent() {
            this.groupBoxTraceWait = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTraceType = new System.Windows.Forms.Label();
            this.cboTraceType = new System.Windows.Forms.ComboBox();
            this.txtTraceWait = new QUARONIX.UI.AcquisitionInput();
            this.acqTraceCount = new QUARONIX.UI.AcquisitionInput();
            this.cmdGetTrace = new System.Windows.Forms.Button();
            this.spcADC = new QUARONIX.UI.UISpectrum();
            this.groupBoxTraceWait.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTraceWait
            // 
            this.groupBoxTraceWait.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxTraceWait.Controls.Add(this.flowLayoutPanel1);
            this.groupBoxTraceWait.Location = new System.Drawing.Point(150, 10);
            this.groupBoxTraceWait.Name = "groupBoxTraceWait";
            this.groupBoxTraceWait.Size = new System.Drawing.Size(229, 95);
            this.groupBoxTraceWait.TabIndex = 16;
            this.groupBoxTraceWait.TabStop = false;
            this.groupBoxTraceWait.Text = "Options";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.lblTraceType);
            this.flowLayoutPanel1.Controls.Add(this.cboTraceType);
            this.flowLayoutPanel1.Controls.Add(this.txtTraceWait);
            this.flowLayoutPanel1.Controls.Add(this.acqTraceCount);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.flowLayoutPanel1.MaximumSize = new System.Drawing.Size(300, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(223, 76);
            this.flowLayoutPanel1.TabIndex = 15;
            // 
            // lblTraceType
            // 
            this.lblTraceType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTraceType.AutoSize = true;
            this.lblTraceType.Location = new System.Drawing.Point(3, 10);
            this.lblTraceType.Margin = new System.Windows.Forms.Padding(0);
            this.lblTraceType.Name = "lblTraceType";
            this.lblTraceType.Size = new System.Drawing.Size(61, 14);
            this.lblTraceType.TabIndex = 15;
            this.lblTraceType.Text = "Trace Type";
            this.lblTraceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboTraceType
            // 
            this.cboTraceType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cboTraceType.FormattingEnabled = true;
            this.cboTraceType.Location = new System.Drawing.Point(67, 6);
            this.cboTraceType.Name = "cboTraceType";
            this.cboTraceType.Size = new System.Drawing.Size(150, 22);
            this.cboTraceType.TabIndex = 14;
            this.cboTraceType.SelectedIndexChanged += new System.EventHandler(this.cboTraceType_SelectedIndexChanged);
            // 
            // txtTraceWait
            // 
            this.txtTraceWait.AcquisitionFormatString = "{0:g}";
            this.txtTraceWait.AcquisitionInputLeft = 105;
            this.txtTraceWait.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.txtTraceWait.AcquisitionInputWidth = 60;
            this.txtTraceWait.AcquisitionName = "Sampling Interval";
            this.txtTraceWait.AcquisitionTag = null;
            this.txtTraceWait.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.txtTraceWait.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtTraceWait.AutoSize = true;
            this.txtTraceWait.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.txtTraceWait.BackColor = System.Drawing.Color.Transparent;
            this.txtTraceWait.ComboBoxDisableInsert = false;
            this.txtTraceWait.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTraceWait.Location = new System.Drawing.Point(3, 31);
            this.txtTraceWait.Margin = new System.Windows.Forms.Padding(0);
            this.txtTraceWait.Name = "txtTraceWait";
            this.txtTraceWait.Size = new System.Drawing.Size(184, 20);
            this.txtTraceWait.TabIndex = 16;
            this.txtTraceWait.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTraceWait.AcqInputPressedEnter += new System.EventHandler(this.txtTraceWait_AcqInputPressedEnter);
            // 
            // acqTraceCount
            // 
            this.acqTraceCount.AcquisitionFormatString = "{0:0}";
            this.acqTraceCount.AcquisitionInputLeft = 105;
            this.acqTraceCount.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqTraceCount.AcquisitionInputWidth = 60;
            this.acqTraceCount.AcquisitionName = "Number of Samples";
            this.acqTraceCount.AcquisitionTag = null;
            this.acqTraceCount.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.Current;
            this.acqTraceCount.AutoSize = true;
            this.acqTraceCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqTraceCount.BackColor = System.Drawing.Color.Transparent;
            this.acqTraceCount.ComboBoxDisableInsert = false;
            this.acqTraceCount.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqTraceCount.Location = new System.Drawing.Point(3, 51);
            this.acqTraceCount.Margin = new System.Windows.Forms.Padding(0);
            this.acqTraceCount.Name = "acqTraceCount";
            this.acqTraceCount.Size = new System.Drawing.Size(212, 22);
            this.acqTraceCount.TabIndex = 14;
            this.acqTraceCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.acqTraceCount.AcqInputPressedEnter += new System.EventHandler(this.txtTraceCount_AcqInputPressedEnter);
            // 
            // cmdGetTrace
            // 
            this.cmdGetTrace.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdGetTrace.Location = new System.Drawing.Point(9, 13);
            this.cmdGetTrace.Name = "cmdGetTrace";
            this.cmdGetTrace.Size = new System.Drawing.Size(70, 32);
            this.cmdGetTrace.TabIndex = 14;
            this.cmdGetTrace.Text = "Get Trace";
            this.cmdGetTrace.UseVisualStyleBackColor = true;
            this.cmdGetTrace.Click += new System.EventHandler(this.cmdGetTrace_Click);
            // 
            // spcADC
            // 
            this.spcADC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spcADC.BackColor = System.Drawing.Color.Transparent;
            this.spcADC.ChannelColors = new System.Drawing.Color[] {
        System.Drawing.Color.Lime};
            this.spcADC.DisableHelpText = false;
            this.spcADC.EnableROIs = false;
            this.spcADC.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spcADC.HideOptionsToolbar = false;
            this.spcADC.Location = new System.Drawing.Point(4, 117);
            this.spcADC.Name = "spcADC";
            this.spcADC.NumberChannels = 1;
            this.spcADC.ShowLegend = false;
            this.spcADC.Size = new System.Drawing.Size(743, 513);
            this.spcADC.TabIndex = 15;
            this.spcADC.UseReferenceAxis = false;
            this.spcADC.XAxisLabelFormat = "g3";
            this.spcADC.XCaption = "Time (us)";
            this.spcADC.YAxisLabelFormat = "F0";
            this.spcADC.YCaption = "ADC (Counts)";
            // 
            // PageADC
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxTraceWait);
            this.Controls.Add(this.cmdGetTrace);
            this.Controls.Add(this.spcADC);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PageADC";
            this.Size = new System.Drawing.Size(750, 640);
            this.groupBoxTraceWait.ResumeLayout(false);
            this.groupBoxTraceWait.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
