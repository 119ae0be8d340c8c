using System;
using System.Drawing;
using System.Windows.Forms;

namespace PalCom
{
    /// <summary>
    /// Shown after Settings changes the mode: the new mode takes effect when Pal Communicator starts
    /// again. OK closes it.
    /// </summary>
    public class Restart : Form
    {
        public Restart()
        {
            Label info = new Label();
            info.Text = "The new mode takes effect when Pal Communicator starts again.";
            info.Location = new Point(12, 12);
            info.Size = new Size(276, 40);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(213, 58);
            ok.Click += delegate { this.Close(); };
            this.Controls.Add(info);
            this.Controls.Add(ok);
            this.AcceptButton = ok;
            this.ClientSize = new Size(300, 94);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "Restart";
        }
    }
}
