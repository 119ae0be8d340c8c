using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PalCom
{
    /// <summary>
    /// Program name, version, copyright and description, read from the assembly; OK closes it.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Falls back to the assembly name when no AssemblyTitle is declared.
            string title = Attribute<AssemblyTitleAttribute>(assembly, a => a.Title) ?? assembly.GetName().Name;
            Label info = new Label();
            info.Text = title + "\r\nVersion " + assembly.GetName().Version + "\r\n" +
                Attribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright) + "\r\n\r\n" +
                Attribute<AssemblyDescriptionAttribute>(assembly, a => a.Description);
            info.Location = new Point(12, 12);
            info.Size = new Size(296, 110);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(233, 128);
            this.Controls.Add(info);
            this.Controls.Add(ok);
            // Enter presses OK, which closes the box.
            this.AcceptButton = ok;
            this.ClientSize = new Size(320, 164);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About " + title;
        }

        /// <summary>
        /// Returns the first matching attribute's value, or null when none is declared. A null part
        /// adds nothing to the label text.
        /// </summary>
        private static string Attribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            object[] found = assembly.GetCustomAttributes(typeof(T), false);
            return found.Length == 0 ? null : value((T)found[0]);
        }
    }
}
