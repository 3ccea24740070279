namespace QUARONIX.QuickConfig
{
    partial class GenerateConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonSearch;
        protected System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.GroupBox groupBox1;
        protected System.Windows.Forms.GroupBox groupBoxFirmware;
        protected System.Windows.Forms.GroupBox groupBoxDetector;
        private System.Windows.Forms.Button buttonCancel;
        protected QUARONIX.UI.InputGrid inputGridDevices;
        private System.Windows.Forms.RadioButton radioButtonReset;
        private System.Windows.Forms.RadioButton radioButtonRCFeedback;
        protected QUARONIX.UI.InputGrid inputGridDetectorElement;
        protected System.Windows.Forms.ComboBox comboBoxFirmwareLocation;
        protected System.Windows.Forms.Button buttonOpenFirmware;
        private System.Windows.Forms.Label labelSearchResult;
        private System.Windows.Forms.ImageList imageListSelect;
        private System.Windows.Forms.ToolStrip toolStripBottom;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonSave;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateConfig));
            this.buttonSearch = new System.Windows.Forms.Button();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.labelSearchResult = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.inputGridDevices = new QUARONIX.UI.InputGrid();
            this.groupBoxDetector = new System.Windows.Forms.GroupBox();
            this.inputGridDetectorElement = new QUARONIX.UI.InputGrid();
            this.radioButtonRCFeedback = new System.Windows.Forms.RadioButton();
            this.radioButtonReset = new System.Windows.Forms.RadioButton();
            this.groupBoxFirmware = new System.Windows.Forms.GroupBox();
            this.buttonOpenFirmware = new System.Windows.Forms.Button();
            this.comboBoxFirmwareLocation = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.imageListSelect = new System.Windows.Forms.ImageList(this.components);
            this.toolStripBottom = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonSave = new System.Windows.Forms.ToolStripSplitButton();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxDetector.SuspendLayout();
            this.groupBoxFirmware.SuspendLayout();
            this.toolStripBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSearch
            // 
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSearch.Location = new System.Drawing.Point(27, 44);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(72, 38);
            this.buttonSearch.TabIndex = 0;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.Location = new System.Drawing.Point(1, 1);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.labelSearchResult);
            this.splitContainer.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer.Panel1.Controls.Add(this.buttonSearch);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.groupBoxDetector);
            this.splitContainer.Panel2.Controls.Add(this.groupBoxFirmware);
            this.splitContainer.Size = new System.Drawing.Size(683, 381);
            this.splitContainer.SplitterDistance = 173;
            this.splitContainer.SplitterWidth = 10;
            this.splitContainer.TabIndex = 3;
            // 
            // labelSearchResult
            // 
            this.labelSearchResult.Location = new System.Drawing.Point(27, 94);
            this.labelSearchResult.Name = "labelSearchResult";
            this.labelSearchResult.Size = new System.Drawing.Size(72, 50);
            this.labelSearchResult.TabIndex = 8;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.inputGridDevices);
            this.groupBox1.Location = new System.Drawing.Point(136, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(529, 160);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Detected Devices";
            // 
            // inputGridDevices
            // 
            this.inputGridDevices.AllowRowOperation = false;
            this.inputGridDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.inputGridDevices.EnableScrollBar = true;
            this.inputGridDevices.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputGridDevices.FormatString = "| Type | Interface | ID | Bus | Slot | Select";
            this.inputGridDevices.IsHeaderClickable = false;
            this.inputGridDevices.Location = new System.Drawing.Point(6, 19);
            this.inputGridDevices.Name = "inputGridDevices";
            this.inputGridDevices.Rows = 0;
            this.inputGridDevices.ShowIndexColumn = false;
            this.inputGridDevices.Size = new System.Drawing.Size(517, 135);
            this.inputGridDevices.TabIndex = 1;
            this.inputGridDevices.UseNewRow = false;
            // 
            // groupBoxDetector
            // 
            this.groupBoxDetector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDetector.Controls.Add(this.inputGridDetectorElement);
            this.groupBoxDetector.Controls.Add(this.radioButtonRCFeedback);
            this.groupBoxDetector.Controls.Add(this.radioButtonReset);
            this.groupBoxDetector.Location = new System.Drawing.Point(17, 65);
            this.groupBoxDetector.Name = "groupBoxDetector";
            this.groupBoxDetector.Size = new System.Drawing.Size(648, 84);
            this.groupBoxDetector.TabIndex = 1;
            this.groupBoxDetector.TabStop = false;
            this.groupBoxDetector.Text = "Detector";
            // 
            // inputGridDetectorElement
            // 
            this.inputGridDetectorElement.AllowRowOperation = false;
            this.inputGridDetectorElement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.inputGridDetectorElement.EnableScrollBar = false;
            this.inputGridDetectorElement.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputGridDetectorElement.FormatString = "|Reset Interval [us]|Polarity|Gain [mV/keV]";
            this.inputGridDetectorElement.IsHeaderClickable = false;
            this.inputGridDetectorElement.Location = new System.Drawing.Point(119, 26);
            this.inputGridDetectorElement.Name = "inputGridDetectorElement";
            this.inputGridDetectorElement.Rows = 1;
            this.inputGridDetectorElement.ShowIndexColumn = false;
            this.inputGridDetectorElement.Size = new System.Drawing.Size(517, 42);
            this.inputGridDetectorElement.TabIndex = 10;
            this.inputGridDetectorElement.UseNewRow = false;
            // 
            // radioButtonRCFeedback
            // 
            this.radioButtonRCFeedback.AutoSize = true;
            this.radioButtonRCFeedback.Location = new System.Drawing.Point(16, 50);
            this.radioButtonRCFeedback.Name = "radioButtonRCFeedback";
            this.radioButtonRCFeedback.Size = new System.Drawing.Size(89, 18);
            this.radioButtonRCFeedback.TabIndex = 9;
            this.radioButtonRCFeedback.Text = "RC Feedback";
            this.radioButtonRCFeedback.UseVisualStyleBackColor = true;
            this.radioButtonRCFeedback.CheckedChanged += new System.EventHandler(this.radioButtonRCFeedback_CheckedChanged);
            // 
            // radioButtonReset
            // 
            this.radioButtonReset.AutoSize = true;
            this.radioButtonReset.Checked = true;
            this.radioButtonReset.Location = new System.Drawing.Point(16, 28);
            this.radioButtonReset.Name = "radioButtonReset";
            this.radioButtonReset.Size = new System.Drawing.Size(53, 18);
            this.radioButtonReset.TabIndex = 8;
            this.radioButtonReset.TabStop = true;
            this.radioButtonReset.Text = "Reset";
            this.radioButtonReset.UseVisualStyleBackColor = true;
            this.radioButtonReset.CheckedChanged += new System.EventHandler(this.radioButtonReset_CheckedChanged);
            // 
            // groupBoxFirmware
            // 
            this.groupBoxFirmware.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFirmware.Controls.Add(this.buttonOpenFirmware);
            this.groupBoxFirmware.Controls.Add(this.comboBoxFirmwareLocation);
            this.groupBoxFirmware.Location = new System.Drawing.Point(17, 8);
            this.groupBoxFirmware.Name = "groupBoxFirmware";
            this.groupBoxFirmware.Size = new System.Drawing.Size(648, 52);
            this.groupBoxFirmware.TabIndex = 0;
            this.groupBoxFirmware.TabStop = false;
            this.groupBoxFirmware.Text = "Firmware";
            // 
            // buttonOpenFirmware
            // 
            this.buttonOpenFirmware.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpenFirmware.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenFirmware.Image")));
            this.buttonOpenFirmware.Location = new System.Drawing.Point(610, 17);
            this.buttonOpenFirmware.Name = "buttonOpenFirmware";
            this.buttonOpenFirmware.Size = new System.Drawing.Size(25, 25);
            this.buttonOpenFirmware.TabIndex = 7;
            this.buttonOpenFirmware.UseVisualStyleBackColor = true;
            this.buttonOpenFirmware.Click += new System.EventHandler(this.buttonOpenFirmware_Click);
            // 
            // comboBoxFirmwareLocation
            // 
            this.comboBoxFirmwareLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFirmwareLocation.BackColor = System.Drawing.Color.Yellow;
            this.comboBoxFirmwareLocation.FormattingEnabled = true;
            this.comboBoxFirmwareLocation.Location = new System.Drawing.Point(15, 19);
            this.comboBoxFirmwareLocation.MaxDropDownItems = 10;
            this.comboBoxFirmwareLocation.Name = "comboBoxFirmwareLocation";
            this.comboBoxFirmwareLocation.Size = new System.Drawing.Size(585, 22);
            this.comboBoxFirmwareLocation.TabIndex = 6;
            this.comboBoxFirmwareLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxFirmwareLocation_SelectedIndexChanged);
            this.comboBoxFirmwareLocation.TextChanged += new System.EventHandler(this.comboBoxFirmwareLocation_TextChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(390, 401);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 38);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // imageListSelect
            // 
            this.imageListSelect.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSelect.ImageStream")));
            this.imageListSelect.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSelect.Images.SetKeyName(0, "yes");
            // 
            // toolStripBottom
            // 
            this.toolStripBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.toolStripBottom.AutoSize = false;
            this.toolStripBottom.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripBottom.CanOverflow = false;
            this.toolStripBottom.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripBottom.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBottom.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonSave});
            this.toolStripBottom.Location = new System.Drawing.Point(201, 401);
            this.toolStripBottom.Name = "toolStripBottom";
            this.toolStripBottom.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripBottom.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripBottom.ShowItemToolTips = false;
            this.toolStripBottom.Size = new System.Drawing.Size(113, 38);
            this.toolStripBottom.TabIndex = 13;
            // 
            // toolStripSplitButtonSave
            // 
            this.toolStripSplitButtonSave.AutoSize = false;
            this.toolStripSplitButtonSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStripSplitButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButtonSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem});
            this.toolStripSplitButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonSave.Image")));
            this.toolStripSplitButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonSave.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.toolStripSplitButtonSave.Name = "toolStripSplitButtonSave";
            this.toolStripSplitButtonSave.Size = new System.Drawing.Size(72, 38);
            this.toolStripSplitButtonSave.Text = "Save";
            this.toolStripSplitButtonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripSplitButtonSave.ButtonClick += new System.EventHandler(this.toolStripSplitButtonSave_ButtonClick);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.AutoToolTip = true;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.ToolTipText = "Save to auto generated config path";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.AutoToolTip = true;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.ToolTipText = "Select file name to save configuration";
            // 
            // GenerateConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.toolStripBottom);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.splitContainer);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "GenerateConfig";
            this.Text = "Generate Configuration File";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxDetector.ResumeLayout(false);
            this.groupBoxDetector.PerformLayout();
            this.groupBoxFirmware.ResumeLayout(false);
            this.toolStripBottom.ResumeLayout(false);
            this.toolStripBottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
