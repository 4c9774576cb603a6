using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TorleRo.Tests.MainWindowTests;
using Res = TorleRo.Properties.Resources;

namespace TorleRo.Tests
{
    /// <summary>
    /// The Tools and Help menus of the main window, their dialogs filled in as a user would.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Sets the named boxes of a dialog (ComboBox: the index) and presses its OK.
        /// </summary>
        static Action<Form> Fill(params string[] nameValues)
        {
            return f =>
            {
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    Control box = f.Controls.Find(nameValues[i], true)[0];
                    if (box is ComboBox)
                        ((ComboBox)box).SelectedIndex = int.Parse(nameValues[i + 1]);
                    else
                        box.Text = nameValues[i + 1];
                }
                ((Button)(f.Controls.Find("btnOK", true).FirstOrDefault() ?? (Control)f.AcceptButton)).PerformClick();
            };
        }

        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>
        /// Mono's file dialog: types the name into the file name box and presses its Open or Save.
        /// </summary>
        internal static Action<Form> ChooseFile(string name)
        {
            return f =>
            {
                All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = name;
                ((Button)f.AcceptButton).PerformClick();
            };
        }

        [Fact]
        public void TimeAndTiltCorrectionsMoveTheFirstArrivalsAndTheSpacing()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                List<CPstPointData> points = form.Ctrller.ListSectData[0].Points;
                List<int> firsts = points.Select(p => p.FirstTimeIndex).ToList();
                List<float> v = form.Ctrller.PstData.GetVData(0);
                // 10.4 us is five samples of 2 us.
                Answering(DialogResult.OK, () => Click(form, "tsmTimeAmend"), Fill("txtTimeAmend0", "10.4"));
                Assert.Equal(firsts.Select(i => i - 5), points.Select(p => p.FirstTimeIndex));
                Assert.All(v.Zip(form.Ctrller.PstData.GetVData(0), (a, b) => b > a), Assert.True);
                // OK with the row untouched keeps the offset.
                Answering(DialogResult.OK, () => Click(form, "tsmTimeAmend"), Fill());
                Assert.Equal(10.4f, form.Ctrller.TimeAmend[0]);
                Assert.Equal(firsts.Select(i => i - 5), points.Select(p => p.FirstTimeIndex));

                List<float> spacing = points.Select(p => p.PipeSpacing).ToList();
                Answering(DialogResult.OK, () => Click(form, "tsmLineTiltAmend"), Fill("txtTiltStart", "10", "txtTiltEnd", "50"));
                Assert.Equal(spacing[0] + 10, points[0].PipeSpacing, 3);
                Assert.Equal(spacing.Last() + 50, points.Last().PipeSpacing, 3);
            }
        }

        [Fact]
        public void FilterChangesTheWavesAndUndoRestoresThem()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                Func<List<float>> wave = () => form.Ctrller.ListSectData[0].Points[2].Data;
                List<float> before = wave().ToList();
                Answering(DialogResult.OK, () => Click(form, "tsmFilter"), Fill());
                Assert.Equal(before.Count, wave().Count);
                Assert.NotEqual(before, wave());
                Click(form, "tsmUndo");
                Assert.Equal(before, wave());
            }
        }

        [Fact]
        public void ConversionWritesAPst1sThatOpensAgain()
        {
            using (GarneNix form = Open("Pile2.PST", out string path))
            {
                // The dialog starts in the remembered folder (Mono's own memory of the last folder
                // may name one that is gone, where its dialog never opens).
                CusSaveOpen.DicFilter[0] = Path.GetDirectoryName(path);
                List<string> texts = Answering(DialogResult.OK, () => Click(form, "tsDataFmtConvert"), ChooseFile(path));
                Assert.Equal(new[] { string.Format(Res.GarneNix_DataFmtConvert_Done, 1) }, texts);
                CPSTData pst1s = new CPSTData(Path.ChangeExtension(path, ".pst1s"));
                Assert.IsType<Pst1sOpr>(pst1s.DataOpr);
                Assert.Equal(form.Ctrller.ListSectData.Select(s => s.Points.Count), pst1s.PstFileData.SectData.Select(s => s.Points.Count));
            }
        }

        /// <summary>
        /// The language item takes turns between English and Chinese within one run, and the
        /// title keeps the file.
        /// </summary>
        [Fact]
        public void LanguageSwitchesTheMenusToEnglishAndBack()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                ToolStripItem file = form.MainMenuStrip.Items["tsmFile"];
                string chinese = file.Text;
                Click(form, "tsmLan");
                Assert.Equal("en-US", ConstantVal.MulLan);
                Assert.Equal("File", file.Text);
                Assert.EndsWith(" - Pile1.PSS", form.Text);
                Click(form, "tsmLan");
                Assert.Equal("zh-CN", ConstantVal.MulLan);
                Assert.Equal(chinese, file.Text);
            }
        }

        /// <summary>
        /// The calculator is a host program, missing here: the item leaves the window up.
        /// </summary>
        [Fact]
        public void CalculatorItemLeavesTheWindowUp()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                Click(form, "tsmCalc");
                Assert.True(form.Visible);
            }
        }

        /// <summary>
        /// The version check and the cloud upload reach the stand-in server through the proxy of
        /// App.config, which sees the fixed addresses the code names.
        /// </summary>
        [Fact]
        public void VersionCheckAndUploadReachTheStandInServer()
        {
            string dir = DataFileTests.NewDir();
            string old = Path.Combine(Application.StartupPath, "ver_analyse_old.json");
            File.WriteAllText(Path.Combine(dir, "ver_analyse.json"), "{\"UpdateTime\":\"2024-05-01\"}");
            UpdateServer.Server server = new UpdateServer.Server(18080, dir);
            File.WriteAllText(old, "{\"UpdateTime\":\"2024-05-01\"}");
            server.Start();
            try
            {
                // The check at start runs a second after the window opens: the versions agree.
                using (GarneNix form = Open("Pile1.PSS", out string path))
                {
                    Assert.Equal(new[] { Res.Content158 }, Answering(DialogResult.OK, () => Click(form, "tsmVersionUpdate")));
                    // The check at start finds the newer version.
                    File.WriteAllText(old, "{\"UpdateTime\":\"2024-01-01\"}");
                    MethodInfo tick = typeof(GarneNix).GetMethod("timerUpdate_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
                    Assert.Equal(new[] { Res.Content167 }, Answering(DialogResult.OK, () => tick.Invoke(form, new object[] { null, null })));
                    Assert.Contains("GET http://update-server.example/tms_jc/public/pst/ver_analyse.json", server.Requests);
                    // A version file without its date: the check at start says nothing.
                    File.WriteAllText(Path.Combine(dir, "ver_analyse.json"), "{}");
                    Assert.Empty(Answering(DialogResult.OK, () => tick.Invoke(form, new object[] { null, null })));

                    List<string> texts = Answering(DialogResult.OK, () => Click(form, "tsmCloudPlatform"), Fill("cbIntegrity", "2", "txtRemark", "ok"));
                    Assert.Equal(new[] { Res.GarneNix_CloudPlatform_OK }, texts);
                    Assert.Contains("POST " + Platform.GetPlatformURL(), server.Requests);
                    Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(Path.Combine(dir, "uploads", "Pile1.PSS")));
                    Assert.Contains("pileLevel=2", File.ReadAllLines(Path.Combine(dir, "uploads", "Pile1.PSS.txt")));
                }
            }
            finally
            {
                server.Stop();
                File.Delete(old);
                File.Delete(Path.Combine(Application.StartupPath, "ver_analyse.json"));
            }
        }
    }
}
