/*
 * Lets the user edit the automatic-mode settings held in PalCom.ComSettings and saves them to
 * PalCom.xml under LocalStorage\Configurations. On load the form fills its controls from those
 * settings. It shows the device directories, read from DeviceSettings or PalSettings, and hides
 * the send-to-device controls when SendFilesEnabled is "False". After that, each checkbox change
 * stores "True" or "False" under its key and rewrites the whole file at once. The two host
 * directory boxes save their text when focus leaves them and offer to create a missing folder.
 * LoadForm is true during loading so the directory handlers do nothing, and the Close Window
 * button keeps the form open until both host directories are non-empty and exist.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace PalCom
{
    public partial class Config : Form
    {
        public DataSet AppData;
        /// <summary>
        /// Holds designer components; the designer's Dispose disposes it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// True while Config_Load fills the controls; LocDirIn_TextChanged and
        /// LocDirOut_TextChanged return at once while it is set, so loading never prompts or saves.
        /// </summary>
        public bool LoadForm = true;

        public Config()
        {
            // Builds the controls and attaches every event handler, including Load, so it must run
            // before anything touches a control.
            InitializeComponent();
        }

        private void Config_Load(System.Object sender, System.EventArgs e)
        {
            // Set first so the directory handlers stay inactive until the end of this method
            // clears the flag.
            LoadForm = true;
            // Only the exact string "False" hides the send controls; any other value, such as
            // "false", leaves them visible. The panels that hold these controls stay visible, but
            // their contents are hidden.
            if (PalCom.ComSettings.settings["SendFilesEnabled"].ToString() == "False")
            {
                    label10.Visible = false;
                    label5.Visible = false;
                    label4.Visible = false;
                    label7.Visible = false;
                    LocDirOut.Visible = false;
                    SendAll.Visible = false;
                    BtnSendDir.Visible = false;
                    DeviceDirOut.Visible = false;
                    DeviceRmDup.Visible = false;
                    DeviceCopyDup.Visible = false;
            }

            // Any exception in this block ends up in the one catch, including a missing key. The
            // controls not yet filled then keep their designer defaults.
            try
            {
                // Runs before LocalStorage is read from the settings just below, so the file check
                // inside uses whatever PalCom.LocalStorage held beforehand.
                LoadDeviceConfig();

                PalCom.LogLocation = PalCom.ComSettings.settings["LogLocation"].ToString();
                PalCom.LocalStorage = PalCom.ComSettings.settings["LocalStorage"].ToString();

                LocDirIn.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();
                LocDirOut.Text = PalCom.ComSettings.settings["HostDirOut"].ToString();
                // Each checkbox maps to a settings key compared with "True"; any other value
                // unchecks it. Setting Checked to a new value raises CheckedChanged, so that
                // handler writes the same value back to PalCom.xml during loading.
                if (PalCom.ComSettings.settings["HostDirGetAll"].ToString() == "True")
                    GetAll.Checked = true;
                else
                    GetAll.Checked = false;
                if (PalCom.ComSettings.settings["HostDirSendAll"].ToString() == "True")
                    SendAll.Checked = true;
                else
                    SendAll.Checked = false;
                // The key names do not always match the control names: HostCopyBackup uses
                // HostBackupDup, DeviceCopyDup uses DeviceRcvBkup and DeviceCopyBkup uses
                // DeviceBkFile. The handlers below use the same pairs and must stay in step with
                // this method.
                if (PalCom.ComSettings.settings["HostBackupDup"].ToString() == "True")
                    HostCopyBackup.Checked = true;
                else
                    HostCopyBackup.Checked = false;
                if (PalCom.ComSettings.settings["HostRmDup"].ToString() == "True")
                    HostRmDup.Checked = true;
                else
                    HostRmDup.Checked = false;
                if (PalCom.ComSettings.settings["DeviceRcvBkup"].ToString() == "True")
                    DeviceCopyDup.Checked = true;
                else
                    DeviceCopyDup.Checked = false;
                if (PalCom.ComSettings.settings["DeviceRmDup"].ToString() == "True")
                    DeviceRmDup.Checked = true;
                else
                    DeviceRmDup.Checked = false;
                if (PalCom.ComSettings.settings["DeviceBkFile"].ToString() == "True")
                    DeviceCopyBkup.Checked = true;
                else
                    DeviceCopyBkup.Checked = false;
                if (PalCom.ComSettings.settings["DeviceRmFile"].ToString() == "True")
                    DeviceRmFile.Checked = true;
                else
                    DeviceRmFile.Checked = false;
                if (PalCom.ComSettings.settings["HostUseDir"].ToString() == "True")
                    ChkDirectory.Checked = true;
                else
                    ChkDirectory.Checked = false;
            }
            catch
            {
                MessageBox.Show("PalCom.xml does not exist");
            }

            // Cleared even after the catch, so the directory handlers become active whether
            // loading succeeded or not.
            LoadForm = false;
        }

        void LoadDeviceConfig()
        {
            // When the device configuration file exists under LocalStorage, its settings fill both
            // read-only device boxes; otherwise the same keys are read from PalSettings. The
            // "IncommingDirectory" key is spelled as the settings store it.
            if (File.Exists(PalCom.LocalStorage + "\\Configurations\\Device\\PalCollect.xml"))
            {
                DeviceDirIn.Text = PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString();
                DeviceDirOut.Text = PalCom.DeviceSettings.settings["IncommingDirectory"].ToString();
            }
            else
            {
                DeviceDirOut.Text = PalCom.PalSettings.settings["IncommingDirectory"].ToString();
                DeviceDirIn.Text = PalCom.PalSettings.settings["OutgoingDirectory"].ToString();
            }
         }

        private void BtnDone_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void SendAll_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // Stores the checkbox state as the strings "True" or "False", matching the comparison
            // in Config_Load.
            if (SendAll.Checked)
                PalCom.ComSettings.setsetting("HostDirSendAll", "True");
            else
                PalCom.ComSettings.setsetting("HostDirSendAll", "False");
            // Each handler rewrites PalCom.xml at once, so every click is saved without a separate
            // save step.
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        private void GetAll_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (GetAll.Checked)
                PalCom.ComSettings.setsetting("HostDirGetAll", "True");
            else
                PalCom.ComSettings.setsetting("HostDirGetAll", "False");
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        private void HostCopyBackup_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (HostCopyBackup.Checked)
                PalCom.ComSettings.setsetting("HostBackupDup", "True");
            else
                PalCom.ComSettings.setsetting("HostBackupDup", "False");
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        private void HostRmDup_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (HostRmDup.Checked)
                PalCom.ComSettings.setsetting("HostRmDup", "True");
            else
                PalCom.ComSettings.setsetting("HostRmDup", "False");
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        private void DeviceCopyDup_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // DeviceCopyDup is stored under the DeviceRcvBkup key, the same key Config_Load reads
            // it from.
            if (DeviceCopyDup.Checked)
                PalCom.ComSettings.setsetting("DeviceRcvBkup", "True");
            else
                PalCom.ComSettings.setsetting("DeviceRcvBkup", "False");
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        private void DeviceRmDup_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (DeviceRmDup.Checked)
                PalCom.ComSettings.setsetting("DeviceRmDup", "True");
            else
                PalCom.ComSettings.setsetting("DeviceRmDup", "False");
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        private void DeviceCopyBkup_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // DeviceCopyBkup is stored under the DeviceBkFile key.
            if (DeviceCopyBkup.Checked)
                PalCom.ComSettings.setsetting("DeviceBkFile", "True");
            else
                PalCom.ComSettings.setsetting("DeviceBkFile", "False");
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }
        
        private void DeviceRmFile_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (DeviceRmFile.Checked)
                PalCom.ComSettings.setsetting("DeviceRmFile", "True");
            else
                PalCom.ComSettings.setsetting("DeviceRmFile", "False");
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        private void ChkDirectory_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (ChkDirectory.Checked)
                PalCom.ComSettings.setsetting("HostUseDir", "True");
            else
                PalCom.ComSettings.setsetting("HostUseDir", "False");
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        private void Config_Leave(System.Object sender, System.EventArgs e)
        {
            // Writes the current settings once more when focus leaves the form, covering any
            // change made in memory without a write.
            PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }

        /// <summary>
        /// Attached to the Leave event of LocDirIn, so it runs when focus leaves the box, not on
        /// each keystroke.
        /// </summary>
        private void LocDirIn_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (!LoadForm)
            {
                // An existing directory is saved as-is. Empty text falls through both branches, so
                // HostDirIn keeps its old value while the box stays blank.
                if (Directory.Exists(LocDirIn.Text))
                {
                    PalCom.ComSettings.setsetting("HostDirIn", LocDirIn.Text);
                    PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                }
                else
                {
                    if (LocDirIn.Text.Length > 0)
                    {
                        string msg = "Directory " + LocDirIn.Text + " does not exist \nDo you want to create it now?";
                        // Example: the user types C:\Data\In, which does not exist, and answers
                        // No; the box reverts to the stored HostDirIn and nothing is written.
                        if (MessageBox.Show(msg, "Configuration Directory", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            try
                            {
                                // The setting is stored only after the directory is created, so a
                                // failure leaves HostDirIn unchanged and the catch restores the
                                // box from it.
                                Directory.CreateDirectory(LocDirIn.Text);
                                PalCom.ComSettings.setsetting("HostDirIn", LocDirIn.Text);
                                PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                            }
                            catch
                            {
                                MessageBox.Show("Can't Create Directory", "Create Directory Error");
                                LocDirIn.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();
                            }
                        }
                        else
                            LocDirIn.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as LocDirIn_TextChanged, for the send directory and the HostDirOut key; it is
        /// attached to the Leave event of LocDirOut.
        /// </summary>
        private void LocDirOut_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (!LoadForm)
            {
                if (Directory.Exists(LocDirOut.Text))
                {
                    PalCom.ComSettings.setsetting("HostDirOut", LocDirOut.Text);
                    PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                }
                else
                {
                    // Only non-empty text is prompted for; a blank box leaves HostDirOut
                    // unchanged.
                    if (LocDirOut.Text.Length > 0)
                    {
                        string msg = "Directory " + LocDirOut.Text + " does not exist \nDo you want to create it now?";
                        if (MessageBox.Show(msg, "Configuration Directory", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            try
                            {
                                Directory.CreateDirectory(LocDirOut.Text);
                                PalCom.ComSettings.setsetting("HostDirOut", LocDirOut.Text);
                                PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                            }
                            catch
                            {
                                System.Windows.Forms.MessageBox.Show("Can't Create Directory", "Create Directory Error");
                                LocDirOut.Text = PalCom.ComSettings.settings["HostDirOut"].ToString();
                            }
                        }
                        else
                            LocDirOut.Text = PalCom.ComSettings.settings["HostDirOut"].ToString();
                    }
                }
            }
        }

        private void DeviceDirIn_TextChanged(System.Object sender, System.EventArgs e)
        {
        }

        private void DeviceDirOut_TextChanged(System.Object sender, System.EventArgs e)
        {
        }

        private void BtnGetDir_Click(System.Object sender, System.EventArgs e)
        {
            // Stays empty when the dialog is cancelled, so the check below skips the update.
            string folderName = string.Empty; 

            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.ShowNewFolderButton = true;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                folderName = folderBrowserDialog1.SelectedPath.ToString();
            if (folderName != string.Empty)
            {
                // Setting Text from code does not raise Leave, so the path is saved here directly
                // without the existence prompt.
                LocDirIn.Text = folderName;
                PalCom.ComSettings.setsetting("HostDirIn", LocDirIn.Text);
                PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
            }
        }

        private void BtnSendDir_Click(System.Object sender, System.EventArgs e)
        {
            string folderName = string.Empty;

            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.ShowNewFolderButton = true;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                folderName = folderBrowserDialog1.SelectedPath.ToString();
            if (folderName != string.Empty)
            {
                // Same as BtnGetDir_Click, but fills the send directory and stores it under
                // HostDirOut.
                LocDirOut.Text = folderName;
                PalCom.ComSettings.setsetting("HostDirOut", LocDirOut.Text);
                PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Set by any failed check. Both directories are checked in turn, so up to two messages
            // can appear before the form decides whether to close.
            bool trap = false;
            // Example: LocDirIn empty and LocDirOut naming a missing folder gives two messages,
            // and the form stays open.
            if (LocDirIn.Text.Length > 0)
            {
                if (!Directory.Exists(LocDirIn.Text))
                {
                    MessageBox.Show("Invalid directory in Get File Options");
                    trap = true;
                }
            }
            else
            {
                MessageBox.Show("Get file host directory can not be blank");
                trap = true;
            }
            // The send directory is checked even when Config_Load hid its controls, so a blank or
            // missing HostDirOut still keeps the form open.
            if (LocDirOut.Text.Length > 0)
            {
                if (!Directory.Exists(LocDirOut.Text))
                {
                    MessageBox.Show("Invalid directory in Send File Options");
                    trap = true;
                }
            }
            else
            {
                MessageBox.Show("Send file host directory can not be blank");
                trap = true;
            }
            // The form closes only when both directories are non-empty and exist; the window has
            // no control box, so this button is its only way to close.
            if (!trap)
                Close();
        }
    }
}
