using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TorleRo.pstReport
{
    /// <summary>
    /// 工程报告: the project's PSS files and its common details (the CPstJobInfo fields the project
    /// report prints or hands to every pile), written into one Word document on the template
    /// Report\Template00.docx in the portrait model.
    /// </summary>
    public class FENROZOFrmProjectReport : System.Windows.Forms.Form
    {
        // CPstJobInfo fields edited here, in the dialog's order; each has a label and a box named after it
        private static readonly string[] JobFields = { "PrjName", "PrjAddress", "Attorney", "Company", "Projector", "Builder", "Construction", "Supervisor", "Person" };

        /// <summary>
        /// Filled by InitializeComponent with one box per JobFields entry, in the same order.
        /// ExportProjectReport reads each box through its Tag.
        /// </summary>
        private List<TextBox> _jobBoxes = new List<TextBox>();

        private System.Windows.Forms.Label lblFiles;
        private System.Windows.Forms.ListBox lstFiles;
        private System.Windows.Forms.Button btnAddFiles;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog ofdFiles;
        private System.Windows.Forms.SaveFileDialog sfdDoc;
        private System.ComponentModel.IContainer components = null;

        public FENROZOFrmProjectReport()
        {
            InitializeComponent();
            ofdFiles.Filter = TorleRo.Properties.Resources.GarneNix_PssFile;
            sfdDoc.Filter = TorleRo.Properties.Resources.Fenrozo_DocxFilter;
        }

        /// <summary>
        /// The project report of the files into docFileName, the first file's controller serving
        /// the report's locked settings.
        /// </summary>
        internal bool ExportProjectReport(string[] dataFileNames, string docFileName)
        {
            CPstJobInfo jobInfo = new CPstJobInfo();
            foreach (TextBox txt in _jobBoxes)
            {
                // Tag holds the field name, so every JobFields entry must be a public instance
                // string field of CPstJobInfo. Otherwise GetField gives null and this line throws.
                typeof(CPstJobInfo).GetField((string)txt.Tag).SetValue(jobInfo, txt.Text);
            }
            // Needs at least one file. btnOK_Click never calls this with an empty list.
            CPSTReport report = new CPSTReport(FENROZOFrmPrint.ReadLayout(), new CPSTController(dataFileNames[0]));
            return report.ExportWordMode8(0, jobInfo, dataFileNames, docFileName);
        }

        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            if (ofdFiles.ShowDialog() != DialogResult.OK) return;
            foreach (string fileName in ofdFiles.FileNames)
            {
                // Items compares the paths as strings, so a file picked again is kept once, but
                // the same path in other letter case is added a second time.
                if (!lstFiles.Items.Contains(fileName))
                {
                    lstFiles.Items.Add(fileName);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstFiles.Items.Count == 0)
            {
                MessageBox.Show(TorleRo.Properties.Resources.Fenrozo_String_FileError, TorleRo.Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (sfdDoc.ShowDialog() != DialogResult.OK) return;
            // The dialog closes only when the export succeeds. On false it stays open with the
            // list and the fields kept.
            if (ExportProjectReport(lstFiles.Items.Cast<string>().ToArray(), sfdDoc.FileName))
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// The job rows are added below the fixed controls, each row 27 pixels lower, so row i=8
        /// starts at y 376.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FENROZOFrmProjectReport));
            this.lblFiles = new System.Windows.Forms.Label();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ofdFiles = new System.Windows.Forms.OpenFileDialog();
            this.sfdDoc = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            resources.ApplyResources(this.lblFiles, "lblFiles");
            this.lblFiles.Name = "lblFiles";
            resources.ApplyResources(this.lstFiles, "lstFiles");
            this.lstFiles.Name = "lstFiles";
            resources.ApplyResources(this.btnAddFiles, "btnAddFiles");
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.ofdFiles.Multiselect = true;
            // 
            // FENROZOFrmProjectReport
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblFiles);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnAddFiles);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            // 工程信息：每个字段一行，标签在左，输入框在右
            for (int i = 0; i < JobFields.Length; i++)
            {
                Label lbl = new Label();
                lbl.Name = "lbl" + JobFields[i];
                lbl.SetBounds(12, 160 + i * 27, 90, 21);
                lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                resources.ApplyResources(lbl, lbl.Name);
                TextBox txt = new TextBox();
                txt.Name = "txt" + JobFields[i];
                txt.Tag = JobFields[i];
                txt.SetBounds(108, 160 + i * 27, 344, 21);
                this.Controls.Add(lbl);
                this.Controls.Add(txt);
                _jobBoxes.Add(txt);
            }
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FENROZOFrmProjectReport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
