using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

namespace TorleRo.Tests
{
    public class DataFileTests
    {
        internal static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        internal static string NewDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "TorleRo" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// The same points and waves; the test files hold whole-number samples, so every format
        /// keeps them exactly.
        /// </summary>
        static void SamePoints(CPstFileData a, CPstFileData b)
        {
            Assert.Equal(a.SectData.Select(s => s.SectInfo.SectName), b.SectData.Select(s => s.SectInfo.SectName));
            var pa = a.SectData.SelectMany(s => s.Points).ToList();
            var pb = b.SectData.SelectMany(s => s.Points).ToList();
            Assert.Equal(pa.Select(p => new { p.Index, p.SourDepth, p.DestDepth, p.PipeSpacing, p.SampleInterval, p.FirstTimeIndex, p.FirstAmpIndex, p.Gain, p.Delay }),
                pb.Select(p => new { p.Index, p.SourDepth, p.DestDepth, p.PipeSpacing, p.SampleInterval, p.FirstTimeIndex, p.FirstAmpIndex, p.Gain, p.Delay }));
            Assert.Equal(pa.SelectMany(p => p.Data), pb.SelectMany(p => p.Data));
        }

        [Theory]
        [InlineData("Pile1.PSS", typeof(PssOpr), 1)]
        [InlineData("Pile2.PST", typeof(PstOpr), 0)]
        [InlineData("Pile3.pst1s", typeof(Pst1sOpr), 0)]
        [InlineData("Pile4.PSS", typeof(PstPssOpr), 1)]
        public void EachKindOpensWithItsReader(string name, Type reader, int defects)
        {
            CPSTData data = new CPSTData(DataFile(name));

            Assert.IsType(reader, data.DataOpr);
            CPstFileData f = data.PstFileData;
            Assert.Equal(DataFile(name), f.CurFileName);
            Assert.Equal("P12", f.PstCfg.PrjCfg.JobInfo.PileNO);
            Assert.Equal(3f, f.PstCfg.PrjCfg.JobInfo.PileLen);
            Assert.Equal(new[] { "1-2", "2-3" }, f.SectData.Select(s => s.SectInfo.SectName));
            Assert.Equal(new[] { 0.5f, 0.75f, 1f, 1.25f, 1.5f, 1.75f }, f.SectData[1].Points.Select(p => p.SourDepth));
            Assert.Equal(defects, f.SectData[1].DefectList.Count);
            // Section 2, 1.25 m: the slow point, its wave starting at sample 100.
            CPstPointData slow = f.SectData[1].Points[3];
            Assert.Equal(128, slow.Data.Count);
            Assert.Equal(100, slow.FirstTimeIndex);
            Assert.Equal(new[] { 0f, 0f, 162f, 242f }, slow.Data.Skip(99).Take(4));
            SamePoints(new CPSTData(DataFile("Pile1.PSS")).PstFileData, f);
        }

        [Fact]
        public void UnreadableFilesAreRefused()
        {
            string dir = NewDir();
            string pss = File.ReadAllText(DataFile("Pile1.PSS"));
            File.WriteAllText(Path.Combine(dir, "Root.PSS"), pss.Replace("pss>", "psx>"));
            Assert.Throws<InvalidDataException>(() => new CPSTData(Path.Combine(dir, "Root.PSS")));

            File.WriteAllText(Path.Combine(dir, "Cut.PSS"), Regex.Replace(pss, "<p>1;5;[^<]*</p>", "<p>1;5;1750;1750</p>"));
            Assert.Throws<IndexOutOfRangeException>(() => new CPSTData(Path.Combine(dir, "Cut.PSS")));

            File.Copy(DataFile("Pile2.PST"), Path.Combine(dir, "NoWave.PST"));
            Assert.Throws<FileNotFoundException>(() => new CPSTData(Path.Combine(dir, "NoWave.PST")));

            // A .PSR cut after the first section: the second one lies past its end.
            File.Copy(DataFile("Pile4.PSS"), Path.Combine(dir, "Short.PSS"));
            File.WriteAllBytes(Path.Combine(dir, "Short.PSR"), File.ReadAllBytes(DataFile("Pile4.PSR")).Take(3072).ToArray());
            Assert.Throws<InvalidDataException>(() => new CPSTData(Path.Combine(dir, "Short.PSS")));
        }
    
        /// <summary>
        /// The data as the PSS writer sees it: settings, sections, defects, criteria, points and
        /// waves (the backup block left out: its reader keeps only part of the job info).
        /// </summary>
        static string PssText(CPstFileData f, string file)
        {
            new OprParam().SaveNewPssFile(f, file);
            return MainPart(file);
        }

        static string MainPart(string file)
        {
            string text = File.ReadAllText(file);
            return text.Substring(0, text.IndexOf("<bakInfo>"));
        }

        [Theory]
        [InlineData("Pile1.PSS")]
        [InlineData("Pile2.PST")]
        [InlineData("Pile3.pst1s")]
        [InlineData("Pile4.PSS")]
        public void EachKindSavedAsPssReopensTheSame(string name)
        {
            string dir = NewDir();
            CPSTData data = new CPSTData(DataFile(name));
            data.DataOpr.SaveAsFile(data.PstFileData, Path.Combine(dir, "Saved.PSS"));

            CPSTData again = new CPSTData(Path.Combine(dir, "Saved.PSS"));
            Assert.IsType<PssOpr>(again.DataOpr);
            SamePoints(data.PstFileData, again.PstFileData);
            Assert.Equal(MainPart(Path.Combine(dir, "Saved.PSS")), PssText(again.PstFileData, Path.Combine(dir, "Again.PSS")));
            Assert.Equal(data.PstFileData.bakSectData.Count, again.PstFileData.bakSectData.Count);
        }

        [Fact]
        public void PstSavesAsPstAndConvertsToPst1s()
        {
            string dir = NewDir();
            CPSTData pst = new CPSTData(DataFile("Pile2.PST"));
            pst.DataOpr.SaveAsFile(pst.PstFileData, Path.Combine(dir, "Saved.PST"));

            CPSTData again = new CPSTData(Path.Combine(dir, "Saved.PST"));
            Assert.IsType<PstOpr>(again.DataOpr);
            Assert.Equal(PssText(pst.PstFileData, Path.Combine(dir, "A.PSS")), PssText(again.PstFileData, Path.Combine(dir, "B.PSS")));
            Assert.Equal(pst.PstFileData.SectData[1].Points.Select(p => p.FirstAmpVal), again.PstFileData.SectData[1].Points.Select(p => p.FirstAmpVal));

            XmlDocument xml = new XmlDocument();
            xml.Load(DataFile("Pile2.PST"));
            CvtPstDataCvtPst cvt = new CvtPstDataCvtPst(xml) { FileName = Path.ChangeExtension(DataFile("Pile2.PST"), "") };
            Assert.True(cvt.ReadData());
            cvt.SaveToPst1s(Path.Combine(dir, "Cvt.pst1s"));
            CPSTData pst1s = new CPSTData(Path.Combine(dir, "Cvt.pst1s"));
            Assert.IsType<Pst1sOpr>(pst1s.DataOpr);
            SamePoints(pst.PstFileData, pst1s.PstFileData);
            Assert.Equal("P12", pst1s.PstFileData.PstCfg.PrjCfg.JobInfo.PileNO);
        }
    }
}
