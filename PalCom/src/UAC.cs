/*
 * Checks whether the process runs in the Administrator role and, if not, starts PalCom.exe again
 * through the runas verb so that Windows asks for elevation.
 */
using System.IO;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Cryptography;


namespace PalCom
{
    public static class UAC
    {

        public static bool AmElevated()
        {
            var windowsIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
            var windowsPrincipal = new System.Security.Principal.WindowsPrincipal(windowsIdentity);
            return windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }

        public static void Elevate()
        {
            if (AmElevated())
                return;

            System.Diagnostics.Process procVelocity = new System.Diagnostics.Process();
            procVelocity.StartInfo.FileName = Path.Combine(System.Windows.Forms.Application.StartupPath, "PalCom.exe");
            // The new process runs alongside this one, and Elevate neither waits for it nor ends
            // the current process.
            procVelocity.StartInfo.Verb = "runas";
            procVelocity.Start();
 
        
        }




    }
}
