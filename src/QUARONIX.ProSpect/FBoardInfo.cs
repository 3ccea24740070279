/*
 * Shows a diagnostics window for the board reached through a shared Handel wrapper. It has a
 * status tab and an information tab. Each time a tab is shown, the form queries the board with
 * named BoardOperation calls into byte buffers or integers. It decodes the results into key/value
 * dictionaries and lays them out as pairs of labels. Export re-reads both sets and writes them to
 * a text file. Board failures are not thrown to the caller but reported through the
 * OnHandelException event, leaving the affected dictionary empty or partial. A status-change
 * subscription, removed on dispose, enables the tabs and export only while the board is Ready.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using QUARONIX.Components;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// Wraps a HandelException so that a failed board query can be passed to subscribers of an
    /// ordinary .NET event instead of propagating out of a UI handler.
    /// </summary>
    public sealed class HandelExceptionEventArgs : EventArgs
    {
        public HandelException Exception { get; private set; }

        public HandelExceptionEventArgs(HandelException exception)
        {
            Exception = exception;
        }
    }
    public partial class FBoardInfo : Form
    {
        /// <summary>
        /// Layout in pixels: rows start at y 7 and advance 13 + 5 = 18 per row, with keys at x 7
        /// and values at x 175. For example, the third row sits at y = 7 + 2 × 18 = 43.
        /// </summary>
        private const int LABEL_VERTICAL_PADDING = 5;
        private const int LABEL_HEIGHT = 13;
        private const int LABEL_INITIAL_Y = 7;
        private const int LABEL_KEY_X = 7;
        private const int LABEL_VALUE_X = 175;

        // To access the HandelWrap
        private QUARONIX.Components.HandelWrap _handel;

        /// <summary>
        /// Raised in place of throwing whenever a board query fails. With no subscriber the failure
        /// is silent, and the reader simply returns fewer entries.
        /// </summary>
        public event EventHandler<HandelExceptionEventArgs> OnHandelException;

        /// <summary>
        /// The status tab is filled right away because the designer selects it as the initial tab,
        /// so it would otherwise start empty.
        /// </summary>
        public FBoardInfo(QUARONIX.Components.HandelWrap handel)
        {
            InitializeComponent();
            _handel = handel;
            _handel.StatusChanged += this.Handel_StatusChanged;
            DisplayStatus();
        }

        /// <summary>
        /// Only toggles availability and does not re-read anything. Any status other than Ready
        /// disables both the tabs and export.
        /// </summary>
        private void Handel_StatusChanged(Object sender, QUARONIX.Components.HandelStatusChangeEventArgs statusChangeInfo)
        {
            tabsDiagnostics.Enabled = statusChangeInfo.NewStatus == HandelStatus.Ready;
            btnExport.Enabled = statusChangeInfo.NewStatus == HandelStatus.Ready;
        }
        /// <summary>
        /// Removing the StatusChanged handler matters because the wrapper's event holds a reference
        /// to this form. Without the removal, the disposed form would stay reachable and its
        /// handler would still run on later status changes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && _handel != null)
            {
                _handel.StatusChanged -= Handel_StatusChanged;
                _handel = null;
            }
            base.Dispose(disposing);
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Contents are re-read on every switch, so a tab shows values as of the moment it was
        /// selected and is not refreshed while it stays open.
        /// </summary>
        private void tabsDiagnostics_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabsDiagnostics.SelectedTab == tabStatus)
                DisplayStatus();
            else if (tabsDiagnostics.SelectedTab == tabInformation)
                DisplayBoardInfo();
        }

        /// <summary>
        /// Fills a five-byte buffer through "get_hardware_status" and turns each byte into a named
        /// entry shown as a decimal number. On a HandelException it raises OnHandelException and
        /// returns an empty dictionary, so the tab shows no rows rather than stale values.
        /// </summary>
        private Dictionary<string, string> ReadStatus()
        {
            byte[] hardware_status;

            // The buffer length must match the five indices read below, since BoardOperation fills
            // it by reference.
            hardware_status = new byte[5];
            var kvps = new Dictionary<string, string>();

            try
            {
                this._handel.BoardOperation("get_hardware_status", ref hardware_status);
            }
            catch (HandelException exc)
            {
                if (this.OnHandelException != null)
                {
                    this.OnHandelException(this, new HandelExceptionEventArgs(exc));
                }
                return kvps;
            }

            kvps.Add("PIC Status", hardware_status[0].ToString());
            kvps.Add("DSP Boot Status", hardware_status[1].ToString());
            kvps.Add("Run State", hardware_status[2].ToString());
            kvps.Add("DSP BUSY", hardware_status[3].ToString());
            kvps.Add("DSP RUNERROR", hardware_status[4].ToString());

            return kvps;
        }
   
        /// <summary>
        /// Builds the information entries in three stages, each guarded against HandelException.
        /// First it sizes and reads the board-info buffer. Then it decodes fixed offsets 0–16 and
        /// one three-byte block per FiPPI. On a usb2 interface only, it appends version words. A
        /// failure in the first stage returns an empty dictionary, while a failure in the last
        /// stage keeps everything already added.
        /// </summary>
        private Dictionary<string, string> ReadBoardInfo()
        {
            int nFippis;
            byte[] board_info;
            bool usesUpdatedBoardInfo = false;
            var kvps = new Dictionary<string, string>();

            try
            {
                // Temporary hack for problems with updated board info.
                usesUpdatedBoardInfo = HandelUdxp.UseUpdatedBoardInfo(_handel);
                // Decides how many FiPPI blocks the buffer holds. With updated board info the
                // count is fixed at 1 without asking the board; otherwise it is queried.
                if (!usesUpdatedBoardInfo)
                {
                    ushort nfippi = 1;
                    _handel.BoardOperation("get_number_of_fippis", ref nfippi);
                    nFippis = nfippi;
                }
                else nFippis = 1;
                // For example, two FiPPIs give a 29-byte buffer, and the loop below reads indices
                // 17 to 22.
                board_info = new byte[23 + nFippis * 3]; // Set to contain the correct number of fippi decimations, versions, and variants (3 per fippi)
                _handel.BoardOperation("get_board_info", ref board_info);
            }
            catch (HandelException exc)
            {
                if (this.OnHandelException != null)
                {
                    this.OnHandelException(this, new HandelExceptionEventArgs(exc));
                }
                return kvps;
            }

            // Most fields are single bytes shown in decimal. The clock enable register is shown as
            // two-digit hex, so a value of 10 appears as 0x0A.
            kvps.Add("Serial Number", _handel.SerialNumber);
            kvps.Add("PIC Code Variant", board_info[0].ToString());
            kvps.Add("PIC Code Major Version", board_info[1].ToString());
            kvps.Add("PIC Code Minor Version", board_info[2].ToString());
            kvps.Add("DSP Code Variant", board_info[3].ToString());
            kvps.Add("DSP Code Major Version", board_info[4].ToString());
            kvps.Add("DSP Code Minor Version", board_info[5].ToString());
            kvps.Add("DSP Clock Speed", board_info[6].ToString());
            kvps.Add("Clock Enable Register", "0x" + board_info[7].ToString("X2"));
            // Byte 8 is shown only when the FiPPI count was actually queried from the board.
            if(!usesUpdatedBoardInfo)
            {
                kvps.Add("Number of FiPPIs", board_info[8].ToString());
            }

            // A code outside the handled cases adds no entry. The same holds for the Nyquist, ADC
            // and power-supply switches below.
            switch (board_info[9])
            {
                case 0:
                    kvps.Add("Gain Mode", "Fixed");
                    break;
                case 1:
                    kvps.Add("Gain Mode", "Variable");
                    break;
                case 2:
                    kvps.Add("Gain Mode", "Variable + Digital");
                    break;
                case 3:
                    kvps.Add("Gain Mode", "Switched + Digital");
                    break;
                case 4:
                    kvps.Add("Gain Mode", "Ketek High / Low");
                    break;
            }
            // Combines bytes 11 (high) and 10 (low) into a 16-bit mantissa, divides by 32768, and
            // multiplies by 2 raised to byte 12. For example, byte 11 = 0x40 and byte 10 = 0 give
            // 16384, and with byte 12 = 1 the gain is 16384 / 32768 × 2 = 1.
            var f = (board_info[11] << 8) + board_info[10];
            var g = board_info[12];
            kvps.Add("Gain", (f / (float)(32768) * Math.Pow(2, g)).ToString());

            var nyquist = "Nyquist Filter";
            switch (board_info[13])
            {
                case 0:
                    kvps.Add(nyquist, "2 MHz");
                    break;
                case 1:
                    kvps.Add(nyquist, "4 MHz");
                    break;
                case 2:
                    kvps.Add(nyquist, "10 MHz");
                    break;
                case 3:
                    kvps.Add(nyquist, "15 MHz");
                    break;
            }
            var adc = "ADC Speed Grade";
            switch (board_info[14])
            {
                case 0:
                    kvps.Add(adc, "20 MHz");
                    break;
                case 1:
                    kvps.Add(adc, "40 MHz");
                    break;
                case 2:
                    kvps.Add(adc, "65 MHz");
                    break;
                case 3:
                    kvps.Add(adc, "80 MHz");
                    break;
            }
            kvps.Add("FPGA Speed", board_info[15].ToString());
            switch (board_info[16])
            {
                case 0:
                    kvps.Add("Analog Power Supply", "Local Regulators");
                    break;
                case 1:
                    kvps.Add("Analog Power Supply", "No Local Regulators");
                    break;
            }

            // Each FiPPI takes three consecutive bytes starting at 17. Keys carry an index only
            // when there is more than one FiPPI, giving "FiPPI 0 Decimation" and "FiPPI 1
            // Decimation", versus plain "FiPPI Decimation" for a single one.
            for (int i = 0; i < nFippis; i++)
            {
                var num = nFippis == 1 ? "" : i.ToString() + " ";
                kvps.Add("FiPPI " + num + "Decimation", board_info[17 + i * 3].ToString());
                kvps.Add("FiPPI " + num + "Version", board_info[18 + i * 3].ToString());
                kvps.Add("FiPPI " + num + "Variant", board_info[19 + i * 3].ToString());
            }

            // USB2 only
            if (_handel.BoardInterface != "usb2") return kvps;

            // Has its own catch and no early return, so a failure here still returns the entries
            // collected above.
            try
            {
                uint cpld_version = 0;
                if (!usesUpdatedBoardInfo)
                {
                    _handel.BoardOperation("get_udxp_cpld_version", ref cpld_version);
                    // Unpacks one 32-bit word: bits 31–24 are the major version, 23–16 the minor,
                    // and 15–0 the build. For example, 0x0102000A gives 1, 2 and 10.
                    kvps.Add("CPLD Major Version", ((cpld_version >> 24) & 0xFF).ToString());
                    kvps.Add("CPLD Minor Version", ((cpld_version >> 16) & 0xFF).ToString());
                    kvps.Add("CPLD Build Version", (cpld_version & 0xFFFF).ToString());
                    // Reuses the same variable for the variant query, and only the low byte of the
                    // result is shown.
                    _handel.BoardOperation("get_udxp_cpld_variant", ref cpld_version);
                    kvps.Add("CPLD Variant", (cpld_version & 0xFF).ToString());
                }
                else
                {
                    _handel.BoardOperation("get_usb_version", ref cpld_version);
                    kvps.Add("USB Major Version", ((cpld_version >> 24) & 0xFF).ToString());
                    kvps.Add("USB Minor Version", ((cpld_version >> 16) & 0xFF).ToString());
                    // Here the build keeps only the low 8 bits, whereas the CPLD build above keeps
                    // 16.
                    kvps.Add("USB Build Version", (cpld_version & 0xFF).ToString());
                }
            }
            catch (HandelException exc)
            {
                if (this.OnHandelException != null)
                {
                    this.OnHandelException(this, new HandelExceptionEventArgs(exc));
                }
            }

            return kvps;
        }

        private void DisplayStatus()
        {
            var kvps = ReadStatus();
            // Clearing first stops the new labels from stacking on top of the previous read's
            // labels.
            tabStatus.Controls.Clear();
            DisplayKvps(tabStatus, kvps);
        }

        private void DisplayBoardInfo()
        {
            var kvps = ReadBoardInfo();
            tabInformation.Controls.Clear();
            DisplayKvps(tabInformation, kvps);
        }

        /// <summary>
        /// Adds two auto-sized labels per entry, key and value, on the same row in the dictionary's
        /// enumeration order. Each row moves down by the label height plus padding.
        /// </summary>
        private static void DisplayKvps(TabPage tab, Dictionary<string, string> kvps)
        {
            int y = LABEL_INITIAL_Y;
            int ySpace = LABEL_HEIGHT + LABEL_VERTICAL_PADDING;
            foreach (var kvp in kvps)
            {
                var lblKey = new Label { Location = new System.Drawing.Point(LABEL_KEY_X, y), AutoSize = true, Text = kvp.Key };
                tab.Controls.Add(lblKey);
                var lblValue = new Label { Location = new System.Drawing.Point(LABEL_VALUE_X, y), AutoSize = true, Text = kvp.Value };
                tab.Controls.Add(lblValue);
                y += ySpace;
            }
        }
        /// <summary>
        /// Queries the board again instead of copying the shown labels, so the file reflects the
        /// board at save time. Status lines use ": " and information lines use ":    " as the
        /// separator. A failed query leaves that section empty, but the file is still written,
        /// replacing any existing file of that name.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = "Select Export File";
                saveFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
                saveFileDialog.InitialDirectory = SysUtilities.UserAppDataPathWithoutVersion;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if(saveFileDialog.FileName.Length > 0)
                    {
                        var boardStatus = ReadStatus();
                        var boardInfo = ReadBoardInfo();

                        System.Text.StringBuilder output = new System.Text.StringBuilder();
                        output.AppendLine("BOARD STATUS");
                        foreach (var item in boardStatus)
                        {
                            output.AppendLine(item.Key + ": " + item.Value);
                        }
                        output.AppendLine();

                        output.AppendLine("BOARD INFORMATION");
                        foreach (var item in boardInfo)
                        {
                            output.AppendLine(item.Key + ":    " + item.Value);
                        }

                        File.WriteAllText(saveFileDialog.FileName, output.ToString());                       
                    }
                }
            }
        }
    }
}
