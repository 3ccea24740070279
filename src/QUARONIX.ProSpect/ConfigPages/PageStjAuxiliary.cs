/*
 * Builds a configuration page that reads and writes auxiliary-module settings through the shared
 * _Handel wrapper and shows only the groups that fit the detected module type.
 * InitHandelDependentUI and the ModuleUpdated handler both detect the type, set panel visibility,
 * then pull current values from the hardware, and they rely on _currentModuleType and
 * _pmtTriggerModuleIndex being set before the later steps read them. Edits are tracked by three
 * AcquisitionControls sets, one per group, and pushed back either by parameter name (pulser) or
 * through the first channel of a module (anode and dynode master). The enable buttons keep the
 * on/off state in their own text, and their Tag holds the parameter name.
 */
using System;
using System.Windows.Forms;

using QUARONIX.Components;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.ConfigPages
{
    public partial class PageStjAuxiliary : ConfigPage
    {
        /// <summary>
        /// Poll interval for the load timer; multiplied by 1000 because Timer.Interval is in
        /// milliseconds, giving 5000.
        /// </summary>
        private const int UPDATE_ANALOG_DELAY_SECONDS = 5;

        /// <summary>
        /// Holds the enum's default value until DetectModuleType succeeds; visibility and refresh
        /// logic branch on it.
        /// </summary>
        private HandelStj.CodeVar _currentModuleType;
        /// <summary>
        /// Null when no trigger module was found or the lookup threw; set only by
        /// FindPmtTriggerModule, which runs in InitHandelDependentUI and not on module updates.
        /// </summary>
        private int? _pmtTriggerModuleIndex;

        /// <summary>
        /// Each set tracks pending edits for one group box; they are filled from those boxes in
        /// InitializeAcquisitionValues.
        /// </summary>
        private AcquisitionControls _pulserSettings = new AcquisitionControls();
        private AcquisitionControls _anodeSettings = new AcquisitionControls();
        private AcquisitionControls _dynodeSetting = new AcquisitionControls();

        private Timer _pageLoadTimer = new Timer();

        /// <summary>
        /// InitializeComponent must run first because InitializeAcquisitionValues reads the
        /// controls it creates. The ModuleUpdated subscription made here is removed in Dispose.
        /// </summary>
        public PageStjAuxiliary(QUARONIX.Components.HandelWrap handelWrapRef)
            : base(handelWrapRef)
        {
            PageName = "Auxiliary";

            InitializeComponent();
            InitializeAcquisitionValues();

            _pageLoadTimer.Interval = UPDATE_ANALOG_DELAY_SECONDS * 1000;
            _pageLoadTimer.Tick += new EventHandler(_pageLoadTimer_Tick);

            handelWrapRef.Channels.ModuleUpdated +=
                new EventHandler(handelWrapRef_ModuleUpdated);
        }

        #region Properties

        /// <summary>
        /// Reading this while no trigger module is known throws InvalidOperationException, since
        /// Value is read on a null int?.
        /// </summary>
        public int PmtTriggerModuleIndex
        {
            get { return _pmtTriggerModuleIndex.Value; }
        }

        #endregion

        #region Events

        #region Form Events

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Unsubscribing with a new delegate works because delegates compare equal by target
            // and method, so this removes the one added in the constructor.
            if (disposing && _Handel != null)
            {
                _Handel.Channels.ModuleUpdated -=
                    new EventHandler(handelWrapRef_ModuleUpdated);
            }

            if (disposing && _pageLoadTimer != null)
            {
                // dispose and cleanup timer
                _pageLoadTimer.Tick -= new EventHandler(_pageLoadTimer_Tick);
                _pageLoadTimer.Stop();
                _pageLoadTimer.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Handel Events

        /// <summary>
        /// Type detection comes first because SetPanelVisibility and UpdateAcquisitionValues both
        /// branch on _currentModuleType; the trigger-module index is not searched again here.
        /// </summary>
        private void handelWrapRef_ModuleUpdated(Object sender, EventArgs e)
        {
            DetectModuleType();
            SetPanelVisibility();
            UpdateAnalogModuleInfo();
            try
            {
                UpdateAcquisitionValues();
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        #endregion

        #region Timer Events

        /// <summary>
        /// The timer keeps ticking every five seconds while the board cannot talk; the first tick
        /// that finds it ready stops the timer and refreshes the module info once.
        /// </summary>
        private void _pageLoadTimer_Tick(object sender, EventArgs e)
        {
            if (_Handel.CanTalk)
            {
                _pageLoadTimer.Stop();
                UpdateAnalogModuleInfo();
            }
        }

        #endregion

        #region Button Events

        /// <summary>
        /// The info is refreshed before the toggle, so the detection value and revision are read
        /// from the board before the control parameter is written.
        /// </summary>
        private void buttonEnableAnalog_Click(object sender, EventArgs e)
        {
            UpdateAnalogModuleInfo();
            ToggleEnableButton(buttonEnableAnalog);
        }

        private void buttonEnableRelay_Click(object sender, EventArgs e)
        {
            ToggleEnableButton(buttonEnableRelay);

        }

        private void buttonEnablePulser_Click(object sender, EventArgs e)
        {
            ToggleEnableButton(buttonEnablePulser);
        }

        private void cmdApplyPulserSettings_Click(object sender, System.EventArgs e)
        {
            Apply();
        }

        /// <summary>
        /// The button stays disabled after applying; only a later edit in the anode group turns it
        /// back on through AcqInputUpdated.
        /// </summary>
        private void buttonApplyDynodeThresh_Click(object sender, EventArgs e)
        {
            buttonApplyDynodeThresh.Enabled = false;
            buttonApplyDynodeThresh.Text = "Applying...";
            ApplyAcqControl(_Handel.Channels.ActiveModuleIndex, _anodeSettings);
            buttonApplyDynodeThresh.Text = "Apply";
        }

        private void buttonDynodeMasterApply_Click(object sender, EventArgs e)
        {
            // This handler is also reached by pressing Enter in the dynode group, so it must
            // return when no trigger module index is known.
            if (false == _pmtTriggerModuleIndex.HasValue)
                return;

            buttonDynodeMasterApply.Enabled = false;
            buttonDynodeMasterApply.Text = "Applying...";
            ApplyAcqControl(_pmtTriggerModuleIndex.Value, _dynodeSetting);
            buttonDynodeMasterApply.Text = "Apply";
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// FindPmtTriggerModule runs first because SetPanelVisibility and UpdateAcquisitionValues
        /// read the index it sets. A HandelException from the value refresh is swallowed here, and
        /// the timer still starts so the module info is retried once the board can talk.
        /// </summary>
        protected override void InitHandelDependentUI()
        {
            try
            {
                FindPmtTriggerModule();

                DetectModuleType();
                SetPanelVisibility();

                UpdateAnalogModuleInfo();
                UpdateAcquisitionValues();
            }
            catch (HandelException)
            {
            }

            _pageLoadTimer.Start();
        }

        /// <summary>
        /// Pulser values are written by parameter name, with NewValue cast to long. If a write
        /// throws, writes already made stay on the board and the pending list is kept, because
        /// ClearChanged runs only after every write succeeds.
        /// </summary>
        public override void Apply()
        {
            cmdApplyPulserSettings.Enabled = false;
            cmdApplyPulserSettings.Text = "Applying...";

            // With no pending changes the button is restored here, because the finally block
            // below is not reached.
            if (_pulserSettings.UpdatedAcqControls.Count == 0)
            {
                cmdApplyPulserSettings.Text = "Apply";
                cmdApplyPulserSettings.Enabled = true;
                return;
            }

            try
            {
                foreach (var input in _pulserSettings.UpdatedAcqControls)
                {
                    _Handel.SetParameter(input.AcquisitionName, (long)input.NewValue);
                }
                _pulserSettings.ClearChanged(true);
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
            finally
            {
                cmdApplyPulserSettings.Text = "Apply";
                cmdApplyPulserSettings.Enabled = true;
            }
        }

        #region Initialization

        /// <summary>
        /// The same six buttons go into both lists, so each is disabled both while disconnected and
        /// while running.
        /// </summary>
        protected override void InitControlDisableList()
        {
            _ControlsDisableOnDisconnect.Add(buttonApplyDynodeThresh);
            _ControlsDisableOnDisconnect.Add(buttonDynodeMasterApply);
            _ControlsDisableOnDisconnect.Add(cmdApplyPulserSettings);
            _ControlsDisableOnDisconnect.Add(buttonEnableAnalog);
            _ControlsDisableOnDisconnect.Add(buttonEnablePulser);
            _ControlsDisableOnDisconnect.Add(buttonEnableRelay);

            _ControlsDisableOnRunning.Add(buttonApplyDynodeThresh);
            _ControlsDisableOnRunning.Add(buttonDynodeMasterApply);
            _ControlsDisableOnRunning.Add(cmdApplyPulserSettings);
            _ControlsDisableOnRunning.Add(buttonEnableAnalog);
            _ControlsDisableOnRunning.Add(buttonEnablePulser);
            _ControlsDisableOnRunning.Add(buttonEnableRelay);
        }

        private void InitializeAcquisitionValues()
        {
            acqAnalogModule.AcquisitionReadOnly = true;

            acquisitionInputTriggerMode.AcquisitionComboBoxItems = 
                new String[] { "Local Trigger", "Global Trigger" };

            // The display format overrides the designer's "{0:0}" so this field shows three
            // decimals.
            acquisitionInputMultLen.AcquisitionScaleFactor = 50;
            acquisitionInputMultLen.AcquisitionFormatString = "{0:0.000}";

            // Pressing Enter in any pulser input applies all pending pulser edits at once.
            _pulserSettings.AddAllAcquisitionControls(groupBoxStjPulser);
            _pulserSettings.AcqInputPressedEnter +=
                delegate(Object _, EventArgs __)
                {
                    Apply();
                };

            _anodeSettings.AddAllAcquisitionControls(groupBoxPmtAnodeTrigger);
            _dynodeSetting.AddAllAcquisitionControls(groupBoxPmtDynodeMaster);

            _anodeSettings.AcqInputPressedEnter +=
                new EventHandler(buttonApplyDynodeThresh_Click);
            _dynodeSetting.AcqInputPressedEnter +=
                new EventHandler(buttonDynodeMasterApply_Click);

            _anodeSettings.AcqInputUpdated +=
                delegate(Object _, EventArgs __)
                {
                    buttonApplyDynodeThresh.Enabled = true;
                };

            _dynodeSetting.AcqInputUpdated +=
                delegate(Object _, EventArgs __)
                {
                    buttonDynodeMasterApply.Enabled = true;
                };
        }

        #endregion

        private void SetPanelVisibility()
        {
            // The pulser and relay boxes show only for STJ. The PMT boxes show for
            // every other type, but the anode box takes input only for PMT256.
            bool stj = (_currentModuleType == HandelStj.CodeVar.STJ);
            groupBoxStjPulser.Visible = stj;
            groupBoxStjRelay.Visible = stj;

            bool straw = (_currentModuleType != HandelStj.CodeVar.STJ);
            groupBoxPmtAnodeTrigger.Visible = straw;
            groupBoxPmtDynodeMaster.Visible = straw;

            // The dynode master box's Visible is set again below from the index alone, so it shows
            // whenever a trigger module was found, even for STJ. Example: STJ with an index gives
            // pulser, relay and dynode master visible and anode hidden.
            bool strawMaster = (_currentModuleType == HandelStj.CodeVar.PMT256);
            groupBoxPmtAnodeTrigger.Enabled = strawMaster;
            groupBoxPmtDynodeMaster.Enabled =
                groupBoxPmtDynodeMaster.Visible =
                    _pmtTriggerModuleIndex.HasValue;
        }

        private void FindPmtTriggerModule()
        {
            try
            {
                // A HandelException leaves the previous index and box title in place.
                _pmtTriggerModuleIndex = HandelStj.FindPmtTriggerModule(_Handel);
                if (_pmtTriggerModuleIndex.HasValue)
                {
                    groupBoxPmtDynodeMaster.Text = 
                        "Dynode Master (Module " + _pmtTriggerModuleIndex.ToString() + ") Settings";
                }   
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        private void DetectModuleType()
        {
            try
            {
                // If detection throws, the previous type is kept and later steps use it.
                _currentModuleType = HandelStj.DetectModuleType(_Handel);
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        /// <summary>
        /// The analog enable button is refreshed for every type; the pulser and relay buttons and
        /// the pulser values only for STJ. The dynode group is read from the trigger module, and
        /// the anode group from the active module only for PMT256.
        /// </summary>
        private void UpdateAcquisitionValues()
        {
            UpdateEnableButton(buttonEnableAnalog);

            if (_currentModuleType == HandelStj.CodeVar.STJ)
            {
                UpdateEnableButton(buttonEnablePulser);
                UpdateEnableButton(buttonEnableRelay);

                foreach (AcquisitionInput item in _pulserSettings)
                {
                    UpdateDspValues(item);
                }
            }

            if (_pmtTriggerModuleIndex.HasValue)
            {
                UpdateAcqControl(_pmtTriggerModuleIndex.Value, _dynodeSetting);
            }

            if (_currentModuleType == HandelStj.CodeVar.PMT256)
            {
                UpdateAcqControl(_Handel.Channels.ActiveModuleIndex, _anodeSettings);
            }
        }

        private void UpdateAnalogModuleInfo()
        {
            try
            {
                // Only bit 30 of the CSR is tested, so the display is 0 or 1. Example: csr
                // 0x40000001 gives 1, and 0x00000001 gives 0.
                uint csr = 0;
                uint STJ_AM_CSR_CAM_MASK = 0x40000000;
                _Handel.BoardOperation("get_csr", ref csr);
                acqAnalogModule.AcquisitionValue =
                    ((csr & STJ_AM_CSR_CAM_MASK) == 0) ? 0 : 1;

                int revision = _Handel.GetParameter("AMREV");
                // The revision is shown in hex, so 26 appears as "Revision: 0x1A".
                labelAnalogModuleRevision.Text = 
                    String.Format("Revision: 0x{0:X}", revision);
                acqAnalogModule.AcquisitionName = 
                    _currentModuleType.ToString() + " detected on module " +
                    _Handel.Channels.ActiveModuleIndex.ToString();
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        /// <summary>
        /// A parameter value of 0 leaves the button offering "Enable" in lime; any non-zero value
        /// makes it offer "Disable" in red.
        /// </summary>
        private void UpdateEnableButton(Button button)
        {
            int enabled = _Handel.GetParameter(button.Tag.ToString());
            SetEnableButtonProperty(button, 0 == enabled);
        }

        /// <summary>
        /// Here enabled means the button offers the Enable action, not that the feature is on.
        /// </summary>
        private static void SetEnableButtonProperty(Button button, bool enabled)
        {
            button.Text = enabled ? "Enable" : "Disable";
            button.BackColor = enabled ? System.Drawing.Color.Lime :
                                         System.Drawing.Color.Red;
        }

        private void ToggleEnableButton(Button button)
        {
            try
            {
                // The button text is the only record of state: "Enable" writes 1 and then flips
                // the button to offer Disable, and anything else writes 0. The button is flipped
                // only if the write did not throw.
                bool enableAction = button.Text == "Enable";

                long value = enableAction ? 1L : 0L;
                _Handel.SetParameter(button.Tag.ToString(), value);

                SetEnableButtonProperty(button, !enableAction);
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        /// <summary>
        /// Updates values from SET/GET dsp parameters.
        /// </summary>
        /// <param name="acqInput"></param>
        private void UpdateDspValues(AcquisitionInput acqInput)
        {
            // Exceptions are not caught here; callers handle them.
            int dspValue = _Handel.GetParameter(acqInput.AcquisitionTag);
            acqInput.AcquisitionValue = dspValue;
        }

        /// <summary>
        /// Updates values from SET/GET PAR parameters.
        /// </summary>
        /// <param name="moduleIndex"></param>
        /// <param name="acqControls"></param>
        private void UpdateAcqControl(int moduleIndex, AcquisitionControls acqControls)
        {
            // A result of -1 means the module has no first channel, so nothing is read and the
            // pending edits stay untouched.
            int firstChannel = _Handel.Channels.FirstChannelInModule(moduleIndex);
            if (firstChannel == -1)
                return;

            // Pending-change state is cleared before the values are overwritten from the board.
            acqControls.ClearChanged(false);

            foreach (var controlout in acqControls)
            {
                if (controlout.AcquisitionTag != null && controlout.AcquisitionTag.Length > 0)
                {
                    bool dwellMismatch = false;
                    // When dwellMismatch comes back true, the control keeps its current value
                    // instead of taking the returned one.
                    double value =  _Handel.GetAcquisitionValue(firstChannel, controlout.AcquisitionTag, ref dwellMismatch);
                    if (!dwellMismatch)
                        controlout.AcquisitionValue = value;
                }
            }               
        }

        /// <summary>
        /// Writes go through the module's first channel. The apply-scope flags are saved, forced on
        /// when ApplyToAll is off, and always restored in the finally block, even on early return
        /// or exception.
        /// </summary>
        private void ApplyAcqControl(int moduleIndex, AcquisitionControls acqControls)
        {
            int firstChannel = _Handel.Channels.FirstChannelInModule(moduleIndex);
            if (firstChannel == -1)
                return;

            if (acqControls.UpdatedAcqControls.Count == 0)
            {
                return;
            }

            bool currentApplyToModule = _Handel.ApplyToModule;
            bool currentApplyToAll = _Handel.ApplyToAll;

            if (!_Handel.ApplyToAll)
            {
                _Handel.ApplyToAll = _Handel.ApplyToModule = true;
            }

            try
            {
                foreach (var acqCtrl in acqControls.UpdatedAcqControls)
                {
                    // An empty tag ends the whole method at once: the finally block restores the
                    // flags, but BoardOperationApply, clearing and the applied event are skipped.
                    if (acqCtrl.AcquisitionTag.Length == 0)
                        return;

                    // let handel do input range checking
                    double value = acqCtrl.NewValue;
                    _Handel.SetAcquisitionValue(firstChannel, acqCtrl.AcquisitionTag, ref value, false);
                    // The control shows whatever value came back through the ref argument, which
                    // may differ from what was entered.
                    acqCtrl.AcquisitionValue = value;
                }

                // Runs once after all values are written, not once per value.
                _Handel.BoardOperationApply();
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
                return;
            }
            finally
            {
                _Handel.ApplyToAll = currentApplyToAll;
                _Handel.ApplyToModule = currentApplyToModule;
            }

            // This runs only when the try completed, so changes are cleared and the applied event
            // fires only when no HandelException was caught above.
            acqControls.ClearChanged(true);
            OnAcquisitionChangesApplied();
        }

        #endregion
    }
}
