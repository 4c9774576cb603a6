using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XWPF.Extractor;
using NPOI.XWPF.UserModel;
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

        [Fact]
        public void ExcelExportHoldsEachSectionsPoints()
        {
            string xls = Path.Combine(NewDir(), "data.xls");
            Assert.True(PrintForm(Piles[0]).createReport().ExportExcelMode1(true, xls));

            CPSTData data = new CPSTData(Piles[0]);
            using (FileStream fs = File.OpenRead(xls))
            {
                ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                for (int s = 0; s < 2; s++)
                {
                    // Each section a block of 5 columns and a spare one: its name, statistics, then a row per depth.
                    int col = s * 6;
                    Assert.StartsWith(data.PstFileData.SectData[s].SectInfo.SectName, sheet.GetRow(0).GetCell(col).StringCellValue);
                    Assert.Equal(data.GetVData(s).Max().ToString("F3"), sheet.GetRow(2).GetCell(col + 1).StringCellValue);
                    List<double> velocities = Enumerable.Range(10, sheet.LastRowNum - 9).Select(r => sheet.GetRow(r)?.GetCell(col + 1))
                        .Where(c => c != null && c.CellType == CellType.Numeric).Select(c => Math.Round(c.NumericCellValue, 3)).ToList();
                    Assert.All(data.GetVData(s), v => Assert.Contains(Math.Round(v, 3), velocities));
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

        [Fact]
        public void PrintPreviewDrawsEveryPage()
        {
            CPSTReport report = PrintForm(Piles[0]).createReport();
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

            Assert.Equal((int)Field(report, "_pageCount"), pages.Count);
            // Every page has drawing on it beside its blank margins.
            Assert.All(pages, p => Assert.Contains(Enumerable.Range(0, p.Height / 4).SelectMany(y => Enumerable.Range(0, p.Width / 4).Select(x => p.GetPixel(x * 4, y * 4))), c => c.R < 128));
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
