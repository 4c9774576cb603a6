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
    /// The selected point's wave above the wave list: the time trace with its first-arrival mark,
    /// or its amplitude spectrum when UIParam.IsfreqView, and an info area on the right. A click
    /// on the trace sets the point's first arrival.
    /// </summary>
    public class PSTPointWave : UserControl
    {
        private CPSTController _controller;
        private AnaInfo _info;
        private const int InfoWidth = 120;
        private const int AxisHeight = 18;

        public event PotClickEventHandler PotClickEvent;
        public event CtrlMouseMoveEventHandler PotMouseMoveEvent;
        public event SubControlRequestEventHandler SubRequestEvent;

        public PSTPointWave()
        {
            InitializeComponent();
            pictureBox1.ContextMenuStrip = PSTWaveCtrl.Build(RaiseRequest, ("复制", EActionCode.eCopy),
                ("粘贴", EActionCode.ePaste), ("-", 0), ("单条波形倒相", EActionCode.eReverseOneWave),
                ("全部波形倒相", EActionCode.eReverseAllWaves));
        }

        /// <summary>
        /// A null controller is the no-file state: the view is drawn blank.
        /// </summary>
        public void Init(ref object ctrl)
        {
            _controller = (CPSTController)ctrl;
            _info = null;
            pictureBox1.Refresh();
        }

        public void Repaint()
        {
            pictureBox1.Refresh();
        }

        public void Reset()
        {
            _info = null;
        }

        /// <summary>
        /// Shows info in the info area; null shows the current point's own values.
        /// </summary>
        public void RefreshInfoArea(ref AnaInfo info)
        {
            _info = info;
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Judges the current point by hand: level 0 clears the defects at its depth, 10, 20 and
        /// 30 mark it a minor, common or serious defect.
        /// </summary>
        public void JudgeCurPoint(int level)
        {
            if (_controller == null) return;
            int sect = _controller.CurSectNo;
            int idx = CurIdx(_controller, sect);
            if (idx < 0) return;
            _controller.SaveOperate();
            float depth = _controller.ListSectData[sect].Points[idx].DestDepth;
            float half = _controller.Gap / 2000f;
            List<CPstDefect> defects = _controller.ListSectData[sect].DefectList;
            defects.RemoveAll(d => Math.Min(d.StartDepth, d.EndDepth) <= depth && Math.Max(d.StartDepth, d.EndDepth) >= depth);
            if (level > 0)
            {
                CPstDefect defect = new CPstDefect(0f);
                defect.StartDepth = depth - half;
                defect.EndDepth = depth + half;
                defect.Grade = (EDefectGrade)(Math.Min(level, 30) / 10 - 1);
                defects.Add(defect);
            }
            RaiseRequest(EActionCode.eJudgeCurPoint);
        }

        private void RaiseRequest(EActionCode code)
        {
            SubRequestEvent?.Invoke(this, new SubControlRequestEventArgs(code));
        }

        /// <summary>
        /// The index of the point at the last selected depth of a section, else CurPointIdx; -1
        /// when the section has no such point.
        /// </summary>
        internal static int CurIdx(CPSTController c, int sect)
        {
            if (sect < 0 || sect >= c.ListSectData.Count) return -1;
            int idx = c.SelectDepths != null && c.SelectDepths.Count > 0 ? c.GetDepthIdx(sect, c.SelectDepths.Last()) : c.CurPointIdx;
            return idx < c.ListSectData[sect].Points.Count ? idx : -1;
        }

        /// <summary>
        /// The index of the section's point nearest to depth; -1 for a section without points.
        /// </summary>
        internal static int NearestIdx(CPSTController c, int sect, float depth)
        {
            List<CPstPointData> pts = c.ListSectData[sect].Points;
            int best = -1;
            for (int i = 0; i < pts.Count; i++)
            {
                if (best < 0 || Math.Abs(pts[i].DestDepth - depth) < Math.Abs(pts[best].DestDepth - depth))
                {
                    best = i;
                }
            }
            return best;
        }

        /// <summary>
        /// Selects one point of a section, or with range every point from the last selected depth
        /// to it, and makes it the current point, as the views' clicks do.
        /// </summary>
        internal static void SelectPoint(CPSTController c, int sect, int idx, bool range)
        {
            List<CPstPointData> pts = c.ListSectData[sect].Points;
            float depth = pts[idx].DestDepth;
            float from = range && c.SelectDepths.Count > 0 ? c.SelectDepths.Last() : depth;
            c.SelectDepths.Clear();
            foreach (CPstPointData p in pts.Where(p => p.DestDepth >= Math.Min(from, depth) && p.DestDepth <= Math.Max(from, depth)))
            {
                if (p != pts[idx]) c.SelectDepths.Add(p.DestDepth);
            }
            c.SelectDepths.Add(depth);
            c.CurSectNo = sect;
            c.CurPointIdx = idx;
        }

        /// <summary>
        /// Whether depth is one of the selected depths (within 1 mm, as GetDepthIdx matches).
        /// </summary>
        internal static bool IsSelected(CPSTController c, float depth)
        {
            return c.SelectDepths.Any(d => Math.Abs(d - depth) < 0.001f);
        }

        internal static AnaInfo GetAnaInfo(CPSTController c, int sect, int idx)
        {
            if (idx < 0) return null;
            List<CPstPointData> pts = c.ListSectData[sect].Points;
            CPstStandardJudge judge = c.ListSectData[sect].StandardJudge;
            return new AnaInfo
            {
                Time = pts[idx].FirstTime,
                Speed = CPSTAlgorithm.getV(pts, idx),
                High = pts[idx].DestDepth,
                AmpValue = CPSTAlgorithm.getAdB(pts, idx),
                Freq = pts[idx].Freq,
                Gain = pts[idx].Gain,
                VCritical = judge.VC,
                ACritical = judge.AC,
                FCritical = judge.HF
            };
        }

        /// <summary>
        /// Draws one point's trace in rect, scaled to its largest sample, with the time running
        /// from the point's delay over its samples, the first arrival in red and, when
        /// UIParam.IsShowAmp, the first amplitude in blue.
        /// </summary>
        internal static void DrawTrace(Graphics g, RectangleF rect, CPSTController c, CPstPointData p)
        {
            float si = p.SampleInterval;
            float total = Math.Max(p.Data.Count, 1) * si;
            float max = p.Data.Count > 0 ? p.Data.Max(v => Math.Abs(v)) : 0f;
            float mid = rect.Y + rect.Height / 2;
            float ampScale = max > 0 ? rect.Height / 2 / max : 0f;
            g.DrawLine(Pens.LightGray, rect.X, mid, rect.Right, mid);
            if (p.Data.Count >= 2 && total > 0)
            {
                PointF[] pts = new PointF[p.Data.Count];
                for (int i = 0; i < pts.Length; i++)
                {
                    pts[i] = new PointF(rect.X + i * si / total * rect.Width, mid - p.Data[i] * ampScale);
                }
                g.DrawLines(Pens.Black, pts);
            }
            if (total <= 0) return;
            float xFirst = rect.X + (p.FirstTime - p.Delay) / total * rect.Width;
            g.DrawLine(Pens.Red, xFirst, rect.Y, xFirst, rect.Bottom);
            if (c.UIParam.IsShowAmp)
            {
                float xAmp = rect.X + (p.FirstAmpTime - p.Delay) / total * rect.Width;
                g.DrawLine(Pens.Blue, xAmp, rect.Y, xAmp, rect.Bottom);
            }
        }

        /// <summary>
        /// Ticks and labels of a horizontal axis from start to end along the bottom of rect.
        /// </summary>
        internal static void DrawAxis(Graphics g, Font font, RectangleF rect, float start, float end, string unit)
        {
            float range = end - start;
            if (range == 0 || rect.Width < 10) return;
            float step = TickStep(Math.Abs(range), rect.Width / 40f);
            g.DrawLine(Pens.Black, rect.X, rect.Bottom, rect.Right, rect.Bottom);
            SizeF sz = g.MeasureString(unit, font);
            g.DrawString(unit, font, Brushes.Black, rect.Right - sz.Width, rect.Y);
            float first = (float)Math.Ceiling(Math.Min(start, end) / step) * step;
            for (float v = first; v <= Math.Max(start, end) + step / 1000; v += step)
            {
                float x = rect.X + (v - start) / range * rect.Width;
                g.DrawLine(Pens.Black, x, rect.Bottom, x, rect.Bottom - 4);
                string label = v.ToString("0.##");
                // Labels that would run into the unit are left out.
                if (x + g.MeasureString(label, font).Width < rect.Right - sz.Width)
                {
                    g.DrawString(label, font, Brushes.Black, x + 1, rect.Bottom - font.Height - 3);
                }
            }
        }

        /// <summary>
        /// A 1, 2 or 5 times power of ten step giving at most about count ticks over range.
        /// </summary>
        internal static float TickStep(float range, float count)
        {
            float raw = range / Math.Max(count, 1f);
            float pow = (float)Math.Pow(10, Math.Floor(Math.Log10(raw)));
            float step = pow;
            foreach (float f in new[] { 1f, 2f, 5f, 10f })
            {
                step = f * pow;
                if (step >= raw) break;
            }
            return step;
        }

        private RectangleF PlotRect()
        {
            return new RectangleF(5, 5, Math.Max(pictureBox1.Width - InfoWidth - 10, 1), Math.Max(pictureBox1.Height - AxisHeight - 10, 1));
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            if (_controller?.PstData == null) return;
            int sect = _controller.CurSectNo;
            int idx = CurIdx(_controller, sect);
            if (idx < 0) return;
            CPstPointData p = _controller.ListSectData[sect].Points[idx];
            RectangleF rect = PlotRect();
            Font font = new Font(Properties.Resources.Fenrozo_Font_0, 8);
            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width, rect.Height);
            RectangleF axis = new RectangleF(rect.X, rect.Bottom, rect.Width, AxisHeight);
            if (_controller.UIParam.IsfreqView)
            {
                DrawSpectrum(g, font, rect, axis, p);
            }
            else
            {
                DrawTrace(g, rect, _controller, p);
                DrawAxis(g, font, axis, p.Delay, p.Delay + p.Data.Count * p.SampleInterval, "μs");
            }
            AnaInfo info = _info ?? GetAnaInfo(_controller, sect, idx);
            string[] lines =
            {
                _controller.GetSectName(sect),
                string.Format("声时: {0:F2} μs", info.Time),
                string.Format("声速: {0:F3} km/s", info.Speed),
                string.Format("深度: {0:F2} m", info.High),
                string.Format("波幅: {0:F2} dB", info.AmpValue),
                string.Format("频率: {0:F2} kHz", info.Freq),
                string.Format("增益: {0:F0}", info.Gain),
                string.Format("Vc: {0:F3}  Ac: {1:F2}", info.VCritical, info.ACritical),
                string.Format("Fc: {0:F2}", info.FCritical)
            };
            for (int i = 0; i < lines.Length; i++)
            {
                g.DrawString(lines[i], font, Brushes.Black, rect.Right + 8, 4 + i * (font.Height + 1));
            }
            font.Dispose();
        }

        /// <summary>
        /// The spectrum up to the frequency curve's axis end (kHz), the main frequency in red.
        /// </summary>
        private void DrawSpectrum(Graphics g, Font font, RectangleF rect, RectangleF axis, CPstPointData p)
        {
            // Padding with the wave's mean (zero once the spectrum removes it) refines the bins
            // 2^SpectrumZooming times.
            List<float> data = new List<float>(p.Data);
            data.AddRange(Enumerable.Repeat(data.Count > 0 ? data.Average() : 0f, (data.Count << Math.Max(0, Math.Min(_controller.UIParam.SpectrumZooming, 4))) - data.Count));
            float[] amp = CPSTAlgorithm.getSpectrum(data);
            float si = p.SampleInterval;
            if (amp.Length < 2 || si <= 0) return;
            float df = 1000f / ((amp.Length - 1) * 2 * si);
            float fMax = Math.Max(_controller.UIParam.FHCoordinateStart, _controller.UIParam.FHCoordinateEnd);
            if (fMax <= 0) fMax = df * amp.Length;
            int cnt = Math.Min(amp.Length, (int)(fMax / df) + 1);
            float max = amp.Take(cnt).Max();
            if (cnt < 2 || max <= 0) return;
            PointF[] pts = new PointF[cnt];
            for (int k = 0; k < cnt; k++)
            {
                pts[k] = new PointF(rect.X + k * df / fMax * rect.Width, rect.Bottom - amp[k] / max * rect.Height);
            }
            g.DrawLines(Pens.Black, pts);
            float xf = rect.X + p.Freq / fMax * rect.Width;
            g.DrawLine(Pens.Red, xf, rect.Y, xf, rect.Bottom);
            DrawAxis(g, font, axis, 0, fMax, "kHz");
        }

        /// <summary>
        /// The time (us) at x on the trace of p.
        /// </summary>
        private float TimeAt(CPstPointData p, float x)
        {
            RectangleF rect = PlotRect();
            return p.Delay + (x - rect.X) / rect.Width * p.Data.Count * p.SampleInterval;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || _controller?.PstData == null || _controller.UIParam.IsfreqView) return;
            int sect = _controller.CurSectNo;
            int idx = CurIdx(_controller, sect);
            if (idx < 0 || e.X > PlotRect().Right) return;
            CPstPointData p = _controller.ListSectData[sect].Points[idx];
            int sample = (int)Math.Round((TimeAt(p, e.X) - p.Delay) / p.SampleInterval);
            if (sample < 0 || sample >= p.Data.Count) return;
            _controller.SaveOperate();
            p.FirstTimeIndex = sample;
            pictureBox1.Refresh();
            PotClickEvent?.Invoke(this, EventArgs.Empty);
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (_controller?.PstData == null) return;
            int sect = _controller.CurSectNo;
            int idx = CurIdx(_controller, sect);
            AnaInfo info = GetAnaInfo(_controller, sect, idx);
            if (info != null && !_controller.UIParam.IsfreqView)
            {
                info.Time = TimeAt(_controller.ListSectData[sect].Points[idx], e.X);
            }
            PotMouseMoveEvent?.Invoke(this, new CtrlMouseMoveEventArgs(info));
        }

        #region 控件

        private PictureBox pictureBox1;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.pictureBox1 = PSTWaveCtrl.AddPicture(this, "pictureBox1", DockStyle.Fill, this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            this.Name = "PSTPointWave";
            this.Size = new Size(500, 161);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
