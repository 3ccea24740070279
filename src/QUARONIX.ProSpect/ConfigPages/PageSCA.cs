using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using QUARONIX.Components;

namespace QUARONIX.ProSpect.ConfigPages
{
    /// <summary>
    /// The SCA page: the single channel analyzer windows of the active channel, in MCA bins. The
    /// windows are usually taken from the MCA ROIs (Insert ROI, Sync All ROIs); Apply writes them
    /// to the board.
    /// </summary>
    public class PageSCA : ConfigPage
    {
        /// <summary>Asks for the active MCA ROI to be inserted as an SCA window.</summary>
        public event EventHandler InsertRoiRequested;

        /// <summary>Asks for the SCA windows to be replaced by all MCA ROIs.</summary>
        public event EventHandler SyncAllRoiRequested;

        /// <summary>Marks the start of the SCA windows in an SCA data file.</summary>
        private const string FILE_SECTION = "[SCA]";

        private const int COL_LOW = 1;
        private const int COL_HIGH = 2;
        private const int COL_LOW_KEV = 3;
        private const int COL_HIGH_KEV = 4;
        private const int COL_COUNTS = 5;

        private DataGridView gridSca;
        private Button cmdInsertRoi;
        private Button cmdSyncAllRois;
        private Button cmdDelete;
        private Button cmdReadCounts;
        private Button cmdApply;

        /// <summary>keV per bin.</summary>
        private double _BinWidth = 0.0;
        private bool _Modified;
        private bool _Updating;

        public PageSCA(HandelWrap handelWrapRef)
            : base(handelWrapRef)
        {
            PageName = "SCA";

            InitializeComponent();
        }

        public static string FileSuffix
        {
            get { return "sca"; }
        }

        public static string FileDescription
        {
            get { return "SCA data"; }
        }

        public override bool NeedApply
        {
            get { return base.NeedApply || _Modified; }
        }

        private void InitializeComponent()
        {
            // Sized first: the anchored controls keep their distances to this size's edges.
            Size = new Size(240, 400);

            gridSca = new DataGridView
            {
                Location = new Point(3, 3),
                Size = new Size(232, 300),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = true,
                AllowUserToDeleteRows = true,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                Font = new Font("Arial", 8.25F)
            };
            gridSca.Columns.Add("colSca", "SCA");
            gridSca.Columns.Add("colLow", "Low");
            gridSca.Columns.Add("colHigh", "High");
            gridSca.Columns.Add("colLowKev", "Low (keV)");
            gridSca.Columns.Add("colHighKev", "High (keV)");
            gridSca.Columns.Add("colCounts", "Counts");
            foreach (DataGridViewColumn c in gridSca.Columns)
            {
                c.Width = 60;
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                c.ReadOnly = c.Index != COL_LOW && c.Index != COL_HIGH;
            }
            gridSca.Columns[0].Width = 36;
            gridSca.CellValueChanged += gridSca_Changed;
            gridSca.RowsRemoved += gridSca_Changed;

            cmdInsertRoi = AddButton("Insert ROI", 3, 310);
            cmdSyncAllRois = AddButton("Sync All ROIs", 81, 310);
            cmdDelete = AddButton("Delete", 159, 310);
            cmdReadCounts = AddButton("Read Counts", 3, 344);
            cmdApply = AddButton("Apply", 159, 344);

            cmdInsertRoi.Click += delegate { if (InsertRoiRequested != null) InsertRoiRequested(this, EventArgs.Empty); };
            cmdSyncAllRois.Click += delegate { if (SyncAllRoiRequested != null) SyncAllRoiRequested(this, EventArgs.Empty); };
            cmdDelete.Click += cmdDelete_Click;
            cmdReadCounts.Click += cmdReadCounts_Click;
            cmdApply.Click += delegate { Apply(); };

            Controls.Add(gridSca);
        }

        private Button AddButton(string text, int left, int top)
        {
            Button b = new Button
            {
                Text = text,
                Location = new Point(left, top),
                Size = new Size(76, 28),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left,
                Font = new Font("Arial", 8.25F)
            };
            Controls.Add(b);
            return b;
        }

        protected override void InitControlDisableList()
        {
            foreach (Control c in new Control[] { cmdInsertRoi, cmdSyncAllRois, cmdDelete, cmdApply, cmdReadCounts })
            {
                _ControlsDisableOnRunning.Add(c);
                _ControlsDisableOnDisconnect.Add(c);
            }
            _ControlsDisableOnDisconnect.Add(gridSca);
        }

        protected override void InitHandelDependentUI()
        {
            cmdReadCounts.Visible = HandelUdxp.SupportsScaReadout(_Handel);

            // Boards that read the SCA counts during a run keep the button usable then.
            if (_Handel.Board.SupportsScaReadoutDuringRun)
                _ControlsDisableOnRunning.Remove(cmdReadCounts);
        }

        /// <summary>
        /// Reads the SCA windows of the active channel from the board; unapplied edits are lost.
        /// </summary>
        protected override void UpdateFormData(bool refreshHiddenInputs)
        {
            base.UpdateFormData(refreshHiddenInputs);

            if (!_Handel.CanTalk)
                return;

            bool notFound = false;
            int count = (int)_Handel.GetAcquisitionValue("number_of_scas", ref notFound);
            int[] lower = new int[count];
            int[] upper = new int[count];

            for (int i = 0; i < count; i++)
            {
                string tag = "sca" + i.ToString() + "_";
                lower[i] = (int)_Handel.GetAcquisitionValue(tag + "lo");
                upper[i] = (int)_Handel.GetAcquisitionValue(tag + "hi");
            }

            SetScas(lower, upper, true);
            _Modified = false;
        }

        /// <summary>
        /// Sets the SCA windows from the given limits (in bins): with <paramref name="sync"/>
        /// they replace all windows, otherwise they are added to them. The windows are written to
        /// the board by Apply.
        /// </summary>
        /// <returns>True when there were windows to insert.</returns>
        public bool InsertScas(int[] lowerLimits, int[] upperLimits, bool sync)
        {
            if (lowerLimits.Length == 0)
                return false;

            SetScas(lowerLimits, upperLimits, !sync);
            _Modified = true;
            return true;
        }

        private void SetScas(int[] lowerLimits, int[] upperLimits, bool keepExisting)
        {
            _Updating = true;
            try
            {
                if (!keepExisting)
                    gridSca.Rows.Clear();

                for (int i = 0; i < lowerLimits.Length; i++)
                {
                    gridSca.Rows.Add(null, lowerLimits[i], upperLimits[i]);
                }

                RefreshRows();
            }
            finally
            {
                _Updating = false;
            }
        }

        /// <summary>
        /// Numbers the windows and shows their limits in keV.
        /// </summary>
        private void RefreshRows()
        {
            foreach (DataGridViewRow row in gridSca.Rows)
            {
                if (row.IsNewRow)
                    continue;

                row.Cells[0].Value = row.Index;
                row.Cells[COL_LOW_KEV].Value = ToKev(row.Cells[COL_LOW].Value);
                row.Cells[COL_HIGH_KEV].Value = ToKev(row.Cells[COL_HIGH].Value);
            }
        }

        private string ToKev(object bin)
        {
            int value;
            if (_BinWidth <= 0 || bin == null || !int.TryParse(bin.ToString(), out value))
                return null;

            return string.Format("{0:0.000}", value * _BinWidth);
        }

        /// <summary>
        /// The windows in the grid; rows whose limits are not whole numbers are left out.
        /// </summary>
        private void GetScas(out double[] lower, out double[] upper)
        {
            var lo = new List<double>();
            var hi = new List<double>();

            foreach (DataGridViewRow row in gridSca.Rows)
            {
                int l, h;
                if (!row.IsNewRow && row.Cells[COL_LOW].Value != null && row.Cells[COL_HIGH].Value != null &&
                    int.TryParse(row.Cells[COL_LOW].Value.ToString(), out l) && int.TryParse(row.Cells[COL_HIGH].Value.ToString(), out h))
                {
                    lo.Add(l);
                    hi.Add(h);
                }
            }

            lower = lo.ToArray();
            upper = hi.ToArray();
        }

        /// <summary>
        /// Writes the SCA windows of the active channel to the board.
        /// </summary>
        private void ApplyScas()
        {
            double[] lower, upper;
            GetScas(out lower, out upper);

            _Handel.SetScaInformation(_Handel.Channels.ActiveIndex, lower, upper);
            _Modified = false;
            OnAcquisitionChangesApplied();
        }

        public override void Apply()
        {
            base.Apply();

            try
            {
                ApplyScas();
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }

        /// <summary>
        /// Shows one count per SCA window.
        /// </summary>
        public void DisplayScaData(double[] scaData)
        {
            _Updating = true;
            try
            {
                foreach (DataGridViewRow row in gridSca.Rows)
                {
                    if (!row.IsNewRow)
                        row.Cells[COL_COUNTS].Value = (row.Index < scaData.Length) ? (object)scaData[row.Index] : null;
                }
            }
            finally
            {
                _Updating = false;
            }
        }

        /// <summary>
        /// New MCA bin width in eV.
        /// </summary>
        public void SetBinWidth(double binWidth)
        {
            _BinWidth = binWidth / 1000.0;

            _Updating = true;
            try
            {
                RefreshRows();
            }
            finally
            {
                _Updating = false;
            }
        }

        /// <summary>
        /// Loads the SCA windows from a file written by SaveScaData and applies them.
        /// </summary>
        public void OpenScaLimits(string fileName)
        {
            var lower = new List<int>();
            var upper = new List<int>();
            bool inSection = false;

            foreach (string line in File.ReadAllLines(fileName))
            {
                if (!inSection)
                {
                    inSection = line.Trim() == FILE_SECTION;
                    continue;
                }

                string[] fields = line.Split('\t');
                int l, h;
                if (fields.Length >= 3 && int.TryParse(fields[1], out l) && int.TryParse(fields[2], out h))
                {
                    lower.Add(l);
                    upper.Add(h);
                }
            }

            if (!inSection)
                throw new IOException("No SCA limits in " + fileName);

            SetScas(lower.ToArray(), upper.ToArray(), false);
            ApplyScas();
        }

        /// <summary>
        /// Writes the header, then one line per SCA window: number, low, high and counts.
        /// </summary>
        public void SaveScaData(StringBuilder header, string filePath)
        {
            if (HandelUdxp.SupportsScaReadout(_Handel))
                DisplayScaData(_Handel.GetScaData());

            StringBuilder data = new StringBuilder(header.ToString());
            data.AppendLine(FILE_SECTION);
            foreach (DataGridViewRow row in gridSca.Rows)
            {
                if (!row.IsNewRow)
                    data.AppendFormat("{0}\t{1}\t{2}\t{3}\r\n", row.Index, row.Cells[COL_LOW].Value, row.Cells[COL_HIGH].Value, row.Cells[COL_COUNTS].Value);
            }

            File.WriteAllText(filePath, data.ToString());
        }

        private void gridSca_Changed(object sender, EventArgs e)
        {
            if (_Updating)
                return;

            _Modified = true;
            _Updating = true;
            try
            {
                RefreshRows();
            }
            finally
            {
                _Updating = false;
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridSca.SelectedRows)
            {
                if (!row.IsNewRow)
                    gridSca.Rows.Remove(row);
            }
        }

        private void cmdReadCounts_Click(object sender, EventArgs e)
        {
            try
            {
                DisplayScaData(_Handel.GetScaData());
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
            }
        }
    }
}
