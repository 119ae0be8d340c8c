/*
 * Edits the program's transfer settings held in the PalCom.xml configuration file and saves them
 * only when the user confirms. The constructor loads that file twice: once into the shared
 * PalCom.ComSettings, which fills the controls and supplies values to revert to, and once into the
 * private EditCfg, which every control handler writes into as "True"/"False" or text. Loading
 * fills the controls from ComSettings and then clears FileChanged, because filling them fires the
 * same handlers a user edit would. OK validates the host directories and the execute file, then
 * writes EditCfg back to disk and reloads ComSettings. Cancel discards EditCfg.
 */
using System;
using DLHelperClasses;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace PalCom
{
    public class SettingsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Working copy of the settings that receives every edit; nothing reaches disk until
        /// BtnOK_Click writes it.
        /// </summary>
        private CESettings EditCfg;
        private System.Windows.Forms.GroupBox UserGroup;
        private System.Windows.Forms.RadioButton RBtnAdvanced;
        private System.Windows.Forms.RadioButton RBtnQuickStart;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.GroupBox AutoGroup;
        private System.Windows.Forms.CheckBox ChkAutoExe;
        private System.Windows.Forms.Button BtnExeBrowse;
        private System.Windows.Forms.TextBox ExecArguments;
        private System.Windows.Forms.TextBox ExecFileName;
        private System.Windows.Forms.Button BtnTest;
        private System.Windows.Forms.GroupBox GrpDataTfer;
        private System.Windows.Forms.GroupBox GrpRecData;
        private System.Windows.Forms.GroupBox GrpSendData;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button BtnRcvFolderBrowser;
        private System.Windows.Forms.TextBox HostPutDir;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton RBtnAppend;
        private System.Windows.Forms.RadioButton RBtnReplace;
        private System.Windows.Forms.TextBox DeviceGetDir;
        private System.Windows.Forms.CheckBox ChkDeviceBkup;
        private System.Windows.Forms.CheckBox ChkDeviceRm;
        private System.Windows.Forms.CheckBox ChkUseDir;
        private System.Windows.Forms.CheckBox ChkGetAll;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox DevicePutDir;
        private System.Windows.Forms.Button BtnSendFolder;
        private System.Windows.Forms.TextBox HostGetDir;
        private System.Windows.Forms.CheckBox ChkDeviceSndCopyDup;
        private System.Windows.Forms.CheckBox ChkSndDeviceRmDup;
        private System.Windows.Forms.CheckBox ChkSendAll;
        private System.Windows.Forms.CheckBox ChkHostBackup;
        private System.Windows.Forms.FolderBrowserDialog DataFolder;
        private Label SaveStatus;
        private Timer MsgTimer;
        private CheckBox ChkAutoMode;
        private Label SelectModeLbl;
        private Label label8;
        private Label label7;

        /// <summary>
        /// Mode read at load time, "quick" or "advance"; BtnOK_Click compares the edited
        /// QuickStartEnabled against it to decide whether the mode really changed.
        /// </summary>
        public string StartMode;
        /// <summary>
        /// While true, HostPutDir_TextChanged does nothing, so filling the text box from the file
        /// cannot prompt to create a directory.
        /// </summary>
        public bool LoadForm = true;
        /// <summary>
        /// Set by every edit handler; it decides whether OK writes the file and whether Cancel asks
        /// for confirmation.
        /// </summary>
        public bool FileChanged = false;
        /// <summary>
        /// Set on any keystroke in ExecFileName and cleared only once UpdateExeFile accepts the
        /// name, so OK knows the name still needs checking.
        /// </summary>
        public bool exeFileTxtChanged = false;
        public bool Formload = false;
        /// <summary>
        /// Public so the caller can tell, after the dialog closes, that the configuration file was
        /// rewritten.
        /// </summary>
        public bool UpdatedPalCom = false;
        /// <summary>
        /// Raised by the Advanced handler and narrowed in BtnOK_Click to "the mode differs from
        /// StartMode".
        /// </summary>
        public bool UpdatedModes = false;
        private System.ComponentModel.IContainer components = null;


        #region general methods

        public SettingsForm(string options)
        {
            InitializeComponent();
            // The entry assembly's folder becomes PalCom.exePath, which the help handlers use to
            // find Pal.htm.
            System.Reflection.Assembly exe = System.Reflection.Assembly.GetEntryAssembly();
            PalCom.exePath = Path.GetDirectoryName(exe.Location);
            PalCom.confPath = PalCom.LocalStorage;
            
            // Both objects read the same file, so EditCfg starts equal to what the controls show,
            // and handler writes during loading store unchanged values.
            PalCom.ComSettings = new CESettings(PalCom.confPath + "\\Configurations\\PalCom.xml");

            EditCfg = new CESettings(PalCom.confPath + "\\Configurations\\PalCom.xml");
        }

        private void SettingsForm_Load(object sender, System.EventArgs e)
        {
            // A failed host directory check is only logged; the form still opens.
            if (!CheckDefaultHostDir.ChkDefaultHostDir())
            {
                PalCom.LogActivity(true, "status", "Invalid Host Directories", "");
            }

            SaveStatus.Text = "";
            LoadForm = true;
            // With sending disabled, the Send Data group is removed, its height is taken off the
            // enclosing group, and the client area is cut from 577 to 450 pixels high.
            if (PalCom.ComSettings.settings["SendFilesEnabled"].ToString().ToLower() == "false")
            {
                int h = GrpSendData.Height;
                GrpDataTfer.Height -= h;
                GrpSendData.Dispose();
                this.ClientSize = new Size(482, 450);
                this.Refresh();
            }

            // Only hides the mode choice; LoadConfig still sets the radio buttons, so the stored
            // mode survives a save.
            if (PalCom.ComSettings.settings["AllowAdvancedMode"].ToString().ToLower() == "false")
            {
                RBtnAdvanced.Enabled = false;
                RBtnAdvanced.Visible = false;
                RBtnQuickStart.Enabled = false;
                RBtnQuickStart.Visible = false;
                SelectModeLbl.Visible=false;
                SelectModeLbl.Enabled = false;
            }
            LoadForm = true;
            // LoadConfig checks boxes and sets text, which fires the handlers that set
            // FileChanged; resetting it afterwards means a form closed without edits neither
            // writes the file nor asks on Cancel.
            LoadConfig(); LoadForm = false;
            FileChanged = false;
        }
        #endregion

        #region config file methods

        /// <summary>
        /// The keys are read in sequence inside one try block, so an exception on any key (for
        /// example a missing one) stops the rest from loading, leaves those controls at their
        /// designer defaults, and shows a single message. Device settings are read first, so a
        /// failure there skips every common setting.
        /// </summary>
        private void LoadConfig()
        {
            // 
            // try to loard host side settings
            //
            try
            {
                // 
                // device dependent code to laod host side settings
                //
                LoadDeviceConfig();
                //
                // loard common settings
                //
                HostPutDir.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();
                HostGetDir.Text = PalCom.ComSettings.settings["HostDirOut"].ToString();

                // Only the exact text "True" counts as set; any other value, such as "true",
                // selects the Advanced mode.
                if (PalCom.ComSettings.settings["QuickStartEnabled"].ToString() == "True")
                {
                    RBtnQuickStart.Checked = true;
                    RBtnAdvanced.Checked = false;
                    StartMode = "quick";
                }
                else
                {
                    RBtnQuickStart.Checked = false;
                    RBtnAdvanced.Checked = true;
                    StartMode = "advance";
                }
                if (PalCom.ComSettings.settings["AutoMode"].ToString() == "True") ChkAutoMode.Checked = true; else ChkAutoMode.Checked = false;
                if (PalCom.ComSettings.settings["ExeAuto"].ToString() == "True") ChkAutoExe.Checked = true; else ChkAutoExe.Checked = false;
                ExecFileName.Text = PalCom.ComSettings.settings["ExeFileName"].ToString();
                ExecArguments.Text = PalCom.ComSettings.settings["ExeArguments"].ToString();

                if (PalCom.ComSettings.settings["HostDirGetAll"].ToString() == "True") ChkGetAll.Checked = true; else ChkGetAll.Checked = false;
                if (PalCom.ComSettings.settings["HostDirSendAll"].ToString() == "True") ChkSendAll.Checked = true; else ChkSendAll.Checked = false;
                if (PalCom.ComSettings.settings["HostBackupDup"].ToString() == "True") ChkHostBackup.Checked = true; else ChkHostBackup.Checked = false;
                if (PalCom.ComSettings.settings["HostAppend"].ToString() == "True") RBtnAppend.Checked = true; else RBtnAppend.Checked = false;
                if (PalCom.ComSettings.settings["HostReplace"].ToString() == "True") RBtnReplace.Checked = true; else RBtnReplace.Checked = false;
                if (PalCom.ComSettings.settings["DeviceBkFile"].ToString() == "True") ChkDeviceBkup.Checked = true; else ChkDeviceBkup.Checked = false;
                if (PalCom.ComSettings.settings["DeviceRmFile"].ToString() == "True") ChkDeviceRm.Checked = true; else ChkDeviceRm.Checked = false;
                if (PalCom.ComSettings.settings["DeviceRmDup"].ToString() == "True") ChkSndDeviceRmDup.Checked = true; else ChkSndDeviceRmDup.Checked = false;
                if (PalCom.ComSettings.settings["DeviceRcvBkup"].ToString() == "True") ChkDeviceSndCopyDup.Checked = true; else ChkDeviceSndCopyDup.Checked = false;
                if (PalCom.ComSettings.settings["HostUseDir"].ToString() == "True") ChkUseDir.Checked = true; else ChkUseDir.Checked = false;
                
            }
            catch
            {
                MessageBox.Show("LoadConfig Error");
            }

            LoadForm = false;
        }

        private void LoadDeviceConfig()
        {
            // When the device file exists, it also replaces the shared PalCom.PalSettings; the two
            // device directories are shown read-only and are never written back by this form.
            if (System.IO.File.Exists( PalCom.LocalStorage + "\\Configurations\\Device\\Pal.xml"))
            {
                PalCom.PalSettings = new CESettings(PalCom.LocalStorage + "\\Configurations\\Device\\Pal.xml");
                DevicePutDir.Text = PalCom.PalSettings.settings["OutgoingDirectory"].ToString();
                DeviceGetDir.Text = PalCom.PalSettings.settings["IncommingDirectory"].ToString();

            }
            else
            {
                DeviceGetDir.Text = "Data loaded from Device";
                DevicePutDir.Text = "Data loaded from Device";
            }

        }

        #endregion

        #region Button Event Handlers
        /// <summary>
        /// The two mode handlers keep each other in step: setting the other button's Checked
        /// re-enters its handler only when the value actually changes, so the exchange stops after
        /// one hop. Only this handler raises UpdatedModes.
        /// </summary>
        private void RBtnAdvanced_CheckedChanged(object sender, System.EventArgs e)
        {
            if (RBtnAdvanced.Checked)
            {
                EditCfg.setsetting("QuickStartEnabled", "False");
                RBtnQuickStart.Checked = false;
                UpdatedModes = true;
            }
            else
            {
                EditCfg.setsetting("QuickStartEnabled", "True");
                RBtnQuickStart.Checked = true;
                UpdatedModes = true;
            }
            FileChanged = true;
        }

        private void RBtnNovice_CheckedChanged(object sender, System.EventArgs e)
        {
            if (RBtnQuickStart.Checked)
            {
                EditCfg.setsetting("QuickStartEnabled", "True");
                RBtnAdvanced.Checked = false;
            }
            else
            {
                EditCfg.setsetting("QuickStartEnabled", "False");
                RBtnAdvanced.Checked = true;
            }
            FileChanged = true;
        }

        /// <summary>
        /// With no edits the form closes at once; with edits the user must confirm, and EditCfg is
        /// discarded unsaved.
        /// </summary>
        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            if (FileChanged)
            {
                if (MessageBox.Show("          Are you sure?", "Cancel Edits", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.Close();
                }
            }
            else this.Close();
        }

        /// <summary>
        /// Every check runs even after one fails, so each invalid field shows its own message
        /// before the save is refused.
        /// </summary>
        private void BtnOK_Click(object sender, System.EventArgs e)
        {
            bool errorFind = false;
            //
            // Host Directory Check
            //

            
            //
            // test Host Get directory
            //
            if (HostPutDir.Text.Length > 0)
            {
                // The receive directory is only checked here; its value reaches EditCfg through
                // its Browse button or HostPutDir_TextChanged.
                if (!System.IO.Directory.Exists(HostPutDir.Text))
                {
                    MessageBox.Show("Invalid directory in " +
                        "Receive File Options");

                    errorFind = true;
                }
            }
            else
            {
                MessageBox.Show("Get file Receive File directory can not be blank");
                errorFind = true;
            }
            //
            // test Host Send directory
            //
            if (HostGetDir.Text.Length > 0)
            {
                // Unlike the receive directory, a send directory typed by hand is only stored
                // here, when it exists and differs from the value already in EditCfg.
                if (!System.IO.Directory.Exists(HostGetDir.Text))
                {
                    MessageBox.Show("Invalid directory in " +
                        "Send File Options");

                    errorFind = true;
                }
                else if (HostGetDir.Text != EditCfg.settings["HostDirOut"].ToString())
                {
                    // A typed folder is saved as its Browse button saves it.
                    EditCfg.setsetting("HostDirOut", HostGetDir.Text);
                    FileChanged = true;
                }

            }
            else
            {
                MessageBox.Show("Send file directory can not be blank");
                errorFind = true;
            }
            //
            // test Execute Filename
            //
            if (exeFileTxtChanged)
                if (UpdateExeFile()) errorFind = true;

            // Any failed check leaves the form open with the edits still in EditCfg so the user
            // can correct them.
            if (!errorFind)
            {
                if (FileChanged)
                {
                    
                    // confPath was set equal to LocalStorage in the constructor, so this writes
                    // the same file that was loaded.
                    EditCfg.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                    this.UpdatedPalCom = true;

                    // Example: the form opened in "quick", the user picks Advanced and then Quick
                    // Start again; UpdatedModes is true, but QuickStartEnabled is "True" again, so
                    // the "quick" case clears it and no restart dialog appears.
                    if (UpdatedModes)
                    {
                        switch (StartMode)
                        {
                            case "quick":
                                if (EditCfg.settings["QuickStartEnabled"].ToString().ToLower() == "false")
                                {
                                    UpdatedModes = true;
                                }
                                else
                                {
                                    UpdatedModes = false;
                                }
                                break;
                            case "advance":
                                if (EditCfg.settings["QuickStartEnabled"].ToString().ToLower() == "true")
                                {
                                    UpdatedModes = true;
                                }
                                else
                                {
                                    UpdatedModes = false;
                                }
                                break;
                        }

                        if (UpdatedModes)
                        {
                            Restart restartDlg = new Restart();
                            restartDlg.ShowDialog();
                        }
                    }
                    // ComSettings is reloaded from the file just written, so other code reading
                    // the shared settings sees the saved values.
                    PalCom.ComSettings = null;
                    PalCom.ComSettings = new CESettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                }
                this.Close();
            }
        }

        private void BrnExeBrowse_Click(object sender, System.EventArgs e)
        {
            string selectedPath = string.Empty;
            OpenFileDialog of = new OpenFileDialog();
            of.Title = "Select file";
            of.InitialDirectory = "c:";
            of.Filter = "Executable files (*.exe)|*.exe|Batch files (*.bat)|*.bat|All files (*.*)|*.*";
            // A cancelled dialog leaves selectedPath empty, and nothing changes.
            if (of.ShowDialog() == DialogResult.OK)
                selectedPath = of.FileName;

            if (selectedPath != string.Empty)
            {
                // Setting the text fires ExecFileName_TextChanged, so OK validates the chosen file
                // again through UpdateExeFile.
                ExecFileName.Text = selectedPath; ;
                EditCfg.setsetting("ExeFileName", ExecFileName.Text);
                FileChanged = true;
            }

        }

        private void BtnRcvFolderBrowser_Click(object sender, System.EventArgs e)
        {
            string selectedPath = string.Empty;

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;
            // A cancelled dialog leaves selectedPath empty, so the text box and EditCfg keep their
            // values.
            if (fbd.ShowDialog() == DialogResult.OK)
                selectedPath = fbd.SelectedPath.ToString();

            if (selectedPath != string.Empty)
            {
                HostPutDir.Text = selectedPath;
                EditCfg.setsetting("HostDirIn", HostPutDir.Text);
                FileChanged = true;
            }
        }

        private void BrnSendFolder_Click(object sender, System.EventArgs e)
        {
            string selectedPath = string.Empty;

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog() == DialogResult.OK)
                selectedPath = fbd.SelectedPath.ToString();

            if (selectedPath != string.Empty)
            {
                HostGetDir.Text = selectedPath;
                EditCfg.setsetting("HostDirOut", HostGetDir.Text);
                FileChanged = true;
            }
        }

        /// <summary>
        /// Append and Replace share a group box, so checking one unchecks the other; both handlers
        /// run, and both keys are rewritten each time.
        /// </summary>
        private void RBtnAppend_CheckedChanged(object sender, System.EventArgs e)
        {
            if (RBtnAppend.Checked) EditCfg.setsetting("HostAppend", "True");
            else EditCfg.setsetting("HostAppend", "False");
            FileChanged = true;
        }

        private void RBtnReplace_CheckedChanged(object sender, System.EventArgs e)
        {
            if (RBtnReplace.Checked) EditCfg.setsetting("HostReplace", "True");
            else EditCfg.setsetting("HostReplace", "False");
            FileChanged = true;
        }

        private void ChkHostBackup_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkHostBackup.Checked) EditCfg.setsetting("HostBackupDup", "True");
            else EditCfg.setsetting("HostBackupDup", "False");
            FileChanged = true;
        }

        private void ChkGetAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkGetAll.Checked) EditCfg.setsetting("HostDirGetAll", "True");
            else EditCfg.setsetting("HostDirGetAll", "False");
            FileChanged = true;
        }

        private void ChkUseDir_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkUseDir.Checked) EditCfg.setsetting("HostUseDir", "True");
            else EditCfg.setsetting("HostUseDir", "False");
            FileChanged = true;
        }

        private void ChkDeviceRm_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkDeviceRm.Checked) EditCfg.setsetting("DeviceRmFile", "True");
            else EditCfg.setsetting("DeviceRmFile", "False");
            FileChanged = true;
        }

        private void ChkDeviceBkup_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkDeviceBkup.Checked) EditCfg.setsetting("DeviceBkFile", "True");
            else EditCfg.setsetting("DeviceBkFile", "False");
            FileChanged = true;
        }

        private void ChkSendAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkSendAll.Checked) EditCfg.setsetting("HostDirSendAll", "True");
            else EditCfg.setsetting("HostDirSendAll", "False");
            FileChanged = true;
        }

        private void ChkSndDeviceRmDup_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkSndDeviceRmDup.Checked) EditCfg.setsetting("DeviceRmDup", "True");
            else EditCfg.setsetting("DeviceRmDup", "False");
            FileChanged = true;
        }

        private void ChkDeviceSndCopyDup_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkDeviceSndCopyDup.Checked) EditCfg.setsetting("DeviceRcvBkup", "True");
            else EditCfg.setsetting("DeviceRcvBkup", "False");
            FileChanged = true;
        }

        #endregion

        #region misc

        /// <summary>
        /// The designer attaches this handler to the text box's Leave event, so it runs when focus
        /// moves away, not on every keystroke.
        /// </summary>
        private void HostPutDir_TextChanged(object sender, System.EventArgs e)
        {
            if (!LoadForm)
            {
                // 
                // give the user a chance for the user to create the directory is does not exist
                // 

                if (Directory.Exists(HostPutDir.Text))
                {
                    EditCfg.setsetting("HostDirIn", HostPutDir.Text);
                    FileChanged = true;
                }
                else
                {
                    if (HostPutDir.Text.Length > 0)
                    {
                        string mess = "Directory " + HostPutDir.Text + " does not exist \nDo you want to create it now?";

                        if(MessageBox.Show(mess,"Configuration Directory", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)==DialogResult.Yes)
                        {
                            try
                            {
                                // If creation fails, or the user declines, the box reverts to the
                                // value loaded from the file, not to the last accepted edit.
                                Directory.CreateDirectory(HostPutDir.Text);
                                EditCfg.setsetting("HostDirIn", HostPutDir.Text);
                                FileChanged = true;
                            }
                            catch
                            {
                                MessageBox.Show("Can't Create Directory","Create Directory Error");
                                HostPutDir.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();
                            }
                        }
                        else HostPutDir.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();
                    }
                }
            }
        }

        private void ChkAutoMode_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkAutoMode.Checked) EditCfg.setsetting("AutoMode", "True");
            else EditCfg.setsetting("AutoMode", "False");
            FileChanged = true;
        }

        private void ChkAutoExe_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkAutoExe.Checked) EditCfg.setsetting("ExeAuto", "True");
            else EditCfg.setsetting("ExeAuto", "False");
            FileChanged = true;
        }

        private void ExecArguments_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke is stored as typed; the arguments are never validated.
            EditCfg.setsetting("ExeArguments", ExecArguments.Text);
            FileChanged = true;
        }

        /// <summary>
        /// Returns true only when a non-empty name points to no existing file. An empty name is
        /// accepted and clears the stored setting. Example: "C:\\tool.exe  " is trimmed to
        /// "C:\\tool.exe" and stored if that file exists.
        /// </summary>
        private bool UpdateExeFile()
        {
            bool error = false;
            // Trimming can change the text and fire TextChanged, which sets exeFileTxtChanged
            // again; the flag is cleared only after this assignment, so the accepted paths end
            // with it false.
            ExecFileName.Text=ExecFileName.Text.TrimEnd(' ');
            if (ExecFileName.Text.Length > 0)
            {
                if (System.IO.File.Exists(ExecFileName.Text))
                {
                    EditCfg.setsetting("ExeFileName", ExecFileName.Text);
                    exeFileTxtChanged = false;
                    FileChanged = true;
                }
                else
                {
                    MessageBox.Show(ExecFileName.Text + " in Execute Filename does not exist", "Execute File Error");
                    // The flag stays set, so OK calls this method again and refuses to save.
                    error = true;
                }
            }
            else
            {
                EditCfg.setsetting("ExeFileName", ExecFileName.Text);
                exeFileTxtChanged = false;
                FileChanged = true;
            }
            return error;

        }

        private void ExecFileName_Leave(object sender, EventArgs e)
        {
            // Checking on leave shows the error message early; the result is ignored here, and OK
            // repeats the check while the flag stays set.
            UpdateExeFile();
        }

        private void ExecFileName_TextChanged(object sender, EventArgs e)
        {
            exeFileTxtChanged = true;
        }

        private void BtnTest_Click(object sender, System.EventArgs e)
        {
            // A missing file does nothing, with no message; the arguments are passed as typed,
            // even if not yet saved.
            if (System.IO.File.Exists(ExecFileName.Text))
            {
                System.Diagnostics.Process Proc = new System.Diagnostics.Process();
                Proc.StartInfo.Arguments = ExecArguments.Text;
                Proc.StartInfo.FileName = ExecFileName.Text;
                Proc.Start();
            }
        }

        /// <summary>
        /// One-shot: clears the status text and stops the timer, whose interval is 2000 ms, so a
        /// message shows once for about two seconds after the timer is enabled.
        /// </summary>
        private void MsgTimer_Tick(object sender, EventArgs e)
        {
            SaveStatus.Text = "";
            MsgTimer.Enabled = false;
        }

        #endregion


       

        // redirect the help file
        private void RBtnAdvanced_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The help page is a document, not a program, so starting it hands the file to
            // whatever the system opens .htm files with.
            System.Diagnostics.Process Proc = new System.Diagnostics.Process();

            Proc.StartInfo.FileName = PalCom.exePath + "\\Documentation\\Pal.htm";
            Proc.Start();

        }

        /// <summary>
        /// Same help page as the Advanced button's help, reached through the title bar Help button.
        /// </summary>
        private void SettingsForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Diagnostics.Process Proc = new System.Diagnostics.Process();
            Proc.StartInfo.Arguments = PalCom.exePath + "\\Documentation\\Pal.htm";
            Proc.StartInfo.FileName = PalCom.exePath + "\\Documentation\\Pal.htm";
            Proc.Start();
        }

        #region Dispose Pattern
        /// <summary>
        /// components holds MsgTimer, so disposing the form also releases the timer before the base
        /// class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.UserGroup = new System.Windows.Forms.GroupBox();
            this.SelectModeLbl = new System.Windows.Forms.Label();
            this.ChkAutoMode = new System.Windows.Forms.CheckBox();
            this.RBtnAdvanced = new System.Windows.Forms.RadioButton();
            this.RBtnQuickStart = new System.Windows.Forms.RadioButton();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnOK = new System.Windows.Forms.Button();
            this.AutoGroup = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnTest = new System.Windows.Forms.Button();
            this.ChkAutoExe = new System.Windows.Forms.CheckBox();
            this.BtnExeBrowse = new System.Windows.Forms.Button();
            this.ExecArguments = new System.Windows.Forms.TextBox();
            this.ExecFileName = new System.Windows.Forms.TextBox();
            this.GrpDataTfer = new System.Windows.Forms.GroupBox();
            this.GrpSendData = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ChkDeviceSndCopyDup = new System.Windows.Forms.CheckBox();
            this.ChkSndDeviceRmDup = new System.Windows.Forms.CheckBox();
            this.ChkSendAll = new System.Windows.Forms.CheckBox();
            this.BtnSendFolder = new System.Windows.Forms.Button();
            this.HostGetDir = new System.Windows.Forms.TextBox();
            this.DevicePutDir = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.GrpRecData = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ChkHostBackup = new System.Windows.Forms.CheckBox();
            this.ChkDeviceBkup = new System.Windows.Forms.CheckBox();
            this.ChkDeviceRm = new System.Windows.Forms.CheckBox();
            this.ChkUseDir = new System.Windows.Forms.CheckBox();
            this.ChkGetAll = new System.Windows.Forms.CheckBox();
            this.RBtnAppend = new System.Windows.Forms.RadioButton();
            this.RBtnReplace = new System.Windows.Forms.RadioButton();
            this.DeviceGetDir = new System.Windows.Forms.TextBox();
            this.BtnRcvFolderBrowser = new System.Windows.Forms.Button();
            this.HostPutDir = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.DataFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.SaveStatus = new System.Windows.Forms.Label();
            this.MsgTimer = new System.Windows.Forms.Timer(this.components);
            this.UserGroup.SuspendLayout();
            this.AutoGroup.SuspendLayout();
            this.GrpDataTfer.SuspendLayout();
            this.GrpSendData.SuspendLayout();
            this.GrpRecData.SuspendLayout();
            this.SuspendLayout();
            //
            // UserGroup
            //
            this.UserGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.UserGroup.Controls.Add(this.SelectModeLbl);
            this.UserGroup.Controls.Add(this.ChkAutoMode);
            this.UserGroup.Controls.Add(this.RBtnAdvanced);
            this.UserGroup.Controls.Add(this.RBtnQuickStart);
            this.UserGroup.Location = new System.Drawing.Point(2, 3);
            this.UserGroup.Name = "UserGroup";
            this.UserGroup.Size = new System.Drawing.Size(476, 66);
            this.UserGroup.TabIndex = 0;
            this.UserGroup.TabStop = false;
            this.UserGroup.Text = "Operational Modes";
            //
            // SelectModeLbl
            //
            this.SelectModeLbl.AutoSize = true;
            this.SelectModeLbl.Location = new System.Drawing.Point(218, 26);
            this.SelectModeLbl.Name = "SelectModeLbl";
            this.SelectModeLbl.Size = new System.Drawing.Size(86, 17);
            this.SelectModeLbl.TabIndex = 5;
            this.SelectModeLbl.Text = "Select Mode";
            //
            // ChkAutoMode
            //
            this.ChkAutoMode.AutoSize = true;
            this.ChkAutoMode.Location = new System.Drawing.Point(11, 22);
            this.ChkAutoMode.Name = "ChkAutoMode";
            this.ChkAutoMode.Size = new System.Drawing.Size(117, 21);
            this.ChkAutoMode.TabIndex = 4;
            this.ChkAutoMode.Text = "Auto Transfer";
            this.ChkAutoMode.UseVisualStyleBackColor = true;
            this.ChkAutoMode.Click += new System.EventHandler(this.ChkAutoMode_CheckedChanged);
            //
            // RBtnAdvanced
            //
            this.RBtnAdvanced.AutoSize = true;
            this.RBtnAdvanced.Location = new System.Drawing.Point(335, 39);
            this.RBtnAdvanced.Name = "RBtnAdvanced";
            this.RBtnAdvanced.Size = new System.Drawing.Size(92, 21);
            this.RBtnAdvanced.TabIndex = 1;
            this.RBtnAdvanced.TabStop = true;
            this.RBtnAdvanced.Text = "Advanced";
            this.RBtnAdvanced.UseVisualStyleBackColor = true;
            this.RBtnAdvanced.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RBtnAdvanced_HelpRequested);
            this.RBtnAdvanced.CheckedChanged += new System.EventHandler(this.RBtnAdvanced_CheckedChanged);
            //
            // RBtnQuickStart
            //
            this.RBtnQuickStart.AutoSize = true;
            this.RBtnQuickStart.Location = new System.Drawing.Point(335, 12);
            this.RBtnQuickStart.Name = "RBtnQuickStart";
            this.RBtnQuickStart.Size = new System.Drawing.Size(99, 21);
            this.RBtnQuickStart.TabIndex = 0;
            this.RBtnQuickStart.TabStop = true;
            this.RBtnQuickStart.Text = "Quick Start";
            this.RBtnQuickStart.UseVisualStyleBackColor = true;
            this.RBtnQuickStart.CheckedChanged += new System.EventHandler(this.RBtnNovice_CheckedChanged);
            //
            // BtnCancel
            //
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.BtnCancel.Location = new System.Drawing.Point(400, 545);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(81, 31);
            this.BtnCancel.TabIndex = 1;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            //
            // BtnOK
            //
            this.BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.BtnOK.Location = new System.Drawing.Point(295, 545);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(81, 31);
            this.BtnOK.TabIndex = 2;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            //
            // AutoGroup
            //
            this.AutoGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.AutoGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoGroup.Controls.Add(this.label2);
            this.AutoGroup.Controls.Add(this.label1);
            this.AutoGroup.Controls.Add(this.BtnTest);
            this.AutoGroup.Controls.Add(this.ChkAutoExe);
            this.AutoGroup.Controls.Add(this.BtnExeBrowse);
            this.AutoGroup.Controls.Add(this.ExecArguments);
            this.AutoGroup.Controls.Add(this.ExecFileName);
            this.AutoGroup.Location = new System.Drawing.Point(2, 86);
            this.AutoGroup.Name = "AutoGroup";
            this.AutoGroup.Size = new System.Drawing.Size(476, 104);
            this.AutoGroup.TabIndex = 3;
            this.AutoGroup.TabStop = false;
            this.AutoGroup.Text = "Post Process Action";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(126, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "Execute Arguments";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(126, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "Execute file name";
            //
            // BtnTest
            //
            this.BtnTest.Location = new System.Drawing.Point(288, 78);
            this.BtnTest.Name = "BtnTest";
            this.BtnTest.Size = new System.Drawing.Size(160, 24);
            this.BtnTest.TabIndex = 5;
            this.BtnTest.Text = "Test Execute File";
            this.BtnTest.UseVisualStyleBackColor = true;
            this.BtnTest.Click += new System.EventHandler(this.BtnTest_Click);
            //
            // ChkAutoExe
            //
            this.ChkAutoExe.AutoSize = true;
            this.ChkAutoExe.Location = new System.Drawing.Point(11, 23);
            this.ChkAutoExe.Name = "ChkAutoExe";
            this.ChkAutoExe.Size = new System.Drawing.Size(113, 21);
            this.ChkAutoExe.TabIndex = 4;
            this.ChkAutoExe.Text = "Auto Execute";
            this.ChkAutoExe.UseVisualStyleBackColor = true;
            this.ChkAutoExe.CheckedChanged += new System.EventHandler(this.ChkAutoExe_CheckedChanged);
            //
            // BtnExeBrowse
            //
            this.BtnExeBrowse.AutoSize = true;
            this.BtnExeBrowse.Location = new System.Drawing.Point(399, 18);
            this.BtnExeBrowse.Name = "BtnExeBrowse";
            this.BtnExeBrowse.Size = new System.Drawing.Size(69, 27);
            this.BtnExeBrowse.TabIndex = 2;
            this.BtnExeBrowse.Text = "Browse";
            this.BtnExeBrowse.UseVisualStyleBackColor = true;
            this.BtnExeBrowse.Click += new System.EventHandler(this.BrnExeBrowse_Click);
            //
            // ExecArguments
            //
            this.ExecArguments.Location = new System.Drawing.Point(263, 50);
            this.ExecArguments.Name = "ExecArguments";
            this.ExecArguments.Size = new System.Drawing.Size(205, 22);
            this.ExecArguments.TabIndex = 1;
            this.ExecArguments.TextChanged += new System.EventHandler(this.ExecArguments_TextChanged);
            //
            // ExecFileName
            //
            this.ExecFileName.Location = new System.Drawing.Point(263, 21);
            this.ExecFileName.Name = "ExecFileName";
            this.ExecFileName.Size = new System.Drawing.Size(130, 22);
            this.ExecFileName.TabIndex = 0;
            this.ExecFileName.TextChanged += new System.EventHandler(this.ExecFileName_TextChanged);
            this.ExecFileName.Leave += new System.EventHandler(this.ExecFileName_Leave);
            //
            // GrpDataTfer
            //
            this.GrpDataTfer.AutoSize = true;
            this.GrpDataTfer.Controls.Add(this.GrpSendData);
            this.GrpDataTfer.Controls.Add(this.GrpRecData);
            this.GrpDataTfer.Location = new System.Drawing.Point(2, 200);
            this.GrpDataTfer.Name = "GrpDataTfer";
            this.GrpDataTfer.Size = new System.Drawing.Size(479, 333);
            this.GrpDataTfer.TabIndex = 4;
            this.GrpDataTfer.TabStop = false;
            //
            // GrpSendData
            //
            this.GrpSendData.Controls.Add(this.label8);
            this.GrpSendData.Controls.Add(this.ChkDeviceSndCopyDup);
            this.GrpSendData.Controls.Add(this.ChkSndDeviceRmDup);
            this.GrpSendData.Controls.Add(this.ChkSendAll);
            this.GrpSendData.Controls.Add(this.BtnSendFolder);
            this.GrpSendData.Controls.Add(this.HostGetDir);
            this.GrpSendData.Controls.Add(this.DevicePutDir);
            this.GrpSendData.Controls.Add(this.label6);
            this.GrpSendData.Controls.Add(this.label5);
            this.GrpSendData.Dock = System.Windows.Forms.DockStyle.Top;
            this.GrpSendData.Location = new System.Drawing.Point(3, 203);
            this.GrpSendData.Name = "GrpSendData";
            this.GrpSendData.Size = new System.Drawing.Size(473, 123);
            this.GrpSendData.TabIndex = 1;
            this.GrpSendData.TabStop = false;
            this.GrpSendData.Text = "Send Data";
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(251, 65);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(158, 17);
            this.label8.TabIndex = 13;
            this.label8.Text = "Performed on device";
            //
            // ChkDeviceSndCopyDup
            //
            this.ChkDeviceSndCopyDup.AutoSize = true;
            this.ChkDeviceSndCopyDup.Location = new System.Drawing.Point(252, 102);
            this.ChkDeviceSndCopyDup.Name = "ChkDeviceSndCopyDup";
            this.ChkDeviceSndCopyDup.Size = new System.Drawing.Size(157, 21);
            this.ChkDeviceSndCopyDup.TabIndex = 12;
            this.ChkDeviceSndCopyDup.Text = "Copy files to backup";
            this.ChkDeviceSndCopyDup.UseVisualStyleBackColor = true;
            this.ChkDeviceSndCopyDup.CheckedChanged += new System.EventHandler(this.ChkDeviceSndCopyDup_CheckedChanged);
            //
            // ChkSndDeviceRmDup
            //
            this.ChkSndDeviceRmDup.AutoSize = true;
            this.ChkSndDeviceRmDup.Location = new System.Drawing.Point(252, 83);
            this.ChkSndDeviceRmDup.Name = "ChkSndDeviceRmDup";
            this.ChkSndDeviceRmDup.Size = new System.Drawing.Size(172, 21);
            this.ChkSndDeviceRmDup.TabIndex = 11;
            this.ChkSndDeviceRmDup.Text = "Remove duplicate files";
            this.ChkSndDeviceRmDup.UseVisualStyleBackColor = true;
            this.ChkSndDeviceRmDup.CheckedChanged += new System.EventHandler(this.ChkSndDeviceRmDup_CheckedChanged);
            //
            // ChkSendAll
            //
            this.ChkSendAll.AutoSize = true;
            this.ChkSendAll.Location = new System.Drawing.Point(7, 66);
            this.ChkSendAll.Name = "ChkSendAll";
            this.ChkSendAll.Size = new System.Drawing.Size(110, 21);
            this.ChkSendAll.TabIndex = 8;
            this.ChkSendAll.Text = "Send all files";
            this.ChkSendAll.UseVisualStyleBackColor = true;
            this.ChkSendAll.CheckedChanged += new System.EventHandler(this.ChkSendAll_CheckedChanged);
            //
            // BtnSendFolder
            //
            this.BtnSendFolder.Location = new System.Drawing.Point(186, 37);
            this.BtnSendFolder.Name = "BtnSendFolder";
            this.BtnSendFolder.Size = new System.Drawing.Size(64, 23);
            this.BtnSendFolder.TabIndex = 7;
            this.BtnSendFolder.Text = "Browse";
            this.BtnSendFolder.UseVisualStyleBackColor = true;
            this.BtnSendFolder.Click += new System.EventHandler(this.BrnSendFolder_Click);
            //
            // HostGetDir
            //
            this.HostGetDir.Location = new System.Drawing.Point(7, 38);
            this.HostGetDir.Name = "HostGetDir";
            this.HostGetDir.Size = new System.Drawing.Size(177, 22);
            this.HostGetDir.TabIndex = 6;
            //
            // DevicePutDir
            //
            this.DevicePutDir.Location = new System.Drawing.Point(255, 38);
            this.DevicePutDir.Name = "DevicePutDir";
            this.DevicePutDir.ReadOnly = true;
            this.DevicePutDir.Size = new System.Drawing.Size(206, 22);
            this.DevicePutDir.TabIndex = 5;
            this.DevicePutDir.Text = "Data is loaded from device";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(252, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(161, 17);
            this.label6.TabIndex = 1;
            this.label6.Text = "Put data in this directory";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(200, 17);
            this.label5.TabIndex = 0;
            this.label5.Text = "Directory to get files for device";
            //
            // GrpRecData
            //
            this.GrpRecData.AutoSize = true;
            this.GrpRecData.Controls.Add(this.label7);
            this.GrpRecData.Controls.Add(this.ChkHostBackup);
            this.GrpRecData.Controls.Add(this.ChkDeviceBkup);
            this.GrpRecData.Controls.Add(this.ChkDeviceRm);
            this.GrpRecData.Controls.Add(this.ChkUseDir);
            this.GrpRecData.Controls.Add(this.ChkGetAll);
            this.GrpRecData.Controls.Add(this.RBtnAppend);
            this.GrpRecData.Controls.Add(this.RBtnReplace);
            this.GrpRecData.Controls.Add(this.DeviceGetDir);
            this.GrpRecData.Controls.Add(this.BtnRcvFolderBrowser);
            this.GrpRecData.Controls.Add(this.HostPutDir);
            this.GrpRecData.Controls.Add(this.label4);
            this.GrpRecData.Controls.Add(this.label3);
            this.GrpRecData.Dock = System.Windows.Forms.DockStyle.Top;
            this.GrpRecData.Location = new System.Drawing.Point(3, 18);
            this.GrpRecData.Name = "GrpRecData";
            this.GrpRecData.Size = new System.Drawing.Size(473, 185);
            this.GrpRecData.TabIndex = 0;
            this.GrpRecData.TabStop = false;
            this.GrpRecData.Text = "Receive Data";
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(260, 68);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(158, 17);
            this.label7.TabIndex = 12;
            this.label7.Text = "Performed on device";
            //
            // ChkHostBackup
            //
            this.ChkHostBackup.AutoSize = true;
            this.ChkHostBackup.Location = new System.Drawing.Point(12, 116);
            this.ChkHostBackup.Name = "ChkHostBackup";
            this.ChkHostBackup.Size = new System.Drawing.Size(157, 21);
            this.ChkHostBackup.TabIndex = 11;
            this.ChkHostBackup.Text = "Copy files to backup";
            this.ChkHostBackup.UseVisualStyleBackColor = true;
            this.ChkHostBackup.CheckedChanged += new System.EventHandler(this.ChkHostBackup_CheckedChanged);
            //
            // ChkDeviceBkup
            //
            this.ChkDeviceBkup.AutoSize = true;
            this.ChkDeviceBkup.Location = new System.Drawing.Point(260, 116);
            this.ChkDeviceBkup.Name = "ChkDeviceBkup";
            this.ChkDeviceBkup.Size = new System.Drawing.Size(157, 21);
            this.ChkDeviceBkup.TabIndex = 10;
            this.ChkDeviceBkup.Text = "Copy files to backup";
            this.ChkDeviceBkup.UseVisualStyleBackColor = true;
            this.ChkDeviceBkup.CheckedChanged += new System.EventHandler(this.ChkDeviceBkup_CheckedChanged);
            //
            // ChkDeviceRm
            //
            this.ChkDeviceRm.AutoSize = true;
            this.ChkDeviceRm.Location = new System.Drawing.Point(260, 89);
            this.ChkDeviceRm.Name = "ChkDeviceRm";
            this.ChkDeviceRm.Size = new System.Drawing.Size(209, 21);
            this.ChkDeviceRm.TabIndex = 9;
            this.ChkDeviceRm.Text = "Remove files when complete";
            this.ChkDeviceRm.UseVisualStyleBackColor = true;
            this.ChkDeviceRm.CheckedChanged += new System.EventHandler(this.ChkDeviceRm_CheckedChanged);
            //
            // ChkUseDir
            //
            this.ChkUseDir.AutoSize = true;
            this.ChkUseDir.Location = new System.Drawing.Point(12, 143);
            this.ChkUseDir.Name = "ChkUseDir";
            this.ChkUseDir.Size = new System.Drawing.Size(275, 21);
            this.ChkUseDir.TabIndex = 8;
            this.ChkUseDir.Text = "Use separate directory for each device";
            this.ChkUseDir.UseVisualStyleBackColor = true;
            this.ChkUseDir.CheckedChanged += new System.EventHandler(this.ChkUseDir_CheckedChanged);
            //
            // ChkGetAll
            //
            this.ChkGetAll.AutoSize = true;
            this.ChkGetAll.Checked = true;
            this.ChkGetAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkGetAll.Enabled = false;
            this.ChkGetAll.Location = new System.Drawing.Point(12, 89);
            this.ChkGetAll.Name = "ChkGetAll";
            this.ChkGetAll.Size = new System.Drawing.Size(209, 21);
            this.ChkGetAll.TabIndex = 7;
            this.ChkGetAll.TabStop = false;
            this.ChkGetAll.Text = "Get all data files from device";
            this.ChkGetAll.UseVisualStyleBackColor = true;
            this.ChkGetAll.Visible = false;
            this.ChkGetAll.CheckedChanged += new System.EventHandler(this.ChkGetAll_CheckedChanged);
            //
            // RBtnAppend
            //
            this.RBtnAppend.AutoSize = true;
            this.RBtnAppend.Location = new System.Drawing.Point(12, 64);
            this.RBtnAppend.Name = "RBtnAppend";
            this.RBtnAppend.Size = new System.Drawing.Size(78, 21);
            this.RBtnAppend.TabIndex = 6;
            this.RBtnAppend.TabStop = true;
            this.RBtnAppend.Text = "Append";
            this.RBtnAppend.UseVisualStyleBackColor = true;
            this.RBtnAppend.CheckedChanged += new System.EventHandler(this.RBtnAppend_CheckedChanged);
            //
            // RBtnReplace
            //
            this.RBtnReplace.AutoSize = true;
            this.RBtnReplace.Location = new System.Drawing.Point(127, 65);
            this.RBtnReplace.Name = "RBtnReplace";
            this.RBtnReplace.Size = new System.Drawing.Size(81, 21);
            this.RBtnReplace.TabIndex = 5;
            this.RBtnReplace.TabStop = true;
            this.RBtnReplace.Text = "Replace";
            this.RBtnReplace.UseVisualStyleBackColor = true;
            this.RBtnReplace.CheckedChanged += new System.EventHandler(this.RBtnReplace_CheckedChanged);
            //
            // DeviceGetDir
            //
            this.DeviceGetDir.Location = new System.Drawing.Point(260, 39);
            this.DeviceGetDir.Name = "DeviceGetDir";
            this.DeviceGetDir.ReadOnly = true;
            this.DeviceGetDir.Size = new System.Drawing.Size(206, 22);
            this.DeviceGetDir.TabIndex = 4;
            this.DeviceGetDir.Text = "Data is loaded from device";
            //
            // BtnRcvFolderBrowser
            //
            this.BtnRcvFolderBrowser.AutoSize = true;
            this.BtnRcvFolderBrowser.Location = new System.Drawing.Point(186, 36);
            this.BtnRcvFolderBrowser.Name = "BtnRcvFolderBrowser";
            this.BtnRcvFolderBrowser.Size = new System.Drawing.Size(64, 27);
            this.BtnRcvFolderBrowser.TabIndex = 3;
            this.BtnRcvFolderBrowser.Text = "Browse";
            this.BtnRcvFolderBrowser.UseVisualStyleBackColor = true;
            this.BtnRcvFolderBrowser.Click += new System.EventHandler(this.BtnRcvFolderBrowser_Click);
            //
            // HostPutDir
            //
            this.HostPutDir.AcceptsReturn = true;
            this.HostPutDir.AcceptsTab = true;
            this.HostPutDir.Location = new System.Drawing.Point(12, 38);
            this.HostPutDir.Name = "HostPutDir";
            this.HostPutDir.Size = new System.Drawing.Size(172, 22);
            this.HostPutDir.TabIndex = 2;
            this.HostPutDir.Leave += new System.EventHandler(this.HostPutDir_TextChanged);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(257, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(180, 17);
            this.label4.TabIndex = 1;
            this.label4.Text = "Get data from this directory";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(211, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "Directory to put files from device";
            //
            // DataFolder
            //
            this.DataFolder.RootFolder = System.Environment.SpecialFolder.System;
            //
            // SaveStatus
            //
            this.SaveStatus.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.SaveStatus.AutoSize = true;
            this.SaveStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SaveStatus.Location = new System.Drawing.Point(9, 545);
            this.SaveStatus.Name = "SaveStatus";
            this.SaveStatus.Size = new System.Drawing.Size(17, 25);
            this.SaveStatus.TabIndex = 5;
            this.SaveStatus.Text = " ";
            //
            // MsgTimer
            //
            this.MsgTimer.Interval = 2000;
            this.MsgTimer.Tick += new System.EventHandler(this.MsgTimer_Tick);
            //
            // SettingsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(482, 577);
            this.Controls.Add(this.SaveStatus);
            this.Controls.Add(this.GrpDataTfer);
            this.Controls.Add(this.AutoGroup);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.UserGroup);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Data Transfer Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SettingsForm_HelpButtonClicked);
            this.UserGroup.ResumeLayout(false);
            this.UserGroup.PerformLayout();
            this.AutoGroup.ResumeLayout(false);
            this.AutoGroup.PerformLayout();
            this.GrpDataTfer.ResumeLayout(false);
            this.GrpDataTfer.PerformLayout();
            this.GrpSendData.ResumeLayout(false);
            this.GrpSendData.PerformLayout();
            this.GrpRecData.ResumeLayout(false);
            this.GrpRecData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
