using System;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.ConfigPages
{
    /// <summary>
    /// PageFalconDetector provides basic settings for the front end (detector, amplifier and DC
    /// offset) that are common to most types of analysis. Configuration pages are a full screen
    /// replacement which must be swapped with acquisition or ROI pages. Since all pages are the same
    /// size, they can be Docked to fill the parent container.
    /// </summary>
    /// <seealso cref="QUARONIX.ProSpect.ConfigPages.PageDetectorBase" />
    public partial class PageFalconDetector : PageDetectorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageFalconDetector"/> class.
        /// </summary>
        /// <param name="handel">The hardware mediator.</param>
        public PageFalconDetector(QUARONIX.Components.HandelWrap handel)
            : base(handel)
        {
            InitializeComponent();
            InitAcquisitionControls();
            PageName = "Setup";
            handel.AcquisitionValueUpdated += _Handel_AcquisitionValueUpdated;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Both unsubscriptions are needed because the constructor and InitAcquisitionControls
            // subscribe this page to longer-lived objects. Without them, events could reach
            // controls that have already been disposed.
            if (disposing && components != null)
                components.Dispose();
            if (disposing && _Handel != null)
                _Handel.AcquisitionValueUpdated -= _Handel_AcquisitionValueUpdated;
            if (disposing && _AcquisitionControls != null)
                _AcquisitionControls.AcqInputPressedEnter -= _AcquisitionControls_AcqInputPressedEnter;
            base.Dispose(disposing);
        }

        private void InitAcquisitionControls()
        {
            acqPolarity.AcquisitionComboBoxItems = EnumExtension.GetDescriptions<DetectorPolarity>();

            // Gain range 1 to 16 matches the "(1.-16.)" label and tooltip beside the input.
            acqAnalogGain.AcquisitionUdMax = 16;
            acqAnalogGain.AcquisitionUdMin = 1;
            acqAnalogGain.AcquisitionUdInc = 0.001m;

            // The offset is limited to -2048..2047, which is 4096 steps of 1.
            acqAnalogOffset.AcquisitionUdMax = 2047;
            acqAnalogOffset.AcquisitionUdMin = -2048;
            acqAnalogOffset.AcquisitionUdInc = 1;

            // A step of 0.00001 is finer than needed for the six decimals in acqDCOffset's format
            // string.
            acqDCOffset.AcquisitionUdMin = -1;
            acqDCOffset.AcquisitionUdMax = 1;
            acqDCOffset.AcquisitionUdInc = 0.00001m;

            acqTermination.AcquisitionComboBoxItems = EnumExtension.GetDescriptions<Termination>();

            acqAttenuation.AcquisitionComboBoxItems = EnumExtension.GetDescriptions<Attenuation>();

            acqCoupling.AcquisitionComboBoxItems = EnumExtension.GetDescriptions<Coupling>();

            acqDecayTime.AcquisitionComboBoxItems = EnumExtension.GetDescriptions<DecayTime>();
            // Called after ranges and item lists are set, so the registered controls already hold
            // their limits.
            _AcquisitionControls.AddAllAcquisitionControls(this);
            _AcquisitionControls.AcqInputPressedEnter += _AcquisitionControls_AcqInputPressedEnter;
        }

        /// <summary>
        /// Process Handel acquisition value updates.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Handel event arguements.</param>
        private void _Handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
        {
            // Matches acqDCOffset's AcquisitionTag. A value pushed from elsewhere then reaches the
            // control without the page polling for it.
            if (e.AcquisitionName == "dc_offset")
                acqDCOffset.AcquisitionValue = e.AcquisitionValue;
        }

        /// <summary>
        /// Set buttons in the disable when running or disconnected lists.
        /// </summary>
        protected override void InitControlDisableList()
        {
            Button[] buttons = { cmdApply, cmdCharacterize };
            _ControlsDisableOnRunning.AddRange(buttons);
            _ControlsDisableOnDisconnect.AddRange(buttons);
        }

        /// <summary>
        /// Update the user interface after the Handel DLL connects or disconnects from the hardware.
        /// When disconnected, this control will be disabled. Override in a derived class to set
        /// variable user interface items that need to wait for the connection to be made.
        /// </summary>
        protected override void InitHandelDependentUI()
        {
            try
            {
                var terminationSupported = HandelFalconxn.SupportsTermination50Ohm(_Handel);
                acqTermination.AcquisitionReadOnly = !terminationSupported;
                var hasAttenuationGnd = HandelFalconxn.SupportsAttenuationGround(_Handel);
                // Replaces the list set in InitAcquisitionControls. Once connected, the offered
                // choices depend on whether the hardware supports the ground setting.
                acqAttenuation.AcquisitionComboBoxItems = hasAttenuationGnd ?
                    EnumExtension.GetDescriptions<Attenuation>() :
                    EnumExtension.GetDescriptions<AttenuationNoGround>();
            }
            catch (HandelException handelException)
            {
                OnHandelException(handelException);
            }
            // Runs even after a HandelException, so base connection handling still happens when
            // the capability queries fail.
            base.InitHandelDependentUI();
        }

        private void DoApply()
        {
            // Disabled while applying so the same changes are not applied twice at once.
            cmdApply.Enabled = false;
            cmdApply.Text = "Applying...";
            ApplyAcquisitionChanges();
            cmdApply.Enabled = true;
            cmdApply.Text = "Apply";
        }

        private void cmdApply_Click(object sender, EventArgs e)
        {
            DoApply();
        }

        private void cmdCharacterize_Click(object sender, EventArgs e)
        {
            // Applies pending edits first, so characterization runs with the settings currently
            // shown.
            DoApply();
            OnCharacterizeRequested();
        }

        private void cmdCalcDCOffset_Click(object sender, EventArgs e)
        {
            cmdCalcDCOffset.Enabled = false;
            try
            {
                // Calculates for the current channel only. Only the active channel's value is read
                // back into the control.
                _Handel.CalculateDCOffset(false);
                acqDCOffset.AcquisitionValue = _Handel.GetDCOffset(_Handel.Channels.ActiveIndex);
            }
            catch (HandelException handelException)
            {
                OnHandelException(handelException);
            }
            finally
            {
                cmdCalcDCOffset.Enabled = true;
            }
        }

        private void InitOffsetProgress(int numberChannels)
        {
            prgAutoOffset.Maximum = numberChannels;
            prgAutoOffset.Value = 0;
            prgAutoOffset.Caption = "Calculating DC Offset - channel ";
            prgAutoOffset.Visible = true;
        }

       private void cmdCalcDCOffsetAllChannels_Click(object sender, EventArgs e)
       {
           cmdCalcDCOffsetAllChannels.Enabled = false;
           InitOffsetProgress(_Handel.Channels.Count);
           // Lets the message loop run so the progress bar appears before the all-channel
           // calculation blocks the UI thread. The button is already disabled, so a click
           // processed here cannot start a second run.
           Application.DoEvents();
           try
           {
               _Handel.CalculateDCOffset(true);
               _Handel.Channels.DoEachChannel((channelIndex) =>
               {
                   var dcoffset = _Handel.GetDCOffset(channelIndex);
                   // Maximum equals Channels.Count and Value starts at 0, so the bar is full after
                   // the last channel. For example, with 4 channels it reads 1, 2, 3 and then 4.
                   prgAutoOffset.Value++;
                   Application.DoEvents();
                   // Only update the processing channel.
                   if (channelIndex == _Handel.Channels.ActiveIndex)
                       acqDCOffset.AcquisitionValue = dcoffset;
               });
               // Raised only after every channel's offset has been read. If a HandelException
               // occurs partway, the catch skips this notification.
               OnAcquisitionChangesApplied();
           }
           catch (HandelException handelException)
           {
               OnHandelException(handelException);
           }
           finally
           {
               cmdCalcDCOffsetAllChannels.Enabled = true;
               // Runs on success and on failure, so the button is re-enabled and the progress bar
               // never stays visible.
               prgAutoOffset.Visible = false;
           }
       }

    }
}
