/*
 * Makes sure the inbound and outbound folders named by the HostDirIn and HostDirOut settings
 * exist, creating whichever is missing. The inbound folder is created without asking, while a
 * missing outbound folder is first announced to the user when sending is enabled.
 * ChkDefaultHostDir returns true only when both folders already existed or were created.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;


namespace PalCom
{
    class CheckDefaultHostDir
    {
        /// <summary>
        /// Every path and flag is read from PalCom.ComSettings.settings by key, so those keys must
        /// be present. Example: HostDirIn exists, HostDirOut is missing, sending is enabled and
        /// creation throws; receiveDefaultsCreated is true, sendDefaultsComplete stays false, and
        /// the method returns false.
        /// </summary>
        public static bool ChkDefaultHostDir()
        {
            // Determine if Directories exist
            // If Directories don't exist create them

            bool sendDefaultsComplete = false; // Wait for Out Directory to be complete as well
            bool receiveDefaultsComplete = false;
            bool receiveDefaultsCreated = false;

            string warning;
            if (Directory.Exists(
                PalCom.ComSettings.settings["HostDirIn"].ToString()) == false)
            {                
                warning = "Default directory " + PalCom.ComSettings.settings["HostDirIn"].ToString() + " does not exist \nDirectory will be created now?";
                try
                {
                    // A failure here is caught and shown in a box, and the method still goes on to
                    // check the outbound folder.
                    Directory.CreateDirectory(PalCom.ComSettings.settings["HostDirIn"].ToString());
                    receiveDefaultsCreated = true;
                }
                catch
                {
                    MessageBox.Show("Can't Create Directory", "Create Directory Error");
                    receiveDefaultsCreated = false;
                }
            }
            else
                receiveDefaultsCreated = true;
 
  
 
            // And for outbound directory            
            if (Directory.Exists(PalCom.ComSettings.settings["HostDirOut"].ToString()) == false)
            {
                // Sending disabled - we just create
                if (PalCom.ComSettings.settings["SendFilesEnabled"].ToString().ToLower() == "false")
                {
                    // Only the text false, in any letter case, takes this silent branch, and any
                    // other value goes to the warning path. There is no try here, so a failure
                    // leaves the method as an exception.
                    Directory.CreateDirectory(PalCom.ComSettings.settings["HostDirOut"].ToString());
                    sendDefaultsComplete = true;
                }
                else
                {
                    warning = "Default directory " + PalCom.ComSettings.settings["HostDirOut"].ToString() + " does not exist \nDirectory will be created now?";
                    // It is a transmit directory - tell the user before creating it
                    if (MessageBox.Show(warning, "Configuration Directory", MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK)
                    {
                        try
                        {
                            Directory.CreateDirectory(PalCom.ComSettings.settings["HostDirOut"].ToString());
                            sendDefaultsComplete = true;
                        }
                        catch
                        {
                            MessageBox.Show("Can't Create Directory", "Create Directory Error");
                            sendDefaultsComplete = false;
                        }
                    }
                    
                }
            }
            else
                sendDefaultsComplete = true;
 
            if (sendDefaultsComplete == true && receiveDefaultsCreated)
                receiveDefaultsComplete = true;

            return receiveDefaultsComplete;

 
        }//end of function
 


 
    } //end of class
}
