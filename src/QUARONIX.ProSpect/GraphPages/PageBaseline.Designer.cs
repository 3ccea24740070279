namespace QUARONIX.ProSpect.GraphPages
{
	partial class PageBaseline
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox grpBaselineStat;
		private QUARONIX.UI.AcquisitionInput lblBaselineFWHM;
		private QUARONIX.UI.AcquisitionInput lblBaselineMean;
		private System.Windows.Forms.GroupBox groupBoxBaselineType;
		private System.Windows.Forms.RadioButton radioButtonHistory;
		private System.Windows.Forms.RadioButton radioButtonHistogram;
		private System.Windows.Forms.Button cmdGetBaseline;
		private QUARONIX.UI.UISpectrum spcBaseline;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.grpBaselineStat = new System.Windows.Forms.GroupBox();
			this.lblBaselineFWHM = new QUARONIX.UI.AcquisitionInput();
			this.lblBaselineMean = new QUARONIX.UI.AcquisitionInput();
			this.groupBoxBaselineType = new System.Windows.Forms.GroupBox();
			this.radioButtonHistory = new System.Windows.Forms.RadioButton();
			this.radioButtonHistogram = new System.Windows.Forms.RadioButton();
			this.cmdGetBaseline = new System.Windows.Forms.Button();
			this.spcBaseline = new QUARONIX.UI.UISpectrum();
			this.grpBaselineStat.SuspendLayout();
			this.groupBoxBaselineType.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpBaselineStat
			// 
			this.grpBaselineStat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.grpBaselineStat.Controls.Add(this.lblBaselineFWHM);
			this.grpBaselineStat.Controls.Add(this.lblBaselineMean);
			this.grpBaselineStat.Location = new System.Drawing.Point(485, 0);
			this.grpBaselineStat.Name = "grpBaselineStat";
			this.grpBaselineStat.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.grpBaselineStat.Size = new System.Drawing.Size(150, 80);
			this.grpBaselineStat.TabIndex = 16;
			this.grpBaselineStat.TabStop = false;
			this.grpBaselineStat.Visible = false;
			// 
			// lblBaselineFWHM
			// 
			this.lblBaselineFWHM.AcquisitionFormatString = "{0:0.00}";
			this.lblBaselineFWHM.AcquisitionInputLeft = 50;
			this.lblBaselineFWHM.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
			this.lblBaselineFWHM.AcquisitionInputWidth = 60;
			this.lblBaselineFWHM.AcquisitionName = "FWHM:";
			this.lblBaselineFWHM.AcquisitionTag = null;
			this.lblBaselineFWHM.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.eV;
			this.lblBaselineFWHM.AutoSize = true;
			this.lblBaselineFWHM.BackColor = System.Drawing.SystemColors.Control;
			this.lblBaselineFWHM.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBaselineFWHM.Location = new System.Drawing.Point(3, 35);
			this.lblBaselineFWHM.Margin = new System.Windows.Forms.Padding(0);
			this.lblBaselineFWHM.Name = "lblBaselineFWHM";
			this.lblBaselineFWHM.Size = new System.Drawing.Size(142, 14);
			this.lblBaselineFWHM.TabIndex = 3;
			this.lblBaselineFWHM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblBaselineMean
			// 
			this.lblBaselineMean.AcquisitionFormatString = "{0:0.00}";
			this.lblBaselineMean.AcquisitionInputLeft = 50;
			this.lblBaselineMean.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
			this.lblBaselineMean.AcquisitionInputWidth = 60;
			this.lblBaselineMean.AcquisitionName = "Mean:";
			this.lblBaselineMean.AcquisitionTag = null;
			this.lblBaselineMean.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.eV;
			this.lblBaselineMean.AutoSize = true;
			this.lblBaselineMean.BackColor = System.Drawing.SystemColors.Control;
			this.lblBaselineMean.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBaselineMean.Location = new System.Drawing.Point(3, 17);
			this.lblBaselineMean.Margin = new System.Windows.Forms.Padding(0);
			this.lblBaselineMean.Name = "lblBaselineMean";
			this.lblBaselineMean.Size = new System.Drawing.Size(142, 14);
			this.lblBaselineMean.TabIndex = 2;
			this.lblBaselineMean.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBoxBaselineType
			// 
			this.groupBoxBaselineType.Controls.Add(this.radioButtonHistory);
			this.groupBoxBaselineType.Controls.Add(this.radioButtonHistogram);
			this.groupBoxBaselineType.Location = new System.Drawing.Point(180, 10);
			this.groupBoxBaselineType.Name = "groupBoxBaselineType";
			this.groupBoxBaselineType.Size = new System.Drawing.Size(172, 71);
			this.groupBoxBaselineType.TabIndex = 15;
			this.groupBoxBaselineType.TabStop = false;
			this.groupBoxBaselineType.Text = "Baseline Type";
			// 
			// radioButtonHistory
			// 
			this.radioButtonHistory.AutoSize = true;
			this.radioButtonHistory.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHistory.Location = new System.Drawing.Point(51, 45);
			this.radioButtonHistory.Name = "radioButtonHistory";
			this.radioButtonHistory.Size = new System.Drawing.Size(65, 19);
			this.radioButtonHistory.TabIndex = 12;
			this.radioButtonHistory.Text = "History";
			this.radioButtonHistory.UseVisualStyleBackColor = true;
			this.radioButtonHistory.Click += new System.EventHandler(this.radioButtonHistory_Click);
			// 
			// radioButtonHistogram
			// 
			this.radioButtonHistogram.AutoSize = true;
			this.radioButtonHistogram.Checked = true;
			this.radioButtonHistogram.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHistogram.Location = new System.Drawing.Point(51, 21);
			this.radioButtonHistogram.Name = "radioButtonHistogram";
			this.radioButtonHistogram.Size = new System.Drawing.Size(79, 19);
			this.radioButtonHistogram.TabIndex = 11;
			this.radioButtonHistogram.TabStop = true;
			this.radioButtonHistogram.Text = "Histogram";
			this.radioButtonHistogram.UseVisualStyleBackColor = true;
			this.radioButtonHistogram.Click += new System.EventHandler(this.radioButtonHistogram_Click);
			// 
			// cmdGetBaseline
			// 
			this.cmdGetBaseline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdGetBaseline.Location = new System.Drawing.Point(9, 13);
			this.cmdGetBaseline.Name = "cmdGetBaseline";
			this.cmdGetBaseline.Size = new System.Drawing.Size(70, 32);
			this.cmdGetBaseline.TabIndex = 13;
			this.cmdGetBaseline.Text = "Get Baseline";
			this.cmdGetBaseline.UseVisualStyleBackColor = true;
			this.cmdGetBaseline.Click += new System.EventHandler(this.cmdGetBaseline_Click);
			// 
			// spcBaseline
			// 
			this.spcBaseline.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.spcBaseline.BackColor = System.Drawing.Color.Transparent;
			this.spcBaseline.EnableROIs = false;
			this.spcBaseline.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.spcBaseline.Location = new System.Drawing.Point(4, 100);
			this.spcBaseline.Name = "spcBaseline";
			this.spcBaseline.Size = new System.Drawing.Size(633, 530);
			this.spcBaseline.TabIndex = 14;
			this.spcBaseline.XAxisLabelFormat = "g3";
			this.spcBaseline.XCaption = "Time (ms)";
			this.spcBaseline.YAxisLabelFormat = "F0";
			this.spcBaseline.YCaption = "Baseline (ADC Counts)";
			// 
			// PageBaseline
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.grpBaselineStat);
			this.Controls.Add(this.groupBoxBaselineType);
			this.Controls.Add(this.cmdGetBaseline);
			this.Controls.Add(this.spcBaseline);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "PageBaseline";
			this.Size = new System.Drawing.Size(640, 640);
			this.grpBaselineStat.ResumeLayout(false);
			this.grpBaselineStat.PerformLayout();
			this.groupBoxBaselineType.ResumeLayout(false);
			this.groupBoxBaselineType.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
