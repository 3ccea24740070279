namespace QUARONIX.UI
{
    partial class DSPParametersEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdExportToFile = new System.Windows.Forms.Button();
            this.groupBoxBase = new System.Windows.Forms.GroupBox();
            this.optDecimal = new System.Windows.Forms.RadioButton();
            this.optHex = new System.Windows.Forms.RadioButton();
            this.cmdUpdate = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.GridDSP = new InputGrid();
            this.channelSelector = new ChannelSelector();
            this.groupBoxBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdExportToFile
            // 
            this.cmdExportToFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdExportToFile.Location = new System.Drawing.Point(6, 24);
            this.cmdExportToFile.Name = "cmdExportToFile";
            this.cmdExportToFile.Size = new System.Drawing.Size(73, 33);
            this.cmdExportToFile.TabIndex = 1;
            this.cmdExportToFile.Text = "Export to File...";
            this.cmdExportToFile.UseVisualStyleBackColor = true;
            this.cmdExportToFile.Click += new System.EventHandler(this.cmdExportToFile_Click);
            // 
            // groupBoxBase
            // 
            this.groupBoxBase.Controls.Add(this.optDecimal);
            this.groupBoxBase.Controls.Add(this.optHex);
            this.groupBoxBase.Location = new System.Drawing.Point(94, 12);
            this.groupBoxBase.Name = "groupBoxBase";
            this.groupBoxBase.Size = new System.Drawing.Size(142, 48);
            this.groupBoxBase.TabIndex = 2;
            this.groupBoxBase.TabStop = false;
            this.groupBoxBase.Text = "Base";
            // 
            // optDecimal
            // 
            this.optDecimal.AutoSize = true;
            this.optDecimal.Location = new System.Drawing.Point(64, 19);
            this.optDecimal.Name = "optDecimal";
            this.optDecimal.Size = new System.Drawing.Size(62, 18);
            this.optDecimal.TabIndex = 1;
            this.optDecimal.Text = "Decimal";
            this.optDecimal.UseVisualStyleBackColor = true;
            this.optDecimal.CheckedChanged += new System.EventHandler(this.optDecimal_CheckedChanged);
            // 
            // optHex
            // 
            this.optHex.AutoSize = true;
            this.optHex.Checked = true;
            this.optHex.Location = new System.Drawing.Point(14, 19);
            this.optHex.Name = "optHex";
            this.optHex.Size = new System.Drawing.Size(44, 18);
            this.optHex.TabIndex = 0;
            this.optHex.TabStop = true;
            this.optHex.Text = "Hex";
            this.optHex.UseVisualStyleBackColor = true;
            this.optHex.CheckedChanged += new System.EventHandler(this.optHex_CheckedChanged);
            // 
            // cmdUpdate
            // 
            this.cmdUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdUpdate.Location = new System.Drawing.Point(508, 24);
            this.cmdUpdate.Name = "cmdUpdate";
            this.cmdUpdate.Size = new System.Drawing.Size(73, 33);
            this.cmdUpdate.TabIndex = 3;
            this.cmdUpdate.Text = "Update";
            this.cmdUpdate.UseVisualStyleBackColor = true;
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            this.cmdUpdate.MouseEnter += new System.EventHandler(this.cmdUpdate_MouseEnter);
            this.cmdUpdate.MouseLeave += new System.EventHandler(this.cmdUpdate_MouseLeave);
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdClose.Location = new System.Drawing.Point(591, 24);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(73, 33);
            this.cmdClose.TabIndex = 4;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            this.cmdClose.MouseEnter += new System.EventHandler(this.cmdClose_MouseEnter);
            this.cmdClose.MouseLeave += new System.EventHandler(this.cmdClose_MouseLeave);
            // 
            // GridDSP
            // 
            this.GridDSP.AllowRowOperation = false;
            this.GridDSP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridDSP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.GridDSP.EnableScrollBar = false;
            this.GridDSP.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridDSP.FormatString = "|Name|Value|Name|Value|Name|Value|Name|Value";
            this.GridDSP.IsHeaderClickable = false;
            this.GridDSP.Location = new System.Drawing.Point(6, 74);
            this.GridDSP.Name = "GridDSP";
            this.GridDSP.Rows = 0;
            this.GridDSP.ShowIndexColumn = false;
            this.GridDSP.Size = new System.Drawing.Size(658, 433);
            this.GridDSP.TabIndex = 5;
            this.GridDSP.UseNewRow = false;
            // 
            // channelSelector
            // 
            this.channelSelector.ApplyToModule = false;
            this.channelSelector.EnableApplytoAll = false;
            this.channelSelector.Location = new System.Drawing.Point(242, 12);
            this.channelSelector.Name = "channelSelector";
            this.channelSelector.Size = new System.Drawing.Size(146, 48);
            this.channelSelector.TabIndex = 6;
            // 
            // DSPParametersEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(669, 510);
            this.Controls.Add(this.channelSelector);
            this.Controls.Add(this.GridDSP);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdUpdate);
            this.Controls.Add(this.groupBoxBase);
            this.Controls.Add(this.cmdExportToFile);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DSPParametersEditor";
            this.Text = "DSP Parameter Editor";
            this.Activated += new System.EventHandler(this.FDSPParameters_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FDSPParameters_FormClosing);
            this.Click += new System.EventHandler(this.FDSPParameters_Click);
            this.groupBoxBase.ResumeLayout(false);
            this.groupBoxBase.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button cmdExportToFile;
        private System.Windows.Forms.GroupBox groupBoxBase;
        private System.Windows.Forms.RadioButton optDecimal;
        private System.Windows.Forms.RadioButton optHex;
        private System.Windows.Forms.Button cmdUpdate;
        private System.Windows.Forms.Button cmdClose;
        private InputGrid GridDSP;
        private ChannelSelector channelSelector;
    }
}
