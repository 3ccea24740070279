/*
 * Builds a scrolling acquisition-settings page whose inputs are registered with the base page's
 * shared _AcquisitionControls helper and written to the device through Apply. The constructor must
 * run InitializeComponent before InitAcquisitionControls, which sets choices and ranges on the
 * designer-created inputs and hooks their change and Enter events. Any input change enables Apply
 * only while the device link is ready, and Apply or Enter also refreshes the filter-parameter
 * editor if one is open. Device events (gain calibration, single value updates) and the editor's
 * own Updated event flow back into the page, and Dispose removes the device subscriptions so the
 * page can be released.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using QUARONIX.Components;
using QUARONIX.Components.HandelConfiguration;

using QUARONIX.ProSpect.Helpers;

namespace QUARONIX.ProSpect.ConfigPages
{
    /// <summary>
    /// Settings page for acquisition values. Edits are sent to the device with Apply, and the page
    /// can open a single filter-parameter editor window.
    /// </summary>
    public class PageAcquisition : ConfigPage
    {

        /// <summary>
        /// The single filter-parameter editor. It is null until first opened and can be disposed
        /// once the user closes it, so every use checks both null and IsDisposed.
        /// </summary>
        private FEditFilterParam _FEditFilterParam = null;


        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel flowLayoutPanelPage;
        private ConfigGroupBox grpFilters;
        private QUARONIX.UI.AcquisitionInput acqPeakingTime;
        private System.Windows.Forms.Button btnFiltersEditParameters;
        private ConfigGroupBox groupBoxThreshold;
        private ConfigGroupBox groupBoxMCA;
        private QUARONIX.UI.AcquisitionInput acqNumberBins;
        private QUARONIX.UI.AcquisitionInput acqMCABinWidth;
        private QUARONIX.UI.AcquisitionInput acqBaselineAverage;
        private ConfigGroupBox groupBoxBaseline;
        private QUARONIX.UI.AcquisitionInput acqBaselineFilter;
        private QUARONIX.UI.AcquisitionInput acqBaselineCut;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button cmdAcquisitionApply;
        private ConfigGroupBox groupBox6;
        private QUARONIX.UI.AcquisitionInput acqEnergyCoeffScale;
        private QUARONIX.UI.AcquisitionInput acqTempCorrection;
        private ConfigGroupBox groupBox7;
        private QUARONIX.UI.AcquisitionInput acqEnableBaseline;
        private QUARONIX.UI.AcquisitionInput acqDynamicRange;
        private ConfigGroupBox groupBoxGate;
        private ConfigGroupBox groupBoxFalconBinScaling;
        private ConfigGroupBox groupBoxFalconPulseControl;
        private QUARONIX.UI.AcquisitionInput acqDetectionFilter;
        private QUARONIX.UI.AcquisitionInput acqMinPulsePairSeparation;
        private QUARONIX.UI.AcquisitionInput acqDetectionThreshold;
        private QUARONIX.UI.AcquisitionInput acqScaleFactor;
        private ConfigGroupBox groupBoxResetBlanking;
        private QUARONIX.UI.AcquisitionInput acqBlankingPost;
        private QUARONIX.UI.AcquisitionInput acqBlankingPre;
        private QUARONIX.UI.AcquisitionInput acqBlankingThreshold;
        private QUARONIX.UI.AcquisitionInput acqTriggerThreshold;
        private QUARONIX.UI.AcquisitionInput acqBaselineThreshold;
        private QUARONIX.UI.AcquisitionInput acqEnergyThreshold;
        private QUARONIX.UI.AcquisitionInput acqBlankingEnable;
        private QUARONIX.UI.AcquisitionInput acqIgnoreGate;
        private QUARONIX.UI.AcquisitionInput acqGatePolarity;
        private QUARONIX.UI.AcquisitionInput acqRisetimeOpt;


        /// <summary>
        /// The Handel wrapper is handed to the base page, which keeps it as _Handel for the other
        /// methods.
        /// </summary>
        public PageAcquisition(HandelWrap handelWrapRef)
            : base(handelWrapRef)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it configures and subscribes to the
            // controls created there.
            InitAcquisitionControls();
            
            // These handlers hold a reference to the page, so Dispose must remove them again.
            handelWrapRef.GainCalibrated += new System.EventHandler<HandelGainCalibratedEventArgs>(_Handel_GainCalibrated);
            handelWrapRef.AcquisitionValueUpdated += new System.EventHandler<HandelAcqValEventArgs>(_Handel_AcquisitionValueUpdated);

            PageName = "Acquisition";
        }

        /// <summary>
        /// Runs the cleanup steps only when disposing is true, then always calls the base class
        /// last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing && (_Handel != null))
            {
                // Removing a new delegate works because delegates compare equal by target and
                // method.
                _Handel.GainCalibrated -= new EventHandler<HandelGainCalibratedEventArgs>(_Handel_GainCalibrated);
                _Handel.AcquisitionValueUpdated -= new EventHandler<HandelAcqValEventArgs>(_Handel_AcquisitionValueUpdated);
            }

            // Dispose the other forms opened by this form
            if (disposing && _FEditFilterParam != null)
                _FEditFilterParam.Dispose();


            // Detaches the handlers that InitAcquisitionControls attached to the helper and to the
            // blanking checkbox.
            if (disposing && _AcquisitionControls != null)
            {
                _AcquisitionControls.AcqInputPressedEnter -= new EventHandler(_AcquisitionControls_AcqInputPressedEnter);
                _AcquisitionControls.AcqInputUpdated -= new EventHandler(_AcquisitionControls_AcqInputUpdated);
                acqBlankingEnable.AcqInputUpdated -= new EventHandler(acqBlankingEnable_AcqInputUpdated);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Re-evaluates the blanking fields whenever the enable checkbox changes.
        /// </summary>
        private void acqBlankingEnable_AcqInputUpdated(object sender, EventArgs e)
        {
            Render();
        }

        /// <summary>
        /// Called from the blanking checkbox handler and after each form reload in UpdateFormData.
        /// </summary>
        private void Render()
        {
            // Treats only a value of exactly 1 as enabled. Any other value disables the three
            // blanking fields.
            bool enable = (int)acqBlankingEnable.NewValue == 1;
            // The chained assignment gives pre, post and threshold the same enabled state.
            acqBlankingPre.Enabled = acqBlankingPost.Enabled = acqBlankingThreshold.Enabled = enable;
        }

        /// <summary>
        /// Sets choices, scale and ranges on the designer-created inputs, registers them with the
        /// helper and attaches the page's change handlers.
        /// </summary>
        private void InitAcquisitionControls()
        {
            /* Filter controls */

            // The dynamic range can be a combobox
            acqDynamicRange.AcquisitionComboBoxItems = "10,20,40,80,160,320".Split(new char[] { ',' });

            // Setup the baseline filter length
            acqBaselineFilter.AcquisitionComboBoxItems = "2,4,8,16,32,64,128".Split(new char[] { ',' });

            acqTempCorrection.AcquisitionComboBoxItems = new string[] { "No corrections", "Applied during idle", "Applied any time" };

            // Update the dynamic range scale factor
            acqDynamicRange.AcquisitionScaleFactor = 1000;

            // The combobox lists and the dynamic-range scale factor are already set when the
            // inputs are registered.
            _AcquisitionControls.AddAllAcquisitionControls(this);

            _AcquisitionControls.AcqInputUpdated += new EventHandler(_AcquisitionControls_AcqInputUpdated);
            _AcquisitionControls.AcqInputPressedEnter += new EventHandler(_AcquisitionControls_AcqInputPressedEnter);

            // Ties the baseline-cut field's enabled state to the enable checkbox.
            acqEnableBaseline.AcqInputUpdated += new EventHandler(acqEnableBaseline_AcqInputUpdated);


            acqDetectionFilter.AcquisitionComboBoxItems = "Low energy,Low rate,Medium rate,High rate,Max throughput".Split(new char[] { ',' });
            // The threshold can range from -0.99999 to 1.0 in steps of 0.0005.
            acqBlankingThreshold.AcquisitionUdMin = (decimal)-0.99999;
            acqBlankingThreshold.AcquisitionUdMax = (decimal)1.0;
            acqBlankingThreshold.AcquisitionUdInc = (decimal)0.0005;
            // The pre-samples value can range from 4 to 125, and the post-samples value from 4 to
            // 1000.
            acqBlankingPre.AcquisitionUdMin = 4;
            acqBlankingPre.AcquisitionUdMax = 125;
            acqBlankingPost.AcquisitionUdMin = 4;
            acqBlankingPost.AcquisitionUdMax = 1000;
            // Attached after the blanking ranges are set; Render then toggles the three blanking
            // fields.
            acqBlankingEnable.AcqInputUpdated += new EventHandler(acqBlankingEnable_AcqInputUpdated);

            // The rise-time step is set later in InitHandelDependentUI, and only for boards that
            // report a clock speed.
            acqRisetimeOpt.AcquisitionUdMin = 0;
            acqRisetimeOpt.AcquisitionUdMax = 4000;
            
            // Update display formats
            acqScaleFactor.AcquisitionFormatString = "{0:0.0000}";
        }

		/// <summary>
		/// Attached to the helper's AcqInputPressedEnter in InitAcquisitionControls.
		/// </summary>
		protected void _AcquisitionControls_AcqInputPressedEnter(object sender, EventArgs e)
		{
			// Lets the base class handle Enter first, then refreshes the open filter editor with
			// the result.
			base._AcquisitionControls_AcqInputPressedEnter(sender, e);
			UpdateFilterParamData();
		}

		private void acqEnableBaseline_AcqInputUpdated(object sender, EventArgs e)
		{
			// As with Render, only exactly 1 enables the baseline cut; 0 or any other value
			// disables it.
			acqBaselineCut.Enabled = (int)acqEnableBaseline.NewValue == 1;
		}

        private void _AcquisitionControls_AcqInputUpdated(object sender, EventArgs e)
        {
            // Keeps Apply disabled while the device link is not ready, even if the user edits an
            // input.
            if (!_Handel.Ready)
                return;
            
            // Apply is turned back on only here; cmdAcquisitionApply_Click turns it off.
            cmdAcquisitionApply.Enabled = true;
        }

        /// <summary>
        /// Writes the page's pending changes to the device through the base class, then syncs the
        /// open editor.
        /// </summary>
        private void cmdAcquisitionApply_Click(object sender, EventArgs e)
        {
            // Disables Apply before the device call so it cannot be clicked twice. It is enabled
            // again only by the next input change.
            cmdAcquisitionApply.Enabled = false;
            cmdAcquisitionApply.Text = "Applying...";

            ApplyAcquisitionChanges();

            // After applying, refreshes the filter editor, if it is open, so it shows the values
            // now on the device.
            UpdateFilterParamData();

            // If ApplyAcquisitionChanges throws, neither the editor refresh nor this text reset
            // runs.
            cmdAcquisitionApply.Text = "Apply";
        }

        /// <summary>
        /// Opens the filter-parameter editor, or brings the existing one forward; does nothing
        /// while the link is not ready.
        /// </summary>
        private void btnFiltersEditParameters_Click(object sender, EventArgs e)
        {
            if (!_Handel.Ready)
                return;

            // Keeps at most one filter editor. A new one is created only if none exists or the
            // previous one was closed and disposed.
            if (_FEditFilterParam == null || _FEditFilterParam.IsDisposed)
            {
                // The editor gets the same Handel wrapper as this page.
                _FEditFilterParam = new FEditFilterParam(this._Handel);
                // Each new editor instance is wired to this page, so its edits reload the page.
                _FEditFilterParam.Updated += new EventHandler(_FEditFilterParam_Updated);
                // Needs the page to be hosted in a form, because ParentForm is used here.
                _FEditFilterParam.Icon = this.ParentForm.Icon;
                _FEditFilterParam.Show();
            }
            else
            {
                // Restores a minimized editor first, because BringToFront alone would leave it
                // minimized.
                if (_FEditFilterParam.WindowState == FormWindowState.Minimized)
                    _FEditFilterParam.WindowState = FormWindowState.Normal;

                _FEditFilterParam.BringToFront();
            }
        }

        /// <summary>
        /// A no-op when no editor has been opened or the last one has been closed.
        /// </summary>
        private void UpdateFilterParamData()
        {
            if (_FEditFilterParam == null || _FEditFilterParam.IsDisposed)
                return;

            _FEditFilterParam.UpdateFilterParameter();
        }

        /// <summary>
        /// Raised by the editor after it changes filter parameters on the device.
        /// </summary>
        private void _FEditFilterParam_Updated(object sender, EventArgs e)
        {
            // Reloads the page without refreshing hidden inputs, then reports the change as if
            // Apply had been used.
            UpdateFormData(false);

            OnAcquisitionChangesApplied();
        }


        /// <summary>
        /// Reconfigures inputs whose label, tag, unit or choices depend on the connected board.
        /// </summary>
        protected override void InitHandelDependentUI()
        {
            // Update the dynamic range/ADC percent rule name
            if (_Handel.Board.NeedsAdcPercentRule)
            {
                // Changing the tag makes this same control read and write adc_percent_rule instead
                // of dynamic_range.
                acqDynamicRange.AcquisitionName = "ADC percent Rule";
                acqDynamicRange.AcquisitionTag = "adc_percent_rule";
                acqDynamicRange.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.PercentRule;
                acqDynamicRange.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            }
            else
            {
                // These values match the designer setup, so a board without the rule gets the
                // combobox back after a previous board used it.
                acqDynamicRange.AcquisitionName = "Dynamic Range";
                acqDynamicRange.AcquisitionTag = "dynamic_range";
                acqDynamicRange.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.KeV;
                acqDynamicRange.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            }

            // Gate polarity and baseline average choices come from the board, so they can only be
            // filled once the board is known.
            acqGatePolarity.AcquisitionComboBoxItems = _Handel.Board.InputLogicPolarities;
            acqBaselineAverage.AcquisitionComboBoxItems = _Handel.Board.BaselineAverageValues;

            // Only boards that report a clock speed get these clock-derived scales. Other boards
            // keep the control defaults.
            if (_Handel.Board.SupportsClockSpeed)
            {
                // Scales the separation input by clock_speed / 1000. For example, a clock_speed of
                // 250 gives a scale factor of 0.25.
                acqMinPulsePairSeparation.AcquisitionScaleFactor = _Handel.GetAcquisitionValue("clock_speed") / 1000;
                // Sets the up/down step to one clock period in the rise-time unit. For example, a
                // clock_speed of 250 gives (1 / 250) * 1000 = 4, so the rise-time value moves in
                // steps of 4.
                acqRisetimeOpt.AcquisitionUdInc = (decimal)((1 / _Handel.GetAcquisitionValue("clock_speed")) * 1000);
            }
        }

        /// <summary>
        /// Both buttons go into both base-class lists, so either a lost link or a running
        /// acquisition disables them.
        /// </summary>
        protected override void InitControlDisableList()
        {
            // Disable these buttons when the Handel link is broken
            _ControlsDisableOnDisconnect.Add(cmdAcquisitionApply);
            _ControlsDisableOnDisconnect.Add(btnFiltersEditParameters);

            // Disable these buttons when a run is in progress
            _ControlsDisableOnRunning.Add(cmdAcquisitionApply);
            _ControlsDisableOnRunning.Add(btnFiltersEditParameters);
        }

        /// <summary>
        /// refreshHiddenInputs is passed straight to the base reload; the editor path passes false.
        /// </summary>
        protected override void UpdateFormData(bool refreshHiddenInputs)
        {
            base.UpdateFormData(refreshHiddenInputs);
            // Runs after the base refresh so the blanking fields are enabled or disabled to match
            // the values just loaded.
            Render();
        }

        /// <summary>
        /// Reports the calibration as applied changes first, then re-reads the inputs that
        /// calibration may have changed.
        /// </summary>
        private void _Handel_GainCalibrated(object sender, EventArgs e)
        {
            OnAcquisitionChangesApplied();

            // Update the values that could be changed by the gain calibration
            foreach (QUARONIX.UI.AcquisitionInput input in new QUARONIX.UI.AcquisitionInput[] {
                acqScaleFactor,
            })
            {
                // Adding an input to the array above makes it refresh after each gain calibration
                // as well.
                input.UpdateAcquisitionValue(_Handel);
            }
        }

        /// <summary>
        /// Names are matched exactly and case-sensitively; any other acquisition name is ignored.
        /// </summary>
        private void _Handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
        {
            // A new bin width goes through OnEvPerBinUpdated rather than only updating this page's
            // control. The other two values only update their inputs.
            if (e.AcquisitionName == "mca_bin_width")
                OnEvPerBinUpdated(e);
            else if (e.AcquisitionName == "detection_threshold")
                acqDetectionThreshold.AcquisitionValue = e.AcquisitionValue;
            else if (e.AcquisitionName == "risetime_optimization")
                acqRisetimeOpt.AcquisitionValue = e.AcquisitionValue;
        }




        /// <summary>
        /// Lays out the page as a top-down flow of group boxes followed by the Apply panel. Each
        /// ConfigGroupBox starts with Visible = false, many inputs and the Apply button start with
        /// Enabled = false, and nothing in this file sets a group box visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanelPage = new System.Windows.Forms.FlowLayoutPanel();
            this.grpFilters = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqPeakingTime = new QUARONIX.UI.AcquisitionInput();
            this.btnFiltersEditParameters = new System.Windows.Forms.Button();
            this.groupBoxThreshold = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqTriggerThreshold = new QUARONIX.UI.AcquisitionInput();
            this.acqBaselineThreshold = new QUARONIX.UI.AcquisitionInput();
            this.acqEnergyThreshold = new QUARONIX.UI.AcquisitionInput();
            this.groupBox6 = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqEnergyCoeffScale = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxMCA = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqNumberBins = new QUARONIX.UI.AcquisitionInput();
            this.acqMCABinWidth = new QUARONIX.UI.AcquisitionInput();
            this.acqDynamicRange = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxGate = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqIgnoreGate = new QUARONIX.UI.AcquisitionInput();
            this.acqGatePolarity = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxBaseline = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqBaselineAverage = new QUARONIX.UI.AcquisitionInput();
            this.acqBaselineFilter = new QUARONIX.UI.AcquisitionInput();
            this.acqBaselineCut = new QUARONIX.UI.AcquisitionInput();
            this.acqEnableBaseline = new QUARONIX.UI.AcquisitionInput();
            this.groupBox7 = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqTempCorrection = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxFalconPulseControl = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqDetectionThreshold = new QUARONIX.UI.AcquisitionInput();
            this.acqMinPulsePairSeparation = new QUARONIX.UI.AcquisitionInput();
            this.acqDetectionFilter = new QUARONIX.UI.AcquisitionInput();
            this.acqRisetimeOpt = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxFalconBinScaling = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqScaleFactor = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxResetBlanking = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqBlankingEnable = new QUARONIX.UI.AcquisitionInput();
            this.acqBlankingThreshold = new QUARONIX.UI.AcquisitionInput();
            this.acqBlankingPre = new QUARONIX.UI.AcquisitionInput();
            this.acqBlankingPost = new QUARONIX.UI.AcquisitionInput();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdAcquisitionApply = new System.Windows.Forms.Button();
            this.flowLayoutPanelPage.SuspendLayout();
            this.grpFilters.Panel.SuspendLayout();
            this.grpFilters.SuspendLayout();
            this.groupBoxThreshold.Panel.SuspendLayout();
            this.groupBoxThreshold.SuspendLayout();
            this.groupBox6.Panel.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBoxMCA.Panel.SuspendLayout();
            this.groupBoxMCA.SuspendLayout();
            this.groupBoxGate.Panel.SuspendLayout();
            this.groupBoxGate.SuspendLayout();
            this.groupBoxBaseline.Panel.SuspendLayout();
            this.groupBoxBaseline.SuspendLayout();
            this.groupBox7.Panel.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBoxFalconPulseControl.Panel.SuspendLayout();
            this.groupBoxFalconPulseControl.SuspendLayout();
            this.groupBoxFalconBinScaling.Panel.SuspendLayout();
            this.groupBoxFalconBinScaling.SuspendLayout();
            this.groupBoxResetBlanking.Panel.SuspendLayout();
            this.groupBoxResetBlanking.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanelPage
            // 
            this.flowLayoutPanelPage.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanelPage.Controls.Add(this.grpFilters);
            this.flowLayoutPanelPage.Controls.Add(this.groupBoxThreshold);
            this.flowLayoutPanelPage.Controls.Add(this.groupBox6);
            this.flowLayoutPanelPage.Controls.Add(this.groupBoxMCA);
            this.flowLayoutPanelPage.Controls.Add(this.groupBoxGate);
            this.flowLayoutPanelPage.Controls.Add(this.groupBoxBaseline);
            this.flowLayoutPanelPage.Controls.Add(this.groupBox7);
            this.flowLayoutPanelPage.Controls.Add(this.groupBoxFalconPulseControl);
            this.flowLayoutPanelPage.Controls.Add(this.groupBoxFalconBinScaling);
            this.flowLayoutPanelPage.Controls.Add(this.groupBoxResetBlanking);
            this.flowLayoutPanelPage.Controls.Add(this.panel1);
            this.flowLayoutPanelPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelPage.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelPage.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelPage.Name = "flowLayoutPanelPage";
            this.flowLayoutPanelPage.Size = new System.Drawing.Size(238, 1500);
            this.flowLayoutPanelPage.TabIndex = 16;
            // 
            // grpFilters
            // 
            this.grpFilters.AutoSize = true;
            this.grpFilters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpFilters.BackColor = System.Drawing.SystemColors.Control;
            this.grpFilters.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpFilters.Location = new System.Drawing.Point(3, 3);
            this.grpFilters.MinimumSize = new System.Drawing.Size(232, 10);
            this.grpFilters.Name = "grpFilters";
            this.grpFilters.Padding = new System.Windows.Forms.Padding(6);
            // 
            // grpFilters.Panel
            // 
            this.grpFilters.Panel.AutoSize = true;
            this.grpFilters.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpFilters.Panel.Controls.Add(this.acqPeakingTime);
            this.grpFilters.Panel.Controls.Add(this.btnFiltersEditParameters);
            this.grpFilters.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpFilters.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.grpFilters.Panel.Location = new System.Drawing.Point(6, 19);
            this.grpFilters.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.grpFilters.Panel.Name = "Panel";
            this.grpFilters.Panel.Size = new System.Drawing.Size(220, 67);
            this.grpFilters.Panel.TabIndex = 0;
            this.grpFilters.Size = new System.Drawing.Size(232, 92);
            this.grpFilters.TabIndex = 0;
            this.grpFilters.TabStop = false;
            this.grpFilters.Text = "Filters";
            this.grpFilters.Visible = false;
            // 
            // acqPeakingTime
            // 
            this.acqPeakingTime.AcquisitionFormatString = "{0:0.000}";
            this.acqPeakingTime.AcquisitionInputLeft = 100;
            this.acqPeakingTime.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqPeakingTime.AcquisitionInputWidth = 60;
            this.acqPeakingTime.AcquisitionName = "Peaking Time";
            this.acqPeakingTime.AcquisitionTag = "peaking_time";
            this.acqPeakingTime.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqPeakingTime.AutoSize = true;
            this.acqPeakingTime.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqPeakingTime.BackColor = System.Drawing.Color.Transparent;
            this.acqPeakingTime.ComboBoxDisableInsert = false;
            this.acqPeakingTime.Enabled = false;
            this.acqPeakingTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPeakingTime.Location = new System.Drawing.Point(3, 3);
            this.acqPeakingTime.Name = "acqPeakingTime";
            this.acqPeakingTime.Size = new System.Drawing.Size(179, 20);
            this.acqPeakingTime.TabIndex = 1;
            this.acqPeakingTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnFiltersEditParameters
            // 
            this.btnFiltersEditParameters.BackColor = System.Drawing.SystemColors.Control;
            this.btnFiltersEditParameters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnFiltersEditParameters.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFiltersEditParameters.Location = new System.Drawing.Point(75, 29);
            this.btnFiltersEditParameters.Margin = new System.Windows.Forms.Padding(75, 3, 3, 3);
            this.btnFiltersEditParameters.Name = "btnFiltersEditParameters";
            this.btnFiltersEditParameters.Size = new System.Drawing.Size(72, 35);
            this.btnFiltersEditParameters.TabIndex = 2;
            this.btnFiltersEditParameters.Text = "Edit Filter Parameters";
            this.btnFiltersEditParameters.UseVisualStyleBackColor = false;
            this.btnFiltersEditParameters.Click += new System.EventHandler(this.btnFiltersEditParameters_Click);
            // 
            // groupBoxThreshold
            // 
            this.groupBoxThreshold.AutoSize = true;
            this.groupBoxThreshold.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxThreshold.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxThreshold.Location = new System.Drawing.Point(3, 101);
            this.groupBoxThreshold.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBoxThreshold.Name = "groupBoxThreshold";
            this.groupBoxThreshold.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBoxThreshold.Panel
            // 
            this.groupBoxThreshold.Panel.AutoSize = true;
            this.groupBoxThreshold.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxThreshold.Panel.Controls.Add(this.acqTriggerThreshold);
            this.groupBoxThreshold.Panel.Controls.Add(this.acqBaselineThreshold);
            this.groupBoxThreshold.Panel.Controls.Add(this.acqEnergyThreshold);
            this.groupBoxThreshold.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxThreshold.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBoxThreshold.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBoxThreshold.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBoxThreshold.Panel.Name = "Panel";
            this.groupBoxThreshold.Panel.Size = new System.Drawing.Size(220, 78);
            this.groupBoxThreshold.Panel.TabIndex = 0;
            this.groupBoxThreshold.Size = new System.Drawing.Size(232, 103);
            this.groupBoxThreshold.TabIndex = 2;
            this.groupBoxThreshold.TabStop = false;
            this.groupBoxThreshold.Text = "Threshold (0: Disable filter)";
            this.groupBoxThreshold.Visible = false;
            // 
            // acqTriggerThreshold
            // 
            this.acqTriggerThreshold.AcquisitionFormatString = "{0:0.000}";
            this.acqTriggerThreshold.AcquisitionInputLeft = 100;
            this.acqTriggerThreshold.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqTriggerThreshold.AcquisitionInputWidth = 60;
            this.acqTriggerThreshold.AcquisitionName = "Trigger";
            this.acqTriggerThreshold.AcquisitionTag = "trigger_threshold";
            this.acqTriggerThreshold.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.KeV;
            this.acqTriggerThreshold.AutoSize = true;
            this.acqTriggerThreshold.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqTriggerThreshold.BackColor = System.Drawing.Color.Transparent;
            this.acqTriggerThreshold.ComboBoxDisableInsert = false;
            this.acqTriggerThreshold.Enabled = false;
            this.acqTriggerThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqTriggerThreshold.Location = new System.Drawing.Point(3, 3);
            this.acqTriggerThreshold.Name = "acqTriggerThreshold";
            this.acqTriggerThreshold.Size = new System.Drawing.Size(181, 20);
            this.acqTriggerThreshold.TabIndex = 1;
            this.acqTriggerThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBaselineThreshold
            // 
            this.acqBaselineThreshold.AcquisitionFormatString = "{0:0.000}";
            this.acqBaselineThreshold.AcquisitionInputLeft = 100;
            this.acqBaselineThreshold.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqBaselineThreshold.AcquisitionInputWidth = 60;
            this.acqBaselineThreshold.AcquisitionName = "Baseline";
            this.acqBaselineThreshold.AcquisitionTag = "baseline_threshold";
            this.acqBaselineThreshold.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.KeV;
            this.acqBaselineThreshold.AutoSize = true;
            this.acqBaselineThreshold.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqBaselineThreshold.BackColor = System.Drawing.Color.Transparent;
            this.acqBaselineThreshold.ComboBoxDisableInsert = false;
            this.acqBaselineThreshold.Enabled = false;
            this.acqBaselineThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaselineThreshold.Location = new System.Drawing.Point(3, 29);
            this.acqBaselineThreshold.Name = "acqBaselineThreshold";
            this.acqBaselineThreshold.Size = new System.Drawing.Size(181, 20);
            this.acqBaselineThreshold.TabIndex = 2;
            this.acqBaselineThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqEnergyThreshold
            // 
            this.acqEnergyThreshold.AcquisitionFormatString = "{0:0.000}";
            this.acqEnergyThreshold.AcquisitionInputLeft = 100;
            this.acqEnergyThreshold.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqEnergyThreshold.AcquisitionInputWidth = 60;
            this.acqEnergyThreshold.AcquisitionName = "Energy";
            this.acqEnergyThreshold.AcquisitionTag = "energy_threshold";
            this.acqEnergyThreshold.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.KeV;
            this.acqEnergyThreshold.AutoSize = true;
            this.acqEnergyThreshold.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqEnergyThreshold.BackColor = System.Drawing.Color.Transparent;
            this.acqEnergyThreshold.ComboBoxDisableInsert = false;
            this.acqEnergyThreshold.Enabled = false;
            this.acqEnergyThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqEnergyThreshold.Location = new System.Drawing.Point(3, 55);
            this.acqEnergyThreshold.Name = "acqEnergyThreshold";
            this.acqEnergyThreshold.Size = new System.Drawing.Size(181, 20);
            this.acqEnergyThreshold.TabIndex = 3;
            this.acqEnergyThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBox6
            // 
            this.groupBox6.AutoSize = true;
            this.groupBox6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox6.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox6.Location = new System.Drawing.Point(3, 210);
            this.groupBox6.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBox6.Panel
            // 
            this.groupBox6.Panel.AutoSize = true;
            this.groupBox6.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox6.Panel.Controls.Add(this.acqEnergyCoeffScale);
            this.groupBox6.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBox6.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBox6.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBox6.Panel.Name = "Panel";
            this.groupBox6.Panel.Size = new System.Drawing.Size(220, 26);
            this.groupBox6.Panel.TabIndex = 0;
            this.groupBox6.Size = new System.Drawing.Size(232, 51);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Slow Filter";
            this.groupBox6.Visible = false;
            // 
            // acqEnergyCoeffScale
            // 
            this.acqEnergyCoeffScale.AcquisitionFormatString = "{0:0.000}";
            this.acqEnergyCoeffScale.AcquisitionInputLeft = 101;
            this.acqEnergyCoeffScale.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqEnergyCoeffScale.AcquisitionInputWidth = 61;
            this.acqEnergyCoeffScale.AcquisitionName = "Energy Coeff Scale";
            this.acqEnergyCoeffScale.AcquisitionTag = "energy_coeff_scale";
            this.acqEnergyCoeffScale.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqEnergyCoeffScale.AutoSize = true;
            this.acqEnergyCoeffScale.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqEnergyCoeffScale.BackColor = System.Drawing.Color.Transparent;
            this.acqEnergyCoeffScale.ComboBoxDisableInsert = false;
            this.acqEnergyCoeffScale.Enabled = false;
            this.acqEnergyCoeffScale.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqEnergyCoeffScale.Location = new System.Drawing.Point(3, 3);
            this.acqEnergyCoeffScale.Name = "acqEnergyCoeffScale";
            this.acqEnergyCoeffScale.Size = new System.Drawing.Size(162, 20);
            this.acqEnergyCoeffScale.TabIndex = 0;
            this.acqEnergyCoeffScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxMCA
            // 
            this.groupBoxMCA.AutoSize = true;
            this.groupBoxMCA.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxMCA.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxMCA.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxMCA.Location = new System.Drawing.Point(3, 267);
            this.groupBoxMCA.MinimumSize = new System.Drawing.Size(232, 20);
            this.groupBoxMCA.Name = "groupBoxMCA";
            this.groupBoxMCA.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBoxMCA.Panel
            // 
            this.groupBoxMCA.Panel.AutoSize = true;
            this.groupBoxMCA.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxMCA.Panel.Controls.Add(this.acqNumberBins);
            this.groupBoxMCA.Panel.Controls.Add(this.acqMCABinWidth);
            this.groupBoxMCA.Panel.Controls.Add(this.acqDynamicRange);
            this.groupBoxMCA.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxMCA.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBoxMCA.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBoxMCA.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBoxMCA.Panel.Name = "Panel";
            this.groupBoxMCA.Panel.Size = new System.Drawing.Size(220, 80);
            this.groupBoxMCA.Panel.TabIndex = 0;
            this.groupBoxMCA.Size = new System.Drawing.Size(232, 105);
            this.groupBoxMCA.TabIndex = 4;
            this.groupBoxMCA.TabStop = false;
            this.groupBoxMCA.Text = "MCA";
            this.groupBoxMCA.Visible = false;
            // 
            // acqNumberBins
            // 
            this.acqNumberBins.AcquisitionFormatString = "{0:g}";
            this.acqNumberBins.AcquisitionInputLeft = 100;
            this.acqNumberBins.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqNumberBins.AcquisitionInputWidth = 60;
            this.acqNumberBins.AcquisitionName = "Number of Bins";
            this.acqNumberBins.AcquisitionTag = "number_mca_channels";
            this.acqNumberBins.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqNumberBins.AutoSize = true;
            this.acqNumberBins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqNumberBins.BackColor = System.Drawing.Color.Transparent;
            this.acqNumberBins.ComboBoxDisableInsert = false;
            this.acqNumberBins.Enabled = false;
            this.acqNumberBins.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqNumberBins.Location = new System.Drawing.Point(3, 3);
            this.acqNumberBins.Name = "acqNumberBins";
            this.acqNumberBins.Size = new System.Drawing.Size(160, 20);
            this.acqNumberBins.TabIndex = 0;
            this.acqNumberBins.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqMCABinWidth
            // 
            this.acqMCABinWidth.AcquisitionFormatString = "{0:0.000}";
            this.acqMCABinWidth.AcquisitionInputLeft = 100;
            this.acqMCABinWidth.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqMCABinWidth.AcquisitionInputWidth = 60;
            this.acqMCABinWidth.AcquisitionName = "MCA Bin Width";
            this.acqMCABinWidth.AcquisitionTag = "mca_bin_width";
            this.acqMCABinWidth.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.eV;
            this.acqMCABinWidth.AutoSize = true;
            this.acqMCABinWidth.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqMCABinWidth.BackColor = System.Drawing.Color.Transparent;
            this.acqMCABinWidth.ComboBoxDisableInsert = false;
            this.acqMCABinWidth.Enabled = false;
            this.acqMCABinWidth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqMCABinWidth.Location = new System.Drawing.Point(3, 29);
            this.acqMCABinWidth.Name = "acqMCABinWidth";
            this.acqMCABinWidth.Size = new System.Drawing.Size(198, 20);
            this.acqMCABinWidth.TabIndex = 1;
            this.acqMCABinWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqDynamicRange
            // 
            this.acqDynamicRange.AcquisitionFormatString = "{0:0.000}";
            this.acqDynamicRange.AcquisitionInputLeft = 100;
            this.acqDynamicRange.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqDynamicRange.AcquisitionInputWidth = 60;
            this.acqDynamicRange.AcquisitionName = "Dynamic Range";
            this.acqDynamicRange.AcquisitionTag = "dynamic_range";
            this.acqDynamicRange.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.KeV;
            this.acqDynamicRange.AutoSize = true;
            this.acqDynamicRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqDynamicRange.BackColor = System.Drawing.Color.Transparent;
            this.acqDynamicRange.ComboBoxDisableInsert = false;
            this.acqDynamicRange.Enabled = false;
            this.acqDynamicRange.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqDynamicRange.Location = new System.Drawing.Point(3, 55);
            this.acqDynamicRange.Name = "acqDynamicRange";
            this.acqDynamicRange.Size = new System.Drawing.Size(181, 22);
            this.acqDynamicRange.TabIndex = 2;
            this.acqDynamicRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxGate
            // 
            this.groupBoxGate.AutoSize = true;
            this.groupBoxGate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxGate.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxGate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxGate.Location = new System.Drawing.Point(3, 378);
            this.groupBoxGate.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBoxGate.Name = "groupBoxGate";
            this.groupBoxGate.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBoxGate.Panel
            // 
            this.groupBoxGate.Panel.AutoSize = true;
            this.groupBoxGate.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxGate.Panel.Controls.Add(this.acqIgnoreGate);
            this.groupBoxGate.Panel.Controls.Add(this.acqGatePolarity);
            this.groupBoxGate.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxGate.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBoxGate.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBoxGate.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBoxGate.Panel.Name = "Panel";
            this.groupBoxGate.Panel.Size = new System.Drawing.Size(220, 57);
            this.groupBoxGate.Panel.TabIndex = 0;
            this.groupBoxGate.Size = new System.Drawing.Size(232, 82);
            this.groupBoxGate.TabIndex = 5;
            this.groupBoxGate.TabStop = false;
            this.groupBoxGate.Text = "GATE Control";
            this.groupBoxGate.Visible = false;
            // 
            // acqIgnoreGate
            // 
            this.acqIgnoreGate.AcquisitionFormatString = "{0:g}";
            this.acqIgnoreGate.AcquisitionInputLeft = 0;
            this.acqIgnoreGate.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.CheckBox;
            this.acqIgnoreGate.AcquisitionInputWidth = 89;
            this.acqIgnoreGate.AcquisitionName = "Ignore GATE";
            this.acqIgnoreGate.AcquisitionTag = "gate_ignore";
            this.acqIgnoreGate.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqIgnoreGate.AutoSize = true;
            this.acqIgnoreGate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqIgnoreGate.BackColor = System.Drawing.Color.Transparent;
            this.acqIgnoreGate.ComboBoxDisableInsert = false;
            this.acqIgnoreGate.Enabled = false;
            this.acqIgnoreGate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqIgnoreGate.Location = new System.Drawing.Point(3, 3);
            this.acqIgnoreGate.Name = "acqIgnoreGate";
            this.acqIgnoreGate.Size = new System.Drawing.Size(92, 23);
            this.acqIgnoreGate.TabIndex = 0;
            this.acqIgnoreGate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqGatePolarity
            // 
            this.acqGatePolarity.AcquisitionFormatString = "{0:0.000}";
            this.acqGatePolarity.AcquisitionInputLeft = 85;
            this.acqGatePolarity.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqGatePolarity.AcquisitionInputWidth = 120;
            this.acqGatePolarity.AcquisitionName = "GATE Polarity";
            this.acqGatePolarity.AcquisitionTag = "input_logic_polarity";
            this.acqGatePolarity.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqGatePolarity.AutoSize = true;
            this.acqGatePolarity.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqGatePolarity.BackColor = System.Drawing.Color.Transparent;
            this.acqGatePolarity.ComboBoxDisableInsert = true;
            this.acqGatePolarity.Enabled = false;
            this.acqGatePolarity.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqGatePolarity.Location = new System.Drawing.Point(3, 32);
            this.acqGatePolarity.Name = "acqGatePolarity";
            this.acqGatePolarity.Size = new System.Drawing.Size(205, 22);
            this.acqGatePolarity.TabIndex = 1;
            this.acqGatePolarity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxBaseline
            // 
            this.groupBoxBaseline.AutoSize = true;
            this.groupBoxBaseline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxBaseline.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxBaseline.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxBaseline.Location = new System.Drawing.Point(3, 466);
            this.groupBoxBaseline.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBoxBaseline.Name = "groupBoxBaseline";
            this.groupBoxBaseline.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBoxBaseline.Panel
            // 
            this.groupBoxBaseline.Panel.AutoSize = true;
            this.groupBoxBaseline.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxBaseline.Panel.Controls.Add(this.acqBaselineAverage);
            this.groupBoxBaseline.Panel.Controls.Add(this.acqBaselineFilter);
            this.groupBoxBaseline.Panel.Controls.Add(this.acqBaselineCut);
            this.groupBoxBaseline.Panel.Controls.Add(this.acqEnableBaseline);
            this.groupBoxBaseline.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBaseline.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBoxBaseline.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBoxBaseline.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBoxBaseline.Panel.Name = "Panel";
            this.groupBoxBaseline.Panel.Size = new System.Drawing.Size(220, 111);
            this.groupBoxBaseline.Panel.TabIndex = 0;
            this.groupBoxBaseline.Size = new System.Drawing.Size(232, 136);
            this.groupBoxBaseline.TabIndex = 6;
            this.groupBoxBaseline.TabStop = false;
            this.groupBoxBaseline.Text = "Baseline";
            this.groupBoxBaseline.Visible = false;
            // 
            // acqBaselineAverage
            // 
            this.acqBaselineAverage.AcquisitionFormatString = "{0:g}";
            this.acqBaselineAverage.AcquisitionInputLeft = 100;
            this.acqBaselineAverage.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqBaselineAverage.AcquisitionInputWidth = 60;
            this.acqBaselineAverage.AcquisitionName = "Baseline Average";
            this.acqBaselineAverage.AcquisitionTag = "baseline_average";
            this.acqBaselineAverage.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.Samples;
            this.acqBaselineAverage.AutoSize = true;
            this.acqBaselineAverage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqBaselineAverage.BackColor = System.Drawing.Color.Transparent;
            this.acqBaselineAverage.ComboBoxDisableInsert = false;
            this.acqBaselineAverage.Enabled = false;
            this.acqBaselineAverage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaselineAverage.Location = new System.Drawing.Point(3, 3);
            this.acqBaselineAverage.Name = "acqBaselineAverage";
            this.acqBaselineAverage.Size = new System.Drawing.Size(207, 22);
            this.acqBaselineAverage.TabIndex = 0;
            this.acqBaselineAverage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBaselineFilter
            // 
            this.acqBaselineFilter.AcquisitionFormatString = "{0:g}";
            this.acqBaselineFilter.AcquisitionInputLeft = 100;
            this.acqBaselineFilter.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqBaselineFilter.AcquisitionInputWidth = 60;
            this.acqBaselineFilter.AcquisitionName = "Baseline Average";
            this.acqBaselineFilter.AcquisitionTag = "baseline_filter_length";
            this.acqBaselineFilter.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.Samples;
            this.acqBaselineFilter.AutoSize = true;
            this.acqBaselineFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqBaselineFilter.BackColor = System.Drawing.Color.Transparent;
            this.acqBaselineFilter.ComboBoxDisableInsert = false;
            this.acqBaselineFilter.Enabled = false;
            this.acqBaselineFilter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaselineFilter.Location = new System.Drawing.Point(3, 31);
            this.acqBaselineFilter.Name = "acqBaselineFilter";
            this.acqBaselineFilter.Size = new System.Drawing.Size(207, 22);
            this.acqBaselineFilter.TabIndex = 0;
            this.acqBaselineFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBaselineCut
            // 
            this.acqBaselineCut.AcquisitionFormatString = "{0:g}";
            this.acqBaselineCut.AcquisitionInputLeft = 100;
            this.acqBaselineCut.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqBaselineCut.AcquisitionInputWidth = 60;
            this.acqBaselineCut.AcquisitionName = "Baseline Cut";
            this.acqBaselineCut.AcquisitionTag = "baseline_cut";
            this.acqBaselineCut.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.PercentRule;
            this.acqBaselineCut.AutoSize = true;
            this.acqBaselineCut.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqBaselineCut.BackColor = System.Drawing.Color.Transparent;
            this.acqBaselineCut.ComboBoxDisableInsert = false;
            this.acqBaselineCut.Enabled = false;
            this.acqBaselineCut.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaselineCut.Location = new System.Drawing.Point(3, 59);
            this.acqBaselineCut.Name = "acqBaselineCut";
            this.acqBaselineCut.Size = new System.Drawing.Size(177, 20);
            this.acqBaselineCut.TabIndex = 1;
            this.acqBaselineCut.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqEnableBaseline
            // 
            this.acqEnableBaseline.AcquisitionFormatString = "{0:g}";
            this.acqEnableBaseline.AcquisitionInputLeft = 0;
            this.acqEnableBaseline.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.CheckBox;
            this.acqEnableBaseline.AcquisitionInputWidth = 124;
            this.acqEnableBaseline.AcquisitionName = "Enable Baseline Cut";
            this.acqEnableBaseline.AcquisitionTag = "enable_baseline_cut";
            this.acqEnableBaseline.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqEnableBaseline.AutoSize = true;
            this.acqEnableBaseline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqEnableBaseline.BackColor = System.Drawing.Color.Transparent;
            this.acqEnableBaseline.ComboBoxDisableInsert = false;
            this.acqEnableBaseline.Enabled = false;
            this.acqEnableBaseline.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqEnableBaseline.Location = new System.Drawing.Point(3, 85);
            this.acqEnableBaseline.Name = "acqEnableBaseline";
            this.acqEnableBaseline.Size = new System.Drawing.Size(127, 23);
            this.acqEnableBaseline.TabIndex = 2;
            this.acqEnableBaseline.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBox7
            // 
            this.groupBox7.AutoSize = true;
            this.groupBox7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox7.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox7.Location = new System.Drawing.Point(3, 608);
            this.groupBox7.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBox7.Panel
            // 
            this.groupBox7.Panel.AutoSize = true;
            this.groupBox7.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox7.Panel.Controls.Add(this.acqTempCorrection);
            this.groupBox7.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox7.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBox7.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBox7.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBox7.Panel.Name = "Panel";
            this.groupBox7.Panel.Size = new System.Drawing.Size(220, 28);
            this.groupBox7.Panel.TabIndex = 0;
            this.groupBox7.Size = new System.Drawing.Size(232, 53);
            this.groupBox7.TabIndex = 7;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Gain Correction";
            this.groupBox7.Visible = false;
            // 
            // acqTempCorrection
            // 
            this.acqTempCorrection.AcquisitionFormatString = "{0:0.000}";
            this.acqTempCorrection.AcquisitionInputLeft = 20;
            this.acqTempCorrection.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqTempCorrection.AcquisitionInputWidth = 160;
            this.acqTempCorrection.AcquisitionName = "";
            this.acqTempCorrection.AcquisitionTag = "temp_correction";
            this.acqTempCorrection.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqTempCorrection.AutoSize = true;
            this.acqTempCorrection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqTempCorrection.BackColor = System.Drawing.Color.Transparent;
            this.acqTempCorrection.ComboBoxDisableInsert = false;
            this.acqTempCorrection.Enabled = false;
            this.acqTempCorrection.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqTempCorrection.Location = new System.Drawing.Point(3, 3);
            this.acqTempCorrection.Name = "acqTempCorrection";
            this.acqTempCorrection.Size = new System.Drawing.Size(180, 22);
            this.acqTempCorrection.TabIndex = 0;
            this.acqTempCorrection.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxFalconPulseControl
            // 
            this.groupBoxFalconPulseControl.AutoSize = true;
            this.groupBoxFalconPulseControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxFalconPulseControl.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxFalconPulseControl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxFalconPulseControl.Location = new System.Drawing.Point(3, 667);
            this.groupBoxFalconPulseControl.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBoxFalconPulseControl.Name = "groupBoxFalconPulseControl";
            this.groupBoxFalconPulseControl.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBoxFalconPulseControl.Panel
            // 
            this.groupBoxFalconPulseControl.Panel.AutoSize = true;
            this.groupBoxFalconPulseControl.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxFalconPulseControl.Panel.Controls.Add(this.acqDetectionThreshold);
            this.groupBoxFalconPulseControl.Panel.Controls.Add(this.acqMinPulsePairSeparation);
            this.groupBoxFalconPulseControl.Panel.Controls.Add(this.acqDetectionFilter);
            this.groupBoxFalconPulseControl.Panel.Controls.Add(this.acqRisetimeOpt);
            this.groupBoxFalconPulseControl.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFalconPulseControl.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBoxFalconPulseControl.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBoxFalconPulseControl.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBoxFalconPulseControl.Panel.Name = "Panel";
            this.groupBoxFalconPulseControl.Panel.Size = new System.Drawing.Size(220, 111);
            this.groupBoxFalconPulseControl.Panel.TabIndex = 0;
            this.groupBoxFalconPulseControl.Size = new System.Drawing.Size(232, 136);
            this.groupBoxFalconPulseControl.TabIndex = 8;
            this.groupBoxFalconPulseControl.TabStop = false;
            this.groupBoxFalconPulseControl.Text = "Pulse Control";
            this.groupBoxFalconPulseControl.Visible = false;
            // 
            // acqDetectionThreshold
            // 
            this.acqDetectionThreshold.AcquisitionFormatString = "{0:0.000}";
            this.acqDetectionThreshold.AcquisitionInputLeft = 105;
            this.acqDetectionThreshold.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqDetectionThreshold.AcquisitionInputWidth = 60;
            this.acqDetectionThreshold.AcquisitionName = "Detection Threshold";
            this.acqDetectionThreshold.AcquisitionTag = "detection_threshold";
            this.acqDetectionThreshold.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqDetectionThreshold.AutoSize = true;
            this.acqDetectionThreshold.BackColor = System.Drawing.Color.Transparent;
            this.acqDetectionThreshold.ComboBoxDisableInsert = false;
            this.acqDetectionThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqDetectionThreshold.Location = new System.Drawing.Point(3, 3);
            this.acqDetectionThreshold.Name = "acqDetectionThreshold";
            this.acqDetectionThreshold.Size = new System.Drawing.Size(165, 20);
            this.acqDetectionThreshold.TabIndex = 0;
            this.acqDetectionThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqMinPulsePairSeparation
            // 
            this.acqMinPulsePairSeparation.AcquisitionFormatString = "{0:0}";
            this.acqMinPulsePairSeparation.AcquisitionInputLeft = 105;
            this.acqMinPulsePairSeparation.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqMinPulsePairSeparation.AcquisitionInputWidth = 60;
            this.acqMinPulsePairSeparation.AcquisitionName = "Min. Separation";
            this.acqMinPulsePairSeparation.AcquisitionTag = "min_pulse_pair_separation";
            this.acqMinPulsePairSeparation.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.ns;
            this.acqMinPulsePairSeparation.AutoSize = true;
            this.acqMinPulsePairSeparation.BackColor = System.Drawing.Color.Transparent;
            this.acqMinPulsePairSeparation.ComboBoxDisableInsert = false;
            this.acqMinPulsePairSeparation.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqMinPulsePairSeparation.Location = new System.Drawing.Point(3, 29);
            this.acqMinPulsePairSeparation.Name = "acqMinPulsePairSeparation";
            this.acqMinPulsePairSeparation.Size = new System.Drawing.Size(184, 20);
            this.acqMinPulsePairSeparation.TabIndex = 1;
            this.acqMinPulsePairSeparation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqDetectionFilter
            // 
            this.acqDetectionFilter.AcquisitionFormatString = "{0:0}";
            this.acqDetectionFilter.AcquisitionInputLeft = 105;
            this.acqDetectionFilter.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqDetectionFilter.AcquisitionInputWidth = 100;
            this.acqDetectionFilter.AcquisitionName = "Detection Filter";
            this.acqDetectionFilter.AcquisitionTag = "detection_filter";
            this.acqDetectionFilter.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqDetectionFilter.AutoSize = true;
            this.acqDetectionFilter.BackColor = System.Drawing.Color.Transparent;
            this.acqDetectionFilter.ComboBoxDisableInsert = true;
            this.acqDetectionFilter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqDetectionFilter.Location = new System.Drawing.Point(3, 55);
            this.acqDetectionFilter.Name = "acqDetectionFilter";
            this.acqDetectionFilter.Size = new System.Drawing.Size(205, 22);
            this.acqDetectionFilter.TabIndex = 2;
            this.acqDetectionFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqRisetimeOpt
            // 
            this.acqRisetimeOpt.AcquisitionFormatString = "{0:0}";
            this.acqRisetimeOpt.AcquisitionInputLeft = 105;
            this.acqRisetimeOpt.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBoxAndUDSB;
            this.acqRisetimeOpt.AcquisitionInputWidth = 60;
            this.acqRisetimeOpt.AcquisitionName = "Risetime Optim.";
            this.acqRisetimeOpt.AcquisitionTag = "risetime_optimization";
            this.acqRisetimeOpt.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.ns;
            this.acqRisetimeOpt.AutoSize = true;
            this.acqRisetimeOpt.BackColor = System.Drawing.Color.Transparent;
            this.acqRisetimeOpt.ComboBoxDisableInsert = false;
            this.acqRisetimeOpt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqRisetimeOpt.Location = new System.Drawing.Point(3, 83);
            this.acqRisetimeOpt.Name = "acqRisetimeOpt";
            this.acqRisetimeOpt.Size = new System.Drawing.Size(184, 25);
            this.acqRisetimeOpt.TabIndex = 3;
            this.acqRisetimeOpt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxFalconBinScaling
            // 
            this.groupBoxFalconBinScaling.AutoSize = true;
            this.groupBoxFalconBinScaling.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxFalconBinScaling.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxFalconBinScaling.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxFalconBinScaling.Location = new System.Drawing.Point(3, 809);
            this.groupBoxFalconBinScaling.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBoxFalconBinScaling.Name = "groupBoxFalconBinScaling";
            this.groupBoxFalconBinScaling.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBoxFalconBinScaling.Panel
            // 
            this.groupBoxFalconBinScaling.Panel.AutoSize = true;
            this.groupBoxFalconBinScaling.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxFalconBinScaling.Panel.Controls.Add(this.acqScaleFactor);
            this.groupBoxFalconBinScaling.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFalconBinScaling.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBoxFalconBinScaling.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBoxFalconBinScaling.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBoxFalconBinScaling.Panel.Name = "Panel";
            this.groupBoxFalconBinScaling.Panel.Size = new System.Drawing.Size(220, 26);
            this.groupBoxFalconBinScaling.Panel.TabIndex = 0;
            this.groupBoxFalconBinScaling.Size = new System.Drawing.Size(232, 51);
            this.groupBoxFalconBinScaling.TabIndex = 9;
            this.groupBoxFalconBinScaling.TabStop = false;
            this.groupBoxFalconBinScaling.Text = "Bin Scaling";
            this.groupBoxFalconBinScaling.Visible = false;
            // 
            // acqScaleFactor
            // 
            this.acqScaleFactor.AcquisitionFormatString = "{0:0.000}";
            this.acqScaleFactor.AcquisitionInputLeft = 100;
            this.acqScaleFactor.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBox;
            this.acqScaleFactor.AcquisitionInputWidth = 60;
            this.acqScaleFactor.AcquisitionName = "Scale Factor";
            this.acqScaleFactor.AcquisitionTag = "scale_factor";
            this.acqScaleFactor.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqScaleFactor.AutoSize = true;
            this.acqScaleFactor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqScaleFactor.BackColor = System.Drawing.Color.Transparent;
            this.acqScaleFactor.ComboBoxDisableInsert = false;
            this.acqScaleFactor.Enabled = false;
            this.acqScaleFactor.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqScaleFactor.Location = new System.Drawing.Point(3, 3);
            this.acqScaleFactor.Name = "acqScaleFactor";
            this.acqScaleFactor.Size = new System.Drawing.Size(160, 20);
            this.acqScaleFactor.TabIndex = 0;
            this.acqScaleFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxResetBlanking
            // 
            this.groupBoxResetBlanking.AutoSize = true;
            this.groupBoxResetBlanking.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxResetBlanking.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxResetBlanking.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxResetBlanking.Location = new System.Drawing.Point(3, 866);
            this.groupBoxResetBlanking.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBoxResetBlanking.Name = "groupBoxResetBlanking";
            this.groupBoxResetBlanking.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBoxResetBlanking.Panel
            // 
            this.groupBoxResetBlanking.Panel.AutoSize = true;
            this.groupBoxResetBlanking.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxResetBlanking.Panel.Controls.Add(this.acqBlankingEnable);
            this.groupBoxResetBlanking.Panel.Controls.Add(this.acqBlankingThreshold);
            this.groupBoxResetBlanking.Panel.Controls.Add(this.acqBlankingPre);
            this.groupBoxResetBlanking.Panel.Controls.Add(this.acqBlankingPost);
            this.groupBoxResetBlanking.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxResetBlanking.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBoxResetBlanking.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBoxResetBlanking.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBoxResetBlanking.Panel.Name = "Panel";
            this.groupBoxResetBlanking.Panel.Size = new System.Drawing.Size(220, 123);
            this.groupBoxResetBlanking.Panel.TabIndex = 0;
            this.groupBoxResetBlanking.Size = new System.Drawing.Size(232, 148);
            this.groupBoxResetBlanking.TabIndex = 10;
            this.groupBoxResetBlanking.TabStop = false;
            this.groupBoxResetBlanking.Text = "Reset Blanking";
            this.groupBoxResetBlanking.Visible = false;
            // 
            // acqBlankingEnable
            // 
            this.acqBlankingEnable.AcquisitionFormatString = "{0:0}";
            this.acqBlankingEnable.AcquisitionInputLeft = 0;
            this.acqBlankingEnable.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.CheckBox;
            this.acqBlankingEnable.AcquisitionInputWidth = 61;
            this.acqBlankingEnable.AcquisitionName = "Enable";
            this.acqBlankingEnable.AcquisitionTag = "reset_blanking_enable";
            this.acqBlankingEnable.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqBlankingEnable.AutoSize = true;
            this.acqBlankingEnable.BackColor = System.Drawing.Color.Transparent;
            this.acqBlankingEnable.ComboBoxDisableInsert = false;
            this.acqBlankingEnable.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBlankingEnable.Location = new System.Drawing.Point(3, 3);
            this.acqBlankingEnable.Name = "acqBlankingEnable";
            this.acqBlankingEnable.Size = new System.Drawing.Size(64, 24);
            this.acqBlankingEnable.TabIndex = 0;
            this.acqBlankingEnable.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBlankingThreshold
            // 
            this.acqBlankingThreshold.AcquisitionFormatString = "{0:0.000}";
            this.acqBlankingThreshold.AcquisitionInputLeft = 65;
            this.acqBlankingThreshold.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBoxAndUDSB;
            this.acqBlankingThreshold.AcquisitionInputWidth = 80;
            this.acqBlankingThreshold.AcquisitionName = "Threshold";
            this.acqBlankingThreshold.AcquisitionTag = "reset_blanking_threshold";
            this.acqBlankingThreshold.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqBlankingThreshold.AutoSize = true;
            this.acqBlankingThreshold.BackColor = System.Drawing.Color.Transparent;
            this.acqBlankingThreshold.ComboBoxDisableInsert = false;
            this.acqBlankingThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBlankingThreshold.Location = new System.Drawing.Point(3, 33);
            this.acqBlankingThreshold.Name = "acqBlankingThreshold";
            this.acqBlankingThreshold.Size = new System.Drawing.Size(148, 25);
            this.acqBlankingThreshold.TabIndex = 1;
            this.acqBlankingThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBlankingPre
            // 
            this.acqBlankingPre.AcquisitionFormatString = "{0:0}";
            this.acqBlankingPre.AcquisitionInputLeft = 65;
            this.acqBlankingPre.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBoxAndUDSB;
            this.acqBlankingPre.AcquisitionInputWidth = 80;
            this.acqBlankingPre.AcquisitionName = "Pre";
            this.acqBlankingPre.AcquisitionTag = "reset_blanking_presamples";
            this.acqBlankingPre.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.Samples;
            this.acqBlankingPre.AutoSize = true;
            this.acqBlankingPre.BackColor = System.Drawing.Color.Transparent;
            this.acqBlankingPre.ComboBoxDisableInsert = false;
            this.acqBlankingPre.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBlankingPre.Location = new System.Drawing.Point(3, 64);
            this.acqBlankingPre.Name = "acqBlankingPre";
            this.acqBlankingPre.Size = new System.Drawing.Size(192, 25);
            this.acqBlankingPre.TabIndex = 2;
            this.acqBlankingPre.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBlankingPost
            // 
            this.acqBlankingPost.AcquisitionFormatString = "{0:0.000}";
            this.acqBlankingPost.AcquisitionInputLeft = 65;
            this.acqBlankingPost.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumBoxAndUDSB;
            this.acqBlankingPost.AcquisitionInputWidth = 80;
            this.acqBlankingPost.AcquisitionName = "Post";
            this.acqBlankingPost.AcquisitionTag = "reset_blanking_postsamples";
            this.acqBlankingPost.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.Samples;
            this.acqBlankingPost.AutoSize = true;
            this.acqBlankingPost.BackColor = System.Drawing.Color.Transparent;
            this.acqBlankingPost.ComboBoxDisableInsert = false;
            this.acqBlankingPost.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBlankingPost.Location = new System.Drawing.Point(3, 95);
            this.acqBlankingPost.Name = "acqBlankingPost";
            this.acqBlankingPost.Size = new System.Drawing.Size(192, 25);
            this.acqBlankingPost.TabIndex = 3;
            this.acqBlankingPost.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdAcquisitionApply);
            this.panel1.Location = new System.Drawing.Point(3, 1020);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(230, 44);
            this.panel1.TabIndex = 99;
            // 
            // cmdAcquisitionApply
            // 
            this.cmdAcquisitionApply.Enabled = false;
            this.cmdAcquisitionApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdAcquisitionApply.Location = new System.Drawing.Point(3, 8);
            this.cmdAcquisitionApply.Name = "cmdAcquisitionApply";
            this.cmdAcquisitionApply.Size = new System.Drawing.Size(70, 32);
            this.cmdAcquisitionApply.TabIndex = 0;
            this.cmdAcquisitionApply.Text = "Apply";
            this.cmdAcquisitionApply.UseVisualStyleBackColor = true;
            this.cmdAcquisitionApply.Click += new System.EventHandler(this.cmdAcquisitionApply_Click);
            // 
            // PageAcquisition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.flowLayoutPanelPage);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PageAcquisition";
            this.Size = new System.Drawing.Size(238, 1500);
            this.flowLayoutPanelPage.ResumeLayout(false);
            this.flowLayoutPanelPage.PerformLayout();
            this.grpFilters.Panel.ResumeLayout(false);
            this.grpFilters.Panel.PerformLayout();
            this.grpFilters.ResumeLayout(false);
            this.grpFilters.PerformLayout();
            this.groupBoxThreshold.Panel.ResumeLayout(false);
            this.groupBoxThreshold.Panel.PerformLayout();
            this.groupBoxThreshold.ResumeLayout(false);
            this.groupBoxThreshold.PerformLayout();
            this.groupBox6.Panel.ResumeLayout(false);
            this.groupBox6.Panel.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBoxMCA.Panel.ResumeLayout(false);
            this.groupBoxMCA.Panel.PerformLayout();
            this.groupBoxMCA.ResumeLayout(false);
            this.groupBoxMCA.PerformLayout();
            this.groupBoxGate.Panel.ResumeLayout(false);
            this.groupBoxGate.Panel.PerformLayout();
            this.groupBoxGate.ResumeLayout(false);
            this.groupBoxGate.PerformLayout();
            this.groupBoxBaseline.Panel.ResumeLayout(false);
            this.groupBoxBaseline.Panel.PerformLayout();
            this.groupBoxBaseline.ResumeLayout(false);
            this.groupBoxBaseline.PerformLayout();
            this.groupBox7.Panel.ResumeLayout(false);
            this.groupBox7.Panel.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBoxFalconPulseControl.Panel.ResumeLayout(false);
            this.groupBoxFalconPulseControl.Panel.PerformLayout();
            this.groupBoxFalconPulseControl.ResumeLayout(false);
            this.groupBoxFalconPulseControl.PerformLayout();
            this.groupBoxFalconBinScaling.Panel.ResumeLayout(false);
            this.groupBoxFalconBinScaling.Panel.PerformLayout();
            this.groupBoxFalconBinScaling.ResumeLayout(false);
            this.groupBoxFalconBinScaling.PerformLayout();
            this.groupBoxResetBlanking.Panel.ResumeLayout(false);
            this.groupBoxResetBlanking.Panel.PerformLayout();
            this.groupBoxResetBlanking.ResumeLayout(false);
            this.groupBoxResetBlanking.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
