/*
 * Runs a data-entry form that walks the user through the fields set up for one transaction in
 * Pal.xml. It shows one entry control at a time and appends each finished record as one delimited
 * line to an output file. Load picks the output file, reads the field rows, shows field 0, and may
 * load a comma-separated reference file into a DataTable for lookups. Enter in a control, or a
 * barcode scan, stores the value in szItemValues and moves on through ShowNextFieldCTRL,
 * RemoveControl and DisplayControl. Passing the last field saves the record and restarts at the
 * loop field. CurItmNum, LoopItm, tmpcontrol and the lookup flags are state that the handlers
 * share and change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Timers;
using System.IO;
using System.IO.Ports;
using BTWedge;
using System.Data;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Text;
using Velrara.API;

namespace Pal
{
	/// <summary>
	/// The field index CurItmNum ties together szItemValues, drTransFields and the numeric suffix
	/// in the name of the single entry control on screen.
	/// </summary>
	public class frmCollect : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the text of the latest scan. It is static, so every frmCollect instance shares it,
		/// and it is read inside the delegate that Scanner_Scanned runs on the form's thread.
		/// </summary>
		public static string scnData;
		/// <summary>
		/// Static, like bInclApplID, so the values set by the last constructed form apply to every
		/// instance. SaveCurentItem reads both flags when it ends a record.
		/// </summary>
		public static bool bInclTimeStamp = false;
		public static bool bInclApplID = true;

		/// <summary>
		/// When true, Load shows frmFileChoice. When false, the output file is szSelectFileName
		/// inside the configured outgoing directory.
		/// </summary>
		public bool bAskFilename = true;
		public string szOutPutFile;
		public string szTransaction;
		public string szSelectFileName;
		public string szFrmCollectTitle;
        /// <summary>
        /// Field separator written by SaveCurentItem and handed to the review form. The constructor
        /// turns the word "Tab" into a tab character.
        /// </summary>
        private string delim = ",";
        /// <summary>
        /// Info-panel font size kept as text. Load parses it and keeps the designer font if the
        /// parse fails.
        /// </summary>
        string szInfoPanelDefaultSize = "10";

		/// <summary>
		/// CollectField rows of this transaction, in the order Select returns them. An index into
		/// this array is the field number used by szItemValues, CurItmNum and the numeric suffix of
		/// control names.
		/// </summary>
		DataRow[] drTransFields;
        private DataSet dsRefDataset;
        private DataTable dtRefTable;
        DataRow[] drRefColumns;
        /// <summary>
        /// Values of the reference row matched by the latest lookup, one per reference column, with
        /// "Column1" at index 0. All entries are empty strings when the lookup found nothing.
        /// </summary>
        string[] szRefValues;
		/// <summary>
		/// One entry per field, null until a value is stored. SaveCurentItem fills nulls from
		/// DefaultValue and clears the loop part after writing.
		/// </summary>
		string[] szItemValues;
        string szRefType;
        string szReference;
        private bool bLookupFound;
		/// <summary>
		/// Index of the field whose control is currently shown.
		/// </summary>
		int CurItmNum;
		/// <summary>
		/// Index of the last loop field displayed; after a save, entry restarts here and fields
		/// from here on are cleared. It stays 0 when no loop field exists, so then every field is
		/// cleared and entry restarts at field 0.
		/// </summary>
		int LoopItm;

        private DecodeHandle m_scnObj;
        private DecodeEvent m_scnEvent;
        /// <summary>
        /// True only when a reference file was loaded into a Records table. It gates both the
        /// pre-fill in DisplayControl and the checks in CheckRefFile.
        /// </summary>
        private bool m_bLookupApp = false;

        /// <summary>
        /// Set when the user agreed to add a value that a Lookup field did not find. A later
        /// Reference field then asks for confirmation instead of refusing outright.
        /// </summary>
        private bool m_bLookOverridden = false;

        /// <summary>
        /// Lets the very first DisplayControl call leave the info panel as it is.
        /// </summary>
        bool bIsTheFirstRun = true;

        /// <summary>
        /// Summary shown by PrintLastRecordInfo; every save rebuilds it from the fields that are
        /// both output and displayed.
        /// </summary>
        private string szLastRecordInfo;

        /// <summary>
        /// The single entry control on screen. It is null until DisplayControl creates the first
        /// one, which is why every refocus call sits inside a try block.
        /// </summary>
        private Control tmpcontrol;
        
        private IContainer components;
        private System.Windows.Forms.Label LblLoop;
        private System.Windows.Forms.Button BtnBack;

        private System.Windows.Forms.Label LblColF;

        private System.Windows.Forms.Button BtnReview;
        private TextBox txtLast;
        private Button button1;
        private Button button2;
        

		/// <summary>
		/// Copies the launch settings. DontAsk is inverted into bAskFilename. Any delimiter other
		/// than "Tab" is used exactly as given, so it may be longer than one character.
		/// </summary>
		public frmCollect(string transaction, string guiTitle, string fileName, bool inclTimeStamp, bool inclApplID, string delimeter, bool DontAsk, string InfoPanelDefaultsize)
		{
			InitializeComponent();

			szTransaction = transaction;
			szSelectFileName = fileName;
			szFrmCollectTitle = guiTitle;
			bInclTimeStamp = inclTimeStamp;
			bInclApplID = inclApplID;
			bAskFilename = !DontAsk;
            szInfoPanelDefaultSize = InfoPanelDefaultsize;

            if (delimeter == "Tab")
            {
                delim = Convert.ToChar(9).ToString();
            }
            else
            {
                delim = delimeter;
            }
		}

		/// <summary>
		/// Designer constructor: transaction, file name and title stay null and the delimiter stays
		/// a comma.
		/// </summary>
		public frmCollect()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted DataTable.Select literal;
        /// for example, it's becomes it''s. A null value passes through unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Shows the last saved record in blue, unlike the green in-progress view drawn by
        /// PrintCurrentRecordInfo.
        /// </summary>
        private void PrintLastRecordInfo()
        {
            txtLast.ForeColor = Color.Blue;
            txtLast.Text = szLastRecordInfo;
        }

		/// <summary>
		/// Builds one line per record: output fields joined by delim, Text fields in double quotes,
		/// then an optional timestamp and the quoted transaction. Example with delim ",", a Text
		/// field A1, a Number field 5, and the application ID on for transaction INV: "A1",5,"INV".
		/// </summary>
		private void SaveCurentItem()
		{
            // FileMode.Append creates the file when it is missing and writes at its end, so
            // earlier records are kept.
            System.IO.FileStream fileo = new System.IO.FileStream(szOutPutFile, System.IO.FileMode.Append);
            System.IO.StreamWriter filewo = new StreamWriter(fileo);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            Application.DoEvents();
            szLastRecordInfo = "Last Saved Record:\r\n"; // Refresh the Last Record with every save.

			for (int x = 0; x < szItemValues.Length; x++)
			{
				//if not edited then default value should be inserted then pal saves a 
				//null value (no csv representation... it is just saved! doh.)
				if (szItemValues[x] == null && (drTransFields[x]["DefaultValue"] != null))
				{
					// The DataRow indexer returns DBNull rather than null for an empty column, so
					// this test passes whenever the value is null. A missing default then becomes
					// an empty string.
					szItemValues[x] = drTransFields[x]["DefaultValue"].ToString();
				}

				// Only fields flagged Output reach the file. A field that was never displayed but
				// is flagged Output still writes its default.
				if(drTransFields[x]["Output"].ToString() == "True")
				{
					// The delimiter goes before every written field except the first, so the field
					// part of a line has no leading separator.
					if(sb.Length > 0)
					{
						//write a delimiter
						sb.Append(delim);
					}
					if(drTransFields[x]["Type"].ToString() == "Text")
					{
						//need to put quotes around this type
						sb.Append(Convert.ToChar(34));
						sb.Append(szItemValues[x]);
						sb.Append(Convert.ToChar(34));
					}
					else
					{
						//put in the data
						sb.Append(szItemValues[x]);
					}
                    // The summary lists only fields that are both written and displayed.
                    if (drTransFields[x]["Display"].ToString() == "True")
                    {
                        szLastRecordInfo = szLastRecordInfo + "  " + drTransFields[x]["UserTitle"].ToString() + ": " + szItemValues[x] + "\r\n";
                    }
				}

				//if a loop was just saved, then clear for use again.
				if(x >= LoopItm)
				{
					// Fields from LoopItm onward are emptied so the next pass through the loop
					// starts blank, while earlier fields keep their values for the following
					// records. With LoopItm 2 and four fields, fields 0 and 1 are kept and fields
					// 2 and 3 are cleared.
					szItemValues[x] = null;
				}
			}

			// The timestamp uses DateTime's default string form and gets a leading delimiter even
			// when no field was written.
			if(bInclTimeStamp )
			{
				sb.Append(delim);
				sb.Append(System.DateTime.Now);
			}

			if(bInclApplID)
			{
				sb.Append(delim);
				sb.Append(Convert.ToChar(34));
				sb.Append(szTransaction);
				sb.Append(Convert.ToChar(34));
			}

            // Closing the StreamWriter also closes the FileStream under it, so the file is
            // released after every record.
            filewo.WriteLine(sb.ToString());
            fileo.Flush();
			filewo.Close();

			//Print Saved Message
			PrintLastRecordInfo();

		}

		/// <summary>
		/// Asks before closing. No cancels the close; Yes calls Close.
		/// </summary>
		private void Collect_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if(MessageBox.Show("Exit the " + szFrmCollectTitle + " application?", szFrmCollectTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
			{
				e.Cancel = true;
				return;
			}
			else
			{
				this.Close();
			}
		}

		/// <summary>
		/// Picks the output file, hooks up the scanner, reads the configuration, shows the first
		/// field, and only then sets up the reference lookup. Because the first field is shown
		/// before m_bLookupApp is set, its display never triggers the reference pre-fill.
		/// </summary>
		private void frmCollect_Load(object sender, System.EventArgs e)
		{
            DLHelperClasses.Platform.AdaptFormToPlatform(this);
            

            // A size that does not parse as an integer leaves the designer font in place.
            try
            {
                txtLast.Font = new Font(txtLast.Font.Name, Int32.Parse(szInfoPanelDefaultSize), txtLast.Font.Style);
            }
            catch {; }

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			szOutPutFile = "";
			if(bAskFilename)
			{
				frmFileChoice fc = new frmFileChoice();
				fc.Transaction = szTransaction;
				fc.dontAsk = !bAskFilename;
				fc.FileName = szSelectFileName;

				if(fc.ShowDialog() == DialogResult.OK)
				{
					// When several list items are checked, the last checked one in list order
					// wins. With none checked the path stays empty and the form closes below.
					foreach(ListViewItem lvi in fc.listView1.Items)
					{
						if(lvi.Checked )
						{
							// Subitem index 2 of the file-choice list supplies the output path.
							szOutPutFile = lvi.SubItems[2].Text;
						}
					}
					fc.Close();
				}
			}
			else
			{
				// The outgoing directory is created on demand so the first append finds its
				// folder.
				if (!System.IO.Directory.Exists(Program.MyCESettings.getsetting("OutgoingDirectory")))
					System.IO.Directory.CreateDirectory(Program.MyCESettings.getsetting("OutgoingDirectory"));

				szOutPutFile = System.IO.Path.Combine(Program.MyCESettings.getsetting("OutgoingDirectory"), szSelectFileName);
			}
            // An empty path means no file was chosen, because the dialog was cancelled or nothing
            // was checked, so the form closes without collecting.
            if (szOutPutFile == "")
            {
                Close();
            }
            else
            {
                this.Text = szFrmCollectTitle;
                // The barcode scanner: each scan goes to the current field (Scanner_Scanned).
                m_scnObj = new DecodeHandle(DecodeDeviceCap.Barcode);
                m_scnEvent = new DecodeEvent(m_scnObj, DecodeRequest.PostRecurring);
                m_scnEvent.Scanned += new DecodeScanned(Scanner_Scanned);
                DataSet ds = new DataSet("config");
                // Pal.xml beside the program supplies the CollectField, Transaction, CESetting and
                // RefColumn tables read below.
                string filename = Program.PathOnly + "\\Pal.xml";
                if (System.IO.File.Exists(filename))
                {
                    ds.ReadXml(filename);
                    // Quotes in the transaction name are doubled so the filter string stays well
                    // formed.
                    drTransFields = ds.Tables["CollectField"].Select("Transaction = '" + EscapeFilterValue(szTransaction) + "'");

                    szItemValues = new string[drTransFields.Length];

                    // Starts entry at field 0. DisplayControl moves ahead past any field that is
                    // not displayed.
                    DisplayControl(0);

                }
                // The Transaction row's RefFile names the reference file; an empty value leaves
                // lookups off.
                DataRow[] drTransaction = ds.Tables["Transaction"].Select("Value = '" + EscapeFilterValue(szTransaction) + "'");
                string RefFile = drTransaction[0]["RefFile"].ToString();
                if (RefFile.Length > 0)
                {
                    // The directory comes from the second column of the CESetting row named
                    // IncommingDirectory, read straight from the XML rather than through
                    // MyCESettings.
                    DataRow[] drCEFile = ds.Tables["CESetting"].Select("Name = 'IncommingDirectory'");
                    LoadRefFile(drCEFile[0].ItemArray[1] + "\\" + RefFile);
                    // Lookups need the Records table, which a missing reference file never gets.
                    m_bLookupApp = dsRefDataset.Tables.Contains("Records");
                    // RefColumn rows map reference column names such as Column1 to a type (Lookup,
                    // Reference or Display) and an OverRide flag for this transaction.
                    drRefColumns = ds.Tables["RefColumn"].Select("Transaction = '" + EscapeFilterValue(szTransaction) + "'");
                }
            }


			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

		}

		/// <summary>
		/// Enter handler shared by text, date and check-box controls. The reference-file check runs
		/// first on the control's text; only when it passes is the value stored and the form moved
		/// on.
		/// </summary>
		private void ctrlT_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == Convert.ToChar(13) && CheckRefFile(((Control)sender).Text))
			{
				bool bCanGoBack = true;
                // The two-letter type code follows the name prefix, which is 4 characters for
                // "Ctrl" and 8 for "LoopItem". So "CtrlTB3" and "LoopItemTB3" both give "TB".
                int load = 4;
                if (((Control)sender).Name.StartsWith("LoopItem"))
                {
                    load = 8;
                }

                if (((Control)sender).Name.Substring(load, 2) == "CB")
				{
					// A check box stores "True" or "False", the strings that DisplayControl and
					// SaveCurentItem compare against.
					szItemValues[CurItmNum] = ((CheckBox)sender).Checked.ToString();
				}
                else if (((Control)sender).Name.Substring(load, 2) == "TB")
                {
                    // Required text fields refuse an empty entry and keep the control on screen.
                    // Date controls take the final else branch and get no Required check.
                    if (drTransFields[CurItmNum]["Required"].ToString() == "True" & ((Control)sender).Text == "")
                    {
                        MessageBox.Show("The field [" + drTransFields[CurItmNum]["UserTitle"].ToString() + "] is required. Please Enter a valid value.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        bCanGoBack = false;
                    }
                    else
                    {
                        szItemValues[CurItmNum] = ((Control)sender).Text;
                    }
                }
				else
				{
					szItemValues[CurItmNum] = ((Control)sender).Text;
				}
                if (bCanGoBack)
                {
				    ShowNextFieldCTRL(CurItmNum);
                }
			}
		}

		/// <summary>
		/// Ignores its argument and works on CurItmNum. It removes the current control, advances
		/// the index and shows the next field, which saves the record when the index reaches the
		/// end.
		/// </summary>
		private void ShowNextFieldCTRL(int currentField)
		{
				RemoveControl(CurItmNum, false);
				CurItmNum++;

			DisplayControl(CurItmNum);
		}

		/// <summary>
		/// Enter handler for Number fields. A required field must not be empty, and any non-empty
		/// text must parse as a double (3.5 and -2 pass, 3a fails). An empty optional value is
		/// stored as an empty string.
		/// </summary>
		private void ctrlN_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            if (e.KeyChar == Convert.ToChar(13))
            {
                if (drTransFields[CurItmNum]["Required"].ToString() == "True" & ((Control)sender).Text == "")
                {
                    MessageBox.Show("The field [" + drTransFields[CurItmNum]["UserTitle"].ToString() + "] is required. Please Enter a valid value.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                try
                {
                    if (((Control)sender).Text != "")
                        Double.Parse(((TextBox)sender).Text);
                    szItemValues[CurItmNum] = ((Control)sender).Text;

                    ShowNextFieldCTRL(CurItmNum);
                }
                catch (Exception)
                {
                    MessageBox.Show("This value must be Numeric", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
		}

		/// <summary>
		/// Enter handler for MSQI fields, comparing the text with the field's DefaultValue as
		/// integers. When the text is larger, or either value fails to convert, this field gets
		/// "1", the form advances, and the typed text goes into the next field, which is advanced
		/// past too. With DefaultValue 10, typing 25 gives "1" here and "25" next; typing 7 stores
		/// 7 and advances once.
		/// </summary>
		private void ctrlM_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            if (e.KeyChar == Convert.ToChar(13))
            {
                if (drTransFields[CurItmNum]["Required"].ToString() == "True" & ((Control)sender).Text == "")
                {
                    MessageBox.Show("The field [" + drTransFields[CurItmNum]["UserTitle"].ToString() + "] is required. Please Enter a valid value.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                try
                {
                    int max = Convert.ToInt32(((TextBox)sender).Text);
                    if (max > Convert.ToInt32(drTransFields[CurItmNum]["DefaultValue"].ToString()))
                    {
                        szItemValues[CurItmNum] = "1";
                        ShowNextFieldCTRL(CurItmNum);
                    }
                    szItemValues[CurItmNum] = ((Control)sender).Text;

                    ShowNextFieldCTRL(CurItmNum);
                }
                catch
                {
                    // An empty or non-integer entry also lands here. So an optional, empty MSQI
                    // field becomes "1" and the following field gets an empty string.
                    szItemValues[CurItmNum] = "1";
                    ShowNextFieldCTRL(CurItmNum);
                    szItemValues[CurItmNum] = ((Control)sender).Text;

                    ShowNextFieldCTRL(CurItmNum);
                }
            }
		}

		/// <summary>
		/// Finds the control for field crtlnum by its name suffix, unhooks the KeyPress handler
		/// that matches its type code, and removes it from the form. isback only matters for loop
		/// controls, where it also hides the loop label; field controls always hide LblColF.
		/// </summary>
		private void RemoveControl(int crtlnum, bool isback)
		{
			// Designer controls have neither name prefix, so this loop leaves them alone.
			foreach(Control ctrl in this.Controls)
				if (ctrl.Name.StartsWith("LoopItem"))
				{
					// "LoopItem" plus the two-letter code is 10 characters, so the rest of the
					// name is the field index: "LoopItemNM12" gives 12.
					if (int.Parse(ctrl.Name.Substring(10)) == crtlnum)
					{
						switch (ctrl.Name.Substring(8, 2))
						{
							case "TB":
								ctrl.KeyPress -= new KeyPressEventHandler(ctrlT_KeyPress);
								break;
							case "MS":
								ctrl.KeyPress -= new KeyPressEventHandler(ctrlM_KeyPress);
								break;
							case "NM":
								ctrl.KeyPress -= new KeyPressEventHandler(ctrlN_KeyPress);
								break;
							case "DP":
								((DateTimePicker)ctrl).KeyPress -= new KeyPressEventHandler(ctrlT_KeyPress);
								break;
							case "CB":
								((CheckBox)ctrl).KeyPress -= new KeyPressEventHandler(ctrlT_KeyPress);
								break;
						}

						if (isback)
						{
							LblLoop.Visible = false;
							this.Controls.Remove(ctrl);
						}
						else
						{
							this.Controls.Remove(ctrl);
						}
					}

				}
				else
					if (ctrl.Name.StartsWith("Ctrl"))
				{
					// "Ctrl" plus the code is 6 characters, so "CtrlDP4" gives 4.
					if (int.Parse(ctrl.Name.Substring(6)) == crtlnum)
					{
						switch (ctrl.Name.Substring(4, 2))
						{
							case "TB":
								ctrl.KeyPress -= new KeyPressEventHandler(ctrlT_KeyPress);
								this.Controls.Remove(ctrl);
								LblColF.Visible = false;
								break;
							case "MS":
								ctrl.KeyPress -= new KeyPressEventHandler(ctrlM_KeyPress);
								this.Controls.Remove(ctrl);
								LblColF.Visible = false;
								break;
							case "NM":
								ctrl.KeyPress -= new KeyPressEventHandler(ctrlN_KeyPress);
								this.Controls.Remove(ctrl);
								LblColF.Visible = false;
								break;
							case "DP":
								((DateTimePicker)ctrl).KeyPress -= new KeyPressEventHandler(ctrlT_KeyPress);
								this.Controls.Remove(ctrl);
								LblColF.Visible = false;
								break;
							case "CB":
								((CheckBox)ctrl).KeyPress -= new KeyPressEventHandler(ctrlT_KeyPress);
								this.Controls.Remove(ctrl);
								LblColF.Visible = false;
								break;

						}
					}
				}
		}

		/// <summary>
		/// Shows the entry control for field crtlnum, or saves the record and wraps around when
		/// crtlnum is one past the last field. A field not marked Display is skipped by recursing
		/// to the next index, so it keeps whatever value it already had.
		/// </summary>
		private void DisplayControl(int crtlnum)
		{
            bool bNotVisible = false;
            bool bOverRide = false;
			//if loop ends, write record
			if(crtlnum == drTransFields.Length)
			{
				// Reaching the end writes the record and restarts at LoopItm. bNotVisible keeps
				// the just-written "Last Saved Record" text in the info panel.
				SaveCurentItem();
				CurItmNum = LoopItm;
				crtlnum = LoopItm;
                bNotVisible = true;
			}

            // Lookup
            if (m_bLookupApp && bLookupFound)
            {
                    // After a successful lookup, a field linked to a reference column of type
                    // Display is pre-filled from the matched row. The type and OverRide flag come
                    // from the last RefColumn row with that name; if no row matches, szRefType
                    // keeps the value set for an earlier field.
                    szReference = drTransFields[CurItmNum]["RefColumn"].ToString();
                    if (szReference.Length > 0)
                    {
                        int i;
                        for (i = 0; i < drRefColumns.Length; i++)
                        {
                            if (drRefColumns[i]["Name"].ToString() == szReference)
                            {
                                szRefType = drRefColumns[i]["Type"].ToString();
                                if (drRefColumns[i]["OverRide"].ToString() == "True")
                                {
                                    bOverRide = true;
                                }
                            }
                        }
                        switch (szRefType)
                        {
                            case "Lookup":
                                break;
                            case "Reference":
                                break;
                            case "Display":
                                // Reference columns are named "Column" plus a 1-based number (see
                                // LoadRefFile), so skipping 6 characters gives that number:
                                // "Column3" reads szRefValues[2].
                                int index = Convert.ToInt16(szReference.Substring(6));
                                if (!bOverRide)
                                {
                                        // Without OverRide, the value is passed to
                                        // Keyboard.SendKeys followed by a carriage return, the
                                        // character the KeyPress handlers treat as Enter. With
                                        // OverRide it is passed without one.
                                        if (szRefValues[index-1] != "")
                                        {
                                            Keyboard.SendKeys(szRefValues[index-1] + "\r");
                                        }
                                        break;
                                    }
                                else
                                {
                                    if (szRefValues[index-1] != "")
                                    {
                                        Keyboard.SendKeys(szRefValues[index-1]);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
            }

			// Only displayed fields get a control; the rest fall to the else branch at the end and
			// are skipped.
			if(drTransFields[crtlnum]["Display"] .ToString() == "True")
			{
				if(drTransFields[crtlnum]["LoopField"].ToString() == "True")
				{
					// Showing a loop field makes it the restart point used by SaveCurentItem and
					// by the wrap-around above.
					LoopItm = crtlnum;
					LblLoop.Visible = true;
					LblLoop.Text = drTransFields[crtlnum]["UserTitle"].ToString();

					//add controls and events
					switch(drTransFields[crtlnum]["Type"].ToString())
					{
						case "Text":
							tmpcontrol = new TextBox();
							// The name encodes the type code and field index that RemoveControl
							// and laser1_GoodReadEvent parse back out.
							tmpcontrol.Name = "LoopItemTB" + crtlnum;
							tmpcontrol.KeyPress +=new KeyPressEventHandler(ctrlT_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 16.0f, FontStyle.Regular );
							// The designer places LblLoop and LblColF at the same spot (y 9,
							// height 19), so each entry control lands at y 9 + 19 + 7 = 35
							// whichever label is used.
							tmpcontrol.Location = new Point(3, LblLoop.Top + LblLoop.Height + 7);
							tmpcontrol.Height = LblLoop.Height;
                            tmpcontrol.Width = this.ClientSize.Width - 8;
							// A null value gives empty text, so a field never entered shows its
							// DefaultValue. The text is then selected so that typing replaces it.
							tmpcontrol.Text = szItemValues[crtlnum];
                            if (tmpcontrol.Text == "")
                            {
                                tmpcontrol.Text = drTransFields[crtlnum]["DefaultValue"].ToString();
                            }
                            ((TextBox)tmpcontrol).SelectAll();
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
                            tmpcontrol.Focus();
							break;
						case "MSQI":
							tmpcontrol = new TextBox();
							tmpcontrol.Name = "LoopItemMS" + crtlnum;
							tmpcontrol.KeyPress += new KeyPressEventHandler(ctrlM_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 16.0f, FontStyle.Regular );
							tmpcontrol.Location = new Point(3, LblLoop.Top + LblLoop.Height + 7);
							tmpcontrol.Height = LblLoop.Height;
                            tmpcontrol.Width = this.ClientSize.Width - 8;
							// MSQI controls show only the stored value with no DefaultValue
							// fallback, because for this type DefaultValue is the limit that
							// ctrlM_KeyPress compares against.
							tmpcontrol.Text = szItemValues[crtlnum];
							((TextBox)tmpcontrol).SelectAll();
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
                            tmpcontrol.Focus();
							break;
						case "Date":
							tmpcontrol = new DateTimePicker();
							tmpcontrol.Name = "LoopItemDP" + crtlnum;
							((DateTimePicker)tmpcontrol).KeyPress +=new KeyPressEventHandler(ctrlT_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 14.0f, FontStyle.Regular );
							tmpcontrol.Location = new Point(3, LblLoop.Top + LblLoop.Height + 7);
							tmpcontrol.Height = LblLoop.Height;
                            tmpcontrol.Width = this.ClientSize.Width - 8;
							// A stored date is parsed back with DateTime.Parse. For a new field, a
							// DefaultValue that fails to parse is ignored and the picker keeps its
							// initial date.
							if(szItemValues[crtlnum] == null)
							{
								if(drTransFields[crtlnum]["DefaultValue"].ToString() != "")
								{
									try
									{													
										((DateTimePicker)tmpcontrol).Value = System.DateTime.Parse(drTransFields[crtlnum]["DefaultValue"].ToString());
									}
									catch
									{;}
								}
							}
							else
							{
								((DateTimePicker)tmpcontrol).Value = System.DateTime.Parse(szItemValues[crtlnum]);
							}
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
							((DateTimePicker)tmpcontrol).Format = DateTimePickerFormat.Short;
                            tmpcontrol.Focus();
							break;
						case "Number":
							tmpcontrol = new TextBox();
							tmpcontrol.Name = "LoopItemNM" + crtlnum;
							tmpcontrol.KeyPress +=new KeyPressEventHandler(ctrlN_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 16.0f, FontStyle.Regular );
							tmpcontrol.Location = new Point(3, LblLoop.Top + LblLoop.Height + 7);
							tmpcontrol.Height = LblLoop.Height;
                            tmpcontrol.Width = this.ClientSize.Width - 8;
							tmpcontrol.Text = szItemValues[crtlnum];
                            if (tmpcontrol.Text == "")
                            {
                                tmpcontrol.Text = drTransFields[crtlnum]["DefaultValue"].ToString();
                            }
                            ((TextBox)tmpcontrol).SelectAll();
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
                            tmpcontrol.Focus();
							break;
						case "Yes/No":
							tmpcontrol = new CheckBox();
							tmpcontrol.Name = "LoopItemCB" + crtlnum;
							((CheckBox)tmpcontrol).KeyPress +=new KeyPressEventHandler(ctrlT_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 16.0f, FontStyle.Regular );
                            // Check boxes take the right half of the width, from the midpoint to 6
                            // pixels short of the edge.
                            tmpcontrol.Location = new Point((this.ClientSize.Width / 2), LblLoop.Top + LblLoop.Height + 7);
                            tmpcontrol.Height = LblLoop.Height;
                            tmpcontrol.Width = (this.ClientSize.Width / 2) - 6;
							// A stored "True" checks the box; otherwise DefaultValue decides. So a
							// stored "False" with a "True" default shows as checked.
							if(szItemValues[crtlnum] == "True")
							{
								((CheckBox)tmpcontrol).Checked = true;
							}
							else
							{
								if(drTransFields[crtlnum]["DefaultValue"].ToString() == "True")
								{
									((CheckBox)tmpcontrol).Checked = true;
								}
								else
								{
									((CheckBox)tmpcontrol).Checked = false;
								}
							}
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
                            tmpcontrol.Focus();
							break;
					}
				}
				else
				{
					// Non-loop fields use LblColF and the "Ctrl" name prefix but otherwise follow
					// the loop branch.
					LblColF.Visible = true;
					LblColF.Text = drTransFields[crtlnum]["UserTitle"] .ToString();

					switch(drTransFields[crtlnum]["Type"].ToString())
					{
						case "Text":
							tmpcontrol = new TextBox();
							tmpcontrol.Name = "CtrlTB" + crtlnum;
							tmpcontrol.KeyPress +=new KeyPressEventHandler(ctrlT_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 16.0f, FontStyle.Regular );
							tmpcontrol.Location = new Point(3, LblColF.Top + LblColF.Height + 7);
							tmpcontrol.Height = LblColF.Height;
                            tmpcontrol.Width = this.ClientSize.Width - 8;
							tmpcontrol.Text = szItemValues[crtlnum];
                            if (tmpcontrol.Text == "")
                            {
                                tmpcontrol.Text = drTransFields[crtlnum]["DefaultValue"].ToString();
                            }
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
                            tmpcontrol.Focus();
                            ((TextBox)tmpcontrol).SelectAll();
							break;
						case "MSQI":
							tmpcontrol = new TextBox();
							tmpcontrol.Name = "CtrlMS" + crtlnum;
							tmpcontrol.KeyPress += new KeyPressEventHandler(ctrlM_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 16.0f, FontStyle.Regular );
							// This control is placed from LblLoop rather than LblColF. Both labels
							// share position and size, so it lines up with the other controls.
							tmpcontrol.Location = new Point(3, LblLoop.Top + LblLoop.Height + 7);
							tmpcontrol.Height = LblLoop.Height;
                            tmpcontrol.Width = this.ClientSize.Width - 8;
							tmpcontrol.Text = szItemValues[crtlnum];
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
                            tmpcontrol.Focus();
                            ((TextBox)tmpcontrol).SelectAll();
							break;
						case "Date":
							tmpcontrol = new DateTimePicker();
							tmpcontrol.Name = "CtrlDP" + crtlnum;
							((DateTimePicker)tmpcontrol).KeyPress +=new KeyPressEventHandler(ctrlT_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 14.0f, FontStyle.Regular );
							tmpcontrol.Location = new Point(3, LblColF.Top + LblColF.Height + 7);
							tmpcontrol.Height = LblColF.Height;
                            tmpcontrol.Width = this.ClientSize.Width - 8;
							if(szItemValues[crtlnum] == null)
							{
								if(drTransFields[crtlnum]["DefaultValue"].ToString() != "")
								{
									try
									{													
										((DateTimePicker)tmpcontrol).Value = System.DateTime.Parse(drTransFields[crtlnum]["DefaultValue"].ToString());
									}
									catch
									{;}
								}
							}
							else
							{
								((DateTimePicker)tmpcontrol).Value = System.DateTime.Parse(szItemValues[crtlnum]);
							}
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
							((DateTimePicker)tmpcontrol).Format = DateTimePickerFormat.Short;
                            tmpcontrol.Focus();
							break;
						case "Number":
							tmpcontrol = new TextBox();
							tmpcontrol.Name = "CtrlNM" + crtlnum;
							tmpcontrol.KeyPress +=new KeyPressEventHandler(ctrlN_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 16.0f, FontStyle.Regular );
							tmpcontrol.Location = new Point(3, LblColF.Top + LblColF.Height + 7);
							tmpcontrol.Height = LblColF.Height;
                            tmpcontrol.Width = this.ClientSize.Width - 8;
							tmpcontrol.Text = szItemValues[crtlnum];
                            if (tmpcontrol.Text == "")
                            {
                                tmpcontrol.Text = drTransFields[crtlnum]["DefaultValue"].ToString();
                            }
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
                            tmpcontrol.Focus();
                            ((TextBox)tmpcontrol).SelectAll();
							break;
						case "Yes/No":
							tmpcontrol = new CheckBox();
							tmpcontrol.Name = "CtrlCB" + crtlnum;
							((CheckBox)tmpcontrol).KeyPress +=new KeyPressEventHandler(ctrlT_KeyPress);
							tmpcontrol.Parent = this;
							tmpcontrol.Font = new Font("Tahoma", 16.0f, FontStyle.Regular );
                            tmpcontrol.Location = new Point((this.ClientSize.Width / 2), LblColF.Top + LblColF.Height + 7);
                            tmpcontrol.Height = LblColF.Height;
                            tmpcontrol.Width = (this.ClientSize.Width / 2) - 6;
							if(szItemValues[crtlnum] == "True")
							{
								((CheckBox)tmpcontrol).Checked = true;
							}
							else
							{
								if(drTransFields[crtlnum]["DefaultValue"].ToString() == "True")
								{
									((CheckBox)tmpcontrol).Checked = true;
								}
								else
								{
									((CheckBox)tmpcontrol).Checked = false;
								}
							}
							tmpcontrol.TabStop = true;
							tmpcontrol.TabIndex = 50;
                            tmpcontrol.Focus();

							break;
					}
				}
                // The first control shown leaves the panel as it is, and the end-of-record case
                // keeps the saved summary. Otherwise the panel lists the values entered so far.
                if (bIsTheFirstRun)
                { 
                    bIsTheFirstRun = false; 
                    bNotVisible = true; 
                }
                if (!bNotVisible)
                {
                    PrintCurrentRecordInfo();
                }




			}
			else
			{
				// Steps past a hidden field. The recursive call also refreshes the Back and Review
				// buttons, which are set again when it returns.
				CurItmNum = CurItmNum+1;
				DisplayControl(CurItmNum);
			}
            // Back is enabled only when a displayed field comes before the current one; Review
            // only when the output file has content.
            BtnBack.Enabled = ExistsAPreviousField(CurItmNum);
            BtnReview.Enabled = !DatabaseIsEmpty(szOutPutFile);

            
		}

        /// <summary>
        /// Walks back from ItemIdx - 1 over fields whose Display is "False", stopping at 0.
        /// Example: field 0 shown, field 1 hidden, current field 2. Index 1 is skipped and index 0
        /// is displayed, so the result is true. From field 0 the index becomes -1 and the result is
        /// false.
        /// </summary>
        private bool ExistsAPreviousField(int ItemIdx)
        {
            bool returnvalue = false;
            ItemIdx--;
            while (ItemIdx > 0 && drTransFields[ItemIdx]["Display"].ToString() == "False")
            {
                ItemIdx--;
            }
            if (ItemIdx >= 0 && drTransFields[ItemIdx]["Display"].ToString() == "True")
            {
                returnvalue = true;
            }
            return returnvalue;
        }
        /// <summary>
        /// True when the file is missing or Peek has nothing to read (it returns -1 at end of
        /// stream), so an empty file counts as empty. Existence is tested on szOutPutFile and the
        /// read uses dbFileName; both callers pass szOutPutFile.
        /// </summary>
        private bool DatabaseIsEmpty(string dbFileName)
        {
            bool returnvalue = true;
            if (System.IO.File.Exists(szOutPutFile))
            {
                using (StreamReader sr = new StreamReader(dbFileName))
                {
                    if (sr.Peek() > 0)
                    {
                        returnvalue = false;
                    }
                    sr.Close();
                }
            }
            return returnvalue;
        }
        /// <summary>
        /// Lists, in green, each displayed field before CurItmNum with its value, giving a running
        /// view of the record being built.
        /// </summary>
        private void PrintCurrentRecordInfo()
        {
            txtLast.ForeColor = Color.Green;
            txtLast.Text = "New Record:\r\n";
            for (int x = 0; x <= CurItmNum - 1; x++)
            {
                if (drTransFields[x]["Display"].ToString() == "True")
                {
                    txtLast.Text = txtLast.Text + "  " + drTransFields[x]["UserTitle"].ToString() + ": " + szItemValues[x] + "\r\n";
                }
            }
        }

		/// <summary>
		/// Clears the current field's value, removes its control, and steps back to the nearest
		/// displayed field, or to 0. That field is shown again with its earlier value for editing.
		/// The form is disabled while the controls are swapped.
		/// </summary>
		private void BtnBack_Click(object sender, System.EventArgs e)
		{
			this.Enabled = false;
			if (CurItmNum > 0)
			{
				szItemValues[CurItmNum] = null;
				RemoveControl(CurItmNum, true);
				CurItmNum--;
				while (drTransFields[CurItmNum]["Display"].ToString() == "False" & CurItmNum > 0)
				{
					CurItmNum--;
				}
				DisplayControl(CurItmNum);
			}

            // At field 0 nothing of the new record has been entered, so the panel switches back to
            // the last saved record.
            if (CurItmNum <= 0)
            {
                PrintLastRecordInfo();
            }

			this.Enabled = true;
            // Focus is given first. The cast to TextBox throws for date pickers and check boxes,
            // and the empty catch just skips the selection for them.
            try
            {
                tmpcontrol.Focus();
                ((TextBox)tmpcontrol).SelectAll();
            }
            catch { ;}
		}

		

		/// <summary>
		/// Runs on the scanner's thread: the read text is kept in scnData, then put in the current
		/// field and handled on the form's thread.
		/// </summary>
		private void Scanner_Scanned(object sender, DecodeEventArgs e)
		{
			scnData = m_scnObj.ReadString(e.RequestID);
			this.Invoke(new PutDataIn(delegate
			{
				// Non-text controls keep their state, and their own Text is what CheckRefFile then
				// receives.
				if (tmpcontrol is TextBox)
					tmpcontrol.Text = scnData;
				if (CheckRefFile(tmpcontrol.Text))   // the reference-file checks of a typed Enter
					laser1_GoodReadEvent();
			}));
		}

		/// <summary>
		/// Stores the current control's value after a scan, following the Enter handlers. It finds
		/// the control whose name suffix equals CurItmNum and applies the rule for its type code.
		/// Text fields are not checked for Required here.
		/// </summary>
		private void laser1_GoodReadEvent()
		{
            double d;
			foreach(Control ctrl in this.Controls)
				if (ctrl.Name.StartsWith("LoopItem"))
				{
					if (int.Parse(ctrl.Name.Substring(10)) == CurItmNum )
					{
						if (ctrl.Name.Substring(8, 2) == "CB")
						{
							szItemValues[CurItmNum] = ((CheckBox)ctrl).Checked.ToString();
							ShowNextFieldCTRL(CurItmNum);
						}
						else
						{
							if (ctrl.Name.Substring(8, 2) == "MS")
							{
								try
								{
									d = double.Parse(((TextBox)ctrl).Text);
									// Loop MSQI: a scan above DefaultValue, or one that fails to
									// convert, gives this field "1" and puts the scanned text in
									// the following field, as ctrlM_KeyPress does. The scan is
									// parsed as a double here, so 2.5 is accepted.
									if ( d > Convert.ToInt32(drTransFields[CurItmNum]["DefaultValue"].ToString()) )
									{
										szItemValues[CurItmNum] = "1";
										ShowNextFieldCTRL(CurItmNum);
									}
									szItemValues[CurItmNum] = ctrl.Text;
									ShowNextFieldCTRL(CurItmNum);
								}
								catch
								{
									szItemValues[CurItmNum] = "1";
									ShowNextFieldCTRL(CurItmNum);
									szItemValues[CurItmNum] = ctrl.Text;
									ShowNextFieldCTRL(CurItmNum);
								}
							}
							else
								if (ctrl.Name.Substring(8, 2) == "NM")
							{
								// A scan that does not parse as a double shows an error and leaves
								// the field in place.
								try{
									    Double.Parse(((TextBox)ctrl).Text);
									szItemValues[CurItmNum] = ctrl.Text;
									ShowNextFieldCTRL(CurItmNum);
								}
								catch
								{
									MessageBox.Show("This value must me Numeric", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
								}
							}
							else
							{
								// Text and date fields store the control text and advance.
								try
								{
									szItemValues[CurItmNum] = ctrl.Text;
									ShowNextFieldCTRL(CurItmNum);
								}
								catch
								{
									MessageBox.Show("Format of scanned input is invalid.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
								}
							}
						}
					}
				}
				else
					if (ctrl.Name.StartsWith("Ctrl"))
					{
						if (int.Parse(ctrl.Name.Substring(6)) == CurItmNum )
						{
							if (ctrl.Name.Substring(4, 2) == "CB")
							{
								szItemValues[CurItmNum] = ((CheckBox)ctrl).Checked.ToString();
								ShowNextFieldCTRL(CurItmNum);
							}
							else
							{
								if (ctrl.Name.Substring(4, 2) == "MS")
								{
									try
									{
										// Non-loop MSQI scans are only checked for being numeric.
										// There is no comparison with DefaultValue, so a numeric
										// scan is stored as it is and advances once.
										d = double.Parse(((TextBox)ctrl).Text);
										szItemValues[CurItmNum] = ctrl.Text;
										ShowNextFieldCTRL(CurItmNum);
									}
									catch
									{
										szItemValues[CurItmNum] = "1";
										ShowNextFieldCTRL(CurItmNum);
										szItemValues[CurItmNum] = ctrl.Text;
										ShowNextFieldCTRL(CurItmNum);
									}
								}
								else
									if (ctrl.Name.Substring(4, 2) == "NM")
								{
									try
									{
										Double.Parse(((TextBox)ctrl).Text);
										szItemValues[CurItmNum] = ctrl.Text;
										ShowNextFieldCTRL(CurItmNum);
									}
									catch
									{
										MessageBox.Show("This value must me Numeric", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
									}
								}
								else
								{
									try
									{
										szItemValues[CurItmNum] = ctrl.Text;
										ShowNextFieldCTRL(CurItmNum);
									}
									catch
									{
										MessageBox.Show("Format of scanned input is invalid.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
									}
								}
							}
						}
					}
		}

		/// <summary>
		/// Opens the review form on the same output file and delimiter, passing the info-panel font
		/// size in and reading it back, so a size changed there carries over. A "Last Saved Record"
		/// summary is cleared first; an in-progress summary is kept.
		/// </summary>
		private void BtnReview_Click(object sender, System.EventArgs e)
		{
            if (txtLast.Text.StartsWith("Last"))
            {
                txtLast.Text = "";
            }
			frmReviewModify ReviewModifyForm = new frmReviewModify();
			ReviewModifyForm.Transaction	= szTransaction;
			ReviewModifyForm.fileName		= szOutPutFile; 
			ReviewModifyForm.delim			= delim;
            ReviewModifyForm.InfoFontSize = txtLast.Font.Size;

			ReviewModifyForm.ShowDialog();

            // The review may have changed the file, so the Review button is re-evaluated once the
            // dialog closes.
            BtnReview.Enabled = !DatabaseIsEmpty(szOutPutFile);
            txtLast.Font = new Font(txtLast.Font.Name, ReviewModifyForm.InfoFontSize, txtLast.Font.Style);

            try
            {
                tmpcontrol.Focus();
                ((TextBox)tmpcontrol).SelectAll();
            }
            catch { ;}
        }

        /// <summary>
        /// Reads a comma-separated file into a "Records" table with columns Column1..ColumnN, where
        /// N is one more than the number of commas on the first line. Every line, the first
        /// included, becomes a row, and fields are split on commas with no quote handling. A
        /// missing file shows a message and the table is never added to dsRefDataset, which keeps
        /// lookups off.
        /// </summary>
        private void LoadRefFile(string filename)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            System.Windows.Forms.Cursor.Show();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Cursor.Show();

            dsRefDataset = new DataSet("RefData");
            dtRefTable = new DataTable("Records");

            bool bFirstRecord = true;
            int nRefColumns = 0;
            int ntable = 0;
            if (System.IO.File.Exists(filename))
            {
                string strFileData = "";
                System.IO.StreamReader SR = System.IO.File.OpenText(filename);
                while (SR.Peek() > 0)
                {
                    strFileData = SR.ReadLine();
                    if (bFirstRecord)
                    {
                        // Example: a first line "A1,Widget,5" has two commas, so three columns are
                        // created.
                        for (int i = 0; i < strFileData.Length; i++)
                        {
                            if (strFileData[i] == ',')
                            {
                                nRefColumns++;
                            }
                        }
                        bFirstRecord = false;
                        nRefColumns++;
                        //create table columns
                        string columnname = "Column";
                        for (int i = 0; i < nRefColumns; i++)
                        {
                            columnname = "Column" + (i + 1).ToString();
                            DataColumn dColumn = new DataColumn(columnname);
                            dtRefTable.Columns.Add(dColumn);
                            dColumn = null;
                        }
                    }
                    //create table rows
                    DataRow row;
                    row = dtRefTable.NewRow();
                    int startpos = 0;
                    int endpos = 0;
                    int length = 0;
                    bool isfirst = true;
                    string columnname2 = "Column";
                    // i runs from 1 to N to match the 1-based column names. For "B2,Gadget" with
                    // three columns, Column1 = "B2" and Column2 = "Gadget" (no later comma, so the
                    // rest of the line). Then startpos 10 exceeds length 9 and Column3 stays
                    // empty. Extra fields on a longer line are dropped.
                    for (int i = 1; i < nRefColumns + 1; i++)
                    {
                        if (isfirst)
                        {
                            endpos = strFileData.IndexOf(',', startpos);
                            if (endpos < 0)
                            {
                                endpos = strFileData.Length;
                            }
                            // With startpos 0, the comma position equals the length, so this takes
                            // everything before the first comma.
                            row[columnname2 + i] = strFileData.Substring(startpos, endpos);
                            endpos = endpos + 1;
                            startpos = endpos;
                            isfirst = false;
                        }
                        else
                        {
                            // A line with fewer fields leaves its last columns empty.
                            if (startpos > strFileData.Length)
                            {
                                break;
                            }
                            endpos = strFileData.IndexOf(',', startpos);
                            if (endpos < 0)
                            {
                                length = strFileData.Length - startpos;
                                endpos = strFileData.Length;
                            }
                            else
                            {
                                length = endpos - startpos;
                            }
                            row[columnname2 + i] = strFileData.Substring(startpos, length);
                            endpos = endpos + 1;
                            startpos = endpos;
                        }
                    }
                    dtRefTable.Rows.Add(row);
                    ntable++;
                }
                SR.Close();
                dsRefDataset.Tables.Add(dtRefTable);
                // szRefValues is sized to the column count, matching the ItemArray length of every
                // Records row.
                szRefValues = new string[nRefColumns];
            }
            else
            {
                MessageBox.Show(filename + " not Found");
            }
        }

        /// <summary>
        /// Selects the Records rows whose column ColumnIn equals the value, with quotes doubled,
        /// and copies the first match into szRefValues. With no match every slot is set to "".
        /// Returns whether a row was found.
        /// </summary>
        private bool LookUpData(string LookUpdata, string ColumnIn)
        {
            DataRow[] foundrows;
            foundrows = dsRefDataset.Tables["Records"].Select(ColumnIn + " = '" + EscapeFilterValue(LookUpdata) + "'");
            if (foundrows.Length > 0)
            {
                for (int i = 0; i < szRefValues.Length; i++)
                {
                    // An empty cell (DBNull) copies as an empty string.
                    szRefValues[i] = foundrows[0].ItemArray[i].ToString();
                }
                return true;
            }
            else
            {
                for (int i = 0; i < szRefValues.Length; i++)
                {
                    szRefValues[i] = "";
                }
                return false;
            }
        }

        /// <summary>
        /// Decides whether the value about to be stored is accepted, based on the current field's
        /// reference column. A Lookup value must be in the table unless OverRide lets the user add
        /// it. A Reference value must equal that column of the row the last Lookup found. Returns
        /// true with no reference file or no reference column.
        /// </summary>
        private bool CheckRefFile(string senderText)
        {
            bool bCanGoBack = true;
            bool bOverRide = false;
            if (m_bLookupApp)
            {
                szReference = drTransFields[CurItmNum]["RefColumn"].ToString();
                if (szReference.Length > 0)
                {
                    int i;
                    for (i = 0; i < drRefColumns.Length; i++)
                    {
                        if (drRefColumns[i]["Name"].ToString() == szReference)
                        {
                            szRefType = drRefColumns[i]["Type"].ToString();
                            if (drRefColumns[i]["OverRide"].ToString() == "True")
                            {
                                bOverRide = true;
                            }
                            else
                            {
                                bOverRide = false;
                            }
                        }
                    }
                    // szRefType keeps its previous value when no RefColumn row matches
                    // szReference.
                    switch (szRefType)
                    {
                        case "Lookup":
                            // bLookupFound is changed only by Lookup fields, so it carries over to
                            // the Reference and Display fields that follow, and into later
                            // records.
                            if (LookUpData(senderText, szReference))
                            {
                                bLookupFound = true;
                                bCanGoBack = true;
                            }
                            else
                            {
                                if (bOverRide)
                                {
                                    // Yes accepts a value that is not in the table and marks the
                                    // lookup as overridden for later Reference fields. No keeps
                                    // the user on this field.
                                    if (MessageBox.Show("Add " + drTransFields[CurItmNum]["UserTitle"].ToString(), "New " + drTransFields[CurItmNum]["UserTitle"].ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        bLookupFound = false;
                                        m_bLookOverridden = true;
                                        bCanGoBack = true;
                                    }
                                    else
                                    {
                                        bCanGoBack = false;
                                        bLookupFound = false;
                                        m_bLookOverridden = false;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(drTransFields[CurItmNum]["UserTitle"].ToString() + " not Found", "Lookup Table", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                    bCanGoBack = false;
                                    bLookupFound = false;
                                }
                            }
                            break;
                        case "Reference":
                            if (bLookupFound)
                            {
                                // Uses the same "Column" plus number naming as DisplayControl:
                                // "Column2" is compared with szRefValues[1].
                                int index = Convert.ToInt16(szReference.Substring(6));
                                if(senderText == szRefValues[index-1].ToString())
                                {
                                    bCanGoBack = true;
                                }
                                else
                                {
                                    bCanGoBack = false;
                                    MessageBox.Show(drTransFields[CurItmNum]["UserTitle"].ToString() + " entered does not match Reference File");
                                }
                            }
                            else
                            {
                                // After an overridden lookup there is no row to compare with, so
                                // the user must confirm twice to accept the entry.
                                if (m_bLookOverridden)
                                {
                                    if (MessageBox.Show("Add " + drTransFields[CurItmNum]["UserTitle"].ToString(), "New " + drTransFields[CurItmNum]["UserTitle"].ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        if (MessageBox.Show("Are You Sure?", "New " + drTransFields[CurItmNum]["UserTitle"].ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                        {
                                            bCanGoBack = true;
                                        }
                                        else
                                        {
                                            bCanGoBack = false;
                                        }

                                    }
                                    else
                                    {
                                        bCanGoBack = false;
                                    }
                                }
                                else
                                {
                                    // With no lookup at all, an OverRide reference column accepts
                                    // the entry; otherwise the entry is refused.
                                    if (bOverRide)
                                    {
                                        bCanGoBack = true;
                                    }
                                    else
                                    {
                                        MessageBox.Show("A Lookup is Required to use Reference");
                                        bCanGoBack = false;
                                    }
                                }
                            }
                            break;
                        default:
                            //move on
                            break;
                    }
                }
            }
            return bCanGoBack;
        }

        /// <summary>
        /// The info panel is read-only while focused, and focus goes straight back to the entry
        /// control so input keeps going to the current field.
        /// </summary>
        private void txtLast_GotFocus(object sender, EventArgs e)
        {
            txtLast.ReadOnly = true;
            try
            {
                tmpcontrol.Focus();
                ((TextBox)tmpcontrol).SelectAll();
            }
            catch { ;}
        }

        private void txtLast_LostFocus(object sender, EventArgs e)
        {
            txtLast.ReadOnly = false;
        }

        /// <summary>
        /// Shrinks the panel font by 2 points while it is above 8, for example 12 → 10 → 8, then
        /// stops. Focus then returns to the entry control.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (txtLast.Font.Size > 8)
            {
                txtLast.Font = new Font(txtLast.Font.Name, txtLast.Font.Size - 2, txtLast.Font.Style);
            }
            try
            {
                tmpcontrol.Focus();
                ((TextBox)tmpcontrol).SelectAll();
            }
            catch { ;}
        }

        /// <summary>
        /// Grows the panel font by 2 points while it is below 18, for example 14 → 16 → 18.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (txtLast.Font.Size < 18)
            {
                txtLast.Font = new Font(txtLast.Font.Name, txtLast.Font.Size + 2, txtLast.Font.Style);
            }
            try
            {
                tmpcontrol.Focus();
                ((TextBox)tmpcontrol).SelectAll();
            }
            catch { ;}
        }

        /// <summary>
        /// This can run before the first control exists; the catch absorbs the null reference in
        /// that case.
        /// </summary>
        private void frmCollect_GotFocus(object sender, EventArgs e)
        {
            try
            {
                tmpcontrol.Focus();
            }
            catch { ;}
        }



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The scanner event and handle are created together in Load, so a non-null event
				// means both exist. The event is disposed before the handle it was built on.
				if (m_scnEvent != null)
				{
					m_scnEvent.Dispose();
					m_scnObj.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.LblLoop = new System.Windows.Forms.Label();
            this.BtnBack = new System.Windows.Forms.Button();
            this.LblColF = new System.Windows.Forms.Label();
            this.BtnReview = new System.Windows.Forms.Button();
            this.txtLast = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblLoop
            // 
            this.LblLoop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.LblLoop.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold);
            this.LblLoop.ForeColor = System.Drawing.Color.Navy;
            this.LblLoop.Location = new System.Drawing.Point(5, 9);
            this.LblLoop.Name = "LblLoop";
            this.LblLoop.Size = new System.Drawing.Size(166, 19);
            this.LblLoop.Text = "Loop";
            this.LblLoop.Visible = false;
            // 
            // BtnBack
            // 
            this.BtnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnBack.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.BtnBack.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnBack.Location = new System.Drawing.Point(122, 86);
            this.BtnBack.Name = "BtnBack";
            this.BtnBack.Size = new System.Drawing.Size(101, 33);
            this.BtnBack.TabIndex = 2;
            this.BtnBack.Text = "Back";
            this.BtnBack.Click += new System.EventHandler(this.BtnBack_Click);
            // 
            // LblColF
            // 
            this.LblColF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.LblColF.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold);
            this.LblColF.Location = new System.Drawing.Point(5, 9);
            this.LblColF.Name = "LblColF";
            this.LblColF.Size = new System.Drawing.Size(166, 19);
            this.LblColF.Text = "Collection Field";
            this.LblColF.Visible = false;
            // 
            // BtnReview
            // 
            this.BtnReview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnReview.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            this.BtnReview.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnReview.Location = new System.Drawing.Point(15, 86);
            this.BtnReview.Name = "BtnReview";
            this.BtnReview.Size = new System.Drawing.Size(101, 33);
            this.BtnReview.TabIndex = 1;
            this.BtnReview.Text = "Review";
            this.BtnReview.Click += new System.EventHandler(this.BtnReview_Click);
            // 
            // txtLast
            // 
            this.txtLast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.txtLast.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtLast.Multiline = true;
            this.txtLast.Name = "txtLast";
            this.txtLast.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLast.Size = new System.Drawing.Size(232, 141);
            this.txtLast.TabIndex = 27;
            this.txtLast.Location = new System.Drawing.Point(3, 125);
            this.txtLast.GotFocus += new System.EventHandler(this.txtLast_GotFocus);
            this.txtLast.LostFocus += new System.EventHandler(this.txtLast_LostFocus);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
            this.button1.Location = new System.Drawing.Point(179, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(28, 25);
            this.button1.TabIndex = 3;
            this.button1.Text = "A";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold);
            this.button2.Location = new System.Drawing.Point(207, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(28, 25);
            this.button2.TabIndex = 4;
            this.button2.Text = "A";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // frmCollect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 268);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtLast);
            this.Controls.Add(this.BtnReview);
            this.Controls.Add(this.LblColF);
            this.Controls.Add(this.BtnBack);
            this.Controls.Add(this.LblLoop);
            this.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCollect";
            this.Text = "Collect";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmCollect_Load);
            this.GotFocus += new System.EventHandler(this.frmCollect_GotFocus);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Collect_Closing);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Control.Invoke takes a Delegate, and an anonymous method needs a concrete delegate type
        /// to convert to; this parameterless type supplies one.
        /// </summary>
        private delegate void PutDataIn(); 
	}
}
