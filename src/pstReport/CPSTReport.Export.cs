/*
 * Turns the controller's pile test data into report files. The Excel path builds an HSSF workbook
 * with one sheet, where each enabled section gets its own column block holding its title, an
 * optional statistics table and a depth-by-depth data table. The Word path first counts pages,
 * then for each entry of _dataSeq adds a title and a page. Each page is a GDI+ drawing saved to an
 * EMF or BMP file and inserted under the layout's table head at the page width. Each page builder
 * sets _drawRect before inserting its picture, and wordMode1EditTableHeadEx sizes the picture from
 * it, so that rectangle must be set first. SetTableHeadVal fills the head values from the file in
 * _controller.
 */
using NPOI.HPSF;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.Record.Chart;
using Xceed.Words.NET;
using Xceed.Document.NET;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TorleRo.Algorithm;

namespace TorleRo.pstReport
{
    public partial class CPSTReport
    {
        /// <summary>
        /// Set by each Word page builder to the drawing size. wordMode1EditTableHeadEx later reads
        /// its height-to-width ratio, so it must describe the picture about to be inserted.
        /// </summary>
        private RectangleF _drawRect;    //绘图区域

        public CReportLayoutArgs LayoutArgs;    //报表参数

        private PrintDocument _printDoc;    //纸张文档

        private printPreviewDlg _printPrevDlg;    //预览对话框

        private PrintDialog _printDlg;    //打印对话框

        private PageSetupDialog _pageSetDlg;    //纸张设置对话框

        private PageSettings _pageSetting;    //纸张参数

        /// <summary>
        /// Set by calPageCount; it bounds the Word page loop and the range of the progress form.
        /// </summary>
        private int _pageCount = 0;    //打印总页数

        /// <summary>
        /// Indexed by page number in wordMode1Pages: 1 picks wordMode1PSTSummary, 2
        /// wordMode1WaveList, 3 wordMode1DataTab and 4 wordMode1GreyPic; any other value adds no
        /// page content.
        /// </summary>
        private List<int> _dataSeq;    //打印数据顺序

        private List<int> _sectList;    //按截面参数打印

        /// <summary>
        /// Source of the section lists, sample gap, per-section data series and project settings
        /// that both exports read.
        /// </summary>
        private CPSTController _controller;    //系统控制器

        private string _headerTextSuffix; //文档Header文本后缀信息

        //参数
        private float _minDepth;//文档深度最小值
        /// <summary>
        /// Handed to initFactor when a Word export starts, which derives the pixel, point and
        /// millimetre factors from it.
        /// </summary>
        private float _dpi;    //分辨率

        //---------------------------------------------

        public bool ExportExcelMode1(bool isNPOI, string filename)
        {
            return ExportExcelMode1_Np(filename);
        }

        /// <summary>
        /// Writes the Excel export to filename and opens it on success. A progress form with range
        /// 0 to 3 is stepped to 1 before the sheet is built and to 2 before writing. Any exception
        /// from either step is shown in a message box and the method returns false.
        /// </summary>
        public bool ExportExcelMode1_Np(string filename)
        {
            bool retval = false;

            HSSFWorkbook hssfworkbook = new HSSFWorkbook();

            var dsi = PropertySetFactory.CreateDocumentSummaryInformation();

            dsi.Company = TorleRo.Properties.Resources.CPSTReport_2;

            hssfworkbook.DocumentSummaryInformation = dsi;

            var si = PropertySetFactory.CreateSummaryInformation();

            si.Subject = TorleRo.Properties.Resources.CPSTReport_3;//"PST Export Datas";

            hssfworkbook.SummaryInformation = si;

            FENROZOFrmProgress progress = new FENROZOFrmProgress(0, 3);

            progress.Show();

            try
            {
                progress.SetProgressBarPos(1);

                excelMode1Table(hssfworkbook);

                progress.SetProgressBarPos(2);

                // FileMode.Create replaces an existing file of the same name, and the using block
                // releases the stream even if Write throws.
                using (FileStream file = new FileStream(filename, FileMode.Create))
                {
                    hssfworkbook.Write(file);
                    file.Close();
                }

                retval = true;
            }
            catch (Exception e)
            {
                retval = false;

                MessageBox.Show(e.Message, TorleRo.Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

            // Reached after success and after a caught failure alike, so the progress form closes
            // in both cases.
            progress.Close();

            // The report is opened only after the workbook was fully written.
            if (retval == true) openReport(filename);

            return retval;
        }

        /// <summary>
        /// Builds the section sheet: all rows are created once, then each enabled section writes
        /// its title, statistics and data table into its own column block. Every block starts at
        /// seq * (_curSectItmeCnt + 1), leaving one blank column between sections. If
        /// _curSectItmeCnt were 5, the first enabled section would fill columns 0 to 4 and the
        /// second columns 6 to 10.
        /// </summary>
        private void excelMode1Table(HSSFWorkbook hssfworkbook)
        {
            //截面数据

            ISheet sheet = hssfworkbook.CreateSheet(TorleRo.Properties.Resources.CPSTReport_4);//截面数据
            
            // Max over an empty section list throws, which the caller's catch turns into an error
            // message.
            var listSect = _controller.ListSectData;

            // Depth step between data rows; a Gap of 250 gives 0.25.
            float interval = _controller.Gap / 1000.0f;

            // All rows are created up front from the deepest section's depth, plus 20 rows of
            // headroom for the header and statistics rows. The later editors only index into this
            // list, so every section's rows fit in it.
            int rowCnt = (int)Math.Round(listSect.Max(s => s.SectInfo.DestStartDepth) / interval) + 20;

            // Worked count: a deepest DestStartDepth of 12.0 with interval 0.25 gives round(48) +
            // 20 = 68 rows, numbered 0 to 67.
            List<IRow> rowList = new List<IRow>();

            for(int ino = 0;ino < rowCnt;ino++)
            {
                rowList.Add(sheet.CreateRow(ino));
            }

            int sn = 0;
            int seq = 0;

            // sn indexes ListSectData, while seq picks the column block. A disabled section takes
            // no block, so the enabled sections sit side by side.
            while (sn < _controller.ListSectData.Count)
            {
                //跳过启用状态为假的截面
                if (!_controller.ListSectData[sn].SectInfo.Enable)
                {
                    sn++;
                    continue;
                }
                else
                {
                    //编辑截面编号
                    excelMode1EditSectNo(hssfworkbook, sheet, rowList, sn, seq);

                    //编辑统计表格
                    excelMode1EditStatisticsTable(rowList, sn, seq);

                    //编辑数据表格(表头+数据)
                    excelMode1EditTableVal(rowList, sn, seq);
                }

                // Both counters advance after an enabled section, so seq equals the number of
                // enabled sections written so far.
                sn++;
                seq++;

            }//循环截面序号
        }

        /// <summary>
        /// Writes row 0 of the section's block: the section name, the pile-distance label and the
        /// pipe spacing with no decimals followed by " mm". The text is merged across the block's
        /// _curSectItmeCnt columns and centred. The name comes from ListSectData and the spacing
        /// from ListSectInfo at the same index, so the two lists must stay aligned.
        /// </summary>
        private void excelMode1EditSectNo(HSSFWorkbook hssfworkbook, ISheet sheet, List<IRow> rowList, int sectNo, int idx)
        {
            int row = 0;

            int col = 0;

            //-----------------------------

            string strText;

            CPstSectData sectData = _controller.ListSectData[sectNo];

            var sectName = sectData.SectInfo.SectName;

            strText = sectName + TorleRo.Properties.Resources.CPSTReport_SectPileDist + _controller.ListSectInfo[sectNo].PipeSpacing.ToString("F0") + " mm";

            col = idx * (_curSectItmeCnt + 1);

            IRow tmpRow = rowList[row];

            ICell cell = tmpRow.CreateCell(col);

            cell.SetCellValue(strText);

            //合并单元格

            int result = sheet.AddMergedRegion(new CellRangeAddress(row, row, col, col + _curSectItmeCnt - 1));

            // A new style object is created for every section title and attached only to the first
            // cell of the merged range.
            ICellStyle style = hssfworkbook.CreateCellStyle();
            style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            cell.CellStyle = style;

        }

        /// <summary>
        /// Writes rows 1 to 7 of the block: a header row, then max, min, average, standard
        /// deviation, dispersion and criterion rows, each labelled in the block's first column. The
        /// four value columns carry, in order, the V, ADb, T and PSD statistics. The deviation and
        /// dispersion rows stop after T, and the criterion row after the second column. Values are
        /// stored as formatted text, not as numbers.
        /// </summary>
        private void excelMode1EditStatisticsTable(List<IRow> rowList, int sectNo, int idx)
        {
            // When statistics are hidden nothing is written here, and excelMode1EditTableVal
            // starts its table at row 1 instead of 9.
            if (LayoutArgs.dataTable.showStatistic == false) return;

            int tRow = 1; //表头 统计表格行序号

            int col = 1; //表头 统计表格列序号

            string strVal;

            List<float> vData = null;
            List<float> adbData = null;
            List<float> tData = null;
            List<float> psdData = null;

            // Max, Min and Average below throw on an empty list, so each enabled section needs at
            // least one value in every series.
            vData = _controller.PstData.GetVData(sectNo);
            adbData = _controller.PstData.GetADbData(sectNo);
            tData = _controller.PstData.GetTData(sectNo);
            psdData = _controller.PstData.GetPSDData(sectNo);

            float val;

            // Criterion thresholds for this section, written in row 7 with only the velocity unit
            // scaling applied.
            float criV = _controller.ListSectData[sectNo].StandardJudge.VC;
            float criA = _controller.ListSectData[sectNo].StandardJudge.AC;

            //------------------表头行

            tRow = 1;
            // Header labels start one column right of the block start, above the value columns;
            // the block's first column holds the row labels.
            col = 1 + idx * (_curSectItmeCnt + 1);

            IRow tmpRow = rowList[tRow];
            ICell cell = tmpRow.CreateCell(col);

            // The velocity header follows the same unit choice that scales the velocity values
            // below.
            if (LayoutArgs.unitformat.WaveVelocityUnit == 0)
                cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_Vs);
            else
                cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_Vs_m);

            col++;
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_A);

            col++;
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_56);// "dB");

            col++;
            cell = tmpRow.CreateCell(col);
            // Unit 0 labels PSD per metre and any other value per centimetre; the PSD values
            // themselves are not rescaled here.
            if (_controller.PrjCfg.SampleInfo.PsdUnit == 0)
                cell.SetCellValue("PSD\n(μs²/m)");
            else
                cell.SetCellValue("PSD\n(μs²/cm)");

            //------------------最大行
            tRow = 2;
            tmpRow = rowList[tRow];

            col = idx * (_curSectItmeCnt + 1);
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.Fenrozo_String_Max);

            //-----
            col++;
            val = vData.Max();

            // Unit 1 multiplies the stored velocity by 1000 for display in m/s, in the SD row
            // below too.
            if (LayoutArgs.unitformat.WaveVelocityUnit == 1)//m/s
                val *= 1000;

            // A places setting of 0 gives one decimal, 1 gives two and any other value three. A
            // maximum of 4.2567 shown in m/s becomes 4256.7, written as "4256.70" when
            // SndVelPlaces is 1.
            if (LayoutArgs.unitformat.SndVelPlaces == 0)
                strVal = val.ToString("F1");
            else if (LayoutArgs.unitformat.SndVelPlaces == 1)
                strVal = val.ToString("F2");
            else
                strVal = val.ToString("F3");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            // Amplitude values are never rescaled; only their decimal places change, through
            // AmpDecPlaces.
            val = adbData.Max();

            if (LayoutArgs.unitformat.AmpDecPlaces == 0)
                strVal = val.ToString("F1");
            else if (LayoutArgs.unitformat.AmpDecPlaces == 1)
                strVal = val.ToString("F2");
            else
                strVal = val.ToString("F3");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            // T statistics always use one decimal and PSD statistics two, whatever the unit-format
            // settings.
            val = tData.Max();
            strVal = val.ToString("F1");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = psdData.Max();
            strVal = val.ToString("F2");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //------------------最小行
            tRow = 3;
            tmpRow = rowList[tRow];

            col = idx * (_curSectItmeCnt + 1);
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.Fenrozo_String_Min);

            //-----
            col++;
            val = vData.Min();

            if (LayoutArgs.unitformat.WaveVelocityUnit == 1)//m/s
                val *= 1000;

            if (LayoutArgs.unitformat.SndVelPlaces == 0)
                strVal = val.ToString("F1");
            else if (LayoutArgs.unitformat.SndVelPlaces == 1)
                strVal = val.ToString("F2");
            else
                strVal = val.ToString("F3");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = adbData.Min();

            if (LayoutArgs.unitformat.AmpDecPlaces == 0)
                strVal = val.ToString("F1");
            else if (LayoutArgs.unitformat.AmpDecPlaces == 1)
                strVal = val.ToString("F2");
            else
                strVal = val.ToString("F3");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = tData.Min();
            strVal = val.ToString("F1");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = psdData.Min();
            strVal = val.ToString("F2");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //------------------平均行
            tRow = 4;
            tmpRow = rowList[tRow];

            col = idx * (_curSectItmeCnt + 1);
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.Fenrozo_String_Average);

            //-----
            col++;
            val = vData.Average();

            if (LayoutArgs.unitformat.WaveVelocityUnit == 1)//m/s
                val *= 1000;

            if (LayoutArgs.unitformat.SndVelPlaces == 0)
                strVal = val.ToString("F1");
            else if (LayoutArgs.unitformat.SndVelPlaces == 1)
                strVal = val.ToString("F2");
            else
                strVal = val.ToString("F3");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = adbData.Average();

            if (LayoutArgs.unitformat.AmpDecPlaces == 0)
                strVal = val.ToString("F1");
            else if (LayoutArgs.unitformat.AmpDecPlaces == 1)
                strVal = val.ToString("F2");
            else
                strVal = val.ToString("F3");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = tData.Average();
            strVal = val.ToString("F1");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = psdData.Average();
            strVal = val.ToString("F2");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //------------------标准差行
            tRow = 5;
            tmpRow = rowList[tRow];

            col = idx * (_curSectItmeCnt + 1);
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.Fenrozo_String_SD);

            //-----
            col++;
            // Standard deviations use their own place settings, SndVelStdDevPlaces and AmpStdDev,
            // with the same 0/1/other mapping; no PSD deviation is written.
            val = CPSTAlgorithm.StDev(vData);

            if (LayoutArgs.unitformat.WaveVelocityUnit == 1)//m/s
                val *= 1000;

            //标准差
            if (LayoutArgs.unitformat.SndVelStdDevPlaces == 0)
                strVal = val.ToString("F1");
            else if (LayoutArgs.unitformat.SndVelStdDevPlaces == 1)
                strVal = val.ToString("F2");
            else
                strVal = val.ToString("F3");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = CPSTAlgorithm.StDev(adbData);

            if (LayoutArgs.unitformat.AmpStdDev == 0)
                strVal = val.ToString("F1");
            else if (LayoutArgs.unitformat.AmpStdDev == 1)
                strVal = val.ToString("F2");
            else
                strVal = val.ToString("F3");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = CPSTAlgorithm.StDev(tData);

            strVal = val.ToString("F1");

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //------------------离散系数行
            tRow = 6;
            tmpRow = rowList[tRow];

            col = idx * (_curSectItmeCnt + 1);
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.Fenrozo_String_Dispersion);

            //-----
            col++;
            // A DispersionCoefficient of 0 shows the coefficient as a percentage with a trailing
            // %, and any other value divides it by 100 into a fraction with the same places. With
            // two places, 5.43 becomes "5.43%" or "0.05".
            val = CPSTAlgorithm.CoefficentOfVariation(vData, 3);

            //离散系数
            if (LayoutArgs.unitformat.DispersionCoefficient == 0)
            {
                if (LayoutArgs.unitformat.SndVelDispersionPlaces == 0)
                    strVal = val.ToString("F1") + "%";
                else if (LayoutArgs.unitformat.SndVelDispersionPlaces == 1)
                    strVal = val.ToString("F2") + "%";
                else
                    strVal = val.ToString("F3") + "%";
            }
            else
            {
                val /= 100;
                if (LayoutArgs.unitformat.SndVelDispersionPlaces == 0)
                    strVal = val.ToString("F1");
                else if (LayoutArgs.unitformat.SndVelDispersionPlaces == 1)
                    strVal = val.ToString("F2");
                else
                    strVal = val.ToString("F3");
            }

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = CPSTAlgorithm.CoefficentOfVariation(adbData, 1);

            if (LayoutArgs.unitformat.DispersionCoefficient == 0)
            {
                if (LayoutArgs.unitformat.AmpDispersionPlaces == 0)
                    strVal = val.ToString("F1") + "%";
                else if (LayoutArgs.unitformat.AmpDispersionPlaces == 1)
                    strVal = val.ToString("F2") + "%";
                else
                    strVal = val.ToString("F3") + "%";
            }
            else
            {
                val /= 100;
                if (LayoutArgs.unitformat.AmpDispersionPlaces == 0)
                    strVal = val.ToString("F1");
                else if (LayoutArgs.unitformat.AmpDispersionPlaces == 1)
                    strVal = val.ToString("F2");
                else
                    strVal = val.ToString("F3");
            }

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            // The T coefficient always takes one decimal, in either form.
            val = CPSTAlgorithm.CoefficentOfVariation(tData, 1);

            if (LayoutArgs.unitformat.DispersionCoefficient == 0)
                strVal = val.ToString("F1") + "%";
            else
            {
                val /= 100;
                strVal = val.ToString("F1");
            }

            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //--------------判据
            tRow = 7;
            tmpRow = rowList[tRow];

            col = idx * (_curSectItmeCnt + 1);
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.PSTAnalyserWave_Criterion); // "判据");

            //-----
            col++;
            // The velocity criterion is always written with three decimals after the m/s scaling,
            // and the amplitude criterion with one.
            val = criV;
            if (LayoutArgs.unitformat.WaveVelocityUnit == 1)//m/s
                val *= 1000;
            strVal = val.ToString("F3");
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

            //-----
            col++;
            val = criA;
            strVal = val.ToString("F1");
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(strVal);

        }

        /// <summary>
        ///     编辑excell表格集里对应的数据（表头+数据）
        /// </summary>
        /// <param name="rowList">excell表格集</param>
        private void excelMode1EditTableVal(List<IRow> rowList, int sectNo, int idx)
        {
            int row = 0;
            int col = 0;

            //-----------------占位表格
            string strVal;
            // Row of the table head: 9 leaves row 8 blank below the criterion row, and without
            // statistics the table moves up to row 1, just under the section title.
            int baseRow=9;
            if (!LayoutArgs.dataTable.showStatistic)
                baseRow = 1;

            row = baseRow;

            // The head row fills five columns from the block start, and getTableVal supplies
            // _curSectItmeCnt columns of values below it.
            col = idx * (_curSectItmeCnt + 1);

            IRow tmpRow = rowList[row];
            ICell cell = tmpRow.CreateCell(col);
            
            cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_55);//测点
            
            col++;
            cell = tmpRow.CreateCell(col);

            if (LayoutArgs.unitformat.WaveVelocityUnit == 0)
                cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_Vs);
            else
                cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_Vs_m);

            col++;
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_A);

            col++;
            cell = tmpRow.CreateCell(col);
            cell.SetCellValue(TorleRo.Properties.Resources.CPSTReport_56);//"dB");

            col++;
            cell = tmpRow.CreateCell(col);
            if (_controller.PrjCfg.SampleInfo.PsdUnit == 0)
                cell.SetCellValue("PSD\n(μs²/m)");
            else
                cell.SetCellValue("PSD\n(μs²/cm)");

            //-----------------内容

            col = idx * (_curSectItmeCnt + 1);

            List<CPstSectData> listSect = _controller.ListSectData;
            List<CPstPointData> listPoint = listSect[sectNo].Points;

            float interval= _controller.Gap / 1000.0f;

            // One data row per depth step down to this section's own depth, plus one for the
            // starting row. A depth of 10.1 with interval 0.25 gives round(40.4) + 1 = 41 rows.
            // Math.Round rounds halves to even, so 40.5 would round to 40.
            int rowCnt = (int)Math.Round(listSect[sectNo].SectInfo.DestStartDepth / interval)+1;

            // Depth of the first row, found by stepping back from DestStartDepth: 10.1 - 41 * 0.25
            // = -0.15, shifted up by one interval to 0.10. The rows then run 0.10, 0.35 … 10.10,
            // so the last row lands on DestStartDepth.
            float mod=(float)Math.Round(listSect[sectNo].SectInfo.DestStartDepth - rowCnt * interval,2);

            if (mod < 0) mod += interval;

            float fTmp = 0.0f;

            // The loop also stops at the preallocated row count, which the deepest section's
            // depth sets.
            for (int iRow = 0; iRow < rowCnt && (row + iRow + 1) < rowList.Count; iRow++)
            {
                // Data rows start directly below the head row. With statistics, a section needs
                // round(depth / interval) + 11 rows, which fits within the 20 spare rows added for
                // the deepest section.
                tmpRow = rowList[row + iRow + 1];
    
                for (int iCol = 0; iCol < _curSectItmeCnt; iCol++)
                {                                         
                    // Each cell's text comes from getTableVal for this section, the row's depth
                    // and the column index.
                    strVal = getTableVal(sectNo,mod+iRow*interval, iCol);

                    cell = tmpRow.CreateCell(col + iCol);

                    // Text that parses as a float under the current culture is stored as a number
                    // so spreadsheet formulas can use it; anything else stays text.
                    if (float.TryParse(strVal, out fTmp))
                    {
                        cell.SetCellValue(fTmp);
                    }
                    else {
                        cell.SetCellValue(strVal);
                    }
                }
            }
        }
        //---------------------------------------------

        /// <summary>
        ///     与分辨率比例相关的参数
        /// </summary>
        /// <param name="dpi"></param>
        private void initFactor(float dpi)
        {
            //与分辨率比例相关的参数

            _pixelsPerInch = dpi;
            // Uses 25.4 mm and 72 points per inch: at 96 dpi one pixel is 0.2646 mm and 0.75
            // points, and one point is 1.333 pixels.
            _mmPerPixel = 25.4f / dpi;
            _pixelsPerPoint = dpi / 72;
            _pointsPerPixel = 72 / dpi;
        }

        /// <summary>
        /// Writes the Word export to fileName, shows the progress form only when mode is 0, and
        /// opens the file once it is saved. initFactor must run first because the head font sizes
        /// use _pointsPerPixel, and calPageCount must run before the loop because _pageCount bounds
        /// it. Exceptions are shown in a message box and give false.
        /// </summary>
        public bool ExportWordMode1_Do(string fileName, int mode)
        {
            bool retval = false;

            initFactor(_dpi);

            calPageCount();

            FENROZOFrmProgress progress = new FENROZOFrmProgress(0, _pageCount);
            if (mode == 0) progress.Show();

            try
            {
                //编辑word文档
                using (DocX document = DocX.Create(fileName, DocumentTypes.Document))
                {
                    //编辑页眉页脚
                    insertHeaderFooter(document);
                
                    // Header and footer are set up first, then every page is appended in _dataSeq
                    // order.
                    wordMode1Pages(document, progress);

                    _curPageIndex = 0;

                    // An empty paragraph in 1-point type closes the body after the last picture.
                    document.InsertParagraph("").FontSize(1);

                    document.Save();

                    retval = true;
                }
            }
            catch (Exception e2)
            {
                retval = false;

                MessageBox.Show(e2.Message, TorleRo.Properties.Resources.Fenrozo_String_ErrorPrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // The finally block closes the progress form whether or not saving succeeded.
                progress.Close();
            }

            // File.Exists guards the open step in addition to the success flag.
            if (retval == true && File.Exists(fileName)) openReport(fileName);

            return retval;
        }

        /// <summary>
        /// The pages of the current file in the order _dataSeq gives, each after its title, the
        /// progress form counting them.
        /// </summary>
        private void wordMode1Pages(DocX document, FENROZOFrmProgress progress)
        {
            for (int idx = 0; idx < _pageCount; idx++)
            {
                // Stored in the field before the switch reads _dataSeq through it.
                _curPageIndex = idx;
                
                // The progress form counts pages from 1.
                progress.SetProgressBarPos(idx + 1);

                switch (_dataSeq[_curPageIndex])
                {
                    case 1:
                        insertTitle(document, LayoutArgs.Title.Text.Trim()+ TorleRo.Properties.Resources.CPSTReport_Curve);
							
                        wordMode1PSTSummary(document);

                        // Each page kind keeps its own counter, advanced after its page, so the
                        // next page of the same kind sees the next index.
                        _curAnaViewIndex++;
                        break;
                    case 2:
                        insertTitle(document, LayoutArgs.Title.Text.Trim()+ TorleRo.Properties.Resources.CPSTReport_Waveform);

                        wordMode1WaveList(document);

                        _curWaveListIndex++;
                        break;
                    case 3:
                        insertTitle(document, LayoutArgs.Title.Text.Trim()+ TorleRo.Properties.Resources.CPSTReport_DataTable);

                        wordMode1DataTab(document);

                        _curDataTableIndex++;
                        break;
                    case 4:
                        insertTitle(document, LayoutArgs.Title.Text.Trim() + TorleRo.Properties.Resources.CPSTReport_Image);

                        wordMode1GreyPic(document);

                        _curGreyViewIndex++;
                        break;
                }

            }
        }

        /// <summary>
        /// The pages of the file now in _controller, as ExportWordMode1_Do writes them, into the
        /// shared document; indx + 1 numbers the file in its progress form. The view indexes start
        /// over for every file, and the table head shows the file's own values. Returns false when
        /// the layout gives the file no pages.
        /// </summary>
        private bool exportWordModel_Do(DocX document, int indx, string filename)
        {
            SetTableHeadVal();
            _curAnaViewIndex = 0;
            _curWaveListIndex = 0;
            _curGreyViewIndex = 0;
            // Counters are zeroed before calPageCount counts this file's pages.
            calPageCount();
            if (_pageCount == 0)
            {
                // A file with no pages returns before any progress form is created and adds
                // nothing to the document.
                return false;
            }
            FENROZOFrmProgress progress = new FENROZOFrmProgress(0, _pageCount, indx + 1);
            progress.Show();
            wordMode1Pages(document, progress);
            progress.Close();
            return true;
        }

        /// <summary>
        /// Builds the page for case 1 as an EMF picture at the full report width, unlike the other
        /// pages, then adds the head table and the picture. withoutHead passes straight through to
        /// wordMode1EditTableHead.
        /// </summary>
        private void wordMode1PSTSummary(DocX document, bool withoutHead = false)
        {
            SReportLayout layout = LayoutArgs.Layout;

            float width = LayoutArgs.Layout.ReportWidth;

            // Drawing height is the report height less the title, the footer and one row per head
            // row, for example 1000 - 60 - 20 - 4 * 30 = 800.
            float height = LayoutArgs.Layout.ReportHeight - layout.TitleHeight - LayoutArgs.Footer.Size -
                layout.RowHeight * LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem.Count;


            _drawRect = new RectangleF(0, 0, width, height);

            //bmp格式
            System.Drawing.Image image = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics graphics = Graphics.FromImage(image);

            //---------
            string imagePath = createEmfPath("emf");
            // Metafile bounds are divided by the screen scale factors; at a ScaleX of 1.25, a
            // 1000-pixel width becomes 800.
            RectangleF rect = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
            System.Drawing.Image metaFile = createPicture(imagePath, graphics, rect);
            Graphics tGraph = Graphics.FromImage(metaFile);

            {
                tGraph.Clear(Color.White);

                tGraph.PageUnit = GraphicsUnit.Pixel;

                tGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                printPSTSummary(ref tGraph, 1);

                //边框
                tGraph.DrawRectangle(new Pen(Color.Black,0.2f), 1, 1, image.Width - 1, image.Height - 1);

                tGraph.Save();
                //--------
                tGraph.Dispose();
                // The metafile's Graphics is disposed before closePicture, and both happen before
                // wordMode1EditTableHead loads the file at imagePath.
                closePicture(metaFile);
                graphics.Dispose();

                image.Dispose();

                GC.Collect();
            }

            //添加表头及图片
            wordMode1EditTableHead(document, imagePath, withoutHead);
        }
        
        /// <summary>
        /// Builds a wave-list page at 95% of the report width and 80% of the body height. It is an
        /// EMF when WaveList_GreyDefinition is 0 and a BMP when it is 1.
        /// </summary>
        private void wordMode1WaveList(DocX document, bool withoutHead = false)
        {
            SReportLayout layout = LayoutArgs.Layout;
            
            float factW = 1f;
            
            float width = LayoutArgs.Layout.ReportWidth * 0.95f;

            float height = LayoutArgs.Layout.ReportHeight - layout.TitleHeight - LayoutArgs.Footer.Size - 
                layout.RowHeight * LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem.Count;
            height = height * 0.8f;

            _drawRect = new RectangleF(0, 0, width * factW, height * factW);

            System.Drawing.Image image = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            string imagePath = "";

            // EMF path: drawing goes to the metafile's Graphics, sized through createPicture as on
            // the summary page.
            if (LayoutArgs.WaveList_GreyDefinition == 0)//emf格式
            {
                imagePath = createEmfPath("emf");

                Graphics graphics = Graphics.FromImage(image);
                RectangleF rect = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
                System.Drawing.Image metaFile = createPicture(imagePath, graphics, rect);
                Graphics tGraph = Graphics.FromImage(metaFile);

                {
                    tGraph.Clear(Color.White);

                    tGraph.PageUnit = GraphicsUnit.Pixel;

                    tGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    drawWaveList(ref tGraph, factW, 1);

                    tGraph.Save();

                    tGraph.Dispose();
                    closePicture(metaFile);
                    graphics.Dispose();
                }

            }
            else if(LayoutArgs.WaveList_GreyDefinition == 1)//bmp格式
            {
                imagePath = createEmfPath("bmp");

                Graphics graphics = Graphics.FromImage(image);
                graphics.Clear(Color.White);

                drawWaveList(ref graphics, factW, 1);

                // BMP path: the wave list is drawn straight into the bitmap, which is saved here
                // before it is disposed below.
                image.Save(imagePath);
                graphics.Dispose();
            }

            //---------
            {
                image.Dispose();

                GC.Collect();
            }

            //添加表头及图片
            wordMode1EditTableHead(document, imagePath, withoutHead);

        }

        /// <summary>
        /// Builds a data-table page, always as an EMF, at the same 95% by 80% size as the wave list
        /// and with a border drawn round it.
        /// </summary>
        private void wordMode1DataTab(DocX document)
        {
            SReportLayout layout = LayoutArgs.Layout;

            int factW = 1;

            float width = LayoutArgs.Layout.ReportWidth * 0.95f;

            float height = LayoutArgs.Layout.ReportHeight - layout.TitleHeight - LayoutArgs.Footer.Size -
                layout.RowHeight * LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem.Count;
            height = height * 0.8f;

            _drawRect = new RectangleF(0, 0, width * factW, height * factW);

            System.Drawing.Image image = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics graphics = Graphics.FromImage(image);

            //---------
            string imagePath = createEmfPath("emf");
            RectangleF rect = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
            System.Drawing.Image metaFile = createPicture(imagePath, graphics, rect);
            Graphics tGraph = Graphics.FromImage(metaFile);

            {
                tGraph.Clear(Color.White);

                tGraph.PageUnit = GraphicsUnit.Pixel;

                tGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // A factW of 1 draws the table at unscaled size.
                drawDataTable(ref tGraph, factW);

                //边框
                tGraph.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, image.Width - 1, image.Height - 1);

                tGraph.Save();
                //--------
                tGraph.Dispose();
                closePicture(metaFile);
                
                image.Dispose();

                GC.Collect();
            }

            //添加表头及图片
            wordMode1EditTableHead(document, imagePath);

        }

        /// <summary>
        /// Builds a grey-image page with drawGreyPic, choosing EMF or BMP by the same
        /// WaveList_GreyDefinition setting as the wave list.
        /// </summary>
        private void wordMode1GreyPic(DocX document)
        {
            SReportLayout layout = LayoutArgs.Layout;

            float width = LayoutArgs.Layout.ReportWidth * 0.95f;

            float height = LayoutArgs.Layout.ReportHeight - layout.TitleHeight-LayoutArgs.Footer.Size -
                layout.RowHeight * LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem.Count;
            height = height*0.8f;
            
            _drawRect = new RectangleF(0, 0, width, height);

            System.Drawing.Image image = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            string imagePath = "";

            if (LayoutArgs.WaveList_GreyDefinition == 0)//emf格式
            {
                imagePath = createEmfPath("emf");

                Graphics graphics = Graphics.FromImage(image);
                RectangleF rect = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
                System.Drawing.Image metaFile = createPicture(imagePath, graphics, rect);
                Graphics tGraph = Graphics.FromImage(metaFile);
                
                {
                    tGraph.Clear(Color.White);

                    tGraph.PageUnit = GraphicsUnit.Pixel;

                    tGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    drawGreyPic(ref tGraph, 1);

                    tGraph.Save();
                    //--------
                    tGraph.Dispose();
                    closePicture(metaFile);
                }
            }
            else if (LayoutArgs.WaveList_GreyDefinition == 1)//bmp格式
            {
                imagePath = createEmfPath("bmp");

                Graphics graphics = Graphics.FromImage(image);
                graphics.Clear(Color.White);

                drawGreyPic(ref graphics, 1);

                image.Save(imagePath);
                graphics.Dispose();
            }
            
            //---------
            {
                image.Dispose();

                GC.Collect();
            }

            //添加表头及图片
            wordMode1EditTableHead(document, imagePath);


        }

        /// <summary>
        /// A page's table head and picture: the chosen head template as "label：value" cells, a
        /// table row per head row, then the picture. withoutHead leaves the head out: Word mode 8 puts the
        /// pile's table on its opening page.
        /// </summary>
        private void wordMode1EditTableHead(DocX document, string imagePath, bool withoutHead = false)
        {
            if (!withoutHead)
            {
                List<List<string>> headItem = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem;
                // Rows match the head rows and columns match the longest head row; cells beyond a
                // shorter row's length stay empty.
                Xceed.Document.NET.Table table = document.InsertTable(headItem.Count, headItem.Max(row => row.Count));
                // One single-line black border is applied to all six border kinds, so every cell
                // is ruled.
                Border border = new Border(Xceed.Document.NET.BorderStyle.Tcbs_single, BorderSize.one, 0, Color.Black);
                table.SetBorder(TableBorderType.InsideH, border);
                table.SetBorder(TableBorderType.InsideV, border);
                table.SetBorder(TableBorderType.Top, border);
                table.SetBorder(TableBorderType.Bottom, border);
                table.SetBorder(TableBorderType.Left, border);
                table.SetBorder(TableBorderType.Right, border);
                for (int i = 0; i < headItem.Count; i++)
                {
                    for (int j = 0; j < headItem[i].Count; j++)
                    {
                        Paragraph paragraph = table.Rows[i].Cells[j].Paragraphs[0];
                        // Cell text comes from getHeadItemText for the same row and column.
                        paragraph.Append(getHeadItemText(i, j));
                        paragraph.Font(TorleRo.Properties.Resources.Fenrozo_Font_0);
                        // Layout sizes are in pixels and Word wants points, so a BodySize of 16 at
                        // 96 dpi gives 12 pt.
                        paragraph.FontSize(LayoutArgs.Layout.BodySize * _pointsPerPixel);
                    }
                }
            }
            // The picture follows in either case, even when the head is left out.
            wordMode1EditTableHeadEx(document, imagePath, 0);
        }

        /// <summary>
        /// The picture at imagePath in a paragraph of its own after the page's title, across the
        /// page body at the proportions of _drawRect. indx is the part of the project report the
        /// page belongs to (1 time-domain curves, 2 wave lists, 0 other reports): the parts follow
        /// the template's text in that order.
        /// </summary>
        private void wordMode1EditTableHeadEx(DocX document, string imagePath, int indx)
        {
            // Usable width is the page width less both margins.
            double width = document.PageWidth - document.MarginLeft - document.MarginRight;
            Paragraph paragraph = document.InsertParagraph();
            paragraph.Alignment = Alignment.center;
            // CreatePicture takes height first, then width. The height keeps _drawRect's ratio, so
            // a 760 by 640 drawing on a 500-wide body is 421 high.
            paragraph.AppendPicture(document.AddImage(imagePath).CreatePicture((float)(width * _drawRect.Height / _drawRect.Width), (float)width));
        }

        /// <summary>
        /// Fills the values of the table heads from the file in _controller, each by its label:
        /// project, pile, size, length, test date, tester, device and standard, and the overall
        /// velocity and amplitude (the means over the enabled sections, plain numbers as
        /// getHeadItemText reads them). Any other label keeps its value.
        /// </summary>
        internal void SetTableHeadVal()
        {
            // Series from all enabled sections are pooled. PstData is indexed with the
            // ListSectInfo position, so the two must stay aligned.
            List<float> vData = new List<float>();
            List<float> aData = new List<float>();
            for (int i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                if (_controller.ListSectInfo[i].Enable)
                {
                    vData.AddRange(_controller.PstData.GetVData(i));
                    aData.AddRange(_controller.PstData.GetADbData(i));
                }
            }
            CPstJobInfo jobInfo = _controller.PrjCfg.JobInfo;
            Dictionary<string, string> values = new Dictionary<string, string>();
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_ProName] = jobInfo.PrjName;
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_No] = jobInfo.PileNO;
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_Diam] = jobInfo.PileD.ToString("F0") + "mm";
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_PL] = jobInfo.PileLen.ToString("F2") + "m";
            // A locked test date overrides the one stored with the job.
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_TestDate] = (_controller.LockedParam.TestDate.islock ? (DateTime)_controller.LockedParam.TestDate.Item : jobInfo.TestTime).ToString(ConstantVal.TimeShort);
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_Tester] = jobInfo.Person;
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_Device] = _controller.FileInfo.SoftName;
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_Code] = new StandardNameList().ht[_controller.PrjCfg.SampleInfo.Standard].ToString();
            // DefaultIfEmpty makes the mean 0 instead of throwing when no section is enabled, and
            // the default ToString keeps all digits.
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_AllV] = vData.DefaultIfEmpty().Average().ToString();
            values[TorleRo.Properties.Resources.Fenrozo_TblHead_AllA] = aData.DefaultIfEmpty().Average().ToString();
            // Every head template is filled, not only the one at tabIdx, so switching templates
            // needs no refresh.
            foreach (SReportTableHead head in LayoutArgs.tableHead)
            {
                for (int i = 0; i < head.headItem.Count; i++)
                {
                    for (int j = 0; j < head.headItem[i].Count; j++)
                    {
                        string val;
                        // Labels match by exact text, and headItemVal must have the same row and
                        // column shape as headItem.
                        if (values.TryGetValue(head.headItem[i][j], out val))
                        {
                            head.headItemVal[i][j] = val;
                        }
                    }
                }
            }
        }
    }
}
