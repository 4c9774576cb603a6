/*
 * Builds a pile ultrasonic test report in a Word document with the Xceed DocX library, one data
 * file after another. ExportWordMode8_Do creates and saves the document, loads a CPSTController
 * per file into the shared _controller field, and hands each file to exportWordModel8_Do.
 * reportWordPileUltrasonicTestingReport3_Do sets _curAnaViewIndex and then calls
 * reportWordPileUltrasonicTestingReport2_Do, which lays out one fifteen-row, eight-column table.
 * That table holds project fields from the controller's job info or its locked values, a sector
 * map picture, a nested table of per-section velocity and amplitude statistics, and a full-width
 * summary chart drawn into an EMF file. The fields _controller, _curAnaViewIndex, _sectList and
 * _drawRect are read as shared state, so the controller must be loaded and the view index set
 * before a table is built.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xceed.Document.NET;
using Xceed.Words.NET;
using TorleRo.Algorithm;
namespace TorleRo.pstReport
{
    public partial class CPSTReport
    {
        /// <summary>
        /// Appends one report table to the document and fills it; the index argument is not read,
        /// because the section group comes from _curAnaViewIndex. Rows 0–7 carry label/value pairs,
        /// rows 8–13 a nested statistics table, and row 14 the summary chart. Cells are addressed
        /// by their unmerged indices, so all text is written before the merges near the end. The
        /// method always returns true; failures reach the caller as exceptions.
        /// </summary>
        private bool reportWordPileUltrasonicTestingReport2_Do(DocX document,int index)
        {
            //初始化
            Xceed.Document.NET.Font defFont = new Xceed.Document.NET.Font(Properties.Resources.Fenrozo_Font_0);
            // Font size in points; rowHeight below is twice this, 18.
            int defFontSize = 9;//五号
            // Falls back to 15 when no layout arguments are set; it is used only to reserve title
            // room in the chart row height.
            int tableTitleFontSize = LayoutArgs != null ? LayoutArgs.Title.Size : 15;
            int tableRow = 15;//行
            int tableColum = 8;//列
            //表格线设置
            Border single = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
            //插入表格
            Table table = document.InsertTable(tableRow, tableColum);
            table.SetBorder(TableBorderType.InsideH, single);
            table.SetBorder(TableBorderType.InsideV, single);
            table.SetBorder(TableBorderType.Top, single);
            table.SetBorder(TableBorderType.Left, single);
            table.SetBorder(TableBorderType.Bottom, single);
            table.SetBorder(TableBorderType.Right, single);

            // Only left and right padding is narrowed; top and bottom keep the document default.
            table.SetTableCellMargin(TableCellMarginType.left, 2);//left
            table.SetTableCellMargin(TableCellMarginType.right, 2);//right
            //等分表格宽度(pageWidth = pageHeight - Margin)
            double tableHeight = (document.PageHeight - document.MarginTop - document.MarginBottom);//页布局就用文档的宽度
            double tableWidth = (document.PageWidth - document.MarginLeft - document.MarginRight);
            double rowHeight = defFontSize * 2;
            // Eight equal columns: for example, a usable width of 480 gives a cellWidth of 60,
            // which also sizes the square sector map and the nested table's columns.
            double cellWidth = tableWidth / tableColum;
            //设置列宽度
            for (int loop = 0; loop < tableColum; loop++)
            {
                table.SetColumnWidth(loop, cellWidth);
            }

            //设置单元格垂直对齐方式
            for (int loopCol = 0; loopCol < tableColum; loopCol++)
            {
                for (int loopRow = 0; loopRow < tableRow; loopRow++)
                {
                    // Set on every cell while the grid is still unmerged.
                    table.Rows[loopRow].Cells[loopCol].VerticalAlignment = VerticalAlignment.Center;
                }
            }
            // The last two rows keep their own heights. Row 14 gets the chart height later, and
            // the nested-table loop below resizes rows 8-13 anyway.
            for (int loop = 0; loop < tableRow - 2; loop++)
            {
                table.Rows[loop].Height = rowHeight;
            }
            // prjcfg is a local alias of _controller.PrjCfg; some lines below read the same values
            // through _controller.PrjCfg directly.
            CPstPrjCfg prjcfg = _controller.PrjCfg;
            // rowIndex advances once per printed row; rows 0–5 write only cells 0, 1, 4 and 5
            // because columns 1–3 and 5–6 are merged there at the end.
            int rowIndex = 0;
            Paragraph para;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.Fenrozo_TblHead_ProName);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[1].Paragraphs[0];
            para.Append(prjcfg.JobInfo.PrjName);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[4].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_PileName);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[5].Paragraphs[0];
            para.Append(prjcfg.JobInfo.PileNO);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_ProAddr);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[1].Paragraphs[0];
            // When the Company lock flag is set, the locked values replace the job info fields;
            // that one flag gates the address, construction unit, builder, supervisor and company
            // alike.
            if (_controller.LockedParam.Company.islock)
            {
                para.Append(_controller.LockedParam.PrjAdd.Item.ToString());
            }
            else
            {
                para.Append(prjcfg.JobInfo.PrjAddress);
            }
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[4].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_DesignedStrength);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[5].Paragraphs[0];
            ConcreteNameList li = new ConcreteNameList();
            // Design strength is a key into the ConcreteNameList table, and the looked-up entry is
            // printed instead of the raw number.
            para.Append(li.ht[prjcfg.JobInfo.DesignStrength].ToString());
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_ConstructionUnit);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[1].Paragraphs[0];
            if (_controller.LockedParam.Company.islock)
            {
                para.Append(_controller.LockedParam.Construction.Item.ToString());
            }
            else
            {
                para.Append(prjcfg.JobInfo.Construction);
            }
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[4].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_FillDate);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[5].Paragraphs[0];
            para.Append(prjcfg.JobInfo.BuildingDate.ToString(Properties.Resources.Fenrozo_String_DateFmt));
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_BuildUnit);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[1].Paragraphs[0];
            if (_controller.LockedParam.Company.islock)
            {
                para.Append(_controller.LockedParam.Builder.Item.ToString());
            }
            else
            {
                para.Append(prjcfg.JobInfo.Builder);
            }
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[4].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_SingleReport_6);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[5].Paragraphs[0];
            // The test date has its own lock flag, separate from Company; a locked value is cast
            // to DateTime before formatting with the resource date format.
            para.Append((_controller.LockedParam.TestDate.islock==true?(DateTime)_controller.LockedParam.TestDate.Item:_controller.PrjCfg.JobInfo.TestTime).ToString(Properties.Resources.Fenrozo_String_DateFmt));
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_ManageUnit);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[1].Paragraphs[0];
            if (_controller.LockedParam.Company.islock)
            {
                para.Append(_controller.LockedParam.Supervisor.Item.ToString());
            }
            else
            {
                para.Append(prjcfg.JobInfo.Supervisor);
            }
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[4].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_BuildPL);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[5].Paragraphs[0];
            // Two decimals plus "m", for example 12.5 becomes "12.50m".
            para.Append(prjcfg.JobInfo.PileLen.ToString("F2") + "m");
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_SingleReport_4);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[1].Paragraphs[0];
            if (_controller.LockedParam.Company.islock)
            {
                para.Append(_controller.LockedParam.Company.Item.ToString());
            }
            else
            {
                para.Append(prjcfg.JobInfo.Company);
            }
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[4].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_TestPL_1);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[5].Paragraphs[0];
            para.Append(prjcfg.JobInfo.PileLen.ToString("F2") + "m");
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_DesignDiam);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[1].Paragraphs[0];
            string txt = _controller.PrjCfg.JobInfo.PileD.ToString("F0") + "mm";
            // Shape 0 prints the circle label and one size, such as "800mm"; shape 1 prints PileD
            // twice as square sides; any other shape prints PileD by PileD2, such as "400*600mm".
            if (_controller.PrjCfg.JobInfo.PileShape == 0)
            {
                txt = Properties.Resources.CPSTReport_Circle + string.Format("{0:F0}mm", prjcfg.JobInfo.PileD);
            } 
            else if (_controller.PrjCfg.JobInfo.PileShape == 1)
            {
                txt = Properties.Resources.CPSTReport_Square + string.Format("{0:F0}*{1:F0}mm", prjcfg.JobInfo.PileD,prjcfg.JobInfo.PileD);
            }
            else
            {
                txt = Properties.Resources.CPSTReport_Square + string.Format("{0:F0}*{1:F0}mm", prjcfg.JobInfo.PileD, _controller.PrjCfg.JobInfo.PileD2);
            }

            para.Append(txt);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            // Rows 6 and 7 are not merged across columns 1–3, so they hold a third label/value
            // pair in cells 2 and 3.
            para = table.Rows[rowIndex].Cells[2].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_IntegrityClass);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[3].Paragraphs[0];
            IntegrityNameList il = new IntegrityNameList();
            int integrityTmp = prjcfg.JobInfo.Integrity;
            // The integrity index selects a name, and the class suffix resource is appended with
            // no separator.
            txt = string.Format("{0}{1}", il.ht[integrityTmp], Properties.Resources.CPSTReport_Class);
            para.Append(txt);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[4].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_TestStandard);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[5].Paragraphs[0];
            StandardNameList sl = new StandardNameList();
            int standardTmp = _controller.PrjCfg.SampleInfo.Standard;
            // The standard index comes from SampleInfo, not from JobInfo.
            para.Append(sl.ht[standardTmp].ToString());
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.Fenrozo_TblHead_Device);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[1].Paragraphs[0];
            para.Append(_controller.FileInfo.SoftName);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[2].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_PileType);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[3].Paragraphs[0];
            PileTypeList pl = new PileTypeList();
            // The pile type index is mapped to its name through PileTypeList.
            para.Append(pl.ht[_controller.PrjCfg.JobInfo.PileType].ToString());
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[4].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_DeviceNo);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            para = table.Rows[rowIndex].Cells[5].Paragraphs[0];
            para.Append(prjcfg.JobInfo.DeviceNo);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            // Rows 8–13 get only a label in cell 0; their values come from the nested table placed
            // later in merged cells 1–7. Row 8 lines up with the nested row of section names and
            // pipe spacing.
            para.Append(Properties.Resources.CPSTReport_PileDistance);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.CPSTReport_SingleReport_15);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            // Rows 10–13 line up with nested rows 2–5: average, critical value, standard deviation
            // and dispersion.
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.Fenrozo_String_Average);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.Fenrozo_String_Critical);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.Fenrozo_String_SD);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            para = table.Rows[rowIndex].Cells[0].Paragraphs[0];
            para.Append(Properties.Resources.Fenrozo_String_Dispersion);
            para.Font(defFont);
            para.FontSize(defFontSize);
            para.Alignment = Alignment.center;
            rowIndex++;
            // Row 14 becomes one cell spanning all eight columns, for the chart.
            table.Rows[rowIndex].MergeCells(0, tableColum - 1);
            Cell cell = table.Rows[rowIndex].Cells[0];
            // The chart row takes the page height left after the other 14 rows at rowHeight and a
            // title allowance; for example, a height of 700 gives 700 − 18×14 − 15×_factorBlod =
            // 448 − 15×_factorBlod.
            double tableCellHeightMax = tableHeight
                                        - rowHeight * (tableRow - 1)
                                        - tableTitleFontSize * _factorBlod;
            table.Rows[rowIndex].Height = tableCellHeightMax;
            float h = (float)tableHeight;
            float w = (float)tableWidth;
            w *= 0.9f;
            // Height and width are passed swapped on purpose, so the chart bitmap is drawn tall.
            // Its width is the usable page height, and its height is 90% of the usable page width.
            // The picture is then placed into the row at chart-row height by full table
            // width.
            _drawRect = new RectangleF(0, 0, h, w);
            // The bitmap only supplies the reference Graphics for createPicture; it is disposed
            // once the metafile is closed.
            var bitmap = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
            Graphics dc = Graphics.FromImage(bitmap);
            var emfPath1 = createEmfPath("emf");
            // Bounds are divided by the screen scale factors, so the metafile size does not grow
            // with display scaling.
            RectangleF boundsRect = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
            //创建emf文件
            System.Drawing.Image metaFile = createPicture(emfPath1, dc, boundsRect);
            Graphics graph = Graphics.FromImage(metaFile);
            //使用metaFile
            graph.Clear(Color.White);
            graph.PageUnit = GraphicsUnit.Pixel;
            graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            printPSTSummary(ref graph);
            // A thin black frame one pixel inside the bitmap edges.
            graph.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, bitmap.Width - 1, bitmap.Height - 1);
            graph.Save();
            // graph is disposed and closePicture is called before the EMF path goes to AddImage,
            // so the drawing is complete when it is added.
            graph.Dispose();
            closePicture(metaFile);
            dc.Dispose();
            bitmap.Dispose();
            para = cell.Paragraphs[0];
            //设置段落字体样式
            para.Font(defFont);
            para.FontSize(defFontSize);
            var img = document.AddImage(emfPath1);
            // CreatePicture takes height first, so the picture fills the chart row:
            // tableCellHeightMax tall and the full table width.
            var pct = img.CreatePicture(((int)tableCellHeightMax), (int)tableWidth);
            para.AppendPicture(pct);
            
            //作扇形图
            int sectMapLength = (int)cellWidth;//计算宽度小高度长的总是有限制的
            bitmap = new Bitmap(sectMapLength, sectMapLength, PixelFormat.Format24bppRgb);
            dc = Graphics.FromImage(bitmap);
            emfPath1 = createEmfPath("emf");
            boundsRect = new RectangleF(0, 0, sectMapLength / PrimaryScreen.ScaleX, sectMapLength / PrimaryScreen.ScaleY);
            //创建emf文件
            metaFile = createPicture(emfPath1, dc, boundsRect);
            graph = Graphics.FromImage(metaFile);
            //使用metaFile
            graph.Clear(Color.White);
            graph.PageUnit = GraphicsUnit.Pixel;
            graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            _drawRect = new RectangleF(0, 0, bitmap.Width, bitmap.Height);
            // The sector map is drawn from the pile shape, sample angle, channel list and
            // direction name.
            var sectMap = new CPSTSectMap(graph, _drawRect);
            sectMap.DrawSectMap(prjcfg.JobInfo.PileShape, prjcfg.SampleInfo.Angle, prjcfg.ChInfoList, null, _controller.PrjCfg.JobInfo.DirectionName, _controller);
            graph.Save();
            graph.Dispose();
            closePicture(metaFile);
            dc.Dispose();
            bitmap.Dispose();
            // Column 7 of rows 0–7 is merged vertically before any merge within a row, while index
            // 7 still names that column.
            table.MergeCellsInColumn(tableColum - 1, 0, 7);
            Cell cellSects = table.Rows[0].Cells[7];
            para = cellSects.Paragraphs[0];
            img = document.AddImage(emfPath1);
            // A square picture one column wide.
            pct = img.CreatePicture(((int)cellWidth), ((int)cellWidth));
            para.AppendPicture(pct);
            // Cells 5–6 are merged first; merging 1–3 first would move cells 5 and 6 down to
            // indices 3 and 4.
            for (int j = 0; j < 8; j++)
            {
                table.Rows[j].MergeCells(5, 6);
            }
            // Only rows 0–5 merge 1–3; rows 6 and 7 keep separate cells for their extra pair.
            for (int j = 0; j < 6; j++)
            {
                table.Rows[j].MergeCells(1, 3);
            }
            // Each of rows 8–13 becomes a label plus one wide cell, and those wide cells are then
            // merged down into cell 1 of row 8, which hosts the nested table.
            for (int j = 8; j <= 13; j++)
            {
                table.Rows[j].MergeCells(1, tableColum - 1);
            }
            table.MergeCellsInColumn(1, 8, 13);
            int sectCount = _controller.ListSectInfo.Count;
            int sectColumCount = 6;
            Cell cellSectInfo = table.Rows[8].Cells[1];
            // The nested table is 6 rows by 6 columns, with two columns per section for velocity
            // and amplitude, so three sections fit.
            Table sectInfoTable = cellSectInfo.Paragraphs[0].InsertTableBeforeSelf(6, sectColumCount);
            sectInfoTable.Alignment = Alignment.center;
            Border borderSectInfo = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
            sectInfoTable.SetBorder(TableBorderType.InsideH, borderSectInfo);
            sectInfoTable.SetBorder(TableBorderType.InsideV, borderSectInfo);
            sectInfoTable.SetTableCellMargin(TableCellMarginType.bottom, 0);
            sectInfoTable.SetTableCellMargin(TableCellMarginType.top, 0);
            sectInfoTable.SetTableCellMargin(TableCellMarginType.left, 0);
            sectInfoTable.SetTableCellMargin(TableCellMarginType.right, 0);
            // The nested table spans the seven merged outer columns, split six ways; a cellWidth
            // of 60 gives 70 per nested column.
            double cellInfoWidth = cellWidth * (tableColum - 1) / sectColumCount;

            for (int j = 0; j < sectColumCount; j++)
            {
                sectInfoTable.SetColumnWidth(j, cellInfoWidth);
                for (int i = 0; i < 6; i++)
                {
                    sectInfoTable.Rows[i].Cells[j].VerticalAlignment = VerticalAlignment.Center;
                }
            }
            // Nested and outer rows get the same height so each outer label in column 0 stays
            // level with its nested row; a rowHeight of 18 gives about 15.43.
            double sectTableCellHeight = rowHeight*6/7;
            for (int j = 0; j < 6; j++)
            {
                sectInfoTable.Rows[j].Height = sectTableCellHeight;
                table.Rows[8 + j].Height = sectTableCellHeight;
            }
            // Nested row 1 holds the Vs/A labels and is doubled, and outer row 9 is doubled to
            // match.
            sectInfoTable.Rows[1].Height = sectTableCellHeight * 2;
            table.Rows[9].Height = sectTableCellHeight * 2;
            int perPageCount = getSectDivide();
            int wavePerPage = getWavePerPage(LayoutArgs);
            // Selects this page's sections. For example, perPageCount 3, wavePerPage 3 and
            // _curAnaViewIndex 4 give 4/3 = 1, so startIndex is 3 and the page shows
            // _sectList[3..5]; integer division drops the remainder.
            int startIndex = (_curAnaViewIndex / perPageCount) * wavePerPage;
            int pos = 0;
            // Names go into even columns only, because each pair is merged last. If wavePerPage
            // is more than 3, col*2 goes past the six columns.
            for (int col = 0,loopSectCount=startIndex; col < wavePerPage; col++,loopSectCount++)
            {
                // When there are fewer sections than wavePerPage, the rest of the columns stay
                // blank.
                if (loopSectCount >= _sectList.Count) break;
                // The section name, a colon and the pipe spacing, such as "name:250mm".
                var strSect = _controller.GetSectName(_sectList[loopSectCount]) + ":" + _controller.ListSectInfo[_sectList[loopSectCount]].PipeSpacing + "mm";
                para = sectInfoTable.Rows[pos].Cells[col*2].Paragraphs[0];
                para.Append(strSect);
                para.Font(defFont);
                para.FontSize(defFontSize);
                para.Alignment = Alignment.center;
            }
            pos++;
            // col covers both columns of each section: col/2 picks the section, even col is its
            // velocity column and odd col its amplitude column; col 3, for example, is the
            // amplitude of section startIndex + 1.
            for (int col = 0; col < wavePerPage * 2; col++)
            {
                int loopSectCount = startIndex + col / 2;
                if (loopSectCount >= _sectList.Count) break;

                if (col%2 == 0)
                {
                    //声速
                    var vc = _controller.PstData.GetVData(_sectList[loopSectCount]);
                    para = sectInfoTable.Rows[pos].Cells[col].Paragraphs[0];
                    // LayoutArgs is dereferenced here with no null check, unlike for the title size.
                    // Unit 1 shows the velocities below multiplied by 1000, in m/s.
                    float vFactor = LayoutArgs.unitformat.WaveVelocityUnit == 1 ? 1000 : 1;
                    if (LayoutArgs.unitformat.WaveVelocityUnit == 0)
                    {
                        para.Append(Properties.Resources.CPSTReport_Vs);
                    }
                    else
                    {
                        para.Append(Properties.Resources.CPSTReport_Vs_m);
                    }

                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                    para = sectInfoTable.Rows[pos+1].Cells[col].Paragraphs[0];
                    // Rows pos+1 to pos+4, which are nested rows 2–5, take the average, critical
                    // value, standard deviation and coefficient, each multiplied by vFactor and
                    // printed with three decimals.
                    para.Append((vc.Average() * vFactor).ToString("f3"));
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                    para = sectInfoTable.Rows[pos+2].Cells[col].Paragraphs[0];
                    para.Append((_controller.PstData.PstFileData.SectData[_sectList[loopSectCount]].StandardJudge.VC * vFactor).ToString("f3"));
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                    var sd = CPSTAlgorithm.StDev(vc);
                    para = sectInfoTable.Rows[pos+3].Cells[col].Paragraphs[0];
                    para.Append((sd * vFactor).ToString("f3"));
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                    var cov = CPSTAlgorithm.CoefficentOfVariation(vc, 3);
                    para = sectInfoTable.Rows[pos+4].Cells[col].Paragraphs[0];
                    // The coefficient from CoefficentOfVariation with 3 as its second argument is
                    // divided by 100 before printing; 4.2 prints as 0.042.
                    para.Append((cov/100).ToString("f3"));
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                }
                else
                {
                    // Amplitude values are printed unscaled: the average and critical value with
                    // one decimal, the standard deviation and coefficient with three.
                    var ac = _controller.PstData.GetADbData(_sectList[loopSectCount]);
                    para = sectInfoTable.Rows[pos].Cells[col].Paragraphs[0];
                    para.Append(Properties.Resources.CPSTReport_A);
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                    para = sectInfoTable.Rows[pos+1].Cells[col].Paragraphs[0];
                    para.Append(ac.Average().ToString("f1"));
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                    para = sectInfoTable.Rows[pos+2].Cells[col].Paragraphs[0];
                    para.Append(_controller.PstData.PstFileData.SectData[_sectList[loopSectCount]].StandardJudge.AC.ToString("f1"));
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                    var sd = CPSTAlgorithm.StDev(ac);
                    para = sectInfoTable.Rows[pos+3].Cells[col].Paragraphs[0];
                    para.Append(sd.ToString("f3"));
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                    var cov = CPSTAlgorithm.CoefficentOfVariation(ac, 3);
                    para = sectInfoTable.Rows[pos+4].Cells[col].Paragraphs[0];
                    para.Append((cov / 100).ToString("f3"));
                    para.Font(defFont);
                    para.FontSize(defFontSize);
                    para.Alignment = Alignment.center;
                }

            }
            // Merges (4,5), then (2,3), then (0,1) in row 0 so each section name spans its two
            // columns; going from right to left keeps the lower indices valid after each merge.
            for (int loop = sectColumCount - 2; loop >= 0; loop -= 2)
            {
                sectInfoTable.Rows[0].MergeCells(loop, loop + 1);

            }
            return true;
        }

        /// <summary>
        /// The opening page of a pile in Word mode 8: the result table of
        /// reportWordPileUltrasonicTestingReport2_Do for the page group index (0, the first
        /// sections); the curve pages that follow start their own count.
        /// </summary>
        private bool reportWordPileUltrasonicTestingReport3_Do(DocX document, int index)
        {
            // Report2 reads this field, not its index argument, to choose the sections, so it must
            // be set before the call.
            _curAnaViewIndex = index;
            return reportWordPileUltrasonicTestingReport2_Do(document, index);
        }

        public bool ExportWordMode8_Do(string[] dataFileNames, string fileName)
        {
            bool result = false;
            // initFactor runs once per export with _dpi, before any page is laid out.
            initFactor(_dpi);
            try
            {
                // The file at fileName is written only by the Save call below.
                var document = DocX.Create(fileName);
                insertHeaderFooter(document);
                // Each file replaces _controller, which the page builders read, so one file's
                // pages are finished before the next file loads.
                for (var loop = 0; loop < dataFileNames.Count(); loop++)
                {
                    _controller = new CPSTController(dataFileNames[loop]);

                    //check
                    if (_controller?.PstData == null)
                    {
                        MessageBox.Show(dataFileNames[loop] + Properties.Resources.Fenrozo_String_FileError,
                            Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        continue;
                    }

                    // loop is the file's position in dataFileNames, so skipped files still count
                    // in it.
                    exportWordModel8_Do(document, loop, fileName);
                }
                _curPageIndex = 0;
                // A one-point empty paragraph ends the body after the last table.
                document.InsertParagraph("").FontSize(1);
                document.Save();
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                MessageBox.Show(e.Message, Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
            if (result)
            {
                // The report is opened only after a successful save.
                openReport(fileName);
            }
            return result;
        }
    }
}
