namespace QUARONIX.ProSpect
{
    partial class FBoardInfo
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
            this.btnClose = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.tabInformation = new System.Windows.Forms.TabPage();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.tabsDiagnostics = new System.Windows.Forms.TabControl();
            this.tabsDiagnostics.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(302, 445);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(221, 445);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "Export...";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // tabInformation
            // 
            this.tabInformation.AutoScroll = true;
            this.tabInformation.Location = new System.Drawing.Point(4, 22);
            this.tabInformation.Name = "tabInformation";
            this.tabInformation.Padding = new System.Windows.Forms.Padding(3);
            this.tabInformation.Size = new System.Drawing.Size(357, 401);
            this.tabInformation.TabIndex = 1;
            this.tabInformation.Text = "Information";
            this.tabInformation.UseVisualStyleBackColor = true;
            // 
            // tabStatus
            // 
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatus.Size = new System.Drawing.Size(357, 401);
            this.tabStatus.TabIndex = 0;
            this.tabStatus.Text = "Status";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // tabsDiagnostics
            // 
            this.tabsDiagnostics.Controls.Add(this.tabStatus);
            this.tabsDiagnostics.Controls.Add(this.tabInformation);
            this.tabsDiagnostics.Location = new System.Drawing.Point(12, 12);
            this.tabsDiagnostics.Name = "tabsDiagnostics";
            this.tabsDiagnostics.SelectedIndex = 0;
            this.tabsDiagnostics.Size = new System.Drawing.Size(365, 427);
            this.tabsDiagnostics.TabIndex = 1;
            this.tabsDiagnostics.SelectedIndexChanged += new System.EventHandler(this.tabsDiagnostics_SelectedIndexChanged);
            // 
            // FBoardInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(389, 481);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.tabsDiagnostics);
            this.Controls.Add(this.btnClose);
            this.Name = "FBoardInfo";
            this.Text = "Board Information";
            this.tabsDiagnostics.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.TabPage tabInformation;
        private System.Windows.Forms.TabPage tabStatus;
        private System.Windows.Forms.TabControl tabsDiagnostics;
    }
}
