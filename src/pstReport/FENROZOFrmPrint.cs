using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TorleRo.pstReport
{
    /// <summary>
    /// 报表设置: edits the report layout (title, header, footer, page number, the parts printed,
    /// sections per page, table-head template) kept in LayoutFileName beside the program, and runs
    /// the print, preview and export jobs of the main window on it for the controller given.
    /// </summary>
    public class FENROZOFrmPrint : System.Windows.Forms.Form
    {
        private const string LayoutFileName = "ReportLayout.dat";

        private CPSTController _ctrl;
        private CReportLayoutArgs _layoutArgs;

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.CheckBox chkHeader;
        private System.Windows.Forms.TextBox txtHeader;
        private System.Windows.Forms.CheckBox chkFooter;
        private System.Windows.Forms.TextBox txtFooter;
        private System.Windows.Forms.CheckBox chkPageNum;
        private System.Windows.Forms.CheckBox chkSummary;
        private System.Windows.Forms.CheckBox chkWaveList;
        private System.Windows.Forms.CheckBox chkDataTable;
        private System.Windows.Forms.CheckBox chkGreyScale;
        private System.Windows.Forms.Label lblWavePerPage;
        private System.Windows.Forms.ComboBox cmbWavePerPage;
        private System.Windows.Forms.Label lblTableHead;
        private System.Windows.Forms.ComboBox cmbTableHead;
        private System.Windows.Forms.Button btnNewHead;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.SaveFileDialog sfdWord;
        private System.Windows.Forms.SaveFileDialog sfdPic;
        private System.Windows.Forms.SaveFileDialog sfdExcel;
        private System.ComponentModel.IContainer components = null;

        public FENROZOFrmPrint(ref object ctrl)
        {
            InitializeComponent();
            _ctrl = (CPSTController)ctrl;
            _layoutArgs = ReadLayout();
            sfdWord.Filter = TorleRo.Properties.Resources.Fenrozo_DocxFilter;
            txtTitle.Text = _layoutArgs.Title.Text;
            chkHeader.Checked = _layoutArgs.Header.Show;
            txtHeader.Text = _layoutArgs.Header.Text;
            chkFooter.Checked = _layoutArgs.Footer.Show;
            txtFooter.Text = _layoutArgs.Footer.Text;
            chkPageNum.Checked = _layoutArgs.PageNum.Show;
            chkSummary.Checked = _layoutArgs.dataSummary.show;
            chkWaveList.Checked = _layoutArgs.dataWaveList.show;
            chkDataTable.Checked = _layoutArgs.dataTable.show;
            chkGreyScale.Checked = _layoutArgs.dataGreyScale.show;
            cmbWavePerPage.SelectedIndex = Math.Min(_layoutArgs.WavePerPageIndex, cmbWavePerPage.Items.Count - 1);
            loadTableHeads();
        }

        /// <summary>
        /// The saved layout, or else the default one: A4, the four parts printed, three sections a
        /// page, one table-head template (project, pile, size, length, test date, device, standard,
        /// tester, overall velocity and amplitude).
        /// </summary>
        internal static CReportLayoutArgs ReadLayout()
        {
            CReportLayoutArgs layoutArgs;
            if (CPSTReport.ReadReportLayout(out layoutArgs, LayoutFileName) && layoutArgs != null)
            {
                return layoutArgs;
            }
            // mm: A4, margins left 25, right 20, top 25, bottom 20; title 20 px, body 12 px, 4 head rows
            layoutArgs = new CPSTReport((int)EA4Paper.Width, (int)EA4Paper.Height, 25, 20, 25, 20, 20, 12, 4).LayoutArgs;
            layoutArgs.Title = new SReportTitle() { Text = TorleRo.Properties.Resources.CPSTReport_ReportTitle_1, Size = 20 };
            layoutArgs.Header = new SReportHeaderBottom(false);
            layoutArgs.Footer = new SReportHeaderBottom(false);
            layoutArgs.PageNum = new SReportPageNum(ETextAlign.Center, 0, true);
            layoutArgs.WavePerPageIndex = 2;
            SReportTableHead head = new SReportTableHead(TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_3, null, 0);
            head.headItem.Add(new List<string> { TorleRo.Properties.Resources.Fenrozo_TblHead_ProName, TorleRo.Properties.Resources.Fenrozo_TblHead_No });
            head.headItem.Add(new List<string> { TorleRo.Properties.Resources.Fenrozo_TblHead_Diam, TorleRo.Properties.Resources.Fenrozo_TblHead_PL, TorleRo.Properties.Resources.Fenrozo_TblHead_TestDate });
            head.headItem.Add(new List<string> { TorleRo.Properties.Resources.Fenrozo_TblHead_Device, TorleRo.Properties.Resources.Fenrozo_TblHead_Code, TorleRo.Properties.Resources.Fenrozo_TblHead_Tester });
            head.headItem.Add(new List<string> { TorleRo.Properties.Resources.Fenrozo_TblHead_AllV, TorleRo.Properties.Resources.Fenrozo_TblHead_AllA });
            head.headItemVal = head.headItem.Select(row => row.Select(item => "0").ToList()).ToList();
            layoutArgs.tableHead = new List<SReportTableHead> { head };
            layoutArgs.dataWaveList = new CPSTWaveList() { show = true };
            layoutArgs.unitformat = new CPSTUnitFormat();
            layoutArgs.dataTable = new CPSTDataTable() { show = true, showStatistic = true, showA = true, showV = true, showF = true, showPSD = true, showT = true };
            layoutArgs.dataSummary = new CPSTSummaryTable() { show = true, showVH = true, showAH = true, showPSDH = true, showFH = true, showDefect = true, TblFontSize = 9 };
            layoutArgs.dataGreyScale = new CPstGreyScale() { show = true };
            layoutArgs.sectMap = new CPSTSectionMap() { show = true };
            layoutArgs.option = new CPSTOption();
            return layoutArgs;
        }

        /// <summary>
        /// print: the print dialog, then the printer; else the preview.
        /// </summary>
        public void PrintFunc(bool print)
        {
            createReport().Output(print);
        }

        public void ExportWordMode1()
        {
            if (sfdWord.ShowDialog() != DialogResult.OK) return;
            createReport().ExportWordMode1(true, sfdWord.FileName, 0);
        }

        /// <summary>
        /// One picture a page, named after the file chosen: bitmaps, or metafiles for the second
        /// filter.
        /// </summary>
        public void ExportPicMode()
        {
            if (sfdPic.ShowDialog() != DialogResult.OK) return;
            string fileName = Path.Combine(Path.GetDirectoryName(sfdPic.FileName), Path.GetFileNameWithoutExtension(sfdPic.FileName));
            if (sfdPic.FilterIndex == 2)
            {
                createReport().ExportPicModel2(fileName);
            }
            else
            {
                createReport().ExportPicMode1(fileName);
            }
        }

        public void ExportExcelMode1()
        {
            if (sfdExcel.ShowDialog() != DialogResult.OK) return;
            createReport().ExportExcelMode1(true, sfdExcel.FileName);
        }

        public bool ExportWordDefaultMode(string[] dataFileNames, string docFileName)
        {
            return createReport().ExportWordMode(true, dataFileNames, docFileName);
        }

        public bool ExportWordMode3(string[] dataFileNames, string docFileName)
        {
            return createReport().ExportWordMode3(true, dataFileNames, docFileName);
        }

        public bool ExportWordMode6(string[] dataFileNames, string docFileName)
        {
            return createReport().ExportWordMode6(true, dataFileNames, docFileName);
        }

        public bool ExportWordMode61(string[] dataFileNames, string docFileName)
        {
            return createReport().ExportWordMode61(true, dataFileNames, docFileName);
        }

        public bool ExportWordMode7(string[] dataFileNames, string docFileName)
        {
            return createReport().ExportWordMode7(true, dataFileNames, docFileName);
        }

        public bool ExportWordMode8(string[] dataFileNames, string docFileName)
        {
            return createReport().ExportWordMode8(true, dataFileNames, docFileName);
        }

        /// <summary>
        /// The report on the layout as the dialog shows it, its table head filled from the
        /// controller's file.
        /// </summary>
        internal CPSTReport createReport()
        {
            _layoutArgs.Title.Text = txtTitle.Text;
            _layoutArgs.Header.Show = chkHeader.Checked;
            _layoutArgs.Header.Text = txtHeader.Text;
            _layoutArgs.Footer.Show = chkFooter.Checked;
            _layoutArgs.Footer.Text = txtFooter.Text;
            _layoutArgs.PageNum.Show = chkPageNum.Checked;
            _layoutArgs.dataSummary.show = chkSummary.Checked;
            _layoutArgs.dataWaveList.show = chkWaveList.Checked;
            _layoutArgs.dataTable.show = chkDataTable.Checked;
            _layoutArgs.dataGreyScale.show = chkGreyScale.Checked;
            _layoutArgs.WavePerPageIndex = cmbWavePerPage.SelectedIndex;
            _layoutArgs.tabIdx = cmbTableHead.SelectedIndex;
            CPSTReport report = new CPSTReport(_layoutArgs, _ctrl);
            report.SetTableHeadVal();
            return report;
        }

        private void loadTableHeads()
        {
            cmbTableHead.Items.Clear();
            foreach (SReportTableHead head in _layoutArgs.tableHead)
            {
                cmbTableHead.Items.Add(head.tableName);
            }
            cmbTableHead.SelectedIndex = Math.Min(_layoutArgs.tabIdx, cmbTableHead.Items.Count - 1);
        }

        // 新建表头模板：复制当前模板，另起名称
        private void btnNewHead_Click(object sender, EventArgs e)
        {
            FENROZOFrmReportInput frmInput = new FENROZOFrmReportInput(btnNewHead.Text, lblTableHead.Text, "");
            if (frmInput.ShowDialog() != DialogResult.OK) return;
            SReportTableHead cur = _layoutArgs.tableHead[cmbTableHead.SelectedIndex];
            SReportTableHead head = new SReportTableHead(frmInput.input1, null, 0);
            head.headItem = cur.headItem.Select(row => new List<string>(row)).ToList();
            head.headItemVal = cur.headItemVal.Select(row => new List<string>(row)).ToList();
            _layoutArgs.tableHead.Add(head);
            _layoutArgs.tabIdx = _layoutArgs.tableHead.Count - 1;
            loadTableHeads();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            PrintFunc(false);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintFunc(true);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            createReport();
            if (CPSTReport.SaveReportLayout(_layoutArgs, LayoutFileName))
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FENROZOFrmPrint));
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.chkHeader = new System.Windows.Forms.CheckBox();
            this.txtHeader = new System.Windows.Forms.TextBox();
            this.chkFooter = new System.Windows.Forms.CheckBox();
            this.txtFooter = new System.Windows.Forms.TextBox();
            this.chkPageNum = new System.Windows.Forms.CheckBox();
            this.chkSummary = new System.Windows.Forms.CheckBox();
            this.chkWaveList = new System.Windows.Forms.CheckBox();
            this.chkDataTable = new System.Windows.Forms.CheckBox();
            this.chkGreyScale = new System.Windows.Forms.CheckBox();
            this.lblWavePerPage = new System.Windows.Forms.Label();
            this.cmbWavePerPage = new System.Windows.Forms.ComboBox();
            this.lblTableHead = new System.Windows.Forms.Label();
            this.cmbTableHead = new System.Windows.Forms.ComboBox();
            this.btnNewHead = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.sfdWord = new System.Windows.Forms.SaveFileDialog();
            this.sfdPic = new System.Windows.Forms.SaveFileDialog();
            this.sfdExcel = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            resources.ApplyResources(this.txtTitle, "txtTitle");
            this.txtTitle.Name = "txtTitle";
            resources.ApplyResources(this.chkHeader, "chkHeader");
            this.chkHeader.Name = "chkHeader";
            resources.ApplyResources(this.txtHeader, "txtHeader");
            this.txtHeader.Name = "txtHeader";
            resources.ApplyResources(this.chkFooter, "chkFooter");
            this.chkFooter.Name = "chkFooter";
            resources.ApplyResources(this.txtFooter, "txtFooter");
            this.txtFooter.Name = "txtFooter";
            resources.ApplyResources(this.chkPageNum, "chkPageNum");
            this.chkPageNum.Name = "chkPageNum";
            resources.ApplyResources(this.chkSummary, "chkSummary");
            this.chkSummary.Name = "chkSummary";
            resources.ApplyResources(this.chkWaveList, "chkWaveList");
            this.chkWaveList.Name = "chkWaveList";
            resources.ApplyResources(this.chkDataTable, "chkDataTable");
            this.chkDataTable.Name = "chkDataTable";
            resources.ApplyResources(this.chkGreyScale, "chkGreyScale");
            this.chkGreyScale.Name = "chkGreyScale";
            resources.ApplyResources(this.lblWavePerPage, "lblWavePerPage");
            this.lblWavePerPage.Name = "lblWavePerPage";
            resources.ApplyResources(this.cmbWavePerPage, "cmbWavePerPage");
            this.cmbWavePerPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWavePerPage.Items.AddRange(new object[] { "1", "2", "3", "6" });
            this.cmbWavePerPage.Name = "cmbWavePerPage";
            resources.ApplyResources(this.lblTableHead, "lblTableHead");
            this.lblTableHead.Name = "lblTableHead";
            resources.ApplyResources(this.cmbTableHead, "cmbTableHead");
            this.cmbTableHead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTableHead.Name = "cmbTableHead";
            resources.ApplyResources(this.btnNewHead, "btnNewHead");
            this.btnNewHead.Name = "btnNewHead";
            this.btnNewHead.Click += new System.EventHandler(this.btnNewHead_Click);
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            resources.ApplyResources(this.sfdPic, "sfdPic");
            resources.ApplyResources(this.sfdExcel, "sfdExcel");
            // 
            // FENROZOFrmPrint
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.chkHeader);
            this.Controls.Add(this.txtHeader);
            this.Controls.Add(this.chkFooter);
            this.Controls.Add(this.txtFooter);
            this.Controls.Add(this.chkPageNum);
            this.Controls.Add(this.chkSummary);
            this.Controls.Add(this.chkWaveList);
            this.Controls.Add(this.chkDataTable);
            this.Controls.Add(this.chkGreyScale);
            this.Controls.Add(this.lblWavePerPage);
            this.Controls.Add(this.cmbWavePerPage);
            this.Controls.Add(this.lblTableHead);
            this.Controls.Add(this.cmbTableHead);
            this.Controls.Add(this.btnNewHead);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FENROZOFrmPrint";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
