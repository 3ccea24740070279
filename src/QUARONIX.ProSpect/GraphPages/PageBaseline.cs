using System;
using System.Windows.Forms;

using QUARONIX.UI;
using QUARONIX.Components;
using QUARONIX.CurveFitting;

namespace QUARONIX.ProSpect.GraphPages
{
	/// <summary>
	/// UserControl implementing Baseline tab
	/// </summary>
	public partial class PageBaseline : GraphPage
	{

		/// <summary>
		/// To compute the results from data
		/// </summary>
		Fitter _fitter;


		/// <summary>
		/// Constructor of PageBaseline
		/// </summary>
		public PageBaseline(HandelWrap handelWrapRef) : base(handelWrapRef)
		{
			InitializeComponent();

			InitSpectrum();

			_fitter = new Fitter();
		}


		/// <summary>
		/// Dispose the user control
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && components != null)
            {
                components.Dispose();
			}

            if (disposing && spcBaseline != null)
			{
                // Unhooks the handler added in InitSpectrum so the spectrum does not keep a
                // reference to this disposed page.
                spcBaseline.DataCleared -= new EventHandler(_SpectrumBaseline_DataCleared);
			}
				
			base.Dispose(disposing);
		}


		/// <summary>
		/// Initialize the member of type UISpectrum in derived pages
		/// </summary>
		protected override void InitSpectrum()
		{
			_UISpectrum = spcBaseline;

			// Provide slot for SpectrumCleared event
			spcBaseline.DataCleared += new EventHandler(_SpectrumBaseline_DataCleared);

			_SpectrumType = QuaronixSpectrumType.Baseline;

			BinWidthScaleFactor = 1.0;
		}


		/// <summary>
		/// Event handler for any spectrum cleared event
		/// </summary>
		/// <param name="sender">Object raising the SpectrumCleared event</param>
		/// <param name="e">An argument with the event</param>
		private void _SpectrumBaseline_DataCleared(object sender, EventArgs e)
		{
			lblBaselineMean.Text = null;
			lblBaselineFWHM.Text = null;
		}


		/// <summary>
		/// Initialize the list of controls belonging to page
		/// </summary>
		protected override void InitControlDisableList()
		{
			_ControlsDisableOnDisconnect.Add(cmdGetBaseline);
			_ControlsDisableOnDisconnect.Add(groupBoxBaselineType);

			// Disable while the operation is running
			_ControlsDisableOnRunning.Add(cmdGetBaseline);
			_ControlsDisableOnRunning.Add(groupBoxBaselineType);
		}


		/// <summary>
		/// Update the spectrum properties related to Baseline Options
		/// </summary>
		private void UpdateBaselineOption(bool getBaselineHistory, double xAxisInc, double xAxisZero)
		{
			spcBaseline.XAxisInc = xAxisInc;
			spcBaseline.XAxisZero = xAxisZero;

			// Change the spectrum parameters only if it requires
			if (getBaselineHistory == !grpBaselineStat.Visible)
				return;

			grpBaselineStat.Visible = !getBaselineHistory;

			if (getBaselineHistory)
			{
				spcBaseline.XCaption = "Time (ms)";
				spcBaseline.YCaption = "Baseline (ADC Counts)";
			}
			else
			{
				spcBaseline.XCaption = "Baseline Energy (eV)";
				spcBaseline.YCaption = "Counts";
			}
		}


		private void cmdGetBaseline_Click(object sender, EventArgs e)
		{
			GetData();
		}


		private void radioButtonHistogram_Click(object sender, EventArgs e)
		{
			// The radio buttons fetch only when the button is enabled, so switching mode while
			// disconnected or busy does not start a read.
			if (cmdGetBaseline.Enabled)
				GetData();
		}


		private void radioButtonHistory_Click(object sender, EventArgs e)
		{
			if (cmdGetBaseline.Enabled)
				GetData();
		}

		/// <summary>
		/// Update the spectrum properties related to Baseline Statistic
		/// </summary>
		private void UpdateBaselineStat(uint[] baselineData, double xAxisInc, double xAxisZero)
		{
			uint dataLength = (uint)baselineData.Length;

			double[] dataBuffer = new double[dataLength];
			Array.Copy(baselineData, dataBuffer, dataLength);

			try
			{
				// An empty buffer makes dataLength - 1 wrap to uint.MaxValue, so the fit receives
				// an out-of-range end index.
				FitResults results = _fitter.ComputeWithBackground(dataBuffer, 0, dataLength - 1);

				// Peak position is in bins; subtracting xAxisZero and scaling by xAxisInc gives
				// eV. Position 520 with zero 512 and 2.5 eV per bin shows 20 eV.
				lblBaselineMean.AcquisitionValue = (results.SubtractedPeak.Position - xAxisZero) * xAxisInc;
				// Width is a difference of positions, so it is scaled but not shifted.
				lblBaselineFWHM.AcquisitionValue = results.SubtractedPeak.Resolution * xAxisInc;
			}
			catch (FitterException)
			{
				// A failed fit shows a dash instead of leaving the previous run's numbers on
				// screen.
				lblBaselineMean.Text = "-";
				lblBaselineFWHM.Text = "-";
			}
		}


		/// <summary>
		/// Initialize the UI elements that are dependent on Handel
		/// </summary>
		protected override void InitHandelDependentUI()
		{
			bool baselineHistorySupported = _Handel.Board.SupportsBaselineHistory;

			groupBoxBaselineType.Visible = baselineHistorySupported;
			if (!baselineHistorySupported)
				radioButtonHistogram.Checked = true;
		}


		/// <summary>
		/// Get data for this page
		/// </summary>
		protected override void GetData()
		{
			if (!cmdGetBaseline.Enabled || !_Handel.Ready)
				return;

			string currentCaption = cmdGetBaseline.Text;				// Save the current name of the button
			// The "Getting" caption marks a fetch in progress; a re-entrant click or radio event
			// returns here instead of starting a second read.
			if (currentCaption.Contains("Getting"))   				// Return if already collecting the data
				return;

			try
			{
				cmdGetBaseline.Text = "Getting...";    	// Show the operation is in progress
				cmdGetBaseline.Enabled = false;

				// We use 1 as the default bin width scale because the histogram is shown in channel number
				double xAxisInc = 1.0;
				double xAxisZero = 0.0;


				// Show Baseline Activity or Histogram.
				if (radioButtonHistogram.Checked)
				{
					uint[] dataBuffer = new uint[0];
					_Handel.GetBaselineHistogram(ref dataBuffer);

					double? _XAxisInc = _Handel.GetBaselineXAxisInc();
					// Without a hardware increment, the spectrum's current increment is kept.
					xAxisInc = _XAxisInc.HasValue ? _XAxisInc.Value : _UISpectrum.XAxisInc;
					// The histogram is treated as centred on its middle bin, so bin index minus
					// half the length gives a signed offset; a 1024-bin histogram puts zero at
					// 512.
					xAxisZero = dataBuffer.Length / 2.0;

					UpdateBaselineStat(dataBuffer, xAxisInc, xAxisZero);
					UpdateBaselineOption(radioButtonHistory.Checked, xAxisInc, xAxisZero);

					spcBaseline.SetSpectrum(dataBuffer);
				}
				else
				{
					Int32[] dataBuffer = new Int32[0];
					// History mode leaves xAxisZero at 0 and takes the time increment from the
					// hardware call.
					_Handel.GetBaselineHistory(ref xAxisInc, ref dataBuffer);

					UpdateBaselineOption(radioButtonHistory.Checked, xAxisInc, xAxisZero);

					// Normal spectrum accepts double array
					double[] data = new double[dataBuffer.Length];
					dataBuffer.CopyTo(data, 0);

					spcBaseline.SetSpectrum(data);
				}
			}
			catch (HandelException excep)
			{
				OnHandelException(excep);
			}
			finally
			{
				// The finally block restores the caption and re-enables the button even after a
				// HandelException, otherwise the page would stay locked.
				cmdGetBaseline.Text = currentCaption;	// Restore button caption
				cmdGetBaseline.Enabled = true;
			}
		}


		#region Properties

		/// <summary>
		/// Get the spectrum object housed in this class
		/// </summary>
		public override UISpectrum Spectrum
		{
			get { return spcBaseline; }
		}


		/// <summary>
		/// Gets the suffix used in output file name for the page
		/// </summary>
		public override string FileSuffix
		{
			get { return "bhm"; }
		}


		/// <summary>
		/// Gets the description of the data used for File Save dialogs.
		/// </summary>
		public override string FileDescription
		{
			get { return "Baseline data"; }
		}

		#endregion
	}
}
