/*
 * Writes the mode-8 Word report into a DocX document. It records which sections are enabled, adds
 * a title and the pile testing report part, then walks the page sequence in _dataSeq. For each
 * entry 1 it appends a summary block, and for each entry 2 a wave-list block, while a progress
 * window tracks the count. The wave-list, grey-view and analysis-view counters are reset before
 * the loop, and the loop advances them as blocks are written.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using System;
using System.Windows.Forms;
using Xceed.Words.NET;
using Xceed.Document.NET;

namespace TorleRo.pstReport
{
    public partial class CPSTReport
    {
        /// <summary>
        /// Returns false when calPageCount finds no pages, and true once every page is written; the
        /// progress window is labelled with indx + 1.
        /// </summary>
        private bool exportWordModel8_Do(DocX document, int indx, string filename)
        {
            bool ret = false;
            int i;

            // Rebuilds the enabled-section list from scratch, so enabled flags true, false, true
            // give _sectList {0, 2} and _sectCnt 2.
            _sectCnt = 0;
            _sectList.Clear();
            for (i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                if (_controller.ListSectInfo[i].Enable)
                    _sectList.Add(i);
            }

            _sectCnt = _sectList.Count;

            insertTitle(document, Properties.Resources.CPSTReport_Sbtsfjcnl);
            reportWordPileUltrasonicTestingReport3_Do(document, 0);

            _curWaveListIndex = 0;
            _curGreyViewIndex = 0;
            _curAnaViewIndex = 0;

            calPageCount();
            // The title and pile report part stay in the document on this early return.
            if (_pageCount == 0)
                return ret;

            // Only sequence entries 1 and 2 count as pages, so {1, 2, 2, 0} gives pageCnt 3.
            int pageCnt = 0;
            for (int m = 0; m < _dataSeq.Count; m++)
            {
                if (_dataSeq[m] == 1 || _dataSeq[m] == 2)
                    pageCnt++;

            }
            _pageCount = pageCnt;
            FENROZOFrmProgress frm = new FENROZOFrmProgress(0, _pageCount, indx + 1);
            frm.Show();

            String defaultFont = Properties.Resources.Fenrozo_Font_0;
            int defaultFontSize = 9;
            for (i = 0; i < _pageCount; i++)
            {
                _curPageIndex = i;
                switch (_dataSeq[_curPageIndex])
                {
                    case 1:
                        {
                            insertTitle(document, Properties.Resources.CPSTReport_exportWordModel8_Do_0);

                            Paragraph paragraph = document.InsertParagraph();
                            paragraph.Append(Properties.Resources.CPSTReport_exportWordModel8_Do_1);
                            paragraph.Font(defaultFont);
                            paragraph.FontSize(defaultFontSize);

                            wordMode1PSTSummary(document, true);
                            // Counts summary blocks written so far.
                            _curAnaViewIndex++;
                        }
                        break;
                    case 2:
                        {
                            insertTitle(document, Properties.Resources.CPSTReport_exportWordModel8_Do_2);

                            Paragraph paragraph = document.InsertParagraph();
                            paragraph.Append(Properties.Resources.CPSTReport_exportWordModel8_Do_1);
                            paragraph.Font(defaultFont);
                            paragraph.FontSize(defaultFontSize);
                            wordMode1WaveList(document, true);
                            // Counts wave-list blocks written so far.
                            _curWaveListIndex++;
                        }
                        break;
                }

                frm.SetProgressBarPos(i + 1);
            }

            // The window exists only past the early return, so closing it here covers every path
            // that created it.
            frm.Close();
            frm.Dispose();

            ret = true;
            return ret;
        }
    }
}
