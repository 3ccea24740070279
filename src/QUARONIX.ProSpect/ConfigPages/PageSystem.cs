using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using QUARONIX.Components;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.ConfigPages
{
    /// <summary>
    /// ConfigPage that represents the System settings.
    /// </summary>
    public partial class PageSystem : ConfigPage
    {
        #region Private Members/Types

        /// <summary>
        /// This must match the "yes" image key in imageListGrid. It also serves as the cell text
        /// that marks a checked cell.
        /// </summary>
        public const string IMAGEKEY_YES = "yes";

        const string GRID_MODULE_FORMATSTR = " | | Active | Connection ";
        /// <summary>
        /// The enum column numbers must follow the column order of these format strings.
        /// </summary>
        const string GRID_CHANNEL_FORMATSTR = "|    | |Active|   Skip   |     Status     ";

        /// <remarks>Index of columns in the channel grid basepage</remarks>
        enum GridChannelCol { Channel = 1, Color, Active, Skip, Status }

        /// <remarks>Index of columns in the module grid</remarks>
        enum GridModuleCol { Module = 1, Active, Connection, Slot, Master }

        SystemChannels _channels;

        #endregion

        ///<param name="handelWrapRef">Reference to HandelWrap</param>
        public PageSystem(HandelWrap handelWrapRef)
            : base(handelWrapRef)
        {
            InitializeComponent();
            
            #region Set up module grid
            inputGridModules.AddClickableCol((int)GridModuleCol.Module);
            inputGridModules.AddClickableCol((int)GridModuleCol.Active);
            inputGridModules.ImageList = imageListGrid;
            inputGridModules.CellClicked += new EventHandler<UIInputGridCellEventArgs>(inputGridModules_CellClicked);
            #endregion

            #region Listen to grid events
            inputGridChannels.CellClicked += new EventHandler<UIInputGridCellEventArgs>(inputGridChannels_CellClicked);
            inputGridChannels.ImageList = imageListGrid;
            handelWrapRef.Channels.ChannelStateChange += new EventHandler<HandelChannelEventArgs>(_Handel_ChannelStateChanged);
            #endregion

            handelWrapRef.Channels.ModuleUpdated += new EventHandler(handelWrapRef_ModuleUpdated);
            handelWrapRef.Channels.ChannelUpdated += new EventHandler(Channels_ChannelUpdated);
            handelWrapRef.ChannelCounted += new EventHandler(HandelWrapRef_ChannelCounted);

            handelWrapRef.StatusChanged += new EventHandler<HandelStatusChangeEventArgs>(_Handel_StatusChanged);
            handelWrapRef.CharacterizationCompleted += new EventHandler(HandelWrapRef_CharacterizationFinished);

            handelWrapRef.AcquisitionValueUpdated += new EventHandler<HandelAcqValEventArgs>(_Handel_AcquisitionValueUpdated);
            acqFrontPanelInput.AcqInputUpdated += new EventHandler(acqFrontPanelInput_AcqInputUpdated);

            PageName = "System";

            // We're up and running if there are modules to display
            if (handelWrapRef.Channels.Count > 0)
            {
                InitModulesGrid();
                InitChannelsGrid();
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The channel box height depends on the page height, so it is recomputed on every
            // resize.
            ResetChannelGridHeight();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            // The handlers subscribed to HandelWrap in the constructor are removed, so the wrapper
            // does not keep calling into a disposed page.
            if (disposing && _Handel is HandelWrap)
            {
                _Handel.Channels.ChannelStateChange -= new EventHandler<HandelChannelEventArgs>(_Handel_ChannelStateChanged);
                _Handel.Channels.ModuleUpdated -= new EventHandler(handelWrapRef_ModuleUpdated);
                _Handel.Channels.ChannelUpdated -= new EventHandler(Channels_ChannelUpdated);

                _Handel.StatusChanged -= new EventHandler<HandelStatusChangeEventArgs>(_Handel_StatusChanged);
                _Handel.CharacterizationCompleted -= new EventHandler(HandelWrapRef_CharacterizationFinished);

                _Handel.AcquisitionValueUpdated -= new EventHandler<HandelAcqValEventArgs>(_Handel_AcquisitionValueUpdated);
                _Handel.ChannelCounted -= new EventHandler(HandelWrapRef_ChannelCounted);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Refill the grids.
        /// </summary>
        private void HandelWrapRef_ChannelCounted(object sender, EventArgs e)
        {
            // We could be connecting to new hardware on our tab so we need to reinit
            InitModulesGrid();
            InitChannelsGrid();
        }
        
        /// <summary>
        /// Overrides are no longer valid.
        /// </summary>
        private void HandelWrapRef_CharacterizationFinished(object sender, EventArgs e)
        {
            // If the override shows, remove it.
            _channels.Refresh(_Handel.Channels.ActiveIndex);
            // After characterization the active channel's override is refreshed. If the refresh
            // yields none, the cell text is cleared.
            SetOverrideStatus(_Handel.Channels.ActiveIndex);
        }

        private void _Handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
        {
        }

        /// <summary>
        /// Show the currently selected channel(hope this is generic enough for all UIs.)
        /// </summary>
        private void Channels_ChannelUpdated(object sender, EventArgs e) { HighlightActiveChannel();}

        /// <summary>
        /// The master console has switched the tab settings to another module.
        /// </summary>
        private void handelWrapRef_ModuleUpdated(object sender, EventArgs e){SwitchModule();}

        /// <summary>
        /// One of the channels has been flagged skip or unskip'd
        /// </summary>
        private void _Handel_ChannelStateChanged(object sender, HandelChannelEventArgs e)
        {
            if (e.IsDisabled)
            {
                SetSkipCol(e.ChannelIndex, "Disabled", String.Empty, Color.Red);
            }
            else if (e.IsSkipped)
            {
                SetSkipCol(e.ChannelIndex, "Skipped", String.Empty, Color.Red);
            }
            else if (_channels.OverrideStatus(e.ChannelIndex) != null)
            {
                // The override is refreshed before it is drawn, so the text shown reflects the
                // current state.
                _channels.Refresh(e.ChannelIndex);
                SetSkipCol(e.ChannelIndex, String.Empty, String.Empty, Color.Lime);
                SetOverrideStatus(e.ChannelIndex);
            }
            else
            {
                SetSkipCol(e.ChannelIndex, String.Empty, "Ready", Color.Lime);
            }
        }

        /// <summary>
        /// Status coming from the host. Fill that status column
        /// with the changes so we can see what is going on.
        /// </summary>
        private void _Handel_StatusChanged(object sender, HandelStatusChangeEventArgs e)
        {
            // This callback can come from an externel thread so we need to invoke it back to our thread if necessary.
            if (this.InvokeRequired)
            {
                // The handler re-queues itself on the UI thread with the same arguments and
                // returns, so grid cells are only touched from the thread that owns them.
                this.BeginInvoke(new EventHandler<HandelStatusChangeEventArgs>(_Handel_StatusChanged), new object[] { sender, e });
                return;
            }
            // Repeated reports of the same status are ignored, so the grid is not repainted for
            // nothing.
            if (!Page.IsStatusChanged(e.NewStatus, e.OldStatus))
                return;

            // Status is not drawn until the startup sequence is done. SwitchModule paints the
            // current status once the page is set up.
            if (StartupSequenceDone)
            {
                SetGridChannelStatus(e.NewStatus);
            }
        }

        /// <summary>
        /// User clicking around on the grid. Some columns are ok to ignore but stay
        /// prepared for comuns that are disabled.
        /// </summary>
        private void inputGridChannels_CellClicked(object sender, UIInputGridCellEventArgs e)
        {
            // CellRow is a row inside the active module. FromModChan turns it into the channel
            // index used by the Channels calls below.
            int index = _Handel.Channels.FromModChan(e.CellRow);
            switch ((GridChannelCol)e.CellCol)
            {
                // Active
                case GridChannelCol.Active:
                    // Clicking the Active cell of a channel that is not enabled does nothing.
                    if (_Handel.Channels.IsEnabled(index))
                        SetActiveChannel(index);
                    return;
                // Skip
                case GridChannelCol.Skip:
                    // The cell text decides the toggle: "Skipped" unskips the channel and any
                    // other text skips it. "Disabled" channels cannot be changed here.
                    if (e.CellText == "Disabled")
                        return;
                    _channels.SetSkipped(index, e.CellText != "Skipped");
                    OnAcquisitionChangesApplied();
                    return;
            }
        }

        /// <summary>
        /// Skip none means clear out all the skips on this module.
        /// </summary>
        private void cmdSkipNone_Click(object sender, EventArgs e)
        {
            // Go thru all the channels for all tabs, there is not event for skip none.
            // Sending an unskip when none are skipped does nothing and is not an error
            // so we don't need to know exactly which one to unskip.
            for (int i = 0; i < _Handel.Channels.NumberChanPerModule; i++ )
            {
                int chan = _Handel.Channels.FromModChan(i);
                if (_Handel.Channels.IsSkipped(chan))
                {
                    _channels.SetSkipped(chan, false);
                }
            }
        }

        #region Handel Support
        protected override void InitControlDisableList()
        {
            _ControlsDisableOnDisconnect.Add(cmdSkipNone);
            _ControlsDisableOnRunning.Add(cmdSkipNone);
        }

        protected override void InitHandelDependentUI()
        {
            // The combo box items are loaded before FindMasterModule sets the combo box's value.
            acqFrontPanelInput.AcquisitionComboBoxItems = QUARONIX.Components.EnumExtension.GetDescriptions<FrontPanelControl>();

            // Set up the helper for skip and overrides
            _channels = CreateChannels();
            _channels.Init();

            // SwitchModule fills the channel grid through _channels, so the helper has to be
            // created and initialised first.
            SwitchModule();

            // If some other TAB sets the master module let us know.
            FindMasterModule();
        }

        #region Modules
        /// <summary>
        /// Size mod grid according to connected modules and select mods.
        /// </summary>
        private void InitModulesGrid()
        {
            bool supportsPxi = _Handel.Board.SupportsPxiFeatures;
            inputGridModules.FormatString = supportsPxi ? " | | Active | Connection  | Slot | Master " : GRID_MODULE_FORMATSTR;
            inputGridModules.AddClickableCol((int)GridModuleCol.Master);
            inputGridModules.EnableScrollBar = _Handel.Channels.NumberModules > 1;
            // The module grid has one row per connected module.
            inputGridModules.Rows = _Handel.Channels.NumberModules;

            string conDesc = string.Empty;
            int? slotNum = null;
            // Fill up modules info
            for (int i = 0; i < _Handel.Channels.NumberModules; i++)
            {
                conDesc = _Handel.GetModuleConnectionInfo(i, ref slotNum);
                inputGridModules.SetTextMatrix(i, (int)GridModuleCol.Module, i.ToString());
                inputGridModules.SetTextMatrix(i, (int)GridModuleCol.Connection, conDesc);
                inputGridModules.SetCellBackColor(i, (int)GridModuleCol.Active, Color.White);
                // The slot is written only for PXI boards that report a slot number.
                if (supportsPxi && slotNum.HasValue)
                {
                    inputGridModules.SetTextMatrix(i, (int)GridModuleCol.Slot, slotNum.ToString()); 
                }
            }
            // Center the connection column to the header
            string connectHdr = _Handel.BoardInterface;
            // The connection column header is centred over the width of the last module's
            // connection text plus 5. For example, a 20-character description and the header "PCI"
            // give max 25, cent 11 and padLeft 14, so the result is 11 spaces, "PCI", then 11
            // spaces. With no modules conDesc stays empty and max is 5.
            int max = conDesc.Length + 5;
            int cent = (max - connectHdr.Length) / 2;
            // PadLeft takes a total width, not a count of spaces, so the header length is added
            // back to the left margin.
            int padLeft = cent + connectHdr.Length;              // if might sound confusing, but center
            inputGridModules.SetHeaderText((int)GridModuleCol.Connection, connectHdr.PadLeft(padLeft).PadRight(max)); // pad to center it
            
            inputGridModules.FitGridCol(); // resize for new text
            SetModuleGridHeight();

        }

        private void inputGridModules_CellClicked(object sender, UIInputGridCellEventArgs e)
        {
            switch ((GridModuleCol)e.CellCol)
            {
                case GridModuleCol.Active:
                case GridModuleCol.Module:
                    SetActiveChannelToModule(e.CellRow);
                    break;
                case GridModuleCol.Master:
                    ToggleMasterModule(e.CellRow);
                    break;
            }
        }

        private void SwitchModule()
        {
            HighlightModule(_Handel.Channels.ActiveModuleIndex, GridModuleCol.Active);
            FillChannelGrid();
            SetGridChannelStatus(_Handel.CurrentStatus);
            HighlightActiveChannel();
        }

        private void FindMasterModule()
        {
            if (!_Handel.Board.SupportsPxiFeatures)
                return;

            int? pressedModule = null;

            try
            {
                // STJ boards report their master through the PMT trigger lookup, and the front
                // panel combo box is not read back for them.
                if (_Handel.Board.SupportsStjFeatures)
                    pressedModule = HandelStj.FindPmtTriggerModule(_Handel);
                else
                {
                    FrontPanelControl control;
                    pressedModule = _Handel.FindMasterModule(out control); 
                    // The combo box shows the front panel connection the hardware reports for the
                    // master.
                    acqFrontPanelInput.AcquisitionValue = (double)control;
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
                return;
            }
            if (pressedModule != null)
            {
                HighlightModule((int)pressedModule, GridModuleCol.Master);
                // Debug builds check that the grid's Master column now agrees with the hardware.
                Debug.Assert(CurrentMasterMod() == pressedModule);
            }
            else
                UnhighlightAll();
        }

        /// <summary>
        /// Sets selected module to be master (if it wasn't already), or unsets currently master
        /// module if it was pressed.
        /// </summary>
        /// <param name="module">Module number being pressed</param>
        private void ToggleMasterModule(int module)
        {
            // Only boards with PXI features and without STJ features allow the master to be set
            // from this grid.
            if (!_Handel.Board.SupportsPxiFeatures || _Handel.Board.SupportsStjFeatures)
                return; // Nothing to do here

            // When the hardware layer is not ready the click is ignored and nothing is written.
            if (!_Handel.Ready)
                return; // CHICKEN OUT!

            // Get the current master state. Front panel connectivity control
            // is only set for a single module. GUI will reflect this.
            try
            {
                FrontPanelControl control;
                int? mod = _Handel.FindMasterModule(out control);
                FrontPanelControl chassisControl = (FrontPanelControl)acqFrontPanelInput.AcquisitionValue;
                // Clicking another module, or any module when none is master, makes it master with
                // the chassis connection now chosen in the combo box. Clicking the current master
                // clears the master setting.
                if (mod == null || mod != module)
                {
                    _Handel.SetMasterModule(module, chassisControl);
                    HighlightModule(module, GridModuleCol.Master);
                }
                else if (mod == module)
                {
                    _Handel.SetMasterModule(null, chassisControl);
                    UnhighlightAll();
                }
                OnAcquisitionChangesApplied();
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
                return;
            }
        }

        private void SetFrontPanelControl(FrontPanelControl control)
        {
            if (!_Handel.Board.SupportsPxiFeatures || _Handel.Board.SupportsStjFeatures)
                return; // Nothing to do here

            if (!_Handel.Ready)
                return; // CHICKEN OUT!

            // Get the current master state. Front panel connectivity control
            // is only set for a single module. GUI will reflect this.
            try
            {
                FrontPanelControl temp;
                int? mod = _Handel.FindMasterModule(out temp);
                // If the hardware reports no master, the module highlighted in the grid is used
                // instead.
                if (!mod.HasValue)
                {
                    mod = CurrentMasterMod();
                }

                // Picking a connection with no master anywhere makes the module of the first
                // channel the master, so the connection has a module to apply to.
                if (control != FrontPanelControl.None && !mod.HasValue)
                {
                    mod = _Handel.Channels.ModuleIndex(_Handel.Channels.First);
                    HighlightModule(mod.Value, GridModuleCol.Master);
                }
                // The hardware is written only when the chosen connection differs from what it
                // reports.
                if (temp != control)
                {
                    _Handel.SetMasterModule(mod, control);
                    OnAcquisitionChangesApplied();
                }
            }
            catch (HandelException ex)
            {
                OnHandelException(ex);
                return;
            }
        }

        private void HighlightModule(int module, GridModuleCol col)
        {
            // Turn on the lights (paint the cells)
            for (int i = 0; i < _Handel.Channels.NumberModules; i++)
            {
                // A null key clears the checkbox image. The same key is written as cell text,
                // which is how CurrentMasterMod reads the master back from the grid.
                string checkBoxImageKey = ((i == module)) ? IMAGEKEY_YES : null;
                inputGridModules.SetImage(i, (int)col, checkBoxImageKey);
                inputGridModules.SetTextMatrix(i, (int)col, checkBoxImageKey);
            }
        }

        private int? CurrentMasterMod()
        {
            for (int i = 0; i < _Handel.Channels.NumberModules; i++)
            {
                if (inputGridModules.TextMatrix(i, (int)GridModuleCol.Master) == IMAGEKEY_YES)
                    return i;
            }
            return null;
        }

        private void UnhighlightAll()
        {
            // -1 matches no row, so every Master cell is cleared.
            HighlightModule(-1 , GridModuleCol.Master);
        }

        /// <summary>
        /// Set the active channel based on grid selection. Event path: User -> Master -> Proper Tab
        /// </summary>
        private void SetActiveChannelToModule(int module)
        {
            int chan = _Handel.Channels.FirstChannelInModule(module);
            // -1 means the module has no channel to select, and the active channel is left
            // unchanged.
            if (chan != -1)
            {
                _Handel.Channels.ActiveIndex = chan;
            }
        }
        #endregion

        #region Channels
        private void HighlightActiveChannel()
        {
            int selectedRow = _Handel.Channels.ToModChan(_Handel.Channels.ActiveIndex);
            GridChannelCol activeCol = GridChannelCol.Active;

            // Both limits apply: the module's channel count and the grid's row count. The grid is
            // sized for the largest module, and the rows past this module's count are not touched.
            for (int i = 0; i < _Handel.Channels.NumberChanPerModule && i < inputGridChannels.Rows; i++)
            {
                string checkBoxImageKey = (i == selectedRow) ? IMAGEKEY_YES : null;
                inputGridChannels.SetImage(i, (int)activeCol, checkBoxImageKey); // Active On
                inputGridChannels.SetTextMatrix(i, (int)activeCol, checkBoxImageKey);
            }
        }

        /// <summary>
        /// Gets called by the grid control when user clicks a cell.
        /// </summary>
        private void SetActiveChannel(int channelIndex)
        {
            if (channelIndex != -1)
            {
                _Handel.Channels.ActiveIndex = channelIndex;
            }
        }

        /// <summary>
        /// Fill in the channel grid with names, status col etc.
        /// </summary>
        private void FillChannelGrid()
        {
            int chan;
            for (int i = 0; i < _Handel.Channels.NumberChanPerModule; i++ )
            {
                chan = _Handel.Channels.FromModChan(i);
                if (_Handel.Channels.IsDisabled(chan))
                {
                    SetSkipCol(chan, "Disabled", string.Empty, Color.Red);
                }
                else if (_Handel.Channels.IsSkipped(chan))
                {
                    SetSkipCol(chan, "Skipped", string.Empty, Color.Red);
                }
                else if (_channels.OverrideStatus(chan) != null)
                {
                    SetOverrideStatus(chan); // masks the ready state!
                }
                else
                {
                    inputGridChannels.SetTextMatrix(i, (int)GridChannelCol.Skip, string.Empty);
                }

                inputGridChannels.SetTextMatrix(i, (int)GridChannelCol.Channel, _Handel.Channels.Alias(chan).ToString());
                inputGridChannels.SetCellBackColor(i, (int)GridChannelCol.Color, UISpectrum.GetColor(chan));
            }

            // The grid has MaxNumberChanPerModule rows, so the rows past this module's channels
            // are emptied. This keeps stale entries from a larger module from showing.
            for (int i = _Handel.Channels.NumberChanPerModule; i < inputGridChannels.Rows; i++)
                inputGridChannels.ClearRowContent(i);
        }

        private void InitChannelsGrid()
        {
            inputGridChannels.FormatString = GRID_CHANNEL_FORMATSTR;
            inputGridChannels.Rows = _Handel.Channels.MaxNumberChanPerModule;
            
            ResetChannelGridHeight();
        }
        #endregion

        #region Layout
        /// <summary>
        /// Set the grid height based on number of channels and rows visible.
        /// </summary>
        private void SetModuleGridHeight()
        {
            const int padding = 5;
            // The module list is capped at 180 pixels and scrolls beyond that. For example, 4 rows
            // of 20 pixels with a 22-pixel header give 80 + 22 + 10 = 112.
            int listHeight = Math.Min(180, inputGridModules.RowHeight * inputGridModules.Rows + inputGridModules.HeaderHeight + (2 * padding));
            inputGridModules.Height = listHeight;
            groupBoxModules.Height = inputGridModules.Top + listHeight + acqFrontPanelInput.Height + 2 * padding;
            // The assignment is deliberate: it sets the front panel input's visibility from PXI
            // support and then tests the result. The group box grows by another input height plus
            // padding only when the input is shown.
            if ( acqFrontPanelInput.Visible = _Handel.Board.SupportsPxiFeatures)
                groupBoxModules.Height += acqFrontPanelInput.Height + 2 * padding;

            acqFrontPanelInput.Top = inputGridModules.Top + listHeight + padding;
        }

        /// <summary>
        /// Each time we are visibale or the size of the tab changes
        /// calc and adjust the grid size. (to prevent a huge white space at the bottom
        /// of the grid.
        /// </summary>
        private void ResetChannelGridHeight()
        {
            const int padding = 25;
            int groupHeight = flowLayoutPanelTab.Height - groupBoxModules.Height - panelCommands.Height - padding;
            // The channel box takes whichever is smaller: the space left after the module box, the
            // command panel and padding, or the height the rows actually need. This keeps blank
            // space from showing under the last row.
            groupBoxChannelSelection.Height = Math.Min(groupHeight, inputGridChannels.RowHeight * inputGridChannels.Rows + (inputGridChannels.HeaderHeight + padding));
            flowLayoutPanelTab.PerformLayout();
        }

        #endregion

        #region Status

        /// <summary>
        /// Column passes a code for ready, disabled etc and chooses
        /// a color to display that one of five states:
        /// ready, error, skipped, disabled or run
        /// </summary>
        private void SetSkipCol(int chan, string skipColText, string statusColText, Color statusColColor)
        {
            // The grid shows only the active module, so updates for channels on other modules are
            // dropped.
            if (_Handel.Channels.ModuleIndex(chan) != _Handel.Channels.ActiveModuleIndex)
                return;

            int row = _Handel.Channels.ToModChan(chan);
            inputGridChannels.SetCellBackColor(row, (int)GridChannelCol.Status, statusColColor); // Status on!
            inputGridChannels.SetTextMatrix(row, (int)GridChannelCol.Skip, skipColText);
            inputGridChannels.SetTextMatrix(row, (int)GridChannelCol.Status, statusColText);
        }

        private void SetGridChannelStatus(HandelStatus status)
        {
            switch (status)
            {
                case HandelStatus.Stopped:  // Unknown state, no hardware, dead, tubes burning
                    SetGridChannelStatus(string.Empty, Color.Red);
                    break;
                case HandelStatus.Ready: // No runs active, accepted configuration, get data, send override files
                    SetGridChannelStatus("Ready", Color.Lime);
                    break;
                case HandelStatus.Running: // MCA Run
                    SetGridChannelStatus("Running", Color.Yellow);
                    break;
                case HandelStatus.SpecialRun:
                    SetGridChannelStatus("Special Run", Color.Yellow); 
                    break;
                case HandelStatus.Mapping:
                    SetGridChannelStatus("Mapping", Color.Yellow); 
                    break;
                case HandelStatus.Error:
                    SetGridChannelStatus(@"Error", Color.Red);
                    break;
            }
        }
        private void SetGridChannelStatus(string status, Color backColor)
        {
            for (int i = 0; i < _Handel.Channels.NumberChanPerModule; i++)
            {
                int chan = _Handel.Channels.FromModChan(i);
                // Skipped and disabled channels keep their own status text. An override replaces
                // the run status for a channel.
                if (!_Handel.Channels.IsSkipped(chan))
                {
                    if (_channels.OverrideStatus(chan) != null)
                        SetOverrideStatus(chan);
                    else if(!_Handel.Channels.IsDisabled(chan))
                    {
                        inputGridChannels.SetTextMatrix(i, (int)GridChannelCol.Status, status);
                        inputGridChannels.SetCellBackColor(i, (int)GridChannelCol.Status, backColor);
                    }
                }
            }
        }

        /// <summary>
        /// Set the modchan to show the overried state. does not check validity.
        /// </summary>
        private void SetOverrideStatus(int channel)
        {
            int modChan = _Handel.Channels.ToModChan(channel);
            // A null override writes null text and so clears the cell. The orange colour is set
            // only when an override exists.
            inputGridChannels.SetTextMatrix(modChan, (int)GridChannelCol.Status, _channels.OverrideStatus(channel));
            if (_channels.OverrideStatus(channel) != null)
                inputGridChannels.SetCellBackColor(modChan, (int)GridChannelCol.Status, Color.Orange);
        }
        #endregion

        private void acqFrontPanelInput_AcqInputUpdated(object sender, EventArgs e)
        {
            // The pending combo box value is committed before it is applied to the hardware.
            acqFrontPanelInput.AcquisitionValue = acqFrontPanelInput.NewValue;
            SetFrontPanelControl((FrontPanelControl)acqFrontPanelInput.AcquisitionValue);
        }

        /// <summary>
        /// Create the channel helper that matches the board type.
        /// </summary>
        /// <returns></returns>
        private SystemChannels CreateChannels()
        {
            // The skip and override helper is picked by board type. Board types without a specific
            // helper use the base SystemChannels.
            switch (_Handel.Board.Type)
            {
                case BoardType.stj:
                    return new StjChannels(_Handel);
                case BoardType.falconxn:
                    return new FalconChannels(_Handel);
                default:
                    return new SystemChannels(_Handel);
            }
        }
        #endregion
    }
}
