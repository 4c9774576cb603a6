/*
 * Runs the project-information and pile-parameter tab of the main form. gbPileLoad fills its combo
 * boxes, text boxes and defect list from the controller's project configuration, locked parameters
 * and per-section data. The Leave and SelectionChangeCommitted handlers write edited values back
 * after they are filtered and range-checked, usually calling Ctrller.SaveOperate before the change
 * and then redrawing through InvalidateAll or a control's Init and Repaint. CountIntegrity grades
 * each measuring point of each section by velocity and amplitude against that section's critical
 * values and folds the grades into a status from 0 to 3. ListWaveUpAndDown steps the selected
 * depth by one sampling gap and keeps the wave scrollbar in line, while the status-bar handlers
 * open the saved file's folder and animate a save-progress bar from a BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorleRo.Algorithm;
using Microsoft.Win32;
using MessageBox = System.Windows.Forms.MessageBox;
using Screen = System.Windows.Forms.Screen;
using TorleRo;

namespace TorleRo
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class GarneNix : Form
    {
        #region Private Methods

        /// <summary>
        /// The step size is move times one gap, so -1 moves the selection one gap shallower and +1
        /// one gap deeper. Only the last entry of SelectDepths is stepped, and after the move it is
        /// the only entry left.
        /// </summary>
        private void ListWaveUpAndDown(int move)
        {
            var max = Convert.ToSingle(Ctrller.UIParam.ScrollMax);

            int idxSect = Ctrller.CurSectNo,
                ptsCount = Ctrller.ListSectData[idxSect].Points.Count;
            var startdepth = Ctrller.ListSectData[idxSect].SectInfo.DestStartDepth;
            // Depth of the section's last point, scaled by 1000 so that the modulo against
            // Ctrller.Gap below works on integers.
            int i = (int)(Ctrller.ListSectData[idxSect].Points[ptsCount - 1].DestDepth * 1000);
            // j is that depth's remainder within one gap, turned back into depth units, and it
            // becomes the low end of the scrollbar mapping. Example: a last depth of 0.35 with Gap
            // 100 gives i = 350, 350 % 100 = 50, so j = 0.05.
            float j = i % (int)(Ctrller.Gap) / 1000f;
            // Formatting to "f3" and parsing back trims float noise to three decimals, so values
            // such as 0.0499999 compare as 0.05 against the new depth.
            j = Convert.ToSingle(j.ToString("f3"));
            startdepth = Convert.ToSingle(startdepth.ToString("f3"));
            var depth = 0f;
            var gaps = Ctrller.Gap / 1000f;

            // With no selected depth there is nothing to step from.
            if (Ctrller.SelectDepths.Count == 0) return;
            // && binds tighter than ||. Moving up (move <= 0) needs the current depth to be at
            // least one gap, and moving down (move >= 0) needs it to still be shallower than the
            // section's start depth. Otherwise nothing changes and nothing is redrawn.
            if (Ctrller.SelectDepths.Last() >= gaps && move <= 0 ||
                (Ctrller.SelectDepths.Last() < startdepth && move >= 0))
            {
                // Example: a current depth of 5.10, a gap of 0.1 and move -1 give 5.00, which is
                // then rounded again to three decimals.
                depth = Ctrller.SelectDepths.Last() + move * gaps;
                depth = Convert.ToSingle(depth.ToString("f3"));
                // The selection is replaced rather than appended to, so a multi-depth selection
                // collapses to the one new depth before GetDepthIdx looks up its index.
                Ctrller.SelectDepths.Clear();
                Ctrller.SelectDepths.Add(depth);
                var idx = Ctrller.GetDepthIdx(idxSect, Ctrller.SelectDepths);
                // The bar moves only when the view needs scrolling and the depth lies within [j,
                // startdepth]. The depth maps linearly onto 0 to max minus LargeChange. Example: j
                // = 0.05, startdepth = 10.05, depth = 5.05, max = 1000 and LargeChange = 100 give
                // 0.5 × 900 = 450.
                if (Ctrller.UIParam.NeedScroll && depth >= j && depth <= startdepth)
                {
                    sbWaveTrack.Value = (int)(((depth - j) / (startdepth - j)) * (max - sbWaveTrack.LargeChange));
                    // UIParam keeps the same position as the bar, for code that reads ScrollPos
                    // instead of the control.
                    Ctrller.UIParam.ScrollPos = sbWaveTrack.Value;
                }

                // The point and analysis info is refreshed for the found index before the table
                // and the list wave repaint.
                RefreshPointAndAnalyseInfoArea(idx);
                pstDataTable.RepaintTable(true);
                pstListWave.Repaint();
            }
        }

       

        #region [ tab 项目信息 事件定义]

        /// <summary>
        /// 更新项目参数
        /// </summary>
        private void ProjectInfoLoad()
        {
            gbPrjInfoLoad();
            // gbPileLoad fills the section, pile, standard and unit controls and, through
            // DefectDescriptLoad, the defect list.
            gbPileLoad();
        }

        /// <summary>
        /// Needs loaded data, and CurSectNo must be a valid index into both ListSectInfo and
        /// ListSectData.
        /// </summary>
        private void gbPileLoad()
        {
            if (Ctrller?.PstData == null) return;

            var prjCfg = Ctrller.PrjCfg;
            cbSelectedPlane.Items.Clear();
            // One entry per section, in section order, with a 1-based number and the section name.
            // This makes a combo index equal a section index, which
            // cbSelectedPlane_SelectionChangeCommitted relies on.
            for (var i = 0; i < Ctrller.PstData.PstFileData.SectData.Count; i++)
            {
                cbSelectedPlane.Items.Add(string.Format(TorleRo.Properties.Resources.GarneNix_gbPileLoad_SelSect, i + 1, Ctrller.GetSectName(i)));
            }
            cbSelectedPlane.SelectedIndex = Ctrller.CurSectNo;
            cmbTestMethod.SelectedIndex = prjCfg.SampleInfo.TestMethod;

            // The height difference is shown, with two decimals, only for test method 1. The box
            // stays disabled in both branches.
            if (prjCfg.SampleInfo.TestMethod == 1)
            {
                txtheightDiffer.Enabled = false;
                txtheightDiffer.Text = prjCfg.JobInfo.heightDiffer.ToString("F2");
            }
            else
            {
                txtheightDiffer.Enabled = false;
                txtheightDiffer.Text = "";
            }

            txtPileNo.Text = prjCfg.JobInfo.PileNO;
            txtPileLen.Text = prjCfg.JobInfo.PileLen.ToString("F2");
            // Gap and pipe spacing are shown without decimals. Spacing and test depth come from
            // the current section only.
            txtMove.Text = prjCfg.SampleInfo.Gap.ToString("F0");
            txtSpace.Text = Ctrller.ListSectInfo[Ctrller.CurSectNo].PipeSpacing.ToString("F0");
            txtTestDepth.Text = Ctrller.ListSectData[Ctrller.CurSectNo].SectInfo.DestStartDepth.ToString("F2");

            var pileshape = new PileShapeList();
            cbPileShape.Items.Clear();
            // Exactly six shape names are read from keys 0 to 5 of ht (eight type names below,
            // keys 0 to 7). Any SelectedIndex set afterwards has to fall inside those counts.
            for (var i = 0; i < 6; i++)
            {
                cbPileShape.Items.Add((string)pileshape.ht[i]);
            }
            cbPileShape.Enabled = !Ctrller.LockedParam.PileShape.islock;
            // A negative stored shape is reset to 0 in the configuration itself, not just in the
            // combo box, before it is used as an index.
            if (Ctrller.PrjCfg.JobInfo.PileShape < 0) Ctrller.PrjCfg.JobInfo.PileShape = 0;
            // A locked shape takes precedence over the configured one.
            cbPileShape.SelectedIndex = Ctrller.LockedParam.PileShape.islock ? (int)Ctrller.LockedParam.PileShape.Item : Ctrller.PrjCfg.JobInfo.PileShape;

            // 0 = RECT，1 = ROUND, 2 = RECT_I， 3= ROUND_I
            var pilenodetype = new PileTypeList();
            cmbPileType.Items.Clear();
            for (var i = 0; i < 8; i++)
            {
                cmbPileType.Items.Add((string)pilenodetype.ht[i]);
            }
            cmbPileType.SelectedIndex = Ctrller.PrjCfg.JobInfo.PileType;
            txtPileD.Text = Ctrller.PrjCfg.JobInfo.PileD.ToString("F0");
            // Shapes 0 and 1 take a single dimension, so the second-dimension box is cleared and
            // disabled. Other shapes show the configured PileD2.
            if ((cbPileShape.SelectedIndex == 1) || (cbPileShape.SelectedIndex == 0))
            {
                txtPileD2.Enabled = false;
                txtPileD2.Text = "";
            }
            else
            {
                txtPileD2.Enabled = true;
                txtPileD2.Text = Ctrller.PrjCfg.JobInfo.PileD2.ToString("F0");
            }
            // When PileD is locked, the locked values replace the configured ones in the boxes.
            // They go through Convert.ToInt32 before "F0" formatting, and the second value comes
            // from LockedParam.PileD2.
            if (Ctrller.LockedParam.PileD.islock)
            {
                var t = Convert.ToInt32(Ctrller.LockedParam.PileD.Item);
                txtPileD.Text = t.ToString("F0");
                if ((cbPileShape.SelectedIndex == 1) || (cbPileShape.SelectedIndex == 0))
                {
                    txtPileD2.Text = "";
                    txtPileD2.Enabled = false;
                }
                else
                {
                    t = Convert.ToInt32(Ctrller.LockedParam.PileD2.Item);
                    txtPileD2.Text = t.ToString("F0");
                    txtPileD2.Enabled = true;
                }
            }
            // The lock state is applied last. The PileD lock disables both boxes here, and &=
            // keeps PileD2 disabled for single-dimension shapes.
            txtPileD.Enabled = !Ctrller.LockedParam.PileD.islock;
            txtPileD2.Enabled &= !Ctrller.LockedParam.PileD.islock;

            var integrity = new IntegrityNameList();
            cbIntegrity.Items.Clear();
            // This list, and the standard and PSD unit lists below, are sized by ht.Count, so each
            // stored index must be below that count.
            for (var i = 0; i < integrity.ht.Count; i++)
            {
                cbIntegrity.Items.Add((string)integrity.ht[i]);
            }
            cbIntegrity.SelectedIndex = prjCfg.JobInfo.Integrity;

            cbStandard.Items.Clear();
            var standard = new StandardNameList();
            for (var i = 0; i < standard.ht.Count; i++)
            {
                cbStandard.Items.Add((string)standard.ht[i]);
            }
            AdjustComboBoxDropDownListWidth(cbStandard);
            cbStandard.SelectedIndex = prjCfg.SampleInfo.Standard;
            // The defect list is rebuilt here whenever the tab reloads.
            DefectDescriptLoad();

            cbPSDUnit.Items.Clear();
            var psdUnit = new PSDUnit();
            for (var i = 0; i < psdUnit.ht.Count; i++)
            {
                cbPSDUnit.Items.Add((string)psdUnit.ht[i]);
            }
            cbPSDUnit.SelectedIndex = prjCfg.SampleInfo.PsdUnit;
        }

        /// <summary>
        /// Returns 0 to 3, where a higher value marks a worse pile. At least one section must
        /// exist, because section 0 is read unconditionally.
        /// </summary>
        private int CountIntegrity()
        {
            int integritystatus = 0;
            List<int> score = new List<int>();
            // Only the first ptsCount points of every section are graded, ptsCount being the
            // smallest point count among all sections, so each index is valid in every section.
            int ptsCount = Ctrller.ListSectData[0].Points.Count;
            for (var k = 1; k < Ctrller.ListSectData.Count; k++)
            {
                if (ptsCount > Ctrller.ListSectData[k].Points.Count)
                {
                    ptsCount = Ctrller.ListSectData[k].Points.Count;
                }
            }
            List<List<int>> eachsectionmarks = new List<List<int>>();
            for (var t = 0; t < Ctrller.ListSectData.Count; t++)
            {
                float v0;
                CPstStandardJudge standard = Ctrller.ListSectData[t].StandardJudge;
                // A negative critical velocity counts as 0, which makes every positive velocity
                // grade 1.
                if (standard.VC < 0)
                    v0 = 0;
                else 
                    v0 = standard.VC;
                List<int> UP = new List<int>();
                List<float> uvalue = new List<float>();
                for (var i = 0; i < ptsCount; i++)
                {
                    uvalue.Add(CPSTAlgorithm.getV(Ctrller.ListSectData[t].Points, i));
                }
                for (var i = 0; i < ptsCount; i++)
                {
                    float upvalue = uvalue[i];
                    // Velocity grades: above v0 is 1, above 85% of it is 2, above 75% is 3, above
                    // 65% is 4, and anything lower is 5. Example with v0 = 4000: 3500 is 87.5%,
                    // giving 2; 2800 is 70%, giving 4; 2500 gives 5.
                    if (upvalue > v0)
                    {
                        UP.Add(1);
                    }
                    else if (upvalue <= v0 && upvalue > v0 * 0.85f)
                    {
                        UP.Add(2);
                    }
                    else if (upvalue <= v0 * 0.85f && upvalue > v0 * 0.75f)
                    {
                        UP.Add(3);
                    }
                    else if (upvalue <= v0 * 0.75f && upvalue > v0 * 0.65f)
                    {
                        UP.Add(4);
                    }
                    else
                    {
                        UP.Add(5);
                    }
                }
                float a0;
                // A negative critical amplitude counts as 0.
                if (standard.AC < 0)
                    a0 = 0;
                else 
                    a0 = standard.AC;
                List<int> PAD = new List<int>();
                List<float> Adbvalue = new List<float>();
                Adbvalue.Clear();
                for (int i = 0; i < ptsCount; i++)
                {
                    Adbvalue.Add(CPSTAlgorithm.getAdB(Ctrller.ListSectData[t].Points, i));
                }
                for (var i = 0; i < ptsCount; i++)
                {
                    float PADvalue = Adbvalue[i];
                    // Amplitude grades fall in 4-unit bands below a0. Example with a0 = 80: 78
                    // gives 2, 74 gives 3, 70 gives 4, and 68 or less gives 5.
                    if (PADvalue > a0)
                    {
                        PAD.Add(1);
                    }
                    else if (PADvalue <= a0 && PADvalue > a0 - 4)
                    {
                        PAD.Add(2);
                    }
                    else if (PADvalue <= a0 - 4 && PADvalue > a0 - 8)
                    {
                        PAD.Add(3);
                    }
                    else if (PADvalue <= a0 - 8 && PADvalue > a0 - 12)
                    {
                        PAD.Add(4);
                    }
                    else
                    {
                        PAD.Add(5);
                    }
                }
                List<int> sectMarks = new List<int>();
                // The point mark is the worse of the two grades minus one, raised back to the
                // grade itself when both grades agree, and capped at 4. Examples: grades 3 and 1
                // give 2; 3 and 3 give 3; any 5 gives 4; 1 and 1 give 1.
                for (var i = 0; i < ptsCount; i++)
                {
                    if (UP[i] == 5 || PAD[i] == 5)
                    {
                        sectMarks.Add(4);
                    }
                    else if (UP[i] == 4 && PAD[i] == 4)
                    {
                        sectMarks.Add(4);
                    }
                    else if (UP[i] == 4 || PAD[i] == 4)
                    {
                        sectMarks.Add(3);
                    }
                    else if (UP[i] == 3 && PAD[i] == 3)
                    {
                        sectMarks.Add(3);
                    }
                    else if (UP[i] == 3 || PAD[i] == 3)
                    {
                        sectMarks.Add(2);
                    }
                    else if (UP[i] == 2 && PAD[i] == 2)
                    {
                        sectMarks.Add(2);
                    }
                    else if (UP[i] == 2 || PAD[i] == 2)
                    {
                        sectMarks.Add(1);
                    }
                    else
                    {
                        sectMarks.Add(1);
                    }
                }
                eachsectionmarks.Add(sectMarks);
            }
            for (var i = 0; i < ptsCount; i++)
            {
                // Across sections, score = round(Σm² / Σm), which leans toward the worst section.
                // Example: marks 1, 1 and 4 give 18 / 6 = 3, where the plain mean would be 2. Σm
                // is never zero, because every mark is at least 1.
                float sumsqr = 0f, sum = 0f;
                for (var j = 0; j < Ctrller.ListSectData.Count; j++)
                {
                    sumsqr = sumsqr + eachsectionmarks[j][i] * eachsectionmarks[j][i];
                    sum = sum + eachsectionmarks[j][i];
                }
                score.Add((int)(sumsqr / sum + 0.5f));
            }

            float GAP = Ctrller.PrjCfg.SampleInfo.Gap;
            // rank is the number of points spanning 500 in Gap units, truncated. Gap 100 gives 5,
            // and Gap 300 gives 1.
            int rank = (int)(500 / GAP);
            for (int i = 0; i < ptsCount; i++)
            {
                // Any point scoring 4 sets the top status of 3.
                if (score[i] == 4)
                    integritystatus = 3;
                else if (score[i] == 3)
                {
                    // A score of 3 gives at least 2 and is raised to 3 when the next rank points
                    // all score 3 as well. If rank or fewer points remain after i, the look-ahead
                    // is skipped and istiped stays true. Score 2 follows the same rule one level
                    // lower.
                    if (integritystatus < 2)
                        integritystatus = 2;
                    bool istiped = true;
                    if (ptsCount - i > rank)
                    {
                        for (int l = 1; l <= rank; l++)
                        {
                            if (score[i + l] != 3)
                            {
                                istiped = false;
                            }
                        }
                    }
                    if (istiped)
                    {
                        if (integritystatus < 3)
                            integritystatus = 3;
                    }
                }
                else if (score[i] == 2)
                {
                    if (integritystatus < 1)
                        integritystatus = 1;
                    bool istiped = true;
                    if (ptsCount - i > rank)
                    {
                        for (int l = 1; l <= rank; l++)
                        {
                            if (score[i + l] != 2)
                            {
                                istiped = false;
                            }
                        }
                    }
                    if (istiped)
                    {
                        if (integritystatus < 2)
                            integritystatus = 2;
                    }
                }
                else if (score[i] == 1)
                { }
            }
            return integritystatus;
        }
        /// <summary>
        /// Each defect of each section becomes one row: section name, depth range and description.
        /// The range text "{0:f2}-{1:F2}" (for example "12.50-13.00") is also the key that
        /// lvDescript_DoubleClick matches, so both formats must stay identical.
        /// </summary>
        private void DefectDescriptLoad()
        {
            lvDescript.Items.Clear();

            for (var i = 0; i < Ctrller.PstData.PstFileData.SectData.Count; i++)
            {
                foreach (CPstDefect defect in Ctrller.ListSectData[i].DefectList)
                {
                    ListViewItem lvi = new ListViewItem(Ctrller.GetSectName(i));
                    lvi.SubItems.Add(string.Format("{0:f2}-{1:F2}", defect.StartDepth, defect.EndDepth));
                    lvi.SubItems.Add(defect.Desc);
                    lvDescript.Items.Add(lvi);
                }
            }
            // The list is sorted by passing a synthetic click on column 1, the range column,
            // through the same ListViewSortCtrl path as a user's click.
            var e = new ColumnClickEventArgs(1);
            ListViewSortCtrl.ListView_ColumnClick(lvDescript, e);
        }

        /// <summary>
        /// 更新打桩参数
        /// </summary>
        private void gbPrjInfoLoad()
        {
            if (Ctrller?.PstData == null) return;
        }

        #endregion



        #region [ 选项卡 - 项目信息 - 事件处理 ]

        private void prjInfo_Resize(object sender, EventArgs e)
        {
            // Forces a full repaint at the new size.
            prjInfo.Invalidate();
        }

        private void cbSelectedPlane_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Commits are ignored until ready4interact is set and data is loaded.
            if (Ctrller == null || !ready4interact) return;
            if (Ctrller.PstData == null) return;

            // The combo index is used directly as the section index, because gbPileLoad adds
            // entries in section order.
            Ctrller.CurSectNo = cbSelectedPlane.SelectedIndex;
            int idxSect = Ctrller.CurSectNo;

            pstListWave.Reset();
            pstAnalyserWave.Reset();
            pstPointWave.Reset();
            pstDataTable.ResetText();

            Ctrller.SelectDepths.Clear();
            // The selection restarts at the new section's first point.
            Ctrller.SelectDepths.Add(Ctrller.ListSectData[idxSect].Points[0].DestDepth);

            object oCtrl = Ctrller;
            // Init takes a ref object parameter, so the controller is passed through the object
            // local.
            pstDataTable.Init(ref oCtrl);

            pstPointWave.Repaint();
            pstListWave.Repaint();
            pstDataTable.RepaintTable(true);
            AnaInfo anaInfo = null;
            // A null AnaInfo is passed to refresh the analysis info area with no point
            // information.
            pstAnalyserWave.RefreshInfoArea(ref anaInfo);
            pstAnalyserWave.Repaint();

            // Spacing and test depth belong to each section, so their boxes are refreshed for the
            // new one.
            txtSpace.Text = Ctrller.ListSectInfo[Ctrller.CurSectNo].PipeSpacing.ToString("F0");
            txtTestDepth.Text = Ctrller.ListSectData[Ctrller.CurSectNo].SectInfo.DestStartDepth.ToString("F2");
        }

        private void txtPileNo_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            // When this method gets a KeyEventArgs, only the Return key passes. A plain focus
            // Leave always proceeds.
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;
            // An empty pile number is refused by putting the stored one back.
            if (txtPileNo.Text.Length == 0)
            {
                txtPileNo.Text = Ctrller.PrjCfg.JobInfo.PileNO;
                return;
            }
            Ctrller.SaveOperate();
            Ctrller.PrjCfg.JobInfo.PileNO = txtPileNo.Text;
        }

        private void txtPileLen_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;

            // Only digits and '.' are kept, so "12.5m" becomes "12.5" and "-3" becomes "3".
            // "1.2.3" fails TryParse and leaves t at 0, which shows the not-positive message.
            string str = txtPileLen.Text;
            string newStr = "";
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || c == '.')
                    newStr += c.ToString();
            }
            float t;
            float.TryParse(newStr, out t);

            var list = Ctrller.ListSectData;
            // Appending 0 keeps Max from throwing on an empty list. The new pile length must be at
            // least the largest first-point depth of any section.
            var maxDepth = list.Select(t1 => t1.Points[0].DestDepth).Concat(new[] { .0f }).Max();
            if (t > 0)
            {
                if (maxDepth > t)
                {
                    MessageBox.Show(TorleRo.Properties.Resources.GarneNix_modifPileLen_1, TorleRo.Properties.Resources.GarneNix_Prompt,
                        MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                else
                {
                    Ctrller.SaveOperate();
                    Ctrller.PrjCfg.JobInfo.PileLen = t;
                    InvalidateAll();
                }
            }
            else
            {
                MessageBox.Show(TorleRo.Properties.Resources.GarneNix_modifPileLen_2, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.OK,
                    MessageBoxIcon.None);
            }
            // The box is always rewritten from the configuration, so rejected input reverts and
            // accepted input is shown with two decimals.
            txtPileLen.Text = Ctrller.PrjCfg.JobInfo.PileLen.ToString("F2");
        }

        private void txtTestDepth_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;

            string str = txtTestDepth.Text;
            string newStr = "";
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || c == '.')
                    newStr += c.ToString();
            }

            float t;
            float.TryParse(newStr, out t);

            var list = Ctrller.ListSectData;
            var maxDepth = 0f;
            for (int i = 0; i < list.Count; i++)
            {
                maxDepth = Math.Max(list[i].Points[0].DestDepth, maxDepth);
            }

            // A test depth is accepted only when it is positive, at least the deepest first point
            // of any section, and no more than the pile length.
            if (t > 0)
            {
                if (t < maxDepth)
                {
                    MessageBox.Show(TorleRo.Properties.Resources.GarneNix_modifTestDepth_1, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                else if (t > Ctrller.PrjCfg.JobInfo.PileLen)
                {
                    MessageBox.Show(TorleRo.Properties.Resources.GarneNix_modifTestDepth_2, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                else
                {
                    // The change is detected against the current section, but it is applied to
                    // every section.
                    if (list[Ctrller.CurSectNo].SectInfo.DestStartDepth != t)
                    {
                        Ctrller.SaveOperate();
                        for (int i = 0; i < list.Count; i++)
                        {
                            // The source start depth keeps its offset from the destination start
                            // depth. Example: Sour 12.30, Dest 12.00 and a new depth of 13.00 give
                            // Sour 13.30.
                            float sourDepth = list[i].SectInfo.SourStartDepth - list[i].SectInfo.DestStartDepth;
                            list[i].SectInfo.DestStartDepth = t;
                            list[i].SectInfo.SourStartDepth = t + sourDepth;
                        }
                        object oCtrl = Ctrller;
                        // The data table is re-initialised after the start depths change, before
                        // everything is invalidated.
                        pstDataTable.Init(ref oCtrl);
                        InvalidateAll();
                    }
                }
            }
            else
            {
                MessageBox.Show(TorleRo.Properties.Resources.GarneNix_modifTestDepth_3, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            txtTestDepth.Text = list[Ctrller.CurSectNo].SectInfo.DestStartDepth.ToString("F2");
        }

        private void txtSpace_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;

            // The old spacing is read before parsing so that its difference to the new value can
            // be applied to the points.
            float oldSpace = Ctrller.ListSectInfo[Ctrller.CurSectNo].PipeSpacing;
            string str = txtSpace.Text;
            string newStr = "";
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || c == '.')
                    newStr += c.ToString();
            }

            float t;
            float.TryParse(newStr, out t);
            if (t > 0)
            {
                if (oldSpace != t)
                {
                    Ctrller.SaveOperate();
                    Ctrller.ListSectInfo[Ctrller.CurSectNo].PipeSpacing = t;
                    var list = Ctrller.ListSectData;
                    var listPoint = list[Ctrller.CurSectNo].Points;
                    for (var i = 0; i < listPoint.Count; i++)
                    {
                        // Each point of the current section shifts by the same delta, so per-point
                        // differences survive. Example: old 500 and new 520 move a point at 510 to
                        // 530.
                        listPoint[i].PipeSpacing += (t - oldSpace);
                    }
                    // Standards are recalculated after the spacing change, before the views
                    // redraw. The analyser is then reset and the point wave refreshed.
                    Ctrller.PstData.CalAllStandard();
                    InvalidateAll();
                    pstAnalyserWave.Reset();
                    pstPointWave.Refresh();
                }
            }
            else
            {
                MessageBox.Show(TorleRo.Properties.Resources.GarneNix_modifPipeSpace_1, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            txtSpace.Text = Ctrller.ListSectInfo[Ctrller.CurSectNo].PipeSpacing.ToString("F0");
        }

        private void txtPileD_Leave(object sender, EventArgs e)
        {

            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;

            string str = txtPileD.Text;
            string newStr = "";
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || c == '.')
                    newStr += c.ToString();
            }
            float t;
            float.TryParse(newStr, out t);
            // Only positive values are accepted. An unchanged value skips SaveOperate and the
            // redraw.
            if (t > 0)
            {
                if (Ctrller.PrjCfg.JobInfo.PileD != t)
                {
                    Ctrller.SaveOperate();
                    Ctrller.PrjCfg.JobInfo.PileD = t;
                    InvalidateAll();
                }
            }
            else
            {
                MessageBox.Show(TorleRo.Properties.Resources.GarneNix_modifPileD_1, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            txtPileD.Text = Ctrller.PrjCfg.JobInfo.PileD.ToString("F0");
        }

        private void txtPileD2_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;

            string str = txtPileD2.Text;
            string newStr = "";
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || c == '.')
                    newStr += c.ToString();
            }
            float t;
            float.TryParse(newStr, out t);
            if (t > 0)
            {
                if (Ctrller.PrjCfg.JobInfo.PileD2 != t)
                {
                    Ctrller.SaveOperate();
                    Ctrller.PrjCfg.JobInfo.PileD2 = t;
                    InvalidateAll();
                }
            }
            else
            {
                // The same prompt text as for PileD is shown.
                MessageBox.Show(TorleRo.Properties.Resources.GarneNix_modifPileD_1, TorleRo.Properties.Resources.GarneNix_Prompt, MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            txtPileD2.Text = Ctrller.PrjCfg.JobInfo.PileD2.ToString("F0");
        }

        private void txtPrjName_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;
        }
        private void txtCompany_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;
        }
        private void txtPerson_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;
        }
        private void txtTestTime_Leave(object sender, EventArgs e)
        {
            var ev = e as KeyEventArgs;
            if (Ctrller?.PstData == null || ev != null && ev.KeyCode != Keys.Return)
                return;
        }

        #endregion

        #region [ 选项卡 - 打桩参数 - 事件处理 ]

        private void cbPileShape_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
                return;

            // The selected shape is stored at once, and the second-dimension box follows it.
            Ctrller.PrjCfg.JobInfo.PileShape = cbPileShape.SelectedIndex;
            //0 = RECT，1 = ROUND，2 = RECT_I， 3 = ROUND_I
            if ((cbPileShape.SelectedIndex == 0) || (cbPileShape.SelectedIndex == 1))
            {
                txtPileD2.Enabled = false;
                txtPileD2.Text = "";
            }
            else
            {
                txtPileD2.Enabled = true;
                if (Ctrller.LockedParam.PileD2.islock)
                {
                    // A locked PileD2 whose Item prints as empty shows "0". Otherwise Item is
                    // unboxed as float, so it must hold a boxed float.
                    if (Ctrller.LockedParam.PileD2.Item.ToString().Length > 0)
                    {
                        float t = (float)Ctrller.LockedParam.PileD2.Item;
                        txtPileD2.Text = t.ToString("F0");
                    }
                    else
                    {
                        txtPileD2.Text = "0";
                    }
                }
                else
                {
                    txtPileD2.Text = Ctrller.PrjCfg.JobInfo.PileD2.ToString("F0");
                }
            }
            txtPileD.Enabled = !Ctrller.LockedParam.PileD.islock;
            // &= keeps single-dimension shapes disabled, and the PileD2 lock can also disable the
            // box.
            txtPileD2.Enabled &= !Ctrller.LockedParam.PileD2.islock;
        }

        private void cmbPileType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
                return;
            Ctrller.PrjCfg.JobInfo.PileType = cmbPileType.SelectedIndex;
        }

        private void cbIntegrity_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
                return;
            Ctrller.PrjCfg.JobInfo.Integrity = cbIntegrity.SelectedIndex;
        }

        private void cbStandard_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
                return;

            Ctrller.PrjCfg.SampleInfo.Standard = cbStandard.SelectedIndex;
            // Standards 3 and 5 turn integrity counting and the category index on; all other
            // standards turn them off. Both branches then re-initialise the multi-analysis view
            // and repaint the same views so the flags take effect.
            if (Ctrller.PrjCfg.SampleInfo.Standard != 3 && Ctrller.PrjCfg.SampleInfo.Standard != 5)
            {
                Ctrller.UIParam.IsCountIntegrity = false;
                tsmIsCountIntegrity.Enabled = false;
                tsmIntegrityCategoryIndex.Checked = false;
                Ctrller.UIParam.IsShowIntegrityCategoryIndex = false;
                object oCtrl = Ctrller;
                pstMultiAnaView.Init(ref oCtrl);
                pstMultiAnaView.resize();
                pstMultiAnaView.Repaint();
                pstMultiWavesView.Repaint();
                pstPointWave.Repaint();
                pstListWave.Repaint();
                pstDataTable.RepaintTable(true);
            }
            else
            {
                Ctrller.UIParam.IsCountIntegrity = true;
                tsmIsCountIntegrity.Enabled = true;
                tsmIntegrityCategoryIndex.Checked = true;
                Ctrller.UIParam.IsShowIntegrityCategoryIndex = true;
                object oCtrl = Ctrller;
                pstMultiAnaView.Init(ref oCtrl);
                pstMultiAnaView.resize();
                pstMultiAnaView.Repaint();
                pstMultiWavesView.Repaint();
                pstPointWave.Repaint();
                pstListWave.Repaint();
                pstDataTable.RepaintTable(true);
            }
            // Standards are recalculated for the newly selected standard, in either branch.
            Ctrller.PstData.CalAllStandard();
            InvalidateAll();
            pstAnalyserWave.Reset();
        }

        private void cbPSDUnit_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
                return;
            Ctrller.PrjCfg.SampleInfo.PsdUnit = cbPSDUnit.SelectedIndex;
            object oCtrl = Ctrller;
            // The data table is re-initialised after the PSD unit changes, then everything is
            // invalidated.
            pstDataTable.Init(ref oCtrl);
            InvalidateAll();
        }
        private void dtpTestDate_ValueChanged(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
                return;
        }

        private void lvDescript_DoubleClick(object sender, EventArgs e)
        {
            if (lvDescript.SelectedItems.Count == 0)
                return;

            ListViewItem lvi = lvDescript.SelectedItems[0];

            // The dialog opens with the row's section name, range text and description.
            FENROZOFrmEditDescript frm = new FENROZOFrmEditDescript(lvi.SubItems[0].Text.Trim(), lvi.SubItems[1].Text.Trim(), lvi.SubItems[2].Text);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                Ctrller.SaveOperate();
                // The last subitem is the description column.
                lvi.SubItems[lvi.SubItems.Count - 1].Text = frm.Descript;
                for (var i = 0; i < Ctrller.PstData.PstFileData.SectData.Count; i++)
                {
                    // Rows map back to defects by section name and formatted range. Every defect
                    // in that section whose range formats to the row's text gets the new
                    // description, so two defects with the same rounded range both change.
                    if (lvi.SubItems[0].Text == Ctrller.GetSectName(i))
                    {
                        foreach (CPstDefect defect in Ctrller.ListSectData[i].DefectList)
                        {
                            var strRange = string.Format("{0:f2}-{1:F2}", defect.StartDepth, defect.EndDepth);
                            if (lvi.SubItems[1].Text == strRange)
                            {
                                defect.Desc = frm.Descript;
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #endregion

        private void statusBarInfo_Click(object sender, EventArgs e)
        {
            string filePath = statusBarInfo.Text;
            // The path runs from just after the first full-width colon up to and including the
            // last backslash. For example, "…：D:\work\p1.pst" gives "D:\work\". The method returns
            // when the last backslash comes before the colon.
            int startIndex = filePath.IndexOf("：", StringComparison.Ordinal) + 1; // 第一个冒号的位置加1，即从冒号后的第一个字符开始
            int endIndex = filePath.LastIndexOf("\\", StringComparison.Ordinal) + 1; // 最后一个反斜杠的位置加1，即包含该反斜杠
            if (endIndex < startIndex) return;
            string folderPath = filePath.Substring(startIndex, endIndex - startIndex);
            Process.Start("Explorer.exe", folderPath);
        }

        private void bgwSaveStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument must be a boxed int. There are till + 1 reports, 300 ms apart, so till
            // = 3 gives 4 steps over about 1.2 s.
            var till = (int)e.Argument;
            for (var i = 0; i <= till; i++)
            {
                System.Threading.Thread.Sleep(300);
                _bgwSaveStatus.ReportProgress(i);
            }
            // The result is true only when the argument equals PSTSaveStatus.sucess, so the
            // argument also carries the save outcome.
            e.Result = (till == (int)PSTSaveStatus.sucess);
        }

        private void bgwSaveStatus_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage is ignored, and each report advances the bar by one Step.
            statusProgressBar.PerformStep(); //随进度条变化修改行末空间状态
        }

        private void bgwSaveStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reads the bool set by DoWork: blue text for success, red for failure, and the bar is
            // hidden afterwards.
            if ((bool)e.Result)
            {
                toolStripSpace.Text = TorleRo.Properties.Resources.GarneNix_bgwSaveStatus_RunWorkerCompleted_SaveOK;
                toolStripSpace.ForeColor = Color.Blue;
            }
            else
            {
                toolStripSpace.Text = TorleRo.Properties.Resources.GarneNix_bgwSaveStatus_RunWorkerCompleted_SaveFail;
                toolStripSpace.ForeColor = Color.Red;
            }
            statusProgressBar.Visible = false;
        }

    }


}
