/*
 * Draws two page layouts of a test report onto a caller's Graphics: a summary chart page, in which
 * each section on the current page gets its own column of depth-based curves, and a data table
 * page, whose cell sizes are worked out here before drawing is handed to header, statistics and
 * value helpers. The chart routine takes its place in the report from _curAnaViewIndex, _sectList
 * and the layout arguments, so those must describe the page being printed before it is called.
 * Within one column all curves share one depth-to-pixel scale, while each curve keeps its own
 * horizontal scale, direction and reference line. The chart routine disposes of its shared pen,
 * brush, fonts and string formats before returning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using TorleRo.Properties;

namespace TorleRo.pstReport
{
    /**
	 * 打印测试数据图
	 * V 声速曲线图
	 * PSD PSD曲线图
	 * A 衰减曲线图
	 * F 频率中心频率图
	 */
    public partial class CPSTReport
    {
        /// <summary>
        /// Draws one summary page. For each section that falls on page _curAnaViewIndex it frames a
        /// column and adds a legend strip below it. It then plots velocity and attenuation and,
        /// when enabled, PSD and FH against depth, and draws the depth ruler beside the first
        /// column only. A page index maps to a group of sections and to one depth slice of that
        /// group. For example, with 7 sections, 3 per page and 2 slices, pages 0 to 3 hold full
        /// groups, and pages 4 and 5 show the single leftover section in its first and second
        /// slice.
        /// </summary>
        void printPSTSummary(ref Graphics graph)
        {
            SReportLayout report_layout = LayoutArgs.Layout;
            int zoom = 1;
            float perPageWidth = LayoutArgs.Layout.ReportWidth * zoom;
            float perPageHeight = (LayoutArgs.Layout.ReportHeight * zoom) - (report_layout.TitleHeight * zoom) - (LayoutArgs.Footer.Size * zoom);//可打印的高度
            int everyPageChenjuCount = getWavePerPage(LayoutArgs); //每页几线波
            int everyPageAcqLineCount = everyPageChenjuCount;
            Font font = new Font(Resources.Fenrozo_Font_0, report_layout.BodySize * zoom, FontStyle.Regular, GraphicsUnit.Pixel);
            Font waveFont = new Font(Resources.Fenrozo_Font_0, 10 * zoom, FontStyle.Regular, GraphicsUnit.Pixel);
            Font axisValueFont = new Font(Resources.Fenrozo_Font_0, 12 * zoom, FontStyle.Regular, GraphicsUnit.Pixel);
            // P0 is the one pen for frames, ticks and every curve; it starts as a 0.1 px black
            // line, and each curve block sets its own width and dash style and restores 0.1 px
            // solid afterwards.
            Pen P0 = new System.Drawing.Pen(Color.Black, (0.1F * zoom));
            SolidBrush brs_black = new System.Drawing.SolidBrush(Color.Black);
            // format centres text both ways for ruler labels; stringFormat is left-aligned and
            // vertically centred, and its horizontal alignment is switched per label on the two
            // scales.
            StringFormat format = new System.Drawing.StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Near;
            // Column geometry in pixels: a 15 px strip at the left holds the depth ruler and 5 px
            // gaps separate columns; the plot frame starts 30 px below the draw area top, leaving
            // room for the velocity scale, and stops 40 px above its bottom for the attenuation
            // scale and the legend strip.
            float leftRuleBarWidth = 15 * zoom;
            float rightRuleBarWidth = 5 * zoom;
            float rightHeadWidth = 0;
            float pstPicHeadHeight = 0;
            float pstPicFootHeight = 40 * zoom;
            float pstPicStartYPoint = _drawRect.Y + pstPicHeadHeight + 30 * zoom;
            float pstPicPerPageHeight = _drawRect.Height - (pstPicHeadHeight) - 30 * zoom - pstPicFootHeight;

            float wavePicStartXPoint = leftRuleBarWidth;
            // Each column gets an equal share of the width left after the ruler strip and the gaps
            // between columns; for a 600 px area with 3 columns this is (600 - 15 - 2 * 5) / 3,
            // about 191.7 px.
            float wavePerArea = ((_drawRect.Width - leftRuleBarWidth - rightHeadWidth - rightRuleBarWidth * (everyPageAcqLineCount - 1)) / everyPageAcqLineCount);
            float wavePicWidth = wavePerArea;
            // The velocity scale spans changeV units across a column, so vStep is pixels per unit
            // and vRuleLen, a fifth of it, is the minor tick spacing; a 190 px column with a range
            // of 2 gives 95 px per unit and a tick every 19 px.
            float changeV = _controller.UIParam.VHCoordinatRange;
            float vRuleLen = wavePicWidth / (changeV * 5);//横坐标刻度长度
            float vStep = wavePicWidth / changeV;//横坐标每步长度
            // wavePerPageHigh is used as the depth span in metres shown by one slice, and
            // getSectDivide as the number of slices each section group is split into.
            float wavePerPageHigh = getMperPage(LayoutArgs, 0);
            int needPrintWaveCnt = _controller.ListSectData.Count;

            // The count comes from _sectList, which holds the section numbers to print in order,
            // in place of the controller's full list count.
            needPrintWaveCnt = _sectList.Count;
            int totalWaveCount = getSectDivide();

            int needShowWaveCnt = needPrintWaveCnt * totalWaveCount;
            int waveAcqPageCnt = getWavePageCnt();
            int wavePerPage = getWavePerPage(LayoutArgs);
            // Pages holding a full group of wavePerPage sections come first; the integer division
            // runs before the multiply, so only complete groups count, and any later page shows
            // the remaining needPrintWaveCnt % wavePerPage sections.
            int needletPageCnt = needPrintWaveCnt / wavePerPage * totalWaveCount;
            int needletList = _curAnaViewIndex + 1 <= needletPageCnt ? wavePerPage : needPrintWaveCnt % wavePerPage;
            // The page index splits into a group, whose first entry in _sectList is curWave, and a
            // depth slice, whose top depth pstTuHeight is the slice number times the slice span;
            // page 5 with 2 slices of 10 m gives slice 1, covering 10 to 20 m.
            int curWave = _curAnaViewIndex / totalWaveCount;
            curWave *= wavePerPage;
            int curPageFirstPlaneIndex = _curAnaViewIndex % totalWaveCount;
            float pstTuHeight = (_curAnaViewIndex % totalWaveCount) * wavePerPageHigh;
            float pstTuEndHeight = pstTuHeight + wavePerPageHigh;
            int drawSectStartTurns = everyPageAcqLineCount * (getSectDivide() - 1 - curPageFirstPlaneIndex);
            // One pass per column; wavePicStartXPoint moves right at the end of each pass, and
            // P0's width and dash style are changed and reset many times inside, so the order of
            // those settings decides how each curve looks.
            for (int j = curWave; j < curWave + needletList; j++)
            {
                // Finds the controller's index for the section number at position j; setting i to
                // the count ends the search at the first match, and if nothing matches, sectIndex
                // stays 0 and the first section is drawn.
                int sectIndex = 0;
                for (int i = 0; i < _controller.ListSectData.Count; i++)
                {
                    if (_controller.ListSectData[i].SectInfo.SectNo == _sectList[j])
                    {
                        sectIndex = i;
                        i = _controller.ListSectData.Count;
                    }
                }

                //画频谱图区域
                graph.DrawRectangle(P0,
                        _drawRect.X + wavePicStartXPoint, pstPicStartYPoint, wavePicWidth, pstPicPerPageHeight);

                // The legend strip below the frame gets one equal cell per curve, two by default
                // and three when PSD is shown; each cell holds a short line sample in its left
                // half and a label in its right half, drawn with the pen style of the curve it
                // names.
                int columnCnt = 2;
                if (LayoutArgs.dataSummary.showPSDH)
                {
                    columnCnt++;
                }
                float width1 = wavePicWidth / columnCnt;
                graph.DrawRectangle(P0,
                        _drawRect.X + wavePicStartXPoint, pstPicStartYPoint + pstPicPerPageHeight + 24 * zoom, wavePicWidth,
                        14 * zoom);
                // The V sample uses the 5-on-1 dash at the velocity line width, matching the
                // velocity curve pen set further down.
                P0.Width = LayoutArgs.dataSummary.VLineWidth * zoom;

                P0.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                P0.DashPattern = new float[] { 5, 1 };
                RectangleF systemFontBounds = new RectangleF(
                        _drawRect.X + wavePicStartXPoint + width1 / 2, pstPicStartYPoint + pstPicPerPageHeight + 24 * zoom, width1 / 2,
                        14 * zoom);
                Font systemfont = new Font(Resources.Fenrozo_Font_0, 9 * zoom, FontStyle.Regular, GraphicsUnit.Pixel);
                // Legend labels are left-aligned; the shared format goes back to centred before
                // the depth ruler uses it.
                format.Alignment = (StringAlignment.Near);
                graph.DrawLine(P0, _drawRect.X + wavePicStartXPoint + 2 * zoom,
                        pstPicStartYPoint + pstPicPerPageHeight + 31 * zoom, _drawRect.X + wavePicStartXPoint - 2 * zoom + width1 / 2,
                        pstPicStartYPoint + pstPicPerPageHeight + 31 * zoom);

                P0.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                P0.Width = LayoutArgs.dataSummary.ALineWidth * zoom;
                graph.DrawString(Resources.CPSTReport_String_V, systemfont, brs_black,
                        systemFontBounds, format);
                graph.DrawLine(P0, _drawRect.X + wavePicStartXPoint + width1 + 2 * zoom,
                        pstPicStartYPoint + pstPicPerPageHeight + 31 * zoom,
                        _drawRect.X + wavePicStartXPoint - 2 * zoom + width1 / 2 * 3,
                        pstPicStartYPoint + pstPicPerPageHeight + 31 * zoom);
                // The A label box moves to the second cell's right half, 1.5 cell widths from the
                // column's left edge, next to its sample line.
                systemFontBounds.X = _drawRect.X + wavePicStartXPoint + width1 * 3 / 2;
                graph.DrawString(Resources.CPSTReport_String_A, systemfont, brs_black,
                        systemFontBounds, format);
                if (columnCnt > 2)
                {
                    P0.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    P0.Width = LayoutArgs.dataSummary.PSDLineWidth * zoom;
                    // The PSD sample spans 2 to 2.5 cell widths and its label starts at 2.5 cell
                    // widths, filling the third cell.
                    graph.DrawLine(P0, _drawRect.X + wavePicStartXPoint + width1 * 4 / 2 + 2 * zoom,
                        pstPicStartYPoint + pstPicPerPageHeight + 31 * zoom,
                        _drawRect.X + wavePicStartXPoint - 2 * zoom + width1 / 2 * 5,
                        pstPicStartYPoint + pstPicPerPageHeight + 31 * zoom);
                    systemFontBounds.X = _drawRect.X + wavePicStartXPoint + width1 * 5 / 2;
                    graph.DrawString("PSD", systemfont, brs_black,
                        systemFontBounds, format);
                    P0.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                }
                systemfont.Dispose();

                format.Alignment = (StringAlignment.Center);
                P0.Width = 0.1F * zoom;
                // Each series is fetched by section index and read below by point number, so every
                // list needs at least as many entries as the section has points.
                List<float> vData = _controller.PstData.GetVData(sectIndex);
                List<float> tData = _controller.PstData.GetTData(sectIndex);
                List<float> aDb = _controller.PstData.GetADbData(sectIndex);
                List<float> psd = _controller.PstData.GetPSDData(sectIndex);
                List<float> fList = _controller.PstData.GetFData(sectIndex);

                // When the slice span is zero, the column instead spans from depth 0 down to the
                // section's DestStartDepth; since wavePerPageHigh lives outside the column loop,
                // the span taken for the first column is kept for later columns on the page.
                if (0 == wavePerPageHigh)
                {
                    wavePerPageHigh = _controller.ListSectData[sectIndex].SectInfo.DestStartDepth;
                    pstTuHeight = 0;
                }
                // pointCount comes from the section's Points, which also supply each point's
                // depths, and bounds every curve loop below.
                int pointCount = _controller.ListSectData[sectIndex].Points.Count;

                float destStartDepth = wavePerPageHigh;
                // Pixels per metre of depth, shared by every curve, defect line and ruler tick in
                // the column; a 500 px frame over a 10 m span gives 50 px per metre, so a depth of
                // 13 m in the slice starting at 10 m lands 150 px below the frame top.
                float hPerMetertmp = pstPicPerPageHeight / destStartDepth;//每米代表多少高度

                //图左侧绘制缺陷和深度坐标
                if (LayoutArgs.dataSummary.showDefect)
                {
                    // Each defect gets a dashed line across the column at its start depth,
                    // labelled with that depth to two decimals; defects on or above the frame top,
                    // or below its bottom, are left out.
                    RectangleF txtLeftRightArea = new RectangleF(0, 0, 50 * zoom, 15 * zoom);
                    Pen defectPen = new Pen(Color.Black, 1 * zoom);
                    defectPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    defectPen.DashPattern = new float[] { 5 * zoom, 5 * zoom };
                    for (int k = 0; k < _controller.PstData.PstFileData.SectData[sectIndex].DefectList.Count; k++)
                    {
                        float tmpY = (_controller.PstData.PstFileData.SectData[sectIndex].DefectList[k].StartDepth - pstTuHeight) * hPerMetertmp + pstPicStartYPoint;
                        if (tmpY <= pstPicStartYPoint + pstPicPerPageHeight && tmpY > pstPicStartYPoint)
                        {
                            txtLeftRightArea.X = Convert.ToInt32(_drawRect.X + wavePicStartXPoint);
                            txtLeftRightArea.Y = Convert.ToInt32(tmpY);
                            graph.DrawLine(defectPen, _drawRect.X + wavePicStartXPoint, tmpY, _drawRect.X + wavePicStartXPoint + wavePicWidth, tmpY);
                            graph.DrawString(
                                $"{_controller.PstData.PstFileData.SectData[sectIndex].DefectList[k].StartDepth:F2} m"

                                ,
                                waveFont, brs_black, txtLeftRightArea, stringFormat);
                        }
                    }
                }
                List<PointF> pointListDown = new List<PointF>();
                List<PointF> pointListTop = new List<PointF>();
                // direct is -1 when the scale's start is not less than its end, which mirrors the
                // axis: values are still measured from start, but values below start then plot to
                // the right of the left edge.
                float start = _controller.UIParam.VHCoordinateStart;
                float end = _controller.UIParam.VHCoordinateEnd;
                int direct = 1;
                if (start < end)
                {
                    direct = 1;
                }
                else
                {
                    direct = -1;
                }
                P0.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                P0.DashPattern = new float[] { 5, 1 };
                P0.Width = (LayoutArgs.dataSummary.VLineWidth * zoom);
                // The reference line for StandardJudge.VC is vertical at VC's position on the same
                // scale; it is kept as a point list sharing the curve's depths so it can be drawn
                // with the same spline call.
                float markDistance = direct * (_controller.PstData.PstFileData.SectData[sectIndex].StandardJudge.VC - start) * vStep;
                float markPositionX = _drawRect.X + wavePicStartXPoint + markDistance;
                // CurveSmooth receives vData by reference unless the setting equals 1, and
                // whatever list it leaves in vData is what gets plotted.
                if (_controller.UIParam.CurveSmooth != 1)
                {
                    _controller.CurveSmooth(ref vData);
                }
                // Walks points from the last to the first, clamping x to the column edges so
                // out-of-range values sit on the border. A point below the frame is pinned to the
                // bottom edge and ends the curve, and points above the frame are skipped. The
                // first kept point, unless it is the section's last point, is moved onto the top
                // edge so the curve meets the frame.
                for (int pointNo = pointCount; pointNo > 0; pointNo--)
                {
                    float xw = _drawRect.X + wavePicStartXPoint + direct * (vData[pointNo - 1] - start) * vStep;
                    if (xw > _drawRect.X + wavePicStartXPoint + wavePicWidth)
                    {
                        xw = _drawRect.X + wavePicStartXPoint + wavePicWidth;
                    }
                    else if (xw < _drawRect.X + wavePicStartXPoint)
                    {
                        xw = _drawRect.X + wavePicStartXPoint;
                    }
                    float yw1 = (_controller.ListSectData[sectIndex].Points[pointNo - 1].DestDepth - pstTuHeight) * hPerMetertmp + pstPicStartYPoint;

                    if (yw1 > pstPicStartYPoint + pstPicPerPageHeight)
                    {
                        pointListTop.Add(new PointF(markPositionX, pstPicStartYPoint + pstPicPerPageHeight));
                        pointListDown.Add(new PointF(xw, pstPicStartYPoint + pstPicPerPageHeight));
                        break;
                    }
                    if (yw1 < pstPicStartYPoint)
                    {
                        continue;
                    }

                    // When showSEDepth is set and point 1 lies inside the frame, a solid line
                    // crosses the column at its depth, with the depth printed just above it.
                    if (pointNo == 1 && LayoutArgs.dataSummary.showSEDepth)
                    {
                        Pen nPen = new Pen(Color.Black, 1 * zoom);
                        RectangleF txtLeftRightArea = new RectangleF(_drawRect.X + wavePicStartXPoint, yw1 - 15 * zoom, 50 * zoom, 15 * zoom);
                        graph.DrawLine(nPen, _drawRect.X + wavePicStartXPoint, yw1, _drawRect.X + wavePicStartXPoint + wavePicWidth, yw1);
                        graph.DrawString(
                                $"{_controller.ListSectData[sectIndex].Points[pointNo - 1].DestDepth:F2} m"
                                ,
                        waveFont, brs_black, txtLeftRightArea, stringFormat);
                    }

                    if (pointListDown.Count() == 0 && pointNo != pointCount)
                    {
                        pointListTop.Add(new PointF(markPositionX, pstPicStartYPoint));
                        pointListDown.Add(new PointF(xw, pstPicStartYPoint));
                    }
                    else
                    {
                        pointListTop.Add(new PointF(markPositionX, yw1));
                        pointListDown.Add(new PointF(xw, yw1));
                    }
                }
                // Curves are drawn only when at least two points were collected, and sections
                // whose SectInfo.Empty is set keep their frame and scales but get no curves. The
                // VC reference line is drawn only when VC is below 7, and in that case the
                // velocity curve is drawn one unit wider than the reference line.
                if (pointListDown.Count >= 2)
                {

                    if (_controller.PstData.PstFileData.SectData[sectIndex].StandardJudge.VC < 7)//顶面声速
                    {
                        if (!_controller.PstData.PstFileData.SectData[sectIndex].SectInfo.Empty)
                        {
                            graph.DrawCurve(P0, pointListTop.ToArray());
                        }
                        P0.Width = P0.Width + 1;
                    }

                    if (!_controller.PstData.PstFileData.SectData[sectIndex].SectInfo.Empty)
                    {
                        graph.DrawCurve(P0, pointListDown.ToArray());
                    }
                    P0.Width = P0.Width - 1;
                }
                //绘制声速图固定横坐标
                P0.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                P0.Width = 0.1F * zoom;
                // Draws the depth ruler in the left strip beside the first column only, with tick
                // spacing set by the span. A span of 10 m or more gives a label every 4 m and
                // minor ticks every 0.8 m. A span of 5 m or more gives a label every 2 m and minor
                // ticks every 0.4 m. Anything shorter gives a label every metre and minor ticks
                // every 0.1 m.
                if (curWave == j)
                {
                    float axisHeight = 15 * zoom;
                    float axisHeight1 = 8 * zoom;
                    int axisValueStep = 5;
                    int mLineSpacing = 1;
                    if (destStartDepth >= 10)
                    {
                        mLineSpacing = 4;
                        axisValueStep = 5;
                    }
                    else if (destStartDepth >= 5)
                    {
                        mLineSpacing = 2;
                        axisValueStep = 5;
                    }
                    else
                    {
                        mLineSpacing = 1;
                        axisValueStep = 10;
                    }
                    float markPosY = pstPicStartYPoint;
                    int shijianpoint = 0;//计数
                    int depth = 0;
                    // The loop steps one millimetre at a time and counts millimetres in
                    // shijianpoint, so a 10 m span takes 10000 steps. A count that is a multiple
                    // of 1000 times the label spacing gets a 15 px tick and a label. A multiple of
                    // the minor spacing in millimetres gets an 8 px tick.
                    float amountMarkedMaxHight = hPerMetertmp / 1000;
                    RectangleF measureNewArea = new RectangleF(0, 0, 20 * zoom, 15 * zoom);
                    while (markPosY < pstPicStartYPoint + pstPicPerPageHeight)//纵坐标刻度线和文本位置计算
                    {
                        if ((shijianpoint + depth) % (1000 * mLineSpacing) == 0)
                        {
                            measureNewArea.X = (_drawRect.X + leftRuleBarWidth - 20 * zoom);
                            measureNewArea.Y = (markPosY);
                            graph.DrawString(
                                    string.Format("{0}", (pstTuHeight + ((shijianpoint + depth) / 1000))),
                                    waveFont, brs_black, measureNewArea, format);
                            graph.DrawLine(P0, _drawRect.X + leftRuleBarWidth - axisHeight,
                                    markPosY, _drawRect.X + leftRuleBarWidth,
                                    markPosY);

                        }
                        else if ((shijianpoint + depth) % (1000 * mLineSpacing / axisValueStep) == 0)
                        {
                            graph.DrawLine(P0, _drawRect.X + leftRuleBarWidth - axisHeight1,
                                    markPosY, _drawRect.X + leftRuleBarWidth, markPosY);
                        }

                        shijianpoint++;
                        markPosY += amountMarkedMaxHight;
                    }
                }
                // The velocity scale across the frame top has five minor ticks per unit. A
                // whole-number start needs no offset, so start 3, range 2 and direct 1 give 10
                // ticks, labelled 3 and 4 at the 0th and 5th. A fractional start shifts the first
                // tick right by the part of the fraction past its last 0.2 step. Above 0.2, one 5
                // px tick is first drawn per whole 0.2 step and taken off the main loop's count.
                float startPosX = _drawRect.X + wavePicStartXPoint;//刻度开始位置计算
                int count4 = 0;
                if (start % 1 > .2f)
                {
                    startPosX = startPosX + (float)((start % 1 % 0.2) / 0.2 * vRuleLen);//不是0.2的整倍，起始刻度（最小分格）不是00.，如03.00，那么出图的时候，开始时需要空出(03.00 - 03.)/0.2个小刻度见nH
                    count4 = (int)(start % 1 / 0.2);
                    for (int k = 0; k < count4; k++)
                    {
                        graph.DrawLine(P0, startPosX, pstPicStartYPoint,
                                startPosX, pstPicStartYPoint - 5 * zoom);
                        startPosX = startPosX + vRuleLen;
                    }
                }
                else
                {
                    startPosX = startPosX + (start % 1 / 0.2f * vRuleLen);//不需要特殊处理的初始值计算，也就是，刚好是它的整的倍数，如 00.00，03.20，这种，
                }
                for (int k = 0; k < changeV * 5 - count4; k++)
                {
                    RectangleF measureArea = new RectangleF(0, 0, 30 * zoom, 15 * zoom);
                    if (k % 5 == 0)
                    {
                        measureArea.X = (startPosX - 15 * zoom);
                        measureArea.Y = (pstPicStartYPoint - 22 * zoom);
                        graph.DrawLine(P0, startPosX, pstPicStartYPoint,
                                startPosX, pstPicStartYPoint - 10 * zoom);
                        stringFormat.Alignment = StringAlignment.Center;
                        // The first label starts at its tick and labels among the last five ticks
                        // end at theirs, which keeps the text inside the column; all others are
                        // centred in a 30 px box on their tick.
                        if (k == 0)
                        {
                            measureArea.X = (startPosX);
                            stringFormat.Alignment = StringAlignment.Near;
                        }
                        else if (k > changeV * 5 - 5)
                        {
                            measureArea.X = (startPosX - 30 * zoom);
                            stringFormat.Alignment = StringAlignment.Far;
                        }
                        // start - start % 1 is the whole part of start, and direct * k / 5 is
                        // integer division, so labels step by one whole unit every five ticks,
                        // counting down when the axis is mirrored.
                        graph.DrawString(
                                $"{start - start % 1 + direct * k / 5:F0}",
                                waveFont, brs_black, measureArea, stringFormat);
                    }
                    else
                    {
                        graph.DrawLine(P0, startPosX, pstPicStartYPoint,
                                startPosX, pstPicStartYPoint - 5 * zoom);
                    }
                    stringFormat.Alignment = StringAlignment.Near;
                    startPosX = startPosX + vRuleLen;
                    if (k == changeV * 5 - 1)
                    {
                        measureArea.X = (startPosX - 30);
                        measureArea.Y = 0;
                    }
                }
                // The attenuation scale across the frame bottom has aVStep pixels per unit and a
                // label step chosen by range: 200 or more gives 100, 100 or more gives 50, 40 or
                // more gives 20, 10 or more gives 10, and anything smaller gives 2.
                float aVStep;
                float changeAHeight = _controller.UIParam.AHCoordinateRange;
                aVStep = wavePicWidth / changeAHeight;
                float aRulerVStep = 1;
                float start1 = _controller.UIParam.AHCoordinateStart;
                float end1 = _controller.UIParam.AHCoordinateEnd;
                int direct1 = 1;

                if (start1 < end1)
                {
                    direct1 = 1;
                }
                else
                {
                    direct1 = -1;
                }

                if (changeAHeight >= 200)
                {
                    aRulerVStep = 100;
                }
                else if (changeAHeight >= 100)
                {
                    aRulerVStep = 50;
                }
                else if (changeAHeight >= 40)
                {
                    aRulerVStep = 20;
                }
                else if (changeAHeight >= 10)
                {
                    aRulerVStep = 10;
                }
                else
                {
                    aRulerVStep = 2;
                }

                // Ticks start start1 % step units in from the left edge and repeat every step
                // until they pass the right edge, with 1 px of slack so a tick landing on the edge
                // is kept; with start 0 and range 60 the labels read 0, 20, 40 and 60.
                float vStart = (start1 % aRulerVStep);
                float startPosX1 = _drawRect.X + wavePicStartXPoint + vStart * aVStep;

                float xpos = startPosX1;

                int rCount = 0;

                float yRulerPos = pstPicStartYPoint + pstPicPerPageHeight;
                RectangleF measureArea1 = new RectangleF(0, 0, 30 * zoom, 15 * zoom);
                while (startPosX1 <= _drawRect.X + wavePicStartXPoint + wavePicWidth + 1)
                {
                    measureArea1.X = (startPosX1 - 15 * zoom);
                    measureArea1.Y = (yRulerPos + 10 * zoom);

                    graph.DrawLine(P0, startPosX1, yRulerPos, startPosX1, yRulerPos + 10 * zoom);

                    startPosX1 = startPosX1 + aRulerVStep * aVStep;

                    stringFormat.Alignment = StringAlignment.Center;
                    // After advancing, the label is placed for the tick just drawn. If the next
                    // tick falls past the edge, this tick was the last and its label is
                    // right-aligned, ending at it. The first tick, detected by comparing with
                    // xpos, gets a left-aligned label starting at it. All others are centred.
                    if (startPosX1 >= _drawRect.X + wavePicStartXPoint + wavePicWidth + 1)
                    {
                        measureArea1.X = (startPosX1 - aRulerVStep * aVStep - 30 * zoom);
                        stringFormat.Alignment = StringAlignment.Far;
                    }
                    if (startPosX1 - (xpos + aRulerVStep * aVStep) < .01)
                    {
                        measureArea1.X = (startPosX1 - aRulerVStep * aVStep);
                        stringFormat.Alignment = StringAlignment.Near;
                    }
                    graph.DrawString(
                            $"{start1 - vStart + direct1 * rCount * aRulerVStep}",
                            waveFont, brs_black, measureArea1, stringFormat);
                    rCount++;
                }
                // The attenuation curve follows the velocity walk, using aDb, the A scale and
                // DestDepth, with its reference line at StandardJudge.AC; here a point lying
                // exactly on the bottom edge also ends the curve.
                P0.Width = LayoutArgs.dataSummary.ALineWidth * zoom;
                float aChangeX = direct1 * (_controller.PstData.PstFileData.SectData[sectIndex].StandardJudge.AC - start1) * aVStep;
                float aMarkPosX = _drawRect.X + wavePicStartXPoint + aChangeX;
                pointListDown.Clear();
                pointListTop.Clear();
                if (_controller.UIParam.CurveSmooth != 1)
                {
                    _controller.CurveSmooth(ref aDb);
                }
                for (int pointNo = pointCount; pointNo > 0; pointNo--)
                {
                    float xw = _drawRect.X + wavePicStartXPoint + direct1 * (aDb[pointNo - 1] - start1) * aVStep;
                    if (xw > _drawRect.X + wavePicStartXPoint + wavePicWidth)
                    {
                        xw = _drawRect.X + wavePicStartXPoint + wavePicWidth;
                    }
                    else if (xw < _drawRect.X + wavePicStartXPoint)
                    {
                        xw = _drawRect.X + wavePicStartXPoint;
                    }
                    float yw1 = ((_controller.ListSectData[sectIndex].Points[pointNo - 1].DestDepth - pstTuHeight) * hPerMetertmp)
                            + pstPicStartYPoint;
                    if (yw1 >= pstPicStartYPoint + pstPicPerPageHeight)
                    {
                        pointListDown.Add(new PointF(xw, pstPicStartYPoint + pstPicPerPageHeight));
                        pointListTop.Add(new PointF(aMarkPosX, pstPicStartYPoint + pstPicPerPageHeight));
                        break;
                    }

                    if (yw1 < pstPicStartYPoint)
                    {
                        continue;
                    }
                    if (pointListDown.Count() == 0 && pointNo != pointCount)
                    {
                        pointListDown.Add(new PointF(xw, pstPicStartYPoint));
                        pointListTop.Add(new PointF(aMarkPosX, pstPicStartYPoint));
                    }
                    else
                    {
                        pointListDown.Add(new PointF(xw, yw1));
                        pointListTop.Add(new PointF(aMarkPosX, yw1));
                    }

                }
                // The AC reference line is drawn at the attenuation line width and the curve one
                // unit wider; both are skipped for sections marked Empty.
                if (pointListDown.Count >= 2)
                {
                    if (!_controller.PstData.PstFileData.SectData[sectIndex].SectInfo.Empty)
                    {
                        graph.DrawCurve(P0, pointListTop.ToArray());
                    }
                    P0.Width = P0.Width + 1;
                    if (!_controller.PstData.PstFileData.SectData[sectIndex].SectInfo.Empty)
                    {
                        graph.DrawCurve(P0, pointListDown.ToArray());
                    }
                    P0.Width = P0.Width - 1;
                }
                P0.Width = 0.1F * zoom;
                //绘制PSD
                if (LayoutArgs.dataSummary.showPSDH)
                {
                    // PSD pixels per unit are capped at 1000, so a 200 px column with a range of
                    // 0.1, which would give 2000, is drawn at 1000 px per unit. Points take their
                    // depth from SourDepth, and the reference value is StandardJudge.PSD of the
                    // controller's ListSectData entry.
                    P0.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    P0.Width = LayoutArgs.dataSummary.PSDLineWidth * zoom;
                    float start2 = _controller.UIParam.PSDHCoordinateStart;
                    float end2 = _controller.UIParam.PSDHCoordinateEnd;
                    float PSDwidth = wavePicWidth;
                    float changeDB = _controller.UIParam.PSDHCoordinatRange;
                    float PSDHVStep = PSDwidth / changeDB;
                    PSDHVStep = Math.Min(1000f, PSDHVStep);
                    int direct2 = 1;
                    if (start2 < end2)
                    {
                        direct2 = 1;
                    }
                    else
                    {
                        direct2 = -1;
                    }

                    CPstStandardJudge standardJudge = _controller.ListSectData[sectIndex].StandardJudge;
                    float chengeX = direct2 * (standardJudge.PSD - start2) * PSDHVStep;
                    float aMarkPosX1 = _drawRect.X + wavePicStartXPoint + chengeX;

                    pointListDown.Clear();
                    pointListTop.Clear();
                    if (_controller.UIParam.CurveSmooth != 1)
                    {
                        _controller.CurveSmooth(ref psd);
                    }
                    for (int pointNo = pointCount; pointNo > 0; pointNo--)
                    {
                        float xw = _drawRect.X + wavePicStartXPoint + direct2 * (psd[pointNo - 1] - start2) * PSDHVStep;
                        if (xw > _drawRect.X + wavePicStartXPoint + wavePicWidth)
                        {
                            xw = _drawRect.X + wavePicStartXPoint + wavePicWidth;
                        }
                        else if (xw < _drawRect.X + wavePicStartXPoint)
                        {
                            xw = _drawRect.X + wavePicStartXPoint;
                        }
                        float yw1 = (_controller.ListSectData[sectIndex].Points[pointNo - 1].SourDepth - pstTuHeight) * hPerMetertmp
                                + pstPicStartYPoint;
                        if (yw1 >= pstPicStartYPoint + pstPicPerPageHeight)
                        {
                            pointListDown.Add(new PointF(xw, pstPicStartYPoint + pstPicPerPageHeight));
                            pointListTop.Add(new PointF(aMarkPosX1, pstPicStartYPoint + pstPicPerPageHeight));
                            break;
                        }

                        if (yw1 < pstPicStartYPoint)
                        {
                            continue;
                        }

                        if (pointListDown.Count() == 0 && pointNo != pointCount)
                        {
                            pointListDown.Add(new PointF(xw, pstPicStartYPoint));
                            pointListTop.Add(new PointF(aMarkPosX1, pstPicStartYPoint));
                        }
                        else
                        {
                            pointListDown.Add(new PointF(xw, yw1));
                            pointListTop.Add(new PointF(aMarkPosX1, yw1));
                        }

                    }
                    // The PSD curve is drawn one unit wider than its set width, and its reference
                    // line, at the set width, is drawn only when VisiblePSD is true; afterwards
                    // the pen returns to solid 0.1 px for the next block.
                    if (pointListDown.Count >= 2)
                    {
                        P0.Width = P0.Width + 1;
                        if (!_controller.PstData.PstFileData.SectData[sectIndex].SectInfo.Empty)
                        {
                            graph.DrawCurve(P0, pointListDown.ToArray());
                        }
                        P0.Width = P0.Width - 1;
                    }
                    if (standardJudge.VisiblePSD && pointListTop.Count >= 2)
                    {
                        if (!_controller.PstData.PstFileData.SectData[sectIndex].SectInfo.Empty)
                        {
                            graph.DrawCurve(P0, pointListTop.ToArray());
                        }

                    }
                    P0.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    P0.Width = 0.1F * zoom;
                }
                //绘制FH
                if (LayoutArgs.dataSummary.showFH)
                {
                    // FH follows the PSD pattern with its own scale settings, FLineWidth, the HF
                    // reference value and the VisibleHF switch, also placing points by SourDepth
                    // and capping the scale at 1000 px per unit.
                    P0.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    P0.Width = (LayoutArgs.dataSummary.FLineWidth * zoom);
                    float start3 = _controller.UIParam.FHCoordinateStart;
                    float end3 = _controller.UIParam.FHCoordinateEnd;
                    float fwidth = wavePicWidth;
                    float changeF = _controller.UIParam.FHCoordinatRange;
                    float fHVStep = fwidth / changeF;
                    fHVStep = Math.Min(1000f, fHVStep);
                    int direct3 = 1;
                    if (start3 < end3)
                    {
                        direct3 = 1;
                    }
                    else
                    {
                        direct3 = -1;
                    }
                    CPstStandardJudge standardJudge = _controller.ListSectData[sectIndex].StandardJudge;
                    float chengeX = direct3 * (standardJudge.HF - start3) * fHVStep;
                    float aMarkPosX1 = _drawRect.X + wavePicStartXPoint + chengeX;

                    pointListDown.Clear();
                    pointListTop.Clear();
                    if (_controller.UIParam.CurveSmooth != 1)
                    {
                        _controller.CurveSmooth(ref fList);
                    }
                    for (int pointNo = pointCount; pointNo > 0; pointNo--)
                    {
                        float xw = _drawRect.X + wavePicStartXPoint + direct3 * ((fList[pointNo - 1]) - start3) * fHVStep;
                        if (xw > _drawRect.X + wavePicStartXPoint + wavePicWidth)
                        {
                            xw = _drawRect.X + wavePicStartXPoint + wavePicWidth;
                        }
                        else if (xw < _drawRect.X + wavePicStartXPoint)
                        {
                            xw = _drawRect.X + wavePicStartXPoint;
                        }
                        float yw1 = ((_controller.ListSectData[sectIndex].Points[pointNo - 1].SourDepth - pstTuHeight) * hPerMetertmp
                                + pstPicStartYPoint);
                        if (yw1 >= pstPicStartYPoint + pstPicPerPageHeight)
                        {
                            pointListDown.Add(new PointF(xw, pstPicStartYPoint + pstPicPerPageHeight));
                            pointListTop.Add(new PointF(aMarkPosX1, pstPicStartYPoint + pstPicPerPageHeight));
                            break;
                        }
                        if (yw1 < pstPicStartYPoint)
                        {
                            continue;
                        }

                        if (pointListDown.Count() == 0 && pointNo != pointCount)
                        {
                            pointListDown.Add(new PointF(xw, pstPicStartYPoint));
                            pointListTop.Add(new PointF(aMarkPosX1, pstPicStartYPoint));
                        }
                        else
                        {
                            pointListDown.Add(new PointF(xw, yw1));
                            pointListTop.Add(new PointF(aMarkPosX1, yw1));
                        }

                    }
                    if (pointListDown.Count >= 2)
                    {
                        P0.Width = P0.Width + 1;
                        if (!_controller.PstData.PstFileData.SectData[sectIndex].SectInfo.Empty)
                        {
                            graph.DrawCurve(P0, pointListDown.ToArray());
                        }
                        P0.Width = P0.Width - 1;
                    }
                    if (standardJudge.VisibleHF && pointListTop.Count > 1)
                    {
                        if (!_controller.PstData.PstFileData.SectData[sectIndex].SectInfo.Empty)
                        {
                            graph.DrawCurve(P0, pointListTop.ToArray());
                        }

                    }
                    P0.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    P0.Width = 0.1F * zoom;
                }
                // The next column starts one column width plus the 5 px gap further right.
                wavePicStartXPoint += rightRuleBarWidth + wavePicWidth;
            }
            font.Dispose();
            waveFont.Dispose();
            axisValueFont.Dispose();
            P0.Dispose();
            brs_black.Dispose();
            format.Dispose();
            stringFormat.Dispose();
        }
        /// <summary>
        /// Sizes the cells of one data table page and hands drawing to the header, statistics and
        /// value-row helpers, which share the font, pen, format, brush and cell size made here;
        /// each section on the page gets _curSectItmeCnt cells across, and the height is split into
        /// _everPageTableColumn equal rows.
        /// </summary>
        void drawDataTable(ref Graphics graph, int zoom)
        {
            SReportLayout report_layout = LayoutArgs.Layout;
            float originalPerPageWidth = LayoutArgs.Layout.ReportWidth * zoom;
            float originalPerPageHeight = (LayoutArgs.Layout.ReportHeight * zoom) - (report_layout.TitleHeight * zoom)
            - (LayoutArgs.Footer.Size * zoom);//可打印的高度
            Font font = new Font(Resources.Fenrozo_Font_0, report_layout.BodySize * zoom, FontStyle.Regular, GraphicsUnit.Pixel);
            Pen P0 = new System.Drawing.Pen(Color.Black, 1 * zoom);
            StringFormat format = new System.Drawing.StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = (StringAlignment.Center);
            SolidBrush brs_black = new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0));
            // The ceiling over a double gives the number of section groups, and dividing
            // _curDataTableCount by it gives tables per group; _sectCnt and _everPageSectCnt must
            // be nonzero or an integer division by zero is raised. For example, 7 sections, 3 per
            // table and 6 tables give 3 groups and 2 tables per group.
            int identSpecificationCount = (int)Math.Ceiling(_sectCnt * 1d / _everPageSectCnt);
            identSpecificationCount = _curDataTableCount / identSpecificationCount;
            // Tables before normalCnt belong to full groups; with the figures above that is 7 / 3
            // * 2 = 4, so tables 4 and 5 hold the leftover section, and when OneSecWidthAdapt is
            // set their width is shared by only 7 % 3 = 1 section.
            int normalCnt = _sectCnt / _everPageSectCnt * identSpecificationCount;
            int tableRange = _curDataTableIndex + 1 > normalCnt && LayoutArgs.OneSecWidthAdapt ?
                    _sectCnt % _everPageSectCnt : _everPageSectCnt;
            // Cell width is the draw width over all item cells; 1 section with 6 items on a 600 px
            // width gives 100 px cells.
            int itemCnt = _curSectItmeCnt * tableRange;
            originalPerPageWidth = _drawRect.Width / itemCnt;
            int valueRowCnt = 0;
            // Row height splits the draw height evenly over _everPageTableColumn rows, and the
            // first row holds the section numbers.
            originalPerPageHeight = _drawRect.Height / _everPageTableColumn;
            drawTabSectNo(graph, font, P0, format, brs_black, originalPerPageWidth, originalPerPageHeight);
            // Value rows fill what remains: all rows but the header, or eight fewer than the total
            // when drawStatisticsTable returns true, leaving those rows to the statistics block.
            valueRowCnt = _everPageTableColumn - 1;
            bool statisticsDrawn = drawStatisticsTable(graph, font, P0, format, brs_black, originalPerPageWidth, originalPerPageHeight);
            if (statisticsDrawn)
            {
                valueRowCnt = _everPageTableColumn - 8;
            }
            drawTableVal(graph, font, P0, format, brs_black, originalPerPageWidth, originalPerPageHeight, valueRowCnt);

        }
    }
}
