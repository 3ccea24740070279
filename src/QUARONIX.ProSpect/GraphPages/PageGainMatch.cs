/*
 * Runs gain-matching sessions on a multichannel spectrometer through the shared device wrapper.
 * Each round starts a run, waits in a message-pumping loop for the acquisition time, and stops the
 * run. It then reads every channel's spectrum, fits a Gaussian around the highest bin in the keV
 * search window, and rescales that channel's gain toward the calibration energy.
 * GainMatchIterations drives the rounds and shares one per-channel flag array with GainMatch, and
 * a flagged channel gets no further gain changes. Running state is read from the two buttons'
 * captions, and an abort only clears the flag that Yield polls. The text boxes feed the target
 * energy and tolerance band drawn on a per-channel energy scatter graph, and OptionsSave and
 * OptionsGet store the control values as strings under a form name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments.UI;

using QUARONIX.Components;
using QUARONIX.CurveFitting;

namespace QUARONIX.ProSpect.GraphPages
{
    /// <summary>
    /// Gain matching page. Each round acquires spectra on all channels, fits the calibration peak
    /// in each, and rescales the gain of every channel whose fitted energy is still outside the
    /// tolerance band. Rounds stop when every channel is inside the band, when a run is aborted, or
    /// when the round limit is reached.
    /// </summary>
    public class PageGainMatch : GraphPage
    {
        #region Fields
        /// <summary>
        /// Floor for DeltaPercent. Because of it, a percent text of 0 or less still gives a band of
        /// nonzero width around a nonzero target.
        /// </summary>
        private const double MINIMUM_DELTA_PERCENT = 0.0001;
        /// <summary>
        /// Yield sets this to true while it waits, and AbortYield clears it to end the wait early.
        /// Its value when the wait ends tells Yield whether the full time elapsed.
        /// </summary>
        private bool _InYieldLoop = false;
        /// <summary>
        /// Target peak energy in keV. It is written through CalPeakEnergy so the limit lines
        /// follow, but PlotMeanEnergy reads it directly.
        /// </summary>
        private double _CalPeakEnergy;
        private double _DeltaPercent;
        /// <summary>
        /// Run preset type and value read from the device before a session and written back after
        /// it.
        /// </summary>
        private int _PresetRunTypeCache;
        private double _PresetRunValCache;

        /// <summary>
        /// The array last handed to PlotMeanEnergy, stored by reference. It is null after
        /// ClearEnergyPlot, and AutoScaleEnergyAxis then scales to the band alone.
        /// </summary>
        private double[] _MeanEnergies;
        /// <summary>
        /// Caption of whichever button started the session. It is shared by both buttons and put
        /// back when the session ends or is aborted.
        /// </summary>
        private string _CachedCaption;
        #endregion
        #region Constructor
        public PageGainMatch(HandelWrap handelWrapRef)
            : base(handelWrapRef)
        {
            // Controls must exist before InitUserInterface and InitSpectrum touch the progress
            // bar, spectrum and graph.
            InitializeComponent();
            InitUserInterface();
            InitSpectrum();
            // Each wrapper subscription added here has a matching removal in Dispose. A new one
            // needs a removal there too.
            handelWrapRef.AcquisitionValueUpdated += this.Handel_AcquisitionValueUpdated;
            handelWrapRef.ChannelCounted += this.handelWrapRef_ChannelCounted;
            handelWrapRef.RunStarted += this.handelWrapRef_RunStarted;
            handelWrapRef.RunStopped += this.handelWrapRef_RunStopped;
            checkBoxZoomGraph.Click += checkBoxZoomGraph_Click;
            textBoxUpper.LostFocus += textBoxRange_LostFocus;
            textBoxLower.LostFocus += textBoxRange_LostFocus;
            // TextChanged also re-zooms, so the view follows every keystroke, not only focus loss.
            textBoxUpper.TextChanged += textBoxRange_LostFocus;
            textBoxLower.TextChanged += textBoxRange_LostFocus;
            // KeyPress filters letters out of the range boxes and applies the zoom on Enter.
            textBoxUpper.KeyPress += textBoxRange_KeyPress;
            textBoxLower.KeyPress += textBoxRange_KeyPress;
            textBoxCalEnergy.TextChanged += textBoxCalEnergy_TextChanged;
            // The designer's texts were set before the handlers: the target and band take them.
            textBoxCalEnergy_TextChanged(this, EventArgs.Empty);
            UpdateDeltaPercent();
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Disposes the designer container, then unhooks the wrapper events, then lets the base
        /// class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaches from the shared device wrapper, which outlives this page. Without this, the
            // wrapper would keep calling a disposed control.
            if (disposing && this._Handel != null)
            {
                this._Handel.AcquisitionValueUpdated -= this.Handel_AcquisitionValueUpdated;
                this._Handel.ChannelCounted -= this.handelWrapRef_ChannelCounted;
                this._Handel.RunStarted -= this.handelWrapRef_RunStarted;
                this._Handel.RunStopped -= this.handelWrapRef_RunStopped;
            }
            base.Dispose(disposing);
        }
        #endregion

        //==========================================================================================
        #region Event Handling
        private void handelWrapRef_ChannelCounted(object sender, EventArgs e)
        {
            // Rebuilds the channel axis from the wrapper's current channel count.
            AutoScaleChannelAxis();
        }
        /// <summary>
        /// Parses the percent box and turns it into a fraction, for example "0.5" into 0.005. Text
        /// that isn't numeric leaves the stored value alone. The assignment happens only when the
        /// value changes, because the setter rewrites the box and redraws the limit lines.
        /// </summary>
        private void UpdateDeltaPercent()
        {
            if (QUARONIX.Components.SysUtilities.IsNumeric(textBoxDeltaPercent.Text))
            {
                double pct = double.Parse(textBoxDeltaPercent.Text) / 100;
                if (pct != this.DeltaPercent)
                {
                    DeltaPercent = pct;
                }
            }
        }
        private void textBoxCalEnergy_TextChanged(object sender, EventArgs e)
        {
            // Text that isn't numeric, such as an empty box mid-edit, keeps the previous target.
            // Each numeric keystroke redraws the target line and band through the setter.
            if (QUARONIX.Components.SysUtilities.IsNumeric(textBoxCalEnergy.Text))
            {
                CalPeakEnergy = double.Parse(textBoxCalEnergy.Text);
            }
        }
        /// <summary>
        /// Run events raised by this page's own acquisitions are ignored here. Buttons are
        /// re-enabled only for runs started elsewhere.
        /// </summary>
        private void handelWrapRef_RunStopped(object sender, EventArgs e)
        {
            if (this.IsRunStarted())
            {
                return;
            }
            buttonGainMatch.Enabled = true;
            buttonGetTestSpectra.Enabled = true;
        }
        /// <summary>
        /// Only runs started elsewhere disable the buttons. The page's own session manages them
        /// itself.
        /// </summary>
        private void handelWrapRef_RunStarted(object sender, EventArgs e)
        {
            if (this.IsRunStarted())
            {
                return;
            }
            buttonGainMatch.Enabled = false;
            buttonGetTestSpectra.Enabled = false;
        }
        /// <summary>
        /// Enter applies the zoom range, and letters are swallowed by replacing the key with NUL.
        /// </summary>
        private void textBoxRange_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the carriage return sent by Enter.
            if (e.KeyChar == (char)13)
            {
                this.SetZoom(checkBoxZoomGraph.Checked);
            }
            else if (char.IsLetter(e.KeyChar))
            {
                e.KeyChar = (char)0;
            }
        }
        private void textBoxRange_LostFocus(object sender, EventArgs e)
        {
            this.SetZoom(checkBoxZoomGraph.Checked);
        }
        private void checkBoxZoomGraph_Click(object sender, EventArgs e)
        {
            this.SetZoom(checkBoxZoomGraph.Checked);
        }
        #endregion

        //==========================================================================================
        #region Graph Initialization
        private void InitUserInterface()
        {
            // Init the progress bar
            this.progressBarGainMatch.Value = 0;
            // The maximum stays at 1 until InitGainMatch sizes it from the session length and the
            // timer interval.
            this.progressBarGainMatch.Maximum = 1;
            this.progressBarGainMatch.ForeColor = System.Drawing.Color.LightSlateGray;
        }
        protected override void InitSpectrum()
        {
            // Hands the designer's spectrum control and the page's spectrum type to the base class
            // fields.
            this._UISpectrum = uiSpectrum;
            this._SpectrumType = QuaronixSpectrumType.GainMatch;

            // Any clearing of the spectrum control also empties the energy scatter plot, the
            // progress bar and the log.
            this._UISpectrum.DataCleared += new System.EventHandler(this._UISpectrum_DataCleared);

            AutoScaleChannelAxis();
            this.scatterGraphGainMatch.ClearData();
        }
        #endregion
        //==========================================================================================
        #region Event handlers
        private void _UISpectrum_DataCleared(object sender, EventArgs e)
        {
            this.ClearEnergyPlot();
        }
        #endregion
        //==========================================================================================
        #region Overrides & virtuals

        protected override void InitHandelDependentUI()
        {
            // The wrapper can call in after the page is gone, so a disposed page skips the control
            // update.
            if (this.IsDisposed)
            {
                return;
            }
            // One spectrum trace per device channel.
            uiSpectrum.NumberChannels = _Handel.Channels.Count;
        }

        protected override void InitControlDisableList()
        {
            this._ControlsDisableOnDisconnect.Add(this.buttonGainMatch);
            this._ControlsDisableOnDisconnect.Add(this.buttonGetTestSpectra);
        }

        /// <summary>
        /// Advances one step per timer tick during acquisition. InitGainMatch sets the matching
        /// maximum.
        /// </summary>
        protected override void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // One step per tick. InitGainMatch sizes Maximum so the bar fills at the end of the
            // planned session when ticks arrive at TimerInterval.
            this.progressBarGainMatch.Value++;
        }

        /// <summary>
        /// "Running" is read from the button captions set by the click handlers. Changing those
        /// captions changes this test.
        /// </summary>
        private bool IsRunStarted()
        {
            // The default captions "Get Test Spectra" and "Start Gain Matching" contain neither
            // word. Only the in-run captions "Getting Test Spectra" and "Stop Gain Matching" make
            // this true.
            return (buttonGetTestSpectra.Text.Contains("Getting") || buttonGainMatch.Text.Contains("Stop"));
        }
        #endregion
        #region Properties & Accessors
        /// <summary>
        /// Every assignment redraws the target and band lines and rescales the energy axis.
        /// </summary>
        private double CalPeakEnergy
        {
            get { return _CalPeakEnergy; }
            set
            {
                _CalPeakEnergy = value;
                this.PlotEnergyLimits();
            }
        }
        /// <summary>
        /// Stored as a fraction, not a percent: the text 0.5 becomes 0.005. The value is floored at
        /// 0.0001, which is 0.01 %. With 5.9 keV and 0.005, the band is 5.8705 to 5.9295.
        /// </summary>
        private double DeltaPercent
        {
            get { return _DeltaPercent; }
            set 
            { 
                // This assignment rewrites the text box. The new text is formatted from the
                // floored value.
                _DeltaPercent = Math.Max(MINIMUM_DELTA_PERCENT, value);
                if (this.UseFullRangeForPeakFitting)
                {
                    textBoxDeltaPercent.Text = "-";
                }
                else
                {
                    textBoxDeltaPercent.Text = string.Format("{0}", _DeltaPercent * 100);
                }
                PlotEnergyLimits();
            }
        }
        /// <summary>
        /// In full-range mode the tolerance band is the peak search range itself, not a percentage
        /// of the target.
        /// </summary>
        private double CalPeakMax
        {
            get
            {
                if (this.UseFullRangeForPeakFitting)
                {
                    return CalRangeMax;
                }
                else
                {
                    return CalPeakEnergy * (1 + DeltaPercent);
                }
            }
        }
        private double CalPeakMin
        {
            get
            {
                if (this.UseFullRangeForPeakFitting)
                {
                    return CalRangeMin;
                }
                else
                {
                    return CalPeakEnergy * (1 - DeltaPercent);
                }
            }
        }
        #endregion

        //==========================================================================================
        #region UI Event Handlers
        private void buttonGetTestSpectra_Click(object sender, EventArgs e)
        {
            // A click during a run arrives through Yield's message pump, nested inside the first
            // click's call. It only clears the wait flag and restores the buttons. The outer call
            // then returns from GainMatchIterations and runs the restore lines again.
            if (this.IsRunStarted())
            {
                this.AbortYield();
                Application.DoEvents();
            }
            else
            {
                // A session needs a numeric acquisition time; without one nothing starts.
                if (!QUARONIX.Components.SysUtilities.IsNumeric(this.textBoxAcquisistionTime.Text))
                    return;
                // The caption is cached before it is changed, because IsRunStarted detects the run
                // from the new caption.
                _CachedCaption = buttonGetTestSpectra.Text;
                buttonGetTestSpectra.Text = "Getting Test Spectra";
                this.GainMatchIterations(true);
            }
            // InitGainMatch disabled the gain-match button for a test run, so it is enabled again
            // here on both paths.
            buttonGainMatch.Enabled = true;
            buttonGainMatch.BackColor = System.Drawing.Color.Lime;
            buttonGetTestSpectra.Text = _CachedCaption;
        }
        /// <summary>
        /// Acquisition time in seconds, parsed from the text on each read. The click handlers check
        /// that it is numeric before a session starts.
        /// </summary>
        protected double AcquisitionTime
        {
            get
            {
                return double.Parse(this.textBoxAcquisistionTime.Text);
            }
        }
        protected int NumberIterations
        {
            get
            {
                // The spinner holds a decimal, which is truncated to int.
                return (int)this.numericUpDownNumberIterations.Value;
            }
            set
            {
                this.numericUpDownNumberIterations.Value = value;
            }
        }
        /// <summary>
        /// When true, the band becomes the keV search range instead of a percentage of the target.
        /// The percent box is disabled and shows "-". Clearing the flag writes the stored fraction
        /// back as a percent, for example 0.005 as "0.5".
        /// </summary>
        protected bool UseFullRangeForPeakFitting
        {
            get { return this._UseFullRangeForPeakFitting; }
            set
            {
                this._UseFullRangeForPeakFitting = value;
                this.labelDeltaPercent.Enabled = this.textBoxDeltaPercent.Enabled = !value;
                if (value)
                {
                    this.textBoxDeltaPercent.Text = "-";
                }
                else
                {
                    this.textBoxDeltaPercent.Text = (DeltaPercent * 100).ToString();
                }
            }
        }
        private bool _UseFullRangeForPeakFitting;
        private double CalRangeMin
        {
            // A lower bound that isn't numeric reads as 0 keV.
            get { return QUARONIX.Components.SysUtilities.IsNumeric(textBoxLower.Text) ? double.Parse(textBoxLower.Text) : 0; }
        }
        private double CalRangeMax
        {
            // An upper bound that isn't numeric also reads as 0 keV. With an empty upper box, the
            // search window collapses to bin 0.
            get { return QUARONIX.Components.SysUtilities.IsNumeric(textBoxUpper.Text) ? double.Parse(textBoxUpper.Text) : 0; }
        }
        /// <summary>
        /// Follows the device's "mca_bin_width" acquisition value. GainMatch and SetZoom use
        /// BinWidth to convert between bins and keV.
        /// </summary>
        private void Handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
        {
            if (e.AcquisitionName == "mca_bin_width")
            {
                this.SetBinWidth(e.AcquisitionValue);
            }
        }
        #endregion

        #region Gain Matching
        /// <summary>
        /// The device's run preset is saved and cleared so that acquisition length comes only from
        /// Yield's timer. RestorePresetRunSettings must follow in every path, which StopGainMatch
        /// does.
        /// </summary>
        private void CachePresetRunSettings()
        {
            // Both values come back through ref parameters. The preset is then cleared, so the run
            // goes on until StopRun.
            _Handel.GetRunPresetVal(ref _PresetRunTypeCache, ref _PresetRunValCache);
            _Handel.ClearRunPreset();
        }
        private void RestorePresetRunSettings()
        {
            // Writes back the pair saved by CachePresetRunSettings.
            _Handel.SetRunPresetVal(_PresetRunTypeCache, ref _PresetRunValCache);
        }
        /// <summary>
        /// Readies a session. It empties the plots, log and spectrum, and disables the button that
        /// did not start the session. It then sizes the progress bar, saves and clears the run
        /// preset, re-reads the band, and starts the tick timer. For a real session, run is a
        /// single space, so the caption reads "Acquiring  MCA data" with two spaces.
        /// </summary>
        protected void InitGainMatch(bool isTest, double totalTime)
        {
            string run = isTest ? "test " : " ";
            this.ClearEnergyPlot();
            this.uiSpectrum.ClearSpectrum();
            if (isTest)
            {
                this.buttonGainMatch.Enabled = false;
            }
            else
            {
                this.buttonGetTestSpectra.Enabled = false;
            }
            this.progressBarGainMatch.Caption = "Acquiring " + run + "MCA data";
            this.progressBarGainMatch.Value = 0;
            // TimerInterval is in ms. For example, 50 s with a 100 ms timer gives 500 ticks. A
            // non-positive interval leaves the maximum at 0.
            this.progressBarGainMatch.Maximum =
                (TimerInterval > 0) ? (int)((totalTime * 1000) / TimerInterval) : 0;
            // Cached before the first StartRun so that the run length is set by Yield alone.
            CachePresetRunSettings();
            // The percent text is parsed again at start, so the band matches the box even if edits
            // did not reach DeltaPercent.
            UpdateDeltaPercent();
            // The timer starts last, so ticks count only the time after setup.
            this._UpdateTimer.Enabled = true;
        }
        /// <summary>
        /// Called once at the end of every session, including after a device exception. It stops
        /// the ticks, logs the final caption as a marker and restores the run preset. The bar is
        /// forced full only when finished is true.
        /// </summary>
        protected void StopGainMatch(bool isTest, bool finished)
        {
            this._UpdateTimer.Enabled = false;
            this.progressBarGainMatch.Caption = isTest ? "Acquired test MCA data" : "Gain matching finished";
            if (finished)
            {
                this.progressBarGainMatch.Value = this.progressBarGainMatch.Maximum;
            }
            this.AppendDisplay(LogCategory.Marker, this.progressBarGainMatch.Caption);
            this.RestorePresetRunSettings();
        }
        /// <summary>
        /// Sets the progress caption and logs it as a marker, with 1-based counts, for example
        /// "Gain matching iteration 2 of 5".
        /// </summary>
        protected void MarkGainMatchIteration(int iteration, int nbrIterations)
        {
            string caption = string.Format("Gain matching iteration {0} of {1}", iteration, nbrIterations);
            this.progressBarGainMatch.Caption = caption;
            this.AppendDisplay(LogCategory.Marker, caption);
        }
        /// <summary>
        /// Runs up to NumberIterations rounds, or one round in test mode. calSkipped is shared
        /// across rounds, so once a channel is flagged it stays flagged. A test run flags every
        /// channel first, which makes GainMatch only measure and plot, never calibrate. Returns
        /// true only if at least one round finished its full acquisition and every channel ended up
        /// flagged.
        /// </summary>
        protected virtual bool GainMatchIterations(bool isTest)
        {
            int channelCount = this._Handel.Channels.Count;
            int nbrIterations = isTest ? 1 : this.NumberIterations;
            bool yielded = false;
            bool gainMatchDone = false;
            bool isMatched = false;
            bool acquired = false;
            // One flag per channel, all false at start. A true entry means GainMatch will not
            // change that channel's gain again this session.
            bool[] calSkipped = new bool[channelCount];

            // The progress bar is sized for the whole session. For example, 5 rounds of 10 s gives
            // 50 s of progress.
            this.InitGainMatch(isTest, nbrIterations * this.AcquisitionTime);
            // Rounds are numbered from 1 so the captions read naturally.
            for (int i = 1; i <= nbrIterations; i++)
            {
                if (isTest)
                {
                    for (int j = 0; j < channelCount; j++)
                    {
                        calSkipped[j] = true;
                    }
                }
                else
                {
                    string caption = string.Format("Gain matching iteration {0} of {1}", i, nbrIterations);
                    this.progressBarGainMatch.Caption = caption;
                    this.AppendDisplay(LogCategory.Marker, caption);
                }

                try
                {
                    this._Handel.StartRun();
                    // AcquisitionTime is re-read each round and converted to milliseconds, so 10 s
                    // gives a 10000 ms wait.
                    yielded = this.Yield((int)(this.AcquisitionTime * 1000));
                    this._Handel.StopRun();
                    for (int j = 0; j < channelCount; j++)
                    {
                        // An aborted acquisition holds a partial spectrum. Flagging every channel
                        // keeps that spectrum from driving a gain change, although it is still
                        // fitted and plotted.
                        calSkipped[j] |= !yielded;
                    }
                    // Passing false means a channel with no peak is flagged only for this session
                    // and is not marked skipped on the device. Digital gain is the gain that gets
                    // rescaled.
                    isMatched = this.GainMatch(false, QUARONIX.Components.GainCalibration.DigitalGain, ref calSkipped);
                }
                catch (QUARONIX.Components.HandelException hex)
                {
                    // A device error ends the loop at once. StopGainMatch still runs below, with
                    // yielded holding the value from the last Yield that completed.
                    OnHandelException(hex);
                    break;
                }

                // An abort ends the session as surely as a full match does. Without this, the next
                // round would start a fresh run after the user pressed stop.
                gainMatchDone = (yielded == false) || isMatched;

                // acquired records that at least one round acquired for its full time.
                if (yielded)
                {
                    acquired = true;
                }

                if (gainMatchDone)
                { 
                    break;
                }
            }
            
            // yielded doubles as "finished". The progress bar is filled only when the last
            // acquisition ran to completion.
            this.StopGainMatch(isTest, yielded);
            return acquired && isMatched && yielded;
        }
        /// <summary>
        /// Fits each channel's peak and applies scale = CalPeakEnergy / fitted energy. A
        /// skipCalibration entry changes from false to true when the channel is disabled or
        /// skipped, when no peak is found, or when the fitted energy lands inside (CalPeakMin,
        /// CalPeakMax). Channels already flagged on entry are measured and logged but not rescaled.
        /// The method returns true only when every entry is true.
        /// </summary>
        protected bool GainMatch(bool disableChannelIfNoPeak, GainCalibration gainType, ref bool[] skipCalibration)
        {
            // Channel count is read once, so the flag array and value arrays line up with the
            // device channels by index.
            int channelCount = this._Handel.Channels.Count;
            // The keV search window is converted to spectrum bins. For example, 0–10 keV at 0.01
            // keV per bin gives bins 0–1000. The cast truncates toward zero.
            UInt32 rangeLower = (UInt32)(CalRangeMin / this.BinWidth);
            UInt32 rangeUpper = (UInt32)(CalRangeMax / this.BinWidth);
            double[] values = new double[channelCount];
            bool[] fitted = new bool[channelCount];
            // Handed to GetMCAData by ref for each channel. The array that comes back is the one
            // shown and fitted.
            UInt32[] temp = new UInt32[0];

            for (int iChannel = 0; iChannel < channelCount; iChannel++)
            {
                // A channel disabled or skipped on the device is flagged and logged once, and
                // later rounds pass over it silently. Its fitted entry stays false, so
                // PlotMeanEnergy draws it as a cross at the target.
                if (_Handel.Channels.IsDisabled(iChannel) || _Handel.Channels.IsSkipped(iChannel))
                {
                    if (!skipCalibration[iChannel])
                    {
                        skipCalibration[iChannel] = true;
                        this.AppendDisplay(LogCategory.None, iChannel, "Skipped.");
                    }
                    continue;
                }
                // The spectrum is drawn before fitting, so it appears even when the fit fails.
                this._Handel.GetMCAData(ref temp, iChannel);
                this.uiSpectrum.SetSpectrum(temp, iChannel);
                double mean = 0;
                UInt32 halfMaxLow;
                UInt32 halfMaxHigh;

                // The counts are copied to doubles for the half-maximum search and the Gaussian
                // fit.
                double[] dtemp = new double[temp.Length];
                temp.CopyTo(dtemp, 0);
                try
                {
                    // HalfMaxArray gives the bin window for the fit. A null description from the
                    // fit counts as no peak.
                    HalfMaxArray(dtemp, rangeLower, rangeUpper, out halfMaxLow, out halfMaxHigh);
                    Description? desc = QUARONIX.CurveFitting.Gaussian.Fit(dtemp, halfMaxLow, halfMaxHigh);
                    fitted[iChannel] = desc.HasValue;
                    if (desc.HasValue)
                    {
                        mean = desc.Value.Mean;
                    }
                }
                catch (QUARONIX.CurveFitting.FitterException)
                {
                    // Only fitter exceptions are caught here. Any other exception leaves
                    // GainMatch.
                    fitted[iChannel] = false;
                }

                // A channel with no fit keeps mean 0, so its value is 0 keV until PlotMeanEnergy
                // replaces it.
                values[iChannel] = mean * BinWidth;

                // The first unfitted round for an unflagged channel flags it and logs an error. A
                // channel flagged earlier, by test mode, an abort, an earlier failure or an
                // earlier in-band result, only has its energy logged. An unflagged channel with no
                // fit therefore logs 0.000.
                if ((!fitted[iChannel]) && (!skipCalibration[iChannel]))
                {
                    skipCalibration[iChannel] = true;
                    if (disableChannelIfNoPeak)
                    {
                        _Handel.Channels.MarkSkipped(iChannel, true);
                    }
                    this.AppendDisplay(LogCategory.Error, iChannel, "Can't find peak.");
                    continue;
                }
                else if (skipCalibration[iChannel])
                {
                    this.AppendDisplay(LogCategory.None, iChannel,
                        string.Format("Mean Energy = {0:0.000}", values[iChannel]));
                    continue;
                }

                // This flag is set before the gain is applied. The in-band test therefore uses the
                // energy measured in this round, not the energy after rescaling.
                skipCalibration[iChannel] = ((values[iChannel] > CalPeakMin) && (values[iChannel] < CalPeakMax));

                // Worked example: a target of 5.9 keV with a fitted 5.8 keV gives a scale of about
                // 1.0172.
                double scale = CalPeakEnergy / values[iChannel];
                // Reached only for a channel that was fitted and unflagged on entry. Each such
                // channel gets exactly one gain call per round.
                _Handel.GainCalibrate(scale, iChannel, gainType);

                // The green CALIBRATED tag marks the round in which a channel entered the band.
                LogCategory cat = skipCalibration[iChannel] ? LogCategory.Calibrated : LogCategory.None;
                this.AppendDisplay(cat, iChannel,
                    string.Format("Mean Energy = {0:#.000}, Calculated scale = {1:#.000}", values[iChannel], scale));
            }

            // PlotMeanEnergy overwrites the values of unfitted channels. Anything that reads
            // values after this call sees the target energy in those slots.
            this.PlotMeanEnergy(values, fitted);

            // All flags are ANDed together, so a device with no channels counts as matched.
            bool isMatched = true;
            for (int iChannel = 0; iChannel < channelCount; iChannel++)
            {
                isMatched &= skipCalibration[iChannel];
            }
            return isMatched;
        }
        /// <summary>
        /// Zooming locks the spectrum's x axis to the keV search window with a tick step of one
        /// bin. Unzooming returns it to automatic scaling. Range box edits call this on every
        /// keystroke.
        /// </summary>
        private void SetZoom(bool zoom)
        {
            if (zoom)
            {
                uiSpectrum.XAxisInc = this.BinWidth;
                uiSpectrum.XAxisScaleMode = QUARONIX.UI.UISpectrum.QuaronixAxisScaleMode.Manual;
                uiSpectrum.SetXAxisRange(CalRangeMin, CalRangeMax);
            }
            else
            {
                uiSpectrum.XAxisScaleMode = QUARONIX.UI.UISpectrum.QuaronixAxisScaleMode.Auto;
            }
        }
        #endregion Gainmatch
        //==========================================================================================
        #region Scatter graph
        private void PlotEnergyLimits()
        {
            // In full-range mode only the target line is redrawn. The lower and upper plots are
            // left untouched.
            this.PlotLine(this.scatterPlotTarget, CalPeakEnergy);
            if (!this.UseFullRangeForPeakFitting)
            {
                this.PlotLine(this.scatterPlotLower, CalPeakMin);
                this.PlotLine(this.scatterPlotUpper, CalPeakMax);
            }
            this.AutoScaleEnergyAxis();
        }
        /// <summary>
        /// Pads the energy axis by half the tolerance on each side. In full-range mode the span
        /// starts at the target, not the range limits, so that a wide search range does not flatten
        /// the plotted points. If the rounded limits are equal, ±0.001 is added, because an empty
        /// range cannot be shown.
        /// </summary>
        private void AutoScaleEnergyAxis()
        {
            // A target of zero would give a zero-width axis, so the axis is left as it is.
            if (this.CalPeakEnergy == 0)
            {
                return;
            }
            // The axis starts from the band and is widened to include every stored channel energy.
            // In full-range mode it starts from the target alone, per the summary.
            double max = this.CalPeakMax;
            double min = this.CalPeakMin;
            if (this._MeanEnergies != null)
            {
                if (this.UseFullRangeForPeakFitting)
                {
                    max = min = this.CalPeakEnergy;
                }
                for (int i = 0; i < this._MeanEnergies.Length; i++)
                {
                    max = Math.Max(this._MeanEnergies[i], max);
                    min = Math.Min(this._MeanEnergies[i], min);
                }
            }
            // Half the tolerance fraction pads each end. With 5.9 keV and 0.005, the band 5.8705
            // to 5.9295 becomes 5.856 to 5.944 after rounding to three places.
            double delta = this.DeltaPercent / 2;
            min = Math.Round(min * (1 - delta), 3);
            max = Math.Round(max * (1 + delta), 3);
            if (min == max)
            {
                min -= .001;
                max += .001;
            }
            this.yAxisEnergy.Range = new Range(min, max);
        }
        /// <summary>
        /// Adds 5 % of the channel span as margin on each side. For example, 4 channels give a
        /// range of −0.15 to 3.15. One tick label per channel replaces the numeric labels.
        /// </summary>
        private void AutoScaleChannelAxis()
        {
            // With one channel or none, the axis keeps its designer range of −0.1 to 4.1 and its
            // four labels 0 to 3.
            if (this._Handel.Channels.Count <= 1)
            {
                return;
            }

            double min = (0 - ((this._Handel.Channels.Count - 1) * 0.05));
            double max = ((this._Handel.Channels.Count - 1) * 1.05);
            this.xAxisChannels.Range = new Range(min, max);
            this.xAxisChannels.CustomDivisions.Clear();
            for (int i = 0; i < this._Handel.Channels.Count; i++)
            {
                // The list was cleared just above, so index i is the division just added for
                // channel i.
                this.xAxisChannels.CustomDivisions.Add(new AxisCustomDivision(i, i.ToString()));
                this.xAxisChannels.CustomDivisions[i].TickVisible = false;
            }
        }
        #endregion
        #region Options dialog
        public override void OptionsSave(string formName)
        {
            // Each value is stored as its string form under the given form name, with the
            // control's member path as the key.
            QUARONIX.Components.SysUtilities.RegStrWrite(formName, "textBoxAcquisistionTime.Text", textBoxAcquisistionTime.Text);
            QUARONIX.Components.SysUtilities.RegStrWrite(formName, "numericUpDownNumberIterations.Value", numericUpDownNumberIterations.Value.ToString());
            QUARONIX.Components.SysUtilities.RegStrWrite(formName, "textBoxCalEnergy.Text", textBoxCalEnergy.Text);
            QUARONIX.Components.SysUtilities.RegStrWrite(formName, "textBoxDeltaPercent.Text", textBoxDeltaPercent.Text);
            QUARONIX.Components.SysUtilities.RegStrWrite(formName, "textBoxLower.Text", textBoxLower.Text);
            QUARONIX.Components.SysUtilities.RegStrWrite(formName, "textBoxUpper.Text", textBoxUpper.Text);
            QUARONIX.Components.SysUtilities.RegStrWrite(formName, "checkBoxZoomGraph.Checked", checkBoxZoomGraph.Checked.ToString());
            QUARONIX.Components.SysUtilities.RegStrWrite(formName, "splitContainerBottom.SplitterDistance", splitContainerBottom.SplitterDistance.ToString());
        }

        public override void OptionsGet(string formName)
        {
            string rs = String.Empty;

            rs = QUARONIX.Components.SysUtilities.RegStrRead(formName, "textBoxAcquisistionTime.Text");
            // Only numeric text is restored. Any other stored value leaves the control at its
            // designer default.
            if (QUARONIX.Components.SysUtilities.IsNumeric(rs))
            {
                this.textBoxAcquisistionTime.Text = rs;
            }
            rs = QUARONIX.Components.SysUtilities.RegStrRead(formName, "numericUpDownNumberIterations.Value");
            if (QUARONIX.Components.SysUtilities.IsNumeric(rs))
            {
                numericUpDownNumberIterations.Value = int.Parse(rs);
            }
            // The energy is loaded before the percent, so the limit lines are redrawn against the
            // restored target.
            rs = QUARONIX.Components.SysUtilities.RegStrRead(formName, "textBoxCalEnergy.Text");
            if (QUARONIX.Components.SysUtilities.IsNumeric(rs))
            {
                // Setting the text already fires the energy TextChanged handler. The direct
                // assignment after it sets the same value again.
                textBoxCalEnergy.Text = rs;
                CalPeakEnergy = double.Parse(rs);
            }
            rs = QUARONIX.Components.SysUtilities.RegStrRead(formName, "textBoxDeltaPercent.Text");
            if (QUARONIX.Components.SysUtilities.IsNumeric(rs))
            {
                // The setter reached through UpdateDeltaPercent reformats the box, so a stored
                // "0.50" is shown as "0.5".
                textBoxDeltaPercent.Text = rs;
                UpdateDeltaPercent();
            }
            rs = QUARONIX.Components.SysUtilities.RegStrRead(formName, "textBoxLower.Text");
            if (QUARONIX.Components.SysUtilities.IsNumeric(rs))
            {
                // Setting a range box fires its TextChanged handler, which reapplies the zoom.
                textBoxLower.Text = rs;
            }
            rs = QUARONIX.Components.SysUtilities.RegStrRead(formName, "textBoxUpper.Text");
            if (QUARONIX.Components.SysUtilities.IsNumeric(rs))
            {
                textBoxUpper.Text = rs;
            }
            rs = QUARONIX.Components.SysUtilities.RegStrRead(formName, "checkBoxZoomGraph.Checked");
            // Only an empty string is skipped here. Any other stored text goes to bool.Parse.
            if (rs.Length != 0)
            {
                checkBoxZoomGraph.Checked = bool.Parse(rs);
                SetZoom(checkBoxZoomGraph.Checked);
            }
            rs = QUARONIX.Components.SysUtilities.RegStrRead(formName, "splitContainerBottom.SplitterDistance");
            if (QUARONIX.Components.SysUtilities.IsNumeric(rs))
            {
                // The splitter position is restored last, after the controls it divides.
                splitContainerBottom.SplitterDistance = int.Parse(rs);
            }
        }
        #endregion

        //==========================================================================================
        #region Helper methods
        protected bool Yield(int ms)
        {
            // Sleeps about 1 ms between message pumps, so the page and its buttons stay responsive
            // during acquisition. Clicks, timer ticks and wrapper events are all handled inside
            // this loop, which is how AbortYield reaches it. It returns true when the full time
            // elapsed and false when the wait was aborted.
            this._InYieldLoop = true;
            PerformanceTimer timer = new PerformanceTimer();
            while (this._InYieldLoop && (timer.ElapsedMS < ms))
            {
                System.Threading.Thread.Sleep(1);
                Application.DoEvents();
            }
            bool rv = this._InYieldLoop;
            // The flag is cleared on exit, so a later AbortYield has nothing to cancel.
            this._InYieldLoop = false;
            return rv;
        }
        private void AbortYield()
        {
            // Has no effect outside a wait, because Yield sets the flag again when it starts.
            this._InYieldLoop = false;
        }

        /// <summary>
        /// Draws a flat line from x = −1 to x = channel count, which is wider than the channel
        /// axis, so the line crosses the whole plot.
        /// </summary>
        private void PlotLine(ScatterPlot plot, double value)
        {
            // Two extra points span x = −1 to the channel count. For 4 channels that is 6 points
            // from −1 to 4, past the axis range of −0.15 to 3.15.
            int count = this._Handel.Channels.Count + 2;
            double[] xdata = new double[count];
            double[] ydata = new double[count];
            for (int i = 0; i < count; i++)
            {
                ydata[i] = value;
                xdata[i] = i - 1;
            }
            plot.PlotXY(xdata, ydata);
        }

        /// <summary>
        /// Unfitted channels are plotted at the target energy as crosses. Their slot in values is
        /// also set to the target, so the axis scaling is not pulled down to 0 keV.
        /// </summary>
        private void PlotMeanEnergy(double[] values, bool[] fitted)
        {
            // Both plots are cleared first, so each call redraws every channel from scratch.
            int count = this._Handel.Channels.Count;
            this.scatterPlotEnergy.ClearData();
            this.scatterPlotFailed.ClearData();
            for (int i = 0; i < count; i++)
            {
                if (fitted[i])
                {
                    scatterPlotEnergy.PlotXYAppend(i, values[i]);
                }
                else
                {
                    values[i] = this._CalPeakEnergy;
                    scatterPlotFailed.PlotXYAppend(i, values[i]);
                }
            }
            // The array is kept by reference. GainMatch's values array and this field are the same
            // object after the call.
            this._MeanEnergies = values;
            AutoScaleEnergyAxis();
        }
        private void ClearEnergyPlot()
        {
            // Called by InitGainMatch and by the spectrum's DataCleared event. Besides the plots,
            // it resets the progress bar and the log, and it rescales the axis to the band alone.
            this.scatterPlotFailed.ClearData();
            this.scatterPlotEnergy.ClearData();
            this._MeanEnergies = null;
            this.AutoScaleEnergyAxis();
            progressBarGainMatch.Value = 0;
            progressBarGainMatch.Caption = null;
            richTextBoxOutput.Clear();
        }
        /// <summary>
        /// Marker lines are section headers. Calibrated and Error prefixes are coloured green and
        /// red, and None lines are plain.
        /// </summary>
        protected enum LogCategory { None, Marker, Calibrated, Error };
        /// <summary>
        /// The window is locked while the text is appended and the selection is moved. Only the
        /// bracketed category prefix is coloured. Marker lines are set off by blank lines before
        /// and after.
        /// </summary>
        protected void AppendDisplay(LogCategory category, int channel, string log)
        {
            // Pads the tag to 18 characters, left aligned, before the channel text. Error on
            // channel 2 gives "[ERROR 2]" plus nine spaces, then " Channel 2  ". Marker lines
            // ignore the channel.
            const string none = "{0,-18} Channel {1}  ";
            Color color = this.richTextBoxOutput.ForeColor;
            string cat;
            switch (category)
            {
                case LogCategory.Error:
                    color = Color.Red;
                    cat = string.Format("[ERROR {0}]", channel);
                    cat = string.Format(none, cat, channel);
                    break;
                case LogCategory.Calibrated:
                    color = Color.LimeGreen;
                    cat = string.Format("[CALIBRATED {0}]", channel);
                    cat = string.Format(none, cat, channel);
                    break;
                case LogCategory.None:
                    cat = string.Format(none, "", channel);
                    break;
                case LogCategory.Marker:
                    cat = "========== ";
                    break;
                default:
                    cat = "";
                    break;
            }
            // UnlockWindow is in the finally block, so the window is unlocked even if an append
            // throws.
            QUARONIX.Components.Win32API.LockWindow(this.Handle);
            try
            {
                if (category == LogCategory.Marker)
                {
                    // A blank line goes before a marker only when the log already has text, so the
                    // first line sits at the top.
                    if (this.richTextBoxOutput.TextLength > 0)
                    {
                        this.richTextBoxOutput.AppendText("\r\n");
                    }
                }
                int start = this.richTextBoxOutput.Text.Length;
                this.richTextBoxOutput.AppendText(cat);
                if ((category == LogCategory.Error) || (category == LogCategory.Calibrated))
                {
                    richTextBoxOutput.HideSelection = true;
                    richTextBoxOutput.Select(start, cat.Length);
                    richTextBoxOutput.SelectionColor = color;
                    // The caret is moved to the end so that later text does not inherit the prefix
                    // colour.
                    richTextBoxOutput.Select(richTextBoxOutput.TextLength, 0);
                }
                this.richTextBoxOutput.AppendText(log);
                this.richTextBoxOutput.AppendText("\r\n");
                if (category == LogCategory.Marker)
                {
                    this.richTextBoxOutput.AppendText("\r\n");
                }
                // Leaving the caret at the end keeps the newest line in view.
                richTextBoxOutput.Select(richTextBoxOutput.TextLength, 0);
                richTextBoxOutput.HideSelection = false;
            }
            finally
            {
                Win32API.UnlockWindow();
            }
        }
        /// <summary>
        /// Channel 0 is passed only to fill the parameter. Every call of this overload in the page
        /// uses Marker, which ignores the channel.
        /// </summary>
        protected void AppendDisplay(LogCategory category, string log)
        {
            AppendDisplay(category, 0, log);
        }
        /// <summary>
        /// Finds the highest bin within [lower, upper]. It then walks outward from that bin while
        /// counts stay at or above half the peak, giving a window for the Gaussian fit. Bounds past
        /// the end of the array are pulled back in: lower resets to 0 and upper to the last bin.
        /// For example, with a peak of 1000 counts, the walk continues through bins holding at
        /// least 500. Each walk stops on the first bin below half maximum, so that bin is included
        /// in the window.
        /// </summary>
        static void HalfMaxArray(double[] array, UInt32 lower, UInt32 upper, out UInt32 hmLower, out UInt32 hmUpper)
        {
            UInt32 count = (UInt32)array.Length;
            if (lower >= count)
            {
                lower = 0;
            }
            if (upper >= count)
            {
                upper = count - 1;
            }
            UInt32 i;
            // The strict comparison keeps the earliest bin when several share the peak count. If
            // lower ends up above upper, for example with an upper bound of 0 keV, the loop never
            // runs and bin lower is taken as the peak.
            UInt32 maxindex = lower;
            for (i = lower; i <= upper; i++)
            {
                if (array[i] > array[maxindex])
                {
                    maxindex = i;
                }
            }
            double max = array[maxindex];
            // Half maximum is truncated to an integer. A peak of 7 counts gives a threshold of 3.
            UInt32 halfMax = (UInt32)(max / 2);
            hmLower = maxindex;
            // The lower walk goes no further than one bin below lower, or bin 0. The upper walk
            // goes no further than one bin past upper, or the array length.
            while ((hmLower >= lower) && (hmLower > 0) && (array[hmLower] >= halfMax))
            {
                hmLower--;
            }

            hmUpper = maxindex;
            while ((hmUpper <= upper) && (hmUpper < count) && (array[hmUpper] >= halfMax))
            {
                hmUpper++;
            }
            return;
        }
        #endregion

        /// <summary>
        /// Raised only by the gain-match button handler, after a full session whose last round
        /// acquired for its full time and left every channel flagged.
        /// </summary>
        public event EventHandler GainMatchCompleted;

        /// <summary>
        /// Same start-or-abort toggle as the test button. GainMatchCompleted is raised only when
        /// the session ended fully matched.
        /// </summary>
        private void buttonGainMatch_Click(object sender, EventArgs e)
        {
            // Stays false on the abort path, so an abort click never raises GainMatchCompleted.
            bool gainMatched = false;
            if (this.IsRunStarted())
            {
                this.AbortYield();
                Application.DoEvents();
            }
            else
            {
                if (!QUARONIX.Components.SysUtilities.IsNumeric(this.textBoxAcquisistionTime.Text))
                    return;
                _CachedCaption = buttonGainMatch.Text;
                buttonGainMatch.Text = "Stop Gain Matching";
                buttonGainMatch.BackColor = System.Drawing.Color.Red;
                gainMatched = this.GainMatchIterations(false);
            }
            // InitGainMatch disabled the test button for a real session, so it is enabled again
            // here on both paths.
            buttonGetTestSpectra.Enabled = true;
            buttonGainMatch.Text = _CachedCaption;
            buttonGainMatch.BackColor = System.Drawing.Color.Lime;

            if (gainMatched && GainMatchCompleted != null)
            {
                GainMatchCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Aborting goes through the running button's click handler, so captions and colours are
        /// restored by the same code as a user stop.
        /// </summary>
        public override void StopRun()
        {
            if (this.IsRunStarted())
            {
                if (buttonGetTestSpectra.Text.Contains("Getting"))
                {
                    // Null event arguments are fine, because neither click handler reads its
                    // arguments.
                    this.buttonGetTestSpectra_Click(this, null);
                }
                else
                {
                    this.buttonGainMatch_Click(this, null);
                }
            }
        }

        /// <summary>
        /// Write-only. True disables the iteration spinner and its label, but NumberIterations
        /// still reads the spinner's value.
        /// </summary>
        protected bool OverrideNumberIterations
        {
            set
            {
                labelNumberIterations.Enabled = numericUpDownNumberIterations.Enabled = !value;
            }
        }
        /// <summary>
        /// Designer layout. The defaults are 10 s acquisition, 5 iterations, a 5.9 keV target, a
        /// 0.5 % band and a 0 to 10 keV search range. The channel axis starts with four labels and
        /// a range of −0.1 to 4.1 until AutoScaleChannelAxis rebuilds it.
        /// </summary>
        private void InitializeComponent()
        {
            NationalInstruments.UI.AxisCustomDivision axisCustomDivision1 = new NationalInstruments.UI.AxisCustomDivision();
            NationalInstruments.UI.AxisCustomDivision axisCustomDivision2 = new NationalInstruments.UI.AxisCustomDivision();
            NationalInstruments.UI.AxisCustomDivision axisCustomDivision3 = new NationalInstruments.UI.AxisCustomDivision();
            NationalInstruments.UI.AxisCustomDivision axisCustomDivision4 = new NationalInstruments.UI.AxisCustomDivision();
            this.buttonGetTestSpectra = new System.Windows.Forms.Button();
            this.buttonGainMatch = new System.Windows.Forms.Button();
            this.groupBoxIteration = new System.Windows.Forms.GroupBox();
            this.labelAcquisistionTime = new System.Windows.Forms.Label();
            this.textBoxAcquisistionTime = new System.Windows.Forms.TextBox();
            this.labelDeltaPercent = new System.Windows.Forms.Label();
            this.textBoxDeltaPercent = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxCalEnergy = new System.Windows.Forms.TextBox();
            this.labelNumberIterations = new System.Windows.Forms.Label();
            this.numericUpDownNumberIterations = new System.Windows.Forms.NumericUpDown();
            this.groupBoxCalibration = new System.Windows.Forms.GroupBox();
            this.checkBoxZoomGraph = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxUpper = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxLower = new System.Windows.Forms.TextBox();
            this.richTextBoxOutput = new System.Windows.Forms.RichTextBox();
            this.uiSpectrum = new QUARONIX.UI.UISpectrum();
            this.progressBarGainMatch = new QUARONIX.UI.ProgressBar();
            this.scatterGraphGainMatch = new NationalInstruments.UI.WindowsForms.ScatterGraph();
            this.scatterPlotEnergy = new NationalInstruments.UI.ScatterPlot();
            this.xAxisChannels = new NationalInstruments.UI.XAxis();
            this.yAxisEnergy = new NationalInstruments.UI.YAxis();
            this.scatterPlotUpper = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlotLower = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlotTarget = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlotFailed = new NationalInstruments.UI.ScatterPlot();
            this.splitContainerBottom = new System.Windows.Forms.SplitContainer();
            this.groupBoxIteration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberIterations)).BeginInit();
            this.groupBoxCalibration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraphGainMatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBottom)).BeginInit();
            this.splitContainerBottom.Panel1.SuspendLayout();
            this.splitContainerBottom.Panel2.SuspendLayout();
            this.splitContainerBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonGetTestSpectra
            // 
            this.buttonGetTestSpectra.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonGetTestSpectra.Location = new System.Drawing.Point(87, 13);
            this.buttonGetTestSpectra.Name = "buttonGetTestSpectra";
            this.buttonGetTestSpectra.Size = new System.Drawing.Size(70, 32);
            this.buttonGetTestSpectra.TabIndex = 19;
            this.buttonGetTestSpectra.Text = "Get Test Spectra";
            this.buttonGetTestSpectra.UseCompatibleTextRendering = true;
            this.buttonGetTestSpectra.UseVisualStyleBackColor = true;
            this.buttonGetTestSpectra.Click += new System.EventHandler(this.buttonGetTestSpectra_Click);
            // 
            // buttonGainMatch
            // 
            this.buttonGainMatch.BackColor = System.Drawing.Color.Lime;
            this.buttonGainMatch.Location = new System.Drawing.Point(9, 13);
            this.buttonGainMatch.Name = "buttonGainMatch";
            this.buttonGainMatch.Size = new System.Drawing.Size(70, 32);
            this.buttonGainMatch.TabIndex = 18;
            this.buttonGainMatch.Text = "Start Gain Matching";
            this.buttonGainMatch.UseCompatibleTextRendering = true;
            this.buttonGainMatch.UseVisualStyleBackColor = false;
            this.buttonGainMatch.Click += new System.EventHandler(this.buttonGainMatch_Click);
            // 
            // groupBoxIteration
            // 
            this.groupBoxIteration.Controls.Add(this.labelAcquisistionTime);
            this.groupBoxIteration.Controls.Add(this.textBoxAcquisistionTime);
            this.groupBoxIteration.Controls.Add(this.labelDeltaPercent);
            this.groupBoxIteration.Controls.Add(this.textBoxDeltaPercent);
            this.groupBoxIteration.Controls.Add(this.label5);
            this.groupBoxIteration.Controls.Add(this.textBoxCalEnergy);
            this.groupBoxIteration.Controls.Add(this.labelNumberIterations);
            this.groupBoxIteration.Controls.Add(this.numericUpDownNumberIterations);
            this.groupBoxIteration.Location = new System.Drawing.Point(175, 13);
            this.groupBoxIteration.Name = "groupBoxIteration";
            this.groupBoxIteration.Size = new System.Drawing.Size(216, 119);
            this.groupBoxIteration.TabIndex = 20;
            this.groupBoxIteration.TabStop = false;
            this.groupBoxIteration.Text = "Iteration Limits";
            // 
            // labelAcquisistionTime
            // 
            this.labelAcquisistionTime.AutoSize = true;
            this.labelAcquisistionTime.Location = new System.Drawing.Point(79, 91);
            this.labelAcquisistionTime.Name = "labelAcquisistionTime";
            this.labelAcquisistionTime.Size = new System.Drawing.Size(102, 14);
            this.labelAcquisistionTime.TabIndex = 9;
            this.labelAcquisistionTime.Text = "Acquisition Time (s)";
            // 
            // textBoxAcquisistionTime
            // 
            this.textBoxAcquisistionTime.Location = new System.Drawing.Point(13, 88);
            this.textBoxAcquisistionTime.Name = "textBoxAcquisistionTime";
            this.textBoxAcquisistionTime.Size = new System.Drawing.Size(60, 20);
            this.textBoxAcquisistionTime.TabIndex = 8;
            this.textBoxAcquisistionTime.Text = "10";
            this.textBoxAcquisistionTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelDeltaPercent
            // 
            this.labelDeltaPercent.AutoSize = true;
            this.labelDeltaPercent.Location = new System.Drawing.Point(79, 69);
            this.labelDeltaPercent.Name = "labelDeltaPercent";
            this.labelDeltaPercent.Size = new System.Drawing.Size(120, 14);
            this.labelDeltaPercent.TabIndex = 7;
            this.labelDeltaPercent.Text = "% of Calibration Energy";
            // 
            // textBoxDeltaPercent
            // 
            this.textBoxDeltaPercent.Location = new System.Drawing.Point(13, 66);
            this.textBoxDeltaPercent.Name = "textBoxDeltaPercent";
            this.textBoxDeltaPercent.Size = new System.Drawing.Size(60, 20);
            this.textBoxDeltaPercent.TabIndex = 6;
            this.textBoxDeltaPercent.Text = "0.5";
            this.textBoxDeltaPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(79, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(124, 14);
            this.label5.TabIndex = 5;
            this.label5.Text = "Calibration Energy (keV)";
            // 
            // textBoxCalEnergy
            // 
            this.textBoxCalEnergy.Location = new System.Drawing.Point(13, 44);
            this.textBoxCalEnergy.Name = "textBoxCalEnergy";
            this.textBoxCalEnergy.Size = new System.Drawing.Size(60, 20);
            this.textBoxCalEnergy.TabIndex = 4;
            this.textBoxCalEnergy.Text = "5.9";
            this.textBoxCalEnergy.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelNumberIterations
            // 
            this.labelNumberIterations.AutoSize = true;
            this.labelNumberIterations.Location = new System.Drawing.Point(79, 24);
            this.labelNumberIterations.Name = "labelNumberIterations";
            this.labelNumberIterations.Size = new System.Drawing.Size(104, 14);
            this.labelNumberIterations.TabIndex = 2;
            this.labelNumberIterations.Text = "Number of Iterations";
            // 
            // numericUpDownNumberIterations
            // 
            this.numericUpDownNumberIterations.Location = new System.Drawing.Point(13, 22);
            this.numericUpDownNumberIterations.Name = "numericUpDownNumberIterations";
            this.numericUpDownNumberIterations.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownNumberIterations.TabIndex = 0;
            this.numericUpDownNumberIterations.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownNumberIterations.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // groupBoxCalibration
            // 
            this.groupBoxCalibration.Controls.Add(this.checkBoxZoomGraph);
            this.groupBoxCalibration.Controls.Add(this.label2);
            this.groupBoxCalibration.Controls.Add(this.textBoxUpper);
            this.groupBoxCalibration.Controls.Add(this.label1);
            this.groupBoxCalibration.Controls.Add(this.textBoxLower);
            this.groupBoxCalibration.Location = new System.Drawing.Point(397, 13);
            this.groupBoxCalibration.Name = "groupBoxCalibration";
            this.groupBoxCalibration.Size = new System.Drawing.Size(166, 95);
            this.groupBoxCalibration.TabIndex = 21;
            this.groupBoxCalibration.TabStop = false;
            this.groupBoxCalibration.Text = "Calibration Peak Range (keV)";
            // 
            // checkBoxZoomGraph
            // 
            this.checkBoxZoomGraph.AutoSize = true;
            this.checkBoxZoomGraph.Location = new System.Drawing.Point(26, 68);
            this.checkBoxZoomGraph.Name = "checkBoxZoomGraph";
            this.checkBoxZoomGraph.Size = new System.Drawing.Size(127, 18);
            this.checkBoxZoomGraph.TabIndex = 4;
            this.checkBoxZoomGraph.Text = "Zoom graph to range";
            this.checkBoxZoomGraph.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(92, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "Upper";
            // 
            // textBoxUpper
            // 
            this.textBoxUpper.Location = new System.Drawing.Point(26, 44);
            this.textBoxUpper.Name = "textBoxUpper";
            this.textBoxUpper.Size = new System.Drawing.Size(60, 20);
            this.textBoxUpper.TabIndex = 2;
            this.textBoxUpper.Text = "10";
            this.textBoxUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(92, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "Lower";
            // 
            // textBoxLower
            // 
            this.textBoxLower.Location = new System.Drawing.Point(26, 21);
            this.textBoxLower.Name = "textBoxLower";
            this.textBoxLower.Size = new System.Drawing.Size(60, 20);
            this.textBoxLower.TabIndex = 0;
            this.textBoxLower.Text = "0";
            this.textBoxLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // richTextBoxOutput
            // 
            this.richTextBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxOutput.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxOutput.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxOutput.Name = "richTextBoxOutput";
            this.richTextBoxOutput.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBoxOutput.Size = new System.Drawing.Size(618, 134);
            this.richTextBoxOutput.TabIndex = 22;
            this.richTextBoxOutput.Text = "";
            // 
            // uiSpectrum
            // 
            this.uiSpectrum.BackColor = System.Drawing.SystemColors.Control;
            this.uiSpectrum.ChannelColors = new System.Drawing.Color[] {
        System.Drawing.Color.LimeGreen};
            this.uiSpectrum.DisableHelpText = false;
            this.uiSpectrum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiSpectrum.EnableROIs = false;
            this.uiSpectrum.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiSpectrum.HideOptionsToolbar = true;
            this.uiSpectrum.Location = new System.Drawing.Point(0, 0);
            this.uiSpectrum.Name = "uiSpectrum";
            this.uiSpectrum.NumberChannels = 1;
            this.uiSpectrum.ShowLegend = false;
            this.uiSpectrum.Size = new System.Drawing.Size(618, 200);
            this.uiSpectrum.TabIndex = 23;
            this.uiSpectrum.UseReferenceAxis = false;
            this.uiSpectrum.XAxisLabelFormat = "g3";
            this.uiSpectrum.XCaption = "Energy (keV)";
            this.uiSpectrum.YAxisLabelFormat = "g3";
            this.uiSpectrum.YCaption = "Events (Counts)";
            // 
            // progressBarGainMatch
            // 
            this.progressBarGainMatch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarGainMatch.BackColor = System.Drawing.SystemColors.Control;
            this.progressBarGainMatch.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.progressBarGainMatch.Caption = "";
            this.progressBarGainMatch.FixedCaption = true;
            this.progressBarGainMatch.ForeColor = System.Drawing.SystemColors.Highlight;
            this.progressBarGainMatch.FormatString = "{0:0}";
            this.progressBarGainMatch.Location = new System.Drawing.Point(9, 132);
            this.progressBarGainMatch.Maximum = 100;
            this.progressBarGainMatch.Name = "progressBarGainMatch";
            this.progressBarGainMatch.Size = new System.Drawing.Size(618, 18);
            this.progressBarGainMatch.TabIndex = 24;
            this.progressBarGainMatch.Unit = "";
            // 
            // scatterGraphGainMatch
            // 
            this.scatterGraphGainMatch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scatterGraphGainMatch.Border = NationalInstruments.UI.Border.RaisedLite;
            this.scatterGraphGainMatch.HoverInterval = System.TimeSpan.Parse("00:00:00.1000000");
            this.scatterGraphGainMatch.InteractionMode = NationalInstruments.UI.GraphInteractionModes.DragCursor;
            this.scatterGraphGainMatch.Location = new System.Drawing.Point(9, 155);
            this.scatterGraphGainMatch.Name = "scatterGraphGainMatch";
            this.scatterGraphGainMatch.Plots.AddRange(new NationalInstruments.UI.ScatterPlot[] {
            this.scatterPlotEnergy,
            this.scatterPlotUpper,
            this.scatterPlotLower,
            this.scatterPlotTarget,
            this.scatterPlotFailed});
            this.scatterGraphGainMatch.Size = new System.Drawing.Size(618, 130);
            this.scatterGraphGainMatch.TabIndex = 26;
            this.scatterGraphGainMatch.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxisChannels});
            this.scatterGraphGainMatch.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxisEnergy});
            this.scatterGraphGainMatch.ZoomAnimation = false;
            // 
            // scatterPlotEnergy
            // 
            this.scatterPlotEnergy.LineColor = System.Drawing.Color.White;
            this.scatterPlotEnergy.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
            this.scatterPlotEnergy.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlotEnergy.PointColor = System.Drawing.Color.Lime;
            this.scatterPlotEnergy.PointSize = new System.Drawing.Size(6, 6);
            this.scatterPlotEnergy.PointStyle = NationalInstruments.UI.PointStyle.SolidSquare;
            this.scatterPlotEnergy.ToolTipsEnabled = true;
            this.scatterPlotEnergy.ToolTipXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "Channel 0");
            this.scatterPlotEnergy.ToolTipYFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "#.000keV");
            this.scatterPlotEnergy.XAxis = this.xAxisChannels;
            this.scatterPlotEnergy.YAxis = this.yAxisEnergy;
            // 
            // xAxisChannels
            // 
            this.xAxisChannels.AutoSpacing = false;
            this.xAxisChannels.Caption = "Channels";
            axisCustomDivision1.Text = "0";
            axisCustomDivision1.TickColor = System.Drawing.Color.Black;
            axisCustomDivision1.TickVisible = false;
            axisCustomDivision2.Text = "1";
            axisCustomDivision2.TickVisible = false;
            axisCustomDivision2.Value = 1D;
            axisCustomDivision3.Text = "2";
            axisCustomDivision3.TickVisible = false;
            axisCustomDivision3.Value = 2D;
            axisCustomDivision4.Text = "3";
            axisCustomDivision4.TickVisible = false;
            axisCustomDivision4.Value = 3D;
            this.xAxisChannels.CustomDivisions.AddRange(new NationalInstruments.UI.AxisCustomDivision[] {
            axisCustomDivision1,
            axisCustomDivision2,
            axisCustomDivision3,
            axisCustomDivision4});
            this.xAxisChannels.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("G0");
            this.xAxisChannels.InteractionMode = NationalInstruments.UI.ScaleInteractionMode.FixedOnInteraction;
            this.xAxisChannels.MajorDivisions.Interval = 1D;
            this.xAxisChannels.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "F0");
            this.xAxisChannels.MajorDivisions.LabelVisible = false;
            this.xAxisChannels.MajorDivisions.TickVisible = false;
            this.xAxisChannels.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.xAxisChannels.Range = new NationalInstruments.UI.Range(-0.1D, 4.1D);
            // 
            // yAxisEnergy
            // 
            this.yAxisEnergy.Caption = "Fitted Energy";
            this.yAxisEnergy.MinimumWidth = 80;
            // 
            // scatterPlotUpper
            // 
            this.scatterPlotUpper.LineColor = System.Drawing.Color.Yellow;
            this.scatterPlotUpper.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
            this.scatterPlotUpper.PointColor = System.Drawing.Color.Silver;
            this.scatterPlotUpper.XAxis = this.xAxisChannels;
            this.scatterPlotUpper.YAxis = this.yAxisEnergy;
            // 
            // scatterPlotLower
            // 
            this.scatterPlotLower.LineColor = System.Drawing.Color.Yellow;
            this.scatterPlotLower.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
            this.scatterPlotLower.PointColor = System.Drawing.Color.Silver;
            this.scatterPlotLower.XAxis = this.xAxisChannels;
            this.scatterPlotLower.YAxis = this.yAxisEnergy;
            // 
            // scatterPlotTarget
            // 
            this.scatterPlotTarget.LineColor = System.Drawing.Color.Silver;
            this.scatterPlotTarget.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
            this.scatterPlotTarget.LineStyle = NationalInstruments.UI.LineStyle.Dot;
            this.scatterPlotTarget.PointColor = System.Drawing.Color.White;
            this.scatterPlotTarget.XAxis = this.xAxisChannels;
            this.scatterPlotTarget.YAxis = this.yAxisEnergy;
            // 
            // scatterPlotFailed
            // 
            this.scatterPlotFailed.AntiAliased = true;
            this.scatterPlotFailed.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlotFailed.LineWidth = 2F;
            this.scatterPlotFailed.PointColor = System.Drawing.Color.Red;
            this.scatterPlotFailed.PointSize = new System.Drawing.Size(10, 10);
            this.scatterPlotFailed.PointStyle = NationalInstruments.UI.PointStyle.Cross;
            this.scatterPlotFailed.ToolTipsEnabled = true;
            this.scatterPlotFailed.ToolTipXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "Channel 0");
            this.scatterPlotFailed.ToolTipYFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "Can\'t Find Peak");
            this.scatterPlotFailed.XAxis = this.xAxisChannels;
            this.scatterPlotFailed.YAxis = this.yAxisEnergy;
            // 
            // splitContainerBottom
            // 
            this.splitContainerBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerBottom.Location = new System.Drawing.Point(9, 290);
            this.splitContainerBottom.Name = "splitContainerBottom";
            this.splitContainerBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerBottom.Panel1
            // 
            this.splitContainerBottom.Panel1.Controls.Add(this.uiSpectrum);
            this.splitContainerBottom.Panel1MinSize = 100;
            // 
            // splitContainerBottom.Panel2
            // 
            this.splitContainerBottom.Panel2.Controls.Add(this.richTextBoxOutput);
            this.splitContainerBottom.Panel2MinSize = 100;
            this.splitContainerBottom.Size = new System.Drawing.Size(618, 340);
            this.splitContainerBottom.SplitterDistance = 200;
            this.splitContainerBottom.SplitterWidth = 6;
            this.splitContainerBottom.TabIndex = 27;
            // 
            // PageGainMatch
            // 
            this.Controls.Add(this.splitContainerBottom);
            this.Controls.Add(this.scatterGraphGainMatch);
            this.Controls.Add(this.progressBarGainMatch);
            this.Controls.Add(this.groupBoxCalibration);
            this.Controls.Add(this.groupBoxIteration);
            this.Controls.Add(this.buttonGetTestSpectra);
            this.Controls.Add(this.buttonGainMatch);
            this.Font = new System.Drawing.Font("Arial", 8.25F);
            this.Name = "PageGainMatch";
            this.Size = new System.Drawing.Size(640, 640);
            this.groupBoxIteration.ResumeLayout(false);
            this.groupBoxIteration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberIterations)).EndInit();
            this.groupBoxCalibration.ResumeLayout(false);
            this.groupBoxCalibration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraphGainMatch)).EndInit();
            this.splitContainerBottom.Panel1.ResumeLayout(false);
            this.splitContainerBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBottom)).EndInit();
            this.splitContainerBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonGetTestSpectra;
        private System.Windows.Forms.Button buttonGainMatch;
        private System.Windows.Forms.GroupBox groupBoxIteration;
        private System.Windows.Forms.GroupBox groupBoxCalibration;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxLower;
        private System.Windows.Forms.CheckBox checkBoxZoomGraph;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxUpper;
        private System.Windows.Forms.Label labelAcquisistionTime;
        private System.Windows.Forms.TextBox textBoxAcquisistionTime;
        private System.Windows.Forms.Label labelDeltaPercent;
        private System.Windows.Forms.TextBox textBoxDeltaPercent;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxCalEnergy;
        private System.Windows.Forms.Label labelNumberIterations;
        private System.Windows.Forms.NumericUpDown numericUpDownNumberIterations;
        private System.Windows.Forms.RichTextBox richTextBoxOutput;
        /// <summary>
        /// Handed to the base class as _UISpectrum in InitSpectrum. Its trace count follows the
        /// device channel count.
        /// </summary>
        private QUARONIX.UI.UISpectrum uiSpectrum;
        /// <summary>
        /// Filled by timer ticks. InitGainMatch resets it and sets its maximum for each session.
        /// </summary>
        private QUARONIX.UI.ProgressBar progressBarGainMatch;
        /// <summary>
        /// Holds the fitted-energy, band, target and failed-fit plots, all on the channel and
        /// energy axes.
        /// </summary>
        private NationalInstruments.UI.WindowsForms.ScatterGraph scatterGraphGainMatch;
        private NationalInstruments.UI.ScatterPlot scatterPlotEnergy;
        private NationalInstruments.UI.XAxis xAxisChannels;
        private NationalInstruments.UI.YAxis yAxisEnergy;
        private NationalInstruments.UI.ScatterPlot scatterPlotUpper;
        private NationalInstruments.UI.ScatterPlot scatterPlotLower;
        private NationalInstruments.UI.ScatterPlot scatterPlotTarget;
        /// <summary>
        /// Red crosses placed at the target energy for channels with no fit.
        /// </summary>
        private NationalInstruments.UI.ScatterPlot scatterPlotFailed;
        private System.Windows.Forms.SplitContainer splitContainerBottom;
    }
}
