namespace PalCom
{
    partial class Config
    {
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.BtnGetDir = new System.Windows.Forms.Button();
            this.ChkDirectory = new System.Windows.Forms.CheckBox();
            this.HostRmDup = new System.Windows.Forms.CheckBox();
            this.HostCopyBackup = new System.Windows.Forms.CheckBox();
            this.GetAll = new System.Windows.Forms.CheckBox();
            this.LocDirIn = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.DeviceRmFile = new System.Windows.Forms.CheckBox();
            this.DeviceCopyBkup = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.DeviceDirIn = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.BtnSendDir = new System.Windows.Forms.Button();
            this.SendAll = new System.Windows.Forms.CheckBox();
            this.LocDirOut = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.DeviceRmDup = new System.Windows.Forms.CheckBox();
            this.DeviceCopyDup = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.DeviceDirOut = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.BtnClose = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BtnGetDir);
            this.panel1.Controls.Add(this.ChkDirectory);
            this.panel1.Controls.Add(this.HostRmDup);
            this.panel1.Controls.Add(this.HostCopyBackup);
            this.panel1.Controls.Add(this.GetAll);
            this.panel1.Controls.Add(this.LocDirIn);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(16, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(265, 181);
            this.panel1.TabIndex = 0;
            // 
            // BtnGetDir
            // 
            this.BtnGetDir.Location = new System.Drawing.Point(224, 34);
            this.BtnGetDir.Name = "BtnGetDir";
            this.BtnGetDir.Size = new System.Drawing.Size(38, 26);
            this.BtnGetDir.TabIndex = 13;
            this.BtnGetDir.Text = "...";
            this.BtnGetDir.UseVisualStyleBackColor = true;
            this.BtnGetDir.Click += new System.EventHandler(this.BtnGetDir_Click);
            // 
            // ChkDirectory
            // 
            this.ChkDirectory.AutoSize = true;
            this.ChkDirectory.Location = new System.Drawing.Point(6, 134);
            this.ChkDirectory.Name = "ChkDirectory";
            this.ChkDirectory.Size = new System.Drawing.Size(227, 21);
            this.ChkDirectory.TabIndex = 12;
            this.ChkDirectory.Text = "Use a directory for each device";
            this.ChkDirectory.UseVisualStyleBackColor = true;
            this.ChkDirectory.CheckedChanged += new System.EventHandler(this.ChkDirectory_CheckedChanged);
            // 
            // HostRmDup
            // 
            this.HostRmDup.AutoSize = true;
            this.HostRmDup.Location = new System.Drawing.Point(6, 62);
            this.HostRmDup.Name = "HostRmDup";
            this.HostRmDup.Size = new System.Drawing.Size(172, 21);
            this.HostRmDup.TabIndex = 11;
            this.HostRmDup.Text = "Remove duplicate files";
            this.HostRmDup.UseVisualStyleBackColor = true;
            this.HostRmDup.CheckedChanged += new System.EventHandler(this.HostRmDup_CheckedChanged);
            // 
            // HostCopyBackup
            // 
            this.HostCopyBackup.AutoSize = true;
            this.HostCopyBackup.Location = new System.Drawing.Point(6, 84);
            this.HostCopyBackup.Name = "HostCopyBackup";
            this.HostCopyBackup.Size = new System.Drawing.Size(157, 21);
            this.HostCopyBackup.TabIndex = 10;
            this.HostCopyBackup.Text = "Copy files to backup";
            this.HostCopyBackup.UseVisualStyleBackColor = true;
            this.HostCopyBackup.CheckedChanged += new System.EventHandler(this.HostCopyBackup_CheckedChanged);
            // 
            // GetAll
            // 
            this.GetAll.AutoSize = true;
            this.GetAll.Location = new System.Drawing.Point(6, 107);
            this.GetAll.Name = "GetAll";
            this.GetAll.Size = new System.Drawing.Size(177, 21);
            this.GetAll.TabIndex = 9;
            this.GetAll.Text = "Get all files from device";
            this.GetAll.UseVisualStyleBackColor = true;
            this.GetAll.CheckedChanged += new System.EventHandler(this.GetAll_CheckedChanged);
            // 
            // LocDirIn
            // 
            this.LocDirIn.AcceptsReturn = true;
            this.LocDirIn.AcceptsTab = true;
            this.LocDirIn.Location = new System.Drawing.Point(6, 36);
            this.LocDirIn.Name = "LocDirIn";
            this.LocDirIn.Size = new System.Drawing.Size(212, 22);
            this.LocDirIn.TabIndex = 1;
            this.LocDirIn.Leave += new System.EventHandler(this.LocDirIn_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(235, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Directory to put files from the device";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(22, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(186, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "Host File Information";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.DeviceRmFile);
            this.panel2.Controls.Add(this.DeviceCopyBkup);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.DeviceDirIn);
            this.panel2.Location = new System.Drawing.Point(376, 56);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(246, 180);
            this.panel2.TabIndex = 2;
            // 
            // DeviceRmFile
            // 
            this.DeviceRmFile.AutoSize = true;
            this.DeviceRmFile.Location = new System.Drawing.Point(6, 70);
            this.DeviceRmFile.Name = "DeviceRmFile";
            this.DeviceRmFile.Size = new System.Drawing.Size(209, 21);
            this.DeviceRmFile.TabIndex = 13;
            this.DeviceRmFile.Text = "Remove files when complete";
            this.DeviceRmFile.UseVisualStyleBackColor = true;
            this.DeviceRmFile.CheckedChanged += new System.EventHandler(this.DeviceRmFile_CheckedChanged);
            // 
            // DeviceCopyBkup
            // 
            this.DeviceCopyBkup.AutoSize = true;
            this.DeviceCopyBkup.Location = new System.Drawing.Point(6, 97);
            this.DeviceCopyBkup.Name = "DeviceCopyBkup";
            this.DeviceCopyBkup.Size = new System.Drawing.Size(157, 21);
            this.DeviceCopyBkup.TabIndex = 12;
            this.DeviceCopyBkup.Text = "Copy files to backup";
            this.DeviceCopyBkup.UseVisualStyleBackColor = true;
            this.DeviceCopyBkup.CheckedChanged += new System.EventHandler(this.DeviceCopyBkup_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(236, 17);
            this.label6.TabIndex = 3;
            this.label6.Text = "Get data from the following directory";
            // 
            // DeviceDirIn
            // 
            this.DeviceDirIn.Location = new System.Drawing.Point(3, 36);
            this.DeviceDirIn.Name = "DeviceDirIn";
            this.DeviceDirIn.ReadOnly = true;
            this.DeviceDirIn.Size = new System.Drawing.Size(240, 22);
            this.DeviceDirIn.TabIndex = 2;
            this.DeviceDirIn.TextChanged += new System.EventHandler(this.DeviceDirIn_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(368, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(253, 20);
            this.label3.TabIndex = 3;
            this.label3.Text = "Velrara Device Information";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(300, 321);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 17);
            this.label7.TabIndex = 8;
            this.label7.Text = ">>>>>>";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(300, 115);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 17);
            this.label8.TabIndex = 9;
            this.label8.Text = "<<<<<<";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.BtnSendDir);
            this.panel3.Controls.Add(this.SendAll);
            this.panel3.Controls.Add(this.LocDirOut);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Location = new System.Drawing.Point(16, 274);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(265, 139);
            this.panel3.TabIndex = 10;
            // 
            // BtnSendDir
            // 
            this.BtnSendDir.Location = new System.Drawing.Point(224, 29);
            this.BtnSendDir.Name = "BtnSendDir";
            this.BtnSendDir.Size = new System.Drawing.Size(38, 26);
            this.BtnSendDir.TabIndex = 14;
            this.BtnSendDir.Text = "...";
            this.BtnSendDir.UseVisualStyleBackColor = true;
            this.BtnSendDir.Click += new System.EventHandler(this.BtnSendDir_Click);
            // 
            // SendAll
            // 
            this.SendAll.AutoSize = true;
            this.SendAll.Location = new System.Drawing.Point(3, 69);
            this.SendAll.Name = "SendAll";
            this.SendAll.Size = new System.Drawing.Size(171, 21);
            this.SendAll.TabIndex = 11;
            this.SendAll.Text = "Send all files to device";
            this.SendAll.UseVisualStyleBackColor = true;
            this.SendAll.CheckedChanged += new System.EventHandler(this.SendAll_CheckedChanged);
            // 
            // LocDirOut
            // 
            this.LocDirOut.AcceptsReturn = true;
            this.LocDirOut.AcceptsTab = true;
            this.LocDirOut.Location = new System.Drawing.Point(5, 31);
            this.LocDirOut.Name = "LocDirOut";
            this.LocDirOut.Size = new System.Drawing.Size(213, 22);
            this.LocDirOut.TabIndex = 10;
            this.LocDirOut.Leave += new System.EventHandler(this.LocDirOut_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(227, 17);
            this.label5.TabIndex = 9;
            this.label5.Text = "Directory to get data for the device";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.DeviceRmDup);
            this.panel4.Controls.Add(this.DeviceCopyDup);
            this.panel4.Controls.Add(this.label4);
            this.panel4.Controls.Add(this.DeviceDirOut);
            this.panel4.Location = new System.Drawing.Point(371, 274);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(246, 140);
            this.panel4.TabIndex = 11;
            // 
            // DeviceRmDup
            // 
            this.DeviceRmDup.AutoSize = true;
            this.DeviceRmDup.Location = new System.Drawing.Point(5, 70);
            this.DeviceRmDup.Name = "DeviceRmDup";
            this.DeviceRmDup.Size = new System.Drawing.Size(172, 21);
            this.DeviceRmDup.TabIndex = 15;
            this.DeviceRmDup.Text = "Remove duplicate files";
            this.DeviceRmDup.UseVisualStyleBackColor = true;
            this.DeviceRmDup.CheckedChanged += new System.EventHandler(this.DeviceRmDup_CheckedChanged);
            // 
            // DeviceCopyDup
            // 
            this.DeviceCopyDup.AutoSize = true;
            this.DeviceCopyDup.Location = new System.Drawing.Point(5, 97);
            this.DeviceCopyDup.Name = "DeviceCopyDup";
            this.DeviceCopyDup.Size = new System.Drawing.Size(218, 21);
            this.DeviceCopyDup.TabIndex = 14;
            this.DeviceCopyDup.Text = "Copy duplicate files to backup";
            this.DeviceCopyDup.UseVisualStyleBackColor = true;
            this.DeviceCopyDup.CheckedChanged += new System.EventHandler(this.DeviceCopyDup_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(221, 17);
            this.label4.TabIndex = 13;
            this.label4.Text = "Put data in the following directory ";
            // 
            // DeviceDirOut
            // 
            this.DeviceDirOut.Location = new System.Drawing.Point(3, 42);
            this.DeviceDirOut.Name = "DeviceDirOut";
            this.DeviceDirOut.ReadOnly = true;
            this.DeviceDirOut.Size = new System.Drawing.Size(240, 22);
            this.DeviceDirOut.TabIndex = 12;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(16, 34);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(606, 22);
            this.label9.TabIndex = 12;
            this.label9.Text = "Get files from Device Options";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(16, 249);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(606, 22);
            this.label10.TabIndex = 13;
            this.label10.Text = "Send Files to Device Options";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnClose
            // 
            this.BtnClose.Location = new System.Drawing.Point(534, 424);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(138, 50);
            this.BtnClose.TabIndex = 14;
            this.BtnClose.Text = "Close Window";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 479);
            this.ControlBox = false;
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Config";
            this.Text = "Automatic Mode Configuration";
            this.Load += new System.EventHandler(this.Config_Load);
            this.Leave += new System.EventHandler(this.Config_Leave);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox LocDirIn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox DeviceDirIn;
        private System.Windows.Forms.CheckBox HostRmDup;
        private System.Windows.Forms.CheckBox HostCopyBackup;
        private System.Windows.Forms.CheckBox GetAll;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox DeviceRmFile;
        private System.Windows.Forms.CheckBox DeviceCopyBkup;
        private System.Windows.Forms.CheckBox ChkDirectory;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox SendAll;
        private System.Windows.Forms.TextBox LocDirOut;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox DeviceRmDup;
        private System.Windows.Forms.CheckBox DeviceCopyDup;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox DeviceDirOut;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button BtnGetDir;
        private System.Windows.Forms.Button BtnSendDir;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button BtnClose;
    }
}
