/*
 * Runs a mapping acquisition on the board through the Handel wrapper, shows each pixel or buffer
 * as a spectrum, and keeps the run controls in step with the board. Start pushes the user's
 * options to Handel, asks the Mapping object to begin, and then TickTimer polls the buffer and
 * pixel state on every timer tick. Mapping events drive the plot (GetData), the progress bar and
 * the pixel label. Whether a run is active is read from the Start button's caption, so stopping is
 * a two-step handoff: FlagRunStopped changes the caption, and the next tick sees that change and
 * calls StopRun. The mode radio buttons push the mapping mode to Handel, and Handel's
 * MappingModeUpdated event reshapes the chart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect.Helpers;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.GraphPages
{
    // Handles the creation of a mapping data file through Handel
    public partial class PageMapping : GraphPage
    {
        #region Fields (6)
        /// <summary>
        /// Created and owned by this page: the constructor subscribes to its events, and Dispose
        /// unsubscribes them and disposes it.
        /// </summary>
        private Mapping _Mapping;
        /// <summary>
        /// Set only from "number_mca_channels" acquisition updates. It sizes the pseudo-MCA array
        /// built in SCA mode, so that array is empty until the first update arrives.
        /// </summary>
        private int _NumberMCAChannels;
        /// <summary>
        /// Count of SCA windows last read by ReadScaSettings. _ScaLo and _ScaHi are reallocated
        /// only when this count changes.
        /// </summary>
        private int _NumberSCAs;
        /// <summary>
        /// Static, so the lock is shared by every PageMapping instance, and TickTimer passes on
        /// different pages also run one at a time.
        /// </summary>
        private static object _ThreadLock = new object();
        /// <summary>
        /// Inclusive upper MCA channel of each SCA window, indexed by SCA number and filled by
        /// ReadScaSettings.
        /// </summary>
        private int[] _ScaHi;
        /// <summary>
        /// Inclusive lower MCA channel of each SCA window, paired index for index with _ScaHi.
        /// </summary>
        private int[] _ScaLo;
        #endregion Fields
        /// <summary>
        /// Raised with null event args from SetMappingOptions, and only when the prefix actually
        /// changed.
        /// </summary>
        public event EventHandler DataFilePrefixUpdated;
        /// <summary>
        /// Relays the Mapping object's DataFileSaved event and keeps its original sender.
        /// </summary>
        public event EventHandler DataFileSaved;

        #region Constructors (1)

        /// <summary>
        /// Constructor for the Mapping class.  Creates a new Mapping module with a reference to Handel.
        /// </summary>
        /// <param name="handelWrapRef">The Handel Wrapper.</param>
        public PageMapping(HandelWrap handelWrapRef) : base(handelWrapRef)
        {
            // InitializeComponent must run first, because InitSpectrum and InitUserInterface both
            // touch designer-created controls.
            InitializeComponent();
            InitSpectrum();
            InitUserInterface();

            // Every handler added here and on _Mapping is removed again in Dispose.
            handelWrapRef.RunStarted += this._Handel_RunStarted;
            handelWrapRef.RunStopped += this._Handel_RunStopped;
            handelWrapRef.AcquisitionValueUpdated += this._Handel_AcquisitionValueUpdated;
            handelWrapRef.MappingModeUpdated += this._Handel_MappingModeUpdated;

            this._Mapping = new Mapping(handelWrapRef);
            this._Mapping.PixelUpdated += this._Mapping_PixelUpdated;
            this._Mapping.MappingBufferUpdated += this._Mapping_MappingBufferUpdated;
            this._Mapping.DataFileSaved += this._Mapping_DataFileSaved;
        }

        /// <summary>
        /// Adapts the chart to the new mode. SCA mode draws bars. List mode plots Energy against
        /// Channel with an X step of 1 instead of the bin width. Next Pixel and the statistics box
        /// are shown only in the SCA and Spectrum modes.
        /// </summary>
        private void _Handel_MappingModeUpdated(object sender, HandelMappingModeUpdatedEventArgs e)
        {
            spcMapping.BarChartMode = e.Mode == MappingMode.Sca;
            spcMapping.YCaption = (e.Mode == MappingMode.List ? "Energy" : "Events (Counts)");
            spcMapping.XCaption = (e.Mode == MappingMode.List ? "Channel" : "Energy (keV)");
            spcMapping.XAxisInc = (e.Mode == MappingMode.List ? 1 : this.BinWidth);
            buttonNextPixel.Visible = groupBoxStatistics.Visible = (e.Mode == MappingMode.Sca || e.Mode == MappingMode.Spectrum);
        }
        #endregion Constructors

        #region Delegates and Events (3)
        /// <summary>
        /// Refreshes the plot on a channel change only while Handel reports mapping as active.
        /// </summary>
        protected override void _Handel_ChannelUpdated(object sender, EventArgs e)
        {
            if (_Handel.Mapping)
                GetData();
        }

        private void _Mapping_DataFileSaved(object sender, EventArgs e)
        {
            if (DataFileSaved != null)
                DataFileSaved(sender, e);
        }

        /// <summary>
        /// Refreshes the plot first. In list mode progress is counted in buffers, so the bar takes
        /// the buffer number; the other modes show the buffer's pixel number in the statistics
        /// label.
        /// </summary>
        private void _Mapping_MappingBufferUpdated(object sender, EventArgs e)
        {
            GetData();
            if (this.Mode == MappingMode.List)
                progressBarPixels.Value = _Mapping.CurrentBuffer;
            else
                lblStatisticsPixel.AcquisitionValue = _Mapping.Buffer.PixelNumber;
        }

        /// <summary>
        /// In the non-list modes this event moves the progress bar, so the bar tracks pixels there.
        /// </summary>
        private void _Mapping_PixelUpdated(object sender, EventArgs e)
        {
            progressBarPixels.Value = _Mapping.CurrentPixel;
        }

        /// <summary>
        /// Can arrive off the UI thread, so it re-posts itself with BeginInvoke and returns. If the
        /// page still thinks it is running, it only flags the stop and leaves the real StopRun to
        /// the next timer tick. Otherwise it just unlocks the controls.
        /// </summary>
        private void _Handel_RunStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_Handel_RunStopped), new object[] { sender, e });
                return;
            }

            if (IsRunStarted)
                FlagRunStopped();
            else
                ToggleMappingControls(IsRunStarted);
        }

        /// <summary>
        /// A run started elsewhere leaves the caption at "Start Mapping", so the button is
        /// disabled. The controls are toggled with whatever state the caption reports.
        /// </summary>
        private void _Handel_RunStarted(object sender, EventArgs e)
        {
            if (!IsRunStarted)
                buttonStartMapping.Enabled = false;
            ToggleMappingControls(IsRunStarted);
        }

        /// <summary>
        /// Only three acquisition names are acted on; all others are ignored.
        /// </summary>
        private void _Handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
        {
            if (e.AcquisitionName == "number_mca_channels")
            {
                _NumberMCAChannels = (int)e.AcquisitionValue;
            }
            else if (e.AcquisitionName == "mca_bin_width")
            {
                // The bin width is passed on only for boards that report STJ feature support.
                if (_Handel.Board.SupportsStjFeatures)
                    SetBinWidth(e.AcquisitionValue);
            }
            else if (e.AcquisitionName == "pixel_advance_mode")
            {
                int advanceMode = (int)e.AcquisitionValue;
                // The sync-cycle input is shown only for advance mode 2. SetMappingOptions writes
                // sync_count only while this panel is visible.
                panelSyncCycles.Visible = advanceMode == 2;
                acquisitionInputPixelAdvanceControl.AcquisitionValue = e.AcquisitionValue;
            }
        }
        #endregion Delegates and Events

        /// <summary>
        /// Retrieves the current mapping mode
        /// </summary>
        public MappingMode Mode
        {
            // Derived purely from the radio buttons. SCA wins over List, and Spectrum is returned
            // when MCA is checked or when no button is checked.
            get
            {
                var mode = MappingMode.Spectrum;
                if (radioButtonSca.Checked)
                {
                    mode = MappingMode.Sca;
                }
                else if (radioButtonList.Checked)
                {
                    mode = MappingMode.List;
                }
                return mode;
            }
        }

        /// <summary>
        /// Clear all resources being used by this page.
        /// </summary>
        /// <param name="disposing">True to dispose of managed and unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Undoes the subscriptions made in the constructor and InitSpectrum before the base
            // class disposes, then disposes the owned Mapping object.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if ((disposing) && (_Handel != null))
            {
                _Handel.RunStarted -= this._Handel_RunStarted;
                _Handel.RunStopped -= this._Handel_RunStopped;
                _Handel.AcquisitionValueUpdated -= this._Handel_AcquisitionValueUpdated;
                _Handel.MappingModeUpdated -= this._Handel_MappingModeUpdated;
            }

            if((disposing) && (spcMapping != null))
            {
                spcMapping.DataCleared -= this.spcMapping_DataCleared;
            }

            if (disposing && (_Mapping != null))
            {
                _Mapping.PixelUpdated -= this._Mapping_PixelUpdated;
                _Mapping.MappingBufferUpdated -= this._Mapping_MappingBufferUpdated;
                _Mapping.DataFileSaved -= this._Mapping_DataFileSaved;

                _Mapping.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Methods (35)

        // Public and Internal Methods (12) 
        /// <summary>
        /// Initializes the spectrum.
        /// </summary>
        protected override void InitSpectrum()
        {
            // Hands the chart to the base class through _UISpectrum and marks it as a mapping
            // spectrum.
            _UISpectrum = spcMapping;
            spcMapping.DataCleared += this.spcMapping_DataCleared;
            _SpectrumType = QuaronixSpectrumType.Mapping;
        }

        /// <summary>
        /// Starts a mapping run with the current settings.
        /// </summary>
        public override void Start()
        {
            try
            {
                // Options are written first, while the caption still reads Start Mapping. If this
                // throws, the run never counts as started, and the catch still resets the button
                // through StopRun.
                this.SetMappingOptions();
                spcMapping.ClearSpectrum();
                lblStatisticsPixel.Text = null; // Will get updated on start
                // Changing the caption is what makes IsRunStarted true from here on.
                this.buttonStartMapping.Text = "Stop Mapping";
                this.buttonStartMapping.BackColor = System.Drawing.Color.Red;
                _Mapping.StartMapping();
                // Runs one polling pass right away. TickTimer then restarts the timer for later
                // passes.
                TickTimer();
            }
            catch (HandelException ex)
            {
                StopRun();
                OnHandelException(ex);
            }
            finally
            {
                // Re-enables the button that buttonStartMapping_Click disabled, on success and on
                // failure alike.
                buttonStartMapping.Enabled = true;
            }
        }

        /// <summary>
        /// Retrieve and organize all mapping data.
        /// </summary>
        /// <param name="mappingData">Array containing mapping data.</param>
        /// <returns>True if retrieval was successful.</returns>
        public bool GetMappingData(ref double[] mappingData)
        {
            // Converts Mapping's uint data into a new double array. mappingData is left as passed
            // when the call returns false, and a HandelException is reported and turned into
            // false.
            uint[] map = null;
            try
            {
                bool result = _Mapping.GetMappingData(ref map);
                if (result)
                {
                    mappingData = new double[map.Length];
                    for (int i = 0; i < map.Length; i++)
                    {
                        mappingData[i] = map[i];
                    }
                }
                return result;
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
                return false;
            }
        }

        /// <summary>
        /// Opens a mapping data file.
        /// </summary>
        /// <param name="fileName">Name and path of the file to open.</param>
        public override void OpenSpectrum(string fileName)
        {
            // Loads the file into the Mapping object, then plots it through the same GetData path
            // used during a live run.
            _Mapping.Parse(fileName);
            GetData();
        }

        /// <summary>
        /// Stops an executing mapping run.
        /// </summary>
        public override void StopRun()
        {
            // The timer is stopped first, so that no tick can start a new pass while the run is
            // being torn down.
            _UpdateTimer.Stop();
            _UpdateTimer.Enabled = false;

            try
            {
                // Mapping is stopped only if Handel still reports it as active, and the final data
                // is read only when Handel is ready.
                if (_Handel.Mapping)
                {
                    _Mapping.StopMapping();
                    if (_Handel.Ready)
                        this.GetData();
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
            finally
            {
                // The finally block restores the caption on every path, which flips IsRunStarted
                // back to false.
                this.buttonStartMapping.Text = "Start Mapping";
                this.buttonStartMapping.BackColor = System.Drawing.Color.Lime;
                buttonNextPixel.Enabled = false;
            }
        }

        // Protected Methods (5) 
        /// <summary>
        /// Binds the acquisition input controls to the appropriate parameters in Handel.
        /// </summary>
        protected override void InitHandelDependentUI()
        {
            // The advance-mode combo box gets its choices from the connected board.
            acquisitionInputPixelAdvanceControl.AcquisitionComboBoxItems = _Handel.Board.PixelAdvanceModes;

            // Enable the various mode buttons, if supported
            radioButtonMca.Enabled = _Handel.Board.SupportsMcaMapping;
            radioButtonSca.Enabled = _Handel.Board.SupportsScaMapping;
            radioButtonList.Enabled = _Handel.Board.SupportsListModeMapping;

            // If the checked button was just disabled, the first enabled button in the order MCA,
            // SCA, List is checked instead. If none is enabled, nothing is checked and Mode
            // reports Spectrum.
            var radioButtons = new RadioButton[] { radioButtonMca, radioButtonSca, radioButtonList };
            foreach(var rb in radioButtons)
            {
                if (!rb.Enabled && rb.Checked)
                {
                    // The selected radio button just got disabled.  Check the next one in line.
                    rb.Checked = false;
                    foreach( var rb2 in radioButtons)
                    {
                        if(rb2.Enabled)
                        {
                            rb2.Checked = true;
                            break;
                        }
                    }
                }
            }

            // Handel's current mode then overrides that fallback. Checking a button here fires
            // CheckedChanged, but ResetMappingMode writes nothing when the mode already matches.
            switch(_Handel.MappingMode)
            {
                case MappingMode.List:
                    radioButtonList.Checked = true;
                    break;
                case MappingMode.Spectrum:
                    radioButtonMca.Checked = true;
                    break;
                case MappingMode.Sca:
                    radioButtonSca.Checked = true;
                    break;
            }
            try
            {
                // Initialize Handel dependent UI components
                bool readOnly = true;
                acquisitionInputPixelAdvanceControl.UpdateAcquisitionValue(_Handel);
                acquisitionInputSyncCycles.UpdateAcquisitionValue(_Handel);
                double property = _Handel.GetAcquisitionValue(this.acquisitionInputNumMapPixels.AcquisitionTag, ref readOnly);
                if (!readOnly)
                {
                    // A value of 0 or less means an indefinite run: the box is checked and the
                    // pixel input keeps its old value. For example, 250 fills the input and clears
                    // the box.
                    if (property > 0)
                        acquisitionInputNumMapPixels.AcquisitionValue = property;
                    checkBoxIndefiniteRun.Checked = (property <= 0);
                }
                property = _Handel.GetAcquisitionValue(this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionTag,
                    ref readOnly);
                if (!readOnly)
                {
                    // A value of 0 or less selects Maximum Allowed. Unlike the indefinite box
                    // above, this check is only ever set here, never cleared.
                    if (property > 0)
                        acquisitionInputNumMapPixelsPerBuffer.AcquisitionValue = property;
                    if (property <= 0)
                        checkBoxMaximum.Checked = true;
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        /// <summary>
        /// Ads the Start button to the control disable list.
        /// </summary>
        protected override void InitControlDisableList()
        {
            // Registers the Start button so that the base class can disable it while the board is
            // disconnected.
            _ControlsDisableOnDisconnect.Add(this.buttonStartMapping);
        }

        // Private Methods (17) 
        private void InitUserInterface()
        {
            // Gives the page start-up values before any board values arrive. The ICR and OCR
            // labels get a scale factor of 1000, which AcquisitionInput applies to the rates
            // computed in GetStatistics.
            progressBarPixels.FixedCaption = false;
            progressBarPixels.Value = 0;
            progressBarPixels.ForeColor = System.Drawing.Color.LightSlateGray;
            acquisitionInputNumMapPixels.AcquisitionValue = 1;
            acquisitionInputNumMapPixelsPerBuffer.AcquisitionValue = 1;
            acquisitionInputPixelAdvanceControl.AcqInputUpdated += this.acquisitionInputPixelAdvanceControl_AcqInputUpdated;
            lblStatisticsICR.AcquisitionScaleFactor = 1000;
            lblStatisticsOCR.AcquisitionScaleFactor = 1000;
            buttonNextPixel.Enabled = false;
        }

        /// <summary>
        /// Mode and options are locked while a run is active, and Next Pixel works only during one.
        /// </summary>
        private void ToggleMappingControls(bool runStarted)
        {
            buttonNextPixel.Enabled = runStarted;
            groupBoxMappingMode.Enabled = !runStarted;
            groupBoxOptions.Enabled = !runStarted;
        }

        /// <summary>
        /// Disabled at once so that a second click cannot start or stop twice. A true result from
        /// OnRequestStartRun abandons the start. The stop branch only flags the stop, and the next
        /// TickTimer pass calls StopRun.
        /// </summary>
        private void buttonStartMapping_Click(object sender, EventArgs e)
        {
            this.buttonStartMapping.Enabled = false;
            if (!IsRunStarted)
            {
                if (OnRequestStartRun())
                    return;
                this.Start();
            }
            else
            {
                FlagRunStopped();
            }
        }

        /// <summary>
        /// Disabled for the duration of the call and re-enabled only on success. On failure the run
        /// is active, so calling the click handler takes its stop branch.
        /// </summary>
        private void buttonNextPixel_Click(object sender, EventArgs e)
        {
            buttonNextPixel.Enabled = false;
            try
            {
                _Mapping.NextPixel();
                this.buttonNextPixel.Enabled = true;
            }
            catch (HandelException ex)
            {
                // Mimic the stop button
                this.buttonStartMapping_Click(sender, e);
                OnHandelException(ex);
            }
        }

        /// <summary>
        /// A new advance mode is written to Handel unless it is 0 and the board does not support
        /// user pixel advance. In that case only the sync-cycle panel is hidden.
        /// </summary>
        private void acquisitionInputPixelAdvanceControl_AcqInputUpdated(object sender, EventArgs e)
        {
            try
            {
                if(acquisitionInputPixelAdvanceControl.NewValue != 0 ||
                    _Handel.Board.SupportsUserPixelAdvanceMode)
                {
                    acquisitionInputPixelAdvanceControl.ApplyAcquisitionChanges(_Handel);
                    OnAcquisitionChangesApplied();
                }
                else
                {
                    panelSyncCycles.Visible = false;
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        //called by _UpdateTimer.  Stops execution and kicks off the methods to get data
        // and if run incomplete updates UI
        protected override void UpdateTimer_Tick(object sender, EventArgs e)
        {
            TickTimer();
        }

        /// <summary>
        /// Shared by the timer tick and Start. The lock keeps two passes from running together. The
        /// timer is stopped on entry and restarted on the paused, running and board-idle paths.
        /// After StopRun it stays stopped.
        /// </summary>
        private void TickTimer()
        {
            // The static lock also makes a Start call wait for any tick pass already running.
            lock (_ThreadLock)
            {
                _UpdateTimer.Stop();
                // The caption no longer says Stop Mapping, because FlagRunStopped set
                // "Stopping..." or a run was never started here, so the run is torn down now.
                if (!IsRunStarted)
                {
                    StopRun();
                }
                else if (_Handel.CurrentStatus == HandelStatus.Paused)
                {
                    // Mapping modules can be paused.  Don't touch anything.
                    _UpdateTimer.Start();
                }
                else if (!_Handel.Mapping)
                {
                    // Board stopped unexpectedly
                    FlagRunStopped();
                    // The timer keeps running so that the next pass finds IsRunStarted false and
                    // calls StopRun.
                    _UpdateTimer.Start();
                }
                else
                {
                    try
                    {
                        // Both checks run in every mode except list mode, where only the buffer
                        // state is checked.
                        _Mapping.CheckBufferState();
                        if (_Handel.MappingMode != MappingMode.List)
                        {
                            // No pixel info available for list mode
                            _Mapping.CheckCurrentPixelStatus();
                        }
                        // A detected stop is only flagged here; the teardown happens on the
                        // following tick.
                        if (_Handel.CheckRunStopped())
                        {
                            FlagRunStopped();
                        }
                    }
                    catch (HandelException ex)
                    {
                        FlagRunStopped();
                        OnHandelException(ex);
                    }
                    _UpdateTimer.Start();
                }
            }
        }


        // Determine if Mapping is running from the state of the button only
        private bool IsRunStarted
        {
            // "Stopping..." does not contain "Stop Mapping", so a flagged run already counts as
            // not started.
            get { return buttonStartMapping.Text.Contains("Stop Mapping"); }
        }

        // Setup data file and mapping options
        private void SetMappingOptions()
        {
            // The caller's apply-scope flags are saved here and restored in the finally block,
            // even when a write throws.
            bool applyToAll = _Handel.ApplyToAll;
            bool applyToModule = _Handel.ApplyToModule;

            // Set mapping data filename
            if (_Mapping.SaveBufferData && DataFilePrefix != textBoxFilePrefix.Text)
            {
                DataFilePrefix = textBoxFilePrefix.Text;
                if (DataFilePrefixUpdated != null)
                    this.DataFilePrefixUpdated(this, null);
            }

            try
            {
                _Handel.ApplyToAll = true;
                _Handel.ApplyToModule = false;
                double userValue;
                // Uses the same rule as the advance-mode handler: a mode of 0 is written only for
                // boards that support user pixel advance.
                if(acquisitionInputPixelAdvanceControl.NewValue != 0 ||
                    _Handel.Board.SupportsUserPixelAdvanceMode)
                {
                    // userValue is passed by ref and read back after each write below, so the UI
                    // shows the value as it stands after the call.
                    userValue = acquisitionInputPixelAdvanceControl.NewValue;
                    _Handel.SetAcquisitionValue("pixel_advance_mode", ref userValue);
                }

                // Determine number of pixels to run
                userValue = (checkBoxIndefiniteRun.Checked) ? 0 : acquisitionInputNumMapPixels.NewValue;
                _Handel.SetAcquisitionValue(acquisitionInputNumMapPixels.AcquisitionTag, ref userValue);
                _Mapping.TotalPixels = (int)userValue;
                progressBarPixels.Maximum = _Mapping.TotalPixels;
                if (_Handel.MappingMode == MappingMode.List)
                {
                    progressBarPixels.Unit = " buffers";
                }
                else
                {
                    if (userValue > 0)
                    {
                        acquisitionInputNumMapPixels.AcquisitionValue = userValue;
                        // For example, 100 pixels gives the bar the unit " pixels (0-99) ".
                        progressBarPixels.Unit = string.Format(" pixels (0-{0}) ", _Mapping.TotalPixels - 1);
                    }
                    else
                    {
                        checkBoxIndefiniteRun.Checked = true;
                        progressBarPixels.Unit = " pixels (Indefinite run)";
                    }
                }

                // Setup max pixels per buffer
                userValue = (checkBoxMaximum.Checked) ? 0 : acquisitionInputNumMapPixelsPerBuffer.NewValue;
                _Handel.SetAcquisitionValue(acquisitionInputNumMapPixelsPerBuffer.AcquisitionTag, ref userValue);
                if (userValue > 0)
                    acquisitionInputNumMapPixelsPerBuffer.AcquisitionValue = userValue;
                else
                    checkBoxMaximum.Checked = true;

                // The panel is visible only in advance mode 2, so sync_count is written only then.
                if(panelSyncCycles.Visible)
                {
                    userValue = acquisitionInputSyncCycles.NewValue;
                    _Handel.SetAcquisitionValue(acquisitionInputSyncCycles.AcquisitionTag, ref userValue);
                }

                // The SCA windows are read at every start so that GetData can spread the SCA
                // counts over MCA channels.
                if (_Handel.MappingMode == MappingMode.Sca)
                    this.ReadScaSettings();
            }
            catch (HandelException)
            {
                // Rethrown unchanged, so that Start's handler calls StopRun and reports the error
                // once the finally block has restored the flags.
                throw;
            }
            finally
            {
                _Handel.ApplyToAll = applyToAll;
                _Handel.ApplyToModule = applyToModule;
            }
        }

        // Gets current mapping data set
        // Plots it
        // And then refreshes the statistics
        protected override void GetData()
        {
            uint[] map = null;
            // Data belonging to another module is not plotted, so the chart is cleared instead.
            if (!_Mapping.BufferIsCurrentModule)
            {
                this.spcMapping.ClearSpectrum();
                return;
            }

            try
            {
                if (!_Mapping.GetMappingData(ref map)) // set map from Mapping
                {
                    return;
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
                return;
            }

            if (_Handel.MappingMode == MappingMode.Sca)
            {
                // Interpret the SCA data into "pseudo-MCA" data
                var mca = new uint[_NumberMCAChannels];
                // Each SCA's count is copied into every channel from lo to hi inclusive. For
                // example, SCA 0 with lo 10, hi 12 and count 500 sets channels 10, 11 and 12 to
                // 500. Windows that reach the channel count are skipped, channels outside all
                // windows stay 0, and a later SCA overwrites earlier ones where windows overlap.
                for (int sca = 0; sca < _NumberSCAs; ++sca)
                {
                    if (_ScaLo[sca] >= _NumberMCAChannels || _ScaHi[sca] >= _NumberMCAChannels)
                        continue;
                    for (int mcaChan = _ScaLo[sca]; mcaChan <= _ScaHi[sca]; ++mcaChan)
                    {
                        mca[mcaChan] = map[sca];
                    }
                }
                spcMapping.SetSpectrum(mca);
                this.OnScaMappingDataUpdated();

            }
            else // In MCA and LIST mode, the data is all there
            {
                spcMapping.SetSpectrum(map);
            }
            // The statistics are refreshed in every mode except list mode.
            if (_Handel.MappingMode == MappingMode.List)
            {
                // No statistics data available in list mode
                return;
            }
            GetStatistics();
        }

        /// <summary>
        /// ICR is triggers over live time and OCR is output events over real time. For example,
        /// 2000 triggers over 0.5 s of live time gives 4000, before the label's scale factor.
        /// </summary>
        private void GetStatistics()
        {
            var statistics = _Mapping.Statistics();
            lblStatisticsRealTime.AcquisitionValue = statistics.RealTime;
            lblStatisticsLiveTime.AcquisitionValue = statistics.LiveTime;
            lblStatisticsICR.AcquisitionValue = statistics.Triggers / statistics.LiveTime;
            lblStatisticsOCR.AcquisitionValue = statistics.OutputEvents / statistics.RealTime;
        }

        /// <summary>
        /// Marks the run as stopping without stopping it. DoEvents lets the new caption paint
        /// before TickTimer or the RunStopped handler carries on.
        /// </summary>
        private void FlagRunStopped()
        {
            this.buttonStartMapping.Enabled = false;
            this.buttonStartMapping.Text = "Stopping...";
            Application.DoEvents();
        }

        // Gets various options from registry
        public override void OptionsGet(string formName)
        {
            // Values are keyed by control name plus property. Numbers are parsed only when they
            // pass IsNumeric, and booleans only when the stored string is non-empty.
            string regStr = string.Empty;
            regStr = SysUtilities.RegStrRead(formName, this.acquisitionInputNumMapPixels.Name + ".AcquisitionValue");
            if (SysUtilities.IsNumeric(regStr))
                this.acquisitionInputNumMapPixels.AcquisitionValue = Int32.Parse(regStr);

            regStr = SysUtilities.RegStrRead(formName, this.acquisitionInputNumMapPixelsPerBuffer.Name + ".AcquisitionValue");
            if (SysUtilities.IsNumeric(regStr))
                this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionValue = Int32.Parse(regStr);

            regStr = SysUtilities.RegStrRead(formName, this.checkBoxMaximum.Name + ".Checked");
            if (regStr.Length > 0)
                this.checkBoxMaximum.Checked = Boolean.Parse(regStr);

            regStr = SysUtilities.RegStrRead(formName, this.checkBoxSaveData.Name + ".Checked");
            if (regStr.Length > 0)
                this.checkBoxSaveData.Checked = Boolean.Parse(regStr);

            // A mode is restored only when the board allows it. They are read in the order SCA,
            // MCA, List, so the last one stored as True ends up checked, and each change goes
            // through ResetMappingMode.
            regStr = SysUtilities.RegStrRead(formName, this.radioButtonSca.Name + ".Checked");
            if (regStr.Length > 0 && radioButtonSca.Enabled)
                this.radioButtonSca.Checked = Boolean.Parse(regStr);

            regStr = SysUtilities.RegStrRead(formName, this.radioButtonMca.Name + ".Checked");
            if (regStr.Length > 0 && radioButtonMca.Enabled)
                this.radioButtonMca.Checked = Boolean.Parse(regStr);

            regStr = SysUtilities.RegStrRead(formName, this.radioButtonList.Name + ".Checked");
            if (regStr.Length > 0 && radioButtonList.Enabled)
                this.radioButtonList.Checked = Boolean.Parse(regStr);
        }

        // Saves various options to Registry
        public override void OptionsSave(string formName)
        {

           // Writes the same keys that OptionsGet reads, so that both stay in step.
           SysUtilities.RegStrWrite(formName, this.acquisitionInputNumMapPixels.Name + ".AcquisitionValue", this.acquisitionInputNumMapPixels.AcquisitionValue.ToString());
           SysUtilities.RegStrWrite(formName, this.acquisitionInputNumMapPixelsPerBuffer.Name + ".AcquisitionValue", this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionValue.ToString());
           SysUtilities.RegStrWrite(formName, this.checkBoxSaveData.Name + ".Checked", this.checkBoxSaveData.Checked.ToString());
           SysUtilities.RegStrWrite(formName, this.checkBoxMaximum.Name + ".Checked", this.checkBoxMaximum.Checked.ToString());
           SysUtilities.RegStrWrite(formName, this.radioButtonSca.Name + ".Checked", this.radioButtonSca.Checked.ToString());
           SysUtilities.RegStrWrite(formName, this.radioButtonMca.Name + ".Checked", this.radioButtonMca.Checked.ToString());
           SysUtilities.RegStrWrite(formName, this.radioButtonList.Name + ".Checked", this.radioButtonList.Checked.ToString());
        }

        private void checkBoxIndefiniteRun_CheckedChanged(object sender, EventArgs e)
        {
            // A checked Indefinite Run makes the pixel count irrelevant, because SetMappingOptions
            // writes 0 instead.
            this.acquisitionInputNumMapPixels.Enabled = !this.checkBoxIndefiniteRun.Checked;
        }

        private void checkBoxMaximum_CheckedChanged(object sender, EventArgs e)
        {
            // A checked Maximum Allowed makes the per-buffer count irrelevant, because
            // SetMappingOptions writes 0 instead.
            this.acquisitionInputNumMapPixelsPerBuffer.Enabled = !this.checkBoxMaximum.Checked;
        }

        private void radioButtonSca_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the button being cleared and the one being checked, so
            // one switch can call ResetMappingMode twice; the mode comparison makes the second
            // call a no-op.
            this.ResetMappingMode();
        }

        private void radioButtonMca_CheckedChanged(object sender, EventArgs e)
        {
            this.ResetMappingMode();
        }

        private void radioButtonList_CheckedChanged(object sender, EventArgs e)
        {
            this.ResetMappingMode();
        }

        // Sets the Mapping mode on the server depending on checkboxes
        private void ResetMappingMode()
        {
            // Skipped while Handel is not ready or the parent is hidden. Otherwise Handel is
            // written only when its mode differs from the radio buttons.
            if (!_Handel.Ready || !this.Parent.Visible)
                return;
            try
            {
                if (_Handel.MappingMode != this.Mode)
                    _Handel.SetMappingMode(this.Mode);
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        private void checkBoxSaveData_CheckedChanged(object sender, EventArgs e)
        {
            // SetMappingOptions reads this flag to decide whether to take the prefix from the text
            // box.
            _Mapping.SaveBufferData = checkBoxSaveData.Checked;
        }

        private void ReadScaSettings()
        {
            // The arrays are reallocated only when the SCA count changes. Each pass reads the
            // bounds from tags of the form "sca{i}_lo" and "sca{i}_hi", so index 2 uses "sca2_lo"
            // and "sca2_hi".
            int nscas = (int)_Handel.GetAcquisitionValue("number_of_scas");
            if (nscas != _NumberSCAs)
            {
                _NumberSCAs = nscas;
                _ScaHi = new int[nscas];
                _ScaLo = new int[nscas];
            }
            for (int i = 0; i < _NumberSCAs; ++i)
            {
                string tag = "sca" + i.ToString() + "_";
                _ScaLo[i] = (int)_Handel.GetAcquisitionValue(tag + "lo");
                _ScaHi[i] = (int)_Handel.GetAcquisitionValue(tag + "hi");
            }
        }

        /// <summary>
        /// Blanks the four statistics labels when the chart is cleared. The pixel label is blanked
        /// separately in Start.
        /// </summary>
        private void spcMapping_DataCleared(object sender, EventArgs e)
        {
            this.lblStatisticsICR.Text = null;
            this.lblStatisticsLiveTime.Text = null;
            this.lblStatisticsOCR.Text = null;
            this.lblStatisticsRealTime.Text = null;
        }

        #endregion Methods

        #region Events (3)

        /// <summary>
        /// The prefix used for mapping buffer data files.
        /// </summary>
        public string DataFilePrefix
        {
            get
            {
                return _Mapping.BufferDataFilePrefix;
            }
            set
            {
                // The full value is stored in Mapping, while the text box shows only its last path
                // segment.
                _Mapping.BufferDataFilePrefix = value;
                textBoxFilePrefix.Text = System.IO.Path.GetFileName(value);
            }
        }

        /// <summary>
        /// The directory where mapping buffer files will be stored.
        /// </summary>
        public string DataFilePath
        {
            get
            {
                return _Mapping.BufferDataFilePath;
            }
            set
            {
                // Passed straight through to Mapping, which holds the directory for buffer files.
                _Mapping.BufferDataFilePath = value;
            }
        }

        /// <summary>
        /// The last mapping data file that was saved from this page.
        /// </summary>
        public string DataFile
        {
            get
            {
                // Read-only here; the value is kept by the Mapping object.
                return _Mapping.BufferDataFile;
            }
        }
        /// <summary>
        /// Predefines the file suffix for mapping files.
        /// </summary>
        public override string FileSuffix
        {
            // Gives the base class a fixed extension for mapping files.
            get { return "bin"; }
        }
        /// <summary>
        /// Predefines the file description for mapping files.
        /// </summary>
        public override string FileDescription
        {
            get { return "Mapping buffer data"; }
        }


        /// <summary>
        /// Occurs when SCA mapping data has been plotted
        /// </summary>
        public event EventHandler ScaMappingDataUpdated;
        /// <summary>
        /// Fires the ScaMappingDataUpdated event
        /// </summary>
        private void OnScaMappingDataUpdated()
        {
            // Raised from GetData after the SCA data has been spread into the pseudo-MCA spectrum
            // and plotted.
            if (ScaMappingDataUpdated != null)
            {
                ScaMappingDataUpdated(this, new EventArgs());
            }
        }

        #endregion Events
    }
}
