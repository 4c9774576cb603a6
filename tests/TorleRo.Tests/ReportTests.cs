using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XWPF.Extractor;
using NPOI.XWPF.UserModel;
using TorleRo.Algorithm;
using TorleRo.pstReport;
using Xunit;
using static TorleRo.Tests.DataFileTests;

namespace TorleRo.Tests
{
    public class ReportTests
    {
        static readonly string[] Piles = { DataFile("Pile1.PSS"), DataFile("Pile4.PSS") };

        /// <summary>
        /// The print dialog as the main window makes it for the file.
        /// </summary>
        static FENROZOFrmPrint PrintForm(string file)
        {
            object ctrl = new CPSTController(file);
            return new FENROZOFrmPrint(ref ctrl);
        }

        static object Field(object report, string name)
        {
            return typeof(CPSTReport).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(report);
        }

        /// <summary>
        /// Runs the action, closing every message box it shows; returns their captions.
        /// </summary>
        static List<string> ClosingMessageBoxes(Action action)
        {
            List<string> captions = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }

        [Theory]
        [InlineData("1")]
        [InlineData("default")]
        [InlineData("2")]
        [InlineData("3")]
        [InlineData("4")]
        [InlineData("5")]
        [InlineData("6")]
        [InlineData("61")]
        [InlineData("7")]
        [InlineData("8")]
        [InlineData("project")]
        public void EveryWordModeWritesThePileItsSectionsAndValues(string mode)
        {
            string doc = Path.Combine(NewDir(), "report.docx");
            object ctrl = new CPSTController(Piles[0]);
            FENROZOFrmPrint print = PrintForm(Piles[0]);
            CPSTData data = new CPSTData(Piles[0]);
            List<string> expected = new List<string> { "P12" };
            string vc = data.PstFileData.SectData[0].StandardJudge.VC.ToString("F3");
            string[] sections = { "1-2", "2-3" };
            bool ok = false;
            List<string> messages = ClosingMessageBoxes(() =>
            {
                switch (mode)
                {
                    case "1":
                        ok = print.createReport().ExportWordMode1(true, doc, 0);
                        expected.Add(Enumerable.Range(0, 2).SelectMany(i => data.GetVData(i)).Average().ToString("F3") + "km/s");
                        break;
                    case "default":
                        ok = print.ExportWordDefaultMode(Piles, doc);
                        expected.Add(Enumerable.Range(0, 2).SelectMany(i => data.GetVData(i)).Average().ToString("F3") + "km/s");
                        break;
                    case "2":
                        ok = new CPSTReport(null).ExportWordMode2(true, Piles, doc);
                        expected.AddRange(sections.Append(vc));
                        break;
                    case "3":
                        ok = print.ExportWordMode3(Piles, doc);
                        expected.AddRange(sections.Append(vc));
                        break;
                    case "4":
                        ok = new CPSTReport(ctrl).ExportWordMode4(true, Piles, doc);
                        expected.Add(Enumerable.Range(0, 2).Average(i => data.GetVData(i).Average()).ToString("F3"));
                        break;
                    case "5":
                        ok = new CPSTReport(ctrl).ExportWordMode5(true, Piles, doc);
                        expected.Add(data.PstFileData.PstCfg.PrjCfg.JobInfo.PileLen.ToString("F2"));
                        break;
                    case "6":
                        ok = print.ExportWordMode6(Piles, doc);
                        expected.AddRange(sections.Append(vc));
                        break;
                    case "61":
                        ok = print.ExportWordMode61(Piles, doc);
                        expected.AddRange(sections.Append(vc));
                        break;
                    case "7":
                        ok = print.ExportWordMode7(Piles, doc);
                        expected.AddRange(sections.Append(vc));
                        break;
                    case "8":
                        ok = print.ExportWordMode8(Piles, doc);
                        expected.AddRange(sections.Append(vc));
                        break;
                    default:
                        ok = new FENROZOFrmProjectReport().ExportProjectReport(Piles, doc);
                        expected.AddRange(sections.Append(vc));
                        break;
                }
            });

            Assert.Empty(messages);
            Assert.True(ok);
            string text;
            using (FileStream fs = File.OpenRead(doc))
            {
                XWPFDocument word = new XWPFDocument(fs);
                text = new XWPFWordExtractor(word).Text;
                // Each chart is drawn into its picture: none is left empty.
                Assert.All(word.AllPictures, p => Assert.NotEmpty(p.Data));
            }
            Assert.All(expected, s => Assert.Contains(s, text));
            // The project report's template keeps none of its placeholders.
            Assert.DoesNotContain("{", text);
        }

        /// <summary>
        /// The Excel sheet with or without its statistics, with the second section moved deeper as
        /// the depth amendment of the analysis menu moves it, and with velocities in m/s.
        /// </summary>
        [Theory]
        [InlineData(true, 0f, 0)]
        [InlineData(false, 0f, 0)]
        [InlineData(true, 3f, 0)]
        [InlineData(true, 0f, 1)]
        public void ExcelExportHoldsEachSectionsPoints(bool statistics, float deeper, int unit)
        {
            string xls = Path.Combine(NewDir(), "data.xls");
            CPSTController c = new CPSTController(Piles[0]);
            CPstSectData second = c.ListSectData[1];
            second.SectInfo.SourStartDepth += deeper;
            second.SectInfo.DestStartDepth += deeper;
            second.Points.ForEach(p => { p.SourDepth += deeper; p.DestDepth += deeper; });
            object ctrl = c;
            CPSTReport report = new FENROZOFrmPrint(ref ctrl).createReport();
            report.LayoutArgs.dataTable.showStatistic = statistics;
            report.LayoutArgs.unitformat.WaveVelocityUnit = unit;
            Assert.True(report.ExportExcelMode1(true, xls));

            float factor = unit == 1 ? 1000 : 1;
            using (FileStream fs = File.OpenRead(xls))
            {
                ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                for (int s = 0; s < 2; s++)
                {
                    // Each section a block of 5 columns and a spare one: its name, statistics, then a row per depth.
                    int col = s * 6;
                    List<float> v = c.PstData.GetVData(s);
                    Assert.StartsWith(c.ListSectData[s].SectInfo.SectName, sheet.GetRow(0).GetCell(col).StringCellValue);
                    if (statistics)
                    {
                        Assert.Equal((v.Max() * factor).ToString("F3"), sheet.GetRow(2).GetCell(col + 1).StringCellValue);
                        Assert.Equal((CPSTAlgorithm.StDev(v) * factor).ToString("F3"), sheet.GetRow(5).GetCell(col + 1).StringCellValue);
                        Assert.Equal((c.ListSectData[s].StandardJudge.VC * factor).ToString("F3"), sheet.GetRow(7).GetCell(col + 1).StringCellValue);
                    }
                    // The points from the top down, one a row; a depth with no point has 0.
                    List<double> velocities = Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r)?.GetCell(col + 1))
                        .Where(cell => cell != null && cell.CellType == CellType.Numeric && cell.NumericCellValue != 0).Select(cell => cell.NumericCellValue).ToList();
                    Assert.Equal(v.Count, velocities.Count);
                    for (int i = 0; i < v.Count; i++)
                    {
                        Assert.Equal(v[i] * factor, velocities[i], 0.0011 * factor);
                    }
                }
            }
        }

        [Fact]
        public void PictureExportsWriteOnePicturePerPage()
        {
            string dir = NewDir();
            FENROZOFrmPrint print = PrintForm(Piles[0]);
            CPSTReport bmp = print.createReport();
            Assert.True(bmp.ExportPicMode1(Path.Combine(dir, "P12")));
            CPSTReport emf = print.createReport();
            Assert.True(emf.ExportPicModel2(Path.Combine(dir, "P12")));

            int pages = (int)Field(bmp, "_pageCount");
            Assert.True(pages > 1);
            Assert.Equal(pages, Directory.GetFiles(dir, "*.bmp").Length);
            Assert.Equal(pages, Directory.GetFiles(dir, "*.emf").Length);
            using (Image page = Image.FromFile(Directory.GetFiles(dir, "*.bmp")[0]))
            {
                Assert.Equal(emf.LayoutArgs.PaperWidth * 4, page.Width);
            }
        }

        /// <summary>
        /// A copy of the data file with its text changed as given.
        /// </summary>
        static string ChangedFile(string file, Func<string, string> change)
        {
            string copy = Path.Combine(NewDir(), Path.GetFileName(file));
            File.WriteAllText(copy, change(File.ReadAllText(file)));
            return copy;
        }

        /// <summary>
        /// The print preview's pages of the report, each drawn onto a bitmap of the paper's size.
        /// </summary>
        static List<Bitmap> PreviewPages(CPSTReport report)
        {
            typeof(CPSTReport).GetMethod("calPageCount", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(report, null);
            PrintDocument printDoc = (PrintDocument)Field(report, "_printDoc");
            MethodInfo onPrintPage = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
            Rectangle bounds = new Rectangle(0, 0, report.LayoutArgs.PaperWidth, report.LayoutArgs.PaperHeight);
            List<Bitmap> pages = new List<Bitmap>();
            PrintPageEventArgs e;
            do
            {
                Bitmap page = new Bitmap(bounds.Width, bounds.Height);
                pages.Add(page);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    e = new PrintPageEventArgs(g, bounds, bounds, new PageSettings());
                    onPrintPage.Invoke(printDoc, new object[] { e });
                }
            }
            while (e.HasMorePages && pages.Count < 100);
            return pages;
        }

        [Fact]
        public void PrintPreviewDrawsEveryPage()
        {
            CPSTReport report = PrintForm(Piles[0]).createReport();
            List<Bitmap> pages = PreviewPages(report);

            Assert.Equal((int)Field(report, "_pageCount"), pages.Count);
            // Every page has drawing on it beside its blank margins.
            Assert.All(pages, p => Assert.Contains(Enumerable.Range(0, p.Height / 4).SelectMany(y => Enumerable.Range(0, p.Width / 4).Select(x => p.GetPixel(x * 4, y * 4))), c => c.R < 128));
        }

        /// <summary>
        /// The velocity standard deviation in the tables of the curve page and of the data table
        /// page: the pixels that change between one and three decimals of it in km/s are its
        /// cells, and these change again in m/s.
        /// </summary>
        [Fact]
        public void VelocityStandardDeviationIsDrawnInTheVelocityUnit()
        {
            List<int[]> Pages(int unit, int places, out List<int> kinds)
            {
                CPSTReport report = PrintForm(Piles[0]).createReport();
                report.LayoutArgs.unitformat.WaveVelocityUnit = unit;
                report.LayoutArgs.unitformat.SndVelStdDevPlaces = places;
                List<int[]> pixels = PreviewPages(report).Select(page =>
                {
                    BitmapData bits = page.LockBits(new Rectangle(Point.Empty, page.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    int[] argb = new int[page.Width * page.Height];
                    Marshal.Copy(bits.Scan0, argb, 0, argb.Length);
                    page.UnlockBits(bits);
                    return argb;
                }).ToList();
                kinds = new List<int>((List<int>)Field(report, "_dataSeq"));
                return pixels;
            }
            List<int[]> oneDecimal = Pages(0, 0, out List<int> seq);
            List<int[]> kms = Pages(0, 2, out _);
            List<int[]> ms = Pages(1, 2, out _);

            List<int> withDeviation = new List<int>();
            for (int p = 0; p < seq.Count; p++)
            {
                List<int> cells = Enumerable.Range(0, kms[p].Length).Where(i => oneDecimal[p][i] != kms[p][i]).ToList();
                if (cells.Count == 0) continue;
                withDeviation.Add(seq[p]);
                Assert.Contains(cells, i => ms[p][i] != kms[p][i]);
            }
            // The curve page (1) and the data table page with its statistics (3).
            Assert.Equal(new[] { 1, 3 }, withDeviation.Distinct().OrderBy(k => k));
        }

        [Fact]
        public void WordResultTableGivesVelocitiesInMetresPerSecond()
        {
            string doc = Path.Combine(NewDir(), "report.docx");
            CPSTReport report = PrintForm(Piles[0]).createReport();
            report.LayoutArgs.unitformat.WaveVelocityUnit = 1;
            bool ok = false;
            Assert.Empty(ClosingMessageBoxes(() => ok = report.ExportWordMode8(true, new[] { Piles[0] }, doc)));
            Assert.True(ok);

            CPSTData data = new CPSTData(Piles[0]);
            List<float> v = data.GetVData(0);
            using (FileStream fs = File.OpenRead(doc))
            {
                string text = new XWPFWordExtractor(new XWPFDocument(fs)).Text;
                Assert.Contains((v.Average() * 1000).ToString("f3"), text);
                Assert.Contains((data.PstFileData.SectData[0].StandardJudge.VC * 1000).ToString("f3"), text);
                Assert.Contains((CPSTAlgorithm.StDev(v) * 1000).ToString("f3"), text);
            }
        }

        [Fact]
        public void TrafficSummaryGivesARoundPileOneDiameter()
        {
            string doc = Path.Combine(NewDir(), "summary.docx");
            Assert.True(new CPSTReport(new CPSTController(Piles[0])).ExportWordMode4(true, Piles, doc));

            using (FileStream fs = File.OpenRead(doc))
            {
                XWPFTable table = new XWPFDocument(fs).Tables[0];
                // Both piles are round, 800 mm across.
                Assert.Equal("800", table.GetRow(1).GetCell(4).GetText());
                Assert.Equal("800", table.GetRow(2).GetCell(4).GetText());
            }
        }

        /// <summary>
        /// The project report of six small piles and one of 30 sections: the small ones fill
        /// the first page of pile tables and part of the next, and the large one alone fills the
        /// page after.
        /// </summary>
        [Fact]
        public void ProjectReportFitsAPileThatFillsAPageAlone()
        {
            string dir = NewDir();
            string pss = File.ReadAllText(Piles[0]);
            foreach (string list in new[] { "sectInfos", "sects" })
            {
                pss = new Regex("<" + list + ">(.*?)</" + list + ">").Replace(pss, m => "<" + list + ">" + string.Concat(Enumerable.Repeat(m.Groups[1].Value, 15)) + "</" + list + ">", 1);
            }
            string big = Path.Combine(dir, "Big.PSS");
            File.WriteAllText(big, pss);
            Assert.Equal(30, new CPSTData(big).PstFileData.SectData.Count);
            string doc = Path.Combine(dir, "project.docx");
            bool ok = false;

            List<string> messages = ClosingMessageBoxes(() =>
                ok = new FENROZOFrmProjectReport().ExportProjectReport(Enumerable.Repeat(Piles[0], 6).Append(big).ToArray(), doc));

            Assert.Empty(messages);
            Assert.True(ok);
            using (FileStream fs = File.OpenRead(doc))
            {
                // The large pile's table comes last: its 32 rows share the page body.
                XWPFTable table = new XWPFDocument(fs).Tables.Last();
                Assert.Equal(32, table.Rows.Count);
                Assert.All(table.Rows, r => Assert.InRange(r.Height, 400, 800));
            }
        }

        /// <summary>
        /// The report of the file with every kind of page: curves, waves and grey scale, two
        /// sections a page.
        /// </summary>
        static CPSTReport EveryKindOfPage(string file, bool zeroWave)
        {
            CPSTReport report = PrintForm(file).createReport();
            report.LayoutArgs.dataWaveList.show = true;
            report.LayoutArgs.dataGreyScale.show = true;
            report.LayoutArgs.option.showZeroWave = zeroWave;
            report.LayoutArgs.WavePerPageIndex = 1;
            return report;
        }

        /// <summary>
        /// Indexes of the pages that differ between the two lists, in the given part of the page
        /// (all of it when none is given).
        /// </summary>
        static List<int> DifferentPages(List<Bitmap> a, List<Bitmap> b, Rectangle? part = null)
        {
            Assert.Equal(a.Count, b.Count);
            Rectangle r = part ?? new Rectangle(Point.Empty, a[0].Size);
            return Enumerable.Range(0, a.Count).Where(i => Enumerable.Range(r.Left, r.Width)
                .Any(x => Enumerable.Range(r.Top, r.Height).Any(y => a[i].GetPixel(x, y) != b[i].GetPixel(x, y)))).ToList();
        }

        static readonly string Numbered = DataFile("Pile5.PSS");

        /// <summary>
        /// Sections written without a number all take number 0, so a column's place in the list
        /// is not its section's place in the data; the report still draws each page's depth
        /// ruler and row captions once, beside the page's first column, as for the numbered file.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EveryPageHasItsDepthRulerWhenSectionsShareANumber(bool zeroWave)
        {
            string unnumbered = ChangedFile(Numbered, t => Regex.Replace(t, "<sectNo>\\d+</sectNo>", ""));
            CPSTReport report = EveryKindOfPage(Numbered, zeroWave);
            List<Bitmap> pages = PreviewPages(report);

            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 4, 4 }, (List<int>)Field(report, "_dataSeq"));
            Assert.Empty(DifferentPages(pages, PreviewPages(EveryKindOfPage(unnumbered, zeroWave)), new Rectangle(0, 0, report.LayoutArgs.MarginLeft + 15, pages[0].Height)));
        }

        /// <summary>
        /// Each column's pipe spacing and time scale come from the section it draws: where the
        /// later sections carry the first one's number, their own spacing and delay change no page.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ColumnsTakeSpacingAndDelayOfTheSectionTheyDraw(bool zeroWave)
        {
            string unnumbered = ChangedFile(Numbered, t => Regex.Replace(t, "<sectNo>\\d+</sectNo>", ""));
            int sect = 0;
            string others = ChangedFile(unnumbered, t => Regex.Replace(t, "<pipeSpacing>600</pipeSpacing><delay>0</delay>",
                m => sect++ == 0 ? m.Value : "<pipeSpacing>700</pipeSpacing><delay>8</delay>"));
            Assert.Equal(3, sect);

            Assert.Empty(DifferentPages(PreviewPages(EveryKindOfPage(unnumbered, zeroWave)), PreviewPages(EveryKindOfPage(others, zeroWave))));
        }

        /// <summary>
        /// With judge lines on, a section with no records gives no first-arrival line, and its
        /// wave page is drawn all the same.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WavePagesWithJudgeLinesDrawASectionWithoutRecords(bool zeroWave)
        {
            int sect = 0;
            string file = ChangedFile(Piles[0], t => Regex.Replace(t, "<ps>.*?</ps>", m => sect++ == 0 ? m.Value : "<ps></ps>"));
            CPSTReport report = PrintForm(file).createReport();
            report.LayoutArgs.dataSummary.show = false;
            report.LayoutArgs.dataTable.show = false;
            report.LayoutArgs.dataWaveList.show = true;
            report.LayoutArgs.dataGreyScale.show = false;
            report.LayoutArgs.JudgeLine = true;
            report.LayoutArgs.option.showZeroWave = zeroWave;

            List<Bitmap> pages = PreviewPages(report);

            Assert.Equal(2, sect);
            Assert.Equal(new[] { 2 }, (List<int>)Field(report, "_dataSeq"));
            Assert.Single(pages);
        }

        /// <summary>
        /// With delays normalised, a wave recorded 20 µs late, and so missing its first ten
        /// samples 2 µs apart, gives the grey scale page the same row as that wave recorded on time.
        /// </summary>
        [Fact]
        public void NormalisedGreyScaleShiftsEachWaveByItsDelay()
        {
            int top = 0;
            List<Bitmap>[] pages = new[] { false, true }.Select(late =>
            {
                CPSTController ctrl = new CPSTController(Piles[0]);
                List<CPstPointData> points = ctrl.ListSectData[0].Points;
                Assert.Equal(2f, ctrl.SampleInterval);
                Assert.All(points[1].Data.Take(10), v => Assert.Equal(0f, v));
                points[0].Delay = 20f;
                if (late)
                {
                    points[1].Delay = 20f;
                    points[1].Data = points[1].Data.Skip(10).Concat(new float[10]).ToList();
                }
                ctrl.UIParam.BDelayNormalized = true;
                object c = ctrl;
                CPSTReport report = new FENROZOFrmPrint(ref c).createReport();
                report.LayoutArgs.dataSummary.show = false;
                report.LayoutArgs.dataTable.show = false;
                report.LayoutArgs.dataWaveList.show = false;
                report.LayoutArgs.dataGreyScale.show = true;
                List<Bitmap> drawn = PreviewPages(report);
                top = (int)((RectangleF)Field(report, "_drawRect")).Top;
                return drawn;
            }).ToArray();

            // The page below its head, whose pile velocity takes the later first arrival.
            Assert.Empty(DifferentPages(pages[0], pages[1], new Rectangle(0, top, pages[0][0].Width, pages[0][0].Height - top)));
        }

        [Fact]
        public void EmptyFileListsAreRefused()
        {
            object ctrl = new CPSTController(Piles[0]);
            string doc = Path.Combine(NewDir(), "none.docx");
            FENROZOFrmPrint print = PrintForm(Piles[0]);
            List<bool> results = new List<bool>();

            List<string> messages = ClosingMessageBoxes(() =>
            {
                results.Add(print.ExportWordMode3(new string[0], doc));
                results.Add(new CPSTReport(ctrl).ExportWordMode4(true, new string[0], doc));
                results.Add(new CPSTReport(ctrl).ExportWordMode5(true, new string[0], doc));
            });

            Assert.Equal(new[] { false, false, false }, results);
            Assert.Equal(3, messages.Count(m => m == Properties.Resources.Fenrozo_String_ErrorPrompt));
            Assert.False(File.Exists(doc));
        }
    }
}
