namespace QUARONIX.ProSpect.ConfigPages
{
    partial class PageSystem
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxModules;
        private System.Windows.Forms.GroupBox groupBoxChannelSelection;
        private QUARONIX.UI.InputGrid inputGridChannels;
        private QUARONIX.UI.InputGrid inputGridModules;
        private System.Windows.Forms.Panel panelCommands;
        private System.Windows.Forms.Button cmdSkipNone;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelTab;
        private System.Windows.Forms.ImageList imageListGrid;
        private QUARONIX.UI.AcquisitionInput acqFrontPanelInput;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageSystem));
            this.groupBoxModules = new System.Windows.Forms.GroupBox();
            this.inputGridModules = new QUARONIX.UI.InputGrid();
            this.acqFrontPanelInput = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxChannelSelection = new System.Windows.Forms.GroupBox();
            this.inputGridChannels = new QUARONIX.UI.InputGrid();
            this.panelCommands = new System.Windows.Forms.Panel();
            this.cmdSkipNone = new System.Windows.Forms.Button();
            this.flowLayoutPanelTab = new System.Windows.Forms.FlowLayoutPanel();
            this.imageListGrid = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxModules.SuspendLayout();
            this.groupBoxChannelSelection.SuspendLayout();
            this.panelCommands.SuspendLayout();
            this.flowLayoutPanelTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxModules
            // 
            this.groupBoxModules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxModules.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxModules.Controls.Add(this.inputGridModules);
            this.groupBoxModules.Controls.Add(this.acqFrontPanelInput);
            this.groupBoxModules.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxModules.Location = new System.Drawing.Point(3, 3);
            this.groupBoxModules.Name = "groupBoxModules";
            this.groupBoxModules.Size = new System.Drawing.Size(230, 148);
            this.groupBoxModules.TabIndex = 1;
            this.groupBoxModules.TabStop = false;
            this.groupBoxModules.Text = "Modules";
            // 
            // inputGridModules
            // 
            this.inputGridModules.AllowRowOperation = false;
            this.inputGridModules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.inputGridModules.EnableScrollBar = true;
            this.inputGridModules.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputGridModules.FormatString = "| |Active|Connection";
            this.inputGridModules.IsHeaderClickable = false;
            this.inputGridModules.Location = new System.Drawing.Point(0, 19);
            this.inputGridModules.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.inputGridModules.Name = "inputGridModules";
            this.inputGridModules.Rows = 0;
            this.inputGridModules.ShowIndexColumn = false;
            this.inputGridModules.Size = new System.Drawing.Size(227, 81);
            this.inputGridModules.TabIndex = 1;
            this.inputGridModules.UseNewRow = false;
            // 
            // acqFrontPanelInput
            // 
            this.acqFrontPanelInput.AcquisitionFormatString = "{0:0}";
            this.acqFrontPanelInput.AcquisitionInputLeft = 120;
            this.acqFrontPanelInput.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqFrontPanelInput.AcquisitionInputWidth = 85;
            this.acqFrontPanelInput.AcquisitionName = "Front Panel Connection";
            this.acqFrontPanelInput.AcquisitionTag = "";
            this.acqFrontPanelInput.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqFrontPanelInput.AutoSize = true;
            this.acqFrontPanelInput.BackColor = System.Drawing.Color.Transparent;
            this.acqFrontPanelInput.ComboBoxDisableInsert = false;
            this.acqFrontPanelInput.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqFrontPanelInput.Location = new System.Drawing.Point(3, 110);
            this.acqFrontPanelInput.Name = "acqFrontPanelInput";
            this.acqFrontPanelInput.Size = new System.Drawing.Size(218, 22);
            this.acqFrontPanelInput.TabIndex = 3;
            this.acqFrontPanelInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxChannelSelection
            // 
            this.groupBoxChannelSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxChannelSelection.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxChannelSelection.Controls.Add(this.inputGridChannels);
            this.groupBoxChannelSelection.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxChannelSelection.Location = new System.Drawing.Point(3, 166);
            this.groupBoxChannelSelection.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.groupBoxChannelSelection.Name = "groupBoxChannelSelection";
            this.groupBoxChannelSelection.Size = new System.Drawing.Size(230, 337);
            this.groupBoxChannelSelection.TabIndex = 2;
            this.groupBoxChannelSelection.TabStop = false;
            this.groupBoxChannelSelection.Text = "Channel Selection Detail";
            // 
            // inputGridChannels
            // 
            this.inputGridChannels.AllowRowOperation = false;
            this.inputGridChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputGridChannels.EnableScrollBar = true;
            this.inputGridChannels.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputGridChannels.FormatString = "|    | |Active|   Skip   |     Status     ";
            this.inputGridChannels.IsHeaderClickable = false;
            this.inputGridChannels.Location = new System.Drawing.Point(3, 16);
            this.inputGridChannels.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.inputGridChannels.Name = "inputGridChannels";
            this.inputGridChannels.Rows = 0;
            this.inputGridChannels.ShowIndexColumn = false;
            this.inputGridChannels.Size = new System.Drawing.Size(224, 318);
            this.inputGridChannels.TabIndex = 1;
            this.inputGridChannels.UseNewRow = false;
            // 
            // panelCommands
            // 
            this.panelCommands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCommands.Controls.Add(this.cmdSkipNone);
            this.panelCommands.Location = new System.Drawing.Point(3, 509);
            this.panelCommands.Name = "panelCommands";
            this.panelCommands.Size = new System.Drawing.Size(230, 52);
            this.panelCommands.TabIndex = 3;
            // 
            // cmdSkipNone
            // 
            this.cmdSkipNone.Enabled = false;
            this.cmdSkipNone.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdSkipNone.Location = new System.Drawing.Point(5, 10);
            this.cmdSkipNone.Name = "cmdSkipNone";
            this.cmdSkipNone.Size = new System.Drawing.Size(70, 32);
            this.cmdSkipNone.TabIndex = 1;
            this.cmdSkipNone.Text = "Skip None";
            this.cmdSkipNone.UseVisualStyleBackColor = true;
            this.cmdSkipNone.Click += new System.EventHandler(this.cmdSkipNone_Click);
            // 
            // flowLayoutPanelTab
            // 
            this.flowLayoutPanelTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanelTab.Controls.Add(this.groupBoxModules);
            this.flowLayoutPanelTab.Controls.Add(this.groupBoxChannelSelection);
            this.flowLayoutPanelTab.Controls.Add(this.panelCommands);
            this.flowLayoutPanelTab.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelTab.Name = "flowLayoutPanelTab";
            this.flowLayoutPanelTab.Size = new System.Drawing.Size(238, 587);
            this.flowLayoutPanelTab.TabIndex = 19;
            // 
            // imageListGrid
            // 
            this.imageListGrid.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListGrid.ImageStream")));
            this.imageListGrid.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListGrid.Images.SetKeyName(0, "lock");
            this.imageListGrid.Images.SetKeyName(1, "yes");
            this.imageListGrid.Images.SetKeyName(2, "no");
            // 
            // PageSystem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.flowLayoutPanelTab);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PageSystem";
            this.Size = new System.Drawing.Size(238, 590);
            this.groupBoxModules.ResumeLayout(false);
            this.groupBoxModules.PerformLayout();
            this.groupBoxChannelSelection.ResumeLayout(false);
            this.panelCommands.ResumeLayout(false);
            this.flowLayoutPanelTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
