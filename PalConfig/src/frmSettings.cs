/*
 * A settings form that edits three stores: general menu settings held by Program.MyCESettings, an
 * XML application list whose file path comes from the ApplicationList setting, and a Pal.xml file
 * beside the program with per-application Transaction and CollectField rows. Loading fills the
 * General and About tabs, then displayApps builds the Apps List view and binds the Pal Apps combo
 * to the list rows whose PalApp is 'True'. Choosing a Pal app reloads Pal.xml into
 * dsAppsettingsData and lists its fields, and most later control events write straight back to
 * disk. The shared flag bInhibitUserEvents stops writes while lists are being rebuilt, and row
 * lookups depend on list items staying in the same order as their data rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.IO;

namespace PalConfig
{
	/// <summary>
	/// Tabbed settings dialog: General (menu title, image, password), Apps List (add, edit, delete
	/// menu entries), Pal Apps (per-application options and fields) and About (versions).
	/// </summary>
	public class frmSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage tabPagePalApps;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPageAppsList;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox tbPassword;
		public System.Windows.Forms.Button BtnImage;
		public System.Windows.Forms.TextBox tbImage;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox tbMenuTitle;
		private System.Windows.Forms.Label lblAppName;
		private System.Windows.Forms.Button BtnDelete;
		private System.Windows.Forms.Button BtnEdit;
		private System.Windows.Forms.Button BtnAdd;
		private System.Windows.Forms.Button BtnSave;
		public System.Windows.Forms.CheckBox chkApplicationID;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox cmbDelimiter;
		public System.Windows.Forms.CheckBox chkDateStamp;
		private System.Windows.Forms.ComboBox cmbPalApps;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabPage tabPageAbout;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblEngineVersion;
		private System.Windows.Forms.Label lblApplicationsVersionLine1;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private TabControl tabControl2;
		private TabPage tabPage1;
		private Panel panel1;
		private ListView lvPalAppFields;
		private ComboBox cmbFldDefault;
		private ComboBox cmbFldType;
		private TextBox tbFldPrompt;
		private CheckBox chkFldOutput;
		private CheckBox chkFldRequired;
		private CheckBox chkFldLoop;
		private TextBox tbFldDefault;
		private Label label5;
		private Label label3;
		private Label label4;
		private TabPage tabPage2;
		private ComboBox cmbInfoDefaultSize;
		private Label label9;
		private Label label17;
		private Label lblApplicationsVersionLine2;
		private ListView lvApplicationsList;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		/// <summary>
		/// Application list loaded from the ApplicationList file; rebuilt from disk by each
		/// displayApps call, and its Application table rows are indexed by lvApplicationsList item
		/// positions.
		/// </summary>
		DataSet dsMenuAppData;
		/// <summary>
		/// Contents of Pal.xml, reloaded whenever a Pal app is chosen; the Transaction and
		/// CollectField handlers below write into it and save it back through writeAppSettings.
		/// </summary>
		DataSet dsAppsettingsData;
		/// <summary>
		/// CollectField rows of the chosen Pal app, in the same order as the items of
		/// lvPalAppFields, so a list index is also an index into this array.
		/// </summary>
		DataRow[] AppSettingsRows;
		/// <summary>
		/// Full path of Pal.xml; set by ComBoApps_SelectedIndexChanged, and writeAppSettings saves
		/// to it, so no field can be saved before a Pal app has been chosen.
		/// </summary>
		private string appdir;
		/// <summary>
		/// While true, writeAppInfo and writeAppSettings return without writing; displayApps raises
		/// it so that events fired by rebuilding the lists do not save half-built data.
		/// </summary>
		private bool bInhibitUserEvents = false;
		/// <summary>
		/// True when the chosen Pal app's Transaction row has a non-blank RefFile; it switches off
		/// type, loop and the whole field panel, and switches on the Output check box.
		/// </summary>
		private bool m_bIsLookUpApp = false;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the designer's component container; the base class
			// handles the rest.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
			this.tabPagePalApps = new System.Windows.Forms.TabPage();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.cmbInfoDefaultSize = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.chkDateStamp = new System.Windows.Forms.CheckBox();
			this.cmbDelimiter = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.chkApplicationID = new System.Windows.Forms.CheckBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lvPalAppFields = new System.Windows.Forms.ListView();
			this.cmbFldDefault = new System.Windows.Forms.ComboBox();
			this.cmbFldType = new System.Windows.Forms.ComboBox();
			this.tbFldPrompt = new System.Windows.Forms.TextBox();
			this.chkFldOutput = new System.Windows.Forms.CheckBox();
			this.chkFldRequired = new System.Windows.Forms.CheckBox();
			this.chkFldLoop = new System.Windows.Forms.CheckBox();
			this.tbFldDefault = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbPalApps = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tabPageAppsList = new System.Windows.Forms.TabPage();
			this.lvApplicationsList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.BtnDelete = new System.Windows.Forms.Button();
			this.BtnEdit = new System.Windows.Forms.Button();
			this.BtnAdd = new System.Windows.Forms.Button();
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.tbImage = new System.Windows.Forms.TextBox();
			this.tbMenuTitle = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.BtnImage = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.BtnSave = new System.Windows.Forms.Button();
			this.lblAppName = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageAbout = new System.Windows.Forms.TabPage();
			this.label17 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblEngineVersion = new System.Windows.Forms.Label();
			this.lblApplicationsVersionLine2 = new System.Windows.Forms.Label();
			this.lblApplicationsVersionLine1 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.tabPagePalApps.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabPageAppsList.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPageAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPagePalApps
			// 
			this.tabPagePalApps.Controls.Add(this.tabControl2);
			this.tabPagePalApps.Controls.Add(this.cmbPalApps);
			this.tabPagePalApps.Controls.Add(this.label2);
			this.tabPagePalApps.Location = new System.Drawing.Point(4, 25);
			this.tabPagePalApps.Name = "tabPagePalApps";
			this.tabPagePalApps.Size = new System.Drawing.Size(230, 239);
			this.tabPagePalApps.Text = "Pal Apps";
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabPage1);
			this.tabControl2.Controls.Add(this.tabPage2);
			this.tabControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tabControl2.Location = new System.Drawing.Point(0, 39);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(230, 200);
			this.tabControl2.TabIndex = 34;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.cmbInfoDefaultSize);
			this.tabPage1.Controls.Add(this.label9);
			this.tabPage1.Controls.Add(this.chkDateStamp);
			this.tabPage1.Controls.Add(this.cmbDelimiter);
			this.tabPage1.Controls.Add(this.label8);
			this.tabPage1.Controls.Add(this.chkApplicationID);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(222, 171);
			this.tabPage1.Text = "Main";
			// 
			// cmbInfoDefaultSize
			// 
			this.cmbInfoDefaultSize.Items.AddRange(new object[] {
            "8",
            "10",
            "12",
            "14",
            "16",
            "18"});
			this.cmbInfoDefaultSize.Location = new System.Drawing.Point(158, 20);
			this.cmbInfoDefaultSize.Name = "cmbInfoDefaultSize";
			this.cmbInfoDefaultSize.Size = new System.Drawing.Size(60, 23);
			this.cmbInfoDefaultSize.TabIndex = 33;
			this.cmbInfoDefaultSize.SelectedIndexChanged += new System.EventHandler(this.cmbInfoDefaultSize_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label9.Location = new System.Drawing.Point(12, 23);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(136, 20);
			this.label9.Text = "Info panel Font Size";
			// 
			// chkDateStamp
			// 
			this.chkDateStamp.Location = new System.Drawing.Point(12, 119);
			this.chkDateStamp.Name = "chkDateStamp";
			this.chkDateStamp.Size = new System.Drawing.Size(183, 20);
			this.chkDateStamp.TabIndex = 18;
			this.chkDateStamp.Text = "Include time stamp";
			this.chkDateStamp.CheckStateChanged += new System.EventHandler(this.CBDateStamp_CheckStateChanged);
			// 
			// cmbDelimiter
			// 
			this.cmbDelimiter.Items.AddRange(new object[] {
            ",",
            "|",
            ";",
            "Tab"});
			this.cmbDelimiter.Location = new System.Drawing.Point(158, 48);
			this.cmbDelimiter.Name = "cmbDelimiter";
			this.cmbDelimiter.Size = new System.Drawing.Size(60, 23);
			this.cmbDelimiter.TabIndex = 22;
			this.cmbDelimiter.SelectedIndexChanged += new System.EventHandler(this.CBDelim_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(12, 51);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 20);
			this.label8.Text = "Delimiter";
			// 
			// chkApplicationID
			// 
			this.chkApplicationID.Location = new System.Drawing.Point(12, 93);
			this.chkApplicationID.Name = "chkApplicationID";
			this.chkApplicationID.Size = new System.Drawing.Size(183, 20);
			this.chkApplicationID.TabIndex = 30;
			this.chkApplicationID.Text = "Include application ID";
			this.chkApplicationID.CheckStateChanged += new System.EventHandler(this.chkApplicationID_CheckStateChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.panel1);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(222, 171);
			this.tabPage2.Text = "Fields";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.lvPalAppFields);
			this.panel1.Controls.Add(this.cmbFldDefault);
			this.panel1.Controls.Add(this.cmbFldType);
			this.panel1.Controls.Add(this.tbFldPrompt);
			this.panel1.Controls.Add(this.chkFldOutput);
			this.panel1.Controls.Add(this.chkFldRequired);
			this.panel1.Controls.Add(this.chkFldLoop);
			this.panel1.Controls.Add(this.tbFldDefault);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(223, 171);
			// 
			// lvPalAppFields
			// 
			this.lvPalAppFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.lvPalAppFields.CheckBoxes = true;
			this.lvPalAppFields.FullRowSelect = true;
			this.lvPalAppFields.MultiSelect = false;
			this.lvPalAppFields.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvPalAppFields.Location = new System.Drawing.Point(6, 11);
			this.lvPalAppFields.Name = "lvPalAppFields";
			this.lvPalAppFields.Size = new System.Drawing.Size(105, 128);
			this.lvPalAppFields.TabIndex = 24;
			this.lvPalAppFields.View = System.Windows.Forms.View.Details;
			this.lvPalAppFields.SelectedIndexChanged += new System.EventHandler(this.lvPalAppFields_SelectedIndexChanged);
			this.lvPalAppFields.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvPalAppFields_ItemCheck);
			// 
			// cmbFldDefault
			// 
			this.cmbFldDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbFldDefault.Items.AddRange(new object[] {
            "True",
            "False"});
			this.cmbFldDefault.Location = new System.Drawing.Point(119, 116);
			this.cmbFldDefault.Name = "cmbFldDefault";
			this.cmbFldDefault.Size = new System.Drawing.Size(98, 23);
			this.cmbFldDefault.TabIndex = 28;
			this.cmbFldDefault.Visible = false;
			this.cmbFldDefault.SelectedValueChanged += new System.EventHandler(this.cmbFldDefault_SelectedValueChanged);
			// 
			// cmbFldType
			// 
			this.cmbFldType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbFldType.Items.AddRange(new object[] {
            "Text",
            "Date",
            "Number",
            "Yes/No"});
			this.cmbFldType.Location = new System.Drawing.Point(119, 73);
			this.cmbFldType.Name = "cmbFldType";
			this.cmbFldType.Size = new System.Drawing.Size(98, 23);
			this.cmbFldType.TabIndex = 7;
			this.cmbFldType.SelectedIndexChanged += new System.EventHandler(this.cmbFldType_SelectedIndexChanged);
			// 
			// tbFldPrompt
			// 
			this.tbFldPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFldPrompt.Location = new System.Drawing.Point(119, 30);
			this.tbFldPrompt.Name = "tbFldPrompt";
			this.tbFldPrompt.Size = new System.Drawing.Size(98, 23);
			this.tbFldPrompt.TabIndex = 5;
			this.tbFldPrompt.LostFocus += new System.EventHandler(this.TBDisplay_LostFocus);
			// 
			// chkFldOutput
			// 
			this.chkFldOutput.Location = new System.Drawing.Point(188, 11);
			this.chkFldOutput.Name = "chkFldOutput";
			this.chkFldOutput.Size = new System.Drawing.Size(70, 20);
			this.chkFldOutput.TabIndex = 20;
			this.chkFldOutput.Text = "Output";
			this.chkFldOutput.Visible = false;
			this.chkFldOutput.CheckedChanged += new System.EventHandler(this.chkFldOutput_CheckStateChanged);
			// 
			// chkFldRequired
			// 
			this.chkFldRequired.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkFldRequired.Location = new System.Drawing.Point(121, 148);
			this.chkFldRequired.Name = "chkFldRequired";
			this.chkFldRequired.Size = new System.Drawing.Size(82, 20);
			this.chkFldRequired.TabIndex = 16;
			this.chkFldRequired.Text = "Required";
			this.chkFldRequired.CheckedChanged += new System.EventHandler(this.CBReq_CheckStateChanged);
			// 
			// chkFldLoop
			// 
			this.chkFldLoop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkFldLoop.Location = new System.Drawing.Point(3, 146);
			this.chkFldLoop.Name = "chkFldLoop";
			this.chkFldLoop.Size = new System.Drawing.Size(84, 22);
			this.chkFldLoop.TabIndex = 15;
			this.chkFldLoop.Text = "Loop";
			this.chkFldLoop.CheckStateChanged += new System.EventHandler(this.CBLoop_CheckStateChanged);
			// 
			// tbFldDefault
			// 
			this.tbFldDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFldDefault.Location = new System.Drawing.Point(119, 116);
			this.tbFldDefault.Name = "tbFldDefault";
			this.tbFldDefault.Size = new System.Drawing.Size(98, 23);
			this.tbFldDefault.TabIndex = 10;
			this.tbFldDefault.LostFocus += new System.EventHandler(this.TBDValue_LostFocus);
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label5.Location = new System.Drawing.Point(119, 97);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 18);
			this.label5.Text = "Default";
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.Location = new System.Drawing.Point(119, 11);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 18);
			this.label3.Text = "Prompt";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.Location = new System.Drawing.Point(119, 54);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 18);
			this.label4.Text = "Type";
			// 
			// cmbPalApps
			// 
			this.cmbPalApps.Location = new System.Drawing.Point(91, 10);
			this.cmbPalApps.Name = "cmbPalApps";
			this.cmbPalApps.Size = new System.Drawing.Size(127, 23);
			this.cmbPalApps.TabIndex = 1;
			this.cmbPalApps.SelectedIndexChanged += new System.EventHandler(this.ComBoApps_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(81, 20);
			this.label2.Text = "Applications:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tabPageAppsList
			// 
			this.tabPageAppsList.Controls.Add(this.lvApplicationsList);
			this.tabPageAppsList.Controls.Add(this.BtnDelete);
			this.tabPageAppsList.Controls.Add(this.BtnEdit);
			this.tabPageAppsList.Controls.Add(this.BtnAdd);
			this.tabPageAppsList.Location = new System.Drawing.Point(4, 25);
			this.tabPageAppsList.Name = "tabPageAppsList";
			this.tabPageAppsList.Size = new System.Drawing.Size(230, 239);
			this.tabPageAppsList.Text = "Apps List";
			// 
			// lvApplicationsList
			// 
			this.lvApplicationsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvApplicationsList.CheckBoxes = true;
			this.lvApplicationsList.Columns.Add(this.columnHeader1);
			this.lvApplicationsList.Columns.Add(this.columnHeader2);
			this.lvApplicationsList.FullRowSelect = true;
			this.lvApplicationsList.MultiSelect = false;
			this.lvApplicationsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvApplicationsList.Location = new System.Drawing.Point(3, 3);
			this.lvApplicationsList.Name = "lvApplicationsList";
			this.lvApplicationsList.Size = new System.Drawing.Size(224, 188);
			this.lvApplicationsList.TabIndex = 4;
			this.lvApplicationsList.View = System.Windows.Forms.View.Details;
			this.lvApplicationsList.SelectedIndexChanged += new System.EventHandler(this.lvApplicationsList_SelectedIndexChanged);
			this.lvApplicationsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvApplicationsList_ItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Title";
			this.columnHeader1.Width = 110;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Path";
			this.columnHeader2.Width = 110;
			// 
			// BtnDelete
			// 
			this.BtnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnDelete.Location = new System.Drawing.Point(155, 197);
			this.BtnDelete.Name = "BtnDelete";
			this.BtnDelete.Size = new System.Drawing.Size(72, 32);
			this.BtnDelete.TabIndex = 3;
			this.BtnDelete.Text = "Delete";
			this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
			// 
			// BtnEdit
			// 
			this.BtnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnEdit.Location = new System.Drawing.Point(79, 197);
			this.BtnEdit.Name = "BtnEdit";
			this.BtnEdit.Size = new System.Drawing.Size(72, 32);
			this.BtnEdit.TabIndex = 2;
			this.BtnEdit.Text = "Edit";
			this.BtnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
			// 
			// BtnAdd
			// 
			this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnAdd.Location = new System.Drawing.Point(3, 197);
			this.BtnAdd.Name = "BtnAdd";
			this.BtnAdd.Size = new System.Drawing.Size(72, 32);
			this.BtnAdd.TabIndex = 1;
			this.BtnAdd.Text = "Add";
			this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Controls.Add(this.comboBox1);
			this.tabPageGeneral.Controls.Add(this.tbPassword);
			this.tabPageGeneral.Controls.Add(this.tbImage);
			this.tabPageGeneral.Controls.Add(this.tbMenuTitle);
			this.tabPageGeneral.Controls.Add(this.label1);
			this.tabPageGeneral.Controls.Add(this.label7);
			this.tabPageGeneral.Controls.Add(this.BtnImage);
			this.tabPageGeneral.Controls.Add(this.label6);
			this.tabPageGeneral.Controls.Add(this.BtnSave);
			this.tabPageGeneral.Controls.Add(this.lblAppName);
			this.tabPageGeneral.Location = new System.Drawing.Point(4, 25);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Size = new System.Drawing.Size(230, 239);
			this.tabPageGeneral.Text = "General";
			// 
			// comboBox1
			// 
			this.comboBox1.Items.AddRange(new object[] {
            "6",
            "8",
            "10",
            "12",
            "14"});
			this.comboBox1.Location = new System.Drawing.Point(3, 188);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(62, 23);
			this.comboBox1.TabIndex = 16;
			this.comboBox1.Visible = false;
			// 
			// tbPassword
			// 
			this.tbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPassword.Location = new System.Drawing.Point(3, 128);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.Size = new System.Drawing.Size(224, 23);
			this.tbPassword.TabIndex = 12;
			this.tbPassword.LostFocus += new System.EventHandler(this.TBAdminPass_LostFocus);
			// 
			// tbImage
			// 
			this.tbImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbImage.Location = new System.Drawing.Point(3, 79);
			this.tbImage.MaxLength = 30;
			this.tbImage.Name = "tbImage";
			this.tbImage.ReadOnly = true;
			this.tbImage.Size = new System.Drawing.Size(178, 23);
			this.tbImage.TabIndex = 7;
			// 
			// tbMenuTitle
			// 
			this.tbMenuTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbMenuTitle.Location = new System.Drawing.Point(3, 30);
			this.tbMenuTitle.Name = "tbMenuTitle";
			this.tbMenuTitle.Size = new System.Drawing.Size(224, 23);
			this.tbMenuTitle.TabIndex = 1;
			this.tbMenuTitle.LostFocus += new System.EventHandler(this.TBMenuTtl_LostFocus);
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label1.Location = new System.Drawing.Point(3, 165);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(156, 20);
			this.label1.Text = "Info panel Font Size";
			this.label1.Visible = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(3, 107);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(184, 20);
			this.label7.Text = "Current Password";
			// 
			// BtnImage
			// 
			this.BtnImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnImage.Location = new System.Drawing.Point(187, 79);
			this.BtnImage.Name = "BtnImage";
			this.BtnImage.Size = new System.Drawing.Size(40, 23);
			this.BtnImage.TabIndex = 8;
			this.BtnImage.Text = "...";
			this.BtnImage.Click += new System.EventHandler(this.BtnImage_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(3, 58);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(184, 20);
			this.label6.Text = "Image";
			// 
			// BtnSave
			// 
			this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnSave.Location = new System.Drawing.Point(210, 215);
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.Size = new System.Drawing.Size(72, 42);
			this.BtnSave.TabIndex = 2;
			this.BtnSave.Text = "Save";
			this.BtnSave.Visible = false;
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// lblAppName
			// 
			this.lblAppName.Location = new System.Drawing.Point(3, 9);
			this.lblAppName.Name = "lblAppName";
			this.lblAppName.Size = new System.Drawing.Size(184, 20);
			this.lblAppName.Text = "Menu Title";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageGeneral);
			this.tabControl1.Controls.Add(this.tabPageAppsList);
			this.tabControl1.Controls.Add(this.tabPagePalApps);
			this.tabControl1.Controls.Add(this.tabPageAbout);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(238, 268);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPageAbout
			// 
			this.tabPageAbout.Controls.Add(this.label17);
			this.tabPageAbout.Controls.Add(this.pictureBox1);
			this.tabPageAbout.Controls.Add(this.lblEngineVersion);
			this.tabPageAbout.Controls.Add(this.lblApplicationsVersionLine2);
			this.tabPageAbout.Controls.Add(this.lblApplicationsVersionLine1);
			this.tabPageAbout.Controls.Add(this.label15);
			this.tabPageAbout.Controls.Add(this.label16);
			this.tabPageAbout.Location = new System.Drawing.Point(4, 25);
			this.tabPageAbout.Name = "tabPageAbout";
			this.tabPageAbout.Size = new System.Drawing.Size(230, 239);
			this.tabPageAbout.Text = "About";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(-1, 218);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(100, 20);
			this.label17.Text = "label17";
			this.label17.Visible = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(231, 52);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// lblEngineVersion
			// 
			this.lblEngineVersion.Location = new System.Drawing.Point(3, 88);
			this.lblEngineVersion.Name = "lblEngineVersion";
			this.lblEngineVersion.Size = new System.Drawing.Size(224, 22);
			this.lblEngineVersion.Text = "Version 8.8.8";
			this.lblEngineVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblApplicationsVersionLine2
			// 
			this.lblApplicationsVersionLine2.Location = new System.Drawing.Point(3, 172);
			this.lblApplicationsVersionLine2.Name = "lblApplicationsVersionLine2";
			this.lblApplicationsVersionLine2.Size = new System.Drawing.Size(224, 18);
			this.lblApplicationsVersionLine2.Text = "Version 8.8.8 - Line2";
			this.lblApplicationsVersionLine2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblApplicationsVersionLine1
			// 
			this.lblApplicationsVersionLine1.Location = new System.Drawing.Point(3, 152);
			this.lblApplicationsVersionLine1.Name = "lblApplicationsVersionLine1";
			this.lblApplicationsVersionLine1.Size = new System.Drawing.Size(224, 18);
			this.lblApplicationsVersionLine1.Text = "Version 8.8.8 - Line1";
			this.lblApplicationsVersionLine1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label15.Location = new System.Drawing.Point(34, 130);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(162, 22);
			this.label15.Text = "Applications";
			this.label15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label16
			// 
			this.label16.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label16.Location = new System.Drawing.Point(34, 68);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(162, 22);
			this.label16.Text = "\u00A0Pal";
			this.label16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(238, 268);
			this.Controls.Add(this.tabControl1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettings";
			this.Text = "Settings";
			this.Load += new System.EventHandler(this.frmSettings_Load);
			this.tabPagePalApps.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tabPageAppsList.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPageAbout.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public frmSettings()
		{
			// Builds all controls and wires their events; data is loaded later in
			// frmSettings_Load.
			InitializeComponent();
		}

		private void frmSettings_Load(object sender, System.EventArgs e)
		{
			// Shows a wait cursor for the loading work below and restores the default cursor at
			// the end.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Show();

			DLHelperClasses.Platform.AdaptFormToPlatform(this);

			// The directory of the running module is used to find the Icons folder next to the
			// program.
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			string fullPath = myAssembly.ManifestModule.FullyQualifiedName;
			string path = Path.GetDirectoryName(Path.GetFullPath(fullPath));

			try
			{
				// Screens 240 pixels wide or narrower get the smaller banner; if loading fails the
				// empty catch keeps the image set by InitializeComponent.
				if (Screen.PrimaryScreen.WorkingArea.Width <= 240) {
					pictureBox1.Image = new Bitmap(Path.Combine(path, "Icons\\DL_240.jpg"));
				} else {
					pictureBox1.Image = new Bitmap(Path.Combine(path, "Icons\\DL_480.jpg"));
				}
			}
			catch
			{
			}

			tbMenuTitle.Text = Program.MyCESettings.getsetting("MenuHead");
			tbImage.Text = Program.MyCESettings.getsetting("MenuImg");
			tbPassword.Text = Program.MyCESettings.getsetting("AdminPass");
			// The engine version comes from the executing assembly, while the two application
			// version lines are read from settings.
			lblEngineVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
			lblApplicationsVersionLine1.Text = Program.MyCESettings.getsetting("ApplicationsVersionLine1");
			lblApplicationsVersionLine2.Text = Program.MyCESettings.getsetting("ApplicationsVersionLine2");
			
			// Fills the Apps List tab and the Pal Apps combo; it must run after the settings are
			// read because it needs the ApplicationList path.
			displayApps();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.Cursor.Show();
		}

		/// <summary>
		/// Rebuilds the Apps List view and the Pal Apps combo from the ApplicationList XML file. If
		/// the file does not exist nothing is loaded and the views are left as they were.
		/// </summary>
		private void displayApps()
		{
			bInhibitUserEvents = true;
			dsMenuAppData = new DataSet("AppData");
			string localappFile = Program.MyCESettings.getsetting("ApplicationList");

			if (File.Exists(localappFile))
			{
				// Each call starts from a fresh DataSet, so unsaved in-memory changes are replaced
				// by what is on disk.
				dsMenuAppData.ReadXml(localappFile);

				// Handlers are detached while items are cleared and added, so the check and
				// selection changes made here do not write Display values or toggle the buttons.
				lvApplicationsList.SelectedIndexChanged -= new System.EventHandler(this.lvApplicationsList_SelectedIndexChanged);
				lvApplicationsList.ItemCheck -= new System.Windows.Forms.ItemCheckEventHandler(this.lvApplicationsList_ItemCheck);

				lvApplicationsList.Items.Clear();

				// Items are added in row order, which keeps item index N pointing at Application
				// row N for the Edit, Delete and ItemCheck handlers.
				foreach(DataRow dr1 in dsMenuAppData.Tables["Application"].Rows)
				{
					ListViewItem lvwItem = new ListViewItem(dr1["Name"].ToString());
					// ToLower lets both the "True" strings written by the buttons and the boolean
					// written by lvApplicationsList_ItemCheck turn the item on.
					lvwItem.Checked = (dr1["Display"].ToString().ToLower() == "true");

					int maxpathlen = 16;
					string filepath = dr1["FileDir"].ToString();
					// Paths longer than 16 characters keep their first 4 and last 10 characters
					// joined by "..", e.g. a 26-character path becomes 4 + 2 + 10 = 16 characters.
					if (filepath.Length > maxpathlen) {
						filepath = filepath.Substring(0,4) + ".." + filepath.Substring(filepath.Length - (maxpathlen-6), (maxpathlen-6));
					}

                    lvwItem.SubItems.Add(filepath);

					lvApplicationsList.Items.Add(lvwItem);
				}
				// Selecting the first item happens with the handlers still detached, so the Edit
				// and Delete buttons keep whatever state they had.
				if (lvApplicationsList.Items.Count > 0) lvApplicationsList.Items[0].Selected = true;

				lvApplicationsList.SelectedIndexChanged += new System.EventHandler(this.lvApplicationsList_SelectedIndexChanged);
				lvApplicationsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvApplicationsList_ItemCheck);

				Application.DoEvents();
				// A separate table with the same columns holds only the Pal rows, so the combo's
				// indices count Pal apps only and do not line up with the Apps List rows.
				DataTable dtTemp = new DataTable("appcoll");
				foreach(DataColumn dc in dsMenuAppData.Tables["Application"].Columns)
				{
					dtTemp.Columns.Add(dc.ColumnName, dc.DataType);
				}
				Application.DoEvents();
				
				foreach(DataRow dr in dsMenuAppData.Tables["Application"].Select("PalApp = 'True'"))
				{
					// OverwriteChanges loads each row as unchanged data; no primary key is set on
					// dtTemp, so every matching row is appended.
					dtTemp.LoadDataRow(dr.ItemArray,LoadOption.OverwriteChanges);
				}

				Application.DoEvents();

				// Binding the data source can raise SelectedIndexChanged and so
				// ComBoApps_SelectedIndexChanged; the flag is still set, so any write that causes
				// is skipped.
				cmbPalApps.DataSource = dtTemp;
				cmbPalApps.DisplayMember = "Name";
				cmbPalApps.ValueMember = "CmndArgs";
				// Clearing the text leaves the transaction handlers below inactive, since each
				// checks cmbPalApps.Text before writing.
				cmbPalApps.Text = "";
				bInhibitUserEvents = false;
			}
		}

		#region Setings page

		/// <summary>
		/// Saves the whole application list back to its file without a schema, unless a rebuild is
		/// in progress.
		/// </summary>
		private void writeAppInfo()
		{
			if (bInhibitUserEvents) return;
			string localappFile = Program.MyCESettings.getsetting("ApplicationList");
			dsMenuAppData.WriteXml(localappFile, XmlWriteMode.IgnoreSchema);
		}

		#endregion

		#region Apps List page

		/// <summary>
		/// Opens the application dialog and, on OK, appends a new row built from its fields, saves
		/// the file and rebuilds both lists.
		/// </summary>
		private void BtnAdd_Click(object sender, System.EventArgs e)
		{
			frmApplicationInfo frmAppInfo = new frmApplicationInfo();
			DialogResult dr = frmAppInfo.ShowDialog();
			if (dr == DialogResult.OK)
			{
				DataRow drNew = dsMenuAppData.Tables["Application"].NewRow();
				drNew["Name"] = frmAppInfo.TBAppName.Text;
				drNew["DispImg"] = frmAppInfo.TBImage.Text;
				drNew["FileDir"] = frmAppInfo.TBEXE.Text;
				drNew["CmndArgs"] = frmAppInfo.TBArgs.Text;
				drNew["DefaultFile"] = frmAppInfo.DefFileName.Text;
                // Entries added here are never Pal apps, whatever the dialog shows; booleans are
                // stored as the strings "True" and "False".
                drNew["PalApp"] = false.ToString();
				if (frmAppInfo.chkEnableApplication.Checked)
					drNew["Display"] = true.ToString();
				else
					drNew["Display"] = false.ToString();

				if (frmAppInfo.ChkDontAsk.Checked)
					drNew["DontAsk"] = true.ToString();
				else
					drNew["DontAsk"] = false.ToString();

				dsMenuAppData.Tables["Application"].Rows.Add(drNew);
				writeAppInfo();
				displayApps();
			}
		}

		private void BtnEdit_Click(object sender, System.EventArgs e)
		{
			// Without a selection there is no row to edit; the selected item index is used
			// directly as the Application row index.
			if (lvApplicationsList.SelectedIndices.Count == 0) return;
			frmApplicationInfo frmAppInfo = new frmApplicationInfo();
			// Edit an entry
			DataRow tmp = dsMenuAppData.Tables["Application"].Rows[lvApplicationsList.SelectedIndices[0]];
			frmAppInfo.TBAppName.Text = tmp["Name"].ToString();
			frmAppInfo.TBImage.Text = tmp["DispImg"].ToString();
			frmAppInfo.TBEXE.Text = tmp["FileDir"].ToString();
			frmAppInfo.TBArgs.Text = tmp["CmndArgs"].ToString();
			frmAppInfo.DefFileName.Text = tmp["DefaultFile"].ToString();
			if (tmp["Display"].ToString() == "True")
				frmAppInfo.chkEnableApplication.Checked = true;
			else
				frmAppInfo.chkEnableApplication.Checked = false;

			if (tmp["DontAsk"].ToString() == "True")
				frmAppInfo.ChkDontAsk.Checked = true;
			else
				frmAppInfo.ChkDontAsk.Checked = false;

			// For Pal app rows the executable, argument and browse controls are disabled, so those
			// values stay as loaded.
			if (tmp["PalApp"].ToString() == "True")
			{
				frmAppInfo.TBArgs.Enabled = false;
				frmAppInfo.TBEXE.Enabled = false;
				frmAppInfo.BtnExe.Enabled = false;
				frmAppInfo.ChkPalApp.Checked = true;

			}
			else
				frmAppInfo.ChkPalApp.Checked = false;

			DialogResult dr = frmAppInfo.ShowDialog();
			if (dr == DialogResult.OK)
			{
				// drNew is the same row object as tmp, so the row is changed in place rather than
				// copied.
				DataRow drNew = tmp;
				drNew["Name"] = frmAppInfo.TBAppName.Text;
				drNew["DispImg"] = frmAppInfo.TBImage.Text;
				drNew["FileDir"] = frmAppInfo.TBEXE.Text;
				drNew["CmndArgs"] = frmAppInfo.TBArgs.Text;
				drNew["DefaultFile"] = frmAppInfo.DefFileName.Text;
				
				if (frmAppInfo.chkEnableApplication.Checked)
					drNew["Display"] = true.ToString();
				else
					drNew["Display"] = false.ToString();

				if (frmAppInfo.ChkDontAsk.Checked)
					drNew["DontAsk"] = true.ToString();
				else
					drNew["DontAsk"] = false.ToString();

				if (frmAppInfo.ChkPalApp.Checked)
					drNew["PalApp"] = true.ToString();
				else
					drNew["PalApp"] = false.ToString();
			
				// The edited row is written out and the lists rebuilt, which also refreshes the
				// shortened path and the Pal Apps combo.
				writeAppInfo();
				displayApps();
			}

		}

		private void BtnDelete_Click(object sender, System.EventArgs e)
		{
			if (lvApplicationsList.SelectedIndices.Count > 0)
			{
				object[] tmp = dsMenuAppData.Tables["Application"].Rows[lvApplicationsList.SelectedIndices[0]].ItemArray;
				// A row whose value at position 6 of its item array is "True" is refused with a
				// message before any confirmation is asked.
				if (tmp.GetValue(6).ToString() == "True")
				{
					MessageBox.Show("Pal applications cannot be deleted");
					return;
				}
			
				string message = string.Format("Are you sure to delete the application \"{0}\"?", dsMenuAppData.Tables["Application"].Rows[lvApplicationsList.SelectedIndices[0]].ItemArray.GetValue(0));
				// The question defaults to Yes; any answer other than Yes leaves the list
				// untouched.
				if (DialogResult.Yes != MessageBox.Show(message, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) return;

				// Removing by index relies on the list still matching the table order, which holds
				// because displayApps rebuilds both after every change.
				dsMenuAppData.Tables["Application"].Rows.RemoveAt(lvApplicationsList.SelectedIndices[0]);
				writeAppInfo();
				displayApps();
			}
		}
		#endregion

		#region Pal Apps List page

		/// <summary>
		/// Loads the chosen Pal app's settings and fields from Pal.xml; an index of -1 does
		/// nothing, and a missing file returns before any control is changed.
		/// </summary>
		void ComBoApps_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbPalApps.SelectedIndex != -1)
			{
				appdir = Program.PathOnly + "\\Pal.xml";
				dsAppsettingsData = new DataSet("AppData");
				if (File.Exists(appdir)) dsAppsettingsData.ReadXml(appdir);
				else return;

				// Transaction rows are indexed by the combo position, so Pal.xml must list its
				// transactions in the same order as the Pal rows of the application list.
				m_bIsLookUpApp = (dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["RefFile"].ToString().Trim() != "");

				chkDateStamp.Checked = (dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["DateStamp"].ToString()=="True");
				chkApplicationID.Checked = (dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["OutputTrans"].ToString()=="True");
				// Assigning these texts and check states fires their change handlers, which write
				// back the same values while cmbPalApps has text.
				cmbInfoDefaultSize.Text = dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["DefaulFontSize"].ToString();
				cmbDelimiter.Text = dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["Delimeter"].ToString();

				cmbInfoDefaultSize.Enabled = true;
				cmbDelimiter.Enabled = true;
				chkFldLoop.Enabled = !m_bIsLookUpApp;
				chkFldRequired.Enabled = true;
				chkFldOutput.Enabled = m_bIsLookUpApp;
				cmbFldType.Enabled = !m_bIsLookUpApp;
				chkApplicationID.Enabled = true;
				chkDateStamp.Enabled = true;

				lvPalAppFields.SelectedIndexChanged -= new System.EventHandler(this.lvPalAppFields_SelectedIndexChanged);
				lvPalAppFields.ItemCheck -= new System.Windows.Forms.ItemCheckEventHandler(this.lvPalAppFields_ItemCheck);

				// Clear removes columns as well as items, so one column is added back and sized to
				// the list width minus 22 pixels scaled for DPI, e.g. 44 at 192 DPI.
				lvPalAppFields.Clear();

				lvPalAppFields.Columns.Add(new ColumnHeader());
				lvPalAppFields.Columns[0].Width = lvPalAppFields.Width - (int)(22 * this.CurrentAutoScaleDimensions.Width / 96f);

				ListViewItem ti;
				// The combo value is the row's CmndArgs; quotes are doubled for the Select filter,
				// so O'Brien becomes 'O''Brien'.
				string transactionID = cmbPalApps.SelectedValue.ToString();
				AppSettingsRows = dsAppsettingsData.Tables["CollectField"].Select("Transaction = '" + transactionID.Replace("'", "''") + "'");
				foreach(DataRow row in AppSettingsRows)
				{
					// Sub-item layout used by every field handler: 1 UserTitle, 2 Type, 3
					// DefaultValue, 4 LoopField, 5 Output, 6 Required, 7 Persist; the item text is
					// Name.
					ti = new ListViewItem(row["Name"].ToString());
					if (row["Display"].ToString()=="True")
						ti.Checked = true;
					else ti.Checked = false;
					ti.SubItems.Add(row["UserTitle"].ToString());
					ti.SubItems.Add(row["Type"].ToString());
					ti.SubItems.Add(row["DefaultValue"].ToString());
					ti.SubItems.Add(row["LoopField"].ToString());
					ti.SubItems.Add(row["Output"].ToString());
					ti.SubItems.Add(row["Required"].ToString());
					ti.SubItems.Add(row["Persist"].ToString());

					lvPalAppFields.Items.Add(ti);
				}

				lvPalAppFields.SelectedIndexChanged += new System.EventHandler(this.lvPalAppFields_SelectedIndexChanged);
				lvPalAppFields.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvPalAppFields_ItemCheck);

				// Handlers are reattached first, so selecting the first field here fills the
				// editing controls through lvPalAppFields_SelectedIndexChanged.
				if (lvPalAppFields.Items.Count > 0) lvPalAppFields.Items[0].Selected = true;

				// For apps with a RefFile the whole field editor is disabled.
				panel1.Enabled = !m_bIsLookUpApp;
			}
		}

		#region Setings page

		void BtnImage_Click(object sender, System.EventArgs e)
		{
			// Windows Mobile uses a separate file dialog class; both branches store the file only
			// when it is non-empty and differs from the saved MenuImg.
			if (!DLHelperClasses.Platform.IsWindowsMobile) {
				OpenFileDialog opnFileDLG = new OpenFileDialog();
				opnFileDLG.Filter = "JPG Files|*.jpg|BMP Files|*.bmp|PNG Files|*.png";
				DialogResult dr = opnFileDLG.ShowDialog();
				if (dr == DialogResult.OK)
				{
					if (opnFileDLG.FileName != "" && opnFileDLG.FileName != Program.MyCESettings.getsetting("MenuImg"))
					{
						tbImage.Text = opnFileDLG.FileName;
						Program.MyCESettings.setsetting("MenuImg", tbImage.Text);

						// Settings are written to Pal.xml beside the program, the same file
						// ComBoApps_SelectedIndexChanged loads into dsAppsettingsData.
						Program.MyCESettings.writeSettings(Program.PathOnly + "\\Pal.xml");
					}
				}
			} else {
				MobilePractices.OpenFileDialogEx.OpenFileDialogEx opnFileDLG = new MobilePractices.OpenFileDialogEx.OpenFileDialogEx();
				opnFileDLG.Filter = "JPG Files|*.jpg|BMP Files|*.bmp|PNG Files|*.png";
				DialogResult dr = opnFileDLG.ShowDialog();
				if (dr == DialogResult.OK)
				{
					if (opnFileDLG.FileName != "" && opnFileDLG.FileName != Program.MyCESettings.getsetting("MenuImg"))
					{
						tbImage.Text = opnFileDLG.FileName;
						Program.MyCESettings.setsetting("MenuImg", tbImage.Text);
						Program.MyCESettings.writeSettings(Program.PathOnly + "\\Pal.xml");
					}
				}
			}
		}

		void TBMenuTtl_LostFocus(object sender, System.EventArgs e)
		{
			// Writing only when the text differs from the stored value avoids rewriting the file
			// each time the box loses focus.
			if (tbMenuTitle.Text != Program.MyCESettings.getsetting("MenuHead"))
			{
				Program.MyCESettings.setsetting("MenuHead", tbMenuTitle.Text);
				Program.MyCESettings.writeSettings(Program.PathOnly + "\\Pal.xml");
			}
		}

		void TBAdminPass_LostFocus(object sender, System.EventArgs e)
		{
			if (tbPassword.Text != Program.MyCESettings.getsetting("AdminPass"))
			{
				Program.MyCESettings.setsetting("AdminPass", tbPassword.Text);
				Program.MyCESettings.writeSettings(Program.PathOnly + "\\Pal.xml");
			}
		}

		/// <summary>
		/// Unlike the focus handlers, this writes all three values whether or not they changed.
		/// </summary>
		void BtnSave_Click(object sender, System.EventArgs e)
		{
			Program.MyCESettings.setsetting("MenuHead", tbMenuTitle.Text);
			Program.MyCESettings.setsetting("MenuImg", tbImage.Text);
			Program.MyCESettings.setsetting("AdminPass", tbPassword.Text);
			Program.MyCESettings.writeSettings(Program.PathOnly + "\\Pal.xml");
		}
		#endregion

		#region PalApp page

		/// <summary>
		/// Copies the selected field's sub-items into the editing controls; setting them raises
		/// their own change handlers.
		/// </summary>
		void lvPalAppFields_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];
				label2.Text = "Applications:";
				chkFldLoop.Checked = (lvPalAppFields.Items[index].SubItems[4].Text == "True");
				chkFldOutput.Enabled = m_bIsLookUpApp;
				chkFldOutput.Checked = (lvPalAppFields.Items[index].SubItems[5].Text == "True");
				tbFldPrompt.Text = lvPalAppFields.Items[index].SubItems[1].Text;
				cmbFldType.Text = lvPalAppFields.Items[index].SubItems[2].Text;
                // Required applies only to Text and Number fields; for other types it is cleared
                // and disabled.
                if (lvPalAppFields.Items[index].SubItems[2].Text == "Text" || lvPalAppFields.Items[index].SubItems[2].Text == "Number") {
                    chkFldRequired.Enabled = true;
                    chkFldRequired.Checked = (lvPalAppFields.Items[index].SubItems[6].Text == "True");
                } else {
                    chkFldRequired.Enabled = false;
                    chkFldRequired.Checked = false;
                }
				// Yes/No fields edit their default through the True/False combo, other types
				// through the text box; both occupy the same spot.
				if (cmbFldType.Text == "Yes/No")
				{
					tbFldDefault.Visible = false;
					tbFldDefault.Text = "";
					cmbFldDefault.Text = lvPalAppFields.Items[index].SubItems[3].Text;
					cmbFldDefault.Visible = true;
				}
				else
				{
					tbFldDefault.Visible = true;
					tbFldDefault.Text = lvPalAppFields.Items[index].SubItems[3].Text;
					cmbFldDefault.Text = "";
					cmbFldDefault.Visible = false;
				}
			}
		}

		
		/// <summary>
		/// Saves the field's Display flag when its check box changes; e.NewValue is used because
		/// Checked still holds the old state during ItemCheck.
		/// </summary>
		void lvPalAppFields_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (lvPalAppFields.Items.Count >= e.Index && e.Index >= 0)
			{
				// Selecting the item first makes the Output check box and the other controls refer
				// to the field being checked.
				lvPalAppFields.Items[e.Index].Selected = true;
				if (lvPalAppFields.SelectedIndices.Count > 0)
				{
					AppSettingsRows[e.Index]["Display"] = (e.NewValue == CheckState.Checked).ToString();
					if (!m_bIsLookUpApp)
					{
						// For non-lookup apps, checking a field also sets Output, whose handler
						// saves that value for the selected field.
						chkFldOutput.Checked = (e.NewValue == CheckState.Checked);
					}
					chkFldOutput.Enabled = !m_bIsLookUpApp;
					writeAppSettings();
				}
			}
		}

		/// <summary>
		/// Keeps at most one loop field: checking Loop sets LoopField on the selected field and
		/// clears it on every other field, then saves; unchecking writes nothing.
		/// </summary>
		void CBLoop_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];
                CheckBox cb;
				bool bChecked = ((CheckBox)sender).Checked;
				if (bChecked)
				{
					foreach (ListViewItem item in lvPalAppFields.Items)
					{
						if (index != item.Index) {
							lvPalAppFields.Items[item.Index].SubItems[4].Text = false.ToString();
							AppSettingsRows[item.Index]["LoopField"] = false.ToString();
						} else {
                            cb = (CheckBox)sender;
							lvPalAppFields.Items[item.Index].SubItems[4].Text = cb.Checked.ToString();
							AppSettingsRows[item.Index]["LoopField"] = cb.Checked.ToString();
						}
					}

					writeAppSettings();
				}
			}
		}
		/// <summary>
		/// Stores the Required state on the selected field in both the list and its data row, then
		/// saves.
		/// </summary>
		void CBReq_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];
				CheckBox cb = (CheckBox)sender;
				lvPalAppFields.Items[index].SubItems[6].Text = cb.Checked.ToString();
				AppSettingsRows[index]["Required"] = cb.Checked.ToString();
				writeAppSettings();
			}
		}
		/// <summary>
		/// Stores the Output state on the selected field in both the list and its data row, then
		/// saves.
		/// </summary>
		void chkFldOutput_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];
				CheckBox cb = (CheckBox)sender;
				lvPalAppFields.Items[index].SubItems[5].Text = cb.Checked.ToString();
				AppSettingsRows[index]["Output"] = cb.Checked.ToString();
				writeAppSettings();
			}
		}

		/// <summary>
		/// Saves the prompt as UserTitle only when it differs from the stored value.
		/// </summary>
		void TBDisplay_LostFocus(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];
				if (tbFldPrompt.Text != AppSettingsRows[index]["UserTitle"].ToString())
				{
					lvPalAppFields.Items[index].SubItems[1].Text = tbFldPrompt.Text;
					AppSettingsRows[index]["UserTitle"] = tbFldPrompt.Text;
					writeAppSettings();
				}
			}
		}

		/// <summary>
		/// Switches the default editor to match the type, then stores the type if it changed.
		/// </summary>
		void cmbFldType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];

				if (cmbFldType.Text == "Yes/No")
				{
					tbFldDefault.Visible = false;
					cmbFldDefault.Text = lvPalAppFields.Items[index].SubItems[3].Text;
					cmbFldDefault.Visible = true;
				}
				else
				{
					tbFldDefault.Visible = true;
					cmbFldDefault.Text = "";
					tbFldDefault.Text = lvPalAppFields.Items[index].SubItems[3].Text;
					cmbFldDefault.Visible = false;
					// When the typed value is MSQI the default label reads "Max:", otherwise
					// "Default:".
					if (cmbFldType.Text == "MSQI")
					{
						label5.Text = "Max:";
					}
					else
					{
						label5.Text = "Default:";
					}
				}
    
                if (cmbFldType.Text == "Text" || cmbFldType.Text == "Number") {
                    chkFldRequired.Enabled = true;
                } else {
                    // Unchecking Required here raises CBReq_CheckStateChanged, which also clears
                    // the Required column of the row and saves.
                    chkFldRequired.Enabled = false;
                    chkFldRequired.Checked = false;
                    lvPalAppFields.Items[index].SubItems[6].Text = false.ToString();
                }

				// The type is written to the row and the file only when it differs from the stored
				// value.
				if (cmbFldType.Text != AppSettingsRows[index]["Type"].ToString())
				{
					lvPalAppFields.Items[index].SubItems[2].Text = cmbFldType.Text;
					AppSettingsRows[index]["Type"] = cmbFldType.Text;
					writeAppSettings();
				}
			}
		}

		/// <summary>
		/// Saves the text-box default only when it differs from the stored DefaultValue.
		/// </summary>
		void TBDValue_LostFocus(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];
				if (tbFldDefault.Text != AppSettingsRows[index]["DefaultValue"].ToString())
				{
					lvPalAppFields.Items[index].SubItems[3].Text = tbFldDefault.Text;
					AppSettingsRows[index]["DefaultValue"] = tbFldDefault.Text;
					writeAppSettings();
				}
			}
		}

		/// <summary>
		/// Saves the Yes/No default chosen in the combo only when it differs from the stored
		/// DefaultValue.
		/// </summary>
		void cmbFldDefault_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];
				if (cmbFldDefault.Text != AppSettingsRows[index]["DefaultValue"].ToString())
				{
					lvPalAppFields.Items[index].SubItems[3].Text = cmbFldDefault.Text;
					AppSettingsRows[index]["DefaultValue"] = cmbFldDefault.Text;
					writeAppSettings();
				}
			}

		}

		/// <summary>
		/// Saves all of dsAppsettingsData to appdir without a schema, unless a rebuild is in
		/// progress.
		/// </summary>
		void writeAppSettings()
		{
			if (bInhibitUserEvents) return;

			dsAppsettingsData.WriteXml(appdir, XmlWriteMode.IgnoreSchema);
		}

		/// <summary>
		/// Turns the Pal app picker and its option tabs on or off together.
		/// </summary>
		private void EnablePalAppsPage(bool val)
		{
			label2.Enabled = val;
			cmbPalApps.Enabled = val;
			tabControl2.Enabled = val;
		}
		#endregion
		#endregion
		
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// On entering the Pal Apps tab, files in the OutgoingDirectory folder block editing
			// unless the user agrees to delete them all.
			if (tabControl1.SelectedIndex == tabControl1.TabPages.IndexOf(tabPagePalApps))
			{
                string outputDirectory = Program.MyCESettings.getsetting("OutgoingDirectory");
                string[] outFiles;
                bool allowPalChange = true;
                if (Directory.Exists(outputDirectory)) {
                    outFiles = Directory.GetFiles(outputDirectory);

                    if (outFiles.GetLength(0) > 0)
                    {
                        string message = "Some data has been found in the Output Data folder. To prevent data loss the Pal application's configuration has been disabled. \r\n" +
                            "Do you want to DELETE any data present in the Output folder to proceed with a new Pal application's configuration?";

                        // The warning defaults to No; answering No keeps the page disabled.
                        if (DialogResult.Yes == MessageBox.Show(message, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                        {
                            string errFiles = "";
                            // Each file is deleted separately; the names of any that fail are
                            // gathered and reported together, and any failure keeps the page
                            // disabled.
                            foreach (string file in outFiles)
                            {
                                try
                                {
                                    File.Delete(file);
                                }
                                catch
                                {
                                    errFiles += file + "\r\n";
                                }
                            }
                            if (errFiles != "")
                            {
                                allowPalChange = false;
                                MessageBox.Show("The file:\r\n" + errFiles + "can't be delete automatically. Please remove it manually before changing the application configuration.");
                            }
                        }
                        else
                        {
                            allowPalChange = false;
                        }
                    }
                }

				if (allowPalChange)
				{
					EnablePalAppsPage(true);
					if (cmbPalApps.Items.Count > 0)
					{
						// Setting -1 before 0 forces a change event even when the first app was
						// already selected, so Pal.xml is reloaded on every visit.
						cmbPalApps.SelectedIndex = -1;
						cmbPalApps.SelectedIndex = 0;
					}
				}
				else
				{
					EnablePalAppsPage(false);
				}
			}

			// Returning to the Apps List tab refreshes the Delete button from the selected row's
			// value at position 6.
			if (tabControl1.SelectedIndex == tabControl1.TabPages.IndexOf(tabPageAppsList) && lvApplicationsList.SelectedIndices.Count > 0)
			{
				object[] tmp = dsMenuAppData.Tables["Application"].Rows[lvApplicationsList.SelectedIndices[0]].ItemArray;
				if (tmp.GetValue(6).ToString() == "True")
				{
					BtnDelete.Enabled = false;
				}
				else
				{
					BtnDelete.Enabled = true;
				}
			}
		}

		private void checkBox1_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (lvPalAppFields.SelectedIndices.Count > 0)
			{
				int index = lvPalAppFields.SelectedIndices[0];
				CheckBox cb = (CheckBox)sender;
				lvPalAppFields.Items[index].SubItems[5].Text = cb.Checked.ToString();
				AppSettingsRows[index]["Output"] = cb.Checked.ToString();
				writeAppSettings();
			}
		}

		private void CBDateStamp_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Empty combo text means no Pal app is chosen, so there is no Transaction row to
			// update; the row is found by combo position.
			if (cmbPalApps.Text != "")
			{
				if (((CheckBox)sender).Checked)
				{
					dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["DateStamp"] = "True";
				}
				else
				{
					dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["DateStamp"] = "False";
				}
				writeAppSettings();
			}
		}

		/// <summary>
		/// Stores the chosen delimiter text in the Transaction row's Delimeter column and saves.
		/// </summary>
		private void CBDelim_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbPalApps.Text != "")
			{
				dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["Delimeter"] = cmbDelimiter.Text;
				writeAppSettings();
			}
		}

		/// <summary>
		/// Stores the chosen font size in the Transaction row's DefaulFontSize column and saves.
		/// </summary>
		private void cmbInfoDefaultSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbPalApps.Text != "")
			{
				dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["DefaulFontSize"] = cmbInfoDefaultSize.Text;
				writeAppSettings();
			}
		}

		/// <summary>
		/// Stores the check state as "True" or "False" in the Transaction row's OutputTrans column
		/// and saves.
		/// </summary>
		private void chkApplicationID_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (cmbPalApps.Text != "")
			{
				if (((CheckBox)sender).Checked)
				{
					dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["OutputTrans"] = "True";
				}
				else
				{
					dsAppsettingsData.Tables["Transaction"].Rows[cmbPalApps.SelectedIndex]["OutputTrans"] = "False";
				}
				writeAppSettings();
			}
		}

		/// <summary>
		/// Enables Edit whenever an item is selected, and enables Delete only when the row's value
		/// at position 6 is not "True".
		/// </summary>
		private void lvApplicationsList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvApplicationsList.SelectedIndices.Count > 0)
			{
				int index = lvApplicationsList.SelectedIndices[0];

				BtnEdit.Enabled = true;
				object[] tmp = dsMenuAppData.Tables["Application"].Rows[index].ItemArray;
				if (tmp.GetValue(6).ToString() == "True")
				{
					BtnDelete.Enabled = false;
				}
				else
				{
					BtnDelete.Enabled = true;
				}
			}
			else
			{
				BtnEdit.Enabled = false;
				BtnDelete.Enabled = false;
			}
		}

		/// <summary>
		/// Saves the Display flag of the checked application; selecting the item first also updates
		/// the Edit and Delete buttons.
		/// </summary>
		private void lvApplicationsList_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (lvApplicationsList.Items.Count >= e.Index && e.Index >= 0)
			{
				lvApplicationsList.Items[e.Index].Selected = true;
				if (lvApplicationsList.SelectedIndices.Count > 0)
				{
					// A boolean is stored here rather than a string; displayApps reads it back
					// through a lower-case comparison.
					dsMenuAppData.Tables["Application"].Rows[lvApplicationsList.SelectedIndices[0]]["Display"] = (e.NewValue == CheckState.Checked);
					writeAppInfo();
				}
			}
		}

	}
}
