using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Toolbar and View-menu handlers, the sub-controls' notifications and the wave editing of the
    /// current section.
    /// </summary>
    public partial class GarneNix : Form
    {
        /// <summary>The waves taken by CopyWaves, deep copies in depth order.</summary>
        private List<CPstPointData> _copyPoints = new List<CPstPointData>();

        #region 工具栏 / 视图菜单

        private void tsbView_Click(object sender, EventArgs e)
        {
            // Wave list -> table -> grey list -> wave list; the multi-section views go back to the
            // wave list.
            showMode = showMode < 2 ? showMode + 1 : 0;
            ChangeListShowMode();
        }

        private void tsbFreqORTimeView_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.IsfreqView = !Ctrller.UIParam.IsfreqView;
            ChangePointWaveShowMode();
        }

        private void tsbYgrow_Click(object sender, EventArgs e)
        {
            SetWaveSpacing(Ctrller.UIParam.IListWaveSpacingFactor * 2);
        }

        private void tsbYshrink_Click(object sender, EventArgs e)
        {
            SetWaveSpacing(Ctrller.UIParam.IListWaveSpacingFactor / 2);
        }

        /// <summary>
        /// The spacing factor stays a power of two from 1 to 16 (as LoadDataFormUpdate sets it), so
        /// the scrollbar page 256 / factor is exact.
        /// </summary>
        private void SetWaveSpacing(int factor)
        {
            if (factor < 1 || factor > 16) return;
            Ctrller.UIParam.IListWaveSpacingFactor = factor;
            sbWaveTrack.LargeChange = Ctrller.UIParam.ScrollMax / factor;
            Ctrller.UIParam.ScrollLargeChange = sbWaveTrack.LargeChange;
            Ctrller.UIParam.NeedScroll = factor > 1;
            Ctrller.UIParam.ScrollWitdh = sbWaveTrack.Width;
            // As ChangeListShowMode: the wave lists scroll when spread, the multi-section views always.
            sbWaveTrack.Visible = factor > 1 && (showMode == 0 || showMode == 2) || showMode == 4 || showMode == 5;
            sbWaveTrack.Value = Math.Min(sbWaveTrack.Value, sbWaveTrack.Maximum - sbWaveTrack.LargeChange);
            Ctrller.UIParam.ScrollPos = sbWaveTrack.Value;
            pstListWave.Repaint();
            pstAnalyserWave.Repaint();
            pstMultiWavesView.Repaint();
        }

        private void tsbAmpEnlarge_Click(object sender, EventArgs e)
        {
            ChangeWaveAmp(1);
        }

        private void tsbAmpDecrease_Click(object sender, EventArgs e)
        {
            ChangeWaveAmp(-1);
        }

        /// <summary>
        /// The amplitude factor is kept per section (above 0 it enlarges, below 0 it shrinks, so
        /// -1, 0 and 1 all draw at scale 1 and a step passes over them); the multi-section wave
        /// view, and 波幅同步缩放 in any view, scale every section at once.
        /// </summary>
        private void ChangeWaveAmp(int step)
        {
            for (int i = 0; i < Ctrller.ListSectData.Count; i++)
            {
                if (showMode == 4 || Ctrller.UIParam.BASJoint || i == Ctrller.CurSectNo)
                {
                    CPstStandardJudge judge = Ctrller.ListSectData[i].StandardJudge;
                    int f = judge.ListWaveAmpFactor;
                    if (step > 0)
                    {
                        judge.ListWaveAmpFactor = f <= -3 ? f + 1 : f == -2 ? 1 : Math.Max(f, 1) + 1;
                    }
                    else
                    {
                        judge.ListWaveAmpFactor = f >= 3 ? f - 1 : f == 2 ? 1 : Math.Min(f, -1) - 1;
                    }
                }
            }
            pstListWave.Repaint();
            pstMultiWavesView.Repaint();
        }

        private void tsbSectSwitch_Click(object sender, EventArgs e)
        {
            cbSelectedPlane.SelectedIndex = (Ctrller.CurSectNo + 1) % cbSelectedPlane.Items.Count;
            cbSelectedPlane_SelectionChangeCommitted(cbSelectedPlane, e);
        }

        /// <summary>
        /// Switches between the single-section analysis and the multi-section output view.
        /// </summary>
        private void tsbChangeWaveOrOutput_Click(object sender, EventArgs e)
        {
            if (showMode == 3)
            {
                tsmWavesView_Click(sender, e);
            }
            else
            {
                tsmMultiView_Click(sender, e);
            }
        }

        private void tsbScanOldAndNew_Click(object sender, EventArgs e)
        {
            Ctrller._isbakdatashow = !Ctrller._isbakdatashow;
            InvalidateAll();
        }

        private void tsmIsCountIntegrity_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.IsCountIntegrity = !Ctrller.UIParam.IsCountIntegrity;
            tsmIsCountIntegrity.Checked = Ctrller.UIParam.IsCountIntegrity;
            if (Ctrller.UIParam.IsCountIntegrity)
            {
                Ctrller.PrjCfg.JobInfo.Integrity = CountIntegrity();
                cbIntegrity.SelectedIndex = Ctrller.PrjCfg.JobInfo.Integrity;
            }
        }

        /// <summary>
        /// A threshold of 0 hides the judge line on the velocity curve (tsmView_DropDownOpening
        /// reads it so); showing it takes the current section's threshold, else its critical
        /// velocity.
        /// </summary>
        private void tsbIsShowJudgeLiminalVal_Click(object sender, EventArgs e)
        {
            float sectVal = Ctrller.ListSectInfo[Ctrller.CurSectNo].JudgeLiminalVal;
            Ctrller.UIParam.FJudgeLiminalVal = Ctrller.UIParam.FJudgeLiminalVal != 0f ? 0f
                : sectVal > 0f ? sectVal : Ctrller.ListSectData[Ctrller.CurSectNo].StandardJudge.VC;
            tsbIsShowJudgeLiminalVal.Checked = Ctrller.UIParam.FJudgeLiminalVal != 0f;
            pstAnalyserWave.Repaint();
            pstMultiAnaView.Repaint();
        }

        private void tsmAnalyseNeedScroll_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.NeedScroll = !Ctrller.UIParam.NeedScroll;
            tsmAnalyseNeedScroll.Checked = Ctrller.UIParam.NeedScroll;
            pstAnalyserWave.Repaint();
        }

        private void tsmProject_DropDownOpening(object sender, EventArgs e)
        {
            bool isFileOpened = Ctrller?.PstData != null;
            foreach (ToolStripItem item in tsmProjectInfo.DropDownItems)
            {
                item.Enabled = isFileOpened;
            }
        }

        private void tsmTools_DropDownOpening(object sender, EventArgs e)
        {
            // The corrections, the filter and the curve tools work on the open file; merge,
            // calculator, language, options and conversion (after toolStripSeparator10) need none.
            bool isFileOpened = Ctrller?.PstData != null;
            int last = tsmTools.DropDownItems.IndexOf(toolStripSeparator10);
            for (int i = 0; i < last; i++)
            {
                tsmTools.DropDownItems[i].Enabled = isFileOpened;
            }
        }

        #endregion

        #region 子控件事件

        private void Main_WaveClickEvent(object sender, EventArgs e)
        {
            RefreshPickedPoint();
        }

        private void Main_TableClickEvent(object sender, EventArgs e)
        {
            RefreshPickedPoint();
        }

        private void Main_AnaClickEvent(object sender, EventArgs e)
        {
            RefreshPickedPoint();
        }

        /// <summary>
        /// A view picked a depth (SelectDepths / CurPointIdx); the others follow it.
        /// </summary>
        private void RefreshPickedPoint()
        {
            RefreshPointAndAnalyseInfoArea(Ctrller.CurPointIdx);
            pstListWave.Repaint();
            pstPointWave.Repaint();
            pstAnalyserWave.Repaint();
            pstDataTable.RepaintTable(true);
        }

        /// <summary>
        /// A first arrival was picked on the point wave: the section's criteria change with it.
        /// </summary>
        private void Main_PotClickEvent(object sender, EventArgs e)
        {
            Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
            InvalidateAll();
        }

        private void Main_DefectChangeEvent(object sender, CtrlWndNotifyEventArgs e)
        {
            DefectDescriptLoad();
            InvalidateAll();
        }

        /// <summary>
        /// The curve layout panel (DalteRo) changed UIParam.
        /// </summary>
        private void Main_ConfigWaveEvent(object sender, ConfigShowItemEventArgs e)
        {
            pstAnalyserWave.Repaint();
            pstMultiAnaView.Repaint();
        }

        #endregion

        #region 波形编辑

        /// <summary>
        /// Indexes of the selected depths in a section, ascending; depths the section lacks are
        /// left out.
        /// </summary>
        private List<int> SelectedPointIdx(int sectNo)
        {
            return Ctrller.SelectDepths.Select(d => Ctrller.GetDepthIdx(sectNo, d))
                .Where(i => i >= 0).Distinct().OrderBy(i => i).ToList();
        }

        private List<int> EditSections(bool allSects)
        {
            return allSects ? Enumerable.Range(0, Ctrller.ListSectData.Count).ToList() : new List<int> { Ctrller.CurSectNo };
        }

        /// <summary>
        /// Signed depth step between neighbouring points of a section (one gap, in metres).
        /// </summary>
        private float DepthStep(List<CPstPointData> points)
        {
            float gap = Ctrller.Gap / 1000f;
            return points.Count > 1 && points[1].DestDepth < points[0].DestDepth ? -gap : gap;
        }

        private static void ShiftDepths(List<CPstPointData> points, int from, float offset)
        {
            for (int i = from; i < points.Count; i++)
            {
                points[i].DestDepth = (float)Math.Round(points[i].DestDepth + offset, 3);
                points[i].SourDepth = (float)Math.Round(points[i].SourDepth + offset, 3);
            }
        }

        /// <summary>
        /// A copy of wave placed where place is: depths and pipe spacing stay with the place.
        /// </summary>
        private static CPstPointData WaveAt(CPstPointData wave, CPstPointData place)
        {
            CPstPointData point = CPSTGlobal.Clone(wave);
            point.SourDepth = place.SourDepth;
            point.DestDepth = place.DestDepth;
            point.PipeSpacing = place.PipeSpacing;
            return point;
        }

        private void WavesEdited()
        {
            object tmpClass = Ctrller;
            pstDataTable.Init(ref tmpClass);
            InvalidateAll();
        }

        private void CopyWaves()
        {
            List<CPstPointData> points = Ctrller.ListSectData[Ctrller.CurSectNo].Points;
            _copyPoints = SelectedPointIdx(Ctrller.CurSectNo).Select(i => CPSTGlobal.Clone(points[i])).ToList();
        }

        private void PasteWaves(bool allSects)
        {
            PlaceWaves(allSects, false);
        }

        private void InsertWaves(bool allSects)
        {
            PlaceWaves(allSects, true);
        }

        /// <summary>
        /// Puts the copied waves from the first selected depth on: pasting replaces the waves
        /// there, inserting moves the later points on by one gap per wave.
        /// </summary>
        private void PlaceWaves(bool allSects, bool insert)
        {
            if (_copyPoints.Count == 0) return;
            Ctrller.SaveOperate();
            foreach (int sect in EditSections(allSects))
            {
                List<CPstPointData> points = Ctrller.ListSectData[sect].Points;
                List<int> idx = SelectedPointIdx(sect);
                float step = DepthStep(points);
                for (int k = 0; k < _copyPoints.Count && idx.Count > 0 && idx[0] + k < points.Count; k++)
                {
                    int at = idx[0] + k;
                    if (insert)
                    {
                        points.Insert(at, WaveAt(_copyPoints[k], points[at]));
                        ShiftDepths(points, at + 1, step);
                    }
                    else
                    {
                        points[at] = WaveAt(_copyPoints[k], points[at]);
                    }
                }
            }
            WavesEdited();
        }

        private void DeleteWaves(bool allSects)
        {
            RemoveWaves(allSects, true);
        }

        private void DeleteWavesWithoutUp(bool allSects)
        {
            RemoveWaves(allSects, false);
        }

        /// <summary>
        /// Deletes the selected points; with moveUp the later points close the gap, otherwise
        /// every point keeps its depth. A section keeps at least one point.
        /// </summary>
        private void RemoveWaves(bool allSects, bool moveUp)
        {
            Ctrller.SaveOperate();
            foreach (int sect in EditSections(allSects))
            {
                List<CPstPointData> points = Ctrller.ListSectData[sect].Points;
                float step = DepthStep(points);
                List<int> idx = SelectedPointIdx(sect);
                for (int k = idx.Count - 1; k >= 0 && points.Count > 1; k--)
                {
                    points.RemoveAt(idx[k]);
                    if (moveUp) ShiftDepths(points, idx[k], -step);
                }
            }
            WavesEdited();
        }

        /// <summary>
        /// Sets the selected waves of the current section to zero.
        /// </summary>
        private void ClearWaves()
        {
            Ctrller.SaveOperate();
            List<CPstPointData> points = Ctrller.ListSectData[Ctrller.CurSectNo].Points;
            foreach (int i in SelectedPointIdx(Ctrller.CurSectNo))
            {
                points[i].Data = points[i].Data.Select(v => 0f).ToList();
            }
            WavesEdited();
        }

        /// <summary>
        /// Phase reversal of the selected waves, or of every wave of the current section.
        /// </summary>
        private void ReverseWaves(bool allWaves)
        {
            Ctrller.SaveOperate();
            List<CPstPointData> points = Ctrller.ListSectData[Ctrller.CurSectNo].Points;
            IEnumerable<int> idx = allWaves ? Enumerable.Range(0, points.Count) : SelectedPointIdx(Ctrller.CurSectNo);
            foreach (int i in idx)
            {
                points[i].Data = points[i].Data.Select(v => -v).ToList();
            }
            WavesEdited();
        }

        #endregion

        #region 工具菜单

        private void tsmTimeAmend_Click(object sender, EventArgs e)
        {
            object tmpClass = Ctrller;
            ShowAmendDialog(new FENROZOFrmTimeAmend(ref tmpClass));
        }

        private void tsmVelocityAmend_Click(object sender, EventArgs e)
        {
            object tmpClass = Ctrller;
            ShowAmendDialog(new FENROZOFrmVelocityAmend(ref tmpClass));
        }

        private void tsmLineTiltAmend_Click(object sender, EventArgs e)
        {
            ShowTiltAmend(EnumTiltAmendType.TiltAmendLineal);
        }

        private void tsmNoLineTiltAmend_Click(object sender, EventArgs e)
        {
            ShowTiltAmend(EnumTiltAmendType.TiltAmendNoLineal);
        }

        private void ShowTiltAmend(EnumTiltAmendType type)
        {
            // The controller takes the undo point when it applies the tilt correction.
            object tmpClass = Ctrller;
            ShowAmendDialog(new FENROZOFrmTiltAmend(ref tmpClass, (int)type));
        }

        /// <summary>
        /// The correction dialogs change the waves themselves; the criteria and views follow.
        /// </summary>
        private void ShowAmendDialog(Form frm)
        {
            if (frm.ShowDialog() == DialogResult.OK)
            {
                Ctrller.PstData.CalAllStandard();
                WavesEdited();
            }
            frm.Dispose();
        }

        private void tsmCalc_Click(object sender, EventArgs e)
        {
            pstReport.CPSTReport.openReport("calc.exe");
        }

        #endregion
    }

    /// <summary>
    /// Toolbar renderer without the line the professional renderer draws under the tool strip.
    /// </summary>
    public class CustomToolStripRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
