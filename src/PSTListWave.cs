/*
 * Draws one section's wave traces stacked by depth, as lines or as grey levels, with the
 * first-arrival and first-amplitude picks and the selected depths, over a bottom strip holding the
 * time axis and cursor read-out. Paint takes the depth window from DepthWindow and each trace's
 * time window from TimeWindow. The same windows turn mouse positions back into depth and time for
 * selection and the read-out. Selection is written to the controller through
 * PSTPointWave.SelectPoint, and menu codes go out as SubRequestEvent in the single view or
 * MidRequestEvent in the multi view. DepthWindow and DrawDepthRuler are shared with
 * PSTAnalyserWave.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorleRo.pstWave;

namespace TorleRo
{
    /// <summary>
    /// The wave list of one section: every point's trace stacked by depth beside a depth ruler
    /// (ViewType 0 and 4), or the same as grey levels (ViewType 2 and 5), with the first-arrival
    /// and first-amplitude picks and the selected depths; a bottom strip holds the time axis and
    /// the cursor read-out. Inside PSTMultiWavesView each column is one section, with the
    /// section's current wave above its list.
    /// </summary>
    public class PSTListWave : UserControl
    {
        private CPSTController _controller;
        private bool _isMultiView = false;
        /// <summary>
        /// The section drawn in the multi view; ListSectData.Count is the integrity-class strip.
        /// </summary>
        private int _sectIndex = -1;
        /// <summary>
        /// NaN means no read-out. MouseMove sets both values, and Reset clears them.
        /// </summary>
        private float _cursorTime = float.NaN;
        private float _cursorDepth = float.NaN;
        /// <summary>
        /// Ruler width at the left of the plot, in pixels.
        /// </summary>
        private const int RulerWidth = 30;

        public event CtrlClickEventHandler WaveClickEvent;
        public event CtrlMouseMoveEventHandler WaveMouseMoveEvent;
        public event CtrlMouseWheelEventHandler WaveMouseWheelEvent;
        public event SubControlRequestEventHandler SubRequestEvent;
        public event MidControlRequestEventHandler MidRequestEvent;

        public PSTListWave()
        {
            InitializeComponent();
            pictureBox1.ContextMenuStrip = PSTWaveCtrl.Build(RaiseRequest, ("复制", EActionCode.eCopy),
                ("粘贴", EActionCode.ePaste), ("全部粘贴", EActionCode.ePasteAll), ("插入", EActionCode.eInsert),
                ("全部插入", EActionCode.eInsertAll), ("删除", EActionCode.eDel),
                ("删除(深度不变)", EActionCode.eDelWithoutUp), ("全部删除", EActionCode.eDelAll),
                ("全部删除(深度不变)", EActionCode.eDelAllWithoutUp), ("清零", EActionCode.eClear), ("-", 0),
                ("幅度放大", EActionCode.eAmpEnlarge), ("幅度缩小", EActionCode.eAmpShrink),
                ("间距增大", EActionCode.eSpaceWidden), ("间距减小", EActionCode.eSpaceNarrow), ("-", 0),
                ("单条波形倒相", EActionCode.eReverseOneWave), ("全部波形倒相", EActionCode.eReverseAllWaves),
                ("-", 0), ("数据表", EActionCode.eTableView));
        }

        /// <summary>
        /// A null controller is the no-file state: the view is drawn blank.
        /// </summary>
        public void Init(ref object ctrl)
        {
            _controller = (CPSTController)ctrl;
            Reset();
            Repaint();
        }

        public void SetSec(bool isMultiView, int sectIndex)
        {
            _isMultiView = isMultiView;
            _sectIndex = sectIndex;
        }

        public int GetgCurPage()
        {
            return _isMultiView || _controller == null ? _sectIndex : _controller.CurSectNo;
        }

        public void Repaint()
        {
            pictureBox1.Refresh();
            pbListBottom.Refresh();
        }

        public void Reset()
        {
            _cursorTime = float.NaN;
            _cursorDepth = float.NaN;
        }

        public void UpdateUiParam()
        {
            if (_controller == null) return;
            // Records the current pixel heights of both picture boxes into the UI parameters.
            _controller.UIParam.WaveListHeight = pictureBox1.Height;
            _controller.UIParam.WaveListBottomHeight = pbListBottom.Height;
        }

        public void PbListBottom_repaint()
        {
            pbListBottom.Refresh();
        }

        private void RaiseRequest(EActionCode code)
        {
            // The multi view sends menu codes to its middle-level handler instead of the
            // sub-control one.
            if (_isMultiView)
            {
                MidRequestEvent?.Invoke(this, new MidControlRequestEventArgs(code));
            }
            else
            {
                SubRequestEvent?.Invoke(this, new SubControlRequestEventArgs(code));
            }
        }

        private bool HasSection()
        {
            return _controller?.PstData != null && GetgCurPage() >= 0 && GetgCurPage() < _controller.ListSectData.Count;
        }

        /// <summary>
        /// The depth window shown: from top, span metres, a half gap above the first point and
        /// below the last. With scroll the window is the scrollbar's page of the section.
        /// </summary>
        internal static void DepthWindow(CPSTController c, int sect, bool scroll, out float top, out float span)
        {
            List<CPstPointData> pts = c.ListSectData[sect].Points;
            float gap = c.Gap / 1000f;
            float min = pts.Count > 0 ? pts.Min(p => p.DestDepth) : 0f;
            // The window covers the points plus a half gap at each end. For example, depths 1..11
            // with Gap 250 give gap 0.25, span 10.25 and top 0.875. With no points, it is a single
            // gap around 0.
            float whole = (pts.Count > 0 ? pts.Max(p => p.DestDepth) : 0f) - min + gap;
            top = min - gap / 2;
            span = whole;
            if (scroll)
            {
                span = whole / c.UIParam.IListWaveSpacingFactor;
                // The offset is clamped so the page ends at the section's end. For example, factor
                // 4 gives span 2.5625; a scroll fraction of 0.9 gives 9.225, clamped to 7.6875.
                top += Math.Min(whole * c.UIParam.ScrollPos / c.UIParam.ScrollMax, whole - span);
            }
        }

        /// <summary>
        /// Depth labels and ticks along the right edge of rect for the window top..top+span.
        /// </summary>
        internal static void DrawDepthRuler(Graphics g, Font font, RectangleF rect, float top, float span)
        {
            // A non-positive span would break the depth-to-y division and the tick loop.
            if (span <= 0) return;
            g.DrawLine(Pens.Black, rect.Right - 1, rect.Y, rect.Right - 1, rect.Bottom);
            float step = PSTPointWave.TickStep(span, rect.Height / 40f);
            // Ticks start at the first multiple of step at or after top. For example, top 0.875
            // with step 1 starts at 1.
            for (float d = (float)Math.Ceiling(top / step) * step; d <= top + span; d += step)
            {
                float y = rect.Y + (d - top) / span * rect.Height;
                g.DrawLine(Pens.Black, rect.Right - 6, y, rect.Right - 1, y);
                g.DrawString(d.ToString("0.#"), font, Brushes.Black, rect.X, y - font.Height / 2f);
            }
        }

        private RectangleF PlotRect()
        {
            // In the multi view the area above the plot holds the section name and its current
            // wave, at most a third of the height. Otherwise there is a 4 px margin.
            float topH = _isMultiView ? Math.Min(_controller.UIParam.PotWaveHeight, pictureBox1.Height / 3) : 4;
            return new RectangleF(RulerWidth, topH, Math.Max(pictureBox1.Width - RulerWidth - 4, 1), Math.Max(pictureBox1.Height - topH - 4, 1));
        }

        /// <summary>
        /// The time window of the section's traces: from t0 (each trace's own delay, or the
        /// section's smallest delay when delays are normalised) over length microseconds.
        /// </summary>
        private void TimeWindow(CPstPointData p, out float t0, out float length)
        {
            List<CPstPointData> pts = _controller.ListSectData[GetgCurPage()].Points;
            // The length fits the longest trace: samples times interval.
            length = pts.Max(q => q.Data.Count * q.SampleInterval);
            t0 = p.Delay;
            if (_controller.UIParam.BDelayNormalized)
            {
                t0 = pts.Min(q => q.Delay);
                // With normalisation every trace shares one start, and the window grows by the
                // spread of delays. For example, delays 10 and 30 with a 512 μs longest trace give
                // a window of 10..542.
                length += pts.Max(q => q.Delay) - t0;
            }
        }

        /// <summary>
        /// The amplitude factor of p's trace: its section's ListWaveAmpFactor enlarges (above 0)
        /// or shrinks (below 0), and with gain normalisation the traces are scaled to
        /// BGapNormalizedVal.
        /// </summary>
        private float AmpFactor(CPstPointData p)
        {
            int factor = _controller.ListSectData[GetgCurPage()].StandardJudge.ListWaveAmpFactor;
            // For example, factor 3 scales by 3, -2 by 0.5, and 0 by 1.
            float scale = factor > 0 ? factor : factor < 0 ? 1f / -factor : 1f;
            if (_controller.UIParam.BGapNormalized && p.Gain != 0)
            {
                // For example, a target of 60 and a gain of 30 double the trace. A zero gain is
                // left unscaled to avoid dividing by it.
                scale *= _controller.UIParam.BGapNormalizedVal / p.Gain;
            }
            return scale;
        }

        /// <summary>
        /// The ten grey levels (as the printed grey view): each 100 of amplitude is a
        /// level up from 5 for positive and down from 4 for negative samples.
        /// </summary>
        internal static int GreyLevel(float value)
        {
            // Integer division truncates toward zero: 250 gives 2+5 = 7, -250 gives -2+4 = 2, -50
            // gives 4 and 0 gives 5. Clamping to ±499 keeps the result in 0..9.
            return (int)Math.Max(-499f, Math.Min(499f, value)) / 100 + (value >= 0 ? 5 : 4);
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            if (_controller?.PstData == null) return;
            RectangleF plot = PlotRect();
            if (_isMultiView && _sectIndex == _controller.ListSectData.Count)
            {
                float stripTop, stripSpan;
                // Unlike the analyser's strip, this one scrolls whenever the spacing factor is
                // above 1.
                DepthWindow(_controller, 0, _controller.UIParam.IListWaveSpacingFactor > 1, out stripTop, out stripSpan);
                PSTAnalyserWave.DrawIntegrity(g, new RectangleF(0, plot.Y, pictureBox1.Width, plot.Height), _controller, stripTop, stripSpan);
                return;
            }
            if (!HasSection()) return;
            int sect = GetgCurPage();
            Font font = new Font(Properties.Resources.Fenrozo_Font_0, 8);
            List<CPstPointData> pts = _controller.ListSectData[sect].Points;
            int cur = PSTPointWave.CurIdx(_controller, sect);
            if (_isMultiView)
            {
                g.DrawString(_controller.GetSectName(sect), font, Brushes.Black, 2, 2);
                // The current wave is drawn only when the space above the plot leaves at least 20
                // px beside the name.
                if (cur >= 0 && plot.Y > font.Height + 20)
                {
                    PSTPointWave.DrawTrace(g, new RectangleF(2, font.Height + 4, pictureBox1.Width - 4, plot.Y - font.Height - 8), _controller, pts[cur]);
                }
            }
            float top, span;
            // Scrolls whenever the spacing factor is above 1, in the multi view too, and DepthAt
            // uses the same rule.
            DepthWindow(_controller, sect, _controller.UIParam.IListWaveSpacingFactor > 1, out top, out span);
            DrawDepthRuler(g, font, new RectangleF(0, plot.Y, RulerWidth, plot.Height), top, span);
            // One gap's height in pixels; rows and the grey bands are this tall.
            float rowH = _controller.Gap / 1000f / span * plot.Height;
            bool grey = _controller.UIParam.ViewType == 2 || _controller.UIParam.ViewType == 5;
            // Level l is grey l*28, from black at 0 to 252 at 9, so higher GreyLevel values are
            // lighter.
            Brush[] greys = Enumerable.Range(0, 10).Select(l => new SolidBrush(Color.FromArgb(l * 28, l * 28, l * 28))).ToArray();
            List<PointF> firstPicks = new List<PointF>();
            List<PointF> ampPicks = new List<PointF>();
            g.SetClip(plot);
            for (int i = 0; i < pts.Count; i++)
            {
                CPstPointData p = pts[i];
                float y0 = plot.Y + (p.DestDepth - top) / span * plot.Height;
                // Rows more than a row outside the plot are skipped, and they add no picks either.
                if (y0 < plot.Y - rowH || y0 > plot.Bottom + rowH) continue;
                float t0, length;
                TimeWindow(p, out t0, out length);
                if (PSTPointWave.IsSelected(_controller, p.DestDepth))
                {
                    g.FillRectangle(Brushes.LightSkyBlue, plot.X, y0 - rowH / 2, plot.Width, rowH);
                }
                float xPerUs = plot.Width / length;
                // Without delay normalisation t0 is the trace's own delay, so x0 is the plot's
                // left edge.
                float x0 = plot.X + (p.Delay - t0) * xPerUs;
                float si = p.SampleInterval;
                float amp = AmpFactor(p);
                if (grey)
                {
                    for (int x = 0; x < plot.Width; x++)
                    {
                        // Each pixel column takes the nearest sample. Columns outside the trace
                        // read 0, which is the middle level 5.
                        int k = (int)Math.Round((plot.X + x - x0) / xPerUs / si);
                        float v = k >= 0 && k < p.Data.Count ? p.Data[k] * amp : 0f;
                        g.FillRectangle(greys[GreyLevel(v)], plot.X + x, y0 - rowH / 2, 1, rowH);
                    }
                }
                else if (p.Data.Count >= 2)
                {
                    PointF[] line = new PointF[p.Data.Count];
                    for (int k = 0; k < line.Length; k++)
                    {
                        // Positive samples rise. A full-scale sample deflects by four row heights
                        // times the amplitude factor, so neighbouring traces overlap.
                        line[k] = new PointF(x0 + k * si * xPerUs, y0 - p.Data[k] * amp * rowH * 4 / PSTConstant.MaxPointVal);
                    }
                    g.DrawLines(i == cur ? Pens.Blue : Pens.Black, line);
                }
                // Picks use the same t0 as the trace, so they line up with it on either delay
                // setting.
                firstPicks.Add(new PointF(plot.X + (p.FirstTime - t0) * xPerUs, y0));
                ampPicks.Add(new PointF(plot.X + (p.FirstAmpTime - t0) * xPerUs, y0));
            }
            // The picks form one line through the rows drawn, and DrawLines needs at least two
            // points.
            if (firstPicks.Count >= 2)
            {
                g.DrawLines(Pens.Red, firstPicks.ToArray());
                if (_controller.UIParam.IsShowAmp)
                {
                    g.DrawLines(Pens.Green, ampPicks.ToArray());
                }
            }
            g.ResetClip();
            g.DrawRectangle(Pens.Gray, plot.X, plot.Y, plot.Width, plot.Height);
            font.Dispose();
            foreach (Brush b in greys)
            {
                b.Dispose();
            }
        }

        private void pbListBottom_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            if (!HasSection()) return;
            List<CPstPointData> pts = _controller.ListSectData[GetgCurPage()].Points;
            if (pts.Count == 0) return;
            int cur = PSTPointWave.CurIdx(_controller, GetgCurPage());
            float t0, length;
            // With no current point, the first point's window sets the axis.
            TimeWindow(pts[Math.Max(cur, 0)], out t0, out length);
            Font font = new Font(Properties.Resources.Fenrozo_Font_0, 7);
            RectangleF plot = PlotRect();
            PSTPointWave.DrawAxis(g, font, new RectangleF(plot.X, 0, plot.Width, pbListBottom.Height - 1), t0, t0 + length, "μs");
            if (!float.IsNaN(_cursorTime))
            {
                string text = string.Format("{0:F1}μs {1:F2}m", _cursorTime, _cursorDepth);
                SizeF sz = g.MeasureString(text, font);
                // The read-out is written over the axis's left end on a white box sized to the
                // text.
                g.FillRectangle(Brushes.White, 0, 0, sz.Width, sz.Height);
                g.DrawString(text, font, Brushes.Blue, 0, 0);
            }
            font.Dispose();
        }

        /// <summary>
        /// The depth at y in the list's window.
        /// </summary>
        private float DepthAt(float y)
        {
            RectangleF plot = PlotRect();
            float top, span;
            DepthWindow(_controller, GetgCurPage(), _controller.UIParam.IListWaveSpacingFactor > 1, out top, out span);
            return top + (y - plot.Y) / plot.Height * span;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (!HasSection()) return;
            int sect = GetgCurPage();
            int idx = PSTPointWave.NearestIdx(_controller, sect, DepthAt(e.Y));
            if (idx < 0) return;
            // A left press always selects. Other buttons select only an unselected point, so a
            // right press keeps an existing selection for the menu.
            if (e.Button == MouseButtons.Left || !PSTPointWave.IsSelected(_controller, _controller.ListSectData[sect].Points[idx].DestDepth))
            {
                PSTPointWave.SelectPoint(_controller, sect, idx, (ModifierKeys & Keys.Shift) != 0);
                Repaint();
                WaveClickEvent?.Invoke(this, EventArgs.Empty);
                if (_isMultiView)
                {
                    // In the multi view the parent is asked to refresh so other columns update.
                    RaiseRequest(EActionCode.eRefresh);
                }
            }
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!HasSection()) return;
            int sect = GetgCurPage();
            _cursorDepth = DepthAt(e.Y);
            int idx = PSTPointWave.NearestIdx(_controller, sect, _cursorDepth);
            if (idx < 0) return;
            float t0, length;
            TimeWindow(_controller.ListSectData[sect].Points[idx], out t0, out length);
            RectangleF plot = PlotRect();
            // The time uses the nearest point's window, so with normalisation off it is counted
            // from that trace's delay.
            _cursorTime = t0 + (e.X - plot.X) / plot.Width * length;
            WaveMouseMoveEvent?.Invoke(this, new CtrlMouseMoveEventArgs(PSTPointWave.GetAnaInfo(_controller, sect, idx)));
            if (_isMultiView)
            {
                // Only the multi view repaints the strip here.
                PbListBottom_repaint();
            }
        }

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_controller?.PstData == null) return;
            WaveMouseWheelEvent?.Invoke(this, new CtrlMouseWheelEventArgs(e.Delta > 0 ? -1 : 1));
        }

        #region 控件

        private PictureBox pictureBox1;
        private PictureBox pbListBottom;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.pictureBox1 = PSTWaveCtrl.AddPicture(this, "pictureBox1", DockStyle.Fill, this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);
            this.pbListBottom = PSTWaveCtrl.AddPicture(this, "pbListBottom", DockStyle.Bottom, this.pbListBottom_Paint);
            this.pbListBottom.Height = 20;
            this.Name = "PSTListWave";
            this.Size = new Size(500, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
