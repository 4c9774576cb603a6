/*
 * Shows defect diagrams for several piles side by side, one PSTPileDefect column for every three
 * entries in the controller's section list. Init rebuilds the columns and ties each one to the
 * shared vertical scroll bar and to this control's mouse wheel, so one scroll moves every column
 * together. resize, run on each size change, sets column widths, scroll page sizes and positions,
 * and needs Init to have run first. Horizontal scrolling shifts the columns by a pixel offset, and
 * the context menu joins the images of all columns into one file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TorleRo.pstWave
{
    /// <summary>
    /// 沿翼缘多桩缺陷图
    /// </summary>
    public class PSTMultiPileDefectView : UserControl
    {
        /// <summary>
        /// Columns in left-to-right order; resize sets each column's CurPage to its index here.
        /// </summary>
        private List<PSTPileDefect> _defectlist;
        private int _sectCount;
        private CPSTController _controller;
        private Panel DefectPane;
        private HScrollBar DefectHScroll;
        private VScrollBar DefectVScroll;
        private ContextMenuStrip contextMenuDefect;
        private ToolStripMenuItem menuItem_ExportImage;
        /// <summary>
        /// Most columns shown at once; with more, the horizontal bar pages through them.
        /// </summary>
        private int _maxCnt = 6;
        /// <summary>
        /// Width of one column, recomputed by resize and used by horizontal scrolling to place
        /// columns.
        /// </summary>
        private int _minWidth = 200;
        /// <summary>
        /// Pile length shown in one vertical page; compared with JobInfo.PileLen to size the
        /// vertical thumb.
        /// </summary>
        private float _fixShowPileLen = 10;
        private System.ComponentModel.IContainer components = null;

        public PSTMultiPileDefectView()
        {
            _defectlist = new List<PSTPileDefect>();
            InitializeComponent();
        }

        public void Init(ref object ctrl)
        {
            _controller = (CPSTController)ctrl;
            if (_controller == null) return;
            // Handlers of the old columns are removed before disposal, so the shared scroll bar
            // and wheel stop calling disposed controls.
            foreach (PSTPileDefect old in _defectlist)
            {
                DefectVScroll.Scroll -= old.PileDefect_vScroll;
                this.MouseWheel -= old.PileDefect_MouseWheel;
                old.Dispose();
            }
            _defectlist.Clear();
            DefectPane.Controls.Clear();

            // Integer division with a floor of one: 10 sections give 3 columns, 2 sections give 0
            // and so 1 column.
            int count = _controller.ListSectData.Count / 3;
            if (count == 0)
            {
                count = 1;
            }
            _sectCount = count;
            DefectHScroll.Maximum = 100;
            // Horizontal page size in units of a 0–100 range: 12 columns give 6 * 100 / 12 = 50,
            // half the range per page.
            DefectHScroll.LargeChange = _maxCnt * 100 / count;
            DefectVScroll.Maximum = PSTPileDefect.ScrollMax;
            DefectHScroll.Visible = count > _maxCnt;
            for (int i = 0; i < count; i++)
            {
                PSTPileDefect pdif = new PSTPileDefect();
                pdif.Init(ref ctrl, true, i);
                pdif.Cursor = Cursors.Default;
                DefectHScroll.Cursor = Cursors.Default;
                this.UseWaitCursor = false;
                _defectlist.Add(pdif);
                DefectPane.Controls.Add(pdif);

                _defectlist[i].UpdataDefectList();
                DefectVScroll.Scroll += _defectlist[i].PileDefect_vScroll;
                this.MouseWheel += _defectlist[i].PileDefect_MouseWheel;
            }
        }

        private void PSTMultiPileDefectView_Resize(object sender, EventArgs e)
        {
            resize();
        }

        public void resize()
        {
            // The wheel handlers added in Init hang on this control's MouseWheel, which WinForms
            // raises for the focused control.
            this.Focus();
            if (!Visible) return;
            if (_controller == null || _sectCount == 0)
            {
                return;
            }

            if (_sectCount <= _maxCnt)
            {
                _minWidth = Width / _sectCount;
                DefectHScroll.Visible = false;
                if(_controller.PrjCfg.JobInfo.PileLen <= _fixShowPileLen)
                {
                    DefectVScroll.Visible = false;
                }
                else
                {
                    DefectVScroll.Visible = true;
                    // The thumb shows the visible share of the pile: PileLen 20 gives LargeChange
                    // of half of ScrollMax.
                    DefectVScroll.LargeChange = Convert.ToInt32((_fixShowPileLen / _controller.PrjCfg.JobInfo.PileLen) * PSTPileDefect.ScrollMax);
                }
            }
            else
            {
                _minWidth = (Width - DefectVScroll.Width) / _maxCnt;
                DefectHScroll.Visible = true;
                if (_maxCnt > 0)
                {
                    DefectHScroll.LargeChange = _maxCnt * 100 / _sectCount;
                }
                else
                {
                    float size = (float)Width / _minWidth;
                    DefectHScroll.LargeChange = (int)(size * 100 / _sectCount);
                }

                DefectVScroll.LargeChange = Convert.ToInt32((_fixShowPileLen / _controller.PrjCfg.JobInfo.PileLen) * PSTPileDefect.ScrollMax);     //设置页码大小
            }
            for (int i = 0; i < _sectCount; i++)
            {
                // With more than _maxCnt columns the horizontal bar takes space at the bottom, so
                // columns are made shorter by its height.
                int h = _sectCount <= _maxCnt ? Height : Height - DefectHScroll.Height;
                _defectlist[i].Width = _minWidth;
                _defectlist[i].Height = h;
                _defectlist[i].Location = new Point(_defectlist[i].Width * i, 0);
                _defectlist[i].CurPage = i;
                _defectlist[i].Repaint();
            }
        }

        public void Repaint()
        {
        }

        /// <summary>
        /// Setting Value from code does not raise Scroll, so this moves the bar but not the
        /// columns.
        /// </summary>
        public void DefectScroll_VScroll(int val)
        {
            DefectVScroll.Value = val;
        }

        private void DefectScroll_HScroll(object sender, ScrollEventArgs e)
        {
            // dest turns the bar value into pixels: Width 1200, LargeChange 50 and Value 26 give
            // (25 * 1200) / 50 = 600 pixels to the left.
            int value = DefectHScroll.Value >= 1 ? DefectHScroll.Value - 1 : 0;
            int dest = (value * Width) / DefectHScroll.LargeChange;

            for (int i = 0; i < _sectCount; i++)
            {
                _defectlist[i].Location = new Point(_minWidth * i - dest, _defectlist[i].Location.Y);
                _defectlist[i].Repaint();
            }
        }

        private void menuItem_ExportImage_Click(object sender, EventArgs e)
        {
            CusSaveOpen sf = new CusSaveOpen(21, true);
            // The default name is the last backslash-separated part of the current file with its
            // extension removed: "pile01.dat" gives "pile01".
            string[] items = _controller.CurFileName.Split('\\');
            string fileName = items[items.Length - 1];
            sf.FileName = fileName.LastIndexOf('.') < 0 ? fileName : fileName.Substring(0, fileName.LastIndexOf('.'));
            sf.Filter = "保存BMP图片文件(*.png)|*.png";
            if (sf.ShowDialog() == DialogResult.Cancel)
                return;
            List<Bitmap> defectImageBmpList = new List<Bitmap>();
            for (int i = 0; i < _sectCount; i++)
            {
                defectImageBmpList.Add(_defectlist[i].GetDefectImage());
            }

            if (defectImageBmpList.Count > 0)
            {
                // All images are drawn at the first image's size, side by side, so the result is
                // count times that width.
                int width = defectImageBmpList.First().Width;
                int height = defectImageBmpList.First().Height;

                Bitmap btp = new Bitmap(width * defectImageBmpList.Count, height);
                Graphics g = Graphics.FromImage(btp);
                for (int i = 0; i < defectImageBmpList.Count; i++)
                {
                    g.DrawImage(defectImageBmpList[i], (width * i), 0, width, height);
                }

                g.CompositingQuality = CompositingQuality.HighQuality;
                GC.Collect();
                btp.Save(sf.FileName);
                g.Dispose();
                btp.Dispose();
            }
            defectImageBmpList.ForEach(b => b.Dispose());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DefectVScroll gets no Scroll handler here; Init subscribes each column's handler to it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSTMultiPileDefectView));
            this.DefectPane = new Panel();
            this.DefectHScroll = new HScrollBar();
            this.DefectVScroll = new VScrollBar();
            this.contextMenuDefect = new ContextMenuStrip(this.components);
            this.menuItem_ExportImage = new ToolStripMenuItem();
            this.contextMenuDefect.SuspendLayout();
            this.SuspendLayout();
            // 
            // DefectPane
            // 
            resources.ApplyResources(this.DefectPane, "DefectPane");
            this.DefectPane.BackColor = SystemColors.ControlLightLight;
            this.DefectPane.Cursor = Cursors.Default;
            this.DefectPane.Name = "DefectPane";
            // 
            // DefectHScroll
            // 
            resources.ApplyResources(this.DefectHScroll, "DefectHScroll");
            this.DefectHScroll.Name = "DefectHScroll";
            this.DefectHScroll.Scroll += new ScrollEventHandler(this.DefectScroll_HScroll);
            // 
            // DefectVScroll
            // 
            resources.ApplyResources(this.DefectVScroll, "DefectVScroll");
            this.DefectVScroll.Cursor = Cursors.Default;
            this.DefectVScroll.Name = "DefectVScroll";
            // 
            // contextMenuDefect
            // 
            resources.ApplyResources(this.contextMenuDefect, "contextMenuDefect");
            this.contextMenuDefect.Items.AddRange(new ToolStripItem[] {
            this.menuItem_ExportImage});
            this.contextMenuDefect.Name = "contextMenuDefect";
            // 
            // menuItem_ExportImage
            // 
            resources.ApplyResources(this.menuItem_ExportImage, "menuItem_ExportImage");
            this.menuItem_ExportImage.Name = "menuItem_ExportImage";
            this.menuItem_ExportImage.Click += new EventHandler(this.menuItem_ExportImage_Click);
            // 
            // PSTMultiPileDefectView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuDefect;
            this.Controls.Add(this.DefectPane);
            this.Controls.Add(this.DefectVScroll);
            this.Controls.Add(this.DefectHScroll);
            this.Name = "PSTMultiPileDefectView";
            this.Resize += new EventHandler(this.PSTMultiPileDefectView_Resize);
            this.contextMenuDefect.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
