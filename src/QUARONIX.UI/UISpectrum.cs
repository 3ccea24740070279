using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace QUARONIX.UI
{
    /// <summary>
    /// The spectrum view of the graph pages: one spectrum per channel in its own colour with a
    /// legend, an optional reference spectrum (on its own right-hand axis if asked), ROI plots and
    /// the two ROI cursors, free graph cursors, and an options toolbar (save, clear, log scale).
    /// Values along X are bins scaled as (bin - XAxisZero) * XAxisInc.
    /// </summary>
    public class UISpectrum : UserControl
    {
        public enum QuaronixAxisScaleMode
        {
            /// <summary>The range follows the data, rounded to whole divisions.</summary>
            Auto,
            /// <summary>The range is exactly the span of the data.</summary>
            Fixed,
            /// <summary>The range stays where SetXAxisRange puts it.</summary>
            Manual,
            /// <summary>Decades around the positive data.</summary>
            Logarithmic,
        }

        private const int GRAPH_CURSORS = 2;
        private static readonly Color[] DefaultColors =
            { Color.Lime, Color.Red, Color.Cyan, Color.Yellow, Color.Magenta, Color.Orange, Color.DodgerBlue, Color.White };

        public event EventHandler DataCleared;
        public event EventHandler RequestSaveSpectrum;
        public event EventHandler<CursorUpdatedEventArgs> CursorUpdated;
        public event EventHandler<RoiUpdateEventArgs> NeedAddRoi;
        public event EventHandler<RoiUpdateEventArgs> ROIUpdated;
        public event EventHandler<RoiUpdateEventArgs> ROIAutoEstimated;

        private readonly WaveformGraph _graph = new WaveformGraph();
        private readonly QuaronixAxis _xAxis = new QuaronixAxis(new XAxis());
        private readonly QuaronixAxis _yAxis = new QuaronixAxis(new YAxis());
        private readonly YAxis _referenceAxis = new YAxis { Position = YAxisPosition.Right };
        private readonly List<Spectrum> _spectra = new List<Spectrum>();
        private readonly List<string> _legendNames = new List<string>();
        private readonly Spectrum _reference;
        private readonly XYCursor _roiLower = new XYCursor();
        private readonly XYCursor _roiUpper = new XYCursor();
        private readonly XYCursor[] _graphCursors = new XYCursor[GRAPH_CURSORS];
        private readonly Dictionary<ToolStripItem, string> _menuTexts = new Dictionary<ToolStripItem, string>();
        private readonly ToolStrip _toolbar = new ToolStrip();
        private readonly ToolStripButton _logButton = new ToolStripButton("Log scale") { CheckOnClick = true };
        private readonly FlowLayoutPanel _legend = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Visible = false };
        private readonly ToolTip _help = new ToolTip();
        private Color[] _channelColors = { DefaultColors[0] };
        private double _xAxisInc = 1.0;
        private double _xAxisZero;
        private bool _enableROIs = true;
        private bool _roiCursorLocked;
        private bool _useReferenceAxis;
        private bool _barChartMode;
        private bool _scopeMode;
        private bool _isBusy;

        public UISpectrum()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            _graph.BackColor = SystemColors.Control;
            _graph.Dock = DockStyle.Fill;
            _graph.XAxes.Add((XAxis)_xAxis.Axis);
            _graph.YAxes.Add((YAxis)_yAxis.Axis);
            _reference = new Spectrum(AddPlot(Color.Gray));
            NumberChannels = 1;
            XAxisScaleMode = QuaronixAxisScaleMode.Auto;
            YAxisScaleMode = QuaronixAxisScaleMode.Auto;

            foreach (XYCursor roiCursor in new[] { _roiLower, _roiUpper })
            {
                roiCursor.Visible = false;
                roiCursor.AfterMove += RoiCursor_AfterMove;
                _graph.Cursors.Add(roiCursor);
            }
            for (int n = 0; n < GRAPH_CURSORS; n++)
            {
                _graphCursors[n] = new XYCursor { Visible = false, LabelVisible = true, Color = Color.Yellow };
                _graphCursors[n].AfterMove += GraphCursor_AfterMove;
                _graph.Cursors.Add(_graphCursors[n]);
            }
            _graph.MouseDown += (sender, e) => _isBusy = true;
            _graph.MouseUp += (sender, e) => _isBusy = false;
            _graph.MouseDoubleClick += Graph_MouseDoubleClick;

            _toolbar.Items.Add("Save", null, (sender, e) => { if (RequestSaveSpectrum != null) RequestSaveSpectrum(this, EventArgs.Empty); });
            _toolbar.Items.Add("Clear", null, (sender, e) => ClearSpectrum());
            _toolbar.Items.Add(_logButton);
            _logButton.Click += (sender, e) => YAxisScaleMode = _logButton.Checked ? QuaronixAxisScaleMode.Logarithmic : QuaronixAxisScaleMode.Auto;

            Controls.Add(_graph);
            Controls.Add(_legend);
            Controls.Add(_toolbar);
            UpdateHelpText();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _help.Dispose();
            base.Dispose(disposing);
        }

        #region Channels, colours and legend
        /// <summary>
        /// Colour of a channel's spectrum wherever channels are listed; the palette repeats.
        /// </summary>
        public static Color GetColor(int chan)
        {
            return DefaultColors[chan % DefaultColors.Length];
        }

        /// <summary>
        /// Colours of the first channels; channels past the array take GetColor.
        /// </summary>
        public Color[] ChannelColors
        {
            get { return _channelColors; }
            set
            {
                _channelColors = value;
                for (int n = 0; n < _spectra.Count; n++) ColorPlot(_spectra[n].Plot, ChannelColor(n));
                UpdateLegend();
            }
        }

        /// <summary>
        /// Number of channel spectra shown; channel 0 is the main spectrum.
        /// </summary>
        public int NumberChannels
        {
            get { return _spectra.Count; }
            set
            {
                while (_spectra.Count > Math.Max(1, value))
                {
                    _graph.Plots.Remove(_spectra[_spectra.Count - 1].Plot);
                    _spectra.RemoveAt(_spectra.Count - 1);
                }
                while (_spectra.Count < value)
                {
                    _spectra.Add(new Spectrum(AddPlot(ChannelColor(_spectra.Count))));
                }
                UpdateLegend();
            }
        }

        public bool ShowLegend
        {
            get { return _legend.Visible; }
            set { _legend.Visible = value; }
        }

        public void SetLegendItem(int channel, string text)
        {
            while (_legendNames.Count <= channel) _legendNames.Add(null);
            _legendNames[channel] = text;
            UpdateLegend();
        }

        private Color ChannelColor(int channel)
        {
            return channel < _channelColors.Length ? _channelColors[channel] : GetColor(channel);
        }

        private void UpdateLegend()
        {
            _legend.Controls.Clear();
            for (int n = 0; n < _spectra.Count; n++)
            {
                string name = n < _legendNames.Count && _legendNames[n] != null ? _legendNames[n] : "Channel " + n;
                _legend.Controls.Add(new Label { Text = "\u25A0 " + name, ForeColor = ChannelColor(n), BackColor = Color.Black, AutoSize = true });
            }
        }
        #endregion

        #region Axes
        public string XCaption
        {
            get { return _xAxis.Axis.Caption; }
            set { _xAxis.Axis.Caption = value; }
        }

        public string YCaption
        {
            get { return _yAxis.Axis.Caption; }
            set { _yAxis.Axis.Caption = value; }
        }

        public string XAxisLabelFormat
        {
            get { return _xAxis.Axis.MajorDivisions.LabelFormat.Format; }
            set { _xAxis.Axis.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, value); }
        }

        public string YAxisLabelFormat
        {
            get { return _yAxis.Axis.MajorDivisions.LabelFormat.Format; }
            set
            {
                _yAxis.Axis.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, value);
                _referenceAxis.MajorDivisions.LabelFormat = _yAxis.Axis.MajorDivisions.LabelFormat;
            }
        }

        /// <summary>
        /// Width of a bin in X units.
        /// </summary>
        public double XAxisInc
        {
            get { return _xAxisInc; }
            set
            {
                _xAxisInc = value;
                RedrawSpectra();
            }
        }

        /// <summary>
        /// Bin at which X is zero.
        /// </summary>
        public double XAxisZero
        {
            get { return _xAxisZero; }
            set
            {
                _xAxisZero = value;
                RedrawSpectra();
            }
        }

        public QuaronixAxisScaleMode XAxisScaleMode
        {
            get { return _xAxis.ScaleMode; }
            set { ApplyScaleMode(_xAxis, value); }
        }

        public QuaronixAxisScaleMode YAxisScaleMode
        {
            get { return _yAxis.ScaleMode; }
            set
            {
                ApplyScaleMode(_yAxis, value);
                _logButton.Checked = value == QuaronixAxisScaleMode.Logarithmic;
            }
        }

        public void SetXAxisRange(double min, double max)
        {
            _xAxis.Axis.Range = new Range(min, max);
        }

        /// <summary>
        /// Puts the reference spectrum on its own axis at the right instead of the Y axis.
        /// </summary>
        public bool UseReferenceAxis
        {
            get { return _useReferenceAxis; }
            set
            {
                _useReferenceAxis = value;
                _graph.YAxes.Remove(_referenceAxis);
                if (value) _graph.YAxes.Add(_referenceAxis);
                _reference.Plot.YAxis = value ? _referenceAxis : (YAxis)_yAxis.Axis;
            }
        }

        private void ApplyScaleMode(QuaronixAxis axis, QuaronixAxisScaleMode mode)
        {
            axis.ScaleMode = mode;
            axis.Axis.ScaleType = mode == QuaronixAxisScaleMode.Logarithmic ? ScaleType.Logarithmic : ScaleType.Linear;
            if (mode != QuaronixAxisScaleMode.Manual)
                axis.Axis.Mode = mode == QuaronixAxisScaleMode.Fixed ? AxisMode.AutoScaleExact : AxisMode.AutoScaleLoose;
        }
        #endregion

        #region Display modes and help
        /// <summary>
        /// A scope shows traces: no ROIs are picked on it and its Y axis spans the trace exactly.
        /// </summary>
        public bool ScopeMode
        {
            get { return _scopeMode; }
            set
            {
                _scopeMode = value;
                XAxisScaleMode = value ? QuaronixAxisScaleMode.Fixed : QuaronixAxisScaleMode.Auto;
                YAxisScaleMode = value ? QuaronixAxisScaleMode.Fixed : QuaronixAxisScaleMode.Auto;
                UpdateHelpText();
            }
        }

        /// <summary>
        /// Draws each channel as bars filled down to zero.
        /// </summary>
        public bool BarChartMode
        {
            get { return _barChartMode; }
            set
            {
                _barChartMode = value;
                for (int n = 0; n < _spectra.Count; n++) ColorPlot(_spectra[n].Plot, ChannelColor(n));
            }
        }

        public bool EnableROIs
        {
            get { return _enableROIs; }
            set
            {
                _enableROIs = value;
                if (!value) ROICursorDeActivate();
                UpdateHelpText();
            }
        }

        public bool HideOptionsToolbar
        {
            get { return !_toolbar.Visible; }
            set { _toolbar.Visible = !value; }
        }

        public bool DisableHelpText
        {
            get { return !_help.Active; }
            set { _help.Active = !value; }
        }

        private void UpdateHelpText()
        {
            _help.SetToolTip(_graph, _enableROIs && !ScopeMode
                ? "Double-click a peak to set the current ROI around it, Ctrl+double-click to add an ROI there; drag the ROI cursors to move its bounds."
                : "Drag a cursor to move it; right-click for the cursor menu.");
        }
        #endregion

        #region Data
        /// <summary>
        /// Real time of the shown data, used for rates.
        /// </summary>
        public double RealTime { get; set; }

        /// <summary>
        /// True while the mouse is pressed on the graph, e.g. dragging a cursor.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
        }

        public Spectrum MainSpectrum
        {
            get { return _spectra[0]; }
        }

        public int HistogramBins
        {
            get { return MainSpectrum.Length; }
        }

        public void SetSpectrum(uint[] spectrumArray, int channel = 0)
        {
            if (_spectra[channel].SetData(spectrumArray)) PlotSpectrum(_spectra[channel]);
        }

        public void SetSpectrum(double[] spectrumArray, int channel = 0)
        {
            if (_spectra[channel].SetData(spectrumArray)) PlotSpectrum(_spectra[channel]);
        }

        public void SetReference(double[] referenceArray)
        {
            if (_reference.SetData(referenceArray)) PlotSpectrum(_reference);
        }

        /// <summary>
        /// Clears every spectrum and the reference, and tells the subscribers.
        /// </summary>
        public void ClearSpectrum()
        {
            foreach (Spectrum spectrum in _spectra) spectrum.ClearData();
            _reference.ClearData();
            OnDataCleared();
        }

        /// <summary>
        /// Clears the main spectrum only, and tells the subscribers.
        /// </summary>
        public void RemoveMainSpectrum()
        {
            MainSpectrum.ClearData();
            OnDataCleared();
        }

        /// <summary>
        /// Shows the spectrum of a file written by SaveSpectrum, with the file's bin size.
        /// </summary>
        public void OpenSpectrum(string fileName)
        {
            double xAxisInc;
            double[] data = SpectrumFile.OpenSpectrumFile(fileName, out xAxisInc);
            ClearSpectrum();
            XAxisInc = xAxisInc;
            SetSpectrum(data);
            // Told again with the opened data: the clear above told the subscribers of no data.
            OnDataCleared();
        }

        public void SaveSpectrum(string fileName, StringBuilder header)
        {
            SpectrumFile.SaveSpectrumFile(fileName, header, MainSpectrum.Data);
        }

        /// <summary>
        /// Saves every channel spectrum that holds data, then the reference, one column each.
        /// </summary>
        public void SaveAllSpectra(string fileName, StringBuilder header)
        {
            List<double[]> spectra = new List<double[]>();
            foreach (Spectrum spectrum in _spectra) if (spectrum.Length > 0) spectra.Add(spectrum.Data);
            if (_reference.Length > 0) spectra.Add(_reference.Data);
            SpectrumFile.SaveMultipleSpectra(fileName, header, spectra);
        }

        private void OnDataCleared()
        {
            if (DataCleared != null) DataCleared(this, EventArgs.Empty);
        }

        private WaveformPlot AddPlot(Color color)
        {
            WaveformPlot plot = new WaveformPlot { XAxis = (XAxis)_xAxis.Axis, YAxis = (YAxis)_yAxis.Axis };
            ColorPlot(plot, color);
            _graph.Plots.Add(plot);
            return plot;
        }

        private void ColorPlot(WaveformPlot plot, Color color)
        {
            plot.LineColor = plot.FillToBaseColor = color;
            plot.FillMode = _barChartMode ? PlotFillMode.Bins : PlotFillMode.None;
            _graph.Invalidate();
        }

        private void PlotSpectrum(Spectrum spectrum)
        {
            spectrum.Plot.PlotY(spectrum.Data, BinToX(0), _xAxisInc);
        }

        private void RedrawSpectra()
        {
            foreach (Spectrum spectrum in _spectra) if (spectrum.Length > 0) PlotSpectrum(spectrum);
            if (_reference.Length > 0) PlotSpectrum(_reference);
        }

        private double BinToX(double bin)
        {
            return (bin - _xAxisZero) * _xAxisInc;
        }

        private int XToBin(double x)
        {
            return (int)Math.Round(x / _xAxisInc + _xAxisZero);
        }
        #endregion

        #region Graph cursors
        /// <summary>
        /// The free cursors; a caller shows and styles them, and CursorUpdated reports their moves.
        /// </summary>
        public XYCursor[] GraphCursors
        {
            get { return _graphCursors; }
        }

        /// <summary>
        /// Menu of the graph; its items line up with GraphCursors for UpdateCursorMenuText.
        /// </summary>
        public ContextMenuStrip GraphCursorContextMenu
        {
            get { return _graph.ContextMenuStrip; }
            set { _graph.ContextMenuStrip = value; }
        }

        /// <summary>
        /// Adds the cursor's label (its X in its label format) to the text of the menu item of
        /// the same index.
        /// </summary>
        public void UpdateCursorMenuText(int cursorIndex)
        {
            if (GraphCursorContextMenu == null || cursorIndex >= GraphCursorContextMenu.Items.Count) return;
            ToolStripItem item = GraphCursorContextMenu.Items[cursorIndex];
            if (!_menuTexts.ContainsKey(item)) _menuTexts[item] = item.Text;
            XYCursor cursor = _graphCursors[cursorIndex];
            item.Text = _menuTexts[item] + " (" + cursor.LabelXFormat.FormatDouble(cursor.XPosition) + ")";
        }

        private void GraphCursor_AfterMove(object sender, EventArgs e)
        {
            int cursorIndex = Array.IndexOf(_graphCursors, sender);
            UpdateCursorMenuText(cursorIndex);
            if (CursorUpdated != null) CursorUpdated(this, new CursorUpdatedEventArgs(cursorIndex, _graphCursors[cursorIndex].XPosition));
        }
        #endregion

        #region ROIs
        /// <summary>
        /// A locked ROI's cursors cannot be dragged.
        /// </summary>
        public bool ROICursorLocked
        {
            get { return _roiCursorLocked; }
            set
            {
                _roiCursorLocked = value;
                _graph.InteractionMode = value ? GraphInteractionModes.None : GraphInteractionModes.DragCursor;
            }
        }

        /// <summary>
        /// A new ROI plot, filled down to zero under the main spectrum's bins of the ROI.
        /// </summary>
        public WaveformPlot ROIPlotAdd()
        {
            WaveformPlot plot = AddPlot(Color.White);
            plot.FillMode = PlotFillMode.Fill;
            return plot;
        }

        public void ROIRemove(WaveformPlot plot)
        {
            _graph.Plots.Remove(plot);
        }

        /// <summary>
        /// Shows the main spectrum's bins lowerBound..upperBound (clipped to the data) on the plot.
        /// </summary>
        public void ROIPlotDraw(int lowerBound, int upperBound, WaveformPlot plot)
        {
            int upper = Math.Min(upperBound, MainSpectrum.Length - 1);
            if (lowerBound < 0 || upper < lowerBound)
            {
                plot.ClearData();
                return;
            }
            double[] segment = new double[upper - lowerBound + 1];
            Array.Copy(MainSpectrum.Data, lowerBound, segment, 0, segment.Length);
            plot.PlotY(segment, BinToX(lowerBound), _xAxisInc);
        }

        public void ROICursorActivate(int lowerBound, int upperBound, Color color)
        {
            if (!_enableROIs) return;
            _roiLower.Color = _roiUpper.Color = color;
            ROICursorUpdate(lowerBound, upperBound);
            _roiLower.Visible = _roiUpper.Visible = true;
        }

        public void ROICursorUpdate(int lowerBound, int upperBound)
        {
            _roiLower.XPosition = BinToX(lowerBound);
            _roiUpper.XPosition = BinToX(upperBound);
        }

        public void ROICursorDeActivate()
        {
            _roiLower.Visible = _roiUpper.Visible = false;
        }

        private void RoiCursor_AfterMove(object sender, EventArgs e)
        {
            int lower = XToBin(_roiLower.XPosition), upper = XToBin(_roiUpper.XPosition);
            ROICursorUpdate(lower, upper);
            if (ROIUpdated != null) ROIUpdated(this, new RoiUpdateEventArgs(lower, upper));
        }

        /// <summary>
        /// Double-click: the peak nearest the clicked bin sets the current ROI (Ctrl: a new ROI).
        /// </summary>
        private void Graph_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!_enableROIs || ScopeMode || HistogramBins == 0 || e.Button != MouseButtons.Left) return;
            double share = _graph.PointToVirtual(e.Location).X;
            Range range = _xAxis.Axis.Range;
            int location = Math.Max(0, Math.Min(HistogramBins - 1, XToBin(range.Minimum + share * range.Interval)));
            int lower, upper;
            EstimateRoi(location, out lower, out upper);
            RoiUpdateEventArgs args = new RoiUpdateEventArgs(location, lower, upper);
            EventHandler<RoiUpdateEventArgs> handler = (ModifierKeys & Keys.Control) != 0 ? NeedAddRoi : ROIAutoEstimated;
            if (handler != null) handler(this, args);
        }

        /// <summary>
        /// Climbs from the bin to the top of its peak, then takes twice the half width at half
        /// maximum on each side, which spans about 2.5 sigma of a Gaussian peak.
        /// </summary>
        private void EstimateRoi(int location, out int lower, out int upper)
        {
            double[] data = MainSpectrum.Data;
            int peak = location;
            while (peak > 0 && data[peak - 1] > data[peak]) peak--;
            while (peak < data.Length - 1 && data[peak + 1] > data[peak]) peak++;
            int low = peak, high = peak;
            while (low > 0 && data[low] > data[peak] / 2) low--;
            while (high < data.Length - 1 && data[high] > data[peak] / 2) high++;
            lower = Math.Max(0, peak - 2 * Math.Max(1, peak - low));
            upper = Math.Min(data.Length - 1, peak + 2 * Math.Max(1, high - peak));
        }
        #endregion
    }
}
