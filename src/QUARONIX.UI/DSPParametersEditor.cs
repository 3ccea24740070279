using System;
using System.Drawing;
using System.Linq;
using System.Text; 
using System.Windows.Forms;
using QUARONIX.Components;
using System.IO;

namespace QUARONIX.UI
{
    /// <summary>
    /// DSP Parameter viewer. This dialog box provides access to the DSP
    /// parameters. The user can view the DSP paramters by clicking on the update
    /// button.  The information is displayed in hex or decimal with pairs of name and
    /// value columns which are used to display all the parameters on the form.
    /// </summary>
    public partial class DSPParametersEditor : Form
    {
        private bool _DisableUpdate;
        private bool _MouseIsOverButton;
        private bool _FormResized;
        private bool[] _Highlighted;
        private Color _HighlightColor = Color.Yellow; 

        // DSP Parameter handler
        private HandelDSPParameters _DSPParameters;
        private FormWindowState _PreviousWindowState;
        // the wrapper DLL Handel object
        private HandelWrap _Handel;

        /// <summary>
        /// Create the DSP parameter editor using the specified
        /// Handel Wrapper API handler. 
        /// </summary>
        /// <param name="handelWrapRef">DLL handler</param>
        public DSPParametersEditor(HandelWrap handelWrapRef)
        {
            InitializeComponent();
            FormClosing += SysUtilities.FormClose;
            Load += SysUtilities.FormLoad;
            FormClosing += OptionsSave;
            Load += OptionsGet; 
            FormClosed += FDSPParameters_FormClosed;
            Resize += FDSPParameters_Resize;
            ResizeEnd += FDSPParameters_ResizeEnd;
            _PreviousWindowState = FormWindowState.Normal;
            _Handel = handelWrapRef;
            _Handel.Channels.ChannelUpdated += _Handel_ChannelUpdated;
            _DSPParameters = new HandelDSPParameters(_Handel);
            _DSPParameters.ParamRefreshed += _DSPParameters_ParamRefreshed;
            GridDSP.CellUpdateDone += new EventHandler<UIInputGridCellEventArgs>(GridDSP_CellUpdateDone);
            GridDSP.CellClicked += new EventHandler<UIInputGridCellEventArgs>(GridDSP_CellClicked); 

        }

        /// <summary>
        /// Handle the disposing of this class. Unregister the 
        /// event handlers.
        /// </summary>
        /// <param name="disposing">True if disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (_Handel != null))
            {
                _Handel.Channels.ChannelUpdated -= _Handel_ChannelUpdated;
                _Handel = null;
            }
            if (disposing && (_DSPParameters != null))
            {
                _DSPParameters.ParamRefreshed -= _DSPParameters_ParamRefreshed;
                _DSPParameters = null; 
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Invoked when the channel is updated.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void _Handel_ChannelUpdated(object sender, EventArgs e)
        {
            // Hidden forms skip the refresh. Boards with multiple parameter sets reload the names
            // first, because the list may differ per channel.
            if (this.Visible && _Handel.CanTalk)
            {
                if (_Handel.Board.SupportsMultiDspParameters)
                {
                    _DSPParameters.UpdateNbrParameters();
                }
                UpdateDSPParameters();
            }
        }


        /// <summary>
        /// Gets/Sets whether the update process is disabled
        /// </summary>
        public bool DisableUpdate
        {
            get
            {
                return _DisableUpdate;
            }
            set
            {
                _DisableUpdate = value;
                // These controls are toggled together, so any path that checks cmdUpdate.Enabled
                // also stops while updates are disabled.
                cmdUpdate.Enabled = !value;
                groupBoxBase.Enabled = !value;
                channelSelector.Enabled = !value;
                GridDSP.DisableEdit = value;
                
            }
        }

        /// <summary>
        /// Gets/Sets whether the auto update feature is disabled
        /// </summary>
        public bool DisableAutoUpdate { get; set; }

        private Color HighlightColor
        {
            get
            {
                return _HighlightColor; 
            }
        }

        private Color GetCellBackColor(int paramIndex)
        {
            // Indexes past the count get the default color instead of reading _Highlighted out of
            // range.
            if (paramIndex >= _DSPParameters.NumberParams)
                return Color.White;

            if (_Highlighted[paramIndex] == false)
                return Color.White; 

            return HighlightColor; 
        }

        /// <summary>
        /// Form is disconnected
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void FDSPParameters_FormClosed(object sender, FormClosedEventArgs e)
        {
            _DSPParameters.ParamRefreshed -= _DSPParameters_ParamRefreshed;
        }

        /// <summary>
        /// Freeze resize updates until the form is sized. Allow this update
        /// to go through also. 
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event args</param>
        private void FDSPParameters_ResizeEnd(object sender, EventArgs e)
        {
            if (_FormResized)
            {
                UpdateDSPParameters();
            }
            _FormResized = false;
        }

        /// <summary>
        /// Freeze the form resize updates until the resize has
        /// been completed. 
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event args</param>
        private void FDSPParameters_Resize(object sender, EventArgs e)
        {
            // A size change within one window state, or one to or from minimized, only sets a
            // flag. The redraw waits for ResizeEnd. Maximize and restore have no ResizeEnd, so
            // they redraw at once.
            if ((this.WindowState == _PreviousWindowState) ||
                (this.WindowState == FormWindowState.Minimized) ||
                (_PreviousWindowState == FormWindowState.Minimized))
            {
                _FormResized = true;
                return;
            }
            _PreviousWindowState = this.WindowState;
            UpdateDSPParameters();
        }

        /// <summary>
        /// Refresh the grid when the parameter space has been refreshed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void _DSPParameters_ParamRefreshed(object sender, System.EventArgs e)
        {
            DisplayGrid(_DSPParameters.NumberParams, true);
        }

        /// <summary>
        /// Updates the DSP parameters and displays them on the grid
        /// </summary>
        public void UpdateDSPParameters()
        {

            // The disabled Update button acts as a reentrancy guard. A refresh raised while one is
            // running, or while DisableUpdate is set, is dropped.
            if (!cmdUpdate.Enabled)
                return;

            cmdClose.Enabled = false;
            cmdUpdate.Enabled = false;
            cmdUpdate.Text = "Updating...";

            // The finally block restores the buttons even if the library call throws, and the
            // exception still reaches the caller.
            try
            {
                _DSPParameters.UpdateDSPParameters(); 
            }
            finally
            {
                cmdClose.Enabled = true;
                cmdUpdate.Text = "Update";
                cmdUpdate.Enabled = true;
            }
        }


        /// <summary>
        /// Displays the DSP parameters according to the running grid space
        /// and the user options.
        /// </summary>
        /// <param name="nbrParams">Number of paramters to display</param>
        /// <param name="forceRedisplay">If true, redisplay the parameters</param>
        private void DisplayGrid(int nbrParams, bool forceRedisplay)
        {
            // if we dont have a valid height, return
            if (GridDSP.Height == 0)
                return; 

            // Get the number of rows available
            int nRows = (int)(Math.Floor((GridDSP.Height-GridDSP.HeaderHeight) / (double)GridDSP.RowHeight));

            // current size of grid is the same, write the parameter again
            // and fit the grid
            if (nRows == GridDSP.Rows && (nRows == 0 ||
                GridDSP.Cols == 2 * (int)(Math.Ceiling(nbrParams / (double)nRows)) + 1))
            {
                // Names and colors are rewritten only for boards whose parameter list can change
                // per channel. Otherwise only the value column is redrawn.
                if (forceRedisplay)
                {
                    bool refreshParamNames = _Handel.Board.SupportsMultiDspParameters;
                    GridDSP.HideInputTextBox();
                    DisplayParameter(refreshParamNames);
                }
                GridDSP.FitGridCol();
                return; 
            }

            // Assign the grid row size
            GridDSP.Rows = nRows;

            // calculate the number of grid columns, each grid column has
            // a name column and associated data column. 
            int nColOfData = (int)(Math.Ceiling(nbrParams / (double)nRows));

            // First, create the FormatString. The number of columns is 
            // 2 * number of data columns. 

            string str = "|Parameter Name|Value";
            StringBuilder format = new StringBuilder(nColOfData * 2 * 
                str.Length);

            for (int j = 0; j < nColOfData; j++)
            {
                format.Append(str);
            }
            GridDSP.FormatString = format.ToString();

            // set the columns with clickable headers and inputs. 
            for (int j = 1; j <= nColOfData; j++)
            {
                // Odd columns hold names and can be clicked to highlight. Even columns hold values
                // and can be edited.
                GridDSP.AddClickableCol((j * 2) - 1);
                GridDSP.AddInputCol(j * 2); 
            }

            // print the parameter in each cell, this also fits the grid
            DisplayParameter(true);
        }


        /// <summary>
        /// Displays the DSP parameters in the cell matrix
        /// </summary>
        private void DisplayParameter(bool refreshParamNames)
        {

            // get the number of DSP parameters to display.
            // the number may be different from the maximum number of cells.
            int nParamDisplayed = _DSPParameters.NumberParams;

            // Here we are going to use the number of available grid rows
            // to display the parameters instead of hard-coding. 

            // Each DSP parameter display has a name of integer data. The grid
            // is built from a pair of columns, one for the name and one for the 
            // data. 

            if ((_Highlighted == null) || (_Highlighted.Length != nParamDisplayed))
                _Highlighted = new bool[nParamDisplayed];

            string[] names = _DSPParameters.NamesArray;
            int[] values = _DSPParameters.ValuesArray;

            // the parameter index is used to track how many parameters we displayed
            int nDisplayedParamIndex = 0;

            // write the parameters to the cell matrix
            // j is the column starting with 1
            for (int j = 1; j < GridDSP.Cols-1; j = j + 2)
            {
                // i is the row starting at 0
                for (int i = 0; i < GridDSP.Rows; i++)
                {
                    // Out of parameters to dislay if we reach here
                    if (nDisplayedParamIndex >= nParamDisplayed)
                    {
                        // Cells past the last parameter are blanked only when names are refreshed,
                        // because only then can stale names remain.
                        if (refreshParamNames)
                        {
                            GridDSP.SetTextMatrix(i, j, string.Empty);
                            GridDSP.SetTextMatrix(i, j + 1, string.Empty);
                            GridDSP.SetCellBackColor(i, j, Color.White);
                        }
                        continue;
                    }

                    int ix = _DSPParameters.IndexArray[nDisplayedParamIndex];
                    if (refreshParamNames)
                    {
                        GridDSP.SetTextMatrix(i, j, names[ix]);
                        GridDSP.SetCellBackColor(i, j, GetCellBackColor(ix)); 
                    }
                    // Hex output has no prefix, and negative values show in two's-complement form,
                    // so the value parses back in hex mode.
                    string str = optHex.Checked ? string.Format("{0:X}", values[ix]) : values[ix].ToString();
                    GridDSP.SetTextMatrix(i, j + 1, str);
                    nDisplayedParamIndex++; 
                }
            }
        }


        private void cmdExportToFile_Click(object sender, EventArgs e)
        {
            string fileName = string.Empty;
            
            try
            {
                cmdExportToFile.Enabled = false;
                cmdExportToFile.Text = "Exporting DSP to file...";
                fileName = SysUtilities.SaveFile("dsp",
                        SysUtilities.UserAppDataPathWithoutVersion, true); 
                    
                if (fileName != null) 
                {                                                                                               
                    if (fileName.Length > 0)
                    {
                        // The file always uses the base currently shown and always overwrites.
                        _DSPParameters.SaveParameters (fileName, this.optHex.Checked, false);
                    }
                }
            }
            catch (IOException ioe)
            {
                MessageBox.Show("Error saving DSP Parameters to " + fileName + "\n" + ioe.Message, "DSP Parameters Error");
            }
            finally
            {
                cmdExportToFile.Enabled = true;
                cmdExportToFile.Text = "Export to file...";
            }
        }

        /// <summary>
        /// Toggle the hex check box
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event args</param>
        private void optHex_CheckedChanged(object sender, EventArgs e)
        {
            optDecimal.Checked = !optHex.Checked;
            // Only the hex handler refreshes. Each radio change fires both handlers, and this
            // avoids refreshing twice.
            if (this.Visible && _DSPParameters != null)
                UpdateDSPParameters(); 
        }

        /// <summary>
        /// Toggle the decimal check box
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event args</param>
        private void optDecimal_CheckedChanged(object sender, EventArgs e)
        {
            optHex.Checked = !optDecimal.Checked;            
        }

        private void cmdUpdate_Click(object sender, EventArgs e)
        {
            UpdateDSPParameters();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
            
        }

        /// <summary>
        /// Gets/Sets the visibility of the channel selector.
        /// </summary>
        public bool ChannelSelectVisible 
        { 
            get
            {
                return channelSelector.Visible; 
            }
            set
            {
                channelSelector.Visible = value;
            }
        }
        /// <summary>
        /// Gets/Sets whether the DSP paramter space should be 
        /// fully updated next time we refresh the values.
        /// </summary>
        public bool NeedUpdateAll
        {
            get
            {
                return _DSPParameters.GotParameterNames;
            }
            set
            {
                if (_DSPParameters != null)
                {
                    _DSPParameters.GotParameterNames = value;
                }
            }
        }

        /// <summary>
        /// Form is closing. 
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        /// <remarks>Hide the input text box if we are currently entering data in the
        /// table</remarks>
        private void FDSPParameters_FormClosing(object sender, 
            FormClosingEventArgs e)
        {
            GridDSP.HideInputTextBox();
        }

        private void GridDSP_CellUpdateDone(object sender, UIInputGridCellEventArgs e)
        {
            // the text on the grid contains the new DSP parameter value, 
            // we will now write the new value to the DSP parameter

            int val = 0; 
            try
            {
                if (optHex.Checked)
                {
                    // HexNumber takes no 0x prefix. Eight-digit values with the high bit set parse
                    // as negative, which mirrors the display.
                    val = int.Parse(e.CellText, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    val = Int32.Parse(e.CellText);
                }
            }
            catch (ArgumentException)
            {
                // Input that cannot be parsed is dropped without a message, and the cell keeps the
                // text the user typed.
                return; 
            }
            catch (FormatException)
            {
                return;
            }
            catch (OverflowException)
            {
                return;
            }

            // convert row/column position to index.
            int ix = ((e.CellCol-1) / 2) * GridDSP.Rows + e.CellRow; 
            if (ix >= _DSPParameters.IndexArray.Length)
                return; 
            int dspIndex = _DSPParameters.IndexArray[ix];
            try
            {
                _DSPParameters.SetDSPParameter(dspIndex, val);
                // The cell is updated only after the write succeeds. A library exception is
                // swallowed and leaves the cell text as it was.
                GridDSP.SetTextMatrix(e.CellRow, e.CellCol, e.CellText);
            }
            catch (Components.HandelException) 
            {

            }

        }

        private void GridDSP_CellClicked (object sender, UIInputGridCellEventArgs e)
        {
            // Only name columns toggle highlighting. Value clicks are left to the grid for
            // editing.
            if (e.CellCol % 2 == 0)
                return; 

            // For odd columns, CellCol / 2 equals (CellCol-1) / 2, so this mapping matches the one
            // used when editing.
            int ix = (e.CellCol / 2) * GridDSP.Rows + e.CellRow;
            if (ix >= _DSPParameters.IndexArray.Length)
                return; 
            int dspIndex = _DSPParameters.IndexArray[ix];
            _Highlighted[dspIndex] = !_Highlighted[dspIndex];
            GridDSP.SetCellBackColor(e.CellRow, e.CellCol, GetCellBackColor(dspIndex));
        }

        /// <summary>
        /// Form is clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param> 
        /// <remarks>Hide the input text box if we are currently entering data in the
        /// table</remarks>
        private void FDSPParameters_Click(object sender, EventArgs e)
        {
            GridDSP.HideInputTextBox();
        }

        /// <summary>
        /// Save the current form settings to the registry
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event args</param>
        private void OptionsSave(object sender, EventArgs e)
        {
            SysUtilities.RegStrWrite(this.Name, "optHex.Checked", 
                optHex.Checked.ToString());
        }

        /// <summary>
        /// Get the form settings from the registry
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void OptionsGet(object sender, EventArgs e)
        {
            string str = string.Empty; 
            str = SysUtilities.RegStrRead(this.Name, "optHex.Checked");
            // An empty registry value keeps the designer default of hex. A non-boolean string
            // makes bool.Parse throw.
            if (str.Length != 0)
                optHex.Checked = bool.Parse(str);
        }

        private void FDSPParameters_Activated(object sender, EventArgs e)
        {
            // Auto refresh on activation is skipped while the pointer is over Close or Update, so
            // clicking those buttons does not start a refresh first.
            if ((DisableAutoUpdate == false) && (_MouseIsOverButton == false)
                && !_DisableUpdate)
            {
                try
                {
                    UpdateDSPParameters();
                }
                catch (HandelException)
                {
                    // The dialog closes if the library fails during an automatic refresh.
                    Close();
                }
            }

        }

        private void cmdClose_MouseEnter(object sender, EventArgs e)
        {
            _MouseIsOverButton = true;
        }

        private void cmdClose_MouseLeave(object sender, EventArgs e)
        {
            _MouseIsOverButton = false;
        }
            
        private void cmdUpdate_MouseEnter(object sender, EventArgs e)
        {
            _MouseIsOverButton = true;
        }

        private void cmdUpdate_MouseLeave(object sender, EventArgs e)
        {
            _MouseIsOverButton = false;
        }
    }
}
