/*
 * Extends the gain-match page with three options: reuse existing MCA data, optimize gain, and
 * disable channels with no peak. Each option is stored in the registry as "True" or "False" under
 * the form name. GainMatchIterations runs one or two passes depending on Optimize Gain. Each pass
 * may acquire for AcquisitionTime, then calls GainMatch with a per-channel skip array that builds
 * up across the pass. ProgressBarTime and UpdateNumberIterations derive the expected duration and
 * pass count from the same checkboxes, so both follow the options in effect when a run starts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUARONIX.Components;

namespace QUARONIX.ProSpect.GraphPages
{
    /// <summary>
    /// Gain-match page with options for reusing data, a two-pass analog-then-digital gain
    /// calibration, and channel disabling.
    /// </summary>
    public class PageStjGainMatch : PageGainMatch
    {
        private IContainer components;

        private CheckBox checkBoxOptimizeGain;

        private CheckBox checkBoxUseExistingMcaData;

        private CheckBox checkBoxDisableChannel;

        public PageStjGainMatch(HandelWrap handelWrapRef)
            : base(handelWrapRef)
        {
            InitializeComponent();
            InitUserInterface();
        }

        private void InitUserInterface()
        {
            // Both base-class settings are fixed once at construction; this page never changes
            // them afterwards.
            UseFullRangeForPeakFitting = true;
            OverrideNumberIterations = true;
        }

        public override void OptionsSave(string formName)
        {
            // Keys are the control name plus ".Checked", and bool.ToString() writes "True" or
            // "False", which Boolean.Parse in OptionsGet reads back.
            SysUtilities.RegStrWrite(formName, "checkBoxUseExistingMcaData.Checked", checkBoxUseExistingMcaData.Checked.ToString());
            SysUtilities.RegStrWrite(formName, "checkBoxDisableChannel.Checked", checkBoxDisableChannel.Checked.ToString());
            SysUtilities.RegStrWrite(formName, "checkBoxOptimizeGain.Checked", checkBoxOptimizeGain.Checked.ToString());
            base.OptionsSave(formName);
        }

        /// <summary>
        /// Empty registry strings leave the designer defaults; a stored value that is not a boolean
        /// makes Boolean.Parse throw.
        /// </summary>
        public override void OptionsGet(string formName)
        {
            string text = string.Empty;
            text = SysUtilities.RegStrRead(formName, "checkBoxUseExistingMcaData.Checked");
            if (text.Length != 0)
            {
                checkBoxUseExistingMcaData.Checked = Boolean.Parse(text);
            }
            text = SysUtilities.RegStrRead(formName, "checkBoxDisableChannel.Checked");
            if (text.Length != 0)
            {
                checkBoxDisableChannel.Checked = Boolean.Parse(text);
            }
            text = SysUtilities.RegStrRead(formName, "checkBoxOptimizeGain.Checked");
            if (text.Length != 0)
            {
                // Setting this raises CheckedChanged if the value changes, which recomputes
                // NumberIterations.
                checkBoxOptimizeGain.Checked = Boolean.Parse(text);
            }
            base.OptionsGet(formName);
        }

        /// <summary>
        /// Runs up to NumberIterations passes: with Optimize Gain, pass 1 calibrates analog gain
        /// and pass 2 digital gain. Returns true only if the last acquisition finished and the final
        /// GainMatch reported success.
        /// </summary>
        protected override bool GainMatchIterations(bool isTest)
        {
            // The channel count is read once, so calSkipped has one mark per channel for the whole
            // run.
            int channelCount = _Handel.Channels.Count;
            // Recomputed here so the pass count matches the checkbox at the moment the run starts.
            UpdateNumberIterations();
            int nbrIterations = isTest ? 1 : NumberIterations;
            bool yielded = false;
            bool isMatched = false;
            bool acquired = false;
            bool doChannelDisable = checkBoxDisableChannel.Checked;
            bool[] calSkipped = new bool[channelCount];
            // The progress estimate uses the same pass count and reuse option as the loop below.
            InitGainMatch(isTest, ProgressBarTime(nbrIterations));
            for (int i = 1; i <= nbrIterations; i++)
            {
                // Acquire on every pass except pass 1 when existing MCA data is reused; that pass
                // counts as a finished acquisition.
                bool acquire = !checkBoxUseExistingMcaData.Checked || i != 1;
                bool calibrateAnalog = checkBoxOptimizeGain.Checked && i == 1;
                // A test pass marks every channel as skipped before matching.
                if (isTest)
                {
                    for (int j = 0; j < channelCount; j++)
                    {
                        calSkipped[j] = true;
                    }
                }
                if (!isTest)
                {
                    MarkGainMatchIteration(i, nbrIterations);
                    AppendDisplay(PageGainMatch.LogCategory.Marker, calibrateAnalog ? "Calibrate analog gain." : "Calibrate digital gain");
                }
                try
                {
                    if (acquire)
                    {
                        _Handel.StartRun();
                        // AcquisitionTime is turned into milliseconds for Yield; a false result is
                        // treated as an interrupted acquisition.
                        yielded = Yield((int) (AcquisitionTime*1000.0));
                    }
                    else
                    {
                        yielded = true;
                    }
                    if (acquire)
                    {
                        _Handel.StopRun();
                    }
                    for (int k = 0; k < channelCount; k++)
                    {
                        // A failed acquisition marks every channel as skipped. Using |= keeps
                        // marks already set, such as those from a test pass.
                        calSkipped[k] |= !yielded;
                    }
                    // GainMatch receives the marks by ref. For example, with Optimize Gain and
                    // reused data, pass 1 runs an analog match on existing data, and pass 2
                    // acquires fresh data for the digital match.
                    isMatched = GainMatch(doChannelDisable, calibrateAnalog ? GainCalibration.AnalogGain : GainCalibration.DigitalGain, ref calSkipped);
                    // After an analog calibration the result is not taken as final and the channel
                    // marks are cleared, so the loop goes on to the digital pass.
                    if (calibrateAnalog && yielded)
                    {
                        isMatched = false;
                        for (int l = 0; l < channelCount; l++)
                        {
                            calSkipped[l] = false;
                        }
                    }
                }
                catch (HandelException ex)
                {
                    // A run that was started is stopped before the error is reported and the loop
                    // ends.
                    if (acquire)
                    {
                        _Handel.StopRun();
                    }
                    OnHandelException(ex);
                    break;
                }
                if (yielded)
                {
                    acquired = true;
                }
                // Stop on an interrupted acquisition or once matching succeeds.
                if (!yielded || isMatched)
                {
                    break;
                }
            }
            // Called on every exit from the loop, including the break paths, with the last
            // acquisition state.
            StopGainMatch(isTest, yielded);
            return acquired && isMatched && yielded;
        }

        /// <summary>
        /// About 5 s plus one acquisition time per run that actually acquires; with reused data
        /// pass 1 takes none, so 2 passes at 10 s give 15 s instead of 25 s.
        /// </summary>
        private double ProgressBarTime(int nbrIterations)
        {
            // With 1 pass at 10 s, this gives 15 s; with reused data, the single pass acquires
            // nothing, so it gives 5 s.
            if (!checkBoxUseExistingMcaData.Checked)
            {
                return 5.0 + nbrIterations*AcquisitionTime;
            }
            return 5.0 + (nbrIterations - 1)*AcquisitionTime;
        }

        private void checkBoxOptimizeGain_CheckedChanged(object sender, EventArgs e)
        {
            UpdateNumberIterations();
        }

        private void UpdateNumberIterations()
        {
            // Optimize Gain needs an analog pass followed by a digital pass.
            NumberIterations = (checkBoxOptimizeGain.Checked ? 2 : 1);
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
        /// Designer layout. The checkboxes sit at y = 60, 80 and 100, and SetChildIndex leaves
        /// checkBoxDisableChannel frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            checkBoxOptimizeGain = new CheckBox();
            checkBoxUseExistingMcaData = new CheckBox();
            checkBoxDisableChannel = new CheckBox();
            SuspendLayout();
            // 
            // checkBoxOptimizeGain
            // 
            checkBoxOptimizeGain.AutoSize = true;
            checkBoxOptimizeGain.Location = new System.Drawing.Point(9, 100);
            checkBoxOptimizeGain.Name = "checkBoxOptimizeGain";
            checkBoxOptimizeGain.Size = new System.Drawing.Size(92, 18);
            checkBoxOptimizeGain.TabIndex = 31;
            checkBoxOptimizeGain.Text = "Optimize Gain";
            checkBoxOptimizeGain.UseVisualStyleBackColor = true;
            checkBoxOptimizeGain.CheckedChanged += checkBoxOptimizeGain_CheckedChanged;
            // 
            // checkBoxUseExistingMcaData
            // 
            checkBoxUseExistingMcaData.AutoSize = true;
            checkBoxUseExistingMcaData.Location = new System.Drawing.Point(9, 80);
            checkBoxUseExistingMcaData.Name = "checkBoxUseExistingMcaData";
            checkBoxUseExistingMcaData.Size = new System.Drawing.Size(134, 18);
            checkBoxUseExistingMcaData.TabIndex = 30;
            checkBoxUseExistingMcaData.Text = "Use existing MCA data";
            checkBoxUseExistingMcaData.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisableChannel
            // 
            checkBoxDisableChannel.AutoSize = true;
            checkBoxDisableChannel.Location = new System.Drawing.Point(9, 60);
            checkBoxDisableChannel.Name = "checkBoxDisableChannel";
            checkBoxDisableChannel.Size = new System.Drawing.Size(152, 18);
            checkBoxDisableChannel.TabIndex = 32;
            checkBoxDisableChannel.Text = "Disable channel if no peak";
            checkBoxDisableChannel.UseVisualStyleBackColor = true;
            // 
            // PageStjGainMatch
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(checkBoxDisableChannel);
            Controls.Add(checkBoxOptimizeGain);
            Controls.Add(checkBoxUseExistingMcaData);
            Name = "PageStjGainMatch";
            Controls.SetChildIndex(checkBoxUseExistingMcaData, 0);
            Controls.SetChildIndex(checkBoxOptimizeGain, 0);
            Controls.SetChildIndex(checkBoxDisableChannel, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
