namespace QUARONIX.ProSpect.ConfigPages
{
    partial class PageFalconDetector
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.acqAnalogGain = new QUARONIX.UI.AcquisitionInput();
            this.acqAnalogOffset = new QUARONIX.UI.AcquisitionInput();
            this.cmdApply = new System.Windows.Forms.Button();
            this.groupBox1 = new QUARONIX.ProSpect.ConfigPages.ConfigGroupBox();
            this.acqTermination = new QUARONIX.UI.AcquisitionInput();
            this.acqAttenuation = new QUARONIX.UI.AcquisitionInput();
            this.acqPolarity = new QUARONIX.UI.AcquisitionInput();
            this.acqCoupling = new QUARONIX.UI.AcquisitionInput();
            this.acqDecayTime = new QUARONIX.UI.AcquisitionInput();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblAnalogGainTip = new System.Windows.Forms.Label();
            this.acqDCOffset = new QUARONIX.UI.AcquisitionInput();
            this.cmdCalcDCOffset = new System.Windows.Forms.Button();
            this.cmdCharacterize = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdCalcDCOffsetAllChannels = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.prgAutoOffset = new QUARONIX.UI.ProgressBar();
            this.acquisitionInputAutoOffset = new QUARONIX.UI.AcquisitionInput();
            this.groupBox1.Panel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // acqAnalogGain
            // 
            this.acqAnalogGain.AcquisitionFormatString = "{0:0.000}";
            this.acqAnalogGain.AcquisitionInputLeft = 90;
            this.acqAnalogGain.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.UpDown;
            this.acqAnalogGain.AcquisitionInputWidth = 80;
            this.acqAnalogGain.AcquisitionName = "Analog Gain";
            this.acqAnalogGain.AcquisitionTag = "analog_gain";
            this.acqAnalogGain.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqAnalogGain.AutoSize = true;
            this.acqAnalogGain.BackColor = System.Drawing.Color.Transparent;
            this.acqAnalogGain.ComboBoxDisableInsert = false;
            this.acqAnalogGain.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqAnalogGain.Location = new System.Drawing.Point(3, 3);
            this.acqAnalogGain.Name = "acqAnalogGain";
            this.acqAnalogGain.Size = new System.Drawing.Size(173, 25);
            this.acqAnalogGain.TabIndex = 0;
            this.acqAnalogGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.acqAnalogGain, "(1. - 16.)");
            // 
            // acqAnalogOffset
            // 
            this.acqAnalogOffset.AcquisitionFormatString = "{0:0}";
            this.acqAnalogOffset.AcquisitionInputLeft = 90;
            this.acqAnalogOffset.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.UpDown;
            this.acqAnalogOffset.AcquisitionInputWidth = 80;
            this.acqAnalogOffset.AcquisitionName = "Analog Offset";
            this.acqAnalogOffset.AcquisitionTag = "analog_offset";
            this.acqAnalogOffset.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqAnalogOffset.AutoSize = true;
            this.acqAnalogOffset.BackColor = System.Drawing.Color.Transparent;
            this.acqAnalogOffset.ComboBoxDisableInsert = false;
            this.acqAnalogOffset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqAnalogOffset.Location = new System.Drawing.Point(3, 174);
            this.acqAnalogOffset.Name = "acqAnalogOffset";
            this.acqAnalogOffset.Size = new System.Drawing.Size(173, 25);
            this.acqAnalogOffset.TabIndex = 6;
            this.acqAnalogOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cmdApply
            // 
            this.cmdApply.Location = new System.Drawing.Point(37, 403);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(74, 32);
            this.cmdApply.TabIndex = 90;
            this.cmdApply.Text = "Apply";
            this.cmdApply.UseVisualStyleBackColor = true;
            this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.MinimumSize = new System.Drawing.Size(232, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            // 
            // groupBox1.Panel
            // 
            this.groupBox1.Panel.AutoSize = true;
            this.groupBox1.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Panel.Controls.Add(this.acqTermination);
            this.groupBox1.Panel.Controls.Add(this.acqAttenuation);
            this.groupBox1.Panel.Controls.Add(this.acqPolarity);
            this.groupBox1.Panel.Controls.Add(this.acqCoupling);
            this.groupBox1.Panel.Controls.Add(this.acqDecayTime);
            this.groupBox1.Panel.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Panel.Controls.Add(this.acqAnalogOffset);
            this.groupBox1.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBox1.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBox1.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBox1.Panel.Name = "Panel";
            this.groupBox1.Panel.Size = new System.Drawing.Size(222, 202);
            this.groupBox1.Panel.TabIndex = 0;
            this.groupBox1.Size = new System.Drawing.Size(234, 227);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Analog Front End";
            this.groupBox1.Visible = false;
            // 
            // acqTermination
            // 
            this.acqTermination.AcquisitionFormatString = "{0:0}";
            this.acqTermination.AcquisitionInputLeft = 90;
            this.acqTermination.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqTermination.AcquisitionInputWidth = 80;
            this.acqTermination.AcquisitionName = "Input Termination";
            this.acqTermination.AcquisitionTag = "termination";
            this.acqTermination.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqTermination.AutoSize = true;
            this.acqTermination.BackColor = System.Drawing.Color.Transparent;
            this.acqTermination.ComboBoxDisableInsert = true;
            this.acqTermination.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqTermination.Location = new System.Drawing.Point(3, 3);
            this.acqTermination.Name = "acqTermination";
            this.acqTermination.Size = new System.Drawing.Size(170, 22);
            this.acqTermination.TabIndex = 0;
            this.acqTermination.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqAttenuation
            // 
            this.acqAttenuation.AcquisitionFormatString = "{0:0}";
            this.acqAttenuation.AcquisitionInputLeft = 90;
            this.acqAttenuation.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqAttenuation.AcquisitionInputWidth = 80;
            this.acqAttenuation.AcquisitionName = "Input Attenuation";
            this.acqAttenuation.AcquisitionTag = "attenuation";
            this.acqAttenuation.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqAttenuation.AutoSize = true;
            this.acqAttenuation.BackColor = System.Drawing.Color.Transparent;
            this.acqAttenuation.ComboBoxDisableInsert = true;
            this.acqAttenuation.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.acqAttenuation.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqAttenuation.Location = new System.Drawing.Point(3, 31);
            this.acqAttenuation.Name = "acqAttenuation";
            this.acqAttenuation.Size = new System.Drawing.Size(170, 22);
            this.acqAttenuation.TabIndex = 1;
            this.acqAttenuation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPolarity
            // 
            this.acqPolarity.AcquisitionFormatString = "{0:0}";
            this.acqPolarity.AcquisitionInputLeft = 90;
            this.acqPolarity.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqPolarity.AcquisitionInputWidth = 80;
            this.acqPolarity.AcquisitionName = "Signal Polarity";
            this.acqPolarity.AcquisitionTag = "detector_polarity";
            this.acqPolarity.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqPolarity.AutoSize = true;
            this.acqPolarity.BackColor = System.Drawing.Color.Transparent;
            this.acqPolarity.ComboBoxDisableInsert = true;
            this.acqPolarity.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPolarity.Location = new System.Drawing.Point(3, 59);
            this.acqPolarity.Name = "acqPolarity";
            this.acqPolarity.Size = new System.Drawing.Size(170, 22);
            this.acqPolarity.TabIndex = 2;
            this.acqPolarity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqCoupling
            // 
            this.acqCoupling.AcquisitionFormatString = "{0:0}";
            this.acqCoupling.AcquisitionInputLeft = 90;
            this.acqCoupling.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqCoupling.AcquisitionInputWidth = 80;
            this.acqCoupling.AcquisitionName = "Signal Coupling";
            this.acqCoupling.AcquisitionTag = "coupling";
            this.acqCoupling.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqCoupling.AutoSize = true;
            this.acqCoupling.BackColor = System.Drawing.Color.Transparent;
            this.acqCoupling.ComboBoxDisableInsert = true;
            this.acqCoupling.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqCoupling.Location = new System.Drawing.Point(3, 87);
            this.acqCoupling.Name = "acqCoupling";
            this.acqCoupling.Size = new System.Drawing.Size(170, 22);
            this.acqCoupling.TabIndex = 3;
            this.acqCoupling.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqDecayTime
            // 
            this.acqDecayTime.AcquisitionFormatString = "{0:0}";
            this.acqDecayTime.AcquisitionInputLeft = 90;
            this.acqDecayTime.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqDecayTime.AcquisitionInputWidth = 80;
            this.acqDecayTime.AcquisitionName = "Decay Time";
            this.acqDecayTime.AcquisitionTag = "decay_time";
            this.acqDecayTime.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqDecayTime.AutoSize = true;
            this.acqDecayTime.BackColor = System.Drawing.Color.Transparent;
            this.acqDecayTime.ComboBoxDisableInsert = true;
            this.acqDecayTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqDecayTime.Location = new System.Drawing.Point(3, 115);
            this.acqDecayTime.Name = "acqDecayTime";
            this.acqDecayTime.Size = new System.Drawing.Size(170, 22);
            this.acqDecayTime.TabIndex = 4;
            this.acqDecayTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.acqAnalogGain);
            this.flowLayoutPanel1.Controls.Add(this.lblAnalogGainTip);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 140);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(222, 31);
            this.flowLayoutPanel1.TabIndex = 5;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // lblAnalogGainTip
            // 
            this.lblAnalogGainTip.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblAnalogGainTip.AutoSize = true;
            this.lblAnalogGainTip.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnalogGainTip.Location = new System.Drawing.Point(179, 8);
            this.lblAnalogGainTip.Margin = new System.Windows.Forms.Padding(0);
            this.lblAnalogGainTip.Name = "lblAnalogGainTip";
            this.lblAnalogGainTip.Size = new System.Drawing.Size(43, 14);
            this.lblAnalogGainTip.TabIndex = 10;
            this.lblAnalogGainTip.Text = "(1.-16.)";
            // 
            // acqDCOffset
            // 
            this.acqDCOffset.AcquisitionFormatString = "{0:0.000000}";
            this.acqDCOffset.AcquisitionInputLeft = 90;
            this.acqDCOffset.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.UpDown;
            this.acqDCOffset.AcquisitionInputWidth = 80;
            this.acqDCOffset.AcquisitionName = "Digital Offset";
            this.acqDCOffset.AcquisitionTag = "dc_offset";
            this.acqDCOffset.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqDCOffset.AutoSize = true;
            this.acqDCOffset.BackColor = System.Drawing.Color.Transparent;
            this.acqDCOffset.ComboBoxDisableInsert = false;
            this.acqDCOffset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqDCOffset.Location = new System.Drawing.Point(10, 20);
            this.acqDCOffset.Name = "acqDCOffset";
            this.acqDCOffset.Size = new System.Drawing.Size(173, 25);
            this.acqDCOffset.TabIndex = 7;
            this.acqDCOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cmdCalcDCOffset
            // 
            this.cmdCalcDCOffset.Font = new System.Drawing.Font("Arial", 8.25F);
            this.cmdCalcDCOffset.Location = new System.Drawing.Point(25, 87);
            this.cmdCalcDCOffset.Margin = new System.Windows.Forms.Padding(93, 3, 3, 3);
            this.cmdCalcDCOffset.Name = "cmdCalcDCOffset";
            this.cmdCalcDCOffset.Size = new System.Drawing.Size(74, 32);
            this.cmdCalcDCOffset.TabIndex = 92;
            this.cmdCalcDCOffset.Text = "Calculate";
            this.toolTip1.SetToolTip(this.cmdCalcDCOffset, "Start a special run to characterize the detector signal");
            this.cmdCalcDCOffset.UseVisualStyleBackColor = true;
            this.cmdCalcDCOffset.Click += new System.EventHandler(this.cmdCalcDCOffset_Click);
            // 
            // cmdCharacterize
            // 
            this.cmdCharacterize.Font = new System.Drawing.Font("Arial", 8.25F);
            this.cmdCharacterize.Location = new System.Drawing.Point(117, 403);
            this.cmdCharacterize.Name = "cmdCharacterize";
            this.cmdCharacterize.Size = new System.Drawing.Size(74, 32);
            this.cmdCharacterize.TabIndex = 91;
            this.cmdCharacterize.Text = "Characterize";
            this.toolTip1.SetToolTip(this.cmdCharacterize, "Start a special run to characterize the detector signal");
            this.cmdCharacterize.UseVisualStyleBackColor = true;
            this.cmdCharacterize.Click += new System.EventHandler(this.cmdCharacterize_Click);
            // 
            // cmdCalcDCOffsetAllChannels
            // 
            this.cmdCalcDCOffsetAllChannels.Font = new System.Drawing.Font("Arial", 8.25F);
            this.cmdCalcDCOffsetAllChannels.Location = new System.Drawing.Point(115, 87);
            this.cmdCalcDCOffsetAllChannels.Margin = new System.Windows.Forms.Padding(93, 3, 3, 3);
            this.cmdCalcDCOffsetAllChannels.Name = "cmdCalcDCOffsetAllChannels";
            this.cmdCalcDCOffsetAllChannels.Size = new System.Drawing.Size(74, 32);
            this.cmdCalcDCOffsetAllChannels.TabIndex = 93;
            this.cmdCalcDCOffsetAllChannels.Text = "Calculate All Channels";
            this.toolTip1.SetToolTip(this.cmdCalcDCOffsetAllChannels, "Start a special run to characterize the detector signal for all channels");
            this.cmdCalcDCOffsetAllChannels.UseVisualStyleBackColor = true;
            this.cmdCalcDCOffsetAllChannels.Click += new System.EventHandler(this.cmdCalcDCOffsetAllChannels_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.prgAutoOffset);
            this.groupBox2.Controls.Add(this.acquisitionInputAutoOffset);
            this.groupBox2.Controls.Add(this.cmdCalcDCOffsetAllChannels);
            this.groupBox2.Controls.Add(this.cmdCalcDCOffset);
            this.groupBox2.Controls.Add(this.acqDCOffset);
            this.groupBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupBox2.Location = new System.Drawing.Point(2, 235);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(233, 144);
            this.groupBox2.TabIndex = 92;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Digital Offset";
            // 
            // prgAutoOffset
            // 
            this.prgAutoOffset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.prgAutoOffset.Caption = "";
            this.prgAutoOffset.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.prgAutoOffset.FixedCaption = false;
            this.prgAutoOffset.Font = new System.Drawing.Font("Arial", 8.25F);
            this.prgAutoOffset.ForeColor = System.Drawing.SystemColors.Highlight;
            this.prgAutoOffset.FormatString = "{0:0}";
            this.prgAutoOffset.Location = new System.Drawing.Point(2, 127);
            this.prgAutoOffset.Maximum = 100;
            this.prgAutoOffset.Name = "prgAutoOffset";
            this.prgAutoOffset.Size = new System.Drawing.Size(229, 15);
            this.prgAutoOffset.TabIndex = 95;
            this.prgAutoOffset.Unit = "";
            this.prgAutoOffset.Visible = false;
            // 
            // acquisitionInputAutoOffset
            // 
            this.acquisitionInputAutoOffset.AcquisitionFormatString = "{0:0.000000}";
            this.acquisitionInputAutoOffset.AcquisitionInputLeft = 0;
            this.acquisitionInputAutoOffset.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.CheckBox;
            this.acquisitionInputAutoOffset.AcquisitionInputWidth = 139;
            this.acquisitionInputAutoOffset.AcquisitionName = "Auto Offset on Startup";
            this.acquisitionInputAutoOffset.AcquisitionTag = "auto_dc_offset";
            this.acquisitionInputAutoOffset.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acquisitionInputAutoOffset.AutoSize = true;
            this.acquisitionInputAutoOffset.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputAutoOffset.ComboBoxDisableInsert = false;
            this.acquisitionInputAutoOffset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputAutoOffset.Location = new System.Drawing.Point(10, 49);
            this.acquisitionInputAutoOffset.Name = "acquisitionInputAutoOffset";
            this.acquisitionInputAutoOffset.Size = new System.Drawing.Size(173, 23);
            this.acquisitionInputAutoOffset.TabIndex = 94;
            this.acquisitionInputAutoOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PageFalconDetector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.cmdCharacterize);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdApply);
            this.Name = "PageFalconDetector";
            this.Size = new System.Drawing.Size(238, 900);
            this.groupBox1.Panel.ResumeLayout(false);
            this.groupBox1.Panel.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private QUARONIX.UI.AcquisitionInput acqAnalogGain;
        private QUARONIX.UI.AcquisitionInput acqAnalogOffset;
        private System.Windows.Forms.Button cmdApply;
        private QUARONIX.UI.AcquisitionInput acqPolarity;
        private QUARONIX.UI.AcquisitionInput acqTermination;
        private QUARONIX.UI.AcquisitionInput acqAttenuation;
        private QUARONIX.UI.AcquisitionInput acqCoupling;
        private QUARONIX.UI.AcquisitionInput acqDecayTime;
        private System.Windows.Forms.Button cmdCharacterize;
        private System.Windows.Forms.ToolTip toolTip1;
        private QUARONIX.UI.AcquisitionInput acqDCOffset;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label lblAnalogGainTip;
        private ConfigGroupBox groupBox1;
        private System.Windows.Forms.Button cmdCalcDCOffset;
        private System.Windows.Forms.GroupBox groupBox2;
        private QUARONIX.UI.AcquisitionInput acquisitionInputAutoOffset;
        private System.Windows.Forms.Button cmdCalcDCOffsetAllChannels;
        private QUARONIX.UI.ProgressBar prgAutoOffset;
    }
}
