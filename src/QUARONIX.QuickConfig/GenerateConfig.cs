/*
 * Finds connected boards, lists them in a grid, lets the user pick devices of one type and
 * interface, and writes their settings to an ini file through
 * HandelConfiguration.ConfigurationFile. Load restores saved options and then starts a
 * BackgroundWorker search. Found devices reach the UI thread through ProgressChanged and are
 * appended to _devices and to the device grid together, so a grid row index is always the matching
 * list index. Every selection change goes through SelectDevice and ends in CheckSaveButtonEnable,
 * which decides whether saving is allowed. Saving builds the configuration, lets derived forms add
 * values through the virtual hooks, and writes the file, while FormClosing stores the options
 * again.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using QUARONIX.Components;
using HandelConfiguration = QUARONIX.Components.HandelConfiguration;
using QUARONIX.UI;

namespace QUARONIX.QuickConfig
{
    public partial class GenerateConfig : Form
    {
        #region Enums

        /// <summary>
        /// Values are the grid column indices passed to SetTextMatrix; Type = 1 lines up with the
        /// first named header after the leading '|' in the FormatString.
        /// </summary>
        protected enum DEVICES_COL
        {
            Type = 1,
            Interface,
            Id,
            Bus,
            Slot,
            Select
        };

        /// <summary>
        /// Same numbering as the detector grid: ConfigureGrid writes the defaults to raw columns 1,
        /// 2 and 3, which are these three members.
        /// </summary>
        protected enum DETECTOR_COL
        {
            TypeValue = 1,
            Polarity,
            Gain,
        };

        #endregion

        #region Instance Variables

        /// <summary>
        /// Matches the key the designer gives image 0 of imageListSelect, and is also written as
        /// the Select cell text, so a selected row holds "yes" and an unselected one holds null.
        /// </summary>
        protected const string IMAGEKEY_YES = "yes";
        /// <summary>
        /// Only this many characters from the start of an fdd file are searched for the preamp
        /// type.
        /// </summary>
        private const int FDD_CHARS_TO_PARSE = 256;

        /// <summary>
        /// Null until OptionsGet finds a numeric stored value; the search then falls back to
        /// FalconxDiscover.DEFAULT_UDP_TIMEOUT. OptionsSave in this class does not write it back.
        /// </summary>
        protected int? UdpTimeout;
        /// <summary>
        /// Kept in step with inputGridDevices: both are cleared together and grow one entry per
        /// found device.
        /// </summary>
        protected List<Device> _devices;

        #endregion

        #region Constructor

        /// <summary>
        /// Standalone stays false, so the Save item is the default and a successful save closes the
        /// form with OK.
        /// </summary>
        public GenerateConfig()
        {
            Initialize();
        }

        /// <summary>
        /// Standalone must be set before Initialize because InitializeButtons reads it.
        /// </summary>
        public GenerateConfig(bool standalone)
        {
            Standalone = standalone;
            Initialize();
        }

        /// <summary>
        /// Order matters: controls exist only after InitializeComponent, the grids must be
        /// configured before any rows are added, and _devices must exist before Load starts the
        /// search.
        /// </summary>
        private void Initialize()
        {
            // Subscribed before SysUtilities.FormLoad, so options are restored and the search
            // started before that handler runs.
            Load += delegate { OptionsGet(); SearchDevices(); };

            FormClosing += delegate { OptionsSave(); };

            Load += SysUtilities.FormLoad;
            FormClosing += SysUtilities.FormClose;

            InitializeComponent();
            InitializeGrid();
            ConfigureGrid();
            InitializeDevices();
            InitializeButtons();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Path of the last file chosen or generated; it is restored from and saved to the stored
        /// options, so it survives between sessions.
        /// </summary>
        public string GeneratedFile { get; private set; }

        private bool Standalone { get; set; }

        #endregion

        #region Grid and Device Methods

        /// <summary>
        /// Replaces the designer header strings; derived forms can override it to change headers.
        /// </summary>
        protected virtual void InitializeGrid()
        {
            inputGridDevices.FormatString = "|Type|Interface|ID|Bus|Slot|Select";
            inputGridDetectorElement.FormatString = "|Reset Interval|Polarity|Gain [mV/keV]";
        }

        /// <summary>
        /// Detector defaults are Reset Interval 10, polarity "+" and gain 100. Gain is later
        /// overwritten by Board.DefaultGain when a type is selected, and OptionsGet may replace the
        /// other two.
        /// </summary>
        protected virtual void ConfigureGrid()
        {
            inputGridDevices.ImageList = imageListSelect;
            inputGridDevices.EnableScrollBar = true;
            inputGridDevices.AddClickableCol((int) DEVICES_COL.Type);
            inputGridDevices.AddClickableCol((int) DEVICES_COL.Select);
            inputGridDevices.Rows = 0;
            inputGridDevices.CellClicked += inputGridDevices_CellClicked;

            inputGridDetectorElement.AddClickableCol((int) DETECTOR_COL.Polarity);
            inputGridDetectorElement.AddInputCol((int) DETECTOR_COL.Gain);
            inputGridDetectorElement.AddInputCol((int) DETECTOR_COL.TypeValue);
            inputGridDetectorElement.Rows = 1;
            inputGridDetectorElement.SetTextMatrix(0, 2, "+");
            inputGridDetectorElement.SetTextMatrix(0, 1, "10");
            inputGridDetectorElement.SetTextMatrix(0, 3, "100");
            inputGridDetectorElement.CellUpdated += inputGridDetectorElement_CellUpdated;
            inputGridDetectorElement.CellClicked += inputGridDetectorElement_CellClicked;
            inputGridDetectorElement.LostFocus += delegate { inputGridDetectorElement.HideInputTextBox(); };
        }

        private void InitializeButtons()
        {
            toolStripBottom.Renderer = new CustomToolStripRenderer();
            if (Standalone)
            {
                SetSaveButton(saveAsToolStripMenuItem);
                // With only Save As left, the drop-down cannot change the mode, so no item-click
                // handler is attached.
                toolStripSplitButtonSave.DropDownItems.Remove(saveToolStripMenuItem);
                buttonCancel.Text = "Close";
            }
            else
            {
                SetSaveButton(saveToolStripMenuItem);
                // Picking a drop-down item only makes it the default and relabels the button; the
                // save itself runs on ButtonClick, which reads that label.
                toolStripSplitButtonSave.DropDownItemClicked +=
                    delegate(object _, ToolStripItemClickedEventArgs e) { SetSaveButton((ToolStripMenuItem) e.ClickedItem); };
            }
        }

        /// <summary>
        /// The button Text is what decides the save mode later and what OptionsSave stores, so both
        /// must be set together.
        /// </summary>
        private void SetSaveButton(ToolStripMenuItem button)
        {
            toolStripSplitButtonSave.DefaultItem = button;
            toolStripSplitButtonSave.Text = button.Text;
        }

        private void InitializeDevices()
        {
            _devices = new List<Device>();
        }

        /// <summary>
        /// Disables Search and shows a wait cursor; RunWorkerCompleted restores them. The list and
        /// the grid are emptied together so row indices still match list indices.
        /// </summary>
        private void SearchDevices()
        {
            Cursor = Cursors.WaitCursor;
            labelSearchResult.Text = string.Empty;
            buttonSearch.Text = "Searching";
            buttonSearch.Enabled = false;

            _devices.Clear();
            inputGridDevices.Rows = 0;

            using (var bw = new BackgroundWorker())
            {
                bw.DoWork += SearchDevicesAsync;
                bw.WorkerReportsProgress = true;

                bw.ProgressChanged += delegate(object sender, ProgressChangedEventArgs args)
                {
                    // UserState is the Device passed to ReportProgress by the worker.
                    var device = (Device) args.UserState;
                    var productName = Board.ProductType(device.Type, device.Variant);
                    // Added to the list before the grid row is appended, so the new row index
                    // equals the new list index.
                    _devices.Add(device);
                    AddDeviceToGrid(device);
                    labelSearchResult.Text = "Searching: found " + productName;
                };

                bw.RunWorkerCompleted += delegate(Object sender, RunWorkerCompletedEventArgs args)
                {
                    Cursor = Cursors.Arrow;
                    buttonSearch.Text = "Search";
                    buttonSearch.Enabled = true;
                    // Replaces the per-device progress text with the final count.
                    labelSearchResult.Text = _devices.Count == 0 ? "No QUARONIX devices connected." : "Found " + _devices.Count + " QUARONIX devices.";
                    // The UI is restored before the worker error is rethrown, so Search stays
                    // usable afterwards.
                    if (args.Error != null)
                        throw new Exception("Error searching devices", args.Error);

                    // If there is only one type of device connected, automatically select all of them
                    if (_devices.Select(d => d.Type).Distinct().Count() == 1)
                        AddAllDeviceOfType(0);
                };

                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls; each device is handed to the UI
        /// thread through ReportProgress. Boards are tried in this fixed order and each board's
        /// devices are sorted with DeviceSort.CompareInterfaceLocation, so grid rows are grouped by
        /// board in this order.
        /// </summary>
        private void SearchDevicesAsync(object sender, DoWorkEventArgs e)
        {
            var bw = (BackgroundWorker) sender;
            var searchOrder = new List<BoardType>
                                  {BoardType.udxp, BoardType.mercury, BoardType.xmap, BoardType.dxpx10p, BoardType.falconxn, BoardType.stj};

            foreach (var board in searchOrder)
            {
                // The stored UdpTimeout is used when present, otherwise the default.
                List<Device> usbDevices = UdpTimeout.HasValue ? HandelDevices.FindDevices(board, UdpTimeout.Value, false) : HandelDevices.FindDevices(board, FalconxDiscover.DEFAULT_UDP_TIMEOUT, false);
                usbDevices.Sort(DeviceSort.CompareInterfaceLocation);
                foreach (var device in usbDevices)
                    bw.ReportProgress(0, device);
            }
        }

        /// <summary>
        /// Two passes: first every selected device failing MatchType against row deviceIndex is
        /// deselected, then every matching unselected one is selected. Example: rows 0 and 1 are
        /// usb2 mercury and row 2 is pxi xmap; clicking Type on row 2 deselects rows 0 and 1 and
        /// selects row 2, assuming MatchType keys on both type and interface.
        /// </summary>
        private void AddAllDeviceOfType(int deviceIndex)
        {
            var type = _devices[deviceIndex].Type;
            var itfce = _devices[deviceIndex].Interface;

            for (var i = 0; i < _devices.Count; i++)
            {
                if (_devices[i].Selected && !_devices[i].MatchType(type, itfce))
                    SelectDevice(i, false);
            }
            for (var i = 0; i < _devices.Count; i++)
            {
                if (_devices[i].MatchType(type, itfce) && !_devices[i].Selected)
                    SelectDevice(i, true);
            }
            CheckSaveButtonEnable();
            UpdateDeviceDependentPanels(type);
        }

        /// <summary>
        /// Selecting first clears any selection that fails MatchType with the clicked device,
        /// keeping the selection to one type and interface; deselecting leaves the others as they
        /// are and does not touch the panels.
        /// </summary>
        private void ToggleDeviceSelection(int deviceIndex)
        {
            var doSelect = !_devices[deviceIndex].Selected;
            if (doSelect)
            {
                for (var i = 0; i < _devices.Count; i++)
                {
                    if (_devices[i].Selected && !_devices[i].MatchType(_devices[deviceIndex].Type, _devices[deviceIndex].Interface))
                        SelectDevice(i, false);
                }
            }
            SelectDevice(deviceIndex, doSelect);
            if (doSelect)
                UpdateDeviceDependentPanels(_devices[deviceIndex].Type);

            CheckSaveButtonEnable();
        }

        /// <summary>
        /// falconxn hides the firmware and detector groups; any selection resets the gain cell to
        /// the board default, replacing an edited value.
        /// </summary>
        private void UpdateDeviceDependentPanels(BoardType type)
        {
            groupBoxFirmware.Visible = type != BoardType.falconxn;
            groupBoxDetector.Visible = type != BoardType.falconxn;
            inputGridDetectorElement.SetTextMatrix(0, (int) DETECTOR_COL.Gain, Board.DefaultGain(type).ToString());
        }

        /// <summary>
        /// Keeps the model flag, the row image and the cell text in step; CheckSaveButtonEnable
        /// reads only the flag.
        /// </summary>
        protected virtual void SelectDevice(int deviceIndex, bool select)
        {
            var image = select ? IMAGEKEY_YES : null;
            _devices[deviceIndex].Selected = select;
            inputGridDevices.SetImage(deviceIndex, (int) DEVICES_COL.Select, image);
            inputGridDevices.SetTextMatrix(deviceIndex, (int) DEVICES_COL.Select, image);
        }

        /// <summary>
        /// Appends one row and fills the columns that apply to the interface. For pxi, Bus gets
        /// PciBus, ID gets PciSlot, and Slot is set only when PxiSlot has a value; other interfaces
        /// leave unused cells empty.
        /// </summary>
        private void AddDeviceToGrid(Device device)
        {
            var rows = inputGridDevices.Rows + 1;
            inputGridDevices.Rows = rows;
            // A device-supplied ProductName wins; otherwise the name is built from type and
            // variant.
            var type = string.IsNullOrEmpty(device.ProductName) ? Board.ProductType(device.Type, device.Variant) : device.ProductName;
            inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Type, type);
            inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Interface, device.Interface.ToString());
            if (device.Interface == Interface.usb2)
            {
                inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Id, device.Number.ToString());
                inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Bus, device.UsbHub.ToString());
                inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Slot, device.UsbPort.ToString());
            }
            else if (device.Interface == Interface.serial)
            {
                inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Id, device.Port.ToString());
            }
            else if (device.Interface == Interface.pxi)
            {
                inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Bus, device.PciBus.ToString());
                inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Id, device.PciSlot.ToString());
                if (device.PxiSlot.HasValue)
                    inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Slot, device.PxiSlot.ToString());
            }
            else if (device.Interface == Interface.inet)
            {
                // Raw columns 3 and 4 are the Id and Bus headers. They apply to the whole grid
                // once any inet device is listed.
                inputGridDevices.SetHeaderText(3, "ID (Serial Number)");
                inputGridDevices.SetHeaderText(4, "Bus (IP Address)");
                inputGridDevices.FitGridCol();
                inputGridDevices.SetTextMatrix(rows - 1, (int)DEVICES_COL.Id, device.InstanceID);
                inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Bus, device.InetAddress.ToString());
                inputGridDevices.SetTextMatrix(rows - 1, (int) DEVICES_COL.Slot, device.InetPort.ToString());
            }
        }

        #endregion

        #region Input and Output

        /// <summary>
        /// Reads every value under keys scoped by the form Name; an empty string means nothing is
        /// stored.
        /// </summary>
        private void OptionsGet()
        {
            var value = string.Empty;

            // Load values
            value = SysUtilities.RegStrRead(Name, "GeneratedFile");
            GeneratedFile = value;

            comboBoxFirmwareLocation.Items.Clear();
            // The firmware history is kept as one ','-separated value, the same separator
            // OptionsSave writes.
            comboBoxFirmwareLocation.Items.AddRange(SysUtilities.RegStrReadArray(Name, "comboBoxFirmwareLocation", ','));

            value = SysUtilities.RegStrRead(Name, "comboBoxFirmwareLocation.Text");
            // Without stored text the first history entry is chosen. Either assignment raises the
            // combo events, which recheck the Save button and may set the preamp radio buttons
            // from the fdd file.
            if (value.Length == 0 && comboBoxFirmwareLocation.Items.Count > 0)
                comboBoxFirmwareLocation.SelectedIndex = 0;
            else if (value.Length != 0)
                comboBoxFirmwareLocation.Text = value;

            // Only TypeValue and Polarity are restored; gain is not stored and comes from the
            // default or Board.DefaultGain.
            value = SysUtilities.RegStrRead(Name, "TypeValue");
            if (value.Length != 0)
                inputGridDetectorElement.SetTextMatrix(0, (int)DETECTOR_COL.TypeValue, value); 

            value = SysUtilities.RegStrRead(Name, "Polarity");
            if (value.Length != 0)
                inputGridDetectorElement.SetTextMatrix(0, (int)DETECTOR_COL.Polarity, value); 

            value = SysUtilities.RegStrRead(Name, "toolStripSplitButtonSave.Text");
            // Any stored text other than the "Save" item's text selects Save As. Standalone mode keeps Save As.
            if (value.Length != 0 && !Standalone)
                SetSaveButton(IsDefaultSaveButton(value) ? saveToolStripMenuItem : saveAsToolStripMenuItem);

            value = SysUtilities.RegStrRead(Name, "UdpTimeout");
            if (SysUtilities.IsNumeric(value))
                UdpTimeout = int.Parse(value);
        }

        /// <summary>
        /// Runs on every close, Cancel included. It is virtual, so derived forms can store more
        /// values.
        /// </summary>
        protected virtual void OptionsSave()
        {
            SysUtilities.RegStrWriteArray(Name, "comboBoxFirmwareLocation", comboBoxFirmwareLocation.Items.Cast<string>().ToArray(), ',');
            SysUtilities.RegStrWrite(Name, "comboBoxFirmwareLocation.Text", comboBoxFirmwareLocation.Text);
            SysUtilities.RegStrWrite(Name, "GeneratedFile", GeneratedFile);
            SysUtilities.RegStrWrite(Name, "TypeValue", inputGridDetectorElement.TextMatrix(0, (int)DETECTOR_COL.TypeValue));
            SysUtilities.RegStrWrite(Name, "Polarity", inputGridDetectorElement.TextMatrix(0, (int)DETECTOR_COL.Polarity));
            SysUtilities.RegStrWrite(Name, "toolStripSplitButtonSave.Text", toolStripSplitButtonSave.Text);
        }

        /// <summary>
        /// Both radio handlers call this because one click raises CheckedChanged on both buttons;
        /// the header follows whichever is checked.
        /// </summary>
        private void UpdatePreampLabel() { inputGridDetectorElement.SetHeaderText((int) DETECTOR_COL.TypeValue, radioButtonRCFeedback.Checked ? "Decay Time" : "Reset Interval"); }

        /// <summary>
        /// The first selected device fixes interface, type and variant for the whole file, and
        /// every selected device becomes a module. Returns false on non-numeric detector values or
        /// a cancelled file dialog, otherwise the result of SaveSystem. The Save button is enabled
        /// only when at least one device is selected.
        /// </summary>
        private bool SaveFile(bool useDefaultFileName)
        {
            // Search device to save first
            Device devBoard = null;
            foreach (var device in _devices)
            {
                if (device.Selected)
                {
                    devBoard = device;
                    break;
                }
            }

            var type = devBoard.Type;
            var interf = devBoard.Interface;

            // Start ini file
            var conf = new HandelConfiguration.ConfigurationFile(devBoard.Interface, type, devBoard.Variant);
            // The detector type comes from the radio buttons, which an fdd file may have set in
            // comboBoxFirmwareLocation_TextChanged.
            conf.DetectorTypeIsReset = radioButtonReset.Checked;
            // Text that is not a number in the current culture stops the save. The grid
            // cells are not validated on edit.
            double typeValue, gain;
            if (!double.TryParse(inputGridDetectorElement.TextMatrix(0, (int)DETECTOR_COL.TypeValue), out typeValue) ||
                !double.TryParse(inputGridDetectorElement.TextMatrix(0, (int)DETECTOR_COL.Gain), out gain))
            {
                MessageBox.Show("The detector values must be numbers.");
                return false;
            }
            conf.Detector.TypeValue = typeValue;
            conf.Detector.Gain = gain;
            // Any cell text other than "+" gives negative polarity.
            conf.Detector.Polarity = inputGridDetectorElement.TextMatrix(0, (int)DETECTOR_COL.Polarity) == "+" ? DetectorPolarity.positive : DetectorPolarity.negative;

            foreach (var device in _devices)
            {
                if (device.Selected)
                {
                    // Every address field is copied whatever the interface; the channel count is
                    // set only when the device reports one, otherwise the module keeps its own
                    // value.
                    var module = conf.AddModule();
                    module.DeviceNumber = device.Number;
                    module.Bus = device.PciBus;
                    module.Slot = device.PciSlot;
                    module.BaudRate = device.Baud;
                    module.Port = device.Port;
                    module.InetAddress = device.InetAddress;
                    module.InetPort = device.InetPort;
                    module.InetTimeout = device.InetTimeout;
                    if (device.NumberChannels != 0)
                        module.NumberOfChannels = device.NumberChannels;
                }
            }
            // The firmware path is written only for board types that require firmware.
            if (HandelConfiguration.Module.IsFirmwareRequired(type))
            {
                SetConfFirmwarePath(conf);
            }

            SetAcquisitionValues(conf);  // Set the acquisition values in the derived classes. 

            // Generate file name
            if (useDefaultFileName)
            {
                // The default file goes to the user app data folder shared across versions.
                string strFolder = SysUtilities.UserAppDataPathWithoutVersion;
                // If ProductType gives P for a USB board, the file is P_usb2.ini in the user app
                // data folder. A later save for the same product and interface overwrites it.
                string strName = Board.ProductType(devBoard.Type, devBoard.Variant) + "_" + interf + ".ini";
                GeneratedFile = Path.Combine(strFolder, strName);
            }
            else
            {
                // prompt user for setup file name
                string strSavedFileName = SysUtilities.SaveFile("ini");
                // Null or empty means the dialog was cancelled, and GeneratedFile keeps its
                // previous value.
                if (strSavedFileName != null && strSavedFileName.Length > 0)
                    GeneratedFile = strSavedFileName;
                else
                    return false;
            }

            // Save file
            return conf.SaveSystem(GeneratedFile);
        }

        /// <summary>
        /// Empty in this class; derived forms override it to add acquisition settings before the
        /// file name is chosen.
        /// </summary>
        protected virtual void SetAcquisitionValues(HandelConfiguration.ConfigurationFile conf)
        { }

        /// <summary>
        /// Takes the combo text as typed; this method does not check that the file exists.
        /// </summary>
        protected virtual void SetConfFirmwarePath(HandelConfiguration.ConfigurationFile conf) { conf.FirmwarePath = comboBoxFirmwareLocation.Text; }

        /// <summary>
        /// The mode is read from the split button label: only the Save item's text means the
        /// default path.
        /// </summary>
        private bool IsDefaultSaveButton(string buttonText) { return buttonText == saveToolStripMenuItem.Text; }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Counts selected devices, and the last selected one names the product in the label.
        /// Example: two mercury devices selected and an empty firmware box while firmware is
        /// required gives "Selected 2 ...", a yellow box and a disabled Save button.
        /// </summary>
        private void CheckSaveButtonEnable()
        {
            var i = 0;
            BoardType? selectedType = null;
            var selectedVariant = BoardVariant.none;
            foreach (var device in _devices)
            {
                if (device.Selected)
                {
                    selectedType = device.Type;
                    selectedVariant = device.Variant;
                    i++;
                }
            }
            
            if (i == 0)
                labelSearchResult.Text = "No device selected.";
            else
                labelSearchResult.Text = "Selected " + i + " " + Board.ProductType(selectedType.Value, selectedVariant);

            // Also true when no firmware is needed for the selected type, including when
            // selectedType is null and IsFirmwareRequired accepts it.
            var fwLocationProvided = comboBoxFirmwareLocation.Text.Length > 0 || !HandelConfiguration.Module.IsFirmwareRequired(selectedType);
            groupBoxFirmware.Enabled = HandelConfiguration.Module.IsFirmwareRequired(selectedType);
            comboBoxFirmwareLocation.BackColor = fwLocationProvided ? Color.White : Color.Yellow;
            toolStripSplitButtonSave.Enabled = i > 0 & fwLocationProvided;
        }

        /// <summary>
        /// CellRow is also the index into _devices; other columns are ignored.
        /// </summary>
        protected virtual void inputGridDevices_CellClicked(object sender, UIInputGridCellEventArgs e)
        {
            switch (e.CellCol)
            {
                case (int) DEVICES_COL.Type:
                    AddAllDeviceOfType(e.CellRow);
                    break;
                case (int) DEVICES_COL.Select:
                    ToggleDeviceSelection(e.CellRow);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any text other than "+" becomes "+", so the cell flips between the two signs.
        /// </summary>
        protected virtual void inputGridDetectorElement_CellClicked(object sender, UIInputGridCellEventArgs e)
        {
            inputGridDetectorElement.HideInputTextBox();
            switch (e.CellCol)
            {
                case (int) DETECTOR_COL.Polarity:
                    string toggled = e.CellText == "+" ? "-" : "+";
                    inputGridDetectorElement.SetTextMatrix(e.CellRow, (int) DETECTOR_COL.Polarity, toggled);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the edited text back into its cell; no number check happens until SaveFile.
        /// </summary>
        private void inputGridDetectorElement_CellUpdated(object sender, UIInputGridCellEventArgs e) 
        {
            inputGridDetectorElement.SetTextMatrix(e.CellRow, e.CellCol, e.CellText);
        }

        /// <summary>
        /// Save stays disabled until a later selection runs CheckSaveButtonEnable, such as the
        /// automatic one when only one board type is found.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            toolStripSplitButtonSave.Enabled = false;
            SearchDevices();
        }

        /// <summary>
        /// Starts browsing from the current combo text, or else from the firmware folder under the
        /// app path named after the first device's type, for example firmware\mercury.
        /// </summary>
        private void buttonOpenFirmware_Click(object sender, EventArgs e)
        {
            string strFolder = _devices.Count > 0 ? _devices[0].Type.ToString() : string.Empty;

            // browse for FDD file to set board parameter
            string initialDir = comboBoxFirmwareLocation.Text.Length > 0 ? comboBoxFirmwareLocation.Text : Path.Combine(Path.Combine(SysUtilities.AppPath, "firmware"), strFolder);
            string strFileName = SysUtilities.OpenFile("fdd", initialDir);
            if (strFileName != null && strFileName.Length > 0)
            {
                // The chosen file is added to the history once and stored by OptionsSave on close.
                SysUtilities.ComboBoxAddIfNotExist(comboBoxFirmwareLocation, strFileName);
                comboBoxFirmwareLocation.Text = strFileName;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void radioButtonRCFeedback_CheckedChanged(object sender, EventArgs e) { UpdatePreampLabel(); }

        private void radioButtonReset_CheckedChanged(object sender, EventArgs e) { UpdatePreampLabel(); }

        private void comboBoxFirmwareLocation_SelectedIndexChanged(object sender, EventArgs e) { CheckSaveButtonEnable(); }

        /// <summary>
        /// Rechecks Save on every edit, then, when the text is an existing file, reads its first
        /// characters; finding "RESET" (case-sensitive) selects Reset, otherwise RC Feedback. A
        /// shorter file leaves the rest of the buffer as '\0'.
        /// </summary>
        private void comboBoxFirmwareLocation_TextChanged(object sender, EventArgs e)
        {
            CheckSaveButtonEnable();

            var strFddPath = comboBoxFirmwareLocation.Text;
            if (strFddPath == null || !File.Exists(strFddPath))
                return;

            // Parse the start of the fdd to get the preamp type and set the radio buttons accordingly.
            using (var sr = new StreamReader(strFddPath))
            {
                var chars = new char[FDD_CHARS_TO_PARSE];
                sr.ReadBlock(chars, 0, FDD_CHARS_TO_PARSE);
                var strChars = new string(chars);

                var isResetFeedback = strChars.Contains("RESET");
                // Setting both buttons raises CheckedChanged, which updates the TypeValue header.
                radioButtonReset.Checked = isResetFeedback;
                radioButtonRCFeedback.Checked = !isResetFeedback;
            }
        }

        /// <summary>
        /// In standalone mode the form stays open after a successful save, so more files can be
        /// written.
        /// </summary>
        private void toolStripSplitButtonSave_ButtonClick(object sender, EventArgs e)
        {
            var useDefaultSaveFileName = IsDefaultSaveButton(toolStripSplitButtonSave.Text);
            if (SaveFile(useDefaultSaveFileName))
            {
                if(!Standalone)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        #endregion
    }
}
