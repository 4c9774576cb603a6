/*
 * Lays out and draws one page of the wave-list report and sets up the printing objects that carry
 * it. The constructors fill LayoutArgs, and two of the three also create the PrintDocument and its
 * dialogs and hook printDocument_PrintPage, with getDpi supplying the screen resolution for
 * millimetre-to-pixel conversion. drawWaveList reads _curWaveListIndex to pick which sections and
 * which depth window go on the current page. For each section it draws a frame, the section name,
 * a depth ruler on the first box, one waveform per depth step, optional judge lines and a time
 * ruler, using calDelay for delay normalization. createPicture and closePicture work as a pair:
 * the first makes the page image and the second writes it to a path such as one from
 * createEmfPath.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TorleRo;
using System.Drawing.Printing;
using System.Collections.Generic;
using TorleRo.Properties;

namespace TorleRo.pstReport 
{
	public partial class CPSTReport
	{
		//各类报表参数
		public float _mmPerInch = 25.4f;
		/// <summary>
		/// Unit conversion factors: with 25.4 mm and 72 points to the inch, one point is 25.4 / 72
		/// ≈ 0.352778 mm and one millimetre is 72 / 25.4 ≈ 2.83465 points.
		/// </summary>
		public float _pointsPerInch = 72f;
		public float _mmPerPoint = 0.352778f;
		public float _pointsPerMm = 2.83465f;
		public float _pixelsPerInch = 96f;
		/// <summary>
		/// At 96 pixels per inch, one pixel is 25.4 / 96 ≈ 0.2645 mm and 72 / 96 = 0.75 points.
		/// </summary>
		public float _mmPerPixel = 0.2645f;
		public float _pixelsPerPoint = 1f;
		public float _pointsPerPixel = 0.75f;
		public float _factorBlod = 1.5f;

		#region 绘图控制参数

		/// <summary>
		/// 是否预览
		/// </summary>
		private bool _printPreview = false;
		/// <summary>
		/// 当前打印页序号
		/// </summary>
		private int _curPageIndex = 0;

		#endregion

		/// <summary>
		/// 默认构造报表
		/// </summary>
		/// <param name="args">报表构造参数</param>
		/// <param name="ctrl">控制对象</param>
		public CPSTReport(CReportLayoutArgs args, object ctrl)
		{
			//设置布局
			this.LayoutArgs = args;
			//设置控制对象
			this._controller = (CPSTController)ctrl;
			//设置序列
			_dataSeq = new List<int>();
			// drawWaveList matches _sectList entries against each section's SectNo, and its count,
			// not the controller's section count, decides how many sections are spread over the
			// pages.
			_sectList = new List<int>();

			//获得DPI
			getDpi();

			//设置打印
			_printDoc = new PrintDocument();
			_printPrevDlg = new printPreviewDlg();
			_printDlg = new PrintDialog();
			_pageSetDlg = new PageSetupDialog();
			_pageSetting = new PageSettings();
			// The paper size is given in hundredths of an inch by PaperSize, although the width
			// and height come from LayoutArgs.
			// The kind is set before the size joins the page settings: Mono reads a page setting's
			// paper size back only with a printer installed.
			_printDoc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", LayoutArgs.PaperWidth, LayoutArgs.PaperHeight) { RawKind = (int)PaperKind.A4 };

			// Every page, whether previewed or printed, is produced by printDocument_PrintPage.
			// The preview dialog renders the same document, and double-click and mouse-wheel
			// events on its preview control go to the zoom handlers.
			_printDoc.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
			_printPrevDlg.Document = _printDoc;

			_printPrevDlg.PrintPreviewControl.DoubleClick += new EventHandler(printPrewDialog_Zoom);

			_printPrevDlg.PrintPreviewControl.MouseWheel += new MouseEventHandler(this.printPreviewControl_MouseWheel);

		}

		/// <summary>
		/// 仅设置控制对象构造报表
		/// </summary>
		/// <param name="ctrl">控制对象</param>
		public CPSTReport(object ctrl)
		{
			// Only the controller is assigned here. The cast throws InvalidCastException when ctrl
			// is not a CPSTController, and a null ctrl leaves _controller null, which calDelay
			// treats as having no data.
			this._controller = (CPSTController)ctrl;
		}

		/// <summary>
		/// 添加标题
		/// </summary>
		/// <param name="text">标题</param>
		/// <param name="size">字号</param>
		public void AppendReportTitle(string text, int size)
		{
			// Replaces any previous title as a whole; drawWaveList spaces its content by
			// layout.TitleHeight, not by this Size.
			LayoutArgs.Title = new SReportTitle() { Text = text, Size = size };
		}
		/// <summary>
		/// 页眉
		/// </summary>
		/// <param name="text">文本</param>
		/// <param name="align">排列</param>
		/// <param name="size">字号</param>
		/// <param name="show">打印</param>
		public void AppendReportHeader(string text, ETextAlign align, int size, bool show)
		{
			// Replaces the header settings as a whole.
			LayoutArgs.Header = new SReportHeaderBottom(text, align, size, show);
		}

		//绘制带状图   type 0:涡流 1：超声
		private void drawWaveList(ref Graphics graph,float zoom,int type = 1)
		{
			//曲线绘制倍率 (放大倍数/1)
			float factor = zoom;
			//参数
			SReportLayout layout = LayoutArgs.Layout;
			float width = LayoutArgs.Layout.ReportWidth * factor;
			float height = LayoutArgs.Layout.ReportHeight * factor - layout.TitleHeight * factor - LayoutArgs.Footer.Size * factor;
			float x;
			float y;

			// The fonts use GraphicsUnit.Pixel and are multiplied by zoom, so text scales together
			// with lines and boxes between preview zoom levels and print.
			Font bodyFont = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, layout.BodySize * factor, FontStyle.Regular, GraphicsUnit.Pixel);
			Font ruleFont = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, 10 * factor, FontStyle.Regular, GraphicsUnit.Pixel);
			Font sect_font = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, 12 * factor, FontStyle.Regular, GraphicsUnit.Pixel);
			Pen pen = new Pen(Color.Black, 0.1f * factor);
			SolidBrush brush = new SolidBrush(Color.Black);
			StringFormat sText = new StringFormat();
			sText.LineAlignment = StringAlignment.Center;
			sText.Alignment = StringAlignment.Center;
			StringFormat sText1 = new StringFormat();
			sText1.LineAlignment = StringAlignment.Center;
			sText1.Alignment = StringAlignment.Near;

			//开始绘图
			x = LayoutArgs.MarginLeft * factor;
			// Start point below the top margin and the title band; the section boxes themselves
			// are placed from _drawRect.
			y = LayoutArgs.MarginTop * factor + layout.TitleHeight * factor;
			//基础参数
			float rule_height = 15 * factor;							//标尺宽度
			float right_width = 0 * factor;								//右侧边距
			float wave_h = 5 * factor;										//波列高度
			float title_height = 25 * factor;							//标题高度
			// The horizontal option turns on the time-ruler labels, which sit about 20 px above
			// the boxes, so the title band grows from 25 to 40 to leave room for them.
			if (LayoutArgs.option.printWaveListHor)
			{
				title_height = 40 * factor;
			}
			float coe_wave = 0 * factor;								//波列系数
			// Every section box spans from wave_y down wave_h1 pixels; traces are clamped to this
			// band and both rulers are measured against it.
			float wave_y = _drawRect.Y + title_height;					//波列起点Y值
			float wave_h1 = _drawRect.Height - title_height - coe_wave;	//可用波列图高度
			//每次打印缓存优化
			int _everPageSectCnt = getWavePerPage(LayoutArgs);	//每页打印的波列数
			int curpage_wave_cnt = _everPageSectCnt;			//当前打印波列数

			//每段深度
			float everMperSect = getMperPage(LayoutArgs,0);
			//总点数
			int totalWavePoints = getWavePageCnt();
			//一米样点数
			int everMPoints = System.Convert.ToInt32(everMperSect / (_controller.Gap / 1000.0f));
			//通道数
			int chnl_cnt = _controller.ListSectData.Count;		//2015-06-12 修改
			// The section count is taken from _sectList, so only the sections listed there are
			// paged.
			chnl_cnt = _sectList.Count;							//拆分数
			int everSectDivide = getSectDivide();			//一段打印一个拆分段

			int maxpage_wave_cnt = chnl_cnt * everSectDivide;			//最大024D段数

			//每页波列缓存加速绘制
			int page_index = getWavePageCnt();
			int wave_per_page = getWavePerPage(LayoutArgs);	//每页波列数
			// Each group of wave_per_page sections takes everSectDivide consecutive page indices,
			// one for each depth window. With 7 sections, 3 per page and 2 windows,
			// total_wave_hor_cnt is (7 / 3) * 2 = 4, so indices 0 to 3 draw 3 sections and later
			// indices draw the 7 % 3 = 1 left over.
			int total_wave_hor_cnt = (chnl_cnt / wave_per_page) * everSectDivide;	//通道列表页码数
			int curPageSecNum = ((_curWaveListIndex + 1) <= total_wave_hor_cnt) ? wave_per_page : (chnl_cnt % wave_per_page);

			//最后一页波列
			if (( (_curWaveListIndex + 1) > total_wave_hor_cnt) && (LayoutArgs.OneSecWidthAdapt == true))
			{
				curpage_wave_cnt = chnl_cnt % wave_per_page;
			}

			//获得通道序号
			int curPageStartNo = _curWaveListIndex / everSectDivide;	//当前打印位置
			curPageStartNo *= wave_per_page;							//有几页

			//每组内部参数
			int secGroupNo = _curWaveListIndex % everSectDivide;		//第几段
			// Each window index starts everMperSect metres further down from _minDepth.
			float minDepth = (_curWaveListIndex % everSectDivide) * everMperSect + _minDepth;	//当前组的最小深度

			float offsetX = rule_height;								//当前波列起点X轴
			
			//宽度自适应
			float sect_width1 = (_drawRect.Width - rule_height - right_width - wave_h * (curpage_wave_cnt - 1)) / curpage_wave_cnt;
			//绘制波列
			for (int i = curPageStartNo; i < (curPageStartNo + curPageSecNum); i++)
			{
				//为保证
				int j = 0;				//查找索引
				// Finds the controller section whose SectNo equals the listed number. Setting n to
				// Count ends the loop at the first match, and with no match j stays 0.
				for (int n = 0; n < _controller.ListSectData.Count;n++)
				{
					if (_controller.ListSectData[n].SectInfo.SectNo == _sectList[i])
					{
						j = n;
						n = _controller.ListSectData.Count;
					}
				}
				// Both branches draw the same parts and differ in vertical placement. This one
				// starts the traces three gaps below the box top and offsets the ruler ticks to
				// match; the other starts at the top.
				if (LayoutArgs.option.showZeroWave)
				{
					// The section name is centred in a 20 px band, moved up to 4 px from the top
					// when time labels need the space below it.
					RectangleF rect_sect = new RectangleF(_drawRect.X + offsetX, _drawRect.Y + 8*factor,
														  sect_width1, 20 * factor);
					if (LayoutArgs.option.printWaveListHor)
					{
						rect_sect.Y = _drawRect.Y + 4 * factor;
					}

					graph.DrawRectangle(pen, _drawRect.X + offsetX, wave_y, sect_width1, wave_h1);
					graph.DrawString(_controller.GetSectName(j), sect_font, brush, rect_sect, sText);
					

					//所有段的最大延迟时间,当前段的延迟时间(getDelay函数中缺少延迟时间)
					//每段深度不一样
					int k = j;
					// A window under one metre is replaced by the whole section, from _minDepth to
					// its DestStartDepth plus one gap, with its full point count. everMperSect and
					// minDepth keep these values for the sections drawn after this one.
					if (1.0f > everMperSect)
					{
						everMperSect = _controller.ListSectData[k].SectInfo.DestStartDepth - _minDepth + _controller.Gap/1000.0f;
						minDepth = _minDepth;
						everMPoints = _controller.ListSectData[k].Points.Count;
					}

					//所有段最大延迟时间
					float sectMinDelay = calDelay(j, false);
					float sectMaxDelay = calDelay(j, true);
					//波形延迟时间修正
					float everHeight = everMperSect;				//波列图高度
					float everSamp = _controller.SampleInterval;		//采样周期
					int numPoints = everMPoints;					//样点数
					int everPoints = _controller.PrjCfg.SampleInfo.SampleLength;
					// With delay normalization the time axis grows by the delay spread, so each
					// trace can be shifted right by its own delay. For example, delays of 20 to 60
					// µs at 0.4 µs sampling add 100 samples.
					if (_controller.UIParam.BDelayNormalized)
					{
						everPoints += (int)((sectMaxDelay - sectMinDelay) / everSamp);
					}

					// factorH is pixels per metre of depth. The extra 3.5 gaps leave room for the
					// three-gap offset at the top and half a gap at the bottom: with wave_h1 700,
					// a 10 m window and Gap 100, it is 700 / 10.35 ≈ 67.6 px/m.
					float factorH = wave_h1 / (everHeight + 7 * _controller.Gap / 2000.0f);//长度伸缩系数
					// factorW is time per pixel: 1024 samples at 0.4 µs across 225 px give 409.6 /
					// 225 ≈ 1.82 µs/px.
					float factorW = everPoints * everSamp / sect_width1;					//宽度伸缩系数
					// A full-scale sample moves 30 px from its baseline before the amplitude
					// factor and the halving below.
					float ampHei = 30.0f / PSTConstant.MaxPointVal;
					//绘制产检标尺
					if (curPageStartNo == i)
					{
						float rule_dash_hei = 15 * factor;
						float rule_small_hei = 8 * factor;
						int rule_num = 5;
						int rule_factor = 1;
						// Label spacing grows with window height. A window of 10 m or more is
						// labelled every 4 m with minor ticks every 0.8 m, one of 5 m or more
						// every 2 m with ticks every 0.4 m, and a smaller one every metre with
						// ticks every 0.1 m.
						if (everHeight >= 10)
						{
							rule_factor = 4;
							rule_num = 5;
						}
						else if (everHeight >= 5)
						{
							rule_factor = 2;
							rule_num = 5;
						}
						else
						{
							rule_factor = 1;
							rule_num = 10;
						}
						float rule_y = wave_y;
						int cnt = 0;																	//测量循环
						int curMinDepth = (int)(minDepth * 1000);										//标尺一次绘制起点
						// Each loop pass is one millimetre of depth, so rule_step is factorH /
						// 1000 pixels and cnt + curMinDepth is the depth in millimetres.
						float rule_step = factorH / 1000.0f;
						//绘制标尺
						RectangleF rRect = new RectangleF(0, 0, 20*factor, 15*factor);
						while (rule_y < wave_y + wave_h1)
						{
							// Ticks fall where the depth in millimetres leaves a remainder of
							// three gaps, to match the three-gap shift of the traces. With Gap 100
							// and minDepth 0, label 0 lands 300 mm down, level with the first
							// trace's baseline.
							if ((cnt + curMinDepth) % (1000 * rule_factor) == _controller.Gap * 3f)
							{
								rRect.X = _drawRect.X + rule_height - 20 * factor;
								rRect.Y = rule_y;
								graph.DrawString(string.Format("{0}", ((cnt + curMinDepth) / 1000)), ruleFont, brush, rRect, sText);
								graph.DrawLine(pen, _drawRect.X + rule_height - rule_dash_hei, rule_y, _drawRect.X + rule_height, rule_y);
							}
							else if ((cnt + curMinDepth) % (1000 * rule_factor / rule_num) == _controller.Gap * 3f)
							{
								graph.DrawLine(pen, _drawRect.X + rule_height - rule_small_hei, rule_y, _drawRect.X + rule_height, rule_y);
							}
							cnt++;
							rule_y += rule_step;
						}
						// The unit sign is placed 5 px right of and 15 px above the last label
						// rectangle.
						rRect.X = rRect.X + 5 * factor;
						rRect.Y = rRect.Y - 15 * factor;
						graph.DrawString("m", ruleFont, brush, rRect, sText);
					}

					// For each drawn trace, these collect the x of its first-arrival and
					// first-amplitude times and its final y. The judge lines drawn after the depth
					// loop are built from them.
					List<float> wave_firla_list = new List<float>();
					List<float> wave_ampli_list = new List<float>();
					List<float> wave_y_list = new List<float>();

					//一轨波
					float sectY = wave_y;
					float gap = _controller.Gap;
					float factorGap = gap / 1000;
					float factorGap1 = factorGap * factorH;
					float curMiniDepth = minDepth;
					// Baselines start three gaps below the box top and move down factorGap1 px per
					// step, e.g. 0.1 m * 67.6 ≈ 6.8 px.
					sectY += factorGap1 * 3;
					//绘制波列曲线
					float curPlugDepth = _controller.PrjCfg.ChInfoList[_controller.ListSectData[k].SectInfo.SourNO].PlugDepth < _controller.PrjCfg.ChInfoList[_controller.ListSectData[k].SectInfo.DestNO].PlugDepth ? _controller.PrjCfg.ChInfoList[_controller.ListSectData[k].SectInfo.SourNO].PlugDepth : _controller.PrjCfg.ChInfoList[_controller.ListSectData[k].SectInfo.DestNO].PlugDepth;

					// One trace is drawn per gap of depth; the 0.001 m tolerance keeps float error
					// from adding a trace past the end of the window.
					while (curMiniDepth < (minDepth + everHeight - 0.001))
					{
						float facNorAmp = 1f;

						// A negative index means there is no point at this depth. The baseline
						// still advances, so trace spacing stays tied to depth.
						int bias = _controller.GetDepthIdx(k, curMiniDepth);
						if (bias >= 0)
						{
							CPstSectData sectData = _controller.ListSectData[k];
							CPstPointData points = sectData.Points[bias];

							float gain = points.Gain;
							float delay = points.Delay;
							float delayN = delay;

							//波形延迟时间修正
							if (_controller.UIParam.BDelayNormalized)
							{
								// Under delay normalization, arrival times are measured from the
								// section's smallest delay instead of each trace's own delay.
								delayN = sectMinDelay;
							}

							//波形幅度
							if (_controller.UIParam.BGapNormalized)
							{
								// Gain normalization scales each trace by the target value over
								// its own gain, e.g. 40 / 80 halves it.
								facNorAmp = _controller.UIParam.BGapNormalizedVal / gain;
							}
							float factorWave = everSamp / factorW;
							// The scale is negated because screen y grows downward, so positive
							// samples rise above the baseline.
							float ampHei1 = facNorAmp * ampHei * -1f;
							int ampFactorTemp = _controller.PstData.PstFileData.SectData[k].StandardJudge.ListWaveAmpFactor;
							// For type 0 the scale is multiplied by the section's amplitude factor
							// plus 4.2. Otherwise a positive factor multiplies, a negative factor
							// divides by its magnitude and zero leaves the scale unchanged, e.g.
							// -2 halves it.
							if (type == 0)
							{
								ampHei1 *= ampFactorTemp + 4.2f;
							}
							else
							{
								if (ampFactorTemp > 0)
								{
									ampHei1 *= ampFactorTemp;
								}
								else if (ampFactorTemp < 0)
								{
									ampHei1 /= Math.Abs(ampFactorTemp);
								}
							}
							ampHei1 /= 2.0f;
							//延迟修正
							float factorWave1 = everSamp / factorW;
							if (_controller.UIParam.BDelayNormalized)
							{
								// Under delay normalization, each trace starts at its delay beyond
								// the smallest one plus one sample, so all traces share one time
								// axis.
								factorWave1 = (delay - sectMinDelay + everSamp) / factorW;
							}
							factorWave1 += _drawRect.X + offsetX;

							// Only the first sample decides whether the trace is drawn. A trace
							// whose start lies more than one gap outside the band is skipped, and
							// the samples of drawn traces are clamped to the band.
							float waveY = points.Data[0] * ampHei1 + sectY;

							//超出范围不绘制
							if (!(waveY < wave_y - factorGap1 || waveY > wave_y + wave_h1 + factorGap1))
							{
								//封堵深度以下直接输出直线
								if (!(curMiniDepth < (curPlugDepth + 0.001) / 1000.0f) && _controller.FileInfo.SoftName == "VELDADEX-PST1S" && _controller.FileInfo.FileType == "VELDADEX-PST1S")
								{
									graph.DrawLine(pen, _drawRect.X + offsetX, sectY,
													   _drawRect.X + offsetX + sect_width1, sectY);
								}
								else
								{
									//从起点开始
									if (factorWave1 > _drawRect.X + offsetX)
									{
										graph.DrawLine(pen, _drawRect.X + offsetX, sectY,
															factorWave1, sectY);
									}
									List<PointF> pf = new List<PointF>();
									PointF point = new PointF(factorWave1, waveY);
									//绘制
									pf.Add(point);
									// Only even-indexed samples are added, so the curve holds
									// about half the samples plus the start point; DrawCurve needs
									// at least two points, hence the count check.
									for (int sampleIdx = 0; sampleIdx < points.Data.Count; sampleIdx++)
									{
										factorWave1 += factorWave;
										waveY = points.Data[sampleIdx] * ampHei1 + sectY;
										waveY = Math.Max(wave_y, waveY);
										waveY = Math.Min(wave_y + wave_h1, waveY);

										point.X = factorWave1;
										point.Y = waveY;

										if ((sampleIdx % 2) == 0)
										{
											pf.Add(point);
										}

									}
									if (pf.Count >= 2)
									{
										// Sections flagged Empty still get the lead-in and tail
										// lines but no curve.
										if (_controller.PstData.PstFileData.SectData[k].SectInfo.Empty == false)
										{
											graph.DrawCurve(pen, pf.ToArray());
										}
									}
						 
									// The tail continues at the last clamped y out to the box's
									// right edge.
									if (factorWave1 < _drawRect.X + offsetX + sect_width1)
									{
										graph.DrawLine(pen, factorWave1, waveY, _drawRect.X + offsetX + sect_width1, waveY);
									}

									pf.Clear();
									// Arrival times are mapped to x from the same origin as the
									// trace and use delayN, so the markers line up with the
									// shifted waveform.
									wave_firla_list.Add(_drawRect.X + offsetX + (points.FirstTime - delayN) / factorW);
									wave_ampli_list.Add(_drawRect.X + offsetX + (points.FirstAmpTime - delayN) / factorW);
									wave_y_list.Add(waveY);
								}
							}
						}
					
						//下一个缓存点
						sectY += factorGap1;
						curMiniDepth += factorGap;
						// Rounding to five decimals keeps repeated float addition from drifting
						// away from the depths that GetDepthIdx looks up.
						curMiniDepth = (float)Math.Round(curMiniDepth, 5);
					}

					//波列
					List<PointF> amp1_list = new List<PointF>();
					List<PointF> amp2_list = new List<PointF>();
					PointF pointf1 = new PointF(0, 0);
					PointF pointf2 = new PointF(0, 0);
					// Both judge curves take their y from their trace, namely that trace's last
					// clamped sample.
					for (int traceIdx = 0; traceIdx < wave_ampli_list.Count; traceIdx++)
					{
						pointf1.X = wave_firla_list[traceIdx];
						pointf1.Y = wave_y_list[traceIdx];
						amp1_list.Add(pointf1);

						pointf2.X = wave_ampli_list[traceIdx];
						pointf2.Y = wave_y_list[traceIdx];
						amp2_list.Add(pointf2);
					}
					// DrawCurve needs at least two points, so a section with fewer drawn traces
					// gets no judge lines.
					if (LayoutArgs.JudgeLine && amp1_list.Count >= 2)
					{
						if (_controller.PstData.PstFileData.SectData[k].SectInfo.Empty == false)
						{
							graph.DrawCurve(pen, amp1_list.ToArray());
							graph.DrawCurve(pen, amp2_list.ToArray());
						}
					}

					//绘制波列尺
					float rule_x_hei = 8 * factor;
					float rule_scrib_hei = 5 * factor;
					int rule_cnt = 5;
					int rule_factor1 = 10;
					float sectAllTime = everPoints * everSamp;
					if (sectAllTime > 1000)
					{
						rule_factor1 = 200;
					}
					else if (sectAllTime > 500)
					{
						rule_factor1 = 100;
					}
					else if (sectAllTime > 200)
					{
						rule_factor1 = 50;
					}
					else
					{
						rule_factor1 = 10;
					}

					// Labels count from the section's configured delay, or from the smallest point
					// delay under normalization, so the first label gives the time at the box's
					// left edge.
					float uiDelay = _controller.ListSectInfo[j].Delay;
					if (_controller.UIParam.BDelayNormalized)
					{
						uiDelay = sectMinDelay;
					}
					RectangleF rect_scrib = new RectangleF(0, rule_x_hei, 30 * factor, 15 * factor);
					// Each pass moves one time unit, 1 / factorW px. step1 is one minor tick, e.g.
					// 10 units when the major step is 50.
					float step = 1.0f / factorW;
					float step1 = (rule_factor1 / rule_cnt) * step;
					int cnt1 = 0;
					int cnt2 = 0;
					float firstX = 0;
					int curUiDelay = 0;
					float startX = _drawRect.X + offsetX;
					float virX = startX;
					rect_scrib.Y = wave_y - 20 * factor;
					while (startX <= (_drawRect.X + offsetX + sect_width1))
					{
						// The alignment is reset on each pass because the edge cases below switch
						// it to Near or Far.
						sText1.Alignment = StringAlignment.Center;
						// A label falls where the absolute time is a multiple of the major step,
						// and one is always placed at the left edge.
						if ((((curUiDelay + (int)uiDelay) % rule_factor1) == 0) || (curUiDelay == 0))
						{
							firstX = startX;
							rect_scrib.X = startX - 15 * factor;
							if (rect_scrib.X >= 0)
							{
								// A label closer than 20 px to the left-edge label and before the
								// first full major step is left out, so the two do not overlap.
								if ((curUiDelay > 0) && ((curUiDelay < rule_factor1) && ((curUiDelay * step) < (20 * factor))))
								{

								}
								else if (curUiDelay == 0)
								{
									rect_scrib.X = startX - 5 * factor;
									sText1.Alignment = StringAlignment.Near;
									if (LayoutArgs.option.printWaveListHor)
									{
										graph.DrawString(string.Format("{0}", ((int)(curUiDelay + uiDelay))), ruleFont, brush, rect_scrib, sText1);
									}
								}
								else if ((startX + 15 * factor) <= (_drawRect.X + offsetX + sect_width1))
								{
									if (LayoutArgs.option.printWaveListHor)
									{
										graph.DrawString(string.Format("{0}", ((int)(curUiDelay + uiDelay))), ruleFont, brush, rect_scrib, sText1);
									}
								}
								else
								{
									rect_scrib.X = (_drawRect.X + offsetX + sect_width1) - 30 * factor;
									sText1.Alignment = StringAlignment.Far;
									if (LayoutArgs.option.printWaveListHor)
									{
										graph.DrawString(string.Format("{0}", ((int)(curUiDelay + uiDelay))), ruleFont, brush, rect_scrib, sText1);
									}
								}
							}

							// At each label, minor ticks are drawn back over the stretch since the
							// previous label: cnt1 / (rule_factor1 / 5) of them. For example, 50
							// passes with a 10-unit tick give 5 ticks, the last on the previous
							// label; labels and ticks appear only with the horizontal option.
							cnt2 = 1;
							while (cnt2 <= (cnt1 / (rule_factor1 / rule_cnt)))
							{
								if ((startX - cnt2 * step1) > 0)
								{
									if (LayoutArgs.option.printWaveListHor)
									{
										graph.DrawLine(pen, startX - cnt2 * step1, wave_y, startX - cnt2 * step1, wave_y - rule_scrib_hei);
									}
								}
								cnt2 += 1;
							}
							cnt1 = 0;
						}
						cnt1 += 1;
						curUiDelay += 1;
						startX += step;
					}


					// The unit sign goes 15 px left of and 10 px above the last label rectangle,
					// with the alignment the last pass left in sText1.
					rect_scrib.X = rect_scrib.X - 15 * factor;
					rect_scrib.Y = rect_scrib.Y - 10 * factor;
					graph.DrawString("μs", ruleFont, brush, rect_scrib, sText1);

					// The next box starts after this box's width plus a wave_h gap.
					offsetX += wave_h + sect_width1;
				} //显示零波
				else
				{
					// This branch repeats the steps above with three differences: traces start at
					// the box top, factorH adds only half a gap below the window, and ruler ticks
					// fall on exact multiples.
					RectangleF rect_sect = new RectangleF(_drawRect.X + offsetX, _drawRect.Y + 8 * factor,
														  sect_width1, 20 * factor);
					if (LayoutArgs.option.printWaveListHor)
					{
						rect_sect.Y = _drawRect.Y + 4 * factor;
					}

					graph.DrawRectangle(pen, _drawRect.X + offsetX, wave_y, sect_width1, wave_h1);
					graph.DrawString(_controller.GetSectName(j), sect_font, brush, rect_sect, sText);


					//所有段的最大延迟时间,当前段的延迟时间(getDelay函数中缺少延迟时间)
					//每段深度不一样
					int k = j;
					if (1.0f > everMperSect)
					{
						everMperSect = _controller.ListSectData[k].SectInfo.DestStartDepth - _minDepth + _controller.Gap / 1000.0f;
						minDepth = _minDepth;
						everMPoints = _controller.ListSectData[k].Points.Count;
					}

					//所有段最大延迟时间
					float sectMinDelay = calDelay(j, false);
					float sectMaxDelay = calDelay(j, true);
					//波形延迟时间修正
					float everHeight = everMperSect;				//波列图高度
					float everSamp = _controller.SampleInterval;		//采样周期
					int numPoints = everMPoints;					//样点数
					int everPoints = _controller.PrjCfg.SampleInfo.SampleLength;
					if (_controller.UIParam.BDelayNormalized)
					{
						everPoints += (int)((sectMaxDelay - sectMinDelay) / everSamp);
					}

					// Only half a gap is added, since there is no top offset: 700 / 10.05 ≈ 69.7
					// px/m for a 10 m window at Gap 100.
					float factorH = wave_h1 / (everHeight + _controller.Gap / 2000.0f);//长度伸缩系数
					float factorW = everPoints * everSamp / sect_width1;					//宽度伸缩系数
					float ampHei = 30.0f / PSTConstant.MaxPointVal;
					//绘制产检标尺
					if (curPageStartNo == i)
					{
						float rule_dash_hei = 15 * factor;
						float rule_small_hei = 8 * factor;
						int rule_num = 5;
						int rule_factor = 1;
						if (everHeight >= 10)
						{
							rule_factor = 4;
							rule_num = 5;
						}
						else if (everHeight >= 5)
						{
							rule_factor = 2;
							rule_num = 5;
						}
						else
						{
							rule_factor = 1;
							rule_num = 10;
						}
						float rule_y = wave_y;
						int cnt = 0;																	//测量循环
						int curMinDepth = (int)(minDepth * 1000);										//标尺一次绘制起点
						float rule_step = factorH / 1000.0f;
						//绘制标尺
						RectangleF rRect = new RectangleF(0, 0, 20 * factor, 15 * factor);
						while (rule_y < wave_y + wave_h1)
						{
							// Without the trace offset, labels fall on whole multiples of the
							// step, e.g. at 0, 4 and 8 m for a window of 10 m or more.
							if ((cnt + curMinDepth) % (1000 * rule_factor) == 0)
							{
								rRect.X = _drawRect.X + rule_height - 20 * factor;
								rRect.Y = rule_y;
								graph.DrawString(string.Format("{0}", ((cnt + curMinDepth) / 1000)), ruleFont, brush, rRect, sText);
								graph.DrawLine(pen, _drawRect.X + rule_height - rule_dash_hei, rule_y, _drawRect.X + rule_height, rule_y);
							}
							else if ((cnt + curMinDepth) % (1000 * rule_factor / rule_num) == 0)
							{
								graph.DrawLine(pen, _drawRect.X + rule_height - rule_small_hei, rule_y, _drawRect.X + rule_height, rule_y);
							}
							cnt++;
							rule_y += rule_step;
						}
						rRect.X = rRect.X + 5 * factor;
						rRect.Y = rRect.Y - 15 * factor;
						graph.DrawString("m", ruleFont, brush, rRect, sText);
					}

					List<float> wave_firla_list = new List<float>();
					List<float> wave_ampli_list = new List<float>();
					List<float> wave_y_list = new List<float>();

					//一轨波
					float sectY = wave_y;
					float gap = _controller.Gap;
					float factorGap = gap / 1000;
					float factorGap1 = factorGap * factorH;
					// No three-gap shift here, so the first trace's baseline is the top of the
					// box.
					float curMiniDepth = minDepth;
					//绘制波列曲线
					float curPlugDepth = _controller.PrjCfg.ChInfoList[_controller.ListSectData[k].SectInfo.SourNO].PlugDepth < _controller.PrjCfg.ChInfoList[_controller.ListSectData[k].SectInfo.DestNO].PlugDepth ? _controller.PrjCfg.ChInfoList[_controller.ListSectData[k].SectInfo.SourNO].PlugDepth : _controller.PrjCfg.ChInfoList[_controller.ListSectData[k].SectInfo.DestNO].PlugDepth;

					while (curMiniDepth < (minDepth + everHeight - 0.001))
					{
						float facNorAmp = 1f;

						int bias = _controller.GetDepthIdx(k, curMiniDepth);
						if (bias >= 0)
						{
							CPstSectData sectData = _controller.ListSectData[k];
							CPstPointData points = sectData.Points[bias];

							float gain = points.Gain;
							float delay = points.Delay;
							float delayN = delay;

							//波形延迟时间修正
							if (_controller.UIParam.BDelayNormalized)
							{
								delayN = sectMinDelay;
							}

							//波形幅度
							if (_controller.UIParam.BGapNormalized)
							{
								facNorAmp = _controller.UIParam.BGapNormalizedVal / gain;
							}
							float factorWave = everSamp / factorW;
							float ampHei1 = facNorAmp * ampHei * -1f;
							int ampFactorTemp = _controller.PstData.PstFileData.SectData[k].StandardJudge.ListWaveAmpFactor;
							if (type == 0)
							{
								ampHei1 *= ampFactorTemp + 4.2f;
							}
							else
							{
								if (ampFactorTemp > 0)
								{
									ampHei1 *= ampFactorTemp;
								}
								else if (ampFactorTemp < 0)
								{
									ampHei1 /= Math.Abs(ampFactorTemp);
								}
							}

							ampHei1 /= 2.0f;
							//延迟修正
							float factorWave1 = everSamp / factorW;
							if (_controller.UIParam.BDelayNormalized)
							{
								factorWave1 = (delay - sectMinDelay + everSamp) / factorW;
							}
							factorWave1 += _drawRect.X + offsetX;

							float waveY = points.Data[0] * ampHei1 + sectY;

							//超出范围不绘制
							if (!(waveY < wave_y - factorGap1 || waveY > wave_y + wave_h1 + factorGap1))
							{
								//封堵深度以下直接输出直线
								if (!(curMiniDepth < (curPlugDepth + 0.001) / 1000.0f) && _controller.FileInfo.SoftName == "VELDADEX-PST1S" && _controller.FileInfo.FileType == "VELDADEX-PST1S")
								{
									graph.DrawLine(pen, _drawRect.X + offsetX, sectY,
													   _drawRect.X + offsetX + sect_width1, sectY);
								}
								else
								{
									//从起点开始
									if (factorWave1 > _drawRect.X + offsetX)
									{
										graph.DrawLine(pen, _drawRect.X + offsetX, sectY,
															factorWave1, sectY);
									}
									List<PointF> pf = new List<PointF>();
									PointF point = new PointF(factorWave1, waveY);
									//绘制
									pf.Add(point);
									for (int sampleIdx = 0; sampleIdx < points.Data.Count; sampleIdx++)
									{
										factorWave1 += factorWave;
										waveY = points.Data[sampleIdx] * ampHei1 + sectY;
										waveY = Math.Max(wave_y, waveY);
										waveY = Math.Min(wave_y + wave_h1, waveY);

										point.X = factorWave1;
										point.Y = waveY;

										if ((sampleIdx % 2) == 0)
										{
											pf.Add(point);
										}
									}
									if (pf.Count >= 2)
									{
										if (_controller.PstData.PstFileData.SectData[k].SectInfo.Empty == false)
										{
											graph.DrawCurve(pen, pf.ToArray());
										}
									}

									if (factorWave1 < _drawRect.X + offsetX + sect_width1)
									{
										graph.DrawLine(pen, factorWave1, waveY, _drawRect.X + offsetX + sect_width1, waveY);
									}

									pf.Clear();
									wave_firla_list.Add(_drawRect.X + offsetX + (points.FirstTime - delayN) / factorW);
									wave_ampli_list.Add(_drawRect.X + offsetX + (points.FirstAmpTime - delayN) / factorW);
									wave_y_list.Add(waveY);
								}
							}
						}

						//下一个缓存点
						sectY += factorGap1;
						curMiniDepth += factorGap;
						curMiniDepth = (float)Math.Round(curMiniDepth, 5);
					}

					//波列
					List<PointF> amp1_list = new List<PointF>();
					List<PointF> amp2_list = new List<PointF>();
					PointF pointf1 = new PointF(0, 0);
					PointF pointf2 = new PointF(0, 0);
					for (int traceIdx = 0; traceIdx < wave_ampli_list.Count; traceIdx++)
					{
						pointf1.X = wave_firla_list[traceIdx];
						pointf1.Y = wave_y_list[traceIdx];
						amp1_list.Add(pointf1);

						pointf2.X = wave_ampli_list[traceIdx];
						pointf2.Y = wave_y_list[traceIdx];
						amp2_list.Add(pointf2);
					}
					if (LayoutArgs.JudgeLine && amp1_list.Count >= 2)
					{
						if (_controller.PstData.PstFileData.SectData[k].SectInfo.Empty == false)
						{
							graph.DrawCurve(pen, amp1_list.ToArray());
							graph.DrawCurve(pen, amp2_list.ToArray());
						}
					}

					//绘制波列尺
					float rule_x_hei = 8 * factor;
					float rule_scrib_hei = 5 * factor;
					int rule_cnt = 5;
					int rule_factor1 = 10;
					float sectAllTime = everPoints * everSamp;
					if (sectAllTime > 1000)
					{
						rule_factor1 = 200;
					}
					else if (sectAllTime > 500)
					{
						rule_factor1 = 100;
					}
					else if (sectAllTime > 200)
					{
						rule_factor1 = 50;
					}
					else
					{
						rule_factor1 = 10;
					}

					float uiDelay = _controller.ListSectInfo[j].Delay;
					if (_controller.UIParam.BDelayNormalized)
					{
						uiDelay = sectMinDelay;
					}
					RectangleF rect_scrib = new RectangleF(0, rule_x_hei, 30 * factor, 15 * factor);
					float step = 1.0f / factorW;
					float step1 = (rule_factor1 / rule_cnt) * step;
					int cnt1 = 0;
					int cnt2 = 0;
					float firstX = 0;
					int curUiDelay = 0;
					float startX = _drawRect.X + offsetX;
					float virX = startX;
					rect_scrib.Y = wave_y - 20 * factor;
					while (startX <= (_drawRect.X + offsetX + sect_width1))
					{
						sText1.Alignment = StringAlignment.Center;
						if ((((curUiDelay + (int)uiDelay) % rule_factor1) == 0) || (curUiDelay == 0))
						{
							firstX = startX;
							rect_scrib.X = startX - 15 * factor;
							if (rect_scrib.X >= 0)
							{
								if ((curUiDelay > 0) && ((curUiDelay < rule_factor1) && ((curUiDelay * step) < (20 * factor))))
								{

								}
								else if (curUiDelay == 0)
								{
									rect_scrib.X = startX - 5 * factor;
									sText1.Alignment = StringAlignment.Near;
									if (LayoutArgs.option.printWaveListHor)
									{
										graph.DrawString(string.Format("{0}", ((int)(curUiDelay + uiDelay))), ruleFont, brush, rect_scrib, sText1);
									}
								}
								else if ((startX + 15 * factor) <= (_drawRect.X + offsetX + sect_width1))
								{
									if (LayoutArgs.option.printWaveListHor)
									{
										graph.DrawString(string.Format("{0}", ((int)(curUiDelay + uiDelay))), ruleFont, brush, rect_scrib, sText1);
									}
								}
								else
								{
									rect_scrib.X = (_drawRect.X + offsetX + sect_width1) - 30 * factor;
									sText1.Alignment = StringAlignment.Far;
									if (LayoutArgs.option.printWaveListHor)
									{
										graph.DrawString(string.Format("{0}", ((int)(curUiDelay + uiDelay))), ruleFont, brush, rect_scrib, sText1);
									}
								}
							}

							cnt2 = 1;
							while (cnt2 <= (cnt1 / (rule_factor1 / rule_cnt)))
							{
								if ((startX - cnt2 * step1) > 0)
								{
									if (LayoutArgs.option.printWaveListHor)
									{
										graph.DrawLine(pen, startX - cnt2 * step1, wave_y, startX - cnt2 * step1, wave_y - rule_scrib_hei);
									}
								}
								cnt2 += 1;
							}
							cnt1 = 0;
						}
						cnt1 += 1;
						curUiDelay += 1;
						startX += step;
					}


					rect_scrib.X = rect_scrib.X - 15 * factor;
					rect_scrib.Y = rect_scrib.Y - 10 * factor;
					graph.DrawString("μs", ruleFont, brush, rect_scrib, sText1);

					offsetX += wave_h + sect_width1;
				}//不显示零波
			}

			// The fonts, pen, brush and string formats created at the top are released once every
			// section on the page is drawn.
			bodyFont.Dispose();
			ruleFont.Dispose();
			sect_font.Dispose();
			pen.Dispose();
			brush.Dispose();
			sText.Dispose();
			sText1.Dispose();
		}

		/// <summary>
		/// 计算延迟最大值或者最小值
		/// </summary>
		/// <param name="isMax">延迟极值类型(true,取最大值;false,取最小值)</param>
		/// <returns>结果值</returns>
		private float calDelay(int sectNo,bool isMax)
		{
			// Returns 0 when there is no controller or no section. sectNo indexes ListSectData
			// directly, so a value outside its range throws ArgumentOutOfRangeException.
			if ((this._controller == null) || (this._controller.ListSectData.Count ==0))
				return 0;

			CPstSectData sectData = this._controller.ListSectData[sectNo];
			if (sectData.Points.Count == 0)
			{
				return 0;
			}

			// A single pass from the first point tracks both extremes, and isMax picks which one
			// is returned.
			float minDelay = sectData.Points[0].Delay;
			float maxDelay = sectData.Points[0].Delay;
			for (int i = 1; i < sectData.Points.Count; i++)
			{
				if (minDelay > sectData.Points[i].Delay)
				{
					minDelay = sectData.Points[i].Delay;
				}
				if (maxDelay < sectData.Points[i].Delay)
				{
					maxDelay = sectData.Points[i].Delay;
				}
			}
			if (isMax == true)
			{
				return maxDelay;
			}
			else
			{
				return minDelay;
			}
		}



		/// <summary>
		/// 打印只是需要临时文件
		/// </summary>
		/// <param name="format">emf,bmp</param>
		/// <returns>绝对路径</returns>
		private string createEmfPath(string format = "emf")
		{
			//建立TEMP位置
			string tempAbsPath = Path.GetTempPath();
			string targetRoot = new DirectoryInfo(tempAbsPath).FullName;
			// A fresh GUID for each call gives a unique name in the user's temp directory. The
			// extension is the format text as passed, and no file is created here.
			string emfFilePath = Path.Combine(targetRoot, string.Format("{0}.{1}", Guid.NewGuid().ToString(), format));
			return emfFilePath;
		}

		/// <summary>
		/// The picture a report page is drawn into: an EMF at path recorded against refGraphics'
		/// device, or on Mono, whose libgdiplus records no metafile, a bitmap of rect's size that
		/// closePicture saves to path as PNG.
		/// </summary>
		private static Image createPicture(string path, Graphics refGraphics, RectangleF rect)
		{
			if (Type.GetType("Mono.Runtime") != null)
			{
				// Tag carries the path to closePicture, and both sizes are rounded up so the
				// bitmap covers the whole rect.
				return new Bitmap((int)Math.Ceiling(rect.Width), (int)Math.Ceiling(rect.Height)) { Tag = path };
			}
			// The metafile takes its reference resolution from refGraphics' device context, which
			// must be released before that Graphics is drawn with again.
			Metafile mf = new Metafile(path, refGraphics.GetHdc(), rect, MetafileFrameUnit.Pixel);
			refGraphics.ReleaseHdc();
			return mf;
		}

		/// <summary>
		/// Completes the file of a createPicture picture: a metafile on disposal, a bitmap saved as PNG.
		/// </summary>
		private static void closePicture(Image picture)
		{
			if (picture is Bitmap)
			{
				picture.Save((string)picture.Tag, ImageFormat.Png);
			}
			picture.Dispose();
		}
		private void getDpi()
		{
			// A throwaway Panel supplies a window handle for reading the screen's vertical DPI
			// into _dpi, which the millimetre constructor uses for its conversions.
			using (Panel panel = new Panel())
			{
				Graphics g = Graphics.FromHwnd(panel.Handle);
				_dpi = g.DpiY;//图形设备当前垂直分辨率
				g.Dispose();
			}
		}
		#region 报表参数

		//报表一页佳纳打印部门
		private int _sectCnt = 0;
		/// <summary>
		/// Defaults to three sections per page. drawWaveList uses its own local of this name,
		/// filled from getWavePerPage.
		/// </summary>
		private int _everPageSectCnt = 3;
		private int _maxHeadRow = 4;

		//数据平铺打印
		private int _curDataTableIndex = 0;
		private int _curDataTableCount = 0;
		private int _everPageTableColumn = 40;

		private int _curSectItmeCnt = 5;
		private float _curTabItemHeight = 0;



		//波列打印
		private int _curWaveListIndex = 0;
		//扫查图打印
		private int _curGreyViewIndex = 0;

		//B扫打印
		private int _curAnaViewIndex = 0;

		/// <summary>
		/// 打印预览里面的笺纸流变量
		/// </summary>
		private int _curAnaViewIndexTMP = 0;
		/// <summary>
		/// 默认缩放值100%
		/// </summary>
		private double _zoomFactor = 1.0;

		/// <summary>
		/// 创建报表对象
		/// </summary>
		/// <param name="pageWidth">纸张宽度,mm</param>
		/// <param name="pageHeight">纸张高度,mm</param>
		/// <param name="marginLeft">左边距,mm</param>
		/// <param name="marginRight">右边距,mm</param>
		/// <param name="marginTop">上边距,mm</param>
		/// <param name="marginBottom">下边距,mm</param>
		/// <param name="rows">报表一页行数</param>
		public CPSTReport(int pageWidth, int pageHeight,
							int marginLeft, int marginRight, int marginTop, int marginBottom,
							int titleSize, int bodySize,int rows)
		{
			//报表布局参数
			LayoutArgs = new CReportLayoutArgs();
			//创建
			getDpi();

			// Pixels per millimetre, dpi / 25.4: at 96 dpi this is about 3.78, so a 210 mm width
			// becomes 794 px after rounding.
			float curfactor = _dpi * 10 / 254;
			//mm -> pixel
			LayoutArgs.PaperWidth = System.Convert.ToInt32(pageWidth * curfactor);
			LayoutArgs.PaperHeight = System.Convert.ToInt32(pageHeight * curfactor);
			LayoutArgs.MarginLeft = System.Convert.ToInt32(marginLeft * curfactor);
			LayoutArgs.MarginRight = System.Convert.ToInt32(marginRight * curfactor);
			LayoutArgs.MarginTop = System.Convert.ToInt32(marginTop * curfactor);
			LayoutArgs.MarginBottom = System.Convert.ToInt32(marginBottom * curfactor);

			//设置打印
			_printDoc = new PrintDocument();
			_printPrevDlg = new printPreviewDlg();
			_printDlg = new PrintDialog();
			_pageSetDlg = new PageSetupDialog();
			_pageSetting = new PageSettings();
			_printDoc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", LayoutArgs.PaperWidth, LayoutArgs.PaperHeight);
			_printDoc.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
			_printPrevDlg.Document = _printDoc;

			//pixel
			int Width = LayoutArgs.PaperWidth - LayoutArgs.MarginLeft - LayoutArgs.MarginRight;
			int Height = LayoutArgs.PaperHeight - LayoutArgs.MarginTop - LayoutArgs.MarginBottom;
			LayoutArgs.Layout = new SReportLayout(Width, Height, titleSize, bodySize, rows);
		}


		#endregion
	}
}
