/*
 * Builds batch Word reports from a set of pile test data files with the DocX library. Each public
 * mode reorders the file names through filenameSortByPileNo, then reads every file into a list of
 * report nodes, then writes those nodes into a bordered table. Most modes show a progress window
 * while the table is written, save the document, and open it only when saving succeeded. The
 * analysis steps read the shared _controller field for a locked test date, so it must be set
 * before they run. Mode three also reassigns _controller for each file and resets _curPageIndex
 * after the page loop. Failures are shown in a message box, and the method returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorleRo;
using System.Windows.Forms;
using BSE.Windows.Forms;
using Xceed.Words.NET;
using Xceed.Document.NET;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using TorleRo.pstReport;
using TorleRo.Algorithm;
using BorderStyle = Xceed.Document.NET.BorderStyle;

namespace TorleRo.pstReport
{
    public partial class CPSTReport
    {
        #region  模式三， 批量输出桩工程信息检测结果(输出成一个文件)  
        /// <summary>
        /// The default batch report: the pages of every data file, as ExportWordMode1_Do writes the
        /// file open, one after another in one document.
        /// </summary>
        public bool ExportWordMode_Do(string[] dataFileNames, string docFileName)
        {
            // All the per-file work happens in the callback, which gets the shared document and
            // the file's index. The result is whatever exportWordFiles_Do returns.
            return exportWordFiles_Do(dataFileNames, docFileName, (document, i) => exportWordModel_Do(document, i, docFileName));
        }

        /// <summary>
        /// The integrity report: the files sorted by pile number, their summary table, then each
        /// file's pages.
        /// </summary>
        public bool ExportWordMode3_Do(string[] dataFileNames, string docFileName)
        {
            // The sorted array replaces the caller's order. Both the summary rows and the page
            // loop below therefore follow the sorted order.
            dataFileNames = filenameSortByPileNo(dataFileNames);
            List<CPSTWordPileInteger> integerList;
            // The && stops the export if the analysis returns false. Exceptions thrown while
            // loading or averaging are not caught in the analysis step, so they reach the caller
            // of this method.
            return analysisPileInteger_Do(dataFileNames, out integerList) && exportWordPileInteger_Do(dataFileNames, docFileName, integerList);
        }

        /// <summary>
        /// Writes the integrity summary table first, then appends each data file's pages to the
        /// same document. The table has two header rows and then one row per section of every pile.
        /// The columns holding the pile's own values are merged vertically across that pile's
        /// section rows. Cell indexes up to 13 are used, so itemNames of the first entry must have
        /// at least 14 names.
        /// </summary>
        private bool exportWordPileInteger_Do(string[] dataFileNames, string fileName,List<CPSTWordPileInteger> IntegerList)
        {
            // An empty list reports a file error before any document or progress window is
            // created.
            if (IntegerList.Count <=0)
            {
                MessageBox.Show(Properties.Resources.Fenrozo_String_FileError,Properties.Resources.Fenrozo_String_ErrorPrompt,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return false;
            }
            bool bSucc = false;
            // initFactor is called with the stored _dpi before any drawing, matching the other
            // export paths in this class.
            initFactor(_dpi);
            FENROZOFrmProgress frmProgress = new FENROZOFrmProgress(0, IntegerList.Count, 0);
            frmProgress.Show();
            try
            {
                //创建文件
                DocX document = DocX.Create(fileName);
                insertTitle(document, Properties.Resources.CPSTReport_exportWordPileInteger_0);

                // Two header rows plus one row per section. For example, piles with 3 and 2
                // sections give 2 + 3 + 2 = 7 rows.
                int mRow = 2;
                for (int i = 0; i < IntegerList.Count; i++)
                {
                    mRow += IntegerList[i].sectNo.Length;
                }

                // The column count comes from the first entry only. Every node is assumed to share
                // the same item names.
                Table table = document.InsertTable(mRow, IntegerList[0].itemNames.Count);
                Border bdInnerRow = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
                table.SetBorder(TableBorderType.InsideH, bdInnerRow);
                table.SetBorder(TableBorderType.InsideV, bdInnerRow);
                Border bd = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
                table.SetBorder(TableBorderType.Bottom, bd);
                table.SetBorder(TableBorderType.Left, bd);
                table.SetBorder(TableBorderType.Right, bd);
                table.SetBorder(TableBorderType.Top, bd);
                table.SetTableCellMargin(TableCellMarginType.left, 1);
                table.SetTableCellMargin(TableCellMarginType.right, 1);

                string fontFamilyName = Properties.Resources.Fenrozo_Font_0;
                float fontsize = 9f;

                // For each column, every row is centred vertically, the header name is written,
                // and the column width is set from that name.
                for (int j = 0; j < IntegerList[0].itemNames.Count; j++)
                {
                    for (int i = 0; i < mRow; i++)
                    {
                        table.Rows[i].Cells[j].VerticalAlignment = VerticalAlignment.Center;
                    }
                    int iRow = 0;
                    // Columns 5 to 11 are the velocity and amplitude sub-columns. Their names go
                    // in the second header row, because the first row above them is later merged
                    // into group titles. All other names go in row 0, and that row is later merged
                    // with row 1.
                    if (j >= 5 && j <= 11)
                    {
                        iRow = 1;
                    }
                    Paragraph paragraph = table.Rows[iRow].Cells[j].Paragraphs[0];
                    paragraph.Append(IntegerList[0].itemNames[j].Replace("\r",""));
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    // Only the text before the last carriage return counts toward the width. The
                    // header itself shows the full name with the carriage returns removed.
                    int iLast = IntegerList[0].itemNames[j].LastIndexOf('\r');
                    string  itemTemp = IntegerList[0].itemNames[j];
                    if (iLast >= 0)
                    {
                        itemTemp = itemTemp.Remove(iLast);
                    }
                    double colWidth = 1;

                    // In English every column gets a fixed 32.5. Otherwise the width is 12.5 per
                    // character of the trimmed name, so a 4-character name gets 50.
                    if (ConstantVal.MulLan == Properties.Resources.Lan_EN)
                    {
                        colWidth = 32.5;
                    }
                    else
                    {
                        // An empty trimmed name gives a width of 0 here.
                        colWidth = 12.5 * itemTemp.Length;
                    }
                    table.SetColumnWidth(j, colWidth);
                }

                // Data starts below the two header rows. curRow advances once per section, never
                // once per pile.
                int curRow = 2;
                for (int i = 0; i < IntegerList.Count; i++)
                {
                    frmProgress.SetProgressBarPos(i + 1);

                    // The serial number, pile number, length, size, description and type are
                    // written only in the pile's first row. The merge below stretches them over
                    // its other section rows.
                    Paragraph paragraph = table.Rows[curRow].Cells[0].Paragraphs[0];
                    paragraph.Append((i + 1).ToString());
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[curRow].Cells[1].Paragraphs[0];
                    paragraph.Append(IntegerList[i].pileNo);
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[curRow].Cells[2].Paragraphs[0];
                    paragraph.Append(IntegerList[i].pileLen.ToString("F2"));
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[curRow].Cells[3].Paragraphs[0];
                    string pileSize = IntegerList[i].pileD.ToString("F0");
                    // A shape of 0 prints the single size and 1 repeats it. Any other value prints
                    // "D*D2" using pileD2.
                    if (IntegerList[i].PileShape == 0)//圆桩 
                    {
                        pileSize = string.Format("{0:F0}",IntegerList[i].pileD);
                    }
                    else if (IntegerList[i].PileShape == 1)//方桩 
                    {
                        pileSize = string.Format("{0:F0}*{1:F0}", IntegerList[i].pileD, IntegerList[i].pileD);
                    }
                    else//长方桩 
                    {
                        pileSize = string.Format("{0:F0}*{1:F0}", IntegerList[i].pileD, IntegerList[i].pileD2);
                    }
                    paragraph.Append(pileSize);
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    // Columns 12 and 13 hold the judgement text and the type name that the summary
                    // analysis derived from the integrity index.
                    paragraph = table.Rows[curRow].Cells[12].Paragraphs[0];
                    paragraph.Append(IntegerList[i].description);
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[curRow].Cells[13].Paragraphs[0];
                    paragraph.Append(IntegerList[i].type);
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    // One row per section. The velocity values use three decimals and the
                    // amplitude values one, matching the precision of the summary report.
                    for (int j = 0; j < IntegerList[i].sectNo.Length; j++)
                    {
                        paragraph = table.Rows[curRow].Cells[4].Paragraphs[0];
                        paragraph.Append(IntegerList[i].sectNo[j]);
                        paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                        paragraph = table.Rows[curRow].Cells[5].Paragraphs[0];
                        paragraph.Append(IntegerList[i].vAvg[j].ToString("F3"));
                        paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                        paragraph = table.Rows[curRow].Cells[6].Paragraphs[0];
                        paragraph.Append(IntegerList[i].vCritical[j].ToString("F3"));
                        paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                        paragraph = table.Rows[curRow].Cells[7].Paragraphs[0];
                        paragraph.Append(IntegerList[i].vStDev[j].ToString("F3"));
                        paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                        paragraph = table.Rows[curRow].Cells[8].Paragraphs[0];
                        paragraph.Append(IntegerList[i].vCV[j].ToString("F3"));
                        paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                        paragraph = table.Rows[curRow].Cells[9].Paragraphs[0];
                        paragraph.Append(IntegerList[i].aAvg[j].ToString("F1"));
                        paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                        paragraph = table.Rows[curRow].Cells[10].Paragraphs[0];
                        paragraph.Append(IntegerList[i].aCritical[j].ToString("F1"));
                        paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                        paragraph = table.Rows[curRow].Cells[11].Paragraphs[0];
                        paragraph.Append(IntegerList[i].aStDev[j].ToString("F1"));
                        paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                        curRow++;
                    }
                }
                // curRow now points at the last data row. The backward merge walk below starts
                // there.
                curRow--;

                
                //合并每根桩的非评价数据列
                for (int i = IntegerList.Count - 1; i >= 0; i--)
                {
                    // The walk runs from the last pile upward and finds each pile's first row from
                    // its section count. With piles of 3 and 2 sections and a last row of 6, the
                    // second pile spans rows 5 to 6 and the first spans rows 2 to 4.
                    int beginRow = curRow - IntegerList[i].sectNo.Length + 1;
                    // A pile with a single section occupies one row, so there is nothing to merge.
                    if (beginRow < curRow)
                    {
                        table.MergeCellsInColumn(0, beginRow, curRow);
                        table.MergeCellsInColumn(1, beginRow, curRow);
                        table.MergeCellsInColumn(2, beginRow, curRow);
                        table.MergeCellsInColumn(3, beginRow, curRow);
                        table.MergeCellsInColumn(12, beginRow, curRow);
                        table.MergeCellsInColumn(13, beginRow, curRow);
                    }
                    // This steps to the last row of the previous pile.
                    curRow = beginRow - 1;
                }

                //合并非评定因素
                table.MergeCellsInColumn(0, 0, 1);
                // Columns 0 to 4, 12 and 13 have no sub-columns, so their header cells span both
                // header rows. Each merge is made on the column that already holds its name in row
                // 0.
                table.MergeCellsInColumn(1, 0, 1);
                table.MergeCellsInColumn(2, 0, 1);
                table.MergeCellsInColumn(3, 0, 1);
                table.MergeCellsInColumn(4, 0, 1);
                table.MergeCellsInColumn(12, 0, 1);
                table.MergeCellsInColumn(13, 0, 1);

                //加速度有三列，合并第一行
                table.Rows[0].MergeCells(9, 11);
                // Row 0 cells 9 to 11 have just been merged. The amplitude group title goes into
                // the merged cell above the three amplitude sub-columns.
                Paragraph pa = table.Rows[0].Cells[9].Paragraphs[0];
                pa.Append(Properties.Resources.CPSTReport_MeasureA);
                pa.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;
                //速度有四列合并第一行
                table.Rows[0].MergeCells(5, 8);
                pa = table.Rows[0].Cells[5].Paragraphs[0];
                pa.Append(Properties.Resources.CPSTReport_MeasureV);
                pa.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                //////////////////////////////////////////////////////////////////////////
                //表格之后分页
                table.InsertPageBreakAfterSelf();

                //设置页眉页脚
                insertHeaderFooter(document);


                ////////////////////////////桩检测信息////////////////////////////////////
                for (int i = 0; i < dataFileNames.Count(); i++)
                {
                    // _controller is replaced for each file, and exportWordModel_Do works from it.
                    // After the loop it is left holding the last file.
                    _controller = new CPSTController(dataFileNames[i]);
                    
                    // A file whose data did not load is reported and skipped. Its index is still
                    // passed on by the loop, so the following files keep their own indexes.
                    if (_controller == null || _controller.PstData == null)
                    {
                        MessageBox.Show(dataFileNames[i] + Properties.Resources.Fenrozo_String_FileError, Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Pages are appended to the same document after the summary table and the
                        // page break. The output file name is passed along with the index.
                        exportWordModel_Do(document, i, fileName);
                    }
                }
                //////////////////////////////////////////////////////////////////////////
                _curPageIndex = 0;
                // The trailing empty paragraph, set to font size 1, gives the last table or page a
                // minimal paragraph to end on. The same step is used in the traffic summary.
                document.InsertParagraph("").FontSize(1);
                // Save writes to the path given to DocX.Create. Any exception from building or
                // saving skips to the catch block, and the report is not opened.
                document.Save();
                bSucc = true;
            }
            catch (Exception ex)
            {
                // The progress window is closed in finally, whether the document was saved or not.
                bSucc = false;
                MessageBox.Show(ex.Message,Properties.Resources.Fenrozo_String_ErrorPrompt,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            finally
            {
                frmProgress.Close();
            }

            if (bSucc)
            {
                // The report is opened only after a successful save.
                openReport(fileName);
            }

            return bSucc;
        }
        #endregion

        /// <summary>
        /// Builds a section label from its zero-based source and destination indexes. Symbol 0, or
        /// any unknown symbol, gives 1-based numbers, so indexes 0 and 2 give "1-3". Symbol 1 maps
        /// the indexes to capital letters ("A-C"), and symbol 2 maps them to small letters ("a-c").
        /// An index outside SectData's range fails on the list access.
        /// </summary>
        public string GetSectName(CPSTData PstData, int sectNo, int pileSymbol)
        {
            int sourNo = PstData.PstFileData.SectData[sectNo].SectInfo.SourNO;
            int destNo = PstData.PstFileData.SectData[sectNo].SectInfo.DestNO;
            string sectName = "";
            switch (pileSymbol)
            {
                case 0:
                    sectName = string.Format("{0}-{1}", sourNo + 1, destNo + 1);
                    break;
                case 1:
                    // Adding the index to a char gives an int. The cast turns it back into a
                    // letter, so index 25 becomes 'Z'.
                    sectName = string.Format("{0}-{1}", (char)(sourNo + 'A'), (char)(destNo + 'A'));
                    break;
                case 2:
                    sectName = string.Format("{0}-{1}", (char)(sourNo + 'a'), (char)(destNo + 'a'));
                    break;
                default:
                    sectName = string.Format("{0}-{1}", sourNo + 1, destNo + 1);
                    break;
            }
            return sectName;
        }

        #region 模式四、批量输出桩工程信息及测试结果（输出成一个文件）
        /// <summary>
        /// Sorts the files, builds one summary node per file, and writes the summary table. It
        /// stops at the first step that returns false. Exceptions from loading are not caught here.
        /// </summary>
        public bool ExportWordMode4_Do(string[] dataFileNames, string infoFileName)
        {
            dataFileNames = filenameSortByPileNo(dataFileNames);
            List<CPSTWordTrafficSummary> paramList;
            // This analysis reads _controller, so a controller must already be set when the mode
            // is started.
            if (!analysisTrafficSummary_Do(dataFileNames, out paramList))
            {
                return false;
            }
            if (!exportWordTrafficSummary_Do(infoFileName, paramList))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads each file into one summary node with the pile's job values, mean velocity, mean
        /// amplitude, dates and integrity text. Nodes are added in the order of fileNames, and
        /// callers rely on that order to pair them by index. It always returns true. Load errors
        /// and empty sections throw and reach the caller.
        /// </summary>
        private bool analysisTrafficSummary_Do(string[] fileNames, out List<CPSTWordTrafficSummary> paramList)
        {
            paramList = new List<CPSTWordTrafficSummary>();
            for (int fileIndex = 0; fileIndex < fileNames.Length; fileIndex++)
            {
                CPSTData tempPstData = new CPSTData(fileNames[fileIndex]);
                CPSTWordTrafficSummary node = new CPSTWordTrafficSummary();

                CPstPrjCfg prjCfg = tempPstData.PstFileData.PstCfg.PrjCfg;
                node.prjName = prjCfg.JobInfo.PrjName;
                node.pileNo = prjCfg.JobInfo.PileNO;
                node.pileLen = prjCfg.JobInfo.PileLen;
                node.PileShape = prjCfg.JobInfo.PileShape;
                node.pileD = prjCfg.JobInfo.PileD;
                node.pileD2 = prjCfg.JobInfo.PileD2;
                node.vAvg = 0;
                node.aAvg = 0;
                // These per-section arrays only hold the section means before they are summed into
                // the node.
                float[] vAvgNode = new float[tempPstData.PstFileData.SectData.Count];
                float[] aAvgNode = new float[tempPstData.PstFileData.SectData.Count];
                for (int i = 0; i < tempPstData.PstFileData.SectData.Count; i++)
                {
                    List<float> vList = null;
                    List<float> dbList = null;

                    vList = tempPstData.GetVData(i);
                    dbList = tempPstData.GetADbData(i);

                    // Average throws on an empty list, so a section without samples stops the
                    // whole analysis.
                    vAvgNode[i] = vList.Average();
                    aAvgNode[i] = dbList.Average();
                    node.vAvg += vAvgNode[i];
                    node.aAvg += aAvgNode[i];
                }
                // The pile value is the plain mean of the section means, not weighted by sample
                // count. For example, section means of 4.0 and 3.6 give 3.8. A file with no
                // sections divides 0 by 0 here.
                node.vAvg /= tempPstData.PstFileData.SectData.Count;
                node.aAvg /= tempPstData.PstFileData.SectData.Count;

                // The lock belongs to the current controller, not to the file. When it is set,
                // every file gets the same locked test date.
                if (_controller.LockedParam.TestDate.islock)
                {
                    node.testDate = (DateTime)_controller.LockedParam.TestDate.Item;
                }
                else
                {
                    node.testDate = prjCfg.JobInfo.TestTime;
                }

                DateTime minTime = DateTime.ParseExact("1970-12-31", ConstantVal.TimeShort, CultureInfo.CurrentCulture);
                if (_controller.LockedParam.TestDate.islock)
                {
                    // With a locked test date, the building date is set one calendar month before
                    // it. Otherwise the date stored in the file is used.
                    node.buildingDate = ((DateTime)_controller.LockedParam.TestDate.Item).AddMonths(-1);
                }
                else
                {
                    node.buildingDate = prjCfg.JobInfo.BuildingDate;
                }
                // The integrity index is clamped in place on the loaded data to the range 0 to
                // ht.Count - 1. A value of 7 with four names becomes 3, and a negative value
                // becomes 0.
                IntegrityNameList nameList = new IntegrityNameList();
                tempPstData.PstFileData.PstCfg.PrjCfg.JobInfo.Integrity =
                        Math.Max(tempPstData.PstFileData.PstCfg.PrjCfg.JobInfo.Integrity, 0);
                tempPstData.PstFileData.PstCfg.PrjCfg.JobInfo.Integrity =
                    Math.Min(tempPstData.PstFileData.PstCfg.PrjCfg.JobInfo.Integrity, nameList.ht.Count - 1);
                // Index 0 and index 1 each get their own judgement text. Every higher index shares
                // the third text.
                if (tempPstData.PstFileData.PstCfg.PrjCfg.JobInfo.Integrity == 0)
                {
                    node.description = Properties.Resources.Fenrozo_String_Integrity;
                }
                else if (tempPstData.PstFileData.PstCfg.PrjCfg.JobInfo.Integrity == 1)
                {
                    node.description = Properties.Resources.Fenrozo_String_AlmostIntegrity;
                }
                else
                {
                    node.description = Properties.Resources.Fenrozo_String_Imperfect;
                }
                // The type text is the name-list entry keyed by the clamped index, so the lookup
                // key is always in range.
                node.type = nameList.ht[tempPstData.PstFileData.PstCfg.PrjCfg.JobInfo.Integrity].ToString();
                paramList.Add(node);
            }

            return true;
        }

        /// <summary>
        /// One entry per file: the pile's own values and integrity as the results summary gives
        /// them, and per section its name, the mean, critical value, standard deviation and
        /// coefficient of variation (a fraction) of the velocity, and the mean, critical value and
        /// standard deviation of the amplitude. Returns true; loading or averaging faults go to the
        /// caller.
        /// </summary>
        private bool analysisPileInteger_Do(string[] fileNames, out List<CPSTWordPileInteger> integerList)
        {
            integerList = new List<CPSTWordPileInteger>();
            List<CPSTWordTrafficSummary> summaryList;
            // The summary nodes are built from the same array, so summaryList[fileIndex] belongs
            // to the same file. Each file is therefore loaded twice.
            analysisTrafficSummary_Do(fileNames, out summaryList);
            for (int fileIndex = 0; fileIndex < fileNames.Length; fileIndex++)
            {
                CPSTData tempPstData = new CPSTData(fileNames[fileIndex]);
                // The pile values and the integrity texts are taken from the summary node and are
                // not re-read from the file.
                CPSTWordTrafficSummary summary = summaryList[fileIndex];
                int sectCnt = tempPstData.PstFileData.SectData.Count;
                CPSTWordPileInteger node = new CPSTWordPileInteger
                {
                    pileNo = summary.pileNo,
                    pileLen = summary.pileLen,
                    PileShape = summary.PileShape,
                    pileD = summary.pileD,
                    pileD2 = summary.pileD2,
                    description = summary.description,
                    type = summary.type,
                    sectNo = new string[sectCnt],
                    vAvg = new float[sectCnt],
                    vCritical = new float[sectCnt],
                    vStDev = new float[sectCnt],
                    vCV = new float[sectCnt],
                    aAvg = new float[sectCnt],
                    aCritical = new float[sectCnt],
                    aStDev = new float[sectCnt]
                };
                for (int i = 0; i < sectCnt; i++)
                {
                    List<float> vList = tempPstData.GetVData(i);
                    List<float> dbList = tempPstData.GetADbData(i);
                    CPstStandardJudge judge = tempPstData.PstFileData.SectData[i].StandardJudge;
                    // Sections are always named with the numeric style here, for example "1-2".
                    node.sectNo[i] = GetSectName(tempPstData, i, 0);
                    node.vAvg[i] = vList.Average();
                    node.vCritical[i] = judge.VC;
                    node.vStDev[i] = CPSTAlgorithm.StDev(vList);
                    // The division by 100 turns the result of CoefficentOfVariation into a
                    // fraction, so 4.5 becomes 0.045. The table prints it with three decimals.
                    node.vCV[i] = CPSTAlgorithm.CoefficentOfVariation(vList, 3) / 100f;
                    node.aAvg[i] = dbList.Average();
                    node.aCritical[i] = judge.AC;
                    node.aStDev[i] = CPSTAlgorithm.StDev(dbList);
                }
                integerList.Add(node);
            }
            return true;
        }

        /// <summary>
        /// Writes the results summary as a title, a project-name line, and a table with one header
        /// row plus one row per pile, followed by a tester and verifier line. The cell indexes go
        /// up to 9, so itemNames must have at least 10 names. An empty list shows a file error and
        /// returns false without creating the file.
        /// </summary>
        private bool exportWordTrafficSummary_Do(string fileName, List<CPSTWordTrafficSummary> paramList)
        {
            if (paramList.Count <= 0)
            {
                MessageBox.Show(Properties.Resources.Fenrozo_String_FileError,Properties.Resources.Fenrozo_String_ErrorPrompt,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return false;
            }
            bool bSucc = false;
            initFactor(_dpi);
            FENROZOFrmProgress frmProgress = new FENROZOFrmProgress(0, paramList.Count, 0);
            frmProgress.Show();

            try
            {
                //创建文件
                DocX document = DocX.Create(fileName);
                // The project name is taken from the first node only. Every file is assumed to
                // come from the same project.
                insertTitle(document, Properties.Resources.CPSTReport_TrafficSummary_0);
                ////////////////////////////检测概要信息//////////////////////////////////////
                string fontFamilyName = Properties.Resources.Fenrozo_Font_0;
                float fontsize = 9f;
                Paragraph p = document.InsertParagraph();
                p.Append(Properties.Resources.CPSTReport_TrafficSummary_1 + paramList[0].prjName);
                p.Font(fontFamilyName).FontSize(fontsize);
                p.SetLineSpacing(LineSpacingTypeAuto.AutoBefore);

                // One header row plus one row per pile. Five piles give a 6-row table.
                int mRow = 1 + paramList.Count;
                int nCol = paramList[0].itemNames.Count;
                Table table = document.InsertTable(mRow, nCol);
                Border bdInnerRow = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
                table.SetBorder(TableBorderType.InsideH, bdInnerRow);
                table.SetBorder(TableBorderType.InsideV, bdInnerRow);
                Border bd = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
                table.SetBorder(TableBorderType.Bottom, bd);
                table.SetBorder(TableBorderType.Left, bd);
                table.SetBorder(TableBorderType.Right, bd);
                table.SetBorder(TableBorderType.Top, bd);
                table.SetTableCellMargin(TableCellMarginType.left, 1);
                table.SetTableCellMargin(TableCellMarginType.right, 1);
                ////////////////////////////////////////////////
                int iRow = 0;
                // Only the data rows get a fixed height. The header row is left to fit its text.
                for (int i = 1; i < mRow; i++)
                {
                    table.Rows[i].Height = 25;
                }
                // Each header cell receives its item name with carriage returns removed. Unlike
                // mode three, column widths are not set here.
                for (int j = 0; j < paramList[0].itemNames.Count; j++)
                {
                    for (int i = 0; i < mRow; i++)
                    {
                        table.Rows[i].Cells[j].VerticalAlignment = VerticalAlignment.Center;
                    }
                    
                    // iRow stays 0 throughout this loop, so all names go into the single header
                    // row.
                    Paragraph paragraph = table.Rows[iRow].Cells[j].Paragraphs[0];
                    paragraph.Append(paramList[0].itemNames[j].Replace("\r",""));
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;
                }
                ////////////////////////////////////////////
                iRow = 1;
                // The progress bar moves once per pile, ending at paramList.Count, the maximum
                // given to the progress window.
                for (int i = 0; i < paramList.Count; i++)
                {
                    frmProgress.SetProgressBarPos(i + 1);

                    Paragraph paragraph = table.Rows[iRow].Cells[0].Paragraphs[0];
                    paragraph.Append((i + 1).ToString());
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[1].Paragraphs[0];
                    paragraph.Append(paramList[i].pileNo);
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[2].Paragraphs[0];
                    // Both dates are printed in the ConstantVal.TimeShort pattern, the same
                    // pattern the analysis uses to parse its minimum date.
                    paragraph.Append(paramList[i].buildingDate.ToString(ConstantVal.TimeShort));
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[3].Paragraphs[0];
                    paragraph.Append(paramList[i].testDate.ToString(ConstantVal.TimeShort));//把datetime转化为标准格式
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[4].Paragraphs[0];
                    string temp = paramList[i].pileD.ToString("F0");
                    // As in the table of mode three, shape 0 prints the one size, shape 1 repeats
                    // it, and any other shape prints "D*D2".
                    if (paramList[i].PileShape == 1)
                    {
                        temp = string.Format("{0:F0}*{0:F0}", paramList[i].pileD);
                    }
                    else if (paramList[i].PileShape != 0)
                    {
                        temp = string.Format("{0:F0}*{1:F0}", paramList[i].pileD, paramList[i].pileD2);

                    }
                    paragraph.Append(temp);
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[5].Paragraphs[0];
                    paragraph.Append(paramList[i].pileLen.ToString("F2"));
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[6].Paragraphs[0];
                    // The mean velocity uses three decimals and the mean amplitude one, as in the
                    // integrity table.
                    paragraph.Append(paramList[i].vAvg.ToString("F3"));
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[7].Paragraphs[0];
                    paragraph.Append(paramList[i].aAvg.ToString("F1"));
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[8].Paragraphs[0];
                    paragraph.Append(paramList[i].description);
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    paragraph = table.Rows[iRow].Cells[9].Paragraphs[0];
                    paragraph.Append(paramList[i].type);
                    paragraph.Font(fontFamilyName).FontSize(fontsize).Alignment = Alignment.center;

                    iRow++;
                }
                //////////////////////////////////////////////////////////////////////////
                Paragraph signParagraph = document.InsertParagraph();
                // The tester and verifier line follows the table, aligned right with automatic
                // spacing before it.
                signParagraph.Append(Properties.Resources.CPSTReport_TesterVerifier);
                signParagraph.Font(fontFamilyName).FontSize(fontsize);
                signParagraph.Alignment = Alignment.right;
                signParagraph.SetLineSpacing(LineSpacingTypeAuto.AutoBefore);

                // The size-1 empty paragraph ends the document after the signature line.
                document.InsertParagraph("").FontSize(1);
                //保存 
                document.Save();
                bSucc = true;
            }
            catch (Exception ex)
            {
                bSucc = false;
                MessageBox.Show(ex.Message,Properties.Resources.Fenrozo_String_ErrorPrompt,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            finally
            {
                frmProgress.Close();
            }
            if (bSucc)
            {
                openReport(fileName);
            }

            return bSucc;
        }
        #endregion

        /// <summary>
        /// Sorts the files, gathers the design and construction values per file, and hands them to
        /// exportWordDesignAndBuildInfo_Do. It returns false as soon as either step does.
        /// </summary>
        public bool ExportWordMode5_Do(string[] dataFileNames, string infoFileName)
        {
            dataFileNames = filenameSortByPileNo(dataFileNames);
            List<CPSTWordDesignAndBuildInfo> infoList;
            // This analysis also reads the locked test date from _controller, so a controller must
            // be set first.
            if (!analysisDesignAndBuildInfo_Do(dataFileNames, out infoList))
            {
                return false;
            }
            if (!exportWordDesignAndBuildInfo_Do(infoFileName, infoList))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one design and construction node per file, in the order of fileNames. It always
        /// returns true, and load errors throw to the caller.
        /// </summary>
        private bool analysisDesignAndBuildInfo_Do(string[] fileNames, out List<CPSTWordDesignAndBuildInfo> infoList)
        {
            infoList = new List<CPSTWordDesignAndBuildInfo>();
            for (int fileIndex = 0; fileIndex < fileNames.Length; fileIndex++)
            {
                CPSTData tempPstData = new CPSTData(fileNames[fileIndex]);
                CPSTWordDesignAndBuildInfo node = new CPSTWordDesignAndBuildInfo();
                CPstPrjCfg prjCfg = tempPstData.PstFileData.PstCfg.PrjCfg;
                node.pileNo = prjCfg.JobInfo.PileNO;
                node.PileShape = prjCfg.JobInfo.PileShape;
                node.pileD = prjCfg.JobInfo.PileD;
                node.pileD2 = prjCfg.JobInfo.PileD2;
                node.pileLen = prjCfg.JobInfo.PileLen;
                node.topElevation = prjCfg.JobInfo.TopElevation;
                // This first building date is overwritten below in both branches. The value that
                // counts is the one set after the lock check.
                node.buildingDate = prjCfg.JobInfo.BuildingDate;
                if (_controller.LockedParam.TestDate.islock)
                {
                    node.testDate = (DateTime)_controller.LockedParam.TestDate.Item;
                }
                else
                {
                    node.testDate = prjCfg.JobInfo.TestTime;
                }
                // The bearing capacity is always 0 in these nodes.
                node.bearingCapacity = 0;
                DateTime minTime = DateTime.ParseExact("1970-12-31", ConstantVal.TimeShort, CultureInfo.CurrentCulture);
                if (_controller.LockedParam.TestDate.islock)
                {
                    // As in the traffic summary, a locked test date moves the building date to one
                    // month before it for every file.
                    node.buildingDate = ((DateTime)_controller.LockedParam.TestDate.Item).AddMonths(-1);
                }
                else
                {
                    node.buildingDate = prjCfg.JobInfo.BuildingDate;
                }
                ConcreteNameList nameList = new ConcreteNameList();
                // The design strength is clamped in place on the loaded data to the name list's
                // index range, so the lookup below cannot miss. A value above the last index
                // becomes the last index.
                prjCfg.JobInfo.DesignStrength = Math.Max(0, prjCfg.JobInfo.DesignStrength);
                prjCfg.JobInfo.DesignStrength = Math.Min(prjCfg.JobInfo.DesignStrength, nameList.ht.Count-1);
                // The strength grade text is the name-list entry keyed by the clamped design
                // strength.
                node.tense = nameList.ht[prjCfg.JobInfo.DesignStrength].ToString();
                infoList.Add(node);
            }
            return true;
        }
    }
}
