/*
 * Arranges one PSTListWave column per section side by side, with an optional narrow
 * integrity-category strip as the first column when that option and the multi-pile wave view are
 * both set. A horizontal bar pages through the columns four at a time in a 0–300 range. Requests
 * from the columns come into Mid_RequestHandle: refresh requests are done here and all others are
 * passed up through SubRequestEvent. The mouse wheel becomes a one-step event for the owner and
 * then a refresh. resize also writes wave height values into the controller's UIParam; Init must
 * run before resize or scrolling.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace TorleRo.pstWave
{
    public class PSTMultiWavesView : UserControl
    {
        public event SubControlRequestEventHandler SubRequestEvent;
        private List<PSTListWave> _analist;
        private int _maxCnt = 4;   //分图单元数量
        private int _minWidth = 400;
        /// <summary>
        /// Number of columns, counting the integrity strip when present.
        /// </summary>
        private int _gSectCount = 0;
        private CPSTController _controller;
        private int _potWaveHeight = 170;//耦合波高度
        /// <summary>
        /// Bottom margin taken from each column's height along with the coupled-wave height.
        /// </summary>
        private int _waveListBottomHeight = 20;
        private HScrollBar anaScroll;
        private Panel WavePane;
        private IContainer components = null;
        public event CtrlMouseWheelEventHandler MultiWavesMouseWheelEvent;

        public PSTMultiWavesView()
        {
            _analist=new List<PSTListWave>();
            InitializeComponent();

            this.MouseWheel += listWave_MouseWheel;
        }

        //多桩多波界面的截桩wave图像响应方法。
        public void Mid_RequestHandle(object sender, MidControlRequestEventArgs e)
        {
            // Only refresh requests are handled here; any other action code is passed on and
            // dropped when nothing subscribes.
            if (e.actionCode == EActionCode.eRefresh)
            {
                for (int i = 0; i < _analist.Count; i++)
                {
                    _analist[i].Refresh();
                }
                
            }
            else
            {
                if (SubRequestEvent != null)
                {
                    SubRequestEvent(this, new SubControlRequestEventArgs(e.actionCode));
                }
            }
        }

        public void Init(ref object ctrl)
        {
            _controller = (CPSTController)ctrl;
            if (_controller == null) return;
            _analist.ForEach(v => v.Dispose());
            _analist.Clear();
            WavePane.Controls.Clear();

            int seccnt = _controller.ListSectData.Count;
            //生成总的分图View
            _gSectCount = _controller.UIParam.IsShowIntegrityCategoryIndex && _controller.UIParam.ViewType == (int)(EWaveMenuType.eMulPileWave) ? seccnt + 1 : seccnt;
            anaScroll.Maximum = 300;
            // Page size in the 0–300 range: 8 sections give 4 * 300 / 8 = 150.
            anaScroll.LargeChange = _maxCnt * 300 / seccnt; //按页滚动
            anaScroll.Visible = seccnt > _maxCnt;
           
            //生成每列显示的各个截面波图,截面波
            for (int i = 0; i < _gSectCount; i++)
            {
                PSTListWave pview = new PSTListWave();
                pview.Init(ref ctrl);
                // With the integrity strip, column 0 is the strip (page seccnt) and column i
                // shows section i - 1, as resize and anaScroll_Scroll expect.
                pview.SetSec(true, _gSectCount > seccnt ? (i == 0 ? seccnt : i - 1) : i);                             //    设置组id
                // Fixed 250-pixel width and position are placeholders until resize lays the
                // columns out.
                pview.Width = 250;
                pview.Height = Height;
                pview.Location = new Point(250 * i, 0);
                pview.Cursor = Cursors.Default;
                anaScroll.Cursor = Cursors.Default;
                this.UseWaitCursor = false;
                _analist.Add(pview);
                pview.MidRequestEvent += Mid_RequestHandle;
                WavePane.Controls.Add(pview);
            }
        }

        private void PSTMultiAnaView_Resize(object sender, EventArgs e)
        {
            resize();
        }

        #region Public Function
        /// <summary>
        /// 调整显示视图的尺寸及数量
        /// </summary>
        public void resize()
        {
            if (!Visible) return;
            if (_controller == null || _gSectCount == 0)
            {
                return;
            }
            //以一列为1个视图，这里表示下来总的大约几个图像的长度

            float leng = _gSectCount;

            // The strip is one tenth of a column wide, so 0.9 of a column is taken off the count:
            // 3 sections plus strip give 3.1, and Width 620 gives columns of 200 and a strip of
            // 20.
            if (_analist[0].GetgCurPage() == _controller.ListSectData.Count)
            {
                leng -= 0.9f;
            }

            if (_gSectCount <= _maxCnt)     //最多页码数
            {
                _minWidth = (int)(Width / leng);
                anaScroll.Visible = false;
            }
            else
            {
                _minWidth = Width / _maxCnt;
                anaScroll.Visible = true;
                if (_maxCnt > 0)
                {
                    // Uses the fractional count: 8 sections plus strip give leng 8.1 and 1200 /
                    // 8.1, cut to 148.
                    anaScroll.LargeChange = (int)(_maxCnt * 300 / leng);
                }
                else
                {
                    float size = (float)Width / _minWidth;
                    anaScroll.LargeChange = (int)(size * 300 / leng);
                }
            }
            for (int i = 0; i < _gSectCount; i++)
            {
                int h = _gSectCount <= _maxCnt ? Height : Height - anaScroll.Height;

                if (_analist[i].GetgCurPage() == _controller.ListSectData.Count)
                {
                    _analist[i].Width =  _minWidth / 10;
                }
                else
                {
                    _analist[i].Width = _minWidth;
                }
                
                _analist[i].Height = h;
                _controller.UIParam.PotWaveHeight = _potWaveHeight;
                // Height 356 leaves 356 - 170 - 20 = 166 pixels for the wave list; the same values
                // are written on every pass.
                _controller.UIParam.WaveListHeight = h - _potWaveHeight - _waveListBottomHeight;
                _controller.UIParam.WaveListBottomHeight = _waveListBottomHeight;

                if (_analist[0].GetgCurPage() == _controller.ListSectData.Count)
                {
                    if (i == 0)
                    {
                        _analist[i].Location = new Point(_analist[i].Width * i, 0);
                    }
                    else
                    {
                        // Columns after the strip start after its tenth-width, then follow one
                        // width apart.
                        _analist[i].Location = new Point((_analist[i].Width / 10) + _analist[i].Width * (i - 1), 0);
                    }
                }
                else
                {
                    _analist[i].Location = new Point(_analist[i].Width * i, 0);
                }
                _analist[i].Repaint();
            }
        }



        #endregion

        private void anaScroll_Scroll(object sender, ScrollEventArgs e)
        {
            int value = anaScroll.Value >= 1 ? anaScroll.Value - 1 : 0;
            // Same pixel offset as the layout in resize, shifted left by dest: value over
            // LargeChange gives the share of a page width.
            int dest = (value * Width) / anaScroll.LargeChange;
            if (_analist[0].GetgCurPage() == _controller.ListSectData.Count)
            {
                _analist[0].Location = new Point(0 - dest, _analist[0].Location.Y);
                for (int i = 1; i < _gSectCount; i++)
                {
                    _analist[i].Location = new Point(_minWidth / 10 + _minWidth * (i - 1) - dest, _analist[i].Location.Y);
                }
            }
            else
            {
                for (int i = 0; i < _gSectCount; i++)
                {
                    _analist[i].Location = new Point(_minWidth * i - dest, _analist[i].Location.Y);
                }
            }
        }

        private void listWave_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!SystemInformation.MouseWheelPresent) return; 
            if (_analist.Count == 0) return;

            if (MultiWavesMouseWheelEvent != null)
            {
                // Wheel up (positive Delta) sends -1 and wheel down sends +1 to the owner before
                // the columns refresh.
                MultiWavesMouseWheelEvent(this, new CtrlMouseWheelEventArgs(e.Delta > 0 ? -1 : 1));
            }

            for (int i = 0; i < _analist.Count; i++)
            {
                _analist[i].Refresh();
            }
        }

        public void Repaint()
        {
            for (int i = 0; i < _gSectCount; i++)
            {
                // Each column is reset before being redrawn.
                _analist[i].Reset();
                _analist[i].Repaint();
            }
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
        /// The bar docks at the bottom and the pane fills the rest; Init clears UseWaitCursor once
        /// the columns are built.
        /// </summary>
        private void InitializeComponent()
        {
            this.anaScroll = new HScrollBar();
            this.WavePane = new Panel();
            this.SuspendLayout();
            // 
            // anaScroll
            // 
            this.anaScroll.Dock = DockStyle.Bottom;
            this.anaScroll.Location = new Point(0, 335);
            this.anaScroll.Name = "anaScroll";
            this.anaScroll.Size = new Size(611, 21);
            this.anaScroll.TabIndex = 0;
            this.anaScroll.UseWaitCursor = true;
            this.anaScroll.Scroll += new ScrollEventHandler(this.anaScroll_Scroll);
            // 
            // WavePane
            // 
            this.WavePane.Dock = DockStyle.Fill;
            this.WavePane.Location = new Point(0, 0);
            this.WavePane.Name = "WavePane";
            this.WavePane.Size = new Size(611, 335);
            this.WavePane.TabIndex = 1;
            this.WavePane.UseWaitCursor = true;
            // 
            // PSTMultiWavesView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.Controls.Add(this.WavePane);
            this.Controls.Add(this.anaScroll);
            this.Cursor = Cursors.WaitCursor;
            this.Name = "PSTMultiWavesView";
            this.Size = new Size(611, 356);
            this.UseWaitCursor = true;
            this.Resize += new EventHandler(this.PSTMultiAnaView_Resize);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Carries a column's action code to Mid_RequestHandle; the parameterless constructor leaves
    /// actionCode at the enum's zero value.
    /// </summary>
    public class MidControlRequestEventArgs : EventArgs
    {
        public EActionCode actionCode;
        public MidControlRequestEventArgs(EActionCode a)
        {
            actionCode = a;
        }
        public MidControlRequestEventArgs()
        {
        }
    }
}
