/*
 * Builds Word reports with the Xceed DocX library along two paths. One writes a single table of
 * pile design and build data, with a header row taken from the first entry's item names and one
 * row per entry. The other loops over data files, loads each into a fresh `_controller`, and
 * appends that file's ultrasonic test pages to one shared document. Both paths show a progress
 * form, save the document, report exceptions in a message box and open the saved file only on
 * success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xceed.Document.NET;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Resources;
using Xceed.Words.NET;

namespace TorleRo.pstReport
{
    partial class CPSTReport
    {
        /// <summary>
        /// Column count comes from the first entry's itemNames, but each data row writes cells 0
        /// through 8. So that list needs at least nine names, or the cell indexing throws and the
        /// catch reports the error.
        /// </summary>
        private bool exportWordDesignAndBuildInfo_Do(string fileName, List<CPSTWordDesignAndBuildInfo> infoList)
        {
            // An empty list is rejected before any document is created or progress form shown, and
            // the method returns false.
            if (infoList.Count <= 0)
            {
                MessageBox.Show(Properties.Resources.Fenrozo_String_FileError, Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            bool result = false;
            initFactor(_dpi);
            FENROZOFrmProgress frmProgress = new FENROZOFrmProgress(0, infoList.Count, 0);
            frmProgress.Show();
            try
            {
                DocX document = DocX.Create(fileName);
                insertTitle(document, Properties.Resources.CPSTReport_ReportTitle_0);
                string fontType = Properties.Resources.Fenrozo_Font_0;
                int fontSize = 9;

                // One header row plus one row per entry, so three entries give a four-row table.
                int row = (1 + infoList.Count);
                int col = (infoList[0].itemNames.Count());
                Xceed.Document.NET.Table tbl = document.InsertTable(row, col);
                // Inner grid lines and outer edges get the same single black line of size two,
                // each from its own Border instance.
                Xceed.Document.NET.Border bTable = new Xceed.Document.NET.Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
                tbl.SetBorder(TableBorderType.InsideH, bTable);
                tbl.SetBorder(TableBorderType.InsideV, bTable);
                bTable = new Xceed.Document.NET.Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
                tbl.SetBorder(TableBorderType.Top, bTable);
                tbl.SetBorder(TableBorderType.Bottom, bTable);
                tbl.SetBorder(TableBorderType.Left, bTable);
                tbl.SetBorder(TableBorderType.Right, bTable);

                tbl.SetTableCellMargin(TableCellMarginType.left, 1);
                tbl.SetTableCellMargin(TableCellMarginType.right, 1);

                // The loop starts at 1, so the header row keeps its default height while data rows
                // are set to 25.
                for (int i = 1; i < row; i++)
                {
                    tbl.Rows[i].Height = 25;
                }

                // Vertical centering is applied to every row of each column, including the header,
                // before the header text is written.
                for (int j = 0; j < infoList[0].itemNames.Count; j++)
                {
                    for (int n = 0; n < row; n++)
                    {
                        tbl.Rows[n].Cells[j].VerticalAlignment = Xceed.Document.NET.VerticalAlignment.Center;
                    }
                    Paragraph paragraph = tbl.Rows[0].Cells[j].Paragraphs[0];
                    // Removes carriage returns but keeps any line feeds in the name.
                    paragraph.Append(infoList[0].itemNames[j].Replace("\r", ""));
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;
                }
                // Row 0 holds the header, so the table row always runs one ahead of the list index
                // i.
                int tlbRow = 1;
                for (int i = 0; i < infoList.Count; i++)
                {
                    frmProgress.SetProgressBarPos(i + 1);
                    Paragraph paragraph = tbl.Rows[tlbRow].Cells[0].Paragraphs[0];
                    // The first column is a 1-based serial number, not a value from the data.
                    paragraph.Append((i + 1).ToString());
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;

                    paragraph = tbl.Rows[tlbRow].Cells[1].Paragraphs[0];
                    paragraph.Append(infoList[i].pileNo);
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;
                    paragraph = tbl.Rows[tlbRow].Cells[2].Paragraphs[0];
                    string str = infoList[i].pileD.ToString("F0");
                    // Shape 1 repeats pileD on both sides: pileD 800 gives "800*800". Any other
                    // shape pairs pileD with pileD2: 1000 and 600 give "1000*600". F0 rounds both
                    // to whole numbers.
                    if (infoList[i].PileShape == 1){
                        str = string.Format("{0:F0}*{0:F0}",infoList[i].pileD);
                    }
                    else{
                        str = string.Format("{0:F0}*{1:F0}", infoList[i].pileD,infoList[i].pileD2);
                    } 
                    paragraph.Append(str);
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;
                    paragraph = tbl.Rows[tlbRow].Cells[3].Paragraphs[0];
                    // Length and top elevation are written with two decimals, while bearing
                    // capacity below is rounded to a whole number.
                    paragraph.Append(infoList[i].pileLen.ToString("F2"));
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;
                    paragraph = tbl.Rows[tlbRow].Cells[4].Paragraphs[0];
                    paragraph.Append(infoList[i].topElevation.ToString("F2"));
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;
                    paragraph = tbl.Rows[tlbRow].Cells[5].Paragraphs[0];
                    paragraph.Append(infoList[i].tense);
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;

                    paragraph = tbl.Rows[tlbRow].Cells[6].Paragraphs[0];
                    paragraph.Append(infoList[i].bearingCapacity.ToString("F0"));
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;

                    paragraph = tbl.Rows[tlbRow].Cells[7].Paragraphs[0];
                    // Both dates use the same ConstantVal.TimeShort format string.
                    paragraph.Append(infoList[i].buildingDate.ToString(ConstantVal.TimeShort));
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;
                    paragraph = tbl.Rows[tlbRow].Cells[8].Paragraphs[0];
                    paragraph.Append(infoList[i].testDate.ToString(ConstantVal.TimeShort));
                    paragraph.Font(fontType);
                    paragraph.FontSize(fontSize);
                    paragraph.Alignment = Xceed.Document.NET.Alignment.center;
                    tlbRow++;
                }

                // Appends a one-point empty paragraph after the table before saving.
                document.InsertParagraph("").FontSize(1);
                document.Save();
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                MessageBox.Show(ex.Message, Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The progress form closes whether or not saving succeeded, and the report is
                // opened only afterwards, on success.
                frmProgress.Close();
            }
            if (result)
            {
                openReport(fileName);
            }
            return result;
        }

        /// <summary>
        /// Header and footer are inserted once for the whole document. A file that fails to load is
        /// reported and skipped while the loop goes on. The result is still true if every file was
        /// skipped, as long as the save succeeds. An exception from any file aborts the whole
        /// export, and nothing is saved.
        /// </summary>
        public bool ExportWordMode6_Do(string[] dataFileNames, string fileName)
        {
            bool result = false;
            initFactor(_dpi);
            try
            {
                DocX document = DocX.Create(fileName);

                insertHeaderFooter(document);

                for (int indx = 0; indx < dataFileNames.Count(); indx++)
                {
                    // 初始化数据文件
                    _controller = new CPSTController(dataFileNames[indx]);

                    // 判断数据加载是否成功
                    if (_controller?.PstData == null)
                    {
                        MessageBox.Show(dataFileNames[indx] + Properties.Resources.Fenrozo_String_FileError, Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                    // The index is passed on so the worker's progress form receives indx + 1. The
                    // worker's own return value is ignored here.
                    exportWordModel6_Do(document, indx, fileName);
                }
                // The worker only ever increments `_curPageIndex`, so page numbering runs across
                // all files and is reset only after the last one.
                _curPageIndex = 0;

                document.InsertParagraph("").FontSize(1);
                document.Save();
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                MessageBox.Show(ex.Message, Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (result)
            {
                openReport(fileName);
            }
            return result;
        }


        // 导出word的样式6
        private bool exportWordModel6_Do(DocX document, int indx, string filename)
        {
            // Resets the per-file page count, data sequence, enabled-section list and view index.
            // This shared state belongs to the `_controller` loaded just before the call.
            bool result = false;

            _pageCount = 0;
            _dataSeq.Clear();

            _sectCnt = 0;
            _sectList.Clear();

            _curAnaViewIndex = 0;

            //筛选出启用了的桩节作为有效桩节
            for (int m = 0; m < _controller.ListSectInfo.Count; m++)
            {
                // `_sectList` stores indices into ListSectInfo rather than the section objects.
                // For example, if sections 0 and 2 are enabled, it becomes [0, 2] and `_sectCnt`
                // becomes 2.
                if (_controller.ListSectInfo[m].Enable)
                {
                    _sectList.Add(m);
                }
            }
            _sectCnt = _sectList.Count;
            // These fixed layout values for this report style are set before the page count is
            // computed and before any page is drawn.
            LayoutArgs.WavePerPageIndex = 2;
            LayoutArgs.dataSummary.ALineWidth = 1;
            LayoutArgs.dataSummary.VLineWidth = 1;
            LayoutArgs.dataSummary.PSDLineWidth = 1;
            LayoutArgs.dataSummary.FLineWidth = 1;
            LayoutArgs.WaveViewTypeIndex = 0;
            

            //大概分析下有多少页才能把波形图绘制完毕
            for (int j = 0; j < getWavePageCnt(); j++)
            {
                // Each page adds one entry of 1 to `_dataSeq`, so its length matches `_pageCount`.
                _pageCount++;
                _dataSeq.Add(1);
            }

            // With no pages, the method returns false before any progress form is shown.
            if (_pageCount == 0)
            {
                return result;
            }

            FENROZOFrmProgress frmProgress = new FENROZOFrmProgress(0, _pageCount, indx + 1);
            frmProgress.Show();

            try
            {
                // Each page gets a title followed by the test report body. `_curAnaViewIndex` then
                // counts pages drawn for this file, starting from zero.
                for (int i = 0; i < _pageCount; i++)
                {
                    _curPageIndex++;

                    // 插入标题
                    insertTitle(document, Properties.Resources.CPSTReport_ReportTitle_1);

                    reportWordPileUltrasonicTestingReport_Do(document);

                    _curAnaViewIndex++;
                    frmProgress.SetProgressBarPos(i + 1);
                }
            }
            finally
            {
                // The form is closed even when drawing throws. The exception then reaches the
                // caller's catch and ends the whole export.
                frmProgress.Close();
            }

            result = true;
            return result;
        }
    }
}
