namespace QUARONIX.ProSpect.ConfigPages
{
    partial class PageStjAuxiliary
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
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxAnalogModule = new System.Windows.Forms.GroupBox();
            this.labelAnalogModuleRevision = new System.Windows.Forms.Label();
            this.buttonEnableAnalog = new System.Windows.Forms.Button();
            this.acqAnalogModule = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxStjRelay = new System.Windows.Forms.GroupBox();
            this.buttonEnableRelay = new System.Windows.Forms.Button();
            this.groupBoxStjPulser = new System.Windows.Forms.GroupBox();
            this.buttonEnablePulser = new System.Windows.Forms.Button();
            this.cmdApplyPulserSettings = new System.Windows.Forms.Button();
            this.acqPulseRate = new QUARONIX.UI.AcquisitionInput();
            this.acqPulseWait = new QUARONIX.UI.AcquisitionInput();
            this.acqPulserInv = new QUARONIX.UI.AcquisitionInput();
            this.acqPulserGain = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxPmtAnodeTrigger = new System.Windows.Forms.GroupBox();
            this.buttonApplyDynodeThresh = new System.Windows.Forms.Button();
            this.acquisitionInputDynodeThresh = new QUARONIX.UI.AcquisitionInput();
            this.acquisitionInputTriggerMode = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxPmtDynodeMaster = new System.Windows.Forms.GroupBox();
            this.acquisitionInputMultiReq = new QUARONIX.UI.AcquisitionInput();
            this.buttonDynodeMasterApply = new System.Windows.Forms.Button();
            this.acquisitionInputMultLen = new QUARONIX.UI.AcquisitionInput();
            this.acquisitionInputDynSumThresh = new QUARONIX.UI.AcquisitionInput();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBoxAnalogModule.SuspendLayout();
            this.groupBoxStjRelay.SuspendLayout();
            this.groupBoxStjPulser.SuspendLayout();
            this.groupBoxPmtAnodeTrigger.SuspendLayout();
            this.groupBoxPmtDynodeMaster.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.groupBoxAnalogModule);
            this.flowLayoutPanel1.Controls.Add(this.groupBoxStjRelay);
            this.flowLayoutPanel1.Controls.Add(this.groupBoxStjPulser);
            this.flowLayoutPanel1.Controls.Add(this.groupBoxPmtAnodeTrigger);
            this.flowLayoutPanel1.Controls.Add(this.groupBoxPmtDynodeMaster);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(238, 713);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // groupBoxAnalogModule
            // 
            this.groupBoxAnalogModule.Controls.Add(this.labelAnalogModuleRevision);
            this.groupBoxAnalogModule.Controls.Add(this.buttonEnableAnalog);
            this.groupBoxAnalogModule.Controls.Add(this.acqAnalogModule);
            this.groupBoxAnalogModule.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxAnalogModule.Location = new System.Drawing.Point(3, 3);
            this.groupBoxAnalogModule.Name = "groupBoxAnalogModule";
            this.groupBoxAnalogModule.Size = new System.Drawing.Size(230, 129);
            this.groupBoxAnalogModule.TabIndex = 1;
            this.groupBoxAnalogModule.TabStop = false;
            this.groupBoxAnalogModule.Text = "Auxiliary Module";
            // 
            // labelAnalogModuleRevision
            // 
            this.labelAnalogModuleRevision.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAnalogModuleRevision.Location = new System.Drawing.Point(25, 50);
            this.labelAnalogModuleRevision.Name = "labelAnalogModuleRevision";
            this.labelAnalogModuleRevision.Size = new System.Drawing.Size(178, 25);
            this.labelAnalogModuleRevision.TabIndex = 4;
            this.labelAnalogModuleRevision.Tag = "AMREV";
            this.labelAnalogModuleRevision.Text = "Revision: -";
            this.labelAnalogModuleRevision.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonEnableAnalog
            // 
            this.buttonEnableAnalog.BackColor = System.Drawing.Color.Lime;
            this.buttonEnableAnalog.Location = new System.Drawing.Point(76, 85);
            this.buttonEnableAnalog.Name = "buttonEnableAnalog";
            this.buttonEnableAnalog.Size = new System.Drawing.Size(70, 32);
            this.buttonEnableAnalog.TabIndex = 3;
            this.buttonEnableAnalog.Tag = "AMCTRL";
            this.buttonEnableAnalog.Text = "Enable";
            this.buttonEnableAnalog.UseCompatibleTextRendering = true;
            this.buttonEnableAnalog.UseVisualStyleBackColor = false;
            this.buttonEnableAnalog.Click += new System.EventHandler(this.buttonEnableAnalog_Click);
            // 
            // acqAnalogModule
            // 
            this.acqAnalogModule.AcquisitionFormatString = "{0:0.000}";
            this.acqAnalogModule.AcquisitionInputLeft = 0;
            this.acqAnalogModule.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
            this.acqAnalogModule.AcquisitionInputWidth = 144;
            this.acqAnalogModule.AcquisitionName = "STJ detected on module";
            this.acqAnalogModule.AcquisitionTag = "CSR";
            this.acqAnalogModule.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqAnalogModule.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqAnalogModule.BackColor = System.Drawing.Color.Transparent;
            this.acqAnalogModule.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqAnalogModule.Location = new System.Drawing.Point(12, 30);
            this.acqAnalogModule.Name = "acqAnalogModule";
            this.acqAnalogModule.Size = new System.Drawing.Size(207, 20);
            this.acqAnalogModule.TabIndex = 1;
            this.acqAnalogModule.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxStjRelay
            // 
            this.groupBoxStjRelay.Controls.Add(this.buttonEnableRelay);
            this.groupBoxStjRelay.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxStjRelay.Location = new System.Drawing.Point(3, 138);
            this.groupBoxStjRelay.Name = "groupBoxStjRelay";
            this.groupBoxStjRelay.Size = new System.Drawing.Size(230, 62);
            this.groupBoxStjRelay.TabIndex = 2;
            this.groupBoxStjRelay.TabStop = false;
            this.groupBoxStjRelay.Text = "STJ Relay";
            // 
            // buttonEnableRelay
            // 
            this.buttonEnableRelay.BackColor = System.Drawing.Color.Lime;
            this.buttonEnableRelay.Location = new System.Drawing.Point(76, 19);
            this.buttonEnableRelay.Name = "buttonEnableRelay";
            this.buttonEnableRelay.Size = new System.Drawing.Size(70, 32);
            this.buttonEnableRelay.TabIndex = 1;
            this.buttonEnableRelay.Tag = "AMRELAY";
            this.buttonEnableRelay.Text = "Enable";
            this.buttonEnableRelay.UseCompatibleTextRendering = true;
            this.buttonEnableRelay.UseVisualStyleBackColor = false;
            this.buttonEnableRelay.Click += new System.EventHandler(this.buttonEnableRelay_Click);
            // 
            // groupBoxStjPulser
            // 
            this.groupBoxStjPulser.Controls.Add(this.buttonEnablePulser);
            this.groupBoxStjPulser.Controls.Add(this.cmdApplyPulserSettings);
            this.groupBoxStjPulser.Controls.Add(this.acqPulseRate);
            this.groupBoxStjPulser.Controls.Add(this.acqPulseWait);
            this.groupBoxStjPulser.Controls.Add(this.acqPulserInv);
            this.groupBoxStjPulser.Controls.Add(this.acqPulserGain);
            this.groupBoxStjPulser.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxStjPulser.Location = new System.Drawing.Point(3, 206);
            this.groupBoxStjPulser.Name = "groupBoxStjPulser";
            this.groupBoxStjPulser.Size = new System.Drawing.Size(230, 182);
            this.groupBoxStjPulser.TabIndex = 3;
            this.groupBoxStjPulser.TabStop = false;
            this.groupBoxStjPulser.Text = "Pulser Settings";
            // 
            // buttonEnablePulser
            // 
            this.buttonEnablePulser.BackColor = System.Drawing.Color.Lime;
            this.buttonEnablePulser.Location = new System.Drawing.Point(28, 135);
            this.buttonEnablePulser.Name = "buttonEnablePulser";
            this.buttonEnablePulser.Size = new System.Drawing.Size(70, 32);
            this.buttonEnablePulser.TabIndex = 5;
            this.buttonEnablePulser.Tag = "PULSERENA";
            this.buttonEnablePulser.Text = "Enable";
            this.buttonEnablePulser.UseCompatibleTextRendering = true;
            this.buttonEnablePulser.UseVisualStyleBackColor = false;
            this.buttonEnablePulser.Click += new System.EventHandler(this.buttonEnablePulser_Click);
            // 
            // cmdApplyPulserSettings
            // 
            this.cmdApplyPulserSettings.Enabled = false;
            this.cmdApplyPulserSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdApplyPulserSettings.Location = new System.Drawing.Point(125, 135);
            this.cmdApplyPulserSettings.Name = "cmdApplyPulserSettings";
            this.cmdApplyPulserSettings.Size = new System.Drawing.Size(70, 32);
            this.cmdApplyPulserSettings.TabIndex = 6;
            this.cmdApplyPulserSettings.Text = "Apply";
            this.cmdApplyPulserSettings.UseVisualStyleBackColor = true;
            this.cmdApplyPulserSettings.Click += new System.EventHandler(this.cmdApplyPulserSettings_Click);
            // 
            // acqPulseRate
            // 
            this.acqPulseRate.AcquisitionFormatString = "{0:0}";
            this.acqPulseRate.AcquisitionInputLeft = 101;
            this.acqPulseRate.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericEditBox;
            this.acqPulseRate.AcquisitionInputWidth = 61;
            this.acqPulseRate.AcquisitionName = "PULSERATE";
            this.acqPulseRate.AcquisitionTag = "PULSERATE";
            this.acqPulseRate.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqPulseRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqPulseRate.BackColor = System.Drawing.Color.Transparent;
            this.acqPulseRate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPulseRate.Location = new System.Drawing.Point(28, 98);
            this.acqPulseRate.Name = "acqPulseRate";
            this.acqPulseRate.Size = new System.Drawing.Size(180, 20);
            this.acqPulseRate.TabIndex = 4;
            this.acqPulseRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPulseWait
            // 
            this.acqPulseWait.AcquisitionFormatString = "{0:0}";
            this.acqPulseWait.AcquisitionInputLeft = 101;
            this.acqPulseWait.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericEditBox;
            this.acqPulseWait.AcquisitionInputWidth = 61;
            this.acqPulseWait.AcquisitionName = "PULSEWAIT";
            this.acqPulseWait.AcquisitionTag = "PULSEWAIT";
            this.acqPulseWait.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqPulseWait.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqPulseWait.BackColor = System.Drawing.Color.Transparent;
            this.acqPulseWait.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPulseWait.Location = new System.Drawing.Point(28, 75);
            this.acqPulseWait.Name = "acqPulseWait";
            this.acqPulseWait.Size = new System.Drawing.Size(180, 20);
            this.acqPulseWait.TabIndex = 3;
            this.acqPulseWait.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPulserInv
            // 
            this.acqPulserInv.AcquisitionFormatString = "{0:0}";
            this.acqPulserInv.AcquisitionInputLeft = 101;
            this.acqPulserInv.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericEditBox;
            this.acqPulserInv.AcquisitionInputWidth = 61;
            this.acqPulserInv.AcquisitionName = "PULSERINV";
            this.acqPulserInv.AcquisitionTag = "PULSERINV";
            this.acqPulserInv.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqPulserInv.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqPulserInv.BackColor = System.Drawing.Color.Transparent;
            this.acqPulserInv.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPulserInv.Location = new System.Drawing.Point(28, 52);
            this.acqPulserInv.Name = "acqPulserInv";
            this.acqPulserInv.Size = new System.Drawing.Size(180, 20);
            this.acqPulserInv.TabIndex = 2;
            this.acqPulserInv.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqPulserGain
            // 
            this.acqPulserGain.AcquisitionFormatString = "{0:0}";
            this.acqPulserGain.AcquisitionInputLeft = 101;
            this.acqPulserGain.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericEditBox;
            this.acqPulserGain.AcquisitionInputWidth = 61;
            this.acqPulserGain.AcquisitionName = "PULSEGAIN";
            this.acqPulserGain.AcquisitionTag = "PULSEGAIN";
            this.acqPulserGain.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqPulserGain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqPulserGain.BackColor = System.Drawing.Color.Transparent;
            this.acqPulserGain.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqPulserGain.Location = new System.Drawing.Point(28, 29);
            this.acqPulserGain.Name = "acqPulserGain";
            this.acqPulserGain.Size = new System.Drawing.Size(180, 20);
            this.acqPulserGain.TabIndex = 1;
            this.acqPulserGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxPmtAnodeTrigger
            // 
            this.groupBoxPmtAnodeTrigger.Controls.Add(this.buttonApplyDynodeThresh);
            this.groupBoxPmtAnodeTrigger.Controls.Add(this.acquisitionInputDynodeThresh);
            this.groupBoxPmtAnodeTrigger.Controls.Add(this.acquisitionInputTriggerMode);
            this.groupBoxPmtAnodeTrigger.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxPmtAnodeTrigger.Location = new System.Drawing.Point(3, 394);
            this.groupBoxPmtAnodeTrigger.Name = "groupBoxPmtAnodeTrigger";
            this.groupBoxPmtAnodeTrigger.Size = new System.Drawing.Size(230, 138);
            this.groupBoxPmtAnodeTrigger.TabIndex = 4;
            this.groupBoxPmtAnodeTrigger.TabStop = false;
            this.groupBoxPmtAnodeTrigger.Text = "Anode Trigger Mode";
            // 
            // buttonApplyDynodeThresh
            // 
            this.buttonApplyDynodeThresh.Enabled = false;
            this.buttonApplyDynodeThresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonApplyDynodeThresh.Location = new System.Drawing.Point(76, 91);
            this.buttonApplyDynodeThresh.Name = "buttonApplyDynodeThresh";
            this.buttonApplyDynodeThresh.Size = new System.Drawing.Size(70, 32);
            this.buttonApplyDynodeThresh.TabIndex = 6;
            this.buttonApplyDynodeThresh.Text = "Apply";
            this.buttonApplyDynodeThresh.UseVisualStyleBackColor = true;
            this.buttonApplyDynodeThresh.Click += new System.EventHandler(this.buttonApplyDynodeThresh_Click);
            // 
            // acquisitionInputDynodeThresh
            // 
            this.acquisitionInputDynodeThresh.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputDynodeThresh.AcquisitionInputLeft = 135;
            this.acquisitionInputDynodeThresh.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericEditBox;
            this.acquisitionInputDynodeThresh.AcquisitionInputWidth = 61;
            this.acquisitionInputDynodeThresh.AcquisitionName = "Local Dynode Threshold";
            this.acquisitionInputDynodeThresh.AcquisitionTag = "pmt_dynode_threshold";
            this.acquisitionInputDynodeThresh.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acquisitionInputDynodeThresh.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acquisitionInputDynodeThresh.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputDynodeThresh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputDynodeThresh.Location = new System.Drawing.Point(12, 58);
            this.acquisitionInputDynodeThresh.Name = "acquisitionInputDynodeThresh";
            this.acquisitionInputDynodeThresh.Size = new System.Drawing.Size(210, 20);
            this.acquisitionInputDynodeThresh.TabIndex = 2;
            this.acquisitionInputDynodeThresh.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acquisitionInputTriggerMode
            // 
            this.acquisitionInputTriggerMode.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputTriggerMode.AcquisitionInputLeft = 90;
            this.acquisitionInputTriggerMode.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acquisitionInputTriggerMode.AcquisitionInputWidth = 105;
            this.acquisitionInputTriggerMode.AcquisitionName = "Trigger Mode";
            this.acquisitionInputTriggerMode.AcquisitionTag = "pmt_trigger_mode";
            this.acquisitionInputTriggerMode.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acquisitionInputTriggerMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acquisitionInputTriggerMode.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputTriggerMode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputTriggerMode.Location = new System.Drawing.Point(12, 29);
            this.acquisitionInputTriggerMode.Name = "acquisitionInputTriggerMode";
            this.acquisitionInputTriggerMode.Size = new System.Drawing.Size(210, 25);
            this.acquisitionInputTriggerMode.TabIndex = 1;
            this.acquisitionInputTriggerMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxPmtDynodeMaster
            // 
            this.groupBoxPmtDynodeMaster.Controls.Add(this.acquisitionInputMultiReq);
            this.groupBoxPmtDynodeMaster.Controls.Add(this.buttonDynodeMasterApply);
            this.groupBoxPmtDynodeMaster.Controls.Add(this.acquisitionInputMultLen);
            this.groupBoxPmtDynodeMaster.Controls.Add(this.acquisitionInputDynSumThresh);
            this.groupBoxPmtDynodeMaster.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxPmtDynodeMaster.Location = new System.Drawing.Point(3, 538);
            this.groupBoxPmtDynodeMaster.Name = "groupBoxPmtDynodeMaster";
            this.groupBoxPmtDynodeMaster.Size = new System.Drawing.Size(230, 156);
            this.groupBoxPmtDynodeMaster.TabIndex = 5;
            this.groupBoxPmtDynodeMaster.TabStop = false;
            this.groupBoxPmtDynodeMaster.Text = "Dynode Master Settings";
            // 
            // acquisitionInputMultiReq
            // 
            this.acquisitionInputMultiReq.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputMultiReq.AcquisitionInputLeft = 125;
            this.acquisitionInputMultiReq.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericEditBox;
            this.acquisitionInputMultiReq.AcquisitionInputWidth = 61;
            this.acquisitionInputMultiReq.AcquisitionName = "Multiplicity Requirement";
            this.acquisitionInputMultiReq.AcquisitionTag = "pmt_multiplicity_requirement";
            this.acquisitionInputMultiReq.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acquisitionInputMultiReq.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acquisitionInputMultiReq.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputMultiReq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputMultiReq.Location = new System.Drawing.Point(12, 81);
            this.acquisitionInputMultiReq.Name = "acquisitionInputMultiReq";
            this.acquisitionInputMultiReq.Size = new System.Drawing.Size(207, 20);
            this.acquisitionInputMultiReq.TabIndex = 3;
            this.acquisitionInputMultiReq.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonDynodeMasterApply
            // 
            this.buttonDynodeMasterApply.Enabled = false;
            this.buttonDynodeMasterApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonDynodeMasterApply.Location = new System.Drawing.Point(76, 115);
            this.buttonDynodeMasterApply.Name = "buttonDynodeMasterApply";
            this.buttonDynodeMasterApply.Size = new System.Drawing.Size(70, 32);
            this.buttonDynodeMasterApply.TabIndex = 4;
            this.buttonDynodeMasterApply.Text = "Apply";
            this.buttonDynodeMasterApply.UseVisualStyleBackColor = true;
            this.buttonDynodeMasterApply.Click += new System.EventHandler(this.buttonDynodeMasterApply_Click);
            // 
            // acquisitionInputMultLen
            // 
            this.acquisitionInputMultLen.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputMultLen.AcquisitionInputLeft = 125;
            this.acquisitionInputMultLen.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericEditBox;
            this.acquisitionInputMultLen.AcquisitionInputWidth = 61;
            this.acquisitionInputMultLen.AcquisitionName = "Multiplicity Interval";
            this.acquisitionInputMultLen.AcquisitionTag = "pmt_multiplicity_length";
            this.acquisitionInputMultLen.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acquisitionInputMultLen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acquisitionInputMultLen.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputMultLen.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputMultLen.Location = new System.Drawing.Point(12, 55);
            this.acquisitionInputMultLen.Name = "acquisitionInputMultLen";
            this.acquisitionInputMultLen.Size = new System.Drawing.Size(207, 20);
            this.acquisitionInputMultLen.TabIndex = 2;
            this.acquisitionInputMultLen.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acquisitionInputDynSumThresh
            // 
            this.acquisitionInputDynSumThresh.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputDynSumThresh.AcquisitionInputLeft = 125;
            this.acquisitionInputDynSumThresh.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericEditBox;
            this.acquisitionInputDynSumThresh.AcquisitionInputWidth = 61;
            this.acquisitionInputDynSumThresh.AcquisitionName = "Dynode Sum Threshold";
            this.acquisitionInputDynSumThresh.AcquisitionTag = "pmt_dynode_sum_threshold";
            this.acquisitionInputDynSumThresh.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acquisitionInputDynSumThresh.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acquisitionInputDynSumThresh.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputDynSumThresh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputDynSumThresh.Location = new System.Drawing.Point(12, 29);
            this.acquisitionInputDynSumThresh.Name = "acquisitionInputDynSumThresh";
            this.acquisitionInputDynSumThresh.Size = new System.Drawing.Size(210, 20);
            this.acquisitionInputDynSumThresh.TabIndex = 1;
            this.acquisitionInputDynSumThresh.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PageStjAuxiliary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PageStjAuxiliary";
            this.Size = new System.Drawing.Size(238, 713);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupBoxAnalogModule.ResumeLayout(false);
            this.groupBoxStjRelay.ResumeLayout(false);
            this.groupBoxStjPulser.ResumeLayout(false);
            this.groupBoxPmtAnodeTrigger.ResumeLayout(false);
            this.groupBoxPmtDynodeMaster.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBoxStjPulser;
        private QUARONIX.UI.AcquisitionInput acqPulserInv;
        private QUARONIX.UI.AcquisitionInput acqPulserGain;
        private QUARONIX.UI.AcquisitionInput acqPulseRate;
        private QUARONIX.UI.AcquisitionInput acqPulseWait;
        private System.Windows.Forms.Button cmdApplyPulserSettings;
        private System.Windows.Forms.GroupBox groupBoxAnalogModule;
        private QUARONIX.UI.AcquisitionInput acqAnalogModule;
        private System.Windows.Forms.GroupBox groupBoxStjRelay;
        private System.Windows.Forms.Button buttonEnableAnalog;
        private System.Windows.Forms.Button buttonEnableRelay;
        private System.Windows.Forms.Button buttonEnablePulser;
        private System.Windows.Forms.Label labelAnalogModuleRevision;
        private System.Windows.Forms.GroupBox groupBoxPmtAnodeTrigger;
        private QUARONIX.UI.AcquisitionInput acquisitionInputTriggerMode;
        private System.Windows.Forms.GroupBox groupBoxPmtDynodeMaster;
        private QUARONIX.UI.AcquisitionInput acquisitionInputMultiReq;
        private System.Windows.Forms.Button buttonDynodeMasterApply;
        private QUARONIX.UI.AcquisitionInput acquisitionInputMultLen;
        private QUARONIX.UI.AcquisitionInput acquisitionInputDynSumThresh;
        private System.Windows.Forms.Button buttonApplyDynodeThresh;
        private QUARONIX.UI.AcquisitionInput acquisitionInputDynodeThresh;
    }

}
