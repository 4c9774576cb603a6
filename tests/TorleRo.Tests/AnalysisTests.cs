using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TorleRo.Algorithm;
using Xunit;

namespace TorleRo.Tests
{
    public class AnalysisTests
    {
        // 19 velocities: 3.90..4.20 step 0.02, two low (3.2, 3.5) and one high (4.8); amplitudes
        // 56..63.5 dB step 0.5, then 40, 44, 70 dB.
        private static readonly float[] ShortV = Enumerable.Range(0, 16).Select(i => 3.9f + 0.02f * i).Concat(new[] { 3.2f, 3.5f, 4.8f }).ToArray();
        private static readonly float[] ShortA = Enumerable.Range(0, 16).Select(i => 56f + 0.5f * i).Concat(new[] { 40f, 44f, 70f }).ToArray();
        // 178 velocities: 3.800..4.148 step 0.002 and 3.0, 3.1, 3.2 (past the 160 band of the tables).
        private static readonly float[] LongV = Enumerable.Range(0, 175).Select(i => 3.8f + 0.002f * i).Concat(new[] { 3.0f, 3.1f, 3.2f }).ToArray();

        // Spacing v*100 mm over 100 us gives v km/s; one sample of 10^(dB/20) at gain 1 gives dB.
        private static List<CPstPointData> Points(float[] v, float[] dB)
        {
            return v.Select((x, i) => new CPstPointData
            {
                PipeSpacing = x * 100, SampleInterval = 1, FirstTimeIndex = 100, Gain = 1,
                Data = { dB == null ? 1f : (float)Math.Pow(10, dB[i] / 20) },
            }).ToList();
        }

        private static CPSTData Load(int standard, params List<CPstPointData>[] sects)
        {
            CPSTData data = (CPSTData)FormatterServices.GetUninitializedObject(typeof(CPSTData));
            data.PstFileData = new CPstFileData();
            data.PstFileData.PstCfg.PrjCfg.SampleInfo.Standard = standard;
            foreach (List<CPstPointData> points in sects)
            {
                CPstSectData sect = new CPstSectData();
                sect.Points.AddRange(points);
                data.PstFileData.SectData.Add(sect);
            }
            data.CalAllStandard();
            return data;
        }

        [Fact]
        public void PointValuesAndCriteriaOfASampleFile()
        {
            // Pile1.PSS, section 2-3: 600 mm over 2 us * TimeIndex 71, 71, 97, 100, 72, 71; first
            // waves 1610, 1610, 282, 242, 1610, 1610 at gain 20; a half period of 5 samples.
            CPSTData data = new CPSTData(DataFileTests.DataFile("Pile1.PSS"));

            Assert.Equal(new[] { 600f / 142, 600f / 142, 600f / 194, 3f, 600f / 144, 600f / 142 }, data.GetVData(1));
            Assert.Equal(new[] { 142f, 142f, 194f, 200f, 144f, 142f }, data.GetTData(1));
            Assert.Equal(38.116, data.GetADbData(1)[0], 3);
            Assert.Equal(21.656, data.GetADbData(1)[3], 3);
            // (200 - 194)^2 / 0.25 m
            Assert.Equal(144, data.GetPSDData(1)[3], 2);
            Assert.All(data.GetFData(1), f => Assert.InRange(f, 46, 54));
            // JGJ106-2014, run by the constructor: the trim leaves the three 600/142, SD 0 under
            // 1.5 %: 4.2254 * (1 - 0.015 * 1.28); amplitudes: mean 32.851 - 6.
            CPstStandardJudge judge = data.PstFileData.SectData[1].StandardJudge;
            Assert.Equal(4.1442, judge.VC, 3);
            Assert.Equal(26.851, judge.AC, 3);
        }

        [Fact]
        public void MainFrequencyAndShiftedArrival()
        {
            // A 62.5 kHz sine sampled every 0.5 us: 32 samples a period, bin 16 of 512.
            CPstPointData point = new CPstPointData { PipeSpacing = 800, Delay = 10, SampleInterval = 0.5f, FirstTimeIndex = 380 };
            point.Data.AddRange(Enumerable.Range(0, 512).Select(i => 2000f * (float)Math.Sin(2 * Math.PI * i / 32)));

            Assert.Equal(62.5, point.Freq, 2);
            // 800 mm over 10 + (380 + 20) * 0.5 = 210 us
            Assert.Equal(800f / 210, CPSTAlgorithm.getV(new List<CPstPointData> { point }, 0, 20), 4);
        }

        [Fact]
        public void StatisticsAndFileOrder()
        {
            Assert.Equal(50f, CPSTAlgorithm.CoefficentOfVariation(new List<float> { 2, 4, 6 }, 3));
            Assert.Equal(new[] { 2, 1, 0 }, CPSTAlgorithm.stringSort(new[] { "P10", "P2", "A1" }));
        }

        // CECS21: n = 19, mean 4.0158, SD 0.3074, lambda 1.65: 3.5085 cuts 3.2 and 3.5; n = 17, mean
        // 4.0941, SD 0.2039: 4.0941 - 1.65 * 0.2039 = 3.7576, nothing below it. Over 160 values
        // CECS21 and DGJ08 both keep the 2.50 of their last band.
        [Theory]
        [InlineData(0, 3.7576, 3.7207, 54.7593)]
        [InlineData(1, 3.7597, 3.7166, 52.4211)]
        [InlineData(2, 3.9722, 3.7166, 52.4211)]
        [InlineData(3, 3.8938, 3.7166, 52.4211)]
        [InlineData(4, 3.7576, 3.7207, 54.7593)]
        [InlineData(5, 3.7760, 3.7166, 52.4211)]
        [InlineData(6, 3.4009, 3.6564, 52.4211)]
        [InlineData(7, 3.6863, 3.7714, 52.4211)]
        public void EachStandardGivesItsCriticalValues(int standard, double vcShort, double vcLong, double acShort)
        {
            CPSTData data = Load(standard, Points(ShortV, ShortA), Points(LongV, null));

            Assert.Equal(vcShort, data.PstFileData.SectData[0].StandardJudge.VC, 3);
            Assert.Equal(vcLong, data.PstFileData.SectData[1].StandardJudge.VC, 3);
            Assert.Equal(acShort, data.PstFileData.SectData[0].StandardJudge.AC, 3);
        }

        [Fact]
        public void JoinedSectionsShareTheirVelocitiesAndManualValuesWin()
        {
            CPSTData data = Load(6, Points(ShortV, ShortA), Points(LongV, null));
            CPstStandardJudge j0 = data.PstFileData.SectData[0].StandardJudge, j1 = data.PstFileData.SectData[1].StandardJudge;
            j0.IsJoinCal = j1.IsJoinCal = true;
            j0.IsManualAC = true;
            j0.ManualAC = 50;
            data.CalAllStandard(data.PstFileData.SectData[1]);

            // TB10218: mean - 2 SD of all 197 velocities; each keeps its own as the single value.
            Assert.Equal(3.6202, j0.VC, 3);
            Assert.Equal(3.6202, j1.VC, 3);
            Assert.Equal(3.4009, j0.SingleSectStandradVc, 3);
            Assert.Equal(50, j0.AC);
            Assert.Equal(52.4211, j0.StandradAC, 3);
            j0.IsManualVC = true;
            j0.ManualVC = 3;
            Assert.Equal(3, j0.VC);
        }
    }
}
