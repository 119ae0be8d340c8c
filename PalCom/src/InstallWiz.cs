/*
 * Runs a complete device install from the form's Load handler over an OpenNETCF RAPI link. Each
 * .cab in the local Cabs folder is copied to \temp on the device and passed to wceload. Device
 * folders are then searched for a Pal directory, its PalConfig.exe is started, and XML, ID and
 * platform files are copied back into PalCom.LocalStorage. Results and failures are left in static
 * fields of PalCom and QuickMode, such as PalDirFound, PalPath, DeviceSettings, SerNum,
 * InstalledOK and DeviceError. With QuickMode.InvokeCalled set, UI updates go through Invoke with
 * the delegates declared here; otherwise the private update methods are called directly.
 */
using System;
using DLHelperClasses;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace PalCom
{
    /// <summary>
    /// The form has no control box, so it cannot be closed from its title bar; it closes itself
    /// when Load finishes.
    /// </summary>
    public class InstallWiz : Form
    {
        /// <summary>
        /// Delegate shapes for Invoke calls: this one passes a progress increment, the next one a
        /// status text, and UpdateMisc takes nothing; each wraps one of the private update methods
        /// below.
        /// </summary>
        public delegate void UpdateWithValue(int value);
        public delegate void UpdateWithString(string value);

        private Button button1;
        public ProgressBar InstallProg;
        public Label StatusLbl;
        public static bool InvokeCalled = false;

        public delegate void UpdateMisc();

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
            this.InstallProg = new System.Windows.Forms.ProgressBar();
            this.StatusLbl = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InstallProg
            // 
            this.InstallProg.Location = new System.Drawing.Point(12, 51);
            this.InstallProg.Name = "InstallProg";
            this.InstallProg.Size = new System.Drawing.Size(354, 23);
            this.InstallProg.TabIndex = 0;
            // 
            // StatusLbl
            // 
            this.StatusLbl.Location = new System.Drawing.Point(12, 18);
            this.StatusLbl.Name = "StatusLbl";
            this.StatusLbl.Size = new System.Drawing.Size(354, 21);
            this.StatusLbl.TabIndex = 1;
            this.StatusLbl.Text = "                          ";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(356, 89);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(10, 10);
            this.button1.TabIndex = 2;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // InstallWiz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 101);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.StatusLbl);
            this.Controls.Add(this.InstallProg);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstallWiz";
            this.Text = "Installing  Pal Client";
            this.FormClosing += new FormClosingEventHandler(this.InstallWiz_FormClosing);
            this.Load += new System.EventHandler(this.InstallWiz_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public InstallWiz()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the bar to an absolute 5 rather than adding to it, so every run starts from the
        /// same point whatever value the bar held before. Refresh repaints at once instead of
        /// waiting for the message loop, which the long blocking steps in Load would hold up.
        /// </summary>
        private void UpdateStartProgress()
        {
            InstallProg.Value = 5;
            this.Refresh();
        }

        private void UpdateProgress(int value)
        {
            // Adds value to the bar and caps the result at Maximum, because a ProgressBar throws
            // when Value is set above Maximum. With the default Maximum of 100 and a Value of 98,
            // adding 5 gives 100, not 103.
            InstallProg.Value = Math.Min(InstallProg.Maximum, InstallProg.Value + value);
            this.Refresh();
        }

        /// <summary>
        /// Shows the form from inside Load, before the install work starts, so the bar and label
        /// are visible while that work runs.
        /// </summary>
        private void StartScreen()
        {
            this.Show();
            this.BringToFront();
            this.Refresh();

        }
        /// <summary>
        /// Only sets the text. Callers follow it with RefreshScreen or Refresh when the new text
        /// must appear at once.
        /// </summary>
        private void UpdateStatus(string value)
        {
            StatusLbl.Text = value;
        }

        private void RefreshScreen()
        {
            this.Refresh();
        }

        /// <summary>
        /// Runs the whole install in one pass: start progress, connect, read the OS type, install
        /// every cab, find the Pal folder, start PalConfig, then read the device XML and ID files.
        /// Every path, success or failure, ends by disconnecting the link if it is up and closing
        /// the form. Each cab adds 10 to the bar, 5 in CallWCeLoad and 5 after its pause. After the
        /// start value of 5 and 5 more on connect, three cabs bring a 100-maximum bar to 40 before
        /// the search adds its own steps.
        /// </summary>
        private void InstallWiz_Load(object sender, EventArgs e)
        {
            
            this.BringToFront();

            // Every UI update in this method comes in two forms. With QuickMode.InvokeCalled it
            // goes through this.Invoke with one of the delegates; otherwise the method is called
            // directly. Both branches must be kept in step when a step is changed.
            if (QuickMode.InvokeCalled)
            {
                this.Invoke(new UpdateMisc(UpdateStartProgress));
                this.Invoke(new UpdateMisc(StartScreen));
            }
            else
            {
                UpdateStartProgress();
                StartScreen();
            }
            // With QuickMode.InvokeCalled the link object is QuickMode.NoviceDevice, shared with
            // that class, and the end of this method still disconnects it if it is connected.
            // Otherwise a fresh RAPI instance is created for this run.
            OpenNETCF.Desktop.Communication.RAPI DeviceRapi;
            if (QuickMode.InvokeCalled)
                DeviceRapi = QuickMode.NoviceDevice;
            else
            DeviceRapi = new OpenNETCF.Desktop.Communication.RAPI();
            // With no device present, only the two flags and the "No device connected" status are
            // set before the form closes.
            if (DeviceRapi.DevicePresent)
            {

                // A one-second pause follows the connect before PalCom.GetOSType reads the device.
                // The OS type it stores steers the WinMobile wait in ActSyncFindGetXml and the
                // wceload arguments in CallWCeLoad.
                DeviceRapi.Connect(true);

                System.Threading.Thread.Sleep(1000);
                PalCom.OSType = PalCom.GetOSType(DeviceRapi);

                if (QuickMode.InvokeCalled)
                    this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
                else
                    UpdateProgress(5);

                // If the link is still not connected here, nothing else runs: no status is shown
                // and neither QuickMode flag is changed before the form closes.
                if (DeviceRapi.Connected)
                {


                    // Any exception not caught further down lands in the catch at the end, which
                    // marks the install failed. This covers the folder listing, a cab copy, the
                    // Pal search and the later reads.
                    try
                    {
                        // Lists only the .cab files directly inside the Cabs folder under
                        // PalCom.exePath. A missing folder throws and ends in the "Install Failed"
                        // status.
                        string[] files = System.IO.Directory.GetFiles(PalCom.exePath + "\\Cabs\\", @"*.cab");
                        if (files.Length > 0)
                        {
                            // The wait cursor is set once, before the loop, and is put back to
                            // Default after the first cab's pause, so it shows only while the
                            // first cab installs.
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            foreach (string sFile in files)
                            {
                                // sExecutAble is the local source path handed to the copy.
                                // sDeviceExecutAble holds the same string and is only cut down to
                                // its file name.
                                string sExecutAble = sFile;
                                string sDeviceExecutAble = sFile;
                                // Keeps only the file name after the last backslash or slash. For
                                // "c:\Pal\Cabs\app.cab" the last backslash is at 11, so slen is 12
                                // and length is 7, giving "app.cab". It is copied to
                                // "\temp\app.cab" on the device.
                                int slen = sDeviceExecutAble.LastIndexOfAny(new char[] { '\\', '/' });
                                slen++;
                                int length = sDeviceExecutAble.Length - slen;

                                string sDevicePath = "\\temp\\" + sDeviceExecutAble.Substring(slen, length);

                                if (QuickMode.InvokeCalled)
                                {
                                    this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "Installing " + sDeviceExecutAble.Substring(slen, length) + " Please Wait............" });
                                    this.Invoke(new UpdateMisc(RefreshScreen));
                                }
                                else
                                {
                                    UpdateStatus("Installing " + sDeviceExecutAble.Substring(slen, length) + " Please Wait............");
                                    RefreshScreen();
                                }

                                // A false return from CallWCeLoad does not stop the loop. An
                                // exception goes on to the "Install Failed" status below, and
                                // the Disconnect and Close at the end of this method still run.
                                CallWCeLoad(DeviceRapi, sExecutAble, sDevicePath, sDeviceExecutAble.Substring(slen, length));
                                // A fixed five-second pause follows each cab before the next one
                                // is copied, so n cabs take at least 5n seconds.
                                System.Threading.Thread.Sleep(5000);
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                if (QuickMode.InvokeCalled)
                                    this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
                                else
                                    UpdateProgress(5);
                            }
                            // Sets PalCom.PalDirFound and PalCom.PalPath, which decide whether
                            // PalConfig is started below. An exception goes to the same
                            // "Install Failed" status.
                            ActSyncFindGetXml(DeviceRapi);


                            if (QuickMode.InvokeCalled)
                                this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
                            else
                                UpdateProgress(5);
                            // PalDirFound comes from ActSyncFindGetXml. When it is false, the
                            // install is marked failed. When PalCom.CallPalExe returns false,
                            // nothing further happens here and no flag is changed.
                            if (PalCom.PalDirFound)
                            {
                                if (PalCom.CallPalExe(DeviceRapi))
                                {
                                    if (QuickMode.InvokeCalled)
                                        this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
                                    else
                                        UpdateProgress(5);
                                    // This modal box holds the run until the user confirms that
                                    // the Pal client is showing on the device. The XML and ID
                                    // reads after it start only once OK is pressed.
                                    MessageBox.Show("Wait for Pal Client to be displayed then Press OK");

                                    if (QuickMode.InvokeCalled)
                                    {
                                        this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "Collecting device information .. Please Wait" });
                                        this.Invoke(new UpdateMisc(RefreshScreen));
                                    }
                                    else
                                    {
                                        UpdateStatus("Collecting device information .. Please Wait");
                                        RefreshScreen();
                                    }

                                    if (QuickMode.InvokeCalled)
                                        this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
                                    else
                                        UpdateProgress(5);
                                    // ActSyncFindGetXml disconnects the link before its own
                                    // ActSyncGetPalXml call, so that call only reconnects and
                                    // copies nothing. If the link is connected at this point, this
                                    // call is the one that copies the XML files.
                                    ActSyncGetPalXml(DeviceRapi, PalCom.PalPath);
                                    if (QuickMode.InvokeCalled)
                                        this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
                                    else
                                        UpdateProgress(5);
                                    // Reads the serial number, version and device type into PalCom
                                    // and logs the connection.
                                    ActSyncGetDeviceID(DeviceRapi, PalCom.PalPath);
                                    if (QuickMode.InvokeCalled)
                                        this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "Application Ready" });
                                    else
                                        UpdateStatus("Application Ready");
                                }
                            }
                            else
                            {
                                QuickMode.InstalledOK = false;
                                MessageBox.Show("Installing of Pal Failed");
                            }
                        }
                        else
                        {
                            // With no cabs found, the two modes differ. The Invoke branch only
                            // shows and logs the status, while the direct branch also sets
                            // DeviceError and clears InstalledOK.
                            if (QuickMode.InvokeCalled)
                            {
                                this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "No files found to install" });
                                this.Invoke(new UpdateMisc(RefreshScreen));
                                PalCom.LogActivity(true, "status", "No files found to install", "");
                            }
                            else
                            {
                                QuickMode.DeviceError = true;
                                QuickMode.InstalledOK = false;
                                UpdateStatus("No files found to install");
                                PalCom.LogActivity(true, "status", "No files found to install", "");
                                RefreshScreen();
                            }
                        }
                    }
                    catch
                    {
                        // Flags the failure for the caller. The status text is set, but the form
                        // still closes at the end of this method.
                        QuickMode.DeviceError = true;
                        QuickMode.InstalledOK = false;
                        if (QuickMode.InvokeCalled)
                        {
                            this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "Install Failed" });
                            this.Invoke(new UpdateMisc(RefreshScreen));
                        }
                        else
                        {
                            UpdateStatus("Install Failed");
                            RefreshScreen();
                        }
                    }
                }
            }
            else
            {
                QuickMode.DeviceError = true;
                QuickMode.InstalledOK = false;
                if (QuickMode.InvokeCalled)
                {
                    this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "No device connected" });
                    this.Invoke(new UpdateMisc(RefreshScreen));
                }
                else
                {
                    UpdateStatus("No device connected");
                    RefreshScreen();
                }
            }

            // Disconnects only a link that is connected and drops the reference; Close then ends
            // the form on every path, including after a failure.
            if (DeviceRapi.Connected)
                DeviceRapi.Disconnect();
            DeviceRapi = null;
            Close();
        }



        /// <summary>
        /// Searches one level below each top-level device folder for a directory whose name
        /// contains "pal", or for one inside a "velrara" folder. The result goes into
        /// PalCom.PalDirFound and PalCom.PalPath. If the link is not connected on entry, it only
        /// connects and returns, so PalDirFound stays false. It also stays false when
        /// \windows\dl_platform_name.txt is missing.
        /// </summary>
        public void ActSyncFindGetXml(OpenNETCF.Desktop.Communication.RAPI DeviceRapi)
        {

            // Cleared first so that a result from an earlier run cannot survive when this search
            // finds nothing or returns early.
            PalCom.PalDirFound = false;

            // Pause to give device time to connect after cab install


            if ( PalCom.OSType.IndexOf("WinMobile")>-1)
            {
                // The check is a case-sensitive substring test. An OS type containing "WinMobile"
                // anywhere gets the extra five seconds; any other type gets none.
                System.Threading.Thread.Sleep(5000);

            }


            // With no device present nothing happens, leaving PalDirFound false and the bar
            // unchanged.
            if (DeviceRapi.DevicePresent)
            {
                if (!DeviceRapi.Connected)
                {
                    DeviceRapi.Connect(true);
                    System.Threading.Thread.Sleep(1000);

                }
                else
                {
                    OpenNETCF.Desktop.Communication.FileList PalFile;
                    // ActSyncGetDeviceID later copies this same platform file to device.txt. When
                    // the file is missing, the search is skipped and only 5 is added to the bar.
                    if (DeviceRapi.DeviceFileExists("\\windows\\dl_platform_name.txt"))
                    {
                        // search for drives and folders

                        PalFile = DeviceRapi.EnumFiles(@"\*.*");
                        // An empty root listing shows a re-dock message and leaves PalDirFound
                        // false.
                        if (PalFile.Count > 0)
                        {
                            for (int i = 0; i < PalFile.Count; i++)
                            {

                                string sFileName = PalFile[i].FileName;


                                OpenNETCF.Desktop.Communication.FileList PalFile2 = null;
                                // Root names are compared in lower case, so "Windows" and "TEMP"
                                // are skipped as well. Every other root entry, folder or file, is
                                // listed one level down. A skipped entry leaves PalFile2 null, so
                                // the inner loop does not run for it.
                                switch (sFileName.ToLower())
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
                                    case "documents and settings":    // for Network Administrator folder
                                        break;
                                    case "application data":    // for network administrator
                                        break;
                                    case "profiles":    // for network administrator
                                        break;
                                    default:
                                        PalFile2 = DeviceRapi.EnumFiles(@"\" + sFileName + @"\*.*");
                                        break;
                                }
                                if (PalFile2 != null)
                                    for (int j = 0; j < PalFile2.Count; j++)
                                    {

                                        // The child name is lowered before use, so PalPath keeps
                                        // the root name's case but lowers the rest. A root
                                        // "Program Files" with a child "PalClient" gives "\Program
                                        // Files\palclient".
                                        string sFilename = PalFile2[j].FileName.ToLower();
                                        // Each child examined adds 2 to the bar directly, even
                                        // after the folder has been found, capped at Maximum.
                                        InstallProg.Value = Math.Min(InstallProg.Maximum, InstallProg.Value + 2);

                                        // Once a folder is found, the remaining children of the
                                        // current root are still walked for progress but no longer
                                        // matched. Setting i to PalFile.Count then stops the root
                                        // loop.
                                        if (!PalCom.PalDirFound)
                                            switch (sFilename.ToLower())
                                            {
                                                case "velrara":

                                                    // i2 counts polls. In Invoke mode the first status
                                                    // reads "Validating Install 1"; in direct mode it
                                                    // carries no number.
                                                    int i2 = 1;
                                                    if (QuickMode.InvokeCalled)
                                                    {
                                                        this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "Validating Install " + i2.ToString() });
                                                        this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 15 });
                                                        this.Invoke(new UpdateMisc(RefreshScreen));
                                                    }
                                                    else
                                                    {
                                                        UpdateStatus("Validating Install");
                                                        UpdateProgress(15);
                                                        RefreshScreen();
                                                    }

                                                    bool bOK = false;
                                                OpenNETCF.Desktop.Communication.FileList PalFile3 = DeviceRapi.EnumFiles(@"\" + sFileName + @"\" + sFilename + @"\*.*");
                                                // Polls the velrara folder once a second while it
                                                // has fewer than two entries. i2 runs 1, 2, and so
                                                // on, and the pass that makes it 51 sets bOK. That
                                                // allows at most 50 polls, about 50 seconds, after
                                                // which the search goes on with whatever was listed.
                                                while (PalFile3.Count < 2 && bOK == false)
                                                {
                                                    System.Threading.Thread.Sleep(1000);
                                                    if (QuickMode.InvokeCalled)
                                                    {
                                                        this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "Validating Install " + i2.ToString() });
                                                        this.Invoke(new UpdateMisc(RefreshScreen));
                                                    }
                                                    else
                                                    {
                                                        UpdateStatus("Validating Install " + i2.ToString());
                                                        RefreshScreen();
                                                    }
                                                    PalFile3 = DeviceRapi.EnumFiles(@"\" + sFileName + @"\" + sFilename +@"\*.*");
                                                    i2++;

                                                    if (i2 > 50)
                                                        bOK = true;
                                                }

                                                // The direct branch appends the final i2:
                                                // "Validation Complete 1" when the folder already
                                                // had two entries, "Validation Complete 51" after a
                                                // full wait.
                                                if (QuickMode.InvokeCalled)
                                                {
                                                    this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "Validation Complete" });
                                                    this.Invoke(new UpdateMisc(RefreshScreen));
                                                }
                                                else
                                                {
                                                    UpdateStatus("Validation Complete " + i2.ToString() );
                                                    RefreshScreen();
                                                }

                                                        // found velrara folder
                                                        if (PalFile3 != null)
                                                            for (int k = 0; k < PalFile3.Count; k++)
                                                            {
                                                                string sINFile = PalFile3[k].FileName.ToLower();

                                                                // Any entry whose lowered name contains "pal"
                                                                // qualifies if the device reports it as a directory.
                                                                // Nothing checks PalDirFound inside this loop, so a
                                                                // later matching folder in the same velrara folder
                                                                // replaces PalPath.
                                                                if (sINFile.IndexOf("pal", 0) > -1)
                                                                {

                                                                    try
                                                                    {
                                                                        // The attributes must equal Directory exactly, so a
                                                                        // folder that also has another attribute bit set
                                                                        // does not match.
                                                                        if (DeviceRapi.GetDeviceFileAttributes(@"\" + sFileName + @"\" + sFilename + @"\" + sINFile) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                                                                        {

                                                                            PalCom.PalDirFound = true;
                                                                            PalCom.PalPath = @"\" + sFileName + @"\" + sFilename + @"\" + sINFile;
                                                                            // Ends the root loop once the current child loops
                                                                            // have finished.
                                                                            i = PalFile.Count;

                                                                        }

                                                                    }
                                                                    catch
                                                                    {
                                                                        // A RAPI failure on one entry shows a message, and
                                                                        // the scan continues with the next entry.
                                                                        MessageBox.Show(this, "Active Sync or WMDC Error\nTry again");
                                                                    }

                                                                }
                                                            }
                                                        break;
                                                    default:
                                                        // Any child whose lowered name contains "pal", such
                                                        // as "palclient" or "opal", is accepted if it is
                                                        // exactly a directory. The first one found wins,
                                                        // because later ones fail the PalDirFound check.
                                                        if (sFilename.IndexOf("pal", 0) > -1)
                                                        {
                                                            try
                                                            {
                                                                if (DeviceRapi.GetDeviceFileAttributes(@"\" + sFileName + @"\" + sFilename) == OpenNETCF.Desktop.Communication.RAPI.RAPIFileAttributes.Directory)
                                                                {

                                                                    PalCom.PalDirFound = true;
                                                                    PalCom.PalPath = @"\" + sFileName + @"\" + sFilename;
                                                                    i = PalFile.Count;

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
                            // have used palath to get Pal.xml
                            if (!PalCom.PalDirFound)
                                MessageBox.Show("Pal not installed on device", "Application Error");
                            else
                            {
                                // Disconnects before ActSyncGetPalXml, which then finds the link
                                // down and only reconnects, copying nothing. Load copies the files
                                // in its own later call.
                                DeviceRapi.Disconnect();
                                ActSyncGetPalXml(DeviceRapi, PalCom.PalPath);
                                if (QuickMode.InvokeCalled)
                                    this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
                                else
                                    UpdateProgress(5);
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, "Can't read device directories\nRe-dock device");
                        }

                    }
                    else
                    {
                        // Reached when the platform file is missing: only the progress advances,
                        // and PalDirFound stays false.
                        if (QuickMode.InvokeCalled)
                            this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
                        else
                            UpdateProgress(5);
                    }
                }
            }
        }

        /// <summary>
        /// Copies Pal.xml, PalCollect.xml when present, and ApplicationList.xml from filepathin on
        /// the device into LocalStorage\Configurations\Device, then loads Pal.xml into
        /// PalCom.DeviceSettings. It does this only when PalDirFound is set and the link is already
        /// connected; a link that is down is only reconnected, with nothing copied. Any failure in
        /// the copies or the load shows a message and leaves DeviceSettings as it was. The bar
        /// gains 5 on every call, whatever the outcome.
        /// </summary>
        public void ActSyncGetPalXml(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string filepathin)
        {
            string localPath;
            if (PalCom.PalDirFound)
            {
                if (DeviceRapi.DevicePresent)
                {
                    if (!DeviceRapi.Connected)
                    {
                        DeviceRapi.Connect(true);
                        System.Threading.Thread.Sleep(1000);
                    }
                    else
                    {
                        // Creates the local folder tree first, so the copies have somewhere to
                        // land on a first run.
                        if (!System.IO.Directory.Exists(PalCom.LocalStorage + "\\Configurations\\Device"))
                        {
                            System.IO.Directory.CreateDirectory(PalCom.LocalStorage + "\\Configurations\\Device");
                        }

                        try
                        {
                            localPath = PalCom.LocalStorage + "\\Configurations\\Device\\Pal.xml";
                            // The local destination comes first and the device source second.
                            // Pal.xml and ApplicationList.xml are copied without an existence
                            // check, unlike PalCollect.xml, which is skipped when absent.
                            DeviceRapi.CopyFileFromDevice(localPath, filepathin + "\\Pal.xml", true);
                            if (DeviceRapi.DeviceFileExists(filepathin + "\\PalCollect.xml"))
                                DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\Device\\PalCollect.xml", filepathin + "\\PalCollect.xml", true);
                            DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\Device\\ApplicationList.xml", filepathin + "\\ApplicationList.xml", true);
                            // Built only after all copies have finished, and from the local copy
                            // of Pal.xml.
                            PalCom.DeviceSettings = new CESettings(localPath);
                        }
                        catch
                        {
                            MessageBox.Show(this, "Device not connected\nDevice XML");
                        }


                    }


                    System.Threading.Thread.Sleep(1000);
                }
            }

            if (QuickMode.InvokeCalled)
                this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });
            else
                UpdateProgress(5);
        }

        /// <summary>
        /// Copies the device's DeviceId.txt and platform name file into LocalStorage\Configurations
        /// and reads them. The first line of the ID file becomes PalCom.SerNum, its second the
        /// BinVersion, and the first platform line PalCom.DeviceType; then a connect entry is
        /// logged. A link that is down on entry is only reconnected, and nothing is read. A failure
        /// anywhere shows one message and leaves the fields not yet set unchanged. The bar gains 5
        /// whenever the device is present.
        /// </summary>
        public void ActSyncGetDeviceID(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string filepathin)
        {
            if (DeviceRapi.DevicePresent)
            {
                if (!DeviceRapi.Connected)
                {
                    DeviceRapi.Connect(true);
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    try
                    {
                        // The device file is DeviceId.txt and the local copy is DeviceID.txt. A
                        // five-second pause follows before the local copy is opened.
                        DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\DeviceID.txt", filepathin + "\\DeviceId.txt", true);
                        System.Threading.Thread.Sleep(5000);
                        System.IO.StreamReader readSerFile = new System.IO.StreamReader(PalCom.LocalStorage + "\\Configurations\\DeviceID.txt");
                        PalCom.SerNum = readSerFile.ReadLine();
                        // A one-line file gives "Not Available" as the version. An empty file
                        // leaves SerNum null from ReadLine and gives the same "Not Available".
                        if (!readSerFile.EndOfStream)
                        {
                            string sBinVersion = readSerFile.ReadLine();

                            // Takes the text starting two characters after the last '='. For
                            // "Version = 1.2", '=' is at 8, so index is 10 and length is 3, giving
                            // "1.2". With no '=', index is 1. A line ending in '=' gives an
                            // empty version.
                            int index = Math.Min(sBinVersion.LastIndexOf("=") + 2, sBinVersion.Length);
                            int length = sBinVersion.Length - index;
                            PalCom.BinVersion = sBinVersion.Substring(index, length);
                        }
                        else
                            PalCom.BinVersion = "Not Available";
                        readSerFile.Close();
                        // This is the same platform file that ActSyncFindGetXml checks for; only
                        // its first line is kept.
                        DeviceRapi.CopyFileFromDevice(PalCom.LocalStorage + "\\Configurations\\device.txt", @"\windows\dl_platform_name.txt", true);
                        System.Threading.Thread.Sleep(5000);
                        readSerFile = new System.IO.StreamReader(PalCom.LocalStorage + "\\Configurations\\device.txt");
                        PalCom.DeviceType = readSerFile.ReadLine();
                        readSerFile.Close();
                        PalCom.LogActivity(true, "connect", " ", " ");
                    }
                    catch
                    {
                        MessageBox.Show(this, "Device copy failed\nDevice ID");
                    }

                }
                InstallProg.Value = Math.Min(InstallProg.Maximum, InstallProg.Value + 5);
            }
        }

        /// <summary>
        /// Installs one cab: removes any file already at the device path executAble, copies the
        /// local file sExecutAble there, then starts \windows\wceload.exe on it. ProgamName is used
        /// only in the status text. It returns false after a RAPIException from the copy or the
        /// process start, with two messages and a log entry. The delete runs outside both try
        /// blocks, so a failure there, like any other exception type, reaches the caller. True only
        /// means CreateProcess returned without an exception.
        /// </summary>
        public bool CallWCeLoad(OpenNETCF.Desktop.Communication.RAPI DeviceRapi, string sExecutAble, string executAble, string ProgamName)
        {
            string sTemp = executAble;

            if (DeviceRapi.DeviceFileExists(executAble))
                DeviceRapi.DeleteDeviceFile(executAble);

            try
            {
                DeviceRapi.CopyFileToDevice(sExecutAble, executAble);

            }
            catch (OpenNETCF.Desktop.Communication.RAPIException ex)
            {
                MessageBox.Show(ex.Message);
                MessageBox.Show("Failed to copy file", "Installation Error");
                PalCom.LogActivity(false, "error", "Failed to copy file", " ");
                
                return false;
            }
            try
            {
                string sInfo = "";
                // The OS type is matched after lowering, so "WinCE" takes the first argument set,
                // while any other value, such as a WinMobile type, takes the second.
                switch (PalCom.OSType.ToLower())
                {
                    case "wince":                        
                        sInfo = "/delete 1 /noui /noaskdest " + sTemp;
                        break;
                    default:
                        sInfo = "/delete 1 /silent /noui " + sTemp;
                        break;

                }

                DeviceRapi.CreateProcess(@"\windows\wceload.exe", sInfo);
                if (QuickMode.InvokeCalled)
                {
                    this.Invoke(new UpdateWithString(UpdateStatus), new object[] { "Copy of " + ProgamName + " is complete ...Please Wait for install" });
                    this.Invoke(new UpdateMisc(RefreshScreen));
                    this.Invoke(new UpdateWithValue(UpdateProgress), new object[] { 5 });

                }
                else
                {
                    UpdateProgress(5);
                    UpdateStatus("Copy of " + ProgamName + " is complete...Please Wait for install");
                    this.Refresh();

                }

            }
            catch (OpenNETCF.Desktop.Communication.RAPIException ex)
            {
                MessageBox.Show(ex.Message);
                MessageBox.Show("Could not Install cab file", "Installation Error");
                PalCom.LogActivity(false, "error", "Could not install cab file", " ");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts PalConfig.exe in PalCom.PalPath on the device and returns true once CreateProcess
        /// returns without an exception. A missing executable shows a message, logs an error and
        /// returns false. Any exception from the start shows a message and returns false.
        /// </summary>
        public bool CallPalExe(OpenNETCF.Desktop.Communication.RAPI DeviceRapi)
        {
            bool bPalWorking = false;
            if (DeviceRapi.DeviceFileExists(PalCom.PalPath + "\\PalConfig.exe"))
                try
                {
                    if (QuickMode.InvokeCalled)
                        this.Invoke(new UpdateWithString(UpdateStatus), new object[] { " Please wait while processing files is completed...." });
                    else
                        UpdateStatus(" Please wait while processing files is completed....");
                    DeviceRapi.CreateProcess(PalCom.PalPath + "\\PalConfig.exe");
                    bPalWorking = true;

                }
                catch
                {
                    MessageBox.Show("Could not execute Pal on device");
                    bPalWorking = false;
                }
            else
            {
                MessageBox.Show("Pal application not found", "Installation Error");
                PalCom.LogActivity(false, "error", "Pal application not found", "");
                bPalWorking = false;
            }
            return bPalWorking;

        }

        private void InstallWiz_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

    }
}
