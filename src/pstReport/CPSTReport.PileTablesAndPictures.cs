/*
 * Builds the pile-record section of a Word report, and renders report pages to image files or to a
 * printer. The Word path reads each data file into a pile record and a pipe list. It writes a
 * project header table, then one table per pile with its section rows and a section map. The map
 * is drawn into an EMF file and inserted as a picture, with row heights sized so the piles fill
 * the page body. The image-export and print paths pick each page's content from _dataSeq and
 * advance a per-kind index after drawing, so pages must be drawn in order from the first; printing
 * resets those indexes after its last page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using Xceed.Document.NET;
using Xceed.Words.NET;
using TorleRo.Properties;

namespace TorleRo.pstReport
{
    public partial class CPSTReport
    { 
        #region To PDF
        /// <summary>
        /// 打桩记录报告
        /// </summary>
        /// <param name="document"></param>
        /// <param name="jobInfo"></param>
        /// <param name="dataFileNames"></param>
        /// <returns></returns>
        private bool exportWordSinglePileReport8_Do(DocX document, CPstJobInfo jobInfo, string[] dataFileNames)
        {
            // Both lists are filled in the order of dataFileNames, so index l below picks the pile
            // record and the pipe list of the same file. An empty file array leaves both lists
            // empty, and only the title and the header table are written.
            List<CPSTSinglePileReport> singlePileReportInfo;
            analysisSinglePileReport_Do(dataFileNames, out singlePileReportInfo);

            List<List<CPstChnnelInfo>> singlePileChnnelInfo;
            analysisPileReportChnnelInfo_Do(dataFileNames, out singlePileChnnelInfo);

            initFactor(_dpi);
            string fenrozo_Font_0 = Resources.Fenrozo_Font_0;//字体
            int fSize = 10;

            // The title paragraph is inserted before the header table because InsertTable appends
            // at the end of the document.
            insertTitle(document, Resources.CPSTReport_33);

            int rows = 2;
            int cols = 6;
            // lineHeight starts at 30 and is rescaled below so the pile tables fit the page body.
            // totalHeight counts table rows, not points.
            float lineHeight = 30;
            int totalHeight = 0;
            // These are the body height and width in document units: the page size less its
            // margins. They are used for the column widths and for the row-fit checks below.
            double docH = document.PageHeight - document.MarginTop - document.MarginBottom;
            double docW = document.PageWidth - document.MarginLeft - document.MarginRight;

            Table table = document.InsertTable(rows, cols);
            Border border = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
            table.SetBorder(TableBorderType.InsideH, border);
            table.SetBorder(TableBorderType.InsideV, border);
            table.SetBorder(TableBorderType.Bottom, border);
            table.SetBorder(TableBorderType.Left, border);
            table.SetBorder(TableBorderType.Right, border);
            table.SetBorder(TableBorderType.Top, border);
            table.SetTableCellMargin(TableCellMarginType.left, 2);
            table.SetTableCellMargin(TableCellMarginType.right, 2);
            for (int i = 0; i < rows; i++)
            {
                table.Rows[i].Height = lineHeight;
                for (int j = 0; j < cols; j++)
                {
                    //垂直居中
                    table.Rows[i].Cells[j].VerticalAlignment = VerticalAlignment.Center;
                }
            }
            // Each of the six columns gets an equal share; a 450-wide body gives 75 per column.
            double columnWidth = (docW) / cols;
            for (int i = 0; i < cols; i++)
            {
                table.SetColumnWidth(i, columnWidth);
            }
            // Row 0 holds the project-name label and value and the test-date label and value.
            // Cells 2 and 5 stay empty and are merged into their left neighbours.
            int curRow = 0;
            var par = table.Rows[curRow].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_TblHead_ProName);
            par.Font(fenrozo_Font_0);
            par.FontSize(fSize);
            par.Alignment = Alignment.center;

            par = table.Rows[curRow].Cells[1].Paragraphs[0];
            par.Append(jobInfo.PrjName);
            par.Font(fenrozo_Font_0);
            par.FontSize(fSize);
            par.Alignment = Alignment.center;

            par = table.Rows[curRow].Cells[3].Paragraphs[0];
            par.Append(Resources.CPSTReport_SingleReport_6);
            par.Font(fenrozo_Font_0);
            par.FontSize(fSize);
            par.Alignment = Alignment.center;

            par = table.Rows[curRow].Cells[4].Paragraphs[0];
            // The test date comes from the locked parameters when they are locked, and from the
            // job's test time otherwise, formatted with ConstantVal.TimeShort.
            par.Append((_controller.LockedParam.TestDate.islock ? (DateTime)_controller.LockedParam.TestDate.Item : _controller.PrjCfg.JobInfo.TestTime).ToString(ConstantVal.TimeShort));

            par.Font(fenrozo_Font_0);
            par.FontSize(fSize);
            par.Alignment = Alignment.center;

            // The right-hand pair is merged first so that the left merge cannot shift the cell
            // indexes it uses.
            table.Rows[curRow].MergeCells(4, 5);
            table.Rows[curRow].MergeCells(1, 2);

            // Row 1 repeats the same layout with the construction unit and the tester.
            curRow++;
            par = table.Rows[curRow].Cells[0].Paragraphs[0];
            par.Append(Resources.CPSTReport_BuildUnit);
            par.Font(fenrozo_Font_0);
            par.FontSize(fSize);
            par.Alignment = Alignment.center;

            par = table.Rows[curRow].Cells[1].Paragraphs[0];
            par.Append(jobInfo.Construction);
            par.Font(fenrozo_Font_0);
            par.FontSize(fSize);
            par.Alignment = Alignment.center;

            par = table.Rows[curRow].Cells[3].Paragraphs[0];
            par.Append(Resources.Fenrozo_TblHead_Tester);
            par.Font(fenrozo_Font_0);
            par.FontSize(fSize);
            par.Alignment = Alignment.center;

            par = table.Rows[curRow].Cells[4].Paragraphs[0];
            par.Append(jobInfo.Person);
            par.Font(fenrozo_Font_0);
            par.FontSize(fSize);
            par.Alignment = Alignment.center;

            table.Rows[curRow].MergeCells(4, 5);
            table.Rows[curRow].MergeCells(1, 2);

            // This pre-pass picks one row height for the first page; each pile table takes two
            // heading rows plus one row per section. Once the running row count at 30 each reaches
            // two thirds of docH, the height is stretched; if that never happens it stays 30.
            // Example: docH 700 and piles of 4 sections (6 rows) give 180, then 360, then 540 ≥
            // 466.7 at the third pile, so lineHeight = 700 / (18 + 6) ≈ 29.2.
            for (int l = 0; l < singlePileReportInfo.Count; l++)
            {
                totalHeight = totalHeight + 1 + 1 + singlePileReportInfo[l].sectNo.Length;
                if (totalHeight * lineHeight < docH * 2 / 3) continue;
                // A single pile spans the body less 5 on its own. For example, 14 sections and
                // docH 700 give 16 rows, and 480 ≥ 466.7, so lineHeight = 695 / 16 ≈ 43.4, which
                // is taller than 30.
                if (singlePileReportInfo.Count == 1)
                    lineHeight = ((float)docH - 5) / (singlePileReportInfo[l].sectNo.Length + 2);
                else
                    lineHeight = ((float)docH) / (totalHeight + 1 + 1 + singlePileReportInfo[l].sectNo.Length);
                break;
            }

            // From here on, totalHeight counts the rows placed on the current page and decides
            // below when that page is full.
            totalHeight = 0;
            for (int l = 0; l < singlePileReportInfo.Count; l++)
            {
                // Each pile table has two heading rows plus one row per section, over eight equal
                // columns.
                rows = 2 + singlePileReportInfo[l].sectNo.Length;
                cols = 8;
                Table table2 = document.InsertTable(rows, cols);
                Border pileBorder = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
                table2.SetBorder(TableBorderType.InsideH, pileBorder);
                table2.SetBorder(TableBorderType.InsideV, pileBorder);
                table2.SetBorder(TableBorderType.Bottom, pileBorder);
                table2.SetBorder(TableBorderType.Left, pileBorder);
                table2.SetBorder(TableBorderType.Right, pileBorder);
                table2.SetBorder(TableBorderType.Top, pileBorder);
                table2.SetTableCellMargin(TableCellMarginType.left, 2);
                table2.SetTableCellMargin(TableCellMarginType.right, 2);
                for (int i = 0; i < rows; i++)
                {
                    table2.Rows[i].Height = lineHeight;
                    for (int j = 0; j < cols; j++)
                    {
                        //垂直居中
                        table2.Rows[i].Cells[j].VerticalAlignment = VerticalAlignment.Center;
                    }
                }

                double columnWidth2 = (docW) / cols;
                for (int i = 0; i < cols; i++)
                {
                    table2.SetColumnWidth(i, columnWidth2);
                }
                // Row 0 has a label over cells 0 and 1 (merged at the end of the row), then label
                // and value pairs for the number, the size in mm and the length in m.
                curRow = 0;
                //第一行
                par = table2.Rows[curRow].Cells[0].Paragraphs[0];
                par.Append(Resources.CPSTReport_34);
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[1].Paragraphs[0];
                par.Append("");
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[2].Paragraphs[0];
                par.Append(Resources.Fenrozo_TblHead_No);
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[3].Paragraphs[0];
                par.Append(singlePileReportInfo[l].pileNo);
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[4].Paragraphs[0];
                par.Append(Resources.Fenrozo_TblHead_Diam + "(mm)");
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[5].Paragraphs[0];
                // The size shows both dimensions when the shape name equals entry 1 of
                // PileShapeList.ht, so 800 and 600 give "800*600". Other shapes show only pileD,
                // e.g. "800". Both sides of the comparison are names taken from the same table.
                var pileShapeList = new PileShapeList();
                var pileSize = singlePileReportInfo[l].pileD.ToString("F0");
                if (singlePileReportInfo[l].pileShape == pileShapeList.ht[1].ToString())
                {
                    pileSize = string.Format("{0:F0}*{1:F0}", singlePileReportInfo[l].pileD, singlePileReportInfo[l].pileD2);
                }
                else
                {
                    pileSize = string.Format("{0:F0}", singlePileReportInfo[l].pileD);
                }

                par.Append(pileSize);
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[6].Paragraphs[0];
                par.Append(Resources.Fenrozo_TblHead_PL + "(m)");
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[7].Paragraphs[0];
                // The length is shown with one decimal, so 25 gives "25.0".
                par.Append(singlePileReportInfo[l].pileLen.ToString("F1"));
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;
                table2.Rows[curRow].MergeCells(0, 1);

                //第二行
                curRow++;

                // Row 1 heads the section list: cells 2, 3 and 7 get labels, and cell 4 gets a
                // label that spans cells 4 to 6 after the merges below. Cells 0 and 1 become the
                // top of the map cell.
                par = table2.Rows[curRow].Cells[2].Paragraphs[0];
                par.Append(Resources.CPSTReport_35);
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[3].Paragraphs[0];
                par.Append(Resources.CPSTReport_PileDistance);
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[4].Paragraphs[0];
                par.Append(Resources.CPSTReport_36);
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[5].Paragraphs[0];
                par.Append("");
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[6].Paragraphs[0];
                par.Append("");
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                par = table2.Rows[curRow].Cells[7].Paragraphs[0];
                par.Append(Resources.CPSTReport_37);
                par.Font(fenrozo_Font_0);
                par.FontSize(fSize);
                par.Alignment = Alignment.center;

                // Each section gets one row from row 2 on: its name in cell 2, and its pipe
                // spacing in cell 3, divided by 10 and shown in cm with one decimal, so 1235 gives
                // "123.5 cm". sectNo and sectPipeSpacing have the same length because
                // analysisSinglePileReport_Do sizes them together.
                for (int i = 0; i < singlePileReportInfo[l].sectNo.Length; i++)
                {
                    curRow++;

                    par = table2.Rows[curRow].Cells[2].Paragraphs[0];
                    par.Append(singlePileReportInfo[l].sectNo[i]);
                    par.Font(fenrozo_Font_0);
                    par.FontSize(fSize);
                    par.Alignment = Alignment.center;

                    par = table2.Rows[curRow].Cells[3].Paragraphs[0];
                    par.Append((singlePileReportInfo[l].sectPipeSpacing[i] / 10.0f).ToString("F1") + " cm");
                    par.Font(fenrozo_Font_0);
                    par.FontSize(fSize);
                    par.Alignment = Alignment.center;
                }
                // The map is square and sits in the two left columns from row 1 to the end. Its
                // side is therefore the smaller of two column widths and that block's height.
                // Example: a column width of 56.25 and 6 rows at 30 give 112.5 < 150, so picSize
                // is 112.
                int picSize;
                if (columnWidth2 * 2 >= lineHeight * (rows - 1))
                {
                    picSize = (int)((rows - 1) * lineHeight);
                }
                else
                {
                    picSize = (int)(columnWidth2 * 2);
                }

                // The bitmap only serves as the reference surface for createPicture. The map
                // itself is drawn into the metafile mf created for fileName, whose bounds are
                // picSize divided by the screen scale factors.
                System.Drawing.Image img = new Bitmap(picSize, picSize, PixelFormat.Format24bppRgb);
                Graphics g = Graphics.FromImage(img);
                string fileName = createEmfPath("emf");
                RectangleF rect = new RectangleF(0, 0, picSize / PrimaryScreen.ScaleX, picSize / PrimaryScreen.ScaleY);
                System.Drawing.Image mf = createPicture(fileName, g, rect);

                Graphics graph = Graphics.FromImage(mf);
                graph.Clear(Color.White);
                graph.PageUnit = GraphicsUnit.Pixel;
                graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // _drawRect is overwritten for every pile with the bitmap's pixel size and passed
                // to CPSTSectMap as its drawing area.
                _drawRect = new RectangleF(0, 0, img.Width, img.Height);
                var drawer = new CPSTSectMap(graph, _drawRect);
                // The map uses this pile's shape code and pipe angle, the pipe list of the same
                // file index, and the project's direction name from the controller.
                drawer.DrawSectMap(singlePileReportInfo[l].sectMapParam.pileShape, singlePileReportInfo[l].sectMapParam.angle,
                    singlePileChnnelInfo[l], null, _controller.PrjCfg.JobInfo.DirectionName,_controller);
                graph.Save();
                graph.Dispose();
                // The metafile is closed and its Graphics disposed before AddImage reads fileName
                // further down.
                closePicture(mf);
                g.Dispose();
                img.Dispose();

                // Each row from row 1 on becomes five cells. Cells 4 to 6 are joined first, so
                // index 4 still names the original fifth cell; then cells 0 and 1 are joined. In
                // those rows, index 0 is the map cell and index 4 is the original last column.
                for (int i = 1; i < rows; i++)//插入图片的这一列不合并
                {
                    table2.Rows[i].MergeCells(4, 6);
                    table2.Rows[i].MergeCells(0, 1);
                }
                // The last column is merged down over the section rows only when there are at
                // least two sections; rows - 1 > 2 means rows ≥ 4. The map column is merged from
                // row 1 to the end in every case.
                if (2 < rows - 1)
                {
                    table2.MergeCellsInColumn(4, 2, rows - 1);
                }
                table2.MergeCellsInColumn(0, 1, rows - 1);
                // The picture goes into the last paragraph of the merged map cell at row 1, column
                // 0, at picSize by picSize.
                var mapCell = table2.Rows[1].Cells[0];
                par = mapCell.Paragraphs.Last();
                par.Alignment = Alignment.center;
                var image = document.AddImage(fileName);
                var picture = image.CreatePicture(picSize, picSize);
                par.AppendPicture(picture);

                // This pile's rows are added to the page total. When they reach the body height at
                // the current lineHeight, the page counts as full. The height for the following
                // piles is then worked out again against LayoutArgs.Layout.ReportHeight less 45.
                totalHeight = totalHeight + 1 + 1 + singlePileReportInfo[l].sectNo.Length;
                if (lineHeight * totalHeight >= docH)
                {
                    totalHeight = 0;
                    lineHeight = 30;
                    docH = LayoutArgs.Layout.ReportHeight - 45;
                    // This scans forward from the next pile only. If the remaining piles never
                    // fill the page, the height stays at 30; the piles before the one that fills
                    // it share the body, or that pile alone when it is the first.
                    for (int i = l + 1; i < singlePileReportInfo.Count; i++)
                    {
                        totalHeight = totalHeight + 1 + 1 + singlePileReportInfo[i].sectNo.Length;
                        if (totalHeight * lineHeight < docH) continue;
                        // Example: docH 655 and later piles of 6 rows each give 180, 360, 540,
                        // then 720 ≥ 655 at the fourth pile, so lineHeight = 655 / (24 - 6) ≈
                        // 36.4. If the next pile alone reaches it, say with 24 rows, the divisor
                        // is 24 and lineHeight ≈ 27.3.
                        lineHeight = ((float)docH) / (i == l + 1 ? totalHeight : totalHeight - 1 - 1 - singlePileReportInfo[i].sectNo.Length);
                        break;
                    }

                    totalHeight = 0;
                }
            }
            // Always returns true; nothing in this method reports failure.
            return true;
        }

        /// <summary>
        /// One entry per file for the pile tables of the project report: the pile number, shape
        /// name, size and length, each section's name and pipe spacing (mm), and the pile shape and
        /// pipe angle its section map is drawn with.
        /// </summary>
        private bool analysisSinglePileReport_Do(string[] dataFileNames, out List<CPSTSinglePileReport> singlePileReportInfo)
        {
            // Every data file is opened with a new CPSTData and yields exactly one record, so the
            // list length equals dataFileNames.Length and keeps the same order.
            singlePileReportInfo = new List<CPSTSinglePileReport>();
            PileShapeList pileShapeList = new PileShapeList();
            for (int i = 0; i < dataFileNames.Length; i++)
            {
                CPSTData tempPstData = new CPSTData(dataFileNames[i]);
                CPstPrjCfg prjCfg = tempPstData.PstFileData.PstCfg.PrjCfg;
                List<CPstSectData> sectData = tempPstData.PstFileData.SectData;
                CPSTSinglePileReport node = new CPSTSinglePileReport();
                node.pileNo = prjCfg.JobInfo.PileNO;
                // The shape code is kept twice: as its name from PileShapeList.ht for the size
                // text, and as the raw code in sectMapParam for the map drawer.
                node.pileShape = pileShapeList.ht[prjCfg.JobInfo.PileShape].ToString();
                node.pileD = prjCfg.JobInfo.PileD;
                node.pileD2 = prjCfg.JobInfo.PileD2;
                node.pileLen = prjCfg.JobInfo.PileLen;
                node.sectNo = new string[sectData.Count];
                node.sectPipeSpacing = new float[sectData.Count];
                // The section arrays are sized to the file's section count, so a file with no
                // sections gives a pile table with just the two heading rows.
                for (int j = 0; j < sectData.Count; j++)
                {
                    node.sectNo[j] = GetSectName(tempPstData, j, 0);
                    node.sectPipeSpacing[j] = sectData[j].SectInfo.PipeSpacing;
                }
                node.sectMapParam = new CPSTSectionMap();
                node.sectMapParam.pileShape = prjCfg.JobInfo.PileShape;
                node.sectMapParam.angle = prjCfg.SampleInfo.Angle;
                singlePileReportInfo.Add(node);
            }
            return true;
        }

        /// <summary>
        /// The sounding pipes of each file, in file order, for the section maps.
        /// </summary>
        private bool analysisPileReportChnnelInfo_Do(string[] dataFileNames, out List<List<CPstChnnelInfo>> singlePileChnnelInfo)
        {
            // Each file is opened again here with a new CPSTData. Entry i is the ChInfoList of
            // dataFileNames[i], which matches entry i of the pile list. Always returns true.
            singlePileChnnelInfo = new List<List<CPstChnnelInfo>>();
            for (int i = 0; i < dataFileNames.Length; i++)
            {
                singlePileChnnelInfo.Add(new CPSTData(dataFileNames[i]).PstFileData.PstCfg.PrjCfg.ChInfoList);
            }
            return true;
        }

        /// <summary>
        /// Scans the paragraphs in document order and returns the first bookmark whose name matches
        /// exactly (ordinal, case-sensitive). Returns null when no bookmark matches.
        /// </summary>
        public Bookmark get_BookMarkByName(DocX mDocX, string strMarkName)
        {
            foreach (Paragraph p in mDocX.Paragraphs)
            {
                var bookmark = p.GetBookmarks().FirstOrDefault(x => x.Name == strMarkName);
                if (bookmark != null)
                {
                    return bookmark;
                }
            }

            return null;
        }


        /// <summary>
        /// Margins are set first, then the header text, the footer text and the page number, each
        /// only when its LayoutArgs flag is on. All three go into the Odd header or footer.
        /// </summary>
        private void insertHeaderFooter(DocX document)
        {
            string fenrozo_Font_0 = Resources.Fenrozo_Font_0;

            setPageMargin(document);

            //页眉
            if (LayoutArgs.Header.Show)
            {
                document.AddHeaders();
                var par = document.Headers.Odd.Paragraphs[0];
                par.Append(LayoutArgs.Header.Text);
                par.Font(fenrozo_Font_0);
                par.FontSize(LayoutArgs.Header.Size);
                par.Alignment = Alignment.center;
            }

            //页脚
            if (LayoutArgs.Footer.Show)
            {
                document.AddFooters();
                var footer = document.Footers.Odd;
                var par = footer.Paragraphs[0];
                par.Append(LayoutArgs.Footer.Text);
                par.Font(fenrozo_Font_0);
                par.FontSize(LayoutArgs.Footer.Size);
                par.Alignment = Alignment.center;
            }

            //页码
            if (LayoutArgs.PageNum.Show)
            {
                // When the footer text is off, no footers have been added yet, so they are added
                // here. The page number then goes in a new paragraph at the end of that footer,
                // after any footer text.
                if (document.Footers.Odd == null)
                    document.AddFooters();
                var footer = document.Footers.Odd;
                var par = footer.InsertParagraph();
                // Style 0 gives the bare number, e.g. 3, and style 1 gives -3-. Style 2 wraps the
                // number in resource text, and style 3 also adds the page count between resource
                // texts. Any other style leaves the paragraph without a number but still formats
                // it.
                if (LayoutArgs.PageNum.Style == 0)
                    par.AppendPageNumber(PageNumberFormat.normal);
                else if (LayoutArgs.PageNum.Style == 1)
                {
                    par.Append("-");
                    par.AppendPageNumber(PageNumberFormat.normal);
                    par.Append("-");
                }
                else if (LayoutArgs.PageNum.Style == 2)
                {
                    par.Append(Resources.CPSTReport_40);
                    par.AppendPageNumber(PageNumberFormat.normal);
                    par.Append(Resources.CPSTReport_41);
                }
                else if (LayoutArgs.PageNum.Style == 3)
                {
                    par.Append(Resources.CPSTReport_40);
                    par.AppendPageNumber(PageNumberFormat.normal);
                    par.Append(Resources.CPSTReport_42);
                    par.Append(Resources.CPSTReport_43);
                    par.AppendPageCount(PageNumberFormat.normal);
                    par.Append(Resources.CPSTReport_42);
                }
                par.Alignment = Alignment.center;
                par.Font(fenrozo_Font_0);
                par.FontSize(11);
            }
        }
        private void setPageMargin(DocX document)
        {
            //页边距
            if (LayoutArgs != null)
            {
                // Layout margins are scaled by _pointsPerPixel into document units. Without layout
                // arguments, the document keeps its own margins.
                document.MarginTop = LayoutArgs.MarginTop * _pointsPerPixel;
                document.MarginBottom = LayoutArgs.MarginBottom * _pointsPerPixel;
                document.MarginLeft = LayoutArgs.MarginLeft * _pointsPerPixel;
                document.MarginRight = LayoutArgs.MarginRight * _pointsPerPixel;
            }
        }
        private void insertTitle(DocX document, string title)
        {
            // Appends a bold, centred paragraph at the end of the document. Its size is
            // LayoutArgs.Title.Size, or 15 when LayoutArgs is null.
            var par = document.InsertParagraph();

            par.Append(title)
                .Font(Resources.Fenrozo_Font_0)
                .FontSize(LayoutArgs?.Title.Size ?? 15)
                .Bold(true)
                .Alignment = Alignment.center;
        }
        #endregion

        #region To Image
        /// <summary>
        /// 导出图片
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ExportPicMode1(string fileName)
        {
            // calPageCount runs first; the loop then reads _pageCount and the page kinds in
            // _dataSeq, and a progress window tracks the pages drawn.
            calPageCount();
            FENROZOFrmProgress process = new FENROZOFrmProgress(0, _pageCount, 0);
            process.Show();
            for (int i = 0; i < _pageCount; i++)
            {
                // Each page is drawn at four times the paper size, so 800 by 1100 becomes a 3200
                // by 4400 bitmap. The same factor goes to every draw call so the content scales to
                // match.
                int factor = 4;

                System.Drawing.Image img = new Bitmap(LayoutArgs.PaperWidth * factor, LayoutArgs.PaperHeight * factor, PixelFormat.Format24bppRgb);
                Graphics graph = System.Drawing.Graphics.FromImage(img);
                graph.Clear(Color.White);

                printReportHeader(ref graph, factor);
                // The page kind picks the content. Each kind advances its own index, so the next
                // page of that kind draws the next item; this method does not reset those indexes.
                // A kind outside 1 to 4 gets only the header, footer and page number, and its file
                // name keeps the previous page's suffix.
                switch (_dataSeq[i])
                {
                    case 1://曲线信息
                        _headerTextSuffix = Resources.CPSTReport_Curve;
                        printReportTitle(ref graph, factor);
                        printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                        printPSTSummary(ref graph, factor);//曲线列表
                        _curAnaViewIndex++;
                        break;
                    case 2://波形列表
                        _headerTextSuffix = Resources.CPSTReport_Waveform;
                        printReportTitle(ref graph, factor);
                        printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                        // Passes 0 as the last argument, where the EMF export and printing pass 1.
                        drawWaveList(ref graph, factor, 0);
                        _curWaveListIndex++;
                        break;
                    case 3://数据列表
                        _headerTextSuffix = Resources.CPSTReport_DataTable;
                        printReportTitle(ref graph, factor);
                        printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                        drawDataTable(ref graph, factor);
                        _curDataTableIndex++;
                        break;
                    case 4://灰度图
                        _headerTextSuffix = Resources.CPSTReport_Image;
                        printReportTitle(ref graph, factor);
                        printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                        drawGreyPic(ref graph, factor);
                        _curGreyViewIndex++;
                        break;
                }
                printReportFooter(ref graph, factor);//设计版本信息
                printReportPage(ref graph, i + 1, factor);

                // Each page becomes its own file: fileName, the kind's suffix, " - ", the 1-based
                // page number and ".bmp".
                img.Save(fileName + _headerTextSuffix + " - " + (i + 1) + ".bmp", ImageFormat.Bmp);
                graph.Dispose();
                img.Dispose();
                process.SetProgressBarPos(i + 1);
                process.Update();
            }
            process.Close();
            return true;
        }
        /// <summary>
        /// Uses the same page loop as ExportPicMode1, but draws each page into a metafile named
        /// from fileName, the kind's suffix, " - ", the page number and ".emf".
        /// </summary>
        public bool ExportPicModel2(string fileName)
        {
            calPageCount();
            FENROZOFrmProgress process = new FENROZOFrmProgress(0, _pageCount, 0);
            process.Show();
            for (int i = 0; i < _pageCount; i++)
            {
                int factor = 4;

                System.Drawing.Image img = new Bitmap(LayoutArgs.PaperWidth * factor, LayoutArgs.PaperHeight * factor, PixelFormat.Format24bppRgb);
                Graphics graph;
                System.Drawing.Image mf;
                switch (_dataSeq[i])
                {
                    case 1://曲线信息
                        _headerTextSuffix = Resources.CPSTReport_Curve;
                        #region EMF
                        // The bitmap's Graphics is only the reference for createPicture and is
                        // disposed once the metafile exists. All drawing goes to mf, which is
                        // sized to the 4x bitmap.
                        Graphics graphTmp = Graphics.FromImage(img);
                        string fileNameTmp = fileName + _headerTextSuffix + " - " + (i + 1) + ".emf";
                        RectangleF rectTmp = new RectangleF(0, 0, img.Width, img.Height);
                        mf = createPicture(fileNameTmp, graphTmp, rectTmp);
                        graphTmp.Dispose();

                        graph = Graphics.FromImage(mf);
                        graph.Clear(Color.White);
                        printReportHeader(ref graph, factor);
                        printReportTitle(ref graph, factor);
                        printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                        printPSTSummary(ref graph, factor);//曲线列表
                        _curAnaViewIndex++;
                        break;
                    #endregion
                    case 2://波形列表
                        _headerTextSuffix = Resources.CPSTReport_Waveform;
                        #region EMF
                        Graphics graphTmpWaveList = Graphics.FromImage(img);
                        string fileNameTmpWaveList = fileName + _headerTextSuffix + " - " + (i + 1) + ".emf";
                        RectangleF rectTmpWaveList = new RectangleF(0, 0, img.Width, img.Height);
                        mf = createPicture(fileNameTmpWaveList, graphTmpWaveList, rectTmpWaveList);
                        graphTmpWaveList.Dispose();

                        graph = Graphics.FromImage(mf);
                        graph.Clear(Color.White);
                        printReportHeader(ref graph, factor);
                        printReportTitle(ref graph, factor);
                        printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                        drawWaveList(ref graph, factor, 1);
                        _curWaveListIndex++;
                        break;
                    #endregion
                    case 3://数据列表
                        _headerTextSuffix = Resources.CPSTReport_DataTable;
                        #region EMF
                        Graphics graphTmpDataTable = Graphics.FromImage(img);
                        string fileNameTmpDataTable = fileName + _headerTextSuffix + " - " + (i + 1) + ".emf";
                        RectangleF rectTmpDataTable = new RectangleF(0, 0, img.Width, img.Height);
                        mf = createPicture(fileNameTmpDataTable, graphTmpDataTable, rectTmpDataTable);
                        graphTmpDataTable.Dispose();

                        graph = Graphics.FromImage(mf);
                        graph.Clear(Color.White);
                        printReportHeader(ref graph, factor);
                        printReportTitle(ref graph, factor);
                        printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                        drawDataTable(ref graph, factor);
                        _curDataTableIndex++;
                        #endregion
                        break;
                    case 4://灰度图
                        _headerTextSuffix = Resources.CPSTReport_Image;
                        #region EMF
                        Graphics graphTmpGreyPic = Graphics.FromImage(img);
                        string fileNameTmpGreyPic = fileName + _headerTextSuffix + " - " + (i + 1) + ".emf";
                        RectangleF rectTmpGreyPic = new RectangleF(0, 0, img.Width, img.Height);
                        mf = createPicture(fileNameTmpGreyPic, graphTmpGreyPic, rectTmpGreyPic);
                        graphTmpGreyPic.Dispose();

                        graph = Graphics.FromImage(mf);
                        graph.Clear(Color.White);
                        printReportHeader(ref graph, factor);
                        printReportTitle(ref graph, factor);
                        printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                        drawGreyPic(ref graph, factor);
                        _curGreyViewIndex++;
                        break;
                    #endregion
                    // An unknown kind still produces a page file, holding only the footer and the
                    // page number; its name reuses the last suffix that was set.
                    default:
                        Graphics graphTmpNull = Graphics.FromImage(img);
                        string fileNameTmpNull = fileName + _headerTextSuffix + " - " + (i + 1) + ".emf";
                        RectangleF rectTmpNull = new RectangleF(0, 0, img.Width, img.Height);
                        mf = createPicture(fileNameTmpNull, graphTmpNull, rectTmpNull);
                        graphTmpNull.Dispose();

                        graph = Graphics.FromImage(mf);
                        graph.Clear(Color.White);
                        break;
                }

                printReportFooter(ref graph, factor);
                printReportPage(ref graph, i + 1, factor);

                graph.Save();
                graph.Dispose();
                // closePicture ends this page's metafile before the bitmap is released.
                closePicture(mf);
                img.Dispose();
                process.SetProgressBarPos(i + 1);
                process.Update();
            }
            process.Close();
            return true;
        }

        /// <summary>
        /// 打印文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Runs once per printed page: it draws _curPageIndex, then advances it. After the last
            // page, the page index and the four per-kind indexes go back to 0, so a later print or
            // preview starts from the first page. With 3 pages, the calls draw 0, 1 and 2, and the
            // third sets HasMorePages to false.
            var graph = e.Graphics;

            // _printPreview is true only while this page is being drawn.
            _printPreview = true;
            printPage(ref graph, _curPageIndex);
            _curPageIndex++;
            if (_curPageIndex == _pageCount)
            {
                _curDataTableIndex = 0;
                _curWaveListIndex = 0;
                _curGreyViewIndex = 0;
                _curAnaViewIndex = 0;

                _curPageIndex = 0;
                e.HasMorePages = false;
            }
            else
                e.HasMorePages = true;
            _printPreview = false;
        }

        /// <summary>
        /// 打印每一页
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="curPageIdx"></param>
        private void printPage(ref Graphics graph, int curPageIdx)
        {
            // Printer pages are drawn at factor 1, where the image exports use 4. The switch
            // matches ExportPicMode1 except that drawWaveList gets 1. An unknown kind gets only
            // the header, footer and page number.
            int factor = 1;
            printReportHeader(ref graph, factor);
            switch (_dataSeq[curPageIdx])
            {
                case 1://曲线信息
                    _headerTextSuffix = Resources.CPSTReport_Curve;
                    printReportTitle(ref graph, factor);
                    printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                    printPSTSummary(ref graph, factor);//曲线列表
                    _curAnaViewIndex++;
                    break;
                case 2://波形列表
                    _headerTextSuffix = Resources.CPSTReport_Waveform;
                    printReportTitle(ref graph, factor);
                    printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                    drawWaveList(ref graph, factor, 1);
                    _curWaveListIndex++;
                    break;
                case 3://数据列表
                    _headerTextSuffix = Resources.CPSTReport_DataTable;
                    printReportTitle(ref graph, factor);
                    printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                    drawDataTable(ref graph, factor);
                    _curDataTableIndex++;
                    break;
                case 4://灰度图
                    _headerTextSuffix = Resources.CPSTReport_Image;
                    printReportTitle(ref graph, factor);
                    printGeneralHeader(ref graph, factor);//此次检测的基本设置信息
                    drawGreyPic(ref graph, factor);
                    _curGreyViewIndex++;
                    break;
            }
            printReportFooter(ref graph, factor);//设计版本信息
            printReportPage(ref graph, curPageIdx + 1, factor);
        }
        #endregion
    }
}
