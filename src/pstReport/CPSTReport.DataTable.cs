/*
 * Draws the table part of a report page with GDI+: a row of section titles, a header and per-depth
 * value rows for each section, and an optional seven-row statistics block with max, min, average,
 * standard deviation and dispersion. Sections are split into groups of _everPageSectCnt placed
 * side by side, and each group spans averageCnt consecutive data tables. The three drawing methods
 * find the group and its first section from _curDataTableIndex in the same way.
 * drawStatisticsTable and drawTabSectNo move the top of the shared _drawRect down past what they
 * drew, while drawTableVal moves it only past its two header rows. drawTableVal keeps the current
 * row depth in _curTabItemHeight between calls and resets it only on a group's first table, so a
 * group's tables must be drawn in index order; getTableVal turns one section index, depth and
 * column type into the cell text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TorleRo.Properties;
using TorleRo.Algorithm;

namespace TorleRo.pstReport
{
    public partial class CPSTReport
    {
        /// <summary>
        /// 统计图绘制
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="font"></param>
        /// <param name="pe"></param>
        /// <param name="format"></param>
        /// <param name="brushString"></param>
        /// <param name="cellWidth"></param>
        /// <param name="cellHight"></param>
        /// <returns></returns>
        private bool drawStatisticsTable(Graphics graph, Font font, Pen pe, StringFormat format, SolidBrush brushString, float cellWidth, float cellHight)
        { 
            // Returns false without drawing when statistics are turned off, and again further down
            // when the current table is not the first of its section group; true means the
            // seven-row block was drawn and _drawRect was moved below it.
            if (false == LayoutArgs.dataTable.showStatistic)
                return false;
            //算出每页统计数据个数
            int averageCnt = (int)Math.Ceiling((1.0 * _sectCnt) / _everPageSectCnt);
            // averageCnt first holds the number of section groups, ceil(_sectCnt /
            // _everPageSectCnt), and then the number of data tables per group. Example: 5 sections
            // with 2 per page give 3 groups; with _curDataTableCount 9, each group spans 9 / 3 = 3
            // tables.
            averageCnt = _curDataTableCount / averageCnt;
            //_curDataTableIndex是当前绘制表格数定
            if (_curDataTableIndex % averageCnt != 0)
                return false;

            // Only the first table of each group gets a statistics block, which passes the modulo
            // test above. Continuing the example, table index 3 gives startSectIdx 3 / 3 * 2 = 2,
            // the first section of the second group.
            int startSectIdx = (_curDataTableIndex / averageCnt);
            startSectIdx *= _everPageSectCnt;

            RectangleF rect = new RectangleF();
            string str;
            float val;
            List<float> listVal, listAdb, listT, listPSD;
            // The four value lists are reloaded for each section column inside the loop.
            listVal = listAdb = listT = listPSD = null;

            for (int co = 0; co < _everPageSectCnt; ++co)
            {
                int curSectIdx = co + startSectIdx;
                // A column past the end of either list is skipped, so in a short last group
                // nothing is drawn in the remaining columns.
                if (curSectIdx >= _controller.ListSectData.Count || curSectIdx >= _sectList.Count)
                    continue;

                // Maps the position in _sectList to an index in ListSectData by section number;
                // this search has no break, so the last matching entry wins.
                int sct = 0;
                for (int i = 0; i < _controller.ListSectData.Count; i++)
                {
                    if (_controller.ListSectData[i].SectInfo.SectNo == _sectList[co + startSectIdx])
                    {
                        sct = i;
                    }
                }
                // From here on curSectIdx is an index into the controller's section data, not a
                // position in _sectList.
                curSectIdx = sct;

                // The same index selects the PstData value lists and, further down, the SectData
                // entry whose Empty flag decides whether text is drawn.
                listVal = _controller.PstData.GetVData(curSectIdx);
                listT = _controller.PstData.GetTData(curSectIdx);
                listAdb = _controller.PstData.GetADbData(curSectIdx);
                listPSD = _controller.PstData.GetPSDData(curSectIdx);

                // Each section owns a block _curSectItmeCnt cells wide that starts at co *
                // _curSectItmeCnt * cellWidth; this header row is two cells tall and fills five
                // cells of the block: blank, velocity, amplitude, the CPSTReport_56 label and PSD.
                rect.X = _drawRect.X + co * _curSectItmeCnt * cellWidth;
                rect.Y = _drawRect.Y;
                rect.Height = cellHight * 2;
                rect.Width = cellWidth;

                // The blank corner cell sits above the row labels Max, Min, Average, SD and
                // Dispersion.
                str = " ";
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The velocity label follows WaveVelocityUnit, matching the values below, which
                // are multiplied by 1000 when the setting is 1.
                if (LayoutArgs.unitformat.WaveVelocityUnit == 0)
                    str = Resources.CPSTReport_Vs;
                else
                    str = Resources.CPSTReport_Vs_m;
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                str = Resources.CPSTReport_A;
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                str = Resources.CPSTReport_56;
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                //PSD (μs²/m)
                if (_controller.PrjCfg.SampleInfo.PsdUnit == 0)
                    str = "PSD\n(μs²/m)";
                else
                    str = "PSD\n(μs²/cm)";
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);

                //第二行
                rect.X = _drawRect.X + co * _curSectItmeCnt * cellWidth;
                // Rows are stacked from rect.Y: the max row starts two cell heights below the
                // header top, and each later row starts one cell height below the previous one.
                // The dispersion row ends at Y + 7 cells.
                rect.Y = rect.Y + 2 * cellHight;
                rect.Height = cellHight;

                str = Resources.Fenrozo_String_Max;
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // LINQ Max, Min and Average throw InvalidOperationException on an empty sequence,
                // so each list needs at least one value when these rows are drawn.
                val = listVal.Max();

                // With WaveVelocityUnit 1 the velocity is multiplied by 1000. Every velocity
                // figure in this file does the same, including the standard deviation.
                if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
                {
                    val *= 1000;//单位切换（y， m/ms）
                }
                // The places setting prints one decimal more than its value: 0 gives F1, 1 gives
                // F2, and 2 or any other value gives F3. Example: 4.2567 with setting 1 prints
                // 4.26.
                switch (LayoutArgs.unitformat.SndVelPlaces)
                {
                    case 0:
                        str = val.ToString("F1");
                        break;
                    case 1:
                        str = val.ToString("F2");
                        break;
                    default:
                    case 2:
                        str = val.ToString("F3");
                        break;
                }
                // The cell border is always drawn, but the text only when the section's
                // SectInfo.Empty is false, so an empty section shows a grid of blank boxes.
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listAdb.Max();
                // Amplitude uses AmpDecPlaces with the same mapping of 0 to F1, 1 to F2 and
                // anything else to F3.
                switch (LayoutArgs.unitformat.AmpDecPlaces)
                {
                    case 0:
                        str = val.ToString("F1");
                        break;
                    case 1:
                        str = val.ToString("F2");
                        break;
                    default:
                    case 2:
                        str = val.ToString("F3");
                        break;
                }
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The T column is always printed with one decimal and the PSD column with two; no
                // unit or places setting applies to them here.
                val = listT.Max();
                str = val.ToString("F1");
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listPSD.Max();
                str = val.ToString("F2");
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                //第三行
                rect.X = _drawRect.X + co * _curSectItmeCnt * cellWidth;
                // The minimum row is laid out and formatted exactly like the maximum row.
                rect.Y = rect.Y + cellHight;
                rect.Height = cellHight;

                str = Resources.Fenrozo_String_Min;
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listVal.Min();
                if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
                {
                    val *= 1000;//单位切换（y， m/ms）
                }
                // Same places mapping as the maximum row, applied after the unit scaling.
                switch (LayoutArgs.unitformat.SndVelPlaces)
                {
                    case 0:
                        str = val.ToString("F1");
                        break;
                    case 1:
                        str = val.ToString("F2");
                        break;
                    default:
                    case 2:
                        str = val.ToString("F3");
                        break;
                }
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listAdb.Min();
                switch (LayoutArgs.unitformat.AmpDecPlaces)
                {
                    case 0:
                        str = val.ToString("F1");
                        break;
                    case 1:
                        str = val.ToString("F2");
                        break;
                    default:
                    case 2:
                        str = val.ToString("F3");
                        break;
                }
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listT.Min();
                str = val.ToString("F1");
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listPSD.Min();
                str = val.ToString("F2");
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;
                //第四行
                rect.X = _drawRect.X + co * _curSectItmeCnt * cellWidth;
                // The average row; LINQ Average of a float list is the arithmetic mean of all
                // entries.
                rect.Y = rect.Y + cellHight;
                rect.Height = cellHight;

                str = Resources.Fenrozo_String_Average;
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listVal.Average();
                if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
                {
                    val *= 1000;//单位切换（y， m/ms）
                }
                // Same places mapping as the rows above, applied after the unit scaling.
                switch (LayoutArgs.unitformat.SndVelPlaces)
                {
                    case 0:
                        str = val.ToString("F1");
                        break;
                    case 1:
                        str = val.ToString("F2");
                        break;
                    default:
                    case 2:
                        str = val.ToString("F3");
                        break;
                }
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listAdb.Average();
                switch (LayoutArgs.unitformat.AmpDecPlaces)
                {
                    case 0:
                        str = val.ToString("F1");
                        break;
                    case 1:
                        str = val.ToString("F2");
                        break;
                    default:
                    case 2:
                        str = val.ToString("F3");
                        break;
                }
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listT.Average();
                str = val.ToString("F1");
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                val = listPSD.Average();
                str = val.ToString("F2");
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;
                //第五行
                rect.X = _drawRect.X + co * _curSectItmeCnt * cellWidth;
                rect.Y = rect.Y + cellHight;
                rect.Height = cellHight;

                str = Resources.Fenrozo_String_SD;
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The velocity standard deviation takes the unit of the velocity rows above.
                val = CPSTAlgorithm.StDev(listVal);
                if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
                {
                    val *= 1000;//单位切换（y， m/ms）
                }
                // Standard deviations have their own places settings, SndVelStdDevPlaces and
                // AmpStdDev, with the same 0 to F1, 1 to F2 and other to F3 mapping.
                switch (LayoutArgs.unitformat.SndVelStdDevPlaces)
                {
                    case 0:
                        str = val.ToString("F1");
                        break;
                    case 1:
                        str = val.ToString("F2");
                        break;
                    default:
                    case 2:
                        str = val.ToString("F3");
                        break;
                }
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The amplitude standard deviation is not unit-scaled; only its places setting
                // changes.
                val = CPSTAlgorithm.StDev(listAdb);

                switch (LayoutArgs.unitformat.AmpStdDev)
                {
                    case 0:
                        str = val.ToString("F1");
                        break;
                    case 1:
                        str = val.ToString("F2");
                        break;
                    default:
                    case 2:
                        str = val.ToString("F3");
                        break;
                }
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The T standard deviation always uses one decimal.
                val = CPSTAlgorithm.StDev(listT);
                str = val.ToString("F1");
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The PSD column gets no standard deviation; a space is drawn so the box stays
                // empty.
                str = " ";
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                //第六行
                rect.X = _drawRect.X + co * _curSectItmeCnt * cellWidth;
                rect.Y = rect.Y + cellHight;
                rect.Height = cellHight;

                str = Resources.Fenrozo_String_Dispersion;
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // CoefficentOfVariation gets 3 as its second argument for velocity and 1 for
                // amplitude and T. When DispersionCoefficient is 0, its result is printed as is
                // with a percent sign appended.
                val = CPSTAlgorithm.CoefficentOfVariation(listVal, 3);
                if (LayoutArgs.unitformat.DispersionCoefficient == 0)//系数*100
                {
                    switch (LayoutArgs.unitformat.SndVelDispersionPlaces)
                    {
                        case 0:
                            str = val.ToString("F1") + "%";
                            break;
                        case 1:
                            str = val.ToString("F2") + "%";
                            break;
                        default:
                        case 2:
                            str = val.ToString("F3") + "%";
                            break;
                    }
                }
                else
                {
                    // In the other mode the value is divided by 100 and printed without a sign.
                    // Example: 2.345 with places 1 prints 2.35% in the first mode and 0.02 in this
                    // one.
                    val = val / 100;
                    switch (LayoutArgs.unitformat.SndVelDispersionPlaces)
                    {
                        case 0:
                            str = val.ToString("F1");
                            break;
                        case 1:
                            str = val.ToString("F2");
                            break;
                        default:
                        case 2:
                            str = val.ToString("F3");
                            break;
                    }
                }

                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The amplitude dispersion uses AmpDispersionPlaces but otherwise the same two
                // display modes as velocity.
                val = CPSTAlgorithm.CoefficentOfVariation(listAdb, 1);
                if (LayoutArgs.unitformat.DispersionCoefficient == 0)//系数*100
                {
                    switch (LayoutArgs.unitformat.AmpDispersionPlaces)
                    {
                        case 0:
                            str = val.ToString("F1") + "%";
                            break;
                        case 1:
                            str = val.ToString("F2") + "%";
                            break;
                        default:
                        case 2:
                            str = val.ToString("F3") + "%";
                            break;
                    }
                }
                else
                {
                    val = val / 100;
                    switch (LayoutArgs.unitformat.AmpDispersionPlaces)
                    {
                        case 0:
                            str = val.ToString("F1");
                            break;
                        case 1:
                            str = val.ToString("F2");
                            break;
                        default:
                        case 2:
                            str = val.ToString("F3");
                            break;
                    }
                }

                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The T dispersion always uses one decimal in either mode.
                val = CPSTAlgorithm.CoefficentOfVariation(listT, 1);
                if (LayoutArgs.unitformat.DispersionCoefficient == 0)//系数*100
                {
                    str = val.ToString("F1") + "%";
                }
                else
                {
                    val = val / 100;
                    str = val.ToString("F1");
                }
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;

                // The PSD column gets no dispersion; the box is drawn with a space.
                str = " ";
                graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                    graph.DrawString(str, font, brushString, rect, format);
                rect.X += cellWidth;
            }

            _drawRect.X = _drawRect.X;
            // Seven rows were used, the two-cell header plus five value rows, so the remaining
            // drawing area starts seven cell heights lower and is that much shorter; X and Width
            // keep their values.
            _drawRect.Y = _drawRect.Y + 7 * cellHight;
            _drawRect.Height = _drawRect.Height - 7 * cellHight;
            _drawRect.Width = _drawRect.Width;

            return true;
        }

        /// <summary>
        /// 绘制断面编号
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="font"></param>
        /// <param name="pe"></param>
        /// <param name="format"></param>
        /// <param name="brushString"></param>
        /// <param name="cellWidth"></param>
        /// <param name="cellHight"></param>
        private void drawTabSectNo(Graphics graph, Font font, Pen pe, StringFormat format, SolidBrush brushString, float cellWidth, float cellHight)
        {
            //算出每页统计数据个数
            int averageCnt = (int)Math.Ceiling((1.0 * _sectCnt) / _everPageSectCnt);
            // Same group arithmetic as drawStatisticsTable, but with no first-table check, so the
            // title row is drawn on every table of a group.
            averageCnt = _curDataTableCount / averageCnt;
            int startSectIdx = (_curDataTableIndex / averageCnt);
            startSectIdx *= _everPageSectCnt;

            RectangleF rect = new RectangleF();
            string str = "";

            // _pages counts the tables that belong to full groups. Example: 5 sections with 2 per
            // page and 3 tables per group give (5 / 2) * 3 = 6, so tables 6 to 8 hold the last
            // group of one section.
            int _pages = (_sectCnt / _everPageSectCnt) * averageCnt;
            // With OneSecWidthAdapt on, tables of the last, partial group split the width among
            // the remaining sections only (5 % 2 = 1 in the example, so one title spans the full
            // width). In every other case each title gets 1 / _everPageSectCnt of the width.
            int curPagesItemCnt = ((_curDataTableIndex + 1 > _pages) && LayoutArgs.OneSecWidthAdapt)
                                    ? _sectCnt % _everPageSectCnt
                                    : _everPageSectCnt;

            rect.X = _drawRect.X;
            rect.Y = _drawRect.Y;
            // Title widths come from _drawRect.Width divided by the section count, not from
            // cellWidth as in the value tables.
            rect.Width = _drawRect.Width / curPagesItemCnt;
            rect.Height = cellHight;

            for (int co = 0; co < _everPageSectCnt; ++co)
            {
                int curSectIdx = co + startSectIdx;
                // Stops at the first position past _sectList, so titles are packed from the left
                // with no empty boxes after them.
                if (curSectIdx >= _sectList.Count)
                    break;

                // Unlike the other lookups in this file, this one stops at the first section with
                // a matching number.
                int sct = 0;
                for (int i = 0; i < _controller.ListSectData.Count; i++)
                {
                    if (_controller.ListSectData[i].SectInfo.SectNo == _sectList[co + startSectIdx])
                    {
                        sct = i;
                        break;
                    }
                }

                if (curSectIdx < _sectList.Count)
                {
                    // The title is the section name from GetSectName, then the CPSTReport_54
                    // resource text, then that section's PipeSpacing followed by " mm".
                    str = _controller.GetSectName(sct) + Resources.CPSTReport_54 + _controller.ListSectInfo[sct].PipeSpacing + " mm";
                    graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                    graph.DrawString(str, font, brushString, rect, format);
                    rect.X += rect.Width;
                }
            }

            _drawRect.X = _drawRect.X;
            // One title row was used, so _drawRect moves down by one cell height and loses that
            // height.
            _drawRect.Y = _drawRect.Y + cellHight;
            _drawRect.Height = _drawRect.Height - cellHight;
            _drawRect.Width = _drawRect.Width;
        }
        /// <summary>
        /// 绘制表格列项值
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="font"></param>
        /// <param name="pe"></param>
        /// <param name="format"></param>
        /// <param name="brushString"></param>
        /// <param name="cellWidth"></param>
        /// <param name="cellHight"></param>
        /// <param name="curPageTableColumn"></param>
        private void drawTableVal(Graphics graph, Font font, Pen pe, StringFormat format, SolidBrush brushString, float cellWidth, float cellHight, int curPageTableColumn)
        {
            //算出每页统计数据个数
            int averageCnt = (int)Math.Ceiling((1.0 * _sectCnt) / _everPageSectCnt);
            // Same group arithmetic as the other drawers: tables per group and the index of the
            // group's first section in _sectList.
            averageCnt = _curDataTableCount / averageCnt;
            int startSectIdx = (_curDataTableIndex / averageCnt);
            startSectIdx *= _everPageSectCnt;

            RectangleF rect = new RectangleF();
            string str = "";
            for (int co = 0; co < _everPageSectCnt; ++co)
            {
                int curSectIdx = co + startSectIdx;
                if (curSectIdx >= _sectList.Count)
                    break;

                // Last-match lookup of the ListSectData index, as in drawStatisticsTable.
                int sct = 0;
                for (int i = 0; i < _controller.ListSectData.Count; i++)
                {
                    if (_controller.ListSectData[i].SectInfo.SectNo == _sectList[curSectIdx])
                    {
                        sct = i;
                    }
                }

                if (curSectIdx < _sectList.Count)
                {
                    curSectIdx = sct;

                    // The header is two cells tall per section and laid out like the statistics
                    // header, except that the first column carries the CPSTReport_55 label instead
                    // of a blank.
                    rect.X = _drawRect.X + co * _curSectItmeCnt * cellWidth;
                    rect.Y = _drawRect.Y;
                    rect.Height = cellHight * 2;
                    rect.Width = cellWidth;

                    str = Resources.CPSTReport_55;
                    graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                    graph.DrawString(str, font, brushString, rect, format);
                    rect.X += cellWidth;

                    if (LayoutArgs.unitformat.WaveVelocityUnit == 0)
                        str = Resources.CPSTReport_Vs;
                    else
                        str = Resources.CPSTReport_Vs_m;
                    graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                    graph.DrawString(str, font, brushString, rect, format);
                    rect.X += cellWidth;

                    str = Resources.CPSTReport_A;
                    graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                    graph.DrawString(str, font, brushString, rect, format);
                    rect.X += cellWidth;

                    str = Resources.CPSTReport_56;
                    graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                    graph.DrawString(str, font, brushString, rect, format);
                    rect.X += cellWidth;
                    //PSD (μs²/m)
                    if (_controller.PrjCfg.SampleInfo.PsdUnit == 0)
                        str = "PSD\n(μs²/m)";
                    else
                        str = "PSD\n(μs²/cm)";
                    graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                    graph.DrawString(str, font, brushString, rect, format);
                }
                rect.X += rect.Width;
            }
            // The two header rows are taken off curPageTableColumn, which is then used as the
            // number of value rows drawn below.
            curPageTableColumn -= 2;

            _drawRect.X = _drawRect.X;
            // _drawRect moves down only past the header; the value rows are drawn from this new
            // top, and the method does not move it further.
            _drawRect.Y = _drawRect.Y + cellHight * 2;
            _drawRect.Width = _drawRect.Width;
            _drawRect.Height = _drawRect.Height - cellHight * 2;

            // Value cells are one cell wide and one cell tall, while the header cells were two
            // tall.
            rect.Width = cellWidth;
            rect.Height = cellHight;

            // The start depth is set only on the first table of a group. Later tables of the same
            // group continue from the _curTabItemHeight left by the previous call, so they must be
            // drawn in index order.
            if (_curDataTableIndex % averageCnt == 0)
            {
                //设置当前数据项表格的起始深度
                if (LayoutArgs.option.showNothing)
                {
                    _curTabItemHeight = 0;
                    List<CPstSectData> data = _controller.ListSectData;
                    // Gap divided by 1000 is the depth step between rows; the loop below adds the
                    // same step after each row.
                    float gap = _controller.Gap / 1000.0f;
                    int curIdx = 0, preIndex;
                    // Finds the ListSectData entry of the group's first section; with no break,
                    // the last match wins.
                    for (int i = 0; i < _controller.ListSectData.Count; i++)
                    {
                        if (_controller.ListSectData[i].SectInfo.SectNo == _sectList[startSectIdx])
                        {
                            curIdx = i;
                        }
                    }

                    // preIndex is the count of whole steps from _minDepth to the section's
                    // DestStartDepth, plus one, and the start depth lies that many steps before
                    // DestStartDepth. Rounding to two places first and casting to int afterwards
                    // drops any partial step.
                    preIndex = (int)Math.Round((data[curIdx].SectInfo.DestStartDepth - _minDepth) / gap, 2) + 1;
                    _curTabItemHeight = (float)Math.Round(data[curIdx].SectInfo.DestStartDepth - preIndex * gap, 2);
                    // Example: DestStartDepth 10, _minDepth 0.1 and gap 0.25 give 9.9 / 0.25 =
                    // 39.6, so preIndex is 40 and the start depth is 10 - 10 = 0. With _minDepth
                    // 0, preIndex is 41 and the start is -0.25, which adding one gap brings back
                    // to 0.
                    if (_curTabItemHeight < 0)
                    {
                        _curTabItemHeight += gap;
                    }
                }
                else
                {
                    // Without showNothing every group starts at the overall minimum depth
                    // _minDepth.
                    _curTabItemHeight = _minDepth;
                }
            }
            // Each iteration draws one depth row across every section of the group, all at the
            // same depth.
            for (int i = 0; i < curPageTableColumn; i++)
            {
                for (int co = 0; co < _everPageSectCnt; ++co)
                {
                    int curSectIdx = co + startSectIdx;
                    if (curSectIdx >= _sectList.Count)
                        break;

                    // Same last-match lookup of the ListSectData index.
                    int sct = 0;
                    for (int j = 0; j < _controller.ListSectData.Count; j++)
                    {
                        if (_controller.ListSectData[j].SectInfo.SectNo == _sectList[curSectIdx])
                        {
                            sct = j;
                        }
                    }

                    curSectIdx = sct;

                    // Column j is passed to getTableVal as the value type: 0 depth, 1 velocity
                    // from getV, 2 amplitude from getAdB, 3 value from getT, 4 Psd. Any other
                    // column gets the default text.
                    for (int j = 0; j < _curSectItmeCnt; j++)
                    {
                        rect.X = _drawRect.X + co * _curSectItmeCnt * cellWidth + j * cellWidth;
                        rect.Y = _drawRect.Y + i * cellHight;

                        str = getTableVal(curSectIdx, _curTabItemHeight, j);
                        graph.DrawRectangle(pe, rect.X, rect.Y, rect.Width, rect.Height);
                        // As in the statistics block, borders are always drawn but text only for
                        // sections whose SectInfo.Empty is false.
                        if (!_controller.PstData.PstFileData.SectData[curSectIdx].SectInfo.Empty)
                            graph.DrawString(str, font, brushString, rect, format);
                    }
                }

                // Adding the step and then rounding to two decimals keeps the depth on the row
                // grid, so small float errors do not build up over many rows.
                _curTabItemHeight += _controller.Gap / 1000.0f;
                _curTabItemHeight = (float)Math.Round(_curTabItemHeight, 2);
            }
        }

        /// <summary>
        /// 获取表格中值
        /// </summary>
        /// <param name="sectNo"></param>
        /// <param name="height">测量深度</param>
        /// <param name="type">0深度1声速2幅度3 接收时间 4PSD</param>
        /// <returns></returns>
        string getTableVal(int sectNo, float height, int type)
        {
            //在采样终点不取值
            if (Math.Abs(height - _controller.PstData.PstFileData.SectData[sectNo].SectInfo.DestStartDepth) > 0.00001
                && height > Math.Round(_controller.PstData.PstFileData.SectData[sectNo].SectInfo.DestStartDepth, 2))
                return " ";

            // The check above returns a space for depths past the section's DestStartDepth rounded
            // to two places; the 1e-5 tolerance still lets a depth equal to the unrounded
            // DestStartDepth through. Example: DestStartDepth 10.0 and row depth 10.25 give a
            // blank cell. sectNo is used as an index into SectData and ListSectData, and this
            // default text is returned for any type outside 0 to 4.
            string str = "0.00";
            int curIndex = -1;
            curIndex = _controller.GetDepthIdx(sectNo, height);
            // When GetDepthIdx returns -1, the row still shows its depth, set to 0 if negative,
            // and zeros formatted with the same places settings as real values.
            if (curIndex == -1)
            {
                switch (type)
                {
                    case 0:
                        if (height < 0)
                            height = 0;
                        str = String.Format("{0:F2}", height);
                        break;
                    case 1:
                        float curVal = 0;

                        if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
                        {
                            curVal *= 1000;//单位切换（y， m/ms）
                        }
                        switch (LayoutArgs.unitformat.SndVelPlaces)
                        {
                            case 0:
                                str = curVal.ToString("F1");
                                break;
                            case 1:
                                str = curVal.ToString("F2");
                                break;
                            default:
                            case 2:
                                str = curVal.ToString("F3");
                                break;
                        }
                        break;
                    case 2:
                        float curAdb = 0;
                        switch (LayoutArgs.unitformat.AmpDecPlaces)
                        {
                            case 0:
                                str = curAdb.ToString("F1");
                                break;
                            case 1:
                                str = curAdb.ToString("F2");
                                break;
                            default:
                            case 2:
                                str = curAdb.ToString("F3");
                                break;
                        }
                        break;
                    // The zeros for types 3 and 4 come from int formatting and print as "0.0" and
                    // "0".
                    case 3:
                        str = 0.ToString("F1");
                        break;
                    case 4:
                        str = 0.ToString("F0");
                        break;
                }
                return str;
            }
            // With a point index found, the depth is printed to two places without the negative
            // clamp used above.
            switch (type)
            {
                case 0:
                    str = string.Format("{0:F2}", height);
                    break;
                case 1:
                    // A point whose Effectived flag is false shows 0 only when SoftName and
                    // FileType both equal the fixed string compared here; for any other file its
                    // computed velocity is shown. Types 2, 3 and 4 apply the same rule.
                    float c = (!_controller.ListSectData[sectNo].Points[curIndex].Effectived && _controller.FileInfo.SoftName ==
                               "VELDADEX-PST1S" && _controller.FileInfo.FileType == "VELDADEX-PST1S")
                                  ? 0
                                  : CPSTAlgorithm.getV(_controller.ListSectData[sectNo].Points, curIndex);
                    if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
                    {
                        c *= 1000;//单位切换（y， m/ms）
                    }
                    switch (LayoutArgs.unitformat.SndVelPlaces)
                    {
                        case 0:
                            str = c.ToString("F1");
                            break;
                        case 1:
                            str = c.ToString("F2");
                            break;
                        default:
                        case 2:
                            str = c.ToString("F3");
                            break;
                    }
                    break;
                case 2:
                    // Amplitude comes from getAdB and uses AmpDecPlaces with the usual 0 to F1, 1
                    // to F2 and other to F3 mapping.
                    float curAdb = (!_controller.ListSectData[sectNo].Points[curIndex].Effectived && _controller.FileInfo.SoftName ==
                                    "VELDADEX-PST1S" && _controller.FileInfo.FileType == "VELDADEX-PST1S")
                                       ? 0
                                       : CPSTAlgorithm.getAdB(_controller.ListSectData[sectNo].Points, curIndex);
                    switch (LayoutArgs.unitformat.AmpDecPlaces)
                    {
                        case 0:
                            str = curAdb.ToString("F1");
                            break;
                        case 1:
                            str = curAdb.ToString("F2");
                            break;
                        default:
                        case 2:
                            str = curAdb.ToString("F3");
                            break;
                    }
                    break;
                case 3:
                    // The type 3 value comes from getT and is always printed with one decimal.
                    str = (!_controller.ListSectData[sectNo].Points[curIndex].Effectived && _controller.FileInfo.SoftName ==
                           "VELDADEX-PST1S" && _controller.FileInfo.FileType == "VELDADEX-PST1S")
                              ? 0.ToString("F1")
                              : CPSTAlgorithm.getT(_controller.ListSectData[sectNo].Points, curIndex).ToString("F1");
                    break;
                case 4:
                    float curpsd = (!_controller.ListSectData[sectNo].Points[curIndex].Effectived && _controller.FileInfo.SoftName ==
                                    "VELDADEX-PST1S" && _controller.FileInfo.FileType == "VELDADEX-PST1S")
                                       ? 0
                                       : _controller.ListSectData[sectNo].Points[curIndex].Psd;
                    // PsdUnit 0 prints the raw Psd with no decimals. Otherwise Psd is divided by
                    // 100 and printed with two, matching the μs²/m and μs²/cm header labels.
                    // Example: 1234 prints 1234 or 12.34.
                    if (_controller.PrjCfg.SampleInfo.PsdUnit == 0)
                    {
                        str = curpsd.ToString("F0");
                    }
                    else
                    {
                        curpsd /= 100;
                        str = curpsd.ToString("F2");
                    }


                    break;
            }
            return str;
        }
    }
}
