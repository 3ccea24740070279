using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Skybound.VisualStyles;
using QUARONIX.UI;
using QUARONIX.Components;
namespace QUARONIX.ProSpect.ConfigPages
{
    partial class PageDetector
    {

        #region Member Variables
        private IContainer components;

		private ConfigGroupBox groupBox1;

        private QUARONIX.UI.AcquisitionInput lblPreampType;
        private QUARONIX.UI.AcquisitionInput acqPreampValue;
        private QUARONIX.UI.AcquisitionInput acqPolarity;
		private QUARONIX.UI.AcquisitionInput acqPreampGain;
        private Panel panelCommands;
        private Button cmdDetectorApply;
        private FlowLayoutPanel flowLayoutPanelPage;
        #endregion
        #region InitializeComponent
        private void InitializeComponent()
        {
			this.groupBox1 = new ConfigGroupBox();
            this.lblPreampType = new QUARONIX.UI.AcquisitionInput();
            this.acqPreampValue = new QUARONIX.UI.AcquisitionInput();
            this.acqPolarity = new QUARONIX.UI.AcquisitionInput();
			this.acqPreampGain = new QUARONIX.UI.AcquisitionInput();
            this.panelCommands = new System.Windows.Forms.Panel();
            this.cmdDetectorApply = new System.Windows.Forms.Button();
            this.flowLayoutPanelPage = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1.Panel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelCommands.SuspendLayout();
            this.flowLayoutPanelPage.SuspendLayout();
            this.SuspendLayout();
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
            this.groupBox1.Panel.Controls.Add(this.lblPreampType);
            this.groupBox1.Panel.Controls.Add(this.acqPreampValue);
            this.groupBox1.Panel.Controls.Add(this.acqPolarity);
			this.groupBox1.Panel.Controls.Add(this.acqPreampGain);
            this.groupBox1.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.groupBox1.Panel.Location = new System.Drawing.Point(6, 19);
            this.groupBox1.Panel.MinimumSize = new System.Drawing.Size(100, 10);
            this.groupBox1.Panel.Name = "Panel";
            this.groupBox1.Panel.Size = new System.Drawing.Size(220, 100);
            this.groupBox1.Panel.TabIndex = 0;
            this.groupBox1.Size = new System.Drawing.Size(232, 125);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Preamplifier";
            this.groupBox1.Visible = false;
            // 
            // lblPreampType
            // 
            this.lblPreampType.AccessibleName = "";
            this.lblPreampType.AcquisitionFormatString = "{0:g}";
            this.lblPreampType.AcquisitionInputLeft = 100;
            this.lblPreampType.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Static;
            this.lblPreampType.AcquisitionInputWidth = 100;
            this.lblPreampType.AcquisitionName = "Type";
            this.lblPreampType.AcquisitionTag = null;
            this.lblPreampType.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.lblPreampType.AutoSize = true;
            this.lblPreampType.BackColor = System.Drawing.Color.Transparent;
            this.lblPreampType.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblPreampType.Location = new System.Drawing.Point(3, 3);
            this.lblPreampType.Name = "lblPreampType";
            this.lblPreampType.Size = new System.Drawing.Size(200, 14);
            this.lblPreampType.TabIndex = 0;
            this.lblPreampType.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // acqPreampValue
            // 
            this.acqPreampValue.AcquisitionFormatString = "{0:0.000}";
            this.acqPreampValue.AcquisitionInputLeft = 100;
            this.acqPreampValue.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Analog;
            this.acqPreampValue.AcquisitionInputWidth = 60;
            this.acqPreampValue.AcquisitionName = "Preamp Name";
            this.acqPreampValue.AcquisitionTag = "reset_delay";
            this.acqPreampValue.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqPreampValue.AutoSize = true;
            this.acqPreampValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqPreampValue.BackColor = System.Drawing.Color.Transparent;
            this.acqPreampValue.Enabled = false;
            this.acqPreampValue.Font = new System.Drawing.Font("Arial", 8.25F);
            this.acqPreampValue.Location = new System.Drawing.Point(3, 23);
            this.acqPreampValue.Name = "acqPreampValue";
            this.acqPreampValue.Size = new System.Drawing.Size(179, 20);
            this.acqPreampValue.TabIndex = 1;
            this.acqPreampValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPolarity
            // 
            this.acqPolarity.AcquisitionFormatString = "{0:0.000}";
            this.acqPolarity.AcquisitionInputLeft = 100;
            this.acqPolarity.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqPolarity.AcquisitionInputWidth = 100;
            this.acqPolarity.AcquisitionName = "Polarity";
            this.acqPolarity.AcquisitionTag = "detector_polarity";
            this.acqPolarity.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqPolarity.AutoSize = true;
            this.acqPolarity.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqPolarity.BackColor = System.Drawing.Color.Transparent;
            this.acqPolarity.Enabled = false;
            this.acqPolarity.Font = new System.Drawing.Font("Arial", 8.25F);
            this.acqPolarity.Location = new System.Drawing.Point(3, 49);
            this.acqPolarity.Name = "acqPolarity";
            this.acqPolarity.Size = new System.Drawing.Size(200, 22);
            this.acqPolarity.TabIndex = 2;
            this.acqPolarity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPreampGain
            // 
            this.acqPreampGain.AcquisitionFormatString = "{0:0.000}";
            this.acqPreampGain.AcquisitionInputLeft = 100;
            this.acqPreampGain.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Analog;
            this.acqPreampGain.AcquisitionInputWidth = 60;
            this.acqPreampGain.AcquisitionName = "Preamp Gain";
            this.acqPreampGain.AcquisitionTag = "preamp_gain";
            this.acqPreampGain.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.DifferentialGain;
            this.acqPreampGain.AutoSize = true;
            this.acqPreampGain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqPreampGain.BackColor = System.Drawing.Color.Transparent;
            this.acqPreampGain.Enabled = false;
            this.acqPreampGain.Font = new System.Drawing.Font("Arial", 8.25F);
            this.acqPreampGain.Location = new System.Drawing.Point(3, 77);
            this.acqPreampGain.Name = "acqPreampGain";
            this.acqPreampGain.Size = new System.Drawing.Size(203, 20);
            this.acqPreampGain.TabIndex = 3;
            this.acqPreampGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panelCommands
            // 
            this.panelCommands.Controls.Add(this.cmdDetectorApply);
            this.panelCommands.Location = new System.Drawing.Point(3, 134);
            this.panelCommands.Name = "panelCommands";
            this.panelCommands.Size = new System.Drawing.Size(232, 40);
            this.panelCommands.TabIndex = 99;
            // 
            // cmdDetectorApply
            // 
            this.cmdDetectorApply.Enabled = false;
            this.cmdDetectorApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdDetectorApply.Location = new System.Drawing.Point(3, 3);
            this.cmdDetectorApply.Name = "cmdDetectorApply";
            this.cmdDetectorApply.Size = new System.Drawing.Size(70, 32);
            this.cmdDetectorApply.TabIndex = 0;
            this.cmdDetectorApply.Text = "Apply";
            this.cmdDetectorApply.UseVisualStyleBackColor = true;
            this.cmdDetectorApply.Click += new System.EventHandler(this.cmdDetectorApply_Click);
            // 
            // flowLayoutPanelPage
            // 
            this.flowLayoutPanelPage.Controls.Add(this.groupBox1);
            this.flowLayoutPanelPage.Controls.Add(this.panelCommands);
            this.flowLayoutPanelPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelPage.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelPage.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelPage.Name = "flowLayoutPanelPage";
            this.flowLayoutPanelPage.Size = new System.Drawing.Size(238, 590);
            this.flowLayoutPanelPage.TabIndex = 18;
            // 
            // PageDetector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.flowLayoutPanelPage);
            this.Font = new System.Drawing.Font("Arial", 8.25F);
            this.Name = "PageDetector";
            this.Size = new System.Drawing.Size(238, 590);
            this.groupBox1.Panel.ResumeLayout(false);
            this.groupBox1.Panel.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelCommands.ResumeLayout(false);
            this.flowLayoutPanelPage.ResumeLayout(false);
            this.flowLayoutPanelPage.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
