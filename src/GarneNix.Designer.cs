using System.Windows.Forms;

namespace TorleRo
{
    public partial class GarneNix : Form
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarneNix));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusBarInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSpace = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.toolSOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUndo = new System.Windows.Forms.ToolStripButton();
            this.tsbRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbView = new System.Windows.Forms.ToolStripButton();
            this.tsbFreqORTimeView = new System.Windows.Forms.ToolStripButton();
            this.tsbYgrow = new System.Windows.Forms.ToolStripButton();
            this.tsbYshrink = new System.Windows.Forms.ToolStripButton();
            this.tsbAmpEnlarge = new System.Windows.Forms.ToolStripButton();
            this.tsbAmpDecrease = new System.Windows.Forms.ToolStripButton();
            this.tsbAutoJudge = new System.Windows.Forms.ToolStripButton();
            this.tsbSectSwitch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tmbPrintSetup = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintToWrod = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintToPic = new System.Windows.Forms.ToolStripButton();
            this.tsbChangeWaveOrOutput = new System.Windows.Forms.ToolStripButton();
            this.tsbScanOldAndNew = new System.Windows.Forms.ToolStripButton();
            this.tsbShowAndHide = new System.Windows.Forms.ToolStripButton();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.tsmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tmsPrintSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrintToWrod = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrintToPic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod4 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod6 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod61 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod7 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportWrod8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportExcelMode1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExpotProjReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProjectInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrjInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPileInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSampleInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCpy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPst = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPstAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmIst = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmIstAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelWithoutUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelAllWithoutUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmClearData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAllWaveReverse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOneWaveReverse = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.tmsRecoverCurSect = new System.Windows.Forms.ToolStripMenuItem();
            this.tmsRecoverAllSect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmJudgeCurSect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmJudgeAllSect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCurveSmooth = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFreqRefine = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVAJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmASJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelayNormalized = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGapNormalized = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCurveView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFreqView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmWavesView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTableView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGreyView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMultiView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMultiWavesView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMultiGreyView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmIntegrityCategoryIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmIsCountIntegrity = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPileDefect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbIsShowAmp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbIsShowJudgeLiminalVal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAnalyseNeedScroll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmWaveAmpEnlarge = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWaveAmpShrink = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWaveSpaceWidden = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWaveSpaceNarrow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAnaCurveLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUndoEnable = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTimeAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVelocityAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelayAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmQuickTiltAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLineTiltAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNoLineTiltAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDepthAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCriticalCal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCustomCurve = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmFileMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCalc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmOption = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDataFmtConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVersionUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHelpDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCloudPlatform = new System.Windows.Forms.ToolStripMenuItem();
            this.访问岩联官网ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.anaWaveS = new BSE.Windows.Forms.Panel();
            this.pstAnalyserWave = new TorleRo.PSTAnalyserWave();
            this.prjInfo = new BSE.Windows.Forms.Panel();
            this.gbPile = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSectSwitch = new System.Windows.Forms.Button();
            this.cbPSDUnit = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtheightDiffer = new System.Windows.Forms.TextBox();
            this.cmbPileType = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.lvDescript = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.txtPileD2 = new System.Windows.Forms.TextBox();
            this.lbDescript = new System.Windows.Forms.Label();
            this.cbSelectedPlane = new System.Windows.Forms.ComboBox();
            this.lbSect = new System.Windows.Forms.Label();
            this.txtTestDepth = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPileD = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbTestMethod = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbStandard = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbIntegrity = new System.Windows.Forms.ComboBox();
            this.cbPileShape = new System.Windows.Forms.ComboBox();
            this.txtPileNo = new System.Windows.Forms.TextBox();
            this.txtMove = new System.Windows.Forms.TextBox();
            this.txtSpace = new System.Windows.Forms.TextBox();
            this.txtPileLen = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.wave = new BSE.Windows.Forms.Panel();
            this.pstMultiWavesView = new TorleRo.pstWave.PSTMultiWavesView();
            this.sbWaveTrack = new System.Windows.Forms.VScrollBar();
            this.pstMultiAnaView = new TorleRo.pstWave.PSTMultiAnaView();
            this.pstMultiPileDefectView = new TorleRo.pstWave.PSTMultiPileDefectView();
            this.pstDataTable = new TorleRo.PSTDataTable();
            this.splitter4 = new BSE.Windows.Forms.Splitter();
            this.pstListWave = new TorleRo.PSTListWave();
            this.splitter3 = new BSE.Windows.Forms.Splitter();
            this.pstPointWave = new TorleRo.PSTPointWave();
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.imgListPiles = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuDeleteCurFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuCopyPileFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.tsMenuSortNameUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuSortNameDown = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.ExplorePanel = new BSE.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.cbxFileTypePSS = new System.Windows.Forms.CheckBox();
            this.cbxFileTypePST = new System.Windows.Forms.CheckBox();
            this.lbAnaCnt = new System.Windows.Forms.Label();
            this.cmbPrjList = new System.Windows.Forms.ComboBox();
            this.lvPileList = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.label25 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.statusStrip1.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.anaWaveS.SuspendLayout();
            this.prjInfo.SuspendLayout();
            this.gbPile.SuspendLayout();
            this.panel1.SuspendLayout();
            this.wave.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.ExplorePanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusBarInfo,
            this.toolStripSpace,
            this.statusProgressBar});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusBarInfo
            // 
            this.statusBarInfo.ForeColor = System.Drawing.Color.Black;
            this.statusBarInfo.Name = "statusBarInfo";
            resources.ApplyResources(this.statusBarInfo, "statusBarInfo");
            this.statusBarInfo.Spring = true;
            this.statusBarInfo.Click += new System.EventHandler(this.statusBarInfo_Click);
            // 
            // toolStripSpace
            // 
            resources.ApplyResources(this.toolStripSpace, "toolStripSpace");
            this.toolStripSpace.Name = "toolStripSpace";
            this.toolStripSpace.Spring = true;
            // 
            // statusProgressBar
            // 
            resources.ApplyResources(this.statusProgressBar, "statusProgressBar");
            this.statusProgressBar.Maximum = 5;
            this.statusProgressBar.Name = "statusProgressBar";
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSOpen,
            this.tsbSave,
            this.tsbSaveAs,
            this.toolStripSeparator13,
            this.tsbUndo,
            this.tsbRedo,
            this.toolStripSeparator16,
            this.tsbView,
            this.tsbFreqORTimeView,
            this.tsbYgrow,
            this.tsbYshrink,
            this.tsbAmpEnlarge,
            this.tsbAmpDecrease,
            this.tsbAutoJudge,
            this.tsbSectSwitch,
            this.toolStripSeparator14,
            this.tmbPrintSetup,
            this.tsbPrintPreview,
            this.tsbPrintToWrod,
            this.tsbPrintToPic,
            this.tsbChangeWaveOrOutput,
            this.tsbScanOldAndNew,
            this.tsbShowAndHide});
            this.toolBar.Name = "toolBar";
            // 
            // toolSOpen
            // 
            this.toolSOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSOpen.Image = global::TorleRo.Properties.Resources.打开;
            resources.ApplyResources(this.toolSOpen, "toolSOpen");
            this.toolSOpen.Name = "toolSOpen";
            this.toolSOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = global::TorleRo.Properties.Resources.保存判据文件;
            resources.ApplyResources(this.tsbSave, "tsbSave");
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Click += new System.EventHandler(this.tsmSave_Click);
            // 
            // tsbSaveAs
            // 
            this.tsbSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSaveAs.Image = global::TorleRo.Properties.Resources.保存结果文件;
            resources.ApplyResources(this.tsbSaveAs, "tsbSaveAs");
            this.tsbSaveAs.Name = "tsbSaveAs";
            this.tsbSaveAs.Click += new System.EventHandler(this.tsmSaveAs_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // tsbUndo
            // 
            this.tsbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUndo.Image = global::TorleRo.Properties.Resources.撤销;
            resources.ApplyResources(this.tsbUndo, "tsbUndo");
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Click += new System.EventHandler(this.tsmUndo_Click);
            // 
            // tsbRedo
            // 
            this.tsbRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRedo.Image = global::TorleRo.Properties.Resources.恢复;
            resources.ApplyResources(this.tsbRedo, "tsbRedo");
            this.tsbRedo.Name = "tsbRedo";
            this.tsbRedo.Click += new System.EventHandler(this.tsmRedo_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // tsbView
            // 
            this.tsbView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbView.Image = global::TorleRo.Properties.Resources.波列数据表切换;
            resources.ApplyResources(this.tsbView, "tsbView");
            this.tsbView.Name = "tsbView";
            this.tsbView.Click += new System.EventHandler(this.tsbView_Click);
            // 
            // tsbFreqORTimeView
            // 
            this.tsbFreqORTimeView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFreqORTimeView.Image = global::TorleRo.Properties.Resources.频谱波形;
            resources.ApplyResources(this.tsbFreqORTimeView, "tsbFreqORTimeView");
            this.tsbFreqORTimeView.Name = "tsbFreqORTimeView";
            this.tsbFreqORTimeView.Click += new System.EventHandler(this.tsbFreqORTimeView_Click);
            // 
            // tsbYgrow
            // 
            this.tsbYgrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbYgrow.Image = global::TorleRo.Properties.Resources.波列间距拉大;
            resources.ApplyResources(this.tsbYgrow, "tsbYgrow");
            this.tsbYgrow.Name = "tsbYgrow";
            this.tsbYgrow.Click += new System.EventHandler(this.tsbYgrow_Click);
            // 
            // tsbYshrink
            // 
            this.tsbYshrink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbYshrink.Image = global::TorleRo.Properties.Resources.波列间距缩小;
            resources.ApplyResources(this.tsbYshrink, "tsbYshrink");
            this.tsbYshrink.Name = "tsbYshrink";
            this.tsbYshrink.Click += new System.EventHandler(this.tsbYshrink_Click);
            // 
            // tsbAmpEnlarge
            // 
            this.tsbAmpEnlarge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAmpEnlarge.Image = global::TorleRo.Properties.Resources.幅值增大;
            resources.ApplyResources(this.tsbAmpEnlarge, "tsbAmpEnlarge");
            this.tsbAmpEnlarge.Name = "tsbAmpEnlarge";
            this.tsbAmpEnlarge.Click += new System.EventHandler(this.tsbAmpEnlarge_Click);
            // 
            // tsbAmpDecrease
            // 
            this.tsbAmpDecrease.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAmpDecrease.Image = global::TorleRo.Properties.Resources.幅值缩小;
            resources.ApplyResources(this.tsbAmpDecrease, "tsbAmpDecrease");
            this.tsbAmpDecrease.Name = "tsbAmpDecrease";
            this.tsbAmpDecrease.Click += new System.EventHandler(this.tsbAmpDecrease_Click);
            // 
            // tsbAutoJudge
            // 
            this.tsbAutoJudge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAutoJudge.Image = global::TorleRo.Properties.Resources.自动判读;
            resources.ApplyResources(this.tsbAutoJudge, "tsbAutoJudge");
            this.tsbAutoJudge.Name = "tsbAutoJudge";
            this.tsbAutoJudge.Click += new System.EventHandler(this.tsmJudgeCurSect_Click);
            // 
            // tsbSectSwitch
            // 
            this.tsbSectSwitch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSectSwitch.Image = global::TorleRo.Properties.Resources.剖面切换;
            resources.ApplyResources(this.tsbSectSwitch, "tsbSectSwitch");
            this.tsbSectSwitch.Name = "tsbSectSwitch";
            this.tsbSectSwitch.Click += new System.EventHandler(this.tsbSectSwitch_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // tmbPrintSetup
            // 
            this.tmbPrintSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tmbPrintSetup.Image = global::TorleRo.Properties.Resources.显示参数设置;
            resources.ApplyResources(this.tmbPrintSetup, "tmbPrintSetup");
            this.tmbPrintSetup.Name = "tmbPrintSetup";
            this.tmbPrintSetup.Click += new System.EventHandler(this.tmsPrintSetup_Click);
            // 
            // tsbPrintPreview
            // 
            this.tsbPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrintPreview.Image = global::TorleRo.Properties.Resources.打印所有;
            resources.ApplyResources(this.tsbPrintPreview, "tsbPrintPreview");
            this.tsbPrintPreview.Name = "tsbPrintPreview";
            this.tsbPrintPreview.Click += new System.EventHandler(this.tsmPrintPreview_Click);
            // 
            // tsbPrintToWrod
            // 
            this.tsbPrintToWrod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrintToWrod.Image = global::TorleRo.Properties.Resources.导出WORD;
            resources.ApplyResources(this.tsbPrintToWrod, "tsbPrintToWrod");
            this.tsbPrintToWrod.Name = "tsbPrintToWrod";
            this.tsbPrintToWrod.Click += new System.EventHandler(this.tsmPrintToWrod_Click);
            // 
            // tsbPrintToPic
            // 
            this.tsbPrintToPic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrintToPic.Image = global::TorleRo.Properties.Resources.导出BMP;
            resources.ApplyResources(this.tsbPrintToPic, "tsbPrintToPic");
            this.tsbPrintToPic.Name = "tsbPrintToPic";
            this.tsbPrintToPic.Click += new System.EventHandler(this.tsmPrintToPic_Click);
            // 
            // tsbChangeWaveOrOutput
            // 
            this.tsbChangeWaveOrOutput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbChangeWaveOrOutput.Image = global::TorleRo.Properties.Resources.分析输出切换;
            resources.ApplyResources(this.tsbChangeWaveOrOutput, "tsbChangeWaveOrOutput");
            this.tsbChangeWaveOrOutput.Name = "tsbChangeWaveOrOutput";
            this.tsbChangeWaveOrOutput.Click += new System.EventHandler(this.tsbChangeWaveOrOutput_Click);
            // 
            // tsbScanOldAndNew
            // 
            this.tsbScanOldAndNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbScanOldAndNew, "tsbScanOldAndNew");
            this.tsbScanOldAndNew.Image = global::TorleRo.Properties.Resources.查看;
            this.tsbScanOldAndNew.Name = "tsbScanOldAndNew";
            this.tsbScanOldAndNew.Click += new System.EventHandler(this.tsbScanOldAndNew_Click);
            // 
            // tsbShowAndHide
            // 
            this.tsbShowAndHide.AutoToolTip = false;
            resources.ApplyResources(this.tsbShowAndHide, "tsbShowAndHide");
            this.tsbShowAndHide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.tsbShowAndHide.Name = "tsbShowAndHide";
            this.tsbShowAndHide.Click += new System.EventHandler(this.tsbShowAndHide_Click);
            // 
            // mainMenu
            // 
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFile,
            this.tsmProjectInfo,
            this.tsmEdit,
            this.tsmView,
            this.tsmTools,
            this.tsmHelp});
            this.mainMenu.Name = "mainMenu";
            // 
            // tsmFile
            // 
            this.tsmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOpen,
            this.tsmSave,
            this.tsmSaveAs,
            this.toolStripSeparator4,
            this.tmsPrintSetup,
            this.tsmPrintPreview,
            this.tsmPrintToWrod,
            this.tsmPrintToPic,
            this.toolStripSeparator8,
            this.toolStripMenuItem5,
            this.toolStripMenuItem7,
            this.tsmExpotProjReport,
            this.toolStripSeparator12,
            this.tsmRecentFiles,
            this.toolStripSeparator2,
            this.tsmExit});
            this.tsmFile.Name = "tsmFile";
            resources.ApplyResources(this.tsmFile, "tsmFile");
            this.tsmFile.DropDownOpening += new System.EventHandler(this.tsmFile_DropDownOpening);
            // 
            // tsmOpen
            // 
            this.tsmOpen.Name = "tsmOpen";
            resources.ApplyResources(this.tsmOpen, "tsmOpen");
            this.tsmOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // tsmSave
            // 
            this.tsmSave.Name = "tsmSave";
            resources.ApplyResources(this.tsmSave, "tsmSave");
            this.tsmSave.Click += new System.EventHandler(this.tsmSave_Click);
            // 
            // tsmSaveAs
            // 
            this.tsmSaveAs.Name = "tsmSaveAs";
            resources.ApplyResources(this.tsmSaveAs, "tsmSaveAs");
            this.tsmSaveAs.Click += new System.EventHandler(this.tsmSaveAs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tmsPrintSetup
            // 
            this.tmsPrintSetup.Name = "tmsPrintSetup";
            resources.ApplyResources(this.tmsPrintSetup, "tmsPrintSetup");
            this.tmsPrintSetup.Click += new System.EventHandler(this.tmsPrintSetup_Click);
            // 
            // tsmPrintPreview
            // 
            this.tsmPrintPreview.Name = "tsmPrintPreview";
            resources.ApplyResources(this.tsmPrintPreview, "tsmPrintPreview");
            this.tsmPrintPreview.Click += new System.EventHandler(this.tsmPrintPreview_Click);
            // 
            // tsmPrintToWrod
            // 
            this.tsmPrintToWrod.Name = "tsmPrintToWrod";
            resources.ApplyResources(this.tsmPrintToWrod, "tsmPrintToWrod");
            this.tsmPrintToWrod.Click += new System.EventHandler(this.tsmPrintToWrod_Click);
            // 
            // tsmPrintToPic
            // 
            this.tsmPrintToPic.Name = "tsmPrintToPic";
            resources.ApplyResources(this.tsmPrintToPic, "tsmPrintToPic");
            this.tsmPrintToPic.Click += new System.EventHandler(this.tsmPrintToPic_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmExportWrod1,
            this.tsmExportWrod2,
            this.tsmExportWrod3,
            this.tsmExportWrod4,
            this.tsmExportWrod5,
            this.tsmExportWrod6,
            this.tsmExportWrod61,
            this.tsmExportWrod7,
            this.tsmExportWrod8});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // tsmExportWrod1
            // 
            this.tsmExportWrod1.Name = "tsmExportWrod1";
            resources.ApplyResources(this.tsmExportWrod1, "tsmExportWrod1");
            this.tsmExportWrod1.Click += new System.EventHandler(this.tsmExportWrod1_Click);
            // 
            // tsmExportWrod2
            // 
            this.tsmExportWrod2.Name = "tsmExportWrod2";
            resources.ApplyResources(this.tsmExportWrod2, "tsmExportWrod2");
            this.tsmExportWrod2.Click += new System.EventHandler(this.tsmExportWrod2_Click);
            // 
            // tsmExportWrod3
            // 
            this.tsmExportWrod3.Name = "tsmExportWrod3";
            resources.ApplyResources(this.tsmExportWrod3, "tsmExportWrod3");
            this.tsmExportWrod3.Click += new System.EventHandler(this.tsmExportWrod3_Click);
            // 
            // tsmExportWrod4
            // 
            this.tsmExportWrod4.Name = "tsmExportWrod4";
            resources.ApplyResources(this.tsmExportWrod4, "tsmExportWrod4");
            this.tsmExportWrod4.Click += new System.EventHandler(this.tsmExportWrod4_Click);
            // 
            // tsmExportWrod5
            // 
            this.tsmExportWrod5.Name = "tsmExportWrod5";
            resources.ApplyResources(this.tsmExportWrod5, "tsmExportWrod5");
            this.tsmExportWrod5.Click += new System.EventHandler(this.tsmExportWrod5_Click);
            // 
            // tsmExportWrod6
            // 
            this.tsmExportWrod6.Name = "tsmExportWrod6";
            resources.ApplyResources(this.tsmExportWrod6, "tsmExportWrod6");
            this.tsmExportWrod6.Click += new System.EventHandler(this.tsmExportWrod6_Click);
            // 
            // tsmExportWrod61
            // 
            this.tsmExportWrod61.Name = "tsmExportWrod61";
            resources.ApplyResources(this.tsmExportWrod61, "tsmExportWrod61");
            this.tsmExportWrod61.Click += new System.EventHandler(this.tsmExportWrod61_Click);
            // 
            // tsmExportWrod7
            // 
            this.tsmExportWrod7.Name = "tsmExportWrod7";
            resources.ApplyResources(this.tsmExportWrod7, "tsmExportWrod7");
            this.tsmExportWrod7.Click += new System.EventHandler(this.tsmExportWrod7_Click);
            // 
            // tsmExportWrod8
            // 
            this.tsmExportWrod8.Name = "tsmExportWrod8";
            resources.ApplyResources(this.tsmExportWrod8, "tsmExportWrod8");
            this.tsmExportWrod8.Click += new System.EventHandler(this.tsmExportWrod8_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmExportExcelMode1});
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // tsmExportExcelMode1
            // 
            this.tsmExportExcelMode1.Name = "tsmExportExcelMode1";
            resources.ApplyResources(this.tsmExportExcelMode1, "tsmExportExcelMode1");
            this.tsmExportExcelMode1.Click += new System.EventHandler(this.tsmExportExcelMode1_Click);
            // 
            // tsmExpotProjReport
            // 
            this.tsmExpotProjReport.Name = "tsmExpotProjReport";
            resources.ApplyResources(this.tsmExpotProjReport, "tsmExpotProjReport");
            this.tsmExpotProjReport.Click += new System.EventHandler(this.tsmExpotProjReport_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // tsmRecentFiles
            // 
            this.tsmRecentFiles.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Right;
            this.tsmRecentFiles.Name = "tsmRecentFiles";
            resources.ApplyResources(this.tsmRecentFiles, "tsmRecentFiles");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmExit
            // 
            this.tsmExit.Name = "tsmExit";
            resources.ApplyResources(this.tsmExit, "tsmExit");
            this.tsmExit.Click += new System.EventHandler(this.tsmExit_Click);
            // 
            // tsmProjectInfo
            // 
            this.tsmProjectInfo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPrjInfo,
            this.tsmPileInfo,
            this.tsmSampleInfo});
            this.tsmProjectInfo.Name = "tsmProjectInfo";
            resources.ApplyResources(this.tsmProjectInfo, "tsmProjectInfo");
            this.tsmProjectInfo.DropDownOpening += new System.EventHandler(this.tsmProject_DropDownOpening);
            // 
            // tsmPrjInfo
            // 
            this.tsmPrjInfo.Name = "tsmPrjInfo";
            resources.ApplyResources(this.tsmPrjInfo, "tsmPrjInfo");
            this.tsmPrjInfo.Click += new System.EventHandler(this.tsmPrjInfo_Click);
            // 
            // tsmPileInfo
            // 
            this.tsmPileInfo.Name = "tsmPileInfo";
            resources.ApplyResources(this.tsmPileInfo, "tsmPileInfo");
            this.tsmPileInfo.Click += new System.EventHandler(this.tsmPileInfo_Click);
            // 
            // tsmSampleInfo
            // 
            this.tsmSampleInfo.Name = "tsmSampleInfo";
            resources.ApplyResources(this.tsmSampleInfo, "tsmSampleInfo");
            this.tsmSampleInfo.Click += new System.EventHandler(this.tsmSampleInfo_Click);
            // 
            // tsmEdit
            // 
            this.tsmEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmUndo,
            this.tsmRedo,
            this.toolStripSeparator3,
            this.tsmCpy,
            this.tsmPst,
            this.tsmPstAll,
            this.tsmIst,
            this.tsmIstAll,
            this.tsmDel,
            this.tsmDelWithoutUp,
            this.tsmDelAll,
            this.tsmDelAllWithoutUp,
            this.tsmClearData,
            this.toolStripSeparator1,
            this.tsmAllWaveReverse,
            this.tsmOneWaveReverse,
            this.toolStripSeparator22,
            this.tmsRecoverCurSect,
            this.tmsRecoverAllSect,
            this.tsmJudgeCurSect,
            this.tsmJudgeAllSect,
            this.toolStripSeparator11,
            this.tsmCurveSmooth,
            this.tsmFreqRefine,
            this.tsmVAJoint,
            this.tsmASJoint,
            this.tsmDelayNormalized,
            this.tsmGapNormalized});
            this.tsmEdit.Name = "tsmEdit";
            resources.ApplyResources(this.tsmEdit, "tsmEdit");
            this.tsmEdit.DropDownOpening += new System.EventHandler(this.tsmEdit_DropDownOpening);
            // 
            // tsmUndo
            // 
            this.tsmUndo.Name = "tsmUndo";
            resources.ApplyResources(this.tsmUndo, "tsmUndo");
            this.tsmUndo.Click += new System.EventHandler(this.tsmUndo_Click);
            // 
            // tsmRedo
            // 
            this.tsmRedo.Name = "tsmRedo";
            resources.ApplyResources(this.tsmRedo, "tsmRedo");
            this.tsmRedo.Click += new System.EventHandler(this.tsmRedo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmCpy
            // 
            this.tsmCpy.Name = "tsmCpy";
            resources.ApplyResources(this.tsmCpy, "tsmCpy");
            this.tsmCpy.Click += new System.EventHandler(this.tsmCpy_Click);
            // 
            // tsmPst
            // 
            this.tsmPst.Name = "tsmPst";
            resources.ApplyResources(this.tsmPst, "tsmPst");
            this.tsmPst.Click += new System.EventHandler(this.tsmPst_Click);
            // 
            // tsmPstAll
            // 
            this.tsmPstAll.Name = "tsmPstAll";
            resources.ApplyResources(this.tsmPstAll, "tsmPstAll");
            this.tsmPstAll.Click += new System.EventHandler(this.tsmPstAll_Click);
            // 
            // tsmIst
            // 
            this.tsmIst.Name = "tsmIst";
            resources.ApplyResources(this.tsmIst, "tsmIst");
            this.tsmIst.Click += new System.EventHandler(this.tsmIst_Click);
            // 
            // tsmIstAll
            // 
            this.tsmIstAll.Name = "tsmIstAll";
            resources.ApplyResources(this.tsmIstAll, "tsmIstAll");
            this.tsmIstAll.Click += new System.EventHandler(this.tsmIstAll_Click);
            // 
            // tsmDel
            // 
            this.tsmDel.Name = "tsmDel";
            resources.ApplyResources(this.tsmDel, "tsmDel");
            this.tsmDel.Click += new System.EventHandler(this.tsmDel_Click);
            // 
            // tsmDelWithoutUp
            // 
            this.tsmDelWithoutUp.Name = "tsmDelWithoutUp";
            resources.ApplyResources(this.tsmDelWithoutUp, "tsmDelWithoutUp");
            this.tsmDelWithoutUp.Click += new System.EventHandler(this.tsmDelWithoutUp_Click);
            // 
            // tsmDelAll
            // 
            this.tsmDelAll.Name = "tsmDelAll";
            resources.ApplyResources(this.tsmDelAll, "tsmDelAll");
            this.tsmDelAll.Click += new System.EventHandler(this.tsmDelAll_Click);
            // 
            // tsmDelAllWithoutUp
            // 
            this.tsmDelAllWithoutUp.Name = "tsmDelAllWithoutUp";
            resources.ApplyResources(this.tsmDelAllWithoutUp, "tsmDelAllWithoutUp");
            this.tsmDelAllWithoutUp.Click += new System.EventHandler(this.tsmDelAllWithoutUp_Click);
            // 
            // tsmClearData
            // 
            this.tsmClearData.Name = "tsmClearData";
            resources.ApplyResources(this.tsmClearData, "tsmClearData");
            this.tsmClearData.Click += new System.EventHandler(this.tsmClearData_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsmAllWaveReverse
            // 
            this.tsmAllWaveReverse.Name = "tsmAllWaveReverse";
            resources.ApplyResources(this.tsmAllWaveReverse, "tsmAllWaveReverse");
            this.tsmAllWaveReverse.Click += new System.EventHandler(this.tsmAllWaveReverse_Click);
            // 
            // tsmOneWaveReverse
            // 
            this.tsmOneWaveReverse.Name = "tsmOneWaveReverse";
            resources.ApplyResources(this.tsmOneWaveReverse, "tsmOneWaveReverse");
            this.tsmOneWaveReverse.Click += new System.EventHandler(this.tsmOneWaveReverse_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            resources.ApplyResources(this.toolStripSeparator22, "toolStripSeparator22");
            // 
            // tmsRecoverCurSect
            // 
            this.tmsRecoverCurSect.Name = "tmsRecoverCurSect";
            resources.ApplyResources(this.tmsRecoverCurSect, "tmsRecoverCurSect");
            this.tmsRecoverCurSect.Click += new System.EventHandler(this.tmsRecoverCurSect_Click);
            // 
            // tmsRecoverAllSect
            // 
            this.tmsRecoverAllSect.Name = "tmsRecoverAllSect";
            resources.ApplyResources(this.tmsRecoverAllSect, "tmsRecoverAllSect");
            this.tmsRecoverAllSect.Click += new System.EventHandler(this.tmsRecoverAllSect_Click);
            // 
            // tsmJudgeCurSect
            // 
            this.tsmJudgeCurSect.Name = "tsmJudgeCurSect";
            resources.ApplyResources(this.tsmJudgeCurSect, "tsmJudgeCurSect");
            this.tsmJudgeCurSect.Click += new System.EventHandler(this.tsmJudgeCurSect_Click);
            // 
            // tsmJudgeAllSect
            // 
            this.tsmJudgeAllSect.Name = "tsmJudgeAllSect";
            resources.ApplyResources(this.tsmJudgeAllSect, "tsmJudgeAllSect");
            this.tsmJudgeAllSect.Click += new System.EventHandler(this.tsmJudgeAllSect_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // tsmCurveSmooth
            // 
            this.tsmCurveSmooth.Name = "tsmCurveSmooth";
            resources.ApplyResources(this.tsmCurveSmooth, "tsmCurveSmooth");
            this.tsmCurveSmooth.Click += new System.EventHandler(this.tsmCurveSmooth_Click);
            // 
            // tsmFreqRefine
            // 
            this.tsmFreqRefine.Name = "tsmFreqRefine";
            resources.ApplyResources(this.tsmFreqRefine, "tsmFreqRefine");
            this.tsmFreqRefine.Click += new System.EventHandler(this.tsmFreqRefine_Click);
            // 
            // tsmVAJoint
            // 
            this.tsmVAJoint.Name = "tsmVAJoint";
            resources.ApplyResources(this.tsmVAJoint, "tsmVAJoint");
            this.tsmVAJoint.Click += new System.EventHandler(this.tsmVAJoint_Click);
            // 
            // tsmASJoint
            // 
            this.tsmASJoint.Name = "tsmASJoint";
            resources.ApplyResources(this.tsmASJoint, "tsmASJoint");
            this.tsmASJoint.Click += new System.EventHandler(this.tsmASJoint_Click);
            // 
            // tsmDelayNormalized
            // 
            this.tsmDelayNormalized.Name = "tsmDelayNormalized";
            resources.ApplyResources(this.tsmDelayNormalized, "tsmDelayNormalized");
            this.tsmDelayNormalized.Click += new System.EventHandler(this.tsmDelayNormalized_Click);
            // 
            // tsmGapNormalized
            // 
            this.tsmGapNormalized.Name = "tsmGapNormalized";
            resources.ApplyResources(this.tsmGapNormalized, "tsmGapNormalized");
            this.tsmGapNormalized.Click += new System.EventHandler(this.tsmGapNormalized_Click);
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCurveView,
            this.tsmFreqView,
            this.toolStripSeparator6,
            this.tsmWavesView,
            this.tsmTableView,
            this.tsmGreyView,
            this.tsmMultiView,
            this.tsmMultiWavesView,
            this.tsmMultiGreyView,
            this.tsmIntegrityCategoryIndex,
            this.tsmIsCountIntegrity,
            this.tsmPileDefect,
            this.toolStripSeparator7,
            this.tsbIsShowAmp,
            this.tsbIsShowJudgeLiminalVal,
            this.tsmAnalyseNeedScroll,
            this.toolStripSeparator15,
            this.tsmWaveAmpEnlarge,
            this.tsmWaveAmpShrink,
            this.tsmWaveSpaceWidden,
            this.tsmWaveSpaceNarrow,
            this.toolStripSeparator5,
            this.tsmAnaCurveLayout,
            this.tsmUndoEnable});
            this.tsmView.Name = "tsmView";
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.DropDownOpening += new System.EventHandler(this.tsmView_DropDownOpening);
            // 
            // tsmCurveView
            // 
            this.tsmCurveView.Name = "tsmCurveView";
            resources.ApplyResources(this.tsmCurveView, "tsmCurveView");
            this.tsmCurveView.Click += new System.EventHandler(this.tsmCurveView_Click);
            // 
            // tsmFreqView
            // 
            this.tsmFreqView.Name = "tsmFreqView";
            resources.ApplyResources(this.tsmFreqView, "tsmFreqView");
            this.tsmFreqView.Click += new System.EventHandler(this.tsmFreqView_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsmWavesView
            // 
            this.tsmWavesView.Name = "tsmWavesView";
            resources.ApplyResources(this.tsmWavesView, "tsmWavesView");
            this.tsmWavesView.Click += new System.EventHandler(this.tsmWavesView_Click);
            // 
            // tsmTableView
            // 
            this.tsmTableView.Name = "tsmTableView";
            resources.ApplyResources(this.tsmTableView, "tsmTableView");
            this.tsmTableView.Click += new System.EventHandler(this.tsmTableView_Click);
            // 
            // tsmGreyView
            // 
            this.tsmGreyView.Name = "tsmGreyView";
            resources.ApplyResources(this.tsmGreyView, "tsmGreyView");
            this.tsmGreyView.Click += new System.EventHandler(this.tsmGreyView_Click);
            // 
            // tsmMultiView
            // 
            this.tsmMultiView.Name = "tsmMultiView";
            resources.ApplyResources(this.tsmMultiView, "tsmMultiView");
            this.tsmMultiView.Click += new System.EventHandler(this.tsmMultiView_Click);
            // 
            // tsmMultiWavesView
            // 
            this.tsmMultiWavesView.Name = "tsmMultiWavesView";
            resources.ApplyResources(this.tsmMultiWavesView, "tsmMultiWavesView");
            this.tsmMultiWavesView.Click += new System.EventHandler(this.tsmMultiWavesView_Click);
            // 
            // tsmMultiGreyView
            // 
            this.tsmMultiGreyView.Name = "tsmMultiGreyView";
            resources.ApplyResources(this.tsmMultiGreyView, "tsmMultiGreyView");
            this.tsmMultiGreyView.Click += new System.EventHandler(this.tsmMultiGreyView_Click);
            // 
            // tsmIntegrityCategoryIndex
            // 
            this.tsmIntegrityCategoryIndex.CheckOnClick = true;
            this.tsmIntegrityCategoryIndex.Name = "tsmIntegrityCategoryIndex";
            resources.ApplyResources(this.tsmIntegrityCategoryIndex, "tsmIntegrityCategoryIndex");
            this.tsmIntegrityCategoryIndex.Click += new System.EventHandler(this.tsmIntegrityCategoryIndex_Click);
            // 
            // tsmIsCountIntegrity
            // 
            this.tsmIsCountIntegrity.Name = "tsmIsCountIntegrity";
            resources.ApplyResources(this.tsmIsCountIntegrity, "tsmIsCountIntegrity");
            this.tsmIsCountIntegrity.Click += new System.EventHandler(this.tsmIsCountIntegrity_Click);
            // 
            // tsmPileDefect
            // 
            this.tsmPileDefect.Name = "tsmPileDefect";
            resources.ApplyResources(this.tsmPileDefect, "tsmPileDefect");
            this.tsmPileDefect.Click += new System.EventHandler(this.tsmPileDefect_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // tsbIsShowAmp
            // 
            this.tsbIsShowAmp.CheckOnClick = true;
            this.tsbIsShowAmp.Name = "tsbIsShowAmp";
            resources.ApplyResources(this.tsbIsShowAmp, "tsbIsShowAmp");
            this.tsbIsShowAmp.Click += new System.EventHandler(this.tsbIsShowAmp_Click);
            // 
            // tsbIsShowJudgeLiminalVal
            // 
            this.tsbIsShowJudgeLiminalVal.Name = "tsbIsShowJudgeLiminalVal";
            resources.ApplyResources(this.tsbIsShowJudgeLiminalVal, "tsbIsShowJudgeLiminalVal");
            this.tsbIsShowJudgeLiminalVal.Click += new System.EventHandler(this.tsbIsShowJudgeLiminalVal_Click);
            // 
            // tsmAnalyseNeedScroll
            // 
            this.tsmAnalyseNeedScroll.Name = "tsmAnalyseNeedScroll";
            resources.ApplyResources(this.tsmAnalyseNeedScroll, "tsmAnalyseNeedScroll");
            this.tsmAnalyseNeedScroll.Click += new System.EventHandler(this.tsmAnalyseNeedScroll_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // tsmWaveAmpEnlarge
            // 
            this.tsmWaveAmpEnlarge.Name = "tsmWaveAmpEnlarge";
            resources.ApplyResources(this.tsmWaveAmpEnlarge, "tsmWaveAmpEnlarge");
            this.tsmWaveAmpEnlarge.Click += new System.EventHandler(this.tsbAmpEnlarge_Click);
            // 
            // tsmWaveAmpShrink
            // 
            this.tsmWaveAmpShrink.Name = "tsmWaveAmpShrink";
            resources.ApplyResources(this.tsmWaveAmpShrink, "tsmWaveAmpShrink");
            this.tsmWaveAmpShrink.Click += new System.EventHandler(this.tsbAmpDecrease_Click);
            // 
            // tsmWaveSpaceWidden
            // 
            this.tsmWaveSpaceWidden.Name = "tsmWaveSpaceWidden";
            resources.ApplyResources(this.tsmWaveSpaceWidden, "tsmWaveSpaceWidden");
            this.tsmWaveSpaceWidden.Click += new System.EventHandler(this.tsbYgrow_Click);
            // 
            // tsmWaveSpaceNarrow
            // 
            this.tsmWaveSpaceNarrow.Name = "tsmWaveSpaceNarrow";
            resources.ApplyResources(this.tsmWaveSpaceNarrow, "tsmWaveSpaceNarrow");
            this.tsmWaveSpaceNarrow.Click += new System.EventHandler(this.tsbYshrink_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsmAnaCurveLayout
            // 
            this.tsmAnaCurveLayout.Name = "tsmAnaCurveLayout";
            resources.ApplyResources(this.tsmAnaCurveLayout, "tsmAnaCurveLayout");
            this.tsmAnaCurveLayout.Click += new System.EventHandler(this.tsmAnaCurveLayout_Click);
            // 
            // tsmUndoEnable
            // 
            this.tsmUndoEnable.Name = "tsmUndoEnable";
            resources.ApplyResources(this.tsmUndoEnable, "tsmUndoEnable");
            this.tsmUndoEnable.Click += new System.EventHandler(this.tsmUndoEnable_Click);
            // 
            // tsmTools
            // 
            this.tsmTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmTimeAmend,
            this.tsmVelocityAmend,
            this.tsmDelayAmend,
            this.toolStripSeparator18,
            this.tsmQuickTiltAmend,
            this.tsmLineTiltAmend,
            this.tsmNoLineTiltAmend,
            this.tsmDepthAmend,
            this.toolStripSeparator19,
            this.tsmFilter,
            this.toolStripSeparator9,
            this.tsmCriticalCal,
            this.tsmCustomCurve,
            this.toolStripSeparator10,
            this.tsmFileMerge,
            this.tsmCalc,
            this.tsmLan,
            this.toolStripSeparator21,
            this.tsmOption,
            this.tsDataFmtConvert});
            this.tsmTools.Name = "tsmTools";
            resources.ApplyResources(this.tsmTools, "tsmTools");
            this.tsmTools.DropDownOpening += new System.EventHandler(this.tsmTools_DropDownOpening);
            // 
            // tsmTimeAmend
            // 
            this.tsmTimeAmend.Name = "tsmTimeAmend";
            resources.ApplyResources(this.tsmTimeAmend, "tsmTimeAmend");
            this.tsmTimeAmend.Click += new System.EventHandler(this.tsmTimeAmend_Click);
            // 
            // tsmVelocityAmend
            // 
            this.tsmVelocityAmend.Name = "tsmVelocityAmend";
            resources.ApplyResources(this.tsmVelocityAmend, "tsmVelocityAmend");
            this.tsmVelocityAmend.Click += new System.EventHandler(this.tsmVelocityAmend_Click);
            // 
            // tsmDelayAmend
            // 
            this.tsmDelayAmend.Name = "tsmDelayAmend";
            resources.ApplyResources(this.tsmDelayAmend, "tsmDelayAmend");
            this.tsmDelayAmend.Click += new System.EventHandler(this.tsmDelayAmend_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            // 
            // tsmQuickTiltAmend
            // 
            this.tsmQuickTiltAmend.Name = "tsmQuickTiltAmend";
            resources.ApplyResources(this.tsmQuickTiltAmend, "tsmQuickTiltAmend");
            this.tsmQuickTiltAmend.Click += new System.EventHandler(this.tsmQuickTiltAmend_Click);
            // 
            // tsmLineTiltAmend
            // 
            this.tsmLineTiltAmend.Name = "tsmLineTiltAmend";
            resources.ApplyResources(this.tsmLineTiltAmend, "tsmLineTiltAmend");
            this.tsmLineTiltAmend.Click += new System.EventHandler(this.tsmLineTiltAmend_Click);
            // 
            // tsmNoLineTiltAmend
            // 
            this.tsmNoLineTiltAmend.Name = "tsmNoLineTiltAmend";
            resources.ApplyResources(this.tsmNoLineTiltAmend, "tsmNoLineTiltAmend");
            this.tsmNoLineTiltAmend.Click += new System.EventHandler(this.tsmNoLineTiltAmend_Click);
            // 
            // tsmDepthAmend
            // 
            this.tsmDepthAmend.Name = "tsmDepthAmend";
            resources.ApplyResources(this.tsmDepthAmend, "tsmDepthAmend");
            this.tsmDepthAmend.Click += new System.EventHandler(this.tsmDepthAmend_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            // 
            // tsmFilter
            // 
            this.tsmFilter.Name = "tsmFilter";
            resources.ApplyResources(this.tsmFilter, "tsmFilter");
            this.tsmFilter.Click += new System.EventHandler(this.tsmFilter_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // tsmCriticalCal
            // 
            this.tsmCriticalCal.Name = "tsmCriticalCal";
            resources.ApplyResources(this.tsmCriticalCal, "tsmCriticalCal");
            this.tsmCriticalCal.Click += new System.EventHandler(this.tsmCriticalCal_Click);
            // 
            // tsmCustomCurve
            // 
            this.tsmCustomCurve.Name = "tsmCustomCurve";
            resources.ApplyResources(this.tsmCustomCurve, "tsmCustomCurve");
            this.tsmCustomCurve.Click += new System.EventHandler(this.tsmCustomCurve_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // tsmFileMerge
            // 
            this.tsmFileMerge.Name = "tsmFileMerge";
            resources.ApplyResources(this.tsmFileMerge, "tsmFileMerge");
            this.tsmFileMerge.Click += new System.EventHandler(this.tsmFileMerge_Click);
            // 
            // tsmCalc
            // 
            this.tsmCalc.Name = "tsmCalc";
            resources.ApplyResources(this.tsmCalc, "tsmCalc");
            this.tsmCalc.Click += new System.EventHandler(this.tsmCalc_Click);
            // 
            // tsmLan
            // 
            this.tsmLan.Name = "tsmLan";
            resources.ApplyResources(this.tsmLan, "tsmLan");
            this.tsmLan.Click += new System.EventHandler(this.tsmLan_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            resources.ApplyResources(this.toolStripSeparator21, "toolStripSeparator21");
            // 
            // tsmOption
            // 
            this.tsmOption.Name = "tsmOption";
            resources.ApplyResources(this.tsmOption, "tsmOption");
            this.tsmOption.Click += new System.EventHandler(this.tsmOption_Click);
            // 
            // tsDataFmtConvert
            // 
            this.tsDataFmtConvert.Name = "tsDataFmtConvert";
            resources.ApplyResources(this.tsDataFmtConvert, "tsDataFmtConvert");
            this.tsDataFmtConvert.Click += new System.EventHandler(this.tsDataFmtConvert_Click);
            // 
            // tsmHelp
            // 
            this.tsmHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAbout,
            this.tsmVersionUpdate,
            this.tsmHelpDoc,
            this.toolStripSeparator20,
            this.tsmCloudPlatform,
            this.访问岩联官网ToolStripMenuItem});
            this.tsmHelp.Name = "tsmHelp";
            resources.ApplyResources(this.tsmHelp, "tsmHelp");
            // 
            // tsmAbout
            // 
            this.tsmAbout.Name = "tsmAbout";
            resources.ApplyResources(this.tsmAbout, "tsmAbout");
            this.tsmAbout.Click += new System.EventHandler(this.tsmAbout_Click);
            // 
            // tsmVersionUpdate
            // 
            this.tsmVersionUpdate.Name = "tsmVersionUpdate";
            resources.ApplyResources(this.tsmVersionUpdate, "tsmVersionUpdate");
            this.tsmVersionUpdate.Click += new System.EventHandler(this.tsmVersionUpdate_Click);
            // 
            // tsmHelpDoc
            // 
            this.tsmHelpDoc.Name = "tsmHelpDoc";
            resources.ApplyResources(this.tsmHelpDoc, "tsmHelpDoc");
            this.tsmHelpDoc.Click += new System.EventHandler(this.tsmHelpDoc_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
            // 
            // tsmCloudPlatform
            // 
            this.tsmCloudPlatform.Name = "tsmCloudPlatform";
            resources.ApplyResources(this.tsmCloudPlatform, "tsmCloudPlatform");
            this.tsmCloudPlatform.Click += new System.EventHandler(this.tsmCloudPlatform_Click);
            // 
            // 访问岩联官网ToolStripMenuItem
            // 
            this.访问岩联官网ToolStripMenuItem.Name = "访问岩联官网ToolStripMenuItem";
            resources.ApplyResources(this.访问岩联官网ToolStripMenuItem, "访问岩联官网ToolStripMenuItem");
            this.访问岩联官网ToolStripMenuItem.Click += new System.EventHandler(this.tsmContactUs_Click);
            // 
            // anaWaveS
            // 
            resources.ApplyResources(this.anaWaveS, "anaWaveS");
            this.anaWaveS.AssociatedSplitter = null;
            this.anaWaveS.BackColor = System.Drawing.Color.Transparent;
            this.anaWaveS.CaptionFont = new System.Drawing.Font("微软雅黑", 11.75F, System.Drawing.FontStyle.Bold);
            this.anaWaveS.CaptionHeight = 27;
            this.anaWaveS.Controls.Add(this.pstAnalyserWave);
            this.anaWaveS.CustomColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(184)))), ((int)(((byte)(184)))));
            this.anaWaveS.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.anaWaveS.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.anaWaveS.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.anaWaveS.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.anaWaveS.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.anaWaveS.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.anaWaveS.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.anaWaveS.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.anaWaveS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.Image = null;
            this.anaWaveS.Name = "anaWaveS";
            this.anaWaveS.PanelStyle = BSE.Windows.Forms.PanelStyle.Flat;
            this.tableLayoutPanel1.SetRowSpan(this.anaWaveS, 2);
            this.anaWaveS.ShowExpandIcon = true;
            this.anaWaveS.ShowTransparentBackground = false;
            this.anaWaveS.ToolTipTextCloseIcon = null;
            this.anaWaveS.ToolTipTextExpandIconPanelCollapsed = null;
            this.anaWaveS.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // pstAnalyserWave
            // 
            resources.ApplyResources(this.pstAnalyserWave, "pstAnalyserWave");
            this.pstAnalyserWave.BackColor = System.Drawing.Color.White;
            this.pstAnalyserWave.Name = "pstAnalyserWave";
            // 
            // prjInfo
            // 
            resources.ApplyResources(this.prjInfo, "prjInfo");
            this.prjInfo.AssociatedSplitter = null;
            this.prjInfo.BackColor = System.Drawing.Color.Transparent;
            this.prjInfo.CaptionFont = new System.Drawing.Font("微软雅黑", 11.75F, System.Drawing.FontStyle.Bold);
            this.prjInfo.CaptionHeight = 27;
            this.prjInfo.Controls.Add(this.gbPile);
            this.prjInfo.CustomColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(184)))), ((int)(((byte)(184)))));
            this.prjInfo.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.prjInfo.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.prjInfo.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.prjInfo.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.prjInfo.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.prjInfo.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.prjInfo.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.prjInfo.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.prjInfo.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.prjInfo.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.prjInfo.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.prjInfo.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.prjInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.prjInfo.Image = null;
            this.prjInfo.Name = "prjInfo";
            this.prjInfo.PanelStyle = BSE.Windows.Forms.PanelStyle.Flat;
            this.prjInfo.ShowExpandIcon = true;
            this.prjInfo.ShowTransparentBackground = false;
            this.prjInfo.ToolTipTextCloseIcon = null;
            this.prjInfo.ToolTipTextExpandIconPanelCollapsed = null;
            this.prjInfo.ToolTipTextExpandIconPanelExpanded = null;
            this.prjInfo.CloseClick += new System.EventHandler<System.EventArgs>(this.prjInfo_CloseClick);
            this.prjInfo.ExpandClick += new System.EventHandler<System.EventArgs>(this.prjInfo_ExpandClick);
            this.prjInfo.Resize += new System.EventHandler(this.prjInfo_Resize);
            // 
            // gbPile
            // 
            resources.ApplyResources(this.gbPile, "gbPile");
            this.gbPile.Controls.Add(this.panel1);
            this.gbPile.Name = "gbPile";
            this.gbPile.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnSectSwitch);
            this.panel1.Controls.Add(this.cbPSDUnit);
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.txtheightDiffer);
            this.panel1.Controls.Add(this.cmbPileType);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.lvDescript);
            this.panel1.Controls.Add(this.txtPileD2);
            this.panel1.Controls.Add(this.lbDescript);
            this.panel1.Controls.Add(this.cbSelectedPlane);
            this.panel1.Controls.Add(this.lbSect);
            this.panel1.Controls.Add(this.txtTestDepth);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtPileD);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.cmbTestMethod);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.cbStandard);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.cbIntegrity);
            this.panel1.Controls.Add(this.cbPileShape);
            this.panel1.Controls.Add(this.txtPileNo);
            this.panel1.Controls.Add(this.txtMove);
            this.panel1.Controls.Add(this.txtSpace);
            this.panel1.Controls.Add(this.txtPileLen);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Name = "panel1";
            // 
            // btnSectSwitch
            // 
            resources.ApplyResources(this.btnSectSwitch, "btnSectSwitch");
            this.btnSectSwitch.Image = global::TorleRo.Properties.Resources.剖面切换;
            this.btnSectSwitch.Name = "btnSectSwitch";
            this.btnSectSwitch.UseVisualStyleBackColor = true;
            this.btnSectSwitch.Click += new System.EventHandler(this.tsbSectSwitch_Click);
            // 
            // cbPSDUnit
            // 
            resources.ApplyResources(this.cbPSDUnit, "cbPSDUnit");
            this.cbPSDUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPSDUnit.FormattingEnabled = true;
            this.cbPSDUnit.Name = "cbPSDUnit";
            this.cbPSDUnit.SelectionChangeCommitted += new System.EventHandler(this.cbPSDUnit_SelectionChangeCommitted);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // txtheightDiffer
            // 
            this.txtheightDiffer.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtheightDiffer, "txtheightDiffer");
            this.txtheightDiffer.Name = "txtheightDiffer";
            // 
            // cmbPileType
            // 
            resources.ApplyResources(this.cmbPileType, "cmbPileType");
            this.cmbPileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPileType.FormattingEnabled = true;
            this.cmbPileType.Name = "cmbPileType";
            this.cmbPileType.SelectionChangeCommitted += new System.EventHandler(this.cmbPileType_SelectionChangeCommitted);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // lvDescript
            // 
            resources.ApplyResources(this.lvDescript, "lvDescript");
            this.lvDescript.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvDescript.FullRowSelect = true;
            this.lvDescript.GridLines = true;
            this.lvDescript.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvDescript.HideSelection = false;
            this.lvDescript.MultiSelect = false;
            this.lvDescript.Name = "lvDescript";
            this.lvDescript.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvDescript.UseCompatibleStateImageBehavior = false;
            this.lvDescript.View = System.Windows.Forms.View.Details;
            this.lvDescript.DoubleClick += new System.EventHandler(this.lvDescript_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // txtPileD2
            // 
            this.txtPileD2.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtPileD2, "txtPileD2");
            this.txtPileD2.Name = "txtPileD2";
            this.txtPileD2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPileD2_Leave);
            this.txtPileD2.Leave += new System.EventHandler(this.txtPileD2_Leave);
            // 
            // lbDescript
            // 
            resources.ApplyResources(this.lbDescript, "lbDescript");
            this.lbDescript.Name = "lbDescript";
            // 
            // cbSelectedPlane
            // 
            resources.ApplyResources(this.cbSelectedPlane, "cbSelectedPlane");
            this.cbSelectedPlane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectedPlane.FormattingEnabled = true;
            this.cbSelectedPlane.Name = "cbSelectedPlane";
            this.cbSelectedPlane.SelectionChangeCommitted += new System.EventHandler(this.cbSelectedPlane_SelectionChangeCommitted);
            // 
            // lbSect
            // 
            resources.ApplyResources(this.lbSect, "lbSect");
            this.lbSect.Name = "lbSect";
            // 
            // txtTestDepth
            // 
            this.txtTestDepth.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtTestDepth, "txtTestDepth");
            this.txtTestDepth.Name = "txtTestDepth";
            this.txtTestDepth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTestDepth_Leave);
            this.txtTestDepth.Leave += new System.EventHandler(this.txtTestDepth_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtPileD
            // 
            this.txtPileD.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtPileD, "txtPileD");
            this.txtPileD.Name = "txtPileD";
            this.txtPileD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPileD_Leave);
            this.txtPileD.Leave += new System.EventHandler(this.txtPileD_Leave);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbTestMethod
            // 
            resources.ApplyResources(this.cmbTestMethod, "cmbTestMethod");
            this.cmbTestMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cmbTestMethod.FormattingEnabled = true;
            this.cmbTestMethod.Items.AddRange(new object[] {
            resources.GetString("cmbTestMethod.Items"),
            resources.GetString("cmbTestMethod.Items1"),
            resources.GetString("cmbTestMethod.Items2")});
            this.cmbTestMethod.Name = "cmbTestMethod";
            this.cmbTestMethod.SelectionChangeCommitted += new System.EventHandler(this.cbStandard_SelectionChangeCommitted);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // cbStandard
            // 
            resources.ApplyResources(this.cbStandard, "cbStandard");
            this.cbStandard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStandard.FormattingEnabled = true;
            this.cbStandard.Name = "cbStandard";
            this.cbStandard.SelectionChangeCommitted += new System.EventHandler(this.cbStandard_SelectionChangeCommitted);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbIntegrity
            // 
            resources.ApplyResources(this.cbIntegrity, "cbIntegrity");
            this.cbIntegrity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIntegrity.FormattingEnabled = true;
            this.cbIntegrity.Name = "cbIntegrity";
            this.cbIntegrity.SelectionChangeCommitted += new System.EventHandler(this.cbIntegrity_SelectionChangeCommitted);
            // 
            // cbPileShape
            // 
            resources.ApplyResources(this.cbPileShape, "cbPileShape");
            this.cbPileShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPileShape.FormattingEnabled = true;
            this.cbPileShape.Name = "cbPileShape";
            this.cbPileShape.SelectionChangeCommitted += new System.EventHandler(this.cbPileShape_SelectionChangeCommitted);
            // 
            // txtPileNo
            // 
            this.txtPileNo.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtPileNo, "txtPileNo");
            this.txtPileNo.Name = "txtPileNo";
            this.txtPileNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPileNo_Leave);
            this.txtPileNo.Leave += new System.EventHandler(this.txtPileNo_Leave);
            // 
            // txtMove
            // 
            this.txtMove.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtMove, "txtMove");
            this.txtMove.Name = "txtMove";
            this.txtMove.ReadOnly = true;
            this.txtMove.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSpace_Leave);
            this.txtMove.Leave += new System.EventHandler(this.txtSpace_Leave);
            // 
            // txtSpace
            // 
            this.txtSpace.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtSpace, "txtSpace");
            this.txtSpace.Name = "txtSpace";
            this.txtSpace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSpace_Leave);
            this.txtSpace.Leave += new System.EventHandler(this.txtSpace_Leave);
            // 
            // txtPileLen
            // 
            this.txtPileLen.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtPileLen, "txtPileLen");
            this.txtPileLen.Name = "txtPileLen";
            this.txtPileLen.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPileLen_Leave);
            this.txtPileLen.Leave += new System.EventHandler(this.txtPileLen_Leave);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // wave
            // 
            resources.ApplyResources(this.wave, "wave");
            this.wave.AssociatedSplitter = null;
            this.wave.BackColor = System.Drawing.Color.Transparent;
            this.wave.CaptionFont = new System.Drawing.Font("微软雅黑", 11.75F, System.Drawing.FontStyle.Bold);
            this.wave.CaptionHeight = 27;
            this.wave.Controls.Add(this.pstMultiWavesView);
            this.wave.Controls.Add(this.sbWaveTrack);
            this.wave.Controls.Add(this.pstMultiAnaView);
            this.wave.Controls.Add(this.pstMultiPileDefectView);
            this.wave.Controls.Add(this.pstDataTable);
            this.wave.Controls.Add(this.splitter4);
            this.wave.Controls.Add(this.pstListWave);
            this.wave.Controls.Add(this.splitter3);
            this.wave.Controls.Add(this.pstPointWave);
            this.wave.CustomColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(184)))), ((int)(((byte)(184)))));
            this.wave.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.wave.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.wave.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.wave.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.wave.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.wave.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.wave.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.wave.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.wave.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.wave.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.wave.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.wave.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.wave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.wave.Image = null;
            this.wave.Name = "wave";
            this.wave.PanelStyle = BSE.Windows.Forms.PanelStyle.Flat;
            this.tableLayoutPanel1.SetRowSpan(this.wave, 2);
            this.wave.ShowExpandIcon = true;
            this.wave.ShowTransparentBackground = false;
            this.wave.ToolTipTextCloseIcon = null;
            this.wave.ToolTipTextExpandIconPanelCollapsed = null;
            this.wave.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // pstMultiWavesView
            // 
            this.pstMultiWavesView.BackColor = System.Drawing.Color.White;
            this.pstMultiWavesView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            resources.ApplyResources(this.pstMultiWavesView, "pstMultiWavesView");
            this.pstMultiWavesView.Name = "pstMultiWavesView";
            this.pstMultiWavesView.UseWaitCursor = true;
            // 
            // sbWaveTrack
            // 
            resources.ApplyResources(this.sbWaveTrack, "sbWaveTrack");
            this.sbWaveTrack.Name = "sbWaveTrack";
            this.sbWaveTrack.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbWaveTrack_Scroll);
            // 
            // pstMultiAnaView
            // 
            this.pstMultiAnaView.BackColor = System.Drawing.Color.White;
            this.pstMultiAnaView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            resources.ApplyResources(this.pstMultiAnaView, "pstMultiAnaView");
            this.pstMultiAnaView.Name = "pstMultiAnaView";
            this.pstMultiAnaView.UseWaitCursor = true;
            // 
            // pstMultiPileDefectView
            // 
            this.pstMultiPileDefectView.BackColor = System.Drawing.Color.White;
            this.pstMultiPileDefectView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            resources.ApplyResources(this.pstMultiPileDefectView, "pstMultiPileDefectView");
            this.pstMultiPileDefectView.Name = "pstMultiPileDefectView";
            this.pstMultiPileDefectView.UseWaitCursor = true;
            // 
            // pstDataTable
            // 
            resources.ApplyResources(this.pstDataTable, "pstDataTable");
            this.pstDataTable.Name = "pstDataTable";
            // 
            // splitter4
            // 
            this.splitter4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.splitter4, "splitter4");
            this.splitter4.Name = "splitter4";
            this.splitter4.TabStop = false;
            // 
            // pstListWave
            // 
            resources.ApplyResources(this.pstListWave, "pstListWave");
            this.pstListWave.BackColor = System.Drawing.Color.White;
            this.pstListWave.Name = "pstListWave";
            // 
            // splitter3
            // 
            this.splitter3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.splitter3, "splitter3");
            this.splitter3.Name = "splitter3";
            this.splitter3.TabStop = false;
            // 
            // pstPointWave
            // 
            resources.ApplyResources(this.pstPointWave, "pstPointWave");
            this.pstPointWave.BackColor = System.Drawing.Color.White;
            this.pstPointWave.Name = "pstPointWave";
            // 
            // timerUpdate
            // 
            this.timerUpdate.Enabled = true;
            this.timerUpdate.Interval = 1000;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // imgListPiles
            // 
            this.imgListPiles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListPiles.ImageStream")));
            this.imgListPiles.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListPiles.Images.SetKeyName(0, "newfile.png");
            this.imgListPiles.Images.SetKeyName(1, "editfile.png");
            this.imgListPiles.Images.SetKeyName(2, "okfile.png");
            this.imgListPiles.Images.SetKeyName(3, "axisLength.png");
            this.imgListPiles.Images.SetKeyName(4, "axisTime.png");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuDeleteCurFile,
            this.tsMenuCopyPileFile,
            this.tsMenuRename,
            this.tsMenuSelect,
            this.toolStripSeparator17,
            this.tsMenuSortNameUp,
            this.tsMenuSortNameDown});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Click += new System.EventHandler(this.contextMenuStrip_Click);
            // 
            // tsMenuDeleteCurFile
            // 
            this.tsMenuDeleteCurFile.Name = "tsMenuDeleteCurFile";
            resources.ApplyResources(this.tsMenuDeleteCurFile, "tsMenuDeleteCurFile");
            this.tsMenuDeleteCurFile.Click += new System.EventHandler(this.tsMenuDeleteCurFile_Click);
            // 
            // tsMenuCopyPileFile
            // 
            this.tsMenuCopyPileFile.Name = "tsMenuCopyPileFile";
            resources.ApplyResources(this.tsMenuCopyPileFile, "tsMenuCopyPileFile");
            this.tsMenuCopyPileFile.Click += new System.EventHandler(this.tsMenuCopyPileFile_Click);
            // 
            // tsMenuRename
            // 
            this.tsMenuRename.Name = "tsMenuRename";
            resources.ApplyResources(this.tsMenuRename, "tsMenuRename");
            this.tsMenuRename.Click += new System.EventHandler(this.tsMenuRename_Click);
            // 
            // tsMenuSelect
            // 
            this.tsMenuSelect.Name = "tsMenuSelect";
            resources.ApplyResources(this.tsMenuSelect, "tsMenuSelect");
            this.tsMenuSelect.Click += new System.EventHandler(this.tsMenuSelect_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            // 
            // tsMenuSortNameUp
            // 
            this.tsMenuSortNameUp.Name = "tsMenuSortNameUp";
            resources.ApplyResources(this.tsMenuSortNameUp, "tsMenuSortNameUp");
            this.tsMenuSortNameUp.Click += new System.EventHandler(this.tsMenuSort_Click);
            // 
            // tsMenuSortNameDown
            // 
            this.tsMenuSortNameDown.Name = "tsMenuSortNameDown";
            resources.ApplyResources(this.tsMenuSortNameDown, "tsMenuSortNameDown");
            this.tsMenuSortNameDown.Click += new System.EventHandler(this.tsMenuSort_Click);
            // 
            // ExplorePanel
            // 
            resources.ApplyResources(this.ExplorePanel, "ExplorePanel");
            this.ExplorePanel.AssociatedSplitter = null;
            this.ExplorePanel.BackColor = System.Drawing.Color.Transparent;
            this.ExplorePanel.CaptionFont = new System.Drawing.Font("微软雅黑", 11.75F, System.Drawing.FontStyle.Bold);
            this.ExplorePanel.CaptionHeight = 27;
            this.ExplorePanel.Controls.Add(this.label19);
            this.ExplorePanel.Controls.Add(this.cbxFileTypePSS);
            this.ExplorePanel.Controls.Add(this.cbxFileTypePST);
            this.ExplorePanel.Controls.Add(this.lbAnaCnt);
            this.ExplorePanel.Controls.Add(this.cmbPrjList);
            this.ExplorePanel.Controls.Add(this.lvPileList);
            this.ExplorePanel.Controls.Add(this.label25);
            this.ExplorePanel.CustomColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(184)))), ((int)(((byte)(184)))));
            this.ExplorePanel.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.ExplorePanel.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.ExplorePanel.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.ExplorePanel.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.ExplorePanel.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.ExplorePanel.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.ExplorePanel.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.ExplorePanel.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.ExplorePanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.Image = null;
            this.ExplorePanel.Name = "ExplorePanel";
            this.ExplorePanel.PanelStyle = BSE.Windows.Forms.PanelStyle.Flat;
            this.ExplorePanel.ShowExpandIcon = true;
            this.ExplorePanel.ShowTransparentBackground = false;
            this.ExplorePanel.ToolTipTextCloseIcon = null;
            this.ExplorePanel.ToolTipTextExpandIconPanelCollapsed = null;
            this.ExplorePanel.ToolTipTextExpandIconPanelExpanded = null;
            this.ExplorePanel.ExpandClick += new System.EventHandler<System.EventArgs>(this.ExplorePanel_ExpandClick);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // cbxFileTypePSS
            // 
            resources.ApplyResources(this.cbxFileTypePSS, "cbxFileTypePSS");
            this.cbxFileTypePSS.Name = "cbxFileTypePSS";
            this.cbxFileTypePSS.UseVisualStyleBackColor = true;
            this.cbxFileTypePSS.CheckedChanged += new System.EventHandler(this.cmbPrjList_Sele);
            // 
            // cbxFileTypePST
            // 
            resources.ApplyResources(this.cbxFileTypePST, "cbxFileTypePST");
            this.cbxFileTypePST.Checked = true;
            this.cbxFileTypePST.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxFileTypePST.Name = "cbxFileTypePST";
            this.cbxFileTypePST.UseVisualStyleBackColor = true;
            this.cbxFileTypePST.CheckedChanged += new System.EventHandler(this.cmbPrjList_Sele);
            // 
            // lbAnaCnt
            // 
            resources.ApplyResources(this.lbAnaCnt, "lbAnaCnt");
            this.lbAnaCnt.Name = "lbAnaCnt";
            this.lbAnaCnt.Tag = "已分析文件/总文件";
            // 
            // cmbPrjList
            // 
            resources.ApplyResources(this.cmbPrjList, "cmbPrjList");
            this.cmbPrjList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrjList.FormattingEnabled = true;
            this.cmbPrjList.Name = "cmbPrjList";
            this.cmbPrjList.SelectedIndexChanged += new System.EventHandler(this.cmbPrjList_SelectedIndexChanged);
            // 
            // lvPileList
            // 
            resources.ApplyResources(this.lvPileList, "lvPileList");
            this.lvPileList.BackColor = System.Drawing.SystemColors.Window;
            this.lvPileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.lvPileList.FullRowSelect = true;
            this.lvPileList.GridLines = true;
            this.lvPileList.MultiSelect = false;
            this.lvPileList.Name = "lvPileList";
            this.lvPileList.SmallImageList = this.imgListPiles;
            this.lvPileList.UseCompatibleStateImageBehavior = false;
            this.lvPileList.View = System.Windows.Forms.View.Details;
            this.lvPileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPileList_ColumnClick);
            this.lvPileList.SelectedIndexChanged += new System.EventHandler(this.lvPileList_SelectedIndexChanged);
            this.lvPileList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvPileList_MouseClick);
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.ExplorePanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.anaWaveS, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.prjInfo, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.wave, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // GarneNix
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mainMenu);
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "GarneNix";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GarneNix_FormClosing);
            this.Load += new System.EventHandler(this.GarneNix_Load);
            this.SizeChanged += new System.EventHandler(this.GarneNix_SizeChanged);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.anaWaveS.ResumeLayout(false);
            this.prjInfo.ResumeLayout(false);
            this.gbPile.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.wave.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ExplorePanel.ResumeLayout(false);
            this.ExplorePanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
