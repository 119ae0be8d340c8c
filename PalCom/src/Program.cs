/*
 * Starts the application by loading the settings file beside the executable, which is used to find
 * the LocalStorage folder. On first run it seeds that folder with configuration files, the cab and
 * the utilities copied from the install folder, and then reloads settings from the LocalStorage
 * copy. It refuses to start unless rapi.dll is present and holds a named mutex so that only one
 * instance runs at a time. The form it runs is chosen from the first command-line argument and the
 * QuickStartEnabled setting.
 */
using System;
using DLHelperClasses;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;


namespace PalCom
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Assembly a = Assembly.GetEntryAssembly();
            string appDirectory = Path.GetDirectoryName(a.Location);
            string oldSettingsFile = appDirectory + @"\Configurations\" + "PalCom.xml";

            // This first load reads the settings file next to the executable and serves only to
            // find LocalStorage.
            CESettings settings = new CESettings(oldSettingsFile);

            // Each seed folder is filled only when the folder itself is missing, so a file deleted
            // from an existing folder is not copied back. A missing source file makes File.Copy
            // throw, and nothing in Main catches it.
            if (Directory.Exists(settings.settings["LocalStorage"].ToString() + @"\Configurations") == false)
            {
                Directory.CreateDirectory(settings.settings["LocalStorage"].ToString() + @"\Configurations");
                File.Copy(appDirectory + @"\Configurations\" + "ApplicationList.xml", settings.settings["LocalStorage"].ToString() + @"\Configurations\" + "ApplicationList.xml");
                File.Copy(appDirectory + @"\Configurations\" + "Pal.xml", settings.settings["LocalStorage"].ToString() + @"\Configurations\" + "Pal.xml");
                File.Copy(appDirectory + @"\Configurations\" + "PalCom.xml", settings.settings["LocalStorage"].ToString() + @"\Configurations\" + "PalCom.xml");
            }

            if (Directory.Exists(settings.settings["LocalStorage"].ToString() + @"\Cabs") == false)
            {
                Directory.CreateDirectory(settings.settings["LocalStorage"].ToString() + @"\Cabs");
                File.Copy(appDirectory + @"\Cabs\" + "Pal.cab", settings.settings["LocalStorage"].ToString() + @"\Cabs\" + "Pal.cab");
            }

            if (Directory.Exists(settings.settings["LocalStorage"].ToString() + @"\Utilities") == false)
            {
                Directory.CreateDirectory(settings.settings["LocalStorage"].ToString() + @"\Utilities");
                File.Copy(appDirectory + @"\Utilities\" + "DLMSetTime.exe", settings.settings["LocalStorage"].ToString() + @"\Utilities\" + "DLMSetTime.exe");
                File.Copy(appDirectory + @"\Utilities\" + "PalComUpdate.exe", settings.settings["LocalStorage"].ToString() + @"\Utilities\" + "PalComUpdate.exe");
            }
            // The working settings (the start mode among them) are the per-user copy that Settings saves.
            settings = new CESettings(settings.settings["LocalStorage"].ToString() + @"\Configurations\PalCom.xml");


            bool createdNew = true;
            // The presence of this file is taken as the sign that the sync software is installed;
            // without it, only the message below is shown.
            if (File.Exists(@"c:\Windows\System32\rapi.dll"))
            {
                if (args.Length == 0)
                {
                    // With initiallyOwned true, a createdNew of true means this process owns the
                    // mutex named PalCommunicator until ReleaseMutex. A second copy gets
                    // createdNew false and only shows the message.
                    using (Mutex mutex = new Mutex(true, "PalCommunicator", out createdNew))
                    {
                        if (createdNew)
                        {
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);

                            //Coms Console Mode
                            if (settings.settings["QuickStartEnabled"].ToString().ToLower() == "true")
                                Application.Run(new QuickMode());
                            else
                                Application.Run(new PalCom());

                            // Application.Run blocks until the form closes, so the mutex is held
                            // for the whole session and is released by the same thread that
                            // acquired it.
                            mutex.ReleaseMutex();

                        }
                        else
                        {
                            MessageBox.Show("Pal Communicator already running");
                        }
                    }
                }
                else
                {
                    using (Mutex mutex = new Mutex(true, "PalCommunicator", out createdNew))
                    {
                        if (createdNew)
                        {
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);

                            string param = "";

                            // Only args[0] is read, matched without regard to case, and any
                            // further arguments are ignored. Example: Transfer makes the same
                            // QuickStartEnabled choice as starting with no arguments, while foo
                            // always opens QuickMode.
                            switch (args[0].ToString().ToLower())
                            {
                                case "settings":
                                    // This is the only case that passes param to a form.
                                    param = "settings";
                                    // SettingsForm reads its files from LocalStorage, which the main forms set.
                                    PalCom.LocalStorage = settings.settings["LocalStorage"].ToString();
                                    Application.Run(new SettingsForm(param));
                                    mutex.ReleaseMutex();
                                    break;

                                case "transfer":
                                    param = "transfer";
                                    if (settings.settings["QuickStartEnabled"].ToString().ToLower() == "true")
                                        Application.Run(new QuickMode());
                                    else
                                        Application.Run(new PalCom());

                                    mutex.ReleaseMutex();
                                    break;

                                default:
                                    // Default to QuickMode - even if QuickStartEnabled = false
                                    Application.Run(new QuickMode());
                                    mutex.ReleaseMutex();
                                    break;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Pal Communicator already running");
                        }
                    }
                }
            }
            else { MessageBox.Show("Microsoft Active Sync or Windows Mobile Device Center is required"); }



        }//end of main

    }//end Program class
}
