/*
 * Routes requests from the child view controls, keyboard shortcuts, scrolling and form lifecycle
 * events into the form's toolbar and menu click handlers, and rebuilds the layout and views when a
 * file is loaded or the view mode changes. LoadFile creates a CPSTController for a file.
 * LoadDataFormUpdate then hands that same controller object to every view through Init, sets up
 * the wave scroll bar from the first section's point count, records the file in the recent-file
 * list, switches to showMode 0 and repaints everything. The shared field showMode drives two
 * steps: ChangeListShowMode sets the controller's ViewType and the per-mode button states, and
 * ReLayout shows, hides and docks the panels. Recent files are kept in a text file in the
 * application base directory, read by LoadRecentFileList and rewritten with at most five unique
 * entries by UpdateRecentFileList. Several handlers return early while no data is loaded, because
 * the layout and repaint code reads the controller's data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using TorleRo.Algorithm;

using BSE.Windows.Forms;
using Xceed.Words.NET;
using Xceed.Document.NET;
using TorleRo.pstWave;


namespace TorleRo
{
    public partial class GarneNix : Form
    {

        #region ListWave事件处理

        /// <summary>
        /// Receives SubRequestEvent from the list, table, point-wave and multi-wave views and maps
        /// each action code onto the same click handler that the menu or toolbar uses. Those
        /// handlers are therefore called with a null sender and null arguments. Action codes not
        /// listed in the switch are ignored.
        /// </summary>
        private void Main_RequestHandle(object sender, SubControlRequestEventArgs e)
        {
            switch (e.actionCode)
            {
                #region 泛型编辑-copy/paste/insert/del/delWithUp/clear

                case EActionCode.eCopy:
                    tsmCpy_Click(null, null);
                    break;
                case EActionCode.ePaste:
                    tsmPst_Click(null, null);
                    break;
                case EActionCode.ePasteAll:
                    tsmPstAll_Click(null, null);
                    break;
                case EActionCode.eInsert:
                    tsmIst_Click(null, null);
                    break;
                case EActionCode.eInsertAll:
                    tsmIstAll_Click(null, null);
                    break;
                case EActionCode.eDel:
                    tsmDel_Click(null, null);
                    break;
                case EActionCode.eDelWithoutUp:
                    this.tsmDelWithoutUp_Click(null, null);
                    break;
                case EActionCode.eDelAll:
                    tsmDelAll_Click(null, null);
                    break;
                case EActionCode.eDelAllWithoutUp:
                    this.tsmDelAllWithoutUp_Click(null, null);
                    break;
                case EActionCode.eClear:
                    tsmClearData_Click(null, null);
                    break;

                #endregion

                case EActionCode.eAmpEnlarge:
                    tsbAmpEnlarge_Click(null, null);
                    break;
                case EActionCode.eAmpShrink:
                    tsbAmpDecrease_Click(null, null);
                    break;
                case EActionCode.eSpaceWidden:
                    tsbYgrow_Click(null, null);
                    break;
                case EActionCode.eSpaceNarrow:
                    tsbYshrink_Click(null, null);
                    break;
                // ePicView and eTableView both go to tsbView_Click, so the picture/table choice is
                // made inside that handler and not by the code sent here.
                case EActionCode.ePicView:
                    tsbView_Click(null, null);
                    break;
                case EActionCode.eTableView:
                    tsbView_Click(null, null);
                    break;
                // For these judge codes this form only triggers InvalidateAll, which repaints
                // every view, reloads the defect list and recomputes the integrity value.
                case EActionCode.eJudgeCurPoint:
                case EActionCode.eJudgeCurSect:
                case EActionCode.eJudgeAllSect:
                    InvalidateAll();
                    break;
                case EActionCode.eJuegeUpdateAll:
                    InvalidateAll();
                    break;

                case EActionCode.eReverseAllWaves:
                    this.tsmAllWaveReverse_Click(null, null);
                    break;
                case EActionCode.eReverseOneWave:
                    this.tsmOneWaveReverse_Click(null, null);
                    break;
            }
        }
        /// <summary>
        /// Passes the info carried by the event by ref into the analyser's info area, then repaints
        /// only the bottom strip of the wave list. The grey-scale mouse-move handler below does the
        /// same.
        /// </summary>
        private void Main_WaveListMouseMoveEvent(object sender, CtrlMouseMoveEventArgs e)
        {
            pstAnalyserWave.RefreshInfoArea(ref e.EvtInfo);
            pstListWave.PbListBottom_repaint();
        }

        /// <summary>
        /// The wheel value is passed straight through as the step count. This is the same routine
        /// the Up and Down keys call with -1 and +1. RegisterEvent hooks this handler to the list,
        /// the analyser and the multi-wave view.
        /// </summary>
        private void Main_MouseWheelEvent(object sender, CtrlMouseWheelEventArgs e)
        {
            ListWaveUpAndDown(e.Wheel);
        }

        private void Main_PotMouseMoveEvent(object sender, CtrlMouseMoveEventArgs e)
        {
            pstAnalyserWave.RefreshInfoArea(ref e.EvtInfo);
            pstListWave.PbListBottom_repaint();
        }

        #endregion

        /// <summary>
        /// Copies the thumb position into UIParam.ScrollPos for the views to read, then repaints
        /// the three views that depend on it. It does nothing until ready4interact is set and data
        /// is loaded.
        /// </summary>
        private void sbWaveTrack_Scroll(object sender, ScrollEventArgs e)
        {
            if (!ready4interact || Ctrller.PstData == null) return;

            Ctrller.UIParam.ScrollPos = sbWaveTrack.Value;
            // Clamps the position so that the position plus one page never passes Maximum. For
            // example, with Maximum 100, LargeChange 25 and Value 80, the test 105 >= 100 holds
            // and ScrollPos becomes 75.
            if (sbWaveTrack.Value + sbWaveTrack.LargeChange >= sbWaveTrack.Maximum)
            {
                Ctrller.UIParam.ScrollPos = sbWaveTrack.Maximum - sbWaveTrack.LargeChange;
            }
            pstListWave.Repaint();
            pstAnalyserWave.Repaint();
            pstMultiWavesView.Repaint();
        }
        /// <summary>
        /// Ctrl+O and Ctrl+M are handled first, so opening and merging work with no file loaded.
        /// Every path returns the base result rather than true, so handling a key here does not by
        /// itself mark it as consumed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.O))
            {
                tsmOpen_Click(null, null);
                return base.ProcessCmdKey(ref msg,keyData);
            }
            else if (keyData == (Keys.Control | Keys.M))
            {
                tsmFileMerge_Click(null, null);
                return base.ProcessCmdKey(ref msg, keyData);

            }

            // All other shortcuts need loaded data. They are also skipped while one of these
            // inputs has focus, so plain letters such as W, S or D and the Delete key reach the
            // text box or list view instead of editing waves.
            if (Ctrller?.PstData == null || txtPileNo.Focused || txtPileLen.Focused ||
                txtTestDepth.Focused || txtMove.Focused || txtheightDiffer.Focused || txtSpace.Focused)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            if (txtPileD.Focused || txtPileD2.Focused || lvDescript.Focused)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // Matching is exact on the combined keyData, so modifiers pick the action: Ctrl+S
            // saves, Ctrl+Shift+S saves as, and S alone enlarges the amplitude.
            switch (keyData)
            {
                case (Keys.S | Keys.Control):
                    // 保存
                    tsmSave_Click(null, null);
                    break;
                case (Keys.S | Keys.Shift | Keys.Control):
                    // 另存为
                    tsmSaveAs_Click(null, null);
                    break;
                case (Keys.Z | Keys.Control):
                    // 撤销
                    tsmUndo_Click(null, null);
                    break;
                case (Keys.Y | Keys.Control):
                    // 恢复
                    tsmRedo_Click(null, null);
                    break;
                case (Keys.C | Keys.Control):
                    // 复制
                    tsmCpy_Click(null, null);
                    break;
                case (Keys.V | Keys.Control):
                    // 粘贴
                    tsmPst_Click(null, null);
                    break;
                case (Keys.V | Keys.Control | Keys.Shift):
                    // 全部粘贴
                    tsmPstAll_Click(null, null);
                    break;
                case (Keys.I | Keys.Control):
                    // 插入
                    tsmIst_Click(null, null);
                    break;
                case (Keys.I | Keys.Control | Keys.Shift):

                    // 全部插入
                    tsmIstAll_Click(null, null);
                    break;
                case Keys.Delete:
                    // 删除
                    tsmDel_Click(null, null);
                    break;
                case (Keys.Delete | Keys.Shift):
                    // 全部删除
                    tsmDelAll_Click(null, null);
                    break;
                // Arrow keys scroll the wave list only in modes 0 to 2, the modes that show the
                // list view.
                case Keys.Up:
                    if (showMode == 0 || showMode == 1 || showMode == 2)
                    {
                        // 向上移动1个曲线视图
                        ListWaveUpAndDown(-1);
                    }
                    break;
                case Keys.Down:
                    if (showMode == 0 || showMode == 1 || showMode == 2)
                    {
                        // 向下移动1个曲线视图
                        ListWaveUpAndDown(1);
                    }
                    break;
                case Keys.W:
                    tsbYgrow_Click(null, null);
                    break;
                case Keys.E:
                    tsbYshrink_Click(null, null);
                    break;
                case Keys.S:
                    tsbAmpEnlarge_Click(null, null);
                    break;
                case Keys.D:
                    tsbAmpDecrease_Click(null, null);
                    break;
                // The four numpad keys pass 0, 10, 20 or 30 to JudgeCurPoint on the point-wave
                // view.
                case Keys.NumPad0:
                    pstPointWave.JudgeCurPoint(0);
                    break;
                case Keys.NumPad1:
                    pstPointWave.JudgeCurPoint(10);
                    break;
                case Keys.NumPad2:
                    pstPointWave.JudgeCurPoint(20);
                    break;
                case Keys.NumPad3:
                    pstPointWave.JudgeCurPoint(30);
                    break;
                case Keys.A:
                    tsmJudgeCurSect_Click(null, null);
                    break;
                case Keys.Q:
                    tsmJudgeAllSect_Click(null, null);
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Lays out the form, fills the recent-file menu and then highlights the start file in the
        /// pile list. _isLoadPileFiles stays true only while these list items are being changed.
        /// </summary>
        private void GarneNix_Load(object sender, EventArgs e)
        {
            ReLayout();
            LoadRecentFileList();
            TopMost = false;
            _isLoadPileFiles = true;
            // Each item is scrolled into view and reset to white before the start file is looked
            // up, so at most one item ends up highlighted.
            for (int i = 0; i < lvPileList.Items.Count; i++)
            {
                lvPileList.Items[i].EnsureVisible();
                lvPileList.Items[i].BackColor = Color.FromName("White");
            }
            for (int i = 0; i < lvPileList.Items.Count; i++)
            {
                // Only the first item whose Tag equals _startFileName is selected and highlighted.
                // Every other item was reset to white in the loop above.
                if ((string)lvPileList.Items[i].Tag == this._startFileName)
                {
                    lvPileList.Items[i].Selected = true;
                    lvPileList.Items[i].BackColor = Color.FromName("MenuHighlight");
                    break;
                }
            }
            _isLoadPileFiles = false;
        }
        private void GarneNix_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Yes saves and then closes, No closes without saving, and Cancel keeps the form open
            // with its file.
            if (Ctrller != null && Ctrller.PstData != null)
            {
                DialogResult result = MessageBox.Show(Properties.Resources.GarneNix_FormClosing, Properties.Resources.GarneNix_Prompt, MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    tsmSave_Click(null, null);
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Runs on every path except Cancel: the recent-file list is written out first and the
            // open file is closed after that.
            UpdateRecentFileList();
            Ctrller?.CloseFile();
        }
        /// <summary>
        /// Skips the work while no data is loaded, because InvalidateAll reads Ctrller.ListSectData
        /// and the current section without null checks.
        /// </summary>
        private void GarneNix_SizeChanged(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null) return;

            ReLayout();
            InvalidateAll();
        }
        private void pbPileSect_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Closes any file that is already loaded and replaces the controller with one built for
        /// filename. The views are initialised only when the new controller has data. On an
        /// exception the error text is shown, and the controller is dropped only if it holds data.
        /// The toolbar state and layout are refreshed on every path.
        /// </summary>
        private void LoadFile(string filename)
        {
            try
            {
                // 释放资源
                if (Ctrller?.PstData != null)
                {
                    Ctrller.CloseFile();
                    Ctrller = null;
                }

                // If the constructor throws, Ctrller stays as it was after the close step above,
                // which is null whenever a file had been loaded.
                Ctrller = new CPSTController(filename);

                if (Ctrller.PstData != null)
                {
                    LoadDataFormUpdate(null, null);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.GarneNix_loadFileError + ex.Message, Properties.Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (Ctrller?.PstData != null)
                {
                    Ctrller.PstData = null;
                    Ctrller = null;
                }
            }

            // This runs after LoadDataFormUpdate has called ChangeListShowMode, so it overwrites
            // that method's per-mode settings for the four scaling buttons. After a load the mode
            // is 0, and both steps enable them.
            UpdateToosButtonState();
            ReLayout();
        }
        /// <summary>
        /// Enables every listed toolbar button exactly when the controller has data, and disables
        /// all of them otherwise.
        /// </summary>
        private void UpdateToosButtonState()
        {
            bool isEnable = Ctrller?.PstData != null;

            tsbSave.Enabled = isEnable;
            tsbSaveAs.Enabled = isEnable;
            tsbUndo.Enabled = isEnable;
            tsbRedo.Enabled = isEnable;
            tsbView.Enabled = isEnable;
            tsbFreqORTimeView.Enabled = isEnable;
            tsbYgrow.Enabled = isEnable;
            tsbYshrink.Enabled = isEnable;
            tsbAmpEnlarge.Enabled = isEnable;
            tsbAmpDecrease.Enabled = isEnable;
            tsbAutoJudge.Enabled = isEnable;
            tsbSectSwitch.Enabled = isEnable;
            tmbPrintSetup.Enabled = isEnable;
            tsbPrintPreview.Enabled = isEnable;
            tsbPrintToWrod.Enabled = isEnable;
            tsbPrintToPic.Enabled = isEnable;
            tsbScanOldAndNew.Enabled = isEnable;
            tsbChangeWaveOrOutput.Enabled = isEnable;
            btnSectSwitch.Enabled = isEnable;
        }
        /// <summary>
        /// Fixes anaWaveS at 400 pixels wide, then hides the panels that showMode does not use and
        /// docks the chosen panel to fill the area. Modes 4 and 5 show the same multi-wave view.
        /// Modes 3 to 6 also hide anaWaveS and the point-wave panel.
        /// </summary>
        private void ReLayout()
        {
            this.anaWaveS.Width = 400;

            switch (showMode)
            {
                case 0:
                    #region 曲线波列                              
                    {
                        pstDataTable.Hide();                       
                        pstMultiAnaView.Hide();
                        pstMultiWavesView.Hide();
                        pstMultiPileDefectView.Hide();

                        pstPointWave.Show();
                        pstListWave.Show();
                        pstListWave.Dock = DockStyle.Fill;

                        // Called after the list is docked to fill, so it runs once the list has
                        // its new layout.
                        pstListWave.UpdateUiParam();

                        this.anaWaveS.Show();
                    }
                    break;
                #endregion
                case 1:
                    #region 灰度波列                                                 
                    {
                        if (pstMultiAnaView.Visible)
                        {
                            pstListWave.Show();
                        }
                        pstListWave.Hide();                      
                        pstMultiAnaView.Hide();
                        pstMultiWavesView.Hide();
                        pstMultiPileDefectView.Hide();

                        this.anaWaveS.Show();
                        pstPointWave.Show();
                        pstDataTable.Show();
                        pstDataTable.RepaintTable(true);
                        pstDataTable.Dock = DockStyle.Fill;
                        // Splits the table height into 29/30 for the wave list and 1/30 for its
                        // bottom strip using integer division. For a height of 100 this gives 96
                        // and 3. Mode 1 reads Ctrller here, so it needs a controller.
                        Ctrller.UIParam.WaveListHeight = pstDataTable.Height * 29 / 30;
                        Ctrller.UIParam.WaveListBottomHeight = pstDataTable.Height / 30;
                    }
                    break;
                #endregion
                case 2:
                    #region 曲线灰度                                             
                    {
                        pstDataTable.Hide();
                        pstMultiAnaView.Hide();
                        pstMultiWavesView.Hide();
                        pstMultiPileDefectView.Hide();
                        this.anaWaveS.Show();

                        pstPointWave.Show();
                        pstListWave.Show();
                        pstListWave.Dock = DockStyle.Fill;
                    }
                    break;
                #endregion
                case 3:
                    #region 多波形分析单曲线                                                   
                    {
                        // Each full-window analysis view calls resize after Dock is set, so it
                        // works from its filled size.
                        this.anaWaveS.Hide();
                        pstPointWave.Hide();
                        pstDataTable.Hide();
                        pstListWave.Hide();                       
                        pstMultiWavesView.Hide();
                        pstMultiPileDefectView.Hide();

                        pstMultiAnaView.Show();
                        pstMultiAnaView.Dock = DockStyle.Fill;
                        pstMultiAnaView.resize();
                    }
                    break;
                #endregion
                case 4:
                    #region 对比视图                     
                    {
                        this.anaWaveS.Hide();
                        pstPointWave.Hide();
                        pstDataTable.Hide();
                        pstListWave.Hide();
                        pstMultiAnaView.Hide();
                        pstMultiPileDefectView.Hide();

                        pstMultiWavesView.Show();
                        pstMultiWavesView.Dock = DockStyle.Fill;
                        pstMultiWavesView.resize();
                    }
                    break;
                #endregion
                case 5:
                    #region 单桩判定                   
                    {
                        this.anaWaveS.Hide();
                        pstPointWave.Hide();
                        pstDataTable.Hide();
                        pstListWave.Hide();
                        pstMultiAnaView.Hide();
                        pstMultiPileDefectView.Hide();

                        pstMultiWavesView.Show();
                        pstMultiWavesView.Dock = DockStyle.Fill;
                        pstMultiWavesView.resize();
                    }
                    break;
                #endregion

                case 6:
                    #region 桩缺陷可视化                 
                    {
                        this.anaWaveS.Hide();
                        pstPointWave.Hide();
                        pstDataTable.Hide();
                        pstListWave.Hide();

                        pstMultiAnaView.Hide();
                        pstMultiWavesView.Hide();

                        pstMultiPileDefectView.Show();
                        pstMultiPileDefectView.Dock = DockStyle.Fill;
                        pstMultiPileDefectView.resize();
                    }
                    break;
                    #endregion
            }
        }
        /// <summary>
        /// Wires the child view events to this form. Wheel events from three views share
        /// Main_MouseWheelEvent, defect changes from two views share Main_DefectChangeEvent, and
        /// SubRequestEvent from four views shares Main_RequestHandle. Handlers are attached with
        /// +=, so calling this twice would make each handler fire twice.
        /// </summary>
        private void RegisterEvent()
        {
            #region Point-Wave事件处理

            pstListWave.WaveClickEvent +=
                new CtrlClickEventHandler(Main_WaveClickEvent);
            pstListWave.WaveMouseMoveEvent +=
                new CtrlMouseMoveEventHandler(Main_WaveListMouseMoveEvent);
            pstListWave.WaveMouseWheelEvent +=
                new CtrlMouseWheelEventHandler(Main_MouseWheelEvent);

            // 灰度图上Wave Point单击事件
            pstPointWave.PotClickEvent +=
                new PotClickEventHandler(Main_PotClickEvent);
            // 鼠标移动
            pstPointWave.PotMouseMoveEvent +=
                new CtrlMouseMoveEventHandler(Main_PotMouseMoveEvent);

            //table单击事件
            pstDataTable.TableClickEvent +=
                new CtrlClickEventHandler(Main_TableClickEvent);


            //Anasys事件处理
            pstAnalyserWave.AnaClickEvent +=
                new CtrlClickEventHandler(Main_AnaClickEvent);
            pstAnalyserWave.AnalyseMouseWheelEvent +=
                new CtrlMouseWheelEventHandler(Main_MouseWheelEvent);
            pstAnalyserWave.AnaDefectChangeEvent +=
                new CtrlWndNotifyEventHandler(this.Main_DefectChangeEvent);

            //多波形分析 事件处理
            this.pstMultiAnaView.MultiAnaDefectChangeEvent +=
                new CtrlWndNotifyEventHandler(this.Main_DefectChangeEvent);


            // 右键菜单事件
            pstListWave.SubRequestEvent +=
                new SubControlRequestEventHandler(this.Main_RequestHandle);
            pstDataTable.SubRequestEvent +=
                new SubControlRequestEventHandler(this.Main_RequestHandle);
            pstPointWave.SubRequestEvent +=
                new SubControlRequestEventHandler(this.Main_RequestHandle);

            //对比视图：事件处理
            pstMultiWavesView.MultiWavesMouseWheelEvent +=
               new CtrlMouseWheelEventHandler(this.Main_MouseWheelEvent);
            pstMultiWavesView.SubRequestEvent += new SubControlRequestEventHandler(this.Main_RequestHandle);
             #endregion

        }

        /// <summary>
        /// Repaints the form and every view, passes a null AnaInfo to the analyser's info area, and
        /// reloads the defect list. It then shows the current section's start depth and, when the
        /// standard needs it, recomputes the integrity value. It needs a controller with section
        /// data and a valid CurSectNo.
        /// </summary>
        private void InvalidateAll()
        {
            this.Refresh();

            pstPointWave.Repaint();
            pstDataTable.RepaintTable(true);
            pstAnalyserWave.Repaint();
            AnaInfo info = null;
            pstAnalyserWave.RefreshInfoArea(ref info);            

            pstMultiAnaView.Repaint();
            pstMultiWavesView.Repaint();
            pstMultiPileDefectView.Repaint();
            pstListWave.Repaint();
            // Judging, undo and redo change the defects, so their list is rebuilt with the views.
            DefectDescriptLoad();

            List<CPstSectData> pileSects = Ctrller.ListSectData;
            // "F2" keeps two decimals, so a depth of 3.456 is shown as 3.46.
            this.txtTestDepth.Text = pileSects[Ctrller.CurSectNo].SectInfo.DestStartDepth.ToString("F2");

            // IsCountIntegrity is derived again on every repaint from the standard: it is true
            // only for standards 3 and 5.
            if (Ctrller.PrjCfg.SampleInfo.Standard == 3 || Ctrller.PrjCfg.SampleInfo.Standard == 5)
            {
                Ctrller.UIParam.IsCountIntegrity = true;
            }
            else
            {
                Ctrller.UIParam.IsCountIntegrity = false;
            }
            if (Ctrller.UIParam.IsCountIntegrity)
            {
                // The computed integrity value is used directly as the combo box index, so it must
                // fall within the range of the combo's items.
                Ctrller.PrjCfg.JobInfo.Integrity = CountIntegrity();
                cbIntegrity.SelectedIndex = Ctrller.PrjCfg.JobInfo.Integrity;
            }
        }

        /// <summary>
        /// Runs after a file is loaded. It initialises every view with the controller, sets up
        /// scrolling and the recent-file list, updates the window title and resets the view to mode
        /// 0. It reads PstData and the first section's points, so it expects a controller with
        /// loaded data. Its EventHandler signature lets it also be attached to events.
        /// </summary>
        public void LoadDataFormUpdate(object sender, EventArgs e)
        {
            Ctrller.SelectDepths = new List<float>();

            // 判断桩基规范是否为三或五，是则启用桩身完整性相关菜单，否则取消勾选并且使其灰掉
            if (Ctrller?.PstData != null)
            {
                // Integrity menus are usable only for standards 3 and 5. For any other standard,
                // the category index display is also switched off in both the menu and UIParam.
                if (Ctrller.PrjCfg.SampleInfo.Standard != 3 && Ctrller.PrjCfg.SampleInfo.Standard != 5)
                {
                    this.tsmIsCountIntegrity.Enabled = false;
                    this.tsmIntegrityCategoryIndex.Checked = false;
                    Ctrller.UIParam.IsShowIntegrityCategoryIndex = false;
                    this.tsmIntegrityCategoryIndex.Enabled = false;
                }
                else
                {
                    this.tsmIsCountIntegrity.Enabled = true;
                    this.tsmIntegrityCategoryIndex.Enabled = true;
                }
            }
            // The controller is boxed once into an object local and passed by ref to each Init, so
            // every view receives the same controller instance.
            object ctrller = Ctrller;
            pstListWave.Init(ref ctrller);
            pstPointWave.Init(ref ctrller);
            pstDataTable.Init(ref ctrller);
            pstAnalyserWave.Init(ref ctrller, false, -1);
            pstMultiAnaView.Init(ref ctrller);
            pstMultiWavesView.Init(ref ctrller);
            pstMultiPileDefectView.Init(ref ctrller);
            sbWaveTrack.Minimum = 0;
            sbWaveTrack.Maximum = Ctrller.UIParam.ScrollMax;
            #region 当波形数据个数超过30 hack
            // The spacing factor comes from the point count of section 0 only. Up to 30 points
            // gives 1, 31 to 60 gives 2, 61 to 120 gives 4, 121 to 250 gives 8, and more than 250
            // gives 16.
            int listWaveCount = Ctrller.PstData.PstFileData.SectData[0].Points.Count;
            Ctrller.UIParam.IListWaveSpacingFactor = 1;
            if (listWaveCount > 30)
            {
                int coe = 2;
                if (listWaveCount > 250)
                {
                    coe = 16;
                }
                else if (listWaveCount > 120)
                {
                    coe = 8;
                }
                else if (listWaveCount > 60)
                {
                    coe = 4;
                }
                Ctrller.UIParam.IListWaveSpacingFactor = Ctrller.UIParam.IListWaveSpacingFactor * coe;
                // The page size is ScrollMax divided by the factor, using integer division. For
                // example, ScrollMax 1000 with 100 points gives a factor of 4 and a LargeChange of
                // 250. The scroll bar is shown and NeedScroll is set only above 30 points.
                sbWaveTrack.LargeChange = Ctrller.UIParam.ScrollMax / Ctrller.UIParam.IListWaveSpacingFactor;
                Ctrller.UIParam.ScrollLargeChange = sbWaveTrack.LargeChange;
                sbWaveTrack.Visible = true;
                Ctrller.UIParam.NeedScroll = true;
                Ctrller.UIParam.ScrollWitdh = sbWaveTrack.Width;
            }
            else
            {
                sbWaveTrack.Visible = false;
                sbWaveTrack.LargeChange = Ctrller.UIParam.ScrollMax / Ctrller.UIParam.IListWaveSpacingFactor;
                Ctrller.UIParam.ScrollLargeChange = sbWaveTrack.LargeChange;
            }
            #endregion
            Ctrller.UIParam.ViewType = 0;
            // The file is put at the front of the in-memory list. UpdateRecentFileList keeps the
            // first copy of each path, so reopening a file moves it to the top. LoadRecentFileList
            // then rebuilds the menu from the rewritten file.
            this._openFileList.Insert(0, Ctrller?.CurFileName);
            UpdateRecentFileList();
            LoadRecentFileList();

            // 修改显示文件名
            string[] strs = Ctrller?.CurFileName.Split('\\', System.IO.Path.DirectorySeparatorChar);
            // Splits the path on backslash and on the platform separator and keeps the last piece,
            // so "dir\a.pst" puts "a.pst" in the title.
            this.Text = Properties.Resources.GarneNix_title + " - " + strs[strs.Length - 1];

            // Every load starts in mode 0. ChangeListShowMode then sets the buttons, repaints and
            // calls ReLayout.
            showMode = 0;
            ChangeListShowMode();

            #region
            int id = Ctrller.CurSectNo;
            // Scroll visibility and NeedScroll are set again after the mode change, from the
            // spacing factor alone.
            this.sbWaveTrack.Visible = Ctrller.UIParam.IListWaveSpacingFactor > 1;
            Ctrller.UIParam.NeedScroll = Ctrller.UIParam.IListWaveSpacingFactor > 1;
            Ctrller.SelectDepths.Clear();
            // The selected depth is reset to the depth of the first point in the current section,
            // so that section needs at least one point. RefreshPointAndAnalyseInfoArea later reads
            // the last entry of this list.
            Ctrller.SelectDepths.Add(Ctrller.ListSectData[id].Points[0].DestDepth);
            #endregion
            ProjectInfoLoad();

            InvalidateAll();
        }
        /// <summary>
        /// Reads the recent-file store line by line and skips empty lines. The menu gets an item
        /// only for paths that still exist on disk, but _openFileList keeps every path read. Each
        /// item's text is the full path, and its Click goes to openRecentFile_Click.
        /// </summary>
        private void LoadRecentFileList()
        {
            string line;
            _openFileList.Clear();
            // OpenOrCreate makes an empty store on first use, so the read loop simply finds no
            // lines.
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + _recentFilesFile, FileMode.OpenOrCreate);
            StreamReader sw = new StreamReader(fs);
            line = sw.ReadLine();
            while (line != null)
            {
                if (line.Length == 0)
                {
                    line = sw.ReadLine();
                    continue;
                }
                _openFileList.Add(line);
                line = sw.ReadLine();
            }
            tsmRecentFiles.DropDownItems.Clear();
            for (int i = 0; i < _openFileList.Count; ++i)
            {
                FileInfo fileinfo = new FileInfo(_openFileList[i]);
                if (!File.Exists(fileinfo.FullName))
                {
                    continue;
                }
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Click += new EventHandler(openRecentFile_Click);
                item.Text = fileinfo.FullName;
                tsmRecentFiles.DropDownItems.Add(item);
            }
            sw.Close();
            fs.Close();
        }
        /// <summary>
        /// Rebuilds the store from _openFileList, keeping only the first copy of each path and
        /// stopping at five entries. For example, [b, a, b, c] is written as b, a, c.
        /// </summary>
        private void UpdateRecentFileList()
        {
            string line;
            List<string> newList = new List<string>();
            for (int maxcount = 0; maxcount < _openFileList.Count; maxcount++)
            {

                line = _openFileList[maxcount];
                int index = -1;
                index = newList.IndexOf(line);
                if (index == -1)
                {
                    newList.Add(line);
                }
                if (newList.Count >= 5)
                {
                    break;
                }
            }
            // When the list is empty, the stored file is left as it is rather than being emptied.
            if (newList.Count == 0)
            {
                return;
            }

            // The file is deleted before writing because OpenOrCreate does not truncate. Without
            // the delete, a shorter list would leave the tail of the old contents behind.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + _recentFilesFile);

            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + _recentFilesFile, FileMode.OpenOrCreate);
            StreamWriter sw = new StreamWriter(fs);
            for (int index = 0; index < newList.Count; ++index)
            {
                sw.WriteLine(newList[index]);
            }
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Records showMode in UIParam.ViewType, then sets the scroll bar visibility, the four
        /// scaling buttons and tsbView's image and text for that mode. It repaints the views and
        /// calls ReLayout last, so the panel layout follows these settings.
        /// </summary>
        private void ChangeListShowMode()
        {
            Ctrller.UIParam.ViewType = showMode;
            #region
            switch (showMode)
            {
                // In modes 0 and 2 the scroll bar appears only when the spacing factor is not 1.
                // It is always shown in modes 4 and 5 and hidden in the others. The scaling
                // buttons are enabled only in modes 0, 2 and 4.
                case 0:
                    this.sbWaveTrack.Visible = false;
                    if (Ctrller.UIParam.IListWaveSpacingFactor != 1)
                    {
                        this.sbWaveTrack.Visible = true;
                    }

                    tsbAmpDecrease.Enabled = true;
                    tsbAmpEnlarge.Enabled = true;
                    tsbYgrow.Enabled = true;
                    tsbYshrink.Enabled = true;

                    tsbView.Image = Properties.Resources.波列数据表切换;
                    tsbView.Text = Properties.Resources.GarneNix_changeListShowMode_table;
                    break;
                case 1:
                    this.sbWaveTrack.Visible = false;

                    tsbAmpDecrease.Enabled = false;
                    tsbAmpEnlarge.Enabled = false;
                    tsbYgrow.Enabled = false;
                    tsbYshrink.Enabled = false;

                    tsbView.Image = Properties.Resources.显示灰度波列;
                    tsbView.Text = Properties.Resources.GarneNix_changeListShowMode_Image;
                    break;
                case 2:
                    this.sbWaveTrack.Visible = false;
                    if (Ctrller.UIParam.IListWaveSpacingFactor != 1)
                    {
                        this.sbWaveTrack.Visible = true;
                    }

                    tsbAmpDecrease.Enabled = true;
                    tsbAmpEnlarge.Enabled = true;
                    tsbYgrow.Enabled = true;
                    tsbYshrink.Enabled = true;

                    tsbView.Image = Properties.Resources.显示曲线波列;
                    tsbView.Text = Properties.Resources.GarneNix_changeListShowMode_Wave;
                    break;
                case 3:
                    this.sbWaveTrack.Visible = false;

                    tsbAmpDecrease.Enabled = false;
                    tsbAmpEnlarge.Enabled = false;
                    tsbYgrow.Enabled = false;
                    tsbYshrink.Enabled = false;

                    tsbView.Image = Properties.Resources.显示曲线波列;
                    tsbView.Text = Properties.Resources.GarneNix_changeListShowMode_Wave;
                    break;
                case 4:
                    this.sbWaveTrack.Visible = true;

                    tsbAmpDecrease.Enabled = true;
                    tsbAmpEnlarge.Enabled = true;
                    tsbYgrow.Enabled = true;
                    tsbYshrink.Enabled = true;

                    tsbView.Image = Properties.Resources.显示曲线波列;
                    tsbView.Text = Properties.Resources.GarneNix_changeListShowMode_Wave;
                    break;
                case 5:
                    this.sbWaveTrack.Visible = true;

                    tsbAmpDecrease.Enabled = false;
                    tsbAmpEnlarge.Enabled = false;
                    tsbYgrow.Enabled = false;
                    tsbYshrink.Enabled = false;

                    tsbView.Image = Properties.Resources.显示曲线波列;
                    tsbView.Text = Properties.Resources.GarneNix_changeListShowMode_Wave;
                    break;
                case 6:
                    sbWaveTrack.Visible = false;

                    this.tsbAmpDecrease.Enabled = false;
                    this.tsbAmpEnlarge.Enabled = false;
                    this.tsbYgrow.Enabled = false;
                    this.tsbYshrink.Enabled = false;
                    this.tsbView.Image = Properties.Resources.显示曲线波列;
                    this.tsbView.Text = Properties.Resources.GarneNix_changeListShowMode_Wave;
                    break;
            }
            pstListWave.Repaint();
            pstPointWave.Repaint();
            pstAnalyserWave.Repaint();
            pstMultiAnaView.Repaint();
            pstMultiWavesView.Repaint();
            ReLayout();
            #endregion
        }
        /// <summary>
        /// Sets the button's image and text to the other display type: while IsfreqView is true it
        /// shows the curve-wave resources, otherwise the spectrum ones. Only the point-wave view is
        /// repainted.
        /// </summary>
        private void ChangePointWaveShowMode()
        {
            if (Ctrller.UIParam.IsfreqView == true)
            {
                tsbFreqORTimeView.Image = Properties.Resources.曲线波形;
                tsbFreqORTimeView.Text = Properties.Resources.GarneNix_changePointWaveShowMode_CurveWave;
            }
            else
            {
                tsbFreqORTimeView.Image = Properties.Resources.频谱波形;
                tsbFreqORTimeView.Text = Properties.Resources.GarneNix_changePointWaveShowMode_Spectrum;
            }
            pstPointWave.Repaint();
        }
        /// <summary>
        /// Returns false for the four arrow keys, so they are not used as dialog keys to move focus
        /// between controls.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right)
                return false;

            return base.ProcessDialogKey(keyData);
       }
        /// <summary>
        /// Builds one AnaInfo and passes it to both the point-wave and analyser info areas. The
        /// critical values come from the current section's StandardJudge. Both section lists are
        /// indexed by the same CurSectNo.
        /// </summary>
        private void RefreshPointAndAnalyseInfoArea(int curPointIndex)
        {
            AnaInfo info = new AnaInfo();

            int no = Ctrller.CurSectNo;
            var standardJudge = Ctrller.PstData.PstFileData.SectData[no].StandardJudge;
            info.VCritical = standardJudge.VC;
            info.ACritical = standardJudge.AC;
            info.FCritical = standardJudge.HF;
            // For a valid point index, the time, depth, frequency and gain come from the point,
            // while speed and amplitude are computed by CPSTAlgorithm from the whole point list
            // and the index.
            if (curPointIndex >= 0)
            {
                CPstPointData point = Ctrller.ListSectData[no].Points[curPointIndex];

                info.Time = point.FirstTime;
                info.Speed = CPSTAlgorithm.getV(Ctrller.ListSectData[no].Points, curPointIndex);
                info.High = point.DestDepth;
                info.AmpValue = CPSTAlgorithm.getAdB(Ctrller.ListSectData[no].Points, curPointIndex);
                info.Freq = point.Freq;
                info.Gain = point.Gain;
            }
            else
            {
                info.Time = 0;
                info.Speed = 0;
                // With no point selected, the depth is the last selected depth rounded through a
                // two-decimal string, so 12.3456 becomes 12.35. SelectDepths must not be empty, or
                // Last throws.
                info.High = Convert.ToSingle(Ctrller.SelectDepths.Last().ToString("f2"));
                info.AmpValue = 0;
                info.Freq = 0;
                info.Gain = 0;
            }



            pstPointWave.RefreshInfoArea(ref info);
            pstAnalyserWave.RefreshInfoArea(ref info);
        }

        /// <summary>
        /// Widens a ComboBox or ToolStripComboBox drop-down to fit its longest item. Any other
        /// object is ignored. The drop-down never becomes narrower than the control itself.
        /// Exceptions are swallowed, so a failed measurement leaves the old width in place.
        /// </summary>
        private void AdjustComboBoxDropDownListWidth(object comboBox)
        {
            Graphics graphics = null;
            System.Drawing.Font font = null;
            try
            {
                ComboBox combo = null;
                if (comboBox is ComboBox)
                {
                    combo = (ComboBox)comboBox;
                }
                else if (comboBox is ToolStripComboBox)
                {
                    combo = ((ToolStripComboBox)comboBox).ComboBox;
                }
                else
                {
                    return;
                }

                float width = combo.Width;
                graphics = combo.CreateGraphics();
                // The font belongs to the combo, so only the Graphics object created here is
                // disposed in the finally block.
                font = combo.Font;
                // The system scrollbar width is added only when there are more items than
                // MaxDropDownItems, because only then does the list show a scroll bar.
                int vertScrollBarWidth = (combo.Items.Count > combo.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

                int newWidth;
                foreach (object item in combo.Items)
                {
                    if (item != null)
                    {
                        // Each non-null item is measured with surrounding whitespace trimmed. For
                        // example, a 120-pixel control whose widest item measures 180 pixels gets
                        // 180 plus the scrollbar width when a scroll bar is needed.
                        newWidth = (int)graphics.MeasureString(item.ToString().Trim(), font).Width + vertScrollBarWidth;
                        if (width < newWidth)
                            width = newWidth;
                    }
                }
                combo.DropDownWidth = (int)width;

            }
            catch { }
            finally
            {
                if (graphics != null)
                    graphics.Dispose();
            }
        }
    }
}
