/*
 * Shows PC files and files on a docked Windows CE or Windows Mobile device in two trees, and
 * copies files between them through OpenNETCF RAPI. The constructor picks the per-user
 * configuration folder and subscribes either to ActiveSync or to QuickMode events. A dock runs
 * DeviceIsConnected on the event's thread, so it sets the shared InvokeCalled flag and the helpers
 * it shares with the button handlers marshal UI updates through Invoke while it is set. The device
 * pass runs in a fixed order: ActSyncFindGetXml sets VelraraUnit, PalDirFound and PalPath,
 * ActSyncGetPalXml loads DeviceSettings, and ActSyncGetDeviceID reads SerNum. CopyAutomatic,
 * SendAutomatic and the device-tree code all read DeviceSettings, so they work only after that
 * pass. State is kept in static fields, and activity is appended to Pal.log by LogActivity.
 */
using System;
using DLHelperClasses;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Runtime.InteropServices;

namespace PalCom
{
    public partial class PalCom : Form
    {
        /// <summary>
        /// The folder of the entry assembly, set in the constructor. Images, Cabs, Utilities and
        /// Documentation are located relative to it, so those folders must sit beside the
        /// executable.
        /// </summary>
        public static string exePath = "";
        /// <summary>
        /// It ends with a backslash, so file names such as "Pal.xml" are appended to it directly
        /// without another separator.
        /// </summary>
        public static string confPath = "";
        /// <summary>
        /// The device path of the Pal directory. ActSyncFindGetXml replaces the initial single
        /// space when it finds a matching directory. Configuration uploads, DLMSetTime.exe and
        /// PalConfig.exe are all addressed under this path.
        /// </summary>
        public static string PalPath = " ";
        /// <summary>
        /// Assigned only inside LogActivity, from the LogLocation setting. The log-clearing handler
        /// therefore uses the folder of the most recent log write.
        /// </summary>
        public static string LogLocation = "";
        /// <summary>
        /// The root of the per-user copies. Configurations\PalCom.xml and Pal.xml live here, along
        /// with files pulled from the device, the Device\Saved snapshots, and
        /// Utilities\DLMSetTime.exe.
        /// </summary>
        public static string LocalStorage = "";
        /// <summary>
        /// The text after the last "=" on the second line of the device's DeviceId.txt, or "Not
        /// Available" when that line is absent. It is written into the "connect" log entry.
        /// </summary>
        public static string BinVersion = "";
        /// <summary>
        /// Set by GetOSType before each device search. CallWCeLoad chooses the installer command
        /// line on it, and the "connect" log entry prints it.
        /// </summary>
        public static string OSType = "";
        /// <summary>
        /// Loaded from the install folder's Pal.xml in the constructor, before LocalStorage is
        /// known.
        /// </summary>
        public static CESettings PalSettings;
        /// <summary>
        /// Application settings. It is first read from the install copy only to learn LocalStorage,
        /// then reloaded from LocalStorage\Configurations\PalCom.xml, and every later change is
        /// written back there. Most keys are compared with case-sensitive strings such as "True" or
        /// "0".
        /// </summary>
        public static CESettings ComSettings;
        /// <summary>
        /// Loaded from the same install Pal.xml as PalSettings.
        /// </summary>
        public static CESettings CollectSettings;
        /// <summary>
        /// Built only by ActSyncGetPalXml from the Pal.xml pulled off the device, so it stays null
        /// until a Pal directory has been found and read. Every read of OutgoingDirectory,
        /// IncommingDirectory or ApplicationsVersionLine1 depends on that pull having succeeded.
        /// </summary>
        public static CESettings DeviceSettings;
        /// <summary>
        /// Limits the "Processing Files" tray balloon to one per progress run. ProgressDisable
        /// clears it, and SendAutomatic also sets and clears it.
        /// </summary>
        public static bool FileDisplayOnce = false;
        /// <summary>
        /// Limits the file-in-use balloon in AppendFiles to one per run while the form is
        /// minimized. ProgressDisable clears it.
        /// </summary>
        public static bool FileErrorOnce = false;
        /// <summary>
        /// True while the modal settings dialog is open. A dock in that window only logs a
        /// cancellation and skips the device pass.
        /// </summary>
        public static bool SettingsDisplay = false;
        /// <summary>
        /// Set by ActSyncFindGetXml. Pulling configuration, toggling time sync, listing the device
        /// at load and the reinstall prompt all depend on it.
        /// </summary>
        public static bool PalDirFound = false;
        /// <summary>
        /// True until PalCom_Load finishes, while dock and resize events are ignored.
        /// </summary>
        public static bool LoadFrom = true;
        /// <summary>
        /// Set by ChangeNotifyIcon for every "error" balloon. ProgressDisable uses it to choose
        /// between the two completion balloons, and ProgressEnable clears it when the form is
        /// minimized.
        /// </summary>
        public static bool ProcessErrors = false;
        /// <summary>
        /// Raised when a device file is picked while the PC side is not a directory. The next PC
        /// directory pick then enables Get and clears it.
        /// </summary>
        public static bool DevRqDir = false;
        /// <summary>
        /// Raised when a PC file is picked while the device side is not a directory. The next
        /// device directory pick then enables Send and clears it.
        /// </summary>
        public static bool LocalRqDir = false;
        /// <summary>
        /// Together with DeviceStartDirIsDir, this decides whether the selection handlers finish by
        /// showing the green "Ready" status.
        /// </summary>
        public static bool SelectedInfoIsDir = true;
        public static bool DeviceStartDirIsDir = true;
        /// <summary>
        /// Set only from the presence of the platform marker file on the device, and cleared when
        /// that file is missing.
        /// </summary>
        public static bool VelraraUnit = false;
        /// <summary>
        /// A one-shot flag. DeviceTree_AfterSelect sets it just before changing the selection in
        /// code, and the nested AfterSelect that follows clears it without acting.
        /// </summary>
        public static bool AfterCollapse = false;
        /// <summary>
        /// The shared RAPI object whose ActiveSync events drive docking in advanced mode. In
        /// QuickMode the data menu handlers replace it with a new instance before use.
        /// </summary>
        public static OpenNETCF.Desktop.Communication.RAPI VelraraDevice = new OpenNETCF.Desktop.Communication.RAPI();
        /// <summary>
        /// "None" means no serial number has been read. DeviceIsConnected resets it at every dock,
        /// and several status lines test for this value.
        /// </summary>
        public static string SerNum = "None";
        /// <summary>
        /// The first line of the device's platform name file. UpdateDeviceList lists device files
        /// only while this is non-empty.
        /// </summary>
        public static string DeviceType = "";
        public static string startForm = "";
        /// <summary>
        /// Passed as the manual flag to LogActivity by the transfer helpers, so entries read
        /// "Manually" during menu-started transfers and "Automatically" during a dock.
        /// </summary>
        public static bool ManualProcess = false;
        /// <summary>
        /// True only while DeviceIsConnected runs on the ActiveSync thread. Shared helpers test it
        /// to decide whether UI updates must go through Invoke.
        /// </summary>
        public static bool InvokeCalled = false;
        /// <summary>
        /// Set for the length of InstallMenuItem_Click so that a failed serial-number read during
        /// installation shows no message box.
        /// </summary>
        public static bool installingPal = false;
        public static bool exeFileTxtChanged = false;
        /// <summary>
        /// The index of the folder icon in IconList; image 2 is the file icon.
        /// </summary>
        private int FolderImage = 1;  
        /// <summary>
        /// Stays null when the form starts maximized, because the switch in the constructor has no
        /// case for that state.
        /// </summary>
        public static string StartState;
        /// <summary>
        /// Records whether this form switched ActiveSync to guest-only connections, so
        /// PalCom_FormClosed clears that flag only when this form set it.
        /// </summary>
        public bool GuestModeSet = false;

        /// <summary>
        /// UpdateMisc, UpdateTextCallBack and UpdateTxtThree match the parameterless UI helpers,
        /// the one-string helpers and ChangeNotifyIcon, so each can be passed to Control.Invoke.
        /// </summary>
        public delegate void UpdateMisc();
        public delegate void UpdateTextCallBack(string msg);
        public delegate void UpdateTxtRapiCallBack(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string msg);
        public delegate void UpdateTxtThree(string msg1, string msg2, string msg3);

        /// <summary>
        /// Resolves paths, seeds the local configuration and builds the controls, then wires one of
        /// the two device event sources. LocalStorage must be set before DeletePreviousDevice runs,
        /// because that method builds every path from it.
        /// </summary>
        public PalCom()
        {
            // The window state is captured before InitializeComponent. "0" means normal and "1"
            // means minimized. PalCom_Load reads it when deciding whether to disable the tray Open
            // item.
            switch (this.WindowState)
            {
                case FormWindowState.Normal:
                    StartState = "0";
                    break;
                case FormWindowState.Minimized:
                    StartState = "1";
                    break;
           }
           
            // The entry assembly's location gives the folder of the running executable. The
            // install-side Configurations folder is found from it.
            Assembly ExecAssemply = Assembly.GetEntryAssembly();
            exePath = Path.GetDirectoryName(ExecAssemply.Location);
            confPath = exePath+"\\Configurations\\";
            // PalSettings and CollectSettings both read the install copy of Pal.xml.
            PalSettings = new CESettings(confPath+"Pal.xml");
            // Read from the install folder here only to obtain the LocalStorage setting. It is
            // replaced below by the per-user copy.
            ComSettings = new CESettings(confPath+"PalCom.xml");
            CollectSettings = new CESettings(confPath+"Pal.xml");
            // The first run seeds LocalStorage\Configurations with Pal.xml and PalCom.xml from the
            // install folder. Later runs find PalCom.xml there and copy nothing. Either way the
            // settings are then read from there.
            if (File.Exists(ComSettings.settings["LocalStorage"].ToString() + "\\Configurations\\PalCom.xml"))
            { LocalStorage = ComSettings.settings["LocalStorage"].ToString(); }
            else
            {
                // The local PalCom.xml is missing, so both XML files are copied from the install
                // folder. File.Copy without overwrite throws if a destination already exists, so
                // this branch relies on neither file being there yet.
                LocalStorage = ComSettings.settings["LocalStorage"].ToString();
                if (!Directory.Exists(LocalStorage + "\\Configurations"))
                    Directory.CreateDirectory(LocalStorage + "\\Configurations");
                File.Copy(confPath+ "Pal.xml", LocalStorage + "\\Configurations\\Pal.xml");
                File.Copy(confPath+ "PalCom.xml", LocalStorage + "\\Configurations\\PalCom.xml");
            }
            // From here on the settings come from the per-user copy, and every setsetting and
            // writeSettings call targets the same path.
            ComSettings = new CESettings(LocalStorage + "\\Configurations\\PalCom.xml");
            InitializeComponent();
            // The Update View button stays hidden and disabled until a dock pass calls
            // EnableUpdateView.
            BtnUpdate.Visible = false;
            BtnUpdate.Enabled = false;
            // Removes device files left in LocalStorage by an earlier session, so stale
            // DeviceSettings or serial files are never read before a fresh dock.
            DeletePreviousDevice();
            // Advanced mode listens to ActiveSync directly. Novice mode reacts to QuickMode events
            // and leaves gathering the device information to QuickMode.
            if (!QuickMode.NoviceInControl)
            {
                // Guest-only connection is switched on only when it was off, and GuestModeSet
                // remembers that this form did it.
                if (!VelraraDevice.ActiveSync.ConnectAsGuestOnly)
                {
                    VelraraDevice.ActiveSync.ConnectAsGuestOnly = true;
                    GuestModeSet = true;
                }
                // These handlers run on the ActiveSync notification thread rather than the UI
                // thread, so they touch controls only through Invoke.
                VelraraDevice.ActiveSync.Active += new OpenNETCF.Desktop.Communication.ActiveHandler(this.ActiveSync_Active);
                VelraraDevice.ActiveSync.Answer += new OpenNETCF.Desktop.Communication.AnswerHandler(this.ActiveSync_Answer);
                VelraraDevice.ActiveSync.Disconnect += new OpenNETCF.Desktop.Communication.DisconnectHandler(this.ActiveSync_Disconnect);
            }
            else
            {
                // The four QuickMode events map onto connected, disconnected, updating and done,
                // and each handler marshals its UI change through Invoke.
                QuickMode.UpdEvt += new QuickMode.UnitConnected(this.QuickStart_UpdEvt);
                QuickMode.UpdEvtDiscnt += new QuickMode.UnitDisconnected(this.QuickStart_Disconnect);
                QuickMode.UpdUnit += new QuickMode.UnitUpdating(this.QuickStart_UpdUnit);
                QuickMode.UpdDone += new QuickMode.UnitUpdDone(this.QuickStart_UpdDone);
                settingsToolStripMenuItem.Enabled = false;
                // A throwaway RAPI object, used only to ask whether a device is already docked at
                // start-up.
                OpenNETCF.Desktop.Communication.RAPI TestRapi = new OpenNETCF.Desktop.Communication.RAPI();
                if (TestRapi.DevicePresent)
                    DisableUpdateView();
            }
            // The minimize box is off during start-up. PalCom_Load turns it back on only in
            // advanced mode, so in novice mode it stays off.
            MinimizeBox = false;
            // Data transfers are unavailable until PalCom_Load finishes. Its last steps enable
            // this menu again.
            dataToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Invoke blocks until EnableData has run on the form's thread, so the form is usable again
        /// when this returns.
        /// </summary>
        private void QuickStart_UpdDone()
        {
            this.Invoke(new UpdateMisc(EnableData));
        }

        /// <summary>
        /// Disables the whole form while QuickMode updates a unit, so no manual transfer can
        /// overlap that update.
        /// </summary>
        private void QuickStart_UpdUnit()
        {
            this.Invoke(new UpdateMisc(DisableData));
        }

        /// <summary>
        /// Each Invoke runs its helper on the UI thread in turn. The device line, then the status
        /// line are cleared, then Update View is disabled.
        /// </summary>
        private void QuickStart_Disconnect()
        {
            this.Invoke(new UpdateMisc(ClearDeviceLine));
            this.Invoke(new UpdateMisc(ClearStatusLine));
            this.Invoke(new UpdateMisc(DisableUpdateView));
        }

        private void QuickStart_UpdEvt()
        {
            // Uses the static DeviceType and SerNum, so the text shows the values last stored in
            // those fields.
            String outstr = DeviceType + " Serial Number " + SerNum + " connected";
            this.DeviceInfo.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), outstr);
        }

        private void ActiveSync_Disconnect()
        {
            // Undock events raised while PalCom_Load is still running are ignored, because
            // LoadFrom is still true.
            if (!LoadFrom)
            {
                this.Invoke(new UpdateMisc(DisableMenu));
                this.Invoke(new UpdateMisc(DisableUpdateView));
                // ClearNode with "device" empties only the device tree. The PC tree stays as it
                // was.
                this.Invoke(new UpdateTextCallBack(ClearNode), "device");

                // ProgressDisable is skipped while minimized, because in that state it would show
                // a "Process Complete" balloon for a simple undock.
                if (WindowState != FormWindowState.Minimized)
                    this.Invoke(new UpdateMisc(ProgressDisable));
                this.DeviceInfo.Invoke(new UpdateMisc(ClearDeviceLine));
                this.DeviceInfo.Invoke(new UpdateMisc(ClearStatusLine));
                // Pulled device files are deleted at once, so the next dock starts from a clean
                // Configurations folder.
                DeletePreviousDevice();
                // The one-second pause blocks the ActiveSync notification thread after cleanup,
                // before the handler returns.
                Thread.Sleep(1000);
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
        /// ActiveSync raises this off the UI thread, so every control change here and in
        /// DeviceIsConnected goes through Invoke. LoadFrom keeps docking during PalCom_Load from
        /// starting a second pass.
        /// </summary>
        private void ActiveSync_Active()
        {
            if (!LoadFrom)
            {
                // ChangeDeviceInfoColor colors StatusLbl, so this turns the status label red while
                // the message below goes to the DeviceInfo box.
                this.DeviceInfo.Invoke(new UpdateTextCallBack(ChangeDeviceInfoColor), "Red");
                this.DeviceInfo.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), "Connecting to Device and Gathering Information Please Wait..");
                // Runs the whole device pass synchronously on the ActiveSync thread, so this
                // handler returns only when the pass ends.
                DeviceIsConnected();
            }
        }

        /// <summary>
        /// Runs at start-up. It repeats the device pass in advanced mode when a device is already
        /// docked, fills both trees and sets the buttons. It then clears LoadFrom and applies the
        /// saved run state, sending the form to the tray when it was left minimized.
        /// </summary>
        private void PalCom_Load(object sender, EventArgs e)
        {
            // The Settings toolbar item is always hidden here, and the Settings menu is disabled
            // until loading completes.
            ConfigMenuItem.Visible = false;
            ConfigMenuItem.Enabled = false;
            settingsToolStripMenuItem.Enabled = false;
            BtnView.Enabled = false;
            // A RunState of "0" means the form was last closed in normal view, so it is shown at
            // once and loading progress is visible.
            if (ComSettings.settings["RunState"].ToString() == "0") base.Show();
            // Any SendFilesEnabled value other than "false", in any letter case, shows and enables
            // both send menu entries.
            if (ComSettings.settings["SendFilesEnabled"].ToString().ToLower() == "false")
            {
                sendToolStripMenuItem.Enabled = false;
                sendToolStripMenuItem.Visible = false;
                sendReceiveFilesToolStripMenuItem.Enabled = false;
                sendReceiveFilesToolStripMenuItem.Visible = false;
            }
            else
            {
                sendToolStripMenuItem.Enabled = true;
                sendToolStripMenuItem.Visible = true;
                sendReceiveFilesToolStripMenuItem.Enabled = true;
                sendReceiveFilesToolStripMenuItem.Visible = true;
            }

            // The start-up log entry is written only in advanced mode, with "Advance User " as the
            // text after "Started in".
            if (!QuickMode.NoviceInControl)
                LogActivity(true, "load", "Advance User ", " ");
            this.SuspendLayout();
            InstallMenuItem.Enabled = true;
            StatusLbl.Text = "Application is Loading Please Wait.....";
            // Clears device files again right before the device is queried, so nothing read in
            // this method can come from an earlier session.
            DeletePreviousDevice();
            DisableManualCopy();
            // Sets the progress bar to 10 and disables the File menu while loading, or shows a
            // balloon instead when the form starts minimized.
            ProgressEnable();
            // Check to see if PalCommunicator host directories are default, if they are exit

                if (!CheckDefaultHostDir.ChkDefaultHostDir())
                {
                    // When the host directory check fails, the problem is logged and shown, and
                    // the form is closed, so none of the set-up below runs.
                    LogActivity(true, "status", "Invalid Host Directories", "");
                    MessageBox.Show("Invalid host directories\nUse Settings to configure\nProgram Closing", "Program Error");
                    Close();
                }
                else
                {
                    /*
                     Get all information about the device we can
                     */

                    StatusLbl.Text = "Checking device information";
                    /*
                     * Check to see if sync time wanted
                     */
                    if (ComSettings.settings["SyncTime"].ToString() == "True")
                    {
                        // The clock icon reflects the saved SyncTime flag. Image.FromFile throws
                        // if the GIF is missing from the Images folder beside the executable.
                        syncTimeToolStripMenuItem.Image = Image.FromFile(Path.Combine(exePath, "Images", "Clockx.gif"));
                        syncTimeToolStripMenuItem.ToolTipText = "Stop Syncronizing Time";
                    }
                    else
                    {
                        syncTimeToolStripMenuItem.Image = Image.FromFile(Path.Combine(exePath, "Images", "Clock.gif"));
                        syncTimeToolStripMenuItem.ToolTipText = "Start Syncronizing Time";
                    }
                    this.Refresh();
                    /*
                     * get information about the device
                     * Add 10 percent to the progress bar for start
                     */

                    ProgressRcv.Value = ProgressRcv.Value + 10;
                    // A local RAPI object, separate from VelraraDevice, used for the start-up
                    // queries and set to null at the end of this method.
                    OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
                    if (!DeviceRapi.DevicePresent)
                        BtnGetFile.Enabled = false;
                    // In novice mode this method neither detects the OS nor searches for Pal on
                    // the device.
                    if (!QuickMode.NoviceInControl)
                    {
                        if (DeviceRapi.DevicePresent)
                        {
                            // OSType must be known before ActSyncFindGetXml, because that search
                            // reaches ActSyncGetDeviceID, whose "connect" log entry prints it.
                            OSType = GetOSType(DeviceRapi);
                            ActSyncFindGetXml(DeviceRapi);
                        }
                    }
                    // SerNum differs from "None" only when ActSyncGetDeviceID has read the serial
                    // file during the search above.
                    if (SerNum != "None")
                        DeviceInfo.Text = DeviceType + " Serial Number " + SerNum + " connected";
                    /*
                  * Update Pc file name list
                  */
                    UpdateLocalList(DeviceRapi, ComSettings.settings["HostDirIn"].ToString());
                    DeviceTree.Nodes.Clear();
                    // The device tree is filled only when Pal was found, because its starting
                    // folder is the OutgoingDirectory read from DeviceSettings.
                    if (PalDirFound)
                    {

                        try
                        {
                            if (DeviceRapi.DevicePresent)
                            {
                                DeviceRapi.Connect(true);
                                if (DeviceRapi.Connected)
                                {
                                    UpdateDeviceList(DeviceRapi, DeviceSettings.settings["OutgoingDirectory"].ToString());
                                    ProgressRcv.Value = ProgressRcv.Value + 10;
                                }
                            }
                            else
                            {
                                DeviceInfo.ForeColor = Color.Red;
                                DeviceInfo.Text = "Velrara Device Not Connected";
                                InstallMenuItem.Enabled = false;
                            }
                        }
                        catch
                        {
                            // Any failure while connecting or listing shows this message and
                            // start-up continues.
                            MessageBox.Show(this, "Device not connected");
                        }
                    }
                    // The connection is closed here because every later operation opens its own
                    // RAPI connection.
                    if (DeviceRapi.Connected)
                        DeviceRapi.Disconnect();
                    EnableManualCopy();
                    ProgressDisable();
                    if (!QuickMode.NoviceInControl)
                        MinimizeBox = true;
                    // After the calls above, View, Send and Get all end disabled. Selections in
                    // the trees enable them again.
                    BtnView.Enabled = false;
                    BtnSendFile.Enabled = false;
                    BtnGetFile.Enabled = false;
                    dataToolStripMenuItem.Enabled = true;
                    settingsToolStripMenuItem.Enabled = true;
                    ChangeStatusColor("Green");
                    // The status text depends on the device. When Pal was found it reads
                    // "Application Ready". A docked Velrara unit without Pal is told to install,
                    // and every other case also reads "Application Ready".
                    if (PalDirFound)
                    {
                        StatusLbl.Text = "Application Ready";
                    }
                    else
                        if (DeviceRapi.DevicePresent && VelraraUnit)
                            StatusLbl.Text = "Select Install from Menu or Pal icon on tool bar";
                        else
                            StatusLbl.Text = "Application Ready";
                    // From here on Resize and ActiveSync events are acted on. That includes the
                    // Resize raised when the window state is changed just below.
                    LoadFrom = false;
                    // Handles a form that was launched already minimized. It goes to the tray icon
                    // and is hidden.
                    if (WindowState == FormWindowState.Minimized)
                    {
                        // When the form started in normal state and RunState is "0", the tray
                        // menu's Open item is disabled.
                        if (StartState == "0")
                            if (ComSettings.settings["RunState"].ToString() == "0")
                            {
                                BtnOpen.Enabled = false;
                            }
                        ProcessNotification.Visible = true;
                        this.Hide();
                    }
                    ChangeStatusColor("Green");
                    // The status text is chosen again for a form in normal state, by the same
                    // three cases as above.
                    if (WindowState == FormWindowState.Normal)
                    {
                        if (PalDirFound)
                        {
                            StatusLbl.Text = "Application Ready";
                        }
                        else
                            if (DeviceRapi.DevicePresent && VelraraUnit)
                                StatusLbl.Text = "Select Install from Menu or Pal icon on tool bar";
                            else
                                StatusLbl.Text = "Application Ready";
                    }
                    // RunState "1" asks for a start in the tray. Setting Minimized raises Resize,
                    // and because LoadFrom is now false, PalCom_Resize hides the form and shows
                    // the tray icon.
                    if (ComSettings.settings["RunState"].ToString() == "1")
                    {
                        if (WindowState == FormWindowState.Normal)
                        {
                            WindowState = FormWindowState.Minimized;
                            ShowInTaskbar = false;
                        }
                    }
                    DeviceRapi = null;
                }
        }

        /// <summary>
        /// Copies the PC file named in SelectedInfo into the device directory named in
        /// DeviceStartDir, asking before it replaces a file of the same name. It then relists the
        /// device directory.
        /// </summary>
        private void BtnSend_Click(object sender, EventArgs e)
        {
            string filePath = "";
            string fileName = "";
            ClearStatusLine();
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            // The else below pairs with ValidateDeviceDir, so the invalid-directory message
            // appears only when a device is present.
            if (DeviceRapi.DevicePresent)
                if (ValidateDeviceDir(DeviceRapi, DeviceStartDir.Text))
                {
                    DeviceRapi.Connect(true);
                    if (DeviceRapi.Connected)
                    {
                        /*
                         * Check for valid file, if it exists move it
                         */
                        try
                        {
                            // File.Exists is false for a directory path, so a directory selection
                            // falls to the else branch and gets the "select a file" message.
                            if (File.Exists(SelectedInfo.Text))
                            {

                                StatusLbl.ForeColor = Color.Green;
                                StatusLbl.Text = "Sending file to Velrara Device Please Wait...";
                                string OutName = SelectedInfo.Text;
                                if (Directory.Exists(OutName))
                                {
                                    MessageBox.Show("Cant Copy a directory");
                                }
                                else
                                {
                                    /*
                                     * Get the file name it is required on device
                                     */
                                    int fileNameIndex = SelectedInfo.Text.LastIndexOfAny(new char[] { '\\', '/' });
                                    // The file name is everything after the last backslash or slash. For
                                    // "C:\\in\\a.csv", the index 5 becomes 6 and "a.csv" is taken.
                                    // A path with neither keeps the whole text.
                                    fileNameIndex = fileNameIndex + 1;
                                    // The file name from the line above. For "C:\in\a.csv" with
                                    // DeviceStartDir "\Out" it gives fileName "a.csv" and filePath
                                    // "\Out\a.csv".
                                    int fileNameLength = SelectedInfo.Text.Length - fileNameIndex;
                                    fileName = SelectedInfo.Text.Substring(fileNameIndex, fileNameLength);
                                    filePath = DeviceStartDir.Text+"\\"+ SelectedInfo.Text.Substring(fileNameIndex, fileNameLength);
                                    // When the name already exists on the device the user decides.
                                    // Answering No leaves both files as they are and writes no log
                                    // entry.
                                    if (DeviceRapi.DeviceFileExists(filePath))
                                       {
                                        if (MessageBox.Show("File already exists on the device\nDo you to replace the file?", "Duplicate File", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                            {
                                                // The old device file is deleted before the copy,
                                                // and the deletion is logged under the
                                                // "deletedevice" type.
                                                DeviceRapi.DeleteDeviceFile(filePath);
                                                LogActivity(true, "deletedevice", "", filePath);
                                                DeviceRapi.CopyFileToDevice(SelectedInfo.Text, DeviceStartDir.Text + "\\" + fileName);
                                                StatusLbl.Text = "File Copied to Velrara device Complete .....";
                                                LogActivity(true, "copyto", SelectedInfo.Text, filePath);
                                                this.Refresh();
                                                // The three-second sleep keeps the completion text
                                                // on screen. It blocks the UI thread for that time.
                                                Thread.Sleep(3000);
                                            }
                                        }
                                    else
                                    {
                                        DeviceRapi.CopyFileToDevice(SelectedInfo.Text, DeviceStartDir.Text + "\\" + fileName);
                                        StatusLbl.Text = "File Copied to Velrara device Complete .....";
                                        LogActivity(true, "copyto", SelectedInfo.Text, filePath);
                                        this.Refresh();
                                        Thread.Sleep(3000);
                                    }
                                }
                            }
                            else
                            {
                                // The path is not an existing file, so the message tells a
                                // directory apart from a path that does not exist.
                                if (Directory.Exists(SelectedInfo.Text))
                                    MessageBox.Show("You must select a file not a directory");
                                else
                                    MessageBox.Show(SelectedInfo.Text + " does not exist");
                            }
                        }
                        catch
                        {
                            // The failure is logged as a copy line followed by the "Copied Failed"
                            // line, using whatever filePath and fileName held when the exception
                            // occurred.
                            LogActivity(true, "copyfrom", filePath, fileName);
                            LogActivity(true, "error", filePath, fileName);
                            MessageBox.Show("Send File Failed", "Copy Error");
                        }
                        // Update list of files
                        UpdateDeviceList(DeviceRapi, DeviceStartDir.Text);
                    }
                }
                else
                {
                    // Shown when the device is present but DeviceStartDir does not name a
                    // directory, for example when a device file is still selected.
                    MessageBox.Show("Invalid Directory\nYou can only copy to a valid directory\nIf have selected a file name you must change selection to a directory");
                }
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
            DeviceRapi = null;
        }

        /// <summary>
        /// Copies the device file named in DeviceStartDir into the PC directory named in
        /// SelectedInfo, then relists both trees. It connects without checking DevicePresent. If
        /// the connection fails, nothing happens beyond the disconnect check.
        /// </summary>
        private void BtnRcv_Click(object sender, EventArgs e)
        {
            string moveFileName = "";
            string moveFilePath = "";
            bool moveFileError = false;
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            ClearStatusLine();
            DeviceRapi.Connect(true);
            if (DeviceRapi.Connected)
            {
            try
            {
                // DeviceFileExists is true for directories as well, so the attribute check below
                // separates the two.
                if ((DeviceRapi.DeviceFileExists(DeviceStartDir.Text)))
                {

                    StatusLbl.ForeColor = Color.Green;
                    StatusLbl.Text = "Getting file from Velrara Device Please Wait...";
                    string InName = DeviceStartDir.Text;
                    try
                    {
                        // When the device path is a directory there is nothing to copy, so the
                        // user is told and no file operation runs.
                        if (DeviceRapi.GetDeviceFileAttributes(InName) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                        {
                            MessageBox.Show("Cant Copy a directory");
                        }
                        else
                        {
                        if (Directory.Exists(SelectedInfo.Text))
                        {
                            // Only backslashes are searched on the device path. For
                            // "\Out\data.csv" the index 4 becomes 5 and "data.csv" is taken.
                            int fileNameIndex = DeviceStartDir.Text.LastIndexOf("\\");
                            fileNameIndex = fileNameIndex + 1;
                            int fileNameLength = DeviceStartDir.Text.Length - fileNameIndex;
                            moveFileName = DeviceStartDir.Text.Substring(fileNameIndex, fileNameLength);
                            moveFilePath = SelectedInfo.Text+"\\"+ DeviceStartDir.Text.Substring(fileNameIndex, fileNameLength);
                            if (File.Exists(moveFilePath))
                                {
                                if (MessageBox.Show("File already exists on the PC\nDo you to replace the file?", "Duplicate File", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                     // The PC file is deleted before the copy. The deletion is
                                     // logged under "deletedevice", which writes "Manually
                                     // deleted" with the PC path.
                                     File.Delete(moveFilePath);
                                     LogActivity(true, "deletedevice", "", moveFilePath);
                                     // The first argument of CopyFileFromDevice is the PC
                                     // destination and the second is the device source. Every call
                                     // in this class uses that order.
                                     DeviceRapi.CopyFileFromDevice(moveFilePath, DeviceStartDir.Text);
                                        StatusLbl.Text = "File Copied from Velrara device Complete .....";
                                        // The full device path replaces the bare name, so the log
                                        // line shows where the file came from.
                                        moveFileName = DeviceStartDir.Text;
                                        LogActivity(true, "copyfrom", moveFileName, moveFilePath);
                                        this.Refresh();
                                        Thread.Sleep(3000);
                                    }
                                }
                                else
                                {
                                    DeviceRapi.CopyFileFromDevice(moveFilePath, DeviceStartDir.Text);
                                    StatusLbl.Text = "File Copied from Velrara device Complete .....";
                                    moveFileName = DeviceStartDir.Text;
                                    LogActivity(true, "copyfrom", moveFileName, moveFilePath);
                                    this.Refresh();
                                    Thread.Sleep(3000);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Invalid Directory\nYou can only copy to a valid directory\nIf you chanced the file name you can not change file name");
                                // Marks the invalid PC target so the tree refresh below is skipped
                                // and the user's selections stay as they are.
                                moveFileError = true;
                            }
                        }
                        }
                        catch
                        {
                            // The inner catch covers the attribute lookup and the copy. The outer
                            // try does not see these failures, so they are not logged.
                            MessageBox.Show("Active Sync or WMDC Error\nTry again");
                        }

                    }
                    else
                    {
                        MessageBox.Show(DeviceStartDir.Text + " Does not exist on device");
                    }
                }
                catch
                {
                    // Reached when the existence check throws. The names logged are whatever was
                    // set before the failure.
                    LogActivity(true, "copyfrom", moveFileName, moveFilePath);
                    LogActivity(true, "error", moveFileName, moveFilePath);
                    MessageBox.Show("Get File Failed", "Copy Error");
                }
                if (!moveFileError)
                {
                    // Both trees are rebuilt through the same RAPI object. Each list method
                    // connects and disconnects on its own.
                    UpdateLocalList(DeviceRapi, SelectedInfo.Text);
                    UpdateDeviceList(DeviceRapi, DeviceStartDir.Text);
                }
            }
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
            DeviceRapi = null;
        }

        /// <summary>
        /// Handles a pick in the PC tree. Node text holds the full path, because UpdateLocalList
        /// names nodes with the paths from Directory.GetFiles and GetDirectories. A directory
        /// re-roots the tree, and a file checks whether the device side currently names a
        /// directory.
        /// </summary>
        private void LocalTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectedInfoIsDir = false;
            TreeNode newSelected = e.Node;
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            // A directory pick copies the path into SelectedInfo and rebuilds the PC tree rooted
            // at it, which replaces the node that was just selected.
            if (Directory.Exists(newSelected.Text))
            {
                SelectedInfo.Text = newSelected.Text;
                SelectedInfoIsDir = true;
                UpdateLocalList(DeviceRapi, newSelected.Text);
                if (DeviceRapi.DevicePresent && VelraraUnit)
                {
                    // Completes the pending Get: a device file had been chosen first, and now a PC
                    // directory has been picked.
                    if (DevRqDir)
                    {
                        BtnGetFile.Enabled = true;
                        DevRqDir = false;
                        ChangeStatusColor("Green");
                        StatusLbl.Text = "Ready to Get File";
                    }

                    BtnView.Enabled = false;
                }
            }
            else
            {
                // A file was picked. Send needs the device side to name a directory, so that is
                // checked next.
                SelectedInfo.Text = newSelected.Text;
                if (DeviceRapi.DevicePresent && VelraraUnit)
                {
                    // Connects without testing Connected first. The attribute lookup needs the
                    // session to succeed.
                    DeviceRapi.Connect(true);
                    DeviceStartDirIsDir = false;
                    if (DeviceRapi.GetDeviceFileAttributes(DeviceStartDir.Text) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                    {
                        BtnSendFile.Enabled = true;
                        ChangeStatusColor("Green");
                        StatusLbl.Text = "Ready to send file";
                        // The device tree is collapsed once a valid PC file and device directory
                        // pair is ready to send.
                        DeviceTree.CollapseAll();
                        DeviceStartDirIsDir = true;
                    }
                    else
                    {
                        BtnSendFile.Enabled = false;
                        ChangeStatusColor("Red");
                        StatusLbl.Text = "Select a device directory";
                        // Asks for a device directory. The next device pick then takes the
                        // LocalRqDir branch of DeviceTree_AfterSelect.
                        LocalRqDir = true;
                    }
                    BtnView.Enabled = true;
                    DeviceRapi.Disconnect();
                }
                // Get is always disabled after a file pick, and View is enabled whether or not a
                // device is docked.
                BtnGetFile.Enabled = false;
                BtnView.Enabled = true;
            }
            // This handler disposes its RAPI object, whereas most handlers only set theirs to
            // null.
            DeviceRapi.Dispose();
            DeviceRapi = null;

            // "Ready" replaces any earlier status when both sides name directories.
            if (SelectedInfoIsDir && DeviceStartDirIsDir)
            {
                ChangeStatusColor("Green");
                StatusLbl.Text = "Ready";
            }
        }

        /// <summary>
        /// Handles a pick in the device tree. FullPath joins node texts with the default backslash,
        /// so root "\Out" with child "a.csv" gives "\Out\a.csv". What happens depends on LocalRqDir
        /// and on whether SelectedInfo names a PC directory.
        /// </summary>
        private void DeviceTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Swallows the single AfterSelect raised by the code's own selection change, then
            // clears the flag.
            if (AfterCollapse)
            {
                AfterCollapse = false;
            }
            else
            {
                TreeNode newSelected = e.Node;
                string tempDir = newSelected.FullPath;
                OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
                // A PC file is waiting for a device directory, so only a directory pick is
                // accepted here. A device file pick just leaves DeviceStartDirIsDir false.
                if (LocalRqDir)
                {
                    try
                    {
                        if (DeviceRapi.DevicePresent)
                        {
                            DeviceRapi.Connect(true);
                            if (DeviceRapi.Connected)
                            {
                                // The picked path is a directory, so it becomes the send target
                                // and the pending request is cleared.
                                if (DeviceRapi.GetDeviceFileAttributes(tempDir) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                                {
                                    DeviceStartDir.Text = newSelected.FullPath;
                                    DeviceStartDirIsDir = true;
                                    LocalRqDir = false;
                                    // Moving the selection to the first child fires AfterSelect
                                    // again. AfterCollapse is set just before so that event is
                                    // ignored. If the directory has no children, FirstNode is
                                    // null.
                                    AfterCollapse = true;
                                    // FirstNode is null when the directory has no children, and
                                    // that leaves nothing selected.
                                    DeviceTree.SelectedNode = DeviceTree.SelectedNode.FirstNode;
                                    BtnSendFile.Enabled = true;
                                    ChangeStatusColor("Green");
                                    BtnView.Enabled = true;
                                    StatusLbl.Text = "Ready to send file";
                                    BtnGetFile.Enabled = false;
                                }
                                else
                                    DeviceStartDirIsDir = false;
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Active Sync or WMDC Error\nTry again");
                    }
                    if (DeviceRapi.Connected)
                        DeviceRapi.Disconnect();
                }
                else
                {
                    // Without a pending PC file, a device pick needs SelectedInfo to be an
                    // existing PC directory before anything is done.
                    SelectedInfoIsDir = false;
                    if (Directory.Exists(SelectedInfo.Text))
                    {
                        SelectedInfoIsDir = true;
                        try
                        {
                            if (DeviceRapi.DevicePresent)
                            {
                                DeviceRapi.Connect(true);
                               
                                if (DeviceRapi.Connected)
                                {
                                    DeviceStartDirIsDir = false;
                                    // A device directory re-roots the device tree at that path. A
                                    // device file is the source for Get instead.
                                    if (DeviceRapi.GetDeviceFileAttributes(tempDir) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                                    {
                                        DeviceStartDirIsDir = true;
                                        DeviceStartDir.Text = newSelected.FullPath;
                                        // UpdateDeviceList also sets DeviceStartDir, and its
                                        // connect and disconnect close the session opened above.
                                        UpdateDeviceList(DeviceRapi, tempDir);
                                        BtnGetFile.Enabled = false;
                                    }
                                    else
                                    {
                                        // A device file is the Get source. Get is enabled only
                                        // when the PC side is a directory, since two file
                                        // selections can't be paired.
                                        DeviceStartDir.Text = newSelected.FullPath;
                                        if (Directory.Exists(SelectedInfo.Text))
                                        {
                                            SelectedInfoIsDir = true;
                                            ChangeStatusColor("Green");
                                            StatusLbl.Text = "Ready to get file";
                                            BtnGetFile.Enabled = true;
                                            BtnSendFile.Enabled = false;
                                            BtnView.Enabled = false;
                                        }
                                        else
                                        {
                                            SelectedInfoIsDir = false;
                                            ChangeStatusColor("Red");
                                            StatusLbl.Text = "You must select a PC directory two file selections are not allowed";
                                            BtnGetFile.Enabled = false;
                                            BtnSendFile.Enabled = false;
                                            BtnView.Enabled = false;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Active Sync or WMDC Error\nTry again");
                        }
                        if (DeviceRapi.Connected)
                            DeviceRapi.Disconnect();
                        DeviceRapi = null;
                    }
                    else
                    {
                        // The PC side is not a directory, so the user is sent to the PC tree.
                        // DevRqDir makes the next PC directory pick enable Get.
                        StatusLbl.Text = "Select a PC directory to copy to ";
                        LocalTree.Focus();
                        BtnSendFile.Enabled = false;
                        BtnView.Enabled = false;
                        DevRqDir = true;
                    }
                }
                // Both sides naming directories overrides the messages above with a green "Ready".
                if (SelectedInfoIsDir && DeviceStartDirIsDir)
                {
                    ChangeStatusColor("Green");
                    StatusLbl.Text = "Ready";
                }
            }
        }

        /// <summary>
        /// Clears guest-only mode only when this form turned it on, leaving an earlier setting as
        /// it was.
        /// </summary>
        private void PalCom_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (GuestModeSet)
                VelraraDevice.ActiveSync.ConnectAsGuestOnly = false;
        }

        #region Data Entry Control

        /// <summary>
        /// Disabling the form disables every child control at once. EnableData reverses it.
        /// </summary>
        private void DisableData()
        {
            this.Enabled = false;
            this.Refresh();
        }

        private void EnableData()
        {
            this.Enabled = true;
            this.Refresh();
        }
        #endregion

        #region Label Entry Control
        /// <summary>
        /// Resets both the text and the color, so the next message starts black unless a color is
        /// set after this call.
        /// </summary>
        public void ClearStatusLine()
        {
            StatusLbl.ForeColor = Color.Black;
            StatusLbl.Text = "";
        }

        private void ClearDeviceLine()
        {
            DeviceInfo.ForeColor = Color.Black;
            DeviceInfo.Text = "";
        }

        /// <summary>
        /// The match ignores letter case. Values other than "device" and "local" leave both trees
        /// untouched.
        /// </summary>
        private void ClearNode(string NodeType)
        {
            switch (NodeType.ToLower())
            {
                case "device":
                    DeviceTree.Nodes.Clear();
                    break;
                case "local":
                    LocalTree.Nodes.Clear();
                    break;
            }
        }

        /// <summary>
        /// ChangeStartDir and UpdateDeviceText do the same thing. Both exist as single-string
        /// Invoke targets for the background dock pass.
        /// </summary>
        private void ChangeStartDir(string dirName)
        {
            DeviceStartDir.Text = dirName;
        }

        private void UpdateDeviceText(string textmsg)
        {
            DeviceStartDir.Text = textmsg;
        }

        /// <summary>
        /// Shows and enables Update View. BtnUpdate_Click hides it again after refreshing.
        /// </summary>
        private void EnableUpdateView()
        {
            BtnUpdate.Enabled = true;
            BtnUpdate.Visible = true;
        }

        /// <summary>
        /// Only disables the button. It stays visible when it was shown before.
        /// </summary>
        private void DisableUpdateView()
        {
            BtnUpdate.Enabled = false;
        }

        private void RefreshScreen()
        {
            this.Refresh();
        }

        /// <summary>
        /// In normal view the bar grows by 10 up to 90 and then stops. For example, 80 becomes 90
        /// and 90 stays 90. When minimized, a single "Processing Files" balloon is shown instead.
        /// </summary>
        private void UpdateProgress()
        {
            if (WindowState == FormWindowState.Normal)
            {
                if (ProgressRcv.Value < 90)
                    ProgressRcv.Value = ProgressRcv.Value + 10;
            }
            else
            {
                if (!FileDisplayOnce)
                {
                    ChangeNotifyIcon("info", "Processing Files", "Please Wait for Files");
                    FileDisplayOnce = true;
                }
            }
        }

        /// <summary>
        /// True once the bar reaches 90, the highest value UpdateProgress produces.
        /// </summary>
        private bool ProgressAtEnd()
        {
            if (ProgressRcv.Value > 89)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Starts the bar at 10 and disables the File menu, so manual transfers can't start during
        /// a pass. When minimized it shows a balloon and clears ProcessErrors, so the final balloon
        /// reflects only this pass.
        /// </summary>
        private void ProgressEnable()
        {
            if (WindowState == FormWindowState.Normal)
            {
                ProgressRcv.Visible = true;
                ProgressRcv.Value = 10;
                fileToolStripMenuItem.Enabled = false;
            }
            else
            {
                ChangeNotifyIcon("info", "Device Connected", "Please Wait ..");
                ProcessErrors = false;
            }
        }

        /// <summary>
        /// Ends a progress run. When minimized it chooses the completion balloon from
        /// ProcessErrors. In both states it resets the bar, both once-only flags and the File menu.
        /// </summary>
        private void ProgressDisable()
        {
            if (WindowState == FormWindowState.Normal)
            {
                ProgressRcv.Visible = false;
                ProgressRcv.Value = 0;
            }
            else
            {
                if (!ProcessErrors)
                    ChangeNotifyIcon("info", "Process Complete", "Please view log for results");
                else
                    ChangeNotifyIcon("info", "Process Complete with Errors", "Please view log for results");

                ProgressRcv.Visible = false;
                ProgressRcv.Value = 0;
            }
            FileDisplayOnce = false;
            FileErrorOnce = false;
            fileToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Disables both transfer buttons. EnableManualCopy re-enables only Send, so Get waits for
        /// a tree selection.
        /// </summary>
        private void DisableManualCopy()
        {
            BtnSendFile.Enabled = false;
            BtnGetFile.Enabled = false;
        }

        private void EnableManualCopy()
        {
            BtnSendFile.Enabled = true;
        }

        /// <summary>
        /// Install is re-enabled whenever Pal is missing or a step fails, so the user can install
        /// again.
        /// </summary>
        private void EnableMenu()
        {
            InstallMenuItem.Enabled = true;
        }

        /// <summary>
        /// Called after a successful search and on disconnect. The VelraraUnit test inside keeps
        /// Install available on Velrara units.
        /// </summary>
        private void DisableMenu()
        {
            // Install stays enabled on Velrara units, so a unit without Pal can still be
            // installed.
            if (!VelraraUnit)
                InstallMenuItem.Enabled = false;
        }

        private void ChangeDeviceInfo(string message)
        {
            DeviceInfo.Text = message;
        }

        /// <summary>
        /// Forces the text green. A color set earlier by ChangeStatusColor is therefore replaced,
        /// and a caller that wants another color must set it after this call.
        /// </summary>
        private void ChangeStatusInfo(string message)
        {
            StatusLbl.ForeColor = Color.Green;
            StatusLbl.Text = message;
        }

        /// <summary>
        /// Sets StatusLbl's color with the same mapping as ChangeStatusColor. Unknown names give
        /// black.
        /// </summary>
        private void ChangeDeviceInfoColor(string colorIn)
        {
            switch (colorIn.ToLower())
            {
                case "red":
                    StatusLbl.ForeColor = Color.Red;
                    break;
                case "black":
                    StatusLbl.ForeColor = Color.Black;
                    break;
                case "green":
                    StatusLbl.ForeColor = Color.Green;
                    break;
                default:
                    StatusLbl.ForeColor = Color.Black;
                    break;
            }
        }

        /// <summary>
        /// The color name is matched ignoring case, so "Green" and "green" both work. Any other
        /// name falls back to black.
        /// </summary>
        private void ChangeStatusColor(string colorIn)
        {
            switch (colorIn.ToLower())
            {
                case "red":
                    StatusLbl.ForeColor= Color.Red;
                    break;
                case "black":
                    StatusLbl.ForeColor= Color.Black;
                    break;
                case "green":
                    StatusLbl.ForeColor = Color.Green;
                    break;
                default:
                    StatusLbl.ForeColor = Color.Black;
                    break;
            }
        }

        #endregion

        #region Update File Lists
        /// <summary>
        /// Rebuilds the device tree as a root node for the directory with one child per entry: a
        /// folder icon for directories, image 2 for files. When the directory can't be listed it
        /// falls back to PalPath. It connects itself and always disconnects at the end, so callers
        /// must reconnect before further RAPI work.
        /// </summary>
        private void UpdateDeviceList(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string DirectoryIn)
        {
            bool VelraraConnected = false;
            OpenNETCF.Desktop.Communication.FileList fileslist;
            TreeNode tn;
            TreeNode fn;
            // During a background dock pass the clearing is marshalled to the UI thread. Otherwise
            // it runs directly and the form is repainted.
            if (InvokeCalled)
            {
                this.Invoke(new UpdateTextCallBack(ClearNode), "device");
                this.Invoke(new UpdateMisc(ClearStatusLine));
                this.Invoke(new UpdateMisc(RefreshScreen));
            }
            else
            {
                ClearNode("device");
                this.Refresh();
            }
            // Connects only when a device is present. Otherwise Connected stays false and the
            // not-present branch below runs.
            if (DeviceRapi.DevicePresent)
                DeviceRapi.Connect(true);
            if (DeviceRapi.Connected)
            {
                try
                {
                    // VelraraConnected depends only on DeviceType having been read from the
                    // platform file. A unit docked without a readable type shows no listing.
                    if (DeviceType != "")
                        VelraraConnected = true;
                }
                catch
                {
                    // Reached only if testing DeviceType throws. Install is disabled and the unit
                    // is treated as unsupported.
                    ChangeDeviceInfoColor("Red");
                    StatusLbl.Text = "Not a Velrara device.  This application only runs with Velrara devices";
                    VelraraUnit = false;
                    this.Refresh();
                    InstallMenuItem.Enabled = false;
                }
                if (VelraraConnected)
                {
                    try
                    {
                        // DeviceStartDir is set first so the root node's text, taken from it,
                        // matches the listed directory.
                        DeviceStartDir.Text = DirectoryIn;
                        // The "\*.*" pattern lists every entry. A null result means the directory
                        // couldn't be listed and sends control to the PalPath fallback.
                        fileslist = DeviceRapi.EnumFiles(DirectoryIn + "\\*.*");
                        if (fileslist != null)
                        {
                            tn = new TreeNode(DeviceStartDir.Text, FolderImage, FolderImage);
                            fn = null;

                            DeviceTree.Nodes.Add(tn);
                            // Each entry costs one attribute round trip to the device. A failure
                            // on one entry shows a message, and the loop goes on with the next.
                            for (int f = 0; f < fileslist.Count; f++)
                            {
                                try
                                {
                                    if (DeviceRapi.GetDeviceFileAttributes(DirectoryIn + "\\" + fileslist[f].FileName) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                                        fn = new TreeNode(fileslist[f].FileName, FolderImage, FolderImage);
                                    else
                                        fn = new TreeNode(fileslist[f].FileName, 2, 2);
                                    tn.Nodes.Add(fn);
                                }
                                catch
                                {
                                    MessageBox.Show("Active Sync or WMDC Error\nTry again");
                                }

                            }

                        }
                        else
                        {
                            // Falls back to the Pal directory and updates DeviceStartDir to match,
                            // so the text box shows the folder that is actually listed.
                            fileslist = DeviceRapi.EnumFiles(PalPath + "\\*.*");
                            DeviceStartDir.Text = PalPath;
                            if (fileslist != null)
                            {
                                tn = new TreeNode(DeviceStartDir.Text, FolderImage, FolderImage);
                                fn = null;

                                DeviceTree.Nodes.Add(tn);
                                for (int f = 0; f < fileslist.Count; f++)
                                {
                                    try
                                    {
                                        if (DeviceRapi.GetDeviceFileAttributes(PalPath + "\\" + fileslist[f].FileName) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                                            fn = new TreeNode(fileslist[f].FileName, FolderImage, FolderImage);
                                        else
                                            fn = new TreeNode(fileslist[f].FileName, 2, 2);
                                        tn.Nodes.Add(fn);
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Active Sync or WMDC Error\nTry again");
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Covers failures of the listing itself, for example a path the device
                        // rejects.
                        MessageBox.Show("Invalid Path", "Try Again");
                    }
                }
            }
            else
            {
                // The color and message are marshalled when this runs off the UI thread, and set
                // directly when it doesn't.
                if (StatusLbl.InvokeRequired)
                {
                    StatusLbl.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Red");
                    StatusLbl.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Velrara device not present");
                }
                else
                {
                    ChangeStatusColor("Red");
                    StatusLbl.Text = "Velrara device not present";
                }

            }
            // Closes the session this method opened, so callers always get the object back
            // disconnected.
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
        }

        /// <summary>
        /// Rebuilds the PC tree two levels deep, from the PC file system only. Files come first,
        /// then each subdirectory with its own files. Node texts are full paths, and
        /// LocalTree_AfterSelect depends on that.
        /// </summary>
        private void UpdateLocalList(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string DirectoryIn)
        {
            TreeNode tn;
            TreeNode fn;
            TreeNode dn;
            if (InvokeCalled)
            {
                this.Invoke(new UpdateTextCallBack(ClearNode), "local");
                this.Invoke(new UpdateMisc(ClearStatusLine));
            }
            else
            {
                ClearNode("local");
            }
            dn = null;
            fn = null;
            // The root node is added even when the directory doesn't exist, so a bad path shows as
            // a single empty node.
            tn = new TreeNode(DirectoryIn, FolderImage, FolderImage);
            LocalTree.Nodes.Add(tn);
            string[] PCfiles = null;
            if (Directory.Exists(DirectoryIn))
            {
                // Subdirectories below the second level are not listed. Picking a subdirectory
                // re-roots the tree so its contents appear.
                PCfiles = Directory.GetFiles(DirectoryIn);
                foreach (string hostFile in PCfiles)
                {
                    fn = new TreeNode(hostFile, 2, 2);
                    tn.Nodes.Add(fn);
                }
                string[] PCdir = Directory.GetDirectories(DirectoryIn);
                foreach (string hostDirs in PCdir)
                {
                    dn = new TreeNode(hostDirs, FolderImage, FolderImage);
                    tn.Nodes.Add(dn);

                    string[] PCfile = Directory.GetFiles(hostDirs, "*.*");
                    foreach (string hostFile in PCfile)
                    {
                        fn = new TreeNode(hostFile, 2, 2);
                        dn.Nodes.Add(fn);
                    }
                }
            }
            // Send and View follow SelectedInfo, not DirectoryIn. They are disabled when
            // SelectedInfo names a directory, and enabled for a file or a path that doesn't exist.
            if (Directory.Exists(SelectedInfo.Text))
            {
                BtnSendFile.Enabled = false;
                BtnView.Enabled = false;
            }
            else
            {
                BtnSendFile.Enabled = true;
                BtnView.Enabled = true;
            }
        }

        /// <summary>
        /// Relists the device directory typed into DeviceStartDir. UpdateDeviceList falls back to
        /// PalPath when it can't be listed.
        /// </summary>
        private void BtnDevGo_Click(object sender, EventArgs e)
        {
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            UpdateDeviceList(DeviceRapi, DeviceStartDir.Text);
            DeviceRapi = null;
        }

        private void BtnGo_Click(object sender, EventArgs e)
        {
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            // Only the exact lowercase text "c:\" is refused. The comparison is case-sensitive, so
            // other spellings are listed.
            if (SelectedInfo.Text != "c:\\")
                UpdateLocalList(DeviceRapi, SelectedInfo.Text);
            else
                MessageBox.Show("C:\\ is not Supported");
            DeviceRapi = null;
        }

        /// <summary>
        /// Refreshes both trees. A file in SelectedInfo is cut back to its parent directory, and
        /// the device tree is relisted from DeviceStartDir. The button then hides itself until the
        /// next dock pass shows it.
        /// </summary>
        public void BtnUpdate_Click(object sender, EventArgs e)
        {
            ClearStatusLine();
            int len = 0;
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            if (Directory.Exists(SelectedInfo.Text))
                UpdateLocalList(DeviceRapi, SelectedInfo.Text);
            else
            {
                // For "C:\in\a.csv" the last separator is at 5, so "C:\in" is listed. A path with
                // no separator gives -1, and Substring throws.
                len = SelectedInfo.Text.LastIndexOfAny(new char[] { '\\', '/' });
                UpdateLocalList(DeviceRapi, SelectedInfo.Text.Substring(0, len));
            }
            UpdateDeviceList(DeviceRapi, DeviceStartDir.Text);
            BtnUpdate.Visible = false;
            BtnUpdate.Enabled = false;
            DeviceRapi = null;
        }

        #endregion Update File Lists

        #region ActiveSync Functions
        /// <summary>
        /// Builds the argument string for DLMSetTime.exe from the PC's clock and runs it on the
        /// device, copying the utility from LocalStorage\Utilities first when it is missing. It
        /// connects and disconnects itself.
        /// </summary>
        public static void UpdateClock(OpenNETCF.Desktop.Communication.RAPI DeviceRapi)
        {
            DateTime currTime = DateTime.Now;
            string month = currTime.Month.ToString();
            string day = currTime.Day.ToString();
            string myyear = currTime.Year.ToString();
            string hr = currTime.Hour.ToString();
            string min = currTime.Minute.ToString();
            string sec = currTime.Second.ToString();
            string datemm = month + "/" + day + "/" + myyear;
            // Fields are not zero-padded. Hour 14, minute 5 and second 9 give "14:5:9", and the
            // date part is joined the same way as month/day/year.
            string timehms = hr + ":" + min + ":" + sec;
            // The zone's daylight name is always used, and its spaces become underscores before it
            // is wrapped in quotes after the time.
            TimeZone localZone = TimeZone.CurrentTimeZone;
            string TimeZname = localZone.DaylightName;
            string tzName = TimeZname.Replace(" ", "_");
            string cetags = datemm + " " + timehms + " \"" + tzName + "\"";
            string execName = PalPath + "\\DLMSetTime.exe";
            if (DeviceRapi.DevicePresent)
            {
                DeviceRapi.Connect(true);
                if (DeviceRapi.Connected)
                {
                    // Runs the utility in place when it is already in the Pal directory. Otherwise
                    // it is copied there first.
                    if (DeviceRapi.DeviceFileExists(execName))
                    {
                        try
                        {
                            DeviceRapi.CreateProcess(execName, cetags);
                        }
                        catch
                        {
                            MessageBox.Show("Can't Sync Time\nTry reconnecting device");
                        }
                    }
                    else
                    {
                        try
                        {
                            DeviceRapi.CopyFileToDevice(LocalStorage + "\\Utilities\\DLMSetTime.exe", PalPath + "\\DLMSetTime.exe");
                            DeviceRapi.CreateProcess(execName, cetags);
                        }
                        catch (OpenNETCF.Desktop.Communication.RAPIException err)
                        {
                            MessageBox.Show(err.Message);
                            MessageBox.Show("Can't Sync Time\nTry reconnecting device");
                        }
                    }
                }
            }
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
        }

        // Check to see if a file is in use

        private bool FileInUse(string fileName)
        {
            try
            {
                // OpenOrCreate opens the file, or creates an empty one when it is missing, and the
                // using block closes it at once. Its callers only check files that already exist.
                using (new FileStream(fileName.ToString(),
                    FileMode.OpenOrCreate))
                {
                }
                return false;
            }
            catch (IOException err)
            {
                /* open failed */
                string MsgText = err.Message.ToLower();
                // Only an IOException whose lowercased message contains this phrase counts as in
                // use. Other IOExceptions return false, and other exception types propagate.
                if (MsgText.Contains("the process cannot access the file"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        //Check to see what OS type

        public static string GetOSType(OpenNETCF.Desktop.Communication.RAPI DeviceRapi)
        {
            // Maps the device's reported version to a label. "Unknown" means no device or no
            // connection, and "WinMobile" means the version query threw. It connects but leaves
            // the session open.
            string DeviceOS = "Unknown";
            if (DeviceRapi.DevicePresent)
            {
                DeviceRapi.Connect(true);
                if (DeviceRapi.Connected)
                {
                    try
                    {
                        OpenNETCF.Desktop.Communication.OSVERSIONINFO versionInfo;
                        DeviceRapi.GetDeviceVersion(out versionInfo);
                        // Major version 5 is split by minor version. For example, minor 2 with
                        // build 21000 gives "WinMobile6.1", build 23000 gives "WinMobile6.5", and
                        // major 6 gives "WinCE".
                        if (versionInfo.dwMajorVersion == 5)
                        {
                            switch (versionInfo.dwMinorVersion)
                            {
                                case 1:
                                    DeviceOS = "WinMobile5.0)";
                                    break;
                                case 2:
                                    if (versionInfo.dwBuildNumber < 23000)
                                        DeviceOS = "WinMobile6.1";
                                    else
                                        DeviceOS = "WinMobile6.5";
                                    break;
                                case 3:
                                    DeviceOS = "WinMobile6.5";
                                    break;
                                default:
                                    DeviceOS = "WinCE";
                                    break;
                            }
                        }
                        else
                            DeviceOS = "WinCE";
                    }
                    catch
                    {
                        DeviceOS = "WinMobile";
                    }
                }
            }
            return DeviceOS;
        }
        
        // Check remote file to see if it is a directory
        
        public static bool ValidateDeviceDir(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string dirname)
        {
            // Any exception, such as a missing path or a dropped session, gives false, the same as
            // a file.
            bool isDir = false;
            try
            {
                if (DeviceRapi.GetDeviceFileAttributes(dirname) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                    isDir = true;
            }
            catch
            {
            }
            return isDir;
        }

        // Find the Pal directory on the device and get its files

        public void ActSyncFindGetXml(OpenNETCF.Desktop.Communication.RAPI DeviceRapi)
        {
            // Decides whether the docked unit is Velrara and where Pal lives, then pulls its
            // configuration and serial files. PalDirFound is cleared first, so a failed search
            // leaves it false. During a background pass the menu change is marshalled.
            PalDirFound = false;
            if (InvokeCalled)
                this.Invoke(new UpdateMisc(DisableMenu));
            if (DeviceRapi.DevicePresent)
            {
                DeviceRapi.Connect(true);
                // The one-second pause after connecting comes before the first query. The other
                // pull methods wait the same way.
                Thread.Sleep(1000);
                if (DeviceRapi.Connected)
                {
                    if (InvokeCalled)
                    {
                        // Invoke on any control runs on the form's UI thread. Calling it on
                        // StatusLbl with ChangeDeviceInfo still updates the DeviceInfo box.
                        StatusLbl.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), "Validating device is Velrara");
                    }
                    else
                    {
                        ChangeDeviceInfo("Validating device is Velrara");
                    }
                    // The presence of this marker file is the only test for a Velrara unit.
                    // VelraraUnit is set from it before the Pal directory search begins, so a
                    // unit can be Velrara with PalDirFound still false.
                    if (DeviceRapi.DeviceFileExists("\\windows\\dl_platform_name.txt"))
                    {
                        VelraraUnit = true;
                        if (DeviceRapi.Connected)
                        {
                            // The device root is listed, and each top-level entry is searched for
                            // a Pal directory.
                            OpenNETCF.Desktop.Communication.FileList fileslist = DeviceRapi.EnumFiles("\\*.*");
                            
                            // When the root listing is empty or missing, the Pal search is
                            // skipped and the user is asked to re-dock. Neither the PalDirFound
                            // nor the not-found status lines are updated on this path.
                            if (fileslist != null && fileslist.Count > 0)
                            {
                                // Searches each top-level folder. Under a child named "velrara",
                                // any directory whose name contains "pal" is taken. Otherwise any
                                // child directory containing "pal" is taken. For "\Program
                                // Files\Velrara\PalClient", PalPath becomes "\Program
                                // Files\velrara\palclient", because child names are lowercased.
                                for (int f = 0; f < fileslist.Count; f++)
                                {
                                    string FileName = fileslist[f].FileName;
                                    OpenNETCF.Desktop.Communication.FileList sourcelist = null;
                                    

                                    // These system folders are never listed. Every other top-level
                                    // name, including files, is enumerated as though it were a
                                    // folder, and a null result just skips it.
                                    switch (FileName.ToLower())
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
                                                  sourcelist = DeviceRapi.EnumFiles("\\" + FileName + "\\*.*");
                                            break;
                                    }

                                    if (sourcelist != null)
                                    {
                                        for (int c = 0; c < sourcelist.Count; c++)
                                        {

                                            string FolderName = sourcelist[c].FileName.ToLower();
                                            // Once a match is found, the remaining children of
                                            // this folder are passed over without further device
                                            // calls.
                                            if (!PalDirFound)
                                            {
                                                if (FolderName == "velrara")
                                                {
                                                   // The path is built with the lowercased "velrara",
                                                   // so later paths carry that casing whatever the
                                                   // device shows.
                                                   OpenNETCF.Desktop.Communication.FileList secondlist = DeviceRapi.EnumFiles("\\" + FileName + "\\" + FolderName + "\\*.*");
                                                   if (secondlist != null)
                                                   {
                                                        for (int k = 0; k < secondlist.Count; k++)
                                                        {
                                                            string SecondLevelName = secondlist[k].FileName.ToLower();
                                                            // This is a substring test, not an equality test, so
                                                            // any entry under the "velrara" folder whose
                                                            // lowercased name contains "pal" qualifies, for
                                                            // example "palclient" or "mypal". The attribute
                                                            // check that follows keeps only entries that are
                                                            // directories.
                                                            if (SecondLevelName.IndexOf("pal", 0) > -1)
                                                            {
                                                                try
                                                                {
                                                                    if (DeviceRapi.GetDeviceFileAttributes("\\" + FileName + "\\" + FolderName + "\\" + SecondLevelName) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                                                                        {
                                                                        PalDirFound = true;
                                                                            PalPath = "\\" + FileName + "\\" + FolderName + "\\" + SecondLevelName;
                                                                            // Setting f to the count ends the outer loop after
                                                                            // the current top-level folder.
                                                                            f = fileslist.Count;
                                                                        }
                                                                }
                                                                catch
                                                                {
                                                                    // An attribute failure on one candidate shows a
                                                                    // message, and the search goes on with the next
                                                                    // entry.
                                                                    MessageBox.Show(this, "Active Sync or WMDC Error\nTry again");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                    if (FolderName.IndexOf("pal", 0) > -1)
                                                    {
                                                        try
                                                        {
                                                            if (DeviceRapi.GetDeviceFileAttributes("\\" + FileName + "\\" + FolderName) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                                                            {
                                                                PalDirFound = true;
                                                                PalPath = "\\" + FileName + "\\" + FolderName;
                                                                f = fileslist.Count;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            MessageBox.Show(this, "Active Sync or WMDC Error\nTry again");
                                                        }
                                                    }
                                            }
                                        }
                                    }
                                }
                                // No Pal directory was found, so Install is enabled and the unit
                                // reports Pal as missing.
                                if (!PalDirFound)
                                {
                                    if (InvokeCalled)
                                        this.Invoke(new UpdateMisc(EnableMenu));
                                    else
                                        EnableMenu();
                                    if (StatusLbl.InvokeRequired)
                                    {
                                        StatusLbl.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), "Pal Not Installed on Device");
                                        DeviceInfo.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), "Velrara Device Not Connected");
                                        this.Invoke(new UpdateMisc(RefreshScreen));
                                    }
                                    else
                                    {
                                        StatusLbl.Text = "Pal Not Installed on Device";
                                        DeviceInfo.Text = "Pal Not Installed on Device";
                                    }
                                }
                                else
                                {
                                    if (InvokeCalled)
                                    {
                                        this.Invoke(new UpdateMisc(DisableMenu));
                                        this.Invoke(new UpdateMisc(UpdateProgress));
                                    }
                                    else
                                    {
                                        ProgressRcv.Value = ProgressRcv.Value + 10;
                                    }
                                    // The session is closed here because ActSyncGetPalXml and
                                    // ActSyncGetDeviceID each connect for themselves.
                                    DeviceRapi.Disconnect();
                                    // The configuration must be pulled first. ActSyncGetDeviceID
                                    // writes a "connect" log entry, and that entry reads
                                    // ApplicationsVersionLine1 from the DeviceSettings loaded
                                    // here.
                                    ActSyncGetPalXml(DeviceRapi, PalPath);
                                    if (InvokeCalled)
                                    {
                                        this.Invoke(new UpdateMisc(UpdateProgress));
                                    }
                                    else ProgressRcv.Value = ProgressRcv.Value + 10;
                                    ActSyncGetDeviceID(DeviceRapi, PalPath);
                                    if (InvokeCalled)
                                    {
                                        this.Invoke(new UpdateMisc(UpdateProgress));
                                    }
                                    else ProgressRcv.Value = ProgressRcv.Value + 10;
                                }
                            }
                            else
                            {
                                // An empty or unreadable root listing ends the search here, and
                                // the user is asked to re-dock.
                                MessageBox.Show(this, "Can't read device directories\nRe-dock device");
                            }
                        }
                    }
                    else
                    {
                        // The marker file is missing, so the unit is treated as unsupported and
                        // Install is disabled.
                        VelraraUnit = false;
                        if (DeviceInfo.InvokeRequired)
                        {
                            DeviceInfo.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), "Not a Velrara Device");
                            StatusLbl.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "");
                            this.Invoke(new UpdateMisc(DisableMenu));
                        }
                        else
                        {
                            VelraraUnit = false;
                            StatusLbl.Text = "";
                            DeviceInfo.Text = "Not a Velrara Device";
                            if (InvokeCalled)
                                this.Invoke(new UpdateMisc(DisableMenu)); else
                                DisableMenu();
                        }
                    }
                }
            }
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
        }



        // Copy down Pal configuration/collection file

        public void ActSyncGetPalXml(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string filepathin)
        {
            // Copies Pal.xml, PalCollect.xml when present, and ApplicationList.xml from the Pal
            // directory into LocalStorage\Configurations\Device, overwriting earlier copies. It
            // then loads DeviceSettings from that Pal.xml. Nothing is pulled unless PalDirFound is
            // true.
            if (PalDirFound)
            {
                if (DeviceRapi.DevicePresent)
                {
                    DeviceRapi.Connect(true);
                    Thread.Sleep(1000);
                    if (DeviceRapi.Connected)
                    {
                        if (InvokeCalled)
                        {
                            StatusLbl.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), "Getting files from the device");
                        }
                        else
                        {
                            ChangeDeviceInfo("Getting files from the device");
                        }
                        if (!Directory.Exists(LocalStorage + "\\Configurations\\Device"))
                        {
                            Directory.CreateDirectory(LocalStorage + "\\Configurations\\Device");
                        }
                        try
                        {
                            // The true argument lets the copy replace an existing local file. If
                            // this first copy throws, the remaining copies and the DeviceSettings
                            // reload are skipped.
                            DeviceRapi.CopyFileFromDevice(LocalStorage + "\\Configurations\\Device\\Pal.xml", filepathin + "\\Pal.xml", true);
                            if (DeviceRapi.DeviceFileExists(filepathin + "\\PalCollect.xml"))
                            {
                                DeviceRapi.CopyFileFromDevice(LocalStorage + "\\Configurations\\Device\\PalCollect.xml", filepathin + "\\PalCollect.xml", true);
                            }
                            DeviceRapi.CopyFileFromDevice(LocalStorage + "\\Configurations\\Device\\ApplicationList.xml", filepathin + "\\ApplicationList.xml", true);
                            // DeviceSettings is replaced only after every copy above has
                            // succeeded. A failure leaves the previous object, or null, in place.
                            DeviceSettings = new CESettings(LocalStorage + "\\Configurations\\Device\\Pal.xml");
                        }
                       catch
                        {
                            MessageBox.Show(this, "Device not connected\nDevice XML");
                        }
                    }
                    // Disconnects and waits a second, so the next method's connect starts after a
                    // settled session.
                    DeviceRapi.Disconnect();
                    Thread.Sleep(1000);
                }
            }
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
        }

        public void ActSyncGetDeviceID(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string filepathin)
        {
            // Pulls DeviceId.txt and the platform name file into LocalStorage\Configurations and
            // reads SerNum, BinVersion and DeviceType from them. It then logs the connection. Any
            // failure enables Install.
            if (DeviceRapi.DevicePresent && VelraraUnit)
            {
                DeviceRapi.Connect(true);
                Thread.Sleep(1000);
                if (DeviceRapi.Connected)
                {
                    if (InvokeCalled)
                    {
                        StatusLbl.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), "Getting device serial number");
                    }
                    else
                    {
                        ChangeDeviceInfo("Getting device serial number");
                    }
                    try
                    {
                         // The local copy is named DeviceID.txt. DeletePreviousDevice removes it
                         // under that name.
                         DeviceRapi.CopyFileFromDevice(LocalStorage + "\\Configurations\\DeviceID.txt", filepathin + "\\DeviceId.txt", true);
                         // Waits five seconds after the copy before the file is opened for
                         // reading.
                         Thread.Sleep(5000);
                         StreamReader SerRead = new StreamReader(LocalStorage + "\\Configurations\\DeviceID.txt");
                        SerNum = SerRead.ReadLine();
                        
                          if (!SerRead.EndOfStream)
                          {
                              string temp = SerRead.ReadLine();
                              // Takes everything from two characters after the last "=". "Version
                              // = 1.2.3" has "=" at 8, so reading starts at 10 and gives "1.2.3".
                              // Math.Min keeps the start within range, so "x=" gives an empty
                              // string.
                              int tempbeg = Math.Min(temp.LastIndexOf("=") + 2, temp.Length);
                             int templen = temp.Length - tempbeg;
                              BinVersion = temp.Substring(tempbeg, templen);
                          }
                          else
                            BinVersion = "Not Available";
                        SerRead.Close();
                        // The platform file is pulled so DeviceType can be read. Its first line
                        // names the unit in status lines and the log.
                        DeviceRapi.CopyFileFromDevice(LocalStorage + "\\Configurations\\device.txt", "\\windows\\dl_platform_name.txt", true);
                        VelraraUnit = true;
                        Thread.Sleep(5000);
                        StreamReader DevRead = new StreamReader(LocalStorage + "\\Configurations\\device.txt");
                        DeviceType = DevRead.ReadLine();
                        DevRead.Close();
                        // "connect" reads DeviceSettings, so this entry depends on
                        // ActSyncGetPalXml having loaded it.
                        LogActivity(true, "connect", " ", " ");
                    }
                    catch
                    {
                        EnableMenu();
                        // During an install the serial read may fail, and installingPal suppresses
                        // the message box in that case.
                        if (!installingPal)
                            MessageBox.Show(this, "Device not connected\nDevice ID");
                    }
                }
                if (DeviceRapi.Connected)
                    DeviceRapi.Disconnect();
            }
        }

        // Log every thing that goes on

        #endregion ActiveSync Functions'

        #region Maintenance

        public static void LogActivity(bool manual, string type, string instr, string outstr)
        {
            // Appends one entry to Pal.log in the LogLocation folder, creating the folder and
            // writing a header when the file is new. The entry's wording comes from the type, and
            // the manual flag chooses between "Manually" and "Automatically". Unknown types write
            // nothing except a possible header.
            bool firstTime = false;
            string doingStr = "     ";
            // The location is reread from settings on every call, so a change made in the settings
            // dialog applies to the next entry.
            LogLocation = ComSettings.settings["LogLocation"].ToString();
            if (!Directory.Exists(LogLocation)) Directory.CreateDirectory(LogLocation);
            if (!File.Exists(LogLocation + "\\Pal.log"))
            {
                firstTime = true;
            }
            // The true argument opens the file for appending, and AutoFlush writes each line as it
            // is issued.
            StreamWriter sw = new StreamWriter(LogLocation + "\\Pal.log", true);
            sw.AutoFlush = true;
            if (firstTime)
            {
                sw.WriteLine("Velrara Pal Activity Log");
                sw.WriteLine("__________________________");
                sw.WriteLine(" ");
            }
            switch (type.ToLower())
            {
                case "connect":
                    sw.WriteLine(DateTime.Now.ToString() + doingStr + DeviceType + " " + SerNum + " connected");
                    // Reads ApplicationsVersionLine1 from DeviceSettings, so this type needs the
                    // device configuration already loaded.
                    sw.WriteLine("      Pal Client Version " + BinVersion + " - Pal Application " + DeviceSettings.settings["ApplicationsVersionLine1"].ToString() + " - OS <" + OSType+ ">");
                    break;
                case "copyfrom":
                    if (manual)
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Manually copied from " + instr + " to " + outstr);
                    }
                    else
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Automatically copied from " + instr + " to " + outstr);
                    }
                    break;
                case "copyto":
                    if (manual)
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Manually copied from " + instr + " to " + outstr);
                    }
                    else
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Automatically copied from " + instr + " to " + outstr);
                    }
                    break;
                case "error":
                    // This line has no timestamp. It follows the copy entry it marks as failed.
                    sw.WriteLine("........    Copied Failed");
                    break;
                case "operror":
                    sw.WriteLine(DateTime.Now.ToString() + doingStr + instr);
                    break;
                case "load":
                    sw.WriteLine(DateTime.Now.ToString() + doingStr + "Pal Communicator version " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + " Started in "+ instr);
                    break;
                case "deletedevice":
                    if (manual)
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Manually deleted " + outstr);
                    }
                    else
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Automatically deleted " + outstr);
                    }
                    break;
                case "hostmove":
                    if (manual)
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Manually moved from " + instr + " to " + outstr);
                    }
                    else
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Automatically moved from " + instr + " to " + outstr);
                    }
                    break;
                case "devicecopy":
                    if (manual)
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Manually copied on device " + instr + " to " + outstr);
                    }
                    else
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Automatically copied on device " + instr + " to " + outstr);
                    }
                    break;
                case "status":
                    sw.WriteLine(DateTime.Now.ToString() + doingStr + instr);
                    break;
                case "append":
                    if (manual)
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Manually appended " + instr + " to " + outstr);
                    }
                    else
                    {
                        sw.WriteLine(DateTime.Now.ToString() + doingStr + "Automatically appended " + instr + " to " + outstr);
                    }
                    break;
                // Writes nothing of its own. After the log is deleted, this call only recreates
                // the file with its header.
                case "disconnect":
                    break;
            }
            sw.Close();
            sw = null;
        }

        private bool DeviceDirExist(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string dirName)
        {
            // A null listing is taken to mean the directory is missing, so it is created. The
            // method returns true in every case that doesn't throw.
            OpenNETCF.Desktop.Communication.FileList dirList = DeviceRapi.EnumFiles(dirName);
            if (dirList == null)
                DeviceRapi.CreateDeviceDirectory(dirName);
            return true;
        }

        public static void DeletePreviousDevice()
        {
            // File.Delete doesn't throw for a missing file, as long as its folder exists. The
            // Device folder is checked, and the Saved subfolder is never touched, so saved
            // snapshots survive.
            if (File.Exists(LocalStorage + "\\Configurations\\device.txt"))
                File.Delete(LocalStorage + "\\Configurations\\device.txt");
            if (File.Exists(LocalStorage + "\\Configurations\\DeviceID.txt"))
                File.Delete(LocalStorage + "\\Configurations\\DeviceID.txt");
            if (Directory.Exists(LocalStorage + "\\Configurations\\Device"))
            {
                File.Delete(LocalStorage + "\\Configurations\\Device\\Pal.xml");
                File.Delete(LocalStorage + "\\Configurations\\Device\\PalCollect.xml");
                File.Delete(LocalStorage + "\\Configurations\\Device\\ApplicationList.xml");
            }
        }

        #endregion

        #region Control Bar Button Clicks

        /// <summary>
        /// Copies every file directly inside Configurations\Device into Device\Saved, asking before
        /// each overwrite. Without a Device folder there is nothing to save, and the user is told
        /// to connect a unit.
        /// </summary>
        private void saveDeviceConfigurationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(LocalStorage + "\\Configurations\\Device"))
            {
                if (!Directory.Exists(LocalStorage + "\\Configurations\\Device\\Saved"))
                    Directory.CreateDirectory(LocalStorage + "\\Configurations\\Device\\Saved");
                int kchar;
                string kstr;
                string[] myfiles = Directory.GetFiles(LocalStorage + "\\Configurations\\Device");

                string sourcepath;
                string masg;
                foreach (string fl in myfiles)
                {
                    sourcepath = fl;
                    // The file name after the last slash or backslash. A path ending
                    // "\Device\Pal.xml" gives "Pal.xml".
                    kchar = sourcepath.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                    kstr = sourcepath.Substring(kchar);
                    // A snapshot with the same name is replaced only when the user says Yes. A No
                    // skips that file without logging.
                    if (File.Exists(LocalStorage + "\\Configurations\\Device\\Saved\\" + kstr))   
                    {
                        masg = "File " + LocalStorage + "\\Configurations\\Device\\Saved\\" + kstr + " already exists\nDo you want to over write the file?";
                        if (MessageBox.Show(masg, "Duplicate File", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            File.Delete(LocalStorage + "\\Configurations\\Device\\Saved\\" + kstr);
                            LogActivity(true, "deletedevice", "", LocalStorage + "\\Configurations\\Device\\Saved\\" + kstr);
                            File.Copy(sourcepath, LocalStorage + "\\Configurations\\Device\\Saved\\" + kstr);
                            LogActivity(true, "copyto", sourcepath, LocalStorage + "\\Configurations\\Device\\Saved\\" + kstr);
                            StatusLbl.Text = "Copy Complete";
                        }
                    }
                    else
                    {
                        File.Copy(sourcepath, LocalStorage + "\\Configurations\\Device\\Saved\\" + kstr);
                        LogActivity(true, "copyto", sourcepath, LocalStorage + "\\Configurations\\Device\\Saved\\" + kstr);
                        StatusLbl.Text = "Copy Complete";
                    }
                }
                // This message appears even when every overwrite was declined.
                MessageBox.Show("Save configuration files complete");
            }
            else
            {
                MessageBox.Show("No device configuration exist \r\n Connect a Velrara device", "Configuration Error");
            }
        }

        /// <summary>
        /// Toggles the SyncTime flag between "True" and "False", saves it, and updates the toolbar
        /// icon and both labels. Any value other than exactly "True" counts as off. Switching on
        /// also syncs the clock at once.
        /// </summary>
        public void syncTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (PalDirFound)
            {
                if (ComSettings.settings["SyncTime"].ToString() == "True")
                {
                    ComSettings.setsetting("SyncTime", "False");
                    ComSettings.writeSettings(LocalStorage + "\\Configurations\\PalCom.xml");
                    syncTimeToolStripMenuItem.Image = Image.FromFile(Path.Combine(exePath, "Images", "Clock.gif"));
                    syncTimeToolStripMenuItem.ToolTipText = "Start Syncronizing Time on devices";
                    syncTimeOnDevicesToolStripMenuItem.Text = "Start Syncronizing Time on devices";
                    this.Refresh();
                }
                else
                {
                    ComSettings.setsetting("SyncTime", "True");
                    ComSettings.writeSettings(LocalStorage + "\\Configurations\\PalCom.xml");
                    syncTimeToolStripMenuItem.Image = Image.FromFile(Path.Combine(exePath, "Images", "Clockx.gif"));
                    syncTimeToolStripMenuItem.ToolTipText = "Stop Syncronizing Time";
                    syncTimeOnDevicesToolStripMenuItem.Text = "Stop Syncronizing Time on devices";
                    this.Refresh();
                    // The immediate sync uses a new RAPI object, and UpdateClock connects it
                    // itself.
                    OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
                    UpdateClock(DeviceRapi);
                    DeviceRapi = null;
                }
            }
            else
            {
                ChangeStatusColor("red");
                StatusLbl.Text = "No Velrara device available";
            }
        }

        /// <summary>
        /// Sends a configuration to the Pal directory on the device. Yes sends every file in
        /// Device\Saved. No then offers the defaults, which are every file directly in
        /// Configurations except PalCom.xml, including DeviceID.txt and device.txt when present.
        /// Each device file is deleted before it is copied.
        /// </summary>
        private void updateDeviceWithConfigurationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            try
            {
                int kchar;
                string[] myfiles;
                string sourcepath;
                string kstr;
                string destf;
                if (MessageBox.Show("Do you want to clone from a previously saved configuration?", "Configuration Upload", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    if (Directory.Exists(LocalStorage + "\\Configurations\\Device\\Saved"))
                    {
                        DeviceRapi.Connect(true);
                        myfiles = Directory.GetFiles(LocalStorage + "\\Configurations\\Device\\Saved");
                        if (myfiles.Length > 0)
                        {
                            foreach (string newfile in myfiles)
                            {
                                sourcepath = newfile;
                                kchar = sourcepath.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                                kstr = sourcepath.Substring(kchar);
                                if (DeviceRapi.Connected)
                                {
                                    // The destination is deleted first so the copy writes a fresh
                                    // file. An exception at any step ends the whole loop in the
                                    // catch below.
                                    DeviceRapi.DeleteDeviceFile(PalPath + "\\" + kstr);
                                    destf = PalPath + "\\" + kstr;
                                    DeviceRapi.CopyFileToDevice(sourcepath, destf);
                                    LogActivity(true, "copyto", sourcepath, destf);
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("No saved configurations exist", "Configuration Error");
                    }
                }

                else
                {
                    if (MessageBox.Show("Do you want to load a default Configuration?", "Configuration Upload", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        DeviceRapi.Connect(true);
                        myfiles = Directory.GetFiles(LocalStorage + "\\Configurations");
                        if (myfiles.Length > 0)
                        {
                            foreach (string newfile in myfiles)
                            {
                                sourcepath = newfile;
                                kchar = sourcepath.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                                kstr = sourcepath.Substring(kchar);
                                if (DeviceRapi.Connected)
                                {
                                    // PalCom.xml holds this program's own settings, so it is never
                                    // sent to the device.
                                    if (kstr != "PalCom.xml")
                                    {
                                        DeviceRapi.DeleteDeviceFile(PalPath + "\\" + kstr);
                                        destf = PalPath + "\\" + kstr;
                                        DeviceRapi.CopyFileToDevice(sourcepath, destf);
                                        LogActivity(true, "copyto", sourcepath, destf);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("Copy configuration failed", "Upload Error");
                LogActivity(true, "error", "Copy configuration failed", "Upload Error");
            }
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
            DeviceRapi = null;
        }


        #region Activity Code
        /// <summary>
        /// Opens the settings dialog modally, then reloads PalCom.xml when it was changed. When
        /// modes changed, it starts PalComUpdate.exe and exits. The PC tree is always relisted from
        /// HostDirIn afterwards.
        /// </summary>
        private void SettingsMenuItem_Click(object sender, EventArgs e)
        {
            ClearStatusLine();
            // ShowDialog blocks until the dialog closes, and SettingsDisplay makes a dock during
            // that time skip its pass.
            SettingsForm SettingsBox = new SettingsForm("advanced");
            SettingsDisplay = true;
            SettingsBox.ShowDialog();
            SelectedInfo.Text = ComSettings.settings["HostDirIn"].ToString();
            if (SettingsBox.FileChanged)
            {
                ComSettings = null;
                ComSettings = ComSettings = new CESettings(LocalStorage + "\\Configurations\\PalCom.xml");
                // A mode change starts PalComUpdate.exe from Utilities without a window, then asks
                // the application to exit.
                if (SettingsBox.UpdatedModes)
                {
                    Process butilp = new Process();
                    butilp.StartInfo.FileName = Path.Combine(exePath, "Utilities", "PalComUpdate.exe");
                    butilp.StartInfo.CreateNoWindow = true;
                    butilp.Start();
                    Application.Exit();
                }
            }
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            UpdateLocalList(DeviceRapi, SelectedInfo.Text);
            DeviceRapi = null;
            SettingsDisplay = false;
        }

        private void InstallMenuItem_Click(object sender, EventArgs e)
        {
            // When Pal is already installed, answering No cancels. Yes reinstalls over it.
            if (PalDirFound)
            {
                if (MessageBox.Show("Pal already on device do you want to continue?", "Already Installed", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    return;
            }
            ClearStatusLine();
            installingPal = true;
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            if (DeviceRapi.DevicePresent)
            {
                DeviceRapi.Connect(true);
                Thread.Sleep(1000);
                if (DeviceRapi.Connected)
                {
                    try
                    {
                        // Every .cab in the Cabs folder beside the executable is installed in
                        // turn, in the order GetFiles returns them.
                        string[] cabfiles = Directory.GetFiles(exePath + "\\Cabs\\", "*.cab");
                        if (cabfiles.Length > 0)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            foreach (string cabf in cabfiles)
                            {
                                string sourcepath = cabf;
                                string shortfilename = sourcepath;
                                int kulm = shortfilename.LastIndexOfAny(new char[] { '\\', '/' });
                                kulm = kulm + 1;
                                int number = shortfilename.Length - kulm;
                                // Each cab is staged under \temp on the device with its own name,
                                // for example "\temp\Pal.cab" for a host file named Pal.cab.
                                string executAble = "\\temp\\" + shortfilename.Substring(kulm, number);
                                StatusLbl.Text = "Installing " + shortfilename.Substring(kulm, number) + " Please Wait............";
                                DeviceInfo.Text = "";
                                this.Refresh();
                                // The result of CallWCeLoad is not checked, so the loop continues
                                // with the next cab after a failure.
                                CallWCeLoad(DeviceRapi, sourcepath, executAble, shortfilename.Substring(kulm, number));
                                Thread.Sleep(5000);
                                Cursor.Current = Cursors.Default;
                            }
                            // Searches again after installing. This runs on the UI thread with
                            // InvokeCalled false, so the search updates controls directly.
                            ActSyncFindGetXml(DeviceRapi);
                            if (PalDirFound)
                            {
                                DisableMenu();
                                DeviceInfo.Text = "Starting Pal Application Please Wait.........";
                                this.Refresh();
                                if (CallPalExe(DeviceRapi))
                                {
                                    MessageBox.Show("Wait for Pal Client to be displayed then Press OK");
                                    DeviceInfo.Text = " ";
                                    StatusLbl.Text = "Application Ready";
                                    // When the search didn't read a serial number, one more read
                                    // is tried and the device tree is listed.
                                    if (SerNum == "None")
                                    {
                                        ActSyncGetDeviceID(DeviceRapi, PalPath);
                                        UpdateDeviceList(DeviceRapi, DeviceSettings.settings["OutgoingDirectory"].ToString());
                                    }
                                    if (SerNum != "None")
                                    {
                                        DeviceInfo.Text = DeviceType + " Serial Number " + SerNum + " connected";
                                        UpdateDeviceList(DeviceRapi, DeviceSettings.settings["OutgoingDirectory"].ToString());
                                    }
                                }
                            }
                            else
                                MessageBox.Show("Installing of Pal Failed");
                        }
                        else
                        {
                            StatusLbl.Text = "No files found to install";
                        }
                    }
                    catch
                    {
                        StatusLbl.Text = "Install Failed";
                    }
                }
            }
            else
            {
                ChangeStatusColor("red");
                StatusLbl.Text = "No Device connected";
            }
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
            DeviceRapi = null;
            installingPal = false;
        }

        public bool CallWCeLoad(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string hostpath, string executAble, string ProgamName)
        {
            string execName = executAble;
            // A leftover copy in \temp is removed first, so the copy below doesn't meet an
            // existing file.
            if (DeviceRapi.DeviceFileExists(executAble))
                DeviceRapi.DeleteDeviceFile(executAble);
            
            try
            {
              DeviceRapi.CopyFileToDevice(hostpath, executAble);
            }
            catch
            {
                MessageBox.Show("Failed to copy file", "Installation Error");
                LogActivity(false, "error", "Failed to copy file", " ");
                return false;
            }
         
            try
            {
                string Commandlinetemp = "";
                // OSType chooses the installer's command line. "wince", in any letter case, gets
                // its own set of switches, and every other value, including "Unknown", gets the
                // other set.
                switch (OSType.ToLower())
                {
                    case "wince":
                        Commandlinetemp = "/delete 1 /noui /noaskdest " + execName;
                        break;
                    default:
                        Commandlinetemp = "/delete 1 /silent /noui " + execName;
                        break;
                }
                // CreateProcess starts wceload on the device, and the status reports completion as
                // soon as the process starts.
                DeviceRapi.CreateProcess("\\windows\\wceload.exe", Commandlinetemp);
                StatusLbl.Text = "Installation of " + ProgamName + " on the device is complete ............";
                this.Refresh();
            }
            catch
            {
                MessageBox.Show("Could not Install cab file", "Installation Error");
                LogActivity(false, "error", "Could not install cab file", " ");
                return false;
            }
            return true;
        }

        public static bool CallPalExe(OpenNETCF.Desktop.Communication.RAPI DeviceRapi)
        {
            bool palExe = true;
            // Starts PalConfig.exe from the Pal directory. False means the program is missing or
            // failed to start, and both cases show a message.
            if (DeviceRapi.DeviceFileExists(PalPath + "\\PalConfig.exe"))
            {
                try
                {
                    DeviceRapi.CreateProcess(PalPath + "\\PalConfig.exe");
                }
                catch
                {
                   MessageBox.Show("Could not execute Pal on device");
                   palExe = false;
                }
            }
            else
            {
                MessageBox.Show("Pal application not found", "Installation Error");
                LogActivity(false, "error", "Pal application not found", "");
                palExe = false;
            }
            return palExe;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearStatusLine();
            AboutBox abBox = new AboutBox();
            abBox.ShowDialog();
        }

        private void removeLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes the log after a Yes, then writes a fresh header through LogActivity.
            if (MessageBox.Show("Removing Log File.  Do you want to continue?", "Remove Log", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                if (File.Exists(LogLocation + "\\Pal.log"))
                {
                    File.Delete(LogLocation + "\\Pal.log");
                    LogActivity(true, "disconnect", "", "");
                }
        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ClearStatusLine();
            AboutBox abBox = new AboutBox();
            abBox.ShowDialog();

        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The log window is shown modelessly, and Dispose is called on it right after Show
            // returns.
            ViewLog vLog = new ViewLog();
            vLog.Show();
            vLog.Dispose();
        }

        private void exitToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Pulled device files are removed and the tray icon is hidden and disposed before the
            // form closes.
            DeletePreviousDevice();
            ProcessNotification.Visible = false;
            ProcessNotification.Dispose();
            Close();
        }

        //MENU CONFIG

        private void fromPreviouslySavedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends each file in Device\Saved to the Pal directory, replacing files with the same
            // names. The Disconnect at the end runs whether or not a device was present.
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            if (DeviceRapi.DevicePresent)
            {
                if (Directory.Exists(LocalStorage + "\\Configurations\\Device\\Saved"))
                {
                    DeviceRapi.Connect(true);
                    int kchar;
                    // An empty Saved folder sends nothing and shows no message.
                    string[] myfiles = Directory.GetFiles(LocalStorage + "\\Configurations\\Device\\Saved");
                    if (myfiles.Length > 0)
                    {
                        foreach (string newfile in myfiles)
                        {
                            string sourcepath = newfile;

                            kchar = sourcepath.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                            string kstr = sourcepath.Substring(kchar);
                            if (DeviceRapi.Connected)
                            {
                                DeviceRapi.DeleteDeviceFile(PalPath + "\\" + kstr);
                                string destf = PalPath + "\\" + kstr;
                                DeviceRapi.CopyFileToDevice(sourcepath, destf);
                                ChangeStatusColor("green");
                                StatusLbl.Text = "Device Complete";
                                LogActivity(true, "copyto", sourcepath, destf);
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
                ChangeStatusColor("red");
                StatusLbl.Text = "No Velrara device available";
            }
            DeviceRapi.Disconnect();
            DeviceRapi = null;
        }

        private void fromDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends every file directly in Configurations except PalCom.xml to the Pal directory.
            // No confirmation is asked. The status line reads "Device Complete" after each file.
            int kchar;
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            if (DeviceRapi.DevicePresent)
            {
                DeviceRapi.Connect(true);
                string[] myfiles = Directory.GetFiles(LocalStorage + "\\Configurations");
                if (myfiles.Length > 0)
                {
                    foreach (string newfile in myfiles)
                    {
                        string sourcepath = newfile;
                        kchar = sourcepath.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                        string kstr = sourcepath.Substring(kchar);
                        if (DeviceRapi.Connected)
                        {
                            if (kstr != "PalCom.xml")
                            {
                                DeviceRapi.DeleteDeviceFile(PalPath + "\\" + kstr);
                                string destf = PalPath + "\\" + kstr;
                                DeviceRapi.CopyFileToDevice(sourcepath, destf);
                                LogActivity(true, "copyto", sourcepath, destf);
                                ChangeStatusColor("green");
                                StatusLbl.Text = "Device Complete";
                            }
                        }
                    }
                }
            }
            else
            {
                ChangeStatusColor("red");
                StatusLbl.Text = "No Velrara device available";
            }
            DeviceRapi.Disconnect();
            DeviceRapi = null;
        }
        #endregion Control Bar Buttons

        // File actions start here
        #region Data Transfer Code
        private void receiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // In novice mode the shared RAPI object is replaced, so this transfer uses a fresh
            // instance.
            if (QuickMode.NoviceInControl)
            {
                VelraraDevice = new OpenNETCF.Desktop.Communication.RAPI();
            }
            // ManualProcess makes every log entry written during this transfer say "Manually".
            ManualProcess = true;
            if (VelraraDevice.DevicePresent)
            {
                Cursor.Current = Cursors.AppStarting;
                // The download runs only when HostDirGetAll is exactly "True". With any other
                // value the handler does nothing visible.
                if (ComSettings.settings["HostDirGetAll"].ToString() == "True")
                {
                    // Called on the UI thread, so each Invoke runs immediately. The helpers in
                    // CopyAutomatic use Invoke as well.
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Green");
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Preparing to download files");
                    this.Invoke(new UpdateMisc(RefreshScreen));
                    CopyAutomatic();
                    this.Invoke(new UpdateMisc(UpdateProgress));
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Download files complete");
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "black");
                    this.Invoke(new UpdateMisc(RefreshScreen));
                }
            }
            else
            {
                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "red");
                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "No Velrara Device Available");
            }
            ManualProcess = false;
        }

        private void sendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (QuickMode.NoviceInControl)
            {
                VelraraDevice = new OpenNETCF.Desktop.Communication.RAPI();
            }
            ManualProcess = true;
            if (VelraraDevice.DevicePresent)
            {
                // The send runs only when HostDirSendAll is exactly "True". PalCom_Load hides this
                // menu entry when sending is turned off.
                if (ComSettings.settings["HostDirSendAll"].ToString() == "True")
                {
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Preparing to Send files");
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Green");
                    this.Invoke(new UpdateMisc(RefreshScreen));
                    SendAutomatic();
                    this.Invoke(new UpdateMisc(UpdateProgress));
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Files Send complete");
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "black");
                }
            }
            else
            {
                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "red");
                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "No Velrara Device Available");
            }
            ManualProcess = false;
        }

        private void sendReceiveFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (QuickMode.NoviceInControl)
            {
                VelraraDevice = new OpenNETCF.Desktop.Communication.RAPI();
            }
            // Runs the download and then the send, each under its own setting, with the same steps
            // as the two single-direction handlers.
            ManualProcess = true;
            if (VelraraDevice.DevicePresent)
            {
                Cursor.Current = Cursors.AppStarting;
                if (ComSettings.settings["HostDirGetAll"].ToString() == "True")
                {
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Green");
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Preparing to download files");
                    this.Invoke(new UpdateMisc(RefreshScreen));
                    CopyAutomatic();
                    this.Invoke(new UpdateMisc(UpdateProgress));
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Download files complete");
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "black");
                    this.Invoke(new UpdateMisc(RefreshScreen));
                }
                if (ComSettings.settings["HostDirSendAll"].ToString() == "True")
                {
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Preparing to Send files");
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Green");
                    this.Invoke(new UpdateMisc(RefreshScreen));
                    SendAutomatic();
                    this.Invoke(new UpdateMisc(UpdateProgress));
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Files Send complete");
                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "black");
                }
            }
            else
            {
                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "red");
                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "No Velrara Device Available");
            }
            ManualProcess = false;
        }

        #endregion Data Transfer

        #region Action Functions

        private void ExcelView_Click(object sender, EventArgs e)
        {
            // Opens the selected PC path in the program named here. The quotes keep a path with
            // spaces as one argument, and ErrorDialog shows an error box when the program can't be
            // started.
            Process excelP = new Process();
            excelP.StartInfo.FileName = "excel.exe";
            excelP.StartInfo.Arguments = "\"" + this.SelectedInfo.Text + "\"";
            excelP.StartInfo.ErrorDialog = true;
            excelP.Start();
            excelP = null;
        }

        private void NotepadView_Click(object sender, EventArgs e)
        {
            Process NoteP = new Process();
            // The path has no drive letter, so it resolves against the root of the current drive.
            NoteP.StartInfo.FileName = "\\Windows\\system32\\notepad.exe";
            NoteP.StartInfo.ErrorDialog = true;
            NoteP.StartInfo.Arguments = "\"" + this.SelectedInfo.Text + "\"";
            NoteP.Start();
            NoteP = null;
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Process helpP = new Process();
            // The help file is opened through its file association, and ErrorDialog reports a
            // missing file.
            helpP.StartInfo.FileName = exePath + "\\Documentation\\Pal.chm";
            helpP.StartInfo.ErrorDialog = true;
            helpP.Start();
        }
        #endregion Action Functions

        /// <summary>
        /// The dock pass, run on the ActiveSync thread. It resets SerNum, detects the OS and
        /// searches for Pal, then runs auto download, auto send, the optional PC program and the
        /// clock sync in that order. Every UI change goes through Invoke, and InvokeCalled is set
        /// only for the length of the pass.
        /// </summary>
        private void DeviceIsConnected()
        {
            // SerNum is reset so a serial number from an earlier unit can't pass the test below.
            SerNum = "None";
            Thread.Sleep(500);
            // While settings are open the whole pass is skipped. The dock is logged, and nothing
            // on the device is read.
            if (SettingsDisplay)
            {
                LogActivity(ManualProcess, "status", "Transfer cancelled because user is in changing settings", "");
            }
            else
            {
                // Helpers shared with the button handlers read this flag to switch to Invoke
                // during the pass.
                InvokeCalled = true;
                this.Invoke(new UpdateMisc(DisableManualCopy));
                this.Invoke(new UpdateMisc(ProgressEnable));
                Cursor.Current = Cursors.WaitCursor;
                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Green");
                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Collecting Device Information");
                this.Invoke(new UpdateMisc(RefreshScreen));
                // The OS is read before the search, because the "connect" log entry written during
                // the search prints it.
                OSType = GetOSType(VelraraDevice);
                this.Invoke(new UpdateMisc(UpdateProgress));
                // This sets VelraraUnit and PalDirFound and, when Pal is present, loads
                // DeviceSettings and SerNum. Everything below depends on those values.
                ActSyncFindGetXml(VelraraDevice);
                // The steps below run only when the marker file identified a Velrara unit.
                if (VelraraUnit)
                {
                    this.Invoke(new UpdateMisc(UpdateProgress));
                    // A serial number means Pal was found, DeviceSettings is loaded and the ID
                    // file was read, so OutgoingDirectory is safe to read.
                    if (SerNum != "None")
                    {
                        string devConnected = DeviceType + " Serial Number " + SerNum + " connected";
                        // ChangeStatusInfo forces green, so "Application Ready" is shown in green
                        // despite the black set just before it.
                        DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Black");
                        DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Application Ready");
                        DeviceInfo.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), devConnected);
                        DeviceStartDir.Invoke(new UpdateTextCallBack(ChangeStartDir), DeviceSettings.settings["OutgoingDirectory"].ToString());
                        LogActivity(ManualProcess, "connect", "", "");
                        this.Invoke(new UpdateMisc(UpdateProgress));
                        // Start auto mode if it is enabled in the settings
                        string getFile = ComSettings.settings["AutoMode"].ToString();
                        // Auto mode runs the download and then the send without user action. Only
                        // the exact text "True" turns it on.
                        if (getFile.ToString() == "True")
                        {
                            Cursor.Current = Cursors.AppStarting;
                            if (ComSettings.settings["HostDirGetAll"].ToString() == "True")
                            {
                                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Green");
                                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Preparing to download files");
                                this.Invoke(new UpdateMisc(RefreshScreen));
                                CopyAutomatic();
                                this.Invoke(new UpdateMisc(UpdateProgress));
                                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Download files complete");
                                DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "black");
                                this.Invoke(new UpdateMisc(RefreshScreen));
                            }
                            else
                            {
                                LogActivity(ManualProcess, "status", "No options set for download files from device", "");
                            }
                            Thread.Sleep(500);
                            // Sending needs SendFilesEnabled to be "true" in any letter case, and
                            // HostDirSendAll to be exactly "True".
                            if (ComSettings.settings["SendFilesEnabled"].ToString().ToLower() == "true")
                                if (ComSettings.settings["HostDirSendAll"].ToString() == "True")
                                {
                                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Preparing to Send files");
                                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Green");
                                    this.Invoke(new UpdateMisc(RefreshScreen));
                                    SendAutomatic();
                                    this.Invoke(new UpdateMisc(UpdateProgress));
                                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Files Send complete");
                                    DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "black");
                                }
                            this.Invoke(new UpdateMisc(RefreshScreen));
                            Cursor.Current = Cursors.Default;
                            this.Invoke(new UpdateMisc(RefreshScreen));
                            this.Invoke(new UpdateMisc(EnableUpdateView));
                            // The device tree is cleared after auto mode, because the files may
                            // have moved. The user refreshes with Update View.
                            this.Invoke(new UpdateTextCallBack(ClearNode), "device");
                            DeviceStartDir.Invoke(new UpdateTextCallBack(UpdateDeviceText), DeviceSettings.settings["OutgoingDirectory"].ToString());
                            StatusLbl.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Auto Mode Complete -> Press Update View to Refresh Display");
                            this.Invoke(new UpdateMisc(UpdateProgress));

                        }
                        else
                        {
                            this.Invoke(new UpdateMisc(EnableUpdateView));
                            DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Use UpdateView Button to view device files");
                        }
                        this.Invoke(new UpdateMisc(RefreshScreen));
                    }
                    else
                    {
                        // A Velrara unit without a serial number: Pal is missing, or the ID file
                        // couldn't be read.
                        DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Unable to get Serial Number please redock device or Install");
                        DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusColor), "Green");
                        this.Invoke(new UpdateMisc(RefreshScreen));
                    }
                    // Pal is missing, so Install is enabled and both status lines say so.
                    if (!PalDirFound)
                    {
                        if (VelraraUnit)
                        {
                            DeviceInfo.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Please select Install from the Menu");
                        }
                        StatusLbl.Invoke(new UpdateTextCallBack(ChangeDeviceInfo), "Pal Not Installed on Device");
                        this.Invoke(new UpdateMisc(EnableMenu));
                        this.Invoke(new UpdateMisc(RefreshScreen));
                    }
                    // After the transfers, a PC program can be started with the configured
                    // arguments, but only when its file exists.
                    string runExe = ComSettings.settings["ExeAuto"].ToString();
                    if (runExe == "True")
                        if (File.Exists(ComSettings.settings["ExeFileName"].ToString()))
                        {
                            this.Invoke(new UpdateMisc(UpdateProgress));
                            Process Pal = new Process();
                            Pal.StartInfo.Arguments = ComSettings.settings["ExeArguments"].ToString();
                            Pal.StartInfo.FileName =  ComSettings.settings["ExeFileName"].ToString();
                            Pal.Start();
                            this.Invoke(new UpdateMisc(UpdateProgress));
                            Pal.Dispose();
                            Pal = null;
                        }
                    // The clock is synced on every dock while SyncTime is "True", even when the
                    // serial number wasn't read.
                    if (ComSettings.settings["SyncTime"].ToString() == "True")
                        UpdateClock(VelraraDevice);
                    // The flag is cleared before the last steps. They are still marshalled
                    // explicitly, because this method is on the ActiveSync thread.
                    InvokeCalled = false;
                    this.Invoke(new UpdateMisc(ProgressDisable));
                    this.Invoke(new UpdateMisc(EnableManualCopy));
                    this.Invoke(new UpdateMisc(EnableMenu));
                }
                else
                {
                    // Not a Velrara unit: the status line is cleared and the buttons are restored,
                    // with no transfers.
                    DeviceInfo.Invoke(new UpdateMisc(ClearStatusLine));
                    InvokeCalled = false;
                    this.Invoke(new UpdateMisc(ProgressDisable));
                    this.Invoke(new UpdateMisc(EnableManualCopy));
                }
            }
        }

        /// <summary>
        /// Downloads every entry of the device's OutgoingDirectory except "backup" into HostDirIn,
        /// or into a per-serial subfolder. Each name goes to replace, append or a fresh copy.
        /// Existing PC files can be set aside in a Backup folder first.
        /// </summary>
        public void CopyAutomatic()
        {
            string OutgoingFilePath = "";
            string IncommingFilePath ="";
            bool fileDup;

            // When HostDirIn is missing nothing is downloaded. The error is shown or ballooned,
            // depending on window state, and logged.
            if (Directory.Exists(ComSettings.settings["HostDirIn"].ToString()))
            {
                this.Invoke(new UpdateMisc(ClearStatusLine));
                /*
                 * Copy Files From the Device if it exists
                 */
                if (ComSettings.settings["HostDirGetAll"].ToString() == "True")
                {
                    // Runs before the download. Without HostAppend it moves the PC files away, so
                    // the File.Exists test below is false and each file takes the fresh-copy path.
                    if (ComSettings.settings["HostBackupDup"].ToString() == "True")
                            HostCopytoBackup();
                    VelraraDevice.Connect(true);
                    Thread.Sleep(1000);
                    if (VelraraDevice.Connected)
                    {
                        try
                        {
                           StatusLbl.Invoke(new UpdateTextCallBack(ChangeStatusInfo), "Getting files from Velrara Device Please Wait...");

                           // Files are listed in the OutgoingDirectory from DeviceSettings. A null
                           // listing downloads nothing, without any message.
                           OpenNETCF.Desktop.Communication.FileList source = VelraraDevice.EnumFiles(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\*.*");
                           if (source != null)
                            {
                                for (int f = 0; f < source.Count; f++)
                                {
                                    // The name is compared in lowercase, so a device Backup folder
                                    // of any casing is skipped.
                                    if (source[f].FileName.ToLower() != "backup")
                                    {
                                        if (ComSettings.settings["HostUseDir"].ToString() == "True")
                                        {
                                            // With HostUseDir each unit gets its own subfolder.
                                            // HostDirIn "C:\Data", SerNum "A123" and file
                                            // "log.csv" give "C:\Data\A123\log.csv", and the
                                            // subfolder is created on first use.
                                            IncommingFilePath = ComSettings.settings["HostDirIn"].ToString() + "\\" + SerNum + "\\" + source[f].FileName;     // used for PC move
                                            if (!Directory.Exists(ComSettings.settings["HostDirIn"].ToString() + "\\" + SerNum))
                                            {
                                                Directory.CreateDirectory(ComSettings.settings["HostDirIn"].ToString() + "\\" + SerNum);
                                            }
                                        }
                                        else
                                        {
                                            IncommingFilePath = ComSettings.settings["HostDirIn"].ToString() + "\\" + source[f].FileName;		// used for PC move
                                        }
                                        OutgoingFilePath = DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\" + source[f].FileName;      // used for device move
                                        // For an existing PC file, HostReplace "True" means
                                        // replace. Otherwise HostAppend "True" means append, and
                                        // with neither the file is skipped without a log entry. A
                                        // file not yet on the PC is always copied.
                                        if (ComSettings.settings["HostReplace"].ToString() == "True")
                                            fileDup = true;
                                        else
                                            fileDup = false;
                                        if (File.Exists(IncommingFilePath))
                                        {
                                            if (fileDup)
                                            {
                                                CopyFiles(VelraraDevice, IncommingFilePath, OutgoingFilePath);
                                            }
                                            else
                                            {
                                                if (ComSettings.settings["HostAppend"].ToString() == "True")
                                                {
                                                    AppendFiles(VelraraDevice, IncommingFilePath, OutgoingFilePath);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            CopyFiles2(VelraraDevice, IncommingFilePath, OutgoingFilePath);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Any exception stops the rest of the loop. The error is shown in
                            // normal view, ballooned when minimized, and logged.
                            if (WindowState == FormWindowState.Normal)
                                MessageBox.Show(this, "Download Failed\nCheck log for errors", "Device Error");
                            else
                                if (InvokeCalled)
                                    this.Invoke(new UpdateTxtThree(ChangeNotifyIcon), "error", "Download Failed", "Device error check log");
                                else
                                    ChangeNotifyIcon("error", "Download Failed", "Device error check log");
                            LogActivity(ManualProcess, "error", "Download Failed", "Device Error");
                        }
                    }
                    // The session is closed after every download, whether it ended normally or in
                    // the catch.
                    VelraraDevice.Disconnect();
                }
            }
            else
            {
                if (WindowState == FormWindowState.Normal)
                    MessageBox.Show(this, ComSettings.settings["HostDirIn"].ToString() + " does not exist", "Automatic Mode Directory Errors");
                else
                    if (InvokeCalled)
                        this.Invoke(new UpdateTxtThree(ChangeNotifyIcon), "error", "Download Failed", "Directory error check log");
                    else
                        ChangeNotifyIcon("error", "Download Failed", "Device error check log");

                LogActivity(ManualProcess, "error", "Download Failed", ComSettings.settings["HostDirIn"].ToString() + " does not exist");
            }
            if (VelraraDevice.Connected)
                VelraraDevice.Disconnect();
        }

        /// <summary>
        /// Replaces an existing PC file with the device copy, unless something holds the PC file
        /// open. After the copy it can back up the device file into OutgoingDirectory\Backup and
        /// delete the original, each under its own setting.
        /// </summary>
        private void CopyFiles(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string destName, string outName)
        {
            string copyFile = "";
            int kint = 0;
            if (!FileInUse(destName))
            {
                // The PC file is deleted outside the try. A failure here propagates to
                // CopyAutomatic's catch, which ends the download.
                File.Delete(destName);
                LogActivity(ManualProcess, "deletedevice", "", destName);
                try
                {
                    DeviceRapi.CopyFileFromDevice(destName, outName);
                    LogActivity(ManualProcess, "copyfrom", outName, destName);
                    if (ComSettings.settings["DeviceBkFile"].ToString() == "True")
                    {
                        if (!DeviceRapi.DeviceFileExists(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup"))
                            DeviceRapi.CreateDeviceDirectory(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup");
                        copyFile = outName;
                        // The substring keeps the leading backslash. "\Out\a.csv" gives "\a.csv",
                        // and the backup path becomes OutgoingDirectory + "\Backup\a.csv".
                        kint = copyFile.LastIndexOf("\\");
                        if (DeviceRapi.DeviceFileExists(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint)))
                        {
                            DeviceRapi.DeleteDeviceFile(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint));
                            LogActivity(ManualProcess, "deletedevice", "", DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint));
                        }
                        DeviceRapi.CopyFileOnDevice(outName, DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint));
                        LogActivity(ManualProcess, "copyto", outName, DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint));
                    }
                    // With DeviceRmFile set, the device original is deleted after the download and
                    // the optional backup.
                    if (ComSettings.settings["DeviceRmFile"].ToString() == "True")
                    {
                        DeviceRapi.DeleteDeviceFile(outName);
                        LogActivity(ManualProcess, "deletedevice", "", outName);
                    }
                }
                catch
                {
                    LogActivity(ManualProcess, "status", "Device Read Error", "");
                    if (InvokeCalled)
                        this.Invoke(new UpdateTxtThree(ChangeNotifyIcon), "error", "Device Error", "Contact supervisor");
                    else
                        ChangeNotifyIcon("error", "Device Error", "Contact supervisor");
                }
            }
            else
            {
                // In normal view a message box is shown for every file in use. When minimized a
                // balloon is shown instead.
                LogActivity(ManualProcess, "status", "File is in use " + destName, "");
                if (WindowState == FormWindowState.Normal)
                    MessageBox.Show("File " + destName + " is in use\n File was not downloaded");
                else
                {
                    if (InvokeCalled)
                        this.Invoke(new UpdateTxtThree(ChangeNotifyIcon), "error", "Copy Error", "File in use see log");
                    else
                        ChangeNotifyIcon("error", "Copy Error", "File in use see log");
                }
            }
        }
     
        /// <summary>
        /// Appends the device file's lines to an existing PC file. The device file is pulled to
        /// destName + ".tmp", appended line by line and the temporary file deleted. Backup and
        /// removal on the device then follow the same settings as CopyFiles. There is no try, so a
        /// failure propagates to CopyAutomatic.
        /// </summary>
        private void AppendFiles(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string destName, string outName)
        {
            string copyFile = "";
            int kint = 0;
            // A leftover temporary file from an earlier run is deleted first, so the pull writes a
            // fresh copy.
            string datTxtName = destName + ".tmp";
            if (File.Exists(datTxtName))
                File.Delete(datTxtName);
            if (!FileInUse(destName))
            {
                DeviceRapi.CopyFileFromDevice(datTxtName, outName);
                LogActivity(ManualProcess, "copyfrom", outName, datTxtName);
                string tempTxt = "";
                StreamReader file1 = new StreamReader(datTxtName);
                while (!file1.EndOfStream)
                {
                    tempTxt = file1.ReadLine();
                    // Each line is written with CRLF by a separate AppendAllText call. A last line
                    // without a newline in the source gets one in the result.
                    File.AppendAllText(destName, tempTxt + "\r\n");
                }
                file1.Close();
                LogActivity(ManualProcess, "append", datTxtName, destName);
                File.Delete(datTxtName);
                if (ComSettings.settings["DeviceBkFile"].ToString() == "True")
                {
                    if (!DeviceRapi.DeviceFileExists(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup"))
                        DeviceRapi.CreateDeviceDirectory(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup");
                    copyFile = outName;
                    kint = copyFile.LastIndexOf("\\");
                    if (DeviceRapi.DeviceFileExists(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint)))
                    {
                        DeviceRapi.DeleteDeviceFile(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint));
                        LogActivity(ManualProcess, "deletedevice", "", DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint));
                    }
                    DeviceRapi.CopyFileOnDevice(outName, DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint));
                    LogActivity(ManualProcess, "copyto", outName, DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFile.Substring(kint));
                }
                if (ComSettings.settings["DeviceRmFile"].ToString() == "True")
                {
                    DeviceRapi.DeleteDeviceFile(outName);
                    LogActivity(ManualProcess, "deletedevice", "", outName);
                }
            }
            else
            {
                LogActivity(ManualProcess, "status", "File is in use " + destName, "");
                // When minimized, one balloon per run reports files in use, and every occurrence
                // is still logged.
                if (WindowState == FormWindowState.Minimized)
                {
                    if (!FileErrorOnce)
                    {
                        if (InvokeCalled)
                            this.Invoke(new UpdateTxtThree(ChangeNotifyIcon), "error", "Receive File", "File in use see log file");
                        else
                            ChangeNotifyIcon("error", "Receive File", "File in use see log file");
                        FileErrorOnce = true;
                    }
                }
                else
                    MessageBox.Show("File " + destName + " is in use\n File was not downloaded", "Pal Communicator Error");
            }
        }

        //Line used to copy files if the file does not exist on PC

        private void CopyFiles2(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string destName, string outName)
        {
            // Copies a device file that isn't yet on the PC. Backup and removal on the device
            // follow the same settings as CopyFiles. Failures are logged and reported by balloon.
            string copyFileName = outName;
            int kint = copyFileName.LastIndexOf("\\") + 1;
            try
            {
                DeviceRapi.CopyFileFromDevice(destName, outName);    
                LogActivity(ManualProcess, "copyfrom", outName, destName);
                if (ComSettings.settings["DeviceBkFile"].ToString() == "True")
                {
                    if (!DeviceRapi.DeviceFileExists(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup"))
                        DeviceRapi.CreateDeviceDirectory(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup");
                    copyFileName = outName;
                    // Recomputed without the +1, so the name keeps its leading backslash and joins
                    // directly onto "\Backup".
                    kint = copyFileName.LastIndexOf("\\");
                    if (DeviceRapi.DeviceFileExists(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFileName.Substring(kint)))
                    {
                        DeviceRapi.DeleteDeviceFile(DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFileName.Substring(kint));
                        LogActivity(ManualProcess, "deletedevice", "", DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFileName.Substring(kint));
                    }
                    DeviceRapi.CopyFileOnDevice(outName, DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFileName.Substring(kint));
                    LogActivity(ManualProcess, "copyto", outName, DeviceSettings.settings["OutgoingDirectory"].ToString() + "\\Backup" + copyFileName.Substring(kint));
                }
                if (ComSettings.settings["DeviceRmFile"].ToString() == "True")
                {
                    DeviceRapi.DeleteDeviceFile(outName);
                    LogActivity(ManualProcess, "deletedevice", "", outName);
                }
            }
            catch
            {
                LogActivity(ManualProcess, "status", "Device Read Error", "");
                if (InvokeCalled)
                    this.Invoke(new UpdateTxtThree(ChangeNotifyIcon), "error", "Device Error", "Contact supervisor");
                else
                    ChangeNotifyIcon("error", "Device Error", "Contact supervisor");
            }
            
        }

        /// <summary>
        /// Sets existing PC files aside before a download. With HostUseDir, HostDirIn\SerNum\Backup
        /// is emptied and then refilled. Otherwise files in HostDirIn\Backup are replaced one by
        /// one. Append mode copies the files instead of moving them.
        /// </summary>
        private void HostCopytoBackup()
        {
            string HostBackupDir;
            string hloc;
            bool appendType = false;

            // Append mode is detected in any letter case here, whereas CopyAutomatic tests
            // HostAppend against the exact text "True".
            if (ComSettings.settings["HostAppend"].ToString().ToLower() == "true")
                appendType = true;

            if (ComSettings.settings["HostUseDir"].ToString() == "True")
            {
                HostBackupDir = ComSettings.settings["HostDirIn"].ToString() + "\\" + SerNum + "\\Backup";
                hloc = ComSettings.settings["HostDirIn"].ToString() + "\\" + SerNum;
                if (!Directory.Exists(HostBackupDir))
                {
                    Directory.CreateDirectory(HostBackupDir);
                }
                else
                {
                    // The per-serial Backup folder is emptied first, so it holds only the files
                    // from the latest download.
                    string[] myhbfiles = Directory.GetFiles(HostBackupDir);
                    foreach (string newhbfile in myhbfiles)
                    {
                        string sourcepath = newhbfile;
                        File.Delete(sourcepath);
                    }
                }

                if (Directory.Exists(hloc))
                {
                    // GetFiles returns only files, so the Backup subfolder inside hloc is not
                    // moved into itself.
                    string[] myfiles = Directory.GetFiles(hloc);
                    foreach (string newfile in myfiles)
                    {
                        string sourcepath = newfile;
                        int kchar = sourcepath.LastIndexOfAny(new char[] { '\\', '/' });
                        string kstr = sourcepath.Substring(kchar + 1, sourcepath.Length - (kchar + 1));
                        if (!appendType)
                            File.Move(sourcepath, HostBackupDir + "\\" + kstr);
                        else
                            File.Copy(sourcepath, HostBackupDir + "\\" + kstr);
                        LogActivity(ManualProcess, "hostmove", sourcepath, HostBackupDir + "\\" + kstr);
                    }
                }
            }
            else
            {
                // The flat layout keeps one shared Backup folder, and only files with the same
                // names are replaced.
                HostBackupDir = ComSettings.settings["HostDirIn"].ToString() + "\\Backup";
                hloc = ComSettings.settings["HostDirIn"].ToString();
                if (!Directory.Exists(HostBackupDir))
                    Directory.CreateDirectory(HostBackupDir);
                if (Directory.Exists(hloc))
                {
                    string[] myfiles = Directory.GetFiles(hloc);
                    int numf = 0;
                    if (myfiles.Length > 0)
                    {
                        foreach (string newfile in myfiles)
                        {
                            string sourcepath = newfile;
                            int kchar = sourcepath.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                            // An older backup with the same name is deleted first, because
                            // File.Move and File.Copy without overwrite throw on an existing
                            // target.
                            if (File.Exists(HostBackupDir + "\\" + sourcepath.Substring(kchar)))
                            {
                                File.Delete(HostBackupDir + "\\" + sourcepath.Substring(kchar));
                                LogActivity(ManualProcess, "deletedevice", "", HostBackupDir + "\\" + sourcepath.Substring(kchar));
                            }
                            // myfiles[numf] is the same path as newfile, because numf advances
                            // once per loop pass.
                            // In append mode the file is copied, so it stays in place to be
                            // appended to.
                            if (!appendType)
                                File.Move(myfiles[numf], HostBackupDir + "\\" + sourcepath.Substring(kchar));
                            else
                                File.Copy(myfiles[numf], HostBackupDir + "\\" + sourcepath.Substring(kchar));
                            LogActivity(ManualProcess, "hostmove", hloc + sourcepath.Substring(kchar), HostBackupDir + "\\" + sourcepath.Substring(kchar));
                            numf++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uploads every file directly in HostDirOut to the device's IncommingDirectory. The device
        /// folder can be backed up first, and stale copies with the same names removed. Names that
        /// still exist on the device are logged as duplicates and not overwritten.
        /// </summary>
        private void SendAutomatic()
        {
            string IncommingFilePath = "";
            this.Invoke(new UpdateMisc(ClearStatusLine));

            if (Directory.Exists(ComSettings.settings["HostDirOut"].ToString()))
            {
                if (ComSettings.settings["HostDirSendAll"].ToString( ) == "True")
                {
                    if (Directory.Exists(ComSettings.settings["HostDirOut"].ToString()))
                    {
                        string[] filesendCopy = Directory.GetFiles(ComSettings.settings["HostDirOut"].ToString());
                        // An empty outbox returns without connecting.
                        if (filesendCopy.Length > 0)
                        {
                            VelraraDevice.Connect(true);
                            FileDisplayOnce = false;
                                      foreach (string fileSend in filesendCopy)
                                      {
                                          int kchar;
                                          string incomminFile = fileSend;
                                          kchar = incomminFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                                          string copyFileName = incomminFile.Substring(kchar);
                                          // The device's incoming folder is backed up once per
                                          // outgoing PC file, so with several files the backup
                                          // copy is refreshed repeatedly during one send. The
                                          // backup disconnects, so the send connects again.
                                          if (ComSettings.settings["DeviceRcvBkup"].ToString() == "True")
                                          {
                                              // DeviceCopytoBackup disconnects when it ends, so
                                              // the session is opened again right after.
                                              DeviceCopytoBackup();
                                              VelraraDevice.Connect(true);
                                          }
                                          if (VelraraDevice.Connected)
                                          {
                                              IncommingFilePath = DeviceSettings.settings["IncommingDirectory"].ToString();
                                              try
                                              {
                                                  OpenNETCF.Desktop.Communication.FileList files = VelraraDevice.EnumFiles(IncommingFilePath + "\\*.*");
                                                  // With DeviceRmDup, device files whose name matches
                                                  // the outgoing name exactly, letter case included,
                                                  // are deleted before the copy.
                                                  if (ComSettings.settings["DeviceRmDup"].ToString() == "True")
                                                  {
                                                      if (files != null)
                                                      {
                                                          for (int k = 0; k < files.Count; k++)
                                                          {
                                                              string checkFileName = files[k].FileName;
                                                              if (checkFileName == copyFileName)
                                                              {
                                                                  VelraraDevice.DeleteDeviceFile(IncommingFilePath + "\\" + checkFileName);
                                                                  LogActivity(ManualProcess, "deletedevice", "", IncommingFilePath + "\\" + checkFileName);
                                                              }
                                                          }
                                                      }
                                                  }
                                                  // DeviceDirExist creates the incoming directory when
                                                  // it can't be listed, and it always returns true.
                                                  if (DeviceDirExist(VelraraDevice, IncommingFilePath))
                                                  {
                                                      // A name still on the device is reported as a
                                                      // duplicate and not overwritten. That happens when
                                                      // DeviceRmDup is off, or the delete missed it.
                                                      if (VelraraDevice.DeviceFileExists(IncommingFilePath + "\\" + copyFileName))
                                                      {
                                                          LogActivity(ManualProcess, "status", "Duplicate files " + IncommingFilePath + "\\" + copyFileName, "");
                                                          LogActivity(ManualProcess, "error", "Automatic Upload Failed", "Device Error");
                                                          if (WindowState == FormWindowState.Normal)
                                                          {
                                                              MessageBox.Show(this, "Automatic Upload Failed\nCheck log for errors", "Device Error");
                                                          }
                                                          else
                                                          {
                                                              // When minimized the duplicate is ballooned, and
                                                              // FileDisplayOnce marks that a balloon has been
                                                              // shown during this send.
                                                              ChangeNotifyIcon("error", "Duplicate files ", "See log for results");
                                                              FileDisplayOnce = true;
                                                          }
                                                      }
                                                      else
                                                      {
                                                          VelraraDevice.CopyFileToDevice(incomminFile, IncommingFilePath + "\\" + copyFileName);
                                                          // Logged under "copyfrom", so the entry reads
                                                          // "copied from" the PC path "to" the device path.
                                                          LogActivity(ManualProcess, "copyfrom", incomminFile, IncommingFilePath + "\\" + copyFileName);
                                                      } 
                                                  }
                                              }
                                              catch
                                              {
                                                  if (WindowState == FormWindowState.Normal)
                                                  {
                                                      MessageBox.Show(this, "Automatic Upload Failed\nCheck log for errors", "Device Error");
                                                  }
                                                  else
                                                  {
                                                      ChangeNotifyIcon("error", "Duplicate files ", "See log for results");
                                                      FileDisplayOnce = true;
                                                  }
                                                  LogActivity(ManualProcess, "error", "Automatic Upload Failed", "Device Error");
                                              }
                                          }
                                      }
                            VelraraDevice.Disconnect();
                        }
                    }
                }
            }

            else
            {
                // This message box is shown whatever the window state, even when the form is in
                // the tray.
                MessageBox.Show(this, ComSettings.settings["HostDirOut"].ToString() + " does not exist", "Automatic Mode Directory Errors");
            }
            if (VelraraDevice.Connected)
                VelraraDevice.Disconnect();
        }

        /// <summary>
        /// Copies every entry of the device's IncommingDirectory, except Backup, into
        /// IncommingDirectory\Backup on the device, replacing earlier backups. It connects and
        /// disconnects itself.
        /// </summary>
        private void DeviceCopytoBackup()
        {
            string incommingFilePath = "";
            VelraraDevice.Connect(true);
            if (VelraraDevice.Connected)
            {
                incommingFilePath = DeviceSettings.settings["IncommingDirectory"].ToString();
                // A missing incoming directory means there is nothing to back up.
                if (VelraraDevice.DeviceFileExists(incommingFilePath))
                {
                    OpenNETCF.Desktop.Communication.FileList files = VelraraDevice.EnumFiles(incommingFilePath + "\\*.*");
                    if (files != null)
                    {
                        for (int f = 0; f < files.Count; f++)
                        {
                            if (files[f].FileName.ToLower() != "backup")
                            {
                                if (!VelraraDevice.DeviceFileExists(incommingFilePath + "\\Backup"))
                                    VelraraDevice.CreateDeviceDirectory(incommingFilePath + "\\Backup");
                                // Names from EnumFiles hold no backslash, so the index is -1 + 1 =
                                // 0 and the whole name is kept.
                                int nameIndex = files[f].FileName.LastIndexOf("\\") + 1;
                                string tempFile = files[f].FileName.Substring(nameIndex);
                                if (VelraraDevice.DeviceFileExists(incommingFilePath + "\\Backup\\" + tempFile))
                                {
                                    VelraraDevice.DeleteDeviceFile(incommingFilePath + "\\Backup\\" + tempFile);
                                    LogActivity(ManualProcess, "deletedevice", "", incommingFilePath + "\\Backup\\" + tempFile);
                                }
                                // The copy happens on the device itself, so no data passes through
                                // the PC.
                                VelraraDevice.CopyFileOnDevice(incommingFilePath + "\\" + files[f].FileName, incommingFilePath + "\\Backup\\" + tempFile);
                                LogActivity(ManualProcess, "devicecopy", incommingFilePath + "\\" + files[f].FileName, incommingFilePath + "\\Backup\\" + tempFile);
                            }
                        }
                    }
                }
            }
            if (VelraraDevice.Connected)
                VelraraDevice.Disconnect();
        }

        #endregion Maintenance Lines
        #region Tray Bar
        private void BtnOpen_Click(object sender, EventArgs e)
        {
            // Showing the form and passing through Maximized makes the Normal assignment an actual
            // change. Resize fires, and PalCom_Resize records RunState "0" and hides the tray
            // icon.
            this.Show();
            this.WindowState = FormWindowState.Maximized;
            this.WindowState = FormWindowState.Normal;
            ProcessNotification.Visible = false;
            this.Refresh();
        }

        /// <summary>
        /// Turns minimize into a move to the tray and saves the choice as RunState. Events raised
        /// during PalCom_Load are ignored while LoadFrom is true.
        /// </summary>
        private void PalCom_Resize(object sender, EventArgs e)
        {
            if (!LoadFrom)
            {
                if (FormWindowState.Minimized == WindowState)
                {
                    ProcessNotification.Visible = true;
                    // Minimizing is remembered in PalCom.xml as RunState "1". The next start then
                    // goes straight to the tray, as handled at the end of PalCom_Load.
                    ComSettings.setsetting("RunState", "1");
                    // The state is written at once, so the next start uses it even if the program
                    // ends without closing normally.
                    ComSettings.writeSettings(LocalStorage + "\\Configurations\\PalCom.xml");
                    this.Hide();
                }
                else
                    if (FormWindowState.Normal == WindowState)
                    {
                        // Returning to normal view hides the tray icon and saves RunState "0". A
                        // maximized window changes neither.
                        ProcessNotification.Visible = false;
                        ComSettings.setsetting("RunState", "0");
                        ComSettings.writeSettings(LocalStorage + "\\Configurations\\PalCom.xml");
                    }
            }
        }

        private void ChangeNotifyIcon(string type, string msg, string msg2)
        {
            int msgTime = 0;
            // The title and text are set before the type switch, because the error case appends to
            // the text that was just set.
            ProcessNotification.BalloonTipTitle = msg;
            ProcessNotification.BalloonTipText = msg2;
            // The type is matched case-sensitively. "info" shows for 10 seconds and "error" for
            // 30. Any other type shows with a timeout of 0 and keeps the icon from the previous
            // balloon.
            switch (type)
            {
                case "info":
                    ProcessNotification.BalloonTipIcon = ToolTipIcon.Info;
                    msgTime = 10000;
                    break;
                case "error":
                    // An error balloon adds a note to wait, and it sets ProcessErrors so the
                    // completion balloon reports errors.
                    ProcessNotification.BalloonTipText = ProcessNotification.BalloonTipText + " please wait for complete message";
                    ProcessErrors = true;
                    ProcessNotification.BalloonTipIcon = ToolTipIcon.Error;
                    msgTime = 30000;
                    break;
            }
            ProcessNotification.ShowBalloonTip(msgTime);
            this.Refresh();
        }

        #endregion Tray Bar
        #region nonMade controls
        private void DeviceTree_DoubleClick(object sender, EventArgs e)
        {

        }

        private void DeviceTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
        }
        #endregion nonMade controls
    }
}
