using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;

namespace PalComUpdate
{
    class Program
    {
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        static void Main(string[] args)
        {

            var finished = false;
            var firstInstance = false;
            String exePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            String exeDir = exePath.Replace('\\', '/') + "/";

            var handle = Program.FindWindow(null, exeDir);
            // 0 is SW_HIDE, which hides the console window whose title matched.
            if (handle != IntPtr.Zero) ShowWindow(handle , 0);

            // The parent of this executable's folder is where PalCom.exe is started from. A path
            // with neither separator gives -1 here and Substring throws.
            var index = exePath.LastIndexOfAny(new char[] { '\\', '/' });
            var newPath = exePath.Substring(0, index);
            

            while (!finished)
            {
                // The application holds the mutex named "PalCommunicator" while it runs, so
                // firstInstance stays false until it exits. The loop retries with no delay until
                // then.
                using (var mutex = new Mutex(true, "PalCommunicator", out firstInstance))
                {
                    if (firstInstance)
                    {
                        finished = true;
                        // Let go of the mutex first, so the new PalCom can create it as its own.
                        mutex.ReleaseMutex();
                        mutex.Close();
                        var p = new Process();
                        p.StartInfo.Arguments = "transfer";
                        p.StartInfo.FileName = Path.Combine(newPath, "PalCom.exe");
                        p.Start();
                    }
                }
            }
        }


    }
}
