using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Pal
{
	/// <summary>
	/// Shows the records saved in fileName, one row each split at delim. Values can be changed in
	/// place and a record deleted; Save writes the file back. A-/A+ change InfoFontSize from 8 to 18,
	/// which frmCollect reads back.
	/// </summary>
	public class frmReviewModify : System.Windows.Forms.Form
	{
		public string Transaction;
		public string fileName;
		public string delim;
		public float InfoFontSize;
		private DataGridView gridRecords;
		private Button BtnDelete;
		private Button BtnSave;
		private Button BtnSmaller;
		private Button BtnBigger;

		public frmReviewModify()
		{
			InitializeComponent();
		}

		private void frmReviewModify_Load(object sender, EventArgs e)
		{
			this.Text = "Review - " + Transaction;
			string[] lines = File.Exists(fileName) ? File.ReadAllLines(fileName) : new string[0];
			// The widest line sets the column count, so every row fits. For example, "a;b" and
			// "a;b;c" give three columns.
			int columns = 0;
			foreach (string line in lines)
				columns = Math.Max(columns, line.Split(new string[] { delim }, StringSplitOptions.None).Length);
			for (int i = 0; i < columns; i++)
				gridRecords.Columns.Add("Column" + (i + 1), "Column" + (i + 1));
			foreach (string line in lines)
			{
				// Empty lines are skipped, so Save drops them from the file.
				if (line.Length > 0)
					gridRecords.Rows.Add(line.Split(new string[] { delim }, StringSplitOptions.None));
			}
			SetFontSize(InfoFontSize);
		}

		private void SetFontSize(float size)
		{
			InfoFontSize = size;
			gridRecords.Font = new Font(gridRecords.Font.Name, size, gridRecords.Font.Style);
			// Mono draws the cells with the cell style's font, in rows that it does not size to it.
			gridRecords.DefaultCellStyle.Font = gridRecords.Font;
			foreach (DataGridViewRow row in gridRecords.Rows)
				row.Height = gridRecords.Font.Height + 9;
		}

		private void BtnDelete_Click(object sender, EventArgs e)
		{
			if (gridRecords.CurrentRow != null && MessageBox.Show("Delete the selected record?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				gridRecords.Rows.Remove(gridRecords.CurrentRow);
			}
		}

		private void BtnSave_Click(object sender, EventArgs e)
		{
			// Commits the cell being edited. Without it the typed value is not yet in the cell's
			// Value.
			gridRecords.EndEdit();
			using (StreamWriter sw = new StreamWriter(fileName, false))
			{
				foreach (DataGridViewRow row in gridRecords.Rows)
				{
					string[] values = new string[row.Cells.Count];
					for (int i = 0; i < values.Length; i++)
						values[i] = Convert.ToString(row.Cells[i].Value);
					sw.WriteLine(string.Join(delim, values));
				}
			}
			this.Close();
		}

		private void BtnSmaller_Click(object sender, EventArgs e)
		{
			// Keeps steps of 2 between 8 and 18. From 8, A+ gives 10, 12 and so on up to 18.
			if (InfoFontSize > 8)
				SetFontSize(InfoFontSize - 2);
		}

		private void BtnBigger_Click(object sender, EventArgs e)
		{
			if (InfoFontSize < 18)
				SetFontSize(InfoFontSize + 2);
		}

		private Button NewButton(string text, int x, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Location = new Point(x, 232);
			// Two-letter labels (A-, A+) get the narrow 28-pixel width.
			button.Size = new Size(text.Length > 2 ? 64 : 28, 30);
			button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			button.Click += click;
			this.Controls.Add(button);
			return button;
		}

		private void InitializeComponent()
		{
			this.gridRecords = new DataGridView();
			this.gridRecords.AllowUserToAddRows = false;
			this.gridRecords.RowHeadersVisible = false;
			this.gridRecords.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.gridRecords.Location = new Point(3, 3);
			this.gridRecords.Size = new Size(232, 224);
			this.gridRecords.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridRecords.Name = "gridRecords";
			this.Controls.Add(this.gridRecords);
			this.BtnDelete = NewButton("Delete", 3, new EventHandler(this.BtnDelete_Click));
			this.BtnSave = NewButton("Save", 70, new EventHandler(this.BtnSave_Click));
			this.BtnSmaller = NewButton("A-", 170, new EventHandler(this.BtnSmaller_Click));
			this.BtnBigger = NewButton("A+", 204, new EventHandler(this.BtnBigger_Click));
			this.ClientSize = new Size(238, 268);
			this.Font = new Font("Tahoma", 8f, FontStyle.Bold);
			this.Name = "frmReviewModify";
			this.Load += new EventHandler(this.frmReviewModify_Load);
		}
	}
}
