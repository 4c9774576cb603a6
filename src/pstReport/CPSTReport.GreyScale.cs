/*
 * Paints one page of the grey-scale waveform view onto a Graphics surface, laying sections side by
 * side in columns inside _drawRect. The page is picked by _curGreyViewIndex: it selects a group of
 * sections from _sectList and a depth slice within them. For each section, every depth row (one
 * Gap step apart) becomes a horizontal band of one-pixel vertical lines whose grey level comes
 * from the waveform sample at that column's time. The first column also gets a depth scale, and
 * every column gets a border and a time axis across its top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BSE.Windows.Forms;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using System.Drawing;

namespace TorleRo.pstReport
{
	/// <summary>
	/// PST报告类
	/// </summary>
	public partial class CPSTReport
	{
		private void drawGreyPic(ref Graphics graph, int zoom )
		{
			SReportLayout layout = LayoutArgs.Layout;
			float f_report_width = LayoutArgs.Layout.ReportWidth * zoom;
			float f_report_height = LayoutArgs.Layout.ReportHeight * zoom - layout.TitleHeight * zoom - LayoutArgs.Footer.Size * zoom;
			float left;
			float top;
			int wavePerPage = getWavePerPage(LayoutArgs);
			int muberOfWaveCurPage = wavePerPage;
			int sectCnt = _controller.ListSectData.Count;
			sectCnt = _sectList.Count;
			int divide = getSectDivide();
			int sectTotal = sectCnt * divide;
			int pageTotal = getWavePageCnt();
			int sectPerPage = getWavePerPage(LayoutArgs);
			// Example: 7 sections, 3 per page, divide 2 gives 7/3*2 = 4 pages, so the integer
			// division leaves out the remainder section.
			int totalPage = (sectCnt / sectPerPage * divide);
			// Only when OneSecWidthAdapt is set does a page past totalPage shrink to the remainder
			// count (7 % 3 = 1), which widens each column in the width calculation below.
			muberOfWaveCurPage = (this._curGreyViewIndex + 1 > totalPage && LayoutArgs.OneSecWidthAdapt) ? (sectCnt % sectPerPage) : sectPerPage;

			Font drawFont = new Font(Properties.Resources.Fenrozo_Font_0, layout.BodySize * zoom, FontStyle.Regular, GraphicsUnit.Pixel);
			Font panelFont = new Font(Properties.Resources.Fenrozo_Font_0, 10 * zoom, FontStyle.Regular, GraphicsUnit.Pixel);
			Font nameFont = new Font(Properties.Resources.Fenrozo_Font_0, 12 * zoom, FontStyle.Regular, GraphicsUnit.Pixel);
			Pen blackPen = new Pen(Color.Black, zoom);
			SolidBrush blackBrush = new SolidBrush(Color.Black);
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Center;
			StringFormat formatName = new StringFormat();
			formatName.LineAlignment = StringAlignment.Center;
			formatName.Alignment = StringAlignment.Near;

			left = LayoutArgs.MarginLeft * zoom;
			top = LayoutArgs.MarginTop * zoom + layout.TitleHeight * zoom;
			float f_depth_width = 15 * zoom;
			float f_depth_name_width = 0 * zoom;
			float f_peak_name_width = 5 * zoom;
			float f_secttor_name_width = 30f * zoom;
			float f_graph_x = 0f;
			// The graph starts 30*zoom below the drawing area so the section name and time labels
			// fit above it.
			float f_graph_y = _drawRect.Y + f_secttor_name_width;
			float f_graph_y_length = _drawRect.Height - f_secttor_name_width - f_graph_x;
			float f_wavelet_x = f_depth_width;
			// Splits the drawing width among the page's sections after the depth column and the
			// gaps between them, e.g. (800 - 15 - 2*5) / 3 = 258.3 px each.
			float f_wavelet_width = (_drawRect.Width - f_depth_width - f_depth_name_width - f_peak_name_width * (muberOfWaveCurPage - 1)) / muberOfWaveCurPage;
			float mPerPage = getMperPage(LayoutArgs, 0);
			// Number of depth rows on a page. Gap is divided by 1000 wherever it meets depths, so
			// 5 m with a Gap of 100 gives 5 / 0.1 = 50 rows.
			int pointCntWithGap = System.Convert.ToInt32( mPerPage / (_controller.Gap / 1000.0f) );
			int pageIdxOfCurOne = _curGreyViewIndex + 1 <= totalPage ? sectPerPage : (sectCnt % sectPerPage);
			// Pages step through depth slices first, then section groups. Index 5 with divide 2
			// and 3 per page starts at section 5/2*3 = 6, depth slice 5 % 2 = 1.
			int threeWaveTotal = _curGreyViewIndex / divide;
			threeWaveTotal *= sectPerPage;
			int threeWaveIdx = _curGreyViewIndex % divide;
			int pointIdxOfSect = pointCntWithGap * threeWaveIdx;
			// The slice's start depth is the slice number times the page depth, offset by the
			// minimum depth.
			float f_draw_start_depth = (_curGreyViewIndex % divide) * mPerPage + _minDepth;
			for (int i = pointIdxOfSect, j = threeWaveTotal; j < threeWaveTotal + pageIdxOfCurOne; j++)
			{
				int SectIdx = 0;
				// Linear search for the data entry whose section number matches; setting dataIdx
				// to Count ends the loop, and SectIdx stays 0 if nothing matches.
				for (int dataIdx = 0; dataIdx < _controller.ListSectData.Count; dataIdx++)
				{
					if (_controller.ListSectData[dataIdx].SectInfo.SectNo == _sectList[j])
					{
						SectIdx = dataIdx;
						dataIdx = _controller.ListSectData.Count;
					}
				}
				//sectName
				blackPen.Color = Color.Black;
				RectangleF rect = new RectangleF(_drawRect.X + f_depth_width, _drawRect.Y - 2 * zoom, f_wavelet_width, 20 * zoom);
				graph.DrawString(_controller.GetSectName(SectIdx), nameFont, blackBrush, rect, format);
				// With less than one depth unit per page, the span is reset from _minDepth to the
				// section's DestStartDepth. mPerPage is declared outside the loop, so this changed
				// value carries over to the following sections.
				if (mPerPage < 1f)
				{
					mPerPage = _controller.ListSectData[SectIdx].SectInfo.DestStartDepth - _minDepth;
					f_draw_start_depth = _minDepth;
					pointCntWithGap = _controller.ListSectData[SectIdx].Points.Count;
				}
				float depth1 = f_draw_start_depth + mPerPage;
				float base_delay = calDelay(SectIdx, false);
				float test_delay = calDelay(SectIdx, true);
				float mPerWave = mPerPage;
				float sampleInterval = _controller.SampleInterval;
				int points = pointCntWithGap;

				int sampleLength = _controller.PrjCfg.SampleInfo.SampleLength;
				if (_controller.UIParam.BDelayNormalized)
				{
					// Under delay normalization the time window is lengthened by the delay
					// difference expressed in samples.
					sampleLength += (int)((test_delay - base_delay) / sampleInterval);
				}

				// Pixels per depth unit; the extra half Gap keeps the last band inside the frame.
				float mPerHeight = f_graph_y_length / (mPerWave + _controller.Gap / 2000.0f);
				// Time per pixel column, e.g. 1000 samples at 0.5 µs over 250 px is 2 µs per
				// column.
				float timePerWidth = (sampleLength) * sampleInterval / (f_wavelet_width);
				float xPerMaxPointVal = f_graph_y_length / PSTConstant.MaxPointVal / points * 1.0f;

				float curHeight = f_graph_y;
				float curDepth = f_draw_start_depth;
				float gap = _controller.Gap;
				// Rows are compared against the shallower of the source and destination channel
				// plug depths.
				float plugDepth = _controller.PrjCfg.ChInfoList[_controller.ListSectData[SectIdx].SectInfo.SourNO].PlugDepth < _controller.PrjCfg.ChInfoList[_controller.ListSectData[SectIdx].SectInfo.DestNO].PlugDepth
					? _controller.PrjCfg.ChInfoList[_controller.ListSectData[SectIdx].SectInfo.SourNO].PlugDepth
					: _controller.PrjCfg.ChInfoList[_controller.ListSectData[SectIdx].SectInfo.DestNO].PlugDepth;
				// The 0.001 tolerance stops float drift in curDepth from adding one extra row at
				// the bottom.
				while (curDepth < f_draw_start_depth + mPerWave - 0.001)
				{
					// Rounding to two decimals lets the lookup match the stored point depth.
					float curDepth1 = System.Convert.ToSingle(curDepth.ToString("f2"));
					List<float> points1 = new List<float>();
					// -1 means no point at this depth. The band is then left blank, but height and
					// depth still advance.
					int pointIndex = _controller.GetDepthIdx(SectIdx, curDepth1);
					float pointDelay = _controller.ListSectInfo[SectIdx].Delay;

					float test_delay1 = pointDelay;
					if (pointIndex != -1)
					{
						points1 = _controller.ListSectData[SectIdx].Points[pointIndex].Data;
						pointDelay = _controller.ListSectData[SectIdx].Points[pointIndex].Delay;
                        
						test_delay1 = pointDelay;
						if (_controller.UIParam.BDelayNormalized)
						{
						    test_delay1 = base_delay;
						}

						Color fillColor = Color.Black;

						// Real sample values are drawn for rows above plug depth plus one Gap, or
						// for any file whose SoftName/FileType pair differs from the listed one.
						// Other rows go to the flat branch below.
						if ( curDepth < ( plugDepth + _controller.Gap ) / 1000f 
							|| !( _controller.FileInfo.SoftName == "VELDADEX-PST1S" && _controller.FileInfo.FileType == "VELDADEX-PST1S" ) )
						{
							for (int xIdx = 0; xIdx < f_wavelet_width; xIdx++)
							{
								float curY = xIdx;
								float curHeight1 = curHeight;
								// Column to sample index, e.g. column 10 at 2 µs per column with
								// 0.5 µs sampling gives 20 / 0.5 = 40.
								int sampleArrayIdx = System.Convert.ToInt32(timePerWidth * curY / sampleInterval);
								if (_controller.UIParam.BDelayNormalized)
								{
									// Subtracting the delay difference, in samples, shifts each
									// waveform so that all rows share the base delay as time zero.
									sampleArrayIdx -= System.Convert.ToInt32((_controller.ListSectData[SectIdx].Points[pointIndex].Delay - base_delay) / sampleInterval);
								}
								float pointValue = 0f;

								// Columns past either end of the sample array read as zero, which
								// draws mid grey.
								if (sampleArrayIdx >= 0 && (sampleArrayIdx) < _controller.ListSectData[SectIdx].Points[pointIndex].Data.Count)
								{
									pointValue = _controller.ListSectData[SectIdx].Points[pointIndex].Data[sampleArrayIdx];
								}
								else
								{
									pointValue = 0f;
								}
								int colorGray = 0;
								// Clamping to ±499 keeps the level within 0..9, so level*28 never
								// exceeds 252.
								if (System.Math.Abs(System.Convert.ToInt32(pointValue)) > 499)
								{
									if (pointValue >= 0.0)
										pointValue = 499f;
									else
										pointValue = -499f;
								}
								// Positive values map to levels 5..9 and negative values to 4..0.
								// For example, 250 becomes 250/100+5 = 7, giving grey 196, while
								// -250 becomes 4-2 = 2, giving grey 56.
								if (pointValue >= 0.0)
								{
									colorGray = System.Math.Abs(System.Convert.ToInt32(pointValue) / 100) + 5;
								}
								else
								{
									colorGray = 4 - System.Math.Abs(System.Convert.ToInt32(pointValue) / 100);
								}
								blackPen.Color = Color.FromArgb(colorGray * 28, colorGray * 28, colorGray * 28);
								// Sections flagged Empty draw no pixels, but their rows are still
								// stepped through.
								if (_controller.PstData.PstFileData.SectData[SectIdx].SectInfo.Empty == false)
									graph.DrawLine(blackPen, _drawRect.X + f_depth_width + curY,
										curHeight1,
										_drawRect.X + f_depth_width + curY, curHeight1 + gap / 1000f * mPerHeight);
							}
						}
						else
						{
							for (int xIdx = 0; xIdx < f_wavelet_width; xIdx++)
							{
								float curY = xIdx;
								float curHeight1 = curHeight;
								int sampleArrayIdx = System.Convert.ToInt32(timePerWidth * curY / sampleInterval);
								if (_controller.UIParam.BDelayNormalized)
								{
									sampleArrayIdx -= System.Convert.ToInt32((_controller.ListSectData[SectIdx].Points[pointIndex].Delay - base_delay) / sampleInterval);
								}
								float pointValue = 0f;

								if (sampleArrayIdx >= 0 && (sampleArrayIdx) < _controller.ListSectData[SectIdx].Points[pointIndex].Data.Count)
								{
									pointValue = _controller.ListSectData[SectIdx].Points[pointIndex].Data[sampleArrayIdx];
								}
								else
								{
									pointValue = 0f;
								}
								int colorGray = 0;
								if (System.Math.Abs(System.Convert.ToInt32(pointValue)) > 499)
								{
									if (pointValue >= 0.0)
										pointValue = 499f;
									else
										pointValue = -499f;
								}
								// In this branch the value is forced to zero, so every column gets
								// level 5, a flat grey of 140.
								pointValue = 0;
								if (pointValue >= 0.0)
								{
									colorGray = System.Math.Abs(System.Convert.ToInt32(pointValue) / 100) + 5;
								}
								else
								{
									colorGray = 4 - System.Math.Abs(System.Convert.ToInt32(pointValue) / 100);
								}
								blackPen.Color = Color.FromArgb(colorGray * 28, colorGray * 28, colorGray * 28);
								if (_controller.PstData.PstFileData.SectData[SectIdx].SectInfo.Empty == false)
									graph.DrawLine(blackPen, _drawRect.X + f_depth_width + curY,
										curHeight1,
										_drawRect.X + f_depth_width + curY, curHeight1 + gap / 1000f * mPerHeight);
							}
						}
					}
					curHeight += gap / 1000f * mPerHeight;
					curDepth += gap / 1000f;
				}
				blackPen.Color = Color.Black;
				// The depth scale is drawn only beside the page's first section.
				if (threeWaveTotal == j)
				{
					//绘制参考线
					float f_tick_width = 15f * zoom;
					float f_sec_tick_width = 8f * zoom;
					int TICKCNT = 5;
					int unitDepth = 1;
					// Major labels fall every 4, 2 or 1 depth units and minor ticks at a fifth or
					// tenth of that. A page of 10 units or more gets ticks every 0.8 units.
					if (mPerWave >= 10)
					{
						unitDepth = 4;
						TICKCNT = 5;
					}
					else if (mPerWave >= 5)
					{
						unitDepth = 2;
						TICKCNT = 5;
					}
					else
					{
						unitDepth = 1;
						TICKCNT = 10;
					}
					float curY = f_graph_y;
					int curValue = 0;
					// The scale works in thousandths of a depth unit so that multiples can be
					// tested with integer modulo.
					int startValue = (int)(f_draw_start_depth * 1000);
					// The loop steps one thousandth per iteration, so curY advances by the pixel
					// height of a thousandth.
					float val_per_height = mPerHeight / 1000;

					RectangleF unitRect = new RectangleF(0f, 0f, 20 * zoom, 15 * zoom);
					while (curY < f_graph_y + f_graph_y_length)
					{
						if ((curValue + startValue) % (1000 * unitDepth) == 0)
						{
							unitRect.X = _drawRect.X + f_depth_width - 20f * zoom;
							unitRect.Y = curY;
							graph.DrawString(string.Format("{0}", (curValue + startValue) / 1000), panelFont, blackBrush, unitRect, format);
							graph.DrawLine(blackPen, _drawRect.X + f_depth_width - f_tick_width, curY,
								_drawRect.X + f_depth_width, curY);
						}
						else if ((curValue + startValue) % (1000 * unitDepth / TICKCNT) == 0)
						{
							graph.DrawLine(blackPen, _drawRect.X + f_depth_width - f_sec_tick_width, curY,
								_drawRect.X + f_depth_width, curY);
						}
						curValue++;
						curY += val_per_height;
					}
					// The unit label is placed just above and right of the last major label drawn;
					// if none was drawn, unitRect still holds its initial position.
					unitRect.X = unitRect.X + 5 * zoom;
					unitRect.Y = unitRect.Y - 15 * zoom;
					graph.DrawString("m", panelFont, blackBrush, unitRect, format);
				}
				graph.DrawRectangle(blackPen, _drawRect.X + f_depth_width, f_graph_y, f_wavelet_width, f_graph_y_length);
				float f_tick_width_1 = 8f * zoom;
				float f_sec_tick_width_1 = 5f * zoom;
				int val_one_centerline = 5;
				int val_two_centerline = 10;
				float waveletTime = sampleLength * sampleInterval;

				// Time label spacing grows with the window length, e.g. a 600 µs window labels
				// every 100.
				if (waveletTime > 1000)
				{
					val_two_centerline = 200;
				}
				else if (waveletTime > 500)
				{
					val_two_centerline = 100;
				}
				else if (waveletTime > 200)
				{
					val_two_centerline = 50;
				}
				else
				{
					val_two_centerline = 10;
				}

				// Time labels start from the section delay, or from the shared base delay when
				// normalized.
				float single = _controller.ListSectInfo[SectIdx].Delay;
				if (_controller.UIParam.BDelayNormalized)
				{
					single = base_delay;
				}
				RectangleF timerRect = new RectangleF(0f, f_tick_width_1, 30f * zoom, 15 * zoom);
				// Pixels per time unit. Each step of the time loop moves one unit right.
				float timePerPoint = 1 / timePerWidth;
				// Minor tick spacing in pixels. Integer division gives 50/5 = 10 units between
				// minor ticks when labels are 50 apart.
				float XPerTime = val_two_centerline / val_one_centerline * timePerPoint;
				int time_val1 = 0;
				float backGayPR = 0f;
				int time_val2 = 0;
				float curX = 0;
				float curX1 = f_wavelet_x + _drawRect.X;
                curX = curX1;
                timerRect.Y = f_graph_y - 20 * zoom;
				while (curX <= f_wavelet_x + _drawRect.X + f_wavelet_width)
				{
					formatName.Alignment = StringAlignment.Center;
					// Labels fall where the absolute time (step plus delay) is a multiple of the
					// spacing, and always at the left edge.
					if ((time_val1 + (int)single) % val_two_centerline == 0 || time_val1 == 0)
					{
						backGayPR = curX;
						timerRect.X = curX - 15 * zoom;
						if (timerRect.X >= 0)
						{
							// Labels just after the left-edge label that would be closer than
							// 20*zoom pixels are suppressed to avoid overlap.
							if (time_val1 > 0 && time_val1 < val_two_centerline
								&& time_val1 * timePerPoint < 20 * zoom)
							{
							}
							else if (time_val1 == 0)
							{
								timerRect.X = curX - 5 * zoom;
								formatName.Alignment = StringAlignment.Near;
								if (LayoutArgs.option.printWaveListHor == true)
								{
									graph.DrawString(string.Format("{0}", (int)(time_val1 + single)), panelFont, blackBrush, timerRect, formatName);
								}
							}
							else if (curX + 15 * zoom <= _drawRect.X + f_wavelet_x + f_wavelet_width)
							{
								if (LayoutArgs.option.printWaveListHor == true)
								{
									graph.DrawString(string.Format("{0}", (int)(time_val1 + single)), panelFont, blackBrush, timerRect, formatName);
								}
							}
							else
							{
								// A label near the right edge is right-aligned against the frame
								// so it does not spill past it.
								timerRect.X = _drawRect.X + f_wavelet_x + f_wavelet_width - 30 * zoom;
								formatName.Alignment = StringAlignment.Far;
								if (LayoutArgs.option.printWaveListHor == true)
								{
									graph.DrawString(string.Format("{0}", (int)(time_val1 + single)), panelFont, blackBrush, timerRect, formatName);
								}
							}
						}
						//刻度
						int unitIdx = 1;
						// Minor ticks are drawn backwards from the new label, one per XPerTime,
						// covering the steps counted in time_val2 since the previous label.
						while (unitIdx <= time_val2 / (val_two_centerline / val_one_centerline))
						{
							if (curX - unitIdx * XPerTime > 0)
							{
								if (LayoutArgs.option.printWaveListHor == true)
								{
									graph.DrawLine(blackPen, curX - unitIdx * XPerTime, f_graph_y,
										curX - unitIdx * XPerTime,
										f_graph_y - f_sec_tick_width_1);
								}
							}
							unitIdx++;
						}
						time_val2 = 0;
					}
					time_val2++;
					time_val1++;
					curX += timePerPoint;
				}

				timerRect.X = timerRect.X - 15 * zoom;
				timerRect.Y -= 10 * zoom;
				graph.DrawString("μs", panelFont, blackBrush, timerRect, formatName);
				curX = backGayPR;
				while (curX <= f_wavelet_x + _drawRect.X + f_wavelet_width)
				{
					curX += XPerTime;
				}
				// The next section's column starts after this column plus the gap between columns.
				f_depth_width += f_peak_name_width + f_wavelet_width;
			}
			// Fonts, pen, brush and formats are created per call and released here.
			drawFont.Dispose();
			panelFont.Dispose();
			nameFont.Dispose();
			blackPen.Dispose();
			blackBrush.Dispose();
			format.Dispose();
			formatName.Dispose();
		}
    }
}
