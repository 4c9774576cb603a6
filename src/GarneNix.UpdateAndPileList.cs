/*
 * Checks for a newer program version and manages the list of pile test files on the analysis form.
 * The update check downloads a version file named ver_analyse.json into the startup folder. It
 * compares that file's UpdateTime with the one in the local ver_analyse_old.json, then deletes the
 * downloaded copy on the paths that finish normally. Each list item keeps its file's full path in
 * Tag, and the delete, copy, rename and select handlers read that path from Tag. After changing
 * the list, most handlers call cmbPrjList_SelectedIndexChanged with null arguments. The remaining
 * handlers toggle wave inversion, panel expansion and toolbar visibility.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Diagnostics;
using TorleRo.Properties;
using ScrollBar = System.Windows.Forms.ScrollBar;
using ToolTip = System.Windows.Forms.ToolTip;

namespace TorleRo
{
    /// <summary>
    /// Analyze PST wave data.
    /// Interface for drawing data and operation page control.
    /// </summary>
    public partial class GarneNix : Form
    {
        /// <summary>
        /// Runs as a thread entry point, so it takes no arguments and builds the same target path
        /// that timerUpdate_Tick later checks.
        /// </summary>
        void DownloadFile()
        {
            string strOldPath = Application.StartupPath + "\\ver_analyse.json";
            ServiceAPI.DownloadFile(@"http://update-server.example/tms_jc/public/pst/ver_analyse.json", strOldPath, null, null);
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so each start of timerUpdate yields one check rather
            // than a repeating one.
            timerUpdate.Stop();
            string strOldPath = Application.StartupPath + "\\ver_analyse.json";
            Thread thrTemp = new Thread(DownloadFile);
            thrTemp.Start();
            // The download ends with the answer or the request's timeout.
            thrTemp.Join();
            // A missing file means the download produced nothing, so the check ends quietly.
            if (!File.Exists(strOldPath)) return;
            // A version file that cannot be read or understood is passed over, as a failed
            // download is.
            try
            {
                string strVer1;
                using (StreamReader mReader1 = new StreamReader(strOldPath))
                {
                    JsonTextReader mJsonReader = new JsonTextReader(mReader1);
                    JObject jsonData1 = ((JObject)JToken.ReadFrom(mJsonReader));
                    // A file without an UpdateTime key gives null here, so ToString throws and the
                    // catch below ends the check.
                    strVer1 = jsonData1["UpdateTime"].ToString();
                }

                string strPath = Application.StartupPath + "\\ver_analyse_old.json";
                // With no local version file to compare against, the downloaded copy is removed
                // and the message is shown anyway.
                if (!File.Exists(strPath))
                {
                    if (File.Exists(strOldPath))
                    {
                        File.Delete(strOldPath);
                    }
                    DialogResult result = MessageBox.Show(Resources.Content167, Resources.Content148, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                string strVer;
                using (StreamReader mReader = new StreamReader(strPath))
                {
                    JsonTextReader mJsonReader1 = new JsonTextReader(mReader);
                    JObject jsonData = ((JObject)JToken.ReadFrom(mJsonReader1));
                    strVer = jsonData["UpdateTime"].ToString();
                }

                // dt1 is the local time and dt the downloaded one; Compare is negative only when
                // the local time is earlier, and that is the only case that shows the message.
                // Equal or later times show nothing.
                DateTime dt1 = Convert.ToDateTime(strVer);
                DateTime dt = Convert.ToDateTime(strVer1);
                int iRes = DateTime.Compare(dt1, dt);
                if (iRes < 0)
                {
                    DialogResult result = MessageBox.Show(Resources.Content167, Resources.Content148, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                if (File.Exists(strOldPath))
                {
                    File.Delete(strOldPath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks for an update on demand. This runs the download on the calling thread and reports
        /// every outcome to the user, unlike the timed check. Any exception, including a failed
        /// Process.Start, ends in the same message as a failed download.
        /// </summary>
        private void tsmVersionUpdate_Click(object sender, EventArgs e)
        {
            try
            {

                string strPath = Application.StartupPath;
                string strOldPath = Application.StartupPath + "\\ver_analyse.json";
                ServiceAPI.DownloadFile(@"http://update-server.example/tms_jc/public/pst/ver_analyse.json", strOldPath, null, null);
                if (!File.Exists(strOldPath))
                {
                    MessageBox.Show(Resources.Content168);
                    return;
                }
                string strVer1;
                using (StreamReader mReader1 = new StreamReader(strOldPath))
                {
                    JsonTextReader mJsonReader = new JsonTextReader(mReader1);
                    JObject jsonData1 = ((JObject)JToken.ReadFrom(mJsonReader));
                    strVer1 = jsonData1["UpdateTime"].ToString();
                }

                strPath = strPath + "\\ver_analyse_old.json";
                if (!File.Exists(strPath))
                {
                    // With no local version file, the updater beside the executable is started
                    // with no arguments, and the downloaded file is left in place.
                    string strTempPath = Application.StartupPath + "\\TorleRoUpdate.exe"; ;
                    string strTemp = "";
                    System.Diagnostics.Process.Start(strTempPath, strTemp);
                    return;
                }
                string strVer;
                using (StreamReader mReader = new StreamReader(strPath))
                {
                    JsonTextReader mJsonReader1 = new JsonTextReader(mReader);
                    JObject jsonData = ((JObject)JToken.ReadFrom(mJsonReader1));
                    strVer = jsonData["UpdateTime"].ToString();
                }

                DateTime dt1 = Convert.ToDateTime(strVer);
                DateTime dt = Convert.ToDateTime(strVer1);
                int iRes = DateTime.Compare(dt1, dt);
                // Only a local time earlier than the downloaded one starts the updater; otherwise
                // the downloaded copy is deleted and the up-to-date message is shown.
                if (iRes < 0)
                {
                    string strTempPath = Application.StartupPath + "\\TorleRoUpdate.exe"; ;
                    string strTemp = "";

                    System.Diagnostics.Process.Start(strTempPath, strTemp);
                }
                else
                {
                    if (File.Exists(strOldPath))
                    {
                        File.Delete(strOldPath);
                    }
                    MessageBox.Show(Resources.Content158);
                    return;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.Content168);
            }

        }

        #region 工程信息和文件信息拖拽事件
        private void prjInfo_CloseClick(object sender, EventArgs e)
        {

        }

        void contextMenuStrip_Click(Object sender, EventArgs e)
        {
        }

        //删除菜单
        private void tsMenuDeleteCurFile_Click(object sender, EventArgs e)
        {
            if (lvPileList.SelectedItems.Count == 0)
            {
                MessageBox.Show(Resources.String166);
                return;
            }
            if (MessageBox.Show(Resources.String6, Resources.String2, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;
            // Only the first selected item is removed, even if several are selected, and its file
            // is deleted from disk after the item leaves the list.
            int iIndex = lvPileList.SelectedItems[0].Index;
            string sPath = lvPileList.Items[iIndex].Tag as string;
            lvPileList.Items.RemoveAt(iIndex);
            File.Delete(sPath);

            // The reselection runs only when at least two items remain. For example, removing
            // index 3 with five items left selects (3-1)%5 = 2. Removing index 0 gives -1, because
            // the C# remainder keeps the sign, and that is clamped to 0.
            if (lvPileList.Items.Count - 1 > 0)
            {
                int selectedIndex = (iIndex - 1) % lvPileList.Items.Count;
                selectedIndex = (selectedIndex >= 0) ? selectedIndex : 0;
                lvPileList.Items[selectedIndex].Selected = true;
            }
            cmbPrjList_SelectedIndexChanged(null, null);
        }

        //复制菜单
        private void tsMenuCopyPileFile_Click(object sender, EventArgs e)
        {
            if (lvPileList.SelectedItems.Count == 0)
            {
                MessageBox.Show(Resources.String166);
                return;
            }

            try
            {
                SaveFileDialog saveD = new SaveFileDialog();
                int iIndex = lvPileList.SelectedItems[0].Index;
                string sFilePath = lvPileList.SelectedItems[0].Tag as string;
                string sPath = Path.GetExtension(sFilePath);
                // The extension test is exact and case-sensitive, so any path not ending in
                // ".PST", including ".pst", gets the PSS filter.
                if (sPath == ".PST")
                {
                    saveD.Filter = "声波原始文件(*.PST)|*.PST";
                }
                else
                {
                    saveD.Filter = "声波原始文件(*.PSS)|*.PSS";
                }
                // The dialog opens in the folder of the project file picked in cmbPrjList, with
                // the list item's text as the proposed name.
                saveD.InitialDirectory = Path.GetDirectoryName(_openFileList[cmbPrjList.SelectedIndex]);
                saveD.FileName = lvPileList.SelectedItems[0].Text;
                if (saveD.ShowDialog() == DialogResult.OK)
                {
                    // File.Copy is called without overwrite, so an existing target raises an
                    // IOException, whose text the catch shows.
                    File.Copy(sFilePath, saveD.FileName);
                    cmbPrjList_SelectedIndexChanged(null, null);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            cmbPrjList_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// 重命名文件
        /// </summary>
        private void tsMenuRename_Click(object sender, EventArgs e)
        {
            if (cmbPrjList.Items.Count == 0) return;
            int index = lvPileList.SelectedItems[0].Index;
            string path = lvPileList.SelectedItems[0].Tag as string;
            YLPITAnalyser.YLPITFrmSelectFile frm = new YLPITAnalyser.YLPITFrmSelectFile(path, this.lvPileList);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The new pile number is written both to the text box and to the job info before
                // saving, so the saved file carries it.
                this.txtPileNo.Text = frm.GetNewPileNO();
                path = frm.GetNewPath();
                Ctrller.PrjCfg.JobInfo.PileNO = this.txtPileNo.Text;//参数也一起回写
                // The save result is turned into a PSTSaveStatus value for the background worker.
                // If the worker is still busy, this status is not reported.
                int nToDo = Ctrller.SaveFile(path) ? (int)PSTSaveStatus.sucess : (int)PSTSaveStatus.fail;
                if (!_bgwSaveStatus.IsBusy)
                    _bgwSaveStatus.RunWorkerAsync(nToDo);
            }
            cmbPrjList_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// 选择文件
        /// </summary>
        private void tsMenuSelect_Click(object sender, EventArgs e)
        {
            if (cmbPrjList.Items.Count == 0) return;
            // An empty path opens the dialog with no current file; its result is not used here.
            YLPITAnalyser.YLPITFrmSelectFile frm = new YLPITAnalyser.YLPITFrmSelectFile("", this.lvPileList);
            frm.ShowDialog();
        }

        /// <summary>
        /// 文件列表文件排序
        /// </summary>
        private void tsMenuSort_Click(object sender, EventArgs e)
        {
            // Both sort menu items share this handler and are told apart by Name. Each click
            // installs a new sorter with the chosen order, then raises the column-0 click handler.
            ToolStripMenuItem btn = sender as ToolStripMenuItem;
            if (btn.Name == "tsMenuSortNameUp")
            {
                ListViewColumnSorter lvwColumnSorter = new ListViewColumnSorter();
                lvwColumnSorter.Order = SortOrder.Descending;
                lvPileList.ListViewItemSorter = lvwColumnSorter;
                lvPileList_ColumnClick(lvPileList, new ColumnClickEventArgs(0));
            }
            else if (btn.Name == "tsMenuSortNameDown")
            {
                ListViewColumnSorter lvwColumnSorter = new ListViewColumnSorter();
                lvwColumnSorter.Order = SortOrder.Ascending;
                lvPileList.ListViewItemSorter = lvwColumnSorter;
                lvPileList_ColumnClick(lvPileList, new ColumnClickEventArgs(0));
            }
        }
        #endregion

        /// <summary>
        /// 右键点击选中文件 相当于左键点击 点击文件上右键添加文件
        /// </summary>
        private void lvPileList_MouseClick(object sender, MouseEventArgs e)
        {
            // The menu appears only for a right click while an item is selected.
            if (lvPileList.SelectedItems.Count == 0) return;
            if (e.Button == MouseButtons.Right)
            {
                this.contextMenuStrip.Show(new Point(e.Location.X + lvPileList.Location.X + 1, e.Location.Y + 156));//右键菜单               
            }
        }

        /// <summary>
        /// 波形倒相 所有
        /// </summary>
        private void tsmAllWaveReverse_Click(object sender, EventArgs e)
        {
            // true inverts every wave, and false only the current one. The standard values of the
            // current section are then recalculated from the inverted data.
            ReverseWaves(true);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }

        /// <summary>
        /// 波形倒相 单条
        /// </summary>
        private void tsmOneWaveReverse_Click(object sender, EventArgs e)
        {
            ReverseWaves(false);
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
        }
        private void ExplorePanel_ExpandClick(object sender, EventArgs e)
        {
            // This handler and prjInfo_ExpandClick copy each other's Expand state, so the two
            // panels open and close together.
            if (ExplorePanel.Expand)
            {
                prjInfo.Expand = true;
            }
            else
            {
                prjInfo.Expand = false;
            }
        }

        private void prjInfo_ExpandClick(object sender, EventArgs e)
        {
            if (prjInfo.Expand)
            {
                ExplorePanel.Expand = true;
            }
            else
            {
                ExplorePanel.Expand = false;
            }
        }
        /// <summary>
        /// 选取当前测试文件  点击加载
        /// </summary>
        private void cmbPrjList_Sele(object sender, EventArgs e)
        {
            cmbPrjList_SelectedIndexChanged(sender, e);
            for (int i = 0; i < lvPileList.Items.Count; i++)
            {
                // The path in Tag is matched against the controller's current file name; the first
                // match is selected and scrolled into view, and the search stops.
                if ((string)lvPileList.Items[i].Tag == Ctrller?.CurFileName)
                {
                    //这里先选中当前编辑的文件 主机第一次打开断面大于1时自动选中第一个，这由于子工程不同步操作造成的。
                    //Ctrller 修改剖面编号以后没有被子工程更改，所以这里使用Tag中的路径
                    lvPileList.Items[i].Selected = true;
                    lvPileList.Items[i].EnsureVisible();
                    return; //当前编辑的文件位置在下标i下，就选中,break;跳出循环
                }
            }
        }

        /// <summary>
        /// 显示/隐藏起始差转换
        /// </summary>
        private void tsmASJoint_Click(object sender, EventArgs e)
        {
            // Flips the flag and mirrors it in the menu check mark. The amplitude buttons are
            // enabled when the flag turns on, but are left as they are when it turns off.
            Ctrller.UIParam.BASJoint = !Ctrller.UIParam.BASJoint;
            tsmASJoint.Checked = Ctrller.UIParam.BASJoint;
            if (Ctrller.UIParam.BASJoint)
            {
                tsbAmpEnlarge.Enabled = true;
                tsbAmpDecrease.Enabled = true;
            }       
        }

        private void tsbShowAndHide_Click(object sender, EventArgs e)
        {
            // Counting from zero, clicks raise _showCnt to 1, 2, then 3. The third click toggles
            // tsbScanOldAndNew and resets the count, so every third click flips its visibility. A
            // value above 3 is reset to 0 without a toggle.
            if (_showCnt > 3)
            {
                _showCnt = 0;
            }
            else
            {
                _showCnt++;
            }
            if (_showCnt == 3)
            {
                this.tsbScanOldAndNew.Visible = !(this.tsbScanOldAndNew.Visible);
                _showCnt = 0;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer, and the
            // base form is always disposed afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
