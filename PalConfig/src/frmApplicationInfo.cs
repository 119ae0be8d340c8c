using System;
using System.Drawing;
using System.Windows.Forms;

namespace PalConfig
{
	/// <summary>
	/// An entry of the application list: name, image, executable (BtnExe picks it), arguments,
	/// default output file, and its Display, Don't ask and Pal application flags. OK and Cancel
	/// close it with that DialogResult.
	/// </summary>
	public class frmApplicationInfo : System.Windows.Forms.Form
	{
		public TextBox TBAppName;
		public TextBox TBImage;
		public TextBox TBEXE;
		public TextBox TBArgs;
		public TextBox DefFileName;
		public CheckBox chkEnableApplication;
		public CheckBox ChkDontAsk;
		public CheckBox ChkPalApp;
		public Button BtnExe;
		private Button BtnOK;
		private Button BtnCancel;
		/// <summary>
		/// Y position of the next row. AddTextBox moves it down 26 and AddCheckBox 22, so controls
		/// stack in the order they are added.
		/// </summary>
		private int nextTop = 4;

		public frmApplicationInfo()
		{
			InitializeComponent();
		}

		private void BtnExe_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog opnFileDLG = new OpenFileDialog())
			{
				opnFileDLG.Filter = "Programs|*.exe";
				if (opnFileDLG.ShowDialog() == DialogResult.OK)
					TBEXE.Text = opnFileDLG.FileName;
			}
		}

		private TextBox AddTextBox(string label, string name, int width)
		{
			Label lbl = new Label();
			lbl.Text = label;
			lbl.Location = new Point(4, nextTop + 3);
			lbl.Size = new Size(80, 18);
			TextBox tb = new TextBox();
			tb.Name = name;
			tb.Location = new Point(86, nextTop);
			tb.Size = new Size(width, 21);
			this.Controls.Add(lbl);
			this.Controls.Add(tb);
			nextTop += 26;
			return tb;
		}

		private CheckBox AddCheckBox(string text, string name)
		{
			CheckBox cb = new CheckBox();
			cb.Text = text;
			cb.Name = name;
			cb.Location = new Point(86, nextTop);
			cb.Size = new Size(148, 20);
			this.Controls.Add(cb);
			nextTop += 22;
			return cb;
		}

		/// <summary>
		/// Buttons do not move nextTop, so OK and Cancel share one row.
		/// </summary>
		private Button AddButton(string text, int x, DialogResult result)
		{
			Button button = new Button();
			button.Text = text;
			button.Location = new Point(x, nextTop);
			button.Size = new Size(72, 26);
			button.DialogResult = result;
			this.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// nextTop starts at 4. Five text rows, three check rows and the extra 6 bring it to 206,
		/// where the buttons sit, so the client area is 238 high. BtnExe is placed at nextTop - 26,
		/// so it must come right after the Executable row.
		/// </summary>
		private void InitializeComponent()
		{
			this.TBAppName = AddTextBox("Name", "TBAppName", 148);
			this.TBImage = AddTextBox("Image", "TBImage", 148);
			this.TBEXE = AddTextBox("Executable", "TBEXE", 120);
			this.BtnExe = new Button();
			this.BtnExe.Text = "...";
			this.BtnExe.Location = new Point(208, nextTop - 26);
			this.BtnExe.Size = new Size(26, 21);
			this.BtnExe.Click += new EventHandler(this.BtnExe_Click);
			this.Controls.Add(this.BtnExe);
			this.TBArgs = AddTextBox("Arguments", "TBArgs", 148);
			this.DefFileName = AddTextBox("Default file", "DefFileName", 148);
			this.chkEnableApplication = AddCheckBox("Display", "chkEnableApplication");
			this.ChkDontAsk = AddCheckBox("Don't ask file name", "ChkDontAsk");
			this.ChkPalApp = AddCheckBox("Pal application", "ChkPalApp");
			this.ChkPalApp.Enabled = false;
			nextTop += 6;
			this.BtnOK = AddButton("OK", 86, DialogResult.OK);
			this.BtnCancel = AddButton("Cancel", 162, DialogResult.Cancel);
			this.AcceptButton = this.BtnOK;
			this.CancelButton = this.BtnCancel;
			this.ClientSize = new Size(238, nextTop + 32);
			this.Font = new Font("Tahoma", 8f, FontStyle.Regular);
			this.Name = "frmApplicationInfo";
			this.Text = "Application";
		}
	}
}
