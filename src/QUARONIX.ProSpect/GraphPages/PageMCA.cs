/*
 * Runs MCA acquisitions through a HandelWrap and shows the spectrum, the run statistics and the
 * dead time while a run is going. Start pushes the preset to the board, starts the run and calls
 * TickTimer at once. TickTimer stops the update timer, checks whether a preset run has finished,
 * reads data when Continuous is checked, and then either restarts the timer or stops the hardware,
 * reads one last time, resets the buttons and runs any pending post-stop action. StopAndDo does
 * not stop the hardware itself: it clears IsRunStarted so the next tick does the stopping, and ROI
 * calibration uses it to stop, calibrate and restart. The preset type and value are kept in step
 * between the combo box, the text box and the board, and a few display options are saved and
 * restored as strings keyed by form name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.CurveFitting;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.GraphPages
{
    public class PageMCA : GraphPage
    {
        /// <summary>
        /// InitializeComponent must run first, because InitUserInterface and InitSpectrum both use
        /// controls created there.
        /// </summary>
        public PageMCA(HandelWrap handelWrapRef) : base(handelWrapRef)
        {
            InitializeComponent();
            InitUserInterface();
            InitSpectrum();

            // Of these three handlers, only the RunStopped handler checks InvokeRequired and
            // re-posts itself to the UI thread.
            handelWrapRef.RunStopped += _Handel_RunStopped;
            handelWrapRef.RunStarted += _Handel_RunStarted;
            handelWrapRef.StatusChanged += _Handel_StatusChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The same three handlers are removed here so the wrapper no longer calls into a
            // disposed page.
            if (disposing && _Handel != null)
            {
                _Handel.RunStarted -= _Handel_RunStarted;
                _Handel.RunStopped -= _Handel_RunStopped;
                _Handel.StatusChanged -= _Handel_StatusChanged;
            }
            base.Dispose(disposing);
        }

        private void InitUserInterface()
        {
            cmdStartRun.BackColor = Color.Lime;
            prgDeadTime.Caption = "Dead Time: ";
            prgDeadTime.FixedCaption = false; 
            prgDeadTime.FormatString = "{0:0}";
            prgDeadTime.Unit = "%";
            // The array is sized by the number of HandelStatistics values and indexed by the enum
            // cast to int. Only the five slots below are filled and the rest stay null;
            // DisplayStatistics touches only these five.
            _StatisticsControls = new AcquisitionInput[Enum.GetValues(typeof(HandelStatistics)).Length];
            _StatisticsControls[(int)HandelStatistics.Events] = lblStatisticsEvents;
            _StatisticsControls[(int)HandelStatistics.Realtime] = lblStatisticsRealTime;
            _StatisticsControls[(int)HandelStatistics.EnergyLivetime] = lblStatisticsLiveTime;
            _StatisticsControls[(int)HandelStatistics.Icr] = lblStatisticsICR;
            _StatisticsControls[(int)HandelStatistics.Ocr] = lblStatisticsOCR;
            lblStatisticsEvents.AcquisitionFormatString = "{0:0}";
        }

        protected override void InitSpectrum()
        {
            // Gives the base page the spectrum owned by the ROI control, so base members such as
            // SetBinWidth act on it.
            _UISpectrum = spcMCA.Spectrum;

            spcMCA.ROICalibrateNeeded += spcMCA_ROICalibrateNeeded;
            spcMCA.ROIOptimizeGainNeeded += spcMCA_ROIOptimizeGainNeeded;
            spcMCA.Spectrum.DataCleared += spcMCA_DataCleared;
            _SpectrumType = QuaronixSpectrumType.MCA;
        }

        public override void SetBinWidth(double binWidth)
        {
            base.SetBinWidth(binWidth);
            spcMCA.RefreshRoiDisplay();
        }

        private void spcMCA_ROIOptimizeGainNeeded(object sender, EventArgs e)
        {
            // Boards without ROI calibration options optimize the analog gain; others adjust the
            // gain trim.
            var calType = _Handel.Board.RoiCalibrationOptions == RoiCalibrationOptions.None ? GainCalibration.AnalogGain : GainCalibration.GainTrim;
            DoCalibrationProcess(calType);
        }

        private void spcMCA_ROICalibrateNeeded(object sender, EventArgs e)
        {
            // Every board calibrates the analog (base) gain from the ROI.
            var calType = GainCalibration.AnalogGain;
            DoCalibrationProcess(calType);
        }

        /// <summary>
        /// Raised when the spectrum data is cleared, for example by Start when Resume is unchecked.
        /// It blanks the statistics labels and resets the dead-time bar.
        /// </summary>
        protected virtual void spcMCA_DataCleared(object sender, EventArgs e)
        {
            lblStatisticsEvents.Text =
            lblStatisticsICR.Text =
            lblStatisticsLiveTime.Text =
            lblStatisticsOCR.Text =
            lblStatisticsRealTime.Text = null;
            prgDeadTime.Value = 0;   
        }

        protected override void InitControlDisableList()
        {
            _ControlsDisableOnDisconnect.Add(cmdStartRun);
            _ControlsDisableOnDisconnect.Add(cmdUpdateRun);
        }

        /// <summary>
        /// Skips the read while the spectrum control is busy or the wrapper cannot talk to the
        /// board. On boards without read-always support, it also skips until HandelHasData is set,
        /// which Start does.
        /// </summary>
        protected override void GetData()
        {
            if (spcMCA.IsBusy || !_Handel.CanTalk)
            {
                return;
            }
            if (!_Handel.Board.SupportsMcaReadAlways && !HandelHasData)
            {
                return;
            }

            // Empty placeholders; the wrapper fills both through ref.
            var rawData = new uint[0];
            double[] statVals = new double[0];

            try
            {
                _Handel.GetMCAData(ref rawData);
                _Handel.GetStatistics(ref statVals);
            }
            catch (HandelException ex)
            {
                // On a board error nothing is displayed, so the previous spectrum and statistics
                // stay on screen.
                OnHandelException(ex);
                return;
            }

            // Statistics go out before the spectrum. DisplayStatistics also pushes the real time
            // into spcMCA.
            DisplayStatistics(statVals, _StatisticsControls, prgDeadTime, true); 
            spcMCA.SetSpectrum(rawData); 
        }

        /// <summary>
        /// Only records the action and flags the page as stopping. The next TickTimer call sees
        /// IsRunStarted false, stops the hardware and then runs the action. If no run is going, the
        /// action is dropped without being run, and a second call before the tick replaces the
        /// first action.
        /// </summary>
        public void StopAndDo(Action taskAfterRunStopped)
        {
            if (!IsRunStarted)
            {
                return;
            }

            TaskAfterRunStopped = taskAfterRunStopped;
            cmdStartRun.Enabled = false;
            cmdStartRun.Text = "Stopping...";
            IsRunStarted = false;
        }

        private Action TaskAfterRunStopped { get; set; }

        /// <summary>
        /// Runs the pending post-stop action at most once per stop and then clears it.
        /// </summary>
        private void DoTaskAfterRunStopped()
        {
            if (TaskAfterRunStopped == null)
            {
                return;
            }

            TaskAfterRunStopped();
            TaskAfterRunStopped = null;
        }

        public override void StopRun()
        {
            StopAndDo(null);
        }

        /// <summary>
        /// The button is disabled at once so a second click cannot arrive mid-transition. When
        /// starting, Start's finally re-enables it; when stopping, SetButtonState re-enables it
        /// after the stop.
        /// </summary>
        private void cmdStartRun_Click(object sender, EventArgs e)
        {
            cmdStartRun.Enabled = false;
            if (IsRunStarted)
            {
                // The action logs the elapsed run time measured from _StartRunTime.
                StopAndDo(() => log.Infof("Last run time: {0:0.000} ms", (DateTime.Now.Subtract(_StartRunTime).TotalMilliseconds)));
            }
            else
            {
                // A true result from OnRequestStartRun cancels the start.
                if (OnRequestStartRun())
                    return;
                Start();
            }
        }

        /// <summary>
        /// Unless Resume is checked, clearing the spectrum first also resets the statistics labels
        /// through the DataCleared handler. The preset is written before StartRun so that the run
        /// uses it.
        /// </summary>
        public override void Start()
        {
            try
            {
                bool resume = chkResumeRun.Checked;

                if (!resume)
                {
                    spcMCA.ClearData();
                }

                SetPresetRun();
                _StartRunTime = DateTime.Now;
                _Handel.StartRun(resume);
                // Resets the interval counters that CalculateUpdateInterval reports on.
                _TimerCount = 0;
                _LastTimer = DateTime.Now;
                _inTimerTick = false;
                cmdStartRun.Text = "Stop Run";
                cmdStartRun.BackColor = Color.Red;
                // In continuous mode every tick already reads data, so the manual Update button is
                // enabled only when Continuous is unchecked.
                cmdUpdateRun.Enabled = !chkContinuous.Checked;
                IsRunStarted = true;
                // Lets GetData read during this run even on boards without read-always support.
                HandelHasData = true;
                // Calls the tick directly so polling begins without waiting for the first timer
                // interval.
                TickTimer();
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
            finally
            {
                // Re-enables the start button even when StartRun throws.
                cmdStartRun.Enabled = true;
            }
        }

        private bool IsRunStarted { get; set; }
        private bool HandelHasData { get; set; }

        /// <summary>
        /// Manual refresh. Both buttons are blocked only for the duration of the read, and GetData
        /// may return without reading.
        /// </summary>
        private void cmdGetRun_Click(object sender, EventArgs e)
        {
            cmdStartRun.Enabled = cmdUpdateRun.Enabled = false;
            cmdUpdateRun.Text = "Updating...";

            GetData();
            cmdStartRun.Enabled = cmdUpdateRun.Enabled = true;
            cmdUpdateRun.Text = "Update";
        }

        /// <summary>
        /// statVals is indexed by HandelStatistics cast to int. Live time is read from
        /// _livetimeIndex, which InitHandelDependentUI picks for each board. With setScaleFactor
        /// true, ICR and OCR share a display scale factor of 1000 when ICR is above 1000 and 1
        /// otherwise: ICR 2500 gives 1000, ICR 800 gives 1. It is written only when it changes.
        /// </summary>
        protected void DisplayStatistics(double[] statVals, AcquisitionInput[] statControls,
            QUARONIX.UI.ProgressBar prog, bool setScaleFactor)
        {
            double icr = statVals[(int)HandelStatistics.Icr];
            double ocr = statVals[(int)HandelStatistics.Ocr];
            var scaleFactor = (int)statControls[(int)HandelStatistics.Icr].AcquisitionScaleFactor;
            var newScaleFactor = icr > 1000d ? 1000 : 1;
            if (setScaleFactor && scaleFactor != newScaleFactor)
            {
                statControls[(int)HandelStatistics.Icr].AcquisitionScaleFactor =
                    statControls[(int)HandelStatistics.Ocr].AcquisitionScaleFactor = newScaleFactor;
            }
            statControls[(int)HandelStatistics.Icr].AcquisitionValue = icr;
            statControls[(int)HandelStatistics.Ocr].AcquisitionValue = ocr;
            statControls[(int)HandelStatistics.Events].AcquisitionValue = statVals[(int)HandelStatistics.Events];
            statControls[(int)HandelStatistics.Realtime].AcquisitionValue = statVals[(int)HandelStatistics.Realtime];
            statControls[(int)HandelStatistics.EnergyLivetime].AcquisitionValue = statVals[_livetimeIndex];

            // Dead time is 100 - 100*OCR/ICR, rounded to one decimal, and forced to 0 when ICR is
            // NaN, zero or below OCR. For example, ICR 10000 and OCR 7500 give 25.0, which the
            // checks below colour yellow. Under 20 is green, under 50 is yellow, and anything else
            // is red.
            double grossDeadTime = Math.Round((double.IsNaN(icr) || icr == 0 || icr < ocr) ? 0 : 100 - (100d * ocr / icr), 1);
            // The bar's current value is truncated to int for this comparison, so a fractional
            // dead time such as 25.3 never equals it.
            if (grossDeadTime != (int)prog.Value)
            {
                if (grossDeadTime < 20)
                {
                    prog.ForeColor = Color.Green;
                }
                else if (grossDeadTime < 50)
                {
                    prog.ForeColor = Color.Yellow;
                }
                else
                {
                    prog.ForeColor = Color.Red;
                }
                prog.Value = grossDeadTime;
            }
            spcMCA.RealTime = statVals[(int)HandelStatistics.Realtime];
        }

        /// <summary>
        /// Five lines in a fixed order (events, ICR, OCR, live time, real time), each taken from
        /// its control's ToString. SaveSpectrum puts this text into the file header.
        /// </summary>
        public string StatisticsData
        {
            get
            {
                StringBuilder results = new StringBuilder();
                results.AppendLine(_StatisticsControls[(int)HandelStatistics.Events].ToString());
                results.AppendLine(_StatisticsControls[(int)HandelStatistics.Icr].ToString());
                results.AppendLine(_StatisticsControls[(int)HandelStatistics.Ocr].ToString());
                results.AppendLine(_StatisticsControls[(int)HandelStatistics.EnergyLivetime].ToString());
                results.AppendLine(_StatisticsControls[(int)HandelStatistics.Realtime].ToString());
                return results.ToString();
            }
        }

        protected override void UpdateTimer_Tick(object sender, EventArgs e)
        {
            TickTimer();
        }

        /// <summary>
        /// While the board is Busy, the method returns before stopping the timer, so the timer
        /// keeps ticking and retries. Otherwise the timer is stopped for the whole body so that
        /// ticks cannot overlap, and _inTimerTick tells the RunStopped handler that this method
        /// owns the buttons.
        /// </summary>
        private void TickTimer()
        {
            if (_Handel.CurrentStatus == HandelStatus.Busy)
            {
                return;
            }

            _UpdateTimer.Stop();
            _inTimerTick = true;
            bool stop = !IsRunStarted;
            try
            {
                // Only continuous reads increase the count, so the interval log appears after
                // every 100 polled reads.
                if (_TimerCount >= 100)
                {
                    CalculateUpdateInterval();
                }

                // A preset run can finish on the board by itself, so its state is checked only
                // while the page still considers the run active.
                if (IsPresetRun && !stop)
                {
                    stop |= _Handel.CheckRunStopped();
                }

                if (chkContinuous.Checked && !stop)
                {
                    GetData();
                    _TimerCount++;
                }

                // if done but not asked handel to stop; ask handel to stop.
                stop |= _Handel.CurrentStatus == HandelStatus.Ready;

                // Stopping: StopRun comes before the final GetData so the graph shows the last
                // counts. SetButtonState comes before the pending action, so an action that calls
                // Start, such as a calibration restart, leaves the buttons in the running state.
                if (!stop)
                {
                    _UpdateTimer.Start();
                }
                else
                {
                    // Let the UI know that we are stopping but not actually stopped yet.
                    IsRunStarted = false;
                    cmdStartRun.Enabled = false;
                    cmdStartRun.Text = "Stopping...";

                    // Stop handel.
                    _Handel.StopRun();
                    // One last time to refresh the graph.
                    GetData();

                    SetButtonState(false);
                    DoTaskAfterRunStopped();
                }
            }
            finally
            {
                // Cleared even when an exception escapes, otherwise the RunStopped handler would
                // never re-enable the start button.
                _inTimerTick = false;
            }
        }

        /// <summary>
        /// Called here only with false, which shows "Start Run" in lime and enables both buttons.
        /// </summary>
        private void SetButtonState(bool started)
        {
            cmdStartRun.Text = started ? "Stop Run" : "Start Run";
            cmdStartRun.BackColor = started ? Color.Red : Color.Lime;
            cmdStartRun.Enabled = cmdUpdateRun.Enabled = !started;
        }

        private void _Handel_RunStopped(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(_Handel_RunStopped), sender, e);
                return;
            }

            // The button is re-enabled only when the page is not running and TickTimer is not
            // active, because TickTimer sets the buttons itself when it stops a run.
            if (!IsRunStarted && !_inTimerTick)
            {
                cmdStartRun.Enabled = true;
            }
        }

        /// <summary>
        /// A run the page did not start itself disables the start button. Clearing HandelHasData
        /// stops GetData from reading on boards without read-always support.
        /// </summary>
        private void _Handel_RunStarted(object sender, EventArgs e)
        {
            if (!IsRunStarted)
            {
                cmdStartRun.Enabled = false;
            }
            HandelHasData = false;
        }

        private void _Handel_StatusChanged(object sender, HandelStatusChangeEventArgs statusChangeInfo)
        {
            HandelStatus currentStatus = statusChangeInfo.NewStatus;
            HandelStatus oldStatus = statusChangeInfo.OldStatus;

            // Events that Page.IsStatusChanged does not count as a change are ignored.
            if (!Page.IsStatusChanged(currentStatus, oldStatus))
            {
                return;
            }

            // Entering Busy or Switching blocks both buttons, and leaving either state unblocks
            // them. A Busy-to-Switching change passes both tests, and the second assignment sets
            // them enabled.
            if (currentStatus == HandelStatus.Busy || currentStatus == HandelStatus.Switching)
            {
                cmdStartRun.Enabled = cmdUpdateRun.Enabled = false;
            }
            if (oldStatus == HandelStatus.Busy || oldStatus == HandelStatus.Switching)
            {
                cmdStartRun.Enabled = cmdUpdateRun.Enabled = true;
            }
        }

        /// <summary>
        /// Only called once _TimerCount has reached 100, so the division is never by zero. For
        /// example, 100 reads over 5000 ms are logged as 50.000 ms, and then both counters restart.
        /// </summary>
        private void CalculateUpdateInterval()
        {
            var span = DateTime.Now.Subtract(_LastTimer);
            log.Infof("Average update interval for the last {0} counts: {1:0.000}ms",
                        _TimerCount, span.TotalMilliseconds / _TimerCount);

            _LastTimer = DateTime.Now;
            _TimerCount = 0;
        }

        /// <summary>
        /// Selects the whole preset value so the next typed digits replace it.
        /// </summary>
        private void cboPresetRunType_LostFocus(object sender, EventArgs e)
        {
            txtPresetVal.SelectAll();
        }

        /// <summary>
        /// Wired to both SelectedIndexChanged and Click of the combo box.
        /// </summary>
        private void cboPresetRunType_Changed(object sender, EventArgs e)
        {
            UpdatePresetRunType();
        }

        /// <summary>
        /// Does nothing unless the wrapper is Ready. If the page has no valid preset type yet (-1,
        /// or a type the board does not list), it adopts the board's current type and selects it in
        /// the combo box. The board is written only when the type or the value differs. The value
        /// goes by ref, and whatever comes back is shown in the text box.
        /// </summary>
        public void SetPresetRun()
        {
            if (!_Handel.Ready)
                return;

            int runType = 0;
            double presetVal = 0;
            _Handel.GetRunPresetVal(ref runType, ref presetVal);
            if (this.PresetRunType < 0 || !_Handel.Board.SupportedPresetTypes.Contains((PresetType)this.PresetRunType))
            {
                this.PresetRunType = runType;
                cboPresetRunType.SelectedIndex = IndexOfPresetRunType((PresetType)runType);
            }
            double setVal = PresetVal;
            if (runType != this.PresetRunType || presetVal != setVal)
            {
                _Handel.SetRunPresetVal(this.PresetRunType, ref setVal);
                txtPresetVal.Text = setVal.ToString();
            }
        }

        public bool IsPresetRun
        {
            get { return this.PresetRunType != (int)PresetType.None; }
        }

        private int PresetRunType { get; set; }

        /// <summary>
        /// Text that cannot be parsed in the current culture, including an empty box, yields 0.
        /// </summary>
        private double PresetVal
        {
            get 
            { 
                double val; 
                double.TryParse(txtPresetVal.Text, out val);
                return val; 
            }
        }

        private void UpdatePresetRunType()
        {
            // Returns early when the selection already matches the stored type, so repeated Click
            // events do no work.
            if (cboPresetRunType.SelectedIndex == IndexOfPresetRunType((PresetType)PresetRunType))
                return;

            this.PresetRunType = PresetRunTypeOfIndex(cboPresetRunType.SelectedIndex);
            // The value box is enabled only for preset types whose numeric value is above None.
            txtPresetVal.Enabled = this.PresetRunType > (int)PresetType.None;
            UpdatePresetValUnits();
        }

        /// <summary>
        /// If the combo text contains "Time" the unit is "second", otherwise it is "count". The
        /// unit is plural unless the value is exactly 1: a time preset of 10 shows "seconds", and a
        /// count preset of 1 shows "count".
        /// </summary>
        private void UpdatePresetValUnits()
        {
            if (this.PresetRunType == (int)PresetType.None)
            {
                lblPresetRunUnit.Text = "";
            }
            else
            {
                string units = cboPresetRunType.Text.Contains("Time") ? "second" : "count";
                if (PresetVal != 1)
                {
                    units += "s";
                }
                lblPresetRunUnit.Text = units;
            }
        }

        /// <summary>
        /// Reconfigures the page from the connected board's capabilities and reloads its preset.
        /// The combo items are added in the order of SupportedPresetTypes, so combo index and array
        /// index match, which IndexOfPresetRunType and PresetRunTypeOfIndex depend on.
        /// </summary>
        protected override void InitHandelDependentUI()
        {
            HandelHasData = false;
            chkResumeRun.Visible = _Handel.Board.SupportsMcaResume;
            _livetimeIndex = _Handel.Board.SupportsEnergyLivetime ? 
                (int)HandelStatistics.EnergyLivetime : (int)HandelStatistics.TriggerLivetime;
            prgDeadTime.FormatString = _Handel.Board.NeedsHigherPrecisionStatistics ? "{0:0.0}" : "{0:0}";
            lblStatisticsRealTime.AcquisitionFormatString =
                lblStatisticsLiveTime.AcquisitionFormatString = _Handel.Board.NeedsHigherPrecisionStatistics ? "{0:0.0000}" : "{0:0.000}";
            // For Analog_Digital, the gain-optimize button is disabled and the button names are
            // left unchanged.
            switch (_Handel.Board.RoiCalibrationOptions)
            {
                case RoiCalibrationOptions.None:
                    spcMCA.EnableOptimizeGain = true;
                    spcMCA.NameCalibrationButtons("Calibrate ROI", "Optimize Analog Gain");
                    break;
                case RoiCalibrationOptions.BaseGain_GainTrim:
                    spcMCA.EnableOptimizeGain = true;
                    spcMCA.NameCalibrationButtons("Calibrate ROI", "Adjust Gain Trim");
                    break;
                case RoiCalibrationOptions.Analog_Digital:
                    spcMCA.EnableOptimizeGain = false;
                    break;
            }

            var runTypeDescriptions = EnumExtension.GetDescriptions(_Handel.Board.SupportedPresetTypes);
            cboPresetRunType.Items.Clear();
            cboPresetRunType.Items.AddRange(runTypeDescriptions);
            // With the type at -1, setting SelectedIndex below fires SelectedIndexChanged.
            // UpdatePresetRunType then finds that index -1 differs from the selection, so it
            // stores the type, enables the value box and sets the units before the explicit
            // assignment that follows. If the read throws, the type stays -1 and SetPresetRun
            // later adopts the board's type.
            this.PresetRunType = -1;
            int runType = 0;
            double runLength = 0;
            try
            {
                _Handel.GetRunPresetVal(ref runType, ref runLength);
                cboPresetRunType.SelectedIndex = IndexOfPresetRunType((PresetType)runType);
                this.PresetRunType = runType;
                txtPresetVal.Text = runLength.ToString();
            }
            catch (HandelException herr)
            {
                OnHandelException(herr);
            }
        }

        /// <summary>
        /// Returns -1 when the board does not list the type.
        /// </summary>
        private int IndexOfPresetRunType(PresetType presetRunType)
        {
            return Array.IndexOf(_Handel.Board.SupportedPresetTypes, presetRunType);
        }

        private int PresetRunTypeOfIndex(int index)
        {
            return (int)_Handel.Board.SupportedPresetTypes[index];
        }

        public override UISpectrum Spectrum
        {
            get { return spcMCA.Spectrum; }
        }

        public int NumberROIs()
        {
            return spcMCA.NumberROIs;
        }

        public string ExportRoiInformation()
        {
            return spcMCA.ExportRoiInformation();
        }

        /// <summary>
        /// Uses the currently selected ROI and returns false when no ROI exists.
        /// </summary>
        public bool GetROI(ref int roiLo, ref int roiHi)
        {
            if (spcMCA.NumberROIs == 0)
            {
                return false;
            }
            return spcMCA.GetROIData(spcMCA.CurrentROI, ref roiLo, ref roiHi);
        }

        /// <summary>
        /// Returns false when the index is at or past the ROI count.
        /// </summary>
        public bool GetROI(ref int roiLo, ref int roiHi, int numberROI)
        {
            if (numberROI >= spcMCA.NumberROIs)
            {
                return false;
            }
            return spcMCA.GetROIData(numberROI, ref roiLo, ref roiHi);
        }

        /// <summary>
        /// The key "spcMCA.RoiRegionHeight" stores SpectrumHeight; OptionsGet reads it back under
        /// the same key.
        /// </summary>
        public override void OptionsSave(string formName)
        {
            SysUtilities.RegStrWrite(formName, "chkContinuous.Checked", chkContinuous.Checked.ToString());
            SysUtilities.RegStrWrite(formName, "chkResumeRun.Checked", chkResumeRun.Checked.ToString());
            SysUtilities.RegStrWrite(formName, "spcMCA.GridWidth", spcMCA.GridWidth.ToString());
            SysUtilities.RegStrWrite(formName, "spcMCA.RoiRegionHeight", spcMCA.SpectrumHeight.ToString());
            SysUtilities.RegStrWrite(formName, "spcMCA.ROISettings", spcMCA.ROISettings.ToString());
        }

        public override void OptionsGet(string formName)
        {
            string tmp = string.Empty;
            // An empty string means nothing was saved; a non-empty value goes to bool.Parse.
            tmp = SysUtilities.RegStrRead(formName, "chkContinuous.Checked");
            if (tmp.Length != 0)
            {
                chkContinuous.Checked = bool.Parse(tmp);
            }

            tmp = SysUtilities.RegStrRead(formName, "chkResumeRun.Checked");
            if (tmp.Length != 0)
            {
                chkResumeRun.Checked = bool.Parse(tmp);
            }

            // Numeric values are parsed only after SysUtilities.IsNumeric accepts them.
            tmp = SysUtilities.RegStrRead(formName, "spcMCA.GridWidth");
            if (SysUtilities.IsNumeric(tmp))
            {
                spcMCA.GridWidth = int.Parse(tmp);
            }

            tmp = SysUtilities.RegStrRead(formName, "spcMCA.RoiRegionHeight");
            if (SysUtilities.IsNumeric(tmp))
            {
                spcMCA.SpectrumHeight = int.Parse(tmp);
            }

            tmp = SysUtilities.RegStrRead(formName, "spcMCA.ROISettings");
            if (tmp.Length != 0)
            {
                spcMCA.ROISettings = tmp;
            }
        }

        /// <summary>
        /// If a run is going, calibration waits until TickTimer has stopped it and is told to
        /// restart the run afterwards. Otherwise it calibrates at once and no run is started.
        /// </summary>
        private void DoCalibrationProcess(GainCalibration calibrationType)
        {
            if (IsRunStarted)
            {
                StopAndDo(() => CalibrateRoi(calibrationType, true));
            }
            else
            {
                CalibrateRoi(calibrationType, false);
            }
        }

        /// <summary>
        /// The ratio from the ROI drives the gain calibration of the active channel alias, and the
        /// ROI limits are then scaled by the same ratio. If calibration throws, the limits are not
        /// scaled. The finally block restarts a run that was stopped for calibration whether or not
        /// the calibration succeeded.
        /// </summary>
        private void CalibrateRoi(GainCalibration gainType, bool runStarted)
        {
            try
            {
                double ratio = spcMCA.ROICalculateRatio();
                
                _Handel.GainCalibrate(ratio, _Handel.Channels.ActiveAlias, gainType);
                
                spcMCA.ROIScaleLimits(ratio);
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
            finally
            {
                if (runStarted)
                {
                    Start();
                }
            }
        }

        /// <summary>
        /// Statistics and then ROI information are appended to the header before the base class
        /// writes the file.
        /// </summary>
        public override void SaveSpectrum(StringBuilder header, string fileName)
        {
            header.Append(StatisticsData);
            header.Append(ExportRoiInformation());
            base.SaveSpectrum(header, fileName);
        }

        public override string FileSuffix
        {
            get { return "mca"; }
        }

        public override string FileDescription
        {
            get { return "MCA data"; }
        }

        /// <summary>
        /// Changing Continuous during a run switches the manual Update button the opposite way.
        /// </summary>
        private void chkContinuous_CheckedChanged(object sender, EventArgs e)
        {
            if (IsRunStarted)
            {
                cmdUpdateRun.Enabled = !chkContinuous.Checked;
            }
        }

        /// <summary>
        /// Once Ready, pressing Enter in the value box refreshes the unit label and starts a run
        /// with the value as typed.
        /// </summary>
        private void txtPresetVal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!_Handel.Ready)
                return;

            if (e.KeyChar == '\r')
            {
                UpdatePresetValUnits();
                Start();
            }
        }

        /// <summary>
        /// Typed edits arrive while the box has focus and are handled on Leave or Enter instead.
        /// Only changes made while it is unfocused, such as the program setting the text, refresh
        /// the units here.
        /// </summary>
        private void txtPresetVal_TextChanged(object sender, EventArgs e)
        {
            if(!txtPresetVal.Focused)
                UpdatePresetValUnits();
        }

        private void txtPresetVal_Leave(object sender, EventArgs e)
        {
            UpdatePresetValUnits();
        }

        /// <summary>
        /// Builds and places the page's controls and wires their event handlers. Update starts
        /// disabled, Continuous starts checked, and the preset value box starts disabled until a
        /// preset type above None is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.spcMCA = new UISpectrumROI();
            this.groupBoxStatistics = new GroupBox();
            this.prgDeadTime = new QUARONIX.UI.ProgressBar();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.lblStatisticsRealTime = new AcquisitionInput();
            this.lblStatisticsLiveTime = new AcquisitionInput();
            this.lblStatisticsEvents = new AcquisitionInput();
            this.lblStatisticsICR = new AcquisitionInput();
            this.lblStatisticsOCR = new AcquisitionInput();
            this.groupBoxPresetRun = new GroupBox();
            this.lblPresetRunUnit = new Label();
            this.txtPresetVal = new MaskedTextBox();
            this.cboPresetRunType = new ComboBox();
            this.cmdUpdateRun = new Button();
            this.chkResumeRun = new CheckBox();
            this.cmdStartRun = new Button();
            this.chkContinuous = new CheckBox();
            this.groupBoxStatistics.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBoxPresetRun.SuspendLayout();
            this.SuspendLayout();
            // 
            // spcMCA
            // 
            this.spcMCA.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.spcMCA.BackColor = SystemColors.Control;
            this.spcMCA.CurrentROI = -1;
            this.spcMCA.EnableCalibration = false;
            this.spcMCA.EnableOptimizeGain = true;
            this.spcMCA.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.spcMCA.GridWidth = 540;
            this.spcMCA.Location = new Point(4, 100);
            this.spcMCA.Name = "spcMCA";
            this.spcMCA.RealTime = 0D;
            this.spcMCA.SpectrumHeight = 200;
            this.spcMCA.ROISettings = "|ROI|Lock|Fill|Lower|Upper|Events|OCR (kcps)|Mean|FWHM|Calib. (keV)\r\n";
            this.spcMCA.Size = new Size(633, 530);
            this.spcMCA.TabIndex = 5;
            this.spcMCA.XAxisScaleMode = UISpectrum.QuaronixAxisScaleMode.Fixed;
            this.spcMCA.YAxisScaleMode = UISpectrum.QuaronixAxisScaleMode.Logarithmic;
            // 
            // groupBoxStatistics
            // 
            this.groupBoxStatistics.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.groupBoxStatistics.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.groupBoxStatistics.Controls.Add(this.prgDeadTime);
            this.groupBoxStatistics.Controls.Add(this.flowLayoutPanel1);
            this.groupBoxStatistics.Location = new Point(477, 0);
            this.groupBoxStatistics.Name = "groupBoxStatistics";
            this.groupBoxStatistics.Padding = new Padding(3, 0, 3, 3);
            this.groupBoxStatistics.Size = new Size(158, 98);
            this.groupBoxStatistics.TabIndex = 19;
            this.groupBoxStatistics.TabStop = false;
            // 
            // prgDeadTime
            // 
            this.prgDeadTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.prgDeadTime.BorderStyle = BorderStyle.Fixed3D;
            this.prgDeadTime.Caption = "";
            this.prgDeadTime.FixedCaption = false;
            this.prgDeadTime.Font = new Font("Arial", 8.25F);
            this.prgDeadTime.ForeColor = Color.Green;
            this.prgDeadTime.FormatString = "{0:0}";
            this.prgDeadTime.Location = new Point(3, 80);
            this.prgDeadTime.Maximum = 100;
            this.prgDeadTime.Name = "prgDeadTime";
            this.prgDeadTime.Size = new Size(152, 15);
            this.prgDeadTime.TabIndex = 0;
            this.prgDeadTime.Unit = "%";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsRealTime);
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsLiveTime);
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsEvents);
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsICR);
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsOCR);
            this.flowLayoutPanel1.Location = new Point(3, 8);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(152, 68);
            this.flowLayoutPanel1.TabIndex = 13;
            // 
            // lblStatisticsRealTime
            // 
            this.lblStatisticsRealTime.AcquisitionFormatString = "{0:0.00}";
            this.lblStatisticsRealTime.AcquisitionInputLeft = 60;
            this.lblStatisticsRealTime.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsRealTime.AcquisitionInputWidth = 60;
            this.lblStatisticsRealTime.AcquisitionName = "Real Time:";
            this.lblStatisticsRealTime.AcquisitionTag = null;
            this.lblStatisticsRealTime.AcquisitionUnit = AcquisitionInput.QuaronixUnit.Seconds;
            this.lblStatisticsRealTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatisticsRealTime.AutoSize = true;
            this.lblStatisticsRealTime.BackColor = Color.Transparent;
            this.lblStatisticsRealTime.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStatisticsRealTime.Location = new Point(0, 0);
            this.lblStatisticsRealTime.Margin = new Padding(0);
            this.lblStatisticsRealTime.Name = "lblStatisticsRealTime";
            this.lblStatisticsRealTime.Size = new Size(133, 14);
            this.lblStatisticsRealTime.TabIndex = 0;
            this.lblStatisticsRealTime.TabStop = false;
            this.lblStatisticsRealTime.TextAlign = HorizontalAlignment.Right;
            // 
            // lblStatisticsLiveTime
            // 
            this.lblStatisticsLiveTime.AcquisitionFormatString = "{0:0.00}";
            this.lblStatisticsLiveTime.AcquisitionInputLeft = 60;
            this.lblStatisticsLiveTime.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsLiveTime.AcquisitionInputWidth = 60;
            this.lblStatisticsLiveTime.AcquisitionName = "Live Time:";
            this.lblStatisticsLiveTime.AcquisitionTag = null;
            this.lblStatisticsLiveTime.AcquisitionUnit = AcquisitionInput.QuaronixUnit.Seconds;
            this.lblStatisticsLiveTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatisticsLiveTime.AutoSize = true;
            this.lblStatisticsLiveTime.BackColor = Color.Transparent;
            this.lblStatisticsLiveTime.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStatisticsLiveTime.Location = new Point(0, 14);
            this.lblStatisticsLiveTime.Margin = new Padding(0);
            this.lblStatisticsLiveTime.Name = "lblStatisticsLiveTime";
            this.lblStatisticsLiveTime.Size = new Size(133, 14);
            this.lblStatisticsLiveTime.TabIndex = 1;
            this.lblStatisticsLiveTime.TabStop = false;
            this.lblStatisticsLiveTime.TextAlign = HorizontalAlignment.Right;
            // 
            // lblStatisticsEvents
            // 
            this.lblStatisticsEvents.AcquisitionFormatString = "{0:0}";
            this.lblStatisticsEvents.AcquisitionInputLeft = 60;
            this.lblStatisticsEvents.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsEvents.AcquisitionInputWidth = 60;
            this.lblStatisticsEvents.AcquisitionName = "Events:";
            this.lblStatisticsEvents.AcquisitionTag = null;
            this.lblStatisticsEvents.AcquisitionUnit = AcquisitionInput.QuaronixUnit.None;
            this.lblStatisticsEvents.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatisticsEvents.AutoSize = true;
            this.lblStatisticsEvents.BackColor = Color.Transparent;
            this.lblStatisticsEvents.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStatisticsEvents.Location = new Point(0, 28);
            this.lblStatisticsEvents.Margin = new Padding(0);
            this.lblStatisticsEvents.Name = "lblStatisticsEvents";
            this.lblStatisticsEvents.Size = new Size(120, 14);
            this.lblStatisticsEvents.TabIndex = 2;
            this.lblStatisticsEvents.TabStop = false;
            this.lblStatisticsEvents.TextAlign = HorizontalAlignment.Right;
            // 
            // lblStatisticsICR
            // 
            this.lblStatisticsICR.AcquisitionFormatString = "{0:0.0000}";
            this.lblStatisticsICR.AcquisitionInputLeft = 60;
            this.lblStatisticsICR.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsICR.AcquisitionInputWidth = 60;
            this.lblStatisticsICR.AcquisitionName = "ICR:";
            this.lblStatisticsICR.AcquisitionTag = null;
            this.lblStatisticsICR.AcquisitionUnit = AcquisitionInput.QuaronixUnit.CountsPerSecond;
            this.lblStatisticsICR.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatisticsICR.AutoSize = true;
            this.lblStatisticsICR.BackColor = Color.Transparent;
            this.lblStatisticsICR.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStatisticsICR.Location = new Point(0, 42);
            this.lblStatisticsICR.Margin = new Padding(0);
            this.lblStatisticsICR.Name = "lblStatisticsICR";
            this.lblStatisticsICR.Size = new Size(145, 14);
            this.lblStatisticsICR.TabIndex = 3;
            this.lblStatisticsICR.TabStop = false;
            this.lblStatisticsICR.TextAlign = HorizontalAlignment.Right;
            // 
            // lblStatisticsOCR
            // 
            this.lblStatisticsOCR.AcquisitionFormatString = "{0:0.0000}";
            this.lblStatisticsOCR.AcquisitionInputLeft = 60;
            this.lblStatisticsOCR.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsOCR.AcquisitionInputWidth = 60;
            this.lblStatisticsOCR.AcquisitionName = "OCR:";
            this.lblStatisticsOCR.AcquisitionTag = null;
            this.lblStatisticsOCR.AcquisitionUnit = AcquisitionInput.QuaronixUnit.CountsPerSecond;
            this.lblStatisticsOCR.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatisticsOCR.AutoSize = true;
            this.lblStatisticsOCR.BackColor = Color.Transparent;
            this.lblStatisticsOCR.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStatisticsOCR.Location = new Point(0, 56);
            this.lblStatisticsOCR.Margin = new Padding(0);
            this.lblStatisticsOCR.Name = "lblStatisticsOCR";
            this.lblStatisticsOCR.Size = new Size(145, 14);
            this.lblStatisticsOCR.TabIndex = 4;
            this.lblStatisticsOCR.TabStop = false;
            this.lblStatisticsOCR.TextAlign = HorizontalAlignment.Right;
            // 
            // groupBoxPresetRun
            // 
            this.groupBoxPresetRun.Controls.Add(this.lblPresetRunUnit);
            this.groupBoxPresetRun.Controls.Add(this.txtPresetVal);
            this.groupBoxPresetRun.Controls.Add(this.cboPresetRunType);
            this.groupBoxPresetRun.Location = new Point(180, 10);
            this.groupBoxPresetRun.Name = "groupBoxPresetRun";
            this.groupBoxPresetRun.Size = new Size(172, 71);
            this.groupBoxPresetRun.TabIndex = 4;
            this.groupBoxPresetRun.TabStop = false;
            this.groupBoxPresetRun.Text = "Preset Run";
            // 
            // lblPresetRunUnit
            // 
            this.lblPresetRunUnit.AutoSize = true;
            this.lblPresetRunUnit.Location = new Point(80, 45);
            this.lblPresetRunUnit.Name = "lblPresetRunUnit";
            this.lblPresetRunUnit.Size = new Size(49, 14);
            this.lblPresetRunUnit.TabIndex = 2;
            this.lblPresetRunUnit.Text = "seconds";
            // 
            // txtPresetVal
            // 
            this.txtPresetVal.AsciiOnly = true;
            this.txtPresetVal.Enabled = false;
            this.txtPresetVal.Location = new Point(14, 42);
            this.txtPresetVal.Name = "txtPresetVal";
            this.txtPresetVal.Size = new Size(60, 20);
            this.txtPresetVal.TabIndex = 1;
            this.txtPresetVal.TextAlign = HorizontalAlignment.Center;
            this.txtPresetVal.TextChanged += new EventHandler(this.txtPresetVal_TextChanged);
            this.txtPresetVal.KeyPress += new KeyPressEventHandler(this.txtPresetVal_KeyPress);
            this.txtPresetVal.Leave += new EventHandler(this.txtPresetVal_Leave);
            // 
            // cboPresetRunType
            // 
            this.cboPresetRunType.FlatStyle = FlatStyle.System;
            this.cboPresetRunType.FormattingEnabled = true;
            this.cboPresetRunType.Location = new Point(14, 16);
            this.cboPresetRunType.Name = "cboPresetRunType";
            this.cboPresetRunType.Size = new Size(148, 22);
            this.cboPresetRunType.TabIndex = 0;
            this.cboPresetRunType.SelectedIndexChanged += new EventHandler(this.cboPresetRunType_Changed);
            this.cboPresetRunType.Click += new EventHandler(this.cboPresetRunType_Changed);
            this.cboPresetRunType.LostFocus += new EventHandler(this.cboPresetRunType_LostFocus);
            // 
            // cmdUpdateRun
            // 
            this.cmdUpdateRun.Enabled = false;
            this.cmdUpdateRun.FlatStyle = FlatStyle.System;
            this.cmdUpdateRun.Location = new Point(87, 13);
            this.cmdUpdateRun.Name = "cmdUpdateRun";
            this.cmdUpdateRun.Size = new Size(70, 32);
            this.cmdUpdateRun.TabIndex = 1;
            this.cmdUpdateRun.Text = "Update";
            this.cmdUpdateRun.UseVisualStyleBackColor = true;
            this.cmdUpdateRun.Click += new EventHandler(this.cmdGetRun_Click);
            // 
            // chkResumeRun
            // 
            this.chkResumeRun.AutoSize = true;
            this.chkResumeRun.Location = new Point(10, 54);
            this.chkResumeRun.Name = "chkResumeRun";
            this.chkResumeRun.Size = new Size(65, 18);
            this.chkResumeRun.TabIndex = 2;
            this.chkResumeRun.Text = "Resume";
            this.chkResumeRun.UseVisualStyleBackColor = true;
            // 
            // cmdStartRun
            // 
            this.cmdStartRun.BackColor = Color.Lime;
            this.cmdStartRun.Location = new Point(9, 13);
            this.cmdStartRun.Name = "cmdStartRun";
            this.cmdStartRun.Size = new Size(70, 32);
            this.cmdStartRun.TabIndex = 0;
            this.cmdStartRun.Text = "Start Run";
            this.cmdStartRun.UseVisualStyleBackColor = false;
            this.cmdStartRun.Click += new EventHandler(this.cmdStartRun_Click);
            // 
            // chkContinuous
            // 
            this.chkContinuous.AutoSize = true;
            this.chkContinuous.Checked = true;
            this.chkContinuous.CheckState = CheckState.Checked;
            this.chkContinuous.Location = new Point(87, 54);
            this.chkContinuous.Name = "chkContinuous";
            this.chkContinuous.Size = new Size(80, 18);
            this.chkContinuous.TabIndex = 3;
            this.chkContinuous.Text = "Continuous";
            this.chkContinuous.UseVisualStyleBackColor = true;
            this.chkContinuous.CheckedChanged += new EventHandler(this.chkContinuous_CheckedChanged);
            // 
            // PageMCA
            // 
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.chkContinuous);
            this.Controls.Add(this.spcMCA);
            this.Controls.Add(this.groupBoxStatistics);
            this.Controls.Add(this.groupBoxPresetRun);
            this.Controls.Add(this.cmdUpdateRun);
            this.Controls.Add(this.chkResumeRun);
            this.Controls.Add(this.cmdStartRun);
            this.Font = new Font("Arial", 8.25F);
            this.Name = "PageMCA";
            this.Size = new Size(640, 640);
            this.groupBoxStatistics.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBoxPresetRun.ResumeLayout(false);
            this.groupBoxPresetRun.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static readonly ILog log = Log.GetLogger(typeof(PageMCA));
        /// <summary>
        /// Statistics slot read as live time; InitHandelDependentUI switches it to TriggerLivetime
        /// for boards without energy live time.
        /// </summary>
        private int _livetimeIndex = (int)HandelStatistics.EnergyLivetime;
        /// <summary>
        /// Continuous reads since the last interval log, together with _LastTimer as the start of
        /// that span.
        /// </summary>
        private int _TimerCount = 0;
        private DateTime _LastTimer;
        private DateTime _StartRunTime;
        /// <summary>
        /// True only while TickTimer's body runs.
        /// </summary>
        private bool _inTimerTick = false;
        private AcquisitionInput[] _StatisticsControls;

        private IContainer components;
        private UISpectrumROI spcMCA;
        private GroupBox groupBoxStatistics;
        private QUARONIX.UI.ProgressBar prgDeadTime;
        private FlowLayoutPanel flowLayoutPanel1;
        private AcquisitionInput lblStatisticsRealTime;
        private AcquisitionInput lblStatisticsLiveTime;
        private AcquisitionInput lblStatisticsEvents;
        private AcquisitionInput lblStatisticsICR;
        private AcquisitionInput lblStatisticsOCR;
        private GroupBox groupBoxPresetRun;
        private Label lblPresetRunUnit;
        private MaskedTextBox txtPresetVal;
        private ComboBox cboPresetRunType;
        private Button cmdUpdateRun;
        private CheckBox chkResumeRun;
        private Button cmdStartRun;
        private CheckBox chkContinuous;
    }
}
