/*
 * Draws one summary page of a report onto a Graphics surface. The page has a left strip with
 * captions and a depth scale, an optional combined grade curve computed across all sections, and
 * one column per section on the page. Each column gets a header (section name, spacing, optional
 * PSD maximum, optional section map), a legend, a three-row statistics table, and optional defect
 * and end-depth markers. It also gets curves of velocity, amplitude in dB, PSD and F plotted
 * against depth over their value axes. _curAnaViewIndex, with getSectDivide and getWavePerPage,
 * picks the page by splitting the section list into column groups and each group into depth
 * slices. One pen and two StringFormat objects are shared by every drawing step, so each step sets
 * the width, dash style or alignment it needs and later steps restore them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using TorleRo;
using TorleRo.Algorithm;
using TorleRo.Properties;

namespace TorleRo.pstReport
{
	public partial class CPSTReport
	{
		/// <summary>
		/// Every pixel size below is multiplied by zoom, so fonts, pen widths, gaps and offsets
		/// grow together. The fonts use GraphicsUnit.Pixel, so they scale the same way as the
		/// geometry. The fonts, pen, brush and formats created at the top are disposed at the end
		/// of the method.
		/// </summary>
		private void printPSTSummary(ref Graphics graph, int zoom)
		{
			SReportLayout layout = LayoutArgs.Layout;
			int scale = zoom;
			int sectNumPerPage = getWavePerPage(LayoutArgs);
			int wavesOnPage = sectNumPerPage;
			Font bodyFont = new Font(Resources.Fenrozo_Font_0, (float)(layout.BodySize * scale), FontStyle.Regular, GraphicsUnit.Pixel);
			Font textFont = new Font(Resources.Fenrozo_Font_0, (float)(12 * scale), FontStyle.Regular, GraphicsUnit.Pixel);
			// This hairline pen is reused for every frame, tick, legend sample and curve; later
			// steps change its width and dash style and set them back to this 0.1 * scale solid
			// style.
			Pen pen = new Pen(Color.Black, 0.1f * scale);
			SolidBrush brush = new SolidBrush(Color.Black);
			StringFormat centerFormat = new StringFormat
			{
				LineAlignment = StringAlignment.Center,
				Alignment = StringAlignment.Center
			};
			StringFormat nearFormat = new StringFormat
			{
				LineAlignment = StringAlignment.Center,
				Alignment = StringAlignment.Near
			};
			// The left strip is 30 * scale wide for captions and the depth scale. When the
			// combined grade curve is shown, a second 30 * scale band is added to its left,
			// starting at _drawRect.X, to hold that curve.
			float leftAxisWidth = 30 * scale;
			if (LayoutArgs.dataSummary.showKH)
			{
				leftAxisWidth = 30 * scale + 30 * scale;
			}
			float rightMargin = 0f;
			float gap = 5 * scale;
			float headerHeight = 80 * scale;
			float footerHeight = 130 * scale;
			// The chart area starts 10 * scale below the header. With scale 1 and a drawing height
			// of 1000, chartTop is Y + 90 and chartHeight is 1000 - 80 - 130 + 10 = 800.
			float chartTop = _drawRect.Y + headerHeight + 10 * scale;
			float chartHeight = _drawRect.Height - headerHeight - footerHeight + 10 * scale;
			float columnX = leftAxisWidth;
			// The width left after the strip and the gaps between columns is split evenly. For
			// example, width 800, strip 30 and four columns with gap 5 give (800 - 30 - 15) / 4 =
			// 188.75 px per column.
			float columnWidth = (_drawRect.Width - leftAxisWidth - rightMargin - gap * (wavesOnPage - 1)) / wavesOnPage;
			float curveWidth = columnWidth;
			float vRange = _controller.UIParam.VHCoordinatRange;
			// The velocity axis spans vRange units over the column width, with five minor ticks
			// per unit. A 200 px column with range 5 gives vScale 40 px per unit and a tick every
			// 8 px.
			float vTickStep = curveWidth / (vRange * 5f);
			float vScale = curveWidth / vRange;
			float metersPerPage = getMperPage(LayoutArgs, 0);
			int sectCount = _controller.ListSectData.Count;
			sectCount = _sectList.Count;
			int sectDivide = getSectDivide();
			int wavePerPage = getWavePerPage(LayoutArgs);
			// Integer division happens before the multiply, so this counts the pages whose column
			// group is full. With 10 sections, 4 per page and sectDivide 2, it gives 10 / 4 * 2 =
			// 4, so page indices 0 to 3 show 4 columns and later pages show 10 % 4 = 2.
			int fullPages = sectCount / wavePerPage * sectDivide;
			int sectsOnPage = _curAnaViewIndex + 1 <= fullPages ? wavePerPage : sectCount % wavePerPage;
			// On a partial last page with OneSecWidthAdapt set, the widths and axis steps are
			// recomputed so the remaining sections fill the whole width. Two sections in an 800 px
			// area get (800 - 30 - 5) / 2 = 382.5 px each.
			if (_curAnaViewIndex + 1 > fullPages && LayoutArgs.OneSecWidthAdapt)
			{
				wavesOnPage = sectCount % wavePerPage;
				columnWidth = (_drawRect.Width - leftAxisWidth - rightMargin - gap * (wavesOnPage - 1)) / wavesOnPage;
				curveWidth = columnWidth;
				vRange = _controller.UIParam.VHCoordinatRange;
				vTickStep = curveWidth / (vRange * 5f);
				vScale = curveWidth / vRange;
			}
			// Each column group spans sectDivide consecutive page indices, and each index shows a
			// different depth slice of that group. With index 3, sectDivide 2, 4 per page, 10 m
			// per page and _minDepth 0, the page starts at section 4 and at depth 1 * 10 = 10 m.
			int firstSect = _curAnaViewIndex / sectDivide;
			firstSect *= wavePerPage;
			float startDepth = _curAnaViewIndex % sectDivide * metersPerPage + _minDepth;
			float inset = 1f;
			// The box in the left strip opposite the column headers holds the section-info
			// caption. The next rectangle frames the strip alongside the chart area.
			RectangleF layoutRectangle = new RectangleF(_drawRect.X + columnX - 30 * scale, _drawRect.Y, (float)(30 * scale), headerHeight - 20 * scale);
			graph.DrawRectangle(pen, layoutRectangle.X + inset, layoutRectangle.Y + inset, layoutRectangle.Width - inset, layoutRectangle.Height - inset);
			graph.DrawString(Resources.CPSTReport_SectionInfo, textFont, brush, layoutRectangle, centerFormat);
			layoutRectangle = new RectangleF(_drawRect.X + columnX - 30 * scale, chartTop, (float)(30 * scale), chartHeight);
			graph.DrawRectangle(pen, layoutRectangle.X + inset, layoutRectangle.Y, layoutRectangle.Width - inset, layoutRectangle.Height);
			List<int> khList = new List<int>();
			// The smallest point count over all sections keeps every grade list the same length,
			// so the grades can be combined point by point. Index 0 is read directly, so
			// ListSectData must hold at least one section.
			int minPointCount = _controller.ListSectData[0].Points.Count;
			for (int i = 1; i < _controller.ListSectData.Count; i++)
			{
				if (minPointCount > _controller.ListSectData[i].Points.Count)
				{
					minPointCount = _controller.ListSectData[i].Points.Count;
				}
			}
			// For each section, every point gets a velocity grade and an amplitude grade from 1 to
			// 5. The two are merged into one grade from 1 to 4, and the grades of all sections at
			// the same point index are folded into one value per point in khList.
			if (LayoutArgs.dataSummary.showKH)
			{
				List<List<int>> gradeLists = new List<List<int>>();
				for (int sectIndex = 0; sectIndex < _controller.ListSectData.Count; sectIndex++)
				{
					float vCritical;
					CPstStandardJudge standardJudge = _controller.ListSectData[sectIndex].StandardJudge;
					// A negative critical velocity is treated as 0. Every positive velocity then
					// grades 1, and any velocity at or below 0 falls through to grade 5.
					if (standardJudge.VC < 0f)
					{
						vCritical = 0f;
					}
					else
					{
						vCritical = standardJudge.VC;
					}
					List<int> vGrades = new List<int>();
					List<float> velocities = new List<float>();
					for (int k = 0; k < minPointCount; k++)
					{
						velocities.Add(CPSTAlgorithm.getV(_controller.ListSectData[sectIndex].Points, k));
					}
					for (int l = 0; l < minPointCount; l++)
					{
						float velocity = velocities[l];
						// The bands are relative to vCritical. With VC 4: 4.2 grades 1; 3.6 grades
						// 2 (above 3.4); 3.1 grades 3 (above 3.0); 2.7 grades 4 (above 2.6); 2.5
						// grades 5.
						if (velocity > vCritical)
						{
							vGrades.Add(1);
						}
						else if (velocity <= vCritical && velocity > vCritical * 0.85f)
						{
							vGrades.Add(2);
						}
						else if (velocity <= vCritical * 0.85f && velocity > vCritical * 0.75f)
						{
							vGrades.Add(3);
						}
						else if (velocity <= vCritical * 0.75f && velocity > vCritical * 0.65f)
						{
							vGrades.Add(4);
						}
						else
						{
							vGrades.Add(5);
						}
					}
					float aCritical;
					if (standardJudge.AC < 0f)
					{
						aCritical = 0f;
					}
					else
					{
						aCritical = standardJudge.AC;
					}
					List<int> aGrades = new List<int>();
					List<float> amplitudes = new List<float>();
					amplitudes.Clear();
					for (int m = 0; m < minPointCount; m++)
					{
						amplitudes.Add(CPSTAlgorithm.getAdB(_controller.ListSectData[sectIndex].Points, m));
					}
					for (int n = 0; n < minPointCount; n++)
					{
						float amplitude = amplitudes[n];
						// Amplitude bands are fixed dB steps below aCritical rather than ratios.
						// With AC 35: 36 grades 1; 33 grades 2; 29 grades 3 (above 27); 25 grades
						// 4 (above 23); 20 grades 5.
						if (amplitude > aCritical)
						{
							aGrades.Add(1);
						}
						else if (amplitude <= aCritical && amplitude > aCritical - 4f)
						{
							aGrades.Add(2);
						}
						else if (amplitude <= aCritical - 4f && amplitude > aCritical - 8f)
						{
							aGrades.Add(3);
						}
						else if (amplitude <= aCritical - 8f && amplitude > aCritical - 12f)
						{
							aGrades.Add(4);
						}
						else
						{
							aGrades.Add(5);
						}
					}
					List<int> grades = new List<int>();
					// The branch order matters. A 5 on either side gives 4. Otherwise, equal
					// grades of 4, 3 or 2 keep that grade, and a single 4, 3 or 2 paired with a
					// better grade drops one level. For example, velocity 4 with amplitude 1 gives
					// 3, and velocity 2 with amplitude 3 gives 2.
					for (int p = 0; p < minPointCount; p++)
					{
						if (vGrades[p] == 5 || aGrades[p] == 5)
						{
							grades.Add(4);
						}
						else if (vGrades[p] == 4 && aGrades[p] == 4)
						{
							grades.Add(4);
						}
						else if (vGrades[p] == 4 || aGrades[p] == 4)
						{
							grades.Add(3);
						}
						else if (vGrades[p] == 3 && aGrades[p] == 3)
						{
							grades.Add(3);
						}
						else if (vGrades[p] == 3 || aGrades[p] == 3)
						{
							grades.Add(2);
						}
						else if (vGrades[p] == 2 && aGrades[p] == 2)
						{
							grades.Add(2);
						}
						else if (vGrades[p] == 2 || aGrades[p] == 2)
						{
							grades.Add(1);
						}
						else
						{
							grades.Add(1);
						}
					}
					gradeLists.Add(grades);
				}
				for (int point = 0; point < minPointCount; point++)
				{
					float sumSquares = 0f;
					float sum = 0f;
					for (int sect = 0; sect < _controller.ListSectData.Count; sect++)
					{
						sumSquares += gradeLists[sect][point] * gradeLists[sect][point];
						sum += gradeLists[sect][point];
					}
					// Each point's value is the sum of squared grades divided by their sum,
					// rounded half up by adding 0.5 and truncating. Grades 1, 1 and 4 give 18 / 6
					// = 3. Grades 1 and 2 give 5 / 3 + 0.5 = 2.17, which becomes 2. Every grade is
					// at least 1, so the sum is never zero while a section exists.
					khList.Add((int)(sumSquares / sum + 0.5f));
				}
			}
			float khLeft = _drawRect.X;
			float vEnd = _controller.UIParam.VHCoordinateEnd;
			List<PointF> khPoints = new List<PointF>();
			if (LayoutArgs.dataSummary.showKH)
			{
				// The grade band is 30 * scale wide and split into five steps. Grade 4 therefore
				// sits 24 px from _drawRect.X at scale 1, matching the ticks drawn below.
				float khStep = 30f * scale / 5f;
				khPoints.Clear();
				// A page depth of 0 falls back to the span from _minDepth down to the first
				// section's DestStartDepth, starting at _minDepth. This overwrites metersPerPage
				// and startDepth, so the columns drawn later use the same values.
				if (0f == metersPerPage)
				{
					metersPerPage = _controller.ListSectData[0].SectInfo.DestStartDepth - _minDepth;
					startDepth = _minDepth;
				}
				sectNumPerPage = _controller.ListSectData[0].Points.Count;
				int pointCount = sectNumPerPage;
				float depthRange = metersPerPage;
				// depthScale converts metres to pixels. With 800 px of chart and 10 m per page,
				// one metre is 80 px, so a point at 12.5 m on a page starting at 10 m sits 200 px
				// below chartTop.
				float depthScale = chartHeight / depthRange;
				int index = minPointCount;
				// The walk runs from the last point toward the first. Points above chartTop are
				// skipped. The first kept point is pinned to chartTop unless it is the section's
				// last point, and a point at or below the bottom edge is pinned there and ends the
				// walk.
				while (index > 0)
				{
					float khX = khLeft + khList[index - 1] * khStep;
					float khY = (_controller.ListSectData[0].Points[index - 1].DestDepth - startDepth) * depthScale + chartTop;
					if (khY >= chartTop + chartHeight)
					{
						khPoints.Add(new PointF(khX, chartTop + chartHeight));
						break;
					}
					if (khY >= chartTop)
					{
						if (khPoints.Count == 0 && index != pointCount)
						{
							khPoints.Add(new PointF(khX, chartTop));
						}
						else
						{
							khPoints.Add(new PointF(khX, khY));
						}
					}
					index--;
				}
				// DrawLines needs at least two points, so a curve with fewer points is not drawn.
				if (khPoints.Count >= 2)
				{
					graph.DrawLines(pen, khPoints.ToArray());
				}
				float axisLeft = _drawRect.X;
				// Short ticks for grades 1 to 4 rise above the top edge of the band, rules close
				// the band's top and bottom, and a single label 4 marks the right end of the grade
				// scale.
				for (int tick = 1; tick < 5; tick++)
				{
					graph.DrawLine(pen, axisLeft + khStep * tick, chartTop, axisLeft + khStep * tick, chartTop - 5 * scale);
				}
				graph.DrawLine(pen, axisLeft, chartTop, axisLeft + 30 * scale, chartTop);
				graph.DrawLine(pen, axisLeft, chartTop + chartHeight, axisLeft + 30 * scale, chartTop + chartHeight);
				RectangleF labelRect = new RectangleF(axisLeft + 22 * scale, chartTop - 20 * scale, (float)(30 * scale), (float)(15 * scale));
				graph.DrawString(string.Format("{0:F0}", 4), textFont, brush, labelRect, nearFormat);
			}
			for (int sectPos = firstSect; sectPos < firstSect + sectsOnPage; sectPos++)
			{
				int dataIndex = 0;
				// This maps the section number in _sectList to its position in ListSectData. If no
				// SectNo matches, dataIndex stays 0 and the first section's data is drawn in this
				// column.
				for (int i = 0; i < _controller.ListSectData.Count; i++)
				{
					if (_controller.ListSectData[i].SectInfo.SectNo == _sectList[sectPos])
					{
						dataIndex = i;
						break;
					}
				}
				// When the section map is shown, it takes the right third of the column header and
				// the text rows shrink to the left two thirds.
				bool showSectMap = LayoutArgs.sectMap.show && LayoutArgs.sectMap.showType != 1;
				RectangleF headerRect = new RectangleF(0f, 0f, showSectMap ? (columnWidth * 2f / 3f) : columnWidth, (headerHeight - 20 * scale) / 3f);
				RectangleF cellRect = new RectangleF(0f, 0f, columnWidth / 4f, (footerHeight - 60 * scale) / 3f);
				if (showSectMap)
				{
					float mapX = _drawRect.X + columnX + columnWidth * 2f / 3f;
					float mapY = _drawRect.Y + 0f;
					float mapWidth = columnWidth / 3f;
					float mapHeight = headerHeight - 20 * scale;
					RectangleF region = new RectangleF(mapX, mapY, mapWidth, mapHeight);
					CPSTSectMap sectMap = new CPSTSectMap(graph, region);
					sectMap.DrawSectMap(_controller.PrjCfg.JobInfo.PileShape, _controller.PrjCfg.SampleInfo.Angle, _controller.ChInfoList, _controller.ListSectData[dataIndex], 3, null);
				}
				graph.DrawRectangle(pen, _drawRect.X + columnX, chartTop, columnWidth, chartHeight);
				graph.DrawRectangle(pen, _drawRect.X + columnX, _drawRect.Y + inset, columnWidth, headerHeight - 20 * scale - inset);
				// The header height minus 20 * scale is split into two rows, or into three when
				// the PSD maximum is shown. At scale 1 that is 60 px, giving 30 or 20 px per row.
				int headerRows = 2;
				if (LayoutArgs.dataSummary.showSPSDStatic)
				{
					headerRows = 3;
				}
				headerRect.Height = (headerHeight - 20 * scale) / headerRows;
				if (showSectMap)
				{
					graph.DrawLine(pen, _drawRect.X + columnX + columnWidth * 2f / 3f, _drawRect.Y, _drawRect.X + columnX + columnWidth * 2f / 3f, _drawRect.Y + headerHeight - 20 * scale);
				}
				headerRect.X = _drawRect.X + columnX;
				headerRect.Y = _drawRect.Y;
				graph.DrawString(string.Format(Resources.CPSTReport_50, _controller.GetSectName(dataIndex)), textFont, brush, headerRect, centerFormat);
				graph.DrawLine(pen, _drawRect.X + columnX, _drawRect.Y + 0f + (headerHeight - 20 * scale) / headerRows, _drawRect.X + columnX + (showSectMap ? (columnWidth * 2f / 3f) : columnWidth), _drawRect.Y + (headerHeight - 20 * scale) / headerRows);
				headerRect.X = _drawRect.X + columnX;
				headerRect.Y = _drawRect.Y + (headerHeight - 20 * scale) / headerRows;
				graph.DrawString(string.Format(Resources.CPSTReport_51, _controller.ListSectInfo[dataIndex].PipeSpacing), textFont, brush, headerRect, centerFormat);
				// With two rows, this second divider falls exactly on the bottom edge of the
				// header box.
				graph.DrawLine(pen, _drawRect.X + columnX, _drawRect.Y + 2f * (headerHeight - 20 * scale) / headerRows, _drawRect.X + columnX + (showSectMap ? (columnWidth * 2f / 3f) : columnWidth), _drawRect.Y + 2f * (headerHeight - 20 * scale) / headerRows);
				headerRect.X = _drawRect.X + columnX;
				headerRect.Y = _drawRect.Y + 10 * scale + 2f * (headerHeight - 20 * scale) / headerRows;
				if (LayoutArgs.dataSummary.showSPSDStatic)
				{
					// The maximum is found by a linear scan that starts from point 0, so the
					// section needs at least one point.
					float psdMax = _controller.ListSectData[dataIndex].Points[0].Psd;
					for (int i = 1; i < _controller.ListSectData[dataIndex].Points.Count; i++)
					{
						if (_controller.ListSectData[dataIndex].Points[i].Psd > psdMax)
						{
							psdMax = _controller.ListSectData[dataIndex].Points[i].Psd;
						}
					}
					headerRect.Y = _drawRect.Y;
					headerRect.Y += (headerHeight - 20 * scale) / headerRows * 2f;
					// With PsdUnit 0 the value is printed per metre. Otherwise it is divided by
					// 100 and printed per centimetre, so 250 becomes 2.50.
					string text = (_controller.PrjCfg.SampleInfo.PsdUnit == 0) ? string.Format("PSD Max:{0:f2}μs²/m", psdMax) : string.Format("PSD Max:{0:f2}μs²/cm", psdMax / 100f);
					graph.DrawString(text, textFont, brush, headerRect, centerFormat);
				}
				// Legend entries are added in a fixed order: velocity, amplitude, PSD, F. Each
				// entry gets an equal slot of columnWidth / legendCount, with a line sample in the
				// left half and the text in the right half.
				List<string> legendNames = new List<string>();
				if (LayoutArgs.dataSummary.showVH)
				{
					legendNames.Add(Resources.CPSTReport_String_V);
				}
				if (LayoutArgs.dataSummary.showAH)
				{
					legendNames.Add(Resources.CPSTReport_String_A);
				}
				if (LayoutArgs.dataSummary.showPSDH)
				{
					legendNames.Add("PSD");
				}
				if (LayoutArgs.dataSummary.showFH)
				{
					legendNames.Add(Resources.CPSTReport_String_F);
				}
				int legendCount = legendNames.Count;
				float legendWidth = columnWidth / legendCount;
				graph.DrawRectangle(pen, _drawRect.X + columnX, chartTop + chartHeight + 24 * scale, columnWidth, (float)(14 * scale));
				pen.Width = (float)(LayoutArgs.dataSummary.VLineWidth * scale);
				// The dash style is picked per entry inside the loop. The pen starts at VLineWidth
				// for the first sample and is set to ALineWidth after each sample, so every later
				// sample uses ALineWidth.
				pen.DashStyle = DashStyle.Custom;
				pen.DashPattern = new float[2]
				{
					5f,
					1f
				};
				RectangleF legendRect = new RectangleF(_drawRect.X + columnX + legendWidth / 2f, chartTop + chartHeight + 24 * scale, legendWidth / 2f, (float)(14 * scale));
				Font legendFont = new Font(Resources.Fenrozo_Font_0, (float)(10 * scale), FontStyle.Regular, GraphicsUnit.Pixel);
				// centerFormat is switched to near alignment for the legend texts and set back to
				// centre after the loop. The table cells and axis labels rely on it being centred.
				centerFormat.Alignment = StringAlignment.Near;
				for (int i = 0; i < legendNames.Count; i++)
				{
					if (legendNames[i] == Resources.CPSTReport_String_V)
					{
						pen.DashStyle = DashStyle.Dash;
					}
					if (legendNames[i] == Resources.CPSTReport_String_A)
					{
						pen.DashStyle = DashStyle.Solid;
					}
					if (legendNames[i] == "PSD")
					{
						pen.DashStyle = DashStyle.DashDotDot;
					}
					if (legendNames[i] == Resources.CPSTReport_String_F)
					{
						pen.DashStyle = DashStyle.DashDot;
					}
					// Each sample runs from 2 * scale into its slot to 2 * scale short of the
					// slot's middle. Slot i starts at i * legendWidth.
					graph.DrawLine(pen, _drawRect.X + columnX + 2 * scale + i * legendWidth, chartTop + chartHeight + 31 * scale, _drawRect.X + columnX - 2 * scale + legendWidth / 2f + i * legendWidth, chartTop + chartHeight + 31 * scale);
					legendRect.X = _drawRect.X + columnX + legendWidth * (2 * i + 1) / 2f;
					pen.Width = (float)(LayoutArgs.dataSummary.ALineWidth * scale);
					graph.DrawString(legendNames[i], legendFont, brush, legendRect, centerFormat);
				}
				legendNames.Clear();
				centerFormat.Alignment = StringAlignment.Center;
				pen.Width = 0.1f * scale;
				// The footer grid starts 40 * scale below the chart and has three rows of
				// (footerHeight - 60 * scale) / 3, about 23.3 px each at scale 1, and four equal
				// columns. The rows are split by two horizontal rules and the columns by three
				// vertical ones.
				graph.DrawLine(pen, _drawRect.X + columnX, chartTop + chartHeight + 40 * scale + 1f * (footerHeight - 60 * scale) / 3f, _drawRect.X + columnX + columnWidth, chartTop + chartHeight + 40 * scale + 1f * (footerHeight - 60 * scale) / 3f);
				graph.DrawLine(pen, _drawRect.X + columnX, chartTop + chartHeight + 40 * scale + 2f * (footerHeight - 60 * scale) / 3f, _drawRect.X + columnX + columnWidth, chartTop + chartHeight + 40 * scale + 2f * (footerHeight - 60 * scale) / 3f);
				graph.DrawLine(pen, _drawRect.X + columnX + columnWidth / 4f, chartTop + chartHeight + 40 * scale, _drawRect.X + columnX + columnWidth / 4f, chartTop + chartHeight + 40 * scale + (footerHeight - 60 * scale));
				graph.DrawLine(pen, _drawRect.X + columnX + columnWidth / 2f, chartTop + chartHeight + 40 * scale, _drawRect.X + columnX + columnWidth / 2f, chartTop + chartHeight + 40 * scale + (footerHeight - 60 * scale));
				graph.DrawLine(pen, _drawRect.X + columnX + columnWidth * 3f / 4f, chartTop + chartHeight + 40 * scale, _drawRect.X + columnX + columnWidth * 3f / 4f, chartTop + chartHeight + 40 * scale + (footerHeight - 60 * scale));
				graph.DrawRectangle(pen, _drawRect.X + columnX, chartTop + chartHeight + 40 * scale, columnWidth, footerHeight - 60 * scale);
				// Row captions in the left strip are drawn only beside the page's first column.
				if (sectPos == firstSect)
				{
					Font rowFont = new Font(Resources.Fenrozo_Font_0, (float)(9 * scale), FontStyle.Regular, GraphicsUnit.Pixel);
					// The top caption box is left empty because the top table row holds the column
					// headings. The second box's caption depends on WaveVelocityUnit, and the
					// third box gets a fixed caption.
					RectangleF rowRect = new RectangleF(_drawRect.X + columnX - 30 * scale, chartTop + chartHeight + 40 * scale, (float)(30 * scale), (footerHeight - 60 * scale) / 3f);
					graph.DrawRectangle(pen, _drawRect.X + columnX - 30 * scale, chartTop + chartHeight + 40 * scale, (float)(30 * scale), (footerHeight - 60 * scale) / 3f);
					rowRect.Y += (footerHeight - 60 * scale) / 3f;
					graph.DrawRectangle(pen, _drawRect.X + columnX - 30 * scale, chartTop + chartHeight + 40 * scale + (footerHeight - 60 * scale) / 3f, (float)(30 * scale), (footerHeight - 60 * scale) / 3f);
					if (LayoutArgs.unitformat.WaveVelocityUnit == 0)
					{
						graph.DrawString(Resources.CPSTReport_52, rowFont, brush, rowRect, centerFormat);
					}
					else
					{
						graph.DrawString(Resources.CPSTReport_57, rowFont, brush, rowRect, centerFormat);
					}
					rowRect.Y += (footerHeight - 60 * scale) / 3f;
					graph.DrawRectangle(pen, _drawRect.X + columnX - 30 * scale, chartTop + chartHeight + 40 * scale + (footerHeight - 60 * scale) * 2f / 3f, (float)(30 * scale), (footerHeight - 60 * scale) / 3f);
					graph.DrawString(Resources.CPSTReport_53, rowFont, brush, rowRect, centerFormat);
				}
				List<float> vData = _controller.PstData.GetVData(dataIndex);
				List<float> tData = _controller.PstData.GetTData(dataIndex);
				List<float> aDbData = _controller.PstData.GetADbData(dataIndex);
				List<float> pSDData = _controller.PstData.GetPSDData(dataIndex);
				List<float> fData = _controller.PstData.GetFData(dataIndex);
				Font tableFont = new Font(Resources.Fenrozo_Font_0, (float)(LayoutArgs.dataSummary.TblFontSize * scale), FontStyle.Regular, GraphicsUnit.Pixel);
				// Row 0 holds headings, row 1 holds statistics of the velocity series and row 2
				// holds statistics of the amplitude series. For each column, the code in TblHead
				// picks the statistic: 0 average, 1 standard deviation, 2 minimum, 3 maximum, 4
				// critical value, 5 dispersion. Any other code leaves the cell empty, and TblHead
				// needs at least four entries.
				for (int row = 0; row < 3; row++)
				{
					for (int col = 0; col < 4; col++)
					{
						cellRect.X = _drawRect.X + columnX + columnWidth * col / 4f;
						cellRect.Y = chartTop + chartHeight + 40 * scale + (footerHeight - 60 * scale) * row / 3f;
						string cellText = "";
						int tblHead = LayoutArgs.dataSummary.TblHead[col];
						if (row == 0)
						{
							switch (tblHead)
							{
							case 0:
								cellText = Resources.Fenrozo_String_Average;
								break;
							case 1:
								cellText = Resources.Fenrozo_String_SD;
								break;
							case 2:
								cellText = Resources.Fenrozo_String_Min;
								break;
							case 3:
								cellText = Resources.Fenrozo_String_Max;
								break;
							case 4:
								cellText = Resources.Fenrozo_String_Critical;
								break;
							case 5:
								cellText = Resources.Fenrozo_String_Dispersion;
								break;
							}
						}
						if (1 == row)
						{
							switch (tblHead)
							{
							case 0:
							{
								float average = vData.Average();
								// Velocities are kept in km/s; unit 1 shows them multiplied by
								// 1000, i.e. m/s. The standard deviation is rescaled alike.
								if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
								{
									average *= 1000f;
								}
								// A places setting of 0 shows one decimal, 1 shows two, and any
								// other value shows three. Average 4.2357 with setting 1 prints
								// "4.24", or "4235.70" when WaveVelocityUnit is 1.
								if (LayoutArgs.unitformat.SndVelPlaces == 0)
								{
									cellText = string.Format("{0:f1}", average);
								}
								else if (LayoutArgs.unitformat.SndVelPlaces == 1)
								{
									cellText = string.Format("{0:f2}", average);
								}
								else
								{
									cellText = string.Format("{0:f3}", average);
								}
								break;
							}
							case 1:
							{
								float stDev = CPSTAlgorithm.StDev(vData);
								if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
								{
									stDev *= 1000f;
								}
								if (LayoutArgs.unitformat.SndVelStdDevPlaces == 0)
								{
									cellText = string.Format("{0:f1}", stDev);
								}
								else if (LayoutArgs.unitformat.SndVelStdDevPlaces == 1)
								{
									cellText = string.Format("{0:f2}", stDev);
								}
								else
								{
									cellText = string.Format("{0:f3}", stDev);
								}
								break;
							}
							case 2:
							{
								float min = vData.Min();
								if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
								{
									min *= 1000f;
								}
								if (LayoutArgs.unitformat.SndVelPlaces == 0)
								{
									cellText = string.Format("{0:f1}", min);
								}
								else if (LayoutArgs.unitformat.SndVelPlaces == 1)
								{
									cellText = string.Format("{0:f2}", min);
								}
								else
								{
									cellText = string.Format("{0:f3}", min);
								}
								break;
							}
							case 3:
							{
								float max = vData.Max();
								if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
								{
									max *= 1000f;
								}
								if (LayoutArgs.unitformat.SndVelPlaces == 0)
								{
									cellText = string.Format("{0:f1}", max);
								}
								else if (LayoutArgs.unitformat.SndVelPlaces == 1)
								{
									cellText = string.Format("{0:f2}", max);
								}
								else
								{
									cellText = string.Format("{0:f3}", max);
								}
								break;
							}
							case 4:
							{
								// The critical value is read from PstFileData.SectData by the same
								// dataIndex as ListSectData, so the two collections must list
								// sections in the same order.
								float critical = _controller.PstData.PstFileData.SectData[dataIndex].StandardJudge.VC;
								if (LayoutArgs.unitformat.WaveVelocityUnit == 1)
								{
									critical *= 1000f;
								}
								if (LayoutArgs.unitformat.SndVelPlaces == 0)
								{
									cellText = string.Format("{0:f1}", critical);
								}
								else if (LayoutArgs.unitformat.SndVelPlaces == 1)
								{
									cellText = string.Format("{0:f2}", critical);
								}
								else
								{
									cellText = string.Format("{0:f3}", critical);
								}
								break;
							}
							case 5:
							{
								// In percent mode the value is printed as returned, followed by a
								// % sign. Otherwise it is divided by 100 and printed bare, so 5.25
								// shows as "5.25%" or, with two places, "0.05".
								float dispersion = CPSTAlgorithm.CoefficentOfVariation(vData, 3);
								if (LayoutArgs.unitformat.DispersionCoefficient == 0)
								{
									if (LayoutArgs.unitformat.SndVelDispersionPlaces == 0)
									{
										cellText = string.Format("{0:f1}%", dispersion);
									}
									else if (LayoutArgs.unitformat.SndVelDispersionPlaces == 1)
									{
										cellText = string.Format("{0:f2}%", dispersion);
									}
									else
									{
										cellText = string.Format("{0:f3}%", dispersion);
									}
								}
								else
								{
									dispersion /= 100f;
									if (LayoutArgs.unitformat.SndVelDispersionPlaces == 0)
									{
										cellText = string.Format("{0:f1}", dispersion);
									}
									else if (LayoutArgs.unitformat.SndVelDispersionPlaces == 1)
									{
										cellText = string.Format("{0:f2}", dispersion);
									}
									else
									{
										cellText = string.Format("{0:f3}", dispersion);
									}
								}
								break;
							}
							}
						}
						if (2 == row)
						{
							switch (tblHead)
							{
							case 0:
								// Amplitudes are not unit-scaled. Average, minimum, maximum and
								// critical value follow AmpDecPlaces, while the standard deviation
								// follows AmpStdDev, using the same 0/1/other mapping to one, two
								// or three decimals.
								if (LayoutArgs.unitformat.AmpDecPlaces == 0)
								{
									cellText = string.Format("{0:f1}", aDbData.Average());
								}
								else if (LayoutArgs.unitformat.AmpDecPlaces == 1)
								{
									cellText = string.Format("{0:f2}", aDbData.Average());
								}
								else
								{
									cellText = string.Format("{0:f3}", aDbData.Average());
								}
								break;
							case 1:
								if (LayoutArgs.unitformat.AmpStdDev == 0)
								{
									cellText = string.Format("{0:f1}", CPSTAlgorithm.StDev(aDbData));
								}
								else if (LayoutArgs.unitformat.AmpStdDev == 1)
								{
									cellText = string.Format("{0:f2}", CPSTAlgorithm.StDev(aDbData));
								}
								else
								{
									cellText = string.Format("{0:f3}", CPSTAlgorithm.StDev(aDbData));
								}
								break;
							case 2:
								if (LayoutArgs.unitformat.AmpDecPlaces == 0)
								{
									cellText = string.Format("{0:f1}", aDbData.Min());
								}
								else if (LayoutArgs.unitformat.AmpDecPlaces == 1)
								{
									cellText = string.Format("{0:f2}", aDbData.Min());
								}
								else
								{
									cellText = string.Format("{0:f3}", aDbData.Min());
								}
								break;
							case 3:
								if (LayoutArgs.unitformat.AmpDecPlaces == 0)
								{
									cellText = string.Format("{0:f1}", aDbData.Max());
								}
								else if (LayoutArgs.unitformat.AmpDecPlaces == 1)
								{
									cellText = string.Format("{0:f2}", aDbData.Max());
								}
								else
								{
									cellText = string.Format("{0:f3}", aDbData.Max());
								}
								break;
							case 4:
								if (LayoutArgs.unitformat.AmpDecPlaces == 0)
								{
									cellText = string.Format("{0:f1}", _controller.PstData.PstFileData.SectData[dataIndex].StandardJudge.AC);
								}
								else if (LayoutArgs.unitformat.AmpDecPlaces == 1)
								{
									cellText = string.Format("{0:f2}", _controller.PstData.PstFileData.SectData[dataIndex].StandardJudge.AC);
								}
								else
								{
									cellText = string.Format("{0:f3}", _controller.PstData.PstFileData.SectData[dataIndex].StandardJudge.AC);
								}
								break;
							case 5:
							{
								float dispersion = CPSTAlgorithm.CoefficentOfVariation(aDbData, 1);
								if (LayoutArgs.unitformat.DispersionCoefficient == 0)
								{
									if (LayoutArgs.unitformat.AmpDispersionPlaces == 0)
									{
										cellText = string.Format("{0:f1}%", dispersion);
									}
									else if (LayoutArgs.unitformat.AmpDispersionPlaces == 1)
									{
										cellText = string.Format("{0:f2}%", dispersion);
									}
									else
									{
										cellText = string.Format("{0:f3}%", dispersion);
									}
								}
								else
								{
									dispersion /= 100f;
									if (LayoutArgs.unitformat.AmpDispersionPlaces == 0)
									{
										cellText = string.Format("{0:f1}", dispersion);
									}
									else if (LayoutArgs.unitformat.AmpDispersionPlaces == 1)
									{
										cellText = string.Format("{0:f2}", dispersion);
									}
									else
									{
										cellText = string.Format("{0:f3}", dispersion);
									}
								}
								break;
							}
							}
						}
						graph.DrawString(cellText, tableFont, brush, cellRect, centerFormat);
					}
				}
				tableFont.Dispose();
				int sect = dataIndex;
				// The same zero-depth fallback as for the grade curve, but using this section's
				// DestStartDepth. Once metersPerPage is non-zero, later columns keep it.
				if (0f == metersPerPage)
				{
					metersPerPage = _controller.ListSectData[sect].SectInfo.DestStartDepth - _minDepth;
					startDepth = _minDepth;
				}
				sectNumPerPage = _controller.ListSectData[sect].Points.Count;
				int pointCount = sectNumPerPage;
				float depthRange = metersPerPage;
				float depthScale = chartHeight / depthRange;
				// Each defect's start and end depth is mapped to a Y position and marked only when
				// that Y lies below chartTop and not below the chart's bottom edge. A dashed line
				// of 5 * scale dashes and gaps spans the column, with a depth label. The start
				// label sits just above its line and the end label just below its line, both
				// snapped to whole pixels.
				if (LayoutArgs.dataSummary.showDefect)
				{
					RectangleF defectRect = new RectangleF(0f, 0f, (float)(50 * scale), (float)(15 * scale));
					Pen defectPen = new Pen(Color.Black, (float)scale);
					defectPen.DashStyle = DashStyle.Custom;
					defectPen.DashPattern = new float[2]
					{
						5 * scale,
						5 * scale
					};
					for (int i = 0; i < _controller.PstData.PstFileData.SectData[sect].DefectList.Count; i++)
					{
						float startY = (_controller.PstData.PstFileData.SectData[sect].DefectList[i].StartDepth - startDepth) * depthScale + chartTop;
						if (startY <= chartTop + chartHeight && startY > chartTop)
						{
							defectRect.X = (float)Convert.ToInt32(_drawRect.X + columnX);
							defectRect.Y = (float)Convert.ToInt32(startY - 15 * scale);
							graph.DrawLine(defectPen, _drawRect.X + columnX, startY, _drawRect.X + columnX + columnWidth, startY);
							graph.DrawString(string.Format("{0:F2} m", _controller.PstData.PstFileData.SectData[sect].DefectList[i].StartDepth), textFont, brush, defectRect, nearFormat);
						}
						float endY = (_controller.PstData.PstFileData.SectData[sect].DefectList[i].EndDepth - startDepth) * depthScale + chartTop;
						if (endY <= chartTop + chartHeight && endY > chartTop)
						{
							defectRect.X = (float)Convert.ToInt32(_drawRect.X + columnX);
							defectRect.Y = (float)Convert.ToInt32(endY);
							graph.DrawLine(defectPen, _drawRect.X + columnX, endY, _drawRect.X + columnX + columnWidth, endY);
							graph.DrawString(string.Format("{0:F2} m", _controller.PstData.PstFileData.SectData[sect].DefectList[i].EndDepth), textFont, brush, defectRect, nearFormat);
						}
					}
					defectPen.Dispose();
				}
				List<PointF> curvePoints = new List<PointF>();
				List<PointF> criticalPoints = new List<PointF>();
				float startCoord = _controller.UIParam.VHCoordinateStart;
				float endCoord = _controller.UIParam.VHCoordinateEnd;
				// When the axis start exceeds its end, the axis is reversed and values are
				// measured leftward from the start. With start 5, end 0 and vScale 40, a velocity
				// of 4 lands 40 px from the left; with start 0 and end 5 it lands at 160 px.
				int vDirection = 1;
				if (startCoord < endCoord)
				{
					vDirection = 1;
				}
				else
				{
					vDirection = -1;
				}
				pen.DashStyle = DashStyle.Custom;
				pen.DashPattern = new float[2]
				{
					5f,
					1f
				};
				pen.Width = (float)(LayoutArgs.dataSummary.VLineWidth * scale);
				if (LayoutArgs.dataSummary.showVH)
				{
					// The critical velocity is a single X position, so its points trace a vertical
					// line beside the curve at the same depths.
					float criticalOffset = vDirection * (_controller.PstData.PstFileData.SectData[sect].StandardJudge.VC - startCoord) * vScale;
					float criticalX = _drawRect.X + columnX + criticalOffset;
					// Smoothing works on the local series through ref. The statistics table has
					// already been drawn, so its values come from the series before smoothing.
					if (_controller.UIParam.CurveSmooth != 1)
					{
						_controller.CurveSmooth(ref vData);
					}
					int index = pointCount;
					// The walk runs from the last point upward and clamps X to the column's edges.
					// Points above chartTop are skipped, and the first kept point is pinned to
					// chartTop unless it is the last point. A point beyond the bottom is pinned to
					// the bottom edge and ends the walk. Here a point exactly on the bottom edge
					// does not end the walk, unlike the other curves.
					while (index > 0)
					{
						float curveX = _drawRect.X + columnX + vDirection * (vData[index - 1] - startCoord) * vScale;
						if (curveX > _drawRect.X + columnX + columnWidth)
						{
							curveX = _drawRect.X + columnX + columnWidth;
						}
						else if (curveX < _drawRect.X + columnX)
						{
							curveX = _drawRect.X + columnX;
						}
						float curveY = (_controller.ListSectData[sect].Points[index - 1].DestDepth - startDepth) * depthScale + chartTop;
						if (curveY > chartTop + chartHeight)
						{
							criticalPoints.Add(new PointF(criticalX, chartTop + chartHeight));
							curvePoints.Add(new PointF(curveX, chartTop + chartHeight));
							// The first point of the section (index 1) gets a solid rule and a
							// depth label when showSEDepth is set, whether or not it ended the
							// walk.
							if (index == 1 && LayoutArgs.dataSummary.showSEDepth)
							{
								Pen depthPen = new Pen(Color.Black, (float)scale);
								RectangleF depthRect = new RectangleF(_drawRect.X + columnX, curveY - 15 * scale, (float)(50 * scale), (float)(15 * scale));
								graph.DrawLine(depthPen, _drawRect.X + columnX, curveY, _drawRect.X + columnX + columnWidth, curveY);
								graph.DrawString(string.Format("{0:F2} m", _controller.ListSectData[sect].Points[index - 1].DestDepth), textFont, brush, depthRect, nearFormat);
								depthPen.Dispose();
							}
							break;
						}
						if (curveY >= chartTop)
						{
							if (index == 1 && LayoutArgs.dataSummary.showSEDepth)
							{
								Pen depthPen = new Pen(Color.Black, (float)scale);
								RectangleF depthRect = new RectangleF(_drawRect.X + columnX, curveY - 15 * scale, (float)(50 * scale), (float)(15 * scale));
								graph.DrawLine(depthPen, _drawRect.X + columnX, curveY, _drawRect.X + columnX + columnWidth, curveY);
								graph.DrawString(string.Format("{0:F2} m", _controller.ListSectData[sect].Points[index - 1].DestDepth), textFont, brush, depthRect, nearFormat);
								depthPen.Dispose();
							}
							if (curvePoints.Count == 0 && index != pointCount)
							{
								criticalPoints.Add(new PointF(criticalX, chartTop));
								curvePoints.Add(new PointF(curveX, chartTop));
							}
							else
							{
								criticalPoints.Add(new PointF(criticalX, curveY));
								curvePoints.Add(new PointF(curveX, curveY));
							}
						}
						index--;
					}
					if (curvePoints.Count >= 2)
					{
						// The critical line is drawn only when VC is below 7. Only in that case is
						// the pen widened by 1 before the velocity curve is drawn. Both drawings
						// are skipped for sections flagged Empty. DrawCurve draws a cardinal
						// spline through the points.
						if (_controller.PstData.PstFileData.SectData[sect].StandardJudge.VC < 7f)
						{
							if (!_controller.PstData.PstFileData.SectData[sect].SectInfo.Empty)
							{
								graph.DrawCurve(pen, criticalPoints.ToArray());
							}
							pen.Width += 1f;
						}
						if (!_controller.PstData.PstFileData.SectData[sect].SectInfo.Empty)
						{
							graph.DrawCurve(pen, curvePoints.ToArray());
						}
						pen.Width -= 1f;
					}
				}
				pen.DashStyle = DashStyle.Solid;
				pen.Width = 0.1f * scale;
				// The depth scale is drawn only beside the page's first column. Depth ranges of 10
				// m or more get labels every 4 m and minor ticks every 0.8 m. Ranges of 5 m or
				// more get labels every 2 m and ticks every 0.4 m. Shorter ranges get labels every
				// metre and ticks every 0.1 m.
				if (firstSect == sectPos)
				{
					float majorTick = 15 * scale;
					float minorTick = 8 * scale;
					int minorDivisions = 5;
					int majorStep = 1;
					if (depthRange >= 10f)
					{
						majorStep = 4;
						minorDivisions = 5;
					}
					else if (depthRange >= 5f)
					{
						majorStep = 2;
						minorDivisions = 5;
					}
					else
					{
						majorStep = 1;
						minorDivisions = 10;
					}
					float tickY = chartTop;
					int tickIndex = 0;
					// The loop advances one millimetre per step, tickStep pixels at a time, and
					// tests the millimetre count against the label and tick spacing. Starting at
					// 10 m with a 4 m spacing, labels fall at 12 m and 16 m and the first minor
					// tick at 10.4 m. Labels show whole metres by integer division.
					float tickStep = depthScale / 1000f;
					RectangleF scaleRect = new RectangleF(0f, 0f, (float)(20 * scale), (float)(15 * scale));
					int startMillimeters = (int)(startDepth * 1000f);
					for (; tickY < chartTop + chartHeight; tickY += tickStep)
					{
						if ((tickIndex + startMillimeters) % (1000 * majorStep) == 0)
						{
							scaleRect.X = _drawRect.X + leftAxisWidth - 20 * scale;
							scaleRect.Y = tickY;
							graph.DrawString(string.Format("{0}", (startMillimeters + tickIndex) / 1000), textFont, brush, scaleRect, centerFormat);
							graph.DrawLine(pen, _drawRect.X + leftAxisWidth - majorTick, tickY, _drawRect.X + leftAxisWidth, tickY);
						}
						else if ((tickIndex + startMillimeters) % (1000 * majorStep / minorDivisions) == 0)
						{
							graph.DrawLine(pen, _drawRect.X + leftAxisWidth - minorTick, tickY, _drawRect.X + leftAxisWidth, tickY);
						}
						tickIndex++;
					}
					scaleRect.X = _drawRect.X + leftAxisWidth - 25 * scale;
					scaleRect.Y = tickY - 25 * scale;
					graph.DrawString("m", textFont, brush, scaleRect, centerFormat);
				}
				// The velocity ticks along the chart top are aligned to the fractional part of
				// startCoord. Start 3.5 has fraction 0.5: the first tick shifts by (0.5 % 0.2) /
				// 0.2 = 0.5 of a step, and two short ticks are drawn first, so the main loop runs
				// two fewer ticks.
				float tickX = _drawRect.X + columnX;
				int skippedTicks = 0;
				if (startCoord % 1f > 0.2)
				{
					tickX += (float)(startCoord % 1f % 0.2 / 0.2 * vTickStep);
					skippedTicks = (int)(startCoord % 1f / 0.2);
					for (int i = 0; i < skippedTicks; i++)
					{
						graph.DrawLine(pen, tickX, chartTop, tickX, chartTop - 5 * scale);
						tickX += vTickStep;
					}
				}
				else
				{
					tickX += startCoord % 1f / 0.2f * vTickStep;
				}
				// Every fifth tick is long and labelled. The label is the integer part of
				// startCoord plus vDirection * i / 5 in integer arithmetic, so with start 3.5, i =
				// 5 shows 4. The first label is left-aligned at its tick, labels in the last five
				// ticks are right-aligned, and the rest are centred in a 30 * scale box.
				for (int i = 0; i < vRange * 5f - skippedTicks; i++)
				{
					RectangleF tickRect = new RectangleF(0f, 0f, (float)(30 * scale), (float)(15 * scale));
					if (i % 5 == 0)
					{
						tickRect.X = tickX - 15 * scale;
						tickRect.Y = chartTop - 22 * scale;
						graph.DrawLine(pen, tickX, chartTop, tickX, chartTop - 10 * scale);
						nearFormat.Alignment = StringAlignment.Center;
						if (i == 0)
						{
							tickRect.X = tickX;
							nearFormat.Alignment = StringAlignment.Near;
						}
						else if (i > vRange * 5f - 5f)
						{
							tickRect.X = tickX - 30 * scale;
							nearFormat.Alignment = StringAlignment.Far;
						}
						graph.DrawString(string.Format("{0:F0}", startCoord - startCoord % 1f + vDirection * i / 5), textFont, brush, tickRect, nearFormat);
					}
					else
					{
						graph.DrawLine(pen, tickX, chartTop, tickX, chartTop - 5 * scale);
					}
					// nearFormat is set back to near after every tick, because defect labels and
					// the grade-scale label use it with that alignment.
					nearFormat.Alignment = StringAlignment.Near;
					tickX += vTickStep;
					// For the last two tick indices, the unit text is drawn 30 * scale above the
					// chart, five tick steps left of the next tick position.
					if (i <= vRange * 5f - 1f && i >= vRange * 5f - 2f)
					{
						tickRect.X = tickX - 5f * vTickStep;
						tickRect.Y = chartTop - 30 * scale;
						graph.DrawString("km/s", textFont, brush, tickRect, centerFormat);
					}
				}
				float aRange = _controller.UIParam.AHCoordinateRange;
				float aScale = curveWidth / aRange;
				float aStep = 1f;
				float aStart = _controller.UIParam.AHCoordinateStart;
				float aEnd = _controller.UIParam.AHCoordinateEnd;
				int aDirection = 1;
				if (aStart < aEnd)
				{
					aDirection = 1;
				}
				else
				{
					aDirection = -1;
				}
				// The amplitude tick step is chosen from the axis range: 200 or more gives 100,
				// then 50, 20 and 10, down to 2 below 10. A 100 dB range over 200 px gives aScale
				// 2 and ticks every 100 px.
				if (aRange >= 200f)
				{
					aStep = 100f;
				}
				else if (aRange >= 100f)
				{
					aStep = 50f;
				}
				else if (aRange >= 40f)
				{
					aStep = 20f;
				}
				else if (aRange >= 10f)
				{
					aStep = 10f;
				}
				else
				{
					aStep = 2f;
				}
				// The first tick is offset by aStart modulo the step. With aStart 0 and step 50,
				// ticks fall at 0, 100 and 200 px and are labelled 0, 50 and 100. The loop allows
				// 1 px past the right edge so a tick on the edge survives rounding.
				float aOffset = aStart % aStep;
				float aTickX = _drawRect.X + columnX + aOffset * aScale;
				float aFirstX = aTickX;
				int aTickIndex = 0;
				float aAxisY = chartTop + chartHeight;
				RectangleF aLabelRect = new RectangleF(0f, 0f, (float)(30 * scale), (float)(15 * scale));
				while (aTickX <= _drawRect.X + columnX + columnWidth + 1f)
				{
					aLabelRect.X = aTickX - 15 * scale;
					aLabelRect.Y = aAxisY + 10 * scale;
					graph.DrawLine(pen, aTickX, aAxisY, aTickX, aAxisY + 10 * scale);
					aTickX += aStep * aScale;
					nearFormat.Alignment = StringAlignment.Center;
					// A tick whose next position lies past the right edge is labelled
					// right-aligned inside the column. The first tick is then re-labelled
					// left-aligned, and this check runs second, so a single-tick axis ends up
					// left-aligned.
					if (aTickX >= _drawRect.X + columnX + columnWidth + 1f)
					{
						aLabelRect.X = aTickX - aStep * aScale - 30 * scale;
						nearFormat.Alignment = StringAlignment.Far;
					}
					if (aTickX - (aFirstX + aStep * aScale) < 0.01)
					{
						aLabelRect.X = aTickX - aStep * aScale;
						nearFormat.Alignment = StringAlignment.Near;
					}
					graph.DrawString(string.Format("{0}", aStart - aOffset + aDirection * aTickIndex * aStep), textFont, brush, aLabelRect, nearFormat);
					aTickIndex++;
				}
				nearFormat.Alignment = StringAlignment.Near;
				aLabelRect.X = _drawRect.X + columnX + 3 * scale;
				aLabelRect.Y = aAxisY + 0f;
				Font unitFont = new Font(Resources.Fenrozo_Font_0, 10f);
				graph.DrawString("dB", textFont, brush, aLabelRect, centerFormat);
				// The amplitude curve uses the same upward walk as the velocity curve, with a
				// point on or below the bottom edge ending it. Its critical line is always drawn
				// for sections not flagged Empty, with the curve drawn 1 px wider; the pen then
				// returns to the hairline width.
				if (LayoutArgs.dataSummary.showAH)
				{
					pen.Width = (float)(LayoutArgs.dataSummary.ALineWidth * scale);
					float criticalOffset = aDirection * (_controller.PstData.PstFileData.SectData[sect].StandardJudge.AC - aStart) * aScale;
					float criticalX = _drawRect.X + columnX + criticalOffset;
					curvePoints.Clear();
					criticalPoints.Clear();
					if (_controller.UIParam.CurveSmooth != 1)
					{
						_controller.CurveSmooth(ref aDbData);
					}
					int index = pointCount;
					while (index > 0)
					{
						float curveX = _drawRect.X + columnX + aDirection * (aDbData[index - 1] - aStart) * aScale;
						if (curveX > _drawRect.X + columnX + columnWidth)
						{
							curveX = _drawRect.X + columnX + columnWidth;
						}
						else if (curveX < _drawRect.X + columnX)
						{
							curveX = _drawRect.X + columnX;
						}
						float curveY = (_controller.ListSectData[sect].Points[index - 1].DestDepth - startDepth) * depthScale + chartTop;
						if (curveY >= chartTop + chartHeight)
						{
							curvePoints.Add(new PointF(curveX, chartTop + chartHeight));
							criticalPoints.Add(new PointF(criticalX, chartTop + chartHeight));
							break;
						}
						if (curveY >= chartTop)
						{
							if (curvePoints.Count == 0 && index != pointCount)
							{
								curvePoints.Add(new PointF(curveX, chartTop));
								criticalPoints.Add(new PointF(criticalX, chartTop));
							}
							else
							{
								curvePoints.Add(new PointF(curveX, curveY));
								criticalPoints.Add(new PointF(criticalX, curveY));
							}
						}
						index--;
					}
					if (curvePoints.Count >= 2)
					{
						if (!_controller.PstData.PstFileData.SectData[sect].SectInfo.Empty)
						{
							graph.DrawCurve(pen, criticalPoints.ToArray());
						}
						pen.Width += 1f;
						if (!_controller.PstData.PstFileData.SectData[sect].SectInfo.Empty)
						{
							graph.DrawCurve(pen, curvePoints.ToArray());
						}
						pen.Width -= 1f;
					}
					pen.Width = 0.1f * scale;
				}
				if (LayoutArgs.dataSummary.showPSDH)
				{
					pen.DashStyle = DashStyle.DashDotDot;
					pen.Width = (float)(LayoutArgs.dataSummary.PSDLineWidth * scale);
					float psdStart = _controller.UIParam.PSDHCoordinateStart;
					float psdEnd = _controller.UIParam.PSDHCoordinateEnd;
					float psdRange = _controller.UIParam.PSDHCoordinatRange;
					float psdWidth = curveWidth;
					float psdScale = psdWidth / psdRange;
					// The PSD scale is capped at 1000 px per unit, so a very small range cannot
					// push every point against the edge. For example, a 200 px column with range
					// 0.1 would give 2000 and is cut to 1000.
					psdScale = Math.Min(1000f, psdScale);
					int psdDirection = 1;
					if (psdStart < psdEnd)
					{
						psdDirection = 1;
					}
					else
					{
						psdDirection = -1;
					}
					CPstStandardJudge psdJudge = _controller.ListSectData[sect].StandardJudge;
					float criticalOffset = psdDirection * (psdJudge.PSD - psdStart) * psdScale;
					float criticalX = _drawRect.X + columnX + criticalOffset;
					curvePoints.Clear();
					criticalPoints.Clear();
					if (_controller.UIParam.CurveSmooth != 1)
					{
						_controller.CurveSmooth(ref pSDData);
					}
					int index = pointCount;
					while (index > 0)
					{
						float curveX = _drawRect.X + columnX + psdDirection * (pSDData[index - 1] - psdStart) * psdScale;
						if (curveX > _drawRect.X + columnX + columnWidth)
						{
							curveX = _drawRect.X + columnX + columnWidth;
						}
						else if (curveX < _drawRect.X + columnX)
						{
							curveX = _drawRect.X + columnX;
						}
						float curveY = (_controller.ListSectData[sect].Points[index - 1].DestDepth - startDepth) * depthScale + chartTop;
						if (curveY >= chartTop + chartHeight)
						{
							curvePoints.Add(new PointF(curveX, chartTop + chartHeight));
							criticalPoints.Add(new PointF(criticalX, chartTop + chartHeight));
							break;
						}
						if (curveY >= chartTop)
						{
							if (curvePoints.Count == 0 && index != pointCount)
							{
								curvePoints.Add(new PointF(curveX, chartTop));
								criticalPoints.Add(new PointF(criticalX, chartTop));
							}
							else
							{
								curvePoints.Add(new PointF(curveX, curveY));
								criticalPoints.Add(new PointF(criticalX, curveY));
							}
						}
						index--;
					}
					// The PSD curve is drawn 1 px wider. The critical line is drawn afterwards at
					// the restored width, only when VisiblePSD is set, it has at least two points
					// and the section is not flagged Empty.
					if (curvePoints.Count >= 2)
					{
						pen.Width += 1f;
						if (!_controller.PstData.PstFileData.SectData[sect].SectInfo.Empty)
						{
							graph.DrawCurve(pen, curvePoints.ToArray());
						}
						pen.Width -= 1f;
					}
					if (psdJudge.VisiblePSD && criticalPoints.Count >= 2 && !_controller.PstData.PstFileData.SectData[sect].SectInfo.Empty)
					{
						graph.DrawCurve(pen, criticalPoints.ToArray());
					}
					pen.DashStyle = DashStyle.Solid;
					pen.Width = 0.1f * scale;
				}
				if (LayoutArgs.dataSummary.showFH)
				{
					pen.DashStyle = DashStyle.DashDot;
					pen.Width = (float)(LayoutArgs.dataSummary.FLineWidth * scale);
					float fStart = _controller.UIParam.FHCoordinateStart;
					float fEnd = _controller.UIParam.FHCoordinateEnd;
					float fWidth = curveWidth;
					float fRange = _controller.UIParam.FHCoordinatRange;
					float fScale = fWidth / fRange;
					fScale = Math.Min(1000f, fScale);
					int fDirection = 1;
					if (fStart < fEnd)
					{
						fDirection = 1;
					}
					else
					{
						fDirection = -1;
					}
					CPstStandardJudge fJudge = _controller.ListSectData[sect].StandardJudge;
					float criticalOffset = fDirection * (fJudge.HF - fStart) * fScale;
					float criticalX = _drawRect.X + columnX + criticalOffset;
					curvePoints.Clear();
					criticalPoints.Clear();
					if (_controller.UIParam.CurveSmooth != 1)
					{
						_controller.CurveSmooth(ref fData);
					}
					int index = pointCount;
					while (index > 0)
					{
						float curveX = _drawRect.X + columnX + fDirection * (fData[index - 1] - fStart) * fScale;
						if (curveX > _drawRect.X + columnX + columnWidth)
						{
							curveX = _drawRect.X + columnX + columnWidth;
						}
						else if (curveX < _drawRect.X + columnX)
						{
							curveX = _drawRect.X + columnX;
						}
						// Unlike the other curves, which use DestDepth, F values are placed by
						// each point's SourDepth, so this curve can end at a different depth.
						float curveY = (_controller.ListSectData[sect].Points[index - 1].SourDepth - startDepth) * depthScale + chartTop;
						if (curveY >= chartTop + chartHeight)
						{
							curvePoints.Add(new PointF(curveX, chartTop + chartHeight));
							criticalPoints.Add(new PointF(criticalX, chartTop + chartHeight));
							break;
						}
						if (curveY >= chartTop)
						{
							if (curvePoints.Count == 0 && index != pointCount)
							{
								curvePoints.Add(new PointF(curveX, chartTop));
								criticalPoints.Add(new PointF(criticalX, chartTop));
							}
							else
							{
								curvePoints.Add(new PointF(curveX, curveY));
								criticalPoints.Add(new PointF(criticalX, curveY));
							}
						}
						index--;
					}
					if (curvePoints.Count >= 2)
					{
						pen.Width += 1f;
						if (!_controller.PstData.PstFileData.SectData[sect].SectInfo.Empty)
						{
							graph.DrawCurve(pen, curvePoints.ToArray());
						}
						pen.Width -= 1f;
					}
					// The F critical line, at HF, is drawn only when VisibleHF is set, it has at
					// least two points and the section is not flagged Empty. The pen is then reset
					// to the solid hairline.
					if (fJudge.VisibleHF && criticalPoints.Count > 1 && !_controller.PstData.PstFileData.SectData[sect].SectInfo.Empty)
					{
						graph.DrawCurve(pen, criticalPoints.ToArray());
					}
					pen.DashStyle = DashStyle.Solid;
					pen.Width = 0.1f * scale;
				}
				// The next column starts one column width plus the gap to the right. The point
				// lists are cleared so the next section starts empty.
				columnX += gap + columnWidth;
				legendFont.Dispose();
				curvePoints.Clear();
				criticalPoints.Clear();
			}
			bodyFont.Dispose();
			textFont.Dispose();
			pen.Dispose();
			brush.Dispose();
			centerFormat.Dispose();
			nearFormat.Dispose();
		}
	}
}
