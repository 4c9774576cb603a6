/*
 * Lays out one analyser wave control per section of the controller's section list side by side in
 * a panel, and shows a horizontal scroll bar when there are more than _maxCnt of them. Init must
 * run first: it builds the waves, adding a narrow extra wave in front in EEPP mode. resize,
 * anaScroll_Scroll and Repaint then walk the first _gSectCount waves. resize sets the width and
 * position of each wave and writes the shared wave heights into the controller's UIParam.
 * Scrolling shifts that same layout left by a pixel offset, and defect changes from any child are
 * passed on through MultiAnaDefectChangeEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorleRo.pstWave
{
    //多管合图波形类 
    public partial class PSTMultiAnaView : UserControl
    {
        private List<PSTAnalyserWave> _analist;

        /// <summary>
        /// Most waves shown on one screen before the scroll bar is used; resize and the scroll math
        /// divide by it.
        /// </summary>
        int _maxCnt = 4;
        /// <summary>
        /// Number of waves in _analist, including the extra front wave in EEPP mode, so it can be
        /// one more than the section count.
        /// </summary>
        int _gSectCount;
        /// <summary>
        /// Recomputed by resize from the control width, so the starting value is only used until
        /// then.
        /// </summary>
        int _minWidth = 400; //每个管子波形最小宽度
        int _potWaveHeight = 170; //单点波形高度
        int _waveListBottomHeight = 20; //波形底部空间

         /// <summary>
         /// Stays null until Init runs, and resize returns early while it is null.
         /// </summary>
         CPSTController _controller;
        public PSTMultiAnaView()
        {
            _analist = new List<PSTAnalyserWave>();

            InitializeComponent();
        }
        public void Init(ref object ctrl)
        {
            _controller = (CPSTController)ctrl;
            // Returns only when ctrl is null; an object of another type fails in the cast above
            // instead.
            if (_controller == null)
                return;
            // Init can run again, so the previous waves are disposed before new ones are built.
            _analist.ForEach(v => v.Dispose());
            _analist.Clear();
            WavePane.Controls.Clear();
            int nSect = _controller.ListSectData.Count;
            //EEPP检测
            if (_controller.UIParam.IsShowIntegrityCategoryIndex&& _controller.UIParam.ViewType == 3)
            {
                // One extra slot for the front wave built below, which is initialised with page
                // index nSect.
                _gSectCount = nSect+1;
            }
            else
            {
                _gSectCount = nSect;
            }
            // The scroll range is fixed at 300 units, and LargeChange is scaled to the visible
            // share of it. For example, 8 sections give 4 * 300 / 8 = 150.
            anaScroll.Maximum = 300;            
               
            if (nSect > 0)
                anaScroll.LargeChange = _maxCnt * 300 / nSect;

            anaScroll.Visible = nSect > _maxCnt;
            //EEPP检测
            if (_controller.UIParam.IsShowIntegrityCategoryIndex && _controller.UIParam.ViewType == 3)
            {
                #region A扫波形
                //左侧的A扫波形图
                PSTAnalyserWave leftWave = new PSTAnalyserWave();
                leftWave.AnaDefectChangeEvent += childDefectChangeEvent;
                leftWave.Init(ref ctrl, true, nSect);
                leftWave.Width = 50;
                leftWave.Height = this.Height;
                leftWave.Location = new Point(0, 0);
                leftWave.Cursor = Cursors.Default;
                anaScroll.Cursor = Cursors.Default;
                // Clears the wait cursor set by the designer, which only happens once some wave is
                // created.
                this.UseWaitCursor = false;

                _analist.Add(leftWave);
                WavePane.Controls.Add(leftWave);
                for (int i = 0; i < nSect; i++)
                {
                    PSTAnalyserWave wave = new PSTAnalyserWave();
                    wave.AnaDefectChangeEvent += childDefectChangeEvent;
                    wave.Init(ref ctrl, true, i);
                    wave.Width = 250;
                    wave.Height = this.Height;
                    // Each section wave sits after the 50-pixel front wave.
                    wave.Location = new Point(250 * i+50, 0);
                    wave.Cursor = Cursors.Default;
                    anaScroll.Cursor = Cursors.Default;
                    this.UseWaitCursor = false;

                    _analist.Add(wave);
                    WavePane.Controls.Add(wave);
                }
                #endregion
            }
            else
            {
                for (int i = 0; i < nSect; i++)
                {
                    PSTAnalyserWave wave = new PSTAnalyserWave();
                    wave.AnaDefectChangeEvent += childDefectChangeEvent;
                    wave.Init(ref ctrl, true, i);
                    wave.Width = 250;
                    wave.Height = this.Height;
                    wave.Location = new Point(250 * i, 0);
                    wave.Cursor = Cursors.Default;
                    anaScroll.Cursor = Cursors.Default;
                    this.UseWaitCursor = false;

                    _analist.Add(wave);
                    WavePane.Controls.Add(wave);
                }
            }
        }
        /// <summary>
        /// 多管合图内容控件改变事件，及子视图缺陷改变事件
        /// </summary>
        public event CtrlWndNotifyEventHandler MultiAnaDefectChangeEvent;
        void childDefectChangeEvent(object sender, CtrlWndNotifyEventArgs e)
        {
            if (MultiAnaDefectChangeEvent != null)
            {
                // Passes on the child as sender but drops its event arguments.
                MultiAnaDefectChangeEvent(sender, null);
            }
        }
        private void PSTMultiAnaView_Resize(object sender, EventArgs e)
        {
            resize();
        }
        public void resize()
        {
            if (!this.Visible)
                return;
            // A zero section count would make the divisions below meaningless, so layout is
            // skipped.
            if (_controller == null || _gSectCount == 0)
            {
                return;
            }
            float cnt = _gSectCount;
            //EEPP检测
            if (_analist[0].GetgCurPage() == _controller.ListSectData.Count)
            {
                // That wave is drawn at a tenth of the normal width, so it counts as 0.1 of a
                // slot. For example, 3 sections plus the front wave give cnt = 3.1, and a width of
                // 620 gives _minWidth = 200: 20 for the front wave plus 3 × 200 = 620.
                cnt -= 0.9f;//最后一道焊缝较窄
            }
            if (_gSectCount <= _maxCnt)//一屏就可以显示
            {
                _minWidth = (int)(this.Width / cnt);
                anaScroll.Visible = false;
            }
            else//超过_maxCnt道，滚动条显示
            {
                _minWidth = this.Width / _maxCnt;
                anaScroll.Visible = true;
                if (_maxCnt > 0)
                {
                    anaScroll.LargeChange = (int)(_maxCnt * 300 / cnt);
                }
                else
                {
                    float visibleCnt = (float)Width / _minWidth;
                    anaScroll.LargeChange = (int)(visibleCnt * 300 / cnt);
                }
            }
            for (int i = 0; i < _gSectCount; i++)
            {
                // When the scroll bar is shown, its height is taken from the space left for the
                // wave list.
                int height = _gSectCount <= _maxCnt ? this.Height : this.Height - anaScroll.Height;
                //EEPP检测
                if (_analist[i].GetgCurPage() == _controller.ListSectData.Count)
                {
                    _analist[i].Width = _minWidth / 10;//最后一道焊缝较窄
                }
                else
                {
                    _analist[i].Width = _minWidth;
                }
                _analist[i].Height = this.Height;

                _controller.UIParam.PotWaveHeight = _potWaveHeight;
                // The wave list gets whatever height is left after the single-point wave and the
                // bottom margin. The same values are written again on each pass of the loop.
                _controller.UIParam.WaveListHeight = height - _potWaveHeight - _waveListBottomHeight;
                _controller.UIParam.WaveListBottomHeight = _waveListBottomHeight;

                if (_analist[0].GetgCurPage() == _controller.ListSectData.Count)
                {
                    if (i == 0)
                    {
                        _analist[i].Location = new Point(_analist[i].Width * i, 0);
                    }
                    else
                    {
                        // Every wave after the first narrow one starts after that wave's tenth
                        // width plus i-1 full widths.
                        _analist[i].Location = new Point(_analist[i].Width / 10 + _analist[i].Width * (i - 1), 0);
                    }
                }
                else
                {
                    _analist[i].Location = new Point(_analist[i].Width * i, 0);
                }
                    

                _analist[i].Repaint();
            }
        }
        private void anaScroll_Scroll(object sender, ScrollEventArgs e)
        {
            int value = anaScroll.Value >= 1 ? anaScroll.Value - 1 : 0;
            // The value is multiplied before dividing so integer division keeps precision. For
            // example, a Width of 800, LargeChange of 150 and Value of 51 give 50 * 800 / 150 =
            // 266 pixels.
            int offset = value * Width / anaScroll.LargeChange;
            //EEPP检测
            if (_analist[0].GetgCurPage() == _controller.ListSectData.Count)
            {
                _analist[0].Location = new Point(0 - offset, _analist[0].Location.Y);
                
                for (int i = 1; i < _gSectCount; i++)
                {
                    // Repeats the position formula from resize, shifted by the scroll offset, and
                    // keeps each wave's Y.
                    _analist[i].Location = new Point(_minWidth/10 + _minWidth * (i -1)- offset, _analist[i].Location.Y);
                }
            }
            else
            {
                for (int i = 0; i < _gSectCount; i++)
                {
                    _analist[i].Location = new Point(_minWidth * i - offset, _analist[i].Location.Y);
                }
            }
            
        }
        public void Repaint()
        {
            for (int i = 0; i < _gSectCount; ++i)
            {
                // Each wave is reset before it is redrawn.
                _analist[i].Reset();
                _analist[i].Repaint();
            }
        }
    }
}
