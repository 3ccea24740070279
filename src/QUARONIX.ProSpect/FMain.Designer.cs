namespace QUARONIX.ProSpect
{
    partial class FMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
            this.tabSS = new System.Windows.Forms.TabControl();
            this.stbStatus = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelOpStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelNeedSave = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelIniPath = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelFddPath = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelNotification = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelBoardType = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSerialNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelClockSpeed = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelGenset = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelParset = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelFippi = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileLoadConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuSeparatorSaveConfiguration = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileSaveConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveConfigurationAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileOpenMCAData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenTrace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenBaseline = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenSCA = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenMappingBuffer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileSaveMCAData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveTrace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveBaseline = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveSCA = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileSaveMcaAllChannels = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuSeparatorBiasScan = new System.Windows.Forms.ToolStripSeparator();
            this.saveBiasScanDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveBiasScanDataForAllChannelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileRestartSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsDSPParameters = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsDiagnostics = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsBoardInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.channelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tabGraph = new System.Windows.Forms.TabControl();
            this.cdgFileOpen = new System.Windows.Forms.OpenFileDialog();
            this.cdgFileSave = new System.Windows.Forms.SaveFileDialog();
            this.visualStyleFilter1 = new Skybound.VisualStyles.VisualStyleFilter();
            this.toolTipForm = new System.Windows.Forms.ToolTip(this.components);
            this.LED = new QUARONIX.UI.LedDisplay();
            this.channelSelector = new QUARONIX.UI.ChannelSelector();
            this.sendFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stbStatus.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSS
            // 
            this.tabSS.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabSS.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tabSS.Location = new System.Drawing.Point(1, 84);
            this.tabSS.Name = "tabSS";
            this.tabSS.SelectedIndex = 0;
            this.tabSS.Size = new System.Drawing.Size(245, 617);
            this.tabSS.TabIndex = 1;
            this.visualStyleFilter1.SetVisualStyleEnhanced(this.tabSS, Skybound.VisualStyles.VisualStyleEnhanced.Always);
            // 
            // stbStatus
            // 
            this.stbStatus.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.stbStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel3,
            this.toolStripStatusLabelOpStatus,
            this.toolStripStatusLabelNeedSave,
            this.toolStripStatusLabelIniPath,
            this.toolStripStatusLabelFddPath,
            this.toolStripStatusLabelNotification,
            this.toolStripStatusLabelBoardType,
            this.toolStripStatusLabelSerialNumber,
            this.toolStripStatusLabelClockSpeed,
            this.toolStripStatusLabelGenset,
            this.toolStripStatusLabelParset,
            this.toolStripStatusLabelFippi});
            this.stbStatus.Location = new System.Drawing.Point(0, 706);
            this.stbStatus.Name = "stbStatus";
            this.stbStatus.Size = new System.Drawing.Size(897, 25);
            this.stbStatus.TabIndex = 14;
            this.stbStatus.MouseLeave += new System.EventHandler(this.stbStatus_MouseLeave);
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.AutoSize = false;
            this.toolStripStatusLabel3.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(67, 25);
            // 
            // toolStripStatusLabelOpStatus
            // 
            this.toolStripStatusLabelOpStatus.AutoSize = false;
            this.toolStripStatusLabelOpStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelOpStatus.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelOpStatus.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelOpStatus.Name = "toolStripStatusLabelOpStatus";
            this.toolStripStatusLabelOpStatus.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripStatusLabelOpStatus.Size = new System.Drawing.Size(90, 22);
            this.toolStripStatusLabelOpStatus.Text = "Op Status";
            this.toolStripStatusLabelOpStatus.ToolTipText = "Board status";
            this.toolStripStatusLabelOpStatus.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelNeedSave
            // 
            this.toolStripStatusLabelNeedSave.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelNeedSave.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.toolStripStatusLabelNeedSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripStatusLabelNeedSave.Enabled = false;
            this.toolStripStatusLabelNeedSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripStatusLabelNeedSave.Image")));
            this.toolStripStatusLabelNeedSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabelNeedSave.Margin = new System.Windows.Forms.Padding(1, 3, 1, 0);
            this.toolStripStatusLabelNeedSave.Name = "toolStripStatusLabelNeedSave";
            this.toolStripStatusLabelNeedSave.Size = new System.Drawing.Size(20, 22);
            this.toolStripStatusLabelNeedSave.Text = " ";
            this.toolStripStatusLabelNeedSave.ToolTipText = "Save configuration file";
            this.toolStripStatusLabelNeedSave.Click += new System.EventHandler(this.toolStripStatusLabelNeedSave_Click);
            this.toolStripStatusLabelNeedSave.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelIniPath
            // 
            this.toolStripStatusLabelIniPath.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelIniPath.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelIniPath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelIniPath.IsLink = true;
            this.toolStripStatusLabelIniPath.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.toolStripStatusLabelIniPath.LinkColor = System.Drawing.SystemColors.ControlText;
            this.toolStripStatusLabelIniPath.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelIniPath.Name = "toolStripStatusLabelIniPath";
            this.toolStripStatusLabelIniPath.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolStripStatusLabelIniPath.Size = new System.Drawing.Size(9, 22);
            this.toolStripStatusLabelIniPath.ToolTipText = "Configuration file path, click to open in editor";
            this.toolStripStatusLabelIniPath.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.toolStripStatusLabelIniPath.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelFddPath
            // 
            this.toolStripStatusLabelFddPath.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelFddPath.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelFddPath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelFddPath.IsLink = true;
            this.toolStripStatusLabelFddPath.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.toolStripStatusLabelFddPath.LinkColor = System.Drawing.SystemColors.ControlText;
            this.toolStripStatusLabelFddPath.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelFddPath.Name = "toolStripStatusLabelFddPath";
            this.toolStripStatusLabelFddPath.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolStripStatusLabelFddPath.Size = new System.Drawing.Size(9, 22);
            this.toolStripStatusLabelFddPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelFddPath.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.toolStripStatusLabelFddPath.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelNotification
            // 
            this.toolStripStatusLabelNotification.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelNotification.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelNotification.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelNotification.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelNotification.Name = "toolStripStatusLabelNotification";
            this.toolStripStatusLabelNotification.Size = new System.Drawing.Size(545, 22);
            this.toolStripStatusLabelNotification.Spring = true;
            this.toolStripStatusLabelNotification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelNotification.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelBoardType
            // 
            this.toolStripStatusLabelBoardType.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelBoardType.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelBoardType.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelBoardType.Name = "toolStripStatusLabelBoardType";
            this.toolStripStatusLabelBoardType.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.toolStripStatusLabelBoardType.Size = new System.Drawing.Size(70, 22);
            this.toolStripStatusLabelBoardType.Text = "Board Type";
            this.toolStripStatusLabelBoardType.ToolTipText = "Board type";
            this.toolStripStatusLabelBoardType.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelSerialNumber
            // 
            this.toolStripStatusLabelSerialNumber.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelSerialNumber.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelSerialNumber.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelSerialNumber.Name = "toolStripStatusLabelSerialNumber";
            this.toolStripStatusLabelSerialNumber.Size = new System.Drawing.Size(70, 22);
            this.toolStripStatusLabelSerialNumber.Text = "Board Serial";
            this.toolStripStatusLabelSerialNumber.ToolTipText = "Board serial number";
            this.toolStripStatusLabelSerialNumber.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelClockSpeed
            // 
            this.toolStripStatusLabelClockSpeed.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelClockSpeed.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelClockSpeed.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelClockSpeed.Name = "toolStripStatusLabelClockSpeed";
            this.toolStripStatusLabelClockSpeed.Size = new System.Drawing.Size(37, 22);
            this.toolStripStatusLabelClockSpeed.Text = "Clock";
            this.toolStripStatusLabelClockSpeed.ToolTipText = "Digitizing Clock Speed";
            this.toolStripStatusLabelClockSpeed.Visible = false;
            this.toolStripStatusLabelClockSpeed.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelGenset
            // 
            this.toolStripStatusLabelGenset.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelGenset.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelGenset.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelGenset.Name = "toolStripStatusLabelGenset";
            this.toolStripStatusLabelGenset.Size = new System.Drawing.Size(51, 22);
            this.toolStripStatusLabelGenset.Text = "GENSET";
            this.toolStripStatusLabelGenset.ToolTipText = "Active GENSET";
            this.toolStripStatusLabelGenset.Visible = false;
            this.toolStripStatusLabelGenset.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelParset
            // 
            this.toolStripStatusLabelParset.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelParset.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelParset.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelParset.Name = "toolStripStatusLabelParset";
            this.toolStripStatusLabelParset.Size = new System.Drawing.Size(50, 22);
            this.toolStripStatusLabelParset.Text = "PARSET";
            this.toolStripStatusLabelParset.ToolTipText = "Active PARSET";
            this.toolStripStatusLabelParset.Visible = false;
            this.toolStripStatusLabelParset.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // toolStripStatusLabelFippi
            // 
            this.toolStripStatusLabelFippi.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelFippi.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabelFippi.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripStatusLabelFippi.Name = "toolStripStatusLabelFippi";
            this.toolStripStatusLabelFippi.Size = new System.Drawing.Size(33, 22);
            this.toolStripStatusLabelFippi.Text = "FiPPI";
            this.toolStripStatusLabelFippi.ToolTipText = "Active FiPPI";
            this.toolStripStatusLabelFippi.Visible = false;
            this.toolStripStatusLabelFippi.MouseHover += new System.EventHandler(this.toolStripStatusLabel_MouseHover);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuTools,
            this.channelsToolStripMenuItem,
            this.mnuHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(897, 24);
            this.menuStrip1.TabIndex = 16;
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileLoadConfiguration,
            this.toolStripMenuSeparatorSaveConfiguration,
            this.mnuFileSaveConfiguration,
            this.mnuFileSaveConfigurationAs,
            this.toolStripSeparator1,
            this.mnuFileOpenMCAData,
            this.mnuFileOpenTrace,
            this.mnuFileOpenBaseline,
            this.mnuFileOpenSCA,
            this.mnuFileOpenMappingBuffer,
            this.toolStripSeparator2,
            this.mnuFileSaveMCAData,
            this.mnuFileSaveTrace,
            this.mnuFileSaveBaseline,
            this.mnuFileSaveSCA,
            this.toolStripMenuItem2,
            this.mnuFileSaveMcaAllChannels,
            this.toolStripMenuSeparatorBiasScan,
            this.saveBiasScanDataToolStripMenuItem,
            this.saveBiasScanDataForAllChannelsToolStripMenuItem,
            this.toolStripMenuItem4,
            this.mnuFileRestartSystem,
            this.mnuFileExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(35, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuFileLoadConfiguration
            // 
            this.mnuFileLoadConfiguration.Name = "mnuFileLoadConfiguration";
            this.mnuFileLoadConfiguration.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.mnuFileLoadConfiguration.Size = new System.Drawing.Size(255, 22);
            this.mnuFileLoadConfiguration.Text = "L&oad Configuration...";
            this.mnuFileLoadConfiguration.Click += new System.EventHandler(this.mnuFileLoadConfiguration_Click);
            // 
            // toolStripMenuSeparatorSaveConfiguration
            // 
            this.toolStripMenuSeparatorSaveConfiguration.Name = "toolStripMenuSeparatorSaveConfiguration";
            this.toolStripMenuSeparatorSaveConfiguration.Size = new System.Drawing.Size(252, 6);
            // 
            // mnuFileSaveConfiguration
            // 
            this.mnuFileSaveConfiguration.Name = "mnuFileSaveConfiguration";
            this.mnuFileSaveConfiguration.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.mnuFileSaveConfiguration.Size = new System.Drawing.Size(255, 22);
            this.mnuFileSaveConfiguration.Text = "Save Configuration";
            this.mnuFileSaveConfiguration.Click += new System.EventHandler(this.mnuFileSaveConfiguration_Click);
            // 
            // mnuFileSaveConfigurationAs
            // 
            this.mnuFileSaveConfigurationAs.Name = "mnuFileSaveConfigurationAs";
            this.mnuFileSaveConfigurationAs.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S;
            this.mnuFileSaveConfigurationAs.Size = new System.Drawing.Size(255, 22);
            this.mnuFileSaveConfigurationAs.Text = "Save Configuration As...";
            this.mnuFileSaveConfigurationAs.Click += new System.EventHandler(this.mnuFileSaveConfigurationAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(252, 6);
            // 
            // mnuFileOpenMCAData
            // 
            this.mnuFileOpenMCAData.Name = "mnuFileOpenMCAData";
            this.mnuFileOpenMCAData.Size = new System.Drawing.Size(255, 22);
            this.mnuFileOpenMCAData.Text = "Open MCA Data...";
            this.mnuFileOpenMCAData.Click += new System.EventHandler(this.mnuFileOpenMCAData_Click);
            // 
            // mnuFileOpenTrace
            // 
            this.mnuFileOpenTrace.Name = "mnuFileOpenTrace";
            this.mnuFileOpenTrace.Size = new System.Drawing.Size(255, 22);
            this.mnuFileOpenTrace.Text = "Open Trace...";
            this.mnuFileOpenTrace.Click += new System.EventHandler(this.mnuFileOpenTrace_Click);
            // 
            // mnuFileOpenBaseline
            // 
            this.mnuFileOpenBaseline.Name = "mnuFileOpenBaseline";
            this.mnuFileOpenBaseline.Size = new System.Drawing.Size(255, 22);
            this.mnuFileOpenBaseline.Text = "Open Baseline...";
            this.mnuFileOpenBaseline.Click += new System.EventHandler(this.mnuFileOpenBaseline_Click);
            // 
            // mnuFileOpenSCA
            // 
            this.mnuFileOpenSCA.Name = "mnuFileOpenSCA";
            this.mnuFileOpenSCA.Size = new System.Drawing.Size(255, 22);
            this.mnuFileOpenSCA.Text = "Open SCA Limits...";
            this.mnuFileOpenSCA.Click += new System.EventHandler(this.mnuFileOpenSCA_Click);
            // 
            // mnuFileOpenMappingBuffer
            // 
            this.mnuFileOpenMappingBuffer.Name = "mnuFileOpenMappingBuffer";
            this.mnuFileOpenMappingBuffer.Size = new System.Drawing.Size(255, 22);
            this.mnuFileOpenMappingBuffer.Text = "Open Mapping Buffer...";
            this.mnuFileOpenMappingBuffer.Click += new System.EventHandler(this.mnuFileOpenMappingBuffer_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(252, 6);
            // 
            // mnuFileSaveMCAData
            // 
            this.mnuFileSaveMCAData.Name = "mnuFileSaveMCAData";
            this.mnuFileSaveMCAData.Size = new System.Drawing.Size(255, 22);
            this.mnuFileSaveMCAData.Text = "Save MCA Data...";
            this.mnuFileSaveMCAData.Click += new System.EventHandler(this.mnuFileSaveMCAData_Click);
            // 
            // mnuFileSaveTrace
            // 
            this.mnuFileSaveTrace.Name = "mnuFileSaveTrace";
            this.mnuFileSaveTrace.Size = new System.Drawing.Size(255, 22);
            this.mnuFileSaveTrace.Text = "Save Trace...";
            this.mnuFileSaveTrace.Click += new System.EventHandler(this.mnuFileSaveTrace_Click);
            // 
            // mnuFileSaveBaseline
            // 
            this.mnuFileSaveBaseline.Name = "mnuFileSaveBaseline";
            this.mnuFileSaveBaseline.Size = new System.Drawing.Size(255, 22);
            this.mnuFileSaveBaseline.Text = "Save Baseline...";
            this.mnuFileSaveBaseline.Click += new System.EventHandler(this.mnuFileSaveBaseline_Click);
            // 
            // mnuFileSaveSCA
            // 
            this.mnuFileSaveSCA.Name = "mnuFileSaveSCA";
            this.mnuFileSaveSCA.Size = new System.Drawing.Size(255, 22);
            this.mnuFileSaveSCA.Text = "Save SCA Data...";
            this.mnuFileSaveSCA.Click += new System.EventHandler(this.mnuFileSaveSCA_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(252, 6);
            // 
            // mnuFileSaveMcaAllChannels
            // 
            this.mnuFileSaveMcaAllChannels.Name = "mnuFileSaveMcaAllChannels";
            this.mnuFileSaveMcaAllChannels.Size = new System.Drawing.Size(255, 22);
            this.mnuFileSaveMcaAllChannels.Text = "Save MCA Data for All Channels";
            this.mnuFileSaveMcaAllChannels.Click += new System.EventHandler(this.mnuFileSaveMcaAllChannels_Click);
            // 
            // toolStripMenuSeparatorBiasScan
            // 
            this.toolStripMenuSeparatorBiasScan.Name = "toolStripMenuSeparatorBiasScan";
            this.toolStripMenuSeparatorBiasScan.Size = new System.Drawing.Size(252, 6);
            // 
            // saveBiasScanDataToolStripMenuItem
            // 
            this.saveBiasScanDataToolStripMenuItem.Name = "saveBiasScanDataToolStripMenuItem";
            this.saveBiasScanDataToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.saveBiasScanDataToolStripMenuItem.Text = "Save Bias Scan Data";
            this.saveBiasScanDataToolStripMenuItem.Click += new System.EventHandler(this.saveBiasSccanDataToolStripMenuItem_Click);
            // 
            // saveBiasScanDataForAllChannelsToolStripMenuItem
            // 
            this.saveBiasScanDataForAllChannelsToolStripMenuItem.Name = "saveBiasScanDataForAllChannelsToolStripMenuItem";
            this.saveBiasScanDataForAllChannelsToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.saveBiasScanDataForAllChannelsToolStripMenuItem.Text = "Save Bias Scan Data for All Channels";
            this.saveBiasScanDataForAllChannelsToolStripMenuItem.Click += new System.EventHandler(this.saveBiasScanDataForAllChannelsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(252, 6);
            // 
            // mnuFileRestartSystem
            // 
            this.mnuFileRestartSystem.Name = "mnuFileRestartSystem";
            this.mnuFileRestartSystem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R;
            this.mnuFileRestartSystem.Size = new System.Drawing.Size(255, 22);
            this.mnuFileRestartSystem.Text = "Restart System";
            this.mnuFileRestartSystem.Click += new System.EventHandler(this.mnuFileRestartSystem_Click);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(255, 22);
            this.mnuFileExit.Text = "E&xit";
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsDSPParameters,
            this.mnuToolsDiagnostics,
            this.mnuToolsOptions,
            this.configurationWizardToolStripMenuItem,
            this.mnuToolsBoardInfo});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(44, 20);
            this.mnuTools.Text = "&Tools";
            // 
            // mnuToolsDSPParameters
            // 
            this.mnuToolsDSPParameters.Name = "mnuToolsDSPParameters";
            this.mnuToolsDSPParameters.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.mnuToolsDSPParameters.Size = new System.Drawing.Size(195, 22);
            this.mnuToolsDSPParameters.Text = "DSP &Parameters...";
            this.mnuToolsDSPParameters.Click += new System.EventHandler(this.mnuToolsDSPParameters_Click);
            // 
            // mnuToolsDiagnostics
            // 
            this.mnuToolsDiagnostics.Name = "mnuToolsDiagnostics";
            this.mnuToolsDiagnostics.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuToolsDiagnostics.Size = new System.Drawing.Size(195, 22);
            this.mnuToolsDiagnostics.Text = "&Diagnostics...";
            this.mnuToolsDiagnostics.Click += new System.EventHandler(this.mnuToolsDiagnostics_Click);
            // 
            // mnuToolsOptions
            // 
            this.mnuToolsOptions.Name = "mnuToolsOptions";
            this.mnuToolsOptions.Size = new System.Drawing.Size(195, 22);
            this.mnuToolsOptions.Text = "Options...";
            this.mnuToolsOptions.Click += new System.EventHandler(this.mnuToolsOptions_Click);
            // 
            // configurationWizardToolStripMenuItem
            // 
            this.configurationWizardToolStripMenuItem.Name = "configurationWizardToolStripMenuItem";
            this.configurationWizardToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.configurationWizardToolStripMenuItem.Text = "Generate Configuration...";
            this.configurationWizardToolStripMenuItem.Click += new System.EventHandler(this.configurationWizardToolStripMenuItem_Click);
            // 
            // mnuToolsBoardInfo
            // 
            this.mnuToolsBoardInfo.Name = "mnuToolsBoardInfo";
            this.mnuToolsBoardInfo.Size = new System.Drawing.Size(195, 22);
            this.mnuToolsBoardInfo.Text = "Board Information...";
            this.mnuToolsBoardInfo.Click += new System.EventHandler(this.mnuToolsBoardInfo_Click);
            // 
            // channelsToolStripMenuItem
            // 
            this.channelsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.previousToolStripMenuItem,
            this.nextToolStripMenuItem});
            this.channelsToolStripMenuItem.Name = "channelsToolStripMenuItem";
            this.channelsToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.channelsToolStripMenuItem.Text = "Channels";
            this.channelsToolStripMenuItem.Visible = false;
            // 
            // previousToolStripMenuItem
            // 
            this.previousToolStripMenuItem.Name = "previousToolStripMenuItem";
            this.previousToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Left;
            this.previousToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.previousToolStripMenuItem.Text = "Previous";
            // 
            // nextToolStripMenuItem
            // 
            this.nextToolStripMenuItem.Name = "nextToolStripMenuItem";
            this.nextToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Right;
            this.nextToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.nextToolStripMenuItem.Text = "Next";
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpAbout,
            this.sendFeedbackToolStripMenuItem});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(40, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(158, 22);
            this.mnuHelpAbout.Text = "&About...";
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // tabGraph
            // 
            this.tabGraph.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabGraph.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabGraph.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabGraph.Location = new System.Drawing.Point(250, 27);
            this.tabGraph.Name = "tabGraph";
            this.tabGraph.SelectedIndex = 0;
            this.tabGraph.Size = new System.Drawing.Size(645, 675);
            this.tabGraph.TabIndex = 17;
            this.visualStyleFilter1.SetVisualStyleEnhanced(this.tabGraph, Skybound.VisualStyles.VisualStyleEnhanced.Always);
            this.tabGraph.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabGraph_DrawItem);
            this.tabGraph.SelectedIndexChanged += new System.EventHandler(this.tabGraph_SelectedIndexChanged);
            this.tabGraph.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabGraph_Selecting);
            // 
            // toolTipForm
            // 
            this.toolTipForm.AutomaticDelay = 100;
            this.toolTipForm.UseAnimation = false;
            this.toolTipForm.UseFading = false;
            // 
            // LED
            // 
            this.LED.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LED.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.LED.Location = new System.Drawing.Point(1, 710);
            this.LED.Name = "LED";
            this.LED.Size = new System.Drawing.Size(66, 19);
            this.LED.TabIndex = 1;
            // 
            // channelSelector
            // 
            this.channelSelector.ApplyToModule = false;
            this.channelSelector.EnableApplytoAll = true;
            this.channelSelector.Location = new System.Drawing.Point(1, 27);
            this.channelSelector.Name = "channelSelector";
            this.channelSelector.Size = new System.Drawing.Size(245, 55);
            this.channelSelector.TabIndex = 18;
            // 
            // sendFeedbackToolStripMenuItem
            // 
            this.sendFeedbackToolStripMenuItem.Name = "sendFeedbackToolStripMenuItem";
            this.sendFeedbackToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.sendFeedbackToolStripMenuItem.Text = "&Send Feedback...";
            this.sendFeedbackToolStripMenuItem.Click += new System.EventHandler(this.sendFeedbackToolStripMenuItem_Click);
            // 
            // FMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(897, 731);
            this.Controls.Add(this.channelSelector);
            this.Controls.Add(this.LED);
            this.Controls.Add(this.stbStatus);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tabSS);
            this.Controls.Add(this.tabGraph);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FMain";
            this.Text = "ProSpect";
            this.SizeChanged += new System.EventHandler(this.FMain_SizeChanged);
            this.stbStatus.ResumeLayout(false);
            this.stbStatus.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TabControl tabSS;
        private System.Windows.Forms.StatusStrip stbStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelOpStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelIniPath;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelNeedSave;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuSeparatorSaveConfiguration;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
        private System.Windows.Forms.ToolStripMenuItem mnuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpAbout;
        private System.Windows.Forms.TabControl tabGraph;
        private QUARONIX.UI.LedDisplay LED;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsDSPParameters;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsDiagnostics;
        private System.Windows.Forms.ToolStripMenuItem mnuFileLoadConfiguration;
        private System.Windows.Forms.OpenFileDialog cdgFileOpen;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelBoardType;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveConfiguration;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveConfigurationAs;
        private System.Windows.Forms.SaveFileDialog cdgFileSave;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuSeparatorBiasScan;
        private System.Windows.Forms.ToolStripMenuItem mnuFileRestartSystem;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveMCAData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveTrace;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveBaseline;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsOptions;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpenMCAData;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpenTrace;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpenBaseline;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelNotification;
        private Skybound.VisualStyles.VisualStyleFilter visualStyleFilter1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelFddPath;
        private System.Windows.Forms.ToolStripMenuItem configurationWizardToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSerialNumber;
        private System.Windows.Forms.ToolTip toolTipForm;
        private QUARONIX.UI.ChannelSelector channelSelector;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpenSCA;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveSCA;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveMcaAllChannels;
        private System.Windows.Forms.ToolStripMenuItem channelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previousToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveBiasScanDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveBiasScanDataForAllChannelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsBoardInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelGenset;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelParset;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelFippi;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelClockSpeed;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpenMappingBuffer;
        private System.Windows.Forms.ToolStripMenuItem sendFeedbackToolStripMenuItem;
    }
}
