namespace PalCom
{
    partial class PalCom
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PalCom));
            this.LocalTree = new System.Windows.Forms.TreeView();
            this.IconList = new System.Windows.Forms.ImageList(this.components);
            this.DeviceTree = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.DeviceStartDir = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SelectedInfo = new System.Windows.Forms.TextBox();
            this.StatusLbl = new System.Windows.Forms.Label();
            this.MenuTaskBar = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConfigMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InstallMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeviceInfo = new System.Windows.Forms.TextBox();
            this.BtnGo = new System.Windows.Forms.Button();
            this.BtnDevGo = new System.Windows.Forms.Button();
            this.BtnUpdate = new System.Windows.Forms.Button();
            this.ProgressRcv = new System.Windows.Forms.ProgressBar();
            this.BtnSendFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnGetFile = new System.Windows.Forms.ToolStripButton();
            this.ToolBarDevice = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnView = new System.Windows.Forms.ToolStripDropDownButton();
            this.ExcelView = new System.Windows.Forms.ToolStripMenuItem();
            this.NotepadView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.receiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendReceiveFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCurrentDeviceSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateCurrentDeviceSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromPreviouslySavedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installPalProgramOnDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncTimeOnDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ProcessNotification = new System.Windows.Forms.NotifyIcon(this.components);
            this.NotifyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BtnOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuTaskBar.SuspendLayout();
            this.ToolBarDevice.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.NotifyMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // LocalTree
            // 
            this.LocalTree.HideSelection = false;
            this.LocalTree.ImageIndex = 0;
            this.LocalTree.ImageList = this.IconList;
            this.LocalTree.Location = new System.Drawing.Point(18, 152);
            this.LocalTree.Name = "LocalTree";
            this.LocalTree.SelectedImageIndex = 0;
            this.LocalTree.Size = new System.Drawing.Size(357, 432);
            this.LocalTree.TabIndex = 0;
            this.LocalTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.LocalTree_AfterSelect);
            // 
            // IconList
            // 
            this.IconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconList.ImageStream")));
            this.IconList.TransparentColor = System.Drawing.Color.Transparent;
            this.IconList.Images.SetKeyName(0, "icona.ico");
            this.IconList.Images.SetKeyName(1, "FOLDER04.ICO");
            this.IconList.Images.SetKeyName(2, "ico1003.ico");
            // 
            // DeviceTree
            // 
            this.DeviceTree.HideSelection = false;
            this.DeviceTree.ImageIndex = 0;
            this.DeviceTree.ImageList = this.IconList;
            this.DeviceTree.LabelEdit = true;
            this.DeviceTree.Location = new System.Drawing.Point(564, 154);
            this.DeviceTree.Name = "DeviceTree";
            this.DeviceTree.SelectedImageIndex = 0;
            this.DeviceTree.Size = new System.Drawing.Size(357, 432);
            this.DeviceTree.TabIndex = 1;
            this.DeviceTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.DeviceTree_AfterCollapse);
            this.DeviceTree.DoubleClick += new System.EventHandler(this.DeviceTree_DoubleClick);
            this.DeviceTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DeviceTree_AfterSelect);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(559, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 25);
            this.label1.TabIndex = 2;
            this.label1.Text = "Velrara device directory";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(379, 27);
            this.label2.TabIndex = 3;
            this.label2.Text = "PC file directory";
            // 
            // DeviceStartDir
            // 
            this.DeviceStartDir.AcceptsReturn = true;
            this.DeviceStartDir.Location = new System.Drawing.Point(663, 121);
            this.DeviceStartDir.Name = "DeviceStartDir";
            this.DeviceStartDir.Size = new System.Drawing.Size(208, 22);
            this.DeviceStartDir.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(563, 124);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 17);
            this.label3.TabIndex = 9;
            this.label3.Text = "Directory/File";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 121);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 17);
            this.label4.TabIndex = 11;
            this.label4.Text = "Directory/File";
            // 
            // SelectedInfo
            // 
            this.SelectedInfo.AcceptsReturn = true;
            this.SelectedInfo.Location = new System.Drawing.Point(109, 121);
            this.SelectedInfo.Name = "SelectedInfo";
            this.SelectedInfo.Size = new System.Drawing.Size(218, 22);
            this.SelectedInfo.TabIndex = 10;
            // 
            // StatusLbl
            // 
            this.StatusLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusLbl.ForeColor = System.Drawing.Color.Black;
            this.StatusLbl.Location = new System.Drawing.Point(14, 589);
            this.StatusLbl.Name = "StatusLbl";
            this.StatusLbl.Size = new System.Drawing.Size(907, 36);
            this.StatusLbl.TabIndex = 12;
            this.StatusLbl.Text = " ";
            this.StatusLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MenuTaskBar
            // 
            this.MenuTaskBar.Dock = System.Windows.Forms.DockStyle.None;
            this.MenuTaskBar.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.MenuTaskBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.ConfigMenuItem,
            this.InstallMenuItem,
            this.syncTimeToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.MenuTaskBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.MenuTaskBar.Location = new System.Drawing.Point(0, 28);
            this.MenuTaskBar.Name = "MenuTaskBar";
            this.MenuTaskBar.ShowItemToolTips = true;
            this.MenuTaskBar.Size = new System.Drawing.Size(240, 40);
            this.MenuTaskBar.Stretch = false;
            this.MenuTaskBar.TabIndex = 13;
            this.MenuTaskBar.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShowShortcutKeys = false;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(44, 36);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.ToolTipText = "Save a devices configurations";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveDeviceConfigurationsToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.updateToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.updateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("updateToolStripMenuItem.Image")));
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShowShortcutKeys = false;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(44, 36);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.ToolTipText = "Update a device with a saved configuration";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateDeviceWithConfigurationsToolStripMenuItem_Click);
            // 
            // ConfigMenuItem
            // 
            this.ConfigMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ConfigMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ConfigMenuItem.Image")));
            this.ConfigMenuItem.Name = "ConfigMenuItem";
            this.ConfigMenuItem.ShowShortcutKeys = false;
            this.ConfigMenuItem.Size = new System.Drawing.Size(44, 36);
            this.ConfigMenuItem.Text = "Settings";
            this.ConfigMenuItem.ToolTipText = "Configure Pal Communicator";
            this.ConfigMenuItem.Click += new System.EventHandler(this.SettingsMenuItem_Click);
            // 
            // InstallMenuItem
            // 
            this.InstallMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.InstallMenuItem.Enabled = false;
            this.InstallMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("InstallMenuItem.Image")));
            this.InstallMenuItem.Name = "InstallMenuItem";
            this.InstallMenuItem.ShowShortcutKeys = false;
            this.InstallMenuItem.Size = new System.Drawing.Size(44, 36);
            this.InstallMenuItem.Text = "Install Pal";
            this.InstallMenuItem.ToolTipText = "Install Pal";
            this.InstallMenuItem.Click += new System.EventHandler(this.InstallMenuItem_Click);
            // 
            // syncTimeToolStripMenuItem
            // 
            this.syncTimeToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.syncTimeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("syncTimeToolStripMenuItem.Image")));
            this.syncTimeToolStripMenuItem.Name = "syncTimeToolStripMenuItem";
            this.syncTimeToolStripMenuItem.ShowShortcutKeys = false;
            this.syncTimeToolStripMenuItem.Size = new System.Drawing.Size(44, 36);
            this.syncTimeToolStripMenuItem.Text = "Sync Time";
            this.syncTimeToolStripMenuItem.ToolTipText = "Start Clock Sync ";
            this.syncTimeToolStripMenuItem.Click += new System.EventHandler(this.syncTimeToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.aboutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.ShowShortcutKeys = false;
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(12, 36);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // DeviceInfo
            // 
            this.DeviceInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DeviceInfo.CausesValidation = false;
            this.DeviceInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceInfo.Location = new System.Drawing.Point(18, 655);
            this.DeviceInfo.Name = "DeviceInfo";
            this.DeviceInfo.ReadOnly = true;
            this.DeviceInfo.Size = new System.Drawing.Size(903, 19);
            this.DeviceInfo.TabIndex = 15;
            this.DeviceInfo.TabStop = false;
            this.DeviceInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.DeviceInfo.WordWrap = false;
            // 
            // BtnGo
            // 
            this.BtnGo.Image = ((System.Drawing.Image)(resources.GetObject("BtnGo.Image")));
            this.BtnGo.Location = new System.Drawing.Point(339, 119);
            this.BtnGo.Name = "BtnGo";
            this.BtnGo.Size = new System.Drawing.Size(36, 27);
            this.BtnGo.TabIndex = 22;
            this.BtnGo.Text = " ";
            this.BtnGo.UseVisualStyleBackColor = true;
            this.BtnGo.Click += new System.EventHandler(this.BtnGo_Click);
            // 
            // BtnDevGo
            // 
            this.BtnDevGo.Image = ((System.Drawing.Image)(resources.GetObject("BtnDevGo.Image")));
            this.BtnDevGo.Location = new System.Drawing.Point(885, 119);
            this.BtnDevGo.Name = "BtnDevGo";
            this.BtnDevGo.Size = new System.Drawing.Size(36, 27);
            this.BtnDevGo.TabIndex = 23;
            this.BtnDevGo.Text = " ";
            this.BtnDevGo.UseVisualStyleBackColor = true;
            this.BtnDevGo.Click += new System.EventHandler(this.BtnDevGo_Click);
            // 
            // BtnUpdate
            // 
            this.BtnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("BtnUpdate.Image")));
            this.BtnUpdate.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BtnUpdate.Location = new System.Drawing.Point(381, 537);
            this.BtnUpdate.Name = "BtnUpdate";
            this.BtnUpdate.Size = new System.Drawing.Size(176, 49);
            this.BtnUpdate.TabIndex = 24;
            this.BtnUpdate.Text = "Update View";
            this.BtnUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnUpdate.UseVisualStyleBackColor = true;
            this.BtnUpdate.Click += new System.EventHandler(this.BtnUpdate_Click);
            // 
            // ProgressRcv
            // 
            this.ProgressRcv.Location = new System.Drawing.Point(380, 628);
            this.ProgressRcv.Name = "ProgressRcv";
            this.ProgressRcv.Size = new System.Drawing.Size(177, 23);
            this.ProgressRcv.TabIndex = 25;
            // 
            // BtnSendFile
            // 
            this.BtnSendFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnSendFile.Image = ((System.Drawing.Image)(resources.GetObject("BtnSendFile.Image")));
            this.BtnSendFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSendFile.Name = "BtnSendFile";
            this.BtnSendFile.Size = new System.Drawing.Size(59, 50);
            this.BtnSendFile.Text = " ";
            this.BtnSendFile.ToolTipText = "Send file to device";
            this.BtnSendFile.Click += new System.EventHandler(this.BtnSend_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(59, 6);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(59, 6);
            // 
            // BtnGetFile
            // 
            this.BtnGetFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtnGetFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnGetFile.Image = ((System.Drawing.Image)(resources.GetObject("BtnGetFile.Image")));
            this.BtnGetFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGetFile.Name = "BtnGetFile";
            this.BtnGetFile.Size = new System.Drawing.Size(59, 50);
            this.BtnGetFile.Text = " ";
            this.BtnGetFile.ToolTipText = "Get file from device";
            this.BtnGetFile.Click += new System.EventHandler(this.BtnRcv_Click);
            // 
            // ToolBarDevice
            // 
            this.ToolBarDevice.BackColor = System.Drawing.SystemColors.Control;
            this.ToolBarDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ToolBarDevice.CanOverflow = false;
            this.ToolBarDevice.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolBarDevice.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolBarDevice.ImageScalingSize = new System.Drawing.Size(46, 46);
            this.ToolBarDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnGetFile,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripSeparator4,
            this.BtnSendFile,
            this.toolStripSeparator3,
            this.toolStripLabel2,
            this.toolStripSeparator2,
            this.BtnView,
            this.toolStripLabel3});
            this.ToolBarDevice.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.ToolBarDevice.Location = new System.Drawing.Point(444, 154);
            this.ToolBarDevice.Name = "ToolBarDevice";
            this.ToolBarDevice.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.ToolBarDevice.Size = new System.Drawing.Size(61, 257);
            this.ToolBarDevice.TabIndex = 26;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Enabled = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(59, 21);
            this.toolStripLabel1.Text = "Device";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(59, 6);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Enabled = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(59, 21);
            this.toolStripLabel2.Text = "PC";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(59, 6);
            // 
            // BtnView
            // 
            this.BtnView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExcelView,
            this.NotepadView});
            this.BtnView.Image = ((System.Drawing.Image)(resources.GetObject("BtnView.Image")));
            this.BtnView.ImageTransparentColor = System.Drawing.SystemColors.Control;
            this.BtnView.Name = "BtnView";
            this.BtnView.Size = new System.Drawing.Size(59, 50);
            this.BtnView.Text = "View File";
            // 
            // ExcelView
            // 
            this.ExcelView.Name = "ExcelView";
            this.ExcelView.Size = new System.Drawing.Size(218, 26);
            this.ExcelView.Text = "View in Excel";
            this.ExcelView.Click += new System.EventHandler(this.ExcelView_Click);
            // 
            // NotepadView
            // 
            this.NotepadView.Name = "NotepadView";
            this.NotepadView.Size = new System.Drawing.Size(218, 26);
            this.NotepadView.Text = "View in NotePad";
            this.NotepadView.Click += new System.EventHandler(this.NotepadView_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Enabled = false;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(59, 21);
            this.toolStripLabel3.Text = "PC File";
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(932, 29);
            this.MainMenu.TabIndex = 27;
            this.MainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logToolStripMenuItem,
            this.dataToolStripMenuItem,
            this.exitToolStripMenuItem1,
            this.exitToolStripMenuItem2});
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
            this.logToolStripMenuItem.Size = new System.Drawing.Size(174, 26);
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
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.removeLogToolStripMenuItem_Click);
            // 
            // dataToolStripMenuItem
            // 
            this.dataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.receiveToolStripMenuItem,
            this.sendToolStripMenuItem,
            this.sendReceiveFilesToolStripMenuItem});
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            this.dataToolStripMenuItem.Size = new System.Drawing.Size(174, 26);
            this.dataToolStripMenuItem.Text = "Data";
            // 
            // receiveToolStripMenuItem
            // 
            this.receiveToolStripMenuItem.Name = "receiveToolStripMenuItem";
            this.receiveToolStripMenuItem.Size = new System.Drawing.Size(284, 26);
            this.receiveToolStripMenuItem.Text = "Receive files from Device";
            this.receiveToolStripMenuItem.Click += new System.EventHandler(this.receiveToolStripMenuItem_Click);
            // 
            // sendToolStripMenuItem
            // 
            this.sendToolStripMenuItem.Name = "sendToolStripMenuItem";
            this.sendToolStripMenuItem.Size = new System.Drawing.Size(284, 26);
            this.sendToolStripMenuItem.Text = "Send file from PC";
            this.sendToolStripMenuItem.Click += new System.EventHandler(this.sendToolStripMenuItem_Click);
            // 
            // sendReceiveFilesToolStripMenuItem
            // 
            this.sendReceiveFilesToolStripMenuItem.Name = "sendReceiveFilesToolStripMenuItem";
            this.sendReceiveFilesToolStripMenuItem.Size = new System.Drawing.Size(284, 26);
            this.sendReceiveFilesToolStripMenuItem.Text = "Send / Receive files";
            this.sendReceiveFilesToolStripMenuItem.Click += new System.EventHandler(this.sendReceiveFilesToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveCurrentDeviceSettingsToolStripMenuItem,
            this.updateCurrentDeviceSettingsToolStripMenuItem,
            this.installPalProgramOnDeviceToolStripMenuItem,
            this.syncTimeOnDevicesToolStripMenuItem});
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(174, 26);
            this.exitToolStripMenuItem1.Text = "Pal Device";
            // 
            // saveCurrentDeviceSettingsToolStripMenuItem
            // 
            this.saveCurrentDeviceSettingsToolStripMenuItem.Name = "saveCurrentDeviceSettingsToolStripMenuItem";
            this.saveCurrentDeviceSettingsToolStripMenuItem.Size = new System.Drawing.Size(330, 26);
            this.saveCurrentDeviceSettingsToolStripMenuItem.Text = "Save Current device settings";
            this.saveCurrentDeviceSettingsToolStripMenuItem.Click += new System.EventHandler(this.saveDeviceConfigurationsToolStripMenuItem_Click);
            // 
            // updateCurrentDeviceSettingsToolStripMenuItem
            // 
            this.updateCurrentDeviceSettingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromPreviouslySavedToolStripMenuItem,
            this.fromDefaultToolStripMenuItem});
            this.updateCurrentDeviceSettingsToolStripMenuItem.Name = "updateCurrentDeviceSettingsToolStripMenuItem";
            this.updateCurrentDeviceSettingsToolStripMenuItem.Size = new System.Drawing.Size(330, 26);
            this.updateCurrentDeviceSettingsToolStripMenuItem.Text = "Update Current Device Settings";
            // 
            // fromPreviouslySavedToolStripMenuItem
            // 
            this.fromPreviouslySavedToolStripMenuItem.Name = "fromPreviouslySavedToolStripMenuItem";
            this.fromPreviouslySavedToolStripMenuItem.Size = new System.Drawing.Size(263, 26);
            this.fromPreviouslySavedToolStripMenuItem.Text = "From previously Saved";
            this.fromPreviouslySavedToolStripMenuItem.Click += new System.EventHandler(this.fromPreviouslySavedToolStripMenuItem_Click);
            // 
            // fromDefaultToolStripMenuItem
            // 
            this.fromDefaultToolStripMenuItem.Name = "fromDefaultToolStripMenuItem";
            this.fromDefaultToolStripMenuItem.Size = new System.Drawing.Size(263, 26);
            this.fromDefaultToolStripMenuItem.Text = "From Default";
            this.fromDefaultToolStripMenuItem.Click += new System.EventHandler(this.fromDefaultToolStripMenuItem_Click);
            // 
            // installPalProgramOnDeviceToolStripMenuItem
            // 
            this.installPalProgramOnDeviceToolStripMenuItem.Name = "installPalProgramOnDeviceToolStripMenuItem";
            this.installPalProgramOnDeviceToolStripMenuItem.Size = new System.Drawing.Size(330, 26);
            this.installPalProgramOnDeviceToolStripMenuItem.Text = "Install Pal Program on device";
            this.installPalProgramOnDeviceToolStripMenuItem.Click += new System.EventHandler(this.InstallMenuItem_Click);
            // 
            // syncTimeOnDevicesToolStripMenuItem
            // 
            this.syncTimeOnDevicesToolStripMenuItem.Name = "syncTimeOnDevicesToolStripMenuItem";
            this.syncTimeOnDevicesToolStripMenuItem.Size = new System.Drawing.Size(330, 26);
            this.syncTimeOnDevicesToolStripMenuItem.Text = "Start Syncing time on devices";
            this.syncTimeOnDevicesToolStripMenuItem.Click += new System.EventHandler(this.syncTimeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem2
            // 
            this.exitToolStripMenuItem2.Name = "exitToolStripMenuItem2";
            this.exitToolStripMenuItem2.Size = new System.Drawing.Size(174, 26);
            this.exitToolStripMenuItem2.Text = "Exit";
            this.exitToolStripMenuItem2.Click += new System.EventHandler(this.exitToolStripMenuItem2_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(82, 25);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.SettingsMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.aboutToolStripMenuItem1});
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
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(141, 26);
            this.aboutToolStripMenuItem1.Text = "About";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
            // 
            // ProcessNotification
            // 
            this.ProcessNotification.ContextMenuStrip = this.NotifyMenu;
            this.ProcessNotification.Icon = ((System.Drawing.Icon)(resources.GetObject("ProcessNotification.Icon")));
            // 
            // NotifyMenu
            // 
            this.NotifyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnOpen,
            this.viewLogToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.NotifyMenu.Name = "NotifyMenu";
            this.NotifyMenu.Size = new System.Drawing.Size(276, 82);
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
            this.viewLogToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(275, 26);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem2_Click);
            // 
            // PalCom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(932, 686);
            this.Controls.Add(this.ToolBarDevice);
            this.Controls.Add(this.ProgressRcv);
            this.Controls.Add(this.BtnUpdate);
            this.Controls.Add(this.BtnDevGo);
            this.Controls.Add(this.BtnGo);
            this.Controls.Add(this.DeviceInfo);
            this.Controls.Add(this.StatusLbl);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SelectedInfo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DeviceStartDir);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LocalTree);
            this.Controls.Add(this.DeviceTree);
            this.Controls.Add(this.MenuTaskBar);
            this.Controls.Add(this.MainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuTaskBar;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "PalCom";
            this.Text = "Pal Communicator";
            this.Load += new System.EventHandler(this.PalCom_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PalCom_FormClosed);
            this.Resize += new System.EventHandler(this.PalCom_Resize);
            this.MenuTaskBar.ResumeLayout(false);
            this.MenuTaskBar.PerformLayout();
            this.ToolBarDevice.ResumeLayout(false);
            this.ToolBarDevice.PerformLayout();
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.NotifyMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView LocalTree;
        private System.Windows.Forms.TreeView DeviceTree;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label StatusLbl;
        private System.Windows.Forms.MenuStrip MenuTaskBar;
        private System.Windows.Forms.ToolStripMenuItem ConfigMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InstallMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.TextBox DeviceInfo;
        private System.Windows.Forms.Button BtnGo;
        private System.Windows.Forms.Button BtnDevGo;
        private System.Windows.Forms.Button BtnUpdate;
        public System.Windows.Forms.TextBox DeviceStartDir;
        public System.Windows.Forms.TextBox SelectedInfo;
        private System.Windows.Forms.ImageList IconList;
        private System.Windows.Forms.ToolStripMenuItem syncTimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ProgressBar ProgressRcv;
        private System.Windows.Forms.ToolStripButton BtnSendFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton BtnGetFile;
        private System.Windows.Forms.ToolStrip ToolBarDevice;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem receiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem saveCurrentDeviceSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateCurrentDeviceSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fromDefaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installPalProgramOnDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncTimeOnDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton BtnView;
        private System.Windows.Forms.ToolStripMenuItem ExcelView;
        private System.Windows.Forms.ToolStripMenuItem NotepadView;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripMenuItem sendReceiveFilesToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon ProcessNotification;
        private System.Windows.Forms.ContextMenuStrip NotifyMenu;
        private System.Windows.Forms.ToolStripMenuItem BtnOpen;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem fromPreviouslySavedToolStripMenuItem;
    }
}
