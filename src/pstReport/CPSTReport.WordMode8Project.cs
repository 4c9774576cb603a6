/*
 * Builds the mode-8 pile integrity Word report from the Template00.docx template. The steps are:
 * insert a result table at the {TestResultTable} placeholder, render each data file's time-domain
 * curve pages, optionally add per-wave pages, add the parameter table, fill text placeholders,
 * save, and open the file. The helper methods share instance state rather than parameters.
 * _controller must be set to a file's CPSTController, and calPageCount and the _dataSeq filter
 * must run, before the per-file export is called. _curPageIndex is reset to -1 around every file
 * so each file's first page is index 0, and _pageCount is read back by the caller after each
 * export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xceed.Words.NET;
using System.Windows.Forms;
using TorleRo.Properties;
using Xceed.Document.NET;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;

namespace TorleRo.pstReport
{
    /// <summary>
    /// PST格式报表Word模式8类
    /// </summary>
    public partial class CPSTReport
    {
        #region 模式8
        /// <summary>
        /// 导出Word，桩身完整性报表模式8
        /// </summary>
        /// <param name="jobInfo">工程信息常规选项卡信息</param>
        /// <param name="dataFileNames">数据文件集合</param>
        /// <param name="docFileName">Word名称</param>
        /// <returns>成功true否则false</returns>
        public bool ExportWordMode8_Do(CPstJobInfo jobInfo, string[] dataFileNames, string docFileName)
        {
            bool bRet = false;
            FENROZOFrmProgress progressbar = null;

            // The factors are initialised before the try block and again after the template loads;
            // both calls use the current _dpi.
            initFactor(_dpi);
            try
            {
                //载入模型
                string filename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Report\Template00.docx");
                // The template is opened from the Report folder beside the executable. A missing
                // file throws inside the try block, so the catch reports it and the method returns
                // false.
                using (DocX document = DocX.Load(filename))
                {
                    // The progress range is two steps per data file plus two. With 3 files the
                    // maximum is 8: the table sets 1, the curve loop sets 2, 3, 4 and the
                    // wave-list loop sets 5, 6, 7.
                    progressbar = new FENROZOFrmProgress(0, dataFileNames.Count() * 2 + 2, 0);
                    progressbar.Show();

                    _curPageIndex = -1;//打印当前页
                    //根据当前DPI初始化因子
                    initFactor(_dpi);
                    //设置页边距
                    setPageMargin(document);
                    //模板：查找表格关键字
                    List<int> findResults = document.FindAll("{TestResultTable}");//查找                    
                    //导出桩身完整性结果表
                    exportWordPileInteger8_Do(document, findResults[0], dataFileNames);

                    progressbar.SetProgressBarPos(1);
                    int curvePageCnt = 0;
                    //导出时域分析
                    for (int i = 0; i < dataFileNames.Count(); i++)
                    {
                        _curPageIndex = -1;//打印当前页
                        //按照截面序号排序
                        List<int> pageSeq = new List<int>();
                        // Each file gets a fresh controller, and the curve export reads all of its
                        // section data through _controller.
                        _controller = new CPSTController(dataFileNames[i]);
                        //替换工程参数中的工程名称等工程信息参数
                        _controller.PrjCfg.JobInfo.ReplacePublicParams(jobInfo);
                        //计算页数
                        calPageCount();

                        // After calPageCount, only sequence entries of 2 or less are kept. For
                        // example, [0, 1, 2, 3, 5] becomes [0, 1, 2]. The filtered list then
                        // replaces _dataSeq for the curve export.
                        for (int j = 0; j < _dataSeq.Count; j++)
                        {
                            if (_dataSeq[j] <= 2)
                            {
                                pageSeq.Add(_dataSeq[j]);
                            }
                        }
                        _dataSeq = pageSeq;
                        exportWordModel8_Curve_Do(document, 1, docFileName);
                        // _pageCount is left by the export as this file's page total. It is summed
                        // here for the {CurvePageCnt} placeholder.
                        curvePageCnt += _pageCount;

                        _curPageIndex = -1;//打印当前页
                        progressbar.SetProgressBarPos(1 + i + 1);
                    }
                    // Clearing the sequence keeps the curve filter's result from carrying into the
                    // next stage before calPageCount rebuilds it.
                    _dataSeq.Clear();
                    // If the wave list is hidden, this stays 0, and {WaveListPageCnt} is filled
                    // with "0".
                    int waveListPageCnt = 0;
                    //逐一波形
                    if (LayoutArgs.dataWaveList.show)
                    {
                        //导出逐一波形报表
                        for (int i = 0; i < dataFileNames.Count(); i++)
                        {
                            _curPageIndex = -1;//打印当前页
                            //按照截面序号排序
                            List<int> pageSeq = new List<int>();
                            // This repeats the curve loop's per-file setup (new controller,
                            // parameter replacement, page count, same filter), because the
                            // wave-list export relies on the same shared fields.
                            _controller = new CPSTController(dataFileNames[i]);
                            //替换工程参数中的工程名称等工程信息参数
                            _controller.PrjCfg.JobInfo.ReplacePublicParams(jobInfo);
                            //计算页数
                            calPageCount();

                            for (int j = 0; j < _dataSeq.Count; j++)
                            {
                                if (_dataSeq[j] <= 2)//三点法
                                {
                                    pageSeq.Add(_dataSeq[j]);
                                }
                            }
                            _dataSeq = pageSeq;
                            exportWordModel8_WaveList_Do(document, 2, docFileName);
                            waveListPageCnt += _pageCount;
                            // The offset by the file count places the wave-list progress after all
                            // curve steps.
                            progressbar.SetProgressBarPos(1 + dataFileNames.Count() + i + 1);
                            _curPageIndex = -1;//打印当前页
                        }
                    }
                    _dataSeq.Clear();
                    //导出测参数计算表
                    exportWordSinglePileReport8_Do(document, jobInfo, dataFileNames);

                    //替换
                    document.ReplaceText("{PrjName}", jobInfo.PrjName);//工程名称
                    document.ReplaceText("{PrjAddress}", jobInfo.PrjAddress);//工程地址

                    document.ReplaceText("{Attorney}", jobInfo.Attorney);//委托单位


                    //检测日期
                    document.ReplaceText("{TestTime}", (_controller.LockedParam.TestDate.islock ? (DateTime)_controller.LockedParam.TestDate.Item
                        : _controller.PrjCfg.JobInfo.TestTime).ToString(ConstantVal.TimeShort));
                    document.ReplaceText("{Company}", jobInfo.Company);//检测单位
                    // The total pile count is the number of data files passed in, not the number
                    // of rows written in the table.
                    document.ReplaceText("{Tt}", dataFileNames.Count().ToString());//检测总桩数


                    document.ReplaceText("{Builder}", jobInfo.Builder);//施工单位
                    document.ReplaceText("{Projector}", jobInfo.Projector);//建设单位

                    document.ReplaceText("{Construction}", jobInfo.Construction);//施工组织

                    document.ReplaceText("{Supervisor}", jobInfo.Supervisor);//监理单位

                    // The table has already been inserted at this placeholder's paragraph, so the
                    // marker text itself is now blanked out of the document.
                    document.ReplaceText("{TestResultTable}", "");//替换

                    //时域曲线页数

                    document.ReplaceText("{CurvePageCnt}", curvePageCnt.ToString());

                    //逐一波形页数
                    document.ReplaceText("{WaveListPageCnt}", waveListPageCnt.ToString());

                    progressbar.Close();

                    _curPageIndex = -1;//打印当前页
                    // The document is saved under docFileName while still inside the using block,
                    // before the DocX is disposed.
                    document.SaveAs(docFileName);
                }
                
                bRet = true;
            }
            catch (Exception ex)
            {
                bRet = false;
                // The null-conditional is needed because the failure may occur before the progress
                // bar exists, for example when the template fails to load.
                progressbar?.Close();
                MessageBox.Show(ex.Message, Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
            }

            if (bRet)//成功则打开查阅
            {
                // Opening the report happens outside the try block, so an exception here is not
                // handled by this method's catch.
                openReport(docFileName);
            }
            return bRet;
        }
        /// <summary>
        /// 导出整个工程桩身完整性结果表
        /// </summary>
        /// <param name="document">模型</param>
        /// <param name="indx">要插入的段落序号</param>
        /// <param name="dataFileNames">数据文件集合</param>  
        /// <returns>成功true否则false</returns>
        private bool exportWordPileInteger8_Do(DocX document, int indx, string[] dataFileNames)
        {
            //分析桩身完整性
            List<CPSTWordPileInteger> wordPileIntegerList;
            // Each element of the list is one pile. It carries the item names for the header, the
            // pile data, and per-section arrays (sectNo, vAvg, aAvg, and so on).
            analysisPileInteger_Do(dataFileNames, out wordPileIntegerList);
            if (wordPileIntegerList.Count <= 0)//数据为空，则提示并退出2016-09-17
            {
                MessageBox.Show(Resources.Fenrozo_String_FileError, Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here leaves no table inserted. The caller later blanks the
                // placeholder, so the report simply has no result table.
                return false;
            }
            initFactor(_dpi);

            // There are two header rows, plus one row per section of every pile. For example,
            // piles with 3 and 1 sections give 2 + 3 + 1 = 6 rows.
            int rows = 2;//两行标题
            // The column count comes from the first pile's item names. The fill below writes cells
            // 0 to 13, so it requires at least 14 names, or the Cells index throws.
            int cols = wordPileIntegerList[0].itemNames.Count();//
            for (int i = 0; i < wordPileIntegerList.Count; i++)
            {
                rows += wordPileIntegerList[i].sectNo.Length;
            }

            //插入表格，宽度由版面页边距在前面已经设置请查阅
            Xceed.Document.NET.Table table = document.InsertTable(indx, rows, cols);
            // The same single, size-two black border is used for the inner grid lines and for the
            // outer frame.
            Border border = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);//内框线
            //内框线            
            table.SetBorder(TableBorderType.InsideH, border);
            table.SetBorder(TableBorderType.InsideV, border);

            border = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);//框线            
            //边框线   
            table.SetBorder(TableBorderType.Top, border);
            table.SetBorder(TableBorderType.Bottom, border);
            table.SetBorder(TableBorderType.Left, border);
            table.SetBorder(TableBorderType.Right, border);
            //设置单元格边界
            table.SetTableCellMargin(TableCellMarginType.left, 1);
            table.SetTableCellMargin(TableCellMarginType.right, 1);
            //设置格式 2016-11-15
            string fnt = Resources.Fenrozo_Font_0;
            int fc = 9;


            //列宽
            for (int j = 0; j < wordPileIntegerList[0].itemNames.Count(); j++)
            {
                for (int i = 0; i < rows; i++)//设置普通
                {
                    table.Rows[i].Cells[j].VerticalAlignment = VerticalAlignment.Center;
                }

                int headRow = 0;
                // Columns 5 to 11 are the indicator columns. Their names go into the second header
                // row, because row 0 above them is later merged into two group captions.
                if (j >= 5 && j <= 11)//判断指标列
                {
                    headRow = 1;
                }
                //表头第一行
                Paragraph p = table.Rows[headRow].Cells[j].Paragraphs[0];
                // Carriage returns are removed from the header text, so "A\rB" is shown as "AB".
                p.Append(wordPileIntegerList[0].itemNames[j].Replace("\r", ""));
                p.Font(fnt);
                p.FontSize(fc);
                p.Alignment = Alignment.center;



                string title = wordPileIntegerList[0].itemNames[j];
                // For the width, the title is cut at its last carriage return, dropping everything
                // from there on. For example, "桩长\r(m)" becomes "桩长", 2 characters, giving width
                // 24 in non-English mode. English mode uses a fixed 33.5 for every column.
                int lastReturn = title.LastIndexOf('\r');
                if (lastReturn >= 0)
                    title = title.Remove(lastReturn);//过滤回车符
                //中文列宽按照标题字符宽度计算
                if (ConstantVal.MulLan == Resources.Lan_EN)
                    table.SetColumnWidth(j, 33.5);
                else
                    table.SetColumnWidth(j, 12 * title.Length);
            }
            //逐一填充数据
            int curRow = 2;//从第3行开始
            for (int i = 0; i < wordPileIntegerList.Count; i++)
            {
                //序号
                Paragraph p = table.Rows[curRow].Cells[0].Paragraphs[0];
                p.Append((i + 1).ToString());
                p.Font(fnt);
                p.FontSize(fc);
                p.Alignment = Alignment.center;
                //桩号
                p = table.Rows[curRow].Cells[1].Paragraphs[0];
                p.Append(wordPileIntegerList[i].pileNo);
                p.Font(fnt);
                p.FontSize(fc);
                p.Alignment = Alignment.center;
                //桩长
                p = table.Rows[curRow].Cells[2].Paragraphs[0];
                p.Append(wordPileIntegerList[i].pileLen.ToString("F2"));//精确2位小数
                p.Font(fnt);
                p.FontSize(fc);
                p.Alignment = Alignment.center;
                //桩径
                p = table.Rows[curRow].Cells[3].Paragraphs[0];
                string pileSize = wordPileIntegerList[i].pileD.ToString("F0");
                // The size text depends on PileShape. Shape 0 gives just D (800 → "800"), shape 1
                // repeats D (800 → "800*800"), and any other shape gives D*D2 (800, 600 →
                // "800*600").
                if (wordPileIntegerList[i].PileShape == 0)
                    pileSize = String.Format("{0:F0}", wordPileIntegerList[i].pileD);
                else if (wordPileIntegerList[i].PileShape == 1)
                    pileSize = String.Format("{0:F0}*{0:F0}", wordPileIntegerList[i].pileD);
                else
                    pileSize = String.Format("{0:F0}*{1:F0}", wordPileIntegerList[i].pileD, wordPileIntegerList[i].pileD2);
                p.Append(pileSize);
                p.Font(fnt);
                p.FontSize(fc);
                p.Alignment = Alignment.center;
                //计算依据
                p = table.Rows[curRow].Cells[12].Paragraphs[0];
                p.Append(wordPileIntegerList[i].description);
                p.Font(fnt);
                p.FontSize(fc);
                p.Alignment = Alignment.center;
                //桩身完整性类别判定
                p = table.Rows[curRow].Cells[13].Paragraphs[0];
                p.Append(wordPileIntegerList[i].type);
                p.Font(fnt);
                p.FontSize(fc);
                p.Alignment = Alignment.center;
                // Each section gets its own row, with columns 4 to 11 filled from index j of the
                // per-section arrays. Those arrays must be at least as long as sectNo.
                for (int j = 0; j < wordPileIntegerList[i].sectNo.Length; j++)
                {
                    //截面测点号
                    p = table.Rows[curRow].Cells[4].Paragraphs[0];
                    p.Append(wordPileIntegerList[i].sectNo[j]);
                    p.Font(fnt);
                    p.FontSize(fc);
                    p.Alignment = Alignment.center;
                    //波速Cp
                    p = table.Rows[curRow].Cells[5].Paragraphs[0];
                    p.Append(wordPileIntegerList[i].vAvg[j].ToString("F3"));//精确3位小数
                    p.Font(fnt);
                    p.FontSize(fc);
                    p.Alignment = Alignment.center;
                    //临界波速Cp*
                    p = table.Rows[curRow].Cells[6].Paragraphs[0];
                    p.Append(wordPileIntegerList[i].vCritical[j].ToString("F3"));//精确3位小数
                    p.Font(fnt);
                    p.FontSize(fc);
                    p.Alignment = Alignment.center;
                    //标准差
                    p = table.Rows[curRow].Cells[7].Paragraphs[0];
                    p.Append(wordPileIntegerList[i].vStDev[j].ToString("F3"));//精确3位小数
                    p.Font(fnt);
                    p.FontSize(fc);
                    p.Alignment = Alignment.center;
                    //变异系数
                    p = table.Rows[curRow].Cells[8].Paragraphs[0];
                    p.Append(wordPileIntegerList[i].vCV[j].ToString("F3"));//精确3位小数
                    p.Font(fnt);
                    p.FontSize(fc);
                    p.Alignment = Alignment.center;
                    //幅值A
                    p = table.Rows[curRow].Cells[9].Paragraphs[0];
                    p.Append(wordPileIntegerList[i].aAvg[j].ToString("F1"));//精确1位小数
                    p.Font(fnt);
                    p.FontSize(fc);
                    p.Alignment = Alignment.center;
                    //幅值临界A*
                    p = table.Rows[curRow].Cells[10].Paragraphs[0];
                    p.Append(wordPileIntegerList[i].aCritical[j].ToString("F1"));//精确1位小数
                    p.Font(fnt);
                    p.FontSize(fc);
                    p.Alignment = Alignment.center;
                    //幅值标准差
                    p = table.Rows[curRow].Cells[11].Paragraphs[0];
                    p.Append(wordPileIntegerList[i].aStDev[j].ToString("F1"));//精确1位小数
                    p.Font(fnt);
                    p.FontSize(fc);
                    p.Alignment = Alignment.center;

                    // curRow ends one past the last data row, which is the value the merge pass
                    // below corrects for.
                    curRow++;
                }
            }
            //合并单元格
            curRow--;
            for (int i = wordPileIntegerList.Count - 1; i >= 0; i--)
            {
                // For piles A with 3 sections and B with 1 section, the data rows are 2 to 4 and
                // 5. B gives mergeBegin 5, which is not below 5, so nothing is merged and curRow
                // becomes 4. A gives mergeBegin 2, so rows 2 to 4 are merged and curRow becomes 1.
                int mergeBegin = curRow - wordPileIntegerList[i].sectNo.Length + 1;//起始
                if (mergeBegin < curRow)
                {
                    //合并
                    table.MergeCellsInColumn(0, mergeBegin, curRow);
                    table.MergeCellsInColumn(1, mergeBegin, curRow);
                    table.MergeCellsInColumn(2, mergeBegin, curRow);
                    table.MergeCellsInColumn(3, mergeBegin, curRow);

                    table.MergeCellsInColumn(12, mergeBegin, curRow);
                    table.MergeCellsInColumn(13, mergeBegin, curRow);
                }
                curRow = mergeBegin - 1;
            }
            // The columns that have no group caption span both header rows: columns 0 to 4, 12 and
            // 13.
            table.MergeCellsInColumn(0, 0, 1);
            table.MergeCellsInColumn(1, 0, 1);
            table.MergeCellsInColumn(2, 0, 1);
            table.MergeCellsInColumn(3, 0, 1);
            table.MergeCellsInColumn(4, 0, 1);

            table.MergeCellsInColumn(12, 0, 1);
            table.MergeCellsInColumn(13, 0, 1);

            // The right-hand group (9 to 11) is merged first. That way indices 5 to 8 still name
            // the same cells when the left-hand group is merged.
            table.Rows[0].MergeCells(9, 11);
            Paragraph p2 = table.Rows[0].Cells[9].Paragraphs[0];
            p2.Append(Resources.CPSTReport_MeasureA);
            p2.Font(fnt);
            p2.FontSize(fc);
            p2.Alignment = Alignment.center;

            table.Rows[0].MergeCells(5, 8);
            p2 = table.Rows[0].Cells[5].Paragraphs[0];
            p2.Append(Resources.CPSTReport_MeasureV);
            p2.Font(fnt);
            p2.FontSize(fc);
            p2.Alignment = Alignment.center;

            return true;
        }

        /// <summary>
        /// 导出整个工程时域波形图，报表模式8
        /// </summary>
        /// <param name="document">模型</param>
        /// <param name="indx">要插入的段落序号</param>
        /// <param name="filename">文件名称</param>
        /// <returns>成功true否则false</returns>
        private bool exportWordModel8_Curve_Do(DocX document, int indx, string filename)
        {
            bool bRet = false;
            // All per-file counters and the section list are reset, so earlier files leave nothing
            // in them.
            _pageCount = 0;//当前有效页数
            _sectCnt = 0;//截面数
            _sectList.Clear();
            _curAnaViewIndex = 0;//分析视图序号
            //获取有效截面数列表
            for (int i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                if (_controller.ListSectInfo[i].Enable)
                {
                    _sectList.Add(i);
                }
            }
            _sectCnt = _sectList.Count;

            //传参，重要：1张图
            LayoutArgs.WavePerPageIndex = 2;
            LayoutArgs.dataSummary.ALineWidth = 1;
            LayoutArgs.dataSummary.VLineWidth = 1;
            LayoutArgs.dataSummary.PSDLineWidth = 1;
            LayoutArgs.dataSummary.FLineWidth = 1;
            LayoutArgs.WaveViewTypeIndex = 0;

            //获取显示页数
            for (int i = 0; i < getWavePageCnt(); i++)
            {
                _pageCount++;
            }
            if (_pageCount == 0)
            {
                // With no pages, false is returned and nothing is inserted, and the caller adds 0
                // to its page total.
                return bRet;
            }
            for (int p = 0; p < _pageCount; p++)
            {
                // The caller reset this to -1, so the first page of a file is index 0.
                _curPageIndex++;
                insertTitle(document, Resources.CPSTReport_ExportWordModel8_0);
                SReportLayout layout = LayoutArgs.Layout;
                float curPageWidth = LayoutArgs.Layout.ReportWidth;                                    //当前页宽度
                // The drawable height is the report height minus the title height and the footer
                // size. The full report width is used.
                float curPageHeight = LayoutArgs.Layout.ReportHeight - layout.TitleHeight - LayoutArgs.Footer.Size;//当前页高度
                _drawRect = new RectangleF(0, 0, curPageWidth, curPageHeight);
                // This bitmap is not drawn on. Its Graphics only serves as the reference device
                // passed to createPicture for the metafile.
                System.Drawing.Image image = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
                //创建画布
                System.Drawing.Graphics imageG = System.Drawing.Graphics.FromImage(image);
                string emfPath = createEmfPath("emf");
                //定义绘制区域
                RectangleF rect = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
                System.Drawing.Image metaImg = createPicture(emfPath, imageG, rect);
                //metafile对象创建图形画布
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(metaImg);
                //清空背景色为白色,物理窗口,重要,反锯齿
                g.Clear(System.Drawing.Color.White);
                g.PageUnit = GraphicsUnit.Pixel;//制定为像素单位
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;//绘图质量为高
                //绘图操作
                printPSTSummary(ref g, 1);
                // A thin frame is drawn at (1, 1) with the bitmap's width and height minus one,
                // outlining the drawn page.
                g.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, image.Width - 1, image.Height - 1);
                //保存
                g.Save();
                //释放资源
                g.Dispose();
                // closePicture runs after the metafile's Graphics is disposed and before the EMF
                // at emfPath is handed to the document.
                closePicture(metaImg);
                imageG.Dispose();
                image.Dispose();

                // Each page's EMF is inserted through wordMode1EditTableHeadEx, using the
                // paragraph index passed in by the caller (1 here).
                wordMode1EditTableHeadEx(document, emfPath, indx);

                // The analysis view index starts at 0 for every file and advances once per page
                // drawn.
                _curAnaViewIndex++;//递增
            }

            bRet = true;
            return bRet;
        }

        /// <summary>
        /// 导出整个工程逐一波形图，报表模式8
        /// </summary>
        /// <param name="document">模型</param>
        /// <param name="indx">要插入的段落序号</param>
        /// <param name="filename">文件名称</param>
        /// <returns>成功true否则false</returns>
        private bool exportWordModel8_WaveList_Do(DocX document, int indx, string filename)
        {
            bool bRet = false;
            _pageCount = 0;//当前有效页数
            _sectCnt = 0;//截面数
            _sectList.Clear();
            // The per-wave index is reset instead of the analysis view index. Otherwise the setup
            // matches the curve export, with the same layout arguments.
            _curWaveListIndex = 0;//逐一波形序号
            //获取有效截面数列表
            for (int i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                if (_controller.ListSectInfo[i].Enable)
                {
                    _sectList.Add(i);
                }
            }
            _sectCnt = _sectList.Count;

            //传参，重要：1张图
            LayoutArgs.WavePerPageIndex = 2;
            LayoutArgs.dataSummary.ALineWidth = 1;
            LayoutArgs.dataSummary.VLineWidth = 1;
            LayoutArgs.dataSummary.PSDLineWidth = 1;
            LayoutArgs.dataSummary.FLineWidth = 1;
            LayoutArgs.WaveViewTypeIndex = 0;

            //获取显示页数
            for (int i = 0; i < getWavePageCnt(); i++)
            {
                _pageCount++;
            }
            if (_pageCount == 0)
            {
                return bRet;
            }
            // Each page follows the same metafile pattern as the curve export. It differs in its
            // title resource, in drawing with drawWaveList instead of printPSTSummary, and in the
            // index passed by the caller (2).
            for (int p = 0; p < _pageCount; p++)
            {
                _curPageIndex++;
                insertTitle(document, Resources.CPSTReport_WordModel8_0);
                SReportLayout layout = LayoutArgs.Layout;
                
                float curPageWidth = LayoutArgs.Layout.ReportWidth;                                    //当前页宽度
                float curPageHeight = LayoutArgs.Layout.ReportHeight - layout.TitleHeight - LayoutArgs.Footer.Size;//当前页高度
                _drawRect = new RectangleF(0, 0, curPageWidth, curPageHeight);
                System.Drawing.Image image = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
                //创建画布
                System.Drawing.Graphics imageG = System.Drawing.Graphics.FromImage(image);
                string emfPath = createEmfPath("emf");
                //定义绘制区域
                RectangleF rect = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
                System.Drawing.Image metaImg = createPicture(emfPath, imageG, rect);
                //metafile对象创建图形画布
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(metaImg);
                //清空背景色为白色,物理窗口,重要,反锯齿
                g.Clear(System.Drawing.Color.White);
                g.PageUnit = GraphicsUnit.Pixel;//制定为像素单位
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;//绘图质量为高
                //绘图操作
                drawWaveList(ref g, 1, 1);
                g.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, image.Width - 1, image.Height - 1);
                //保存
                g.Save();
                //释放资源
                g.Dispose();
                closePicture(metaImg);
                imageG.Dispose();
                image.Dispose();

                // The finished EMF for this page is inserted into the document before the next
                // page's file is created.
                wordMode1EditTableHeadEx(document, emfPath, indx);

                // The per-wave index advances once per inserted page. It restarts at 0 for the
                // next data file.
                _curWaveListIndex++;//递增
            }

            bRet = true;
            return bRet;
        }
        #endregion
    }
}
