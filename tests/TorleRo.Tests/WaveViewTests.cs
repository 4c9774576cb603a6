/*
 * Tests the main window's wave views against controllers opened from sample pile files. Each test
 * hands a view the controller through Init(ref o), then changes controller state or simulates
 * input. It checks the result by rendering the view's picture box to a bitmap and looking for
 * pixels of one colour, or by reading the view's grid, events and controller fields. Calling Init
 * again with null should leave the view empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorleRo.pstWave;
using Xunit;

namespace TorleRo.Tests
{
    /// <summary>
    /// The wave views as the main window creates, Inits and wires them, on Pile1 (sections 1-2 and
    /// 2-3, six points 0.5 m to 1.75 m; 2-3 is slow and weak at 1.0 m and 1.25 m).
    /// </summary>
    public class WaveViewTests
    {
        /// <summary>
        /// The drawing surface is the first child PictureBox docked to Fill; First throws if the
        /// view has none.
        /// </summary>
        private static PictureBox Box(Control view)
        {
            return view.Controls.OfType<PictureBox>().First(p => p.Dock == DockStyle.Fill);
        }

        /// <summary>
        /// The view's drawing, and the (x, y) of its pixels of the given colour.
        /// </summary>
        private static List<Point> Pixels(Control view, Color color)
        {
            PictureBox pb = Box(view);
            List<Point> found = new List<Point>();
            // The bitmap is as large as the box, so found points are in box coordinates. The outer
            // loop over x puts the list in x-then-y order, and the match on ToArgb includes alpha.
            using (Bitmap bmp = new Bitmap(pb.Width, pb.Height))
            {
                pb.DrawToBitmap(bmp, new Rectangle(0, 0, pb.Width, pb.Height));
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb())
                            found.Add(new Point(x, y));
            }
            return found;
        }

        private static void Mouse(Control view, MouseButtons button, int x, int y)
        {
            // OnMouseDown is protected, so it is invoked by reflection on the box itself; handlers
            // attached to the box then run as for one real click at (x, y).
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Box(view), new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        /// <summary>
        /// How far the slow zone bends a line of picks or a curve: the x spread of its pixels, and
        /// the y (as a share of the height) of the pixel furthest to the given side.
        /// </summary>
        private static float Bend(List<Point> pixels, bool right, out float yShare)
        {
            // OrderBy is stable, so among pixels tied on the extreme x, Last takes the lowest one
            // and First the highest. An empty list throws here.
            Point far = right ? pixels.OrderBy(p => p.X).Last() : pixels.OrderBy(p => p.X).First();
            // The share is taken against the lowest drawn pixel, not the box height: a far pixel
            // at y 150 with the lowest at y 300 gives 0.5.
            yShare = far.Y / (float)pixels.Max(p => p.Y);
            return pixels.Max(p => p.X) - pixels.Min(p => p.X);
        }

        [Fact]
        public void WaveListDrawsThePicksByDepthAndSelectsAClickedDepth()
        {
            CPSTController c = ControllerTests.Open("Pile1.PSS");
            object o = c;
            PSTListWave view = new PSTListWave { Size = new Size(400, 400) };
            view.Init(ref o);
            float y;
            // Section 1-2 is uniform, so its picks form a near-vertical line under 10 px wide.
            Assert.True(Bend(Pixels(view, Color.Red), true, out y) < 10);
            c.CurSectNo = 1;
            // The view redraws for the new current section without another Init. On 2-3 the slow
            // points push the picks right by more than 40 px.
            Assert.True(Bend(Pixels(view, Color.Red), true, out y) > 40);
            // Across 0.5 m to 1.75 m, the slow zone at 1.0 m to 1.25 m sits at 0.4 to 0.6 of the
            // depth span, inside this range.
            Assert.InRange(y, 0.3f, 0.75f);

            int clicks = 0;
            view.WaveClickEvent += (s, e) => clicks++;
            // A click 5 px above the bottom maps to the deepest point, 1.75 m. It becomes the only
            // selected depth and the current point, and it raises one WaveClickEvent.
            Mouse(view, MouseButtons.Left, 200, Box(view).Height - 5);
            List<CPstPointData> pts = c.ListSectData[1].Points;
            Assert.Equal(new[] { 1.75f }, c.SelectDepths);
            Assert.Equal(1.75f, pts[c.CurPointIdx].DestDepth);
            Assert.Equal(1, clicks);

            EActionCode code = EActionCode.eRefresh;
            view.SubRequestEvent += (s, e) => code = e.actionCode;
            // The context menu item with text "删除" reaches the owner as a SubRequestEvent carrying
            // eDel.
            Box(view).ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "删除").PerformClick();
            Assert.Equal(EActionCode.eDel, code);

            o = null;
            view.Init(ref o);
            Assert.Empty(Pixels(view, Color.Black));
        }

        [Fact]
        public void AnalyserDrawsTheVelocityByDepthAndTheIntegrityStrip()
        {
            CPSTController c = ControllerTests.Open("Pile1.PSS");
            // These three layers are switched off so they don't add pixels to the velocity-curve
            // checks below.
            c.UIParam.ShowAH = c.UIParam.ShowFH = c.UIParam.ShowPSDH = false;
            c.CurSectNo = 1;
            object o = c;
            PSTAnalyserWave view = new PSTAnalyserWave { Size = new Size(400, 500) };
            view.Init(ref o, false, -1);
            float y;
            // Lower velocity in the slow zone bends the curve to the left by more than 10 px, at
            // the same depth share as the picks.
            Assert.True(Bend(Pixels(view, Color.Blue), false, out y) > 10);
            Assert.InRange(y, 0.3f, 0.75f);

            // With the flag set and the section count passed, the view draws the integrity strip
            // in orange.
            view.Init(ref o, true, c.ListSectData.Count);
            Assert.NotEmpty(Pixels(view, Color.Orange));
            o = null;
            view.Init(ref o, false, -1);
            Assert.Empty(Pixels(view, Color.Blue));
        }

        [Fact]
        public void PointWavePicksTheFirstArrivalAndJudgesThePoint()
        {
            CPSTController c = ControllerTests.Open("Pile1.PSS");
            // Selecting 1.0 m makes the point wave show the point inside section 1-2's slow, weak
            // zone.
            c.SelectDepths.Add(1.0f);
            object o = c;
            PSTPointWave view = new PSTPointWave { Size = new Size(500, 161) };
            view.Init(ref o);
            bool picked = false;
            view.PotClickEvent += (s, e) => picked = true;
            Mouse(view, MouseButtons.Left, 100, 50);
            Assert.True(picked);
            // The red pick line lands within a pixel of the click's x, and the pick is recorded as
            // one undoable operation.
            Assert.InRange(Pixels(view, Color.Red).Average(p => p.X), 99, 101);
            Assert.Equal(1, c.GetUndoOpCnt());

            EActionCode code = EActionCode.eRefresh;
            view.SubRequestEvent += (s, e) => code = e.actionCode;
            // Judging with 30 adds one Serious defect covering 1.0 m and reports eJudgeCurPoint;
            // judging with 0 removes it again.
            view.JudgeCurPoint(30);
            CPstDefect defect = c.ListSectData[0].DefectList.Single();
            Assert.Equal(EDefectGrade.Serious, defect.Grade);
            Assert.InRange(1.0f, defect.StartDepth, defect.EndDepth);
            Assert.Equal(EActionCode.eJudgeCurPoint, code);
            view.JudgeCurPoint(0);
            Assert.Empty(c.ListSectData[0].DefectList);
        }

        [Fact]
        public void TableListsTheSectionsPoints()
        {
            CPSTController c = ControllerTests.Open("Pile1.PSS");
            c.CurSectNo = 1;
            object o = c;
            PSTDataTable view = new PSTDataTable();
            view.Init(ref o);
            DataGridView grid = view.Controls.OfType<DataGridView>().Single();
            // The grid has one row per point of the current section, and each Velocity cell
            // matches GetVData for that section to three decimals.
            Assert.Equal(6, grid.Rows.Count);
            Assert.Equal(c.PstData.GetVData(1)[2], (float)grid.Rows[2].Cells["Velocity"].Value, 3);
            o = null;
            view.Init(ref o);
            // The same grid instance is emptied by a null Init.
            Assert.Equal(0, grid.Rows.Count);
        }

        [Fact]
        public void MultiWavesViewAddsTheIntegrityStripColumn()
        {
            CPSTController c = ControllerTests.Open("Pile1.PSS");
            c.UIParam.IsShowIntegrityCategoryIndex = true;
            c.UIParam.ViewType = (int)EWaveMenuType.eMulPileWave;
            object o = c;
            PSTMultiWavesView view = new PSTMultiWavesView { Size = new Size(600, 400) };
            view.Init(ref o);
            // resize is called explicitly so the columns get their widths before they are
            // measured.
            view.resize();
            List<PSTListWave> columns = view.Controls[0].Controls.OfType<PSTListWave>().ToList();
            // The strip column comes first with page number 2, Pile1's section count, followed by
            // the two section columns; it is narrower than they are.
            Assert.Equal(new[] { 2, 0, 1 }, columns.Select(l => l.GetgCurPage()));
            Assert.True(columns[0].Width < columns[1].Width);
            // Resizing the view lays the columns out again.
            int width = columns[1].Width;
            view.Width = 1200;
            Assert.True(columns[1].Width > width);
        }

        [Fact]
        public void PileDefectChartsShowTheirOwnPagesTubeSpacing()
        {
            // Two pages of three sections: 600 mm on the first, 900 mm on the second.
            CPSTController c = ControllerTests.Open("Pile5.PSS");
            // A second Open gives separate section objects, so setting 900 mm on them leaves the
            // first page at 600 mm.
            List<CPstSectData> more = ControllerTests.Open("Pile5.PSS").ListSectData;
            more.ForEach(s => s.SectInfo.PipeSpacing = 900);
            c.ListSectData.AddRange(more);
            object o = c;
            PSTMultiPileDefectView view = new PSTMultiPileDefectView { Size = new Size(600, 400) };
            view.Init(ref o);
            // The last chart is the second page's, so hovering over it should report 0.90 m, not
            // 0.60.
            PSTPileDefect page1 = view.Controls[0].Controls.OfType<PSTPileDefect>().Last();
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Box(page1), new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 50, 0) });
            // The tooltip is held in a private field and is read by reflection.
            ToolTip tip = (ToolTip)typeof(PSTPileDefect).GetField("_toolTipDefect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page1);
            Assert.Contains("0.90", tip.GetToolTip(Box(page1)));
        }
    }
}
