using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Reflection;
using QUARONIX.UI;

namespace QUARONIX.UI
{
    public partial class UISpectrumROI : UserControl
    {
        #region Constants and Fields
        private const string ROI_SELECTED_KEY = "accept";
        private const string ROI_LOCKED_KEY = "lock";
        private const string ROI_FILL_KEY = "accept";
        private const string FORMAT_STRING = "{0:0.00000}";
        private const string NO_DATA = "-";
        private const int ROI_NULL = -1;

        /// <summary>
        /// Raised when the current ROI should be used for a calibration
        /// </summary>
        public event EventHandler ROICalibrateNeeded;

        /// <summary>
        /// Raised when the analog gain should be optimized from the current ROI
        /// </summary>
        public event EventHandler ROIOptimizeGainNeeded;

        private List<RoiData> _RoiData;
        private bool _isBusy;
        private bool _enableCalibration;
        private ContextMenuStrip _GridMenu;
        private ToolStripItem mnuAddROI;
        private ToolStripItem mnuDeleteROI;
        private ToolStripItem mnuCalibrateROI;
        private CurveFitting.Fitter _fitter = new CurveFitting.Fitter();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the UISpectrumROI control.
        /// </summary>
        public UISpectrumROI() : base()
        {
            InitializeComponent();

            // Initialize the grid - the InputGrid UI editor doesn't give me quite enough flexibility
            grdROIData.FormatString = "|ROI|Lock|Fill|Lower|Upper|Events|OCR (kcps)|Mean|FWHM|Calib. (keV)";
            grdROIData.IsHeaderClickable = true;
            grdROIData.AddInputCol((int)GRID_COL.Lower);
            grdROIData.AddInputCol((int)GRID_COL.Upper);
            grdROIData.AddInputCol((int)GRID_COL.CalEnergy);
            grdROIData.AddClickableCol((int)GRID_COL.ROI);
            grdROIData.AddClickableCol((int)GRID_COL.Locked);
            grdROIData.CellUpdateDone += new EventHandler<UIInputGridCellEventArgs>(grdROIData_CellUpdateDone);
            grdROIData.CellUpdated += new EventHandler<UIInputGridCellEventArgs>(grdROIData_CellUpdated);
            grdROIData.CellClicked += new EventHandler<UIInputGridCellEventArgs>(grdROIData_CellClicked);
            grdROIData.HeaderClicked += new EventHandler<UIInputGridCellEventArgs>(grdROIData_HeaderClicked);
            grdROIData.NewRowRequested += new EventHandler(grdROIData_NewRowRequested);
            grdROIData.ImageList = this.imageListRoi;

            // Allocate the ROI list
            _RoiData = new List<RoiData>();

            // Initialize the grid context menu
            _GridMenu = grdROIData.GridContextMenu;
            mnuAddROI = _GridMenu.Items.Add("Add ROI");
            mnuAddROI.Click += new EventHandler(addROIMenu_Click);

            mnuDeleteROI = _GridMenu.Items.Add("Delete ROI");
            mnuDeleteROI.Click += new EventHandler(deletROIMenu_Click);
            mnuDeleteROI.MouseHover += new EventHandler(OnDeleteHover);
            mnuDeleteROI.MouseLeave += new EventHandler(OnDeleteLeave);

            mnuCalibrateROI = _GridMenu.Items.Add("Calibrate");
            mnuCalibrateROI.Click += new EventHandler(calibrateMenu_Click);
            mnuCalibrateROI.MouseHover += new EventHandler(OnCalibrateHover);
            mnuCalibrateROI.MouseLeave += new EventHandler(OnCalibrateLeave);

            // hook up events to the spectrum
            uiSpectrum.DataCleared += new EventHandler(uiSpectrum_DataCleared);
            uiSpectrum.ROIAutoEstimated += new EventHandler<RoiUpdateEventArgs>(uiSpectrum_ROIAutoEstimated);
            uiSpectrum.ROIUpdated += new EventHandler<RoiUpdateEventArgs>(uiSpectrum_ROIUpdated);
            uiSpectrum.NeedAddRoi += new EventHandler<RoiUpdateEventArgs>(uiSpectrum_NeedAddRoi);

            this.CurrentROI = ROI_NULL;
        }

        /// <summary>
        /// A subscriber wishes to clear spectral data
        /// </summary>
        private void uiSpectrum_DataCleared(object sender, EventArgs e)
        {
            // Every ROI is checked against the new data, its fill redrawn and its statistics
            // recomputed, as after SetSpectrum. If the main spectrum is empty, the fills are
            // cleared and the grid keeps its previous text.
            this.ROIUpdatePlots(true);
        }

        /// <summary>
        /// Clear the ROI spectra from the display (but not the original)
        /// </summary>
        public void ClearSpectrum()
        {
            uiSpectrum.ClearSpectrum();
        }

        /// <summary>
        /// Clear the ROI information from memory
        /// </summary>
        public void ClearData()
        {
            uiSpectrum.RemoveMainSpectrum();
        }

        /// <summary>
        /// Set/Read the axis mode of the X-Axis
        /// </summary>
        public UISpectrum.QuaronixAxisScaleMode XAxisScaleMode
        {
            get { return uiSpectrum.XAxisScaleMode; }
            set { uiSpectrum.XAxisScaleMode = value; }
        }

        /// <summary>
        /// Set/Read the axis mode of the Y-Axis
        /// </summary>
        public UISpectrum.QuaronixAxisScaleMode YAxisScaleMode
        {
            get { return uiSpectrum.YAxisScaleMode; }
            set { uiSpectrum.YAxisScaleMode = value; }
        }

        /// <summary>
        /// Set the spectrum data, and highlight the ROI positions
        /// </summary>
        /// <param name="spectrumArray">Spectrum data</param>
        public void SetSpectrum(uint[] spectrumArray)
        {
            bool hadData = uiSpectrum.HistogramBins > 0;
            // A change in bin count triggers re-clamping of every ROI bound in ROIUpdatePlots.
            bool sizeChanged = uiSpectrum.HistogramBins != spectrumArray.Length;

            try
            {
                // Drawing is suspended while the spectrum and all ROI plots are replaced. The
                // finally block always releases it, even if an update throws.
                Components.Win32API.LockWindow(this.Handle);
                uiSpectrum.SetSpectrum(spectrumArray);
                this.ROIUpdatePlots(sizeChanged);
                // When the first data arrives, the cursor of an ROI that was already selected is
                // shown here.
                if (!hadData && CurrentROI >= 0) ROIHighlightCurrentBounds();
            }
            finally { QUARONIX.Components.Win32API.UnlockWindow(); }
        }

        /// <summary>
        /// Width of the ROI table
        /// </summary>
        public int GridWidth
        {
            get { return splitContainerRoiGrid.SplitterDistance; }
            set { splitContainerRoiGrid.SplitterDistance = value; }
        }

        /// <summary>
        /// Height of the ROI table
        /// </summary>
        public int SpectrumHeight
        {
            get { return splitContainerSpectrum.SplitterDistance; }
            set { splitContainerSpectrum.SplitterDistance = value; }
        }

        /// <summary>
        /// Access the underlying UISpectrum object
        /// </summary>
        public UISpectrum Spectrum
        {
            get { return uiSpectrum; }
        }

        /// <summary>
        /// If set to false, will disable the buttons
        /// </summary>
        public bool EnableCalibration
        {
            get { return _enableCalibration; }
            set
            {
                _enableCalibration = value;
                this.ToggleButtons();
            }
        }

        /// <summary>
        /// Is the spectrum display busy
        /// </summary>
        public bool IsBusy
        {
            // This is also true while the grid context menu is open or an ROI is being deleted.
            get { return uiSpectrum.IsBusy || grdROIData.GridContextMenu.Visible || _isBusy; }
        }

        /// <summary>
        /// Get/Set the real time data measurement.
        /// </summary>
        public double RealTime
        {
            get { return uiSpectrum.RealTime; }
            set { uiSpectrum.RealTime = value; }
        }

        /// <summary>
        /// Set/Get the X Axis energy increment
        /// </summary>
        public double XAxisInc
        {
            get { return uiSpectrum.XAxisInc; }
            set
            {
                if (uiSpectrum.XAxisInc == value) return;
                uiSpectrum.XAxisInc = value;
                RefreshRoiDisplay();
            }
        }

        /// <summary>
        /// Update the ROIs after the X Axis energy increment changed
        /// </summary>
        public void RefreshRoiDisplay()
        {
            // All ROI limits must now change, update the metric data and spectrum marks
            for (int n = 0; n < _RoiData.Count; n++) ROIUpdateBounds(_RoiData[n].LowerBound, _RoiData[n].UpperBound, n);
            this.ROIUpdateStatistics();
            this.ROIHighlightCurrentBounds();
        }

        /// <summary>
        /// Get the bounds
        /// </summary>
        /// <param name="numberRoi">ROI range in question</param>
        /// <param name="roiLo">ROI low bound - converted from current time</param>
        /// <param name="roiHi">ROI high bound - converted from current time</param>
        /// <returns></returns>
        public bool GetROIData(int numberRoi, ref int roiLo, ref int roiHi)
        {
            // Returns false for an index past the last ROI and leaves roiLo and roiHi unchanged.
            // The bounds returned are bin indices, not energies.
            if (numberRoi >= this.NumberROIs) return false;
            roiLo = _RoiData[numberRoi].LowerBound;
            roiHi = _RoiData[numberRoi].UpperBound;
            return true;
        }
        #endregion

        #region Public - ROI manipulation functions
        /// <summary>
        /// Get the number of ROIs in the DataGrid
        /// </summary>
        public int NumberROIs { get { return _RoiData.Count; } }

        /// <summary>
        /// Optimize Gain Button visible?
        /// </summary>
        public bool EnableOptimizeGain
        {
            get { return cmdOptimizeGain.Visible; }
            set { cmdOptimizeGain.Visible = value; }
        }

        /// <summary>
        /// Get the current ROI selected
        /// </summary>
        public Int32 CurrentROI { get; set; }

        /// <summary>
        /// All settings properties
        /// </summary>
        public string ROISettings
        {
            get
            {
                StringBuilder settingsInfo = new StringBuilder();
                settingsInfo.AppendLine(grdROIData.FormatString);
                foreach (RoiData roi in _RoiData)
                {
                    settingsInfo.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\r\n",
                        roi.Color, roi.Locked, roi.Fill, roi.LowerBound, roi.UpperBound, roi.CalibrationEnergy);
                }
                return settingsInfo.ToString();
            }

            set
            {
                // Splits on either '\r' or '\n' and drops empty entries, so both CRLF and LF line
                // endings parse to the same lines.
                string[] settingsInfo = value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // A header with no ROI lines returns before ROIClear, so the existing ROIs are
                // kept. A header that does not match also leaves them untouched.
                if (settingsInfo.Length <= 1) return;
                if (!settingsInfo[0].Equals(grdROIData.FormatString)) return;

                // Clear and start over
                this.ROIClear();

                for (int n = 1; n < settingsInfo.Length; n++)
                {
                    string roiLine = settingsInfo[n]; // read the entire line

                    string[] roiFields = roiLine.Split('\t');

                    // A short line stops the restore. ROIs added from earlier lines stay in place,
                    // and no row is highlighted.
                    if (roiFields.Length < 6) return;

                    // Field 0 (the colour) is written but not read back. Colours are reassigned
                    // from position in SetRoiColor.
                    bool fLock = bool.Parse(roiFields[1]);
                    bool fAccept = bool.Parse(roiFields[2]);
                    int loBound = int.Parse(roiFields[3]);
                    int hiBound = int.Parse(roiFields[4]);
                    double calibration = double.Parse(roiFields[5]);

                    // This overload takes the upper bound before the lower one. ROIUpdateBounds
                    // orders them anyway.
                    this.ROIAdd(fLock, fAccept, hiBound, loBound, calibration);
                }

                this.HighlightROI(0, true);
                this.ToggleButtons();
            }
        }

        /// <summary>
        /// Export the ROI informatin who's result will be pasted into Excel
        /// </summary>
        public string ExportRoiInformation()
        {
            int roiCount = 0;
            const string FORMAT = "{0} {1} = {2}\r\n";
            StringBuilder roiInfo = new StringBuilder();
            string roiName;

            foreach (RoiData roi in _RoiData)
            {
                roiName = "ROI" + roiCount.ToString();

                // Values are copied from the grid text, so they appear as displayed, scaled to
                // energy or "-" after a failed fit. ROI names are zero-based.
                roiInfo.AppendFormat(FORMAT, roiName, "Lower", grdROIData.TextMatrix(roiCount, (int)GRID_COL.Lower));
                roiInfo.AppendFormat(FORMAT, roiName, "Upper", grdROIData.TextMatrix(roiCount, (int)GRID_COL.Upper));
                roiInfo.AppendFormat(FORMAT, roiName, "OCR", grdROIData.TextMatrix(roiCount, (int)GRID_COL.OCR));
                roiInfo.AppendFormat(FORMAT, roiName, "Mean", grdROIData.TextMatrix(roiCount, (int)GRID_COL.Mean));
                roiInfo.AppendFormat(FORMAT, roiName, "FWHM", grdROIData.TextMatrix(roiCount, (int)GRID_COL.FWHM));
                roiInfo.AppendFormat(FORMAT, roiName, "Calib", grdROIData.TextMatrix(roiCount, (int)GRID_COL.CalEnergy));

                roiCount++;
            }

            return roiInfo.ToString();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Is there a currently selected ROI
        /// </summary>
        private bool HasActiveRoi
        {
            get { return NumberROIs > 0 && CurrentROI >= 0; }
        }

        /// <summary>
        /// Add a new ROI
        /// </summary>
        private int ROIAdd() 
        {
            // A new ROI is unlocked, filled, spans 0–0, and has no calibration energy, so it is
            // not drawn until bounds are set.
            int roiIndex = ROIAdd(false, true, 0, 0, 0);
            // The current ROI is unhighlighted first because highlighting only sets the new one.
            this.HighlightROI(this.CurrentROI, false);
            this.HighlightROI(this.NumberROIs - 1, true);
           
            this.ToggleButtons();
            return roiIndex;
        }

        /// <summary>
        /// Add a new ROI
        /// </summary>
        private int ROIAdd(bool locked, bool fill, int upperBound, int lowerBound, double calEnergy)
        {
            // add a new row to the grid
            int newRow = grdROIData.Rows;
            grdROIData.Rows = newRow + 1;
            // Only a positive energy is shown. Zero leaves the cell empty, which keeps calibrate
            // disabled.
            if (calEnergy > 0) grdROIData.SetTextMatrix(newRow, (int)GRID_COL.CalEnergy, String.Format("{0:0.00###}", calEnergy));

            // prepare for the addition of a new ROI
            RoiData roiItem = new RoiData();
            roiItem.Plot = uiSpectrum.ROIPlotAdd();
            roiItem.CalibrationEnergy = calEnergy;
            _RoiData.Add(roiItem);
            SetRoiColor(_RoiData.Count - 1);
            this.ToggleROIFilled(_RoiData.Count - 1, fill);
            this.ToggleROILocked(_RoiData.Count - 1, locked);
            this.ROIUpdateBounds(lowerBound, upperBound, _RoiData.Count - 1);
            return _RoiData.Count - 1;
        }

        /// <summary>
        /// Clear out all ROIs from the table
        /// </summary>
        private void ROIClear()
        {
            while (NumberROIs > 0) ROIDelete(NumberROIs - 1);
        }

        /// <summary>
        /// Sets then color for the specified ROI
        /// </summary>
        /// <param name="roiIndex"></param>
        private void SetRoiColor(int roiIndex)
        {
            RoiData roiItem = _RoiData[roiIndex];
            roiItem.Color = ROIColors(roiIndex);
            roiItem.Plot.LineColor = roiItem.Color;
            roiItem.Plot.FillToBaseColor = roiItem.Color;
            _RoiData[roiIndex] = roiItem;
            grdROIData.SetCellBackColor(roiIndex, (int)GRID_COL.ROI, roiItem.Color);
        }

        /// <summary>
        /// Delete a single ROI from the list
        /// </summary>
        /// <param name="roiIndex"></param>
        private void ROIDelete(int roiIndex)
        {
            if (grdROIData.Rows == 0) return;

            // Marks the control busy through IsBusy while rows, plots, colours and the selection
            // are being rebuilt.
            _isBusy = true;

            RoiData roiItem = _RoiData[roiIndex];
            uiSpectrum.ROIRemove(roiItem.Plot);
            _RoiData.Remove(roiItem);
            grdROIData.DeleteRow(roiIndex);

            // Update all coloring
            for (int ndx = roiIndex; ndx < this.NumberROIs; ndx++)
                SetRoiColor(ndx);

            // Highlight the most recent ROI
            if (this.NumberROIs > 0)
                this.HighlightROI(Math.Min(roiIndex, NumberROIs - 1), true);
            else
                this.CurrentROI = ROI_NULL;

            this.ToggleButtons();

            _isBusy = false;
        }

        /// <summary>
        /// Synchronized a ROI from the UI spectrum to the ROI list
        /// </summary>
        /// <param name="roiItem"></param>
        /// <param name="roiIndex"></param>
        private void ROIUpdateBounds(RoiData roiItem, int roiIndex)
        {
            // Check for a valid holder
            if (roiIndex < 0 || roiIndex >= _RoiData.Count) return;

            // Lets update our cache and the grid
            grdROIData.SetTextMatrix(roiIndex, (int)GRID_COL.Lower, String.Format("{0:0.00###}", roiItem.LowerBound * uiSpectrum.XAxisInc));
            grdROIData.SetTextMatrix(roiIndex, (int)GRID_COL.Upper, String.Format("{0:0.00###}", roiItem.UpperBound * uiSpectrum.XAxisInc));
            // Equal bounds, such as the 0–0 of a new ROI, are not drawn.
            if (roiItem.UpperBound != roiItem.LowerBound) uiSpectrum.ROIPlotDraw(roiItem.LowerBound, roiItem.UpperBound, roiItem.Plot);
            _RoiData[roiIndex] = roiItem;
        }

        /// <summary>
        /// Update the ROI grid and plots
        /// </summary>
        private void ROIUpdateBounds(int lowerBound, int upperBound, int roiIndex)
        {
            // Check for a valid holder
            if (roiIndex < 0 || roiIndex >= _RoiData.Count) return;

            RoiData roiItem = _RoiData[roiIndex];
            // Bounds are ordered here, so callers may pass them in either order.
            roiItem.LowerBound = Math.Min(lowerBound, upperBound);
            roiItem.UpperBound = Math.Max(lowerBound, upperBound);
            this.ROIUpdateBounds(roiItem, roiIndex);
        }

        /// <summary>
        /// Update the ROI limits and plot - when the histogram size changes
        /// </summary>
        private void ROIUpdatePlots(bool sizeChanged)
        {
            for (int n = 0; n < _RoiData.Count; n++)
            {
                // External sync calls to the "active" ROI data
                RoiData roiItem = _RoiData[n];

                // If the size changed, check the limits
                if (sizeChanged)
                {
                    // This runs only when the bin count changed. Clamped bounds are stored back
                    // and the grid text is refreshed.
                    bool updateLimits = this.ROICheckLimits(ref roiItem);
                    if (updateLimits)
                    {
                        _RoiData[n] = roiItem;
                        grdROIData.SetTextMatrix(n, (int)GRID_COL.Lower, String.Format("{0:0.00###}", roiItem.LowerBound * uiSpectrum.XAxisInc));
                        grdROIData.SetTextMatrix(n, (int)GRID_COL.Upper, String.Format("{0:0.00###}", roiItem.UpperBound * uiSpectrum.XAxisInc));
                    }
                }

                if (roiItem.UpperBound != roiItem.LowerBound)
                {
                    // Only filled ROIs are redrawn. Statistics still update for every ROI with a
                    // non-zero width.
                    if (roiItem.Fill)
                        uiSpectrum.ROIPlotDraw(roiItem.LowerBound, roiItem.UpperBound, roiItem.Plot);
                    this.ROIUpdateStatistics(n);
                }
            }

            // Keeps the spectrum cursor on the selected ROI after the bounds may have been
            // clamped.
            if (this.HasActiveRoi) uiSpectrum.ROICursorUpdate(_RoiData[CurrentROI].LowerBound, _RoiData[CurrentROI].UpperBound);
        }

        /// <summary>
        /// Update the statistics for all the fields in teh list
        /// </summary>
        private void ROIUpdateStatistics()
        {
            for (int n = 0; n < _RoiData.Count; n++) ROIUpdateStatistics(n);
        }

        /// <summary>
        /// CHeck the ROI boundaries against the limits of the main spectrum data
        /// </summary>
        /// <param name="roiItem"></param>
        /// <returns></returns>
        private bool ROICheckLimits(ref RoiData roiItem)
        {
            // Bounds are bin indices. They are clamped to [0, bins - 1] when data is present, and
            // only clamped at 0 when it is not. For example, with 1024 bins an upper bound of 2000
            // becomes 1023.
            int histogramBins = uiSpectrum.HistogramBins;
            bool hasData = histogramBins != 0;
            bool reflectChanges = false;
            int temporaryRoi;

            // Cannot have the ranges reversed
            if (roiItem.UpperBound < roiItem.LowerBound)
            {
                temporaryRoi = roiItem.LowerBound;
                roiItem.LowerBound = roiItem.UpperBound;
                roiItem.UpperBound = temporaryRoi;
                reflectChanges = true;
            }

            // Do not allow the ROIs to exceed the upper boun
            if (hasData && (roiItem.UpperBound > histogramBins - 1))
            {
                roiItem.UpperBound = histogramBins - 1;
                reflectChanges = true;
            }
            else if (roiItem.UpperBound < 0)
            {
                roiItem.UpperBound = 0;
                reflectChanges = true;
            }

            // Do not allow the ROIs to exceed the upper boun
            if (hasData && (roiItem.LowerBound > histogramBins - 1))
            {
                roiItem.LowerBound = histogramBins - 1;
                reflectChanges = true;
            }
            else if (roiItem.LowerBound < 0)
            {
                roiItem.LowerBound = 0;
                reflectChanges = true;
            }

            return reflectChanges;
        }

        /// <summary>
        /// Update the ROI statistics for an individual ROI
        /// </summary>
        private void ROIUpdateStatistics(int roiIndex)
        {
            Spectrum mainSpectrum = uiSpectrum.MainSpectrum;

            if (roiIndex < 0 || roiIndex >= _RoiData.Count) return;
            if (mainSpectrum.Length == 0) return;

            RoiData roiItem = _RoiData[roiIndex];
            roiItem.FitFailed = true;

            // The sum below includes UpperBound, so UpperBound must be a valid index into the
            // spectrum. Zero-width ROIs are skipped.
            if (roiItem.UpperBound == roiItem.LowerBound || roiItem.UpperBound >= mainSpectrum.Length) return;

            // Compute Events and OCR for the specified ROI - Don't forget to divide by 1000 to convert real-time to seconocds
            double events = 0;
            double[] dSpectrum = mainSpectrum.Data;
            for (int n = roiItem.LowerBound; n <= roiItem.UpperBound; n++) events += dSpectrum[n];

            roiItem.NumberEvents = (int)events;
            // A RealTime of 0 gives 0 instead of dividing by zero. For example, 50000 events with
            // RealTime = 10 gives 50000 / 10000 = 5.00000 in the OCR column.
            roiItem.OCR = this.RealTime == 0 ? 0 : events / (this.RealTime * 1000);
            grdROIData.SetTextMatrix(roiIndex, (int)GRID_COL.Events, roiItem.NumberEvents.ToString());
            grdROIData.SetTextMatrix(roiIndex, (int)GRID_COL.OCR, String.Format(FORMAT_STRING, roiItem.OCR));




            // Gaussian Fit
            try
            {
                // A fit without a result shows "-" in Mean and FWHM, and the ROI stays marked as
                // failed.
                CurveFitting.Description? gausFit = CurveFitting.Gaussian.Fit(dSpectrum, (uint)roiItem.LowerBound, (uint)roiItem.UpperBound);
                if (!gausFit.HasValue)
                {
                    SetRoiFitFailed(roiIndex);
                    return;
                }

                // This converts Gaussian sigma to full width at half maximum (2.355 is about
                // 2*sqrt(2 ln 2)). For example, sigma = 4 bins gives FWHM = 9.42 bins. It is still
                // in bins here and is scaled by XAxisInc only when displayed.
                roiItem.GaussianFwhm = gausFit.Value.StdDev*2.355;
                roiItem.GaussianMean = gausFit.Value.Mean;


                // Compute Peak Values on the background-subtracted spectrum, in unscaled bins
                CurveFitting.Peak peak = _fitter.ComputeWithBackground(dSpectrum,
                            (uint)roiItem.LowerBound, (uint)roiItem.UpperBound).SubtractedPeak;

                roiItem.FWHM = peak.Resolution;
                roiItem.Mean = peak.Position;
                roiItem.FitFailed = false;




                SetStatisticsText(roiIndex, roiItem);

                
            }
            catch (CurveFitting.FitterException)
            {
                SetRoiFitFailed(roiIndex);
            }
            catch (IndexOutOfRangeException)
            {
                SetRoiFitFailed(roiIndex);
            }
            finally
            {
                _RoiData[roiIndex] = roiItem;
                if (roiIndex == this.CurrentROI) ToggleButtons();
            }

        }

        private void SetRoiFitFailed(int roiIndex)
        {
            grdROIData.SetTextMatrix(roiIndex, (int)GRID_COL.Mean, NO_DATA);
            grdROIData.SetTextMatrix(roiIndex, (int)GRID_COL.FWHM, NO_DATA);
        }
        
        /// <summary>
        /// Toggle the calibration button based on whether you have data to calibrate on
        /// </summary>
        private void ToggleButtons()
        {
            cmdDelete.Enabled = this.HasActiveRoi;

            // These guards keep this usable before the constructor has created the menu items.
            if (!(mnuDeleteROI is null)) mnuDeleteROI.Enabled = cmdDelete.Enabled;

            // CurrentROI >= 0 is tested first, so the grid and list lookups never run with
            // ROI_NULL. Calibrate and optimize need a numeric calibration energy, a successful
            // fit, and EnableCalibration.
            cmdOptimizeGain.Enabled = cmdCalibrate.Enabled = 
                CurrentROI >= 0 &&
                QUARONIX.Components.SysUtilities.IsNumeric(grdROIData.TextMatrix(CurrentROI, (int)GRID_COL.CalEnergy)) &&
                !_RoiData[this.CurrentROI].FitFailed &&
                EnableCalibration;

            if (!(mnuCalibrateROI is null)) mnuCalibrateROI.Enabled = cmdCalibrate.Enabled;
        }

        /// <summary>
        /// Highlight a single ROI - internal
        /// </summary>
        private void HighlightROI(int roiIndex, bool isHighlight)
        {
            if (roiIndex >= grdROIData.Rows || roiIndex < 0) return;

            // Unhighlighting sets CurrentROI to ROI_NULL whatever row is passed, so callers
            // unhighlight the current ROI before highlighting another.
            string key = isHighlight ? ROI_SELECTED_KEY : null;
            grdROIData.SetImage(roiIndex, (int)GRID_COL.ROI, key);
            if (isHighlight)
            {
                this.CurrentROI = roiIndex;
                this.ROIHighlightCurrentBounds();
            }
            else
            {
                this.CurrentROI = ROI_NULL;
                uiSpectrum.ROICursorDeActivate();
            }
            this.ToggleButtons();
        }

        /// <summary>
        /// Highlight the current boundaries
        /// </summary>
        private void ROIHighlightCurrentBounds()
        {
            if (!this.HasActiveRoi) return;
            uiSpectrum.ROICursorActivate(_RoiData[CurrentROI].LowerBound, _RoiData[CurrentROI].UpperBound, _RoiData[CurrentROI].Color);
            // The spectrum cursor can only be moved when the ROI it shows is unlocked.
            uiSpectrum.ROICursorLocked = _RoiData[CurrentROI].Locked;
        }

        /// <summary>
        /// Generate a ROI color always starting with something different from the default colors (blue and red)
        /// </summary>
        private static Color ROIColors(int roiIndex)
        {
            // Collect all color property names
            const int SKIP = 10; // skip the "blue" and whatever else wuold conflict with the Gaussian curve color scheme
            PropertyInfo[] propertiesInfo = typeof(System.Drawing.Color).GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
            // Takes the public static Color properties, skips the first SKIP of them, and wraps
            // around by position. With P properties, ROI k gets property (k mod (P - 10)) + 10, so
            // colours repeat after P - 10 ROIs. Colour depends only on position, so deleting an
            // ROI recolours the ones after it.
            return (Color)propertiesInfo[roiIndex % (propertiesInfo.Length - SKIP) + SKIP].GetValue(null, null);
        }

        /// <summary>
        /// Compute ROI ratio needed for calibration
        /// </summary>
        public double ROICalculateRatio()
        {
            if (!this.HasActiveRoi) return 0;

            RoiData roiItem = _RoiData[CurrentROI];
            string calNumber = grdROIData.TextMatrix(CurrentROI, (int)GRID_COL.CalEnergy);

            if (!QUARONIX.Components.SysUtilities.IsNumeric(calNumber)) return 0.0;

            roiItem.CalibrationEnergy = Double.Parse(calNumber);
            if (roiItem.GaussianMean == 0 || roiItem.CalibrationEnergy == 0) return 0.0;

            // The ratio is calibration energy over peak energy. For example, 5.9 keV with a
            // Gaussian mean of 590 bins and an increment of 0.01 gives 5.9 / 5.9 = 1.0. It returns
            // 0 when there is no selection, the text is not numeric, or the mean or energy is
            // zero.
            double ratio = roiItem.CalibrationEnergy / (roiItem.GaussianMean * uiSpectrum.XAxisInc);
            return ratio;
        }

        /// <summary>
        /// Scale all ROI limits based on the scale transform
        /// </summary>
        public void ROIScaleLimits(double roiScale)
        {
            for (int n = 0; n < _RoiData.Count; n++)
            {
                // Locked ROIs keep their bin bounds when the scale changes.
                if (_RoiData[n].Locked) continue;

                RoiData roiItem = _RoiData[n];
                // For example, bounds 100–200 scaled by 1.5 become 150–300, then are clamped to
                // the histogram.
                roiItem.LowerBound = Convert.ToInt32(roiItem.LowerBound * roiScale);
                roiItem.UpperBound = Convert.ToInt32(roiItem.UpperBound * roiScale);
                ROICheckLimits(ref roiItem);
                ROIUpdateBounds(roiItem, n);

                if (n == CurrentROI) uiSpectrum.ROICursorUpdate(roiItem.LowerBound, roiItem.UpperBound);
            }
        }
        #endregion

        #region UI Event Handlers (customers of events from the inner objects)
        /// <summary>
        /// Insert a new ROI
        /// </summary>
        private void grdROIData_NewRowRequested(object sender, EventArgs e)
        {
            ROIAdd();
        }

        /// <summary>
        /// Delegate - Cell was clicked - change the highlight, fill or locked attributes
        /// </summary>
        private void grdROIData_CellClicked(object sender, UIInputGridCellEventArgs e)
        {
            switch ((GRID_COL)e.CellCol)
            {
                case GRID_COL.ROI:
                    int existingRow = CurrentROI;
                    this.HighlightROI(existingRow, false);
                    // Clicking the selected ROI cell again deselects it and leaves no ROI current.
                    if (e.CellRow !=existingRow) this.HighlightROI(e.CellRow, true);
                    break;
                
                case GRID_COL.Locked:
                    ToggleROILocked(e.CellRow, !_RoiData[e.CellRow].Locked);
                    break;

                case GRID_COL.Fill:
                    ToggleROIFilled(e.CellRow, !_RoiData[e.CellRow].Fill);
                    break;
            }
        }

        /// <summary>
        /// Delegate - Column header clicked - change all statistics from mean and FWHM in X Bins to calibrated
        /// </summary>
        private void grdROIData_HeaderClicked(object sender, UIInputGridCellEventArgs e)
        {
            switch ((GRID_COL)e.CellCol)
            {
                case GRID_COL.FWHM:
                case GRID_COL.Mean:
                    ToggleRoiCalculation(e.CellCol, e.CellText);
                    break;
            }
        }

        /// <summary>
        /// Update the ROI's UI spectrum and possibly the current ROI
        /// </summary>
        private void ToggleROILocked(int row, bool locked)
        {
            RoiData roiItem = _RoiData[row];
            roiItem.Locked = locked;
            _RoiData[row] = roiItem;
            string key = locked ? ROI_LOCKED_KEY : null;
            grdROIData.SetImage(row, (int)GRID_COL.Locked, key);

            // Toggle the ROI cursor lock if applicable
            if (row == CurrentROI) uiSpectrum.ROICursorLocked = locked;
        }

        /// <summary>
        /// Update the ROI's UI spectrum flag
        /// </summary>
        private void ToggleROIFilled(int row, bool fill)
        {
            RoiData roiItem = _RoiData[row];
            roiItem.Fill = fill;
            _RoiData[row] = roiItem;
            string key = fill ? ROI_FILL_KEY : null;
            grdROIData.SetImage(row, (int)GRID_COL.Fill, key);
            roiItem.Plot.Visible = fill;

            // Toggle the plot on/off for this ROI
            if (roiItem.Fill) uiSpectrum.ROIPlotDraw(roiItem.LowerBound, roiItem.UpperBound, roiItem.Plot);
        }

        /// <summary>
        /// Update the ROI export results
        /// </summary>
        private void ToggleRoiCalculation(int col, string currentHeader)
        {
            // The value is true when the header does not yet say "Gau", meaning the column
            // switches to Gaussian values. For example, "Mean" becomes "Gau-Mean", and clicking
            // again switches it back.
            bool isCurrentGaussian = !currentHeader.Contains("Gau");
            string headerText = isCurrentGaussian ? "Gau-" : "";
            switch (col)
            {
                case (int)GRID_COL.FWHM:
                    headerText += "FWHM";
                    break;
                case (int)GRID_COL.Mean:
                    headerText += "Mean";
                    break;
            }
            grdROIData.SetHeaderText(col, headerText);

            // Update all cells in the grid
            for (int roiIndex = 0; roiIndex < _RoiData.Count; roiIndex++)
            {
                SetStatisticsText(roiIndex, col, isCurrentGaussian, _RoiData[roiIndex]);
            }
        }

        /// <summary>
        /// Swap values in table based on Gaussian or Mean and other statistics
        /// </summary>
        /// <param name="roiIndex"></param>
        /// <param name="col"></param>
        /// <param name="isGaussian"></param>
        /// <param name="roiItem"></param>
        private void SetStatisticsText(int roiIndex, int col, bool isGaussian, RoiData roiItem)
        {
            double value = 0.0;
            switch (col)
            {
                case (int)GRID_COL.FWHM:
                    value = isGaussian ? roiItem.GaussianFwhm : roiItem.FWHM;
                    break;
                case (int)GRID_COL.Mean:
                    value = isGaussian ? roiItem.GaussianMean : roiItem.Mean;
                    break;
            }

            if (roiItem.FitFailed)
            {
                grdROIData.SetTextMatrix(roiIndex, col, NO_DATA);
                return;
            }

            // Stored values are in bins. For example, a mean of 590 with an increment of 0.01
            // displays as 5.90000.
            grdROIData.SetTextMatrix(roiIndex, col, String.Format(FORMAT_STRING, value * uiSpectrum.XAxisInc));
        }

        private void SetStatisticsText(int roiIndex, RoiData roiItem)
        {
            bool isCurrentGaussian;
            foreach (int col in new int[2] { (int)GRID_COL.FWHM, (int)GRID_COL.Mean })
            {
                // The current header text decides whether the Gaussian or the background-fitted
                // value is shown.
                isCurrentGaussian = grdROIData.HeaderText(col).Contains("Gau");
                SetStatisticsText(roiIndex, col, isCurrentGaussian, roiItem);
            }
        }

        /// <summary>
        /// Cell was changed - synchronize the entires in the listb ox with the data in the plot/ROI
        /// </summary>
        private void grdROIData_CellUpdated(object sender, UIInputGridCellEventArgs e)
        {
            // only lower and upper are applicable - but then only within limits
            if (_RoiData[e.CellRow].Locked) if (e.CellCol == (int)GRID_COL.Upper || e.CellCol == (int)GRID_COL.Lower) return;

            if (CurrentROI != e.CellRow)
            {
                this.HighlightROI(CurrentROI, false);
                this.HighlightROI(e.CellRow, true);
            }

            switch (e.CellCol)
            {
                case (int)GRID_COL.CalEnergy:
                    grdROIData.CellText = e.CellText;
                    this.ToggleButtons();
                    break;
            }
        }

        /// <summary>
        /// Cell was changed - synchronize the entires in the listb ox with the data in the plot/ROI
        /// </summary>
        private void grdROIData_CellUpdateDone(object sender, UIInputGridCellEventArgs e)
        {
            // External sync calls to the "active" ROI data
            RoiData roiItem = _RoiData[e.CellRow];

            // only lower and upper are applicable - but then only within limits
            if (roiItem.Locked) if (e.CellCol == (int)GRID_COL.Upper || e.CellCol == (int)GRID_COL.Lower) return;

            // A bound that is no number is refused, and the cell shows the bound again.
            double bound = 0;
            if (e.CellCol == (int)GRID_COL.Upper || e.CellCol == (int)GRID_COL.Lower)
                if (!Double.TryParse(e.CellText, out bound)) { this.ROIUpdateBounds(roiItem, e.CellRow); return; }

            bool roiBoundChanged = false;
            switch (e.CellCol)
            {
                case (int)GRID_COL.Upper:
                    // Converts the typed energy to a bin index. For example, 5.127 / 0.01 = 512.7
                    // becomes bin 513. Convert.ToInt32 rounds exact halves to the even integer.
                    roiItem.UpperBound = Convert.ToInt32(bound / uiSpectrum.XAxisInc);
                    roiBoundChanged = true;
                    break;

                case (int)GRID_COL.Lower:
                    roiItem.LowerBound = Convert.ToInt32(bound / uiSpectrum.XAxisInc);
                    roiBoundChanged = true;
                    break;

                case (int)GRID_COL.CalEnergy:
                    if (QUARONIX.Components.SysUtilities.IsNumeric(e.CellText)) roiItem.CalibrationEnergy = Double.Parse(e.CellText);
                    break;
            }

            if (roiBoundChanged)
            {
                // User input may be reversed or outside the histogram. It is swapped and clamped
                // before being drawn and used for statistics.
                this.ROICheckLimits(ref roiItem);
                this.ROIUpdateBounds(roiItem, e.CellRow);
                this.ROIUpdateStatistics(e.CellRow);
                roiItem = _RoiData[e.CellRow];

                if (e.CellRow == this.CurrentROI) uiSpectrum.ROICursorUpdate(roiItem.LowerBound, roiItem.UpperBound);
            }

            // The copy is stored back only for columns that changed it, so other columns never
            // overwrite the stored ROI.
            if (roiBoundChanged || e.CellCol == (int)GRID_COL.CalEnergy) _RoiData[e.CellRow] = roiItem;
        }

        /// <summary>
        /// Set the boundaries based on the ROI cursors in the spectrum window
        /// </summary>
        private void uiSpectrum_ROIUpdated(object sender, RoiUpdateEventArgs e)
        {
            this.ROIUpdateBounds(e.LowerBound, e.UpperBound, this.CurrentROI);
            this.ROIUpdateStatistics(this.CurrentROI);
        }

        /// <summary>
        /// Set the boundaries based on auto estimated use ROI
        /// </summary>
        private void uiSpectrum_ROIAutoEstimated(object sender, RoiUpdateEventArgs e)
        {
            // Find out if we've landed into another ROI
            int foundROI = ROI_NULL;

            for (int n = 0; n < _RoiData.Count; n++)
            {
                if (_RoiData[n].Locked) continue;
                // The first unlocked ROI that contains the clicked location wins.
                if (_RoiData[n].LowerBound <= e.CurrentLocation && _RoiData[n].UpperBound >= e.CurrentLocation) { foundROI = n; break; }
            }
            if (foundROI >= 0 && foundROI != CurrentROI)
            {
                this.HighlightROI(CurrentROI, false);
                this.HighlightROI(foundROI, true);
            }
            else if (CurrentROI < 0)
            {
                this.ROIAdd();
            }

            this.ROIUpdateBounds(e.LowerBound, e.UpperBound, this.CurrentROI);
            this.ROIHighlightCurrentBounds();
            this.ROIUpdateStatistics(CurrentROI);
        }

        /// <summary>
        /// Add a new ROI and set the bounds based on auto estimated use ROI
        /// </summary>
        private void uiSpectrum_NeedAddRoi(object sender, RoiUpdateEventArgs e)
        {
            int roiIndex = this.ROIAdd();
            this.ROIUpdateBounds(e.LowerBound, e.UpperBound, roiIndex);
            this.ROIHighlightCurrentBounds();
            this.ROIUpdateStatistics(roiIndex);
        }
        #endregion

        #region Help Strings
        protected virtual void OnROICalibrateNeeded()
        {
            if (ROICalibrateNeeded != null) ROICalibrateNeeded(this, new EventArgs());
        }

        /// <summary>
        /// Calibration is only enabled when a subscriber handles the calibration request
        /// </summary>
        private void UISpectrumROI_Load(object sender, EventArgs e)
        {
            // This depends on a calibration subscriber being attached before Load runs. Setting
            // EnableCalibration later overrides it.
            this.EnableCalibration = ROICalibrateNeeded != null;
        }

        private void calibrateMenu_Click(object sender, EventArgs e)
        {
            OnROICalibrateNeeded();
        }

        private void addROIMenu_Click(object sender, EventArgs e)
        {
            this.ROIAdd();
        }

        private void deletROIMenu_Click(object sender, EventArgs e)
        {
            if (!HasActiveRoi) return;
            bool cancelled = false;

            RoiData roi = _RoiData[this.CurrentROI];
            // Confirmation is asked only when the ROI has non-zero bounds. A fresh 0–0 ROI is
            // removed at once. The Delete button never asks.
            if (roi.UpperBound != 0 || roi.LowerBound != 0)
            {
                DialogResult response = MessageBox.Show(
                    "The selected ROI region is non-zero, are you sure you want to delete it?" + "\r\n\r\n" +
                    "Press OK to continue, or cancel to return to ProSpect.",
                    "ProSpect Option",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                cancelled = response == DialogResult.Cancel;
            }
            if (!cancelled) this.ROIDelete(CurrentROI);
        }

        private void cmdCalibrate_Click(object sender, EventArgs e)
        {
            // Any open cell edit box is closed before the calibration request is raised.
            grdROIData.HideInputTextBox();
            OnROICalibrateNeeded();
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            if (!this.HasActiveRoi) return;
            this.ROIDelete(CurrentROI);
        }

        private void OnDeleteHover(object sender, EventArgs e)
        {
            if (!HasActiveRoi) return;

            grdROIData.SetRowBackColor(CurrentROI, Color.Yellow);
        }

        private void OnDeleteLeave(object sender, EventArgs e)
        {
            if (!HasActiveRoi) return;
            grdROIData.SetRowBackColor(CurrentROI, Color.White);
            // Resetting the row to white also clears the ROI colour cell, so that colour is
            // restored here.
            grdROIData.SetCellBackColor(CurrentROI, (int)GRID_COL.ROI, ROIColors(CurrentROI));
        }

        private void OnCalibrateHover(object sender, EventArgs e)
        {
            if (!HasActiveRoi) return;
            if (cmdCalibrate.Enabled) grdROIData.SetCellBackColor(CurrentROI, (int)GRID_COL.CalEnergy, Color.Yellow);
        }

        private void OnCalibrateLeave(object sender, EventArgs e)
        {
            if (!HasActiveRoi) return;
            grdROIData.SetCellBackColor(CurrentROI, (int)GRID_COL.CalEnergy, Color.White);
        }

        private void cmdOptimizeGain_Click(object sender, EventArgs e)
        {
            grdROIData.HideInputTextBox();
            if (this.ROIOptimizeGainNeeded != null) this.ROIOptimizeGainNeeded(this, new EventArgs());
        }

        public void NameCalibrationButtons(string calibrate, string optimize)
        {
            cmdCalibrate.Text = calibrate;
            cmdOptimizeGain.Text = optimize;
        }
        #endregion

        #region Nested Types
        /// <summary>
        /// Columns of the ROI grid
        /// </summary>
        private enum GRID_COL : int
        {
            /// <summary>
            /// These values must match the positions in the header set in the constructor, where
            /// column 0 is the empty field before "ROI".
            /// </summary>
            ROI = 1,
            Locked = 2,
            Fill = 3,
            Lower = 4,
            Upper = 5,
            Events = 6,
            OCR = 7,
            Mean = 8,
            FWHM = 9,
            CalEnergy = 10,
        }

        /// <summary>
        /// Cached information for a single ROI
        /// </summary>
        private struct RoiData
        {
            /// <summary>
            /// RoiData is a value type, so any change made to a copy taken from _RoiData must be
            /// stored back with _RoiData[index] = copy, or it is lost. Plot is a reference, so
            /// changes to the plot itself are shared.
            /// </summary>
            public int LowerBound;
            public int UpperBound;
            public bool Locked;
            public bool Fill;
            public double CalibrationEnergy;
            public int NumberEvents;
            public bool FitFailed;
            public double OCR;
            public double GaussianMean;
            public double GaussianFwhm;
            public double Mean;
            public double FWHM;
            public NationalInstruments.UI.WaveformPlot Plot;
            public Color Color;
        }
        #endregion

    }
}
