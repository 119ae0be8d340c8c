/*
 * Runs the quick-transfer window that moves data files between this PC and a docked mobile device
 * through OpenNETCF RAPI, and keeps the user's choices in PalCom.xml. The constructor resolves the
 * paths, loads the settings and subscribes to the ActiveSync events of NoviceDevice. Load fills
 * the form from the settings and probes any device already present. A transfer starts from a click
 * or from the ActiveSync Active event and goes through DeviceIsConnected: ActSyncFindGetXml finds
 * the Pal folder and pulls the device XML and serial number, CopyAutomatic downloads,
 * SendAutomatic uploads, and RunViews then opens the downloaded files. The public static flags
 * carry state between these steps and other forms, and LoadForm keeps the event handlers idle
 * until Load has finished.
 */
using System;
using DLHelperClasses;
using System.Windows.Forms;
using OpenNETCF.Desktop.Communication;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace PalCom
{
    public partial class QuickMode : Form
    {
        /// <summary>
        /// Set to true once Load has applied the stored settings to the form.
        /// </summary>
        public static bool NoviceInControl = false;
        /// <summary>
        /// Marks that EditCfg holds checkbox choices not yet written to disk. FormClosing, the Exit
        /// item and the Settings item write PalCom.xml while it is set. Cancel clears it first, so
        /// closing through Cancel discards those choices.
        /// </summary>
        public static bool FileChanged = false;
        /// <summary>
        /// True while a transfer started by the ActiveSync Active event is running. The
        /// device-search, download and append helpers then send their status and balloon calls
        /// through Invoke. DeviceIsConnected raises UpdEvt only while it is set.
        /// </summary>
        public static bool InvokeCalled = false;
        /// <summary>
        /// Set for the length of a user-started receive. It picks the progress label text, lets
        /// DeviceIsConnected download when AutoMode is off, and is passed to LogActivity as its
        /// first argument for download entries.
        /// </summary>
        public static bool ManualRcv = false;
        /// <summary>
        /// Set for the length of a user-started send. It changes the progress text, lets
        /// DeviceIsConnected send when AutoMode is off, and combined with ManualRcv allows the send
        /// step in the receive path.
        /// </summary>
        public static bool ManualSnd = false;
        /// <summary>
        /// Set when no device is present or the device could not be read. DeviceIsConnected stops
        /// right after ActSyncFindGetXml when it is set, and ProgressReset then leaves the error
        /// text in place instead of writing Ready.
        /// </summary>
        public static bool DeviceError = false;
        /// <summary>
        /// True while the advanced PalCom dialog is open. In that span ProgressStart,
        /// ProgressReset, ActiveSync_Active and ActiveSync_Disconnect raise UpdUnit, UpdDone,
        /// UpdEvt or UpdEvtDiscnt, and ActiveSync_Active shows this form for the transfer.
        /// </summary>
        public static bool AdvanceDisplay = false;
        /// <summary>
        /// True while the settings dialog is shown. DeviceIsConnected logs a message and returns at
        /// once when it is set, so a device that arrives meanwhile gets no transfer.
        /// </summary>
        public static bool SettingsDisplay = false;
        /// <summary>
        /// Limits the minimised progress balloon to one per run. UpdateProgress sets it after
        /// showing the balloon, and ProgressReset and SendAutomatic clear it.
        /// </summary>
        public static bool FileDisplayOnce = false;
        /// <summary>
        /// Set after an error balloon for a file in use or a failed send. When minimised,
        /// AppendFiles shows its in-use balloon only while this flag is false.
        /// </summary>
        public static bool FileErrorOnce = false;
        /// <summary>
        /// Set by ChangeNotifyIcon for any error balloon and cleared by ProgressStart when the form
        /// is minimised. ProgressReset uses it to choose the text of the completion balloon.
        /// </summary>
        public static bool ProcessError = false;
        /// <summary>
        /// True until QuickStart_Load finishes. The ActiveSync Active and Disconnect handlers and
        /// the Resize handler do nothing while it is set, so the startup probing and the first
        /// window state start no transfer and write no RunState.
        /// </summary>
        public static bool LoadForm = true;
        /// <summary>
        /// Set by ActSyncFindGetXml according to whether the device has the platform-name file. The
        /// install offers in Load and DeviceIsConnected are made only when it is true.
        /// </summary>
        public static bool VelraraUnit = false;
        /// <summary>
        /// Result reported by the install wizard. After a failure has been shown, the code sets it
        /// back to true, so the next check starts from success.
        /// </summary>
        public static Boolean InstalledOK=true;
                


        /// <summary>
        /// A second CESettings loaded from the same PalCom.xml as PalCom.ComSettings. The checkbox
        /// handlers and ActSyncGetDeviceID change this copy, and it is written back only on the
        /// paths that check FileChanged.
        /// </summary>
        public static CESettings EditCfg;
        /// <summary>
        /// The RAPI object whose ActiveSync events this form listens to. ActiveSync_Active passes
        /// it to DeviceIsConnected, while click-started transfers create their own short-lived RAPI
        /// objects.
        /// </summary>
        public static RAPI NoviceDevice;
        public static bool GuestModeSet;

        /// <summary>
        /// Delegate shapes for Invoke. UpdateMisc runs a method with no arguments,
        /// UpdateTextCallBack passes one string, and UpdateTxtThree passes the three
        /// ChangeNotifyIcon strings.
        /// </summary>
        public delegate void UpdateMisc();
        public delegate void UpdateTextCallBack(string msg);
        public delegate void UpdateTxtThree(string msg1,string msg2,string msg3);
        public delegate void UpdateTxtRapiCallBack(RAPI DeviceRapi, string msg);
        /// <summary>
        /// Signatures for the static events below, which notify the advanced dialog.
        /// </summary>
        public delegate void UnitConnected();
        public delegate void UnitUpdating();
        public delegate void UnitUpdDone();
        public delegate void UnitDisconnected();
        
        /// <summary>
        /// Raised only while AdvanceDisplay is true: UpdEvt after an Active-event transfer,
        /// UpdEvtDiscnt on disconnect, UpdUnit when progress starts and UpdDone when it resets. The
        /// callers invoke them directly, so a handler must be attached whenever AdvanceDisplay is
        /// set.
        /// </summary>
        public static event UnitConnected UpdEvt;
        public static event UnitDisconnected UpdEvtDiscnt;
        public static event UnitUpdating UpdUnit;
        public static event UnitUpdDone UpdDone;
        /// <summary>
        /// Window state captured by the constructor: "0" for Normal and "1" for Minimized, while
        /// Maximized leaves it unchanged. Load uses "0" when deciding whether to disable the tray
        /// Open item.
        /// </summary>
        public static string StartState;
        /// <summary>
        /// Host paths of the files pulled by CopyAutomatic, indexed like the device listing, so
        /// skipped entries stay null. DeviceIsConnected and CopyAutomatic set it back to null
        /// first, so RunViews sees only the latest download.
        /// </summary>
        public static string[] DwnList;


        public QuickMode()
        {
            // Records the window state before InitializeComponent and Load run, so Load can
            // compare it with the state the form actually starts in.
            switch (this.WindowState)
            {
                case FormWindowState.Normal:
                    StartState="0";
                    break;
                case FormWindowState.Minimized:
                    StartState="1";
                    break;
            }
            // The paths are based on the entry assembly's folder, so configuration lookups do not
            // depend on the working directory. confPath ends with a backslash.
            Assembly entry = Assembly.GetEntryAssembly();
            PalCom.exePath = Path.GetDirectoryName(entry.Location);
            PalCom.confPath = PalCom.exePath + "\\Configurations\\";
                        

            // LoadConfig must run before anything reads the settings. It sets PalCom.LocalStorage,
            // PalCom.ComSettings and EditCfg, which Load and every transfer use.
            InitializeComponent();
            LoadConfig();
            
            // NoviceDevice is created once for the life of the form, and its ActiveSync events
            // drive the automatic transfers.
            NoviceDevice = new RAPI();
            
            // The Active and Disconnect handlers act only after Load has cleared LoadForm. The
            // Answer handler has an empty body.
            NoviceDevice.ActiveSync.Active += new ActiveHandler(ActiveSync_Active);
            NoviceDevice.ActiveSync.Answer += new AnswerHandler(ActiveSync_Answer);
            NoviceDevice.ActiveSync.Disconnect += new DisconnectHandler(ActiveSync_Disconnect);

            // The Data menu stays disabled until Load has probed the device. Advanced Options
            // stays hidden unless Load finds AllowAdvancedQS set to true.
            dataToolStripMenuItem.Enabled = false;
            PalCom.LogActivity(true, "load", "Quick Start", " ");
            advancedOptionsToolStripMenuItem.Enabled = false;
            advancedOptionsToolStripMenuItem.Visible = false;

        }
        private void QuickStart_Load(object sender, EventArgs e)
        {
            
            // Load shows a busy message first, then reads the settings and probes any attached
            // device, and only then enables the menus and writes Ready.
            dataToolStripMenuItem.Enabled = false;
            ProgressLbl.ForeColor = System.Drawing.Color.Green;
            ProgressLbl.Text = "Collecting Program Information Please Wait";
            ProgressLbl.Visible = true;
            // Show and Refresh paint the wait message before the blocking device work below runs
            // on this thread.
            this.Show();
            this.Refresh();

            // A failed check of the host directories is only logged; loading goes on.
            if (!CheckDefaultHostDir.ChkDefaultHostDir())
            {
                PalCom.LogActivity(true, "status", "Invalid Host Directories", "");
            }
            // ProgressReset hides the bar and enables the File menu, the Settings menu and the
            // Transfer button before the device is probed.
            ProgressReset();
            PalCom.DeletePreviousDevice();
            // With no ExeFileName configured, the post-process checkbox is disabled because there
            // is no program to run.
            if (PalCom.ComSettings.settings["ExeFileName"].ToString() == "") ChkRunSettings.Enabled = false;
            // The label shows the download folder. With HostUseDir true, files go into a subfolder
            // per serial number, shown as a placeholder until a serial number is read.
            viewFile.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();
            if (PalCom.ComSettings.settings["HostUseDir"].ToString().ToLower() == "true") viewFile.Text += "\\<serial number>";
            // Only the exact value True shows the Send and Send / Receive items here; any other
            // spelling hides them.
            if(PalCom.ComSettings.settings["SendFilesEnabled"].ToString() == "True"){
                sendToolStripMenuItem.Enabled = true;
                sendToolStripMenuItem.Visible = true;
                sendRcvToolStripMenuItem.Enabled = true;
                sendRcvToolStripMenuItem.Visible = true;
            }
            else{
                sendToolStripMenuItem.Enabled = false;
                sendToolStripMenuItem.Visible = false;
                sendRcvToolStripMenuItem.Enabled = false;
                sendRcvToolStripMenuItem.Visible = false;

            }

            NoviceInControl = true;
           
            // The three checkboxes mirror PalCom.xml. Setting Checked to a new value fires that
            // box's CheckStateChanged handler, which writes EditCfg and sets FileChanged, so
            // loading a true value already marks the settings as changed.
            if (PalCom.ComSettings.settings["DisplayExcel"].ToString().ToLower() == "true") ChkRunExcel.Checked = true; else ChkRunExcel.Checked = false;
            if (PalCom.ComSettings.settings["DisplayNotePad"].ToString().ToLower() == "true") ChkRunNotePad.Checked = true; else ChkRunNotePad.Checked = false;
            if (PalCom.ComSettings.settings["UseSettingCfg"].ToString().ToLower() == "true") ChkRunSettings.Checked = true; else ChkRunSettings.Checked = false;
            
            MainMenuStrip.Focus();
            
            // A form that starts minimised goes to the tray. The Open item is disabled only when
            // the form was created Normal and RunState is 0.
            if (this.WindowState == FormWindowState.Minimized)
            {
                if (StartState == "0")
                    if (PalCom.ComSettings.settings["RunState"].ToString() == "0")
                        BtnOpen.Enabled = false;

                ApplNotify.Visible = true;
                this.Hide();
            }
            // RunState 1 is written by the Resize handler when the user minimises the form, so the
            // next start goes straight to the tray.
            if (PalCom.ComSettings.settings["RunState"].ToString() == "1")
            {
                this.WindowState = FormWindowState.Minimized;
                ApplNotify.Visible = true;
                this.Hide();

            }

            // Load this form and if the device is present resync with the code below
            if (PalCom.ComSettings.settings["AutoMode"].ToString().ToLower() == "true")
            {
                // In AutoMode, a device present at startup gets a full session through
                // DeviceIsConnected, the same as an ActiveSync arrival. The temporary RAPI is
                // disconnected and dropped afterwards.
                RAPI DeviceRapi= new RAPI();
                if (DeviceRapi.DevicePresent) DeviceIsConnected(DeviceRapi);
                DeviceRapi.Disconnect();
                DeviceRapi = null;
            }
            else
            {
                 // Without AutoMode only the device search and configuration fetch run, so the
                 // serial number and device settings become known without moving any data files.
                 RAPI DeviceRapi= new RAPI();
                 if (DeviceRapi.DevicePresent) 
                 {
                    ProgressLbl.Text = "Device Connected ... Please Wait";
                    this.Refresh();
                    ActSyncFindGetXml(DeviceRapi);
                 }
                 // Once ActSyncGetDeviceID has read a serial number, the label shows the actual
                 // per-serial folder in place of the placeholder.
                 if (PalCom.SerNum != "None")
                 {
                   if (PalCom.ComSettings.settings["HostUseDir"].ToString().ToLower() == "true")
                        viewFile.Text = viewFile.Text = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + PalCom.SerNum;
                 }
                 if (DeviceRapi.Connected) DeviceRapi.Disconnect();
                 DeviceRapi = null;
            }
            // AllowAdvancedQS makes the Advanced Options item, which the constructor hid, usable.
            if (PalCom.ComSettings.settings["AllowAdvancedQS"].ToString().ToLower() == "true")
            {
                
                advancedOptionsToolStripMenuItem.Enabled = true;
                advancedOptionsToolStripMenuItem.Visible = true;
            }
            // The Data menu is enabled here, after the device probe above has finished.
            dataToolStripMenuItem.Enabled = true;
            this.Refresh();
            // PalDirFound holds the result of the last ActSyncFindGetXml run. If no Pal folder was
            // found, the user may install the client.
            if (!PalCom.PalDirFound)
            {
                try
                {
                    // This wait gives the device time before offering the install, for startup
                    // where no Pal folder was found on a Velrara unit.
                    Thread.Sleep(5000);
                    // A new RAPI object serves only the presence check. The empty catch below
                    // swallows any failure, so Load still reaches Ready.
                    RAPI DeviceRapi = new RAPI();
                    if (VelraraUnit)
                    {
                        if (DeviceRapi.DevicePresent)
                        {
                            
                            // The form is sent to the back so that the modal wizard appears in
                            // front. The wizard reports its result through InstalledOK.
                            if (MessageBox.Show("Pal application not found on Device\nDo you wish to install?", "Application not found", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                this.SendToBack();
                                DeviceRapi = null;
                                InstallWiz wiz = new InstallWiz();
                                wiz.ShowDialog();
                                // Each outcome stays on the label for two seconds. After a failure
                                // InstalledOK is set back to true, so a later check does not see a
                                // stale false.
                                if (InstalledOK)
                                {
                                    ProgressLbl.ForeColor = System.Drawing.Color.Green;
                                    ProgressLbl.Text = "Pal Client Installed";
                                    Thread.Sleep(2000);
                                }
                                else
                                {
                                    ProgressLbl.ForeColor = System.Drawing.Color.Red;
                                    ProgressLbl.Text = "Pal Client Not Installed";
                                    Thread.Sleep(2000);
                                    InstalledOK = true;
                                }

                            }
                        }
                        DeviceRapi = null;
                    }
                
                }
                catch
                {
                }
            }
            // Clearing LoadForm lets the ActiveSync and Resize handlers act from now on. Anything
            // they would have done during Load has been skipped.
            ProgressLbl.Text = "Ready";
            LoadForm = false;
        }
        /// <summary>
        /// Reads PalCom.xml beside the executable only to learn LocalStorage. If LocalStorage has
        /// no PalCom.xml yet, the folder is created and Pal.xml and PalCom.xml are copied there
        /// from confPath. ComSettings and EditCfg are then reloaded from the LocalStorage copy, so
        /// later writes go there.
        /// </summary>
        private void LoadConfig()
        {
            PalCom.ComSettings = null;
            PalCom.ComSettings = new CESettings(PalCom.exePath + "\\Configurations\\PalCom.xml");
            if (File.Exists(PalCom.ComSettings.settings["LocalStorage"].ToString() + "\\Configurations\\PalCom.xml"))
                PalCom.LocalStorage = PalCom.ComSettings.settings["LocalStorage"].ToString();
            else
            {
                if (!Directory.Exists(PalCom.ComSettings.settings["LocalStorage"].ToString() + "\\Configurations"))
                    Directory.CreateDirectory(PalCom.ComSettings.settings["LocalStorage"].ToString() + "\\Configurations");
                File.Copy(PalCom.confPath + "\\Pal.xml", PalCom.ComSettings.settings["LocalStorage"].ToString() + "\\Configurations\\Pal.xml");
                File.Copy(PalCom.confPath + "\\PalCom.xml", PalCom.ComSettings.settings["LocalStorage"].ToString() + "\\Configurations\\PalCom.xml");
                PalCom.LocalStorage = PalCom.ComSettings.settings["LocalStorage"].ToString();

            }
            // Both objects load the same file independently. ComSettings is read by the transfer
            // code and written by the Resize and time-sync handlers, while EditCfg collects the
            // checkbox choices.
            PalCom.ComSettings = null;
            PalCom.ComSettings = new CESettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
            EditCfg = null;
            EditCfg = new CESettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
        }
        /// <summary>
        /// Opens the files of the last download according to the checkboxes after a transfer. A
        /// null DwnList means nothing was pulled, and that is only logged.
        /// </summary>
        private void RunViews()
        {
            if (DwnList == null)
            {
                PalCom.LogActivity(false, "status", "No files downloaded", "");
            } 
            else
            {
                Process RunProcess = new Process();
                // All non-empty download paths are quoted and joined by spaces into one command
                // line, so a single process opens every file. Example: entries C:\In\a.csv, null
                // and C:\In\b.csv give "C:\In\a.csv" "C:\In\b.csv" with a trailing space. With no
                // usable entry nothing starts.
                if (ChkRunExcel.Checked)
                {
                    try
                    {
                        RunProcess.StartInfo.FileName = "excel.exe";
                        string tmp_str = "";
                        foreach (string str in DwnList)
                        {
                            if (!string.IsNullOrEmpty(str)) tmp_str += "\"" + str + "\" ";

                        }
                        RunProcess.StartInfo.Arguments = tmp_str;
                        // ErrorDialog lets the shell show its own error dialog if the program
                        // cannot be started; the catch then logs the failure.
                        RunProcess.StartInfo.ErrorDialog = true;
                        if (tmp_str.Length > 0) RunProcess.Start();
                    }
                    catch
                    {
                        PalCom.LogActivity(true, "operation error", "Excel did not run", "");
                    }
                    RunProcess.Dispose();
                    RunProcess = null;
                }
                // The NotePad path gets one Start for each file, each with a single quoted path,
                // so each file opens in its own window. Empty entries are skipped.
                if (ChkRunNotePad.Checked)
                {
                    try
                    {
                        RunProcess.StartInfo.FileName = "\\Windows\\system32\\notepad.exe";
                        RunProcess.StartInfo.ErrorDialog = true;
                        foreach (string str in DwnList)
                        {
                            RunProcess.StartInfo.Arguments = "\"" + str + "\"";
                            if (!string.IsNullOrEmpty(str)) RunProcess.Start();
                        }
                    }
                    catch
                    {
                        PalCom.LogActivity(true, "operation error", "Notepad did not run", "");
                    }


                }
                // The configured program runs here only when ExeAuto is false. With ExeAuto True,
                // DeviceIsConnected has already started it during the transfer.
                if (ChkRunSettings.Checked)
                {
                    if (PalCom.ComSettings.settings["ExeAuto"].ToString().ToLower() == "false")
                    {
                        try
                        {
                            RunProcess.StartInfo.FileName = PalCom.ComSettings.settings["ExeFileName"].ToString();
                            RunProcess.StartInfo.Arguments = PalCom.ComSettings.settings["ExeArguments"].ToString();
                            RunProcess.StartInfo.ErrorDialog = true;
                            RunProcess.Start();
                        }
                        catch
                        {
                            PalCom.LogActivity(true, "operror", RunProcess.StartInfo.FileName + " did not run", "");
                        }
                    }
                
                }
                RunProcess = null;
            }
            
          }

        /// <summary>
        /// Unsaved checkbox choices in EditCfg are written when the form closes. Cancel clears
        /// FileChanged before closing, so nothing is written on that path.
        /// </summary>
        private void QuickStart_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FileChanged)
            {
                EditCfg.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
            }

        }
        /// <summary>
        /// Runs one transfer with both flags set, so DeviceIsConnected both downloads and sends.
        /// ManualRcv is cleared before RunViews and ManualSnd after it.
        /// </summary>
        private void SendRcv()
        {
           ManualRcv = true;
           ManualSnd = true;
           ProgressStart();
           ManualRcv = true;
           RAPI device_RAPI = new RAPI();
            if (device_RAPI.DevicePresent)
            {
                DeviceIsConnected(device_RAPI);
                // The temporary RAPI object is disposed right after the session. NoviceDevice,
                // used by the ActiveSync events, is not touched.
                device_RAPI.Dispose();
                device_RAPI = null;
            }
            else
            {
                MessageBox.Show("Device Not Connected");
            }
            ManualRcv = false;
            RunViews();
            ManualSnd = false;

        }
        /// <summary>
        /// Reports whether another process holds the file by trying to open it. OpenOrCreate
        /// creates a missing file empty instead of reporting it. Only an IOException whose
        /// lower-cased message contains the sharing-violation wording counts as in use; other
        /// IOExceptions return false, and other exception types propagate.
        /// </summary>
        private bool FileInUse(string fileName)
        {
            try
            {
                using (FileStream F = new FileStream(fileName, FileMode.OpenOrCreate))
                { }
            }
            catch (IOException e)
            {
                String date = (e.Message).ToString().ToLower();
                if (date.Contains("the process cannot access the file")) return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Cancel drops unsaved checkbox changes by clearing FileChanged before Close, so
        /// FormClosing writes nothing.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            FileChanged = false;
                this.Close();
        }

        /// <summary>
        /// Transfer runs whichever Data item is checked: Receive sets ManualRcv, Send sets
        /// ManualSnd, and Send / Receive sets both. Receive is checked when the form is created.
        /// </summary>
        private void BtnTransfer_Click(object sender, EventArgs e)
        {
            if (sendToolStripMenuItem.Checked)
                ManualSnd = true;
            if (receiveToolStripMenuItem.Checked)
                ManualRcv = true;
            if (sendRcvToolStripMenuItem.Checked)
            {
                ManualRcv = true;
                ManualSnd = true;
            }
            ProgressStart();
            // DeviceError is cleared before the presence check, so an error from an earlier run
            // does not affect this one.
            DeviceError = false;
           RAPI device_RAPI = new RAPI();
            if (device_RAPI.DevicePresent)
            {
                DeviceIsConnected(device_RAPI);
                device_RAPI.Dispose();
                device_RAPI = null;
                // The flags last only for the session; they are cleared before the views open.
                ManualRcv = false;
                ManualSnd = false;
                RunViews();
            }
            else
            {
                // With no device, DeviceError keeps ProgressReset from replacing the red message
                // with Ready.
                DeviceError = true;
                ProgressLbl.ForeColor = System.Drawing.Color.Red;
                ProgressLbl.Text = "No Device Connected";
                ProgressReset();
            }
      
        }
        /// <summary>
        /// Shows a tray balloon. Type "info" uses a 10000 ms timeout. Type "error" uses 30000 ms,
        /// adds a wait note to the text and sets ProcessError, so the later completion balloon
        /// reports errors. Any other type keeps the previous icon and passes a timeout of 0.
        /// </summary>
        private void ChangeNotifyIcon(string type, string msg,string msg2)
        {
            int balloonTimeout=0;
            ApplNotify.BalloonTipTitle = msg;
            ApplNotify.BalloonTipText = msg2;
            switch (type)
            {
                case "info":
                    ApplNotify.BalloonTipIcon = ToolTipIcon.Info;
                    balloonTimeout = 10000;
                    break;

                case "error":
                    ApplNotify.BalloonTipText = msg2 + " please wait for complete message";
                    ApplNotify.BalloonTipIcon = ToolTipIcon.Error;
                    balloonTimeout = 30000;
                    QuickMode.ProcessError = true;
                    break;

            }
            ApplNotify.ShowBalloonTip(balloonTimeout);
            this.Refresh();   
        }

        /// <summary>
        /// Handles device removal once Load has finished. It calls PalCom.DeletePreviousDevice,
        /// resets progress through Invoke when the form is Normal, waits one second and then
        /// notifies the advanced dialog if it is open.
        /// </summary>
        private void ActiveSync_Disconnect()
        {
            if (!LoadForm)
            {
                PalCom.DeletePreviousDevice();
                // This runs from the RAPI event rather than a control event, so the reset goes
                // through Invoke. When minimised no reset runs, so disconnecting shows no
                // completion balloon.
                if (this.WindowState == FormWindowState.Normal) this.Invoke(new UpdateMisc(ProgressReset));
                Thread.Sleep(1000);
                if (AdvanceDisplay) UpdEvtDiscnt();
            }
            
        }
        private void ActiveSync_Answer()
        {
 
        }
        private void VelraraDevice_RAPIConnected()
        {
            
           
        }
             
        private void VelraraDevice_RAPIDisconnected()
        {
            this.Refresh();
        }

        /// <summary>
        /// Starts an automatic session when ActiveSync reports the device active, except while
        /// LoadForm is set. InvokeCalled is raised first so the helpers send their UI calls through
        /// Invoke. With the advanced dialog open, this form is shown for the session and hidden
        /// afterwards; otherwise the handler waits two seconds before using NoviceDevice. RunViews
        /// then opens the downloaded files.
        /// </summary>
        private void ActiveSync_Active()
        {
            if (!LoadForm)
            {

                QuickMode.InvokeCalled = true;
                if (QuickMode.AdvanceDisplay)
                {
                    this.Invoke(new UpdateMisc(ScreenVisible));
                    DeviceIsConnected(NoviceDevice);
                    this.Invoke(new UpdateMisc(ScreenInvisible));
                    QuickMode.InvokeCalled = false;
                    this.Visible = false;
                }
                else
                {
                    Thread.Sleep(2000);
                    DeviceIsConnected(NoviceDevice);
                    QuickMode.InvokeCalled = false;
                }
                RunViews();
            }
        }
        #region Menu Actions

        /// <summary>
        /// Pending checkbox changes are saved first, so PalCom.xml is current when the settings
        /// dialog opens.
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (FileChanged)
            {
                EditCfg.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                FileChanged = false;
            }
            SettingsForm New = new SettingsForm("transfer");
            // SettingsDisplay is set around the modal dialog, so DeviceIsConnected logs and skips
            // a device that arrives meanwhile.
            QuickMode.SettingsDisplay = true;
            New.ShowDialog();
            SettingsDisplay = false;
            // UpdatedModes starts PalComUpdate.exe from the Utilities folder and then calls
            // Application.Exit. Exit returns, so the rest of this handler still runs.
            if (New.UpdatedModes)
            {
                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(PalCom.exePath, "Utilities", "PalComUpdate.exe");
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                Application.Exit();
            }
            // After a change to the PalCom settings, the folder label is rebuilt from HostDirIn,
            // HostUseDir and the current serial number. LoadConfig then reloads ComSettings and
            // EditCfg from disk.
            if (New.UpdatedPalCom)
            {
                if (PalCom.SerNum != "None")
                {
                    if (PalCom.ComSettings.settings["HostUseDir"].ToString().ToLower() == "true")
                        viewFile.Text = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + PalCom.SerNum;
                    else
                        viewFile.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();
                }
                else
                {
                    if (PalCom.ComSettings.settings["HostUseDir"].ToString().ToLower() == "true")
                        viewFile.Text = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\<serial number>";
                    else
                        viewFile.Text = PalCom.ComSettings.settings["HostDirIn"].ToString();

                }
                LoadConfig();
            }
            // The post-process checkbox is enabled according to ExeFileName. With AutoMode and
            // QuickStartEnabled both true, the form is minimised, which the Resize handler turns
            // into the tray state with RunState 1.
            if (PalCom.ComSettings.settings["ExeFileName"].ToString() == "") ChkRunSettings.Enabled = false; else ChkRunSettings.Enabled = true;
            if (PalCom.ComSettings.settings["AutoMode"].ToString().ToLower() == "true")
                if (PalCom.ComSettings.settings["QuickStartEnabled"].ToString().ToLower() == "true")
                    this.WindowState = System.Windows.Forms.FormWindowState.Minimized;

        }



        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox nbox = new AboutBox();
            nbox.ShowDialog();
        }


 

        /// <summary>
        /// Exit saves pending checkbox changes before closing. FileChanged stays set, so
        /// FormClosing writes the same file again.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileChanged)
            {
                EditCfg.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
            }
            this.Close();
        }

        /// <summary>
        /// The three checkboxes act like a radio group. Checking Excel unchecks NotePad and
        /// post-process, and each uncheck fires that box's own handler, which also writes EditCfg.
        /// Unchecking Excel stores DisplayExcel false. Both paths set FileChanged.
        /// </summary>
        private void ChkRunExcel_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkRunExcel.Checked)
            {

                ChkRunNotePad.Checked = false;
                EditCfg.setsetting("DisplayNotePad", "False");

                ChkRunNotePad.Checked = false;
                EditCfg.setsetting("DisplayExcel", "True");

                EditCfg.setsetting("UseSettingCfg", "False");
               
                ChkRunSettings.Checked = false;
                FileChanged = true;
            }
            else
            {
                EditCfg.setsetting("DisplayExcel", "false");
                FileChanged = true;
            } 
            
        }

        /// <summary>
        /// Checking NotePad unchecks Excel and post-process, whose handlers also run and write
        /// EditCfg. Unchecking stores DisplayNotePad false. Both paths set FileChanged.
        /// </summary>
        private void ChkRunNotePad_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkRunNotePad.Checked)
            {

                ChkRunExcel.Checked = false;
                EditCfg.setsetting("DisplayNotePad", "True");
                
                EditCfg.setsetting("DisplayExcel", "False");
                ChkRunExcel.Checked = false;
                EditCfg.setsetting("UseSettingCfg", "False");
                ChkRunSettings.Checked = false;
                EditCfg.setsetting("UseSettingCfg", "False");
                FileChanged = true;
            }
            else
            {
                EditCfg.setsetting("DisplayNotePad", "false");
                FileChanged = true;

            } 
        }

        /// <summary>
        /// Checking post-process unchecks the other two boxes. The DisplayNotePad and DisplayExcel
        /// writes below run whether this box was checked or unchecked, and FileChanged is set
        /// either way.
        /// </summary>
        private void ChkRunSettings_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkRunSettings.Checked) 
            {
                EditCfg.setsetting("UseSettingCfg", "True");

                ChkRunNotePad.Checked = false;

                ChkRunExcel.Checked = false;
               
            }
            else EditCfg.setsetting("UseSettingCfg", "False");
                        
                EditCfg.setsetting("DisplayNotePad", "False");
                
                EditCfg.setsetting("DisplayExcel", "False");
                
            FileChanged = true;
        }
        /// <summary>
        /// Opens the log viewer modally. The tray View Log item opens it without blocking.
        /// </summary>
        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewLog Vlog = new ViewLog();
            Vlog.ShowDialog();
        }

        /// <summary>
        /// Pal.log in LogLocation is deleted only after confirmation and only if it exists.
        /// LogActivity is called afterwards.
        /// </summary>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Removing Log File.  Do you want to continue?", "Remove Log", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                if (File.Exists(PalCom.LogLocation + "\\Pal.log"))
                {
                    File.Delete(PalCom.LogLocation + "\\Pal.log");
                    PalCom.LogActivity(true, "disconnect", "", "");
                }

        }
        #endregion
        /// <summary>
        /// Selecting Receive makes it the Transfer mode and also runs a receive at once, with the
        /// same steps as the Transfer button.
        /// </summary>
        private void receiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            receiveToolStripMenuItem.Checked = true; sendToolStripMenuItem.Checked = false; sendRcvToolStripMenuItem.Checked = false;
            ManualRcv = true;
            ProgressStart();
            RAPI device_RAPI = new RAPI();
            DeviceError = false;
            if (device_RAPI.DevicePresent)
            {
                DeviceIsConnected(device_RAPI);
                device_RAPI.Dispose();
                device_RAPI = null;
                ManualRcv = false;
                RunViews();
            }
            else
            {
                DeviceError = true;
                ProgressLbl.ForeColor = System.Drawing.Color.Red;
                ProgressLbl.Text = "No Device Connected";
                ProgressReset();
            }
        }

        /// <summary>
        /// This form is hidden while the PalCom dialog is shown modally. AdvanceDisplay is set for
        /// that span, so progress and device events are raised to the dialog's handlers.
        /// </summary>
        private void advancedOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            PalCom newpal = new PalCom();
            AdvanceDisplay = true;
            newpal.ShowDialog();
            this.Visible = true;
            AdvanceDisplay = false;


        }
        private void sendRcvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            receiveToolStripMenuItem.Checked = false; sendToolStripMenuItem.Checked = false; sendRcvToolStripMenuItem.Checked = true;
            // Send/Receive does anything only when HostDirSendAll is "true". Otherwise the menu
            // choice is just recorded for the Transfer button.
            if (PalCom.ComSettings.settings["HostDirSendAll"].ToString().ToLower() == "true")
                SendRcv();
            
         
        }
        
        /// <summary>
        /// Opens Pal.chm from the Documentation folder under exePath through the shell. ErrorDialog
        /// shows the shell's error if it cannot be opened.
        /// </summary>
        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Process RunProcess = new Process();
            RunProcess.StartInfo.FileName = PalCom.exePath + "\\Documentation\\Pal.chm";
            RunProcess.StartInfo.ErrorDialog=true;
            RunProcess.Start();

        }

        private void sendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ManualSnd = true;
            // A send runs only when HostDirSendAll is set. DeviceIsConnected still decides from
            // SendFilesEnabled and HostDirSendAll.
            if (PalCom.ComSettings.settings["HostDirSendAll"].ToString().ToLower() == "true")
            {
                ProgressStart();
                RAPI device_RAPI = new RAPI();
                if (device_RAPI.DevicePresent)
                {
                    DeviceIsConnected(device_RAPI);
                    device_RAPI.Dispose();
                    device_RAPI = null;
                }
                else
                {
                    MessageBox.Show("Device Not Connected");
                }
            }
            else
            {
                MessageBox.Show("Send options not configured");
            }
            // ManualSnd is cleared on every path, including when sending is not configured.
            ManualSnd = false;
        }
        #region ProgressBar
        /// <summary>
        /// Starts the progress display for the current window state. In Normal it shows the bar at
        /// 10 and disables File, Transfer and Settings until ProgressReset runs. In Minimized it
        /// shows an info balloon and clears ProcessError for the new run. Maximized gets neither.
        /// </summary>
        private void ProgressStart()
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                ProgressLbl.Text = "Collecting device information";
                RecvProgress.Value = 10;
                RecvProgress.Visible = true;
                ProgressLbl.Visible = true;
                fileToolStripMenuItem.Enabled = false;
                BtnTransfer.Enabled = false;
                settingsToolStripMenuItem.Enabled = false;
                if (AdvanceDisplay) UpdUnit();
                this.Refresh();
            }
            else
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    ChangeNotifyIcon("info", "Device Connected", "Please Wait ..");
                    QuickMode.ProcessError = false;
                }
            }
        }
        /// <summary>
        /// value is a decimal string added to the bar. Steps are 10 or 1, and none is added once
        /// the bar is above 90, so Value stays within the bar's maximum of 100. Example: 80 plus 10
        /// gives 90, 90 plus 10 gives 100, and at 100 later steps are skipped. When minimised, a
        /// balloon is shown instead.
        /// </summary>
        private void UpdateProgress(string value)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                // When both flags are set, the sending text wins because it is assigned last.
                if (QuickMode.ManualRcv) ProgressLbl.Text = "Receiving files progress";
                if (QuickMode.ManualSnd) ProgressLbl.Text = "Sending files progress";
                if (!ProgressAtEnd())
                    RecvProgress.Value += Convert.ToInt16(value,10);
            }
            else
            {
                string msg = "Please Wait for Files";
                if (QuickMode.ManualRcv) msg = "Receiving files progress";
                if (QuickMode.ManualSnd) msg = "Sending files progress";
                // When minimised, only one balloon is shown per run. ProgressReset clears
                // FileDisplayOnce so the next transfer can show one again.
                if (!QuickMode.FileDisplayOnce)
                {
                    ChangeNotifyIcon("info", "Processing Files", msg);
                    QuickMode.FileDisplayOnce = true;
                }
            }
                
              
        }
        /// <summary>
        /// Ends a run. In Normal it hides the bar and writes Ready unless DeviceError holds an
        /// error message. Otherwise it shows a completion balloon, waiting two seconds first when
        /// ProcessError is set. Menus and the Transfer button are enabled again in every state, and
        /// FileDisplayOnce is cleared.
        /// </summary>
        private void ProgressReset() 
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                RecvProgress.Visible = false;
                if (!DeviceError) ProgressLbl.Text = "Ready";
                if (AdvanceDisplay)
                {
                    UpdDone();
                }
            }
            else
            {
                if (!QuickMode.ProcessError) ChangeNotifyIcon("info", "Processing Complete", "Please view log for results");
                else
                {
                    Thread.Sleep(2000);
                    ChangeNotifyIcon("info", "Processing Complete with Errors", "Please view log for results");

                }
            }
                
            fileToolStripMenuItem.Enabled = true;
            BtnTransfer.Enabled = true;
            settingsToolStripMenuItem.Enabled = true;
            QuickMode.FileDisplayOnce=false;

        }

        /// <summary>
        /// A value above 90 counts as the end, which leaves room for one more step of 10 without
        /// passing 100.
        /// </summary>
        private bool ProgressAtEnd()
        {
            if (RecvProgress.Value > 90)
                return true;
            else
                return false;

        }
        #endregion
        #region invokes

        /// <summary>
        /// Targets for Invoke while a session runs from the ActiveSync event: show the form and
        /// bring it to the front, hide it, set the status text, set its color, or repaint.
        /// </summary>
        private void ScreenVisible()
        {
            this.BringToFront();
            this.Focus();
            this.Visible = true;
            this.Refresh();
        }
        private void ScreenInvisible()
        {
            this.Visible = false;
            this.Refresh();
 
        }
        private void StatusMsg(string msg)
        {
            ProgressLbl.Visible = true;
            ProgressLbl.Text =  msg;
            this.Refresh();
        }
        /// <summary>
        /// The color name is matched without regard to case, so "Green" and "green" give the same
        /// result. Any name other than red, black or green falls back to black.
        /// </summary>
        private void StatusColor(string colorIn)
        {
            string color = colorIn.ToLower(); 
            switch (color)
                {
                    case "red":
                        ProgressLbl.ForeColor = System.Drawing.Color.Red;
                        break;
                    case "black":
                        ProgressLbl.ForeColor = System.Drawing.Color.Black;
                        break;
                    case "green":
                        ProgressLbl.ForeColor = System.Drawing.Color.Green;
                        break;
                    default:
                        ProgressLbl.ForeColor = System.Drawing.Color.Black;
                        break;

               }

            
        }

        private void RefreshScreen()
        {
            this.Refresh();
        }
        /// <summary>
        /// Changes the label only when HostUseDir is true. Otherwise the plain HostDirIn set by
        /// Load stays shown.
        /// </summary>
        private void UpdateviewFile()
        {
            if (PalCom.ComSettings.settings["HostUseDir"].ToString().ToLower() == "true")
                viewFile.Text = viewFile.Text = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + PalCom.SerNum;
        }
        #endregion
        

        /// <summary>
        /// Runs one full session against a present device. It resets the serial number and DwnList
        /// and reads the OS type. It finds the Pal folder and fetches the device configuration. It
        /// then downloads and sends as the settings and Manual flags decide, starts the auto
        /// program, syncs the clock and resets progress. Its status and progress updates go through
        /// Invoke, which also runs directly when called on the form's thread.
        /// </summary>
        private void DeviceIsConnected(RAPI DeviceRapi)
        {
            // "None" means no serial number yet. The transfer branch below runs only if
            // ActSyncGetDeviceID replaces it.
            PalCom.SerNum = "None";   // Restart
            Thread.Sleep(500); // Add a delay to give device time to settle
            DwnList = null;
            // During a settings edit the session stops here after logging, before any progress
            // display starts.
            if (SettingsDisplay)
            {
                PalCom.LogActivity(false, "status", "Transfer cancelled because user is in changing settings", "");
                return;
            }
            this.Invoke(new UpdateMisc(ProgressStart));
            Cursor.Current = Cursors.WaitCursor;
            this.Invoke(new UpdateMisc(RefreshScreen));
            UpdateTextCallBack newDesc = new UpdateTextCallBack(StatusMsg);
            this.Invoke(newDesc, new object[] { "Getting OSType" });
            // If the OS type cannot be read, the label says so and OSType falls back to
            // "WinMobile", and the session goes on.
            try
            {
                PalCom.OSType = PalCom.GetOSType(DeviceRapi);
            }
            catch
            {
                UpdateTextCallBack nDesc = new UpdateTextCallBack(StatusMsg);
                this.Invoke(nDesc, new object[] { " OSType error" });
                PalCom.OSType = "WinMobile";
                
            }
            UpdateTextCallBack newDesc2 = new UpdateTextCallBack(StatusMsg);
            this.Invoke(newDesc2, new object[] { "Got OSType" });
            // The bar moves in fixed steps of 10 at each stage, and UpdateProgress stops adding
            // once it is above 90.
            UpdateTextCallBack newDesc3 = new UpdateTextCallBack(UpdateProgress);
            this.Invoke(newDesc3, new object[] { "10" });

            // DeviceError is cleared here, so only the outcome of ActSyncFindGetXml decides
            // whether the session stops.
            DeviceError = false;
            ActSyncFindGetXml(DeviceRapi); // Also validates it is Velrara Device
            if (DeviceError) return;
      
            // With no Pal folder, progress is reset, a red message is shown and the device is
            // disconnected before the install question.
            if (!PalCom.PalDirFound)
            {
                this.Invoke(new UpdateMisc(ProgressReset));
                this.Invoke(new UpdateMisc(RefreshScreen));
                UpdateTextCallBack newDesc8 = new UpdateTextCallBack(StatusColor);
                this.Invoke(newDesc8, new object[] { "red" });
                UpdateTextCallBack newDesc7 = new UpdateTextCallBack(StatusMsg);
                this.Invoke(newDesc7, new object[] { "Pal Application Not found" });
                DeviceRapi.Disconnect();

                // The install offer is made only when the device was recognised as a Velrara
                // unit. Any other device just gets the red "not found" message.
                if (VelraraUnit)
                {
                    if (MessageBox.Show("Pal application not found on Device\nDo you wish to install?", "Application not found", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        InstallWiz wiz = new InstallWiz();
                        wiz.Show();
                        if (InstalledOK)
                        {
                            UpdateTextCallBack newDesc17 = new UpdateTextCallBack(StatusColor);
                            this.Invoke(newDesc17, new object[] { "Green" });
                            UpdateTextCallBack newDesc6 = new UpdateTextCallBack(StatusMsg);
                            this.Invoke(newDesc6, new object[] { "Pal Application Installed" });
                        }
                        else
                        {
                            UpdateTextCallBack newDesc16 = new UpdateTextCallBack(StatusColor);
                            this.Invoke(newDesc16, new object[] { "Red" });
                            UpdateTextCallBack newDesc19 = new UpdateTextCallBack(StatusMsg);
                            this.Invoke(newDesc19, new object[] { "Pal Install Failed" });
                            InstalledOK = true;
                        }
                                
                    }
                }
            }
            else
            {
                // A Pal folder was found, so the session continues to the data transfer.
                UpdateTextCallBack newDesc8 = new UpdateTextCallBack(UpdateProgress);
                this.Invoke(newDesc8, new object[] { "10" });
                string test;
                // Downloading and sending need a serial number. Without one the code still reaches
                // the auto program, the clock sync and the reset below.
                if (PalCom.SerNum != "None")
                {
                    string connectMsg = PalCom.DeviceType + " Serial Number " + PalCom.SerNum + " connected";
                    this.Invoke(new UpdateMisc(UpdateviewFile));
                    PalCom.LogActivity(true, "connect", "", "");
                    UpdateTextCallBack newDesc9 = new UpdateTextCallBack(UpdateProgress);
                    this.Invoke(newDesc9, new object[] { "10" });



                    // Downloads run when AutoMode is exactly True or when a manual receive is in
                    // progress. A manual send alone goes to the else branch further down.
                    test = PalCom.ComSettings.settings["AutoMode"].ToString();
                    if (test.ToString() == "True" || ManualRcv)
                    {
                        Cursor.Current = Cursors.AppStarting;
                        // CopyAutomatic runs only when HostDirGetAll is exactly True. Otherwise
                        // the lack of download options is logged.
                        if (PalCom.ComSettings.settings["HostDirGetAll"].ToString() == "True")
                        {
                            this.Invoke(new UpdateMisc(RefreshScreen));
                            CopyAutomatic(DeviceRapi);
                            UpdateTextCallBack newDesc21 = new UpdateTextCallBack(UpdateProgress);
                            this.Invoke(newDesc21, new object[] { "10" });
                            this.Invoke(new UpdateMisc(RefreshScreen));
                        }
                        else
                        {
                            PalCom.LogActivity(true, "status", "No options set for download files from device", "");
                        }

                        Thread.Sleep(500); // Add a delay to give device time to allow files to be send to device

                        // Sending here needs SendFilesEnabled true and HostDirSendAll exactly
                        // True. Example: AutoMode True with neither Manual flag sends; ManualRcv
                        // alone does not; ManualRcv together with ManualSnd does.
                        if (PalCom.ComSettings.settings["SendFilesEnabled"].ToString().ToLower() == "true")
                            if (PalCom.ComSettings.settings["HostDirSendAll"].ToString() == "True")
                            {
                                // In the receive path, a manual receive alone sends nothing. A
                                // manual send/receive sends here.
                                if(!ManualRcv || ManualSnd)
                                {
                                    this.Invoke(new UpdateMisc(RefreshScreen));
                                    SendAutomatic(DeviceRapi);
                                    UpdateTextCallBack newDesc11 = new UpdateTextCallBack(UpdateProgress);
                                    this.Invoke(newDesc11, new object[] { "10" });
                                }
                            }
                            else
                            {
                                // The missing-options entry is logged only when HostDirSendAll is
                                // exactly False; any other value logs nothing.
                                if (PalCom.ComSettings.settings["HostDirSendAll"].ToString() == "False")
                                    PalCom.LogActivity(true, "status", "No options set for sending files to device", "");
                            }
                        this.Invoke(new UpdateMisc(RefreshScreen));
                        Cursor.Current = Cursors.Default;
                        this.Invoke(new UpdateMisc(RefreshScreen));
                        UpdateTextCallBack newDesc13 = new UpdateTextCallBack(UpdateProgress);
                        this.Invoke(newDesc13, new object[] { "10" });
                    }
                    else
                    {
                        // Without AutoMode and without ManualRcv, only an explicit send transfers.
                        // That call skips the SendFilesEnabled check, but SendAutomatic still
                        // requires HostDirSendAll True.
                        if (QuickMode.ManualSnd)
                        {
                            this.Invoke(new UpdateMisc(RefreshScreen));
                            SendAutomatic(DeviceRapi);
                            UpdateTextCallBack newDesc21 = new UpdateTextCallBack(UpdateProgress);
                            this.Invoke(newDesc21, new object[] { "10" });
                        }
                      }
                    this.Invoke(new UpdateMisc(RefreshScreen));
                }
                else this.Invoke(new UpdateMisc(RefreshScreen));
                test = PalCom.ComSettings.settings["ExeAuto"].ToString();
                #region Autostart
                // With ExeAuto True, the configured program starts during the session if its file
                // exists, and the session does not wait for it. RunViews skips it in that case.
                if (test=="True") //Exe Auto is enabled
                {
                    if (File.Exists(PalCom.ComSettings.settings["ExeFileName"].ToString()))
                    {
                        UpdateTextCallBack newDesc20 = new UpdateTextCallBack(UpdateProgress);
                        this.Invoke(newDesc20, new object[] { "10" });
                        Process RunProcess = new Process();
                        RunProcess.StartInfo.Arguments = PalCom.ComSettings.settings["ExeArguments"].ToString();
                        RunProcess.StartInfo.FileName = PalCom.ComSettings.settings["ExeFileName"].ToString();
                        RunProcess.Start();
                        UpdateTextCallBack newDesc18 = new UpdateTextCallBack(UpdateProgress);
                        this.Invoke(newDesc18, new object[] { "10" });
                    }
                }
                #endregion

                // Add to validate time on device
                if (PalCom.ComSettings.settings["SyncTime"].ToString() == "True") PalCom.UpdateClock(DeviceRapi);
                // UpdEvt is raised only for Active-event sessions while the advanced dialog is
                // open. InvokeCalled is cleared after the final reset.
                if (QuickMode.InvokeCalled) if (AdvanceDisplay) UpdEvt();
                this.Invoke(new UpdateMisc(ProgressReset));
                QuickMode.InvokeCalled = false;

            }
        }
        

        /// <summary>
        /// Pulls each file from the device's OutgoingDirectory into HostDirIn, or into its
        /// per-serial subfolder when HostUseDir is True, and records the host paths in DwnList. An
        /// existing host file is replaced when HostReplace is True, appended to when HostAppend is
        /// True, and otherwise left and reported as a duplicate. New files go through CopyFiles2.
        /// </summary>
        private void CopyAutomatic(RAPI DeviceRapi)
        {
            string fileNameIn = "";
            string fileNameOut = "";
            DwnList = null;
            
            
            // A missing HostDirIn stops the download with a message box, shown even when the form
            // is minimised.
            if (Directory.Exists(PalCom.ComSettings.settings["HostDirIn"].ToString()))
            {
                if (PalCom.ComSettings.settings["HostDirGetAll"].ToString() == "True")
                {
                    // HostCopytoBackup runs before connecting. It moves the existing host files
                    // aside, so the File.Exists check below finds nothing and CopyFiles2 is used.
                    // With HostAppend true they are copied instead and stay in place to be
                    // appended to.
                    if (PalCom.ComSettings.settings["HostBackupDup"].ToString() == "True")
                        HostCopytoBackup();
                   
                    // Connect, then a one second wait. If the connection is not up afterwards,
                    // nothing is copied and DwnList stays null.
                    DeviceRapi.Connect(true);
                    Thread.Sleep(1000);
                    if (DeviceRapi.Connected)
                    {
                        try
                        {
                            // OutgoingDirectory comes from the device Pal.xml that
                            // ActSyncGetPalXml loaded. A null listing leaves DwnList null.
                            FileList DeviceList = DeviceRapi.EnumFiles(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\*.*");
                            if (DeviceList != null)
                            {
                                // DwnList is sized to the whole listing and indexed by i, so the
                                // Backup entry and rejected names leave null gaps, which RunViews
                                // skips.
                                DwnList = new String[DeviceList.Count];
                                for (int i = 0; i < DeviceList.Count; i++)
                                {
                                    // The device-side Backup folder, compared without regard to
                                    // case, is not downloaded.
                                    if (DeviceList[i].FileName.ToLower() != "backup")
                                    {
                                        if (PalCom.ComSettings.settings["HostUseDir"].ToString() == "True")
                                        {
                                            fileNameIn = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + PalCom.SerNum + "\\" + DeviceList[i].FileName;
                                            // The check is made against HostDirIn itself, not
                                            // against the per-serial subfolder.
                                            if (!IsInsideFolder(PalCom.ComSettings.settings["HostDirIn"].ToString(), fileNameIn))
                                            {
                                                PalCom.LogActivity(ManualRcv, "status", "Invalid file name " + fileNameIn, "");
                                                continue;
                                            }
                                            DwnList[i] = fileNameIn;

                                            // The per-serial folder is created on first use, after
                                            // the name has passed the check.
                                            if (!Directory.Exists(PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + PalCom.SerNum))
                                            {
                                                Directory.CreateDirectory(PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + PalCom.SerNum);
                                            
                                            }
                                        }
                                        else
                                        {
                                            fileNameIn = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + DeviceList[i].FileName;
                                            // Names that resolve outside HostDirIn are logged and
                                            // skipped. Example: with HostDirIn C:\In, a device
                                            // name ..\x.csv resolves to C:\x.csv and is skipped.
                                            if (!IsInsideFolder(PalCom.ComSettings.settings["HostDirIn"].ToString(), fileNameIn))
                                            {
                                                PalCom.LogActivity(ManualRcv, "status", "Invalid file name " + fileNameIn, "");
                                                continue;
                                            }
                                            DwnList[i] = fileNameIn;

                                        }
                                        // fileNameOut is the source path on the device.
                                        // CopyFileFromDevice takes the host path first and the
                                        // device path second.
                                        fileNameOut = PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\" + DeviceList[i].FileName;
                                        bool replace;
                                        if (PalCom.ComSettings.settings["HostReplace"].ToString() == "True") replace = true; else replace = false;

                                        // An existing host file follows HostReplace first and then
                                        // HostAppend. With neither set, the file is not
                                        // downloaded; it is logged as a duplicate, reported by
                                        // message box or balloon, and the loop moves on to the
                                        // next file.
                                        if (File.Exists(fileNameIn))
                                        {
                                            if (replace)
                                            {
                                                CopyFiles(DeviceRapi, fileNameIn, fileNameOut);
                                            }
                                            else
                                            {
                                                if (PalCom.ComSettings.settings["HostAppend"].ToString() == "True")
                                                {
                                                    AppendFiles(DeviceRapi, fileNameIn, fileNameOut);

                                                }
                                                else
                                                {
                                                    PalCom.LogActivity(ManualRcv, "status", "Duplicate file " + fileNameIn, "");
                                                    if (this.WindowState == FormWindowState.Normal)
                                                    {
                                                        MessageBox.Show(this, "Download Failed\nCheck log for errors", "Device Error");
                                                    }
                                                    else
                                                    {
                                                        if (InvokeCalled)
                                                        {
                                                            UpdateTxtThree newDesc31 = new UpdateTxtThree(ChangeNotifyIcon);
                                                            this.Invoke(newDesc31, new object[] { "error", "Automatic Download Failed", "Duplicate file check log for errors" });
                                                        }
                                                        else ChangeNotifyIcon("error", "Download Failed", "Duplicate file check log for errors");

                                                    }
                                                    PalCom.LogActivity(ManualRcv, "error", "Download Failed", "Device Error");
                                                    
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A host file that does not exist yet is copied
                                            // without the in-use check that CopyFiles makes.
                                            CopyFiles2(DeviceRapi, fileNameIn , fileNameOut);

                                        }
                                    }
                                }
                                

                            }
                            else DwnList = null;
                        }
                        catch
                        {
                            // Any exception while listing or copying ends the loop. It is reported
                            // by a message box in Normal, otherwise by an error balloon, through
                            // Invoke for Active-event sessions, and then logged.
                            if (this.WindowState == FormWindowState.Normal)
                            {
                                MessageBox.Show(this, "Download Failed\nCheck log for errors", "Device Error");
                            }
                            else
                            {
                                if (InvokeCalled)
                                {
                                    UpdateTxtThree newDesc31 = new UpdateTxtThree(ChangeNotifyIcon);
                                    this.Invoke(newDesc31, new object[] { "error", "Automatic Download Failed", "Device error check log" });
                                }
                                else ChangeNotifyIcon("error", "Download Failed", "Device error check log");
                            }
                            PalCom.LogActivity(ManualRcv, "error", "Download Failed", "Device Error");
                        }
                    }

                    // The device is disconnected here and again at the end if it is still
                    // connected, so it is left disconnected on every path.
                    DeviceRapi.Disconnect();
                   
                }
            }
            else
            {
                MessageBox.Show(this, PalCom.ComSettings.settings["HostDirIn"].ToString() + " does not exist", "Automatic Mode Directory Errors");

            }

            if (DeviceRapi.Connected) DeviceRapi.Disconnect();

        }
        /// <summary>
        /// Replaces an existing host file. If it is not in use, the host copy is deleted and pulled
        /// again from the device. Then, when DeviceBkFile is True, the device file is copied into a
        /// Backup subfolder of OutgoingDirectory, and when DeviceRmFile is True it is removed from
        /// the device. A file in use is logged and left as it is.
        /// </summary>
        private void CopyFiles(RAPI DeviceRapi, string destName, string outName)
        {
            string DeviceBackup = "";
            int i = 0;
            if (!FileInUse(destName))
            {
                // The host file is deleted before the copy, so a failed copy leaves no host file.
                File.Delete(destName);
                PalCom.LogActivity(ManualRcv, "deletedevice", "", destName);
                try
                {
                    DeviceRapi.CopyFileFromDevice(destName, outName);
                    PalCom.LogActivity(ManualRcv, "copyfrom", outName, destName);
                    if (PalCom.ComSettings.settings["DeviceBkFile"].ToString() == "True")
                    {
                        if (!DeviceRapi.DeviceFileExists(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup"))
                            DeviceRapi.CreateDeviceDirectory(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup");
                        // i is the position of the last backslash in the device path, so
                        // Substring(i) keeps that backslash and the name. Example: \Pal\Out\a.csv
                        // gives \a.csv, and the backup target is OutgoingDirectory\Backup\a.csv.
                        DeviceBackup = outName;
                        i = DeviceBackup.LastIndexOf("\\");
                        // An older backup of the same name is deleted first so the new copy can be
                        // written.
                        if (DeviceRapi.DeviceFileExists(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i)))
                        {
                            DeviceRapi.DeleteDeviceFile(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                            PalCom.LogActivity(ManualRcv, "deletedevice", "", PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                        }

                        DeviceRapi.CopyFileOnDevice(outName, PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                        PalCom.LogActivity(ManualRcv, "copyto", outName, PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                    }
                    // The device file is removed only after the host copy and the backup have
                    // succeeded, since any earlier exception jumps to the catch.
                    if (PalCom.ComSettings.settings["DeviceRmFile"].ToString() == "True")
                    {
                        DeviceRapi.DeleteDeviceFile(outName);
                        PalCom.LogActivity(ManualRcv, "deletedevice", "", outName);
                    }
                }
                catch
                {
                    PalCom.LogActivity(ManualRcv, "status", "Device Read Error", "");
                    
                    if (InvokeCalled)
                    {
                        UpdateTxtThree newDesc31 = new UpdateTxtThree(ChangeNotifyIcon);
                        this.Invoke(newDesc31, new object[] { "error", "Device Error", "Contact supervisor" });
                    }
                    else ChangeNotifyIcon("error", "Device Error","Contact supervisor");
                }

            }
            else
            {
                PalCom.LogActivity(ManualRcv, "status", "File is in use " + destName, "");
                // For a file in use, Normal shows a message box. Other states show an error
                // balloon, through Invoke when the session came from the Active event.
                if (this.WindowState == FormWindowState.Normal) MessageBox.Show("File " + destName + " is in use\n File was not downloaded");
                else
                {
                    if (InvokeCalled)
                    {
                        UpdateTxtThree newDesc31 = new UpdateTxtThree(ChangeNotifyIcon);
                        this.Invoke(newDesc31, new object[] { "error", "Copy Error" ,"File in use see log" });
                    }
                    else ChangeNotifyIcon("error", "Copy Error", "File in use see log");

                }

            }
        }
        /// <summary>
        /// Appends a device file to an existing host file. The device file is pulled to
        /// destName.tmp, copied onto the host file line by line and the temp file deleted. Device
        /// backup and removal then follow the same settings as in CopyFiles.
        /// </summary>
        private void AppendFiles(RAPI DeviceRapi, string destName, string outName)
        {
            string DeviceBackup = "";
            int i = 0;
            String outNameTmp = destName + ".tmp";
            // A temp file left from an earlier run is removed first.
            if (File.Exists(outNameTmp)) File.Delete(outNameTmp);

            if (!FileInUse(destName))
            {
                DeviceRapi.CopyFileFromDevice(outNameTmp, outName);
                PalCom.LogActivity(ManualRcv, "copyfrom", outName, outNameTmp);
                string line = "";
                // Each line is added with File.AppendAllText and a CRLF, even a last line that had
                // no line break. Example: a temp file holding a and b adds a CRLF b CRLF. Each
                // line requests two 1-point progress steps, which UpdateProgress drops once the
                // bar is above 90.
                System.IO.StreamReader inFile = new StreamReader(outNameTmp);
                while (!inFile.EndOfStream)
                {
                    UpdateTextCallBack newDesc = new UpdateTextCallBack(UpdateProgress);
                    this.Invoke(newDesc, new object[] { "1" });
                    line = inFile.ReadLine();
                    File.AppendAllText(destName, line + "\r\n");
                    if (!ProgressAtEnd())
                    {
                        UpdateTextCallBack newDesc2 = new UpdateTextCallBack(UpdateProgress);
                        this.Invoke(newDesc2, new object[] { "1" });
                    }
                
                }
                // Closing the reader releases the temp file, so File.Delete can remove it.
                inFile.Close();

                PalCom.LogActivity(ManualRcv, "Append", outNameTmp, destName);
                File.Delete(outNameTmp);

                if (PalCom.ComSettings.settings["DeviceBkFile"].ToString() == "True")
                {
                    if (!DeviceRapi.DeviceFileExists(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup"))
                        DeviceRapi.CreateDeviceDirectory(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup");
                    DeviceBackup = outName;
                    i = DeviceBackup.LastIndexOf("\\");
                    if (DeviceRapi.DeviceFileExists(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i)))
                    {
                        DeviceRapi.DeleteDeviceFile(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                        PalCom.LogActivity(ManualRcv, "deletedevice", "", PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                    }
                    DeviceRapi.CopyFileOnDevice(outName, PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                    PalCom.LogActivity(ManualRcv, "copyto", outName, PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                }
                if (PalCom.ComSettings.settings["DeviceRmFile"].ToString() == "True")
                {
                    DeviceRapi.DeleteDeviceFile(outName);
                    PalCom.LogActivity(ManualRcv, "deletedevice", "", outName);
                }
                

            }
            else
            {
                PalCom.LogActivity(ManualRcv, "status", "File is in use " + destName, "");
                // When minimised, only the first in-use error gets a balloon, guarded by
                // FileErrorOnce. In other states a message box is shown each time.
                if (this.WindowState == FormWindowState.Minimized)
                {
                    if (!QuickMode.FileErrorOnce)
                    {
                        if (InvokeCalled)
                        {
                            UpdateTxtThree newDesc31 = new UpdateTxtThree(ChangeNotifyIcon);
                            this.Invoke(newDesc31, new object[] { "error", "Receive File", "File in use see log file" });
                        }
                        else ChangeNotifyIcon("error", "Receive File", "File in use see log file");
                        QuickMode.FileErrorOnce = true;
                    }

                }
                else MessageBox.Show("File " + destName + " is in use\n File was not downloaded", "Pal Communicator Error");

            }
        }
        /// <summary>
        /// Pulls a device file to a host path that does not exist yet, without the in-use check. It
        /// then applies the same optional device backup and removal as CopyFiles and reports device
        /// errors by balloon.
        /// </summary>
        private void CopyFiles2(RAPI DeviceRapi, string destName, string outName)
        {
            string DeviceBackup = outName;
            int i = DeviceBackup.LastIndexOf("\\") + 1;
         
                try
                {
                    DeviceRapi.CopyFileFromDevice(destName, outName);
                    PalCom.LogActivity(ManualRcv, "copyfrom", outName, destName);
                    if (PalCom.ComSettings.settings["DeviceBkFile"].ToString() == "True")
                    {
                        if (!DeviceRapi.DeviceFileExists(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup"))
                            DeviceRapi.CreateDeviceDirectory(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup");
                        DeviceBackup = outName;
                        i = DeviceBackup.LastIndexOf("\\");
                        if (DeviceRapi.DeviceFileExists(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i)))
                        {
                            DeviceRapi.DeleteDeviceFile(PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                            PalCom.LogActivity(ManualRcv, "deletedevice", "", PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                        }

                        DeviceRapi.CopyFileOnDevice(outName, PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                        PalCom.LogActivity(ManualRcv, "copyto", outName, PalCom.DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + DeviceBackup.Substring(i));
                    }
                    if (PalCom.ComSettings.settings["DeviceRmFile"].ToString() == "True")
                    {
                        DeviceRapi.DeleteDeviceFile(outName);
                        PalCom.LogActivity(ManualRcv, "deletedevice", "", outName);
                    }
                }
                catch 
                {
                    PalCom.LogActivity(ManualRcv, "status", "Device Read Error", "");
                    if (InvokeCalled)
                    {
                        UpdateTxtThree newDesc31 = new UpdateTxtThree(ChangeNotifyIcon);
                        this.Invoke(newDesc31, new object[] { "error", "Device Error", "Contact supervisor" });
                    }
                    else ChangeNotifyIcon("error", "Device Error", "Contact supervisor");
                }
             
            

        }
        /// <summary>
        /// Clears the download target before a download by moving its host files into a Backup
        /// subfolder, or copying them when HostAppend is true so they remain to be appended to.
        /// With HostUseDir True the target is HostDirIn\SerNum and its Backup folder is emptied
        /// first. Otherwise the target is HostDirIn, and only same-named backups are replaced.
        /// </summary>
        private void HostCopytoBackup()
        {
            string HostBackup, HostOut;
            Boolean HostAppend = false;
            if (PalCom.ComSettings.settings["HostAppend"].ToString().ToLower() == "true")
                HostAppend = true;
            if (PalCom.ComSettings.settings["HostUseDir"].ToString() == "True")
            {
                HostBackup = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + PalCom.SerNum + "\\" + "Backup";
                HostOut = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + PalCom.SerNum;
                // The serial number forms part of the path, so a value that resolves outside
                // HostDirIn is logged and the backup is skipped.
                if (!IsInsideFolder(PalCom.ComSettings.settings["HostDirIn"].ToString(), HostOut))
                {
                    PalCom.LogActivity(false, "status", "Invalid serial number " + PalCom.SerNum, "");
                    return;
                }
                if (!Directory.Exists(HostBackup))
                {
                    Directory.CreateDirectory(HostBackup);
                }
                else
                {
                    // Only files are deleted; subfolders of Backup stay.
                    string[] fileList = Directory.GetFiles(HostBackup);
                    foreach (String filename in fileList)
                    {
                         File.Delete(filename); 
                    }
                }
                if (Directory.Exists(HostOut))
                {
                    string[] fileList = Directory.GetFiles(HostOut);
                    if (fileList.Length > 0)
                    {
                        foreach (String filename in fileList)
                        {
                            // The part after the last slash or backslash is the file name.
                            // Directory.GetFiles lists only files, so the Backup folder itself is
                            // never moved.
                            int i = filename.LastIndexOfAny(new char[] { '\\', '/' });
                            string tmp_str = filename.Substring(i + 1, filename.Length - (i + 1));
                            if (!HostAppend)
                                File.Move(filename, HostBackup + "\\" + tmp_str);
                            else
                                File.Copy(filename, HostBackup + "\\" + tmp_str);
                                
                            PalCom.LogActivity(false, "hostmove", filename, HostBackup + "\\" + tmp_str);
                        }
                    }
                }
            }
            else
            {
                // In the shared-folder mode, the Backup folder is not emptied. Instead, each
                // same-named backup is deleted just before its replacement is moved (or, when
                // appending, copied) in.
                HostBackup = PalCom.ComSettings.settings["HostDirIn"].ToString() + "\\" + "Backup";
                HostOut = PalCom.ComSettings.settings["HostDirIn"].ToString();
                if (!Directory.Exists(HostBackup)) Directory.CreateDirectory(HostBackup);
                if (Directory.Exists(HostOut))
                {
                    string[] fileList = Directory.GetFiles(HostOut);
                    int i = 0;
                    if (fileList.Length > 0)
                    {

                        foreach (String filename in fileList)
                        {
                            // fileList[i], with i counted by hand, is the same element as filename
                            // in this loop.
                            String filenamenopath = fileList[i];
                            int j = filenamenopath.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                            if (File.Exists(HostBackup + "\\" + filenamenopath.Substring(j)))
                            {
                                File.Delete(HostBackup + "\\" + filenamenopath.Substring(j));
                                PalCom.LogActivity(false, "deletedevice", "", HostBackup + "\\" + filenamenopath.Substring(j));
                            }
                            // When appending, the host file stays in place to be appended to.
                            if (!HostAppend)
                                File.Move(fileList[i], HostBackup + "\\" + filenamenopath.Substring(j));
                            else
                                File.Copy(fileList[i], HostBackup + "\\" + filenamenopath.Substring(j));
                            PalCom.LogActivity(false, "hostmove", HostOut + filenamenopath.Substring(j) , HostBackup + "\\" + filenamenopath.Substring(j));
                            i++;

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Copies each file in HostDirOut to the device's IncommingDirectory. With DeviceRmDup
        /// True, a device file of the same name is deleted first. Otherwise an existing device file
        /// makes that file's send fail with a logged duplicate error. Nothing is sent when the
        /// incoming path is not a directory on the device.
        /// </summary>
        private void SendAutomatic(RAPI DeviceRapi)
        {
            // This changes the Data selection to Send, so a later Transfer click sends even after
            // a Receive or Send / Receive run has called this method.
            receiveToolStripMenuItem.Checked = false; sendToolStripMenuItem.Checked = true; sendRcvToolStripMenuItem.Checked = false;
            string fileNameIn = "";

                if (Directory.Exists(PalCom.ComSettings.settings["HostDirOut"].ToString()))
                {
                    if (PalCom.ComSettings.settings["HostDirSendAll"].ToString() == "True")
                    {
 
                        if (Directory.Exists(PalCom.ComSettings.settings["HostDirOut"].ToString()))
                        {
                            string[] fileList = Directory.GetFiles(PalCom.ComSettings.settings["HostDirOut"].ToString());
                            // An empty HostDirOut never connects to the device.
                            if (fileList.Length > 0)
                            {
                                DeviceRapi.Connect(true);
                                // FileDisplayOnce is cleared so the minimised progress balloon can
                                // show again for the send phase.
                                FileDisplayOnce = false;
                                foreach (String filename in fileList)
                                {
                                    int i = filename.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                                    String filenamenopath = filename.Substring(i);
                                    // The device backup runs once for each host file being sent.
                                    // Each run reconnects, copies the whole incoming folder again,
                                    // and then disconnects, so the send connects once more.
                                    if (PalCom.ComSettings.settings["DeviceRcvBkup"].ToString() == "True")
                                    {
                                        DeviceCopytoBackup(DeviceRapi);
                                        DeviceRapi.Connect(true);
                                    }

                                    // While the connection is down, the file is skipped without a
                                    // message and the loop continues.
                                    if (DeviceRapi.Connected)
                                    {

                                        fileNameIn = PalCom.DeviceSettings.settings["IncommingDirectory"].ToString();
                                        try
                                        {
                                            // The listing is used only for the DeviceRmDup delete.
                                            // A null listing skips that delete.
                                            FileList DeviceList = DeviceRapi.EnumFiles(fileNameIn+"\\*.*");
                                            if (PalCom.ComSettings.settings["DeviceRmDup"].ToString() == "True")
                                            {
                                                if (DeviceList != null)
                                                {
                                                    for (int j = 0; j < DeviceList.Count; j++)
                                                    {
                                                        String DeviceFileName = DeviceList[j].FileName;
                                                        if (DeviceFileName == filenamenopath)
                                                        {
                                                            DeviceRapi.DeleteDeviceFile(fileNameIn + "\\" + DeviceFileName);
                                                            PalCom.LogActivity(false, "deletedevice", "", fileNameIn + "\\" + DeviceFileName);
                                                        }

                                                    }
                                                }
                                            }
                                            // ValidateDeviceDir returns false on any error, so a
                                            // missing incoming folder skips the file without a
                                            // message.
                                            if (ValidateDeviceDir(DeviceRapi, fileNameIn))
                                            {
                                                // An existing device file is never overwritten. The
                                                // duplicate is logged, reported by message box or
                                                // balloon, and FileErrorOnce is set when minimised.
                                                if (DeviceRapi.DeviceFileExists(fileNameIn + "\\" + filenamenopath))
                                                {
                                                    PalCom.LogActivity(QuickMode.ManualSnd, "status", "Duplicate files " + fileNameIn + "\\" + filenamenopath, "");
                                                    PalCom.LogActivity(QuickMode.ManualSnd, "error", "Automatic Upload Failed", "Device Error");
                                                    if (this.WindowState == FormWindowState.Normal)
                                                    {
                                                        MessageBox.Show(this, "Automatic Upload Failed\nCheck log for errors", "Device Error");
                                                    }
                                                    else
                                                    {
                                                        ChangeNotifyIcon("error", "Send file is in error", "Please see log file for results");
                                                        QuickMode.FileErrorOnce = true;

                                                    }
                                                }
                                                else
                                                {
                                                    DeviceRapi.CopyFileToDevice(filename, fileNameIn + "\\" + filenamenopath);
                                                    PalCom.LogActivity(QuickMode.ManualSnd, "copyfrom", filename, fileNameIn + "\\" + filenamenopath);
                                                }
                                            }

                                        }
                                        catch
                                        {
                                            // Any failure while listing, deleting, checking or
                                            // copying is logged and reported, and the loop goes on
                                            // with the next file.
                                            PalCom.LogActivity(QuickMode.ManualSnd, "error", "Automatic Upload Failed", "Device Error");
                                            
                                            if (this.WindowState == FormWindowState.Normal)
                                            {
                                                MessageBox.Show(this, "Automatic Upload Failed\nCheck log for errors", "Device Error");
                                            }
                                            else
                                            {
                                                ChangeNotifyIcon("error", "Send file is in error", "Please see log file for results");
                                                QuickMode.FileErrorOnce = true;
                                            
                                            }
                                            
                                            
                                        }

                                        
                                        
                                    }

                                }
                                DeviceRapi.Disconnect();
                            }
                        }
                    }
                }
                else
                {
                    // A missing HostDirOut is reported by message box in Normal and by balloon in
                    // any other state, including Maximized.
                    if (this.WindowState == FormWindowState.Normal) MessageBox.Show(this, PalCom.ComSettings.settings["HostDirOut"].ToString() + " does not exist", "Automatic Mode Directory Errors");
                    else
                    {
                        ChangeNotifyIcon("error", "Send File Error", "Directory does not Exist");
                    }
                
                }
            
            if (DeviceRapi.Connected)  DeviceRapi.Disconnect();

        }
        /// <summary>
        /// Copies each entry of the device's IncommingDirectory, other than Backup, into
        /// IncommingDirectory\Backup, replacing same-named backups, then disconnects. SendAutomatic
        /// calls it before each host file it sends, so files sent earlier in the same run are
        /// backed up again on the next call.
        /// </summary>
        private void DeviceCopytoBackup(RAPI DeviceRapi)
        {
            String fileNameIn = "";
            DeviceRapi.Connect(true);
            if (DeviceRapi.Connected)
            {
                fileNameIn = PalCom.DeviceSettings.settings["IncommingDirectory"].ToString();
                if (DeviceRapi.DeviceFileExists(fileNameIn))
                {
                    FileList DeviceList = DeviceRapi.EnumFiles(fileNameIn + "\\*.*");
                    if (DeviceList != null)
                    {
                        for (int j = 0; j < DeviceList.Count; j++)
                        {
                            if (DeviceList[j].FileName.ToLower() != "backup")
                            {
                                if (!DeviceRapi.DeviceFileExists(fileNameIn + "\\Backup"))
                                    DeviceRapi.CreateDeviceDirectory(fileNameIn + "\\Backup");
                                // LastIndexOf returns -1 when there is no backslash, so adding 1
                                // gives 0 and the whole name is kept.
                                int i = DeviceList[j].FileName.LastIndexOf("\\") + 1;
                                String BackupFile = DeviceList[j].FileName.Substring(i);
                                if (DeviceRapi.DeviceFileExists(fileNameIn + "\\Backup\\" + BackupFile))
                                {
                                    DeviceRapi.DeleteDeviceFile(fileNameIn + "\\Backup\\" + BackupFile);
                                    PalCom.LogActivity(false, "deletedevice", "", fileNameIn + "\\Backup\\" + BackupFile);
                                }
                                DeviceRapi.CopyFileOnDevice(fileNameIn + "\\" + DeviceList[j].FileName, fileNameIn + "\\Backup\\" + BackupFile);
                                PalCom.LogActivity(false, "devicecopy", fileNameIn + "\\" + DeviceList[j].FileName, fileNameIn + "\\Backup\\" + BackupFile);
                            }

                        }
                    }
                }
            }

            if (DeviceRapi.Connected) DeviceRapi.Disconnect();


  
        }
        /// <summary>
        /// Returns true when path, fully resolved, starts with baseDir plus a trailing backslash,
        /// compared without regard to case. The added backslash keeps C:\In2\a from counting as
        /// inside C:\In, and baseDir itself does not count as inside. Relative inputs resolve
        /// against the current directory, and any exception from resolving gives false.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            try
            {
                string root = Path.GetFullPath(baseDir.TrimEnd('\\') + "\\");
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true only when the device attributes equal Directory exactly. A directory with
        /// any other attribute bit set compares unequal, and any exception gives false.
        /// </summary>
        private bool ValidateDeviceDir(RAPI DeviceRapi, String dirname)
        {
            bool rv = false;
            try
            {
                if (DeviceRapi.GetDeviceFileAttributes(dirname) == RAPI.RAPIFileAttributes.Directory) rv = true;
            }
            catch
            {
            }
            return rv;
            
                        
        }

        /// <summary>
        /// Identifies the device and finds its Pal folder. A device counts as Velrara when
        /// \windows\dl_platform_name.txt exists on it. The root is scanned, skipping a fixed list
        /// of system folders. In each remaining folder, the first directory whose name contains pal
        /// sets PalPath, and below a velrara folder the search goes one level deeper. When a folder
        /// is found, the device XML and the serial number are fetched. PalDirFound is reset to
        /// false on every call.
        /// </summary>
        public void ActSyncFindGetXml(RAPI DeviceRapi)
        {
            PalCom.PalDirFound = false;
            // When no device is present, DeviceError is set, which makes DeviceIsConnected stop.
            if (DeviceRapi.DevicePresent)
            {
                FileList rootDirList;
                FileList dirContentList;
                string fileStr;
                DeviceRapi.Connect(true);
                Thread.Sleep(1000);
                if (DeviceRapi.Connected)
                {
                    // Status text goes through Invoke only for Active-event sessions; otherwise
                    // StatusMsg is called directly.
                    if (InvokeCalled)
                    {
                        UpdateTextCallBack newDesc = new UpdateTextCallBack(StatusMsg);
                        this.Invoke(newDesc, new object[] { "Validating device is Velrara" });
                    }
                    else StatusMsg("Validating device is Velrara");
                    try
                    {
                        // This if has no braces, so the inner if and its else form its only
                        // statement.
                        if (DeviceRapi.DevicePresent && DeviceRapi.Connected)

                            if (DeviceRapi.DeviceFileExists("\\windows\\dl_platform_name.txt"))
                            {
                                VelraraUnit = true;
                                if (DeviceRapi.Connected)
                                {
                                    if (InvokeCalled)
                                    {
                                        UpdateTextCallBack newDesc = new UpdateTextCallBack(StatusMsg);
                                        this.Invoke(newDesc, new object[] { "Finding Pal directory on the device" });
                                    }
                                    else StatusMsg("Finding Pal directory on the device");
                                    try
                                    {
                                        rootDirList = DeviceRapi.EnumFiles("\\*.*");
                                        if (rootDirList != null && rootDirList.Count > 0)
                                    {
                                        for (int i=0;i < rootDirList.Count;i++)
                                        {
                                            fileStr = rootDirList[i].FileName;

                                            dirContentList = null;
                                            // These root folders, compared in lower case, are not
                                            // searched. Every other root entry is listed one level
                                            // down.
                                            switch (fileStr.ToLower())
                                        {
                                        case "windows":
                                            break;
                                        case "network":
                                            break;
                                        case "recycled":
                                            break;
                                        case "recycle bin":
                                            break;
                                        case "temp":
                                            break;
                                        case "music":
                                            break;
                                        case "connmgr":
                                            break;
                                        case "databases":
                                            break;
                                        case "documents and settings":
                                            break;
                                        case "application data":
                                            break;
                                        case "profiles":
                                            break;
                                        default:
                                            dirContentList = DeviceRapi.EnumFiles("\\" + fileStr + "\\*.*");
                                            break;
                                        }
                                        // From here on fileStr holds the lower-cased child name,
                                        // so PalPath joins the root name as listed with a
                                        // lower-cased child. Example: root Program Files and child
                                        // PalClient give \Program Files\palclient.
                                        if (dirContentList != null)
                                        {
                                            for (int j = 0; j < dirContentList.Count; j++)
                                            {
                                                fileStr = dirContentList[j].FileName.ToLower();
                                                
                                                if (!PalCom.PalDirFound)
                                                {
                                                    switch (fileStr.ToLower())
                                                    {

                                                        // Below a "velrara" folder, the search goes one
                                                        // level deeper. The first directory whose lower-case
                                                        // name contains "pal" becomes PalPath.
                                                        case "velrara":
                                                            FileList palDirList = DeviceRapi.EnumFiles("\\" + rootDirList[i].FileName + "\\" + fileStr + "\\*.*");
                                                            // continue here moves the child loop on to the next
                                                            // entry when the velrara folder cannot be listed.
                                                            if (palDirList == null) continue;
                                                            for (int k = 0; k < palDirList.Count; k++)
                                                            {
                                                                String palDir = palDirList[k].FileName.ToLower();
                                                                if (palDir.IndexOf("pal", 0) > -1)
                                                                {
                                                                    try
                                                                    {
                                                                        if (DeviceRapi.GetDeviceFileAttributes("\\" + rootDirList[i].FileName + "\\" + fileStr + "\\" + palDir) == RAPI.RAPIFileAttributes.Directory)
                                                                        {
                                                                            PalCom.PalDirFound = true;
                                                                            PalCom.PalPath = "\\" + rootDirList[i].FileName + "\\" + fileStr + "\\" + palDir;
                                                                            // Setting i to Count ends the root loop after this
                                                                            // folder's entries. The PalDirFound check skips any
                                                                            // further match.
                                                                            i = rootDirList.Count;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        // An error while reading attributes shows a message,
                                                                        // and the search goes on with the next entry.
                                                                        MessageBox.Show(this, "Active Sync or WMDC Error\nTry again");
                                                                    }
                                                                }

                                                            }
                                                            break;
                                                        default:
                                                            if (fileStr.IndexOf("pal", 0) > -1)
                                                            {
                                                                try
                                                                {
                                                                    if (DeviceRapi.GetDeviceFileAttributes("\\" + rootDirList[i].FileName + "\\" + fileStr) == RAPI.RAPIFileAttributes.Directory)
                                                                    {
                                                                        PalCom.PalDirFound = true;
                                                                        PalCom.PalPath = "\\" + rootDirList[i].FileName + "\\" + fileStr;

                                                                        i = rootDirList.Count;
                                                                        // This break leaves only the switch. The child loop
                                                                        // continues, but PalDirFound makes it skip the
                                                                        // remaining entries.
                                                                        break;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    MessageBox.Show(this, "Active Sync or WMDC Error\nTry again");
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                
                                            }
                                        }
                                        }
                                        // Once the folder is found, the device is disconnected so
                                        // that ActSyncGetPalXml and ActSyncGetDeviceID can each
                                        // connect again. Each of the three steps adds 10 to the
                                        // bar.
                                        if (PalCom.PalDirFound)
                                        {
                                            if (InvokeCalled)
                                            {
                                                UpdateTextCallBack newDesc90 = new UpdateTextCallBack(UpdateProgress);
                                                this.Invoke(newDesc90, new object[] { "10" });
                                            }
                                            else UpdateProgress("10");

                                            DeviceRapi.Disconnect();
                                                ActSyncGetPalXml(DeviceRapi, PalCom.PalPath);
                                            if (InvokeCalled)
                                            {
                                                UpdateTextCallBack newDesc91 = new UpdateTextCallBack(UpdateProgress);
                                                this.Invoke(newDesc91, new object[] { "10" });
                                            }
                                            else UpdateProgress("10");

                                            ActSyncGetDeviceID(DeviceRapi, PalCom.PalPath);
                                            if (InvokeCalled)
                                            {
                                                UpdateTextCallBack newDesc92 = new UpdateTextCallBack(UpdateProgress);
                                                this.Invoke(newDesc92, new object[] { "10" });
                                            }
                                            else UpdateProgress("10");
                                        }
                                    }
                                        else
                                        {
                                            // An empty or unreadable root listing only shows a
                                            // message, and PalDirFound stays false.
                                            MessageBox.Show(this, "Can't read device directories\nRe-dock device");
                                        }

                                    }
                                    catch
                                    {
                                        // The device could not be read: no install offer follows.
                                        MessageBox.Show(this, "Active Sync or WMDC Error\nTry again");
                                        DeviceError = true;
                                    }
                                }

                            }
                            else
                            {
                                // A device without the platform-name file is reported and
                                // VelraraUnit is cleared. PalDirFound stays false, so
                                // DeviceIsConnected shows its not-found message but offers no
                                // install.
                                MessageBox.Show("Not a Velrara Device");
                                VelraraUnit = false;
                            }
                    }
                    catch
                    {

                    }
                }

               
             }
            else DeviceError = true;
            if (DeviceRapi.Connected) DeviceRapi.Disconnect();

        }

        /// <summary>
        /// Copies Pal.xml, PalCollect.xml when present, and ApplicationList.xml from the device Pal
        /// folder into LocalStorage\Configurations\Device, overwriting existing copies. Pal.xml is
        /// then loaded into PalCom.DeviceSettings, which supplies OutgoingDirectory and
        /// IncommingDirectory to CopyAutomatic and SendAutomatic. Any copy failure skips that load
        /// and shows a message, so DeviceSettings keeps its earlier value.
        /// </summary>
        public void ActSyncGetPalXml(RAPI DeviceRapi, String filepathin)
        {
            if (PalCom.PalDirFound)
            {
             // Copy files to the local PC
                if (DeviceRapi.DevicePresent)
                {
                    DeviceRapi.Connect(true);
                    Thread.Sleep(1000);
                    
                    if (DeviceRapi.Connected)
                    {
                        if (!Directory.Exists(PalCom.LocalStorage + "\\Configurations\\Device"))
                        {
                            Directory.CreateDirectory(PalCom.LocalStorage + "\\Configurations\\Device");
                        }

                        if (InvokeCalled)
                        {
                            UpdateTextCallBack newDesc = new UpdateTextCallBack(StatusMsg);
                            this.Invoke(newDesc, new object[] { "Getting files from the device" });
                        }
                        else StatusMsg("Getting files from the device");
                        try
                        {
                            DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\Device\\Pal.xml", filepathin + "\\Pal.xml", true);
                            // PalCollect.xml is fetched only when it exists in the Pal folder
                            // on the device. ApplicationList.xml is fetched every time, and an
                            // exception from that skips loading the device settings.
                            if(DeviceRapi.DeviceFileExists(filepathin+"\\PalCollect.xml"))
                                    DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\Device\\PalCollect.xml", filepathin + "\\PalCollect.xml", true);
                            DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\Device\\ApplicationList.xml", filepathin + "\\ApplicationList.xml", true);
                            // Read Device Xml
                            PalCom.DeviceSettings = new CESettings(PalCom.LocalStorage + "\\Configurations\\Device\\Pal.xml");
                        }
                        catch
                        {
                            MessageBox.Show(this, "Device not connected\nDevice XML");
                        }

                        
                    }

                    // The device is disconnected, then a one second pause follows before the next
                    // step connects.
                    DeviceRapi.Disconnect();
                    Thread.Sleep(1000);
                }
                else DeviceError = true;

            }
            if (DeviceRapi.Connected) DeviceRapi.Disconnect();
        }
        /// <summary>
        /// Reads the serial number from DeviceId.txt in the Pal folder and the device type from
        /// \windows\dl_platform_name.txt, copying each into LocalStorage\Configurations first and
        /// then waiting five seconds. The first line of DeviceID.txt becomes SerNum. A second line
        /// supplies BinVersion and switches the NotePad display on in EditCfg.
        /// </summary>
        public void ActSyncGetDeviceID(RAPI DeviceRapi, String filepathin)
        {
            if (DeviceRapi.DevicePresent)
            {
                
                DeviceRapi.Connect(true);
                Thread.Sleep(1000);
                if (DeviceRapi.Connected)
                {
                    if (InvokeCalled)
                    {
                        UpdateTextCallBack newDesc = new UpdateTextCallBack(StatusMsg);
                        this.Invoke(newDesc, new object[] { "Getting device serial number" });
                    }
                    else StatusMsg("Getting device serial number");
                    try
                    {
                        DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\DeviceID.txt", filepathin + "\\DeviceId.txt", true);
                        Thread.Sleep(5000);
                        StreamReader sr = new StreamReader(PalCom.LocalStorage + "\\Configurations\\DeviceID.txt");
                        PalCom.SerNum = sr.ReadLine();
                        if (!sr.EndOfStream)
                        {
                            string binstr = sr.ReadLine();
                            // These EditCfg changes set neither FileChanged nor the checkboxes, so
                            // they reach disk only if something else marks the settings as
                            // changed.
                            EditCfg.setsetting("DisplayNotePad", "True");
                            EditCfg.setsetting("DisplayExcel", "False");

                            // BinVersion starts two characters after the last equals sign,
                            // skipping the one character that follows it. Example: version= 2.1
                            // gives 2.1. A line without an equals sign is read from index 1.
                            int pos = binstr.LastIndexOf("=") + 2;
                            int len = binstr.Length - pos;
                            PalCom.BinVersion = binstr.Substring(pos, len);
                        }
                        else PalCom.BinVersion = "Not Available";


                        sr.Close();
                        DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\device.txt", "\\windows\\dl_platform_name.txt", true);
                        Thread.Sleep(5000);
                        sr = new StreamReader(PalCom.LocalStorage + "\\Configurations\\device.txt");
                        PalCom.DeviceType = sr.ReadLine();
                        sr.Close();
                    }
                    catch
                    {
                        // The error message appears only if the device is still present, so
                        // undocking during the read shows nothing.
                        if(DeviceRapi.DevicePresent) MessageBox.Show(this, "Device not connected\nDevice ID");
                    }

                    
                }
                if (DeviceRapi.Connected)  DeviceRapi.Disconnect();
            }
            else DeviceError = true;
        }
        
        /// <summary>
        /// The tray item opens the log viewer without blocking.
        /// </summary>
        private void viewLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewLog Vlog = new ViewLog();
            Vlog.Show();
        }

        /// <summary>
        /// Once Load has finished, minimising stores RunState 1 in PalCom.xml, shows the tray icon
        /// and hides the form. Returning to Normal stores RunState 0 and hides the icon. Maximized
        /// changes nothing. Load reads RunState at the next start.
        /// </summary>
        private void QuickStart_Resize(object sender, EventArgs e)
        {
            if (!LoadForm)
            { 
            if (System.Windows.Forms.FormWindowState.Minimized == this.WindowState)
            {
                PalCom.ComSettings.setsetting("RunState", "1");
                PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                ApplNotify.Visible = true;
                this.Hide();
            }
            else
                if (FormWindowState.Normal == this.WindowState)
                {
                    PalCom.ComSettings.setsetting("RunState", "0");
                    PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                    ApplNotify.Visible = false;
                }
            }
        }

        /// <summary>
        /// Setting Maximized and then Normal makes Resize fire with Normal, which writes RunState 0
        /// and hides the tray icon whatever the earlier state was.
        /// </summary>
        private void BtnOpen_Click(object sender, EventArgs e)
        {
            this.Show(); 
            WindowState = FormWindowState.Maximized;
            WindowState = FormWindowState.Normal;
            ApplNotify.Visible = false;
            this.Refresh();
        }

        private void installPalClientToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // DeviceError is cleared before the wizard runs, so the failure text can tell a
            // missing device from a failed install when DeviceError is set by the time the wizard
            // closes.
            DeviceError = false;
            InstallWiz wiz = new InstallWiz();
            wiz.ShowDialog();
            if (InstalledOK)
            {
                ProgressLbl.ForeColor = System.Drawing.Color.Green;
                ProgressLbl.Text = "Pal Client Installed";
                Thread.Sleep(2000);
            }
            else
            {
                ProgressLbl.ForeColor = System.Drawing.Color.Red;
                if (!DeviceError) ProgressLbl.Text = "Pal Client Not Installed"; else ProgressLbl.Text = "Device not connected";
                Thread.Sleep(2000);
                InstalledOK = true;
            }

        }

        /// <summary>
        /// Toggles SyncTime in PalCom.xml only when a Pal folder was found. Switching it on also
        /// updates the device clock at once through a new RAPI object. The final else belongs to
        /// the outer if, so without a Pal folder the label background turns red.
        /// </summary>
        private void syncTimeOnDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(PalCom.PalDirFound)
           if (PalCom.ComSettings.settings["SyncTime"].ToString() == "True")
                {
                    PalCom.ComSettings.setsetting("SyncTime","False");
                    PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                    this.syncTimeOnDeviceToolStripMenuItem.ToolTipText= "Start Syncronizing Time on devices";
                    this.syncTimeOnDeviceToolStripMenuItem.Text = "Start Syncronizing Time on devices";
                    this.Refresh();

                }
                else
                {
                    PalCom.ComSettings.setsetting("SyncTime","True");
                    PalCom.ComSettings.writeSettings(PalCom.LocalStorage + "\\Configurations\\PalCom.xml");
                    this.syncTimeOnDeviceToolStripMenuItem.ToolTipText = "Stop Syncronizing Time";
                    this.syncTimeOnDeviceToolStripMenuItem.Text = "Stop Syncronizing Time on devices";
                    this.Refresh();
                    RAPI device_RAPI = new RAPI();
                    PalCom.UpdateClock(device_RAPI);
                    device_RAPI = null;
                }
            else
            {
                ProgressLbl.BackColor = System.Drawing.Color.Red;
                ProgressLbl.Text = "No Velrara device available";
            }
        }

        private void palClientConfigurationFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Pushes each file from LocalStorage\Configurations\Device\Saved into the device PalPath,
        /// deleting each device copy first. PalPath comes from the last ActSyncFindGetXml run.
        /// Files are skipped while the connection is down.
        /// </summary>
        private void copySavedConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RAPI DeviceRapi= new RAPI();
            if (DeviceRapi.DevicePresent)
            {
                if (Directory.Exists(PalCom.LocalStorage + "\\Configurations\\Device\\Saved"))
                {
                        DeviceRapi.Connect(true);
                        int i;
                        string[] fileList = Directory.GetFiles(PalCom.LocalStorage + "\\Configurations\\Device\\Saved");
                        if (fileList.Length > 0)
                        {
                            foreach (String filename in fileList)
                            {
                                i = filename.LastIndexOfAny(new char[] { '\\', '/' })+1;
                                String filenamenopath = filename.Substring(i);
                                if(DeviceRapi.Connected)
                                {
                                DeviceRapi.DeleteDeviceFile(PalCom.PalPath + "\\" + filenamenopath);
                                String DeviceName = PalCom.PalPath + "\\" + filenamenopath;
                                DeviceRapi.CopyFileToDevice(filename, DeviceName);
                                ProgressLbl.BackColor = System.Drawing.Color.Green;
                                ProgressLbl.Text = "Device Complete";
                                PalCom.LogActivity(true, "copyto", filename, DeviceName);
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("No previously save configurations exist");
                    }
                }
                else
                {
                    ProgressLbl.BackColor = System.Drawing.Color.Red;
                    ProgressLbl.Text = "No Velrara device available";
                }
                // Disconnect runs whether or not a device was present.
                DeviceRapi.Disconnect();
                DeviceRapi = null;
            }

        /// <summary>
        /// Works like the saved push but takes the files from the Configurations folder beside the
        /// executable, leaving out PalCom.xml by an exact, case-sensitive name match. PalCom.xml is
        /// the file LoadConfig reads on the host.
        /// </summary>
        private void copyDefaultConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RAPI DeviceRapi= new RAPI();
            if (DeviceRapi.DevicePresent)
            {
                DeviceRapi.Connect(true);
                int i;
                
                string[] fileList = Directory.GetFiles(PalCom.exePath + "\\Configurations");
	            if (fileList.Length > 0)
                {
                    foreach (String filename in fileList)
                    {
                        i = filename.LastIndexOfAny(new char[] { '\\', '/' }) + 1; 
                        String filenamenopath = filename.Substring(i);
                        if (DeviceRapi.Connected)
                        {
                            if (filenamenopath != "PalCom.xml")
                            {
                                DeviceRapi.DeleteDeviceFile(PalCom.PalPath + "\\" + filenamenopath);
                                String DeviceName = PalCom.PalPath + "\\" + filenamenopath;
                                DeviceRapi.CopyFileToDevice(filename, DeviceName);
                                PalCom.LogActivity(true, "copyto", filename, DeviceName);
                                ProgressLbl.BackColor = System.Drawing.Color.Green;
                                ProgressLbl.Text = "Device Complete";

                            }
                        }  
                    }
                } 
            }
            else
            {
                ProgressLbl.BackColor = System.Drawing.Color.Red;
                ProgressLbl.Text = "No Velrara device available";
            }
            DeviceRapi.Disconnect();
            DeviceRapi = null;
        }

        /// <summary>
        /// Copies the configuration files last fetched into the Device folder to Device\Saved,
        /// asking before overwriting each existing saved file; answering No keeps that file and
        /// moves on. GetFiles lists only files, so the Saved folder is not copied. The finish
        /// message appears whenever the Device folder exists.
        /// </summary>
        private void getConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            if (Directory.Exists(PalCom.LocalStorage + "\\Configurations\\Device"))
            {
                if (!Directory.Exists(PalCom.LocalStorage + "\\Configurations\\Device\\Saved"))
                    Directory.CreateDirectory(PalCom.LocalStorage + "\\Configurations\\Device\\Saved");


                int i;
                string[] fileList = Directory.GetFiles(PalCom.LocalStorage + "\\Configurations\\Device");
                foreach (String filename in fileList)
                {
                    i = filename.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                    String filenamenopath = filename.Substring(i);
                    if (File.Exists(PalCom.LocalStorage + "\\Configurations\\Device\\Saved\\" + filenamenopath))
                    {
                        String DialogMsg = "File " + PalCom.LocalStorage + "\\Configurations\\Device\\Saved\\" + filenamenopath + " already exists\nDo you want to over write the file?";
                        if (MessageBox.Show(DialogMsg, "Duplicate File", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            File.Delete(PalCom.LocalStorage + "\\Configurations\\Device\\Saved\\" + filenamenopath);
                            PalCom.LogActivity(true, "deletedevice", "", PalCom.LocalStorage + "\\Configurations\\Device\\Saved\\" + filenamenopath);
                            File.Copy(filename, PalCom.LocalStorage + "\\Configurations\\Device\\Saved\\" + filenamenopath);
                            PalCom.LogActivity(true, "copyto", filename, PalCom.LocalStorage + "\\Configurations\\Device\\Saved\\" + filenamenopath);
                            ProgressLbl.Text = "Copy Complete";
                        }
                    }
                    else
                    {
                        File.Copy(filename, PalCom.LocalStorage + "\\Configurations\\Device\\Saved\\" + filenamenopath);
                        PalCom.LogActivity(true, "copyto", filename, PalCom.LocalStorage + "\\Configurations\\Device\\Saved\\" + filenamenopath);
                        ProgressLbl.Text = "Copy Complete";

                    }
                }
                MessageBox.Show("Save configuration files complete");

            }
            else
            {
                MessageBox.Show("No device configuration exist \r\n Connect a Velrara device", "Configuration Error");
            }

        }

    }

}
