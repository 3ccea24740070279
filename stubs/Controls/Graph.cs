// Stand-in for the graph controls of the namespaces NationalInstruments.UI and
// NationalInstruments.UI.WindowsForms, with only the members the program calls. A graph keeps its
// plots' data, its axes' ranges and its cursors' positions, draws the plots as lines, points, fills
// or bins on their axes when painted, and lets the mouse drag its cursors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace NationalInstruments.UI
{
    /// <summary>
    /// Sets up each part of a graph so that a change to it repaints the graph. An ItemCollection
    /// gives each added plot, axis or cursor its graph, and a change to that part invalidates the
    /// graph. On paint, the graph fits each axis that is not fixed to the accepted values of the
    /// plots drawn on it. It then draws ticks, labels and captions, and finally the plots and
    /// visible cursors, clipped to the plot area. A left press picks the last visible cursor within
    /// the grip distance, moving the mouse sets that cursor's position from the pointer's share of
    /// the plot width, and release raises AfterMove.
    /// </summary>
    public enum Border { None, RaisedLite }
    [Flags]
    public enum GraphInteractionModes { None = 0, DragCursor = 1 }
    public enum ColorPrecedence { UserDefinedColor }
    public enum LineStyle { Solid, Dot, None }
    public enum PointStyle { None, SolidSquare, Cross }
    public enum PlotFillMode { None, Fill, Bins }
    public enum FormatStringMode { Numeric }
    public enum ScaleInteractionMode { None, FixedOnInteraction }
    public enum AxisMode { AutoScaleLoose, AutoScaleExact, Fixed }
    public enum ScaleType { Linear, Logarithmic }
    public enum YAxisPosition { Left, Right }
    public enum XYCursorLabelDisplay { AbsoluteXY, AbsoluteX }

    /// <summary>An interval of axis values.</summary>
    public sealed class Range
    {
        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; private set; }
        public double Maximum { get; private set; }
        public double Interval { get { return Maximum - Minimum; } }
    }

    /// <summary>A .NET numeric format applied to axis labels, cursor labels and tool tips.</summary>
    public sealed class FormatString
    {
        public FormatString(FormatStringMode mode, string format)
        {
            Mode = mode;
            Format = format;
        }

        public FormatStringMode Mode { get; private set; }
        public string Format { get; private set; }

        public string FormatDouble(double value)
        {
            return value.ToString(Format, CultureInfo.CurrentCulture);
        }
    }

    public sealed class NumericFormatMode
    {
        private NumericFormatMode(string format) { Format = format; }

        public string Format { get; private set; }

        public static NumericFormatMode CreateGenericMode(string format)
        {
            return new NumericFormatMode(format);
        }
    }

    /// <summary>A part of a graph: a change to it repaints the graph it belongs to.</summary>
    public abstract class GraphElement
    {
        internal Control Graph { get; set; }

        protected void Changed()
        {
            if (Graph != null) Graph.Invalidate();
        }
    }

    /// <summary>The plots, axes, cursors or custom divisions of a graph.</summary>
    public sealed class ItemCollection<T> : Collection<T>
    {
        private readonly Control _graph;

        internal ItemCollection(Control graph)
        {
            _graph = graph;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items) Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            GraphElement element = item as GraphElement;
            if (element != null) element.Graph = _graph;
            if (_graph != null) _graph.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (_graph != null) _graph.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (_graph != null) _graph.Invalidate();
        }
    }

    /// <summary>A labelled mark at a chosen value of an axis.</summary>
    public class AxisCustomDivision
    {
        public AxisCustomDivision() { TickVisible = true; TickColor = Color.Black; }

        public AxisCustomDivision(double value, string text) : this()
        {
            Value = value;
            Text = text;
        }

        public double Value { get; set; }
        public string Text { get; set; }
        public bool TickVisible { get; set; }
        public Color TickColor { get; set; }
    }

    /// <summary>The evenly spaced ticks and labels of an axis.</summary>
    public class AxisMajorDivisions
    {
        public AxisMajorDivisions()
        {
            LabelVisible = TickVisible = true;
            LabelFormat = new FormatString(FormatStringMode.Numeric, "G5");
        }

        public double Interval { get; set; }
        public FormatString LabelFormat { get; set; }
        public bool LabelVisible { get; set; }
        public bool TickVisible { get; set; }
    }

    /// <summary>
    /// An axis: its range is set (which fixes the axis there) or follows the data of the plots
    /// drawn on it, exactly or rounded to whole divisions, on a linear or logarithmic scale.
    /// </summary>
    public abstract class Axis : GraphElement
    {
        private Range _range = new Range(0, 10);
        private AxisMode _mode;
        private ScaleType _scaleType;
        private string _caption;

        protected Axis()
        {
            AutoSpacing = true;
            MajorDivisions = new AxisMajorDivisions();
            CustomDivisions = new ItemCollection<AxisCustomDivision>(null);
        }

        public string Caption { get { return _caption; } set { _caption = value; Changed(); } }
        public AxisMode Mode { get { return _mode; } set { _mode = value; Changed(); } }
        public ScaleType ScaleType { get { return _scaleType; } set { _scaleType = value; Changed(); } }
        public bool AutoSpacing { get; set; }
        public AxisMajorDivisions MajorDivisions { get; private set; }
        public ItemCollection<AxisCustomDivision> CustomDivisions { get; private set; }
        public NumericFormatMode EditRangeNumericFormatMode { get; set; }
        public ScaleInteractionMode InteractionMode { get; set; }

        public Range Range
        {
            get { return _range; }
            set
            {
                _range = value;
                _mode = AxisMode.Fixed;
                Changed();
            }
        }

        private bool IsLog { get { return _scaleType == ScaleType.Logarithmic; } }

        /// <summary>Fits the range to the data span unless the axis is fixed.</summary>
        internal void AutoScale(double min, double max)
        {
            if (_mode == AxisMode.Fixed || min > max) return;
            if (IsLog)
            {
                min = Math.Pow(10, Math.Floor(Math.Log10(min)));
                max = Math.Max(Math.Pow(10, Math.Ceiling(Math.Log10(max))), min * 10);
            }
            else
            {
                if (min == max) { min -= 1; max += 1; }
                if (_mode == AxisMode.AutoScaleLoose)
                {
                    double step = Step(max - min);
                    min = Math.Floor(min / step) * step;
                    max = Math.Ceiling(max / step) * step;
                }
            }
            _range = new Range(min, max);
        }

        internal bool Accepts(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value) && (!IsLog || value > 0);
        }

        /// <summary>Share (0 to 1) of the axis length at which the value lies.</summary>
        internal double ToShare(double value)
        {
            double share = IsLog
                ? (Math.Log10(Math.Max(value, double.Epsilon)) - Math.Log10(_range.Minimum)) / (Math.Log10(_range.Maximum) - Math.Log10(_range.Minimum))
                : (value - _range.Minimum) / _range.Interval;
            return Math.Max(-10, Math.Min(10, share));
        }

        internal double FromShare(double share)
        {
            return IsLog
                ? Math.Pow(10, Math.Log10(_range.Minimum) + share * (Math.Log10(_range.Maximum) - Math.Log10(_range.Minimum)))
                : _range.Minimum + share * _range.Interval;
        }

        internal IEnumerable<double> Ticks()
        {
            if (IsLog)
            {
                // Every decade, or every few when the range spans many of them.
                double factor = Math.Pow(10, Math.Max(1, Math.Ceiling(Math.Log10(_range.Maximum / _range.Minimum) / 8)));
                for (double v = Math.Pow(10, Math.Ceiling(Math.Log10(_range.Minimum))); v <= _range.Maximum * 1.0001; v *= factor) yield return v;
                yield break;
            }
            double step = !AutoSpacing && MajorDivisions.Interval > 0 ? MajorDivisions.Interval : Step(_range.Interval);
            if (_range.Interval <= 0 || _range.Interval / step > 100) yield break;
            for (double v = Math.Ceiling(_range.Minimum / step) * step; v <= _range.Maximum + step * 1e-6; v += step)
                yield return Math.Abs(v) < step * 1e-9 ? 0 : v;
        }

        private static double Step(double span)
        {
            double raw = span / 5;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double norm = raw / magnitude;
            return (norm < 1.5 ? 1 : norm < 3 ? 2 : norm < 7 ? 5 : 10) * magnitude;
        }
    }

    public class XAxis : Axis { }

    public class YAxis : Axis
    {
        public int MinimumWidth { get; set; }
        public YAxisPosition Position { get; set; }
    }

    /// <summary>A plot: its points (x, y), drawn with its line, point and fill styles.</summary>
    public abstract class XYPlot : GraphElement
    {
        private bool _visible = true;
        protected double[] _x = new double[0];
        protected double[] _y = new double[0];

        protected XYPlot()
        {
            LineColor = PointColor = Color.Red;
            LineWidth = 1;
            PointSize = new Size(5, 5);
        }

        public Color LineColor { get; set; }
        public ColorPrecedence LineColorPrecedence { get; set; }
        public LineStyle LineStyle { get; set; }
        public float LineWidth { get; set; }
        public Color PointColor { get; set; }
        public PointStyle PointStyle { get; set; }
        public Size PointSize { get; set; }
        public PlotFillMode FillMode { get; set; }
        public Color FillToBaseColor { get; set; }
        public bool AntiAliased { get; set; }
        /// <summary>
        /// This stub only stores this flag and the two tool-tip formats and never shows a tool tip,
        /// unlike Measurement Studio, where an enabled plot shows the values under the mouse
        /// pointer.
        /// </summary>
        public bool ToolTipsEnabled { get; set; }
        public FormatString ToolTipXFormat { get; set; }
        public FormatString ToolTipYFormat { get; set; }
        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }
        public bool Visible { get { return _visible; } set { _visible = value; Changed(); } }

        public void ClearData()
        {
            SetPoints(new double[0], new double[0]);
        }

        protected void SetPoints(double[] x, double[] y)
        {
            _x = x;
            _y = y;
            Changed();
        }

        internal void Span(Axis axis, bool alongX, ref double min, ref double max)
        {
            foreach (double v in alongX ? _x : _y)
            {
                if (!axis.Accepts(v)) continue;
                min = Math.Min(min, v);
                max = Math.Max(max, v);
            }
        }

        internal void Draw(Graphics g, Rectangle area, XAxis xAxis, YAxis yAxis)
        {
            if (!_visible || _x.Length == 0) return;
            PointF[] points = new PointF[_x.Length];
            for (int i = 0; i < points.Length; i++)
                points[i] = new PointF((float)(area.Left + xAxis.ToShare(_x[i]) * area.Width), (float)(area.Bottom - yAxis.ToShare(_y[i]) * area.Height));
            g.SmoothingMode = AntiAliased ? SmoothingMode.AntiAlias : SmoothingMode.None;

            if (FillMode != PlotFillMode.None && points.Length > 1)
            {
                float baseY = (float)(area.Bottom - Math.Max(0, yAxis.ToShare(0)) * area.Height);
                List<PointF> outline = new List<PointF> { new PointF(points[0].X, baseY) };
                for (int i = 0; i < points.Length; i++)
                {
                    outline.Add(points[i]);
                    // Bins hold their value up to the next point, so each reads as a bar.
                    if (FillMode == PlotFillMode.Bins) outline.Add(new PointF(i + 1 < points.Length ? points[i + 1].X : 2 * points[i].X - points[i - 1].X, points[i].Y));
                }
                outline.Add(new PointF(outline[outline.Count - 1].X, baseY));
                using (Brush brush = new SolidBrush(FillToBaseColor)) g.FillPolygon(brush, outline.ToArray());
            }
            if (LineStyle != LineStyle.None && points.Length > 1)
            {
                using (Pen pen = new Pen(LineColor, LineWidth))
                {
                    if (LineStyle == LineStyle.Dot) pen.DashStyle = DashStyle.Dot;
                    g.DrawLines(pen, points);
                }
            }
            if (PointStyle != PointStyle.None)
            {
                using (Pen pen = new Pen(PointColor, LineWidth))
                using (Brush brush = new SolidBrush(PointColor))
                {
                    foreach (PointF p in points)
                    {
                        RectangleF box = new RectangleF(p.X - PointSize.Width / 2f, p.Y - PointSize.Height / 2f, PointSize.Width, PointSize.Height);
                        if (PointStyle == PointStyle.SolidSquare) g.FillRectangle(brush, box);
                        else
                        {
                            g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                            g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
                        }
                    }
                }
            }
        }
    }

    /// <summary>A plot of y values at evenly spaced x values.</summary>
    public class WaveformPlot : XYPlot
    {
        public void PlotY(double[] yData, double start, double increment)
        {
            double[] x = new double[yData.Length];
            for (int i = 0; i < x.Length; i++) x[i] = start + i * increment;
            SetPoints(x, (double[])yData.Clone());
        }
    }

    /// <summary>A plot of (x, y) pairs.</summary>
    public class ScatterPlot : XYPlot
    {
        public void PlotXY(double[] xData, double[] yData)
        {
            SetPoints((double[])xData.Clone(), (double[])yData.Clone());
        }

        public void PlotXYAppend(double x, double y)
        {
            SetPoints(_x.Concat(new[] { x }).ToArray(), _y.Concat(new[] { y }).ToArray());
        }
    }

    /// <summary>A vertical cursor at an x value on the axes of its plot; the mouse drags it.</summary>
    public class XYCursor : GraphElement
    {
        private double _xPosition;
        private bool _visible = true;
        private Color _color = Color.White;

        public XYCursor()
        {
            LabelXFormat = new FormatString(FormatStringMode.Numeric, "G5");
        }

        /// <summary>Raised when the mouse has moved the cursor.</summary>
        public event EventHandler AfterMove;

        public double XPosition { get { return _xPosition; } set { _xPosition = value; Changed(); } }
        public bool Visible { get { return _visible; } set { _visible = value; Changed(); } }
        public Color Color { get { return _color; } set { _color = value; Changed(); } }
        public bool LabelVisible { get; set; }
        /// <summary>
        /// This stub never reads this property and always writes only the x value, unlike the
        /// library, where AbsoluteXY also shows the cursor's y value.
        /// </summary>
        public XYCursorLabelDisplay LabelDisplay { get; set; }
        public FormatString LabelXFormat { get; set; }
        public XYPlot Plot { get; set; }
        public object Tag { get; set; }

        internal void OnAfterMove()
        {
            if (AfterMove != null) AfterMove(this, EventArgs.Empty);
        }
    }
}

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>The drawing and mouse handling shared by the graphs.</summary>
    public abstract class XYGraph : Control, ISupportInitialize
    {
        private const int CURSOR_GRIP = 4;
        private XYCursor _dragged;

        protected XYGraph()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            XAxes = new ItemCollection<XAxis>(this);
            YAxes = new ItemCollection<YAxis>(this);
            Cursors = new ItemCollection<XYCursor>(this);
            InteractionMode = GraphInteractionModes.DragCursor;
            PlotAreaColor = Color.Black;
        }

        public ItemCollection<XAxis> XAxes { get; private set; }
        public ItemCollection<YAxis> YAxes { get; private set; }
        public ItemCollection<XYCursor> Cursors { get; private set; }
        public Border Border { get; set; }
        public GraphInteractionModes InteractionMode { get; set; }
        public TimeSpan HoverInterval { get; set; }
        public bool ZoomAnimation { get; set; }
        public Color PlotAreaColor { get; set; }
        public Rectangle PlotAreaBounds { get; private set; }

        protected abstract IEnumerable<XYPlot> AllPlots { get; }

        public void BeginInit() { }
        public void EndInit() { }

        public void ClearData()
        {
            foreach (XYPlot plot in AllPlots) plot.ClearData();
        }

        /// <summary>Where a point of the control lies in the plot area, from 0 to 1 left to right and bottom to top.</summary>
        public PointF PointToVirtual(Point point)
        {
            Rectangle area = PlotAreaBounds;
            return new PointF((point.X - area.Left) / (float)Math.Max(1, area.Width), (area.Bottom - point.Y) / (float)Math.Max(1, area.Height));
        }

        private XAxis XAxisOf(XYPlot plot) { return plot != null && plot.XAxis != null ? plot.XAxis : XAxes.FirstOrDefault(); }
        private YAxis YAxisOf(XYPlot plot) { return plot != null && plot.YAxis != null ? plot.YAxis : YAxes.FirstOrDefault(); }

        private void AutoScale()
        {
            foreach (Axis axis in XAxes.Cast<Axis>().Concat(YAxes))
            {
                double min = double.MaxValue, max = double.MinValue;
                foreach (XYPlot plot in AllPlots)
                {
                    if (XAxisOf(plot) == axis) plot.Span(axis, true, ref min, ref max);
                    if (YAxisOf(plot) == axis) plot.Span(axis, false, ref min, ref max);
                }
                axis.AutoScale(min, max);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (Border != Border.None) ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.RaisedInner);
            int left = 8, right = 12;
            foreach (YAxis axis in YAxes)
            {
                if (axis.Position == YAxisPosition.Left) left = Math.Max(left, Math.Max(axis.MinimumWidth, 64));
                else right = 64;
            }
            PlotAreaBounds = new Rectangle(left, 18, Width - left - right, Height - 18 - 40);
            Rectangle area = PlotAreaBounds;
            if (area.Width < 10 || area.Height < 10 || XAxes.Count == 0 || YAxes.Count == 0) return;
            AutoScale();

            using (Brush brush = new SolidBrush(PlotAreaColor)) g.FillRectangle(brush, area);
            using (Brush text = new SolidBrush(ForeColor))
            using (Pen pen = new Pen(ForeColor))
            {
                StringFormat centred = new StringFormat { Alignment = StringAlignment.Center };
                // This stub draws ticks, labels, custom divisions and a caption only for the first
                // x axis and never draws custom divisions on y axes, unlike the library, which
                // draws every axis with its custom divisions.
                XAxis xAxis = XAxes[0];
                foreach (double v in xAxis.MajorDivisions.LabelVisible || xAxis.MajorDivisions.TickVisible ? xAxis.Ticks() : new double[0])
                {
                    float x = (float)(area.Left + xAxis.ToShare(v) * area.Width);
                    if (xAxis.MajorDivisions.TickVisible) g.DrawLine(pen, x, area.Bottom, x, area.Bottom + 4);
                    if (xAxis.MajorDivisions.LabelVisible) g.DrawString(xAxis.MajorDivisions.LabelFormat.FormatDouble(v), Font, text, x, area.Bottom + 5, centred);
                }
                foreach (AxisCustomDivision division in xAxis.CustomDivisions)
                {
                    float x = (float)(area.Left + xAxis.ToShare(division.Value) * area.Width);
                    if (division.TickVisible) using (Pen tick = new Pen(division.TickColor)) g.DrawLine(tick, x, area.Bottom, x, area.Bottom + 4);
                    g.DrawString(division.Text, Font, text, x, area.Bottom + 5, centred);
                }
                g.DrawString(xAxis.Caption, Font, text, area.Left + area.Width / 2f, area.Bottom + 22, centred);

                foreach (YAxis yAxis in YAxes)
                {
                    bool onLeft = yAxis.Position == YAxisPosition.Left;
                    float edge = onLeft ? area.Left : area.Right;
                    StringFormat side = new StringFormat { Alignment = onLeft ? StringAlignment.Far : StringAlignment.Near, LineAlignment = StringAlignment.Center };
                    foreach (double v in yAxis.Ticks())
                    {
                        float y = (float)(area.Bottom - yAxis.ToShare(v) * area.Height);
                        if (yAxis.MajorDivisions.TickVisible) g.DrawLine(pen, edge, y, onLeft ? edge - 4 : edge + 4, y);
                        if (yAxis.MajorDivisions.LabelVisible) g.DrawString(yAxis.MajorDivisions.LabelFormat.FormatDouble(v), Font, text, onLeft ? edge - 5 : edge + 5, y, side);
                    }
                    // The caption reads upwards beside the labels.
                    var state = g.Save();
                    g.TranslateTransform(onLeft ? 2 : Width - 14, area.Top + area.Height / 2f);
                    g.RotateTransform(-90);
                    g.DrawString(yAxis.Caption, Font, text, 0, 0, centred);
                    g.Restore(state);
                }
                g.DrawRectangle(pen, area);
            }

            g.SetClip(area);
            foreach (XYPlot plot in AllPlots) plot.Draw(g, area, XAxisOf(plot), YAxisOf(plot));
            g.SmoothingMode = SmoothingMode.None;
            foreach (XYCursor cursor in Cursors.Where(c => c.Visible))
            {
                float x = CursorX(cursor);
                using (Pen pen = new Pen(cursor.Color)) g.DrawLine(pen, x, area.Top, x, area.Bottom);
                if (cursor.LabelVisible)
                    using (Brush brush = new SolidBrush(cursor.Color)) g.DrawString(cursor.LabelXFormat.FormatDouble(cursor.XPosition), Font, brush, x + 3, area.Top + 2);
            }
            g.ResetClip();
        }

        private float CursorX(XYCursor cursor)
        {
            return (float)(PlotAreaBounds.Left + XAxisOf(cursor.Plot).ToShare(cursor.XPosition) * PlotAreaBounds.Width);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && (InteractionMode & GraphInteractionModes.DragCursor) != 0 && XAxes.Count > 0)
                _dragged = Cursors.LastOrDefault(c => c.Visible && Math.Abs(CursorX(c) - e.X) <= CURSOR_GRIP);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_dragged != null)
            {
                double share = Math.Max(0, Math.Min(1, PointToVirtual(e.Location).X));
                _dragged.XPosition = XAxisOf(_dragged.Plot).FromShare(share);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            XYCursor moved = _dragged;
            _dragged = null;
            if (moved != null) moved.OnAfterMove();
            base.OnMouseUp(e);
        }
    }

    public class WaveformGraph : XYGraph
    {
        public WaveformGraph() { Plots = new ItemCollection<WaveformPlot>(this); }

        public ItemCollection<WaveformPlot> Plots { get; private set; }

        protected override IEnumerable<XYPlot> AllPlots { get { return Plots; } }
    }

    public class ScatterGraph : XYGraph
    {
        public ScatterGraph() { Plots = new ItemCollection<ScatterPlot>(this); }

        public ItemCollection<ScatterPlot> Plots { get; private set; }

        protected override IEnumerable<XYPlot> AllPlots { get { return Plots; } }
    }
}
