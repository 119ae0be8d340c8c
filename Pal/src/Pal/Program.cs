using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using DLHelperClasses;

namespace Pal
{
    enum FormModes
    {
        Review,
        Edit
    }
    static class Program
    {
        public static AppDomain MyCurrentDomain = AppDomain.CurrentDomain;
        static string FullPath = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
        /// <summary>
        /// The executable's folder, so every data file is looked up beside the executable.
        /// </summary>
        public static string PathOnly = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        public static CESettings MyCESettings = new CESettings(PathOnly + @"\Pal.xml");
        public static StringWriter log = new StringWriter();
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main(string[] args)
        {
            // Returns at once when another "Collect" instance is running, before anything is shown
            // or written; the finally block that calls Release is never reached on this path.
            if (SingletonChecker.IsInstanceRunning("Collect"))
                return;
            // Verify if the device is supported
            if (!Platform.IsVelrara())
            {
                MessageBox.Show("Unsupported device failure!\rPlease contact Velrara Mobile for customization.\rwww.mobile.velrara.example",
                    "Velrara Pal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }


            // The device id file is written only once; later runs keep it even if the version or
            // settings change.
            if (!System.IO.File.Exists(PathOnly + "\\DeviceId.txt"))
            {
                string[] settings = { "BinVersion = " + Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    "ApplicationsVersionLine1 = " + MyCESettings.getsetting("ApplicationsVersionLine1"),
                    "ApplicationsVersionLine2 = " + MyCESettings.getsetting("ApplicationsVersionLine2") };
                LoadID.SaveIDOnFile(PathOnly + "\\DeviceId.txt", settings);
            }

            string DefaultFile = "";
            string ApplicationName = "";
            bool DontAsk = false;    //this is used to prompt the the user for loading a default file
            try
            {
                // With no arguments there is no transaction code to look up, so the program stops
                // here.
                if (args.GetLength(0) == 0)
                {
                    MessageBox.Show("This Application can't be run without command line arguments. Please, retry adding a valid parameter.");
                    return;
                }


                // Load the default initial configuration infos
                System.Data.DataSet dataApp = new System.Data.DataSet("appData");
                string AppsListPath = PathOnly + "\\ApplicationList.xml";
                bool bfound = false;
                if (System.IO.File.Exists(AppsListPath))
                {
                    dataApp.ReadXml(AppsListPath);
                    foreach (System.Data.DataRow myApp in dataApp.Tables["Application"].Rows)
                    {
                        // Both sides are upper-cased, so the command argument matches CmndArgs
                        // regardless of case; the first matching row wins.
                        if (myApp["CmndArgs"].ToString().ToUpper() == args[0].ToUpper())
                        {
                            ApplicationName = myApp["Name"].ToString();
                            DefaultFile = myApp["DefaultFile"].ToString();
                            if (myApp["DontAsk"].ToString() == "True")
                                DontAsk = true;
                            bfound = true;
                            break;
                        }
                    }
                }

                if (!bfound)
                {
                    MessageBox.Show("Impossible to find any application associated to the command line argument \"" + args[0] + "\"");
                    dataApp.Dispose();
                    return;
                }

                System.Data.DataSet config = new System.Data.DataSet("config");
                bool DateStmp;
                bool OutputTrans;

                string ConfigFilePath = PathOnly + "\\Pal.xml";
                if (System.IO.File.Exists(ConfigFilePath))
                {
                    config.ReadXml(ConfigFilePath);
                    foreach (System.Data.DataRow myrow in config.Tables["Transaction"].Rows)
                    {
                        // Only the argument is upper-cased here, so the Transaction "Value"
                        // entries must already be stored in upper case to match.
                        if (myrow["Value"].ToString() == args[0].ToUpper())
                        {
                            DateStmp = false;
                            OutputTrans = true;
                            // Any value other than the exact text "True" leaves the date stamp
                            // off.
                            if (myrow["DateStamp"].ToString() == "True")
                                DateStmp = true;
                            // Output stays on unless the column holds exactly "False"; missing or
                            // other values keep it true.
                            if (myrow["OutputTrans"].ToString() == "False")
                                OutputTrans = false;

                            // Application.Run blocks until the form closes, so the break and the
                            // Dispose calls run only after collection ends. If no transaction row
                            // matches, no form opens and the program exits silently.
                            Application.Run(new frmCollect(args[0].ToUpper(), ApplicationName, DefaultFile, DateStmp, OutputTrans, myrow["Delimeter"].ToString(), DontAsk, myrow["DefaulFontSize"].ToString()));
                            break;
                        }
                    }
                }
                config.Dispose();
                dataApp.Dispose();
            }
            catch (Exception)
            {
                // Any failure while reading either XML file or running the form ends here, and the
                // single-instance hold is still released in finally.
                MessageBox.Show("Unexpected error:" + "\r\n" + "The application will be closed.", "Fatal Application Error");
            }
            finally
            {
                SingletonChecker.Release();
            }
        }
    }
}
