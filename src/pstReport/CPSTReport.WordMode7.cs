/*
 * Builds Word (.docx) reports for pile test data files using the Xceed DocX library, putting the
 * pages of every file into one document. ExportWordMode7_Do and ExportWordMode2_Do both go through
 * exportWordFiles_Do. That method creates the document, loads each file into _controller and calls
 * exportWordModel7_Do for it. exportWordModel7_Do resets the page and section state, counts the
 * pages and builds each one, with a title, through either
 * reportWordPileUltrasonicTestingReport1_Do or reportWordPileUltrasonicTestingReport2_Do. The page
 * builders read shared fields (_controller, _sectList, _curAnaViewIndex, LayoutArgs), so these
 * must be set, in that order, before a page is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using TorleRo.Properties;
using TorleRo.Algorithm;
using Xceed.Words.NET;
using Xceed.Document.NET;

namespace TorleRo.pstReport
{
    public partial class CPSTReport
    {
        /// <summary>
        /// Builds one page of the single-pile report as a 15-row, 6-column table. Rows 0–4 hold
        /// project, pile and date fields. Rows 5–12 keep their labels in column 0; their other
        /// columns are merged into one cell that holds a nested 8×6 statistics table. Row 13 holds
        /// the defect description and row 14 a summary drawing that fills the rest of the page.
        /// Section statistics start at the window chosen by _curAnaViewIndex. The method always
        /// returns true; any failure comes out as an exception.
        /// </summary>
        private bool reportWordPileUltrasonicTestingReport1_Do(DocX document)
        {
            string fontF = Resources.Fenrozo_Font_0;
            int fontSize = 9;
            int rowCnt = 15;
            int colCnt = 6;
            // One black single-line border, reused below for all six border sides of the outer
            // table.
            Border singleLineBorder = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.one, 0, Color.Black);

            // rowCnt and colCnt fix the grid; every later row index (up to 14) and column index
            // (up to 5) depends on these two values.
            Table table = document.InsertTable(rowCnt, colCnt);

            table.SetBorder(TableBorderType.InsideH, singleLineBorder);
            table.SetBorder(TableBorderType.InsideV, singleLineBorder);
            table.SetBorder(TableBorderType.Left, singleLineBorder);
            table.SetBorder(TableBorderType.Right, singleLineBorder);
            table.SetBorder(TableBorderType.Bottom, singleLineBorder);
            table.SetBorder(TableBorderType.Top, singleLineBorder);

            //cell margin
            table.SetTableCellMargin(TableCellMarginType.top, 2);
            table.SetTableCellMargin(TableCellMarginType.bottom, 2);
            //set length & height
            double totalHeight = document.PageHeight - document.MarginTop - document.MarginBottom;
            double totalWidth = document.PageWidth - document.MarginLeft - document.MarginRight;
            // Rows are twice the font size: 9 pt gives 18.
            double cellHeight = fontSize * 2;
            // Columns share the usable width equally, e.g. 600 wide / 6 = 100 per column; the
            // nested table's widths are derived from this value later.
            double cellWidth = totalWidth / colCnt;

            for (int i = 0; i < colCnt; i++)
            {
                table.SetColumnWidth(i, cellWidth);
                for (int j = 0; j < rowCnt; j++)
                {
                    table.Rows[j].Cells[i].VerticalAlignment = Xceed.Document.NET.VerticalAlignment.Center;
                }
            }
            for (int i = 0; i < rowCnt; i++)
            {
                table.Rows[i].Height = cellHeight;
            }

            // rw walks the outer table's rows top to bottom; each block below fills one row and
            // then advances it.
            int rw = 0;
            //row0 project info
            Paragraph par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_TblHead_ProName);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[1].Paragraphs[0];
            par.Append(_controller.PrjCfg.JobInfo.PrjName);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[3].Paragraphs[0];
            par.Append(Resources.Fenrozo_TblHead_Code);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[4].Paragraphs[0];
            // The standard code from the project settings is looked up in the name table's ht; a
            // code missing from ht makes the lookup and ToString fail.
            StandardNameList sdNameList = new StandardNameList();
            int standard = _controller.PrjCfg.SampleInfo.Standard;
            par.Append(sdNameList.ht[standard].ToString());
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            // The rightmost pair is merged before the left pair. Merging removes a cell, so doing
            // (1,2) first would shift the indices that (4,5) refers to. The merged row has a label
            // in cell 0, a value in cells 1–2, a label in cell 3 and a value in cells 4–5.
            table.Rows[rw].MergeCells(colCnt - 2, colCnt - 1);
            table.Rows[rw].MergeCells(colCnt - 5, colCnt - 4);
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.CPSTReport_SingleReport_4);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[1].Paragraphs[0];
            // A locked company parameter overrides the company saved with the job.
            if (_controller.LockedParam.Company.islock)
            {
                par.Append(_controller.LockedParam.Company.Item.ToString());
            }
            else
            {
                par.Append(_controller.PrjCfg.JobInfo.Company);
            }
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[3].Paragraphs[0];
            par.Append(Resources.Fenrozo_TblHead_Device);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[4].Paragraphs[0];
            // The device text is the software name from the data file followed by a fixed resource
            // suffix.
            par.Append(_controller.PstData.PstFileData.PstCfg.FileInfo.SoftName + Resources.Fenrozo_DeviceUltrasonic);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            table.Rows[rw].MergeCells(colCnt - 2, colCnt - 1);
            table.Rows[rw].MergeCells(colCnt - 5, colCnt - 4);
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_TblHead_No);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[1].Paragraphs[0];
            par.Append(_controller.PrjCfg.JobInfo.PileNO);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[2].Paragraphs[0];
            par.Append(Resources.Fenrozo_TblHead_FillDate);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[3].Paragraphs[0];
            // The fill date is one month before the test date. The test date is the locked date
            // when one is locked, otherwise the job's test time. Both are formatted with
            // ConstantVal.TimeShort.
            par.Append((_controller.LockedParam.TestDate.islock ? (DateTime)_controller.LockedParam.TestDate.Item : _controller.PrjCfg.JobInfo.TestTime).AddMonths(-1).ToString(ConstantVal.TimeShort));
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[4].Paragraphs[0];
            par.Append(Resources.Fenrozo_TblHead_TestDate);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[5].Paragraphs[0];
            par.Append((_controller.LockedParam.TestDate.islock ? (DateTime)_controller.LockedParam.TestDate.Item : _controller.PrjCfg.JobInfo.TestTime).ToString(ConstantVal.TimeShort));
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.CPSTReport_DesignedStrength);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[1].Paragraphs[0];
            ConcreteNameList cncNameList = new ConcreteNameList();
            // The design strength code is looked up in the concrete name table in the same way as
            // the standard code above.
            par.Append(cncNameList.ht[_controller.PrjCfg.JobInfo.DesignStrength].ToString());
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[2].Paragraphs[0];
            par.Append(Resources.CPSTReport_TestPL);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[3].Paragraphs[0];
            // Lengths are written with two decimals and a metre suffix, e.g. 12.5 becomes
            // "12.50m".
            par.Append(_controller.PrjCfg.JobInfo.PileLen.ToString("F2") + "m");
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[4].Paragraphs[0];
            par.Append(Resources.CPSTReport_DesignDiam);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[5].Paragraphs[0];
            // The first value is always replaced by the branch below. For example, with PileD 800
            // and PileD2 600, shape 1 gives "800*800mm" and any other shape gives "800*600mm".
            string pileSize = _controller.PrjCfg.JobInfo.PileD.ToString("F0") + "mm";
            if (_controller.PrjCfg.JobInfo.PileShape == 1)
            {
                pileSize = string.Format("{0:F0}*{1:F0}mm", _controller.PrjCfg.JobInfo.PileD, _controller.PrjCfg.JobInfo.PileD);
            }
            else
            {
                pileSize = string.Format("{0:F0}*{1:F0}mm", _controller.PrjCfg.JobInfo.PileD, _controller.PrjCfg.JobInfo.PileD2);
            }
            par.Append(pileSize);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.CPSTReport_PileShape);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[1].Paragraphs[0];
            // The pile-shape value cell is left empty but still gets the same font and alignment
            // as the other cells.
            par.Append("");
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[2].Paragraphs[0];
            par.Append(Resources.CPSTReport_DesignBottom);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[3].Paragraphs[0];
            par.Append(_controller.PrjCfg.JobInfo.BottomElevation.ToString("F2") + "m");
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[4].Paragraphs[0];
            par.Append(Resources.CPSTReport_DesignTop);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            par = table.Rows[rw].Cells[5].Paragraphs[0];
            par.Append(_controller.PrjCfg.JobInfo.TopElevation.ToString("F2") + "m");
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            // From this row through row 12, only the label in column 0 is written here. Columns
            // 1–5 of these rows are merged later and filled by the nested table, whose eight rows
            // line up with these eight labels.
            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.CPSTReport_PileDistance);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.CPSTReport_SingleReport_15);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_String_Max);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_String_Min);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_String_Average);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_String_SD);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_String_Deviation);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_String_Critical);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;
            rw++;

            par = table.Rows[rw].Cells[0].Paragraphs[0];
            par.Append(Resources.Fenrozo_String_Assess);
            par.Font(fontF);
            par.FontSize(fontSize);
            par.Alignment = Alignment.center;

            // defIdx numbers the defects consecutively across all sections, starting at 1.
            int defIdx = 1;
            bool hasDefect = false;
            string strdescription = "";
            // SectData and ListSectInfo are indexed by the same k, so each section's defects are
            // paired with the section name at the same position.
            for (int k = 0; k < _controller.PstData.PstFileData.SectData.Count; k++)
            {
                if (_controller.PstData.PstFileData.SectData[k].DefectList.Count > 0)
                {
                    hasDefect = true;
                    for (int h = 0; h < _controller.PstData.PstFileData.SectData[k].DefectList.Count; h++)
                    {
                        // The smaller depth is always passed first, so a defect recorded with
                        // start and end swapped prints the same as one recorded in order.
                        if (_controller.PstData.PstFileData.SectData[k].DefectList[h].StartDepth < _controller.PstData.PstFileData.SectData[k].DefectList[h].EndDepth)
                        {
                            strdescription += string.Format(Resources.CPSTReport_58, defIdx++, _controller.ListSectInfo[k].SectName, _controller.PstData.PstFileData.SectData[k].DefectList[h].StartDepth, _controller.PstData.PstFileData.SectData[k].DefectList[h].EndDepth, _controller.PstData.PstFileData.SectData[k].DefectList[h].Desc);
                        }
                        else
                        {
                            strdescription += string.Format(Resources.CPSTReport_58, defIdx++, _controller.ListSectInfo[k].SectName, _controller.PstData.PstFileData.SectData[k].DefectList[h].EndDepth, _controller.PstData.PstFileData.SectData[k].DefectList[h].StartDepth, _controller.PstData.PstFileData.SectData[k].DefectList[h].Desc);
                        }
                    }
                }
            }
            if (hasDefect)
            {
                // Only runs when at least one defect was formatted. It drops the last character of
                // the joined text and ends it with a full stop; e.g. text ending "…;" becomes
                // "…。".
                strdescription = strdescription.Substring(0, strdescription.Length - 1);
                strdescription += "。";
            }
            else
            {
                // With no defects in any section, the fixed integrity sentence is the whole
                // description.
                strdescription += Resources.CPSTReport_PileIntegrity;
            }
            par = table.Rows[rw].Cells[1].Paragraphs[0];
            par.Append(strdescription);
            par.Font(fontF);
            par.FontSize(fontSize);
            // The description spans columns 1–5 and gets a double-height row, 36 for the default 9
            // pt font.
            table.Rows[rw].MergeCells(1, colCnt - 1);
            table.Rows[rw].Height = cellHeight * 2;

            rw++;
            // Row 14 becomes a single cell across the page for the summary drawing.
            table.Rows[rw].MergeCells(0, colCnt - 1);
            Cell cell = table.Rows[rw].Cells[0];
            // The height is the usable page height minus 15 rows of cellHeight (rw is 14) and
            // minus the title size scaled by _factorBlod. The title size defaults to 15 when
            // LayoutArgs is null. With cellHeight 18 the rows take 270.
            double height = totalHeight - cellHeight * (rw + 1) - (LayoutArgs?.Title.Size ?? 15) * _factorBlod;
            table.Rows[rw].Height = height;
            // _drawRect is shared with the drawing routines and sets the bitmap size used for the
            // frame drawn below.
            _drawRect = new RectangleF(0, 0, (float)totalWidth, (float)height);
            Bitmap bmp = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(bmp);
            string emfPath = createEmfPath("emf");
            // The picture is created at the draw size divided by the primary screen's scale
            // factors, so its logical size matches the bitmap on scaled displays.
            RectangleF rectf = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
            // createPicture uses g as its reference context and writes to emfPath; everything
            // drawn through gp ends up in that file.
            System.Drawing.Image mf = createPicture(emfPath, g, rectf);
            Graphics gp = Graphics.FromImage(mf);
            gp.Clear(Color.White);
            gp.PageUnit = GraphicsUnit.Pixel;
            gp.PixelOffsetMode = PixelOffsetMode.HighQuality;
            // printPSTSummary draws the summary onto gp; gp is passed by ref.
            printPSTSummary(ref gp);
            // The frame uses the bitmap's pixel size, which is the unscaled draw size.
            gp.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, bmp.Width - 1, bmp.Height - 1);
            gp.Save();
            gp.Dispose();
            // The picture is closed before AddImage below reads the file from emfPath.
            closePicture(mf);
            g.Dispose();
            bmp.Dispose();
            Paragraph paragraph = cell.Paragraphs[0];
            paragraph.Font(fontF);
            paragraph.FontSize(fontSize);
            Xceed.Document.NET.Image image = document.AddImage(emfPath);
            // CreatePicture takes height first, then width; the width is 5 less than the page
            // width to fit inside the cell.
            Xceed.Document.NET.Picture picture = image.CreatePicture((int)height, (int)(totalWidth - 5));
            paragraph.AppendPicture(picture);

            // Columns 1–5 of rows 5–12 are merged within each row, then column 1 is merged
            // vertically over rows 5–12, giving one block that holds the nested table.
            for (int i = 5; i <= 12; i++)
            {
                table.Rows[i].MergeCells(1, colCnt - 1);
            }
            table.MergeCellsInColumn(1, 5, 12);

            Cell cellCur = table.Rows[5].Cells[1];
            // The nested table goes before the merged cell's first paragraph. Its eight rows line
            // up with labels 5–12, and its six columns hold up to three sections, each with a
            // velocity and an amplitude column.
            Table tableSmall = cellCur.Paragraphs[0].InsertTableBeforeSelf(8, 6);
            
            Border singleLineBorderSmall = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.one, 0, Color.Black);

            tableSmall.Alignment = Alignment.center;

            // Only inner borders are set; the outer edges are the borders of the cell that
            // contains the table.
            tableSmall.SetBorder(TableBorderType.InsideH, singleLineBorderSmall);
            tableSmall.SetBorder(TableBorderType.InsideV, singleLineBorderSmall);
            // Zero cell margins keep the nested table's rows the same height as the outer rows
            // they line up with.
            tableSmall.SetTableCellMargin(TableCellMarginType.right, 0);
            tableSmall.SetTableCellMargin(TableCellMarginType.left, 0);
            //cell margin
            tableSmall.SetTableCellMargin(TableCellMarginType.top, 0);
            tableSmall.SetTableCellMargin(TableCellMarginType.bottom, 0);

            // Six nested columns fill the width of five outer columns: 100 becomes 83.3, and 6 ×
            // 83.3 = 500.
            cellWidth = cellWidth * 5 / 6;
            for (int i = 0; i < 6; i++)
            {
                tableSmall.SetColumnWidth(i, cellWidth);
                for (int j = 0; j < 8; j++)
                {
                    tableSmall.Rows[j].Cells[i].VerticalAlignment = Xceed.Document.NET.VerticalAlignment.Center;
                }
            }
            for (int i = 0; i < 8; i++)
            {
                tableSmall.Rows[i].Height = cellHeight;

            }
            // The first section shown is the window number times wavePerPage. For example,
            // _curAnaViewIndex 2 with getSectDivide 1 and wavePerPage 3 gives minIndx 6, so the
            // page shows _sectList[6] to [8].
            int sectPagePerPart_Local = getSectDivide();
            int wavePerPage = getWavePerPage(LayoutArgs);
            int minIndx = _curAnaViewIndex / sectPagePerPart_Local;
            minIndx *= wavePerPage;

            rw = 0;
            // Row 0: one title per section in the even columns 0, 2, 4. The loop stops early when
            // the enabled sections run out.
            for (int i = 0, k = minIndx; i < wavePerPage; i++, k++)
            {
                if (k >= _sectList.Count())
                {
                    break;
                }
                // The title is the section name followed by the pipe spacing in millimetres;
                // _sectList holds indices into ListSectInfo.
                string sectionTitle = _controller.GetSectName(_sectList[k]) + Resources.CPSTReport_54 + _controller.ListSectInfo[_sectList[k]].PipeSpacing + " mm";
                par = tableSmall.Rows[rw].Cells[i * 2].Paragraphs[0];
                par.Append(sectionTitle);
                par.Font(fontF);
                par.FontSize(fontSize);
                par.Alignment = Alignment.center;
            }

            rw++;


            // Each section takes two columns: the even column gets velocity statistics and the odd
            // column gets amplitude statistics. k advances only after the odd column.
            for (int i = 0, k = minIndx; i < wavePerPage * 2; i++)
            {
                if (k >= _sectList.Count())
                {
                    break;
                }
                if (i % 2 == 0)
                {
                    // Rows 2–7 get max, min, average, standard deviation, coefficient of variation
                    // and critical value. An empty list makes Max, Min and Average throw, which
                    // exportWordFiles_Do catches and shows.
                    List<float> vdt = _controller.PstData.GetVData(_sectList[k]);
                    par = tableSmall.Rows[rw].Cells[i].Paragraphs[0];
                    par.Append(Resources.PSTDataTable_Init_Vs);
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;


                    par = tableSmall.Rows[rw + 1].Cells[i].Paragraphs[0];
                    par.Append(vdt.Max().ToString("f3"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 2].Cells[i].Paragraphs[0];
                    par.Append(vdt.Min().ToString("f3"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 3].Cells[i].Paragraphs[0];
                    par.Append(vdt.Average().ToString("f3"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 4].Cells[i].Paragraphs[0];
                    par.Append(CPSTAlgorithm.StDev(vdt).ToString("f3"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 5].Cells[i].Paragraphs[0];
                    // The value from CoefficentOfVariation is divided by 100 before being
                    // formatted with three decimals.
                    par.Append((CPSTAlgorithm.CoefficentOfVariation(vdt, 3) / 100.0f).ToString("f3"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 6].Cells[i].Paragraphs[0];
                    // The critical velocity comes from the section's StandardJudge, not from vdt.
                    par.Append(_controller.PstData.PstFileData.SectData[_sectList[k]].StandardJudge.VC.ToString("f3"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;
                }
                else
                {
                    List<float> ac = _controller.PstData.GetADbData(_sectList[k]);
                    par = tableSmall.Rows[rw].Cells[i].Paragraphs[0];
                    par.Append(Resources.CPSTReport_Amplitude);
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 1].Cells[i].Paragraphs[0];
                    // Amplitude max, min and average use one decimal; standard deviation and
                    // coefficient of variation use three.
                    par.Append(ac.Max().ToString("f1"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 2].Cells[i].Paragraphs[0];
                    par.Append(ac.Min().ToString("f1"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 3].Cells[i].Paragraphs[0];
                    par.Append(ac.Average().ToString("f1"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 4].Cells[i].Paragraphs[0];
                    par.Append(CPSTAlgorithm.StDev(ac).ToString("f3"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 5].Cells[i].Paragraphs[0];
                    par.Append((CPSTAlgorithm.CoefficentOfVariation(ac, 3) / 100.0f).ToString("f3"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;

                    par = tableSmall.Rows[rw + 6].Cells[i].Paragraphs[0];
                    par.Append(_controller.PstData.PstFileData.SectData[_sectList[k]].StandardJudge.AC.ToString("f1"));
                    par.Font(fontF);
                    par.FontSize(fontSize);
                    par.Alignment = Alignment.center;
                    // Moves to the next section once both of its columns are written.
                    k++;
                }
            }
            // The title cells are merged in pairs from the right, so earlier merges do not shift
            // the indices of later ones.
            tableSmall.Rows[0].MergeCells(4, 5);
            tableSmall.Rows[0].MergeCells(2, 3);
            tableSmall.Rows[0].MergeCells(0, 1);

            return true;
        }
        /// <summary>
        /// Exports every data file with the mode 7 pages, titled with the result heading and built
        /// by reportWordPileUltrasonicTestingReport2_Do.
        /// </summary>
        public bool ExportWordMode7_Do(string[] dataFileNames, string fileName)
        {
            return exportWordFiles_Do(dataFileNames, fileName, (document, i) => exportWordModel7_Do(document, i));
        }
        /// <summary>
        /// The single-pile reports (mode 2) of every data file in one document: the pages of mode 7
        /// with the pile's own data table. The main window builds this report with neither a
        /// controller nor a layout; the saved report layout serves then, as in the print dialog.
        /// </summary>
        public bool ExportWordMode2_Do(string[] dataFileNames, string fileName)
        {
            if (LayoutArgs == null)
            {
                // Without a layout, a new report built from the saved layout and the current
                // controller does the export, and its result is returned.
                return new CPSTReport(FENROZOFrmPrint.ReadLayout(), _controller).ExportWordMode2_Do(dataFileNames, fileName);
            }
            return exportWordFiles_Do(dataFileNames, fileName, (document, i) => exportWordModel7_Do(document, i, true));
        }
        /// <summary>
        /// Exports every data file into one document, each file's pages by exportFile (the document,
        /// the file's index). A file whose data cannot be loaded is reported and skipped. Any
        /// exception is shown and makes the method return false. The saved document is opened only
        /// on success.
        /// </summary>
        private bool exportWordFiles_Do(string[] dataFileNames, string fileName, Func<DocX, int, bool> exportFile)
        {
            bool result = false;
            // initFactor runs once per export, before the document is created and before any page
            // is built.
            initFactor(_dpi);
            try
            {
                using (DocX document = DocX.Create(fileName, Xceed.Document.NET.DocumentTypes.Document))
                {
                    // The header and footer are added once, before the pages of the first file.
                    insertHeaderFooter(document);

                    for (int i = 0; i < dataFileNames.Count(); i++)
                    {
                        // _controller is replaced for each file, and every page builder reads the
                        // current file's data through it.
                        _controller = new CPSTController(dataFileNames[i]);
                        // The new controller is never null here, so the check depends on PstData.
                        // A file without data shows an error box and the loop goes on to the next
                        // file.
                        if (_controller?.PstData == null)
                        {
                            MessageBox.Show(dataFileNames[i] + Resources.Fenrozo_String_FileError, Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            continue;
                        }
                        // The bool from exportFile is not checked, so a file that yields no pages
                        // adds nothing and the export continues.
                        exportFile(document, i);
                    }
                    // _curPageIndex keeps counting across all files during the export and is reset
                    // only here, once every file is done.
                    _curPageIndex = 0;
                    // A 1 pt empty paragraph closes the document, so it ends with a paragraph
                    // after the last table.
                    document.InsertParagraph("").FontSize(1.0d);
                    document.Save();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                MessageBox.Show(ex.Message, Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
            }
            // The report is opened only after the using block has disposed the document, and only
            // if saving succeeded.
            if (result)
            {
                openReport(fileName);
            }
            return result;
        }
        /// <summary>
        /// Resets the page and section state for one file and keeps only enabled sections. It
        /// returns false without writing anything when the layout gives no pages. singlePile
        /// writes the single-pile report's pages.
        /// </summary>
        private bool exportWordModel7_Do(DocX document, int indx, bool singlePile = false)
        {
            // Page and section state left from the previous file is cleared. _curPageIndex is not
            // cleared, so page numbers continue from the previous file.
            _pageCount = 0;
            _dataSeq.Clear();
            _sectCnt = 0;
            _sectList.Clear();
            _curAnaViewIndex = 0;
            // _sectList holds the ListSectInfo indices of enabled sections only; disabled sections
            // are skipped on every page.
            for (int i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                if(_controller.ListSectInfo[i].Enable)
                _sectList.Add(i);
            }
            _sectCnt = _sectList.Count;
            // These fixed values overwrite the shared layout. They remain in LayoutArgs after the
            // export, and getWavePageCnt and getWavePerPage read the layout afterwards.
            LayoutArgs.WavePerPageIndex = 2;
            LayoutArgs.dataSummary.ALineWidth = 1;
            LayoutArgs.dataSummary.VLineWidth = 1;
            LayoutArgs.dataSummary.PSDLineWidth = 1;
            LayoutArgs.dataSummary.FLineWidth = 1;
            LayoutArgs.WaveViewTypeIndex = 0;

            // Each page adds a 1 to _dataSeq, so _dataSeq ends with one entry per page.
            for (int i = 0; i < getWavePageCnt(); i++)
            {
                _pageCount++;
                _dataSeq.Add(1);
            }
            if (_pageCount == 0)
            {
                return false;
            }

            // The progress window's last argument is the 1-based number of the file being
            // exported.
            FENROZOFrmProgress frmPgb = new FENROZOFrmProgress(0, _pageCount,indx+1);
            frmPgb.Show();
            for (int i = 0; i < _pageCount; i++)
            {
                // _curPageIndex is increased before the title is inserted, so the first page is
                // numbered 1.
                _curPageIndex++;
                if (singlePile)
                {
                    insertTitle(document, Resources.CPSTReport_ReportTitle_1);
                    reportWordPileUltrasonicTestingReport1_Do(document);
                }
                else
                {
                    insertTitle(document, Resources.CPSTReport_JiaojianResult);
                    reportWordPileUltrasonicTestingReport2_Do(document, i);
                }
                // _curAnaViewIndex moves to the next section window for the following page.
                _curAnaViewIndex++;
                frmPgb.SetProgressBarPos(i + 1);
            }
            frmPgb.Close();
            return true;
        }
    }
}
