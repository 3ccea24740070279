/*
 * Adds trace-trigger and ADC-offset controls to the ADC trace page it inherits from. The
 * constructor builds the controls, sets a default trigger position, hooks the auto-adjust checkbox
 * and starts the spectrum. When the device becomes usable, InitHandelDependentUI fills the
 * trigger-type list from the board, shows the offset group only if the board supports it, and
 * reads the current values back. On each data refresh, pending trigger edits are written first.
 * The _lastTrigger fields hold the last value read from or written to the device, so unchanged
 * settings are never written again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect.Helpers;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.GraphPages
{
    /// <summary>
    /// Channel updates keep trace triggering on the active channel only, and the trigger settings
    /// are reloaded when the active module changes.
    /// </summary>
    public class PageAdcTrigger : PageADC
    {
        /// <summary>
        /// Module index whose trigger options and offset were last loaded; _Handel_ChannelUpdated
        /// compares it with the active module to decide whether to reload.
        /// </summary>
        private int _lastRunModuleIndex;

        /// <summary>
        /// Trigger position last read or written; SetTriggerPosition writes only when the input
        /// differs from it.
        /// </summary>
        private int _lastTriggerPosition;

        /// <summary>
        /// Raw device trigger-type value last read or written, in device encoding and not as a
        /// combo index.
        /// </summary>
        private int _lastTriggerType;

        private IContainer components;

        private Button buttonAdjustOffsets;

        private GroupBox groupBoxStjTrigger;

        private AcquisitionInput acquisitionInputTriggerPosition;

        private ComboBox cboTriggerType;

        private Label lblType;

        private AcquisitionInput acquisitionInputADCOffset;

        private GroupBox groupBoxAdcOffset;

        private AcquisitionInput acqAutoAdjustOffset;

        public PageAdcTrigger(HandelWrap handelWrapRef)
            : base(handelWrapRef)
        {
            InitializeComponent();
            InitUserInterface();
            InitSpectrum();
        }

        private void InitUserInterface()
        {
            // Default position until UpdateTriggerOptions reads the device value.
            acquisitionInputTriggerPosition.AcquisitionValue = 1;
            acqAutoAdjustOffset.AcqInputUpdated += AcqAutoAdjustOffset_AcqInputUpdated;
        }

        protected override void InitControlDisableList()
        {
            _ControlsDisableOnDisconnect.Add(buttonAdjustOffsets);
            _ControlsDisableOnDisconnect.Add(acquisitionInputTriggerPosition);
            _ControlsDisableOnDisconnect.Add(acquisitionInputADCOffset);
            _ControlsDisableOnDisconnect.Add(acqAutoAdjustOffset);
            // Offset adjustment and auto adjust are blocked during a run as well as when
            // disconnected.
            _ControlsDisableOnRunning.Add(buttonAdjustOffsets);
            _ControlsDisableOnRunning.Add(acqAutoAdjustOffset);
            base.InitControlDisableList();
        }

        protected override void _Handel_ChannelUpdated(object sender, EventArgs e)
        {
            if (!_Handel.Ready)
            {
                return;
            }
            // Trigger enable is refreshed before the visibility check so the active channel stays
            // the only triggering one even while the page is hidden.
            SetTriggerEnable();
            if (!Parent.Visible)
            {
                return;
            }
            // Trigger options, offset and a fresh trace are reloaded only when the active module
            // changes; otherwise the current trace data is just fetched again.
            if (_Handel.Channels.ActiveModuleIndex != _lastRunModuleIndex)
            {
                UpdateTriggerOptions();
                UpdateAdcOffest();
                DoTraceRun();
                _lastRunModuleIndex = _Handel.Channels.ActiveModuleIndex;
            }
            GetTraceData();
        }

        private void buttonAdjustOffsets_Click(object sender, EventArgs e)
        {
            // The button label is saved so the finally block can restore it, even if the special
            // run throws.
            string text = buttonAdjustOffsets.Text;
            try
            {
                // The entered offset is passed to the special run in a one-element array, and
                // array[0] after the call is shown back in the input.
                double[] array = new[]
                    {
                        acquisitionInputADCOffset.NewValue
                    };
                buttonAdjustOffsets.Text = "Adjusting...";
                _Handel.DoSpecialRun("adjust_offsets", array);
                acquisitionInputADCOffset.AcquisitionValue = array[0];
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
            finally
            {
                buttonAdjustOffsets.Text = text;
            }
        }

        protected override void InitHandelDependentUI()
        {
            // Returns early so a page disposed before the device is ready does not touch its
            // controls.
            if (IsDisposed)
            {
                return;
            }
            base.InitHandelDependentUI();
            groupBoxAdcOffset.Visible = HandelUdxp.SupportsAdcOffset(_Handel);
            acqAutoAdjustOffset.Visible = _Handel.Board.SupportsAutoAdjustOffset;
            // The list is rebuilt before UpdateTriggerOptions so its index mapping uses the
            // current board's trigger types.
            cboTriggerType.Items.Clear();
            cboTriggerType.Items.AddRange(_Handel.Board.SupportedTraceTriggerTypes);
            SetTriggerEnable();
            UpdateTriggerOptions();
            UpdateAdcOffest();
        }

        protected override void GetData()
        {
            if (!_Handel.Ready || !Visible)
            {
                return;
            }
            // Pending trigger position edits are pushed to the device before new trace data is
            // read.
            SetTriggerPosition();
            base.GetData();
        }

        private void cboTriggerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Handel.Ready || !Visible)
            {
                return;
            }
            // UpdateTriggerOptions sets _lastTriggerType before SelectedIndex, so the event raised
            // by that assignment finds no change here and writes nothing.
            SetTriggerType();
            GetData();
        }

        private void UpdateAdcOffest()
        {
            if (!HandelUdxp.SupportsAdcOffset(_Handel))
            {
                return;
            }
            // The offset is read as the "SETOFFADC" parameter and shown as text, not through an
            // acquisition tag.
            acquisitionInputADCOffset.Text = _Handel.GetParameter("SETOFFADC").ToString();
            if (_Handel.Board.SupportsAutoAdjustOffset)
            {
                acqAutoAdjustOffset.UpdateAcquisitionValue(_Handel);
            }
        }

        private void UpdateTriggerOptions()
        {
            try
            {
                // The position is read through the input's own tag, "trace_trigger_position".
                double value = _Handel.GetAcquisitionValue(acquisitionInputTriggerPosition.AcquisitionTag);
                acquisitionInputTriggerPosition.AcquisitionValue = value;
                _lastTriggerPosition = (int) value;
                value = _Handel.GetAcquisitionValue("trace_trigger_type");
                _lastTriggerType = (int) value;
                // With trace trigger scaling the board holds one bit per type, so the combo index
                // is log2(value) + 1 and a value of 0 maps to index 0; for example 4 gives index
                // 3.
                int comboIndex = (!_Handel.Board.NeedTraceTriggerScaling)
                               ? ((int) value)
                               : ((value > 0)
                                      ? ((int) Math.Log(value, 2) + 1)
                                      : 0);
                // A value with no matching entry, such as one set outside this page, shows as free
                // text instead of picking a wrong item.
                if (comboIndex >= 0 && comboIndex < cboTriggerType.Items.Count)
                {
                    cboTriggerType.SelectedIndex = comboIndex;
                }
                else
                {
                    cboTriggerType.Text = "debug";
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        private void SetTriggerPosition()
        {
            try
            {
                double value = acquisitionInputTriggerPosition.NewValue;
                // Writing only on change avoids a device write and an OnAcquisitionChangesApplied
                // notice on every data refresh.
                if (value != _lastTriggerPosition)
                {
                    // The value goes by ref, and _lastTriggerPosition stores it as it is after the
                    // call, truncated to int.
                    _Handel.SetAcquisitionValue(acquisitionInputTriggerPosition.AcquisitionTag, ref value, _Handel.Board.IsUdxp);
                    OnAcquisitionChangesApplied();
                    _lastTriggerPosition = (int) value;
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        private void SetTriggerType()
        {
            try
            {
                // Maps the combo index to the device value, the reverse of UpdateTriggerOptions:
                // with scaling, index 3 gives 2^(3-1) = 4 and index 0 gives 0.
                double value = (!_Handel.Board.NeedTraceTriggerScaling)
                                 ? cboTriggerType.SelectedIndex
                                 : ((cboTriggerType.SelectedIndex > 0)
                                        ? Math.Pow(2, cboTriggerType.SelectedIndex - 1)
                                        : cboTriggerType.SelectedIndex);
                // SelectedIndex is -1 when nothing is selected, for example while "debug" is
                // shown. That gives a negative value in both branches, and nothing is written.
                bool negative = value < 0;
                if (value != _lastTriggerType && !negative)
                {
                    _Handel.SetAcquisitionValue("trace_trigger_type", ref value, _Handel.Board.IsUdxp);
                    OnAcquisitionChangesApplied();
                    _lastTriggerType = (int) value;
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        private void SetTriggerEnable()
        {
            if (!_Handel.Board.SupportsTraceTriggerEnable)
            {
                return;
            }
            try
            {
                // The caller's ApplyToAll setting is saved and restored after the two writes.
                bool applyToAll = _Handel.ApplyToAll;
                double value = 0.0;
                _Handel.ApplyToAll = true;
                // Writing 0 with ApplyToAll on clears the enable on every channel. The following
                // write of 1 with ApplyToAll off then sets only the current channel.
                _Handel.SetAcquisitionValue("trace_trigger_enable", ref value, false);
                value = 1.0;
                _Handel.ApplyToAll = false;
                _Handel.SetAcquisitionValue("trace_trigger_enable", ref value, false);
                _Handel.ApplyToAll = applyToAll;
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        private void acquisitionInputTriggerPosition_AcqInputPressedEnter(object sender, EventArgs e)
        {
            GetData();
        }

        private void acquisitionInputADCOffset_AcqInputPressedEnter(object sender, EventArgs e)
        {
            // Pressing Enter in the offset input runs the same adjust sequence as the button.
            buttonAdjustOffsets_Click(sender, e);
        }

        private void AcqAutoAdjustOffset_AcqInputUpdated(object sender, EventArgs e)
        {
            // Writes the auto-adjust checkbox to the device only on boards that support it.
            if (_Handel.Board.SupportsAutoAdjustOffset)
            {
                acqAutoAdjustOffset.ApplyAcquisitionChanges(_Handel);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The three SetChildIndex(…, 0) calls each move a control to the front in
        /// turn, so the offset group ends up frontmost, then the trigger group, then cmdGetTrace.
        /// </summary>
        private void InitializeComponent()
        {
            buttonAdjustOffsets = new Button();
            groupBoxStjTrigger = new GroupBox();
            lblType = new Label();
            cboTriggerType = new ComboBox();
            acquisitionInputTriggerPosition = new AcquisitionInput();
            acquisitionInputADCOffset = new AcquisitionInput();
            groupBoxAdcOffset = new GroupBox();
            acqAutoAdjustOffset = new AcquisitionInput();
            groupBoxStjTrigger.SuspendLayout();
            groupBoxAdcOffset.SuspendLayout();
            SuspendLayout();
            // 
            // buttonAdjustOffsets
            // 
            buttonAdjustOffsets.FlatStyle = FlatStyle.System;
            buttonAdjustOffsets.Location = new System.Drawing.Point(11, 42);
            buttonAdjustOffsets.Name = "buttonAdjustOffsets";
            buttonAdjustOffsets.Size = new System.Drawing.Size(70, 32);
            buttonAdjustOffsets.TabIndex = 17;
            buttonAdjustOffsets.Text = "Adjust";
            buttonAdjustOffsets.UseVisualStyleBackColor = true;
            buttonAdjustOffsets.Click += buttonAdjustOffsets_Click;
            // 
            // groupBoxStjTrigger
            // 
            groupBoxStjTrigger.Controls.Add(lblType);
            groupBoxStjTrigger.Controls.Add(cboTriggerType);
            groupBoxStjTrigger.Controls.Add(acquisitionInputTriggerPosition);
            groupBoxStjTrigger.Location = new System.Drawing.Point(415, 10);
            groupBoxStjTrigger.Name = "groupBoxStjTrigger";
            groupBoxStjTrigger.Size = new System.Drawing.Size(207, 71);
            groupBoxStjTrigger.TabIndex = 19;
            groupBoxStjTrigger.TabStop = false;
            groupBoxStjTrigger.Text = "Trigger";
            // 
            // lblType
            // 
            lblType.AutoSize = true;
            lblType.Location = new System.Drawing.Point(12, 21);
            lblType.Name = "lblType";
            lblType.Size = new System.Drawing.Size(30, 14);
            lblType.TabIndex = 5;
            lblType.Text = "Type";
            // 
            // cboTriggerType
            // 
            cboTriggerType.FlatStyle = FlatStyle.System;
            cboTriggerType.FormattingEnabled = true;
            cboTriggerType.Location = new System.Drawing.Point(48, 18);
            cboTriggerType.Name = "cboTriggerType";
            cboTriggerType.Size = new System.Drawing.Size(153, 22);
            cboTriggerType.TabIndex = 4;
            cboTriggerType.SelectedIndexChanged += cboTriggerType_SelectedIndexChanged;
            // 
            // acquisitionInputTriggerPosition
            // 
            acquisitionInputTriggerPosition.AcquisitionFormatString = "{0:0}";
            acquisitionInputTriggerPosition.AcquisitionInputLeft = 100;
            acquisitionInputTriggerPosition.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.UpDown;
            acquisitionInputTriggerPosition.AcquisitionInputWidth = 60;
            acquisitionInputTriggerPosition.AcquisitionName = "Position (0 - 255)";
            acquisitionInputTriggerPosition.AcquisitionTag = "trace_trigger_position";
            acquisitionInputTriggerPosition.AcquisitionUnit = AcquisitionInput.QuaronixUnit.None;
            acquisitionInputTriggerPosition.BackColor = System.Drawing.Color.Transparent;
            acquisitionInputTriggerPosition.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                                                                           ((byte) (0)));
            acquisitionInputTriggerPosition.Location = new System.Drawing.Point(12, 42);
            acquisitionInputTriggerPosition.Margin = new Padding(0);
            acquisitionInputTriggerPosition.Name = "acquisitionInputTriggerPosition";
            acquisitionInputTriggerPosition.Size = new System.Drawing.Size(169, 25);
            acquisitionInputTriggerPosition.TabIndex = 3;
            acquisitionInputTriggerPosition.TextAlign = HorizontalAlignment.Center;
            acquisitionInputTriggerPosition.AcqInputPressedEnter += acquisitionInputTriggerPosition_AcqInputPressedEnter;
            // 
            // acquisitionInputADCOffset
            // 
            acquisitionInputADCOffset.AcquisitionFormatString = "{0:0}";
            acquisitionInputADCOffset.AcquisitionInputLeft = 10;
            acquisitionInputADCOffset.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.UpDown;
            acquisitionInputADCOffset.AcquisitionInputWidth = 60;
            acquisitionInputADCOffset.AcquisitionName = "";
            acquisitionInputADCOffset.AcquisitionTag = "";
            acquisitionInputADCOffset.AcquisitionUnit = AcquisitionInput.QuaronixUnit.None;
            acquisitionInputADCOffset.BackColor = System.Drawing.Color.Transparent;
            acquisitionInputADCOffset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                                                                     ((byte) (0)));
            acquisitionInputADCOffset.Location = new System.Drawing.Point(3, 16);
            acquisitionInputADCOffset.Margin = new Padding(0);
            acquisitionInputADCOffset.Name = "acquisitionInputADCOffset";
            acquisitionInputADCOffset.Size = new System.Drawing.Size(78, 25);
            acquisitionInputADCOffset.TabIndex = 20;
            acquisitionInputADCOffset.TextAlign = HorizontalAlignment.Center;
            acquisitionInputADCOffset.AcqInputPressedEnter += acquisitionInputADCOffset_AcqInputPressedEnter;
            // 
            // groupBoxAdcOffset
            // 
            groupBoxAdcOffset.Controls.Add(acqAutoAdjustOffset);
            groupBoxAdcOffset.Controls.Add(acquisitionInputADCOffset);
            groupBoxAdcOffset.Controls.Add(buttonAdjustOffsets);
            groupBoxAdcOffset.Location = new System.Drawing.Point(637, 10);
            groupBoxAdcOffset.Name = "groupBoxAdcOffset";
            groupBoxAdcOffset.Size = new System.Drawing.Size(100, 101);
            groupBoxAdcOffset.TabIndex = 21;
            groupBoxAdcOffset.TabStop = false;
            groupBoxAdcOffset.Text = "ADC Offset";
            // 
            // acqAutoAdjustOffset
            // 
            acqAutoAdjustOffset.AcquisitionFormatString = "{0:g}";
            acqAutoAdjustOffset.AcquisitionInputLeft = 0;
            acqAutoAdjustOffset.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.CheckBox;
            acqAutoAdjustOffset.AcquisitionInputWidth = 85;
            acqAutoAdjustOffset.AcquisitionName = "Auto Adjust";
            acqAutoAdjustOffset.AcquisitionTag = "auto_adjust_offset";
            acqAutoAdjustOffset.AcquisitionUnit = AcquisitionInput.QuaronixUnit.None;
            acqAutoAdjustOffset.AutoSize = true;
            acqAutoAdjustOffset.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            acqAutoAdjustOffset.BackColor = System.Drawing.Color.Transparent;
            acqAutoAdjustOffset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            acqAutoAdjustOffset.Location = new System.Drawing.Point(11, 75);
            acqAutoAdjustOffset.Margin = new Padding(0);
            acqAutoAdjustOffset.Name = "acqAutoAdjustOffset";
            acqAutoAdjustOffset.Size = new System.Drawing.Size(88, 23);
            acqAutoAdjustOffset.TabIndex = 21;
            acqAutoAdjustOffset.TextAlign = HorizontalAlignment.Center;
            // 
            // PageAdcTrigger
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxAdcOffset);
            Controls.Add(groupBoxStjTrigger);
            Name = "PageAdcTrigger";
            Size = new System.Drawing.Size(780, 640);
            Controls.SetChildIndex(cmdGetTrace, 0);
            Controls.SetChildIndex(groupBoxStjTrigger, 0);
            Controls.SetChildIndex(groupBoxAdcOffset, 0);
            groupBoxStjTrigger.ResumeLayout(false);
            groupBoxStjTrigger.PerformLayout();
            groupBoxAdcOffset.ResumeLayout(false);
            groupBoxAdcOffset.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
