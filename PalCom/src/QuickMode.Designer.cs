namespace PalCom
{
    partial class QuickMode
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickMode));
            this.TransferMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.receiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendRcvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installPalClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncTimeOnDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.palClientConfigurationFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copySavedConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDefaultConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BtnTransfer = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.RecvProgress = new System.Windows.Forms.ProgressBar();
            this.ProgressLbl = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ChkRunSettings = new System.Windows.Forms.CheckBox();
            this.ChkRunNotePad = new System.Windows.Forms.CheckBox();
            this.ChkRunExcel = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ApplNotify = new System.Windows.Forms.NotifyIcon(this.components);
            this.ApplContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BtnOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewFile = new System.Windows.Forms.Label();
            this.TransferMenu.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.ApplContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // TransferMenu
            // 
            this.TransferMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.TransferMenu.Location = new System.Drawing.Point(0, 0);
            this.TransferMenu.Name = "TransferMenu";
            this.TransferMenu.Size = new System.Drawing.Size(470, 29);
            this.TransferMenu.TabIndex = 0;
            this.TransferMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logToolStripMenuItem,
            this.dataToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.advancedOptionsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(48, 25);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.clearToolStripMenuItem});
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(231, 26);
            this.logToolStripMenuItem.Text = "Log";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(135, 26);
            this.viewToolStripMenuItem.Text = "View";
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(135, 26);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // dataToolStripMenuItem
            // 
            this.dataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.receiveToolStripMenuItem,
            this.sendToolStripMenuItem,
            this.sendRcvToolStripMenuItem});
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            this.dataToolStripMenuItem.Size = new System.Drawing.Size(231, 26);
            this.dataToolStripMenuItem.Text = "Data";
            // 
            // receiveToolStripMenuItem
            // 
            this.receiveToolStripMenuItem.Checked = true;
            this.receiveToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.receiveToolStripMenuItem.Name = "receiveToolStripMenuItem";
            this.receiveToolStripMenuItem.Size = new System.Drawing.Size(208, 26);
            this.receiveToolStripMenuItem.Text = "Receive";
            this.receiveToolStripMenuItem.Click += new System.EventHandler(this.receiveToolStripMenuItem_Click);
            // 
            // sendToolStripMenuItem
            // 
            this.sendToolStripMenuItem.Name = "sendToolStripMenuItem";
            this.sendToolStripMenuItem.Size = new System.Drawing.Size(208, 26);
            this.sendToolStripMenuItem.Text = "Send ";
            this.sendToolStripMenuItem.Click += new System.EventHandler(this.sendToolStripMenuItem_Click);
            // 
            // sendRcvToolStripMenuItem
            // 
            this.sendRcvToolStripMenuItem.Name = "sendRcvToolStripMenuItem";
            this.sendRcvToolStripMenuItem.Size = new System.Drawing.Size(208, 26);
            this.sendRcvToolStripMenuItem.Text = "Send / Receive";
            this.sendRcvToolStripMenuItem.Click += new System.EventHandler(this.sendRcvToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.installPalClientToolStripMenuItem,
            this.syncTimeOnDeviceToolStripMenuItem,
            this.palClientConfigurationFilesToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(231, 26);
            this.deviceToolStripMenuItem.Text = "Device";
            // 
            // installPalClientToolStripMenuItem
            // 
            this.installPalClientToolStripMenuItem.Name = "installPalClientToolStripMenuItem";
            this.installPalClientToolStripMenuItem.Size = new System.Drawing.Size(312, 26);
            this.installPalClientToolStripMenuItem.Text = "Install Pal Program on device";
            this.installPalClientToolStripMenuItem.Click += new System.EventHandler(this.installPalClientToolStripMenuItem_Click);
            // 
            // syncTimeOnDeviceToolStripMenuItem
            // 
            this.syncTimeOnDeviceToolStripMenuItem.Name = "syncTimeOnDeviceToolStripMenuItem";
            this.syncTimeOnDeviceToolStripMenuItem.Size = new System.Drawing.Size(312, 26);
            this.syncTimeOnDeviceToolStripMenuItem.Text = "Sync time on device";
            this.syncTimeOnDeviceToolStripMenuItem.Click += new System.EventHandler(this.syncTimeOnDeviceToolStripMenuItem_Click);
            // 
            // palClientConfigurationFilesToolStripMenuItem
            // 
            this.palClientConfigurationFilesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getConfigurationToolStripMenuItem,
            this.saveConfigurationToolStripMenuItem});
            this.palClientConfigurationFilesToolStripMenuItem.Name = "palClientConfigurationFilesToolStripMenuItem";
            this.palClientConfigurationFilesToolStripMenuItem.Size = new System.Drawing.Size(312, 26);
            this.palClientConfigurationFilesToolStripMenuItem.Text = "Pal Client configuration files";
            this.palClientConfigurationFilesToolStripMenuItem.Click += new System.EventHandler(this.palClientConfigurationFilesToolStripMenuItem_Click);
            // 
            // getConfigurationToolStripMenuItem
            // 
            this.getConfigurationToolStripMenuItem.Name = "getConfigurationToolStripMenuItem";
            this.getConfigurationToolStripMenuItem.Size = new System.Drawing.Size(285, 26);
            this.getConfigurationToolStripMenuItem.Text = "Save device configuration";
            this.getConfigurationToolStripMenuItem.Click += new System.EventHandler(this.getConfigurationToolStripMenuItem_Click);
            // 
            // saveConfigurationToolStripMenuItem
            // 
            this.saveConfigurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copySavedConfigurationToolStripMenuItem,
            this.copyDefaultConfigurationToolStripMenuItem});
            this.saveConfigurationToolStripMenuItem.Name = "saveConfigurationToolStripMenuItem";
            this.saveConfigurationToolStripMenuItem.Size = new System.Drawing.Size(285, 26);
            this.saveConfigurationToolStripMenuItem.Text = "Update device";
            // 
            // copySavedConfigurationToolStripMenuItem
            // 
            this.copySavedConfigurationToolStripMenuItem.Name = "copySavedConfigurationToolStripMenuItem";
            this.copySavedConfigurationToolStripMenuItem.Size = new System.Drawing.Size(252, 26);
            this.copySavedConfigurationToolStripMenuItem.Text = "Saved configuration";
            this.copySavedConfigurationToolStripMenuItem.Click += new System.EventHandler(this.copySavedConfigurationToolStripMenuItem_Click);
            // 
            // copyDefaultConfigurationToolStripMenuItem
            // 
            this.copyDefaultConfigurationToolStripMenuItem.Name = "copyDefaultConfigurationToolStripMenuItem";
            this.copyDefaultConfigurationToolStripMenuItem.Size = new System.Drawing.Size(252, 26);
            this.copyDefaultConfigurationToolStripMenuItem.Text = "Default configuration";
            this.copyDefaultConfigurationToolStripMenuItem.Click += new System.EventHandler(this.copyDefaultConfigurationToolStripMenuItem_Click);
            // 
            // advancedOptionsToolStripMenuItem
            // 
            this.advancedOptionsToolStripMenuItem.Name = "advancedOptionsToolStripMenuItem";
            this.advancedOptionsToolStripMenuItem.Size = new System.Drawing.Size(231, 26);
            this.advancedOptionsToolStripMenuItem.Text = "Advanced Options";
            this.advancedOptionsToolStripMenuItem.Click += new System.EventHandler(this.advancedOptionsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(231, 26);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(82, 25);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 25);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(141, 26);
            this.helpToolStripMenuItem1.Text = "Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(141, 26);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // BtnTransfer
            // 
            this.BtnTransfer.Location = new System.Drawing.Point(282, 257);
            this.BtnTransfer.Name = "BtnTransfer";
            this.BtnTransfer.Size = new System.Drawing.Size(75, 32);
            this.BtnTransfer.TabIndex = 6;
            this.BtnTransfer.Text = "Transfer";
            this.BtnTransfer.UseVisualStyleBackColor = true;
            this.BtnTransfer.Click += new System.EventHandler(this.BtnTransfer_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(383, 257);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 32);
            this.BtnCancel.TabIndex = 7;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // RecvProgress
            // 
            this.RecvProgress.Location = new System.Drawing.Point(12, 213);
            this.RecvProgress.Name = "RecvProgress";
            this.RecvProgress.Size = new System.Drawing.Size(446, 33);
            this.RecvProgress.TabIndex = 8;
            // 
            // ProgressLbl
            // 
            this.ProgressLbl.Location = new System.Drawing.Point(12, 188);
            this.ProgressLbl.Name = "ProgressLbl";
            this.ProgressLbl.Size = new System.Drawing.Size(446, 19);
            this.ProgressLbl.TabIndex = 9;
            this.ProgressLbl.Text = "Receiving Files Progress";
            this.ProgressLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ChkRunSettings);
            this.groupBox1.Controls.Add(this.ChkRunNotePad);
            this.groupBox1.Controls.Add(this.ChkRunExcel);
            this.groupBox1.Location = new System.Drawing.Point(12, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(446, 104);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Run after transfer is complete";
            // 
            // ChkRunSettings
            // 
            this.ChkRunSettings.AutoSize = true;
            this.ChkRunSettings.Location = new System.Drawing.Point(6, 76);
            this.ChkRunSettings.Name = "ChkRunSettings";
            this.ChkRunSettings.Size = new System.Drawing.Size(185, 21);
            this.ChkRunSettings.TabIndex = 6;
            this.ChkRunSettings.Text = "Use Post Process Action";
            this.ChkRunSettings.UseVisualStyleBackColor = true;
            this.ChkRunSettings.CheckStateChanged += new System.EventHandler(this.ChkRunSettings_CheckedChanged);
            // 
            // ChkRunNotePad
            // 
            this.ChkRunNotePad.AutoSize = true;
            this.ChkRunNotePad.Location = new System.Drawing.Point(6, 49);
            this.ChkRunNotePad.Name = "ChkRunNotePad";
            this.ChkRunNotePad.Size = new System.Drawing.Size(150, 21);
            this.ChkRunNotePad.TabIndex = 5;
            this.ChkRunNotePad.Text = "Display in NotePad";
            this.ChkRunNotePad.UseVisualStyleBackColor = true;
            this.ChkRunNotePad.CheckStateChanged += new System.EventHandler(this.ChkRunNotePad_CheckedChanged);
            // 
            // ChkRunExcel
            // 
            this.ChkRunExcel.AutoSize = true;
            this.ChkRunExcel.Location = new System.Drawing.Point(6, 23);
            this.ChkRunExcel.Name = "ChkRunExcel";
            this.ChkRunExcel.Size = new System.Drawing.Size(128, 21);
            this.ChkRunExcel.TabIndex = 4;
            this.ChkRunExcel.Text = "Display in Excel";
            this.ChkRunExcel.UseVisualStyleBackColor = true;
            this.ChkRunExcel.CheckStateChanged += new System.EventHandler(this.ChkRunExcel_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(446, 19);
            this.label1.TabIndex = 11;
            this.label1.Text = "Data will be placed in this folder";
            // 
            // ApplNotify
            // 
            this.ApplNotify.ContextMenuStrip = this.ApplContext;
            this.ApplNotify.Icon = ((System.Drawing.Icon)(resources.GetObject("ApplNotify.Icon")));
            this.ApplNotify.Text = "Pal Communicator";
            // 
            // ApplContext
            // 
            this.ApplContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnOpen,
            this.viewLogToolStripMenuItem,
            this.exitToolStripMenuItem1});
            this.ApplContext.Name = "ApplContext";
            this.ApplContext.Size = new System.Drawing.Size(276, 82);
            // 
            // BtnOpen
            // 
            this.BtnOpen.Name = "BtnOpen";
            this.BtnOpen.Size = new System.Drawing.Size(275, 26);
            this.BtnOpen.Text = "Open Pal Communicator";
            this.BtnOpen.Click += new System.EventHandler(this.BtnOpen_Click);
            // 
            // viewLogToolStripMenuItem
            // 
            this.viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
            this.viewLogToolStripMenuItem.Size = new System.Drawing.Size(275, 26);
            this.viewLogToolStripMenuItem.Text = "View Log";
            this.viewLogToolStripMenuItem.Click += new System.EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(275, 26);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewFile
            // 
            this.viewFile.Location = new System.Drawing.Point(9, 167);
            this.viewFile.Name = "viewFile";
            this.viewFile.Size = new System.Drawing.Size(446, 19);
            this.viewFile.TabIndex = 12;
            // 
            // QuickMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(470, 292);
            this.Controls.Add(this.viewFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ProgressLbl);
            this.Controls.Add(this.RecvProgress);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnTransfer);
            this.Controls.Add(this.TransferMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.TransferMenu;
            this.MaximizeBox = false;
            this.Name = "QuickMode";
            this.Text = " ";
            this.Load += new System.EventHandler(this.QuickStart_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuickStart_FormClosing);
            this.Resize += new System.EventHandler(this.QuickStart_Resize);
            this.TransferMenu.ResumeLayout(false);
            this.TransferMenu.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ApplContext.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip TransferMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem receiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advancedOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        private System.Windows.Forms.Button BtnTransfer;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.ProgressBar RecvProgress;
        private System.Windows.Forms.ToolStripMenuItem sendRcvToolStripMenuItem;
        private System.Windows.Forms.Label ProgressLbl;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ChkRunSettings;
        private System.Windows.Forms.CheckBox ChkRunNotePad;
        private System.Windows.Forms.CheckBox ChkRunExcel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip ApplContext;
        private System.Windows.Forms.ToolStripMenuItem BtnOpen;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon ApplNotify;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.Label viewFile;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installPalClientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncTimeOnDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem palClientConfigurationFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copySavedConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyDefaultConfigurationToolStripMenuItem;
    }
}
