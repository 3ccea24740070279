/*
 * Runs detector pulse characterization on the hardware through HandelWrap and plots its three
 * result traces (example, model, final). Start sends a special start command, switches to
 * Characterizing and polls with the update timer. A tick that finds the status not Running either
 * shows the reported percentage or, once the hardware says the run has ended, finalizes it.
 * Finalizing reads the data, plots it, raises CharacterizationCompleted and shows a caption on
 * failure. Cancel calls StopRun, which finalizes when the stop command succeeds and resumes
 * polling when it fails. The State property drives the button's text, colour and enabled flag
 * through Render.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.GraphPages
{
    public class PageFalconCharacterization : GraphPage
    {
        /// <summary>
        /// Unknown is the default value of _state, so the first assignment of Idle counts as a
        /// change and calls Render.
        /// </summary>
        private enum CharacterizationState { Unknown, Idle, Characterizing, Stopping };

        private const string START_CAPTION = "Characterize";

        private static readonly ILog log = Log.GetLogger(typeof(PageFalconCharacterization));

        private CharacterizationState _state;

        /// <summary>
        /// Holds the last result read by GetData and stays null until a read succeeds;
        /// FinalizeCharacterization raises its event only when this is non-null.
        /// </summary>
        private HandelWrap.CharacterizationData _data;

        public PageFalconCharacterization(HandelWrap handelWrapRef) : base(handelWrapRef)
        {
            // The designer controls must exist before InitUserInterface and InitSpectrum configure
            // them.
            InitializeComponent();
            InitUserInterface();
            InitSpectrum();
        }

        public event EventHandler<CharacterizationCompletedEventArgs> CharacterizationCompleted;

        /// <summary>
        /// The setter calls Render only on a real change, so assigning the current state leaves the
        /// button alone.
        /// </summary>
        private CharacterizationState State
        {
            get { return _state; }
            set
            {
                if (value != _state)
                {
                    _state = value;
                    Render();
                }
            }
        }
        /// <summary>
        /// Only Characterizing counts as running. In Stopping the button is disabled, so
        /// cmdStart_Click cannot reach StopRun a second time.
        /// </summary>
        private bool IsRunning { get { return State == CharacterizationState.Characterizing; } }

        #region Interface
        protected override void InitSpectrum()
        {
            _UISpectrum = spcChar;
            _SpectrumType = QuaronixSpectrumType.PulseCharacterization;

            spcChar.ScopeMode = true;
            // Three channels, one per legend item, matching the SetSpectrum indices 0 to 2 in
            // GetData.
            spcChar.NumberChannels = 3;
            spcChar.ShowLegend = true;
            spcChar.SetLegendItem(0, "Example");
            spcChar.SetLegendItem(1, "Model");
            spcChar.SetLegendItem(2, "Final");

            spcChar.DataCleared += spcChar_DataCleared;
        }

        private void spcChar_DataCleared(object sender, EventArgs e)
        {
            // Reset the progress when the spectrum is cleared
            prgChar.Value = 0;
        }

        protected override void InitControlDisableList()
        {
            _ControlsDisableOnDisconnect.Add(cmdStart);
        }

        private void cmdStart_Click(object sender, EventArgs e)
        {
            if (IsRunning)
                StopRun();
            else
                Start();
        }

        protected override void InitHandelDependentUI()
        {
            var baseClockMhz = _Handel.GetAcquisitionValue("clock_speed");

            // Each sample is one clock period, so the x step is the reciprocal of the clock value;
            // with the axis in microseconds, a 40 MHz clock gives 0.025 per point.
            spcChar.XAxisInc = 1 / baseClockMhz;

            // Shows any characterization already held by the hardware as soon as the connection is
            // ready.
            GetData();
        }
        #endregion

        #region Members
        private void InitUserInterface()
        {
            State = CharacterizationState.Idle;

            _data = null;

            // These settings override the designer's empty unit, so the bar reads as a
            // whole-number percentage.
            prgChar.FormatString = "{0:0}";
            prgChar.Unit = "%";
        }

        private void StartProgressBar()
        {
            prgChar.Value = 0;
            prgChar.Caption = "Pulse characterization progress: ";
            prgChar.FixedCaption = false;
            prgChar.Visible = true;
        }

        /// <summary>
        /// On success the bar is hidden and its caption cleared; on failure it stays visible with
        /// errorStatus as its fixed caption.
        /// </summary>
        private void ShowCharacterizationStatus(bool success, string errorStatus)
        {
            prgChar.FixedCaption = true;
            prgChar.Caption = (success) ? string.Empty : errorStatus;
            prgChar.Visible = !success;
        }

        private void Render()
        {
            switch (State)
            {
                case CharacterizationState.Idle:
                    cmdStart.Text = START_CAPTION;
                    cmdStart.BackColor = Color.Lime;
                    cmdStart.Enabled = true;
                    break;
                // Characterizing leaves Enabled untouched, so Start's finally block and StopRun's
                // failure path must each re-enable the button themselves.
                case CharacterizationState.Characterizing:
                    cmdStart.Text = "Cancel";
                    cmdStart.BackColor = Color.Red;
                    break;
                case CharacterizationState.Stopping:
                    cmdStart.Enabled = false;
                    cmdStart.Text = "Stopping...";
                    break;
            }
        }

        /// <summary>
        /// The progress bar and state change only when detc-start does not throw. On a
        /// HandelException the page stays Idle and the error goes to OnHandelException listeners.
        /// </summary>
        public override void Start()
        {
            try
            {
                _Handel.DoSpecialRun("detc-start", null, true);

                StartProgressBar();

                State = CharacterizationState.Characterizing;

                // Polls every 200 ms; UpdateTimer_Tick reads the progress and detects the end of
                // the run.
                _UpdateTimer.Interval = 200;

                _UpdateTimer.Start();
            }
            catch (HandelException e)
            {
                OnHandelException(e);
            }
            finally
            {
                // Runs on success and failure alike, and on success it is what leaves the Cancel
                // button clickable.
                cmdStart.Enabled = true;
            }
        }

        public override void StopRun()
        {
            // Stopping is set before the stop command so the button is disabled while it runs; the
            // poll timer stops so no later tick finalizes the run a second time.
            State = CharacterizationState.Stopping;
            _UpdateTimer.Stop();

            try
            {
                _Handel.DoSpecialRun("detc-stop", null, false);
            }
            catch (HandelException e)
            {
                // The run goes on: the button is Cancel again and polling resumes.
                OnHandelException(e);
                State = CharacterizationState.Characterizing;
                cmdStart.Enabled = true;
                _UpdateTimer.Start();
                return;
            }

            FinalizeCharacterization();
        }

        /// <summary>
        /// Shared end of a run for StopRun and the timer: the page returns to Idle, then rereads
        /// and plots the data.
        /// </summary>
        private void FinalizeCharacterization()
        {
            State = CharacterizationState.Idle;

            GetData();

            if (_data != null)
            {
                // The event carries the same data object just plotted. The caption then replaces
                // the No Characterization Data text GetData set, with Characterization Failed when
                // the result is unsuccessful.
                var handler = CharacterizationCompleted;
                handler?.Invoke(this, new CharacterizationCompletedEventArgs(_data));
                ShowCharacterizationStatus(_data.Success, "Characterization Failed");
            }
        }

        protected override void UpdateTimer_Tick(object sender, System.EventArgs e)
        {
            // While the status is Running the tick does nothing and the timer keeps going.
            if (_Handel.CurrentStatus == HandelStatus.Running)
                return;

            // Stopped during the hardware queries so ticks do not overlap; it restarts only while
            // the run continues and the status is not Startingup.
            _UpdateTimer.Stop();

            // The end of the run is detected by asking the hardware directly, not from the status.
            if (!_Handel.CheckCharacterizationRunning())
            {
                FinalizeCharacterization();
            }
            else
            {
                GetProgress();

                if (_Handel.CurrentStatus != HandelStatus.Startingup)
                    _UpdateTimer.Start();
            }
        }

        /// <summary>
        /// Description: Retrieves characterization data from the hardware
        /// </summary>
        protected override void GetData()
        {
            // Without a ready connection, the previous _data and plot stay as they are.
            if (!_Handel.Ready) return;

            try
            {
                _data = _Handel.GetCharacterizationData();
                // Unsuccessful data clears the plot, and the call below then shows No
                // Characterization Data.
                if (_data.Success)
                {
                    // Each series is a sequence of pairs, and only the second item of each pair is
                    // plotted; the x spacing comes from XAxisInc.
                    spcChar.SetSpectrum(_data.Example.Select(pair => pair.Item2).ToArray(), 0);
                    spcChar.SetSpectrum(_data.Model.Select(pair => pair.Item2).ToArray(), 1);
                    spcChar.SetSpectrum(_data.Final.Select(pair => pair.Item2).ToArray(), 2);
                }
                else spcChar.ClearSpectrum();
                

                ShowCharacterizationStatus(_data.Success, "No Characterization Data");
            }
            catch (HandelException e)
            {
                OnHandelException(e);
            }
        }

        protected void GetProgress()
        {
            var det_progress = _Handel.GetCharacterizationPercent();
            // Returns early while the percentage is unchanged, so the progress text is queried and
            // logged only when the value moves.
            if (prgChar.Value == det_progress) return;

            prgChar.Value = det_progress;

            var progress = _Handel.GetCharacterizationProgress();
            log.Debugf("det-char progress: {0}", progress);
        }
        #endregion

        #region Members for checkfile
        public override UISpectrum Spectrum { get { return spcChar; } }
        public override string FileSuffix { get { return "adc"; } }
        public override string FileDescription { get { return "Detector Characterization"; } }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer-generated code
        private IContainer components = null;
        protected System.Windows.Forms.Button cmdStart;
        private global::QUARONIX.UI.UISpectrum spcChar;
        private global::QUARONIX.UI.ProgressBar prgChar;

        /// <summary>
        /// Builds the button, plot and progress bar; InitSpectrum later replaces the plot's single
        /// designer channel with three.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdStart = new System.Windows.Forms.Button();
            this.spcChar = new QUARONIX.UI.UISpectrum();
            this.prgChar = new QUARONIX.UI.ProgressBar();
            this.SuspendLayout();
            // 
            // cmdStart
            // 
            this.cmdStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdStart.Location = new System.Drawing.Point(9, 13);
            this.cmdStart.Name = "cmdStart";
            this.cmdStart.Size = new System.Drawing.Size(70, 32);
            this.cmdStart.TabIndex = 14;
            this.cmdStart.Text = "Characterize";
            this.cmdStart.UseVisualStyleBackColor = true;
            this.cmdStart.Click += new System.EventHandler(this.cmdStart_Click);
            // 
            // spcChar
            // 
            this.spcChar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spcChar.BackColor = System.Drawing.Color.Transparent;
            this.spcChar.ChannelColors = new System.Drawing.Color[] {
        System.Drawing.Color.Lime};
            this.spcChar.DisableHelpText = false;
            this.spcChar.EnableROIs = false;
            this.spcChar.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spcChar.HideOptionsToolbar = true;
            this.spcChar.Location = new System.Drawing.Point(9, 51);
            this.spcChar.Name = "spcChar";
            this.spcChar.NumberChannels = 1;
            this.spcChar.Size = new System.Drawing.Size(738, 579);
            this.spcChar.TabIndex = 15;
            this.spcChar.UseReferenceAxis = false;
            this.spcChar.XAxisLabelFormat = "g3";
            this.spcChar.XCaption = "Time (us)";
            this.spcChar.YAxisLabelFormat = "F2";
            this.spcChar.YCaption = "ADC (Counts)";
            // 
            // prgChar
            // 
            this.prgChar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgChar.BackColor = System.Drawing.SystemColors.Control;
            this.prgChar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.prgChar.Caption = "";
            this.prgChar.FixedCaption = true;
            this.prgChar.ForeColor = System.Drawing.SystemColors.Highlight;
            this.prgChar.FormatString = "{0:0}";
            this.prgChar.Location = new System.Drawing.Point(85, 21);
            this.prgChar.Maximum = 100;
            this.prgChar.Name = "prgChar";
            this.prgChar.Size = new System.Drawing.Size(662, 18);
            this.prgChar.TabIndex = 25;
            this.prgChar.Unit = "";
            // 
            // PageFalconCharacterization
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.prgChar);
            this.Controls.Add(this.cmdStart);
            this.Controls.Add(this.spcChar);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PageFalconCharacterization";
            this.Size = new System.Drawing.Size(750, 640);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
