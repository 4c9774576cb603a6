/*
 * A WinForms main window that lists pile test files (.pst and .pss) from a project folder, loads
 * the chosen one into a controller, and saves analysed results. The constructor sets up language,
 * list sorters and a background worker for save status, loads the start file, and fills the
 * project dropdown from _openFileList. Choosing a dropdown entry rebuilds the file list through
 * loadPileFiles, and choosing a list item calls LoadFile and then initialises the wave views with
 * the controller, or with null when nothing loaded. The shared _isLoadPileFiles flag makes the
 * selection handlers return early while the list is being rebuilt or a file is being loaded.
 * Saving writes a .PSS beside the current file, passes the result flag to the worker, reloads the
 * list and reselects the saved file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TorleRo.pstWave;

namespace TorleRo
{
    public partial class GarneNix : Form
    {
        /// <summary>
        /// Controller for the open file; a null controller or a null PstData means no file is open,
        /// and both tsmFile_DropDownOpening and lvPileList_SelectedIndexChanged test for exactly
        /// that pair.
        /// </summary>
        public CPSTController Ctrller;
        private ListViewItem _curPileFile = null;
        private int _showCnt = 0;
        /// <summary>
        /// Guard flag set while the pile list is rebuilt or a file is loaded, so that
        /// cmbPrjList_SelectedIndexChanged and lvPileList_SelectedIndexChanged return at once
        /// instead of running again; every exit path that sets it must clear it.
        /// </summary>
        private bool _isLoadPileFiles = false;
        /// <summary>
        /// Paths backing the cmbPrjList entries index for index; the dropdown handler reads the
        /// entry at the selected index and removes entries from both lists at that same index.
        /// </summary>
        private List<string> _openFileList = new List<string>();
        private string _recentFilesFile = "recentFiles.txt";
        private int showMode = 0;
        private DalteRo _configPanel = null;
        private string _startFileName = "";
        private IContainer components = null;
        private bool ready4interact = false;
        /// <summary>
        /// Created in the constructor; RunWorkerAsync receives the integer save-status flag
        /// computed in tsmSave_Click as its argument.
        /// </summary>
        private BackgroundWorker _bgwSaveStatus;
        private StatusStrip statusStrip1;
        private ToolStrip toolBar;
        private MenuStrip mainMenu;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem tsmFile;
        private ToolStripMenuItem tsmOpen;
        private ToolStripMenuItem tsmSave;
        private ToolStripMenuItem tmsPrintSetup;
        private ToolStripMenuItem tsmPrintPreview;
        private ToolStripMenuItem tsmExit;
        private ToolStripMenuItem tsmEdit;
        private ToolStripMenuItem tsmView;
        private ToolStripMenuItem tsmProjectInfo;
        private ToolStripMenuItem tsmHelp;
        private ToolStripButton toolSOpen;
        private ToolStripMenuItem tsmUndo;
        private ToolStripMenuItem tsmRedo;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmCpy;
        private ToolStripMenuItem tsmPst;
        private BSE.Windows.Forms.Panel anaWaveS;
        private BSE.Windows.Forms.Panel prjInfo;
        private BSE.Windows.Forms.Panel wave;
        private BSE.Windows.Forms.Splitter splitter4;
        private PSTListWave pstListWave;
        private BSE.Windows.Forms.Splitter splitter3;
        private PSTPointWave pstPointWave;
        private PSTDataTable pstDataTable;
        private ComboBox cbSelectedPlane;
        private ToolStripButton tsbAmpEnlarge;
        private ToolStripButton tsbYgrow;
        private ToolStripButton tsbYshrink;
        private ToolStripButton tsbAmpDecrease;
        private ToolStripButton tsbView;
        private VScrollBar sbWaveTrack;
        private GroupBox gbPile;
        private ToolStripMenuItem tsmIst;
        private ToolStripMenuItem tsmDel;
        private ToolStripMenuItem tsmPrjInfo;
        private ToolStripMenuItem tsmPileInfo;
        private ToolStripMenuItem tsmWavesView;
        private ToolStripMenuItem tsmCurveView;
        private ToolStripMenuItem tsmFreqView;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsmTableView;
        private ToolStripMenuItem tsmGreyView;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem tsmWaveAmpShrink;
        private ToolStripMenuItem tsmWaveAmpEnlarge;
        private ToolStripMenuItem tsmWaveSpaceWidden;
        private ToolStripMenuItem tsmWaveSpaceNarrow;
        private ToolStripMenuItem tsmPrintToWrod;
        private ToolStripMenuItem tsmPrintToPic;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem tsmExportWrod3;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem tsmTools;
        private ToolStripMenuItem tsmTimeAmend;
        private ToolStripMenuItem tsmSampleInfo;
        private ToolStripMenuItem tsmLineTiltAmend;
        private ToolStripMenuItem tsmDepthAmend;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmCurveSmooth;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsmAnaCurveLayout;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem tsmCustomCurve;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem tsmSaveAs;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tmsRecoverCurSect;
        private ToolStripMenuItem tmsRecoverAllSect;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem tsmFreqRefine;
        private ToolStripMenuItem tsmExportWrod2;
        private ToolStripMenuItem tsmExportWrod4;
        private ToolStripMenuItem tsmExportWrod5;
        private ToolStripButton tmbPrintSetup;
        private ToolStripButton tsbPrintPreview;
        private ToolStripButton tsbPrintToWrod;
        private ToolStripButton tsbPrintToPic;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripButton tsbFreqORTimeView;
        private ToolStripButton tsbSectSwitch;
        private ToolStripButton tsbSave;
        private ToolStripSeparator toolStripSeparator14;
        private Label label3;
        private Label label2;
        private Label lbSect;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private ComboBox cbPileShape;
        private TextBox txtSpace;
        private TextBox txtPileLen;
        private TextBox txtPileNo;
        private ComboBox cbStandard;
        private ComboBox cbIntegrity;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem tsmRecentFiles;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripStatusLabel statusBarInfo;
        private ToolStripMenuItem tsmExportExcelMode1;
        private ToolStripMenuItem tsbIsShowAmp;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton tsbUndo;
        private ToolStripButton tsbRedo;
        private ToolStripSeparator toolStripSeparator16;
        private TextBox txtPileD;
        private Label label4;
        private TextBox txtTestDepth;
        private Label label12;
        private PSTAnalyserWave pstAnalyserWave;
        private PSTMultiAnaView pstMultiAnaView;
        private PSTMultiPileDefectView pstMultiPileDefectView;
        private ToolStripMenuItem tsmMultiView;
        private ToolStripButton tsbSaveAs;
        private Button btnSectSwitch;
        private ToolStripMenuItem tsmVAJoint;
        private ToolStripMenuItem tsmDelayNormalized;
        private ToolStripMenuItem tsmGapNormalized;
        private ToolStripButton tsbChangeWaveOrOutput;
        private ToolStripMenuItem tsmFilter;
        private ToolStripMenuItem tsmClearData;
        private ToolStripMenuItem tsbIsShowJudgeLiminalVal;
        private ToolStripMenuItem tsmPstAll;
        private ToolStripMenuItem tsmIstAll;
        private ToolStripMenuItem tsmDelAll;
        private ToolStripMenuItem tsmNoLineTiltAmend;
        private Label lbDescript;
        private ToolStripMenuItem tsmExportWrod1;
        private Panel panel1;
        private ToolStripButton tsbAutoJudge;
        private ToolStripMenuItem tsmCalc;
        private ToolStripMenuItem tsmJudgeCurSect;
        private ToolStripMenuItem tsmJudgeAllSect;
        private ToolStripMenuItem tsmDelWithoutUp;
        private ToolStripMenuItem tsmDelAllWithoutUp;
        private ToolStripMenuItem tsmExportWrod6;
        private TextBox txtPileD2;
        private ToolStripProgressBar statusProgressBar;
        private ToolStripStatusLabel toolStripSpace;
        private ToolStripMenuItem tsmCriticalCal;
        private ListView lvDescript;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader2;
        private ToolStripMenuItem tsmAbout;
        private ToolStripMenuItem tsmHelpDoc;
        private ToolStripMenuItem tsmVelocityAmend;
        private ToolStripMenuItem tsmQuickTiltAmend;
        private ToolStripMenuItem tsmAnalyseNeedScroll;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem tsmCloudPlatform;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem 访问岩联官网ToolStripMenuItem;
        private ComboBox cmbPileType;
        private Label label13;
        private ToolStripMenuItem tsmUndoEnable;
        private ToolStripMenuItem tsmExportWrod61;
        private ToolStripMenuItem tsmDelayAmend;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem tsmOption;
        private ToolStripMenuItem tsmExportWrod7;
        private ToolStripMenuItem tsmExpotProjReport;
        private Label label1;
        private TextBox txtMove;
        private ComboBox cmbTestMethod;
        private Label label16;
        private ToolStripMenuItem tsmFileMerge;
        private ToolStripMenuItem tsmPileDefect;
        private Label label17;
        private TextBox txtheightDiffer;
        private ComboBox cbPSDUnit;
        private Label label18;
        private ToolStripMenuItem tsmExportWrod8;
        private ToolStripMenuItem tsmLan;
        private ToolStripMenuItem tsDataFmtConvert;
        private ToolStripMenuItem tsmIntegrityCategoryIndex;
        private ToolStripMenuItem tsmIsCountIntegrity;
        private ToolStripButton tsbScanOldAndNew;
        private System.Windows.Forms.Timer timerUpdate;
        private ToolStripMenuItem tsmVersionUpdate;
        private ImageList imgListPiles;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem tsMenuDeleteCurFile;
        private ToolStripMenuItem tsMenuCopyPileFile;
        private ToolStripMenuItem tsMenuRename;
        private ToolStripMenuItem tsMenuSelect;
        private ToolStripMenuItem tsMenuSortNameUp;
        private ToolStripMenuItem tsMenuSortNameDown;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem tsmAllWaveReverse;
        private ToolStripMenuItem tsmOneWaveReverse;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem tsmMultiWavesView;
        private ToolStripMenuItem tsmMultiGreyView;
        private BackgroundWorker backgroundWorker1;
        private PSTMultiWavesView pstMultiWavesView;
        private BSE.Windows.Forms.Panel ExplorePanel;
        private Label label19;
        private CheckBox cbxFileTypePSS;
        private CheckBox cbxFileTypePST;
        private Label lbAnaCnt;
        private ComboBox cmbPrjList;
        private ListView lvPileList;
        private ColumnHeader columnHeader4;
        private Label label25;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStripMenuItem tsmASJoint;
        private ToolStripButton tsbShowAndHide;

        /// <summary>
        /// Exposes the pile file list control; the setter replaces the field, and every handler
        /// here then works with the new control.
        /// </summary>
        public ListView LvPileList
        {
            get { return lvPileList; }
            set { lvPileList = value; }
        }

        /// <summary>
        /// The given path is kept in _startFileName, loaded once all controls, language and events
        /// are in place, and shown in the status bar.
        /// </summary>
        public GarneNix(string filename)
        {

            _startFileName = filename;
            InitializeComponent();
            // DoubleBuffered is a non-public ListView property, so it is set through reflection to
            // reduce flicker while the list is refilled item by item.
            lvPileList.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lvPileList, true, null);
            // This sorter is what ListViewSortCtrl works with when column 0 is clicked in
            // lvPileList_ColumnClick.
            lvPileList.ListViewItemSorter = new ListViewColumnSorter();
            columnHeader1.Name = "columnHeader1";
            columnHeader2.Name = "columnHeader2";
            columnHeader3.Name = "columnHeader3";
            columnHeader4.Name = "columnHeader4";
            // Language is applied to the form first and then to each user control one by one;
            // pstMultiAnaView and pstMultiWavesView are not given a language call here.
            Program.SetLang(ConstantVal.MulLan, this);
            Program.SetUserCtrlLang(ConstantVal.MulLan, pstPointWave);
            Program.SetUserCtrlLang(ConstantVal.MulLan, pstAnalyserWave);
            Program.SetUserCtrlLang(ConstantVal.MulLan, pstListWave);
            Program.SetUserCtrlLang(ConstantVal.MulLan, pstDataTable);
            Program.SetUserCtrlLang(ConstantVal.MulLan, pstMultiPileDefectView);
            pstPointWave.Height = 161;
            // Event wiring comes after InitializeComponent, so the controls it wires to already
            // exist.
            RegisterEvent();
            lvDescript.ListViewItemSorter = new ListViewColumnSorter();
            // Cancellation, progress reporting and all three handlers are set before any save can
            // call RunWorkerAsync.
            _bgwSaveStatus = new BackgroundWorker();
            _bgwSaveStatus.WorkerSupportsCancellation = true;
            _bgwSaveStatus.WorkerReportsProgress = true;
            _bgwSaveStatus.DoWork += new DoWorkEventHandler(bgwSaveStatus_DoWork);
            _bgwSaveStatus.ProgressChanged += new ProgressChangedEventHandler(bgwSaveStatus_ProgressChanged);
            _bgwSaveStatus.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSaveStatus_RunWorkerCompleted);
            // Set to true just before the start file is loaded.
            ready4interact = true;

            LoadFile(filename);
            tsbScanOldAndNew.Visible = false;


            toolBar.Renderer = new CustomToolStripRenderer();//自定义样式
            statusBarInfo.Text = string.Format("{0} {1}", Properties.Resources.GarneNix_tsmOpen_Click_BarInfo, filename);

            //一开始，默认文件列表里面，要显示.pst和.pss文件
            cbxFileTypePST.Checked = true;
            cbxFileTypePSS.Checked = true;

            // Runs last, after both type boxes are ticked. When the dropdown's
            // SelectedIndexChanged is handled by cmbPrjList_SelectedIndexChanged, the index 0
            // selection made here is what builds the first file list, with both types shown.
            initProjList();
        }

        //If there's a dropdown and we've done any test then these buttons are active.
        //otherwise they've got to be greyed out.
        private void tsmFile_DropDownOpening(object sender, EventArgs e)
        {
            // The seven save, print and export items share this single flag, recomputed each time
            // the File menu opens.
            bool isFileOpened = (Ctrller != null) && (Ctrller.PstData != null);
            tsmSave.Enabled = isFileOpened;
            tsmSaveAs.Enabled = isFileOpened;
            tmsPrintSetup.Enabled = isFileOpened;
            tsmPrintPreview.Enabled = isFileOpened;
            tsmPrintToWrod.Enabled = isFileOpened;
            tsmPrintToPic.Enabled = isFileOpened;
            tsmExportExcelMode1.Enabled = isFileOpened;
        }
        /// <summary>导入数据文件,读取文件后判断文件，如果是pst文件，就读取，如果是pss就读取</summary>
        private void tsmOpen_Click(object sender, EventArgs e)
        {
            // A Cancel result does nothing. Any other result shows the path in the status bar,
            // loads the file, rebuilds the project dropdown, and highlights the matching entry in
            // the pile list.
            CusSaveOpen op = new CusSaveOpen(0, false);
            op.Filter = Properties.Resources.GarneNix_tsmOpen_Click_167;
            DialogResult dr = op.ShowDialog();
            if (dr == DialogResult.Cancel)
            { }
            else
            {
                string filename = op.FileName;
                statusBarInfo.Text = string.Format("{0} {1}", Properties.Resources.GarneNix_tsmOpen_Click_BarInfo, filename);

                //一开始，默认文件列表里面，要显示.pst和.pss文件
                cbxFileTypePST.Checked = true;
                cbxFileTypePSS.Checked = true;

                LoadFile(filename);
                initProjList();
                // The flag is held true around the highlighting loops so that setting Selected
                // below does not make lvPileList_SelectedIndexChanged load the same file a second
                // time.
                _isLoadPileFiles = true;
                // Resets every item to white; calling EnsureVisible on each item in turn scrolls
                // through the whole list and ends at the last item.
                for (int I = 0; I < lvPileList.Items.Count; I++)
                {
                    lvPileList.Items[I].EnsureVisible();
                    lvPileList.Items[I].BackColor = Color.FromName("White");

                }
                // Items are matched on Tag, the full path stored by loadPileFiles, with exact
                // case-sensitive equality; only the first match is selected and highlighted.
                for (int I = 0; I < lvPileList.Items.Count; I++)
                {
                    if ((string)lvPileList.Items[I].Tag == filename)
                    {
                        lvPileList.Items[I].Selected = true;

                        lvPileList.Items[I].BackColor = Color.FromName("MenuHighlight");
                        break;
                    }
                }
                _isLoadPileFiles = false;
            }
        }
        /// <summary>
        /// 刷新测试工程下拉列表
        /// </summary>
        private void initProjList()
        {
            // Each entry shows only the name of the folder holding the file, for example
            // C:\Jobs\SiteA\P1.pst gives "SiteA", so two files from one folder give two identical
            // entries. An empty _openFileList leaves the dropdown empty with no selection.
            cmbPrjList.Items.Clear();
            for (int i = 0; i < _openFileList.Count; i++)
            {
                cmbPrjList.Items.Add(Path.GetFileName(Path.GetDirectoryName(_openFileList[i])));
            }
            if (_openFileList.Count > 0)
            {
                cmbPrjList.SelectedIndex = 0;
            }
        }
        /// <summary>加载所有项目中的桩信息</summary>
        private void loadPileFiles(string filePath)
        {
            // Raising the flag and disabling the type boxes, dropdown, toolbar and menu matter
            // because Application.DoEvents below processes user input while the scan runs.
            _isLoadPileFiles = true;
            lvPileList.Items.Clear();
            int imgIndex = 0;
            int anaCnt = 0;
            cbxFileTypePSS.Enabled = false;
            cbxFileTypePST.Enabled = false;
            cmbPrjList.Enabled = false;
            toolBar.Enabled = false;//加载时，工具栏不能点来点去的
            mainMenu.Enabled = false;//加载时，菜单不能点来点去的

            List<string> localFileList = new List<string>();
            // Lists only the top level of the file's folder. The first pass keeps names whose
            // extension, lower-cased, is .pst or .pss, so "P1.PST" is kept too.
            string[] fileList = Directory.GetFiles(Path.GetDirectoryName(filePath), "*.*");

            foreach (string fileName in fileList)
            {
                bool isPstFormat = Path.GetExtension(fileName).ToLower().Equals(".pst");
                bool isPssFormat = Path.GetExtension(fileName).ToLower().Equals(".pss");
                if (isPstFormat | isPssFormat)
                {
                    localFileList.Add(fileName);
                }
            }

            // The second pass applies the type checkboxes. A file whose box is unticked is skipped
            // and counts toward neither number in lbAnaCnt.
            foreach (string fileName in localFileList)
            {
                Application.DoEvents();
                bool isPstFormat = Path.GetExtension(fileName).ToLower().Equals(".pst");
                bool isPssFormat = Path.GetExtension(fileName).ToLower().Equals(".pss");
                if (isPstFormat)
                {
                    if (cbxFileTypePST.Checked == false) continue;
                }
                if (isPssFormat)
                {
                    if (cbxFileTypePSS.Checked == false) continue;
                }

                FileInfo curfile = new FileInfo(fileName);
                Console.WriteLine(Path.GetFileNameWithoutExtension(curfile.FullName));
                // An item gets image 2 and counts as analysed when a file with the same base name
                // and a .pss extension exists. A listed .pss file always finds itself. Example:
                // with P1.pst and P1.pss both listed, both get image 2 and anaCnt becomes 2; a
                // lone P2.pst gets -1, meaning no image.
                if (File.Exists(Path.ChangeExtension(curfile.FullName, ".pss")) || File.Exists(Path.ChangeExtension(curfile.FullName, ".PSS")))
                {
                    imgIndex = 2;
                    anaCnt++;
                }
                else
                {
                    imgIndex = -1;
                }
                // The visible text is the bare file name, while Tag keeps the full path that the
                // open, select and save handlers compare against.
                ListViewItem item = new ListViewItem(curfile.Name, imgIndex);
                item.Tag = curfile.FullName;
                lvPileList.Items.Add(item);
                Application.DoEvents();
            }
            // The flag is cleared before the controls are enabled again. Nothing here catches a
            // failure from Directory.GetFiles, so an exception would leave the flag set and the
            // controls disabled.
            _isLoadPileFiles = false;
            // Shown as analysed over listed, for example 3 analysed out of 10 listed gives "3/10".
            lbAnaCnt.Text = anaCnt.ToString() + "/" + lvPileList.Items.Count.ToString();
            cbxFileTypePSS.Enabled = true;
            cbxFileTypePST.Enabled = true;
            cmbPrjList.Enabled = true;
            toolBar.Enabled = true;
            mainMenu.Enabled = true;
        }
        /// <summary> 选中的测试工程序列下拉菜单（+文件夹名），是为了选择显示左侧桩文件列表框loadPileFiles(_openFileList[index]);而已</summary>
        private void cmbPrjList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also returns during the highlighting in tsmOpen_Click and throughout
            // lvPileList_SelectedIndexChanged, where initProjList changes the selection.
            if (_isLoadPileFiles) return;
            int index = cmbPrjList.SelectedIndex;
            if (index < 0) return;
            // When the folder is gone, the entry is removed at the same index from both lists and
            // the pile list is cleared. If entries remain, the handler calls itself to re-read the
            // current selection, and a negative index stops it there.
            if (!Directory.Exists(Path.GetDirectoryName(_openFileList[index])))
            {
                MessageBox.Show(Properties.Resources.String169, Properties.Resources.String2, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _openFileList.RemoveAt(index);
                cmbPrjList.Items.RemoveAt(index);

                lvPileList.Items.Clear();
                if (cmbPrjList.Items.Count > 0)
                {
                    cmbPrjList_SelectedIndexChanged(null, null);
                }
                return;
            }
            loadPileFiles(_openFileList[index]);
        }


        private void lvPileList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Only column 0 sorts. The selection handler is then re-run so the selected item's
            // file is reloaded and highlighted in its new position.
            int col = e.Column;
            switch (col)
            {
                case 0:
                    ListViewSortCtrl.ListView_ColumnClick(sender, e);
                    lvPileList_SelectedIndexChanged(null, null);
                    break;
            }

            return;

        }
        /// <summary> 选中测试目录下的桩文件列表框，通过lvPileList加载选中的桩文件，真正的loadpileFiles是在cmbPrjList_SelectedIndexChanged</summary>
        private void lvPileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing happens without a selected item or a selected project. The flag blocks
            // re-entry because LoadFile, initProjList and the removal below can all change the
            // selection.
            if (lvPileList.SelectedItems.Count == 0 || this.cmbPrjList.SelectedIndex == -1) return;
            if (_isLoadPileFiles) return;
            _isLoadPileFiles = true;
            //如果文件不存在了，就删掉
            string curFileName = lvPileList.SelectedItems[0].Tag as string;
            // A missing file is removed from the list. The flag is cleared before the recursive
            // call so that call is not blocked, and the call returns at once when nothing is
            // selected any more.
            if (!File.Exists(curFileName))
            {
                MessageBox.Show(Properties.Resources.String168, Properties.Resources.String2, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lvPileList.Items.Remove(lvPileList.SelectedItems[0]);
                _isLoadPileFiles = false;
                if (lvPileList.Items.Count > 0)
                {
                    lvPileList_SelectedIndexChanged(null, null);
                }
                return;
            }
            for (int I = 0; I < lvPileList.Items.Count; I++)
            {
                lvPileList.Items[I].BackColor = Color.FromName("White");
            }

            lvPileList.SelectedItems[0].BackColor = Color.FromName("MenuHighlight");
            string filename = lvPileList.SelectedItems[0].Tag as string;
            // Loads the file, then rebuilds the project dropdown. With the flag still true, the
            // dropdown handler returns early, so the pile list is not rebuilt underneath this
            // loop.
            LoadFile(filename);
            initProjList();
            // Highlighting is applied again by Tag after the reload.
            for (int I = 0; I < lvPileList.Items.Count; I++)
            {
                if ((string)lvPileList.Items[I].Tag == filename)
                    lvPileList.Items[I].BackColor = Color.FromName("MenuHighlight");
                else lvPileList.Items[I].BackColor = Color.FromName("White");
            }

            // When the load left no usable data, the controller is cleared and every view is
            // initialised with a null object. Views get a boxed local passed by ref, so any change
            // they make to oCtrl never reaches the Ctrller field.
            if (Ctrller == null || Ctrller.PstData == null)
            {
                Ctrller = null;
                object oCtrl = Ctrller;
                pstListWave.Init(ref oCtrl);
                pstPointWave.Init(ref oCtrl);
                pstDataTable.Init(ref oCtrl);
                pstAnalyserWave.Init(ref oCtrl, false, -1);
                pstMultiAnaView.Init(ref oCtrl);
                pstMultiWavesView.Init(ref oCtrl);

            }
            else
            {
                object oCtrl = Ctrller;

                // With data present, the project info is reloaded, the config panel is
                // re-initialised only if it has been created, and _isbakdatashow is reset to
                // false.
                ProjectInfoLoad();
                if (_configPanel != null)
                {
                    _configPanel.InitCtrl(ref oCtrl);

                }
                Ctrller._isbakdatashow = false;

            }
            // Focus returns to the list, and the guard is cleared last.
            lvPileList.Focus();
            _isLoadPileFiles = false;
        }

        /// <summary>保存文件</summary>
        private void tsmSave_Click(object sender, EventArgs e)
        {


            // Reads Ctrller.PstData without a null check; the File menu enables Save only when
            // both are non-null.
            string strFileExtention = Path.GetExtension(Ctrller.PstData.CurFileName);
            // Both names start as "-1a", which no list Tag equals, so a name left unset matches
            // nothing in the search loops at the end.
            string strNewIntegrityfName = "-1a";
            string strSaveFName = "-1a";
            // Takes this branch for a judged file whose extension is not exactly ".PST"; the
            // comparison is case-sensitive, so ".pst" also lands here. Both branches confirm a
            // short section test length, show progress and save to .PSS; only the other branch
            // also sets strSaveFName.
            if (Ctrller.PstData.PstFileData.JudgeFile & strFileExtention != ".PST")
            {
                if (!Ctrller.CheckSectionTestLen())
                {
                    DialogResult r2 = MessageBox.Show(TorleRo.Properties.Resources.GarneNix_tsmSave_CheckSectionLen, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.YesNo, MessageBoxIcon.None);
                    if (r2 != DialogResult.Yes)
                        return;
                }

                cbSelectedPlane.Focus();

                // The progress bar and status label are reset here; the worker's progress and
                // completion handlers then report the save outcome.
                statusProgressBar.Visible = true;
                toolStripSpace.Visible = true;
                toolStripSpace.ForeColor = Color.Black;
                toolStripSpace.Text = TorleRo.Properties.Resources.GarneNix_Progress;
                statusProgressBar.Value = 0;
                //自动评判后，保存文件（格式ext:pss）
                strNewIntegrityfName = Path.ChangeExtension(Ctrller?.CurFileName, ".PSS");
                // SaveFile runs synchronously on the UI thread. The worker only receives the
                // success or fail flag for reporting, and if it is still busy the flag is not
                // reported at all.
                int flag = Ctrller.SaveFile(strNewIntegrityfName)
                    ? (int)PSTSaveStatus.sucess
                    : (int)PSTSaveStatus.fail;

                if (!_bgwSaveStatus.IsBusy)
                {
                    _bgwSaveStatus.RunWorkerAsync(flag);
                }

            }
            else
            {

                if (!Ctrller.CheckSectionTestLen())
                {
                    DialogResult r2 = MessageBox.Show(TorleRo.Properties.Resources.GarneNix_tsmSave_CheckSectionLen, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.YesNo, MessageBoxIcon.None);
                    if (r2 != DialogResult.Yes)
                        return;
                }

                statusProgressBar.Visible = true;
                toolStripSpace.Visible = true;
                toolStripSpace.ForeColor = Color.Black;
                toolStripSpace.Text = TorleRo.Properties.Resources.GarneNix_Progress;
                statusProgressBar.Value = 0;
                //默认保存文件（格式ext:pss）
                strNewIntegrityfName = Path.ChangeExtension(Ctrller?.CurFileName, ".PSS");
                // The .PST path is used only in the fallback search below, when no list item
                // matches the .PSS path.
                strSaveFName = Path.ChangeExtension(Ctrller?.CurFileName, ".PST");
                int nFlag = Ctrller.SaveFile(strNewIntegrityfName)
                    ? (int)PSTSaveStatus.sucess
                    : (int)PSTSaveStatus.fail;

                if (!_bgwSaveStatus.IsBusy)
                {
                    _bgwSaveStatus.RunWorkerAsync(nFlag);
                }

            }
            // Rebuilds the current project's list so a newly written .PSS file appears, since
            // _isLoadPileFiles is false at this point.
            cmbPrjList_SelectedIndexChanged(null, null);

            // Selects and scrolls to the saved .PSS item first, falling back to the .PST item;
            // both searches compare full paths with exact string equality.
            for (int I = 0; I < lvPileList.Items.Count; I++)
            {
                if ((string)lvPileList.Items[I].Tag == strNewIntegrityfName)
                {
                    lvPileList.Items[I].Selected = true;

                    lvPileList.Items[I].EnsureVisible();//滚动到这里
                    return;
                }
            }
            for (int I = 0; I < lvPileList.Items.Count; I++)
            {
                if ((string)lvPileList.Items[I].Tag == strSaveFName)
                {
                    lvPileList.Items[I].Selected = true;

                    lvPileList.Items[I].EnsureVisible();//滚动到这里
                    return;
                }
            }

        }
    }
}
