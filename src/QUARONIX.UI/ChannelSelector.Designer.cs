namespace QUARONIX.UI
{
    partial class ChannelSelector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelSelector));
            this.grpChannels = new System.Windows.Forms.GroupBox();
            this.toolStripChannels = new System.Windows.Forms.ToolStrip();
            this.buttonPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextBoxChannelCurrent = new System.Windows.Forms.ToolStripTextBox();
            this.labelRange = new System.Windows.Forms.ToolStripLabel();
            this.buttonNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.checkBoxApplyToAll = new QUARONIX.UI.ToolStripCheckBox();
            this.grpChannels.SuspendLayout();
            this.toolStripChannels.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpChannels
            // 
            this.grpChannels.BackColor = System.Drawing.Color.Transparent;
            this.grpChannels.Controls.Add(this.toolStripChannels);
            this.grpChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpChannels.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpChannels.Location = new System.Drawing.Point(0, 0);
            this.grpChannels.Name = "grpChannels";
            this.grpChannels.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.grpChannels.Size = new System.Drawing.Size(237, 46);
            this.grpChannels.TabIndex = 1;
            this.grpChannels.TabStop = false;
            this.grpChannels.Text = "Channel Selection";
            // 
            // toolStripChannels
            // 
            this.toolStripChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripChannels.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripChannels.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripChannels.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonPrevious,
            this.toolStripTextBoxChannelCurrent,
            this.labelRange,
            this.buttonNext,
            this.toolStripSeparator,
            this.checkBoxApplyToAll});
            this.toolStripChannels.Location = new System.Drawing.Point(3, 18);
            this.toolStripChannels.Name = "toolStripChannels";
            this.toolStripChannels.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStripChannels.Size = new System.Drawing.Size(231, 25);
            this.toolStripChannels.TabIndex = 4;
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonPrevious.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrevious.Image")));
            this.buttonPrevious.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.buttonPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(23, 22);
            this.buttonPrevious.Text = "<";
            this.buttonPrevious.ToolTipText = "Previous channel";
            // 
            // toolStripTextBoxChannelCurrent
            // 
            this.toolStripTextBoxChannelCurrent.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripTextBoxChannelCurrent.Name = "toolStripTextBoxChannelCurrent";
            this.toolStripTextBoxChannelCurrent.Size = new System.Drawing.Size(30, 25);
            this.toolStripTextBoxChannelCurrent.TextBox.MinimumSize = new System.Drawing.Size(30, 0);
            // 
            // labelRange
            // 
            this.labelRange.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRange.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.labelRange.Name = "labelRange";
            this.labelRange.Size = new System.Drawing.Size(11, 21);
            this.labelRange.Text = "-";
            // 
            // buttonNext
            // 
            this.buttonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonNext.Image = ((System.Drawing.Image)(resources.GetObject("buttonNext.Image")));
            this.buttonNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.buttonNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(23, 22);
            this.buttonNext.Text = ">";
            this.buttonNext.ToolTipText = "Next channel";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // checkBoxApplyToAll
            // 
            this.checkBoxApplyToAll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxApplyToAll.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.checkBoxApplyToAll.Name = "checkBoxApplyToAll";
            this.checkBoxApplyToAll.Size = new System.Drawing.Size(80, 20);
            this.checkBoxApplyToAll.Text = "Apply to All";
            this.checkBoxApplyToAll.ToolTipText = "Apply changes to all channels";
            // 
            // ChannelSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpChannels);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ChannelSelector";
            this.Size = new System.Drawing.Size(237, 46);
            this.Load += new System.EventHandler(this.ChannelSelector_Load);
            this.grpChannels.ResumeLayout(false);
            this.grpChannels.PerformLayout();
            this.toolStripChannels.ResumeLayout(false);
            this.toolStripChannels.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpChannels;
        private System.Windows.Forms.ToolStrip toolStripChannels;
        private System.Windows.Forms.ToolStripButton buttonPrevious;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxChannelCurrent;
        private System.Windows.Forms.ToolStripLabel labelRange;
        private System.Windows.Forms.ToolStripButton buttonNext;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private ToolStripCheckBox checkBoxApplyToAll;

    }
}
