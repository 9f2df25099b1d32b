namespace BrameNex
{
    partial class CMainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMainForm));
            this.tNumUpDownManualModeAddress1 = new System.Windows.Forms.NumericUpDown();
            this.tNumUpDownManualModeAddress2 = new System.Windows.Forms.NumericUpDown();
            this.tNumUpDownManualModeAddress3 = new System.Windows.Forms.NumericUpDown();
            this.tLabelIndividualAddress = new System.Windows.Forms.Label();
            this.tDot1 = new System.Windows.Forms.Label();
            this.tDot2 = new System.Windows.Forms.Label();
            this.tButtonManualModeUpdateFile = new System.Windows.Forms.Button();
            this.tButtonManualModeTransmit = new System.Windows.Forms.Button();
            this.tButtonManualModeAbort = new System.Windows.Forms.Button();
            this.tButtonManualModeInfo = new System.Windows.Forms.Button();
            this.tButtonManualModeHelp = new System.Windows.Forms.Button();
            this.tProgressBarManualMode = new System.Windows.Forms.ProgressBar();
            this.tRadioButtonExpertModeUserMemoryWrite = new System.Windows.Forms.RadioButton();
            this.tRadioButtonExpertModeExtendedMemoryWrite = new System.Windows.Forms.RadioButton();
            this.tLabelManualModeUpdatepath = new System.Windows.Forms.Label();
            this.tLabelManualModeInfo = new System.Windows.Forms.Label();
            this.tTimer = new System.Windows.Forms.Timer(this.components);
            this.tCheckboxActivateExpertMode = new System.Windows.Forms.CheckBox();
            this.tNumUpDownExpertModeAPDULength = new System.Windows.Forms.NumericUpDown();
            this.tLabelExpertModeAPDULength = new System.Windows.Forms.Label();
            this.tCheckBoxExpertModeUnloadDevice = new System.Windows.Forms.CheckBox();
            this.tGroupBoxExpertMode = new System.Windows.Forms.GroupBox();
            this.tLabelReadWriteRetriesDefault = new System.Windows.Forms.Label();
            this.tLabelReadWriteRetries = new System.Windows.Forms.Label();
            this.tNumUpDownExpertModeRetries = new System.Windows.Forms.NumericUpDown();
            this.tLabelExpertModeAPDULengthDefault = new System.Windows.Forms.Label();
            this.tTabControlModeSwitch = new System.Windows.Forms.TabControl();
            this.tTabPageManualMode = new System.Windows.Forms.TabPage();
            this.tPanelManualModeMainGUI = new System.Windows.Forms.Panel();
            this.tGroupBoxManualModeNotes = new System.Windows.Forms.GroupBox();
            this.tLabelManualModeNote2 = new System.Windows.Forms.Label();
            this.tGroupBoxManualModeStatusInformation = new System.Windows.Forms.GroupBox();
            this.tCheckBoxManualModeShowExpertSettings = new System.Windows.Forms.CheckBox();
            this.tGroupBoxExpertContainer = new System.Windows.Forms.GroupBox();
            this.tTabPageAutomaticMode = new System.Windows.Forms.TabPage();
            this.tLabelChangelog = new System.Windows.Forms.Label();
            this.tButtonRefreshLoadStates = new System.Windows.Forms.Button();
            this.tButtonRefreshDeviceVersions = new System.Windows.Forms.Button();
            this.tNumUpDownAutomaticModeAddress3RestrictTo = new System.Windows.Forms.NumericUpDown();
            this.tNumUpDownAutomaticModeAddress3RestrictFrom = new System.Windows.Forms.NumericUpDown();
            this.tRichTextBoxChangelog = new System.Windows.Forms.RichTextBox();
            this.tComboBoxChangelogs = new System.Windows.Forms.ComboBox();
            this.tButtonAutomaticModeAbortUpdade = new System.Windows.Forms.Button();
            this.tButtonAbortScan = new System.Windows.Forms.Button();
            this.tButtonRemoveLine = new System.Windows.Forms.Button();
            this.tButtonAddLine = new System.Windows.Forms.Button();
            this.tListBoxLines = new System.Windows.Forms.ListBox();
            this.tButtonUpdateSelectedDevices = new System.Windows.Forms.Button();
            this.tNumUpDownAutomaticModeAddress2 = new System.Windows.Forms.NumericUpDown();
            this.tNumUpDownAutomaticModeAddress1 = new System.Windows.Forms.NumericUpDown();
            this.tDataGridView = new System.Windows.Forms.DataGridView();
            this.tToolStripAutomaticMode = new System.Windows.Forms.StatusStrip();
            this.tToolStripProgressBarAutomaticMode = new System.Windows.Forms.ToolStripProgressBar();
            this.tToolStripStatusLabelAutomaticMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.tButtonScanLine = new System.Windows.Forms.Button();
            this.tDotAutomaticMode = new System.Windows.Forms.Label();
            this.tDashAutomaticMode = new System.Windows.Forms.Label();
            this.tGroupBoxSecure = new System.Windows.Forms.GroupBox();
            this.tLabelSecurePathAdvice = new System.Windows.Forms.Label();
            this.tNumUpDownSecureTunnelAddress1 = new System.Windows.Forms.NumericUpDown();
            this.tTextBoxSecurePassword = new System.Windows.Forms.TextBox();
            this.tNumUpDownSecureTunnelAddress2 = new System.Windows.Forms.NumericUpDown();
            this.tLabelSecurePassword = new System.Windows.Forms.Label();
            this.tLabelSecureTunnelAddress = new System.Windows.Forms.Label();
            this.tNumUpDownSecureTunnelAddress3 = new System.Windows.Forms.NumericUpDown();
            this.tDotSecureTunnel1 = new System.Windows.Forms.Label();
            this.tDotSecureTunnel2 = new System.Windows.Forms.Label();
            this.tLabelKnxkeysPath = new System.Windows.Forms.Label();
            this.tCheckboxSecure = new System.Windows.Forms.CheckBox();
            this.tButtonKnxkeysFile = new System.Windows.Forms.Button();
            this.tCheckBoxShowSecureSettings = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownManualModeAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownManualModeAddress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownManualModeAddress3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownExpertModeAPDULength)).BeginInit();
            this.tGroupBoxExpertMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownExpertModeRetries)).BeginInit();
            this.tTabControlModeSwitch.SuspendLayout();
            this.tTabPageManualMode.SuspendLayout();
            this.tPanelManualModeMainGUI.SuspendLayout();
            this.tGroupBoxManualModeNotes.SuspendLayout();
            this.tGroupBoxManualModeStatusInformation.SuspendLayout();
            this.tGroupBoxExpertContainer.SuspendLayout();
            this.tTabPageAutomaticMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownAutomaticModeAddress3RestrictTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownAutomaticModeAddress3RestrictFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownAutomaticModeAddress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownAutomaticModeAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tDataGridView)).BeginInit();
            this.tToolStripAutomaticMode.SuspendLayout();
            this.tGroupBoxSecure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownSecureTunnelAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownSecureTunnelAddress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownSecureTunnelAddress3)).BeginInit();
            this.SuspendLayout();
            // 
            // tNumUpDownManualModeAddress1
            // 
            this.tNumUpDownManualModeAddress1.Location = new System.Drawing.Point(121, 11);
            this.tNumUpDownManualModeAddress1.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownManualModeAddress1.Name = "tNumUpDownManualModeAddress1";
            this.tNumUpDownManualModeAddress1.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownManualModeAddress1.TabIndex = 1;
            this.tNumUpDownManualModeAddress1.Enter += new System.EventHandler(this.tNumUpDownManualModeAddress1_Enter);
            // 
            // tNumUpDownManualModeAddress2
            // 
            this.tNumUpDownManualModeAddress2.Location = new System.Drawing.Point(182, 11);
            this.tNumUpDownManualModeAddress2.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownManualModeAddress2.Name = "tNumUpDownManualModeAddress2";
            this.tNumUpDownManualModeAddress2.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownManualModeAddress2.TabIndex = 2;
            this.tNumUpDownManualModeAddress2.Enter += new System.EventHandler(this.tNumUpDownManualModeAddress2_Enter);
            // 
            // tNumUpDownManualModeAddress3
            // 
            this.tNumUpDownManualModeAddress3.Location = new System.Drawing.Point(243, 11);
            this.tNumUpDownManualModeAddress3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.tNumUpDownManualModeAddress3.Name = "tNumUpDownManualModeAddress3";
            this.tNumUpDownManualModeAddress3.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownManualModeAddress3.TabIndex = 3;
            this.tNumUpDownManualModeAddress3.Enter += new System.EventHandler(this.tNumUpDownManualModeAddress3_Enter);
            // 
            // tLabelIndividualAddress
            // 
            this.tLabelIndividualAddress.AutoSize = true;
            this.tLabelIndividualAddress.Location = new System.Drawing.Point(6, 14);
            this.tLabelIndividualAddress.Name = "tLabelIndividualAddress";
            this.tLabelIndividualAddress.Size = new System.Drawing.Size(96, 13);
            this.tLabelIndividualAddress.TabIndex = 11;
            this.tLabelIndividualAddress.Text = "Individual Address:";
            // 
            // tDot1
            // 
            this.tDot1.AutoSize = true;
            this.tDot1.Location = new System.Drawing.Point(166, 13);
            this.tDot1.Name = "tDot1";
            this.tDot1.Size = new System.Drawing.Size(10, 13);
            this.tDot1.TabIndex = 12;
            this.tDot1.Text = ".";
            // 
            // tDot2
            // 
            this.tDot2.AutoSize = true;
            this.tDot2.Location = new System.Drawing.Point(227, 13);
            this.tDot2.Name = "tDot2";
            this.tDot2.Size = new System.Drawing.Size(10, 13);
            this.tDot2.TabIndex = 13;
            this.tDot2.Text = ".";
            // 
            // tButtonManualModeUpdateFile
            // 
            this.tButtonManualModeUpdateFile.Location = new System.Drawing.Point(6, 10);
            this.tButtonManualModeUpdateFile.Name = "tButtonManualModeUpdateFile";
            this.tButtonManualModeUpdateFile.Size = new System.Drawing.Size(90, 32);
            this.tButtonManualModeUpdateFile.TabIndex = 4;
            this.tButtonManualModeUpdateFile.Text = "Update file ...";
            this.tButtonManualModeUpdateFile.UseVisualStyleBackColor = true;
            this.tButtonManualModeUpdateFile.Click += new System.EventHandler(this.tButtonManualModeUpdateFile_Click);
            // 
            // tButtonManualModeTransmit
            // 
            this.tButtonManualModeTransmit.Enabled = false;
            this.tButtonManualModeTransmit.Location = new System.Drawing.Point(6, 48);
            this.tButtonManualModeTransmit.Name = "tButtonManualModeTransmit";
            this.tButtonManualModeTransmit.Size = new System.Drawing.Size(90, 32);
            this.tButtonManualModeTransmit.TabIndex = 5;
            this.tButtonManualModeTransmit.Text = "Transmit ...";
            this.tButtonManualModeTransmit.UseVisualStyleBackColor = true;
            this.tButtonManualModeTransmit.Click += new System.EventHandler(this.tButtonManualModeTransmit_Click);
            // 
            // tButtonManualModeAbort
            // 
            this.tButtonManualModeAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.tButtonManualModeAbort.Location = new System.Drawing.Point(6, 86);
            this.tButtonManualModeAbort.Name = "tButtonManualModeAbort";
            this.tButtonManualModeAbort.Size = new System.Drawing.Size(90, 32);
            this.tButtonManualModeAbort.TabIndex = 5;
            this.tButtonManualModeAbort.Text = "Abort";
            this.tButtonManualModeAbort.UseVisualStyleBackColor = true;
            this.tButtonManualModeAbort.Click += new System.EventHandler(this.tButtonManualModeAbort_Click);
            // 
            // tButtonManualModeInfo
            // 
            this.tButtonManualModeInfo.Location = new System.Drawing.Point(980, 12);
            this.tButtonManualModeInfo.Name = "tButtonManualModeInfo";
            this.tButtonManualModeInfo.Size = new System.Drawing.Size(90, 32);
            this.tButtonManualModeInfo.TabIndex = 10;
            this.tButtonManualModeInfo.Text = "Info";
            this.tButtonManualModeInfo.UseVisualStyleBackColor = true;
            this.tButtonManualModeInfo.Click += new System.EventHandler(this.tButtonManualModeInfo_Click);
            // 
            // tButtonManualModeHelp
            // 
            this.tButtonManualModeHelp.Location = new System.Drawing.Point(884, 12);
            this.tButtonManualModeHelp.Name = "tButtonManualModeHelp";
            this.tButtonManualModeHelp.Size = new System.Drawing.Size(90, 32);
            this.tButtonManualModeHelp.TabIndex = 9;
            this.tButtonManualModeHelp.Text = "User manual";
            this.tButtonManualModeHelp.UseVisualStyleBackColor = true;
            this.tButtonManualModeHelp.Click += new System.EventHandler(this.tButtonManualModeHelp_Click);
            // 
            // tProgressBarManualMode
            // 
            this.tProgressBarManualMode.Location = new System.Drawing.Point(102, 48);
            this.tProgressBarManualMode.Name = "tProgressBarManualMode";
            this.tProgressBarManualMode.Size = new System.Drawing.Size(937, 32);
            this.tProgressBarManualMode.TabIndex = 10;
            // 
            // tRadioButtonExpertModeUserMemoryWrite
            // 
            this.tRadioButtonExpertModeUserMemoryWrite.AutoSize = true;
            this.tRadioButtonExpertModeUserMemoryWrite.Location = new System.Drawing.Point(15, 19);
            this.tRadioButtonExpertModeUserMemoryWrite.Name = "tRadioButtonExpertModeUserMemoryWrite";
            this.tRadioButtonExpertModeUserMemoryWrite.Size = new System.Drawing.Size(290, 17);
            this.tRadioButtonExpertModeUserMemoryWrite.TabIndex = 8;
            this.tRadioButtonExpertModeUserMemoryWrite.Text = "Normal Mode (UserMemoryWrite, connection-orientated)";
            this.tRadioButtonExpertModeUserMemoryWrite.UseVisualStyleBackColor = true;
            this.tRadioButtonExpertModeUserMemoryWrite.CheckedChanged += new System.EventHandler(this.tRadioButtonExpertModeUserMemoryWrite_CheckedChanged);
            // 
            // tRadioButtonExpertModeExtendedMemoryWrite
            // 
            this.tRadioButtonExpertModeExtendedMemoryWrite.AutoSize = true;
            this.tRadioButtonExpertModeExtendedMemoryWrite.Checked = true;
            this.tRadioButtonExpertModeExtendedMemoryWrite.Location = new System.Drawing.Point(15, 42);
            this.tRadioButtonExpertModeExtendedMemoryWrite.Name = "tRadioButtonExpertModeExtendedMemoryWrite";
            this.tRadioButtonExpertModeExtendedMemoryWrite.Size = new System.Drawing.Size(309, 17);
            this.tRadioButtonExpertModeExtendedMemoryWrite.TabIndex = 9;
            this.tRadioButtonExpertModeExtendedMemoryWrite.TabStop = true;
            this.tRadioButtonExpertModeExtendedMemoryWrite.Text = "Fast Mode (ExtendedMemoryWrite, connectionless) (default)";
            this.tRadioButtonExpertModeExtendedMemoryWrite.UseVisualStyleBackColor = true;
            this.tRadioButtonExpertModeExtendedMemoryWrite.CheckedChanged += new System.EventHandler(this.tRadioButtonExpertModeExtendedMemoryWrite_CheckedChanged);
            // 
            // tLabelManualModeUpdatepath
            // 
            this.tLabelManualModeUpdatepath.AutoSize = true;
            this.tLabelManualModeUpdatepath.Location = new System.Drawing.Point(102, 20);
            this.tLabelManualModeUpdatepath.Name = "tLabelManualModeUpdatepath";
            this.tLabelManualModeUpdatepath.Size = new System.Drawing.Size(0, 13);
            this.tLabelManualModeUpdatepath.TabIndex = 14;
            // 
            // tLabelManualModeInfo
            // 
            this.tLabelManualModeInfo.Location = new System.Drawing.Point(6, 16);
            this.tLabelManualModeInfo.Name = "tLabelManualModeInfo";
            this.tLabelManualModeInfo.Size = new System.Drawing.Size(872, 115);
            this.tLabelManualModeInfo.TabIndex = 15;
            // 
            // tCheckboxActivateExpertMode
            // 
            this.tCheckboxActivateExpertMode.AutoSize = true;
            this.tCheckboxActivateExpertMode.Location = new System.Drawing.Point(6, 19);
            this.tCheckboxActivateExpertMode.Name = "tCheckboxActivateExpertMode";
            this.tCheckboxActivateExpertMode.Size = new System.Drawing.Size(128, 17);
            this.tCheckboxActivateExpertMode.TabIndex = 16;
            this.tCheckboxActivateExpertMode.Text = "Activate Expert Mode";
            this.tCheckboxActivateExpertMode.UseVisualStyleBackColor = true;
            this.tCheckboxActivateExpertMode.CheckedChanged += new System.EventHandler(this.tCheckboxExpertMode_CheckedChanged);
            // 
            // tNumUpDownExpertModeAPDULength
            // 
            this.tNumUpDownExpertModeAPDULength.Location = new System.Drawing.Point(452, 12);
            this.tNumUpDownExpertModeAPDULength.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.tNumUpDownExpertModeAPDULength.Minimum = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownExpertModeAPDULength.Name = "tNumUpDownExpertModeAPDULength";
            this.tNumUpDownExpertModeAPDULength.Size = new System.Drawing.Size(43, 20);
            this.tNumUpDownExpertModeAPDULength.TabIndex = 17;
            this.tNumUpDownExpertModeAPDULength.Value = new decimal(new int[] { 55, 0, 0, 0 });
            this.tNumUpDownExpertModeAPDULength.ValueChanged += new System.EventHandler(this.tNumUpDownExpertModeAPDULength_ValueChanged);
            // 
            // tLabelExpertModeAPDULength
            // 
            this.tLabelExpertModeAPDULength.AutoSize = true;
            this.tLabelExpertModeAPDULength.Location = new System.Drawing.Point(374, 12);
            this.tLabelExpertModeAPDULength.Name = "tLabelExpertModeAPDULength";
            this.tLabelExpertModeAPDULength.Size = new System.Drawing.Size(72, 13);
            this.tLabelExpertModeAPDULength.TabIndex = 18;
            this.tLabelExpertModeAPDULength.Text = "APDU length:";
            // 
            // tCheckBoxExpertModeUnloadDevice
            // 
            this.tCheckBoxExpertModeUnloadDevice.AutoSize = true;
            this.tCheckBoxExpertModeUnloadDevice.Checked = true;
            this.tCheckBoxExpertModeUnloadDevice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tCheckBoxExpertModeUnloadDevice.Location = new System.Drawing.Point(15, 69);
            this.tCheckBoxExpertModeUnloadDevice.Name = "tCheckBoxExpertModeUnloadDevice";
            this.tCheckBoxExpertModeUnloadDevice.Size = new System.Drawing.Size(321, 17);
            this.tCheckBoxExpertModeUnloadDevice.TabIndex = 20;
            this.tCheckBoxExpertModeUnloadDevice.Text = "Unload Device (only for mask version 0705) (default: checked)";
            this.tCheckBoxExpertModeUnloadDevice.UseVisualStyleBackColor = true;
            this.tCheckBoxExpertModeUnloadDevice.CheckedChanged += new System.EventHandler(this.tCheckBoxExpertModeUnloadDevice_CheckedChanged);
            // 
            // tGroupBoxExpertMode
            // 
            this.tGroupBoxExpertMode.Controls.Add(this.tLabelReadWriteRetriesDefault);
            this.tGroupBoxExpertMode.Controls.Add(this.tLabelReadWriteRetries);
            this.tGroupBoxExpertMode.Controls.Add(this.tNumUpDownExpertModeRetries);
            this.tGroupBoxExpertMode.Controls.Add(this.tLabelExpertModeAPDULengthDefault);
            this.tGroupBoxExpertMode.Controls.Add(this.tCheckBoxExpertModeUnloadDevice);
            this.tGroupBoxExpertMode.Controls.Add(this.tLabelExpertModeAPDULength);
            this.tGroupBoxExpertMode.Controls.Add(this.tNumUpDownExpertModeAPDULength);
            this.tGroupBoxExpertMode.Controls.Add(this.tRadioButtonExpertModeUserMemoryWrite);
            this.tGroupBoxExpertMode.Controls.Add(this.tRadioButtonExpertModeExtendedMemoryWrite);
            this.tGroupBoxExpertMode.Enabled = false;
            this.tGroupBoxExpertMode.Location = new System.Drawing.Point(6, 42);
            this.tGroupBoxExpertMode.Name = "tGroupBoxExpertMode";
            this.tGroupBoxExpertMode.Size = new System.Drawing.Size(501, 92);
            this.tGroupBoxExpertMode.TabIndex = 21;
            this.tGroupBoxExpertMode.TabStop = false;
            this.tGroupBoxExpertMode.Text = "Expert Options";
            // 
            // tLabelReadWriteRetriesDefault
            // 
            this.tLabelReadWriteRetriesDefault.AutoSize = true;
            this.tLabelReadWriteRetriesDefault.Location = new System.Drawing.Point(344, 73);
            this.tLabelReadWriteRetriesDefault.Name = "tLabelReadWriteRetriesDefault";
            this.tLabelReadWriteRetriesDefault.Size = new System.Drawing.Size(57, 13);
            this.tLabelReadWriteRetriesDefault.TabIndex = 24;
            this.tLabelReadWriteRetriesDefault.Text = "(default: 3)";
            // 
            // tLabelReadWriteRetries
            // 
            this.tLabelReadWriteRetries.AutoSize = true;
            this.tLabelReadWriteRetries.Location = new System.Drawing.Point(344, 56);
            this.tLabelReadWriteRetries.Name = "tLabelReadWriteRetries";
            this.tLabelReadWriteRetries.Size = new System.Drawing.Size(102, 13);
            this.tLabelReadWriteRetries.TabIndex = 23;
            this.tLabelReadWriteRetries.Text = "Read/Write Retries:";
            // 
            // tNumUpDownExpertModeRetries
            // 
            this.tNumUpDownExpertModeRetries.Location = new System.Drawing.Point(452, 56);
            this.tNumUpDownExpertModeRetries.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.tNumUpDownExpertModeRetries.Name = "tNumUpDownExpertModeRetries";
            this.tNumUpDownExpertModeRetries.Size = new System.Drawing.Size(43, 20);
            this.tNumUpDownExpertModeRetries.TabIndex = 22;
            this.tNumUpDownExpertModeRetries.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.tNumUpDownExpertModeRetries.ValueChanged += new System.EventHandler(this.tNumUpDownExpertModeRetries_ValueChanged);
            // 
            // tLabelExpertModeAPDULengthDefault
            // 
            this.tLabelExpertModeAPDULengthDefault.AutoSize = true;
            this.tLabelExpertModeAPDULengthDefault.Location = new System.Drawing.Point(374, 29);
            this.tLabelExpertModeAPDULengthDefault.Name = "tLabelExpertModeAPDULengthDefault";
            this.tLabelExpertModeAPDULengthDefault.Size = new System.Drawing.Size(63, 13);
            this.tLabelExpertModeAPDULengthDefault.TabIndex = 21;
            this.tLabelExpertModeAPDULengthDefault.Text = "(default: 55)";
            // 
            // tTabControlModeSwitch
            // 
            this.tTabControlModeSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tTabControlModeSwitch.Controls.Add(this.tTabPageManualMode);
            this.tTabControlModeSwitch.Controls.Add(this.tTabPageAutomaticMode);
            this.tTabControlModeSwitch.Location = new System.Drawing.Point(12, 175);
            this.tTabControlModeSwitch.Name = "tTabControlModeSwitch";
            this.tTabControlModeSwitch.SelectedIndex = 0;
            this.tTabControlModeSwitch.Size = new System.Drawing.Size(1062, 540);
            this.tTabControlModeSwitch.TabIndex = 0;
            // 
            // tTabPageManualMode
            // 
            this.tTabPageManualMode.Controls.Add(this.tPanelManualModeMainGUI);
            this.tTabPageManualMode.Controls.Add(this.tCheckBoxManualModeShowExpertSettings);
            this.tTabPageManualMode.Controls.Add(this.tGroupBoxExpertContainer);
            this.tTabPageManualMode.Controls.Add(this.tLabelIndividualAddress);
            this.tTabPageManualMode.Controls.Add(this.tNumUpDownManualModeAddress1);
            this.tTabPageManualMode.Controls.Add(this.tNumUpDownManualModeAddress2);
            this.tTabPageManualMode.Controls.Add(this.tNumUpDownManualModeAddress3);
            this.tTabPageManualMode.Controls.Add(this.tDot1);
            this.tTabPageManualMode.Controls.Add(this.tDot2);
            this.tTabPageManualMode.Location = new System.Drawing.Point(4, 22);
            this.tTabPageManualMode.Name = "tTabPageManualMode";
            this.tTabPageManualMode.Padding = new System.Windows.Forms.Padding(3);
            this.tTabPageManualMode.Size = new System.Drawing.Size(1054, 514);
            this.tTabPageManualMode.TabIndex = 1;
            this.tTabPageManualMode.Text = "Manual Mode";
            this.tTabPageManualMode.UseVisualStyleBackColor = true;
            this.tTabPageManualMode.Enter += new System.EventHandler(this.tTabPageManualMode_Enter);
            // 
            // tPanelManualModeMainGUI
            // 
            this.tPanelManualModeMainGUI.Controls.Add(this.tLabelManualModeUpdatepath);
            this.tPanelManualModeMainGUI.Controls.Add(this.tButtonManualModeAbort);
            this.tPanelManualModeMainGUI.Controls.Add(this.tButtonManualModeTransmit);
            this.tPanelManualModeMainGUI.Controls.Add(this.tGroupBoxManualModeNotes);
            this.tPanelManualModeMainGUI.Controls.Add(this.tGroupBoxManualModeStatusInformation);
            this.tPanelManualModeMainGUI.Controls.Add(this.tButtonManualModeUpdateFile);
            this.tPanelManualModeMainGUI.Controls.Add(this.tProgressBarManualMode);
            this.tPanelManualModeMainGUI.Location = new System.Drawing.Point(9, 198);
            this.tPanelManualModeMainGUI.Name = "tPanelManualModeMainGUI";
            this.tPanelManualModeMainGUI.Size = new System.Drawing.Size(1039, 310);
            this.tPanelManualModeMainGUI.TabIndex = 33;
            // 
            // tGroupBoxManualModeNotes
            // 
            this.tGroupBoxManualModeNotes.Controls.Add(this.tLabelManualModeNote2);
            this.tGroupBoxManualModeNotes.Location = new System.Drawing.Point(4, 222);
            this.tGroupBoxManualModeNotes.Name = "tGroupBoxManualModeNotes";
            this.tGroupBoxManualModeNotes.Size = new System.Drawing.Size(1035, 80);
            this.tGroupBoxManualModeNotes.TabIndex = 31;
            this.tGroupBoxManualModeNotes.TabStop = false;
            this.tGroupBoxManualModeNotes.Text = "General notes";
            // 
            // tLabelManualModeNote2
            // 
            this.tLabelManualModeNote2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tLabelManualModeNote2.Location = new System.Drawing.Point(6, 14);
            this.tLabelManualModeNote2.Name = "tLabelManualModeNote2";
            this.tLabelManualModeNote2.Size = new System.Drawing.Size(1023, 70);
            this.tLabelManualModeNote2.TabIndex = 28;
            this.tLabelManualModeNote2.Text = resources.GetString("tLabelManualModeNote2.Text");
            // 
            // tGroupBoxManualModeStatusInformation
            // 
            this.tGroupBoxManualModeStatusInformation.Controls.Add(this.tLabelManualModeInfo);
            this.tGroupBoxManualModeStatusInformation.Location = new System.Drawing.Point(102, 90);
            this.tGroupBoxManualModeStatusInformation.Name = "tGroupBoxManualModeStatusInformation";
            this.tGroupBoxManualModeStatusInformation.Size = new System.Drawing.Size(937, 131);
            this.tGroupBoxManualModeStatusInformation.TabIndex = 30;
            this.tGroupBoxManualModeStatusInformation.TabStop = false;
            this.tGroupBoxManualModeStatusInformation.Text = "Status";
            // 
            // tCheckBoxManualModeShowExpertSettings
            // 
            this.tCheckBoxManualModeShowExpertSettings.AutoSize = true;
            this.tCheckBoxManualModeShowExpertSettings.Location = new System.Drawing.Point(15, 40);
            this.tCheckBoxManualModeShowExpertSettings.Name = "tCheckBoxManualModeShowExpertSettings";
            this.tCheckBoxManualModeShowExpertSettings.Size = new System.Drawing.Size(155, 17);
            this.tCheckBoxManualModeShowExpertSettings.TabIndex = 32;
            this.tCheckBoxManualModeShowExpertSettings.Text = "Show Expert Mode settings";
            this.tCheckBoxManualModeShowExpertSettings.UseVisualStyleBackColor = true;
            this.tCheckBoxManualModeShowExpertSettings.CheckedChanged += new System.EventHandler(this.tCheckBoxManualModeShowExpertSettings_CheckedChanged);
            // 
            // tGroupBoxExpertContainer
            // 
            this.tGroupBoxExpertContainer.Controls.Add(this.tCheckboxActivateExpertMode);
            this.tGroupBoxExpertContainer.Controls.Add(this.tGroupBoxExpertMode);
            this.tGroupBoxExpertContainer.Location = new System.Drawing.Point(9, 58);
            this.tGroupBoxExpertContainer.Name = "tGroupBoxExpertContainer";
            this.tGroupBoxExpertContainer.Size = new System.Drawing.Size(1039, 140);
            this.tGroupBoxExpertContainer.TabIndex = 23;
            this.tGroupBoxExpertContainer.TabStop = false;
            this.tGroupBoxExpertContainer.Text = "Expert Mode";
            this.tGroupBoxExpertContainer.Visible = false;
            // 
            // tTabPageAutomaticMode
            // 
            this.tTabPageAutomaticMode.Controls.Add(this.tLabelChangelog);
            this.tTabPageAutomaticMode.Controls.Add(this.tButtonRefreshLoadStates);
            this.tTabPageAutomaticMode.Controls.Add(this.tButtonRefreshDeviceVersions);
            this.tTabPageAutomaticMode.Controls.Add(this.tNumUpDownAutomaticModeAddress3RestrictTo);
            this.tTabPageAutomaticMode.Controls.Add(this.tNumUpDownAutomaticModeAddress3RestrictFrom);
            this.tTabPageAutomaticMode.Controls.Add(this.tRichTextBoxChangelog);
            this.tTabPageAutomaticMode.Controls.Add(this.tComboBoxChangelogs);
            this.tTabPageAutomaticMode.Controls.Add(this.tButtonAutomaticModeAbortUpdade);
            this.tTabPageAutomaticMode.Controls.Add(this.tButtonAbortScan);
            this.tTabPageAutomaticMode.Controls.Add(this.tButtonRemoveLine);
            this.tTabPageAutomaticMode.Controls.Add(this.tButtonAddLine);
            this.tTabPageAutomaticMode.Controls.Add(this.tListBoxLines);
            this.tTabPageAutomaticMode.Controls.Add(this.tButtonUpdateSelectedDevices);
            this.tTabPageAutomaticMode.Controls.Add(this.tNumUpDownAutomaticModeAddress2);
            this.tTabPageAutomaticMode.Controls.Add(this.tNumUpDownAutomaticModeAddress1);
            this.tTabPageAutomaticMode.Controls.Add(this.tDataGridView);
            this.tTabPageAutomaticMode.Controls.Add(this.tToolStripAutomaticMode);
            this.tTabPageAutomaticMode.Controls.Add(this.tButtonScanLine);
            this.tTabPageAutomaticMode.Controls.Add(this.tDotAutomaticMode);
            this.tTabPageAutomaticMode.Controls.Add(this.tDashAutomaticMode);
            this.tTabPageAutomaticMode.Location = new System.Drawing.Point(4, 22);
            this.tTabPageAutomaticMode.Name = "tTabPageAutomaticMode";
            this.tTabPageAutomaticMode.Padding = new System.Windows.Forms.Padding(3);
            this.tTabPageAutomaticMode.Size = new System.Drawing.Size(1054, 514);
            this.tTabPageAutomaticMode.TabIndex = 0;
            this.tTabPageAutomaticMode.Text = "Automatic Mode";
            this.tTabPageAutomaticMode.UseVisualStyleBackColor = true;
            this.tTabPageAutomaticMode.Enter += new System.EventHandler(this.tTabPageAutomaticMode_Enter);
            // 
            // tLabelChangelog
            // 
            this.tLabelChangelog.AutoSize = true;
            this.tLabelChangelog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tLabelChangelog.Location = new System.Drawing.Point(16, 135);
            this.tLabelChangelog.Name = "tLabelChangelog";
            this.tLabelChangelog.Size = new System.Drawing.Size(86, 13);
            this.tLabelChangelog.TabIndex = 42;
            this.tLabelChangelog.Text = "View changelog:";
            // 
            // tButtonRefreshLoadStates
            // 
            this.tButtonRefreshLoadStates.Enabled = false;
            this.tButtonRefreshLoadStates.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tButtonRefreshLoadStates.Location = new System.Drawing.Point(397, 454);
            this.tButtonRefreshLoadStates.Name = "tButtonRefreshLoadStates";
            this.tButtonRefreshLoadStates.Size = new System.Drawing.Size(90, 32);
            this.tButtonRefreshLoadStates.TabIndex = 41;
            this.tButtonRefreshLoadStates.Text = "Re-scan load states";
            this.tButtonRefreshLoadStates.UseVisualStyleBackColor = true;
            this.tButtonRefreshLoadStates.Click += new System.EventHandler(this.tButtonRefreshLoadStates_Click);
            // 
            // tButtonRefreshDeviceVersions
            // 
            this.tButtonRefreshDeviceVersions.Enabled = false;
            this.tButtonRefreshDeviceVersions.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tButtonRefreshDeviceVersions.Location = new System.Drawing.Point(301, 454);
            this.tButtonRefreshDeviceVersions.Name = "tButtonRefreshDeviceVersions";
            this.tButtonRefreshDeviceVersions.Size = new System.Drawing.Size(90, 32);
            this.tButtonRefreshDeviceVersions.TabIndex = 40;
            this.tButtonRefreshDeviceVersions.Text = "Re-scan device versions";
            this.tButtonRefreshDeviceVersions.UseVisualStyleBackColor = true;
            this.tButtonRefreshDeviceVersions.Click += new System.EventHandler(this.tButtonRefreshDeviceVersions_Click);
            // 
            // tNumUpDownAutomaticModeAddress3RestrictTo
            // 
            this.tNumUpDownAutomaticModeAddress3RestrictTo.Location = new System.Drawing.Point(56, 39);
            this.tNumUpDownAutomaticModeAddress3RestrictTo.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.tNumUpDownAutomaticModeAddress3RestrictTo.Name = "tNumUpDownAutomaticModeAddress3RestrictTo";
            this.tNumUpDownAutomaticModeAddress3RestrictTo.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownAutomaticModeAddress3RestrictTo.TabIndex = 4;
            this.tNumUpDownAutomaticModeAddress3RestrictTo.Value = new decimal(new int[] { 255, 0, 0, 0 });
            this.tNumUpDownAutomaticModeAddress3RestrictTo.Enter += new System.EventHandler(this.tNumUpDownAutomaticModeAddress3RestrictTo_Enter);
            // 
            // tNumUpDownAutomaticModeAddress3RestrictFrom
            // 
            this.tNumUpDownAutomaticModeAddress3RestrictFrom.Location = new System.Drawing.Point(6, 39);
            this.tNumUpDownAutomaticModeAddress3RestrictFrom.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.tNumUpDownAutomaticModeAddress3RestrictFrom.Name = "tNumUpDownAutomaticModeAddress3RestrictFrom";
            this.tNumUpDownAutomaticModeAddress3RestrictFrom.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownAutomaticModeAddress3RestrictFrom.TabIndex = 3;
            this.tNumUpDownAutomaticModeAddress3RestrictFrom.Enter += new System.EventHandler(this.tNumUpDownAutomaticModeAddress3RestrictFrom_Enter);
            // 
            // tRichTextBoxChangelog
            // 
            this.tRichTextBoxChangelog.Location = new System.Drawing.Point(294, 6);
            this.tRichTextBoxChangelog.Name = "tRichTextBoxChangelog";
            this.tRichTextBoxChangelog.ReadOnly = true;
            this.tRichTextBoxChangelog.Size = new System.Drawing.Size(754, 147);
            this.tRichTextBoxChangelog.TabIndex = 35;
            this.tRichTextBoxChangelog.Text = "";
            // 
            // tComboBoxChangelogs
            // 
            this.tComboBoxChangelogs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tComboBoxChangelogs.FormattingEnabled = true;
            this.tComboBoxChangelogs.Location = new System.Drawing.Point(103, 132);
            this.tComboBoxChangelogs.MaxDropDownItems = 30;
            this.tComboBoxChangelogs.Name = "tComboBoxChangelogs";
            this.tComboBoxChangelogs.Size = new System.Drawing.Size(185, 21);
            this.tComboBoxChangelogs.TabIndex = 34;
            this.tComboBoxChangelogs.SelectedIndexChanged += new System.EventHandler(this.tComboBoxChangelogs_SelectedIndexChanged);
            // 
            // tButtonAutomaticModeAbortUpdade
            // 
            this.tButtonAutomaticModeAbortUpdade.Enabled = false;
            this.tButtonAutomaticModeAbortUpdade.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tButtonAutomaticModeAbortUpdade.Location = new System.Drawing.Point(101, 454);
            this.tButtonAutomaticModeAbortUpdade.Name = "tButtonAutomaticModeAbortUpdade";
            this.tButtonAutomaticModeAbortUpdade.Size = new System.Drawing.Size(90, 32);
            this.tButtonAutomaticModeAbortUpdade.TabIndex = 8;
            this.tButtonAutomaticModeAbortUpdade.Text = "Abort update transmission";
            this.tButtonAutomaticModeAbortUpdade.UseVisualStyleBackColor = true;
            this.tButtonAutomaticModeAbortUpdade.Click += new System.EventHandler(this.tButtonAutomaticModeAbortUpdade_Click);
            // 
            // tButtonAbortScan
            // 
            this.tButtonAbortScan.Enabled = false;
            this.tButtonAbortScan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tButtonAbortScan.Location = new System.Drawing.Point(102, 94);
            this.tButtonAbortScan.Name = "tButtonAbortScan";
            this.tButtonAbortScan.Size = new System.Drawing.Size(90, 32);
            this.tButtonAbortScan.TabIndex = 6;
            this.tButtonAbortScan.Text = "Abort scan ...";
            this.tButtonAbortScan.UseVisualStyleBackColor = true;
            this.tButtonAbortScan.Click += new System.EventHandler(this.tButtonAbortScan_Click);
            // 
            // tButtonRemoveLine
            // 
            this.tButtonRemoveLine.Enabled = false;
            this.tButtonRemoveLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tButtonRemoveLine.Location = new System.Drawing.Point(102, 56);
            this.tButtonRemoveLine.Name = "tButtonRemoveLine";
            this.tButtonRemoveLine.Size = new System.Drawing.Size(90, 32);
            this.tButtonRemoveLine.TabIndex = 6;
            this.tButtonRemoveLine.Text = "Remove selected line(s)";
            this.tButtonRemoveLine.UseVisualStyleBackColor = true;
            this.tButtonRemoveLine.Click += new System.EventHandler(this.tButtonRemoveLine_Click);
            // 
            // tButtonAddLine
            // 
            this.tButtonAddLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tButtonAddLine.Location = new System.Drawing.Point(101, 16);
            this.tButtonAddLine.Name = "tButtonAddLine";
            this.tButtonAddLine.Size = new System.Drawing.Size(90, 32);
            this.tButtonAddLine.TabIndex = 5;
            this.tButtonAddLine.Text = "Add line";
            this.tButtonAddLine.UseVisualStyleBackColor = true;
            this.tButtonAddLine.Click += new System.EventHandler(this.tButtonAddLine_Click);
            // 
            // tListBoxLines
            // 
            this.tListBoxLines.FormattingEnabled = true;
            this.tListBoxLines.Location = new System.Drawing.Point(198, 6);
            this.tListBoxLines.Name = "tListBoxLines";
            this.tListBoxLines.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.tListBoxLines.Size = new System.Drawing.Size(90, 82);
            this.tListBoxLines.Sorted = true;
            this.tListBoxLines.TabIndex = 32;
            // 
            // tButtonUpdateSelectedDevices
            // 
            this.tButtonUpdateSelectedDevices.Enabled = false;
            this.tButtonUpdateSelectedDevices.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tButtonUpdateSelectedDevices.Location = new System.Drawing.Point(5, 454);
            this.tButtonUpdateSelectedDevices.Name = "tButtonUpdateSelectedDevices";
            this.tButtonUpdateSelectedDevices.Size = new System.Drawing.Size(90, 32);
            this.tButtonUpdateSelectedDevices.TabIndex = 7;
            this.tButtonUpdateSelectedDevices.Text = "Update selected devices";
            this.tButtonUpdateSelectedDevices.UseVisualStyleBackColor = true;
            this.tButtonUpdateSelectedDevices.Click += new System.EventHandler(this.tButtonUpdateSelectedDevices_Click);
            // 
            // tNumUpDownAutomaticModeAddress2
            // 
            this.tNumUpDownAutomaticModeAddress2.Location = new System.Drawing.Point(56, 6);
            this.tNumUpDownAutomaticModeAddress2.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownAutomaticModeAddress2.Name = "tNumUpDownAutomaticModeAddress2";
            this.tNumUpDownAutomaticModeAddress2.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownAutomaticModeAddress2.TabIndex = 2;
            this.tNumUpDownAutomaticModeAddress2.Value = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownAutomaticModeAddress2.Enter += new System.EventHandler(this.tNumUpDownAutomaticModeAddress2_Enter);
            // 
            // tNumUpDownAutomaticModeAddress1
            // 
            this.tNumUpDownAutomaticModeAddress1.Location = new System.Drawing.Point(6, 6);
            this.tNumUpDownAutomaticModeAddress1.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownAutomaticModeAddress1.Name = "tNumUpDownAutomaticModeAddress1";
            this.tNumUpDownAutomaticModeAddress1.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownAutomaticModeAddress1.TabIndex = 1;
            this.tNumUpDownAutomaticModeAddress1.Value = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownAutomaticModeAddress1.Enter += new System.EventHandler(this.tNumUpDownAutomaticModeAddress1_Enter);
            // 
            // tDataGridView
            // 
            this.tDataGridView.AllowUserToAddRows = false;
            this.tDataGridView.AllowUserToResizeRows = false;
            this.tDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tDataGridView.Location = new System.Drawing.Point(6, 159);
            this.tDataGridView.Name = "tDataGridView";
            this.tDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.tDataGridView.Size = new System.Drawing.Size(1044, 293);
            this.tDataGridView.TabIndex = 27;
            // 
            // tToolStripAutomaticMode
            // 
            this.tToolStripAutomaticMode.AutoSize = false;
            this.tToolStripAutomaticMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tToolStripProgressBarAutomaticMode,
            this.tToolStripStatusLabelAutomaticMode});
            this.tToolStripAutomaticMode.Location = new System.Drawing.Point(3, 489);
            this.tToolStripAutomaticMode.Name = "tToolStripAutomaticMode";
            this.tToolStripAutomaticMode.Size = new System.Drawing.Size(1048, 22);
            this.tToolStripAutomaticMode.SizingGrip = false;
            this.tToolStripAutomaticMode.TabIndex = 26;
            this.tToolStripAutomaticMode.Text = "statusStrip1";
            // 
            // tToolStripProgressBarAutomaticMode
            // 
            this.tToolStripProgressBarAutomaticMode.Name = "tToolStripProgressBarAutomaticMode";
            this.tToolStripProgressBarAutomaticMode.Size = new System.Drawing.Size(150, 16);
            // 
            // tToolStripStatusLabelAutomaticMode
            // 
            this.tToolStripStatusLabelAutomaticMode.Name = "tToolStripStatusLabelAutomaticMode";
            this.tToolStripStatusLabelAutomaticMode.Size = new System.Drawing.Size(204, 17);
            this.tToolStripStatusLabelAutomaticMode.Text = "tToolStripStatusLabelAutomaticMode";
            // 
            // tButtonScanLine
            // 
            this.tButtonScanLine.Enabled = false;
            this.tButtonScanLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tButtonScanLine.Location = new System.Drawing.Point(198, 94);
            this.tButtonScanLine.Name = "tButtonScanLine";
            this.tButtonScanLine.Size = new System.Drawing.Size(90, 32);
            this.tButtonScanLine.TabIndex = 5;
            this.tButtonScanLine.Text = "Scan line(s) ...";
            this.tButtonScanLine.UseVisualStyleBackColor = true;
            this.tButtonScanLine.Click += new System.EventHandler(this.tButtonScanBus_Click);
            // 
            // tDotAutomaticMode
            // 
            this.tDotAutomaticMode.AutoSize = true;
            this.tDotAutomaticMode.Location = new System.Drawing.Point(46, 9);
            this.tDotAutomaticMode.Name = "tDotAutomaticMode";
            this.tDotAutomaticMode.Size = new System.Drawing.Size(10, 13);
            this.tDotAutomaticMode.TabIndex = 24;
            this.tDotAutomaticMode.Text = ".";
            // 
            // tDashAutomaticMode
            // 
            this.tDashAutomaticMode.AutoSize = true;
            this.tDashAutomaticMode.Location = new System.Drawing.Point(46, 41);
            this.tDashAutomaticMode.Name = "tDashAutomaticMode";
            this.tDashAutomaticMode.Size = new System.Drawing.Size(10, 13);
            this.tDashAutomaticMode.TabIndex = 39;
            this.tDashAutomaticMode.Text = "-";
            // 
            // tGroupBoxSecure
            // 
            this.tGroupBoxSecure.Controls.Add(this.tLabelSecurePathAdvice);
            this.tGroupBoxSecure.Controls.Add(this.tNumUpDownSecureTunnelAddress1);
            this.tGroupBoxSecure.Controls.Add(this.tTextBoxSecurePassword);
            this.tGroupBoxSecure.Controls.Add(this.tNumUpDownSecureTunnelAddress2);
            this.tGroupBoxSecure.Controls.Add(this.tLabelSecurePassword);
            this.tGroupBoxSecure.Controls.Add(this.tLabelSecureTunnelAddress);
            this.tGroupBoxSecure.Controls.Add(this.tNumUpDownSecureTunnelAddress3);
            this.tGroupBoxSecure.Controls.Add(this.tDotSecureTunnel1);
            this.tGroupBoxSecure.Controls.Add(this.tDotSecureTunnel2);
            this.tGroupBoxSecure.Controls.Add(this.tLabelKnxkeysPath);
            this.tGroupBoxSecure.Controls.Add(this.tCheckboxSecure);
            this.tGroupBoxSecure.Controls.Add(this.tButtonKnxkeysFile);
            this.tGroupBoxSecure.Location = new System.Drawing.Point(12, 30);
            this.tGroupBoxSecure.Name = "tGroupBoxSecure";
            this.tGroupBoxSecure.Size = new System.Drawing.Size(856, 140);
            this.tGroupBoxSecure.TabIndex = 22;
            this.tGroupBoxSecure.TabStop = false;
            this.tGroupBoxSecure.Text = "KNX IP/TP Secure";
            this.tGroupBoxSecure.Visible = false;
            // 
            // tLabelSecurePathAdvice
            // 
            this.tLabelSecurePathAdvice.AutoSize = true;
            this.tLabelSecurePathAdvice.Location = new System.Drawing.Point(5, 51);
            this.tLabelSecurePathAdvice.Name = "tLabelSecurePathAdvice";
            this.tLabelSecurePathAdvice.Size = new System.Drawing.Size(113, 13);
            this.tLabelSecurePathAdvice.TabIndex = 37;
            this.tLabelSecurePathAdvice.Text = "(1) Select knxkeys file:";
            // 
            // tNumUpDownSecureTunnelAddress1
            // 
            this.tNumUpDownSecureTunnelAddress1.Enabled = false;
            this.tNumUpDownSecureTunnelAddress1.Location = new System.Drawing.Point(124, 110);
            this.tNumUpDownSecureTunnelAddress1.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownSecureTunnelAddress1.Name = "tNumUpDownSecureTunnelAddress1";
            this.tNumUpDownSecureTunnelAddress1.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownSecureTunnelAddress1.TabIndex = 32;
            this.tNumUpDownSecureTunnelAddress1.Value = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownSecureTunnelAddress1.Enter += new System.EventHandler(this.tNumUpDownSecureTunnelAddress1_Enter);
            // 
            // tTextBoxSecurePassword
            // 
            this.tTextBoxSecurePassword.Enabled = false;
            this.tTextBoxSecurePassword.Location = new System.Drawing.Point(125, 79);
            this.tTextBoxSecurePassword.Name = "tTextBoxSecurePassword";
            this.tTextBoxSecurePassword.PasswordChar = '*';
            this.tTextBoxSecurePassword.Size = new System.Drawing.Size(89, 20);
            this.tTextBoxSecurePassword.TabIndex = 25;
            this.tTextBoxSecurePassword.UseSystemPasswordChar = true;
            this.tTextBoxSecurePassword.TextChanged += new System.EventHandler(this.tTextBoxManualModeSecurePassword_TextChanged);
            // 
            // tNumUpDownSecureTunnelAddress2
            // 
            this.tNumUpDownSecureTunnelAddress2.Enabled = false;
            this.tNumUpDownSecureTunnelAddress2.Location = new System.Drawing.Point(185, 110);
            this.tNumUpDownSecureTunnelAddress2.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownSecureTunnelAddress2.Name = "tNumUpDownSecureTunnelAddress2";
            this.tNumUpDownSecureTunnelAddress2.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownSecureTunnelAddress2.TabIndex = 33;
            this.tNumUpDownSecureTunnelAddress2.Value = new decimal(new int[] { 15, 0, 0, 0 });
            this.tNumUpDownSecureTunnelAddress2.Enter += new System.EventHandler(this.tNumUpDownSecureTunnelAddress2_Enter);
            // 
            // tLabelSecurePassword
            // 
            this.tLabelSecurePassword.AutoSize = true;
            this.tLabelSecurePassword.Location = new System.Drawing.Point(5, 83);
            this.tLabelSecurePassword.Name = "tLabelSecurePassword";
            this.tLabelSecurePassword.Size = new System.Drawing.Size(108, 13);
            this.tLabelSecurePassword.TabIndex = 26;
            this.tLabelSecurePassword.Text = "(2) Keyring password:";
            // 
            // tLabelSecureTunnelAddress
            // 
            this.tLabelSecureTunnelAddress.AutoSize = true;
            this.tLabelSecureTunnelAddress.Location = new System.Drawing.Point(5, 114);
            this.tLabelSecureTunnelAddress.Name = "tLabelSecureTunnelAddress";
            this.tLabelSecureTunnelAddress.Size = new System.Drawing.Size(98, 13);
            this.tLabelSecureTunnelAddress.TabIndex = 27;
            this.tLabelSecureTunnelAddress.Text = "(3) Tunnel address:";
            // 
            // tNumUpDownSecureTunnelAddress3
            // 
            this.tNumUpDownSecureTunnelAddress3.Enabled = false;
            this.tNumUpDownSecureTunnelAddress3.Location = new System.Drawing.Point(246, 110);
            this.tNumUpDownSecureTunnelAddress3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.tNumUpDownSecureTunnelAddress3.Name = "tNumUpDownSecureTunnelAddress3";
            this.tNumUpDownSecureTunnelAddress3.Size = new System.Drawing.Size(39, 20);
            this.tNumUpDownSecureTunnelAddress3.TabIndex = 34;
            this.tNumUpDownSecureTunnelAddress3.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.tNumUpDownSecureTunnelAddress3.Enter += new System.EventHandler(this.tNumUpDownSecureTunnelAddress3_Enter);
            // 
            // tDotSecureTunnel1
            // 
            this.tDotSecureTunnel1.AutoSize = true;
            this.tDotSecureTunnel1.Location = new System.Drawing.Point(169, 112);
            this.tDotSecureTunnel1.Name = "tDotSecureTunnel1";
            this.tDotSecureTunnel1.Size = new System.Drawing.Size(10, 13);
            this.tDotSecureTunnel1.TabIndex = 35;
            this.tDotSecureTunnel1.Text = ".";
            // 
            // tDotSecureTunnel2
            // 
            this.tDotSecureTunnel2.AutoSize = true;
            this.tDotSecureTunnel2.Location = new System.Drawing.Point(230, 112);
            this.tDotSecureTunnel2.Name = "tDotSecureTunnel2";
            this.tDotSecureTunnel2.Size = new System.Drawing.Size(10, 13);
            this.tDotSecureTunnel2.TabIndex = 36;
            this.tDotSecureTunnel2.Text = ".";
            // 
            // tLabelKnxkeysPath
            // 
            this.tLabelKnxkeysPath.AutoEllipsis = true;
            this.tLabelKnxkeysPath.Location = new System.Drawing.Point(219, 47);
            this.tLabelKnxkeysPath.Name = "tLabelKnxkeysPath";
            this.tLabelKnxkeysPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tLabelKnxkeysPath.Size = new System.Drawing.Size(631, 20);
            this.tLabelKnxkeysPath.TabIndex = 24;
            this.tLabelKnxkeysPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tCheckboxSecure
            // 
            this.tCheckboxSecure.AutoSize = true;
            this.tCheckboxSecure.Location = new System.Drawing.Point(6, 19);
            this.tCheckboxSecure.Name = "tCheckboxSecure";
            this.tCheckboxSecure.Size = new System.Drawing.Size(260, 17);
            this.tCheckboxSecure.TabIndex = 23;
            this.tCheckboxSecure.Text = "Interface and/or target device(s) in secure mode?";
            this.tCheckboxSecure.UseVisualStyleBackColor = true;
            this.tCheckboxSecure.CheckedChanged += new System.EventHandler(this.tCheckboxSecure_CheckedChanged);
            // 
            // tButtonKnxkeysFile
            // 
            this.tButtonKnxkeysFile.Enabled = false;
            this.tButtonKnxkeysFile.Location = new System.Drawing.Point(124, 41);
            this.tButtonKnxkeysFile.Name = "tButtonKnxkeysFile";
            this.tButtonKnxkeysFile.Size = new System.Drawing.Size(90, 32);
            this.tButtonKnxkeysFile.TabIndex = 23;
            this.tButtonKnxkeysFile.Text = "knxkeys file ...";
            this.tButtonKnxkeysFile.UseVisualStyleBackColor = true;
            this.tButtonKnxkeysFile.Click += new System.EventHandler(this.tButtonManualModeKnxkeysFile_Click);
            // 
            // tCheckBoxShowSecureSettings
            // 
            this.tCheckBoxShowSecureSettings.AutoSize = true;
            this.tCheckBoxShowSecureSettings.Location = new System.Drawing.Point(18, 10);
            this.tCheckBoxShowSecureSettings.Name = "tCheckBoxShowSecureSettings";
            this.tCheckBoxShowSecureSettings.Size = new System.Drawing.Size(186, 17);
            this.tCheckBoxShowSecureSettings.TabIndex = 30;
            this.tCheckBoxShowSecureSettings.Text = "Show KNX IP/TP Secure settings";
            this.tCheckBoxShowSecureSettings.UseVisualStyleBackColor = true;
            this.tCheckBoxShowSecureSettings.CheckedChanged += new System.EventHandler(this.tCheckBoxShowSecureSettings_CheckedChanged);
            // 
            // CMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1084, 721);
            this.Controls.Add(this.tButtonManualModeInfo);
            this.Controls.Add(this.tButtonManualModeHelp);
            this.Controls.Add(this.tGroupBoxSecure);
            this.Controls.Add(this.tCheckBoxShowSecureSettings);
            this.Controls.Add(this.tTabControlModeSwitch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "KNX-Update";
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownManualModeAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownManualModeAddress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownManualModeAddress3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownExpertModeAPDULength)).EndInit();
            this.tGroupBoxExpertMode.ResumeLayout(false);
            this.tGroupBoxExpertMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownExpertModeRetries)).EndInit();
            this.tTabControlModeSwitch.ResumeLayout(false);
            this.tTabPageManualMode.ResumeLayout(false);
            this.tTabPageManualMode.PerformLayout();
            this.tPanelManualModeMainGUI.ResumeLayout(false);
            this.tPanelManualModeMainGUI.PerformLayout();
            this.tGroupBoxManualModeNotes.ResumeLayout(false);
            this.tGroupBoxManualModeStatusInformation.ResumeLayout(false);
            this.tGroupBoxExpertContainer.ResumeLayout(false);
            this.tGroupBoxExpertContainer.PerformLayout();
            this.tTabPageAutomaticMode.ResumeLayout(false);
            this.tTabPageAutomaticMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownAutomaticModeAddress3RestrictTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownAutomaticModeAddress3RestrictFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownAutomaticModeAddress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownAutomaticModeAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tDataGridView)).EndInit();
            this.tToolStripAutomaticMode.ResumeLayout(false);
            this.tToolStripAutomaticMode.PerformLayout();
            this.tGroupBoxSecure.ResumeLayout(false);
            this.tGroupBoxSecure.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownSecureTunnelAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownSecureTunnelAddress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tNumUpDownSecureTunnelAddress3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown tNumUpDownManualModeAddress1;
        private System.Windows.Forms.NumericUpDown tNumUpDownManualModeAddress2;
        private System.Windows.Forms.NumericUpDown tNumUpDownManualModeAddress3;
        private System.Windows.Forms.Label tLabelIndividualAddress;
        private System.Windows.Forms.Label tDot1;
        private System.Windows.Forms.Label tDot2;
        private System.Windows.Forms.Button tButtonManualModeUpdateFile;
        private System.Windows.Forms.Button tButtonManualModeTransmit;
        private System.Windows.Forms.Button tButtonManualModeAbort;
        private System.Windows.Forms.Button tButtonManualModeInfo;
        private System.Windows.Forms.Button tButtonManualModeHelp;
        private System.Windows.Forms.ProgressBar tProgressBarManualMode;
        private System.Windows.Forms.RadioButton tRadioButtonExpertModeUserMemoryWrite;
        private System.Windows.Forms.RadioButton tRadioButtonExpertModeExtendedMemoryWrite;
        private System.Windows.Forms.Label tLabelManualModeUpdatepath;
        private System.Windows.Forms.Label tLabelManualModeInfo;
        public System.Windows.Forms.Timer tTimer;
        private System.Windows.Forms.CheckBox tCheckboxActivateExpertMode;
        private System.Windows.Forms.NumericUpDown tNumUpDownExpertModeAPDULength;
        private System.Windows.Forms.Label tLabelExpertModeAPDULength;
        private System.Windows.Forms.CheckBox tCheckBoxExpertModeUnloadDevice;
        private System.Windows.Forms.GroupBox tGroupBoxExpertMode;
        private System.Windows.Forms.Label tLabelExpertModeAPDULengthDefault;
        private System.Windows.Forms.TabControl tTabControlModeSwitch;
        private System.Windows.Forms.TabPage tTabPageAutomaticMode;
        private System.Windows.Forms.TabPage tTabPageManualMode;
        private System.Windows.Forms.Button tButtonScanLine;
        private System.Windows.Forms.StatusStrip tToolStripAutomaticMode;
        private System.Windows.Forms.ToolStripProgressBar tToolStripProgressBarAutomaticMode;
        private System.Windows.Forms.ToolStripStatusLabel tToolStripStatusLabelAutomaticMode;
        private System.Windows.Forms.DataGridView tDataGridView;
        private System.Windows.Forms.NumericUpDown tNumUpDownAutomaticModeAddress1;
        private System.Windows.Forms.Label tDotAutomaticMode;
        private System.Windows.Forms.NumericUpDown tNumUpDownAutomaticModeAddress2;
        private System.Windows.Forms.Label tLabelReadWriteRetriesDefault;
        private System.Windows.Forms.Label tLabelReadWriteRetries;
        private System.Windows.Forms.NumericUpDown tNumUpDownExpertModeRetries;
        private System.Windows.Forms.Button tButtonUpdateSelectedDevices;
        private System.Windows.Forms.GroupBox tGroupBoxSecure;
        private System.Windows.Forms.CheckBox tCheckboxSecure;
        private System.Windows.Forms.Button tButtonKnxkeysFile;
        private System.Windows.Forms.GroupBox tGroupBoxExpertContainer;
        private System.Windows.Forms.TextBox tTextBoxSecurePassword;
        private System.Windows.Forms.Label tLabelSecurePassword;
        private System.Windows.Forms.Button tButtonRemoveLine;
        private System.Windows.Forms.Button tButtonAddLine;
        private System.Windows.Forms.ListBox tListBoxLines;
        private System.Windows.Forms.Button tButtonAutomaticModeAbortUpdade;
        private System.Windows.Forms.Button tButtonAbortScan;
        private System.Windows.Forms.ComboBox tComboBoxChangelogs;
        private System.Windows.Forms.RichTextBox tRichTextBoxChangelog;
        private System.Windows.Forms.Label tDashAutomaticMode;
        private System.Windows.Forms.NumericUpDown tNumUpDownAutomaticModeAddress3RestrictTo;
        private System.Windows.Forms.NumericUpDown tNumUpDownAutomaticModeAddress3RestrictFrom;
        private System.Windows.Forms.Button tButtonRefreshLoadStates;
        private System.Windows.Forms.Button tButtonRefreshDeviceVersions;
        private System.Windows.Forms.Label tLabelChangelog;
        private System.Windows.Forms.Label tLabelManualModeNote2;
        private System.Windows.Forms.GroupBox tGroupBoxManualModeNotes;
        private System.Windows.Forms.GroupBox tGroupBoxManualModeStatusInformation;
        private System.Windows.Forms.Label tLabelKnxkeysPath;
        private System.Windows.Forms.Label tLabelSecurePathAdvice;
        private System.Windows.Forms.NumericUpDown tNumUpDownSecureTunnelAddress1;
        private System.Windows.Forms.NumericUpDown tNumUpDownSecureTunnelAddress2;
        private System.Windows.Forms.Label tLabelSecureTunnelAddress;
        private System.Windows.Forms.NumericUpDown tNumUpDownSecureTunnelAddress3;
        private System.Windows.Forms.Label tDotSecureTunnel1;
        private System.Windows.Forms.Label tDotSecureTunnel2;
        private System.Windows.Forms.CheckBox tCheckBoxManualModeShowExpertSettings;
        private System.Windows.Forms.CheckBox tCheckBoxShowSecureSettings;
        private System.Windows.Forms.Panel tPanelManualModeMainGUI;
    }
}
