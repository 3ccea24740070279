/*
 * Shows and edits the detector's preamplifier settings (type, reset interval or decay time,
 * polarity and gain) and sends edited values to the board through an Apply button. The constructor
 * builds the designer controls, registers them with _AcquisitionControls and subscribes to the
 * GainCalibrated event; Dispose unsubscribes those handlers. InitHandelDependentUI adapts the
 * inputs to what _Handel.Board supports. UpdateFormData re-labels and re-tags the preamp value
 * input from the current DetectorType before the base refresh runs. Apply starts disabled, any
 * input update enables it while _Handel is ready, and each click disables it again.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using QUARONIX.UI;
using QUARONIX.Components;

namespace QUARONIX.ProSpect.ConfigPages
{
	public partial class PageDetector : PageDetectorBase
	{
        #region Constructor / Destructor

        public PageDetector(HandelWrap handelWrapRef)
            : base(handelWrapRef)
        {
            // InitializeComponent must run first so the designer fields exist before
            // InitAcquisitionControls configures and registers them.
            InitializeComponent();
            InitAcquisitionControls();

            handelWrapRef.GainCalibrated += new EventHandler<HandelGainCalibratedEventArgs>(_Handel_GainCalibrated);

            this.PageName = "Detector";
        }

        /// <summary>
        /// Free unmanaged and other managed resources not disposed by the container.
        /// </summary>
        /// <param name="disposing">True:  method was called directly and all embedded components should be disposed.
        /// False: method was called by the destructor and all embedded components should NOT be disposed.  Only disposable unmanaged resources should be freed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // manually added
            if (disposing && _Handel != null)
            {
                _Handel.GainCalibrated -= new EventHandler<HandelGainCalibratedEventArgs>(_Handel_GainCalibrated);
            }

            if (disposing && (_AcquisitionControls != null))
            {
                // Removing freshly created delegates still detaches the earlier handlers, because
                // delegate removal matches on target and method.
                _AcquisitionControls.AcqInputPressedEnter -= new EventHandler(_AcquisitionControls_AcqInputPressedEnter);
                _AcquisitionControls.AcqInputUpdated -= new EventHandler(_AcquisitionControls_AcqInputUpdated);
            }

            base.Dispose(disposing);
        }
        #endregion Constructor / Destructor

        #region Update Methods
        protected override void UpdateFormData(bool refreshHiddenInputs)
        {
            // The preamp type is refreshed first so acqPreampValue carries its new name and tag
            // before the base refresh runs.
            RefreshPreampType();

            base.UpdateFormData(refreshHiddenInputs);
        }

        #endregion

        #region Init Methods
        private void InitAcquisitionControls()
        {
            acqPolarity.AcquisitionComboBoxItems = new string[] { "(-) Negative", "(+) Positive" };
            _AcquisitionControls.AddAllAcquisitionControls(this);
            _AcquisitionControls.AcqInputUpdated += new EventHandler(_AcquisitionControls_AcqInputUpdated);
            _AcquisitionControls.AcqInputPressedEnter += new EventHandler(_AcquisitionControls_AcqInputPressedEnter);
        }

        #endregion

        #region Event Handlers

        private void _AcquisitionControls_AcqInputUpdated(object sender, EventArgs e)
        {
            // Edits made while _Handel is not ready leave Apply disabled, so changes can only be
            // applied over a ready connection.
            if (!_Handel.Ready)
                return;

            cmdDetectorApply.Enabled = true;
        }

        private void cmdDetectorApply_Click(object sender, EventArgs e)
        {
            // The button stays disabled after the apply; only a later AcqInputUpdated enables it
            // again.
            cmdDetectorApply.Enabled = false;
            cmdDetectorApply.Text = "Applying...";

            ApplyAcquisitionChanges(_AcquisitionControls);

            // Replaces the temporary "Applying..." label with "Apply" or "Apply / Save", depending
            // on NeedsSaveSet.
            SetApplyButtonText();
        }

        #endregion

        #region Related UI

        protected override void InitHandelDependentUI()
        {
            // preamp type
            if (_Handel.Board.SupportsPreampTypeSwitching)
            {
                // On boards that can switch preamp type, the Type row becomes an editable combo
                // bound to preamp_type and joins the applied controls. Otherwise it is removed
                // from them and shown as static text.
                lblPreampType.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.ComboBox;
                lblPreampType.AcquisitionTag = "preamp_type";
                lblPreampType.AcquisitionComboBoxItems = new string[] { "reset", "rc_feedback" };
                _AcquisitionControls.Add(lblPreampType);
            }
            else
            {
                _AcquisitionControls.Remove(lblPreampType);
                lblPreampType.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.Static;
            }

            // preamp gain
            if (_Handel.Board.SupportsPreampGain)
            {
                _AcquisitionControls.Add(acqPreampGain);
                acqPreampGain.AcquisitionTag = _Handel.Board.AcquisitionNamePreampGain;
            }
            else
            {
                // Unsupported gain is taken out of the controls passed to ApplyAcquisitionChanges
                // and hidden from the page.
                _AcquisitionControls.Remove(acqPreampGain);
                acqPreampGain.Visible = false;
            }

            acqPolarity.AcquisitionTag = _Handel.Board.AcquisitionNamePolarity;

            SetApplyButtonText();

            // hack -- refreshes the display.  Tabs were redrawing weirdly.
            Application.DoEvents();
        }

        private void SetApplyButtonText()
        {
            cmdDetectorApply.Text = _Handel.Board.NeedsSaveSet ? "Apply / Save" : "Apply";
        }

        private void RefreshPreampType()
        {
            lblPreampType.Text = _Handel.DetectorType.ToString();
            // With DetectorType reset and no board-specific name, the row reads "Reset Interval"
            // and uses the tag reset_delay. Any other type gives "Decay Time" and decay_time. A
            // board-specific name replaces the tag but not the label.
            acqPreampValue.AcquisitionName = _Handel.DetectorType == DetectorType.reset ? "Reset Interval" : "Decay Time";
            if (_Handel.Board.AcquisitionNamePreampValue != null)
            {
                acqPreampValue.AcquisitionTag = _Handel.Board.AcquisitionNamePreampValue;
            }
            else
            {
                if (_Handel.DetectorType == DetectorType.reset)
                {
                    acqPreampValue.AcquisitionTag = "reset_delay";
                }
                else
                {
                    acqPreampValue.AcquisitionTag = "decay_time";
                }
            }

            // manually update UI value
            UpdateAcqVal(acqPreampValue);    
        }

        #endregion

        protected override void InitControlDisableList()
        {
            _ControlsDisableOnRunning.Add(cmdDetectorApply);
            _ControlsDisableOnDisconnect.Add(cmdDetectorApply);
        }

        #region Modult Events

        private void _Handel_GainCalibrated(object sender, EventArgs e)
        {
            // After a gain calibration, the gain display is re-read only on boards that support
            // preamp gain, because on other boards that row is hidden.
            if (_Handel.Board.SupportsPreampGain)
            {
                UpdateAcqVal(acqPreampGain);
            }
        }

        #endregion Modult Events
    }
}
