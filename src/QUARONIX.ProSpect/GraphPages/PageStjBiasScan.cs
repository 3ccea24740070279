/*
 * Runs a bias scan on the active channel, plots the returned current trace with a noise trace on a
 * reference axis, and lets the user set the bias DAC zero and bias from input boxes or from two
 * graph cursors. Start sends an asynchronous begin_bias_scan, and the update timer then polls
 * GetData until the run stops. StopRun sends end_bias_scan and fetches the last data. Whether a
 * scan is running is read from the Start button's text, so Start, StopRun, FlagRunStopped and the
 * timer tick must keep that text in step. Input boxes and cursors stay in sync both ways through
 * the AcquisitionControls groups and the cursor event handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NationalInstruments.UI;
using QUARONIX.Components;
using QUARONIX.ProSpect.Helpers;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.GraphPages
{
	// Page for running STJ Pulser Bias Scans. 

	public class PageStjBiasScan : GraphPage
	{
        /// <summary>
        /// Used here only by SaveSpectrum and UpdateYAxisInc for informational messages.
        /// </summary>
        private static readonly ILog log = Log.GetLogger(typeof(PageStjBiasScan));

		// Constants
        private const int STJ_CHANNELS_PER_BANK = 8;
		/// <summary>Bank-Scaling*Channel-Scaling</summary>
		private const int STJ_DAC_PER_MV = 4096;
		/// <summary>As with the versalog, DAC = 2048 corresponds to 0</summary>
		private const int STJ_DAC_ZERO = 2048;

        #region Fields

        /// <summary>
        /// Multiplier applied to each raw trace point in GetData; it stays 1 until UpdateYAxisInc
        /// reads a bank gain that differs from _cachedBankADC.
        /// </summary>
        private double _currentScale = 1;
		/// <summary>
		/// Set when begin_bias_scan succeeds; GetData waits 200 ms past this time before rereading
		/// the DAC zero.
		/// </summary>
		private DateTime _startRunTime;
		private bool _dacZeroUpdated;   // Only try to update DAC zero set-point once per run.
		/// <summary>
		/// Last BANKnADCGAIN value read; it starts at 0, so a gain of 0 takes the early return in
		/// UpdateYAxisInc and leaves the scale at 1.
		/// </summary>
		private int _cachedBankADC;

        // Acquisition ui models:
		private AcquisitionControls _acqOptions;
		/// <summary>
		/// Kept apart from _acqOptions so that these inputs are applied to the active channel only.
		/// </summary>
		private AcquisitionControls _acqDacs;	    // Dac bias/zero set-point
		private AcquisitionControls _acqSetDac;	    // STJ set bias

		/// <summary>
		/// Cursor at index SetDac; its X position mirrors acquisitionInputSetDac.
		/// </summary>
		private XYCursor _dacCursor;
		private XYCursor _dacZeroCursor;
		private ContextMenuStrip _cursorMenu;

        #endregion

        #region Constructors and initialization

        /// <summary>Constructs a directed-acquisition page for controlling and displaying
        /// the results from Start/Stop run types.</summary>
        /// <param name="handelWrapRef">The instance of the QUARONIX HandelWrap to use.</param>
		public PageStjBiasScan(HandelWrap handelWrapRef)
            : base(handelWrapRef)
		{
			// InitSpectrum must run before InitControlDisableList, because it creates _cursorMenu,
			// which that list then adds.
			InitializeComponent();
			InitUserInterface();
			InitSpectrum();
			InitControlDisableList();

			// PageBase component initialization
			handelWrapRef.AcquisitionValueUpdated +=
				new EventHandler<HandelAcqValEventArgs>(_Handel_AcquisitionValueUpdated);
		}

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">If true, releases managed resources in addition to native ones.</param>
		protected override void Dispose(bool disposing)
		{
            if (disposing && _Handel.CanTalk && IsScanStarted)
				StopRun();

            if (disposing && _Handel != null)
            {
                // Removes the subscription made in the constructor so the HandelWrap no longer
                // holds this page through the handler.
                _Handel.AcquisitionValueUpdated -= _Handel_AcquisitionValueUpdated;
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
			base.Dispose(disposing);
		}

		/// <summary>
		/// Makes spcBiasTrace the page's spectrum and adds a context menu to its cursors. The menu
		/// items call the same handlers as the two Set buttons, so a cursor can be applied in
		/// place. It then labels both cursors in microvolts and shows them.
		/// </summary>
		protected override void InitSpectrum()
		{
			_UISpectrum = spcBiasTrace;
			_SpectrumType = QuaronixSpectrumType.BiasScan;
			// The noise array from GetData is drawn against this reference axis, not against the
			// current axis.
			spcBiasTrace.UseReferenceAxis = true;
			spcBiasTrace.CursorUpdated += spcBiasTrace_CursorUpdated;

			// Context menu
			_cursorMenu = new ContextMenuStrip();

			// Menu item - set STJ Zero
			var menuZero = new ToolStripMenuItem(buttonSetStjZero.Text);
			_cursorMenu.Items.Add(menuZero);
			menuZero.Click += (sender, args) => buttonSetStjZero_Click(sender, args);

			// Menu item - set STJ Bias
			var menuStjBias = new ToolStripMenuItem(buttonSetStjBias.Text);
			_cursorMenu.Items.Add(menuStjBias);
			menuStjBias.Click += (sender, args) => buttonSetStjBias_Click(sender, args);

			_UISpectrum.GraphCursorContextMenu = _cursorMenu;

			// Style the cursors
			_dacCursor = _UISpectrum.GraphCursors[(int)CursorIndex.SetDac];
			_dacCursor.Tag = "STJ Bias";
			_dacCursor.LabelXFormat = new FormatString(FormatStringMode.Numeric, "[STJ Bias] 0.#### µV");
			_dacCursor.LabelDisplay = XYCursorLabelDisplay.AbsoluteX;
			_dacCursor.Visible = true;
			_UISpectrum.UpdateCursorMenuText((int)CursorIndex.SetDac);

			_dacZeroCursor = _UISpectrum.GraphCursors[(int)CursorIndex.DacZero];
			_dacZeroCursor.Tag = "STJ Zero";
			_dacZeroCursor.LabelXFormat = new FormatString(FormatStringMode.Numeric, "[STJ Zero] 0.#### µV");
			_dacZeroCursor.LabelDisplay = XYCursorLabelDisplay.AbsoluteX;
			_dacZeroCursor.Visible = true;
			_UISpectrum.UpdateCursorMenuText((int)CursorIndex.DacZero);
		}

		/// <summary>
		/// Options go to all channels when applied, while the zero and bias inputs go only to the
		/// active channel.
		/// </summary>
		private void InitUserInterface()
		{
			buttonStartScan.BackColor = Color.Lime;

			// Directed-acquisition option fields: configure
			_acqOptions = new AcquisitionControls(groupBoxOptions);
			_acqOptions.AcqInputPressedEnter += (_, __) => ApplyAcquisitionChanges(_acqOptions, true);

			// Bias Dac Fields: These do not affect 'get' types, don't dirty settings for refresh
			_acqDacs = new AcquisitionControls();
			_acqDacs.Add(acquisitionInputStjSetZero);
            _acqDacs.AcqInputPressedEnter += (_, __) => ApplyAcquisitionChanges(_acqDacs, false);

			// Bias setter button
			_acqSetDac = new AcquisitionControls();
			_acqSetDac.Add(acquisitionInputSetDac);
            _acqSetDac.AcqInputPressedEnter += (_, __) => ApplyAcquisitionChanges(_acqSetDac, false);
		}

		/// <summary>
		/// Start Scan is left out of the running list because during a run the same button stops
		/// the scan.
		/// </summary>
		protected override void InitControlDisableList()
		{
            _ControlsDisableOnDisconnect.Add(buttonStartScan);
            _ControlsDisableOnDisconnect.Add(buttonSetStjBias);
			_ControlsDisableOnDisconnect.Add(buttonSetStjZero);
			_ControlsDisableOnDisconnect.Add(_cursorMenu);

			_ControlsDisableOnRunning.Add(buttonSetStjBias);
			_ControlsDisableOnRunning.Add(buttonSetStjZero);
			_ControlsDisableOnRunning.Add(_cursorMenu);
		}

        #endregion

        #region Public & Protected Properties & Functions

        /// <summary>
        /// Reads options first, so UpdateXAxis and UpdateYAxisInc use fresh device values before
        /// the bias DAC inputs are read.
        /// </summary>
        protected override void InitHandelDependentUI()
		{
			UpdateOptions();
			UpdateBiasDacSettings();
		}

		protected override void _Handel_ChannelUpdated(object sender, EventArgs e)
		{
			// Skips the refresh while the HandelWrap is not ready or the page's parent is hidden.
			if (!_Handel.Ready || !Parent.Visible)
				return;

			UpdateOptions();
			UpdateBiasDacSettings();
			GetData();
		}

		/// <summary>
		/// Fetches the trace and noise arrays and draws them. A HandelException here flags the run
		/// as stopping, so the next timer tick calls StopRun.
		/// </summary>
		protected override void GetData()
		{
			try
			{
				// Update DAC Zero - check it here so that we will pick up any values set
				// by B_ON/B_OFF controllers.
				if (IsScanStarted && !_dacZeroUpdated)
				{
					// The 200 ms delay runs from _startRunTime. The flag is cleared again only by
					// buttonSetStjZero_Click.
					var timerMs = 200;
					if (DateTime.Now.Subtract(_startRunTime) > TimeSpan.FromMilliseconds(timerMs))
					{
						UpdateBiasDacSettings();
						_dacZeroUpdated = true;
					}
				}
				// Update spectra
                double[] data = _Handel.GetSpecialRunDataArray("bias_scan_trace")
                    .Select(raw => ((double)raw - STJ_DAC_ZERO) * _currentScale) // Convert back to nA
                    .ToArray();
				// Each raw point is shifted by 2048 and then scaled, so with a scale of 1 a raw
				// value of 3072 plots as 1024, and 2048 plots as 0.
				spcBiasTrace.SetSpectrum(data);

                double[] noise = _Handel.GetSpecialRunDataArray("bias_scan_noise")
                    .Select(raw => (double)raw).ToArray();
				spcBiasTrace.SetReference(noise);
			}
			catch (HandelException ex) // May be called from a timer callback
			{
				if (IsScanStarted)
					FlagRunStopped();

				OnHandelException(ex);
			}
		}

        /// <summary>
        /// Always returns spcBiasTrace.
        /// </summary>
        public override UISpectrum Spectrum { get { return spcBiasTrace; } }

        /// <summary>
        /// Writes each value as "name = value" rounded to three decimals. The options values come
        /// first, then the Bias DAC values, then three values used to map saved points back to raw
        /// counts: the gain, the scale, and the offset 2048. An empty file name writes nothing.
        /// </summary>
        public override void SaveSpectrum(StringBuilder header, string fileName)
        {
            if (fileName.Length == 0)
                return;

            const string Format = "{0} = {1:0.###}\r\n";

            // First post the acquisition box values into the header.
            AppendAcqValues(header, Format, groupBoxOptions.Controls);

            // Then the dac box...
            AppendAcqValues(header, Format, groupBoxBiasDac.Controls);

            // Then remaining values that are unique to this scan:
            header.AppendFormat(Format, "BANKnADCGAIN", _cachedBankADC);
            header.AppendFormat(Format, "y-axis scale factor", _currentScale);
            header.AppendFormat(Format, "y-axis offset", STJ_DAC_ZERO);

            // The uspectra class will know what parameters it wants to save from the channel - not here.
            _UISpectrum.SaveAllSpectra(fileName, header);

            log.Infof("Saved data to {0}", fileName);
        }

        private static void AppendAcqValues(StringBuilder header, string format, ControlCollection acqValues)
        {
            foreach (var control in acqValues)
            {
                // The exact type test skips buttons and any subclass of AcquisitionInput.
                if (control.GetType() != typeof(AcquisitionInput))
                    continue;
                header.AppendFormat(format, ((AcquisitionInput)control).AcquisitionTag, ((AcquisitionInput)control).AcquisitionValue);
            }
        }
        #endregion

        #region Button callbacks and processing

        // Start/Stop a completely new scan from the GUI
		private void cmdStartScan_Click(object sender, EventArgs e)
		{
			// The same button starts and stops a scan, based on its current text.
			if (IsScanStarted)
			{
				StopRun();
                return;
			}
            Start();
		}

		private bool IsScanStarted
		{
			// After FlagRunStopped changes the text to "Stopping...", this returns false, which
			// makes the next timer tick call StopRun.
			get { return buttonStartScan.Text.Contains("Stop Scan"); }
		}

		public override void StopRun()
		{
			// The timer is stopped first so that no tick runs while the end command and the final
			// GetData are in progress.
			_UpdateTimer.Stop();
			_UpdateTimer.Enabled = false;
            // DoEvents lets the "Stopping..." text repaint before the synchronous end_bias_scan
            // call blocks.
            FlagRunStopped();
            try
			{
                _Handel.DoSpecialRun("end_bias_scan", new double[0] /* params */, false /*async*/);
				GetData(); // last bit of data
			}
			catch (HandelException ex)
			{
				OnHandelException(ex);
			}
			finally
			{
				// The button is reset even when end_bias_scan throws, so the page can always start
				// again.
				buttonStartScan.BackColor = Color.Lime;
				buttonStartScan.Text = "Start Scan";
				buttonStartScan.Enabled = true;
			}
        }

        /// <summary>
        /// Changed options are applied to all channels, and the axes are set from them, before
        /// begin_bias_scan is sent. The button is disabled during this sequence and re-enabled in
        /// finally. On a HandelException, StopRun also sends end_bias_scan.
        /// </summary>
        public override void Start()
        {
			buttonStartScan.Enabled = false;
			try
			{
				// Ready...
				ApplyAcquisitionChanges(_acqOptions, true); // If these have changed we want to pick up changes first

				// Configure axes
				UpdateXAxis();
				spcBiasTrace.ClearSpectrum();

				// Go..
				log.Info("Bias scan started");
                // Only when this succeeds does the button switch to "Stop Scan", which makes
                // IsScanStarted true.
                _Handel.DoSpecialRun("begin_bias_scan", new double[0] /* params */, true /*async*/);
				buttonStartScan.BackColor = Color.Red;
				buttonStartScan.Text = "Stop Scan";
				_startRunTime = DateTime.Now;
				_UpdateTimer.Start();
			}
			catch (HandelException ex)
			{
				StopRun();
				OnHandelException(ex);
			}
			finally
			{
				buttonStartScan.Enabled = true;
			}
        }

        private void FlagRunStopped()
        {
            buttonStartScan.Enabled = false;
            buttonStartScan.Text = "Stopping...";
            Application.DoEvents();
        }

        private bool IsScanInProgress()
        {
            try
            {
                // If the check itself fails, the scan is reported as not in progress, and the
                // caller then flags the run as stopped.
                return !_Handel.CheckRunStopped();
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
                return false;
            }
		}

		protected override void UpdateTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped for the length of the handler so ticks cannot overlap. When the
			// run is no longer started, the early return skips the finally, so the timer stays
			// stopped after StopRun.
			_UpdateTimer.Stop();
			if (!IsScanStarted)
			{
				StopRun();
				return;
			}
			try
			{
				if (!_Handel.CanTalk)
					return;

                // When the device reports the run stopped, this tick only changes the button text;
                // the next tick calls StopRun.
                if (!IsScanInProgress())
                    FlagRunStopped();
                else
				    GetData();
			}
            catch(HandelException ex)
            {
                FlagRunStopped();
                OnHandelException(ex);
            }
			finally
			{
				// This also runs after the CanTalk return, so polling continues while the device
				// cannot be reached.
				_UpdateTimer.Start();
			}
		}

		/// <summary>
		/// Puts x = 0 where the step index equals -start / incr. For example, a start of -50 and a
		/// step of 2 place zero at index 25, and each index then adds 2.
		/// </summary>
		private void UpdateXAxis()
		{
			// Configure the x axis for data skew
			var incr = acquisitionInputDacStepSize.AcquisitionValue;
			var start = acquisitionInputStartingOffset.AcquisitionValue;

			// Zero location = 0 - start/increment.
			_UISpectrum.XAxisZero = (0 - start) / incr;
			_UISpectrum.XAxisInc = incr;

		}

		// Set the Y axis conversion factor
		private void UpdateYAxisInc()
		{
			if (!_Handel.CanTalk)
				return;
			try
			{
				// Read STJ's BankXXXADC - ADC conversion factor for these data points - just perturbs ROI readings values now -
                int bank = (_Handel.Channels.ActiveIndex % _Handel.Channels.NumberChanPerModule) / STJ_CHANNELS_PER_BANK;
				var gainParam = String.Format("BANK{0}ADCGAIN", bank); // BANKnADCGAIN
				int conversionGain = _Handel.GetParameter(gainParam);   // DSP dac setting

                // Already set
                if (_cachedBankADC == conversionGain)
                    return;

                _cachedBankADC = conversionGain;

                // Gain is treated in 20·log10 steps around 11. A gain of 11 gives 1 / 2.048 ≈
                // 0.488, and a gain of 31 gives 1 / 20.48 ≈ 0.0488.
                _currentScale = 1/ (2.048 * Math.Pow(10, (conversionGain - 11.0) / 20.0));
				log.Infof("Recalculated Y Axis scale {0} for bank {1}", _currentScale, bank);
			}
			catch (HandelException ex)
			{
				OnHandelException(ex);
			}
		}

		// Update user interface with values
		private void UpdateOptions()
		{
			if (!_Handel.CanTalk)
				return;
			try
			{
                // A failure stops the loop, but the axis calculations below still run with
                // whatever values have been read.
                foreach (var option in _acqOptions)
                    option.UpdateAcquisitionValue(_Handel);
			}
			catch (HandelException ex)
			{
                OnHandelException(ex);
			}

			// Calculations:
			UpdateXAxis();
			UpdateYAxisInc();
		}

		private void UpdateBiasDacSettings()
		{
			if (!_Handel.CanTalk)
				return;
			try
			{
                // Bias DAC
                acquisitionInputStjZero.UpdateAcquisitionValue(_Handel);

                // STJ Zero
                UpdateBiasDacAcqValue(acquisitionInputStjSetZero, _acqDacs, _dacZeroCursor);

                // STJ Bias
                UpdateBiasDacAcqValue(acquisitionInputSetDac, _acqSetDac, _dacCursor);
			}
			catch (HandelException ex)
			{
				OnHandelException(ex);
			}
		}

        /// <summary>
        /// Reads the device value into the input and clears its changed mark, so an Apply does not
        /// resend it. The matching cursor then moves to that value.
        /// </summary>
        private void UpdateBiasDacAcqValue(AcquisitionInput input, AcquisitionControls acqControls, XYCursor cursor)
        {
            input.UpdateAcquisitionValue(_Handel);
            acqControls.UnmarkControl(input); // new value on picked-up DSP value, refresh the marker
            cursor.XPosition = input.AcquisitionValue;
        }

		// Write user interface values to the HDW for the active channel
		private void ApplyAcquisitionChanges(AcquisitionControls acqControls, bool allChannels)
		{
			// With nothing marked changed, ApplyToAll is left untouched.
			if (acqControls.UpdatedAcqControls.Count == 0)
				return;

			// ApplyToAll is restored in finally, so a failing write does not leave the user's
			// setting switched.
			var currentChanSetting = _Handel.ApplyToAll; // Get user's current setting to restore later
			_Handel.ApplyToAll = allChannels;
			try
			{
				// Loop through acquisition values in groupBoxOptions
				foreach (var updAcq in acqControls.UpdatedAcqControls)
					ApplyAcquisitionChanges(updAcq);

				// Clear changed status on all
				acqControls.ClearChanged(true);
				OnAcquisitionChangesApplied(); // Notify dependent controls
			}
			catch (HandelException ex)
			{
				OnHandelException(ex);
			}
			finally
			{
				_Handel.ApplyToAll = currentChanSetting; /* Restore */
			}
		}

		/// <summary>
		/// Inputs with an empty tag are skipped. The value passed by ref may come back altered by
		/// the device, and the finally writes that value back into the input even when the set
		/// throws.
		/// </summary>
		private void ApplyAcquisitionChanges(AcquisitionInput updAcq)
		{
            if (updAcq.AcquisitionTag.Length == 0)
				return;

			var acqValue = updAcq.NewValue;
			try
			{
                _Handel.SetAcquisitionValue(updAcq.AcquisitionTag, ref acqValue, false);
                updAcq.Found = true;
			}
			catch
			{
				throw;
			}
			finally
			{
				// Update
                updAcq.AcquisitionValue = acqValue;
			}
		}

		/// <summary>
		/// Writes the changed bias to the active channel only, then runs set_bias_dac
		/// synchronously. The button text is restored whether or not the call fails.
		/// </summary>
		private void buttonSetStjBias_Click(object sender, EventArgs e)
		{
			var orig = buttonSetStjBias.Text;
			try
			{
				buttonSetStjBias.Text = "Setting...";

				// Update changed fields
				ApplyAcquisitionChanges(_acqSetDac, false);

				// Call the setter DSP routine 
                _Handel.DoSpecialRun("set_bias_dac", new double[0]);
			}
			catch (HandelException ex)
			{
				OnHandelException(ex);
			}
			finally
			{
				buttonSetStjBias.Text = orig;
			}
		}

		#endregion

		#region Event Handling

		// Handles single-value changes
		private void _Handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
		{
            // Calibration parameters:
			if (e.AcquisitionName == "trigger_threshold" ||
                e.AcquisitionName == "preamp_gain" ||
                e.AcquisitionName == "dynamic_range")
			{
				// These three settings can change the bank gain read by UpdateYAxisInc, so the
				// scale is recalculated.
				UpdateYAxisInc();
			}
		}

        /// <summary>
        /// The values index GraphCursors, so DacZero is cursor 0 and SetDac is cursor 1.
        /// </summary>
        enum CursorIndex { DacZero, SetDac, };

        /// <summary>
        /// Dragging a cursor copies its X into the matching input and marks it changed, so the next
        /// Apply or Set button sends it.
        /// </summary>
        void spcBiasTrace_CursorUpdated(object sender, CursorUpdatedEventArgs e)
		{
			// Cursor move -> x entry box update
			switch ((CursorIndex)e.CursorIndex)
			{
				case CursorIndex.DacZero:
					acquisitionInputStjSetZero.AcquisitionValue = e.NewLocation;
					_acqDacs.MarkChanged(acquisitionInputStjSetZero, true); // Flag Apply Changes
                    break;
				case CursorIndex.SetDac:
					acquisitionInputSetDac.AcquisitionValue = e.NewLocation;
					_acqSetDac.MarkChanged(acquisitionInputSetDac, true);
					break;
			}
		}

		// Dac Setter callback
		private void buttonSetStjZero_Click(object sender, EventArgs e)
		{
			var orig = buttonSetStjZero.Text;
			try
			{
				// UI
				buttonSetStjZero.Text = "Setting...";

				// Update changed fields
				ApplyAcquisitionChanges(_acqDacs, false);
                // Clearing the flag makes GetData reread the bias DAC values once the next scan
                // has run for 200 ms; the button is disabled during a scan.
                _dacZeroUpdated = false;
			}
			catch (HandelException ex)
			{
				OnHandelException(ex);
			}
			finally
			{
				buttonSetStjZero.Text = orig;
			}
		}

		#endregion

		#region IGraphPage Members

		/// <summary>
		/// Suffix and description used when this page's data is saved.
		/// </summary>
		public override string FileSuffix { get { return "adc"; } }
        public override string FileDescription { get { return "Bias scan data"; } }

		#endregion

		#region Windows Form Designer generated code

		private IContainer components;
		private GroupBox groupBoxOptions;
		private AcquisitionInput acquisitionInputBiasScanWaitTime;
		private AcquisitionInput acquisitionInputDacStepSize;
		private AcquisitionInput acquisitionInputNumberScanPoints;
		private AcquisitionInput acquisitionInputStartingOffset;
		private Button buttonStartScan;
		private UISpectrum spcBiasTrace;
        private GroupBox groupBoxBiasDac;
        private Button buttonSetStjBias;
        private AcquisitionInput acquisitionInputSetDac;
        private Button buttonSetStjZero;
        private AcquisitionInput acquisitionInputStjZero;
        private AcquisitionInput acquisitionInputStjSetZero;

		/// <summary>
		/// Designer layout. Each AcquisitionTag is the name used by UpdateAcquisitionValue and
		/// SetAcquisitionValue, and by SaveSpectrum as the header key.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBoxOptions = new GroupBox();
            this.acquisitionInputBiasScanWaitTime = new AcquisitionInput();
            this.acquisitionInputDacStepSize = new AcquisitionInput();
            this.acquisitionInputNumberScanPoints = new AcquisitionInput();
            this.acquisitionInputStartingOffset = new AcquisitionInput();
            this.buttonStartScan = new Button();
            this.spcBiasTrace = new UISpectrum();
            this.groupBoxBiasDac = new GroupBox();
            this.acquisitionInputStjZero = new AcquisitionInput();
            this.buttonSetStjBias = new Button();
            this.buttonSetStjZero = new Button();
            this.acquisitionInputSetDac = new AcquisitionInput();
            this.acquisitionInputStjSetZero = new AcquisitionInput();
            this.groupBoxOptions.SuspendLayout();
            this.groupBoxBiasDac.SuspendLayout();
            base.SuspendLayout();
            this.groupBoxOptions.Controls.Add(this.acquisitionInputBiasScanWaitTime);
            this.groupBoxOptions.Controls.Add(this.acquisitionInputDacStepSize);
            this.groupBoxOptions.Controls.Add(this.acquisitionInputNumberScanPoints);
            this.groupBoxOptions.Controls.Add(this.acquisitionInputStartingOffset);
            this.groupBoxOptions.Location = new Point(150, 10);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new Size(210, 115);
            this.groupBoxOptions.TabIndex = 1;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "Options";
            this.acquisitionInputBiasScanWaitTime.AcquisitionFormatString = "{0:g}";
            this.acquisitionInputBiasScanWaitTime.AcquisitionInputLeft = 100;
            this.acquisitionInputBiasScanWaitTime.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputBiasScanWaitTime.AcquisitionInputWidth = 60;
            this.acquisitionInputBiasScanWaitTime.AcquisitionName = "Wait Time";
            this.acquisitionInputBiasScanWaitTime.AcquisitionTag = "bias_scan_wait_time";
            this.acquisitionInputBiasScanWaitTime.AcquisitionUnit = AcquisitionInput.QuaronixUnit.ms;
            this.acquisitionInputBiasScanWaitTime.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.acquisitionInputBiasScanWaitTime.BackColor = Color.Transparent;
            this.acquisitionInputBiasScanWaitTime.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.acquisitionInputBiasScanWaitTime.Location = new Point(14, 0x55);
            this.acquisitionInputBiasScanWaitTime.Margin = new Padding(0);
            this.acquisitionInputBiasScanWaitTime.Name = "acquisitionInputBiasScanWaitTime";
            this.acquisitionInputBiasScanWaitTime.Size = new Size(0xbb, 0x17);
            this.acquisitionInputBiasScanWaitTime.TabIndex = 3;
            this.acquisitionInputBiasScanWaitTime.TextAlign = HorizontalAlignment.Center;
            this.acquisitionInputDacStepSize.AcquisitionFormatString = "{0:0.###}";
            this.acquisitionInputDacStepSize.AcquisitionInputLeft = 100;
            this.acquisitionInputDacStepSize.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputDacStepSize.AcquisitionInputWidth = 60;
            this.acquisitionInputDacStepSize.AcquisitionName = "DAC Stepsize";
            this.acquisitionInputDacStepSize.AcquisitionTag = "bias_scan_step_size";
            this.acquisitionInputDacStepSize.AcquisitionUnit = AcquisitionInput.QuaronixUnit.KeV;
            this.acquisitionInputDacStepSize.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.acquisitionInputDacStepSize.BackColor = Color.Transparent;
            this.acquisitionInputDacStepSize.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.acquisitionInputDacStepSize.Location = new Point(14, 0x27);
            this.acquisitionInputDacStepSize.Margin = new Padding(0);
            this.acquisitionInputDacStepSize.Name = "acquisitionInputDacStepSize";
            this.acquisitionInputDacStepSize.Size = new Size(0xbb, 0x17);
            this.acquisitionInputDacStepSize.TabIndex = 1;
            this.acquisitionInputDacStepSize.TextAlign = HorizontalAlignment.Center;
            this.acquisitionInputNumberScanPoints.AcquisitionFormatString = "{0:g}";
            this.acquisitionInputNumberScanPoints.AcquisitionInputLeft = 100;
            this.acquisitionInputNumberScanPoints.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputNumberScanPoints.AcquisitionInputWidth = 60;
            this.acquisitionInputNumberScanPoints.AcquisitionName = "Scan Points";
            this.acquisitionInputNumberScanPoints.AcquisitionTag = "bias_scan_steps";
            this.acquisitionInputNumberScanPoints.AcquisitionUnit = AcquisitionInput.QuaronixUnit.None;
            this.acquisitionInputNumberScanPoints.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.acquisitionInputNumberScanPoints.BackColor = Color.Transparent;
            this.acquisitionInputNumberScanPoints.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.acquisitionInputNumberScanPoints.Location = new Point(14, 0x3e);
            this.acquisitionInputNumberScanPoints.Margin = new Padding(0);
            this.acquisitionInputNumberScanPoints.Name = "acquisitionInputNumberScanPoints";
            this.acquisitionInputNumberScanPoints.Size = new Size(0xbb, 0x17);
            this.acquisitionInputNumberScanPoints.TabIndex = 2;
            this.acquisitionInputNumberScanPoints.TextAlign = HorizontalAlignment.Center;
            this.acquisitionInputStartingOffset.AcquisitionFormatString = "{0:0.###}";
            this.acquisitionInputStartingOffset.AcquisitionInputLeft = 100;
            this.acquisitionInputStartingOffset.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputStartingOffset.AcquisitionInputWidth = 60;
            this.acquisitionInputStartingOffset.AcquisitionName = "Starting Offset";
            this.acquisitionInputStartingOffset.AcquisitionTag = "bias_scan_start_offset";
            this.acquisitionInputStartingOffset.AcquisitionUnit = AcquisitionInput.QuaronixUnit.KeV;
            this.acquisitionInputStartingOffset.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.acquisitionInputStartingOffset.BackColor = Color.Transparent;
            this.acquisitionInputStartingOffset.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.acquisitionInputStartingOffset.Location = new Point(14, 0x10);
            this.acquisitionInputStartingOffset.Margin = new Padding(0);
            this.acquisitionInputStartingOffset.Name = "acquisitionInputStartingOffset";
            this.acquisitionInputStartingOffset.Size = new Size(0xbb, 0x17);
            this.acquisitionInputStartingOffset.TabIndex = 0;
            this.acquisitionInputStartingOffset.TextAlign = HorizontalAlignment.Center;
            this.buttonStartScan.BackColor = Color.Lime;
            this.buttonStartScan.Location = new Point(9, 13);
            this.buttonStartScan.Name = "buttonStartScan";
            this.buttonStartScan.Size = new Size(70, 0x20);
            this.buttonStartScan.TabIndex = 0;
            this.buttonStartScan.Text = "Start Scan";
            this.buttonStartScan.UseVisualStyleBackColor = false;
            this.buttonStartScan.Click += new EventHandler(this.cmdStartScan_Click);
            this.spcBiasTrace.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.spcBiasTrace.BackColor = Color.Transparent;
            this.spcBiasTrace.ChannelColors = new Color[] {Color.Lime};
            this.spcBiasTrace.DisableHelpText = false;
            this.spcBiasTrace.EnableROIs = false;
            this.spcBiasTrace.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.spcBiasTrace.HideOptionsToolbar = false;
            this.spcBiasTrace.Location = new Point(4, 0x83);
            this.spcBiasTrace.Name = "spcBiasTrace";
            this.spcBiasTrace.NumberChannels = 1;
            this.spcBiasTrace.ShowLegend = false;
            this.spcBiasTrace.Size = new Size(0x2eb, 0x1f3);
            this.spcBiasTrace.TabIndex = 14;
            this.spcBiasTrace.UseReferenceAxis = false;
            this.spcBiasTrace.XAxisLabelFormat = "F0";
            this.spcBiasTrace.XCaption = "Offset DAC Setting (uV)";
            this.spcBiasTrace.YAxisLabelFormat = "g3";
            this.spcBiasTrace.YCaption = "STJ Current (nA)";
            this.groupBoxBiasDac.Controls.Add(this.acquisitionInputStjZero);
            this.groupBoxBiasDac.Controls.Add(this.buttonSetStjBias);
            this.groupBoxBiasDac.Controls.Add(this.buttonSetStjZero);
            this.groupBoxBiasDac.Controls.Add(this.acquisitionInputSetDac);
            this.groupBoxBiasDac.Controls.Add(this.acquisitionInputStjSetZero);
            this.groupBoxBiasDac.Location = new Point(0x17d, 10);
            this.groupBoxBiasDac.Name = "groupBoxBiasDac";
            this.groupBoxBiasDac.Size = new Size(0x113, 0x73);
            this.groupBoxBiasDac.TabIndex = 2;
            this.groupBoxBiasDac.TabStop = false;
            this.groupBoxBiasDac.Text = "Bias DAC";
            this.acquisitionInputStjZero.AcquisitionFormatString = "{0:0.###}";
            this.acquisitionInputStjZero.AcquisitionInputLeft = 70;
            this.acquisitionInputStjZero.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.TextboxReadOnly;
            this.acquisitionInputStjZero.AcquisitionInputWidth = 60;
            this.acquisitionInputStjZero.AcquisitionName = "STJ Zero Adjust";
            this.acquisitionInputStjZero.AcquisitionTag = "bias_dac_zero";
            this.acquisitionInputStjZero.AcquisitionUnit = AcquisitionInput.QuaronixUnit.KeV;
            this.acquisitionInputStjZero.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.acquisitionInputStjZero.BackColor = Color.Transparent;
            this.acquisitionInputStjZero.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.acquisitionInputStjZero.Location = new Point(13, 0x36);
            this.acquisitionInputStjZero.Margin = new Padding(0);
            this.acquisitionInputStjZero.Name = "acquisitionInputStjZero";
            this.acquisitionInputStjZero.Size = new Size(0xa6, 0x17);
            this.acquisitionInputStjZero.TabIndex = 4;
            this.acquisitionInputStjZero.TextAlign = HorizontalAlignment.Center;
            this.buttonSetStjBias.FlatStyle = FlatStyle.System;
            this.buttonSetStjBias.Location = new Point(0xb6, 0x4d);
            this.buttonSetStjBias.Name = "buttonSetStjBias";
            this.buttonSetStjBias.Size = new Size(70, 0x20);
            this.buttonSetStjBias.TabIndex = 3;
            this.buttonSetStjBias.Text = "Set STJ Bias";
            this.buttonSetStjBias.UseVisualStyleBackColor = true;
            this.buttonSetStjBias.Click += new EventHandler(this.buttonSetStjBias_Click);
            this.buttonSetStjZero.FlatStyle = FlatStyle.System;
            this.buttonSetStjZero.Location = new Point(0xb6, 30);
            this.buttonSetStjZero.Name = "buttonSetStjZero";
            this.buttonSetStjZero.Size = new Size(70, 0x20);
            this.buttonSetStjZero.TabIndex = 1;
            this.buttonSetStjZero.Text = "Set STJ Zero";
            this.buttonSetStjZero.UseVisualStyleBackColor = true;
            this.buttonSetStjZero.Click += new EventHandler(this.buttonSetStjZero_Click);
            this.acquisitionInputSetDac.AcquisitionFormatString = "{0:0.###}";
            this.acquisitionInputSetDac.AcquisitionInputLeft = 70;
            this.acquisitionInputSetDac.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputSetDac.AcquisitionInputWidth = 60;
            this.acquisitionInputSetDac.AcquisitionName = "STJ Bias";
            this.acquisitionInputSetDac.AcquisitionTag = "bias_set_dac";
            this.acquisitionInputSetDac.AcquisitionUnit = AcquisitionInput.QuaronixUnit.KeV;
            this.acquisitionInputSetDac.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.acquisitionInputSetDac.BackColor = Color.Transparent;
            this.acquisitionInputSetDac.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.acquisitionInputSetDac.Location = new Point(13, 0x54);
            this.acquisitionInputSetDac.Margin = new Padding(0);
            this.acquisitionInputSetDac.Name = "acquisitionInputSetDac";
            this.acquisitionInputSetDac.Size = new Size(0xa6, 0x17);
            this.acquisitionInputSetDac.TabIndex = 2;
            this.acquisitionInputSetDac.TextAlign = HorizontalAlignment.Center;
            this.acquisitionInputStjSetZero.AcquisitionFormatString = "{0:0.###}";
            this.acquisitionInputStjSetZero.AcquisitionInputLeft = 70;
            this.acquisitionInputStjSetZero.AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputStjSetZero.AcquisitionInputWidth = 60;
            this.acquisitionInputStjSetZero.AcquisitionName = "Zero Adjust";
            this.acquisitionInputStjSetZero.AcquisitionTag = "bias_dac_set_zero";
            this.acquisitionInputStjSetZero.AcquisitionUnit = AcquisitionInput.QuaronixUnit.KeV;
            this.acquisitionInputStjSetZero.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.acquisitionInputStjSetZero.BackColor = Color.Transparent;
            this.acquisitionInputStjSetZero.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.acquisitionInputStjSetZero.Location = new Point(13, 0x18);
            this.acquisitionInputStjSetZero.Margin = new Padding(0);
            this.acquisitionInputStjSetZero.Name = "acquisitionInputStjSetZero";
            this.acquisitionInputStjSetZero.Size = new Size(0xa6, 0x17);
            this.acquisitionInputStjSetZero.TabIndex = 0;
            this.acquisitionInputStjSetZero.TextAlign = HorizontalAlignment.Center;
            this.BackColor = SystemColors.Control;
            base.Controls.Add(this.groupBoxBiasDac);
            base.Controls.Add(this.groupBoxOptions);
            base.Controls.Add(this.buttonStartScan);
            base.Controls.Add(this.spcBiasTrace);
            this.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Name = "PageStjBiasScan";
            base.Size = new Size(0x2f2, 640);
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxBiasDac.ResumeLayout(false);
            base.ResumeLayout(false);
        }

		#endregion				
	}
}
