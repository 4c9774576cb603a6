using System;
using System.Collections.Generic;
using System.Drawing;

namespace TorleRo.pstReport
{
    /// <summary>
    /// 桩横截面图: the pile's outline with its sounding pipes, their names, the direction label and the
    /// section drawn, scaled into the region given.
    /// </summary>
    public class CPSTSectMap
    {
        private Graphics _graph;
        private RectangleF _region;

        public CPSTSectMap(Graphics graph, RectangleF region)
        {
            _graph = graph;
            _region = region;
        }

        /// <summary>
        /// Shape 0 (circle) and 2 (ellipse) draw round, 1 (square) and the others square-cornered;
        /// the ellipse and the others are flattened to 3/4 of the height. The pipes stand evenly on a
        /// ring, the first at angle degrees clockwise from the top. curSect, when given, is the
        /// section marked between its two pipes. A directionName outside the direction list draws no
        /// direction label. ctrl is not read: the callers hand in the pile's own values.
        /// </summary>
        public void DrawSectMap(int pileShape, int angle, List<CPstChnnelInfo> chInfoList, CPstSectData curSect, int directionName, CPSTController ctrl)
        {
            float size = Math.Min(_region.Width, _region.Height);
            Font font = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, Math.Max(size / 14f, 1f), FontStyle.Regular, GraphicsUnit.Pixel);
            Pen pen = new Pen(Color.Black, Math.Max(size / 150f, 1f));
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            PointF center = new PointF(_region.X + _region.Width / 2f, _region.Y + _region.Height / 2f);

            // 桩身轮廓，四周留出管名和方位的位置
            float outlineW = size * 0.7f;
            float outlineH = (pileShape == 0 || pileShape == 1) ? outlineW : outlineW * 0.75f;
            RectangleF outline = new RectangleF(center.X - outlineW / 2f, center.Y - outlineH / 2f, outlineW, outlineH);
            if (pileShape == 0 || pileShape == 2)
            {
                _graph.DrawEllipse(pen, outline.X, outline.Y, outline.Width, outline.Height);
            }
            else
            {
                _graph.DrawRectangle(pen, outline.X, outline.Y, outline.Width, outline.Height);
            }

            // 方位
            DirectionName directionList = new DirectionName();
            if (directionList.ht.ContainsKey(directionName))
            {
                _graph.DrawLine(pen, center.X, outline.Y, center.X, _region.Y + size * 0.08f);
                _graph.DrawString(directionList.ht[directionName].ToString(), font, Brushes.Black, new PointF(center.X, _region.Y + size * 0.04f), format);
            }

            int pipeCnt = chInfoList == null ? 0 : chInfoList.Count;
            PointF[] pipes = new PointF[pipeCnt];
            float pipeR = size * 0.03f;
            for (int i = 0; i < pipeCnt; i++)
            {
                double rad = (angle + 360.0 * i / pipeCnt) * Math.PI / 180.0;
                float sin = (float)Math.Sin(rad);
                float cos = (float)Math.Cos(rad);
                pipes[i] = new PointF(center.X + sin * outline.Width * 0.38f, center.Y - cos * outline.Height * 0.38f);
                _graph.DrawEllipse(pen, pipes[i].X - pipeR, pipes[i].Y - pipeR, pipeR * 2, pipeR * 2);
                // 管名写在管的外侧
                PointF namePos = new PointF(center.X + sin * (outline.Width / 2f + size * 0.08f), center.Y - cos * (outline.Height / 2f + size * 0.08f));
                _graph.DrawString(chInfoList[i].PipeName, font, Brushes.Black, namePos, format);
            }

            // 当前剖面
            if (curSect != null && curSect.SectInfo.SourNO < pipeCnt && curSect.SectInfo.DestNO < pipeCnt)
            {
                Pen sectPen = new Pen(Color.Red, pen.Width * 2);
                _graph.DrawLine(sectPen, pipes[curSect.SectInfo.SourNO], pipes[curSect.SectInfo.DestNO]);
                sectPen.Dispose();
            }

            font.Dispose();
            pen.Dispose();
            format.Dispose();
        }
    }
}
