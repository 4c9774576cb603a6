using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TorleRo.pstWave
{
    public class PSTPileDefect : UserControl
    {
        /// <summary>
        /// Set only by Init; paint, UpdataDefectList and GetDefectImage read it without a null
        /// check, so Init with a controller must come before the control paints.
        /// </summary>
        private CPSTController _controller;
        /// <summary>
        /// Page n uses sections 3n, 3n+1 and 3n+2 of ListSectInfo and ListSectData.
        /// </summary>
        public int CurPage { get; set; } = 0; 

        /// <summary>
        /// Total pile length from JobInfo; only when it exceeds MeterCtrlH do scrolling and the
        /// tall export bitmap apply.
        /// </summary>
        private float PileLen_
        {
            get { return _PileLen; }
            set { _PileLen = value; }
        }

        /// <summary>
        /// PipeSpacing of the page's first section divided by 1000; the tooltip multiplies it by
        /// fractions of the 60 px tube gap.
        /// </summary>
        private float PileDia_
        {
            get { return _PileDia; }
            set { _PileDia = value; }
        }

        private float _PileLen = 0;
        private float _PileDia = 0;

        /// <summary>
        /// Vertical offset between the two ends of each slanted outline, also used for the
        /// no-defect diagonals.
        /// </summary>
        private float HeightDifference_ { get; set; } = 0;

        /// <summary>
        /// Whole-metre depth shown at the top of the view; recomputed on every paint and reused by
        /// the tooltip.
        /// </summary>
        private int StartPileScale_ { get; set; } = 0;
        /// <summary>
        /// Stays 0 until the first paint, so a tooltip computed before then divides a float by zero
        /// and gets infinity or NaN instead of an exception.
        /// </summary>
        private float PixelPerMeter_ { get; set; } = 0;

        /// <summary>
        /// Top margin kept for the pipe-number labels; the top depth of the view maps to this y.
        /// </summary>
        private int PixelOffetH_ { get; set; } = 22;

        /// <summary>
        /// Depth window, in metres, shown at once on screen.
        /// </summary>
        private float MeterCtrlH { get; set; } = 10;

        public PSTPileDefect()
        {
            InitializeComponent();
            vScrollBar1.Minimum = 0;
            // The scroll range is fixed at 0..ScrollMax; LargeChange is set later from the pile
            // length.
            vScrollBar1.Maximum = ScrollMax;
        }

        public void Init(ref object ctrl, bool is4view, int curpage)
        {
            _controller = (CPSTController)ctrl;
            if (_controller == null)
            {
                return;
            }

            CurPage = curpage;

            // The tube spacing is taken from the first section of the requested page only.
            PileLen_ = _controller.PrjCfg.JobInfo.PileLen;
            PileDia_ = _controller.ListSectInfo[curpage * 3].PipeSpacing / 1000f;

            HeightDifference_ = _controller.PrjCfg.JobInfo.heightDiffer;
            // Shorter piles fit the window, so StartPileScale_ stays 0 and LargeChange keeps its
            // prior value.
            if (PileLen_ > MeterCtrlH)
            {
                // The thumb covers the visible share of the range, e.g. a 40 m pile gives 10 / 40
                // × 256 = 64.
                vScrollBar1.LargeChange = Convert.ToInt32((MeterCtrlH / (PileLen_)) * ScrollMax);
            }
            pictureBox1.Refresh();
            vScrollBar1.Refresh();
        }

        /// <summary>
        /// Last hover point; the tooltip is rebuilt only when it changes.
        /// </summary>
        private Point _mousePos;
        public const int ScrollMax = 256;
        /// <summary>
        /// Scroll value in 0..ScrollMax that the paint turns into a top depth.
        /// </summary>
        public int ScrollPos = 0;
        private object _lockObj = new object();
        /// <summary>
        /// Red overlap regions from the latest drawing, in drawing coordinates; paint and the hover
        /// lookup share it under _lockObj.
        /// </summary>
        private List<Region> _lstDefect = new List<Region>();  

        /// <summary>
        /// Returns the formatted depth range, width and distances of the red region under pos, or
        /// an empty string when none is hit.
        /// </summary>
        private string GetMousePosDefectInfo(Point pos)
        {
            string str = "";
            Region rg = null;

            // Tries the lock once without waiting: if a paint holds it, no region is found and the
            // tooltip gets an empty defect text.
            if (Monitor.TryEnter(_lockObj))
            {
                // No break, so with overlapping regions the last one in the list wins.
                foreach (Region zone in _lstDefect)
                {
                    if (zone.IsVisible(pos))
                    {
                        rg = zone;
                    }
                }
                Monitor.Exit(_lockObj);
            }
            if (rg != null)
            {
                RectangleF bound;
                using (Graphics g = pictureBox1.CreateGraphics()) bound = rg.GetBounds(g);
                // Turns pixel rows back into depth with the inverse of the paint mapping: depth =
                // (y − top margin) / px-per-metre + top depth.
                float defectS = (bound.Y - PixelOffetH_) / PixelPerMeter_ + StartPileScale_;
                float defectE = (bound.Y + bound.Height - PixelOffetH_) / PixelPerMeter_ + StartPileScale_;
                // 60 px is the gap between the tube lines, so widths become fractions of PileDia_;
                // a 30 px region with PileDia_ 1.2 gives 0.6.
                float len = (bound.Width / 60) * this.PileDia_;
                // Distance of the region's left edge from the left tube line; with X 15 px right
                // of it and PileDia_ 1.2 this is 0.3, and dis2 = 0.3 + 0.6 = 0.9 is the far edge.
                float dis = (((Math.Abs(bound.X - (pictureBox1.Width / 2 - 30)))) / 60) * this.PileDia_;
                float dis2 = bound.Width / 60 * PileDia_ + dis;

                str = string.Format(Properties.Resources.PSTPileDefect_GetMousePosDefectInfo,
                    defectS, defectE,
                    len,
                    dis, dis2);
            }
            return str;
        }

        /// <summary>
        /// Copies the value of whatever VScrollBar raised the event into the hidden vScrollBar1 and
        /// ScrollPos, then repaints; the value must lie in 0..ScrollMax or setting Value throws.
        /// </summary>
        public void PileDefect_vScroll(object sender, ScrollEventArgs e)
        {
            var scrl = sender as VScrollBar;
            if (scrl != null)
            {
                vScrollBar1.Value = scrl.Value; 

                ScrollPos = vScrollBar1.Value;

                {
                    pictureBox1.Refresh();
                    vScrollBar1.Refresh();   
                }
            }
        }

        /// <summary>
        /// Moves the view 5 units per wheel notch and forwards the new position to a
        /// PSTMultiPileDefectView sender so it can follow.
        /// </summary>
        public void PileDefect_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_controller == null)
            {
                return;   
            }
            if (SystemInformation.MouseWheelPresent)
            {
                var daView = sender as PSTMultiPileDefectView;
                if (e.Delta > 0)  //鼠标滚轮向前滚动
                {
                    // Clamped at 0 because setting a scroll bar Value below Minimum throws.
                    if (vScrollBar1.Value > 5)
                        vScrollBar1.Value -= 5;
                    else
                        vScrollBar1.Value = 0;


                }
                else
                {
                    // The lowest position is Maximum − LargeChange, e.g. 256 − 64 = 192, giving a
                    // top depth of 40 × 192 / 256 = 30 m, so a 40 m pile shows 30–40 m.
                    if (vScrollBar1.Value + 5 < (vScrollBar1.Maximum - vScrollBar1.LargeChange))
                        vScrollBar1.Value += 5;
                    else
                        vScrollBar1.Value = (vScrollBar1.Maximum - vScrollBar1.LargeChange);

                }

                ScrollPos = vScrollBar1.Value;
                // A sender of any other type leaves daView null and skips the call.
                daView?.DefectScroll_VScroll(ScrollPos);

                {
                    pictureBox1.Refresh();
                    vScrollBar1.Refresh();
                }
            }
        }

        public void Repaint()
        {
             pictureBox1.Refresh();
             vScrollBar1.Refresh();
        }

        /// <summary>
        /// Takes references to the page's three defect lists; until it runs, the initial empty
        /// lists make the paint show no defects.
        /// </summary>
        public void UpdataDefectList()
        {
            // Only the total count is checked, so a page other than 0 also needs at least CurPage
            // × 3 + 3 sections here.
            if (_controller.ListSectData.Count < 3) return;
            _listDefectH = _controller.ListSectData[CurPage * 3].DefectList;
            _listDefectX1 = _controller.ListSectData[CurPage * 3 + 1].DefectList;
            _listDefectX2 = _controller.ListSectData[CurPage * 3 + 2].DefectList;
        }

        /// <summary>
        /// Section index 3n holds horizontal bands, 3n+1 and 3n+2 the two slanted directions.
        /// </summary>
        private List<CPstDefect> _listDefectH = new List<CPstDefect>();
        private List<CPstDefect> _listDefectX1 = new List<CPstDefect>();
        private List<CPstDefect> _listDefectX2 = new List<CPstDefect>();

        /// <summary>
        /// Redraws the visible window: header, tube lines, blue outlines, red overlaps, depth scale
        /// and the no-defect diagonals, in that order.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // A section can hand over a null list; the paint then draws nothing at all.
            if (_listDefectH == null || _listDefectX1 == null || _listDefectX2 == null) return;
            // A page takes three sections; a controller whose file gave no data has none.
            if (_controller.ListSectData.Count < 3) return;

            Pen pen = new Pen(Color.Black, 1);
            SolidBrush brush1 = new SolidBrush(Color.Black);
            Font font = new Font(Properties.Resources.Fenrozo_Font_0, 10);

            StringFormat format =
                new StringFormat
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near
                };
            StringFormat format1 =
                new StringFormat
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Far
                };


            Graphics g = e.Graphics;
            g.Clear(Color.White);


            // Tube lines sit 30 px either side of the control's centre; the 60 px gap is the
            // divisor used in the tooltip distances.
            int midx = this.Width / 2;
            int leftx = midx - 30;
            int rightx = midx + 30;

            // Characters 0 and 2 of the first section's name label the two tubes, so the name
            // needs at least three characters.
            char leftPipeNo = _controller.ListSectInfo[CurPage * 3].SectName[0];
            char rightPipeNo = _controller.ListSectInfo[CurPage * 3].SectName[2];

            Font font1 = new Font(Properties.Resources.Fenrozo_Font_0, 10, FontStyle.Bold);
            RectangleF f1 = new RectangleF((midx - 30 - 40), 0, 50, 15);
            RectangleF f2 = new RectangleF((midx + 30), 0, 50, 15);

            g.DrawString(Properties.Resources.PSTPileDefect_PipeNo + $"{leftPipeNo}", font1, brush1, f1, format);
            g.DrawString(Properties.Resources.PSTPileDefect_PipeNo + $"{rightPipeNo}", font1, brush1, f2, format1);

            g.DrawLine(pen, leftx, this.Height, leftx, PixelOffetH_);
            g.DrawLine(pen, rightx, this.Height, rightx, PixelOffetH_);

            float pixelH = this.Height - PixelOffetH_;
            // The window always spans MeterCtrlH metres, e.g. a 244 px control gives (244 − 22) /
            // 10 = 22.2 px per metre.
            PixelPerMeter_ = pixelH / MeterCtrlH;

            // Whole-metre top depth scaled from the scroll position; Convert.ToInt32 rounds to
            // even, e.g. 40 × 100 / 256 = 15.625 becomes 16.
            StartPileScale_ = PileLen_ > MeterCtrlH ? Convert.ToInt32(PileLen_ * ScrollPos / ScrollMax) : 0;

            // Not reset per step or per section, so a section with an empty list keeps whatever an
            // earlier section or step left here.
            bool shouldDrawNoDefectStub = true;

            var lstPoint1 = new List<PointF[]>();
            var lstPoint2 = new List<PointF[]>();
            var lstRect = new List<RectangleF>();

            Pen p1 = new Pen(Color.Blue);

            // Pixel height of HeightDifference_, used to test whether a band starts too low to
            // fit.
            float pixCount = PixelPerMeter_ * HeightDifference_;

            

            // Parallelogram from the left line at the start depth to the right line
            // HeightDifference_ higher, as tall as the defect's depth span.
            foreach (var defect in _listDefectX1)  //1
            {
                PointF[] pts = new PointF[4];

                float pixH = PixelPerMeter_ * Math.Abs(defect.EndDepth - defect.StartDepth);

                pts[0] = new PointF(leftx, (defect.StartDepth - StartPileScale_) * PixelPerMeter_ + PixelOffetH_);
                pts[1] = new PointF(rightx, (defect.StartDepth - StartPileScale_ - HeightDifference_) * PixelPerMeter_ + PixelOffetH_);
                pts[2] = new PointF(rightx, (defect.StartDepth - StartPileScale_ - HeightDifference_) * PixelPerMeter_ + pixH + PixelOffetH_);
                pts[3] = new PointF(leftx, (defect.StartDepth - StartPileScale_) * PixelPerMeter_ + pixH + PixelOffetH_);

                g.DrawPolygon(p1, pts);

                lstPoint1.Add(pts);
            }

            // Mirror of the previous outline: the right line holds the start depth and the left
            // end is raised by HeightDifference_.
            foreach (var defect in _listDefectX2)  //2
            {
                PointF[] pts = new PointF[4];
                float pixH = PixelPerMeter_ * Math.Abs(defect.EndDepth - defect.StartDepth);

                pts[0] = new PointF(rightx, (defect.StartDepth - StartPileScale_) * PixelPerMeter_ + PixelOffetH_);
                pts[1] = new PointF(leftx, (defect.StartDepth - StartPileScale_ - HeightDifference_) * PixelPerMeter_ + PixelOffetH_);
                pts[2] = new PointF(leftx, (defect.StartDepth - StartPileScale_ - HeightDifference_) * PixelPerMeter_ + pixH + PixelOffetH_);
                pts[3] = new PointF(rightx, (defect.StartDepth - StartPileScale_) * PixelPerMeter_ + pixH + PixelOffetH_);

                g.DrawPolygon(p1, pts);

                lstPoint2.Add(pts);
            }

            // Bands span the full tube gap; their height depends on where the start lies relative
            // to the window.
            foreach (var defect in _listDefectH)  //0
            {
                RectangleF rect = new RectangleF();
                
                float len = PixelPerMeter_ * Math.Abs(defect.EndDepth - defect.StartDepth);

                float high1 = (defect.StartDepth - StartPileScale_) * PixelPerMeter_;
                float high2 = (defect.EndDepth - StartPileScale_) * PixelPerMeter_;

                // Starts above the window and ends inside it: the band runs from the top margin
                // down to the end depth.
                if (high1 < 0 && high2 > 0)
                {
                    rect = new RectangleF(leftx, PixelOffetH_, rightx - leftx, high2);
                }
                else if (high1 + pixCount > pixelH)
                {
                    // Starts so low that HeightDifference_ would cross the bottom: the height is
                    // taken to the bottom of the drawing.
                    rect = new RectangleF(leftx, high1 + PixelOffetH_, rightx - leftx, pixelH + PixelOffetH_ - high1);
                }
                else if (high1 >= 0 && high1 + pixCount <= pixelH)
                {
                    // Fully placeable start: the height is the defect's full depth span.
                    rect = new RectangleF(leftx, high1 + PixelOffetH_, rightx - leftx, len);
                }

                // A band matching no case, e.g. one lying wholly above the window, adds an empty
                // rectangle that can never produce red.
                lstRect.Add(rect);
            }

            // Spins until the lock is free because the hover lookup may be reading the list at the
            // same moment.
            while (true)
            {
                if (Monitor.TryEnter(_lockObj))
                {
                    _lstDefect.Clear();
                    Monitor.Exit(_lockObj);
                    break;
                }
            }
            // Every band is tested against every pair of outlines, so no red appears unless all
            // three lists are non-empty; 2 × 3 × 4 lists give 24 tests.
            foreach (var rectangle in lstRect)
            {
                foreach (var pts1 in lstPoint1)
                {
                    foreach (var pts2 in lstPoint2)
                    {
                        var gp = new System.Drawing.Drawing2D.GraphicsPath();
                        var gp1 = new System.Drawing.Drawing2D.GraphicsPath();

                        gp.AddLines(pts1);
                        gp1.AddLines(pts2);

                        Region region = new Region(rectangle);
                        region.Intersect(gp);
                        region.Intersect(gp1);

                        // Region.IsVisible with a rectangle is true when the region meets it
                        // anywhere, so any non-empty triple overlap is painted and stored for the
                        // tooltip.
                        if (region.IsVisible(gp.GetBounds()) && region.IsVisible(gp1.GetBounds()))
                        {
                            SolidBrush brush = new SolidBrush(Color.Red);
                            g.FillRegion(brush, region);
                            while (true)
                            {
                                if (Monitor.TryEnter(_lockObj))
                                {
                                    _lstDefect.Add(region);
                                    Monitor.Exit(_lockObj);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            RectangleF rect1 = new RectangleF(0, 0, 30, 15);
            RectangleF rect2 = new RectangleF(0, 0, 30, 15);

            float pixelY = PixelOffetH_;

            // Tick lengths in pixels: 15 for whole metres, 11.5 for half metres, 8 for 100 mm
            // marks.
            float h = 15;
            float length1 = 11.5f;
            float length2 = 8;

            float LineUnit = 0.5f;
            int LineCnt = 5;

            // depthMm counts millimetres from the top of the view, and pixelY moves
            // PixelPerMeter_/1000 per step. A 10 m window therefore takes about 10,000 steps per
            // paint.
            int vcnt = 0;
            int depthMm = StartPileScale_ * 1000;
            while(pixelY < this.Height + 1)
            {
                // With LineUnit 0.5 and LineCnt 5, depths divisible by 500 mm get a tick (labelled
                // when divisible by 1000) and other multiples of 100 mm get short ticks.
                if (Math.Abs(depthMm % (1000 * LineUnit)) < 0.00001)
                {
                    rect1.X = midx - 30 - 8 - rect1.Width;
                    rect1.Y = pixelY - 7;

                    // Labels that would run past the drawing's bottom are lifted one label height.
                    if (rect1.Y + 15 > pixelH)
                    {
                        rect1.Y -= 15;
                    }

                    rect2.X = midx + 30 + 8;
                    rect2.Y = pixelY - 7;

                    if (rect2.Y + 15 > pixelH)
                    {
                        rect2.Y -= 15;
                    }

                    if (depthMm % 1000 == 0)
                    {
                        g.DrawString($"{depthMm / 1000}m", font, Brushes.Black, rect1, format);
                        g.DrawLine(pen, leftx - h, pixelY, leftx, pixelY);
                        g.DrawString($"{depthMm / 1000}m", font, Brushes.Black, rect2, format1);
                        g.DrawLine(pen, rightx + h, pixelY, rightx, pixelY);
                    }
                    else
                    {
                        g.DrawLine(pen, leftx - length1, pixelY, leftx, pixelY);
                        g.DrawLine(pen, rightx + length1, pixelY, rightx, pixelY);
                    }
                }
                else if (Math.Abs(depthMm % (1000 * LineUnit / LineCnt)) < 0.00001)
                {

                    g.DrawLine(pen, leftx - length2, pixelY, leftx, pixelY);
                    g.DrawLine(pen, rightx + length2, pixelY, rightx, pixelY);
                }

                // Diagonals and crosses are placed on the 100 mm grid only.
                if (Math.Abs(depthMm % (1000 * LineUnit / LineCnt)) < 0.00001)
                {
                    // When the page has no defects at all, crosses are drawn on the first
                    // (MeterCtrlH − HeightDifference_) / 2.5 marks, e.g. 4 crosses when the height
                    // difference is 0.
                    if (_controller.ListSectData[CurPage * 3].DefectList.Count == 0 && _controller.ListSectData[CurPage * 3 + 1].DefectList.Count == 0 && _controller.ListSectData[CurPage * 3 + 2].DefectList.Count == 0 && vcnt < (MeterCtrlH - HeightDifference_) / (LineUnit * LineCnt))
                    {
                        vcnt++;
                        g.DrawLine(pen, leftx, pixelY, rightx, pixelY + PixelPerMeter_ * HeightDifference_);
                        g.DrawLine(pen, rightx, pixelY, leftx, pixelY + PixelPerMeter_ * HeightDifference_);
                    }
                    else
                    {
                        // Otherwise each section draws its own diagonal wherever the current depth
                        // lies in none of that section's defects.
                        for (int i = CurPage * 3; i < (CurPage + 1) * 3; i++)
                        {
                            CPstSectData daSectData = _controller.ListSectData[i];

                            for (int j = 0; j < daSectData.DefectList.Count; j++)
                            {
                                CPstDefect defect = daSectData.DefectList[j];

                                // Strict comparisons in both orders, so a defect counts whether or
                                // not its end depth is below its start, and its exact end depths
                                // leave the diagonal drawn.
                                if (depthMm < defect.EndDepth * 1000 && depthMm > defect.StartDepth *1000 || depthMm < defect.StartDepth * 1000 && depthMm > defect.EndDepth * 1000)
                                {
                                    shouldDrawNoDefectStub = false;
                                    break;
                                }
                                // Reaching the last defect without a hit sets the flag back to
                                // true.
                                if (j == daSectData.DefectList.Count - 1)
                                {
                                    shouldDrawNoDefectStub = true;
                                }
                            }
                            if (shouldDrawNoDefectStub)
                            {
                                // The first section of the page draws no diagonal; only the
                                // slanted sections do, matching their outline directions.
                                if (i % 3 == 1)
                                {
                                    // The raised end of the diagonal must stay below the header
                                    // margin.
                                    if (pixelY - PixelPerMeter_ * HeightDifference_ > PixelOffetH_)
                                    {
                                        g.DrawLine(pen, rightx, pixelY - PixelPerMeter_ * HeightDifference_, leftx, pixelY);
                                    }
                                }
                                if (i % 3 == 2)
                                {
                                    if (pixelY - PixelPerMeter_ * HeightDifference_ > PixelOffetH_)
                                    {
                                        g.DrawLine(pen, leftx, pixelY - PixelPerMeter_ * HeightDifference_, rightx, pixelY);
                                    }
                                }
                            }
                        }
                    }
                }

                // One step per millimetre, with pixelY advancing a thousandth of a metre's pixels
                // to match.
                depthMm++;
                pixelY += PixelPerMeter_ / 1000;
            }
        }

        /// <summary>
        /// Updates the tooltip with the hover depth, PileDia_ and any red region under the pointer.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            var ctrl = sender as Control;
            if (ctrl != null && (_mousePos.X != e.X || _mousePos.Y != e.Y))
            {
                _mousePos.X = e.X;
                _mousePos.Y = e.Y;

                string strText = GetMousePosDefectInfo(_mousePos);

                // Same pixel-to-depth mapping the paint used, so it is valid for the last painted
                // scroll position.
                float mileagePos = (_mousePos.Y - PixelOffetH_) / PixelPerMeter_ + StartPileScale_;

                _toolTipDefect.SetToolTip(ctrl,
                    string.Format(Properties.Resources.PSTPileDefect_MouseMove_0,
                        mileagePos,
                        PileDia_,
                        strText));
            }
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            _toolTipDefect.Hide(pictureBox1);
        }

        /// <summary>
        /// Stays up for 100 s and shows even when the form is inactive; hidden explicitly when the
        /// pointer leaves the picture box.
        /// </summary>
        private readonly ToolTip _toolTipDefect =
            new ToolTip
            {
                AutoPopDelay = 100000,
                ShowAlways = true
            };

        private void PSTPileDefect_MouseLeave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Renders the whole pile from depth 0 into a new bitmap with the same drawing steps as the
        /// paint; the caller receives the bitmap.
        /// </summary>
        public Bitmap GetDefectImage()
        {
            // Long piles get a bitmap as many screens tall as thumbs fit in the range, e.g. 244 ×
            // 256 / 64 = 976 px.
            Bitmap bt = PileLen_ > MeterCtrlH ? new Bitmap(pictureBox1.Width, pictureBox1.Height * ScrollMax / vScrollBar1.LargeChange) : new Bitmap(pictureBox1.Width, pictureBox1.Height);

            Graphics g = Graphics.FromImage(bt);

            g.Clear(Color.White);


            Pen pen = new Pen(Color.Black, 1);
            SolidBrush brush1 = new SolidBrush(Color.Black);
            Font font = new Font(Properties.Resources.Fenrozo_Font_0, 10);

            StringFormat format =
                new StringFormat
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near
                };
            StringFormat format1 =
                new StringFormat
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Far
                };

            int midx = bt.Width / 2;
            int leftx = midx - 30;
            int rightx = midx + 30;

            char leftPipeNo = _controller.ListSectInfo[CurPage * 3].SectName[0];
            char rightPipeNo = _controller.ListSectInfo[CurPage * 3].SectName[2];

            Font font1 = new Font(Properties.Resources.Fenrozo_Font_0, 10, FontStyle.Bold);
            RectangleF f1 = new RectangleF((midx - 30 - 40), 0, 50, 15);
            RectangleF f2 = new RectangleF((midx + 30), 0, 50, 15);

            g.DrawString(Properties.Resources.PSTPileDefect_PipeNo + $"{leftPipeNo}", font1, brush1, f1, format);
            g.DrawString(Properties.Resources.PSTPileDefect_PipeNo + $"{rightPipeNo}", font1, brush1, f2, format1);

            g.DrawLine(pen, leftx, bt.Height, leftx, PixelOffetH_);
            g.DrawLine(pen, rightx, bt.Height, rightx, PixelOffetH_);

            float pixelH = bt.Height - PixelOffetH_;
            // The whole pile spans the bitmap height, e.g. (976 − 22) / 40 = 23.85 px per metre; a
            // short pile is stretched over the control height.
            float PixelPerMeter = pixelH / PileLen_;

            // The export always starts at depth 0 regardless of the scroll position.
            int StartPileScale = 0;

            bool shouldDrawNoDefectStub = true;

            var lstPoint1 = new List<PointF[]>();
            var lstPoint2 = new List<PointF[]>();
            var lstRect = new List<RectangleF>();

            Pen p1 = new Pen(Color.Blue);

            float pixCount = PixelPerMeter * HeightDifference_;

            foreach (var defect in _listDefectX1)  //1
            {
                PointF[] pts = new PointF[4];
                
                float pixH = PixelPerMeter * Math.Abs(defect.EndDepth - defect.StartDepth);

                pts[0] = new PointF(leftx, (defect.StartDepth - StartPileScale) * PixelPerMeter + PixelOffetH_);
                pts[1] = new PointF(rightx, (defect.StartDepth - StartPileScale - HeightDifference_) * PixelPerMeter + PixelOffetH_);
                pts[2] = new PointF(rightx, (defect.StartDepth - StartPileScale - HeightDifference_) * PixelPerMeter + pixH + PixelOffetH_);
                pts[3] = new PointF(leftx, (defect.StartDepth - StartPileScale) * PixelPerMeter + pixH + PixelOffetH_);

                g.DrawPolygon(p1, pts);

                lstPoint1.Add(pts);
            }

            foreach (var defect in _listDefectX2)  //2
            {
                PointF[] pts = new PointF[4];
                float pixH = PixelPerMeter * Math.Abs(defect.EndDepth - defect.StartDepth);

                pts[0] = new PointF(rightx, (defect.StartDepth - StartPileScale) * PixelPerMeter + PixelOffetH_);
                pts[1] = new PointF(leftx, (defect.StartDepth - StartPileScale - HeightDifference_) * PixelPerMeter + PixelOffetH_);
                pts[2] = new PointF(leftx, (defect.StartDepth - StartPileScale - HeightDifference_) * PixelPerMeter + pixH + PixelOffetH_);
                pts[3] = new PointF(rightx, (defect.StartDepth - StartPileScale) * PixelPerMeter + pixH + PixelOffetH_);

                g.DrawPolygon(p1, pts);

                lstPoint2.Add(pts);
            }

            foreach (var defect in _listDefectH)  //0
            {
                RectangleF rect = new RectangleF();
                
                float len = PixelPerMeter * Math.Abs(defect.EndDepth - defect.StartDepth);

                float high1 = (defect.StartDepth - StartPileScale) * PixelPerMeter;
                float high2 = (defect.EndDepth - StartPileScale) * PixelPerMeter;

                if (high1 < 0 && high2 > 0)
                {
                    rect = new RectangleF(leftx, PixelOffetH_, rightx - leftx, high2);
                }
                else if (high1 + pixCount > pixelH)
                {
                    rect = new RectangleF(leftx, high1 + PixelOffetH_, rightx - leftx, pixelH + PixelOffetH_ - high1);
                }
                else if (high1 >= 0 && high1 + pixCount <= pixelH)
                {
                    rect = new RectangleF(leftx, high1 + PixelOffetH_, rightx - leftx, len);
                }

                lstRect.Add(rect);
            }

            // Replaces the hover regions with bitmap-coordinate ones, and they stay there until
            // the next paint clears the list.
            _lstDefect.Clear();

            foreach (var rectangle in lstRect)
            {
                foreach (var pts1 in lstPoint1)
                {
                    foreach (var pts2 in lstPoint2)
                    {
                        var gp = new System.Drawing.Drawing2D.GraphicsPath();
                        var gp1 = new System.Drawing.Drawing2D.GraphicsPath();

                        gp.AddLines(pts1);
                        gp1.AddLines(pts2);

                        Region region = new Region(rectangle);
                        region.Intersect(gp);
                        region.Intersect(gp1);

                        if (region.IsVisible(gp.GetBounds()) && region.IsVisible(gp1.GetBounds()))
                        {
                            SolidBrush brush = new SolidBrush(Color.Red);
                            g.FillRegion(brush, region);
                            while (true)
                            {
                                if (Monitor.TryEnter(_lockObj))
                                {
                                    _lstDefect.Add(region);
                                    Monitor.Exit(_lockObj);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            RectangleF rect1 = new RectangleF(0, 0, 30, 15);
            RectangleF rect2 = new RectangleF(0, 0, 30, 15);

            float pixelY = PixelOffetH_;

            float h = 15;
            float length1 = 11.5f;
            float length2 = 8;

            float LineUnit = 0.5f;
            int LineCnt = 5;

            int vcnt = 0;
            int depthMm = StartPileScale * 1000;
            // The millimetre loop covers the full pile, e.g. about 40,000 steps for 40 m.
            while (pixelY < bt.Height + 1)
            {
                if (Math.Abs(depthMm % (1000 * LineUnit)) < 0.00001)
                {
                    rect1.X = midx - 30 - 8 - rect1.Width;
                    rect1.Y = pixelY - 7;

                    if (rect1.Y + 15 > pixelH)
                    {
                        rect1.Y -= 15;
                    }

                    rect2.X = midx + 30 + 8;
                    rect2.Y = pixelY - 7;

                    if (rect2.Y + 15 > pixelH)
                    {
                        rect2.Y -= 15;
                    }

                    if (depthMm % 1000 == 0)
                    {
                        g.DrawString($"{depthMm / 1000}m", font, Brushes.Black, rect1, format);
                        g.DrawLine(pen, leftx - h, pixelY, leftx, pixelY);
                        g.DrawString($"{depthMm / 1000}m", font, Brushes.Black, rect2, format1);
                        g.DrawLine(pen, rightx + h, pixelY, rightx, pixelY);
                    }
                    else
                    {
                        g.DrawLine(pen, leftx - length1, pixelY, leftx, pixelY);
                        g.DrawLine(pen, rightx + length1, pixelY, rightx, pixelY);
                    }
                }
                else if (Math.Abs(depthMm % (1000 * LineUnit / LineCnt)) < 0.00001)
                {

                    g.DrawLine(pen, leftx - length2, pixelY, leftx, pixelY);
                    g.DrawLine(pen, rightx + length2, pixelY, rightx, pixelY);
                }

                if (Math.Abs(depthMm % (1000 * LineUnit / LineCnt)) < 0.00001)
                {
                    if (_controller.ListSectData[CurPage * 3].DefectList.Count == 0 && _controller.ListSectData[CurPage * 3 + 1].DefectList.Count == 0 && _controller.ListSectData[CurPage * 3 + 2].DefectList.Count == 0 && vcnt < (MeterCtrlH - HeightDifference_) / (LineUnit * LineCnt))
                    {
                        vcnt++;
                        g.DrawLine(pen, leftx, pixelY, rightx, pixelY + PixelPerMeter * HeightDifference_);
                        g.DrawLine(pen, rightx, pixelY, leftx, pixelY + PixelPerMeter * HeightDifference_);
                    }
                    else
                    {
                        for (int i = CurPage * 3; i < (CurPage + 1) * 3; i++)
                        {
                           CPstSectData daSectData = _controller.ListSectData[i];

                            for (int j = 0; j < daSectData.DefectList.Count; j++)
                            {
                                CPstDefect defect = daSectData.DefectList[j];
                                
                                if (depthMm < defect.EndDepth * 1000 && depthMm > defect.StartDepth * 1000 || depthMm < defect.StartDepth * 1000 && depthMm > defect.EndDepth * 1000)
                                {
                                    shouldDrawNoDefectStub = false;
                                    break;
                                }
                                if (j == daSectData.DefectList.Count - 1)
                                {
                                    shouldDrawNoDefectStub = true;
                                }
                            }
                            if (shouldDrawNoDefectStub)
                            {
                                if (i % 3 == 1)
                                {
                                    if (pixelY - PixelPerMeter * HeightDifference_ > PixelOffetH_)
                                    {
                                        g.DrawLine(pen, rightx, pixelY - PixelPerMeter * HeightDifference_, leftx, pixelY);
                                    }
                                }
                                if (i % 3 == 2)
                                {
                                    if (pixelY - PixelPerMeter * HeightDifference_ > PixelOffetH_)
                                    {
                                        g.DrawLine(pen, leftx, pixelY - PixelPerMeter * HeightDifference_, rightx, pixelY);
                                    }
                                }
                            }
                        }
                    }
                }

                depthMm++;
                pixelY += PixelPerMeter / 1000;
            }

            return bt;
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox1;
        private VScrollBar vScrollBar1;

        /// <summary>
        /// Disposes designer components when called from Dispose().
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The picture box fills the control and the scroll bar starts hidden, so scrolling comes
        /// from the wheel or the public scroll handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(443, 244);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(443, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 244);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.Visible = false;
            // 
            // PSTPileDefect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.vScrollBar1);
            this.Name = "PSTPileDefect";
            this.Size = new System.Drawing.Size(460, 244);
            this.MouseLeave += new System.EventHandler(this.PSTPileDefect_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
