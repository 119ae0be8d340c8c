using System;
using System.IO;
using System.Windows.Forms;

namespace Pal
{
	/// <summary>
	/// Lets the operator pick the output file: the files already in the OutgoingDirectory setting,
	/// and FileName there as a new one. The chosen entry is the checked item; SubItems[2] holds its
	/// full path.
	/// </summary>
	public class frmFileChoice : System.Windows.Forms.Form
	{
		public string Transaction;
		public bool dontAsk;
		public string FileName;
		public ListView listView1;
		private Button BtnOK;
		private Button BtnCancel;

		public frmFileChoice()
		{
			InitializeComponent();
		}

		private void frmFileChoice_Load(object sender, EventArgs e)
		{
			this.Text = "Output file - " + Transaction;
			string outDir = Program.MyCESettings.getsetting("OutgoingDirectory");
			// GetFiles needs the folder to exist. A new folder lists only the new entry.
			if (!Directory.Exists(outDir))
				Directory.CreateDirectory(outDir);
			string newFile = Path.Combine(outDir, FileName);
			foreach (string file in Directory.GetFiles(outDir))
			{
				AddItem(Path.GetFileName(file), File.GetLastWriteTime(file).ToString(), file);
			}
			// Added only when absent, so FileName never appears twice in the list.
			if (!File.Exists(newFile))
			{
				AddItem(FileName, "New", newFile);
			}
			// The default file is checked; with dontAsk it is taken at once.
			foreach (ListViewItem lvi in listView1.Items)
				lvi.Checked = Path.GetFileName(lvi.SubItems[2].Text) == FileName;
			// Setting DialogResult here closes the dialog once it is shown, with the default file
			// checked.
			if (dontAsk)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void AddItem(string name, string state, string path)
		{
			ListViewItem lvi = new ListViewItem(name);
			lvi.SubItems.Add(state);
			lvi.SubItems.Add(path);
			listView1.Items.Add(lvi);
		}

		// Only one file can be chosen: checking an item clears the others.
		private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Unchecks pass through, so clearing the other items below does not recurse.
			if (e.NewValue != CheckState.Checked)
				return;
			foreach (ListViewItem lvi in listView1.Items)
				if (lvi.Index != e.Index && lvi.Checked)
					lvi.Checked = false;
		}

		private void InitializeComponent()
		{
			this.listView1 = new ListView();
			this.BtnOK = new Button();
			this.BtnCancel = new Button();
			this.listView1.CheckBoxes = true;
			this.listView1.View = View.Details;
			this.listView1.FullRowSelect = true;
			this.listView1.Columns.Add("File", 110, HorizontalAlignment.Left);
			this.listView1.Columns.Add("Saved", 110, HorizontalAlignment.Left);
			this.listView1.Columns.Add("Path", 200, HorizontalAlignment.Left);
			this.listView1.Location = new System.Drawing.Point(3, 3);
			this.listView1.Size = new System.Drawing.Size(232, 220);
			this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listView1.ItemCheck += new ItemCheckEventHandler(this.listView1_ItemCheck);
			this.BtnOK.Text = "OK";
			this.BtnOK.DialogResult = DialogResult.OK;
			this.BtnOK.Location = new System.Drawing.Point(15, 230);
			this.BtnOK.Size = new System.Drawing.Size(101, 33);
			this.BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.DialogResult = DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(122, 230);
			this.BtnCancel.Size = new System.Drawing.Size(101, 33);
			this.BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.ClientSize = new System.Drawing.Size(238, 268);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
			this.AcceptButton = this.BtnOK;
			this.CancelButton = this.BtnCancel;
			this.Name = "frmFileChoice";
			this.Load += new EventHandler(this.frmFileChoice_Load);
		}
	}
}
