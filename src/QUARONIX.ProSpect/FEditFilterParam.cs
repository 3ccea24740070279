/*
 * Edits a board's filter parameters through a HandelWrap handle. The constructor sets
 * board-specific tags and read-only states, then registers the inputs with an AcquisitionControls
 * collection that reports edits and Enter presses. On Load, UpdateFilterParameter fetches the
 * filter parameter structure, retargets the decimation-dependent tags, has each input read its
 * value from the handle, and fills the labels and checkboxes. Apply, OK and Enter all go through
 * ApplyChanges, which writes edited inputs, removes or rewrites offsets whose default box is
 * checked, runs the board-level apply, reloads, and raises Updated. The handle's value-updated
 * event keeps the gap input and the peak sample panel in step with values it reports.
 */
using System;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect.Helpers;
using QUARONIX.UI;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// Fixed dialog built around one handle passed to the constructor; callers can subscribe to
    /// Updated to learn when an apply has reached the board.
    /// </summary>
    public class FEditFilterParam : Form
    {
        /// <summary>
        /// Source of every read, write and remove, and of the board capability flags; subscribed to
        /// from the constructor until Dispose.
        /// </summary>
        private QUARONIX.Components.HandelWrap _handel;
        /// <summary>
        /// Snapshot from the last GetFilterParameters; its Decimation selects the offset tags and
        /// its offsets are what a checked default box restores.
        /// </summary>
        private QUARONIX.Components.HandelWrap.FilterParams _filterparams;
        /// <summary>
        /// Its enumeration supplies the inputs refreshed in UpdateFilterParameter, and its updated
        /// and remove lists drive ApplyChanges.
        /// </summary>
        private AcquisitionControls _ColAcqControls;
        private System.ComponentModel.IContainer components;
        private Button cmdCancel;
        private Button cmdOK;
        private Button cmdApply;
        private GroupBox gbxEnergyFilter;
        private AcquisitionInput acqEnergyGapMin;
        private AcquisitionInput acqEnergyPeaking;
        private AcquisitionInput acqEnergyGap;
        private GroupBox gbxPileup;
        private Label lblDecimationPileUp;
        private CheckBox chkUseDefaultPileUp;
        private GroupBox gbxPeakCapture;
        private Label lblDecimationPeakSamp;
        private CheckBox chkUseDefaultPeakSamp;
        private GroupBox gbxFastTrigger;
        private AcquisitionInput acqTriggerMaxWidth;
        private AcquisitionInput acqTriggerGap;
        private AcquisitionInput acqTriggerPeaking;
        private AcquisitionInput acqPeakSampleOffset;
        private AcquisitionInput acqPileupInterval;
        private AcquisitionInput acqPeakMode;
        private FlowLayoutPanel flowLayoutPeakSample;
        private GroupBox gbxBaseline;
        private AcquisitionInput acqBaselineGap;
        private AcquisitionInput acqBaselinePeaking;
        private FlowLayoutPanel flowLayoutPanelForm;
        private Panel panelButtons;
        private FlowLayoutPanel flowLayoutPanelEnergyFilter;
        private Label lblPeakSamplePanel;
        private FlowLayoutPanel flowLayoutPileup;

        #region Constructor, Destructor

        /// <summary>
        /// Raised at the end of ApplyChanges, only on the path where the handle was ready and the
        /// reload ran.
        /// </summary>
        public event EventHandler Updated;

        public FEditFilterParam(QUARONIX.Components.HandelWrap handelWrap)
        {
            InitializeComponent();
            FormClosing += new FormClosingEventHandler(SysUtilities.FormClose);
            Load += new EventHandler(SysUtilities.FormLoad);

            // Setup Acquisition controls
            acqEnergyPeaking.AcquisitionReadOnly = true;
            // The peak mode handlers treat any value above zero as enabling the peak sample panel,
            // so the second entry is the one that enables it.
            acqPeakMode.AcquisitionComboBoxItems = new string[2] { "Peak Sensing", "Peak Sampling" };

            //evaluate Minimum Gap Time supports of preamp and DXP
            acqEnergyGap.AcquisitionTag = handelWrap.Board.AcquisitionNameGapTime;
            acqEnergyGap.AcquisitionName = handelWrap.Board.AcquisitionPrettyNameGapTime;
            // When the board supports a minimum gap time the actual gap becomes read-only and the
            // minimum gap input is shown instead, so only one of the two is editable.
            acqEnergyGap.AcquisitionReadOnly = handelWrap.Board.SupportsMinimumGapTime;
            acqEnergyGapMin.Visible = handelWrap.Board.SupportsMinimumGapTime;

            // The baseline inputs are filled from _filterparams in UpdateFilterParamDisplay rather
            // than read through a tag, so they stay display-only.
            acqBaselineGap.AcquisitionReadOnly = true;
            acqBaselinePeaking.AcquisitionReadOnly = true;

            // This repeats the tag assignment above and must stay in line with it.
            acqEnergyGap.AcquisitionTag = handelWrap.Board.AcquisitionNameGapTime;
            // These board-supplied names replace the tags set in InitializeComponent, so the
            // board's naming wins for these inputs.
            acqTriggerMaxWidth.AcquisitionTag = handelWrap.Board.AcquisitionNameMaxWidth;
            acqTriggerPeaking.AcquisitionTag = handelWrap.Board.AcquisitionNameTriggerPeakingTime;

            _ColAcqControls = new AcquisitionControls(this);
            _ColAcqControls.AcqInputPressedEnter += new EventHandler(_ColAcqControls_AcqInputPressedEnter);
            _ColAcqControls.AcqInputUpdated += new EventHandler(_ColAcqControls_AcqInputUpdated);

            _handel = handelWrap;
            // Kept until Dispose, where the same handler is detached.
            _handel.AcquisitionValueUpdated += new System.EventHandler<QUARONIX.Components.HandelAcqValEventArgs>(_handel_AcquisitionValueUpdated);

            // This handler is added after SysUtilities.FormLoad, so it runs second on Load.
            Load += new EventHandler(FEditFilterParam_Load);

        }

        /// <summary>
        /// Removing a newly built delegate works because delegates with the same target and method
        /// compare equal, so the handle stops calling into the disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            if (disposing && _handel != null)
                _handel.AcquisitionValueUpdated -= new System.EventHandler<QUARONIX.Components.HandelAcqValEventArgs>(_handel_AcquisitionValueUpdated);

            base.Dispose(disposing);
        }

        #endregion Constructor, Destructor

        #region public methods

        /// <summary>
        /// Reloads the filter parameters and refreshes all acquisition controls
        /// </summary>
        public void UpdateFilterParameter()
        {
            // Fetched first because UpdateAcquisitionTags and UpdateFilterParamDisplay both read
            // from this snapshot.
            _filterparams = _handel.GetFilterParameters();

            // Tags are set before the loop below; otherwise the pileup and peak sample controls
            // would query names from the previous decimation.
            UpdateAcquisitionTags();

            foreach (AcquisitionInput acq in _ColAcqControls)
                acq.UpdateAcquisitionValue(_handel);

            // Update Scalar Information
            UpdateFilterParamDisplay();
        }
        #endregion public methods

        #region private methods

        /// <summary>
        /// Enables the OK and Apply buttons after an input has changed
        /// </summary>
        private void _ColAcqControls_AcqInputUpdated(object sender, EventArgs e)
        {
            // Any edit re-arms OK and Apply and turns the Close label set by an earlier apply back
            // into Cancel.
            cmdOK.Enabled = true;
            cmdApply.Enabled = true;
            this.cmdCancel.Text = "Cancel";
        }


        private void OnUpdated()
        {
            // With no subscribers the event field is null, so the check avoids a null invocation.
            if (Updated != null)
                Updated(this, new EventArgs());
        }


        /// <summary>
        /// Apply changes to the controls and reload parameter values
        /// </summary>
        private void ApplyChanges()
        {
            //Disable the button
            cmdApply.Enabled = false;
            // Both buttons stay disabled until the next edit or default-box change, and the cancel
            // button now reads Close because values have been written.
            cmdOK.Enabled = false;
            this.cmdCancel.Text = "Close";

            // A checked default box queues its offset input for removal on every apply, not only
            // when the box was just changed.
            if (chkUseDefaultPeakSamp.Checked)
                _ColAcqControls.AddToRemoveList(this.acqPeakSampleOffset);

            if (chkUseDefaultPileUp.Checked)
                _ColAcqControls.AddToRemoveList(this.acqPileupInterval);

            // The remove list is filled before this check, so when the handle is not ready both
            // pending updates and pending removes stay queued for the next apply.
            if (!_handel.Ready)
                return;

            //apply updates
            foreach (AcquisitionInput acq in _ColAcqControls.UpdatedAcqControls)
                acq.ApplyAcquisitionChanges(_handel);
            // Changed flags are cleared before removes are processed, so a control in both lists
            // is first written and then removed or rewritten.
            _ColAcqControls.ClearChanged(true);

            //apply removes if applicablbe
            foreach (AcquisitionInput acq in _ColAcqControls.RemoveAcqControls)
            {
                // When the board has no default offsets, a checked "use default" box instead
                // writes the control's value, which was reset to the current filter value when the
                // box was checked.
                if (_handel.Board.SupportsDefaultOffsets) _handel.RemoveAcquisitionValue(acq.AcquisitionTag.ToString());
                else acq.ApplyAcquisitionChanges(_handel); // apply channel value instead of removing.
            }
            // Emptying the remove list keeps the next apply from removing or rewriting the same
            // offsets again.
            _ColAcqControls.ClearRemoved();

            // Board-level apply runs only after every individual write or remove, then the filter
            // parameters are re-read so the display shows what the hardware accepted.
            _handel.BoardOperationApply();
            // The reload can change Decimation, which retargets the offset tags before the inputs
            // read their new values.
            UpdateFilterParameter();

            OnUpdated();
        }

        /// <summary>
        /// Manually attempts to perform an update of the Acquisition Controls that are dependent on the FilterParams
        /// </summary>
        private void UpdateAcquisitionTags()
        {
            // These tags depend on the current decimation, so they must be refreshed after each
            // GetFilterParameters and before the controls read their values from the handle.
            acqPileupInterval.AcquisitionTag = _handel.Board.AcqusitionNamePeakIntOffset(_filterparams.Decimation);
            // Both offsets take their names from the same decimation, so after a reload they
            // always point at the names for the current decimation.
            acqPeakSampleOffset.AcquisitionTag = _handel.Board.AcqusitionNamePeakSamOffset(_filterparams.Decimation);
        }

        /// <summary>
        /// Updates the filter param inputs with the vlalues stored in the filter param structure
        /// </summary>
        private void UpdateFilterParamDisplay()
        {
            // For example, Decimation 4 and ClockTick 0.05 give "Decimation 4 tick 0.050 us",
            // shown on both labels.
            string decimationtext = string.Format("Decimation {0} tick {1:0.000} us", _filterparams.Decimation, _filterparams.ClockTick);
            this.lblDecimationPeakSamp.Text = decimationtext;
            this.lblDecimationPileUp.Text = decimationtext;

            acqBaselinePeaking.AcquisitionValue = _filterparams.BaselinePeaking;
            acqBaselineGap.AcquisitionValue = _filterparams.BaselineGap;

            //fix peakmode if not initialized
            if (!_filterparams.EnablePeakMode)
            {
                // When peak mode is unsupported, the combo is set to 1 and the sample panel is
                // enabled; the next lines then disable the combo, leaving it fixed on that value.
                acqPeakMode.AcquisitionValue = 1;
                flowLayoutPeakSample.Enabled = true;
            }

            //hide unsupported options
            gbxBaseline.Visible = _filterparams.EnableBaselineFilter;
            acqPeakMode.Enabled = _filterparams.EnablePeakMode;

            acqPileupInterval.AcquisitionValue = _filterparams.PeakIntOffset;
            acqPeakSampleOffset.AcquisitionValue = _filterparams.PeakSamOffset;

            //update default checkbox states - no valid use to mirror values for preamp or dxp4
            if (_handel.Board.SupportsDefaultOffsets)
            {
                // An offset the handle did not find is shown as using the default: the box is
                // checked and the input disabled, and a found value clears the box and enables the
                // input.
                chkUseDefaultPeakSamp.Checked = !acqPeakSampleOffset.Found;
                acqPeakSampleOffset.Enabled = acqPeakSampleOffset.Found;

                chkUseDefaultPileUp.Checked = !acqPileupInterval.Found;
                acqPileupInterval.Enabled = acqPileupInterval.Found;
            }
        }

        private void FEditFilterParam_Load(object sender, System.EventArgs e)
        {
            // The first load fills every input before the default boxes are hidden on boards that
            // do not support them.
            UpdateFilterParameter();

            // Boards without default offsets cannot remove a value, so the checkboxes are hidden
            // after the first load.
            if (!_handel.Board.SupportsDefaultOffsets)
            {
                // Without SysUtilities hiding them, these boxes would stay visible even though
                // ApplyChanges only rewrites the value on such boards.
                chkUseDefaultPeakSamp.Visible = false;
                chkUseDefaultPileUp.Visible = false;
            }
        }

        #endregion private methods

        #region private event handlers

        /// <summary>
        /// Enter pressed in an input. Dialog values from controls are applied to data.
        /// </summary>
        private void _ColAcqControls_AcqInputPressedEnter(object sender, EventArgs e)
        {
            // Enter in any registered input applies at once, the same as pressing Apply.
            ApplyChanges();
        }

        private void cmdApply_Click(object sender, System.EventArgs e)
        {
            // Same path as Enter and OK, so the three stay consistent.
            ApplyChanges();
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            // Close runs even if ApplyChanges returned early because the handle was not ready.
            ApplyChanges();
            // The dialog closes after ApplyChanges returns, whether or not ApplyChanges wrote
            // anything to the handle.
            this.Close();
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Closing writes nothing; values already sent by an earlier Apply stay on the handle.
            this.Close();
        }

        private void chkUseDefaultPeakSamp_CheckedChanged(object sender, EventArgs e)
        {
            // This guard skips the work when the state already matches, as when
            // UpdateFilterParamDisplay sets Checked programmatically, so a reload does not enable
            // OK and Apply.
            if (acqPeakSampleOffset.Enabled == !chkUseDefaultPeakSamp.Checked) return;
            acqPeakSampleOffset.Enabled = !chkUseDefaultPeakSamp.Checked;
            // Checking the box puts back the offset from the last read, so a typed value is not
            // what gets written on boards without default offsets.
            if (chkUseDefaultPeakSamp.Checked)
                acqPeakSampleOffset.AcquisitionValue = _filterparams.PeakSamOffset;

            cmdOK.Enabled = true;
            cmdApply.Enabled = true;
        }

        private void chkUseDefaultPileUp_CheckedChanged(object sender, EventArgs e)
        {
            // Same logic as the peak sample box, applied to the pileup interval input and its
            // offset.
            if (acqPileupInterval.Enabled == !chkUseDefaultPileUp.Checked) return;
            acqPileupInterval.Enabled = !chkUseDefaultPileUp.Checked;
            if (chkUseDefaultPileUp.Checked)
                acqPileupInterval.AcquisitionValue = _filterparams.PeakIntOffset;

            cmdOK.Enabled = true;
            cmdApply.Enabled = true;
        }

        /// <summary>
        /// Names are compared with the literal tags set in InitializeComponent; for peak_mode, a
        /// reported value of 1 enables the sample panel and 0 disables it.
        /// </summary>
        private void _handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
        {
            // A change of minimum gap time can alter the actual gap, so that input is re-read from
            // the handle.
            if (e.AcquisitionName == "minimum_gap_time") acqEnergyGap.UpdateAcquisitionValue(_handel);
            else if (e.AcquisitionName == "peak_mode") flowLayoutPeakSample.Enabled = e.AcquisitionValue > 0;
        }

        /// <summary>
        /// Wired only to acqPeakMode in InitializeComponent, so the panel follows the combo before
        /// anything is applied.
        /// </summary>
        private void acquisitionInputPeakMode_AcqInputUpdated(object sender, EventArgs e)
        {
            // Peak sampling controls are only meaningful for a nonzero mode, and this follows the
            // unapplied combo selection.
            flowLayoutPeakSample.Enabled = acqPeakMode.NewValue > 0;
        }
        #endregion private event handlers

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out nested top-down flow panels so the group boxes stack and auto-size; OK and
        /// Apply start disabled, and the offset inputs get their tags later from
        /// UpdateAcquisitionTags.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdApply = new System.Windows.Forms.Button();
            this.gbxEnergyFilter = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanelEnergyFilter = new System.Windows.Forms.FlowLayoutPanel();
            this.gbxPileup = new System.Windows.Forms.GroupBox();
            this.flowLayoutPileup = new System.Windows.Forms.FlowLayoutPanel();
            this.chkUseDefaultPileUp = new System.Windows.Forms.CheckBox();
            this.lblDecimationPileUp = new System.Windows.Forms.Label();
            this.gbxPeakCapture = new System.Windows.Forms.GroupBox();
            this.flowLayoutPeakSample = new System.Windows.Forms.FlowLayoutPanel();
            this.lblPeakSamplePanel = new System.Windows.Forms.Label();
            this.chkUseDefaultPeakSamp = new System.Windows.Forms.CheckBox();
            this.lblDecimationPeakSamp = new System.Windows.Forms.Label();
            this.gbxFastTrigger = new System.Windows.Forms.GroupBox();
            this.gbxBaseline = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanelForm = new System.Windows.Forms.FlowLayoutPanel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.acqEnergyPeaking = new QUARONIX.UI.AcquisitionInput();
            this.acqEnergyGapMin = new QUARONIX.UI.AcquisitionInput();
            this.acqEnergyGap = new QUARONIX.UI.AcquisitionInput();
            this.acqPileupInterval = new QUARONIX.UI.AcquisitionInput();
            this.acqPeakSampleOffset = new QUARONIX.UI.AcquisitionInput();
            this.acqPeakMode = new QUARONIX.UI.AcquisitionInput();
            this.acqTriggerMaxWidth = new QUARONIX.UI.AcquisitionInput();
            this.acqTriggerGap = new QUARONIX.UI.AcquisitionInput();
            this.acqTriggerPeaking = new QUARONIX.UI.AcquisitionInput();
            this.acqBaselineGap = new QUARONIX.UI.AcquisitionInput();
            this.acqBaselinePeaking = new QUARONIX.UI.AcquisitionInput();
            this.gbxEnergyFilter.SuspendLayout();
            this.flowLayoutPanelEnergyFilter.SuspendLayout();
            this.gbxPileup.SuspendLayout();
            this.flowLayoutPileup.SuspendLayout();
            this.gbxPeakCapture.SuspendLayout();
            this.flowLayoutPeakSample.SuspendLayout();
            this.gbxFastTrigger.SuspendLayout();
            this.gbxBaseline.SuspendLayout();
            this.flowLayoutPanelForm.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdCancel.Location = new System.Drawing.Point(154, 12);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(70, 32);
            this.cmdCancel.TabIndex = 13;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdOK.Enabled = false;
            this.cmdOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdOK.Location = new System.Drawing.Point(78, 12);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(70, 32);
            this.cmdOK.TabIndex = 12;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdApply
            // 
            this.cmdApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdApply.Enabled = false;
            this.cmdApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdApply.Location = new System.Drawing.Point(4, 12);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(70, 32);
            this.cmdApply.TabIndex = 11;
            this.cmdApply.Text = "Apply";
            this.cmdApply.UseVisualStyleBackColor = true;
            this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
            // 
            // gbxEnergyFilter
            // 
            this.gbxEnergyFilter.AutoSize = true;
            this.gbxEnergyFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbxEnergyFilter.Controls.Add(this.flowLayoutPanelEnergyFilter);
            this.gbxEnergyFilter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxEnergyFilter.Location = new System.Drawing.Point(3, 8);
            this.gbxEnergyFilter.Name = "gbxEnergyFilter";
            this.gbxEnergyFilter.Size = new System.Drawing.Size(228, 107);
            this.gbxEnergyFilter.TabIndex = 14;
            this.gbxEnergyFilter.TabStop = false;
            this.gbxEnergyFilter.Text = "Energy Filter";
            // 
            // flowLayoutPanelEnergyFilter
            // 
            this.flowLayoutPanelEnergyFilter.AutoSize = true;
            this.flowLayoutPanelEnergyFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelEnergyFilter.Controls.Add(this.acqEnergyPeaking);
            this.flowLayoutPanelEnergyFilter.Controls.Add(this.acqEnergyGapMin);
            this.flowLayoutPanelEnergyFilter.Controls.Add(this.acqEnergyGap);
            this.flowLayoutPanelEnergyFilter.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelEnergyFilter.Location = new System.Drawing.Point(3, 16);
            this.flowLayoutPanelEnergyFilter.Name = "flowLayoutPanelEnergyFilter";
            this.flowLayoutPanelEnergyFilter.Padding = new System.Windows.Forms.Padding(5, 5, 2, 5);
            this.flowLayoutPanelEnergyFilter.Size = new System.Drawing.Size(222, 88);
            this.flowLayoutPanelEnergyFilter.TabIndex = 22;
            this.flowLayoutPanelEnergyFilter.WrapContents = false;
            // 
            // gbxPileup
            // 
            this.gbxPileup.AutoSize = true;
            this.gbxPileup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbxPileup.Controls.Add(this.flowLayoutPileup);
            this.gbxPileup.Controls.Add(this.lblDecimationPileUp);
            this.gbxPileup.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxPileup.Location = new System.Drawing.Point(3, 121);
            this.gbxPileup.Name = "gbxPileup";
            this.gbxPileup.Size = new System.Drawing.Size(220, 98);
            this.gbxPileup.TabIndex = 15;
            this.gbxPileup.TabStop = false;
            this.gbxPileup.Text = "Pileup Inspection Interval";
            // 
            // flowLayoutPileup
            // 
            this.flowLayoutPileup.AutoSize = true;
            this.flowLayoutPileup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPileup.Controls.Add(this.acqPileupInterval);
            this.flowLayoutPileup.Controls.Add(this.chkUseDefaultPileUp);
            this.flowLayoutPileup.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPileup.Location = new System.Drawing.Point(6, 16);
            this.flowLayoutPileup.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPileup.Name = "flowLayoutPileup";
            this.flowLayoutPileup.Size = new System.Drawing.Size(211, 66);
            this.flowLayoutPileup.TabIndex = 8;
            // 
            // chkUseDefaultPileUp
            // 
            this.chkUseDefaultPileUp.AutoSize = true;
            this.chkUseDefaultPileUp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkUseDefaultPileUp.Location = new System.Drawing.Point(3, 39);
            this.chkUseDefaultPileUp.Margin = new System.Windows.Forms.Padding(3, 0, 3, 9);
            this.chkUseDefaultPileUp.Name = "chkUseDefaultPileUp";
            this.chkUseDefaultPileUp.Size = new System.Drawing.Size(142, 18);
            this.chkUseDefaultPileUp.TabIndex = 4;
            this.chkUseDefaultPileUp.Text = "Use default offset value";
            this.chkUseDefaultPileUp.UseVisualStyleBackColor = true;
            this.chkUseDefaultPileUp.CheckedChanged += new System.EventHandler(this.chkUseDefaultPileUp_CheckedChanged);
            // 
            // lblDecimationPileUp
            // 
            this.lblDecimationPileUp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDecimationPileUp.Location = new System.Drawing.Point(3, 79);
            this.lblDecimationPileUp.Name = "lblDecimationPileUp";
            this.lblDecimationPileUp.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblDecimationPileUp.Size = new System.Drawing.Size(214, 16);
            this.lblDecimationPileUp.TabIndex = 5;
            this.lblDecimationPileUp.Text = "Decimation";
            this.lblDecimationPileUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbxPeakCapture
            // 
            this.gbxPeakCapture.AutoSize = true;
            this.gbxPeakCapture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbxPeakCapture.Controls.Add(this.flowLayoutPeakSample);
            this.gbxPeakCapture.Controls.Add(this.acqPeakMode);
            this.gbxPeakCapture.Controls.Add(this.lblDecimationPeakSamp);
            this.gbxPeakCapture.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxPeakCapture.Location = new System.Drawing.Point(3, 225);
            this.gbxPeakCapture.Name = "gbxPeakCapture";
            this.gbxPeakCapture.Size = new System.Drawing.Size(222, 146);
            this.gbxPeakCapture.TabIndex = 16;
            this.gbxPeakCapture.TabStop = false;
            this.gbxPeakCapture.Text = "Peak Capture";
            // 
            // flowLayoutPeakSample
            // 
            this.flowLayoutPeakSample.AutoSize = true;
            this.flowLayoutPeakSample.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPeakSample.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPeakSample.Controls.Add(this.lblPeakSamplePanel);
            this.flowLayoutPeakSample.Controls.Add(this.acqPeakSampleOffset);
            this.flowLayoutPeakSample.Controls.Add(this.chkUseDefaultPeakSamp);
            this.flowLayoutPeakSample.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPeakSample.Location = new System.Drawing.Point(3, 60);
            this.flowLayoutPeakSample.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPeakSample.Name = "flowLayoutPeakSample";
            this.flowLayoutPeakSample.Size = new System.Drawing.Size(214, 70);
            this.flowLayoutPeakSample.TabIndex = 8;
            // 
            // lblPeakSamplePanel
            // 
            this.lblPeakSamplePanel.AutoSize = true;
            this.lblPeakSamplePanel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblPeakSamplePanel.Location = new System.Drawing.Point(3, 0);
            this.lblPeakSamplePanel.Name = "lblPeakSamplePanel";
            this.lblPeakSamplePanel.Size = new System.Drawing.Size(104, 14);
            this.lblPeakSamplePanel.TabIndex = 7;
            this.lblPeakSamplePanel.Text = "Peak Sampling Time:";
            // 
            // chkUseDefaultPeakSamp
            // 
            this.chkUseDefaultPeakSamp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkUseDefaultPeakSamp.AutoSize = true;
            this.chkUseDefaultPeakSamp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkUseDefaultPeakSamp.Location = new System.Drawing.Point(6, 43);
            this.chkUseDefaultPeakSamp.Margin = new System.Windows.Forms.Padding(6, 0, 3, 9);
            this.chkUseDefaultPeakSamp.Name = "chkUseDefaultPeakSamp";
            this.chkUseDefaultPeakSamp.Size = new System.Drawing.Size(142, 18);
            this.chkUseDefaultPeakSamp.TabIndex = 4;
            this.chkUseDefaultPeakSamp.Text = "Use default offset value";
            this.chkUseDefaultPeakSamp.UseVisualStyleBackColor = true;
            this.chkUseDefaultPeakSamp.CheckedChanged += new System.EventHandler(this.chkUseDefaultPeakSamp_CheckedChanged);
            // 
            // lblDecimationPeakSamp
            // 
            this.lblDecimationPeakSamp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDecimationPeakSamp.Location = new System.Drawing.Point(3, 127);
            this.lblDecimationPeakSamp.Margin = new System.Windows.Forms.Padding(13, 0, 3, 0);
            this.lblDecimationPeakSamp.Name = "lblDecimationPeakSamp";
            this.lblDecimationPeakSamp.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblDecimationPeakSamp.Size = new System.Drawing.Size(216, 16);
            this.lblDecimationPeakSamp.TabIndex = 5;
            this.lblDecimationPeakSamp.Text = "Decimation";
            this.lblDecimationPeakSamp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbxFastTrigger
            // 
            this.gbxFastTrigger.Controls.Add(this.acqTriggerMaxWidth);
            this.gbxFastTrigger.Controls.Add(this.acqTriggerGap);
            this.gbxFastTrigger.Controls.Add(this.acqTriggerPeaking);
            this.gbxFastTrigger.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxFastTrigger.Location = new System.Drawing.Point(3, 377);
            this.gbxFastTrigger.Name = "gbxFastTrigger";
            this.gbxFastTrigger.Size = new System.Drawing.Size(228, 105);
            this.gbxFastTrigger.TabIndex = 17;
            this.gbxFastTrigger.TabStop = false;
            this.gbxFastTrigger.Text = "Fast Trigger Filter";
            // 
            // gbxBaseline
            // 
            this.gbxBaseline.Controls.Add(this.acqBaselineGap);
            this.gbxBaseline.Controls.Add(this.acqBaselinePeaking);
            this.gbxBaseline.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxBaseline.Location = new System.Drawing.Point(3, 488);
            this.gbxBaseline.Name = "gbxBaseline";
            this.gbxBaseline.Size = new System.Drawing.Size(228, 82);
            this.gbxBaseline.TabIndex = 19;
            this.gbxBaseline.TabStop = false;
            this.gbxBaseline.Text = "Baseline Filter";
            // 
            // flowLayoutPanelForm
            // 
            this.flowLayoutPanelForm.AutoSize = true;
            this.flowLayoutPanelForm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelForm.Controls.Add(this.gbxEnergyFilter);
            this.flowLayoutPanelForm.Controls.Add(this.gbxPileup);
            this.flowLayoutPanelForm.Controls.Add(this.gbxPeakCapture);
            this.flowLayoutPanelForm.Controls.Add(this.gbxFastTrigger);
            this.flowLayoutPanelForm.Controls.Add(this.gbxBaseline);
            this.flowLayoutPanelForm.Controls.Add(this.panelButtons);
            this.flowLayoutPanelForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelForm.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelForm.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelForm.Name = "flowLayoutPanelForm";
            this.flowLayoutPanelForm.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.flowLayoutPanelForm.Size = new System.Drawing.Size(239, 674);
            this.flowLayoutPanelForm.TabIndex = 20;
            this.flowLayoutPanelForm.WrapContents = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.cmdApply);
            this.panelButtons.Controls.Add(this.cmdOK);
            this.panelButtons.Controls.Add(this.cmdCancel);
            this.panelButtons.Location = new System.Drawing.Point(3, 576);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(228, 57);
            this.panelButtons.TabIndex = 21;
            // 
            // acqEnergyPeaking
            // 
            this.acqEnergyPeaking.AcquisitionFormatString = "{0:0.000#}";
            this.acqEnergyPeaking.AcquisitionInputLeft = 130;
            this.acqEnergyPeaking.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqEnergyPeaking.AcquisitionInputWidth = 60;
            this.acqEnergyPeaking.AcquisitionName = "Peaking Time";
            this.acqEnergyPeaking.AcquisitionTag = "peaking_time";
            this.acqEnergyPeaking.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqEnergyPeaking.AutoSize = true;
            this.acqEnergyPeaking.BackColor = System.Drawing.Color.Transparent;
            this.acqEnergyPeaking.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqEnergyPeaking.Location = new System.Drawing.Point(8, 8);
            this.acqEnergyPeaking.Name = "acqEnergyPeaking";
            this.acqEnergyPeaking.Size = new System.Drawing.Size(209, 20);
            this.acqEnergyPeaking.TabIndex = 0;
            this.acqEnergyPeaking.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqEnergyGapMin
            // 
            this.acqEnergyGapMin.AcquisitionFormatString = "{0:0.000#}";
            this.acqEnergyGapMin.AcquisitionInputLeft = 130;
            this.acqEnergyGapMin.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqEnergyGapMin.AcquisitionInputWidth = 60;
            this.acqEnergyGapMin.AcquisitionName = "Minimum Gap Time";
            this.acqEnergyGapMin.AcquisitionTag = "minimum_gap_time";
            this.acqEnergyGapMin.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqEnergyGapMin.AutoSize = true;
            this.acqEnergyGapMin.BackColor = System.Drawing.Color.Transparent;
            this.acqEnergyGapMin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqEnergyGapMin.Location = new System.Drawing.Point(8, 34);
            this.acqEnergyGapMin.Name = "acqEnergyGapMin";
            this.acqEnergyGapMin.Size = new System.Drawing.Size(209, 20);
            this.acqEnergyGapMin.TabIndex = 1;
            this.acqEnergyGapMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqEnergyGap
            // 
            this.acqEnergyGap.AcquisitionFormatString = "{0:0.000#}";
            this.acqEnergyGap.AcquisitionInputLeft = 130;
            this.acqEnergyGap.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqEnergyGap.AcquisitionInputWidth = 60;
            this.acqEnergyGap.AcquisitionName = "Actual Gap Time";
            this.acqEnergyGap.AcquisitionTag = "gap_time";
            this.acqEnergyGap.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqEnergyGap.AutoSize = true;
            this.acqEnergyGap.BackColor = System.Drawing.Color.Transparent;
            this.acqEnergyGap.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqEnergyGap.Location = new System.Drawing.Point(8, 60);
            this.acqEnergyGap.Name = "acqEnergyGap";
            this.acqEnergyGap.Size = new System.Drawing.Size(209, 20);
            this.acqEnergyGap.TabIndex = 2;
            this.acqEnergyGap.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPileupInterval
            // 
            this.acqPileupInterval.AcquisitionFormatString = "{0:0.000#}";
            this.acqPileupInterval.AcquisitionInputLeft = 135;
            this.acqPileupInterval.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqPileupInterval.AcquisitionInputWidth = 57;
            this.acqPileupInterval.AcquisitionName = "Peaking Time + Gap Time +";
            this.acqPileupInterval.AcquisitionTag = null;
            this.acqPileupInterval.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqPileupInterval.AutoSize = true;
            this.acqPileupInterval.BackColor = System.Drawing.Color.Transparent;
            this.acqPileupInterval.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPileupInterval.Location = new System.Drawing.Point(0, 10);
            this.acqPileupInterval.Margin = new System.Windows.Forms.Padding(0, 10, 0, 9);
            this.acqPileupInterval.Name = "acqPileupInterval";
            this.acqPileupInterval.Size = new System.Drawing.Size(211, 20);
            this.acqPileupInterval.TabIndex = 7;
            this.acqPileupInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPeakSampleOffset
            // 
            this.acqPeakSampleOffset.AccessibleName = "";
            this.acqPeakSampleOffset.AcquisitionFormatString = "{0:0.000#}";
            this.acqPeakSampleOffset.AcquisitionInputLeft = 135;
            this.acqPeakSampleOffset.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqPeakSampleOffset.AcquisitionInputWidth = 57;
            this.acqPeakSampleOffset.AcquisitionName = "Peaking Time + Gap Time -";
            this.acqPeakSampleOffset.AcquisitionTag = "";
            this.acqPeakSampleOffset.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqPeakSampleOffset.AutoSize = true;
            this.acqPeakSampleOffset.BackColor = System.Drawing.Color.Transparent;
            this.acqPeakSampleOffset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPeakSampleOffset.Location = new System.Drawing.Point(3, 14);
            this.acqPeakSampleOffset.Margin = new System.Windows.Forms.Padding(3, 0, 0, 9);
            this.acqPeakSampleOffset.Name = "acqPeakSampleOffset";
            this.acqPeakSampleOffset.Size = new System.Drawing.Size(211, 20);
            this.acqPeakSampleOffset.TabIndex = 6;
            this.acqPeakSampleOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPeakMode
            // 
            this.acqPeakMode.AccessibleName = "";
            this.acqPeakMode.AcquisitionFormatString = "{0:0.000}";
            this.acqPeakMode.AcquisitionInputLeft = 93;
            this.acqPeakMode.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqPeakMode.AcquisitionInputWidth = 100;
            this.acqPeakMode.AcquisitionName = "Capture Method";
            this.acqPeakMode.AcquisitionTag = "peak_mode";
            this.acqPeakMode.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqPeakMode.AutoSize = true;
            this.acqPeakMode.BackColor = System.Drawing.Color.Transparent;
            this.acqPeakMode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPeakMode.Location = new System.Drawing.Point(5, 22);
            this.acqPeakMode.Margin = new System.Windows.Forms.Padding(0);
            this.acqPeakMode.Name = "acqPeakMode";
            this.acqPeakMode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.acqPeakMode.Size = new System.Drawing.Size(214, 28);
            this.acqPeakMode.TabIndex = 7;
            this.acqPeakMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.acqPeakMode.AcqInputUpdated += new System.EventHandler(this.acquisitionInputPeakMode_AcqInputUpdated);
            // 
            // acqTriggerMaxWidth
            // 
            this.acqTriggerMaxWidth.AcquisitionFormatString = "{0:0.000#}";
            this.acqTriggerMaxWidth.AcquisitionInputLeft = 133;
            this.acqTriggerMaxWidth.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqTriggerMaxWidth.AcquisitionInputWidth = 60;
            this.acqTriggerMaxWidth.AcquisitionName = "Max Width";
            this.acqTriggerMaxWidth.AcquisitionTag = "maxwidth";
            this.acqTriggerMaxWidth.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqTriggerMaxWidth.AutoSize = true;
            this.acqTriggerMaxWidth.BackColor = System.Drawing.Color.Transparent;
            this.acqTriggerMaxWidth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqTriggerMaxWidth.Location = new System.Drawing.Point(5, 70);
            this.acqTriggerMaxWidth.Margin = new System.Windows.Forms.Padding(0);
            this.acqTriggerMaxWidth.Name = "acqTriggerMaxWidth";
            this.acqTriggerMaxWidth.Size = new System.Drawing.Size(215, 29);
            this.acqTriggerMaxWidth.TabIndex = 2;
            this.acqTriggerMaxWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqTriggerGap
            // 
            this.acqTriggerGap.AcquisitionFormatString = "{0:0.000#}";
            this.acqTriggerGap.AcquisitionInputLeft = 133;
            this.acqTriggerGap.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqTriggerGap.AcquisitionInputWidth = 60;
            this.acqTriggerGap.AcquisitionName = "Gap Time";
            this.acqTriggerGap.AcquisitionTag = "trigger_gap_time";
            this.acqTriggerGap.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqTriggerGap.AutoSize = true;
            this.acqTriggerGap.BackColor = System.Drawing.Color.Transparent;
            this.acqTriggerGap.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqTriggerGap.Location = new System.Drawing.Point(5, 46);
            this.acqTriggerGap.Margin = new System.Windows.Forms.Padding(0);
            this.acqTriggerGap.Name = "acqTriggerGap";
            this.acqTriggerGap.Size = new System.Drawing.Size(215, 26);
            this.acqTriggerGap.TabIndex = 1;
            this.acqTriggerGap.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqTriggerPeaking
            // 
            this.acqTriggerPeaking.AcquisitionFormatString = "{0:0.000#}";
            this.acqTriggerPeaking.AcquisitionInputLeft = 133;
            this.acqTriggerPeaking.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqTriggerPeaking.AcquisitionInputWidth = 60;
            this.acqTriggerPeaking.AcquisitionName = "Peaking Time";
            this.acqTriggerPeaking.AcquisitionTag = "trigger_peaking_time";
            this.acqTriggerPeaking.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqTriggerPeaking.AutoSize = true;
            this.acqTriggerPeaking.BackColor = System.Drawing.Color.Transparent;
            this.acqTriggerPeaking.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqTriggerPeaking.Location = new System.Drawing.Point(5, 25);
            this.acqTriggerPeaking.Margin = new System.Windows.Forms.Padding(0);
            this.acqTriggerPeaking.Name = "acqTriggerPeaking";
            this.acqTriggerPeaking.Size = new System.Drawing.Size(215, 21);
            this.acqTriggerPeaking.TabIndex = 0;
            this.acqTriggerPeaking.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBaselineGap
            // 
            this.acqBaselineGap.AcquisitionFormatString = "{0:0.000#}";
            this.acqBaselineGap.AcquisitionInputLeft = 133;
            this.acqBaselineGap.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqBaselineGap.AcquisitionInputWidth = 60;
            this.acqBaselineGap.AcquisitionName = "Gap Time";
            this.acqBaselineGap.AcquisitionTag = "";
            this.acqBaselineGap.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqBaselineGap.AutoSize = true;
            this.acqBaselineGap.BackColor = System.Drawing.Color.Transparent;
            this.acqBaselineGap.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaselineGap.Location = new System.Drawing.Point(5, 46);
            this.acqBaselineGap.Margin = new System.Windows.Forms.Padding(0);
            this.acqBaselineGap.Name = "acqBaselineGap";
            this.acqBaselineGap.Size = new System.Drawing.Size(215, 29);
            this.acqBaselineGap.TabIndex = 2;
            this.acqBaselineGap.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBaselinePeaking
            // 
            this.acqBaselinePeaking.AcquisitionFormatString = "{0:0.000#}";
            this.acqBaselinePeaking.AcquisitionInputLeft = 133;
            this.acqBaselinePeaking.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqBaselinePeaking.AcquisitionInputWidth = 60;
            this.acqBaselinePeaking.AcquisitionName = "Peaking Time";
            this.acqBaselinePeaking.AcquisitionTag = "";
            this.acqBaselinePeaking.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqBaselinePeaking.AutoSize = true;
            this.acqBaselinePeaking.BackColor = System.Drawing.Color.Transparent;
            this.acqBaselinePeaking.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaselinePeaking.Location = new System.Drawing.Point(5, 22);
            this.acqBaselinePeaking.Margin = new System.Windows.Forms.Padding(0);
            this.acqBaselinePeaking.Name = "acqBaselinePeaking";
            this.acqBaselinePeaking.Size = new System.Drawing.Size(215, 26);
            this.acqBaselinePeaking.TabIndex = 1;
            this.acqBaselinePeaking.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // FEditFilterParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(239, 674);
            this.Controls.Add(this.flowLayoutPanelForm);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditFilterParam";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Filter Parameters";
            this.gbxEnergyFilter.ResumeLayout(false);
            this.gbxEnergyFilter.PerformLayout();
            this.flowLayoutPanelEnergyFilter.ResumeLayout(false);
            this.flowLayoutPanelEnergyFilter.PerformLayout();
            this.gbxPileup.ResumeLayout(false);
            this.gbxPileup.PerformLayout();
            this.flowLayoutPileup.ResumeLayout(false);
            this.flowLayoutPileup.PerformLayout();
            this.gbxPeakCapture.ResumeLayout(false);
            this.gbxPeakCapture.PerformLayout();
            this.flowLayoutPeakSample.ResumeLayout(false);
            this.flowLayoutPeakSample.PerformLayout();
            this.gbxFastTrigger.ResumeLayout(false);
            this.gbxFastTrigger.PerformLayout();
            this.gbxBaseline.ResumeLayout(false);
            this.gbxBaseline.PerformLayout();
            this.flowLayoutPanelForm.ResumeLayout(false);
            this.flowLayoutPanelForm.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
