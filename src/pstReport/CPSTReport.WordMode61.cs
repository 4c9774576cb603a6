/*
 * Builds a Word report for ultrasonic cross-hole pile testing, with one set of pages per data
 * file. ExportWordMode61_Do creates the document and loads each file into a new _controller.
 * exportWordModel61_Do resets the per-file state, collects the enabled sections and repeats the
 * title-plus-table page once per computed page. reportWordPileUltrasonicTestingReport_Do lays out
 * a 13-row table. It holds job details, a nested statistics table for the sections that belong on
 * the current page, a defect conclusion and a drawn summary picture. Pages advance through the
 * shared fields _curAnaViewIndex, _sectList and _curPageIndex, so the three methods must run in
 * this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using TorleRo.Algorithm;

using Xceed.Document.NET;
using Xceed.Words.NET;

namespace TorleRo.pstReport
{
    public partial class CPSTReport
    {
        /// <summary>
        /// Writes one report page into the document for the current _controller and page position.
        /// It always returns true; failures surface as exceptions from the table, drawing or LINQ
        /// calls.
        /// </summary>
        private bool reportWordPileUltrasonicTestingReport_Do(DocX document)
        {
            // The layout comes from the shared LayoutArgs, which exportWordModel61_Do configures
            // before this method is called.
            SReportLayout layout = LayoutArgs.Layout;
            string cnFonts = TorleRo.Properties.Resources.Fenrozo_Font_0;

            int tableFontSize = 9;          // 五号
            int rowCnt = 13;
            int colCnt = 6;
            int rowIndex=0;
            //
            Border myBorder = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.one, 0,System.Drawing.Color.Black);


            // Outer table rows by index: 0 number/date, 1 strength/length/diameter, 2
            // shape/elevations, 3 to 10 statistic labels, 11 conclusion and 12 the summary
            // picture.
            Table mytable = document.InsertTable(rowCnt,colCnt);
            mytable.SetBorder(TableBorderType.InsideH, myBorder);
            mytable.SetBorder(TableBorderType.InsideV, myBorder);
            mytable.SetBorder(TableBorderType.Top, myBorder);
            mytable.SetBorder(TableBorderType.Bottom, myBorder);
            mytable.SetBorder(TableBorderType.Left, myBorder);
            mytable.SetBorder(TableBorderType.Right, myBorder);
            mytable.SetTableCellMargin(TableCellMarginType.bottom, 2.0);
            mytable.SetTableCellMargin(TableCellMarginType.top, 2.0);

            // These are the usable page area inside the margins. The width fixes the column widths
            // and the picture width, and the height sizes the picture row.
            double pageheight = document.PageHeight - document.MarginTop - document.MarginBottom;
            double pagewidth = document.PageWidth - document.MarginLeft - document.MarginRight;

            // With tableFontSize 9, every row starts at 18 points tall. The columns split the
            // usable width into six equal parts.
            double pagerowheight = tableFontSize * 2;//行高，wordPPI-96，磅50
            double pagecolwidth = pagewidth/colCnt;//列宽，磅72 

            for (int i=0; i< colCnt; i++)
            {
                mytable.SetColumnWidth(i,pagecolwidth);
                for(int j = 0; j < rowCnt; j++)
                {
                    mytable.Rows[j].Cells[i].VerticalAlignment = VerticalAlignment.Center;
                }
            }
            for(int i = 0; i < rowCnt; i++)
            {
                mytable.Rows[i].Height = pagerowheight;
            }

            rowIndex = 0;

            //行号

            //序号
            Paragraph par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_TblHead_No);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //桩号
            par = mytable.Rows[rowIndex].Cells[1].Paragraphs[0];
            par.Append(_controller.PrjCfg.JobInfo.PileNO);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //填写日期
            par = mytable.Rows[rowIndex].Cells[2].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_TblHead_FillDate);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //填写日期值，检测日期前一个月
            par = mytable.Rows[rowIndex].Cells[3].Paragraphs[0];
            // The fill date is the test date moved back one month. The test date is the locked
            // TestDate item when islock is set, otherwise JobInfo.TestTime; AddMonths clamps the
            // day when the earlier month is shorter.
            par.Append((_controller.LockedParam.TestDate.islock? (DateTime)_controller.LockedParam.TestDate.Item : _controller.PrjCfg.JobInfo.TestTime).AddMonths(-1).ToString(ConstantVal.TimeShort));
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //检测日期
            par = mytable.Rows[rowIndex].Cells[4].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_TblHead_TestDate);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //检测日期值
            par = mytable.Rows[rowIndex].Cells[5].Paragraphs[0];
            par.Append((_controller.LockedParam.TestDate.islock ? (DateTime)_controller.LockedParam.TestDate.Item : _controller.PrjCfg.JobInfo.TestTime).ToString(ConstantVal.TimeShort));
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            //行号
            rowIndex++;
            //设计强度
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.CPSTReport_DesignedStrength);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //设计强度值，C那个。
            par = mytable.Rows[rowIndex].Cells[1].Paragraphs[0];

            ConcreteNameList concreteNameList = new ConcreteNameList();

            // The strength text is looked up in a new ConcreteNameList using
            // JobInfo.DesignStrength as the key, and the entry found is written as text.
            par.Append(concreteNameList.ht[_controller.PrjCfg.JobInfo.DesignStrength].ToString());
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //检测长度
            par = mytable.Rows[rowIndex].Cells[2].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.CPSTReport_TestPL);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //检测长度值
            par = mytable.Rows[rowIndex].Cells[3].Paragraphs[0];
            par.Append(_controller.PrjCfg.JobInfo.PileLen.ToString("F2")+"m");
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //设计桩径
            par = mytable.Rows[rowIndex].Cells[4].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.CPSTReport_DesignDiam);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //设计桩径值
            par = mytable.Rows[rowIndex].Cells[5].Paragraphs[0];
            string pileDString = _controller.PrjCfg.JobInfo.PileD.ToString("F0") + "mm";
            // A PileShape of 1 prints the single dimension twice (D*D mm). Any other shape prints
            // PileD*PileD2 mm, and both values are rounded to whole millimetres.
            if (_controller.PrjCfg.JobInfo.PileShape == 1)
            { //方桩
                pileDString = String.Format("{0:F0}*{0:F0}mm",_controller.PrjCfg.JobInfo.PileD);
            }
            else
            {
                pileDString = String.Format("{0:F0}*{1:F0}mm", _controller.PrjCfg.JobInfo.PileD, _controller.PrjCfg.JobInfo.PileD2);
            }
            par.Append(pileDString);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            //行号
            rowIndex++;
            //桩型
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.CPSTReport_PileShape);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //桩型值
            par = mytable.Rows[rowIndex].Cells[1].Paragraphs[0];
            par.Append("");
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //桩底设计标高
            par = mytable.Rows[rowIndex].Cells[2].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.CPSTReport_DesignBottom);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //桩底设计值
            par = mytable.Rows[rowIndex].Cells[3].Paragraphs[0];
            par.Append(_controller.PrjCfg.JobInfo.BottomElevation.ToString("F2") + "m");
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //桩顶设计标高
            par = mytable.Rows[rowIndex].Cells[4].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.CPSTReport_DesignTop);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;
            //桩顶设计值
            par = mytable.Rows[rowIndex].Cells[5].Paragraphs[0];
            par.Append(_controller.PrjCfg.JobInfo.TopElevation.ToString("F2") + "m");
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            rowIndex++;
            //检测管间距
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.CPSTReport_PileDistance);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            // Rows 3 to 10 get labels only in column 0. Their values come from the nested table
            // that is inserted into the merged block of column 1 further down.
            rowIndex++;
            //测试结果标号15
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.CPSTReport_SingleReport_15);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            rowIndex++;

            //最大值。
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_String_Max);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            rowIndex++;
            //最小值
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_String_Min);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            rowIndex++;
            //平均值
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_String_Average);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            rowIndex++;
            //标准差
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_String_SD);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            rowIndex++;
            //标准偏差
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_String_Deviation);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            rowIndex++;
            //临界值
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_String_Critical);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;

            rowIndex++;
            //判定值
            par = mytable.Rows[rowIndex].Cells[0].Paragraphs[0];
            par.Append(TorleRo.Properties.Resources.Fenrozo_String_Assess);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);
            par.Alignment = Alignment.center;


            // mergeindex numbers the defects from 1, and the count carries on across all sections
            // rather than restarting for each one.
            int mergeindex = 1;
            bool bDefected= false;
            string strfault = "";
            //用于判定缺陷是否存在，遍历所有截面的缺陷
            for (int i=0; i < _controller.PstData.PstFileData.SectData.Count; i++)
            {
                // A section that has any defect marks the pile as defective, even if none of its
                // entries end up formatted differently from the rest.
                if(_controller.PstData.PstFileData.SectData[i].DefectList.Count > 0)
                {
                    bDefected = true;
                    for(int j=0; j < _controller.PstData.PstFileData.SectData[i].DefectList.Count; j++)
                    {
                        // The two depths are passed smaller first, so the range always reads from
                        // shallow to deep. For example, a start of 12.5 and an end of 10.0 print
                        // as 10.0 then 12.5. ListSectInfo is read at the same index as SectData,
                        // so both lists must have the same order and length.
                        if (_controller.PstData.PstFileData.SectData[i].DefectList[j].StartDepth < _controller.PstData.PstFileData.SectData[i].DefectList[j].EndDepth)
                        {
                            strfault += string.Format(TorleRo.Properties.Resources.CPSTReport_58,
                                mergeindex++,
                                _controller.ListSectInfo[i].SectName,
                                _controller.PstData.PstFileData.SectData[i].DefectList[j].StartDepth,
                                _controller.PstData.PstFileData.SectData[i].DefectList[j].EndDepth,
                                 _controller.PstData.PstFileData.SectData[i].DefectList[j].Desc);
                        }
                        else
                        {
                            strfault += string.Format(TorleRo.Properties.Resources.CPSTReport_58,
                                mergeindex++,
                                _controller.ListSectInfo[i].SectName,
                                _controller.PstData.PstFileData.SectData[i].DefectList[j].EndDepth,
                                _controller.PstData.PstFileData.SectData[i].DefectList[j].StartDepth,
                                _controller.PstData.PstFileData.SectData[i].DefectList[j].Desc);
                        }
                    }
                }
            }


            // When there are defects, the last character of the joined text is dropped and a full
            // stop is added. When there are none, the integrity sentence from the resources is
            // used instead.
            if (bDefected)
            {
                //末尾是分号，去掉分号，句号
                strfault = strfault.Substring(0, strfault.Length - 1);
                strfault += "。";
            }
            else
            {
                strfault += TorleRo.Properties.Resources.CPSTReport_PileIntegrity;
            }
            par = mytable.Rows[rowIndex].Cells[1].Paragraphs[0];
            par.Append(strfault);
            par.Font(cnFonts);
            par.FontSize(tableFontSize);

            // Columns 1 to 5 of the conclusion row are joined into one wide cell, and the row is
            // made three normal rows tall to hold longer text.
            mytable.Rows[rowIndex].MergeCells(1, colCnt - 1);
            mytable.Rows[rowIndex].Height = pagerowheight * 3;

            rowIndex++;
            // The last row becomes one full-width cell that holds the summary picture.
            mytable.Rows[rowIndex].MergeCells(0, colCnt - 1);
            Xceed.Document.NET.Cell cellWaveData = mytable.Rows[rowIndex].Cells[0];
            //波形数据=总行数-已经添加的行数
            double cellWHeight = pageheight - pagerowheight * 16;
            mytable.Rows[rowIndex].Height = cellWHeight;

            // Drawing size in layout units. For example, a ReportHeight of 3000, a TitleHeight of
            // 200 and a Footer.Size of 150 give 3000-200-150-350 = 2300, and 0.9 of that is 2070.
            float drawWidth = LayoutArgs.Layout.ReportWidth;
            float drawHeight = LayoutArgs.Layout.ReportHeight - layout.TitleHeight - LayoutArgs.Footer.Size - 350;
            drawHeight *= 0.9f;


            // _drawRect is a shared field and keeps the size of the last page drawn.
            _drawRect = new RectangleF(0f, 0f, drawWidth, drawHeight);
            System.Drawing.Image bitImage = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
            Graphics grapImage = Graphics.FromImage(bitImage);
            string fn = createEmfPath("emf"); 
            // The bitmap only supplies a reference Graphics. The picture is recorded into the file
            // at fn, with its bounds divided by the screen scale factors.
            RectangleF rect = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
            System.Drawing.Image metafile = createPicture(fn, grapImage, rect);
            // All drawing, including printPSTSummary, goes to the picture created from fn, so
            // later steps read that file rather than the bitmap.
            Graphics g = Graphics.FromImage(metafile);
            g.Clear(Color.White);
            g.PageUnit = GraphicsUnit.Pixel;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            //打印主要逻辑
            printPSTSummary(ref g);

            // The frame is sized from the bitmap, which matches _drawRect, so it outlines the
            // whole drawing area.
            g.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, bitImage.Width - 1, bitImage.Height - 1);

           
            // The graphics object on the picture is released before closePicture is called and
            // before the file is read back with AddImage, so the picture holds every drawing call.
            g.Save();
            g.Dispose();
            closePicture(metafile);
            grapImage.Dispose();
            bitImage.Dispose();

            Paragraph waveCellParagraph = cellWaveData.Paragraphs[0];

            waveCellParagraph.Font(cnFonts);
            waveCellParagraph.FontSize(tableFontSize);

            // CreatePicture takes height first, then width, so the picture fills the row's height
            // and the full usable page width.
            Xceed.Document.NET.Image wordImage = document.AddImage(fn);
            Picture picture = wordImage.CreatePicture((int)cellWHeight, (int)pagewidth);
            waveCellParagraph.AppendPicture(picture);

            // The value cells of rows 3 to 10 are first joined across, then MergeCellsInColumn
            // turns column 1 of those rows into one tall block. Doing it in this order leaves one
            // host cell at row 3, column 1.
            for (int j = 3; j <=10; j++)
            {
                mytable.Rows[j].MergeCells(1, colCnt - 1);
            }

            mytable.MergeCellsInColumn(1, 3, 10);

            //插入默认的分度值和其他参数
            Xceed.Document.NET.Cell cellDataParam = mytable.Rows[3].Cells[1];
            // The nested table has 8 rows to match outer rows 3 to 10: a title row, a header row
            // and six statistic rows, lined up with the labels in column 0. Each section uses two
            // adjacent columns, velocity then amplitude, so six columns fit three sections.
            Xceed.Document.NET.Table dataPramTable = cellDataParam.Paragraphs[0].InsertTableBeforeSelf(8,6);
            dataPramTable.Alignment= Alignment.center;
            
            Border tableBorder = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.one, 0, System.Drawing.Color.Black);
            dataPramTable.SetBorder(TableBorderType.InsideH, tableBorder);
            dataPramTable.SetBorder(TableBorderType.InsideV, tableBorder);
            dataPramTable.SetTableCellMargin(TableCellMarginType.right, 0.0);
            dataPramTable.SetTableCellMargin(TableCellMarginType.left, 0.0);
            dataPramTable.SetTableCellMargin(TableCellMarginType.bottom, 0.0);
            dataPramTable.SetTableCellMargin(TableCellMarginType.top, 0.0);

            // Each nested column is 5/6 of an outer column, so six of them add up to exactly the
            // five outer columns that were merged. With an outer width w, 6 × 5w/6 = 5w.
            pagecolwidth = pagecolwidth * 5 / 6;

            for (int i = 0; i < 6; i++)
            {
                dataPramTable.SetColumnWidth(i, pagecolwidth);
                for (int j = 0; j < 8; j++)
                {
                    dataPramTable.Rows[j].Cells[i].VerticalAlignment = VerticalAlignment.Center;
                }
            }
            for (int i = 0; i < 8; i++)
            {
                dataPramTable.Rows[i].Height = pagerowheight;
            }



            // The page number picks which slice of _sectList this page shows. For example, with a
            // divide of 1 and 3 sections per page, _curAnaViewIndex 2 gives nWave 2 and starts at
            // entry 6 of _sectList.
            int mSectDivide = getSectDivide();
            int wavePerPage = getWavePerPage(LayoutArgs);
            int nWave = _curAnaViewIndex / mSectDivide;
            int curWaveIndex = nWave * wavePerPage;


            rowIndex = 0;
            // Section titles go in the even columns 0, 2 and 4, and the loop stops early when
            // _sectList runs out. The pairs are merged under the title only after all cells are
            // filled.
            for (int i=0, nShow= curWaveIndex; i < wavePerPage; i++, nShow++)
            {
                if (nShow >= _sectList.Count())
                    break;
                string sectionTitle = _controller.GetSectName(_sectList[nShow]) + TorleRo.Properties.Resources.CPSTReport_54 + _controller.ListSectInfo[_sectList[nShow]].PipeSpacing + " mm";

                par = dataPramTable.Rows[rowIndex].Cells[i*2].Paragraphs[0];
                par.Append(sectionTitle);
                par.Font(cnFonts);
                par.FontSize(tableFontSize);
                par.Alignment = Alignment.center;
            }

            rowIndex++;

            // nShow only moves on after an odd (amplitude) column, so columns 2i and 2i+1 show the
            // same section. Columns past the last section stay empty because the loop breaks.
            for (int i = 0, nShow = curWaveIndex; i < wavePerPage*2; i++)
            {
                if ((nShow) >= _sectList.Count())
                    break;
                // Max, Min and Average on an empty list throw, so every section shown must have
                // velocity and amplitude data.
                if (i % 2 == 0)
                {//显示声速
                    List<float> VData = _controller.PstData.GetVData(_sectList[nShow]);
                    par = dataPramTable.Rows[rowIndex].Cells[i].Paragraphs[0];
                    par.Append(TorleRo.Properties.Resources.PSTDataTable_Init_Vs);
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex+1].Cells[i].Paragraphs[0];
                    par.Append(VData.Max().ToString("f3"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 2].Cells[i].Paragraphs[0];
                    par.Append(VData.Min().ToString("f3"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 3].Cells[i].Paragraphs[0];
                    par.Append(VData.Average().ToString("f3"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 4].Cells[i].Paragraphs[0];
                    par.Append(CPSTAlgorithm.StDev(VData).ToString("f3"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 5].Cells[i].Paragraphs[0];
                    // The coefficient of variation is divided by 100 before it is printed, so a
                    // returned 2.5 appears as 0.025.
                    par.Append((CPSTAlgorithm.CoefficentOfVariation(VData, 3) / 100f).ToString("f3"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 6].Cells[i].Paragraphs[0];
                    // The critical value comes from the section's stored StandardJudge, not from
                    // the statistics worked out above.
                    par.Append(_controller.PstData.PstFileData.SectData[_sectList[nShow]].StandardJudge.VC.ToString("f3"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;
                }
                else
                {//显示 振幅
                    List<float> ADbData = _controller.PstData.GetADbData(_sectList[nShow]);
                    par = dataPramTable.Rows[rowIndex].Cells[i].Paragraphs[0];
                    par.Append(TorleRo.Properties.Resources.CPSTReport_Amplitude);
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 1].Cells[i].Paragraphs[0];
                    par.Append(ADbData.Max().ToString("f1"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 2].Cells[i].Paragraphs[0];
                    par.Append(ADbData.Min().ToString("f1"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 3].Cells[i].Paragraphs[0];
                    par.Append(ADbData.Average().ToString("f1"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 4].Cells[i].Paragraphs[0];
                    par.Append(CPSTAlgorithm.StDev(ADbData).ToString("f3"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 5].Cells[i].Paragraphs[0];
                    par.Append((CPSTAlgorithm.CoefficentOfVariation(ADbData, 3) / 100f).ToString("f3"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    par = dataPramTable.Rows[rowIndex + 6].Cells[i].Paragraphs[0];
                    par.Append(_controller.PstData.PstFileData.SectData[_sectList[nShow]].StandardJudge.AC.ToString("f1"));
                    par.Font(cnFonts);
                    par.FontSize(tableFontSize);
                    par.Alignment = Alignment.center;

                    // Moving to the next section here, after its amplitude column, keeps each
                    // velocity and amplitude pair on one section.
                    nShow++;
                }
            }
            // The title-row pairs are merged right to left so the lower cell indices are still
            // valid when their turn comes. Merging 0 and 1 first would shift cells 2 to 5 left.
            dataPramTable.Rows[0].MergeCells(4, 5);
            dataPramTable.Rows[0].MergeCells(2, 3);
            dataPramTable.Rows[0].MergeCells(0, 1);

            return true;
        }
        /// <summary>
        /// 将多个数据文件的检测报告依次导出到同一个Word文档，保存后打开该文档。
        /// </summary>
        /// <param name="dataFileNames">数据文件路径列表</param>
        /// <param name="fileName">生成的Word文件路径</param>
        /// <returns>导出成功返回true</returns>
        public bool ExportWordMode61_Do(string[] dataFileNames, string fileName)
        {        
            // Returns true only when every file has been handled and the document has been saved.
            // Only then is the finished report opened.
            bool bret = false;
            initFactor(_dpi);
            Xceed.Document.NET.Font cnFonts = new Xceed.Document.NET.Font((TorleRo.Properties.Resources.Fenrozo_Font_0));
            try
            {
                using (DocX document = DocX.Create(fileName, DocumentTypes.Document))
                {
                    insertHeaderFooter(document);

                    //循环读取数据
                    for (int i = 0; i < dataFileNames.Count(); i++)
                    {
                        // Each data file gets a new controller that replaces the shared
                        // _controller that the page-building methods read. A file whose data fails
                        // to load is reported and skipped, and the loop carries on.
                        _controller = new CPSTController(dataFileNames[i]);
                        if (_controller?.PstData == null)
                        {
                            MessageBox.Show(dataFileNames[i] + TorleRo.Properties.Resources.Fenrozo_String_FileError,
                                TorleRo.Properties.Resources.Fenrozo_String_ErrorPrompt,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            continue;
                        }
                        // A file that yields no pages returns false, and the loop simply moves on
                        // to the next file.
                        if (false == exportWordModel61_Do(document, i, fileName))
                            continue;
                    }

                    // _curPageIndex counts pages across all files during the export and is reset
                    // only after the last file, so the next export starts from zero.
                    _curPageIndex = 0;

                    // A blank paragraph at 1-point size ends the document after the last table.
                    document.InsertParagraph("").FontSize(1.0);

                    document.Save();
                    bret = true;
                }
            }
            catch (Exception ex)
            {
                bret = false;
                MessageBox.Show(ex.Message, TorleRo.Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            // Any exception, including those raised while building pages, is shown in a message
            // box and turns the result into false, so the report is not opened.
            if (bret)
            {
                openReport(fileName);
            }

            return bret;
        }
        /// <summary>
        /// 将当前数据文件的报告页写入文档
        /// </summary>
        /// <param name="document">目标文档</param>
        /// <param name="indx">数据文件序号</param>
        /// <param name="filename">生成的Word文件路径</param>
        /// <returns>有页面写入时返回true</returns>
        private bool exportWordModel61_Do(DocX document, int indx, string filename)
        {
            // Clears the per-file page state before counting. _dataSeq and _sectList would
            // otherwise keep entries from the previous file.
            bool bret = false;

            _pageCount = 0;
            _dataSeq.Clear();
            _sectCnt = 0;
            _sectList.Clear();
            _curAnaViewIndex = 0;

            // _sectList keeps the indices of the enabled sections in their original order. Pages
            // and the nested tables address sections only through this list.
            for (int k = 0; k < _controller.ListSectInfo.Count; ++k)
            {
                if (_controller.ListSectInfo[k].Enable == true)
                {
                    _sectList.Add(k);
                }
            }

            _sectCnt = _sectList.Count;

            // These LayoutArgs settings are shared, and getWavePageCnt and the page builder read
            // them afterwards, so they must be set before the page count is worked out.
            LayoutArgs.WavePerPageIndex = 2;    //一个ｂｍｐ页面能容纳的波形图数量，units:channels

            LayoutArgs.dataSummary.ALineWidth = 1;
            LayoutArgs.dataSummary.VLineWidth = 1;
            LayoutArgs.dataSummary.PSDLineWidth = 1;
            LayoutArgs.dataSummary.FLineWidth = 1;
            LayoutArgs.WaveViewTypeIndex = 0;

            // One page is counted for each wave page reported, and _dataSeq gets one entry of 1
            // per page.
            for (int j = 0; j < getWavePageCnt(); j++)
            {
                ++_pageCount;
                _dataSeq.Add(1);
            }
            // With no pages, no progress window is shown and nothing is written for this file.
            if (_pageCount == 0)
            {
                return bret;
            }
            int nPages = _pageCount;
            // The progress window shows the file's number starting from 1. Its position moves to
            // the number of pages finished.
            FENROZOFrmProgress frmProgress = new FENROZOFrmProgress(0, nPages, indx +1);
            frmProgress.Show();

            try
            {
                // Each page adds a title and then the report table. Moving _curAnaViewIndex on
                // afterwards makes the next page start from the next slice of sections.
                for (int k = 0; k < nPages; ++k)//计算出的应该的页数
                {
                    ++_curPageIndex;
                    insertTitle(document, TorleRo.Properties.Resources.CPSTReport_ReportTitle_1);
                    reportWordPileUltrasonicTestingReport_Do(document);

                    _curAnaViewIndex++;       //增加一个波形图

                    frmProgress.SetProgressBarPos(k + 1);
                }
            }
            finally
            {
                // The progress window is closed even when a page throws, and the exception still
                // goes on to ExportWordMode61_Do's handler.
                frmProgress.Close();
            }

            bret = true;

            return bret;
        }
    }
}
