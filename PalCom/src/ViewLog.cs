/*
 * Shows the Pal.log file from PalCom.LogLocation in a print preview. Load reads the whole file
 * into memory and hands printLog to the preview dialog, whose PrintPage handler draws the text
 * page by page. The form closes itself as soon as the dialog is dismissed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;


namespace PalCom
{
    public class ViewLog : Form
    {
        private PrintPreviewDialog ViewLogDlg;
        private System.Drawing.Printing.PrintDocument printLog;


        /// <summary>
        /// documentContents keeps the full log text, while stringToPrint is the part not yet drawn.
        /// The PrintPage handler cuts stringToPrint down each page and resets it after the last, so
        /// a later print or preview starts again from the beginning.
        /// </summary>
        private string documentContents;
        private string stringToPrint;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewLog));
            this.ViewLogDlg = new System.Windows.Forms.PrintPreviewDialog();
            this.printLog = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            // 
            // ViewLogDlg
            // 
            this.ViewLogDlg.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.ViewLogDlg.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.ViewLogDlg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ViewLogDlg.ClientSize = new System.Drawing.Size(400, 300);
            this.ViewLogDlg.Enabled = true;
            this.ViewLogDlg.Icon = ((System.Drawing.Icon)(resources.GetObject("ViewLogDlg.Icon")));
            this.ViewLogDlg.Name = "ViewLogDlg";
            this.ViewLogDlg.Visible = false;
            // 
            // printLog
            // 
            this.printLog.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // ViewLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 441);
            this.Name = "ViewLog";
            this.Text = "ViewLog";
            this.Load += new System.EventHandler(this.ViewLog_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public ViewLog()
        {

            InitializeComponent();
        }

        


        #region read and print the log file
        private void ViewLog_Load(object sender, EventArgs e)
        {
            ReadDocument();

            ViewLogDlg.Document = printLog;
            ViewLogDlg.PrintPreviewControl.Zoom = 1;
            ViewLogDlg.PrintPreviewControl.StartPage = 99;
            ViewLogDlg.Width = 640;
            ViewLogDlg.PrintPreviewControl.AutoZoom = false;
            // ShowDialog blocks until the preview is closed; the dialog is then disposed and this
            // form closed, so the form does not stay open after the preview.
            ViewLogDlg.ShowDialog();
            ViewLogDlg.Dispose();
            Close();
        }

        void ReadDocument()
        {
            string sFile = PalCom.LogLocation + "\\Pal.log";
            printLog.DocumentName = sFile;
            // FileMode.Open throws if Pal.log does not exist, and nothing in Load catches it.
            using (FileStream stream = new FileStream(sFile, FileMode.Open))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    documentContents = reader.ReadToEnd();
                }
            }

            stringToPrint = documentContents;

        }

        /// <summary>
        /// An empty log measures 0 characters and leaves HasMorePages false, so the preview shows a
        /// single blank page.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            int charactersOnPage = 0;
            int linesPerPage = 0;

            // Sets the value of charactersOnPage to the number of characters
            // of stringToPrint that will fit within the bounds of the page.
            e.Graphics.MeasureString(stringToPrint, this.Font,
                e.MarginBounds.Size, StringFormat.GenericTypographic,
                out charactersOnPage, out linesPerPage);

            // Draws the string within the bounds of the page
            e.Graphics.DrawString(stringToPrint, this.Font, Brushes.Black,
                e.MarginBounds, StringFormat.GenericTypographic);

            // Remove the portion of the string that has been printed.
            stringToPrint = stringToPrint.Substring(charactersOnPage);

            // Check to see if more pages are to be printed.
            e.HasMorePages = (stringToPrint.Length > 0);

            // If there are no more pages, reset the string to be printed to the 
            // original document contents.
            if (!e.HasMorePages)
                stringToPrint = documentContents;
        }


        #endregion

        private void BtnDone_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // Deletes Pal.log under PalCom.exePath\Logs, a different base path from the
            // PalCom.LogLocation that ReadDocument reads, then logs a disconnect entry.
            if (File.Exists(PalCom.exePath + "\\Logs\\Pal.log"))
            {
                File.Delete(PalCom.exePath + "\\Logs\\Pal.log");
                PalCom.LogActivity(true, "disconnect", "", "");
            }

        }
    }
}
