/*
 * Draws the parts of each PST report page with GDI+: header, footer, page number, title and the
 * table head, with an optional section map. It also handles the preview dialog's zoom and
 * mouse-wheel paging, and works out how many waves and how many metres go on one page. Each draw
 * method multiplies layout values by an integer zoom. Each one creates its own Font, StringFormat
 * or Pen and disposes them before returning. printGeneralHeader and drawHeadSectMap share the
 * _drawRect field: the header first sets it to the map's square, calls drawHeadSectMap, then
 * leaves it holding the table body area below the head rows.
 */
namespace TorleRo.pstReport
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using TextBox = System.Windows.Forms.TextBox;

    /// <summary>
    /// PST检测打印报告
    /// </summary>
    public partial class CPSTReport
    {
        #region PrintDialog 版打印预览
        /// <summary>
        /// 对话框版 预览缩放事件
        /// </summary>
        /// <param name="sender">事发者</param>
        /// <param name="e">事件对象</param>
        private void printPrewDialog_Zoom(object sender, EventArgs e)
        {
            // Cycles the zoom in 0.5 steps and wraps: 1 → 1.5 → 2.0 → 2.5, which is reset to 1.
            // The exact == test works because every value on this grid is exact in a double.
            _zoomFactor += 0.5;
            if (_zoomFactor == 2.5)
            {
                _zoomFactor = 1;
            }

            // Applies the new factor to the dialog's preview control, so each click advances one
            // step of the cycle.
            _printPrevDlg.PrintPreviewControl.Zoom = _zoomFactor;
        }

        /// <summary>
        /// 对话框版 输入事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件对象器</param>
        private void printPreviewControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Without a wheel there is nothing to page, so the start page is left as it is.
            if (!SystemInformation.MouseWheelPresent)
            {
                return;
            }

            // A positive Delta pages back and wraps from the first page to the last; with
            // _pageCount 3, page 0 goes to 2.
            if (e.Delta > 0)
            {
                if (_curPageIndex == 0)
                {
                    _curPageIndex = _pageCount - 1;
                }
                else
                {
                    _curPageIndex--;
                }
            }
            else
            {
                // Zero or negative Delta pages forward and wraps past the last page; with
                // _pageCount 3, page 2 goes to 0.
                _curPageIndex++;
                if (_curPageIndex == _pageCount)
                {
                    _curPageIndex = 0;
                }
            }

            // Shows the chosen page by moving the preview control's StartPage.
            _printPrevDlg.PrintPreviewControl.StartPage = _curPageIndex;
        }
        #endregion

        /// <summary>
        /// 打印报告页眉
        /// </summary>
        /// <param name="graph">绘制器</param>
        /// <param name="zoom">预览尺度</param>
        private void printReportHeader(ref Graphics graph, int zoom)
        {
            int cur_zoom = zoom;

            // When the header is hidden, the method returns before any font or format is created.
            if (LayoutArgs.Header.Show == false)
            {
                return;
            }

            StringFormat txtFormat = new StringFormat();
            txtFormat.LineAlignment = StringAlignment.Center;
            // Casts the stored Align number to StringAlignment, so 0, 1 and 2 give Near, Center
            // and Far.
            txtFormat.Alignment = (StringAlignment)LayoutArgs.Header.Align;

            // The band is the font size plus 10, scaled by zoom. The rectangle below ends exactly
            // at the top margin, so the header sits inside the margin. With Size 12, zoom 1 and
            // MarginTop 60, the band is 22 high and runs from y 38 to 60.
            int strHeight = (LayoutArgs.Header.Size + 10) * cur_zoom;
            RectangleF rect = new RectangleF(LayoutArgs.MarginLeft * cur_zoom,
                LayoutArgs.MarginTop * cur_zoom - strHeight,
                LayoutArgs.Layout.ReportWidth * cur_zoom,
                strHeight);

            // 报告页眉
            Font txtFont = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, LayoutArgs.Header.Size * cur_zoom, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
            graph.DrawString(
                LayoutArgs.Header.Text,
                txtFont,
                System.Drawing.Brushes.Black,
                rect,
                txtFormat);
            // The font and format are made on every call, so they are disposed here to free their
            // GDI+ handles.
            txtFont.Dispose();
            txtFormat.Dispose();
        }

        /// <summary>
        /// 打印报告页脚
        /// </summary>
        /// <param name="graph">绘制器</param>
        /// <param name="zoom">预览尺度</param>
        private void printReportFooter(ref Graphics graph, int zoom)
        {
            int cur_zoom = zoom;
            if (LayoutArgs.Footer.Show == false)
            {
                return;
            }

            // The footer band starts at PaperHeight − MarginBottom, inside the bottom margin, and
            // is Footer.Size + 10 high. With PaperHeight 1100, MarginBottom 50, Size 10 and zoom
            // 1, it spans y 1050 to 1070.
            StringFormat txtFormat = new StringFormat();
            txtFormat.LineAlignment = StringAlignment.Center;
            txtFormat.Alignment = (StringAlignment)LayoutArgs.Footer.Align;

            // The footer spans the report width from the left margin, like the header.
            RectangleF rect = new RectangleF(
                LayoutArgs.MarginLeft * cur_zoom,
                LayoutArgs.PaperHeight * cur_zoom - LayoutArgs.MarginBottom * cur_zoom,
                LayoutArgs.Layout.ReportWidth * cur_zoom,
                (LayoutArgs.Footer.Size + 10) * cur_zoom);

            // 报告页脚
            Font txtFont = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, LayoutArgs.Footer.Size * cur_zoom, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
            graph.DrawString(
                LayoutArgs.Footer.Text,
                txtFont,
                System.Drawing.Brushes.Black,
                rect,
                txtFormat);
            txtFont.Dispose();
            txtFormat.Dispose();
        }

        /// <summary>
        /// 打印报告页码
        /// </summary>
        /// <param name="graph">绘制器</param>
        /// <param name="PageIndex">当前页序号</param>
        /// <param name="zoom">预览尺度</param>
        private void printReportPage(ref Graphics graph, int PageIndex, int zoom)
        {
            int cur_zoom = zoom;
            if (LayoutArgs.PageNum.Show == false)
            {
                return;
            }

            // Style 0 gives the bare number, and style 1 gives "-3-" for page 3. Style 2 puts the
            // number between two resource strings. Any other style also adds _pageCount between
            // resource strings. PageIndex is printed as passed, so the caller decides whether
            // counting starts at 0 or 1.
            string sPageNum = string.Empty;
            switch (LayoutArgs.PageNum.Style)
            {
                case 0:
                    sPageNum = PageIndex.ToString();
                    break;
                case 1:
                    sPageNum = string.Format("-{0}-", PageIndex);
                    break;
                case 2:
                    sPageNum = string.Format("{0} {1} {2}", TorleRo.Properties.Resources.CPSTReport_40, PageIndex, TorleRo.Properties.Resources.CPSTReport_41);
                    break;
                default:
                    sPageNum = string.Format("{0} {1} {2} {3} {4} {5}", TorleRo.Properties.Resources.CPSTReport_40, PageIndex, TorleRo.Properties.Resources.CPSTReport_41, TorleRo.Properties.Resources.CPSTReport_43, _pageCount, TorleRo.Properties.Resources.CPSTReport_41);
                    break;
            }

            StringFormat txtFormat = new StringFormat();
            txtFormat.LineAlignment = StringAlignment.Center;
            txtFormat.Alignment = (StringAlignment)LayoutArgs.PageNum.Align;

            // Uses the same rectangle as the footer, including the footer's size for its height.
            // The page number and the footer text therefore share one band and are kept apart only
            // by their alignments.
            RectangleF rect = new RectangleF(
                LayoutArgs.MarginLeft * cur_zoom,
                LayoutArgs.PaperHeight * cur_zoom - LayoutArgs.MarginBottom * cur_zoom,
                LayoutArgs.Layout.ReportWidth * cur_zoom,
                (LayoutArgs.Footer.Size + 10) * cur_zoom);

            // 报告页码
            Font txtFont = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, LayoutArgs.Layout.BodySize * cur_zoom, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
            // The number uses the body font size, not the footer size, so its height can differ
            // from the footer text in the same band.
            graph.DrawString(
                sPageNum,
                txtFont,
                System.Drawing.Brushes.Black,
                rect,
                txtFormat);
            txtFont.Dispose();
            txtFormat.Dispose();
        }

        /// <summary>
        /// 打印报告标题
        /// </summary>
        /// <param name="graph">绘制器</param>
        /// <param name="zoom">预览尺度</param>
        private void printReportTitle(ref Graphics graph, int zoom)
        {
            int cur_zoom = zoom;

            // LineAlignment is left at its default (Near), so the title is centred across the
            // report width and drawn at the top of its TitleHeight band, just below the top
            // margin.
            StringFormat txtFormat = new StringFormat();
            txtFormat.Alignment = StringAlignment.Center;

            RectangleF rect = new RectangleF(
                LayoutArgs.MarginLeft * cur_zoom,
                LayoutArgs.MarginTop * cur_zoom,
                LayoutArgs.Layout.ReportWidth * cur_zoom,
                LayoutArgs.Layout.TitleHeight * cur_zoom);

            // 报告标题
            Font txtFont = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, LayoutArgs.Layout.TitleSize * cur_zoom, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            // _headerTextSuffix is appended to the configured title text before drawing.
            graph.DrawString(
                LayoutArgs.Title.Text + _headerTextSuffix,
                txtFont,
                System.Drawing.Brushes.Black,
                rect,
                txtFormat);
            txtFont.Dispose();
            txtFormat.Dispose();
        }

        /// <summary>
        /// 打印报告表格头
        /// </summary>
        /// <param name="graph">绘制器</param>
        /// <param name="zoom">预览尺度</param>
        private void printGeneralHeader(ref Graphics graph, int zoom)
        {
            int cur_zoom = zoom;
            SReportLayout layout = LayoutArgs.Layout;

            // 报告表格宽度
            int iTableWidth = LayoutArgs.Layout.ReportWidth * cur_zoom;

            // 报告表格高度
            int iTableHeight = LayoutArgs.Layout.ReportHeight -
                layout.TitleHeight - LayoutArgs.Footer.Size;

            // The height is worked out in unscaled units and only then scaled. With ReportHeight
            // 900, TitleHeight 40, Footer.Size 10 and zoom 2, the result is 850 × 2 = 1700.
            iTableHeight *= cur_zoom;

            // 表头内容坐标
            float fX, fY;

            // 表头内容字符串
            string itemText = "vae";
            RectangleF dRect = new RectangleF();
            Font drawFont = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, layout.BodySize * cur_zoom, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
            Pen drawPen = new Pen(System.Drawing.Color.Black, cur_zoom);

            // 文本格式
            StringFormat txtFormat = new StringFormat();
            txtFormat.LineAlignment = StringAlignment.Center;
            txtFormat.Alignment = StringAlignment.Center;

            // 绘制表头边框
            fX = LayoutArgs.MarginLeft * cur_zoom;
            fY = (LayoutArgs.MarginTop + layout.TitleHeight) * cur_zoom;
            // Draws the outer border of the whole table, from the left margin and just below the
            // title band down to the table height.
            graph.DrawRectangle(drawPen, fX, fY, iTableWidth, iTableHeight);

            List<List<string>> strlistItem = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem;
            List<List<string>> strlistRecord = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItemVal;
            // The head block is always _maxHeadRow × RowHeight × zoom tall, shared evenly by the
            // template's rows. With _maxHeadRow 4, RowHeight 25, zoom 1 and 2 rows, each row is 50
            // high.
            dRect.Height = (float)(1.0 * _maxHeadRow * layout.RowHeight * cur_zoom / strlistItem.Count);
            // When the section map is shown and showType is not 2, a square as wide as the head
            // block is kept free at the right. The cells share only the width that remains.
            double width = (LayoutArgs.sectMap.show && LayoutArgs.sectMap.showType != 2)
                ? (1.0 * iTableWidth - _maxHeadRow * layout.RowHeight * cur_zoom)
                : (1.0 * iTableWidth);
            for (var i = 0; i < strlistItem.Count; i++)
            {
                // Each row splits the width evenly by its own cell count, so rows can have
                // different numbers of columns. A 600-wide row with 3 cells gives cells 200 wide.
                dRect.Width = (float)(width / strlistItem[i].Count);
                for (var j = 0; j < strlistItem[i].Count; j++)
                {
                    dRect.X = fX + j * dRect.Width;
                    dRect.Y = fY + i * dRect.Height;

                    // This overrides the Center set above, but only horizontally: cell text is
                    // left-aligned and still centred vertically.
                    txtFormat.Alignment = StringAlignment.Near;
                    itemText = getHeadItemText(i, j);

                    graph.DrawString(itemText, drawFont, System.Drawing.Brushes.Black, dRect, txtFormat);
                    // Each cell gets its own border, drawn after its text, on top of the outer
                    // rectangle.
                    graph.DrawRectangle(drawPen, dRect.X, dRect.Y, dRect.Width, dRect.Height);
                }
            }

            if (LayoutArgs.sectMap.show && LayoutArgs.sectMap.showType != 2)
            {
                // The map's square starts where the cells end and sits right under the title. It
                // is 1.3% taller than the head block. Its width is trimmed by 10 in preview and by
                // 50 when printing.
                if (_printPreview)
                {
                    _drawRect = new RectangleF(LayoutArgs.MarginLeft * cur_zoom + (float)(1.0 * iTableWidth - _maxHeadRow * layout.RowHeight * cur_zoom),
                        LayoutArgs.MarginTop * cur_zoom + layout.TitleHeight * cur_zoom,
                        (float)(_maxHeadRow * layout.RowHeight * cur_zoom * 1.013 - 10),
                        (float)(_maxHeadRow * layout.RowHeight * cur_zoom * 1.013));
                }
                else
                {
                    _drawRect = new RectangleF(LayoutArgs.MarginLeft * cur_zoom + (float)(1.0 * iTableWidth - _maxHeadRow * layout.RowHeight * cur_zoom),
                    LayoutArgs.MarginTop * cur_zoom + layout.TitleHeight * cur_zoom,
                    (float)(_maxHeadRow * layout.RowHeight * cur_zoom * 1.013 - 50),
                    (float)(_maxHeadRow * layout.RowHeight * cur_zoom * 1.013));
                }

                // drawHeadSectMap reads _drawRect, so it must be set just before this call.
                drawHeadSectMap(ref graph); // 画横剖图
            }

            // After the head, _drawRect is left as the full-width body area below the head block.
            // Its height is the table height minus the head block's height.
            _drawRect = new RectangleF(LayoutArgs.MarginLeft * cur_zoom,
                LayoutArgs.MarginTop * cur_zoom + layout.TitleHeight * cur_zoom + layout.RowHeight * _maxHeadRow * cur_zoom,
                iTableWidth,
                iTableHeight - layout.RowHeight * _maxHeadRow * cur_zoom);
            drawFont.Dispose();
            drawPen.Dispose();
            txtFormat.Dispose();
        }

        /// <summary>
        /// The text of table-head cell (i, j) of the chosen template: "label：value", the overall
        /// velocity and amplitude in the layout's units and decimal places.
        /// </summary>
        private string getHeadItemText(int i, int j)
        {
            List<List<string>> strlistItem = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem;
            List<List<string>> strlistRecord = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItemVal;
            string itemText;
            // Only the overall-velocity and overall-amplitude labels get unit formatting; every
            // other cell is shown as "label：value".
            if (strlistItem[i][j] == TorleRo.Properties.Resources.Fenrozo_TblHead_AllV)
            {
                // float.Parse uses the current culture and throws FormatException if the stored
                // value is not a number.
                float velVal = float.Parse(strlistRecord[i][j]);
                // Unit 1 turns the stored value into m/s by multiplying by 1000. Unit 0 keeps it
                // as km/s.
                if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
                {
                    velVal *= 1000;
                }

                string velText;
                // The setting is offset by one place: 0 gives F1, 1 gives F2, and anything else
                // gives F3. For example, 3850 with setting 0 becomes "3850.0", shown as
                // "label：3850.0m/s".
                if (LayoutArgs.unitformat.SndVelPlaces == 0)
                {
                    velText = velVal.ToString("F1");
                }
                else if (LayoutArgs.unitformat.SndVelPlaces == 1)
                {
                    velText = velVal.ToString("F2");
                }
                else
                {
                    velText = velVal.ToString("F3");
                }

                if (LayoutArgs.unitformat.WaveVelocityUnit == 0)
                {
                    itemText = strlistItem[i][j] + "：" + velText + "km/s";
                }
                else
                {
                    itemText = strlistItem[i][j] + "：" + velText + "m/s";
                }
            }
            else if (strlistItem[i][j] == TorleRo.Properties.Resources.Fenrozo_TblHead_AllA)
            {
                float ampVal = float.Parse(strlistRecord[i][j]);
                string ampText;
                // The amplitude uses the same offset rule as velocity, with its own AmpDecPlaces
                // setting, and always ends in "dB".
                if (LayoutArgs.unitformat.AmpDecPlaces == 0)
                {
                    ampText = ampVal.ToString("F1");
                }
                else if (LayoutArgs.unitformat.AmpDecPlaces == 1)
                {
                    ampText = ampVal.ToString("F2");
                }
                else
                {
                    ampText = ampVal.ToString("F3");
                }

                itemText = strlistItem[i][j] + "：" + ampText + "dB";
            }
            else
            {
                // Other cells join the label and the stored string unchanged, with the same
                // full-width colon.
                itemText = strlistItem[i][j] + "：" + strlistRecord[i][j];
            }
            return itemText;
        }

        /// <summary>
        /// 画桩剖面图
        /// </summary>
        /// <param name="graph">绘制器</param>
        private void drawHeadSectMap(ref Graphics graph)
        {
            SReportLayout layout = LayoutArgs.Layout;
            // The font and the 1-pixel pen are not scaled by zoom, unlike those in the header
            // methods.
            Font drawFont = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, layout.BodySize, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
            Pen drawPen = new Pen(System.Drawing.Color.Black, 1);

            // 文本格式
            StringFormat txtFormat = new StringFormat();
            txtFormat.LineAlignment = StringAlignment.Center;
            txtFormat.Alignment = StringAlignment.Center;
            SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));
            float fSize = Math.Min(_drawRect.Width, _drawRect.Height);

            // The map is drawn into whatever _drawRect holds at this point, which
            // printGeneralHeader sets to the reserved square.
            CPSTSectMap sectMap = new CPSTSectMap(graph, _drawRect);
            CPSTSectionMap sectionMap = LayoutArgs.sectMap;
            // The pile shape, sample angle, channel list, direction name and controller all come
            // from the controller's project data. The fourth argument is passed as null.
            sectMap.DrawSectMap(_controller.PrjCfg.JobInfo.PileShape,
                _controller.PrjCfg.SampleInfo.Angle,
                _controller.ChInfoList,
                null, _controller.PrjCfg.JobInfo.DirectionName, _controller);

            // Draws a line one pixel above the square's bottom edge. It runs 9 (preview) or 29
            // (print) past the square's right edge, back into part of the width trimmed off in
            // printGeneralHeader.
            if (_printPreview)
            {
                graph.DrawLine(drawPen, _drawRect.X, _drawRect.Y + _drawRect.Height - 1, _drawRect.X + _drawRect.Width + 9, _drawRect.Y + _drawRect.Height - 1);
            }
            else
            {
                graph.DrawLine(drawPen, _drawRect.X, _drawRect.Y + _drawRect.Height - 1, _drawRect.X + _drawRect.Width + 29, _drawRect.Y + _drawRect.Height - 1);
            }
            drawFont.Dispose();
            drawPen.Dispose();
            txtFormat.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// 获取每页个数
        /// </summary>
        /// <param name="Layout">布局器</param>
        /// <returns>数量</returns>
        private int getWavePerPage(CReportLayoutArgs Layout)
        {
            int wavePerPage = 0;
            // Indexes 0–3 give 1, 2, 3 and 6 waves per page. Any other index puts every section of
            // ListSectData on one page.
            switch (Layout.WavePerPageIndex)
            {
                case 0:
                    wavePerPage = 1;
                    break;
                case 1:
                    wavePerPage = 2;
                    break;
                case 2:
                    wavePerPage = 3;
                    break;
                case 3:
                    wavePerPage = 6;
                    break;
                default:
                    wavePerPage = _controller.ListSectData.Count;
                    break;
            }

            // The count is capped at _sectCnt, so index 3 with 4 sections gives 4, and 0 sections
            // gives 0.
            if (wavePerPage > _sectCnt)
            {
                wavePerPage = _sectCnt;
            }

            return wavePerPage;
        }

        /// <summary>
        /// 获取单页深度
        /// </summary>
        /// <param name="Layout">布局器</param>
        /// <param name="sectIndex">剖面序号</param>
        /// <returns>深度(米)</returns>
        private int getMperPage(CReportLayoutArgs Layout, int sectIndex)
        {
            int mPerPage = 0;
            // Indexes 1–4 give 5, 10, 20 and 30 metres. Index 0, or any index not listed, stays at
            // 0.
            switch (Layout.WaveViewTypeIndex)
            {
                case 0:
                    mPerPage = 0;
                    break;
                case 1:
                    mPerPage = 5;
                    break;
                case 2:
                    mPerPage = 10;
                    break;
                case 3:
                    mPerPage = 20;
                    break;
                case 4:
                    mPerPage = 30;
                    break;
            }

            // When the page depth reaches the section's DestStartDepth, 0 is returned, the same as
            // view type 0. For example, 10 m against a start depth of 8 gives 0. sectIndex must be
            // a valid index into ListSectData.
            if (mPerPage >= _controller.ListSectData[sectIndex].SectInfo.DestStartDepth)
            {
                mPerPage = 0;
            }

            return mPerPage;
        }
    }
}
