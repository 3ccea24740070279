using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUARONIX.ProSpect.GraphPages
{
    partial class PageMapping
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonStartMapping;
        private QUARONIX.UI.UISpectrum spcMapping;
        private System.Windows.Forms.Button buttonNextPixel;
        private System.Windows.Forms.GroupBox groupBoxMappingMode;
        private System.Windows.Forms.RadioButton radioButtonSca;
        private System.Windows.Forms.RadioButton radioButtonMca;
        private QUARONIX.UI.ProgressBar progressBarPixels;
        private GroupBox groupBoxStatistics;
        private FlowLayoutPanel flowLayoutPanel1;
        private UI.AcquisitionInput lblStatisticsRealTime;
        private UI.AcquisitionInput lblStatisticsLiveTime;
        private UI.AcquisitionInput lblStatisticsICR;
        private UI.AcquisitionInput lblStatisticsOCR;
        private UI.AcquisitionInput lblStatisticsPixel;
        private GroupBox groupBoxOptions;
        private UI.AcquisitionInput acquisitionInputNumMapPixels;
        private UI.AcquisitionInput acquisitionInputNumMapPixelsPerBuffer;
        private CheckBox checkBoxSaveData;
        private CheckBox checkBoxMaximum;
        private CheckBox checkBoxIndefiniteRun;
        private UI.AcquisitionInput acquisitionInputSyncCycles;
        private TextBox textBoxFilePrefix;
        private Label label1;
        private RadioButton radioButtonList;
        private QUARONIX.UI.AcquisitionInput acquisitionInputPixelAdvanceControl;
        private Label label2;
        private Panel panelSyncCycles;
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonStartMapping = new System.Windows.Forms.Button();
            this.buttonNextPixel = new System.Windows.Forms.Button();
            this.groupBoxMappingMode = new System.Windows.Forms.GroupBox();
            this.radioButtonList = new System.Windows.Forms.RadioButton();
            this.radioButtonSca = new System.Windows.Forms.RadioButton();
            this.radioButtonMca = new System.Windows.Forms.RadioButton();
            this.groupBoxStatistics = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblStatisticsRealTime = new QUARONIX.UI.AcquisitionInput();
            this.lblStatisticsLiveTime = new QUARONIX.UI.AcquisitionInput();
            this.lblStatisticsICR = new QUARONIX.UI.AcquisitionInput();
            this.lblStatisticsOCR = new QUARONIX.UI.AcquisitionInput();
            this.lblStatisticsPixel = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.panelSyncCycles = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.acquisitionInputSyncCycles = new QUARONIX.UI.AcquisitionInput();
            this.acquisitionInputPixelAdvanceControl = new QUARONIX.UI.AcquisitionInput();
            this.textBoxFilePrefix = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxSaveData = new System.Windows.Forms.CheckBox();
            this.checkBoxMaximum = new System.Windows.Forms.CheckBox();
            this.checkBoxIndefiniteRun = new System.Windows.Forms.CheckBox();
            this.acquisitionInputNumMapPixelsPerBuffer = new QUARONIX.UI.AcquisitionInput();
            this.acquisitionInputNumMapPixels = new QUARONIX.UI.AcquisitionInput();
            this.progressBarPixels = new QUARONIX.UI.ProgressBar();
            this.spcMapping = new QUARONIX.UI.UISpectrum();
            this.groupBoxMappingMode.SuspendLayout();
            this.groupBoxStatistics.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.panelSyncCycles.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStartMapping
            // 
            this.buttonStartMapping.BackColor = System.Drawing.Color.Lime;
            this.buttonStartMapping.Location = new System.Drawing.Point(9, 13);
            this.buttonStartMapping.Name = "buttonStartMapping";
            this.buttonStartMapping.Size = new System.Drawing.Size(70, 36);
            this.buttonStartMapping.TabIndex = 1;
            this.buttonStartMapping.Text = "Start Mapping";
            this.buttonStartMapping.UseVisualStyleBackColor = false;
            this.buttonStartMapping.Click += new System.EventHandler(this.buttonStartMapping_Click);
            // 
            // buttonNextPixel
            // 
            this.buttonNextPixel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonNextPixel.Location = new System.Drawing.Point(85, 13);
            this.buttonNextPixel.Name = "buttonNextPixel";
            this.buttonNextPixel.Size = new System.Drawing.Size(70, 36);
            this.buttonNextPixel.TabIndex = 2;
            this.buttonNextPixel.Text = "Next Pixel";
            this.buttonNextPixel.UseVisualStyleBackColor = true;
            this.buttonNextPixel.Click += new System.EventHandler(this.buttonNextPixel_Click);
            // 
            // groupBoxMappingMode
            // 
            this.groupBoxMappingMode.Controls.Add(this.radioButtonList);
            this.groupBoxMappingMode.Controls.Add(this.radioButtonSca);
            this.groupBoxMappingMode.Controls.Add(this.radioButtonMca);
            this.groupBoxMappingMode.Location = new System.Drawing.Point(9, 63);
            this.groupBoxMappingMode.Name = "groupBoxMappingMode";
            this.groupBoxMappingMode.Size = new System.Drawing.Size(162, 40);
            this.groupBoxMappingMode.TabIndex = 3;
            this.groupBoxMappingMode.TabStop = false;
            this.groupBoxMappingMode.Text = "Mapping Mode";
            // 
            // radioButtonList
            // 
            this.radioButtonList.AutoSize = true;
            this.radioButtonList.Location = new System.Drawing.Point(113, 16);
            this.radioButtonList.Name = "radioButtonList";
            this.radioButtonList.Size = new System.Drawing.Size(42, 18);
            this.radioButtonList.TabIndex = 2;
            this.radioButtonList.Text = "List";
            this.radioButtonList.UseVisualStyleBackColor = true;
            this.radioButtonList.CheckedChanged += new System.EventHandler(this.radioButtonList_CheckedChanged);
            // 
            // radioButtonSca
            // 
            this.radioButtonSca.AutoSize = true;
            this.radioButtonSca.Location = new System.Drawing.Point(60, 17);
            this.radioButtonSca.Name = "radioButtonSca";
            this.radioButtonSca.Size = new System.Drawing.Size(47, 18);
            this.radioButtonSca.TabIndex = 1;
            this.radioButtonSca.Text = "SCA";
            this.radioButtonSca.UseVisualStyleBackColor = true;
            this.radioButtonSca.CheckedChanged += new System.EventHandler(this.radioButtonSca_CheckedChanged);
            // 
            // radioButtonMca
            // 
            this.radioButtonMca.AutoSize = true;
            this.radioButtonMca.Checked = true;
            this.radioButtonMca.Location = new System.Drawing.Point(6, 17);
            this.radioButtonMca.Name = "radioButtonMca";
            this.radioButtonMca.Size = new System.Drawing.Size(48, 18);
            this.radioButtonMca.TabIndex = 0;
            this.radioButtonMca.TabStop = true;
            this.radioButtonMca.Text = "MCA";
            this.radioButtonMca.UseVisualStyleBackColor = true;
            this.radioButtonMca.CheckedChanged += new System.EventHandler(this.radioButtonMca_CheckedChanged);
            // 
            // groupBoxStatistics
            // 
            this.groupBoxStatistics.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxStatistics.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxStatistics.Controls.Add(this.flowLayoutPanel1);
            this.groupBoxStatistics.Location = new System.Drawing.Point(563, 8);
            this.groupBoxStatistics.Name = "groupBoxStatistics";
            this.groupBoxStatistics.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.groupBoxStatistics.Size = new System.Drawing.Size(158, 89);
            this.groupBoxStatistics.TabIndex = 20;
            this.groupBoxStatistics.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsRealTime);
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsLiveTime);
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsICR);
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsOCR);
            this.flowLayoutPanel1.Controls.Add(this.lblStatisticsPixel);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 13);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(152, 73);
            this.flowLayoutPanel1.TabIndex = 13;
            // 
            // lblStatisticsRealTime
            // 
            this.lblStatisticsRealTime.AcquisitionFormatString = "{0:0.000}";
            this.lblStatisticsRealTime.AcquisitionInputLeft = 60;
            this.lblStatisticsRealTime.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsRealTime.AcquisitionInputWidth = 60;
            this.lblStatisticsRealTime.AcquisitionName = "Real Time:";
            this.lblStatisticsRealTime.AcquisitionTag = null;
            this.lblStatisticsRealTime.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.Seconds;
            this.lblStatisticsRealTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatisticsRealTime.AutoSize = true;
            this.lblStatisticsRealTime.BackColor = System.Drawing.Color.Transparent;
            this.lblStatisticsRealTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatisticsRealTime.Location = new System.Drawing.Point(0, 0);
            this.lblStatisticsRealTime.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatisticsRealTime.Name = "lblStatisticsRealTime";
            this.lblStatisticsRealTime.Size = new System.Drawing.Size(133, 14);
            this.lblStatisticsRealTime.TabIndex = 0;
            this.lblStatisticsRealTime.TabStop = false;
            this.lblStatisticsRealTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblStatisticsLiveTime
            // 
            this.lblStatisticsLiveTime.AcquisitionFormatString = "{0:0.000}";
            this.lblStatisticsLiveTime.AcquisitionInputLeft = 60;
            this.lblStatisticsLiveTime.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsLiveTime.AcquisitionInputWidth = 60;
            this.lblStatisticsLiveTime.AcquisitionName = "Live Time:";
            this.lblStatisticsLiveTime.AcquisitionTag = null;
            this.lblStatisticsLiveTime.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.Seconds;
            this.lblStatisticsLiveTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatisticsLiveTime.AutoSize = true;
            this.lblStatisticsLiveTime.BackColor = System.Drawing.Color.Transparent;
            this.lblStatisticsLiveTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatisticsLiveTime.Location = new System.Drawing.Point(0, 14);
            this.lblStatisticsLiveTime.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatisticsLiveTime.Name = "lblStatisticsLiveTime";
            this.lblStatisticsLiveTime.Size = new System.Drawing.Size(133, 14);
            this.lblStatisticsLiveTime.TabIndex = 1;
            this.lblStatisticsLiveTime.TabStop = false;
            this.lblStatisticsLiveTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblStatisticsICR
            // 
            this.lblStatisticsICR.AcquisitionFormatString = "{0:0.000}";
            this.lblStatisticsICR.AcquisitionInputLeft = 60;
            this.lblStatisticsICR.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsICR.AcquisitionInputWidth = 60;
            this.lblStatisticsICR.AcquisitionName = "ICR:";
            this.lblStatisticsICR.AcquisitionTag = null;
            this.lblStatisticsICR.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.CountsPerSecond;
            this.lblStatisticsICR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatisticsICR.AutoSize = true;
            this.lblStatisticsICR.BackColor = System.Drawing.Color.Transparent;
            this.lblStatisticsICR.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatisticsICR.Location = new System.Drawing.Point(0, 28);
            this.lblStatisticsICR.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatisticsICR.Name = "lblStatisticsICR";
            this.lblStatisticsICR.Size = new System.Drawing.Size(145, 14);
            this.lblStatisticsICR.TabIndex = 3;
            this.lblStatisticsICR.TabStop = false;
            this.lblStatisticsICR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblStatisticsOCR
            // 
            this.lblStatisticsOCR.AcquisitionFormatString = "{0:0.000}";
            this.lblStatisticsOCR.AcquisitionInputLeft = 60;
            this.lblStatisticsOCR.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsOCR.AcquisitionInputWidth = 60;
            this.lblStatisticsOCR.AcquisitionName = "OCR:";
            this.lblStatisticsOCR.AcquisitionTag = null;
            this.lblStatisticsOCR.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.CountsPerSecond;
            this.lblStatisticsOCR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatisticsOCR.AutoSize = true;
            this.lblStatisticsOCR.BackColor = System.Drawing.Color.Transparent;
            this.lblStatisticsOCR.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatisticsOCR.Location = new System.Drawing.Point(0, 42);
            this.lblStatisticsOCR.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatisticsOCR.Name = "lblStatisticsOCR";
            this.lblStatisticsOCR.Size = new System.Drawing.Size(145, 14);
            this.lblStatisticsOCR.TabIndex = 4;
            this.lblStatisticsOCR.TabStop = false;
            this.lblStatisticsOCR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblStatisticsPixel
            // 
            this.lblStatisticsPixel.AcquisitionFormatString = "{0:0}";
            this.lblStatisticsPixel.AcquisitionInputLeft = 60;
            this.lblStatisticsPixel.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
            this.lblStatisticsPixel.AcquisitionInputWidth = 60;
            this.lblStatisticsPixel.AcquisitionName = "Pixel:";
            this.lblStatisticsPixel.AcquisitionTag = null;
            this.lblStatisticsPixel.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.count;
            this.lblStatisticsPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatisticsPixel.AutoSize = true;
            this.lblStatisticsPixel.BackColor = System.Drawing.Color.Transparent;
            this.lblStatisticsPixel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatisticsPixel.Location = new System.Drawing.Point(0, 56);
            this.lblStatisticsPixel.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatisticsPixel.Name = "lblStatisticsPixel";
            this.lblStatisticsPixel.Size = new System.Drawing.Size(120, 14);
            this.lblStatisticsPixel.TabIndex = 5;
            this.lblStatisticsPixel.TabStop = false;
            this.lblStatisticsPixel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.panelSyncCycles);
            this.groupBoxOptions.Controls.Add(this.acquisitionInputPixelAdvanceControl);
            this.groupBoxOptions.Controls.Add(this.textBoxFilePrefix);
            this.groupBoxOptions.Controls.Add(this.label1);
            this.groupBoxOptions.Controls.Add(this.checkBoxSaveData);
            this.groupBoxOptions.Controls.Add(this.checkBoxMaximum);
            this.groupBoxOptions.Controls.Add(this.checkBoxIndefiniteRun);
            this.groupBoxOptions.Controls.Add(this.acquisitionInputNumMapPixelsPerBuffer);
            this.groupBoxOptions.Controls.Add(this.acquisitionInputNumMapPixels);
            this.groupBoxOptions.Location = new System.Drawing.Point(177, 8);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(358, 120);
            this.groupBoxOptions.TabIndex = 4;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "Mapping Options";
            // 
            // panelSyncCycles
            // 
            this.panelSyncCycles.Controls.Add(this.label2);
            this.panelSyncCycles.Controls.Add(this.acquisitionInputSyncCycles);
            this.panelSyncCycles.Location = new System.Drawing.Point(238, 17);
            this.panelSyncCycles.Name = "panelSyncCycles";
            this.panelSyncCycles.Size = new System.Drawing.Size(114, 30);
            this.panelSyncCycles.TabIndex = 21;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(62, 8);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 14);
            this.label2.TabIndex = 7;
            this.label2.Text = "per pixel";
            // 
            // acquisitionInputSyncCycles
            // 
            this.acquisitionInputSyncCycles.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputSyncCycles.AcquisitionInputLeft = 0;
            this.acquisitionInputSyncCycles.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputSyncCycles.AcquisitionInputWidth = 54;
            this.acquisitionInputSyncCycles.AcquisitionName = "";
            this.acquisitionInputSyncCycles.AcquisitionTag = "sync_count";
            this.acquisitionInputSyncCycles.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.count;
            this.acquisitionInputSyncCycles.AutoSize = true;
            this.acquisitionInputSyncCycles.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputSyncCycles.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputSyncCycles.Location = new System.Drawing.Point(4, 3);
            this.acquisitionInputSyncCycles.Margin = new System.Windows.Forms.Padding(0);
            this.acquisitionInputSyncCycles.Name = "acquisitionInputSyncCycles";
            this.acquisitionInputSyncCycles.Size = new System.Drawing.Size(56, 25);
            this.acquisitionInputSyncCycles.TabIndex = 3;
            this.acquisitionInputSyncCycles.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acquisitionInputPixelAdvanceControl
            // 
            this.acquisitionInputPixelAdvanceControl.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputPixelAdvanceControl.AcquisitionInputLeft = 135;
            this.acquisitionInputPixelAdvanceControl.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acquisitionInputPixelAdvanceControl.AcquisitionInputWidth = 85;
            this.acquisitionInputPixelAdvanceControl.AcquisitionName = "Pixel Advance Mode";
            this.acquisitionInputPixelAdvanceControl.AcquisitionTag = "pixel_advance_mode";
            this.acquisitionInputPixelAdvanceControl.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.count;
            this.acquisitionInputPixelAdvanceControl.AutoSize = true;
            this.acquisitionInputPixelAdvanceControl.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputPixelAdvanceControl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputPixelAdvanceControl.Location = new System.Drawing.Point(11, 20);
            this.acquisitionInputPixelAdvanceControl.Margin = new System.Windows.Forms.Padding(0);
            this.acquisitionInputPixelAdvanceControl.Name = "acquisitionInputPixelAdvanceControl";
            this.acquisitionInputPixelAdvanceControl.Size = new System.Drawing.Size(224, 25);
            this.acquisitionInputPixelAdvanceControl.TabIndex = 0;
            this.acquisitionInputPixelAdvanceControl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxFilePrefix
            // 
            this.textBoxFilePrefix.Location = new System.Drawing.Point(146, 96);
            this.textBoxFilePrefix.Name = "textBoxFilePrefix";
            this.textBoxFilePrefix.Size = new System.Drawing.Size(89, 20);
            this.textBoxFilePrefix.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 99);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 14);
            this.label1.TabIndex = 6;
            this.label1.Text = "Mapping Data File Prefix";
            // 
            // checkBoxSaveData
            // 
            this.checkBoxSaveData.AutoSize = true;
            this.checkBoxSaveData.Location = new System.Drawing.Point(241, 98);
            this.checkBoxSaveData.Name = "checkBoxSaveData";
            this.checkBoxSaveData.Size = new System.Drawing.Size(76, 18);
            this.checkBoxSaveData.TabIndex = 6;
            this.checkBoxSaveData.Text = "Save Data";
            this.checkBoxSaveData.UseVisualStyleBackColor = true;
            this.checkBoxSaveData.CheckedChanged += new System.EventHandler(this.checkBoxSaveData_CheckedChanged);
            // 
            // checkBoxMaximum
            // 
            this.checkBoxMaximum.AutoSize = true;
            this.checkBoxMaximum.Location = new System.Drawing.Point(241, 74);
            this.checkBoxMaximum.Name = "checkBoxMaximum";
            this.checkBoxMaximum.Size = new System.Drawing.Size(112, 18);
            this.checkBoxMaximum.TabIndex = 4;
            this.checkBoxMaximum.Text = "Maximum Allowed";
            this.checkBoxMaximum.UseVisualStyleBackColor = true;
            this.checkBoxMaximum.CheckedChanged += new System.EventHandler(this.checkBoxMaximum_CheckedChanged);
            // 
            // checkBoxIndefiniteRun
            // 
            this.checkBoxIndefiniteRun.AutoSize = true;
            this.checkBoxIndefiniteRun.Location = new System.Drawing.Point(241, 50);
            this.checkBoxIndefiniteRun.Name = "checkBoxIndefiniteRun";
            this.checkBoxIndefiniteRun.Size = new System.Drawing.Size(91, 18);
            this.checkBoxIndefiniteRun.TabIndex = 2;
            this.checkBoxIndefiniteRun.Text = "Indefinite Run";
            this.checkBoxIndefiniteRun.UseVisualStyleBackColor = true;
            this.checkBoxIndefiniteRun.CheckedChanged += new System.EventHandler(this.checkBoxIndefiniteRun_CheckedChanged);
            // 
            // acquisitionInputNumMapPixelsPerBuffer
            // 
            this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionInputLeft = 135;
            this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionInputWidth = 60;
            this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionName = "Mapping Pixels Per Buffer";
            this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionTag = "num_map_pixels_per_buffer";
            this.acquisitionInputNumMapPixelsPerBuffer.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.count;
            this.acquisitionInputNumMapPixelsPerBuffer.AutoSize = true;
            this.acquisitionInputNumMapPixelsPerBuffer.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputNumMapPixelsPerBuffer.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputNumMapPixelsPerBuffer.Location = new System.Drawing.Point(11, 70);
            this.acquisitionInputNumMapPixelsPerBuffer.Margin = new System.Windows.Forms.Padding(0);
            this.acquisitionInputNumMapPixelsPerBuffer.Name = "acquisitionInputNumMapPixelsPerBuffer";
            this.acquisitionInputNumMapPixelsPerBuffer.Size = new System.Drawing.Size(200, 25);
            this.acquisitionInputNumMapPixelsPerBuffer.TabIndex = 3;
            this.acquisitionInputNumMapPixelsPerBuffer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acquisitionInputNumMapPixels
            // 
            this.acquisitionInputNumMapPixels.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputNumMapPixels.AcquisitionInputLeft = 135;
            this.acquisitionInputNumMapPixels.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acquisitionInputNumMapPixels.AcquisitionInputWidth = 60;
            this.acquisitionInputNumMapPixels.AcquisitionName = "Total Number of Pixels";
            this.acquisitionInputNumMapPixels.AcquisitionTag = "num_map_pixels";
            this.acquisitionInputNumMapPixels.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.count;
            this.acquisitionInputNumMapPixels.AutoSize = true;
            this.acquisitionInputNumMapPixels.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputNumMapPixels.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputNumMapPixels.Location = new System.Drawing.Point(11, 45);
            this.acquisitionInputNumMapPixels.Margin = new System.Windows.Forms.Padding(0);
            this.acquisitionInputNumMapPixels.Name = "acquisitionInputNumMapPixels";
            this.acquisitionInputNumMapPixels.Size = new System.Drawing.Size(200, 25);
            this.acquisitionInputNumMapPixels.TabIndex = 1;
            this.acquisitionInputNumMapPixels.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // progressBarPixels
            // 
            this.progressBarPixels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarPixels.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.progressBarPixels.Caption = "";
            this.progressBarPixels.FixedCaption = false;
            this.progressBarPixels.ForeColor = System.Drawing.SystemColors.Highlight;
            this.progressBarPixels.FormatString = "{0:0}";
            this.progressBarPixels.Location = new System.Drawing.Point(4, 138);
            this.progressBarPixels.Maximum = 100;
            this.progressBarPixels.Name = "progressBarPixels";
            this.progressBarPixels.Size = new System.Drawing.Size(717, 20);
            this.progressBarPixels.TabIndex = 18;
            this.progressBarPixels.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressBarPixels.Unit = " pixels";
            // 
            // spcMapping
            // 
            this.spcMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spcMapping.BackColor = System.Drawing.Color.Transparent;
            this.spcMapping.ChannelColors = new System.Drawing.Color[] {
        System.Drawing.Color.LimeGreen};
            this.spcMapping.DisableHelpText = false;
            this.spcMapping.EnableROIs = false;
            this.spcMapping.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spcMapping.HideOptionsToolbar = false;
            this.spcMapping.Location = new System.Drawing.Point(4, 161);
            this.spcMapping.Name = "spcMapping";
            this.spcMapping.NumberChannels = 1;
            this.spcMapping.ShowLegend = false;
            this.spcMapping.Size = new System.Drawing.Size(717, 448);
            this.spcMapping.TabIndex = 15;
            this.spcMapping.UseReferenceAxis = false;
            this.spcMapping.XAxisLabelFormat = "g3";
            this.spcMapping.XCaption = "Energy (keV)";
            this.spcMapping.YAxisLabelFormat = "F0";
            this.spcMapping.YCaption = "Events (Counts)";
            // 
            // PageMapping
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxOptions);
            this.Controls.Add(this.groupBoxStatistics);
            this.Controls.Add(this.progressBarPixels);
            this.Controls.Add(this.groupBoxMappingMode);
            this.Controls.Add(this.buttonNextPixel);
            this.Controls.Add(this.buttonStartMapping);
            this.Controls.Add(this.spcMapping);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PageMapping";
            this.Size = new System.Drawing.Size(724, 612);
            this.groupBoxMappingMode.ResumeLayout(false);
            this.groupBoxMappingMode.PerformLayout();
            this.groupBoxStatistics.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxOptions.PerformLayout();
            this.panelSyncCycles.ResumeLayout(false);
            this.panelSyncCycles.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
