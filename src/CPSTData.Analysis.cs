using System;
using System.Collections.Generic;
using System.Linq;
using TorleRo.Algorithm;

namespace TorleRo
{
    /// <summary>
    /// The analysis of a loaded file: per-point value lists of a section and the sections'
    /// critical values by the standard that SampleInfo.Standard names.
    /// </summary>
    public partial class CPSTData
    {
        public List<float> GetVData(int sect)
        {
            return PointValues(PstFileData.SectData[sect].Points, CPSTAlgorithm.getV);
        }

        public List<float> GetADbData(int sect)
        {
            return PointValues(PstFileData.SectData[sect].Points, CPSTAlgorithm.getAdB);
        }

        public List<float> GetTData(int sect)
        {
            return PointValues(PstFileData.SectData[sect].Points, CPSTAlgorithm.getT);
        }

        public List<float> GetFData(int sect)
        {
            return PointValues(PstFileData.SectData[sect].Points, (points, i) => points[i].Freq);
        }

        public List<float> GetPSDData(int sect)
        {
            return CalPsd(PstFileData.SectData[sect].Points);
        }

        /// <summary>
        /// Recomputes every section's criteria. The sections marked IsJoinCal pool their
        /// velocities into one critical velocity (StandradVC); each keeps its own in
        /// SingleSectStandradVc. Manual values are kept apart and win in the VC/AC getters.
        /// </summary>
        public void CalAllStandard()
        {
            foreach (CPstSectData sect in PstFileData.SectData)
            {
                CalSectStandard(sect);
            }
            CalJoinStandard();
        }

        public void CalAllStandard(CPstSectData sect)
        {
            CalSectStandard(sect);
            if (sect.StandardJudge.IsJoinCal)
            {
                CalJoinStandard();
            }
        }

        private CPSTStandard Standard
        {
            get { return StandardNameList.Standards[PstFileData.PstCfg.PrjCfg.SampleInfo.Standard].Judge; }
        }

        /// <summary>
        /// The standards give no PSD or frequency criterion, so StandradPSD/HF stay as loaded. A
        /// section without points keeps its values.
        /// </summary>
        private void CalSectStandard(CPstSectData sect)
        {
            CalPsd(sect.Points);
            if (sect.Points.Count == 0) return;
            CPstStandardJudge judge = sect.StandardJudge;
            judge.SingleSectStandradVc = Standard.getVC(PointValues(sect.Points, CPSTAlgorithm.getV));
            judge.StandradVC = judge.SingleSectStandradVc;
            judge.StandradAC = Standard.getAC(PointValues(sect.Points, CPSTAlgorithm.getAdB));
        }

        private void CalJoinStandard()
        {
            List<CPstSectData> joined = PstFileData.SectData.FindAll(s => s.StandardJudge.IsJoinCal && s.Points.Count > 0);
            if (joined.Count == 0) return;
            float vc = Standard.getVC(joined.SelectMany(s => PointValues(s.Points, CPSTAlgorithm.getV)).ToList());
            joined.ForEach(s => s.StandardJudge.StandradVC = vc);
        }

        private static List<float> PointValues(List<CPstPointData> points, Func<List<CPstPointData>, int, float> value)
        {
            return Enumerable.Range(0, points.Count).Select(i => value(points, i)).ToList();
        }

        /// <summary>
        /// PSD of each point against the one above (see CPstPointData.Psd), stored in the points.
        /// </summary>
        private static List<float> CalPsd(List<CPstPointData> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                float dz = i > 0 ? Math.Abs(points[i].DestDepth - points[i - 1].DestDepth) : 0;
                float dt = i > 0 ? points[i].FirstTime - points[i - 1].FirstTime : 0;
                points[i].Psd = dz > 0 ? dt * dt / dz : 0;
            }
            return points.Select(p => p.Psd).ToList();
        }
    }
}
