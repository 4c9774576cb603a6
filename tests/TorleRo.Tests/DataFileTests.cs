/*
 * Checks the file readers and writers on the samples Pile1 to Pile4. Each kind opens with its own
 * reader and yields the same settings, sections, points and waves; channels stored out of order
 * come back in pipe order; broken or incomplete files throw; and data saved as PSS or PST, or
 * converted to pst1s, reopens with the same points. SamePoints compares two loads field by field,
 * while PssText and MainPart turn loaded data into PSS text so that two loads can be compared as
 * written output.
 */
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
            // Resolves against the test binaries' folder, so it does not depend on the current
            // directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        internal static string NewDir()
        {
            // A unique name per call, so tests that write files never share a folder.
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
            // Anonymous objects compare by value, so every point's index, depths, spacing, timing,
            // gain and delay must match in the same order.
            Assert.Equal(pa.Select(p => new { p.Index, p.SourDepth, p.DestDepth, p.PipeSpacing, p.SampleInterval, p.FirstTimeIndex, p.FirstAmpIndex, p.Gain, p.Delay }),
                pb.Select(p => new { p.Index, p.SourDepth, p.DestDepth, p.PipeSpacing, p.SampleInterval, p.FirstTimeIndex, p.FirstAmpIndex, p.Gain, p.Delay }));
            // All waves are flattened into one sequence, so even a sample moved from one point to
            // the next fails the comparison.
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

            // The reader class is chosen from the file; the two PSS samples carry one defect in
            // section 2-3, the others none.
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
            // Samples 99 to 102 of that wave: still zero at index 100, rising from 101.
            Assert.Equal(new[] { 0f, 0f, 162f, 242f }, slow.Data.Skip(99).Take(4));
            // Every kind must also match Pile1 point for point.
            SamePoints(new CPSTData(DataFile("Pile1.PSS")).PstFileData, f);
        }

        /// <summary>
        /// A file of the pst layout listing its channels in the order pipe 1, 2, 0 (each one's
        /// start depth its pipe number), and with no StandardJudge in its sections, as a .PST
        /// never has: the channels are read in pipe order.
        /// </summary>
        [Theory]
        [InlineData("Pile2.PST", "Pile2.PSD")]
        [InlineData("Pile4.PSS", "Pile4.PSR")]
        public void ChannelsListedOutOfOrderAreReadInPipeOrder(string name, string wave)
        {
            string dir = NewDir();
            // The wave file is copied as well, since the settings file cannot be read without it
            // beside it.
            File.Copy(DataFile(wave), Path.Combine(dir, wave));
            XmlDocument xml = new XmlDocument();
            xml.Load(DataFile(name));
            XmlNodeList channels = xml.SelectNodes("//chInfo");
            foreach (XmlNode ch in channels)
            {
                // Setting each start depth to its pipe number makes the read order visible in the
                // depths.
                ch["startDepth"].InnerText = ch["pipeNo"].InnerText;
            }
            // Moving the first channel after the third stores them as pipes 1, 2, 0.
            channels[0].ParentNode.InsertAfter(channels[0], channels[2]);
            foreach (XmlNode judge in xml.SelectNodes("//StandardJudge"))
            {
                judge.ParentNode.RemoveChild(judge);
            }
            xml.Save(Path.Combine(dir, name));

            CPstFileData f = new CPSTData(Path.Combine(dir, name)).PstFileData;
            // Indices and depths both come out 0, 1, 2, so the channels were reordered as whole
            // records, and the points still equal those of the unaltered file.
            Assert.Equal(new[] { 0, 1, 2 }, f.PstCfg.PrjCfg.ChInfoList.Select(c => c.PipeIdx));
            Assert.Equal(new[] { 0f, 1f, 2f }, f.PstCfg.PrjCfg.ChInfoList.Select(c => c.StartDepth));
            Assert.Equal(new[] { "1-2", "2-3" }, f.SectData.Select(s => s.SectInfo.SectName));
            SamePoints(new CPSTData(DataFile(name)).PstFileData, f);
        }

        [Fact]
        public void UnreadableFilesAreRefused()
        {
            string dir = NewDir();
            string pss = File.ReadAllText(DataFile("Pile1.PSS"));
            // Renaming the pss tags makes the root unrecognised, giving InvalidDataException.
            File.WriteAllText(Path.Combine(dir, "Root.PSS"), pss.Replace("pss>", "psx>"));
            Assert.Throws<InvalidDataException>(() => new CPSTData(Path.Combine(dir, "Root.PSS")));

            // A point record cut to four fields throws IndexOutOfRangeException.
            File.WriteAllText(Path.Combine(dir, "Cut.PSS"), Regex.Replace(pss, "<p>1;5;[^<]*</p>", "<p>1;5;1750;1750</p>"));
            Assert.Throws<IndexOutOfRangeException>(() => new CPSTData(Path.Combine(dir, "Cut.PSS")));

            // A .PST copied without its .PSD throws FileNotFoundException.
            File.Copy(DataFile("Pile2.PST"), Path.Combine(dir, "NoWave.PST"));
            Assert.Throws<FileNotFoundException>(() => new CPSTData(Path.Combine(dir, "NoWave.PST")));

            // A .PSR cut after the first section: the second one lies past its end.
            File.Copy(DataFile("Pile4.PSS"), Path.Combine(dir, "Short.PSS"));
            // Only the first 3072 bytes of the wave file are kept.
            File.WriteAllBytes(Path.Combine(dir, "Short.PSR"), File.ReadAllBytes(DataFile("Pile4.PSR")).Take(3072).ToArray());
            Assert.Throws<InvalidDataException>(() => new CPSTData(Path.Combine(dir, "Short.PSS")));
        }
    
        /// <summary>
        /// The data as the PSS writer sees it: settings, sections, defects, criteria, points and
        /// waves (the backup block left out: its reader keeps only part of the job info).
        /// </summary>
        static string PssText(CPstFileData f, string file)
        {
            // Writes through OprParam's PSS writer and keeps the part before the backup block.
            new OprParam().SaveNewPssFile(f, file);
            return MainPart(file);
        }

        static string MainPart(string file)
        {
            string text = File.ReadAllText(file);
            // IndexOf returns -1 when there is no <bakInfo> and Substring then throws, so every
            // written PSS must contain the backup block.
            return text.Substring(0, text.IndexOf("<bakInfo>"));
        }

        /// <summary>
        /// The suffix chooses the PSS writer in either case.
        /// </summary>
        [Theory]
        [InlineData("Pile1.PSS", "Saved.PSS")]
        [InlineData("Pile1.PSS", "Saved.pss")]
        [InlineData("Pile2.PST", "Saved.PSS")]
        [InlineData("Pile2.PST", "Saved.pss")]
        [InlineData("Pile3.pst1s", "Saved.PSS")]
        [InlineData("Pile4.PSS", "Saved.PSS")]
        public void EachKindSavedAsPssReopensTheSame(string name, string saved)
        {
            string dir = NewDir();
            CPSTData data = new CPSTData(DataFile(name));
            // The reader that opened the file also saves it; the suffix, upper or lower case,
            // makes the result a PSS.
            data.DataOpr.SaveAsFile(data.PstFileData, Path.Combine(dir, saved));

            CPSTData again = new CPSTData(Path.Combine(dir, saved));
            Assert.IsType<PssOpr>(again.DataOpr);
            SamePoints(data.PstFileData, again.PstFileData);
            // Saving the reopened data again must give the same text as the first save, and the
            // backup section count must survive the round trip.
            Assert.Equal(MainPart(Path.Combine(dir, saved)), PssText(again.PstFileData, Path.Combine(dir, "Again.PSS")));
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
            // The two PST loads are compared through their PSS text, then by each point's
            // FirstAmpVal in section 2-3.
            Assert.Equal(PssText(pst.PstFileData, Path.Combine(dir, "A.PSS")), PssText(again.PstFileData, Path.Combine(dir, "B.PSS")));
            Assert.Equal(pst.PstFileData.SectData[1].Points.Select(p => p.FirstAmpVal), again.PstFileData.SectData[1].Points.Select(p => p.FirstAmpVal));

            XmlDocument xml = new XmlDocument();
            xml.Load(DataFile("Pile2.PST"));
            // The converter reads the PST's XML with FileName taken from the sample's path, and
            // its pst1s output must open with the pst1s reader.
            CvtPstDataCvtPst cvt = new CvtPstDataCvtPst(xml) { FileName = Path.ChangeExtension(DataFile("Pile2.PST"), "") };
            Assert.True(cvt.ReadData());
            cvt.SaveToPst1s(Path.Combine(dir, "Cvt.pst1s"));
            CPSTData pst1s = new CPSTData(Path.Combine(dir, "Cvt.pst1s"));
            Assert.IsType<Pst1sOpr>(pst1s.DataOpr);
            SamePoints(pst.PstFileData, pst1s.PstFileData);
            // The backup waves, shown as the original data, are those loaded.
            Assert.Equal(pst1s.PstFileData.SectData.SelectMany(s => s.Points).SelectMany(p => p.Data), pst1s.PstFileData.bakSectData.SelectMany(s => s.Points).SelectMany(p => p.Data));
            Assert.Equal("P12", pst1s.PstFileData.PstCfg.PrjCfg.JobInfo.PileNO);
        }
    }
}
