/*
 * Base page for a spectrum graph that subclasses fill in through the virtual GetData,
 * InitSpectrum, Start, StopRun and timer-tick hooks. Channel updates from the handle wrapper lead
 * to GetData. The spectrum control held in _UISpectrum is assigned by subclasses, and its save
 * request is passed on as this page's RequestSaveSpectrum. Dispose detaches the handlers the page
 * attached.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

using QUARONIX.Components;
using QUARONIX.CurveFitting;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.GraphPages
{
	public class GraphPage: Page
	{
		protected QUARONIX.UI.UISpectrum _UISpectrum;
		protected QuaronixSpectrumType _SpectrumType;
		protected System.Windows.Forms.Timer _UpdateTimer;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		protected double BinWidth { get; set; } = 1.0;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		protected double BinWidthScaleFactor { get; set; } = 1000.0;
		private static readonly ILog log = Log.GetLogger(typeof(GraphPage));

		public event EventHandler RequestSaveSpectrum;
		public event EventHandler RequestStartRun;

		public GraphPage(QUARONIX.Components.HandelWrap handelWrapRef) 
			: base(handelWrapRef) 
		{
			// The spectrum control is hooked only at Load, so a subclass must have assigned
			// _UISpectrum by then.
			Load += GraphPage_Load;
			InitTimer();

			// A new spectrum arrived
			handelWrapRef.Channels.ChannelUpdated += _Handel_ChannelUpdated;
		}

		private void GraphPage_Load(object sender, EventArgs e) =>
			_UISpectrum.RequestSaveSpectrum += _UISpectrum_RequestSaveSpectrum;

		private void InitTimer() 
		{
			// Ticks every 100 ms once started; nothing here starts it, and TimerInterval can
			// change the rate.
			_UpdateTimer = new Timer() { Interval = 100 };
			_UpdateTimer.Tick += UpdateTimer_Tick;
		}

		protected override void Dispose(bool disposing) 
		{
			// Unsubscribing from the wrapper's event keeps it from calling back into a disposed
			// page.
			if (disposing && _Handel != null)
				_Handel.Channels.ChannelUpdated -= _Handel_ChannelUpdated;

			if (disposing && _UISpectrum != null)
			{
				_UISpectrum.RequestSaveSpectrum -= _UISpectrum_RequestSaveSpectrum;
				_UISpectrum.Dispose();
			}

			if (disposing && _UpdateTimer != null)
				_UpdateTimer.Tick -= UpdateTimer_Tick;

			base.Dispose(disposing);
		}

		protected virtual void InitSpectrum() { }

		protected virtual void _Handel_ChannelUpdated(object sender, EventArgs e)
		{
			// Data is fetched only when the wrapper is ready and the containing control is shown.
			if (_Handel.Ready && Parent.Visible)
				GetData();
		}

		protected void _UISpectrum_RequestSaveSpectrum(object sender, EventArgs e) =>
			RequestSaveSpectrum?.Invoke(this, new EventArgs());

		protected virtual void GetData() { } 

		public virtual void Start() { }

		public virtual void StopRun() { }

		public virtual string FileSuffix => _SpectrumType.ToString();

		public virtual string FileDescription => _SpectrumType.ToString();

		public virtual QUARONIX.UI.UISpectrum Spectrum => _UISpectrum;

		/// <summary>
		/// Timer interval in milliseconds. Used to set the update rate of Handel's
		/// 'get run data' call.
		/// </summary>
		public int TimerInterval 
		{
			get => _UpdateTimer.Interval; 
			set { _UpdateTimer.Interval = value; }
		}

		public override void InitializeAfterConnection() 
		{
			_UISpectrum?.ClearSpectrum();
			InitHandelDependentUI();
			EnableControls();
		}

		protected virtual void UpdateTimer_Tick(object sender, EventArgs e) {}

		public QuaronixSpectrumType SpectrumType => _SpectrumType; 

		public virtual void OpenSpectrum(string fileName) 
		{
			// An empty name is ignored and nothing is logged.
			if (fileName.Length > 0) 
			{
				_UISpectrum.OpenSpectrum(fileName);
				log.Infof("Opened data from {0}", fileName); 
			}
		}

		public virtual void SaveSpectrum(StringBuilder header, string fileName) 
		{
			if (fileName.Length== 0)
				return;

			_UISpectrum.SaveSpectrum(fileName, header);
			log.Infof("Saved data to {0}", fileName);
		}

		protected bool OnRequestStartRun() 
		{
			// Returns false when no one listens, so the caller knows no run was requested.
			if (RequestStartRun == null)
				return false;

			RequestStartRun(this, new EventArgs());
			return true;
		}

		/// <summary>
		///	Set the width of a bin.
		/// </summary>
		/// <param name="binWidth">New bin width in ns</param>
		public virtual void SetBinWidth(double binWidth) 
		{
			// Zero or negative widths are ignored, and an unchanged width does not touch the axis;
			// for example, 250 ns gives 250 / 1000 = 0.25 as the axis increment.
			if ((binWidth > 0) && (BinWidth != binWidth / BinWidthScaleFactor))
			{ 
				BinWidth = binWidth / BinWidthScaleFactor;
				_UISpectrum.XAxisInc = BinWidth;
			}
		}
	}
}
