using System;
using System.IO;
using System.Windows.Forms;
using DLHelperClasses;

namespace PalConfig
{
    static class Program
    {
        /// <summary>
        /// The executable's folder: PalConfig is installed beside Pal and edits its Pal.xml.
        /// </summary>
        public static string PathOnly = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        public static CESettings MyCESettings = new CESettings(PathOnly + @"\Pal.xml");

        [MTAThread]
        static void Main()
        {
            Application.Run(new frmSettings());
        }
    }
}
