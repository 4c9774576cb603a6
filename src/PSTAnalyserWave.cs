/*
 * Draws one section's velocity, amplitude, frequency and PSD curves against depth, one panel per
 * shown curve, over the section's defect bands, and lets the user select depths and add or remove
 * defects there. Amplitude can share the velocity panel. Paint gets the depth window from
 * PSTListWave.DepthWindow and the curves with their panel indices from GetCurves. It maps depth to
 * y with that window, which DepthAt inverts for mouse input. Mouse presses write the controller's
 * SelectDepths and _judgeSection, which paint and the defect menu handlers read back; those
 * handlers change the section's DefectList after SaveOperate and raise AnaDefectChangeEvent. The
 * static IntegrityClasses and DrawIntegrity are also used by PSTListWave and PSTDataTable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using TorleRo.Algorithm;

namespace TorleRo
{
    /// <summary>
    /// The analysis curves of one section by depth: velocity, amplitude, frequency and PSD
    /// (UIParam.ShowVH/AH/FH/PSDH) on the axes UIParam sets, each with its critical line, the
    /// defect bands and the selected depths, and an info area for the point under the cursor.
    /// BVAJoint draws the amplitude in the velocity's panel; the critical values are written
    /// while FJudgeLiminalVal is not 0. In the multi view page ListSectData.Count is the
    /// integrity-class strip.
    /// </summary>
    public class PSTAnalyserWave : UserControl
    {
        private CPSTController _controller;
        private bool _isMultiView = false;
        /// <summary>
        /// Only read by GetgCurPage in the multi view or while there is no controller; -1 until
        /// Init sets it, which paint rejects.
        /// </summary>
        private int _curPage = -1;
        private AnaInfo _info;
        /// <summary>
        /// Depth under the latest mouse press of any button, read by menuDelDefect_Click. MouseDown
        /// records it before checking for the left button, so a right press sets it too.
        /// </summary>
        private float _menuDepth;
        /// <summary>
        /// Pixel layout that PlotRect derives the plot from: ruler width at the left, an axis strip
        /// above and below the plot, and the read-out band at the bottom outside the multi view.
        /// </summary>
        private const int RulerWidth = 30;
        private const int AxisHeight = 22;
        private const int InfoHeight = 56;

        public event CtrlClickEventHandler AnaClickEvent;
        public event CtrlMouseWheelEventHandler AnalyseMouseWheelEvent;
        public event CtrlWndNotifyEventHandler AnaDefectChangeEvent;

        /// <summary>
        /// One plotted quantity: values in point order, and the axis range Start..End mapped across
        /// its panel's width. Critical is drawn as a dashed red vertical line when ShowCritical.
        /// </summary>
        private class Curve
        {
            public List<float> Data;
            public float Start, End, Critical;
            public bool ShowCritical;
            public string Unit;
            public Color Color;
        }

        public PSTAnalyserWave()
        {
            InitializeComponent();
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("设置缺陷...", null, menuSetDefect_Click);
            menu.Items.Add("删除缺陷", null, menuDelDefect_Click);
            // The menu hangs on the picture box, so the MouseDown handler runs on the press and
            // sets _menuDepth before the menu items are chosen.
            pictureBox1.ContextMenuStrip = menu;
        }

        /// <summary>
        /// A null controller is the no-file state: the view is drawn blank. curPage is the
        /// section in the multi view; outside it the view follows the current section.
        /// </summary>
        public void Init(ref object ctrl, bool isMultiView, int curPage)
        {
            _controller = (CPSTController)ctrl;
            _isMultiView = isMultiView;
            _curPage = curPage;
            Reset();
            Repaint();
        }

        public int GetgCurPage()
        {
            return _isMultiView || _controller == null ? _curPage : _controller.CurSectNo;
        }

        public void Repaint()
        {
            pictureBox1.Refresh();
        }

        public void Reset()
        {
            _info = null;
        }

        public void RefreshInfoArea(ref AnaInfo info)
        {
            _info = info;
            if (!_isMultiView)
            {
                // Outside the multi view, only the read-out band is invalidated and Update paints
                // it at once, leaving the curves untouched. In the multi view the band is never
                // drawn, so the info is only stored.
                pictureBox1.Invalidate(new Rectangle(0, pictureBox1.Height - InfoHeight, pictureBox1.Width, InfoHeight));
                pictureBox1.Update();
            }
        }

        /// <summary>
        /// The integrity class (1 to 4) at each depth of the first section, combining every
        /// section's velocity and amplitude grades as the printed class curve does; only the
        /// points all sections share are graded.
        /// </summary>
        internal static List<int> IntegrityClasses(CPSTController c)
        {
            List<int> classes = new List<int>();
            // The section with the fewest points caps the count. With no sections the result is
            // empty.
            int count = c.ListSectData.Count > 0 ? c.ListSectData.Min(s => s.Points.Count) : 0;
            for (int i = 0; i < count; i++)
            {
                float sum = 0, sumSq = 0;
                foreach (CPstSectData s in c.ListSectData)
                {
                    // Negative critical values grade against 0.
                    float vc = Math.Max(s.StandardJudge.VC, 0f), ac = Math.Max(s.StandardJudge.AC, 0f);
                    float v = CPSTAlgorithm.getV(s.Points, i), a = CPSTAlgorithm.getAdB(s.Points, i);
                    // The velocity grade steps by fraction of vc: above vc is 1, above 85% is 2,
                    // above 75% is 3, above 65% is 4, else 5. For example, vc 4.0 and v 3.2 (80%)
                    // gives 3. The amplitude grade steps down every 4 dB below ac.
                    int vg = v > vc ? 1 : v > vc * 0.85f ? 2 : v > vc * 0.75f ? 3 : v > vc * 0.65f ? 4 : 5;
                    int ag = a > ac ? 1 : a > ac - 4 ? 2 : a > ac - 8 ? 3 : a > ac - 12 ? 4 : 5;
                    // The mark merges both grades. A 5 in either gives 4, equal grades keep their
                    // value, and otherwise the mark is the worse grade less one. For example, vg 3
                    // and ag 1 give 2.
                    int hi = Math.Max(vg, ag), mark = hi == 5 ? 4 : hi == Math.Min(vg, ag) ? hi : hi - 1;
                    sum += mark;
                    sumSq += mark * mark;
                }
                // sumSq/sum leans toward the worse marks: marks 1, 1 and 4 give 18/6 = 3 where
                // their mean is 2. Adding 0.5 before truncation rounds to nearest. sum is at least
                // 1, since each mark is 1 or more and count > 0 implies a section.
                classes.Add((int)(sumSq / sum + 0.5f));
            }
            return classes;
        }

        /// <summary>
        /// The integrity-class strip: a bar per depth, its length and colour the class.
        /// </summary>
        internal static void DrawIntegrity(Graphics g, RectangleF rect, CPSTController c, float top, float span)
        {
            Brush[] brushes = { Brushes.LightGreen, Brushes.Yellow, Brushes.Orange, Brushes.Red };
            List<int> classes = IntegrityClasses(c);
            // The bar height is one gap in pixels. For example, Gap 250 gives 0.25 depth units,
            // which with span 10 on a 400 px rect is 10 px.
            float rowH = c.Gap / 1000f / span * rect.Height;
            g.SetClip(rect);
            for (int i = 0; i < classes.Count; i++)
            {
                // Depths come from the first section, and each bar is centred on its depth. The
                // clip cuts bars that fall partly outside the window.
                float y = rect.Y + (c.ListSectData[0].Points[i].DestDepth - top) / span * rect.Height;
                // Classes are clamped to 1..4 to index the four brushes. Class 1 fills a quarter
                // of the width in green, and class 4 fills all of it in red.
                int k = Math.Max(1, Math.Min(classes[i], 4));
                g.FillRectangle(brushes[k - 1], rect.X, y - rowH / 2, rect.Width * k / 4f, rowH);
            }
            g.ResetClip();
            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height);
        }

        private RectangleF PlotRect()
        {
            // For example, on a 500 px high box outside the multi view, the bottom is 500-22-56 =
            // 422, the top 22 and the height 400. In the multi view, 14 px under the top axis
            // strip hold the section name. The Max(...,1) keeps the sizes positive, since DepthAt
            // divides by the height.
            float bottom = pictureBox1.Height - AxisHeight - (_isMultiView ? 0 : InfoHeight);
            return new RectangleF(RulerWidth, AxisHeight + (_isMultiView ? 14 : 0), Math.Max(pictureBox1.Width - RulerWidth - 4, 1), Math.Max(bottom - AxisHeight - (_isMultiView ? 14 : 0), 1));
        }

        private void DepthWindow(out float top, out float span)
        {
            // Scrolling needs the single view, NeedScroll and a spacing factor above 1; otherwise
            // the whole section is shown.
            bool scroll = !_isMultiView && _controller.UIParam.NeedScroll && _controller.UIParam.IListWaveSpacingFactor > 1;
            PSTListWave.DepthWindow(_controller, GetgCurPage(), scroll, out top, out span);
        }

        /// <summary>
        /// The shown curves, in panel order velocity, amplitude, frequency, PSD; each smoothed by
        /// the controller.
        /// </summary>
        private List<Curve> GetCurves(int sect, out List<int> panelOf)
        {
            CPSTUIParam ui = _controller.UIParam;
            CPstStandardJudge judge = _controller.ListSectData[sect].StandardJudge;
            List<Curve> curves = new List<Curve>();
            panelOf = new List<int>();
            // Indexes 0 to 3 follow the panel order, so panel numbers rise with k.
            bool[] show = { ui.ShowVH, ui.ShowAH, ui.ShowFH, ui.ShowPSDH };
            for (int k = 0; k < 4; k++)
            {
                if (!show[k]) continue;
                Curve curve;
                switch (k)
                {
                    case 0:
                        curve = new Curve { Data = _controller.PstData.GetVData(sect), Start = ui.VHCoordinateStart, End = ui.VHCoordinateEnd, Critical = judge.VC, ShowCritical = true, Unit = "km/s", Color = Color.Blue };
                        break;
                    case 1:
                        curve = new Curve { Data = _controller.PstData.GetADbData(sect), Start = ui.AHCoordinateStart, End = ui.AHCoordinateEnd, Critical = judge.AC, ShowCritical = true, Unit = "dB", Color = Color.Green };
                        break;
                    case 2:
                        curve = new Curve { Data = _controller.PstData.GetFData(sect), Start = ui.FHCoordinateStart, End = ui.FHCoordinateEnd, Critical = judge.HF, ShowCritical = judge.VisibleHF, Unit = "kHz", Color = Color.Purple };
                        break;
                    default:
                        // PsdUnit 0 labels the axis per metre, anything else per centimetre,
                        // matching the table's conversion.
                        curve = new Curve { Data = _controller.PstData.GetPSDData(sect), Start = ui.PSDHCoordinateStart, End = ui.PSDHCoordinateEnd, Critical = judge.PSD, ShowCritical = judge.VisiblePSD, Unit = _controller.PrjCfg.SampleInfo.PsdUnit == 0 ? "μs²/m" : "μs²/cm", Color = Color.Brown };
                        break;
                }
                // Passed by ref, so the smoothed list may replace curve.Data.
                _controller.CurveSmooth(ref curve.Data);
                bool joined = k == 1 && show[0] && ui.BVAJoint;
                // The amplitude joins the velocity panel only when velocity is shown, so
                // panelOf.Last() is velocity's entry. For example, V, A and F with BVAJoint give
                // panels [0,0,1]; without it they give [0,1,2].
                panelOf.Add(joined ? panelOf.Last() : (panelOf.Count > 0 ? panelOf.Last() + 1 : 0));
                curves.Add(curve);
            }
            return curves;
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            int sect = GetgCurPage();
            // A sect equal to ListSectData.Count is the integrity-strip page, so only values
            // beyond it are rejected.
            if (_controller?.PstData == null || sect < 0 || sect > _controller.ListSectData.Count) return;
            RectangleF plot = PlotRect();
            if (sect == _controller.ListSectData.Count)
            {
                float stripTop, stripSpan;
                // The strip uses the first section's whole depth range without scrolling and spans
                // the full width, ruler included.
                PSTListWave.DepthWindow(_controller, 0, false, out stripTop, out stripSpan);
                DrawIntegrity(g, new RectangleF(0, plot.Y, pictureBox1.Width, plot.Height), _controller, stripTop, stripSpan);
                return;
            }
            // Disposed at the end of the handler; no return comes after it.
            Font font = new Font(Properties.Resources.Fenrozo_Font_0, 8);
            if (_isMultiView)
            {
                g.DrawString(_controller.GetSectName(sect), font, Brushes.Black, RulerWidth, 0);
            }
            float top, span;
            DepthWindow(out top, out span);
            PSTListWave.DrawDepthRuler(g, font, new RectangleF(0, plot.Y, RulerWidth, plot.Height), top, span);
            List<CPstPointData> pts = _controller.ListSectData[sect].Points;
            // Maps a depth into the plot: top is plot.Y and top+span is plot.Bottom.
            Func<float, float> yOf = d => plot.Y + (d - top) / span * plot.Height;

            foreach (CPstDefect defect in _controller.ListSectData[sect].DefectList)
            {
                // StartDepth and EndDepth may come in either order. The band is at least 2 px
                // high, so a defect at a single depth still shows.
                float y1 = yOf(Math.Min(defect.StartDepth, defect.EndDepth)), y2 = yOf(Math.Max(defect.StartDepth, defect.EndDepth));
                g.FillRectangle(Brushes.MistyRose, plot.X, y1, plot.Width, Math.Max(y2 - y1, 2));
            }

            List<int> panelOf;
            List<Curve> curves = GetCurves(sect, out panelOf);
            int panels = panelOf.Count > 0 ? panelOf.Last() + 1 : 0;
            // The width is split evenly among panels; Max(...,1) guards the case with no curves.
            float panelW = plot.Width / Math.Max(panels, 1);
            for (int c = 0; c < curves.Count; c++)
            {
                Curve curve = curves[c];
                float range = curve.End - curve.Start;
                // A zero axis range would divide by zero in xOf, so such a curve gets no line. Its
                // axis is still drawn in the loop below.
                if (range == 0) continue;
                float x0 = plot.X + panelOf[c] * panelW;
                // Clipping per panel keeps a critical value outside the axis range from drawing
                // into the next panel.
                g.SetClip(new RectangleF(x0, plot.Y, panelW, plot.Height));
                Func<float, float> xOf = v => x0 + (v - curve.Start) / range * panelW;
                using (Pen pen = new Pen(curve.Color))
                {
                    // Only points that have both a value and a depth are joined; DrawLines needs
                    // at least two.
                    int n = Math.Min(curve.Data.Count, pts.Count);
                    if (n >= 2)
                    {
                        // Values off the axis are drawn at the panel's edge, as the printed curves are.
                        g.DrawLines(pen, Enumerable.Range(0, n).Select(i => new PointF(Math.Max(x0, Math.Min(x0 + panelW, xOf(curve.Data[i]))), yOf(pts[i].DestDepth))).ToArray());
                    }
                    // The same pen, dashed and red, draws the critical line after the curve.
                    pen.DashStyle = DashStyle.Dash;
                    pen.Color = Color.Red;
                    if (curve.ShowCritical)
                    {
                        g.DrawLine(pen, xOf(curve.Critical), plot.Y, xOf(curve.Critical), plot.Bottom);
                    }
                }
            }
            g.ResetClip();

            for (int c = 0; c < curves.Count; c++)
            {
                Curve curve = curves[c];
                // The first curve of a panel gets its axis in the strip above the plot. A joined
                // second curve (amplitude with velocity) gets its axis below it.
                bool first = c == 0 || panelOf[c - 1] != panelOf[c];
                RectangleF axis = new RectangleF(plot.X + panelOf[c] * panelW, first ? plot.Y - AxisHeight : plot.Bottom, panelW, AxisHeight);
                PSTPointWave.DrawAxis(g, font, axis, curve.Start, curve.End, curve.Unit);
                // The criterion text is written inside the plot's top-left corner of the panel,
                // for the panel's first curve only.
                if (curve.ShowCritical && first && _controller.UIParam.FJudgeLiminalVal != 0)
                {
                    g.DrawString(string.Format("{0}:{1:0.##}", Properties.Resources.PSTAnalyserWave_Criterion, curve.Critical), font, Brushes.Red, axis.X, plot.Y);
                }
                g.DrawRectangle(Pens.Gray, axis.X, plot.Y, panelW, plot.Height);
            }

            // Judged-range bounds are drawn green and other selected depths blue. A depth found in
            // both lists is drawn green.
            foreach (float depth in _controller.SelectDepths.Concat(_controller._judgeSection))
            {
                g.DrawLine(_controller._judgeSection.Contains(depth) ? Pens.Green : Pens.Blue, plot.X, yOf(depth), plot.Right, yOf(depth));
            }
            if (!_isMultiView)
            {
                DrawInfo(g, font, new RectangleF(0, pictureBox1.Height - InfoHeight, pictureBox1.Width, InfoHeight));
            }
            font.Dispose();
        }

        private void DrawInfo(Graphics g, Font font, RectangleF rect)
        {
            // The band is refilled because RefreshInfoArea repaints only this strip. Null info
            // leaves it blank.
            g.FillRectangle(Brushes.White, rect);
            g.DrawLine(Pens.Gray, rect.X, rect.Y, rect.Right, rect.Y);
            if (_info == null) return;
            string[] lines =
            {
                string.Format("深度: {0:F2} m    声时: {1:F2} μs", _info.High, _info.Time),
                string.Format("声速: {0:F3} km/s    波幅: {1:F2} dB", _info.Speed, _info.AmpValue),
                string.Format("频率: {0:F2} kHz    增益: {1:F0}", _info.Freq, _info.Gain),
                string.Format("Vc: {0:F3}  Ac: {1:F2}  Fc: {2:F2}", _info.VCritical, _info.ACritical, _info.FCritical)
            };
            for (int i = 0; i < lines.Length; i++)
            {
                g.DrawString(lines[i], font, Brushes.Black, rect.X + 4, rect.Y + 2 + i * (font.Height + 1));
            }
        }

        private float DepthAt(float y)
        {
            float top, span;
            DepthWindow(out top, out span);
            RectangleF plot = PlotRect();
            // The inverse of yOf. For example, top 2, span 10, plot.Y 22 and height 400 map y 222
            // to depth 7.
            return top + (y - plot.Y) / plot.Height * span;
        }

        /// <summary>
        /// A click selects the point at its depth; with Shift it selects from the last selected
        /// depth and makes that range the judged one (_judgeSection).
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            int sect = GetgCurPage();
            if (_controller?.PstData == null || sect < 0 || sect >= _controller.ListSectData.Count) return;
            // Stored for every button, so a right press sets the depth the delete menu item uses.
            _menuDepth = DepthAt(e.Y);
            if (e.Button != MouseButtons.Left) return;
            int idx = PSTPointWave.NearestIdx(_controller, sect, _menuDepth);
            // A negative index means no point to select.
            if (idx < 0) return;
            bool range = (ModifierKeys & Keys.Shift) != 0;
            PSTPointWave.SelectPoint(_controller, sect, idx, range);
            // Each left click resets the judged range. With Shift it becomes the lowest and
            // highest selected depth, the two values menuSetDefect_Click looks for.
            _controller._judgeSection.Clear();
            if (range)
            {
                _controller._judgeSection.Add(_controller.SelectDepths.Min());
                _controller._judgeSection.Add(_controller.SelectDepths.Max());
            }
            if (_isMultiView)
            {
                // The parent is refreshed so the other section columns show the new selection too.
                Parent?.Refresh();
            }
            else
            {
                Repaint();
            }
            AnaClickEvent?.Invoke(this, EventArgs.Empty);
        }

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_controller?.PstData == null) return;
            // Wheel up (positive delta) is sent as -1, and wheel down as +1.
            AnalyseMouseWheelEvent?.Invoke(this, new CtrlMouseWheelEventArgs(e.Delta > 0 ? -1 : 1));
        }

        /// <summary>
        /// Sets a defect chosen in FENROZOSetDefectFrm over the judged range, else over the
        /// selected depths, a gap wide at least.
        /// </summary>
        private void menuSetDefect_Click(object sender, EventArgs e)
        {
            int sect = GetgCurPage();
            if (_controller?.PstData == null || sect < 0 || sect >= _controller.ListSectData.Count) return;
            // The judged range is used when it has exactly its two bounds; otherwise the selected
            // depths are used. With neither, nothing happens.
            List<float> depths = _controller._judgeSection.Count == 2 ? _controller._judgeSection : _controller.SelectDepths;
            if (depths.Count == 0) return;
            FENROZOSetDefectFrm frm = new FENROZOSetDefectFrm();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Called only after the dialog returns OK, and before the defect list changes.
                _controller.SaveOperate();
                // The range is widened by half a gap at each end. For example, Gap 250 and depths
                // 3.0..4.0 give a defect from 2.875 to 4.125.
                float half = _controller.Gap / 2000f;
                CPstDefect defect = new CPstDefect(0f);
                defect.StartDepth = depths.Min() - half;
                defect.EndDepth = depths.Max() + half;
                defect.Type = frm.Type;
                defect.Grade = frm.Grade;
                _controller.ListSectData[sect].DefectList.Add(defect);
                Repaint();
                AnaDefectChangeEvent?.Invoke(this, null);
            }
            // Reached whether the dialog was accepted or not.
            frm.Dispose();
        }

        /// <summary>
        /// Removes the defects at the depth right-clicked.
        /// </summary>
        private void menuDelDefect_Click(object sender, EventArgs e)
        {
            int sect = GetgCurPage();
            if (_controller?.PstData == null || sect < 0 || sect >= _controller.ListSectData.Count) return;
            // Bounds count as hits in either order. Every defect covering the depth is removed,
            // not just one.
            Predicate<CPstDefect> hit = d => Math.Min(d.StartDepth, d.EndDepth) <= _menuDepth && Math.Max(d.StartDepth, d.EndDepth) >= _menuDepth;
            // With no hit, SaveOperate is not called and no event is raised.
            if (!_controller.ListSectData[sect].DefectList.Exists(hit)) return;
            _controller.SaveOperate();
            _controller.ListSectData[sect].DefectList.RemoveAll(hit);
            Repaint();
            AnaDefectChangeEvent?.Invoke(this, null);
        }

        #region 控件

        private PictureBox pictureBox1;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.pictureBox1 = PSTWaveCtrl.AddPicture(this, "pictureBox1", DockStyle.Fill, this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);
            this.Name = "PSTAnalyserWave";
            this.Size = new Size(400, 500);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
