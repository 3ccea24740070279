namespace QUARONIX.UI
{
    partial class LogWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogWindow));
        	this.tabLog = new System.Windows.Forms.TabControl();
        	this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
        	this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        	this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
        	this.txtFind = new System.Windows.Forms.ToolStripTextBox();
        	this.cmdFindNext = new System.Windows.Forms.ToolStripButton();
        	this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        	this.statusLabelLogFile = new System.Windows.Forms.ToolStripStatusLabel();
        	this.tabPage1 = new System.Windows.Forms.TabPage();
        	this.tabLog.SuspendLayout();
        	this.toolStrip1.SuspendLayout();
        	this.statusStrip1.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// tabLog
        	// 
        	this.tabLog.Alignment = System.Windows.Forms.TabAlignment.Bottom;
        	this.tabLog.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        	this.tabLog.Controls.Add(this.tabPage1);
        	this.tabLog.Location = new System.Drawing.Point(0, 344);
        	this.tabLog.Name = "tabLog";
        	this.tabLog.SelectedIndex = 0;
        	this.tabLog.Size = new System.Drawing.Size(496, 30);
        	this.tabLog.TabIndex = 0;
        	this.tabLog.Click += new System.EventHandler(this.tabLog_Click);
        	// 
        	// richTextBoxLog
        	// 
        	this.richTextBoxLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
        	            | System.Windows.Forms.AnchorStyles.Left 
        	            | System.Windows.Forms.AnchorStyles.Right;
        	this.richTextBoxLog.AutoWordSelection = true;
        	this.richTextBoxLog.BackColor = System.Drawing.Color.White;
        	this.richTextBoxLog.DetectUrls = false;
        	this.richTextBoxLog.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.richTextBoxLog.Location = new System.Drawing.Point(0, 28);
        	this.richTextBoxLog.Name = "richTextBoxLog";
        	this.richTextBoxLog.ReadOnly = true;
        	this.richTextBoxLog.ShowSelectionMargin = true;
        	this.richTextBoxLog.Size = new System.Drawing.Size(496, 322);
        	this.richTextBoxLog.TabIndex = 1;
        	this.richTextBoxLog.Text = "> Application Log";
        	this.richTextBoxLog.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBoxLog_KeyDown);
        	this.richTextBoxLog.Click += new System.EventHandler(this.richTextBoxLog_Click);
        	// 
        	// toolStrip1
        	// 
        	this.toolStrip1.CanOverflow = false;
        	this.toolStrip1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        	this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripLabel1,
			this.txtFind,
			this.cmdFindNext});
        	this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
        	this.toolStrip1.Location = new System.Drawing.Point(0, 0);
        	this.toolStrip1.Name = "toolStrip1";
        	this.toolStrip1.Size = new System.Drawing.Size(496, 25);
        	this.toolStrip1.TabIndex = 2;
        	this.toolStrip1.Text = "toolStrip1";
        	// 
        	// toolStripLabel1
        	// 
        	this.toolStripLabel1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabel1.Image")));
        	this.toolStripLabel1.Name = "toolStripLabel1";
        	this.toolStripLabel1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
        	this.toolStripLabel1.Size = new System.Drawing.Size(36, 22);
        	this.toolStripLabel1.ToolTipText = "Find (Ctrl+F)";
        	// 
        	// txtFind
        	// 
        	this.txtFind.Font = new System.Drawing.Font("Arial", 8.25F);
        	this.txtFind.Name = "txtFind";
        	this.txtFind.Size = new System.Drawing.Size(150, 25);
        	this.txtFind.TextBox.MinimumSize = new System.Drawing.Size(150, 0);
        	this.txtFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFind_KeyPress);
        	// 
        	// cmdFindNext
        	// 
        	this.cmdFindNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        	this.cmdFindNext.Image = ((System.Drawing.Image)(resources.GetObject("cmdFindNext.Image")));
        	this.cmdFindNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        	this.cmdFindNext.ImageTransparentColor = System.Drawing.Color.Magenta;
        	this.cmdFindNext.Name = "cmdFindNext";
        	this.cmdFindNext.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
        	this.cmdFindNext.Size = new System.Drawing.Size(40, 22);
        	this.cmdFindNext.Text = "&Next";
        	this.cmdFindNext.ToolTipText = "Next (F3)";
        	this.cmdFindNext.Click += new System.EventHandler(this.cmdFindNext_Click);
        	// 
        	// statusStrip1
        	// 
        	this.statusStrip1.Font = new System.Drawing.Font("Arial", 8.25F);
        	this.statusStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
        	this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.statusLabelLogFile});
        	this.statusStrip1.Location = new System.Drawing.Point(0, 376);
        	this.statusStrip1.Name = "statusStrip1";
        	this.statusStrip1.Size = new System.Drawing.Size(496, 22);
        	this.statusStrip1.TabIndex = 3;
        	// 
        	// statusLabelLogFile
        	// 
        	this.statusLabelLogFile.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
        	this.statusLabelLogFile.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
        	this.statusLabelLogFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        	this.statusLabelLogFile.Font = new System.Drawing.Font("Arial", 8.25F);
        	this.statusLabelLogFile.IsLink = true;
        	this.statusLabelLogFile.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        	this.statusLabelLogFile.LinkColor = System.Drawing.SystemColors.ControlText;
        	this.statusLabelLogFile.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
        	this.statusLabelLogFile.Name = "statusLabelLogFile";
        	this.statusLabelLogFile.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
        	this.statusLabelLogFile.Size = new System.Drawing.Size(481, 21);
        	this.statusLabelLogFile.Spring = true;
        	this.statusLabelLogFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.statusLabelLogFile.Click += new System.EventHandler(this.statusLabelLogFile_Click);
        	// 
        	// tabPage1
        	// 
        	this.tabPage1.BackColor = System.Drawing.Color.Transparent;
        	this.tabPage1.Location = new System.Drawing.Point(4, 4);
        	this.tabPage1.Name = "tabPage1";
        	this.tabPage1.Size = new System.Drawing.Size(488, 3);
        	this.tabPage1.TabIndex = 0;
        	this.tabPage1.Text = "Application Log";
        	this.tabPage1.UseVisualStyleBackColor = true;
        	// 
        	// LogWindow
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.ClientSize = new System.Drawing.Size(496, 398);
        	this.Controls.Add(this.statusStrip1);
        	this.Controls.Add(this.toolStrip1);
        	this.Controls.Add(this.richTextBoxLog);
        	this.Controls.Add(this.tabLog);
        	this.Font = new System.Drawing.Font("Arial", 8.25F);
        	this.Name = "FLogWindow";
        	this.Text = "Handel Diagnostics";
        	this.Activated += new System.EventHandler(this.FLogWindow_Activated);
        	this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FLogWindow_FormClosing);
        	this.tabLog.ResumeLayout(false);
        	this.toolStrip1.ResumeLayout(false);
        	this.toolStrip1.PerformLayout();
        	this.statusStrip1.ResumeLayout(false);
        	this.statusStrip1.PerformLayout();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
    }
}
