/*
 * Drives the controller as the main window and its dialogs do, each test working on its own copy
 * of a sample file. Open copies a sample and its companion files into a fresh temporary folder.
 * Find locates a named control anywhere inside a form, and Run shows a dialog, types into its text
 * boxes and clicks one button. The tests then check settings, waves, spacings, defects and undo
 * counts after edits, saves, judging, time, tilt and velocity amendment, and the curve settings
 * panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorleRo.Tests
{
    /// <summary>
    /// The controller as the main window and the dialogs use it, on copies of the sample files.
    /// Pile1 has sections 1-2 and 2-3 of six points (0.5 m to 1.75 m, gap 250 mm, 2 us samples,
    /// spacing 600 mm); section 2-3 is slow and weak at 1.0 m and 1.25 m.
    /// </summary>
    public class ControllerTests
    {
        internal static CPSTController Open(string file)
        {
            // A new folder per call keeps whatever one test saves away from the shared samples and
            // from every other test.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Every file sharing the sample's base name is copied, so a .PST travels with its wave
            // file; the pattern searches Data under the current directory.
            foreach (string f in Directory.GetFiles("Data", Path.GetFileNameWithoutExtension(file) + ".*"))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            return new CPSTController(Path.Combine(dir, file));
        }

        internal static T Find<T>(Control form, string name) where T : Control
        {
            // Searches nested controls too and takes the first match; a missing name indexes an
            // empty array and throws IndexOutOfRangeException.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Shows the dialog, types each (text box, text) pair and clicks the button.
        /// </summary>
        internal static void Run(Form form, string button, params string[] texts)
        {
            using (form)
            {
                // Showing the form first raises its Load, so the texts below are typed after any
                // loading the form does.
                form.Show();
                // Texts come as (name, value) pairs; an odd count throws on the last name, which
                // has no value.
                for (int i = 0; i < texts.Length; i += 2)
                    Find<TextBox>(form, texts[i]).Text = texts[i + 1];
                Find<Button>(form, button).PerformClick();
            }
        }

        [Fact]
        public void EditUndoRedo()
        {
            CPSTController c = Open("Pile1.PSS");
            // The snapshot taken before the edit is what Undo brings back: PileD returns to the
            // file's 800 and the one step moves to the redo side.
            c.SaveOperate();
            c.PrjCfg.JobInfo.PileD = 1000;
            c.UndoOperate();
            Assert.Equal(800, c.PrjCfg.JobInfo.PileD);
            Assert.Equal(new[] { 0, 1 }, new[] { c.GetUndoOpCnt(), c.GetRedoOpCnt() });
            c.RedoOperate();
            Assert.Equal(1000, c.PrjCfg.JobInfo.PileD);
            // With undo switched off SaveOperate records nothing, so the count stays at the 1 left
            // by Redo.
            c.UIParam.UndoEnable = false;
            c.SaveOperate();
            Assert.Equal(1, c.GetUndoOpCnt());
        }

        [Fact]
        public void SaveReopenAndFailures()
        {
            CPSTController c = Open("Pile2.PST");
            c.PrjCfg.JobInfo.PileNO = "P99";
            string pss = Path.ChangeExtension(c.CurFileName, ".PSS");
            Assert.True(c.SaveFile(pss));
            CPSTController r = new CPSTController(pss);
            Assert.Equal("P99", r.PrjCfg.JobInfo.PileNO);
            Assert.Equal(c.ListSectData[1].Points[3].Data, r.ListSectData[1].Points[3].Data);
            // A folder that does not exist makes SaveFile return false, and a missing file leaves
            // PstData null instead of throwing.
            Assert.False(c.SaveFile(Path.Combine(pss + "-missing", "x.PSS")));
            Assert.Null(new CPSTController(pss + "-missing.PSS").PstData);
            Assert.True(r.CheckSectionTestLen());
            // Dropping the last point of section 2-3 is enough to make the length check fail.
            r.ListSectData[1].Points.RemoveAt(5);
            Assert.False(r.CheckSectionTestLen());
        }

        [Fact]
        public void JudgeMarksTheLowVelocityZone()
        {
            CPSTController c = Open("Pile1.PSS");
            c.CurSectNo = 1;
            // Judging the current section finds its slow, weak points as one defect from 1.0 m to
            // 1.25 m and marks the file as judged.
            c.JudgeWave((int)BjgFunc.BJG_JUDGE_CUR);
            CPstDefect d = Assert.Single(c.ListSectData[1].DefectList);
            Assert.Equal(new[] { 1f, 1.25f }, new[] { d.StartDepth, d.EndDepth });
            Assert.True(c.PstData.PstFileData.JudgeFile);

            // With 1.8 and 1.1 added to _judgeSection, judging every section leaves section 2-3 a
            // single defect at 1.25 m and section 1-2 none.
            c._judgeSection.AddRange(new[] { 1.8f, 1.1f });
            c.JudgeWave((int)BjgFunc.BJG_JUDGE_ALL_HAS_TIP);
            d = Assert.Single(c.ListSectData[1].DefectList);
            Assert.Equal(new[] { 1.25f, 1.25f }, new[] { d.StartDepth, d.EndDepth });
            Assert.Empty(c.ListSectData[0].DefectList);
        }

        [Fact]
        public void TimeAmendDialogShiftsTheWavesAndRecoverWaveUndoesIt()
        {
            CPSTController c = Open("Pile1.PSS");
            CPstPointData p = c.ListSectData[1].Points[0];
            float[] wave = p.Data.ToArray();
            object o = c;
            // 4 us for section 2-3 is two 2 us samples: its first arrival moves from 71 to 69, the
            // wave shifts left by two with zeros at the end, section 1-2 keeps 71, and one undo
            // step is recorded.
            Run(new FENROZOFrmTimeAmend(ref o), "btnOK", "txtTimeAmend1", "4");
            Assert.Equal(new[] { 0f, 4f }, c.TimeAmend);
            Assert.Equal(new[] { 69, 71 }, new[] { p.FirstTimeIndex, p.FirstAmpIndex });
            Assert.Equal(wave.Skip(2).Concat(new[] { 0f, 0f }), p.Data);
            Assert.Equal(71, c.ListSectData[0].Points[0].FirstTimeIndex);
            Assert.Equal(1, c.GetUndoOpCnt());

            c.TimeAmend[1] = 0;
            // Zeroing the amendment before recovering section 2-3 puts back its original indices
            // and wave.
            c.RecoverWave(1);
            Assert.Equal(new[] { 71, 73 }, new[] { p.FirstTimeIndex, p.FirstAmpIndex });
            Assert.Equal(wave, p.Data);
        }

        [Fact]
        public void TiltAmendCorrectsTheSpacingAndRepealRestoresIt()
        {
            CPSTController c = Open("Pile1.PSS");
            object o = c;
            // A lineal tilt from 10 to 60 mm spreads evenly over the six points: 600 + 10 + 50 * i
            // / 5 gives 610 up to 660.
            Run(new FENROZOFrmTiltAmend(ref o, (int)EnumTiltAmendType.TiltAmendLineal), "btnOK", "txtTiltStart", "10", "txtTiltEnd", "60");
            Func<float[]> spacing = () => c.ListSectData[0].Points.Select(p => p.PipeSpacing).ToArray();
            Assert.Equal(new[] { 610f, 620f, 630f, 640f, 650f, 660f }, spacing());
            Assert.True(c.TiltAmend[0].IsTiltAmend);

            // The non-lineal form with the same ends gives 618 at the third point instead of 630;
            // a start of -700 is refused and leaves the spacing as it was.
            Assert.True(c.NoLineTiltAmend(0, 10, 60));
            Assert.Equal(618f, spacing()[2], 3);
            Assert.False(c.LineTiltAmend(0, -700, 0));
            Assert.Equal(660f, spacing()[5], 3);

            Run(new FENROZOFrmTiltAmend(ref o, (int)EnumTiltAmendType.TiltAmendNoLineal), "btnRepeal");
            Assert.All(spacing(), s => Assert.Equal(600f, s, 3));
            Assert.False(c.TiltAmend[0].IsTiltAmend);
        }

        [Fact]
        public void VelocityAmendDialogFindsTheShiftNearestTheTarget()
        {
            CPSTController c = Open("Pile1.PSS");
            object o = c;
            // A 4.5 km/s target for section 1-2 comes out as a 10 us shift, five 2 us samples,
            // moving its first arrival from 71 to 66.
            Run(new FENROZOFrmVelocityAmend(ref o), "btnOK", "txtTimeAmend0", "4.5");
            Assert.Equal(new[] { 10f, 0f }, c.TimeAmend);
            Assert.Equal(66, c.ListSectData[0].Points[0].FirstTimeIndex);
        }

        [Fact]
        public void CurveSettingsPanelCancelsAndSavesThemForTheFolder()
        {
            CPSTController c = Open("Pile1.PSS");
            object o = c;
            int events = 0;
            DalteRo panel = new DalteRo(ref o);
            panel.ConfigShowItemEvent += (s, e) => events++;
            // Typing in the panel changes UIParam at once; Cancel restores the 6 loaded from the
            // file, and the two changes raise ConfigShowItemEvent at least twice.
            Find<TextBox>(panel, "tbVEnd").Text = "5";
            Assert.Equal(5f, c.UIParam.VHCoordinateEnd);
            Find<Button>(panel, "btnCancel").PerformClick();
            Assert.Equal(6f, c.UIParam.VHCoordinateEnd);
            Assert.True(events >= 2);

            panel.LoadData();
            panel.Show();
            Find<CheckBox>(panel, "cbEnableLock").Checked = true;
            Find<TextBox>(panel, "tbVEnd").Text = "4.5";
            // Confirming with the lock checked writes the settings where a fresh controller on the
            // same file reads them back.
            Find<Button>(panel, "btnConfirm").PerformClick();
            panel.Dispose();
            CPSTController r = new CPSTController(c.CurFileName);
            Assert.Equal(4.5f, r.UIParam.VHCoordinateEnd);
            Assert.True(r.UIParam.cfgLock);
        }

        [Fact]
        public void DefectAndPileGradeDialogsReturnTheChoice()
        {
            using (FENROZOSetDefectFrm f = new FENROZOSetDefectFrm())
            {
                f.Show();
                // The dialog reports the checked radio buttons as Type and Grade; the next one
                // returns the level it was given and the remark trimmed.
                Find<RadioButton>(f, "radCrack").Checked = true;
                Find<RadioButton>(f, "radSerious").Checked = true;
                Find<Button>(f, "btnOK").PerformClick();
                Assert.Equal(new object[] { EDefectType.Crack, EDefectGrade.Serious }, new object[] { f.Type, f.Grade });
            }
            using (FENROZOFrmUpdatePstData f = new FENROZOFrmUpdatePstData(2, " note "))
            {
                f.Show();
                Find<Button>(f, "btnOK").PerformClick();
                Assert.Equal(2, f.PileLevel);
                Assert.Equal("note", f.Remark);
            }
        }
    }
}
