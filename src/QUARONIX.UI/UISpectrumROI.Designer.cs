namespace QUARONIX.UI
{
    partial class UISpectrumROI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UISpectrumROI));
            this.splitContainerSpectrum = new System.Windows.Forms.SplitContainer();
            this.uiSpectrum = new QUARONIX.UI.UISpectrum();
            this.splitContainerRoiGrid = new System.Windows.Forms.SplitContainer();
            this.grdROIData = new QUARONIX.UI.InputGrid();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.cmdCalibrate = new System.Windows.Forms.Button();
            this.imageListRoi = new System.Windows.Forms.ImageList(this.components);
            this.cmdOptimizeGain = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSpectrum)).BeginInit();
            this.splitContainerSpectrum.Panel1.SuspendLayout();
            this.splitContainerSpectrum.Panel2.SuspendLayout();
            this.splitContainerSpectrum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerRoiGrid)).BeginInit();
            this.splitContainerRoiGrid.Panel1.SuspendLayout();
            this.splitContainerRoiGrid.Panel2.SuspendLayout();
            this.splitContainerRoiGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerSpectrum
            // 
            this.splitContainerSpectrum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerSpectrum.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerSpectrum.Location = new System.Drawing.Point(0, 0);
            this.splitContainerSpectrum.Name = "splitContainerSpectrum";
            this.splitContainerSpectrum.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerSpectrum.Panel1
            // 
            this.splitContainerSpectrum.Panel1.Controls.Add(this.uiSpectrum);
            this.splitContainerSpectrum.Panel1MinSize = 100;
            // 
            // splitContainerSpectrum.Panel2
            // 
            this.splitContainerSpectrum.Panel2.Controls.Add(this.splitContainerRoiGrid);
            this.splitContainerSpectrum.Panel2MinSize = 80;
            this.splitContainerSpectrum.Size = new System.Drawing.Size(600, 450);
            this.splitContainerSpectrum.SplitterDistance = 317;
            this.splitContainerSpectrum.SplitterWidth = 5;
            this.splitContainerSpectrum.TabIndex = 8;
            // 
            // uiSpectrum
            // 
            this.uiSpectrum.BackColor = System.Drawing.SystemColors.Control;
            this.uiSpectrum.ChannelColors = new System.Drawing.Color[] {
        System.Drawing.Color.Lime};
            this.uiSpectrum.DisableHelpText = false;
            this.uiSpectrum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiSpectrum.EnableROIs = true;
            this.uiSpectrum.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiSpectrum.HideOptionsToolbar = false;
            this.uiSpectrum.Location = new System.Drawing.Point(0, 0);
            this.uiSpectrum.Name = "uiSpectrum";
            this.uiSpectrum.NumberChannels = 1;
            this.uiSpectrum.Size = new System.Drawing.Size(600, 317);
            this.uiSpectrum.TabIndex = 0;
            this.uiSpectrum.UseReferenceAxis = false;
            this.uiSpectrum.XAxisLabelFormat = "g3";
            this.uiSpectrum.XCaption = "Energy (keV)";
            this.uiSpectrum.YAxisLabelFormat = "g3";
            this.uiSpectrum.YCaption = "Events (Counts)";
            // 
            // splitContainerRoiGrid
            // 
            this.splitContainerRoiGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerRoiGrid.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerRoiGrid.Location = new System.Drawing.Point(0, 0);
            this.splitContainerRoiGrid.Name = "splitContainerRoiGrid";
            // 
            // splitContainerRoiGrid.Panel1
            // 
            this.splitContainerRoiGrid.Panel1.Controls.Add(this.grdROIData);
            this.splitContainerRoiGrid.Panel1MinSize = 400;
            // 
            // splitContainerRoiGrid.Panel2
            // 
            this.splitContainerRoiGrid.Panel2.Controls.Add(this.cmdOptimizeGain);
            this.splitContainerRoiGrid.Panel2.Controls.Add(this.cmdDelete);
            this.splitContainerRoiGrid.Panel2.Controls.Add(this.cmdCalibrate);
            this.splitContainerRoiGrid.Panel2MinSize = 0;
            this.splitContainerRoiGrid.Size = new System.Drawing.Size(600, 128);
            this.splitContainerRoiGrid.SplitterDistance = 468;
            this.splitContainerRoiGrid.SplitterWidth = 15;
            this.splitContainerRoiGrid.TabIndex = 2;
            // 
            // grdROIData
            // 
            this.grdROIData.AllowRowOperation = true;
            this.grdROIData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grdROIData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdROIData.EnableScrollBar = true;
            this.grdROIData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdROIData.FormatString = "|ROI|C|V|L|Lower|Upper|Events|OCR (kcps)|Mean|FWHM|Calib. (keV)";
            this.grdROIData.IsHeaderClickable = false;
            this.grdROIData.Location = new System.Drawing.Point(0, 0);
            this.grdROIData.Name = "grdROIData";
            this.grdROIData.Rows = 0;
            this.grdROIData.ShowIndexColumn = false;
            this.grdROIData.Size = new System.Drawing.Size(468, 128);
            this.grdROIData.TabIndex = 1;
            this.grdROIData.UseNewRow = true;
            // 
            // cmdDelete
            // 
            this.cmdDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdDelete.Location = new System.Drawing.Point(3, 2);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(70, 32);
            this.cmdDelete.TabIndex = 15;
            this.cmdDelete.Text = "Delete ROI";
            this.cmdDelete.UseVisualStyleBackColor = true;
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            this.cmdDelete.MouseLeave += new System.EventHandler(this.OnDeleteLeave);
            this.cmdDelete.MouseHover += new System.EventHandler(this.OnDeleteHover);
            // 
            // cmdCalibrate
            // 
            this.cmdCalibrate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdCalibrate.Location = new System.Drawing.Point(3, 39);
            this.cmdCalibrate.Name = "cmdCalibrate";
            this.cmdCalibrate.Size = new System.Drawing.Size(70, 32);
            this.cmdCalibrate.TabIndex = 14;
            this.cmdCalibrate.Text = "Calibrate ROI";
            this.cmdCalibrate.UseVisualStyleBackColor = true;
            this.cmdCalibrate.Click += new System.EventHandler(this.cmdCalibrate_Click);
            this.cmdCalibrate.MouseLeave += new System.EventHandler(this.OnCalibrateLeave);
            this.cmdCalibrate.MouseHover += new System.EventHandler(this.OnCalibrateHover);
            // 
            // imageListRoi
            // 
            this.imageListRoi.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRoi.ImageStream")));
            this.imageListRoi.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListRoi.Images.SetKeyName(0, "lock");
            this.imageListRoi.Images.SetKeyName(1, "accept");
            // 
            // cmdOptimizeGain
            // 
            this.cmdOptimizeGain.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdOptimizeGain.Location = new System.Drawing.Point(3, 76);
            this.cmdOptimizeGain.Name = "cmdOptimizeGain";
            this.cmdOptimizeGain.Size = new System.Drawing.Size(70, 32);
            this.cmdOptimizeGain.TabIndex = 16;
            this.cmdOptimizeGain.Text = "Optimize Analog Gain";
            this.cmdOptimizeGain.UseVisualStyleBackColor = true;
            this.cmdOptimizeGain.Click += new System.EventHandler(this.cmdOptimizeGain_Click);
            this.cmdOptimizeGain.MouseLeave += new System.EventHandler(this.OnCalibrateLeave);
            this.cmdOptimizeGain.MouseHover += new System.EventHandler(this.OnCalibrateHover);
            // 
            // UISpectrumROI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerSpectrum);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UISpectrumROI";
            this.Size = new System.Drawing.Size(600, 450);
            this.Load += new System.EventHandler(this.UISpectrumROI_Load);
            this.splitContainerSpectrum.Panel1.ResumeLayout(false);
            this.splitContainerSpectrum.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSpectrum)).EndInit();
            this.splitContainerSpectrum.ResumeLayout(false);
            this.splitContainerRoiGrid.Panel1.ResumeLayout(false);
            this.splitContainerRoiGrid.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerRoiGrid)).EndInit();
            this.splitContainerRoiGrid.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private QUARONIX.UI.UISpectrum uiSpectrum;
        private QUARONIX.UI.InputGrid grdROIData;
        private System.Windows.Forms.SplitContainer splitContainerSpectrum;
        private System.Windows.Forms.SplitContainer splitContainerRoiGrid;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.Button cmdCalibrate;
        private System.Windows.Forms.ImageList imageListRoi;
        private System.Windows.Forms.Button cmdOptimizeGain;

    }
}
