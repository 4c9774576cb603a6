/*
 * Handles the File, Edit and View menus of the main form, working through the shared Ctrller
 * object that holds the loaded test data and its UI settings. File handlers save the data through
 * a background worker, pass the controller to a print form for printing and export, or open
 * selected files to build Word reports. Edit handlers change waves through the controller and then
 * recompute standards for the current section or for all data. View handlers store a mode number
 * in showMode and rebuild views. The DropDownOpening handlers run before each menu shows and set
 * enabled and check states from the controller.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using TorleRo.pstReport;
using TorleRo.Properties;

namespace TorleRo
{
    public partial class GarneNix : Form
    {
        /// <summary>
        /// Saves the loaded data under a new name and then tries to reselect the saved file in the
        /// pile list. The length check, the save dialog, the background save and the reselection
        /// follow in that order.
        /// </summary>
        private void tsmSaveAs_Click(object sender, EventArgs e)
        {
            // Keeps this initial value when the dialog is not confirmed, so the reselection loop
            // below compares list tags against it rather than against a chosen path.
            string savedFileName = "-1a";
            //音频数据长度截取检查
            if (!Ctrller.CheckSectionTestLen())
            {
                // When the length check fails the user may still save by choosing Yes; any other
                // answer ends the handler with nothing saved and no reselection.
                DialogResult result = MessageBox.Show(Resources.GarneNix_tsmSave_CheckSectionLen, Resources.GarneNix_Prompt, MessageBoxButtons.YesNo);
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PST_2_OPEN, true);
            cso.Filter = Resources.SaveAs_Filter_PST_PSS;
            // Picks entry 2 of the resource filter as the default type; the name below is offered
            // without its extension.
            cso.FilterIndex = 2;
            cso.RestoreDirectory = true;
            cso.FileName = Path.GetFileNameWithoutExtension(Ctrller?.CurFileName);
            if (cso.ShowDialog() == DialogResult.OK)
            {
                // Shows the progress bar and resets it to zero with the progress text before the
                // worker starts.
                statusProgressBar.Visible = true;
                toolStripSpace.Visible = true;
                toolStripSpace.ForeColor = Color.Black;
                toolStripSpace.Text = Resources.GarneNix_Progress;
                statusProgressBar.Value = 0;
                savedFileName = cso.FileName;
                int func = 0;
                // SaveFile's result selects the job code handed to the worker: true gives
                // BJG_SL_WRITE, false gives BJG_WRITE.
                if (Ctrller.SaveFile(cso.FileName))
                    func = (int)BjgFunc.BJG_SL_WRITE;
                else
                    func = (int)BjgFunc.BJG_WRITE;
                // RunWorkerAsync throws when the worker is already running, so while it is busy
                // the worker job for this save is skipped instead.
                if (!_bgwSaveStatus.IsBusy)
                    _bgwSaveStatus.RunWorkerAsync(func);
            }

            //恢复选中
            cmbPrjList_SelectedIndexChanged(null, null);
            // Selects the first pile-list item whose Tag equals the saved path and scrolls it into
            // view. The cast needs each Tag to be a string or null, and string == compares text
            // exactly, so a path differing only in letter case does not match.
            for (int i = 0; i < lvPileList.Items.Count; i++)
            {
                if ((string)lvPileList.Items[i].Tag == savedFileName)
                {
                    lvPileList.Items[i].Selected = true;
                    lvPileList.Items[i].EnsureVisible();
                    break;
                }
            }
        }

        /// <summary>
        /// Opens the print setup form modally on the current controller, only when data is loaded,
        /// and reloads project info after the form is disposed.
        /// </summary>
        private void tmsPrintSetup_Click(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
            {
            }
            else
            {
                // A ref argument must be a variable of the parameter's own type, so the controller
                // is first stored in an object local; the same step comes before every
                // FENROZOFrmPrint and Init call in this file.
                object tmpClass = Ctrller;
                FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
                frmPrint.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is released
                // here.
                frmPrint.Dispose();
                ProjectInfoLoad();
            }
        }

        /// <summary>
        /// Builds a print form without showing it, calls PrintFunc(false) on it directly and then
        /// disposes it.
        /// </summary>
        private void tsmPrintPreview_Click(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
            {
            }
            else
            {
                object tmpClass = Ctrller;
                FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
                frmPrint.PrintFunc(false); ;                
                frmPrint.Dispose();
            }
        }

        /// <summary>
        /// Exports the loaded data with ExportWordMode1 through a print form that is never shown;
        /// the picture export below follows the same steps.
        /// </summary>
        private void tsmPrintToWrod_Click(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
            {

            }
            else
            {
                object tmpClass = Ctrller;
                FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass); 
                frmPrint.ExportWordMode1();
            }
        }

        private void tsmPrintToPic_Click(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
            {
            }
            else
            {
                object tmpClass = Ctrller;
                FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
                frmPrint.ExportPicMode();
            }
        }

        /// <summary>
        /// Word export mode 1: the user picks one or more files and then an output path, and
        /// cancelling either dialog ends the handler. Only the first picked file builds the
        /// controller for the print form, while the whole list goes to ExportWordDefaultMode; the
        /// success message appears only when that returns true.
        /// </summary>
        private void tsmExportWrod1_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PSS_OPEN_1, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() == DialogResult.Cancel) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;
            CusSaveOpen csswd = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_1_SAVE, true);
            csswd.Filter = Resources.GarneNix_DocFmt;
            if (csswd.ShowDialog() == DialogResult.Cancel)
                return;
            // A null PstData after loading the first file is treated as a load failure: an error
            // box is shown and no export runs.
            CPSTController ctrller = new CPSTController(kfgFile[0]);
            if (ctrller?.PstData == null)
            {
                MessageBox.Show(Resources.GarneNix_LoadFileFail, Resources.GarneNix_ErrorInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            object tmpClass = ctrller;
            FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
            if (!frmPrint.ExportWordDefaultMode(kfgFile, csswd.FileName)) return;
            MessageBox.Show(Resources.GarneNix_ExportWrodSuccess, Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Mode 2 loads no file: CPSTReport is built with null and gets all selected paths and the
        /// output name; its result is not checked and no message follows.
        /// </summary>
        private void tsmExportWrod2_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PSS_OPEN_2, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() == DialogResult.Cancel) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;
            CusSaveOpen csswd = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_2_SAVE, true);
            csswd.Filter = Resources.GarneNix_SingleReport;
            if (csswd.ShowDialog() == DialogResult.Cancel) return;
            CPSTReport _report = new CPSTReport(null);
            _report.ExportWordMode2(true, kfgFile, csswd.FileName);
        }

        /// <summary>
        /// Follows mode 1 with ExportWordMode3, except that the first dialog must return OK rather
        /// than merely not Cancel, and success shows no message.
        /// </summary>
        private void tsmExportWrod3_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PSS_OPEN_3, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() != DialogResult.OK) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;
            CusSaveOpen csswd = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_3_SAVE, true);
            csswd.Filter = Resources.GarneNix_IntegrityTestReport;
            if (csswd.ShowDialog() == DialogResult.Cancel) return;
            CPSTController ctrller = new CPSTController(kfgFile[0]);
            if (ctrller?.PstData == null)
            {
                MessageBox.Show(Resources.GarneNix_LoadFileFail, Resources.GarneNix_ErrorInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            object tmpClass = ctrller;
            FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
            if (!frmPrint.ExportWordMode3(kfgFile, csswd.FileName)) return;
        }

        /// <summary>
        /// Modes 4 and 5 skip loading a file and pass the form's current Ctrller to CPSTReport
        /// along with the selected paths and output name.
        /// </summary>
        private void tsmExportWrod4_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PSS_OPEN_4, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() == DialogResult.Cancel) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;
            CusSaveOpen csswd = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_4_SAVE, true);
            csswd.Filter = Resources.GarneNix_SummaryOfResults;
            if (csswd.ShowDialog() == DialogResult.Cancel) return;
            object tmpClass = Ctrller;
            CPSTReport _report = new CPSTReport(tmpClass);
            _report.ExportWordMode4(true, kfgFile, csswd.FileName);
        }

        /// <summary>
        /// Differs from mode 4 only in its dialog ids, the docx filter and the call to
        /// ExportWordMode5.
        /// </summary>
        private void tsmExportWrod5_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PSS_OPEN_5, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() == DialogResult.Cancel) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;
            CusSaveOpen csswd = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_5_SAVE, true);
            csswd.Filter = Resources.Fenrozo_DocxFilter;
            if (csswd.ShowDialog() == DialogResult.Cancel) return;
            object tmpClass = Ctrller;
            CPSTReport _report = new CPSTReport(tmpClass);
            _report.ExportWordMode5(true, kfgFile, csswd.FileName);
        }

        /// <summary>
        /// Mode 6 follows mode 1: the first file builds the print form, all files go to
        /// ExportWordMode6, and the message shows only on true.
        /// </summary>
        private void tsmExportWrod6_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PST_6_OPEN, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() == DialogResult.Cancel) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;

            CusSaveOpen cssWord = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_6_SAVE, true);
            cssWord.Filter = Resources.Fenrozo_DocxFilter;
            if (cssWord.ShowDialog() == DialogResult.Cancel) return;
            CPSTController ctrller = new CPSTController(kfgFile[0]);
            if (ctrller?.PstData == null) {
                MessageBox.Show(Resources.GarneNix_LoadFileFail, Resources.GarneNix_ErrorInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            object tmpClass = ctrller;
            FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
            if(!frmPrint.ExportWordMode6(kfgFile, cssWord.FileName)) return;
            MessageBox.Show(Resources.GarneNix_ExportWrodSuccess, Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Mode 61 repeats mode 6 with its own dialog ids and filter; PstData is read without ?.
        /// here, which is fine because new never yields null.
        /// </summary>
        private void tsmExportWrod61_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PST_61_OPEN, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() == DialogResult.Cancel) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;
            CusSaveOpen cssWord = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_61_SAVE, true);
            cssWord.Filter = Resources.GarneNix_ExportDocx_0;
            if (cssWord.ShowDialog() == DialogResult.Cancel) return;
            CPSTController ctrller = new CPSTController(kfgFile[0]);
            if (ctrller.PstData == null)
            {
                MessageBox.Show(Resources.GarneNix_LoadFileFail, Resources.GarneNix_ErrorInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            object tmpClass = ctrller;
            FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
            if (frmPrint.ExportWordMode61(kfgFile, cssWord.FileName))
            {
                MessageBox.Show(Resources.GarneNix_ExportWrodSuccess, Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Mode 7 repeats mode 6 with its own ids, filter and ExportWordMode7.
        /// </summary>
        private void tsmExportWrod7_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PST_7_OPEN, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() == DialogResult.Cancel) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;
            CusSaveOpen cssWord = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_7_SAVE, true);
            cssWord.Filter = Resources.GarneNix_ExportDocx_1;
            if (cssWord.ShowDialog() == DialogResult.Cancel) return;
            CPSTController ctrller = new CPSTController(kfgFile[0]);
            if (ctrller?.PstData == null)
            {
                MessageBox.Show(Resources.GarneNix_LoadFileFail, Resources.GarneNix_ErrorInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            object tmpClass = ctrller;
            FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
            if (!frmPrint.ExportWordMode7(kfgFile, cssWord.FileName)) return;
            MessageBox.Show(Resources.GarneNix_ExportWrodSuccess, Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Mode 8 repeats mode 6 with its own ids, filter and ExportWordMode8.
        /// </summary>
        private void tsmExportWrod8_Click(object sender, EventArgs e)
        {
            CusSaveOpen cso = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PST_8_OPEN, false);
            cso.FileName = "";
            cso.Filter = Resources.GarneNix_PssFile;
            cso.Multiselect = true;
            if (cso.ShowDialog() == DialogResult.Cancel) return;            //返回选择的文件名
            string[] kfgFile = cso.FileNames;
            CusSaveOpen cssWord = new CusSaveOpen((int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_DOC_8_SAVE, true);
            cssWord.Filter = Resources.GarneNix_ExportDocx_2;
            if (cssWord.ShowDialog() == DialogResult.Cancel) return;
            CPSTController ctrller = new CPSTController(kfgFile[0]);
            if (ctrller?.PstData == null)
            {
                MessageBox.Show(Resources.GarneNix_LoadFileFail, Resources.GarneNix_ErrorInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            object tmpClass = ctrller;
            FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
            if (frmPrint.ExportWordMode8(kfgFile, cssWord.FileName))
            {
                MessageBox.Show(Resources.GarneNix_ExportWrodSuccess, Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens the project report form modally; it is not given the controller, so no loaded file
        /// is needed here.
        /// </summary>
        private void tsmExpotProjReport_Click(object sender, EventArgs e)
        {
            FENROZOFrmProjectReport expoortReportFrm = new FENROZOFrmProjectReport();
            expoortReportFrm.ShowDialog();
        }

        /// <summary>
        /// The Excel export returns silently when no data is loaded.
        /// </summary>
        private void tsmExportExcelMode1_Click(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
            {
                return;
            }
            object tmpClass = Ctrller;
            FENROZOFrmPrint frmPrint = new FENROZOFrmPrint(ref tmpClass);
            frmPrint.ExportExcelMode1();
        }

        /// <summary>
        /// Reopens a recent file named by the clicked item's text, but only when that text is in
        /// _openFileList. For example "P1.PST" lowers to ".pst", which ticks the PST box and clears
        /// PSS, while any other extension clears both. The file is then loaded, the project list
        /// rebuilt and the matching pile selected by Tag.
        /// </summary>
        private void openRecentFile_Click(object sender, EventArgs e)
        {
            string strPath = "";
            ToolStripMenuItem _item = (ToolStripMenuItem) sender;
            strPath = _item.Text;
            foreach (string value in _openFileList)
            {
                if (value.Equals(strPath))
                {
                    statusBarInfo.Text = $"{Resources.GarneNix_tsmOpen_Click_BarInfo} {strPath}";
                    //修改导出类型复选框
                    bool pst = Path.GetExtension(strPath).ToLower().Equals(".pst");
                    bool pss = Path.GetExtension(strPath).ToLower().Equals(".pss");
                    cbxFileTypePST.Checked = pst;
                    cbxFileTypePSS.Checked = pss;
                    // The order is load, rebuild the project list, then search the pile list for
                    // the same path.
                    LoadFile(strPath);
                    initProjList();
                    //定位到对应bjg
                    for (int i = 0; i < lvPileList.Items.Count; i++)
                    {
                        if ((string)lvPileList.Items[i].Tag == strPath)
                        {
                            lvPileList.Items[i].Selected = true;
                            lvPileList.Items[i].EnsureVisible();
                            break;
                        }
                    }
                    // Stops at the first matching entry, so duplicate entries still cause a single
                    // load.
                    break;
                }
            }
        }

        /// <summary>
        /// Application.Exit closes all forms on the application's message loops.
        /// </summary>
        private void tsmExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
    }

    partial class GarneNix
    {
        /// <summary>
        /// Runs as the Edit menu opens: every menu item is enabled only when data is loaded, undo
        /// and redo also need a positive operation count, and the recover items are hidden on each
        /// opening. The joint and normalisation check marks are then read from UIParam.
        /// </summary>
        private void tsmEdit_DropDownOpening(object sender, EventArgs e)
        {
            //文件是否加载
            bool isFileOpened = Ctrller?.PstData != null;
            foreach (object item in this.tsmEdit.DropDownItems)
            {
                var menu = item as ToolStripMenuItem;
                if (menu != null) menu.Enabled = isFileOpened;
            }
            // && stops before Ctrller is used when no data is loaded, so a null controller is not
            // dereferenced on these two lines.
            tsmUndo.Enabled = isFileOpened && Ctrller.GetUndoOpCnt() > 0;
            tsmRedo.Enabled = isFileOpened && Ctrller.GetRedoOpCnt() > 0;
            toolStripSeparator11.Visible = false;
            tmsRecoverCurSect.Visible = false;
            tmsRecoverAllSect.Visible = false;
            // A file that gave no data leaves no controller; its items are disabled above.
            if (Ctrller == null)
                return;
            tsmVAJoint.Checked = Ctrller.UIParam.BVAJoint;
            tsmASJoint.Checked = Ctrller.UIParam.BASJoint;
            tsmDelayNormalized.Checked = Ctrller.UIParam.BDelayNormalized;
            tsmGapNormalized.Checked = Ctrller.UIParam.BGapNormalized;
        }

        /// <summary>
        /// After undo, the data table is re-initialised from the controller, project info reloaded
        /// and all views invalidated, in that order; redo below does the same.
        /// </summary>
        private void tsmUndo_Click(object sender, EventArgs e)
        {
            Ctrller.UndoOperate();
            object tmpClass = Ctrller;
            pstDataTable.Init(ref tmpClass);
            ProjectInfoLoad();
            InvalidateAll();
        }

        private void tsmRedo_Click(object sender, EventArgs e)
        {            
            Ctrller.RedoOperate();
            object tmpClass = Ctrller;
            pstDataTable.Init(ref tmpClass);
            ProjectInfoLoad();
            InvalidateAll();
        }

        private void tsmCpy_Click(object sender, EventArgs e)
        {            
            CopyWaves();
        }

        private void tsmPst_Click(object sender, EventArgs e)
        {            
            // Paste at the current point recomputes standards for the current section only,
            // through ListSectData[CurSectNo]; paste-all calls CalAllStandard with no section.
            PasteWaves(false);
            RefreshPointAndAnalyseInfoArea(Ctrller.CurPointIdx);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        private void tsmPstAll_Click(object sender, EventArgs e)
        {            
            PasteWaves(true);
            RefreshPointAndAnalyseInfoArea(Ctrller.CurPointIdx);
            Ctrller.PstData.CalAllStandard();
        }

        private void tsmIst_Click(object sender, EventArgs e)
        {            
            // Insert, delete and clear, in both single and All variants, recompute only the
            // current section afterwards.
            InsertWaves(false);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        private void tsmIstAll_Click(object sender, EventArgs e)
        {            
            InsertWaves(true);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        private void tsmDel_Click(object sender, EventArgs e)
        {            
            DeleteWaves(false);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        private void tsmDelWithoutUp_Click(object sender, EventArgs e)
        {            
            // The WithoutUp variants call DeleteWavesWithoutUp; the recompute that follows is the
            // same as for plain delete.
            DeleteWavesWithoutUp(false);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        private void tsmDelAll_Click(object sender, EventArgs e)
        {            
            DeleteWaves(true);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        private void tsmDelAllWithoutUp_Click(object sender, EventArgs e)
        {            
            DeleteWavesWithoutUp(true);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        private void tsmClearData_Click(object sender, EventArgs e)
        {            
            ClearWaves();
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        private void tmsRecoverCurSect_Click(object sender, EventArgs e)
        {
            // Sets the current section's time amendment to 0 before calling RecoverWave for that
            // section.
            Ctrller.TimeAmend[Ctrller.CurSectNo] = 0;
            Ctrller.RecoverWave(Ctrller.CurSectNo);
            InvalidateAll();
        }

        private void tmsRecoverAllSect_Click(object sender, EventArgs e)
        {
            // Repeats the reset for each index of ListSectData, so TimeAmend needs at least that
            // many entries.
            for (int i = 0; i < Ctrller.ListSectData.Count; i++)
            {
                Ctrller.TimeAmend[i] = 0;
                Ctrller.RecoverWave(i);
            }
            InvalidateAll();
        }

        private void tsmJudgeCurSect_Click(object sender, EventArgs e)
        {
            // SaveOperate runs before JudgeWave. Exactly two entries in _judgeSection choose the
            // HAS_TIP job code; any other count, such as 0 or 3, chooses the plain current-section
            // code.
            Ctrller.SaveOperate();
            if (Ctrller._judgeSection.Count == 2)
            {
                Ctrller.JudgeWave((int)BjgFunc.BJG_JUDGE_CUR_HAS_TIP); 
            }
            else
            {
                Ctrller.JudgeWave((int)BjgFunc.BJG_JUDGE_CUR);
            }
            InvalidateAll();
        }

        private void tsmJudgeAllSect_Click(object sender, EventArgs e)
        {
            // Makes the same choice for all sections: a count of 2 gives BJG_JUDGE_ALL_HAS_TIP,
            // otherwise BJG_JUDGE_ALL.
            Ctrller.SaveOperate();
            if (Ctrller._judgeSection.Count == 2)
            {                
                Ctrller.JudgeWave((int)BjgFunc.BJG_JUDGE_ALL_HAS_TIP);   
            }
            else
            {                
                Ctrller.JudgeWave((int)BjgFunc.BJG_JUDGE_ALL);
            }
            InvalidateAll();
        }

        private void tsmCurveSmooth_Click(object sender, EventArgs e)
        {
            // The dialog starts from the stored smoothing value; only OK writes curveSmooth back
            // and repaints the analyser and multi views, and the dialog is disposed on both paths.
            FENROZOFrmSetCurveSmooth setCurveSmoothForm = new FENROZOFrmSetCurveSmooth(Ctrller.UIParam.CurveSmooth);
            DialogResult dr = setCurveSmoothForm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                Ctrller.UIParam.CurveSmooth = setCurveSmoothForm.curveSmooth;
                pstAnalyserWave.Repaint();
                this.pstMultiAnaView.Repaint();
            }
            setCurveSmoothForm.Dispose();
        }

        private void tsmFreqRefine_Click(object sender, EventArgs e)
        {
            // FreqRefineIndex replaces SpectrumZooming only on OK, after which only the point wave
            // is repainted.
            FENROZOFrmSetSpectrumArg setSpectrumArgForm = new FENROZOFrmSetSpectrumArg(Ctrller.UIParam.SpectrumZooming);
            DialogResult dr = setSpectrumArgForm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                Ctrller.UIParam.SpectrumZooming = setSpectrumArgForm.FreqRefineIndex;
                this.pstPointWave.Repaint();
            }
            setSpectrumArgForm.Dispose();
        }

        private void tsmVAJoint_Click(object sender, EventArgs e)
        {
            // Toggles the flag and mirrors it into the check mark, so the two agree before the
            // menu is next opened.
            Ctrller.UIParam.BVAJoint = !Ctrller.UIParam.BVAJoint;
            tsmVAJoint.Checked = Ctrller.UIParam.BVAJoint;
            pstAnalyserWave.Repaint();
            pstMultiAnaView.Repaint();
        }

        private void tsmDelayNormalized_Click(object sender, EventArgs e)
        {
            // Delay and gap normalisation repaint only the list wave.
            Ctrller.UIParam.BDelayNormalized = !Ctrller.UIParam.BDelayNormalized;
            this.tsmDelayNormalized.Checked = Ctrller.UIParam.BDelayNormalized;
            pstListWave.Repaint();
        }

        private void tsmGapNormalized_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.BGapNormalized = !Ctrller.UIParam.BGapNormalized;
            this.tsmGapNormalized.Checked = Ctrller.UIParam.BGapNormalized;
            pstListWave.Repaint();
        }
    }


    partial class GarneNix
    {
        /// <summary>
        /// Runs as the View menu opens: enables every item only when data is loaded, then narrows
        /// the integrity and pile-defect items, ticks the item for showMode and copies display
        /// flags from UIParam into the check marks.
        /// </summary>
        private void tsmView_DropDownOpening(object sender, EventArgs e)
        {
            bool isFileOpened = Ctrller?.PstData != null;
            foreach (object item in tsmView.DropDownItems)
            {
                var menu = item as ToolStripMenuItem;
                if (menu != null) menu.Enabled = isFileOpened;
            }
            // Copies the item's current check into UIParam before the standard test below may
            // clear both; the end of the handler writes the final flag back to the item.
            if (Ctrller != null)
                Ctrller.UIParam.IsShowIntegrityCategoryIndex = tsmIntegrityCategoryIndex.Checked;
            if (Ctrller?.PstData != null)
            {
                // Standards 3 and 5 enable the integrity items; any other standard disables them
                // and clears both the check and the stored flag.
                if (Ctrller.PrjCfg.SampleInfo.Standard == 3 || Ctrller.PrjCfg.SampleInfo.Standard == 5)
                {
                    tsmIsCountIntegrity.Enabled = true;
                    tsmIntegrityCategoryIndex.Enabled = true;
                }
                else
                {
                    tsmIsCountIntegrity.Enabled = false;
                    tsmIntegrityCategoryIndex.Checked = false;
                    Ctrller.UIParam.IsShowIntegrityCategoryIndex = false;
                    tsmIntegrityCategoryIndex.Enabled = false;
                }
                
            }
            // The pile defect view needs at least three sections whose names end in P, X and X in
            // that order, and only the last character of each name is compared. For example "1-P",
            // "1-X", "2-X" enable it, while "1-X", "1-P", "2-X" do not.
            if (Ctrller != null && Ctrller.PstData != null && Ctrller.PstData.PstFileData.SectData.Count >= 3)
            {
                var str0 = Ctrller.GetSectName(0);
                var str1 = Ctrller.GetSectName(1);
                var str2 = Ctrller.GetSectName(2);
                str0 = str0.Substring(str0.Length - 1);
                str1 = str1.Substring(str1.Length - 1);
                str2 = str2.Substring(str2.Length - 1);
                if (str0 == "P" && str1 == "X" && str2 == "X")
                {
                    tsmPileDefect.Enabled = true;
                }
                else
                {
                    tsmPileDefect.Enabled = false;
                }
            }
            else
            {
                tsmPileDefect.Enabled = false;
            }
            // Each mode from 0 to 6 ticks exactly one of seven view items and clears the other
            // six; any other showMode leaves the marks unchanged.
            switch (showMode)
            {
                case 0:
                    tsmMultiWavesView.Checked = false;
                    tsmMultiGreyView.Checked = false;
                    tsmWavesView.Checked = true;
                    tsmTableView.Checked = false;
                    tsmGreyView.Checked = false;
                    tsmMultiView.Checked = false;
                    tsmPileDefect.Checked = false;
                    break;
                case 1:
                    tsmMultiWavesView.Checked = false;
                    tsmMultiGreyView.Checked = false;
                    tsmWavesView.Checked = false;
                    tsmTableView.Checked = true;
                    tsmGreyView.Checked = false;
                    tsmMultiView.Checked = false;
                    tsmPileDefect.Checked = false;
                    break;
                case 2:
                    tsmMultiWavesView.Checked = false;
                    tsmMultiGreyView.Checked = false;
                    tsmWavesView.Checked = false;
                    tsmTableView.Checked = false;
                    tsmGreyView.Checked = true;
                    tsmMultiView.Checked = false;
                    tsmPileDefect.Checked = false;
                    break;
                case 3://多截面轮廓图
                    tsmMultiWavesView.Checked = false;
                    tsmMultiGreyView.Checked = false;
                    tsmMultiView.Checked = true;
                    tsmWavesView.Checked = false;
                    tsmTableView.Checked = false;
                    tsmGreyView.Checked = false;
                    tsmPileDefect.Checked = false;
                    break;
                case 4:
                    //多截面波形图
                    tsmMultiWavesView.Checked = true;
                    tsmMultiGreyView.Checked = false;
                    tsmMultiView.Checked = false;
                    tsmWavesView.Checked = false;
                    tsmTableView.Checked = false;
                    tsmGreyView.Checked = false;
                    tsmPileDefect.Checked = false;
                    break;
                case 5:
                    //多截面灰度图
                    tsmMultiWavesView.Checked = false;
                    tsmMultiGreyView.Checked = true;
                    tsmMultiView.Checked = false;
                    tsmWavesView.Checked = false;
                    tsmTableView.Checked = false;
                    tsmGreyView.Checked = false;
                    tsmPileDefect.Checked = false;
                    break;
                case 6:
                    
                    tsmMultiWavesView.Checked = false;
                    tsmMultiGreyView.Checked = false;
                    tsmMultiView.Checked = false;
                    tsmWavesView.Checked = false;
                    tsmTableView.Checked = false;
                    tsmGreyView.Checked = false;
                    tsmPileDefect.Checked = true;
                    break;
            }
            // A file that gave no data leaves no controller; its items are disabled above.
            if (Ctrller == null)
                return;
            // IsfreqView false ticks the curve item and true ticks the frequency item, so exactly
            // one of the two is ticked here.
            var flag = Ctrller.UIParam.IsfreqView;
            if (!flag)
            {
                tsmCurveView.Checked = true;
                tsmFreqView.Checked = false;
            }
            else if (flag == true)
            {
                tsmCurveView.Checked = false;
                tsmFreqView.Checked = true;
            }
            tsbIsShowAmp.Checked = Ctrller.UIParam.IsShowAmp;
            tsmIntegrityCategoryIndex.Checked = Ctrller.UIParam.IsShowIntegrityCategoryIndex;
            // The threshold button is ticked unless FJudgeLiminalVal is exactly 0f.
            tsbIsShowJudgeLiminalVal.Checked = true;
            if (Ctrller.UIParam.FJudgeLiminalVal == 0f)
            {
                tsbIsShowJudgeLiminalVal.Checked = false;
            }
            tsmUndoEnable.Checked = Ctrller.UIParam.UndoEnable;
        }
        /// <summary>
        /// Each view click stores its mode number in showMode and calls ChangeListShowMode; the
        /// View dropdown reads the same number to set its check marks.
        /// </summary>
        private void tsmWavesView_Click(object sender, EventArgs e)
        {
            showMode = 0;
            ChangeListShowMode();
        }

        private void tsmTableView_Click(object sender, EventArgs e)
        {
            showMode = 1;
            ChangeListShowMode();
        }

        private void tsmGreyView_Click(object sender, EventArgs e)
        {
            showMode = 2;
            ChangeListShowMode();
        }

        private void tsmMultiView_Click(object sender, EventArgs e)
        {
            // Mode 3 also re-initialises pstMultiAnaView with the controller and resizes it after
            // the mode switch.
            showMode = 3;
            ChangeListShowMode();
            object tmpClass = Ctrller;
            pstMultiAnaView.Init(ref tmpClass);
            pstMultiAnaView.resize();
        }

        private void tsmMultiWavesView_Click(object sender, EventArgs e)
        {
            showMode = 4;
            ChangeListShowMode();
            object tmpClass = Ctrller;
            pstMultiWavesView.Init(ref tmpClass);
            pstMultiWavesView.resize();
        }

        private void tsmMultiGreyView_Click(object sender, EventArgs e)
        {
            // Mode 5 initialises and resizes pstMultiWavesView, the same control that mode 4 uses.
            showMode = 5;
            ChangeListShowMode();
            object tmpClass = Ctrller;
            pstMultiWavesView.Init(ref tmpClass);
            pstMultiWavesView.resize();
        }

        private void tsmPileDefect_Click(object sender, EventArgs e)
        {
            showMode = 6;
            ChangeListShowMode();
        }

        private void tsmAnaCurveLayout_Click(object sender, EventArgs e)
        {
            object tmpClass = Ctrller;
            // The first call creates the config panel and subscribes Main_ConfigWaveEvent; later
            // calls reload its data and show and activate the existing panel, so the handler is
            // attached only once.
            if (_configPanel == null)
            {
                _configPanel = new DalteRo(ref tmpClass);
                _configPanel.ConfigShowItemEvent += new ConfigShowItemEventHandler(Main_ConfigWaveEvent);
            }
            else
            {
                _configPanel.LoadData();
                _configPanel.Show();
                _configPanel.Activate();
            }
        }

        private void tsmUndoEnable_Click(object sender, EventArgs e)
        {
            // Sets Undo and Redo enablement straight from the new flag; the Edit dropdown
            // recomputes them from operation counts when it next opens.
            Ctrller.UIParam.UndoEnable = !Ctrller.UIParam.UndoEnable;
            tsmUndoEnable.Checked = Ctrller.UIParam.UndoEnable;
            this.tsmUndo.Enabled = tsmUndoEnable.Checked;
            this.tsmRedo.Enabled = tsmUndoEnable.Checked;
        }

        private void tsmCurveView_Click(object sender, EventArgs e)
        {
            // The curve and frequency items set IsfreqView and let ChangePointWaveShowMode apply
            // it.
            Ctrller.UIParam.IsfreqView = false;
            ChangePointWaveShowMode();
        }

        private void tsmFreqView_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.IsfreqView = true;
            ChangePointWaveShowMode();
        }

        private void tsbIsShowAmp_Click(object sender, EventArgs e)
        {
            // Copies the button's current Checked state into UIParam and repaints the point and
            // list waves.
            Ctrller.UIParam.IsShowAmp = tsbIsShowAmp.Checked;
            pstPointWave.Repaint();
            pstListWave.Repaint();
        }

        private void tsmIntegrityCategoryIndex_Click(object sender, EventArgs e)
        {
            // Reads the flag from the item's Checked; the multi-section view is re-initialised and
            // resized before all views and the table are repainted.
            Ctrller.UIParam.IsShowIntegrityCategoryIndex = this.tsmIntegrityCategoryIndex.Checked;
            object tmpClass = Ctrller;
            pstMultiAnaView.Init(ref tmpClass);
            pstMultiAnaView.resize();
            pstMultiAnaView.Repaint();
            pstMultiWavesView.Repaint();
            pstPointWave.Repaint();
            pstListWave.Repaint();
            pstDataTable.RepaintTable(true);
        }
    }
}
